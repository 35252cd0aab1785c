using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DAC.Measure;
using DAC.View;
using ElleVan.View;
using Framework;
using Framework.Param;
using Framework.View;
using Xunit;

namespace Tests
{
    /// <summary>The stand-in: a mainframe with two pattern generators, a scope with inputs 1A..4A and one lacking 4A.</summary>
    public class DacStandIn : IDisposable
    {
        public readonly int Mainframe = StandIn.FreePort();
        readonly string m_Resources = Environment.GetEnvironmentVariable("REMOTE_RESOURCES");
        readonly StandIn m_StandIn;

        public DacStandIn()
        {
            m_StandIn = new StandIn(Mainframe + "=MP1800A:1.1=MU183020A,1.2=MU183020A", StandIn.FreePort() + "=86100D", StandIn.FreePort() + "=86100D/1A/2A/3A");
        }

        /// <summary>Sends the line to the mainframe and returns the replies of its queries.</summary>
        public string Query(string line)
        {
            using (var client = new ScpiClient(Mainframe))
            {
                string[] replies = client.Query(line + ";*OPC?").Split(';');
                return string.Join(";", replies.Take(replies.Length - 1));
            }
        }

        public void Dispose()
        {
            m_StandIn.Dispose();
            Environment.SetEnvironmentVariable("REMOTE_RESOURCES", m_Resources);
        }
    }

    /// <summary>The phase-adjustment plug-in, started from the selector and connected with the equipment buttons.</summary>
    [Collection("Program")]
    public class DACTests : IClassFixture<DacStandIn>, IDisposable
    {
        const string Slot1 = ":UENT:ID 1;:MOD:ID 1;:INT:ID ", Slot2 = ":UENT:ID 1;:MOD:ID 2;:INT:ID ";
        readonly ProgramFixture m_Program;
        readonly DacStandIn m_StandIn;
        UserControlDAC m_View;

        public DACTests(ProgramFixture program, DacStandIn standIn)
        {
            m_Program = program;
            m_StandIn = standIn;
            // The combination is already set up (no question asked); the generators' patterns are restored after a run.
            standIn.Query(Slot1 + "1;:COMB:OPER:CHS 2;:COMB:OPER:PPGC 4;:SOUR:PATT:TYPE DATA");
            standIn.Query(Slot2 + "1;:SOUR:PATT:TYPE PRBS;:SOUR:PATT:PRBS:LENG 31");
            Start(1);
        }

        static FormMain Main { get { return (FormMain)Conts.GetMainView(); } }

        /// <summary>
        /// Starts the plug-in from the selector, searches with the scope unit of this index (1: four inputs,
        /// 2: three) and connects; the DAC tab is then shown, with channel 1 only.
        /// </summary>
        void Start(int scope)
        {
            var selector = (Form_Selector)m_Program.Selector;
            m_Program.Ui(() =>
            {
                selector.listBoxPlugIn.SelectedIndex = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "DAC");
                selector.buttonStart.PerformClick();
            });
            m_View = (UserControlDAC)Conts.GetUserControl("UserControlDAC");
            m_Program.Ui(() =>
            {
                Models.GetParamEnum("Measure", "ScopeUnitSelect").SetText(scope.ToString());
                Main.buttonSearchStart.PerformClick();
                Main.buttonConnect.PerformClick();
                Main.tabControl1.SelectedTab = Main.tabPageDAC;
                foreach (CheckBox box in new[] { m_View.checkBoxChannel2, m_View.checkBoxChannel3, m_View.checkBoxChannel4 })
                {
                    box.Checked = false;
                }
            });
        }

        public void Dispose()
        {
            if (Conts.GetCont("DAC") != null)
            {
                Exit();
            }
        }

        void Exit()
        {
            Main.BeginInvoke((MethodInvoker)Main.Close);
            Answer("Close application", "Yes");
            Assert.True(m_Program.WaitFor(() => Conts.GetCont("DAC") == null && m_Program.Selector.Visible));
        }

        /// <summary>Clicks a button of the message box or file dialog with this caption.</summary>
        void Answer(string caption, string button)
        {
            Form box = null;
            Assert.True(Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption && f.Visible)) != null, 10));
            box.Invoke((MethodInvoker)(() => box.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>().Concat(c is Button ? new[] { (Button)c } : new Button[0]))
                .First(b => b.Text.Replace("&", "") == button).PerformClick()));
        }

        static bool Until(Func<bool> condition, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        void Adjust(CheckBox rate, bool wait = true)
        {
            m_Program.Ui(() => { rate.Checked = true; m_View.buttonStart.PerformClick(); });
            Assert.True(m_Program.WaitFor(() => m_View.buttonStop.Enabled));
            if (wait)
            {
                Assert.True(Until(() => Meas.GetCurrentState() == Meas.State.S_Idle));
            }
        }

        void Manual(int rate)
        {
            m_Program.Ui(() => { m_View.checkBoxManualBaudrate.Checked = true; m_View.numericUpDownManualBaudrate.Value = rate; });
            Assert.True(Until(() => Models.GetParamNum("DAC", "ManualBaudRate").GetValue() == rate, 5));
        }

        string Result(int channel)
        {
            return Models.GetParamString("DAC", "ResultChannel" + channel).ToString();
        }

        [Fact]
        public void StartsFromTheSelectorWithTheDacTabAndExitReturnsToIt()
        {
            Assert.True(m_Program.WaitFor(() => Main.Visible && !m_Program.Selector.Visible && Main.tabControl1.TabPages.Contains(Main.tabPageDAC)));
            Assert.Same(Main.tabPageDAC, m_View.Parent);
            Exit();
        }

        [Fact]
        public void AdjustmentFindsEachChannelsDelayOnTheScopeAndShowsIt()
        {
            m_Program.Ui(() => m_View.checkBoxChannel2.Checked = true);
            Adjust(m_View.checkBox53G);
            // The stand-in's paths: 540 and 580 ps on the first generator's two outputs.
            Assert.Equal("40", Result(1));
            Assert.Equal("80", Result(2));
            Assert.Equal("------", Result(3));
            m_Program.Ui(() => Assert.Equal("80", m_View.textBoxChannel2.Text));
            Assert.Equal("53.125000", Models.GetParamEnum("DAC", "ResBaudRate").GetItemText());
            Assert.Equal("15", m_StandIn.Query(Slot1 + "1;:SOUR:PATT:PRBS:LENG?"));
        }

        [Fact]
        public void StopEndsTheAdjustmentAndRestoresEachGeneratorsPattern()
        {
            Adjust(m_View.checkBox10to64G, false);
            Assert.True(Until(() => Models.GetParamList("DAC", "BaudrateList").GetItemsSize() == 55, 10));
            m_Program.Ui(() => m_View.buttonStop.PerformClick());
            Assert.True(Until(() => Meas.GetCurrentState() == Meas.State.S_Idle, 20));
            Assert.Equal(0, Models.GetParamList("DAC", "CurrentBaudrateList").GetItemsSize());
            Assert.Contains("------", Models.GetParamList("DAC", "BaudrateList").GetListItem(54));
            Assert.Equal("DATA", m_StandIn.Query(Slot1 + "1;:SOUR:PATT:TYPE?"));
            Assert.Equal("PRBS;31", m_StandIn.Query(Slot2 + "1;:SOUR:PATT:TYPE?;:SOUR:PATT:PRBS:LENG?"));
        }

        [Fact]
        public void HoldPausesTheAdjustmentAndReleaseGoesOn()
        {
            Adjust(m_View.checkBox56G, false);
            m_Program.Ui(() => m_View.radioButtonHold.PerformClick());
            Assert.True(Meas.GetHoldMeas());
            m_Program.Ui(() => m_View.radioButtonHold.PerformClick());
            Assert.False(Meas.GetHoldMeas());
            Assert.True(Until(() => Meas.GetCurrentState() == Meas.State.S_Idle));
            Assert.Equal("40", Result(1));
        }

        [Fact]
        public void TransferSendsTheResultsOfTheSelectedRateToTheGenerators()
        {
            m_Program.Ui(() =>
            {
                ParamEnum rate = Models.GetParamEnum("DAC", "ResBaudRate");
                rate.ClearItem();
                rate.AddItem("56", "56");
                rate.SetText("0");
                m_View.textBoxChannel1.Text = "40";
                m_View.textBoxChannel2.Text = "-80";
                m_View.buttonTransferToMp1800a.PerformClick();
            });
            Assert.Equal("40;28.000000", m_StandIn.Query(Slot1 + "1;:OUTP:DATA:UIP?;:OUTP:DATA:BITR?"));
            Assert.Equal("-80", m_StandIn.Query(Slot1 + "2;:OUTP:DATA:UIP?"));
            Assert.Equal("0", m_StandIn.Query(Slot2 + "1;:OUTP:DATA:UIP?"));
            Assert.Equal("2.000E-11", Models.GetModel("DAC").Query(":TIM:SCAL?", ParamBase.ModType.SCOPE));
        }

        [Fact]
        public void SettingsSavedAndLoadedFromTheMenuRefillTheBaudRateList()
        {
            string file = Path.Combine(Path.GetTempPath(), "dac-" + Guid.NewGuid() + ".xml");
            ParamList list = Models.GetParamList("DAC", "BaudrateList");
            list.AddListItem(new[] { "56.000000", "1", "2", "3", "4" }.ToList());
            list.AddListItem(new[] { "26.562500", "5", "6", "7", "8" }.ToList());
            Models.SetCfgFileName(Path.GetDirectoryName(file), Path.GetFileName(file));
            Main.BeginInvoke((MethodInvoker)Main.saveToolStripMenuItem.PerformClick);
            Answer("Save Setting file", "Save");
            Assert.True(Until(() => File.Exists(file), 10));

            m_Program.Ui(() => list.RemoveAllItems());
            Main.BeginInvoke((MethodInvoker)Main.loadToolStripMenuItem.PerformClick);
            Answer("Load Setting file", "Open");
            Assert.True(m_Program.WaitFor(() => m_View.comboBoxResBaudRate.Items.Count == 2));
            m_Program.Ui(() => Assert.Equal("26.562500", m_View.comboBoxResBaudRate.Items[0].ToString()));
            Assert.Equal("5", Result(1));
            File.Delete(file);
        }

        [Fact]
        public void ScopeReportingAWrongChannelSettingStopsTheAdjustmentWithItsMessage()
        {
            Exit();
            Start(2);
            m_Program.Ui(() => { m_View.checkBox28G.Checked = true; m_View.buttonStart.PerformClick(); });
            Answer("Error", "OK");
            Assert.True(Until(() => Meas.GetCurrentState() == Meas.State.S_Idle, 10));
            Assert.Equal("------", Result(1));
        }

        [Fact]
        public void RatesComeFromThePresetsTheSweepAndTheManualRateInThatOrder()
        {
            m_Program.Ui(() =>
            {
                m_View.checkBox13G.Checked = true;
                m_View.checkBox10to64G.Checked = true;
            });
            Manual(20);
            var state = (StateAutoAdjustBase)Meas.Get(Meas.State.S_Measure, "Meas_AutoAdjust");
            state.SetCurrentBaudrateList();
            ParamList list = Models.GetParamList("DAC", "CurrentBaudrateList");
            Assert.Equal(57, list.GetItemsSize());
            Assert.Equal(13.59375, double.Parse(list.GetItem(0, 0)));
            Assert.Equal(10, double.Parse(list.GetItem(0, 1)));
            Assert.Equal(20, double.Parse(list.GetItem(0, 56)));
            list.RemoveAllItems();
        }

        [Fact]
        public void AtTenGigabitTheSecondGeneratorTakesTheFirstChannelsDelay()
        {
            m_Program.Ui(() => m_View.checkBoxChannel3.Checked = true);
            Manual(20);
            Adjust(m_View.checkBoxManualBaudrate);
            Assert.Equal("40", Result(1));
            Assert.Equal("40", Result(3));
            Assert.Equal("40", m_StandIn.Query(Slot2 + "1;:OUTP:DATA:UIP?"));
        }
    }
}
