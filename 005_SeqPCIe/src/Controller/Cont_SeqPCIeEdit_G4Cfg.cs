/*
 * Binds the seven G4 threshold configuration parameters of Model_SeqPCIeEdit_G4Cfg to numeric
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
    class Cont_SeqPCIeEdit_G4Cfg : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G4Cfg(String key) :
            base(key, new Model_SeqPCIeEdit_G4Cfg(key))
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
            AssignControlToParamKey("SeqG4ThrCfgDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDQuiet);
            AssignControlToParamKey("SeqG4ThrCfgDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgDActive);
            AssignControlToParamKey("SeqG4ThrCfgPActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPActive);
            AssignControlToParamKey("SeqG4ThrCfgPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgPConfig);
            AssignControlToParamKey("SeqG4ThrCfgLEntry", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntry);
            AssignControlToParamKey("SeqG4ThrCfgLEChange", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEChange);
            // LEntry16G stands where the G3 controller has LEntry8G; the other six keys match the
            // G3 names with G4 in place of G3.
            AssignControlToParamKey("SeqG4ThrCfgLEntry16G", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrCfgLEntry16G);

            // The same seven keys again, in the same order, for the Mrr controls.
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
