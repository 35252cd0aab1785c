/*
 * Idle state of the test-pattern send. Start schedules a short waiting timer. Its handler disables
 * the sequence-sensitive settings, clears the start flag, pushes the pattern settings to the unit
 * and sets the target data rate. It then marks the link as training and switches to S_Measure
 * before scheduling the next waiting timer.
 */
using System;
using Framework;
using Framework.Param;
using State = Framework.Meas.State;
using LState = Framework.Meas.LState;

namespace SeqPCIe.Measure.TestPattern
{
    class StateIdle : StateSendBase
    {
        public StateIdle()
            : base(State.S_Idle, "Meas_SendTestPattern")
        {
        }

        public override void Start()
        {
            Meas.StartWaitingTimer(1);
        }

        public override void Stop()
        {
        }

        public override void WaitingTimer()
        {
            try
            {
                // A NotSupportedException from any step ends the handler silently. If it occurs
                // before the state change, the state stays S_Idle and no timer is rescheduled.
                SetDisable();
                ParamEnum seq_start = Models.GetParamEnum("SeqPCIeConfig", "SequenceStart");
                seq_start.SetText("0");

                _SendParameterForTestPattern();

                _SetFpgaPort();

                Meas.SetLinkState(LState.L_Training);
                Meas.SetCurrentState(State.S_Measure);

                
                Meas.StartWaitingTimer(10);
            }
            catch (NotSupportedException)
            {
            }
        }

        public override void SettlingTimer()
        {
        }

        public override void GaitingTimer()
        {
        }

        public override void FourthTimer() { }
        public override void FifthTimer() { }

        void _SendParameterForTestPattern()
        {
            ModelBase model = Models.GetModel("SeqPCIeEdit_PtnOnly");
            model.SyncWithUnit();
            model.Query("*IDN?", ParamBase.ModType.PPG, 30000);
        }

        void _SetFpgaPort()
        {
            // The item index is a string. The final Send builds the rate from that index plus one,
            // so index 0 gives REV1 and index 2 gives REV3.
            string op_rate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").GetItemIndex();
            if (op_rate == "0")
            {
                Send(":LTR:LINK:TARG:DRAT REV2", ParamBase.ModType.PPG);
            }
            else
            {
                Send(":LTR:LINK:TARG:DRAT REV1", ParamBase.ModType.PPG);
            }
            Send(":LTR:LINK:TARG:DRAT REV" + (int.Parse(op_rate) + 1).ToString(), ParamBase.ModType.PPG);
        }

    }
}
