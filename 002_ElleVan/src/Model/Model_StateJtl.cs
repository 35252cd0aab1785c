/*
 * Keeps the state of one measurement run as named framework parameters: status and loopback texts,
 * a progress value, a table counter, an overall judgement, current and last threshold and phase
 * positions, and a completion flag. The constructor registers every parameter with its starting
 * value. ClearPAMPosition returns only the four position enums and the completion flag to their
 * defaults, leaving status, progress, counter and judgement as they were.
 */
using Framework.Param;
namespace ElleVan.Model
{
    /// <summary>
    /// ジッタートランスファ動作フレームワークState
    /// </summary>
    class Model_StateJtl : Framework.ModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Model_StateJtl(string key)
            : base(false, SyncType.Off, key)
        {
            ParamString param_MeasStatus = new ParamString("MeasStatus", "---");
            base.Add(param_MeasStatus);

            ParamULong param_progressBarMeasJtl = new ParamULong("progressBarMeasJtl", 0, 100, 0, 1);
            base.Add(param_progressBarMeasJtl);

            ParamString param_LoopbackMonitor = new ParamString("LoopbackMonitor", " Electrical Idle");
            base.Add(param_LoopbackMonitor);

            // The counter is stored as a string, so any reader must parse it as a number; it
            // starts at "-1".
            ParamString tblCount = new ParamString("tblCount", "-1");
            base.Add(tblCount);

            ParamString param_MeasAllJudge = new ParamString("JtlMeasAllJudge", string.Empty);
            base.Add(param_MeasAllJudge);

            // Current and Last threshold enums get the same five items in the same order, so an
            // index taken from one names the same position in the other.
            ParamEnum param_CurrentPAMPosition = new ParamEnum("CurrentThresholdPosition", 0);
            param_CurrentPAMPosition.AddItem("NONE");
            param_CurrentPAMPosition.AddItem("ALL");
            param_CurrentPAMPosition.AddItem("PAM4_UPPER");
            param_CurrentPAMPosition.AddItem("PAM4_MIDDLE");
            param_CurrentPAMPosition.AddItem("PAM4_LOWER");
            base.Add(param_CurrentPAMPosition);

            ParamEnum param_LastPAMPosition = new ParamEnum("LastThresholdPosition", 0);
            param_LastPAMPosition.AddItem("NONE");
            param_LastPAMPosition.AddItem("ALL");
            param_LastPAMPosition.AddItem("PAM4_UPPER");
            param_LastPAMPosition.AddItem("PAM4_MIDDLE");
            param_LastPAMPosition.AddItem("PAM4_LOWER");
            base.Add(param_LastPAMPosition);

            // The phase enums offer only NONE and ALL, unlike the five-item threshold enums.
            ParamEnum param_CurrentPhasePosition = new ParamEnum("CurrentPhasePosition", 0);
            param_CurrentPhasePosition.AddItem("NONE");
            param_CurrentPhasePosition.AddItem("ALL");
            base.Add(param_CurrentPhasePosition);

            ParamEnum param_LastPhasePosition = new ParamEnum("LastPhasePosition", 0);
            param_LastPhasePosition.AddItem("NONE");
            param_LastPhasePosition.AddItem("ALL");
            base.Add(param_LastPhasePosition);

            // Completion is held as a two-item enum, "False" then "True", and is reset together
            // with the positions in ClearPAMPosition.
            ParamEnum param_TestSequenceCompleted = new ParamEnum("TestSequenceCompleted", 0);
            param_TestSequenceCompleted.AddItem("False");
            param_TestSequenceCompleted.AddItem("True");
            base.Add(param_TestSequenceCompleted);
        }

        /// <summary>
        /// Clear CurrentPosition and LastPosition
        /// </summary>
        public void ClearPAMPosition()
        {
            // Each parameter is looked up by the exact key string used in the constructor, so a
            // key renamed there must be renamed here as well.
            this.GetParam("CurrentThresholdPosition").SetDefault();
            this.GetParam("LastThresholdPosition").SetDefault();
            this.GetParam("CurrentPhasePosition").SetDefault();
            this.GetParam("LastPhasePosition").SetDefault();

            this.GetParam("TestSequenceCompleted").SetDefault();
        }
    }
}
