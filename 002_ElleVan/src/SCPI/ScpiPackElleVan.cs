using System;
using System.Collections.Generic;
using System.Linq;
using Framework;
using Framework.Param;
using Framework.Command;
using static Framework.Remotes;
using ElleVan.Controller;
using ElleVan.Model;
using ElleVan.Model.Param;
using static Framework.Param.DisplayList;
using RET = Framework.Command.CmdBase.RET;

namespace ElleVan.SCPI
{
    /// <summary>
    /// SCPIコマンドセット
    /// </summary>
    public class ScpiPackElleVan : ScpiPackBase
    {
        // ユーザ拡張コマンド
        public ScpiPackElleVan(string key)
            : base(key)
        {
            // 略語の登録、コマンドセットの範囲内で定義可能。
            AddAbbreviation("SYST"	, "SYSTem");
            // Each call pairs a short keyword with its long spelling, the short form being the
            // upper-case head of the long one, so "MMEM" stands for "MMEMory"; the command strings
            // registered below are all written in these short forms.
            AddAbbreviation("MMEM"	, "MMEMory");
            AddAbbreviation("EQU"	, "EQUipment");
            AddAbbreviation("STOR"	, "STORe");
            AddAbbreviation("REC"	, "RECall");
            AddAbbreviation("STAR"	, "STARt");
            AddAbbreviation("CONN"	, "CONNect");
            AddAbbreviation("DCON"	, "DCONnect");
            AddAbbreviation("SEL"	, "SELect");
            AddAbbreviation("SETT"	, "SETTing");
            AddAbbreviation("SOUR"	, "SOURce");
            AddAbbreviation("OUTP"	, "OUTPut");
            AddAbbreviation("SENS"	, "SENSe");
            AddAbbreviation("JITT"	, "JITTer");
            AddAbbreviation("CLOC"	, "CLOCk");
            AddAbbreviation("MEAS"	, "MEASure");
            AddAbbreviation("AMPL"	, "AMPLitude");
            AddAbbreviation("MON"	, "MONitor");
            AddAbbreviation("FILT"	, "FILTer");
            AddAbbreviation("HPF"	, "HPFilter");
            AddAbbreviation("LPF"	, "LPFilter");
            AddAbbreviation("LFAM"	, "LFAMplitude");
            AddAbbreviation("HFAM"	, "HFAMplitude");
            AddAbbreviation("PSAM"	, "PSAMplitude");
            AddAbbreviation("FREQ"	, "FREQuency");
            AddAbbreviation("BITR"	, "BITRate");
            AddAbbreviation("LPF"	, "LPFilter");
            AddAbbreviation("DEV"	, "DEViation");
            AddAbbreviation("EXTJ"	, "EXTJitter");
            AddAbbreviation("ENAB"	, "ENABle");
            AddAbbreviation("JOV"	, "JOVerload");
            AddAbbreviation("EMPH"	, "EMPHasis");
            AddAbbreviation("PRES"	, "PRESet");
            AddAbbreviation("CURS1"	, "CURSor1");
            AddAbbreviation("CURS2"	, "CURSor2");
            AddAbbreviation("EAMP"	, "EAMPlitude");
            AddAbbreviation("EADD"	, "EADDition");
            AddAbbreviation("PATT"	, "PATTern");
            AddAbbreviation("VAR"	, "VARiation");
            AddAbbreviation("TABL"	, "TABLe");
            AddAbbreviation("DEL"	, "DELete");
            AddAbbreviation("ADEL"	, "ADELete");
            AddAbbreviation("INP"	, "INPut");
            AddAbbreviation("INT"	, "INTerface");
            // "DEL" was paired with "DELete" above and is paired again here with "DELay"; "STAT",
            // "RES", "TABL" and "SEL" also get two different long forms, while "INP", "INT" and
            // "LPF" repeat an identical pair.
            AddAbbreviation("DEL"	, "DELay");
            AddAbbreviation("ORD"	, "ORDer");
            AddAbbreviation("IND"	, "INDex");
			AddAbbreviation("BERC"	, "BERCond");
			AddAbbreviation("WTIM"	, "WTIMe");
			AddAbbreviation("STIM"	, "STIMe");
			AddAbbreviation("GTIM"	, "GTIMe");
			AddAbbreviation("ASE"	, "ASEarch");
			AddAbbreviation("EAL"	, "EALarm");
			AddAbbreviation("ASTR"	, "ASTRt");
			AddAbbreviation("THR"	, "THReshold");
			AddAbbreviation("SEAR"	, "SEARch");
			AddAbbreviation("RES"	, "RESolution");
			AddAbbreviation("SSET"	, "SSETting");
            AddAbbreviation("CALC"  , "CALCulate");
            AddAbbreviation("STAT"  , "STATe");
            AddAbbreviation("STAT"  , "STATus");
            AddAbbreviation("RES"   , "RESult");
            AddAbbreviation("SEQ"   , "SEQuence");
            AddAbbreviation("TABL"  , "TABLedata");
            AddAbbreviation("SAV"   , "SAVe");
            AddAbbreviation("SYSC"  , "SYSCond");
            AddAbbreviation("MOD"   , "MODule");
            AddAbbreviation("DISP"  , "DISPlay");
            AddAbbreviation("CHAN"  , "CHANge");
            AddAbbreviation("INP"   , "INPut");
            AddAbbreviation("SEL"   , "SELection");
            AddAbbreviation("INIT"  , "INITialize");
            AddAbbreviation("RAT"   , "RATiosetting");
            AddAbbreviation("EST"   , "ESTimate");
            AddAbbreviation("ERAT"  , "ERATe");
            AddAbbreviation("EMON"  , "EMONitor");
            AddAbbreviation("ADJ"   , "ADJust");
            AddAbbreviation("MTYP"  , "MTYPe");
            AddAbbreviation("INT"   , "INTerface");
            AddAbbreviation("MAN"   , "MANual");
            AddAbbreviation("XDAT"  , "XDATa");

            //  :SYST:MMEM:SETT:STOR
            //
            //  測定条件ファイル保存
            //  測定条件ファイルの保存
            //
            //  引数  string    ファイルのパス
            //  戻り値  Scpi.RET 実行結果
            //  備考    
            CmdBase cmd;
            // Store command: writes the current measurement conditions to an XML file named by a
            // single quoted path argument, creating the target folder first.
            cmd = new CmdBase(":SYST:MMEM:SETT:STOR");
            // Link state and jitter tolerance state limits for this command; the enum sets passed
            // to these calls vary from command to command further down.
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED});
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            // Case flag 0 is given to each command in this file whose argument is a quoted file
            // path, and also to the PAM pattern command.
            cmd.SetCaseSensitive(0);
            // The set callback receives the already split argument strings and answers with a RET
            // code; nothing is stored until every check below has passed.
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    // Zero or several arguments are refused as not allowed before the quote check
                    // is even reached.
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                // The path must be wrapped in double quotes: "\"C:\\Data\\cond1\"" passes, an
                // unquoted C:\\Data\\cond1 gives RT_E_PARAMERROR. The Replace that follows removes
                // every quote character, inner ones included.
                if (!arg[0].StartsWith("\"") || !arg[0].EndsWith("\""))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // パス文字列の取り出し
                String filepath = arg[0].Replace("\"", "");

                // フォルダ作成
                String directory = null;
                // The folder is the text before the last backslash, so "C:\\Data\\cond1" gives
                // "C:\\Data"; a path with no backslash leaves directory null.
                if (filepath.LastIndexOf("\\") != -1)
                {
                    directory = filepath.Remove(filepath.LastIndexOf("\\"));
                }
                // File.Exists returns false for a folder path and for null, so in those cases
                // CreateDirectory is called; it leaves an already existing folder unchanged.
                if (!System.IO.File.Exists(directory))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(directory);
                    }
                    catch
                    {
                        // CreateDirectory throws on a null or malformed folder, so a path without
                        // any backslash ends here as RT_E_PARAMERROR.
                        return RET.RT_E_PARAMERROR;
                    }
                }


                // これまで設定した条件を'.xml'ファイルに書き出す
                try
                {
                    // ".xml" is appended, so the argument must omit the extension:
                    // "C:\\Data\\cond1" is saved as "C:\\Data\\cond1.xml", while "cond1.xml" would
                    // become "cond1.xml.xml".
                    bool result = Models.Save(filepath + ".xml");

                    if (!result)
                    {
                        // A false return from Models.Save and an exception thrown by it both map
                        // to RT_E_PARAMERROR, so the reply does not tell a write failure apart
                        // from a bad path.
                        return RET.RT_E_PARAMERROR;
                    }

                    return RET.RT_OK;
                }
                catch
                {
                    return RET.RT_E_PARAMERROR;
                }
            });
            // The cmd variable is reused for the next command right after this, so each command
            // has to be registered before the variable is replaced.
            AddCommand(cmd);


            //
            //  測定条件ファイル読込
            //  測定条件ファイルの読み込み
            //
            //  引数  string    ファイルのパス
            //  戻り値  Scpi.RET 実行結果
            //  備考    
            cmd = new CmdBase(":SYST:MMEM:SETT:REC");
            // Recall command: same limits, case flag and quoted-path rule as store, reading
            // conditions back from "<path>.xml".
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetCaseSensitive(0);
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                // Same quote rule as store; no folder is created here because the file is only
                // read.
                if (!arg[0].StartsWith("\"") || !arg[0].EndsWith("\""))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // パス文字列の取り出し
                String filepath = arg[0].Replace("\"", "");

                // 測定条件を'.xml'ファイルから読み込む
                bool result = Models.Load(filepath + ".xml");

                // Models.Load is called outside any try block, so an exception from it leaves the
                // callback rather than becoming a RET code; a false return gives RT_E_PARAMERROR.
                if (!result)
                {
                    return RET.RT_E_PARAMERROR;
                }

                return RET.RT_OK;
            });
            AddCommand(cmd);


            //  :SYST:MEAS:INIT
            //  
            //  測定アプリ初期化動作
            //  
            //  引数    なし
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmd = new CmdBase(":SYST:MEAS:INIT");
            // Initialize command: resets the parameters kept as constraint conditions, and runs
            // only while connected.
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 未接続の場合
                if (!Models.GetConnectOrDisconnect())
                {
                    // The connection test comes before the argument count, so a call made while
                    // disconnected reports a setting conflict even when stray arguments are also
                    // present.
                    return RET.RT_E_SETTINGCONFLICT;
                }
                // 引数チェック
                if (arg.Count != 0)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 束縛条件として保存されているパラメータを初期化
                Models.InitAllParams();

                // InitAllParams returns nothing to check, so success is reported as soon as it
                // returns.
                return RET.RT_OK;
            });
            AddCommand(cmd);


            //  :SYST:MEAS:EXIT
            //  
            //  制御ソフトウェア終了動作
            //  
            //  引数    なし
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            CmdConnect cmdCon;        // 接続用

            // Exit command is built as a CmdConnect and sets no state limits; its only action is
            // to ask the model layer to stop the plug-in.
            cmdCon = new CmdConnect(":SYST:MEAS:EXIT");
            cmdCon.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    // Any argument at all is refused; RequestStopPlugIn is called only for a bare
                    // command.
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 終了要求
                Models.RequestStopPlugIn();

                return RET.RT_OK;
            });
            AddCommand(cmdCon);


            //  :CALC:RES:EMON
            //  
            //  LOOPBACKモニタ※1照会
            //  
            //  引数    なし
            //  戻り値  string  "0":Electrical Idle
            //                  "1":Loopback Active - Clock Loss
            //                  "2":Loopback Active - Sync Loss
            //                  "3":Loopback Active - Error
            //                  "4":Loopback Active - Error Free
            //                  "5":Loopback Active 
            //  備考    
            cmd = new CmdBase(":CALC:RES:EMON");
            // Query only: no set callback is attached, and LIM_NONE is the only link state listed
            // for the query form.
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_NONE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                // Reads the loopback monitor status text from the "StateJtl" model; the chain
                // below compares it, case-sensitively, against six exact strings.
                ParamString modelStatus = Models.GetParamString("StateJtl", "LoopbackMonitor");

                // "Electrical Idle" gives "0", the four "Loopback Active - ..." texts give "1" to
                // "4", and plain "Loopback Active" gives "5"; the longer texts are tested before
                // the plain one.
                if ((modelStatus).ToString() == "Electrical Idle")
                {
                    reply = "0";
                }
                else if ((modelStatus).ToString() == "Loopback Active - Clock Loss")
                {
                    reply = "1";
                }
                else if ((modelStatus).ToString() == "Loopback Active - Sync Loss")
                {
                    reply = "2";
                }
                else if ((modelStatus).ToString() == "Loopback Active - Error")
                {
                    reply = "3";
                }
                else if ((modelStatus).ToString() == "Loopback Active - Error Free")
                {
                    reply = "4";
                }
                else if ((modelStatus).ToString() == "Loopback Active")
                {
                    reply = "5";
                }
                else
                {
                    // Any other text, an empty status included, also yields "0", so it reads the
                    // same as Electrical Idle.
                    reply = "0";
                }

                return RET.RT_OK;
            });
            AddCommand(cmd);



            //  :SYST:EQU:ADJ
            //
            //  光デバイスADJUSTING設定
            //  ADJUSTING対象デバイスを設定
            //
            //  引数  true:対象，false;非対象
            //  戻り値  Scpi.RET    実行結果
            //  備考    SYST:EQU:SEAR:SETT:RUN
            //          無しと重複
            //          束縛条件あり
            cmd = new CmdBase(":SYST:EQU:ADJ");
            // Adjusting mode command with both a query and a set form, limited by BER measurement,
            // jitter and link state.
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            // SetAdjustingAccept(true) is set on this command only, among all the commands in this
            // file.
            cmd.SetAdjustingAccept(true);
            // Query reply is "1" while adjust mode is on and "0" while it is off; any argument is
            // refused.
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 実行結果
                if (Models.GetAdjustMode())
                {
                    reply = "1";
                }
                else
                {
                    reply = "0";
                }
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数の数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // Only the exact strings "0", "OFF", "1" and "ON" are recognised; no AddArgConvert
                // is registered here, so any other spelling falls through to RT_E_PARAMERROR.
                if (arg[0] == "0" || arg[0] == "OFF")
                {
                    // Switching to the mode already in force is refused: OFF while already off, or
                    // ON while already on, returns RT_E_SETTINGCONFLICT and changes nothing.
                    if (!Models.GetAdjustMode())
                    {
                        return RET.RT_E_SETTINGCONFLICT;
                    }
                    Models.SetAdjustMode(false);
                    return RET.RT_OK;
                }
                if (arg[0] == "1" || arg[0] == "ON")
                {
                    if (Models.GetAdjustMode())
                    {
                        return RET.RT_E_SETTINGCONFLICT;
                    }
                    Models.SetAdjustMode(true);
                    return RET.RT_OK;
                }

                return RET.RT_E_PARAMERROR;
            });
            AddCommand(cmd);

            //  :SYST:EQU:SEAR:SETT
            //
            //  入力可能なrateを検索方法を設定
            //
            //  引数  1:SQAモジュール選択の1列目,2:SQAモジュールの2列目,3:SQAモジュールの3列目
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:SEAR:SETT");
            // Query takes one argument: a column number "1" to "3" returns the selected item text
            // of SQASelectUnit1..3, and "LIST" returns every item text of column 1.
            cmdCon.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                for (int i = 1; i <= 3; i++)
                {
                    if (arg[0] == i.ToString())
                    {
                        // The parameter name is built from the loop counter, so argument "2" reads
                        // "SQASelectUnit2" from the "Measure" model.
                        ParamEnum param = Models.GetParamEnum("Measure", "SQASelectUnit" + i);
                        reply = param.GetItemText();
                        return RET.RT_OK;
                    }
                }

                if (arg[0] == "LIST")
                {
                    // The list is read from SQASelectUnit1 alone and is the answer for all three
                    // columns.
                    List<ParamEnum.ITEM> list = Models.GetParamEnum("Measure", "SQASelectUnit1").GetItems();
                    reply = "\"";
                    // Every item but the last gets a trailing comma, then the last one closes the
                    // quote: items A, B and C give "\"A,B,C\"".
                    for (int i = 0; i < list.Count - 1; i++)
                    {
                        reply = reply + list[i].ItemText + ",";
                    }
                    reply = reply + list[list.Count - 1].ItemText + "\"";
                    return RET.RT_OK;
                }

                reply = "";
                return RET.RT_E_PARAMERROR;
            });
            // Set takes two arguments: arg[0] is the item text to select and arg[1] the column "1"
            // to "3".
            cmdCon.Set_SetCallBack(
            delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                for (int i = 1; i <= 3; i++)
                {
                    if (arg[1] == i.ToString())
                    {
                        ParamEnum param = Models.GetParamEnum("Measure", "SQASelectUnit" + i);

                        // A disabled column parameter refuses the change with RT_E_SETTINGCONFLICT
                        // before the text is looked up.
                        if (!param.GetEnable())
                        {
                            return RET.RT_E_SETTINGCONFLICT;
                        }

                        // The item text is turned into its index string; null means the text is
                        // not among the column's items.
                        string tmp = param.GetItemIndexFromItemText(arg[0]);

                        if (tmp == null)
                        {
                            return RET.RT_E_PARAMERROR;
                        }

                        // SetText receives the index string found above, not the display text.
                        param.SetText(tmp);
                        return RET.RT_OK;
                    }
                }

                // A column outside "1" to "3" drops out of the loop and gives RT_E_PARAMERROR.
                return RET.RT_E_PARAMERROR;
            });
            AddCommand(cmdCon);



            //  :SYST:EQU:SEAR:STAR
            //
            //  接続の事前動作を行う
            //
            //  引数    none
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:SEAR:STAR");
            // Search start: refused while connected; otherwise runs the Measure model's
            // "SearchFunction" transaction and then refreshes the module selection and connection
            // views.
            cmdCon.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                if (Models.GetConnectOrDisconnect())
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }

                // An explicit cast to ContMeasure; a controller of another type under the
                // "Measure" key would throw InvalidCastException here.
                ContMeasure contMeasure = (ContMeasure)Conts.GetCont("Measure");
                ModelBase modelMeasure = Models.GetModel("Measure");

                // 「SearchFunction」が呼び出された場合の処理として、
                // フレームワーク部の処理を実行
                // (Modelの「SearchFunction」メソッド実行	
                try
                {
                    // The module combobox is refreshed straight after the search;
                    // ChangeViewToConnection, after the try, then resets the later combo boxes
                    // because the search can change what they hold.
                    Models.GetModel("Measure").ExecuteTransaction("SearchFunction");
                    contMeasure.UpdateSelectModuleCombobox();
                }
                catch (RemoteException)
                {
                    // A RemoteException is rethrown unchanged, so no RET code is returned and the
                    // view updates after the try are skipped.
                    throw;
                }

                // SQAモジュールを検索がクリックしたときに変更があるのでConnect以降のコンボボックスの設定をし直す
                contMeasure.ChangeViewToConnection();

                return RET.RT_OK;
            });
            AddCommand(cmdCon);


            //  :SYST:EQU:CONN
            //
            //  測定アプリへの接続処理
            //
            //  引数    none
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:CONN");
            // Connect: takes no arguments, is refused while already connected, then runs
            // "ConnectFunction" on the Measure model.
            cmdCon.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 測定中なら,処理を行わないで終了
                if (Models.GetConnectOrDisconnect())
                {
                    // The connection flag is tested before anything is started, so a second
                    // connect leaves the first connection untouched.
                    return RET.RT_E_SETTINGCONFLICT;
                }

                // モデルが持っているExecuteTransaction()メソッドを
                // ConnectFunction()メソッドで実装しています。
                try
                {
                    // Every failure handled below becomes RT_E_SYSTEMERROR, but the clean-up
                    // differs with the exception type; other exception types are not caught here.
                    Models.GetModel("Measure").ExecuteTransaction("ConnectFunction");
                }
                catch (Models.ModuleManager.ModuleNotSelectedException)
                {
                    // No module selected: the callback returns without running any disconnect.
                    return RET.RT_E_SYSTEMERROR;
                }
                catch (Models.ModuleManager.ModuleBadConditionException)
                {
                    // Module in a bad condition: "DisconnectFunction" runs before the error is
                    // reported.
                    Models.GetModel("Measure").ExecuteTransaction("DisconnectFunction");
                    return RET.RT_E_SYSTEMERROR;
                }
                catch (RemoteException)
                {
                    // Remote failure: the connection flag is cleared first, then
                    // DisconnectFunction runs; an exception thrown by that disconnect is not
                    // caught here.
                    Models.SetConnectOrDisconnect(false);
                    Models.GetModel("Measure").ExecuteTransaction("DisconnectFunction");
                    return RET.RT_E_SYSTEMERROR;
                }

                return RET.RT_OK;
            });
            AddCommand(cmdCon);


            //  :SYST:EQU:DCON
            //
            //  測定アプリの切断処理
            //
            //  引数    none
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:DCON");
            // Disconnect: same link and jitter limits as the store and recall commands.
            cmdCon.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmdCon.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cmdCon.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 現在の接続状態が切断なら,処理実行実行せず終了
                if (!Models.GetConnectOrDisconnect())
                {
                    // Calling it while already disconnected gives RT_E_SYSTEMERROR, not the
                    // RT_E_SETTINGCONFLICT used by the other connection-state checks.
                    return RET.RT_E_SYSTEMERROR;
                }

                // 接続変数がONのとき,切断処理
                Models.GetModel("Measure").ExecuteTransaction("DisconnectFunction");

                // DisconnectFunction is not wrapped in a try, so an exception from it propagates
                // out of the callback.
                return RET.RT_OK;
            });
            AddCommand(cmdCon);

            //  :SYST:EQU:SEAR:ENAB
            //
            //  入力可能なrateを検索するか否かの設定
            //
            //  引数  string    ブーリアン文字列⇔ブーリアン値 
            //                  "OFF" ⇔ False
            //                  "ON"  ⇔ True
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:SEAR:ENAB");
            // Pairs "OFF" with "0" and "ON" with "1", so the on/off words reach the numeric
            // SQASearchEnable parameters as digits.
            cmdCon.AddArgConvert("OFF", "0");
            cmdCon.AddArgConvert("ON", "1");
            // Query: no argument reads column 1, one argument "1" to "3" picks the column,
            // anything else is an error.
            cmdCon.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count == 0)
                {
                    // Shortcut for column 1, giving the same reply as an explicit "1".
                    reply = Models.GetParamNum("Measure", "SQASearchEnable1").ToString();
                    return RET.RT_OK;
                }
                if(arg.Count==1)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        if (arg[0] == i.ToString())
                        {
                            reply = Models.GetParamNum("Measure", "SQASearchEnable" + i).ToString();
                            return RET.RT_OK;
                        }
                    }
                    // One argument outside "1" to "3" is a parameter error; two or more arguments
                    // are not allowed.
                    reply = "";
                    return RET.RT_E_PARAMERROR;
                }
                reply = "";
                return RET.RT_E_PARAMNOTALLOWED;
            });
            cmdCon.Set_SetCallBack(
            delegate(List<string> arg)
            {
                // 引数チェック
                if ((arg.Count != 1 && arg.Count!=2))
                {
                    // Set takes the value, optionally followed by a column number.
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                // Search enable flags can only change while disconnected, whichever column is
                // addressed.
                if (Models.GetConnectOrDisconnect())
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }

                if (arg.Count == 1)
                {
                    // Single argument: the value goes to column 1, matching the query's default.
                    ParamNum param = Models.GetParamNum("Measure", "SQASearchEnable1");

                    if (!param.GetEnable())
                    {
                        return RET.RT_E_SETTINGCONFLICT;
                    }

                    // CheckAndSetArgValue validates and stores in one call; false means the value
                    // was refused, and RT_E_PARAMERROR is returned.
                    if (!param.CheckAndSetArgValue(arg[0]))
                    {
                        return RET.RT_E_PARAMERROR;
                    }

                    return RET.RT_OK;

                }

                if (arg.Count == 2)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        if (arg[1] == i.ToString())
                        {
                            // Two arguments: arg[1] picks the column, so ("ON", "3") sets
                            // SQASearchEnable3.
                            ParamNum param = Models.GetParamNum("Measure", "SQASearchEnable" + i);
                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }
                            if (!param.CheckAndSetArgValue(arg[0]))
                            {
                                return RET.RT_E_PARAMERROR;
                            }
                            return RET.RT_OK;
                        }
                    }
                    // A column argument outside "1" to "3" is a parameter error and nothing is
                    // stored.
                    return RET.RT_E_PARAMERROR;
                }

                return RET.RT_E_PARAMNOTALLOWED;
            });
            AddCommand(cmdCon);

            //  :SYST:EQU:SETT
            //
            //
            //
            //  引数
            //  戻り値  Scpi.RET    実行結果
            //  備考    
            cmdCon = new CmdConnect(":SYST:EQU:SETT");
            // "JITTer" is paired with "JITT", the form the set and query callbacks test.
            cmdCon.AddArgConvert("JITTer", "JITT");
            cmdCon.Set_SetCallBack(
                delegate(List<string> arg)
                {
                    // The Measure model holds the three module selection enums used below:
                    // SQASelectPPG, SQASelectED and SQASelectJitter.
                    ModelBase model = Models.GetModel("Measure");

                    // This check precedes the argument count, so any set while connected is a
                    // setting conflict whatever its arguments.
                    if (Models.GetConnectOrDisconnect())
                    {
                        return RET.RT_E_SETTINGCONFLICT;
                    }

                    // Five arguments: module kind, No., Unit, Slot and Data; only PPG and ED
                    // accept the Data field.
                    if (arg.Count == 5)
                    {
                        if (arg[0] == "PPG")
                        {
                            ParamEnum param = model.GetParamEnum("SQASelectPPG");

                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }

                            // The helper compares No., Unit, Slot and Data with each item text and
                            // selects the first item that matches all four.
                            return _SetModuleParam(param, arg[1], arg[2], arg[3], arg[4]);
                        }
                        if (arg[0] == "ED")
                        {
                            ParamEnum param = model.GetParamEnum("SQASelectED");

                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }

                            return _SetModuleParam(param, arg[1], arg[2], arg[3], arg[4]);
                        }

                        // Five arguments with JITT or an unknown kind give a parameter error.
                        return RET.RT_E_PARAMERROR;
                    }
                    // Four arguments: module kind, No., Unit and Slot.
                    if (arg.Count == 4)
                    {
                        if (arg[0] == "PPG")
                        {
                            ParamEnum param = model.GetParamEnum("SQASelectPPG");

                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }

                            // PPG and ED given without Data are matched as if Data were "1".
                            return _SetModuleParam(param, arg[1], arg[2], arg[3],"1");
                        }
                        if (arg[0] == "ED")
                        {
                            ParamEnum param = model.GetParamEnum("SQASelectED");

                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }

                            return _SetModuleParam(param, arg[1], arg[2], arg[3],"1");
                        }
                        if (arg[0] == "JITT")
                        {
                            ParamEnum param = model.GetParamEnum("SQASelectJitter");

                            if (!param.GetEnable())
                            {
                                return RET.RT_E_SETTINGCONFLICT;
                            }

                            // JITT uses the overload that matches No., Unit and Slot only.
                            return _SetModuleParam(param, arg[1], arg[2], arg[3]);
                        }
                    }

                    // Any other argument count, or four arguments with an unknown kind, ends here
                    // as not allowed.
                    return RET.RT_E_PARAMNOTALLOWED;
                });
            // Query: one argument names the kind; the reply is the selected module as
            // "No.,Unit,Slot" or "No.,Unit,Slot,Data", or "0,0,0" when "None" is selected.
            cmdCon.Set_QueryCallBack(
                delegate(List<string> arg, out string reply)
                {
                    // 引数チェック
                    if (arg.Count != 1)
                    {
                        reply = "";
                        return RET.RT_E_PARAMNOTALLOWED;
                    }

                    ModelBase model = Models.GetModel("Measure");

                    if (arg[0] == "PPG")
                    {
                        ParamEnum param = model.GetParamEnum("SQASelectPPG");
 
                        // The query has no enable or connection check, unlike the set path.
                        reply =_GetModuleParam(param);
                        return RET.RT_OK;
                    }
                    if (arg[0] == "ED")
                    {
                        ParamEnum param =model.GetParamEnum("SQASelectED");

                        reply = _GetModuleParam(param);
                        return RET.RT_OK;
                    }
                    if (arg[0] == "JITT")
                    {
                        ParamEnum param = model.GetParamEnum("SQASelectJitter");
                    

                        reply = _GetModuleParam(param);
                        return RET.RT_OK;
                    }

                    reply = "";
                // An unknown kind is reported as not allowed rather than as a parameter error.
                return RET.RT_E_PARAMNOTALLOWED;
                });
            AddCommand(cmdCon);

            //  :SYST:EQU:SETT:MOD
            //
            //  各測定カード情報(モジュール状態含む)を取得する
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行結果
            //  備考  
            cmdCon = new CmdConnect(":SYST:EQU:SETT:MOD");
            // Lists every selectable module of one kind, each entry quoted, through
            // _GetAllModuleParam.
            cmdCon.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                ModelBase model = Models.GetModel("Measure");

                if (arg[0] == "PPG")
                {
                    ParamEnum param = model.GetParamEnum("SQASelectPPG");

                    reply = _GetAllModuleParam(param);
                    return RET.RT_OK;
                }
                if (arg[0] == "ED")
                {
                    ParamEnum param = model.GetParamEnum("SQASelectED");

                    reply = _GetAllModuleParam(param);
                    return RET.RT_OK;
                }
                // No AddArgConvert is registered for this command, so both "JITT" and the
                // spelled-out "JITTER" are tested literally.
                if ((arg[0] == "JITT")||(arg[0]=="JITTER"))
                {
                    ParamEnum param = model.GetParamEnum("SQASelectJitter");


                    reply = _GetAllModuleParam(param);
                    return RET.RT_OK;
                }

                // Any other kind is reported as not allowed with an empty reply.
                reply = "";
                return RET.RT_E_PARAMNOTALLOWED;
            });
            AddCommand(cmdCon);


            //  :SENS:JITT:TABL:IND
            //
            //  JTLテーブルの各INDEXに対応した周波数条件を照
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:JITT:TABL:IND");
            // Query only; returns one row of the jitter tolerance table by its 1-based index.
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[]{CmdBase.J_LIM.LIM_NONE});
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }


                // The table is the ParamList held by the "SetSQA" model under "JtlTable"; GetItem
                // takes the column first and the 0-based row second.
                ParamList paramList = (ParamList)Models.GetParamList("SetSQA", "JtlTable");
                int index;
                // The index must parse as an int and lie in 1..row count: with 4 rows, "0", "5"
                // and "x" all give RT_E_PARAMERROR.
                if ((!int.TryParse(arg[0], out index)) || (index < 1) || (index > paramList.GetItemsSize()))
                {
                    reply = "";
                    return RET.RT_E_PARAMERROR;
                }
                // The reply joins the index and columns 0 to 3 of that row; the first comma has no
                // space after it and the others do, so row 2 holding a, b, c, d gives "\"2,a, b,
                // c, d\"".
                reply = "\"" + index.ToString() + "," +
                    paramList.GetItem(0, index - 1) + ", " +
                    paramList.GetItem(1, index - 1) + ", " +
                    paramList.GetItem(2, index - 1) + ", " +
                    paramList.GetItem(3, index - 1) + "\"";
                return RET.RT_OK;
            });
            AddCommand(cmd);


            //  :SENS:JITT:TABL:FREQ
            //
            //  JTLテーブルに登録されている周波数条件に対応するINDEXを照
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:JITT:TABL:FREQ");
            // Lookup in the other direction: finds the row whose frequency matches the argument
            // and replies with it in the index query's format.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                Param_JtlTable paramList = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");
                // GetIndexFromFreq returns a 0-based row, or -1 when no row matches.
                int index = paramList.GetIndexFromFreq(arg[0]);

                if (index == -1)
                {
                    reply = "";
                    return RET.RT_E_PARAMERROR;
                }
                // The 0-based row is shown 1-based, so a match in the first row replies starting
                // with "1".
                reply = "\"" + (index+1).ToString() + "," +
                    paramList.GetItem(0, index) + ", " +
                    paramList.GetItem(1, index) + ", " +
                    paramList.GetItem(2, index) + ", " +
                    paramList.GetItem(3, index) + "\"";
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:SEQ
            //
            //  JTL特性試験条件設定サブタブにて設定される試験条件1~3の試験実行
            //  シーケンス動作
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:SEQ", "SetSQA", "JtlTableSort");
            // Bound to the "JtlTableSort" parameter of "SetSQA"; CmdParam supplies both set and
            // query handling, so no callback is attached.
            cmd.SetJtolLimit(new CmdBase.J_LIM[]{CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE});
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            // The long argument words are paired with "LOW" and "HIGH".
            cmd.AddArgConvert("LOWerfreq", "LOW");
            cmd.AddArgConvert("HIGHerfreq", "HIGH");
            AddCommand(cmd);


            //  :SENS:JITT:TABL:ADD
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:JITT:TABL:ADD");
            // Adds one row to the jitter tolerance table from four numeric arguments.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // Model and controller are fetched before the argument count check; a wrong count
                // still returns RT_E_PARAMNOTALLOWED without using them.
                ModelBase model = Models.GetModel("SetSQA");
                Cont_SetSqa cont = (Cont_SetSqa)Conts.GetCont("SetSQA");
                List<string> addArg = new List<string>();
                if (arg.Count != 4)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                int i;
                double d;
                // ｽﾍﾟｰｽなどに関わらず引数をｶﾝﾏ区切りに
                for (i = 0; i < arg.Count; i++)
                {
                    // Each of the four arguments must parse as a double; the first one that does
                    // not stops the command with nothing added.
                    if (!double.TryParse(arg[i], out d))
                    {
                        return RET.RT_E_PARAMERROR;
                    }
                    // Each value is re-rendered with double.ToString, so notation and spacing are
                    // normalised: "1e3" is stored as "1000" and " 2.50" as "2.5".
                    addArg.Add(d.ToString());
                }

                ParamList paramList = Models.GetParamList("SetSQA", "JtlTable");
                // CheckItems returns an empty string when the row is acceptable and a reason text
                // otherwise.
                string reason = paramList.CheckItems(addArg);

                // A reason containing "Number upper limit" is turned into RT_E_SETTINGCONFLICT;
                // any other non-empty reason is treated as a value error.
                if (reason.IndexOf("Number upper limit") >= 0)
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }
                else if (reason != string.Empty)
                {
                    return RET.RT_E_PARAMERROR;
                }

                // The row goes in through the model first, then the controller redraws the table
                // view so the screen shows it.
                model.AddListItem("JtlTable", addArg);
                cont.UpdateJTLTableView();
                return RET.RT_OK;
            });
            AddCommand(cmd);


            //  :SENS:JITT:TABL:DEL
            //
            //  JTLテーブルデータ削除
            //
            //  引数    1リスト削除数
            //  戻り値  Scpi.RET    実行結果
            //  備考  
            cmd = new CmdBase(":SENS:JITT:TABL:DEL");
            // Deletes one row by its 1-based index.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ModelBase model = Models.GetModel("SetSQA");
                Cont_SetSqa cont = (Cont_SetSqa)Conts.GetCont("SetSQA");
                Param_JtlTable paraJitterTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");

                // arg[0]を intへ変換,変換失敗時，failしたら0→引数削除数は正の整数値でなければならない
                int index;
                // Valid range is 1..row count; "3" on a 5-row table removes the third row, 0-based
                // index 2.
                if ((!int.TryParse(arg[0], out index))||(index<1)||(index>paraJitterTable.GetItemsSize()))
                {
                    return RET.RT_E_PARAMERROR;
                }

                paraJitterTable.RemoveItem(index - 1);

                // The view is redrawn only after the removal succeeds.
                cont.UpdateJTLTableView();

                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:JITT:TABL:ADEL
            //
            //  JTLテーブルデータ全削除
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行結果
            //  備考  
            cmd = new CmdBase(":SENS:JITT:TABL:ADEL");
            // Deletes every row of the table; takes no arguments.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ModelBase model = Models.GetModel("SetSQA");
                Cont_SetSqa cont = (Cont_SetSqa)Conts.GetCont("SetSQA");
                Param_JtlTable paraJitterTable = (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable");

                // All rows are removed directly on the list parameter, and the view is redrawn
                // afterwards.
                paraJitterTable.RemoveAllItems();

                cont.UpdateJTLTableView();

                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:JITT:STAR
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdMeas(":SENS:MEAS:JITT:STAR", 
                "Meas_JTL", CmdMeas.Type.START);
            // Starts the "Meas_JTL" measurement through CmdMeas with Type.START; no callback is
            // attached here.
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            AddCommand(cmd);

            //  :SENS:MEAS:JITT:STOP
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdMeas(":SENS:MEAS:JITT:STOP", 
                "Meas_JTL", CmdMeas.Type.STOP);
            // Stop counterpart of the start command; it sets no link limit, unlike the start
            // command.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            AddCommand(cmd);

            //  :SENS:MEAS:JITT:STAT
            //
            //  
            //
            //  引数    
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:JITT:STAT");
            // Query only; reports the jitter tolerance measurement state.
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 実行結果
                if (Meas.GetJtolkState() == Meas.JState.J_Measure)
                {
                    // "0" while Meas.GetJtolkState() is J_Measure, "1" in every other state.
                    reply = "0";
                }
                else
                {
                    reply = "1";
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :CALC:RES:STAT
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":CALC:RES:STAT");
            // Replies with the "MeasStatus" text of "StateJtl" wrapped in double quotes.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE});
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // 実行結果
                ParamString modelStatus = Models.GetParamString("StateJtl", "MeasStatus");

                reply = "\"" + modelStatus.ToString() + "\"";
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :CALC:RES:DATA
            //
            //  
            //
            //  引数    1
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":CALC:RES:DATA");
            // Result data query with four forms: ALL, POIN n, PAM and PAM n.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE});
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE});
            // "POINt" is paired with "POIN", the form tested below.
            cmd.AddArgConvert("POINt", "POIN");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // Rows of JtlTable are read by column: column 0 is the text used as frequency key
                // for the PAM results, columns 4 to 9 hold the result fields.
                ParamList model = Models.GetParamList("SetSQA", "JtlTable");

                // 引数チェック
                if (arg.Count == 1 && arg[0] == "ALL")
                {
                    // ALL: one quoted record per table row, records joined by commas; an empty
                    // table gives an empty reply with RT_OK.
                    reply = "";
                    for (int i = 0; i < model.GetItemsSize(); i++)
                    {
                        string tmp0 = model.GetItem(0, i);
                        // Columns 4, 6 and 7 are copied as text, except that the placeholder
                        // "----" becomes "-1".
                        string tmp1 = model.GetItem(4, i);
                        // Verdict columns 5 and 8 become "1" for PASS, "0" for FAIL and "-1" for
                        // anything else.
                        string tmp2 = "-1";
                        if (tmp1 == "----")
                        {
                            tmp1 = "-1";
                        }
                        if (model.GetItem(5, i) == "PASS")
                        {
                            tmp2 = "1";
                        }
                        else if (model.GetItem(5, i) == "FAIL")
                        {
                            tmp2 = "0";
                        }
                        string tmp3 = model.GetItem(6, i);

                        if (tmp3 == "----")
                        {
                            tmp3 = "-1";
                        }

                        string tmp4 = model.GetItem(7, i);

                        if (tmp4 == "----")
                        {
                            tmp4 = "-1";
                        }

                        string tmp5 = "-1";
                        if (model.GetItem(8, i) == "PASS")
                        {
                            tmp5 = "1";
                        }
                        else if (model.GetItem(8, i) == "FAIL")
                        {
                            tmp5 = "0";
                        }

                        string tmp6 = "0";
                        // Column 9 becomes "1" for OVF or UNF and "0" otherwise.
                        if ((model.GetItem(9, i) == "OVF") ||(model.GetItem(9, i) == "UNF"))
                        {
                            tmp6 = "1";
                        }

                        // When column 5 carries neither PASS nor FAIL, the column 9 flag is forced
                        // to "-1" as well.
                        if (tmp2 == "-1")
                        {
                            tmp6 = "-1";
                        }

                        // Worked row: row 1 with columns 0 and 4 to 9 holding "10", "----",
                        // "FAIL", "0.5", "----", "PASS", "OVF" gives "\"1, 10, -1, 0, 0.5, -1, 1,
                        // 1\"", with a space after every comma.
                        reply += "\"" + (i + 1).ToString() + ", " +
                                        tmp0 + ", " +
                                        tmp1 + ", " +
                                        tmp2 + ", " +
                                        tmp3 + ", " +
                                        tmp4 + ", " +
                                        tmp5 + ", " +
                                        tmp6 + "\"";

                        // No comma after the last record.
                        if (i != model.GetItemsSize() - 1)
                        {
                            reply = reply + ",";
                        }
                    }
                    return RET.RT_OK;
                }
                else if (arg.Count == 2 && arg[0] == "POIN")
                {
                    int num;
                    // POIN: the 1-based row number is checked against the row count exactly as in
                    // the index query.
                    if ((!int.TryParse(arg[1], out num)) || (num < 1) || (num > model.GetItemsSize()))
                    {
                        reply = "";
                        return RET.RT_E_PARAMERROR;
                    }
                    string tmp0 = model.GetItem(0, num - 1);
                    string tmp1 = model.GetItem(4, num - 1);
                    if (tmp1 == "----")
                    {
                        tmp1 = "-1";
                    }
                    string tmp2 = "-1";
                    if (model.GetItem(5, num - 1) == "PASS")
                    {
                        tmp2 = "1";
                    }
                    else if (model.GetItem(5, num - 1) == "FAIL")
                    {
                        tmp2 = "0";
                    }
                    string tmp3 = model.GetItem(6, num - 1);

                    if (tmp3 == "----")
                    {
                        tmp3 = "-1";
                    }

                    string tmp4 = model.GetItem(7, num - 1);

                    if (tmp4 == "----")
                    {
                        tmp4 = "-1";
                    }

                    string tmp5 = "-1";
                    if (model.GetItem(8, num - 1) == "PASS")
                    {
                        tmp5 = "1";
                    }
                    else if (model.GetItem(8, num - 1) == "FAIL")
                    {
                        tmp5 = "0";
                    }

                    string tmp6 = "0";
                    if ((model.GetItem(9, num-1) == "OVF") ||(model.GetItem(9, num - 1) == "UNF"))
                    {
                        tmp6 = "1";
                    }

                    if (tmp2 == "-1")
                    {
                        tmp6 = "-1";
                    }

                    // Same eight fields as ALL for that row, but no space follows the first comma,
                    // so row 3 starts "\"3,10, ".
                    reply = "\"" + num.ToString() + "," +
                                    tmp0 + ", " +
                                    tmp1 + ", " +
                                    tmp2 + ", " +
                                    tmp3 + ", " +
                                    tmp4 + ", " +
                                    tmp5 + ", " +
                                    tmp6 + "\"";                

                    return RET.RT_OK;
                }
                else if (arg.Count == 1 && arg[0] == "PAM")
                {
                    // Both PAM forms need JtlMeasTypeSelect at "1"; any other value gives
                    // RT_E_SETTINGCONFLICT with an empty reply.
                    if (((ParamEnum)Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect")).ToString() != "1")
                    {
                        reply = "";
                        return RET.RT_E_SETTINGCONFLICT;
                    }

                    // PAM results come from a separate JtlResultData list, looked up by the
                    // frequency text in table column 0.
                    Param_JtlResultData resultModel = (Param_JtlResultData)Models.GetParamList("SetSQA", "JtlResultData");
                    reply = "";

                    for (int i = 0; i < model.GetItemsSize(); i++)
                    {
                        string tmp0 = model.GetItem(0, i);
                        // A frequency can have several eye records; each becomes its own reply
                        // entry, so one table row can yield several entries or none.
                        DisplayRecord[] result = resultModel.GetResultDataFromFreq(tmp0);

                        foreach (DisplayRecord record in result)
                        {
                            string tmp1str = record.m_Items[1];
                            string tmp1 = "-1";
                            // Eye names map to "UPP", "MIDD", "LOW" and "TOT"; any other name
                            // stays "-1".
                            switch (tmp1str)
                            {
                                case "Upper Eye":
                                    tmp1= "UPP"; 
                                    break;
                                case "Middle Eye":
                                    tmp1= "MIDD";
                                    break;
                                case "Lower Eye":
                                    tmp1= "LOW";
                                    break;
                                case "Total Eye":
                                    tmp1= "TOT";
                                    break;
                            }

                            // Record fields 2, 4 and 5 are copied with "----" changed to "-1";
                            // fields 3 and 6 are verdicts mapped to "1", "0" or "-1".
                            string tmp2 = record.m_Items[2];
                            if (tmp2 == "----")
                            {
                                tmp2 = "-1";
                            }
                            string tmp3str = record.m_Items[3];
                            string tmp3 = "-1";
                            if (tmp3str == "PASS")
                            {
                                tmp3 = "1";
                            }
                            else if (tmp3str == "FAIL")
                            {
                                tmp3 = "0";
                            }

                            string tmp4 = record.m_Items[4];

                            if (tmp4 == "----")
                            {
                                tmp4 = "-1";
                            }

                            string tmp5 = record.m_Items[5];

                            if (tmp5 == "----")
                            {
                                tmp5 = "-1";
                            }

                            string tmp6str = record.m_Items[6];
                            string tmp6 = "-1";
                            if (tmp6str == "PASS")
                            {
                                tmp6 = "1";
                            }
                            else if (tmp6str == "FAIL")
                            {
                                tmp6 = "0";
                            }

                            string tmp7str = record.m_Items[7];
                            // Field 7 becomes "1" for OVF or UNF and "0" otherwise, and is forced
                            // to "-1" when field 3 has no verdict, the same rule as ALL.
                            string tmp7 = "0";
                            if ((tmp7str == "OVF") ||(tmp7str== "UNF"))
                            {
                                tmp7 = "1";
                            }

                            if (tmp3 == "-1")
                            {
                                tmp7 = "-1";
                            }
                            
                            // The separator is added only once the reply already has content, so
                            // rows with no records leave no empty entry or stray comma.
                            if (reply != string.Empty)
                            {
                                reply = reply + ",";
                            }
                            // Each entry has nine fields: 1-based table row, frequency, eye name,
                            // then record fields 2 to 7 after conversion.
                            reply += "\"" + (i + 1).ToString() + ", " +
                                            tmp0 + ", " +
                                            tmp1 + ", " +
                                            tmp2 + ", " +
                                            tmp3 + ", " +
                                            tmp4 + ", " +
                                            tmp5 + ", " +
                                            tmp6 + ", " +
                                            tmp7 + "\"";
                        }
                    }
                    return RET.RT_OK;
                }
                else if (arg.Count == 2 && arg[0] == "PAM")
                {
                    // PAM n: same measurement type check, then a 1-based row number checked
                    // against the row count.
                    if (((ParamEnum)Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect")).ToString() != "1")
                    {
                        reply = "";
                        return RET.RT_E_SETTINGCONFLICT;
                    }
                    int num;
                    if ((!int.TryParse(arg[1], out num)) || (num < 1) || (num > model.GetItemsSize()))
                    {
                        reply = "";
                        return RET.RT_E_PARAMERROR;
                    }
                    reply = "";
                    string tmp0 = model.GetItem(0, num - 1);

                    Param_JtlResultData resultModel = (Param_JtlResultData)Models.GetParamList("SetSQA", "JtlResultData");
                    // Only the records for that row's frequency are listed, each entry starting
                    // with n.
                    DisplayRecord[] result = resultModel.GetResultDataFromFreq(tmp0);

                    foreach (DisplayRecord record in result)
                    {
                        string tmp1str = record.m_Items[1];
                        string tmp1 = "-1";
                        switch (tmp1str)
                        {
                            case "Upper Eye":
                                tmp1 = "UPP";
                                break;
                            case "Middle Eye":
                                tmp1 = "MIDD";
                                break;
                            case "Lower Eye":
                                tmp1 = "LOW";
                                break;
                            case "Total Eye":
                                tmp1 = "TOT";
                                break;
                        }

                        string tmp2 = record.m_Items[2];
                        if (tmp2 == "----")
                        {
                            tmp2 = "-1";
                        }
                        string tmp3str = record.m_Items[3];
                        string tmp3 = "-1";
                        if (tmp3str == "PASS")
                        {
                            tmp3 = "1";
                        }
                        else if (tmp3str == "FAIL")
                        {
                            tmp3 = "0";
                        }

                        string tmp4 = record.m_Items[4];

                        if (tmp4 == "----")
                        {
                            tmp4 = "-1";
                        }

                        string tmp5 = record.m_Items[5];

                        if (tmp5 == "----")
                        {
                            tmp5 = "-1";
                        }

                        string tmp6str = record.m_Items[6];
                        string tmp6 = "-1";
                        if (tmp6str == "PASS")
                        {
                            tmp6 = "1";
                        }
                        else if (tmp6str == "FAIL")
                        {
                            tmp6 = "0";
                        }

                        string tmp7str = record.m_Items[7];
                        string tmp7 = "0";
                        if ((tmp7str == "OVF") || (tmp7str == "UNF"))
                        {
                            tmp7 = "1";
                        }

                        if (tmp3 == "-1")
                        {
                            tmp7 = "-1";
                        }

                        if (reply != string.Empty)
                        {
                            reply = reply + ",";
                        }
                        reply += "\"" + num.ToString() + ", " +
                                        tmp0 + ", " +
                                        tmp1 + ", " +
                                        tmp2 + ", " +
                                        tmp3 + ", " +
                                        tmp4 + ", " +
                                        tmp5 + ", " +
                                        tmp6 + ", " +
                                        tmp7 + "\"";
                    }

                    return RET.RT_OK;
                }
                // Any other argument shape is not allowed, for example "POIN" without a number or
                // "ALL" followed by another argument.
                reply = "";
                return RET.RT_E_PARAMNOTALLOWED;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:SYSC:BITR
            //
            //  PPG動作ビットレート照会
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdQuery(":SENS:MEAS:SYSC:BITR", "SetSQA", "PpgOpeBitrate");
            // Query only, bound to "PpgOpeBitrate" of "SetSQA".
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            AddCommand(cmd);

            //  :SENS:MEAS:TABL:OPEN
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:TABL:OPEN");
            // Loads a jitter tolerance table from a file named by one quoted path.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.SetCaseSensitive(0);
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                // Same quote rule as the other file commands; the quotes are stripped before the
                // existence check.
                if (!arg[0].StartsWith("\"") || !arg[0].EndsWith("\""))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // ファイル存在確認
                // パス文字列の取り出し
                String filepath = arg[0].Replace("\"", "");

                // The stripped path must name an existing file exactly; unlike the save command,
                // no extension is appended.
                if (!System.IO.File.Exists(filepath))
                {
                    return RET.RT_E_PARAMERROR;
                }


                // jitterテーブルの読込み
                Model_SetSqa model = (Model_SetSqa)Models.GetModel("SetSQA");
                // The model is cast to Model_SetSqa to reach OpenJtlTableData; UpdateView on the
                // SetSQA controller then redraws the screen with the loaded table.
                model.OpenJtlTableData(filepath);

                ContBase contSetSQA = Conts.GetCont("SetSQA");
                contSetSQA.UpdateView();

                return RET.RT_OK;
            });
            AddCommand(cmd);



            //  :SENS:MEAS:TABL:SAV
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:TABL:SAV");
            // Saves the jitter tolerance table to "<path>.umsk", creating the folder first in the
            // same way as the store command.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE, CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.SetCaseSensitive(0);
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                if (!arg[0].StartsWith("\"") || !arg[0].EndsWith("\""))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // パス文字列の取り出し
                String filepath = arg[0].Replace("\"", "");


                // フォルダ作成
                String directory = null;
                // Same folder rule as store: text before the last backslash, null when there is
                // none, and a null folder ends as RT_E_PARAMERROR.
                if (filepath.LastIndexOf("\\") != -1)
                {
                    directory = filepath.Remove(filepath.LastIndexOf("\\"));
                }
                if (!System.IO.File.Exists(directory))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(directory);
                    }
                    catch
                    {
                        return RET.RT_E_PARAMERROR;
                    }
                }

                // jitterテーブルの書出し
                try
                {
                    ModelBase model = Models.GetModel("SetSQA");

                    // Rows are taken as lists of strings and written by
                    // ModelFileUtil.WriteIniFile; a false return or any exception gives
                    // RT_E_PARAMERROR.
                    List<List<string>> data = model.GetListItems("JtlTable");

                    // ".umsk" is appended, so "C:\\T\\mask1" is written as "C:\\T\\mask1.umsk".
                    if (!ModelFileUtil.WriteIniFile(filepath + ".umsk", data))
                    {
                        return RET.RT_E_PARAMERROR;
                    }

                    return RET.RT_OK;
                }
                catch
                {
                    return RET.RT_E_PARAMERROR;
                }
            });
            AddCommand(cmd);

            //  :SENS:MEAS:TABL:SEL
            //
            //  
            //
            //  引数    なし
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:TABL:SEL");
            // Query only; reports the current mask title.
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                ParamString model = Models.GetParamString("SetSQA", "MaskTitle");

                // An empty title is reported as "None" rather than as an empty reply.
                if ((model).ToString() == "")
                {
                    reply = "None";
                }
                else
                {
                    reply = (model).ToString();
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :INP:CLOC:SEL
            //
            //  入力クロック選択
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":INP:CLOC:SEL", "SetSQA", "InputClockSelection");
            // Bound to "InputClockSelection"; "RECovered" and "EXTernal" are paired with "REC" and
            // "EXT".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.AddArgConvert("RECovered", "REC");
            cmd.AddArgConvert("EXTernal", "EXT");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:RAT
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:BERC:RAT");
            // Upper and lower ratio pair used to derive the table limits; query and set both
            // handle the two values together.
            cmd.SetJtolLimit(new CmdBase.J_LIM[]{CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE});
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                ModelBase model = Models.GetModel("SetSQA");

                ParamNum paramUpper = model.GetParamNum("JtlUpperRatio");
                ParamNum paramLower = model.GetParamNum("JtlLowerRatio");

                // Reply is "upper,lower" with no space between them.
                reply = paramUpper.ToString() + "," + paramLower.ToString();
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ModelBase model = Models.GetModel("SetSQA");
                // The controller is fetched here so the view can be refreshed once the limits are
                // rewritten.
                ContBase cont = Conts.GetCont("SetSQA");

                ParamNum paramUpper = model.GetParamNum("JtlUpperRatio");
                ParamNum paramLower = model.GetParamNum("JtlLowerRatio");

                // 有効化チェック
                if (!paramUpper.GetEnable() || !paramLower.GetEnable())
                {
                    // Both ratios must be enabled; a single disabled parameter blocks the whole
                    // pair.
                    return RET.RT_E_SETTINGCONFLICT;
                }

                // 引数チェック
                if (!paramUpper.CheckArgValue(arg[0])||!paramLower.CheckArgValue(arg[1]))
                {
                    // Both values are validated before either is stored, so an invalid lower ratio
                    // cannot leave a new upper ratio behind.
                    return RET.RT_E_PARAMERROR;
                }
                // Only after both are stored does the "UpdateJtlTableLimitFromRatioParameter"
                // transaction rewrite the table limits, followed by the view refresh; any error
                // above returns before that transaction.
                if (!paramUpper.CheckAndSetArgValue(arg[0]) || !paramLower.CheckAndSetArgValue(arg[1]))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // リミットテーブルへ書き込み
                model.ExecuteTransaction("UpdateJtlTableLimitFromRatioParameter");

                // 表示更新
                cont.UpdateView();

                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:WTIM
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:WTIM", "SetSQA", "JtlWaitingTimer");
            // Waiting, settling and gating timers are plain bindings to SetSQA parameters with
            // identical limits.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:STIM
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:STIM", "SetSQA", "JtlSettlingTimer");
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:GTIM
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:GTIM", "SetSQA", "JtlGaitingTimer");
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            AddCommand(cmd);



            //  :SENS:MEAS:BERC:UNIT
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:UNIT", "SetSQA", "JtlDetectionUnit");
            // Detection unit binding; its value, read as "0" or "1" by the threshold, search and
            // step commands below, decides which parameter those commands use.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            // "COUNt" and "ESTimate" are paired with "COUN" and "EST".
            cmd.AddArgConvert("COUNt", "COUN");
            cmd.AddArgConvert("ESTimate", "EST");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:THR
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:BERC:THR");
            // Threshold whose target parameter depends on the current JtlDetectionUnit.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // ユニットがBERならBER閾値
					// Estimate ,Countなら　ERR閾値
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0")
				{
					// Unit "0": the BER threshold enum, replied in its command argument form
					// through GetScpiArg.
					reply = Models.GetParamEnum("SetSQA","JtlThresholdBer").GetScpiArg();
				}
				else if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					// Unit "1": the numeric error count.
					reply=Models.GetParamNum("SetSQA","JtlErrorCount").ToString();
				}
				else
				{
					// Any other unit value has no threshold here and is a setting conflict.
					reply = "";
					return RET.RT_E_SETTINGCONFLICT;
				}

                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    // Set takes exactly one value, interpreted according to the same unit switch
                    // as the query.
                    return RET.RT_E_PARAMNOTALLOWED;
                }


                // ユニットがBERならBER閾値
					// Estimate ,Countなら　ERR閾値
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0")
				{
					// Unit "0": the argument is matched against the BER threshold item texts.
					ParamEnum paramBer = Models.GetParamEnum("SetSQA","JtlThresholdBer");

					if(!paramBer.GetEnable())
					{
						return RET.RT_E_SETTINGCONFLICT;
					}
					// GetEnumItemFromText yields the item index as a string, or null for unknown
					// text.
					string tmp = paramBer.GetEnumItemFromText(arg[0]);

					if(tmp==null)
					{
						return RET.RT_E_PARAMERROR;
					}
					// A known but hidden item is a setting conflict rather than a parameter error;
					// int.Parse works because tmp came back as an index string.
					if(!paramBer.IsItemVisible(int.Parse(tmp)))
					{
						return RET.RT_E_SETTINGCONFLICT;
					}

					// The index string, not the argument text, is what gets stored.
					paramBer.SetText(tmp);
				}
				else if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					ParamNum paramCount = Models.GetParamNum("SetSQA","JtlErrorCount");

					// Unit "1": enable check and store through the shared helper, which returns
					// its own RET code.
					return _CheckEnableAndSetValue(paramCount,arg[0]);
				}
				else
				{
					// Other unit values refuse the set just as the query does.
					return RET.RT_E_SETTINGCONFLICT;
				}
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:SEAR
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:BERC:SEAR");
            // Search direction: unit "0" or "1" uses JtlDirectionSearch, any other unit uses
            // JtlDirectionSearchForEstimate.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            // Argument words are paired with their short forms; "DLOG" and "ULOG" map to
            // themselves.
            cmd.AddArgConvert("BINary", "BIN");
            cmd.AddArgConvert("DLINear", "DLIN");
            cmd.AddArgConvert("DLOG", "DLOG");
            cmd.AddArgConvert("ULINear", "ULIN");
            cmd.AddArgConvert("ULOG", "ULOG");
            cmd.AddArgConvert("BINLinear", "BINL");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                // ユニットがBER,もしくはEstimateならBER探索方向
					// Countなら　ERR探索方向
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0"||
					Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					// Reply is the enum's command argument form, not its index.
					reply = Models.GetParamEnum("SetSQA","JtlDirectionSearch").GetScpiArg();
				}
				else
				{
					// Other units read the estimate direction enum instead.
					reply = Models.GetParamEnum("SetSQA","JtlDirectionSearchForEstimate").GetScpiArg(); ;
					return RET.RT_OK;
				}

                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }


                // ユニットがBER,もしくはEstimateならBER探索方向
					// Countなら　ERR探索方向
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0"||
					Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					// Set picks the parameter the same way as the query, then applies the enable,
					// known-item and visible-item checks in that order.
					ParamEnum paramDsw = Models.GetParamEnum("SetSQA","JtlDirectionSearch");

					if(!paramDsw.GetEnable())
					{
						return RET.RT_E_SETTINGCONFLICT;
					}
					string tmp = paramDsw.GetEnumItemFromText(arg[0]);

					if(tmp==null)
					{
						return RET.RT_E_PARAMERROR;
					}
					if(!paramDsw.IsItemVisible(int.Parse(tmp)))
					{
						return RET.RT_E_SETTINGCONFLICT;
					}

					paramDsw.SetText(tmp);
				}
				else
				{
					// Estimate branch: the same three checks against
					// JtlDirectionSearchForEstimate.
					ParamEnum paramDsw = Models.GetParamEnum("SetSQA","JtlDirectionSearchForEstimate");

					if(!paramDsw.GetEnable())
					{
						return RET.RT_E_SETTINGCONFLICT;
					}
					string tmp = paramDsw.GetEnumItemFromText(arg[0]);

					if(tmp==null)
					{
						return RET.RT_E_PARAMERROR;
					}
					if(!paramDsw.IsItemVisible(int.Parse(tmp)))
					{
						return RET.RT_E_SETTINGCONFLICT;
					}

					paramDsw.SetText(tmp);
				}
                return RET.RT_OK;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:RES
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:RES", "SetSQA", "JtlStepResolution");
            // Step resolution binding with four named levels.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.AddArgConvert("FINE", "FINE");
            cmd.AddArgConvert("NORMal", "NORM");
            cmd.AddArgConvert("COARse", "COAR");
            cmd.AddArgConvert("MINimum", "MIN");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:SSET
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SENS:MEAS:BERC:SSET");
            // Step size per level for the current search direction; arguments are a level word
            // and, for set, the value.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            // Only "VERYlow" and "MIDDle" are converted here; "LOW" and "HIGH" are compared as
            // given.
            cmd.AddArgConvert("VERYlow", "VERY");
            cmd.AddArgConvert("MIDDle", "MIDD");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                string step;
				// Unit "0" or "1": which step table applies depends on JtlDirectionSearch.
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0"||
					Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					step = Models.GetParamEnum("SetSQA","JtlDirectionSearch").ToString();
					// Directions "0" and "5" have no step size, so they give RT_E_PARAMERROR.
					if(step=="0"||step=="5")
					{
						reply="";
						return RET.RT_E_PARAMERROR;
					}
					// Directions "1" and "3" read the linear step parameters.
					if(step=="1"||step =="3")
					{
						if(arg[0]=="VERY")
						{
							reply =Models.GetParamNum("SetSQA","JtlLinStepVlow").ToString();
						}
						else if(arg[0]=="LOW")
						{
							reply =Models.GetParamNum("SetSQA","JtlLinStepLow").ToString();
						}
						else if(arg[0]=="MIDD")
						{
							reply =Models.GetParamNum("SetSQA","JtlLinStepMid").ToString();
						}
						else if(arg[0]=="HIGH")
						{
							reply =Models.GetParamNum("SetSQA","JtlLinStepHigh").ToString();
						}
						else
						{
							reply = "";
							return RET.RT_E_PARAMNOTALLOWED;
						}
						return RET.RT_OK;
					}
					// Directions "2" and "4" read the log step parameters; direction "4" with
					// "MIDD" replies with JtlLogStepMid.
					if(step=="2" ||step =="4")
					{
						if(arg[0]=="VERY")
						{
							reply =Models.GetParamNum("SetSQA","JtlLogStepVlow").ToString();
						}
						else if(arg[0]=="LOW")
						{
							reply =Models.GetParamNum("SetSQA","JtlLogStepLow").ToString();
						}
						else if(arg[0]=="MIDD")
						{
							reply =Models.GetParamNum("SetSQA","JtlLogStepMid").ToString();
						}
						else if(arg[0]=="HIGH")
						{
							reply =Models.GetParamNum("SetSQA","JtlLogStepHigh").ToString();
						}
						else
						{
							reply = "";
							return RET.RT_E_PARAMNOTALLOWED;
						}
						return RET.RT_OK;
					}
					// Any other direction value is reported as not allowed.
					reply="";
					return RET.RT_E_PARAMNOTALLOWED;

				}

					// Estimate ,Countなら　ERR探索方向
				step =Models.GetParamEnum("SetSQA","JtlDirectionSearchForEstimate").ToString(); ;
				// Other units use JtlDirectionSearchForEstimate: "0" is an error, and every other
				// value reads the linear steps.
				if(step=="0")
				{
					reply="";
					return RET.RT_E_PARAMERROR;
				}
				if(arg[0]=="VERY")
				{
					reply =Models.GetParamNum("SetSQA","JtlLinStepVlow").ToString();
				}
				else if(arg[0]=="LOW")
				{
					reply =Models.GetParamNum("SetSQA","JtlLinStepLow").ToString();
				}
				else if(arg[0]=="MIDD")
				{
					reply =Models.GetParamNum("SetSQA","JtlLinStepMid").ToString();
				}
				else if(arg[0]=="HIGH")
				{
					reply =Models.GetParamNum("SetSQA","JtlLinStepHigh").ToString();
				}
				else
				{
					reply = "";
					return RET.RT_E_PARAMNOTALLOWED;
				}
				return RET.RT_OK;
            });
            // Set follows the same branch rules, with arg[0] the level and arg[1] the value; each
            // write goes through _CheckEnableAndSetValue.
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                string step;
				if(Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="0"||
					Models.GetParamEnum("SetSQA","JtlDetectionUnit").ToString()=="1")
				{
					step = Models.GetParamEnum("SetSQA","JtlDirectionSearch").ToString();
					// Directions without a step size refuse the value before any level is
					// examined.
					if(step=="0"||step=="5")
					{
						return RET.RT_E_PARAMERROR;
					}
					if(step=="1"||step =="3")
					{
						if(arg[0]=="VERY")
						{
							// Linear branch: e.g. direction "1" with ("VERY", "5") writes 5 to
							// JtlLinStepVlow if that parameter is enabled and accepts it.
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLinStepVlow"),
								arg[1]);
						}
						else if(arg[0]=="LOW")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLinStepLow"),
								arg[1]);
						}
						else if(arg[0]=="MIDD")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLinStepMid"),
								arg[1]);
						}
						else if(arg[0]=="HIGH")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLinStepHigh"),
								arg[1]);
						}
						else
						{
							return RET.RT_E_PARAMNOTALLOWED;
						}
					}
					if(step=="2" ||step =="4")
					{
						if(arg[0]=="VERY")
						{
							// Log branch: same level words, writing the JtlLogStep parameters.
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLogStepVlow"),
								arg[1]);
						}
						else if(arg[0]=="LOW")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLogStepLow"),
								arg[1]);
						}
						else if(arg[0]=="MIDD")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLogStepMid"),
								arg[1]);
						}
						else if(arg[0]=="HIGH")
						{
							return _CheckEnableAndSetValue(
								Models.GetParamNum("SetSQA","JtlLogStepHigh"),
								arg[1]);
						}
						else
						{
							return RET.RT_E_PARAMNOTALLOWED;
						}
					}
					// A direction outside "1" to "4" that passed the first check is refused as not
					// allowed.
					return RET.RT_E_PARAMNOTALLOWED;

				}

					// Estimate ,Countなら　ERR探索方向
				step =Models.GetParamEnum("SetSQA","JtlDirectionSearchForEstimate").ToString(); ;
				// Estimate branch mirrors the query: "0" refused, any other direction writes the
				// linear steps.
				if(step=="0")
				{
					return RET.RT_E_PARAMERROR;
				}
				if(arg[0]=="VERY")
				{
					return _CheckEnableAndSetValue(
						Models.GetParamNum("SetSQA","JtlLinStepVlow"),
						arg[1]);
				}
				else if(arg[0]=="LOW")
				{
					return _CheckEnableAndSetValue(
						Models.GetParamNum("SetSQA","JtlLinStepLow"),
						arg[1]);
				}
				else if(arg[0]=="MIDD")
				{
					return _CheckEnableAndSetValue(
						Models.GetParamNum("SetSQA","JtlLinStepMid"),
						arg[1]);
				}
				else if(arg[0]=="HIGH")
				{
					return _CheckEnableAndSetValue(
						Models.GetParamNum("SetSQA","JtlLinStepHigh"),
						arg[1]);
				}
				// An unknown level word in the estimate branch is not allowed.
				return RET.RT_E_PARAMNOTALLOWED;
            });
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:ASE
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:ASE", "SetSQA", "JtlAutoSearchOnOff");
            // Auto search binding; the three word forms are paired with "COAR", "PAMF" and "PAMC".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.AddArgConvert("COARse", "COAR");
            cmd.AddArgConvert("PAMFine", "PAMF");
            cmd.AddArgConvert("PAMCoarse", "PAMC");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:MTYP
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:MTYP", "SetSQA", "JtlMeasTypeSelect");
            // Measurement type binding; the PAM forms of the result data query need this at "1".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.AddArgConvert("NORMal", "NORM");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:TEST
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:TEST", "SetSQA", "JtlTestSequenceOnOff");
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            // Unlike most commands, the set and query link limits here list all three link states.
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.AddArgConvert("OFF", "0");
            cmd.AddArgConvert("ON", "1");
            AddCommand(cmd);

            //  :SENS:MEAS:BERC:PATT
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":SENS:MEAS:BERC:PATT", "PAMSet", "PAMPatternSelect");
            // Pattern selection is held by the "PAMSet" model, not "SetSQA".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetCaseSensitive(0);
            AddCommand(cmd);

            //  :DISP:RES:EST
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdParam(":DISP:RES:EST", "SetSQA", "JtlHighlightErrorDisplay");
            // Error highlight on/off binding, with OFF and ON paired to "0" and "1".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.AddArgConvert("OFF", "0");
            cmd.AddArgConvert("ON", "1");
            AddCommand(cmd);

            //  :DISP:RES:EST:ERAT
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":DISP:RES:EST:ERAT");
            // Highlight base and rate pair; the query replies "base,rate".
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }

                ModelBase model = Models.GetModel("SetSQA");

                ParamNum paramBase = model.GetParamNum("JtlHighlightErrorBase");
                ParamNum paramRate = model.GetParamNum("JtlHighlightErrorRate");

                reply = paramBase.ToString() + "," + paramRate.ToString();
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ModelBase model = Models.GetModel("SetSQA");

                ParamNum paramBase = model.GetParamNum("JtlHighlightErrorBase");
                ParamNum paramRate = model.GetParamNum("JtlHighlightErrorRate");

                // 引数チェック
                if (!paramBase.CheckArgValue(arg[0])||!paramRate.CheckArgValue(arg[1]))
                {
                    // Both values are validated before either is stored; unlike the ratio command
                    // there is no enable check and no transaction afterwards.
                    return RET.RT_E_PARAMERROR;
                }
                if (!paramBase.CheckAndSetArgValue(arg[0]) || !paramRate.CheckAndSetArgValue(arg[1]))
                {
                    return RET.RT_E_PARAMERROR;
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);

            // :SENS:MEAS:BERC:MAN:INT
            //
            //
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考
            cmd = new CmdParam(":SENS:MEAS:BERC:MAN:INT", "PAMSet_VthDelay", "PAMCurrentAmplifiersCond");
            // Binds "PAMCurrentAmplifiersCond" of "PAMSet_VthDelay", which the threshold data
            // queries below read.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            AddCommand(cmd);


            // :SENS:MEAS:BERC:MAN:DATA
            //
            //
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考
            cmd = new CmdBase(":SENS:MEAS:BERC:MAN:DATA");
            // Per-eye threshold data; arg[0] picks the upper, middle or lower eye.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.AddArgConvert("UPPer", "UPP");
            cmd.AddArgConvert("MIDDle", "MIDD");
            cmd.AddArgConvert("LOWer", "LOW");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdData");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdData");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdData");
                        break;
                    default:
                        reply = "";
                        return RET.RT_E_PARAMERROR;
                }
                // The condition and data selectors decide whether this threshold data may be read.
                ParamEnum paramState = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond");
                ParamEnum paramData = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersData");

                // With condition "0" and data selector "1" this query is refused; the X data query
                // below is refused for selector "0" instead, so under condition "0" only one of
                // the two can be read.
                if (paramState.ToString() == "0" && paramData.ToString() == "1")
                {
                    reply = "";
                    return RET.RT_E_SETTINGCONFLICT;
                }

                // Otherwise the chosen eye's value is replied as text.
                reply = param.ToString();
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdData");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdData");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdData");
                        break;
                    default:
                        return RET.RT_E_PARAMERROR;
                }
                // The set path ignores the condition and data selectors and checks only the
                // parameter's enable flag.
                if (!param.GetEnable())
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }
                if (!param.CheckAndSetArgValue(arg[1]))
                {
                    return RET.RT_E_PARAMERROR;
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);

            // :SENS:MEAS:BERC:MAN:XDAT
            //
            //
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考
            cmd = new CmdBase(":SENS:MEAS:BERC:MAN:XDAT");
            // X threshold data per eye, built the same way as the data command.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.AddArgConvert("UPPer", "UPP");
            cmd.AddArgConvert("MIDDle", "MIDD");
            cmd.AddArgConvert("LOWer", "LOW");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdXData");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdXData");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdXData");
                        break;
                    default:
                        reply = "";
                        return RET.RT_E_PARAMERROR;
                }
                ParamEnum paramState = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond");
                ParamEnum paramData = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersData");

                // Refused when condition is "0" and data selector is "0", the opposite case of the
                // data command.
                if (paramState.ToString() == "0" && paramData.ToString() == "0")
                {
                    reply = "";
                    return RET.RT_E_SETTINGCONFLICT;
                }

                reply = param.ToString();
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdXData");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdXData");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdXData");
                        break;
                    default:
                        return RET.RT_E_PARAMERROR;
                }
                // As with the data command, only the enable flag guards the set.
                if (!param.GetEnable())
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }
                if (!param.CheckAndSetArgValue(arg[1]))
                {
                    return RET.RT_E_PARAMERROR;
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);

            // :SENS:MEAS:BERC:MAN:DEL
            //
            //
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考
            cmd = new CmdBase(":SENS:MEAS:BERC:MAN:DEL");
            // Clock delay per eye, held in the ...ClockDelaymUI parameters.
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.SetLinkLimitToQuery(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_UNLINKED, CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cmd.AddArgConvert("UPPer", "UPP");
            cmd.AddArgConvert("MIDDle", "MIDD");
            cmd.AddArgConvert("LOWer", "LOW");
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeClockDelaymUI");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeClockDelaymUI");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeClockDelaymUI");
                        break;
                    default:
                        reply = "";
                        return RET.RT_E_PARAMERROR;
                }

                // No selector check on this query; any eye word is answered.
                reply = param.ToString();
                return RET.RT_OK;
            });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                ParamNum param;
                switch (arg[0])
                {
                    case "UPP":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeClockDelaymUI");
                        break;
                    case "MIDD":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeClockDelaymUI");
                        break;
                    case "LOW":
                        param = Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeClockDelaymUI");
                        break;
                    default:
                        return RET.RT_E_PARAMERROR;
                }
                if (!param.GetEnable())
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }
                if (!param.CheckAndSetArgValue(arg[1]))
                {
                    return RET.RT_E_PARAMERROR;
                }
                return RET.RT_OK;
            });
            AddCommand(cmd);


            //  :SYST:MMEM:RES:STOR
            //
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":SYST:MMEM:RES:STOR");
            // Report export: a quoted path plus the format "HTML" or "CSV".
            cmd.SetCaseSensitive(0);
            cmd.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE, CmdBase.J_LIM.LIM_MEASURE });
            cmd.SetJtolLimitToQuery(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_NONE });
            cmd.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING });
            cmd.SetBERMeasLimit(new CmdBase.B_LIM[] { CmdBase.B_LIM.LIM_MEASURE });
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 2)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                if (!arg[0].StartsWith("\"") || !arg[0].EndsWith("\""))
                {
                    return RET.RT_E_PARAMERROR;
                }

                // The format must equal "HTML" or "CSV" as received.
                if (arg[1] != "HTML" && arg[1] != "CSV")
                {
                    return RET.RT_E_PARAMERROR;
                }

                // パス文字列の取り出し
                String filepath = arg[0].Replace("\"", "");

                // フォルダ作成
                String directory = null;
                if (filepath.LastIndexOf("\\") != -1)
                {
                    // Same folder rule as the other file commands: a path with no backslash leaves
                    // directory null and ends as RT_E_PARAMERROR.
                    directory = filepath.Remove(filepath.LastIndexOf("\\"));
                }
                if (!System.IO.File.Exists(directory))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(directory);
                    }
                    catch
                    {
                        return RET.RT_E_PARAMERROR;
                    }
                }

                // The lower-cased format becomes the extension: ("\"C:\\R\\rep1\"", "CSV") writes
                // "C:\\R\\rep1.csv".
                filepath = filepath + "." + arg[1].ToLower();

                // リポート出力
                try
                {
                    Model_Report model = (Model_Report)Models.GetModel("Report");
                    Cont_Report cont = (Cont_Report)Conts.GetCont("Report");

                    // MakeReport on the controller runs before SaveReport on the model, both with
                    // the format word.
                    cont.MakeReport(arg[1]);
                    model.SaveReport(filepath, arg[1]);

                    return RET.RT_OK;
                }
                catch
                {
                    // Any exception while building or saving is a system error, unlike the
                    // parameter error used by the other file commands.
                    return RET.RT_E_SYSTEMERROR;
                }

            });
            AddCommand(cmd);

            //  :DISP:MEAS:CHAN
            //  
            //  
            //
            //  引数
            //  戻り値  Scpi.RET    実行
            //  備考  
            cmd = new CmdBase(":DISP:MEAS:CHAN");
            // Tab switching; the five words are paired with "EQU", "SEQ", "RUNT", "GRAP" and
            // "REP".
            cmd.AddArgConvert("EQUipment", "EQU");
            cmd.AddArgConvert("SEQuence", "SEQ");
            cmd.AddArgConvert("RUNTest", "RUNT");
            cmd.AddArgConvert("GRAPh", "GRAP");
            cmd.AddArgConvert("REPort", "REP");
            cmd.Set_SetCallBack(delegate(List<string> arg)
            {
                // 引数チェック
                if (arg.Count != 1)
                {
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                Cont_SetSqa cont = (Cont_SetSqa)Conts.GetCont("SetSQA");

                // Names outside the five are a parameter error; a known tab that CheckTab refuses
                // is a setting conflict.
                if (!(arg[0] == "EQU") && !(arg[0] == "SEQ") &&
                    !(arg[0] == "RUNT") && !(arg[0] == "GRAP") && !(arg[0] == "REP"))
                {
                    return RET.RT_E_PARAMERROR;
                }
                if (!cont.CheckTab(arg[0]))
                {
                    return RET.RT_E_SETTINGCONFLICT;
                }

                // The tab changes only after both checks have passed.
                cont.ChangeTabPage(arg[0]);

                return RET.RT_OK;
            });
            cmd.Set_QueryCallBack(delegate(List<string> arg, out string reply)
            {
                // 引数チェック
                if (arg.Count != 0)
                {
                    reply = "";
                    return RET.RT_E_PARAMNOTALLOWED;
                }
                Cont_SetSqa cont = (Cont_SetSqa)Conts.GetCont("SetSQA");

                // Query replies with whatever GetSelectedTabPage reports, unquoted.
                reply = cont.GetSelectedTabPage();
                return RET.RT_OK;
            });
            AddCommand(cmd);
        }

        //  モジュール選択パラメータの設定(No.,Unit,Slot指定)
        //
        //  引数    param   モジュール選択パラメータ
        //          arg1    No.
        //          arg2    Unit
        //          arg3    Slot
        //  戻り値  Scpi.RET    実行結果
        private RET _SetModuleParam(ParamEnum param, string arg1, string arg2, string arg3)
        {
            // Selects the item whose text carries the given No., Unit and Slot; each field is the
            // single character right after its marker, so "No.12" reads as "1".
            List<ParamEnum.ITEM> items = param.GetItems();
            try
            {
                for (int i = 0; i <= items.Count - 1; i++)
                {
                    string text = items[i].ItemText.ToString();
                    // For an item text such as "No.1 Unit2 Slot3", no, unit and slot become "1",
                    // "2" and "3".
                    string no = text.Substring(text.IndexOf("No.") + 3, 1);
                    string unit = text.Substring(text.IndexOf("Unit") + 4, 1);
                    string slot = text.Substring(text.IndexOf("Slot") + 4, 1);

                    if (no == arg1 && unit == arg2 && slot == arg3)
                    {
                        // The index of the first match is stored as text, and the loop stops
                        // there.
                        param.SetText(i.ToString());
                        return RET.RT_OK;
                    }
                }
                // No item matched all three fields: parameter error, nothing stored.
                return RET.RT_E_PARAMERROR;
            }
            catch
            {
                // Substring past the end of a text throws; any exception here is mapped to
                // RT_E_SYSTEMERROR.
                return RET.RT_E_SYSTEMERROR;
            }
        }

        //  モジュール選択パラメータの設定(No.,Unit,Slot,Data指定)
        //
        //  引数    param   モジュール選択パラメータ
        //          arg1    No.
        //          arg2    Unit
        //          arg3    Slot
        //          arg4    Data
        //  戻り値  Scpi.RET    実行結果
        private RET _SetModuleParam(ParamEnum param, string arg1, string arg2, string arg3, string arg4)
        {
            List<ParamEnum.ITEM> items = param.GetItems();
            try
            {
                for (int i = 0; i <= items.Count - 1; i++)
                {
                    string text = items[i].ItemText.ToString();
                    // Data is read the same way, one character after "Data", and all four fields
                    // must match.
                    string data = text.Substring(text.IndexOf("Data") + 4, 1);
                    string no = text.Substring(text.IndexOf("No.") + 3, 1);
                    string unit = text.Substring(text.IndexOf("Unit") + 4, 1);
                    string slot = text.Substring(text.IndexOf("Slot") + 4, 1);

                    if (no == arg1 && unit == arg2 && slot == arg3 && data == arg4)
                    {
                        param.SetText(i.ToString());
                        return RET.RT_OK;
                    }
                }
                return RET.RT_E_PARAMERROR;
            }
            catch
            {
                return RET.RT_E_SYSTEMERROR;
            }
        }

        //  選択中モジュールの取得
        //
        //  引数    param   モジュール選択パラメータ
        //  戻り値  string  "No.,Unit,Slot[,Data]"
        private string _GetModuleParam(ParamEnum param)
        {
            // Reads the selected item's text.
            string text = param.GetItemText();

            if (text == "None")
            {
                // The "None" selection is reported as "0,0,0".
                return "0,0,0";
            }

            string no = text.Substring(text.IndexOf("No.") + 3, 1);
            string unit = text.Substring(text.IndexOf("Unit") + 4, 1);
            string slot = text.Substring(text.IndexOf("Slot") + 4, 1);

            // Data is appended only when the text contains "Data": "No.1 Unit2 Slot3 Data1" gives
            // "1,2,3,1", and without Data the reply is "1,2,3".
            if (text.Contains("Data"))
            {
                string data = text.Substring(text.IndexOf("Data") + 4, 1);
                return no + "," + unit + "," + slot + "," + data;
            }

            return no + "," + unit + "," + slot;
        }

        //  選択可能な全モジュールの取得
        //
        //  引数    param   モジュール選択パラメータ
        //  戻り値  string  "\"No.,Unit,Slot[,Data]\""のカンマ区切り
        private string _GetAllModuleParam(ParamEnum param)
        {
            // Lists all items after item 0, each as a quoted field group.
            List<ParamEnum.ITEM> items = param.GetItems();
            string reply = "";

            // A single item gives "0,0,0"; an empty list gives an empty reply because the loop
            // does not run.
            if (items.Count == 1)
            {
                reply = "0,0,0";
                return reply;
            }

            // Starts at 1, so item 0 is never listed.
            for (int i = 1; i <= items.Count - 1; i++)
            {
                string text = items[i].ItemText.ToString();
                string no = text.Substring(text.IndexOf("No.") + 3, 1);
                string unit = text.Substring(text.IndexOf("Unit") + 4, 1);
                string slot = text.Substring(text.IndexOf("Slot") + 4, 1);

                if (text.Contains("Data"))
                {
                    string data = text.Substring(text.IndexOf("Data") + 4, 1);
                    reply = reply + "\"" + no + "," + unit + "," + slot + "," + data + "\"";
                }
                else
                {
                    reply = reply + "\"" + no + "," + unit + "," + slot + "\"";
                }

                // Comma between entries but not after the last: two items give
                // "\"1,2,3\",\"1,2,4\"".
                if (i != items.Count - 1)
                {
                    reply += ",";
                }
            }
            return reply;
        }

        //  有効チェック後に値を設定
        //
        //  引数    param   数値パラメータ
        //          arg     設定値
        //  戻り値  Scpi.RET    実行結果
        private RET _CheckEnableAndSetValue(ParamNum param, string arg)
        {
            // Shared by the threshold and step commands: a disabled parameter gives
            // RT_E_SETTINGCONFLICT, a refused value RT_E_PARAMERROR, otherwise the value is stored
            // and RT_OK returned.
            if (!param.GetEnable())
            {
                return RET.RT_E_SETTINGCONFLICT;
            }
            if (!param.CheckAndSetArgValue(arg))
            {
                return RET.RT_E_PARAMERROR;
            }
            return RET.RT_OK;
        }
    }
}
