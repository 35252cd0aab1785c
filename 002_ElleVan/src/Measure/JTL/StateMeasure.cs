/*
 * Runs a jitter tolerance measurement as a timer-driven state. Start reads the settings, saves the
 * instrument's sinusoidal jitter, lists the enabled JtlTable rows and arms the fourth timer. Each
 * FourthTimer call advances a phase machine of test, set, measure and finish phases. For PAM4 that
 * machine also steps through the middle, upper and lower eye threshold positions, and it hands the
 * set phases to the S_Set state. In the measure phase, doJTNextFreqPoint builds a
 * ToleranceSequence for one row and queues it for WaitingTimer; its callback either reruns it with
 * changed search settings or stores pass/fail, flow and measured UI and moves to the next row.
 * When the rows run out the fourth timer fires again, and the run ends by restoring the saved
 * jitter and saving report data.
 */
using System;
using System.Collections.Generic;
using Framework;
using Framework.ModuleElements;
using ElleVan.Model;
using ElleVan.Model.Param;
using Framework.Param;
using ElleVan.Controller;

namespace ElleVan.Measure.JTL
{
    /// <summary>
    /// State is shared across timer callbacks through fields. m_NextSequenceType and the StateJtl
    /// threshold position select the phase. m_NextMeasureList, m_NextMeasureIndex and m_iTblcnt
    /// select the row. m_NextToleranceSequence carries a prepared sequence to WaitingTimer.
    /// </summary>
    public class StateMeasure : StateJtlBase
    {
        /// <summary>
        /// Texts written to JtlMeasAllJudge: Start sets Fail, Stop sets Abort, and FourthTimer sets
        /// Pass only when the run ends with no failed row.
        /// </summary>
        private const string ALL_JUDGE_PASS = "Pass";
        private const string ALL_JUDGE_FAIL = "Fail";
        private const string ALL_JUDGE_ABORT = "Abort";

        /// <summary>
        /// Phase of the run, advanced by doChangeNextSequence on each FourthTimer call.
        /// TestSequence is used only for PAM4 with the test sequence switched on, and
        /// FinishSequence ends the run through FourthTimer's default branch.
        /// </summary>
        private enum NEXT_SEQUENCE_TYPE
        {
            None,
            TestSequence,
            SetSequence,
            MeasureSequence,
            FinishSequence
        }

        /// <summary>
        /// Picks the sequence callback in doJTNextFreqPoint: BinaryLinear for the Binary+Linear
        /// search, EstimateBinary for a linear search under the Estimate unit, Normal otherwise.
        /// </summary>
        private enum TOLERANCE_CUSTOM_TYPE
        {
            Normal,
            BinaryLinear,
            EstimateBinary,
        }

        /// <summary>
        /// Member names, through ToString, are the texts stored in the judge columns.
        /// </summary>
        public enum Judge
        {
            NONE,
            PASS,
            FAIL,
        }

        /// <summary>
        /// Member names become the flow column text: OVF when the passing UI reaches the upper
        /// limit, UNF when it is below the lower limit, LinkErr on a loopback error. NONE is never
        /// written.
        /// </summary>
        private enum FLOW
        {
            NONE,
            OVF,
            UNF,
            LinkErr
        }

        /// <summary>
        /// Sequence prepared for the next WaitingTimer call, which starts it and then clears this
        /// field; null means nothing is pending.
        /// </summary>
        private ToleranceSequence m_NextToleranceSequence = null;
        private NEXT_SEQUENCE_TYPE m_NextSequenceType = NEXT_SEQUENCE_TYPE.None;

        /// <summary>
        /// Error rate handed to the estimate-result writers; ReadSettingParameter builds it from
        /// two parameters as mantissa and negative exponent.
        /// </summary>
        private double m_dHighlightErrRate = 0;
        /// <summary>
        /// Tells whether the pass threshold is an error rate or an error count; both the Error Rate
        /// and Estimate units use RATE.
        /// </summary>
        private ToleranceSequence.ErrUnit m_ErrUnit = ToleranceSequence.ErrUnit.RATE;
        /// <summary>
        /// Threshold handed to each ToleranceSequence and to FindPassUI; for the Estimate unit it
        /// is replaced by a fixed value per search direction.
        /// </summary>
        private decimal m_ErrorThreshold = 1;
        /// <summary>
        /// True for the Estimate unit. GetMeasuredResultData then blanks the measured UI and the
        /// judge, and a non-empty estimate list also blanks the flow.
        /// </summary>
        private bool m_IsEstimate = false;

        /// <summary>
        /// Set when JtlMeasTypeSelect reads "1". When it is false, doChangeNextPAMPosition reports
        /// the positions as done, so the run is a single set-and-measure pass.
        /// </summary>
        private bool m_IsPAM4 = false;

        /// <summary>
        /// Search type and direction copied into every new ToleranceCalculator; the direction also
        /// decides whether the search starts at the upper or the lower limit.
        /// </summary>
        private ToleranceCalculator.TOLERANCE_TYPE m_ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Binary;
        private ToleranceCalculator.TOLERANCE_DIRECTION m_ToleranceDirection = ToleranceCalculator.TOLERANCE_DIRECTION.Downwards;
        private TOLERANCE_CUSTOM_TYPE m_ToleranceCustomType = TOLERANCE_CUSTOM_TYPE.Normal;

        /// <summary>
        /// Extra milliseconds added to both the waiting time and the settling time; zero for upward
        /// searches.
        /// </summary>
        private int m_CDRWaitMsec = 0;

        /// <summary>
        /// JtlTable row index of the point being measured; every result read and write for the row
        /// uses it.
        /// </summary>
        int m_iTblcnt = 0;
        /// <summary>
        /// Row indexes of the enabled measure lines, in table order. m_NextMeasureIndex walks this
        /// list and is reset to 0 at each measure phase, so every PAM4 eye position measures all
        /// rows again.
        /// </summary>
        private List<int> m_NextMeasureList = new List<int>();
        private int m_NextMeasureIndex = 0;

        /// <summary>
        /// Stays true until GetMeasuredResultData records a FAIL for any row or eye position; it
        /// decides whether the final judge becomes Pass.
        /// </summary>
        private bool m_isNotMeasFail = true;

        /// <summary>
        /// Jitter frequency and amplitude read from the instrument in Start and written back in
        /// FinishMeasurement. The initial values are used only if FinishMeasurement runs before
        /// Start has queried the instrument.
        /// </summary>
        private double m_SjFreqBackup = 10.0;
        private double m_SjAmpBackup = 0;

        /// <summary>
        /// Per-point result passed from GetMeasuredResultData to the two save methods; a zero UI,
        /// or an empty judge or flow, leaves that column unchanged.
        /// </summary>
        private class JTL_MEAS_RESULT
        {
            public readonly decimal m_MeasUI;
            public readonly string m_Judge;
            public readonly string m_Flow;

            public JTL_MEAS_RESULT(decimal measui, string judge, string flow)
            {
                m_MeasUI = measui;
                m_Judge = judge;
                m_Flow = flow;
            }
        }

        /// <summary>
        /// Registers this state with the base class as S_Measure.
        /// </summary>
        public StateMeasure()
            : base(Meas.State.S_Measure)
        {

        }

        /// <summary>
        /// Prepares and arms the run; the first phase decision happens on the first FourthTimer
        /// call.
        /// </summary>
        public override void Start()
        {
            UpdateProgressBar(0);

            UpdateMeasStatus("Setting system...");
            // Settings are read first, so the detection unit, the thresholds and the PAM4 flag
            // stay fixed for the whole run.
            ReadSettingParameter();

            // Check measure condition
            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            // A negative result from Find means no row is enabled. Returning here also keeps
            // m_NextMeasureList non-empty below, because that list is filled using the same test.
            if (JtlTable.Find(i => { return JtlTable.IsEnabledMeasureLine(i); }) < 0)
            {
                UpdateMeasStatus("No measurement points.");
                FinishMeasurement();
                return;
            }

            // set system condition
            Models.GetModel("SetSQA").ExecuteTransaction("QuerySystemConditionParameter");
            Models.GetModel("SetSQA").ExecuteTransaction("QueryFixedJitterParameter");

            // set start time for making a report
            Models.GetModel("Report").ExecuteTransaction("SetStartTime");


            // Backup detection unit 
            ParamEnum JtlDetectionUnitBackup = Models.GetParamEnum("SetSQA", "JtlDetectionUnitBackup");
            // Keeps the index of the current detection unit in a backup parameter; this method
            // only stores it.
            JtlDetectionUnitBackup.SetText(Models.GetParamEnum("SetSQA", "JtlDetectionUnit").GetItemIndex());

            // Clear JTL result
            Models.GetParamString("StateJtl", "JtlMeasAllJudge").SetText(ALL_JUDGE_FAIL);
            // The overall judge starts as Fail and this flag starts as true, so an aborted or
            // unfinished run never reads Pass.
            m_isNotMeasFail = true;

            // Resetting the phase makes the first FourthTimer call take the None branch, which
            // picks the test or the set sequence.
            m_NextSequenceType = NEXT_SEQUENCE_TYPE.None;
            ((Model_StateJtl)Models.GetModel("StateJtl")).ClearPAMPosition();

            // Clears the detail rows and per-row results of any earlier run before the views are
            // refreshed.
            Models.GetParamList("SetSQA", "JtlDetailData").RemoveAllItems();
            JtlTable.ClearResultAll();
            ((Cont_SetSqa)Conts.GetCont("SetSQA")).UpdateJTLTableView();

            Conts.GetCont("SetSQA").UpdateListView("JtlDetailTable");

            // Create measure line list
            m_NextMeasureList.Clear();
            // The list keeps table order, which is the order in which rows are measured.
            JtlTable.ForEach(i =>
            {
                if (JtlTable.IsEnabledMeasureLine(i))
                {
                    m_NextMeasureList.Add(i);
                }
            });
            m_NextMeasureIndex = 0;


            // jump first jitter data
            m_iTblcnt = m_NextMeasureList[m_NextMeasureIndex];

            // backup jitter from instrument
            string sjFreq = Query(":SOUR:JITT:SJ:FREQ?", ParamBase.ModType.JITTER, 30000);
            // Both replies are parsed as doubles. A reply that does not parse throws here, before
            // any instrument setting has been changed.
            string sjAmp = Query(":SOUR:JITT:SJ:AMPL?", ParamBase.ModType.JITTER, 30000);
            m_SjFreqBackup = double.Parse(sjFreq);
            m_SjAmpBackup = double.Parse(sjAmp);

             // Set instrument parameters
            Send(":SENS:MEAS:EAL:MODE SING", ParamBase.ModType.ED);    // Sigle Measure
            // The amplitude is zeroed so that no jitter is applied until a sequence sets it for a
            // point.
            Send(":SENS:MEAS:EAL:UNIT TIME", ParamBase.ModType.ED);    // Time Unit
            Send(":SOUR:JITT:SJ:AMPL 0", ParamBase.ModType.JITTER);        // SJ jitter amplitude 0

            //start timer
            Meas.StartFourthTimer(1);
        }

        public override void Stop()
        {
            // Marks the run as aborted before the base class stops it.
            Models.GetParamString("StateJtl", "JtlMeasAllJudge").SetText(ALL_JUDGE_ABORT);

            base.Stop();
        }

        public override void FinishMeasurement()
        {
            // The amplitude goes to 0 before the frequency changes; the saved amplitude is then
            // applied at the saved frequency.
            Send(":SOUR:JITT:SJ:AMPL 0", ParamBase.ModType.JITTER);                   // SJ jitter amplitude 0
            Send(":SOUR:JITT:SJ:FREQ " + m_SjFreqBackup.ToString(), ParamBase.ModType.JITTER); // SJ jitter frequency 
            Send(":SOUR:JITT:SJ:AMPL " + m_SjAmpBackup.ToString(), ParamBase.ModType.JITTER); // SJ jitter amplitude
           
            // Report data is saved after the instrument has been restored and before the base
            // class finishes.
            Models.GetModel("Report").ExecuteTransaction("SaveMeasurementDataForReport");
            base.FinishMeasurement();
        }

        public override void Unlink()
        {
            // Any Unlink call on this state fails at once.
            throw new NotSupportedException("Unlink is not supported on this measure.");
        }

        /// <summary>
        /// Used only to start the sequence queued in m_NextToleranceSequence; the field is cleared
        /// after that sequence is started.
        /// </summary>
        public override void WaitingTimer()
        {
            if (m_NextToleranceSequence != null)
            {
                SetSubSequence(m_NextToleranceSequence);
                m_NextToleranceSequence.Start();
                m_NextToleranceSequence = null;
                return;
            }

            // A waiting-timer event that arrives with nothing queued throws.
            throw new NotSupportedException();
        }

        public override void SettlingTimer()
        {
            // Don't use
        }

        public override void GaitingTimer()
        {
            // Don't use
        }

        /// <summary>
        /// Each call first advances the phase and then acts on the new phase. Set phases hand
        /// control to S_Set, the measure phase restarts at the first row, and any other phase ends
        /// the run.
        /// </summary>
        public override void FourthTimer()
        {
            doChangeNextSequence();

            switch (m_NextSequenceType)
            {
                case NEXT_SEQUENCE_TYPE.TestSequence:
                case NEXT_SEQUENCE_TYPE.SetSequence:
                    Meas.SetCurrentState(Meas.State.S_Set);
                    Meas.Start(GetMeasType());  // Item Measure start callback
                    break;

                case NEXT_SEQUENCE_TYPE.MeasureSequence:
                    // The row index restarts here, so each entry into the measure phase, once per
                    // PAM4 eye position, measures the whole list.
                    m_NextMeasureIndex = 0;
                    doJTNextFreqPoint();
                    break;

                default:
                    // Pass is written only if no row failed; otherwise the Fail written in Start
                    // stays.
                    if (m_isNotMeasFail)
                    {
                        Models.GetParamString("StateJtl", "JtlMeasAllJudge").SetText(ALL_JUDGE_PASS);
                    }

                    UpdateMeasStatus("Measurement Completed.");
                    FinishMeasurement();
                    break;
            }
        }

        public override void FifthTimer()
        {
            // The fifth timer only finishes the run.
            FinishMeasurement();
        }

        public override void CustomEvent()
        {
            // Custom events are forwarded to the running ToleranceSequence; with any other
            // sub-sequence, or none, the call throws.
            ToleranceSequence sequence = GetCurrentSequence() as ToleranceSequence;
            if (sequence != null)
            {
                sequence.CallbackPCIeCustomEvent();
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Trace for NRZ: None goes to Set, Set to Measure, and Measure to Finish because
        /// doChangeNextPAMPosition returns true. For PAM4, each step out of the measure phase
        /// advances the threshold position. The run goes back to SetSequence until the position
        /// cycle wraps.
        /// </summary>
        private void doChangeNextSequence()
        {
            switch (m_NextSequenceType)
            {
                case NEXT_SEQUENCE_TYPE.None:
                    // For PAM4 this moves the threshold position one step, for example from "0" to
                    // "3" (middle); the return value is not used.
                    doChangeNextPAMPosition();

                    ParamEnum JtlTestSequenceOnOff = Models.GetParamEnum("SetSQA", "JtlTestSequenceOnOff");
                    // The enum is compared by its text, so only the value "1" counts as on.
                    if ((m_IsPAM4 == true) && (JtlTestSequenceOnOff.ToString() == "1"))
                    {
                        // PAM4 and Test Sequence ON
                        m_NextSequenceType = NEXT_SEQUENCE_TYPE.TestSequence;
                        UpdateProgressBar(5);
                    }
                    else
                    {
                        // NRZ or Test Sequence OFF
                        m_NextSequenceType = NEXT_SEQUENCE_TYPE.SetSequence;
                        UpdateProgressBar(10);
                    }
                    break;

                case NEXT_SEQUENCE_TYPE.TestSequence:
                    // The phase stays TestSequence, and each FourthTimer call runs another test
                    // set, until the cycle reaches "4" and wraps back to "3".
                    if (doChangeNextPAMPosition())
                    {
                        // Marks in StateJtl that the test sequence part is done.
                        Models.GetParamEnum("StateJtl", "TestSequenceCompleted").SetText("1");
                        m_NextSequenceType = NEXT_SEQUENCE_TYPE.SetSequence;
                        UpdateProgressBar(10);
                    }
                    break;

                case NEXT_SEQUENCE_TYPE.SetSequence:
                    // Next : measurement sequence
                    m_NextSequenceType = NEXT_SEQUENCE_TYPE.MeasureSequence;
                    break;

                case NEXT_SEQUENCE_TYPE.MeasureSequence:
                    // True means the cycle has wrapped, because the lower eye was measured last,
                    // so the run finishes. Otherwise the set phase runs again for the new
                    // position.
                    if (doChangeNextPAMPosition())
                    {
                        m_NextSequenceType = NEXT_SEQUENCE_TYPE.FinishSequence;
                        UpdateProgressBar(100);
                    }
                    else
                    {
                        m_NextSequenceType = NEXT_SEQUENCE_TYPE.SetSequence;
                    }
                    break;
            }
        }

        /// <summary>
        /// Advances the StateJtl threshold position by one step and returns true when a full cycle
        /// is done. The cycle is "0" to "3", "3" to "2", "2" to "4", then "4" to "3" returning
        /// true; "1" is left as is and returns false. Non-PAM4 returns true without changing
        /// anything. Example: starting at "0", four calls return false, false, false and true.
        /// </summary>
        private bool doChangeNextPAMPosition()
        {
            if (m_IsPAM4 == false)
            {
                return true;
            }

            // PHASEは１固定

            // Shift THRESHOLD
            ParamEnum CurrentThresholdPosition = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
            ParamEnum CurrentPhasePosition = Models.GetParamEnum("StateJtl", "CurrentPhasePosition");
            CurrentPhasePosition.SetText("1");
            switch (CurrentThresholdPosition.ToString())
            {
                case "0": // odd
                    CurrentThresholdPosition.SetText("3");
                    break;

                case "3": // middle
                    CurrentThresholdPosition.SetText("2");
                    break;

                case "2": // above
                    CurrentThresholdPosition.SetText("4");
                    break;

                case "4": // below
                    CurrentThresholdPosition.SetText("3");
                    return true;

                case "1": // single
                    break;
            }

            return false;
        }

        /// <summary>
        /// Reads the SetSQA settings into the fields. An unknown unit or direction text throws
        /// NotSupportedException, which stops Start before any instrument command is sent.
        /// </summary>
        private void ReadSettingParameter()
        {
            ParamNum power = Models.GetParamNum("SetSQA", "JtlHighlightErrorBase");
            ParamNum index = Models.GetParamNum("SetSQA", "JtlHighlightErrorRate");
            // Example: if the two parameters print as 1 and 12, the text is "1E-12", which parses
            // to 1e-12.
            string expText = String.Format("{0}E-{1}", power, index);
            m_dHighlightErrRate = Double.Parse(expText);

            string unitText = Models.GetParamEnum("SetSQA", "JtlDetectionUnit").GetItemText();
            switch (unitText)
            {
                case "Error Rate":
                case "Estimate":
                    m_ErrUnit = ToleranceSequence.ErrUnit.RATE;

                    // error rate threshold
                    string ber = Models.GetParamEnum("SetSQA", "JtlThresholdBer").GetItemText();
                    // The BER choice is parsed from the item's display text, so that text has to
                    // be a number.
                    m_ErrorThreshold = (decimal)Double.Parse(ber);
                    break;

                case "Error Count":
                    m_ErrUnit = ToleranceSequence.ErrUnit.COUNT;

                    // error count threshold
                    double ec = Models.GetParamNum("SetSQA", "JtlErrorCount").GetValue();
                    m_ErrorThreshold = (decimal)ec;
                    break;

                default:
                    throw new NotSupportedException();
            }

            string detection = null;

            // Estimate reads its search direction from a separate parameter, and the next switch
            // accepts only some of its texts.
            switch (unitText)
            {
                case "Error Rate":
                case "Error Count":
                    detection = Models.GetParamEnum("SetSQA", "JtlDirectionSearch").GetItemText();
                    m_IsEstimate = false;
                    break;

                case "Estimate":
                    detection = Models.GetParamEnum("SetSQA", "JtlDirectionSearchForEstimate").GetItemText();
                    m_IsEstimate = true;
                    break;

                default:
                    throw new NotSupportedException();
            }

            //
            // Set threshold (Only for Estimate)
            //
            if (unitText == "Estimate")
            {
                // Estimate ignores the BER read above and uses a fixed threshold per direction;
                // only these three directions are accepted with Estimate.
                switch (detection)
                {
                    case "Upwards Linear":
                        m_ErrorThreshold = (decimal)(1E-6);
                        break;

                    case "Downwards Linear":
                        m_ErrorThreshold = (decimal)(1E-9);
                        break;

                    case "Binary":
                        m_ErrorThreshold = (decimal)(5E-8);
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }

            //
            // Set detection type
            //
            switch (detection)
            {
                // Type and direction are derived separately from the same text; Binary+Linear
                // starts as a binary search and searches upwards.
                case "Binary":
                case "Binary+Linear":
                    m_ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Binary;
                    break;

                case "Downwards Linear":
                case "Upwards Linear":
                    m_ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Linear;
                    break;

                case "Downwards Log":
                case "Upwards Log":
                    m_ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Log;
                    break;

                default:
                    throw new NotSupportedException();
            }

            switch (detection)
            {
                case "Binary":
                case "Downwards Linear":
                case "Downwards Log":
                    m_ToleranceDirection = ToleranceCalculator.TOLERANCE_DIRECTION.Downwards;
                    break;

                case "Upwards Linear":
                case "Upwards Log":
                case "Binary+Linear":
                    m_ToleranceDirection = ToleranceCalculator.TOLERANCE_DIRECTION.Upwards;
                    break;

                default:
                    throw new NotSupportedException();
            }

            // A linear search under Estimate gets the EstimateBinary callback, which may follow
            // the linear pass with a binary one. Binary+Linear gets the callback that follows its
            // binary pass with a linear one.
            switch (detection)
            {
                case "Downwards Linear":
                case "Upwards Linear":
                    if (m_IsEstimate == true)
                    {
                        m_ToleranceCustomType = TOLERANCE_CUSTOM_TYPE.EstimateBinary;
                        break;
                    }
                    else
                    {
                        m_ToleranceCustomType = TOLERANCE_CUSTOM_TYPE.Normal;
                        break;
                    }

                case "Binary+Linear":
                    m_ToleranceCustomType = TOLERANCE_CUSTOM_TYPE.BinaryLinear;
                    break;

                default:
                    m_ToleranceCustomType = TOLERANCE_CUSTOM_TYPE.Normal;
                    break;
            }

            // Upward searches get no CDR wait; every other direction asks GetCDRWaitTime.
            if ((detection == "Upwards Log") || (detection == "Upwards Linear"))
            {
                m_CDRWaitMsec = 0;
            }
            else
            {
                m_CDRWaitMsec = GetCDRWaitTime();
            }

            ParamEnum pam4 = Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect");
            // Compared by its text; any value other than "1" means NRZ.
            m_IsPAM4 = pam4.ToString() == "1";
        }

        /// <summary>
        /// Measures the row at m_NextMeasureIndex: updates progress, builds a ToleranceSequence for
        /// that row and queues it for WaitingTimer. Once the list is exhausted, it zeroes the
        /// jitter and re-arms FourthTimer so the phase machine decides what comes next. It is
        /// called at the start of each measure phase and after each row's result is stored.
        /// </summary>
        private void doJTNextFreqPoint()
        {
            // Fraction of rows already done: 0 at the start, reaching 1 when the index has passed
            // the last row.
            double appPer = (double)m_NextMeasureIndex / (double)m_NextMeasureList.Count;
            double initPer = 19;
            // Beyond the first 19%, the remaining 81% is split into three bands of 27%, one per
            // PAM4 eye position in the order middle, above, below.
            double remainPer = (100 - initPer) / 3;  // Preparing : 20%, 80%, next freq pitch number : 3 (1/2^3)
            double next_freq_pitch = 0;

            ParamEnum CurrentThresholdPosition = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
            // Example: position "2" with 2 of 4 rows done gives 19 + 27 + 27 × 0.5 = 59.5, shown
            // as 59. For "0", "1" or any other text, the whole 81% is one band.
            switch (CurrentThresholdPosition.ToString())
            {
                case "3": // middle
                    break;

                case "2": // above
                    next_freq_pitch = remainPer;
                    break;

                case "4": // below
                    next_freq_pitch = (remainPer * 2);
                    break;

                case "0": // odd
                case "1": // single
                default:
                    remainPer = 100.0 - initPer;
                    break;
            }
            UpdateProgressBar((int)(initPer + next_freq_pitch + (remainPer * appPer))); // Prgress changed sequence

            //if jumpTbl no index, return.
            if (m_NextMeasureIndex < m_NextMeasureList.Count)
            {
                m_iTblcnt = m_NextMeasureList[m_NextMeasureIndex];
                // Marks the active row in the table view.
                SetActiveTbl(m_iTblcnt);    // set tbl bg_color
            }
            else
            {
                // unlock edit of table
                ((Cont_SetSqa)Conts.GetCont("SetSQA")).UpdateJTLTableView();

                // Setting jitter flow (restore), JTL TECT end 
                Send(":SOUR:JITT:SJ:AMPL 0", ParamBase.ModType.JITTER);
                // The next FourthTimer call either starts the next eye position or finishes the
                // run.
                Meas.StartFourthTimer(1);
                return;
            }

            //----------------------------------
            // Set parameter to CalcObj
            //----------------------------------
            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            // The jitter step serves as both the calculator's base step and its step resolution.
            decimal JitterStep =(decimal)JtlTable.GetJitterStep();

            ToleranceCalculator toleranceCalculator = new ToleranceCalculator(JitterStep);
            // The search range is this row's LowerLimit to UpperLimit from the table.
            toleranceCalculator.UpperJitter = decimal.Parse(JtlTable.GetItem("UpperLimit", m_iTblcnt));
            toleranceCalculator.LowerJitter = decimal.Parse(JtlTable.GetItem("LowerLimit", m_iTblcnt));
            // Linear and log step sizes depend on the row's frequency band; see GetStepParam.
            toleranceCalculator.LinearStep = GetStepParam("JtlLinStep");
            toleranceCalculator.LogRatio = GetStepParam("JtlLogStep");
            toleranceCalculator.StepResolution = JitterStep;

            toleranceCalculator.ToleranceType = m_ToleranceType;
            toleranceCalculator.ToleranceDirection = m_ToleranceDirection;
            // A downward search starts at the upper limit and an upward search at the lower limit.
            if (m_ToleranceDirection == ToleranceCalculator.TOLERANCE_DIRECTION.Downwards)
            {
                toleranceCalculator.CurrentJitter = toleranceCalculator.UpperJitter;
            }
            else
            {
                toleranceCalculator.CurrentJitter = toleranceCalculator.LowerJitter;
            }

            // A new estimate list is made for each row, so estimate data do not carry over between
            // rows.
            Param_CalcEstimateBERList estimateList = new Param_CalcEstimateBERList("Jtl_Meas_EstimateList");

            ToleranceSequence seq = new ToleranceSequence(this);
            seq.ToleranceCalculator = toleranceCalculator;
            seq.EstimateList = estimateList;
            seq.SetErrorThreshold(m_ErrUnit, m_ErrorThreshold);
            seq.IsCalcEstimateStop = false;
            seq.Frequency = JtlTable.GetItem("Freq", m_iTblcnt);
            // The two custom callbacks may rerun this same sequence once before it ends with
            // CallbackToleranceResult.
            switch (m_ToleranceCustomType)
            {
                case TOLERANCE_CUSTOM_TYPE.BinaryLinear:
                    seq.Callback = CallbackForBinaryLinear;
                    break;

                case TOLERANCE_CUSTOM_TYPE.EstimateBinary:
                    seq.Callback = CallbackForEstimateBinary;
                    break;

                default:
                    seq.Callback = CallbackToleranceResult;
                    break;
            }
            // The sequence is queued rather than started here; WaitingTimer starts it when the
            // waiting time set below has run out.
            m_NextToleranceSequence = seq;

            string WaitingTimer_Count = Models.GetParamNum("SetSQA", "JtlWaitingTimer").ToString();
            string SettlingTimer_Count = Models.GetParamNum("SetSQA", "JtlSettlingTimer").ToString();
            string GaitingTimer_Count = Models.GetParamNum("SetSQA", "JtlGaitingTimer").ToString();

            // The frequency text must parse as an unsigned integer; the same text is the
            // sequence's Frequency key for the result lookups.
            ulong dblFreq = ulong.Parse(JtlTable.GetItem("Freq", m_iTblcnt));

            // Start tolerance sequence
            // (from 0 to the first frequency)
            Send(":SOUR:JITT:SJ:AMPL 0", ParamBase.ModType.JITTER);
            // Jitter goes to 0 before the new frequency is set, the same order used in
            // FinishMeasurement.
            Send(":SOUR:JITT:SJ:FREQ " + dblFreq, ParamBase.ModType.JITTER);
            // The gating period is sent in the form built by TransGaitingTimer.
            Send(":SENS:MEAS:EAL:PER " + TransGaitingTimer(Int32.Parse(GaitingTimer_Count)), ParamBase.ModType.ED);

            // Timer settings are multiplied by 1000 and have the CDR wait added. Example: 2 with a
            // CDR wait of 3000 gives 5000.
            seq.SettlingWaitMsec = Int32.Parse(SettlingTimer_Count) * 1000 + m_CDRWaitMsec;
            Meas.StartWaitingTimer(Int32.Parse(WaitingTimer_Count) * 1000 + m_CDRWaitMsec);    // ms
        }

        /// <summary>
        /// Default callback: both end states, COMPLETE and FAILED, store the row's result and move
        /// on. Other statuses are ignored.
        /// </summary>
        private void CallbackToleranceResult(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {
            if ((status == SubSequenceBase.RunStatus.FAILED) || (status == SubSequenceBase.RunStatus.COMPLETE))
            {
                FinishToleranceSequence((ToleranceSequence)subsequence);
            }
        }

        /// <summary>
        /// Second stage of Binary+Linear. After the binary search completes, the same sequence
        /// reruns as a linear search with half the resolution; for example, a resolution of 0.1
        /// gives a linear step of 0.05. A FAILED binary stage stores the result without a linear
        /// stage.
        /// </summary>
        private void CallbackForBinaryLinear(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {
            if (status == SubSequenceBase.RunStatus.FAILED)
            {
                FinishToleranceSequence((ToleranceSequence)subsequence);
            }
            else if (status == SubSequenceBase.RunStatus.COMPLETE)
            {
                Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");

                ToleranceSequence seq = (ToleranceSequence)subsequence;
                ToleranceCalculator vcalc = seq.ToleranceCalculator;

                vcalc.ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Linear;
                vcalc.LinearStep = vcalc.StepResolution / 2;

                // The linear pass starts at the calculator's current LowerJitter. If the current
                // jitter is already there, it starts one linear step above it instead, so that
                // point is not repeated.
                decimal next = vcalc.LowerJitter;
                if (vcalc.CurrentJitter != next)
                {
                    vcalc.CurrentJitter = next;
                }
                else
                {
                    vcalc.CurrentJitter = next + vcalc.LinearStep;
                }

                // The limits are reset to the row's table values only after the start point has
                // been taken from the previous LowerJitter.
                vcalc.UpperJitter = decimal.Parse(JtlTable.GetItem("UpperLimit", m_iTblcnt));
                vcalc.LowerJitter = decimal.Parse(JtlTable.GetItem("LowerLimit", m_iTblcnt));

                // The rerun ends with the default callback, so this stage runs once per row.
                seq.Callback = CallbackToleranceResult;

                m_NextToleranceSequence = seq;
                // The rerun is scheduled through the waiting timer with the value 1, not the
                // configured waiting time.
                Meas.StartWaitingTimer(1);
            }
        }

        /// <summary>
        /// Second stage for a linear Estimate search. A loopback error ends the row at once,
        /// whatever the status. Otherwise, after the pass ends, a binary search may run from the
        /// current jitter in the opposite direction.
        /// </summary>
        private void CallbackForEstimateBinary(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {

            ToleranceSequence sequence = (ToleranceSequence)subsequence;
            if(sequence.FailType == ToleranceSequence.FAIL_TYPE.LoopbackError)
            {
                FinishToleranceSequence(sequence);
                return;
            }

            if ((status == SubSequenceBase.RunStatus.FAILED) || (status == SubSequenceBase.RunStatus.COMPLETE))
            {
                ToleranceCalculator vcalc = sequence.ToleranceCalculator;

                // The binary stage runs only when isExistData() is false and the list still has
                // items; in either other case the result is stored now.
                if (sequence.EstimateList.isExistData() == true)
                {
                    FinishToleranceSequence(sequence);
                    return;
                }

                if (sequence.EstimateList.GetItemsSize() == 0)
                {
                    FinishToleranceSequence(sequence);
                    return;
                }

                vcalc.ToleranceType = ToleranceCalculator.TOLERANCE_TYPE.Binary;
                vcalc.StepResolution = vcalc.JitterStep;

                ToleranceCalculator.TOLERANCE_STATUS tstatus;
                // The binary step goes against the original search direction: Minus after an
                // upward search, Plus after a downward one.
                if (vcalc.ToleranceDirection == ToleranceCalculator.TOLERANCE_DIRECTION.Upwards)
                {
                    tstatus = vcalc.calcJTMeasure(ToleranceCalculator.NEXT_JITTER_DIRECTION.Minus);
                }
                else
                {
                    tstatus = vcalc.calcJTMeasure(ToleranceCalculator.NEXT_JITTER_DIRECTION.Plus);
                }

                // Any status other than MEASURING from this first step ends the row without a
                // binary rerun.
                if (tstatus != ToleranceCalculator.TOLERANCE_STATUS.MEASURING)
                {
                    FinishToleranceSequence(sequence);
                }
                else
                {
                    // The rerun is flagged with IsCalcEstimateStop and ends with the default
                    // callback, so this stage also runs at most once per row.
                    sequence.IsCalcEstimateStop = true;
                    sequence.Callback = CallbackToleranceResult;

                    m_NextToleranceSequence = sequence;
                    Meas.StartWaitingTimer(1);
                }
            }
        }

        /// <summary>
        /// Rebuilds the sequence's estimate list from the Total BER items at its frequency that
        /// have all three eye BERs. Each pair uses the item's measured UI and its total BER, and
        /// the slope is recomputed. Clearing FailType here means a loopback error no longer marks
        /// the Total Eye result as LinkErr.
        /// </summary>
        private void ReloadTotalBERResult(ToleranceSequence toleranceSequence)
        {
            toleranceSequence.FailType = ToleranceSequence.FAIL_TYPE.None;
            toleranceSequence.EstimateList.Clear();

            Param_CalcTotalBERList totalBERList = (Param_CalcTotalBERList)Models.GetParamList("SetSQA", "Lst_TotalBERList");
            foreach (Param_CalcTotalBERList.BERItem ber in totalBERList.GetBERItems(toleranceSequence.Frequency))
            {
                if (ber.IsExist3EyeBER() == true)
                {
                    decimal dmui = ber.GetBER(Param_CalcTotalBERList.BER_POSITION.MeasUI);
                    decimal dber = ber.GetBER(Param_CalcTotalBERList.BER_POSITION.Total);
                    toleranceSequence.EstimateList.SetEstimateData((double)dmui, (double)dber);
                }
            }
            toleranceSequence.EstimateList.CalcurationSlope();
        }

        /// <summary>
        /// Stores one row's result for the current threshold position, then moves to the next row.
        /// The upper and middle positions write only PAM4 result data. The lower position writes a
        /// Lower Eye row and then a Total Eye row recomputed from the total BER list, and copies
        /// the total into the main table. NRZ writes an unnamed PAM4 row and the main table.
        /// </summary>
        private void FinishToleranceSequence(ToleranceSequence toleranceSequence)
        {
            toleranceSequence.EstimateList.CalcurationSlope();
            Param_CalcTotalBERList totalBERList = (Param_CalcTotalBERList)Models.GetParamList
                ("SetSQA", "Lst_TotalBERList");

            decimal passUI_100;
            JTL_MEAS_RESULT measResult;

            ParamEnum CurrentThresholdPosition = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
            switch (CurrentThresholdPosition.ToString())
            {
                case "2": // Upper
                    // FindPassUI looks up the passing UI for this frequency at the given BER
                    // position, checked against m_ErrorThreshold.
                    passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                            Param_CalcTotalBERList.BER_POSITION.Upper, m_ErrorThreshold);
                    measResult = GetMeasuredResultData(toleranceSequence, passUI_100);
                    saveMeasuredResultDataToPAM4(toleranceSequence.Frequency, "Upper Eye", measResult, toleranceSequence.EstimateList);
                    break;

                case "3": // Middle
                    passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                            Param_CalcTotalBERList.BER_POSITION.Middle, m_ErrorThreshold);
                    measResult = GetMeasuredResultData(toleranceSequence, passUI_100);
                    saveMeasuredResultDataToPAM4(toleranceSequence.Frequency, "Middle Eye", measResult, toleranceSequence.EstimateList);
                    break;

                case "4": // Lower
                    passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                            Param_CalcTotalBERList.BER_POSITION.Lower, m_ErrorThreshold);
                    measResult = GetMeasuredResultData(toleranceSequence, passUI_100);
                    saveMeasuredResultDataToPAM4(toleranceSequence.Frequency, "Lower Eye", measResult, toleranceSequence.EstimateList);

                    // Total bug fix
                    ReloadTotalBERResult(toleranceSequence);
                    // Looked up after the reload, so the Total result and its estimate list come
                    // from the total BER items.
                    passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                            Param_CalcTotalBERList.BER_POSITION.Total, m_ErrorThreshold);
                    measResult = GetMeasuredResultData(toleranceSequence, passUI_100);
                    saveMeasuredResultDataToPAM4(toleranceSequence.Frequency, "Total Eye", measResult, toleranceSequence.EstimateList);
                    // The main table receives the Total Eye result, so for PAM4 it is written only
                    // once per row, during the lower eye pass.
                    saveMeasuredResultDataToNormal(toleranceSequence.Frequency, measResult, toleranceSequence.EstimateList);

                    break;

                case "0": // Odd
                case "1": // Singal
                default:
                    // NRZ uses the BER position that matches the detection unit: rate for Error
                    // Rate and Estimate, count for Error Count.
                    if (m_ErrUnit == ToleranceSequence.ErrUnit.RATE)
                    {
                        passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                                    Param_CalcTotalBERList.BER_POSITION.Error_Rate, m_ErrorThreshold);
                    }
                    else
                    {
                        passUI_100 = totalBERList.FindPassUI(toleranceSequence.Frequency,
                                                    Param_CalcTotalBERList.BER_POSITION.Error_Count, m_ErrorThreshold);
                    }
                    measResult = GetMeasuredResultData(toleranceSequence, passUI_100);
                    saveMeasuredResultDataToPAM4(toleranceSequence.Frequency, "", measResult, toleranceSequence.EstimateList);
                    saveMeasuredResultDataToNormal(toleranceSequence.Frequency, measResult, toleranceSequence.EstimateList);
                    break;
            }
            
            Conts.GetCont("SetSQA").UpdateListView("JtlDetailTable");


            UpdateMeasStatus("Measurement Completed.");
            
            // Advancing after the results are stored is what moves the run on; doJTNextFreqPoint
            // either queues the next row or re-arms FourthTimer.
            m_NextMeasureIndex++;
            doJTNextFreqPoint();
        }

        /// <summary>
        /// Judges one result against the row's Mask, UpperLimit and LowerLimit. Example with mask
        /// 0.5, upper 1.0 and lower 0.1: a passUI of 0.05 gives FAIL, UNF and a reported UI of 0.1,
        /// while 1.2 gives PASS and OVF. Later checks override earlier ones: estimate data clears
        /// the flow, a loopback error forces FAIL and LinkErr, and Estimate mode blanks the UI and
        /// the judge.
        /// </summary>
        private JTL_MEAS_RESULT GetMeasuredResultData(ToleranceSequence toleranceSequence, decimal passUI)
        {
            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            decimal mask = decimal.Parse(JtlTable.GetItem("Mask", m_iTblcnt));
            decimal upper = decimal.Parse(JtlTable.GetItem("UpperLimit", m_iTblcnt));
            decimal lower = decimal.Parse(JtlTable.GetItem("LowerLimit", m_iTblcnt));

            //----------------------------------
            // PASS/FAIL 
            //----------------------------------
            string Judge;
            if (passUI >= mask)         // PASS
            {
                Judge = StateMeasure.Judge.PASS.ToString();
            }
            else                        // FAIL
            {
                Judge = StateMeasure.Judge.FAIL.ToString();
                // Any failed row or eye position clears the flag for the whole run, Estimate mode
                // included, even though the judge text is blanked later.
                m_isNotMeasFail = false;
            }

            //----------------------------------
            // Flow Determination
            //----------------------------------
            string Flow = string.Empty;
            if (passUI >= upper)        // OVF
            {
                Flow = FLOW.OVF.ToString();
            }
            else if (passUI < lower)    // UNF
            {
                Flow = FLOW.UNF.ToString();
                // A result below the range is reported at the lower limit.
                passUI = lower;
            }

            if (m_IsEstimate && toleranceSequence.EstimateList.GetItemsSize() > 0)
            {
                Flow = string.Empty;
            }

            if (toleranceSequence.FailType == ToleranceSequence.FAIL_TYPE.LoopbackError)
            {
                Judge = StateMeasure.Judge.FAIL.ToString();
                m_isNotMeasFail = false;
                Flow = FLOW.LinkErr.ToString();
            }

            if(m_IsEstimate)
            {
                // A zero UI and an empty judge make both save methods leave those columns
                // unchanged.
                passUI = 0;
                Judge = string.Empty;
            }

            return new JTL_MEAS_RESULT(passUI, Judge, Flow);
        }

        /// <summary>
        /// Writes the measured UI, judge and flow into JtlTable row m_iTblcnt, skipping any that
        /// are zero or empty. It then records the estimate results against the row's mask and the
        /// highlight rate.
        /// </summary>
        private void saveMeasuredResultDataToNormal(string freq, JTL_MEAS_RESULT measResult, Param_CalcEstimateBERList estimateList)
        {
            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            if (measResult.m_MeasUI > 0)
            {
                JtlTable.SetAndFormatItem((int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, m_iTblcnt, (double)measResult.m_MeasUI);
            }
            if (measResult.m_Judge != string.Empty)
            {
                JtlTable.SetItem((int)Param_JtlTable.TABLE_INDEX.RESULT, m_iTblcnt, measResult.m_Judge);
            }

            if (measResult.m_Flow != string.Empty)
            {
                JtlTable.SetItem((int)Param_JtlTable.TABLE_INDEX.FLOW, m_iTblcnt, measResult.m_Flow);
            }

            double mask = double.Parse(JtlTable.GetItem("Mask", m_iTblcnt));
            JtlTable.SetEstimateResult(m_iTblcnt, mask, m_dHighlightErrRate, estimateList);
        }

        /// <summary>
        /// Adds a result row keyed by frequency and eye position, which is "" for NRZ. It then
        /// finds that row's index by the key and fills it the same way as the main table.
        /// </summary>
        private void saveMeasuredResultDataToPAM4(string freq, string resultPosition, JTL_MEAS_RESULT measResult, Param_CalcEstimateBERList estimateList)
        {
            Param_JtlResultData JtlResultData = (Param_JtlResultData)Models.GetParamList("SetSQA", "JtlResultData");
            JtlResultData.AddItem(new object[] { freq, resultPosition });
            int idx = JtlResultData.GetIndexFromPosition(freq, resultPosition);

            if (measResult.m_MeasUI > 0)
            {
                JtlResultData.SetAndFormatItem((int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, idx, (double)measResult.m_MeasUI);
            }
            if (measResult.m_Judge != string.Empty)
            {
                JtlResultData.SetItem((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, idx, measResult.m_Judge);
            }
            if (measResult.m_Flow != string.Empty)
            {
                JtlResultData.SetItem((int)Param_JtlResultData.JTL_RESULT_COLUMN.ERROR, idx, measResult.m_Flow);
            }

            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            double mask = double.Parse(JtlTable.GetItem("Mask", m_iTblcnt));
            JtlResultData.SetEstimateResult(idx, mask, m_dHighlightErrRate, estimateList);
        }

        /// <summary>
        /// Picks a per-band step parameter by the row's frequency: up to FreqVLow uses the suffix
        /// "Vlow", up to FreqLow "Low", up to FreqMid "Mid", and above that "High". Example: key
        /// JtlLinStep with a frequency between the low and mid limits reads JtlLinStepMid.
        /// </summary>
        private decimal GetStepParam(string paramkey)
        {
            Param_JtlTable JtlTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
            ulong dblFreq = ulong.Parse(JtlTable.GetItem("Freq", m_iTblcnt));
            if (dblFreq <= JtlTable.GetFreqVLow())
            {
                return decimal.Parse(Models.GetParamNum("SetSQA", paramkey + "Vlow").ToString());
            }
            else if (JtlTable.GetFreqVLow() < dblFreq && dblFreq <= JtlTable.GetFreqLow())
            {
                return decimal.Parse(Models.GetParamNum("SetSQA", paramkey + "Low").ToString());
            }
            else if (JtlTable.GetFreqLow() < dblFreq && dblFreq <= JtlTable.GetFreqMid())
            {
                return decimal.Parse(Models.GetParamNum("SetSQA", paramkey + "Mid").ToString());
            }
            else
            {
                return decimal.Parse(Models.GetParamNum("SetSQA", paramkey + "High").ToString());
            }
        }

        /// <summary>
        /// Transform time from second to meas gait time.
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        private string TransGaitingTimer(int sec)
        {
            // Splits seconds into days, hours, minutes and seconds joined by commas; each field
            // subtracts the next smaller remainder before dividing. Example: 90061 gives "1,1,1,1"
            // (86400 + 3600 + 60 + 1). The day field wraps at 8640000 seconds, which is 100 days.
            return ( (Int32)((sec % 8640000 - sec % 86400) / 86400) + "," +
                     (Int32)((sec % 86400 - sec % 3600) / 3600) + "," +
                     (Int32)((sec % 3600 - sec % 60) / 60) + "," +
                     (Int32)(sec % 60)
                   );
        }

        /// <summary>
        /// CDR EnableだったらWaitingTimeを増やす
        /// </summary>
        /// <returns></returns>
        private int GetCDRWaitTime()
        {
            // Only applies when the input clock selection text contains "REC", in any letter case.
            string input_clock = Models.GetParamEnum("SetSQA", "InputClockSelection").GetItemText();

            if (input_clock.ToUpper().IndexOf("REC") >= 0)
            {
                // ED option 22 is checked before option 23, and each has its own app-config key;
                // with neither option the wait is 0.
                var moduleElement = Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED);
                string value;
                if(moduleElement.IsOption(22) == true)
                {
                    value = Models.GetAppConfigValue("ED Opt22 CDR WaitTime");
                }
                else if (moduleElement.IsOption(23) == true)
                {
                    value = Models.GetAppConfigValue("ED Opt23 CDR WaitTime");
                }
                else
                {
                    return 0;
                }

                // A missing or empty config value falls back to 3000; any other value must parse
                // as an integer.
                if (value == null || value == string.Empty)
                {
                    return 3000;
                }
                return int.Parse(value);
            }

            // Other clock selections get no extra wait.
            return 0;
        }
    }
}
