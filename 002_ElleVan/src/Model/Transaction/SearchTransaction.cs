using System;
using System.Collections.Generic;
using Framework;
using Framework.Transaction;
using Framework.Param;
using Framework.ModuleElements;

namespace ElleVan.Model.Transaction
{
    /// <summary>
    /// Search or clear transaction for the instrument modules. The search asks each enabled unit
    /// for its identity and, for a mainframe, every module slot for its identity and options; the
    /// modules found go to Models.ModuleManager and to the module selectors of the Measure model.
    /// </summary>
    public class SearchTransaction : TransactionBase
    {
        #region Public Types
        /// <summary>
        /// Kind of file name a plug-in's search uses.
        /// </summary>
        public enum FileNameType
        {
            EXE,
            Default,
        }
        #endregion

        #region Private Field
        private readonly bool m_isSearchMode;

        /// <summary>Module selector parameter of the Measure model for each module type.</summary>
        private static readonly Dictionary<ParamBase.ModType, string> m_SelectParams = new Dictionary<ParamBase.ModType, string>
        {
            { ParamBase.ModType.PPG,    "SQASelectPPG" },
            { ParamBase.ModType.PPG2,   "SQASelectPPG2" },
            { ParamBase.ModType.ED,     "SQASelectED" },
            { ParamBase.ModType.JITTER, "SQASelectJitter" },
            { ParamBase.ModType.SYNTHE, "SQASelectSynthe" },
            { ParamBase.ModType.SCOPE,  "ScopeSelect" },
        };

        private const uint UNIT_ENTRY_MAX = 4;
        private const uint SLOT_MAX = 6;
        private const uint QUERY_TIMEOUT = 3000;
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">target model</param>
        /// <param name="key">transaction key</param>
        /// <param name="isSearch">if true : search, false : clear the search result</param>
        public SearchTransaction(ModelBase model, string key, bool isSearch)
            : base(model, key)
        {
            this.m_isSearchMode = isSearch;
        }

        /// <summary>
        /// A plug-in's own search, set in place of the Measure model's by
        /// Model_ElleVan_EquipmentSetup.SetSearchConnectTransaction.
        /// </summary>
        public SearchTransaction(FileNameType fileNameType)
            : this(Models.GetModel("Measure"), "SearchFunction", true)
        {
        }

        public override void Execute()
        {
            SearchTransaction search = Model_ElleVan_EquipmentSetup.GetSearchTransaction() ?? this;
            if (m_isSearchMode)
            {
                search.SearchExecute();
            }
            else
            {
                search.ClearExecute();
            }
        }

        public void SearchExecute()
        {
            this.ClearExecute();

            for (int i = 1; i <= 3; i++)
            {
                if (base.Model.GetParamNum("SQASearchEnable" + i).GetValue() != 0)
                {
                    this._SearchUnit("No." + i, base.Model.GetParamEnum("SQASelectUnit" + i), base.Model.GetParamEnum("SQASelectProtocol" + i));
                }
            }
            if (Models.GetParamEnum("Measure", "WithoutScope").ToString() == "0" &&
                base.Model.GetParamNum("SQASearchEnable1").GetValue() != 0)
            {
                this._SearchUnit("Scope", base.Model.GetParamEnum("ScopeUnitSelect"), base.Model.GetParamEnum("SQASelectProtocol1"));
            }

            // The first module found of each type is selected.
            foreach (string paramName in m_SelectParams.Values)
            {
                ParamEnum select = base.Model.GetParamEnum(paramName);
                select.SetText(select.GetItemCount() > 1 ? "1" : "0");
            }

            this._CustomSearchFunction();
        }

        public void ClearExecute()
        {
            Models.ModuleManager.ClearSearchModule();
            foreach (string paramName in m_SelectParams.Values)
            {
                ParamEnum select = base.Model.GetParamEnum(paramName);
                select.ClearItem();
                select.AddItem(ConnectKey.NONE.ToString());
                select.SetText("0");
            }
            base.Model.GetParamString("ScopeInfo").SetText(string.Empty);

            this._ClearCustomSearchResult();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clears what a derived search keeps of its own.
        /// </summary>
        protected virtual void _ClearCustomSearchResult()
        {
        }

        /// <summary>
        /// Runs after the search.
        /// </summary>
        protected virtual void _CustomSearchFunction()
        {
        }

        /// <summary>
        /// Makes each data interface of a PPG or ED module selectable.
        /// </summary>
        protected virtual void _SetDataIFConnectKey(ConnectKeyModule moduleKey, ModuleElement moduleElement)
        {
            for (uint dataIF = 1; dataIF <= moduleElement.GetMaxDataIF(); dataIF++)
            {
                ConnectKeyDataIFModule dataIFKey = new ConnectKeyDataIFModule(moduleKey.ConnectUnit, moduleKey.UnitNo, moduleKey.SlotNo, dataIF);
                this._addConnectKey(moduleElement.GetModuleType(), dataIFKey, null);
            }
        }

        /// <summary>
        /// Registers a found module under the type's index and lists it in the type's selector.
        /// The element is null when it is already registered under the module's key.
        /// </summary>
        protected void _addConnectKey(ParamBase.ModType modType, ConnectKey connectKey, ModuleElement moduleElement)
        {
            if (moduleElement != null)
            {
                Models.ModuleManager.SetModuleElement(connectKey, moduleElement);
            }
            Models.ModuleManager.AddConnectKeyToIndex(modType, connectKey);

            string paramName;
            if (m_SelectParams.TryGetValue(modType, out paramName))
            {
                base.Model.GetParamEnum(paramName).AddItem(connectKey.ToString());
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Opens the unit's link and asks it, and for a mainframe each of its slots, what it is.
        /// </summary>
        private void _SearchUnit(string connectUnit, ParamEnum selectUnit, ParamEnum selectProtocol)
        {
            Remotes.Disconnect(connectUnit);
            Remotes.SetProtocol(connectUnit, (Remotes.PROT)(int.Parse(selectProtocol.ToString()) + 1));
            Remotes.Connect(connectUnit, uint.Parse(selectUnit.ToString()));

            ConnectKey unitKey = new ConnectKey(connectUnit, 0);
            string[] idn = this._Query(unitKey, "*IDN?");
            if (idn.Length < 4)
            {
                return;
            }

            ModuleElement unitElement = new ModuleElement(idn[1], idn[2], idn[3]);
            if (unitElement.GetModuleType() == ParamBase.ModType.SCOPE)
            {
                this._addConnectKey(ParamBase.ModType.SCOPE, unitKey, unitElement);
                base.Model.GetParamString("ScopeInfo").SetText(idn[1] + " " + idn[2] + " " + idn[3]);
                return;
            }

            for (uint unitNo = 1; unitNo <= UNIT_ENTRY_MAX; unitNo++)
            {
                for (uint slotNo = 1; slotNo <= SLOT_MAX; slotNo++)
                {
                    ConnectKeyModule moduleKey = new ConnectKeyModule(connectUnit, unitNo, slotNo);
                    string[] module = this._Query(moduleKey, "*IDN?");
                    if (module.Length < 4 || module[1] == "NONE")
                    {
                        continue;
                    }

                    List<ushort> options = new List<ushort>();
                    foreach (string option in this._Query(moduleKey, "*OPT?"))
                    {
                        ushort number;
                        if (ushort.TryParse(option, out number) && number != 0)
                        {
                            options.Add(number);
                        }
                    }

                    ModuleElement element = new ModuleElement(module[1], module[2], ulong.Parse(module[3]), options.ToArray(), false);
                    // A PPG found after the first one is a second PPG.
                    if (element.GetModuleType() == ParamBase.ModType.PPG && base.Model.GetParamEnum("SQASelectPPG").GetItemCount() > 1)
                    {
                        element = new ModuleElement(module[1], module[2], ulong.Parse(module[3]), options.ToArray(), true);
                    }
                    ParamBase.ModType modType = element.GetModuleType();

                    if (modType == ParamBase.ModType.PPG || modType == ParamBase.ModType.PPG2 || modType == ParamBase.ModType.ED)
                    {
                        Models.ModuleManager.SetModuleElement(moduleKey, element);
                        this._SetDataIFConnectKey(moduleKey, element);
                    }
                    else if (modType != ParamBase.ModType.NONE)
                    {
                        this._addConnectKey(modType, moduleKey, element);
                    }
                }
            }
        }

        /// <summary>
        /// The reply's comma separated fields.
        /// </summary>
        private string[] _Query(ConnectKey key, string command)
        {
            string reply = string.Empty;
            Remotes.Query(key.ConnectUnit, command, key.GetModIdCommand(), ref reply, QUERY_TIMEOUT);
            return reply.Trim().Split(',');
        }
        #endregion
    }
}
