/*
 * Binds the seven G2 configuration parameters of a Model_SeqPCIeEdit_G2Cfg to numeric inputs on
 * the shared UserControlSeqPCIe, all in the constructor. Every key goes to two controls, a main
 * one and its Mrr counterpart, so both sets map to the same parameter.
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
    class Cont_SeqPCIeEdit_G2Cfg : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G2Cfg(string key)
            : base(key, new Model.Model_SeqPCIeEdit_G2Cfg(key))
        {
            // Both views come from Conts by lookup, and the casts throw InvalidCastException if an
            // object of a different type is registered.
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            //---------------- UC
            AssignControlToParamKey("SeqG2DQuite", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDQuite);
            // The keys omit the ThrCfg segment that the control names carry, so match bindings by
            // key text, not by control name.
            AssignControlToParamKey("SeqG2DActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDActive);

            AssignControlToParamKey("SeqG2PActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPActive);
            AssignControlToParamKey("SeqG2PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPConfig);
            AssignControlToParamKey("SeqG2LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry);
            AssignControlToParamKey("SeqG2LEChange", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEChange);
            // LEChange and LEntry5G are the two keys this set has beyond the G1 set.
            AssignControlToParamKey("SeqG2LEntry5G", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry5G);

            // The mirror bindings repeat the seven keys in the same order.
            AssignControlToParamKey("SeqG2DQuite", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDQuiteMrr);
            AssignControlToParamKey("SeqG2DActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDActiveMrr);

            AssignControlToParamKey("SeqG2PActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPActiveMrr);
            AssignControlToParamKey("SeqG2PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPConfigMrr);
            AssignControlToParamKey("SeqG2LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntryMrr);
            AssignControlToParamKey("SeqG2LEChange", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEChangeMrr);
            AssignControlToParamKey("SeqG2LEntry5G", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry5GMrr);
        }
    }
}
