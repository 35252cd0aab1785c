/*
 * Drives link training once the sequence has been armed. WaitingTimer starts the sequence, and
 * SettlingTimer then polls the unit every 500 until the link is up, at which point the state
 * finishes to idle. Stop clears the sequence through StopMeas.
 */
namespace SeqUSB.Measure.Sequence
{
    class StateMeasure : StateSeqBase
    {
         // Contstructor
        public StateMeasure()
            : base(Framework.Meas.State.S_Measure, "Meas_SeqUSB")
        {
        }
    
        // Override method
        public override void Start()
        {
            /* Dont do anything */
        }

        public override void Stop()
        {
            StopMeas();
        }

        public override void WaitingTimer()
        {

            // Restarts the sequence and schedules the first status poll after 500.
            StartSequcence();
            base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Waiting for DUT connection", System.Drawing.Color.White);
            Framework.Meas.StartSettlingTimer(500);
        }

        public override void SettlingTimer()
        {
            // Both queries use a 30000 timeout and refresh the model parameters that are read back
            // immediately afterwards.
            Framework.Models.GetModel("SeqUSB").SendScpiQueryCommand("UsbSequenceState",30000);
            string stateSequency = ((Framework.Param.ParamEnum)Framework.Models.GetParamEnum(
                "SeqUSB",
                "UsbSequenceState")).ToString();
            Framework.Models.GetModel("SeqUSBConfig").SendScpiQueryCommand("USBCurrentLtssmState", 30000);
            string stateLtssm = ((Framework.Param.ParamString)Framework.Models.GetParamString(
                "SeqUSBConfig",
                "USBCurrentLtssmState")).ToString();
            // The link counts as up when the sequence state is "0" and LTSSM is "#H64", or
            // straight away when USBNotWaitLFPS is "1" and the LTSSM result is ignored.
            if ( (stateSequency == "0" && stateLtssm == "#H64") || (Framework.Models.GetParamEnum("SeqUSB", "USBNotWaitLFPS").ToString() == "1"))
            {
                Framework.Meas.SetLinkState(Framework.Meas.LState.L_Linked);
                SetEnableDisableForUSBSequencePattern(true);

                FinishSequence();
            }
            else if (stateLtssm == "#H00" || stateLtssm == "#H01" || stateLtssm == "#H02")
            {
                Framework.Meas.StartSettlingTimer(500);
            }
            else
            {
                base.UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Training Sequence Started", System.Drawing.Color.White);
                Framework.Meas.StartSettlingTimer(500);
            }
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

    }
}
