/*
 * Creates a controller over a new Model_SeqPCIeEdit_G4Cfg and attaches its seven SeqG4ThrCfg
 * parameters, including LEChange and LEntry16G, to numeric controls on the shared PCIe user
 * control. Each parameter is bound twice, once to its primary control and once to its Mrr
 * counterpart.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G4Cfg : ContBase
    {
        FormMain m_FormMain = (FormMain)Conts.GetMainView();
        /// <summary>
        /// Resolved by name in Conts during field initialization, which runs before the constructor
        /// body uses it.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

        public Cont_SeqPCIeEdit_G4Cfg(string key) : base(key, new Model.Model_SeqPCIeEdit_G4Cfg(key))
        {
            AssignControlToParamKey("SeqG4ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDQuiet);
            AssignControlToParamKey("SeqG4ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDActive);
            AssignControlToParamKey("SeqG4ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPActive);
            AssignControlToParamKey("SeqG4ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPConfig);
            AssignControlToParamKey("SeqG4ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntry);
            AssignControlToParamKey("SeqG4ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEChange);
            AssignControlToParamKey("SeqG4ThrCfgLEntry16G", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntry16G);
            
            // The seven keys are repeated in the same order, each now bound to its Mrr control;
            // keep both groups in step when a key is added or renamed.
            AssignControlToParamKey("SeqG4ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDQuietMrr);
            AssignControlToParamKey("SeqG4ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDActiveMrr);
            AssignControlToParamKey("SeqG4ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPActiveMrr);
            AssignControlToParamKey("SeqG4ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPConfigMrr);
            AssignControlToParamKey("SeqG4ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntryMrr);
            AssignControlToParamKey("SeqG4ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEChangeMrr);
            AssignControlToParamKey("SeqG4ThrCfgLEntry16G", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntry16GMrr);
        }
    }
}
