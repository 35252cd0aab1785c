/*
 * Builds the parameter model for editing a USB link sequence. The base class holds value bounds
 * and "#H"-prefixed state codes. The G1 subclass constructor creates one ParamULong per sequence
 * step, gives each a PPG ":LTR:SEQ:DES" set command, and adds it to the model. Each step's
 * argument string is a slot index, a state code, the GEN1 code and the value as five hex digits.
 * Slot indices are offsets from the SeqUSB "UsbSeqCnt" value, so the steps fill consecutive slots.
 * Some parameters register handlers that react when a SeqUSB or SeqUSBConfig parameter changes,
 * and a final parameter sets the sequence end address.
 */
using System;

using Framework;
using Framework.Param;

namespace SeqUSB.Model
{
    /// <summary>
    /// Base model holding the bounds and state codes that subclass constructors read while building
    /// their parameters; all of them are protected instance fields.
    /// </summary>
    class Model_SeqUSBEdit : ModelBase
    {
        #region ***변경 가능 상수
        /// <summary>
        /// Bounds for most step values. PTN_MAX of 1000000 is 0xF4240, so every value in range fits
        /// the five hex digits written by ToString("X5").
        /// </summary>
        protected ulong PTN_MIN = 1;
        protected ulong PTN_MAX = 1000000;

        /// <summary>
        /// Bounds and default for the reset burst step (param0). The default of 100000 equals a 100
        /// ms burst after the handler's ×1000 conversion.
        /// </summary>
        protected UInt64 WARM_RESET_BURST_TIME_MIN = 80000;
        protected UInt64 WARM_RESET_BURST_TIME_DEF = 100000;
        protected UInt64 WARM_RESET_BURST_TIME_MAX = 120000; 

        #endregion

        #region ***변경 불가능 상수(Link State, Polling State)
        /// <summary>
        /// GEN1 "0" is the third field of every step command built by the G1 model.
        /// </summary>
        protected string GEN1                       =  "0";
        protected string GEN2                       =  "1";

        /// <summary>
        /// These codes already carry the "#H" prefix and are inserted verbatim as the second field
        /// of a step command.
        /// </summary>
        protected string DETECT_QUITE                   = "#H01";
        protected string DETECT_ACTIVE                  = "#H02";
        protected string DETECT_RESET                   = "#H03";

        protected string POLLING_LFPS                   = "#H11";
        protected string POLLING_LFPS_SCD1              = "#H12";
        protected string POLLING_LFPS_SCD2              = "#H13";
        protected string POLLING_LFPS_PLUS              = "#H14";
        protected string POLLING_LFPS_ENDSCD            = "#H15";
        protected string POLLING_PORT_MATCH             = "#H16";
        protected string POLLING_PORT_CONFIG_READY      = "#H17";
        protected string POLLING_PORT_ENDLBPM           = "#H18";
        protected string POLLING_PORT_CONFIG_CHANGE     = "#H19";
        protected string POLLING_RXEQ                   = "#H1A";
        protected string POLLING_ACTIVE                 = "#H1B";
        protected string POLLING_CONFIGURATION          = "#H1C";
        protected string POLLING_IDLE                   = "#H1D";

        protected string COMPLIANCE_MODE                = "#H21";
        protected string PING_LFPS                      = "#H31";

        protected string L0                             = "#H41";

        protected string ESS_DISABLED                   = "#H51";

        protected string LOOPBACK_ACTIVE_BRST           = "#H61";
        protected string LOOPBACK_ACTIVE_BDAT           = "#H62";
        protected string LOOPBACK_ACTIVE_BREC           = "#H63";
        protected string LOOPBACK_ACTIVE                = "#H64";
        protected string LOOPBACK_EXIT                  = "#H65";
        protected string LOOPBACK_ENTRY_SLAVE           = "#H69";
        protected string LOOPBACK_ACTIVE_SLAVE          = "#H6A";
        protected string LOOPBACK_EXIT_SLAVE            = "#H6B";

        protected string HOT_RESET_ACTVE_ASSERT         = "#H71";

        protected string Rx_L0s_Entry                   = "#H";
        protected string Rx_L0s_Idle                    = "#H";
        protected string Rx_L0s_FTS                     = "#H";
        protected string Tx_L0s_Entry                   = "#H";
        protected string Tx_L0s_Idle                    = "#H";
        protected string Tx_L0s_FTS                     = "#H";

        protected string L1_Entry                       = "#H";
        protected string L1_Idle                        = "#H";

        protected string L2_Idle                        = "#H";
        protected string L2_TransmitWake                = "#H";

        protected string HOT_RESET_ACTVE_DEASSERT       = "#H72";
        protected string HOT_RESET_EXIT                 = "#H73";
        #endregion ***

        /// <summary>
        /// Passes true, SyncType.Off and the key to ModelBase. Subclass constructors chain through
        /// here before adding their parameters.
        /// </summary>
        public Model_SeqUSBEdit(string key)
            : base(true, SyncType.Off, key)
        {
        }
    }

    class Model_SeqUSBEdit_G1 : Model_SeqUSBEdit
    {
        /// <summary>
        /// Adds the steps in slot order from UsbSeqCnt-1 (detect reset) to UsbSeqCnt+7 (loopback
        /// active), then the end address parameter.
        /// </summary>
        public Model_SeqUSBEdit_G1(string key)
            :base(key)
        {
            //G1 Detect
            ParamULong param0 = new ParamULong("G_Ppg_Ulg_UsbSeqG1RxDetectReset", WARM_RESET_BURST_TIME_DEF, WARM_RESET_BURST_TIME_MAX, WARM_RESET_BURST_TIME_MIN, 1000);
            // The step is passed the default, maximum and minimum burst-time constants, followed
            // by 1000.
            param0.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Uses the slot one before UsbSeqCnt. For example, with UsbSeqCnt 5 and a value of
            // 100000 the argument is "4,#H03,0,#H186A0".
            param0.SetScpiSetCommandArgFormat(  x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue()-1).ToString() + "," + 
                                                    DETECT_RESET + "," + 
                                                    GEN1 + "," + 
                                                    "#H" + ((int)x).ToString("X5"));

            // The reset step is created disabled.
            param0.SetEnable(false);
            param0.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                string sel = Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStartSel").GetItemIndex().ToString();
                return false;
            });
            // Keeps the burst time in step with the SeqUSB millisecond setting. It returns true
            // only for that module and key; every other change returns false.
            param0.SetDependentParamChanged((pb, module, dependentKey, value) =>
            {
                ParamULong param = (ParamULong)pb;

                if (module == "SeqUSB" && dependentKey == "UsbLfpsWarmResetBurst_ms")
                {
                    double x = param.GetValue();
                    double ms = (int.Parse(value) * 1000);
                    // Converts milliseconds by multiplying by 1000, so "100" becomes 100000. A
                    // non-numeric value throws a FormatException from the parse calls.
                    param.SetValue((UInt64.Parse(value) * 1000));
                    return true;
                }
                return false;
            });

            Add(param0);

            //G1 DetectActive

            ParamULong param1 = new ParamULong("G_Ppg_Ulg_UsbSeqG1RxDetectActive", 1, PTN_MAX, PTN_MIN, 1);
            param1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Uses UsbSeqCnt itself as the slot, directly after the reset step.
            param1.SetScpiSetCommandArgFormat(x => Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue().ToString() + "," + 
                                                       DETECT_ACTIVE + "," + 
                                                       GEN1 + "," + 
                                                       "#H" + ((int)x).ToString("X5"));
            Add(param1);

            // --> G1 Polling
            ParamULong param2 = new ParamULong("G_Ppg_Ulg_UsbSeqG1PLfps", 560, PTN_MAX, 100, 10);
            param2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Uses slot UsbSeqCnt+1 and writes the value minus one. For example, 560 becomes 559,
            // which is written as "#H0022F".
            param2.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 1).ToString() + "," + 
                                                        POLLING_LFPS + "," + 
                                                        GEN1 + "," + 
                                                        "#H" + ((int)x -1).ToString("X5"));

            param2.SetDependentParamChanged((pb, module, dependentKey, value) =>
            {
                ParamULong param = (ParamULong)pb;

                // Recomputes the LFPS bounds from the polling repeat count and the per-repeat
                // microsecond value passed in.
                if (module == "SeqUSB" && dependentKey == "UsbLfpsPollingRepeat_us")
                {
                    ParamNum eltLfpsEach = Models.GetParamNum("SeqUSB", "UsbLfpsPollingRepeat");

                    // Multiplies the repeat count by the parsed value, for example 4 × 140 = 560.
                    // A result below 2 is clamped to 2, so 2 × 0.5 = 1 becomes 2. Larger results
                    // are truncated by the ulong cast.
                    var val = eltLfpsEach.GetValue() * double.Parse(value);
                    ulong newValue = val < 2 ? 2 : (ulong)val;

                    // Both the step and the minimum become newValue. The current value is not
                    // changed here.
                    param.SetStep(newValue);
                    param.SetMin(newValue);

                    return true;
                }
                return false;
            });
            
            Add(param2);

            // Param3 to param6 follow the same pattern at slots UsbSeqCnt+2 through +5, with the
            // RXEQ, ACTIVE, CONFIGURATION and IDLE polling codes.
            ParamULong param3 = new ParamULong("G_Ppg_Ulg_UsbSeqG1PRxeq", 65536, PTN_MAX, PTN_MIN, 1);
            param3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param3.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 2).ToString() + "," + 
                                                        POLLING_RXEQ + "," + 
                                                        GEN1 + "," + 
                                                        "#H" + ((int)x).ToString("X5"));
            Add(param3);

            ParamULong param4 = new ParamULong("G_Ppg_Ulg_UsbSeqG1PActive", 18000, PTN_MAX, PTN_MIN, 1);
            param4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param4.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 3).ToString() + "," + 
                                                        POLLING_ACTIVE + "," + 
                                                        GEN1 + "," + 
                                                        "#H" + ((int)x).ToString("X5"));
            Add(param4);

            ParamULong param5 = new ParamULong("G_Ppg_Ulg_UsbSeqG1PConfiguration", 18000, PTN_MAX, PTN_MIN, 1);
            param5.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param5.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 4).ToString() + "," + 
                                                        POLLING_CONFIGURATION + "," + 
                                                        GEN1 + "," + 
                                                        "#H" + ((int)x).ToString("X5"));
            Add(param5);

            ParamULong param6 = new ParamULong("G_Ppg_Ulg_UsbSeqG1PIdle", 1, PTN_MAX, PTN_MIN, 1);
            param6.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param6.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 5).ToString() + "," + 
                                                        POLLING_IDLE + "," + 
                                                        GEN1 + "," + 
                                                        "#H" + ((int)x).ToString("X5"));
            Add(param6);

            // <-- G1 Polling
            //G1 Loop-Back
            ParamULong param7 = new ParamULong("N_Ppg_Ulg_UsbSeqG1LActiveBrst", 320, PTN_MAX, PTN_MIN, 1);
            param7.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param7.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 6).ToString() + "," + 
                                                    LOOPBACK_ACTIVE_BRST + "," + 
                                                    GEN1 + "," + 
                                                    "#H" + ((int)x).ToString("X5"));
            Add(param7);

            ParamULong param8 = new ParamULong("N_Ppg_Ulg_UsbSeqG1LActive2", 100, PTN_MAX, PTN_MIN, 1);
            param8.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            param8.SetScpiSetCommandArgFormat(x => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 7).ToString() + "," + 
                                                    LOOPBACK_ACTIVE + "," + 
                                                    GEN1 + "," + 
                                                    "#H" + ((int)x).ToString("X5"));
            Add(param8);

            // The end address has a default of 28, a range of 0 to 508 and a step of 1.
            ParamULong param10 = new ParamULong("N_Ppg_Ulg_SeqEndAddress", 28, 508, 0, 1);
            // Uses its own ":LTR:SEQ:END:ADDR" command, whose only argument is the address; no
            // slot index or state code is included.
            param10.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // Formats the address as three hex digits, so 28 gives "#H01C" and 508 gives "#H1FC".
            param10.SetScpiSetCommandArgFormat(x => "#H" + ((int)x).ToString("X3"));

            // Both branches below set 28, so any change to UsbSequenceStartSel resets the end
            // address to 28 and returns true.
            param10.SetDependentParamChanged((pb, module, dependentKey, value) =>
            {
                if (module == "SeqUSBConfig" && dependentKey == "UsbSequenceStartSel")
                {
                    ParamULong param = (ParamULong)pb;

                    if (value == "0")
                    {
                        param.SetValue(28);
                    }
                    else
                    {
                        param.SetValue(28);
                    }
                    return true;
                }
                return false;
            });
            
            // Registering the parameter with Add makes it part of this model.
            Add(param10);
        }
    }
}
