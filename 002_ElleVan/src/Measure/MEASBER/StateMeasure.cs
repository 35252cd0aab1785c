using Framework;
using System;

namespace ElleVan.Measure.MEASBER
{
    /// <summary>
    /// Class for StateMeasure.
    /// </summary>
    public class StateMeasure : StateBase
    {
        /// <summary>
        /// Default Contracter.
        /// </summary>
        public StateMeasure()
            : base(Meas.State.S_Measure, "Meas_MeasBer") //ModelName
        {

        }

        /// <summary>
        /// Start function.
        /// </summary>
        public override void Start()
        {
            //No Operation.
        }

        /// <summary>
        /// Stop function.
        /// </summary>
        public override void Stop()
        {
            // Timers stop before the state returns to IDLE, so no poll tick runs against the idle
            // state.
            Meas.StopTimers();
            Meas.SetCurrentState(Meas.State.S_Idle);
            Abort();
        }

        /// <summary>
        /// Unlik function.
        /// </summary>
        public override void Unlink()
        {
            throw new NotSupportedException("Unlink is not supported on this measure.");
        }

        /// <summary>
        /// WaitingTimer function.
        /// </summary>
        public override void WaitingTimer()
        {
            //Send Query Command.
            ModelBase model = Models.GetModel("RsltMeasBer");
            // One poll cycle is Waiting, Settling, Gaiting, 200 apart, querying error rate, clock
            // loss and sync loss in turn.
            model.SendScpiQueryCommand("MeasBerBitErrRate", 30000);
            Meas.StartSettlingTimer(200);
        }

        /// <summary>
        /// SettlingTimer function.
        /// </summary>
        public override void SettlingTimer()
        {
            //Send Query Command.
            ModelBase model = Models.GetModel("RsltMeasBer");
            model.SendScpiQueryCommand("MeasBerStatusCL", 30000);
            Meas.StartGaitingTimer(200);
        }

        /// <summary>
        /// GaitingTimer function.
        /// </summary>
        public override void GaitingTimer()
        {
            //Send Query Command.
            ModelBase model = Models.GetModel("RsltMeasBer");
            model.SendScpiQueryCommand("MeasBerStatusSL", 30000);
            //View Call.
            ContBase cont = Conts.GetCont("RsltMeasBer");
            // The view is refreshed once per cycle, after all three results are fetched.
            cont.UpdateView();
            // Closes the loop. Polling repeats until Stop.
            Meas.StartWaitingTimer(200);
        }

        /// <summary>
        /// FourthTimer function.
        /// </summary>
        public override void FourthTimer()
        {
        }

        /// <summary>
        /// FifthTimer function.
        /// </summary>
        public override void FifthTimer()
        {
        }

        /// <summary>
        /// CustomEvent function.
        /// </summary>
        public override void CustomEvent()
        {

        }
    }
}
