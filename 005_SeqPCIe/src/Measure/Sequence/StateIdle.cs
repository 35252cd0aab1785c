/*
 * Idle state of the PCIe sequence, in which only Start acts. It sends the SystemDataOutputONOFF
 * command, applies the preset 15 emphasis when the PPG is an MU19502, marks the link as training
 * and moves to S_Set with a 200 ms waiting timer. Every other callback returns at once, so timer
 * events that arrive while idle do nothing.
 */
using Framework;
using Framework.Param;
using System;


namespace SeqPCIe.Measure.Sequence
{
    class StateIdle : StateSeqBase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public StateIdle()
            : base(Meas.State.S_Idle, "Meas_SeqPCIe")
        {
        }

        /// <summary>
        /// Measure start
        /// </summary>
        public override void Start()
        {
            ModelBase model = Models.GetModel("Measure");
            model.SendScpiCommand("SystemDataOutputONOFF");

            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
            {
                SetEmphasisForPreset15();
            }

            // The link state becomes training before the state switches to S_Set.
            Meas.SetLinkState(Meas.LState.L_Training);
            Meas.SetCurrentState(Meas.State.S_Set);
            Meas.StartWaitingTimer(200);
        }

        /// <summary>
        /// Measure stop
        /// </summary>
        public override void Stop()
        {
            // Stop has nothing to undo while idle.
            return;
        }

        /// <summary>
        /// Waiting timer
        /// </summary>
        public override void WaitingTimer()
        {
            return;
        }

        /// <summary>
        /// Settling timer
        /// </summary>
        public override void SettlingTimer()
        {
            return;
        }

        /// <summary>
        /// Gaiting timer
        /// </summary>
        public override void GaitingTimer()
        {
            return;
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

        // setting to be executed in case of SiPpgOpt 1.5 module start

        /// <summary>
        /// temp added for SiPpgOpt1.5 module
        /// </summary>
        private void SetEmphasisForPreset15()
        {
            // Emphasis taps for preset 15 are chosen by output amplitude band. The reply is scaled
            // by 1000, so 0.45 becomes 450, falls in the 450 to 500 band and gives TAP6 -6.0.
            string txAmplitude = Query(":OUTP:DATA:AMPL? DATA", ParamBase.ModType.PPG);
            double tx_ampl = 1000 * Double.Parse(txAmplitude);
            double tx_mult = 0.10 / Double.Parse(txAmplitude);
            double log_f = Math.Log10(tx_mult);
            double emphasis_cur0 = 3.5;
            double emphasis_cur1 = -6.0;
            double emphasis_cur2 = 0.0;

            // Each band includes its lower bound and excludes its upper one, so exactly 600 takes
            // -8.8 and 599 takes -7.9. From 300 upward only TAP6 changes, while TAP3 stays 3.5 and
            // TAP5 stays -6.0.
            if (600 <= tx_ampl)
            {
                emphasis_cur2 = -8.8;
            }
            else if (550 <= tx_ampl && tx_ampl < 600)
            {
                emphasis_cur2 = -7.9;
            }
            else if (500 <= tx_ampl && tx_ampl < 550)
            {
                emphasis_cur2 = -7.0;
            }
            else if (450 <= tx_ampl && tx_ampl < 500)
            {
                emphasis_cur2 = -6.0;
            }
            else if (400 <= tx_ampl && tx_ampl < 450)
            {
                emphasis_cur2 = -4.8;
            }
                // 4.1 new values

            else if (300 <= tx_ampl && tx_ampl < 400)
            {
                emphasis_cur2 = -1.9;
            }
            else if (200 <= tx_ampl && tx_ampl < 300)
            {
                // 4.1 new values
                emphasis_cur0 = 0.0;
                // From 200 to below 300, TAP3 drops to 0.0 while TAP5 stays -6.0.
                emphasis_cur1 = -6.0;
                emphasis_cur2 = 0.0;
            }
            else if (150 <= tx_ampl && tx_ampl < 200)
            {
                // From 150 to below 200, TAP3 is 0.0 and TAP5 eases to -3.5.
                emphasis_cur0 = 0.0;
                // 4.1 new value
                emphasis_cur1 = -3.5;
                emphasis_cur2 = 0.0;
            }
            else
            {
                // Below 150, or for any value no band matches, all three taps are 0.0.
                emphasis_cur0 = 0.0;
                emphasis_cur1 = 0.0;
                emphasis_cur2 = 0.0;
            }

            // Values are written with one decimal, for example "TAP6,-4.8", to taps 3, 5 and 6 of
            // preset P15 in that order.
            Send(":EMPH:DAC:TSW P15,TAP3," + emphasis_cur0.ToString("0.0"), ParamBase.ModType.PPG);
            Send(":EMPH:DAC:TSW P15,TAP5," + emphasis_cur1.ToString("0.0"), ParamBase.ModType.PPG);
            Send(":EMPH:DAC:TSW P15,TAP6," + emphasis_cur2.ToString("0.0"), ParamBase.ModType.PPG);

        }
        // setting to be executed in case of SiPpgOpt 1.5 module end
    }
}
