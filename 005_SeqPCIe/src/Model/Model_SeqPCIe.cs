/*
 * Builds the SeqPCIe parameter set for PCIe link training. Each parameter gets its items or
 * numeric range, a SCPI header and a target module type, and is registered with Add;
 * StoreEnableParams runs last. Send conditions and dependency handlers are lambdas that run later,
 * so a handler may name a parameter added further down. They read this model and others (Measure,
 * SeqPCIeConfig, SeqPCIeResultLink, SetSQA) through Models and check which PPG, ED and jitter
 * modules are fitted. Enum values travel as item indexes in text, so reordering AddItem calls
 * shifts every index a handler compares or sets. SyncWithUnit replays the PPG bitrate, and
 * ClearJTL empties JTL results on each bitrate change.
 */
using System;
using System.Windows.Forms;
using Framework;
using Framework.Param;



namespace SeqPCIe.Model {
    /// <summary>
    /// Parameter model for the PCIe link-training sequence. Each parameter pairs a selectable value
    /// with the SCPI command that carries it to the FPGA, EDE or BNC module. Conditions decide
    /// whether a command is sent, and dependency handlers keep related parameters consistent. The
    /// model is saved with the settings and synced with the unit.
    /// </summary>
    class Model_SeqPCIe : ModelBase {
        // オブジェクト生成，初期化

        public Model_SeqPCIe(string key)
            : base(xmlSave: true, stype: SyncType.On, name: key) {
            //----------------------------
            // パラメータ生成
            //----------------------------

            ParamEnum debugParamBitrateStandard = new ParamEnum("BitrateStandard");
            // The only item sends the quoted text 'Variable', so this parameter can put nothing
            // else under the data-standard header.
            debugParamBitrateStandard.AddItem("Variable", "'Variable'");
            debugParamBitrateStandard.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":OUTP:DATA:STAN");
            // Sent only while the Measure model's Ppg_CombinationCondition is at index 2 or 3.
            // OperationBitratePpg uses the same gate, while PpgOutputBitrateSel sends only for 0
            // or 1. The two bitrate paths therefore never both go out for one combination value.
            debugParamBitrateStandard.SetScpiSetCommandCondition((pb, moduleElement) => {
                return Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "2" ||
                    Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "3";
            });
            // Add registers the parameter under its key. Handlers find parameters with
            // GetParamEnum(key) or Models.GetParamEnum("SeqPCIe", key), so renaming a key breaks
            // every string lookup. The second form also assumes this model is registered as
            // "SeqPCIe", although that name comes from the constructor's key argument.
            Add(debugParamBitrateStandard);

            // PCIe sends 0 and USB sends 1. No send condition is attached here, unlike the bitrate
            // parameters around it.
            ParamEnum debugParamSelectPciUsb = new ParamEnum("SelectPciUsb");
            debugParamSelectPciUsb.AddItem("PCIe", "0");
            debugParamSelectPciUsb.AddItem("USB", "1");
            debugParamSelectPciUsb.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SYST:SEL:COMP");
            Add(debugParamSelectPciUsb);

            // Numeric parameters take a key and four numbers. Across this file the first number
            // always lies between the third and the second: 1 between 0 and 255 here, 24 between
            // 12 and 63 for FullSwing. SkpIntervalG1_2 is the only one whose last number is 2,
            // which matches its halving formatter.
            ParamULong debugParamLinkNumber = new ParamULong("LinkNumber", 1, 255, 0, 1);
            debugParamLinkNumber.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:LNKN");
            Add(debugParamLinkNumber);

            ParamULong debugParamLaneNumber = new ParamULong("LaneNumber", 0, 255, 0, 1);
            debugParamLaneNumber.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:LANN");
            Add(debugParamLaneNumber);

            // The item arguments are the rates in GT/s, from 2.5 to 16.0, and index 2 (8.0) is the
            // initial choice. Indexes 0-3 line up with OperationBitrate's REV1-REV4, and that
            // parameter's handler relies on this when it copies the index across.
            ParamEnum debugParamOperationBitratePpg = new ParamEnum("OperationBitratePpg", 2);
            debugParamOperationBitratePpg.AddItem("1.0/1.1(2.5 GT/s)", "2.5");
            debugParamOperationBitratePpg.AddItem("2.0(5.0 GT/s)", "5.0");
            debugParamOperationBitratePpg.AddItem("3.0/3.1(8.0 GT/s)", "8.0");
            debugParamOperationBitratePpg.AddItem("4.0(16.0 GT/s)", "16.0");
            // Sync is turned off for this parameter. SyncWithUnit re-applies the value by hand
            // after the base sync.
            debugParamOperationBitratePpg.SetSyncEnabled(false);
            // The chained command first sets the data standard to "Variable" and then gives the
            // BITR header. The selected rate, for example 16.0 for index 3, belongs to that last
            // header.
            debugParamOperationBitratePpg.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":OUTPut:DATA:STANdard \"Variable\";:OUTP:DATA:BITR");
            // Same gate as BitrateStandard: the command goes out only for Ppg_CombinationCondition
            // 2 or 3. For 0 and 1 the rate reaches the unit through PpgOutputBitrateSel instead.
            debugParamOperationBitratePpg.SetScpiSetCommandCondition((pb, moduleElement) => {
                return Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "2" ||
                    Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString() == "3";
            });
            // Builds the text for the user about a new selection txt; a return of null means no
            // text. The text is produced only for combinations 0 and 1, and it asks the user to
            // feed a clock by hand. All other combinations return null, as does the case where
            // dependencies are switched off globally through Models.GetDisableDependency.
            debugParamOperationBitratePpg.SetMessage(txt => {
                if (Models.IsInitializing()) { /* 初期化時は処理しない */ return null; }
                if (Models.GetDisableDependency()) { return null; }
                // txt is parsed as an item index ("0" to "3"). Text that is not numeric throws
                // FormatException here. An index outside 0-3 matches no case below, so clockString
                // stays empty and the sentence reads "1. Input to ...".
                int bitrateStandardInt = int.Parse(txt);
                string ppgCombinationCondition = Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
                string ppgClockOutput = Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();
                // These are the same two combinations for which PpgOutputBitrateSel sends its
                // command.
                if (ppgCombinationCondition == "0" || ppgCombinationCondition == "1") {
                    string dialogText1 = "Set clock as follows when changing specification:\n1. Input ";
                    string clockString = "";
                    string clockStr = "";
                    string dialogText2 = "2. Click [OK] button in this dialog after inputting clock.\n";
                    string dialogText3 = "If [OK] button in this dialog clicked before inputting clock, repeat steps 1 and 2 over.\n";
                    // PpgClockOutputSel "0" selects the Low table; any other value selects the
                    // High table. For indexes 0-2 the Low clock is half the High one (1.25/2.5,
                    // 2.5/5.0 and 4.0/8.0 GHz). At index 3 both tables give 8.0 GHz.
                    if (ppgClockOutput == "0") {
                        // Low Output
                        switch (bitrateStandardInt) {
                            case 0:
                                clockString = "1.25 GHz clock ";
                                break;
                            case 1:
                                clockString = "2.5 GHz clock ";
                                break;
                            case 2:
                                clockString = "4.0 GHz clock ";
                                break;
                            case 3:
                                clockString = "8.0 GHz clock ";
                                break;
                        }
                    } else {
                        // High Output
                        switch (bitrateStandardInt) {
                            case 0:
                                clockString = "2.5 GHz clock ";
                                break;
                            case 1:
                                clockString = "5.0 GHz clock ";
                                break;
                            // In the High table, indexes 2 and 3 share the same 8.0 GHz clock.
                            case 2:
                            case 3:
                                clockString = "8.0 GHz clock ";
                                break;
                        }
                    }
                    // Combination 0 names the PPG's own external clock input. The only other value
                    // that reaches this point is 1, because of the check above, and it names the
                    // other module's connector.
                    if (ppgCombinationCondition == "0") {
                        clockStr = "to PPG Ext Clock Input Connector.\n";
                    } else {
                        clockStr = "to MU181500B Ext Clock Input Connector.\n";
                    }
                    // Example: combination "0", clock output "0" and txt "2" give "Set clock as
                    // follows when changing specification:\n1. Input 4.0 GHz clock to PPG Ext
                    // Clock Input Connector.\n" followed by the OK-button step and the repeat
                    // hint.
                    return dialogText1 + clockString + clockStr + dialogText2 + dialogText3;
                }
                return null;
            });

            // Every change of this parameter's own value empties the stored JTL results through
            // ClearJTL, so results measured at one bitrate do not remain after a switch to
            // another.
            debugParamOperationBitratePpg.SetSelfDependentParamChanged((param, newValue) => {
                ClearJTL();
                return;
            });
            Add(debugParamOperationBitratePpg);

            // This is the LTSSM target rate, sent as REV1-REV4, and its index is kept equal to
            // OperationBitratePpg's. LoopbackThrough, DisableScrambling, the two jitter subrates,
            // the emphasis setting and CTLE all key off this index. They treat 0-1 as Gen1/2 and
            // 2-3 as Gen3/4.
            ParamEnum debugParamOperationBitrate = new ParamEnum("OperationBitrate", 2);
            debugParamOperationBitrate.AddItem("1.0/1.1(2.5 GT/s)", "REV1");
            debugParamOperationBitrate.AddItem("2.0(5.0 GT/s)", "REV2");
            debugParamOperationBitrate.AddItem("3.0/3.1(8.0 GT/s)", "REV3");
            debugParamOperationBitrate.AddItem("4.0(16.0 GT/s)", "REV4");
            debugParamOperationBitrate.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:TARG:DRAT");
            // Copies OperationBitratePpg's index, but only when the change comes from SeqPCIe's
            // PpgOutputBitrateSel. The order of events is: OperationBitratePpg changes,
            // PpgOutputBitrateSel's handler reacts, and then this parameter follows. Changes from
            // any other source return false and leave the value alone.
            debugParamOperationBitrate.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "PpgOutputBitrateSel") {
                    ParamEnum paramOperationBitratePpg = GetParamEnum("OperationBitratePpg");
                    pb.SetText(paramOperationBitratePpg.ToString());
                    return true;
                }
                return false;
            });
            Add(debugParamOperationBitrate);

            // Nine output-bitrate modes. The handler below only ever picks index 0 (LOW), 1
            // (MIDD), 3 (MIDD2), 4 (HALF) or 6 (HALF2).
            ParamEnum debugParamPpgOutputBitrateSel = new ParamEnum("PpgOutputBitrateSel", 0);
            debugParamPpgOutputBitrateSel.AddItem("LOW", "LOW");
            debugParamPpgOutputBitrateSel.AddItem("MIDD", "MIDD");
            debugParamPpgOutputBitrateSel.AddItem("MIDD1", "MIDD1");
            debugParamPpgOutputBitrateSel.AddItem("MIDD2", "MIDD2");
            debugParamPpgOutputBitrateSel.AddItem("HALF", "HALF");
            debugParamPpgOutputBitrateSel.AddItem("HALF1", "HALF1");
            debugParamPpgOutputBitrateSel.AddItem("HALF2", "HALF2");
            debugParamPpgOutputBitrateSel.AddItem("HIGH", "HIGH");
            debugParamPpgOutputBitrateSel.AddItem("HIGH1", "HIGH1");
            // This is the only parameter in this model given a SCPI wait; the value is 1000.
            debugParamPpgOutputBitrateSel.SetScpiWait(1000);
            debugParamPpgOutputBitrateSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SYST:OUTP:BITR");
            // The parameter is left out of initialization and of sync. After a unit sync it is
            // driven again through its handler, when SyncWithUnit replays OperationBitratePpg.
            debugParamPpgOutputBitrateSel.SetIgnoreInitialize(true);
            debugParamPpgOutputBitrateSel.SetSyncEnabled(false);
            // The send gate is the opposite of the direct bitrate command: combinations 0 and 1
            // send this mode command, while 2 and 3 use OperationBitratePpg.
            debugParamPpgOutputBitrateSel.SetScpiSetCommandCondition((pb, moduleElement) => {
                string ppgCombinationCondition = Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
                return ppgCombinationCondition == "0" || ppgCombinationCondition == "1";
            });
            // A change of the Measure model's PpgClockOutputSel picks HALF (index 4) for clock
            // output "0" and LOW (index 0) for any other value.
            debugParamPpgOutputBitrateSel.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "Measure" && k == "PpgClockOutputSel") {
                    if (t == "0") {
                        pb.SetText("4");
                    } else {
                        pb.SetText("0");
                    }
                }
                // For a change of OperationBitratePpg, with Low output (clock "0"), combination 0
                // gives HALF (4) and combination 1 gives HALF2 (6), at any bitrate. With High
                // output, index 3 (16.0 GT/s) gives MIDD (1) for combination 0 and MIDD2 (3) for
                // combination 1, and any lower rate gives LOW (0). Other combinations keep the
                // current value but still return true.
                if (m == "SeqPCIe" && k == "OperationBitratePpg") {
                    string ppgCombinationCondition = Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
                    string ppgClockOutput = Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();
                    if (ppgClockOutput == "0") {
                        if (ppgCombinationCondition == "0") {
                            pb.SetText("4");
                            return true;
                        } else if (ppgCombinationCondition == "1") {
                            pb.SetText("6");
                            return true;
                        }
                    } else {
                        if (t == "3") {
                            if (ppgCombinationCondition == "0") {
                                pb.SetText("1");
                                return true;
                            } else if (ppgCombinationCondition == "1") {
                                pb.SetText("3");
                                return true;
                            }
                        } else {
                            pb.SetText("0");
                            return true;
                        }
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamPpgOutputBitrateSel);
            
            // Chooses Configuration (CONF) or Recovery (REC). At OperationBitrate index 0 this
            // parameter is held at Configuration, so Recovery can only stay selected at index 1
            // and above.
            ParamEnum debugParamLoopbackThrough = new ParamEnum("LoopbackThrough");
            debugParamLoopbackThrough.AddItem("Configuration", "CONF");
            debugParamLoopbackThrough.AddItem("Recovery", "REC");
            debugParamLoopbackThrough.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:STAT:LPBK:THRU");
            // When OperationBitrate changes to index 0, Configuration is set and true is returned.
            // For any other index it returns false and keeps the user's choice.
            debugParamLoopbackThrough.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    if (t == "0") {
                        pb.SetText("0");
                    }  else {
                        return false;
                    }
                    return true;
                }
                return false;
            });
            // Self check: choosing Recovery (t "1") while OperationBitrate is at index 0 sets it
            // straight back to Configuration. This keeps the rule above even for direct edits.
            debugParamLoopbackThrough.SetSelfDependentParamChanged((pb,t) => {
                var bitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();
                if (bitrate == "0" && t=="1") {
                    pb.SetText("0");
                }
                return;
            });
            Add(debugParamLoopbackThrough);

            // Every item except Loopback also sends a second command that turns LPBK THRU OFF.
            // Choosing L0, HotReset, Disabled or PollingComliance therefore requests the state and
            // clears loopback-through in one send. Loopback sends only its request.
            ParamEnum debugParamTransLtssmState = new ParamEnum("TransLtssmState");
            debugParamTransLtssmState.AddItem("Loopback", "LPBK");
            debugParamTransLtssmState.AddItem("L0", "LPBK;:LTR:STAT:LPBK:THRU OFF");
            debugParamTransLtssmState.AddItem("HotReset", "HOTR;:LTR:STAT:LPBK:THRU OFF");
            debugParamTransLtssmState.AddItem("Disabled", "DIS;:LTR:STAT:LPBK:THRU OFF");
            debugParamTransLtssmState.AddItem("PollingComliance", "PCOM;:LTR:STAT:LPBK:THRU OFF");
            debugParamTransLtssmState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:STAT:REQ");
            Add(debugParamTransLtssmState);

            ParamEnum paramDisableScrambling = new ParamEnum("DisableScrambling");
            paramDisableScrambling.AddItem("De-asserted", "0");
            paramDisableScrambling.AddItem("Asserted", "1");
            paramDisableScrambling.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SCR:GEN1_2");
            // Editable only at OperationBitrate index 0 or 1, which matches the GEN1_2 suffix in
            // the header. At 2 or 3 the control is disabled, but its value is not reset.
            paramDisableScrambling.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    if (t == "0" || t == "1") {
                        pb.SetEnable(true);
                    } else {
                        pb.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(paramDisableScrambling);

            ParamULong debugParamFtsNumber = new ParamULong("FtsNumber", 127, 255, 0, 1);
            debugParamFtsNumber.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:FTS");
            Add(debugParamFtsNumber);

            ParamULong debugParamFullSwing = new ParamULong("FullSwing", 24, 63, 12, 1);
            debugParamFullSwing.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:FSW");
            Add(debugParamFullSwing);

            ParamULong debugParamLowFrequency = new ParamULong("LowFrequency", 12, 63, 12, 1);
            debugParamLowFrequency.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:LFR");
            Add(debugParamLowFrequency);

            // Starts disabled. No code in this class calls SetEnable(true) on it. Its text
            // ("Disable" or "Enable") still decides the MCP pattern file in UserTestRxPtnMCP's
            // handler.
            ParamEnum debugParamSrisOnOff = new ParamEnum("SrisOnOff");
            debugParamSrisOnOff.AddItem("Disable", "0");
            debugParamSrisOnOff.AddItem("Enable", "1");
            debugParamSrisOnOff.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:MCPS");
            debugParamSrisOnOff.SetScpiSetCommandCondition((pb, moduleElement) => {
                // The null-conditional together with "== true" makes a missing PPG count as a
                // non-match, so no exception is thrown when no PPG is fitted. The same prefix test
                // repeats in many conditions and handlers below.
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    // Because the disable happens inside the send condition, the parameter becomes
                    // disabled the first time its send is checked without a matching module, not
                    // at construction.
                    pb.SetEnable(false);
                    return false;
                }
            });
            debugParamSrisOnOff.SetEnable(false);
            Add(debugParamSrisOnOff);

            // Enable maps to 0 and Disable maps to 1 under a header ending in OFF. This is the
            // reverse of SkpRemove's mapping.
            ParamEnum debugParamSkpInsert = new ParamEnum("SkpInsert");
            debugParamSkpInsert.AddItem("Enable", "0");
            debugParamSkpInsert.AddItem("Disable", "1");
            debugParamSkpInsert.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SKP:OFF");
            Add(debugParamSkpInsert);

            // Sent to the ED rather than the PPG, and only when the ED's name has the tested
            // prefix; otherwise it is disabled. When it is Enable (1) it forces the SRIS_NOSKP
            // compliance file (index 10 or 15) in UserTestRxPtnMCP's handler.
            ParamEnum debugParamSkpRemove = new ParamEnum("SkpRemove");
            debugParamSkpRemove.AddItem("Disable", "0");
            debugParamSkpRemove.AddItem("Enable", "1");
            debugParamSkpRemove.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":LTR:LINK:SKP:REM");
            debugParamSkpRemove.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamSkpRemove);

            // Five lengths from 8 to 24 symbols in steps of four, sent as 0-4. The initial choice
            // is index 2 (16 symbols).
            ParamEnum debugParamSkpLengthG3_4 = new ParamEnum("SkpLengthG3_4", 2);
            debugParamSkpLengthG3_4.AddItem("8 Symbols", "0");
            debugParamSkpLengthG3_4.AddItem("12 Symbols", "1");
            debugParamSkpLengthG3_4.AddItem("16 Symbols", "2");
            debugParamSkpLengthG3_4.AddItem("20 Symbols", "3");
            debugParamSkpLengthG3_4.AddItem("24 Symbols", "4");
            debugParamSkpLengthG3_4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SKP:LENG:GEN3_4");
            Add(debugParamSkpLengthG3_4);

            // No argument formatter is set here, so unlike the Gen1/2 interval this value is not
            // halved when sent.
            ParamULong debugParamSkpIntervalG3_4 = new ParamULong("SkpIntervalG3_4", 375, 750, 20, 1);
            debugParamSkpIntervalG3_4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SKP:INTV:GEN3_4");
            Add(debugParamSkpIntervalG3_4);

            ParamEnum debugParamSkpDoubleG3_4 = new ParamEnum("SkpDoubleG3_4");
            debugParamSkpDoubleG3_4.AddItem("OFF", "0");
            debugParamSkpDoubleG3_4.AddItem("ON", "1");
            debugParamSkpDoubleG3_4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SKP:DOUB:GEN3_4");
            debugParamSkpDoubleG3_4.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamSkpDoubleG3_4);

            // COM + 1 to COM + 5 are sent as 0-4, and the initial choice is index 2 (COM + 3).
            ParamEnum debugParamSkpLengthG1_2 = new ParamEnum("SkpLengthG1_2", 2);
            debugParamSkpLengthG1_2.AddItem("COM + 1", "0");
            debugParamSkpLengthG1_2.AddItem("COM + 2", "1");
            debugParamSkpLengthG1_2.AddItem("COM + 3", "2");
            debugParamSkpLengthG1_2.AddItem("COM + 4", "3");
            debugParamSkpLengthG1_2.AddItem("COM + 5", "4");
            debugParamSkpLengthG1_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SKP:LENG:GEN1_2");
            Add(debugParamSkpLengthG1_2);

            ParamULong debugParamSkpIntervalG1_2 = new ParamULong("SkpIntervalG1_2", 1538, 3076, 80, 2);
            debugParamSkpIntervalG1_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SKP:INTV:GEN1_2");
            // The argument is halved with integer division before sending: 1538 goes out as 769
            // and 3076 as 1538. An odd value would lose its remainder, for example 1539 also gives
            // 769.
            debugParamSkpIntervalG1_2.SetScpiSetCommandArgFormat(x => {
                return ((int)x / 2).ToString();
            });
            Add(debugParamSkpIntervalG1_2);

            ParamEnum debugParamSkpDoubleG1_2 = new ParamEnum("SkpDoubleG1_2");
            debugParamSkpDoubleG1_2.AddItem("OFF", "0");
            debugParamSkpDoubleG1_2.AddItem("ON", "1");
            debugParamSkpDoubleG1_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SKP:DOUB:GEN1_2");
            debugParamSkpDoubleG1_2.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamSkpDoubleG1_2);

            // Compliance (index 0) leads to the compliance path: ComplianceTestPtnSel, Rx type
            // DATA and a pattern file from UserTestRxPtnMCP. PRBS (index 1) leads to the PRBS
            // path: UserTestTxPtnPrbs and Rx type PRBS.
            ParamEnum debugParamTransLtssmTestPtn = new ParamEnum("LoopbackTestPtn");
            debugParamTransLtssmTestPtn.AddItem("Compliance", "COMP");
            debugParamTransLtssmTestPtn.AddItem("PRBS", "PRBS");
            debugParamTransLtssmTestPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:ACT:PATT");
            // A change of OperationBitrate is reported as handled, but the value is not touched.
            debugParamTransLtssmTestPtn.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    return true;
                }
                return false;
            });
            Add(debugParamTransLtssmTestPtn);

            // For Gen1/2 compliance this picks the _DELAY file. Disable gives 8b10b_CP or
            // 8b10b_MCP (file indexes 0 and 2); Enable gives the DELAY files (1 and 3).
            ParamEnum debugParamInsertDelaySymbolCPtn = new ParamEnum("InsertDelaySymbolCPtn");
            debugParamInsertDelaySymbolCPtn.AddItem("Disable", "0");
            debugParamInsertDelaySymbolCPtn.AddItem("Enable", "1");
            debugParamInsertDelaySymbolCPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:DEL");
            Add(debugParamInsertDelaySymbolCPtn);

            // CP and MCP are always offered; Jitter Meas at index 2 is shown or hidden by the
            // dependency below, so index 2 is valid only while it is shown. The default is index
            // 1 (MCP).
            ParamEnum debugParamTransPollingCTestPtn = new ParamEnum("ComplianceTestPtnSel", 1);
            debugParamTransPollingCTestPtn.AddItem("CP", "CP");
            debugParamTransPollingCTestPtn.AddItem("MCP", "MCP");
            debugParamTransPollingCTestPtn.AddItem("Jitter Meas", "JTMP");
            // When LoopbackTestPtn changes, the handler returns true only if loopback is
            // Compliance (index 0), and even then changes nothing. With PRBS it ends with false.
            debugParamTransPollingCTestPtn.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "LoopbackTestPtn") {
                    ParamEnum paramLoopbackTestPtn = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
                    if (paramLoopbackTestPtn.ToString() == "0") {
                        return true;
                    }
                } else if (m == "SeqPCIe" && k == "PpgOutputBitrateSel") {
                    // Without the SI PPG module Jitter Meas is hidden.
                    if (!(Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                        (pb as ParamEnum).SetItemVisible(2, false);
                        return true;
                    }
                    // With a matching PPG, Jitter Meas is offered only at OperationBitratePpg
                    // index 2 or 3 (8.0 or 16.0 GT/s). This runs on a PpgOutputBitrateSel change,
                    // which follows an OperationBitratePpg change through that parameter's
                    // handler, so the check reads the new bitrate.
                    ParamEnum paramOperationBitratePpg = GetParamEnum("OperationBitratePpg");
                    if (paramOperationBitratePpg.ToString() == "2" ||
                        paramOperationBitratePpg.ToString() == "3") {
                        (pb as ParamEnum).SetItemVisible(2, true);
                    } else {
                        // The value moves off Jitter Meas to MCP before Jitter Meas is hidden.
                        if (pb.ToString() == "2") {
                            pb.SetText("1");
                        }
                        (pb as ParamEnum).SetItemVisible(2, false);
                    }
                    return true;
                }
                return false;
            });
            debugParamTransPollingCTestPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:PCOM:PATT");
            Add(debugParamTransPollingCTestPtn);

            // SeqAutoSearch and BerMeasurement are flag-style enums with no SCPI format attached.
            // Both start at index 1, whose item text is "true".
            ParamEnum debugParamSeqAutoSearch = new ParamEnum("SeqAutoSearch", 1);
            debugParamSeqAutoSearch.AddItem("false", "0");
            debugParamSeqAutoSearch.AddItem("true", "1");
            Add(debugParamSeqAutoSearch);

            ParamEnum debugParamBerMeasurement = new ParamEnum("BerMeasurement", 1);
            debugParamBerMeasurement.AddItem("false", "0");
            debugParamBerMeasurement.AddItem("true", "1");
            Add(debugParamBerMeasurement);

            // The PPG pattern type has no dependency handler. UserTestTxPtnPrbs's own command sets
            // the type to PRBS before it sends the length.
            ParamEnum debugParamUserTestTxPtn = new ParamEnum("UserTestTxPtn");
            debugParamUserTestTxPtn.AddItem("PRBS", "PRBS");
            debugParamUserTestTxPtn.AddItem("ZSUB", "ZSUB");
            debugParamUserTestTxPtn.AddItem("DATA", "DATA");
            debugParamUserTestTxPtn.AddItem("MIXD", "MIXD");
            debugParamUserTestTxPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SOUR:PATT:TYPE");
            Add(debugParamUserTestTxPtn);

            // Each item's argument is the PRBS length, and the initial choice is index 6 (PRBS23).
            // UserTestRxPtnPrbs lists the same eight items in the same order, so copying the index
            // keeps Tx and Rx on the same length.
            ParamEnum debugParamUserTestTxPtnPrbs = new ParamEnum("UserTestTxPtnPrbs", 6);
            debugParamUserTestTxPtnPrbs.AddItem("PRBS7", "7");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS9", "9");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS10", "10");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS11", "11");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS15", "15");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS20", "20");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS23", "23");
            debugParamUserTestTxPtnPrbs.AddItem("PRBS31", "31");
            // Reports as handled only a switch of loopback to PRBS (index 1), and leaves the value
            // unchanged.
            debugParamUserTestTxPtnPrbs.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "LoopbackTestPtn") {
                    ParamEnum paramLoopbackTestPtn = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
                    if (paramLoopbackTestPtn.ToString() == "1") {
                        return true;
                    }
                }
                return false;
            });
            // Each send first sets the PPG pattern type to PRBS and then sets the length. It
            // therefore overrides a different UserTestTxPtn choice on the unit.
            debugParamUserTestTxPtnPrbs.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SOUR:PATT:TYPE PRBS;:SOUR:PATT:PRBS:LENG");
            Add(debugParamUserTestTxPtnPrbs);

            // ED pattern type, starting at index 2 (DATA). A switch of loopback to Compliance sets
            // DATA and a switch to PRBS sets PRBS. After that, only the matching one of
            // UserTestRxPtnMCP (DATA, index 2) and UserTestRxPtnPrbs (PRBS, index 0) passes its
            // send condition.
            ParamEnum debugParamUserTestRxPtn = new ParamEnum("UserTestRxPtn", 2);
            debugParamUserTestRxPtn.AddItem("PRBS", "PRBS");
            debugParamUserTestRxPtn.AddItem("ZSUB", "ZSUB");
            debugParamUserTestRxPtn.AddItem("DATA", "DATA");
            debugParamUserTestRxPtn.AddItem("MIXD", "MIXD");
            debugParamUserTestRxPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SENS:PATT:TYPE");
            // Sent only when an ED module is present. Without one, this parameter and both Rx
            // pattern parameters are skipped.
            debugParamUserTestRxPtn.SetScpiSetCommandCondition((pb, moduleElement) => {
                return Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED) != null;
            });
            debugParamUserTestRxPtn.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "LoopbackTestPtn") {
                    ParamEnum paramUserTestRxPtn = (ParamEnum)pb;
                    if (t == "0") {
                        paramUserTestRxPtn.SetText("2");
                    } else {
                        paramUserTestRxPtn.SetText("0");
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamUserTestRxPtn);

            // Has no SCPI command and acts only as a trigger. Setting it to ON (1) makes
            // UserTestRxPtnMCP recompute its file; OFF (0) is ignored there.
            ParamEnum debugParamPatternLoadingTrg = new ParamEnum("PatternLoadingTrg");
            debugParamPatternLoadingTrg.AddItem("OFF", "0");
            debugParamPatternLoadingTrg.AddItem("ON", "1");
            Add(debugParamPatternLoadingTrg);

            // The handler's results are item indexes, so positions are fixed. 0-3 are the 8b10b
            // files; 4 and 5 are CP P0 for Gen3 and Gen4; 6-15 are the MCP variants; 16-29 are
            // Dummy entries; 30-40 are the Gen3 CP P0-P10 files; 41-51 are the Gen4 CP P0-P10
            // files. Inserting or removing an item shifts all of these. The initial choice, index
            // 6, is MCP_GEN3.
            ParamEnum debugParamUserTestRxPtnMCP = new ParamEnum("UserTestRxPtnMCP", 6);
            debugParamUserTestRxPtnMCP.AddItem("8b10b_CP", "'Pattern Files\\PCIe\\8b10b_CP_L0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("8b10b_CP_DELAY", "'Pattern Files\\PCIe\\8b10b_CP_L0_DELAY',BIN");
            debugParamUserTestRxPtnMCP.AddItem("8b10b_MCP", "'Pattern Files\\PCIe\\8b10b_MCP_L0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("8b10b_MCP_DELAY", "'Pattern Files\\PCIe\\8b10b_MCP_L0_DELAY',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P0", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P0", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN3", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN3',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN3_SRIS", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN3_SRIS',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN3_SKPx2", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN3_SKPx2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN3_SRIS_SKPx2", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN3_SRIS_SKPx2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN3_SRIS_NOSKP", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN3_SRIS_NOSKP',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN4", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN4',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN4_SRIS", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN4_SRIS',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN4_SKPx2", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN4_SKPx2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN4_SRIS_SKPx2", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN4_SRIS_SKPx2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_MCP_GEN4_SRIS_NOSKP", "'Pattern Files\\PCIe\\128b130b_MCP_L0_GEN4_SRIS_NOSKP',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("Dummy", "'Dummy',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P0", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P1", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P1',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P2", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P3", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P3',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P4", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P4',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P5", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P5',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P6", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P6',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P7", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P7',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P8", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P8',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P9", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P9',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN3_P10", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN3_P10',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P0", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P0',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P1", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P1',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P2", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P2',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P3", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P3',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P4", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P4',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P5", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P5',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P6", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P6',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P7", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P7',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P8", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P8',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P9", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P9',BIN");
            debugParamUserTestRxPtnMCP.AddItem("128b130b_CP_GEN4_P10", "'Pattern Files\\PCIe\\128b130b_CP_L0_GEN4_P10',BIN");
            // The chained command first sets the ED pattern type to DATA and then recalls the
            // selected file. The argument is the quoted path followed by BIN.
            debugParamUserTestRxPtnMCP.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SENS:PATT:TYPE DATA;:SYST:MMEM:PATT:REC");
            debugParamUserTestRxPtnMCP.SetScpiSetCommandCondition((pb, moduleElement) => {
                // ED-E搭載かつRXparamがDATAの場合
                return Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED) != null && GetParamEnum("UserTestRxPtn").ToString() == "2";
            });
            // Recomputes the expected compliance file when ComplianceTestPtnSel or
            // PatternLoadingTrg changes in SeqPCIe; all other sources return false. It reads
            // sibling settings plus presets from SeqPCIe and SeqPCIeResultLink. It puts a file
            // index into setText and writes it only when it differs from the current one.
            debugParamUserTestRxPtnMCP.SetDependentParamChanged((pb, m, k, t) => {
                ParamEnum paramUserTestRxPtnMCP = (ParamEnum)pb;
                if (m == "SeqPCIe") {
                    if (k == "ComplianceTestPtnSel" || k == "PatternLoadingTrg") {
                        //DUT-Tx Bitrate
                        ParamEnum paramLoopbackTestPtn = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
                        ParamEnum paramOperationBitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate");
                        ParamEnum paramPollingComTestPtnSel = Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel");
                        ParamEnum paramInsertDelaySymbolCPtn = Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn");
                        ParamEnum paramSrisOnOff = Models.GetParamEnum("SeqPCIe", "SrisOnOff");
                        ParamEnum paramSkpDoubleG1_2 = Models.GetParamEnum("SeqPCIe", "SkpDoubleG1_2");
                        ParamEnum paramSkpDoubleG3_4 = Models.GetParamEnum("SeqPCIe", "SkpDoubleG3_4");
                        ParamEnum paramSkpRemove = Models.GetParamEnum("SeqPCIe", "SkpRemove");
                        ParamEnum paramLinkLaneLinkLtssmUpstream = Models.GetParamEnum("SeqPCIe", "LinkLaneLinkLtssmUpstream");
                        ParamEnum paramLoopbackThrough = Models.GetParamEnum("SeqPCIe", "LoopbackThrough");
                        ParamEnum paramEieosFor16G = Models.GetParamEnum("SeqPCIe", "EieosFor16G");
                        string setText = "";
                        // Setting PatternLoadingTrg to OFF changes nothing. While
                        // ComplianceTestPtnSel shows Jitter Meas, no file is chosen and the
                        // current one stays.
                        if (k == "PatternLoadingTrg" && t == "0") {
                            return false;
                        } else if (k == "SkpDoubleG3_4") {
                            if (paramOperationBitrate.ToString() == "0" || paramOperationBitrate.ToString() == "1") {
                                return false;
                            }
                        } else if (k == "SkpDoubleG1_2") {
                            if (paramOperationBitrate.ToString() == "2" || paramOperationBitrate.ToString() == "3") {
                                return false;
                            }
                        } else if (paramPollingComTestPtnSel.GetItemText() == "Jitter Meas") {
                            return false;
                        }

                        // Only the Compliance loopback pattern leads to a file choice; with PRBS
                        // nothing is set and false is returned. Branches here match items by
                        // display text, so renaming an item such as "CP" or "2.0(5.0 GT/s)"
                        // silently changes which branch runs.
                        if (paramLoopbackTestPtn.GetItemText() == "Compliance") {
                            //Loopback Mode : Compliance
                            if (paramOperationBitrate.GetItemText() == "1.0/1.1(2.5 GT/s)" || paramOperationBitrate.GetItemText() == "2.0(5.0 GT/s)") {
                                //Gen1/2
                                if (paramPollingComTestPtnSel.GetItemText() == "CP") {
                                    //CP
                                    setText = paramInsertDelaySymbolCPtn.GetItemText() == "Disable" ? "0" : "1";
                                } else {
                                    //MCP
                                    setText = paramInsertDelaySymbolCPtn.GetItemText() == "Disable" ? "2" : "3";
                                }
                            } else if (paramOperationBitrate.GetItemText() == "3.0/3.1(8.0 GT/s)" || (paramOperationBitrate.GetItemText() == "4.0(16.0 GT/s)" && paramEieosFor16G.ToString() == "0")) {
                                //Gen3, Gen4(EIEOS Less than Rev0.7)
                                if (paramPollingComTestPtnSel.GetItemText() == "CP") {
                                    //CP
                                    if (!(Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true) || Models.GetParamEnum("SeqPCIeConfig", "CpPatternManual").GetItemIndex() != "0") {
                                        // Used when no PPG with the tested prefix is fitted, or
                                        // when SeqPCIeConfig's CpPatternManual is at any index
                                        // other than 0. It is the fixed Gen3 CP P0 file (index 4),
                                        // not a file matched to the transmitter preset.
                                        setText = "4";
                                    } else {
                                        // Otherwise the preset index picks the file. In
                                        // Configuration the user's Tx preset is used: Host for
                                        // LinkLaneLinkLtssmUpstream index 0, DUT otherwise. In
                                        // Recovery the DUT's resolved preset from
                                        // SeqPCIeResultLink is used: downstream for index 0,
                                        // upstream otherwise.
                                        string presetTxStr;
                                        if (paramLoopbackThrough.ToString() == "0") {
                                            //Configuration
                                            if (paramOperationBitrate.GetItemText() == "4.0(16.0 GT/s)") {
                                                // At 16.0 GT/s, which reaches this branch only with
                                                // EieosFor16G at index 0, the Gen4 preset parameters
                                                // are read; at 8.0 GT/s the Gen3 ones are read.
                                                presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIe", "HostTxPresetGen4").GetItemIndex() : Models.GetParamEnum("SeqPCIe", "DUTTxPresetGen4").GetItemIndex();
                                            } else {
                                                presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIe", "HostTxPresetGen3").GetItemIndex() : Models.GetParamEnum("SeqPCIe", "DUTTxPresetGen3").GetItemIndex();
                                            }
                                        } else {
                                            //Recovery
                                            if (paramOperationBitrate.GetItemText() == "4.0(16.0 GT/s)") {
                                                presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxDwnPresetGen4").GetItemIndex() : Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxUpPresetGen4").GetItemIndex();
                                            } else {
                                                presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxDwnPresetGen3").GetItemIndex() : Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxUpPresetGen3").GetItemIndex();
                                            }
                                        }
                                        // A preset index n from 1 to 10 maps to file index 30 + n;
                                        // for example "7" gives 37, the GEN3_P7 file. "0" and any
                                        // text not listed fall to the default 30, the GEN3_P0
                                        // file.
                                        switch (presetTxStr) {
                                            case "1":
                                                setText = "31";
                                                break;
                                            case "2":
                                                setText = "32";
                                                break;
                                            case "3":
                                                setText = "33";
                                                break;
                                            case "4":
                                                setText = "34";
                                                break;
                                            case "5":
                                                setText = "35";
                                                break;
                                            case "6":
                                                setText = "36";
                                                break;
                                            case "7":
                                                setText = "37";
                                                break;
                                            case "8":
                                                setText = "38";
                                                break;
                                            case "9":
                                                setText = "39";
                                                break;
                                            case "10":
                                                setText = "40";
                                                break;
                                            default:
                                                setText = "30";
                                                break;
                                        }
                                    }
                                } else {
                                    //MCP
                                    if (paramSkpRemove.ToString() == "1") {
                                        setText = "10";
                                    } else if (paramSkpDoubleG3_4.GetItemText() == "OFF") {
                                        setText = paramSrisOnOff.GetItemText() == "Disable" ? "6" : "10";
                                    } else {
                                        setText = paramSrisOnOff.GetItemText() == "Disable" ? "8" : "10";
                                    }
                                }
                            } else {
                                //Gen4(EIEOS Rev0.7 or higher)
                                if (paramPollingComTestPtnSel.GetItemText() == "CP") {
                                    //CP
                                    if (!(Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true) || Models.GetParamEnum("SeqPCIeConfig", "CpPatternManual").GetItemIndex() != "0") {
                                        // Same rule as the Gen3 CP branch, but the fixed fallback
                                        // is the Gen4 CP P0 file (index 5).
                                        setText = "5";
                                    } else {
                                        // This branch is reached at 16.0 GT/s with EieosFor16G at
                                        // an index other than 0, so only Gen4 presets are read:
                                        // Host or DUT in Configuration, resolved downstream or
                                        // upstream in Recovery.
                                        string presetTxStr;
                                        if (paramLoopbackThrough.ToString() == "0") {
                                            //Configuration
                                            presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIe", "HostTxPresetGen4").GetItemIndex() : Models.GetParamEnum("SeqPCIe", "DUTTxPresetGen4").GetItemIndex();
                                        } else {
                                            //Recovery
                                            presetTxStr = paramLinkLaneLinkLtssmUpstream.ToString() == "0" ? Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxDwnPresetGen4").GetItemIndex() : Models.GetParamEnum("SeqPCIeResultLink", "DUTResolvedTxUpPresetGen4").GetItemIndex();
                                        }
                                        // A preset n from 1 to 10 maps to 41 + n; for example "3"
                                        // gives 44, the GEN4_P3 file. Anything else gives 41, the
                                        // GEN4_P0 file.
                                        switch (presetTxStr) {
                                            case "1":
                                                setText = "42";
                                                break;
                                            case "2":
                                                setText = "43";
                                                break;
                                            case "3":
                                                setText = "44";
                                                break;
                                            case "4":
                                                setText = "45";
                                                break;
                                            case "5":
                                                setText = "46";
                                                break;
                                            case "6":
                                                setText = "47";
                                                break;
                                            case "7":
                                                setText = "48";
                                                break;
                                            case "8":
                                                setText = "49";
                                                break;
                                            case "9":
                                                setText = "50";
                                                break;
                                            case "10":
                                                setText = "51";
                                                break;
                                            default:
                                                setText = "41";
                                                break;
                                        }
                                    }
                                } else {
                                    //MCP
                                    if (paramSkpRemove.ToString() == "1") {
                                        setText = "15";
                                    } else if (paramSkpDoubleG3_4.GetItemText() == "OFF") {
                                        setText = paramSrisOnOff.GetItemText() == "Disable" ? "11" : "15";
                                    } else {
                                        setText = paramSrisOnOff.GetItemText() == "Disable" ? "13" : "15";
                                    }
                                }
                            }

                            // Writing only on a real difference means an unchanged result writes
                            // nothing and returns false. Only an actual change returns true.
                            if (pb.ToString() != setText) {
                                ((ParamEnum)pb).SetText(setText);
                                return true;
                            }
                        }
                    }
                }
                return false;
            });
            Add(debugParamUserTestRxPtnMCP);

            // Same PRBS list and initial index as the Tx side. It is sent to the ED with the type
            // set to PRBS first, and only while UserTestRxPtn is PRBS (index 0) and an ED is
            // present.
            ParamEnum debugParamUserTestRxPtnPrbs = new ParamEnum("UserTestRxPtnPrbs", 6);
            debugParamUserTestRxPtnPrbs.AddItem("PRBS7", "7");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS9", "9");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS10", "10");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS11", "11");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS15", "15");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS20", "20");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS23", "23");
            debugParamUserTestRxPtnPrbs.AddItem("PRBS31", "31");
            debugParamUserTestRxPtnPrbs.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SENS:PATT:TYPE PRBS;:SENS:PATT:PRBS:LENG");
            debugParamUserTestRxPtnPrbs.SetScpiSetCommandCondition((pb, moduleElement) => {
                // ED-E搭載かつRXparamがPRBSの場合
                return Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED) != null && GetParamEnum("UserTestRxPtn").ToString() == "0";
            });
            debugParamUserTestRxPtnPrbs.SetDependentParamChanged((pb, m, k, t) => {
                ParamEnum paramUserTestRxPtnPrbs = (ParamEnum)pb;
                // Copies the Tx length index directly; for example Tx PRBS31 (index 7) makes the
                // Rx side PRBS31. This holds only because both lists share the same order.
                if (m == "SeqPCIe" && k == "UserTestTxPtnPrbs") {
                    paramUserTestRxPtnPrbs.SetText(t);
                    return true;
                }
                return false;
            });
            Add(debugParamUserTestRxPtnPrbs);

            // TS1 (0) or EQTS1 (1) is chosen for loopback entry. PollingActiveTsPtn below offers
            // the same pair under a Polling header.
            ParamEnum debugParamLoopbackEntryTsPtn = new ParamEnum("LoopbackEntryTsPtn");
            debugParamLoopbackEntryTsPtn.AddItem("TS1", "0");
            debugParamLoopbackEntryTsPtn.AddItem("EQTS1", "1");
            debugParamLoopbackEntryTsPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:LPBK:ENTR:PATT");
            Add(debugParamLoopbackEntryTsPtn);

            ParamEnum debugParamPollingActiveTsPtn = new ParamEnum("PollingActiveTsPtn");
            debugParamPollingActiveTsPtn.AddItem("TS1", "0");
            debugParamPollingActiveTsPtn.AddItem("EQTS1", "1");
            debugParamPollingActiveTsPtn.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:TRAN:POLL:ACT:PATT");
            Add(debugParamPollingActiveTsPtn);

            ParamEnum debugParamResetEieosInterval = new ParamEnum("ResetEieosInterval");
            debugParamResetEieosInterval.AddItem("Disable", "0");
            debugParamResetEieosInterval.AddItem("Enable", "1");
            debugParamResetEieosInterval.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:RES:INTV:EIE");
            Add(debugParamResetEieosInterval);

            // Starts at index 1 (Rev0.7 or higher). Apart from being sent to a matching PPG, index
            // 0 moves 16.0 GT/s compliance onto the Gen3-range file selection in
            // UserTestRxPtnMCP's handler.
            ParamEnum debugParamEieosFor16G = new ParamEnum("EieosFor16G", 1);
            debugParamEieosFor16G.AddItem("Less than Rev0.7 ", "0");
            debugParamEieosFor16G.AddItem("Rev0.7 or higher", "1");
            debugParamEieosFor16G.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:EIE:SEL");
            debugParamEieosFor16G.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamEieosFor16G);

            ParamEnum debugParamSequenceSel = new ParamEnum("SequenceSel", 1);
            debugParamSequenceSel.AddItem("OFF", "0");
            debugParamSequenceSel.AddItem("ON", "1");
            debugParamSequenceSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:SEL");
            Add(debugParamSequenceSel);

            ParamEnum debugParamSequenceStartSel = new ParamEnum("SequenceStartSel");
            debugParamSequenceStartSel.AddItem("Device", "0");
            debugParamSequenceStartSel.AddItem("Host", "1");
            debugParamSequenceStartSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:STAR:SEL");
            Add(debugParamSequenceStartSel);

            ParamEnum debugParamSequenceState = new ParamEnum("SequenceState");
            debugParamSequenceState.AddItem("OFF", "0");
            debugParamSequenceState.AddItem("ON", "1");
            // Registered as Q_ONLY; every other command in this model uses ALL.
            debugParamSequenceState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:TRY");
            Add(debugParamSequenceState);

            // Has a single Repeat item, so this parameter can only send 0.
            ParamEnum debugParamLinkTryCnt = new ParamEnum("LinkTryCnt", 0);
            debugParamLinkTryCnt.AddItem("Repeat", "0");
            debugParamLinkTryCnt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:TRYC");
            Add(debugParamLinkTryCnt);

            ParamULong debugParamSequenceLoopCnt = new ParamULong("SeqLoopCnt", 0, 0xffffffff, 0, 1);
            debugParamSequenceLoopCnt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:LOOP");
            // Sent as "#H" followed by eight upper-case hex digits: 1000 gives "#H000003E8" and
            // the maximum 0xffffffff gives "#HFFFFFFFF". The uint cast covers the whole range this
            // parameter allows.
            debugParamSequenceLoopCnt.SetScpiSetCommandArgFormat(x => {
                return "#H" + ((uint)x).ToString("X8");
            });
            Add(debugParamSequenceLoopCnt);

            ParamULong debugParamSequenceReset = new ParamULong("SeqReset", 63, 128, 0, 1);
            debugParamSequenceReset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Builds a four-field argument: the decimal value, "#H00", "0", then the value again
            // as five hex digits. Example: 63 gives "63,#H00,0,#H0003F" and 128 gives
            // "128,#H00,0,#H00080".
            debugParamSequenceReset.SetScpiSetCommandArgFormat(x => {
                return x.ToString() + ",#H00,0" + ",#H" + ((int)x).ToString("X5");
            });
            Add(debugParamSequenceReset);

            // Jitter subrate used when PpgClockOutputSel is 1; JitterSubrateClockHalf covers 0.
            // Gen3 and Gen4 share the same argument in this table.
            ParamEnum paramJitterSubrateClock = new ParamEnum("JitterSubrateClock", 2);
            paramJitterSubrateClock.AddItem("Gen1", "25");
            paramJitterSubrateClock.AddItem("Gen2", "50");
            paramJitterSubrateClock.AddItem("Gen3", "80");
            paramJitterSubrateClock.AddItem("Gen4", "80");
            paramJitterSubrateClock.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.JITTER, ":OUTP:AUX:SUBR");
            paramJitterSubrateClock.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                // Every send check first refreshes PpgClockOutputSel with SendScpiQueryCommand on
                // the Measure model and then reads it back. The two jitter variants test
                // complementary values of that result.
                ModelBase modelBNC = Models.GetModel("Measure");
                modelBNC.SendScpiQueryCommand("PpgClockOutputSel", 30000u);
                string ppgClockOutput = modelBNC.GetParamEnum("PpgClockOutputSel").ToString();
                return (Models.ModuleManager.GetModuleElement(ParamBase.ModType.JITTER) != null) && ppgClockOutput == "1";
            });
            paramJitterSubrateClock.SetDependentParamChanged((pb, m, k, t) => {
                ParamEnum jitterSubrateClock = (ParamEnum)pb;
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    // The jitter item index simply equals OperationBitrate's; for example index 3
                    // (16.0 GT/s) selects Gen4.
                    jitterSubrateClock.SetText(t);
                    return true;
                }
                return false;
            });
            Add(paramJitterSubrateClock);
             
            // Compared with the full table, the Gen2 and Gen3 arguments are half as large, while
            // Gen1 and Gen4 are equal.
            ParamEnum paramJitterSubrateClockHalf = new ParamEnum("JitterSubrateClockHalf", 2);
            paramJitterSubrateClockHalf.AddItem("Gen1", "25");
            paramJitterSubrateClockHalf.AddItem("Gen2", "25");
            paramJitterSubrateClockHalf.AddItem("Gen3", "40");
            paramJitterSubrateClockHalf.AddItem("Gen4", "80");
            paramJitterSubrateClockHalf.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.JITTER, ":OUTP:AUX:SUBR");
            paramJitterSubrateClockHalf.SetScpiSetCommandCondition((pb, moduleElement) => {
                ModelBase modelBNC = Models.GetModel("Measure");
                modelBNC.SendScpiQueryCommand("PpgClockOutputSel", 30000u);
                string ppgClockOutput = modelBNC.GetParamEnum("PpgClockOutputSel").ToString();
                // Sent only for clock output "0", the complement of JitterSubrateClock's test.
                return (Models.ModuleManager.GetModuleElement(ParamBase.ModType.JITTER) != null) && ppgClockOutput == "0";
            });
            paramJitterSubrateClockHalf.SetDependentParamChanged((pb, m, k, t) => {
                ParamEnum jitterSubrateClock = (ParamEnum)pb;
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    jitterSubrateClock.SetText(t);
                    return true;
                }
                return false;
            });
            Add(paramJitterSubrateClockHalf);

            // Eleven presets, P0 to P10, with initial index 7. Every preset list below uses the
            // same items in the same order, so an index means the same preset in all of them.
            // UserTestRxPtnMCP relies on that when it maps a preset index to a CP file.
            ParamEnum debugParamHostTxPresetGen3 = new ParamEnum("HostTxPresetGen3", 7);
            debugParamHostTxPresetGen3.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamHostTxPresetGen3.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamHostTxPresetGen3.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamHostTxPresetGen3.AddItem("P3 : -2.5, 0.0", "P3");
            debugParamHostTxPresetGen3.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamHostTxPresetGen3.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamHostTxPresetGen3.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamHostTxPresetGen3.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamHostTxPresetGen3.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamHostTxPresetGen3.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamHostTxPresetGen3.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamHostTxPresetGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PRES:GEN3");
            Add(debugParamHostTxPresetGen3);

            // Seven Rx hints from -6 to -12 dB, sent as arguments such as -8DB.
            ParamEnum debugParamHostRxPresetHintGen3 = new ParamEnum("HostRxPresetHintGen3");
            debugParamHostRxPresetHintGen3.AddItem("-6 dB", "-6DB");
            debugParamHostRxPresetHintGen3.AddItem("-7 dB", "-7DB");
            debugParamHostRxPresetHintGen3.AddItem("-8 dB", "-8DB");
            debugParamHostRxPresetHintGen3.AddItem("-9 dB", "-9DB");
            debugParamHostRxPresetHintGen3.AddItem("-10 dB", "-10DB");
            debugParamHostRxPresetHintGen3.AddItem("-11 dB", "-11DB");
            debugParamHostRxPresetHintGen3.AddItem("-12 dB", "-12DB");
            debugParamHostRxPresetHintGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PREH:GEN3");
            Add(debugParamHostRxPresetHintGen3);
            
            // The three Host cursor values for Gen3 start disabled, and no code in this class
            // enables them.
            ParamLong debugParamHostTxPrecursorGen3 = new ParamLong("HostTxPrecursorGen3", 0, 127, 0, 1);
            debugParamHostTxPrecursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PREC:GEN3");
            debugParamHostTxPrecursorGen3.SetEnable(false);
            Add(debugParamHostTxPrecursorGen3);

            ParamLong debugParamHostTxCursorGen3 = new ParamLong("HostTxCursorGen3", 0, 127, 0, 1);
            debugParamHostTxCursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:CURS:GEN3");
            debugParamHostTxCursorGen3.SetEnable(false);
            Add(debugParamHostTxCursorGen3);

            ParamLong debugParamHostTxPostcursorGen3 = new ParamLong("HostTxPostcursorGen3", 0, 127, 0, 1);
            debugParamHostTxPostcursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:POST:GEN3");
            debugParamHostTxPostcursorGen3.SetEnable(false);
            Add(debugParamHostTxPostcursorGen3);

            // Cursor (index 0) sends 1 and Preset (index 1) sends 2; the initial mode is Preset.
            // The handlers below enable the three DUT cursor values for Cursor and the DUT preset
            // and hint for Preset.
            ParamEnum debugParamDUTUsePresetGen3 = new ParamEnum("DUTUsePresetGen3", 1);
            debugParamDUTUsePresetGen3.AddItem("Cursor", "1");
            debugParamDUTUsePresetGen3.AddItem("Preset", "2");
            debugParamDUTUsePresetGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:USEP:GEN3");
            // With a PPG of the first tested prefix, the normal command is sent. With a PPG of the
            // second prefix, the condition sends ":LEQ:REQ:USEP:GEN3" itself through the SetSQA
            // model with the index (0 or 1) instead of the item argument, and returns false so
            // nothing more goes out. With any other PPG, or none, nothing is sent.
            debugParamDUTUsePresetGen3.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU18302") == true)) {
                    if (Models.GetParamEnum("SeqPCIe", "DUTUsePresetGen3").ToString() == "0") {
                        Models.GetModel("SetSQA").Send(":LEQ:REQ:USEP:GEN3 0", ParamBase.ModType.PPG);
                    } else if (Models.GetParamEnum("SeqPCIe", "DUTUsePresetGen3").ToString() == "1") {
                        Models.GetModel("SetSQA").Send(":LEQ:REQ:USEP:GEN3 1", ParamBase.ModType.PPG);
                    }
                    return false;
                } else {
                    return false;
                }
            });
            Add(debugParamDUTUsePresetGen3);
            
            ParamEnum debugParamDUTTxPresetGen3 = new ParamEnum("DUTTxPresetGen3", 7);
            debugParamDUTTxPresetGen3.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamDUTTxPresetGen3.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamDUTTxPresetGen3.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamDUTTxPresetGen3.AddItem("P3 : -2.5, 0.0", "P3");
            debugParamDUTTxPresetGen3.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamDUTTxPresetGen3.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamDUTTxPresetGen3.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamDUTTxPresetGen3.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamDUTTxPresetGen3.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamDUTTxPresetGen3.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamDUTTxPresetGen3.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamDUTTxPresetGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PRES:GEN3");
            // Disabled when DUTUsePresetGen3 moves to Cursor (0) and enabled for Preset. The DUT
            // cursor values do the opposite.
            debugParamDUTTxPresetGen3.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen3") {
                    ParamEnum paramDUTTxPresetGen3 = (ParamEnum)pb;
                    if (t == "0") {
                        paramDUTTxPresetGen3.SetEnable(false);
                    } else {
                        paramDUTTxPresetGen3.SetEnable(true);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPresetGen3);
            
            ParamEnum debugParamDUTRxPresetHintGen3 = new ParamEnum("DUTRxPresetHintGen3");
            debugParamDUTRxPresetHintGen3.AddItem("-6 dB", "-6DB");
            debugParamDUTRxPresetHintGen3.AddItem("-7 dB", "-7DB");
            debugParamDUTRxPresetHintGen3.AddItem("-8 dB", "-8DB");
            debugParamDUTRxPresetHintGen3.AddItem("-9 dB", "-9DB");
            debugParamDUTRxPresetHintGen3.AddItem("-10 dB", "-10DB");
            debugParamDUTRxPresetHintGen3.AddItem("-11 dB", "-11DB");
            debugParamDUTRxPresetHintGen3.AddItem("-12 dB", "-12DB");
            debugParamDUTRxPresetHintGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PREH:GEN3");
            // Follows DUTUsePresetGen3 in the same way as the DUT Tx preset: disabled for Cursor
            // and enabled for Preset.
            debugParamDUTRxPresetHintGen3.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen3") {
                    ParamEnum paramDUTRxPresetHintGen3 = (ParamEnum)pb;
                    if (t == "0") {
                        paramDUTRxPresetHintGen3.SetEnable(false);
                    } else {
                        paramDUTRxPresetHintGen3.SetEnable(true);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTRxPresetHintGen3);
            
            // Starts disabled to match the initial Preset mode. A switch to Cursor (0) enables it,
            // and a switch back to Preset disables it again.
            ParamLong debugParamDUTTxPrecursorGen3 = new ParamLong("DUTTxPrecursorGen3", 0, 127, 0, 1);
            debugParamDUTTxPrecursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PREC:GEN3");
            debugParamDUTTxPrecursorGen3.SetEnable(false);
            debugParamDUTTxPrecursorGen3.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen3") {
                    ParamLong paramDUTTxPrecursorGen3 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxPrecursorGen3.SetEnable(true);
                    } else {
                        paramDUTTxPrecursorGen3.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPrecursorGen3);

            // Same enable rule as DUTTxPrecursorGen3: enabled only while DUTUsePresetGen3 is
            // Cursor (0).
            ParamLong debugParamDUTTxCursorGen3 = new ParamLong("DUTTxCursorGen3", 0, 127, 0, 1);
            debugParamDUTTxCursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:CURS:GEN3");
            debugParamDUTTxCursorGen3.SetEnable(false);
            debugParamDUTTxCursorGen3.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen3") {
                    ParamLong paramDUTTxCursorGen3 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxCursorGen3.SetEnable(true);
                    } else {
                        paramDUTTxCursorGen3.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxCursorGen3);

            // Same enable rule as the other two DUT Gen3 cursor values.
            ParamLong debugParamDUTTxPostcursorGen3 = new ParamLong("DUTTxPostcursorGen3", 0, 127, 0, 1);
            debugParamDUTTxPostcursorGen3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:POST:GEN3");
            debugParamDUTTxPostcursorGen3.SetEnable(false);
            debugParamDUTTxPostcursorGen3.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen3") {
                    ParamLong paramDUTTxPostcursorGen3 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxPostcursorGen3.SetEnable(true);
                    } else {
                        paramDUTTxPostcursorGen3.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPostcursorGen3);

            // The Gen4 set mirrors Gen3 with GEN4 headers. One difference: both Gen4 Rx preset
            // hints start disabled, while the Gen3 hints start enabled.
            ParamEnum debugParamHostTxPresetGen4 = new ParamEnum("HostTxPresetGen4", 7);
            debugParamHostTxPresetGen4.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamHostTxPresetGen4.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamHostTxPresetGen4.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamHostTxPresetGen4.AddItem("P3 : -2.5, 0.0", "P3");
            debugParamHostTxPresetGen4.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamHostTxPresetGen4.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamHostTxPresetGen4.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamHostTxPresetGen4.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamHostTxPresetGen4.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamHostTxPresetGen4.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamHostTxPresetGen4.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamHostTxPresetGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PRES:GEN4");
            Add(debugParamHostTxPresetGen4);

            ParamEnum debugParamHostRxPresetHintGen4 = new ParamEnum("HostRxPresetHintGen4");
            debugParamHostRxPresetHintGen4.AddItem("-6 dB", "-6DB");
            debugParamHostRxPresetHintGen4.AddItem("-7 dB", "-7DB");
            debugParamHostRxPresetHintGen4.AddItem("-8 dB", "-8DB");
            debugParamHostRxPresetHintGen4.AddItem("-9 dB", "-9DB");
            debugParamHostRxPresetHintGen4.AddItem("-10 dB", "-10DB");
            debugParamHostRxPresetHintGen4.AddItem("-11 dB", "-11DB");
            debugParamHostRxPresetHintGen4.AddItem("-12 dB", "-12DB");
            // Starts disabled, and unlike DUTRxPresetHintGen4, no handler in this class enables
            // it.
            debugParamHostRxPresetHintGen4.SetEnable(false);
            debugParamHostRxPresetHintGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PREH:GEN4");
            Add(debugParamHostRxPresetHintGen4);

            ParamLong debugParamHostTxPrecursorGen4 = new ParamLong("HostTxPrecursorGen4", 0, 127, 0, 1);
            debugParamHostTxPrecursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:PREC:GEN4");
            // The three Host cursor values for Gen4 start disabled, and no code in this class
            // enables them.
            debugParamHostTxPrecursorGen4.SetEnable(false);
            Add(debugParamHostTxPrecursorGen4);

            ParamLong debugParamHostTxCursorGen4 = new ParamLong("HostTxCursorGen4", 0, 127, 0, 1);
            debugParamHostTxCursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:CURS:GEN4");
            debugParamHostTxCursorGen4.SetEnable(false);
            Add(debugParamHostTxCursorGen4);

            ParamLong debugParamHostTxPostcursorGen4 = new ParamLong("HostTxPostcursorGen4", 0, 127, 0, 1);
            debugParamHostTxPostcursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:SET:POST:GEN4");
            debugParamHostTxPostcursorGen4.SetEnable(false);
            Add(debugParamHostTxPostcursorGen4);

            ParamEnum debugParamDUTUsePresetGen4 = new ParamEnum("DUTUsePresetGen4", 1);
            debugParamDUTUsePresetGen4.AddItem("Cursor", "1");
            debugParamDUTUsePresetGen4.AddItem("Preset", "2");
            debugParamDUTUsePresetGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:USEP:GEN4");
            // Same module split as DUTUsePresetGen3. A PPG of the second tested prefix gets
            // ":LEQ:REQ:USEP:GEN4" with the index 0 or 1 through SetSQA, and the normal send is
            // skipped.
            debugParamDUTUsePresetGen4.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU18302") == true)) {
                    if (Models.GetParamEnum("SeqPCIe", "DUTUsePresetGen4").ToString() == "0") {
                        Models.GetModel("SetSQA").Send(":LEQ:REQ:USEP:GEN4 0", ParamBase.ModType.PPG);
                    } else if (Models.GetParamEnum("SeqPCIe", "DUTUsePresetGen4").ToString() == "1") {
                        Models.GetModel("SetSQA").Send(":LEQ:REQ:USEP:GEN4 1", ParamBase.ModType.PPG);
                    }
                    return false;
                } else {
                    return false;
                }
            });
            Add(debugParamDUTUsePresetGen4);

            ParamEnum debugParamDUTTxPresetGen4 = new ParamEnum("DUTTxPresetGen4", 7);
            debugParamDUTTxPresetGen4.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamDUTTxPresetGen4.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamDUTTxPresetGen4.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamDUTTxPresetGen4.AddItem("P3 : -2.5, 0.0", "P3");
            debugParamDUTTxPresetGen4.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamDUTTxPresetGen4.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamDUTTxPresetGen4.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamDUTTxPresetGen4.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamDUTTxPresetGen4.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamDUTTxPresetGen4.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamDUTTxPresetGen4.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamDUTTxPresetGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PRES:GEN4");
            // Disabled for Cursor (0) and enabled for Preset (1), like its Gen3 counterpart.
            debugParamDUTTxPresetGen4.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen4") {
                    ParamEnum paramDUTTxPresetGen4 = (ParamEnum)pb;
                    if (t == "0") {
                        paramDUTTxPresetGen4.SetEnable(false);
                    } else {
                        paramDUTTxPresetGen4.SetEnable(true);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPresetGen4);

            ParamEnum debugParamDUTRxPresetHintGen4 = new ParamEnum("DUTRxPresetHintGen4");
            debugParamDUTRxPresetHintGen4.AddItem("-6 dB", "-6DB");
            debugParamDUTRxPresetHintGen4.AddItem("-7 dB", "-7DB");
            debugParamDUTRxPresetHintGen4.AddItem("-8 dB", "-8DB");
            debugParamDUTRxPresetHintGen4.AddItem("-9 dB", "-9DB");
            debugParamDUTRxPresetHintGen4.AddItem("-10 dB", "-10DB");
            debugParamDUTRxPresetHintGen4.AddItem("-11 dB", "-11DB");
            debugParamDUTRxPresetHintGen4.AddItem("-12 dB", "-12DB");
            // Starts disabled even though the initial mode is Preset. The handler below enables it
            // when DUTUsePresetGen4 reports Preset (1).
            debugParamDUTRxPresetHintGen4.SetEnable(false);
            debugParamDUTRxPresetHintGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PREH:GEN4");
            debugParamDUTRxPresetHintGen4.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen4") {
                    ParamEnum paramDUTRxPresetHintGen4 = (ParamEnum)pb;
                    if (t == "0") {
                        paramDUTRxPresetHintGen4.SetEnable(false);
                    } else {
                        paramDUTRxPresetHintGen4.SetEnable(true);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTRxPresetHintGen4);

            ParamLong debugParamDUTTxPrecursorGen4 = new ParamLong("DUTTxPrecursorGen4", 0, 127, 0, 1);
            debugParamDUTTxPrecursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:PREC:GEN4");
            // Starts disabled. It is enabled only while DUTUsePresetGen4 is Cursor (0), as are the
            // DUT Gen4 cursor and postcursor.
            debugParamDUTTxPrecursorGen4.SetEnable(false);
            debugParamDUTTxPrecursorGen4.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen4") {
                    ParamLong paramDUTTxPrecursorGen4 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxPrecursorGen4.SetEnable(true);
                    }  else  {
                        paramDUTTxPrecursorGen4.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPrecursorGen4);

            ParamLong debugParamDUTTxCursorGen4 = new ParamLong("DUTTxCursorGen4", 0, 127, 0, 1);
            debugParamDUTTxCursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:CURS:GEN4");
            debugParamDUTTxCursorGen4.SetEnable(false);
            debugParamDUTTxCursorGen4.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen4") {
                    ParamLong paramDUTTxCursorGen4 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxCursorGen4.SetEnable(true);
                    } else {
                        paramDUTTxCursorGen4.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxCursorGen4);

            ParamLong debugParamDUTTxPostcursorGen4 = new ParamLong("DUTTxPostcursorGen4", 0, 127, 0, 1);
            debugParamDUTTxPostcursorGen4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LEQ:REQ:POST:GEN4");
            debugParamDUTTxPostcursorGen4.SetEnable(false);
            debugParamDUTTxPostcursorGen4.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "DUTUsePresetGen4") {
                    ParamLong paramDUTTxPostcursorGen4 = (ParamLong)pb;
                    if (t == "0") {
                        paramDUTTxPostcursorGen4.SetEnable(true);
                    } else {
                        paramDUTTxPostcursorGen4.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugParamDUTTxPostcursorGen4);

            // Starts at index 4 (P4), while the other preset lists start at 7. Like those lists,
            // it is sent only to a PPG with the tested prefix.
            ParamEnum debugParamTxDefaultPresetForGen1 = new ParamEnum("TxDefaultPresetForGen1", 4);
            debugParamTxDefaultPresetForGen1.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamTxDefaultPresetForGen1.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamTxDefaultPresetForGen1.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamTxDefaultPresetForGen1.AddItem("P3 : -2.5, 0.0", "P3");
            debugParamTxDefaultPresetForGen1.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamTxDefaultPresetForGen1.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamTxDefaultPresetForGen1.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamTxDefaultPresetForGen1.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamTxDefaultPresetForGen1.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamTxDefaultPresetForGen1.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamTxDefaultPresetForGen1.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamTxDefaultPresetForGen1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:DEF:TPR");
            debugParamTxDefaultPresetForGen1.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamTxDefaultPresetForGen1);

            // Auto (0) or Manual (1); the initial choice is Manual.
            ParamEnum debugParamLoopbackPresetEnable = new ParamEnum("LoopbackPresetEnable", 1);
            debugParamLoopbackPresetEnable.AddItem("Auto", "0");
            debugParamLoopbackPresetEnable.AddItem("Manual", "1");
            debugParamLoopbackPresetEnable.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LPBK:TPR:ENAB");
            debugParamLoopbackPresetEnable.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamLoopbackPresetEnable);

            ParamEnum debugParamLoopbackPreset = new ParamEnum("LoopbackPreset", 7);
            debugParamLoopbackPreset.AddItem("P0 : -6.0, 0.0", "P0");
            debugParamLoopbackPreset.AddItem("P1 : -3.5, 0.0", "P1");
            debugParamLoopbackPreset.AddItem("P2 : -4.4, 0.0", "P2");
            debugParamLoopbackPreset.AddItem("P3 : -2.5, 0.0", "P3"); 
            debugParamLoopbackPreset.AddItem("P4 : 0.0, 0.0", "P4");
            debugParamLoopbackPreset.AddItem("P5 : 0.0, 1.9", "P5");
            debugParamLoopbackPreset.AddItem("P6 : 0.0, 2.5", "P6");
            debugParamLoopbackPreset.AddItem("P7 : -6.0, 3.5", "P7");
            debugParamLoopbackPreset.AddItem("P8 : -3.5, 3.5", "P8");
            debugParamLoopbackPreset.AddItem("P9 : 0.0, 3.5", "P9");
            debugParamLoopbackPreset.AddItem("P10 : 0.0, 0.0", "P10");
            debugParamLoopbackPreset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LPBK:TPR");
            debugParamLoopbackPreset.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            // Starts disabled, and no handler in this class changes that.
            debugParamLoopbackPreset.SetEnable(false);
            Add(debugParamLoopbackPreset);

            // Index 0 (Endpoint) and index 1 (Root Complex) also steer UserTestRxPtnMCP's preset
            // lookup. Index 0 reads the Host presets or the downstream result; index 1 reads the
            // DUT presets or the upstream result.
            ParamEnum debugParamLinkLaneLinkLtssmUpstream = new ParamEnum("LinkLaneLinkLtssmUpstream");
            debugParamLinkLaneLinkLtssmUpstream.AddItem("Endpoint (AIC)", "0");
            debugParamLinkLaneLinkLtssmUpstream.AddItem("Root Complex (System)", "1");
            debugParamLinkLaneLinkLtssmUpstream.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SYST:LTSS:UPST");
            debugParamLinkLaneLinkLtssmUpstream.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamLinkLaneLinkLtssmUpstream);

            // Offers -6.0 dB (0) or -3.5 dB (1), sent only to a PPG with the tested prefix;
            // otherwise the control is disabled.
            ParamEnum debugParamDeemphasisForGen2 = new ParamEnum("DeemphasisForGen2");
            debugParamDeemphasisForGen2.AddItem("-6.0 dB", "0");
            debugParamDeemphasisForGen2.AddItem("-3.5 dB", "1");
            debugParamDeemphasisForGen2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:SEL:DEMP");
            debugParamDeemphasisForGen2.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    return true;
                } else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            Add(debugParamDeemphasisForGen2);
            
            ParamEnum debugEmphasisSettingForSIPPG = new ParamEnum("EmphasisSettingForSIPPG", 2);
            debugEmphasisSettingForSIPPG.AddItem("PCIe1", "PCI_EX1");
            debugEmphasisSettingForSIPPG.AddItem("PCIe2", "PCI_EX2");
            debugEmphasisSettingForSIPPG.AddItem("PCIe3", "PCI_EX3");
            debugEmphasisSettingForSIPPG.AddItem("PCIe4", "PCI_EX4");
            debugEmphasisSettingForSIPPG.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SOUR:EMPH:STAN");
            // Unlike the other PPG gates, this one also asks the module element passed in for
            // option 11 or 21. Without either option the parameter is disabled and skipped.
            debugEmphasisSettingForSIPPG.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) {
                    if (moduleElement.IsOption(11)
                        || moduleElement.IsOption(21)) {
                        return true;
                    }
                }
                pb.SetEnable(false);
                return false;
            });
            // Follows OperationBitrate: Gen1/2 (index 0 or 1) both select PCIe3 (index 2), and
            // Gen3/4 keep the same index. The handler therefore only ever sets PCIe3 or PCIe4.
            debugEmphasisSettingForSIPPG.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    if (t == "0" || t == "1") {
                        pb.SetText("2");
                    } else { pb.SetText(t); }
                    return true;
                }
                return false;
            });
            Add(debugEmphasisSettingForSIPPG);

            // Starts at index 3 (PCI_EX4). Items 0 and 1 both send OFF, so copying
            // OperationBitrate's index turns CTLE off at Gen1/2 and picks PCI_EX3 or PCI_EX4 at
            // Gen3/4.
            ParamEnum debugSetCTLE = new ParamEnum("SetCTLE", 3);
            debugSetCTLE.AddItem("OFF", "OFF");
            debugSetCTLE.AddItem("OFF", "OFF");
            debugSetCTLE.AddItem("PCI_EX3", "PCI_EX3");
            debugSetCTLE.AddItem("PCI_EX4", "PCI_EX4");
            debugSetCTLE.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":INP:DATA:EQU:SET");
            debugSetCTLE.SetScpiSetCommandCondition((pb, moduleElement) => {
                // Requires an ED with the tested prefix and option 11 or 21. Each half of the test
                // looks up the ED again; the prefix test comes first, so a missing ED ends the
                // check before IsOption is reached.
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(11)) ||
                   (Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(21))) {
                    return true;
                }
                else {
                    pb.SetEnable(false);
                    return false;
                }
            });
            debugSetCTLE.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "OperationBitrate") {
                    pb.SetText(t);
                    return true;
                }
                return false;
            });
            Add(debugSetCTLE);

            ParamLong debugSetCTLEValue = new ParamLong("SetCTLEValue", 0, 0, -12, 1);
            debugSetCTLEValue.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":INP:DATA:EQU:AMPL");
            debugSetCTLEValue.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(11)) ||
                    (Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(21))) {
                    // Beyond the ED check, the value is sent only at Gen3/4 (OperationBitrate
                    // index 2 or 3). At Gen1/2, or without a matching ED, it is reset to 0 and
                    // disabled instead.
                    ParamEnum debugParamOpBitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate");
                    if (debugParamOpBitrate.ToString() == "2" || debugParamOpBitrate.ToString() == "3") {
                        return true;
                    } 
                }
                // Setting the value sends it again through this check, so it is set only when it
                // is not 0 already.
                if (pb.ToString() != "0") {
                    pb.SetText("0");
                }
                pb.SetEnable(false);
                return false;

            });
            // SetCTLE at index 2 or 3 enables the value, and OFF (index 0 or 1) disables it. The
            // send condition above can still disable it again.
            debugSetCTLEValue.SetDependentParamChanged((pb, m, k, t) => {
                if (m == "SeqPCIe" && k == "SetCTLE") {
                    ParamLong paramSetCTLEValue = (ParamLong)pb;
                    if (t == "2" || t == "3") {
                        paramSetCTLEValue.SetEnable(true);
                    } else {
                        paramSetCTLEValue.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(debugSetCTLEValue);

            // The four ED controls from here on share one rule: they are sent only to an ED with
            // the tested prefix. Unlike the PPG-gated parameters, they are not disabled when
            // skipped.
            ParamEnum debugControlSpeedAccess = new ParamEnum("ControlSpeedAccess");
            debugControlSpeedAccess.AddItem("Normal", "0");
            debugControlSpeedAccess.AddItem("Extended", "1");
            debugControlSpeedAccess.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SYST:SPE:ACC");
            debugControlSpeedAccess.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    return false;
                }
            });
            Add(debugControlSpeedAccess);

            // ED (0) or PCIe Logic (1). Control132ClkIqfilter, ControlA02ClkModSet and
            // ControlA02ClkPhaseSet offer the same pair under their own headers.
            ParamEnum debugControl132ClkAuto = new ParamEnum("Control132ClkAuto");
            debugControl132ClkAuto.AddItem("ED", "0");
            debugControl132ClkAuto.AddItem("PCIe Logic", "1");
            debugControl132ClkAuto.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SYST:CLOC:AUT");
            debugControl132ClkAuto.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    return false;
                }
            });
            Add(debugControl132ClkAuto);

            ParamEnum debugControl132ClkIqfilter = new ParamEnum("Control132ClkIqfilter");
            debugControl132ClkIqfilter.AddItem("ED", "0");
            debugControl132ClkIqfilter.AddItem("PCIe Logic", "1");
            debugControl132ClkIqfilter.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SYST:CLOC:IQF");
            debugControl132ClkIqfilter.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    return false;
                }
            });
            Add(debugControl132ClkIqfilter);

            ParamEnum debugControlA02ClkModSet = new ParamEnum("ControlA02ClkModSet");
            debugControlA02ClkModSet.AddItem("ED", "0");
            debugControlA02ClkModSet.AddItem("PCIe Logic", "1");
            debugControlA02ClkModSet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SYST:CLOC:MSET");
            debugControlA02ClkModSet.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    return false;
                }
            });
            Add(debugControlA02ClkModSet);

            ParamEnum debugControlA02ClkPhaseSet = new ParamEnum("ControlA02ClkPhaseSet");
            debugControlA02ClkPhaseSet.AddItem("ED", "0");
            debugControlA02ClkPhaseSet.AddItem("PCIe Logic", "1");
            debugControlA02ClkPhaseSet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.ED, ":SYST:CLOC:PSET");
            debugControlA02ClkPhaseSet.SetScpiSetCommandCondition((pb, moduleElement) => {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true)) {
                    return true;
                } else {
                    return false;
                }
            });
            Add(debugControlA02ClkPhaseSet);

            // The BER measurement times have no SCPI format. Their first numbers fall from Gen1 to
            // Gen4: 400, 200, 125 and 63.
            ParamULong param32GBerMeasurementTimeGen1 = new ParamULong("BerMeasurementTimeGen1", 400, 1000, 1, 1);
            Add(param32GBerMeasurementTimeGen1);
            
            ParamULong param32GBerMeasurementTimeGen2 = new ParamULong("BerMeasurementTimeGen2", 200, 1000, 1, 1);
            Add(param32GBerMeasurementTimeGen2);

            ParamULong param32GBerMeasurementTimeGen3 = new ParamULong("BerMeasurementTimeGen3", 125, 1000, 1, 1);
            Add(param32GBerMeasurementTimeGen3);

            ParamULong param32GBerMeasurementTimeGen4 = new ParamULong("BerMeasurementTimeGen4", 63, 1000, 1, 1);
            Add(param32GBerMeasurementTimeGen4);

            // All four timeout values share the same numbers (50, 1000, 1, 1) and have no SCPI
            // format.
            ParamULong param32GBerMeasurementTimeOutGen1 = new ParamULong("BerMeasurementTimeOutGen1", 50, 1000, 1, 1);
            Add(param32GBerMeasurementTimeOutGen1);

            ParamULong param32GBerMeasurementTimeOutGen2 = new ParamULong("BerMeasurementTimeOutGen2", 50, 1000, 1, 1);
            Add(param32GBerMeasurementTimeOutGen2);

            ParamULong param32GBerMeasurementTimeOutGen3 = new ParamULong("BerMeasurementTimeOutGen3", 50, 1000, 1, 1);
            Add(param32GBerMeasurementTimeOutGen3);

            ParamULong param32GBerMeasurementTimeOutGen4 = new ParamULong("BerMeasurementTimeOutGen4", 50, 1000, 1, 1);
            Add(param32GBerMeasurementTimeOutGen4);

            // Error count threshold with no SCPI format.
            ParamULong param32GErrorCountThreshold = new ParamULong("ErrorCountThreshold", 1, 1000, 0, 1);
            Add(param32GErrorCountThreshold);

            // The only enum here built with AddItem(text) alone: it has no argument and no
            // command.
            ParamEnum param32GMeasurementCycle = new ParamEnum("MeasurementCycle");
            param32GMeasurementCycle.AddItem("Single");
            param32GMeasurementCycle.AddItem("Repeat");
            Add(param32GMeasurementCycle);

            // Kept last, after every Add and every construction-time SetEnable call, so it runs on
            // the final construction state.
            StoreEnableParams();
		}

        /// <summary>
        /// Runs the base sync, then replays OperationBitratePpg. That parameter and
        /// PpgOutputBitrateSel are left out of sync, so the replay lets the handlers that listen to
        /// the bitrate react to the value now held.
        /// </summary>
        public override void  SyncWithUnit() {
            base.SyncWithUnit();
            ParamEnum debugParamOperationBitratePpg = GetParamEnum("OperationBitratePpg");
            // The current index text is saved first, so the same selection comes back; for example
            // "3" is cleared and then set to "3" again.
            string text = debugParamOperationBitratePpg.ToString();
            // The blank uses the dependency-free setter, so no handler reacts to the empty value.
            // The following SetText is then a change from blank to the saved index.
            debugParamOperationBitratePpg.SetTextWithoutDependency("");
            debugParamOperationBitratePpg.SetText(text);
        }

        /// <summary>
        /// Clears the results (SetSQA's JtlTable) of the "Meas_JTL" measurement. The as-cast yields
        /// null when its measure state is of another type, and then nothing happens.
        /// </summary>
        public static void ClearJTL() {
            // Called from OperationBitratePpg's own change handler, so every bitrate change runs
            // this lookup.
            ElleVan.Measure.JTL.StateMeasure st = Meas.Get(Meas.State.S_Measure, "Meas_JTL") as ElleVan.Measure.JTL.StateMeasure;
            if (st == null) { return; }
            ((ElleVan.Model.Param.Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable")).ClearResultAll();
        }
    }
}
