/*
 * Builds the editable USB Gen2 sequence steps as numeric parameters and registers them with the
 * base model through Add. Each step, from Detect.RESET through Loopback.Active2, sends a PPG
 * ":LTR:SEQ:DES" command whose argument holds a sequence address, a step constant, GEN2 and the
 * value as five hex digits. The addresses are offsets from the current "SeqUSB" UsbSeqCnt value,
 * running in order from one below it to twelve above it. Some steps follow other parameters
 * through dependent-change callbacks, either copying their text or deriving a value or minimum,
 * and a final parameter sets the sequence end address.
 */
using Framework;
using Framework.Param;
using Param = Framework.Param;


namespace SeqUSB.Model
{
    /// <summary>
    /// Adds no members of its own; all its behavior is set up in the constructor on top of the base
    /// edit model.
    /// </summary>
    class Model_SeqUSBEdit_G2 : Model_SeqUSBEdit
    {
        /// <summary>
        /// The key is passed to the base unchanged; the body only creates, configures and adds
        /// parameters, in step order.
        /// </summary>
        public Model_SeqUSBEdit_G2(string key)
            : base(key)
        {
            // Reused for each step, but each SetScpiSetCommandArgFormat call receives the delegate
            // the variable holds at that moment, so assigning the next lambda does not alter
            // formats already set.
            Param.ParamNum.ScpiSetArgFormat formatter;

            {
                // Detect.RESET
                ParamULong warmResetBurstTime = new ParamULong("G_Ppg_Ulg_UsbSeqG2RxDetectReset", WARM_RESET_BURST_TIME_DEF, WARM_RESET_BURST_TIME_MAX, WARM_RESET_BURST_TIME_MIN, 1000);
                warmResetBurstTime.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // UsbSeqCnt is read when the formatter runs, not when it is built. With UsbSeqCnt
                // 5 and value 0x3E8 the argument is "4,DETECT_RESET,GEN2,#H003E8", with the two
                // constants written out as their values.
                formatter = (x) => Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() - 1 + "," + DETECT_RESET + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                warmResetBurstTime.SetScpiSetCommandArgFormat(formatter);
                warmResetBurstTime.SetEnable(false);
                // This condition returns false in every case.
                warmResetBurstTime.SetScpiSetCommandCondition((pb, ope) =>
                {
                    string.IsNullOrEmpty(Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStartSel").GetItemIndex().ToString());
                    return false;
                });
                // The source text is in milliseconds and is stored multiplied by 1000, so "2"
                // becomes 2000. ulong.Parse throws on fractional or negative text.
                warmResetBurstTime.SetDependentParamChanged((pb, m, k, t) =>
                {
                    if (m == "SeqUSB" && k == "UsbLfpsWarmResetBurst_ms")
                    {
                        ((ParamULong)pb).SetValue(ulong.Parse(t) * 1000);
                        return true;
                    }
                    return false;
                });
                Add(warmResetBurstTime);

                // Detect.Active
                ParamULong ptn_Active = new ParamULong("G_Ppg_Ulg_UsbSeqG2RxDetectActive", 1, PTN_MAX, PTN_MIN, 1);
                ptn_Active.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ptn_Active.SetScpiSetCommandArgFormat((x) => Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + "," + DETECT_ACTIVE + "," + GEN2 + ",#H" + ((int)x).ToString("X5"));
                Add(ptn_Active);
            }

            {   // Polling.LFPS
                {   // Scd1 
                    // The minimum starts equal to the default, 0xA2, until the Scd1 repeat
                    // callback lowers or raises it.
                    ParamULong ptn1_1 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PScd1", 0xA2, PTN_MAX, 0xA2, 1);
                    ptn1_1.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                    // The Polling.LFPS steps take addresses UsbSeqCnt + 1 to + 3. For example,
                    // UsbSeqCnt 5 and value 0xA2 give "6,POLLING_LFPS_SCD1,GEN2,#H000A2", with the
                    // constants written out as their values.
                    formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 1).ToString() + "," + POLLING_LFPS_SCD1 + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                    ptn1_1.SetScpiSetCommandArgFormat(formatter);
                    // Only the minimum is changed here; the current value is left as it is.
                    ptn1_1.SetDependentParamChanged((pb, m, k, t) =>
                    {
                        if (m == "SeqUSB" && k == "UsbLfpsScd1Repeat_us")
                        {
                            // The minimum is the repeat time in microseconds times 11, truncated,
                            // and never below 1. For example, "10" gives 110, and "0.05" gives
                            // 0.55, which is raised to 1.
                            double min = double.Parse(t) * 11;
                            ((ParamULong)pb).SetMin(min < 1 ? 1 : (int)min);
                            return true;
                        }
                        return false;
                    });
                    Add(ptn1_1);
                }
                {   // Scd2 
                    ParamULong ptn1_2 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PScd2", 0xAC, PTN_MAX, 0xAC, 1);
                    ptn1_2.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                    formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 2).ToString() + "," + POLLING_LFPS_SCD2 + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                    ptn1_2.SetScpiSetCommandArgFormat(formatter);
                    // Also keyed to UsbLfpsScd1Repeat_us rather than a separate Scd2 setting, so
                    // both SCD steps share the same derived minimum.
                    ptn1_2.SetDependentParamChanged((pb, m, k, t) =>
                    {
                        if (m == "SeqUSB" && k == "UsbLfpsScd1Repeat_us")
                        {
                            double min = double.Parse(t) * 11;
                            ((ParamULong)pb).SetMin(min < 1 ? 1 : (int)min);
                            return true;
                        }
                        return false;
                    });
                    Add(ptn1_2);
                }
                {   // EndScd 
                    ParamULong ptn1_3 = new ParamULong("N_Ppg_Ulg_UsbSeqG2PEndScd_2nd", 0x1E, PTN_MAX, 0x1E, 1);
                    ptn1_3.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                    formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 3).ToString() + "," + POLLING_LFPS_ENDSCD + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                    ptn1_3.SetScpiSetCommandArgFormat(formatter);
                    // Mirrors the "_1st" parameter by copying its text as given, so both stay
                    // equal after it changes.
                    ptn1_3.SetDependentParamChanged((pb, m, k, t) =>
                    {
                        if (m == "SeqUSB" && k == "N_Ppg_Ulg_UsbSeqG2PEndScd_1st")
                        {
                            pb.SetText(t);
                            return true;
                        }
                        return false;
                    });
                    Add(ptn1_3);
                }
            }

            //   Polling.Port_Match Port_config 

            {   // PortMatch(0x84)
                // The minimum is 2 because the formatter sends one less than the value, which
                // keeps the transmitted count at 1 or more.
                ParamULong ptn2_1 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PPortMatch", 0x84, PTN_MAX, 0x2, 1);
                ptn2_1.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // Unlike the other steps, this one sends x - 1. For example, the default 0x84 is
                // sent as "#H00083".
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 4).ToString() + "," + POLLING_PORT_MATCH + "," + GEN2 + ",#H" + ((int)x - 1).ToString("X5");
                ptn2_1.SetScpiSetCommandArgFormat(formatter);
                ptn2_1.SetDependentParamChanged((pb, m, k, t) =>
                {
                    if (m == "SeqUSB" && k == "UsbLfpsPwm_us")
                    {
                        // Microseconds are scaled by 150 and truncated toward zero, so "1.2" gives
                        // 180, which is sent as 179 because the formatter subtracts one.
                        ulong value = (ulong)(double.Parse(t) * 10 * 15);
                        pb.SetText(value.ToString());
                        return true;
                    }
                    return false;
                });
                Add(ptn2_1);
            }

            {   // PortConfig.Ready(0x157)
                // Shares the PWM-derived value with PortMatch, so a PWM change sets both steps to
                // the same number, and it is likewise sent minus one, at address UsbSeqCnt + 5.
                ParamULong ptn2_2 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PPortConfig", 0x157, PTN_MAX, 0x2, 1);
                ptn2_2.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 5).ToString() + "," + POLLING_PORT_CONFIG_READY + "," + GEN2 + ",#H" + ((int)x - 1).ToString("X5");
                ptn2_2.SetScpiSetCommandArgFormat(formatter);
                ptn2_2.SetDependentParamChanged((pb, m, k, t) =>
                {
                    if (m == "SeqUSB" && k == "UsbLfpsPwm_us")
                    {
                        ulong value = (ulong)(double.Parse(t) * 10 * 15);
                        pb.SetText(value.ToString());
                        return true;
                    }
                    return false;
                });
                Add(ptn2_2);
            }

            {   // EndLbpm
                ParamULong ptn2_3 = new ParamULong("N_Ppg_Ulg_UsbSeqG2PPortEndLbpm_2nd", 0x3, PTN_MAX, 0x2, 1);
                ptn2_3.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 6).ToString() + "," + POLLING_PORT_ENDLBPM + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn2_3.SetScpiSetCommandArgFormat(formatter);
                // Copies the "_1st" text as given, in the same way as EndScd.
                ptn2_3.SetDependentParamChanged((pb, m, k, t) =>
                {
                    if (m == "SeqUSB" && k == "N_Ppg_Ulg_UsbSeqG2PPortEndLbpm_1st")
                    {
                        pb.SetText(t);
                        return true;
                    }
                    return false;
                });
                Add(ptn2_3);
            }
            {   //   Rxeq.EnsembleRxEq
                // The default 0x80000 already uses all five hex digits and is sent as "#H80000".
                ParamULong ptn2_4 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PRxeq", 0x80000, PTN_MAX, PTN_MIN, 1);
                ptn2_4.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 7).ToString() + "," + POLLING_RXEQ + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn2_4.SetScpiSetCommandArgFormat(formatter);
                Add(ptn2_4);
            }
            {   //   Polling.Active
                // The remaining Polling steps take addresses UsbSeqCnt + 8 to + 10 and have no
                // dependent callbacks.
                ParamULong ptn2_5 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PActive", 0x4650, PTN_MAX, PTN_MIN, 1);
                ptn2_5.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 8).ToString() + "," + POLLING_ACTIVE + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn2_5.SetScpiSetCommandArgFormat(formatter);
                Add(ptn2_5);
            }
            {   // Polling.Configuration(0x44c)
                ParamULong ptn2_6 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PConfiguration", 0x44c, PTN_MAX, PTN_MIN, 1);
                ptn2_6.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 9).ToString() + "," + POLLING_CONFIGURATION + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn2_6.SetScpiSetCommandArgFormat(formatter);
                Add(ptn2_6);
            }
            {   // Polling.Idle(0x1)
                ParamULong ptn2_7 = new ParamULong("G_Ppg_Ulg_UsbSeqG2PIdle", 0x1, PTN_MAX, PTN_MIN, 1);
                ptn2_7.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 10).ToString() + "," + POLLING_IDLE + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn2_7.SetScpiSetCommandArgFormat(formatter);
                Add(ptn2_7);
            }
            {   // Loopback.Active_Brst(0x140)
                // The loopback steps are sent with GEN2 and take the last two addresses, UsbSeqCnt
                // + 11 and + 12.
                ParamULong ptn3_1 = new ParamULong("N_Ppg_Ulg_UsbSeqG1LActiveBrst", 0x140, PTN_MAX, PTN_MIN, 1);
                ptn3_1.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 11).ToString() + "," + LOOPBACK_ACTIVE_BRST + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn3_1.SetScpiSetCommandArgFormat(formatter);
                Add(ptn3_1);
            }
            {   // Loopback.Active2(0x64)
                ParamULong ptn3_2 = new ParamULong("N_Ppg_Ulg_UsbSeqG1LActive2", 0x64, PTN_MAX, PTN_MIN, 1);
                ptn3_2.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                formatter = (x) => (Models.GetParamNum("SeqUSB", "UsbSeqCnt").GetValue() + 12).ToString() + "," + LOOPBACK_ACTIVE + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                ptn3_2.SetScpiSetCommandArgFormat(formatter);
                Add(ptn3_2);
            }
            // End address
            {
                ulong BitUnit = 1;

                // Allowed range is 0 to 0x1FC, with a default of 0x30.
                ParamULong ePOSI = new ParamULong("N_Ppg_Ulg_SeqEndAddress", 0x30, 0x1FC, 0, BitUnit);
                ePOSI.SetScpiSetCommandFormat(Param.ParamBase.ScpiCmdType.S_ONLY, Param.ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
                // Three hex digits cover the whole range, so the default is sent as "#H030" and
                // the maximum as "#H1FC". This command does not include a sequence address.
                ePOSI.SetScpiSetCommandArgFormat((x) => "#H" + ((int)x).ToString("X3"));
                // Any change to UsbSequenceStartSel puts the end address back to 0x30, whatever
                // the new selection is.
                ePOSI.SetDependentParamChanged((pb, m, k, t) =>
                {
                    if (m == "SeqUSBConfig" && k == "UsbSequenceStartSel")
                    {
                        ((ParamULong)pb).SetValue(0x30);
                        return true;
                    }
                    return false;
                });
                Add(ePOSI);
            }
        }
    }
}
