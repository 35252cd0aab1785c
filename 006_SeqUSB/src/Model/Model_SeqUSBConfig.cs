/*
 * Declares the sequence configuration parameters and binds each one to a PPG SCPI command where it
 * has one. The model is not saved to XML and sync is off. The sequence states toggle
 * UsbSequenceStart through this model and poll USBCurrentLtssmState.
 */
using Framework;
using Framework.Param;

namespace SeqUSB.Model
{
    class Model_SeqUSBConfig : Framework.ModelBase
    {
        public Model_SeqUSBConfig(string key)
            : base(xmlSave: false, stype: Framework.ModelBase.SyncType.Off, name: key)
        {
            // Written as "0" or "1" by the sequence states; each write is bound to the
            // :LTR:LINK:TRY set command.
            Framework.Param.ParamEnum parmSequenceStart = new ParamEnum("UsbSequenceStart", 0);
            parmSequenceStart.AddItem("OFF", "0"); // Measure test is to stop
            parmSequenceStart.AddItem("ON", "1"); // Measure test is to start
            parmSequenceStart.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:LINK:TRY");
            base.Add(parmSequenceStart);

            Framework.Param.ParamEnum parmBlockReset = new ParamEnum("UsbBlockReset", 1);
            parmBlockReset.AddItem("Enable", "0");
            parmBlockReset.AddItem("Disable", "1");
            parmBlockReset.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":SYST:BLOC:RES");
            base.Add(parmBlockReset);

            Framework.Param.ParamEnum parmSequenceStartSelect = new ParamEnum("UsbSequenceStartSel", 1);
            parmSequenceStartSelect.AddItem("Device", "0");
            parmSequenceStartSelect.AddItem("Host", "1");
            parmSequenceStartSelect.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":LTR:SEQ:STAR:SEL");
            base.Add(parmSequenceStartSelect);

            // BerMonitor has no SCPI command format, so it is held in the model only.
            Framework.Param.ParamEnum parmBerMonitor = new ParamEnum("BerMonitor", 0);
            parmBerMonitor.AddItem("OFF", "0");
            parmBerMonitor.AddItem("ON", "1");
            base.Add(parmBerMonitor);

            Framework.Param.ParamEnum parmAuxOutputSelSet = new ParamEnum("UsbAuxOutputSelSet", 1);
            parmAuxOutputSelSet.AddItem("NCL,64", "NCL,64");
            parmAuxOutputSelSet.AddItem("PATT", "PATT");
            parmAuxOutputSelSet.AddItem("OFF", "OFF");
            parmAuxOutputSelSet.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":OUTP:SYNC:SOUR");
            base.Add(parmAuxOutputSelSet);

            // Query-only parameter starting at "#H00", which is one of the values the sequence
            // measure state treats as not yet training.
            Framework.Param.ParamString parmCurrentLtssmState = new ParamString("USBCurrentLtssmState", "#H00");
            parmCurrentLtssmState.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.PPG, ":LTR:SEQ:LTSS:MON");
            base.Add(parmCurrentLtssmState);
        }
    }
}
