using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DAC.Measure;
using DAC.View;
using Framework;
using Framework.ModuleElements;
using Framework.Param;
using Framework.View;
using Xunit;

namespace Tests
{
    /// <summary>The stand-in instrument: a mainframe with two pattern generators, a scope with inputs 1A..4A and one lacking 4A.</summary>
    public class DacStandIn : IDisposable
    {
        public const int Mainframe = 5311, Scope = 5312, ThreeInputScope = 5313;
        readonly Process m_Process;

        public DacStandIn()
        {
            m_Process = Process.Start(new ProcessStartInfo("mono", Path.Combine(Models.ExePath(), "Instrument.exe") + " " + Mainframe + "=Main:1.1=PG,1.2=PG " + Scope + "=Scope " + ThreeInputScope + "=Scope/1A/2A/3A")
                { UseShellExecute = false, RedirectStandardOutput = true });
            m_Process.OutputDataReceived += (s, e) => { };
            m_Process.BeginOutputReadLine();
            for (int i = 0; i < 100 && Query(Scope, "*OPC?") != "1"; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>Sends the line and, for a query, returns the reply.</summary>
        public static string Query(int port, string line)
        {
            try
            {
                using (var client = new ScpiClient(port))
                {
                    string[] replies = client.Query(line + ";*OPC?").Split(';');
                    return string.Join(";", replies.Take(replies.Length - 1));
                }
            }
            catch (SocketException)
            {
                return null;
            }
        }

        public void Dispose()
        {
            m_Process.Kill();
        }
    }

    [Collection("Program")]
    public class DACTests : IClassFixture<DacStandIn>, IDisposable
    {
        const string Slot1 = ":UENT:ID 1;:MOD:ID 1;:INT:ID ", Slot2 = ":UENT:ID 1;:MOD:ID 2;:INT:ID ";
        readonly ProgramFixture m_Program;
        readonly UserControlDAC m_View;

        /// <summary>Starts the plug-in from the selector and joins it to the stand-in as the Connect button would.</summary>
        public DACTests(ProgramFixture program)
        {
            m_Program = program;
            var selector = (Form_Selector)program.Selector;
            program.Ui(() =>
            {
                selector.listBoxPlugIn.SelectedIndex = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "DAC");
                selector.buttonStart.PerformClick();
            });
            m_View = (UserControlDAC)Conts.GetUserControl("UserControlDAC");
            // The combination is already set up (no question asked); the generators' patterns are restored after the run.
            DacStandIn.Query(DacStandIn.Mainframe, Slot1 + "1;:COMB:OPER:CHS 2;:COMB:OPER:PPGC 4;:SOUR:PATT:TYPE DATA");
            DacStandIn.Query(DacStandIn.Mainframe, Slot2 + "1;:SOUR:PATT:TYPE PRBS;:SOUR:PATT:PRBS:LENG 31");
            program.Ui(() =>
            {
                Remotes.Connect("No.1", "TCPIP0::127.0.0.1::" + DacStandIn.Mainframe + "::SOCKET");
                Remotes.Connect("Scope", "TCPIP0::127.0.0.1::" + DacStandIn.Scope + "::SOCKET");
                Models.ModuleManager.ClearSearchModule();
                foreach (var key in new[] { ParamBase.ModType.PPG, ParamBase.ModType.PPG_I1, ParamBase.ModType.PPG_I2, ParamBase.ModType.PPG2, ParamBase.ModType.PPG2_I1, ParamBase.ModType.PPG2_I2 })
                {
                    string name = key.ToString();
                    Models.ModuleManager.SetConnectKey(key, new ConnectKeyDataIFModule("No.1", 1, name.StartsWith("PPG2") ? 2u : 1u, name.EndsWith("I2") ? 2u : 1u));
                }
                Models.ModuleManager.SetConnectKey(ParamBase.ModType.SCOPE, new ConnectKey("Scope", 0));
                Models.SetConnectOrDisconnect(true);
                ((TabControl)m_View.Parent.Parent).SelectedTab = (TabPage)m_View.Parent;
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
            Form main = Conts.GetMainView();
            main.BeginInvoke((MethodInvoker)main.Close);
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
            Assert.True(m_Program.WaitFor(() => Conts.GetMainView().Visible && !m_Program.Selector.Visible));
            var tabs = m_View.Parent.Parent as TabControl;
            Assert.Contains(m_View.Parent, tabs.TabPages.Cast<TabPage>());
            Assert.NotNull(Meas.Get(Meas.State.S_Idle, "Meas_AutoAdjust"));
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
            Assert.Equal("15", DacStandIn.Query(DacStandIn.Mainframe, Slot1 + "1;:SOUR:PATT:PRBS:LENG?"));
        }

        [Fact]
        public void StopEndsTheAdjustmentAndRestoresEachGeneratorsPattern()
        {
            Adjust(m_View.checkBox10to64G, false);
            m_Program.Ui(() => m_View.buttonStop.PerformClick());
            Assert.True(Until(() => Meas.GetCurrentState() == Meas.State.S_Idle, 20));
            Assert.Equal(0, Models.GetParamList("DAC", "CurrentBaudrateList").GetItemsSize());
            Assert.Contains("------", Models.GetParamList("DAC", "BaudrateList").GetListItem(54));
            Assert.Equal("DATA", DacStandIn.Query(DacStandIn.Mainframe, Slot1 + "1;:SOUR:PATT:TYPE?"));
            Assert.Equal("PRBS;31", DacStandIn.Query(DacStandIn.Mainframe, Slot2 + "1;:SOUR:PATT:TYPE?;:SOUR:PATT:PRBS:LENG?"));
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
            Assert.Equal("40;28.000000", DacStandIn.Query(DacStandIn.Mainframe, Slot1 + "1;:OUTP:DATA:UIP?;:OUTP:DATA:BITR?"));
            Assert.Equal("-80", DacStandIn.Query(DacStandIn.Mainframe, Slot1 + "2;:OUTP:DATA:UIP?"));
            Assert.Equal("0", DacStandIn.Query(DacStandIn.Mainframe, Slot2 + "1;:OUTP:DATA:UIP?"));
            Assert.Equal("2.000E-11", DacStandIn.Query(DacStandIn.Scope, ":TIM:SCAL?"));
        }

        [Fact]
        public void SettingsSavedAndLoadedFromTheMenuRefillTheBaudRateList()
        {
            string file = Path.Combine(Path.GetTempPath(), "dac-" + Guid.NewGuid() + ".xml");
            ParamList list = Models.GetParamList("DAC", "BaudrateList");
            list.AddListItem(new[] { "56.000000", "1", "2", "3", "4" }.ToList());
            list.AddListItem(new[] { "26.562500", "5", "6", "7", "8" }.ToList());
            Models.SetCfgFileName(Path.GetDirectoryName(file), Path.GetFileName(file));
            var main = (ElleVan.View.FormMain)Conts.GetMainView();
            main.BeginInvoke((MethodInvoker)main.saveToolStripMenuItem.PerformClick);
            Answer("Save Setting file", "Save");
            Assert.True(Until(() => File.Exists(file), 10));

            m_Program.Ui(() => list.RemoveAllItems());
            main.BeginInvoke((MethodInvoker)main.loadToolStripMenuItem.PerformClick);
            Answer("Load Setting file", "Open");
            Assert.True(m_Program.WaitFor(() => m_View.comboBoxResBaudRate.Items.Count == 2));
            m_Program.Ui(() => Assert.Equal("26.562500", m_View.comboBoxResBaudRate.Items[0].ToString()));
            Assert.Equal("5", Result(1));
            File.Delete(file);
        }

        [Fact]
        public void ScopeReportingAWrongChannelSettingStopsTheAdjustmentWithItsMessage()
        {
            m_Program.Ui(() => Remotes.Connect("Scope", "TCPIP0::127.0.0.1::" + DacStandIn.ThreeInputScope + "::SOCKET"));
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
            Assert.Equal("40", DacStandIn.Query(DacStandIn.Mainframe, Slot2 + "1;:OUTP:DATA:UIP?"));
        }
    }
}
