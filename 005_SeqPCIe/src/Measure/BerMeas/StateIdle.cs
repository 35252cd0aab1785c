/*
 * Idle state of the BER measurement. When started with ED selected, it clears the progress bar,
 * moves both the BER sub-state and the current state to measure, and arms a 1 ms waiting timer.
 * Stop and every timer handler in this class do nothing.
 */
using Framework;
using Framework.Param;

namespace SeqPCIe.Measure.BerMeas
{
    /// <summary>
    /// ステート：Idleクラス
    /// </summary>
    class StateIdle : SeqPCIe.Measure.StateSeqBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StateIdle() : base(Framework.Meas.State.S_Idle, "Meas_BerMeas") { }

        /// <summary>
        /// 開始
        /// </summary>
        public override void Start()
        {
            // The enum's text form is compared, so only the exact string "0" ends Start early;
            // every other value goes on to begin the measurement.
            string berMeasSelect = Framework.Models.GetParamEnum("Measure", "SQASelectED").ToString();
            if (berMeasSelect == "0") // ED未選択
            {
                return;
            }

            // The progress bar is reset and both states are set before the 1 ms wait is armed.
            UpdateProgressBar(0);

            Meas.SetBerMeasState(Framework.Meas.BState.B_Measure);
            Meas.SetCurrentState(Framework.Meas.State.S_Measure);

            // Wait 1ms
            Meas.StartWaitingTimer(1);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            //何もしない
        }

        /// <summary>
        /// A::ウェイティングタイマ満了処理タイミング
        /// </summary>
        public override void WaitingTimer()
        {
        }

        /// <summary>
        /// B::セトリングタイマ満了処理タイミング
        /// </summary>
        public override void SettlingTimer()
        {
        }

        /// <summary>
        /// C::ゲーティングタイマ満了処理タイミング
        /// </summary>
        public override void GaitingTimer()
        {
        }

        /// <summary>
        /// D::4thタイマ満了処理タイミング
        /// </summary>
        public override void FourthTimer()
        {
        }

        /// <summary>
        /// E::5thタイマ満了処理タイミング
        /// </summary>
        public override void FifthTimer()
        {
        }
    }
}
