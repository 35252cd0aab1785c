/*
 * Builds the editable parameter set for a fixed sequence of 27 numbered steps plus an end address;
 * each value is sent to the PPG module as a set-only SCPI command. The constructor repeats one
 * pattern per parameter: create a ParamULong with a name and default, attach a lambda that turns
 * the value into the command argument, and Add it to the model. Every step writes ':LTR:SEQ:DES'
 * with its step index, a state constant and a generation constant, followed by the value in hex.
 * StoreEnableParams is called once, after all 28 parameters are added. The lambdas run when an
 * argument is built, so step 3 follows the SeqPCIe model's PollingActiveTsPtn setting at that
 * moment.
 */
using System.Windows.Forms;

using Framework;
using Framework.Param;

using ElleVan;

namespace SeqPCIe.Model
{
    /// <summary>
    /// The state constants, the GEN constants, PTN_MAX, PTN_MIN, Add and StoreEnableParams used
    /// below all come from Model_SeqPCIeEdit. This class only decides which steps exist, their
    /// index order, their generation and their default values.
    /// </summary>
    class Model_SeqPCIeEdit_G4Rcvy : Model_SeqPCIeEdit
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">擬似キー(必ず”Model_”で始める)</param>
        public Model_SeqPCIeEdit_G4Rcvy(string key)
            : base(key)
        {

            // Each step parameter gets PTN_MAX and PTN_MIN from the base class as its limits, so
            // all 27 steps share one range. Only SeqEndAddress at the end uses literal limits.
            ParamULong oSeqG4ThrRcvyDQuiet = new ParamULong("SeqG4ThrRcvyDQuiet", 1000, PTN_MAX, PTN_MIN, 1);
            // This is the set command for the PPG module, registered with ScpiCmdType.S_ONLY. The
            // same command string serves every step, so the index at the start of the argument is
            // the only thing that says which step is written.
            oSeqG4ThrRcvyDQuiet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Argument layout is "index,state,generation,#H" followed by the value as at least
            // five upper-case hex digits. With the default 1000, (int)1000 is 0x3E8, X5 pads it to
            // "003E8", and the argument ends in ",#H003E8".
            oSeqG4ThrRcvyDQuiet.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            // Parameters are added in step-index order, 1 through 27, with SeqEndAddress last.
            Add(oSeqG4ThrRcvyDQuiet);

            ParamULong SeqG4ThrRcvyDActive = new ParamULong("SeqG4ThrRcvyDActive", 12000, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyDActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 2 has default 12000, which is 0x2EE0, so the value is sent as "#H02EE0".
            SeqG4ThrRcvyDActive.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyDActive);

            ParamULong SeqG4ThrRcvyPActiveTs1 = new ParamULong("SeqG4ThrRcvyPActiveTs1", 4000, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyPActiveTs1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 3 is the only step whose state constant is chosen at format time. It reads the
            // item text of the PollingActiveTsPtn enum in the SeqPCIe model each time the argument
            // is built. The text "TS1" selects POLLING_ACTIVE_TS1; any other text selects
            // POLLING_ACTIVE_EQTS1. Changing that other setting changes what step 3 sends, even
            // though this parameter's own value stays the same.
            SeqG4ThrRcvyPActiveTs1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ? ("3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5")) : ("3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5")); }));
            Add(SeqG4ThrRcvyPActiveTs1);

            ParamULong SeqG4ThrRcvyPConfig = new ParamULong("SeqG4ThrRcvyPConfig", 49152, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyPConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 4 has default 49152, which is 0xC000, so it is sent as "#H0C000", with one
            // leading zero added by X5.
            SeqG4ThrRcvyPConfig.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyPConfig);

            ParamULong SeqG4ThrRcvyCLinkwStart = new ParamULong("SeqG4ThrRcvyCLinkwStart", 40, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCLinkwStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Steps 5 through 10 cover the configuration states. Like steps 1 to 4, they are
            // tagged GEN1.
            SeqG4ThrRcvyCLinkwStart.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "5," + CONFIGURATION_LINKWIDTH_START + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCLinkwStart);

            ParamULong SeqG4ThrRcvyCLinkwAccept = new ParamULong("SeqG4ThrRcvyCLinkwAccept", 2, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCLinkwAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyCLinkwAccept.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "6," + CONFIGURATION_LINKWIDTH_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCLinkwAccept);

            ParamULong SeqG4ThrRcvyCLaneWait = new ParamULong("SeqG4ThrRcvyCLaneWait", 40, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCLaneWait.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyCLaneWait.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "7," + CONFIGURATION_LANE_WAIT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCLaneWait);

            ParamULong SeqG4ThrRcvyCLaneAccept = new ParamULong("SeqG4ThrRcvyCLaneAccept", 2, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCLaneAccept.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyCLaneAccept.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "8," + CONFIGURATION_LANE_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCLaneAccept);

            // Step 9 has default 48, which is 0x30, so it is sent as "#H00030".
            ParamULong SeqG4ThrRcvyCComplete = new ParamULong("SeqG4ThrRcvyCComplete", 48, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCComplete.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyCComplete.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "9," + CONFIGURATION_COMPLETE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCComplete);

            ParamULong SeqG4ThrRcvyCIdle = new ParamULong("SeqG4ThrRcvyCIdle", 5, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyCIdle.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyCIdle.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "10," + CONFIGURATION_IDLE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyCIdle);

            ParamULong SeqG4ThrRcvyRRLock_1 = new ParamULong("SeqG4ThrRcvyRRLock_1", 60, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 11 is the first recovery-lock step. The same RECOVERY_RCVR_LOCK constant
            // appears again at steps 14, 16, 19, 22 and 24, so the index, not the state,
            // identifies each occurrence. Steps 11 to 13 are still GEN1.
            SeqG4ThrRcvyRRLock_1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "11," + RECOVERY_RCVR_LOCK + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_1);

            ParamULong SeqG4ThrRcvyRRCfgEqts2_1 = new ParamULong("SeqG4ThrRcvyRRCfgEqts2_1", 60, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRCfgEqts2_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRCfgEqts2_1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "12," + RECOVERY_RCVR_CFG_EQTS2 + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRCfgEqts2_1);

            ParamULong SeqG4ThrRcvyRSpeed_1 = new ParamULong("SeqG4ThrRcvyRSpeed_1", 363, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRSpeed_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 13 has default 363, which is 0x16B, so it is sent as "#H0016B".
            SeqG4ThrRcvyRSpeed_1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "13," + RECOVERY_SPEED + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRSpeed_1);

            ParamULong SeqG4ThrRcvyRRLock_2 = new ParamULong("SeqG4ThrRcvyRRLock_2", 32, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // From step 14, the generation constant changes to GEN3 and stays there through step
            // 21.
            SeqG4ThrRcvyRRLock_2.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "14," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_2);

            ParamULong SeqG4ThrRcvyREqPhase1_1 = new ParamULong("SeqG4ThrRcvyREqPhase1_1", 131072, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyREqPhase1_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The default 131072 is 0x20000, exactly five hex digits, so "#H20000" gets no
            // padding. X5 sets a minimum width, so a larger value gives a longer hex string
            // instead of being cut to five digits.
            SeqG4ThrRcvyREqPhase1_1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "15," + RECOVERY_EQUALIZATION_PHASE1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyREqPhase1_1);

            ParamULong SeqG4ThrRcvyRRLock_3 = new ParamULong("SeqG4ThrRcvyRRLock_3", 80, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_3.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRLock_3.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "16," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_3);

            ParamULong SeqG4ThrRcvyRRCfgTs2_1 = new ParamULong("SeqG4ThrRcvyRRCfgTs2_1", 32, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRCfgTs2_1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 17 uses RECOVERY_RCVR_CFG_TS2. Steps 12 and 20 use RECOVERY_RCVR_CFG_EQTS2
            // instead.
            SeqG4ThrRcvyRRCfgTs2_1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "17," + RECOVERY_RCVR_CFG_TS2 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRCfgTs2_1);

            ParamULong SeqG4ThrRcvyRIdle = new ParamULong("SeqG4ThrRcvyRIdle", 1, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRIdle.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 18 has default 1, which is sent as "#H00001".
            SeqG4ThrRcvyRIdle.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "18," + RECOVERY_IDLE + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRIdle);

            ParamULong SeqG4ThrRcvyRRLock_4 = new ParamULong("SeqG4ThrRcvyRRLock_4", 40, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_4.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRLock_4.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "19," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_4);

            ParamULong SeqG4ThrRcvyRRCfgEqts2_2 = new ParamULong("SeqG4ThrRcvyRRCfgEqts2_2", 40, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRCfgEqts2_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRCfgEqts2_2.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "20," + RECOVERY_RCVR_CFG_EQTS2 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRCfgEqts2_2);

            ParamULong SeqG4ThrRcvyRSpeed_2 = new ParamULong("SeqG4ThrRcvyRSpeed_2", 5, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRSpeed_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 21 is the last GEN3 step. Its default of 5 is sent as "#H00005".
            SeqG4ThrRcvyRSpeed_2.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "21," + RECOVERY_SPEED + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRSpeed_2);

            ParamULong SeqG4ThrRcvyRRLock_5 = new ParamULong("SeqG4ThrRcvyRRLock_5", 2, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_5.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // From step 22, the generation constant is GEN4 for the remaining steps, 22 through
            // 27.
            SeqG4ThrRcvyRRLock_5.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "22," + RECOVERY_RCVR_LOCK + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_5);

            ParamULong SeqG4ThrRcvyREqPhase1_2 = new ParamULong("SeqG4ThrRcvyREqPhase1_2", 131072, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyREqPhase1_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 23 repeats step 15's state and default, 131072 or "#H20000", but with GEN4
            // instead of GEN3.
            SeqG4ThrRcvyREqPhase1_2.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "23," + RECOVERY_EQUALIZATION_PHASE1 + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyREqPhase1_2);

            ParamULong SeqG4ThrRcvyRRLock_6 = new ParamULong("SeqG4ThrRcvyRRLock_6", 40, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRLock_6.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRLock_6.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "24," + RECOVERY_RCVR_LOCK + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRLock_6);

            ParamULong SeqG4ThrRcvyRRCfgTs2_2 = new ParamULong("SeqG4ThrRcvyRRCfgTs2_2", 20, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyRRCfgTs2_2.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG4ThrRcvyRRCfgTs2_2.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "25," + RECOVERY_RCVR_CFG_TS2 + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyRRCfgTs2_2);

            ParamULong SeqG4ThrRcvyLEMasterTs1 = new ParamULong("SeqG4ThrRcvyLEMasterTs1", 20, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyLEMasterTs1.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Steps 26 and 27 are the loopback states and close the sequence. Step 27 is the
            // highest index sent with ':LTR:SEQ:DES'.
            SeqG4ThrRcvyLEMasterTs1.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "26," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyLEMasterTs1);

            ParamULong SeqG4ThrRcvyLAMaster = new ParamULong("SeqG4ThrRcvyLAMaster", 1, PTN_MAX, PTN_MIN, 1);
            SeqG4ThrRcvyLAMaster.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 27 has default 1, so it is sent as "27," followed by LOOPBACK_ACTIVE_MASTER,
            // GEN4 and ",#H00001".
            SeqG4ThrRcvyLAMaster.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "27," + LOOPBACK_ACTIVE_MASTER + "," + GEN4 + ",#H" + ((int)x).ToString("X5"); }));
            Add(SeqG4ThrRcvyLAMaster);

            // SeqEndAddress uses the literal limits 508 and 0 rather than the PTN constants, with
            // a default of 104. It is written with its own command, not with ':LTR:SEQ:DES'.
            ParamULong SeqEndAddress = new ParamULong("SeqEndAddress", 104, 508, 0, 1);
            SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // Here the argument is only "#H" and the value as at least three hex digits, with no
            // index or state prefix. The default 104 is 0x68 and is sent as "#H068". The limit 508
            // is 0x1FC and is sent as "#H1FC", so values in this range stay within three digits.
            SeqEndAddress.SetScpiSetCommandArgFormat(new ParamNum.ScpiSetArgFormat(x => { return "#H" + ((int)x).ToString("X3"); }));
            Add(SeqEndAddress);

            // This is called after the last Add, so every parameter created above is already in
            // the model when it runs.
            StoreEnableParams();
        }
    }
}
