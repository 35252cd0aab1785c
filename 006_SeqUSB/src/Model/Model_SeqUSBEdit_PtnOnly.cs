/*
 * Adds two parameters for the pattern-only edit section to the shared SeqUSB edit model: a
 * reset-detect burst time kept in microseconds and a sequence end address. Both take their values
 * from other SeqUSB parameters through dependency handlers rather than from direct edits. Each
 * builds its own SCPI set argument from its current value, and the reset time also draws on the
 * sequence count and the bitrate selection.
 */
using Framework;
using Framework.ModuleElements;
using Framework.Param;

namespace SeqUSB.Model
{
    class Model_SeqUSBEdit_PtnOnly : Model_SeqUSBEdit
    {
        public Model_SeqUSBEdit_PtnOnly(string key) : base(key) {

            //--------------------------------------------- Reset detect
            var bgdrst = new ParamULong("UsbOutputDetectReset", WARM_RESET_BURST_TIME_DEF, WARM_RESET_BURST_TIME_MAX, WARM_RESET_BURST_TIME_MIN, 1000);
            bgdrst.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Builds the argument as the sequence count minus one, the reset-detect code, the
            // bitrate item index and the value as five upper-case hex digits; for example a count
            // of 3, index 0 and a value of 1000 give 2, the code, 0 and #H003E8.
            bgdrst.SetScpiSetCommandArgFormat(x => { return (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() - 1).ToString() + "," + DETECT_RESET + "," + Models.GetParamEnum("SeqUSB", "UsbOperationBitrate").GetItemIndex().ToString() + ",#H" + ((int)x).ToString("X5"); });
            bgdrst.SetEnable(false);
            // The parameter is disabled and this condition always returns false, so its own set
            // command is never allowed to go out; it only mirrors the burst setting.
            bgdrst.SetScpiSetCommandCondition(delegate(ParamBase pb, ModuleElement moduleElement) {
                // NO SET REMOTE COMMAND
                return false;
            });
            bgdrst.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbLfpsWarmResetBurst_ms") {
                    // PARAM IS UNIT OF usec
                    ParamULong parBgrt = (ParamULong)pb;
                    double curVal = parBgrt.GetValue();
                    double newVal = int.Parse(t) * 1000;

                    // The burst setting arrives as millisecond text and is stored in microseconds,
                    // so "3" becomes 3000; ulong.Parse throws on text that is not a non-negative
                    // integer.
                    parBgrt.SetValue(ulong.Parse(t) * 1000);
                    return true;
                }
                return false;
            });
            Add(bgdrst);

            //--------------------------------------------- end address

            var eAdd = new ParamULong("UsbOutputSeqEndAddress", 28, 508, 0, 1);
            eAdd.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // Three hex digits cover the whole 0 to 508 range, for example 28 gives #H01C and 508
            // gives #H1FC.
            eAdd.SetScpiSetCommandArgFormat(x => { return "#H" + ((int)x).ToString("X3"); });
            eAdd.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    ParamULong parEad = (ParamULong)pb;
                    // Bitrate index "0" selects end address 28 and every other index selects 48;
                    // returning true marks the change as handled only for this key.
                    if (t == "0") {
                        parEad.SetValue(28);
                    } else {
                        parEad.SetValue(48);
                    }
                    return true;
                }
                return false;
            });
            Add(eAdd);

        }
    }
}
