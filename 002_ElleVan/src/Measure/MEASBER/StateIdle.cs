using Framework;
using System;

namespace ElleVan.Measure.MEASBER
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
            : base(Meas.State.S_Idle, "Meas_MeasBer") //ModelName
        {
        }

        /// <summary>
        /// Start function.
        /// </summary>
        public override void Start()
        {
            // Sets error-alarm mode and time unit, then starts the measurement. The first poll
            // comes 500 later in MEASURING.
            try
            {
                // Repeated mode with a time unit keeps the alarm measurement running until it is
                // stopped.
                Send(":SENS:MEAS:EAL:MODE REP", Framework.Param.ParamBase.ModType.ED); // Error Count Limit
                Send(":SENS:MEAS:EAL:UNIT TIME", Framework.Param.ParamBase.ModType.ED); // Error Count Limit : Time
                Send(":SENS:MEAS:STAR", Framework.Param.ParamBase.ModType.ED); // Measurement Start
                // Switched only after all three commands are sent. If any throws
                // NotSupportedException, the state stays IDLE and no timer is armed.
                Meas.SetCurrentState(Meas.State.S_Measure);
                Meas.StartWaitingTimer(500);
            }
            catch (NotSupportedException)
            {
            }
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
