/*
 * Idle state of the BER measurement, which starts a run when Start is called. It clears the
 * previous results, resets the progress bar and judgement to blanks, and sets the BerMonitor
 * config value to 1. It then marks the BER state as measuring, switches the current state to
 * STATE_BerMeas and arms the waiting timer. Every timer handler here is empty because this state
 * acts only on Start.
 */
using System.Windows.Forms;
using System.Drawing;

using Framework;
using Framework.Param;
using ElleVan;
using ElleVan.View;
using SeqPCIe.Controller;
using SeqPCIe.Model;

namespace SeqPCIe.Measure.BerMeas
{
    internal class StateIdle : StateSeqBase
    {
        public StateIdle() :
            base(Meas.State.STATE_Idle,
                 "Meas_BerMeas")
        {

        }

        public override void Start()
        {
            string scopeType = Models.GetParamEnum("Measure", "SQASelectED").ToString();
            // When the Measure model's SQASelectED value reads "0", the run is not started and
            // nothing changes, not even the old results.
            if (scopeType == "0")
            {
                return;
            }

            UpdateProgressBar(0);
            // パラメータ初期化
            Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits").SetDefault();
            Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc").SetDefault();
            Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer").SetDefault();
            // The judgement field shows "---" on white until StateMeasure writes Pass or Fail.
            UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", "---", Color.White);

            // BER使用の準備を追加------------------
            Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetText("1");
            // BER使用の準備を追加------------------

            Meas.SetBerMeasState(Meas.BState.STATE_Measure);
            // StateMeasure is the state built with STATE_BerMeas, and its WaitingTimer begins the
            // measurement; an interval of 1 starts it right away.
            Meas.SetCurrentState(Meas.State.STATE_BerMeas);
            // Timer1のタイマーイベントインターバルをセットしてスタートさせる
            Meas.StartWaitingTimer(1);
        }

        public override void Stop()
        {
        }

        public override void WaitingTimer()
        {
        }

        public override void SettlingTimer()
        {
        }

        public override void GaitingTimer()
        {
        }

        public override void FourthTimer()
        {
        }

        public override void FifthTimer()
        {
        }

    }
}
