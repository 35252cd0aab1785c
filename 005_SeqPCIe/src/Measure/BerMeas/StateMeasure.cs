/*
 * Runs one timed bit-error-rate measurement on the error detector as a chain of timer callbacks.
 * WaitingTimer waits while patterns load, then sets a single, time-based measurement.
 * SettlingTimer sends the period and starts the detector. GaitingTimer and FourthTimer choose
 * between looping in BER monitor adjust mode and refreshing the view. FifthTimer reads the counts,
 * writes BER strings and progress, and either polls again through GaitingTimer or ends the run.
 * Stop and the three finishing methods each re-enable the parameters, set the BER and current
 * states to idle, stop the timers and call Abort; with MeasurementCycle "1", a normal or loss
 * ending re-enters S_Measure with a 1000 ms waiting timer.
 */
using Framework;
using Framework.Param;
using Param = Framework.Param;
using SeqPCIe.Controller;
using SeqPCIe.Model;
using System;
using System.Drawing;

namespace SeqPCIe.Measure.BerMeas
{
    class StateMeasure : StateSeqBase
    {
        /// <summary>
        /// Constant data for count calculating
        /// </summary>
        private const double m_CountE12    = 1E+12;

        /// <summary>
        /// Measure time in seconds
        /// </summary>
        private int m_Time;

        /// <summary>
        /// SQA State
        /// </summary>
        private string m_SqaState;

        /// <summary>
        /// Measure state constructor
        /// </summary>
        public StateMeasure()
            : base(Meas.State.S_Measure, "Meas_BerMeas")
        {
            // Progress percentage, written in FifthTimer and reset to 0 by Stop and after a loss
            // or normal ending.
            m_Time = 0;
            // Holds the last loopback monitor text read in WaitingTimer, other than the
            // pattern-loading text, so that text can be put back once loading ends.
            m_SqaState = "";
        }

        /// <summary>
        /// Measure start
        /// </summary>
        public override void Start()
        {
            // Does nothing; the measurement work begins in WaitingTimer.
            return;
        }

        /// <summary>
        /// Measure stop
        /// </summary>
        public override void Stop()
        {
            // Stop tears down a running measurement in this order: the detector measurement stops,
            // the BER monitor is hidden if shown, parameters are re-enabled, the judge resets to
            // "---" on white and progress clears. Only then are the states set to idle, the timers
            // stopped and the sequence aborted.
            Cont_SeqPCIeResultBerMeas cont = (Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas");
            Model_SeqPCIeResultBerMeas model = (Model_SeqPCIeResultBerMeas)Models.GetModel("SeqPCIeBerMeas");

            EdMeasStop();
            if (model.GetjudgeBERMonitorMode())
            {
                cont.HideBERMonitor();
            }
            SetEnableDisableForBerMeasParameter(true);
            base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", "---", Color.White);
            UpdateProgressBar(0);
            m_Time = 0;
            // With no PPG module element the null-conditional yields null, which is not equal to
            // true, so the add-error buttons are only touched for an MU19502 PPG.
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ((Cont_SeqPCIe)Conts.GetCont("SeqPCIe")).SetEnableforAddErrorButtons(false);
            }
            m_Repeating = false;
            Meas.SetBerMeasState(Meas.BState.B_Idle);
            Meas.SetCurrentState(Meas.State.S_Idle);
            Meas.StopTimers();
            Abort();
        }

        /// <summary>
        /// Waiting timer
        /// </summary>
        public override void WaitingTimer()
        {
            SetEnableDisableForBerMeasParameter(false);

            // The monitor text is read on every call, since this method runs again every 400 ms
            // while patterns load.
            string m_SqaState_buffer = Models.GetParamString("StateJtl", "LoopbackMonitor").ToString();

            // This method writes the loading text itself, so that text is never saved; m_SqaState
            // keeps the text from before loading began, and the code below puts it back.
            if (m_SqaState_buffer != " Pattern Loading...")
            {
                m_SqaState = m_SqaState_buffer;
            }
            // While patterns are loading, the loading text is shown with the current background
            // and the method retries in 400 ms without starting anything.
            if(GetPatternLoadingState())
            {
                base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Pattern Loading...", Models.GetParamString("StateJtl", "LoopbackMonitor").GetBackgroundColor());
                Meas.StartWaitingTimer(400);
                return;
            }
            // Loading is over, so the saved text is restored with the current background colour.
            base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", m_SqaState, Models.GetParamString("StateJtl", "LoopbackMonitor").GetBackgroundColor());
            StartBerMeasure();
            // Single-shot measurement with a time-based period; SettlingTimer sends the period
            // value itself.
            Send(":SENS:MEAS:EAL:MODE SING", ParamBase.ModType.ED);
            Send(":SENS:MEAS:EAL:UNIT TIME", ParamBase.ModType.ED);
            // Leaves the detector stopped so SettlingTimer can set the period before EdMeasStart.
            EdMeasStop();
            Meas.StartSettlingTimer(10);
        }

        /// <summary>
        /// Settling timer
        /// </summary>
        public override void SettlingTimer()
        {
            // The key is used as a total number of seconds and split into days, hours, minutes and
            // seconds.
            int countMeasureKey = GetCurrentBerMeasKey();

            // Any exception while formatting or sending the period ends the measurement through
            // _FailedToConnectFinish.
            try
            {
                // Each field is the difference of two remainders divided by the unit. For example,
                // 90061 gives (90061-3661)/86400 = 1 day, (3661-61)/3600 = 1 hour, (61-1)/60 = 1
                // minute and 1 second, sent as "1,1,1,1". Because 8640000 is 100 days of seconds,
                // the days field wraps at 100.
                string measTime = //Set the result measure time period of Error Detector.
                (((countMeasureKey % 8640000) - (countMeasureKey % 86400)) / 86400).ToString() + "," +
                (((countMeasureKey % 86400) - (countMeasureKey % 3600)) / 3600).ToString() + "," +
                (((countMeasureKey % 3600) - (countMeasureKey % 60)) / 60).ToString() + "," +
                (countMeasureKey % 60).ToString();
                Send(":SENS:MEAS:EAL:UNIT TIME;:SENS:MEAS:EAL:PER " + measTime,
                      ParamBase.ModType.ED);
            }
            catch
            {
                // PCIeSS-560 fixes start
                _FailedToConnectFinish();
            }

            // Add-error buttons on an MU19502 PPG are enabled only while measuring; Stop and each
            // finishing method disable them again.
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ((Cont_SeqPCIe)Conts.GetCont("SeqPCIe")).SetEnableforAddErrorButtons(true);
            }
            // Counting starts here, and the first GaitingTimer runs 20 ms later.
            EdMeasStart();
            Meas.StartGaitingTimer(20);
        }

        /// <summary>
        /// Gaiting timer
        /// </summary>
        public override void GaitingTimer()
        {
            // PCIeSS-560 fixes end
            Cont_SeqPCIeResultBerMeas cont = (Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas");
            Model_SeqPCIeResultBerMeas model = (Model_SeqPCIeResultBerMeas)Models.GetModel("SeqPCIeBerMeas");

            // A BERMonitorMode of "1" means monitor mode: the monitor is shown and adjust mode is
            // set. Any other value hides the monitor and clears adjust mode. Each call is guarded
            // by the current state, so repeated passes do not show, hide or set anything twice.
            if (Models.GetParamEnum("SeqPCIeBerMeas", "BERMonitorMode").ToString() == "1")
            {
                // BER monitoring mode
                if (!model.GetjudgeBERMonitorMode())
                {
                    cont.ShowBERMonitor();
                }
                if (!Models.GetAdjustMode())
                {
                    Models.SetAdjustMode(true);
                }
            }
            else
            {
                // Converging mode
                if (model.GetjudgeBERMonitorMode())
                {
                    cont.HideBERMonitor();
                }
                if (Models.GetAdjustMode())
                {
                    Models.SetAdjustMode(false);
                }
            }
            // FourthTimer reads the adjust mode set here to decide where the loop goes.
            Meas.StartFourthTimer(10);
        }

        /// <summary>
        /// Fourth timer
        /// </summary>
        public override void FourthTimer()
        {
            // In adjust mode the loop runs GaitingTimer every 200 ms and never reaches FifthTimer.
            // Results are not read, and the measurement cannot end until the mode changes or Stop
            // is called.
            if (Models.GetAdjustMode())
            {
                Meas.StartGaitingTimer(200);
            }
            else
            {
                // Outside adjust mode the view is refreshed and results are read 20 ms later.
                Cont_SeqPCIeResultBerMeas cont = (Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas");
                cont.UpdateView();
                Meas.StartFifthTimer(20);
            }
        }

        /// <summary>
        /// Fifth timer
        /// </summary>
        public override void FifthTimer()
        {
            // All counts start at zero, so a conversion that fails below leaves zero.
            double ec, currentEc;
            double bits, currentBits;
            double syncLoss;
            double clockLoss;
            // PCIeSS-561 fixes start
            string s_ber;
            string s_currentBer;
            ec = 0;
            bits = 0;
            syncLoss = 0;
            clockLoss = 0;
            currentEc = 0;
            currentBits = 0;
            // PCIeSS-561 fixes end

            GetMeasResultforBER();
            // PCIeSS-561 fixes start

            ParamString p_currentBits = Models.GetParamString("SeqPCIeBerMeas", "CurrentBits");
            ParamString p_currentEc = Models.GetParamString("SeqPCIeBerMeas", "CurrentEC");

            // p_ber holds the BerMeasurementEc parameter and p_ec holds BerMeasurementBits; below
            // they feed ec and bits respectively.
            ParamString p_ber = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc");
            ParamString p_ec = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits");
            ParamString p_syncLoss = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementSyncLoss");
            ParamString p_clockLoss = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementClockLoss");
            // Conversions run in order. If one throws, the values already converted are kept, that
            // one and all later ones stay 0, and the empty catch lets the poll carry on.
            try
            {
                    syncLoss = ConvertResponseFormat(p_syncLoss.ToString());
                    clockLoss = ConvertResponseFormat(p_clockLoss.ToString());
                    currentEc = ConvertResponseFormat(p_currentEc.ToString());
                    currentBits = ConvertResponseFormat(p_currentBits.ToString());
                    ec = ConvertResponseFormat(p_ber.ToString());
                    bits = ConvertResponseFormat(p_ec.ToString());
            }
            catch
            {
            }
            // PCIeSS-561 fixes end
            // progress bar calculation
            int countMeasureKey = GetCurrentBerMeasKey();
            // Progress is elapsed seconds over total seconds as an integer percentage; for
            // example, 30 s of 120 s gives 25.
            int measElapsed = GetMeasElapsedTimeFromED();
            m_Time = ((measElapsed) * 100) / countMeasureKey;
            // While running the bar never shows below 1 and is held at 99, so only a finishing
            // path shows 100.
            int mtime = (m_Time >= 1) ? m_Time : 1;

            if (mtime < 100)
            {
                UpdateProgressBar(mtime);
            }
            else
            {
                UpdateProgressBar(99);
            }


            // Alarm state 1 with sync loss of at most 5 and clock loss of at most 1 keeps polling.
            // State 1 with a larger loss ends through _LossFinish. Any other state keeps polling
            // only while a plug-in is stopping; otherwise the measurement ends normally.
            int eald_bin = int.Parse(Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED));

            // PCIeSS-561 fixes start
            if ((eald_bin == 1) && (syncLoss <= 5) && (clockLoss <= 1))
            {
                // With no bits counted yet, the BER is shown as dashes.
                if (bits != 0)
                {
                    // With zero errors the BER shows zero with the bit count's exponent: 1.2345E12
                    // formats as "1.2345E12", removing the first seven characters leaves "12", and
                    // the result is "0.0000E-12". Otherwise ec/bits uses a format whose E- shows a
                    // sign only for negative exponents, so 3/1.5E12 gives "2.0000E-12".
                    if (ec == 0)
                    {
                        // ITS#16042093 fix start 
                        s_ber = bits.ToString("0.0000E00").Remove(0, 7);
                        // ITS#16042093 fix end
                        ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer"))).SetText("0.0000E-" + s_ber);
                    }
                    else
                    {
                        ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer"))).SetText(((double)ec / (double)bits).ToString("0.0000E-00"));
                    }
                }
                else
                {
                    ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer"))).SetText("-------");
                }

                // Current values follow the same rules. A present current bit count first clears
                // both checker flags, and the loss checks below raise them again.
                if (currentBits != 0)
                {

                    if (currentEc == 0)
                    {
                        // ITS#16042093 fix start 
                        s_currentBer = ((double)currentBits).ToString("0.0000E00").Remove(0,7);
                        // ITS#16042093 fix end
                        ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "CurrentBer"))).SetText("0.0000E-" + s_currentBer);
                    }
                    else
                    {
                        ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "CurrentBer"))).SetText(((double)currentEc / (double)currentBits).ToString("0.0000E-00"));
                    }

                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff"))).SetText("0");
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff"))).SetText("0");
                }
                else
                {
                    ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "CurrentBer"))).SetText("-------");
                }
                // Any sync loss replaces the current BER just written with dashes and raises the
                // sync checker flag.
                if (syncLoss > 0)
                {
                    ((ParamString)(Models.GetParamString("SeqPCIeBerMeas", "CurrentBer"))).SetText("-------");
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff"))).SetText("1");
                }
                if (clockLoss > 0)
                {
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff"))).SetText("1");
                }

                // Results are polled again through GaitingTimer after 10 ms.
                Meas.StartGaitingTimer(10);
            }
            else if ((eald_bin == 1) && (syncLoss > 5 || clockLoss > 1))
            {
                // When both losses exceed their limits, clock loss takes precedence over sync
                // loss.
                if (clockLoss > 1)
                {
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff"))).SetText("1");
                    _LossFinish();
                }
                else
                {
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff"))).SetText("1");
                    _LossFinish();
                }
                m_Time = 0;
                // With MeasurementCycle "1", a new measurement starts by re-entering S_Measure
                // after _LossFinish set idle; the waiting timer fires in 1000 ms.
                if (Models.GetParamEnum("SeqPCIe", "MeasurementCycle").ToString() == "1")
                {
                    Meas.SetBerMeasState(Meas.BState.B_Measure);
                    Meas.SetCurrentState(Meas.State.S_Measure);
                    Meas.StartWaitingTimer(1000);
                }
            }
            else if (Models.GetStoppingPlugIn())
            {
                // BER monitor value update
                Meas.StartGaitingTimer(1000);
            }
            else
            {
                // This is the normal ending: the alarm state is not 1 and no plug-in is stopping.
                _FinishBerMeasurement();
                m_Time = 0;
                if (Models.GetParamEnum("SeqPCIe", "MeasurementCycle").ToString() == "1")
                {
                    Meas.SetBerMeasState(Meas.BState.B_Measure);
                    Meas.SetCurrentState(Meas.State.S_Measure);
                    Meas.StartWaitingTimer(1000);
                }
            }
            // PCIeSS-561 fixes end
        }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Finish BER measurement
        /// </summary>
        /// /* ASYNC_SYNC_CLOCKLOSS_BEG */
        private void _FinishBerMeasurement()
        {
            // The result parameters are refreshed before they are judged.
            GetMeasResultforBER();

            Param.ParamString p_currentBer    = Models.GetParamString("SeqPCIeBerMeas",   "CurrentBer");
            Param.ParamString p_currentBits   = Models.GetParamString("SeqPCIeBerMeas",   "CurrentBits");
            Param.ParamString p_currentEC     = Models.GetParamString("SeqPCIeBerMeas",   "CurrentEC");
            Param.ParamString p_ber           = Models.GetParamString("SeqPCIeBerMeas",   "BerMeasurementBer");
            Param.ParamString p_EC            = Models.GetParamString("SeqPCIeBerMeas",   "BerMeasurementEc");
            Param.ParamString p_Bits          = Models.GetParamString("SeqPCIeBerMeas",   "BerMeasurementBits");
            Param.ParamString p_SyncLoss      = Models.GetParamString("SeqPCIeBerMeas",     "BerMeasurementSyncLoss");
            Param.ParamString p_ClockLoss     = Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementClockLoss");

            // Only this exact string is rewritten; other forms of the bit count are left as read.
            if (p_Bits.ToString() == "10.0000E11")
            {
                p_Bits.SetText("1.0000E12");
            }

            uint syncLoss;
            uint clockLoss;

            // TryParse leaves 0 when the text is not an unsigned integer, such as "-------", so
            // such a loss count is treated as no loss.
            uint.TryParse(p_SyncLoss.ToString(), out syncLoss);
            uint.TryParse(p_ClockLoss.ToString(), out clockLoss);
            // PCIeSS-559 fixes start
            double ec;
            double changer = 0;
            // An error count that cannot be parsed also becomes 0.
            double.TryParse(p_EC.ToString(), out ec);
            double.TryParse(p_Bits.ToString(), out changer);
            /* ASYNC_SYNC_CLOCKLOSS_BEG */
            if (clockLoss > 0)
            {
                // ITS-16062849 Fix start 
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString() + " - Clock Loss", Color.Red);
                ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff"))).SetText("1");
                // ITS-16062849 Fix end 
            }
            else
            if (syncLoss > 0)
            {
                // ITS-16062849 Fix start 
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString() + " - Sync Loss", Color.Red);
                ((ParamEnum)(Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff"))).SetText("1");
                // ITS-16062849 Fix end 
            }
            else
            if (ec > Models.GetParamNum("SeqPCIe", "ErrorCountThreshold").GetValue())
            {
                // Clock loss is judged before sync loss, and this branch runs only when both are
                // zero. The error count must be strictly above ErrorCountThreshold to fail, so ec
                // 10 with a threshold of 10 passes.
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString(), Color.Red);
            }
            else
            {
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.PASS.ToString(), Color.LightGreen);
            }
            /* ASYNC_SYNC_CLOCKLOSS_END */
            // PCIeSS-560 fixes end
            UpdateProgressBar(100);
            // Finishing order: parameters are re-enabled and the detector stops, then the timers
            // stop and the states go idle before Abort.
            SetEnableDisableForBerMeasParameter(true);

            EdMeasStop();
            
            Meas.StopTimers();
            Meas.SetBerMeasState(Meas.BState.B_Idle);
            Meas.SetCurrentState(Meas.State.S_Idle);

            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ((SeqPCIe.Controller.Cont_SeqPCIe)Conts.GetCont("SeqPCIe")).SetEnableforAddErrorButtons(false);
            }

            Abort();
        }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Failed to connect finish
        /// </summary>
        private void _FailedToConnectFinish()
        {
            /* Judgement part */
            base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString(), Color.Red);
            // The results view is told about the connection failure before every result field is
            // blanked with dashes.
            Cont_SeqPCIeResultBerMeas cont = (Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas");
            cont.ConnectionFailException();

            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementBer")   )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementEc")    )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementBits")  )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentBer")          )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentEC")           )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentBits")         )).SetText("-------");

            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ((SeqPCIe.Controller.Cont_SeqPCIe)Conts.GetCont("SeqPCIe")).SetEnableforAddErrorButtons(false);
            }

            // Progress is shown as complete even though no result was obtained.
            UpdateProgressBar(100);
            SetEnableDisableForBerMeasParameter(true);

            Meas.SetBerMeasState(Meas.BState.B_Idle);
            Meas.SetCurrentState(Meas.State.S_Idle);
            Meas.StopTimers();
            Abort();
        }

        /// <summary>
        /// Loss finish
        /// </summary>
        private void _LossFinish()
        {
            // Called from FifthTimer only after a loss limit was exceeded. A clock loss above zero
            // picks the clock-loss label; otherwise sync loss is reported, and all totals and
            // current values are then blanked.
            Param.ParamString p_SyncLoss      = Models.GetParamString("SeqPCIeBerMeas",     "BerMeasurementSyncLoss");
            Param.ParamString p_ClockLoss     = Models.GetParamString("SeqPCIeBerMeas",     "BerMeasurementClockLoss");
            /* Judgement part */
            if (int.Parse(p_ClockLoss.ToString()) > 0)
            {
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString()  + " - Clock Loss", Color.Red);
            }
            else
            {
                base.UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.FAIL.ToString() + " - Sync Loss", Color.Red);
            }
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementBer")    )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementEc")     )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "BerMeasurementBits")   )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentBer")           )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentEC")            )).SetText("-------");
            ((ParamString)(Models.GetParamString("SeqPCIeBerMeas",    "CurrentBits")          )).SetText("-------");
            UpdateProgressBar(100);

            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ((SeqPCIe.Controller.Cont_SeqPCIe)Conts.GetCont("SeqPCIe")).SetEnableforAddErrorButtons(false);
            }
            SetEnableDisableForBerMeasParameter(true);

            /* Meas State */
            Meas.SetBerMeasState(Meas.BState.B_Idle);
            Meas.SetCurrentState(Meas.State.S_Idle);
            Meas.StopTimers();
            Abort();
        }

        /// <summary>
        /// Set enable or disable for BER measurement parameter
        /// </summary>
        /// <param name="enable">Judgement flag</param>
        private void SetEnableDisableForBerMeasParameter(bool enable)
        {
            // When the link is up, only the pattern-related controls are switched; otherwise the
            // whole parameter set is enabled or disabled.
            if (Meas.GetLinkState() == Meas.LState.L_Linked)
            {
                SetEnableDisableForPattern(enable);
            }
            else if (enable)
            {
                SetEnable();
            }
            else
            {
                SetDisable();
            }
        }
       

        /// <summary>
        /// Function for returning the error count and error bit
        /// </summary>
        /// <param name="form">form</param>
        /// <returns>Error count / Error Bit</returns>
        private double ConvertResponseFormat(string form)
        {
            // Text that parses as a double is returned as that number; the "-------" placeholder
            // written by the finishing paths returns 0.
            try
            {
                double.Parse(form);
            }
            catch (FormatException)
            {
                if (form == "-------")
                {
                    return 0;
                }
                string first = form.Substring(0, 6);
                string power = form.Substring(7);
                return Math.Pow(double.Parse(first), double.Parse(power));
            }
            return double.Parse(form);
        }

        /// <summary>
        /// Get measure elapsed time from Error Detector
        /// </summary>
        /// <returns>Measure elapsed time</returns>
        private int GetMeasElapsedTimeFromED()
        {
            try
            {
                // The detector is asked for the elapsed time first, so the parameter read next
                // holds a fresh "days,hours,minutes,seconds" reply.
                Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasElapsedTime");
                
                ParamString   p_elapsedTime   = Models.GetParamString("SeqPCIeBerMeas", "BerMeasElapsedTime");
                string[]      strTimes        = p_elapsedTime.ToString().Split(',');

                // The reply is converted to seconds; for example, "0,1,2,3" gives 3600 + 120 + 3 =
                // 3723.
                int mtime = int.Parse(strTimes[0]) * 60 * 60 * 24;
                mtime += int.Parse(strTimes[1]) * 60 * 60;
                mtime += int.Parse(strTimes[2]) * 60;
                mtime += int.Parse(strTimes[3]);
                return mtime;
            }
            catch (FormatException)
            {
                // A non-numeric field gives 0, which FifthTimer turns into 0 % and shows as 1 %.
                return 0;
            }
        }
    }
}
