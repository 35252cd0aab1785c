/*
 * Idle state of the auto-adjust measurement. Its Start locks the panel, switches the current state
 * to measure and starts the waiting timer with 1, and its timer handlers do nothing.
 */
using System.Windows.Forms;
using Framework.Param;
using Framework;
using DAC.Controller;


namespace DAC.Measure.AutoAdjust
{
    internal class StateIdle : StateAutoAdjustBase
    {
        public StateIdle() : base(Meas.State.S_Idle, "Meas_AutoAdjust") { }
        public override void Start()
        {
            Cont_DAC cont = (Cont_DAC)Conts.GetCont("DAC");
            cont.UpdateViewForAdjustment(true);

            Meas.SetCurrentState(Meas.State.S_Measure);
            Meas.StartWaitingTimer(1);
        }

        public override void Stop() { }
        public override void WaitingTimer() { }
        public override void SettlingTimer() { }
        public override void GaitingTimer() { }
        public override void FourthTimer() { }
        public override void FifthTimer() { }
    }
}
