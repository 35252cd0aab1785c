/*
 * Builds the SCPI command table for the SeqPCIe sequence module. It first records keyword
 * abbreviations, then creates each command object, attaches argument and reply conversions, limit
 * lists and callbacks, and registers it with AddCommand. CmdParam commands read and write a named
 * parameter directly. CmdBase commands send sets through inline lambdas and queries through the
 * static methods at the end of the class. Those handlers share state only through the static Meas,
 * Models and Conts accessors, so link state, BER state and stored values are read live on each
 * call. The DESign commands and INITialize work on the same six edit models, so INITialize
 * restores the values the DESign commands change.
 */
using System.Collections.Generic;

using Framework;
using Framework.Command;
using Framework.Param;


namespace SeqPCIe.SCPI
{
    /// <summary>
    /// Command pack keyed by the string passed to the base constructor; all setup happens in the
    /// constructor, so the set of commands is fixed once the object is built.
    /// </summary>
    public class ScpiPackSeqPCIe : ScpiPackBase
    {
        /// <summary>
        /// Builds the whole table in this order: abbreviations, sequence control, specification and
        /// loopback settings, INITialize, pattern settings, DESign editing, BER display and
        /// measurement, and the GUI-linked sequence settings.
        /// </summary>
        public ScpiPackSeqPCIe(string key) : base(key)
        {
            // Each pair links a short keyword to its full mixed-case form, which lets command
            // paths such as ":LTR:SEQ:STAR" below be written with short forms; pairs whose two
            // forms are equal, such as SKP, FS or TS, register keywords that have no longer
            // spelling.
            AddAbbreviation("LTR", "LTRaining");
            AddAbbreviation("SOUR", "SOURce");
            AddAbbreviation("SEQ", "SEQuence");
            AddAbbreviation("STAR", "STARt");
            AddAbbreviation("BITR", "BITRate");
            AddAbbreviation("INIT", "INITialize");
            AddAbbreviation("DSYM", "DSYMbol");
            AddAbbreviation("LTHR", "LTHRough");
            AddAbbreviation("PATT", "PATTern");
            AddAbbreviation("DSCR", "DSCRamble");
            AddAbbreviation("SKP", "SKP");
            AddAbbreviation("LINK", "LINKnum");
            AddAbbreviation("LAN", "LANenum");
            AddAbbreviation("DES", "DESign");
            AddAbbreviation("FS", "FS");
            AddAbbreviation("LF", "LF");
            AddAbbreviation("SRIS", "SRIS");
            AddAbbreviation("PACT", "PACTive");
            AddAbbreviation("TS", "TS");
            AddAbbreviation("PRES", "PRESet");
            AddAbbreviation("FTS", "FTS");
            AddAbbreviation("REI", "REIeos");
            AddAbbreviation("INT", "INTerval");
            AddAbbreviation("SYMB", "SYMBol");
            AddAbbreviation("DSTR", "DSTReam");
            AddAbbreviation("USTR", "USTReam");
            AddAbbreviation("LENG", "LENGth");
            AddAbbreviation("PREC", "PRECursor");
            AddAbbreviation("CURS", "CURSor");
            AddAbbreviation("POSC", "POSCursor");
            AddAbbreviation("UPR", "UPReset");
            AddAbbreviation("SPEC", "SPECification");
            AddAbbreviation("FSW", "FSWing");
            AddAbbreviation("LFR", "LFRequency");
            AddAbbreviation("SLEN", "SLENgth");
            AddAbbreviation("CONF", "CONFiguration");
            AddAbbreviation("REC", "RECovery");
            AddAbbreviation("IDL", "IDLe");
            AddAbbreviation("LENT", "LENTry");
            AddAbbreviation("STAT", "STATe");
            AddAbbreviation("OTH", "OTHer");
            AddAbbreviation("MEAS", "MEASure");
            AddAbbreviation("SENS", "SENSe");
            AddAbbreviation("DISP", "DISPlay");
            AddAbbreviation("STAT", "STATe");
            AddAbbreviation("CALC", "CALCulate");
            AddAbbreviation("EAL", "EALarm");
            AddAbbreviation("RES", "RESult");


            // :LTRaining:SEQuence:START                // SEQ開始
            CmdMeas start = new CmdMeas(":LTR:SEQ:STAR", "Meas_SeqPCIe", CmdMeas.Type.ONORMAL);
            // The start command runs the measurement named Meas_SeqPCIe; its link-limit list holds
            // ERR and UNLINKED and its jitter-tolerance list holds JTOL_MEAS, both evaluated by
            // CmdBase rather than by code in this class.
            start.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.ERR, CmdBase.L_LIM.UNLINKED });
            start.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.JTOL_MEAS });
            AddCommand(start);

            // :LTRaining:SEQuence:STOP                 // SEQ停止
            CmdBase stop = new CmdBase(":LTR:SEQ:STOP");
            // Stop has the same jitter-tolerance limit as start plus the BER_MEAS limit, but no
            // link-limit list, so its own callback decides what to do from the current link state.
            stop.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.JTOL_MEAS });
            stop.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.BER_MEAS });
            stop.Set_SetCallBack(arg =>
            {
                // Stop takes no arguments; any argument returns INCORRECT_NUM_PARAM before the
                // link state is read.
                if (arg.Count != 0)
                {
                    return CmdBase.RET.INCORRECT_NUM_PARAM;
                }

                // SeqPCIe起動中
                if (Meas.GetLinkState() == Meas.LState.LINKED)
                {
                    Meas.Unlink("Meas_SeqPCIe");
                    return CmdBase.RET.COMPLETED;
                }
                // BER実施中
                else if (Meas.GetLinkState() == Meas.LState.BUSY)
                {
                    Meas.Stop();
                    return CmdBase.RET.COMPLETED;
                }
                else
                {
                    return CmdBase.RET.INTERNAL_ILLEGAL;
                }
            });
            AddCommand(stop);

            // :LTRaining:SEQuence:STATe                // SEQ開始有無状態問い合わせ
            CmdBase seqState = new CmdBase(":LTR:SEQ:STAT");
            // Query only: no set callback is attached, so the reply always comes from
            // SeqConf_STAT.
            seqState.Set_QueryCallBack(SeqConf_STAT);
            AddCommand(seqState);

            // :LTRaining:SEQuence:SPECification             // 規格
            CmdParam spec = new CmdParam(":LTR:SEQ:SPEC", "SeqPCIe", "OperationBitratePpg");
            // Arguments REV1 to REV4 are stored in OperationBitratePpg as the texts 2.5, 5.0, 8.0
            // and 16.0, and the reply conversions map a stored text back; for example
            // ":LTR:SEQ:SPEC REV3" stores "8.0", and a query while "16.0" is stored replies REV4.
            spec.AddArgConvert("REV1", "2.5");
            spec.AddArgConvert("REV2", "5.0");
            spec.AddArgConvert("REV3", "8.0");
            spec.AddArgConvert("REV4", "16.0");
            spec.AddRepConvert("2.5", "REV1");
            spec.AddRepConvert("5.0", "REV2");
            spec.AddRepConvert("8.0", "REV3");
            spec.AddRepConvert("16.0", "REV4");
            AddCommand(spec);

            // :LTRaining:SEQuence:LTHRough          // ループバックスルー
            CmdBase lthr = new CmdBase(":LTR:SEQ:LTHR");
            // Long forms CONFiguration and RECovery are converted so the set callback below only
            // compares against CONF and REC.
            lthr.AddArgConvert("CONFiguration", "CONF");
            lthr.AddArgConvert("RECovery", "REC");
            lthr.Set_QueryCallBack(SeqConf_LTHR);
            lthr.Set_SetCallBack(arg =>
            {
                // Exactly one argument is accepted.
                if (arg.Count != 1)
                {
                    return CmdBase.RET.INCORRECT_NUM_PARAM;
                }

                // speed=Rec11は不可
                if (Models.GetParamEnum(PInfo.Key.SeqPCIe, PInfo.SeqPCIe.OperationBitratePpg).ToString() == "0"
                    && arg[0] == "REC")
                {
                    return CmdBase.RET.INTERNAL_ILLEGAL;
                }
                // speed16はConfig不可
                if (Models.GetParamEnum(PInfo.Key.SeqPCIe, PInfo.SeqPCIe.OperationBitratePpg).ToString() == "3"
                    && arg[0] == "CONF")
                {
                    return CmdBase.RET.INTERNAL_ILLEGAL;
                }

                ParamEnum eParamEnum = Models.GetParamEnum(PInfo.Key.SeqPCIe, PInfo.SeqPCIe.LoopbackThrough);
                // A disabled LoopbackThrough parameter rejects every set, whatever the argument.
                if (!eParamEnum.GetEnable())
                {
                    return CmdBase.RET.INTERNAL_ILLEGAL;
                }

                // The argument text is mapped to an enum item string; text that matches no item
                // gives null and INVALID_PARAM.
                string eEnum = eParamEnum.GetEnumItemFromText(arg[0]);
                if (eEnum == null)
                {
                    return CmdBase.RET.INVALID_PARAM;
                }

                // The item string is parsed as an integer index to check visibility, so an item
                // that exists but is hidden is refused with INTERNAL_ILLEGAL instead of
                // INVALID_PARAM.
                if (!eParamEnum.IsItemVisible(int.Parse(eEnum)))
                {
                    return CmdBase.RET.INTERNAL_ILLEGAL;
                }

                // The value is written only after every check passes, so a refused set leaves
                // LoopbackThrough unchanged.
                eParamEnum.SetText(eEnum);
                return CmdBase.RET.COMPLETED;
            });
            AddCommand(lthr);

            // :LTRaining:SEQuence:INITialize
            CmdBase init = new CmdBase(":LTR:SEQ:INIT");
            // INITialize has the same link-limit and jitter-tolerance lists as the sequence start
            // command.
            init.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.ERR, CmdBase.L_LIM.UNLINKED });
            init.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.JTOL_MEAS });
            init.AddArgConvert("CONFiguration", "CONF");
            init.AddArgConvert("RECovery", "REC");
            init.Set_SetCallBack(arg =>
            {
                // With no arguments every edit model that the DESign commands write is reset to
                // defaults: G1 configuration, G2 configuration and recovery, G3 configuration and
                // recovery, and G4 recovery.
                if (arg.Count == 0)
                {
                    Models.GetModel(MODEL.SeqPCIeEdit_G1Cfg).SetDefaultSettings();
                    Models.GetModel(MODEL.SeqPCIeEdit_G2Cfg).SetDefaultSettings();
                    Models.GetModel(MODEL.SeqPCIeEdit_G2Rcvy).SetDefaultSettings();
                    Models.GetModel(MODEL.SeqPCIeEdit_G3Cfg).SetDefaultSettings();
                    Models.GetModel(MODEL.SeqPCIeEdit_G3Rcvy).SetDefaultSettings();
                    Models.GetModel(MODEL.SeqPCIeEdit_G4Rcvy).SetDefaultSettings();
                    return CmdBase.RET.COMPLETED;
                }
                else if (arg.Count == 1)
                {
                    // One argument names a revision, either as REV1 to REV4 or as a rate text with
                    // a G suffix such as 2.5G, and resets every edit model of that revision; for
                    // example REV2 resets SeqPCIeEdit_G2Cfg and SeqPCIeEdit_G2Rcvy, while REV4
                    // resets only SeqPCIeEdit_G4Rcvy.
                    if (arg[0] == "REV1" || arg[0] == "2.5G")
                    {
                        Models.GetModel(MODEL.SeqPCIeEdit_G1Cfg).SetDefaultSettings();
                        return CmdBase.RET.COMPLETED;
                    }
                    else if (arg[0] == "REV2" || arg[0] == "5.0G")
                    {
                        Models.GetModel(MODEL.SeqPCIeEdit_G2Cfg).SetDefaultSettings();
                        Models.GetModel(MODEL.SeqPCIeEdit_G2Rcvy).SetDefaultSettings();
                        return CmdBase.RET.COMPLETED;
                    }
                    else if (arg[0] == "REV3" || arg[0] == "8.0G")
                    {
                        Models.GetModel(MODEL.SeqPCIeEdit_G3Cfg).SetDefaultSettings();
                        Models.GetModel(MODEL.SeqPCIeEdit_G3Rcvy).SetDefaultSettings();
                        return CmdBase.RET.COMPLETED;
                    }
                    else if (arg[0] == "REV4" || arg[0] == "16.0G")
                    {
                        Models.GetModel(MODEL.SeqPCIeEdit_G4Rcvy).SetDefaultSettings();
                        return CmdBase.RET.COMPLETED;
                    }
                    else
                    {
                        // Any other single argument, including the bare text 2.5 without the G
                        // suffix, returns INVALID_PARAM.
                        return CmdBase.RET.INVALID_PARAM;
                    }
                }
                else if (arg.Count == 2)
                {
                    // Two arguments reset one model chosen by revision and section; each test
                    // returns on a match, and the REV2 and REV3 tests appear twice, once for CONF
                    // and once for REC.
                    if (arg[0] == "REV1" || arg[0] == "2.5G")
                    {
                        if (arg[1] == "CONF")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G1Cfg).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    if (arg[0] == "REV2" || arg[0] == "5.0G")
                    {
                        if (arg[1] == "CONF")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G2Cfg).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    if (arg[0] == "REV2" || arg[0] == "5.0G")
                    {
                        if (arg[1] == "REC")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G2Rcvy).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    if (arg[0] == "REV3" || arg[0] == "8.0G")
                    {
                        if (arg[1] == "CONF")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G3Cfg).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    if (arg[0] == "REV3" || arg[0] == "8.0G")
                    {
                        if (arg[1] == "REC")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G3Rcvy).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    if (arg[0] == "REV4" || arg[0] == "16.0G")
                    {
                        if (arg[1] == "REC")
                        {
                            Models.GetModel(MODEL.SeqPCIeEdit_G4Rcvy).SetDefaultSettings();
                            return CmdBase.RET.COMPLETED;
                        }
                    }
                    // Pairs with no matching model, such as REV1 with REC or REV4 with CONF, fall
                    // through every test and return INVALID_PARAM without resetting anything.
                    return CmdBase.RET.INVALID_PARAM;
                }
                else
                {
                    // Three or more arguments are rejected.
                    return CmdBase.RET.INCORRECT_NUM_PARAM;
                }
            });
            AddCommand(init);

            // :SOURce:PATTern:TYPE
            CmdParam loopTestPtn = new CmdParam(":SOUR:PATT:TYPE", "SeqPCIe", "LoopbackTestPtn");
            // Both COMP and COMPliance are stored as COMP in LoopbackTestPtn.
            loopTestPtn.AddArgConvert("COMP", "COMP");
            loopTestPtn.AddArgConvert("COMPliance", "COMP");
            AddCommand(loopTestPtn);

            // :LTRaining:SEQuence:TEST:PATTern
            CmdParam patt = new CmdParam(":LTR:SEQ:TEST:PATT", "SeqPCIe", "ComplianceTestPtnSel");
            AddCommand(patt);

            // :LTRaining:SEQuence:DSYMbol
            CmdParam dsym = new CmdParam(":LTR:SEQ:DSYM", "SeqPCIe", "InsertDelaySymbolCPtn");
            // OFF and ON are stored as 0 and 1 in InsertDelaySymbolCPtn.
            dsym.AddArgConvert("OFF", "0");
            dsym.AddArgConvert("ON", "1");
            AddCommand(dsym);

            // :SOURce:PATTern:PRBS:LENGth
            CmdParam len = new CmdParam(":SOUR:PATT:PRBS:LENG", "SeqPCIe", "UserTestTxPtnPrbs");
            AddCommand(len);

            // :LTRaining:SEQuence:DESign:REV1:CONFiguration
            CmdParam rev1Conf = new CmdParam(":LTR:SEQ:DES:REV1:CONF");
            // This CmdParam names no module parameter; instead each long keyword is reduced to a
            // short token, and AssignArgToModelParam ties each token to one parameter of
            // SeqPCIeEdit_G1Cfg, the model that INITialize REV1 resets.
            rev1Conf.AddArgConvert("DQUite", "DQU");
            rev1Conf.AddArgConvert("DACTive", "DACT");
            rev1Conf.AddArgConvert("PACTive", "PACT");
            rev1Conf.AddArgConvert("PCONfiguration", "PCON");
            rev1Conf.AddArgConvert("LEMaster", "LEM");
            rev1Conf.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G1Cfg, PInfo.SeqPCIeEdit.SeqG1DQuite);
            rev1Conf.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G1Cfg, PInfo.SeqPCIeEdit.SeqG1DActive);
            rev1Conf.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G1Cfg, PInfo.SeqPCIeEdit.SeqG1PActive);
            rev1Conf.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G1Cfg, PInfo.SeqPCIeEdit.SeqG1PConfig);
            rev1Conf.AssignArgToModelParam("LEM", MODEL.SeqPCIeEdit_G1Cfg, PInfo.SeqPCIeEdit.SeqG1LEntry);
            AddCommand(rev1Conf);

            // :LTRaining:SEQuence:DESign:REV2:CONFiguration
            CmdParam rev2Conf = new CmdParam(":LTR:SEQ:DES:REV2:CONF");
            // Same scheme for the REV2 configuration model; LEM1, LEMC and LEM2 are tied to
            // SeqG2LEntry, SeqG2LEChange and SeqG2LEntry5G respectively.
            rev2Conf.AddArgConvert("DQUite", "DQU");
            rev2Conf.AddArgConvert("DACTive", "DACT");
            rev2Conf.AddArgConvert("PACTive", "PACT");
            rev2Conf.AddArgConvert("PCONfiguration", "PCON");
            rev2Conf.AddArgConvert("LEMaster1", "LEM1");
            rev2Conf.AddArgConvert("LEMChange", "LEMC");
            rev2Conf.AddArgConvert("LEMaster2", "LEM2");
            rev2Conf.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2DQuite);
            rev2Conf.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2DActive);
            rev2Conf.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2PActive);
            rev2Conf.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2PConfig);
            rev2Conf.AssignArgToModelParam("LEM1", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2LEntry);
            rev2Conf.AssignArgToModelParam("LEMC", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2LEChange);
            rev2Conf.AssignArgToModelParam("LEM2", MODEL.SeqPCIeEdit_G2Cfg, PInfo.SeqPCIeEdit.SeqG2LEntry5G);
            AddCommand(rev2Conf);

            // :LTRaining:SEQuence:DESign:REV2:RECovery
            CmdParam rev2Rec = new CmdParam(":LTR:SEQ:DES:REV2:REC");
            // REV2 recovery adds the tokens CLIS through RRCT2 and LEM on top of the four tokens
            // shared with configuration, all tied to SeqPCIeEdit_G2Rcvy.
            rev2Rec.AddArgConvert("DQUite", "DQU");
            rev2Rec.AddArgConvert("DACTive", "DACT");
            rev2Rec.AddArgConvert("PACTive", "PACT");
            rev2Rec.AddArgConvert("PCONfiguration", "PCON");
            rev2Rec.AddArgConvert("CLIStart", "CLIS");
            rev2Rec.AddArgConvert("CLIaccept", "CLI");
            rev2Rec.AddArgConvert("CLAWait", "CLAW");
            rev2Rec.AddArgConvert("CLAaccept", "CLA");
            rev2Rec.AddArgConvert("CCOMplete", "CCOM");
            rev2Rec.AddArgConvert("CIDLe", "CIDL");
            rev2Rec.AddArgConvert("RRLock1", "RRL1");
            rev2Rec.AddArgConvert("RRCeqts2", "RRC2");
            rev2Rec.AddArgConvert("RSPeed", "RSP");
            rev2Rec.AddArgConvert("RRLock2", "RRL2");
            rev2Rec.AddArgConvert("RRCTs2", "RRCT2");
            rev2Rec.AddArgConvert("LEMaster", "LEM");
            rev2Rec.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyDQuite);
            rev2Rec.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyDActive);
            rev2Rec.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyPActive);
            rev2Rec.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyPConfig);
            rev2Rec.AssignArgToModelParam("CLIS", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCLinkwStart);
            rev2Rec.AssignArgToModelParam("CLI", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCLinkwAccept);
            rev2Rec.AssignArgToModelParam("CLAW", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCLaneWait);
            rev2Rec.AssignArgToModelParam("CLA", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCLaneAccept);
            rev2Rec.AssignArgToModelParam("CCOM", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCComplete);
            rev2Rec.AssignArgToModelParam("CIDL", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyCIdle);
            rev2Rec.AssignArgToModelParam("RRL1", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyRRLock_1);
            rev2Rec.AssignArgToModelParam("RRC2", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyRRCfgEqts2);
            rev2Rec.AssignArgToModelParam("RSP", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyRSpeed);
            rev2Rec.AssignArgToModelParam("RRL2", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyRRLock_2);
            rev2Rec.AssignArgToModelParam("RRCT2", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyRRCfgTs2);
            rev2Rec.AssignArgToModelParam("LEM", MODEL.SeqPCIeEdit_G2Rcvy, PInfo.SeqPCIeEdit.SeqG2ThrRcvyLEMasterTs1);
            AddCommand(rev2Rec);

            // :LTRaining:SEQuence:DESign:REV3:CONFiguration
            CmdParam rev3Conf = new CmdParam(":LTR:SEQ:DES:REV3:CONF");
            // REV3 configuration has the same tokens as REV2 configuration but binds them to the
            // SeqG3ThrCfg parameters of SeqPCIeEdit_G3Cfg, with LEM2 tied to SeqG3ThrCfgLEntry8G.
            rev3Conf.AddArgConvert("DQUite", "DQU");
            rev3Conf.AddArgConvert("DACTive", "DACT");
            rev3Conf.AddArgConvert("PACTive", "PACT");
            rev3Conf.AddArgConvert("PCONfiguration", "PCON");
            rev3Conf.AddArgConvert("LEMaster1", "LEM1");
            rev3Conf.AddArgConvert("LEMChange", "LEMC");
            rev3Conf.AddArgConvert("LEMaster2", "LEM2");
            rev3Conf.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgDQuite);
            rev3Conf.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgDActive);
            rev3Conf.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgPActive);
            rev3Conf.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgPConfig);
            rev3Conf.AssignArgToModelParam("LEM1", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgLEntry);
            rev3Conf.AssignArgToModelParam("LEMC", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgLEChange);
            rev3Conf.AssignArgToModelParam("LEM2", MODEL.SeqPCIeEdit_G3Cfg, PInfo.SeqPCIeEdit.SeqG3ThrCfgLEntry8G);
            AddCommand(rev3Conf);

            // :LTRaining:SEQuence:DESign:REV3:RECovery
            CmdParam rev3Rec = new CmdParam(":LTR:SEQ:DES:REV3:REC");
            // REV3 recovery has the REV2 recovery tokens plus REPH1 and RRL3, all tied to
            // SeqPCIeEdit_G3Rcvy.
            rev3Rec.AddArgConvert("DQUite", "DQU");
            rev3Rec.AddArgConvert("DACTive", "DACT");
            rev3Rec.AddArgConvert("PACTive", "PACT");
            rev3Rec.AddArgConvert("PCONfiguration", "PCON");
            rev3Rec.AddArgConvert("CLIStart", "CLIS");
            rev3Rec.AddArgConvert("CLIaccept", "CLI");
            rev3Rec.AddArgConvert("CLAWait", "CLAW");
            rev3Rec.AddArgConvert("CLAaccept", "CLA");
            rev3Rec.AddArgConvert("CCOMplete", "CCOM");
            rev3Rec.AddArgConvert("CIDLe", "CIDL");
            rev3Rec.AddArgConvert("RRLock1", "RRL1");
            rev3Rec.AddArgConvert("RRCeqts2", "RRC2");
            rev3Rec.AddArgConvert("RSPeed", "RSP");
            rev3Rec.AddArgConvert("RRLock2", "RRL2");
            rev3Rec.AddArgConvert("REPHase1", "REPH1");
            rev3Rec.AddArgConvert("RRLock3", "RRL3");
            rev3Rec.AddArgConvert("RRCTs2", "RRCT2");
            rev3Rec.AddArgConvert("LEMaster", "LEM");
            rev3Rec.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyDQuite);
            rev3Rec.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyDActive);
            rev3Rec.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyPActive);
            rev3Rec.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyPConfig);
            rev3Rec.AssignArgToModelParam("CLIS", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCLinkwStart);
            rev3Rec.AssignArgToModelParam("CLI", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCLinkwAccept);
            rev3Rec.AssignArgToModelParam("CLAW", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCLaneWait);
            rev3Rec.AssignArgToModelParam("CLA", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCLaneAccept);
            rev3Rec.AssignArgToModelParam("CCOM", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCComplete);
            rev3Rec.AssignArgToModelParam("CIDL", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyCIdle);
            rev3Rec.AssignArgToModelParam("RRL1", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRRLock_1);
            rev3Rec.AssignArgToModelParam("RRC2", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRRCfgEqts2);
            rev3Rec.AssignArgToModelParam("RSP", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRSpeed);
            rev3Rec.AssignArgToModelParam("RRL2", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRRLock_2);
            rev3Rec.AssignArgToModelParam("REPH1", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyREqPhase1);
            rev3Rec.AssignArgToModelParam("RRL3", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRRLock_3);
            rev3Rec.AssignArgToModelParam("RRCT2", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyRRCfgTs2);
            rev3Rec.AssignArgToModelParam("LEM", MODEL.SeqPCIeEdit_G3Rcvy, PInfo.SeqPCIeEdit.SeqG3ThrRcvyLEMasterTs1);
            AddCommand(rev3Rec);

            // :LTRaining:SEQuence:DESign:REV4:RECovery
            CmdParam rev4Rec = new CmdParam(":LTR:SEQ:DES:REV4:REC");
            // REV4 has only a recovery command, matching INITialize, which resets no REV4
            // configuration model; its repeated stages carry 1 and 2 suffixes, as in RRC21 and
            // RRC22, and PACT is tied to SeqG4ThrRcvyPActiveTs1.
            rev4Rec.AddArgConvert("DQUite", "DQU");
            rev4Rec.AddArgConvert("DACTive", "DACT");
            rev4Rec.AddArgConvert("PACTive", "PACT");
            rev4Rec.AddArgConvert("PCONfiguration", "PCON");
            rev4Rec.AddArgConvert("CLIStart", "CLIS");
            rev4Rec.AddArgConvert("CLIaccept", "CLI");
            rev4Rec.AddArgConvert("CLAWait", "CLAW");
            rev4Rec.AddArgConvert("CLAaccept", "CLA");
            rev4Rec.AddArgConvert("CCOMplete", "CCOM");
            rev4Rec.AddArgConvert("CIDLe", "CIDL");
            rev4Rec.AddArgConvert("RRLock1", "RRL1");
            rev4Rec.AddArgConvert("RRCeqts21", "RRC21");
            rev4Rec.AddArgConvert("RSPeed1", "RSP1");
            rev4Rec.AddArgConvert("RRLock2", "RRL2");
            rev4Rec.AddArgConvert("REPHase11", "REPH11");
            rev4Rec.AddArgConvert("RRLock3", "RRL3");
            rev4Rec.AddArgConvert("RRCTs21", "RRCT21");
            rev4Rec.AddArgConvert("RIDLe", "RIDL");
            rev4Rec.AddArgConvert("RRLock4", "RRL4");
            rev4Rec.AddArgConvert("RRCeqts22", "RRC22");
            rev4Rec.AddArgConvert("RSPeed2", "RSP2");
            rev4Rec.AddArgConvert("RRLock5", "RRL5");
            rev4Rec.AddArgConvert("REPHase12", "REPH12");
            rev4Rec.AddArgConvert("RRLock6", "RRL6");
            rev4Rec.AddArgConvert("RRCTs22", "RRCT22");
            rev4Rec.AddArgConvert("LEMaster", "LEM");
            rev4Rec.AssignArgToModelParam("DQU", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyDQuite);
            rev4Rec.AssignArgToModelParam("DACT", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyDActive);
            rev4Rec.AssignArgToModelParam("PACT", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyPActiveTs1);
            rev4Rec.AssignArgToModelParam("PCON", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyPConfig);
            rev4Rec.AssignArgToModelParam("CLIS", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCLinkwStart);
            rev4Rec.AssignArgToModelParam("CLI", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCLinkwAccept);
            rev4Rec.AssignArgToModelParam("CLAW", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCLaneWait);
            rev4Rec.AssignArgToModelParam("CLA", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCLaneAccept);
            rev4Rec.AssignArgToModelParam("CCOM", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCComplete);
            rev4Rec.AssignArgToModelParam("CIDL", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyCIdle);
            rev4Rec.AssignArgToModelParam("RRL1", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_1);
            rev4Rec.AssignArgToModelParam("RRC21", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRCfgEqts2_1);
            rev4Rec.AssignArgToModelParam("RSP1", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRSpeed_1);
            rev4Rec.AssignArgToModelParam("RRL2", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_2);
            rev4Rec.AssignArgToModelParam("REPH11", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyREqPhase1_1);
            rev4Rec.AssignArgToModelParam("RRL3", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_3);
            rev4Rec.AssignArgToModelParam("RRCT21", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRCfgTs2_1);
            rev4Rec.AssignArgToModelParam("RIDL", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRIdle);
            rev4Rec.AssignArgToModelParam("RRL4", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_4);
            rev4Rec.AssignArgToModelParam("RRC22", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRCfgEqts2_2);
            rev4Rec.AssignArgToModelParam("RSP2", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRSpeed_2);
            rev4Rec.AssignArgToModelParam("RRL5", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_5);
            rev4Rec.AssignArgToModelParam("REPH12", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyREqPhase1_2);
            rev4Rec.AssignArgToModelParam("RRL6", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRLock_6);
            rev4Rec.AssignArgToModelParam("RRCT22", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyRRCfgTs2_2);
            rev4Rec.AssignArgToModelParam("LEM", MODEL.SeqPCIeEdit_G4Rcvy, PInfo.SeqPCIeEdit.SeqG4ThrRcvyLEMasterTs1);
            AddCommand(rev4Rec);

            // :DISPlay:RESult:BER
            CmdBase disBer = new CmdBase(":DISP:RES:BER");
            // OFF and ON become 0 and 1 before the set callback, which then accepts only those two
            // texts.
            disBer.AddArgConvert("OFF", "0");
            disBer.AddArgConvert("ON", "1");
            disBer.Set_QueryCallBack(DISP_RES_BER);
            disBer.Set_SetCallBack(arg =>
            {
                if (arg.Count != 1)
                {
                    return CmdBase.RET.INCORRECT_NUM_PARAM;
                }
                // The controller registered as SeqPCIeConfig is fetched and cast on every set; its
                // BER monitor checkbox is the value this command writes and DISP_RES_BER reads
                // back.
                var cont = (Controller.Cont_SeqPCIeConfig)Conts.GetCont("SeqPCIeConfig");

                if (arg[0] == "0")
                {
                    cont.CheckBoxBerMonitorsetting(false);
                }
                else if (arg[0] == "1")
                {
                    cont.CheckBoxBerMonitorsetting(true);
                }
                else
                {
                    return CmdBase.RET.INVALID_PARAM;
                }

                return CmdBase.RET.COMPLETED;
            });
            AddCommand(disBer);

            // :CALCulate:DATA:EALarm
            CmdBase ealarm = new CmdBase(":CALC:DATA:EAL");
            // The quoted long form "JUDGe" becomes "JUDG", the text the query switch matches; the
            // double quotes are part of the argument text.
            ealarm.AddArgConvert("\"JUDGe\"", "\"JUDG\"");
            ealarm.Set_QueryCallBack(CALC_DATA_EAL);
            AddCommand(ealarm);

            //*********************************************************************************
            // :SENSe:MEASure:BERT:STARt
            CmdMeas berMeasStart = new CmdMeas(":SENS:MEAS:BER:STAR", "Meas_BerMeas", CmdMeas.Type.ONORMAL);
            // BER start runs Meas_BerMeas and lists CONNECTED, LINKED and ERR as link limits,
            // where the sequence start lists ERR and UNLINKED.
            berMeasStart.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.CONNECTED, CmdBase.L_LIM.LINKED, CmdBase.L_LIM.ERR });
            berMeasStart.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.JTOL_MEAS });
            berMeasStart.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.BER_MEAS });
            AddCommand(berMeasStart);

            //:SENSe:MEASure:BERT:STOP
            CmdMeas berMeasStop = new CmdMeas(":SENS:MEAS:BER:STOP", "Meas_BerMeas", CmdMeas.Type.OSTOP);
            // BER stop uses the OSTOP type on the same Meas_BerMeas name, with BER_IDLE as its
            // only limit.
            berMeasStop.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.BER_IDLE });
            AddCommand(berMeasStop);

            // :SENSe:MEASure:BERTest:STATe?
            CmdBase measState = new CmdBase(":SENS:MEAS:BER:STAT");
            // Query only; the reply comes from SENS_MEAS_BER_STAT.
            measState.Set_QueryCallBack(SENS_MEAS_BER_STAT);
            AddCommand(measState);

            //************ with GUI ***************
            // :LTRaining:SEQuence:SKP
            CmdParam skpIns = new CmdParam(":LTR:SEQ:SKP", "SeqPCIe", "SkpInsert");
            // The stored value is the inverse of the SCPI value: ON and 1 are stored as 0, OFF and
            // 0 as 1, and the reply conversions invert again, so ":LTR:SEQ:SKP ON" stores 0 and a
            // later query replies 1. The argument and reply tables must change together, or
            // queries report the opposite state.
            skpIns.AddArgConvert("OFF", "1");
            skpIns.AddArgConvert("ON", "0");
            skpIns.AddArgConvert("0", "1");
            skpIns.AddArgConvert("1", "0");
            skpIns.AddRepConvert("0", "1");
            skpIns.AddRepConvert("1", "0");
            AddCommand(skpIns);

            // :LTRaining:SEQuence:DSCRamble
            CmdParam dscr = new CmdParam(":LTR:SEQ:DSCR", "SeqPCIe", "DisableScrambling");
            // OFF and ON are stored as 0 and 1, the same mapping as DSYMbol, SRIS and REIeos.
            dscr.AddArgConvert("OFF", "0");
            dscr.AddArgConvert("ON", "1");
            AddCommand(dscr);

            // :LTRaining:SEQuence:LINKnum
            CmdParam linknum = new CmdParam(":LTR:SEQ:LINK", "SeqPCIe", "LinkNumber");
            // Link and lane number, full swing, low frequency, FTS count, PRBS length and both SKP
            // intervals are bare CmdParam bindings with no conversions registered here.
            AddCommand(linknum);

            // :LTRaining:SEQuence:LANEnum
            CmdParam lanenum = new CmdParam(":LTR:SEQ:LAN", "SeqPCIe", "LaneNumber");
            AddCommand(lanenum);

            // :LTRaining:SEQuence:FSWing
            CmdParam fullswing = new CmdParam(":LTR:SEQ:FSW", "SeqPCIe", "FullSwing");
            AddCommand(fullswing);

            // :LTRaining:SEQuence:LFRequency
            CmdParam lowfreq = new CmdParam(":LTR:SEQ:LFR", "SeqPCIe", "LowFrequency");
            AddCommand(lowfreq);

            // :LTRaining:SEQuence:SRIS
            CmdParam srisOnOff = new CmdParam(":LTR:SEQ:SRIS", "SeqPCIe", "SrisOnOff");
            srisOnOff.AddArgConvert("OFF", "0");
            srisOnOff.AddArgConvert("ON", "1");
            AddCommand(srisOnOff);

            // :LTRaining:SEQuence:PACTive:TS
            CmdParam polActTs = new CmdParam(":LTR:SEQ:PACT:TS", "SeqPCIe", "PollingActiveTsPtn");
            // TS1 and EQTS1 are stored as 0 and 1; LENTry:TS below uses the same mapping.
            polActTs.AddArgConvert("TS1", "0");
            polActTs.AddArgConvert("EQTS1", "1");
            AddCommand(polActTs);

            // :LTRaining:SEQuence:LENTry:TS
            CmdParam loopEnTs = new CmdParam(":LTR:SEQ:LENT:TS", "SeqPCIe", "LoopbackEntryTsPtn");
            loopEnTs.AddArgConvert("TS1", "0");
            loopEnTs.AddArgConvert("EQTS1", "1");
            AddCommand(loopEnTs);

            // :LTRaining:SEQuence:FTS
            CmdParam fts = new CmdParam(":LTR:SEQ:FTS", "SeqPCIe", "FtsNumber");
            AddCommand(fts);

            // :LTRaining:SEQuence:REIeos:INTerval
            CmdParam Rei = new CmdParam(":LTR:SEQ:REI:INT", "SeqPCIe", "ResetEieosInterval");
            Rei.AddArgConvert("OFF", "0");
            Rei.AddArgConvert("ON", "1");
            AddCommand(Rei);

            // :LTRaining:SEQuence:SKP:SLENgth:128B130B
            CmdParam skpLen128 = new CmdParam(":LTR:SEQ:SKP:SLEN:128B130B", "SeqPCIe", "SkpLengthG3_4");
            // Lengths 8 to 24 in steps of 4 are stored as indexes 0 to 4 and converted back on
            // query; for example 20 is stored as 3, and a stored 2 replies 16.
            skpLen128.AddArgConvert("8", "0");
            skpLen128.AddArgConvert("12", "1");
            skpLen128.AddArgConvert("16", "2");
            skpLen128.AddArgConvert("20", "3");
            skpLen128.AddArgConvert("24", "4");
            skpLen128.AddRepConvert("0", "8");
            skpLen128.AddRepConvert("1", "12");
            skpLen128.AddRepConvert("2", "16");
            skpLen128.AddRepConvert("3", "20");
            skpLen128.AddRepConvert("4", "24");
            AddCommand(skpLen128);

            // :LTRaining:SEQuence:SKP:INTerval:128B130B                
            CmdParam skpInter128 = new CmdParam(":LTR:SEQ:SKP:INT:128B130B", "SeqPCIe", "SkpIntervalG3_4");
            AddCommand(skpInter128);

            // :LTRaining:SEQuence:SKP:SLENgth:8B10B          // SKP長
            CmdParam skpLen8 = new CmdParam(":LTR:SEQ:SKP:SLEN:8B10B", "SeqPCIe", "SkpLengthG1_2");
            // The 8B10B length uses the same scheme with lengths 1 to 5 stored as indexes 0 to 4,
            // so an argument of 3 is stored as 2.
            skpLen8.AddArgConvert("1", "0");
            skpLen8.AddArgConvert("2", "1");
            skpLen8.AddArgConvert("3", "2");
            skpLen8.AddArgConvert("4", "3");
            skpLen8.AddArgConvert("5", "4");
            skpLen8.AddRepConvert("0", "1");
            skpLen8.AddRepConvert("1", "2");
            skpLen8.AddRepConvert("2", "3");
            skpLen8.AddRepConvert("3", "4");
            skpLen8.AddRepConvert("4", "5");
            AddCommand(skpLen8);

            // :LTRaining:SEQuence:SKP:INTerval:8B10B         // SKP間隔
            CmdParam skpInter8 = new CmdParam(":LTR:SEQ:SKP:INT:8B10B", "SeqPCIe", "SkpIntervalG1_2");
            AddCommand(skpInter8);
            //*************************************************
        }

        /// <summary>
        /// Answers the sequence state query from the live link state: BUSY replies 1, CONNECTED or
        /// UNLINKED replies 0, and LINKED replies 2. Any argument is rejected before the state is
        /// read.
        /// </summary>
        static CmdBase.RET SeqConf_STAT(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.INCORRECT_NUM_PARAM;
            }

            if (Meas.GetLinkState() == Meas.LState.BUSY)
            {
                reply = "1";
                return CmdBase.RET.COMPLETED;
            }
            else if (Meas.GetLinkState() == Meas.LState.CONNECTED || Meas.GetLinkState() == Meas.LState.UNLINKED)
            {
                reply = "0";
                return CmdBase.RET.COMPLETED;
            }
            else if (Meas.GetLinkState() == Meas.LState.LINKED)
            {
                reply = "2";
                return CmdBase.RET.COMPLETED;
            }
            // Reached for any link state not named above, with an empty reply.
            reply = "";
            return CmdBase.RET.MISMATCH_MODEL;
        }


        /// <summary>
        /// Takes no arguments and replies with whatever GetScpiArg gives for the current
        /// LoopbackThrough value, the parameter the set callback writes.
        /// </summary>
        static CmdBase.RET SeqConf_LTHR(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.INCORRECT_NUM_PARAM;
            }

            reply = Models.GetParamEnum(PInfo.Key.SeqPCIe, PInfo.SeqPCIe.LoopbackThrough).GetScpiArg();
            return CmdBase.RET.COMPLETED;
        }

        /// <summary>
        /// Reports the BER monitor checkbox on the SeqPCIeConfig controller as 1 when checked and 0
        /// otherwise, matching the 0 and 1 texts the set callback accepts.
        /// </summary>
        static CmdBase.RET DISP_RES_BER(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.INCORRECT_NUM_PARAM;
            }

            Controller.Cont_SeqPCIeConfig cont = (Controller.Cont_SeqPCIeConfig)Conts.GetCont("SeqPCIeConfig");
            if (cont.CheckBerMonitor())
            {
                reply = "1";
            }
            else
            {
                reply = "0";
            }
            return CmdBase.RET.COMPLETED;
        }

        /// <summary>
        /// Reads one BER result string chosen by a quoted keyword: JUDG, BER, EC or BITS, each from
        /// a SeqPCIeBerMeas parameter. Exactly one argument is required.
        /// </summary>
        static CmdBase.RET CALC_DATA_EAL(List<string> arg, out string reply)
        {
            if (arg.Count != 1)
            {
                reply = "";
                return CmdBase.RET.INCORRECT_NUM_PARAM;
            }

            // Keys must keep their double quotes; an unquoted BER or any other name returns
            // INVALID_PARAM with an empty reply.
            switch (arg[0])
            {
                case "\"JUDG\"":
                    reply = Models.GetParamString(PInfo.Key.SeqPCIeBerMeas, PInfo.SeqPCIeBerMeas.BerMeasurementJudge).ToString();
                    break;
                case "\"BER\"":
                    reply = Models.GetParamString(PInfo.Key.SeqPCIeBerMeas, PInfo.SeqPCIeBerMeas.BerMeasurementBer).ToString();
                    break;
                case "\"EC\"":
                    reply = Models.GetParamString(PInfo.Key.SeqPCIeBerMeas, PInfo.SeqPCIeBerMeas.BerMeasurementEc).ToString();
                    break;
                case "\"BITS\"":
                    reply = Models.GetParamString(PInfo.Key.SeqPCIeBerMeas, PInfo.SeqPCIeBerMeas.BerMeasurementBits).ToString();
                    break;
                default:
                    reply = "";
                    return CmdBase.RET.INVALID_PARAM;
            }
            // The result is wrapped in double quotes after the switch, so a stored text 1E-9
            // replies "1E-9" with the quotes included.
            reply = "\"" + reply + "\"";

            return CmdBase.RET.COMPLETED;
        }

        /// <summary>
        /// Reports the BER measurement state: BUSY replies 1, IDLE replies 0, and any other state
        /// returns MISMATCH_MODEL with an empty reply.
        /// </summary>
        static CmdBase.RET SENS_MEAS_BER_STAT(List<string> arg, out string reply)
        {
            // The module connection is checked before the argument count, so with no SeqPCIe
            // connection even a query with arguments returns INTERNAL_ILLEGAL instead of
            // INCORRECT_NUM_PARAM.
            ModuleElements.ConnectKey connectKey = Models.ModuleManager.GetConnectKey(ParamBase.ModType.SeqPCIe);
            if (connectKey == ModuleElements.ConnectKey.NONE)
            {
                reply = "";
                return CmdBase.RET.INTERNAL_ILLEGAL;
            }

            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.INCORRECT_NUM_PARAM;
            }

            if (Meas.GetBerMeasState() == Meas.BState.BUSY)
            {
                reply = "1";
                return CmdBase.RET.COMPLETED;
            }
            else if (Meas.GetBerMeasState() == Meas.BState.IDLE)
            {
                reply = "0";
                return CmdBase.RET.COMPLETED;
            }
            reply = "";
            return CmdBase.RET.MISMATCH_MODEL;
        }



    }

}
