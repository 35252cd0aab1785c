/*
 * Measure state of the test-pattern send. Its waiting timer starts the sequence and then polls
 * every 500 through the settling timer until SequenceState reads 0 and the LTSSM state reads #H64,
 * at which point a 1500 gaiting timer starts. Stop runs the shared StopMeas shutdown.
 */
using Framework;
using Framework.Param;
using State = Framework.Meas.State;
using LState = Framework.Meas.LState;

namespace SeqPCIe.Measure.TestPattern
{
    class StateMeasure : StateSendBase
    {
        public StateMeasure()
            : base(State.S_Measure, "Meas_SendTestPattern")
        {
        }

        public override void Start()
        {
        }

        public override void Stop()
        {
            StopMeas();
        }

        public override void WaitingTimer()
        {
            StartSequcence();
            Meas.StartSettlingTimer(500);
        }

        public override void SettlingTimer()
        {
            Models.GetModel("SeqPCIe").SendScpiQueryCommand("SequenceState", 30000);
            string seq_state = Models.GetParamEnum("SeqPCIe", "SequenceState").ToString();
            Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("PCIeCurrentLtssmState", 30000);
            string ltssm_state = Models.GetParamString("SeqPCIeConfig", "PCIeCurrentLtssmState").ToString();
            // Both values are compared as text after fresh queries. Any other combination
            // reschedules the poll, and there is no retry limit.
            if (seq_state == "0" && ltssm_state == "#H64")
            {
                Meas.StartGaitingTimer(1500);
            }
            else
            {
                Meas.StartSettlingTimer(500);
            }

            
        }

        public override void GaitingTimer()
        {
            
        }

        public override void FourthTimer()
        { }

        public override void FifthTimer()
        { }

        //シーケンス終了時の処理
        public override void FinishSequence()
        {
            // Pattern selectors are unlocked and the link is marked L_Linked before the
            // base stops the timers.
            SetEnableDisableForBERMeasPattern(true);
            Meas.SetLinkState(LState.L_Linked);
            base.FinishSequence();
        }
    }
}
