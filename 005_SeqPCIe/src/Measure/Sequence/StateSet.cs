using System.Drawing;
using Framework;
using Framework.Param;

namespace SeqPCIe.Measure.Sequence
{
    /// <summary>
    /// Setting step. It disables the controls, waits for pattern loading when an ED is selected,
    /// then switches to Measure.
    /// </summary>
    class StateSet : StateSeqBase
    {
        /// <summary>
        /// Measurement state constructor
        /// </summary>
        public StateSet()
            : base(Meas.State.S_Set, "Meas_SeqPCIe")
        {
        }

        /// <summary>
        /// Measure start
        /// </summary>
        public override void Start()
        {
            return;
        }

        /// <summary>
        /// Measure stop
        /// </summary>
        public override void Stop()
        {
            StopMeas();
        }

        /// <summary>
        /// Waiting timer
        /// </summary>
        public override void WaitingTimer()
        {
            SetDisable();

            string sqaSelectED = Models.GetParamEnum("Measure", "SQASelectED").ToString();
            // With no ED selected, pattern loading is skipped.
            if (sqaSelectED == "0")  //if ED SQA is not selected skip loading testpatterns
            {
                Meas.StartGaitingTimer(1);
            }
            else
            {
                Meas.StartSettlingTimer(1);
            }
        }

        /// <summary>
        /// Settling timer
        /// </summary>
        public override void SettlingTimer()
        {
            // Polls every 400 ms while the pattern is loading, and shows the loading message.
            if (GetPatternLoadingState() == true)
            {
                UpdateLoopbackMonitor("StateJtl", "LoopbackMonitor", " Pattern Loading...", Color.White);
                Meas.StartSettlingTimer(400);
            }
            else
            {

                Meas.StartGaitingTimer(1);

            }
        }

        /// <summary>
        /// Gaiting timer
        /// </summary>
        public override void GaitingTimer()
        {
            // PCIeSS-441 fixes
            Meas.SetCurrentState(Meas.State.S_Measure);
            Meas.StartWaitingTimer(1);
            // PCIeSS-441 fixes

        }


        /// <summary>
        /// Fourth timer
        /// </summary>
        public override void FourthTimer()
        {
            return;
        }

        /// <summary>
        /// Fifth timer
        /// </summary>
        public override void FifthTimer()
        {
            return;
        }

        /// <summary>
        /// Custom event
        /// </summary>
        public override void CustomEvent()
        {
            return;
        }


    }
}
