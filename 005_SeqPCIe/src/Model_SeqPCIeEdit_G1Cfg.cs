/*
 * Registers the parameters of a six-step sequence with the base model, each step being a numeric
 * value that is sent to the ":LTR:SEQ:DES" set command. The constructor gives each parameter a
 * command and a lambda that builds its argument as step number, state constant, GEN1 and the value
 * in hex, then adds the parameter. Steps 3 and 5 choose their state constant by reading an enum in
 * the "SeqPCIe" model each time the argument is built. An end-address parameter for
 * ":LTR:SEQ:END:ADDR" is added last, and StoreEnableParams runs only after every Add.
 */
namespace SeqPCIe
.Model
{
    /// <summary>
    /// G1シーケンス設定Model(編集)
    /// </summary>
    class Model_SeqPCIeEdit_G1Cfg : Model_SeqPCIeEdit
    {
        /// <summary>ScpiSetArgFormat デリゲート。</summary>
        static Framework.Param.ParamNum.ScpiSetArgFormat fd = null;

        //-------------------------------------------------------------------------
        // 公開メソッド
        //-------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">使用するキー</param>
        public Model_SeqPCIeEdit_G1Cfg(string key) : base(key)
        {
            // パラメータ初期化
            Framework.Param.ParamULong SeqG1DQuiet = new Framework.Param.ParamULong("SeqG1DQuiet", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1DQuiet.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The argument has four comma-separated fields: step number, state constant,
            // generation constant, and "#H" followed by the value in at least five upper-case hex
            // digits. The default 1000 (0x3E8) gives "1," + DETECT_QUIET + "," + GEN1 +
            // ",#H003E8".
            SeqG1DQuiet.SetScpiSetCommandArgFormat((x) => { return "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG1DQuiet);

            Framework.Param.ParamULong SeqG1DActive = new Framework.Param.ParamULong("SeqG1DActive", 12000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1DActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG1DActive.SetScpiSetCommandArgFormat((x) => { return "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG1DActive);

            Framework.Param.ParamULong SeqG1PActive = new Framework.Param.ParamULong("SeqG1PActive", 1100ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1PActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG1PActive.SetScpiSetCommandArgFormat((x) => { 
            // The enum is read on every call to the lambda rather than once at construction, so a
            // later change to PollingActiveTsPtn changes the state that is sent. Only the exact
            // text "TS1" selects POLLING_ACTIVE_TS1; any other item text selects the EQTS1
            // constant.
            if (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1")
            {
                return "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            }
            else
            {
                return "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            }
                });

            base.Add(SeqG1PActive);

            // The default 49152 (0xC000) is sent as #H0C000.
            Framework.Param.ParamULong SeqG1PConfig = new Framework.Param.ParamULong("SeqG1PConfig", 49152ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1PConfig.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG1PConfig.SetScpiSetCommandArgFormat((x) => { return "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG1PConfig);

            Framework.Param.ParamULong SeqG1LEntry = new Framework.Param.ParamULong("SeqG1LEntry", 20ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1LEntry.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG1LEntry.SetScpiSetCommandArgFormat((x) => {
                // This makes the same per-call choice as step 3, but it is driven by
                // LoopbackEntryTsPtn.
                if (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1")
                {
                    return "5," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
                else
                {
                    return "5," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
            });

            base.Add(SeqG1LEntry);

            Framework.Param.ParamULong SeqG1LActive = new Framework.Param.ParamULong("SeqG1LActive", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG1LActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG1LActive.SetScpiSetCommandArgFormat((x) => {return "6," + LOOPBACK_ACTIVE_MASTER + "," + GEN1 + ",#H" + ((int)x).ToString("X5");});

            base.Add(SeqG1LActive);

            // Unlike the step parameters, this one is given 508ul and 0ul in place of PTN_MAX and
            // PTN_MIN.
            Framework.Param.ParamULong SeqEndAddress = new Framework.Param.ParamULong("SeqEndAddress", 20ul, 508ul, 0ul, 1ul);
            SeqEndAddress.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // Three hex digits are enough for 508 ("1FC"). The default 20 becomes "#H014".
            SeqEndAddress.SetScpiSetCommandArgFormat((x) => {return "#H" + ((int)x).ToString("X3");});

            // All seven parameters are added before StoreEnableParams below, so each one is
            // already registered when that call runs.
            base.Add(SeqEndAddress);

            // Enableが必要なパラメータの記憶
            StoreEnableParams();
        }
    }
}
