/*
 * Controls the PCIe sequence screen. It binds the main user control and the option dialog to the
 * SeqPCIe parameter keys and registers the two measurement buttons. It then keeps the view in step
 * with two selections: the operation bitrate index (0 to 3) and the Loopback Through index (0 or
 * another value). Nearly every handler first calls _SeqPCIeEditPanelAllHide and then shows at most
 * one panel chosen by that pair, and this hide-then-show order keeps a single panel visible.
 * Bitrate changes also toggle the InsertDelaySymbolCPtn param and relabel the revision, and the
 * loopback test pattern decides which pattern controls are enabled and shown. Reset restores
 * defaults on the edit controller and model that match the current pair, and SetEnableforSequence
 * lets callers on any thread lock the Reset button by marshalling onto the main view's thread.
 */
using System;
using System.Windows.Forms;

using ElleVan;
using ElleVan.View;
using Framework;
using Framework.Param;

using SeqPCIe.Model;
using SeqPCIe.Param;
using SeqPCIe.View;

using Framework.View.CustomControl;
using System.Drawing;

namespace SeqPCIe.Controller
{
    /// <summary>
    /// Passes a new Model_SeqPCIe built from the same key to the base constructor, so the
    /// controller and its model share one key.
    /// </summary>
    class Cont_SeqPCIe : ContBase
    {
        #region # Fields #
        /// <summary>
        /// Main window, cast from Conts.GetMainView(). The cast throws InvalidCastException if the
        /// main view is not a FormMain.
        /// </summary>
        private FormMain m_FormMain;
        /// <summary>
        /// Main sequence user control. It holds the bitrate and loopback combos, the state picture
        /// boxes and every Gen1 to Gen4 panel that the handlers below hide and show.
        /// </summary>
        private UserControlSeqPCIe m_UCtrlSeqPCIe;
        /// <summary>
        /// Option dialog. One instance is fetched in the constructor and reused on every Option
        /// click: _buttonOption_Click shows it modally and _buttonClose_Click closes it.
        /// </summary>
        private SeqPCIe_Option m_FormOption;

        // パネルの初期位置(水平)
        private int PanelHorizontalPosition1 = 0;

        // パネルの初期位置(水平)
        private int PanelHorizontalPosition2 = 0;

        // パネルの初期位置(垂直)
        private int PanelVerticalPosition = 0;
        #endregion

        #region # Constructor #
        public Cont_SeqPCIe(string key)
            : base(key, new Model_SeqPCIe(key))
        {
            // フォーム取得
            this.m_FormMain = (FormMain)Conts.GetMainView();
            // Views are looked up by string name and cast. All three lookups must succeed before
            // the bindings below, because every later line dereferences these fields.
            this.m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
            this.m_FormOption = (SeqPCIe_Option)Conts.GetView("SeqPCIe_Option");

            #region UserControlSeqPCIe
            // Pairs each param key with the control that edits it, drawing controls from both the
            // option dialog and the main user control. Keys such as InsertDelaySymbolCPtn,
            // UserTestTxPtnPrbs and ComplianceTestPtnSel are later read back through
            // Models.GetParamEnum("SeqPCIe", key) to change their enable state.
            base.AssignControlToParamKey("FtsNumber", m_FormOption.numericUpDownFtsNumber);
            base.AssignControlToParamKey("LinkNumber", m_FormOption.numericUpDownLinkNumber);
            base.AssignControlToParamKey("LaneNumber", m_FormOption.numericUpDownLaneNumber);
            base.AssignControlToParamKey("DisableScrambling", m_FormOption.checkBoxDisableScrambling);
            base.AssignControlToParamKey("FullSwing", m_FormOption.numericUpDownFullSwing);
            base.AssignControlToParamKey("LowFrequency", m_FormOption.numericUpDownLowFrequency);
            base.AssignControlToParamKey("SkpInsert", m_FormOption.comboBoxSkpInsert);
            base.AssignControlToParamKey("SkpLengthG3_4", m_FormOption.comboBoxSkpLengthG3_4);
            base.AssignControlToParamKey("SkpIntervalG3_4", m_FormOption.numericUpDownSkpIntervalG3_4);
            base.AssignControlToParamKey("SkpLengthG1_2", m_FormOption.comboBoxSkpLengthG1_2);
            base.AssignControlToParamKey("SkpIntervalG1_2", m_FormOption.numericUpDownSkpIntervalG1_2);
            base.AssignControlToParamKey("LoopbackEntryTsPtn", m_FormOption.comboBoxLoopbackEntryTsPtn);
            base.AssignControlToParamKey("PollingActiveTsPtn", m_FormOption.comboBoxPollingActiveTsPtn);
            // SrisOnOff is the one key in this block bound to a text box rather than a numeric,
            // check or combo control.
            base.AssignControlToParamKey("SrisOnOff", m_FormOption.textBoxSrisOnOff);

            // These keys bind to combos on the main user control rather than the option dialog.
            // The bitrate, loopback-through and loopback-test-pattern combos also get
            // SelectedIndexChanged handlers further down.
            base.AssignControlToParamKey("OperationBitratePpg", m_UCtrlSeqPCIe.comboBoxOperationBitrate);
            base.AssignControlToParamKey("LoopbackThrough", m_UCtrlSeqPCIe.comboBoxLoopbackThrough);
            base.AssignControlToParamKey("LoopbackTestPtn", m_UCtrlSeqPCIe.comboBoxLoopbackTestPtn);
            // ResetEieosInterval sits among the main-control keys but binds to a combo on the
            // option dialog.
            base.AssignControlToParamKey("ResetEieosInterval", m_FormOption.comboBoxResetEieosInterval);
            base.AssignControlToParamKey("ComplianceTestPtnSel", m_UCtrlSeqPCIe.comboBoxComplianceTestPtnSel);
            base.AssignControlToParamKey("InsertDelaySymbolCPtn", m_UCtrlSeqPCIe.comboBoxInsertDelaySymbolCPtn);
            base.AssignControlToParamKey("UserTestTxPtnPrbs", m_UCtrlSeqPCIe.comboBoxUserTestTxPtnPrbs);
            base.AssignControlToParamKey("SequenceState", m_UCtrlSeqPCIe.comboBoxSequenceState);

            // Gen3 host-side keys: preset hint, preset, precursor, cursor and postcursor, one
            // control each.
            base.AssignControlToParamKey("HostRxPresetHintGen3", m_FormOption.comboBoxHostRxPresetHintGen3);
            base.AssignControlToParamKey("HostTxPresetGen3", m_FormOption.comboBoxHostTxPresetGen3);
            base.AssignControlToParamKey("HostTxPrecursorGen3", m_FormOption.numericUpDownHostTxPrecursorGen3);
            base.AssignControlToParamKey("HostTxCursorGen3", m_FormOption.numericUpDownHostTxCursorGen3);
            base.AssignControlToParamKey("HostTxPostcursorGen3", m_FormOption.numericUpDownHostTxPostcursorGen3);

            // The DUT side adds a DUTUsePreset key ahead of the same five keys the host side has.
            base.AssignControlToParamKey("DUTUsePresetGen3", m_FormOption.comboBoxDUTUsePresetGen3);
            base.AssignControlToParamKey("DUTRxPresetHintGen3", m_FormOption.comboBoxDUTRxPresetHintGen3);
            base.AssignControlToParamKey("DUTTxPresetGen3", m_FormOption.comboBoxDUTTxPresetGen3);
            base.AssignControlToParamKey("DUTTxPrecursorGen3", m_FormOption.numericUpDownDUTTxPrecursorGen3);
            base.AssignControlToParamKey("DUTTxCursorGen3", m_FormOption.numericUpDownDUTTxCursorGen3);
            base.AssignControlToParamKey("DUTTxPostcursorGen3", m_FormOption.numericUpDownDUTTxPostcursorGen3);

            // The Gen4 block repeats the Gen3 host and DUT keys with a Gen4 suffix, bound to the
            // matching Gen4 controls.
            base.AssignControlToParamKey("HostRxPresetHintGen4", m_FormOption.comboBoxHostRxPresetHintGen4);
            base.AssignControlToParamKey("HostTxPresetGen4", m_FormOption.comboBoxHostTxPresetGen4);
            base.AssignControlToParamKey("HostTxPrecursorGen4", m_FormOption.numericUpDownHostTxPrecursorGen4);
            base.AssignControlToParamKey("HostTxCursorGen4", m_FormOption.numericUpDownHostTxCursorGen4);
            base.AssignControlToParamKey("HostTxPostcursorGen4", m_FormOption.numericUpDownHostTxPostcursorGen4);

            base.AssignControlToParamKey("DUTUsePresetGen4", m_FormOption.comboBoxDUTUsePresetGen4);
            base.AssignControlToParamKey("DUTRxPresetHintGen4", m_FormOption.comboBoxDUTRxPresetHintGen4);
            base.AssignControlToParamKey("DUTTxPresetGen4", m_FormOption.comboBoxDUTTxPresetGen4);
            base.AssignControlToParamKey("DUTTxPrecursorGen4", m_FormOption.numericUpDownDUTTxPrecursorGen4);
            base.AssignControlToParamKey("DUTTxCursorGen4", m_FormOption.numericUpDownDUTTxCursorGen4);
            base.AssignControlToParamKey("DUTTxPostcursorGen4", m_FormOption.numericUpDownDUTTxPostcursorGen4);

            // Automatic Lane Number Settingの追加(Seq Auto arch)
            base.AssignControlToParamKey("SeqAutoSearch", m_FormOption.checkBoxSeqAutoSearch);
            #endregion

            #region UserControlBitErrorMeas
            // Registers the sequence button as a measurement with start, stop and unlink captions,
            // passing null as the last argument instead of a condition delegate.
            base.AssignControlToMeasure("Meas_SeqPCIe",
                                        m_UCtrlSeqPCIe.buttonSeqStart,
                                        "Sequence Start", "Stop", "Unlink", null);

            // The BER button is registered like the sequence button, but with only start and stop
            // captions and a condition delegate as the last argument.
            base.AssignControlToMeasure("Meas_BerMeas",
                                        m_UCtrlSeqPCIe.buttonBerMeasStart,
                                        "BER Measurement", "Stop"
                                        , delegate
                                        {

                                            // The delegate returns true only when both checks
                                            // pass: the link state is Linked and the JState is
                                            // anything other than Jtolk. For example, Linked while
                                            // in Jtolk gives false, and any unlinked state gives
                                            // false.
                                            if
                                            (
                                               Meas.GetLinkState() == Meas.LState.Linked
                                            && Meas.GetJtolkState() != Meas.JState.Jtolk
                                            )
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        });
            #endregion

            //プラミング
            m_UCtrlSeqPCIe.buttonOption.Click += new EventHandler(_buttonOption_Click);
            m_FormOption.buttonClose.Click += new EventHandler(_buttonClose_Click);
            m_UCtrlSeqPCIe.buttonReset.Click += new EventHandler(_buttonReset_Click);
            m_UCtrlSeqPCIe.buttonSummary.Click += new EventHandler(_buttonSummary_Click);
            // Detect and Polling end in the same result, because the Polling handler forwards to
            // the Detect handler.
            m_UCtrlSeqPCIe.pictureBoxDetect.Click += new EventHandler(_pictureBoxDetect_Click);
            m_UCtrlSeqPCIe.pictureBoxPolling.Click += new EventHandler(_pictureBoxPolling_Click);
            m_UCtrlSeqPCIe.pictureBoxConfiguration.Click += new EventHandler(_pictureBoxConfiguration_Click);
            m_UCtrlSeqPCIe.pictureBoxRecovery.Click += new EventHandler(_pictureBoxRecovery_Click);
            m_UCtrlSeqPCIe.pictureBoxLoopback.Click += new EventHandler(_pictureBoxLoopback_Click);
            // The handlers for these three combos read SelectedIndex directly. The inline case
            // comments map bitrate indexes 0 to 3 to PCIe 1.0/1.1, 2.0, 3.0 and 4.0, so the combo
            // item order must stay in that sequence.
            m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndexChanged += new EventHandler(_comboBoxOperationBitrate_IndexChanged);
            m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndexChanged += new EventHandler(_comboBoxLoopbackThrough_IndexChanged);
            m_UCtrlSeqPCIe.comboBoxLoopbackTestPtn.SelectedIndexChanged += new EventHandler(_LoopbackTestPtnIndexChanged_IndexChanged);

            //一括スイッチ
            m_UCtrlSeqPCIe.buttonSeqStart.EnabledChanged += new EventHandler(this.measButton_EnabledChanged);
            // Both measurement buttons share one EnabledChanged handler, and the three one-shot
            // buttons (Reset, Summary, Option) share another. Setting Enabled on any of them,
            // including from _SetEnableforSequencePrivate, therefore runs the matching handler.
            m_UCtrlSeqPCIe.buttonBerMeasStart.EnabledChanged += new EventHandler(this.measButton_EnabledChanged);
            m_UCtrlSeqPCIe.buttonReset.EnabledChanged += new EventHandler(this.oneshotButton_EnabledChanged);
            m_UCtrlSeqPCIe.buttonSummary.EnabledChanged += new EventHandler(this.oneshotButton_EnabledChanged);
            m_UCtrlSeqPCIe.buttonOption.EnabledChanged += new EventHandler(this.oneshotButton_EnabledChanged);

            // Hides every panel before positioning them. _initSizeAndLocations then shows
            // panelGen3CfgSummary, so that panel is the only one visible at start, whatever the
            // combos' initial selection.
            _SeqPCIeEditPanelAllHide();
            _initSizeAndLocations();
        }
        #endregion

        /// <summary>
        /// UserContorlのサイズ&表示位置初期化
        /// </summary>
        private void _initSizeAndLocations()
        {
            // Shown right after the constructor's hide-all, which makes the Gen3 configuration
            // summary the initial panel.
            m_UCtrlSeqPCIe.panelGen3CfgSummary.Show();

            // Summary and Reset sit on the same row at y 8, with Summary 86 pixels to the left of
            // Reset (531 minus 445).
            m_UCtrlSeqPCIe.buttonSummary.Location = new Point(445    //横軸
                                                    , 8);   //縦軸
            m_UCtrlSeqPCIe.buttonReset.Location = new Point(531     //横軸
                                                    , 8);    //縦軸

            #region PanelDetect
            // PanelHorizontalPosition1, PanelHorizontalPosition2 and PanelVerticalPosition start
            // at 0 and nothing here changes them, so every panel placed with them lands at (0, 0)
            // and they overlap. Only one is seen at a time because each handler hides all panels
            // before showing one.
            m_UCtrlSeqPCIe.panelGen1Detect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2CfgDetect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2RcvyDetect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸

            m_UCtrlSeqPCIe.panelGen3CfgDetect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen3RcvyDetect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen4RcvyDetect.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            #endregion

            #region PanelConfiguration
            m_UCtrlSeqPCIe.panelGen2RcvyCofiguration.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen3RcvyCofiguration.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen4RcvyCofiguration.Location = new Point(PanelHorizontalPosition2       //横軸
                                                    , PanelVerticalPosition);   //縦軸
            #endregion

            #region PanelState
            // The recovery panels use fixed x offsets instead of the shared fields: 202 for Gen2
            // and Gen3 and 114 for Gen4, all with the shared vertical position.
            m_UCtrlSeqPCIe.panelGen2RcvyRecovery.Location = new Point(202   //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen3RcvyRecovery.Location = new Point(202     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen4RcvyRecovery.Location = new Point(114    //横軸
                                                    , PanelVerticalPosition);   //縦軸
            #endregion

            #region PanelLoopback
            m_UCtrlSeqPCIe.panelGen1Loopback.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2CfgLoopback.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2RcvyLoopback.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸

            m_UCtrlSeqPCIe.panelGen3CfgLoopback.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen3RcvyLoopback.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen4RcvyLoopback.Location = new Point(PanelHorizontalPosition2       //横軸
                                                    , PanelVerticalPosition);   //縦軸
            #endregion

            #region PanelSummary
            // The Gen1 and configuration summaries use PanelHorizontalPosition2, while the
            // recovery summaries use PanelHorizontalPosition1. Both are 0 as set, so this split
            // only matters if one of them is changed.
            m_UCtrlSeqPCIe.panelGen1CfgSummary.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2CfgSummary.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen2RcvySummary.Location = new Point(PanelHorizontalPosition1    //横軸
                                                    , PanelVerticalPosition);   //縦軸

            m_UCtrlSeqPCIe.panelGen3CfgSummary.Location = new Point(PanelHorizontalPosition2     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen3RcvySummary.Location = new Point(PanelHorizontalPosition1     //横軸
                                                    , PanelVerticalPosition);   //縦軸
            m_UCtrlSeqPCIe.panelGen4RcvySummary.Location = new Point(PanelHorizontalPosition1       //横軸
                                                    , PanelVerticalPosition);   //縦軸
            #endregion

            // Close position for the narrow dialog. _buttonOption_Click moves the button again
            // before each showing: to x 615 in the wide layout and back to 359 in the narrow one.
            m_FormOption.buttonClose.Location = new Point(359  //横軸
                                        , 357);   //縦軸

            #region Option
            // Both preset group boxes share one position at x 447. They never appear together,
            // because _buttonOption_Click shows at most one of them.
            m_FormOption.groupBoxGen3Preset.Location = new Point(447 //横軸
                                                                , 12);  //縦軸

            m_FormOption.groupBoxGen4Preset.Location = new Point(447 //横軸
                                                                , 12);  //縦軸
            #endregion


            // The BER measurement panel has its own fixed spot near the top of the user control,
            // independent of the state panels.
            m_UCtrlSeqPCIe.panelBerMeasurement.Location = new Point(406    //横軸
                                                                , 6);   //縦軸
        }

        #region Eventハンドラ
        /// <summary>
        /// オプションボタン押下時の処理.
        /// </summary>
        private void _buttonOption_Click(object sender, EventArgs e)
        {
            // Starts from the wide 720-pixel layout, with the 128b/130b SKP group shown and the
            // 8b/10b group hidden. The else branch below reverts to the narrow layout for every
            // bitrate index other than 2 and 3.
            m_FormOption.Size = new Size(720,   //横軸
                                                 440); //縦軸
            m_FormOption.buttonClose.Location = new Point(615  //横軸
                                                        , 357);   //縦軸
            m_FormOption.groupBoxSkp8b10b.Hide();
            // The two SKP group boxes take turns at the same spot (85, 74). Each branch shows one
            // and hides the other, so exactly one is visible when the dialog opens.
            m_FormOption.groupBoxSkp128b130b.Location = new Point(85     //横軸
                                                    , 74);    //縦軸
            m_FormOption.groupBoxSkp128b130b.Show();
            
            // Index 2 (PCIe 3.0) shows the Gen3 preset group and index 3 (PCIe 4.0) the Gen4
            // group. Index 0, 1, or -1 when nothing is selected falls to the else branch.
            if (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex == 2)
            {
                m_FormOption.groupBoxGen3Preset.Show();
                m_FormOption.groupBoxGen4Preset.Hide();
            }
            else if (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex == 3)
            {
                m_FormOption.groupBoxGen3Preset.Hide();
                m_FormOption.groupBoxGen4Preset.Show();
            }
            else
            {
                // Narrow 463-pixel layout. Both preset groups sit at x 447, close to this width's
                // right edge, so both are hidden and Close moves back to x 359.
                m_FormOption.Size = new Size(463,   //横軸 
                                                     440); //縦軸
                m_FormOption.buttonClose.Location = new Point(359  //横軸
                                                            , 357);   //縦軸
                m_FormOption.groupBoxGen3Preset.Hide();
                m_FormOption.groupBoxGen4Preset.Hide();
                m_FormOption.groupBoxSkp8b10b.Location = new Point(85     //横軸
                                                        , 74);    //縦軸
                m_FormOption.groupBoxSkp8b10b.Show();
                m_FormOption.groupBoxSkp128b130b.Hide();
            }

            // All layout is set before ShowDialog, which blocks until the dialog closes. The main
            // view is passed as owner, and CenterParent centers the dialog over it.
            m_FormOption.StartPosition = FormStartPosition.CenterParent;
            m_FormOption.ShowDialog((IWin32Window)Conts.GetMainView());
        }


        /// <summary>
        /// クローズボタン押下時の処理.
        /// </summary>
        private void _buttonClose_Click(object sender, EventArgs e)
        {
            // Closing a form shown with ShowDialog ends the modal loop and hides the form without
            // disposing it, so the next Option click can show the same instance again.
            m_FormOption.Close();
        }

        /// <summary>
        /// OperationBitrate押下時の処理.
        /// </summary>
        private void _comboBoxOperationBitrate_IndexChanged(object sender, EventArgs e)
        {
            // The cast assumes this handler is only attached to a ComboBox, as the constructor
            // does.
            ComboBox combo = (ComboBox)sender;

            // Refreshes the summary panel first, then updates the InsertDelaySymbolCPtn enable
            // state and the revision label, all from the same new index.
            _SeqPCIeEditSummaryHideAndShow();
            _InsertDelaySymbolCPtnEnable(combo.SelectedIndex);
            _ChangeBerMeasurementRev(combo.SelectedIndex);
        }

        /// <summary>
        /// ビットスピードに対してInsert Delay Symbol count patternの有効・無効制御を行う
        /// </summary>
        /// <param name="index"></param>
        private void _InsertDelaySymbolCPtnEnable(int index)
        {
            // Looks the enum param up by model name and key on each call rather than caching it.
            ParamBase param_TestMode = Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn");

            // Indexes 0 and 1 enable the param, and 2 and 3 disable it. Any other index, such as
            // -1 with no selection, leaves the current enable state unchanged.
            switch (index)
            {
                case 0: // PCIe 1.0
                    param_TestMode.SetEnable(true);     // 有効
                    break;
                case 1: // PCIe 2.0
                    param_TestMode.SetEnable(true);     // 有効
                    break;
                case 2: // PCIe 3.0
                    param_TestMode.SetEnable(false);    // 無効
                    break;
                case 3: // PCIe 4.0
                    param_TestMode.SetEnable(false);    // 無効
                    break;
            }
        }

        /// <summary>
        /// 設定したビットスピードにより、下記を変更する。
        /// 　ビットスピード PCIe 1/1.1 バージョンを指定する
        /// </summary>
        /// <param name="index"></param>
        private void _ChangeBerMeasurementRev(int index)
        {
            // Starts from the PCIe 1.0/1.1 text, so an index outside 0 to 3 still produces that
            // label.
            string strVersion = "PCIe 1.0/1.1";
            
            switch (index)
            {
                case 0: // PCIe 1.0
                        strVersion = "PCIe 1.0/1.1";
                    break;
                case 1: // PCIe 2.0
                        strVersion = "PCIe 2.0";
                    break;
                case 2: // PCIe 3.0
                        strVersion = "PCIe 3.0/3.1";
                    break;
                case 3: // PCIe 4.0
                        strVersion = "PCIe 4.0";
                    break;
            }

            // The label is rewritten on every call, even when the index matched no case.
            m_UCtrlSeqPCIe.labelRevision.Text = strVersion;
        }

        /// <summary>
        /// LoopbackThrough押下時の処理.
        /// </summary>
        private void _comboBoxLoopbackThrough_IndexChanged(object sender, EventArgs e)
        {

            // Reads the bitrate from the model param's string form, not from the combo, and
            // compares it with "0" and "3" below. LoopStr is the newly selected loopback index as
            // a string.
            string bitrateStr = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();
            string LoopStr = ((ComboBox)sender).SelectedIndex.ToString();

            string message = "";
            // Two combinations produce a message: bitrate "0" with loopback index 1, and bitrate
            // "3" with loopback index 0. For example, bitrate 3 with index 1 leaves the message
            // empty and goes straight to the summary refresh.
            if (bitrateStr == "0" && LoopStr == "1")
            {
                message = "Only \"Configuration\" setting enabled at Loopback Through when \"PCIe 1.0/1.1\" selected at Specification.";
            }
            else if (bitrateStr == "3" && LoopStr == "0")
            {
                message = "Only \"Recovery\" setting enabled at Loopback Through when \"PCIe 4.0\" selected at Specification.";
            }

            // The box appears only when not in remote mode, the SeqPCIe controller is registered
            // and a message was set. In that case the handler returns without refreshing, so the
            // panel shown before stays. In remote mode the same combination skips the message and
            // still refreshes the summary.
            if (!ScpiPackBase.IsRemote() && Conts.GetCont("SeqPCIe") != null && message != "")
            {
                MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }

            _SeqPCIeEditSummaryHideAndShow();
        }

        // Comboに紐付いているParamKeyをObjectにキャストすると
        // MessageBoxウィンドウが二重に開いてしまうため、
        // Paramのインデックスをそのまま使用する
        /// <summary>
        /// 条件に応じてInsertDelaySynmbolCounterPatternの値を変更する
        /// </summary>
        private void _LoopbackTestPtnIndexChanged_IndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects compliance-pattern mode, and any other index selects user PRBS mode.
            // The two branches flip the same three params and controls in opposite directions.
            ComboBox combo = (ComboBox)sender;
            int checkValue = combo.SelectedIndex;

            if (checkValue == 0)
            {
                Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(false);
                Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(true);
                Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetEnable(true);

                // Re-applies the bitrate rule after the enable call above. With bitrate 2 or 3,
                // InsertDelaySymbolCPtn is set true and then false, so on PCIe 3.0 and 4.0 it ends
                // up disabled even in compliance mode.
                _InsertDelaySymbolCPtnEnable(int.Parse(Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString()));

                // Visibility follows the enable flags: the compliance combo and the insert-delay
                // panel show, and the PRBS combo hides.
                m_UCtrlSeqPCIe.comboBoxComplianceTestPtnSel.Show();
                m_UCtrlSeqPCIe.comboBoxUserTestTxPtnPrbs.Hide();
                m_UCtrlSeqPCIe.panelInsertDelaySymbol.Show();
            }
            else
            {
                // In user pattern mode only the PRBS param is enabled. The bitrate rule is not
                // consulted, because the insert-delay param is disabled here for every bitrate.
                Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetEnable(true);
                Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn").SetEnable(false);
                Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetEnable(false);

                m_UCtrlSeqPCIe.comboBoxUserTestTxPtnPrbs.Show();
                m_UCtrlSeqPCIe.comboBoxComplianceTestPtnSel.Hide();
                m_UCtrlSeqPCIe.panelInsertDelaySymbol.Hide();
            }

        }

        /// <summary>
        /// Detectボタン押下時の処理.
        /// </summary>
        private void _pictureBoxDetect_Click(object sender, EventArgs e)
        {
            // Clears all panels first, so the switch below only needs to show one. Some
            // combinations show no panel and leave the area blank: bitrate 0 with a loopback index
            // other than 0, bitrate 3 with index 0, and any bitrate index outside 0 to 3.
            _SeqPCIeEditPanelAllHide();

            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    // Loopback Through index 0 picks the Cfg panel set and any other index the
                    // Rcvy set. Gen1 has only the Cfg-side Detect panel.
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen1Detect.Show();
                    }
                    break;
                case 1: //PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen2CfgDetect.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen2RcvyDetect.Show();
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen3CfgDetect.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen3RcvyDetect.Show();
                    }
                    break;
                case 3: //PCIe 4.0
                    // PCIe 4.0 has no panel for loopback index 0, so this branch shows nothing.
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0) 
                    {
                    
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen4RcvyDetect.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Pollingボタン押下時の処理.
        /// </summary>
        private void _pictureBoxPolling_Click(object sender, EventArgs e)
        {
            // Polling has no panels of its own; it shows the same Detect panel for the current
            // combination.
            _pictureBoxDetect_Click(sender,e);
        }

        /// <summary>
        /// Configurationボタン押下時の処理.
        /// </summary>
        private void _pictureBoxConfiguration_Click(object sender, EventArgs e)
        {
            // With loopback index 0, a Configuration click falls back to the Detect panel. Only
            // the Rcvy sets for Gen2 to Gen4 have separate configuration panels.
            _SeqPCIeEditPanelAllHide();

            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    break;
                case 1: //PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen2RcvyCofiguration.Show();
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen3RcvyCofiguration.Show();
                    }
                    break;
                case 3: //PCIe 4.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen4RcvyCofiguration.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Recoveryボタン押下時の処理.
        /// </summary>
        private void _pictureBoxRecovery_Click(object sender, EventArgs e)
        {
            // Recovery follows the same pattern as Configuration. Index 0 falls back to the Detect
            // panel, and other indexes show the Gen2, Gen3 or Gen4 recovery panel, placed at its
            // fixed x offset by _initSizeAndLocations.
            _SeqPCIeEditPanelAllHide();

            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    break;
                case 1: //PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen2RcvyRecovery.Show();
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        _pictureBoxDetect_Click(sender, e);
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen3RcvyRecovery.Show();
                    }
                    break;
                case 3: //PCIe 4.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen4RcvyRecovery.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Loopbackボタン押下時の処理.
        /// </summary>
        private void _pictureBoxLoopback_Click(object sender, EventArgs e)
        {
            // Loopback has its own panel for every combination that Detect covers, with no
            // fallback to another handler.
            _SeqPCIeEditPanelAllHide();

            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen1Loopback.Show();
                    }
                    break;
                case 1: // PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen2CfgLoopback.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen2RcvyLoopback.Show();
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen3CfgLoopback.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen3RcvyLoopback.Show();
                    }
                    break;
                case 3: //PCIe 4.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen4RcvyLoopback.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Resetボタン押下時の処理.
        /// </summary>
        private void _buttonReset_Click(object sender, EventArgs e)
        {
            // Asks before resetting. Button2 makes Cancel the default, so pressing Enter at once
            // does not reset.
            DialogResult dr = MessageBox.Show("OK to initialize Sequence settings?",
                                               "warning",
                                                MessageBoxButtons.OKCancel,
                                                MessageBoxIcon.Exclamation,
                                                MessageBoxDefaultButton.Button2);

            // Only Cancel aborts. For an OK/Cancel box, closing it through its close button also
            // returns Cancel, so any answer other than OK stops here.
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            // Looks up the edit controller and model registered under the same SeqPCIeEdit_ name
            // for the current generation and Cfg or Rcvy choice, and passes both to
            // SetDefaultSettings. Bitrate 0 with a loopback index other than 0, and bitrate 3 with
            // index 0, reset nothing.
            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G1Cfg"),
                                                Models.GetModel("SeqPCIeEdit_G1Cfg"));
                    }
                    break;
                case 1: // PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G2Cfg"),
                                                Models.GetModel("SeqPCIeEdit_G2Cfg"));
                    }
                    else
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G2Rcvy"),
                                                Models.GetModel("SeqPCIeEdit_G2Rcvy"));
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G3Cfg"),
                                                Models.GetModel("SeqPCIeEdit_G3Cfg"));
                    }
                    else
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G3Rcvy"),
                                                Models.GetModel("SeqPCIeEdit_G3Rcvy"));
                    }
                    break;
                case 3: //PCIe 4.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        
                    }
                    else
                    {
                        base.SetDefaultSettings(Conts.GetCont("SeqPCIeEdit_G4Rcvy"),
                                                Models.GetModel("SeqPCIeEdit_G4Rcvy"));
                    }
                    break;
            }


            return;
        }

        /// <summary>
        /// Summaryボタン押下時の処理.
        /// </summary>
        private void _buttonSummary_Click(object sender, EventArgs e)
        {
            // Redraws the summary panel for the current bitrate and loopback selection, replacing
            // whatever state panel was shown.
            _SeqPCIeEditSummaryHideAndShow();
        }
        #endregion


        #region プライベートメソッド
        /// <summary>
        /// ビットスピードとLoopback Throughに応じたサマリパネルを表示する
        /// </summary>
        private void _SeqPCIeEditSummaryHideAndShow()
        {
            // Shared by the bitrate, loopback and Summary handlers. It shows at most one summary
            // panel, using the same Cfg and Rcvy rule as the state panels.
            _SeqPCIeEditPanelAllHide();

            switch (m_UCtrlSeqPCIe.comboBoxOperationBitrate.SelectedIndex)
            {
                case 0: //PCIe 1.0/1.1
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen1CfgSummary.Show();
                    }
                    break;
                case 1: //PCIe 2.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen2CfgSummary.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen2RcvySummary.Show();
                    }
                    break;
                case 2: //PCIe 3.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        m_UCtrlSeqPCIe.panelGen3CfgSummary.Show();
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen3RcvySummary.Show();
                    }
                    break;
                case 3: //PCIe 4.0
                    if (m_UCtrlSeqPCIe.comboBoxLoopbackThrough.SelectedIndex == 0)
                    {
                        
                    }
                    else
                    {
                        m_UCtrlSeqPCIe.panelGen4RcvySummary.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// 全パネル非表示メソッド.
        /// </summary>
        private void _SeqPCIeEditPanelAllHide()
        {
            // Every panel any handler can show is hidden here, so callers can then show exactly
            // one. Hide only sets Visible to false, so listing a panel twice changes nothing.
            m_UCtrlSeqPCIe.panelGen1CfgSummary.Hide();
            m_UCtrlSeqPCIe.panelGen2CfgSummary.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvySummary.Hide();
            m_UCtrlSeqPCIe.panelGen3CfgSummary.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvySummary.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvySummary.Hide();
            
            m_UCtrlSeqPCIe.panelGen1Detect.Hide();
            m_UCtrlSeqPCIe.panelGen1Loopback.Hide();
            m_UCtrlSeqPCIe.panelGen1CfgSummary.Hide();

            m_UCtrlSeqPCIe.panelGen2CfgDetect.Hide();
            m_UCtrlSeqPCIe.panelGen2CfgLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen2CfgSummary.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvyCofiguration.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvyDetect.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvyLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvyRecovery.Hide();
            m_UCtrlSeqPCIe.panelGen2RcvySummary.Hide();

            m_UCtrlSeqPCIe.panelGen3CfgDetect.Hide();
            m_UCtrlSeqPCIe.panelGen3CfgLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen3CfgSummary.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvyCofiguration.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvyDetect.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvyLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvyRecovery.Hide();
            m_UCtrlSeqPCIe.panelGen3RcvySummary.Hide();

            m_UCtrlSeqPCIe.panelGen4CfgDetect.Hide();
            m_UCtrlSeqPCIe.panelGen4CfgLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvyCofiguration.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvyDetect.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvyLoopback.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvyRecovery.Hide();
            m_UCtrlSeqPCIe.panelGen4RcvySummary.Hide();
        }

        #region Seqバス特別処理(UCを非アクティブにする)
        //Seqバス専門処理 Start
        //Seq起動のため高速SSは停止して欲しい処理
        //スレッド管理不可能のため直接呼ぶ
        //UI操作ロック処理
        //https://msdn.microsoft.com/ja-jp/library/0b1bf3y3.aspx

        delegate void SetEnableforSequencedelegate(bool enable);
        /// <summary>
        /// Seq起動のため高速SSは停止して欲しい処理
        /// 機能を提供します
        /// </summary>
        /// <param name="enable">true:普通,false:機能停止</param>
        public void SetEnableforSequence(bool enable)
        {
            //メインビューコントローラを取得
            Conts.GetMainView();
            //別スレッドからの呼び出しは済みか？
            if (Conts.GetMainView().InvokeRequired)
            {
                //別スレッドからの呼び出しが起きたら処理
                //InvokeRequiredプロパティ(スレッドの発行待ち)に対してInvoke()したデリゲートを代入する事でスレッドの取込みを行う
                Conts.GetMainView().BeginInvoke(new SetEnableforSequencedelegate(_SetEnableforSequencePrivate), new Object[] { enable });
                // BeginInvoke queues the call on the main view's thread and returns at once, so
                // the Reset button may not have changed yet when this return runs. The direct call
                // further down runs only when already on that thread. Setting buttonReset.Enabled
                // then fires oneshotButton_EnabledChanged, which the constructor wired.
                return;
            }
            //別スレッドからの呼び出しがなかった場合は通常処理する
            _SetEnableforSequencePrivate(enable);
        }
        /// <summary>
        /// Seq起動のため高速SSは停止して欲しい処理
        /// 機能を提供します
        /// </summary>
        /// <param name="enable">true:普通,false:機能停止</param>
        private void _SetEnableforSequencePrivate(bool enbl)
        {

            //正味のUI非アクティブ処理
            //リセットボタンをロック
            m_UCtrlSeqPCIe.buttonReset.Enabled = enbl;

        }

    //Seqバス専門処理 End
        #endregion
        #endregion
    }
}
