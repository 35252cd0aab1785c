/*
 * Bridges the native SCPI.dll interface module to the managed command packs. It registers four
 * callbacks with the DLL, starts and stops the module, and answers the command requests the DLL
 * passes on. A request arrives through ReqExeDem, which copies the command text and any binary
 * data into the single shared instance. For ASCII requests it then splits the text into commands,
 * fills in omitted SCPI paths, parses each command and runs the first match found in the system
 * pack or in a model pack. Every command writes into one shared response buffer, whose used size
 * and type are copied back to the DLL. The public entry points and the request callbacks serialize
 * on the instance's lock object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace Framework
{
    //////////////////////////////////////////////////////////////////////
    // SCPI側からのコールバックをI/F SCPIに振り分ける

    internal class ScpiElement
    {
        /// <summary>
        /// Single instance, created on first use by _Instance; every static entry point works on
        /// it.
        /// </summary>
        private static ScpiElement m_Instance = null;
        /// <summary>
        /// Lock taken by Start, Finish, SetLocal and the request callbacks.
        /// </summary>
        private object m_Lock;
        /// <summary>
        /// Searched before any model pack, so a command text defined here wins over the same text
        /// in a model pack.
        /// </summary>
        private ScpiPackBase m_ScpiSystem;

        // 起動中か
        private bool m_bStart;
        // リモート中か
        private bool m_bRemote;

        // splitted data
        private CMDTYPE m_CommandType;
        /// <summary>
        /// Raw command text of the current request; _MakeCommandList splits it into commands.
        /// </summary>
        private String m_CmdStr;
        private byte[] m_BinaryData;
        private UInt32 m_BinaryDataSize;
        /// <summary>
        /// Set from the DLL's continuation flag; the path of the last SCPI command is carried into
        /// the next request only when this is set.
        /// </summary>
        private bool m_bContinuous;

        // command response data
        private RSPTYPE m_ResponseDataType;
        /// <summary>
        /// Allocated per request with the capacity the DLL reports; m_MaxBuffer holds that
        /// capacity.
        /// </summary>
        private byte[] m_ResponseData;
        private UInt32 m_MaxBuffer;
        /// <summary>
        /// Write position and final length: command handlers advance it, and the separator code
        /// appends ';' and null bytes at it.
        /// </summary>
        private UInt32 m_ResponseDataSize;

        // binary request data
        private UInt32 m_ReqBinSize;

        // last path
        private String m_strLastSCPIPath;

        //////////////////////////////////////////////////////////////////////
        // SCPI.DLLに置くコールバック

        // from I-F Module for Setting Local
        private static Callback_Local d_cbLocal;
        // from I-F Module for Setting Remote
        private static Callback_Remote d_cbRemote;
        // from I-F Module for Request Execute Command
        private static Callback_ReqExeDem d_cbReqExeDem;
        // from I-F Module for Request Common Commnad
        private static Callback_RequestCommonCommand d_cbRequestCommonCommand;

        // from I-F Module for Setting Local
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ScpiIfSetFuncSetLocal([MarshalAs(UnmanagedType.FunctionPtr)] Callback_Local callbackPointer);
        // from I-F Module for Setting Remote
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ScpiIfSetFuncSetRemote([MarshalAs(UnmanagedType.FunctionPtr)] Callback_Remote callbackPointer);
        // from I-F Module for Request Execute Command
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ScpiIfSetFuncReqExeDem([MarshalAs(UnmanagedType.FunctionPtr)] Callback_ReqExeDem callbackPointer);
        // from I-F Module for Request Common Commnad
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ScpiIfSetFuncRequestCommonCommand([MarshalAs(UnmanagedType.FunctionPtr)] Callback_RequestCommonCommand callbackPointer);

        // I-F Moduleの起動
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfCreateModule(int lngRemoteInterface, UInt16 wTCPPort, UInt16 wGPIBAddress);
        // I-F Moduleの終了
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfExitModule();

        // スレッドIDの取得
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfGetThreadID();
        // ローカル設定
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfSetLocal();
        // コマンド実行
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfCommand
        (
            Byte[] pbyCommand,
            Byte[] pbyResponse,
            ref UInt32 dwResSize
        );

        // サブモジュールリセット
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ScpiIfRst(UInt16 wMode);

        // ステータスビット取得・設定
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 ScpiIfStatusCtrl(Int32 iRegID, UInt16 setbit, Int32 onoff);

        // ターミネータの設定
        [DllImport("SCPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScpiIfSetTerminator(UInt16 wTermCode);

        //////////////////////////////////////////////////////////////////////
        // Construct/Destruct

        private ScpiElement()
        {
            m_Lock = new object();

            m_ScpiSystem = new ScpiPackSystem();
            m_bStart = false;
            m_bRemote = false;

            // An empty last path leaves path-less commands unchanged when they are expanded.
            m_strLastSCPIPath = "";
        }

        // インスタンスの取得
        private static ScpiElement _Instance()
        {
            // Created on first call; by then the static constructor has already built the callback
            // delegates.
            if (m_Instance == null)
            {
                m_Instance = new ScpiElement();
            }
            return m_Instance;
        }

        // ローカルに設定
        public static bool SetLocal()
        {
            lock (_Instance().m_Lock)
            {
                // Returns true for a nonzero DLL result, whereas Start treats a zero result as
                // success.
                return ScpiIfSetLocal() != 0;
            }
        }
        // リモート中か
        static public bool IsRemote()
        {
            // Reflects the last remote or local notification from the DLL; Finish also clears it.
            return _Instance().m_bRemote;
        }

        // I-F Moduleの起動
        static public bool Start(ScpiPackBase.ScpiIf sif, UInt16 eport, UInt16 gport)
        {
            lock (_Instance().m_Lock)
            {
                // A running module is shut down first; the nested lock inside Finish is allowed
                // because C# locks are reentrant for the same thread.
                if (_Instance().m_bStart)
                {
                    // 起動ずみなら強制終了
                    Finish();
                }

                // コールバックの設定
                ScpiIfSetFuncSetLocal(d_cbLocal);
                ScpiIfSetFuncSetRemote(d_cbRemote);
                ScpiIfSetFuncReqExeDem(d_cbReqExeDem);
                ScpiIfSetFuncRequestCommonCommand(d_cbRequestCommonCommand);

                // モジュール作成
                UInt32 ret = ScpiIfCreateModule((int)sif, eport, gport);
                // Only a zero result from module creation counts as started. A failed restart
                // leaves m_bStart false, since Finish has already run.
                _Instance().m_bStart = (ret == 0) ? true : false;

                return _Instance().m_bStart;
            }
        }

        // I-F Moduleの終了
        static public void Finish()
        {
            // Clears the start and remote flags and the carried path, so the next Start begins
            // without a path from the previous session.
            lock (_Instance().m_Lock)
            {
                // モジュール消去
                ScpiIfExitModule();
                _Instance().m_bStart = false;
                _Instance().m_bRemote = false;
                _Instance().m_strLastSCPIPath = "";
            }
        }

        // ASCIIコマンドの連続処理
        private Framework.Command.CmdBase.RET _HandleMultipleAsciiCommands()
        {
            // Runs every command split from the request, in order, even after one fails, and
            // returns the first error seen or RT_OK.
            Framework.Command.CmdBase.RET ret = Framework.Command.CmdBase.RET.RT_OK;

            List<ScpiCmd> cmdList = _MakeCommandList();
            int cnt = cmdList.Count;
            if (cnt == 0)
            {
                // An empty request, an all-space request, or one whose first line is empty yields
                // no commands and is reported as a system error.
                return Framework.Command.CmdBase.RET.RT_E_SYSTEMERROR;
            }

            // カレントパスと最終パスを保持
            {
                // Must run after _MakeCommandList, which still needs the path kept from the
                // previous request. Only then is that path replaced by the last command's path, or
                // cleared when the last command is not SCPI or continuation is off. Example:
                // ':SOUR:FREQ 1' with continuation on keeps ':SOUR:' for the next request.
                ScpiCmd cmd = cmdList[cnt - 1];
                if (cmd.m_Type == ScpiCmd.TYPE.SCPI && m_bContinuous)
                {
                    m_strLastSCPIPath = cmd.m_Path;
                }
                else
                {
                    m_strLastSCPIPath = "";
                }
            }

            bool bRemoveLast = false;   // セパレータの;を除去するか

            for (int i = 0; i < cmdList.Count; i++)
            {
                // Reset on every pass, so after the loop it tells only whether the last command
                // processed appended a separator.
                bRemoveLast = false;
                Framework.Command.CmdBase.RET currenRet = _HandleFullPathAsciiCommand(cmdList[i]);

                if (currenRet != Framework.Command.CmdBase.RET.RT_OK)
                {
                    // エラー時
                    if (ret == Framework.Command.CmdBase.RET.RT_OK)
                    {
                        // 最初に発生したエラーのみ保持
                        ret = currenRet;
                    }
                }
                else
                {
                    // コマンドが複数個の場合はセパレータを付加
                    if (m_MaxBuffer > m_ResponseDataSize)
                    {
                        // Every successful command is followed by ';' and, for ASCII responses
                        // with room left, a null byte. The next command's handler saves the size
                        // as its start point, so it writes after them.
                        m_ResponseData[m_ResponseDataSize] = 0x3B; // ';'
                        bRemoveLast = true;
                        m_ResponseDataSize++;
                        if (m_ResponseDataType == RSPTYPE.ASCII && m_ResponseDataSize < m_MaxBuffer)
                        {
                            m_ResponseData[m_ResponseDataSize] = 0x00; // null terminator
                            m_ResponseDataSize++;
                        }
                    }

                    // バイナリデータ要求時は１コマンドしか対応不可
                    if (m_ReqBinSize != 0 && m_bContinuous == true)
                    {
                        // Continuation is refused once a command asks for binary data, which ends
                        // the loop with a system error.
                        ret = Framework.Command.CmdBase.RET.RT_E_SYSTEMERROR;
                        break;
                    }
                }
            }

            // セパレータの取り扱い
            if (m_ResponseDataSize != 0)
            {
                // Only the separator added by the last command is undone. ASCII example: bytes
                // '1', ';', 0 with size 3 become size 2 with byte 1 set to 0, leaving '1' and a
                // null. The bytes ';', 0 with size 2 become size 0.
                if (bRemoveLast)
                {
                    if (m_ResponseDataSize == 2)
                    {
                        // ";null"なら2byteまとめて除去
                        m_ResponseDataSize--; m_ResponseDataSize--;
                        m_ResponseData[m_ResponseDataSize] = 0;
                    }
                    else
                    {
                        m_ResponseDataSize--; m_ResponseData[m_ResponseDataSize - 1] = 0;
                    }
                }
            }
            return ret;
        }
        // ; と , で区切りながらパース
        private List<ScpiCmd> _MakeCommandList()
        {
            // Splits on ';' outside quotes and stops at the first CR or LF, so text after a line
            // break is never queued.
            bool bScpiCommand = false;
            bool bString = false;   // 文字列抽出中か
            char chQuote = '\0';    // 文字列の括り文字

            string strCommand = "";
            string allCommand = m_CmdStr;

            List<ScpiCmd> commandList = new List<ScpiCmd>();

            // SCPIコマンド判定
            string trimAllCommand = allCommand.TrimStart(' ');
            // The whole request counts as SCPI unless its first non-space character is '*'; in
            // that case every piece becomes a NATIVE command.
            if (trimAllCommand.Length != 0 && trimAllCommand[0] != '*')
            {
                bScpiCommand = true;
            }

            // Runs one step past the end so the final piece is queued when i equals Length.
            for (int i = 0; i <= allCommand.Length; i++)
            {
                if (i == allCommand.Length || allCommand[i] == '\r' || allCommand[i] == '\n')
                {
                    // 終端または改行で分割実行終了
                    _QueueCommandList(ref commandList, bScpiCommand, ref strCommand);
                    break;
                }
                else if (bString == false && allCommand[i] == ';')
                {
                    // 文字列抽出中でないのにセパレータ発見
                    _QueueCommandList(ref commandList, bScpiCommand, ref strCommand);
                    strCommand = "";
                }
                else
                {
                    // 文字列を抽出
                    if (allCommand[i] == '\'' || allCommand[i] == '\"')
                    {
                        // Only the quote character that opened a string closes it, so a double
                        // quote inside '...' stays text, and a ';' inside either kind of string
                        // does not split. Quote characters are kept in the command text.
                        if (bString == true && allCommand[i] == chQuote)
                        {
                            // 括り文字を見つけたら終了
                            bString = false;
                        }
                        else if (bString == false)
                        {
                            // 括り文字発見
                            bString = true;
                            chQuote = allCommand[i];
                        }
                    }
                    strCommand += allCommand[i];
                }
            }
            return commandList;
        }
        // ;または改行で分割
        private void _QueueCommandList(ref List<ScpiCmd> vCommandList, bool bSCPI, ref string cmd)
        {
            // 空白除去
            cmd = cmd.TrimStart(' ');
            cmd = cmd.TrimEnd(' ');

            // Pieces that are empty after trimming, such as those from ';;' or a trailing ';', add
            // nothing.
            if (cmd.Length == 0)
            {
                // 空白コマンドは無視
                return;
            }

            if (bSCPI)
            {
                ScpiCmd scpicmd = new ScpiCmd(ScpiCmd.TYPE.SCPI, cmd);
                // A SCPI piece with no ':' borrows a path: from the previous entry if that entry
                // is SCPI, or, for the first piece, from the path kept from the previous request.
                if (scpicmd.m_Path.Length == 0)
                {
                    // 前回パスを復元
                    if (vCommandList.Count() != 0)
                    {
                        int cnt = vCommandList.Count() - 1;
                        if (vCommandList[cnt].m_Type == ScpiCmd.TYPE.SCPI)
                        {
                            // Only the path is copied here; the command text stays as written.
                            scpicmd.m_Path = vCommandList[cnt].m_Path;
                        }
                    }
                    else
                    {
                        scpicmd.m_Path = m_strLastSCPIPath;
                        // Example: last path ':SOUR:' and piece 'AMPL 2' give path ':SOUR:' and
                        // text ':SOUR:AMPL 2'.
                        scpicmd.m_WholeCommand = m_strLastSCPIPath + scpicmd.m_WholeCommand;
                    }
                }
                vCommandList.Add(scpicmd);
            }
            else
            {
                vCommandList.Add(new ScpiCmd(ScpiCmd.TYPE.NATIVE, cmd));
            }
        }

        // 単一のASCIIコマンド
        private Framework.Command.CmdBase.RET _HandleFullPathAsciiCommand(ScpiCmd cmd)
        {
            // Start point for this command's output. Each candidate gets the buffer from here, so
            // earlier commands' output and separators are kept.
            UInt32 saveSiz = m_ResponseDataSize;
            m_ResponseDataType = RSPTYPE.ASCII;
            m_ReqBinSize = 0;
            // A parse error returns before any pack is searched, leaving the response size
            // unchanged.
            Framework.Command.CmdBase.RET ret = cmd.Parse();
            if (ret != Framework.Command.CmdBase.RET.RT_OK)
            {
                return ret;
            }

            // SCPI
            for (int i = 0; i < m_ScpiSystem.Size(); i++)
            {
                // Matching compares the abbreviated form of the parsed command with each command's
                // text, ignoring case.
                string strCmd = m_ScpiSystem.ParseToAbbreviation(cmd.m_Cmd);
                m_ResponseDataSize = saveSiz;
                if (m_ScpiSystem.GetCommand(i).GetText().ToUpper() == strCmd.ToUpper())
                {
                    Framework.Command.CmdBase.RET ret2 = m_ScpiSystem.GetCommand(i).DoFunc(cmd, ref m_ResponseDataType, m_ResponseData, ref m_ResponseDataSize);
                    return ret2;
                }
            }

            for (int i = 0; i < Models.ScpiSize(); i++)
            {
                ScpiPackBase scpiif = Models.GetScpiPack(i);
                // Model packs abbreviate only commands that Parse classified as SCPI, meaning
                // those containing ':'. NATIVE text such as '*RST' is compared as written.
                string strCmd = (cmd.m_Type == ScpiCmd.TYPE.SCPI) ? scpiif.ParseToAbbreviation(cmd.m_Cmd) : cmd.m_Cmd;
                for (int j = 0; j < scpiif.Size(); j++)
                {
                    m_ResponseDataSize = saveSiz;
                    if (scpiif.GetCommand(j).GetText().ToUpper() == strCmd.ToUpper())
                    {
                        Framework.Command.CmdBase.RET ret2 = scpiif.GetCommand(j).DoFunc(cmd, ref m_ResponseDataType, m_ResponseData, ref m_ResponseDataSize);
                        return ret2;
                    }
                }
            }

            // Reached when neither the system pack nor any model pack has a matching command.
            return Framework.Command.CmdBase.RET.RT_E_UNDEFINEDHEADER;
        }

        /// <summary>
        /// One split command: its text and SCPI path, plus, after Parse, the bare command, its
        /// arguments and whether it is a query.
        /// </summary>
        internal class ScpiCmd
        {
            // 種類
            public enum TYPE
            {
                SCPI = 1,
                NATIVE = 2,
            };
            public TYPE m_Type;

            // 問い合わせ?
            public bool m_Query;

            // コマンド
            public String m_WholeCommand;
            public String m_Path;
            public String m_Cmd;
            public List<String> m_Args;

            public ScpiCmd(TYPE type, String cmd)
            {
                m_Type = type;
                m_WholeCommand = cmd;
                m_Path = (type == TYPE.SCPI) ? _CmdPath(cmd) : "";   // NATIVEならパスは無し
                m_Args = new List<String>();
            }

            // パスの保持
            static String _CmdPath(String cmd)
            {
                // 戻り値を初期化
                String ret = "";
                String[] t = cmd.Split(' ');
                String arg1 = t[0];

                // [:]を検索
                int indx = cmd.LastIndexOf(':');
                // The path is everything up to and including the last ':' in the whole text,
                // arguments included. ':SOUR:FREQ 10' gives ':SOUR:'; 'FREQ 10' gives an empty
                // path.
                if (indx >= 0)
                {
                    ret = cmd.Substring(0, indx + 1);
                }
                return ret;
            }

            // コマンド列をパース
            public Framework.Command.CmdBase.RET Parse()
            {
                if (m_WholeCommand.Length == 0)
                {
                    // ターミネータ1文字
                    return Framework.Command.CmdBase.RET.RT_E_INVALIDCHAR;
                }

                // 空白文字を検索
                int i;
                // The command ends at the first space. Everything after it is split on ',' without
                // trimming, so 'X 1, 2' gives '1' and ' 2'. With no space the argument list stays
                // empty.
                int end = m_WholeCommand.Length;
                for (i = 0; i < end; i++)
                {
                    char c = m_WholeCommand[i];
                    if (c == ' ')
                    {
                        break;
                    }
                }

                if (i == end)
                {
                    // ブランクが無い場合はコマンドのみ
                    m_Cmd = m_WholeCommand;
                }
                else
                {
                    // コマンド切り出し
                    m_Cmd = m_WholeCommand.Substring(0, i);
                    // 引数分割
                    String args = m_WholeCommand.Substring(i + 1);
                    m_Args = args.Split(',').ToList();
                }

                // コマンドの分類：SCPIか独自か、Setか？Queryか?
                int lastPos = m_Cmd.Length - 1;
                char last = m_Cmd[lastPos];
                // The type is decided again here from the command part alone: any ':' makes it
                // SCPI, overriding the type given at construction.
                m_Type = (m_Cmd.IndexOf(":") >= 0) ? TYPE.SCPI : TYPE.NATIVE;
                // A trailing '?' marks a query and is removed, so ':FREQ?' becomes ':FREQ' with
                // m_Query true.
                if (last == '?')
                {
                    m_Query = true;
                    m_Cmd = m_Cmd.Substring(0, lastPos);
                }
                else
                {
                    m_Query = false;
                }

                // Eror
                if (m_Cmd.Length == 0 || m_Cmd == "*")
                {
                    // A bare '?', '*' or '*?' leaves nothing usable to match.
                    return Framework.Command.CmdBase.RET.RT_E_SYNTAX;
                }
                // SCPIは特殊なチェックあり
                if (m_Type == TYPE.SCPI)
                {
                    // The header is checked before the characters, so ':1A.B' reports a header
                    // error rather than an invalid character.
                    if (_IsCommandHeaderError())
                    {
                        // ヘッダが不正な場合
                        return Framework.Command.CmdBase.RET.RT_E_COMMANDHEADER;
                    }
                    if (_IsInvalidCharacterCommand())
                    {
                        // a-z,0-9,_,:以外を含む場合
                        return Framework.Command.CmdBase.RET.RT_E_INVALIDCHAR;
                    }
                }

                return Framework.Command.CmdBase.RET.RT_OK;
            }

            bool _IsInvalidCharacterCommand()
            {
                // Allows only ASCII letters, digits, '_' and ':'. ':SOUR:FREQ' passes;
                // ':SOUR.FREQ' fails at the '.'.
                String s = m_Cmd;
                if (s.Length == 0)
                {
                    return true;
                }
                for (int i = 0; i < s.Length; i++)
                {
                    if ('A' <= s[i] && s[i] <= 'Z')
                    {
                    }
                    else if ('a' <= s[i] && s[i] <= 'z')
                    {
                    }
                    else if ('_' == s[i])
                    {
                    }
                    else if ('0' <= s[i] && s[i] <= '9')
                    {
                    }
                    else if (':' == s[i])
                    {
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
            bool _IsCommandHeaderError()
            {
                // A valid header starts with ':' followed by a letter. 'SOUR:FREQ', ':' and ':1X'
                // all fail.
                String s = m_Cmd;
                if (s.Length == 0)
                {
                    return true;
                }
                if (s[0] != ':')
                {
                    return true;
                }
                if (s == ":")
                {
                    return true;
                }
                if ((s[1] >= 'A' && s[1] <= 'Z') || (s[1] >= 'a' && s[1] <= 'z'))
                {
                    return false;
                }
                return true;
            }
        }

        // コマンドの種類
        private enum CMDTYPE
        {
            /// <summary>
            /// Only ASCII requests are processed; ReqExeDem answers MIXED, BINARY and unknown
            /// values with a system error.
            /// </summary>
            ASCII = 0,
            MIXED = 1,
            BINARY = 2,
        };

        // レスポンスの種類
        internal enum RSPTYPE
        {
            /// <summary>
            /// Passed back to the DLL as its numeric value.
            /// </summary>
            ASCII = 0,
            BINARY = 1,
        };

        // [!]must be called by I-F Module

        //	from I-F Module for Setting Local
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 Callback_Local();
        /// <summary>
        /// Called by the DLL on return to local: clears the remote flag, calls
        /// Conts.HideToLocalView and always reports success.
        /// </summary>
        static private int OnSetLocal()
        {
            _Instance().m_bRemote = false;
            Conts.HideToLocalView();

            return 1; // 1:Success, -1:Fail
        }

        //	from I-F Module for Setting Remote
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 Callback_Remote();
        /// <summary>
        /// Called by the DLL when remote control begins. Sets the remote flag, leaves adjust mode
        /// first if it is on, then calls Conts.ShowToLocalView; always returns 1.
        /// </summary>
        static private int SetRemote()
        {
            _Instance().m_bRemote = true;
            if (Models.GetAdjustMode())
            {
                Models.SetAdjustMode(false);
                Conts.HideAdujustingSQA();
            }
            Conts.ShowToLocalView();

            return 1; //1:Success, -1:Fail
        }

        //	from I-F Module for Request Execute Command
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 Callback_ReqExeDem(UInt32 dwCommandType,
                                                  [MarshalAs(UnmanagedType.LPStr)] StringBuilder cszCommand,
                                                  IntPtr pbyBinaryData, UInt32 dwBinaryDataSize,
                                                  Int32 bContinuous,
                                                  ref UInt32 pdwResponseDataType, IntPtr pbyResponseData, ref UInt32 pdwResponseDataSize,
                                                  ref UInt32 pdwReqBinSize
                                                  );
        static private int ReqExeDem(UInt32 dwCommandType,
                                     StringBuilder cszCommand,
                                     IntPtr pbyBinaryData, UInt32 dwBinaryDataSize,
                                     int bContinuous,
                                     ref UInt32 pdwResponseDataType, IntPtr pbyResponseData, ref UInt32 pdwResponseDataSize,
                                     ref UInt32 pdwReqBinSize
                                     )
        {
            lock (_Instance().m_Lock)
            {
                // Copies the request into the shared instance, runs it, and returns the result
                // through the ref parameters and pbyResponseData.
                _Instance().m_CommandType = (CMDTYPE)dwCommandType;
                _Instance().m_CmdStr = cszCommand.ToString();
                // The binary payload is copied into a fresh managed array of dwBinaryDataSize
                // bytes.
                _Instance().m_BinaryData = new byte[dwBinaryDataSize];
                _Instance().m_BinaryDataSize = dwBinaryDataSize;
                Marshal.Copy(pbyBinaryData, _Instance().m_BinaryData, 0, (int)dwBinaryDataSize);
                _Instance().m_bContinuous = (bContinuous != 0) ? true : false;

                _Instance().m_ResponseDataType = RSPTYPE.ASCII;
                // On entry pdwResponseDataSize is the capacity of the DLL's buffer, and a managed
                // buffer of that size is used. On return the same parameter carries the number of
                // bytes written.
                _Instance().m_ResponseData = new byte[pdwResponseDataSize];
                _Instance().m_MaxBuffer = pdwResponseDataSize;
                _Instance().m_ResponseDataSize = 0;
                // Per-request state is reset here, so nothing from the previous response survives;
                // only m_strLastSCPIPath carries over.
                _Instance().m_ReqBinSize = 0;

                Framework.Command.CmdBase.RET ret;
                switch (_Instance().m_CommandType)
                {
                case CMDTYPE.ASCII:
                    ret = _Instance()._HandleMultipleAsciiCommands();
                    break;

                case CMDTYPE.MIXED:
                    ret = Framework.Command.CmdBase.RET.RT_E_SYSTEMERROR;
                    break;

                case CMDTYPE.BINARY:
                    ret = Framework.Command.CmdBase.RET.RT_E_SYSTEMERROR;
                    break;
                default:
                    ret = Framework.Command.CmdBase.RET.RT_E_SYSTEMERROR;
                    break;
                }

                pdwResponseDataType = (UInt32)_Instance().m_ResponseDataType;
                pdwResponseDataSize = _Instance().m_ResponseDataSize;
                pdwReqBinSize = _Instance().m_ReqBinSize;
                // Copies exactly the written bytes into the DLL's buffer.
                Marshal.Copy(_Instance().m_ResponseData, 0, pbyResponseData, (int)pdwResponseDataSize);

                // The RET value is handed back negated.
                return -(int)ret;
            }
        }

        //	from I-F Module for Request Common Commnad
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 Callback_RequestCommonCommand(UInt32 dwCommand,
                                                             [MarshalAs(UnmanagedType.LPStr)] StringBuilder szResponse,
                                                             ref UInt32 pdwResSize
                                                             );
        static private int RequestCommonCommand(UInt32 dwCommand,
                                                StringBuilder szResponse,
                                                ref UInt32 pdwResSize
                                                )
        {
            lock (_Instance().m_Lock)
            {
                // Every common command, whatever dwCommand is, gets an empty response and -500.
                pdwResSize = 0;
                return -500;
            }
        }

        //////////////////////////////////////////////////////////////////////
        // 初期化

        static ScpiElement()
        {
            // コールバックと実体を関連付け
            d_cbLocal = new Callback_Local(OnSetLocal);
            // The delegates live in static fields for the whole run so the function pointers
            // handed to the DLL stay valid. They already exist when Start registers them.
            d_cbRemote = new Callback_Remote(SetRemote);
            d_cbReqExeDem = new Callback_ReqExeDem(ReqExeDem);
            d_cbRequestCommonCommand = new Callback_RequestCommonCommand(RequestCommonCommand);
        }

    }
}
