/*
 * Builds an editable table of 28 unsigned numeric parameters and gives each one the SCPI write
 * command that sends its value to the instrument. The first 27 each stand for one numbered step:
 * they share the ":LTR:SEQ:DES" command, and their argument strings are built as step number,
 * state constant, generation constant and the value in hexadecimal. Steps 1–13 use GEN1, 14–21 use
 * GEN3 and 22–27 use GEN4. Two steps read a separate "SeqPCIe" enum parameter each time their
 * argument is built, so their state constant follows that enum's current selection. A last entry
 * sets the end address through its own command, and StoreEnableParams runs only after every entry
 * has been added.
 */
using Framework.Param;

namespace SeqPCIe.Model
{
    /// <summary>
    /// Has no members of its own beyond the constructor; all of its behaviour comes from the
    /// parameters the constructor registers into the collection inherited from Model_SeqPCIeEdit.
    /// </summary>
    class Model_SeqPCIeEdit_G4Rcvy : Model_SeqPCIeEdit
    {
        /// <summary>
        /// Passes key unchanged to the base class, then creates, configures and adds each parameter
        /// in step order before calling StoreEnableParams. A new step needs a unique name, a step
        /// number not already used in the argument strings, and an Add call placed before
        /// StoreEnableParams.
        /// </summary>
        public Model_SeqPCIeEdit_G4Rcvy(string key)
            : base(key)
        {
            // Every step entry takes its default value, then PTN_MAX, PTN_MIN and a final 1, in
            // that argument order. Only the default and the name differ from one step entry to the
            // next.
            Framework.Param.ParamULong paramG4ThrRcvyDQuite = new ParamULong("SeqG4ThrRcvyDQuite", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            // LoadCommand with ModType.Write sends this value through ":LTR:SEQ:DES". The 26 step
            // entries below repeat the same call, so the step number inside the argument string is
            // the only thing that tells one step's write from another.
            paramG4ThrRcvyDQuite.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            // The lambda runs whenever the argument text is needed, not at construction, so it
            // always formats the parameter's value at that moment.
            paramG4ThrRcvyDQuite.SetScpiSetCommandArgFormat(
                x =>
                {
                    // Fields are joined with commas and the value is prefixed with "#H". It is
                    // cast to int and formatted with "X5": uppercase hex, left-padded with zeros
                    // to five digits. For the default 1000 the value part is "#H003E8". "X5" sets
                    // a minimum width only, so 1048576 would give the six digits "100000".
                    return "1," +
                    DETECT_QUITE + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            // The Add order matches the step numbers 1 to 27 written into the argument strings.
            Add(paramG4ThrRcvyDQuite);

            // For step 2, the default 12000 is formatted as "#H02EE0".
            Framework.Param.ParamULong paramG4ThrRcvyDActive = new ParamULong("SeqG4ThrRcvyDActive", 12000ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyDActive.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyDActive.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "2," +
                    DETECT_ACTIVE + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyDActive);

            // Step 3 is the first of the two steps whose state constant is picked when the command
            // is built instead of being fixed here.
            Framework.Param.ParamULong paramG4ThrRcvyPActiveTs1 = new ParamULong("SeqG4ThrRcvyPActiveTs1", 4000ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyPActiveTs1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyPActiveTs1.SetScpiSetCommandArgFormat(
                x =>
                {
                    // Looks up "PollingActiveTsPtn" under "SeqPCIe" on every call, so changing
                    // that enum changes the next step 3 command without rebuilding this model. The
                    // comparison with "TS1" is an exact, case-sensitive string match.
                    if (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1")
                    {
                        return "3," +
                        POLLING_ACTIVE_TS1 + "," +
                        GEN1 + ",#H" +
                        ((int)x).ToString("X5");
                    }
                    else
                    {
                        // Every item text other than exactly "TS1" lands here and sends
                        // POLLING_ACTIVE_EQTS1. The step number, generation and value format match
                        // the TS1 branch.
                        return "3," +
                        POLLING_ACTIVE_EQTS1 + "," +
                        GEN1 + ",#H" +
                        ((int)x).ToString("X5");
                    }
                }
            );

            Add(paramG4ThrRcvyPActiveTs1);

            // With the default 49152, step 4 sends "#H0C000"; the leading zero comes from the
            // five-digit padding.
            Framework.Param.ParamULong paramG4ThrRcvyPConfig= new ParamULong("SeqG4ThrRcvyPConfig", 49152ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyPConfig.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyPConfig.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "4," +
                    POLLING_CONFIGURATION + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyPConfig);

            // Steps 5 to 10 each use a different state constant, all with GEN1.
            Framework.Param.ParamULong paramG4ThrRcvyCLinkwStart = new ParamULong("SeqG4ThrRcvyCLinkwStart", 40ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCLinkwStart.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCLinkwStart.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "5," +
                    CONFIGURATION_LINKWIDTH_START + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCLinkwStart);

            // The default 2 pads to "#H00002".
            Framework.Param.ParamULong paramG4ThrRcvyCLinkwAccept = new ParamULong("SeqG4ThrRcvyCLinkwAccept", 2ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCLinkwAccept.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCLinkwAccept.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "6," +
                    CONFIGURATION_LINKWIDTH_ACCEPT + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCLinkwAccept);

            // The constant written into the string is CONFIGURATIONS_LANE_WAIT, spelled as the
            // base class defines it.
            Framework.Param.ParamULong paramG4ThrRcvyCLaneWait = new ParamULong("SeqG4ThrRcvyCLaneWait", 40ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCLaneWait.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCLaneWait.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "7," +
                    CONFIGURATIONS_LANE_WAIT + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCLaneWait);

            Framework.Param.ParamULong paramG4ThrRcvyCLaneAccept = new ParamULong("SeqG4ThrRcvyCLaneAccept", 2ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCLaneAccept.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCLaneAccept.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "8," +
                    CONFIGURATIONS_LANE_ACCEPT + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCLaneAccept);

            // Step 9 default 48 becomes "#H00030".
            Framework.Param.ParamULong paramG4ThrRcvyCComplete = new ParamULong("SeqG4ThrRcvyCComplete", 48ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCComplete.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCComplete.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "9," +
                    CONFIGURATION_COMPLETE + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCComplete);

            // Step 10 is the last configuration step; the recovery steps start after it.
            Framework.Param.ParamULong paramG4ThrRcvyCIdle = new ParamULong("SeqG4ThrRcvyCIdle", 5ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyCIdle.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyCIdle.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "10," +
                    CONFIGURATION_IDLE + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyCIdle);

            // RECOVERY_RCVR_LOCK is used at steps 11, 14, 16, 19, 22 and 24. The step number and
            // generation are what set these six commands apart, and the _1 to _6 name suffixes
            // keep the parameter names unique.
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_1 = new ParamULong("SeqG4ThrRcvyRRLock_1", 60ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_1.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "11," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_1);

            // RECOVERY_RCVR_CFG_EQTS2 appears again at step 20 with GEN3. This entry is the step
            // 12, GEN1 use.
            Framework.Param.ParamULong paramG4ThrRcvyRRCfgEqts2_1 = new ParamULong("SeqG4ThrRcvyRRCfgEqts2_1", 60ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRCfgEqts2_1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRCfgEqts2_1.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "12," +
                    RECOVERY_RCVR_CFG_EQTS2 + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRCfgEqts2_1);

            // Step 13 is the last step sent with GEN1. Its default 363 formats as "#H0016B".
            Framework.Param.ParamULong paramG4ThrRcvyRSpeed_1 = new ParamULong("SeqG4ThrRcvyRSpeed_1", 363ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRSpeed_1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRSpeed_1.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "13," +
                    RECOVERY_SPEED + "," +
                    GEN1 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRSpeed_1);

            // From step 14 on, the generation field changes to GEN3, even for states already used
            // at GEN1.
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_2 = new ParamULong("SeqG4ThrRcvyRRLock_2", 32ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_2.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_2.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "14," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_2);

            // The default 131072 fills all five hex digits exactly: "#H20000". Step 23 repeats the
            // same state and default with GEN4.
            Framework.Param.ParamULong paramG4ThrRcvyREqPhase1_1 = new ParamULong("SeqG4ThrRcvyREqPhase1_1", 131072ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyREqPhase1_1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyREqPhase1_1.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "15," +
                    RECOVERY_EQUALIZATION_PHASE1 + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyREqPhase1_1);

            // Step 16 reuses the receiver-lock state at GEN3, now with a default of 80
            // ("#H00050").
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_3 = new ParamULong("SeqG4ThrRcvyRRLock_3", 80ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_3.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_3.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "16," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_3);

            // RECOVERY_RCVR_CFG_TS2 is used here at GEN3 and again at step 25 at GEN4.
            Framework.Param.ParamULong paramG4ThrRcvyRRCfgTs2_1 = new ParamULong("SeqG4ThrRcvyRRCfgTs2_1", 32ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRCfgTs2_1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRCfgTs2_1.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "17," +
                    RECOVERY_RCVR_CFG_TS2 + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRCfgTs2_1);

            // The default 1 is sent as "#H00001".
            Framework.Param.ParamULong paramG4ThrRcvyRIdle = new ParamULong("SeqG4ThrRcvyRIdle", 1ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRIdle.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRIdle.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "18," +
                    RECOVERY_IDLE + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRIdle);

            // Steps 19 to 21 follow the same state order as steps 11 to 13 (receiver lock, EQ TS2
            // configuration, speed), but with GEN3 and their own defaults.
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_4 = new ParamULong("SeqG4ThrRcvyRRLock_4", 40ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_4.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_4.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "19," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_4);

            Framework.Param.ParamULong paramG4ThrRcvyRRCfgEqts2_2 = new ParamULong("SeqG4ThrRcvyRRCfgEqts2_2", 40ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRCfgEqts2_2.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRCfgEqts2_2.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "20," +
                    RECOVERY_RCVR_CFG_EQTS2 + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRCfgEqts2_2);

            // Step 21 is the last step sent with GEN3; its default is 5 ("#H00005").
            Framework.Param.ParamULong paramG4ThrRcvyRSpeed_2 = new ParamULong("SeqG4ThrRcvyRSpeed_2", 5ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRSpeed_2.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRSpeed_2.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "21," +
                    RECOVERY_SPEED + "," +
                    GEN3 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRSpeed_2);

            // From step 22 on, every remaining step sends GEN4.
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_5 = new ParamULong("SeqG4ThrRcvyRRLock_5", 2ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_5.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_5.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "22," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN4 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_5);

            // Same state and same 131072 default as step 15; only the step number and GEN4 differ.
            Framework.Param.ParamULong paramG4ThrRcvyREqPhase1_2 = new ParamULong("SeqG4ThrRcvyREqPhase1_2", 131072ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyREqPhase1_2.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyREqPhase1_2.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "23," +
                    RECOVERY_EQUALIZATION_PHASE1 + "," +
                    GEN4 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyREqPhase1_2);

            // Step 24 is the sixth and last use of the receiver-lock state.
            Framework.Param.ParamULong paramG4ThrRcvyRRLock_6 = new ParamULong("SeqG4ThrRcvyRRLock_6", 40ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRLock_6.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRLock_6.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "24," +
                    RECOVERY_RCVR_LOCK + "," +
                    GEN4 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRLock_6);

            // Default 20 becomes "#H00014".
            Framework.Param.ParamULong paramG4ThrRcvyRRCfgTs2_2 = new ParamULong("SeqG4ThrRcvyRRCfgTs2_2", 20ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyRRCfgTs2_2.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyRRCfgTs2_2.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "25," +
                    RECOVERY_RCVR_CFG_TS2 + "," +
                    GEN4 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyRRCfgTs2_2);

            // Step 26 is the second step whose state constant is chosen at build time.
            Framework.Param.ParamULong paramG4ThrRcvyLEMasterTs1 = new ParamULong("SeqG4ThrRcvyLEMasterTs1", 20ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyLEMasterTs1.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyLEMasterTs1.SetScpiSetCommandArgFormat(
                x =>
                {
                    // Reads "LoopbackEntryTsPtn" from the "SeqPCIe" model, a different enum from
                    // the one step 3 reads. Only the exact text "TS1" selects
                    // LOOPBACK_ENTRY_MASTER_TS1; any other text selects
                    // LOOPBACK_ENTRY_MASTER_EQTS1.
                    if (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1")
                    {
                        return "26," +
                        LOOPBACK_ENTRY_MASTER_TS1 + "," +
                        GEN4 + ",#H" +
                        ((int)x).ToString("X5");
                    }
                    else
                    {
                        return "26," +
                        LOOPBACK_ENTRY_MASTER_EQTS1 + "," +
                        GEN4 + ",#H" +
                        ((int)x).ToString("X5");
                    }
                }
            );

            Add(paramG4ThrRcvyLEMasterTs1);

            // Step 27 is the highest step number this constructor registers.
            Framework.Param.ParamULong paramG4ThrRcvyLAMaster = new ParamULong("SeqG4ThrRcvyLAMaster", 1ul, PTN_MAX, PTN_MIN, 1ul);
            paramG4ThrRcvyLAMaster.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:DES");
            paramG4ThrRcvyLAMaster.SetScpiSetCommandArgFormat(
                x =>
                {
                    return "27," +
                    LOOPBACK_ACTIVE_MASTER + "," +
                    GEN4 + ",#H" +
                    ((int)x).ToString("X5");
                }
            );

            Add(paramG4ThrRcvyLAMaster);

            // This entry is not a numbered step and does not use PTN_MAX and PTN_MIN. In those
            // argument positions it passes 508 and 0, with a default of 104.
            Framework.Param.ParamULong paramSeqEndAddress = new ParamULong("SeqEndAddress", 104ul, 508ul, 0ul, 1ul);
            // Uses its own ":LTR:SEQ:END:ADDR" command instead of the step command, with the same
            // LoadCommand and Write settings.
            paramSeqEndAddress.SetScpiSetCommandFormat(
                    Framework.Param.ParamBase.ScpiCmdType.LoadCommand,
                    Framework.Param.ParamBase.ModType.Write, ":LTR:SEQ:END:ADDR");
            paramSeqEndAddress.SetScpiSetCommandArgFormat(
                x =>
                {
                    // The argument has no step, state or generation fields, only "#H" and the
                    // value formatted with "X3". The default 104 gives "#H068" and 508 gives
                    // "#H1FC", so three digits hold every value from 0 through 508.
                    return "#H" + ((int)x).ToString("X3");
                }
            );

            Add(paramSeqEndAddress);

            // Called once, after all 28 Add calls, so any parameter added below this line would
            // not be among the entries present when it runs.
            StoreEnableParams();
        }
    }
}
