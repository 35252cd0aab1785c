/*
 * Binds the five G1 sequence parameters of Model_SeqPCIeEdit_G1Cfg to numeric up-down controls on
 * the shared UserControlSeqPCIe, attaching each key to two controls. All the work happens in the
 * constructor; the class adds no methods of its own.
 */
using Framework;

using ElleVan.View;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G1Cfg : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G1Cfg(String key) :
            base(key, new Model_SeqPCIeEdit_G1Cfg(key))
        {
            //
            // このウィンドウが保持するユーザコントロールとのコネクションを作成する
            //
            m_FormMain = (FormMain)Framework.Conts.GetMainView();
            // The user control is looked up by name and cast, so it must already be registered as
            // UserControlSeqPCIe when this controller is built.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Framework.Conts.GetUserControl("UserControlSeqPCIe");

            // ControlとParamを一致させる（Enable or disable textbox）
            // textbox value transfered to Model
            AssignControlToParamKey("SeqG1DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuiet);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActive);
            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActive);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfig);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntry);

            // Each key above is assigned again to its Mrr control, so one parameter ends up
            // attached to two up-downs.
            AssignControlToParamKey("SeqG1DQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuietMrr);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActiveMrr);
            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActiveMrr);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfigMrr);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntryMrr);
        }
    }
}
