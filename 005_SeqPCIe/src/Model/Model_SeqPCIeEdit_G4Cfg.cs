/*
 * Builds a fixed eight-step link-training sequence for the PPG. Each step is a count parameter
 * whose set-only ":LTR:SEQ:DES" argument is "step,state code,generation,#H" followed by the count
 * in five hex digits. Steps 1 to 6 use GEN1 and steps 7 and 8 use GEN4. Steps 3 and 5 pick their
 * state code from other SeqPCIe enum parameters when the argument is formatted. An end-address
 * parameter and StoreEnableParams follow the eight steps.
 */
using Framework.Param;

namespace SeqPCIe.Model
{
    class Model_SeqPCIeEdit_G4Cfg : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_G4Cfg(string key) : base(key)
        {
            {
                var SeqG4ThrCfgDQuiet = new ParamULong("SeqG4ThrCfgDQuiet", 1000, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgDQuiet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                // The lambda runs at format time. A count of 1000 gives "1,#H01,0,#H003E8". The
                // (int) cast is within range because PTN_MAX is 1,000,000.
                SeqG4ThrCfgDQuiet.SetScpiSetCommandArgFormat(x => ("1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgDQuiet);
            }

            {
                var ParamSeqG4ThrCfgDActive = new ParamULong("SeqG4ThrCfgDActive", 12000, PTN_MAX, PTN_MIN, 1);
                ParamSeqG4ThrCfgDActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                ParamSeqG4ThrCfgDActive.SetScpiSetCommandArgFormat(x => ("2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(ParamSeqG4ThrCfgDActive);
            }

            {
                var SeqG4ThrCfgPActive = new ParamULong("SeqG4ThrCfgPActive", 1100, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgPActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                // The TS pattern choice is read from SeqPCIe's PollingActiveTsPtn each time the
                // argument is built, not once at construction. Item text "TS1" selects
                // POLLING_ACTIVE_TS1, and any other text selects POLLING_ACTIVE_EQTS1. Both
                // branches keep step number 3 and GEN1.
                SeqG4ThrCfgPActive.SetScpiSetCommandArgFormat(x => ((Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ? "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5") : "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgPActive);
            }

            {
                // A count of 49152 formats as "#H0C000".
                var SeqG4ThrCfgPConfig = new ParamULong("SeqG4ThrCfgPConfig", 49152, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgPConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                SeqG4ThrCfgPConfig.SetScpiSetCommandArgFormat(x => ("4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgPConfig);
            }

            {
                var SeqG4ThrCfgLEntry = new ParamULong("SeqG4ThrCfgLEntry", 20, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgLEntry.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                // This works like step 3, but uses LoopbackEntryTsPtn to choose between the master
                // TS1 and EQTS1 loopback-entry codes.
                SeqG4ThrCfgLEntry.SetScpiSetCommandArgFormat(x => ((Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ? "5," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5") : "5," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgLEntry);
            }

            {
                var SeqG4ThrCfgLEChange = new ParamULong("SeqG4ThrCfgLEChange", 1000, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgLEChange.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                SeqG4ThrCfgLEChange.SetScpiSetCommandArgFormat(x => ("6," + LOOPBACK_ENTRY_MASTER_CHANG + "," + GEN1 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgLEChange);
            }

            {
                // Step 7 reuses the TS1 loopback-entry code from step 5, but with GEN4. A count of
                // 200000 formats as "#H30D40".
                var SeqG4ThrCfgLEntry16G = new ParamULong("SeqG4ThrCfgLEntry16G", 200000, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgLEntry16G.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                SeqG4ThrCfgLEntry16G.SetScpiSetCommandArgFormat(x => ("7," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN4 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgLEntry16G);
            }

            {
                var SeqG4ThrCfgLActive = new ParamULong("SeqG4ThrCfgLActive", 1000, PTN_MAX, PTN_MIN, 1);
                SeqG4ThrCfgLActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                                                ParamBase.ModType.PPG,
                                                  ":LTR:SEQ:DES");
                SeqG4ThrCfgLActive.SetScpiSetCommandArgFormat(x => ("8," + LOOPBACK_ACTIVE_MASTER + "," + GEN4 + ",#H" + ((int)x).ToString("X5")));
                Add(SeqG4ThrCfgLActive);
            }

            var SeqEndAddress = new ParamULong("SeqEndAddress", 28, 508, 0, 1);
            SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                  ":LTR:SEQ:END:ADDR");
            // X3 gives three hex digits, so 28 sends "#H01C" and the ceiling 508 sends "#H1FC".
            SeqEndAddress.SetScpiSetCommandArgFormat(x => "#H" + ((int)x).ToString("X3"));
            Add(SeqEndAddress);

            // This is called after all steps and the end address have been added.
            StoreEnableParams();
        }

    } // Model_SeqPCIeEdit_G4Cfg
}
