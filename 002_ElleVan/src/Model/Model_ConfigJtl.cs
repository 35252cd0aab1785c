/*
 * Defines the jitter parameters of the ConfigJtl model, which are read back from the PPG, and
 * keeps a Param_FreqList of SJ frequency points with their amplitude limits and a jitter step. The
 * two range parameters hold comma-separated text, and their dependent handlers copy the first
 * field into the numeric max parameters. _UpdateSJRange does all the reading. It runs either when
 * SeqPCIe PpgOutputBitrateSel changes or when the UpdateSJRange transaction runs, and the
 * transaction also notifies the list's dependents afterwards.
 */
using System;
using System.Windows.Forms;

using Framework;
using Framework.ModuleElements;
using Framework.Param;
using Framework.Transaction;

using ElleVan.Model.Param;

namespace ElleVan.Model
{
    /// <summary>
    /// Global情報設定組み合わせクラス
    /// </summary>
    class Model_ConfigJtl : ModelBase
    {
        /// <summary>
        /// Passes false and SyncType.Off to the base; the values in this model are sent
        /// separately through SendScpiStringで, as the note below says.
        /// </summary>
        public Model_ConfigJtl(string key)
            : base(false, SyncType.Off, key)
        {
            //----------------------------------------------------
            // ModelJTL -> SendScpiStringで独自に送信する点に注意
            //----------------------------------------------------

            // SJ Frequency Rage - パラメータ定義
            var pramJitter_SjFrequencyRange = new ParamString("Jitter_SjFrequencyRange",
                "250000000,10");
            // Q_ONLY registers only a query form, so this value is read from the instrument and
            // never written; every parameter set up in this constructor uses the same type.
            pramJitter_SjFrequencyRange.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.PPG,
                ":SOURce:JITTer:SJ:FREQuency:RANGe");
            Add(pramJitter_SjFrequencyRange);

            // SJ Amplitude - パラメータ定義
            var pramJitter_SjAmplitudeRange = new ParamString("Jitter_SjAmplitudeRange",
                "2000,0");
            pramJitter_SjAmplitudeRange.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.PPG,
                ":SOURce:JITTer:SJ:AMPLitude:RANGe");
            Add(pramJitter_SjAmplitudeRange);

            // Jitter Pattern(Step Rate) - パラメータ定義
            var pramJitter_JitterPattern = new ParamEnum("Jitter_DpgSelectJitterStep",
                1);
            // The first argument is the item text that _UpdateSJRange switches on, so renaming an
            // item needs the matching case changed there; the second is the SCPI value.
            pramJitter_JitterPattern.AddItem("FULLrate", "FULL");
            pramJitter_JitterPattern.AddItem("HALFrate", "HALF");
            pramJitter_JitterPattern.AddItem("QUARterrate", "QUAR");
            pramJitter_JitterPattern.AddItem("EIGHthrate", "EIGH");
            pramJitter_JitterPattern.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.PPG,
                ":SOURce:OUTPut:DATA:JSTEp");
            Add(pramJitter_JitterPattern);

            // SJ Frequency 最大値
            var pramJitter_SjFrequencyMax = new ParamULong(
                "Jitter_SjFrequencyMax",
                250000000,
                250000000,
                10, 1);
            pramJitter_SjFrequencyMax.SetDependentParamChanged(
                (ParamBase pb, string model, string key, string text) =>
            {
                // Splits the range text and keeps the first field as the maximum, so the default
                // "250000000,10" gives a max of 250000000. Any other source returns false and the
                // change is not handled here.
                if ((model == "ConfigJtl") && (key == "Jitter_SjFrequencyRange"))
                {
                    string[] texts = text.Split(',');
                    pb.SetText(texts[0]);

                    return true;
                }
                return false;
            });
            Add(pramJitter_SjFrequencyMax);

            // SJ Amplitude 最大値
            var pramJitter_SjAmplitudeMax = new ParamDouble(
                "Jitter_SjAmplitudeMax",
                2000,
                2000, 0, 3,
                0.001);
            pramJitter_SjAmplitudeMax.SetDependentParamChanged(
                (ParamBase pb, string model, string key, string text) =>
            {
                // Same pattern for amplitude: the default "2000,0" gives a max of 2000.
                if ((model == "ConfigJtl") && (key == "Jitter_SjAmplitudeRange"))
                {
                    string[] texts = text.Split(',');
                    pb.SetText(texts[0]);

                    return true;
                }
                return false;
            });
            Add(pramJitter_SjAmplitudeMax);

            // SJ周波数範囲リスト
            var pramJtlSJRangeList = new Param_FreqList("JtlSJRangeList");
            pramJtlSJRangeList.SetDependentParamChanged(
                (ParamBase pb, string model, string key, string text) =>
            {
                // A change of the SeqPCIe bitrate selection re-queries every SJ limit into the
                // list, but unlike the transaction below it sends no UpdateSJRange notification.
                if ((model == "SeqPCIe") && (key == "PpgOutputBitrateSel"))
                {
                    Param_FreqList list = (Param_FreqList)pb;

                    // 再計算
                    this._UpdateSJRange(list);

                    return true;
                }
                return false;
            });

            // リストの作成
            // ダミー値の格納(タグ作成のみの目的)
            pramJtlSJRangeList.AddElementString("Dummy",
                true, "----",
                18);
            Add(pramJtlSJRangeList);

            // トランザクションの定義 -
            var transUpdateSJRange = new TransactionLogic(this, "UpdateSJRange");
            // After recomputing, this path calls CallDependentTextChange so that parameters
            // listening for UpdateSJRange see the refreshed list.
            transUpdateSJRange.Logic = delegate ()
            {
                // 読み込み値に加工が必要であるので独自読み込み
                Param_FreqList list = (Param_FreqList)GetParamList("JtlSJRangeList");
                this._UpdateSJRange(list);

                // リストの更新を通知
                list.CallDependentTextChange("UpdateSJRange");

                return;
            };
            AddTransaction(transUpdateSJRange);
        }

        /// <summary>
        /// SJ周波数リスト等の更新
        /// </summary>
        /// <param name="freqlist"></param>
        private void _UpdateSJRange(Param_FreqList freqlist)
        {
            // 再計算
            var paramrange = GetParamString("Jitter_SjFrequencyRange");
            var parammax = (ParamULong)GetParamNum("Jitter_SjFrequencyMax");

            // 再読み取り
            SendScpiQueryCommand("Jitter_SjFrequencyRange");
            // The max is not queried on its own; it is read after the range query and relies on
            // the Jitter_SjFrequencyMax handler to have copied the range's first field.
            freqlist.SetFreqMax((ulong)parammax.GetValue());

            // SJ Amplitude情報
            var ampParamRange = GetParamString("Jitter_SjAmplitudeRange");
            var ampParamMax = (ParamDouble)GetParamNum("Jitter_SjAmplitudeMax");

            // 再読み取り(V-Lowで取得)
            ampParamRange.SetScpiQueryCommandArg(freqlist.GetFreqVLow().ToString());
            SendScpiQueryCommand("Jitter_SjAmplitudeRange");
            freqlist.SetAmpVLow(ampParamMax.GetValue());

            // 再読み取り
            ampParamRange.SetScpiQueryCommandArg(freqlist.GetFreqLow().ToString());
            SendScpiQueryCommand("Jitter_SjAmplitudeRange");
            freqlist.SetAmpLow(ampParamMax.GetValue());

            // 再読み取り
            ampParamRange.SetScpiQueryCommandArg(freqlist.GetFreqMid().ToString());
            SendScpiQueryCommand("Jitter_SjAmplitudeRange");
            freqlist.SetAmpMid(ampParamMax.GetValue());

            // 再読み取り
            ampParamRange.SetScpiQueryCommandArg(freqlist.GetFreqMax().ToString());
            SendScpiQueryCommand("Jitter_SjAmplitudeRange");
            freqlist.SetAmpHigh(ampParamMax.GetValue());

            // Jitter Steps
            var stepParam = GetParamEnum("Jitter_DpgSelectJitterStep");
            SendScpiQueryCommand("Jitter_DpgSelectJitterStep");
            // Each item in order doubles the step: FULLrate 0.001, HALFrate 0.002, QUARterrate
            // 0.004, EIGHthrate 0.008. An unmatched item text keeps the 0.001 default.
            double stepval = 0.001;
            switch (stepParam.GetItemText())
            {
                case "FULLrate": stepval = 0.001; break;
                case "HALFrate": stepval = 0.002; break;
                case "QUARterrate": stepval = 0.004; break;
                case "EIGHthrate": stepval = 0.008; break;
                default: break;
            }
            freqlist.SetJitterStep(stepval);
        }
    }
}
