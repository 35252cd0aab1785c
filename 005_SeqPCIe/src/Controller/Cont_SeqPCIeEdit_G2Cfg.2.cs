/*
 * Creates a controller over a new Model_SeqPCIeEdit_G2Cfg and attaches its seven SeqG2 parameters,
 * including SeqG2LEChange and SeqG2LEntry5G, to numeric controls on the shared PCIe user control.
 * Each parameter is bound twice, once to a ThrCfg control and once to the matching Mrr control.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G2Cfg : ContBase
    {
        FormMain m_FormMain = (FormMain)Conts.GetMainView();
        /// <summary>
        /// Resolved by name in Conts before the constructor body runs, so the bindings below can
        /// use its controls.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

        public Cont_SeqPCIeEdit_G2Cfg(string key) : base(key, new Model.Model_SeqPCIeEdit_G2Cfg(key))
        {
            AssignControlToParamKey("SeqG2DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDQuiet);
            AssignControlToParamKey("SeqG2DActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDActive);
            AssignControlToParamKey("SeqG2PActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPActive);
            AssignControlToParamKey("SeqG2PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPConfig);
            AssignControlToParamKey("SeqG2LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry);
            AssignControlToParamKey("SeqG2LEChange", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEChange);
            AssignControlToParamKey("SeqG2LEntry5G", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry5G);
            
            // Same seven keys in the same order as the first group, now bound to the Mrr controls;
            // adding or renaming a key means changing both groups.
            AssignControlToParamKey("SeqG2DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDQuietMrr);
            AssignControlToParamKey("SeqG2DActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDActiveMrr);
            AssignControlToParamKey("SeqG2PActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPActiveMrr);
            AssignControlToParamKey("SeqG2PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPConfigMrr);
            AssignControlToParamKey("SeqG2LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntryMrr);
            AssignControlToParamKey("SeqG2LEChange", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEChangeMrr);
            AssignControlToParamKey("SeqG2LEntry5G", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry5GMrr);
        }
    }
}
