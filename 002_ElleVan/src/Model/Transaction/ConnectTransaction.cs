/*
 * Connects or disconnects the remote instrument links for a plug-in and records which module each
 * module type talks to. Execute picks a path from the mode fixed at construction. The connect path
 * checks the required selections first, opens the remote links, registers connect keys and derives
 * the per-data-interface keys from them, runs an overridable hook, and only then flags the model
 * as connected. The disconnect path clears that flag first, closes the remote links, and resets
 * the keys. Any exception thrown along the connect path stops the remaining steps, so the
 * connected flag stays unset.
 */
using System;
using System.Windows.Forms;
using Framework;
using Framework.Transaction;
using Framework.Param;
using Framework.ModuleElements;

namespace ElleVan.Model.Transaction
{
    public class ConnectTransaction : TransactionBase
    {
        #region Private Field
        /// <summary>
        /// Fixed at construction and read only by Execute to choose between the connect and
        /// disconnect paths.
        /// </summary>
        private readonly bool m_isConnectMode;
        #endregion

        #region Public Methods

        /// <summary>
        /// The pattern generator and error detector a plug-in requires, named in the message of a
        /// missing module.
        /// </summary>
        public string RequiredPPGName { get; set; }
        public string RequiredEDName { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">target model</param>
        /// <param name="key">plug-in key name</param>
        /// <param name="isConnect">if true : call connect sequence, false : call disconnect sequence</param>
        public ConnectTransaction(ModelBase model, string key, bool isConnect)
            : base(model, key)
        {
            this.m_isConnectMode = isConnect;
        }

        /// <summary>
        /// In connect mode, the connect sequence runs on the transaction returned by
        /// GetConnectTransaction when that is non-null, and on this instance otherwise.
        /// </summary>
        public override void Execute()
        {
            if (m_isConnectMode)
            {
                (Model_ElleVan_EquipmentSetup.GetConnectTransaction() ?? this).ConnectExecute();
            }
            else
            {
                DisconnectExecute();
            }
        }

        /// <summary>
        /// The order matters: the selection check runs first so a missing module throws before any
        /// link is touched, and keys must be registered before the custom hook so the hook can send
        /// to modules.
        /// </summary>
        public void ConnectExecute()
        {
            this._CheckRequiredModule();

            this._ConnectFunction();

            this._RegisterConnectKey();

            this._ConnectCustomFunction();

            Models.SetConnectOrDisconnect(true);            
        }
        /// <summary>
        /// The connected flag is cleared before the teardown, so it is already false if a later
        /// step throws.
        /// </summary>
        public void DisconnectExecute()
        {
            Models.SetConnectOrDisconnect(false);

            this._DisconnectFunction();
        }
        private void _DisconnectFunction()
        {
            // All three numbered links are closed whatever the enable settings were at connect
            // time.
            Remotes.Disconnect("No.1");
            Remotes.Disconnect("No.2");
            Remotes.Disconnect("No.3");

            Models.ModuleManager.SetConnectKey(ParamBase.ModType.PPG,      ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.PPG2,      ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.ED,       ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.JITTER,    ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.ED_I2,       ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.SYNTHE,    ConnectKey.NONE);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.MEASUREMENT,       ConnectKey.NONE);

            // Runs after the base keys are reset, so each I1/I2 type is set to NONE unless the
            // stored base key is still a ConnectKeyModule.
            _DuplicateConnectKey(ParamBase.ModType.PPG);
            _DuplicateConnectKey(ParamBase.ModType.PPG2);
            _DuplicateConnectKey(ParamBase.ModType.ED);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// A plug-in's own module settings, run once the module keys are registered.
        /// </summary>
        protected virtual void _ConnectCustomFunction()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Connect process_this function doesn't include register module function
        /// </summary>
        private void _ConnectFunction()
        {
            // Acts only when the enable parameter is nonzero. It closes the link before reopening
            // it, so a link that is already open is set up again with the new protocol and unit.
            // The protocol enum index is shifted by one into Remotes.PROT, for example index 0
            // becomes PROT value 1. int.Parse and uint.Parse throw if an enum's text is not
            // numeric.
            Action<string, ParamEnum, ParamEnum, ParamNum> connect =
                (connectUnit, selectUnit, protocolUnit, enableUnit) =>
                {
                    if (enableUnit.GetValue() != 0)
                    {
                        Remotes.Disconnect(connectUnit);

                        Remotes.SetProtocol(connectUnit, (Remotes.PROT)(int.Parse(protocolUnit.ToString()) + 1));

                        Remotes.Connect(connectUnit, uint.Parse(selectUnit.ToString()));
                    }
                };

            connect("No.1", base.Model.GetParamEnum("SQASelectUnit1"), base.Model.GetParamEnum("SQASelectProtocol1"), base.Model.GetParamNum("SQASearchEnable1"));

            // WithoutScope at "0" means a scope is used. The scope link reuses unit 1's protocol
            // and enable parameters.
            if (Models.GetParamEnum("Measure", "WithoutScope").ToString() == "0")
            {
                connect("Scope", base.Model.GetParamEnum("ScopeUnitSelect"), base.Model.GetParamEnum("SQASelectProtocol1"), base.Model.GetParamNum("SQASearchEnable1"));
            }
        }

        /// <summary>
        /// Connect Module Function
        /// </summary>
        private void _RegisterConnectKey()
        {
            // Turns the enum's text into an index and asks the module manager for the connect key
            // at that index for the given type.
            Func<ParamBase.ModType, ParamEnum, ConnectKey> moduleselect =
                (type, param) =>
                {
                    int index = int.Parse(param.ToString());

                    return Models.ModuleManager.GetConnectKeyFromIndex(type, index);
                };

            ConnectKey ppg = moduleselect(ParamBase.ModType.PPG, base.Model.GetParamEnum("SQASelectPPG"));    
            ConnectKey ppg2 = moduleselect(ParamBase.ModType.PPG2, base.Model.GetParamEnum("SQASelectPPG2"));
            ConnectKey ed1 = moduleselect(ParamBase.ModType.ED, base.Model.GetParamEnum("SQASelectED"));
            ConnectKey jitter = moduleselect(ParamBase.ModType.JITTER, base.Model.GetParamEnum("SQASelectJitter"));
            ConnectKey synthe = moduleselect(ParamBase.ModType.SYNTHE, base.Model.GetParamEnum("SQASelectSynthe"));            
            ConnectKey scope = moduleselect(ParamBase.ModType.SCOPE, base.Model.GetParamEnum("ScopeSelect"));
            
            // The MEASUREMENT key sits on the ED's connect unit with a second argument of 0, and
            // is NONE when no ED is selected.
            ConnectKey convssg = (ed1 == ConnectKey.NONE) 
                                ? ConnectKey.NONE 
                                : new ConnectKey(ed1.ConnectUnit, 0);

            Models.ModuleManager.SetConnectKey(ParamBase.ModType.PPG, ppg);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.PPG2, ppg2);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.ED, ed1);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.JITTER, jitter);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.SYNTHE, synthe);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.MEASUREMENT, convssg);
            Models.ModuleManager.SetConnectKey(ParamBase.ModType.SCOPE, scope);

            // Must follow the SetConnectKey calls, because _DuplicateConnectKey reads the base key
            // back from the module manager.
            _DuplicateConnectKey(ParamBase.ModType.PPG);
            _DuplicateConnectKey(ParamBase.ModType.PPG2);
            _DuplicateConnectKey(ParamBase.ModType.ED);

            // *CLS is the IEEE 488.2 clear-status command sent to each selected module, while
            // MEASUREMENT is sent ":SYST:CFUN OFF" instead.
            base.Model.Send("*CLS", ParamBase.ModType.PPG);
            base.Model.Send("*CLS", ParamBase.ModType.PPG2);
            base.Model.Send("*CLS", ParamBase.ModType.ED);
            base.Model.Send("*CLS", ParamBase.ModType.JITTER);
            base.Model.Send("*CLS", ParamBase.ModType.SYNTHE);
            base.Model.Send("*CLS", ParamBase.ModType.SCOPE);
            base.Model.Send(":SYST:CFUN OFF", ParamBase.ModType.MEASUREMENT);
        }
        /// <summary>
        /// Gives the two data-interface types of PPG, PPG2 or ED their own keys on the same unit
        /// and slot as the base key. Any other type returns without changing anything.
        /// </summary>
        private void _DuplicateConnectKey(ParamBase.ModType baseType)
        {
            ParamBase.ModType[] duplicateModTypeArray;
            switch (baseType)
            {
                case ParamBase.ModType.PPG:
                    duplicateModTypeArray = new ParamBase.ModType[] {
                    ParamBase.ModType.PPG_I1,
                    ParamBase.ModType.PPG_I2
                };
                    break;
                case ParamBase.ModType.PPG2:
                    duplicateModTypeArray = new ParamBase.ModType[] {
                    ParamBase.ModType.PPG2_I1,
                    ParamBase.ModType.PPG2_I2
                };
                    break;
                case ParamBase.ModType.ED:
                    duplicateModTypeArray = new ParamBase.ModType[] {
                    ParamBase.ModType.ED_I1,
                    ParamBase.ModType.ED_I2
                };
                    break;
                default:
                    return;
            }

            ConnectKey baseConnectKey = Models.ModuleManager.GetConnectKey(baseType);
            ConnectKeyModule baseModuleConnectKey = baseConnectKey as ConnectKeyModule;
            // Slot n holds data interface n+1, so slots 0 to 3 cover interfaces 1 to 4. A module
            // reporting more than four interfaces would index past the array and throw
            // IndexOutOfRangeException.
            ConnectKey[] duplicateModuleArray = {
                ConnectKey.NONE,
                ConnectKey.NONE,
                ConnectKey.NONE,
                ConnectKey.NONE
            };

            // When the base key is not a ConnectKeyModule, for example NONE, every slot stays
            // NONE.
            if (baseModuleConnectKey != null)
            {
                ModuleElement element = Models.ModuleManager.GetModuleElement(baseModuleConnectKey);
                uint dataIFMax = element.GetMaxDataIF();
                for (uint data_IF = 1; data_IF <= dataIFMax; data_IF++)
                {
                    duplicateModuleArray[data_IF -1 ] = new ConnectKeyDataIFModule(baseModuleConnectKey.ConnectUnit, baseModuleConnectKey.UnitNo, baseModuleConnectKey.SlotNo, data_IF);
                }
            }

            // For PPG2 with Judge4ch at "1", I1 and I2 take slots 2 and 3 (interfaces 3 and 4).
            // With four interfaces, PPG2_I1 gets Data3 and PPG2_I2 gets Data4. With only two
            // interfaces, both stay NONE. Every other case uses interfaces 1 and 2.
            if (baseType == ParamBase.ModType.PPG2 && Models.GetParamEnum("Measure", "Judge4ch").ToString() == "1")
            {
                for (uint index = 0; index < duplicateModTypeArray.Length; index++)
                {
                    Models.ModuleManager.SetConnectKey(duplicateModTypeArray[index], duplicateModuleArray[index + 2]);
                }
            }
            else
            {
                for (uint index = 0; index < duplicateModTypeArray.Length; index++)
                {
                    Models.ModuleManager.SetConnectKey(duplicateModTypeArray[index], duplicateModuleArray[index]);
                }
            }
        }

        /// <summary>
        /// Check that the required modules are selected
        /// </summary>
        private void _CheckRequiredModule()
        {
            // Builds a newline-separated list of missing selections. The check covers PPG and PPG2
            // always, and the scope only when one is used.
            Func<ParamBase.ModType, ParamEnum, ConnectKey> moduleselect =
                (type, param) =>
                {
                    int index = int.Parse(param.ToString());

                    return Models.ModuleManager.GetConnectKeyFromIndex(type, index);
                };

            ConnectKey ppg = moduleselect(ParamBase.ModType.PPG, base.Model.GetParamEnum("SQASelectPPG"));
            ConnectKey ppg2 = moduleselect(ParamBase.ModType.PPG2, base.Model.GetParamEnum("SQASelectPPG2"));
            ConnectKey scope = moduleselect(ParamBase.ModType.SCOPE, base.Model.GetParamEnum("ScopeSelect"));
            ConnectKey synthe = moduleselect(ParamBase.ModType.SYNTHE, base.Model.GetParamEnum("SQASelectSynthe"));
            string requiredModules = "";
            ParamBase.ModType emptyModuletype = ParamBase.ModType.NONE;

            // A NONE key adds a name only for PPG-family types and SCOPE. emptyModuletype keeps
            // the last missing type: if PPG and the scope are both missing, the exception carries
            // SCOPE.
            Action<ParamBase.ModType, ConnectKey> chck =
                (modtype, connectkey) =>
                {
                    if (connectkey == ConnectKey.NONE)
                    {
                        if (modtype == ParamBase.ModType.PPG || modtype == ParamBase.ModType.PPG_I1 || modtype == ParamBase.ModType.PPG_I2 
                            || modtype == ParamBase.ModType.PPG2 || modtype == ParamBase.ModType.PPG2_I1 || modtype == ParamBase.ModType.PPG2_I2)
                        {
                            requiredModules += Environment.NewLine + (RequiredPPGName ?? "MU183020A");
                        }
                        else if(modtype == ParamBase.ModType.SCOPE)
                        {
                            requiredModules += Environment.NewLine + "Scope";
                        }
                        emptyModuletype = modtype;
                    }
                };
            // The dialog appears only when the session is not under remote control. A plug-in
            // titled "[Run Test] button" gets its own wording, and every other title is put into
            // the generic sentence.
            Action<string> error =
                (sequencetype) =>
                {
                    if (!ScpiPackBase.IsRemote())
                    {
                        if(sequencetype == "[Run Test] button") { 
                            string message = "[Run Test] button disabled if following modules not selected:" + requiredModules;
                            MessageBox.Show(message, "caution", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            string message = "Select following module(s) to run " + sequencetype + ":" + requiredModules;
                            MessageBox.Show(message, "caution", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                };

            chck(ParamBase.ModType.PPG, ppg);
            chck(ParamBase.ModType.PPG2, ppg2);

            // Meas_AutoAdjust follows whether a scope is used, and it is set before the check can
            // throw, so the setting holds even when the connect is aborted.
            if (Models.GetParamEnum("Measure", "WithoutScope").ToString() == "0")
            {
                chck(ParamBase.ModType.SCOPE, scope);
                Meas.SetMeasEnable("Meas_AutoAdjust", true);
            }
            else
            {
                Meas.SetMeasEnable("Meas_AutoAdjust", false);
            }

            // A non-empty list shows the warning and then throws, which ends ConnectExecute before
            // any link is opened.
            if (requiredModules != "")
            {
                error(Models.GetPlugInTitle(Models.GetSelectedPlugIn()));
                throw new Models.ModuleManager.ModuleNotSelectedException(emptyModuletype);
            }
        }

        /// <summary>
        /// Does nothing while Meas_JTL is disabled, and passes when the clock-source parameter
        /// names the JITTER module. Otherwise it warns locally and then either throws in JTOL SCPI
        /// mode or just turns Meas_JTL off.
        /// </summary>
        private void _CheckRequiredJTOLCondition()
        {
            if (!Meas.GetMeasEnable("Meas_JTL"))
            {
                return;
            }

            // Reads the clock-source setting that _CheckModuleRelationQuery compares against the
            // JITTER module.
            ParamString query = Model.GetParamString("Ppg_SelectClockSource");

            if (_CheckModuleRelationQuery(ParamBase.ModType.JITTER, query))
            {
                return;
            }

            string message;

            if (!ScpiPackBase.IsRemote())
            {
                message = "The MU183020A/21A must be linked with the MU181500B. Check the MU183020A/21A Clock source setting.";
                MessageBox.Show(message, "caution", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Only the JTOL SCPI mode treats the mismatch as fatal. In other modes the measurement
            // is quietly disabled.
            bool judgeJtol = Models.GetCurrentScpiMode() == "JTOL";

            if (judgeJtol)
            {
                throw new Models.ModuleManager.ModuleBadConditionException(ParamBase.ModType.PPG, "Misc2 is External.");
            }

            Meas.SetMeasEnable("Meas_JTL", false);

        } 

        /// <summary>
        /// Returns true only when the module for modType is a ConnectKeyModule with a known
        /// element, shares a connect unit with the key of the query's own module type, and its
        /// "unit:slot name" text appears in the query's value.
        /// </summary>
        private bool _CheckModuleRelationQuery(ParamBase.ModType modType, ParamString paramQuery)
        {
            if (modType == ParamBase.ModType.NONE || paramQuery == null)
            {
                return false;
            }
            
            ConnectKey connectKey = Models.ModuleManager.GetConnectKey(modType);
            ConnectKeyModule connectModule = connectKey as ConnectKeyModule;
            // Non-null only for data-interface keys, which add the interface number to the text
            // being matched.
            ConnectKeyDataIFModule connectDataIF = connectKey as ConnectKeyDataIFModule;

            if (connectModule == null)
            {
                return false;
            }

            ModuleElement element = Models.ModuleManager.GetModuleElement(connectModule);
            if (element == null)
            {
                return false;
            }

            ConnectKey enableConnectKey = Models.ModuleManager.GetConnectKey(paramQuery.GetModuleType());
            if (enableConnectKey == null)
            {
                return false;
            }

            if (connectModule.ConnectUnit != enableConnectKey.ConnectUnit)
            {
                return false;
            }

            string mutch;
            
            if(connectDataIF == null){
                // For a plain module on unit 1, slot 3 named X, the text searched for is "1:3 X".
                // For a data-interface key with DataIF 2, it is "1:3 X Data2".
                mutch = String.Format("{0}:{1} {2}", connectModule.UnitNo, connectModule.SlotNo, element.ModuleName);
            }
            else
            {
                mutch = String.Format("{0}:{1} {2} Data{3}", connectDataIF.UnitNo, connectDataIF.SlotNo, element.ModuleName, connectDataIF.DataIF);
            }

            // A plain substring search, so the text can appear anywhere in the parameter's string.
            if (paramQuery.ToString().IndexOf(mutch) < 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
