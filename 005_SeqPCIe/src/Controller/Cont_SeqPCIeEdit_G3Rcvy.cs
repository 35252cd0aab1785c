/*
 * Binds eighteen SeqG3ThrRcvy parameter keys of a new Model_SeqPCIeEdit_G3Rcvy to numeric up-down
 * controls on the shared UserControlSeqPCIe. The base constructor receives the key and the model
 * first. The constructor then looks up the main form and the user control through Conts, and the
 * bindings can only run after that lookup. Every key is registered twice, first against a plain
 * control and then against the control of the same name with an Mrr suffix, so each parameter is
 * tied to two controls on the page.
 */
using System.Windows.Forms;
using ElleVan.View;

using Framework;


namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G3Rcvy : ContBase
    {
        /// <summary>
        /// Main form reference. The explicit cast in the constructor throws InvalidCastException if
        /// the main view is some other Form type.
        /// </summary>
        private FormMain m_FormMain;
        /// <summary>
        /// Page that owns every control bound below. It is looked up by the name
        /// "UserControlSeqPCIe", not created here.
        /// </summary>
        private SeqPCIe.View.UserControlSeqPCIe m_UCtrlSeqPCIe;
        /// <summary>
        /// The same key names this controller and builds its model, so controller and model share
        /// one key.
        /// </summary>
        public Cont_SeqPCIeEdit_G3Rcvy(string key)
            : base(key, new SeqPCIe.Model.Model_SeqPCIeEdit_G3Rcvy(key))
        {

            m_FormMain = (FormMain)Conts.GetMainView();  // FormMainの参照
            // Must stay before the bindings, because each AssignControlToParamKey call reads a
            // control through m_UCtrlSeqPCIe. A null result here would fail at the first binding
            // with NullReferenceException.
            m_UCtrlSeqPCIe = (SeqPCIe.View.UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            // First block: the eighteen keys, each bound to its plain control.
            AssignControlToParamKey("SeqG3ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDQuiet);
            AssignControlToParamKey("SeqG3ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDActive);
            AssignControlToParamKey("SeqG3ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPActive);
            AssignControlToParamKey("SeqG3ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPConfig);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG3ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCComplete);
            AssignControlToParamKey("SeqG3ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCIdle);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgEqts2);
            AssignControlToParamKey("SeqG3ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRSpeed);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG3ThrRcvyREqPhase1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyREqPhase1);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_3);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgTs2);
            AssignControlToParamKey("SeqG3ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyLEMasterTs1);
            // Second block: the same eighteen keys in the same order, bound to the Mrr controls. A
            // key added to only one block leaves its other control unbound.
            AssignControlToParamKey("SeqG3ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDQuietMrr);
            AssignControlToParamKey("SeqG3ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDActiveMrr);
            AssignControlToParamKey("SeqG3ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPActiveMrr);
            AssignControlToParamKey("SeqG3ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPConfigMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwStartMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwAcceptMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneWaitMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneAcceptMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCCompleteMrr);
            AssignControlToParamKey("SeqG3ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCIdleMrr);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_1Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgEqts2Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRSpeedMrr);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_2Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyREqPhase1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyREqPhase1Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_3Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgTs2Mrr);
            AssignControlToParamKey("SeqG3ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyLEMasterTs1Mrr);
        }
    }
}
