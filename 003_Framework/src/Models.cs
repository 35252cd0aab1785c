/*
 * Keeps one lazily created shared instance holding the parameter models, SCPI packs, plug-in
 * descriptors, connection and dialog settings, module maps and license slots, and exposes all of
 * it through static methods. Parameter calls find a model by name under a lock and forward to it.
 * Save and Load write and read an XML file whose root element is the product name given to
 * SetProductName. InitSelectorProperty builds the plug-in list from app settings and
 * Framework.cfg, and StartPlugIn must pass a license check before it loads a plug-in assembly.
 * Each license type is packed as two bits into a 256-byte block that is stored CRC-tagged and
 * scrambled in the LocalMachine registry, with a per-license detail value stored beside it.
 */
namespace Framework
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Xml;
	using System.Xml.Linq;
	using Microsoft.Win32;
	using Diag = System.Diagnostics;
	using System.Text;

	using Conf = System.Configuration.ConfigurationManager;

	/// <summary>
	/// ユニットのモデル情報を管理するクラス
	/// </summary>
	public class Models
	{
		// ライセンスデータの識別文字列
		private const string LICENSE_PRODUCT = "PAM4 Phase Adjustment Software for G0374A";

		/// <summary>
		/// Describes one plug-in. InitSelectorProperty builds it from an app-setting key of the
		/// form PLUGIN:dll:scpi:version, and the setting's value becomes the title.
		/// </summary>
		private class V_PLUGIN
		{
			/// <summary>
			/// The full app-setting key, kept unchanged so that GetPlugInKey can return it.
			/// </summary>
			public string m_Key;
			public string m_DllPath;
			public string m_ScpiName;
			/// <summary>
			/// Starts as Setup_&lt;scpi&gt;.xml. A CfgFile entry in Framework.cfg or a call to
			/// SetCfgFileName can replace it.
			/// </summary>
			public string m_FileName;
			public string m_Title;
			public string m_Version;
		}
		/// <summary>
		/// License installer 作成クラス
		/// </summary>
		public class LicenseInstaller
		{
			/// <summary>
			///  ライセンス種別(None,Volume,Normal,Trial)ごとに、情報を管理するクラス
			/// </summary>
			private class V_LICENSE_INFO
			{
				public string m_Key;			// ライセンスキー
				public LICENSE_TYPE m_Type;		// ライセンスの種別
				public ushort m_CpuCrc;			// コンピュータID CRC値
				public string m_Company;		// 会社名
				public DateTime m_Date;			// 日付
				public V_LICENSE_INFO(string key, LICENSE_TYPE type, ushort cpucrc, string company, DateTime date)
				{
					m_Key = key;
					m_Type = type;
					m_CpuCrc = cpucrc;
					m_Company = company;
					m_Date = date;
				}
			}

			/// <summary>
			/// 情報管理リスト
			/// </summary>
			private List<V_LICENSE_INFO> m_Info;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public LicenseInstaller()
			{
				m_Info = new List<V_LICENSE_INFO>();
			}

			/// <summary>
			/// 未登録ライセンス情報の追加
			/// </summary>
			/// <param name="key"></param>
			public void AddNonLicensed(string key)
			{
				// A non-licensed entry carries no CPU CRC, company or date. It is written as TYPE
				// NONE, and ReadLicenseInstaller turns that into InactivateLicense on the reading
				// machine.
				m_Info.Add(new V_LICENSE_INFO(key, LICENSE_TYPE.L_NONE, 0, null, new DateTime(0)));
			}
			/// <summary>
			/// ノーマルライセンスの登録(localId Key)
			/// </summary>
			/// <param name="key">"L_PCIE"</param>
			/// <param name="cpucrc"></param>
			public void AddNormalLicense(string key, ushort cpucrc)
			{
				// The CPU CRC is written as four hex digits. ReadLicenseInstaller activates the
				// entry only if those digits equal the reading machine's GetCpuCRC.
				m_Info.Add(new V_LICENSE_INFO(key, LICENSE_TYPE.L_NORMAL, cpucrc, null, new DateTime(0)));
			}
			/// <summary>
			/// ボリュームライセンスの登録
			/// </summary>
			/// <param name="key">"L_PCIE"</param>
			/// <param name="company"></param>
			public void AddVolumeLicense(string key, string company)
			{
				// Only the company is kept. No CPUCRC attribute is written for this type, so
				// ReadLicenseInstaller does not tie a volume entry to one machine.
				m_Info.Add(new V_LICENSE_INFO(key, LICENSE_TYPE.L_VOLUME, 0, company, new DateTime(0)));
			}

			/// <summary>
			/// 日付ライセンスの登録(localId Key)
			/// </summary>
			/// <param name="key"></param>
			/// <param name="cpucrc"></param>
			/// <param name="date"></param>
			public void AddTimeLimitedLicense(string key, ushort cpucrc, DateTime date)
			{

				// Stored as a trial whose company is the fixed text TimeLimited. A non-empty
				// company is what makes ReadLicenseInstaller check the CPU CRC, and what makes
				// GetLicenseType report Time-Limited instead of Trial.
				m_Info.Add(new V_LICENSE_INFO(key, LICENSE_TYPE.L_TRIAL, cpucrc, "TimeLimited", date));
			}
			/// <summary>
			/// 日付ライセンスの登録
			/// </summary>
			/// <param name="key"></param>
			/// <param name="date"></param>
			public void AddTrialLicense(string key, DateTime date)
			{
				// An empty company means ReadLicenseInstaller skips the CPU CRC check. A plain
				// trial therefore activates on any machine and lasts until its date.
				m_Info.Add(new V_LICENSE_INFO(key, LICENSE_TYPE.L_TRIAL, 0, "", date));
			}

			/// <summary>
			/// fnameに指定ファイルにインストラーを作成
			/// </summary>
			/// <param name="fname"></param>
			/// <returns></returns>
			public bool WriteLicenseInstaller(string fname)
			{
				// With nothing queued there is nothing to write: the method returns false and
				// never creates fname.
				if (m_Info.Count == 0)
				{
					return false;
				}
				/* xml形式で出力*/
				XDocument doc = new XDocument();
				// The product string becomes the root name after EncodeLocalName escapes
				// characters such as spaces. ReadLicenseInstaller looks for the root under the
				// same encoded name, so both sides must keep this transform.
				XElement root = new XElement(XmlConvert.EncodeLocalName(LICENSE_PRODUCT));
				foreach (var info in m_Info)
				{
					XElement elem = new XElement("License");
					// The attributes depend on the type. NORMAL gets KEY and CPUCRC; VOLUME gets
					// KEY and COMPANY; TRIAL gets KEY, COMPANY, CPUCRC and DATE; any other type
					// gets only KEY.
					switch (info.m_Type)
					{
						case LICENSE_TYPE.L_NORMAL:
							elem.Add(new XAttribute("TYPE", "NORMAL"));
							elem.Add(new XAttribute("KEY", info.m_Key));
							// X4 gives four upper-case hex digits, so 0x1A2B is written as 1A2B;
							// the reader parses it back with base 16.
							elem.Add(new XAttribute("CPUCRC", info.m_CpuCrc.ToString("X4")));
							break;
						case LICENSE_TYPE.L_VOLUME:
							elem.Add(new XAttribute("TYPE", "VOLUME"));
							elem.Add(new XAttribute("KEY", info.m_Key));
							elem.Add(new XAttribute("COMPANY", info.m_Company));
							break;
						case LICENSE_TYPE.L_TRIAL:
							elem.Add(new XAttribute("TYPE", "TRIAL"));
							elem.Add(new XAttribute("KEY", info.m_Key));
							elem.Add(new XAttribute("COMPANY", info.m_Company));
							elem.Add(new XAttribute("CPUCRC", info.m_CpuCrc.ToString("X4")));
							// DATE is the ToBinary value as decimal text. For the Unspecified-kind
							// dates built in this class, ToBinary equals Ticks, and new
							// DateTime(ticks) in ReadLicenseInstaller rebuilds the same date.
							elem.Add(new XAttribute("DATE", info.m_Date.ToBinary().ToString()));
							break;
						default:
							elem.Add(new XAttribute("TYPE", "NONE"));
							elem.Add(new XAttribute("KEY", info.m_Key));
							break;
					}
					root.Add(elem);
				}
				doc.Add(root);
				// The queue is emptied as soon as the XML is built, even if a later step fails. A
				// second call on the same installer therefore returns false.
				m_Info.Clear();

				// The XML text becomes ASCII bytes. _encode_data then prefixes a CRC header and
				// scrambles the result with a fresh random seed, and ReadLicenseInstallerAsXml
				// undoes both steps.
				byte[] inst = System.Text.Encoding.ASCII.GetBytes(doc.ToString());
				if (inst == null)
				{
					return false;
				}
				var final = _encode_data(inst);
				if (final==null)
				{
					return false;
				}
				// FileMode.Create replaces any existing file at fname with the scrambled bytes.
				var fs = new FileStream(fname, FileMode.Create, FileAccess.Write);
				if (fs == null)
				{
					return false;
				}
				fs.Write(final, 0, final.Length);
				fs.Close();

				return true;
			}
		}

		/// <summary>
		/// Held while the static accessors search, count, index or change m_Models; the other
		/// fields are used without it.
		/// </summary>
		private object m_Lock = new object();						// 排他制御オブジェクト
		private List<ModelBase> m_Models = new List<ModelBase>();	// モデルリスト
		private List<ScpiPackBase> m_Scpies = new List<ScpiPackBase>();	// Scpiリスト
		private string m_Name = "Unknown";							// 製品名称
		private bool m_SyncMode = false;							// 同期モード
		private ScpiPackBase.ScpiIf m_ScpiIf = ScpiPackBase.ScpiIf.Ether;			// ScpiIF
		private uint m_EtherPort = 5000;							// Ether port
		private uint m_GpibPort = 3;								// Gpib port
		private List<V_PLUGIN> m_PlugIns = new List<V_PLUGIN>();			// PlugInリスト
		/// <summary>
		/// Index into m_PlugIns of the selected plug-in. Framework.cfg restores it, StartPlugIn
		/// overwrites it, and GetCfgFileName and SetCfgFileName read it directly.
		/// </summary>
		private int m_PlugInIndex = 0;								// 選択なしのインデックス
		private PlugInInterface m_PII = null;						// PlugIn制御IFのインスタンス
		/// <summary>
		/// The SCPI name of the running plug-in, or NONE when none runs. GetSaveFileName and
		/// IsValidFile compare against it.
		/// </summary>
		private string m_CurrentScpiMode = "NONE";					// 現在のスコープMode
		/// <summary>
		/// Changed only through SetConnectOrDisconnect. Both sync methods return at once while it
		/// is false.
		/// </summary>
		private bool m_ConnectOrDisconnect = false;					// Connect True Disconnect False
		/// <summary>
		/// One CRC-16 table shared by payload checksums, the machine number, CPU ID CRCs and seed
		/// generation.
		/// </summary>
		private _crc16 m_Crc = new _crc16();
		/// <summary>
		/// Cached BIOS serial bytes and their CRC, filled by the first _cpu_no call. The CRC is
		/// part of every registry value name used for licenses.
		/// </summary>
		private byte[] m_Cpu_Sn = null;
		private ushort m_Cpu_Crc = 0;
		/// <summary>
		/// A new random GUID on each run until _read_license_bit finds a valid GUID stored after
		/// the license block and takes it over. In practice the machine ID lives in the registry,
		/// not in the hardware.
		/// </summary>
		private Guid m_CpuId = Guid.NewGuid();						// DNC等でのBIOSアクセス不可対策

		/// <summary>
		/// While true, NortifyTextChanged returns at once. Load sets it around decoding so that
		/// loaded values do not set off dependent changes.
		/// </summary>
		private bool m_DisableDependency = false;					///< 依存性無効
		private bool m_Initializing=false;
		private bool m_StoppingPlugIn = false;
		/// <summary>
		/// Set for the duration of SyncModelWithUnit and cleared in its finally block.
		/// </summary>
		private bool m_SynchronizingModelWithUnit = false;			// 同期プロセス中のフラグ

		
		/// <summary>
		/// Remembered file-dialog folders. InitSelectorProperty sets them to the executable folder,
		/// with Mask using its Mask subfolder, before Framework.cfg can override them.
		/// </summary>
		private string m_MenuFileDialogPath = string.Empty;				// MenuFolderPath
		private string m_ReportFileDialogPath = string.Empty;			// ReportFilePath
		private string m_MaskFileDialogPath = string.Empty;				// MaskFilePath
			
		/// <summary>
		/// Maps each module type to its current connect key. GetConnectKey returns ConnectKey.NONE
		/// for an absent type.
		/// </summary>
		private Dictionary<Param.ParamBase.ModType, ModuleElements.ConnectKey> m_ConnectKeys = new Dictionary<Param.ParamBase.ModType,ModuleElements.ConnectKey>();
		/// <summary>
		/// Module details per connect key. GetModuleElement reads them, and the
		/// configuration-string helpers near the end use them.
		/// </summary>
		private Dictionary<ModuleElements.ConnectKey, ModuleElements.ModuleElement> m_ModuleElements = new Dictionary<ModuleElements.ConnectKey,ModuleElements.ModuleElement>();
		/// <summary>
		/// A positional list of candidate connect keys per module type. After ClearSearchModule,
		/// ConnectKey.NONE is always at position 0.
		/// </summary>
		private Dictionary<Param.ParamBase.ModType, List<ModuleElements.ConnectKey>> m_ConnectKeyIndex = new Dictionary<Param.ParamBase.ModType,List<ModuleElements.ConnectKey>>();

		// ライセンス
		public enum LICENSE_TYPE
		{
			/// <summary>
			/// Values 0 to 3 fit in two bits, which is how each license slot is stored. The stored
			/// number is cast straight back to this enum, so the order of the members must not
			/// change.
			/// </summary>
			L_NONE = 0,
			L_TRIAL,
			L_VOLUME,
			L_NORMAL,
		}
		/// <summary>
		/// Binds a license key to its display text and a slot number. The slot chooses the two-bit
		/// field in the registry block and also names the per-license detail value.
		/// </summary>
		private class V_LICENSE_BIT
		{
			public string m_Key;		// ライセンスのキー名
			public string m_Description;// ライセンスの説明
			public int m_BitNo;			// 割り当てられたライセンス(ビット)番号
			public V_LICENSE_BIT(string key, string description, int bitno)
			{
				m_Key = key;
				m_Description = description;
				m_BitNo = bitno;
			}
		}

		/// <summary>
		/// Filled by InitLicense. Most license methods throw KeyNotFoundException for keys not
		/// listed here; ReadLicenseInstaller skips them instead.
		/// </summary>
		private List<V_LICENSE_BIT> m_Licenses = new List<V_LICENSE_BIT>();

		// シングルトンクラス
		private static Models m_Instance = null;
		/// <summary>
		/// Private, so _Instance is the only way the shared object gets created.
		/// </summary>
		private Models()
		{
		}

		///////////////// singleton ////////////////////
		private static Models _Instance()
		{
			// Lazy creation without locking: the first caller creates the instance and every later
			// caller gets the same one.
			if (m_Instance == null)
			{
				m_Instance = new Models();
			}
			return m_Instance;
		}

		// Model を全て破棄します
		internal static void Clear()
		{
			// Resets the name and the sync mode and empties the models and SCPI packs. Plug-ins,
			// licenses, module maps and connection settings are kept.
			_Instance().m_Name = "Unknown";
			_Instance().m_SyncMode = false;
			lock (_Instance().m_Lock)
			{
				_Instance().m_Models.Clear();
			}
			_Instance().m_Scpies.Clear();
		}

		/// <summary>
		/// productNameをセットする
		/// </summary>
		/// <param name="name"></param>
		public void SetProductName(string name)
		{
			m_Name = name;
		}

		////////////// Model 取得 //////////////
		public static ModelBase GetModel(string modelname)
		{
			ModelBase model;
			lock (_Instance().m_Lock)
			{
				// Takes the first model whose GetModelName equals the name exactly,
				// case-sensitively. A missing name throws instead of returning null.
				model = _Instance().m_Models.Find(m => m.GetModelName() == modelname);
			}
			if (model == null)
			{
				throw new KeyNotFoundException("No such a Model name in Models.GetParam(): " + modelname);
			}
			return model;
		}

		// Modelの総数
		public static int Size()
		{
			int sz;
			lock ( _Instance().m_Lock )
			{
				sz = _Instance().m_Models.Count;
			}
			return sz;
		}

		/// <summary>
		/// 指定Indexモデルの取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static ModelBase GetModel(int index)
		{
			// An out-of-range index returns null rather than throwing. Size takes the lock on its
			// own, so the bounds check and the read are two separate lock sections.
			if (index < 0 || index >= Size())
			{
				return null;
			}
			ModelBase model;
			lock (_Instance().m_Lock)
			{
				model = _Instance().m_Models[index];
			}
			return model;
		}

		/// <summary>
		/// Model を実装クラスから Models の管理下に入れます
		/// </summary>
		/// <param name="model"></param>
		internal static void AddModel(ModelBase model)
		{
			lock (_Instance().m_Lock)
			{
				// Duplicate names are not checked; GetModel(string) would return the one added
				// first.
				_Instance().m_Models.Add(model);
			}
		}

		// パラメータ取得(model内のparamKeyで指定)
		public static Param.ParamBase GetParam(string modelname, string paramkey)
		{
			// Exceptions from the model lookup and from the model's own parameter lookup reach the
			// caller unchanged. The same holds for the typed getters and the forwarding methods
			// below.
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					return model.GetParam(paramkey);
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		// パラメータ取得(model内のparamKeyで指定)
		public static Param.ParamString GetParamString(string modelname, string paramkey)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					return model.GetParamString(paramkey);
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		// パラメータ取得(model内のparamKeyで指定)
		public static Param.ParamNum GetParamNum(string modelname, string paramkey)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					return model.GetParamNum(paramkey);
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		// パラメータ取得(model内のparamKeyで指定)
		public static Param.ParamEnum GetParamEnum(string modelname, string paramkey)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					return model.GetParamEnum(paramkey);
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		// パラメータ取得(model内のparamKeyで指定)
		public static Param.ParamList GetParamList(string modelname, string paramkey)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					return model.GetParamList(paramkey);
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		// 全Paramのデフォルト値設定
		public static void SetDefaultSettings(string modelname)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					// Resets one named model to its defaults. InitAllParams and Load do this for
					// every model.
					model.SetDefaultSettings();
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}

		}
		/// <summary>
		/// 表示パラメータ設定
		/// </summary>
		/// <param name="modelname"></param>
		public static void SetEnableParams(string modelname)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					model.SetEnableParams();
				}
				catch
				{
					throw;
				}

			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// 非表示パラメータ設定
		/// </summary>
		/// <param name="modelname"></param>
		public static void SetDisableParams(string modelname)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					model.SetDisableParams();
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Forwards to the named model; RecallEnableParams below is its counterpart for restoring.
		/// An unknown name throws KeyNotFoundException from GetModel.
		/// </summary>
		public static void StoreEnableParams(string modelname)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					model.StoreEnableParams();
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

		public static void RecallEnableParams(string modelname)
		{
			try
			{
				ModelBase model = GetModel(modelname);
				try
				{
					model.RecallEnableParams();
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}


		//*************************************************
		//* UI拡張用
		//*************************************************
		internal static void NortifyTextChanged(string modelName, string key, string txt)
		{
			// Spreads one text change through parameter dependencies, breadth-first. Each pass
			// sends the changed parameter to the unit when sync mode is on, then offers the change
			// to every other parameter through TextChanged. A parameter that answers with a new
			// value is queued; the next pass copies that value into its live counterpart and
			// announces it in turn. The loop ends when a pass queues nothing.
			string modelname = modelName;
			string paramKey = key;
			string newText = txt;
			var paramQueue = new Queue<Param.ParamBase>();
			// With dependencies disabled, as during Load, nothing is propagated and nothing is
			// sent to the unit.
			if (GetDisableDependency()) return;

			// 変更依存関係の確認と変更通知
			do
			{
				//近親関係によりキーを変更
				if (paramQueue.Any())
				{
					// A queued object carries the new value. The live parameter with the same
					// model and key is fetched so the value can be copied into it.
					Param.ParamBase p = paramQueue.Dequeue();
					paramKey = p.GetParamKey();
					modelname = p.GetModel().GetModelName();
					Param.ParamBase param = Models.GetParam(modelname, paramKey);

					// A missing or differently typed live parameter is skipped. continue jumps to
					// the loop's while test, so the remaining queued items are still handled.
					if (param == null || param.GetParamType() != p.GetParamType())
					{
						continue;
					}
					switch (p.GetParamType())
					{
						// Numbers are rounded with RoundTo before copying, so the text passed on
						// below is the rounded value.
						case Param.ParamBase.PType.NUM:
							((Param.ParamNum)p).RoundTo();
							param.Copy(p);
							newText = param.ToString();
							break;
						case Param.ParamBase.PType.STRING:
						case Param.ParamBase.PType.ENUM:
							param.Copy(p);
							newText = param.ToString();
							break;
						// A list is copied but newText is not updated, so the text offered below
						// is whatever the previous step set.
						case Param.ParamBase.PType.LIST:
							param.Copy(p);
							break;
						// Other types are neither copied nor announced.
						default:
							continue;
					}
				}

				// ユニットへの変更通知
				if (Models.GetSyncMode())
				{
					// In sync mode the current value goes to the unit once per step, before the
					// dependants are notified.
					ModelBase model = Models.GetModel(modelname);
					Param.ParamBase param = model.GetParam(paramKey);
					model.SendScpiCommand(param.GetParamKey());
				}
				for (int i = 0; i < Size(); i++)
				{
					ModelBase model = Models.GetModel(i);
					for (int j = 0; j < model.Size(); j++)
					{
						Param.ParamBase param = model.GetParam(j);
						// The source parameter is skipped so it is not told about its own change.
						// Every other parameter, in any model, may react.
						if ((model.GetModelName() != modelname) || (param.GetParamKey() != paramKey))
						{
							// A non-null result is a parameter that changed because of this text.
							// It is queued and handled on a later pass of the do-loop.
							Param.ParamBase p = param.TextChanged(modelname, paramKey, newText); 
							if (p != null)
							{
								paramQueue.Enqueue(p);
							}
						}
					}
				}
			} while (paramQueue.Any());
		}

		/// <summary>
		/// 現在の依存性管理状態を変更する
		/// </summary>
		/// <param name="dep">依存性管理状態</param>
		public static void SetDisableDependency(bool dep)
		{
			_Instance().m_DisableDependency = dep;
		}
		/// <summary>
		/// 現在の依存性管理状態を取得する
		/// </summary>
		/// <returns>true:依存性管理しない false:依存性管理する</returns>
		public static bool GetDisableDependency()
		{
			return _Instance().m_DisableDependency;
		}
		/// <summary>
		/// 初期化フラグを設定する
		/// </summary>
		/// <param name="Ini">初期化状態 : true 初期化中 false 初期化完了</param>
		internal static void SetInitializingState(bool Ini)
		{
			_Instance().m_Initializing = Ini;
		}

		/// <summary>
		/// 初期化フラグが立っているかを確認する 
		/// </summary>
		/// <returns>true : 初期化中 false : 初期化完了</returns>
		public static bool IsInitializing()
		{
			return _Instance().m_Initializing;
		}

		/// <summary>
		/// 同期中フラグの設定を行う
		/// </summary>
		/// <param name="state"></param>
		internal static void SetSynchronizingModelWithUnitState(bool state)
		{
			_Instance().m_SynchronizingModelWithUnit = state;
		}

		/// <summary>
		/// 同期中フラグが立っているかを確認する
		/// </summary>
		/// <returns></returns>
		public static bool IsSynchronizingModelWithUnit()
		{
			return _Instance().m_SynchronizingModelWithUnit;
		}

		/// <summary>
		/// 補正モードのOn/Off
		/// </summary>
		/// <param name="m"></param>
		public static bool SetAdjustMode(bool m)
		{
			// ユニットに変更を通知
			if (!Remotes.SetAdjustMode(m))
			{
				// If the unit refuses the change, the models are left as they are and false is
				// returned.
				return false;
			}
			// モデル更新
			if (!m && !_Instance().m_StoppingPlugIn)
			{
				// Leaving adjust mode reloads the models from the adjusted unit. This is skipped
				// while StopPlugIn runs, since StopPlugIn itself calls SetAdjustMode(false) during
				// teardown.
				SyncModelWithAdjustedUnit();
			}
			return true;
		}

		/// <summary>
		/// 補正モードの取得
		/// </summary>
		/// <returns></returns>
		public static bool GetAdjustMode()
		{
			return Remotes.GetAdjustMode();
		}

		/// <summary>
		/// 設定ファイルの保存 
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <returns></returns>
		public static bool Save(string fname)
		{
			XmlDocument doc = new XmlDocument();
			// The root element is named after the product name from SetProductName, so Load and
			// the file helpers reject files saved under another name. CreateElement throws
			// XmlException if that name is not a valid XML name.
			XmlElement ProductNameElem = doc.CreateElement((_Instance().m_Name));
			// m_Instance is used directly here; the _Instance call on the line before has already
			// created it.
			lock (m_Instance.m_Lock)
			{
				foreach (ModelBase m in m_Instance.m_Models)
				{
					// Models whose GetXmlSave is false are left out of the file.
					if (m.GetXmlSave())
					{
						ProductNameElem.AppendChild(m.EncodeXml(doc));
					}
				}
			}
			doc.AppendChild(ProductNameElem);
			try
			{
				// Any save error, such as a bad path or denied access, turns into a false result.
				doc.Save(fname);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 設定ファイルの取得
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <returns></returns>
		public static bool Load(string fname)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities the file refers
			// to.
			doc.XmlResolver = null;
			try
			{
				doc.Load(fname);
			}
			catch
			{
				return false;
			}
			XmlElement ProductNameElem = doc.DocumentElement;
			// Returns false without touching any model when the root name differs from the product
			// name or the root has no children.
			if (ProductNameElem.Name != _Instance().m_Name)
			{ 	// 違う機種パラメータファイルが指定された
				return false;
			}
			if (!ProductNameElem.HasChildNodes)
			{
				return false;
			}
			// Every model, including those not in the file, is reset to defaults first. The result
			// is the defaults overlaid with the file's values.
			_Instance().m_Models.ForEach(m => m.SetDefaultSettings());
			// Every child of the root must be an element: the XmlElement casts here and at
			// NextSibling throw InvalidCastException on a comment or text node.
			XmlElement elem = (XmlElement)ProductNameElem.FirstChild;
			// Dependency propagation stays off across both decoding passes so that each value is
			// kept exactly as read.
			SetDisableDependency(true);
			while (elem != null)
			{
				// The first pass decodes every model except the three IsJtlModel names. The second
				// pass decodes only those three, so they see the other models already loaded.
				if (!IsJtlModel(elem.Name))	// SetSQAより後の JTLモデルを読込むためにスキップ
				{
					Log.WriteLine("Load", "Loading->" + elem.Name);
					ModelBase m;
					lock (m_Instance.m_Lock)
					{
						m = _Instance().m_Models.Find(_ => _.GetModelName() == elem.Name);
					}
					// Unknown model names are skipped, and a model's CheckXml must accept its
					// element before DecodeXml changes the model.
					if (m != null && m.CheckXml(elem))
					{
						m.DecodeXml(elem);
					}
				}
				elem = (XmlElement)elem.NextSibling;
			}
			elem = (XmlElement)ProductNameElem.FirstChild;
			while (elem != null)
			{
				if (IsJtlModel(elem.Name))	// JTL モデルは最後に読込む
				{
					Log.WriteLine("Load", "Loading->" + elem.Name);
					ModelBase m;
					lock (m_Instance.m_Lock)
					{
						m = _Instance().m_Models.Find(_ => _.GetModelName() == elem.Name);
					}
					if (m != null && m.CheckXml(elem))
					{
						m.DecodeXml(elem);
					}
				}
				elem = (XmlElement)elem.NextSibling;
			}
			SetDisableDependency(false);
			// After both passes, Conts is told a file was loaded so that views can refresh every
			// parameter.
			Conts.AfterLoadSettingFile(ContBase.UPDATE_ALLPARAMS_EVENT.FILE_LOAD);
			return true;
		}

		/// <summary>
		/// JTLモデルの名称かを取得
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private static bool IsJtlModel(string name)
		{
			// Exact, case-sensitive match against three fixed model names.
			string[] jtlModelNames = new string[] { "SetSQA", "Measure", "JTOL" };
			foreach ( var jtlnm in jtlModelNames)
			{
				if (name == jtlnm)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// モデル名のある設定ファイルの確認
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <param name="modelName">モデル名</param>
		/// <returns></returns>
		public static bool IsModelIncluded(string fname, string modelName)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(fname);
			}
			catch
			{
				return false;
			}
			XmlElement ProductNameElem = doc.DocumentElement;
			if (ProductNameElem.Name != _Instance().m_Name)
			{ 	// 違う機種パラメータファイルが指定された
				return false;
			}
			if (!ProductNameElem.HasChildNodes)
			{
				return false;
			}
			// Only the top-level model elements are scanned; the first matching name gives true.
			for (XmlElement elem = (XmlElement)ProductNameElem.FirstChild; elem != null; elem = (XmlElement)elem.NextSibling)
			{
				if (elem.Name == modelName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// パラメータ設定ファイルから指定したパラメータ中の InnerText を取得する
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <param name="modelName">モデル名</param>
		/// <param name="paramName">パラメータ名</param>
		/// <param name="elemName">要素名</param>
		/// <returns></returns>
		public static string GetParamStringFromFile(string fname, string modelName, string paramName, string elemName)
		{
			// Walks root, model, parameter and child element by name and returns the first match's
			// InnerText. Every failure, including a wrong root name or a missing level, returns an
			// empty string, so an empty stored value and an absent one look the same.
			string emptyString = string.Empty;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(fname);
			}
			catch
			{
				return emptyString;
			}
			XmlElement ProductNameElem = doc.DocumentElement;
			if (ProductNameElem.Name != _Instance().m_Name)
			{ 	// 違う機種パラメータファイルが指定された
				return emptyString;
			}
			if (!ProductNameElem.HasChildNodes)
			{
				return emptyString;
			}
			for (XmlElement modelElem = (XmlElement)ProductNameElem.FirstChild; modelElem != null; modelElem = (XmlElement)modelElem.NextSibling)
			{
				if (modelElem.Name == modelName)
				{
					if (!modelElem.HasChildNodes)
					{
						return emptyString;
					}
					for (XmlElement paramElem = (XmlElement)modelElem.FirstChild; paramElem != null; paramElem = (XmlElement)paramElem.NextSibling)
					{
						if (paramElem.Name == paramName)
						{
							// A matching parameter with no children returns empty at once, without
							// checking later parameters of the same name.
							if (!paramElem.HasChildNodes)
							{
								return emptyString;
							}
							for (XmlElement childElem = (XmlElement)paramElem.FirstChild; childElem != null; childElem = (XmlElement)childElem.NextSibling)
							{
								if (childElem.Name == elemName)
								{
									return childElem.InnerText;
								}
							}
						}
					}
				}
			}
			return emptyString;
		}

		/// <summary>
		/// モデルデータのCSV形式で保存 
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <param name="model_keys">モデルリスト</param>
		/// <returns></returns>
		public static bool SaveCsv(string fname, List<string> model_keys)
		{
			// Concatenates each named model's EncodeCsv output in list order and skips unknown
			// names. If nothing is produced, no file is written and false is returned.
			string text = "";
			foreach (string key in model_keys)
			{
				ModelBase model;
				lock (_Instance().m_Lock)
				{
					model = _Instance().m_Models.Find(m => m.GetModelName() == key);
				}
				if (model != null)
				{
					text += model.EncodeCsv();
				}
			}
			if (text.Length <= 0)
			{
				return false;
			}
			try
			{
				// StreamWriter overwrites an existing file; any I/O exception turns into false.
				StreamWriter sw = new StreamWriter(fname);
				sw.Write(text);
				sw.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 同期モードのセット
		/// </summary>
		/// <param name="b">true オンモード, false オフモード</param>
		public static void SetSyncMode(bool b)
		{
			_Instance().m_SyncMode = b;
		}

		/// <summary>
		/// 同期モードの取得
		/// </summary>
		/// <returns></returns>
		public static bool GetSyncMode()
		{
			return _Instance().m_SyncMode;
		}

		/// <summary>
		/// Connect/Disconnectの取得
		/// </summary>
		/// <returns>true:Connect Mode</returns>
		public static bool GetConnectOrDisconnect()
		{
			return _Instance().m_ConnectOrDisconnect;
		}

		/// <summary>
		/// Connect/Disconnectの設定
		/// </summary>
		/// <param name="connect">true: connect false disconnect</param>
		public static void SetConnectOrDisconnect(bool connect)
		{
			// Conts.UpdateConnect runs only on a real change, so repeating the current value does
			// nothing.
			if (_Instance().m_ConnectOrDisconnect != connect)
			{
				_Instance().m_ConnectOrDisconnect = connect;
				Conts.UpdateConnect(_Instance().m_ConnectOrDisconnect);
			}
		}

		// Model に SCPI コード送信
		public static void SendScpiQueryCommands(string modelname)
		{
			try
			{
				// Asks the named model to send its query commands; an unknown name throws from
				// GetModel.
				ModelBase model = GetModel(modelname);
				try
				{
					model.SendScpiQueryCommands();
				}
				catch
				{
					throw;
				}
			}
			catch 
			{
				throw;
			}
		}

		// 全ての Model の ユニットコード(2指定はセンドのみ)を送信しユニットと同期します
		public static void SyncModelWithUnit()
		{
			// Does nothing while disconnected. Models whose sync type is On or OffExceptInit are
			// synced in index order. A RemoteElementException stops the loop and requests a
			// plug-in stop, while other exceptions reach the caller.
			if (!_Instance().m_ConnectOrDisconnect) return;
			try
			{
				try{
					Models.SetSynchronizingModelWithUnitState(true);

					ModelBase model;
					for (int i = 0; i < Size(); i++)
					{
						model = Models.GetModel(i);
						if ((model.GetSyncType() == ModelBase.SyncType.On) ||
							(model.GetSyncType() == ModelBase.SyncType.OffExceptInit))
						{
							model.SyncWithUnit();
						}
					}
				}
				catch (Remotes.RemoteElementException)
				{
					RequestStopPlugIn();
				}
				catch
				{
					throw;
				}
			}
			finally
			{
				// 再同期が有効になるよう同期中フラグをオフ
				Models.SetSynchronizingModelWithUnitState(false);
			}
		}

		// 補正が行われていた場合に全ての Model を ユニットに同期します
		public static void SyncModelWithAdjustedUnit()
		{
			// Unlike SyncModelWithUnit, this picks sync type On or OnExceptInit, calls
			// SyncWithAdjustedUnit, and leaves the synchronizing flag untouched.
			if (!_Instance().m_ConnectOrDisconnect) return;
			try
			{
				ModelBase model;
				ModuleElements.ConnectKey measureKey = ModuleManager.GetConnectKey(Param.ParamBase.ModType.MEASUREMENT);
				// When a measurement module has a connect key, one command is sent to it before
				// the models resync. Without that key, this step is skipped.
				if (measureKey != ModuleElements.ConnectKey.NONE)
				{
					Log.WriteLine(measureKey.ConnectUnit, (String.Format(" [send]:{0,-8} > {1}", Param.ParamBase.ModType.MEASUREMENT, ":SYST:CFUN OFF")));
					Remotes.Send(measureKey.ConnectUnit, ":SYST:CFUN OFF", measureKey.GetModIdCommand());
				}
				for (int i = 0; i < Size(); i++)
				{
					model = Models.GetModel(i);
					if ((model.GetSyncType() == ModelBase.SyncType.On) ||
						(model.GetSyncType() == ModelBase.SyncType.OnExceptInit))
					{
						model.SyncWithAdjustedUnit();
					}
				}
			}
			catch (Remotes.RemoteElementException)
			{
				// A remote failure requests a plug-in stop through Conts instead of propagating.
				RequestStopPlugIn();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// アプリケーションpathとfnameを結合して返す
		/// </summary>
		/// <param name="fname"></param>
		/// <returns></returns>
		public static string ExePath(string fname = null)
		{
			// CodeBase is a file URI, and Uri treats anything after '#' as a fragment that
			// LocalPath leaves out. Appending the unescaped Fragment restores the full path when a
			// folder name contains '#'.
			string exe = Assembly.GetExecutingAssembly().GetName().CodeBase;
			Uri url = new Uri(exe);
			exe = url.LocalPath + Uri.UnescapeDataString(url.Fragment);
			if (fname == null)
			{
				return Path.GetDirectoryName(exe);
			}
			// fname is joined with a backslash, so ExePath("Framework.cfg") names a file next to
			// the assembly.
			return Path.GetDirectoryName(exe) + "\\" + fname;
		}

		/// <summary>
		/// プリケーション名を取得する
		/// </summary>
		/// <returns></returns>
		public static string GetProductName()
		{
			// A missing or empty setting gives null rather than an empty string; the two getters
			// below follow the same rule.
			string ret = Conf.AppSettings["Product Name"];
			if (ret == null || ret == "")
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// モデル名を取得する
		/// </summary>
		/// <returns></returns>
		public static string GetModelName()
		{
			string ret = Conf.AppSettings["Model Name"];
			if (ret == null || ret == "")
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// バージョン文字列を取得する
		/// </summary>
		/// <returns></returns>
		public static string GetVersion()
		{
			string ret;
			ret = Conf.AppSettings["Version"];
			if (ret == null || ret == "")
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// 指定したキー文字列のAppConfig設定値を取得
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static string GetAppConfigValue(string key)
		{
			return Conf.AppSettings[key];
		}

		//////////////// Selector //////////////////////
		/// <summary>
		/// Dll情報の初期化を行う
		/// </summary>
		public static void InitSelectorProperty()
		{
			// Rebuilds the plug-in list from app-setting keys that have exactly four
			// colon-separated parts, the first being PLUGIN in any case. For example,
			// PLUGIN:A.dll:PCI:1.0 gives DLL path <exe folder>\A.dll, SCPI name PCI, file
			// Setup_PCI.xml and version 1.0. Entries whose DLL file is missing are dropped, so
			// plug-in indices follow the order of the DLLs that exist.
			_Instance().m_PlugIns.Clear();
			string[] s;
			V_PLUGIN plugin;
			foreach (var str in Conf.AppSettings.AllKeys)
			{
				s = str.Split(new char[] { ':' });
				if (s.Length != 4 || s[0].ToUpper() != "PLUGIN")
				{
					continue;
				}
				plugin = new V_PLUGIN();
				plugin.m_Key = str;
				plugin.m_DllPath = ExePath(s[1]);
				plugin.m_ScpiName = s[2];
				plugin.m_FileName = "Setup_" + s[2] + ".xml";
				plugin.m_Title = Conf.AppSettings[str];
				plugin.m_Version = s[3];
				if (File.Exists(plugin.m_DllPath))
				{
					_Instance().m_PlugIns.Add(plugin);
				}
			}
			// Default dialog folders are set before LoadFrameworkSetting so that paths saved in
			// Framework.cfg can replace them.
			_Instance().m_MenuFileDialogPath = ExePath();
			_Instance().m_ReportFileDialogPath = ExePath();
			_Instance().m_MaskFileDialogPath = ExePath() + "\\Mask";
			LoadFrameworkSetting();
			// The SCPI server starts with the interface and ports from Framework.cfg, or with the
			// defaults Ether, 5000 and 3. The ports are cast to ushort, so only their low 16 bits
			// count.
			ScpiPackBase.Start(GetScpiIf(), (ushort)GetEtherPort(), (ushort)GetGpibPort());
		}

		/// <summary>
		/// 通信IFの設定
		/// </summary>
		/// <param name="rif">通信IF</param>
		public static void SetScpiIf(ScpiPackBase.ScpiIf rif)
		{
			_Instance().m_ScpiIf = rif;
		}

		/// <summary>
		/// 通信IFの取得
		/// </summary>
		/// <returns>通信IF</returns>
		public static ScpiPackBase.ScpiIf GetScpiIf()
		{
			return _Instance().m_ScpiIf;
		}

		/// <summary>
		/// EtherPortの設定
		/// </summary>
		/// <param name="port">EtherPortの値</param>
		public static void SetEtherPort(uint port)
		{
			_Instance().m_EtherPort = port;
		}

		/// <summary>
		/// EtherPortの取得
		/// </summary>
		/// <returns></returns>
		public static uint GetEtherPort()
		{
			return _Instance().m_EtherPort;
		}

		/// <summary>
		/// GpibPortの設定
		/// </summary>
		/// <param name="port">GpibPortの値</param>
		public static void SetGpibPort(uint port)
		{
			_Instance().m_GpibPort = port;
		}

		/// <summary>
		/// GpibPortの取得
		/// </summary>
		/// <returns></returns>
		public static uint GetGpibPort()
		{
			return _Instance().m_GpibPort;
		}

		/// <summary>
		/// 現在作業中のファイル取得処理
		/// </summary>
		/// <param name="directorypath"></param>
		/// <param name="filename"></param>
		public static void GetCfgFileName(out string directorypath, out string filename)
		{
			// Uses the selected index without a range check, so at least one plug-in must exist
			// and the index must be valid.
			directorypath = _Instance().m_MenuFileDialogPath;
			int Length = _Instance().m_PlugInIndex;
			filename = _Instance().m_PlugIns[Length].m_FileName;
		}

		/// <summary>
		/// 現在作業中のファイル登録処理
		/// </summary>
		/// <param name="directorypath"></param>
		/// <param name="filename"></param>
		public static void SetCfgFileName(string directorypath, string filename)
		{
			_Instance().m_MenuFileDialogPath = directorypath;
			int Length = _Instance().m_PlugInIndex;
			_Instance().m_PlugIns[Length].m_FileName = filename;
			// Every path change here and in the two setters below is written to Framework.cfg at
			// once.
			SaveFrameworkSetting();
		}

		/// <summary>
		/// ReportFilePath取得
		/// </summary>
		/// <returns></returns>
		public static string GetReportFilePath()
		{
			return _Instance().m_ReportFileDialogPath;
		}

		/// <summary>
		/// ReportFilePath登録
		/// </summary>
		/// <param name="directorypath"></param>
		public static void SetReportFilePath(string directorypath)
		{
			_Instance().m_ReportFileDialogPath = directorypath;
			SaveFrameworkSetting();
		}

		/// <summary>
		/// MaskFilePath取得
		/// </summary>
		/// <returns></returns>
		public static string GetMaskFilePath()
		{
			return _Instance().m_MaskFileDialogPath;
		}

		/// <summary>
		/// MaskFilePath登録
		/// </summary>
		/// <param name="directorypath"></param>
		public static void SetMaskFilePath(string directorypath)
		{
			_Instance().m_MaskFileDialogPath = directorypath;
			SaveFrameworkSetting();
		}

		/// <summary>
		/// フレームワーク設定情報の保存
		/// </summary>
		public static void SaveFrameworkSetting()
		{
			// Rewrites Framework.cfg next to the assembly with the selected index, the remote
			// settings, the three dialog paths and one CfgFile element per known plug-in, in the
			// layout LoadFrameworkSetting reads. Write errors are not caught here.
			var doc = new XDocument();
			var elemFmk = new XElement("Framework");
			doc.Add(elemFmk);
			elemFmk.Add(new XElement("Selector", new XAttribute("PlugIn", _Instance().m_PlugInIndex.ToString())));
			// The interface is stored as its integer value and cast back when loading.
			elemFmk.Add(new XElement("Remote", new XAttribute("IF", ((int)_Instance().m_ScpiIf).ToString()), new XAttribute("EtherPort", _Instance().m_EtherPort.ToString()), new XAttribute("GpibPort", _Instance().m_GpibPort.ToString())));
			elemFmk.Add(new XElement("FileDialog", new XAttribute("Type", "Menu"), new XAttribute("Path", _Instance().m_MenuFileDialogPath)));
			elemFmk.Add(new XElement("FileDialog", new XAttribute("Type", "Report"), new XAttribute("Path" ,_Instance().m_ReportFileDialogPath )));
			elemFmk.Add(new XElement("FileDialog", new XAttribute("Type", "Mask"), new XAttribute("Path", _Instance().m_MaskFileDialogPath)));
			foreach (V_PLUGIN p in _Instance().m_PlugIns)
			{
				elemFmk.Add(new XElement("CfgFile", new XAttribute("PlugInName", p.m_ScpiName), new XAttribute("FileName", p.m_FileName)));
			}
			doc.Save(ExePath("Framework.cfg"));
		}
		/// <summary>
		/// フレームワーク設定情報の取得 
		/// </summary>
		public static void LoadFrameworkSetting()
		{
			// A missing or unreadable file leaves every current value as it is. Each attribute is
			// parsed in its own try block, so one bad value skips only that setting.
			XDocument doc;
			try
			{
				doc = XDocument.Load(ExePath("Framework.cfg"));
			}
			catch (Exception)
			{
				return;
			}
			// The root must be named Framework; otherwise Element returns null and the Elements()
			// call throws NullReferenceException.
			var elemFmk = doc.Element("Framework");
			foreach (var elemC in elemFmk.Elements())
			{
				if (elemC.Name == "Selector")
				{
					try
					{
						// The saved index is restored as is; StartPlugIn later replaces it with
						// the index actually started.
						_Instance().m_PlugInIndex = int.Parse(elemC.Attribute("PlugIn").Value);
					}
					catch (Exception)
					{
					}
				}
				else if (elemC.Name == "Remote")
				{
					try
					{
						// Any integer is accepted here, even one that matches no ScpiIf member,
						// because enum casts do not check the value.
						_Instance().m_ScpiIf = (ScpiPackBase.ScpiIf)(int.Parse(elemC.Attribute("IF").Value));
					}
					catch (Exception)
					{
					}
					try
					{
						_Instance().m_EtherPort = uint.Parse(elemC.Attribute("EtherPort").Value);
					}
					catch (Exception)
					{
					}
					try
					{
						_Instance().m_GpibPort = uint.Parse(elemC.Attribute("GpibPort").Value);
					}
					catch (Exception)
					{
					}
				}
				else if (elemC.Name == "FileDialog")
				{
					try
					{
						string fileDialogType = elemC.Attribute("Type").Value;
						string fileDialogPath = elemC.Attribute("Path").Value;

						switch (fileDialogType)
						{
							case "Menu":
								_Instance().m_MenuFileDialogPath = fileDialogPath;
								break;

							case "Report":
								_Instance().m_ReportFileDialogPath = fileDialogPath;
								break;

							case "Mask":
								_Instance().m_MaskFileDialogPath = fileDialogPath;
								break;

							default:
								break;
						}
					}
					catch (Exception)
					{
					}
				}
				else if (elemC.Name == "CfgFile")
				{
					try
					{
						string pname = elemC.Attribute("PlugInName").Value;
						// CfgFile entries are matched to plug-ins by SCPI name, so entries for
						// plug-ins whose DLL is gone are ignored.
						var pl = _Instance().m_PlugIns.Find(p => p.m_ScpiName == pname);
						if (pl != null)
						{
							pl.m_FileName = elemC.Attribute("FileName").Value;
						}
					}
					catch
					{
					}
				}
			}
		}

		////////////// Scpi 取得 //////////////
		// Scpi 取得(ユニット登録名で取得します)
		public static ScpiPackBase GetScpiPack(string key)
		{
			// Matches GetKey exactly and throws KeyNotFoundException for an unknown key, whereas
			// the index overload returns null.
			ScpiPackBase scpi =_Instance().m_Scpies.Find(s =>  s.GetKey() == key);
			if (scpi == null)
			{
				throw new KeyNotFoundException("No such a Scpi key in Models.GetScpi(): " + key);
			}
			return scpi;
		}
		
		/// <summary>
		/// scpi總數
		/// </summary>
		/// <returns></returns>
		public static int ScpiSize()
		{
			return _Instance().m_Scpies.Count;
		}
		
		/// <summary>
		/// Indexを指定してscpiを取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static ScpiPackBase GetScpiPack(int index)
		{
			if (index < 0 || index >= ScpiSize())
			{
				return null;
			}
			return _Instance().m_Scpies[index];
		}

		/// <summary>
		/// Scpi を実装クラスから Models の管理下に入れます
		/// </summary>
		/// <param name="scpi"></param>
		public static void AddScpiPack(ScpiPackBase scpi)
		{
			// Appended in call order; GetScpiPack(string) returns the first pack with a given key.
			_Instance().m_Scpies.Add(scpi);	
		}

		/// <summary>
		/// PlugInを開始する
		/// </summary>
		/// <param name="index">PlugInのindex</param>
		public static void StartPlugIn(int index)
		{
			// Closes the main view, checks the index and the license, then loads the DLL and takes
			// the first non-interface type that Activator can build and that implements
			// PlugInInterface. On success it calls CreatePlugIn, records the index and mode, and
			// rewrites Framework.cfg.
			Conts.CloseMainView();
			if (index < 0 || index >= _Instance().m_PlugIns.Count)
			{
				throw new ArgumentOutOfRangeException("StartPlugIn() max index "+ _Instance().m_PlugIns.Count +". the input : "+ index);
			}
			// ライセンスの確認
			//  PCI,USB,JTOL,DAC の各指定でライセンスの有無を確認し条件によりスコープ生成を拒絶する  

			string ScpiOption;
			// Only the SCPI names PCI, USB, JTOL and DAC are accepted; any other name throws
			// before the DLL is touched.
			switch (_Instance().m_PlugIns[index].m_ScpiName)
			{
				case "PCI":
					ScpiOption = "L_PCIE";
					break;
				case "USB":
					ScpiOption = "L_USB";
					break;
				case "JTOL":
					ScpiOption = "L_JTL";
					break;
				case "DAC":
					ScpiOption = "L_DAC";
					break;
				default:
					throw new KeyNotFoundException("StartPlugIn() Non License Name " + _Instance().m_PlugIns[index].m_ScpiName);
			}

			// DAC skips the check because L_DAC is not one of the keys InitLicense registers, so
			// IsLicensed would throw for it. For a license never recorded, IsLicensed first starts
			// a 30-day trial and returns true.
			if (ScpiOption != "L_DAC" && !IsLicensed(ScpiOption))
			{
				throw new NonLicensePlugInException(_Instance().m_PlugIns[index].m_Title);
			}

			PlugInInterface pii = null;
			Assembly assembly = Assembly.LoadFrom(_Instance().m_PlugIns[index].m_DllPath);
			foreach (Type type in assembly.GetTypes())
			{
				if (type.IsInterface)
				{
					continue;
				}
				// A type without a usable parameterless constructor throws MissingMethodException
				// and is skipped. Any other exception aborts the start, and an object that is not
				// a PlugInInterface is discarded while the search goes on.
				try
				{
					pii = Activator.CreateInstance(type) as PlugInInterface;
					if (pii != null )
					{
						break;
					}
				}
				catch ( MissingMethodException )
				{
				}
				catch ( Exception e )
				{
					throw e;
				}
			}
			if (pii == null)
			{
				throw new TypeLoadException("StartPlugIn() CreateInstance is Fail. Non PlugInInterface.");
			}
			// Stored before CreatePlugIn runs, so the instance stays reachable by StopPlugIn even
			// if CreatePlugIn throws.
			_Instance().m_PII = pii;
			_Instance().m_PII.CreatePlugIn();
			SetSelectedPlugIn(index);
			_Instance().m_CurrentScpiMode = GetPlugInScpiName(index);
			SaveFrameworkSetting();
		}

		/// <summary>
		/// 現在のScpiModeの取得
		/// </summary>
		/// <returns></returns>
		public static string GetCurrentScpiMode()
		{
			return _Instance().m_CurrentScpiMode;
		}

		public static void SetStoppingPlugIn(bool stoppingPlugIn)
		{
			_Instance().m_StoppingPlugIn = stoppingPlugIn;
		}

		/// <summary>
		/// PlugIn停止
		/// </summary>
		/// <param name="HideMainView">MainViewを非表示にする</param>
		internal static void StopPlugIn(bool HideMainView = true)
		{
			// Sets m_StoppingPlugIn so that SetAdjustMode(false) below does not resync the models.
			// Remote errors while finishing the plug-in or disconnecting are ignored so the
			// teardown continues. Views, measurements and remotes are then cleared and the mode
			// goes back to NONE.
			_Instance().m_StoppingPlugIn = true;
			try
			{
				if (_Instance().m_PII != null)
				{
					_Instance().m_PII.FinishPlugin();
					_Instance().m_PII = null;
				}
			}
			catch (Remotes.RemoteElementException)
			{
			}
			try
			{
				Models.SetConnectOrDisconnect(false);
			}
			catch (Remotes.RemoteElementException)
			{
			}
			Models.SetAdjustMode(false);
			Conts.ShowSelectorView();
			Conts.Clear(false);
			Meas.Clear();
			Remotes.Clear();
			_Instance().m_CurrentScpiMode = "NONE";
			if (HideMainView)
			{
				Conts.HideMainView();
			}
			_Instance().m_StoppingPlugIn = false;
		}

		public static bool GetStoppingPlugIn()
		{
			return _Instance().m_StoppingPlugIn;
		}

		/// <summary>
		/// Runs only while a plug-in is active and the stored module configuration text is
		/// non-empty, which serves as the sign of a connection. Save and hide failures are logged,
		/// not thrown.
		/// </summary>
		private static void SavePlugInParams()
		{
			if (GetCurrentScpiMode() == "NONE")
			{
				return;
			}
			// connectしていなければ保存しない
			string strMP1800A = Get_ConfMP1800AFromParam();
			if (strMP1800A == string.Empty)
			{
				Log.WriteLine("Framework.Models#SavePluInParams", "Not connected.");
				return;
			}

			string filename = GetSaveFileName();
			Log.WriteLine("Framework.Models#SavePluInParams", "Saving to " + filename);
			File.Delete(ExePath(filename));
			if (!Save(filename) || !SetFileHidden(filename))
			{
				Log.WriteLine("Framework.Models#SavePluInParams", "[ERROR] Failed to save file.");
			}
		}

		/// <summary>
		/// Builds the module configuration text from the connected modules and stores it in
		/// SetSQA's configuration string parameter, from which SavePlugInParams and IsValidFile
		/// read it.
		/// </summary>
		public static void LoadPlugInParams()
		{
			// get plug-in config
			string ccf = Get_ConfMP1800A();
			// set to model
			Param.ParamString p = Models.GetParamString("SetSQA", "ConfMP1800A");
			p.SetText(ccf);
			Log.WriteLine("Framework.Models#LoadPluInParams", "MP1800A Configuration:" + ccf);
		}

		/// <summary>
		/// Resets every model to its defaults in index order, logging each one, then signals Conts
		/// with the INITIALIZE event instead of FILE_LOAD.
		/// </summary>
		public static void InitAllParams()
		{
			//initialze parameters
			for (int msz = 0; msz < Models.Size(); msz++)
			{
				var m = Models.GetModel(msz);
				var mname = m.GetModelName();
				Log.WriteLine("Initialize", msz + ":" + mname);
				m.SetDefaultSettings();
			}
			Conts.AfterLoadSettingFile(ContBase.UPDATE_ALLPARAMS_EVENT.INITIALIZE);
		}

		public static string GetSaveFileName()
		{
			string modeName = GetCurrentScpiMode();
			// Mode PCI gives ___PCISave.xml; with no plug-in running the name is ___NONESave.xml.
			return "___" + modeName + "Save.xml";
		}

		private static bool SetFileHidden(string name)
		{
			bool success = true;
			try
			{
				// Set the file hidden.
				FileAttributes attributes = File.GetAttributes(name);
				// Hidden is added to the file's existing attributes; any failure, such as a
				// missing file, returns false.
				File.SetAttributes(name, attributes | FileAttributes.Hidden);
			}
			catch (Exception)
			{
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Joins the configuration texts of the JITTER, PPG and ED modules with newlines. The
		/// jitter text always comes first, even when empty, and an empty PPG or ED text adds no
		/// line. For example, jitter J, PPG empty and ED E-1 give J, a newline, then E-1.
		/// </summary>
		private static string Get_ConfMP1800A()
		{
			var sb = new StringBuilder();

			var jitterConfig = Get_ConfMP1800AElement(Param.ParamBase.ModType.JITTER);
			sb.Append(jitterConfig);

			var ppgConfig = Get_ConfMP1800AElement(Param.ParamBase.ModType.PPG);
			if (ppgConfig != string.Empty)
			{
				sb.Append(Environment.NewLine + ppgConfig);
			}

			var edConfig = Get_ConfMP1800AElement(Param.ParamBase.ModType.ED);
			if (edConfig != string.Empty)
			{
				sb.Append(Environment.NewLine + edConfig);
			}

			return sb.ToString();
		}

		public static string Get_ConfMP1800AFromParam()
		{
			// GetParamString throws if the SetSQA model or this parameter is missing.
			Param.ParamString p = Models.GetParamString("SetSQA", "ConfMP1800A");
			return p.ToString();
		}

		/// <summary>
		/// Gives the module name alone, or the name, a hyphen and the comma-joined option numbers.
		/// A type with no module gives an empty string. For example, module M with options {1, 3}
		/// gives M-1,3.
		/// </summary>
		private static string Get_ConfMP1800AElement(Param.ParamBase.ModType modType)
		{
			var conf = string.Empty;
			var modElem = ModuleManager.GetModuleElement(modType);
			if (modElem != null)
			{
				var moduleName = modElem.ModuleName;
				var options = modElem.OptionNumbers;
				var optionString = UshortArrayToString(options);
				if (optionString == string.Empty)
				{
					conf = moduleName;
				}
				else
				{
					conf = moduleName + "-" + optionString;
				}
			}
			return conf;
		}

		/// <summary>
		/// Comma-joins the numbers with no spaces; an empty array gives an empty string.
		/// </summary>
		private static string UshortArrayToString(ushort[] array)
		{
			var str = string.Empty;
			foreach (var item in array)
			{
				if (str == string.Empty)
				{
					str = item.ToString();
				}
				else
				{
					str = str + "," + item.ToString();
				}
			}
			return str;
		}

		/// <summary>
		/// Accepts a file only if its stored configuration text equals the current one exactly and
		/// the plug-in it came from, judged by its marker model, equals the running mode. An
		/// unreadable file yields an empty configuration, which matches only when the current text
		/// is empty as well.
		/// </summary>
		public static bool IsValidFile(string fileName)
		{
			// ConfMP1800Aフィールドで、新規保存データ(非表示)と、ロードされるデータ(可視がデフォルト)とを比較する
			string config = Models.Get_ConfMP1800AFromParam();
			String configFromFile = Models.GetConfigFromFile(fileName);
			if (config != configFromFile)
			{
				return false;
			}
			string modeName = GetCurrentScpiMode();
			string fileModeName = GetPlugInNameFromFile(fileName);
			return (modeName == fileModeName);
		}

		/// <summary>
		/// Setup_***.xmlファイルを読み込んで、ConfMP1800Aフィールドの中身を返す。失敗した場合はstring.Empty。
		/// </summary>
		public static string GetConfigFromFile(string fileName)
		{
			// Reads the Value child of SetSQA's configuration parameter from the file; any failure
			// gives an empty string.
			string config = Models.GetParamStringFromFile(fileName, "SetSQA", "ConfMP1800A", "Value");
			return config;
		}

		/// <summary>
		/// Marker models are checked in a fixed order and the first found wins, so a file holding
		/// both SeqPCIe and SetSQA counts as PCI. Each check loads the file again.
		/// </summary>
		private static string GetPlugInNameFromFile(string fileName)
		{
			// PCI プロジェクトなら、SeqPCIe という Plug-in 識別モデルが含まれる
			if (Models.IsModelIncluded(fileName, "SeqPCIe"))
			{
				return "PCI";
			}
			// USB プロジェクトなら、SeqUSB という Plug-in 識別モデルが含まれる
			if (Models.IsModelIncluded(fileName, "SeqUSB"))
			{
				return "USB";
			}
			// DAC プロジェクトなら、DAC という Plug-in 識別モデルが含まれる
			if (Models.IsModelIncluded(fileName, "DAC"))
			{
				return "DAC";
			}
			// JTOL プロジェクトなら、SetSQA という Plug-in 識別モデルが含まれる
			if (Models.IsModelIncluded(fileName, "SetSQA"))
			{
				return "JTOL";
			}
			Log.WriteLine("Framework.Models#GetPlugInNameFromFile", "Invalid XML file: " + fileName);
			return string.Empty;
		}
		/// <summary>
		/// 保有しているプラグインの数
		/// </summary>
		/// <returns></returns>
		public static int GetPlugInCount()
		{
			return _Instance().m_PlugIns.Count;
		}

		/// <summary>
		/// PlugInキーを指定して取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string GetPlugInKey(int index)
		{
			// This and the other per-index plug-in getters return null for an index outside the
			// plug-in list.
			if (index < 0 || index >= GetPlugInCount())
			{
				return null;
			}
			return _Instance().m_PlugIns[index].m_Key;
		}

		/// <summary>
		/// プラグインパスを指定して取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string GetPlugInDllPath(int index)
		{
			if (index < 0 || index >= GetPlugInCount())
			{
				return null;
			}
			return _Instance().m_PlugIns[index].m_DllPath;
		}

		/// <summary>
		/// PlugInScpi名を指定して取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string GetPlugInScpiName(int index)
		{
			if (index < 0 || index >= GetPlugInCount())
			{
				return null;
			}
			return _Instance().m_PlugIns[index].m_ScpiName;
		}

		/// <summary>
		/// PlugIn名を指定して取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string GetPlugInTitle(int index)
		{
			if (index < 0 || index >= GetPlugInCount())
			{
				return null;
			}
			return _Instance().m_PlugIns[index].m_Title;
		}

		/// <summary>
		/// index番目のPlugInを選択する
		/// </summary>
		/// <param name="index"></param>
		public static void SetSelectedPlugIn(int index)
		{
			// No range check; StartPlugIn calls this only after it has validated the index.
			_Instance().m_PlugInIndex = index;
		}

		/// <summary>
		/// 選択されたPlugIn番号を取得する
		/// </summary>
		/// <returns></returns>
		public static int GetSelectedPlugIn()
		{
			return _Instance().m_PlugInIndex;
		}

		/// <summary>
		/// PlugInのバージョンを指定して取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string GetPlugInVersion(int index)
		{
			if (index < 0 || index >= GetPlugInCount())
			{
				return null;
			}
			return _Instance().m_PlugIns[index].m_Version;
		}
		/// <summary>
		/// PlugIn停止要求を出す
		/// </summary>
		public static void RequestStopPlugIn()
		{
			// Forwards to Conts. The sync methods call this on a RemoteElementException instead of
			// throwing.
			Conts.RequestStopPlugIn();
		}

		/// <summary>
		/// ライセンスリストの初期化
		/// </summary>
		public static void InitLicense()
		{
			// Bit <=> ライセンス 割り当て設定
			_Instance().m_Licenses.Clear();
			// Slots 0, 1 and 2 all sit in byte 0 of the license block, at bits 0-1, 2-3 and 4-5.
			// Changing a slot number would make stored data be read as another license's state.
			_AssignLicenseBitToKey("L_JTL","Jitter Tolerance Test",0);
			_AssignLicenseBitToKey("L_PCIE", "PCIe Link Sequence", 1 );
			_AssignLicenseBitToKey("L_USB", "USB Link Sequence", 2 );
		}

		/// <summary>
		/// ライセンスの数
		/// </summary>
		/// <returns></returns>
		public static int LicenseCount()
		{
			return _Instance().m_Licenses.Count;
		}

		/// <summary>
		/// ライセンス情報の取得
		/// </summary>
		/// <param name="index"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		public static string GetLicenseInfo(int index, out string description)
		{
			// No range check; index must be below LicenseCount.
			description=_Instance().m_Licenses[index].m_Description;
			return _Instance().m_Licenses[index].m_Key;
		}
		/// <summary>
		/// ライセンスの種別を取得
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static string GetLicenseType(string key)
		{
			// Reads the two-bit type for the key's slot and turns it into display text. A trial
			// whose detail value has a non-empty company is reported as Time-Limited; otherwise it
			// is Trial. Unlike IsLicensed, this changes no license state, except that an unusable
			// block is rewritten as all zero by _read_license_bit.
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.IsLicensed(): " + key);
			}
			int bitno = lic.m_BitNo;

			byte[] licenseBuffer;
			LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
			string retStr;
			switch (meta)
			{
				case LICENSE_TYPE.L_NONE:
					retStr = "Non-Licensed";
					break;
				case LICENSE_TYPE.L_TRIAL:
					string comp;
					DateTime date;
					bool actived;
					if (!_read_sublicense(bitno, out comp, out date, out actived))
					{
						retStr = "Trial";
					}
					else
					{
						if (comp == null)
						{
							comp = "";
						}
						if (comp == "")
						{
							retStr = "Trial";
						}
						else
						{
							retStr = "Time-Limited";
						}
					}
					break;
				case LICENSE_TYPE.L_VOLUME:
					retStr = "Volume";
					break;
				default:
					retStr = "Normal";
					break;
			}
			return retStr;
		}

		/// <summary>
		/// CPUのIDをCRC値として返す
		/// </summary>
		/// <param name="sguid"></param>
		/// <param name="cpucrc"></param>
		/// <returns></returns>
		public static bool DecodeCpuId(string sguid, out ushort cpucrc)
		{
			try
			{
				// Reverses GetCpuId. The Base64 text is decoded, unscrambled and header-checked by
				// _decode_data, and the result must parse as a GUID, whose CRC is returned. Any
				// failure, including invalid Base64, gives false and 0.
				byte[] code = Convert.FromBase64String(sguid);
				if (code == null)
				{
					cpucrc = 0;
					return false;
				}
				byte[] final = _decode_data(code);
				if (final == null)
				{
					cpucrc = 0;
					return false;
				}
				string s = Encoding.ASCII.GetString(final);
				Guid guid;
				if (!Guid.TryParse(s, out guid))
				{
					cpucrc = 0;
					return false;
				}
				// The CRC of the decoded GUID's upper-case text, the same value GetCpuCRC returns
				// on the machine that produced the ID.
				cpucrc = _to_cpucrc(ref guid);
			}
			catch (Exception)
			{
				cpucrc = 0;
				return false;
			}
			return true;
		}

		/// <summary>
		/// ライセンスごとの説明・種別・状態の一覧を取得
		/// </summary>
		/// <returns></returns>
		public static List<List<string>> GetLicenseList()
		{
			// Builds one row per registered license: description, type text and state text.
			// IsLicensed runs for each row before the type is read, and it can start a 30-day
			// trial or mark an expired trial inactive, so the rows already show those updates.
			var list = new List<List<string>>();
			foreach (var license in _Instance().m_Licenses)
			{
				var li = new List<string>();
				li.Add(license.m_Description);

				
				int bitno = license.m_BitNo;
				bool isLicensed = IsLicensed(license.m_Key);
				byte[] licenseBuffer;
				LICENSE_TYPE meta=_get_license_type(bitno, out licenseBuffer);
				switch (meta)
				{
					case LICENSE_TYPE.L_TRIAL:
						{
							string comp;
							DateTime date;
							bool actived;
							bool readResult = _read_sublicense(bitno, out comp, out date, out actived);
							if (!readResult)
							{
								li.Add("Trial License");
								li.Add("Inactive");
							}
							else
							{
								// An empty company marks a plain trial; any other company, such as
								// TimeLimited, marks a time-limited one.
								if (comp == "")
								{
									li.Add("Trial License");
								}
								else
								{
									li.Add("Time Limited License");
								}
								if (isLicensed)
								{
									// ToShortDateString uses the current culture's short date
									// format.
									li.Add("Active(" + date.ToShortDateString() + ")");
								}
								else
								{
									li.Add("Inactive");
								}
							}
						}
						break;
					case LICENSE_TYPE.L_VOLUME:
						{
							li.Add("Volume License");
							string comp;
							DateTime date;
							bool actived;
							bool readResult = _read_sublicense(bitno, out comp, out date, out actived);
							// A volume license without a readable detail value is still shown as
							// Active when IsLicensed agrees, just without a company.
							if (!readResult)
							{
								if (isLicensed)
								{
									li.Add("Active");
								}
								else
								{
									li.Add("Inactive");
								}
							}
							else
							{
								if (isLicensed)
								{
									li.Add("Active(" + comp+")");
								}
								else
								{
									li.Add("Inactive");
								}
							}
						}						
						break;
					case LICENSE_TYPE.L_NORMAL:
						// Normal licenses are always shown as active, matching IsLicensed, which
						// returns true for them.
						li.Add("Normal License");
						li.Add("Active");
						break;
					default:
						li.Add("Non-Licensed");
						li.Add("Inactive");
						break;
				}
				list.Add(li);
			}
			return list;
		}

		/// <summary>
		/// 存在するライセンスで、移譲ライセンスとなるものがあるか
		/// </summary>
		/// <returns></returns>
		public static bool AreThereTransferableLicenses()
		{
			// Returns true as soon as any license is volume or normal, or is an active trial with
			// a non-empty company; plain trials and unlicensed slots never count. It has the same
			// IsLicensed side effects as GetLicenseList.
			foreach (var license in _Instance().m_Licenses)
			{
				int bitno = license.m_BitNo;
				bool isLicensed = IsLicensed(license.m_Key);
				byte[] licenseBuffer;
				LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
				switch (meta)
				{
					case LICENSE_TYPE.L_TRIAL:
						{
							string comp;
							DateTime date;
							bool actived;
							bool readResult = _read_sublicense(bitno, out comp, out date, out actived);
							if (readResult && comp != "")
							{
								if (isLicensed)
								{
									return true;
								}
							}
						}
						break;
					case LICENSE_TYPE.L_VOLUME:
					case LICENSE_TYPE.L_NORMAL:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ライセンス登録ファイルを指定cpucrcから生成し、移譲したライセンスを無効化する
		/// </summary>
		/// <param name="fname"></param>
		/// <param name="cpucrc"></param>
		/// <returns></returns>
		public static bool TransferLicenseInstaller(string fname, ushort cpucrc)
		{
			// Writes an installer for the target machine's CPU CRC holding every transferable
			// license. Each transferred license on this machine then becomes a trial that expired
			// yesterday. If the file cannot be written, no local license changes.
			var installer = new LicenseInstaller();
			var activedKeys = new List<int>();
			foreach (var license in _Instance().m_Licenses)
			{
				int bitno = license.m_BitNo;
				bool isLicensed = IsLicensed(license.m_Key);
				byte[] licenseBuffer;
				LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
				switch (meta)
				{
					case LICENSE_TYPE.L_TRIAL:
						{
							string comp;
							DateTime date;
							bool actived;
							bool readResult = _read_sublicense(bitno, out comp, out date, out actived);
							if (readResult && comp != "")
							{
								if (isLicensed)
								{
									installer.AddTimeLimitedLicense(license.m_Key, cpucrc, date);
									activedKeys.Add(bitno);
								}
							}
						}
						break;
					case LICENSE_TYPE.L_VOLUME:
						{
							string comp;
							DateTime date;
							bool actived;
							bool readResult = _read_sublicense(bitno, out comp, out date, out actived);
							if (!readResult)
							{
								// A volume license whose detail value cannot be read is passed on
								// with the company text ---.
								installer.AddVolumeLicense(license.m_Key, "---");
								activedKeys.Add(bitno);
							}
							else
							{
								installer.AddVolumeLicense(license.m_Key, comp);
								activedKeys.Add(bitno);
							}
						}
						break;
					case LICENSE_TYPE.L_NORMAL:
						installer.AddNormalLicense(license.m_Key, cpucrc);
						activedKeys.Add(bitno);
						break;
				}
			}
			if ( !installer.WriteLicenseInstaller(fname))
			{
				return false;
			}
			// 移譲したライセンスは期限切れのトライアルとして残す
			Guid newId = Guid.NewGuid();
			DateTime yesterday = DateTime.Now.AddDays(-1);
			// Midnight of yesterday. With actived also written as false, IsLicensed rejects the
			// slot at once, and ActivateTrialLicense later accepts only a trial dated after this.
			DateTime expired = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day);
			foreach (int bitno in activedKeys)
			{
				byte[] licenseBuffer;
				_get_license_type(bitno, out licenseBuffer);
				// A fresh GUID replaces this machine's ID and is stored after the block by
				// _write_license_bit, so installers made for the old CPU CRC no longer match. It
				// is set again after every _get_license_type because each read reloads m_CpuId
				// from the registry.
				_Instance().m_CpuId = newId;
				_remove_sublicense(bitno);
				// The block read just above is written back with this slot set to L_TRIAL, in one
				// registry write.
				_set_license_type(bitno, LICENSE_TYPE.L_TRIAL, licenseBuffer);
				_write_sublicense(bitno, "", expired, false);
			}
			return true;
		}

		/// <summary>
		/// License Installerの読込
		/// </summary>
		/// <param name="fname"></param>
		/// <param name="sxml"></param>
		/// <returns></returns>
		public static string ReadLicenseInstallerAsXml(string fname,out string sxml)
		{
			string msg = "";
			// Returns an empty message and the XML text on success, or an error message and a null
			// sxml when the data fails the header check. A missing file throws from the FileStream
			// constructor instead of producing a message.
			var fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
			if (fs == null)
			{
				msg += "File reading is Failed\n";
				sxml = null;
				return msg;
			}
			byte[] code = new byte[fs.Length];
			fs.Read(code, 0, code.Length);
			fs.Close();
			byte[] final = _decode_data(code);
			if (final == null)
			{
				msg += "This License data is broken.\n";
				sxml = null;
				return msg;
			}
			sxml = Encoding.ASCII.GetString(final);
			return msg;
		}
		/// <summary>
		/// ライセンスインストーラーの読み込み処理
		/// </summary>
		/// <param name="fname"></param>
		/// <returns></returns>
		public static string ReadLicenseInstaller(string fname)
		{
			// Applies each License element in file order and appends one line of the form
			// description: result. An unknown key, a missing attribute or any exception skips only
			// that element. An empty final message is replaced with a fixed notice.
			string msg;
			string sxml;
			msg = ReadLicenseInstallerAsXml(fname, out sxml);
			if (msg != "")
			{
				return msg;
			}
			XDocument doc;
			try
			{
				doc = XDocument.Parse(sxml);
			}
			catch (Exception)
			{
				msg += "This License data is broken.\n";
				return msg;
			}
			if (doc == null)
			{
				msg += "This License data is broken.\n";
				return msg;
			}
			// Looks for the same encoded root name that WriteLicenseInstaller writes.
			var elemRoot = doc.Element(XmlConvert.EncodeLocalName(LICENSE_PRODUCT));
			foreach (var elemC in elemRoot.Elements())
			{
				if (elemC.Name == "License")
				{
					string key;
					try
					{
						string type = elemC.Attribute("TYPE").Value;
						key = elemC.Attribute("KEY").Value;
						V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
						if (lic == null)
						{
							continue;
						}
						string dspname = lic.m_Description;
						if (type == "NONE")
						{
							var result = InactivateLicense(key);
							msg += dspname + ": " + result + "\n";
						}
						else if (type == "NORMAL")
						{
							var cpcrc = elemC.Attribute("CPUCRC").Value;
							// CPUCRC is hex, so 1A2B gives 6699. It must equal the CRC of this
							// machine's stored ID, which is why a normal license works only on the
							// machine whose ID it was made for.
							int icpucrc = Convert.ToInt32(cpcrc, 16);
							if (icpucrc != _to_cpucrc(ref _Instance().m_CpuId))
							{
								msg += dspname + ": This license is not activated on this PC.\n";
								continue;
							}
							var result = ActivateNormalLicense(key);
							msg += dspname + ": " + result + "\n";
						}
						else if (type == "VOLUME")
						{
							var company = elemC.Attribute("COMPANY").Value;
							if (company == null)
							{
								company = "NONE";
							}
							var result = ActivateVolumeLicense(key, company);
							msg += dspname + ": " + result + "\n";
						}
						else if (type == "TRIAL")
						{
							var company = elemC.Attribute("COMPANY").Value;
							if (company == null)
							{
								company = "";
							}
							// Only trials with a company, such as time-limited ones, are tied to a
							// machine; plain trials skip the CPU check.
							if (company != null && company != "")
							{
								var cpcrc = elemC.Attribute("CPUCRC").Value;
								int icpucrc = Convert.ToInt32(cpcrc, 16);
								if (icpucrc != _to_cpucrc(ref _Instance().m_CpuId))
								{
									msg += dspname+": This license is not activated on this PC.\n";
									continue;
								}
							}
							var sDate = elemC.Attribute("DATE").Value;
							if (sDate == null)
							{
								continue;
							}
							DateTime date;
							long ticks;
							// DATE must be a decimal long; it becomes the ticks of the expiry
							// date.
							if (!Int64.TryParse(sDate, out ticks))
							{
								msg += dspname + ": This license is not activated.\n";
								continue;
							}
							date = new DateTime(ticks);
							var result = ActivateTrialLicense(key, company, date);
							msg += dspname + ": " + result + "\n";
						}
					}
					catch (Exception)
					{
					}
				}
			}
			if (msg.Length == 0)
			{
				msg += "No license is activated...\n";
			}
			return msg;
		}

		/// <summary>
		/// ノーマルライセンスの有効化
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static string ActivateNormalLicense(string key)
		{
			// Volume and normal slots are left untouched. Any other slot loses its detail value
			// and becomes normal, and normal licenses keep no detail value.
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key==key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.ActivateNormalLicense(): " + key);
			}
			int bitno = lic.m_BitNo;
			byte[] licenseBuffer;
			LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
			switch (meta)
			{
				case LICENSE_TYPE.L_VOLUME:
				case LICENSE_TYPE.L_NORMAL:
					return "License already activated.";
				default:
					_remove_sublicense(bitno);
					if (!_set_license_type(bitno, LICENSE_TYPE.L_NORMAL, licenseBuffer))
					{
						return "License activation failed.\nPlease Contact Rendalor support.";
					}
					return "License activated.";
			}
		}

		/// <summary>
		/// ボリュームライセンスの有効化
		/// </summary>
		/// <param name="key"></param>
		/// <param name="company"></param>
		/// <returns></returns>
		public static string ActivateVolumeLicense(string key, string company)
		{
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.ActivateVolumeLicense(): " + key);
			}
			int bitno = lic.m_BitNo;
			byte[] licenseBuffer;
			LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
			switch (meta)
			{
				case LICENSE_TYPE.L_VOLUME:
				case LICENSE_TYPE.L_NORMAL:
					return "License already activated.";
				default:
					_remove_sublicense(bitno);
					if (!_set_license_type(bitno, LICENSE_TYPE.L_VOLUME, licenseBuffer))
					{
						return "License activation failed.\nPlease Contact Rendalor support.";
					}
					// The detail value holds the company, a zero date and actived true;
					// _write_sublicense cuts the company to 15 ASCII bytes.
					_write_sublicense(bitno, company, new DateTime(0), true);
					return "License activated.";
			}
		}

		/// <summary>
		/// トライアル(期限付き)ライセンスの有効化
		/// </summary>
		/// <param name="key"></param>
		/// <param name="company"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		public static string ActivateTrialLicense(string key, string company, DateTime date)
		{
			// Never downgrades a volume or normal license. For an existing trial, a date not later
			// than the stored one is refused: an active trial reports already activated, an
			// inactive one reports unavailable. A trial with an unreadable detail value, like an
			// unlicensed slot, is simply overwritten.
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.ActivateTrialLicense(): " + key);
			}
			int bitno = lic.m_BitNo;
			byte[] licenseBuffer;
			LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
			string comp;
			DateTime prevDate;
			bool actived;
			switch (meta)
			{
				case LICENSE_TYPE.L_VOLUME:
				case LICENSE_TYPE.L_NORMAL:
					return "License already activated.";

				case LICENSE_TYPE.L_TRIAL:
					if (_read_sublicense(bitno, out comp, out prevDate, out actived))
					{
						if (date <= prevDate)
						{
							if (actived)
							{
								return "License already activated.";
							}
							else
							{
								return "This license is unavailable.\nPlease get new Trial license or purchase license.";
							}
						}
					}
					break;
			}
			_remove_sublicense(bitno);
			if (!_set_license_type(bitno, LICENSE_TYPE.L_TRIAL, licenseBuffer))
			{
				return "License activation failed.\nPlease Contact Rendalor support.";
			}
			if (company == null)
			{
				company = "";
			}
			// A null company is stored as empty text, which makes this a plain trial.
			_write_sublicense(bitno, company, date, true);
			return "License activated.";
		}

		/// <summary>
		/// ライセンスの無効化
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static string InactivateLicense(string key)
		{
			// Puts the slot back to L_NONE and removes its detail value. The next IsLicensed call
			// for this key then starts a new 30-day trial.
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.InactivateLicense(): " + key);
			}
			int bitno = lic.m_BitNo;
			_remove_sublicense(bitno);
			_set_license_type(bitno, LICENSE_TYPE.L_NONE);
			return "License is Inactivated.";
		}

		/// <summary>
		/// ライセンスの有効性取得
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static bool IsLicensed(string key)
		{
			// Has side effects. An unlicensed slot is turned into a trial ending 30 days from
			// today, date part only, and reported as licensed. An active trial past its date is
			// marked inactive in the registry. Volume and normal licenses always count as
			// licensed.
			V_LICENSE_BIT lic = _Instance().m_Licenses.Find(l => l.m_Key == key);
			if (lic == null)
			{
				throw new KeyNotFoundException("No such a License key in Models.IsLicensed(): " + key);
			}
			int bitno = lic.m_BitNo;

			byte[] licenseBuffer;
			LICENSE_TYPE meta = _get_license_type(bitno, out licenseBuffer);
			DateTime date;
			string comp;
			DateTime filedate;
			bool actived;
			DateTime now;
			switch (meta)
			{
				case LICENSE_TYPE.L_NONE:
					date = DateTime.Now.AddDays(30);
					ActivateTrialLicense(key, "", new DateTime(date.Year, date.Month, date.Day));
					return true;
				case LICENSE_TYPE.L_TRIAL:
					if (!_read_sublicense(bitno, out comp, out filedate, out actived))
					{
						return false;
					}
					if (!actived)
					{
						return false;
					}
					now = DateTime.Now;
					// A trial stays valid through the whole day of its date: a date of day D at
					// 00:00 expires at day D+1 at 00:00.
					if (now >= filedate.AddDays(1))
					{
						actived = false;
						_write_sublicense(bitno, comp, filedate, actived);
					}
					return actived;
				default:
					return true;
			}
		}

		/// <summary>
		/// CPUのID取得 
		/// </summary>
		/// <returns></returns>
		public static string GetCpuId()
		{
			// The seed has the machine number's low 15 bits in its upper half and the full 16 bits
			// in its lower half, so number 0x8001 gives 0x00018001. DecodeCpuId reads the seed
			// back out of the data, so it does not need to know it.
			byte[] guid = _to_binary(ref _Instance().m_CpuId);
			int seed = ((0x7fff & _cpu_no()) << 16) | (_cpu_no());
			byte[] encript = _encode_data(guid, seed);
			if (encript == null)
			{
				return null;
			}
			return Convert.ToBase64String(encript);
		}

		/// <summary>
		/// CPUのCRC値を取得 
		/// </summary>
		/// <returns></returns>
		public static ushort GetCpuCRC()
		{
			return _to_cpucrc(ref _Instance().m_CpuId);
		}

		// ライセンスbitに、キーと説明とビット番号の設定
		private static void _AssignLicenseBitToKey(string key, string description, int bitno)
		{
			// Slots run from 0 to 1023 because 256 bytes hold four two-bit fields each. Duplicate
			// slots or keys throw.
			if (bitno >= 1024)
			{
				throw new ArgumentOutOfRangeException("bitno should be set under 1024 but... : " + bitno);
			}
			if (_Instance().m_Licenses.Find(l => l.m_BitNo == bitno) != null)
			{
				throw new ArgumentException("This License Bit is already assigned:" + bitno);
			}
			if (_Instance().m_Licenses.Find(l => l.m_Key == key) != null)
			{
				throw new ArgumentException("This License Key is already assigned:" + key);
			}
			_Instance().m_Licenses.Add(new V_LICENSE_BIT(key, description, bitno));
		}

		// 該当ビットのライセンスの獲得
		private static LICENSE_TYPE _get_license_type(int bitno, out byte[] lic)
		{
			// Slot n is in byte n/4 at bit shift 2*(n%4). For example, slot 6 is byte 1, shift 4,
			// mask 0x30, and a byte of 0x20 there yields 2, which is L_VOLUME. The whole block is
			// returned too, so a caller can change one field and write it back.
			lic = _read_license_bit();
			int byteidx = bitno >> 2;
			int bitshift = (bitno & 3) << 1;
			int mask = 3 << bitshift;
			return (LICENSE_TYPE)((lic[byteidx] & mask) >> bitshift);
		}

		// 該当ビットにライセンス設定
		private static bool _set_license_type(int bitno, LICENSE_TYPE type, byte[] lic = null)
		{
			// Without a buffer the block is read fresh. The slot's bits are cleared with ~mask,
			// the new type is ORed in, and the whole block is rewritten.
			if (lic == null)
			{
				lic = _read_license_bit();
			}
			int byteidx = bitno >> 2;
			int bitshift = (bitno & 3) << 1;
			int mask = 3 << bitshift;
			var typeval = (int)type;
			lic[byteidx] = (byte)((lic[byteidx] & ~mask) | (typeval << bitshift));
			return _write_license_bit(lic);
		}

		// ライセンスグループ記録
		// bitlic:256byte[] [0000 0011 0000 0001]
		private static bool _write_license_bit(byte[] lic)
		{
			// The value name is m_ followed by the machine number in four hex digits. The 36 ASCII
			// characters of the current GUID are written after the 256 block bytes.
			var subkey = "m_" + (_cpu_no().ToString("X4"));
			byte[] gid = _to_binary(ref _Instance().m_CpuId);
			if (lic.Length != 256)
			{
				throw new ArgumentOutOfRangeException("Only 256byte array is allowed : " + lic.Length);
			}
			byte[] payload = new byte[256 + gid.Length];
			Array.Copy(lic, payload, 256);
			Array.Copy(gid, 0, payload, 256, gid.Length);
			return _write_registry(subkey, payload);
		}

		// 該当ビットのライセンスの獲得
		// lic : ライセンスのビット情報を格納（256byte[]）
		private static byte[] _read_license_bit()
		{
			var subkey = "m_" + (_cpu_no().ToString("X4"));
			byte[] payload;
			byte[] tid = _read_registry(subkey);
			// Only a 292-byte payload, 256 block bytes plus a 36-character GUID that parses, is
			// accepted, and that GUID becomes the current machine ID. Anything else, including a
			// missing value or a failed header check, is replaced by an all-zero block written
			// back with the current ID, which sets every license to L_NONE.
			if (tid != null && tid.Length == (256 + 36))
			{
				payload = new byte[256];
				byte[] bytesGuid = new byte[36];
				Array.Copy(tid, payload, 256);
				Array.Copy(tid, 256, bytesGuid, 0, 36);
				try
				{
					var sGuid = Encoding.ASCII.GetString(bytesGuid);
					Guid guid;
					if (Guid.TryParse(sGuid, out guid))
					{
						_Instance().m_CpuId = guid;
						return payload;
					}
				}
				catch (Exception)
				{
				}
			}
			payload = new byte[256];
			for (int i = 0; i < payload.Length; i++)
			{
				payload[i] = 0;
			}
			_write_license_bit(payload);
			return payload;
		}

		// CPU IDのCRC取得
		private static ushort _to_cpucrc(ref Guid cpuid)
		{
			byte[] buff = _to_binary(ref cpuid);
			return _Instance().m_Crc.GetCRC(buff);
		}

		// CPU IDのバイナリへの変換
		private static byte[] _to_binary(ref Guid cpuid)
		{
			// The default 36-character GUID text in upper case, as ASCII; the CPU CRC and GetCpuId
			// both use exactly this text.
			string s = cpuid.ToString().ToUpper();
			return Encoding.ASCII.GetBytes(s);
		}

		// ライセンスを記録
		// key : ライセンスのサブキー名称
		// cpuidx (0000-7FFF)
		// expires one day sometime 00:00:00
		private static bool _write_sublicense(int bitno, string company, DateTime date, bool actived)
		{
			// The value name is n, the slot in four hex digits, an underscore and the machine
			// number, so slot 1 on machine 0x1234 gives n0001_1234. The 25-byte payload is the
			// company in 16 zero-padded ASCII bytes with at most 15 used, then the date's ToBinary
			// value in 8 bytes, then an active flag byte.
			var subkey = "n" + (bitno.ToString("X4")) + "_" + _cpu_no().ToString("X4");

			int ofs = 0;
			if (company.Length > 15)
			{
				company = company.Substring(0, 15);
			}
			byte[] comp = Encoding.ASCII.GetBytes(company);
			byte[] pdate = BitConverter.GetBytes(date.ToBinary());
			byte[] payload = new byte[16 + 8 + 1];
			for (var i = 0; i < payload.Length; i++)
			{
				payload[i] = 0;
			}
			Array.Copy(comp, payload, comp.Length);
			ofs += 16;
			Array.Copy(pdate, 0, payload, ofs, pdate.Length);
			ofs += 8;
			payload[ofs] = (byte)(actived ? 1 : 0);
			ofs += 1;
			return _write_registry(subkey, payload);
		}

		// サブライセンスの取得
		private static bool _read_sublicense(int bitno, out string company, out DateTime date, out bool actived)
		{
			int ofs = 0;
			var subkey = "n" + (bitno.ToString("X4")) + "_" + _cpu_no().ToString("X4");
			var tag = _read_registry(subkey);
			if (tag == null)
			{
				company = null;
				date = new DateTime(0);
				actived = false;
				return false;
			}
			else if (tag.Length != 16 + 8 + 1)
			{
				company = null;
				date = new DateTime(0);
				actived = false;
				return false;
			}
			// Padding zeros are trimmed, so a short company is read back as it was written.
			company = Encoding.ASCII.GetString(tag, ofs, 16);
			company = company.Trim('\0');
			ofs += 16;
			var lday = BitConverter.ToInt64(tag, ofs);
			date = new DateTime(lday);
			ofs += 8;
			actived = tag[ofs] == 0 ? false : true;
			ofs += 1;
			return true;
		}

		// サブライセンスの取り消し
		private static void _remove_sublicense(int bitno)
		{
			var subkey = "n" + (bitno.ToString("X4")) + "_" + _cpu_no().ToString("X4");
			_remove_registry(subkey);
		}

		// 暗号化したデータを書込み 
		private static bool _write_registry(string regname, byte[] payload, int seed = -1)
		{
			// A seed of -1 means _encode_data draws a fresh one from _seed. CreateSubKey opens or
			// creates the fixed key under LocalMachine, and the value is stored as binary.
			var code = _encode_data(payload, seed);
			if (code == null)
			{
				return false;
			}
			var pk = Registry.LocalMachine.CreateSubKey(_regpath());
			pk.SetValue(regname, code);
			pk.Close();
			return true;
		}
		// 暗号化データを復号して読み込み
		private static byte[] _read_registry(string regname)
		{
			// A missing key or value gives null. Otherwise the bytes are unscrambled and
			// header-checked, so altered or foreign data gives null as well.
			var pk = Registry.LocalMachine.OpenSubKey(_regpath(), false);
			if (pk == null)
			{
				return null;
			}
			var code = (byte[])pk.GetValue(regname);
			if (code == null)
			{
				return null;
			}
			pk.Close();
			return _decode_data(code);
		}
		// レジストリ値の削除
		private static void _remove_registry(string regname)
		{
			var pk = Registry.LocalMachine.OpenSubKey(_regpath(), true);
			if (pk == null)
			{
				return;
			}
			// Passing false makes deleting an absent value a no-op instead of an error.
			pk.DeleteValue(regname, false);
			pk.Close();
		}
		// レジストリパス
		private static string _regpath()
		{
			return @"SOFTWARE\Rendalor\PAM4 Phase Adjustment Software for G0374A";
		}
		// データへのヘッダ(CRC+識別文字列)付加と暗号化
		private static byte[] _encode_data(byte[] payload, int seed = -1)
		{
			// The header is the payload's CRC-16 as four hex digits followed by the product
			// string. Byte i of the header is raised by i, wrapping at 256, then the header is
			// placed in front of the payload and the whole buffer is scrambled. A CRC of 0x00AB
			// starts the header with the codes of 0, 0, A and B plus 0, 1, 2 and 3.
			ushort crc = _Instance().m_Crc.GetCRC(payload);
			byte[] header = Encoding.ASCII.GetBytes(crc.ToString("X4") + LICENSE_PRODUCT);
			for (int i = 0; i < header.Length; i++)
			{
				header[i] += (byte)i;
			}
			var buff = new byte[header.Length + payload.Length];
			Array.Copy(header, buff, header.Length);
			Array.Copy(payload, 0, buff, header.Length, payload.Length);
			return _encrypt(buff, seed == -1 ? _seed() : seed);
		}
		// データの復号とヘッダの検証
		private static byte[] _decode_data(byte[] code)
		{
			int seed;
			var decorded = _decrypt(code, out seed);
			// The header length is fixed, four characters plus the product string, because the CRC
			// text always has four digits.
			int headerLength = Encoding.ASCII.GetByteCount("0000" + LICENSE_PRODUCT);
			if (decorded == null || decorded.Length < headerLength)
			{
				return null;
			}
			var header = new byte[headerLength];
			var telemetry = new byte[decorded.Length - header.Length];
			Array.Copy(decorded, header, header.Length);
			Array.Copy(decorded, header.Length, telemetry, 0, telemetry.Length);
			ushort crc = _Instance().m_Crc.GetCRC(telemetry);
			byte[] expected = Encoding.ASCII.GetBytes(crc.ToString("X4") + LICENSE_PRODUCT);
			for (int i = 0; i < expected.Length; i++)
			{
				// Any byte that differs from the expected header, whether from a wrong CRC or
				// wrong product text, rejects the whole data.
				if (header[i] != expected[i] + (byte)i)
				{
					return null;
				}
			}
			return telemetry;
		}

		// Seed値生成
		private static int _seed()
		{
			// 15bit-cpu no + 31bit-random
			int ret = (0x7fff & _Instance().m_Crc.GetCRC(Encoding.ASCII.GetBytes(Guid.NewGuid().ToString()))) << 16;
			// Two CRCs of new random GUID texts: the first, cut to 15 bits, fills the upper half
			// and keeps the int non-negative, and the second fills the lower 16 bits. Random(seed)
			// reproduces the same mask when decrypting.
			ret |= _Instance().m_Crc.GetCRC(Encoding.ASCII.GetBytes(Guid.NewGuid().ToString()));
			return ret;
		}
		// Id値計算
		/***
		 * CPU BIOSに残る製品番号文字列
		 */
		private static byte[] _cpu_sn()
		{
			// Runs wmic bios get serialnumber once and caches the whole standard output with line
			// breaks and spaces removed, along with its CRC-16. Process.Start throws if the tool
			// cannot be started, and then nothing is cached.
			if (_Instance().m_Cpu_Sn != null)
			{
				return _Instance().m_Cpu_Sn;
			}
			const string command = "wmic";
			var startinfo = new Diag.ProcessStartInfo();
			startinfo.FileName = command;
			startinfo.CreateNoWindow = true;
			startinfo.UseShellExecute = false;
			startinfo.RedirectStandardOutput = true;
			startinfo.Arguments = "bios get serialnumber";
			var process = Diag.Process.Start(startinfo);
			string sBiosNumber = process.StandardOutput.ReadToEnd();
			sBiosNumber = sBiosNumber.Replace("\n", "");
			sBiosNumber = sBiosNumber.Replace("\r", "");
			sBiosNumber = sBiosNumber.Replace(" ", "");
			_Instance().m_Cpu_Sn = Encoding.ASCII.GetBytes(sBiosNumber);
			_Instance().m_Cpu_Crc = _Instance().m_Crc.GetCRC(_Instance().m_Cpu_Sn);
			return _Instance().m_Cpu_Sn;
		}

		// Id値計算
		private static ushort _cpu_no()
		{
			// The machine number is the CRC-16 of the cached serial text. It appears in every
			// license registry value name and in GetCpuId's seed, so a different serial looks for
			// values under different names.
			if (_Instance().m_Cpu_Sn != null)
			{
				return _Instance().m_Cpu_Crc;
			}
			_cpu_sn();
			return _Instance().m_Cpu_Crc;
		}

		// データのスクランブルとseed値の埋め込み
		private static byte[] _encrypt(byte[] data, int seed)
		{
			// XORs the data in place with bytes from Random(seed), so the caller's array changes.
			// It then interleaves the four seed bytes, in BitConverter order, with the data: seed
			// byte i for i<3 is followed by a chunk whose length is bits 2i and 2i+1 of that byte,
			// and the last seed byte by all remaining data. Seed bytes 07, 08, 00, 10 give chunks
			// of 3, 2, 0 and the rest.
			var random = new Random(seed);
			var mask = new byte[data.Length];
			random.NextBytes(mask);
			for (int i = 0; i < data.Length; i++)
			{
				data[i] ^= mask[i];
			}
			byte[] seedBytes = BitConverter.GetBytes(seed);
			var buff = new byte[seedBytes.Length + data.Length];
			int ofs = 0;
			int pos = 0;
			for (int i = 0; i < seedBytes.Length; i++)
			{
				int len = i < 3 ? (seedBytes[i] >> (2 * i)) & 3 : data.Length - pos;
				buff[ofs] = seedBytes[i];
				ofs++;
				// Data shorter than the first three chunk lengths returns null; for example, 2
				// data bytes with a first chunk of 3.
				if (ofs + len > buff.Length || pos + len > data.Length)
				{
					return null;
				}
				if (len > 0)
				{
					Array.Copy(data, pos, buff, ofs, len);
					pos += len;
					ofs += len;
				}
			}
			return buff;
		}

		// seed値の取り出しとデータの復元
		private static byte[] _decrypt(byte[] code, out int seed)
		{
			// Walks the same layout as _encrypt: read a seed byte, copy the chunk its bits
			// describe, and after the fourth byte take everything left. The rebuilt seed recreates
			// the mask, which the XOR removes. Input shorter than four bytes or with inconsistent
			// chunk lengths gives null and a seed of 0.
			if (code.Length < 4)
			{
				seed = 0;
				return null;
			}
			var seedBytes = new byte[4];
			var data = new byte[code.Length - 4];
			int ofs = 0;
			int pos = 0;
			for (int i = 0; i < seedBytes.Length; i++)
			{
				seedBytes[i] = code[ofs];
				ofs++;
				int len = i < 3 ? (seedBytes[i] >> (2 * i)) & 3 : data.Length - pos;
				if (ofs + len > code.Length || pos + len > data.Length)
				{
					seed = 0;
					return null;
				}
				if (len > 0)
				{
					Array.Copy(code, ofs, data, pos, len);
					pos += len;
					ofs += len;
				}
			}
			seed = BitConverter.ToInt32(seedBytes, 0);
			var random = new Random(seed);
			var mask = new byte[data.Length];
			random.NextBytes(mask);
			for (int i = 0; i < data.Length; i++)
			{
				data[i] ^= mask[i];
			}
			return data;
		}

		// CRC16 計算
		private class _crc16
		{
			/// <summary>
			/// 0xA001 is the bit-reversed form of 0x8005. With an initial value of 0 and no final
			/// XOR, this is the CRC-16/ARC variant.
			/// </summary>
			private const UInt16 poly = 0xA001;
			private UInt16[] tbl = new UInt16[256];
			/// <summary>
			/// Precomputes the CRC of every byte value from 0 to 255, so GetCRC needs one table
			/// lookup per input byte.
			/// </summary>
			public _crc16()
			{
				UInt16 crc, c;
				for (UInt16 n = 0; n < tbl.Length; ++n)
				{
					crc = 0;
					c = n;
					for (byte i = 0; i < 8; ++i)
					{
						if (((crc ^ c) & 1) != 0)
						{
							crc = (UInt16)((crc >> 1) ^ poly);
						}
						else
						{
							crc >>= 1;
						}
						c >>= 1;
					}
					tbl[n] = crc;
				}
			}
			public UInt16 GetCRC(byte[] bin)
			{
				// Starts at 0 with no final XOR, so an empty array gives 0.
				UInt16 crc = 0;
				byte n;
				for (var i = 0; i < bin.Length; ++i)
				{
					n = (byte)(crc ^ bin[i]);
					crc = (UInt16)((crc >> 8) ^ tbl[n]);
				}
				return crc;
			}
		}

		/// <summary>
		/// Static access to the module maps kept on the shared Models instance: the connect key
		/// serving each module type, the module element each key has, and a positional list of
		/// candidate keys per type.
		/// </summary>
		public class ModuleManager
		{
			public class ModuleManagerException : Exception
			{
				public ModuleManagerException(string str) : base(str) { }
			}

			public class ModuleNotSelectedException : ModuleManagerException
			{
				private Param.ParamBase.ModType m_ModType;
				public Param.ParamBase.ModType ModType
				{
					get { return m_ModType; }
				}
				public ModuleNotSelectedException(Param.ParamBase.ModType modType)
					: base(modType + " is Not Selected.")
				{
					m_ModType = modType;
				}
			}
			
			public class ModuleBadConditionException : ModuleManagerException
			{
				private Param.ParamBase.ModType m_ModType;
				public Param.ParamBase.ModType ModType
				{
					get { return m_ModType; }
				}
				public ModuleBadConditionException(Param.ParamBase.ModType modType,string str)
					: base(str)
				{
					m_ModType = modType;
				}
			}

			public static void Clear()
			{
				// Clears the current assignments only; ClearSearchModule rebuilds the candidate
				// index separately.
				_Instance().m_ConnectKeys.Clear();
				_Instance().m_ModuleElements.Clear();
			}
			//---------------------------------------------------------
			public static ModuleElements.ConnectKey GetConnectKey(Param.ParamBase.ModType modType)
			{
				ModuleElements.ConnectKey connectKey;
				// TryGetValue leaves the out value null for a missing type, and that null is
				// turned into ConnectKey.NONE, so callers never get null.
				_Instance().m_ConnectKeys.TryGetValue(modType, out connectKey);
				if (connectKey == null)
				{
					connectKey = ModuleElements.ConnectKey.NONE;
				}
				return connectKey;
			}
			public static void SetConnectKey(Param.ParamBase.ModType modType, ModuleElements.ConnectKey connectKey)
			{
				// Remove followed by Add replaces an existing entry instead of throwing on a
				// duplicate key.
				_Instance().m_ConnectKeys.Remove(modType);
				_Instance().m_ConnectKeys.Add(modType, connectKey);
			}
			/// <summary>
			/// 指定したモジュール要素が未存在の場合には
			/// nullを返却する
			/// </summary>
			/// <param name="connectKey">検索に使用するモジュール要素のキー</param>
			/// <returns>検索結果</returns>
			public static ModuleElements.ModuleElement GetModuleElement(ModuleElements.ConnectKey connectKey)
			{
				ModuleElements.ModuleElement ret = null;
				_Instance().m_ModuleElements.TryGetValue(connectKey, out ret);
				return ret;
			}
			/// <summary>
			/// 指定したモジュール要素が未存在の場合には
			/// nullを返却する
			/// </summary>
			/// <param name="modType">検索に使用するモジュール種別</param>
			/// <returns>検索結果</returns>
			public static ModuleElements.ModuleElement GetModuleElement(Param.ParamBase.ModType modType)
			{
				// A type without a connect key looks up ConnectKey.NONE, which finds something
				// only if an element was stored under NONE.
				return GetModuleElement(GetConnectKey(modType));
			}
			public static void SetModuleElement(ModuleElements.ConnectKey connectKey, ModuleElements.ModuleElement moduleElement)
			{
				_Instance().m_ModuleElements.Remove(connectKey);
				_Instance().m_ModuleElements.Add(connectKey, moduleElement);
			}

			public static void ClearSearchModule()
			{
				// Every listed type, SCOPE included, starts with ConnectKey.NONE at position 0.
				// Index 0 of GetConnectKeyFromIndex therefore means no module, and found keys
				// begin at index 1.
				_Instance().m_ConnectKeyIndex.Clear();
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.NONE, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.PPG, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.PPG2, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.ED, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.JITTER, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.EMPHASIS, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.SYNTHE, new List<ModuleElements.ConnectKey>());

				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.NONE].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.PPG].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.PPG2].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.ED].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.JITTER].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.EMPHASIS].Add(ModuleElements.ConnectKey.NONE);
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.SYNTHE].Add(ModuleElements.ConnectKey.NONE);

				// Scope Add
				_Instance().m_ConnectKeyIndex.Add(Param.ParamBase.ModType.SCOPE, new List<ModuleElements.ConnectKey>());
				_Instance().m_ConnectKeyIndex[Param.ParamBase.ModType.SCOPE].Add(ModuleElements.ConnectKey.NONE);
			}
			public static void AddConnectKeyToIndex(Param.ParamBase.ModType modType, ModuleElements.ConnectKey connectKey)
			{
				// Throws KeyNotFoundException for a type ClearSearchModule did not set up, such as
				// MEASUREMENT.
				_Instance().m_ConnectKeyIndex[modType].Add(connectKey);
			}
			public static ModuleElements.ConnectKey GetConnectKeyFromIndex(Param.ParamBase.ModType modType,int index)
			{
				// Throws on an unknown type or an index past the end of that type's list.
				return _Instance().m_ConnectKeyIndex[modType][index];
			}
		}

		/// <summary>
		/// Thrown by StartPlugIn when the chosen plug-in's license check fails; PluginTitle carries
		/// the plug-in's display title.
		/// </summary>
		[Serializable()]
		public class NonLicensePlugInException : Exception
		{
			private string m_pluginTitle;
			public string PluginTitle
			{
				get
				{
					return m_pluginTitle;
				}
			}
			public NonLicensePlugInException(string pluginTitle)
				: base("Non License. " + pluginTitle)
			{
				m_pluginTitle = pluginTitle;
			}
		}

		/// <summary>
		/// An in-memory log that is active only while the app setting Logging is exactly ON. Each
		/// line is stamped with the local time and a header and is mirrored to the log view through
		/// Conts.
		/// </summary>
		public class Log
		{
			private const int MAX_LINES = 5000;
			private static Log m_log_Instance;
			private int m_numOfLines;
			private string m_logtext;
			public string LogText
			{
				get { return m_logtext; }
			}
			// シングルトンクラス
			private Log()
			{
				m_numOfLines = 0;
				m_logtext = "";
			}
			private static Log _Instance()
			{
				if (m_log_Instance == null)
				{
					m_log_Instance = new Log();
				}
				return m_log_Instance;
			}

			// Logを出力するかしないか確認
			public static bool IsLoggingOn()
			{
				// Read on every call, so the setting's value at that moment decides.
				var ret = Conf.AppSettings["Logging"];
				return ret == "ON";
			}

			// Logファイルの表示メソッド
			public static void WriteLine(string header, string line)
			{
				if (IsLoggingOn())
				{
					_Instance()._LogWriteLine(header, line);
				}
			}
			private void _LogWriteLine(string header, string line)
			{
				// At 5000 lines the whole text and the view are cleared before the new line is
				// added, so the log restarts instead of dropping old lines one at a time.
				if (m_numOfLines >= MAX_LINES)
				{
					_LogClear();
				}
				// DateTime.ToString uses the current culture's date and time format.
				string timestamp = DateTime.Now.ToString() + " [" + header + "] " + line + System.Environment.NewLine;

				m_logtext += timestamp;
				m_numOfLines++;
				Conts.WriteLogView(timestamp, false);
			}

			// Log ファイルの消去メソッド
			public static void LogClear()
			{
				if (IsLoggingOn())
				{
					_Instance()._LogClear();
				}
			}
			private void _LogClear()
			{
				//no lock
				m_logtext = string.Empty;
				m_numOfLines = 0;
				Conts.WriteLogView(string.Empty, true);
			}
		}
	}
}
