/*
 * Measurement tests of the jitter-tolerance plug-in against a StandIn instrument that the tests of
 * this class share. Connect starts the plug-in if needed and, when not connected, searches and
 * connects through the Connections tab. Dispose closes the main form after each test, so the next
 * test starts the plug-in again. OneRow marks one table row for measuring, RunTest starts a run
 * and waits for it to leave idle, WaitIdle polls Meas until it is idle again, and Ask queries a
 * module directly to check what reached the instrument. One test drives ToleranceCalculator alone,
 * without the program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElleVan.Measure.JTL;
using ElleVan.Model.Param;
using ElleVan.View;
using Framework;
using Framework.Param;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jitter-tolerance plug-in on the stand-in (two PPGs, an ED and the jitter module in one mainframe):
    /// equipment, signal setup and the measurements, each started from the main form as a click does.
    /// </summary>
    [Collection("Program")]
    public class JtlMeasurementTests : IDisposable
    {
        /// <summary>
        /// Created on the first Connect and kept for the rest of the test domain's life; the
        /// DomainUnload handler disposes it.
        /// </summary>
        static StandIn s_StandIn;
        readonly ProgramFixture m_Program;

        public JtlMeasurementTests(ProgramFixture program)
        {
            m_Program = program;
        }

        static FormMain Main { get { return (FormMain)Conts.GetMainView(); } }

        /// <summary>Each test ends as the user does: the main form is closed and the close confirmed.</summary>
        public void Dispose()
        {
            // A test that never started the plug-in has nothing to close.
            if (Conts.GetCont("SetSQA") == null)
            {
                return;
            }
            Form main = Conts.GetMainView();
            // Close is queued with BeginInvoke so the modal confirmation does not block this
            // thread while it is answered.
            main.BeginInvoke((MethodInvoker)main.Close);
            Form confirm = null;
            Assert.True(m_Program.WaitFor(() => (confirm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Close application" && f.Visible)) != null));
            m_Program.Ui(() => confirm.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
            Assert.True(m_Program.WaitFor(() => Conts.GetCont("SetSQA") == null && m_Program.Selector.Visible));
        }

        static Param_JtlTable Table { get { return (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable"); } }

        /// <summary>Starts the plug-in on the stand-in, then searches and connects with the equipment buttons.</summary>
        void Connect()
        {
            if (s_StandIn == null)
            {
                // Built once on a free port; later calls reuse it, so every test sees the same set
                // of modules.
                s_StandIn = new StandIn(StandIn.FreePort() + "=MP1900A:1.1=MU183020A,1.2=MU183020A,1.3=MU181500B,1.5=MU183040A");
                AppDomain.CurrentDomain.DomainUnload += (s, e) => s_StandIn.Dispose();
            }
            if (Conts.GetCont("SetSQA") == null)
            {
                int index = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "JTOL");
                m_Program.Ui(() => { Meas.Clear(); Models.StartPlugIn(index); Conts.ShowMainView(); });
            }
            // Searching runs only when not connected. Search and connect both run synchronously
            // inside one UI call, so the connection is in place when Connect returns.
            if (!Models.GetConnectOrDisconnect())
            {
                m_Program.Ui(() =>
                {
                    Models.GetParamEnum("Measure", "WithoutScope").SetText("1");
                    Main.tabControl1.SelectedTab = Main.tabPageConnections;
                    if (Main.buttonSearchStart.Text != "Search Start")
                    {
                        Main.buttonSearchStart.PerformClick();      // back from the found equipment to the search
                    }
                    Main.buttonSearchStart.PerformClick();
                    Main.buttonConnect.PerformClick();
                });
            }
        }

        static string Ask(string query, ParamBase.ModType module)
        {
            // Queries the module through the SetSQA model rather than through the form, so the
            // answer shows what the instrument holds.
            return Models.GetModel("SetSQA").Query(query, module, 3000);
        }

        bool WaitIdle(int seconds)
        {
            // The first half second lets a run that has just started leave idle. The loop then
            // checks every 100 ms, up to seconds × 10 times, so WaitIdle(150) adds at most about
            // 150 s. The state is read once more after a 300 ms pause.
            Thread.Sleep(500);
            for (int i = 0; i < seconds * 10 && Meas.GetCurrentState() != Meas.State.S_Idle; i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(300);
            return Meas.GetCurrentState() == Meas.State.S_Idle;
        }

        /// <summary>Run Test, and its start: a loaded machine can take longer than WaitIdle's first half second to leave idle.</summary>
        void RunTest()
        {
            m_Program.Ui(() => Main.buttonRunTest.PerformClick());
            // Fails the test if the run never leaves idle.
            Assert.True(m_Program.WaitFor(() => Meas.GetCurrentState() != Meas.State.S_Idle));
        }

        /// <summary>Only the row at freq is measured; one-second steps.</summary>
        void OneRow(string freq)
        {
            m_Program.Ui(() =>
            {
                // Column 0 holds the frequency. The replica mask result is "True" only for the row
                // whose frequency equals freq and "False" for all others, because bool.ToString
                // gives True or False.
                Table.ForEach(i => Table.SetItem((int)Param_JtlTable.TABLE_INDEX.REPLICA_MASK_RESULT, i, (Table.GetItem(0, i) == freq).ToString()));
                Models.GetParamNum("SetSQA", "JtlWaitingTimer").SetText("1");
                Models.GetParamNum("SetSQA", "JtlSettlingTimer").SetText("1");
                Main.tabControl1.SelectedTab = Main.tabPageRunTest;
            });
        }

        [Fact]
        public void SearchFillsTheSelectorsConnectAssignsKeysAndDisconnectClearsThem()
        {
            Connect();
            Assert.True(Models.GetConnectOrDisconnect());
            Assert.Equal("Disconnect", Main.buttonConnect.Text);
            Assert.Equal(3, Models.GetParamEnum("Measure", "SQASelectPPG").GetItemCount());      // NONE and both data interfaces
            Assert.Contains("No.1:Unit1:Slot3", Models.ModuleManager.GetConnectKey(ParamBase.ModType.JITTER).ToString());
            // The choice was saved on connect and reads back.
            Models.GetModel("Measure").ExecuteTransaction("LoadConnectKeySetting");
            // LoadConnectKeySetting reads the saved key back into JitterConnect, which must equal
            // the live key. The key file lies in the program folder.
            Assert.Equal(Models.ModuleManager.GetConnectKey(ParamBase.ModType.JITTER).ToString(), Models.GetParamString("Measure", "JitterConnect").ToString());
            Assert.True(System.IO.File.Exists(Models.ExePath("___JTOL_ConnectKey.cfg")));

            Main.BeginInvoke((MethodInvoker)Main.buttonConnection.PerformClick);     // a modal dialog
            // The connection dialog is modal, so it is opened by a queued click and only then
            // found and closed.
            Assert.True(m_Program.WaitFor(() => ((Form)Conts.GetView("Form_Connection")).Visible));
            m_Program.Ui(() => ((Form_Connection)Conts.GetView("Form_Connection")).buttonConnectionClose.PerformClick());

            // Disconnect resets the jitter module's key to NONE.
            m_Program.Ui(() => Main.buttonConnect.PerformClick());
            Assert.False(Models.GetConnectOrDisconnect());
            Assert.Equal(Framework.ModuleElements.ConnectKey.NONE, Models.ModuleManager.GetConnectKey(ParamBase.ModType.JITTER));

            // The equipment panel's noise-generator choice, free while disconnected, takes the second PPG on connect.
            CheckBox noise = ((JTL.View.SubControls.Equipment_UseNoiseGenerator)Main.groupBoxEquipment.Controls["UseNoiseGenerator"]).CheckBoxUseNoiseGenerator;
            // The box is checked while it is still enabled. After connecting, the setup reads 1,
            // PPG2 gets the key at index 1, and the box is locked.
            m_Program.Ui(() => { Assert.True(noise.Enabled); noise.Checked = true; });
            Connect();
            Assert.True(Models.GetConnectOrDisconnect());
            Assert.Equal("1", Models.GetParamEnum("JTOL_EquipmentSetup", "UseNoiseGenerator").ToString());
            Assert.Equal(Models.ModuleManager.GetConnectKeyFromIndex(ParamBase.ModType.PPG2, 1), Models.ModuleManager.GetConnectKey(ParamBase.ModType.PPG2));
            m_Program.Ui(() => Assert.False(noise.Enabled));
        }

        [Fact]
        public void SignalSettingsReachTheInstrumentAndTheJitterGroupsToggle()
        {
            Connect();
            m_Program.Ui(() =>
            {
                // SJ2 shows its group box, and switching to RJ hides it again.
                Main.tabControl1.SelectedTab = Main.tabPageSignalSetup;
                Main.buttonSJ2.PerformClick();
                Assert.True(Main.groupBoxSJ2.Visible);
                Main.numericUpDownSjAmplitude2.Value = 0.25m;
                Main.buttonRJ.PerformClick();
                Assert.False(Main.groupBoxSJ2.Visible);
            });
            // The form sends it once the entry settles.
            for (int i = 0; i < 50 && Ask(":SOUR:JITT:SJ2:AMPL?", ParamBase.ModType.JITTER) != "0.250"; i++) Thread.Sleep(100);
            // The poll above allows 50 × 100 ms, about 5 s, for the value to arrive; this assert
            // reports the final reading.
            Assert.Equal("0.250", Ask(":SOUR:JITT:SJ2:AMPL?", ParamBase.ModType.JITTER));

            // With synchronised setting off (the hidden check button), a change stays on the form.
            m_Program.Ui(() => { ProgramFixture.Click(Main.buttonSendSingleCommand); Main.numericUpDownSjAmplitude2.Value = 0.3m; });
            // One second in which nothing should be sent. The button text, the parameter and the
            // instrument are then compared together: 0.300 stays in the parameter while the module
            // keeps 0.250.
            Thread.Sleep(1000);
            Assert.Equal(new[] { "Synchronized setting OFF", "0.300", "0.250" }, new[] { Main.buttonSendSingleCommand.Text, Models.GetParamNum("SetSQA", "SjAmplitude2").ToString(), Ask(":SOUR:JITT:SJ2:AMPL?", ParamBase.ModType.JITTER) });
            // Clicking again turns synchronised setting back on, so later tests send their
            // changes.
            m_Program.Ui(() => ProgramFixture.Click(Main.buttonSendSingleCommand));
            Assert.True(Conts.GetSyncMode());
        }

        [Fact]
        public void RunTestFindsTheToleranceLimitAndJudgesTheRow()
        {
            Connect();
            OneRow("100000");
            // The SJ amplitude before the run, compared at the end to show that the run puts it
            // back.
            string amp = Ask(":SOUR:JITT:SJ:AMPL?", ParamBase.ModType.JITTER);
            RunTest();
            Assert.True(WaitIdle(150));
            int row = Table.GetIndexFromFreq("100000");
            double ui = double.Parse(Table.GetItem((int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, row), System.Globalization.CultureInfo.InvariantCulture);
            // The steps stop at the first amplitude over the stand-in's limit (0.5 + 1e5 / 1e5 = 1.5 UIp-p at 100 kHz);
            // the last one without errors is the result, under the row's 2.0 UIp-p mask: it fails, and so does the whole run.
            Assert.InRange(ui, 1.0, 1.5);
            Assert.Equal("FAIL", Table.GetItem((int)Param_JtlTable.TABLE_INDEX.RESULT, row));
            Assert.Equal("Fail", Models.GetParamString("StateJtl", "JtlMeasAllJudge").ToString());
            // The progress bar is read on the UI thread and must reach 100 at the end of the run.
            m_Program.Ui(() => Assert.Equal(100, Main.progressBarMeasJtl.Value));
            Assert.Equal(double.Parse(amp), double.Parse(Ask(":SOUR:JITT:SJ:AMPL?", ParamBase.ModType.JITTER)));     // as before the run
        }

        [Fact]
        public void BinarySearchHalvesTheWindowAndAClockLossCountsAsTheWorstCase()
        {
            Connect();
            OneRow("100000");
            ComboBox search = ((Form_SetJtl)Conts.GetView("Form_SetJtl")).comboBoxJtlDirectionSearch;
            m_Program.Ui(() => search.SelectedIndex = 0);       // Binary, from the upper limit down
            RunTest();
            Assert.True(WaitIdle(150));
            m_Program.Ui(() => search.SelectedIndex = 4);
            var detail = (Param_JtlDetailData)Models.GetParamList("SetSQA", "JtlDetailData");
            // item(column, step) reads the detail list; step 0 is the first amplitude tried.
            Func<int, int, string> item = (column, step) => detail.GetItem(column, step);
            // 4.0 UIp-p is past twice the stand-in's limit (1.5): a clock loss, counted as rate 1 and the largest count.
            Assert.Equal(new[] { "4.000", "1.0", "10000000" }, new[] { item(1, 0), item(3, 0), item(4, 0) });
            // 2.500 lies above the 1.5 limit but below twice that limit (3.0), so it counts errors
            // instead of a clock loss, with a rate between 1e-7 and 1e-5.
            Assert.Equal("2.500", item(1, 1));
            Assert.InRange(double.Parse(item(3, 1), System.Globalization.CultureInfo.InvariantCulture), 1e-7, 1e-5);
            int row = Table.GetIndexFromFreq("100000");
            double ui = double.Parse(Table.GetItem((int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, row), System.Globalization.CultureInfo.InvariantCulture);
            // The binary search ends in a narrower range than the 1.0 to 1.5 of the default run.
            Assert.InRange(ui, 1.3, 1.5);
        }

        [Fact]
        public void LinearSearchStepsDownFromTheUpperLimitUntilAPass()
        {
            // No program is needed here: the calculator alone is set to upper 4, lower 1 and step
            // 1.
            var calc = new ToleranceCalculator(0.1m) { UpperJitter = 4, LowerJitter = 1, LinearStep = 1 };
            calc.ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Linear;
            calc.CurrentJitter = calc.UpperJitter;
            var steps = new List<decimal> { calc.CurrentJitter };
            // errors above 1.5, a pass below it
            while (calc.calcJTMeasure(calc.CurrentJitter > 1.5m ? ToleranceCalculator.NEXT_JITTER_DIRECTION.Minus : ToleranceCalculator.NEXT_JITTER_DIRECTION.Plus)
                == ToleranceCalculator.TOLERANCE_STATUS.MEASURING)
            {
                // Trace: at 4, 3 and 2 the amplitude is over 1.5, so the direction is Minus, each
                // call steps down by 1 and the status stays MEASURING. At 1 the direction is Plus
                // and the call returns MEASURED, so 1 is the last step added.
                steps.Add(calc.CurrentJitter);
            }
            Assert.Equal(new[] { 4m, 3m, 2m, 1m }, steps);
            Assert.Equal(ToleranceCalculator.TOLERANCE_STATUS.MEASURED, calc.LastStatus);
        }

        [Fact]
        public void AutoSearchChosenInSetJtlRunsBeforeTheSteps()
        {
            Connect();
            OneRow("1000000");
            ComboBox auto = ((Form_SetJtl)Conts.GetView("Form_SetJtl")).comboBoxJtlAutoSearchOnOff;
            // Index 1 selects FINE, as the asserted mode shows.
            m_Program.Ui(() => auto.SelectedIndex = 1);     // FINE
            RunTest();
            Assert.True(WaitIdle(150));
            m_Program.Ui(() => auto.SelectedIndex = 0);
            // After the choice is reset to index 0, the module still answers FINE for its
            // auto-search mode and OFF for :SYST:CFUN?.
            Assert.Equal(new[] { "FINE", "OFF" }, new[] { Ask(":SENS:MEAS:ASE:SMOD?", ParamBase.ModType.MEASUREMENT), Ask(":SYST:CFUN?", ParamBase.ModType.MEASUREMENT) });
            Assert.Equal("Measurement Completed.", Models.GetParamString("StateJtl", "MeasStatus").ToString());
            Assert.NotEqual("", Table.GetItem((int)Param_JtlTable.TABLE_INDEX.RESULT, Table.GetIndexFromFreq("1000000")));
        }

        [Fact]
        public void StopEndsARunEarlyAndRestoresTheJitter()
        {
            Connect();
            OneRow("10000000");
            // The SJ frequency before the run, compared after the stop.
            string freq = Ask(":SOUR:JITT:SJ:FREQ?", ParamBase.ModType.JITTER);
            m_Program.Ui(() => Main.buttonRunTest.PerformClick());
            // Polls up to 100 × 100 ms until the module shows 10 MHz, that is until the run has
            // reached this row; the same button then stops the run.
            for (int i = 0; i < 100 && Ask(":SOUR:JITT:SJ:FREQ?", ParamBase.ModType.JITTER) != "10000000"; i++) Thread.Sleep(100);
            m_Program.Ui(() => Main.buttonRunTest.PerformClick());
            Assert.True(WaitIdle(30));
            // A stopped run is judged Abort rather than Pass or Fail.
            Assert.Equal("Abort", Models.GetParamString("StateJtl", "JtlMeasAllJudge").ToString());
            Assert.Equal(double.Parse(freq), double.Parse(Ask(":SOUR:JITT:SJ:FREQ?", ParamBase.ModType.JITTER)));
        }

        [Fact]
        public void BerMonitorReadsTheErrorRateAndSingleErrorAdds()
        {
            Connect();
            m_Program.Ui(() => { Main.tabControl1.SelectedTab = Main.tabPageSignalSetup; Main.buttonBERMonitor.PerformClick(); });
            // Waits until the rate box shows a value rather than staying empty or showing the
            // dashes.
            Assert.True(m_Program.WaitFor(() => Main.textBoxMeasBerBitErrRate.Text != "-------" && Main.textBoxMeasBerBitErrRate.Text != ""));
            m_Program.Ui(() => Main.buttonBERMonitor.PerformClick());
            Assert.True(WaitIdle(10));

            // The monitor's group box closed with it; the single error is added from it.
            m_Program.Ui(() => { Main.groupBoxBERMonitor.Show(); Main.comboBoxErrAddVariation.SelectedIndex = 1; Main.buttonSingleErrAdd.PerformClick(); });
            // After the single error add, the PPG's query answers 1.
            Assert.True(WaitIdle(10));
            Assert.Equal("1", Ask(":SOUR:PATT:EADD:SING?", ParamBase.ModType.PPG));
        }

        [Fact]
        public void AdjustModeRunsTheAutoAdjustUntilEndedFromItsForm()
        {
            Connect();
            m_Program.Ui(() => { Main.tabControl1.SelectedTab = Main.tabPageConnections; Main.buttonAdjustingSQA.PerformClick(); });
            Assert.True(Models.GetAdjustMode());
            // Polls for up to 10 s until the engine enters S_Measure.
            for (int i = 0; i < 100 && Meas.GetCurrentState() != Meas.State.S_Measure; i++) Thread.Sleep(100);
            Assert.Equal(Meas.State.S_Measure, Meas.GetCurrentState());
            Assert.Equal("0", Ask(":SENS:MEAS:AADJ32:STAT?", ParamBase.ModType.MEASUREMENT));
            Form adjust = null;
            m_Program.Ui(() => adjust = Application.OpenForms.Cast<Form>().First(f => f is Framework.View.Form_AdjustingSQA));
            m_Program.Ui(() => ((Framework.View.Form_AdjustingSQA)adjust).buttonEndAdjust.PerformClick());
            // Ending from the adjust form leaves adjust mode, and the engine must return to idle.
            Assert.False(Models.GetAdjustMode());
            Assert.True(WaitIdle(10));
            // Sets the main form back to the normal window state before the next test.
            m_Program.Ui(() => Main.WindowState = FormWindowState.Normal);
        }
    }
}
