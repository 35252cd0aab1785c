/*
 * Binds the seven G3 configuration parameters of a Model_SeqPCIeEdit_G3Cfg to numeric inputs on
 * the shared UserControlSeqPCIe, all in the constructor. Each key is bound first to a main control
 * and then to its Mrr counterpart, so fourteen calls cover seven keys.
 */
using System.Windows.Forms;
using Keysight.Visa;
using ScpiMessageID;

using ElleVan;
using ElleVan.View;

using Framework;
using Framework.Param;

using SeqPCIe.View;




namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G3Cfg : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G3Cfg(string key)
            : base(key, new Model.Model_SeqPCIeEdit_G3Cfg(key))
        {
            // The main view and the user control are looked up in Conts and cast, and a wrong type
            // throws InvalidCastException.
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            //---------------- UC
            AssignControlToParamKey("SeqG3ThrCfgDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDQuite);
            // Unlike the G2 configuration keys, these keys keep the ThrCfg segment that appears in
            // the control names.
            AssignControlToParamKey("SeqG3ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDActive);

            AssignControlToParamKey("SeqG3ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPActive);
            AssignControlToParamKey("SeqG3ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPConfig);
            AssignControlToParamKey("SeqG3ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry);
            AssignControlToParamKey("SeqG3ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEChange);
            // LEntry8G takes the place that the G2 set gives to LEntry5G.
            AssignControlToParamKey("SeqG3ThrCfgLEntry8G", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry8G);

            // This mirror group follows the same key order as the group above.
            AssignControlToParamKey("SeqG3ThrCfgDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDQuiteMrr);
            AssignControlToParamKey("SeqG3ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDActiveMrr);

            AssignControlToParamKey("SeqG3ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPActiveMrr);
            AssignControlToParamKey("SeqG3ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPConfigMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntryMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEChangeMrr);
            AssignControlToParamKey("SeqG3ThrCfgLEntry8G", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry8GMrr);
        }
    }
}
