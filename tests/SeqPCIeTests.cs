/*
 * Drives the SeqPCIe link-sequence plug-in as an operator would: each test picks it in the
 * selector, may connect it to the PCIeStandIn instrument process, works its screen, remote
 * commands or models, and ends in Stop. The running program, the measurement engine Meas and the
 * instrument process are shared by all tests, so Start and Stop bring back the selector, a cleared
 * engine and a disconnected plug-in around each one. UI access goes through ProgramFixture.Ui, and
 * waits poll on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElleVan.Model;
using ElleVan.View;
using Framework;
using Framework.View;
using SeqPCIe.View;
using Xunit;

namespace Tests
{
    /// <summary>The stand-in mainframe (stubs/Instrument) the link-sequence plug-in connects to.</summary>
    public class PCIeStandIn : IDisposable
    {
        /// <summary>
        /// Picked once in the constructor, so every test and REMOTE_RESOURCES name the same port.
        /// </summary>
        public readonly int Port;
        Process m_Process;

        public PCIeStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }

        /// <summary>Two pattern generators and an error detector of the kinds the plug-in asks for.</summary>
        public void Start(string ppg, string ed)
        {
            // Only the first call starts the process; later tests reuse it with the module kinds
            // it was first given.
            if (m_Process != null)
            {
                return;
            }
            // For Port 5000, ppg A and ed B the arguments read "5000=MAINFRAME:1.1=A,1.2=A,1.3=B":
            // generators in 1.1 and 1.2, detector in 1.3.
            m_Process = Process.Start(new ProcessStartInfo("mono", string.Format("Instrument.exe {0}=MAINFRAME:1.1={1},1.2={1},1.3={2}", Port, ppg, ed))
            {
                WorkingDirectory = Models.ExePath(), UseShellExecute = false, RedirectStandardOutput = true
            });
            // Reading the redirected output with an empty handler keeps the process from blocking
            // on a full pipe.
            m_Process.OutputDataReceived += (s, e) => { };
            m_Process.BeginOutputReadLine();
            // Up to 100 polls at 100 ms, about ten seconds; Start returns even if no answer came.
            for (int i = 0; i < 100 && Query("*IDN?") == null; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>A query to the first pattern generator; null while the stand-in does not answer.</summary>
        public string Query(string command)
        {
            try
            {
                using (var client = new TcpClient("127.0.0.1", Port) { ReceiveTimeout = 5000 })
                {
                    var stream = client.GetStream();
                    // Each query opens a fresh connection and first selects the first pattern
                    // generator, as the summary says.
                    var bytes = Encoding.ASCII.GetBytes(":UENT:ID 1;:MOD:ID 1;:INT:ID 1;" + command + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                    return new StreamReader(stream, Encoding.ASCII).ReadLine();
                }
            }
            catch (SocketException)
            {
                // A refused connection, as while the process starts, gives the null that the poll
                // in Start waits past.
                return null;
            }
        }

        public void Dispose()
        {
            // Nothing was started if no test of the class connected.
            if (m_Process != null && !m_Process.HasExited)
            {
                m_Process.Kill();
            }
        }
    }

    /// <summary>
    /// IClassFixture gives the class one PCIeStandIn, disposed after its last test.
    /// </summary>
    [Collection("Program")]
    public class SeqPCIeTests : IClassFixture<PCIeStandIn>
    {
        readonly ProgramFixture m_Program;
        readonly PCIeStandIn m_StandIn;

        public SeqPCIeTests(ProgramFixture program, PCIeStandIn standIn)
        {
            m_Program = program;
            m_StandIn = standIn;
        }

        static FormMain Main { get { return (FormMain)Conts.GetMainView(); } }
        static UserControlSeqPCIe Screen { get { return (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe"); } }

        /// <summary>
        /// Picks the plug-in in the selector, as the user does, and connects it to the stand-in
        /// mainframe holding the modules the plug-in names as required (search, then connect).
        /// </summary>
        void Start(bool connect = true)
        {
            // Set before the start so the plug-in's search finds the PCIeStandIn port.
            Environment.SetEnvironmentVariable("REMOTE_RESOURCES", "TCPIP0::127.0.0.1::" + m_StandIn.Port + "::SOCKET");
            // Finds the plug-in by SCPI name PCI; First throws if none has it.
            int index = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "PCI");
            // As after the selector's last stop, the plug-in starts on a cleared measurement engine.
            Meas.Clear();
            Thread.Sleep(200);
            m_Program.Ui(() =>
            {
                var selector = (Form_Selector)m_Program.Selector;
                selector.listBoxPlugIn.SelectedIndex = index;
                selector.buttonStart.PerformClick();
            });
            Assert.Equal("PCI", Models.GetCurrentScpiMode());
            if (!connect)
            {
                return;
            }
            var required = Model_ElleVan_EquipmentSetup.GetConnectTransaction();
            // Passes Last of each required name, e.g. "X or Y" gives "Y".
            m_StandIn.Start(Last(required.RequiredPPGName), Last(required.RequiredEDName));
            m_Program.Ui(() =>
            {
                // Without scope, then search, then connect, in that order, and the Sequence tab
                // shown.
                Main.checkBoxWithoutScope.Checked = true;
                Main.buttonSearchStart.PerformClick();
                Main.buttonConnect.PerformClick();
                Main.tabControl1.SelectedTab = Main.tabPageSequence;
            });
            Assert.True(Models.GetConnectOrDisconnect());
        }

        static string Last(string names)
        {
            return names.Split(new[] { " or " }, StringSplitOptions.None).Last();
        }

        /// <summary>Stops a BER measurement, unlinks, disconnects and closes the plug-in.</summary>
        void Stop()
        {
            // Stops only what is active: a running BER measurement, then a link, each by its start
            // button and each awaited before the next step.
            if (Meas.GetBerMeasState() == Meas.BState.B_Measure)
            {
                Press(Screen.buttonBerMeasStart);
                Assert.True(Until(() => Meas.GetBerMeasState() != Meas.BState.B_Measure));
            }
            if (Meas.GetLinkState() == Meas.LState.L_Linked)
            {
                Press(Screen.buttonSeqStart);
                Assert.True(Until(() => Meas.GetLinkState() == Meas.LState.L_Unlinked));
            }
            m_Program.Ui(() =>
            {
                // The connect button toggles, so it is pressed only while connected.
                if (Models.GetConnectOrDisconnect())
                {
                    Main.buttonConnect.PerformClick();
                }
            });
            // Lets queued engine tasks finish before the plug-in stops; gives up after fifteen
            // seconds.
            ProgramFixture.Flush();
            // As the selector's ":SYST:MEAS:SEL NONE" does: the plug-in ends and the selector shows.
            m_Program.Ui(() => typeof(Models).GetMethod("StopPlugIn", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { true }));
            // NONE is the mode the selector shows, as ProgramTests also expects.
            Assert.Equal("NONE", Models.GetCurrentScpiMode());
            // The measurement engine starts its worker anew for whatever runs next.
            Thread.Sleep(500);
            // A To Local dialog left open by a remote client is closed.
            m_Program.Ui(() => Application.OpenForms.OfType<Form_ToLocal>().ToList().ForEach(f => f.buttonToLocal.PerformClick()));
        }

        /// <summary>Waits up to the given seconds for the condition, checked on the UI thread.</summary>
        bool Until(Func<bool> condition, int seconds = 30)
        {
            // seconds * 10 polls at 100 ms: the default 30 gives 300 polls, about thirty seconds
            // plus the UI calls.
            for (int i = 0; i < seconds * 10; i++)
            {
                bool ok = false;
                m_Program.Ui(() => ok = condition());
                if (ok)
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>Answers the next message box with the given button, as the user would.</summary>
        void Answer(string button)
        {
            // Answer is called inside Ui, so the timer belongs to the UI thread and ticks inside
            // the modal box's message loop; it must be set up before the action that opens the
            // box.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The first button with that text on a modal form is clicked and the timer
                // stopped, so one box is answered.
                var box = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>())
                    .FirstOrDefault(b => b.Text == button && b.FindForm().Modal);
                if (box != null)
                {
                    timer.Stop();
                    box.PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>Clicks a measure button once it takes clicks again, after the state it shows is updated.</summary>
        void Press(Button button)
        {
            // A disabled button ignores PerformClick, so the click waits until the state update
            // enables it.
            Assert.True(Until(() => button.Enabled));
            m_Program.Ui(() => button.PerformClick());
        }

        void LinkUp()
        {
            Press(Screen.buttonSeqStart);
            // Linked is not enough: the engine must also be idle, or the sequence may still run.
            Assert.True(Until(() => Meas.GetLinkState() == Meas.LState.L_Linked && Meas.GetCurrentState() == Meas.State.S_Idle));
            ProgramFixture.Flush();       // the sequence's last task empties the engine's queue after it shows idle
        }

        /// <summary>A BER measurement of the given seconds and threshold, with errors added while it runs.</summary>
        string MeasureBer(int seconds, int threshold, int errors)
        {
            Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen3").SetText(seconds.ToString());
            Models.GetParamNum("SeqPCIe", "ErrorCountThreshold").SetText(threshold.ToString());
            Press(Screen.buttonBerMeasStart);
            // Errors are added once the detector counts.
            Assert.True(Until(() => Screen.textBoxBerMeasurementBits.Text != "-------"));
            for (int i = 0; i < errors; i++)
            {
                m_Program.Ui(() => Screen.buttonAddError.PerformClick());
            }
            Assert.True(Until(() => Meas.GetBerMeasState() == Meas.BState.B_Idle));
            return Screen.textBoxBerMeasurementJudge.Text;
        }

        [Fact]
        public void StartsFromTheSelectorOnATrialLicenceAndShowsItsScreen()
        {
            Start(false);
            try
            {
                // With connect false no link exists, so the state is L_None.
                Assert.StartsWith("Trial", Models.GetLicenseType("L_PCIE"));
                Assert.Contains(Screen, Main.tabPageSequence.Controls.Cast<Control>());
                Assert.Equal(Meas.LState.L_None, Meas.GetLinkState());
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void BitRateThroughAndPatternChoicesShowTheirPanels()
        {
            Start();
            try
            {
                m_Program.Ui(() =>
                {
                    // The change asks the operator to feed the matching clock.
                    Answer("OK");
                    // Index 1 shows PCIe 2.0 with its Gen2 time field; the OK answer set up above
                    // closes the clock prompt.
                    Screen.comboBoxOperationBitrate.SelectedIndex = 1;
                    Assert.Equal("PCIe 2.0", Screen.labelRevision.Text);
                    Assert.True(Screen.numericUpDownBerMeasTimeGen2.Visible);
                    Screen.comboBoxLoopbackThrough.SelectedIndex = 1;
                    Assert.True(Screen.panelGen2RcvySummary.Visible);
                    Screen.comboBoxLoopbackTestPtn.SelectedIndex = 1;
                    Assert.True(Screen.comboBoxUserTestTxPtnPrbs.Visible);
                    Assert.False(Screen.comboBoxComplianceTestPtnSel.Visible);
                });
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void LtssmPictureShowsItsStageAndSummaryGoesBack()
        {
            Start();
            try
            {
                m_Program.Ui(() =>
                {
                    Screen.comboBoxLoopbackThrough.SelectedIndex = 1;
                    // A picture box has no PerformClick, so ProgramFixture.Click raises OnClick;
                    // Summary swaps the panels back.
                    ProgramFixture.Click(Screen.pictureBoxRecovery);
                    Assert.True(Screen.panelGen3RcvyRecovery.Visible);
                    Assert.False(Screen.panelGen3RcvySummary.Visible);
                    Screen.buttonSummary.PerformClick();
                    Assert.True(Screen.panelGen3RcvySummary.Visible);
                    Assert.False(Screen.panelGen3RcvyRecovery.Visible);
                });
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void OptionDialogOpensLaidOutForTheGenerationAndCloses()
        {
            Start();
            try
            {
                var option = (SeqPCIe_Option)Conts.GetView("SeqPCIe_Option");
                Size size = Size.Empty;
                bool preset = false;
                m_Program.Ui(() =>
                {
                    // The option click does not return while the dialog is open, so reading it and
                    // closing it are queued first and run inside the dialog's message loop.
                    Screen.BeginInvoke(new Action(() =>
                    {
                        size = option.Size;
                        preset = option.groupBoxGen3Preset.Visible;
                        option.buttonClose.PerformClick();
                    }));
                    Screen.buttonOption.PerformClick();
                });
                Assert.Equal(new Size(740, 530), size);
                Assert.True(preset);
                Assert.False(option.Visible);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void ResetPutsTheShownStepsBackToTheirDefaultsAfterOk()
        {
            Start();
            try
            {
                // The edit is confirmed in the model first, so Reset is seen to undo 2000 back to
                // the default 1000.
                m_Program.Ui(() => Screen.numericUpDownSeqG3ThrCfgDQuiet.Value = 2000);
                Assert.True(Until(() => Models.GetParamNum("SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgDQuiet").GetValue() == 2000));
                m_Program.Ui(() =>
                {
                    Answer("OK");
                    Screen.buttonReset.PerformClick();
                });
                Assert.Equal(1000, Models.GetParamNum("SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgDQuiet").GetValue());
                Assert.Equal(1000m, Screen.numericUpDownSeqG3ThrCfgDQuiet.Value);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void EditingAStepSendsItsDescriptor()
        {
            Start();
            try
            {
                m_Program.Ui(() => Screen.numericUpDownSeqG3ThrCfgDQuiet.Value = 2000);
                // 2000 is #H007D0 in hex; the instrument is polled up to 5 seconds for the
                // descriptor.
                Assert.True(Until(() => m_StandIn.Query(":LTR:SEQ:DES?") == "1,#H01,0,#H007D0", 5));
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void SequenceStartLinksUpAndUnlinkEndsTheLink()
        {
            Start();
            try
            {
                LinkUp();
                Assert.Equal(" Loopback Active - Error Free", Main.textBoxLoopbackMonitor.Text);
                Assert.Equal("#H01C", m_StandIn.Query(":LTR:SEQ:END:ADDR?"));
                // After linking the LTSSM monitor reads #H64, and after unlinking #H00.
                Assert.Equal("#H64", m_StandIn.Query(":LTR:SEQ:LTSS:MON?"));

                Press(Screen.buttonSeqStart);
                Assert.True(Until(() => Meas.GetLinkState() == Meas.LState.L_Unlinked));
                Assert.Equal("#H00", m_StandIn.Query(":LTR:SEQ:LTSS:MON?"));
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void ResultLinkReadsThePresetTheDeviceResolved()
        {
            Start();
            try
            {
                Models.GetParamEnum("SeqPCIe", "DUTTxPresetGen3").SetText("5");
                LinkUp();
                Assert.Equal("P5", Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxUpPresetGen3").GetItemText());
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void BerMeasurementEndsWithPass()
        {
            Start();
            try
            {
                LinkUp();
                // Two seconds, threshold 0, no errors: count 0, PASS.
                Assert.Equal("PASS", MeasureBer(2, 0, 0));
                Assert.Equal("0", Screen.textBoxBerMeasurementEc.Text);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void AddErrorCountsAnErrorAndFailsAZeroThreshold()
        {
            Start();
            try
            {
                LinkUp();
                Assert.Equal("FAIL", MeasureBer(2, 0, 1));
                Assert.Equal("1", Screen.textBoxBerMeasurementEc.Text);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void JudgeFailsOnlyWhenTheErrorsExceedTheThreshold()
        {
            Start();
            try
            {
                LinkUp();
                // One error against threshold 1 passes, so FAIL needs the count above the
                // threshold.
                Assert.Equal("PASS", MeasureBer(2, 1, 1));
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void BerMonitorModeShowsTheMonitorWhileItIsOn()
        {
            Start();
            try
            {
                LinkUp();
                var monitor = (BERMonitor)Conts.GetView("BERMonitor");
                // Thirty seconds keep the measurement running while monitor mode is switched on
                // and off.
                Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen3").SetText("30");
                m_Program.Ui(() => Screen.checkBoxBERMonitorMode.Checked = true);
                Press(Screen.buttonBerMeasStart);
                // Monitor mode shows BERMonitor and sets adjust mode; unchecking hides it and
                // clears it.
                Assert.True(Until(() => monitor.Visible && Models.GetAdjustMode()));
                m_Program.Ui(() => Screen.checkBoxBERMonitorMode.Checked = false);
                Assert.True(Until(() => !monitor.Visible && !Models.GetAdjustMode()));
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void RemoteCommandsOfEachGroupSetAndAnswer()
        {
            Start();
            try
            {
                using (var client = new ScpiClient((int)Models.GetEtherPort()))
                {
                    // Each setter is followed by its query, and the empty error queue at the end
                    // shows none was refused.
                    Assert.Equal("0", client.Query(":LTR:SEQ:STAT?"));
                    client.Send(":SOUR:PATT:TYPE PRBS");
                    Assert.Equal("PRBS", client.Query(":SOUR:PATT:TYPE?"));
                    client.Send(":LTR:SEQ:DES:REV3:CONF DQUiet,3000");
                    Assert.Equal("3000", client.Query(":LTR:SEQ:DES:REV3:CONF? DQU"));
                    client.Send(":SENS:MEAS:BER:TIM 5");
                    Assert.Equal("5", client.Query(":SENS:MEAS:BER:TIM?"));
                    client.Send(":LTR:SEQ:LINK 3");
                    Assert.Equal("3", client.Query(":LTR:SEQ:LINK?"));
                    client.Send(":LTR:SEQ:REV3:USTR:PRES 4");
                    Assert.Equal("4", client.Query(":LTR:SEQ:REV3:USTR:PRES?"));
                    client.Send(":SENS:MEAS:ASE OFF");
                    Assert.Equal("0", client.Query(":SENS:MEAS:ASE?"));
                    Assert.Equal("0,\"No error\"", client.Query(":SYST:ERR?"));
                }
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void BerStartIsRefusedWhileUnlinked()
        {
            Start();
            try
            {
                using (var client = new ScpiClient((int)Models.GetEtherPort()))
                {
                    // While unlinked, a remote BER start queues -221 and leaves BER idle.
                    client.Send(":SENS:MEAS:BER:STAR");
                    Assert.StartsWith("-221", client.Query(":SYST:ERR?"));
                    Assert.Equal(Meas.BState.B_Idle, Meas.GetBerMeasState());
                }
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void StepValueIsSentAsItsDescriptor()
        {
            Start();
            try
            {
                // GetScpiCommand builds the text without sending it: 1000 gives #H003E8 and 508
                // gives #H1FC.
                var model = Models.GetModel("SeqPCIeEdit_G1Cfg");
                model.SetText("SeqG1DQuiet", "1000");
                Assert.Equal(":LTR:SEQ:DES 1,#H01,0,#H003E8", model.GetScpiCommand("SeqG1DQuiet"));
                model.SetText("SeqEndAddress", "508");
                Assert.Equal(":LTR:SEQ:END:ADDR #H1FC", model.GetScpiCommand("SeqEndAddress"));
            }
            finally
            {
                Stop();
            }
        }
    }
}
