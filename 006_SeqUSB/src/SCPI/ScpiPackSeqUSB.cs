/*
 * Builds the SCPI command package for the USB sequence screen. The constructor first registers
 * short and long keyword pairs with AddAbbreviation, then creates one command object per SCPI
 * header and hands each to AddCommand. There are three kinds of command. CmdMeas objects name a
 * measurement and a START or STOP type. CmdParam objects bind a header to a model and parameter
 * name, with tables for converting arguments and replies. CmdBase objects carry inline query and
 * set delegates. Those delegates read and change state through Meas, Models and Conts, and report
 * their outcome as a CmdBase.RET code.
 */
using System;
using System.Collections.Generic;

using Framework;
using Framework.Command;
using Framework.Param;

namespace SeqUSB.SCPI
{
    //---------------------------
    /// <summary>
    /// SCPIパッケージ。
    /// </summary>
    //---------------------------
    public class ScpiPackSeqUSB : ScpiPackBase
    {
        //-------------------
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="key">キー文字列。</param>
        //-------------------
        public ScpiPackSeqUSB(string key)
            : base(key)
        {
            //========================================
            #region 引数略称を定義
            //========================================
            AddAbbreviation("LTR",      "LTRaining");
            // Each pair gives the short form first and the full keyword second, and the short form
            // is the uppercase prefix of the long one.
            AddAbbreviation("SOUR",     "SOURce");
            AddAbbreviation("SEQ",      "SEQuence");
            AddAbbreviation("STAR",     "STARt");
            AddAbbreviation("BITR",     "BITRate");
            AddAbbreviation("INIT",     "INITialize");
            AddAbbreviation("DSYM",     "DSYMbol");
            AddAbbreviation("LTHR",     "LTHRough");
            AddAbbreviation("PATT",     "PATTern");
            AddAbbreviation("DSCR",     "DSCRamble");
            // For SKP, FS, LF, SRIS, TS and FTS the short and long forms are identical, because
            // the whole keyword is uppercase.
            AddAbbreviation("SKP",      "SKP");
            AddAbbreviation("LINK",     "LINKnum");
            AddAbbreviation("LAN",      "LANenum");
            AddAbbreviation("DES",      "DESign");
            AddAbbreviation("FS",       "FS");
            AddAbbreviation("LF",       "LF");
            AddAbbreviation("SRIS",     "SRIS");
            AddAbbreviation("PACT",     "PACTive");
            AddAbbreviation("TS",       "TS");
            AddAbbreviation("PRES",     "PRESet");
            AddAbbreviation("FTS",      "FTS");
            AddAbbreviation("REI",      "REIeos");
            AddAbbreviation("INT",      "INTerval");
            AddAbbreviation("LOOP",     "LOOPback");
            AddAbbreviation("LOC",      "LOCal");
            AddAbbreviation("LENG",     "LENGth");
            AddAbbreviation("PREC",     "PRECursor");
            AddAbbreviation("CURS",     "CURSor");
            AddAbbreviation("POSC",     "POSCursor");
            AddAbbreviation("UPR",      "UPReset");
            AddAbbreviation("SPEC",     "SPECification");
            AddAbbreviation("FSW",      "FSWing");
            AddAbbreviation("LFR",      "LFRequency");
            AddAbbreviation("SLEN",     "SLENgth");
            AddAbbreviation("CONF",     "CONFiguration");
            AddAbbreviation("IDL",      "IDLe");
            AddAbbreviation("LENT",     "LENTry");
            AddAbbreviation("STAT",     "STATe");
            AddAbbreviation("WRES",     "WRESet");
            AddAbbreviation("TPER",     "TPERiod");
            AddAbbreviation("TBUR",     "TBURst");
            AddAbbreviation("TREP",     "TREPeat");
            AddAbbreviation("TIM",      "TIMe");
			AddAbbreviation("DISP",		"DISPlay");
			AddAbbreviation("RES",	    "RESult");
			AddAbbreviation("EAL",      "EALarm");
			AddAbbreviation("CALC",     "CALCulate");
			AddAbbreviation("SENS",     "SENSe");
            AddAbbreviation("MEAS",     "MEASure");
            AddAbbreviation("ECTH",     "ECTHreshold");
            AddAbbreviation("OUTP",     "OUTPut");
            AddAbbreviation("DEB",      "DEBug");
            AddAbbreviation("NWA",      "NWAit");
            AddAbbreviation("TRAN",     "TRANsmit");
            AddAbbreviation("EADD",     "EADDition");
            AddAbbreviation("MON",      "MONitor");
            AddAbbreviation("IPAD",     "IPADdress");
            #endregion

            //========================================
            #region SCPIコマンドを追加
            //========================================
            var cmdConnect          = new CmdMeas(":LTR:SEQ:STAR", "Meas_SeqUSB", CmdMeas.Type.START);
            // The sequence start command is tied to the measurement object "Meas_SeqUSB", the same
            // name the stop command passes to Meas.Unlink. It is given a J_LIM list and an L_LIM
            // list, and CmdBase applies these before the command runs.
            cmdConnect.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmdConnect.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            AddCommand(cmdConnect);
            
            var cmdDisconnect       = new CmdBase(":LTR:SEQ:STOP");
            cmdDisconnect.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmdDisconnect.Set_SetCallBack(delegate (List<string> arg)
            {
                // Any argument is rejected before the link state is read, so a stop with
                // parameters never tears anything down.
                if (arg.Count != 0 /* Numbers of expected argument. */)
                {
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                // The teardown depends on the state. A linked sequence is released by name through
                // Meas.Unlink, while a sequence still training is halted with Meas.Stop.
                if (Meas.GetLinkState() == Meas.LState.L_Linked)
                { // Processing when valid.
                    Meas.Unlink("Meas_SeqUSB" /* Name of obj. */);
                    return CmdBase.RET.RT_OK;
                }
                else if (Meas.GetLinkState() == Meas.LState.L_Training)
                { // Processing when valid.
                    Meas.Stop();
                    return CmdBase.RET.RT_OK;
                }
                else
                {
                    // Any other state, such as L_None or L_Unlinked, has nothing to stop, so the
                    // command reports a setting conflict rather than success.
                    return CmdBase.RET.RT_E_SETTINGCONFLICT;
                }
            });
            AddCommand(cmdDisconnect);

            var cmdGetConnectText   = new CmdBase(":LTR:SEQ:STAT");
            cmdGetConnectText.Set_QueryCallBack(delegate (List<string> arg, out string reply)
            {
                if (arg.Count != 0 /* Numbers of expected argument. */)
                {
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }
                
                // The query encodes the link state as a digit: training gives "1", unlinked or
                // none gives "0", and linked gives "2".
                if (Meas.GetLinkState() == Meas.LState.L_Training)
                {
                    reply = "1";
                    return CmdBase.RET.RT_OK;
                }
                else if (Meas.GetLinkState() == Meas.LState.L_Unlinked || Meas.GetLinkState() == Meas.LState.L_None)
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
                    // An LState value not covered above produces an empty reply with a system
                    // error.
                    reply = "";
                    return CmdBase.RET.RT_E_SYSTEMERROR;
                }
            });
            AddCommand(cmdGetConnectText);

            var cmdSetGeneration    = new CmdParam(":LTR:SEQ:SPEC", "SeqUSB", "UsbOperationBitratePpg");
            // GEN1 and 5.0G both store "5.0", and GEN2 and 10.0G both store "10.0". The reply
            // table maps stored values back to the GEN form, so a query after ":LTR:SEQ:SPEC
            // 10.0G" answers GEN2. This parameter also selects the Gen1 or Gen2 time used by
            // :SENS:MEAS:BER:TIM.
            cmdSetGeneration.AddArgConvert("GEN1",      "5.0");
            cmdSetGeneration.AddArgConvert("GEN2",      "10.0");
            cmdSetGeneration.AddArgConvert("5.0G",      "5.0");
            cmdSetGeneration.AddArgConvert("10.0G",     "10.0");
            cmdSetGeneration.AddArgConvert("REV1",      ""); // not  visible
            cmdSetGeneration.AddArgConvert("REV2",      ""); // not  visible
            cmdSetGeneration.AddRepConvert("5.0",       "GEN1");
            cmdSetGeneration.AddRepConvert("10.0",      "GEN2");
            AddCommand(cmdSetGeneration);

            var cmdSetTestPattern   = new CmdParam(":SOUR:PATT:TYPE", "SeqUSB", "UsbLoopbackTestPtn");
            // COMP and COMPliance both store COMP, and USER stores PRBS.
            cmdSetTestPattern.AddArgConvert("COMP",      "COMP");
            cmdSetTestPattern.AddArgConvert("COMPliance", "COMP");
            cmdSetTestPattern.AddArgConvert("USER",      "PRBS");
            cmdSetTestPattern.AddArgConvert("PRBS",      ""); // not  visible
            // A stored PRBS is reported back as USER.
            cmdSetTestPattern.AddRepConvert("PRBS",      "USER");
            AddCommand(cmdSetTestPattern);

            // This header has no bound parameter, so its query and set delegates pick between the
            // 8b10b and 128b132b compliance pattern parameters. The choice depends on
            // UsbOperationBitrate, which is a separate parameter from the UsbOperationBitratePpg
            // used by :LTR:SEQ:SPEC.
            var cmdSetPattern       = new CmdBase(":LTR:SEQ:TEST:PATT");
            cmdSetPattern.Set_QueryCallBack(delegate (List<string> arg, out string reply)
            {
                if (arg.Count != 0 /* Numbers of expected argument. */)
                {
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                // When the bitrate parameter's text is "0", the reply is the 8b10b selector's own
                // SCPI argument.
                if (Models.GetParamEnum("SeqUSB", "UsbOperationBitrate").ToString() == "0")       
                {
                    reply = Models.GetParamEnum("SeqUSB", "UsbCompliancePtnSel8b10b").GetScpiArg();
                }
                else if (Models.GetParamEnum("SeqUSB", "UsbCompliancePtnSel128b132b").ToString() == "0") 
                {
                    // Otherwise the reply is the fixed "9", but only when the 128b132b selector's
                    // text is "0". Any other combination falls through to a system error.
                    reply = "9";
                }
                else
                {
                    reply = "";
                    return CmdBase.RET.RT_E_SYSTEMERROR;
                }
                
                return CmdBase.RET.RT_OK;
            });

            cmdSetPattern.Set_SetCallBack(delegate (List<string> arg)
            {
                if (arg.Count != 1)
                {
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                // The set path uses the same bitrate test as the query. Any value other than "0"
                // goes to the 128b132b selector, with no check on that selector's current text.
                if (Models.GetParamEnum("SeqUSB", "UsbOperationBitrate").ToString() == "0")
                {
                    var param = Models.GetParamEnum("SeqUSB", "UsbCompliancePtnSel8b10b");
                    
                    // A disabled selector refuses the change as a setting conflict, before the
                    // argument is even looked up.
                    if (!param.GetEnable())
                    {
                        return CmdBase.RET.RT_E_SETTINGCONFLICT;
                    }
                    
                    // GetEnumItemFromText resolves the SCPI text to the parameter's item text. A
                    // null result means the argument matches no item.
                    var scpiText = param.GetEnumItemFromText(arg[0]);
                    if (scpiText == null)
                    {
                        return CmdBase.RET.RT_E_PARAMERROR;
                    }

                    // The resolved text is parsed as an int for IsItemVisible, and a hidden item
                    // is refused as a conflict rather than a parameter error.
                    if (param.IsItemVisible(int.Parse(scpiText)) == false)
                    {
                        return CmdBase.RET.RT_E_SETTINGCONFLICT;
                    }

                    param.SetText(scpiText);
                }
                else
                {
                    // This branch repeats the enable, lookup and visibility steps of the 8b10b
                    // branch, but against the 128b132b selector.
                    var param = Models.GetParamEnum("SeqUSB", "UsbCompliancePtnSel128b132b");

                    if (!param.GetEnable())
                    {
                        return CmdBase.RET.RT_E_SETTINGCONFLICT;
                    }

                    var scpiText = param.GetEnumItemFromText(arg[0]);
                    if (scpiText == null)
                    {
                        return CmdBase.RET.RT_E_PARAMERROR;
                    }

                    if (param.IsItemVisible(int.Parse(scpiText)) == false)
                    {
                        return CmdBase.RET.RT_E_SETTINGCONFLICT;
                    }

                    param.SetText(scpiText);
                }
                    
                return CmdBase.RET.RT_OK;  
            });
            AddCommand(cmdSetPattern);

            // INIT restores default settings on the per-generation edit models. It carries an
            // L_LIM list with LIM_TRAINING and a J_LIM list with LIM_MEASURE.
            var cmdSetAllInit       = new CmdBase(":LTR:SEQ:INIT");
            cmdSetAllInit.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmdSetAllInit.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmdSetAllInit.Set_SetCallBack(delegate (List<string> arg)
            {
                // With no argument, both SeqUSBEdit_G1 and SeqUSBEdit_G2 are reset.
                if ( arg.Count == 0)
                {
                    Models.GetModel("SeqUSBEdit_G1").SetDefaultSettings();   
                    Models.GetModel("SeqUSBEdit_G2").SetDefaultSettings();      
                    return CmdBase.RET.RT_OK;
                }
                else if (arg.Count == 1)
                {
                    // A single argument is compared as literal text, so GEN1 or 5.0G resets only
                    // G1, and GEN2 or 10.0G resets only G2. Any other token is a parameter error,
                    // and two or more arguments are not allowed.
                    if (arg[0] == "GEN1" || arg[0] == "5.0G")
                    {
                        Models.GetModel("SeqUSBEdit_G1").SetDefaultSettings();   
                        return CmdBase.RET.RT_OK;
                    }
                    else if (arg[0] == "GEN2" || arg[0] == "10.0G")
                    {
                        Models.GetModel("SeqUSBEdit_G2").SetDefaultSettings();
                        return CmdBase.RET.RT_OK;
                    }
                    else
                    {
                        return CmdBase.RET.RT_E_PARAMERROR;
                    }
                    
                }
                else
                {
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }
            });
            AddCommand(cmdSetAllInit);

            var cmdSetScrambling    = new CmdParam(":LTR:SEQ:DSCR", "SeqUSB", "UsbDisableScrambling");
            // OFF stores "0" and ON stores "1". There is no reply table, so a query returns the
            // stored digit.
            cmdSetScrambling.AddArgConvert("OFF", "0");
            cmdSetScrambling.AddArgConvert("ON",  "1");
            AddCommand(cmdSetScrambling);

            // The loopback repeater is bound with no conversion tables, so arguments and replies
            // are handled by CmdParam alone.
            var cmdSetRepeater      = new CmdParam(":LTR:SEQ:LOC:LOOP", "SeqUSB", "UsbLoopbackRepeater");
            AddCommand(cmdSetRepeater);

            var cmdSetSkpInst       = new CmdParam(":LTR:SEQ:SKP", "SeqUSB", "UsbSkpInsert");
            // The stored value is the inverse of the SCPI value. ON and "1" store "0", and OFF and
            // "0" store "1".
            cmdSetSkpInst.AddArgConvert("OFF",          "1");
            cmdSetSkpInst.AddArgConvert("ON",           "0");
            cmdSetSkpInst.AddArgConvert("0",            "1");
            cmdSetSkpInst.AddArgConvert("1",            "0");
            // The reply table inverts the value back, so after ":LTR:SEQ:SKP ON" the stored "0" is
            // reported as "1".
            cmdSetSkpInst.AddRepConvert("0",            "1");
            cmdSetSkpInst.AddRepConvert("1",            "0");
            AddCommand(cmdSetSkpInst);

            var cmdSetSkpLen128b132b = new CmdParam(":LTR:SEQ:SKP:SLEN:128B132B", "SeqUSB", "UsbSkpLengthG2");
            // SCPI lengths 8 to 40 in steps of 4 map to stored values "0" to "8". For example,
            // "20" stores "3".
            cmdSetSkpLen128b132b.AddArgConvert("8",      "0");
            cmdSetSkpLen128b132b.AddArgConvert("12",     "1");
            cmdSetSkpLen128b132b.AddArgConvert("16",     "2");
            cmdSetSkpLen128b132b.AddArgConvert("20",     "3");
            cmdSetSkpLen128b132b.AddArgConvert("24",     "4");
            cmdSetSkpLen128b132b.AddArgConvert("28",     "5");
            cmdSetSkpLen128b132b.AddArgConvert("32",     "6");
            cmdSetSkpLen128b132b.AddArgConvert("36",     "7");
            cmdSetSkpLen128b132b.AddArgConvert("40",     "8");
            cmdSetSkpLen128b132b.AddArgConvert("1",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("2",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("3",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("4",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("5",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("6",      ""); // not  visible
            cmdSetSkpLen128b132b.AddArgConvert("7",      ""); // not  visible
            // Stored values are turned back into lengths, so a stored "3" is reported as 20.
            // Separate argument and reply tables are needed because "8" means a length on input
            // but a stored index on output.
            cmdSetSkpLen128b132b.AddRepConvert("0",      "8");
            cmdSetSkpLen128b132b.AddRepConvert("1",      "12");
            cmdSetSkpLen128b132b.AddRepConvert("2",      "16");
            cmdSetSkpLen128b132b.AddRepConvert("3",      "20");
            cmdSetSkpLen128b132b.AddRepConvert("4",      "24");
            cmdSetSkpLen128b132b.AddRepConvert("5",      "28");
            cmdSetSkpLen128b132b.AddRepConvert("6",      "32");
            cmdSetSkpLen128b132b.AddRepConvert("7",      "36");
            cmdSetSkpLen128b132b.AddRepConvert("8",      "40");
            AddCommand(cmdSetSkpLen128b132b);

            // The 128b132b SKP interval is bound directly, with no conversion.
            var cmdSetSkpInt128b132b = new CmdParam(":LTR:SEQ:SKP:INT:128B132B", "SeqUSB", "UsbSkpIntervalG2");
            AddCommand(cmdSetSkpInt128b132b);

            var cmdSetSkpLen8b10b   = new CmdParam(":LTR:SEQ:SKP:SLEN:8B10B",  "SeqUSB", "UsbSkpLengthG1");
            // A SCPI length is stored as the length minus 2. For example, "4" stores "2".
            cmdSetSkpLen8b10b.AddArgConvert("2",        "0");
            cmdSetSkpLen8b10b.AddArgConvert("4",        "2");
            cmdSetSkpLen8b10b.AddArgConvert("6",        "4");
            cmdSetSkpLen8b10b.AddArgConvert("0",        ""); // not  visible
            // The reply table adds the 2 back, so a stored "2" is reported as 4.
            cmdSetSkpLen8b10b.AddRepConvert("0",        "2");
            cmdSetSkpLen8b10b.AddRepConvert("2",        "4");
            cmdSetSkpLen8b10b.AddRepConvert("4",        "6");
            AddCommand(cmdSetSkpLen8b10b);

            var cmdSetSkpInt8b10b   = new CmdParam(":LTR:SEQ:SKP:INT:8B10B",  "SeqUSB", "UsbSkpIntervalG1");
            // The 8b10b SKP interval is bound directly, with no conversion.
            AddCommand(cmdSetSkpInt8b10b);

            // The five LFPS timing commands below bind headers straight to SeqUSB parameters, with
            // no argument or reply tables.
            var cmdSetResetBurst    = new CmdParam(":LTR:SEQ:LFPS:WRES", "SeqUSB", "UsbLfpsWarmResetBurst_ms");
            AddCommand(cmdSetResetBurst);

            var cmdSetLfpsPeriod    = new CmdParam(":LTR:SEQ:LFPS:TPER", "SeqUSB", "UsbLfpsPeriod");
            AddCommand(cmdSetLfpsPeriod);

            var cmdSetLfpsDuty      = new CmdParam(":LTR:SEQ:LFPS:TPER:DUTY", "SeqUSB", "UsbLfpsDuty");
            AddCommand(cmdSetLfpsDuty);

            var cmdSetPollBurst     = new CmdParam(":LTR:SEQ:LFPS:TBUR", "SeqUSB", "UsbLfpsPollingBurst_us");
            AddCommand(cmdSetPollBurst);

            var cmdSetPollRepeat    = new CmdParam(":LTR:SEQ:LFPS:TREP", "SeqUSB", "UsbLfpsPollingRepeat_us");
            AddCommand(cmdSetPollRepeat);

            // This CmdParam has no single bound parameter. The long argument names are first
            // shortened, and each short key is then routed to its own parameter on the
            // SeqUSBEdit_G1 model. The converted keys here must match the first argument of
            // AssignArgToModelParam, so renaming one side means renaming the other.
            var cmdSetPhyGen1       = new CmdParam(":LTR:SEQ:DES:GEN1");
            cmdSetPhyGen1.AddArgConvert("RDACtive",         "RDAC");
            cmdSetPhyGen1.AddArgConvert("PLFPs",            "PLFP");
            cmdSetPhyGen1.AddArgConvert("PRXeq",            "PRX");
            cmdSetPhyGen1.AddArgConvert("PACTive",          "PACT");
            cmdSetPhyGen1.AddArgConvert("PCONfiguration",   "PCON");
            cmdSetPhyGen1.AddArgConvert("PIDLe",            "PIDL");
            // Gen1 has six keys: RDAC, PLFP, PRX, PACT, PCON and PIDL.
            cmdSetPhyGen1.AssignArgToModelParam("RDAC",     "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1RxDetectActive");
            cmdSetPhyGen1.AssignArgToModelParam("PLFP",     "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1PLfps" );
            cmdSetPhyGen1.AssignArgToModelParam("PRX",      "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1PRxeq");
            cmdSetPhyGen1.AssignArgToModelParam("PACT",     "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1PActive");
            cmdSetPhyGen1.AssignArgToModelParam("PCON",     "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1PConfiguration");
            cmdSetPhyGen1.AssignArgToModelParam("PIDL",     "SeqUSBEdit_G1",   "G_Ppg_Ulg_UsbSeqG1PIdle");
            AddCommand(cmdSetPhyGen1);

            // Gen2 uses the same shorten-then-route scheme against SeqUSBEdit_G2.
            var cmdSetPhyGen2       = new CmdParam(":LTR:SEQ:DES:GEN2");
            cmdSetPhyGen2.AddArgConvert("RDACtive",         "RDAC");
            cmdSetPhyGen2.AddArgConvert("PLSCd1",           "PLSC1");
            cmdSetPhyGen2.AddArgConvert("PLSCd2",           "PLSC2");
            cmdSetPhyGen2.AddArgConvert("PPMatch",          "PPM");
            cmdSetPhyGen2.AddArgConvert("PPCReady",         "PPCR");
            cmdSetPhyGen2.AddArgConvert("PRXeq",            "PRX");
            cmdSetPhyGen2.AddArgConvert("PACTive",          "PACT");
            cmdSetPhyGen2.AddArgConvert("PCONfiguration",   "PCON");
            cmdSetPhyGen2.AddArgConvert("PIDLe",            "PIDL");
            // Gen2 has nine keys. It shares RDAC, PRX, PACT, PCON and PIDL with Gen1, replaces
            // PLFP with PLSC1 and PLSC2, and adds PPM and PPCR.
            cmdSetPhyGen2.AssignArgToModelParam("RDAC",     "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2RxDetectActive");
            cmdSetPhyGen2.AssignArgToModelParam("PLSC1",    "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PScd1");
            cmdSetPhyGen2.AssignArgToModelParam("PLSC2",    "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PScd2");
            cmdSetPhyGen2.AssignArgToModelParam("PPM",      "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PPortMatch" );
            cmdSetPhyGen2.AssignArgToModelParam("PPCR",     "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PPortConfig");
            cmdSetPhyGen2.AssignArgToModelParam("PRX",      "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PRxeq");
            cmdSetPhyGen2.AssignArgToModelParam("PACT",     "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PActive");
            cmdSetPhyGen2.AssignArgToModelParam("PCON",     "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PConfiguration");
            cmdSetPhyGen2.AssignArgToModelParam("PIDL",     "SeqUSBEdit_G2",    "G_Ppg_Ulg_UsbSeqG2PIdle");
            AddCommand(cmdSetPhyGen2);

			// The result display state is held by the SeqUSBConfig controller rather than a model
			// parameter, so both delegates cast the controller and call it directly.
			var cmdSetResultDispMode = new CmdBase(":DISP:RES:BER");
			// The conversions turn OFF and ON into "0" and "1" before the set delegate compares
			// arg[0].
			cmdSetResultDispMode.AddArgConvert("OFF", "0");
			cmdSetResultDispMode.AddArgConvert("ON", "1");
            cmdSetResultDispMode.Set_QueryCallBack(delegate (List<string> arg, out string reply)
            {
                if (arg.Count != 0 /* Numbers of expected argument. */)
                {
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                var cont = (Controller.Cont_SeqUSBConfig)Conts.GetCont("SeqUSBConfig");

                // The reply is "1" when CheckBerMonitor is true and "0" otherwise.
                if (cont.CheckBerMonitor())
                {
                    reply = "1";
                }
                else
                {
                    reply = "0";
                }
                
                return CmdBase.RET.RT_OK;
            });
            cmdSetResultDispMode.Set_SetCallBack(delegate (List<string> arg)
            {
                if (arg.Count != 1 /* Numbers of expected argument. */)
                {
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                var cont = (Controller.Cont_SeqUSBConfig)Conts.GetCont("SeqUSBConfig");
                // After conversion, only "0" and "1" are accepted. Any other text is a parameter
                // error, and the controller is left unchanged.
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
                    return CmdBase.RET.RT_E_PARAMERROR;
                }

                return CmdBase.RET.RT_OK;
            });
            AddCommand(cmdSetResultDispMode);

            // The LFPS no-wait flag carries an L_LIM list with only LIM_TRAINING. OFF stores "0"
            // and ON stores "1".
            var cmdSetNotWaitMode   = new CmdParam(":LTR:SEQ:NWA:LFPS", "SeqUSB", "USBNotWaitLFPS");
            cmdSetNotWaitMode.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmdSetNotWaitMode.AddArgConvert("OFF", "0");
            cmdSetNotWaitMode.AddArgConvert("ON", "1");
            AddCommand(cmdSetNotWaitMode);

			// This query-only command takes a quoted item name. The long names "JUDGe" and
			// "PSLoss" are converted to their quoted short forms, while "BER", "EC" and "BITS"
			// have no conversion and must be sent in exactly that form.
			var cmdSetEventAlarm	= new CmdBase(":CALC:DATA:EAL");
			cmdSetEventAlarm.AddArgConvert("\"JUDGe\"",	"\"JUDG\"");
			cmdSetEventAlarm.AddArgConvert("\"PSLoss\"",	"\"PSL\"");
            cmdSetEventAlarm.Set_QueryCallBack(delegate (List<string> arg, out string reply)
            {
                if (arg.Count != 1 /* Numbers of expected argument. */)
                {
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                // The switch cases include the double quotes, so an item sent without quotes
                // matches nothing and is a parameter error.
                switch(arg[0])
                {
                    case "\"JUDG\"":
                        // JUDG, BER, EC and BITS each read their string from the SeqUSBBerMeas
                        // model.
                        reply = Models.GetParamString("SeqUSBBerMeas", "BerMeasurementJudge").ToString();
                        break;
                    case "\"BER\"":
                        reply = Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer").ToString();
                        break;
                    case "\"EC\"":
                        reply = Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc").ToString();
                        break;
                    case "\"BITS\"":
                        reply = Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits").ToString();
                        break;
                    case "\"PSL\"":
                        // PSL is derived rather than read. A SyncCheckerOnOff text of "1" gives
                        // Occur, and anything else gives Not Occur.
                        if (Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff").ToString() == "1")
                        {
                            reply = "Occur";
                        }
                        else
                        {
                            reply = "Not Occur";
                        }
                        break;
                    default:
                        reply = "";
                        // An unknown item returns here, so the empty reply is never quoted by the
                        // line below.
                        return CmdBase.RET.RT_E_PARAMERROR;
                }

                // Every successful reply is wrapped in double quotes. For example, PSL with
                // SyncCheckerOnOff at "1" answers "Occur" with the quotes.
                reply = "\"" + reply + "\"";

                return CmdBase.RET.RT_OK;
            });
			AddCommand(cmdSetEventAlarm);

			// BER start and stop both name the measurement object "Meas_BerMeas". Start carries
			// the B_LIM value LIM_MEASURE, and stop carries LIM_IDLE.
			var cmdMeasBerStart		= new CmdMeas(":SENS:MEAS:BER:STAR", "Meas_BerMeas", CmdMeas.Type.START);
			cmdMeasBerStart.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
			AddCommand(cmdMeasBerStart);

			var cmdMeasBerStop 		= new CmdMeas(":SENS:MEAS:BER:STOP", "Meas_BerMeas", CmdMeas.Type.STOP);
			cmdMeasBerStop.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_IDLE });
			// The stop command is marked to be accepted while adjusting, as is the state query
			// below.
			cmdMeasBerStop.SetAdjustingAccept(true);
			AddCommand(cmdMeasBerStop);

			var cmdGetMeasState 	= new CmdBase(":SENS:MEAS:BER:STAT");
			cmdGetMeasState.SetAdjustingAccept(true);
			cmdGetMeasState.Set_QueryCallBack(delegate (List<string> arg, out string reply)
			{
				if (arg.Count != 0 /* Numbers of expected argument. */)
				{
					reply = "";
					return CmdBase.RET.RT_E_PARAMNOTALLOWED;
				}

				// The BER state is reported as "1" for B_Measure and "0" for B_Idle. Any other
				// BState value gives an empty reply and a system error.
				if (Meas.GetBerMeasState() == Meas.BState.B_Measure)
				{
					reply = "1";
					return CmdBase.RET.RT_OK;
				}
				else if (Meas.GetBerMeasState() == Meas.BState.B_Idle)
				{
					reply = "0";
					return CmdBase.RET.RT_OK;
				}
				else
				{
					reply = "";
					return CmdBase.RET.RT_E_SYSTEMERROR;
				}
			});
			AddCommand(cmdGetMeasState);

			var cmdSetMeasTime		= new CmdBase(":SENS:MEAS:BER:TIM");
            cmdSetMeasTime.Set_QueryCallBack(delegate (List<string> arg, out string reply)
            {
                if (arg.Count != 0 /* Numbers of expected argument. */)
                {
                    reply = "";
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }
                
                // The query reads the Gen1 or Gen2 measurement time depending on
                // UsbOperationBitratePpg, the parameter set by :LTR:SEQ:SPEC. A text of "0"
                // selects Gen1, and any other value selects Gen2.
                if (Models.GetParamEnum("SeqUSB", "UsbOperationBitratePpg").ToString() == "0")
                {
                    reply = Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen1").ToString();
                }
                else
                {
                    reply = Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen2").ToString();    
                }
                return CmdBase.RET.RT_OK;
            });

            cmdSetMeasTime.Set_SetCallBack(delegate (List<string> arg)
            {
                // The set path applies only with exactly one argument. Zero or several arguments
                // fall through to the not-allowed return at the end.
                if (arg.Count == 1 /* Numbers of expected argument. */)
                {
                    if (Models.GetParamEnum("SeqUSB", "UsbOperationBitratePpg").ToString() == "0" )
                    {
                        // A disabled time parameter refuses the value as a setting conflict.
                        if (Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen1").GetEnable() == false)
                        {
                            return CmdBase.RET.RT_E_SETTINGCONFLICT;
                        }
                        // CheckAndSetArgValue both validates and stores the value. A false return
                        // becomes a parameter error.
                        return Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen1").CheckAndSetArgValue(arg[0]) ? CmdBase.RET.RT_OK : CmdBase.RET.RT_E_PARAMERROR;
                    }
                    else
                    {
                        if (Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen2").GetEnable() == false)
                        {
                            return CmdBase.RET.RT_E_SETTINGCONFLICT;
                        }
                        return Models.GetParamNum("SeqUSB", "BerMeasurementTimeGen2").CheckAndSetArgValue(arg[0]) ? CmdBase.RET.RT_OK : CmdBase.RET.RT_E_PARAMERROR;
                    }
                }
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            });
			AddCommand(cmdSetMeasTime);

			// The error count threshold is bound directly, with no conversion.
			var cmdSetEcThreshold   = new CmdParam(":SENS:MEAS:BER:ECTH", "SeqUSB", "ErrorCountThreshold");
			AddCommand(cmdSetEcThreshold);

			// Starting the test pattern transmission takes no arguments and is refused as a
			// conflict in two cases: when the model already reports a transmission, or when the
			// link state is anything but L_Unlinked, which includes L_None.
			var cmdSetTransmit		= new CmdBase(":LTR:SEQ:TEST:PATT:TRAN");
			cmdSetTransmit.Set_SetCallBack(delegate (List<string> arg)
			{
				if (arg.Count != 0)
				{
					return CmdBase.RET.RT_E_PARAMNOTALLOWED;
				}

				var model = (Model.Model_SeqUSB)Models.GetModel("SeqUSB");
                if (model.GetTransmitTestState())
                {
                    return CmdBase.RET.RT_E_SETTINGCONFLICT;
                }
				else if (Meas.GetLinkState() != Meas.LState.L_Unlinked)
				{
					return CmdBase.RET.RT_E_SETTINGCONFLICT;
				}
				else
				{
					// The model starts transmitting first, then the SeqUSB controller updates its
					// view with true. Passing false is reserved for the stop command.
					model.TransmitTestPattern();
					var cont = (Controller.Cont_SeqUSB)Conts.GetCont("SeqUSB");
					cont.UpdateViewForTransmitOrStopTestPattern(true);
					return CmdBase.RET.RT_OK;
				}
			});
			AddCommand(cmdSetTransmit);

			// Stopping is refused when the model reports no transmission. There is no link-state
			// check here, unlike the transmit command.
			var cmdSetStop			= new CmdBase(":LTR:SEQ:TEST:PATT:STOP");
			cmdSetStop.Set_SetCallBack(delegate (List<string> arg)
			{
				if (arg.Count != 0)
				{
					return CmdBase.RET.RT_E_PARAMNOTALLOWED;
				}

				var model = (Model.Model_SeqUSB)Models.GetModel("SeqUSB");
				if (!model.GetTransmitTestState())
				{
					return CmdBase.RET.RT_E_SETTINGCONFLICT;
				}
				else
				{
					// The transmission is stopped on the model before the view is told with false.
					model.StopTransmit();
					var cont = (Controller.Cont_SeqUSB)Conts.GetCont("SeqUSB");
					cont.UpdateViewForTransmitOrStopTestPattern(false);
					return CmdBase.RET.RT_OK;
				}
			});
			AddCommand(cmdSetStop);

			// The monitor IP address is kept as four numeric parameters, IPAddress1 to IPAddress4.
			// The command carries L_LIM and B_LIM lists that CmdBase applies before either
			// delegate runs.
			var cmdSetMonitorAddr   = new CmdBase(":SENS:MEAS:BER:IPAD");
			cmdSetMonitorAddr.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
			cmdSetMonitorAddr.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
			cmdSetMonitorAddr.Set_QueryCallBack(delegate (List<string> arg, out string reply)
			{
				if (arg.Count != 0 /* Numbers of expected argument. */)
				{
					reply = "";
					return CmdBase.RET.RT_E_PARAMNOTALLOWED;
				}

				// The reply joins the four values with dots and wraps the result in double quotes.
				reply = "\"" + Models.GetParamNum("SeqUSB", "IPAddress1").ToString() + "." +
					Models.GetParamNum("SeqUSB", "IPAddress2").ToString() + "." +
					Models.GetParamNum("SeqUSB", "IPAddress3").ToString() + "." +
					Models.GetParamNum("SeqUSB", "IPAddress4").ToString() + "\"";

				return CmdBase.RET.RT_OK;
			});

			cmdSetMonitorAddr.Set_SetCallBack(delegate (List<string> arg)
			{
				if (arg.Count != 1)
				{
					return CmdBase.RET.RT_E_PARAMNOTALLOWED;
				}

				// Check format.
				if ((!arg[0].StartsWith("\"")) || (!arg[0].EndsWith("\"")))
				{
					return CmdBase.RET.RT_E_PARAMERROR;
				}
				// All double quotes are removed, including any inside the string. The remainder is
				// then split on dots.
				string Str = arg[0].Replace("\"", "");
				string[] adr = Str.Split('.');

				// Exactly four parts are required. For example, "\"1.2.3\"" splits into three
				// parts and is a parameter error.
				if (adr.Length != 4)
				{
					return CmdBase.RET.RT_E_PARAMERROR;
				}

				int[] num = new int[4];
				try
				{
					for (int i = 0; i < 4; i++)
					{
						// With default styles, int.TryParse also accepts surrounding whitespace
						// and a leading sign. A part such as +7 therefore passes as 7.
						if (int.TryParse(adr[i].ToString(), out num[i]))
						{
							// Each part must lie in 0 to 255, so a part of 256 rejects the whole
							// address.
							if ((0 <= num[i]) && (255 >= num[i]))
							{
								continue;
							}
							else
							{
								return CmdBase.RET.RT_E_PARAMERROR;
							}
						}
						else
						{
							return CmdBase.RET.RT_E_PARAMERROR;
						}
					}
				}
				catch
				{
					// Any exception raised inside the parsing loop is reported as a parameter
					// error.
					return CmdBase.RET.RT_E_PARAMERROR;
				}

				// The writes happen only after all four parts have passed, so bad input never
				// leaves a partly updated address.
				for (int j = 0; j < 4; j++)
				{
					// The parameter name is built from the loop index, so j = 0 writes IPAddress1.
					// Each part is stored as a double.
					Models.GetParamNum("SeqUSB", "IPAddress" + (j + 1)).SetValue((double)num[j]);
				}
				return CmdBase.RET.RT_OK;
			});
			AddCommand(cmdSetMonitorAddr);

			var cmdSetMeasCycle		= new CmdParam(":SENS:MEAS:BER:MODE", "SeqUSB", "MeasurementCycle");
			// Both the long and short forms of SINGle and REPeat are accepted, storing "0" and
			// "1".
			cmdSetMeasCycle.AddArgConvert("SINGle", "0");
			cmdSetMeasCycle.AddArgConvert("SING",   "0");
			cmdSetMeasCycle.AddArgConvert("REPeat", "1");
			cmdSetMeasCycle.AddArgConvert("REP",    "1");
			// Replies use the short forms SING and REP.
			cmdSetMeasCycle.AddRepConvert("0",      "SING");
			cmdSetMeasCycle.AddRepConvert("1",      "REP");
			AddCommand(cmdSetMeasCycle);

			var cmdSetErrorAddition	= new CmdBase(":LTR:SEQ:TEST:PATT:EADD");
			// Error addition carries an L_LIM list with LIM_TRAINING and LIM_LINKED. It triggers
			// the model's ErrorAddition only when given no argument, and rejects any argument as
			// not allowed.
			cmdSetErrorAddition.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
			cmdSetErrorAddition.Set_SetCallBack(delegate (List<string> arg)
			{
				if (arg.Count == 0)
				{
					var model = (Model.Model_SeqUSB)Models.GetModel("SeqUSB");
					model.ErrorAddition();
					return CmdBase.RET.RT_OK;
				}
				return CmdBase.RET.RT_E_PARAMNOTALLOWED;
			});
			AddCommand(cmdSetErrorAddition);

			// This BER monitor flag is a SeqUSBBerMeas model parameter set through CmdParam,
			// separate from the controller checkbox driven by :DISP:RES:BER. OFF stores "0" and ON
			// stores "1".
			var cmdSetBerMonitor		= new CmdParam(":SENS:MEAS:BER:MON", "SeqUSBBerMeas", "BERMonitorMode");
			cmdSetBerMonitor.AddArgConvert("OFF", "0");
			cmdSetBerMonitor.AddArgConvert("ON", "1");
			AddCommand(cmdSetBerMonitor);
			#endregion
        }
    }
}
