/*
 * Binds the sixteen G2 recovery parameters of Model_SeqPCIeEdit_G2Rcvy to numeric up-downs on the
 * shared UserControlSeqPCIe. Each key is assigned twice: first to its main control, then to the
 * control with the same name plus Mrr, so every parameter is attached to two up-downs. All the
 * work is done in the constructor, which needs the user control to be registered before it runs.
 */
using Framework;

using ElleVan.View;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;

namespace SeqPCIe.Controller
{
    /// <summary>
    /// Holds no state beyond the two view references set in its constructor.
    /// </summary>
    class Cont_SeqPCIeEdit_G2Rcvy : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G2Rcvy(String key) :
            base(key, new Model_SeqPCIeEdit_G2Rcvy(key))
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
            AssignControlToParamKey("SeqG2ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDQuiet);
            // Keys and control suffixes match one for one here, so adding a parameter means one
            // line in this block and one in the Mrr block.
            AssignControlToParamKey("SeqG2ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDActive);
            AssignControlToParamKey("SeqG2ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPActive);
            AssignControlToParamKey("SeqG2ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPConfig);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCComplete);
            AssignControlToParamKey("SeqG2ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCIdle);
            // The RRLock parameters are two separate keys, _1 and _2, each with its own pair of
            // controls.
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgEqts2);
            AssignControlToParamKey("SeqG2ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRSpeed);
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgTs2);
            AssignControlToParamKey("SeqG2ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyLEMasterTs1);

            // Mrr block: the same sixteen keys in the same order, each paired with its Mrr
            // control.
            AssignControlToParamKey("SeqG2ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDQuietMrr);
            AssignControlToParamKey("SeqG2ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDActiveMrr);
            AssignControlToParamKey("SeqG2ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPActiveMrr);
            AssignControlToParamKey("SeqG2ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPConfigMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwStartMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwAcceptMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneWaitMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneAcceptMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCCompleteMrr);
            AssignControlToParamKey("SeqG2ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCIdleMrr);
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_1Mrr);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgEqts2Mrr);
            AssignControlToParamKey("SeqG2ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRSpeedMrr);
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_2Mrr);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgTs2Mrr);
            AssignControlToParamKey("SeqG2ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyLEMasterTs1Mrr);
        }
    }
}
