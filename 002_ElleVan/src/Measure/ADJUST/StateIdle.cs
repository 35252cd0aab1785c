/*
 * Idle state of the Meas_Adjust measurement. Start sets the SetSQA DataAcOnOff parameter to "1"
 * and refreshes that view. It sends the start-up commands and runs a blocking auto-adjust sequence
 * on the instrument. It then switches the current state to S_Measure and arms the waiting timer.
 * The timer callbacks here do nothing, and Unlink is refused.
 */
using System;
using System.Threading;

using Framework;

namespace ElleVan.Measure.ADJUST
{
    public class StateIdle : StateBase
    {
        public StateIdle()
            : base(Meas.State.S_Idle, "Meas_Adjust")
        {
        }

        public override void Start()
        {
            try
            {
                Framework.Param.ParamEnum DataOutputOnOff = Models.GetParamEnum("SetSQA", "DataAcOnOff");
                ContBase Cont = Conts.GetCont("SetSQA");
                // The parameter is set through its text form and then shown, before any instrument
                // command goes out.
                DataOutputOnOff.SetText("1");
                Cont.UpdateView();
                
                Send(":SENS:MEAS:EAL:MODE REP", Framework.Param.ParamBase.ModType.MEASUREMENT);
                Send(":SENS:MEAS:EAL:UNIT TIME", Framework.Param.ParamBase.ModType.MEASUREMENT);
                Send(":SENS:MEAS:STAR", Framework.Param.ParamBase.ModType.MEASUREMENT);
                // Blocks for at least about two and a half seconds, and longer until the
                // instrument reports status 0.
                this._StartAutoAdjust();
                
                // The state switch and the 500 ms waiting timer happen only after the auto-adjust
                // finishes.
                Meas.SetCurrentState(Meas.State.S_Measure);
                Meas.StartWaitingTimer(500);
            }
            catch (System.NotSupportedException)
            {
                // Abort直後のStart()抜けなので無視する。
            }
        }

        public override void Stop()
        {
        }

        public override void Unlink()
        {
            throw new NotSupportedException("Unlink is not supported on this measure.");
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

        /// <summary>
        /// Saves both SetSQA amplitudes and sets them to 0 for the sequence. It then sends the
        /// setup and start commands, lets the run go for 2 s before stopping it, and restores the
        /// saved values at the end.
        /// </summary>
        public void _StartAutoAdjust()
        {
            String Response = "";
            Framework.Param.ParamNum SjAmp1Slot4 = Models.GetParamNum("SetSQA", "SjAmplitude1");
            Framework.Param.ParamNum SjAmp2Slot4 = Models.GetParamNum("SetSQA", "SjAmplitude2");
            double amp1, amp2;
            amp1 = SjAmp1Slot4.GetValue();
            amp2 = SjAmp2Slot4.GetValue();
            SjAmp1Slot4.SetValue(0);
            SjAmp2Slot4.SetValue(0);

            Send(":SYST:CFUN AADJ32", Framework.Param.ParamBase.ModType.MEASUREMENT);
            Send(":SENS:MEAS:ASE:SLAR", Framework.Param.ParamBase.ModType.MEASUREMENT);
            Send(":SENS:MEAS:AADJ32:SELS SLOT4,1,ON", Framework.Param.ParamBase.ModType.MEASUREMENT);
            Send(":SENS:MEAS:AADJ32:ITEM PTHR", Framework.Param.ParamBase.ModType.MEASUREMENT);
            Send(":SENS:MEAS:AADJ32:STAR", Framework.Param.ParamBase.ModType.MEASUREMENT);
            Thread.Sleep(2000);
            Send(":SENS:MEAS:AADJ32:STOP", Framework.Param.ParamBase.ModType.MEASUREMENT);


            // Polls the status every 500 ms, with a 30 s timeout on each query. The loop ends only
            // when the reply parses to 0, and it has no limit on its count.
            do
            {
                Response =  Query(":SENS:MEAS:AADJ32:STAT?", Framework.Param.ParamBase.ModType.MEASUREMENT, 30 * 1000);
                System.Threading.Thread.Sleep(500);
            } while (Int64.Parse(Response) != 0);
            // The amplitudes go back only after the command that turns the function off.
            Send(":SYST:CFUN OFF", Framework.Param.ParamBase.ModType.MEASUREMENT);
            SjAmp1Slot4.SetValue(amp1);
            SjAmp2Slot4.SetValue(amp2);
        }

    }
}
