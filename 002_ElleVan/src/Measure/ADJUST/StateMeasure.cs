/*
 * Measure state of the Meas_Adjust measurement. Its three timer callbacks form a self-repeating
 * cycle, each one firing a SCPI query on the RsltMeasBer model and arming the next timer after 200
 * ms. Stop breaks the cycle and returns to idle.
 */
using System;

using Framework;

namespace ElleVan.Measure.ADJUST
{
    public class StateMeasure : StateBase
    {
        public StateMeasure()
            : base(Meas.State.S_Measure, "Meas_Adjust")
        {
        }

        public override void Start()
        {
        }

        public override void Stop()
        {
            // Timers are stopped first, because each callback re-arms the next; then the state
            // returns to idle and the run is aborted.
            Meas.StopTimers();
            Meas.SetCurrentState(Meas.State.S_Idle);
            Abort();
        }

        public override void Unlink()
        {
            throw new NotSupportedException("Unlink is not supported on this measure.");
        }

        public override void WaitingTimer()
        {
            ModelBase Model = Models.GetModel("RsltMeasBer");

            Model.SendScpiQueryCommand("MeasBerBitErrRate", 30 * 1000);

            Meas.StartSettlingTimer(200);
        }

        public override void SettlingTimer()
        {
            ModelBase Model = Models.GetModel("RsltMeasBer");

            Model.SendScpiQueryCommand("MeasBerStatusCL", 30 * 1000);

            Meas.StartGaitingTimer(200);
        }

        /// <summary>
        /// The view is refreshed only here, once the bit error rate and both statuses have been
        /// queried in this cycle.
        /// </summary>
        public override void GaitingTimer()
        {
            ModelBase Model = Models.GetModel("RsltMeasBer");

            Model.SendScpiQueryCommand("MeasBerStatusSL", 30 * 1000);

            ContBase Cont = Conts.GetCont("RsltMeasBer");
            Cont.UpdateView();

            Meas.StartWaitingTimer(200);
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
    }
}
