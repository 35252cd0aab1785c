/*
 * Binds the G2 USB sequence parameters of a Model_SeqUSBEdit_G2 to numeric controls on the shared
 * SeqUSB user control, in the same way as the G1 controller but with nine keys. Each key is
 * assigned twice, to a main control and to its Mrr counterpart, so every parameter is linked to
 * two controls. The constructor also fetches the main form and the SeqUSB_Option view by name. The
 * class adds no methods.
 */
using Framework;
using SeqUSB.Model;
using SeqUSB.View;

using ElleVan.View;

using System.Windows.Forms;


namespace SeqUSB.Controller
{
    //============================================================|
    // Header and Configuration Definitions                       |
    //============================================================|
    #region === Controller ===

    //======================================================|
    // CLASS  : Cont_SeqUSBEdit_G2                          |
    // PURPOSE: Called from Framework   Call
    // IN     : none
    // OUT    : none
    // RETURN : none
    //======================================================|
    class Cont_SeqUSBEdit_G2 : ContBase
    {
        #region === Declaration === 
        FormMain m_FormMain;
        SeqUSB_Option m_FormOption;

        UserControlSeqUSB m_UCtrlSeqUSB;

        #endregion

        #region === Constructor === 

        public Cont_SeqUSBEdit_G2(string key) : base(key, new Model_SeqUSBEdit_G2(key))
        {
            m_FormMain = (FormMain)Conts.GetMainView();

            m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");

            // The cast throws InvalidCastException if the view registered under this name is not a
            // SeqUSB_Option.
            m_FormOption = (SeqUSB_Option)Conts.GetView("SeqUSB_Option");

            // Compared with the G1 steps, G2 adds the SCD1, SCD2, port match and port config keys
            // between receive detect and RX equalization.
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2RxDetectActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG2RxDetectActive);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PScd1", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PScd1);
            // The SCD2 key is bound to the control named LfpsPlus, here and again in the Mrr
            // block, so that control is the one linked to UsbSeqG2PScd2.
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PScd2", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PLfpsPlus);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PPortMatch", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PPortMatch);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PPortConfig", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PPortConfig);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PRxeq", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PRxeq);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PActive);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PConfiguration", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PConfiguration);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PIdle", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PIdle);

            // The mirror block assigns the same nine keys in the same order, each to its Mrr
            // control.
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2RxDetectActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG2RxDetectActiveMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PScd1", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PScd1Mrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PScd2", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PLfpsPlusMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PPortMatch", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PPortMatchMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PPortConfig", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PPortConfigMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PRxeq", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PRxeqMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PActiveMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PConfiguration", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PConfigurationMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG2PIdle", m_UCtrlSeqUSB.numericUpDownUsbSeqG2PIdleMrr);
        }
        #endregion

    }

    #endregion
}
