/*
 * Registers the parameters of an eight-step sequence the same way as the G1 model does. Each
 * numeric step parameter gets the ":LTR:SEQ:DES" set command and a lambda that renders step
 * number, state constant, generation constant and a five-digit hex value, and is then added to the
 * base model. Steps 3, 5 and 7 pick their state constant from enums in the "SeqPCIe" model when
 * the argument is built. An end-address parameter for ":LTR:SEQ:END:ADDR" follows, and
 * StoreEnableParams runs only after every Add.
 */
using Framework.Param;

namespace SeqPCIe
.Model
{
    /// <summary>
    /// G2シーケンス設定Model(編集)
    /// </summary>
    class Model_SeqPCIeEdit_G2Cfg : Model_SeqPCIeEdit
    {
        /// <summary>ScpiSetArgFormat デリゲート。</summary>
        static Framework.Param.ParamNum.ScpiSetArgFormat fl = null;

        //-------------------------------------------------------------------------
        // 公開メソッド
        //-------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">使用するキー</param>
        public Model_SeqPCIeEdit_G2Cfg(string key) : base(key)
        {
            // パラメータ初期化
            Framework.Param.ParamULong SeqG2DQuiet = new Framework.Param.ParamULong("SeqG2DQuiet", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2DQuiet.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Steps 1 to 6 send GEN1 in their argument even in this model. Only steps 7 and 8
            // below switch to GEN2, so the generation field follows the step, not the class.
            SeqG2DQuiet.SetScpiSetCommandArgFormat((x) => { return "1," + DETECT_QUIET + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG2DQuiet);

            // The default 12000 (0x2EE0) is sent as #H02EE0.
            Framework.Param.ParamULong SeqG2DActive = new Framework.Param.ParamULong("SeqG2DActive", 12000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2DActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG2DActive.SetScpiSetCommandArgFormat((x) => { return "2," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG2DActive);

            Framework.Param.ParamULong SeqG2PActive = new Framework.Param.ParamULong("SeqG2PActive", 1100ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2PActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG2PActive.SetScpiSetCommandArgFormat((x) => { 
            // The enum is looked up on every formatting call, so the state constant follows the
            // current PollingActiveTsPtn choice. Anything other than the exact text "TS1" falls
            // through to POLLING_ACTIVE_EQTS1.
            if (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1")
            {
                return "3," + POLLING_ACTIVE_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            }
            else
            {
                return "3," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
            }
                });

            base.Add(SeqG2PActive);

            Framework.Param.ParamULong SeqG2PConfig = new Framework.Param.ParamULong("SeqG2PConfig", 49152ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2PConfig.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG2PConfig.SetScpiSetCommandArgFormat((x) => { return "4," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG2PConfig);

            Framework.Param.ParamULong SeqG2LEntry = new Framework.Param.ParamULong("SeqG2LEntry", 20ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2LEntry.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            SeqG2LEntry.SetScpiSetCommandArgFormat((x) => {
                // Steps 5 and 7 both read LoopbackEntryTsPtn when they are formatted, so this one
                // setting decides the entry state for both. The two steps differ only in step
                // number and generation field.
                if (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1")
                {
                    return "5," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
                else
                {
                    return "5," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                }
            });

            base.Add(SeqG2LEntry);

            Framework.Param.ParamULong SeqG2LEChange = new Framework.Param.ParamULong("SeqG2LEChange", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2LEChange.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 6 has a fixed state constant, LOOPBACK_ENTRY_MASTER_CHANG, with no pattern
            // choice.
            SeqG2LEChange.SetScpiSetCommandArgFormat((x) => { return "6," + LOOPBACK_ENTRY_MASTER_CHANG + "," + GEN1 + ",#H" + ((int)x).ToString("X5"); });

            base.Add(SeqG2LEChange);

            Framework.Param.ParamULong SeqG2LEntry5G = new Framework.Param.ParamULong("SeqG2LEntry5G", 35000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2LEntry5G.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // The default 35000 (0x88B8) yields "7," + the chosen state + "," + GEN2 + ",#H088B8".
            SeqG2LEntry5G.SetScpiSetCommandArgFormat((x) => {
                if (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1")
                {
                    return "7," + LOOPBACK_ENTRY_MASTER_TS1 + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                }
                else
                {
                    return "7," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                }
            });

            base.Add(SeqG2LEntry5G);

            Framework.Param.ParamULong SeqG2LActive = new Framework.Param.ParamULong("SeqG2LActive", 1000ul, PTN_MAX, PTN_MIN, 1ul);
            SeqG2LActive.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:DES");
            // Step 8 is the highest step number this model uses, and it keeps the GEN2 field.
            SeqG2LActive.SetScpiSetCommandArgFormat((x) => {return "8," + LOOPBACK_ACTIVE_MASTER + "," + GEN2 + ",#H" + ((int)x).ToString("X5");});

            base.Add(SeqG2LActive);

            // This parameter has the same name as its counterpart in the G1 model, but its default
            // is 28 instead of 20. It keeps the limits 508ul and 0ul.
            Framework.Param.ParamULong SeqEndAddress = new Framework.Param.ParamULong("SeqEndAddress", 28ul, 508ul, 0ul, 1ul);
            SeqEndAddress.SetScpiSetCommandFormat(Framework.Param.ParamBase.ScpiCmdType.S_ONLY, Framework.Param.ParamBase.ModType.PPG, ":LTR:SEQ:END:ADDR");
            // Three hex digits cover every value up to 508. The default 28 is sent as #H01C.
            SeqEndAddress.SetScpiSetCommandArgFormat((x) => {return "#H" + ((int)x).ToString("X3");});

            // All nine parameters are added before StoreEnableParams below, so each one is already
            // registered when that call runs.
            base.Add(SeqEndAddress);

            // Enableが必要なパラメータの記憶
            StoreEnableParams();
        }
    }
}
