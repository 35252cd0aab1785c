/*
 * Holds the PAM pattern selection for the PAMSet model and rebuilds its item list from the ED each
 * time ConnectSetup is called. The list is filled only when judgePAMEnable passes; otherwise, or
 * when nothing is read, a single empty item remains. The view is then re-synced from the PAMSet
 * container. Whether the selection is enabled follows a SetSQA measurement-type parameter.
 */
using Framework;
using Framework.ModuleElements;
using Framework.Param;

namespace ElleVan.Model
{
    /// <summary>
    /// PPG設定組み合わせクラス
    /// </summary>
    class Model_PAMSet : ModelBase
    {
        /// <summary>
        /// Set only by ConnectSetup, so it reads false until that has run.
        /// </summary>
        private bool m_PAMEnable;

        public bool PAMEnable { get { return m_PAMEnable; } }

        public Model_PAMSet(string key)
            : base(true, SyncType.On, key)
        {
            // パターン - パラメータ定義
            var pramSetPattern = new ParamEnum("PAMPatternSelect", 0);
            pramSetPattern.SetSaveAsString(true);
            pramSetPattern.AddItem("");
            pramSetPattern.SetDependentParamChanged(
                (ParamBase pb, string model, string key, string text) =>
            {
                // 「Settings」が「JTOL」のときのみEnable
                if ((model == "SetSQA") && (key == "JtlMeasTypeSelect"))
                {
                    ParamEnum param = (ParamEnum)pb;
                    // Only the text "1" enables the selection; any other value, including empty,
                    // disables it.
                    if (text == "1")
                    {
                        param.SetEnable(true);
                    }
                    else
                    {
                        param.SetEnable(false);
                    }

                    return true;
                }
                return false;
            });

            Add(pramSetPattern);
        }

        public void ConnectSetup()
        {
            // リストの再取得
            // パターン設定であるので、関連する変化の伝搬はないため、リスト変更処理のみ
            // したがって、トランザクション登録がされてもいいように全貌は取っておくこと。

            // パターンのリストを再取得するための情報を取得
            var param = GetParamEnum("PAMPatternSelect");

            // 既存のパターンはクリアしておく
            param.SetDefault();
            param.ClearItem();

            m_PAMEnable = judgePAMEnable();

            if (m_PAMEnable)
            {
                // Patter情報を再取得
                string spatnumstr = this.Query(":SENSe:PATTern:PAM:LIST:COUNt?", ParamBase.ModType.ED, 30000);

                int tpatnum;
                if (int.TryParse(spatnumstr, out tpatnum))
                {
                    string patname;
                    for (int i = 1; i <= tpatnum; i++)
                    {
                        string command = ":SENSe:PATTern:PAM:LIST?" + " " + i;
                        patname = this.Query(command, ParamBase.ModType.ED, 30000);
                        // The name is shown as it is and sent wrapped in double quotes.
                        param.AddItem(patname, '\"' + patname + '\"');
                    }
                }
            }

            // 取得項目数が０の場合はダミー値
            if (param.GetItems().Count == 0)
            {
                param.AddItem("");
            }

            // 一度目の結果に対する項目の同期
            var cont = Conts.GetCont("PAMSet");
            // Runs on every call, even when PAM is off, so the view reflects the rebuilt items.
            cont.InitializeView("PAMPatternSelect");
        }

        private bool judgePAMEnable()
        {
            // JTOLモード以外の場合
            if (Models.GetCurrentScpiMode() != "JTOL") return false;

            ConnectKey key = Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED);
            if (key == ConnectKey.NONE) return false;

            // Only MU183040B and MU183041B fall through to true; every other module name, listed
            // or not, returns false.
            switch (Models.ModuleManager.GetModuleElement(key).ModuleName)
            {
                case "MP1800A": return false;
                case "MU183020A": return false;
                case "MU183040A": return false;
                case "MU181500A": return false;
                case "MU186020A": return false;
                case "MU196020A": return false;
                case "MU181500B": return false;
                case "MU183040B": break;
                case "MU183041B": break;
                default: return false;
            }

            return true;
        }
    }

}
