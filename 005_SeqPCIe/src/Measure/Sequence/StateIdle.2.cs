/*
 * Idle state of the PCIe sequence. Start marks the link as measuring, switches the current state
 * to STATE_SeqPCIe and arms the waiting timer with an interval of 1. Every other handler in this
 * class is empty.
 */
using System.Windows.Forms;

using Framework;
using Framework.Param;
using ElleVan;
using ElleVan.View;
using SeqPCIe.Controller;
using SeqPCIe.Model;

namespace SeqPCIe.Measure.Sequence
{
    internal class StateIdle : StateSeqBase
    {
        public StateIdle() :
            base(Meas.State.STATE_Idle,
                 "Meas_SeqPCIe")        
        {
        }

        /// <summary>
        /// The link state is set before the current state and the timer, so both are already
        /// measuring when the first tick comes.
        /// </summary>
        public override void Start()
        {
            // Measure Link
            Meas.SetLinkState(Meas.LState.STATE_Measure);
            Meas.SetCurrentState(Meas.State.STATE_SeqPCIe);
            Meas.StartWaitingTimer(1);
        }

        public override void Stop()
        {
        }

        public override void WaitingTimer()
        {
        }

        public override void SettlingTimer()
        {
        }

        public override void GaitingTimer()
        {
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
