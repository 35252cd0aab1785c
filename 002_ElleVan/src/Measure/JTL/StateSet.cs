/*
 * Runs the set step of a JTL measure as a chain of timer callbacks and sub-sequences. Start arms
 * the waiting timer, which launches a PAM pattern sub-sequence. When that completes, model
 * parameters choose between an alarm check and an auto-search sub-sequence. The alarm check starts
 * a BER measurement and reads alarms in GaitingTimer. Both success paths end in FinishSetSequence,
 * which reads back the threshold and delay, copies the current threshold and phase positions into
 * the "Last" parameters and starts the fourth timer. Each failure path posts a status text and
 * starts the fifth timer instead.
 */
using Framework;
using Framework.Param;
using ElleVan.Measure.SUB;
using ElleVan.Model;
using System;

namespace ElleVan.Measure.JTL
{
    /// <summary>
    /// State for Set.
    /// </summary>
    public class StateSet : StateJtlBase
    {
        private const int ALARMCHECK_RETRY_MAX = 0;

        /// <summary>
        /// Upper bound on the re-measurements GaitingTimer makes after a clock or sync loss. Every
        /// assignment in this class sets it to 0, so an alarm goes straight to
        /// CallbackAlarmCheckFunction.
        /// </summary>
        private int m_AlarmCheckRetryMax;
        
        /// <summary>
        /// Number of re-measurements made so far. It is reset in the constructor and in Start, and
        /// incremented only in GaitingTimer, so it keeps counting across alarm checks within one
        /// run.
        /// </summary>
        private int m_AlarmCheckRetryCount;

        /// <summary>
        /// Default Constracter.
        /// </summary>
        public StateSet()
            : base(Meas.State.S_Set)
        {
            //Threshold、Phase変更時の追従処理Retryが有効にならないようにする
            m_AlarmCheckRetryMax = 0;
            m_AlarmCheckRetryCount = 0;
        }

        /// <summary>
        /// Start function.
        /// </summary>
        public override void Start()
        {
            //Threshold、Phase変更時の追従処理Retryが有効にならないようにする
            m_AlarmCheckRetryMax = 0;
            // Resetting here stops a count left from an earlier run from using up the retries of
            // this one.
            m_AlarmCheckRetryCount = 0;
            // The PAM pattern sub-sequence is launched from WaitingTimer once this timer fires,
            // not directly inside Start.
            Meas.StartWaitingTimer(1);
        }

        /// <summary>
        /// Stop function.
        /// </summary>
        public override void Stop()
        {
            // The current state is switched to S_Measure before Meas.Stop is called, so the stop
            // request is made with S_Measure as the current state rather than this set state.
            Meas.SetCurrentState(Meas.State.S_Measure);
            Meas.Stop();
        }

        /// <summary>
        /// Unlink function.
        /// </summary>
        public override void Unlink()
        {
            throw new NotSupportedException("Unlink is not supported on this measure.");
        }
        #region //Timer

        /// <summary>
        /// WaitingTimer function.
        /// </summary>
        public override void WaitingTimer()
        {
            // Call Sequence.
            CallPAMPatternSequence();
        }

        /// <summary>
        /// SettlingTimer Function.
        /// </summary>
        public override void SettlingTimer()
        {
        }

        /// <summary>
        /// GaitingTimer Function.
        /// </summary>
        public override void GaitingTimer()
        {
            //Back Ground
            string measBerStatus = Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED, 30000);
            // Any reply other than exactly "0", including an empty one, counts as not finished,
            // and the timer is re-armed with 500 to poll again. Only "0" moves on to the alarm
            // readings below.
            if (measBerStatus != "0")
            {
                //Monitoring.
                Meas.StartGaitingTimer(500);
                return;
            }

            string clockLoss = Query(":CALC:DATA:EAL? \"CURR:AINT:CLOS\"", ParamBase.ModType.ED, 30000);
            string syncLoss = Query(":CALC:DATA:EAL? \"CURR:AINT:PSL\"", ParamBase.ModType.ED, 30000);
            BERResult berResult;
            // Clock loss is tested first, so when both queries return nonzero the result is
            // CLOCK_LOSS; for example clockLoss "1" and syncLoss "1" give CLOCK_LOSS, while
            // clockLoss "0" and syncLoss "1" give SYNC_LOSS.
            if (clockLoss != "0")
            {
                berResult = BERResult.CLOCK_LOSS;
            }
            else if (syncLoss != "0")
            {
                berResult = BERResult.SYNC_LOSS;
            }
            else
            {
                berResult = BERResult.ERROR_FREE;
            }

            // Retry
            if (berResult != BERResult.ERROR_FREE)
            {
                // With m_AlarmCheckRetryMax at 0 the test 0 < 0 is false, so no retry happens. If
                // the maximum were 2, two more measurements would run before the callback receives
                // the alarm result.
                if (m_AlarmCheckRetryCount < m_AlarmCheckRetryMax)
                {
                    m_AlarmCheckRetryCount++;
                    // doBERMeasurement restarts the measurement and re-arms the gating timer, so
                    // this method runs again on fresh data instead of reporting the current alarm.
                    doBERMeasurement();
                    return;
                }
            }

            //Call Call back.
            CallbackAlarmCheckFunction(berResult);
        }

        /// <summary>
        /// FourthTimer Function.
        /// </summary>
        public override void FourthTimer()
        {
            // Switches to S_Measure and re-arms the fourth timer with 1, so the next fourth-timer
            // tick arrives after the state change. FinishSetSequence is the path that starts this
            // timer.
            Meas.SetCurrentState(Meas.State.S_Measure);
            Meas.StartFourthTimer(1);
        }

        /// <summary>
        /// FifthTimer Function.
        /// </summary>
        public override void FifthTimer()
        {
            // Same hand-over for the fifth timer, which every failure path in this class starts.
            Meas.SetCurrentState(Meas.State.S_Measure);
            Meas.StartFifthTimer(1);
        }

        #endregion

        #region //other function

        /// <summary>
        /// doBERMeasurement function.
        /// </summary>
        private void doBERMeasurement()
        {
            // GaitingTimer is what reads the outcome. It keeps re-arming itself with 500 until the
            // EALarm state query returns "0".
            Send(":SENSe:MEASure:STARt", ParamBase.ModType.ED);
            Meas.StartGaitingTimer(500);
        }

        /// <summary>
        /// CallPAMPatternSequence Function.
        /// </summary>
        private void CallPAMPatternSequence()
        {
            PAMPatternSequence sub = new PAMPatternSequence(this);
            sub.Callback = CallbackPAMPatternSequence;

            ParamEnum currentThreshold = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
            // The "Last" positions are written only by FinishSetSequence after a successful set,
            // so comparing against them detects a change since the previous set.
            ParamEnum lastThreshold = Models.GetParamEnum("StateJtl", "LastThresholdPosition");
            //パターンのパム設定は、CurrentがPAM4モードであれば、アップロードする
            if ((currentThreshold.ToString() != "0") && (lastThreshold.ToString() == "0"))
            {
                // The PPG pattern is uploaded only when moving from position "0" to a nonzero
                // position; last "0" and current "3" give PAM4, while last "2" and current "3"
                // give NONE.
                sub.PPGPAMSelect = PAMPatternSequence.PPG_PAMType.PAM4;
            }
            else
            {
                sub.PPGPAMSelect = PAMPatternSequence.PPG_PAMType.NONE;
            }
            //ED_PAM設定は、Threshold位置に変更したときに実施する
            if (currentThreshold.ToString() == "0")
            {
                sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.NONE;
            }
            else if ((currentThreshold.ToString() == lastThreshold.ToString()))
            {
                // An unchanged nonzero position sends no ED setting; for example last "4" and
                // current "4" give NONE, while last "2" and current "4" reach the switch below and
                // give PAM4_LOWER.
                sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.NONE;
            }
            else
            {
                switch (currentThreshold.ToString())
                {
                    case "0": // Normal;
                    case "1": //PAM3
                        sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.NONE;
                        break;

                    case "2":  //PAM4
                        sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.PAM4_UPPER;
                        break;

                    case "3":  //PAM4
                        sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.PAM4_MIDDLE;
                        break;

                    case "4"://PAM4
                        sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.PAM4_LOWER;
                        break;

                    default:
                        // Positions other than "0" to "4" fall back to NONE here rather than
                        // throwing, unlike the same lookup in CallAutoSearchSequence.
                        sub.EDPAMSelect = PAMPatternSequence.ED_PAMType.NONE;
                        break;
                }
            }

            //PAM Pattern Name
            sub.PAMPatternName = Models.GetParamEnum("PAMSet", "PAMPatternSelect").GetItemText();

            //Set Sub Sequence
            SetSubSequence(sub);

            // The callback and all three selections are set and the sub-sequence is registered
            // before Start, so its result always reaches CallbackPAMPatternSequence.
            sub.Start();
        }

        /// <summary>
        /// CallAutoSearchSequence function.
        /// </summary>
        private void CallAutoSearchSequence()
        {
            //Create SubSequence.
            AutoSearchSequence autoSerach = new AutoSearchSequence(this);
            autoSerach.Callback = CallbackAutoSearchSequence;

            //Start Type.
            autoSerach.StartType = global::ElleVan.Measure.SUB.AutoSearchSequence.ASStartType.NORMAL_START;

            //Set Mode.
            switch ((Models.GetParamEnum("SetSQA", "JtlAutoSearchOnOff")).ToString())
            {
                // Only "1" to "4" reach this switch, because JudgeAutoSearchManualSetting sends
                // "0" to the alarm check. Any other value throws NotSupportedException.
                case "1":
                    autoSerach.Mode = AutoSearchSequence.ASMode.FINE;
                    break;

                case "2":
                    autoSerach.Mode = AutoSearchSequence.ASMode.COARSE;
                    break;

                case "3":
                    autoSerach.Mode = AutoSearchSequence.ASMode.PAM_Fine;
                    break;

                case "4":
                    autoSerach.Mode = AutoSearchSequence.ASMode.PAM_Coarse;
                    break;

                default:
                    throw new NotSupportedException("StateSet JtlAutoSearchOnOff Fail.");
            }

            // LastPhasePosition holds the phase position copied in by the previous successful
            // FinishSetSequence, so the search direction follows the prior run's phase setting.
            switch ((Models.GetParamEnum("StateJtl", "LastPhasePosition")).ToString())
            {
                case "0": //Both of phase and threshold.
                    autoSerach.DirectionSelect = AutoSearchSequence.ASDirection.Threshold_Phase;
                    break;

                case "1": //threshold only.
                    autoSerach.DirectionSelect = AutoSearchSequence.ASDirection.Threshold;
                    break;

                default:
                    throw new NotSupportedException("StateSet LastPhasePosition Fail.");
            }

            //PAM CHECK
            switch ((Models.GetParamEnum("StateJtl", "CurrentThresholdPosition")).ToString())
            {
                case "0":
                case "1":
                    autoSerach.PAMSelect = AutoSearchSequence.ASPAMType.NONE;
                    break;

                case "2": //PAM4 Upper
                    autoSerach.PAMSelect = AutoSearchSequence.ASPAMType.PAM4_UPPER;
                    break;

                case "3": //PAM4 Middle
                    autoSerach.PAMSelect = AutoSearchSequence.ASPAMType.PAM4_MIDDLE;
                    break;

                case "4": //PAM4 Lower
                    autoSerach.PAMSelect = AutoSearchSequence.ASPAMType.PAM4_LOWER;
                    break;

                default:
                    // Unlike CallPAMPatternSequence, a threshold position outside "0" to "4"
                    // throws here instead of falling back to NONE.
                    throw new NotSupportedException("StateSet CurrentThresholdPosition Fail.");
            }

            //Set Sub Sequence.
            SetSubSequence(autoSerach);

            //Start SubSequenve.
            autoSerach.Start();
            UpdateMeasStatus("Auto Search Started.");
        }

        /// <summary>
        /// CallAlarmCheckFunction function.
        /// This function set and check for critical alarm.
        /// </summary>
        private void CallAlarmCheckFunction()
        {
            //Setting and Check.
            var sub = (Model_PAMSet_VthDelay)Models.GetModel("PAMSet_VthDelay");
            // Only the PAM4 positions "2" to "4" write threshold and delay settings for their eye.
            // "0", "1" and any other value skip the write and count as success.
            m_AlarmCheckRetryMax = 0;
            bool setResult;
            switch (Models.GetParamEnum("StateJtl", "CurrentThresholdPosition").ToString())
            {
                case "0": //PAM2
                case "1": //PAM3
                    setResult = true;
                    m_AlarmCheckRetryMax = 0;
                    break;

                case "2": //PAM4 Upper.
                    setResult = sub.SetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.UPPER);
                    break;

                case "3": //PAM4 Middle.
                    setResult = sub.SetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.MIDDLE);
                    break;

                case "4": //PAM4 Lower.
                    setResult = sub.SetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.LOWER);
                    break;

                default:
                    setResult = true;
                    m_AlarmCheckRetryMax = 0;
                    break;
            }

            // If the write fails, no measurement is started and the chain goes to the fifth timer.
            // Otherwise the alarm counters are cleared and a BER measurement is started, whose
            // result GaitingTimer evaluates.
            if (!setResult)
            {
                UpdateMeasStatus("Threshold and Delay, Setting Failed.");
                Meas.StartFifthTimer(1);
                return;
            }

            //Clear ALARM Count.
            Send(":SENS:MEAS:EAL:PER 0,0,0,1", ParamBase.ModType.ED);

            //Measure
            doBERMeasurement();
        }
        #endregion

        #region //Callback function.
        /// <summary>
        /// CallbackPAMSelect function
        /// </summary>
        /// <param name="subsequence"></param>
        /// <param name="status"></param>
        private void CallbackPAMPatternSequence(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {
            // Failed.
            if (status == SubSequenceBase.RunStatus.FAILED)
            {
                UpdateMeasStatus("PAM Pattern Setting Failed.");
                Meas.StartFifthTimer(1);
                return;
            }

            //Completed
            if (status == SubSequenceBase.RunStatus.COMPLETE)
            {
                // Only COMPLETE continues the chain. Any status other than FAILED or COMPLETE
                // returns without starting a timer.
                JudgeAutoSearchManualSetting();
            }
        }

        /// <summary>
        /// JudgeAutoSearchManualSetting function.
        /// </summary>
        private void JudgeAutoSearchManualSetting()
        {
            //Start AutoSearchSequence.
            if ((Models.GetParamEnum("SetSQA", "JtlAutoSearchOnOff")).ToString() == "0")
            {
                //Call Sequence AlarmCheck Function.
                CallAlarmCheckFunction();
                // Auto search runs only when JtlAutoSearchOnOff is not "0" and
                // TestSequenceCompleted is not "1". Either condition on its own routes to the
                // alarm check instead.
                return;
            }

            //Test Sequnce Completed Flag is On.
            if ((Models.GetParamEnum("StateJtl", "TestSequenceCompleted")).ToString() == "1")
            {
                //Call Sequence AlarmCheck Function.
                CallAlarmCheckFunction();
                return;
            }

            //Autosearch Call.
            CallAutoSearchSequence();
        }

        /// <summary>
        /// CallbackAutoSearchSequence function
        /// </summary>
        /// <param name="subsequence"></param>
        /// <param name="status"></param>
        private void CallbackAutoSearchSequence(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {
            // The as-cast yields null for any other sub-sequence type, which skips the Enabled
            // test and leaves the status to decide.
            AutoSearchSequence autoSearch = (subsequence as AutoSearchSequence);
            // The Enabled test comes before the status test, so a disabled auto search reports
            // "Auto Search Disabled." even when its status is COMPLETE.
            if ((autoSearch != null) && !(autoSearch.Enabled))
            {
                UpdateMeasStatus("Auto Search Disabled.");
                Meas.StartFifthTimer(1);
                return;
            }

            //Failed.
            if (status == SubSequenceBase.RunStatus.FAILED)
            {
                UpdateMeasStatus("Auto Search Failed.");
                Meas.StartFifthTimer(1);
                return;
            }

            //Completed
            if (status == SubSequenceBase.RunStatus.COMPLETE)
            {
                UpdateMeasStatus("Auto Search Completed.");
                // A completed auto search goes straight to FinishSetSequence with no alarm check.
                FinishSetSequence();
            }
        }

        /// <summary>
        /// CallbackAlarmCheckFunction function.
        /// </summary>
        /// <param name="berResult"></param>
        private void CallbackAlarmCheckFunction(BERResult berResult)
        {
            switch (berResult)
            {
                case BERResult.CLOCK_LOSS:
                    UpdateMeasStatus("Clock Loss occurred.");
                    Meas.StartFifthTimer(1);
                    break;

                case BERResult.SYNC_LOSS:
                    UpdateMeasStatus("Sync Loss occurred.");
                    Meas.StartFifthTimer(1);
                    break;

                default:
                    // Covers ERROR_FREE, the only other value GaitingTimer produces.
                    FinishSetSequence();
                    break;
            }
        }

        /// <summary>
        /// FinishSetSequence function
        /// </summary>
        private void FinishSetSequence()
        {
            var sub = (Model_PAMSet_VthDelay)Models.GetModel("PAMSet_VthDelay");
            bool setResult;
            // For PAM4 positions the threshold and delay are read back through GetPAMVthDelay.
            // Other positions need no read and count as success.
            switch (Models.GetParamEnum("StateJtl", "CurrentThresholdPosition").ToString())
            {
                case "0": //PAM2
                case "1": //PAM3
                    setResult = true;
                    break;

                case "2": //PAM4 Upper.
                    setResult = sub.GetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.UPPER);
                    break;

                case "3": //PAM4 Middle.
                    setResult = sub.GetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.MIDDLE);
                    break;

                case "4": //PAM4 Lower.
                    setResult = sub.GetPAMVthDelay(Model_PAMSet_VthDelay.ED_PAMType.LOWER);
                    break;

                default:
                    setResult = true;
                    break;
            }

            // On failure the "Last" parameters stay unchanged, so the next CallPAMPatternSequence
            // still compares against the old positions.
            if (!setResult)
            {
                UpdateMeasStatus("Threshold and Delay, Setting Failed.");
                Meas.StartFifthTimer(1);
                return;
            }

            //Update Parameter LastReference
            ParamEnum currParam = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
            ParamEnum lastParam = Models.GetParamEnum("StateJtl", "LastThresholdPosition");
            ParamEnum currPhaseParam = Models.GetParamEnum("StateJtl", "CurrentPhasePosition");
            ParamEnum lastPhaseParam = Models.GetParamEnum("StateJtl", "LastPhasePosition");
            // After a set at threshold "3", LastThresholdPosition becomes "3", so a following run
            // at "3" sends no ED PAM setting. CallAutoSearchSequence also takes its direction from
            // the phase value copied here.
            lastParam.SetText(currParam.ToString());
            lastPhaseParam.SetText(currPhaseParam.ToString());

            //This Treatment is necessary after set sequence. 
            Meas.StartFourthTimer(1);
        }
        #endregion

        #region //Internal Type.
        /// <summary>
        /// BER result values.
        /// </summary>
        private enum BERResult
        {
            ERROR_FREE = 0,
            SYNC_LOSS,
            CLOCK_LOSS,
        }
        #endregion
    }
}
