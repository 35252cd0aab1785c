/*
 * Registers the remote SCPI command set for the PCIe link-training sequence, its BER measurement
 * and the settings behind them. The constructor first adds short/long header abbreviation pairs,
 * then builds one command object per header and hands it to AddCommand. Plain settings are
 * CmdParam objects bound to a model and parameter name, with ArgConvert and RepConvert tables
 * translating between remote text and stored values. Commands that need logic are CmdBase objects
 * with inline set callbacks and with query callbacks taken from the private static methods at the
 * end. Those callbacks read and change state through the static Models, Meas and Conts accessors,
 * so a reply shows whatever was last stored there. Settings that depend on the bit rate branch on
 * the OperationBitratePpg enum.
 */
using System;
using System.Collections.Generic;
using Framework;
using Framework.Command;
using Framework.Param;

namespace SeqPCIe.SCPI
{
    /// <summary>
    /// Command package for the PCIe sequence. All of its work happens in the constructor, which
    /// fills the command table held by ScpiPackBase.
    /// </summary>
    public class ScpiPackSeqPCIe : ScpiPackBase
    {
        /// <summary>
        /// Builds the whole command table. The abbreviations are added before any command is
        /// created. Each command is built in its own brace block so that the local name c can be
        /// reused for every command.
        /// </summary>
        public ScpiPackSeqPCIe(string key)
            : base(key)
        {
            // Each pair gives the short form first and then the long form. In the long form, the
            // upper-case letters spell out the short form. Pairs such as SKP, FS, LF, SRIS, TS,
            // FTS, MODE and DATA have identical forms, so they register a header that has only one
            // spelling.
            AddAbbreviation("ASE", "ASEarch");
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
            AddAbbreviation("CALC", "CALCulate");
            AddAbbreviation("EAL", "EALarm");
            AddAbbreviation("RES", "RESult");
            AddAbbreviation("TIM", "TIMe");
            AddAbbreviation("ECTH", "ECTHreshold");
            AddAbbreviation("MODE", "MODE");
            AddAbbreviation("MON", "MONitor");
            AddAbbreviation("DOUB", "DOUBle");
            AddAbbreviation("EIE", "EIEos");
            AddAbbreviation("FORM", "FORMat");
            AddAbbreviation("TXPR", "TXPReset");
            AddAbbreviation("IPR", "IPReset");
            AddAbbreviation("LPR", "LPReset");
            AddAbbreviation("HPR", "HPReset");
            AddAbbreviation("DEMP", "DEMPhasis");
            AddAbbreviation("EADD", "EADDition");
            AddAbbreviation("SING", "SINGle");
            AddAbbreviation("INP", "INPut");
            AddAbbreviation("DATA", "DATA");
            AddAbbreviation("EQU", "EQUalizer");
            AddAbbreviation("AMPL", "AMPLitude");
            AddAbbreviation("REM", "REMove");

            {
                /* :LTR:SEQ:STAR */
                var c = new CmdMeas(":LTR:SEQ:STAR", "Meas_SeqPCIe", CmdMeas.Type.START);
                // Starting the sequence runs the measurement registered under Meas_SeqPCIe. It
                // carries the same jitter-tolerance limit as STOP, plus a link limit naming the
                // training and linked states.
                c.SetJtolLimit(CmdBase.J_LIM.LIM_MEASURE);
                c.SetLinkLimit(CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED);
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:STOP */
                var c = new CmdBase(":LTR:SEQ:STOP");
                // Unlike START, STOP is a plain CmdBase. It adds a BER-measurement limit and
                // decides its action in the set callback that follows.
                c.SetJtolLimit(CmdBase.J_LIM.LIM_MEASURE);
                c.SetBERMeasLimit(CmdBase.B_LIM.LIM_MEASURE);
                c.Set_SetCallBack((arg) =>
                {
                    // STOP takes no parameters. Any argument is rejected before the link state is
                    // read.
                    if (arg.Count != 0) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // The action depends on the link state. A sequence that has reached L_Linked is
                    // released with Unlink on the same measurement key that START uses, while a
                    // running one (L_Training) is stopped. In any other state there is nothing to
                    // stop, so the command is refused.
                    if (Meas.GetLinkState() == Meas.LState.L_Linked) { Meas.Unlink("Meas_SeqPCIe"); return CmdBase.RET.RT_OK; }
                    if (Meas.GetLinkState() == Meas.LState.L_Training) { Meas.Stop(); return CmdBase.RET.RT_OK; }
                    return CmdBase.RET.RT_E_SETTINGCONFLICT;
                });
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:STAT */
                var c = new CmdBase(":LTR:SEQ:STAT");
                // The query reports the sequence state as a number. The mapping is in
                // QF_LTSEQ_STAT.
                c.Set_QueryCallBack(QF_LTSEQ_STAT);
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SPEC */
                var c = new CmdParam(":LTR:SEQ:SPEC", "SeqPCIe", "OperationBitratePpg");
                // The REVn names are turned into bit-rate text before they reach
                // OperationBitratePpg, and RepConvert turns that text back into REVn for the
                // reply. For example, REV3 is stored as 8.0 and is read back as REV3.
                c.AddArgConvert("REV1", "2.5");
                c.AddArgConvert("REV2", "5.0");
                c.AddArgConvert("REV3", "8.0");
                c.AddArgConvert("REV4", "16.0");
                c.AddRepConvert("2.5", "REV1");
                c.AddRepConvert("5.0", "REV2");
                c.AddRepConvert("8.0", "REV3");
                c.AddRepConvert("16.0", "REV4");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:LTHR */
                var c = new CmdBase(":LTR:SEQ:LTHR");
                // The long spellings are reduced to CONF and REC before the set callback runs. The
                // callback and the INIT handler therefore compare only the short forms.
                c.AddArgConvert("CONFiguration", "CONF");
                c.AddArgConvert("RECovery", "REC");
                c.Set_QueryCallBack(QF_LTSEQ_LTHR);
                c.Set_SetCallBack((arg) =>
                {
                    if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // Recovery loopback is refused when the OperationBitratePpg enum reads "0".
                    // Configuration is still allowed in that state. The check runs before
                    // LoopbackThrough is touched, so a refused request changes nothing.
                    if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString()=="0" & arg[0]=="REC")//Onoff
                        {return CmdBase.RET.RT_E_SETTINGCONFLICT;}

                    // The selection is written only after three checks. The enum must be enabled.
                    // The text must name an item, because a null index means an unknown value and
                    // gives PARAMERROR. The item must be visible, because a hidden item gives
                    // SETTINGCONFLICT.
                    ParamEnum pls = Models.GetParamEnum("SeqPCIe", "LoopbackThrough");
                    if (!pls.GetEnable()) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                    string idx = pls.GetEnumItemFromText(arg[0]);
                    if (idx == null) { return CmdBase.RET.RT_E_PARAMERROR; }
                    if (!pls.IsItemVisible(int.Parse(idx))) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                    pls.SetText(idx);
                    return CmdBase.RET.RT_OK;
                });
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:INIT */
                var c = new CmdBase(":LTR:SEQ:INIT");
                // INIT carries the same link and jitter-tolerance limits as START. Defaults cannot
                // be reloaded under conditions where START would be blocked.
                c.SetLinkLimit(CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED);
                c.SetJtolLimit(CmdBase.J_LIM.LIM_MEASURE);
                c.AddArgConvert("CONFiguration", "CONF");
                c.AddArgConvert("RECovery", "REC");
                c.Set_SetCallBack((arg) =>
                {
                    // With no argument, all seven sequence edit models (one Cfg model for each of
                    // G1 to G4, and Rcvy models for G2 to G4) are reset to their defaults in one
                    // call.
                    if (arg.Count == 0)
                    {
                        Models.GetModel("SeqPCIeEdit_G1Cfg").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G2Cfg").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G2Rcvy").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G3Cfg").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G3Rcvy").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G4Cfg").SetDefaultSettings();
                        Models.GetModel("SeqPCIeEdit_G4Rcvy").SetDefaultSettings();
                        return CmdBase.RET.RT_OK;
                    }
                    else if (arg.Count == 1)
                    {
                        // A single argument picks one generation. It may be written as REVn or as
                        // the speed text, for example 5.0G. REV2 to REV4 reset both the Cfg and
                        // the Rcvy model for that generation. REV1 resets only G1Cfg, because no
                        // G1 recovery model is referenced.
                        if (arg[0] == "REV1" | arg[0] == "2.5G")
                        {
                            Models.GetModel("SeqPCIeEdit_G1Cfg").SetDefaultSettings();
                            return CmdBase.RET.RT_OK;
                        }
                        else if (arg[0] == "REV2" | arg[0] == "5.0G")
                        {
                            Models.GetModel("SeqPCIeEdit_G2Cfg").SetDefaultSettings();
                            Models.GetModel("SeqPCIeEdit_G2Rcvy").SetDefaultSettings();
                            return CmdBase.RET.RT_OK;
                        }
                        else if (arg[0] == "REV3" | arg[0] == "8.0G")
                        {
                            Models.GetModel("SeqPCIeEdit_G3Cfg").SetDefaultSettings();
                            Models.GetModel("SeqPCIeEdit_G3Rcvy").SetDefaultSettings();
                            return CmdBase.RET.RT_OK;
                        }
                        else if (arg[0] == "REV4" | arg[0] == "16.0G")
                        {
                            Models.GetModel("SeqPCIeEdit_G4Cfg").SetDefaultSettings();
                            Models.GetModel("SeqPCIeEdit_G4Rcvy").SetDefaultSettings();
                            return CmdBase.RET.RT_OK;
                        }
                        else
                        {
                            return CmdBase.RET.RT_E_PARAMERROR;
                        }
                    }
                    else if (arg.Count == 2)
                    {
                        // With two arguments, each pair of generation and CONF/REC selects exactly
                        // one model. REV1 has only a CONF branch, so REV1 REC matches nothing,
                        // falls through every test and ends in PARAMERROR.
                        if (arg[0] == "REV1" | arg[0] == "2.5G")
                        {
                            if (arg[1] == "CONF")
                            {
                                Models.GetModel("SeqPCIeEdit_G1Cfg").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV2" | arg[0] == "5.0G")
                        {
                            if (arg[1] == "CONF")
                            {
                                Models.GetModel("SeqPCIeEdit_G2Cfg").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV2" | arg[0] == "5.0G")
                        {
                            if (arg[1] == "REC")
                            {
                                Models.GetModel("SeqPCIeEdit_G2Rcvy").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV3" | arg[0] == "8.0G")
                        {
                            if (arg[1] == "CONF")
                            {
                                Models.GetModel("SeqPCIeEdit_G3Cfg").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV3" | arg[0] == "8.0G")
                        {
                            if (arg[1] == "REC")
                            {
                                Models.GetModel("SeqPCIeEdit_G3Rcvy").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV4" | arg[0] == "16.0G")
                        {
                            if (arg[1] == "CONF")
                            {
                                Models.GetModel("SeqPCIeEdit_G4Cfg").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        if (arg[0] == "REV4" | arg[0] == "16.0G")
                        {
                            if (arg[1] == "REC")
                            {
                                Models.GetModel("SeqPCIeEdit_G4Rcvy").SetDefaultSettings();
                                return CmdBase.RET.RT_OK;
                            }
                        }
                        // Reached for any unknown generation text and for any second word other
                        // than CONF or REC. Two words that do not match leave every model
                        // unchanged.
                        return CmdBase.RET.RT_E_PARAMERROR;
                    }
                    // Three or more arguments are refused outright.
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                });
                AddCommand(c);
            }
            {
                /* :SOUR:PATT:TYPE */
                var c = new CmdParam(":SOUR:PATT:TYPE", "SeqPCIe", "LoopbackTestPtn");
                // Both the short and the long spelling are reduced to COMP before the value
                // reaches LoopbackTestPtn.
                c.AddArgConvert("COMP", "COMP");
                c.AddArgConvert("COMPliance", "COMP");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:TEST:PATT */
                var c = new CmdParam(":LTR:SEQ:TEST:PATT", "SeqPCIe", "ComplianceTestPtnSel");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:DSYM */
                var c = new CmdParam(":LTR:SEQ:DSYM", "SeqPCIe", "InsertDelaySymbolCPtn");
                // Switch words are turned into the 0/1 index of the InsertDelaySymbolCPtn enum.
                // The same OFF/ON to 0/1 pattern recurs on several settings below.
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                // ----- PATTERN
                /* :SOUR:PATT:PRBS:LENG */
                var c = new CmdParam(":SOUR:PATT:PRBS:LENG", "SeqPCIe", "UserTestTxPtnPrbs");
                AddCommand(c);
            }

            // ----- SEQUENCE COMMAND
            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV1:CONF");
                // The DES commands are created without a model. Instead, each argument keyword is
                // routed to its own parameter through AssignArgToModelParam. Both DQUite and
                // DQUiet reduce to DQU, so either spelling reaches SeqG1DQuiet.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("LEMaster", "LEM");
                // Every REV1 CONF keyword writes into SeqPCIeEdit_G1Cfg, which is the model that
                // INIT REV1 resets.
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G1Cfg", "SeqG1DQuiet");                                   //Rev.1.0 Config-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G1Cfg", "SeqG1DActive");                                  //Rev.1.0 Config-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G1Cfg", "SeqG1PActive");                                  //Rev.1.0 Config-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G1Cfg", "SeqG1PConfig");                                  //Rev.1.0 Config-PConfig
                c.AssignArgToModelParam("LEM", "SeqPCIeEdit_G1Cfg", "SeqG1LEntry");                                    //Rev.1.0 Config-LMaterer
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV2:CONF");
                // The REV2 configuration list replaces the single LEMaster of REV1 with LEMaster1,
                // LEMChange and LEMaster2. These map to three separate G2Cfg parameters.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("LEMaster1", "LEM1");
                c.AddArgConvert("LEMChange", "LEMC");
                c.AddArgConvert("LEMaster2", "LEM2");
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G2Cfg", "SeqG2DQuiet");                                   //Rev.2.0 Config-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G2Cfg", "SeqG2DActive");                                  //Rev.2.0 Config-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G2Cfg", "SeqG2PActive");                                  //Rev.2.0 Config-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G2Cfg", "SeqG2PConfig");                                  //Rev.2.0 Config-PConfig
                c.AssignArgToModelParam("LEM1", "SeqPCIeEdit_G2Cfg", "SeqG2LEntry");                                   //Rev.2.0 Config-LMatererEntry
                c.AssignArgToModelParam("LEMC", "SeqPCIeEdit_G2Cfg", "SeqG2LEChange");                                 //Rev.2.0 Config-LMatererChange
                c.AssignArgToModelParam("LEM2", "SeqPCIeEdit_G2Cfg", "SeqG2LEntry5G");                                 //Rev.2.0 Config-LMatererEntry2
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV2:REC");
                // The recovery lists extend the configuration states with the CLI, CLA, CCOM, CIDL
                // and RR keywords. Each keyword reduces to a short token and then maps to a
                // parameter in SeqPCIeEdit_G2Rcvy.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("CLIStart", "CLIS");
                c.AddArgConvert("CLIaccept", "CLI");
                c.AddArgConvert("CLAWait", "CLAW");
                c.AddArgConvert("CLAaccept", "CLA");
                c.AddArgConvert("CCOMplete", "CCOM");
                c.AddArgConvert("CIDLe", "CIDL");
                c.AddArgConvert("RRLock1", "RRL1");
                c.AddArgConvert("RRCeqts2", "RRC2");
                c.AddArgConvert("RSPeed", "RSP");
                c.AddArgConvert("RRLock2", "RRL2");
                c.AddArgConvert("RRCTs2", "RRCT2");
                c.AddArgConvert("LEMaster", "LEM");
                // All REV2 REC keywords target SeqPCIeEdit_G2Rcvy, the model that INIT REV2 REC
                // resets.
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyDQuiet");                      //Rev.2.0 RECOVERY-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyDActive");                     //Rev.2.0 RECOVERY-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyPActive");                     //Rev.2.0 RECOVERY-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyPConfig");                     //Rev.2.0 RECOVERY-PConfig
                c.AssignArgToModelParam("CLIS", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCLinkwStart");                 //Rev.2.0 RECOVERY-CLinkwithStart
                c.AssignArgToModelParam("CLI", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCLinkwAccept");                 //Rev.2.0 RECOVERY-CLinkwithAccept
                c.AssignArgToModelParam("CLAW", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCLaneWait");                   //Rev.2.0 RECOVERY-CLaneWait
                c.AssignArgToModelParam("CLA", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCLaneAccept");                 //Rev.2.0 RECOVERY-CLaneAccept
                c.AssignArgToModelParam("CCOM", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCComplete");                  //Rev.2.0 RECOVERY-CComplete
                c.AssignArgToModelParam("CIDL", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyCIdle");                      //Rev.2.0 RECOVERY-CIdle
                c.AssignArgToModelParam("RRL1", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyRRLock_1");                   //Rev.2.0 RECOVERYNext-RRLock1
                c.AssignArgToModelParam("RRC2", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyRRCfgEqts2");                 //Rev.2.0 RECOVERYNext-RRContEqts2
                c.AssignArgToModelParam("RSP", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyRSpeed");                      //Rev.2.0 RECOVERYNext-RSpeed
                c.AssignArgToModelParam("RRL2", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyRRLock_2");                   //Rev.2.0 RECOVERYNext-RRLock2
                c.AssignArgToModelParam("RRCT2", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyRRCfgTs2");                  //Rev.2.0 RECOVERYNext-RRContTs2
                c.AssignArgToModelParam("LEM", "SeqPCIeEdit_G2Rcvy", "SeqG2ThrRcvyLEMasterTs1");                 //Rev.2.0 RECOVERYNext-LMasterTs1
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV3:CONF");
                // The REV3 configuration list matches REV2 keyword for keyword. Only the target
                // model changes to SeqPCIeEdit_G3Cfg, and the third entry parameter is named
                // SeqG3ThrCfgLEntry8G.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("LEMaster1", "LEM1");
                c.AddArgConvert("LEMChange", "LEMC");
                c.AddArgConvert("LEMaster2", "LEM2");
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgDQuiet");                                 //Rev3.0 Config-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgDActive");                                //Rev3.0 Config-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgPActive");                                //Rev3.0 Config-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgPConfig");                                //Rev3.0 Config-PConfig
                c.AssignArgToModelParam("LEM1", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgLEntry");                                 //Rev3.0 Config-LMatererEntry
                c.AssignArgToModelParam("LEMC", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgLEChange");                               //Rev3.0 Config-LMatererChange
                c.AssignArgToModelParam("LEM2", "SeqPCIeEdit_G3Cfg", "SeqG3ThrCfgLEntry8G");                               //Rev3.0 Config-LMatererEntry2
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV3:REC");
                // The REV3 recovery list adds REPHase1 and RRLock3 to the REV2 list. That gives
                // nineteen keywords, all routed into SeqPCIeEdit_G3Rcvy.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("CLIStart", "CLIS");
                c.AddArgConvert("CLIaccept", "CLI");
                c.AddArgConvert("CLAWait", "CLAW");
                c.AddArgConvert("CLAaccept", "CLA");
                c.AddArgConvert("CCOMplete", "CCOM");
                c.AddArgConvert("CIDLe", "CIDL");
                c.AddArgConvert("RRLock1", "RRL1");
                c.AddArgConvert("RRCeqts2", "RRC2");
                c.AddArgConvert("RSPeed", "RSP");
                c.AddArgConvert("RRLock2", "RRL2");
                c.AddArgConvert("REPHase1", "REPH1");
                c.AddArgConvert("RRLock3", "RRL3");
                c.AddArgConvert("RRCTs2", "RRCT2");
                c.AddArgConvert("LEMaster", "LEM");
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyDQuiet");                      //Rev3.0 RECOVERY-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyDActive");                     //Rev3.0 RECOVERY-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyPActive");                     //Rev3.0 RECOVERY-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyPConfig");                     //Rev3.0 RECOVERY-PConfig
                c.AssignArgToModelParam("CLIS", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCLinkwStart");                 //Rev3.0 RECOVERY-CLinkwithStart
                c.AssignArgToModelParam("CLI", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCLinkwAccept");                 //Rev3.0 RECOVERY-CLinkwithAccept
                c.AssignArgToModelParam("CLAW", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCLaneWait");                   //Rev3.0 RECOVERY-CLaneWait
                c.AssignArgToModelParam("CLA", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCLaneAccept");                 //Rev3.0 RECOVERY-CLaneAccept
                c.AssignArgToModelParam("CCOM", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCComplete");                  //Rev3.0 RECOVERY-CComplete
                c.AssignArgToModelParam("CIDL", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyCIdle");                      //Rev3.0 RECOVERY-CIdle
                c.AssignArgToModelParam("RRL1", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRRLock_1");                   //Rev3.0 RECOVERYNext-RRLock1
                c.AssignArgToModelParam("RRC2", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRRCfgEqts2");                 //Rev3.0 RECOVERYNext-RRContEqts2
                c.AssignArgToModelParam("RSP", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRSpeed");                      //Rev3.0 RECOVERYNext-RSpeed
                c.AssignArgToModelParam("RRL2", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRRLock_2");                   //Rev3.0 RECOVERYNext-RRLock2
                c.AssignArgToModelParam("REPH1", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyREqPhase1");                 //Rev3.0 RECOVERYNext-RevPhase1
                c.AssignArgToModelParam("RRL3", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRRLock_3");                   //Rev3.0 RECOVERYNext-RRLock3
                c.AssignArgToModelParam("RRCT2", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyRRCfgTs2");                  //Rev3.0 RECOVERYNext-RRContTs2
                c.AssignArgToModelParam("LEM", "SeqPCIeEdit_G3Rcvy", "SeqG3ThrRcvyLEMasterTs1");                 //Rev3.0 RECOVERYNext-LMasterTs1
                AddCommand(c);
            }


            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV4:CONF");
                // The REV4 configuration list has the same keywords as REV2 and REV3, routed into
                // SeqPCIeEdit_G4Cfg.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("LEMaster1", "LEM1");
                c.AddArgConvert("LEMChange", "LEMC");
                c.AddArgConvert("LEMaster2", "LEM2");
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgDQuiet");                                 //Rev4.0 Config-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgDActive");                                //Rev4.0 Config-DActive
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgPActive");                                //Rev4.0 Config-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgPConfig");                                //Rev4.0 Config-PConfig
                c.AssignArgToModelParam("LEM1", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgLEntry");                                 //Rev4.0 Config-LMatererEntry
                c.AssignArgToModelParam("LEMC", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgLEChange");                               //Rev4.0 Config-LMatererChange
                c.AssignArgToModelParam("LEM2", "SeqPCIeEdit_G4Cfg", "SeqG4ThrCfgLEntry16G");                              //Rev4.0 Config-LMatererEntry2
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:DES */
                var c = new CmdParam(":LTR:SEQ:DES:REV4:REC");
                // The REV4 recovery list repeats the RR, RSP, REPH and RRCT steps twice, once with
                // suffix 1 and once with suffix 2, and adds RIDLe between the two runs. For
                // example, RSPeed1 reduces to RSP1 and RSPeed2 to RSP2, and each writes its own _1
                // or _2 parameter.
                c.AddArgConvert("DQUite", "DQU");
                c.AddArgConvert("DQUiet", "DQU");
                c.AddArgConvert("DACTive", "DACT");
                c.AddArgConvert("PACTive", "PACT");
                c.AddArgConvert("PCONfiguration", "PCON");
                c.AddArgConvert("CLIStart", "CLIS");
                c.AddArgConvert("CLIaccept", "CLI");
                c.AddArgConvert("CLAWait", "CLAW");
                c.AddArgConvert("CLAaccept", "CLA");
                c.AddArgConvert("CCOMplete", "CCOM");
                c.AddArgConvert("CIDLe", "CIDL");
                c.AddArgConvert("RRLock1", "RRL1");
                c.AddArgConvert("RRCeqts21", "RRC21");
                c.AddArgConvert("RSPeed1", "RSP1");
                c.AddArgConvert("RRLock2", "RRL2");
                c.AddArgConvert("REPHase11", "REPH11");
                c.AddArgConvert("RRLock3", "RRL3");
                c.AddArgConvert("RRCTs21", "RRCT21");
                c.AddArgConvert("RIDLe", "RIDL");
                c.AddArgConvert("RRLock4", "RRL4");
                c.AddArgConvert("RRCeqts22", "RRC22");
                c.AddArgConvert("RSPeed2", "RSP2");
                c.AddArgConvert("RRLock5", "RRL5");
                c.AddArgConvert("REPHase12", "REPH12");
                c.AddArgConvert("RRLock6", "RRL6");
                c.AddArgConvert("RRCTs22", "RRCT22");
                c.AddArgConvert("LEMaster", "LEM");
                c.AssignArgToModelParam("DQU", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyDQuiet");                      //Rev4.0 RECOVERY-Dquiet
                c.AssignArgToModelParam("DACT", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyDActive");                     //Rev4.0 RECOVERY-DActive
                // For REV4 only, PACT is routed to SeqG4ThrRcvyPActiveTs1 rather than to a
                // parameter named PActive as in the other generations.
                c.AssignArgToModelParam("PACT", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyPActiveTs1");                  //Rev4.0 RECOVERY-PActive
                c.AssignArgToModelParam("PCON", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyPConfig");                     //Rev4.0 RECOVERY-PConfig
                c.AssignArgToModelParam("CLIS", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCLinkwStart");                 //Rev4.0 RECOVERY-CLinkwithStart
                c.AssignArgToModelParam("CLI", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCLinkwAccept");                 //Rev4.0 RECOVERY-CLinkwithAccept
                c.AssignArgToModelParam("CLAW", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCLaneWait");                   //Rev4.0 RECOVERY-CLaneWait
                c.AssignArgToModelParam("CLA", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCLaneAccept");                 //Rev4.0 RECOVERY-CLaneAccept
                c.AssignArgToModelParam("CCOM", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCComplete");                  //Rev4.0 RECOVERY-CComplete
                c.AssignArgToModelParam("CIDL", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyCIdle");                      //Rev4.0 RECOVERY-CIdle
                c.AssignArgToModelParam("RRL1", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_1");                   //Rev4.0 RECOVERYNext-RRLock1
                c.AssignArgToModelParam("RRC21", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRCfgEqts2_1");              //Rev4.0 RECOVERYNext-RRContEqts2
                c.AssignArgToModelParam("RSP1", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRSpeed_1");                   //Rev4.0 RECOVERYNext-RSpeed
                c.AssignArgToModelParam("RRL2", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_2");                   //Rev4.0 RECOVERYNext-RRLock2
                c.AssignArgToModelParam("REPH11", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyREqPhase1_1");              //Rev4.0 RECOVERYNext-RevPhase1
                c.AssignArgToModelParam("RRL3", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_3");                   //Rev4.0 RECOVERYNext-RRLock3
                c.AssignArgToModelParam("RRCT21", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRCfgTs2_1");               //Rev4.0 RECOVERYNext-RRContTs2
                c.AssignArgToModelParam("RIDL", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRIdle");                      //Rev4.0 RECOVERYNext-RIdle
                c.AssignArgToModelParam("RRL4", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_4");                   //Rev4.0 RECOVERYNext-RRLock4
                c.AssignArgToModelParam("RRC22", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRCfgEqts2_2");              //Rev4.0 RECOVERYNext-RRContEqts2
                c.AssignArgToModelParam("RSP2", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRSpeed_2");                   //Rev4.0 RECOVERYNext-RSpeed
                c.AssignArgToModelParam("RRL5", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_5");                   //Rev4.0 RECOVERYNext-RRLock5
                c.AssignArgToModelParam("REPH12", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyREqPhase1_2");              //Rev4.0 RECOVERYNext-RevPhase1
                c.AssignArgToModelParam("RRL6", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRLock_6");                   //Rev4.0 RECOVERYNext-RRLock6
                c.AssignArgToModelParam("RRCT22", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyRRCfgTs2_2");               //Rev4.0 RECOVERYNext-RRContTs2
                c.AssignArgToModelParam("LEM", "SeqPCIeEdit_G4Rcvy", "SeqG4ThrRcvyLEMasterTs1");                 //Rev4.0 RECOVERYNext-LMasterTs1
                AddCommand(c);
            }
            {
                /* :DISP:RES:BER */
                var c = new CmdBase(":DISP:RES:BER");
                // OFF and ON are turned into 0 and 1 before the callback runs. The callback
                // therefore tests only those two strings.
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                c.Set_QueryCallBack(QF_DISP_RES_BER);
                c.Set_SetCallBack((arg) =>
                {
                    if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // The BER display switch is not a model parameter. It is changed through the
                    // SeqPCIeConfig controller, which is fetched again on every call.
                    Controller.Cont_SeqPCIeConfig cont = (Controller.Cont_SeqPCIeConfig)Conts.GetCont("SeqPCIeConfig");

                    // After conversion, only "0" and "1" are valid. Any other text, such as 2,
                    // gives PARAMERROR without calling the controller.
                    if (arg[0]== "0")
                    {
                        cont.CheckBoxBerMonitorsetting(false);//Onoff
                    }
                    else if (arg[0]== "1")
                    {
                        cont.CheckBoxBerMonitorsetting(true);//Onoff

                    }
                    else
                    {
                        return CmdBase.RET.RT_E_PARAMERROR;
                    }
                    return CmdBase.RET.RT_OK;
                });
                AddCommand(c);
            }
            {
                // ----- SEQUENCE:JUDGEMENT
                /* :CALC:DATA:EAL */
                var c = new CmdBase(":CALC:DATA:EAL");
                // The item names arrive as quoted strings, so the conversion keys include the
                // quote characters. "JUDGe" reduces to "JUDG", which is the case label in
                // QF_CALC_DATA_EAL.
                c.AddArgConvert("\"JUDGe\"", "\"JUDG\"");
                c.AddArgConvert("\"PSLoss\"", "\"PSL\"");
                c.AddArgConvert("\"CLOSs\"", "\"CLOS\"");
                // Only the query form is registered. The command has no set callback.
                c.Set_QueryCallBack(QF_CALC_DATA_EAL);
                AddCommand(c);
            }
            // ----- SEQUENCE:TRAINING_MEAS inside
            {
                /* :SENS:MEAS:BER:STAR */
                var c = new CmdMeas(":SENS:MEAS:BER:STAR", "Meas_BerMeas", CmdMeas.Type.START);
                c.SetJtolLimit(CmdBase.J_LIM.LIM_MEASURE);
                c.SetLinkLimit(CmdBase.L_LIM.LIM_NONE, CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING);
                c.SetBERMeasLimit(CmdBase.B_LIM.LIM_MEASURE);
                AddCommand(c);
            }
            {
                /* :SENS:MEAS:BER:STOP */
                var c = new CmdMeas(":SENS:MEAS:BER:STOP", "Meas_BerMeas", CmdMeas.Type.STOP);
                c.SetBERMeasLimit(CmdBase.B_LIM.LIM_IDLE);
                c.SetAdjustingAccept(true);
                AddCommand(c);
            }
            {
                /* :SENS:MEAS:BER:STAT */
                var c = new CmdBase(":SENS:MEAS:BER:STAT");
                // The state query is also accepted while adjusting, so progress can be polled at
                // that point.
                c.SetAdjustingAccept(true);
                c.Set_QueryCallBack(QF_BER_MEAS_STAT);
                AddCommand(c);
            }
            {
                /* :SENS:MEAS:BER:TIM */
                var c = new CmdBase(":SENS:MEAS:BER:TIM");
                c.Set_QueryCallBack(QF_BER_MEAS_TIME);
                c.Set_SetCallBack((arg) =>
                {
                    // The time is stored separately for each generation. The parameter written is
                    // chosen by the current OperationBitratePpg value: "0" selects Gen1, "1"
                    // selects Gen2, "2" selects Gen3, and any other value selects Gen4.
                    if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                        if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "0")
                        {
                            if (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen1").GetEnable())
                            { 
                                // A disabled time parameter gives SETTINGCONFLICT. An enabled one
                                // stores the value only when CheckAndSetArgValue accepts it, and a
                                // false result is reported as PARAMERROR.
                                return (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen1").CheckAndSetArgValue(arg[0]))? CmdBase.RET.RT_OK: CmdBase.RET.RT_E_PARAMERROR;
                            }
                            else { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        }
                        else if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "1")
                        {
                            if (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen2").GetEnable())
                            {
                            return (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen2").CheckAndSetArgValue(arg[0]))? CmdBase.RET.RT_OK: CmdBase.RET.RT_E_PARAMERROR;
                            }
                            else { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        }
                        else if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "2")
                        {
                            if (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen3").GetEnable())
                            {
                            return (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen3").CheckAndSetArgValue(arg[0]))? CmdBase.RET.RT_OK: CmdBase.RET.RT_E_PARAMERROR;
                            }
                            else { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        }
                        else
                        {
                            // The final else also catches enum values beyond "2", so every such
                            // value writes BerMeasurementTimeGen4.
                            if (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen4").GetEnable())
                            {
                            return (Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen4").CheckAndSetArgValue(arg[0]))? CmdBase.RET.RT_OK: CmdBase.RET.RT_E_PARAMERROR;
                            }
                            else { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        }
                });
                AddCommand(c);
            }
            {
                /* :SENS:MEAS:BER:ECTH */
                var c = new CmdParam(":SENS:MEAS:BER:ECTH", "SeqPCIe", "ErrorCountThreshold");
                AddCommand(c);
            }
            {
                /* :SENS:MEAS:BER:MODE */
                var c = new CmdParam(":SENS:MEAS:BER:MODE", "SeqPCIe", "MeasurementCycle");
                // Both SINGle and SING map to 0, and both REPeat and REP map to 1. The reply uses
                // the short forms SING and REP.
                c.AddArgConvert("SINGle", "0");
                c.AddArgConvert("SING", "0");
                c.AddArgConvert("REPeat", "1");
                c.AddArgConvert("REP", "1");
                c.AddRepConvert("0", "SING");
                c.AddRepConvert("1", "REP");
                AddCommand(c);
            }
            {   /* :SENS:MEAS:BER:MON */
                // The BER monitor mode is stored in the SeqPCIeBerMeas model, not in SeqPCIe.
                var c = new CmdParam(":SENS:MEAS:BER:MON","SeqPCIeBerMeas","BERMonitorMode");
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                c.AddRepConvert("ON", "1");
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP", "SeqPCIe", "SkpInsert");
                // SkpInsert is stored inverted against the remote value. ON and 1 store 0, and OFF
                // and 0 store 1. The RepConvert pairs swap the value back, so a stored 0 is
                // replied as 1.
                c.AddArgConvert("OFF", "1");
                c.AddArgConvert("ON", "0");
                c.AddArgConvert("0", "1");
                c.AddArgConvert("1", "0");
                c.AddRepConvert("0", "1");
                c.AddRepConvert("1", "0");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:DSCR */
                var c = new CmdParam(":LTR:SEQ:DSCR", "SeqPCIe", "DisableScrambling");
                // DisableScrambling uses the direct mapping: ON stores 1.
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:LINK */
                var c = new CmdParam(":LTR:SEQ:LINK", "SeqPCIe", "LinkNumber");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:LAN */
                var c = new CmdParam(":LTR:SEQ:LAN", "SeqPCIe", "LaneNumber");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:FSW */
                var c = new CmdParam(":LTR:SEQ:FSW", "SeqPCIe", "FullSwing");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:LFR */
                var c = new CmdParam(":LTR:SEQ:LFR", "SeqPCIe", "LowFrequency");
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:SRIS */
                var c = new CmdParam(":LTR:SEQ:SRIS", "SeqPCIe", "SrisOnOff");
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:PACT:TS */
                var c = new CmdParam(":LTR:SEQ:PACT:TS", "SeqPCIe", "PollingActiveTsPtn");
                // The TS1 and EQTS1 names are turned into enum indexes 0 and 1.
                c.AddArgConvert("TS1", "0");
                c.AddArgConvert("EQTS1", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:LENT:TS */
                var c = new CmdParam(":LTR:SEQ:LENT:TS", "SeqPCIe", "LoopbackEntryTsPtn");
                c.AddArgConvert("TS1", "0");
                c.AddArgConvert("EQTS1", "1");
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:FTS */
                var c = new CmdParam(":LTR:SEQ:FTS", "SeqPCIe", "FtsNumber");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REI */
                var c = new CmdParam(":LTR:SEQ:REI:INT", "SeqPCIe", "ResetEieosInterval");
                // The switch words set ResetEieosInterval through the usual OFF/ON to 0/1 mapping.
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:SLEN:128B130B", "SeqPCIe", "SkpLengthG3_4");
                // The SKP length for 128b/130b is given as 8, 12, 16, 20 or 24 and is stored as
                // index 0 to 4, in steps of 4. For example, 16 is stored as 2 and read back as 16.
                // Any other number has no conversion entry.
                c.AddArgConvert("8", "0");
                c.AddArgConvert("12", "1");
                c.AddArgConvert("16", "2");
                c.AddArgConvert("20", "3");
                c.AddArgConvert("24", "4");
                c.AddRepConvert("0", "8");
                c.AddRepConvert("1", "12");
                c.AddRepConvert("2", "16");
                c.AddRepConvert("3", "20");
                c.AddRepConvert("4", "24");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:INT:128B130B", "SeqPCIe", "SkpIntervalG3_4");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:SLEN:8B10B", "SeqPCIe", "SkpLengthG1_2");
                // The 8b/10b SKP length 1 to 5 is stored one lower, as 0 to 4. A stored 3 is
                // therefore replied as 4.
                c.AddArgConvert("1", "0");
                c.AddArgConvert("2", "1");
                c.AddArgConvert("3", "2");
                c.AddArgConvert("4", "3");
                c.AddArgConvert("5", "4");
                c.AddRepConvert("0", "1");
                c.AddRepConvert("1", "2");
                c.AddRepConvert("2", "3");
                c.AddRepConvert("3", "4");
                c.AddRepConvert("4", "5");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:INT:8B10B", "SeqPCIe", "SkpIntervalG1_2");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:DOUB:128B130B", "SeqPCIe", "SkpDoubleG3_4");
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:SKP */
                var c = new CmdParam(":LTR:SEQ:SKP:DOUB:8B10B", "SeqPCIe", "SkpDoubleG1_2");
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:EIE */
                var c = new CmdParam(":LTR:SEQ:EIE:FORM", "SeqPCIe", "EieosFor16G");
                AddCommand(c);
            }

            {
                /* :LTR:SEQ:TXPR */
                var c = new CmdParam(":LTR:SEQ:TXPR:IPR", "SeqPCIe", "TxDefaultPresetForGen1");
                // The loop builds 11 pairs for presets 0 to 10. For example, argument 7 becomes P7
                // on the way in, and P7 is replied as 7. The same loop is repeated for each preset
                // command below.
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:TXPR */
                var c = new CmdParam(":LTR:SEQ:TXPR:LPR", "SeqPCIe", "LoopbackPresetEnable");
                // Both spellings of AUTo and MANual are turned into 0 and 1.
                c.AddArgConvert("AUTo", "0");
                c.AddArgConvert("AUT", "0");
                c.AddArgConvert("MANual", "1");
                c.AddArgConvert("MAN", "1");
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:TXPR */
                var c = new CmdParam(":LTR:SEQ:TXPR:LPR:PRES", "SeqPCIe", "LoopbackPreset");
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV3 */
                var c = new CmdParam(":LTR:SEQ:REV3:DSTR:PRES", "SeqPCIe", "HostTxPresetGen3");
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV3 */
                var c = new CmdParam(":LTR:SEQ:REV3:DSTR:HPR", "SeqPCIe", "HostRxPresetHintGen3");
                // The receiver preset hint covers -12 to -6 inclusive, which is seven values.
                // Argument -9 becomes -9DB, and -9DB is replied as -9.
                for (int i = -12; i <= -6; i++)
                {
                    c.AddArgConvert(i.ToString(), i.ToString() + "DB");
                    c.AddRepConvert(i.ToString() + "DB", i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV3 */
                var c = new CmdParam(":LTR:SEQ:REV3:USTR:PRES", "SeqPCIe", "DUTTxPresetGen3");
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV3 */
                var c = new CmdParam(":LTR:SEQ:REV3:USTR:HPR", "SeqPCIe", "DUTRxPresetHintGen3");
                for (int i = -12; i <= -6; i++)
                {
                    c.AddArgConvert(i.ToString(), i.ToString() + "DB");
                    c.AddRepConvert(i.ToString() + "DB", i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV4 */
                var c = new CmdParam(":LTR:SEQ:REV4:DSTR:PRES", "SeqPCIe", "HostTxPresetGen4");
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV4 */
                var c = new CmdParam(":LTR:SEQ:REV4:USTR:PRES", "SeqPCIe", "DUTTxPresetGen4");
                for (int i = 0; i <= 10; i++)
                {
                    c.AddArgConvert(i.ToString(), "P" + i.ToString());
                    c.AddRepConvert("P" + i.ToString(), i.ToString());
                }
                AddCommand(c);
            }
            {
                /* :LTR:SEQ:REV2:DEMP */
                var c = new CmdParam(":LTR:SEQ:REV2:DEMP", "SeqPCIe", "DeemphasisForGen2");
                // The reply turns stored index 0 into -6.0 and index 1 into -3.5. The set callback
                // below does the reverse mapping itself.
                c.AddRepConvert("0", "-6.0");
                c.AddRepConvert("1", "-3.5");
                c.Set_SetCallBack((arg) =>
                {
                    if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // float.Parse throws on text that is not a number, so such input never reaches
                    // the value check. Both -6.0 and -3.5 are exact in float, so the equality
                    // tests match those inputs exactly.
                    float val = float.Parse(arg[0]);
                    if ((val == -6.0) || (val == -3.5))
                    {
                        ParamEnum pls = Models.GetParamEnum("SeqPCIe", "DeemphasisForGen2");
                        if (!pls.GetEnable()) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        // The accepted value is turned into index text, for example -3.5 becomes
                        // "1". That text then goes through the same enabled, lookup and visibility
                        // checks used for LoopbackThrough.
                        int arginfo = val == -6.0 ? 0 : 1;
                        string idx = pls.GetEnumItemFromText(arginfo.ToString());
                        if (idx == null) { return CmdBase.RET.RT_E_PARAMERROR; }
                        if (!pls.IsItemVisible(int.Parse(idx))) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        pls.SetText(idx);
                        return CmdBase.RET.RT_OK;
                    }
                    else { return CmdBase.RET.RT_E_PARAMERROR; }
                });
                AddCommand(c);
            }

            {
                /* :SOUR:PATT:EADD:SING */
                var c = new CmdBase(":SOUR:PATT:EADD:SING");
                c.Set_SetCallBack((arg) =>
                {
                    // Inserting an error takes no parameters.
                    if (arg.Count != 0) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // This command needs an SI PPG module. Without it, the
                    // command is refused before the BER state is examined.
                    if (!(Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true)) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }

                    if (Meas.GetBerMeasState() == Meas.BState.B_Measure)
                    {
                        // The SeqPCIe controller performs the insertion. When it returns false,
                        // the result is reported as SETTINGCONFLICT rather than OK.
                        Controller.Cont_SeqPCIe cont = (Controller.Cont_SeqPCIe)Conts.GetCont("SeqPCIe");
                        bool flag = cont.AddSingleError();
                        if (!flag) { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                        return CmdBase.RET.RT_OK;
                    }
                    else { return CmdBase.RET.RT_E_SETTINGCONFLICT; }
                });
                AddCommand(c);
            }

            // ----- SEQUENCE:ADJUSTING
            {
                /* :INP:DATA:EQU:AMPL */
                var c = new CmdParam(":INP:DATA:EQU:AMPL", "SeqPCIe", "SetCTLEValue");
                AddCommand(c);
            }

            {
                /* :SENS:MEAS:ASE */
                var c = new CmdParam(":SENS:MEAS:ASE", "SeqPCIe", "SeqAutoSearch");
                // Auto search follows the same OFF/ON to 0/1 mapping.
                c.AddArgConvert("OFF", "0");
                c.AddArgConvert("ON", "1");
                AddCommand(c);
            }
        }
        //----------  QUERY ---------------------
        
        private static CmdBase.RET QF_LTSEQ_STAT(List<string> arg, out string reply)
        {
            // The query takes no parameters. The reply is emptied before returning, because the
            // out parameter must be assigned on every path.
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            // The link state is mapped to a reply: L_Training gives "1", L_None or L_Unlinked gives "0", and
            // L_Linked gives "2". Any other state is an internal error with an empty reply.
            if (Meas.GetLinkState() == Meas.LState.L_Training)
            { 
                reply = "1";
                return CmdBase.RET.RT_OK;
            }
            else if (Meas.GetLinkState() == Meas.LState.L_None | Meas.GetLinkState() == Meas.LState.L_Unlinked)
            {
                reply = "0";
                return CmdBase.RET.RT_OK;
            }
            else if (Meas.GetLinkState() == Meas.LState.L_Linked)
            {

                reply = "2";
                return CmdBase.RET.RT_OK;
            }
            else
            {
                reply = "";
                return CmdBase.RET.RT_E_SYSTEMERROR;
            }
        }
        /// <summary>
        /// Returns the loopback-through selection in its remote form. The text comes from
        /// GetScpiArg on the same enum that the set callback writes.
        /// </summary>
        private static CmdBase.RET QF_LTSEQ_LTHR(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            reply = Models.GetParamEnum("SeqPCIe", "LoopbackThrough").GetScpiArg();
            return CmdBase.RET.RT_OK;
        }
        


        /// <summary>
        /// Asks the SeqPCIeConfig controller whether the BER monitor is on, and replies "1" or "0".
        /// This matches the values accepted by the set callback.
        /// </summary>
        private static CmdBase.RET QF_DISP_RES_BER(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }

            Controller.Cont_SeqPCIeConfig cont = (Controller.Cont_SeqPCIeConfig)Conts.GetCont("SeqPCIeConfig");
            if (cont.CheckBerMonitor())
                reply = "1";
            else
                reply = "0";

            return CmdBase.RET.RT_OK;
        }

        /// <summary>
        /// Returns one BER result item selected by a quoted name. The converted names "JUDG", "PSL"
        /// and "CLOS" and the literal "BER", "EC" and "BITS" are accepted. Any other name gives
        /// PARAMERROR with an empty reply.
        /// </summary>
        private static CmdBase.RET QF_CALC_DATA_EAL(List<string> arg, out string reply)
        {
            if (arg.Count != 1)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            // The switch compares the argument with its quotes included, so an unquoted BER does
            // not match any case.
            switch (arg[0])
            {
                case "\"JUDG\"":
                    reply = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementJudge").ToString();
                    break;
                case "\"BER\"":
                    reply = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer").ToString();
                    break;
                case "\"EC\"":
                    reply = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc").ToString();
                    break;
                case "\"BITS\"":
                    reply = Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits").ToString();
                    break;
                case "\"PSL\"":
                        // The checker flags are reported as words rather than numbers. An enum
                        // value of "1" gives Occur, and any other value gives Not Occur.
                        reply = (Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff").ToString()=="1")?"Occur":"Not Occur";//Onoff
                    break;
                case "\"CLOS\"":
                    reply = (Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff").ToString() == "1") ? "Occur" : "Not Occur";//Onoff
                    break;
                default:
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMERROR;
            }
            // Every successful reply is wrapped in double quotes. For example, PSL with
            // SyncCheckerOnOff at "1" returns "Occur" with its quotes.
            reply = "\"" + reply + "\"";
            return CmdBase.RET.RT_OK;
        }

        /// <summary>
        /// Reports whether a BER measurement is running. When no PPG connection key is present, it
        /// returns SETTINGCONFLICT before even the argument count is checked, so an extra argument
        /// is also reported as a conflict in that case.
        /// </summary>
        private static CmdBase.RET QF_BER_MEAS_STAT(List<string> arg, out string reply)
        {
            // Model state check (system model don't have this feature) error return
            Framework.ModuleElements.ConnectKey key = Models.ModuleManager.GetConnectKey(ParamBase.ModType.PPG);
            if (key == Framework.ModuleElements.ConnectKey.NONE) { reply = ""; return CmdBase.RET.RT_E_SETTINGCONFLICT; }

            if (arg.Count != 0) { reply = ""; return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
            // BER measurement state B_Measure gives "1" and B_Idle gives "0". Any other state
            // (B_None, no error detector) is reported as an internal error.
            if (Meas.GetBerMeasState() == Meas.BState.B_Measure) { reply = "1"; return CmdBase.RET.RT_OK; }
            if (Meas.GetBerMeasState() == Meas.BState.B_Idle) { reply = "0"; return CmdBase.RET.RT_OK; }
            reply = "";
            return CmdBase.RET.RT_E_SYSTEMERROR;                
        }

        /// <summary>
        /// Reads back the BER time for the current generation. It uses the same OperationBitratePpg
        /// branching as the set callback, so a value set and then queried refer to the same Gen
        /// parameter.
        /// </summary>
        private static CmdBase.RET QF_BER_MEAS_TIME(List<string> arg, out string reply)
        {
            if (arg.Count != 0) { reply = ""; return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
            if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "0")
            {
                reply = Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen1").ToString();
            }
            else if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "1")
            {
                reply = Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen2").ToString();
            }
            else if (Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString() == "2")
            {
                reply = Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen3").ToString();
            }
            else
            {
                // Any enum value other than "0", "1" or "2" reads Gen4. This mirrors the final
                // else of the set callback.
                reply = Models.GetParamNum("SeqPCIe", "BerMeasurementTimeGen4").ToString();
            }
            return CmdBase.RET.RT_OK;
        }
    }
}
