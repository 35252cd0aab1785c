/*
 * Builds the parameter model for the SeqUSB screen. The constructor registers every setting with
 * the SCPI set command it sends to the PPG module, optional conditions that decide when that
 * command may go out, and handlers that recompute a parameter when another one changes. Derived
 * LFPS values form chains, so a new period, duty or count flows into the one/zero periods and the
 * microsecond fields. The bitrate selections stay aligned through their own chain. The public
 * methods start and stop pattern transmission around one shared flag, inject errors, and re-apply
 * the PPG bitrate after a unit sync.
 */
using Framework;
using Framework.Param;
using Framework.ModuleElements;

using ElleVan;
using System;

namespace SeqUSB.Model
{
    /// <summary>
    /// Holds each setting as a framework parameter looked up by name. The dependency handlers and
    /// ErrorAddition find this model's own parameters under the module name "SeqUSB", so the key
    /// given to the constructor is expected to be that name for those lookups to resolve.
    /// </summary>
    class Model_SeqUSB : ModelBase
    {
        #region #--- for Transmit ModelState ---



        /// <summary>
        /// Set to true at the end of TransmitTestPattern and back to false by StopTransmit.
        /// GetTransmitTestState returns it, and nothing else in this class writes it.
        /// </summary>
        private bool _Transmitting = false;



        #endregion

        /// <summary>
        /// Registers every parameter in one pass, then calls StoreEnableParams last. That call
        /// therefore runs after every Add and after every SetEnable(false) call made below.
        /// </summary>
        public Model_SeqUSB(string key) : base(true, SyncType.On, key)
        {
            #region #--- for SeqUSB Parameters ---

            #region #--- Equipment --- 機種情報系関係

            //------------------------------------------------------------------------------
            // Setting Bitrate Option(有効・無効)
            //------------------------------------------------------------------------------
            var UsbBitrateStandard = new ParamEnum("UsbBitrateStandard", 0);
            UsbBitrateStandard.AddItem("Variable", "'Variable'");
            UsbBitrateStandard.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":OUTP:DATA:STAN");
            //規格ビットレートOptionの有効・無効設定
            UsbBitrateStandard.SetScpiSetCommandCondition(delegate(ParamBase pb, ModuleElement moduleElement) {
                //等比ビットレートが選択されている場合enable
                bool retVal = (Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "2" 
                    || Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "3");
                // The command goes out only when the Measure model's Ppg_CombinationCondition is
                // "2" or "3". UsbOperationBitratePpg uses the same test, and
                // UsbPpgOutputBitrateSel uses the opposite values "0" and "1".
                return retVal;
            });

            Add(UsbBitrateStandard);

            //------------------------------------------------------------------------------
            // Setting PCIe/USB(有効・無効)
            //------------------------------------------------------------------------------
            var UsbSelectPciUsb = new ParamEnum("UsbSelectPciUsb", 1);
            // The two items carry "0" and "1" as their strings, and the constructor value 1 is the
            // same kind of starting value passed to the other enum parameters here.
            UsbSelectPciUsb.AddItem("PCIe", "0");
            UsbSelectPciUsb.AddItem("USB", "1");
            UsbSelectPciUsb.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SYST:SEL:COMP");

            Add(UsbSelectPciUsb);

            //------------------------------------------------------------------------------
            // Setting Bitrate(PPG出力) (enum)
            //------------------------------------------------------------------------------
            var UsbOperationBitratePpg = new ParamEnum("UsbOperationBitratePpg", (int)0);
            // The item strings are "5.0" and "10.0". The message handler below parses its text
            // with Int32.Parse and switches on 0 and 1, so it works with the selected position and
            // not with these strings. A non-numeric text would make Int32.Parse throw a
            // FormatException.
            UsbOperationBitratePpg.AddItem("Gen1(5.0 GT/s)", "5.0");
            UsbOperationBitratePpg.AddItem("Gen2(10.0 GT/s)", "10.0");
            UsbOperationBitratePpg.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":OUTP:DATA:BITR");
            // Sync is turned off for this parameter. SyncWithUnit re-applies its text by hand
            // after the base sync, so the chain through UsbPpgOutputBitrateSel and
            // UsbOperationBitrate runs again.
            UsbOperationBitratePpg.SetSyncEnabled(false);
            UsbOperationBitratePpg.SetScpiSetCommandCondition(delegate(ParamBase pb, ModuleElement moduleElement) {
                //等比ビットレート選択時設定可能
                bool retVal = (Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString () == "2"
                    || Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "3");
                // The same "2" or "3" test as UsbBitrateStandard. For "0" and "1" the bitrate is
                // not sent by this command, and the message handler below covers those cases
                // instead.
                return retVal;
            });

            //エラーメッセージを返す（表示）
            UsbOperationBitratePpg.SetMessage(delegate(string txt)
            {
                //画面初期化中はメッセージを表示しない
                if (Models.IsInitializing()) return null;

                //２つパラメータが連動している場合、２つ分のメッセージが表示されないよう、２つのパラメータの内
                //下位側のパラメータ(USB は UsbOperationBitratePpg)でのみメッセージを表示させるようにする
                if (Models.GetDisableDependency()) return null;

                //テキストを数値に変換
                Int32 txtnum = Int32.Parse(txt);


                //条件によりメッセージを設定する
                string cond = Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
                // cond decides whether any text is built and which connector line ends it. range
                // decides which pair of clock frequencies the selected position maps to.
                string range = Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();

                // A message is built only for combination conditions "0" and "1", which are
                // exactly the cases where this parameter's own set command is held back. The user
                // gets step-by-step text for inputting the clock. Every other condition falls
                // through to the null return, so no message is shown.
                if (cond == "0" || cond == "1") //等比（PCIe /SAS-1 / SAS-2)
                {
                    string message = "Set clock as follows when changing specification:\n1. Input ";
                    string range2 = "";
                    string range3 = "";
                    string message2 = "2. Click [OK] button in this dialog after inputting clock.\n";
                    string message3 = "If [OK] button in this dialog clicked before inputting clock, repeat steps 1 and 2 over.\n";

                    // Worked case: range "0" with position 1 gives "5.0 GHz clock ", and any other
                    // range with position 1 gives "10.0 GHz clock ". A position other than 0 or 1
                    // leaves range2 empty, so step 1 reads "Input to ..." with no frequency.
                    if (range == "0")   //等比 × High Range：2.5G(PCIe Gen2) or 5G(PCIe Gen3）
                    {
                        switch (txtnum)
                        {
                            case 0:         //2.5G
                                range2 = "2.5 GHz clock ";
                                break;

                            case 1:         //5G
                                range2 = "5.0 GHz clock ";
                                break;

                            default:
                                break;
                        }
                    }
                    else                //等比 × low Range：5G or 10G
                    {
                        switch (txtnum)
                        {
                            case 0:         //5G
                                range2 = "5.0 GHz clock ";
                                break;

                            case 1:         //10G
                                range2 = "10.0 GHz clock ";
                                break;

                            default:
                                break;
                        }
                    }

                    // Condition "0" gets the first connector line and "1" gets the other. Each
                    // piece ends in a newline, so the joined text shows step 1, step 2 and the
                    // retry note on separate lines.
                    if (cond == "0") { range3 = "to MU183020A Ext Clock Input Connector.\n"; }
                    else { range3 = "to MU181500B Ext Clock Input Connector.\n"; }

                    // The order is the opening of step 1, the clock, the connector, step 2, then
                    // the note about repeating both steps.
                    return message + range2 + range3 + message2 + message3;
                }

                return null;
            });


            Add(UsbOperationBitratePpg);





            //------------------------------------------------------------------------------
            // Setting Bitrate (enum)
            //------------------------------------------------------------------------------
            var UsbOperationBitrate = new ParamEnum("UsbOperationBitrate", (int)0);
            // REV1 and REV2 sit at the same two positions as Gen1 and Gen2 in
            // UsbOperationBitratePpg. The handler below relies on this when it copies that
            // parameter's text here unchanged.
            UsbOperationBitrate.AddItem("Gen1(5.0 GT/s)", "REV1");
            UsbOperationBitrate.AddItem("Gen2(10.0 GT/s)", "REV2");
            UsbOperationBitrate.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:TARG:DRAT");
            UsbOperationBitrate.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Reacts to UsbPpgOutputBitrateSel, whose own handler reacts to
                // UsbOperationBitratePpg. The copy therefore happens one step further down that
                // chain. The incoming text t is ignored, and the value always comes from
                // UsbOperationBitratePpg's current text.
                if (m == "SeqUSB" && k == "UsbPpgOutputBitrateSel")
                {
                    ParamEnum ppg = GetParamEnum("UsbOperationBitratePpg");
                    pb.SetText(ppg.ToString());
                    return true;
                }

                // Changes from any other parameter are reported as not handled, and this value
                // stays as it is.
                return false;
            });

            Add(UsbOperationBitrate);

            //------------------------------------------------------------------------------
            // Setting Bitrate(PPG出力) (enum)
            //------------------------------------------------------------------------------
            var UsbPpgOutputBitrateSel = new ParamEnum("UsbPpgOutputBitrateSel", (int)0);
            // Nine output bitrate choices. The dependency handler below only ever sets the texts
            // "0", "4" and "6".
            UsbPpgOutputBitrateSel.AddItem("LOW", "LOW");
            UsbPpgOutputBitrateSel.AddItem("MIDD", "MIDD");
            UsbPpgOutputBitrateSel.AddItem("MIDD1", "MIDD1");
            UsbPpgOutputBitrateSel.AddItem("MIDD2", "MIDD2");
            UsbPpgOutputBitrateSel.AddItem("HALF", "HALF");
            UsbPpgOutputBitrateSel.AddItem("HALF1", "HALF1");
            UsbPpgOutputBitrateSel.AddItem("HALF2", "HALF2");
            UsbPpgOutputBitrateSel.AddItem("HIGH", "HIGH");
            UsbPpgOutputBitrateSel.AddItem("HIGH1", "HIGH1");
            // The only parameter in this model given a SCPI wait, with the value 1000.
            UsbPpgOutputBitrateSel.SetScpiWait(1000);
            UsbPpgOutputBitrateSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":SYST:OUTP:BITR");
            UsbPpgOutputBitrateSel.SetSyncEnabled(false);
            UsbPpgOutputBitrateSel.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                //等比ビットレート選択 かつ Jitter測定のみでの設定可能
                bool retVal = ((Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "0"
                    || Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "1")
                    && Models.GetParamEnum("Measure", "SQASelectJitter").ToString() == "1");
                // Both parts must hold: the combination condition is "0" or "1", and the Measure
                // model's SQASelectJitter is "1". With any other combination the command is held
                // back even though the value may still change.
                return retVal;
            });

            //UsbOperationBitratePpgの変更に連動させる
            UsbPpgOutputBitrateSel.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                if (m == "SeqUSB" && k == "UsbOperationBitratePpg")
                {
                    // The new bitrate text t is not read. The result comes only from the Measure
                    // settings: with clock range "0", condition "0" sets "4" and condition "1"
                    // sets "6"; with range "1" it sets "0". Read as item positions, these are
                    // HALF, HALF2 and LOW.
                    string cond = Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
                    string range = Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();

                    if (range == "0")   //等比 × High Range：2.5G(PCIe Gen2) or 5G(PCIe Gen3）
                    {
                        if (cond == "0") { pb.SetText("4"); return true; }
                        if (cond == "1") { pb.SetText("6"); return true; }
                    }
                    else                //等比 × low Range：5G or 10G
                    {
                        if (range == "1") { pb.SetText("0"); return true; }
                    }

                    // Any other combination leaves the value unchanged but still returns true.
                    // That covers range "0" with condition "2" or "3", and any range other than
                    // "0" or "1".
                    return true;
                }

                return false;
            });



            Add(UsbPpgOutputBitrateSel);




            //------------------------------------------------------------------------------
            // Setting Looppack Repeater (enum)
            //------------------------------------------------------------------------------
            var UsbLoopbackRepeater = new ParamEnum("UsbLoopbackRepeater", (int)0);
            UsbLoopbackRepeater.AddItem("De-asserted", "0");
            UsbLoopbackRepeater.AddItem("Asserted", "1");
            // The item strings "0" and "1" go to the repeater loopback command as they are.
            UsbLoopbackRepeater.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:LPBK:REP");

            Add(UsbLoopbackRepeater);

            //------------------------------------------------------------------------------
            // Setting Looppack Through (enum)
            //------------------------------------------------------------------------------
            var UsbLoopbackThrough = new ParamEnum("UsbLoopbackThrough", (int)0);
            // Unlike the neighbouring 0/1 pairs, these items carry the words CONF and REC. The
            // parameter starts disabled.
            UsbLoopbackThrough.AddItem("Asserted", "CONF");
            UsbLoopbackThrough.AddItem("De-asserted", "REC");
            UsbLoopbackThrough.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:STAT:LPBK:THRU");
            UsbLoopbackThrough.SetEnable(false);

            Add(UsbLoopbackThrough);

            //------------------------------------------------------------------------------
            // Setting DISABLE SCRAMBLING (enum)
            //------------------------------------------------------------------------------
            var UsbDisableScrambling = new ParamEnum("UsbDisableScrambling", (int)0);
            UsbDisableScrambling.AddItem("De-asserted", "0");
            UsbDisableScrambling.AddItem("Asserted", "1");
            // De-asserted and Asserted carry "0" and "1" for the scrambling command.
            UsbDisableScrambling.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SCR:GEN1_2");

            Add(UsbDisableScrambling);

            //------------------------------------------------------------------------------
            // Setting Compliance Pattern (enum)
            //------------------------------------------------------------------------------
            var UsbCompliancePtnSel8b10b = new ParamEnum("UsbCompliancePtnSel8b10b", (int)0);
            // Seven patterns with item strings "0" to "6". CP5 and CP6 share the K28.7 label, so
            // only their position and item string tell them apart.
            UsbCompliancePtnSel8b10b.AddItem("CP0 D0.0", "0");
            UsbCompliancePtnSel8b10b.AddItem("CP1 D10.2", "1");
            UsbCompliancePtnSel8b10b.AddItem("CP2 D24.3", "2");
            UsbCompliancePtnSel8b10b.AddItem("CP3 K28.5", "3");
            UsbCompliancePtnSel8b10b.AddItem("CP4 LFPS", "4");
            UsbCompliancePtnSel8b10b.AddItem("CP5 K28.7", "5");
            UsbCompliancePtnSel8b10b.AddItem("CP6 K28.7", "6");
            UsbCompliancePtnSel8b10b.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:CPS");

            Add(UsbCompliancePtnSel8b10b);

            //// Setting Compliance Pattern (enum)
            //------------------------------------------------------------------------------
            var UsbCompliancePtnSel128b132b = new ParamEnum("UsbCompliancePtnSel128b132b", (int)0);
            // A single item, and no set-command format is attached to this parameter in this
            // constructor, unlike the selector above.
            UsbCompliancePtnSel128b132b.AddItem("CP9", "0");

            Add(UsbCompliancePtnSel128b132b);

            //------------------------------------------------------------------------------
            // Setting LFPS PERIOD (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPeriod = new ParamULong("UsbLfpsPeriod", 20, 100, 20, 20);
            UsbLfpsPeriod.SetEnable(false);

            Add(UsbLfpsPeriod);

            //------------------------------------------------------------------------------
            // Setting LFPS DUTY (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsDuty = new ParamULong("UsbLfpsDuty", 50, 60, 40, 5);
            UsbLfpsDuty.SetEnable(false);

            Add(UsbLfpsDuty);

            //------------------------------------------------------------------------------
            // Setting LFPS ONE Period (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsOnePeriod = new ParamULong("UsbLfpsOnePeriod", 10, 71, 8, 1);
            UsbLfpsOnePeriod.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LFPS:TPER:LOG1");
            // Sends the value minus 8. A one-period of 10 goes out as "2", and 71 goes out as
            // "63".
            UsbLfpsOnePeriod.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 8).ToString(); });
            UsbLfpsOnePeriod.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                ParamULong p = pb as ParamULong;
                // Integer arithmetic that truncates. Period 20 with duty 50 gives 10. Period 20
                // with duty 45 gives 900 / 100 = 9. Period 100 with duty 45 gives 45.
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsDuty") as ParamULong;
                    // Here t is the new period text, and the duty comes from the stored
                    // UsbLfpsDuty value.
                    p.SetText(((int.Parse(t) * (int)p2.GetValue()) / 100).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsDuty")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    // The same formula when the duty changes. Here t is the new duty, and the
                    // period is read from the stored UsbLfpsPeriod.
                    p.SetText((((int)p2.GetValue() * int.Parse(t)) / 100).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsOnePeriod.SetEnable(false);
            Add(UsbLfpsOnePeriod);

            //------------------------------------------------------------------------------
            // Setting LFPS ZERO Period (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsZeroPeriod = new ParamULong("UsbLfpsZeroPeriod", 10, 71, 8, 1);
            UsbLfpsZeroPeriod.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LFPS:TPER:LOG0");
            // The same minus-8 mapping as the one-period, so 10 is sent as "2".
            UsbLfpsZeroPeriod.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 8).ToString(); });
            UsbLfpsZeroPeriod.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                ParamULong p = pb as ParamULong;
                // Follows only UsbLfpsOnePeriod, so a period or duty change reaches it only
                // through the one-period update. It computes period minus one-period: 20 - 10 =
                // 10, or 20 - 9 = 11 when the one-period was truncated to 9.
                if (m == "SeqUSB" && k == "UsbLfpsOnePeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((int)p2.GetValue() - int.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsZeroPeriod.SetEnable(false);
            Add(UsbLfpsZeroPeriod);

            //------------------------------------------------------------------------------
            // Setting LFPS POLLING BURST (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPollingBurst = new ParamULong("UsbLfpsPollingBurst", 50, 128, 1, 1);
            UsbLfpsPollingBurst.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:POLF:TBUR");
            // Sent as the count minus 1, so 50 goes out as "49".
            UsbLfpsPollingBurst.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });
            UsbLfpsPollingBurst.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Returns true for a UsbLfpsPeriod change without setting any new value, so the
                // burst count stays as it is.
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    return true;
                }

                return false;
            });

            UsbLfpsPollingBurst.SetEnable(false);
            Add(UsbLfpsPollingBurst);

            //------------------------------------------------------------------------------
            // Setting LFPS POLLING BURST us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPollingBurst_us = new ParamDouble("UsbLfpsPollingBurst_us", 1, 1024, 0, 3, 0.001);
            UsbLfpsPollingBurst_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                ParamDouble p = pb as ParamDouble;
                // Burst time is period times 0.001 times the burst count. Period 20 with count 50
                // gives 1.0, the value this parameter is constructed with. Only a count change
                // triggers it, not a period change.
                if (m == "SeqUSB" && k == "UsbLfpsPollingBurst")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * 0.001 * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsPollingBurst_us.SetEnable(false);
            Add(UsbLfpsPollingBurst_us);

            //------------------------------------------------------------------------------
            // Setting LFPS POLLING REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPollingRepeat = new ParamULong("UsbLfpsPollingRepeat", 10, 32, 1, 1);
            UsbLfpsPollingRepeat.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:POLF:TREP");
            // Sent as the count minus 1, so the constructed 10 goes out as "9".
            UsbLfpsPollingRepeat.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsPollingRepeat.SetEnable(false);
            Add(UsbLfpsPollingRepeat);

            //------------------------------------------------------------------------------
            // Setting LFPS POLLING REPEAT us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPollingRepeat_us = new ParamDouble("UsbLfpsPollingRepeat_us", 10, 1024, 0, 3, 0.001);
            UsbLfpsPollingRepeat_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Repeat time is burst time times the repeat count, recomputed from whichever of
                // the two changed. 1.0 times 10 gives 10, matching the constructed value.
                if (m == "SeqUSB" && k == "UsbLfpsPollingRepeat")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPollingBurst_us") as ParamDouble;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }
                // For a burst-time change, t is the new burst time and the count comes from the
                // stored UsbLfpsPollingRepeat.
                if (m == "SeqUSB" && k == "UsbLfpsPollingBurst_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPollingRepeat") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsPollingRepeat_us.SetEnable(false);
            Add(UsbLfpsPollingRepeat_us);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD LOGIC One REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScdLogicOne = new ParamULong("UsbLfpsScdLogicOne", 12, 32, 1, 1);
            UsbLfpsScdLogicOne.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:POLF:SCD1:TREP");
            // Count minus 1, so 12 is sent as "11".
            UsbLfpsScdLogicOne.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsScdLogicOne.SetEnable(false);
            Add(UsbLfpsScdLogicOne);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD LOGIC ZERO REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScdLogicZero = new ParamULong("UsbLfpsScdLogicZero", 7, 32, 1, 1);
            UsbLfpsScdLogicZero.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:POLF:SCD0:TREP");
            // Count minus 1, so 7 is sent as "6".
            UsbLfpsScdLogicZero.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsScdLogicZero.SetEnable(false);
            Add(UsbLfpsScdLogicZero);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD ONE REPEAT us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScdLogicOne_us = new ParamDouble("UsbLfpsScdLogicOne_us", 12, 1024, 0, 3, 0.001);
            UsbLfpsScdLogicOne_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // One-time is the polling burst time times the UsbLfpsScdLogicOne count. 1.0 times
                // 12 gives 12, the constructed value.
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicOne")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPollingBurst_us") as ParamDouble;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }
                // Also follows the burst time. A new polling burst count reaches this field only
                // through UsbLfpsPollingBurst_us.
                if (m == "SeqUSB" && k == "UsbLfpsPollingBurst_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicOne") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsScdLogicOne_us.SetEnable(false);
            Add(UsbLfpsScdLogicOne_us);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD ZERO REPEAT us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScdLogicZero_us = new ParamDouble("UsbLfpsScdLogicZero_us", 7, 1024, 0, 3, 0.001);
            UsbLfpsScdLogicZero_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Zero-time is the burst time times the UsbLfpsScdLogicZero count. 1.0 times 7
                // gives 7, the constructed value.
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicZero")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPollingBurst_us") as ParamDouble;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }
                // For a burst-time change, the count is read from the stored UsbLfpsScdLogicZero
                // instead.
                if (m == "SeqUSB" && k == "UsbLfpsPollingBurst_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicZero") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsScdLogicZero_us.SetEnable(false);
            Add(UsbLfpsScdLogicZero_us);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD MODE ONE REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScd1Repeat_us = new ParamDouble("UsbLfpsScd1Repeat_us", 33, 1024, 0, 3, 0.001);
            // Three zero-times plus one one-time. With 7 and 12 this gives 7 * 3 + 12 = 33, the
            // number this parameter is constructed with.
            UsbLfpsScd1Repeat_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicOne_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicZero_us") as ParamDouble;
                    // Here t is the new one-time and the zero-time is read from storage. The next
                    // branch swaps the roles but keeps the same formula.
                    pb.SetText(((double)p2.GetValue() * 3 + double.Parse(t)).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicZero_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicOne_us") as ParamDouble;
                    pb.SetText(((double)p2.GetValue() + double.Parse(t) * 3).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsScd1Repeat_us.SetEnable(false);
            Add(UsbLfpsScd1Repeat_us);

            //------------------------------------------------------------------------------
            // Setting LFPS SCD MODE ZERO REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsScd2Repeat_us = new ParamDouble("UsbLfpsScd2Repeat_us", 43, 1024, 0, 3, 0.001);
            // The mirror of the field above: three one-times plus one zero-time. 12 * 3 + 7 = 43,
            // matching the constructed value.
            UsbLfpsScd2Repeat_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicOne_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicZero_us") as ParamDouble;
                    // Here t is the new one-time, so it is the term multiplied by 3. In the next
                    // branch the stored one-time is the tripled term.
                    pb.SetText(((double)p2.GetValue() + double.Parse(t) * 3).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsScdLogicZero_us")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamDouble p2 = Models.GetParamNum("SeqUSB", "UsbLfpsScdLogicOne_us") as ParamDouble;
                    pb.SetText(((double)p2.GetValue() * 3 + double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsScd2Repeat_us.SetEnable(false);
            Add(UsbLfpsScd2Repeat_us);

            //------------------------------------------------------------------------------
            // Setting LFPS WARM RESET REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsWarmResetBurst_ms = new ParamULong("UsbLfpsWarmResetBurst_ms", 100, 120, 80, 1);
            UsbLfpsWarmResetBurst_ms.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:TRES:TBUR");
            // Sent as the value minus 64, so 100 goes out as "36".
            UsbLfpsWarmResetBurst_ms.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 64).ToString(); });

            UsbLfpsWarmResetBurst_ms.SetEnable(false);
            Add(UsbLfpsWarmResetBurst_ms);

            //------------------------------------------------------------------------------
            // Setting LFPS PING BURST REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPingBurst = new ParamULong("UsbLfpsPingBurst", 2, 16, 1, 1);
            UsbLfpsPingBurst.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:PILF:TBUR");
            // Sent as the count minus 1, so 2 goes out as "1".
            UsbLfpsPingBurst.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsPingBurst.SetEnable(false);
            Add(UsbLfpsPingBurst);

            //------------------------------------------------------------------------------
            // Setting LFPS PING BURST us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPingBurst_us = new ParamDouble("UsbLfpsPingBurst_us", 0.040, 1024, 0, 3, 0.001);
            UsbLfpsPingBurst_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Ping burst time is period times 0.001 times the ping count. 20 * 0.001 * 2 =
                // 0.04, the constructed value. Unlike the polling burst time, it also follows
                // UsbLfpsPeriod.
                if (m == "SeqUSB" && k == "UsbLfpsPingBurst")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * 0.001 * (double.Parse(t))).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPingBurst") as ParamULong;
                    // For a period change, t is the new period and the count is read from the
                    // stored UsbLfpsPingBurst.
                    pb.SetText(((double)p2.GetValue() * (double.Parse(t) * 0.001)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsPingBurst_us.SetEnable(false);
            Add(UsbLfpsPingBurst_us);


            //------------------------------------------------------------------------------
            // Setting LFPS PING REPEAT REPEAT (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPingRepeat_ms = new ParamULong("UsbLfpsPingRepeat_ms", 200, 255, 128, 1);
            UsbLfpsPingRepeat_ms.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:PILF:TREP");
            // Sent as the value minus 128, so 200 goes out as "72".
            UsbLfpsPingRepeat_ms.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 128).ToString(); });

            UsbLfpsPingRepeat_ms.SetEnable(false);
            Add(UsbLfpsPingRepeat_ms);

            //------------------------------------------------------------------------------
            // Setting Loopback Exit Burst (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLoopbackExitBurst_us = new ParamULong("UsbLfpsLoopbackExitBurst_us", 80, 2111, 64, 1);
            UsbLfpsLoopbackExitBurst_us.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:EXIT:TBUR");
            // Sent as the value minus 64, so 80 goes out as "16".
            UsbLfpsLoopbackExitBurst_us.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 64).ToString(); });

            UsbLfpsLoopbackExitBurst_us.SetEnable(false);
            Add(UsbLfpsLoopbackExitBurst_us);

            //------------------------------------------------------------------------------
            // Setting LFPS Period Width Time (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPwm = new ParamULong("UsbLfpsPwm", 110, 128, 1, 1);
            UsbLfpsPwm.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LBPM:TPWM");
            // Sent as the count minus 1, so 110 goes out as "109".
            UsbLfpsPwm.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsPwm.SetEnable(false);
            Add(UsbLfpsPwm);

            //------------------------------------------------------------------------------
            // Setting LFPS Period Width Time us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsPwm_us = new ParamDouble("UsbLfpsPwm_us", 2.2, 1024, 0, 3, 0.001);
            UsbLfpsPwm_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Updated on a change to either the period or UsbLfpsPwm. 110 * 20 * 0.001 gives
                // 2.2, the constructed value.
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPwm") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * (double.Parse(t) * 0.001)).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsPwm")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * 0.001 * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsPwm_us.SetEnable(false);
            Add(UsbLfpsPwm_us);

            //------------------------------------------------------------------------------
            // Setting LFPS Low Frequency Period Signaling LFPS One Burst (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLbpsOneBurst = new ParamULong("UsbLfpsLbpsOneBurst", 75, 128, 1, 1);
            UsbLfpsLbpsOneBurst.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LBPM:TLFPS1");
            // Sent as the count minus 1, so 75 goes out as "74".
            UsbLfpsLbpsOneBurst.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsLbpsOneBurst.SetEnable(false);
            Add(UsbLfpsLbpsOneBurst);

            //------------------------------------------------------------------------------
            // Setting LFPS Low Frequency Period Signaling LFPS One Burst us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLbpsOneBurst_us = new ParamDouble("UsbLfpsLbpsOneBurst_us", 1.5, 1024, 0, 3, 0.001);
            UsbLfpsLbpsOneBurst_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Same shape as the PWM time: 75 * 20 * 0.001 gives 1.5, the constructed value,
                // whichever of the two sources changed.
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsLbpsOneBurst") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * (double.Parse(t) * 0.001)).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsLbpsOneBurst")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * 0.001 * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsLbpsOneBurst_us.SetEnable(false);
            Add(UsbLfpsLbpsOneBurst_us);

            //------------------------------------------------------------------------------
            // Setting LFPS Low Frequency Period Signaling LFPS Zero Burst (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLbpsZeroBurst = new ParamULong("UsbLfpsLbpsZeroBurst", 35, 128, 1, 1);
            UsbLfpsLbpsZeroBurst.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LBPM:TLFPS0");
            // Sent as the count minus 1, so 35 goes out as "34".
            UsbLfpsLbpsZeroBurst.SetScpiSetCommandArgFormat(delegate (double x) { return (x - 1).ToString(); });

            UsbLfpsLbpsZeroBurst.SetEnable(false);
            Add(UsbLfpsLbpsZeroBurst);

            //------------------------------------------------------------------------------
            // Setting LFPS Low Frequency Period Signaling LFPS Zero Burst us (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLbpsZeroBurst_us = new ParamDouble("UsbLfpsLbpsZeroBurst_us", 0.7, 1024, 0, 3, 0.001);
            UsbLfpsLbpsZeroBurst_us.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // 35 * 20 * 0.001 gives 0.7, the constructed value. Either source triggers the
                // update.
                if (m == "SeqUSB" && k == "UsbLfpsPeriod")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsLbpsZeroBurst") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * (double.Parse(t) * 0.001)).ToString());
                    return true;
                }
                if (m == "SeqUSB" && k == "UsbLfpsLbpsZeroBurst")
                {
                    // text == txt のため、間接的に値参照によって更新可能
                    ParamULong p2 = Models.GetParamNum("SeqUSB", "UsbLfpsPeriod") as ParamULong;
                    pb.SetText(((double)p2.GetValue() * 0.001 * double.Parse(t)).ToString());
                    return true;
                }

                return false;
            });

            UsbLfpsLbpsZeroBurst_us.SetEnable(false);
            Add(UsbLfpsLbpsZeroBurst_us);

            //------------------------------------------------------------------------------
            // Setting LFPS Low Frequency Period Signaling LBPM (enum)
            //------------------------------------------------------------------------------
            var UsbLfpsLbpm = new ParamULong("UsbLfpsLbpm", 0, 15, 0, 1);
            // The only LFPS count here with no argument formatter attached.
            UsbLfpsLbpm.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LBPM:BIT74");

            UsbLfpsLbpm.SetEnable(false);
            Add(UsbLfpsLbpm);

            //------------------------------------------------------------------------------
            // Setting SKP OFF (enum)
            //------------------------------------------------------------------------------
            var UsbSkpInsert = new ParamEnum("UsbSkpInsert", (int)0);
            // Enable carries "0" and Disable carries "1", because the command path ends in OFF.
            UsbSkpInsert.AddItem("Enable", "0");
            UsbSkpInsert.AddItem("Disable", "1");
            UsbSkpInsert.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SKP:OFF");

            Add(UsbSkpInsert);

            //------------------------------------------------------------------------------
            // Setting SKP LENGTH (enum)
            //------------------------------------------------------------------------------
            var UsbSkpLengthG2 = new ParamEnum("UsbSkpLengthG2", (int)2);
            // Nine lengths from 8 to 40 symbols in steps of 4, with item strings "0" to "8". The
            // constructor value is 2.
            UsbSkpLengthG2.AddItem("8 Symbols", "0");
            UsbSkpLengthG2.AddItem("12 Symbols", "1");
            UsbSkpLengthG2.AddItem("16 Symbols", "2");
            UsbSkpLengthG2.AddItem("20 Symbols", "3");
            UsbSkpLengthG2.AddItem("24 Symbols", "4");
            UsbSkpLengthG2.AddItem("28 Symbols", "5");
            UsbSkpLengthG2.AddItem("32 Symbols", "6");
            UsbSkpLengthG2.AddItem("36 Symbols", "7");
            UsbSkpLengthG2.AddItem("40 Symbols", "8");
            UsbSkpLengthG2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SKP:LENG:GEN3_4");

            Add(UsbSkpLengthG2);

            //------------------------------------------------------------------------------
            // Setting SKP G2 INTERVAL (enum)
            //------------------------------------------------------------------------------
            var UsbSkpIntervalG2 = new ParamULong("UsbSkpIntervalG2", 40, 80, 20, 1);
            UsbSkpIntervalG2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SKP:INTV:GEN3_4");

            Add(UsbSkpIntervalG2);

            //------------------------------------------------------------------------------
            // Setting SKP LENGTH (enum)
            //------------------------------------------------------------------------------
            var UsbSkpLengthG1 = new ParamEnum("UsbSkpLengthG1", (int)1);
            // The item string is always the label minus 2: "2" carries "0", "4" carries "2", and
            // "6" carries "4".
            UsbSkpLengthG1.AddItem("2", "0");
            UsbSkpLengthG1.AddItem("4", "2");
            UsbSkpLengthG1.AddItem("6", "4");
            UsbSkpLengthG1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SKP:LENG:GEN1_2");

            Add(UsbSkpLengthG1);

            //------------------------------------------------------------------------------
            // Setting SKP G1 INTERVAL (enum)
            //------------------------------------------------------------------------------
            var UsbSkpIntervalG1 = new ParamULong("UsbSkpIntervalG1", 354, 708, 176, 2);
            UsbSkpIntervalG1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:SKP:INTV:GEN1_2");
            // Integer division after truncating to int. 354 is sent as "177", and an odd value
            // such as 355 also becomes "177".
            UsbSkpIntervalG1.SetScpiSetCommandArgFormat(delegate (double x) { return ((int)x / 2).ToString(); });      //GEN1_2時は納品書値をレジデンスで2で割った値を設定する必要あり。

            Add(UsbSkpIntervalG1);

            //------------------------------------------------------------------------------
            // ループバックテスト時のテストパターン
            //------------------------------------------------------------------------------
            var UsbLoopbackTestPtn = new ParamEnum("UsbLoopbackTestPtn", 0);
            // The USER label carries the string PRBS, and Compliance carries COMP.
            UsbLoopbackTestPtn.AddItem("Compliance", "COMP");
            UsbLoopbackTestPtn.AddItem("USER", "PRBS");
            UsbLoopbackTestPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:ACT:PATT");

            Add(UsbLoopbackTestPtn);
            #endregion


            #region #--- USB シーケンス ---

            // TX/RX SEQUENCE
            var UsbSequenceSel = new ParamEnum("UsbSequenceSel", (int)1);
            // OFF and ON carry "0" and "1". The constructor value is 1.
            UsbSequenceSel.AddItem("OFF", "0");
            UsbSequenceSel.AddItem("ON", "1");
            UsbSequenceSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:SEL");

            Add(UsbSequenceSel);

            //------------------------------------------------------------------------------
            // シーケンス履歴の最大表示個数
            //------------------------------------------------------------------------------
            var UsbSeqCnt = new ParamNum("UsbSeqCnt", 1, 10, 1, 0, 1);
            UsbSeqCnt.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                // Listens to UsbSequenceStartSel in the SeqUSBConfig model. Both branches set "1",
                // so any value there resets this count to 1 and reports the change as handled.
                if (m == "SeqUSBConfig" && k == "UsbSequenceStartSel")
                {
                    if (t == "0")
                    {
                        pb.SetText("1");
                    }
                    else
                    {
                        pb.SetText("1");
                    }

                    return true;
                }
                return false;
            });

            Add(UsbSeqCnt);

            //------------------------------------------------------------------------------
            // リトライ動作設定
            //------------------------------------------------------------------------------
            var UsbSequenceState = new ParamEnum("UsbSequenceState", 0);
            UsbSequenceState.AddItem("OFF", "0");
            UsbSequenceState.AddItem("ON", "1");
            // The only parameter in this model registered with ScpiCmdType.ALL rather than S_ONLY.
            UsbSequenceState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:TRY");

            Add(UsbSequenceState);

            //------------------------------------------------------------------------------
            // リトライ継続動作設定
            //------------------------------------------------------------------------------
            var UsbLinkTryCnt = new ParamEnum("UsbLinkTryCnt", 0);
            UsbLinkTryCnt.AddItem("Repeat", "0");
            // A single item, so the command can only carry "0".
            UsbLinkTryCnt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:LINK:TRYC");

            Add(UsbLinkTryCnt);

            //------------------------------------------------------------------------------
            // 自動試行の間隔
            //------------------------------------------------------------------------------
            var UsbSeqLoopCnt = new ParamULong("UsbSeqLoopCnt", 0, 4294967295, 0, 1);
            UsbSeqLoopCnt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:LOOP");
            //ソフトとの単位変換
            UsbSeqLoopCnt.SetScpiSetCommandArgFormat(delegate (double x) { return "#H" + ((uint)x).ToString("X8"); });

            Add(UsbSeqLoopCnt);

            //------------------------------------------------------------------------------
            // Link training resetタイミング
            //------------------------------------------------------------------------------
            var UsbSeqReset = new ParamULong("UsbSeqReset", 63, 128, 0, 1);
            UsbSeqReset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Builds four comma-separated fields: the decimal value, "#H00", "0", and the value as
            // five hex digits. For example, 63 gives "63,#H00,0,#H0003F".
            UsbSeqReset.SetScpiSetCommandArgFormat(delegate (double x) { return x.ToString() + ",#H00,0,#H" + ((int)x).ToString("X5"); });

            Add(UsbSeqReset);

            #endregion



            #region #--- USB パラメータ ---
            //MeasSetTab
            // Gen1 Measurement Time Max1000s
            //------------------------------------------------------------------------------
            var BerMeasurementTimeGen1 = new ParamULong("BerMeasurementTimeGen1", 6, 1000, 1, 1);

            // The measurement times, timeouts and error threshold get no command format in this
            // constructor. They are only stored and registered.
            Add(BerMeasurementTimeGen1);

            //------------------------------------------------------------------------------
            // Gen2 Measurement Time Max1000s
            //------------------------------------------------------------------------------
            var BerMeasurementTimeGen2 = new ParamULong("BerMeasurementTimeGen2", 3, 1000, 1, 1);

            Add(BerMeasurementTimeGen2);

            //------------------------------------------------------------------------------
            // Gen1 Measurement Timeout Max1000s
            var BerMeasurementTimeOutGen1 = new ParamULong("BerMeasurementTimeOutGen1", 50, 1000, 1, 1);

            Add(BerMeasurementTimeOutGen1);

            //------------------------------------------------------------------------------
            // Gen2 Measurement Timeout Max1000s
            //------------------------------------------------------------------------------
            var BerMeasurementTimeOutGen2 = new ParamULong("BerMeasurementTimeOutGen2", 50, 1000, 1, 1);

            Add(BerMeasurementTimeOutGen2);

            //------------------------------------------------------------------------------
            // Error count threshold 
            //------------------------------------------------------------------------------
            var ErrorCountThreshold = new ParamULong("ErrorCountThreshold", 1, 1000, 1, 1);

            Add(ErrorCountThreshold);

            #endregion


            #region #--- ラン結果 ---
            //------------------------------------------------------------------------------
            // IP
            //------------------------------------------------------------------------------
            var IPAddress1 = new ParamLong("IPAddress1", 192, 255, 0, 1);
            // One parameter per octet, each constructed with 255 and 0 after its starting value,
            // the same shape the other numeric parameters use for their limits.
            Add(IPAddress1);

            var IPAddress2 = new ParamLong("IPAddress2", 168, 255, 0, 1);
            Add(IPAddress2);

            var IPAddress3 = new ParamLong("IPAddress3", 0, 255, 0, 1);
            Add(IPAddress3);

            var IPAddress4 = new ParamLong("IPAddress4", 10, 255, 0, 1);
            Add(IPAddress4);

            //------------------------------------------------------------------------------
            // Measure Cycle(有効・無効)
            //------------------------------------------------------------------------------
            var MeasurementCycle = new ParamEnum("MeasurementCycle", (int)0);
            // Items are added with a label only and there is no command format, so the selection
            // stays in the model.
            MeasurementCycle.AddItem("Single");
            MeasurementCycle.AddItem("Repeat");

            Add(MeasurementCycle);

            //------------------------------------------------------------------------------
            // Set USB NOT WAIT LFPS
            //------------------------------------------------------------------------------
            var USBNotWaitLFPS = new ParamEnum("USBNotWaitLFPS", (int)0);
            // Two label-only items, "0" and "1", with no command format.
            USBNotWaitLFPS.AddItem("0");
            USBNotWaitLFPS.AddItem("1");

            Add(USBNotWaitLFPS);
            #endregion


            #endregion
            // Runs after all Add and SetEnable calls, so it sees every parameter with its final
            // enable flag.
            StoreEnableParams();
        }

        /// <summary>
        /// Reports the flag kept by TransmitTestPattern and StopTransmit. It does not query the
        /// instrument.
        /// </summary>
        public bool GetTransmitTestState()
        {
            return _Transmitting;
        }

        public void StopTransmit()
        {
            // Sends the stop selection to the PPG module first, before the screen-side values
            // change.
            Send(":LTR:SEQuence:STARt:SELect 1", ParamBase.ModType.PPG);

            ParamEnum SeqStop = Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStart");
            // Resets the sequence start selection held by the SeqUSBConfig model to "0", so the
            // screen matches the stop that was just sent.
            SeqStop.SetText("0");

            // Cleared last and without any check, so calling this while nothing is transmitting
            // still sends the command and resets the selection.
            _Transmitting = false;
        }

        public void TransmitTestPattern()
        {

            // Fetches the idle state object registered under "Meas_SeqUSB". The explicit cast
            // throws InvalidCastException if that object is not a StateSeqBase.
            SeqUSB.Measure.StateSeqBase State = (SeqUSB.Measure.StateSeqBase)Meas.Get(Framework.Meas.State.S_Idle, "Meas_SeqUSB");
            // The order matters: all parameters are sent, then the port is set, then the start
            // selection is sent, and only then is the sequence started.
            State.SendAllParameterForGenX();
            State.SetFpgaPort();

            // Sends the start selection value 0. StopTransmit sends 1 on the same command.
            Send(":LTR:SEQuence:STARt:SELect 0", ParamBase.ModType.PPG);
            State.StartSequcence();
            // Set only after StartSequcence returns. If any earlier step throws, the flag keeps
            // its old value.
            _Transmitting = true;
        }

        public void ErrorAddition()
        {
            // GetItemIndex returns a string here, so the test compares against "0". Position 0
            // (Gen1) selects error mode 2, and any other position selects 0.
            if (Models.GetParamEnum("SeqUSB", "UsbOperationBitrate").GetItemIndex() == "0")
            {
                Send(":LTR:TRANsmit:ERRor:SELect 2", ParamBase.ModType.PPG);
            }
            else
            {
                Send(":LTR:TRANsmit:ERRor:SELect 0", ParamBase.ModType.PPG);
            }
            // Request 0 then request 1 are sent together in one message separated by a semicolon,
            // so the request goes low then high on every call.
            Send(":LTR:TRANsmit:ERRor:REQuest 0; :LTR:TRANsmit:ERRor:REQuest 1", ParamBase.ModType.PPG);

        }

        public override void SyncWithUnit()
        {

            // The base sync runs first. UsbOperationBitratePpg is excluded from it, so its text is
            // re-applied afterwards.
            base.SyncWithUnit();
            ParamEnum UsbPpgOutputBitrateSel = GetParamEnum("UsbOperationBitratePpg");
            string txt = UsbPpgOutputBitrateSel.ToString();
            // Clears the text without running dependencies. The following SetText is then a change
            // from empty back to the saved text, which lets UsbPpgOutputBitrateSel and then
            // UsbOperationBitrate react to the current bitrate again.
            UsbPpgOutputBitrateSel.SetTextWithoutDependency("");
            UsbPpgOutputBitrateSel.SetText(txt);
        }
    }
}
