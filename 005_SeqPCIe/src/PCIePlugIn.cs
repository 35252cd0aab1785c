/*
 * Registers a PCIe link-sequence plug-in with the host framework and handles its shutdown and
 * enable/disable switching. CreatePlugIn runs the setup in a fixed order. It registers the user
 * control, option views and controllers, then prepares the equipment-setup model and the SCPI
 * pack. It resets the link and BER states, adds the state objects and runs an SQA transaction.
 * Finally it hands three methods to JTLPlugIn as delegates. FinishPlugin stops and unlinks the
 * measurement and removes those delegates. RecallEnable and StoreEnableParamsAndSetDisable act on
 * the same eight model names.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Framework;
using ElleVan;

namespace SeqPCIe {
    /// <summary>
    /// Implements the framework's plug-in contract, so the host calls CreatePlugIn at load and
    /// FinishPlugin at exit.
    /// </summary>
    public class PCIePlugIn : PlugInInterface {
        /// <summary>
        /// PlugInＤＬＬ読み込み
        /// </summary>
        public void CreatePlugIn() {
            // プラグインインスタンス生成
            var control = new View.UserControlSeqPCIe();

            // PlugIn登録
            JTLPlugIn.Create("MX183000A - PCIe Link Sequence", control);

            // 画面登録
            Conts.SetUserControl("UserControlSeqPCIe", control);

            // オプション登録
            Conts.SetView("SeqPCIe_Option", new View.SeqPCIe_Option());
            // Views are keyed by string, and other code looks them up by these names.
            Conts.SetView("BERMonitor", new View.BERMonitor());

            // コントローラをセット
            Conts.SetCont(new Controller.Cont_SeqPCIeConfig("SeqPCIeConfig"));
            Conts.SetCont(new Controller.Cont_SeqPCIe("SeqPCIe"));
            Conts.SetCont(new Controller.Cont_SeqPCIeResultBerMeas("SeqPCIeBerMeas"));
            Conts.SetCont(new Controller.Cont_SeqPCIeResultLink("SeqPCIeResultLink"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_PtnOnly("SeqPCIeEdit_PtnOnly"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G1Cfg("SeqPCIeEdit_G1Cfg"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G2Cfg("SeqPCIeEdit_G2Cfg"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G2Rcvy("SeqPCIeEdit_G2Rcvy"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G3Cfg("SeqPCIeEdit_G3Cfg"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G3Rcvy("SeqPCIeEdit_G3Rcvy"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G4Cfg("SeqPCIeEdit_G4Cfg"));
            Conts.SetCont(new Controller.Cont_SeqPCIeEdit_G4Rcvy("SeqPCIeEdit_G4Rcvy"));
            Conts.SetCont(new Controller.Cont_SeqPCIe_EquipmentSetup("SeqPCIe_EquipmentSetup"));

            // 利用できるモジュールの検出
            Model.Model_SeqPCIe_EquipmentSetup modelEquipmentSetup = (Model.Model_SeqPCIe_EquipmentSetup)Models.GetModel("SeqPCIe_EquipmentSetup");
            // Runs only after every controller above has been registered.
            modelEquipmentSetup.SetupUseableModule();

            // SCPIパック登録
            Models.AddScpiPack(new SCPI.ScpiPackSeqPCIe("SeqPCIe"));

            // リンクアップ有無を示すステートを無しにしておく
            Meas.SetLinkState(Meas.LState.L_None);

            // リンクシーケンス用ステート追加
            Meas.Add(new Measure.Sequence.StateIdle());
            // Sequence states are added only after the link state has been set to none.
            Meas.Add(new Measure.Sequence.StateMeasure());
            Meas.Add(new Measure.Sequence.StateSet());

            // BER測定保守用ステートを無しにしておく
            Meas.SetBerMeasState(Meas.BState.B_None);
            // BER測定用ステート追加
            Meas.Add(new Measure.BerMeas.StateIdle());
            // The BER states go in after the BER state is reset, mirroring the sequence block
            // above.
            Meas.Add(new Measure.BerMeas.StateMeasure());

            // 起動時に、このアプリケーションからSQA設定を行う
            Models.GetModel("SetSQA").ExecuteTransaction("ChangeCDRParameterConditionForOpt22");

            // From here the framework can call back into the three public methods below.
            JTLPlugIn.SetCustomMeasureDelegate(StartSequence);
            JTLPlugIn.SetEnableEventDelegate(RecallEnable);
            JTLPlugIn.SetDisableEventDelegate(StoreEnableParamsAndSetDisable);
        }

        /// <summary>
        /// PlugInDLL終了処理
        /// Framework終了時にコールされる
        /// </summary>
        public void FinishPlugin() {
            // Any other exception type escapes this block and skips EraseDelegate.
            try {
                Meas.Stop();
                Meas.FlushTask();
                Meas.Unlink("Meas_SeqPCIe");
                Meas.FlushTask();
            }
            catch (Framework.Remotes.RemoteElementException e) {
                // Debug.Assert fires only in debug builds, and in release builds the exception is
                // swallowed. Either way the method continues to EraseDelegate.
                Debug.Assert(false, e.Message + e.StackTrace);
            }
            JTLPlugIn.EraseDelegate();
        }

        /// <summary>
        /// Raises the custom event by the same name that FinishPlugin later unlinks.
        /// </summary>
        public void StartSequence(Framework.StateBase statebase) {
            Meas.CustomEvent("Meas_SeqPCIe");
        }

        public void RecallEnable() {

            // Restores, for the same eight models, the enable parameters saved by
            // StoreEnableParamsAndSetDisable.
            Models.RecallEnableParams("SeqPCIe");
            Models.RecallEnableParams("SeqPCIeEdit_G1Cfg");
            Models.RecallEnableParams("SeqPCIeEdit_G2Cfg");
            Models.RecallEnableParams("SeqPCIeEdit_G2Rcvy");
            Models.RecallEnableParams("SeqPCIeEdit_G3Cfg");
            Models.RecallEnableParams("SeqPCIeEdit_G3Rcvy");
            Models.RecallEnableParams("SeqPCIeEdit_G4Cfg");
            Models.RecallEnableParams("SeqPCIeEdit_G4Rcvy");
        }

        public void StoreEnableParamsAndSetDisable() {

            // Every model is stored before any is disabled, so the saved values are the ones in
            // place before SetDisableParams runs.
            Models.StoreEnableParams("SeqPCIe");
            Models.StoreEnableParams("SeqPCIeEdit_G1Cfg");
            Models.StoreEnableParams("SeqPCIeEdit_G2Cfg");
            Models.StoreEnableParams("SeqPCIeEdit_G2Rcvy");
            Models.StoreEnableParams("SeqPCIeEdit_G3Cfg");
            Models.StoreEnableParams("SeqPCIeEdit_G3Rcvy");
            Models.StoreEnableParams("SeqPCIeEdit_G4Cfg");
            Models.StoreEnableParams("SeqPCIeEdit_G4Rcvy");

            Models.SetDisableParams("SeqPCIe");
            Models.SetDisableParams("SeqPCIeEdit_G1Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G3Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G3Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G4Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G4Rcvy");
        }
    }
}
