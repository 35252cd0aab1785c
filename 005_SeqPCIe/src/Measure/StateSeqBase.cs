/*
 * Base for the PCIe sequence states, with empty timer and event hooks plus helpers that subclasses
 * call. StartSequcence pulses the SequenceStart parameter, StartBerMeasure clears the result
 * fields and enters the measure state, and GetMeasResultforBER queries the counts back from the
 * instrument. StopMeas and FinishSequence both stop the timers, return to S_Idle and call Abort.
 * Only StopMeas also clears SequenceStart, re-enables the edit parameters and marks the link
 * unlinked. Which parameters get enabled depends on the installed module names, module options and
 * the chosen bitrate, all read again on each call.
 */
using System.Drawing;
using Framework;
using Framework.Param;

namespace SeqPCIe.Measure
{
    /// <summary>
    /// ステート基底クラス
    /// </summary>
    class StateSeqBase : Framework.StateBase
    {
        /// <summary>
        /// Tells StartBerMeasure whether BerMonitor has already been switched on for a repeating
        /// measurement cycle; in this class it is cleared only by the constructor.
        /// </summary>
        protected bool m_Repeating;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">ステートタイプ</param>
        /// <param name="key">ステートキー</param>
        public StateSeqBase(Framework.Meas.State type, string key)
            : base(type, key)
        {
            m_Repeating = false;
        }

        public override void Start()
        {
        }

        /// <summary>
        /// 測定の停止
        /// </summary>
        public override void Stop()
        {
        }

        /// <summary>
        /// The state is set to S_Measure first, but StopMeas sets it to S_Idle later, so after
        /// Unlink the state is S_Idle and the link is L_Unlinked.
        /// </summary>
        public override void Unlink()
        {
            //ステート更新
            Meas.SetCurrentState(Meas.State.S_Measure);

            //停止処理
            StopMeas();
        }
        #endregion

        #region 定周期通信函数
        /// <summary>
        /// A::ウェイティングタイマ満了処理タイミング
        /// </summary>
        public override void WaitingTimer()
        {
        }

        /// <summary>
        /// B::セトリングタイマ満了処理タイミング
        /// </summary>
        public override void SettlingTimer()
        {
        }

        /// <summary>
        /// C::ゲーティングタイマ満了処理タイミング
        /// </summary>
        public override void GaitingTimer()
        {
        }

        /// <summary>
        /// D::4thタイマ満了処理タイミング
        /// </summary>
        public override void FourthTimer()
        {
        }

        /// <summary>
        /// E::5thタイマ満了処理タイミング
        /// </summary>
        public override void FifthTimer()
        {
        }
        #endregion

        #region カスタムイベント
        /// <summary>
        /// カスタムイベント
        /// </summary>
        public override void CustomEvent()
        {
        }
        #endregion

        #region ユーザー定義関数
        /// <summary>
        /// 測定の停止
        /// </summary>
        public virtual void StopMeas()
        {
            // Writing "0" here undoes the 0-then-1 pulse that StartSequcence writes.
            Framework.Models.GetParamEnum("SeqPCIeConfig", "SequenceStart").SetText("0");

            // Reads back the current LTSSM state through the model's named query, with a 30000
            // timeout, before the monitor text is replaced.
            Framework.Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("PCIeCurrentLtssmState", 30000);

            UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Electrical Idle", Color.White);

            // Gives back the parameters that SetDisable locked, so each stop leaves the edit pages
            // editable again.
            SetEnable();

            Meas.StopTimers();

            Meas.SetCurrentState(Meas.State.S_Idle);

            Meas.SetLinkState(Meas.LState.L_Unlinked);

            // Abort comes last, after the timers are stopped and the state and link state are
            // reset.
            Abort();
        }

        /// <summary>
        /// シーケンス完了
        /// </summary>
        public virtual void FinishSequence()
        {
            // The monitor text is left as it is while JTOL runs it as custom processing. The sequence is
            // still finished either way.
            if (Meas.GetJtolkState() != Meas.JState.J_CustomProcessing)
            {
                // The BER result is queried once and passed to both helpers, so the status text
                // and its colour come from the same reading.
                BERResultForStatus result = queryBerResult();

                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Loopback Active" + queryEdStatusString(result),
                                   queryEdStatusColor(result));

            }

            // Unlike StopMeas, this leaves SequenceStart, parameter enabling and the link state
            // unchanged.
            Meas.StopTimers();

            Meas.SetCurrentState(Meas.State.S_Idle);

            Abort();
        }

        /// <summary>
        /// Start Sequcence
        /// </summary>
        public void StartSequcence()
        {
            if (Meas.GetJtolkState() != Meas.JState.J_CustomProcessing)
            {
                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Sequence Started", Color.White);
            }

            // The parameter is written "0" and then "1" on every call, so it passes through 0
            // before reaching 1 even when it already held 1.
            Framework.Param.ParamEnum sequenceStart = Models.GetParamEnum("SeqPCIeConfig", "SequenceStart");
            sequenceStart.SetText("0");
            sequenceStart.SetText("1");
        }

        /// <summary>
        /// Reset Edit Page's Address
        /// </summary>
        public void ResetEditAddress()
        {
            // Writes every value from 1 up to the parameter's maximum in turn; with a maximum of 3
            // it writes "1", "2", "3" and ends holding 3, and with a maximum below 1 it writes
            // nothing.
            Framework.Param.ParamULong seqReset = (Framework.Param.ParamULong)Framework.Models.GetParamNum("SeqPCIe", "SeqReset");

            for (int i = 1; i <= seqReset.GetMax(); i++)
            {
                seqReset.SetText(i.ToString());
            }
        }

        /// <summary>
        /// start error detector measurement
        /// </summary>
        public void EdMeasStart()
        {
            // The send and the ED alarm-state query run in this order on the ED module.
            Send(":SENSe:MEASure:STARt", ParamBase.ModType.ED);
            Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED); // wait complete ED measure start
        }

        /// <summary>
        /// stop error detector measurement
        /// </summary>
        public void EdMeasStop()
        {
            // Mirrors EdMeasStart with the stop command, followed by the same alarm-state query.
            Send(":SENSe:MEASure:STOP", ParamBase.ModType.ED);
            Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED); // wait complete ED measure stop
        }

        /// <summary>
        /// The value is written as text with no range check, then the BerMeas view is redrawn so
        /// the bar shows the new value at once.
        /// </summary>
        public void UpdateProgressBar(int num)
        {
            Framework.Param.ParamNum progressBarNum = Models.GetParamNum("SeqPCIeBerMeas", "ProgressBerMeasurement");

            progressBarNum.SetText(num.ToString());

            Framework.ContBase cont = Framework.Conts.GetCont("SeqPCIeBerMeas");
            cont.UpdateView();
        }

        /// <summary>
        /// set paramenter group enable
        /// </summary>
        public void SetEnable()
        {
            // The sequence-level parameters are switched first, then the seven edit groups: G1 to
            // G4 configuration and G2 to G4 recovery.
            _SetEnableDisableForPCIeSequence(true);

            Framework.Models.SetEnableParams("SeqPCIeEdit_G1Cfg");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G2Cfg");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G3Cfg");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G4Cfg");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G2Rcvy");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G3Rcvy");
            Framework.Models.SetEnableParams("SeqPCIeEdit_G4Rcvy");
        }

        /// <summary>
        /// set parameter group disable
        /// </summary>
        public void SetDisable()
        {
            // Same order and groups as SetEnable, with every call disabling instead.
            _SetEnableDisableForPCIeSequence(false);

            Framework.Models.SetDisableParams("SeqPCIeEdit_G1Cfg");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G2Cfg");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G3Cfg");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G4Cfg");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G2Rcvy");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G3Rcvy");
            Framework.Models.SetDisableParams("SeqPCIeEdit_G4Rcvy");
        }

        /// <summary>
        /// Set parameter state(Enable/Disable) for PCIe sequence
        /// </summary>
        /// <param name="enbl">if true, set enable</param>
        private void _SetEnableDisableForPCIeSequence(bool enbl)
        {
            ((Controller.Cont_SeqPCIe)Framework.Conts.GetCont("SeqPCIe")).SetEnableforSequence(enbl);

            // PPG
            Models.GetParam("SeqPCIe", "OperationBitratePpg").SetEnable(enbl);
            // The parameters outside any condition always take the value of enbl. The conditional
            // ones below are touched only when their condition holds at this call; otherwise they
            // keep whatever state they had.
            Models.GetParam("SeqPCIe", "LoopbackThrough").SetEnable(enbl);
            // LTSSM
            Models.GetParam("SeqPCIe", "LinkNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LaneNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "FtsNumber").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "FullSwing").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "LowFrequency").SetEnable(enbl);

            Models.GetParam("SeqPCIe", "SkpInsert").SetEnable(enbl);
            // The null-conditional call makes a missing PPG module count as false, so SkpRemove is
            // then left untouched.
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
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
            Models.GetParam("SeqPCIe", "LinkLaneLinkLtssmUpstream").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DeemphasisForGen2").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "HostRxPresetHintGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "HostTxPresetGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "HostRxPresetHintGen4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "HostTxPresetGen4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTUsePresetGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTRxPresetHintGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTTxPresetGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTUsePresetGen4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTRxPresetHintGen4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "DUTTxPresetGen4").SetEnable(enbl);

            // Pattern Setup
            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);

            // This test reads OperationBitratePpg, while the CTLE test below reads
            // OperationBitrate; only text values "0" and "1" reach the two pattern options.
            string operationBitrateindex = Models.GetParam("SeqPCIe", "OperationBitratePpg").ToString();
            if (operationBitrateindex == "0" || operationBitrateindex == "1")
            {
                Models.GetParam("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(enbl);
                Models.GetParam("SeqPCIe", "DisableScrambling").SetEnable(enbl);
            }

            // This block runs only for a PPG whose module name starts with the given prefix.
            // Inside it, LoopbackPreset follows enbl only while LoopbackPresetEnable currently
            // reads "1".
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                // for 16G
                Framework.Param.ParamBase lpPresetEnParam = Models.GetParam("SeqPCIe", "LoopbackPresetEnable");
                lpPresetEnParam.SetEnable(enbl);
                if (lpPresetEnParam.ToString() == "1") //Enable
                {
                    Models.GetParam("SeqPCIe", "LoopbackPreset").SetEnable(enbl);
                }

                Models.GetParam("SeqPCIe", "SkpDoubleG3_4").SetEnable(enbl);
                Models.GetParam("SeqPCIe", "SkpDoubleG1_2").SetEnable(enbl);
                Models.GetParam("SeqPCIe", "TxDefaultPresetForGen1").SetEnable(enbl);
                Models.GetParam("SeqPCIe", "EieosFor16G").SetEnable(enbl);
            }

            // Both branches need the ED name prefix; the module must also report option 11 or
            // option 21. A missing ED module makes the test false.
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(11)) ||
                (Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(21)))
            {
                Framework.Param.ParamBase operationBitrateParam = Models.GetParam("SeqPCIe", "OperationBitrate");
                if (operationBitrateParam.ToString() == "2" ||  // Gen3 == 2
                    operationBitrateParam.ToString() == "3")    // Gen4 == 3
                {
                    Models.GetParam("SeqPCIe", "SetCTLEValue").SetEnable(enbl);
                }
            }

            // Sequence Auto Search
            Models.GetParam("SeqPCIe", "SeqAutoSearch").SetEnable(enbl);
        }
        #endregion

        public void SetFpgaPort()
        {
            // The index text must parse as an integer, or int.Parse throws. Index "0" sends REV2
            // and then REV1, index "1" sends REV1 and then REV2, and index "2" sends REV1 and then
            // REV3, so the last command sent is REV(index+1).
            string index = Framework.Models.GetParamEnum("SeqUSB", "UsbOperationBitrate").GetItemIndex();
            if (index == "0")
            {
                //Edit rate Port 
                Send(":LTR:LINK:TARG:DRAT REV2", ParamBase.ModType.PPG);
            }
            else
            {
                Send(":LTR:LINK:TARG:DRAT REV1", ParamBase.ModType.PPG);
            }

            //PPG rate Port 
            Send(":LTR:LINK:TARG:DRAT REV" + (int.Parse(index) + 1).ToString(), ParamBase.ModType.PPG);
        }

        /// <summary>
        /// Set Loopback test no EnableDisable
        /// </summary>
        /// <param name="enbl"></param>
        public void SetEnableDisableForPattern(bool enbl)
        {
            // Covers the pattern selection, the per-generation BER measurement times, the error
            // threshold and the measurement cycle. UserTestTxPtn is not part of this set.
            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "BerMeasurementTimeGen1").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "BerMeasurementTimeGen2").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "BerMeasurementTimeGen3").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "BerMeasurementTimeGen4").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ErrorCountThreshold").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "MeasurementCycle").SetEnable(enbl);
        }

        public void GetMeasResultforBER()
        {
            // The eight queries run one after another, each with a 30000 timeout: the current
            // count, bits and BER, then the accumulated BER, count and bits, then sync loss and
            // clock loss.
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("CurrentEC", 30000);
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("CurrentBits", 30000);
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("CurrentBer", 30000);

            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBer", 30000);
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementEc", 30000);
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementBits", 30000);

            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementSyncLoss", 30000);
            Framework.Models.GetModel("SeqPCIeBerMeas").SendScpiQueryCommand("BerMeasurementClockLoss", 30000);
        }

        public void StartBerMeasure()
        {
            // Both loss checkers are switched off and all eight result strings go back to their
            // defaults before the judge text is set to "---".
            Models.GetParamEnum("SeqPCIeBerMeas", "SyncCheckerOnOff").SetText("0");
            Models.GetParamEnum("SeqPCIeBerMeas", "ClockLossCheckerOnOff").SetText("0");

            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "CurrentEC")).SetDefault();
            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "CurrentBits")).SetDefault();
            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "CurrentBer")).SetDefault();

            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBits")).SetDefault();
            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementEc")).SetDefault();
            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementBer")).SetDefault();

            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementSyncLoss")).SetDefault();
            ((Framework.Param.ParamString)Models.GetParamString("SeqPCIeBerMeas", "BerMeasurementClockLoss")).SetDefault();

            UpdateLoopbackMonitor("SeqPCIeBerMeas", "BerMeasurementJudge", "---", Color.White);

            // A MeasurementCycle of "0" switches BerMonitor on at every call. Any other value
            // switches it on only at the first call, because m_Repeating then stays true.
            if (Models.GetParamEnum("SeqPCIe", "MeasurementCycle").ToString() == "0")
            {
                Framework.Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetText("1");

            }
            else if (m_Repeating == false)
            {
                Framework.Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetText("1");
                m_Repeating = true;
            }

            // The BER sub-state is set before the current state, the same order used in
            // StateIdle.Start.
            Meas.SetBerMeasState(Meas.BState.B_Measure);
            Meas.SetCurrentState(Meas.State.S_Measure);
        }

        public int GetCurrentBerMeasKey()
        {
            // Returns the measurement time value itself rather than a key. The parameter's text
            // must parse as an integer, and it is cast to the Generation enum.
            int txGen = int.Parse(Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").ToString());

            string key = "";
            switch ((Parameters.PCIe.Generation)txGen)
            {
                case Parameters.PCIe.Generation.GEN1:
                    key = "BerMeasurementTimeGen1";
                    break;
                case Parameters.PCIe.Generation.GEN2:
                    key = "BerMeasurementTimeGen2";
                    break;
                case Parameters.PCIe.Generation.GEN3:
                    key = "BerMeasurementTimeGen3";
                    break;
                // Any value other than GEN1, GEN2 or GEN3, including one outside the enum's
                // defined members, falls through to the Gen4 time.
                default:
                    key = "BerMeasurementTimeGen4";
                    break;
            }
            // GetValue's result is cast to int, which drops any fractional part.
            return (int)Models.GetParamNum("SeqPCIe", key).GetValue();
        }

        /// <summary>
        /// Switches a subset of the parameters handled by _SetEnableDisableForPCIeSequence, under
        /// the same conditions: the test patterns, the loopback preset for the matching PPG module,
        /// and CTLE for the matching ED module at text values "2" or "3".
        /// </summary>
        public void SetEnableDisableForLoopbackActive(bool enbl)
        {
            Models.GetParam("SeqPCIe", "LoopbackTestPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "ComplianceTestPtnSel").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtn").SetEnable(enbl);
            Models.GetParam("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(enbl);
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                Framework.Param.ParamBase lpPresetEnParam = Models.GetParam("SeqPCIe", "LoopbackPresetEnable");
                lpPresetEnParam.SetEnable(enbl);
                // LoopbackPreset follows enbl only while LoopbackPresetEnable reads "1"; otherwise
                // its enable state stays as it was.
                if (lpPresetEnParam.ToString() == "1") //Enable
                {
                    Models.GetParam("SeqPCIe", "LoopbackPreset").SetEnable(enbl);
                }
            }

            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(11)) ||
                (Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true && Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).IsOption(21)))
            {
                Framework.Param.ParamBase operationBitrateParam = Models.GetParam("SeqPCIe", "OperationBitrate");
                if (operationBitrateParam.ToString() == "2" ||  // Gen3 == 2
                    operationBitrateParam.ToString() == "3")    // Gen4 == 3
                {
                    Models.GetParam("SeqPCIe", "SetCTLEValue").SetEnable(enbl);
                }
            }
        }
    }
}
