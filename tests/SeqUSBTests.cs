using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Framework;
using Framework.Param;
using SeqUSB.View;
using Xunit;

namespace Tests
{
    /// <summary>The stand-in instrument with the BER counter on 5001, for the tests of one class.</summary>
    public class StandInInstrument : IDisposable
    {
        readonly Process m_Process;

        public StandInInstrument()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var info = new ProcessStartInfo("mono", "\"" + Models.ExePath("Instrument.exe") + "\" " + port + "=MP1900A:1.1=MU183020A,1.2=MU183020A 5001=BERCOUNTER")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true };
            // Two lines starting with "listening" are expected, one for each of the two endpoints
            // named in the arguments: the instrument port and 5001.
            var listening = new CountdownEvent(2);
            m_Process = Process.Start(info);
            m_Process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("listening")) listening.Signal(); };
            // Error output is read and thrown away so the redirected pipe is drained and the child
            // never stalls writing to it.
            m_Process.ErrorDataReceived += (s, e) => { };
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();
            Assert.True(listening.Wait(10000));
            // The variable is set in this test process, and xUnit builds the class fixture before
            // each test constructor, so it is already in place when `buttonConnect` is clicked.
            Environment.SetEnvironmentVariable("REMOTE_RESOURCES", "TCPIP0::127.0.0.1::" + port + "::SOCKET");
        }

        public void Dispose()
        {
            m_Process.Kill();
        }
    }

    /// <summary>
    /// The USB plug-in, started from the selector and connected to the stand-in instrument for each
    /// test, as a user would, and closed again after it.
    /// </summary>
    [Collection("Program")]
    public class SeqUSBTests : IClassFixture<StandInInstrument>, IDisposable
    {
        readonly ProgramFixture m_Program;
        readonly UserControlSeqUSB m_Screen;
        readonly Form m_Main;

        public SeqUSBTests(ProgramFixture program, StandInInstrument instrument)
        {
            m_Program = program;
            // Finds the plug-in whose SCPI name is "USB"; `First` throws if there is none, so a
            // missing plug-in fails every test at its constructor.
            int index = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "USB");
            m_Program.Ui(() => { Meas.Clear(); Models.StartPlugIn(index); Conts.ShowMainView(); });
            m_Main = Conts.GetMainView();
            m_Screen = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");
            // With the scope option off, the instrument is searched for and connected, as a user
            // would do. The screen's parent is a `TabPage` whose parent is a `TabControl`, so
            // selecting that tab brings the screen to the front.
            m_Program.Ui(() =>
            {
                ((CheckBox)Find("checkBoxWithoutScope")).Checked = true;
                ((Button)Find("buttonSearchStart")).PerformClick();
                ((Button)Find("buttonConnect")).PerformClick();
                ((TabControl)m_Screen.Parent.Parent).SelectedTab = (TabPage)m_Screen.Parent;
            });
            // Connecting finishes asynchronously, so the test polls until the program reports the
            // connection.
            Assert.True(m_Program.WaitFor(Models.GetConnectOrDisconnect));
        }

        public void Dispose()
        {
            // The exit unlinks and waits for the measurement engine on the UI thread, so both are
            // done here first, with the UI thread free.
            Meas.Unlink("Meas_SeqUSB");
            ProgramFixture.Flush();
            // If a `Form_ToLocal` window is open, its button is pressed; when there is none, the
            // null-conditional call does nothing.
            m_Program.Ui(() => Application.OpenForms.OfType<Framework.View.Form_ToLocal>().FirstOrDefault()?.buttonToLocal.PerformClick());
            // `Close` is posted without waiting, because it opens the "Close application" box,
            // which the next line presses from the test thread.
            m_Main.BeginInvoke((MethodInvoker)m_Main.Close);
            Assert.True(m_Program.WaitFor(() => Dialog("Close application", "Yes")));
            // A SCPI mode of "NONE" marks the plug-in as fully exited, so the next test can start
            // it again.
            Assert.True(m_Program.WaitFor(() => Models.GetCurrentScpiMode() == "NONE"));
        }

        /// <summary>
        /// Searches every nested control of the main view; `First` throws if the name is not found.
        /// </summary>
        Control Find(string name) => m_Main.Controls.Find(name, true).First();

        /// <summary>Presses the button of the open message box with that title; false while there is none.</summary>
        static bool Dialog(string title, string button)
        {
            // Only a visible form is taken, so a hidden form with the same title does not count.
            // `First` throws if the box has no button with that text.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
            box?.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            // Returning false while no box is open lets `WaitFor` keep polling.
            return box != null;
        }

        void Click(Control c) => m_Program.Ui(() => ProgramFixture.Click(c));

        /// <summary>What the stand-in instrument holds, asked through the program's own link.</summary>
        static string Ask(string query) => Models.GetModel("SeqUSB").Query(query, ParamBase.ModType.PPG);

        static string Text(string model, string key) => Models.GetParam(model, key).ToString();

        /// <summary>
        /// Opens a new client on each call; callers dispose it with `using`.
        /// </summary>
        ScpiClient Remote() => new ScpiClient((int)Models.GetEtherPort());

        static string Error(ScpiClient c, string command)
        {
            c.Send(command);
            // Keeps only the code before the first comma of the error reply, so "-221,…" gives
            // "-221" and an empty queue gives "0".
            return c.Query(":SYST:ERR?").Split(',')[0];
        }

        /// <summary>
        /// Waits for the link, then for the sequence's last task: it empties the engine's queue
        /// (Meas.StopTimers) just after it shows idle, so a request made before that would be dropped.
        /// </summary>
        void WaitLinked()
        {
            Assert.True(m_Program.WaitFor(() => Meas.GetLinkState() == Meas.LState.L_Linked && Meas.GetCurrentState() == Meas.State.S_Idle));
            // Flushing after idle lets the engine's last queued task, the one that empties the
            // queue, run before the caller sends anything.
            ProgramFixture.Flush();
        }

        void LinkUp()
        {
            m_Program.Ui(m_Screen.buttonSeqStart.PerformClick);
            WaitLinked();
        }

        [Fact]
        public void StartsWithItsPartsAndConnectsAndDisconnects()
        {
            foreach (string key in new[] { "SeqUSB", "SeqUSBConfig", "SeqUSBBerMeas", "SeqUSBEdit_G1", "SeqUSBEdit_G2", "SeqUSBEdit_PtnOnly" })
            {
                Assert.NotNull(Conts.GetCont(key));
            }
            Assert.NotNull(Meas.Get(Meas.State.S_Set, "Meas_SeqUSB"));
            Assert.NotNull(Meas.Get(Meas.State.S_Measure, "Meas_BerMeas"));
            Assert.Equal(Meas.LState.L_Unlinked, Meas.GetLinkState());
            // After connecting, the plug-in sets block reset and start select to 1 and sync source
            // to OFF. Disconnecting with `UpdateConnect(false)` puts both selectors back to 0.
            Assert.Equal(new[] { "1", "1", "OFF" }, new[] { Ask(":SYST:BLOC:RES?"), Ask(":LTR:SEQ:STAR:SEL?"), Ask(":OUTP:SYNC:SOUR?") });
            m_Program.Ui(() => Conts.GetCont("SeqUSBConfig").UpdateConnect(false));
            Assert.Equal(new[] { "0", "0" }, new[] { Ask(":SYST:BLOC:RES?"), Ask(":LTR:SEQ:STAR:SEL?") });
        }

        [Fact]
        public void RateAndLoopbackPatternSwitchTheScreenAndTheGenerator()
        {
            // Index 1 is USB3.1 Gen2. The "Information" box this opens is modal, so the change is
            // posted and the box is answered from here.
            m_Main.BeginInvoke((MethodInvoker)(() => m_Screen.comboBoxUsbOperationBitrate.SelectedIndex = 1));
            Assert.True(m_Program.WaitFor(() => Dialog("Information", "OK")));
            Assert.Equal("USB3.1 Gen2", m_Screen.labelRevision.Text);
            Assert.True(m_Screen.panelGen2Summary.Visible && m_Screen.comboBoxUsbCompliancePtnSel128b132b.Visible);
            // The instrument is polled because the new rate and end address reach it after the
            // screen has already changed.
            Assert.True(m_Program.WaitFor(() => Ask(":LTR:LINK:TARG:DRAT?") == "REV2" && Ask(":LTR:SEQ:END:ADDR?") == "#H030"));
            m_Program.Ui(() => m_Screen.comboBoxUsbLoopbackTestPtn.SelectedIndex = 1);
            Assert.False(m_Screen.comboBoxUsbCompliancePtnSel128b132b.Visible);
            Assert.Equal("PRBS", Ask(":LTR:TRAN:LPBK:ACT:PATT?"));
        }

        [Fact]
        public void LtssmPicturesSummaryAndResetShowAndRestoreTheSteps()
        {
            Click(m_Screen.pictureBoxLoopback);
            Assert.True(m_Screen.panelGen1Polling.Visible && !m_Screen.panelGen1Summary.Visible);
            Click(m_Screen.pictureBoxRxDetect);
            Assert.True(m_Screen.panelGen1Inactive.Visible && !m_Screen.panelGen1Polling.Visible);
            m_Program.Ui(m_Screen.buttonSummary.PerformClick);
            Assert.True(m_Screen.panelGen1Summary.Visible);
            // Changing a Gen1 value first means the reset has something to restore; the "warning"
            // box it raises is answered from the test thread.
            m_Program.Ui(() => m_Screen.numericUpDownUsbSeqG1PActiveMrr.Value = 20000);
            m_Main.BeginInvoke((MethodInvoker)m_Screen.buttonReset.PerformClick);
            Assert.True(m_Program.WaitFor(() => Dialog("warning", "OK")));
            // The Gen1 Polling.Active value reads 18000 after the reset.
            Assert.True(m_Program.WaitFor(() => m_Screen.numericUpDownUsbSeqG1PActive.Value == 18000));
        }

        [Fact]
        public void OptionDialogOpensAndCloses()
        {
            var option = (SeqUSB_Option)Conts.GetView("SeqUSB_Option");
            m_Main.BeginInvoke((MethodInvoker)m_Screen.buttonOption.PerformClick);
            Assert.True(m_Program.WaitFor(() => option.Visible));
            m_Program.Ui(option.buttonClose.PerformClick);
            Assert.True(m_Program.WaitFor(() => !option.Visible));
        }

        [Fact]
        public void EditedStepsAreWrittenToTheSequenceTable()
        {
            m_Program.Ui(() => m_Screen.numericUpDownUsbSeqG1PActive.Value = 20000);
            // 20000 is written as `#H04E20` (0x4E20 = 20000) in descriptor 4, with generation 0
            // for Gen1.
            Assert.True(m_Program.WaitFor(() => Ask(":LTR:SEQ:DES? 4") == "#H1B,0,#H04E20"));
            Models.GetParam("SeqUSBEdit_G2", "G_Ppg_Ulg_UsbSeqG2PPortMatch").SetText("200");
            // The entry 200 shows up as `#H000C7`, which is 199, with generation 1 for Gen2.
            Assert.Equal("#H16,1,#H000C7", Ask(":LTR:SEQ:DES? 5"));
            // Changing the DUT selection resets start select on the instrument to 0, and the end
            // address then starts with `#H0`.
            m_Program.Ui(() => m_Screen.comboBoxUsbTestDut.SelectedIndex = 0);
            Assert.Equal("0", Ask(":LTR:SEQ:STAR:SEL?"));
            Assert.StartsWith(":LTR:SEQ:END:ADDR #H0", Models.GetModel("SeqUSBEdit_G1").GetScpiCommand("N_Ppg_Ulg_SeqEndAddress"));
        }

        [Fact]
        public void StepDescriptorsCarryTheirAddressStateGenerationAndTime()
        {
            // Each descriptor command holds an index, a state code in hex, the generation (0 for
            // Gen1, 1 for Gen2) and a five-digit hex time; for example, `#H0022F` is 559.
            Assert.Equal(":LTR:SEQ:DES 2,#H11,0,#H0022F", Models.GetModel("SeqUSBEdit_G1").GetScpiCommand("G_Ppg_Ulg_UsbSeqG1PLfps"));
            Assert.Equal(":LTR:SEQ:DES 10,#H1C,1,#H0044C", Models.GetModel("SeqUSBEdit_G2").GetScpiCommand("G_Ppg_Ulg_UsbSeqG2PConfiguration"));
            Assert.Equal(":LTR:SEQ:DES 6,#H17,1,#H00156", Models.GetModel("SeqUSBEdit_G2").GetScpiCommand("G_Ppg_Ulg_UsbSeqG2PPortConfig"));
            Assert.Equal(":LTR:SEQ:END:ADDR #H01C", Models.GetModel("SeqUSBEdit_G1").GetScpiCommand("N_Ppg_Ulg_SeqEndAddress"));
        }

        [Fact]
        public void SequenceStartLinksUpAndStopOrUnlinkEndsIt()
        {
            LinkUp();
            Assert.True(m_Program.WaitFor(() => m_Screen.buttonSeqStart.Text == "Unlink"));
            m_Program.Ui(m_Screen.buttonSeqStart.PerformClick);
            Assert.True(m_Program.WaitFor(() => Meas.GetLinkState() == Meas.LState.L_Unlinked));
            // A large Rx.Eq time keeps the link training long enough for the button to read "Stop"
            // and to be pressed before the link comes up.
            Models.GetParam("SeqUSBEdit_G1", "G_Ppg_Ulg_UsbSeqG1PRxeq").SetText("1000000");
            m_Program.Ui(m_Screen.buttonSeqStart.PerformClick);
            Assert.True(m_Program.WaitFor(() => Meas.GetLinkState() == Meas.LState.L_Training && m_Screen.buttonSeqStart.Text == "Stop"));
            m_Program.Ui(m_Screen.buttonSeqStart.PerformClick);     // within the second of Rx.Eq
            Assert.True(m_Program.WaitFor(() => Meas.GetLinkState() == Meas.LState.L_Unlinked && Meas.GetCurrentState() == Meas.State.S_Idle));
        }

        /// <summary>One measurement of a second with n errors added, judged against a threshold of one.</summary>
        string Measure(int errors)
        {
            using (var c = Remote())
            {
                foreach (string command in new[] { ":SENS:MEAS:BER:IPAD \"127.0.0.1\"", ":SENS:MEAS:BER:TIM 1", ":SENS:MEAS:BER:ECTH 1", ":LTR:SEQ:STAR" })
                {
                    c.Send(command);
                }
                WaitLinked();
                c.Send(":SENS:MEAS:BER:STAR");
                // "-------" is the placeholder shown before counting starts; errors are added only
                // once the counter is running, so every click is counted.
                Assert.True(m_Program.WaitFor(() => Text("SeqUSBBerMeas", "BerMeasurementBits") != "-------"));
                for (int i = 0; i < errors; i++)
                {
                    Click(m_Screen.buttonErrorAddition);
                }
                Assert.True(m_Program.WaitFor(() => Meas.GetBerMeasState() == Meas.BState.B_Idle));
                Assert.Equal("\"" + errors + "\"", c.Query(":CALC:DATA:EAL? \"EC\""));
                // A one-second measurement reports 5.0000E09 bits, and replies come back as quoted
                // strings.
                Assert.Equal("\"5.0000E09\"", c.Query(":CALC:DATA:EAL? \"BITS\""));
                // With a threshold of 1, one added error gives PASS and two give FAIL.
                return c.Query(":CALC:DATA:EAL? \"JUDG\"");
            }
        }

        [Fact]
        public void BerMeasurementOnTheCounterPassesUpToTheThreshold()
        {
            Assert.Equal("\"PASS\"", Measure(1));
        }

        [Fact]
        public void BerMeasurementFailsAboveTheThreshold()
        {
            Assert.Equal("\"FAIL\"", Measure(2));
        }

        [Fact]
        public void RepeatedBerMeasurementStartsTheCounterAgain()
        {
            using (var c = Remote())
            {
                foreach (string command in new[] { ":SENS:MEAS:BER:IPAD \"127.0.0.1\"", ":SENS:MEAS:BER:TIM 1", ":SENS:MEAS:BER:MODE REP", ":SENS:MEAS:BER:MON ON", ":LTR:SEQ:STAR" })
                {
                    c.Send(command);
                }
                WaitLinked();
                c.Send(":SENS:MEAS:BER:STAR");
                // 2.5 s covers more than two one-second cycles, so repeat mode must still be
                // running (state 1) and have counted bits by this point.
                Thread.Sleep(2500);
                Assert.Equal("1", c.Query(":SENS:MEAS:BER:STAT?"));
                Assert.InRange(double.Parse(Text("SeqUSBBerMeas", "BerMeasurementBits")), 1, 5e9);
                // The BER monitor window shows the counts while the measurement runs, and goes with its end.
                var monitor = (BERMonitor)Conts.GetView("BERMonitor");
                Assert.True(m_Program.WaitFor(() => monitor.Visible && monitor.textBoxTotalBits.Text == Text("SeqUSBBerMeas", "SubBerMeasurementBits")));
                // A stop that meets the end of a cycle goes with the engine's emptied queue: it is sent again.
                for (int i = 0; i < 5 && Meas.GetBerMeasState() != Meas.BState.B_Idle; i++)
                {
                    c.Send(":SENS:MEAS:BER:STOP");
                    Thread.Sleep(1000);
                }
                Assert.True(m_Program.WaitFor(() => Meas.GetBerMeasState() == Meas.BState.B_Idle && !monitor.Visible));
            }
        }

        [Fact]
        public void ConnectionFailureShowsItsMessage()
        {
            m_Program.Ui(() =>
            {
                m_Screen.numericUpDownIPAddress1.Value = 127;
                m_Screen.numericUpDownIPAddress2.Value = 0;
                m_Screen.numericUpDownIPAddress3.Value = 0;
                m_Screen.numericUpDownIPAddress4.Value = 2;
            });
            // Each box reaches the model after its 100 ms settling timer.
            Assert.True(m_Program.WaitFor(() => Text("SeqUSB", "IPAddress1") == "127" && Text("SeqUSB", "IPAddress4") == "2"));
            m_Program.Ui(m_Screen.buttonBerMeasStart.PerformClick);
            Assert.True(m_Program.WaitFor(() => Dialog("Error", "OK")));
            Assert.Equal("TIMEOUT", Text("SeqUSBBerMeas", "BerMeasurementJudge"));
        }

        [Fact]
        public void ScpiCommandsSetAndReadEachGroupAndAreRefusedInTheWrongState()
        {
            using (var c = Remote())
            {
                foreach (string command in new[] { ":LTR:SEQ:SPEC GEN2", ":SOUR:PATT:TYPE USER", ":LTR:SEQ:DES:GEN1 PACT,20000", ":DISP:RES:BER ON", ":SENS:MEAS:BER:MODE REP" })
                {
                    c.Send(command);
                }
                // These read back the values just set; BER state 0 means no measurement is
                // running, and the loss-of-lock status reads "Not Occur".
                Assert.Equal(new[] { "GEN2", "USER", "20000", "1", "REP", "0", "\"Not Occur\"" },
                    new[] { ":LTR:SEQ:SPEC?", ":SOUR:PATT:TYPE?", ":LTR:SEQ:DES:GEN1? PACT", ":DISP:RES:BER?", ":SENS:MEAS:BER:MODE?", ":SENS:MEAS:BER:STAT?", ":CALC:DATA:EAL? \"PSL\"" }.Select(c.Query));
                // Both stop commands are refused with -221 while nothing is running.
                Assert.Equal("-221", Error(c, ":LTR:SEQ:STOP"));
                Assert.Equal("-221", Error(c, ":SENS:MEAS:BER:STOP"));
                // Transmitting the test pattern is accepted while unlinked; the radio button's
                // text turns to "Stop", and link try becomes 1 on the instrument.
                Assert.Equal("0", Error(c, ":LTR:SEQ:TEST:PATT:TRAN"));
                Assert.Equal(new[] { "Stop", "1" }, new[] { m_Screen.radioButtonTransmitTestPattern.Text, Ask(":LTR:LINK:TRY?") });
                // Error addition sets the error select to 0 and the error request to 1 on the
                // instrument.
                Assert.Equal("0", Error(c, ":LTR:SEQ:TEST:PATT:EADD"));
                Assert.Equal(new[] { "0", "1" }, new[] { Ask(":LTR:TRAN:ERR:SEL?"), Ask(":LTR:TRAN:ERR:REQ?") });
                // Stopping the pattern puts the text back to "Transmit" and link try back to 0.
                Assert.Equal("0", Error(c, ":LTR:SEQ:TEST:PATT:STOP"));
                Assert.Equal(new[] { "Transmit", "0" }, new[] { m_Screen.radioButtonTransmitTestPattern.Text, Ask(":LTR:LINK:TRY?") });
                Assert.Equal("0", Error(c, ":LTR:SEQ:STAR"));
                WaitLinked();
                // Sequence state 2 is what the program reports once the link is up.
                Assert.Equal("2", c.Query(":LTR:SEQ:STAT?"));
                // While linked, starting again, the test-pattern commands and changing the counter
                // address are each refused with -221.
                foreach (string refused in new[] { ":LTR:SEQ:STAR", ":LTR:SEQ:TEST:PATT:TRAN", ":LTR:SEQ:TEST:PATT:EADD", ":SENS:MEAS:BER:IPAD \"127.0.0.1\"" })
                {
                    Assert.Equal("-221", Error(c, refused));
                }
                // A sequence stop is accepted while linked.
                Assert.Equal("0", Error(c, ":LTR:SEQ:STOP"));
            }
        }
    }
}
