using Framework;
using System;

namespace ElleVan.Measure.MEASERRADD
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
            : base(Meas.State.S_Measure, "Meas_ErrAdd") //ModelName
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
            // Timers stop first, so no further tick reaches this state after it returns to IDLE.
            Meas.StopTimers();
            Meas.SetCurrentState(Meas.State.S_Idle);//保険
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
            // One-shot: sends a single error insert to the PPG, then stops itself. Each request
            // inserts one error.
            Send(":SOUR:PATT:EADD:SING", Framework.Param.ParamBase.ModType.PPG);
            Stop();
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
