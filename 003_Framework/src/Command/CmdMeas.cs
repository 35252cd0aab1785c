/*
 * A set-only command that starts, unlinks or stops a measurement through Meas, provided it has no
 * arguments and the modules the measurement needs are connected. The constructor builds the
 * callback as a lambda and registers no query callback, so the query form returns
 * RT_E_PARAMNOTALLOWED.
 */
using System;
using Framework.Param;

namespace Framework.Command {
	//メジャメントコマンドクラス
	//パラメータ：無し
	public class CmdMeas : CmdBase {
		#region  --内部定義--
		public enum Type {
			START,
			STOP,
            UNLINK
		}
		#endregion
		#region --フィールド--
        //スタート/ストップ
        private Type m_StartOrStop;
		//計測キー
		private string m_MeasKey;
		#endregion
		#region --構築/破棄--
		//コンストラクタ
		public CmdMeas(string txt, string measKey, Type startOrStop)
			: base(txt) {
			//コールバック登録
			m_StartOrStop = startOrStop;
			m_MeasKey = measKey;
			// The lambda uses the captured measKey parameter for the module checks and the
			// m_MeasKey field for Start and Unlink; both hold the same value.
			SetCallback d_set = arg => {
				//Basic/Eye/Tortureの場合：引数の数が0のときのみ有効
				if (arg.Count != 0) {
					return RET.RT_E_PARAMNOTALLOWED;
				}
				//Jtolの場合はJitter測定器とED測定器が選択されている必要がある
				if (measKey == "Meas_JTL") {
					// "Meas_JTL" needs both a jitter and an ED module; a NONE key for either
					// refuses the command.
					ModuleElements.ConnectKey connectKey = Models.ModuleManager.GetConnectKey(ParamBase.ModType.JITTER);
					ModuleElements.ConnectKey edconnectKey = Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED);
					if (connectKey == ModuleElements.ConnectKey.NONE ||
						edconnectKey == ModuleElements.ConnectKey.NONE) {
						return RET.RT_E_SETTINGCONFLICT;
					}
				}
				//BERMeasの場合はmode=lockの場合、EDを使用する
				if (measKey == "Meas_BerMeas" && Models.GetCurrentScpiMode() != "USB") {
					// In any SCPI mode other than "USB", "Meas_BerMeas" also needs an ED module
					// connected.
					ModuleElements.ConnectKey edconnectKey = Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED);
					if (edconnectKey == ModuleElements.ConnectKey.NONE) {
						return RET.RT_E_SETTINGCONFLICT;
					}
				}
				//スタートかストップか
				if (m_StartOrStop == Type.START) {
					Meas.Start(m_MeasKey);
					return RET.RT_OK;
				}
                else if(m_StartOrStop == Type.UNLINK ) {
                    Meas.Unlink(m_MeasKey);
                    return RET.RT_OK;
                }
				else {
					// STOP ends up here, and Meas.Stop takes no key.
					Meas.Stop();
					return RET.RT_OK;
				}
			};
			//コールバック設定
			Set_SetCallBack(d_set);
		}
		#endregion
	}
}
