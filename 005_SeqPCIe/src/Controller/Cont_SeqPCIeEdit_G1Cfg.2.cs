/*
 * Creates a controller over a new Model_SeqPCIeEdit_G1Cfg and attaches each of its five SeqG1
 * parameters to two numeric controls on the shared PCIe user control: a primary control and its
 * Mrr counterpart.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G1Cfg : ContBase
    {
        FormMain m_FormMain = (FormMain)(Conts.GetMainView());
        /// <summary>
        /// Field initializers run before the constructor body, so this control is already resolved
        /// when the bindings below use it.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

        public Cont_SeqPCIeEdit_G1Cfg(string key) : base(key, new Model.Model_SeqPCIeEdit_G1Cfg(key))
        {
            AssignControlToParamKey("SeqG1DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuiet);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActive);
            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActive);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfig);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntry);
            
            // These calls repeat the five keys above in the same order, attaching each parameter
            // to its Mrr control as well; a new key needs a call in both groups.
            AssignControlToParamKey("SeqG1DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuietMrr);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActiveMrr);
            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActiveMrr);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfigMrr);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntryMrr);
        }
    }
}
