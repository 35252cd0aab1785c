/*
 * Runs one BER measurement as a chain of timer callbacks. WaitingTimer locks the parameters and
 * stops any running BER. SettlingTimer starts BER with the time and timeout for the active
 * generation. GaitingTimer, FourthTimer and FifthTimer then form a polling loop that refreshes the
 * view, reads the counters into the model and moves the progress bar until the hardware state
 * leaves the measuring states. Each ending path (stop, finish, sync loss, connect failure)
 * re-enables parameters, returns the framework to idle, stops timers and aborts. The `time` field
 * carries elapsed progress between polls and is reset to zero on every stop or finish.
 */
using System;
using System.Collections.Generic;
namespace SeqUSB.Measure.BerMeas
{
    /// <summary>
    /// The private `time` field counts up by 50 on each poll that has counted bits, and feeds the
    /// progress-bar formula in FifthTimer.
    /// </summary>
    class StateMeasure : StateBerMeasBase
    {
        // Private variable
        private int time;

        // Constructor
        public StateMeasure()
            : base(Framework.Meas.State.S_Measure, "Meas_BerMeas")
        {
        }

        // Override method
        public override void Start()
        {
            /* Dont do anything */
        }

        /// <summary>
        /// Manual stop: stops BER, restores the UI and parameters, clears the judge, and returns
        /// both the BER state and the current state to idle before stopping timers.
        /// </summary>
        public override void Stop()
        {
            SeqUSB.Controller.Cont_SeqUSBResultBerMeas BerMeasCont = (SeqUSB.Controller.Cont_SeqUSBResultBerMeas)Framework.Conts.GetCont("SeqUSBBerMeas");
            SeqUSB.Model.Model_SeqUSBResultBerMeas BerMeasModel = (SeqUSB.Model.Model_SeqUSBResultBerMeas)Framework.Models.GetModel("SeqUSBBerMeas");

            // Stop BER
            base.StopBER();
            // The BER monitor is hidden only when the model reports that monitor mode is active.
            if (BerMeasModel.GetjudgeBERMonitorMode() == true)
            {
                BerMeasCont.HideBERMonitor();
            }

            // Adjust Mode OFF
            Framework.Models.SetAdjustMode(false);

            // Enable Sequence
            SetEnableDisableForBerMeasParameter(true);
            base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", "---", System.Drawing.Color.White);

            // Initialize ProgressBar
            base.UpdateProgressBar(0);

            // Resets progress so the next run's bar starts from 0.
            time = 0;

            // The BER state must be idle as well as the current state, or the next start would
            // still see a BER run in progress.
            Framework.Meas.SetBerMeasState(Framework.Meas.BState.B_Idle);
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);
            Framework.Meas.StopTimers();
            base.Abort();
        }

        /// <summary>
        /// First step of a run: parameters are locked before BER is stopped, then settling starts
        /// after 10.
        /// </summary>
        public override void WaitingTimer()
        {
            // Disable Sequence
            SetEnableDisableForBerMeasParameter(false);

            // Stop BER
            base.StopBER();

            Framework.Meas.StartSettlingTimer(10);
        }

        /// <summary>
        /// Picks the Gen1 or Gen2 measurement time and timeout from the PPG bitrate enum ("0"
        /// selects Gen1) and starts BER with them.
        /// </summary>
        public override void SettlingTimer()
        {
            SeqUSB.Controller.Cont_SeqUSBResultBerMeas BerMeasCont = (SeqUSB.Controller.Cont_SeqUSBResultBerMeas)Framework.Conts.GetCont("SeqUSBBerMeas");
            SeqUSB.Model.Model_SeqUSBResultBerMeas BerMeasModel = (SeqUSB.Model.Model_SeqUSBResultBerMeas)Framework.Models.GetModel("SeqUSBBerMeas");

            // BER
            if (Framework.Models.GetParamEnum("SeqUSB", "UsbOperationBitratePpg").ToString() == "0")
            {
                if (base.StartBER((uint)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen1").GetValue(),
                (uint)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeOutGen1").GetValue()) == false)
                {
                    // StartBER returning false means the unit could not be reached, and the run
                    // ends with a TIMEOUT judge.
                    _FailedToConnectFinish();
                }
            }
            else
            {
                if (base.StartBER((uint)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen2").GetValue(),
                (uint)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeOutGen2").GetValue()) == false)
                {
                    _FailedToConnectFinish();
                }
            }
            // Enters the polling loop: Gaiting (10), then Fourth (10), then Fifth (20), and Fifth
            // re-arms Gaiting while the measurement runs.
            Framework.Meas.StartGaitingTimer(10);
        }

        public override void GaitingTimer()
        {
            Framework.Meas.StartFourthTimer(10);
        }

        public override void FourthTimer()
        {
            // Refreshes the BER result view on every pass through the poll loop, before the
            // counters are read.
            Framework.Conts.GetCont("SeqUSBBerMeas").UpdateView();
            Framework.Meas.StartFifthTimer(20);
        }

        /// <summary>
        /// Reads the BER state, the error flag and two count pairs: ec/i_bit is the cumulative run
        /// and ec1/i_bit1 is the current interval. It then updates progress and branches on the
        /// state.
        /// </summary>
        public override void FifthTimer()
        {
            BER_STATE state;
            UInt32 error;
            UInt64 ec, i_bit, ec1, i_bit1;

            GetBER(out state, out error, out ec, out i_bit, out ec1, out i_bit1);

            int pro;
            if (Framework.Models.GetParamEnum("SeqUSB", "UsbOperationBitratePpg").ToString() == "0")
            {
                // Progress is time*150/(T*1000), where T is the configured measurement time. For
                // example, T=10 and time=500 give 75000/10000=7, using integer division.
                pro = (time * 150) / (((int)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen1").GetValue()) * 1000);
            }
            else
            {
                pro = (time * 150) / (((int)Framework.Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen2").GetValue()) * 1000);
            }
            // The bar is held at 99 while polling even if the formula passes 100, and only
            // _FinishBerMeasurement or a failure sets 100.
            if (pro < 100)
                {
                    UpdateProgressBar(pro);
                }
            else
            {
                UpdateProgressBar(99);
            }

            // The idle, wait and measure states all continue polling; S_ERR is treated as sync
            // loss; any other state is taken as the end of the measurement.
            switch (state)
            {
                case BER_STATE.S_IDLE:
                case BER_STATE.S_WAIT:
                case BER_STATE.S_MEAS:

                    // State(U16, EC, i_bit) Set to Model
                    if (i_bit != 0)
                    {
                        // With zero errors the displayed BER is written as 0.0000E-n, where n is
                        // the exponent of the bit count.
                        if (ec == 0)
                        {
                            // Removes the first seven characters (mantissa and 'E') of the bit
                            // count's scientific form to keep only the exponent digits. For
                            // example, 123456 formats as "1.2346E05", which leaves "05" and
                            // displays "0.0000E-05".
                            string zero = i_bit.ToString("0.0000E00").Remove(0, 7);
                            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText("0.0000E-" + zero);
                            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText("0.0000E-" + zero);
                        }
                        else
                        {
                            // The "E-00" format prints a minus only for negative exponents. For
                            // example, 3/1500000 gives "2.0000E-06".
                            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText(((double)ec / (double)i_bit).ToString("0.0000E-00"));
                            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText(((double)ec / (double)i_bit).ToString("0.0000E-00"));
                        }
                        // Progress only advances on polls where bits have been counted, so it does
                        // not move before data arrives.
                        time += 50;
                        
                    }
                    else
                    {
                        // With no bits counted yet, dashes are shown instead of dividing by zero.
                        Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText("------");
                        Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText("------");
                    }
                    // The current-interval BER follows the same zero-error and no-bits rules as
                    // the cumulative value.
                    if (i_bit1 != 0)
                    {
                        if (ec1 == 0)
                        {
                            string zero = i_bit1.ToString("0.0000E00").Remove(0, 7);
                            Framework.Models.GetParamString("SeqUSBBerMeas", "CurrentBER").SetText("0.0000E-" + zero);
                            Framework.Models.GetParamString("SeqUSBBerMeas", "SubCurrentBER").SetText("0.0000E-" + zero);
                        }
                        else
                        {
                            Framework.Models.GetParamString("SeqUSBBerMeas", "CurrentBER").SetText(((double)ec1 / (double)i_bit1).ToString("0.0000E-00"));
                            Framework.Models.GetParamString("SeqUSBBerMeas", "SubCurrentBER").SetText(((double)ec1 / (double)i_bit1).ToString("0.0000E-00"));
                        }
                        // Counted interval bits clear the sync checker indicator, unless the error
                        // check below sets it again.
                        Framework.Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff").SetText("0");
                    }
                    else
                    {
                        Framework.Models.GetParamString("SeqUSBBerMeas", "CurrentBER").SetText("------");
                        Framework.Models.GetParamString("SeqUSBBerMeas", "SubCurrentBER").SetText("------");
                    }
                    // Error count and bit count are written on every poll, including when the bit
                    // count is zero.
                    Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc").SetText(ec.ToString());
                    Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits").SetText(i_bit.ToString("0.0000E00"));
                    Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementEc").SetText(ec.ToString());
                    Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBits").SetText(i_bit.ToString("0.0000E00"));
                    // A non-zero error flag overrides the current BER just written with dashes and
                    // turns the sync indicator on.
                    if (error > 0)
                    {
                        Framework.Models.GetParamString("SeqUSBBerMeas", "CurrentBER").SetText("------");
                        Framework.Models.GetParamString("SeqUSBBerMeas", "SubCurrentBER").SetText("------");
                        Framework.Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff").SetText("1");
                    }
                    // BER Monitor
                    CheckBERMonitorMode();
                    Framework.Meas.StartGaitingTimer(10);
                    break;

                // On sync loss the run ends with FAIL. When MeasurementCycle is "1" a new
                // measurement is started and the waiting timer re-enters this state after 500.
                case BER_STATE.S_ERR:
                    _SyncLossFinish();
                    
                    time = 0;
                    if (Framework.Models.GetParamEnum("SeqUSB", "MeasurementCycle").ToString() == "1")
                    {
                        StartUsbBerMeasure();
                        Framework.Meas.StartWaitingTimer(500);
                    }
                    else
                    {
                        // Single-cycle mode hides the BER monitor here without checking whether
                        // monitor mode is active.
                        SeqUSB.Controller.Cont_SeqUSBResultBerMeas BerMeasCont = (SeqUSB.Controller.Cont_SeqUSBResultBerMeas)Framework.Conts.GetCont("SeqUSBBerMeas");
                        BerMeasCont.HideBERMonitor();
                    }
                    break;

                default:
                    // While the plug-in is stopping, the final result is not taken and polling
                    // continues at a slower 1000 interval.
                    if (Framework.Models.GetStoppingPlugIn() == true)
                    {
                        CheckBERMonitorMode();
                        Framework.Meas.StartGaitingTimer(1000);
                    }
                    else
                    {
                        // BER Monitor
                        CheckBERMonitorMode();
                        // Writes the final judge and counts, and idles the framework before the
                        // repeat decision below.
                        _FinishBerMeasurement();

                        time = 0;
                        // Repeat mode ("1") restarts the measurement and schedules a new
                        // WaitingTimer pass after 500.
                        if (Framework.Models.GetParamEnum("SeqUSB", "MeasurementCycle").ToString() == "1")
                        {
                            StartUsbBerMeasure();
                            // BER Monitor
                            CheckBERMonitorMode();
                            Framework.Meas.StartWaitingTimer(500);
                        }
                        else
                        {
                            SeqUSB.Controller.Cont_SeqUSBResultBerMeas BerMeasCont = (SeqUSB.Controller.Cont_SeqUSBResultBerMeas)Framework.Conts.GetCont("SeqUSBBerMeas");
                            SeqUSB.Model.Model_SeqUSBResultBerMeas BerMeasModel2 = (SeqUSB.Model.Model_SeqUSBResultBerMeas)Framework.Models.GetModel("SeqUSBBerMeas");
                            if (BerMeasModel2.GetjudgeBERMonitorMode() == true)
                            {
                                BerMeasCont.HideBERMonitor();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the counters once more and writes the final judge and BER values. It then stops
        /// BER, idles the states and aborts; adjust mode is turned off only in single-cycle mode.
        /// </summary>
        private void _FinishBerMeasurement()
        {
            BER_STATE state;
            UInt32 error;
            UInt64 ec, i_bit, ec1, i_bit1;

            GetBER(out state, out error, out ec, out i_bit, out ec1, out i_bit1);

            // Synchronous Detection
            if (error > 0)
            {
                // A sync error always fails the run, whatever the error count.
                base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", Framework.StateBase.BERResultPassFail.FAIL.ToString(), System.Drawing.Color.Red);
                Framework.Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff").SetText("1");
            }
            else
            {
                // Loopback Monitor
                if (ec > (Framework.Models.GetParamNum("SeqUSB", "ErrorCountThreshold").GetValue()))
                {
                    // The run fails only when the error count is strictly above
                    // ErrorCountThreshold, so a count equal to the threshold passes.
                    base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", Framework.StateBase.BERResultPassFail.FAIL.ToString(), System.Drawing.Color.Red);
                }
                else
                {
                    base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", Framework.StateBase.BERResultPassFail.PASS.ToString(), System.Drawing.Color.LightGreen);
                }
            }

            // State(U16, EC, i_bit) Set to Model
            if (ec == 0)
            {
                // Same exponent-only zero-BER text as used during polling. A zero bit count
                // formats as "0.0000E00", which gives "0.0000E-00".
                string zero = i_bit.ToString("0.0000E00").Remove(0, 7);
                Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText("0.0000E-" + zero);
                Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText("0.0000E-" + zero);
            }
            else
            {
                Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText(((double)ec / (double)i_bit).ToString("0.0000E-00"));
                Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText(((double)ec / (double)i_bit).ToString("0.0000E-00"));
            }

            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc").SetText(ec.ToString());
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits").SetText(i_bit.ToString("0.0000E00"));
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementEc").SetText(ec.ToString());
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBits").SetText(i_bit.ToString("0.0000E00"));

            // 100 is set only here and in the failure paths, because polling caps the bar at 99.
            base.UpdateProgressBar(100);

            SetEnableDisableForBerMeasParameter(true);

            // Stop BER
            StopBER();


            Framework.Meas.SetBerMeasState(Framework.Meas.BState.B_Idle);
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);

            // MeasurementCycle "0" is single-run mode; in repeat mode adjust mode is left on for
            // the next cycle.
            if (Framework.Models.GetParamEnum("SeqUSB", "MeasurementCycle").ToString() == "0"){
                Framework.Models.SetAdjustMode(false);
            }
            Framework.Meas.StopTimers();
            base.Abort();
        }

        /// <summary>
        /// Ends a run whose BER could not start: the judge shows TIMEOUT, the controller reports
        /// the connection failure, and all cumulative fields show dashes.
        /// </summary>
        private void _FailedToConnectFinish()
        {
            // Loopback Monitor
            base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", BERResultPassFail.TIMEOUT.ToString(), System.Drawing.Color.Red);

            SeqUSB.Controller.Cont_SeqUSBResultBerMeas BerMeasCont = (SeqUSB.Controller.Cont_SeqUSBResultBerMeas)Framework.Conts.GetCont("SeqUSBBerMeas");
            BerMeasCont.ConnectionFailException();

            // State(U16, EC, i_bit) Set to Model
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementEc").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBits").SetText("-------");

            base.UpdateProgressBar(100);

            SetEnableDisableForBerMeasParameter(true);

            Framework.Meas.SetBerMeasState(Framework.Meas.BState.B_Idle);
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);
            if (Framework.Models.GetParamEnum("SeqUSB", "MeasurementCycle").ToString() == "0")
            {
                Framework.Models.SetAdjustMode(false);
            }
            Framework.Meas.StopTimers();
            base.Abort();
        }

        /// <summary>
        /// Ends a run on sync loss: the sync indicator is turned on, the judge shows FAIL, and both
        /// cumulative and current fields show dashes.
        /// </summary>
        private void _SyncLossFinish()
        {
            // Loopback Monitor
            Framework.Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff").SetText("1");
            base.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString(), System.Drawing.Color.Red);

            // State(U16, EC, i_bit) Set to Model
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "CurrentBER").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBer").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementEc").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubBerMeasurementBits").SetText("-------");
            Framework.Models.GetParamString("SeqUSBBerMeas", "SubCurrentBER").SetText("-------");

            base.UpdateProgressBar(100);

            SetEnableDisableForBerMeasParameter(true);

            if (Framework.Models.GetParamEnum("SeqUSB", "MeasurementCycle").ToString() == "0")
            {
                Framework.Models.SetAdjustMode(false);
            }
            Framework.Meas.SetBerMeasState(Framework.Meas.BState.B_Idle);
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);
            Framework.Meas.StopTimers();
            base.Abort();
        }

        #region SetEnableDisable
        /// <summary>
        /// When the link is up, only the pattern and BER measurement parameters are toggled.
        /// Otherwise the full sequence edit set is enabled or disabled.
        /// </summary>
        private void SetEnableDisableForBerMeasParameter(bool enable)
        {
            if (Framework.Meas.GetLinkState() == Framework.Meas.LState.L_Linked)
            {
                SetEnableDisableForUSBSequencePattern(enable);
            }
            else
            {
                if (enable)
                {
                    SetEnable();
                }
                else
                {
                    SetDisable();
                }
            }
        }

        #endregion
    }

}
