/*
 * Binds the G1 USB sequence timing parameters of a Model_SeqUSBEdit_G1 to numeric controls on the
 * shared SeqUSB user control. Each of the six parameter keys is assigned twice: once to the main
 * control and once to the control whose name ends in Mrr. This links one parameter to two
 * controls. All the work happens in the constructor, and the class adds no methods of its own.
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
    // CLASS  : Cont_SeqUSBEdit_G1                          |
    // PURPOSE: Called from Framework   Call
    // IN     : none
    // OUT    : none
    // RETURN : none
    //======================================================|
    class Cont_SeqUSBEdit_G1 : ContBase
    {
        #region === Declaration === 
        FormMain m_FormMain;

        UserControlSeqUSB m_UCtrlSeqUSB;

        #endregion

        #region === Constructor === 

        public Cont_SeqUSBEdit_G1(string key) : base(key, new Model_SeqUSBEdit_G1(key))
        {
            // The result of GetMainView is cast directly to FormMain, so a main view of another
            // type throws InvalidCastException.
            m_FormMain = (FormMain)Conts.GetMainView();

            m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");

            // The primary set covers receive detect, LFPS, RX equalization, active, configuration
            // and idle, in that order. The Mrr block below repeats the same keys in the same
            // order.
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1RxDetectActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG1RxDetectActive);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PLfps", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PLfps);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PRxeq", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PRxeq);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PActive);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PConfiguration", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PConfiguration);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PIdle", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PIdle);

            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1RxDetectActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG1RxDetectActiveMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PLfps", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PLfpsMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PRxeq", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PRxeqMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PActive", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PActiveMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PConfiguration", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PConfigurationMrr);
            AssignControlToParamKey("G_Ppg_Ulg_UsbSeqG1PIdle", m_UCtrlSeqUSB.numericUpDownUsbSeqG1PIdleMrr);
        }
        #endregion

    }

    #endregion
}
