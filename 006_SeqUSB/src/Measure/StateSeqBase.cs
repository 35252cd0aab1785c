/*
 * Shared base for the USB sequence states, with every timer callback empty by default. It provides
 * the helpers the states call: stopping or finishing the sequence, restarting it, and pushing the
 * edit parameters for the selected generation. It also enables or disables the editable parameter
 * groups. StopMeas and FinishSequence both end by setting the current state to S_Idle, stopping
 * timers and aborting.
 */
using Framework.Param;
using System.Runtime.CompilerServices;

namespace SeqUSB.Measure
{
    class StateSeqBase : Framework.StateBase
    {
        // Constructor
        public StateSeqBase(Framework.Meas.State type, string key)
            : base(type, key)
        {
        }

        // Virtual method
        public override void Start()
        {
            /* Dont do anything */
        }

        public override void Stop()
        {
            /* Dont do anything */
        }

        /// <summary>
        /// The state is set to S_Measure first, but StopMeas ends by setting S_Idle, so an unlink
        /// always finishes in idle.
        /// </summary>
        public override void Unlink()
        {
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Measure);

            StopMeas();
        }

        public override void WaitingTimer()
        {
            /* Dont do anything */
        }

        public override void SettlingTimer()
        {
            /* Dont do anything */
        }

        public override void GaitingTimer()
        {
            /* Dont do anything */
        }

        public override void FourthTimer()
        {
            /* Dont do anything */
        }

        public override void FifthTimer()
        {
            /* Dont do anything */
        }

        // Original method
        public override void CustomEvent()
        {
            /* Dont do anything */
        }

        /// <summary>
        /// Full teardown: the link becomes unlinked, the sequence start parameter is set to "0",
        /// the LTSSM state is re-queried, the monitor shows electrical idle, and editing is
        /// re-enabled.
        /// </summary>
        public void StopMeas()
        {
            // Sequence > On Off OFF
            Framework.Meas.SetLinkState(Framework.Meas.LState.L_Unlinked);
            ((Framework.Param.ParamEnum)Framework.Models.GetParamEnum(
                "SeqUSBConfig",
                "UsbSequenceStart")).SetText("0");
            Framework.Models.GetModel("SeqUSBConfig").SendScpiQueryCommand("USBCurrentLtssmState", 30000);
            base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Electrical Idle", System.Drawing.Color.White);
            SetEnable();

            // Current State Change
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);

            // Abort
            Framework.Meas.StopTimers();
            base.Abort();
        }

        /// <summary>
        /// Used after a successful link: the link state set by the caller is kept, and only the
        /// monitor, current state and timers change.
        /// </summary>
        public void FinishSequence()
        {
            base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Outputting Test Pattern", System.Drawing.Color.White);

            // Current State Change
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);

            // Abort
            Framework.Meas.StopTimers();
            base.Abort();
        }

        /// <summary>
        /// Writing "0" before "1" means the start parameter passes through OFF before ON on every
        /// call.
        /// </summary>
        public void StartSequcence()
        {
            ParamEnum parmSeqStart = Framework.Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStart");
            parmSeqStart.SetText("0");
            parmSeqStart.SetText("1");
        }

        /// <summary>
        /// Writes each value from 1 up to the parameter's maximum to UsbSeqReset in turn.
        /// </summary>
        public void ResetEditAddress()
        {
            ParamULong parmNumSeqReset = (ParamULong)(Framework.Models.GetParamNum(
                "SeqUSB",
                "UsbSeqReset"));
            for (int i = 1; i <= parmNumSeqReset.GetMax(); i++)
            {
                parmNumSeqReset.SetText(i.ToString());
            }
        }

        #region SetEnableDisable
        /// <summary>
        /// Enables both generation edit groups and the full set of operation and BER sequence
        /// parameters.
        /// </summary>
        public void SetEnable()
        {
            Framework.Models.SetEnableParams("SeqUSBEdit_G1");
            Framework.Models.SetEnableParams("SeqUSBEdit_G2");
            _SetEnableDisableForUSBSequence(true);
        }
        public void SetDisable()
        {
            Framework.Models.SetDisableParams("SeqUSBEdit_G1");
            Framework.Models.SetDisableParams("SeqUSBEdit_G2");
            _SetEnableDisableForUSBSequence(false);
        }
        
        #endregion

        #region Enable/Disable
        private void _SetEnableDisableForUSBSequence(bool enbl)
        {
            // The sequence controls on the controller's view are toggled together with the model
            // parameters below.
            SeqUSB.Controller.Cont_SeqUSB myController = (SeqUSB.Controller.Cont_SeqUSB)Framework.Conts.GetCont("SeqUSB");
            myController.SetEnableforSequence(enbl);

            //Operation
            Framework.Models.GetParam("SeqUSB", "UsbOperationBitratePpg").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbDisableScrambling").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbSkpInsert").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbSkpLengthG2").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbSkpIntervalG2").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbSkpLengthG1").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbSkpIntervalG1").SetEnable(enbl);

            //BER Measurement
            Framework.Models.GetParam("SeqUSB", "UsbLoopbackTestPtn").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbCompliancePtnSel8b10b").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbCompliancePtnSel128b132b").SetEnable(enbl);
        }
        /// <summary>
        /// Narrower toggle used while linked. It covers the pattern selections plus the BER
        /// measurement times and error threshold, and leaves the operation parameters alone.
        /// </summary>
        public void SetEnableDisableForUSBSequencePattern(bool enbl)
        {
            //BER Measurement
             Framework.Models.GetParam("SeqUSB", "UsbLoopbackTestPtn").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbCompliancePtnSel8b10b").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "UsbCompliancePtnSel128b132b").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "BerMeasurementTimeGen1").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "BerMeasurementTimeGen2").SetEnable(enbl);
            Framework.Models.GetParam("SeqUSB", "ErrorCountThreshold").SetEnable(enbl);

        }

        #endregion


        /// <summary>
        /// Chooses the edit model from the UsbOperationBitrate item index (0 selects G1, 1 selects
        /// G2), syncs it with the unit, then sends an *IDN? query with a 30000 timeout.
        /// </summary>
        public void SendAllParameterForGenX()
        {
             Framework.ModelBase model = null;
            Framework.Param.ParamEnum parmGen = Framework.Models.GetParamEnum(
                "SeqUSB",
                "UsbOperationBitrate");
            Framework.Param.ParamEnum parmSetPortG12 = Framework.Models.GetParamEnum(
                "SeqUSB",
                "UsbLoopbackThrough");

            switch (int.Parse(parmGen.GetItemIndex()))
            { 
                case 0:
                    model = Framework.Models.GetModel("SeqUSBEdit_G1");
                    break;
                case 1:
                    model = Framework.Models.GetModel("SeqUSBEdit_G2");
                    break;
                default:
                    break;
            }
            model.SyncWithUnit();
            model.Query("*IDN?", Framework.Param.ParamBase.ModType.PPG, 30000u);
        }

        public void SetFpgaPort()
        {
            string gen = Framework.Models.GetParamEnum(
                "SeqUSB",
                "UsbOperationBitrate").GetItemIndex();
                if (gen == "0")
                {
                    base.Send(":LTR:LINK:TARG:DRAT REV2", Framework.Param.ParamBase.ModType.PPG);
                }
                else if (gen == "1")
                {
                    base.Send(":LTR:LINK:TARG:DRAT REV1", Framework.Param.ParamBase.ModType.PPG);
                } 
                // Sends the data rate as REV followed by the generation index plus one; for
                // example, index 1 sends "REV2".
                base.Send(":LTR:LINK:TARG:DRAT REV" + ((int.Parse(gen))+1).ToString(), Framework.Param.ParamBase.ModType.PPG);
        }
    }
}
