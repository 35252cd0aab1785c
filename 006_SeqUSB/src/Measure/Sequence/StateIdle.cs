/*
 * Idle state of the USB link-training sequence. Its Start begins a new training attempt by setting
 * the link state to training, switching the current state to S_Set and starting a 1-unit waiting
 * timer. It then stops any transmitting test pattern, selects the sequence start mode from
 * USBNotWaitLFPS and refreshes the view. All timer callbacks in this state do nothing.
 */
namespace SeqUSB.Measure.Sequence
{
    class StateIdle : StateSeqBase
    {
        // Constructor
        public StateIdle()
            : base(Framework.Meas.State.S_Idle, "Meas_SeqUSB")
        {
        }

        // Override method
        public override void Start()
        {
            Framework.Meas.SetLinkState(Framework.Meas.LState.L_Training);
            Framework.Meas.SetCurrentState(Framework.Meas.State.S_Set);

            // The timer starts only after the current state has become S_Set.
            Framework.Meas.StartWaitingTimer(1);

            // Stop PPG Test pattern generator
            SeqUSB.Model.Model_SeqUSB selfModel = (SeqUSB.Model.Model_SeqUSB)Framework.Models.GetModel("SeqUSB");
            // The PPG test pattern is stopped only when the model reports that it is transmitting.
            if (selfModel.GetTransmitTestState() == true)
            {
                selfModel.StopTransmit();
            }

            // LPFS
            if (Framework.Models.GetParamEnum(
                "SeqUSB",
                "USBNotWaitLFPS").GetItemText() == "1")
            {
                // A USBNotWaitLFPS item text of "1" sends start-select 0; any other value sends 1.
                base.Send(":LTR:SEQuence:STARt:SELect 0", Framework.Param.ParamBase.ModType.PPG);
            }
            else
            {
                base.Send(":LTR:SEQuence:STARt:SELect 1", Framework.Param.ParamBase.ModType.PPG);
            }

            SeqUSB.Controller.Cont_SeqUSB myController = (SeqUSB.Controller.Cont_SeqUSB)Framework.Conts.GetCont("SeqUSB");
            myController.UpdateViewForTransmitOrStopTestPattern(false);
        }

        public override void Stop()
        {
            /* Dont do anything */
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
    }
}
