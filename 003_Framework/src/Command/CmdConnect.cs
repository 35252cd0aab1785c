namespace Framework.Command {
	//コネクションコマンドクラス
	//パラメータ：無し
	public class CmdConnect : CmdBase {
		//コンストラクタ
		public CmdConnect(string txt )
			: base(txt) {
			//条件無しで常に受付
			SetalwaysAccept(true);
		}
	}
}
