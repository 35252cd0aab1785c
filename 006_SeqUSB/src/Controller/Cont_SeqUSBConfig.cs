/*
 * Runs the SeqUSB configuration page. It binds the BER monitor checkbox and the sequence-start
 * combo box to parameters of its Model_SeqUSBConfig, and shows or hides the BER measurement panel
 * to follow the checkbox. On connect or disconnect it sends a fixed series of parameter values to
 * the instrument. Controls and views are looked up by name from Conts in the constructor, so they
 * must be registered before this controller is built.
 */
using Framework;
using SeqUSB.Model;
using SeqUSB.View;
using System;

using System.Windows.Forms;

using Framework.Param;




namespace SeqUSB.Controller
{
    //============================================================|
    // Header and Configuration Definitions                       |
    //============================================================|
    #region === Configuration ===

    //======================================================|
    // CLASS  : Cont_SeqUSBConfig                           |
    // PURPOSE: Called from Framework   Call
    // IN     : none
    // OUT    : none
    // RETURN : none
    //======================================================|
    class Cont_SeqUSBConfig : ContBase
    {
        #region === Declaration === 

        UserControlSeqUSB m_UCtrlSeqUSB;
        SeqUSB_Option m_FormOption;

        #endregion

        #region === Constructor === 

        public Cont_SeqUSBConfig(string key) : base(key, new Model_SeqUSBConfig(key))
        {
            // These are direct casts, so a registered control or view of another type throws
            // InvalidCastException here instead of leaving a null field.
            m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");
            m_FormOption = (SeqUSB_Option)Conts.GetView("SeqUSB_Option");

            AssignControlToParamKey("BerMonitor", m_UCtrlSeqUSB.checkBoxBerMonitor);
            AssignControlToParamKey("UsbSequenceStartSel", m_UCtrlSeqUSB.comboBoxUsbTestDut);

            // The handler keeps panelBerMeasurement shown only while the checkbox is ticked,
            // whether the user ticks it or CheckBoxBerMonitorsetting does.
            m_UCtrlSeqUSB.checkBoxBerMonitor.CheckedChanged += _checkBoxBerMonitor_CheckedChanged;
        }
        #endregion

        #region === Public Method===

        public override void UpdateConnect(bool connect)
        {
            // On connect, each parameter's text is set before the command with the same key is
            // sent: block reset and sequence-start selection go to 1, and aux output selection
            // goes to 2.
            if (connect)
            {
                Models.GetParamEnum("SeqUSBConfig", "UsbBlockReset").SetText("1");
                Models.GetModel("SeqUSBConfig").SendScpiCommand("UsbBlockReset");

                Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStartSel").SetText("1");
                Models.GetModel("SeqUSBConfig").SendScpiCommand("UsbSequenceStartSel");

                Models.GetParamEnum("SeqUSBConfig", "UsbAuxOutputSelSet").SetText("2");
                Models.GetModel("SeqUSBConfig").SendScpiCommand("UsbAuxOutputSelSet");
            }

            // On disconnect, the Meas_SeqUSB measurement is unlinked first. Then the sequence is
            // stopped, its selection is cleared and the block reset is set to 0.
            if (!connect)
            {
                Meas.Unlink("Meas_SeqUSB");

                Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStart").SetText("0");
                Models.GetModel("SeqUSBConfig").SendScpiCommand("UsbSequenceStart");

                Models.GetParamEnum("SeqUSBConfig", "UsbSequenceStartSel").SetText("0");
                Models.GetModel("SeqUSBConfig").SendScpiCommand("UsbSequenceStartSel");

                Models.GetParamEnum("SeqUSBConfig", "UsbBlockReset").SetText("0");
                // Only this step goes through SendScpiQueryCommand, passing 30000 as its second
                // argument.
                Models.GetModel("SeqUSBConfig").SendScpiQueryCommand("UsbBlockReset", 30000);

                // The raw SCPI text is sent through the SetSQA model to the PPG module and turns
                // the sync output gating source off.
                Models.GetModel("SetSQA").Send(":OUTPut:SYNC:GATing:SOURce OFF", ParamBase.ModType.PPG);
            }
        }


        #endregion

        #region === Method event===

        void _checkBoxBerMonitor_CheckedChanged(object sender, EventArgs e)
        {
            var A = (CheckBox)sender;

            if (A.Checked)
            {
                m_UCtrlSeqUSB.panelBerMeasurement.Show();
                return;
            }

            m_UCtrlSeqUSB.panelBerMeasurement.Hide();
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes, so the explicit
        /// show/hide here also covers a call with the value the box already has.
        /// </summary>
        public void CheckBoxBerMonitorsetting(Boolean check)
        {
            m_UCtrlSeqUSB.checkBoxBerMonitor.Checked = check;

            if (m_UCtrlSeqUSB.checkBoxBerMonitor.Checked)
            {
                m_UCtrlSeqUSB.panelBerMeasurement.Show();
                return;
            }
            m_UCtrlSeqUSB.panelBerMeasurement.Hide();
        }
        public Boolean CheckBerMonitor()
        {
            if (m_UCtrlSeqUSB.checkBoxBerMonitor.Checked)
            {
                return true;
            }
            return false;
        }
        #endregion

    }
    #endregion
}
