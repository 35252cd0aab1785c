/*
 * Query-only variants of CmdParam: both constructors clear the set callback, so the set form
 * returns RT_E_PARAMNOTALLOWED.
 */
using Framework.Param;

namespace Framework.Command {
	//クエリコマンドクラス
	//パラメータ：無し
	public class CmdQuery : CmdParam{
		//コンストコンストラクタ
		public CmdQuery(string txt, string modelKey, string paramKey)
			: base(txt, modelKey, paramKey) {
			//省略条件無し/問合せのみ
			Set_SetCallBack(null);
		}
		public CmdQuery(string txt): base(txt) {
			//省略条件無し/問合せのみ
			Set_SetCallBack(null);
		}
	}
}
