/*
 * Entry point that builds the SeqUSB plug-in. CreatePlugIn creates the user control and registers
 * views, controllers, the SCPI command pack and the measurement states, then runs an initial model
 * transaction. FinishPlugin stops the measurement and unlinks it when the plug-in closes.
 * Controllers are looked up later by the keys given here, for example "SeqUSBBerMeas" by the
 * sync-checker handler in the result model.
 */
using Framework;
using static Framework.Remotes;
using Framework.ModuleElements;
using Framework.Param;

using SeqUSB.Controller;
using SeqUSB.Measure.Sequence;
using SeqUSB.Measure.BerMeas;
using SeqUSB.View;
using SeqUSB.Model;
using SeqUSB.SCPI;

namespace SeqUSB
{
    public class USBPlugIn : PlugInInterface
    {
        public void CreatePlugIn()
        {
            var ucSequence = new UserControlSeqUSB();
            // （表示名, UIの実態）
            ElleVan.JTLPlugIn.Create("MX183000A - USB Link Sequence", ucSequence);
            // （描画時の検索用ニックネーム）
            Conts.SetUserControl("UserControlSeqUSB", ucSequence);
            //-----------------------------------------
            // View登録
            //-----------------------------------------
            Conts.SetView("SeqUSB_Option", new SeqUSB_Option());
            Conts.SetView("BERMonitor", new BERMonitor());
            //-----------------------------------------
            // Controller登録
            //-----------------------------------------
            Conts.SetCont(new Cont_SeqUSBConfig("SeqUSBConfig"));
            Conts.SetCont(new Cont_SeqUSB("SeqUSB"));
            // The result model's sync-checker handler fetches this controller by the key
            // "SeqUSBBerMeas" and casts it to this type.
            Conts.SetCont(new Cont_SeqUSBResultBerMeas("SeqUSBBerMeas"));

            // たまたま操作条件の異なる編集区分を別モデルで用意する
            Conts.SetCont(new Cont_SeqUSBEdit_G1("SeqUSBEdit_G1"));
            Conts.SetCont(new Cont_SeqUSBEdit_G2("SeqUSBEdit_G2"));
            Conts.SetCont(new Cont_SeqUSBEdit_PtnOnly("SeqUSBEdit_PtnOnly"));

            //-----------------------------------------
            // SCPI登録
            //-----------------------------------------
            Models.AddScpiPack(new ScpiPackSeqUSB("SeqUSB"));

            //-----------------------------------------
            // (1)(2)(3) STATE登録
            //-----------------------------------------
            Meas.SetLinkState(Meas.LState.L_Unlinked);
            Meas.SetBerMeasState(Meas.BState.B_Idle);
            Meas.SetJtolState(Meas.JState.J_Idle);

            // The Sequence and BerMeas namespaces both define StateIdle and StateMeasure, so the
            // full names decide which set each call adds.
            Meas.Add(new Measure.Sequence.StateIdle());
            Meas.Add(new Measure.Sequence.StateSet());
            Meas.Add(new Measure.Sequence.StateMeasure());             // For LINK state control & BER Measurement

            Meas.Add(new Measure.BerMeas.StateIdle());       // For BER only state
            Meas.Add(new Measure.BerMeas.StateMeasure());    // For BER only state

            //-----------------------------------------
            //    Initialize Model object
            //-----------------------------------------
            Models.GetModel("Measure").ExecuteTransaction("SetDisableModuleED");      // ED 切断
        }
        public void FinishPlugin()
        {
            // A RemoteElementException from any step is swallowed so that closing the plug-in is
            // not interrupted, but the steps after the failing one are skipped.
            try
            {
                // Stop first, then drain queued work, unlink "Meas_SeqUSB" and drain again, so the
                // unlink runs after any pending task.
                Meas.Stop();
                Meas.FlushTask();
                Meas.Unlink("Meas_SeqUSB");
                Meas.FlushTask();
            }
            catch (RemoteElementException)
            {
            }
        }
    }
}
