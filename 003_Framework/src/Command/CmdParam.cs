/*
 * Binds a SCPI command to model parameters for reading and writing. The three-argument constructor
 * ties the command to one parameter, whose query takes no arguments and whose set takes one value.
 * The one-argument constructor makes a command whose first argument selects the parameter, with
 * selectors registered through AssignArgToModelParam. Both paths dispatch on the parameter type
 * (string, number, enumeration) to format a reply or apply a value, and refuse parameters that are
 * not enabled.
 */
using System;
using System.Collections.Generic;
using Framework.Param;

namespace Framework.Command {
	//パラメータコマンドクラス
	//パラメータ：有り
	public class CmdParam : CmdBase {
        /// <summary>
        /// Set only by the three-argument constructor.
        /// </summary>
        private ParamBase m_Param;
        private List<V_CmdArg> m_Params;
		//コンストラクタ
		public CmdParam(string txt, string modelKey, string paramKey)
			: base(txt) {
            //モデルパラメータ取得
            ModelBase mb = Models.GetModel(modelKey);
            if (mb == null) {
                // An unknown key fails when the command is constructed rather than when it is
                // executed.
                throw new KeyNotFoundException("No such a Model key in CmdParam(" + modelKey + ")");
            }
            m_Param = mb.GetParam(paramKey);
            if (m_Param == null) {
                throw new KeyNotFoundException("No such a Parameter key in CmdParam(" + paramKey + ")");
            }
			QueryCallback d_qry = QuerySingleParam;
			//コールバック設定
			Set_QueryCallBack(d_qry);
			// Any exception while applying the value, including an unsupported parameter type or
			// an enumeration item that does not parse as an integer, becomes RT_E_SYSTEMERROR.
			SetCallback d_set = (arg) => {
				if (arg.Count != 1) {
					return RET.RT_E_PARAMNOTALLOWED;
				}
				//パラメータ型別実行
				try {
					return _DoSetCallBack(arg[0], m_Param);
				}
				catch {
					return RET.RT_E_SYSTEMERROR;
				}

			};
			//コールバック設定
			Set_SetCallBack(d_set);
		}
		public CmdParam(string txt)
			: base(txt) {
			QueryCallback d_qry = QueryAssignedParam;
			Set_QueryCallBack(d_qry);
			m_Params = new List<V_CmdArg>();
			SetCallback d_set = (arg) => {
				if (arg.Count != 2) {
					return RET.RT_E_PARAMNOTALLOWED;
				}
				//パラメータ型別実行
				try {
					for (int i = 0; i < m_Params.Count; i++) {
						// The selector comparison is exact, and CmdBase upper-cases arguments not
						// marked case-sensitive, so a selector registered as "CH1" matches a
						// received "ch1" while one registered as "ch1" matches only if index 0 is
						// case-sensitive.
						if (m_Params[i].m_Arg == arg[0]) {
							return _DoSetCallBack(arg[1], m_Params[i].m_Param);
						}
					}
					// An unknown selector returns the same code as a wrong number of arguments.
					return RET.RT_E_PARAMNOTALLOWED;
				}
				catch {
					return RET.RT_E_SYSTEMERROR;
				}

			};
			//コールバック設定
			Set_SetCallBack(d_set);
		}
		/// <summary>
		/// Valid only on instances from the one-argument constructor, since only it creates
		/// m_Params; if a selector is registered twice, the first entry wins.
		/// </summary>
		public void AssignArgToModelParam(string arg, string modelKey, string paramKey) {
			//モデルパラメータ取得
			ModelBase mb = Models.GetModel(modelKey);
			if (mb == null) {
				throw new KeyNotFoundException("No such a Model key in CmdParam(" + modelKey + ")");
			}
			ParamBase pb = mb.GetParam(paramKey);
			if (pb == null) {
				throw new KeyNotFoundException("No such a Parameter key in CmdParam(" + paramKey + ")");
			}
			m_Params.Add(new V_CmdArg(arg, pb));
		}
		//参照用
		private RET _DoQueryCallBack(out string reply, ParamBase pb) {
			//パラメータ型別実行
			if (pb.GetParamType() == ParamBase.PType.STRING) {
				ParamString pbtmp = (ParamString)pb;
				reply = pbtmp.ToString();
				return RET.RT_OK;
			}
			else if (pb.GetParamType() == ParamBase.PType.NUM) {
				ParamNum pbtmp = (ParamNum)pb;
				reply = pbtmp.ToString();
				return RET.RT_OK;
			}
			else if (pb.GetParamType() == ParamBase.PType.ENUM) {
				ParamEnum pbtmp = (ParamEnum)pb;
				// Enumerations answer with their SCPI argument text.
				reply = pbtmp.GetScpiArg();
				return RET.RT_OK;
			}
			else {
				//未知なオブジェクト処理
				throw new NotSupportedException("ParamList doesn't support.");
			}
		}

		//設定用
		private RET _DoSetCallBack(string arg, ParamBase pb) {
			if (pb.GetParamType() == ParamBase.PType.STRING) {
				ParamString pbtmp = (ParamString)pb;
				//表示されているか
				bool enable = pbtmp.GetEnable();
				// A parameter that is not enabled refuses any setting with RT_E_SETTINGCONFLICT
				// before the value is examined.
				if (!enable) {
					return RET.RT_E_SETTINGCONFLICT;
				}
				//入力センテンスを指定文字数に収める
				pbtmp.SetText(arg);

				return RET.RT_OK;
			}
			else if (pb.GetParamType() == ParamBase.PType.NUM) {
				ParamNum pbtmp = (ParamNum)pb;
				//表示されているか
				bool enable = pbtmp.GetEnable();
				if (!enable) {
					return RET.RT_E_SETTINGCONFLICT;
				}
				// Format and range checking is left to the parameter, and a false result is
				// reported as RT_E_PARAMERROR.
				if (!pbtmp.CheckAndSetArgValue(arg)) {
					return RET.RT_E_PARAMERROR;
				}
				return RET.RT_OK;
			}
			else if (pb.GetParamType() == ParamBase.PType.ENUM) {
				ParamEnum pbtmp = (ParamEnum)pb;
				//表示されているか
				bool enable = pbtmp.GetEnable();
				if (!enable) {
					return RET.RT_E_SETTINGCONFLICT;
				}
				//引数種類からコマンドアイテム取得
				string scmd = pbtmp.GetEnumItemFromText(arg);
				// A null item means the text names no entry; a non-null item must parse as an
				// integer for the visibility check below.
				if (scmd == null) {
					return RET.RT_E_PARAMERROR;
				}
				//比較
				if (!pbtmp.IsItemVisible(int.Parse(scmd))) {
					return RET.RT_E_SETTINGCONFLICT;
				}
				// The item string from the lookup is stored, not the received text.
				pbtmp.SetText(scmd);
				return RET.RT_OK;
			}
			else {
				//未知なオブジェクト処理
				throw new NotSupportedException("ParamList doesn't support.");
			}
		}
		//コールバック関数実体
		private RET QuerySingleParam(List<string> arg, out string reply) {
			//Basic/Eye/Tortureの場合：引数の数が0のときのみ有効
			if (arg.Count != 0) {
				// The empty reply is never sent, because the status is not RT_OK.
				reply = "";
				return RET.RT_E_PARAMNOTALLOWED;
			}
			//パラメータ型別実行
			return _DoQueryCallBack(out reply, m_Param);
		}
		//コールバック関数実体
		private RET QueryAssignedParam(List<string> arg, out string reply) {
			if (arg.Count != 1) {
				reply = "";
				return RET.RT_E_PARAMNOTALLOWED;
			}
			//パラメータ型別実行
			for (int i = 0; i < m_Params.Count; i++) {
				if (m_Params[i].m_Arg == arg[0]) {
					// The first matching selector answers.
					return _DoQueryCallBack(out reply, m_Params[i].m_Param);
				}
			}
			reply = "";
			return RET.RT_E_PARAMNOTALLOWED;
		}
		private class V_CmdArg {
			public string m_Arg;
			public ParamBase m_Param;
			public V_CmdArg(string arg, ParamBase pb) {
				m_Arg = arg;
				m_Param = pb;
			}
		}
	}
}
