/*
 * Builds the "Measure" model: registers the remote units No.1 to No.3 and Scope, then creates the
 * selection, search, clock-source and connect-state parameters and the named transactions that act
 * on them. Search/clear and connect/disconnect are handed to SearchTransaction and
 * ConnectTransaction, while the other transactions run private methods in this class. Each search
 * query parameter gets its SCPI argument from a callback that fires when the matching "Measure"
 * number parameter changes. Connect keys for Jitter, PPG and ED are saved to an XML file named
 * after the current SCPI mode and loaded back into the *Connect string parameters.
 */
using System;
using System.Xml.Linq;

using Framework;
using Framework.Param;
using Framework.Transaction;
using Framework.ModuleElements;

using IO = System.IO;



namespace ElleVan.Model
{
	/// <summary>
	/// Model keyed by the constructor's key, holding every parameter and transaction the measure
	/// screen needs; all of them are registered once in the constructor.
	/// </summary>
	class ModelMeasure : ModelBase
	{
		/// <summary>コネクトキーを保存するファイル名</summary>
		private static string GetConnectKeyFileName()
		{
			// The file name includes the current SCPI mode, so each mode keeps its own connect-key
			// file; Models.ExePath then resolves the name against the executable's location.
			string fname = "___" + Models.GetCurrentScpiMode() + "_ConnectKey.cfg";
			return Models.ExePath(fname);
		}


		/// <summary>MeasureControllerクラスを作成する</summary>
		public ModelMeasure(string key) : base(false, SyncType.Off, key)
		{
			// リモートコントロールに登録する
			Remotes.AddUnit("No.1");
			Remotes.AddUnit("No.2");
			Remotes.AddUnit("No.3");
			Remotes.AddUnit("Scope");

            // The names "No.1" to "No.3" built here must match the AddUnit calls above. Each unit
            // gets an LF terminator, a device enum filled from the devices Remotes lists at
            // construction time, a protocol enum whose only item is "VISA", and a search-enable
            // flag.
            for (int i = 1; i <= 3; ++i)
            {
                Remotes.SetTerminator("No." + i, Remotes.TERM.LF);
                ParamEnum SQASelectUnit = new ParamEnum("SQASelectUnit" + i);
                Remotes.GetDevices("No." + i).ForEach(
                    delegate(string d)
                    {
                        SQASelectUnit.AddItem(d);
                    });
                SQASelectUnit.SetSaveAsString(true);
                this.Add(SQASelectUnit);

                ParamEnum SQASelectProtocol = new ParamEnum("SQASelectProtocol" + i);
                SQASelectProtocol.AddItem("VISA");
                this.Add(SQASelectProtocol);

                // The default is 1 only when i == 1, so at start only No.1 has SQASearchEnable set
                // and No.2 and No.3 have 0.
                this.Add(new ParamULong("SQASearchEnable" + i, (uint)((i == 1) ? 1 : 0), 1, 0, 1));

            }

			// Scopeは６ポートモデル専用
			Remotes.SetTerminator("Scope", Remotes.TERM.LF);

			// These module selection enums get no items here; _SetDisableModule later sets their
			// text to "0" when it resets a module.
			var SQASelectPPG = new ParamEnum("SQASelectPPG");
			this.Add(SQASelectPPG);
			var SQASelectPPG2 = new ParamEnum("SQASelectPPG2");
			this.Add(SQASelectPPG2);

			var ScopeUnitSelect = new ParamEnum("ScopeUnitSelect");
			Remotes.GetDevices("Scope").ForEach(
				delegate(string d)
				{
					ScopeUnitSelect.AddItem(d);
				});
			ScopeUnitSelect.SetSaveAsString(true);
			this.Add(ScopeUnitSelect);

			var ScopeSelect = new ParamEnum("ScopeSelect");
			this.Add(ScopeSelect);

			var SQASelectED = new ParamEnum("SQASelectED");
			this.Add(SQASelectED);

			var SQASelectJitter = new ParamEnum("SQASelectJitter");
			this.Add(SQASelectJitter);

			var SQASelectSynthe = new ParamEnum("SQASelectSynthe");
			this.Add(SQASelectSynthe);


			// Search/Clear関連
			this.Add(new ParamString("SearchConnectUnit", ""));
			this.Add(new ParamULong("SearchUnitNo", 2, 4, 1, 1));
			this.Add(new ParamULong("SearchSlotNo", 2, 6, 1, 1));
			this.Add(new ParamULong("SearchUSBNo", 2, 14, 1, 1));
			this.Add(new ParamString("ScopeInfo", ""));

			var SearchUnitQuery = new ParamString("SearchUnitQuery", "");
			// The query is sent with ModType.NONE. _GetPpgSelectClockSource shows that NONE-typed
			// queries go to whatever connect key is currently set for NONE.
			SearchUnitQuery.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.NONE, ":SYSTem:UNIT");
			SearchUnitQuery.SetDependentParamChanged(
				delegate(ParamBase pb, string m, string k, string t)
				{
					// The callback gets the model name, the key and the new text of a changed
					// parameter. It claims only SearchUnitNo in "Measure" and passes that value on
					// as the query argument, so SearchUnitNo = 3 makes ":SYSTem:UNIT" query with
					// argument "3". Every other change returns false.
					if (m == "Measure" && k == "SearchUnitNo")
					{
						pb.SetScpiQueryCommandArg(t);
						return true;
					}
					else
					{
						return false;
					}
				});
			this.Add(SearchUnitQuery);

			var SearchSlotQuery = new ParamString("SearchSlotQuery", "");
			SearchSlotQuery.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.NONE, ":SYSTem:MODule");
			SearchSlotQuery.SetDependentParamChanged(
				delegate(ParamBase pb, string m, string k, string t)
				{
					if (m == "Measure" && k == "SearchSlotNo")
					{
						pb.SetScpiQueryCommandArg(t);
						return true;
					}
					else
					{
						return false;
					}
				});
			this.Add(SearchSlotQuery);

			// No dependent callback is attached, so nothing here sets an argument for this query.
			var SearchUSBIndexQuery = new ParamString("SearchUSBIndexQuery", "");
			SearchUSBIndexQuery.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.NONE, ":SYSTem:CONDition:USB");
			this.Add(SearchUSBIndexQuery);

			var SearchUSBQuery = new ParamString("SearchUSBQuery", "");
			SearchUSBQuery.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.NONE, ":SYSTem:UNIT");
			SearchUSBQuery.SetDependentParamChanged(
				delegate(ParamBase pb, string m, string k, string t)
				{
					if (m == "Measure" && k == "SearchUSBNo")
					{
						// If SearchUSBNo is 5, the argument becomes "1,5".
						pb.SetScpiQueryCommandArg("1," + t);    // :SYSTem:UNIT?の引数は1,USB切片索引
						return true;
					}
					else
					{
						return false;
					}
				});
			this.Add(SearchUSBQuery);


			var SQAConnectState = new ParamEnum("SQAConnectState",0);
			SQAConnectState.AddItem("Disconnect");
			SQAConnectState.AddItem("Connect");
			this.Add(SQAConnectState);


			var Ppg_SelectClockSource = new ParamString("Ppg_SelectClockSource", "EXT");
			Ppg_SelectClockSource.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.PPG, ":SYSTem:INPut:CSELect");
			this.Add(Ppg_SelectClockSource);

			var Ed_SelectClockSource = new ParamString("Ed_SelectClockSource", "OFF");
			Ed_SelectClockSource.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INP:CLOC:PTR");
			this.Add(Ed_SelectClockSource);

			// Keep these four items in this order. _GetPpgSelectClockSource sets this parameter to
			// "0" when the source is unknown, "1" for PPG-Jitter, "2" for PPG-Synthe and "3" for
			// PPG-Synthe-Jitter.
			var Ppg_CombinationCondition = new ParamEnum("Ppg_CombinationCondition", 0);
			Ppg_CombinationCondition.AddItem("No Combination(External Clock)");
			Ppg_CombinationCondition.AddItem("PPG-Jitter(External Clock)");
			Ppg_CombinationCondition.AddItem("PPG-Synthe(Internal Clock)");
			Ppg_CombinationCondition.AddItem("PPG-Synthe-Jitter(Internal Clock)");
			this.Add(Ppg_CombinationCondition);

			var PpgClockOutputSel = new ParamEnum("PpgClockOutputSel", 1);
			PpgClockOutputSel.AddItem("HALF", "HALF");
			PpgClockOutputSel.AddItem("FULL", "FULL");
			PpgClockOutputSel.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.PPG, ":SYST:OUTP:CRAT");
			this.Add(PpgClockOutputSel);

			var Jitter_DataPatternGenerator = new ParamEnum("Jitter_DataPatternGenerator", 4);
			Jitter_DataPatternGenerator.AddItem("FULLrate", "FULL");
			Jitter_DataPatternGenerator.AddItem("HALFrate", "HALF");
			Jitter_DataPatternGenerator.AddItem("MUXFullrate", "MUXF");
			Jitter_DataPatternGenerator.AddItem("QUARterrate", "QUAR");
			Jitter_DataPatternGenerator.AddItem("PPG32", "PPG32");
			Jitter_DataPatternGenerator.AddItem("MUX64", "MUX64");
			Jitter_DataPatternGenerator.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.JITTER, ":SOURce:OUTPut:DATA:SELect");
			this.Add(Jitter_DataPatternGenerator);


			// PPGとの接続状態(コネクトキー情報を得る為に)確認
			this.Add(new ParamString("JitterConnect", String.Empty));
			this.Add(new ParamString("PPGConnect", String.Empty));
			this.Add(new ParamString("PPG2Connect", String.Empty));
			this.Add(new ParamString("EDConnect", String.Empty));
			this.Add(new ParamString("EmphasisConnect", String.Empty));
			this.Add(new ParamString("SyntheConnect", String.Empty));
			this.Add(new ParamString("ScopeConnect", String.Empty));

			var PPGSelector = new ParamEnum("PPGSelector", 0);
			PPGSelector.AddItem("MU183020A", "0");
			PPGSelector.AddItem("MU183021A", "1");
            PPGSelector.SetSelfDependentParamChanged(
                delegate(ParamBase pb, string t)
                {
                    // The callback runs when PPGSelector itself changes and redraws the connect
                    // diagram. The cast throws InvalidCastException if the "Measure" controller is
                    // not a ContMeasure.
                    ElleVan.Controller.ContMeasure c = (ElleVan.Controller.ContMeasure)Conts.GetCont("Measure");
                    c.UpdateConnectDiagram();
                }
            );
			this.Add(PPGSelector);

			// 時系列JSON保存にScopeが対応していない問題の暫定対応
			var WithoutScope = new ParamEnum("WithoutScope", 0);
			WithoutScope.AddItem("0", "0");
			WithoutScope.AddItem("1", "1");
			this.Add(WithoutScope);

			// 詳細設定で、４ポートモデルでも６ポートの機能を判定する為の機構
			var Judge4ch = new ParamEnum("Judge4ch", 0);
			Judge4ch.AddItem("0", "0");
			Judge4ch.AddItem("1", "1");
			this.Add(Judge4ch);

			// Data output of all the pattern generator's outputs, and a single error inserted into
			// its pattern: sent on request only.
			var SystemDataOutputONOFF = new ParamEnum("SystemDataOutputONOFF", 0);
			SystemDataOutputONOFF.AddItem("OFF", "0");
			SystemDataOutputONOFF.AddItem("ON", "1");
			SystemDataOutputONOFF.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":SOUR:OUTP:ASET");
			this.Add(SystemDataOutputONOFF);

			var ErrorAddition = new ParamString("ErrorAddition", String.Empty);
			ErrorAddition.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":SOUR:PATT:EADD:SING");
			this.Add(ErrorAddition);



			// Each transaction class serves two names, and the bool argument tells the two apart.
			var st1 = new Transaction.SearchTransaction(this, "SearchFunction", true);
			this.AddTransaction(st1);
			var st2 = new Transaction.SearchTransaction(this, "ClearSearchFunction", false);
			this.AddTransaction(st2);

			var ct1 = new Transaction.ConnectTransaction(this, "ConnectFunction", true);
			this.AddTransaction(ct1);
			var ct2 = new Transaction.ConnectTransaction(this, "DisconnectFunction", false);
			this.AddTransaction(ct2);

			var tc1 = new TransactionLogic(this, "GetPpgSelectClockSource");
			tc1.Logic = delegate()
			{
				_GetPpgSelectClockSource();
			};
			this.AddTransaction(tc1);

			var tc2 = new TransactionLogic(this, "GetEdSelectClockSource");
			tc2.Logic = delegate()
			{
				_GetEdSelectClockSource();
			};
			this.AddTransaction(tc2);

            var tc3 = new TransactionLogic(this, "SaveSearchSetting");
            tc3.Logic = delegate()
            {
            };
            this.AddTransaction(tc3);

            var tc4 = new TransactionLogic(this, "LoadSearchSetting");
            tc4.Logic = delegate()
            {
            };

			this.AddTransaction(tc4);

			var tc5 = new TransactionLogic(this, "SaveConnectKeySetting");
			tc5.Logic = delegate()
			{
				_SaveConnectKeySetting();
			};
			this.AddTransaction(tc5);

			var tc6 = new TransactionLogic(this, "LoadConnectKeySetting");
			tc6.Logic = delegate()
			{
				_LoadConnectKeySetting();
			};
			this.AddTransaction(tc6);

			// パターン発生器が探索された状態を解除して初期化する
			var dtppg = new TransactionLogic(this, "SetDisableModulePPG");
			// There is one reset transaction for each module type that _SetDisableModule accepts;
			// every other type throws there.
			dtppg.Logic = delegate()
			{
				_SetDisableModule(ParamBase.ModType.PPG);
			};
			this.AddTransaction(dtppg);

			// 後段パターン発生器が探索された状態を解除して初期化する
			var dtppg2 = new TransactionLogic(this, "SetDisableModulePPG2");
			dtppg2.Logic = delegate()
			{
				_SetDisableModule(ParamBase.ModType.PPG2);
			};
			this.AddTransaction(dtppg2);

			// ED探索された状態を解除して初期化する
			var dted = new TransactionLogic(this, "SetDisableModuleED");
			dted.Logic = delegate()
			{
				_SetDisableModule(ParamBase.ModType.ED);
			};
			this.AddTransaction(dted);

			// Jitter探索された状態を解除して初期化する
			var dtjit = new TransactionLogic(this, "SetDisableModuleJitter");
			dtjit.Logic = delegate()
			{
				_SetDisableModule(ParamBase.ModType.JITTER);
			};
			this.AddTransaction(dtjit);
		}


		/// <summary>Ppg_SelectClockSourceの情報を得る</summary>
		private void _GetPpgSelectClockSource()
		{
			// Queryを試行する
			ParamString param = this.GetParamString("Ppg_SelectClockSource");
			// After the query, param's text holds the instrument's reply, which the rest of this
			// method parses.
			this.SendScpiQueryCommand("Ppg_SelectClockSource", 30000);

			// プロパティ上の条件選択値を得る
			ParamEnum ppg_CombinationCondition = this.GetParamEnum("Ppg_CombinationCondition");

			
			// 現在設定されている接合部の参照を得る

			#region 参照得る

			ConnectKeyModule pcart = null;

			// The quotes are removed and the text is split on both ',' and ':'. For example,
			// "MU181500,2,1" gives items ["MU181500","2","1"], which means module 2 and port 1.
			// Only the first character of each number is read, so "12" becomes 1. A non-digit, or
			// an empty item, throws.
			string text = param.ToString().Replace("\"", "");
			char[] splitter = { ',', ':' };
			string[] items = text.Split(splitter);
			// A reply with fewer than three items leaves pcart null, and the condition then falls
			// through to "0".
			if (items.Length >= 3)
			{
				// The unit comes from the connect key currently set for param's module type. Only
				// the module and port numbers come from the reply.
				string pcartmuf = Models.ModuleManager.GetConnectKey(param.GetModuleType()).ConnectUnit;
				uint pcartModuleNo = uint.Parse(items[1].Substring(0, 1));
				uint pcartPortNo = uint.Parse(items[2].Substring(0, 1));

				pcart = new ConnectKeyModule(pcartmuf, pcartModuleNo, pcartPortNo);
			}
			#endregion


			// The search runs on the unstripped reply text, but quotes do not affect a substring
			// match.
			if (pcart != null && param.ToString().IndexOf("MU181000") >= 0)
			{
				// 現在はInternalクロック選択

				ppg_CombinationCondition.SetText("2");
			}
			else if ((pcart != null) && (param.ToString().IndexOf("MU181500") >= 0))
			{
				// 現在は外部クロック(MU181500)選択。ただしPCARTを挟んでいる可能性がある

				// PPG本体と外部クロック間にPCARTがあると選択結果がEXTとなるので確かめる為に同じ問い合わせを行う
				Models.ModuleManager.SetConnectKey(ParamBase.ModType.NONE, pcart);

				// The same clock-select query is sent through the temporary NONE key. This lets
				// the code see past a PCART that makes the PPG itself answer with the external
				// source.
				string result = base.Query(":SYSTem:INPut:CSELect?", ParamBase.ModType.NONE, 30000);

                // The NONE key goes back to ConnectKey.NONE, so later NONE-typed queries such as
                // the search queries are not sent to the PCART.
                Models.ModuleManager.SetConnectKey(ParamBase.ModType.NONE, ConnectKey.NONE);

				// If MU181000 is found behind the external path, the condition is "3" (Synthe plus
				// Jitter). Otherwise it is "1" (Jitter only).
				if (result.IndexOf("MU181000") >= 0)
				{
					ppg_CombinationCondition.SetText("3");
				}
				else
				{
					ppg_CombinationCondition.SetText("1");
				}
			}
			else
			{
				// 不明はOFF＝条件無し扱い（未探索はunknown言語リソースで渡される）

				ppg_CombinationCondition.SetText("0");
			}


			// Jitter_DataPatternGeneratorも問い合わせておく
			this.SendScpiQueryCommand("Jitter_DataPatternGenerator", 30000);


			// PpgClockOutputSelも問い合わせておく
			this.SendScpiQueryCommand("PpgClockOutputSel", 30000);
		}


		/// <summary>Ed_SelectClockSourceの情報を得る</summary>
		private void _GetEdSelectClockSource()
		{
			// ED上で問い合わせると内部と内部では選択結果がOFFになってしまう
			ParamString param = this.GetParamString("Ed_SelectClockSource");

			// The default "OFF" is restored first, so the parameter stays "OFF" whenever the ED
			// does not report REC.
			param.SetValueAsDefault();

			// The clock selection is read directly from the ED module.
			string ed_clocksource = base.Query(":INP:CLOC:SEL?", ParamBase.ModType.ED, 30000);

			// The comparison is exact and case-sensitive, so :INP:CLOC:PTR is queried only when
			// the reply is exactly "REC".
			if (ed_clocksource == "REC")
			{
				this.SendScpiQueryCommand("Ed_SelectClockSource", 30000);
			}
		}


		/// <summary>コネクトキーをファイルに保存する</summary>
		private void _SaveConnectKeySetting()
		{
			// 現在はXMLで実装してみる
			XDocument xdoc = new XDocument(
				new XElement
					("ConnectKey",
						new XElement("Jitter", new XAttribute("ConnectInfo", Models.ModuleManager.GetConnectKeyFromIndex(ParamBase.ModType.JITTER, int.Parse(Models.GetParamEnum("Measure", "SQASelectJitter").GetItemIndex())).ToString())),
						new XElement("PPG", new XAttribute("ConnectInfo", Models.ModuleManager.GetConnectKeyFromIndex(ParamBase.ModType.PPG, int.Parse(Models.GetParamEnum("Measure", "SQASelectPPG").GetItemIndex())).ToString())),
						new XElement("ED", new XAttribute("ConnectInfo", Models.ModuleManager.GetConnectKeyFromIndex(ParamBase.ModType.ED, int.Parse(Models.GetParamEnum("Measure", "SQASelectED").GetItemIndex())).ToString())))
				);

			// Only the save is guarded. A failure to write leaves any older file in place, while a
			// failure in int.Parse or in the key lookups above still throws out of this method.
			try
			{
                xdoc.Save(GetConnectKeyFileName());
            }
            catch (Exception)
			{
				// 保存失敗は無視して継続とします
			}
		}


		/// <summary>コネクトキーをファイルから取得する</summary>
		private void _LoadConnectKeySetting()
		{
            XDocument xdoc;

			try
			{
                // A missing or unreadable file leaves every *Connect parameter unchanged.
                xdoc = XDocument.Load(GetConnectKeyFileName());
            } catch(Exception)
            {
                // ファイルが読めない場合は処理を抜ける
                return;
            }

			XElement rootElm = xdoc.Element("ConnectKey");
			// Elements may come in any order. A repeated name overwrites the earlier value, so the
			// last one wins.
			foreach (XElement elm in rootElm.Elements())
			{
				// Names not listed here are ignored. "Emphasis" is accepted even though
				// _SaveConnectKeySetting writes only Jitter, PPG and ED.
				switch (elm.Name.ToString())
				{
					case "Jitter":
						// A missing ConnectInfo attribute throws NullReferenceException. The catch
						// swallows it, so only this element is skipped.
						try
						{
							Models.GetParamString("Measure", "JitterConnect").SetText(elm.Attribute("ConnectInfo").Value);
						}
						catch (Exception)
						{
						}
						break;

					case "PPG":
						try
						{
							Models.GetParamString("Measure", "PPGConnect").SetText(elm.Attribute("ConnectInfo").Value);
						}
						catch (Exception)
						{
						}
						break;

					case "ED":
						try
						{
							Models.GetParamString("Measure", "EDConnect").SetText(elm.Attribute("ConnectInfo").Value);
						}
						catch (Exception)
						{
						}
						break;

					case "Emphasis":
						try
						{
							Models.GetParamString("Measure", "EmphasisConnect").SetText(elm.Attribute("ConnectInfo").Value);
						}
						catch (Exception)
						{
						}
						break;
				}
			}
		}


		/// <summary>ETが反応不安定になる問題対応</summary>
		private void _SetDisableModule(ParamBase.ModType modtype)
		{
			ParamEnum paramSQASelect;
			ParamString paramModConnect;


			// Each supported type is paired with its selection enum and its connect string. Any
			// other type throws NotSupportedException before anything changes.
			switch (modtype)
			{
				case ParamBase.ModType.PPG:
					paramSQASelect = this.GetParamEnum("SQASelectPPG");
					paramModConnect = this.GetParamString("PPGConnect");
					break;
				case ParamBase.ModType.PPG2:
					paramSQASelect = this.GetParamEnum("SQASelectPPG2");
					paramModConnect = this.GetParamString("PPG2Connect");
					break;
				case ParamBase.ModType.ED:
					paramSQASelect = this.GetParamEnum("SQASelectED");
					paramModConnect = this.GetParamString("EDConnect");
					break;
				case ParamBase.ModType.JITTER:
					paramSQASelect = this.GetParamEnum("SQASelectJitter");
					paramModConnect = this.GetParamString("JitterConnect");
					break;
				default:
					throw new NotSupportedException(modtype + "is Not Supported.");
			}


			// パターン発生器の対応関連は無かったことにする
			paramModConnect.SetText(ConnectKey.NONE.ToString());

			// The connect string is disabled after it is cleared, so it holds the NONE key while
			// it can't be used.
			paramModConnect.SetEnable(false);


			// The selection goes back to "0" and is then disabled, which mirrors the treatment of
			// the connect string above.
			paramSQASelect.SetText("0");

			paramSQASelect.SetEnable(false);
		}
	}
}
