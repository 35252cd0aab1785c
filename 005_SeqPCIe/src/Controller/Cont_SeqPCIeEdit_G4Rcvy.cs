/*
 * Binds twenty-six SeqG4ThrRcvy parameter keys of a new Model_SeqPCIeEdit_G4Rcvy to numeric
 * up-down controls on the same UserControlSeqPCIe that the G3 controller uses. The base
 * constructor gets the key and model, then the main form and user control are fetched from Conts
 * before any binding. Each key goes first to a plain control and then, in a second block in
 * identical order, to its Mrr counterpart, giving two controls per parameter. Compared with the G3
 * set, PActive becomes PActiveTs1, RIdle is added, and the repeated recovery steps carry _1 and _2
 * suffixes.
 */
using System.Windows.Forms;
using ElleVan.View;

using Framework;


namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G4Rcvy : ContBase
    {
        /// <summary>
        /// Main form reference. The cast throws InvalidCastException if the main view is a
        /// different Form type.
        /// </summary>
        private FormMain m_FormMain;
        /// <summary>
        /// Shared page that holds both the G3 and G4 controls. Only its G4 controls are bound here.
        /// </summary>
        private SeqPCIe.View.UserControlSeqPCIe m_UCtrlSeqPCIe;
        /// <summary>
        /// The key is passed to both the base class and the model constructor, so they share it.
        /// </summary>
        public Cont_SeqPCIeEdit_G4Rcvy(string key)
            : base(key, new SeqPCIe.Model.Model_SeqPCIeEdit_G4Rcvy(key))
        {

            m_FormMain = (FormMain)Conts.GetMainView();  // FormMainの参照
            m_UCtrlSeqPCIe = (SeqPCIe.View.UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
            
            AssignControlToParamKey("SeqG4ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDQuiet);
            AssignControlToParamKey("SeqG4ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDActive);
            AssignControlToParamKey("SeqG4ThrRcvyPActiveTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPActiveTs1);
            AssignControlToParamKey("SeqG4ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPConfig);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG4ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCComplete);
            AssignControlToParamKey("SeqG4ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCIdle);
            // The suffixes must match between key and control: for example, SeqG4ThrRcvyRRLock_4
            // goes to numericUpDownSeqG4ThrRcvyRRLock_4. Each of RRLock_1 to _6 is a separate
            // parameter, not a copy.
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_1);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_3);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_1);
            // RIdle sits between the two groups of recovery keys, the _1 group and the _2 group.
            // It has no counterpart among the G3 keys.
            AssignControlToParamKey("SeqG4ThrRcvyRIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRIdle);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_4", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_4);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_2);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_2);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_5", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_5);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_2);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_6", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_6);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_2);
            AssignControlToParamKey("SeqG4ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyLEMasterTs1);
            AssignControlToParamKey("SeqG4ThrRcvyDQuiet", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDQuietMrr);
            AssignControlToParamKey("SeqG4ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDActiveMrr);
            AssignControlToParamKey("SeqG4ThrRcvyPActiveTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPActiveTs1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPConfigMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwStartMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwAcceptMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneWaitMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneAcceptMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCCompleteMrr);
            AssignControlToParamKey("SeqG4ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCIdleMrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_2Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_3Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_1Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRIdleMrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_4", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_4Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_2Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_2Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_5", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_5Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_2Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_6", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_6Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_2Mrr);
            AssignControlToParamKey("SeqG4ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyLEMasterTs1Mrr);
        }
    }
}
