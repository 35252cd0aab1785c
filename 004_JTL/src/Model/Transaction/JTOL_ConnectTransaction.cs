/*
 * Runs the JTOL-specific part of module connection against the "Measure" model. If the noise
 * generator is selected, the PPG2 connect key is set to its index-1 key. Next, the source and
 * sense modulation types are sent from the PPG and ED connect keys. Then the PPG output clock rate
 * is set after a clock query to the ED; a SCPI failure there warns the user locally and throws a
 * module error. The base hook runs only when every step succeeds.
 */
using System.Windows.Forms;
using Framework;
using static Framework.Models;
using Framework.ModuleElements;
using Framework.Param;
using static Framework.Remotes;
using ElleVan.Model.Transaction;


namespace JTL.Model.Transaction
{
    /// <summary>
    /// 測定(JTOL)機器構成主にモジュール接続処理を行います。
    /// </summary>
    class JTOL_ConnectTransaction : ConnectTransaction
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public JTOL_ConnectTransaction()
            : base(Models.GetModel("Measure"), "ConnectFunction", true)
        {

        }


        /// <summary>
        /// 接続時のモジュール設定を行う
        /// </summary>
        protected override void _ConnectCustomFunction()
        {
            // ノイズジェネレータ付き
            bool useNoiseGenerator = Models.GetParamEnum( "JTOL_EquipmentSetup", "UseNoiseGenerator" ).ToString() == "1";
            // The parameter's text "1" counts as use, which matches the second item, "use", added
            // in the model.
            if ( useNoiseGenerator )
            {
                // ノイズジェネレータパルスパターンModuleType-Chを指定する
                var type = ParamBase.ModType.PPG2;
                var con = Models.ModuleManager.GetConnectKeyFromIndex( type, 1 );
                Models.ModuleManager.SetConnectKey( type, con );
            }

            // ソース・センスの変調タイプ
            ConnectKeyPAM4Module sourceCon = Models.ModuleManager.GetConnectKey( ParamBase.ModType.PPG ) as ConnectKeyPAM4Module;
            ConnectKeyPAM4Module senseCon = Models.ModuleManager.GetConnectKey( ParamBase.ModType.ED ) as ConnectKeyPAM4Module;
            // Modulation is sent only for connect keys that are ConnectKeyPAM4Module; any type
            // other than NRZ is sent as PAM4.
            if ( sourceCon != null )
            {
                string modType = (sourceCon.ModType == ConnectKeyPAM4Module.ModulationType.NRZ) ? "NRZ" : "PAM4";
                Models.GetModel( "SetSQA" ).Send( ":SOURce:MODulation:TYPE " + modType, ParamBase.ModType.PPG );
            }
            if ( senseCon != null )
            {
                string modType = (senseCon.ModType == ConnectKeyPAM4Module.ModulationType.NRZ) ? "NRZ" : "PAM4";
                Models.GetModel( "SetSQA" ).Send( ":SENSe:MODulation:TYPE " + modType, ParamBase.ModType.ED );
            }

            // クロック周波数
            try
            {
                // The reply is not used, but a ScpiCommandException from this query skips the rate
                // setting and goes to the catch block.
                base.Model.Query( ":INPut:CLOCk:SELection?", ParamBase.ModType.ED, 30000u );
                // FULL is sent only when the ED connect key is a ConnectKeyPAM4Module; a missing
                // key or a key of another type gives HALF.
                if ( senseCon != null )
                {
                    base.Model.Send( ":SYSTem:OUTPut:CRATe FULL", ParamBase.ModType.PPG );
                }
                else
                {
                    base.Model.Send( ":SYSTem:OUTPut:CRATe HALF", ParamBase.ModType.PPG );
                }
            }
            catch ( ScpiCommandException )
            {
                // バックエンドでは通知しない
                if ( ScpiPackBase.IsRemote() == false )
                {
                    string msg = "Failed to set output clock rate.";

                    Conts.ShowMessageBox( msg, "caution", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
                }
                // The exception is thrown both locally and remotely, so
                // base._ConnectCustomFunction is not reached, and the error is reported against
                // the ED module.
                throw new ModuleManager.ModuleBadConditionException( ParamBase.ModType.ED, "Failed PPG clock output Setting." );
            }

            // The base hook runs last, after the module settings above.
            base._ConnectCustomFunction();
        }
    }
}
