/*
 * Builds the editable parameters for a G3 Recovery sequence. The constructor creates nineteen
 * numbered sequence entries plus an end address, each as a ParamULong registered with Add in a
 * fixed order. Every entry is given the PPG command ':LTR:SEQ:DES', and the end address is given
 * ':LTR:SEQ:END:ADDR'. A lambda builds each command argument from the parameter's current value.
 * Each entry argument pairs a slot number with a state constant and a generation constant, both
 * inherited from the base class. StoreEnableParams is called once, after every parameter has been
 * added.
 */
namespace SeqPCIe.Model
{
    /// <summary>
    /// PCIeシーケンスエディットのG3スペックInまたはOutのRecovery条件読出・設定クラス
    /// </summary>
    internal class Model_SeqPCIeEdit_G3Rcvy : Model_SeqPCIeEdit
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Model_SeqPCIeEdit_G3Rcvy(string key)
            : base(key)
        {
            {
                #region シーケンスデータ：Config_G3Rcvy
                // One variable is reused for every parameter, and each block assigns a fresh
                // ParamULong to it. Each block therefore has to call Add before the next
                // assignment, or the earlier object is no longer reachable from here.
                Framework.Param.ParamULong ulg;

                // SeqG3ThrRcvyDQuiet
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyDQuiet", 1000, PTN_MAX, PTN_MIN, 1);
                // All nineteen entries share the command header ':LTR:SEQ:DES'. Only the slot
                // number at the start of the argument tells them apart.
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // The argument is the slot, the state constant, the generation constant, then the
                // value cast to int and written in uppercase hex with at least five digits. For
                // example, the default 1000 is 0x3E8, so the text ends in ',#H003E8'.
                ulg.SetScpiSetCommandArgFormat((x) => { return "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                // Add registers the parameter in this model. The blocks below repeat the same
                // create, format and register pattern, changing only the name, default, slot and
                // constants.
                this.Add(ulg);

                // SeqG3ThrRcvyDActive
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyDActive", 12000, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyPActive
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyPActive", 4000, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) =>
                {
                    // The state constant is chosen each time the argument is formatted, not once
                    // at construction. If the SeqPCIe model's PollingActiveTsPtn enum currently
                    // shows 'TS1', POLLING_ACTIVE_TS1 is used, and any other text gives
                    // POLLING_ACTIVE_EQTS1. Changing that setting therefore changes what this
                    // entry sends, even when its own value is unchanged.
                    return "3," + (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1" ? POLLING_ACTIVE_TS1 : POLLING_ACTIVE_EQTS1)
                                    + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                });
                this.Add(ulg);

                // SeqG3ThrRcvyPConfig
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyPConfig", 49152, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // 49152 is 0xC000, which has four hex digits, so X5 pads it to '#H0C000'.
                ulg.SetScpiSetCommandArgFormat((x) => { return "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCLinkwStart
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCLinkwStart", 40, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "5," + CONFIGURATION_LINKWIDTH_START + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCLinkwAccept
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCLinkwAccept", 2, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "6," + CONFIGURATION_LINKWIDTH_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCLaneWait
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCLaneWait", 40, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "7," + CONFIGURATION_LANE_WAIT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCLaneAccept
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCLaneAccept", 2, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "8," + CONFIGURATION_LANE_ACCEPT + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCComplete
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCComplete", 48, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "9," + CONFIGURATION_COMPLETE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyCIdle
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyCIdle", 5, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "10," + CONFIGURATION_IDLE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRRLock_1
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRRLock_1", 60, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "11," + RECOVERY_RCVR_LOCK + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRRCfgEqts2
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRRCfgEqts2", 60, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "12," + RECOVERY_RCVR_CFG_EQTS2 + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRSpeed
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRSpeed", 363, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "13," + RECOVERY_SPEED + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRRLock_2
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRRLock_2", 32, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // RECOVERY_RCVR_LOCK appears at slots 11, 14 and 16, held by the separate
                // parameters _1, _2 and _3. This entry also switches the generation field from
                // GEN1 to GEN3, and every entry from slot 14 to 19 uses GEN3.
                ulg.SetScpiSetCommandArgFormat((x) => { return "14," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyREqPhase1
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyREqPhase1", 131072, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // 131072 is 0x20000, which fills exactly five hex digits, giving '#H20000'. A
                // value above 0xFFFFF would produce more digits, because X5 sets only a minimum
                // width.
                ulg.SetScpiSetCommandArgFormat((x) => { return "15," + RECOVERY_EQUALIZATION_PHASE1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRRLock_3
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRRLock_3", 80, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "16," + RECOVERY_RCVR_LOCK + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyRRCfgTs2
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyRRCfgTs2", 32, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "17," + RECOVERY_RCVR_CFG_TS2 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyLEMasterTs1
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyLEMasterTs1", 32000, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                // The default 32000 is 0x7D00, so this entry is sent as '18,' plus the constants
                // and '#H07D00'.
                ulg.SetScpiSetCommandArgFormat((x) => { return "18," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqG3ThrRcvyLAMaster
                ulg = new Framework.Param.ParamULong("SeqG3ThrRcvyLAMaster", 1000, PTN_MAX, PTN_MIN, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
                ulg.SetScpiSetCommandArgFormat((x) => { return "19," + LOOPBACK_ACTIVE_MASTER + "," + GEN3 + ",#H" + ((int)x).ToString("X5"); });
                this.Add(ulg);

                // SeqEndAddress
                ulg = new Framework.Param.ParamULong("SeqEndAddress", 72, 508, 0, 1);
                ulg.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
                // The address is written with at least three hex digits. The default 72 is 0x48,
                // sent as '#H048', and 508 is 0x1FC, sent as '#H1FC'.
                ulg.SetScpiSetCommandArgFormat((x) => { return "#H" + ((int)x).ToString("X3"); });
                this.Add(ulg);
                #endregion
            }

            // ディレイ挿入リスト項目の格納
            this.StoreEnableParams();
        }
    }
}
