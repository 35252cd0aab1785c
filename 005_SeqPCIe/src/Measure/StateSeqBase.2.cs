/*
 * Shared base for the sequence and BER measurement states, holding the steps they reuse. It gives
 * empty defaults for the state handlers, plus helpers that start and stop the ED over SCPI,
 * restart the sequence, step the edit-address reset, drive the BER progress bar, and lock or
 * unlock the sequence and edit parameters. StopMeas and FinishSequence both end a run by stopping
 * the timers, setting the current state to idle and calling Abort, in that order. Unlink ends a
 * run by going through StopMeas.
 */
using System.Windows.Forms;
using System.Drawing;

using Framework;
using Framework.Param;
using ElleVan;
using ElleVan.View;
using SeqPCIe.Controller;
using SeqPCIe.Model;

namespace SeqPCIe.Measure
{
    internal class StateSeqBase : StateBase
    {
        public StateSeqBase(Meas.State type, string key) :
            base(type, key)
        {
        }

        public override void Start()
        {
        }

        public override void Stop()
        {
        }

        /// <summary>
        /// Sets the current state to STATE_BerMeas and then runs StopMeas, which leaves it at
        /// STATE_Idle; a subclass that overrides StopMeas sees STATE_BerMeas while its version
        /// runs.
        /// </summary>
        public override void Unlink()
        {
            Meas.SetCurrentState(Meas.State.STATE_BerMeas);
            StopMeas();
        }

        public override void WaitingTimer()
        {
        }

        public override void SettlingTimer()
        {
        }

        public override void GaitingTimer()
        {
        }

        public override void FourthTimer()
        {
        }

        public override void FifthTimer()
        {
        }

        public override void CustomEvent()
        {
        }

        public virtual void StopMeas()
        {
            // The link goes idle and SequenceStart is cleared to 0 before the current LTSSM state
            // is queried. After that, the loopback monitor shows Electrical Idle and all
            // parameters are unlocked.
            Meas.SetLinkState(Meas.LState.STATE_Idle);
            Models.GetParamEnum("SeqPCIeConfig", "SequenceStart").SetText("0");
            Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("PCIeCurrentLtssmState", 30000);
            UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Electrical Idle", Color.White);
            SetEnable();
            // Same closing order as FinishSequence and the BER finish: stop the timers, set
            // STATE_Idle, then call Abort.
            Meas.StopTimers();
            Meas.SetCurrentState(Meas.State.STATE_Idle);
            Abort();
        }

        public virtual void FinishSequence()
        {
            // The BER status is shown only when the Jtolk state is not STATE_Measure. The text is
            // " Loopback Active" followed by the status string, in the color from
            // queryEdStatusColor.
            if (Meas.GetJtolkState() != Meas.JState.STATE_Measure)
            {
                BERResultForStatus ret = queryBerResult();
                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Loopback Active" + queryEdStatusString(ret), queryEdStatusColor(ret));

            }
            Meas.StopTimers();
            Meas.SetCurrentState(Meas.State.STATE_Idle);
            Abort();
        }

        public void StartSequcence()
        {
            // The same Jtolk condition as in FinishSequence decides whether " Sequence Started" is
            // shown.
            if (Meas.GetJtolkState() != Meas.JState.STATE_Measure)
            {
                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Sequence Started", Color.White);
            }
            ParamEnum paramStart = Models.GetParamEnum("SeqPCIeConfig", "SequenceStart");            
            // Writing 0 before 1 means SequenceStart always goes from 0 to 1, even when it already
            // held 1.
            paramStart.SetText("0");
            paramStart.SetText("1");
        }

        public void ResetEditAddress() 
        {
            // RESET施行
            ParamULong paramReset = (ParamULong)Models.GetParamNum("SeqPCIe", "SeqReset");
            // Writes every value from 1 up to the parameter's maximum in turn; for example, a
            // maximum of 3 writes "1", "2", "3", and a maximum below 1 writes nothing.
            for (int i = 1; i <= paramReset.GetMax(); i++)
            {
                paramReset.SetText(i.ToString());
            }
        }

        public void EdMeasStart()
        {
            // ED測定 START
            Send(":SENSe:MEASure:STARt", ParamBase.ModType.Polling);

            // The alarm state query follows the start command with a timeout of 30000, the same
            // pair that EdMeasStop uses after stopping.
            Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.Polling, 30000);
        }

        public void EdMeasStop()
        {
            // ED測定 STOP                
            Send(":SENSe:MEASure:STOP", ParamBase.ModType.Polling);

            Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.Polling, 30000);
        }

        public void UpdateProgressBar(int num)
        {
            // num is written as text, so 50 becomes "50", and the SeqPCIeBerMeas controller's view
            // is then refreshed.
            ParamNum ProgressBerMeasurement = Models.GetParamNum("SeqPCIeBerMeas", "ProgressBerMeasurement");
            ProgressBerMeasurement.SetText(num.ToString());

            ContBase cont = Conts.GetCont("SeqPCIeBerMeas");
            cont.UpdateView();
        }

        /// <summary>
        /// 各シーケンス画面のパラメータEnable状態にする
        /// </summary>
        public void SetEnable()
        {
            // The sequence screen is toggled first, then the parameters of the six edit models
            // from G1Cfg to G4Rcvy. SetDisable repeats this same list, so the two lists must stay
            // matched.
            _SetEnableDisableForPCIeSequence(true);
            Models.SetEnableParams("SeqPCIeEdit_G1Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G2Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G3Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G2Rcvy");
            Models.SetEnableParams("SeqPCIeEdit_G3Rcvy");
            Models.SetEnableParams("SeqPCIeEdit_G4Rcvy");
        }

        /// <summary>
        /// 各シーケンス画面のパラメータDisable状態にする
        /// </summary>
        public void SetDisable()
        {
            // Mirror of SetEnable: the same seven steps in the same order, each switched to
            // disable.
            _SetEnableDisableForPCIeSequence(false);
            Models.SetDisableParams("SeqPCIeEdit_G1Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G3Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G3Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G4Rcvy");
        }

        /// <summary>
        /// PCIeSequence画面のパラメータEnable/Disable状態にする
        /// </summary>
        /// <param name="enbl">有効フラグ</param>
        private void _SetEnableDisableForPCIeSequence(bool enbl)
        {
            // The direct cast requires the controller registered as SeqPCIe to be a Cont_SeqPCIe.
            Cont_SeqPCIe contSeqPCIe = (Cont_SeqPCIe)Conts.GetCont("SeqPCIe");
            
            contSeqPCIe.SetEnableforSequence(enbl);

            Models.GetParam("SeqPCIe", "OperationBitratePpg").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LoopbackThrough").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LinkNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LaneNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DisableScrambling").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "FtsNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "FullSwing").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LowFrequency").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SrisOnOff").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SkpInsert").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SkpLengthG3_4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SkpIntervalG3_4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SkpLengthG1_2").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "SkpIntervalG1_2").SetEnable(enbl);

            Models.GetParam("SeqPCIe", "LoopbackEntryTsPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "PollingActiveTsPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ResetEieosInterval").SetEnable(enbl);

            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);

            string ppg = Models.GetParam("SeqPCIe", "OperationBitratePpg").ToString();
            // InsertDelaySymbolCPtn is toggled only when OperationBitratePpg reads "0" or "1"; for
            // any other value its enable state is left unchanged.
            if (ppg == "0" || ppg == "1")
            {
                Models.GetParam("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(enbl);
            }
        }

        /// <summary>
        /// PCIeSequence画面のパラメータEnable/Disable状態にする
        /// </summary>
        /// <param name="enbl">有効フラグ</param>
        public void SetEnableDisableForPCIeSequencePattern(bool enbl)
        {
            // These are the same four pattern parameters as at the end of
            // _SetEnableDisableForPCIeSequence; the BER measurement toggles them alone while the
            // link is up.
            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);
        }
    }
}
