/*
 * Sets up the PCIe link sequence plug-in and tears it down again. `CreatePlugIn` registers the
 * user control, the option view, the controllers, the SCPI pack and five measurement states. It
 * then runs the startup SQA transaction and hands three delegates to `JTLPlugIn`. Those delegates
 * start a measurement through a custom event, save and disable the enable state of seven models,
 * and restore it. `FinishPlugin` stops the measurement task and clears the delegates.
 */
using Framework;
using Framework.Remotes;
using ElleVan;

namespace SeqPCIe
{
	public class PCIePlugIn : PlugInInterface
	{
        public void CreatePlugIn()
        {
            // ----------
            // User Interfaceの作成
            var form = new View.UserControlSeqPCIe();
            // The form is created first and passed to `JTLPlugIn.Create`, and the same instance is
            // registered under "UserControlSeqPCIe".
            JTLPlugIn.Create( "MX183000A - PCIe Link Sequence", form );

            Conts.SetUserControl( "UserControlSeqPCIe", form );                    // ユーザーコントロールの登録 ( 変更不要 )
            Conts.SetView( "SeqPCIe_Option", new View.SeqPCIe_Option() );          // Optionビューの登録 ( 変更不要 )

            // ----------
            // コントローラの登録
            Conts.SetCont( new Controller.Cont_SeqPCIeConfig    ( "SeqPCIeConfig"     ) );
            Conts.SetCont( new Controller.Cont_SeqPCIe          ( "SeqPCIe"           ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeResultBerMeas ( "SeqPCIeBerMeas" ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_PtnOnly  ( "SeqPCIeEdit_PtnOnly" ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G1Cfg    ( "SeqPCIeEdit_G1Cfg"   ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G2Cfg    ( "SeqPCIeEdit_G2Cfg"   ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G2Rcvy   ( "SeqPCIeEdit_G2Rcvy"  ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G3Cfg    ( "SeqPCIeEdit_G3Cfg"   ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G3Rcvy   ( "SeqPCIeEdit_G3Rcvy"  ) );
            Conts.SetCont( new Controller.Cont_SeqPCIeEdit_G4Rcvy   ( "SeqPCIeEdit_G4Rcvy"  ) );

            // ----------
            // SCPIパックの登録
            Models.AddScpiPack( new SCPI.ScpiPackSeqPCIe( "SeqPCIe" ) );

            // ----------
            // Task:MeasSeqPCIeの生成
            Meas.SetLinkState( Meas.LState.Separate );

            // Two groups of states are added, Sequence (idle, measure, set) and BerMeas (idle,
            // measure), after the link state is set to Separate.
            Meas.Add( new Measure.Sequence.StateIdle() );
            Meas.Add( new Measure.Sequence.StateMeasure() );
            Meas.Add( new Measure.Sequence.StateSet() );
            Meas.Add( new Measure.BerMeas.StateIdle() );
            Meas.Add( new Measure.BerMeas.StateMeasure() );

            // ----------
            // 起動時に、このアプリケーションからSQA設定を行う
            {
                // Runs the "ChangeCDRParameterConditionForOpt22" transaction on the "SetSQA" model
                // once, during plug-in creation.
                Models.GetModel( "SetSQA" ).ExecuteTransaction( "ChangeCDRParameterConditionForOpt22" );
            }

            // ----------
            // カスタム測定処理Delegate化
            JTLPlugIn.SetCustomMeasureDelegate( StartSequence );
            JTLPlugIn.SetEnableEventDelegate( RecallEnable );
            JTLPlugIn.SetDisableEventDelegate( StoreEnableParamsAndSetDisable );
        }

        // ----------
        public void FinishPlugin()
        {
            // Stop, flush, unlink "Meas_SeqPCIe", then flush again; a `RemoteElementException`
            // from any step skips the rest of the block.
            try
            {
                Meas.Stop();
                Meas.FlushTask();
                Meas.Unlink( "Meas_SeqPCIe" );
                Meas.FlushTask();
            }
            catch ( RemoteElementException )
            {
                // 多重分割保護
            }

            // Runs even after a caught `RemoteElementException`, so the delegates set in
            // `CreatePlugIn` are always removed.
            JTLPlugIn.EraseDelegate();
        }

        // ----------
        public void StartSequence( StateBase statebase )
        {
            // シーケンスタスクに測定開始を通知する
            Meas.CustomEvent( "Meas_SeqPCIe" );
        }

        // ----------
        public void RecallEnable()
        {
            // Restores the enable state saved by `StoreEnableParamsAndSetDisable` for the same
            // seven models. "SeqPCIeConfig", "SeqPCIeBerMeas" and "SeqPCIeEdit_PtnOnly" are not in
            // this list.
            Models.RecallEnableParams( "SeqPCIe" );
            Models.RecallEnableParams( "SeqPCIeEdit_G1Cfg" );
            Models.RecallEnableParams( "SeqPCIeEdit_G2Cfg" );
            Models.RecallEnableParams( "SeqPCIeEdit_G2Rcvy" );
            Models.RecallEnableParams( "SeqPCIeEdit_G3Cfg" );
            Models.RecallEnableParams( "SeqPCIeEdit_G3Rcvy" );
            Models.RecallEnableParams( "SeqPCIeEdit_G4Rcvy" );
        }

        // ----------
        public void StoreEnableParamsAndSetDisable()
        {
            // Every model's enable state is stored before any model is disabled, so `RecallEnable`
            // gets the state from before the disable step.
            Models.StoreEnableParams( "SeqPCIe" );
            Models.StoreEnableParams( "SeqPCIeEdit_G1Cfg" );
            Models.StoreEnableParams( "SeqPCIeEdit_G2Cfg" );
            Models.StoreEnableParams( "SeqPCIeEdit_G2Rcvy" );
            Models.StoreEnableParams( "SeqPCIeEdit_G3Cfg" );
            Models.StoreEnableParams( "SeqPCIeEdit_G3Rcvy" );
            Models.StoreEnableParams( "SeqPCIeEdit_G4Rcvy" );

            Models.SetDisableParams( "SeqPCIe" );
            Models.SetDisableParams( "SeqPCIeEdit_G1Cfg" );
            Models.SetDisableParams( "SeqPCIeEdit_G2Cfg" );
            Models.SetDisableParams( "SeqPCIeEdit_G2Rcvy" );
            Models.SetDisableParams( "SeqPCIeEdit_G3Cfg" );
            Models.SetDisableParams( "SeqPCIeEdit_G3Rcvy" );
            Models.SetDisableParams( "SeqPCIeEdit_G4Rcvy" );
        }
    }
}
