/*
 * Creates a controller over a new Model_SeqPCIeEdit_G2Rcvy and attaches its sixteen SeqG2ThrRcvy
 * parameters to numeric controls on the shared PCIe user control. The keys fall into three groups
 * by name: four D/P keys, six C keys and six R/LE keys. The whole set is bound twice, first to the
 * primary controls and then to the matching Mrr controls, so each parameter has exactly two
 * controls.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G2Rcvy : ContBase
    {
        FormMain m_FormMain = (FormMain)Conts.GetMainView();
        /// <summary>
        /// Field initializers run before the constructor body, so this user control is resolved by
        /// name in Conts before any binding below; it must be registered under that name by then.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

        public Cont_SeqPCIeEdit_G2Rcvy(string key) : base(key, new Model.Model_SeqPCIeEdit_G2Rcvy(key))
        {
            // First group: DQuiet, DActive, PActive and PConfig, each bound to the control whose
            // name ends in the same suffix.
            AssignControlToParamKey("SeqG2ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDQuiet);
            AssignControlToParamKey("SeqG2ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDActive);
            AssignControlToParamKey("SeqG2ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPActive);
            AssignControlToParamKey("SeqG2ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPConfig);

            // Second group: the six C keys, from CLinkwStart through CIdle.
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCComplete);
            AssignControlToParamKey("SeqG2ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCIdle);

            // Third group: the R keys, including the two RRLock variants _1 and _2, which are
            // separate parameters with separate controls, followed by LEMasterTs1.
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgEqts2);
            AssignControlToParamKey("SeqG2ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRSpeed);
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgTs2);
            AssignControlToParamKey("SeqG2ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyLEMasterTs1);
            
            // From here the sixteen keys are repeated in the same order and grouping, each bound
            // to the control of the same name with an Mrr suffix. A key added to or removed from
            // one set must be changed in the other too, or only one of its two controls is
            // attached.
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
