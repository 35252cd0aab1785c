/*
 * Creates a controller over a new Model_SeqPCIeEdit_G3Cfg and attaches its seven SeqG3ThrCfg
 * parameters, including LEChange and LEntry8G, to numeric controls on the shared PCIe user
 * control. Each parameter is bound twice, once to its primary control and once to its Mrr
 * counterpart.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G3Cfg : ContBase
    {
        FormMain m_FormMain = (FormMain)Conts.GetMainView();
        /// <summary>
        /// Resolved by name in Conts during field initialization, which runs before the constructor
        /// body uses it.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

        public Cont_SeqPCIeEdit_G3Cfg(string key) : base(key, new Model.Model_SeqPCIeEdit_G3Cfg(key))
        {
            AssignControlToParamKey("SeqG3ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDQuiet);
            AssignControlToParamKey("SeqG3ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDActive);
            AssignControlToParamKey("SeqG3ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPActive);
            AssignControlToParamKey("SeqG3ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPConfig);
            AssignControlToParamKey("SeqG3ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry);
            AssignControlToParamKey("SeqG3ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEChange);
            AssignControlToParamKey("SeqG3ThrCfgLEntry8G", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry8G);
            
            // The seven keys are repeated in the same order, each now bound to its Mrr control;
            // keep both groups in step when a key is added or renamed.
            AssignControlToParamKey("SeqG3ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDQuietMrr);
            AssignControlToParamKey("SeqG3ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDActiveMrr);
            AssignControlToParamKey("SeqG3ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPActiveMrr);
            AssignControlToParamKey("SeqG3ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPConfigMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntryMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEChangeMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEntry8G", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry8GMrr);
        }
    }
}
