/*
 * Binds the sixteen G2 recovery parameters of a Model_SeqPCIeEdit_G2Rcvy to numeric inputs on the
 * shared UserControlSeqPCIe. The constructor does all the work, and the class adds no other
 * members. Each key is passed to AssignControlToParamKey twice, once with a main control and once
 * with the control of the same name plus Mrr, which gives thirty-two bindings. Keys and controls
 * share the SeqG2ThrRcvy stem, so adding a parameter here means adding one call in each of the two
 * groups.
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
    class Cont_SeqPCIeEdit_G2Rcvy : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        /// <summary>
        /// The model is built from the same key passed to the base, and that happens before the
        /// body runs and binds controls to its parameters.
        /// </summary>
        public Cont_SeqPCIeEdit_G2Rcvy(string key)
            : base(key, new Model.Model_SeqPCIeEdit_G2Rcvy(key))
        {
            m_FormMain = (FormMain)Conts.GetMainView();
            // Fetched by name and cast; an object of another type throws InvalidCastException, and
            // a null result makes the first binding below throw NullReferenceException.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            //---------------- UC
            AssignControlToParamKey("SeqG2ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDQuite);
            AssignControlToParamKey("SeqG2ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDActive);

            AssignControlToParamKey("SeqG2ThrRcvyPActive", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPActive);
            AssignControlToParamKey("SeqG2ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyPConfig);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG2ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG2ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG2ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCComplete);
            AssignControlToParamKey("SeqG2ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyCIdle);
            // RRLock_1 and RRLock_2 are separate keys, each with its own pair of controls.
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgEqts2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgEqts2);
            AssignControlToParamKey("SeqG2ThrRcvyRSpeed", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRSpeed);
            AssignControlToParamKey("SeqG2ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG2ThrRcvyRRCfgTs2", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyRRCfgTs2);
            AssignControlToParamKey("SeqG2ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyLEMasterTs1);

            // This is the mirror group: the same sixteen keys in the same order, each bound to its
            // Mrr control.
            AssignControlToParamKey("SeqG2ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyDQuiteMrr);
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
            // This is the last binding, and a key left out of either group leaves that control
            // without a binding from this class.
            AssignControlToParamKey("SeqG2ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG2ThrRcvyLEMasterTs1Mrr);
        }
    }
}
