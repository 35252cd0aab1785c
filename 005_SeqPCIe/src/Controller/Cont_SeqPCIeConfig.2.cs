/*
 * Runs the PCIe sequence configuration as the instrument connects or disconnects. On connect,
 * UpdateConnect first calls SetCombination, which sets the ED and PPG combination setting back to
 * 0 where needed and re-applies the test pattern parameters. It then writes and sends a fixed
 * series of parameter values, and shows or hides the BER monitor controls according to
 * SQASelectED. On disconnect it hides the BER panel, reverses several of those settings and sends
 * raw PRBS pattern commands. The BER monitor checkbox, its change handler and
 * CheckBoxBerMonitorsetting keep the BER measurement panel visible exactly while the box is
 * checked.
 */
using System;
using Framework;
using Framework.Param;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeConfig : ContBase
    {
        /// <summary>
        /// Both fields are looked up by name in Conts when the controller is built, so the user
        /// control and option form must be registered before then; an explicit cast to the wrong
        /// type throws.
        /// </summary>
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
        SeqPCIe_Option m_FormOption = (SeqPCIe_Option)Conts.GetView("SeqPCIe_Option");

        public Cont_SeqPCIeConfig(string key) : base(key, new Model.Model_SeqPCIeConfig(key))
        {
            AssignControlToParamKey("BerMonitor", m_UCtrlSeqPCIe.checkBoxBerMonitor);

            // Besides the BerMonitor binding above, this subscription shows or hides the BER
            // measurement panel whenever the box changes.
            m_UCtrlSeqPCIe.checkBoxBerMonitor.CheckedChanged += new System.EventHandler(_checkBoxBerMonitor_CheckedChanged);
        }

        /// <summary>
        /// The two blocks below are exclusive: true runs the connect setup, false the teardown.
        /// </summary>
        public override void UpdateConnect(bool connect)
        {
            ModelBase SeqPCIeModel = Models.GetModel("SeqPCIeConfig");

            if (connect)
            {
                // SetCombination runs before any of the sends below, so the combination setting is
                // already 0 on the ED and PPG when they go out.
                SetCombination();

                ((ParamBase)Models.GetParamEnum("Measure", "SystemDataOutputONOFF")).SetText("1");
                // Each setting follows the same pattern: SetText writes the value into the named
                // parameter, then SendScpiCommand sends that parameter with the same 30000
                // argument, so the send comes after the write.
                Models.GetModel("Measure").SendScpiCommand("SystemDataOutputONOFF", 30000);

                Models.GetModel("SeqPCIeBerMeas").SetDefaultSettings();

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "EmphasisOutputONOFF")).SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EmphasisOutputONOFF", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "SequenceStart")).SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("SequenceStart", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "BlockReset")).SetText("1");
                // SequenceStart is 0 both here and on disconnect, while BlockReset 1 and
                // VeeSwitchEnable 0 set here are reversed to 0 and 1 on disconnect.
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("BlockReset", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "VeeSwitchEnable")).SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("VeeSwitchEnable", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "CpPatternManual")).SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("CpPatternManual", 30000);

                // A value of "0" sets the BER state to NOT_USED, hides the start button, monitor
                // checkbox and auto-search checkbox, and disables BerMonitor and SeqAutoSearch;
                // any other value shows and enables them all and sets the state to STOP.
                if (Models.GetParamEnum("Measure", "SQASelectED").ToString() == "0")
                {
                    Meas.SetBerMeasState(Meas.BState.NOT_USED);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Hide();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Hide();
                    m_FormOption.checkBoxSeqAutoSearch.Hide();
                    ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "BerMonitor")).SetEnable(false);
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "SeqAutoSearch")).SetEnable(false);
                }
                else
                {
                    Meas.SetBerMeasState(Meas.BState.STOP);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Show();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Show();
                    m_FormOption.checkBoxSeqAutoSearch.Show();
                    ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "BerMonitor")).SetEnable(true);
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "SeqAutoSearch")).SetEnable(true);
                }

                string OperationBitrate = Models.GetParamEnum("SeqPCIe", "OperationBitrate").ToString();
                // Bitrate "0" or "1" gives JitterAuxSelection 1, any other value 0; unlike the
                // settings above, this value is only written, not sent.
                if (OperationBitrate == "0" || OperationBitrate == "1")
                {
                    ((ParamBase)SeqPCIeModel.GetParamEnum("JitterAuxSelection")).SetText("1");
                }
                else
                {
                    ((ParamBase)SeqPCIeModel.GetParamEnum("JitterAuxSelection")).SetText("0");
                }


                Models.GetModel("SeqPCIeConfig").SendScpiCommand("PpgOffsetAc", 30000);
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EdInputInterface", 30000);
                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "EdInputDifferential")).SetText("1");
                // EdInputDifferential reads 1 only while EdInputThresholdData is sent; it is then
                // put back to 0 without a send of its own.
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("EdInputThresholdData", 30000);
                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "EdInputDifferential")).SetText("0");

            }

            if (!connect)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
                Meas.Unlink("Meas_SeqPCIe");

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "SequenceStart")).SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("SequenceStart", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "BlockReset")).SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("BlockReset", 30000);

                ((ParamBase)Models.GetParamEnum("SeqPCIeConfig", "VeeSwitchEnable")).SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("VeeSwitchEnable", 30000);

                // The model is looked up by m_Model's name; the raw commands go straight to the
                // PPG (SOURce) and ED (SENSe), setting both to PRBS length 15 without going
                // through named parameters.
                ModelBase _model = Models.GetModel(m_Model.GetModelName());
                _model.Send(":NoCondCheck:SOURce:PATTern:TYPE PRBS", ParamBase.ModType.PPG, 30000);
                _model.Send(":SENSe:PATTern:TYPE PRBS", ParamBase.ModType.ED, 30000);
                _model.Send(":SOURce:PATTern:PRBS:LENGth 15", ParamBase.ModType.PPG, 30000);
                _model.Send(":SENSe:PATTern:PRBS:LENGth 15", ParamBase.ModType.ED, 30000);

            }

        }

        /// <summary>
        /// The sender is cast to CheckBox, so this handler must only be attached to a CheckBox.
        /// </summary>
        public void _checkBoxBerMonitor_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox checkBox = (System.Windows.Forms.CheckBox)sender;
            if (checkBox.Checked)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Show();
            }
            else
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
            }
        }

        /// <summary>
        /// WinForms raises CheckedChanged only when the value actually changes, so the explicit
        /// show or hide here also covers a call that leaves the box as it was.
        /// </summary>
        public void CheckBoxBerMonitorsetting(bool check)
        {
            m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked = check;

            if (m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Show();
            }
            else
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
            }
        }

        public bool CheckBerMonitor()
        {
            if (m_UCtrlSeqPCIe.checkBoxBerMonitor.Checked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ED and PPG are queried separately; each one whose reply is anything other than exactly
        /// "0" is set to 0 and sets Onoff. The pattern parameters are re-applied only if at least
        /// one was changed.
        /// </summary>
        private void SetCombination()
        {
            string Ondio1data1 = Models.GetModel("SetSQA").Query(":MCOMBination:OPERation:SETTing?", ParamBase.ModType.ED, 30000);
            string Ondio1data2 = Models.GetModel("SetSQA").Query(":MCOMBination:OPERation:SETTing?", ParamBase.ModType.PPG, 30000);

            bool Onoff = false;
            if (Ondio1data1 != "0")
            {
                Models.GetModel("SeqPCIeConfig").Send(":MCOMBination:OPERation:SETTing 0", ParamBase.ModType.ED, 30000);
                Onoff = true;
            }

            if (Ondio1data2 != "0")
            {
                Models.GetModel("SeqPCIeConfig").Send(":MCOMBination:OPERation:SETTing 0", ParamBase.ModType.PPG, 30000);
                Onoff = true;
            }

            if (Onoff == true)
            {
                string loopbackTestPtn = Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").ToString();

                // For "0" the compliance selection is written to a different value and then back:
                // "0" becomes "1" then "0", while "2" becomes "0" then "2". The final value is
                // unchanged, and LoopbackTestPtn values other than "0" and "1" re-apply nothing.
                if (loopbackTestPtn == "0")
                {
                    //Compliance
                    string complianceTestPtnSel = Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel").ToString();

                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel")).SetText(complianceTestPtnSel == "0" ? "1" : "0");
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel")).SetText(complianceTestPtnSel);
                }
                else if (loopbackTestPtn == "1")
                {
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn")).SetText("0");
                    // LoopbackTestPtn reads 0 only while UserTestRxPtnMCP is sent and is restored
                    // to 1 right after.
                    Models.GetModel("SeqPCIe").SendScpiCommand("UserTestRxPtnMCP", 30000);
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn")).SetText("1");

                    // UserTestTxPtnPrbs gets the same write-other-then-restore sequence as the
                    // compliance selection.
                    string userTestTxPtnPrbs = Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs").ToString();

                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs")).SetText(userTestTxPtnPrbs == "0" ? "1" : "0");
                    ((ParamBase)Models.GetParamEnum("SeqPCIe", "UserTestTxPtnPrbs")).SetText(userTestTxPtnPrbs);
                }

            }
        }

    }

}
