/*
 * Drives the PCIe sequence configuration when the instrument connects or disconnects, and keeps
 * the BER monitor checkbox and the BER result panel in step. On connect, UpdateConnect first calls
 * SetCombination to put both the ED and PPG modules back to combination setting 0. It then writes
 * a fixed series of parameters and sends each one as a SCPI command, shows or disables the BER
 * controls according to the Measure parameter SQASelectED, and chooses JitterAuxSelection from the
 * operation bitrate. On disconnect it hides the BER panel, unlinks the measurement, stops the
 * sequence and sends PRBS length 15 to both modules. All methods share the user control and option
 * form fetched in the constructor.
 */
using Framework;
using Framework.Param;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;
using System.Windows.Forms;

namespace SeqPCIe.Controller
{
    /// <summary>
    /// Created with a new Model_SeqPCIeConfig for the same key that is passed to the base class.
    /// </summary>
    class Cont_SeqPCIeConfig : ContBase
    {
        /// <summary>
        /// Shared view looked up by name from the framework registry; the constructor, the connect
        /// logic and both checkbox helpers all read its controls.
        /// </summary>
        private UserControlSeqPCIe m_UCtrlSeqPCIe;
        private SeqPCIe_Option m_FormOption;
        public Cont_SeqPCIeConfig(String key) :
            base(key, new Model_SeqPCIeConfig(key))
        {
            //
            // このウィンドウが保持するユーザコントロールとのコネクションを作成する
            //
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Framework.Conts.GetUserControl("UserControlSeqPCIe");

            // The casts throw if the registered object has another type, so the view registered
            // under this name must be a SeqPCIe_Option.
            m_FormOption = (SeqPCIe_Option)Framework.Conts.GetView("SeqPCIe_Option");

            // ControlとParamを一致させる
            AssignControlToParamKey("BerMonitor", m_UCtrlSeqPCIe.checkBoxBerMonitor);

            // Besides the parameter binding above, this handler makes the checkbox show or hide
            // panelBerMeasurement directly.
            m_UCtrlSeqPCIe.checkBoxBerMonitor.CheckedChanged += _checkBoxBerMonitor_CheckedChanged;
        }

        // 接続状態変更
        public override void UpdateConnect(Boolean connect)
        {
            // Fetched once here and used below only for JitterAuxSelection; the other steps look
            // the model up again by name.
            ModelBase pModel = Models.GetModel("SeqPCIeConfig");


            //
            // Connect時
            //
            if (connect)
            {
                // Combinationモードの接続確認
                SetCombination();

                // 出力ON/OFF
                Models.GetParamEnum("Measure",    "SystemDataOutputONOFF").SetText("1");
                // Each step sets the parameter text first and then calls SendScpiCommand with the
                // same parameter key, so the command goes out after the new value is in place.
                Models.GetModel("Measure").SendScpiCommand("SystemDataOutputONOFF");

                // default setting to the Model
                Models.GetModel("SeqPCIeBerMeas").SetDefaultSettings();

                // Emphasis出力ON/OFFはOFFに変更
                Models.GetParamEnum("SeqPCIeConfig", "EmphasisOutputONOFF").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EmphasisOutputONOFF");

                // Sequence Start
                Models.GetParamEnum("SeqPCIeConfig", "SequenceStart").SetText("0");
                // SequenceStart is written as 0 here and again on disconnect, while BlockReset and
                // VeeSwitchEnable get opposite values in the two branches (1 and 0 here, 0 and 1
                // there).
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("SequenceStart");

                // Block Reset
                Models.GetParamEnum("SeqPCIeConfig", "BlockReset").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("BlockReset");

                // VEE Switch
                Models.GetParamEnum("SeqPCIeConfig", "VeeSwitchEnable").SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("VeeSwitchEnable");

                // CP Pattern Manual
                Models.GetParamEnum("SeqPCIeConfig", "CpPatternManual").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("CpPatternManual");

                // ERR出力-ERR検出の設定
                if (Models.GetParamEnum("Measure", "SQASelectED").ToString() == "0")
                {
                    // When SQASelectED is 0, the BER start button, the monitor checkbox and the
                    // auto-search option are hidden and their parameters disabled, with the BER
                    // state set to B_None. Any other value shows all of them again and sets
                    // B_Idle.
                    Meas.SetBerMeasState(Meas.BState.B_None);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Hide();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Hide();
                    m_FormOption.checkBoxSeqAutoSearch.Hide();
                    Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetEnable(false);
                    Models.GetParamEnum("SeqPCIe", "SeqAutoSearch").SetEnable(false);
                }
                else
                {
                    Meas.SetBerMeasState(Meas.BState.B_Idle);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Show();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Show();
                    m_FormOption.checkBoxSeqAutoSearch.Show();
                    Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetEnable(true);
                    Models.GetParamEnum("SeqPCIe", "SeqAutoSearch").SetEnable(true);
                }

                // OperationBitrate 0 or 1 gives JitterAuxSelection 1 and any other value gives 0;
                // for example, 2 gives 0. The value is only set here, not sent.
                string opRate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();
                if (opRate == "0" || opRate == "1") // G1 G2
                {
                    pModel.GetParamEnum("JitterAuxSelection").SetText("1");    // SSC
                }
                else
                {
                    pModel.GetParamEnum("JitterAuxSelection").SetText("0");    // AC
                }

                // Sent with whatever value PpgOffsetAc currently holds; nothing in this method
                // sets it.
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("PpgOffsetAc");

                // EdInputDifferential reads 1 only while the threshold command is sent and is set
                // back to 0 afterwards; the interface command goes out before that change.
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EdInputInterface");
                Models.GetParamEnum("SeqPCIeConfig", "EdInputDifferential").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EdInputThresholdData");
                Models.GetParamEnum("SeqPCIeConfig", "EdInputDifferential").SetText("0");
            }
            //
            // Disconnect時
            //
            if(!connect)
            {
                // The panel is hidden and Meas_SeqPCIe unlinked before any stop command is sent.
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
                Meas.Unlink("Meas_SeqPCIe");

                // Sequence Stop
                Models.GetParamEnum("SeqPCIeConfig", "SequenceStart").SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("SequenceStart");

                // Block Park
                Models.GetParamEnum("SeqPCIeConfig", "BlockReset").SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("BlockReset");

                // VEE Switch
                Models.GetParamEnum("SeqPCIeConfig", "VeeSwitchEnable").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("VeeSwitchEnable");

                // The model is looked up by this controller's own model name, and the pattern type
                // and PRBS length 15 are sent as raw strings, PPG first and then ED for each.
                ModelBase model = Models.GetModel(m_Model.GetModelName());
                model.Send(":SOURce:PATTern:TYPE PRBS", ParamBase.ModType.PPG);
                model.Send(":SENSe:PATTern:TYPE PRBS", ParamBase.ModType.ED);
                model.Send(":SOURce:PATTern:PRBS:LENGth 15", ParamBase.ModType.PPG);
                model.Send(":SENSe:PATTern:PRBS:LENGth 15", ParamBase.ModType.ED);
            }
        }

        /// <summary>
        /// The sender is cast to CheckBox, so this handler only works when attached to a CheckBox
        /// event.
        /// </summary>
        public void _checkBoxBerMonitor_CheckedChanged(Object sender, EventArgs e)
        {
            CheckBox sw = (CheckBox)sender;

            if (sw.Checked == true)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Show();
            }
            else
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
            }
        }

        /// <summary>
        /// BER測定結果を表示するかどうか
        /// BERモニタ欄のCheckBoxのCheckedに応じて
        /// BER測定結果を表示する/しない
        /// を切り替える
        /// </summary>
        /// <param name="check"></param>
        public void CheckBoxBerMonitorsetting(bool check)
        {
            // Assigning Checked raises CheckedChanged only when the value actually changes; the
            // explicit show/hide below also covers the case where the checkbox already matched
            // check.
            m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked = check;

            if (m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked == true)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Show();
            }
            else
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
            }
        }

        /// <summary>
        /// Returns the checkbox's Checked value as it stands.
        /// </summary>
        public bool CheckBerMonitor()
        {
            bool ber_monitor;

            if (m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked == true)
            {
                ber_monitor = true;
            }
            else
            {
                ber_monitor = false;
            }
            return ber_monitor;
        }

        /// <summary>
        /// Queries the combination setting from ED and PPG through the SetSQA model, each call with
        /// a 30000 timeout argument, and writes 0 to any module whose reply is not exactly "0".
        /// When either module was changed, the current test pattern parameter is written to a
        /// different value and then back, so the last SetText is always a change. For instance,
        /// ComplianceTestPtnSel 3 becomes 0 and then 3, while 0 becomes 1 and then 0.
        /// LoopbackTestPtn values other than 0 or 1 leave the patterns untouched.
        /// </summary>
        private void SetCombination()
        {
            string before_combi = Models.GetModel("SetSQA").Query(":MCOMBination:OPERation:SETTing?",
                                                                   ParamBase.ModType.ED, 30000);
            string after_combi = Models.GetModel("SetSQA").Query(":MCOMBination:OPERation:SETTing?",
                                                                 ParamBase.ModType.PPG, 30000);
            bool execFlag = false;

            if (before_combi != "0")
            {
                Models.GetModel("SeqPCIeConfig").Send(":MCOMBination:OPERation:SETTing 0",
                                                      ParamBase.ModType.ED);
                execFlag = true;
            }

            if (after_combi != "0")
            {
                Models.GetModel("SeqPCIeConfig").Send(":MCOMBination:OPERation:SETTing 0",
                                                      ParamBase.ModType.PPG);
                execFlag = true;
            }

            if (execFlag == true)
            {
                String testPattern = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").ToString();
                if (testPattern == "0") // Compliance
                {
                    String tmpCompliancePattern = Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").ToString();
                    if (tmpCompliancePattern == "0")
                    {
                        Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetText("1");
                        Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetText("0");
                    }
                    else
                    {
                        Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetText("0");
                        Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").SetText(tmpCompliancePattern);
                    }
                }
                else if (testPattern == "1") // User
                {
                    // LoopbackTestPtn is set to 0 only while UserTestRxPtnMCP is sent and is then
                    // restored to 1, before the PRBS selection is toggled the same way as in the
                    // compliance case.
                    Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").SetText("0");
                    Models.GetModel("SeqPCIe").SendScpiCommand("UserTestRxPtnMCP");
                    Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").SetText("1");

                    String tmpCompliancePattern = Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").ToString();
                    if (tmpCompliancePattern == "0")
                    {
                        Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetText("1");
                        Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetText("0");
                    }
                    else
                    {
                        Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetText("0");
                        Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").SetText(tmpCompliancePattern);
                    }
                }
            }
        }
    }
}
