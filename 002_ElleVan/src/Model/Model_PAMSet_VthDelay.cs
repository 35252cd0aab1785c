/*
 * Holds the parameters for reading and writing the unit's data threshold, xdata threshold and
 * clock delay over SCPI. It also keeps a saved copy of all three values for each of an upper,
 * middle and lower eye. The "Current" parameters are query-only and the "Set" parameters are
 * set-only, and each pair uses the same SCPI header. GetPAMVthDelay queries the Current trio and
 * copies it into one eye's trio, and SetPAMVthDelay writes one eye's trio back out through the Set
 * trio. Dependency handlers enable the eye parameters only when GetPAMManualEnable holds, and in
 * the two differential conditions they keep each eye's data and xdata thresholds within 0.003 of
 * each other. SyncWithUnit re-queries the interface state and reseeds every eye from the unit when
 * that state no longer matches the held one.
 */
using System;

using Framework;

using Framework.Param;

namespace ElleVan.Model
{
    /// <summary>
    /// The static helpers read state through Models by the model name "PAMSet_VthDelay", not
    /// through this instance. The conditions and handlers therefore see this model's values only
    /// when it is registered under that name; the key passed to the constructor is not checked
    /// against it.
    /// </summary>
    internal class Model_PAMSet_VthDelay : ModelBase
    {
        /// <summary>
        /// Chooses which eye's trio of saved parameters GetPAMVthDelay and SetPAMVthDelay use. A
        /// value outside these three makes the key lookup throw NotSupportedException.
        /// </summary>
        public enum ED_PAMType
        {
            UPPER = 0,
            MIDDLE,
            LOWER,
        }

        /// <summary>
        /// Chooses between the Current trio (query-only) and the Set trio (set-only) in the private
        /// GetPAMVthDelayParamKey overload.
        /// </summary>
        private enum PARAM_SCPIType
        {
            GET_QUERY = 0,
            SET_COMMAND,
        }

        public bool IsConditionMatch { get { return m_IsConditionMatch; } }
        /// <summary>
        /// Starts true and is recomputed by SyncWithUnit. It becomes false only after a sync in
        /// which the condition or data selection read back from the unit differed from the held
        /// texts.
        /// </summary>
        private bool m_IsConditionMatch = true;

        public Model_PAMSet_VthDelay(string key) : base(true, SyncType.On, key)
        {
            //--------------------------------------------------
            // PAMCurrentAmplifiersCond param
            //--------------------------------------------------
            var pamCurrentAmplifiersCond = new ParamEnum("PAMCurrentAmplifiersCond", 0);
            // Query-only and disabled, so its value comes from the unit, not the user. The
            // conditions and helpers compare its string form with "1", "2" and "3", which line up
            // with the positions of the Single-Ended, Differential 50Ohm and Differential 100Ohm
            // items in the order they are added.
            pamCurrentAmplifiersCond.SetEnable(false);
            pamCurrentAmplifiersCond.AddItem("None", "NONE");
            // Item 0, None, stays in the list but is hidden from selection.
            pamCurrentAmplifiersCond.SetItemVisible(0, false);
            pamCurrentAmplifiersCond.AddItem("Single-Ended", "SING");
            pamCurrentAmplifiersCond.AddItem("Differential 50Ohm", "DIF50");
            pamCurrentAmplifiersCond.AddItem("Differential 100Ohm", "DIF100");
            pamCurrentAmplifiersCond.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INPut:DATA:INTerface");

            this.Add(pamCurrentAmplifiersCond);

            //--------------------------------------------------
            // CurrentAmplifiersData param
            //--------------------------------------------------
            var pamCurrentAmplifiersData = new ParamEnum("PAMCurrentAmplifiersData", 0);
            pamCurrentAmplifiersData.SetEnable(false);
            pamCurrentAmplifiersData.AddItem("Data", "DATA");
            pamCurrentAmplifiersData.AddItem("XData", "XDAT");
            pamCurrentAmplifiersData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INPut:DATA:SINGle");
            // Queried only when the condition reads "1". SyncWithUnit resets this parameter to its
            // default before querying, so in any other condition it reads back as that default.
            pamCurrentAmplifiersData.SetScpiQueryCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                return Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").ToString() == "1";
            });

            this.Add(pamCurrentAmplifiersData);

            //--------------------------------------------------
            // SetAmplifiersDifferential param
            //--------------------------------------------------
            var pamSetAmplifiersDifferential = new ParamEnum("PAMSetAmplifiersDifferential", 0);
            pamSetAmplifiersDifferential.SetEnable(false);
            pamSetAmplifiersDifferential.AddItem("Independent", "IND");
            pamSetAmplifiersDifferential.AddItem("Tracking", "TRAC");
            pamSetAmplifiersDifferential.AddItem("Alternate", "ALT");
            pamSetAmplifiersDifferential.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.ED, ":INPut:DATA:DIFFerential");
            // The set-command condition passes only for condition text "2" or "3". SetPAMVthDelay
            // writes this parameter before each threshold, and those writes only get past the
            // condition in the two differential conditions.
            pamSetAmplifiersDifferential.SetScpiSetCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                string t = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").ToString();
                return t == "2" || t == "3";
            });

            this.Add(pamSetAmplifiersDifferential);

            //--------------------------------------------------
            // CurrentThresholdData param
            //--------------------------------------------------
            var pamCurrentThresholdData = new ParamDouble("PAMCurrentThresholdData", 0.0, 3.3, -3.5, 3, 0.001);
            // The Current and Set threshold parameters share the :INPut:DATA:THReshold header. The
            // query argument DATA here, and XDATa on the xdata pair, picks which input is read.
            pamCurrentThresholdData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INPut:DATA:THReshold");
            pamCurrentThresholdData.SetScpiQueryCommandArg("DATA");
            // Queried only when GetCurrentThresholdDataEnable holds. That check is false only for
            // condition "1" together with data selection "1".
            pamCurrentThresholdData.SetScpiQueryCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                return GetCurrentThresholdDataEnable();
            });

            this.Add(pamCurrentThresholdData);

            //--------------------------------------------------
            // PAMSetThresholdData param
            //--------------------------------------------------
            var pamSetThresholdData = new ParamDouble("PAMSetThresholdData", 0.0, 3.3, -3.5, 3, 0.001);
            pamSetThresholdData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.ED, ":INPut:DATA:THReshold");
            // Builds the argument as selector, then value; for example, 0.25 gives "DATA,0.25".
            pamSetThresholdData.SetScpiSetCommandArgFormat((double x) =>
            {
                return "DATA," + x.ToString();
            });
            pamSetThresholdData.SetScpiSetCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                return GetCurrentThresholdDataEnable();
            });

            this.Add(pamSetThresholdData);

            //--------------------------------------------------
            // PAMUpperEyeThresholdData param
            //--------------------------------------------------
            var pamUpperEyeThresholdData = new Model.Param.ParamPreserveDefaultNum("PAMUpperEyeThresholdData", 0.0, 3.3, -3.5, 3, 0.001);
            // Runs when another parameter changes: m and k name the changed model and parameter,
            // and t is taken as that parameter's new text. It returns true when it altered this
            // parameter's enable state or its limits.
            pamUpperEyeThresholdData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                // Any of these four changes can flip the enable state, which needs both the manual
                // check and the data-input check to pass.
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                // A condition change recomputes the limits around the xdata sibling's current
                // text, while a change to the sibling itself uses its new text t. Together with
                // the sibling's mirror handler, this keeps one eye's two thresholds within 0.003
                // of each other in the differential conditions.
                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    // The |= keeps a true from the enable step even when the limits do not move.
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMUpperEyeThresholdXData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMUpperEyeThresholdXData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamUpperEyeThresholdData);

            //--------------------------------------------------
            // PAMMiddleEyeThresholdData param
            //--------------------------------------------------
            var pamMiddleEyeThresholdData = new Model.Param.ParamPreserveDefaultNum("PAMMiddleEyeThresholdData", 0.0, 3.3, -3.5, 3, 0.001);
            // Follows the same rules as the upper-eye data threshold, paired with
            // PAMMiddleEyeThresholdXData.
            pamMiddleEyeThresholdData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMMiddleEyeThresholdXData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMMiddleEyeThresholdXData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamMiddleEyeThresholdData);

            //--------------------------------------------------
            // PAMLowerEyeThresholdData param
            //--------------------------------------------------
            var pamLowerEyeThresholdData = new Model.Param.ParamPreserveDefaultNum("PAMLowerEyeThresholdData", 0.0, 3.3, -3.5, 3, 0.001);
            // Follows the same rules as the upper-eye data threshold, paired with
            // PAMLowerEyeThresholdXData.
            pamLowerEyeThresholdData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMLowerEyeThresholdXData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMLowerEyeThresholdXData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamLowerEyeThresholdData);

            //--------------------------------------------------
            // CurrentThresholdXData param
            //--------------------------------------------------
            var pamCurrentThresholdXData = new ParamDouble("PAMCurrentThresholdXData", 0.0, 3.3, -3.5, 3, 0.001);
            // Uses the same header as the data threshold, with the XDATa query argument selecting
            // the other input.
            pamCurrentThresholdXData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INPut:DATA:THReshold");
            pamCurrentThresholdXData.SetScpiQueryCommandArg("XDATa");
            // Queried only when GetCurrentThresholdXDataEnable holds, which is false only for
            // condition "1" together with data selection "0".
            pamCurrentThresholdXData.SetScpiQueryCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                return GetCurrentThresholdXDataEnable();
            });

            this.Add(pamCurrentThresholdXData);

            //--------------------------------------------------
            // PAMSetThresholdXData param
            //--------------------------------------------------
            var pamSetThresholdXData = new ParamDouble("PAMSetThresholdXData", 0.0, 3.3, -3.5, 3, 0.001);
            pamSetThresholdXData.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.ED, ":INPut:DATA:THReshold");
            // For example, 0.25 gives "XDATa,0.25".
            pamSetThresholdXData.SetScpiSetCommandArgFormat((double x) =>
            {
                return "XDATa," + x.ToString();
            });
            pamSetThresholdXData.SetScpiSetCommandCondition((ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement) =>
            {
                return GetCurrentThresholdXDataEnable();
            });

            this.Add(pamSetThresholdXData);

            //--------------------------------------------------
            // PAMUpperEyeThresholdXData param
            //--------------------------------------------------
            var pamUpperEyeThresholdXData = new Model.Param.ParamPreserveDefaultNum("PAMUpperEyeThresholdXData", 0.0, 3.3, -3.5, 3, 0.001);
            // Mirrors the upper data-threshold handler. It is enabled through the xdata check
            // instead, and its limits follow PAMUpperEyeThresholdData, so a change to either
            // threshold re-centres the other's window.
            pamUpperEyeThresholdXData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdXDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMUpperEyeThresholdData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMUpperEyeThresholdData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamUpperEyeThresholdXData);

            //--------------------------------------------------
            // PAMMiddleEyeThresholdXData param
            //--------------------------------------------------
            var pamMiddleEyeThresholdXData = new Model.Param.ParamPreserveDefaultNum("PAMMiddleEyeThresholdXData", 0.0, 3.3, -3.5, 3, 0.001);
            // Mirrors the middle data-threshold handler, with its limits tied to
            // PAMMiddleEyeThresholdData.
            pamMiddleEyeThresholdXData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdXDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMMiddleEyeThresholdData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMMiddleEyeThresholdData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamMiddleEyeThresholdXData);

            //--------------------------------------------------
            // PAMLowerEyeThresholdXData param
            //--------------------------------------------------
            var pamLowerEyeThresholdXData = new Model.Param.ParamPreserveDefaultNum("PAMLowerEyeThresholdXData", 0.0, 3.3, -3.5, 3, 0.001);
            // Mirrors the lower data-threshold handler, with its limits tied to
            // PAMLowerEyeThresholdData.
            pamLowerEyeThresholdXData.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                bool isChanged = false;
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff" ||
                    m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond" || m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersData")
                {
                    bool en = GetPAMManualEnable() && GetCurrentThresholdXDataEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        isChanged = true;
                    }
                }

                if (m == "PAMSet_VthDelay" && k == "PAMCurrentAmplifiersCond")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, GetParam("PAMLowerEyeThresholdData").ToString());
                }
                else if (m == "PAMSet_VthDelay" && k == "PAMLowerEyeThresholdData")
                {
                    isChanged |= SetThresholdDifferentialLimit((ParamNum)pb, t);
                }

                return isChanged;
            });

            this.Add(pamLowerEyeThresholdXData);

            //--------------------------------------------------
            // CurrentClockDelaymUI param
            //--------------------------------------------------
            var pamCurrentClockDelaymUI = new ParamDouble("PAMCurrentClockDelaymUI", 0, 1000.0, -1000.0, 0, 2.0);
            // Query-only and read with the UI argument. Unlike the thresholds it has no query
            // condition, so it is queried in every interface condition.
            pamCurrentClockDelaymUI.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":INPut:CLOCk:DELay");
            pamCurrentClockDelaymUI.SetScpiQueryCommandArg("UI");
            
            this.Add(pamCurrentClockDelaymUI);

            //--------------------------------------------------
            // SetClockDelaymUI param
            //--------------------------------------------------
            var pamSetClockDelaymUI = new ParamDouble("PAMSetClockDelaymUI", 0, 1000.0, -1000.0, 0, 2.0);
            pamSetClockDelaymUI.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.ED, ":INPut:CLOCk:DELay");
            // Here the value comes first; for example, -12 gives "-12,UI".
            pamSetClockDelaymUI.SetScpiSetCommandArgFormat((double x) =>
            {
                return x.ToString() + ",UI";
            });

            this.Add(pamSetClockDelaymUI);

            //--------------------------------------------------
            // SetClockDelayRelative param
            //--------------------------------------------------
            var pamSetClockDelayRelative = new ParamEnum("PAMSetClockDelayRelative", 0);
            pamSetClockDelayRelative.AddItem("OFF", "0");
            pamSetClockDelayRelative.AddItem("ON", "1");
            // Set-only. SetPAMVthDelay writes it before every delay value.
            pamSetClockDelayRelative.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.ED, ":INPut:CLOCk:RELative");

            this.Add(pamSetClockDelayRelative);

            //--------------------------------------------------
            // UpperEyeClockDelaymUI param
            //--------------------------------------------------
            var pamUpperEyeClockDelaymUI = new ParamDouble("PAMUpperEyeClockDelaymUI", 0, 1000.0, -1000.0, 0, 2.0);
            // The eye clock delays follow only the manual check; they have no limit rules and do
            // not react to the interface condition.
            pamUpperEyeClockDelaymUI.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff")
                {
                    bool en = GetPAMManualEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        return true;
                    }
                }

                return false;
            });

            this.Add(pamUpperEyeClockDelaymUI);

            //--------------------------------------------------
            // MiddleEyeClockDelaymUI param
            //--------------------------------------------------
            var pamMiddleEyeClockDelaymUI = new ParamDouble("PAMMiddleEyeClockDelaymUI", 0, 1000.0, -1000.0, 0, 2.0);
            // Follows the same enable rule as the upper-eye delay.
            pamMiddleEyeClockDelaymUI.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff")
                {
                    bool en = GetPAMManualEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        return true;
                    }
                }

                return false;
            });

            this.Add(pamMiddleEyeClockDelaymUI);

            //--------------------------------------------------
            // LowerEyeClockDelaymUI param
            //--------------------------------------------------
            var pamLowerEyeClockDelaymUI = new ParamDouble("PAMLowerEyeClockDelaymUI", 0, 1000.0, -1000.0, 0, 2.0);
            // Follows the same enable rule as the upper-eye delay.
            pamLowerEyeClockDelaymUI.SetDependentParamChanged((ParamBase pb, string m, string k, string t) =>
            {
                if (m == "SetSQA" && k == "JtlMeasTypeSelect" || m == "SetSQA" && k == "JtlAutoSearchOnOff")
                {
                    bool en = GetPAMManualEnable();

                    if (pb.GetEnable() != en)
                    {
                        pb.SetEnable(en);
                        return true;
                    }
                }

                return false;
            });

            this.Add(pamLowerEyeClockDelaymUI);
        }

#region dependent static function

        /// <summary>
        /// True only when JtlMeasTypeSelect reads "1" and JtlAutoSearchOnOff reads "0". Any other
        /// text for either parameter gives false.
        /// </summary>
        private static bool GetPAMManualEnable()
        {
            if(Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect").ToString() != "1")
            {
                return false;
            }

            if ( Models.GetParamEnum("SetSQA", "JtlAutoSearchOnOff").ToString() != "0")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// False only for condition "1" together with data selection "1". In conditions "0", "2"
        /// and "3", both the data and xdata thresholds stay enabled, and in the differential
        /// conditions SetThresholdDifferentialLimit ties them together.
        /// </summary>
        private static bool GetCurrentThresholdDataEnable()
        {
            if (Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").ToString() == "1" && 
                Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersData").ToString() == "1")
            {
                return false; // To use XData
            }

            return true;
        }

        /// <summary>
        /// Within condition "1" this is the complement of the data check: selection "0" leaves only
        /// data live, and selection "1" leaves only xdata live. Outside condition "1", both checks
        /// return true.
        /// </summary>
        private static bool GetCurrentThresholdXDataEnable()
        {
            if (Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").ToString() == "1" && 
                Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersData").ToString() == "0")
            {
                return false; // To use Data
            }

            return true;
        }

        /// <summary>
        /// Recomputes param's limits from vth, the paired threshold's text, and returns true only
        /// when the max or the min actually changed. A null param, a null vth, or text that
        /// decimal.TryParse rejects returns false and leaves the limits as they are.
        /// </summary>
        private static bool SetThresholdDifferentialLimit(ParamNum param, string vth)
        {
            decimal max = 0;
            decimal min = 0;
            decimal iVth;

            if (param == null || vth == null || !decimal.TryParse(vth, out iVth))
            {
                return false;
            }

            string pamCondition = Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").ToString();
            // For condition "2" or "3", the window is vth ± 0.003, clamped to the full range. For
            // example, vth 3.299 gives max 3.302, clamped to 3.3, and min 3.296, while vth 0.5
            // gives 0.497 to 0.503. Every other condition restores the full 3.3 to -3.5 range that
            // the constructors pass.
            if (pamCondition == "2" || pamCondition == "3")
            {
                // Decimal arithmetic keeps the ±0.003 offset exact, and the results become double
                // only for the comparison and the store.
                max = iVth + 0.003m;
                min = iVth - 0.003m;

                if (max > 3.3m)
                {
                    max = 3.3m;
                }

                if (min < -3.5m)
                {
                    min = -3.5m;
                }
            }
            else
            {
                max = 3.3m;
                min = -3.5m;
            }

            bool isChanged = false;
            double dMax = (double)max;
            double dMin = (double)min;
            // Comparing before setting keeps the return value false when neither limit moved, so
            // the handlers do not report a change that did not happen.
            if (param.GetMax() != dMax)
            {
                param.SetMax(dMax);
                isChanged = true;
            }

            if (param.GetMin() != dMin)
            {
                param.SetMin(dMin);
                isChanged = true;
            }

            return isChanged;
        }

#endregion dependent static function

#region public override function

        /// <summary>
        /// Resets m_IsConditionMatch to true first, so a sync that is skipped because PAMSet's
        /// PAMEnable is false reports a match.
        /// </summary>
        public override void SyncWithUnit()
        {
            m_IsConditionMatch = true;

            if( ! ((Model_PAMSet)Models.GetModel("PAMSet")).PAMEnable)
            {
                return;
            }

            // The held condition and data texts are saved before they are reset and re-queried, so
            // they can be compared with what the unit reports.
            string autoIndexCondition = GetParam("PAMCurrentAmplifiersCond").ToString();
            string autoIndexData = GetParam("PAMCurrentAmplifiersData").ToString();

            // Resetting to the default before each query means a query skipped by its condition
            // leaves the default, not a stale value. The condition is queried before the data
            // selection because the data query's condition reads it.
            GetParam("PAMCurrentAmplifiersCond").SetDefault();
            GetParam("PAMCurrentAmplifiersData").SetDefault();
            this.SendScpiQueryCommand("PAMCurrentAmplifiersCond", 30000);
            this.SendScpiQueryCommand("PAMCurrentAmplifiersData", 30000);

            // A match needs both texts unchanged; on a match, the eye parameters keep their held
            // values.
            m_IsConditionMatch = autoIndexCondition == GetParam("PAMCurrentAmplifiersCond").ToString() && autoIndexData == GetParam("PAMCurrentAmplifiersData").ToString();

            if (!m_IsConditionMatch)
            {
                // The unit's current thresholds and delay are re-read in the same
                // default-then-query way. Either threshold may stay at its default when its query
                // condition fails.
                GetParam("PAMCurrentThresholdData").SetDefault();
                this.SendScpiQueryCommand("PAMCurrentThresholdData", 30000);

                GetParam("PAMCurrentThresholdXData").SetDefault();
                this.SendScpiQueryCommand("PAMCurrentThresholdXData", 30000);

                GetParam("PAMCurrentClockDelaymUI").SetDefault();
                this.SendScpiQueryCommand("PAMCurrentClockDelaymUI", 30000);

                // The queried condition text is saved, and the condition is put to its default
                // while the eye values are written. It is then restored with SetText, so the last
                // condition change the eye thresholds' handlers see is the restore, which
                // re-centres each threshold's limits on its freshly copied sibling.
                var cond = GetParamEnum("PAMCurrentAmplifiersCond");
                string pamCondition = cond.ToString();
                cond.SetDefault();

                var vthData = GetParamNum("PAMCurrentThresholdData");
                var upperEyeVthData = GetParamNum("PAMUpperEyeThresholdData");
                var middleEyeVthData = GetParamNum("PAMMiddleEyeThresholdData");
                var LowerEyeVthData = GetParamNum("PAMLowerEyeThresholdData");
                // Every eye receives the same unit reading, so afterwards all three eyes hold
                // identical data, xdata and delay values.
                upperEyeVthData.SetValue(vthData.GetValue());
                middleEyeVthData.SetValue(vthData.GetValue());
                LowerEyeVthData.SetValue(vthData.GetValue());

                var vthXData = GetParamNum("PAMCurrentThresholdXData");
                var upperEyeVthXData = GetParamNum("PAMUpperEyeThresholdXData");
                var middleEyeVthXData = GetParamNum("PAMMiddleEyeThresholdXData");
                var LowerEyeVthXData = GetParamNum("PAMLowerEyeThresholdXData");
                upperEyeVthXData.SetValue(vthXData.GetValue());
                middleEyeVthXData.SetValue(vthXData.GetValue());
                LowerEyeVthXData.SetValue(vthXData.GetValue());

                var clockDelay = GetParamNum("PAMCurrentClockDelaymUI");
                var upperEyeClockDelay = GetParamNum("PAMUpperEyeClockDelaymUI");
                var middleEyeClockDelay = GetParamNum("PAMMiddleEyeClockDelaymUI");
                var LowerEyeClockDelay = GetParamNum("PAMLowerEyeClockDelaymUI");
                upperEyeClockDelay.SetValue(clockDelay.GetValue());
                middleEyeClockDelay.SetValue(clockDelay.GetValue());
                LowerEyeClockDelay.SetValue(clockDelay.GetValue());

                cond.SetText(pamCondition);
            }
        }

        /// <summary>
        /// Runs a full sync, then has the controller registered as "PAMSet_VthDelay" run its
        /// after-load step with NONE as the update mode.
        /// </summary>
        public override void SyncWithAdjustedUnit()
        {
            SyncWithUnit();

            var cont = Conts.GetCont("PAMSet_VthDelay");
            cont.AfterLoadSettingFile(ContBase.UPDATE_ALLPARAMS_EVENT.NONE);
        }

#endregion public override function

#region public member function

        /// <summary>
        /// Maps the query or set role to its three keys. Each non-throwing branch assigns all three
        /// out parameters, and an undefined enum value throws NotSupportedException.
        /// </summary>
        private void GetPAMVthDelayParamKey(PARAM_SCPIType scpitype, out string datakey, out string xdatakey, out string delaykey)
        {
            switch(scpitype)
            {
                case PARAM_SCPIType.GET_QUERY:
                    datakey = "PAMCurrentThresholdData";
                    xdatakey = "PAMCurrentThresholdXData";
                    delaykey = "PAMCurrentClockDelaymUI";
                    break;

                case PARAM_SCPIType.SET_COMMAND:
                    datakey = "PAMSetThresholdData";
                    xdatakey = "PAMSetThresholdXData";
                    delaykey = "PAMSetClockDelaymUI";
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Maps an eye to its three saved-value keys, throwing NotSupportedException for any value
        /// other than the three defined eyes.
        /// </summary>
        private void GetPAMVthDelayParamKey(ED_PAMType pamtype, out string datakey, out string xdatakey, out string delaykey)
        {
            switch (pamtype)
            {
                case ED_PAMType.UPPER:
                    datakey = "PAMUpperEyeThresholdData";
                    xdatakey = "PAMUpperEyeThresholdXData";
                    delaykey = "PAMUpperEyeClockDelaymUI";
                    break;

                case ED_PAMType.MIDDLE:
                    datakey = "PAMMiddleEyeThresholdData";
                    xdatakey = "PAMMiddleEyeThresholdXData";
                    delaykey = "PAMMiddleEyeClockDelaymUI";
                    break;

                case ED_PAMType.LOWER:
                    datakey = "PAMLowerEyeThresholdData";
                    xdatakey = "PAMLowerEyeThresholdXData";
                    delaykey = "PAMLowerEyeClockDelaymUI";
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads the unit's current data threshold, xdata threshold and clock delay and stores them
        /// in the chosen eye. It returns false on ScpiCommandException and lets any other exception
        /// propagate. Each query follows a SetDefault, so a threshold whose query condition fails
        /// is stored in the eye as its default.
        /// </summary>
        public bool GetPAMVthDelay(ED_PAMType pamtype)
        {
            try
            {
                string dKey, xdKey, dlKey;

                // To Get
                GetPAMVthDelayParamKey(PARAM_SCPIType.GET_QUERY, out dKey, out xdKey, out dlKey);

                GetParamNum(dKey).SetDefault();
                this.SendScpiQueryCommand(dKey, 30000);
                double vthData = GetParamNum(dKey).GetValue();

                GetParamNum(xdKey).SetDefault();
                this.SendScpiQueryCommand(xdKey, 30000);
                double vthXData = GetParamNum(xdKey).GetValue();

                GetParamNum(dlKey).SetDefault();
                this.SendScpiQueryCommand(dlKey, 30000);
                double vthDelay = GetParamNum(dlKey).GetValue();

                // Uses the same save, default and restore of the condition as SyncWithUnit,
                // wrapped around writing the eye values.
                ParamEnum cond = GetParamEnum("PAMCurrentAmplifiersCond");
                string pamCondition = cond.ToString();
                cond.SetDefault();

                // To set
                GetPAMVthDelayParamKey(pamtype, out dKey, out xdKey, out dlKey);

                GetParamNum(dKey).SetValue(vthData);
                GetParamNum(xdKey).SetValue(vthXData);
                GetParamNum(dlKey).SetValue(vthDelay);

                cond.SetText(pamCondition);

                return true;
            }
            catch (Framework.Remotes.ScpiCommandException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one eye's saved values to the unit through the Set parameters and returns false
        /// on ScpiCommandException. All three values are read before any Set parameter changes, so
        /// the eye's values are what gets written.
        /// </summary>
        public bool SetPAMVthDelay(ED_PAMType pamtype)
        {
            try
            {
                string dKey, xdKey, dlKey;

                // To Set
                GetPAMVthDelayParamKey(pamtype, out dKey, out xdKey, out dlKey);

                double vthData = GetParamNum(dKey).GetValue();
                double vthXData = GetParamNum(xdKey).GetValue();
                double vthDelay = GetParamNum(dlKey).GetValue();

                // To SetCommand
                GetPAMVthDelayParamKey(PARAM_SCPIType.SET_COMMAND, out dKey, out xdKey, out dlKey);

                // Each parameter is blanked with SetTextWithoutDependency before its real value is
                // set, so the following SetText or SetValue starts from blank text even when the
                // value is unchanged. The differential mode is set to "1" before the data
                // threshold and to "0" before the xdata threshold.
                GetParamEnum("PAMSetAmplifiersDifferential").SetTextWithoutDependency("");
                GetParamEnum("PAMSetAmplifiersDifferential").SetText("1");
                GetParamNum(dKey).SetTextWithoutDependency("");
                GetParamNum(dKey).SetValue(vthData);

                GetParamEnum("PAMSetAmplifiersDifferential").SetTextWithoutDependency("");
                GetParamEnum("PAMSetAmplifiersDifferential").SetText("0");
                GetParamNum(xdKey).SetTextWithoutDependency("");
                GetParamNum(xdKey).SetValue(vthXData);

                // The delay write follows the same blank-then-set pattern, with the relative
                // setting written first.
                GetParamEnum("PAMSetClockDelayRelative").SetTextWithoutDependency("");
                GetParamEnum("PAMSetClockDelayRelative").SetText("0"); // Relative Off
                GetParamNum(dlKey).SetTextWithoutDependency("");
                GetParamNum(dlKey).SetValue(vthDelay);

                return true;
            }
            catch (Framework.Remotes.ScpiCommandException)
            {
                return false;
            }
        }

#endregion public member function
    }
}
