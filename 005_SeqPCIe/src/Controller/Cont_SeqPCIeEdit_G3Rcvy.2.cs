/*
 * Binds the eighteen G3 recovery parameters of a Model_SeqPCIeEdit_G3Rcvy to numeric inputs on the
 * shared UserControlSeqPCIe, all inside the constructor. Each key is passed to
 * AssignControlToParamKey twice, first with its main control and then with the Mrr control of the
 * same name, for thirty-six bindings. The key list is the G2 recovery list with REqPhase1 and
 * RRLock_3 added, so the two recovery controllers can be compared line by line.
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
    class Cont_SeqPCIeEdit_G3Rcvy : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        /// <summary>
        /// The model built from key reaches the base constructor before this body binds its
        /// parameters.
        /// </summary>
        public Cont_SeqPCIeEdit_G3Rcvy(string key)
            : base(key, new Model.Model_SeqPCIeEdit_G3Rcvy(key))
        {
            // Each view comes from Conts by name and is cast. A registered object of another type
            // throws InvalidCastException, and a null control makes the first binding throw
            // NullReferenceException.
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            //---------------- UC
            AssignControlToParamKey("SeqG3ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDQuite);
            AssignControlToParamKey("SeqG3ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDActive);

            AssignControlToParamKey("SeqG3ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPActive);
            AssignControlToParamKey("SeqG3ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyPConfig);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG3ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG3ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG3ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCComplete);
            AssignControlToParamKey("SeqG3ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyCIdle);
            // RRLock_1, RRLock_2 and RRLock_3 are three distinct keys, each with its own pair of
            // controls.
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgEqts2);
            AssignControlToParamKey("SeqG3ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRSpeed);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_2);
            // REqPhase1 and RRLock_3 are the two keys that do not appear in the G2 recovery list.
            AssignControlToParamKey("SeqG3ThrRcvyREqPhase1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyREqPhase1);
            AssignControlToParamKey("SeqG3ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRLock_3);
            AssignControlToParamKey("SeqG3ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyRRCfgTs2);
            AssignControlToParamKey("SeqG3ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyLEMasterTs1);

            // This is the mirror group: the same eighteen keys in the same order, each bound to
            // its Mrr control.
            AssignControlToParamKey("SeqG3ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyDQuiteMrr);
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
            // This is the final binding, and a key missing from either group leaves that control
            // without a binding from this class.
            AssignControlToParamKey("SeqG3ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG3ThrRcvyLEMasterTs1Mrr);
        }
    }
}
