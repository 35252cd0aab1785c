/*
 * Builds the JTOL equipment setup model around a single enum parameter, "UseNoiseGenerator", with
 * the items "don't use" and "use". Every parameter is flagged to ignore initialization.
 * SetupUseableModule sets the three module-useable parameters of the ElleVan setup to "2" and
 * registers a search transaction together with JTOL_ConnectTransaction, so that JTOL's connect
 * step runs when modules are connected.
 */
using Framework;
using Framework.Param;
using JTL.Model.Transaction;
using ElleVan.Controller;
using ElleVan.Model;
using ElleVan.Model.Transaction;


namespace JTL.Model
{
    /// <summary>
    /// JTOL用機器セットアップ画面のモデルです。
    /// </summary>
    class Model_JTOL_EquipmentSetup : ModelBase
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="key">画面名</param>
        public Model_JTOL_EquipmentSetup( string key )
            : base( false, SyncType.Off, key )
        {
            var useNoise = new ParamEnum( "UseNoiseGenerator", 0 );
            useNoise.AddItem( "don't use" );
            useNoise.AddItem( "use" );
            base.Add( useNoise );

            // 通知などをしないようにしておく
            for ( int num = 0; num < base.Size(); ++num )
            {
                ParamBase param = base.GetParam( num );
                param.SetIgnoreInitialize( true );
            }
        }


        /// <summary>
        /// 各モジュールが持つチャネル数などの情報をセットアップする
        /// </summary>
        public void SetupUseableModule()
        {
            Models.GetParam( "ElleVan_EquipmentSetup", "JitterModuleUseable" ).SetText( "2" );
            Models.GetParam( "ElleVan_EquipmentSetup", "PPGModuleUseable" ).SetText( "2" );
            Models.GetParam( "ElleVan_EquipmentSetup", "EDModuleUseable" ).SetText( "2" );

            var searchTra = new SearchTransaction( SearchTransaction.FileNameType.EXE );
            var connectTra = new JTOL_ConnectTransaction();
            // The pair is handed to the ElleVan setup model, and that is how the JTOL connect step
            // gets run.
            Model_ElleVan_EquipmentSetup.SetSearchConnectTransaction( searchTra, connectTra );
        }
    }
}
