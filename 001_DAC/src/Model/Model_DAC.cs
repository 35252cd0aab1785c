/*
 * Defines a model that registers the settings for two pattern generators (PPG and PPG2, each with
 * I1 and I2 data outputs), a jitter module and a sampling scope, then pushes those settings to the
 * instruments. It reads its own parameters back through the "DAC" model name. The constructor
 * builds plain selection and result parameters, plus parameters bound to SCPI set commands for
 * each module type. A lookup table, BaudrateList, maps a selected rate to four per-channel values.
 * Change handlers on ResBaudRate and CurrentBaudrateList copy those values into ResultChannel1 to
 * 4. TransferToMp1800a then reads the rate and those values, calls SetClockSource, programs
 * levels, bitrate, delays and calibration, and finally sets up the scope.
 */
using System;
using System.Windows.Forms;
using Framework;
using Framework.Param;
using Framework.ModuleElements;

namespace DAC.Model
{
    /// <summary>
    /// Parameter container for this setup. Every parameter added here is fetched again by its name
    /// string under "DAC", so renaming a key here also breaks every Models.Get lookup that uses it.
    /// </summary>
    class Model_DAC : ModelBase
    {
        /// <summary>
        /// Registers every parameter in turn and passes the base arguments through unchanged. Each
        /// enum item pairs a display text with a value. Parameters given a SCPI set format carry a
        /// command header and are routed to the module type named in that call.
        /// </summary>
        public Model_DAC(string key)
            : base((true), ModelBase.SyncType.On, key)
        {
            /*****Setting Parameters*****/

            ParamEnum ChannelAset = new ParamEnum("Channel1", 1);
            // The four channel selections are plain OFF/ON enums with no command attached.
            ChannelAset.AddItem("OFF", "0");
            ChannelAset.AddItem("ON", "1");
            Add(ChannelAset);

            ParamEnum ChannelBset = new ParamEnum("Channel2", 1);
            ChannelBset.AddItem("OFF", "0");
            ChannelBset.AddItem("ON", "1");
            Add(ChannelBset);

            ParamEnum ChannelCset = new ParamEnum("Channel3", 1);
            ChannelCset.AddItem("OFF", "0");
            ChannelCset.AddItem("ON", "1");
            Add(ChannelCset);

            ParamEnum ChannelDset = new ParamEnum("Channel4", 1);
            ChannelDset.AddItem("OFF", "0");
            ChannelDset.AddItem("ON", "1");
            Add(ChannelDset);

            // ResultChannel1 to 4 hold the per-channel text copied from BaudrateList. The six-dash
            // default is the exact marker TransferToMp1800a compares against: a channel still
            // showing it counts as having no value, and its delay stays 0.
            ParamString ResultChannel1 = new ParamString("ResultChannel1", "------");
            Add(ResultChannel1);

            ParamString ResultChannel2 = new ParamString("ResultChannel2", "------");
            Add(ResultChannel2);

            ParamString ResultChannel3 = new ParamString("ResultChannel3", "------");
            Add(ResultChannel3);

            ParamString ResultChannel4 = new ParamString("ResultChannel4", "------");
            Add(ResultChannel4);

            ParamEnum OriginalPatternset = new ParamEnum("OriginalPattern", 0);
            OriginalPatternset.AddItem("PRBS", "0");
            OriginalPatternset.AddItem("ZSUB", "1");
            OriginalPatternset.AddItem("DATA", "2");
            OriginalPatternset.AddItem("MIXD", "3");
            Add(OriginalPatternset);

            // Each listed baud rate has its own OFF/ON switch with no command attached. The
            // underscore-prefixed, dotted text is the lookup key.
            ParamEnum _13p59375G = new ParamEnum("_13.59375Gbaud", 0);
            _13p59375G.AddItem("OFF", "0");
            _13p59375G.AddItem("ON", "1");
            Add(_13p59375G);

            ParamEnum _25p78G = new ParamEnum("_25.78Gbaud", 0);
            _25p78G.AddItem("OFF", "0");
            _25p78G.AddItem("ON", "1");
            Add(_25p78G);

            ParamEnum _26p5625G = new ParamEnum("_26.5625Gbaud", 0);
            _26p5625G.AddItem("OFF", "0");
            _26p5625G.AddItem("ON", "1");
            Add(_26p5625G);

            ParamEnum _28G = new ParamEnum("_28Gbaud", 0);
            _28G.AddItem("OFF", "0");
            _28G.AddItem("ON", "1");
            Add(_28G);

            ParamEnum _53p125G = new ParamEnum("_53.125Gbaud", 0);
            _53p125G.AddItem("OFF", "0");
            _53p125G.AddItem("ON", "1");
            Add(_53p125G);

            ParamEnum _56G = new ParamEnum("_56Gbaud", 0);
            _56G.AddItem("OFF", "0");
            _56G.AddItem("ON", "1");
            Add(_56G);

            ParamEnum _64G = new ParamEnum("_64Gbaud", 0);
            _64G.AddItem("OFF", "0");
            _64G.AddItem("ON", "1");
            Add(_64G);

            ParamEnum _10to64G = new ParamEnum("_10to64Gbaud", 0);
            _10to64G.AddItem("OFF", "0");
            _10to64G.AddItem("ON", "1");
            Add(_10to64G);

            // Manual rate switch and value. ManualBaudRate uses the same 10 and 64 figures as the
            // CurrentBaudrateList element. At 64, half the rate (32) still sits under the 32.1
            // figure given to PPGBitrate.
            ParamEnum ManualB = new ParamEnum("Manualbaud", 0);
            ManualB.AddItem("OFF", "0");
            ManualB.AddItem("ON", "1");
            Add(ManualB);

            ParamDouble ManualBaud = new ParamDouble("ManualBaudRate", 10.0, 64.0, 10.0, 0, 1.0);
            Add(ManualBaud);

            ParamEnum InstInit = new ParamEnum("InitializeInst", 0);
            InstInit.AddItem("OFF", "0");
            InstInit.AddItem("ON", "1");
            Add(InstInit);





            // Plain text slots with no command attached. G0374A starts empty, while the next three
            // start with seven dashes, which is not the six-dash marker used for the result
            // channels.
            ParamString G0374A = new ParamString("G0374A", "");
            Add(G0374A);

            ParamString MP1800A = new ParamString("MP1800A", "-------");
            Add(MP1800A);

            ParamString PPG1 = new ParamString("PPG1", "-------");
            Add(PPG1);

            ParamString PPG2 = new ParamString("PPG2", "-------");
            Add(PPG2);

            // ResBaudRate is the selected-rate list. It starts disabled with a single empty item.
            // Its item text is parsed as the baud rate in TransferToMp1800a, and an empty text
            // ends that transfer early.
            ParamEnum BaudRate = new ParamEnum("ResBaudRate", 0);
            BaudRate.AddItem("");
            BaudRate.SetEnable(false);
            // On a selection change, t is the new item index as text. The handler takes that
            // item's text and scans BaudrateList. Every row whose column 0 equals that text has
            // columns 1 to 4 written to ResultChannel1 to 4. With duplicate rows the last match
            // wins, and with no match the results keep their old text. Example: item "53.125"
            // matching row [53.125, 12, 8, 0, 4] sets the results to 12, 8, 0 and 4.
            BaudRate.SetSelfDependentParamChanged(delegate(ParamBase pb, string t)
            {
                ParamEnum ResultBaudRate = Models.GetParamEnum("DAC", "ResBaudRate");
                string Result1;
                string Result2;
                string Result3;
                string Result4;
                // The scan bound comes from GetItemSize(0) of BaudrateList, so the loop walks that
                // table's rows rather than the ResBaudRate items.
                int ItemCount = Models.GetParamList("DAC", "BaudrateList").GetItemSize(0);
                for (int k = 0; k < ItemCount; k++)
                {
                    if (Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[0] == ResultBaudRate.GetItems()[int.Parse(t)].ToString())
                    {
                        Result1 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[1];
                        Result2 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[2];
                        Result3 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[3];
                        Result4 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[4];
                        Models.GetParamString("DAC", "ResultChannel1").SetText(Result1);
                        Models.GetParamString("DAC", "ResultChannel2").SetText(Result2);
                        Models.GetParamString("DAC", "ResultChannel3").SetText(Result3);
                        Models.GetParamString("DAC", "ResultChannel4").SetText(Result4);
                    }
                }
            });
            Add(BaudRate);

            // CurrentBaudrateList holds one double column named BaudRate. Its change handler
            // repeats the ResBaudRate lookup.
            ParamList CurrentBaudrate = new ParamList("CurrentBaudrateList");
            CurrentBaudrate.AddElementDouble("BaudRate", true, 64.0, 10.0, 10.0, 6, 1.0E-06, false);
            // Same copy as the ResBaudRate handler, with two differences. The loop bound is the
            // ResBaudRate item count. t is read as an index into ResBaudRate's items. Each k below
            // that count is then fetched from BaudrateList with GetListItem(k).
            CurrentBaudrate.SetSelfDependentParamChanged(delegate(ParamBase pb, string t)
            {
                ParamEnum ResultBaudRate = Models.GetParamEnum("DAC", "ResBaudRate");
                string Result1;
                string Result2;
                string Result3;
                string Result4;
                int ItemCount = ResultBaudRate.GetItems().Count;
                for (int k = 0; k < ItemCount; k++)
                {
                    if (Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[0] == ResultBaudRate.GetItems()[int.Parse(t)].ToString())
                    {
                        Result1 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[1];
                        Result2 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[2];
                        Result3 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[3];
                        Result4 = Models.GetParamList("DAC", "BaudrateList").GetListItem(k)[4];
                        Models.GetParamString("DAC", "ResultChannel1").SetText(Result1);
                        Models.GetParamString("DAC", "ResultChannel2").SetText(Result2);
                        Models.GetParamString("DAC", "ResultChannel3").SetText(Result3);
                        Models.GetParamString("DAC", "ResultChannel4").SetText(Result4);
                    }
                }
            });
            Add(CurrentBaudrate);

            // The lookup table. Column 0 is the rate text matched against ResBaudRate items.
            // Columns 1 to 4 are copied into ResultChannel1 to 4 and later parsed as integer
            // delays in TransferToMp1800a.
            ParamList Baudrate_List = new ParamList("BaudrateList");
            Baudrate_List.AddElementString("Baud", true, string.Empty, 10);
            Baudrate_List.AddElementString("Channel1", true, string.Empty, 10);
            Baudrate_List.AddElementString("Channel2", true, string.Empty, 10);
            Baudrate_List.AddElementString("Channel3", true, string.Empty, 10);
            Baudrate_List.AddElementString("Channel4", true, string.Empty, 10);
            Add(Baudrate_List);

            /*****Setting Commands*****/

            ParamEnum PPGCselect = new ParamEnum("PPGCselect", 0);
            // Clock select for the PPG module. SetClockSource picks among these three items by
            // passing "0", "1" or "2" to SetText.
            PPGCselect.AddItem("EXTernal", "EXT");
            PPGCselect.AddItem("INTernal1", "INT1");
            PPGCselect.AddItem("INTernal2", "INT2");
            PPGCselect.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":SYST:INP:CSEL");
            Add(PPGCselect);

            // Same command header as PPGCselect but routed to the jitter module, with two items
            // only.
            ParamEnum JitterCselect = new ParamEnum("JitterCselect", 0);
            JitterCselect.AddItem("EXTernal", "EXT");
            JitterCselect.AddItem("INTernal", "INT");
            JitterCselect.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.JITTER,
                ":SYST:INP:CSEL");
            Add(JitterCselect);

            // TransferToMp1800a always sets "1" (FULLrate) here, before it checks the baud rate.
            ParamEnum PPGClockRate = new ParamEnum("PPGClockRate", 0);
            PPGClockRate.AddItem("HALFrate", "HALF");
            PPGClockRate.AddItem("FULLrate", "FULL");
            PPGClockRate.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":SYST:OUTP:CRAT");
            Add(PPGClockRate);

            // The item values themselves hold a comma-separated pair, so NCLock,4 or NCLock,64 is
            // the whole argument. PPG and PPG2 each get their own copy.
            ParamEnum PPGAUXOut = new ParamEnum("PPGAUXOut", 0);
            PPGAUXOut.AddItem("NCLock4", "NCLock,4");
            PPGAUXOut.AddItem("NCLock64", "NCLock,64");
            PPGAUXOut.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":OUTP:SYNC:SOUR");
            Add(PPGAUXOut);

            ParamEnum PPG2AUXOut = new ParamEnum("PPG2AUXOut", 0);
            PPG2AUXOut.AddItem("NCLock4", "NCLock,4");
            PPG2AUXOut.AddItem("NCLock64", "NCLock,64");
            PPG2AUXOut.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2,
                ":OUTP:SYNC:SOUR");
            Add(PPG2AUXOut);

            // TransferToMp1800a turns this on ("1") after levels are reset and before the bitrate
            // is written.
            ParamEnum PPGOutputAset = new ParamEnum("PPGOutputAset", 0);
            PPGOutputAset.AddItem("OFF", "0");
            PPGOutputAset.AddItem("ON", "1");
            PPGOutputAset.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":SOUR:OUTP:ASET");
            Add(PPGOutputAset);

            // Tracking and output switches exist once per data output: I1 and I2 on PPG, and I1
            // and I2 on PPG2. The four share one command header and differ only in module type.
            ParamEnum PPG_I1Tracking = new ParamEnum("PPG_I1Tracking", 0);
            PPG_I1Tracking.AddItem("OFF", "0");
            PPG_I1Tracking.AddItem("ON", "1");
            PPG_I1Tracking.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTP:DATA:TRAC");
            Add(PPG_I1Tracking);

            ParamEnum PPG_I2Tracking = new ParamEnum("PPG_I2Tracking", 0);
            PPG_I2Tracking.AddItem("OFF", "0");
            PPG_I2Tracking.AddItem("ON", "1");
            PPG_I2Tracking.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTP:DATA:TRAC");
            Add(PPG_I2Tracking);

            ParamEnum PPG2_I1Tracking = new ParamEnum("PPG2_I1Tracking", 0);
            PPG2_I1Tracking.AddItem("OFF", "0");
            PPG2_I1Tracking.AddItem("ON", "1");
            PPG2_I1Tracking.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTP:DATA:TRAC");
            Add(PPG2_I1Tracking);

            ParamEnum PPG2_I2Tracking = new ParamEnum("PPG2_I2Tracking", 0);
            PPG2_I2Tracking.AddItem("OFF", "0");
            PPG2_I2Tracking.AddItem("ON", "1");
            PPG2_I2Tracking.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTP:DATA:TRAC");
            Add(PPG2_I2Tracking);

            ParamEnum PPG_I1Output = new ParamEnum("PPG_I1Output", 0);
            PPG_I1Output.AddItem("OFF", "0");
            PPG_I1Output.AddItem("ON", "1");
            PPG_I1Output.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTP:DATA:OUTP");
            Add(PPG_I1Output);

            ParamEnum PPG_I2Output = new ParamEnum("PPG_I2Output", 0);
            PPG_I2Output.AddItem("OFF", "0");
            PPG_I2Output.AddItem("ON", "1");
            PPG_I2Output.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTP:DATA:OUTP");
            Add(PPG_I2Output);

            ParamEnum PPG2_I1Output = new ParamEnum("PPG2_I1Output", 0);
            PPG2_I1Output.AddItem("OFF", "0");
            PPG2_I1Output.AddItem("ON", "1");
            PPG2_I1Output.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTP:DATA:OUTP");
            Add(PPG2_I1Output);

            ParamEnum PPG2_I2Output = new ParamEnum("PPG2_I2Output", 0);
            PPG2_I2Output.AddItem("OFF", "0");
            PPG2_I2Output.AddItem("ON", "1");
            PPG2_I2Output.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTP:DATA:OUTP");
            Add(PPG2_I2Output);

            // The amplitude header ends in "DATA,", so the value follows the comma as the second
            // argument. TransferToMp1800a sets all four amplitudes to 1.000.
            ParamDouble PPG_I1Amplitude = new ParamDouble("PPG_I1Amplitude", 0, 2.0, 0.5, 3, 0.002);
            PPG_I1Amplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTP:DATA:AMPL DATA,");
            Add(PPG_I1Amplitude);

            ParamDouble PPG_I2Amplitude = new ParamDouble("PPG_I2Amplitude", 0, 2.0, 0.5, 3, 0.002);
            PPG_I2Amplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTP:DATA:AMPL DATA,");
            Add(PPG_I2Amplitude);

            ParamDouble PPG2_I1Amplitude = new ParamDouble("PPG2_I1Amplitude", 0, 2.0, 0.5, 3, 0.002);
            PPG2_I1Amplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTP:DATA:AMPL DATA,");
            Add(PPG2_I1Amplitude);

            ParamDouble PPG2_I2Amplitude = new ParamDouble("PPG2_I2Amplitude", 0, 2.0, 0.5, 3, 0.002);
            PPG2_I2Amplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTP:DATA:AMPL DATA,");
            Add(PPG2_I2Amplitude);


            // Offset reference per output. TransferToMp1800a resets each to "0" (VTH) before
            // zeroing the offset values.
            ParamEnum PPG_I1Offset = new ParamEnum("PPG_I1Offset", 0);
            PPG_I1Offset.AddItem("VTH", "VTH");
            PPG_I1Offset.AddItem("VOH", "VOH");
            PPG_I1Offset.AddItem("VOL", "VOL");
            PPG_I1Offset.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTP:OFFS");
            Add(PPG_I1Offset);

            ParamEnum PPG_I2Offset = new ParamEnum("PPG_I2Offset", 0);
            PPG_I2Offset.AddItem("VTH", "VTH");
            PPG_I2Offset.AddItem("VOH", "VOH");
            PPG_I2Offset.AddItem("VOL", "VOL");
            PPG_I2Offset.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTP:OFFS");
            Add(PPG_I2Offset);

            ParamEnum PPG2_I1Offset = new ParamEnum("PPG2_I1Offset", 0);
            PPG2_I1Offset.AddItem("VTH", "VTH");
            PPG2_I1Offset.AddItem("VOH", "VOH");
            PPG2_I1Offset.AddItem("VOL", "VOL");
            PPG2_I1Offset.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTP:OFFS");
            Add(PPG2_I1Offset);

            ParamEnum PPG2_I2Offset = new ParamEnum("PPG2_I2Offset", 0);
            PPG2_I2Offset.AddItem("VTH", "VTH");
            PPG2_I2Offset.AddItem("VOH", "VOH");
            PPG2_I2Offset.AddItem("VOL", "VOL");
            PPG2_I2Offset.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTP:OFFS");
            Add(PPG2_I2Offset);

            // Offset value per output. The header again ends with a comma before the value.
            // TransferToMp1800a writes 0.000 to each of the four.
            ParamDouble PPG_I1OffsetAmplitude = new ParamDouble("PPG_I1OffsetAmplitude", 0, 3.05, -3.0, 3, 1E-3);
            PPG_I1OffsetAmplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTPut:DATA:OFFSet DATa,");
            Add(PPG_I1OffsetAmplitude);

            ParamDouble PPG_I2OffsetAmplitude = new ParamDouble("PPG_I2OffsetAmplitude", 0, 3.05, -3.0, 3, 1E-3);
            PPG_I2OffsetAmplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTPut:DATA:OFFSet DATa,");
            Add(PPG_I2OffsetAmplitude);

            ParamDouble PPG2_I1OffsetAmplitude = new ParamDouble("PPG2_I1OffsetAmplitude", 0, 3.05, -3.0, 3, 1E-3);
            PPG2_I1OffsetAmplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTPut:DATA:OFFSet DATa,");
            Add(PPG2_I1OffsetAmplitude);

            ParamDouble PPG2_I2OffsetAmplitude = new ParamDouble("PPG2_I2OffsetAmplitude", 0, 3.05, -3.0, 3, 1E-3);
            PPG2_I2OffsetAmplitude.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTPut:DATA:OFFSet DATa,");
            Add(PPG2_I2OffsetAmplitude);

            // Delays are whole-number ParamLong values sent with UIPadjust. They receive the
            // integers parsed from ResultChannel1 to 4, in the order PPG I1, PPG I2, PPG2 I1, PPG2
            // I2.
            ParamLong PPG_I1Delay = new ParamLong("PPG_I1Delay", 0, 1000, -1000, 2);
            PPG_I1Delay.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I1,
                ":OUTPut:DATA:UIPadjust");
            Add(PPG_I1Delay);

            ParamLong PPG_I2Delay = new ParamLong("PPG_I2Delay", 0, 1000, -1000, 2);
            PPG_I2Delay.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG_I2,
                ":OUTPut:DATA:UIPadjust");
            Add(PPG_I2Delay);

            ParamLong PPG2_I1Delay = new ParamLong("PPG2_I1Delay", 0, 1000, -1000, 2);
            PPG2_I1Delay.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I1,
                ":OUTPut:DATA:UIPadjust");
            Add(PPG2_I1Delay);

            ParamLong PPG2_I2Delay = new ParamLong("PPG2_I2Delay", 0, 1000, -1000, 2);
            PPG2_I2Delay.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2_I2,
                ":OUTPut:DATA:UIPadjust");
            Add(PPG2_I2Delay);


            // Data bitrate per generator. TransferToMp1800a sets only PPGBitrate, to half the
            // selected baud rate: 53.125 gives 26.5625.
            ParamDouble PPGBitrate = new ParamDouble("PPGBitrate", 0, 32.1, 2.4, 6, 0.000004);
            PPGBitrate.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":OUTPut:DATA:BITRate");
            Add(PPGBitrate);

            ParamDouble PPG2Bitrate = new ParamDouble("PPG2Bitrate", 0, 32.1, 2.4, 6, 0.000004);
            PPG2Bitrate.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG2,
                ":OUTPut:DATA:BITRate");
            Add(PPG2Bitrate);
            
            // Scope trigger source. "0" (FRUN) is used when half the rate is at least 20, and "1"
            // (FPANel) otherwise.
            ParamEnum ScopeTriggerSource = new ParamEnum("ScopeTriggerSource", 0);
            ScopeTriggerSource.AddItem("FRUN", "FRUN");
            ScopeTriggerSource.AddItem("FPANel", "FPAN");
            ScopeTriggerSource.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.SCOPE,
                ":TRIGger:SOURce");
            Add(ScopeTriggerSource);

            // The formatter appends E+9 to the number's text before sending. Example: 6.640625
            // goes out as 6.640625E+9.
            ParamDouble ScopeRefClockFreq = new ParamDouble("ScopeRefClockFreq", 0, 20, 2.4, 6, 0.0000001);
            ScopeRefClockFreq.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.SCOPE,
                ":PTIMebase1:RFRequency");
            ScopeRefClockFreq.SetScpiSetCommandArgFormat(
                (double x) => { return x.ToString() + "E+9"; });
            Add(ScopeRefClockFreq);

            // The item values are the scale strings sent with :TIMebase:SCALe. The fast branch of
            // TransferToMp1800a uses "0" (2.000E-11); the slow branch uses "1" (4.000E-11).
            ParamEnum ScopeFreqScale = new ParamEnum("ScopeFreqScale", 0);    // item.text=Freq_Rate, item.value=TimebaseScale value
            ScopeFreqScale.AddItem("20ps", "2.000E-11");
            ScopeFreqScale.AddItem("40ps", "4.000E-11");
            ScopeFreqScale.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.SCOPE,
                ":TIMebase:SCALe");
            Add(ScopeFreqScale);

            // No command is attached, so this selection only stores 10 or 4.
            ParamEnum DelayStep = new ParamEnum("DelayStep", 0);   // item.text=Freq_Rate, item.value=ps10 or ps4
            DelayStep.AddItem("10", "10");
            DelayStep.AddItem("4", "4");
            Add(DelayStep);

            // Set to "1" before the reference clock in the fast branch, and to "0" in the slow
            // branch.
            ParamEnum TimeBaseState = new ParamEnum("TimeBaseState", 0);
            TimeBaseState.AddItem("0", "0");
            TimeBaseState.AddItem("1", "1");
            TimeBaseState.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.SCOPE,
                ":PTIMebase1:STATe");
            Add(TimeBaseState);

            // Has no command of its own. TransferToMp1800a reads it to choose which single scope
            // channel stays displayed: CHAN3A for "0", CHAN4A for "1".
            ParamEnum ChannelSel = new ParamEnum("ChannelSel", 0);
            ChannelSel.AddItem("3ch", "0");
            ChannelSel.AddItem("4ch", "1");
            Add(ChannelSel);
        }
        
        /*****Setting Method*****/

        public void SetClockSource()
        {
            // Starts the PPG at item "0" (EXTernal). It then asks the module manager for the
            // jitter module connected at the index held in Measure's SQASelectJitter. If none is
            // found (ConnectKey.NONE), the PPG is set to "1" (INTernal1) and the method stops
            // there.
            Models.GetParamEnum("DAC", "PPGCselect").SetText("0");
            if (Models.ModuleManager.GetConnectKeyFromIndex(
                ParamBase.ModType.JITTER,
                int.Parse(Models.GetParamEnum("Measure", "SQASelectJitter").ToString()))
                == ConnectKey.NONE)
            {
                Models.GetParamEnum("DAC", "PPGCselect").SetText("1");
                return;
            }
            // With a jitter module present, the PPG is set to "0" again and the jitter module to
            // "1" (INTernal). Only after that is the PPG set to "2" (INTernal2), so the jitter
            // select always changes before the PPG's final choice.
            Models.GetParamEnum("DAC", "PPGCselect").SetText("0");
            Models.GetParamEnum("DAC", "JitterCselect").SetText("1");
            Models.GetParamEnum("DAC", "PPGCselect").SetText("2");
        }
        
        /// <summary>
        /// Pushes the looked-up rate and channel values to the instruments. Control runs through
        /// these stages in order: clock setup; an early return when no rate is selected; parsing;
        /// PPG combination mode; levels, bitrate, delays and calibration; then the optional scope
        /// setup. The scope setup can stop with an error box.
        /// </summary>
        public void TransferToMp1800a()
        {
            double Rate = 0;
            int ResultDelay_I1 = 0;
            int ResultDelay_Q1 = 0;
            int ResultDelay_I2 = 0;
            int ResultDelay_Q2 = 0;
            string ResultCh1 = Models.GetParamString("DAC", "ResultChannel1").ToString();
            string ResultCh2 = Models.GetParamString("DAC", "ResultChannel2").ToString();
            string ResultCh3 = Models.GetParamString("DAC", "ResultChannel3").ToString();
            string ResultCh4 = Models.GetParamString("DAC", "ResultChannel4").ToString();
            // A channel counts as having a value only when its text differs from the six-dash
            // default. Otherwise its delay stays at 0.
            bool InputVisibleCh1 = (ResultCh1 != "------");
            bool InputVisibleCh2 = (ResultCh2 != "------");
            bool InputVisibleCh3 = (ResultCh3 != "------");
            bool InputVisibleCh4 = (ResultCh4 != "------");
            // Clock source and FULLrate are applied before the rate check, so they take effect
            // even when the method returns early.
            SetClockSource();
            Models.GetParamEnum("DAC", "PPGClockRate").SetText("1");
            // When ResBaudRate still holds only its initial empty item, its text is empty and
            // nothing beyond the clock settings is applied.
            if (Models.GetParamEnum("DAC", "ResBaudRate").GetItemText() == "")  // if this variable is empty, baudrate is wrong value
            {
                return;
            }
            try
            {
                // Rate is parsed from the selected item text. Delays are parsed only for the
                // channels flagged above, so a placeholder never reaches int.Parse.
                Rate = double.Parse(Models.GetParamEnum("DAC", "ResBaudRate").GetItemText());

                if (InputVisibleCh1)
                {
                    ResultDelay_I1 = int.Parse(ResultCh1);
                }
                if (InputVisibleCh2)
                {
                    ResultDelay_Q1 = int.Parse(ResultCh2);
                }
                if (InputVisibleCh3)
                {
                    ResultDelay_I2 = int.Parse(ResultCh3);
                }
                if (InputVisibleCh4)
                {
                    ResultDelay_Q2 = int.Parse(ResultCh4);
                }
            }
            catch (NotSupportedException)
            {
            }
            // Judge4ch "0" sends CHSetting 2 and PPGChsync 4 under COMBination. Any other value
            // sends the single MCOMbination SETTing 5 command instead.
            if (Models.GetParamEnum("Measure", "Judge4ch").ToString() == "0")
            {
                Send(":COMBination:OPERation:CHSetting 2", ParamBase.ModType.PPG);
                Send(":COMBination:OPERation:PPGChsync 4", ParamBase.ModType.PPG);
            }
            else
            {
                Send(":MCOMbination:OPERation:SETTing 5", ParamBase.ModType.PPG);
            }
            // Every output is reset to offset reference VTH, offset 0.000 and amplitude 1.000
            // before the bitrate and delays are written.
            Models.GetParamEnum("DAC", "PPG_I1Offset").SetText("0");
            Models.GetParamEnum("DAC", "PPG_I2Offset").SetText("0");
            Models.GetParamEnum("DAC", "PPG2_I1Offset").SetText("0");
            Models.GetParamEnum("DAC", "PPG2_I2Offset").SetText("0");
            Models.GetParamNum("DAC", "PPG_I1OffsetAmplitude").SetValue(0.000);
            Models.GetParamNum("DAC", "PPG_I2OffsetAmplitude").SetValue(0.000);
            Models.GetParamNum("DAC", "PPG2_I1OffsetAmplitude").SetValue(0.000);
            Models.GetParamNum("DAC", "PPG2_I2OffsetAmplitude").SetValue(0.000);
            Models.GetParamNum("DAC", "PPG_I1Amplitude").SetValue(1.000);
            Models.GetParamNum("DAC", "PPG_I2Amplitude").SetValue(1.000);
            Models.GetParamNum("DAC", "PPG2_I1Amplitude").SetValue(1.000);
            Models.GetParamNum("DAC", "PPG2_I2Amplitude").SetValue(1.000);
            Models.GetParamEnum("DAC", "PPGOutputAset").SetText("1");
            // The bitrate is half the baud rate; for example, 56 gives 28. Delays follow channel
            // order: ResultChannel1 to PPG I1, 2 to PPG I2, 3 to PPG2 I1, 4 to PPG2 I2.
            Models.GetParamNum("DAC", "PPGBitrate").SetValue(Rate / 2.0);
            Models.GetParamNum("DAC", "PPG_I1Delay").SetValue(ResultDelay_I1);
            Models.GetParamNum("DAC", "PPG_I2Delay").SetValue(ResultDelay_Q1);
            Models.GetParamNum("DAC", "PPG2_I1Delay").SetValue(ResultDelay_I2);
            Models.GetParamNum("DAC", "PPG2_I2Delay").SetValue(ResultDelay_Q2);
            // -------------------Gain Auto Control--------------
            Models.GetParamEnum("DAC", "PPG_I1Output").SetText("1");
            // All four data outputs are switched on before PCALibration is sent, so calibration
            // runs with the outputs enabled.
            Models.GetParamEnum("DAC", "PPG_I2Output").SetText("1");
            Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("1");
            Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("1");
            // One calibration command per output module type, in the same I1, I2, PPG2 I1, PPG2 I2
            // order.
            Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG_I1);
            Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG_I2);
            Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG2_I1);
            Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG2_I2);
            // ----------------------------------------------------
            if (Models.GetParamEnum("Measure", "WithoutScope").ToString() == "0")
            {
                // Scope work happens only when Measure's WithoutScope is "0". Exactly one channel
                // is left displayed. Any ChannelSel value other than "0" or "1" sends no display
                // command.
                if (Models.GetParamEnum("DAC", "ChannelSel").ToString() == "0")
                {
                    Send(":CHAN1A:DISPlay OFF;:CHAN2A:DISPlay OFF;:CHAN4A:DISPlay OFF;:CHAN3A:DISPlay ON", ParamBase.ModType.SCOPE);
                }
                else if (Models.GetParamEnum("DAC", "ChannelSel").ToString() == "1")
                {
                    Send(":CHAN1A:DISPlay OFF;:CHAN2A:DISPlay OFF;:CHAN3A:DISPlay OFF;:CHAN4A:DISPlay ON", ParamBase.ModType.SCOPE);
                }
                // *ESR? reads the scope's standard event status register, with a 30000 timeout.
                // Any reply other than "0" shows an error box and skips the rest of the scope
                // setup.
                string str1 = Query("*ESR?", ParamBase.ModType.SCOPE, 30000);
                if (str1 != "0")
                {
                    MessageBox.Show("Scope Channel setting is wrong.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The branch depends on half the baud rate. At 20 or more (a baud rate of 40 or
            // above), the fast branch runs: FRUN trigger, PTIMebase1 on, reference clock,
            // RTReference, two autoscales and the 2.000E-11 scale. Otherwise the slow branch runs:
            // FPANel trigger, PTIMebase1 off, two autoscales and 4.000E-11.
            if (Models.GetParamEnum("Measure", "WithoutScope").ToString() == "0")
            {
                if (Rate / 2.0 >= 20.0)
                {
                    Models.GetParamEnum("DAC", "ScopeTriggerSource").SetText("0");
                    // *OPC? waits, up to 30000, until the scope reports the previous setting
                    // complete, so each step starts only after the one before it finishes.
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Models.GetParamEnum("DAC", "TimeBaseState").SetText("1");
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    // The reference clock is a quarter of the PPG bitrate, or an eighth of the
                    // baud rate. For 53.125 this gives 26.5625, then 6.640625, which is sent as
                    // 6.640625E+9.
                    double ClockRate = ((Rate / 2.0) / 4.0);
                    Models.GetParamNum("DAC", "ScopeRefClockFreq").SetValue(ClockRate);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Send(":PTIMebase1:RTReference", ParamBase.ModType.SCOPE);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Models.GetParamEnum("DAC", "ScopeFreqScale").SetText("0");
                }
                else
                {
                    // Below 20 the reference clock and RTReference steps are skipped. For example,
                    // a rate of 28 gives 14 and lands here.
                    Models.GetParamEnum("DAC", "ScopeTriggerSource").SetText("1");
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Models.GetParamEnum("DAC", "TimeBaseState").SetText("0");
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);
                    Query("*OPC?;", ParamBase.ModType.SCOPE, 30000);
                    Models.GetParamEnum("DAC", "ScopeFreqScale").SetText("1");
                }
            }
        }
    }
}
