/*
 * Base for the states that send a sequence: it starts, stops and finishes a PCIe sequence on the
 * instrument, and it locks or unlocks the related settings around that run. The timer and event
 * overrides are empty, so derived states override only the handlers they need. StartSequcence
 * pulses the SequenceStart parameter. StopMeas clears that parameter, queries the LTSSM state,
 * re-enables the settings, stops the timers and returns the measurement to idle and unlinked
 * before aborting. SetEnable and SetDisable share one private helper, so both touch the same
 * SeqPCIe parameters and the same seven edit models.
 */
using System.Windows.Forms;
using Framework;
using Framework.Param;
using State = Framework.Meas.State;
using LState = Framework.Meas.LState;
using ModuleManager = Framework.Models.ModuleManager;


namespace SeqPCIe.Measure
{
    class StateSendBase : StateBase
    {
        public StateSendBase(State type, string key) : base(type, key)
        {
        }

        public override void Start()
        {
        }
        public override void Stop()
        {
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

        public override void Unlink()
        {
        }

        // シーケンス停止時の処理
        public virtual void StopMeas()
        {
            // The start flag is cleared before the PCIeCurrentLtssmState query, which is sent with
            // a 30000 timeout.
            ParamEnum seq_start = Models.GetParamEnum("SeqPCIeConfig", "SequenceStart");
            seq_start.SetText("0");
            Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("PCIeCurrentLtssmState", 30000);

            // Enable戻し
            SetEnable();
            // Timers are stopped before the state returns to S_Idle and the link to L_Unlinked,
            // and Abort runs last, after all of these resets.
            Meas.StopTimers();

            // 測定状態を前に戻す
            Meas.SetCurrentState(State.S_Idle);
            Meas.SetLinkState(LState.L_Unlinked);

            Abort();
        }

        // シーケンス終了時の処理
        public virtual void FinishSequence()
        {
            // Unlike StopMeas, this stops the timers and aborts only. It leaves SequenceStart, the
            // enable state and the current state as they are, so overrides such as
            // StateMeasure.FinishSequence add their own steps before calling it.
            Meas.StopTimers();
            Abort();
        }

        // シーケンスの開始
        public void StartSequcence()
        {
            // Writing 0 and then 1 makes each call produce a 0-to-1 transition, even when the flag
            // already reads 1.
            ParamEnum seq_start = Models.GetParamEnum("SeqPCIeConfig", "SequenceStart");
            seq_start.SetText("0");
            seq_start.SetText("1");
        }

        public void ResetEditAddress()
        {
            // Every value from 1 up to the parameter's maximum is written in order. A maximum of 3
            // writes 1, 2 and 3, and a maximum below 1 writes nothing. The cast requires SeqReset
            // to be a ParamULong.
            ParamULong seq_reset = (ParamULong)Models.GetParamNum("SeqPCIe", "SeqReset");
            for (int i = 1; i <= seq_reset.GetMax(); ++i)
            {
                seq_reset.SetText(i.ToString());
            }
        }

        // SEQシーケンス実行中にイネーブルにできないもの
        public void SetEnable()
        {
            // The shared helper runs before the edit models change, and SetDisable keeps the same
            // order, so the two methods mirror each other.
            _SetEnableDisableForPCIeSequence(true);

            Models.SetEnableParams("SeqPCIeEdit_G1Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G2Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G3Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G4Cfg");
            Models.SetEnableParams("SeqPCIeEdit_G2Rcvy");
            Models.SetEnableParams("SeqPCIeEdit_G3Rcvy");
            Models.SetEnableParams("SeqPCIeEdit_G4Rcvy");
        }

        // SEQシーケンス実行中にディスぇブルにするもの
        public void SetDisable()
        {
            _SetEnableDisableForPCIeSequence(false);

            Models.SetDisableParams("SeqPCIeEdit_G1Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G3Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G4Cfg");
            Models.SetDisableParams("SeqPCIeEdit_G2Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G3Rcvy");
            Models.SetDisableParams("SeqPCIeEdit_G4Rcvy");
        }

        /// <summary>
        /// Toggles the sequence controller together with a fixed list of SeqPCIe parameters. Some
        /// entries are conditional, so after an enable those entries may keep whatever state they
        /// had before.
        /// </summary>
        void _SetEnableDisableForPCIeSequence(bool enbl)
        {
            (Conts.GetCont("SeqPCIe") as SeqPCIe.Controller.Cont_SeqPCIe).SetEnableforSequence(enbl);

            Models.GetParam("SeqPCIe", "OperationBitratePpg").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LoopbackThrough").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LinkNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LaneNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "FtsNumber").SetEnable(enbl);
            
            Models.GetParam("SeqPCIe", "FullSwing").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LowFrequency").SetEnable(enbl);

            Models.GetParam("SeqPCIe", "SkpInsert").SetEnable(enbl);
            // SkpRemove is toggled only when a PPG module exists and its name starts with the
            // checked prefix. A missing module yields null, and null compared with true is false.
            if ((ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                Models.GetParam("SeqPCIe", "SkpRemove").SetEnable(enbl);
            }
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
            Models.GetParam("SeqPCIe", "UserTestTxPtnOther").SetEnable(enbl);

            // The parameter's text is compared, so only bitrate values "0" and "1" toggle
            // InsertDelaySymbolCPtn and DisableScrambling. With any other value, those two keep
            // their previous enable state.
            string bitrate = Models.GetParam("SeqPCIe", "OperationBitratePpg").ToString();
            if((bitrate == "0") || (bitrate == "1"))
            {
                Models.GetParam("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(enbl);
                Models.GetParam("SeqPCIe", "DisableScrambling").SetEnable(enbl);
            }
        }

        public void SetEnableDisableForBERMeasPattern(bool enbl)
        {
            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);

            Models.GetParam("SeqPCIe", "UserTestTxPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);
            if ((ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                ParamBase LoopbackPresetEnable = Models.GetParam("SeqPCIe", "LoopbackPresetEnable");
                LoopbackPresetEnable.SetEnable(enbl);

                // LoopbackPreset is toggled only when LoopbackPresetEnable currently reads "1".
                // Disabling while it reads anything else leaves LoopbackPreset untouched.
                string loopbackpreset = LoopbackPresetEnable.ToString();
                if (loopbackpreset == "1")
                {
                    Models.GetParam("SeqPCIe", "LoopbackPreset").SetEnable(enbl);
                }
            }
        }
    }
}
