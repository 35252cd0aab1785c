/*
 * Prepares the unit for link training. WaitingTimer disables the sequence edit parameters and
 * starts the Gaiting timer. GaitingTimer turns the sequence off, sends the selected generation's
 * parameters and data rate, and then moves the current state to S_Measure with a 10-unit waiting
 * timer.
 */
using System;

namespace SeqUSB.Measure.Sequence
{
    class StateSet : StateSeqBase
    {
        // Constructor
        public StateSet()
            : base(Framework.Meas.State.S_Set, "Meas_SeqUSB")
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
            SetDisable();
            Framework.Meas.StartGaitingTimer(1);
        }

        public override void SettlingTimer()
        {
            /* Dont do anything */
        }

        public override void GaitingTimer()
        {
            // If a NotSupportedException is thrown, the state stays S_Set and no further timer is
            // started.
            try
            {
                // Sequence > On Off OFF
                Framework.Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStart").SetText("0");
                SendAllParameterForGenX();
                SetFpgaPort();

                // Current State Change
                Framework.Meas.SetCurrentState(Framework.Meas.State.S_Measure);
                Framework.Meas.StartWaitingTimer(10);
            }
            catch (NotSupportedException)
            {
            }
        }
    }
}
