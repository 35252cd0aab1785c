/*
 * Declares the link result model, which holds the preset resolved for the DUT transmitter, down
 * and up, for Gen3 and Gen4. Each of the four enums lists P0 through P10 plus a dashed placeholder
 * and is read from the ED module through its own :LEQ query. All four share PresetConditionCheck,
 * which gates the module command on the connected ED module's name.
 */
using Framework;

using Framework.Param;

using Framework.ModuleElements;



namespace SeqPCIe.Model

{
    class Model_SeqPCIeResultLink : ModelBase

    {



        /// <summary>
        /// Preset values are written to the instrument only when an SI ED module is connected. In
        /// every other case the write is skipped.
        /// </summary>
        private static ParamBase.ScpiCommandConditionChecker PresetConditionCheck = delegate(ParamBase pb, ModuleElement

                moduleElement)

        {

            // When no ED module element is found, the ?. chain yields null, and null == true is
            // false, so the check returns false. Otherwise the module name must start with the
            // literal prefix.
            if ((Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED)?.ModuleName.StartsWith("MU19504") == true))

                return true;

            else

                return false;

        };

        public Model_SeqPCIeResultLink(string key)

            : base(true, SyncType.Off, key)

        {
            // Items are indexed in the order they are added, so index 0 is P0, index 10 is P10,
            // and the initial index 11 is the "-------" entry.
            ParamEnum lf = new ParamEnum("DUTResolvedTxDwnPresetGen3", 11);

            lf.SetSaveAsString(true);

            lf.AddItem("P0", "P0");

            lf.AddItem("P1", "P1");

            lf.AddItem("P2", "P2");

            lf.AddItem("P3", "P3");

            lf.AddItem("P4", "P4");

            lf.AddItem("P5", "P5");

            lf.AddItem("P6", "P6");

            lf.AddItem("P7", "P7");

            lf.AddItem("P8", "P8");

            lf.AddItem("P9", "P9");

            lf.AddItem("P10", "P10");

            // The placeholder is added with the one-argument AddItem, while P0 to P10 each pass
            // both text and value.
            lf.AddItem("-------");

            // The four enums differ only in this command text, which combines DRES or URES with
            // GEN3 or GEN4 to match the parameter name.
            lf.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":LEQ:DRES:TPR:GEN3");

            // All four parameters share one condition delegate, so any change to the module check
            // affects all of them at once.
            lf.SetScpiSetCommandCondition(PresetConditionCheck);

            Add(lf);

            ParamEnum lg = new ParamEnum("DUTResolvedTxUpPresetGen3", 11);

            lg.SetSaveAsString(true);

            lg.AddItem("P0", "P0");

            lg.AddItem("P1", "P1");

            lg.AddItem("P2", "P2");

            lg.AddItem("P3", "P3");

            lg.AddItem("P4", "P4");

            lg.AddItem("P5", "P5");

            lg.AddItem("P6", "P6");

            lg.AddItem("P7", "P7");

            lg.AddItem("P8", "P8");

            lg.AddItem("P9", "P9");

            lg.AddItem("P10", "P10");

            lg.AddItem("-------");

            lg.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":LEQ:URES:TPR:GEN3");

            lg.SetScpiSetCommandCondition(PresetConditionCheck);

            Add(lg);

            ParamEnum lh = new ParamEnum("DUTResolvedTxDwnPresetGen4", 11);

            lh.SetSaveAsString(true);

            lh.AddItem("P0", "P0");

            lh.AddItem("P1", "P1");

            lh.AddItem("P2", "P2");

            lh.AddItem("P3", "P3");

            lh.AddItem("P4", "P4");

            lh.AddItem("P5", "P5");

            lh.AddItem("P6", "P6");

            lh.AddItem("P7", "P7");

            lh.AddItem("P8", "P8");

            lh.AddItem("P9", "P9");

            lh.AddItem("P10", "P10");

            lh.AddItem("-------");

            lh.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":LEQ:DRES:TPR:GEN4");

            lh.SetScpiSetCommandCondition(PresetConditionCheck);

            Add(lh);

            ParamEnum li = new ParamEnum("DUTResolvedTxUpPresetGen4", 11);

            li.SetSaveAsString(true);

            li.AddItem("P0", "P0");

            li.AddItem("P1", "P1");

            li.AddItem("P2", "P2");

            li.AddItem("P3", "P3");

            li.AddItem("P4", "P4");

            li.AddItem("P5", "P5");

            li.AddItem("P6", "P6");

            li.AddItem("P7", "P7");

            li.AddItem("P8", "P8");

            li.AddItem("P9", "P9");

            li.AddItem("P10", "P10");

            li.AddItem("-------");

            li.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":LEQ:URES:TPR:GEN4");

            li.SetScpiSetCommandCondition(PresetConditionCheck);

            Add(li);
        }
    }

}
