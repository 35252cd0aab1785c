/*
 * Binds the seven G3 threshold configuration parameters of Model_SeqPCIeEdit_G3Cfg to numeric
 * up-downs on the shared UserControlSeqPCIe, attaching each key to a main control and to its Mrr
 * twin. The constructor is the only code in the class, and it needs the user control to be
 * registered first.
 */
using Framework;

using ElleVan.View;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G3Cfg : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G3Cfg(String key) :
            base(key, new Model_SeqPCIeEdit_G3Cfg(key))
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
            AssignControlToParamKey("SeqG3ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDQuiet);
            AssignControlToParamKey("SeqG3ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgDActive);
            AssignControlToParamKey("SeqG3ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPActive);
            AssignControlToParamKey("SeqG3ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgPConfig);
            AssignControlToParamKey("SeqG3ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry);
            AssignControlToParamKey("SeqG3ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEChange);
            // This key sits where the G2 controller has LEntry5G and the G4 controller has
            // LEntry16G; the other six keys follow the same naming pattern across all three.
            AssignControlToParamKey("SeqG3ThrCfgLEntry8G", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrCfgLEntry8G);

            // The same seven keys again, in the same order, for the Mrr controls.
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
