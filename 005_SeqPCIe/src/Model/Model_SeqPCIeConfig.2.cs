/*
 * Builds the configuration model for the PCIe sequence feature by registering five parameters on
 * the base model in its constructor. Four of them are given a SCPI set-command header and the
 * Value modification type; BerMonitor gets none. Each enum pairs a display text with a separate
 * value string.
 */
using Framework;
using Framework.Param;

namespace SeqPCIe.Model
{
    class Model_SeqPCIeConfig : ModelBase
    {
        public Model_SeqPCIeConfig(string key)
            :base(false, SyncType.Sync, key)
        {
            // OFF maps to "0" and ON to "1"; the header attached is :LTR:LINK:TRY.
            ParamEnum    SequenceStart = new ParamEnum("SequenceStart", 0);
                         SequenceStart.AddItem("OFF", "0");
                         SequenceStart.AddItem("ON" , "1");
                         SequenceStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:LINK:TRY");
            base.Add(SequenceStart);

            // Text and value run the other way from OFF/ON here: Enable maps to "0" and Disable to
            // "1", so code that compares values must not assume "1" means enabled.
            ParamEnum    BlockReset = new ParamEnum("BlockReset", 1);
                         BlockReset.AddItem("Enable" , "0");
                         BlockReset.AddItem("Disable", "1");
                         BlockReset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":SYST:BLOC:RES");
            base.Add(BlockReset);

            // The default "#H00" matches the INITIAL code in the edit models; this param uses
            // NoborrowOrNaked where the others use NoborrowNaked.
            ParamString  CurrentLtssmState = new ParamString("PCIeCurrentLtssmState", "#H00");
                         CurrentLtssmState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowOrNaked, ParamBase.ModType.Value, ":LTR:SEQ:LTSS:MON");
            base.Add(CurrentLtssmState);

            // No SCPI set format is attached, unlike the other four params in this model.
            ParamEnum    BerMonitor = new ParamEnum("BerMonitor", 0);
                         BerMonitor.AddItem("OFF", "0");
                         BerMonitor.AddItem("ON" , "1");
            base.Add(BerMonitor);
            
            // Each value equals its text, including "NCL,64", whose comma stays inside the one
            // value string.
            ParamEnum    AuxOutputSelSet = new ParamEnum("AuxOutputSelSet", 1);
                         AuxOutputSelSet.AddItem("NCL,64", "NCL,64");
                         AuxOutputSelSet.AddItem("PATT"  , "PATT"  );
                         AuxOutputSelSet.AddItem("OFF"   , "OFF"   );
                         AuxOutputSelSet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":OUTP:SYNC:SOUR");
            base.Add(AuxOutputSelSet);

        }
    }
}
