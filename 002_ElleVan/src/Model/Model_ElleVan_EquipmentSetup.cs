using Framework;
using Framework.Param;
using ElleVan.Model.Transaction;

namespace ElleVan.Model
{
    /// <summary>
    /// Equipment setup shared by the plug-ins: how many modules of each kind the plug-in uses,
    /// and the plug-in's own search and connect transactions.
    /// </summary>
    public class Model_ElleVan_EquipmentSetup : ModelBase
    {
        private static SearchTransaction m_SearchTransaction;
        private static ConnectTransaction m_ConnectTransaction;

        public Model_ElleVan_EquipmentSetup(string key)
            : base(false, SyncType.Off, key)
        {
            // A new plug-in starts with the library's own search and connect.
            m_SearchTransaction = null;
            m_ConnectTransaction = null;

            Add(new ParamULong("JitterModuleUseable", 1, 2, 0, 1));
            Add(new ParamULong("PPGModuleUseable", 1, 2, 0, 1));
            Add(new ParamULong("EDModuleUseable", 1, 2, 0, 1));

            for (int index = 0; index < Size(); ++index)
            {
                GetParam(index).SetIgnoreInitialize(true);
            }
        }

        /// <summary>
        /// The Measure model's search and connect then run these.
        /// </summary>
        public static void SetSearchConnectTransaction(SearchTransaction search, ConnectTransaction connect)
        {
            m_SearchTransaction = search;
            m_ConnectTransaction = connect;
        }

        public static SearchTransaction GetSearchTransaction()
        {
            return m_SearchTransaction;
        }

        public static ConnectTransaction GetConnectTransaction()
        {
            return m_ConnectTransaction;
        }
    }
}
