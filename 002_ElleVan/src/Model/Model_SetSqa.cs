/*
 * Builds every setting for one measurement screen as a flat list of parameters: pattern generator
 * output, emphasis, several jitter sources (SJ, SJ2, RJ, BUJ, SSC), error detector clock recovery,
 * jitter tolerance (JTL) search options, and the result, mask and limit tables. Each parameter is
 * created, optionally bound to a SCPI command for one module type, given set or query conditions
 * and dependency callbacks, and then passed to Add. When a parameter changes, the framework calls
 * back with (model, key, new text), and these callbacks keep limits, visible items, derived values
 * and table views consistent. SyncWithUnit and the named transactions query the unit and re-apply
 * selected values so that their dependents refresh. Mask files read from disk seed the frequency
 * and mask tables, both at construction and when a table file is opened.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Framework;
using Framework.Param;
using static Framework.Remotes;
using Framework.Transaction;
using Framework.ModuleElements;
using ElleVan.Controller;
using ElleVan.Model.Param;
using ScpiCmdType = Framework.Param.ParamBase.ScpiCmdType;
using ModType = Framework.Param.ParamBase.ModType;

namespace ElleVan.Model
{
    /// <summary>
    /// The model holds no fields besides the mask path, so all state lives in the registered
    /// parameters. Most callbacks look parameters up again through Models or GetParam... when they
    /// run, so they read the live value at that moment rather than a value captured at
    /// construction.
    /// </summary>
    class Model_SetSqa : ModelBase
    {
        /// <summary>
        /// Appended directly to Models.ExePath(null) with no separator added, so the path keeps its
        /// own leading backslash; both the default MaskTitle and _InitFreqList read this same file.
        /// </summary>
        private const string m_DEFAULT_MASKFILE = @"\Mask\PCIe_CC.mask";

        public Model_SetSqa(string key) : base(true, SyncType.On, key)
        {
            // The licence is checked only once, here; the SCPI formats and conditions that depend
            // on it are fixed for the lifetime of this model.
            bool isLicensedLJTL = Models.IsLicensed("L_JTL");

            // These locals are reused, and each reassignment starts a new parameter; the earlier
            // instance has already been handed to Add, so reusing the variable does not affect it.
            ParamEnum paramEnum = null;
            ParamDouble paramNum = null;
            ParamLong paramLong = null;
            ParamULong paramULong = null;
            ParamNum paramNumOfDefault = null;
            
            paramEnum = new ParamEnum(PN.SelectPciUsb, 0);
            paramEnum.AddItem("PCIe", "0");
            paramEnum.AddItem("USB", "1");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.PPG, ":LTR:SYST:SEL:COMP");
            Add(paramEnum);

            // The operating bitrate is disabled for editing, so its value only comes from the
            // unit: the query at 44 and the queries in SyncWithUnit and
            // _QuerySystemConditionParameter.
            paramNum = new ParamDouble(PN.PpgOpeBitrate, 16.000, 32.100, 2.400, 6, 0.000001);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.PPG, ":OUTP:DATA:BITR");
            paramNum.SetEnable(false);
            // The callback arguments are the parameter itself, the model name and key of the
            // parameter that changed, and that parameter's new text. Only a PpgOutputBitrateSel
            // change in SeqPCIe re-reads the bitrate from the unit (30000 is passed as the timeout
            // argument). The callback returns false in every case, even after sending the query.
            paramNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SeqPCIe && k == PN.PpgOutputBitrateSel)
                {
                    SendScpiQueryCommand(PN.PpgOpeBitrate, 30000);
                }
                return false;
            });
            Add(paramNum);

            // Has no SCPI binding. Its value is the divisor in every ps conversion below
            // (SjAmplPsPp1, SjAmplPsPp2, RjAmplPsRms, BujAmplPsPp), both for the initial value and
            // on each update.
            ParamDouble bitrateMonitor = new ParamDouble(PN.PpgOpeBitrateMonitor, 16.0, 32.1, 2.400, 6, 0.000002);
            Add(bitrateMonitor);

            paramEnum = new ParamEnum(PN.DataInterfacePpg, 0);
            paramEnum.AddItem("DATA");
            paramEnum.AddItem("XDAT");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.DataTracking, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            Add(paramEnum);

            // Item order matters: the query conditions at 81 and 106 compare the current text with
            // "0" and "1", which are the PRBS and Zerosub positions. Reordering these items would
            // change which length parameter gets queried.
            paramEnum = new ParamEnum(PN.Ppg_SelectTestPattern, 0);
            paramEnum.AddItem("PRBS", "PRBS");
            paramEnum.AddItem("Zerosub", "ZSUB");
            paramEnum.AddItem("Data", "DATA");
            paramEnum.AddItem("Mixed", "MIXD");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.PPG, ":SOURce:PATTern:TYPE");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.Ppg_PRBSLength, 0);
            paramEnum.AddItem("2^7-1", "7");
            paramEnum.AddItem("2^9-1", "9");
            paramEnum.AddItem("2^10-1", "10");
            paramEnum.AddItem("2^11-1", "11");
            paramEnum.AddItem("2^15-1", "15");
            paramEnum.AddItem("2^20-1", "20");
            paramEnum.AddItem("2^23-1", "23");
            paramEnum.AddItem("2^31-1", "31");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.PPG, ":SOURce:PATTern:PRBS:LENGth");
            paramEnum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                var ebTemp = Models.GetParamEnum(ModelName.SetSqa, PN.Ppg_SelectTestPattern);
                return ebTemp.ToString() == "0"; // Do not query when set to other than PRBS.
            });
            Add(paramEnum);

            // The first eight items send positive lengths and the last eight send the same lengths
            // negated for the "-1" labels; for example, "2^15-1" sends "-15".
            paramEnum = new ParamEnum(PN.Ppg_ZeroSubLength, 0);
            paramEnum.AddItem("2^7"      , "7");
            paramEnum.AddItem("2^9"      , "9");
            paramEnum.AddItem("2^10"     , "10");
            paramEnum.AddItem("2^11"     , "11");
            paramEnum.AddItem("2^15"     , "15");
            paramEnum.AddItem("2^20"     , "20");
            paramEnum.AddItem("2^23"     , "23");
            paramEnum.AddItem("2^31"     , "31");
            paramEnum.AddItem("2^7-1"    , "-7");
            paramEnum.AddItem("2^9-1"    , "-9");
            paramEnum.AddItem("2^10-1"   , "-10");
            paramEnum.AddItem("2^11-1"   , "-11");
            paramEnum.AddItem("2^15-1"   , "-15");
            paramEnum.AddItem("2^20-1"   , "-20");
            paramEnum.AddItem("2^23-1"   , "-23");
            paramEnum.AddItem("2^31-1"   , "-31");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.PPG, ":SOURce:PATTern:ZSUBstitute:LENGth");
            paramEnum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                var ebTemp = Models.GetParamEnum(ModelName.SetSqa, PN.Ppg_SelectTestPattern);
                return ebTemp.ToString() == "1"; // Do not query when set to other than Zerosub.
            });
            Add(paramEnum);

            // Parameters here that get no SetScpiSetCommandFormat (ErrAdd through DataOffset, for
            // instance) are not tied to any command by this constructor and only hold their value
            // in the model.
            paramEnum = new ParamEnum(PN.ErrAdd, 0);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.ErrAddVariation, 0);
            paramEnum.AddItem("Repeat", "REP");
            paramEnum.AddItem("Single", "SING");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.ErrAddRate, 0);
            paramEnum.AddItem("1E-3" , "E_3");
            paramEnum.AddItem("1E-4" , "E_4");
            paramEnum.AddItem("1E-5" , "E_5");
            paramEnum.AddItem("1E-6" , "E_6");
            paramEnum.AddItem("1E-7" , "E_7");
            paramEnum.AddItem("1E-8" , "E_8");
            paramEnum.AddItem("1E-9" , "E_9");
            paramEnum.AddItem("1E-10", "E_10");
            paramEnum.AddItem("1E-11", "E_11");
            paramEnum.AddItem("1E-12", "E_12");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.TxLogic, 0);
            paramEnum.AddItem("POS", "POS");
            paramEnum.AddItem("NEG", "NEG");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.DataAcOnOff, 0);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            Add(paramEnum);

            paramLong = new ParamLong(PN.DataOffset, 0, 1000, -1000, 2);
            Add(paramLong);

            paramEnum = new ParamEnum(PN.EmphasisType, 1);
            paramEnum.AddItem("PEMP", "PEMP");
            paramEnum.AddItem("DEMP", "DEMP");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JitterInputEmp, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            // Reading the three callbacks together: setting always forces ON, querying is allowed
            // only for one fixed module name carrying option 3 or 4, and a
            // SettingConflictException raised by either command is passed to the exception filter.
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.EMPHASIS, ":OUTP:DATA:JINP");
            // The value is overwritten with "1" before every set, so the command always carries
            // ON, whatever the user selected.
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                var pbCasted = (ParamEnum)pb;
                pbCasted.SetText("1");
                return true;
            });
            // When the module name does not match, or it has neither option 3 nor 4, the value is
            // forced to "0" and the query is skipped. The display therefore shows OFF rather than
            // a stale value.
            paramEnum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                if (moduleElement.ModuleName == "MP1825B")
                {
                    if (moduleElement.OptionNumbers.Any(us => { return us == 3 || us == 4; }))
                    {
                        return true;
                    }
                }
                var pbCasted = (ParamEnum)pb;
                pbCasted.SetText("0");
                return false;
            });
            paramEnum.SetScpiCommandExceptionFilter((pb, e) =>
            {
                return e is SettingConflictException;
            });
            Add(paramEnum);

            // Uses Param_EmphasisLmt so the eye amplitude limit helpers are available. Its range
            // is re-derived whenever Deemphasis or Preshoot changes.
            ParamNum newParamNum = new Param_EmphasisLmt(PN.DataAmplitude, 0.400, 1.500, 0.100, 3, 0.002);
            newParamNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (Param_EmphasisLmt)pb;
                // The new text t supplies the value of whichever of the two emphasis settings
                // changed, and the stored value supplies the other. This way the pair used for the
                // limits always includes the incoming value.
                if (m == PN.SetSQA && (k == PN.Deemphasis || k == PN.Preshoot))
                {
                    var Preshoot   = (Param_EmphasisLmt)Models.GetParamNum(ModelName.SetSqa, PN.Preshoot  );
                    var Deemphasis = (Param_EmphasisLmt)Models.GetParamNum(ModelName.SetSqa, PN.Deemphasis);

                    var deemphasisCurrentValue = k == PN.Deemphasis ? double.Parse(t) : Deemphasis.GetValue();
                    var preshootCurrentValue   = k == PN.Preshoot   ? double.Parse(t) : Preshoot.  GetValue();
                    var amplitudeCurrentValue  = paramNumCasted.GetValue();

                    var maxValue = paramNumCasted.GetEyeAmpMaxLimit(deemphasisCurrentValue, preshootCurrentValue);
                    var minValue = paramNumCasted.GetEyeAmpMinLimit(deemphasisCurrentValue, preshootCurrentValue);

                    // If the present amplitude falls outside the new window, the callback returns
                    // false and keeps the old limits. For example, amplitude 1.2 with a computed
                    // max of 1.0 leaves the old max and min in place.
                    if (amplitudeCurrentValue < minValue || maxValue < amplitudeCurrentValue)
                    {
                        return false;
                    }
                    // The max is set before the min. Both come from the same pair of emphasis
                    // values, so they describe one window.
                    paramNumCasted.SetMax(maxValue);
                    paramNumCasted.SetMin(minValue);

                    return true;
                }
                return false;
            });
            Add(newParamNum);

            paramEnum = new ParamEnum(PN.PresetRfSetting, 4);
            paramEnum.AddItem("P0", "P0");
            paramEnum.AddItem("P1", "P1");
            paramEnum.AddItem("P2", "P2");
            paramEnum.AddItem("P3", "P3");
            paramEnum.AddItem("P4", "P4");
            paramEnum.AddItem("P5", "P5");
            paramEnum.AddItem("P6", "P6");
            paramEnum.AddItem("P7", "P7");
            paramEnum.AddItem("P8", "P8");
            paramEnum.AddItem("P9", "P9");
            paramEnum.AddItem("P10", "P10");
            Add(paramEnum);

            // Has no callback of its own. Its instance supplies GetCursor1MaxLimit and
            // GetCursor1MinLimit, which the Deemphasis callback calls.
            newParamNum = new Param_EmphasisLmt(PN.Preshoot, 0.0, 12.0, 0.0, 1, 0.1);
            Add(newParamNum);

            // The range runs from 0 down to -12. Its upper and lower bounds are replaced whenever
            // Preshoot or DataAmplitude changes.
            newParamNum = new Param_EmphasisLmt(PN.Deemphasis, 0.0, 0.0, -12.0, 1, 0.1);
            newParamNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (Param_EmphasisLmt)pb;
                // As with DataAmplitude, the changed value is taken from t and the other from the
                // stored parameter. Unlike DataAmplitude, this callback always applies the new
                // limits and returns true, even if the current value lies outside them.
                if (m == PN.SetSQA && (k == PN.Preshoot || k == PN.DataAmplitude))
                {
                    var Preshoot       = (Param_EmphasisLmt)Models.GetParamNum(ModelName.SetSqa, PN.Preshoot      );
                    var DataAmplitude  = (Param_EmphasisLmt)Models.GetParamNum(ModelName.SetSqa, PN.DataAmplitude );

                    var amplitude = k == PN.DataAmplitude ? double.Parse(t) : DataAmplitude.GetValue();
                    var preshoot =  k == PN.Preshoot ? double.Parse(t) : Preshoot.GetValue();

                    // The limits are computed by the Preshoot object, not by this parameter, but
                    // they are applied to Deemphasis.
                    paramNumCasted.SetMax(Preshoot.GetCursor1MaxLimit(preshoot, amplitude));
                    paramNumCasted.SetMin(Preshoot.GetCursor1MinLimit(preshoot, amplitude));
                    return true;

                }
                return false;
            });
            Add(newParamNum);

            paramLong = new ParamLong(PN.DataEyeHeigth, 50, 1200, 0, 1);
            Add(paramLong);
            paramLong = new ParamLong(PN.DataEyeWidth, 125, 400, 0, 1);
            Add(paramLong);

            // SjAmplitude1 is the source value for SjAmplPsPp1 below; the ps value is never sent,
            // only derived.
            paramNum = new ParamDouble(PN.SjAmplitude1, 0.000, 2000, 0.000, 3, 0.001);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SJ:AMPL");
            Add(paramNum);

            // ParamNumRef stays bound to the bitrate monitor for all later conversions.
            // ParamNumSrc is reassigned at 304 to SjAmplitude2.
            ParamNum ParamNumRef = bitrateMonitor;
            ParamNum ParamNumSrc = paramNum;
            // The initial value is source default × 1000 / monitor default. For example, an
            // amplitude of 0.5 with a monitor value of 16 gives 0.5 × 62.5 = 31.25.
            newParamNum = new ParamDouble(PN.SjAmplPsPp1, ParamNumSrc.GetDefault()*(1000.0/ParamNumRef.GetDefault()), 1000000, 0, 3, 0.002);
            newParamNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (ParamDouble)pb;
                // An amplitude change uses the new text with the live monitor value, and a monitor
                // change uses the new text as the divisor with the live amplitude. For example,
                // amplitude 0.25 at monitor 32 gives 7.8125. A monitor text of "0" makes the
                // double division yield infinity before SetValue.
                if (m == PN.SetSQA && k == PN.SjAmplitude1)
                {
                    var newRef = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.PpgOpeBitrateMonitor);
                    paramNumCasted.SetValue(double.Parse(t)*(1000.0/newRef.GetValue()));
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.PpgOpeBitrateMonitor)
                {
                    var newSrc = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.SjAmplitude1);
                    paramNumCasted.SetValue(newSrc.GetValue()*(1000.0/double.Parse(t)));
                    return true;
                }
                return false;
            });
            Add(newParamNum);

            // SjFrequency1 and SjStateOnOff1 form the first SJ channel. Without the licence, the
            // enable switch has no set command at all.
            Param_Freq newParamFreq = new Param_Freq(PN.SjFrequency1, 10, 250000000, 10, 1);
            newParamFreq.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SJ:FREQ");
            Add(newParamFreq);
            paramEnum = new ParamEnum(PN.SjStateOnOff1, 1);
            paramEnum.AddItem("Disable");
            paramEnum.AddItem("Enable");
            if (isLicensedLJTL)
            {
                paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.JITTER, ":SOUR:JITT:SJ:ENAB");
            }
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.SjStateOnOff2, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("SJ2");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SJ2:ENAB");
            Add(paramEnum);

            // The argument formatter sends three decimals: 1.5 goes out as "1.500", and 0.0004 as
            // "0.000".
            paramNum = new ParamDouble(PN.SjAmplitude2, 0.000, 50.000, 0.000, 3, 0.001);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SJ2:AMPL");
            paramNum.SetScpiSetCommandArgFormat((x) => { return x.ToString("F3"); });
            Add(paramNum);

            ParamNumSrc = paramNum;
            // The same conversion as SjAmplPsPp1, now with SjAmplitude2 as the source and the same
            // monitor as the divisor.
            newParamNum = new ParamDouble(PN.SjAmplPsPp2, ParamNumSrc.GetDefault() * (1000.0 / ParamNumRef.GetDefault()), 1000000, 0, 3, 0.002);
            newParamNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (ParamDouble)pb;
                if (m == PN.SetSQA && k == PN.SjAmplitude2)
                {
                    var newRef = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.PpgOpeBitrateMonitor);
                    paramNumCasted.SetValue(double.Parse(t) * (1000.0 / newRef.GetValue()));
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.PpgOpeBitrateMonitor)
                {
                    var newSrc = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.SjAmplitude2);
                    paramNumCasted.SetValue(newSrc.GetValue() * (1000.0 / double.Parse(t)));
                    return true;
                }
                return false;
            });
            Add(newParamNum);

            newParamFreq = new Param_Freq(PN.SjFrequency2, 100000000, 250000000, 10, 1);
            newParamFreq.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SJ2:FREQ");
            Add(newParamFreq);

            paramEnum = new ParamEnum(PN.RjStateOnOff, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:ENAB");
            Add(paramEnum);

            // Index 0 is User. The query conditions on the three RJ amplitudes below key off
            // whether the text is "0".
            paramEnum = new ParamEnum(PN.RjFilter, 0);
            paramEnum.AddItem("User", "USER");
            paramEnum.AddItem("PCIe(Data Clocked)", "PCI1");
            paramEnum.AddItem("PCIe(Common Ref.Clock)", "PCI2");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:FILT");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.RjHpfFilter, 0);
            paramEnum.AddItem("OFF", "OFF");
            paramEnum.AddItem("10M HPF", "M_10");
            paramEnum.AddItem("20M HPF", "M_20");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:HPF");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.RjLpfFilter, 0);
            paramEnum.AddItem("OFF", "OFF");
            paramEnum.AddItem("100M LPF", "M_100");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:LPF");
            Add(paramEnum);

            paramNum = new ParamDouble(PN.RjAmplitudeLF, 8.000, 8.800, 0.000, 1, 0.1);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:LFAM");
            paramNum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                var ebTemp = Models.GetParamEnum(ModelName.SetSqa, PN.RjFilter);
                return ebTemp.ToString() != "0"; // Do not query when set to User.
            });
            Add(paramNum);

            paramNum = new ParamDouble(PN.RjAmplitudeHF, 4.200, 8.800, 0.000, 1, 0.1);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:HFAM");
            paramNum.SetScpiQueryCommandCondition((pb, moduleElement) => 
            {
                var ebTemp = Models.GetParamEnum(ModelName.SetSqa, PN.RjFilter);
                return ebTemp.ToString() != "0"; // Do not query when set to User.
            });
            Add(paramNum);

            // With the LF and HF conditions above, exactly one group is queried for any RjFilter
            // value: this amplitude when the filter is "0", and LF and HF otherwise.
            paramNum = new ParamDouble(PN.RjAmplitude, 0.000, 0.500, 0.000, 3, 0.002);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:RJ:AMPL");
            paramNum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                var ebTemp = Models.GetParamEnum(ModelName.SetSqa, PN.RjFilter);
                return ebTemp.ToString() == "0"; // Do not query when set to not User.
            });
            Add(paramNum);

            // The argument still reads paramNum as RjAmplitude, because it is evaluated before the
            // reassignment. The value is the ps conversion further divided by 14.069; for example,
            // 0.5 at monitor 16 gives 31.25 / 14.069 ≈ 2.221.
            paramNum = new ParamDouble(PN.RjAmplPsRms, paramNum.GetDefault()*(1000.0/ParamNumRef.GetDefault())/14.069, 1000000, 0, 3, 0.000001);
            // Same two update paths as the SJ conversions. Each result is divided by 14.069 after
            // the bitrate scaling.
            paramNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (ParamDouble)pb;
                if (m == PN.SetSQA && k == PN.RjAmplitude)
                {
                    var newRef = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.PpgOpeBitrateMonitor);
                    paramNumCasted.SetValue(double.Parse(t)*(1000.0/newRef.GetValue())/14.069);
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.PpgOpeBitrateMonitor)
                {
                    var newSrc = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.RjAmplitude);
                    paramNumCasted.SetValue(newSrc.GetValue()*(1000.0/double.Parse(t))/14.069);
                    return true;
                }
                return false;
            });
            Add(paramNum);

            paramULong = new ParamULong(PN.SscDeviation, 0, 5300, 0, 1);
            paramULong.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SSC:DEV");
            Add(paramULong);
            paramULong = new ParamULong(PN.SscFrequency, 28000, 37000, 28000, 1);
            paramULong.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SSC:FREQ");
            Add(paramULong);

            paramEnum = new ParamEnum(PN.SscType, 1);
            paramEnum.AddItem("Down-Spread", "DOWN");
            paramEnum.AddItem("Center-Spread", "CENT");
            paramEnum.AddItem("Up-Spread", "UP");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SSC:TYPE");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.SscStateOnOff, 0);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:SSC:ENAB");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.ExtJitter, 0);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:EXTJ:ENAB");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.BujStateOnOff, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:BUJ:ENAB");
            Add(paramEnum);

            paramNum = new ParamDouble(PN.BujAmplitude, 0.000, 0.500, 0.000, 3, 0.002);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:BUJ:AMPL");
            Add(paramNum);

            // At this point paramNum is BujAmplitude, so the initial ps value is BujAmplitude
            // default × 1000 / monitor default.
            newParamNum = new ParamDouble(PN.BujAmplPsPp, paramNum.GetDefault() * (1000.0 / ParamNumRef.GetDefault()), 1000000, 0, 3, 0.001);
            newParamNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                var paramNumCasted = (ParamDouble)pb;
                if (m == PN.SetSQA && k == PN.BujAmplitude)
                {
                    var newRef = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.PpgOpeBitrateMonitor);
                    paramNumCasted.SetValue(double.Parse(t)*(1000.0/newRef.GetValue()));
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.PpgOpeBitrateMonitor)
                {
                    var newSrc = (ParamDouble)Models.GetParamNum(ModelName.SetSqa, PN.BujAmplitude);
                    paramNumCasted.SetValue(newSrc.GetValue()*(1000.0/double.Parse(t)));
                    return true;
                }
                return false;
            });
            Add(newParamNum);
            paramNum = new ParamDouble(PN.BujBitrate, 6.25, 12.5, 0.1, 6, 0.000001);
            paramNum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:BUJ:BITR");
            Add(paramNum);

            paramEnum = new ParamEnum(PN.BujPrbs, 0);
            paramEnum.AddItem("PRBS7", "7");
            paramEnum.AddItem("PRBS9", "9");
            paramEnum.AddItem("PRBS11", "11");
            paramEnum.AddItem("PRBS15", "15");
            paramEnum.AddItem("PRBS23", "23");
            paramEnum.AddItem("PRBS31", "31");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:BUJ:PRBS");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.BujLpf, 0);
            paramEnum.AddItem("OFF"     , "OFF");
            paramEnum.AddItem("500 MHz" , "M_500");
            paramEnum.AddItem("300 MHz" , "M_300");
            paramEnum.AddItem("200 MHz" , "M_200");
            paramEnum.AddItem("100 MHz" , "M_100");
            paramEnum.AddItem("50 MHz"  , "M_50");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.ALL, ModType.JITTER, ":SOUR:JITT:BUJ:LPF");
            Add(paramEnum);

            paramULong = new ParamULong(PN.JtlWaitingTimer, 2, 99, 1, 1);
            Add(paramULong);

            paramULong = new ParamULong(PN.JtlSettlingTimer, 2, 99, 1, 1);
            Add(paramULong);

            // Under detection unit "2" (Estimate), the gating timer is disabled and reset to its
            // default. Switching away re-enables it but does not restore the earlier value.
            paramULong = new ParamULong(PN.JtlGaitingTimer, 1, 86400, 1, 1);
            paramULong.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t == "2") // Estimate
                {
                    pb.SetEnable(false);
                    pb.SetDefault();
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t != "2") // Estimate
                {
                    pb.SetEnable(true);
                    return true;
                }
                return false;
            });
            Add(paramULong);

            // Without the licence, this enum has no command or conditions. With it, every set is
            // forced to ON, and a SettingConflictException goes to the exception filter. There is
            // no query condition here, unlike the emphasis and PPG jitter input enums.
            paramEnum = new ParamEnum(PN.JitterInputEd, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            if (isLicensedLJTL)
            {
                paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.ED_I1, ":INP:CLOC:JINP");
                paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
                {
                    var pbCasted = (ParamEnum)pb;
                    pbCasted.SetText("1");
                    return true;
                });
                paramEnum.SetScpiCommandExceptionFilter((pb, e) =>
                {
                    return e is SettingConflictException;
                });
            }
            Add(paramEnum);

            // Item indices are 0 OFF, 1 FINE, 2 COARSE, 3 PAM4 Fine, 4 PAM4 Coarse. The callback
            // below shows the NRZ pair or the PAM4 pair and maps a selection across.
            paramEnum = new ParamEnum(PN.JtlAutoSearchOnOff, 0);
            paramEnum.AddItem("OFF"    , "OFF");
            paramEnum.AddItem("FINE"   , "FINE");
            paramEnum.AddItem("COARSE" , "COAR");
            paramEnum.AddItem("PAM4 Fine"   , "PAMF");
            paramEnum.AddItem("PAM4 Coarse" , "PAMC");
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    var pbCasted = (ParamEnum)pb;
                    // For PAM4 ("1"), FINE and COARSE are hidden, and a current selection moves to
                    // its PAM4 counterpart: "1" becomes "3" and "2" becomes "4". OFF stays as it
                    // is.
                    if (t == "1")
                    {
                        pbCasted.SetItemVisible(0, true);
                        pbCasted.SetItemVisible(1, false);
                        pbCasted.SetItemVisible(2, false);
                        pbCasted.SetItemVisible(3, true);
                        pbCasted.SetItemVisible(4, true);

                        if (pbCasted.ToString() == "1")
                        {
                            pbCasted.SetText("3");
                        }
                        else if (pbCasted.ToString() == "2")
                        {
                            pbCasted.SetText("4");
                        }
                    }
                    else
                    {
                        // For NRZ, the PAM4 items are hidden and the mapping runs back: "3"
                        // becomes "1" and "4" becomes "2".
                        pbCasted.SetItemVisible(0, true);
                        pbCasted.SetItemVisible(1, true);
                        pbCasted.SetItemVisible(2, true);
                        pbCasted.SetItemVisible(3, false);
                        pbCasted.SetItemVisible(4, false);

                        if (pbCasted.ToString() == "3")
                        {
                            pbCasted.SetText("1");
                        }
                        else if (pbCasted.ToString() == "4")
                        {
                            pbCasted.SetText("2");
                        }
                    }
                    return true;
                }
                return false;
            });
            Add(paramEnum);


            // Text "0" is NRZ and "1" is PAM4. Many callbacks in this file compare t or ToString
            // with these two values.
            paramEnum = new ParamEnum(PN.JtlMeasTypeSelect, 0);
            paramEnum.AddItem("NRZ" , "NRZ");
            paramEnum.AddItem("PAM4" , "PAM4");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JtlTestSequenceOnOff, 0);
            paramEnum.AddItem("OFF"   , "0");
            paramEnum.AddItem("ON"    , "1");
            // The test sequence switch is enabled only for PAM4. Disabling it for NRZ keeps its
            // current value.
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    var pbCasted = (ParamEnum)pb;
                    if (t == "1")
                    {
                        pbCasted.SetEnable(true);
                    }
                    else
                    {
                        pbCasted.SetEnable(false);
                    }
                    return true;
                }
                return false;
            });
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.OperationRefClock, 0);
            paramEnum.AddItem("Common Clocked");
            paramEnum.AddItem("Data Clocked");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.InputClockSelection, 0);
            paramEnum.AddItem("Recovered Clock", "REC");
            paramEnum.AddItem("External Clock", "EXT");
            if (isLicensedLJTL)
            {
                paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.ED_I1, ":INP:CLOC:SEL");
            }
            // Walks the module's options and returns the clock source check for the first one
            // equal to 22 or 23. It returns false if neither option is present. The transaction at
            // 1313 replaces this condition with one that accepts option 22 only.
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                foreach (var usn in moduleElement.OptionNumbers)
                {
                    if ((short)usn == 22 || (short)usn == 23)
                    {
                        return Models.GetParamString(ModelName.Measure, PN.Ed_SelectClockSource).ToString() == "OFF";
                    }
                }
                return false;
            });
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.EDInputClockPreset, 0);
            paramEnum.AddItem("Variable" , "\"Variable\"");
            if (isLicensedLJTL)
            {
                paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.ED_I1, ":INP:CLOC:REC");
            }
            // The callback does not change the parameter, but it returns true only when
            // InputClockSelection changes to "0". The same pattern is used for the loop bandwidth
            // enum.
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.InputClockSelection && t == "0")
                {
                    return true;
                }
                return false;
            });
            // This can be set only when InputClockSelection is "0" (Recovered Clock) and that
            // enum's own set condition currently passes.
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                var ebRef = GetParamEnum(PN.InputClockSelection);
                return ebRef.ToString() == "0" && ebRef.CheckScpiSetCommandCondition();
            });
            Add(paramEnum);

            paramNum = new ParamDouble(PN.InputClockRate, 2.5, 32.1, 0.1, 6, 0.000001);
            if (isLicensedLJTL)
            {
                paramNum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.ED_I1, ":INP:CLOC:CRFR");
            }
            // Follows the operating bitrate: a PpgOpeBitrate change copies the new text, and a
            // preset change copies the stored bitrate.
            paramNum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.PpgOpeBitrate)
                {
                    var paramNumCasted = (ParamNum)pb;
                    paramNumCasted.SetValue(double.Parse(t));
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.EDInputClockPreset)
                {
                    var newRef = GetParamNum(PN.PpgOpeBitrate);
                    var paramNumCasted = (ParamNum)pb;
                    paramNumCasted.SetValue(newRef.GetValue());
                    return true;
                }
                return false;
            });
            // Besides needing Recovered Clock, the value must fit the option's window. For
            // example, 30.0 fails with option 22 (2.4–28.1) and passes with option 23 (25.5–32.1).
            // Option 22 is checked first if both are present, and a module with neither returns
            // false.
            paramNum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                var ebRef = GetParamEnum(PN.InputClockSelection);
                if (ebRef.ToString() == "0" && ebRef.CheckScpiSetCommandCondition())
                {
                    double myValue = ((ParamNum)pb).GetValue();
                    if (moduleElement.IsOption(22))
                    {
                        return 2.4 <= myValue && myValue <= 28.1;
                    }
                    if (moduleElement.IsOption(23))
                    {
                        return 25.5 <= myValue && myValue <= 32.1;
                    }
                }
                return false;
            });
            Add(paramNum);

            paramEnum = new ParamEnum(PN.EDLoopBandWidthDivideRatio, 0);
            paramEnum.AddItem("Jitter Tolerance"   , "JTOL");
            if (isLicensedLJTL)
            {
                paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.ED_I1, ":INP:CLOC:LBW");
            }
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.InputClockSelection && t == "0")
                {
                    return true;
                }
                return false;
            });
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                var ebRef = GetParamEnum(PN.InputClockSelection);
                return ebRef.ToString() == "0" && ebRef.CheckScpiSetCommandCondition();
            });
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.MeasBerInput, 1);
            paramEnum.AddItem("Single", "SING");
            paramEnum.AddItem("Diff 50", "DIF50");
            paramEnum.AddItem("Diff 100", "DIF100");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.MeasBerInputDiff, 2);
            paramEnum.AddItem("Independent", "IND");
            paramEnum.AddItem("Tracking", "TRAC");
            paramEnum.AddItem("Alternate", "ALT");
            Add(paramEnum);

            paramLong = new ParamLong(PN.MeasBerPhase, 0, 1000, -1000, 2);
            Add(paramLong);

            paramEnum = new ParamEnum(PN.GatingMode, 1);
            paramEnum.AddItem("Repeat" , "REPeat");
            paramEnum.AddItem("Single" , "SING");
            paramEnum.AddItem("Untimed" , "UNTimed");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.GatingCycle, 0);
            paramEnum.AddItem("TIME"  , "TIME");
            paramEnum.AddItem("Clock" , "CLOC");
            paramEnum.AddItem("Error" , "ERR");
            paramEnum.AddItem("Block" , "BLOC");
            Add(paramEnum);

            // Item 4 (Upwards Log) is given at construction. Under Estimate this enum is disabled
            // and reset, and the separate ForEstimate enum takes over.
            paramEnum = new ParamEnum(PN.JtlDirectionSearch, 4);
            paramEnum.AddItem("Binary"          , "BIN");
            paramEnum.AddItem("Downwards Linear", "DLIN");
            paramEnum.AddItem("Downwards Log"   , "DLOG");
            paramEnum.AddItem("Upwards Linear"  , "ULIN");
            paramEnum.AddItem("Upwards Log"     , "ULOG");
            paramEnum.AddItem("Binary+Linear"   , "BINL");
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t == "2") // Estimate
                {
                    pb.SetEnable(false);
                    pb.SetDefault();
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t != "2") // Estimate
                {
                    pb.SetEnable(true);
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    var pbCasted = (ParamEnum)pb;
                    // For PAM4, only Upwards Linear and Upwards Log stay visible. Any value other
                    // than "3" resets to the default, so a hidden choice cannot remain selected.
                    // For NRZ, all six items are shown again.
                    if (t == "1")
                    {
                        pbCasted.SetItemVisible(0, false);
                        pbCasted.SetItemVisible(1, false);
                        pbCasted.SetItemVisible(2, false);
                        pbCasted.SetItemVisible(3, true);
                        pbCasted.SetItemVisible(4, true);
                        pbCasted.SetItemVisible(5, false);
                        if (pbCasted.ToString() != "3")
                        {
                            pbCasted.SetDefault();
                        }
                    }
                    else
                    {
                        pbCasted.SetItemVisible(0, true);
                        pbCasted.SetItemVisible(1, true);
                        pbCasted.SetItemVisible(2, true);
                        pbCasted.SetItemVisible(3, true);
                        pbCasted.SetItemVisible(4, true);
                        pbCasted.SetItemVisible(5, true);
                    }

                    return true;
                }
                return false;
            });
            Add(paramEnum);

            // Its enable logic is the reverse of JtlDirectionSearch: enabled only under Estimate
            // ("2"), and disabled and reset otherwise.
            paramEnum = new ParamEnum(PN.JtlDirectionSearchForEstimate, 2);
            paramEnum.AddItem("Binary"          , "BIN");
            paramEnum.AddItem("Downwards Linear", "DLIN");
            paramEnum.AddItem("Upwards Linear"  , "ULIN");
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t == "2") // Estimate
                {
                    pb.SetEnable(true);
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t != "2") // Estimate
                {
                    pb.SetEnable(false);
                    pb.SetDefault();
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    var pbCasted = (ParamEnum)pb;
                    // For PAM4, only Upwards Linear stays visible and the value is always reset to
                    // the default. NRZ shows all three items without touching the value.
                    if (t == "1")
                    {
                        pbCasted.SetItemVisible(0, false);
                        pbCasted.SetItemVisible(1, false);
                        pbCasted.SetItemVisible(2, true);
                        pbCasted.SetDefault();
                    }
                    else
                    {
                        pbCasted.SetItemVisible(0, true);
                        pbCasted.SetItemVisible(1, true);
                        pbCasted.SetItemVisible(2, true);
                    }

                    return true;
                }
                return false;
            });
            Add(paramEnum);

            // For PAM4, Error Count (index 1) is hidden, and a current Error Count becomes Error
            // Rate ("0"). NRZ only shows the item again and leaves the value unchanged.
            paramEnum = new ParamEnum(PN.JtlDetectionUnit, 1);
            paramEnum.AddItem("Error Rate"   , "RATE");
            paramEnum.AddItem("Error Count"  , "COUN");
            paramEnum.AddItem("Estimate"     , "EST");
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    var pbCasted = (ParamEnum)pb;
                    if (t == "1")
                    {
                        pbCasted.SetItemVisible(1, false);
                        if (pbCasted.ToString() == "1")
                        {
                            pbCasted.SetText("0");
                        }
                    }
                    else
                    {
                        pbCasted.SetItemVisible(1, true);
                    }

                    return true;
                }
                return false;
            });
            Add(paramEnum);

            // Disabled under Estimate, but unlike the gating timer its value is not reset, so it
            // comes back unchanged.
            paramEnum = new ParamEnum(PN.JtlThresholdBer, 9);
            paramEnum.AddItem("1.0E-3" , "3");
            paramEnum.AddItem("1.0E-4" , "4");
            paramEnum.AddItem("1.0E-5" , "5");
            paramEnum.AddItem("1.0E-6" , "6");
            paramEnum.AddItem("1.0E-7" , "7");
            paramEnum.AddItem("1.0E-8" , "8");
            paramEnum.AddItem("1.0E-9" , "9");
            paramEnum.AddItem("1.0E-10" , "10");
            paramEnum.AddItem("1.0E-11" , "11");
            paramEnum.AddItem("1.0E-12" , "12");
            paramEnum.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t == "2") // Estimate
                {
                    pb.SetEnable(false);
                    return true;
                }
                else if (m == PN.SetSQA && k == PN.JtlDetectionUnit && t != "2") // Estimate
                {
                    pb.SetEnable(true);
                    return true;
                }
                return false;
            });
            Add(paramEnum);

            paramNumOfDefault = new ParamNum(PN.JtlErrorCount, 2, 10000000, 0, 0, 1);
            Add(paramNumOfDefault);

            paramEnum = new ParamEnum(PN.JtlHighlightErrorDisplay, 1);
            paramEnum.AddItem("OFF", "0");
            paramEnum.AddItem("ON" , "1");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JtlPAMGraphUpperDisplay, 1);
            paramEnum.AddItem("OFF", "0");
            paramEnum.AddItem("ON", "1");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JtlPAMGraphMiddleDisplay, 1);
            paramEnum.AddItem("OFF", "0");
            paramEnum.AddItem("ON", "1");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JtlPAMGraphLowerDisplay, 1);
            paramEnum.AddItem("OFF", "0");
            paramEnum.AddItem("ON", "1");
            Add(paramEnum);

            paramEnum = new ParamEnum(PN.JtlPAMGraphTotalDisplay, 1);
            paramEnum.AddItem("OFF", "0");
            paramEnum.AddItem("ON", "1");
            Add(paramEnum);

            // The base and the rate below are combined into a BER string such as "2.5E-12" in the
            // table callbacks at 1128 and 1178.
            paramNumOfDefault = new ParamDouble(PN.JtlHighlightErrorBase, 1, 9.9, 1.0, 1, 0.1);
            Add(paramNumOfDefault);

            paramULong = new ParamULong(PN.JtlHighlightErrorRate, 15, 20, 9, 1);
            Add(paramULong);

            paramEnum = new ParamEnum(PN.JtlStepResolution, 0);
            paramEnum.AddItem("Minimum"   , "MIN");
            paramEnum.AddItem("Fine"  , "FINE");
            paramEnum.AddItem("Normal" , "NORM");
            paramEnum.AddItem("Coarse"  , "COAR");
            Add(paramEnum);

            ParamNum newStepParam = null;
            newStepParam = new ParamDouble(PN.JtlBinStepResHigh, 0.002, 1.000, 0.001, 3, 0.001);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlBinStepResMid, 0.020, 16.000, 0.001, 3, 0.001);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlBinStepResLow, 0.200, 200.000, 0.001, 3, 0.001);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlBinStepResVlow, 0.200, 2000.000, 0.001, 3, 0.001);
            Add(newStepParam);

            // Recomputed whenever the ConfigJtl SJ range list changes: the max is the tester limit
            // clamped to the range's amplitude, and the min and step both become the range's
            // jitter step. RoundTo is then applied.
            newStepParam = new ParamDouble(PN.JtlLinStepHigh, 0.010, 1.000, 0.001, 3, 0.001);
            newStepParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.ConfigJtl && k == PN.JtlSJRangeList)
                {
                    var pbCasted = (ParamDouble)pb;
                    var ref_param1 = (Param_FreqList)Models.GetParamList(ModelName.ConfigJtl, PN.JtlSJRangeList);
                    var ref_Param2 = (Param_CalcTesterLimitList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TesterLimitTable);
                    var new_STep = ref_param1.GetJitterStep();
                    // The High band evaluates the tester limit at the Mid boundary. Mid, Low and
                    // VLow use FreqLow, FreqVLow and a fixed 10 respectively. If the limit is 15
                    // and GetAmpHigh is 8, the max becomes 8.
                    var max_value = ref_Param2.CalcTesterLimit(ref_param1.GetFreqMid());

                    if (max_value > ref_param1.GetAmpHigh())
                    {
                        max_value = ref_param1.GetAmpHigh();
                    }

                    pbCasted.SetMax(max_value);
                    pbCasted.SetMin(new_STep);
                    pbCasted.SetStep(new_STep);
                    pbCasted.RoundTo();
                    return true;
                }
                return false;
            });
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLinStepMid, 0.100, 16.000, 0.001, 3, 0.001);
            newStepParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.ConfigJtl && k == PN.JtlSJRangeList)
                {
                    var pbCasted = (ParamDouble)pb;
                    var ref_param1 = (Param_FreqList)Models.GetParamList(ModelName.ConfigJtl, PN.JtlSJRangeList);
                    var ref_Param2 = (Param_CalcTesterLimitList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TesterLimitTable);
                    var new_STep = ref_param1.GetJitterStep();
                    var max_value = ref_Param2.CalcTesterLimit(ref_param1.GetFreqLow());

                    if (max_value > ref_param1.GetAmpMid())
                    {
                        max_value = ref_param1.GetAmpMid();
                    }

                    pbCasted.SetMax(max_value);
                    pbCasted.SetMin(new_STep);
                    pbCasted.SetStep(new_STep);
                    pbCasted.RoundTo();
                    return true;
                }
                return false;
            });
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLinStepLow, 1.000, 200.000, 0.001, 3, 0.001);
            newStepParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.ConfigJtl && k == PN.JtlSJRangeList)
                {
                    var pbCasted = (ParamDouble)pb;
                    var ref_param1 = (Param_FreqList)Models.GetParamList(ModelName.ConfigJtl, PN.JtlSJRangeList);
                    var ref_Param2 = (Param_CalcTesterLimitList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TesterLimitTable);
                    var new_STep = ref_param1.GetJitterStep();
                    var max_value = ref_Param2.CalcTesterLimit(ref_param1.GetFreqVLow());

                    if (max_value > ref_param1.GetAmpLow())
                    {
                        max_value = ref_param1.GetAmpLow();
                    }

                    pbCasted.SetMax(max_value);
                    pbCasted.SetMin(new_STep);
                    pbCasted.SetStep(new_STep);
                    pbCasted.RoundTo();
                    return true;
                }
                return false;
            });
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLinStepVlow, 1.000, 2000.000, 0.001, 3, 0.001);
            newStepParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                if (m == PN.ConfigJtl && k == PN.JtlSJRangeList)
                {
                    var pbCasted = (ParamDouble)pb;
                    var ref_param1 = (Param_FreqList)Models.GetParamList(ModelName.ConfigJtl, PN.JtlSJRangeList);
                    var ref_Param2 = (Param_CalcTesterLimitList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TesterLimitTable);
                    var new_STep = ref_param1.GetJitterStep();
                    // The lowest band has no lower boundary to use, so the tester limit is
                    // evaluated at a frequency of 10. The cast selects the ulong form of
                    // CalcTesterLimit.
                    var max_value = ref_Param2.CalcTesterLimit((ulong)10);

                    if (max_value > ref_param1.GetAmpVLow())
                    {
                        max_value = ref_param1.GetAmpVLow();
                    }

                    pbCasted.SetMax(max_value);
                    pbCasted.SetMin(new_STep);
                    pbCasted.SetStep(new_STep);
                    pbCasted.RoundTo();
                    return true;
                }
                return false;
            });
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLogStepHigh, 0.200, 1.000, 0.010, 2, 0.010);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLogStepMid, 0.200, 1.000, 0.010, 2, 0.010);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLogStepLow, 0.200, 1.000, 0.010, 2, 0.010);
            Add(newStepParam);

            newStepParam = new ParamDouble(PN.JtlLogStepVlow, 0.200, 1.000, 0.010, 2, 0.010);
            Add(newStepParam);

            // Works like the emphasis jitter input enum, except that querying needs only option 30
            // or 31, for any module name. Otherwise the value is forced to "0" and no query is
            // sent.
            paramEnum = new ParamEnum(PN.JitterInputPpg, 1);
            paramEnum.AddItem("OFF");
            paramEnum.AddItem("ON");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.PPG, ":OUTP:DATA:JINP");
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                var pbCasted = (ParamEnum)pb;
                pbCasted.SetText("1");
                return true;
            });
            paramEnum.SetScpiQueryCommandCondition((pb, moduleElement) =>
            {
                if (moduleElement.OptionNumbers.Any(us => { return us == 30 || us == 31; }))
                {
                    return true;
                }
                var pbCasted = (ParamEnum)pb;
                pbCasted.SetText("0");
                return false;
            });
            paramEnum.SetScpiCommandExceptionFilter((pb, e) =>
            {
                return e is SettingConflictException;
            });
            Add(paramEnum);

            // Index 0 sorts ascending and index 1 descending, as applied at 1102. The default of 1
            // matches the table's initial descending order at 1096.
            paramEnum = new ParamEnum(PN.JtlTableSort, 1);
            paramEnum.AddItem("From lower Freq. side"  , "LOW");
            paramEnum.AddItem("From higher Freq. side" , "HIGH");
            Add(paramEnum);

            // Add parameter for Jitter tolerance threhold margin settings
            ParamDouble newParamDl = new ParamDouble(PN.JtlUpperRatio, 2.000, 1000.000, 1.000, 3, 0.001);
            Add(newParamDl);

            newParamDl = new ParamDouble(PN.JtlLowerRatio, 1.000, 1.000, 0.001, 3, 0.001);
            Add(newParamDl);

            // Column 0 is the sort column. Initial descending order agrees with JtlTableSort's
            // default, so the first displayed order matches the selected option before any change.
            Param_JtlTable jtlTableParam = new Param_JtlTable(PN.JtlTable);
            jtlTableParam.Sortable(0);
            jtlTableParam.SortDescendingOrder(true);
            jtlTableParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                var jtlTable = (Param_JtlTable)pb;
                if (m == PN.SetSQA && k == PN.JtlTableSort)
                {
                    // Any text other than "0" means descending; for example, "1" sorts from higher
                    // frequency. The table is re-sorted and the view is refreshed immediately.
                    var isDecendant = (t == "0" ? false : true);
                    jtlTable.SortDescendingOrder(isDecendant);
                    jtlTable.SortItems();
                    var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                    contSetSqa.UpdateJTLTableView();
                    return true;
                }
                else if (m == PN.SeqPCIe && k == PN.PpgOutputBitrateSel && !Models.IsSynchronizingModelWithUnit())
                {
                    jtlTable.ClearResultAll();
                    return true;
                }
                else if (m == PN.ConfigJtl && k == PN.JtlSJRangeList)
                {
                    // Frequencies and mask values are rebuilt from the new SJ range, then the
                    // controller is told about the change and redraws.
                    jtlTable.UpdateElmFreqAndMask();
                    var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                    contSetSqa.CallJtlTableFreqChanged();
                    contSetSqa.UpdateJTLTableView();
                    return true;
                }
                else
                {
                    // This sits in the else branch, so a highlight change re-estimates against the
                    // total BER list. Any other key falls through to the JtlMeasTypeSelect check
                    // below. Base "2.5" and rate "12" give "2.5E-12", parsed as 2.5e-12.
                    if (m == PN.SetSQA && (k == PN.JtlHighlightErrorBase || k == PN.JtlHighlightErrorRate))
                    {
                        var strBase = Models.GetParamNum(ModelName.SetSqa, PN.JtlHighlightErrorBase);
                        var strRate = Models.GetParamNum(ModelName.SetSqa, PN.JtlHighlightErrorRate);
                        var totalBer1 = string.Format("{0}E-{1}",strBase, strRate);
                        var totalBer = double.Parse(totalBer1);

                        var pbRef1 = (Param_CalcTotalBERList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TotalBERList);

                        jtlTable.ReCalcurationEstimate(totalBer, pbRef1);
                        return true;
                    }
                }
                // Reached only when no earlier branch returned. It switches the controller layout
                // and the display maker between NRZ ("0") and PAM4 ("1"); other text changes
                // neither, but still refreshes the view.
                if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect)
                {
                    if (t == "0")
                    {
                        var view = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        view.CallJtlTable_Setup_Normal();
                        // Sets the maker both on the table given to this callback and on the list
                        // registered as JtlTable in the SetSqa model.
                        jtlTable.SetDisplayListMaker(Param_JtlTable.DisplayListMakeFuncForNormal);
                        Models.GetParamList(ModelName.SetSqa, PN.JtlTable).SetDisplayListMaker(Param_JtlTable.DisplayListMakeFuncForNormal);
                    }
                    else if (t == "1")
                    {
                        var view = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        view.CallJtlTable_Setup_PAM();
                        jtlTable.SetDisplayListMaker(Param_JtlTable.DisplayListMakeFuncForPAM4);
                        Models.GetParamList(ModelName.SetSqa, PN.JtlTable).SetDisplayListMaker(Param_JtlTable.DisplayListMakeFuncForPAM4);
                    }
                    // Results are cleared on a type change only when not synchronizing, so
                    // re-applying the type during SyncWithUnit keeps existing results.
                    if (!Models.IsSynchronizingModelWithUnit())
                    {
                        jtlTable.ClearResultAll();
                    }
                    var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                    contSetSqa.UpdateJTLTableView();
                    return true;
                }
                return false;
            });
            _InitFreqList(jtlTableParam);
            Add(jtlTableParam);

            // Sorted ascending on column 0, the opposite of the JTL table's initial order. It only
            // reacts to highlight BER changes, re-estimating with both the total BER list and the
            // JTL table.
            Param_JtlResultData jtlresultParam = new Param_JtlResultData(PN.JtlResultData);
            jtlresultParam.Sortable(0);
            jtlresultParam.SortDescendingOrder(false);
            jtlresultParam.SetDependentParamChanged((pb, m, k, t) =>
            {
                var jtlResult = (Param_JtlResultData)pb;
                if (m == PN.SetSQA)
                {
                    if (k == PN.JtlHighlightErrorBase || k == PN.JtlHighlightErrorRate)
                    {
                        var strBase = Models.GetParamNum(ModelName.SetSqa, PN.JtlHighlightErrorBase);
                        var strRate = Models.GetParamNum(ModelName.SetSqa, PN.JtlHighlightErrorRate);
                        var totalBer1 = string.Format("{0}E-{1}", strBase, strRate);
                        var totalBer = double.Parse(totalBer1);

                        var pbRef1 = (Param_CalcTotalBERList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TotalBERList);
                        var pbRef2 = (Param_JtlTable)Models.GetParamList(ModelName.SetSqa, PN.JtlTable);

                        jtlResult.ReCalcurationEstimate(totalBer, pbRef1, pbRef2);

                        var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        contSetSqa.UpdateJTLTableView();
                        return true;
                    }
                }

                return false;
            });

            Add(jtlresultParam);

            // Has no callbacks. SyncWithUnit passes it to Lst_TotalBERList.ReloadDetailData.
            Param_JtlDetailData jtlDetailTable = new Param_JtlDetailData(PN.JtlDetailData);
            Add(jtlDetailTable);

            Param_JtlDetailTable jtlDetailSweep = new Param_JtlDetailTable(PN.JtlDetailTable);
            jtlDetailSweep.SetDependentParamChanged((pb, m, k, t) =>
            {
                var jtlResultDetail = (Param_JtlDetailTable)pb;
                // && binds tighter than ||, so either a measurement type change or a backup
                // detection unit change in SetSqa reaches the layout switch.
                if (m == PN.SetSQA && k == PN.JtlMeasTypeSelect ||
                    m == PN.SetSQA && k == PN.JtlDetectionUnitBackup)
                {
                    var jtlMeasType = Models.GetParamEnum(ModelName.SetSqa, PN.JtlMeasTypeSelect);
                    var jtlDetectionUnit = Models.GetParamEnum(ModelName.SetSqa, PN.JtlDetectionUnitBackup);
                    // PAM4 takes precedence over the detection unit. Otherwise "1" (Error Count)
                    // selects the EC layout, and every other unit, Estimate included, selects the
                    // ER layout.
                    if (jtlMeasType.ToString() == "1")
                    {
                        var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        contSetSqa.CallJtlDetailTable_Column_PAM();

                        jtlResultDetail.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForPAM4);
                        return true;
                    }
                    else if (jtlDetectionUnit.ToString() == "1")
                    {
                        var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        contSetSqa.CallJtlDetailTable_Column_EC();

                        jtlResultDetail.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForEC);
                        return true;
                    }
                    else
                    {
                        var contSetSqa = (Cont_SetSqa)Conts.GetCont(ModelName.SetSqa);
                        contSetSqa.CallJtlDetailTable_Column_ER();

                        jtlResultDetail.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForER);
                        return true;
                    }
                }
                return false;
            });
            Add(jtlDetailSweep);

            // The detail table layout reads this enum rather than JtlDetectionUnit. Its default of
            // 0 differs from JtlDetectionUnit's default of 1.
            paramEnum = new ParamEnum(PN.JtlDetectionUnitBackup, 0);
            paramEnum.AddItem("Error Rate", "RATE");
            paramEnum.AddItem("Error Count", "COUN");
            paramEnum.AddItem("Estimate", "EST");
            Add(paramEnum);

            // The default title comes from the same default mask file that _InitFreqList reads, so
            // the title and the initial tables describe one file.
            string defaultfile = ModelFileUtil.GetTitle(Models.ExePath(null) + m_DEFAULT_MASKFILE);
            ParamString paramStr = new ParamString(PN.MaskTitle, defaultfile);
            Add(paramStr);

            paramStr = new ParamString(PN.ConfMP1800A, String.Empty);
            paramStr.SetIgnoreInitialize(true);
            Add(paramStr);

            // Add parameter for Tolerance Table
            Param_CalcMaskDataList maskDataParam = new Param_CalcMaskDataList(PN.Lst_MaskDataTable);
            // The table holds up to 20 rows. Its default is one row with frequency "10" and three
            // values of 0.001, and the rows read from the mask file are then added by
            // _InitFreqList.
            maskDataParam.SetMaxElmNum(20);
            var defaultOfMaskData = new List<List<string>>();
            var defaultOfMaskDataElm = new List<string>();
            defaultOfMaskDataElm.Add("10");
            defaultOfMaskDataElm.Add("0.001");
            defaultOfMaskDataElm.Add("0.001");
            defaultOfMaskDataElm.Add("0.001");
            defaultOfMaskData.Add(defaultOfMaskDataElm);
            maskDataParam.SetDefaultList(defaultOfMaskData);
            _InitFreqList(maskDataParam);
            Add(maskDataParam);

            // Add parameter for tester limit
            Param_CalcTesterLimitList testerLimitParam = new Param_CalcTesterLimitList(PN.Lst_TesterLimitTable);
            // Six rows pair a frequency with a limit. Frequency 1000000 appears twice, with 15 and
            // 10, and at most 10 rows are allowed.
            testerLimitParam.AddItem("10"         , "2000.000");
            testerLimitParam.AddItem("7500"       , "2000.000");
            testerLimitParam.AddItem("1000000"    , "15.000");
            testerLimitParam.AddItem("1000000"    , "10.000");
            testerLimitParam.AddItem("10000000"   , "1.000");
            testerLimitParam.AddItem("250000000"  , "1.000");
            testerLimitParam.SetMaxElmNum(10);
            var defaultOfTesterLimit = new List<List<string>>();
            // The defaults are copied from the rows just added, so the SetDefault call in
            // SyncWithUnit restores exactly these six rows.
            for (int i = 0; i < testerLimitParam.GetItemsSize(); i++)
            {
                var defaultValue = testerLimitParam.GetListItem(i);
                defaultOfTesterLimit.Add(defaultValue);
            }
            testerLimitParam.SetDefaultList(defaultOfTesterLimit);
            Add(testerLimitParam);

            // Two string elements per row, frequency and UI. Decoding is switched off for this
            // list, as for the total BER list below.
            ParamList newParamRef = new ParamList(PN.Lst_ActiveMeasurementLine);
            newParamRef.SetIgnoreDecode(true);
            newParamRef.AddElementString(PN.Freq, true, String.Empty, 18);
            newParamRef.AddElementString(PN.MeasUI, true, String.Empty, 9);
            Add(newParamRef);

            Param_CalcTotalBERList totalBerParam = new Param_CalcTotalBERList(PN.Lst_TotalBERList);
            totalBerParam.SetIgnoreDecode(true);
            Add(totalBerParam);

            paramEnum = new ParamEnum(PN.UsbGateOutSel, 0);
            paramEnum.AddItem("USB Test Adapter", "SELS");
            paramEnum.SetScpiSetCommandFormat(ScpiCmdType.S_ONLY, ModType.PPG, ":OUTPut:SYNC:GATing:SOURce");
            // The gating output source is sent only while the current SCPI mode is "USB"; in any
            // other mode the set is skipped.
            paramEnum.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                if (Models.GetCurrentScpiMode() != "USB") {
                    return false;
                }
                return true;
            });
            Add(paramEnum);

            // Each transaction is registered under a name and runs only when something calls
            // ExecuteTransaction with that name, as this file does for ConfigJtl at 1406 and 1473.
            TransactionLogic paramExecution = new TransactionLogic(this, "CheckAutoSearchSlotEnable");
            paramExecution.Logic = () =>
            {
                _CheckAutoSearchSlotEnable();
            };
            AddTransaction(paramExecution);

            // Running this transaction permanently replaces the InputClockSelection set condition
            // built at 615 with a check for option 22 only.
            paramExecution = new TransactionLogic(this, "ChangeCDRParameterConditionForOpt22");
            paramExecution.Logic = () =>
            {
                _ChangeCDRParameterConditionForOpt22();
            };
            AddTransaction(paramExecution);

            paramExecution = new TransactionLogic(this, "QuerySystemConditionParameter");
            paramExecution.Logic = () =>
            {
                _QuerySystemConditionParameter();
            };
            AddTransaction(paramExecution);

            paramExecution = new TransactionLogic(this, "QueryFixedJitterParameter");
            paramExecution.Logic = () =>
            {
                _QueryFixedJitterParameter();
            };
            AddTransaction(paramExecution);

            // Re-derives the JTL table limits from the table's ratio settings. The same lookup is
            // done on each run, so it acts on whichever JtlTable list is registered at that time.
            paramExecution = new TransactionLogic(this, "UpdateJtlTableLimitFromRatioParameter");
            paramExecution.Logic = () =>
            {
                var paramJLT = ((Param_JtlTable)GetParamList(PN.JtlTable));
                paramJLT.UpdateJtlTableLimitFromRatioParameter();
            };
            AddTransaction(paramExecution);
        }

        /// <summary>
        /// After the base sync, re-evaluates CDR clock selectability, reads the bitrate, and
        /// re-applies the detection unit, measurement type and sort option so that their callbacks
        /// run. It then resets the tables and rebuilds the total BER list, and runs ConfigJtl's
        /// UpdateSJRange last.
        /// </summary>
        public override void SyncWithUnit()
        {
            base.SyncWithUnit();

            // Check CDR input clock selection
            ParamEnum paramsrc = GetParamEnum(PN.InputClockSelection);
            // The set condition decides both whether the selector is editable and what happens
            // next.
            var isSelectableExternalCDRClock = paramsrc.CheckScpiSetCommandCondition();
            paramsrc.SetEnable(isSelectableExternalCDRClock);
            // When the selector cannot be set and the clock source is "OFF", External ("1") is
            // forced and sent; for example, this happens with the option 22 condition on a module
            // lacking option 22. In any other case the unit's current selection is queried
            // instead.
            if (!isSelectableExternalCDRClock)
            {
                if (Models.GetParamString(ModelName.Measure, PN.Ed_SelectClockSource).ToString() == "OFF")
                {
                    paramsrc.SetText("1");
                    Send(paramsrc.GetScpiCommand(), paramsrc.GetModuleType());
                }
                else
                {
                    SendScpiQueryCommand(PN.InputClockSelection, 30000);
                }
            }
            // PpgOpeBitrate
            SendScpiQueryCommand(PN.PpgOpeBitrate, 30000);
            // The value is blanked without dependency handling and then restored with SetText. The
            // restore therefore goes through dependency handling, so the Estimate-related enables
            // and the timers re-evaluate against the current unit.
            var lsctl = Models.GetParamEnum(ModelName.SetSqa, PN.JtlDetectionUnit);
            var tempVal =  lsctl.ToString();
            lsctl.SetTextWithoutDependency("");
            lsctl.SetText(tempVal);

            // PAMSet.PAMEnable
            var pamTestCond = Models.GetParamEnum(ModelName.SetSqa, PN.JtlMeasTypeSelect);
            // With PAM enabled, the PAM4 item is shown and the current type is re-applied. Without
            // it, the item is hidden, the value is blanked and reset to its default, and the
            // selector is disabled.
            if (((Model_PAMSet)Models.GetModel(ModelName.PAMSet)).PAMEnable)
            {
                pamTestCond.SetItemVisible(1, true);
                pamTestCond.SetEnable(true);
                var tempVal1 = pamTestCond.ToString();
                pamTestCond.SetTextWithoutDependency("");
                pamTestCond.SetText(tempVal1);
            }
            else
            {
                pamTestCond.SetItemVisible(1, false);
                pamTestCond.SetTextWithoutDependency("");
                pamTestCond.SetDefault();
                pamTestCond.SetEnable(false);
            }

            var paramRef2 = (Param_CalcMaskDataList)Models.GetParamList(ModelName.SetSqa, PN.Lst_MaskDataTable);
            // The mask table is reset only when empty, which keeps a loaded mask. The tester limit
            // table below is reset on every sync.
            if (paramRef2.GetItemsSize() == 0)
            {
                paramRef2.SetDefault();
            }
            var testerTableRef = (Param_CalcTesterLimitList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TesterLimitTable);
            testerTableRef.SetDefault();

            // Re-applying the sort option fires the JtlTable callback, which re-sorts and redraws
            // the table.
            var jtlTableSortOption = Models.GetParamEnum(ModelName.SetSqa, PN.JtlTableSort);
            var tempVal2 = jtlTableSortOption.ToString();
            jtlTableSortOption.SetTextWithoutDependency("");
            jtlTableSortOption.SetText(tempVal2);

            // The total BER list is rebuilt from the stored detail data, so later highlight
            // re-estimates use data consistent with the detail table.
            Param_JtlDetailData detailData = (Param_JtlDetailData)Models.GetParamList(ModelName.SetSqa, PN.JtlDetailData);
            Param_CalcTotalBERList totalBerParam = (Param_CalcTotalBERList)Models.GetParamList(ModelName.SetSqa, PN.Lst_TotalBERList);
            // create total error ratics datas from JtlErrorDetailDatas
            totalBerParam.ReloadDetailData(detailData);

            Models.GetModel(ModelName.ConfigJtl).ExecuteTransaction("UpdateSJRange");
        }

        /// <summary>
        /// After an adjusted sync, only the system condition parameters are re-read, followed by
        /// ConfigJtl's SJ range update.
        /// </summary>
        public override void SyncWithAdjustedUnit()
        {
            _QuerySystemConditionParameter();
        }

        /// <summary>
        /// Without the licence, it returns before touching anything. Auto search is cleared and
        /// disabled when the ED_I1 connect key is not a data interface module, or when the slot
        /// query response does not contain that key's DataIF text.
        /// </summary>
        private void _CheckAutoSearchSlotEnable()
        {
            if (!Models.IsLicensed("L_JTL")) { return; }

            Action clearFunc = () =>
            {
                var jtlAutoSearch = GetParamEnum(PN.JtlAutoSearchOnOff);
                jtlAutoSearch.SetText("0");
                jtlAutoSearch.SetEnable(false);
            };

            // The connect key is cast with as, so any other key type gives null and takes the
            // clear path without sending commands.
            var myKey = Models.ModuleManager.GetConnectKey(ModType.ED_I1);
            var myCastedKey = myKey as Framework.ModuleElements.ConnectKeyDataIFModule;
            if (myCastedKey == null)
            {
                clearFunc();
                return;
            }
            // The auto-search function is selected before the slot query, and it is set back to
            // OFF at 1446 on every path after this point.
            Send(":SYSTem:CFUNction ASE32", ModType.ED_I1);
            // With slot 2 and unit 1, the query becomes ":SENSe:MEASure:ASEarch:SLOT? SLOT2,1".
            string query = String.Format(":SENSe:MEASure:ASEarch:SLOT? SLOT{0},{1}", myCastedKey.SlotNo, myCastedKey.UnitNo);
            string response = "";
            try
            {
                // A ParameterErrorException leaves response empty, which normally fails the DataIF
                // search below and clears auto search. Other exceptions propagate and skip the
                // closing OFF command.
                response = Query(query, ModType.ED_I1, 500);
            }
            catch (Framework.Remotes.ParameterErrorException) { }

            if (response.IndexOf(myCastedKey.DataIF.ToString()) < 0)
            {
                clearFunc();
            }

            Send(":SYSTem:CFUNction OFF", ModType.ED_I1);
        }

        /// <summary>
        /// Unlike the constructor version, the replacement condition ignores option 23: only option
        /// 22, together with the clock source "OFF", allows the selector to be set.
        /// </summary>
        private void _ChangeCDRParameterConditionForOpt22()
        {
            ParamEnum inputClock = GetParamEnum(PN.InputClockSelection);

            inputClock.SetScpiSetCommandCondition((pb, moduleElement) =>
            {
                return (moduleElement.IsOption(22)) && Models.GetParamString(ModelName.Measure, PN.Ed_SelectClockSource).ToString() == "OFF";
            });
        }

        /// <summary>
        /// Dependency handling is switched off during the queries, so incoming values do not
        /// trigger callbacks such as the InputClockRate copy or the PCIe table clear. The previous
        /// setting is restored before UpdateSJRange runs.
        /// </summary>
        private void _QuerySystemConditionParameter()
        {
            var isDependParam = Models.GetDisableDependency();
            Models.SetDisableDependency(true);

            // PPG
            SendScpiQueryCommand(PN.PpgOpeBitrate, 30000);
            // The data pattern generator parameter is queried on the Measure model, not this one,
            // within the same period of disabled dependency handling.
            Models.GetModel(ModelName.Measure).SendScpiQueryCommand(PN.Jitter_DataPatternGenerator, 30000);

            // CDR
            SendScpiQueryCommand(PN.InputClockSelection, 30000);

            Models.SetDisableDependency(isDependParam);

            // Update
            Models.GetModel(ModelName.ConfigJtl).ExecuteTransaction("UpdateSJRange");
        }

        /// <summary>
        /// The pattern type is queried before the two length parameters whose query conditions read
        /// it, and RjFilter before the three RJ amplitudes whose conditions read it. Each query
        /// passes 30000 as the timeout argument.
        /// </summary>
        private void _QueryFixedJitterParameter()
        {
            SendScpiQueryCommand(PN.Ppg_SelectTestPattern, 30000);
            SendScpiQueryCommand(PN.Ppg_PRBSLength, 30000);
            SendScpiQueryCommand(PN.Ppg_ZeroSubLength, 30000);

            SendScpiQueryCommand(PN.SjStateOnOff2, 30000);
            SendScpiQueryCommand(PN.SjFrequency2, 30000);
            SendScpiQueryCommand(PN.SjAmplitude2, 30000);
            SendScpiQueryCommand(PN.SscStateOnOff, 30000);
            SendScpiQueryCommand(PN.SscType, 30000);
            SendScpiQueryCommand(PN.SscFrequency, 30000);
            SendScpiQueryCommand(PN.SscDeviation, 30000);
            SendScpiQueryCommand(PN.RjStateOnOff, 30000);
            SendScpiQueryCommand(PN.RjFilter, 30000);
            SendScpiQueryCommand(PN.RjAmplitude, 30000);
            SendScpiQueryCommand(PN.RjAmplitudeLF, 30000);
            SendScpiQueryCommand(PN.RjAmplitudeHF, 30000);
            SendScpiQueryCommand(PN.RjLpfFilter, 30000);
            SendScpiQueryCommand(PN.RjHpfFilter, 30000);
            SendScpiQueryCommand(PN.BujStateOnOff, 30000);
            SendScpiQueryCommand(PN.BujPrbs, 30000);
            SendScpiQueryCommand(PN.BujAmplitude, 30000);
            SendScpiQueryCommand(PN.BujBitrate, 30000);
            SendScpiQueryCommand(PN.BujLpf, 30000);

            SendScpiQueryCommand(PN.ExtJitter, 30000);
        }

        /// <summary>
        /// Reads the default mask file into the given list, adding each row and also storing the
        /// rows as that list's defaults. It is used for both the JTL table and the mask data table.
        /// </summary>
        private void _InitFreqList(Param_FreqList freqList)
        {
            var filename = Models.ExePath(null) + m_DEFAULT_MASKFILE;

            ModelFileUtil.MaskFileVersion version;
            List<List<string>> frequency_table;
            ModelFileUtil.ReadIniFile(filename, out version, out frequency_table);
            // When the file yields no rows and the program is not under remote control, it logs,
            // shows a message box and returns, leaving the list without rows from the file.
            if (frequency_table == null || frequency_table.Count == 0)
            {
                if (!ScpiPackBase.IsRemote())
                {
                    Models.Log.WriteLine(PN.JtlTable, "No specified default file: " + filename);
                    System.Windows.Forms.MessageBox.Show("No specified default file: " + filename, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }

            for (int i = 0; i < frequency_table.Count; ++i)
            {
                // Thousands separators are stripped from the first column before adding; for
                // example, "1,000,000" becomes "1000000". The table rows are modified in place.
                frequency_table[i][0] = frequency_table[i][0].Replace(",", "");

                freqList.AddListItem(frequency_table[i]);
            }
            // The same cleaned rows become the default list, so a later SetDefault restores the
            // file's content.
            freqList.SetDefaultList(frequency_table);
        }

        /// <summary>
        /// Updates the title from the file, reloads the JTL and mask tables from it, and then
        /// notifies dependents of the ConfigJtl SJ range list with PN.UpdateSJRange.
        /// </summary>
        public void OpenJtlTableData(string filename)
        {
            var jtlTitle = Models.GetParamString(ModelName.SetSqa, PN.MaskTitle);
            jtlTitle.SetText(ModelFileUtil.GetTitle(filename));

            var jtlTable = (Param_JtlTable)Models.GetParamList(ModelName.SetSqa, PN.JtlTable);
            var maskTable = (Param_CalcMaskDataList)Models.GetParamList(ModelName.SetSqa, PN.Lst_MaskDataTable);
            loadMaskTable(jtlTable, maskTable, filename);

            var paramConfigJtl = (Param_FreqList)Models.GetParamList(ModelName.ConfigJtl, PN.JtlSJRangeList);
            paramConfigJtl.CallDependentTextChange(PN.UpdateSJRange);
        }

        /// <summary>
        /// Both lists are emptied before reloading, so rows from an earlier file never remain. The
        /// frequency rows come either from the file rows directly or, for the NONE file version,
        /// from a table built from the loaded mask list.
        /// </summary>
        private void loadMaskTable(Param_FreqList freqList, Param_CalcMaskDataList maskList, string fileName)
        {
            ModelFileUtil.MaskFileVersion version;
            List<List<string>> mask_data_table;
            ModelFileUtil.ReadIniFile(fileName, out version, out mask_data_table);
            maskList.RemoveAllItems();

            for (int i = 0; i < mask_data_table.Count; ++i)
            {
                // remove the comma for number to convert double
                mask_data_table[i][0] = mask_data_table[i][0].Replace(",", "");

                // Each row is rounded by the mask list before it is added; the frequency rows are
                // rounded the same way by the frequency list at 1573.
                var maskItem = maskList.RoundListItems(mask_data_table[i]);
                maskList.AddListItem(maskItem);
            }
            freqList.RemoveAllItems();
            List<List<string>> frequency_table;
            // For the NONE version, the frequency table is built from the already rounded mask
            // list, so the mask table must be filled first.
            if (version == ModelFileUtil.MaskFileVersion.NONE)
            {
                frequency_table = ModelFileUtil.Make_FrequencyTable_From_MX181500A_file(maskList);
            }
            else
            {
                frequency_table = mask_data_table;
            }

            for (int i = 0; i < frequency_table.Count; ++i)
            {
                var freqItem = freqList.RoundListItems(frequency_table[i]);
                freqList.AddListItem(freqItem);
            }
        }
    }
}
