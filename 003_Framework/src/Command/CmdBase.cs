/*
 * Holds one SCPI command's header, its argument and reply replacement tables, its set and query
 * callbacks and the device states in which it is refused, and runs it through DoFunc. DoFunc
 * checks the connection and the state limitations, then runs _DoFunc on the UI thread of the
 * selector view, marshalling with Invoke when called from another thread. _DoFunc normalizes the
 * arguments, calls the set or query callback, and for a successful query writes the ASCII reply
 * into the caller's buffer. Results pass between the two methods through the m_Ret and m_Offset
 * fields rather than return values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Framework.Command;
using Framework.Param;
using static Framework.Remotes;

namespace Framework.Command {
	/// <summary>
	/// Subclasses such as the parameter and measurement commands configure an instance through the
	/// public setters in their constructors, and execution goes through DoFunc.
	/// </summary>
	public class CmdBase {
		#region --リターンコード定義--
		//SCPI標準
		public enum RET : int {
			RT_OK = 0,						//正常終了
			RT_E_INVALIDCHAR = 101,			//文法エラー 認識不可文字
			RT_E_SYNTAX = 102,				//文法エラー 構文が正しくない
			RT_E_DATATYPE = 104,			//文法エラー 引数の型が不正
			RT_E_PARAMNOTALLOWED = 108,		//文法エラー 引数の数が違う
			RT_E_COMMANDHEADER = 110,		//文法エラー コマンドヘッダエラー
			RT_E_PROGRAMMNEMONICLONG = 112,	//文法エラー(standerd) プログラムニーモニック長エラー
			RT_E_UNDEFINEDHEADER = 113,		//文法エラー(standerd) 定義されていないヘッダ(該当するコマンドなし)
			RT_E_PARAMERROR = 220,			//実行エラー 引数エラー
			RT_E_SETTINGCONFLICT = 221,		//実行エラー 無効な条件下にあるコマンド
			RT_E_SYSTEMERROR = 310			//システムエラー(standard)
		};
		#endregion
		#region --リミテーション定義--
		/// <summary>
		/// Each limitation list holds the link states in which the command is refused;
		/// CheckLimitation compares it with Meas.GetLinkState(), so a list containing LIM_TRAINING
		/// rejects the command while the link is training.
		/// </summary>
		public enum L_LIM : int {
			LIM_NONE,
			LIM_UNLINKED,
			LIM_TRAINING,
			LIM_LINKED,
		};
		/// <summary>
		/// Jitter-tolerance states that refuse the command; LIM_MEASURE also covers
		/// Meas.JState.J_CustomProcessing.
		/// </summary>
		public enum J_LIM : int {
			LIM_NONE,
			LIM_IDLE,
			LIM_MEASURE,
		};
		/// <summary>
		/// BER measurement states that refuse the command; the set chain consults them after the
		/// link and jitter checks.
		/// </summary>
		public enum B_LIM : int {
			LIM_NONE,
			LIM_IDLE,
			LIM_MEASURE,
		};
		#endregion
		#region --フィールド--
		/// <summary>
		/// When true, DoFunc skips the connection check from Models.GetConnectOrDisconnect(); being
		/// a public field it can also be set directly.
		/// </summary>
		public bool m_AlwaysAccept;
		/// <summary>
		/// When true, set commands are accepted even while Models.GetAdjustMode() reports
		/// adjusting; the query chain never checks adjust mode.
		/// </summary>
		public bool m_AdjustingAccept;
		//コマンドテキスト
		private string m_Text;
		//引数,返答置換テーブル
		private List<V_ArgTable> m_ArgTables;
		/// <summary>
		/// Reply tables apply only to successful query replies, while argument tables apply to
		/// every argument of both forms.
		/// </summary>
		private List<V_RepTable> m_RepTables;
		//コールバック
		private SetCallback d_setCB;
		/// <summary>
		/// Either callback may stay null, in which case that form of the command returns
		/// RT_E_PARAMNOTALLOWED.
		/// </summary>
		private QueryCallback d_qryCB;
		//返答オフセット
		private uint m_Offset;
		//コマンド復帰値
		private RET m_Ret;
		//リミテーション
		private List<L_LIM> m_LlimitList;
		/// <summary>
		/// The lists without Query govern set commands and the Query lists govern queries; an empty
		/// list refuses nothing.
		/// </summary>
		private List<J_LIM> m_JlimitList;
		private List<B_LIM> m_BlimitList;
		private List<L_LIM> m_QueryLlimitList;
		private List<J_LIM> m_QueryJlimitList;
		private List<B_LIM> m_QueryBlimitList;
		/// <summary>
		/// Zero-based argument indices whose text reaches the callback without upper-casing.
		/// </summary>
		private List<int> m_CaseSensitive;
		#endregion
		#region --構築/破棄--
		//コンストラクタ
		public CmdBase(string txt) {
			// All lists start empty, so a new command is refused in no link, jitter or BER state
			// and only the connection check applies.
			m_Text = txt;
			m_ArgTables = new List<V_ArgTable>();
			m_RepTables = new List<V_RepTable>();
			d_setCB = null;
			d_qryCB = null;
			m_LlimitList = new List<L_LIM>();
			m_JlimitList = new List<J_LIM>();
			m_BlimitList = new List<B_LIM>();
			m_QueryLlimitList = new List<L_LIM>();
			m_QueryJlimitList = new List<J_LIM>();
			m_QueryBlimitList = new List<B_LIM>();
			m_CaseSensitive = new List<int>();
		}
		#endregion
		#region --公開メソッド--
		//ヘッダ文字列取得(※文字は全て大文字でした入ってませんので再設定)
		public string GetText() {
			return m_Text;
		}
		//設定コマンドコールバック設定
		public void Set_SetCallBack(SetCallback cb) {
			d_setCB = cb;
		}
		//問合せコマンドコールバック設定
		public void Set_QueryCallBack(QueryCallback cb) {
			d_qryCB = cb;
		}
		//引数置換テーブル追加(大文字小文字区別はしない)
		public void AddArgConvert(string src, string dst) {
			m_ArgTables.Add(new V_ArgTable(src, dst));
		}
		//返答置換テーブル追加(大文字小文字区別はしない)
		public void AddRepConvert(string src, string dst) {
			m_RepTables.Add(new V_RepTable(src, dst));
		}
		//無条件受付有効無効
		public void SetalwaysAccept(bool b) {
			m_AlwaysAccept = b;
		}
		//調整中の受付有効無効
		public void SetAdjustingAccept(bool b) {
			m_AdjustingAccept = b;
		}
		//リミテーション設定
		public void SetLinkLimit(params L_LIM[] llim) {
			// Each limitation setter replaces the previous list rather than appending, so all
			// refused states must be given in one call.
			m_LlimitList = llim.ToList<L_LIM>();
		}
		public void SetJtolLimit(params J_LIM[] jlim) {
			m_JlimitList = jlim.ToList<J_LIM>();
		}
		public void SetBERMeasLimit(params B_LIM[] blim) {
			m_BlimitList = blim.ToList<B_LIM>();
		}
		//リミテーションを呼出元にも設定
		public void SetLinkLimitToQuery(params L_LIM[] llim) {
			m_QueryLlimitList = llim.ToList<L_LIM>();
		}
		public void SetJtolLimitToQuery(params J_LIM[] jlim) {
			m_QueryJlimitList = jlim.ToList<J_LIM>();
		}
		/// <summary>
		/// This overload takes B_LIM values and fills the query BER list.
		/// </summary>
		public void SetJtolLimitToQuery(params B_LIM[] blim) {
			m_QueryBlimitList = blim.ToList<B_LIM>();
		}
		//大文字小文字区別するパラメータを設定
		public void SetCaseSensitive(int i) {
			// Indices accumulate across calls; adding the same index twice has no further effect
			// because only Contains is checked.
			m_CaseSensitive.Add(i);
		}
		#endregion
		#region --内部メソッド--
		//メソッド実行
		internal RET DoFunc(ScpiElement.ScpiCmd cmd, ref ScpiElement.RSPTYPE type, byte[] data, ref uint offset) {
			//無条件受付がなければリンク状態を確認
			if (m_AlwaysAccept == false) {
				// Without the always-accept flag, a disconnected state refuses the command with
				// RT_E_SETTINGCONFLICT before any limitation is checked.
				if (Models.GetConnectOrDisconnect() == false) {
					m_Ret = RET.RT_E_SETTINGCONFLICT;
					return m_Ret;
				}
			}

			//処理可能か確認
			if (cmd.m_Query == false) {
				// Set and query forms use separate limitation lists, so a command can be queried
				// in a state where its setting is refused.
				if (CheckLimitation() == false) {
					m_Ret = RET.RT_E_SETTINGCONFLICT;
					return m_Ret;
				}
			}
			else {
				if (CheckQueryLimitation() == false) {
					m_Ret = RET.RT_E_SETTINGCONFLICT;
					return m_Ret;
				}
			}

			//ハンドル取得
			Form viewMain = Conts.GetSelectorView();
			// The response type is always ASCII, and the incoming offset is copied into m_Offset
			// so _DoFunc can append after whatever the buffer already holds.
			type = ScpiElement.RSPTYPE.ASCII;
			m_Offset = offset;
			//別スレッドから呼出しかを判定
			if (viewMain.InvokeRequired) {
				//テスト中はフレームワークを呼出さないように・・・
				if (Models.GetStoppingPlugIn() == false) {
					// Invoke 経由で UI スレッドへ処理を投げる
					viewMain.Invoke(new _DoFuncDelegate(_DoFunc), new object[] { cmd, data });
				}
				else {
					//テスト中はフレームワークを呼ばない。
					m_Ret = RET.RT_E_SYSTEMERROR;
				}
			}
			else {
				//通常パターン
				//Invoke 経由ではなく、直接メソッドを実行
				_DoFunc(cmd, data);
			}
			// The offset advances only when a query reply was written; when the plug-in is
			// stopping, _DoFunc does not run and the offset is returned unchanged with
			// RT_E_SYSTEMERROR.
			offset = m_Offset;
			return m_Ret;
		}
		//メソッド実行コア
		private delegate void _DoFuncDelegate(ScpiElement.ScpiCmd cmd, byte[] data);
		/// <summary>
		/// Runs on the UI thread and reports only through m_Ret, m_Offset and the data buffer.
		/// </summary>
		private void _DoFunc(ScpiElement.ScpiCmd cmd, byte[] data) {
			// The replacement below writes back into cmd.m_Args, so the caller's argument list is
			// changed as well.
			List<string> argList = new List<string>();
			//引数を置換テーブルに従って置き換える。※この時点で大文字ではない
			for (int n = 0; n < cmd.m_Args.Count; n++) {
				for (int i = 0; i < m_ArgTables.Count; i++) {
					// Matching ignores case and the first matching entry wins; the replacement is
					// upper-cased, so with a table entry ("on", "1") an argument "On" becomes "1".
					if (cmd.m_Args[n].ToUpper() == m_ArgTables[i].m_Src.ToUpper()) {
						cmd.m_Args[n] = m_ArgTables[i].m_Dst.ToUpper();
						break;
					}
				}
				//大文字小文字を区別しないかチェック
				if (m_CaseSensitive.Contains(n)) {
					// A case-sensitive index keeps the text as received, or as replaced by a table
					// entry, which is already upper-case.
					argList.Add(cmd.m_Args[n]);
				}
				else {
					//大文字に変換してListへ格納
					argList.Add(cmd.m_Args[n].ToUpper());
				}
			}

			//setlfあるいはqueryどちらかの処理実行
			if (cmd.m_Query == false) {
				//コールバック有効か？
				if (d_setCB == null) {
					// A missing callback means this form of the command is unsupported, reported
					// with the parameter-count error code.
					m_Ret = RET.RT_E_PARAMNOTALLOWED;
					return;
				}
				//コールバック呼出し＝受信
				try {
					// The callback sees the normalized argList, and its status is passed on
					// unchanged.
					m_Ret = d_setCB.Invoke(argList);
				} catch (RemoteElementException) {
					// A RemoteElementException asks the framework to stop the plug-in and reports
					// a system error; other exceptions are not caught here.
					Models.RequestStopPlugIn();

					m_Ret = RET.RT_E_SYSTEMERROR;
				}
			}
			else {
				//コールバック有効か？
				if (d_qryCB == null) {
					m_Ret = RET.RT_E_PARAMNOTALLOWED;
					return;
				}
				//コールバック呼出し＝処理実行＆返答文字列取得
				try {
					string reply;
					m_Ret = d_qryCB.Invoke(argList, out reply);
					if (m_Ret == RET.RT_OK) {
						//返答置換テーブルに従って置き換える。※この時点で大文字
						for (int i = 0; i < m_RepTables.Count; i++) {
							// The reply is compared exactly with the upper-cased source, so a
							// replacement applies only when the callback returns upper-case text;
							// the first match wins.
							if (reply == m_RepTables[i].m_Srcrep.ToUpper()) {
								reply = m_RepTables[i].m_Dstrep.ToUpper();
								break;
							}
						}
						//応答出力(バイトストリームにつめるだけ)
						byte[] bytes = Encoding.ASCII.GetBytes(reply);
						int size = bytes.Length;
						// The reply is copied only if it ends before the last byte of data: with
						// offset 10 and 5 bytes, a 16-byte buffer takes it, but a 15-byte buffer
						// does not, and then nothing is written, the offset stays and m_Ret
						// remains RT_OK.
						if (m_Offset + size < data.Length) {
							System.Buffer.BlockCopy(bytes, 0, data, (int)m_Offset, size);
							m_Offset += (uint)size;
						}
					}
				} catch (RemoteElementException) {
					Models.RequestStopPlugIn();

					m_Ret = RET.RT_E_SYSTEMERROR;
				}
			}
		}
		//リミテーション確認
		private bool CheckLimitation() {
			//調整中確認
			if (m_AdjustingAccept == false) {
				if (Models.GetAdjustMode() == true) {
					return false;
				}
			}
			//リンク動作確認
			if (Meas.GetLinkState() == Meas.LState.L_Unlinked) {
				// A link state missing from m_LlimitList passes on to the jitter check and then
				// the BER check, so the command is accepted only when no stage refuses it.
				if (m_LlimitList.IndexOf(L_LIM.LIM_UNLINKED) != -1) {
					return false;
				}
				else {
					return CheckJtolLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_Training) {
				if (m_LlimitList.IndexOf(L_LIM.LIM_TRAINING) != -1) {
					return false;
				}
				else {
					return CheckJtolLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_Linked) {
				if (m_LlimitList.IndexOf(L_LIM.LIM_LINKED) != -1) {
					return false;
				}
				else {
					return CheckJtolLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_None) {
				if (m_LlimitList.IndexOf(L_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return CheckJtolLimitation();
				}
			}
			else {
				// A link state outside the four handled values refuses the command.
				return false;
			}
		}
		//リミテーション確認
		private bool CheckJtolLimitation() {
			//Jtol動作確認
			if (Meas.GetJtolkState() == Meas.JState.J_Idle) {
				if (m_JlimitList.IndexOf(J_LIM.LIM_IDLE) != -1) {
					return false;
				}
				else {
					return CheckBERMeasLimitation();
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_Measure) {
				if (m_JlimitList.IndexOf(J_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return CheckBERMeasLimitation();
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_CustomProcessing) {
				// Custom processing is limited by the same LIM_MEASURE entry as a normal jitter
				// measurement.
				if (m_JlimitList.IndexOf(J_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return CheckBERMeasLimitation();
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_None) {
				if (m_JlimitList.IndexOf(J_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return CheckBERMeasLimitation();
				}
			}
			else {
				// As with the link state, an unhandled jitter state refuses the command.
				return false;
			}
		}
		//リミテーション確認
		private bool CheckBERMeasLimitation() {
			//Basic動作確認
			if (Meas.GetBerMeasState() == Meas.BState.B_Idle) {
				if (m_BlimitList.IndexOf(B_LIM.LIM_IDLE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetBerMeasState() == Meas.BState.B_Measure) {
				if (m_BlimitList.IndexOf(B_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetBerMeasState() == Meas.BState.B_None) {
				if (m_BlimitList.IndexOf(B_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else {
				// Unlike the link and jitter checks, an unhandled BER state allows the command.
				return true;
			}
		}
		/// <summary>
		/// Mirrors CheckLimitation with the Query lists, but skips the adjust-mode check and ends
		/// after the jitter stage.
		/// </summary>
		private bool CheckQueryLimitation() {
			if (m_QueryLlimitList == null) {
				return CheckJtolQueryLimitation();
			}
			//リンク動作確認
			if (Meas.GetLinkState() == Meas.LState.L_Unlinked) {
				if (m_QueryLlimitList.IndexOf(L_LIM.LIM_UNLINKED) != -1) {
					return false;
				}
				else {
					return CheckJtolQueryLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_Training) {
				if (m_QueryLlimitList.IndexOf(L_LIM.LIM_TRAINING) != -1) {
					return false;
				}
				else {
					return CheckJtolQueryLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_Linked) {
				if (m_QueryLlimitList.IndexOf(L_LIM.LIM_LINKED) != -1) {
					return false;
				}
				else {
					return CheckJtolQueryLimitation();
				}
			}
			else if (Meas.GetLinkState() == Meas.LState.L_None) {
				if (m_QueryLlimitList.IndexOf(L_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return CheckJtolQueryLimitation();
				}
			}
			else {
				return false;
			}
		}
		/// <summary>
		/// An unhandled jitter state allows the query here, whereas the set chain refuses it.
		/// </summary>
		private bool CheckJtolQueryLimitation() {
			if (m_QueryJlimitList == null) {
				return true;
			}
			//Jtol動作確認
			if (Meas.GetJtolkState() == Meas.JState.J_Idle) {
				if (m_QueryJlimitList.IndexOf(J_LIM.LIM_IDLE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_Measure) {
				if (m_QueryJlimitList.IndexOf(J_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_CustomProcessing) {
				if (m_QueryJlimitList.IndexOf(J_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetJtolkState() == Meas.JState.J_None) {
				if (m_QueryJlimitList.IndexOf(J_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else {
				//処理しない
				return true;
			}
		}
		private bool CheckBERMeasQueryLimitation() {
			if (m_QueryBlimitList == null) {
				return true;
			}
			//Basic動作確認
			if (Meas.GetBerMeasState() == Meas.BState.B_Idle) {
				if (m_QueryBlimitList.IndexOf(B_LIM.LIM_IDLE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetBerMeasState() == Meas.BState.B_Measure) {
				if (m_QueryBlimitList.IndexOf(B_LIM.LIM_MEASURE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else if (Meas.GetBerMeasState() == Meas.BState.B_None) {
				if (m_QueryBlimitList.IndexOf(B_LIM.LIM_NONE) != -1) {
					return false;
				}
				else {
					return true;
				}
			}
			else {
				//処理しない
				return true;
			}
		}
		#endregion
		#region --内部定義--
		#region -置き換えテーブル定義-
		/// <summary>
		/// Source and destination pair for argument substitution; the source is matched ignoring
		/// case.
		/// </summary>
		private class V_ArgTable {
			public string m_Src;
			public string m_Dst;
			public V_ArgTable(string src, string dst) {
				m_Src = src;
				m_Dst = dst;
			}
		}
		/// <summary>
		/// Source and destination pair for reply substitution.
		/// </summary>
		private class V_RepTable {
			public string m_Srcrep;
			public string m_Dstrep;
			public V_RepTable(string src, string dst) {
				m_Srcrep =src;
				m_Dstrep =dst;
			}
		}
		#endregion
		#region -コマンドコールバック型定義-
		/// <summary>
		/// Receives the normalized arguments and returns the status that DoFunc reports.
		/// </summary>
		public delegate RET SetCallback(List<string> arg);
		/// <summary>
		/// The reply is used only when the result is RT_OK, and is then ASCII-encoded into the
		/// response buffer.
		/// </summary>
		public delegate RET QueryCallback(List<string> arg, out string reply);
		#endregion
		#endregion
	}
}
