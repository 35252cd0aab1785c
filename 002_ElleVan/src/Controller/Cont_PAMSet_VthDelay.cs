/*
 * Ties the manual PAM threshold and clock-delay controls on Form_PAMManualSetting to parameter
 * keys of a Model_PAMSet_VthDelay created with the same key, and keeps their visibility in step
 * with the current-amplifier selections. The constructor registers the controls and hooks both
 * amplifier combo boxes to one shared visibility routine, so either selection change recomputes
 * the whole layout. After a settings file is loaded, the controller shows a caution dialog when
 * the model reports a condition mismatch while the SetSQA jitter measurement type is "1", except
 * in remote mode.
 */
namespace ElleVan.Controller
{
    using Framework;
    using ElleVan.Model;
    using ElleVan.View;
    using System;
    using System.Windows.Forms;

    public class Cont_PAMSet_VthDelay : ContBase
    {
        private Form_PAMManualSetting m_Form_PAMManualSetting;
        private Form_SetJtl m_FormSetJtl;

        public Cont_PAMSet_VthDelay(string key) : base(key, new Model_PAMSet_VthDelay(key))
        {
            // Both views are fetched by name from Conts and cast explicitly, so they must already
            // be registered under these names with these types; the constructor dereferences the
            // manual-setting form immediately afterwards.
            this.m_FormSetJtl = (Form_SetJtl) Conts.GetView("Form_SetJtl");
            this.m_Form_PAMManualSetting = (Form_PAMManualSetting) Conts.GetView("Form_PAMManualSetting");
            // Eleven controls are registered: the two amplifier combo boxes and nine numeric
            // up-downs, which are three eyes times Data threshold, XData threshold and clock
            // delay.
            base.AssignControlToParamKey("PAMCurrentAmplifiersCond", this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersCond);
            base.AssignControlToParamKey("PAMCurrentAmplifiersData", this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersData);
            base.AssignControlToParamKey("PAMUpperEyeThresholdData", this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdData);
            base.AssignControlToParamKey("PAMMiddleEyeThresholdData", this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdData);
            base.AssignControlToParamKey("PAMLowerEyeThresholdData", this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdData);
            base.AssignControlToParamKey("PAMUpperEyeThresholdXData", this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdXData);
            base.AssignControlToParamKey("PAMMiddleEyeThresholdXData", this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdXData);
            base.AssignControlToParamKey("PAMLowerEyeThresholdXData", this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdXData);
            base.AssignControlToParamKey("PAMUpperEyeClockDelaymUI", this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeClockDelaymUI);
            base.AssignControlToParamKey("PAMMiddleEyeClockDelaymUI", this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeClockDelaymUI);
            base.AssignControlToParamKey("PAMLowerEyeClockDelaymUI", this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeClockDelaymUI);
            // Visibility is recomputed only from these two events, both of which go through
            // SetCurrentAmplifiersVisible.
            this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersCond.SelectedIndexChanged += new EventHandler(this.PAMCurrentAmplifiersCond_SelectedIndexChanged);
            this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersData.SelectedIndexChanged += new EventHandler(this.PAMCurrentAmplifiersData_SelectedIndexChanged);
        }

        public override void AfterLoadSettingFile(ContBase.UPDATE_ALLPARAMS_EVENT upEvent)
        {
            // The model flag is checked first, so the SetSQA parameter is read only on a mismatch;
            // its enum value is compared as the text "1".
            if (!((Model_PAMSet_VthDelay) this.m_Model).IsConditionMatch && (Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect").ToString() == "1"))
            {
                // In remote mode the method returns before the modal dialog, so nothing waits for
                // a click.
                if (ScpiPackBase.IsRemote())
                {
                    return;
                }
                // The dialog only informs: OK is its sole button, its result is not read, and no
                // setting is changed here.
                MessageBox.Show("The Threshold and Phase settings of the MX183000A do not match the controlled ED Input Conditions settings.\n\nThe MX183000A settings are changed.\n", "caution", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void PAMCurrentAmplifiersCond_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetCurrentAmplifiersVisible();
        }

        private void PAMCurrentAmplifiersData_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetCurrentAmplifiersVisible();
        }

        /// <summary>
        /// The result is two flags, one for the Data threshold group and one for the XData group.
        /// When Cond is not "Single-Ended", the Data combo is hidden and both groups show. When
        /// Cond is "Single-Ended", Data shows only the Data group, XData shows only the XData
        /// group, and any other text, including empty, shows both.
        /// </summary>
        private void SetCurrentAmplifiersVisible()
        {
            bool flag;
            bool flag2;
            // This is an exact, case-sensitive match on the displayed text, not on the selected
            // index.
            if (this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersCond.Text == "Single-Ended")
            {
                this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersData.Show();
                string text = this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersData.Text;
                switch (text)
                {
                    case "Data":
                        flag = true;
                        flag2 = false;
                        break;
                    case "XData":
                        flag = false;
                        flag2 = true;
                        break;
                    default:
                        flag = true;
                        flag2 = true;
                        break;
                }
            }
            else
            {
                this.m_Form_PAMManualSetting.comboBoxPAMCurrentAmplifiersData.Hide();
                flag = true;
                flag2 = true;
            }
            // Each group swaps its three numeric up-downs with three dummy text boxes, so only one
            // of each pair is visible at a time.
            if (flag)
            {
                this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdData.Show();
                this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdData.Show();
                this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdData.Show();
                this.m_Form_PAMManualSetting.textboxDummyUpperEyeThresholdData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyMiddleEyeThresholdData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyLowerEyeThresholdData.Hide();
            }
            else
            {
                this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdData.Hide();
                this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdData.Hide();
                this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyUpperEyeThresholdData.Show();
                this.m_Form_PAMManualSetting.textboxDummyMiddleEyeThresholdData.Show();
                this.m_Form_PAMManualSetting.textboxDummyLowerEyeThresholdData.Show();
            }
            // The XData group follows the same swap, independently of the Data group; both can be
            // visible, but the branches above never hide both.
            if (flag2)
            {
                this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdXData.Show();
                this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdXData.Show();
                this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdXData.Show();
                this.m_Form_PAMManualSetting.textboxDummyUpperEyeThresholdXData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyMiddleEyeThresholdXData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyLowerEyeThresholdXData.Hide();
            }
            else
            {
                this.m_Form_PAMManualSetting.numericUpDownPAMUpperEyeThresholdXData.Hide();
                this.m_Form_PAMManualSetting.numericUpDownPAMMiddleEyeThresholdXData.Hide();
                this.m_Form_PAMManualSetting.numericUpDownPAMLowerEyeThresholdXData.Hide();
                this.m_Form_PAMManualSetting.textboxDummyUpperEyeThresholdXData.Show();
                this.m_Form_PAMManualSetting.textboxDummyMiddleEyeThresholdXData.Show();
                this.m_Form_PAMManualSetting.textboxDummyLowerEyeThresholdXData.Show();
            }
        }
    }
}
