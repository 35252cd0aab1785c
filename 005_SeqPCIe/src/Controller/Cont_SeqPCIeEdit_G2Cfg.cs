/*
 * Binds the seven G2 sequence parameters of Model_SeqPCIeEdit_G2Cfg to numeric up-downs on the
 * shared UserControlSeqPCIe, each key to a main control and to its Mrr counterpart. Only the
 * constructor does any work, and it needs the user control to be registered before it runs.
 */
using Framework;

using ElleVan.View;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G2Cfg : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G2Cfg(String key) :
            base(key, new Model_SeqPCIeEdit_G2Cfg(key))
        {
            //
            // このウィンドウが保持するユーザコントロールとのコネクションを作成する
            //
            m_FormMain = (FormMain)Framework.Conts.GetMainView();
            // Lookup by registry name; if a control of another type is registered under this name,
            // the cast throws.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Framework.Conts.GetUserControl("UserControlSeqPCIe");

            // ControlとParamを一致させる（Enable or disable textbox）
            // textbox value transfered to Model
            AssignControlToParamKey("SeqG2DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDQuiet);
            // The parameter keys here are named SeqG2… without the ThrCfg part that the control
            // names carry; binding goes by the key string, so the two names need not match.
            AssignControlToParamKey("SeqG2DActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgDActive);
            AssignControlToParamKey("SeqG2PActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPActive);
            AssignControlToParamKey("SeqG2PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgPConfig);
            AssignControlToParamKey("SeqG2LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry);
            AssignControlToParamKey("SeqG2LEChange", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEChange);
            AssignControlToParamKey("SeqG2LEntry5G", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrCfgLEntry5G);

            // Second pass over the same seven keys in the same order, this time with the Mrr
            // controls.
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
