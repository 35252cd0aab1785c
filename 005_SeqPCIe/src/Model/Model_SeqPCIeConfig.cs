/*
 * Builds the shared SeqPCIe configuration model. Each block creates a typed parameter, gives it an
 * item list or numeric limits, binds it to an SCPI command path on the PPG, ED or jitter module,
 * and registers it with Add. Several parameters get condition delegates that decide, per module
 * element, whether their set or query command applies. Most of these checks ask whether the PPG
 * module known to ModuleManager has a name starting with "MU19502", so the same model can serve
 * other PPG types. One parameter follows changes to SeqPCIe's OperationBitrate through a
 * dependency callback instead of a condition.
 */
using Framework;
using Framework.Param;
using Framework.ModuleElements;

namespace SeqPCIe.Model
{
    /// <summary>
    /// Set-up happens entirely in the constructor; the class adds no methods or fields of its own.
    /// </summary>
    class Model_SeqPCIeConfig : ModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">モデルキー（[Model.ini]のセクション名）</param>
        public Model_SeqPCIeConfig(string key) : base(false, SyncType.On, key)
        {
#region ========== 共通設定 ==========
#region Emphasis機能
            //Emphasis機能
            var emphasisOutputONOFF = new ParamEnum("EmphasisOutputONOFF", 0);
            emphasisOutputONOFF.AddItem("OFF","0");
            emphasisOutputONOFF.AddItem("ON", "1");
            emphasisOutputONOFF.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                       ParamBase.ModType.PPG,
                                                       ":SOUR:EMPH:ENAB");
            // Both tests must pass. The PPG module found through ModuleManager must have a name
            // starting with "MU19502", and the moduleElement passed in must report option 11 or
            // 21. When no PPG module exists, "?." yields null and "== true" turns that into false
            // rather than throwing.
            emphasisOutputONOFF.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
                {
                    if (moduleElement.IsOption(11) || moduleElement.IsOption(21))
                    {
                        return true;
                    }
                }
                return false;
            }
            );
            Add(emphasisOutputONOFF);

#endregion
#region SequenceStart

            //SequenceStart
            var sequenceStart = new ParamEnum("SequenceStart", 0);
            sequenceStart.AddItem("OFF", "0");
            sequenceStart.AddItem("ON", "1");
            sequenceStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                     ParamBase.ModType.PPG,
                                                     ":LTR:LINK:TRY");
            // Unlike the emphasis switch above, this parameter has no condition, so its command
            // format applies whatever PPG is fitted.
            Add(sequenceStart);

#endregion
#region BlockReset

            var blockReset = new ParamEnum("BlockReset", 1);
            blockReset.AddItem("Enable", "0");
            blockReset.AddItem("Disable", "1");
            // [2017.9.14 Added]
            blockReset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                               ParamBase.ModType.PPG,
                                               ":SYST:BLOC:RES");
            Add(blockReset);
#endregion
#region PCIeCurrentLtssmState

            // Q_ONLY makes this a read-back value from the PPG. Its default "#H00" is the same
            // string as INITIAL in Model_SeqPCIeEdit.
            var ReadOnlyCurrentLtssmState = new ParamString("PCIeCurrentLtssmState", "#H00");
            // [2017.9.14 Added]
            ReadOnlyCurrentLtssmState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY,
                                                              ParamBase.ModType.PPG,
                                                              ":LTR:SEQ:LTSS:MON");
            Add(ReadOnlyCurrentLtssmState);
#endregion
#region BER Monitor

            // No SCPI command format is set here, so this value lives only in the model as far as
            // this file shows.
            var berMonitor = new ParamEnum("BerMonitor", 0);
            berMonitor.AddItem("OFF", "0");
            berMonitor.AddItem("ON", "1");
            Add(berMonitor);
#endregion
#region Aux Output Selection Set
            //[2018.3.6 Added Between 10.5G and 25G]
            //AuxOut
            var ParamAuxOutputSelSet = new ParamEnum("AuxOutputSelSet", 1);
            // The stored value "NCL,64" contains a comma, so it goes out as two command arguments
            // in one item.
            ParamAuxOutputSelSet.AddItem("NCL,64", "NCL,64");
            ParamAuxOutputSelSet.AddItem("PATT", "PATT");
            ParamAuxOutputSelSet.AddItem("OFF", "OFF");
            ParamAuxOutputSelSet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                         ParamBase.ModType.PPG,
                                                         ":OUTP:SYNC:SOUR");
            Add(ParamAuxOutputSelSet);
#endregion
#region VeeSwitchEnable
            //[2018.5.9 Added]
            var veeSwitchEnable = new ParamEnum("VeeSwitchEnable", 0);
            veeSwitchEnable.AddItem("AUTO(FPGA)", "0");
            veeSwitchEnable.AddItem("MANUAL(SOFT)", "1");
            veeSwitchEnable.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                   ParamBase.ModType.PPG,
                                                   ":EMPH:PRES:SWIT:ENAB");
            // This uses the same MU19502 name check as the emphasis switch but has no option test,
            // so any option set on that PPG qualifies.
            veeSwitchEnable.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                return (Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true);
            });
            Add(veeSwitchEnable);
#endregion
#region PpgOffsetAc
            //[2018.5.23 Added for PpgOffsetAc]
            var ppgOffsetAc = new ParamEnum("PpgOffsetAc", /*ON*/1);
            ppgOffsetAc.AddItem("OFF", "0");
            ppgOffsetAc.AddItem("ON", "1");
            ppgOffsetAc.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                 ParamBase.ModType.PPG,
                                                 ":OUTP:DATA:AOFF");
            ppgOffsetAc.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                return (Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true);
            });
            Add(ppgOffsetAc);
#endregion
#region InputInterface
            //[2018.5.25 Added for InputInterface]
            var edInputInt = new ParamEnum("EdInputInterface", 1);
            edInputInt.AddItem("SING", "SING");
            edInputInt.AddItem("DIF50", "DIF50");
            edInputInt.AddItem("DIF100", "DIF100");
            edInputInt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.ED,
                 ":INP:DATA:INT");
            Add(edInputInt);

            var edInputDiff = new ParamEnum("EdInputDifferential", /*IND*/0);
            edInputDiff.AddItem("IND", "IND");
            edInputDiff.AddItem("TRAC", "TRAC");
            edInputDiff.AddItem("ALT", "ALT");
            edInputDiff.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.ED,
                ":INP:DATA:DIFF");
            Add(edInputDiff);

            var edInputThresholdDiffData = new ParamNum("EdInputThresholdDiffData", 0, 3, -3, 0, 0.001);
            edInputThresholdDiffData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.ED,
                ":INP:DATA:DIFF:THR");
            Add(edInputThresholdDiffData);

            // This parameter and EdInputThresholdXData share the command ":INP:DATA:THR". They are
            // told apart only by their argument prefix.
            var edInputThresholdData = new ParamNum("EdInputThresholdData", 0, 3.3, -3.5, 0, 0.001);
            edInputThresholdData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.ED,
                ":INP:DATA:THR");
            // The prefix "DATA," is prepended to the numeric value, so -0.5 is sent as
            // "DATA,-0.5". The XData version below sends "XDAT,-0.5" instead.
            edInputThresholdData.SetScpiSetCommandArgFormat(x => ("DATA," + x.ToString()));
            Add(edInputThresholdData);

            var edInputThresholdXData = new ParamNum("EdInputThresholdXData", 0, 3.3, -3.5, 0, 0.001);
            edInputThresholdXData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.ED,
                ":INP:DATA:THR");
            edInputThresholdXData.SetScpiSetCommandArgFormat(x => ("XDAT," + x.ToString()));
            Add(edInputThresholdXData);
#endregion

#region CP pattern manual
            //[2018.5.29] modified from CcittSsc
            var cpPatternManual = new ParamEnum("CpPatternManual", 1);
            // "Auto" maps to "0", and P0 to P10 map to the consecutive values 16 to 26. Pn
            // therefore sends 16+n, so P7 sends "23". Inserting or reordering items breaks this
            // run.
            cpPatternManual.AddItem("Auto", "0");
            cpPatternManual.AddItem("P0",  "16");
            cpPatternManual.AddItem("P1",  "17");
            cpPatternManual.AddItem("P2",  "18");
            cpPatternManual.AddItem("P3",  "19");
            cpPatternManual.AddItem("P4",  "20");
            cpPatternManual.AddItem("P5",  "21");
            cpPatternManual.AddItem("P6",  "22");
            cpPatternManual.AddItem("P7",  "23");
            cpPatternManual.AddItem("P8",  "24");
            cpPatternManual.AddItem("P9",  "25");
            cpPatternManual.AddItem("P10", "26");
            cpPatternManual.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                ParamBase.ModType.PPG,
                 ":LTR:LINK:CPAT:MAN");
            // The set condition and the query condition below are identical. The manual CP value
            // is both written and read back only when the PPG name starts with "MU19502".
            cpPatternManual.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                // PPGとEDが繋がっていた場合
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
                {
                    // CP表示
                    return true;
                }
                return false;
            });
            cpPatternManual.SetScpiQueryCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                // PPGとEDが繋がっている場合
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
                {
                    // CP照会
                    return true;
                }
                return false;
            });
            Add(cpPatternManual);
#endregion

#region JitterAuxSelection
            var JitterAuxSelection = new ParamEnum("JitterAuxSelection", 1);
            JitterAuxSelection.AddItem("EXT(with SSC)", "EXT");
            JitterAuxSelection.AddItem("INT(without SSC)", "INT");
            JitterAuxSelection.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.JITTER,
                ":OUTPut:AUX:SELect");
            // The callback gets m, k and t, which are compared here as model name, parameter name
            // and new text. When SeqPCIe's OperationBitrate becomes "2" or "3" (the same strings
            // as GEN3 and GEN4 in Model_SeqPCIeEdit), this parameter's text is set to "0"; any
            // other bitrate sets "1". It returns true only for that one source parameter and false
            // for every other change.
            JitterAuxSelection.SetDependentParamChanged(delegate (ParamBase pb, string m, string k, string t)
            {
                if ((m == "SeqPCIe") && (k == "OperationBitrate"))
                {
                    if ((t == "2") || (t == "3"))
                    {
                        pb.SetText("0");
                    }
                    else
                    {
                        pb.SetText("1");
                    }
                    return true;
                }
                return false;
            });
            Add(JitterAuxSelection);
#endregion

#region Display Enable機能
            //[2018.5.10 modified]
            //LeqDisplayEnableを時分割した機能
            var displayEnable = new ParamEnum("DisplayEnable", 1);
            displayEnable.AddItem("0", "0");
            displayEnable.AddItem("1", "1");
            displayEnable.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL,
                                                    ParamBase.ModType.ED,
                                                    ":LEQ:DISP:ENAB");
            // This set condition returns false for every call.
            displayEnable.SetScpiSetCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                return false;
            }
            );
            // The query side is still gated on the MU19502 name check, so on such a PPG the ED
            // display setting is read back even though it is never written.
            displayEnable.SetScpiQueryCommandCondition(delegate (ParamBase pb, ModuleElement moduleElement)
            {
                // PPGとEDが繋がっていた場合
                if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.PPG)?.ModuleName.StartsWith("MU19502") == true))
                {
                    // 表示設定を照会
                    return true;
                }
                return false;
            });
            Add(displayEnable);
#endregion


#endregion ========== 共通設定 ==========
        }
    }
}
