/*
 * Builds the parameter set for a G3 configuration sequence: eight entries sent to the PPG module
 * with the set-only :LTR:SEQ:DES command, then an end address sent with :LTR:SEQ:END:ADDR. The
 * arguments use the same layout of step number, state constant, generation constant and five-digit
 * hex count as the G2 recovery model. Steps 1 to 6 use GEN1 and steps 7 and 8 use GEN3. Steps 3
 * and 5 choose their state constant from the PollingActiveTsPtn and LoopbackEntryTsPtn enums each
 * time they are formatted. StoreEnableParams is called once all nine parameters have been added.
 */
using Framework;
using Framework.Param;


namespace SeqPCIe.Model
{
    internal class Model_SeqPCIeEdit_G3Cfg : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_G3Cfg(string key)
            : base(key)
        {
            // The first four steps match the G2 recovery model in state and generation. Step 3
            // here defaults to 1100 rather than 4000.
            ParamULong dQuiet = new ParamULong("SeqG3ThrCfgDQuiet", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            dQuiet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            dQuiet.SetScpiSetCommandArgFormat(deg => "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(dQuiet);

            ParamULong dActive = new ParamULong("SeqG3ThrCfgDActive", 12000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            dActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            dActive.SetScpiSetCommandArgFormat(deg => "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(dActive);

            ParamULong pActive = new ParamULong("SeqG3ThrCfgPActive", 1100ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            pActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Item text "TS1" selects POLLING_ACTIVE_TS1, and any other text selects
            // POLLING_ACTIVE_EQTS1. The default 1100 formats as #H0044C.
            pActive.SetScpiSetCommandArgFormat(deg => (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ? "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5") : "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(pActive);

            ParamULong pConfig = new ParamULong("SeqG3ThrCfgPConfig", 49152ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            pConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            pConfig.SetScpiSetCommandArgFormat(deg => "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(pConfig);

            ParamULong lEntry = new ParamULong("SeqG3ThrCfgLEntry", 20ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lEntry.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 5 reads LoopbackEntryTsPtn each time it is formatted and still uses GEN1. Its
            // default 20 gives the count field #H00014.
            lEntry.SetScpiSetCommandArgFormat(deg => (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ? "5," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5") : "5," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lEntry);

            ParamULong lEChange = new ParamULong("SeqG3ThrCfgLEChange", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lEChange.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            lEChange.SetScpiSetCommandArgFormat(deg => "6," + LOOPBACK_ENTRY_MASTER_CHANG + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lEChange);

            ParamULong lEntry8G = new ParamULong("SeqG3ThrCfgLEntry8G", 200000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lEntry8G.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Unlike step 5, step 7 always uses LOOPBACK_ENTRY_MASTER_TS1 whatever
            // LoopbackEntryTsPtn holds, and it switches to GEN3. Its default 200000 is 30D40 in
            // hex, the only default in these models that fills all five digits.
            lEntry8G.SetScpiSetCommandArgFormat(deg => "7," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN3 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lEntry8G);

            ParamULong lActive = new ParamULong("SeqG3ThrCfgLActive", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The final step also uses GEN3, and its default 1000 formats as #H003E8.
            lActive.SetScpiSetCommandArgFormat(deg => "8," + LOOPBACK_ACTIVE_MASTER + "," + GEN3 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lActive);

            // This has the same 508 and 0 bounds as the G2 end address but a default of 28, which
            // the lambda below writes as #H01C.
            ParamULong endAddress = new ParamULong("SeqEndAddress", 28ul, 508ul, 0ul, 1ul);
            #region [ Setting ]
            endAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            endAddress.SetScpiSetCommandArgFormat(deg => "#H" + ((int)deg).ToString("X3"));
            #endregion [ Setting ]
            this.Add(endAddress);

            // This runs once, after the last Add, when all nine parameters are in place.
            StoreEnableParams();
        }
    }
}
