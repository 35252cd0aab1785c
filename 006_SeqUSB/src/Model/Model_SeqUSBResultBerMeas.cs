/*
 * Holds the BER measurement result parameters shown by the SeqUSB plug-in: a progress percentage,
 * a pass/fail judgement, and BER, error count, bit count and current BER for a main and a sub
 * channel, plus sync-checker and monitor-mode switches. When the SeqUSB operation bitrate changes,
 * the progress value and the result strings return to their placeholders. The judgement and the
 * result strings are left alone while the model is synchronising with the unit, so values read
 * back from the unit are not wiped. The judgement also colours itself from its own text, and the
 * sync switch drives the sync LED through the controller registered under "SeqUSBBerMeas".
 */
using System.Drawing;
using Framework;
using Framework.Param;
using SeqUSB.Controller;

namespace SeqUSB.Model
{
    class Model_SeqUSBResultBerMeas : ModelBase
    {
        /// <summary>
        /// Plain field set and read only through the accessor pair below; it is separate from the
        /// BERMonitorMode parameter added at the end, and the two are not linked in this class.
        /// </summary>
        private bool judgeBERMonitorMode;

        /// <summary>
        /// Accessors for the BER monitor mode judgement flag.
        /// </summary>
        public bool GetjudgeBERMonitorMode()
        {
            return this.judgeBERMonitorMode;
        }
        public void SetjudgeBERMonitorMode(bool bl)
        {
            this.judgeBERMonitorMode = bl;
        }

        public Model_SeqUSBResultBerMeas(string key)
            : base(true, SyncType.Off, key) {

            // Progress runs from 0 to 100 percent and drops back to 0 on any bitrate change; it
            // has no sync guard, so it resets even while the model synchronises with the unit.
            var progress = new ParamULong("ProgressBerMeasurement", 0, 100, 0, 1);
            progress.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    // PARAM IS UNIT OF PERCENT
                    ParamULong parBm = (ParamULong)pb;
                    parBm.SetValue(0);
                    return true;
                }
                return false;
            });
            Add(progress);

            // Starts at "---", the same text the bitrate handler restores, so the self handler
            // below paints it white.
            var judge = new ParamString("BerMeasurementJudge", "---");
            judge.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    // While the model is synchronising with the unit the handler returns false and
                    // leaves both the judgement text and its colour untouched.
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    ParamString parBm = (ParamString)pb;
                    parBm.SetBackgroundColor(Color.White);
                    parBm.SetText("---");
                    return true;
                }
                return false;
            });
            // Runs whenever the judgement text itself changes: text equal to the PASS enum name
            // turns the background light green, FAIL turns it red, and anything else, including
            // the "---" placeholder, turns it white.
            judge.SetSelfDependentParamChanged(delegate(ParamBase pb, string t) {
                // BackGroundColor is PARAM(ParamString) dependent
                if (pb.ToString() == StateBase.BERResultPassFail.PASS.ToString()) {
                    ((ParamString)pb).SetBackgroundColor(Color.LightGreen);
                } else if (pb.ToString() == StateBase.BERResultPassFail.FAIL.ToString()) {
                    ((ParamString)pb).SetBackgroundColor(Color.Red);
                } else {
                    ((ParamString)pb).SetBackgroundColor(Color.White);
                }
                return;
            });
            Add(judge);

            // Each main-channel result string starts as seven dashes and goes back to that same
            // placeholder on a bitrate change, behind the same sync guard as the judgement.
            var ber = new ParamString("BerMeasurementBer", "-------");
            ber.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(ber);

            var ec = new ParamString("BerMeasurementEc", "-------");
            ec.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(ec);

            var bits = new ParamString("BerMeasurementBits", "-------");
            bits.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(bits);

            var currentBer = new ParamString("CurrentBER", "-------");
            currentBer.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(currentBer);

            // The sub-channel results repeat the main-channel pattern exactly, so a change to the
            // reset rule has to be made in all eight result-string handlers.
            var subBer = new ParamString("SubBerMeasurementBer", "-------");
            subBer.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(subBer);

            var subEc = new ParamString("SubBerMeasurementEc", "-------");
            subEc.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(subEc);

            var subBits = new ParamString("SubBerMeasurementBits", "-------");
            subBits.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(subBits);

            var subCurrentBer = new ParamString("SubCurrentBER", "-------");
            subCurrentBer.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                if (m == "SeqUSB" && k == "UsbOperationBitrate") {
                    if (Models.IsSynchronizingModelWithUnit()) {
                        return false;
                    }
                    pb.SetText("-------");
                    return true;
                }
                return false;
            });
            Add(subCurrentBer);

            //---------------------------------------------
            //                      Sync
            //---------------------------------------------
            var slpb = new ParamEnum("SyncCheckerOnOff", 0);
            // Item values are the strings "0" and "1", which is what the handlers below receive as
            // t.
            slpb.AddItem("OFF", ((int)0).ToString());
            slpb.AddItem("ON", ((int)1).ToString());
            slpb.SetSelfDependentParamChanged(delegate(ParamBase pb, string t) {
                // The cast relies on the controller registered under "SeqUSBBerMeas" being a
                // Cont_SeqUSBResultBerMeas; any value other than "0" counts as ON.
                Cont_SeqUSBResultBerMeas contRes = (Cont_SeqUSBResultBerMeas)Conts.GetCont("SeqUSBBerMeas");
                if (t == "0") {
                    // OFF, SyncLED Set OFF
                    contRes.SetSyncCheckerColor(false);
                } else {
                    // ON, SyncLED Set ON
                    contRes.SetSyncCheckerColor(true);
                }
                return;
            });
            // default -> "0" : OFF
            slpb.SetDependentParamChanged(delegate(ParamBase pb, string m, string k, string t) {
                // Keyed on UsbOperationBitratePpg rather than UsbOperationBitrate and without the
                // sync guard: any change of that parameter forces the checker back to OFF.
                if (m == "SeqUSB" && k == "UsbOperationBitratePpg") {
                    pb.SetText("0");

                    return true;
                }
                return false;
            });
            Add(slpb);

            //---------------------------------------------
            //                   Monitor
            //---------------------------------------------
            var mpb = new ParamEnum("BERMonitorMode", 0);
            // Same OFF/ON items as the sync switch, but with no handlers in this model, so a
            // change here triggers nothing inside this class.
            mpb.AddItem("OFF", ((int)0).ToString());
            mpb.AddItem("ON", ((int)1).ToString());
            Add(mpb);

        }
    }
}
