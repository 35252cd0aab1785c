/*
 * Brings the PCIe link up through a chain of timer callbacks, then either finishes through the
 * base class or hands over to Meas_JTL. WaitingTimer clears SequenceStart, sends the
 * generation-specific settings and FPGA data-rate commands unless JTL custom processing is active,
 * and starts the sequence. SettlingTimer polls every 500 ms until the sequence and LTSSM states
 * match, then triggers test pattern loading. GaitingTimer finishes at once when no ED SQA is
 * selected; otherwise it pulses the detector, and FourthTimer waits for the alarm state to clear
 * before an optional auto search sub-sequence, whose callback leads to FifthTimer and
 * FinishSequence.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Framework;
using Framework.Param;

namespace SeqPCIe.Measure.Sequence
{
    class StateMeasure : StateSeqBase
    {
        /// <summary>
        /// Measurement state constructor
        /// </summary>
        public StateMeasure()
            : base(Meas.State.S_Measure, "Meas_SeqPCIe")
        {
        }

        /// <summary>
        /// Measure start
        /// </summary>
        public override void Start()
        {
            return;
        }

        /// <summary>
        /// Measure stop
        /// </summary>
        public override void Stop()
        {
            //  PCIeSS-1025 fixes start
            if (Meas.GetJtolkState() == Meas.JState.J_CustomProcessing)
            {
                // In JTL custom processing, this state's timers are stopped and it aborts; then
                // Meas_JTL is made current and stopped, so the stop lands on that measurement.
                Meas.StopTimers();
                Abort();
                Meas.SetCurrentMeas("Meas_JTL");
                Meas.Stop();
            }
            else
            {
                StopMeas();
            }
            //  PCIeSS-1025 fixes end
        }

        /// <summary>
        /// Waiting timer
        /// </summary>
        public override void WaitingTimer()
        {

            ((ParamEnum)(Models.GetParamEnum("SeqPCIeConfig", "SequenceStart"))).SetText("0");
            // Settings go out only outside JTL custom processing; in that mode a restart through
            // CustomEvent goes straight to StartSequcence.
            if (Meas.GetJtolkState() != Meas.JState.J_CustomProcessing)
            {
                _SendAllParameterForGenX();
                _SetFpgaPort();
            }

            StartSequcence();

            //PCIeSS-560 fixes
            Meas.StartSettlingTimer(500);
            //PCIeSS-560 fixes
        }

        /// <summary>
        /// Settling timer
        /// </summary>
        public override void SettlingTimer()
        {
            Models.GetModel("SeqPCIe").SendScpiQueryCommand("SequenceState");
            string currentSequenceState = Models.GetParamEnum("SeqPCIe", "SequenceState").ToString();

            Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("PCIeCurrentLtssmState");
            string ltssmState = Models.GetParamString("SeqPCIeConfig", "PCIeCurrentLtssmState").ToString();
            // Both the sequence state "0" and the LTSSM reply "#H64" must match exactly; anything
            // else polls again in 500 ms, with no retry limit in this method.
            if (currentSequenceState == "0" && ltssmState == "#H64")//!#H0000[31:0]
            {
                ReadTestPattern();
                // GaitingTimer runs 1500 ms after pattern loading is triggered.
                Meas.StartGaitingTimer(1500);
            }
            else
            {
                Meas.StartSettlingTimer(500);
            }
        }

        /// <summary>
        /// Gaiting timer
        /// </summary>
        public override void GaitingTimer()
        {
            string sqaSelectED = Models.GetParamEnum("Measure", "SQASelectED").ToString();
            // Without an ED SQA, or in JTL custom processing, no detector work is done.
            if (sqaSelectED == "0" || Meas.GetJtolkState() == Meas.JState.J_CustomProcessing)            // ADD for JTOL auto searchh  // PCIeSS-1069 fixes
            {
                FinishSequence();
            }
            else
            {
                if (GetPatternLoadingState() == true)
                {
                    Meas.StartGaitingTimer(400);
                    return;
                }
                // The calling thread is blocked for one second; then the detector measurement
                // starts and stops back to back before FourthTimer polls its alarm state.
                System.Threading.Thread.Sleep(1000);
                EdMeasStart();
                EdMeasStop();
                Meas.StartFourthTimer(200);
            }
        }

        /// <summary>
        /// Fourth timer
        /// </summary>
        public override void FourthTimer()
        {
            // PCIeSS-415 fixes start

            if (base.Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED) == "1")
            {
                // While the alarm state reply is "1", it is polled again every 200 ms.
                Meas.StartFourthTimer(200);
                return;
            }


            //PCIeSS-365 fixes
            string inputClock = Models.GetParamEnum("SetSQA", "InputClockSelection").ToString();
            //PCIeSS-365 fixes
            if (Models.GetParamEnum("SeqPCIe", "SeqAutoSearch").ToString() == "0")
            {
                // A SeqAutoSearch of "0" skips the auto search and finishes.
                FinishSequence();
                return;
            }

           
           
                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Auto Search Started", Color.White);
                // The sub-sequence receives this state, and its mode and start type are set below
                // before Start.
                ElleVan.Measure.SUB.AutoSearchSequence autoSearchSeq = new ElleVan.Measure.SUB.AutoSearchSequence(this);

                string operationBitRate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();
                string LoopbackTestPtnSel = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").ToString();
                string cpPatternSelection = Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").ToString();

                // The fine search is used when LoopbackTestPtn is "1", or when OperationBitrate is
                // "2" or "3" with ComplianceTestPtnSel "1". Every other case uses the coarse one.
                if (LoopbackTestPtnSel == "1")
                {
                    autoSearchSeq.Mode = ElleVan.Measure.SUB.AutoSearchSequence.ASMode.FINE;
                }
                else if (operationBitRate == "2" || operationBitRate == "3")
                {
                    if (cpPatternSelection == "1")
                    {
                        autoSearchSeq.Mode = ElleVan.Measure.SUB.AutoSearchSequence.ASMode.FINE;
                    }
                    else
                    {
                        autoSearchSeq.Mode = ElleVan.Measure.SUB.AutoSearchSequence.ASMode.COARSE;
                    }
                }
                else
                {
                    autoSearchSeq.Mode = ElleVan.Measure.SUB.AutoSearchSequence.ASMode.COARSE;
                }

                

                // InputClockSelection "0" (clock recovery) starts the normal search. Any other value
                // (SSC random) starts the PCIe one.
                if (inputClock.ToString() == "0")
                {
                    autoSearchSeq.StartType = ElleVan.Measure.SUB.AutoSearchSequence.ASStartType.NORMAL_START;
                }
                else
                {
                    autoSearchSeq.StartType = ElleVan.Measure.SUB.AutoSearchSequence.ASStartType.PCIF_START;
                }

                // The callback, not this method, moves the sequence on: COMPLETE or FAILED leads
                // to FifthTimer.
                autoSearchSeq.Callback = CallbackAutoSearchResultCheck;
                SetSubSequence(autoSearchSeq);
                autoSearchSeq.Start();
            

        }

        /// <summary>
        /// Fifth timer
        /// </summary>
        public override void FifthTimer()
        {
            // The same alarm-state wait as in FourthTimer runs before the sequence finishes.
            if (base.Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED) == "1")
            {
                Meas.StartFifthTimer(200);
                return;
            }

            FinishSequence();
        }
        //PCIeSS-560 fixes end

        /// <summary>
        /// Custom event
        /// </summary>
        public override void CustomEvent()
        {
            ((ParamEnum)(Models.GetParamEnum("SeqPCIeConfig", "SequenceStart"))).SetText("0");
            // Clearing SequenceStart and re-entering WaitingTimer after 100 ms runs the whole
            // sequence again.
            Meas.StartWaitingTimer(100);
        }

        /// <summary>
        /// Finish compliance test
        /// </summary>
        public override void FinishSequence()
        {
            // PCIeSS-1002 fixes start
            if (Meas.GetJtolkState() == Meas.JState.J_CustomProcessing)
            {
                // In JTL custom processing the link is handed to Meas_JTL rather than marked
                // linked.
                CallJtl();
            }
            else
            {
                // Outside JTL, the loopback-active controls are enabled and the link is marked
                // linked before the base finish.
                SetEnableDisableForLoopbackActive(true);
                // BitScande800 ITS#18130024
                Meas.SetLinkState(Meas.LState.L_Linked);
                base.FinishSequence();
            }
            // PCIeSS-1002 fixes end
        }

        /// <summary>
        /// Call JTL
        /// </summary>
        public void CallJtl()
        {
            Meas.StopTimers();
            Abort();
            Meas.CustomEvent("Meas_JTL");
        }
        //PCIeSS-1002 fixes start
        private void _SendAllParameterForGenX()
        {
            // The model is chosen by OperationBitrate index (0 to 3, Gen1 to Gen4) and, from index
            // 1 on, by LoopbackThrough: index 0 gives the Cfg model and any other the Rcvy one.
            // For example, bitrate 2 with LoopbackThrough 1 picks SeqPCIeEdit_G3Rcvy.
            ModelBase model = null;
            ParamEnum p_OperationBitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate");
            ParamEnum p_loopbackThrough = Models.GetParamEnum("SeqPCIe", "LoopbackThrough");

            switch (int.Parse(p_OperationBitrate.GetItemIndex()))
            {
                case 0:
                    // Gen1
                    model = Models.GetModel("SeqPCIeEdit_G1Cfg");
                    break;
                case 1:
                    if (int.Parse(p_loopbackThrough.GetItemIndex()) == 0)
                    {
                        // Gen2 Cfg
                        model = Models.GetModel("SeqPCIeEdit_G2Cfg");
                    }
                    else
                    {
                        // Gen2 Rcvy
                        model = Models.GetModel("SeqPCIeEdit_G2Rcvy");
                    }
                    break;
                case 2:
                    if (int.Parse(p_loopbackThrough.GetItemIndex()) == 0)
                    {
                        // Gen3 Cfg
                        model = Models.GetModel("SeqPCIeEdit_G3Cfg");
                    }
                    else
                    {
                        // Gen3 Rcvy
                        model = Models.GetModel("SeqPCIeEdit_G3Rcvy");
                    }
                    break;
                case 3:
                    if (int.Parse(p_loopbackThrough.GetItemIndex()) == 0)
                    {
                        // Gen4 Cfg
                        model = Models.GetModel("SeqPCIeEdit_G4Cfg");
                    }
                    else
                    {
                        // Gen4 Rcvy
                        model = Models.GetModel("SeqPCIeEdit_G4Rcvy");
                    }
                    break;

                default:
                    break;
            }

            // The chosen model's parameters are synchronised with the unit, and an identity query
            // to the PPG follows.
            model.SyncWithUnit();
            model.Query("*IDN?", ParamBase.ModType.PPG);
        }

        private void _SetFpgaPort()
        {
            string OperationBitrate_Index = Models.GetParamEnum("SeqPCIe", "OperationBitrate").GetItemIndex();

            // Two data-rate commands go out: first REV2 for index 0 or REV1 otherwise, then REV
            // followed by the index plus one. Index 2 sends REV1 then REV3; index 0 sends REV2
            // then REV1.
            if (OperationBitrate_Index == "0")
            {

                Send(":LTR:LINK:TARG:DRAT REV2", ParamBase.ModType.PPG);
            }
            else
            {
                Send(":LTR:LINK:TARG:DRAT REV1", ParamBase.ModType.PPG);
            }
            

            Send(":LTR:LINK:TARG:DRAT REV" + (int.Parse(OperationBitrate_Index) + 1), ParamBase.ModType.PPG);
        }
        //PCIeSS-1002 fixes end



        //PCIeSS-561 fixes start
        /// <summary>
        /// Callback auto search result check
        /// </summary>
        /// <param name="subsequence">Sub sequence base</param>
        /// <param name="status">Status</param>
        private void CallbackAutoSearchResultCheck(SubSequenceBase subsequence, SubSequenceBase.RunStatus status)
        {
            // COMPLETE and FAILED both continue to FifthTimer. Other statuses are ignored here.
            if (status == SubSequenceBase.RunStatus.COMPLETE || status == SubSequenceBase.RunStatus.FAILED)
            {
                // The detector is pulsed again, as in GaitingTimer, before FifthTimer waits on its
                // alarm state.
                EdMeasStart();
                EdMeasStop();
                Meas.StartFifthTimer(200);
            }
        }
        //PCIeSS-561 fixes end

                /// <summary>
        /// Read test pattern
        /// </summary>
        private void ReadTestPattern()
        {
            // Pattern loading is triggered only when an ED SQA is selected and the compliance
            // pattern text is "CP" or "MCP".
            string SQSelectED = Models.GetParamEnum("Measure", "SQASelectED").ToString();
            string ComplianceTestPtnSel = Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").GetItemText();


            if (SQSelectED != "0")
            {
                if (ComplianceTestPtnSel == "CP" || ComplianceTestPtnSel == "MCP")
                {
                    if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true))
                    {
                        // Only an MU19504 ED first refreshes the link result queries;
                        // PatternLoadingTrg is then set to "1" and back to "0".
                        Models.GetModel("SeqPCIeResultLink").SendScpiQueryCommands();
                    }


                    ((ParamEnum)(Models.GetParamEnum("SeqPCIe", "PatternLoadingTrg"))).SetText("1");
                    ((ParamEnum)(Models.GetParamEnum("SeqPCIe", "PatternLoadingTrg"))).SetText("0");

                }
            }

        }
    }
}
