/*
 * Builds a single-step sequence: one loopback-active pattern count at step 1, plus the end
 * address.
 */
using Framework.Param;

namespace SeqPCIe.Model
{
    class Model_SeqPCIeEdit_PtnOnly : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_PtnOnly(string key) : base(key)
        {
            var SeqTestPattern = new ParamULong("SeqTestPattern", PTN_MIN, PTN_MAX, PTN_MIN, 1);
            SeqTestPattern.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":LTR:SEQ:DES");
            // Unlike G4Cfg, the generation field comes from OperationBitrate's current item index,
            // read at format time, rather than a fixed GEN constant. With index 3 and a count of
            // 1000, the argument is "1,#H64,3,#H003E8".
            SeqTestPattern.SetScpiSetCommandArgFormat(x => ("1," + LOOPBACK_ACTIVE_MASTER + "," + Framework.Models.GetParamEnum("SeqPCIe", "OperationBitrate").GetItemIndex() + ",#H" + ((int)x).ToString("X5")));
            Add(SeqTestPattern);

            var SeqEndAddress = new ParamULong("SeqEndAddress", 0, 508, 0, 1);
            SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.S_ONLY,
                ParamBase.ModType.PPG,
                ":LTR:SEQ:END:ADDR");
            // This uses the same three-digit hex form as in G4Cfg, so 0 sends "#H000".
            SeqEndAddress.SetScpiSetCommandArgFormat(x => "#H" + ((int)x).ToString("X3"));
            Add(SeqEndAddress);

            StoreEnableParams();
        }

    } // Model_SeqPCIeEdit_PtnOnly
}
