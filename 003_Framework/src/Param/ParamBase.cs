/*
 * Holds one instrument parameter's UI text and builds SCPI set and query strings, XML elements and
 * CSV lines from it. Assigning the protected m_Text property starts a chain: the value is stored,
 * a self-dependency callback runs, an optional message is shown, the controller found by the
 * model's name updates its view, and the other models are notified. Those models reach dependent
 * parameters through TextChanged, which works on a clone. Clones (m_Clone) and copies in progress
 * (m_InCopy) cut parts of that chain short. Enable state is mirrored to the view and can be stored
 * and recalled, and delegates decide whether SCPI commands may be sent and whether their
 * exceptions may be dropped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using Framework;
using static Framework.Remotes;
using Framework.ModuleElements;


namespace Framework.Param {
	//------------------------------------
	// 型を一般化して扱う基底クラス
	//------------------------------------
	public abstract class ParamBase {
		/// <summary>
		/// Heading for the log lines written by CheckScpiCommandCondition.
		/// </summary>
		private const string _loghead = "Param";

		/*******************************/
		/*     型などの特性に依存       */
		/*******************************/
		//-------------------------------------
		// 型（表示形態）
		//-------------------------------------
		public enum PType {
			NUM,					// 数値
			STRING,				// 文字列
			ENUM,					// 列挙
			LIST					// リスト
		};

		//-------------------------------------
		// モジュールタイプ
		//-------------------------------------
		public enum ModType {
			/// <summary>
			/// The constructor and ClearScpiSetCommandFormat both use NONE;
			/// CheckScpiCommandCondition looks up a connect key from whatever module type is set.
			/// </summary>
			NONE,
			PPG,					// Pattern Generator Full Feature
			PPG_I1,				// Pattern Generator Intrinsic 1
			PPG_I2,				// Pattern Generator Intrinsic 2
			PPG2,					// Pattern Generator2 Full
			PPG2_I1,				// Pattern Generator2 Intrinsic1
			PPG2_I2,				// Pattern Generator2 Intrinsic2
			ED,					// Error Detector Full Feature
			ED_I1,				// Error Detector Intrinsic1
			ED_I2,				// Error Detector Intrinsic2
			JITTER,				// Jitter
			SYNTHE,				// Synthesizer
			EMPHASIS,			// Emphasis
			MEASUREMENT,	// Measurement
			SCOPE					// Scope
		}

		//-------------------------------------
		// SCPIコマンド使用時のSend/Query使用の別
		//-------------------------------------
		public enum ScpiCmdType {
			/// <summary>
			/// The constructor and ClearScpiSetCommandFormat set ALL; this class only stores the
			/// value and returns it through GetScpiCommandType.
			/// </summary>
			ALL,
			Q_ONLY,
			S_ONLY
		}


		// ------------
		//  Constructor
		// ------------
		public ParamBase(PType type, string key) {
			// m_Model starts null, and the text setter calls m_Model.IsInitializing() unless the
			// instance is a clone, so SetModel must come before any value is assigned through
			// m_Text or SetText.
			this.m_Lock = new object();
			this._m_Text = "";
			this.m_Key = key;
			this.m_ScpiCommand = "";
			this.m_Sync = true;
			this.m_Type = type;
			this.m_ModType = ModType.NONE;
			this.m_RemoteType = ScpiCmdType.ALL;
			this.eb = null;
			this.m_ScpiQueryCmdArg = null;
			this.d_SDPC = null;
			this.d_DPC = null;
			this.m_Model = null;
			this.m_Cont = null;
			this.m_Clone = false;
			this.m_InCopy = false;
			this.m_Enable = true;
			this.m_StoreEnable = true;
			this.m_IgnoreInitialize = false;
			this.m_IgnoreDecode = false;
			this.m_ScpiSetCommandCondition = null;
			this.m_ScpiQueryCommandCondition = null;
			this.m_ScpiCommandExceptionFilter = null;
			this.m_WaitSec = 0;
			this.m_Message = null;
			this.m_FuncMessage = null;
		}


		/// <summary>
		/// Monitor locks are reentrant, so Copy can hold this lock while assigning m_Text, whose
		/// setter takes the same lock again.
		/// </summary>
		protected object m_Lock;					// lock object
		/******************************/
		/*   ユニークなユーザI/F値     */
		/******************************/
		private string _m_Text;						// UIで入力された値
		protected string m_Text {			// スレッドセーフなプロパティとしてアクセスする
			get {
				lock (this.m_Lock) {
					return this._m_Text;
				}
			}
			set {
				lock (this.m_Lock) {
				}
				// The value is stored before any early return, so clones and models still
				// initializing keep the new text even though nothing else happens.
				lock (this.m_Lock) {
					this._m_Text = value;
				}
				if (this.m_Clone) {
					return;
				}

				// While the model initializes, only the raw value is kept: no callback, message,
				// view update or notification follows.
				if (this.m_Model.IsInitializing()) {
					return;
				}

				// 依存パラメーター（自身）の変更
				if (this.d_SDPC != null) {
					// Raising m_Clone around the callback means a nested m_Text assignment on this
					// instance only stores its value and returns, so the chain cannot recurse.
					// SetEnable called from the callback also skips its view update.
					this.m_Clone = true;
					this.d_SDPC(this, value);
					this.m_Clone = false;
				}

				string msg = null;
				// メッセージの表示
				if (this.m_Message != null) {
					// A fixed message wins over the function. The SetMessage overloads clear each
					// other's field, so normally only one of them is set.
					msg = this.m_Message;
				}
				else if (this.m_FuncMessage != null) {
					// The function receives the new text; if it returns null, no message is shown.
					msg = this.m_FuncMessage(this._m_Text);
				}
				if (msg != null) {
					Conts.ShowMessage(msg);
				}

				// The controller is looked up by model name and cached. If the lookup gives null,
				// it is tried again on the next assignment.
				if (this.m_Cont == null) {
					string modname = this.m_Model.GetModelName();
					this.m_Cont = Conts.GetCont(modname);
				}

				// view値の更新
				if (this.m_Cont != null) {
					this.m_Cont.UpdateView(this.m_Key, this._m_Text);
				}

				// 他のモデル依存パラメーターの変更
				if (this.m_InCopy) {
				}
				else {
					// Skipped while Copy runs (m_InCopy), so copying a value updates this view but
					// does not notify other models.
					Models.NortifyTextChanged(this.m_Model.GetModelName(), this.m_Key, this._m_Text);
				}
			}
		}


		/********************************/
		/*    値のコピー     */
		/********************************/
		internal virtual void Copy(ParamBase src) {
			// Copies value and settings from src while holding this instance's lock, not src's.
			// The text assignment runs the full setter with this instance's current model and
			// controller, because m_Model and m_Cont are only taken from src at the end.
			lock (this.m_Lock) {
				this.m_InCopy = true;

				this.m_Text = src.m_Text;
				this.m_Key = src.m_Key;
				this.m_ScpiCommand = src.m_ScpiCommand;
				this.m_ScpiQueryCmdArg = src.m_ScpiQueryCmdArg;
				// Going through SetEnable rather than the field sends a changed enable state to
				// the view.
				this.SetEnable(src.m_Enable);
				this.m_StoreEnable = src.m_StoreEnable;

				this.m_Type = src.m_Type;
				this.m_ModType = src.m_ModType;

				this.eb = src.eb;
				this.ec = src.ec;

				this.m_RemoteType = src.m_RemoteType;

					// Delegates are shared by reference with src, not duplicated.
					this.d_SDPC = src.d_SDPC;												// self Dependent Param Changed
					this.d_DPC = src.d_DPC;													// Dependent Param Changed

				this.m_IgnoreInitialize = src.m_IgnoreInitialize;
				this.m_IgnoreDecode = src.m_IgnoreDecode;

					this.m_ScpiSetCommandCondition = src.m_ScpiSetCommandCondition;			// Scpi Set Command 使用条件
					this.m_ScpiQueryCommandCondition = src.m_ScpiQueryCommandCondition;		// Scpi Query Command 使用条件
					this.m_ScpiCommandExceptionFilter = src.m_ScpiCommandExceptionFilter;		// Scpi Command で出た Exception を捨てるかどうかを決める

					this.m_WaitSec = src.m_WaitSec;

					this.m_Message = src.m_Message;				// 文字列定数
					this.m_FuncMessage = src.m_FuncMessage;	// 関数

				this.m_Model = src.m_Model;					// copyなのでmodel属性も同一に
				this.m_Cont = src.m_Cont;

				this.m_InCopy = false;
			}
		}

		/// <summary>
		/// MemberwiseClone copies field values only, so the clone shares m_Lock, the delegates, the
		/// model and the controller with this instance. Setting m_Clone makes the clone's text
		/// setter and SetEnable store values without running callbacks, messages, view updates or
		/// notifications.
		/// </summary>
		internal virtual ParamBase DeepClone() {
			lock (this.m_Lock) {
				ParamBase dest = (ParamBase)this.MemberwiseClone();		// shallow copy本コピー
				dest.m_Clone = true;
				return dest;
			}
		}


		internal void SetModel(ModelBase model) {
			this.m_Model = model;
		}

		public ModelBase GetModel() {
			return this.m_Model;
		}

		protected string m_ScpiCommand;
		protected ScpiCmdType m_RemoteType;

		/// <summary>
		/// SCPIコマンド設定
		/// </summary>
		public void SetScpiSetCommandFormat(ScpiCmdType rtype, ModType mod, string f) {
			lock (this.m_Lock) {
				this.m_RemoteType = rtype;
				this.m_ModType = mod;
				this.m_ScpiCommand = f;
			}
		}

		/// <summary>
		/// SCPIコマンド設定の解除
		/// </summary>
		public void ClearScpiSetCommandFormat() {
			lock (this.m_Lock) {
				this.m_RemoteType = ScpiCmdType.ALL;
				this.m_ModType = ModType.NONE;
				this.m_ScpiCommand = "";
			}
		}


		/// <summary>
		/// SCPIがValueしかとらないコマンドで、<Value>で与えられる値をSet用の引数に変換
		/// </summary>
		public delegate string ScpiSetArgFormat(string f);
		/// <summary>
		/// When set, GetScpiCommand and GetScpiCommandList pass the text through this delegate
		/// before appending it; when null, the raw text is used.
		/// </summary>
		protected ScpiSetArgFormat eb;
		public void SetScpiSetCommandArgFormat(ScpiSetArgFormat saf) {
			lock (this.m_Lock) {
				this.eb = saf;
			}
		}

		/// <summary>
		/// SCPIがValueしかとらないコマンドで、<Value>で与えられる値をQuery用の引数に変換
		/// </summary>
		public delegate string ScpiQueryArgFormat(string f);
		protected ScpiQueryArgFormat ec;
		public void SetScpiQueryCommandArgFormat(ScpiQueryArgFormat sqaf) {
			lock (this.m_Lock) {
				this.ec = sqaf;
			}
		}

		/// <summary>
		/// When not null, query strings append "? " followed by this argument instead of a bare
		/// "?".
		/// </summary>
		protected string m_ScpiQueryCmdArg;
		public void SetScpiQueryCommandArg(string arg) {
			lock (this.m_Lock) {
				this.m_ScpiQueryCmdArg = arg;
			}
		}



		/// <summary>
		/// Only stored and returned here, without the lock.
		/// </summary>
		protected int m_WaitSec;
		public int GetScpiWait() {
			return this.m_WaitSec;
		}
		public void SetScpiWait(int t) {
			this.m_WaitSec = t;
		}

		public bool CheckScpiCommand() {
			lock (this.m_Lock) {
				// An empty head, as left by the constructor and ClearScpiSetCommandFormat, means
				// no command is configured.
				if (this.m_ScpiCommand == "") {
					return false;
				}
				return true;
			}
		}


		/// <summary>
		/// SCPIコマンドの取得
		/// </summary>
		public ScpiCmdType GetScpiCommandType() {
			lock (this.m_Lock) {
				return this.m_RemoteType;
			}
		}
		/// <summary>
		/// The base version returns a one-element list holding its own module type; overrides can
		/// return more entries.
		/// </summary>
		public virtual List<ModType> GetModuleTypeList() {
			lock (this.m_Lock) {
				List<ModType> lst = new List<ModType>() { this.GetModuleType() };

				return lst;
			}
		}

		/// <summary>
		/// Example: head ":FREQ" with text "10" and no eb gives the single entry ":FREQ 10"; with
		/// eb set, the text part is eb("10").
		/// </summary>
		public virtual List<string> GetScpiCommandList() {
			lock (this.m_Lock) {
				List<string> lst = new List<string>() {
					this.eb == null
					?
					 this.m_ScpiCommand + " " + this.m_Text
					:
					 this.m_ScpiCommand + " " + this.eb(this.m_Text)
				 };

				return lst;
			}
		}

		public virtual string GetScpiCommand() {
			lock (this.m_Lock) {
				return
				 this.eb == null
				 ?
				  this.m_ScpiCommand + " " + this.m_Text
				 :
				  this.m_ScpiCommand + " " + this.eb(this.m_Text);
			}
		}


		/// <summary>
		/// Example: head ":FREQ" gives ":FREQ?"; with query argument "CH1" it gives ":FREQ? CH1".
		/// </summary>
		public virtual List<string> GetScpiQueryCommandList() {
			lock (this.m_Lock) {
				List<string> lst = new List<string>() {
					this.m_ScpiQueryCmdArg == null
					?
						this.m_ScpiCommand + "?"
					:
						this.m_ScpiCommand + "? " + this.m_ScpiQueryCmdArg
				};

				return lst;
			}
		}

		public virtual string GetScpiQueryCommand() {
			lock (this.m_Lock) {
				return
				 this.m_ScpiQueryCmdArg == null
				 ?
					this.m_ScpiCommand + "?"
				 :
					this.m_ScpiCommand + "? " + this.m_ScpiQueryCmdArg;
			}
		}


		protected PType m_Type;

		/// <summary>
		/// パラメータタイプの取得
		/// </summary>
		public PType GetParamType() {
			lock (this.m_Lock) {
				return this.m_Type;
			}
		}

		protected bool m_Sync;

		/// <summary>
		/// オートシンク設定
		/// </summary>
		public void SetSyncEnabled(bool s) {
			this.m_Sync = s;
		}
		public bool GetSyncEnabled() {
			return this.m_Sync;
		}


		/// <summary>
		/// モデルからのUI値のセット
		/// </summary>
		public virtual string SetText(string a) {
			// Runs the full setter chain. The base version always returns "", and overrides can
			// return another string.
			this.m_Text = a;
			return "";
		}

		/// <summary>
		/// モデルからのUI値のセット
		///   ただし依存パラメーターによる連鎖的更新はしない
		/// </summary>
		public void SetTextWithoutDependency(string a) {
			// Stores under the lock only, skipping every step of the m_Text setter: no callback,
			// message, view update or notification.
			lock (this.m_Lock) {
				this._m_Text = a;
			}
		}

		/// <summary>
		/// A separate virtual hook for values read back by a query; the base version behaves
		/// exactly like SetText.
		/// </summary>
		public virtual string SetTextForQuery(string a) {
			return this.SetText(a);
		}





		/////////////////////////
		// 依存パラメーターの設定  //
		/////////////////////////
		public delegate bool DependentParamChanged(ParamBase pb, string model, string key, string text);

		public delegate void SelfDependentParamChanged(ParamBase pb, string text);


		/// <summary>
		/// 自身に設定（自分の依存パラメーターを返す）
		/// </summary>
		public void SetSelfDependentParamChanged(SelfDependentParamChanged sdpc) {
			lock (this.m_Lock) {
				this.d_SDPC = sdpc;
			}
		}

		protected SelfDependentParamChanged d_SDPC;

		/// <summary>
		/// 外部に設定
		/// </summary>
		public void SetDependentParamChanged(DependentParamChanged dpc) {
			lock (this.m_Lock) {
				this.d_DPC = dpc;
			}
		}
		/// <summary>
		/// Returns null when no callback is set or when the callback returns false. Otherwise it
		/// returns the clone the callback changed. Because the callback writes to a clone, this
		/// instance's view and the other models are left alone, and the caller decides what to do
		/// with the result.
		/// </summary>
		internal ParamBase TextChanged(string model, string key, string text) {
			if (this.d_DPC == null) {
				return null;
			}

			ParamBase pb = this.DeepClone();
			if (!this.d_DPC(pb, model, key, text)) {
				return null;
			}

			return pb;
		}

		protected DependentParamChanged d_DPC;


		/// <summary>
		/// Returns the raw text; the condition-check log lines use it.
		/// </summary>
		public override string ToString() {
			return this.m_Text;
		}


		// ----------------------------------------------
		// keyネーム
		// ----------------------------------------------
		protected string m_Key;
		public string GetParamKey() {
			lock (this.m_Lock) {
				return this.m_Key;
			}
		}
		public virtual List<string> GetParamKeyList() {
			lock (this.m_Lock) {
				return new List<string>() { this.m_Key };
			}
		}


		/***********/
		/* XML記憶 */
		/***********/
		internal virtual XmlElement EncodeXml(XmlDocument xml) {
			// Example: key "Freq" with text "10" gives <Freq><Value>10</Value></Freq>. The key
			// must be a valid XML name, or CreateElement throws.
			XmlElement e = xml.CreateElement(this.m_Key);

			XmlElement e2 = xml.CreateElement("Value");
			XmlNode n = xml.CreateNode(XmlNodeType.Text, "", "");
			n.Value = this.m_Text;
			e2.AppendChild(n);

			e.AppendChild(e2);

			return e;
		}

		protected bool m_IgnoreInitialize;
		protected bool m_IgnoreDecode;

		/// <summary>
		/// Returns false if decoding is switched off or the element has no children. Otherwise each
		/// child named Value is assigned through the full setter, so the last one wins, and true is
		/// returned even if none was found. Children are cast to XmlElement, which throws on other
		/// node kinds such as comments.
		/// </summary>
		internal virtual bool DecodeXml(XmlElement elem) {
			if (this.m_IgnoreDecode) {
				return false;
			}
			if (!elem.HasChildNodes) {
				return false;
			}

			for (XmlElement node = (XmlElement)elem.FirstChild; node != null; node = (XmlElement)node.NextSibling) {
				if (node.Name == "Value") {
					this.m_Text = node.InnerText;
				}
			}

			return true;
		}







		/***********/
		/* CSV記憶 */
		/***********/

		internal string ToCsv(string txt) {
			// Quotes only when the text contains a quote or a comma, doubling inner quotes: a,b
			// becomes "a,b" and say "x" becomes "say ""x""". Newlines do not trigger quoting.
			string csv = txt;
			if ((csv.IndexOf('"') >= 0) ||										// 文中に区切り文字が含まれていないか
				(csv.IndexOf(',') >= 0)
			) {
				csv = "\"" + csv.Replace("\"", "\"\"") + "\"";				// 重要な文字列を囲み
			}

			return csv;
		}
		internal virtual string EncodeCsv() {
			// Example: key Freq with text 10 gives Freq,10.
			return (this.ToCsv(this.m_Key) + "," + this.ToCsv(this.m_Text));
		}


		public ModType GetModuleType() {
			return this.m_ModType;
		}

		protected ModType m_ModType;



		/**********/
		/* バリデーション */
		/**********/
		public abstract string					Check();					// 入力値の確認


		/*************/
		/* 初期値決定 */
		/*************/
		public abstract void						SetValueAsDefault();				// 値を実装規定値とする


		/*************/
		/* 個別実装設定 */
		/*************/
		public virtual void						SetDefault() {
		}

		public void SetIgnoreInitialize(bool ignore) {
			this.m_IgnoreInitialize = ignore;
		}
		public void SetIgnoreDecode(bool ignore) {
			this.m_IgnoreDecode = ignore;
		}


		protected ModelBase m_Model;
		protected ContBase m_Cont;





		/*******************************/
		/* 値のクローン生成 */
		/*******************************/
		protected bool m_Clone;
		protected bool m_InCopy;


		// ------------
		//  有効性
		// ------------
		protected bool m_Enable;					// パラメーターセットごとに、コントロールの表示・非表示を設定する。
		protected bool m_StoreEnable;
		// -------------------
		//  Enable
		// -------------------
		public void SetEnable(bool enab) {
			// Acts only when the state changes. Clones and parameters with no model store the flag
			// and stop; the controller is looked up and cached as in the text setter.
			if (this.m_Enable != enab) {
				this.m_Enable = enab;

				if (this.m_Clone) {
					return;
				}

				if (this.m_Model == null) {
					return;
				}

				if (this.m_Cont == null) {
					string modname = this.m_Model.GetModelName();
					this.m_Cont = Conts.GetCont(modname);
					if (this.m_Cont == null) {
						return;
					}
				}

				this.m_Cont.UpdateView(this.m_Key, enab);
			}
		}

		public bool GetEnable() {
			return this.m_Enable;
		}

		/// <summary>
		/// Snapshots the current enable state so RecallEnable can restore it later. Copy also
		/// copies the snapshot.
		/// </summary>
		public void StoreEnable() {
			lock (this.m_Lock) {
				this.m_StoreEnable = this.m_Enable;
			}
		}
		/// <summary>
		/// Unlike SetEnable, this holds the lock while calling UpdateView.
		/// </summary>
		public void RecallEnable() {
			string modname;

			lock (this.m_Lock) {
				if (this.m_StoreEnable != this.m_Enable) {
					this.m_Enable = this.m_StoreEnable;

					if (this.m_Clone) {
						return;
					}

					if (this.m_Model == null) {
						return;
					}

					if (this.m_Cont == null) {
						modname = this.m_Model.GetModelName();
						this.m_Cont = Conts.GetCont(modname);
						if (this.m_Cont == null) {
							return;
						}
					}

					this.m_Cont.UpdateView(this.m_Key, this.m_Enable);
				}
			}
		}


		// --------------------------------------
		//  SCPIコマンドの使用条件（ModuleElement)
		// --------------------------------------
		public delegate bool ScpiCommandConditionChecker(ParamBase pb, ModuleElement selectModuleElement);
		protected ScpiCommandConditionChecker m_ScpiSetCommandCondition;
		public void SetScpiSetCommandCondition(ScpiCommandConditionChecker scpiSetCommandCondition) {
			this.m_ScpiSetCommandCondition = scpiSetCommandCondition;
		}
		protected ScpiCommandConditionChecker m_ScpiQueryCommandCondition;
		public void SetScpiQueryCommandCondition(ScpiCommandConditionChecker scpiQueryCommandCondition) {
			this.m_ScpiQueryCommandCondition = scpiQueryCommandCondition;
		}
		/// <summary>
		/// A null condition allows the command. Otherwise the module for this parameter's type is
		/// looked up; when no connect key is found, or the condition rejects the module element, a
		/// line is logged and false is returned. The log line calls GetModel(), so a model must be
		/// set.
		/// </summary>
		protected bool CheckScpiCommandCondition(ScpiCommandConditionChecker condition) {
			if (condition == null) {
				return true;
			}

			// Search Module
			ConnectKey ck = Models.ModuleManager.GetConnectKey(this.GetModuleType());
			if (ck == ConnectKey.NONE) {
				Models.Log.WriteLine(_loghead, String.Format(" *** Module Not Found : [{0}] {1},{2},{3}", this.GetModuleType(), this.GetModel().GetModelName(), this.GetParamKey(), this.ToString()));
				return false;
			}

			ModuleElement me = Models.ModuleManager.GetModuleElement(ck);

			// Check
			if (!condition(this, me)) {
				Models.Log.WriteLine(_loghead, String.Format(" *** Condition Unmatch: [{0}] {1},{2},{3}", this.GetModuleType(), this.GetModel().GetModelName(), this.GetParamKey(), this.ToString()));
				return false;
			}

			return true;
		}
		public bool CheckScpiSetCommandCondition() {
			return this.CheckScpiCommandCondition(this.m_ScpiSetCommandCondition);
		}
		public bool CheckScpiQueryCommandCondition() {
			return this.CheckScpiCommandCondition(this.m_ScpiQueryCommandCondition);
		}


		// --------------------------------------
		//  ScpiCommandExceptionをフィルター（戻り値：true:捨ててよい、false:捨ててはならない）
		// --------------------------------------
		public delegate bool ScpiCommandExceptionFilter(ParamBase pb, ScpiCommandException e);
		protected ScpiCommandExceptionFilter m_ScpiCommandExceptionFilter;
		public void SetScpiCommandExceptionFilter(ScpiCommandExceptionFilter scpiCommandExceptionFilter) {
			this.m_ScpiCommandExceptionFilter = scpiCommandExceptionFilter;
		}
		/// <summary>
		/// With no filter, false is returned, meaning the exception must not be discarded.
		/// </summary>
		public bool CheckScpiCommandException(ScpiCommandException e) {
			if (this.m_ScpiCommandExceptionFilter == null) {
				return false;
			}

			// Filter
			return this.m_ScpiCommandExceptionFilter(this, e);
		}


		// -------
		// Message発信
		// -------
		public delegate string FuncMessage(string txt);

		private string m_Message;
		private FuncMessage m_FuncMessage;
		/// <summary>
		/// Each overload clears the other field, so the setter never sees both a fixed message and
		/// a function set through these methods.
		/// </summary>
		public void SetMessage(string msg) {
			this.m_Message = msg;
			this.m_FuncMessage = null;
		}
		public void SetMessage(FuncMessage f) {
			this.m_Message = null;
			this.m_FuncMessage = f;
		}


		/// <summary>
		/// Uses the same guards and cached controller lookup as SetEnable, then asks the controller
		/// to reinitialize the view for this key.
		/// </summary>
		protected void CallResetControl() {
			if (this.m_Clone) {
				return;
			}

			if (this.m_Model == null) {
				return;
			}

			if (this.m_Cont == null) {
				string modname = this.m_Model.GetModelName();
				this.m_Cont = Conts.GetCont(modname);
				if (this.m_Cont == null) {
					return;
				}
			}

			this.m_Cont.InitializeView(this.m_Key);
		}

	}

}
