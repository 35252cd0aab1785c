/*
 * Base for measurement states. It holds the state's identity and measurement type, routes callers
 * to an active sub-sequence, and provides helpers that send or query commands to a module found by
 * its type, refresh views and read bit-error results from the ED module. Send and Query resolve
 * the connection through Models.ModuleManager, log each exchange, and give up with a log line when
 * no module is connected. The BER helpers build on Query: queryBerResult reads three values and
 * ranks them, and the color and string helpers map that result for display.
 */
using System;
using Framework.Param;
using Framework.ModuleElements;

using System.Reflection;

using System.Drawing;

namespace Framework
{
    public abstract class StateBase : StateInterface
    {
        private Meas.State m_State;
        private string m_MeasType;
        /// <summary>
        /// Static, so Abort on any state sets the flag seen by every state; this class only ever
        /// sets it to true.
        /// </summary>
        protected static bool m_Abort;

        private SubSequenceBase m_SubSequence;

        public enum BERResultForStatus
        {
            ERROR_FREE = 0,
            ERROR_DETECTION = 1,
            SYNC_LOSS = 2,
            CLOCK_LOSS = 3,
            CR_UNLOCK = 4,
            UNKNOWN = 5,
        }
        public enum BERResultPassFail
        {
            NONE = 0,
            PASS = 1,
            FAIL = 2,
            TIMEOUT = 3,
            CONNECTING = 4,
        }       

        public abstract void Start();
        public abstract void Stop();
        public abstract void Unlink();

        public abstract void WaitingTimer();
        public abstract void SettlingTimer();
        public abstract void GaitingTimer();
        public abstract void FourthTimer();
        public abstract void FifthTimer();

        public abstract void CustomEvent();

        public StateBase(Meas.State state, string mtype)
        {
            m_State = state;
            m_MeasType = mtype;
            m_SubSequence = null;
        }

        public Meas.State GetState()
        {
            return m_State;
        }

        public string GetMeasType()
        {
            return m_MeasType;
        }

        public void Abort()
        {
            m_Abort = true;
        }

        protected void SetSubSequence(SubSequenceBase subSequence)
        {
            m_SubSequence = subSequence;
        }

        public StateInterface GetCurrentSequence()
        {
            // Hands out the sub-sequence only while it is STARTING or RUNNING. With none set, or
            // once it is NONE, COMPLETE, FAILED or ABORT, the state itself is current.
            if (m_SubSequence != null)
            {
                switch (m_SubSequence.CurrentStatus)
                {
                case SubSequenceBase.RunStatus.STARTING:
                case SubSequenceBase.RunStatus.RUNNING:
                    return m_SubSequence;
                }
            }
            return this;
        }

        public string Query(string command, ParamBase.ModType modType, uint tout = 30000)
        {
            string ans = "";
            ConnectKey connKey = Models.ModuleManager.GetConnectKey(modType);
            // With no connection for the module type, only a log line is written and an empty
            // string is returned, without contacting any module.
            if (connKey == ConnectKey.NONE)
            {
                Models.Log.WriteLine("State", string.Format(" *** Module Not Found : [{0}] {1}", modType, command));
                return ans;
            }

            Models.Log.WriteLine(connKey.ConnectUnit, string.Format(" [send]:{0,-8} > {1}", modType, command));
            Remotes.Query(connKey.ConnectUnit, command, connKey.GetModIdCommand(), ref ans, tout);
            Models.Log.WriteLine(connKey.ConnectUnit, string.Format(" [recv]:{0,-8} < {1}", modType, ans));

            return ans;
        }
        public void Send(string command, ParamBase.ModType modType)
        {
            ConnectKey connKey = Models.ModuleManager.GetConnectKey(modType);
            if (connKey == ConnectKey.NONE)
            {
                Models.Log.WriteLine("State", string.Format(" *** Module Not Found : [{0}] {1}", modType, command));
                return;
            }

            Models.Log.WriteLine(connKey.ConnectUnit, string.Format(" [send]:{0,-8} > {1}", modType, command));
            Remotes.Send(connKey.ConnectUnit, command, connKey.GetModIdCommand());
        }

        /// <summary>
        /// 10.4inch GUI View Update
        /// </summary>
        /// <param name="mvckey"></param>
        public void SendQueryCommnads(string mvckey)
        {
            // Runs the query commands for the key before refreshing, so the view shows the freshly
            // queried values.
            Models.SendScpiQueryCommands(mvckey);
            ContBase cont = Conts.GetCont(mvckey);
            cont.UpdateView();
        }

        /// <summary>
        /// ループバックモニタ表示の更新
        /// </summary>
        /// <param name="mvckey"></param>
        /// <param name="paramkey"></param>
        /// <param name="txt"></param>
        /// <param name="color"></param>
        public void UpdateLoopbackMonitor(string mvckey, string paramkey, string txt, Color color)
        {
            var param = Models.GetParamString(mvckey, paramkey);
            var cont = Conts.GetCont(mvckey);

            // Text and color are stored in the parameter and pushed to the view separately.
            param.SetText(txt);
            param.SetBackgroundColor(color);
            cont.UpdateView(paramkey, txt);
            cont.UpdateView(paramkey, color);
        }

        //  to check the pattern loading is completed
        public bool GetPatternLoadingState()
        {
            // Tests bit 11 (value 2048) of the ED module's operation condition. Example: 2049 &
            // 2048 = 2048 gives true, while 1 gives false. Int32.Parse throws on an empty or
            // non-numeric answer, including the empty string returned when no ED module is
            // connected.
            Int32 mask_pattern_loading_completed = 2048;
            Int32 Operation_Condition_State = Int32.Parse(Query(":STATus:OPERation:CONDition?", ParamBase.ModType.ED, 30000));
            if ((Operation_Condition_State & mask_pattern_loading_completed) == mask_pattern_loading_completed)
                return true;
            else
                return false;
        }      

        public Color queryEdStatusColor(BERResultForStatus ber)
        {
            BERResultForStatus berResult = ber;
            // UNKNOWN maps to WhiteSmoke; only values outside the enum reach White.
            switch (berResult)
            {
                case BERResultForStatus.CLOCK_LOSS: return Color.Red;
                case BERResultForStatus.SYNC_LOSS: return Color.Orange;
                case BERResultForStatus.ERROR_DETECTION: return Color.Yellow;
                case BERResultForStatus.ERROR_FREE: return Color.LightGreen;
                case BERResultForStatus.UNKNOWN: return Color.WhiteSmoke;
                default: return Color.White;
            }
        }
        public string queryEdStatusString(BERResultForStatus ber)
        {
            BERResultForStatus berResult = ber;
            switch (berResult)
            {
                case BERResultForStatus.CLOCK_LOSS: return " - Clock Loss";
                case BERResultForStatus.SYNC_LOSS: return " - Sync Loss";
                case BERResultForStatus.ERROR_DETECTION: return " - Error";
                case BERResultForStatus.ERROR_FREE: return " - Error Free";
                case BERResultForStatus.UNKNOWN: return "";
                default: return "";
            }
        }
        public BERResultForStatus queryBerResult()
        {
            // When the SQASelectED parameter reads '0', no queries are sent and UNKNOWN is
            // returned.
            if (Models.GetParamEnum("Measure", "SQASelectED").ToString() == "0")
                return BERResultForStatus.UNKNOWN;

            string st_Clock_Loss = Query(":CALC:DATA:EAL? \"CURR:AINT:CLOS\"", ParamBase.ModType.ED, 30000);
            string st_Sync_Loss = Query(":CALC:DATA:EAL? \"CURR:AINT:PSL\"", ParamBase.ModType.ED, 30000);
            string st_Error = Query(":CALC:DATA:EAL? \"CURR:EC:TOTal\"", ParamBase.ModType.ED, 30000);
            
            // Checked in the order clock loss, sync loss, error count, so a clock loss hides the
            // others. Any error-count answer other than exactly '0', including an empty answer
            // from a missing module, counts as an error detection.
            if (st_Clock_Loss == "1")
                return BERResultForStatus.CLOCK_LOSS;
            else if (st_Sync_Loss == "1")
                return BERResultForStatus.SYNC_LOSS;
            else if (st_Error != "0")
                return BERResultForStatus.ERROR_DETECTION;
            else
                return BERResultForStatus.ERROR_FREE;
        }
    }
}
