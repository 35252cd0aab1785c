/*
 * Builds the parameter set for one edit model: nineteen numbered sequence descriptors plus an
 * end-address value, each created as a ParamULong and registered with Add. Every descriptor is
 * sent with the ":LTR:SEQ:DES" set command and an argument of the form
 * "index,stateConstant,genConstant,#Hvalue", where the value is the parameter's number written as
 * at least five hex digits. Descriptors 1 to 13 pair their state constant with GEN1, and
 * descriptors 14 to 19 pair it with GEN3. Two descriptors choose their state constant while the
 * argument is being formatted, by reading an enum parameter of the "SeqPCIe" model. The
 * constructor ends with StoreEnableParams once everything has been added.
 */
using Framework;
using Framework.Param;

namespace SeqPCIe.Model
{
    /// <summary>
    /// Holds a fixed list of twenty parameters and declares nothing beyond its constructor, so
    /// changing the sequence means editing the blocks below.
    /// </summary>
    internal class Model_SeqPCIeEdit_G3Rcvy : Model_SeqPCIeEdit
    {
        /// <summary>
        /// The key goes unchanged to the base constructor. Parameters are added in order of their
        /// descriptor index. Each formatter delegate is stored with its parameter and called later
        /// with a value; it does not run here.
        /// </summary>
        public Model_SeqPCIeEdit_G3Rcvy(string key) : base(key)
        {
            #region LTR:SEQ:DESCription1
            // Every descriptor is built the same way: the second argument is the default, PTN_MAX
            // and PTN_MIN come next, and the step is 1. Here the default is 1000.
            ParamULong SeqG3ThrRcvyDQuite = new ParamULong("SeqG3ThrRcvyDQuite", 1000, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyDQuite.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            // The formatter receives the value as a double. The int cast truncates toward zero
            // before the value is written in hex.
            SeqG3ThrRcvyDQuite.SetScpiSetCommandArgFormat(delegate (double x)
            {
                // The leading "1," is the descriptor index and matches the region number. Each
                // formatter hard-codes its own index, so inserting a step means editing the index
                // in every later string. Worked example: x = 1000 gives (int)x = 1000, and "X5"
                // turns that into "003E8", so the argument is "1," + DETECT_QUITE + "," + GEN1 +
                // ",#H003E8".
                return "1," + DETECT_QUITE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyDQuite);
            #endregion

            #region LTR:SEQ:DESCription2
            ParamULong SeqG3ThrRcvyDActive = new ParamULong("SeqG3ThrRcvyDActive", 12000, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyDActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyDActive.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyDActive);
            #endregion

            #region LTR:SEQ:DESCription3
            ParamULong SeqG3ThrRcvyPActive = new ParamULong("SeqG3ThrRcvyPActive", 4000, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyPActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyPActive.SetScpiSetCommandArgFormat(delegate (double x)
            {
                // Reads the "PollingActiveTsPtn" enum of the "SeqPCIe" model each time the
                // argument is built, so a later change to that setting affects the next command
                // without rebuilding this parameter. Only the exact, case-sensitive text "TS1"
                // selects POLLING_ACTIVE_TS1; any other item text selects POLLING_ACTIVE_EQTS1.
                // The index 3 and GEN1 stay the same in both branches.
                if (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1")
                {
                    return "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
                else
                {
                    return "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
            });
            Add(SeqG3ThrRcvyPActive);
            #endregion

            #region LTR:SEQ:DESCription4
            // 49152 is 0xC000, so the default is sent as "#H0C000"; the leading zero comes from
            // the minimum width of five in "X5".
            ParamULong SeqG3ThrRcvyPConfig = new ParamULong("SeqG3ThrRcvyPConfig", 49152, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyPConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyPConfig.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyPConfig);
            #endregion

            #region LTR:SEQ:DESCription5
            ParamULong SeqG3ThrRcvyCLinkwStart = new ParamULong("SeqG3ThrRcvyCLinkwStart", 40, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCLinkwStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCLinkwStart.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "5," + CONFIGURATION_LINKWIDTH_START + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCLinkwStart);
            #endregion

            #region LTR:SEQ:DESCription6
            ParamULong SeqG3ThrRcvyCLinkwAccept = new ParamULong("SeqG3ThrRcvyCLinkwAccept", 2, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCLinkwAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCLinkwAccept.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "6," + CONFIGURATION_LINKWIDTH_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCLinkwAccept);
            #endregion

            #region LTR:SEQ:DESCription7
            ParamULong SeqG3ThrRcvyCLaneWait = new ParamULong("SeqG3ThrRcvyCLaneWait", 40, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCLaneWait.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCLaneWait.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "7," + CONFIGURATIONS_LANE_WAIT + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCLaneWait);
            #endregion

            #region LTR:SEQ:DESCription8
            ParamULong SeqG3ThrRcvyCLaneAccept = new ParamULong("SeqG3ThrRcvyCLaneAccept", 2, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCLaneAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCLaneAccept.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "8," + CONFIGURATIONS_LANE_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCLaneAccept);
            #endregion

            #region LTR:SEQ:DESCription9
            ParamULong SeqG3ThrRcvyCComplete = new ParamULong("SeqG3ThrRcvyCComplete", 48, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCComplete.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCComplete.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "9," + CONFIGURATION_COMPLETE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCComplete);
            #endregion

            #region LTR:SEQ:DESCription10
            ParamULong SeqG3ThrRcvyCIdle = new ParamULong("SeqG3ThrRcvyCIdle", 5, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyCIdle.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyCIdle.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "10," + CONFIGURATION_IDLE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyCIdle);
            #endregion

            #region LTR:SEQ:DESCription11
            // RECOVERY_RCVR_LOCK appears here with GEN1 and again at indices 14 and 16 with GEN3,
            // so the index, not the state constant, tells these three entries apart.
            ParamULong SeqG3ThrRcvyRRLock_1 = new ParamULong("SeqG3ThrRcvyRRLock_1", 60, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRRLock_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRRLock_1.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "11," + RECOVERY_RCVR_LOCK + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRRLock_1);
            #endregion

            #region LTR:SEQ:DESCription12
            ParamULong SeqG3ThrRcvyRRCfgEqts2 = new ParamULong("SeqG3ThrRcvyRRCfgEqts2", 60, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRRCfgEqts2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRRCfgEqts2.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "12," + RECOVERY_RCVR_CFG_EQTS2 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRRCfgEqts2);
            #endregion

            #region LTR:SEQ:DESCription13
            // The default 363 is 0x16B and is sent as "#H0016B".
            ParamULong SeqG3ThrRcvyRSpeed = new ParamULong("SeqG3ThrRcvyRSpeed", 363, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRSpeed.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRSpeed.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "13," + RECOVERY_SPEED + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRSpeed);
            #endregion

            #region LTR:SEQ:DESCription14
            // From this entry through index 19, the formatters use GEN3 instead of GEN1.
            ParamULong SeqG3ThrRcvyRRLock_2 = new ParamULong("SeqG3ThrRcvyRRLock_2", 32, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRRLock_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRRLock_2.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "14," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRRLock_2);
            #endregion

            #region LTR:SEQ:DESCription15
            // 131072 is 0x20000, which already fills five hex digits. Values at or above 0x100000
            // would produce six or more digits, because "X5" sets a minimum width and never
            // truncates.
            ParamULong SeqG3ThrRcvyREqPhase1 = new ParamULong("SeqG3ThrRcvyREqPhase1", 131072, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyREqPhase1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyREqPhase1.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "15," + RECOVERY_EQUALIZATION_PHASE1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyREqPhase1);
            #endregion

            #region LTR:SEQ:DESCription16
            ParamULong SeqG3ThrRcvyRRLock_3 = new ParamULong("SeqG3ThrRcvyRRLock_3", 80, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRRLock_3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRRLock_3.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "16," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRRLock_3);
            #endregion

            #region LTR:SEQ:DESCription17
            ParamULong SeqG3ThrRcvyRRCfgTs2 = new ParamULong("SeqG3ThrRcvyRRCfgTs2", 32, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyRRCfgTs2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyRRCfgTs2.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "17," + RECOVERY_RCVR_CFG_TS2 + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyRRCfgTs2);
            #endregion

            #region LTR:SEQ:DESCription18
            // Follows the same rule as index 3, but reads "LoopbackEntryTsPtn" instead. Exactly
            // "TS1" picks LOOPBACK_ENTRY_MASTER_TS1, and any other text picks
            // LOOPBACK_ENTRY_MASTER_EQTS1. The choice is made again on every formatting call, with
            // GEN3 in both branches.
            ParamULong SeqG3ThrRcvyLEMasterTs1 = new ParamULong("SeqG3ThrRcvyLEMasterTs1", 32000, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyLEMasterTs1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyLEMasterTs1.SetScpiSetCommandArgFormat(delegate (double x)
            {
                if (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1")
                {
                    return "18," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
                }
                else
                {
                    return "18," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
                }
            });
            Add(SeqG3ThrRcvyLEMasterTs1);
            #endregion

            #region LTR:SEQ:DESCription19
            // This is the last descriptor, index 19. Its default of 1000 is sent as "#H003E8", the
            // same as the first descriptor's.
            ParamULong SeqG3ThrRcvyLAMaster = new ParamULong("SeqG3ThrRcvyLAMaster", 1000, PTN_MAX, PTN_MIN, 1);
            SeqG3ThrRcvyLAMaster.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:DES");
            SeqG3ThrRcvyLAMaster.SetScpiSetCommandArgFormat(delegate (double x)
            {
                return "19," + LOOPBACK_ACTIVE_MASTER + "," + GEN3 + ",#H" + ((int)x).ToString("X5");
            });
            Add(SeqG3ThrRcvyLAMaster);
            #endregion

            // Stands apart from the descriptor list: the default is 72, 508 and 0 sit in the
            // positions where the descriptors pass PTN_MAX and PTN_MIN, and the step is 1. It is
            // sent with its own ":LTR:SEQ:END:ADDR" command and carries no index or state
            // constant.
            ParamULong SeqEndAddress = new ParamULong("SeqEndAddress", 72, 508, 0x00000000, 0x00000001);
            SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.SCPI, ParamBase.ModType.ALWAYS, ":LTR:SEQ:END:ADDR");
            SeqEndAddress.SetScpiSetCommandArgFormat(delegate (double x)
            {
                // Pads to only three hex digits: 72 becomes "#H048" and 508 becomes "#H1FC", so
                // any value from 0 to 508 fits in three digits.
                return "#H" + ((int)x).ToString("X3");
            });
            Add(SeqEndAddress);



            // Runs last, after all twenty parameters have been added with Add.
            this.StoreEnableParams();

        }
    }
}
