/*
 * Drives the PCIe sequence screen: it links panel and option-form controls to parameter keys,
 * registers the sequence and BER measurement buttons, and switches which editor panel and option
 * group is visible. Almost every display decision comes from two combo box indices on the panel:
 * comboBoxOperationBitrate (cases 0 to 3, commented Gen1 to Gen4) and comboBoxLoopbackThrough (0
 * selects the Cfg variant, any other value the Rcvy variant). Each handler that picks an editor
 * panel first calls _SeqPCIeEditPanelAllHide and then shows at most one panel, so the hide must
 * come before the show. The constructor's lookups fill the three form fields, and every later
 * method reads them. The public SetEnable methods may be called off the UI thread and marshal onto
 * the main view before touching buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework;
using SeqPCIe.View;
using SeqPCIe;
using ElleVan.Model;

namespace SeqPCIe.Controller
{
    /// <summary>
    /// Controller for the model key passed to the constructor. It holds no sequence state of its
    /// own; every decision reads the current combo box selections on the panel.
    /// </summary>
    class Cont_SeqPCIe : ContBase
    {
         // Forms
        ElleVan.View.FormMain m_FormMain;
        /// <summary>
        /// Panel that holds the bitrate and loopback combo boxes, the picture boxes for the
        /// sequence steps, every editor panel and the BER controls.
        /// </summary>
        private UserControlSeqPCIe m_UCtrlPCIe;
        /// <summary>
        /// Option dialog, shown modally by _buttonOption_Click and closed by its own Close button.
        /// </summary>
        private View.SeqPCIe_Option m_FormOption;

        /// <summary>
        /// X position used only for the three Rcvy summary panels, which sit further right than the
        /// rest.
        /// </summary>
        private int PanelHorizontalPosition1 = 408;    // Render_Ctrl
        /// <summary>
        /// X position shared by the Detect, Cfg Configuration, Loopback and Cfg summary panels.
        /// Several panels are placed at the same point and overlap, so only the hide and show logic
        /// keeps one visible.
        /// </summary>
        private int PanelHorizontalPosition2 = 204;    // Render_Ctrl
        /// <summary>
        /// Y position used for every editor panel placed in _initSizeAndLocations.
        /// </summary>
        private int PanelVerticalPosition = 24;        // Render_Ctrl

        /// <summary>
        /// Builds a Model_SeqPCIe with the same key for the base class, then looks up the views by
        /// name. The casts throw InvalidCastException if a name resolves to another type. A lookup
        /// that returns null makes the first member access below throw.
        /// </summary>
        public Cont_SeqPCIe(string key)
            : base(key, new Model.Model_SeqPCIe(key))
        {
            // Editor Form
            // Panel
            m_FormMain = (ElleVan.View.FormMain)Conts.GetMainView();
            // Panel and option form are fetched by string name, so renaming either registered view
            // breaks this constructor.
            m_UCtrlPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
            m_FormOption = (View.SeqPCIe_Option)Conts.GetView("SeqPCIe_Option");

            // Pairs each parameter key with a control. Most keys use an option form control, and
            // some use a panel control. The parameter names read elsewhere through
            // Models.GetParamEnum("SeqPCIe", ...) must match these keys.
            this.AssignControlToParamKey("FtsNumber", m_FormOption.numericUpDownFtsNumber);
            this.AssignControlToParamKey("LinkNumber", m_FormOption.numericUpDownLinkNumber);
            this.AssignControlToParamKey("LaneNumber", m_FormOption.numericUpDownLaneNumber);
            this.AssignControlToParamKey("DisableScrambling", m_FormOption.comboBoxDisableScrambling);
            this.AssignControlToParamKey("FullSwing", m_FormOption.numericUpDownFullSwing);
            this.AssignControlToParamKey("LowFrequency", m_FormOption.numericUpDownLowFrequency);
            this.AssignControlToParamKey("SkpInsert", m_FormOption.comboBoxSkpInsert);
            this.AssignControlToParamKey("SkpRemove", m_FormOption.comboBoxSkpRemove);
            this.AssignControlToParamKey("SkpLengthG3_4", m_FormOption.comboBoxSkpLengthG3_4);
            this.AssignControlToParamKey("SkpIntervalG3_4", m_FormOption.numericUpDownSkpIntervalG3_4);
            this.AssignControlToParamKey("SkpDoubleG3_4", m_FormOption.comboBoxSkpDoubleG3_4);
            this.AssignControlToParamKey("SkpLengthG1_2", m_FormOption.comboBoxSkpLengthG1_2);
            this.AssignControlToParamKey("SkpIntervalG1_2", m_FormOption.numericUpDownSkpIntervalG1_2);
            this.AssignControlToParamKey("SkpDoubleG1_2", m_FormOption.comboBoxSkpDoubleG1_2);
            this.AssignControlToParamKey("LoopbackEntryTsPtn", m_FormOption.comboBoxLoopbackEntryTsPtn);
            this.AssignControlToParamKey("PollingActiveTsPtn", m_FormOption.comboBoxPollingActiveTsPtn);
            this.AssignControlToParamKey("SrisOnOff", m_FormOption.comboBoxSrisOnOff);
            // The bitrate combo registered here is the same control whose SelectedIndex drives
            // every panel switch in this class.
            this.AssignControlToParamKey("OperationBitratePpg", m_UCtrlPCIe.comboBoxOperationBitrate);
            this.AssignControlToParamKey("LoopbackThrough", m_UCtrlPCIe.comboBoxLoopbackThrough);
            this.AssignControlToParamKey("LoopbackTestPtn", m_UCtrlPCIe.comboBoxLoopbackTestPtn);
            this.AssignControlToParamKey("ResetEieosInterval", m_FormOption.comboBoxResetEieosInterval);
            this.AssignControlToParamKey("EieosFor16G", m_FormOption.comboBoxEieosFor16G);
            this.AssignControlToParamKey("ComplianceTestPtnSel", m_UCtrlPCIe.comboBoxComplianceTestPtnSel);
            this.AssignControlToParamKey("InsertDelaySymbolCPtn", m_UCtrlPCIe.comboBoxInsertDelaySymbolCPtn);
            this.AssignControlToParamKey("UserTestTxPtnPrbs", m_UCtrlPCIe.comboBoxUserTestTxPtnPrbs);
            this.AssignControlToParamKey("SequenceState", m_UCtrlPCIe.comboBoxSequenceState);
            this.AssignControlToParamKey("HostRxPresetHintGen3", m_FormOption.comboBoxHostRxPresetHintGen3);
            this.AssignControlToParamKey("HostTxPresetGen3", m_FormOption.comboBoxHostTxPresetGen3);
            this.AssignControlToParamKey("HostTxPrecursorGen3", m_FormOption.numericUpDownHostTxPrecursorGen3);
            this.AssignControlToParamKey("HostTxCursorGen3", m_FormOption.numericUpDownHostTxCursorGen3);
            this.AssignControlToParamKey("HostTxPostcursorGen3", m_FormOption.numericUpDownHostTxPostcursorGen3);
            this.AssignControlToParamKey("DUTUsePresetGen3", m_FormOption.comboBoxDUTUsePresetGen3);
            this.AssignControlToParamKey("DUTRxPresetHintGen3", m_FormOption.comboBoxDUTRxPresetHintGen3);
            this.AssignControlToParamKey("DUTTxPresetGen3", m_FormOption.comboBoxDUTTxPresetGen3);
            this.AssignControlToParamKey("DUTTxPrecursorGen3", m_FormOption.numericUpDownDUTTxPrecursorGen3);
            this.AssignControlToParamKey("DUTTxCursorGen3", m_FormOption.numericUpDownDUTTxCursorGen3);
            this.AssignControlToParamKey("DUTTxPostcursorGen3", m_FormOption.numericUpDownDUTTxPostcursorGen3);
            this.AssignControlToParamKey("HostRxPresetHintGen4", m_FormOption.comboBoxHostRxPresetHintGen4);
            this.AssignControlToParamKey("HostTxPresetGen4", m_FormOption.comboBoxHostTxPresetGen4);
            this.AssignControlToParamKey("HostTxPrecursorGen4", m_FormOption.numericUpDownHostTxPrecursorGen4);
            this.AssignControlToParamKey("HostTxCursorGen4", m_FormOption.numericUpDownHostTxCursorGen4);
            this.AssignControlToParamKey("HostTxPostcursorGen4", m_FormOption.numericUpDownHostTxPostcursorGen4);
            this.AssignControlToParamKey("DUTUsePresetGen4", m_FormOption.comboBoxDUTUsePresetGen4);
            this.AssignControlToParamKey("DUTRxPresetHintGen4", m_FormOption.comboBoxDUTRxPresetHintGen4);
            this.AssignControlToParamKey("DUTTxPresetGen4", m_FormOption.comboBoxDUTTxPresetGen4);
            this.AssignControlToParamKey("DUTTxPrecursorGen4", m_FormOption.numericUpDownDUTTxPrecursorGen4);
            this.AssignControlToParamKey("DUTTxCursorGen4", m_FormOption.numericUpDownDUTTxCursorGen4);
            this.AssignControlToParamKey("DUTTxPostcursorGen4", m_FormOption.numericUpDownDUTTxPostcursorGen4);
            this.AssignControlToParamKey("LinkLaneLinkLtssmUpstream", m_UCtrlPCIe.comboBoxLinkLaneLinkLtssmUpstream);
            this.AssignControlToParamKey("TxDefaultPresetForGen1", m_FormOption.comboBoxTxDefaultPresetForGen1);
            this.AssignControlToParamKey("LoopbackPresetEnable", m_FormOption.comboBoxLoopbackPresetEnable);
            this.AssignControlToParamKey("LoopbackPreset", m_FormOption.comboBoxLoopbackPreset);
            // LoopbackPreset is passed twice, once with the option form combo and once with the
            // shortcut on the panel, so both controls are given the same key.
            this.AssignControlToParamKey("LoopbackPreset", m_UCtrlPCIe.LoopbackPreset_shortcut);
            this.AssignControlToParamKey("DeemphasisForGen2", m_FormOption.comboBoxDeemphasisForGen2);
            this.AssignControlToParamKey("SeqAutoSearch", m_FormOption.checkBoxSeqAutoSearch);
            this.AssignControlToParamKey("SetCTLEValue", m_FormOption.numericUpDownCTLEValue);
            // SetCTLEValue is likewise given both the option form numeric field and the panel
            // shortcut.
            this.AssignControlToParamKey("SetCTLEValue", m_UCtrlPCIe.numericUpDownCTLEValue_shortcut);

            // Measurement
            // Sequence Start
            this.AssignControlToMeasure("Meas_SeqPCIe", m_UCtrlPCIe.buttonSeqStart, "Sequence Start", "Stop", "Unlink", null);
            // BER Measurement
            this.AssignControlToMeasure("Meas_BerMeas", m_UCtrlPCIe.buttonBerMeasStart, "BER Measurement", "Stop", () =>
            {
                // BER may start only while the link is L_Linked and no JTOL measurement runs.
                // Any other link state keeps the start button blocked.
                if ((Meas.LState)Framework.Meas.GetLinkState() == Meas.LState.L_Linked && Framework.Meas.GetJtolkState() != Meas.JState.J_Measure)
                    return true;
                else return false;
            });
            // Each generation has its own BER measurement time field. _ChangeBerMeasurementRev
            // shows only the one that matches the selected bitrate.
            this.AssignControlToParamKey("BerMeasurementTimeGen1", m_UCtrlPCIe.numericUpDownBerMeasTimeGen1);
            this.AssignControlToParamKey("BerMeasurementTimeGen2", m_UCtrlPCIe.numericUpDownBerMeasTimeGen2);
            this.AssignControlToParamKey("BerMeasurementTimeGen3", m_UCtrlPCIe.numericUpDownBerMeasTimeGen3);
            this.AssignControlToParamKey("BerMeasurementTimeGen4", m_UCtrlPCIe.numericUpDownBerMeasTimeGen4);
            this.AssignControlToParamKey("ErrorCountThreshold", m_UCtrlPCIe.numericUpDownErrorCountThreshold);
            // Error threshold and cycle are registered once and are not switched by bitrate.
            this.AssignControlToParamKey("MeasurementCycle", m_UCtrlPCIe.comboBoxMeasurementCycle);

            // Option Button Event Register
            m_UCtrlPCIe.buttonOption.Click += new System.EventHandler(this._buttonOption_Click);
            // Closing the option form ends the modal ShowDialog call in _buttonOption_Click.
            m_FormOption.buttonClose.Click += new System.EventHandler(this._buttonClose_Click);
            // Reset asks for confirmation before it restores defaults for the selected editor.
            m_UCtrlPCIe.buttonReset.Click += new System.EventHandler(this._buttonReset_Click);
            m_UCtrlPCIe.buttonSummary.Click += new System.EventHandler(this._buttonSummary_Click);

            // Each sequence step picture box chooses its own editor panel. Polling reuses the
            // Detect handler.
            m_UCtrlPCIe.pictureBoxDetect.Click += new System.EventHandler(this._pictureBoxDetect_Click);
            m_UCtrlPCIe.pictureBoxPolling.Click += new System.EventHandler(this._pictureBoxPolling_Click);
            m_UCtrlPCIe.pictureBoxConfiguration.Click += new System.EventHandler(this._pictureBoxConfiguration_Click);
            m_UCtrlPCIe.pictureBoxRecovery.Click += new System.EventHandler(this._pictureBoxRecovery_Click);
            m_UCtrlPCIe.pictureBoxLoopback.Click += new System.EventHandler(this._pictureBoxLoopback_Click);


            /// comboBox Event Handler
            m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndexChanged += new System.EventHandler(this._comboBoxOperationBitrate_IndexChanged);
            // Changing the loopback route refreshes the summary panel, and for Gen1 with route 1
            // it may show a warning instead.
            m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndexChanged += new System.EventHandler(this._comboBoxLoopbackThrough_IndexChanged);
            // The test pattern choice decides whether compliance or PRBS controls are enabled and
            // visible.
            m_UCtrlPCIe.comboBoxLoopbackTestPtn.SelectedIndexChanged += new System.EventHandler(this._LoopbackTestPtnIndexChanged_IndexChanged);
            // Enables or disables the LoopbackPreset parameter from the option form selection.
            m_FormOption.comboBoxLoopbackPresetEnable.SelectedIndexChanged += new System.EventHandler(this._LoopbackPresetEnableChanged_IndexChanged);
            m_FormOption.comboBoxSrisOnOff.SelectedIndexChanged += new System.EventHandler(this._comboBoxSrisOnOff_IndexChanged);

            // Both measurement start buttons share one EnabledChanged handler, and the three
            // one-shot buttons below share another.
            m_UCtrlPCIe.buttonSeqStart.EnabledChanged += this.measButton_EnabledChanged;
            m_UCtrlPCIe.buttonBerMeasStart.EnabledChanged += this.measButton_EnabledChanged;
            m_UCtrlPCIe.buttonReset.EnabledChanged += this.oneshotButton_EnabledChanged;
            m_UCtrlPCIe.buttonSummary.EnabledChanged += this.oneshotButton_EnabledChanged;
            m_UCtrlPCIe.buttonOption.EnabledChanged += this.oneshotButton_EnabledChanged;

            // Manual error insertion sends a command through the Measure model.
            m_UCtrlPCIe.buttonAddError.Click += new System.EventHandler(this._addErrButton_Clicked);

            // All panels are hidden first, and then _initSizeAndLocations shows
            // panelGen3CfgSummary. The screen therefore starts on the Gen3 Cfg summary whatever
            // the combo boxes hold, until a combo or button handler runs.
            _SeqPCIeEditPanelAllHide();
               _initSizeAndLocations();
        }

        /// <summary>
        /// Places every editor panel and option group at fixed pixel positions and shows the
        /// initial summary panel. Panels for different combinations share a position, so this
        /// layout relies on only one being visible at a time.
        /// </summary>
        private void _initSizeAndLocations()
        {
            // Editor
            m_UCtrlPCIe.panelGen3CfgSummary.Show();
            // Summary and Reset sit side by side on the top row of the panel.
            m_UCtrlPCIe.buttonSummary.Location = new System.Drawing.Point(445, 8);
            m_UCtrlPCIe.buttonReset.Location = new System.Drawing.Point(531, 8);

            // All Detect panels share (204, 24), which is PanelHorizontalPosition2 and
            // PanelVerticalPosition.
            m_UCtrlPCIe.panelGen1Detect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2CfgDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2RcvyDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3CfgDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3RcvyDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4CfgDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4RcvyDetect.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);

            // Configuration panels exist only for the Rcvy route. The Cfg route's Configuration
            // step reuses the Detect panel instead.
            m_UCtrlPCIe.panelGen2RcvyCofiguration.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3RcvyCofiguration.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4RcvyCofiguration.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);

            // Recovery panels use literal X values instead of the shared fields: 202 for Gen2 and
            // Gen3, and 114 for Gen4.
            m_UCtrlPCIe.panelGen2RcvyRecovery.Location = new System.Drawing.Point(202, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3RcvyRecovery.Location = new System.Drawing.Point(202, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4RcvyRecovery.Location = new System.Drawing.Point(114, PanelVerticalPosition);

            m_UCtrlPCIe.panelGen1Loopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2CfgLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2RcvyLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3CfgLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3RcvyLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4CfgLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4RcvyLoopback.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);

            // Cfg summaries go at X 204 and Rcvy summaries at X 408 (PanelHorizontalPosition1).
            m_UCtrlPCIe.panelGen1CfgSummary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2CfgSummary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen2RcvySummary.Location = new System.Drawing.Point(PanelHorizontalPosition1, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3CfgSummary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen3RcvySummary.Location = new System.Drawing.Point(PanelHorizontalPosition1, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4CfgSummary.Location = new System.Drawing.Point(PanelHorizontalPosition2, PanelVerticalPosition);
            m_UCtrlPCIe.panelGen4RcvySummary.Location = new System.Drawing.Point(PanelHorizontalPosition1, PanelVerticalPosition);

            // Option
            m_FormOption.buttonClose.Location = new System.Drawing.Point(459, 457);

            // The three preset groups overlap at (460, 12). _buttonOption_Click shows at most one
            // of them, and only when it widens the form to 740 so that X 460 is inside it.
            m_FormOption.groupBoxGen2Preset.Location = new System.Drawing.Point(460, 12);
            m_FormOption.groupBoxGen3Preset.Location = new System.Drawing.Point(460, 12);
            m_FormOption.groupBoxGen4Preset.Location = new System.Drawing.Point(460, 12);

            // BER Measurement PCIe Revision
            m_UCtrlPCIe.panelBerMeasurement.Location = new System.Drawing.Point(209, 1);
        }

        /// <summary>
        /// Lays out the option form for the current bitrate and then opens it modally. It starts
        /// from the wide 740 by 530 layout with the 128b/130b SKP group visible. Index 1 swaps to
        /// the 8b/10b group and shows Gen2 presets. Index 2 keeps 128b/130b and shows Gen3 presets.
        /// Index 3 keeps 128b/130b and shows Gen4 presets. Any other index, including 0 or -1,
        /// narrows the form to 563 and shows 8b/10b with no preset group.
        /// </summary>
        private void _buttonOption_Click(object sender, EventArgs e)
        {
            // Form Size change
            m_FormOption.Size = new System.Drawing.Size(740, 530);
            // The Close button moves with the form width: 621 on the wide layout and 459 on the
            // narrow one, which matches the startup position.
            m_FormOption.buttonClose.Location = new System.Drawing.Point(621, 457);

            // Both SKP groups are placed at (85, 90) and overlap. Each branch below leaves exactly
            // one of them shown.
            m_FormOption.groupBoxSkp8b10b.Location = new System.Drawing.Point(85, 90);
            m_FormOption.groupBoxSkp8b10b.Hide();


            m_FormOption.groupBoxSkp128b130b.Location = new System.Drawing.Point(85, 90);
            // This default is kept for indices 2 and 3, since those branches only change the
            // preset groups.
            m_FormOption.groupBoxSkp128b130b.Show();

            // change option form by data bit rate
            if (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex == 1)
            {
                // Index 1 swaps the SKP groups, because the 8b/10b group is the one shown for this
                // bitrate.
                m_FormOption.groupBoxSkp8b10b.Show();
                m_FormOption.groupBoxSkp128b130b.Hide();

                m_FormOption.groupBoxGen2Preset.Show();
                m_FormOption.groupBoxGen3Preset.Hide();
                m_FormOption.groupBoxGen4Preset.Hide();

            }
            else if (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex == 2)
            {
                m_FormOption.groupBoxGen2Preset.Hide();
                m_FormOption.groupBoxGen3Preset.Show();
                m_FormOption.groupBoxGen4Preset.Hide();
            }
            else if (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex == 3)
            {
                m_FormOption.groupBoxGen2Preset.Hide();
                m_FormOption.groupBoxGen3Preset.Hide();
                m_FormOption.groupBoxGen4Preset.Show();
            }
            else
            {
                // Fallback for index 0 or no selection: a narrow form with no preset group
                // visible.
                m_FormOption.Size = new System.Drawing.Size(563, 530);
                m_FormOption.buttonClose.Location = new System.Drawing.Point(459, 457);

                m_FormOption.groupBoxGen2Preset.Hide();
                m_FormOption.groupBoxGen3Preset.Hide();
                m_FormOption.groupBoxGen4Preset.Hide();

                m_FormOption.groupBoxSkp8b10b.Show();
                m_FormOption.groupBoxSkp128b130b.Hide();
            }
            // The form opens centred on its parent with the main view as owner. ShowDialog blocks
            // this handler until _buttonClose_Click closes the form.
            m_FormOption.StartPosition = FormStartPosition.CenterParent;
            m_FormOption.ShowDialog(Conts.GetMainView());
        }

        private void _buttonClose_Click(object sender, EventArgs e)
        {
            // Ends the modal loop started by ShowDialog in _buttonOption_Click.
            m_FormOption.Close();
        }

        /// <summary>
        /// Bitrate change does three things in order, all keyed by the new index: it shows the
        /// matching summary panel, sets the compliance delay-symbol enable, and updates the BER
        /// revision label and time field.
        /// </summary>
        private void _comboBoxOperationBitrate_IndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            _SeqPCIeEditSummaryHideAndShow(); // Seq Editor

            _InsertDelaySymbolCPtnEnable(comboBox.SelectedIndex); // Compliance Pattern

            _ChangeBerMeasurementRev(comboBox.SelectedIndex);// BER Measurement PCIe Revision
        }

        /// <summary>
        /// Indices 0 and 1 enable InsertDelaySymbolCPtn, and 2 and 3 disable it. Any other value,
        /// such as -1 with no selection, leaves the enable state as it was.
        /// </summary>
        private void _InsertDelaySymbolCPtnEnable (int index)
        {
            // Reads the parameter object from the "SeqPCIe" model by name, not the panel combo, so
            // the enable state applies to the parameter.
            Framework.Param.ParamBase paramTestPtn = Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn");
            switch (index)
            {
                case 0:
                case 1:
                    paramTestPtn.SetEnable(true);
                    break;
                case 2:
                case 3:
                    paramTestPtn.SetEnable(false);
                    break;
            }
        }

        /// <summary>
        /// Hides all four BER time fields and then shows one for indices 0 to 3, with the matching
        /// revision text. For any other index no field is shown and the label keeps the initial
        /// "PCIe 1.0/1.1" string. For example, -1 leaves every field hidden but labels the panel as
        /// 1.0/1.1.
        /// </summary>
        private void _ChangeBerMeasurementRev (int index)
        {
            m_UCtrlPCIe.numericUpDownBerMeasTimeGen1.Hide();
            m_UCtrlPCIe.numericUpDownBerMeasTimeGen2.Hide();
            m_UCtrlPCIe.numericUpDownBerMeasTimeGen3.Hide();
            m_UCtrlPCIe.numericUpDownBerMeasTimeGen4.Hide();

            // Default text used when the index matches no case.
            string strRevision = "PCIe 1.0/1.1";

            switch (index)
            {
                case 0:
                    strRevision = "PCIe 1.0/1.1";
                    m_UCtrlPCIe.numericUpDownBerMeasTimeGen1.Show();
                    break;
                case 1:
                    strRevision = "PCIe 2.0";
                    m_UCtrlPCIe.numericUpDownBerMeasTimeGen2.Show();
                    break;
                case 2:
                    strRevision = "PCIe 3.0/3.1";
                    m_UCtrlPCIe.numericUpDownBerMeasTimeGen3.Show();
                    break;
                case 3:
                    strRevision = "PCIe 4.0";
                    m_UCtrlPCIe.numericUpDownBerMeasTimeGen4.Show();
                    break;

            }
            // Written on every call, so the label always matches the last index passed in, or the
            // default string.
            m_UCtrlPCIe.labelRevision.Text = strRevision;
        }

        /// <summary>
        /// Validates a loopback route change against the bitrate and then refreshes the summary.
        /// The bitrate is taken from the parameter and the route from the combo that raised the
        /// event.
        /// </summary>
        private void _comboBoxLoopbackThrough_IndexChanged(object sender, EventArgs e)
        {
            // The "0" comparison below relies on the parameter's ToString giving the selected
            // index as a decimal string. _LoopbackTestPtnIndexChanged_IndexChanged relies on the
            // same format when it calls int.Parse.
            string strBitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();

            ComboBox comboBox = (ComboBox)sender;
            // Compared as a string so both values use the same form in the test below.
            string strThrough = comboBox.SelectedIndex.ToString();

            string strMsg = "";

            // Only route index 1 under bitrate "0" produces a message. Every other pair leaves
            // strMsg empty and goes straight to the summary refresh.
            if (strBitrate == "0" && strThrough == "1")
            {
                strMsg = "Only \"Configuration\" setting enabled at Loopback Through when \"PCIe 1.0/1.1\" selected at Specification.";
            }

            // The message box appears only in local operation, while the "SeqPCIe" controller is
            // registered, and when there is a message. It then returns and skips the summary
            // refresh. For example, bitrate "0" with route 1 in remote mode skips the box and
            // reaches the refresh, where Gen1 has no panel for a non-zero route, so every panel
            // stays hidden.
            if (!ScpiPackBase.IsRemote() && Conts.GetCont("SeqPCIe") != null && strMsg != "")
            {
                Conts.ShowMessageBox(strMsg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2, null);
                return;
            }

            // Reached on valid changes and whenever the message box is suppressed.
            _SeqPCIeEditSummaryHideAndShow();
        }

        /// <summary>
        /// Switches the loopback test pattern between the index 0 branch, where compliance pattern
        /// controls are active, and all other indices, where PRBS controls are active. The
        /// parameter enable flags and control visibility are changed together so they stay in step.
        /// </summary>
        private void _LoopbackTestPtnIndexChanged_IndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            if (comboBox.SelectedIndex == 0) //or  index == ElleVan::Serials::PCIE::LoopbackTestPtn::e_LoopbackUser
            {

                Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(false);
                // Enabled unconditionally here and then corrected by the call below. Reversing the
                // two lines would leave it enabled for Gen3 and Gen4. For example, bitrate "2":
                // this line enables it, and _InsertDelaySymbolCPtnEnable(2) disables it again.
                Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(true);
                Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetEnable(true);
                // int.Parse throws FormatException if the bitrate parameter's text is not a plain
                // integer.
                _InsertDelaySymbolCPtnEnable(int.Parse(Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString()));

                // The compliance and PRBS selectors are swapped in visibility, so at most one of
                // them is shown.
                m_UCtrlPCIe.comboBoxComplianceTestPtnSel.Show();
                m_UCtrlPCIe.comboBoxUserTestTxPtnPrbs.Hide();


                // The delay-symbol panel is shown even when the parameter was just disabled for
                // Gen3 or Gen4. Visibility and enable state are handled separately.
                m_UCtrlPCIe.panelInsertDelaySymbol.Show();
            }
            else //  PRBS patterns
            {
                // In the PRBS branch only the PRBS selector parameter stays enabled. Both
                // compliance parameters are disabled, whatever the bitrate.
                Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(true);
                Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(false);
                Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetEnable(false);

                m_UCtrlPCIe.comboBoxUserTestTxPtnPrbs.Show();
                m_UCtrlPCIe.comboBoxComplianceTestPtnSel.Hide();

                // Hidden together with the compliance selector so none of its controls show for
                // PRBS patterns.
                m_UCtrlPCIe.panelInsertDelaySymbol.Hide();
            }
        }

        private void _comboBoxSrisOnOff_IndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
        }


        /// <summary>
        /// Index 0 disables LoopbackPreset and index 1 enables it. Other indices leave it
        /// unchanged.
        /// </summary>
        private void _LoopbackPresetEnableChanged_IndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            switch (comboBox.SelectedIndex)
            {
                case 0:
                    Models.GetParamEnum("SeqPCIe", "LoopbackPreset").SetEnable(false);
                    break;
                case 1:
                    Models.GetParamEnum("SeqPCIe", "LoopbackPreset").SetEnable(true);
                    break;
            }
        }

        /// <summary>
        /// Hides every editor panel and shows the Detect panel for the current bitrate and route.
        /// Gen1 has a panel only for route 0, so Gen1 with another route, or a bitrate outside 0 to
        /// 3, leaves all panels hidden.
        /// </summary>
        private void _pictureBoxDetect_Click(object sender, EventArgs e)
        {
            this._SeqPCIeEditPanelAllHide();

            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen1Detect.Show();
                    }
                    break;

                case 1: // Gen2
                    // From Gen2 upward, route 0 picks the Cfg variant and any other route picks
                    // the Rcvy variant.
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen2CfgDetect.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen2RcvyDetect.Show();
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen3CfgDetect.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen3RcvyDetect.Show();
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen4CfgDetect.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen4RcvyDetect.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Polling has no panels of its own and shows exactly what Detect would.
        /// </summary>
        private void _pictureBoxPolling_Click(object sender, EventArgs e)
        {
            this._pictureBoxDetect_Click(sender, e);
        }

        /// <summary>
        /// On route 0 the Configuration step delegates to the Detect handler. That handler runs its
        /// own hide-all and shows the Detect panel, so the Cfg route has no separate configuration
        /// view. Rcvy routes get a dedicated configuration panel for Gen2 to Gen4.
        /// </summary>
        private void _pictureBoxConfiguration_Click(object sender, EventArgs e)
        {
            this._SeqPCIeEditPanelAllHide();

            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    // Gen1 with a non-zero route shows nothing, because this case has no else
                    // branch.
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    break;

                case 1: // Gen2
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen2RcvyCofiguration.Show();
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen3RcvyCofiguration.Show();
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen4RcvyCofiguration.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Same pattern as Configuration: route 0 falls back to the Detect panel, and other routes
        /// show the Rcvy recovery panel placed at its own X in _initSizeAndLocations.
        /// </summary>
        private void _pictureBoxRecovery_Click(object sender, EventArgs e)
        {
            this._SeqPCIeEditPanelAllHide();

            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    break;

                case 1: // Gen2
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen2RcvyRecovery.Show();
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen3RcvyRecovery.Show();
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this._pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen4RcvyRecovery.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike Configuration and Recovery, Loopback has its own panel on both routes. Gen1 has
        /// one only for route 0.
        /// </summary>
        private void _pictureBoxLoopback_Click(object sender, EventArgs e)
        {
            this._SeqPCIeEditPanelAllHide();

            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen1Loopback.Show();
                    }
                    break;

                case 1: // Gen2
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen2CfgLoopback.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen2RcvyLoopback.Show();
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen3CfgLoopback.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen3RcvyLoopback.Show();
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen4CfgLoopback.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen4RcvyLoopback.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation and then restores defaults for the editor that matches the bitrate
        /// and route. Button2, the default, is Cancel. Only a Cancel result returns early.
        /// </summary>
        private void _buttonReset_Click(object sender, EventArgs e)
        {
            DialogResult res = Conts.ShowMessageBox("OK to initialize Sequence settings?", "warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, null);

            if (res == DialogResult.Cancel)
                return;

            // The controller and model names follow "SeqPCIeEdit_G" plus the generation plus "Cfg"
            // or "Rcvy". Route 0 picks Cfg. Gen1 with another route, or an unknown bitrate, resets
            // nothing.
            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        // The matching controller and model are fetched by the same name and
                        // passed together to SetDefaultSettings.
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G1Cfg"), Models.GetModel("SeqPCIeEdit_G1Cfg"));
                    }
                    break;

                case 1: // Gen2
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G2Cfg"), Models.GetModel("SeqPCIeEdit_G2Cfg"));
                    }
                    else
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G2Rcvy"), Models.GetModel("SeqPCIeEdit_G2Rcvy"));
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G3Cfg"), Models.GetModel("SeqPCIeEdit_G3Cfg"));
                    }
                    else
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G3Rcvy"), Models.GetModel("SeqPCIeEdit_G3Rcvy"));
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G4Cfg"), Models.GetModel("SeqPCIeEdit_G4Cfg"));
                    }
                    else
                    {
                        this.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G4Rcvy"), Models.GetModel("SeqPCIeEdit_G4Rcvy"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Lets the user return to the summary view after clicking a sequence step.
        /// </summary>
        private void _buttonSummary_Click(object sender, EventArgs e)
        {
            _SeqPCIeEditSummaryHideAndShow();
        }

        /// <summary>
        /// Shows the summary panel for the current bitrate and route after hiding all panels. It is
        /// called from the bitrate handler, the loopback route handler and the Summary button. Gen1
        /// with a non-zero route, or a bitrate outside 0 to 3, leaves every panel hidden.
        /// </summary>
        private void _SeqPCIeEditSummaryHideAndShow()
        {
            this._SeqPCIeEditPanelAllHide();

            switch (m_UCtrlPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: // Gen1
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen1CfgSummary.Show();
                    }
                    break;

                case 1: // Gen2
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen2CfgSummary.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen2RcvySummary.Show();
                    }
                    break;

                case 2: // Gen3
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen3CfgSummary.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen3RcvySummary.Show();
                    }
                    break;

                case 3: // Gen4
                    if (m_UCtrlPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlPCIe.panelGen4CfgSummary.Show();
                    }
                    else
                    {
                        m_UCtrlPCIe.panelGen4RcvySummary.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides all 27 editor panels that the handlers in this class switch between. A panel added
        /// elsewhere in this class must also be hidden here, or it stays visible next to the one
        /// just shown.
        /// </summary>
        private void _SeqPCIeEditPanelAllHide()
        {
            m_UCtrlPCIe.panelGen1Detect.Hide();
            m_UCtrlPCIe.panelGen1Loopback.Hide();
            m_UCtrlPCIe.panelGen1CfgSummary.Hide();

            m_UCtrlPCIe.panelGen2CfgDetect.Hide();
            m_UCtrlPCIe.panelGen2CfgLoopback.Hide();
            m_UCtrlPCIe.panelGen2CfgSummary.Hide();
            m_UCtrlPCIe.panelGen2RcvyCofiguration.Hide();
            m_UCtrlPCIe.panelGen2RcvyDetect.Hide();
            m_UCtrlPCIe.panelGen2RcvyLoopback.Hide();
            m_UCtrlPCIe.panelGen2RcvyRecovery.Hide();
            m_UCtrlPCIe.panelGen2RcvySummary.Hide();

            m_UCtrlPCIe.panelGen3CfgDetect.Hide();
            m_UCtrlPCIe.panelGen3CfgLoopback.Hide();
            m_UCtrlPCIe.panelGen3CfgSummary.Hide();
            m_UCtrlPCIe.panelGen3RcvyCofiguration.Hide();
            m_UCtrlPCIe.panelGen3RcvyDetect.Hide();
            m_UCtrlPCIe.panelGen3RcvyLoopback.Hide();
            m_UCtrlPCIe.panelGen3RcvyRecovery.Hide();
            m_UCtrlPCIe.panelGen3RcvySummary.Hide();

            m_UCtrlPCIe.panelGen4CfgDetect.Hide();
            m_UCtrlPCIe.panelGen4CfgLoopback.Hide();
            m_UCtrlPCIe.panelGen4CfgSummary.Hide();
            m_UCtrlPCIe.panelGen4RcvyCofiguration.Hide();
            m_UCtrlPCIe.panelGen4RcvyDetect.Hide();
            m_UCtrlPCIe.panelGen4RcvyLoopback.Hide();
            m_UCtrlPCIe.panelGen4RcvyRecovery.Hide();
            m_UCtrlPCIe.panelGen4RcvySummary.Hide();
        }

        /// <summary>
        /// Enables or disables the Reset button from any thread. When called off the UI thread it
        /// queues the change with BeginInvoke and returns before the button has changed.
        /// </summary>
        public void SetEnableforSequence(bool enable)
        {

            if (Conts.GetMainView().InvokeRequired)
            {
                // The bool is passed as the single delegate argument to the private setter.
                Conts.GetMainView().BeginInvoke(new SetEnableforSequencedelegate(_SetEnableforSequencePrivate), enable);
            }
            else
            {
                _SetEnableforSequencePrivate(enable);
            }
        }

        /// <summary>
        /// Same thread marshalling as SetEnableforSequence, applied to the Add Error button.
        /// </summary>
        public void SetEnableforAddErrorButtons(bool enable)
        {

            if (Conts.GetMainView().InvokeRequired)
            {
                Conts.GetMainView().BeginInvoke(new SetEnableforSequencedelegate(this._SetEnableforAddErrorPrivate), enable);
            }
            else
            {
                this._SetEnableforAddErrorPrivate(enable);
            }
        }

        /// <summary>
        /// One signature serves both private setters, since each takes a single bool.
        /// </summary>
        delegate void SetEnableforSequencedelegate(bool enable);

        /// <summary>
        /// Runs on the UI thread, either directly or through BeginInvoke. Only Reset is touched
        /// here, although the name refers to the sequence.
        /// </summary>
        private void _SetEnableforSequencePrivate(bool enbl)
        {
            m_UCtrlPCIe.buttonReset.Enabled = enbl;
        }

        /// <summary>
        /// Called only on the UI thread through SetEnableforAddErrorButtons.
        /// </summary>
        private void _SetEnableforAddErrorPrivate(bool enbl)
        {
            m_UCtrlPCIe.buttonAddError.Enabled = enbl;
        }

        //For Error Addition
        private void _addErrButton_Clicked(object sender, EventArgs e)
        {
            // The click sends the same "ErrorAddition" command through the "Measure" model as
            // AddSingleError.
            ModelBase model = Models.GetModel("Measure");
            model.SendScpiCommand("ErrorAddition");
        }

        /// <summary>
        /// Sends one error addition command and returns true every time. The result does not
        /// reflect whether the command succeeded.
        /// </summary>
        public bool AddSingleError()
        {
            ModelBase model = Models.GetModel("Measure");
            model.SendScpiCommand("ErrorAddition");
            return true;
        }
    }
}
