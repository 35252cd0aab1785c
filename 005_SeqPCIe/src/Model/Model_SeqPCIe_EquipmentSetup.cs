/*
 * Holds the connection-guide choice for this sequence and prepares the shared ElleVan equipment
 * setup for it. SetupUseableModule writes module-usage values into the ElleVan_EquipmentSetup
 * model and registers this package's search and connect transactions. That search later sets
 * ConnectionGuideSelect from the modules it detects.
 */
using Framework;

using Framework.Param;

using ElleVan.Model;

using SeqPCIe.Model.Transaction;



namespace SeqPCIe.Model

{
    class Model_SeqPCIe_EquipmentSetup : ModelBase

    {

        public Model_SeqPCIe_EquipmentSetup(string key)

            : base(false, SyncType.Off, key)

        {

            ParamEnum pm = new ParamEnum("ConnectionGuideSelect", 0);

            pm.AddItem("MP1800A");

            pm.AddItem("MP1900A");

            Add(pm);



            // This runs after every Add, so the flag reaches each parameter created above, which
            // here is only ConnectionGuideSelect.
            for (int index = 0; index < Size(); ++index)

            {

                ParamBase pb = this.GetParam(index);

                pb.SetIgnoreInitialize(true);

            }

        }



        public void SetupUseableModule()

        {

            Models.GetParam("ElleVan_EquipmentSetup", "JitterModuleUseable").SetText("1");

            Models.GetParam("ElleVan_EquipmentSetup", "PPGModuleUseable").SetText("2");

            Models.GetParam("ElleVan_EquipmentSetup", "EDModuleUseable").SetText("1");

            ElleVan.Model.Transaction.SearchTransaction searchTrans = 

                (ElleVan.Model.Transaction.SearchTransaction)new SeqPCIe_SearchTransaction(ElleVan.Model.Transaction.SearchTransaction.FileNameType.Default);

            ElleVan.Model.Transaction.ConnectTransaction connectTrans = new SeqPCIe_ConnectTransaction();

            // The required-name texts are stored on the connect transaction before it is
            // registered together with the search transaction below.
            connectTrans.RequiredPPGName = "MU183020A or MU195020A";

            connectTrans.RequiredEDName = "MU183040A/B or MU195040A";

            ElleVan.Model.Model_ElleVan_EquipmentSetup.SetSearchConnectTransaction(searchTrans,connectTrans);



        }

    }

}
