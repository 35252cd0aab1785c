using Framework;
using System;

namespace ElleVan.Measure.MEASERRADD
{
    /// <summary>
    /// Class for StateIdle.
    /// </summary>
    public class StateIdle : StateBase
    {
        /// <summary>
        /// Default Contracter.
        /// </summary>
        public StateIdle()
            : base(Meas.State.S_Idle, "Meas_ErrAdd") //ModelName
        {
        }

        /// <summary>
        /// Start function.
        /// </summary>
        public override void Start()
        {
            // The single-error insert happens in the MEASURING state's WaitingTimer, so each Start
            // inserts exactly one error.
            Meas.SetCurrentState(Meas.State.S_Measure);
            // A short delay lets the state change take effect before the insert runs.
            Meas.StartWaitingTimer(10);
        }

        /// <summary>
        /// Stop function.
        /// </summary>
        public override void Stop()
        {
            //No Operation.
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
            //No Operation.
        }

        /// <summary>
        /// SettlingTimer function.
        /// </summary>
        public override void SettlingTimer()
        {
            //No Operation.
        }

        /// <summary>
        /// GaitingTimer function.
        /// </summary>
        public override void GaitingTimer()
        {
            //No Operation.
        }

        /// <summary>
        /// FourthTimer function.
        /// </summary>
        public override void FourthTimer()
        {
            //No Operation.
        }

        /// <summary>
        /// FifthTimer function.
        /// </summary>
        public override void FifthTimer()
        {
            //No Operation.
        }

        /// <summary>
        /// CustomEvent function.
        /// </summary>
        public override void CustomEvent()
        {

        }
    }
}
