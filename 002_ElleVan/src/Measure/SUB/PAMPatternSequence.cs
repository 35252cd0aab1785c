/*
 * Loads a PAM pattern into the PPG and/or the ED, then waits until both modules report that
 * loading has finished. The caller sets the pattern name and the PPG and ED selections before
 * Start. OnStart arms the settling timer. SettlingTimer sends the setting commands that the
 * selections call for. GaitingTimer then polls the operation status of the PPG and then the ED,
 * and calls SetCompleted when both are idle. The waiting timer is never armed here, and its
 * handler throws.
 */
using Framework;
using Framework.Param;
using System;
using System.Threading;

namespace ElleVan.Measure.SUB
{
    /// <summary>
    /// PAM Pattern設定Subsequence.
    /// </summary>
    public class PAMPatternSequence : SubSequenceBase
    {
        #region //enum.
        /// <summary>
        /// PPG PAM定数宣言.
        /// </summary>
        public enum PPG_PAMType
        {
            /// <summary>
            /// NONE sends no PPG command; PAM4 sends the pattern-setting command to the PPG.
            /// </summary>
            NONE = 0,
            PAM4,
        }

        /// <summary>
        /// ED PAM定数宣言.
        /// </summary>
        public enum ED_PAMType
        {
            /// <summary>
            /// Each non-NONE value maps to an eye suffix in SettlingTimer: UPP, MIDD or LOW.
            /// </summary>
            NONE = 0,
            PAM4_UPPER,
            PAM4_MIDDLE,
            PAM4_LOWER,
        }
        #endregion

        #region //private

        /// <summary>
        /// PPG PAM タイプを取得、設定.
        /// </summary>
        private PPG_PAMType m_PPGPAMSelect;

        /// <summary>
        /// ED PAM タイプを取得、設定.
        /// </summary>
        private ED_PAMType m_EDPAMSelect;

        /// <summary>
        /// Pattern name.
        /// </summary>
        private string m_PAMPatternName;

        /// <summary>
        /// 現在load中のモジュール.
        /// </summary>
        private ParamBase.ModType m_CurrentLoadingModule;
        #endregion

        #region //public

        /// <summary>
        /// PPG PAM タイプを取得、設定.
        /// </summary>
        /// <returns></returns>
        public PPG_PAMType PPGPAMSelect
        {
            get
            {
                return m_PPGPAMSelect;
            }
            set
            {
                m_PPGPAMSelect = value;
            }
        }
        /// <summary>
        /// ED PAM タイプを取得、設定.
        /// </summary>
        /// <returns></returns>
        public ED_PAMType EDPAMSelect
        {
            get
            {
                return m_EDPAMSelect;
            }
            set
            {
                m_EDPAMSelect = value;
            }
        }

        /// <summary>
        /// Pattern name.
        /// </summary>
        /// <returns></returns>
        public string PAMPatternName
        {
            get
            {
                return m_PAMPatternName;
            }
            set
            {
                m_PAMPatternName = value;
            }
        }
        #endregion

        /// <summary>
        /// PAM Pattern設定Subsequence.
        /// Initialize instance.
        /// </summary>
        public PAMPatternSequence(StateBase parent)
            : base(parent)
        {
            m_PPGPAMSelect = PPG_PAMType.NONE;
            m_EDPAMSelect = ED_PAMType.NONE;
            m_PAMPatternName = string.Empty;
            // Stays NONE until SettlingTimer sets it to PPG, which starts the polling chain in
            // GaitingTimer.
            m_CurrentLoadingModule = ParamBase.ModType.NONE;
        }

        /// <summary>
        /// Start Operation.
        /// </summary>
        protected override void OnStart()
        {
            Meas.StartSettlingTimer(1);
        }

        /// <summary>
        /// Stop Operation.
        /// </summary>
        protected override void OnStop()
        {
            Meas.StopTimers();
        }

        /// <summary>
        /// Method for Waiting Timer.
        /// </summary>
        public override void WaitingTimer()
        {
            // No shown path in this sub-sequence starts the waiting timer, so reaching this
            // handler is an error.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Method for Settling Timer
        /// </summary>
        public override void SettlingTimer()
        {
            //PPGPAM設定コマンド送信
            switch (m_PPGPAMSelect)
            {
                case PPG_PAMType.PAM4:
                    // The pattern name is placed between double quotes exactly as given, with no
                    // escaping.
                    Send(":SOURce:PATTern:PAM:SETTing \"" + m_PAMPatternName + "\"", ParamBase.ModType.PPG);
                    break;

                default:
                    //No Operation.
                    break;
            }

            //ED PAM Name.
            string edPAM = string.Empty;
            switch (m_EDPAMSelect)
            {
                case ED_PAMType.PAM4_UPPER:
                    edPAM = "UPP";
                    break;
                case ED_PAMType.PAM4_MIDDLE:
                    edPAM = "MIDD";
                    break;
                case ED_PAMType.PAM4_LOWER:
                    edPAM = "LOW";
                    break;
                default:
                    //No Operation.
                    break;
            }

            //ED PAMのみ実施
            if (edPAM != string.Empty)
            {
                // Sent only when an eye was selected; for eye PAM4_MIDDLE the argument reads the
                // quoted pattern name, a comma, then MIDD.
                Send(":SENSe:PATTern:PAM:SETTing \"" + m_PAMPatternName + "\"," + edPAM, ParamBase.ModType.ED);
            }


            // Polling always starts with the PPG and then checks the ED, even when neither command
            // was sent.
            m_CurrentLoadingModule = ParamBase.ModType.PPG;
            Meas.StartGaitingTimer(1);
        }

        /// <summary>
        /// Method for Gaiting Timer
        /// </summary>
        public override void GaitingTimer()
        {
            //設定したモジュールのPattern Loading完了の確認
            if (GetPatternLoadingState(m_CurrentLoadingModule) == true)
            {
                //Load完了していない場合は、次のClkを実施
                Meas.StartGaitingTimer(400);
                // While the module reports loading, it is polled again after 400; after a module
                // finishes, the next check is armed with 1.
                return;
            }

            //Load完了した場合は、次のモジュールを確認
            switch (m_CurrentLoadingModule)
            {
                case ParamBase.ModType.PPG:
                    //ED Pattern Loading 完了の確認
                    m_CurrentLoadingModule = ParamBase.ModType.ED;
                    break;

                case ParamBase.ModType.ED:
                    //処理終了
                    m_CurrentLoadingModule = ParamBase.ModType.NONE;
                    break;

                default:
                    //No Operation.
                    break;
            }

            // The order runs PPG, then ED, then NONE. Reaching NONE means both modules have
            // finished, so the sub-sequence completes.
            if (m_CurrentLoadingModule != ParamBase.ModType.NONE)
            {
                //次のモジュールの、Pattern Loading完了の確認
                Meas.StartGaitingTimer(1);
            }
            else
            {
                SetCompleted();
            }
        }

        /// <summary>
        /// 指定モジュールのPattern loading中の確認
        /// </summary>
        /// <param name="modType"></param>
        /// <returns></returns>
        private bool GetPatternLoadingState(ParamBase.ModType modType)
        {
            string response = Query(":STATus:OPERation:CONDition?", modType, 30000);
            int statusValue;
            // Bit value 2048 marks loading in progress: a reply of "2056" (2048 + 8) returns true,
            // and "8" returns false. A reply that is empty or not an integer also returns false,
            // which counts as finished.
            if ((int.TryParse(response, out statusValue) == true) && ((statusValue & 2048) == 2048))
            {
                return true;
            }
            return false;
        }
    }
}
