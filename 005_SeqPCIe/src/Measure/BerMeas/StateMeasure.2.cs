/*
 * Measuring state of the BER run, driven by a chain of five timers. WaitingTimer locks the BER
 * parameters, waits while a pattern is loading, configures the error alarm period and stops the
 * ED. SettlingTimer then starts the ED, and GaitingTimer hands off to FourthTimer, which queries
 * the bit count, error count and BER and refreshes the view. FifthTimer updates the progress bar,
 * then either finishes or loops back through GaitingTimer while the alarm state query returns "1".
 * Stop and _FinishBerMeasurement both stop the ED, unlock the parameters, stop the timers and
 * return the BER and current states to idle.
 */
using System;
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
    internal class StateMeasure : StateSeqBase
    {
        /// <summary>
        /// Bit count treated as 100 percent on the progress bar: for example, 5e11 bits gives (5e11
        /// / 1e12) * 100 = 50.
        /// </summary>
        private const double m_CountE12 = 1e+12;
        
        public StateMeasure() :
            base(Meas.State.STATE_BerMeas,
                 "Meas_BerMeas")
        {

        }

        public override void Start()
        {
        }

        /// <summary>
        /// Abort path: unlike _FinishBerMeasurement, it resets the judgement to "---" and the
        /// progress bar to 0 instead of writing Pass or Fail.
        /// </summary>
        public override void Stop()
        {
            // ED測定 STOP
            EdMeasStop();

            // Berパラメータ変更状態にする
            SetEnableDisableForBerMeasParameter(true);

            UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", "---", Color.White);

            // プログレスバー初期化
            UpdateProgressBar(0);

            Meas.StopTimers();
            Meas.SetBerMeasState(Meas.BState.STATE_Idle);
            Meas.SetCurrentState(Meas.State.STATE_Idle);
            Abort();
        }

        public override void WaitingTimer()
        {
            // Berパラメータ変更不可状態にする
            SetEnableDisableForBerMeasParameter(false);

            // While a PG/ED pattern is loading, the handler re-arms itself with an interval of 400
            // and does nothing else, so the alarm setup below waits until loading ends.
            if (GetPatternLoadingState() == true)
            {
                // PG/ED IO load中のタイマ制御
                Meas.StartWaitingTimer(400);
                return;
            }

            // スコープ パラメータ初期化
            Send(":SENS:MEAS:EAL:MODE SING", ParamBase.ModType.Polling);
            Send(":SENS:MEAS:EAL:UNIT TIME", ParamBase.ModType.Polling);
            // The period is the SCPI argument of the selected BerMeasTime enum, sent after single
            // mode and the time unit are set.
            Send(":SENS:MEAS:EAL:PER " + Models.GetParamEnum("SeqPCIe", "BerMeasTime").GetScpiArg(), ParamBase.ModType.Polling);

            // ED測定 STOP
            EdMeasStop();
            // The ED is stopped before the settling interval of 200, so the start in SettlingTimer
            // begins from a stopped ED.
            Meas.StartSettlingTimer(200);
        }

        public override void SettlingTimer()
        {
            // ED測定 START
            EdMeasStart();

            // An interval of 1000 separates starting the ED from the first result query.
            Meas.StartGaitingTimer(1000);
        }

        public override void GaitingTimer()
        {
            Meas.StartFourthTimer(1);
        }

        public override void FourthTimer()
        {
            // N$ EAR? 
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBits", 30000);

            // N$ ECor? 
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementEc", 30000);

            // BER結果
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBer", 30000);

            Conts.GetCont("SeqPCIeBerMeas").UpdateView();

            // FifthTimer reads the values these queries stored, after an interval of 1000.
            Meas.StartFifthTimer(1000);
        }

        public override void FifthTimer()
        {
            string count = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc").ToString();
            string bits = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits").ToString();           

            // プログレスバー更新
            UpdateProgressBar((int)((ConvertResponseFormat(bits) / m_CountE12) * 100));

            // An error count above 1 ends the run at once with Fail. So does a count that does not
            // parse as int, such as "-------".
            if (!_JudgeResult())
            {
                _FinishBerMeasurement();
                return;
            }

            // While the alarm state reads "1", polling repeats through GaitingTimer and
            // FourthTimer; any other reply finishes and judges the run.
            if (Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.Polling, 30000) == "1")
            {
                Meas.StartGaitingTimer(1);
            }
            else
            {
                _FinishBerMeasurement();
            }
        }

        private void _FinishBerMeasurement()
        {
            // The judgement uses the error count already stored, which is read before the re-query
            // below.
            if (_JudgeResult() == false)
            {
                UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.Fail.ToString(), Color.Red);
            }
            else
            {
                UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", BERResultPassFail.Pass.ToString(), Color.LightGreen);
            }

            // BER測定完了時、値を再取得
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBer", 30000);
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementEc", 30000);
            Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBits", 30000);
            ParamString paramBerBits = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits");
            // Rewrites this one text form to 1.0000E12, which is the same number, so the field
            // shows a normalized mantissa.
            if (paramBerBits.ToString() == "10.0000E11")
            {
                paramBerBits.SetText("1.0000E12");
            }

            // プログレスバー最大値更新
            UpdateProgressBar(100);

            // Berパラメータ変更状態にする
            SetEnableDisableForBerMeasParameter(true);

            // ED測定 STOP
            EdMeasStop();

            Meas.StopTimers();
            Meas.SetBerMeasState(Meas.BState.STATE_Idle);
            Meas.SetCurrentState(Meas.State.STATE_Idle);
            Abort();
        }

        /// <summary>
        /// Returns true only when the error count text parses as int and the value is at most 1;
        /// for example, "0" and "1" give true, "2" gives false, and text that throws
        /// FormatException gives false.
        /// </summary>
        private bool _JudgeResult()
        {
            string count = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc").ToString();

            // カウント値が入っていない場合（まだ入ってこない時）
            try
            {
                int.Parse(count);
            }
            catch (FormatException)
            {
                return false;
            }

            if (long.Parse(count) <= 1) return true;

            return false;
        }

        /// <summary>
        /// 変数のフォーマットチェック数値変換
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        private double ConvertResponseFormat(string form)
        {
            // Text that double.Parse accepts is returned as parsed, and "-------" gives 0. Any
            // other text is split into its first six characters and everything from the eighth
            // character on, skipping the seventh; the result is the first part raised to the power
            // of the second.
            try
            {
                double.Parse(form);
            }
            catch (FormatException)
            {
                if (form == "-------")
                    return 0;

                // フォーマット整形
                string num1 = form.Substring(0, 6);
                string num2 = form.Substring(7);

                return Math.Pow(double.Parse(num1), double.Parse(num2));
            }

            return double.Parse(form);
        }

        private void SetEnableDisableForBerMeasParameter(bool enable)
        {
            // While the link is up, only the four test pattern parameters are toggled. Otherwise
            // SetEnable or SetDisable toggles the whole sequence screen and all six edit models.
            if (Meas.GetLinkState() == Meas.LState.STATE_Link)
            {
                SetEnableDisableForPCIeSequencePattern(enable);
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
    }
}
