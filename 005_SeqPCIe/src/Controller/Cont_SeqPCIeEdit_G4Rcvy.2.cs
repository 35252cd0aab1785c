/*
 * Wires the G4 recovery sequence edit parameters to their numeric inputs on the shared PCIe
 * sequence user control. The constructor creates the matching model under the controller's key,
 * fetches the main form and the user control from the controller registry, then registers each of
 * twenty-six parameter keys twice: once with its plain numeric input and once with the input whose
 * name ends in Mrr. As a result, each key is tied to two controls.
 */
using System.Windows.Forms;
using Framework;
using Framework.Param;
using ElleVan;
using ElleVan.View;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    /// <summary>
    /// Controller for a single model; all of its setup happens in the constructor, and it defines
    /// no other members.
    /// </summary>
    internal class Cont_SeqPCIeEdit_G4Rcvy : ContBase
    {
        /// <summary>
        /// Main view taken from the controller registry and held as FormMain.
        /// </summary>
        FormMain m_FormMain;
        /// <summary>
        /// Shared user control that holds every numeric input registered below; the BER result
        /// controller fetches the same control by the key UserControlSeqPCIe.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        /// <summary>
        /// Creates Model_SeqPCIeEdit_G4Rcvy under the same key as this controller and passes both
        /// to ContBase before any control is registered.
        /// </summary>
        public Cont_SeqPCIeEdit_G4Rcvy(string key) :
            base(key, new Model.Model_SeqPCIeEdit_G4Rcvy(key))
        {
            // The direct cast throws InvalidCastException if the registered main view is not a
            // FormMain.
            m_FormMain = (FormMain)Conts.GetMainView();
            // The user control must already be registered under this name; if the lookup yields
            // null, the first member access below throws NullReferenceException.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            // Keys and controls follow one naming pattern: each input is named numericUpDown plus
            // its key. A new parameter therefore needs an entry here and a matching one in the Mrr
            // block below.
            AssignControlToParamKey("SeqG4ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDQuite);
            AssignControlToParamKey("SeqG4ThrRcvyDActive", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDActive);
            AssignControlToParamKey("SeqG4ThrRcvyPActiveTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPActiveTs1);
            AssignControlToParamKey("SeqG4ThrRcvyPConfig", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyPConfig);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwStart", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwStart);
            AssignControlToParamKey("SeqG4ThrRcvyCLinkwAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLinkwAccept);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneWait", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneWait);
            AssignControlToParamKey("SeqG4ThrRcvyCLaneAccept", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCLaneAccept);
            AssignControlToParamKey("SeqG4ThrRcvyCComplete", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCComplete);
            AssignControlToParamKey("SeqG4ThrRcvyCIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyCIdle);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_1);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_2);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_1);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_3", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_3);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_1);
            AssignControlToParamKey("SeqG4ThrRcvyRIdle", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRIdle);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_4", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_4);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgEqts2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgEqts2_2);
            AssignControlToParamKey("SeqG4ThrRcvyRSpeed_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRSpeed_2);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_5", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_5);
            AssignControlToParamKey("SeqG4ThrRcvyREqPhase1_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyREqPhase1_2);
            AssignControlToParamKey("SeqG4ThrRcvyRRLock_6", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRLock_6);
            AssignControlToParamKey("SeqG4ThrRcvyRRCfgTs2_2", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyRRCfgTs2_2);
            AssignControlToParamKey("SeqG4ThrRcvyLEMasterTs1", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyLEMasterTs1);

            // Second registration of the same twenty-six keys, in the same order, against the
            // Mrr-suffixed inputs. A key added or removed above must be mirrored here, or only one
            // of its two inputs will be registered.
            AssignControlToParamKey("SeqG4ThrRcvyDQuite", m_UCtrlSeqPCIe.numericUpDownSeqG4ThrRcvyDQuiteMrr);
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
