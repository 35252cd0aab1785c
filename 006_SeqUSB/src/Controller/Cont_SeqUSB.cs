/*
 * Runs the USB sequence screen. It binds controls on the shared user control and on the option
 * dialog to parameter keys, and it wires two measurement buttons. Clicks then show one panel or
 * one picture at a time. The bitrate combo box drives most of the view: its index picks the Gen1
 * or Gen2 panels, SKP group, BER time control, compliance selector, reset target and revision
 * label. Test pattern output is started and stopped through the "SeqUSB" model, and the loopback
 * monitor label of the "StateJtl" controller is kept in step with it. Two public methods may be
 * called from other threads and move their work onto the main form's thread with BeginInvoke.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using Framework;
using Framework.Param;

using ElleVan;
using ElleVan.View;

using SeqUSB.Model;
using SeqUSB.View;

namespace SeqUSB.Controller
{
    /// <summary>
    /// Controller for the sequence screen. It owns no data of its own beyond references to views
    /// fetched from the Conts registry, so every handler reads the current state straight from the
    /// controls.
    /// </summary>
    internal class Cont_SeqUSB : ContBase
    {
        private FormMain m_FormMain;
        private UserControlSeqUSB m_UCtrlSeqUSB;
        /// <summary>
        /// Option dialog instance that is reused each time it is shown.
        /// </summary>
        private SeqUSB_Option m_FormOption;
        /// <summary>
        /// Horizontal position shared by the summary and inactive panels in _initSizeAndLocations.
        /// </summary>
        private int PanelHorizontalPosition2;
        /// <summary>
        /// Vertical position shared by all six edit panels in _initSizeAndLocations.
        /// </summary>
        private int PanelVerticalPosition;
        /// <summary>
        /// The views must be fetched before any binding below, because every
        /// AssignControlToParamKey call dereferences m_UCtrlSeqUSB or m_FormOption.
        /// </summary>
        public Cont_SeqUSB(string key) : base(key, new Model_SeqUSB(key))
        {
            // Get View
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");
            m_FormOption = (SeqUSB_Option)Conts.GetView("SeqUSB_Option");

            // Initial Parameters.

            //Main Menu
            AssignControlToParamKey("UsbOperationBitratePpg", m_UCtrlSeqUSB.comboBoxUsbOperationBitrate);
            AssignControlToParamKey("UsbCompliancePtnSel8b10b", m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel8b10b);
            AssignControlToParamKey("UsbCompliancePtnSel128b132b", m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel128b132b);
            AssignControlToParamKey("UsbLoopbackTestPtn", m_UCtrlSeqUSB.comboBoxUsbLoopbackTestPtn);
            //Option Menu
            AssignControlToParamKey("UsbLoopbackRepeater", m_FormOption.comboBoxUsbLoopbackRepeater);
            AssignControlToParamKey("UsbLoopbackThrough", m_FormOption.comboBoxUsbLoopbackThrough);
            AssignControlToParamKey("UsbDisableScrambling", m_FormOption.checkBoxUsbDisableScrambling);
            AssignControlToParamKey("UsbSkpInsert", m_FormOption.comboBoxUsbSkpInsert);
            AssignControlToParamKey("UsbSkpLengthG2", m_FormOption.comboBoxUsbSkpLengthG2);
            AssignControlToParamKey("UsbSkpIntervalG2", m_FormOption.numericUpDownUsbSkpIntervalG2);
            AssignControlToParamKey("UsbSkpLengthG1", m_FormOption.comboBoxUsbSkpLengthG1);
            AssignControlToParamKey("UsbSkpIntervalG1", m_FormOption.numericUpDownUsbSkpIntervalG1);
            AssignControlToParamKey("UsbLfpsOnePeriod", m_FormOption.numericUpDownUsbLfpsOnePeriod);
            AssignControlToParamKey("UsbLfpsZeroPeriod", m_FormOption.numericUpDownUsbLfpsZeroPeriod);
            AssignControlToParamKey("UsbLfpsPeriod", m_FormOption.numericUpDownUsbLfpsPeriod);
            AssignControlToParamKey("UsbLfpsDuty", m_FormOption.numericUpDownUsbLfpsDuty);
            AssignControlToParamKey("UsbLfpsPollingRepeat", m_FormOption.numericUpDownUsbLfpsPollingRepeat);
            AssignControlToParamKey("UsbLfpsPollingRepeat_us", m_FormOption.numericUpDownUsbLfpsPollingRepeat_us);
            AssignControlToParamKey("UsbLfpsPollingBurst", m_FormOption.numericUpDownUsbLfpsPollingBurst);
            AssignControlToParamKey("UsbLfpsPollingBurst_us", m_FormOption.numericUpDownUsbLfpsPollingBurst_us);
            AssignControlToParamKey("UsbLfpsScdLogicOne", m_FormOption.numericUpDownUsbLfpsScdLogicOne);
            AssignControlToParamKey("UsbLfpsScdLogicOne_us", m_FormOption.numericUpDownUsbLfpsScdLogicOne_us);
            AssignControlToParamKey("UsbLfpsScdLogicZero", m_FormOption.numericUpDownUsbLfpsScdLogicZero);
            AssignControlToParamKey("UsbLfpsScdLogicZero_us", m_FormOption.numericUpDownUsbLfpsScdLogicZero_us);
            AssignControlToParamKey("UsbLfpsScd1Repeat_us", m_FormOption.numericUpDownUsbLfpsScd1Repeat_us);
            AssignControlToParamKey("UsbLfpsScd2Repeat_us", m_FormOption.numericUpDownUsbLfpsScd2Repeat_us);
            AssignControlToParamKey("UsbLfpsWarmResetBurst_ms", m_FormOption.numericUpDownUsbLfpsWarmResetBurst_ms);
            AssignControlToParamKey("UsbLfpsPingRepeat_ms", m_FormOption.numericUpDownUsbLfpsPingRepeat_ms);
            AssignControlToParamKey("UsbLfpsPingBurst", m_FormOption.numericUpDownUsbLfpsPingBurst);
            AssignControlToParamKey("UsbLfpsPingBurst_us", m_FormOption.numericUpDownUsbLfpsPingBurst_us);
            AssignControlToParamKey("UsbLfpsLoopbackExitBurst_us", m_FormOption.numericUpDownUsbLfpsLoopbackExitBurst_us);
            AssignControlToParamKey("UsbLfpsLbpsOneBurst", m_FormOption.numericUpDownUsbLfpsLbpsOneBurst);
            AssignControlToParamKey("UsbLfpsLbpsZeroBurst", m_FormOption.numericUpDownUsbLfpsLbpsZeroBurst);
            AssignControlToParamKey("UsbLfpsLbpsOneBurst_us", m_FormOption.numericUpDownUsbLfpsLbpsOneBurst_us);
            AssignControlToParamKey("UsbLfpsLbpsZeroBurst_us", m_FormOption.numericUpDownUsbLfpsLbpsZeroBurst_us);
            AssignControlToParamKey("UsbLfpsPwm", m_FormOption.numericUpDownUsbLfpsPwm);
            AssignControlToParamKey("UsbLfpsPwm_us", m_FormOption.numericUpDownUsbLfpsPwm_us);
            AssignControlToParamKey("UsbLfpsLbpm", m_FormOption.numericUpDownUsbLfpsLbpm);

            // Binds the sequence start button to the "Meas_SeqUSB" measurement together with its
            // caption texts.
            AssignControlToMeasure("Meas_SeqUSB", m_UCtrlSeqUSB.buttonSeqStart, "Sequence Start", "Stop", "Unlink", null);

            //Measurement Parameters
            AssignControlToParamKey("BerMeasurementTimeGen1", m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen1);
            AssignControlToParamKey("BerMeasurementTimeGen2", m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen2);
            AssignControlToParamKey("ErrorCountThreshold", m_UCtrlSeqUSB.numericUpDownErrorCountThreshold);
            AssignControlToParamKey("IPAddress1", m_UCtrlSeqUSB.numericUpDownIPAddress1);
            AssignControlToParamKey("IPAddress2", m_UCtrlSeqUSB.numericUpDownIPAddress2);
            AssignControlToParamKey("IPAddress3", m_UCtrlSeqUSB.numericUpDownIPAddress3);
            AssignControlToParamKey("IPAddress4", m_UCtrlSeqUSB.numericUpDownIPAddress4);
            AssignControlToParamKey("MeasurementCycle", m_UCtrlSeqUSB.comboBoxMeasurementCycle);
            // The checkbox state is stored under the key "USBNotWaitLFPS".
            AssignControlToParamKey("USBNotWaitLFPS", m_UCtrlSeqUSB.checkBoxUSBWaitLFPS);

            // Binds the BER start button to the "Meas_BerMeas" measurement with its start and stop
            // captions.
            AssignControlToMeasure("Meas_BerMeas", m_UCtrlSeqUSB.buttonBerMeasStart, "Start BER Measurement", "Stop BER Measurement", null);

            // Uses Click rather than CheckedChanged, so the handler reads Checked itself to decide
            // whether to start or stop.
            m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Click += new EventHandler(_radioButtonTransmitTestPattern);
            m_UCtrlSeqUSB.buttonOption.Click += new EventHandler(_buttonOption_Click);
            m_FormOption.buttonClose.Click += new EventHandler(_buttonClose_Click);
            m_UCtrlSeqUSB.buttonReset.Click += new EventHandler(_buttonReset_Click);
            m_UCtrlSeqUSB.buttonSummary.Click += new EventHandler(_buttonSummary_Click);
            m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndexChanged += new EventHandler(_comboBoxUsbOperationBitrate_IndexChanged);
            m_UCtrlSeqUSB.comboBoxUsbLoopbackTestPtn.SelectedIndexChanged += new EventHandler(_comboBoxUsbLoopbackTestPtn_IndexChanged);
            // Two pictures share one handler: both eSSInactive and RxDetect open the inactive
            // panel.
            m_UCtrlSeqUSB.pictureBoxeSSInactive.Click += new EventHandler(_pictureBoxeSSInactive_Click);
            m_UCtrlSeqUSB.pictureBoxRxDetect.Click += new EventHandler(_pictureBoxeSSInactive_Click);
            // Polling and Loopback likewise both open the polling panel.
            m_UCtrlSeqUSB.pictureBoxPolling.Click += new EventHandler(_pictureBoxPolling_Click);
            m_UCtrlSeqUSB.pictureBoxLoopback.Click += new EventHandler(_pictureBoxPolling_Click);
            m_FormOption.groupBoxLbpm.Click += new EventHandler(_Lbpm_Click);
            m_FormOption.groupBoxLfps.Click += new EventHandler(_Lfps_Click);
            // The Common group box gives the same result as the LFPS group box.
            m_FormOption.groupBoxCommon.Click += new EventHandler(_Common_Click);
            m_UCtrlSeqUSB.buttonErrorAddition.Click += new EventHandler(_buttonErrorAddition_Click);
            m_UCtrlSeqUSB.buttonBerMeasStart.EnabledChanged += new EventHandler(measButton_EnabledChanged);
            m_UCtrlSeqUSB.buttonSeqStart.EnabledChanged += new EventHandler(measButton_EnabledChanged);
            m_UCtrlSeqUSB.buttonReset.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_UCtrlSeqUSB.buttonSummary.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_UCtrlSeqUSB.buttonOption.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);

            //初期表示
            _SeqUSBEditPanelAllHide();
            _SeqUSBLfpsAllHide();

            _initSizeAndLocations();
        }
        /// <summary>
        /// Places controls at fixed pixel coordinates and sets the option dialog to 799 x 540.
        /// </summary>
        private void _initSizeAndLocations()
        {
            m_UCtrlSeqUSB.buttonSummary.Location = new System.Drawing.Point(445, 8);
            m_UCtrlSeqUSB.buttonReset.Location = new System.Drawing.Point(532, 8);
            m_FormOption.Size = new System.Drawing.Size(799, 540);
            m_FormOption.groupBoxSkp128b132b.Location = new System.Drawing.Point(72, 74);
            m_FormOption.groupBoxSkp128b132b.Location = new System.Drawing.Point(72, 74);
            m_FormOption.pictureBoxMain.Location = new System.Drawing.Point(8, 32);
            m_FormOption.pictureBoxLbpm.Location = new System.Drawing.Point(8, 32);
            m_FormOption.pictureBoxLfps.Location = new System.Drawing.Point(8, 32);
            // The LFPS picture is shown here after the constructor hid every picture.
            m_FormOption.pictureBoxLfps.Show();
            #region PanelPosition
            m_UCtrlSeqUSB.panelGen1Summary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlSeqUSB.panelGen2Summary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlSeqUSB.panelGen1Inactive.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlSeqUSB.panelGen2Inactive.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            // The polling panels share the common vertical position but use their own x values,
            // 207 for Gen1 and 199 for Gen2.
            m_UCtrlSeqUSB.panelGen1Polling.Location = new System.Drawing.Point(207, PanelVerticalPosition);
            m_UCtrlSeqUSB.panelGen2Polling.Location = new System.Drawing.Point(199, PanelVerticalPosition);
            #endregion
            m_FormOption.labelLFPS.Show();
            m_UCtrlSeqUSB.panelBerMeasurement.Location = new System.Drawing.Point(226, 6);

        }

        #region Menu_Function

        /// <summary>
        /// Opens the option dialog modally, centred on and owned by the main view. The call blocks
        /// until the dialog closes.
        /// </summary>
        private void _buttonOption_Click(object sender, EventArgs e)
        {
            m_FormOption.StartPosition = FormStartPosition.CenterParent;
            m_FormOption.ShowDialog(Conts.GetMainView());
        }
        private void _buttonClose_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is hidden rather than disposed on Close, which is what
            // allows the same m_FormOption to be shown again on the next click.
            m_FormOption.Close();
        }
        /// <summary>
        /// Switches the view to the new bitrate. It hides all panels and shows the matching SKP
        /// group, summary panel and BER time control. It then refreshes the compliance selectors
        /// and stops any running test pattern. Finally it resets the loopback monitor text and
        /// updates the revision label.
        /// </summary>
        private void _comboBoxUsbOperationBitrate_IndexChanged(object sender, EventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;

            // 全 Panel を非表示にする
            _SeqUSBEditPanelAllHide();

            // For an index that is neither Gen1 nor Gen2, such as -1 when nothing is selected, all
            // edit panels stay hidden and the SKP groups and BER controls keep their current
            // visibility.
            switch (combobox.SelectedIndex)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    // 3.1 Gen1
                    m_FormOption.groupBoxSkp8b10b.Show();
                    m_FormOption.groupBoxSkp128b132b.Hide();
                    m_UCtrlSeqUSB.panelGen1Summary.Show();
                    // Clearing the BER monitor checkbox on every bitrate change means monitoring
                    // has to be enabled again for the new rate.
                    m_UCtrlSeqUSB.checkBoxBerMonitor.Checked = false;
                    m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen1.Show();
                    m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen2.Hide();
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    // 3.1 Gen2
                    m_FormOption.groupBoxSkp8b10b.Hide();
                    m_FormOption.groupBoxSkp128b132b.Show();
                    m_UCtrlSeqUSB.panelGen2Summary.Show();
                    m_UCtrlSeqUSB.checkBoxBerMonitor.Checked = false;
                    m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen1.Hide();
                    m_UCtrlSeqUSB.numericUpDownUSBBerMeasTimeGen2.Show();
                    break;
                default:
                    break;
            }


            // The compliance selector depends on both combo boxes, so it is refreshed here as well
            // as when the loopback pattern changes.
            _UsbCompliacnePtnHideAndShow(combobox.SelectedIndex, m_UCtrlSeqUSB.comboBoxUsbLoopbackTestPtn.SelectedIndex);

            SeqUSB.Model.Model_SeqUSB modelSeqUSB = (SeqUSB.Model.Model_SeqUSB)Models.GetModel("SeqUSB");
            // TestPtnの送出を停止する
            if (modelSeqUSB.GetTransmitTestState())
            {
                modelSeqUSB.StopTransmit();
                UpdateViewForTransmitOrStopTestPattern(false);
            }

            // StateRtlの設定
            ParamString paramLabelText = Models.GetParamString("StateJtl", "LoopbackMonitor");
            ContBase contStateRtl = Conts.GetCont("StateJtl");
            // Sets the idle text and colour even if nothing was transmitting, so the monitor
            // always reads Electrical Idle after a bitrate change.
            paramLabelText.SetText(" Electrical Idle");
            paramLabelText.SetBackgroundColor(Color.White);
            contStateRtl.UpdateView("LoopbackMonitor", " Electrical Idle");
            contStateRtl.UpdateView("LoopbackMonitor", Color.White);

            _ChangeBerMeasurementRev(combobox.SelectedIndex);
        }
        /// <summary>
        /// Maps the bitrate index to the revision text shown on the label. Any index other than
        /// Gen2 keeps the "USB3.1 Gen1" default, for example -1 gives Gen1.
        /// </summary>
        private void _ChangeBerMeasurementRev(int index)
        {
            string revision = "USB3.1 Gen1";
            switch (index)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    revision = "USB3.1 Gen1";
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    revision = "USB3.1 Gen2";
                    break;
            }
            m_UCtrlSeqUSB.labelRevision.Text = revision;

        }
        /// <summary>
        /// Passes the request straight to the model. All the error injection work is done there.
        /// </summary>
        private void _buttonErrorAddition_Click(object sender, EventArgs e)
        {
            // BER測定中にErrorAdditionを押した場合の処理
            SeqUSB.Model.Model_SeqUSB modelSeqUSB = (SeqUSB.Model.Model_SeqUSB)Models.GetModel("SeqUSB");
            modelSeqUSB.ErrorAddition();
        }
        /// <summary>
        /// Reads Checked at click time: unchecked starts transmission, checked stops it. The view
        /// is updated before the model call when starting and after it when stopping.
        /// </summary>
        private void _radioButtonTransmitTestPattern(object sender, EventArgs e)
        {
            SeqUSB.Model.Model_SeqUSB modelSeqUSB = (SeqUSB.Model.Model_SeqUSB)Models.GetModel("SeqUSB");
            if (!m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Checked)
            {
                UpdateViewForTransmitOrStopTestPattern(true);
                modelSeqUSB.TransmitTestPattern();
            }
            else
            {
                UpdateViewForTransmitOrStopTestPattern(false);
                modelSeqUSB.StopTransmit();
            }
        }
        

        /// <summary>
        /// Entry point for any thread. When the caller is not on the main form's thread,
        /// BeginInvoke queues the update and returns at once, so the view may not yet have changed
        /// when this method returns.
        /// </summary>
        public void UpdateViewForTransmitOrStopTestPattern(bool bl)
        {
            Form mainForm = Conts.GetMainView();
            if (mainForm.InvokeRequired)
            {
                mainForm.BeginInvoke(new UpdateViewForTransmitOrStopTestpattern(this._UpdateViewForTransmitOrStopTestPattern), new object[] { bl });

            }
            else
            {
                _UpdateViewForTransmitOrStopTestPattern(bl);
            }
        }

        /// <summary>
        /// Does the actual view update on the UI thread. true sets the button to checked, captions
        /// it "Stop" and shows " Outputting Test Pattern". false captions it "Transmit", restores
        /// the default back colour and shows " Electrical Idle".
        /// </summary>
        private void _UpdateViewForTransmitOrStopTestPattern(bool bl)
        {
            m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Checked = bl;

            // StateRtlの設定
            ParamString paramLabelText = Models.GetParamString("StateJtl", "LoopbackMonitor");
            ContBase contStateRtl = Conts.GetCont("StateJtl");

            if (bl)
            {
                m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Text = "Stop";
                paramLabelText.SetText(" Outputting Test Pattern");
                paramLabelText.SetBackgroundColor(Color.White);
                contStateRtl.UpdateView("LoopbackMonitor", " Outputting Test Pattern");
                contStateRtl.UpdateView("LoopbackMonitor", Color.White);
            }
            else
            {
                m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Text = "Transmit";
                m_UCtrlSeqUSB.radioButtonTransmitTestPattern.BackColor = SystemColors.Control;
                paramLabelText.SetText(" Electrical Idle");
                paramLabelText.SetBackgroundColor(Color.White);
                contStateRtl.UpdateView("LoopbackMonitor", " Electrical Idle");
                contStateRtl.UpdateView("LoopbackMonitor", Color.White);
            }
            // Focus goes to the BER start button in both cases.
            m_UCtrlSeqUSB.buttonBerMeasStart.Focus();
        }

        /// <summary>
        /// Refreshes which compliance selector is visible, using the current bitrate together with
        /// the newly chosen loopback pattern.
        /// </summary>
        private void _comboBoxUsbLoopbackTestPtn_IndexChanged(object sender, EventArgs e)
        {
            ComboBox combobox = (ComboBox)sender;
            _UsbCompliacnePtnHideAndShow(m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndex, combobox.SelectedIndex);
        }
        /// <summary>
        /// spec is the bitrate index and compsel is the loopback pattern index. The other
        /// encoding's selector is always hidden, and the matching one is shown only when compsel is
        /// 0. For example, Gen2 with compsel 2 hides both. A spec outside Gen1 and Gen2 leaves both
        /// unchanged.
        /// </summary>
        private void _UsbCompliacnePtnHideAndShow(int spec, int compsel)
        {
            switch (spec)
            {
                //3.1Gen1
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel128b132b.Hide();
                    if (compsel == 0)
                        m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel8b10b.Show();
                    else
                        m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel8b10b.Hide();
                    break;
                //3.1Gen2
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel8b10b.Hide();
                    if (compsel == 0)
                        m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel128b132b.Show();
                    else
                        m_UCtrlSeqUSB.comboBoxUsbCompliancePtnSel128b132b.Hide();
                    break;
            }
        }
        //summary
        private void _buttonSummary_Click(object sender, EventArgs e)
        {
            // Summary の表示切り替え
            _SeqPCIeEditSummaryHideAndShow();
        }

        /// <summary>
        /// Hides all six edit panels and then shows the summary panel for the current bitrate. With
        /// no valid bitrate, nothing is shown.
        /// </summary>
        private void _SeqPCIeEditSummaryHideAndShow()
        {
            _SeqUSBEditPanelAllHide();
            switch (m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndex)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    m_UCtrlSeqUSB.panelGen1Summary.Show();
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    m_UCtrlSeqUSB.panelGen2Summary.Show();
                    break;
            }
        }
        /// <summary>
        /// Asks for confirmation, with Cancel as the default button, and then restores defaults for
        /// the edit controller and model of the current bitrate only.
        /// </summary>
        private void _buttonReset_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("OK to initialize Sequence settings?", "warning",
                                                    MessageBoxButtons.OKCancel,
                                                    MessageBoxIcon.Warning,
                                                    MessageBoxDefaultButton.Button2);

            // Closing the box without choosing also returns Cancel, so only an explicit OK resets
            // anything.
            if (res == DialogResult.Cancel)
            {
                return;
            }
            // Gen1 resets "SeqUSBEdit_G1" and Gen2 resets "SeqUSBEdit_G2". Any other index falls
            // through and nothing is reset.
            switch (m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndex)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    SetDefaultSettings(Conts.GetCont("SeqUSBEdit_G1"), Models.GetModel("SeqUSBEdit_G1"));
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    SetDefaultSettings(Conts.GetCont("SeqUSBEdit_G2"), Models.GetModel("SeqUSBEdit_G2"));
                    break;
            }
        }

        //各Panel
        private void _pictureBoxeSSInactive_Click(object sender, EventArgs e)
        {
            // Shows only the inactive panel that matches the current bitrate.
            _SeqUSBEditPanelAllHide();
            switch (m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndex)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    m_UCtrlSeqUSB.panelGen1Inactive.Show();
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    m_UCtrlSeqUSB.panelGen2Inactive.Show();
                    break;
            }
        }
        private void _pictureBoxPolling_Click(object sender, EventArgs e)
        {
            // Shows only the polling panel that matches the current bitrate.
            _SeqUSBEditPanelAllHide();
            switch (m_UCtrlSeqUSB.comboBoxUsbOperationBitrate.SelectedIndex)
            {
                case (int)eSEQ_USB_Op_Bitrate.Gen1:
                    m_UCtrlSeqUSB.panelGen1Polling.Show();
                    break;
                case (int)eSEQ_USB_Op_Bitrate.Gen2:
                    m_UCtrlSeqUSB.panelGen2Polling.Show();
                    break;
            }
        }
        //LBPM,LFPS Panel
        private void _Lbpm_Click(object sender, EventArgs e)
        {
            _SeqUSBLfpsAllHide();
            m_FormOption.pictureBoxLbpm.Show();
            m_FormOption.labelLBPM.Show();
        }
        /// <summary>
        /// Swaps the option dialog's diagram so that the LFPS picture and label are the only ones
        /// visible.
        /// </summary>
        private void _Lfps_Click(object sender, EventArgs e)
        {
            _SeqUSBLfpsAllHide();
            m_FormOption.pictureBoxLfps.Show();
            m_FormOption.labelLFPS.Show();
        }
        private void _Common_Click(object sender, EventArgs e)
        {
            _SeqUSBLfpsAllHide();
            m_FormOption.pictureBoxLfps.Show();
            m_FormOption.labelLFPS.Show();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Hides every diagram picture and label on the option dialog. Callers then show exactly
        /// one picture and label pair, so they never overlap.
        /// </summary>
        private void _SeqUSBLfpsAllHide()
        {
            m_FormOption.pictureBoxMain.Hide();
            m_FormOption.pictureBoxLbpm.Hide();
            m_FormOption.pictureBoxLfps.Hide();
            m_FormOption.pictureBoxScd.Hide();
            m_FormOption.labelLBPM.Hide();
            m_FormOption.labelLFPS.Hide();
        }

        /// <summary>
        /// Hides the six Gen1 and Gen2 edit panels. The callers show at most one afterwards,
        /// because all panels can sit at the same location.
        /// </summary>
        private void _SeqUSBEditPanelAllHide()
        {
            m_UCtrlSeqUSB.panelGen1Inactive.Hide();
            m_UCtrlSeqUSB.panelGen2Inactive.Hide();
            m_UCtrlSeqUSB.panelGen1Polling.Hide();
            m_UCtrlSeqUSB.panelGen2Polling.Hide();
            m_UCtrlSeqUSB.panelGen1Summary.Hide();
            m_UCtrlSeqUSB.panelGen2Summary.Hide();
        }

        /// <summary>
        /// Enables or disables the controls that must not be used while a sequence runs. Like the
        /// test pattern update, it marshals onto the main form's thread when called from elsewhere,
        /// and the change lands asynchronously.
        /// </summary>
        public void SetEnableforSequence(bool enable)
        {
            Form mainForm = Conts.GetMainView();

            if (mainForm.InvokeRequired)
            {
                mainForm.BeginInvoke(new SetEnableforSequencedelegate(this._SetEnableforSequencePrivate), new object[] { enable });

            }
            else
            {
                _SetEnableforSequencePrivate(enable);
            }
        }

        /// <summary>
        /// Toggles the reset button, the transmit button and the wait LFPS checkbox together.
        /// </summary>
        private void _SetEnableforSequencePrivate(bool enbl)
        {

            m_UCtrlSeqUSB.buttonReset.Enabled = enbl;
            m_UCtrlSeqUSB.radioButtonTransmitTestPattern.Enabled = enbl;
            m_UCtrlSeqUSB.checkBoxUSBWaitLFPS.Enabled = enbl;
        }

        #endregion

        #region デリゲート

        /// <summary>
        /// Delegate types for BeginInvoke, which needs a concrete delegate whose signature matches
        /// the target method taking a bool.
        /// </summary>
        private delegate void SetEnableforSequencedelegate(bool enable);
        private delegate void SetEnableforTransmitTestPattern(bool enable);
        private delegate void UpdateViewForTransmitOrStopTestpattern(bool bl);   

        #endregion
        
    }
}
