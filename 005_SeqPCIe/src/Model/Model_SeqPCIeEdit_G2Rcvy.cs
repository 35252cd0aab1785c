/*
 * Builds the editable parameter set for a G2 recovery sequence. It holds seventeen unsigned-long
 * entries, each sent to the PPG module with the set-only SCPI command :LTR:SEQ:DES, plus an end
 * address sent with :LTR:SEQ:END:ADDR. Every entry has a formatter lambda that builds its argument
 * from a step number, a state constant, a generation constant and a hex count. Steps 1 to 13 use
 * GEN1 and steps 14 to 17 use GEN2. Two of the formatters read a SeqPCIe enum each time they run
 * to choose between a TS1 and an EQTS1 state constant. StoreEnableParams is called once, after
 * every parameter has been added.
 */
using Framework;
using Framework.Param;


namespace SeqPCIe.Model
{
    internal class Model_SeqPCIeEdit_G2Rcvy : Model_SeqPCIeEdit
    {
        /// <summary>
        /// The key goes to the base model unchanged. The constructor then creates, configures and
        /// adds the parameters in step order 1 to 17, followed by the end address.
        /// </summary>
        public Model_SeqPCIeEdit_G2Rcvy(string key)
            : base(key)
        {
            // Each sequence entry takes a name, a default count (1000 here), the shared PTN_MAX
            // and PTN_MIN constants and a step of 1. Only the name, the default and the formatter
            // differ between entries.
            ParamULong dQuiet = new ParamULong("SeqG2ThrRcvyDQuiet", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            dQuiet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The lambda runs when the argument is formatted, not at construction. The value is
            // cast to int and written as upper-case hex padded to at least five digits, so the
            // default 1000 becomes 003E8. The argument is "1,", then the DETECT_QUIET and GEN1
            // values, then ",#H003E8". Counts above FFFFF print more than five digits.
            dQuiet.SetScpiSetCommandArgFormat(deg => "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(dQuiet);

            ParamULong dActive = new ParamULong("SeqG2ThrRcvyDActive", 12000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            dActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // This entry uses the same layout with step number 2, and its default 12000 formats as
            // #H02EE0.
            dActive.SetScpiSetCommandArgFormat(deg => "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(dActive);

            ParamULong pActive = new ParamULong("SeqG2ThrRcvyPActive", 4000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            pActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The enum is read inside the lambda, so each formatting follows the current
            // PollingActiveTsPtn selection. Item text exactly "TS1" picks POLLING_ACTIVE_TS1, and
            // any other text picks POLLING_ACTIVE_EQTS1. The step number 3, GEN1 and the hex count
            // are the same in both branches, for example 4000 gives #H00FA0.
            pActive.SetScpiSetCommandArgFormat(deg => (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ? "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5") : "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(pActive);

            ParamULong pConfig = new ParamULong("SeqG2ThrRcvyPConfig", 49152ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            pConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The default 49152 formats as #H0C000.
            pConfig.SetScpiSetCommandArgFormat(deg => "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(pConfig);

            ParamULong cLinkwStart = new ParamULong("SeqG2ThrRcvyCLinkwStart", 40ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cLinkwStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cLinkwStart.SetScpiSetCommandArgFormat(deg => "5," + CONFIGURATION_LINKWIDTH_START + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cLinkwStart);

            ParamULong cLinkwAccept = new ParamULong("SeqG2ThrRcvyCLinkwAccept", 2ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cLinkwAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cLinkwAccept.SetScpiSetCommandArgFormat(deg => "6," + CONFIGURATION_LINKWIDTH_ACCEPT + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cLinkwAccept);

            ParamULong cLaneWait = new ParamULong("SeqG2ThrRcvyCLaneWait", 40ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cLaneWait.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cLaneWait.SetScpiSetCommandArgFormat(deg => "7," + CONFIGURATION_LANE_WAIT + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cLaneWait);

            ParamULong cLaneAccept = new ParamULong("SeqG2ThrRcvyCLaneAccept", 2ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cLaneAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cLaneAccept.SetScpiSetCommandArgFormat(deg => "8," + CONFIGURATION_LANE_ACCEPT + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cLaneAccept);

            ParamULong cComplete = new ParamULong("SeqG2ThrRcvyCComplete", 48ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cComplete.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cComplete.SetScpiSetCommandArgFormat(deg => "9," + CONFIGURATION_COMPLETE + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cComplete);

            ParamULong cIdle = new ParamULong("SeqG2ThrRcvyCIdle", 5ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            cIdle.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            cIdle.SetScpiSetCommandArgFormat(deg => "10," + CONFIGURATION_IDLE + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(cIdle);

            ParamULong rRLock1 = new ParamULong("SeqG2ThrRcvyRRLock_1", 60ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            rRLock1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // RECOVERY_RCVR_LOCK is used twice: here as step 11 with GEN1, and again as step 14
            // with GEN2. The two parameters are told apart by their _1 and _2 names and by their
            // step numbers.
            rRLock1.SetScpiSetCommandArgFormat(deg => "11," + RECOVERY_RCVR_LOCK + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(rRLock1);

            ParamULong rRCfgEqts2 = new ParamULong("SeqG2ThrRcvyRRCfgEqts2", 60ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            rRCfgEqts2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            rRCfgEqts2.SetScpiSetCommandArgFormat(deg => "12," + RECOVERY_RCVR_CFG_EQTS2 + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(rRCfgEqts2);

            ParamULong rSpeed = new ParamULong("SeqG2ThrRcvyRSpeed", 363ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            rSpeed.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The default 363 formats as #H0016B. This is the last step that uses GEN1.
            rSpeed.SetScpiSetCommandArgFormat(deg => "13," + RECOVERY_SPEED + "," + GEN1 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(rSpeed);

            ParamULong rRLock2 = new ParamULong("SeqG2ThrRcvyRRLock_2", 40960ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            rRLock2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // From step 14 on, every entry uses GEN2 instead of GEN1. The default 40960 formats as
            // #H0A000.
            rRLock2.SetScpiSetCommandArgFormat(deg => "14," + RECOVERY_RCVR_LOCK + "," + GEN2 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(rRLock2);

            ParamULong rRCfgTs2 = new ParamULong("SeqG2ThrRcvyRRCfgTs2", 32ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            rRCfgTs2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            rRCfgTs2.SetScpiSetCommandArgFormat(deg => "15," + RECOVERY_RCVR_CFG_TS2 + "," + GEN2 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(rRCfgTs2);

            ParamULong lEMasterTs1 = new ParamULong("SeqG2ThrRcvyLEMasterTs1", 35000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lEMasterTs1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // This makes the same kind of choice as step 3 but is driven by LoopbackEntryTsPtn.
            // "TS1" gives LOOPBACK_ENTRY_MASTER_TS1 and any other text gives
            // LOOPBACK_ENTRY_MASTER_EQTS1, both with GEN2. The default 35000 formats as #H088B8.
            lEMasterTs1.SetScpiSetCommandArgFormat(deg => (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ? "16," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN2 + ",#H" + ((int)deg).ToString("X5") : "16," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN2 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lEMasterTs1);

            ParamULong lAMaster = new ParamULong("SeqG2ThrRcvyLAMaster", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            #region [ Setting ]
            lAMaster.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            lAMaster.SetScpiSetCommandArgFormat(deg => "17," + LOOPBACK_ACTIVE_MASTER + "," + GEN2 + ",#H" + ((int)deg).ToString("X5"));
            #endregion [ Setting ]
            this.Add(lAMaster);

            // Unlike the sequence entries, the end address uses the literal bounds 508 and 0 in
            // place of PTN_MAX and PTN_MIN, with a default of 64.
            ParamULong endAddress = new ParamULong("SeqEndAddress", 64ul, 508ul, 0ul, 1ul);
            #region [ Setting ]
            endAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // The argument has only three hex digits and no step, state or generation fields. The
            // default 64 becomes #H040, and 508 becomes #H1FC.
            endAddress.SetScpiSetCommandArgFormat(deg => "#H" + ((int)deg).ToString("X3"));
            #endregion [ Setting ]
            this.Add(endAddress);

            // This runs once, after the last Add, when all eighteen parameters are already in the
            // model.
            StoreEnableParams();
        }
    }
}
