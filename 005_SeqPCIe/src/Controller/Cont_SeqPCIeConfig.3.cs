/*
 * Ties the BER monitor checkbox and the BER measurement panel on the shared UserControlSeqPCIe to
 * the SeqPCIeConfig model. The constructor binds the BerMonitor parameter to the checkbox and
 * hooks its CheckedChanged event. UpdateConnect resets the block and shows or hides the BER
 * controls when the connection changes. The remaining methods keep the panel visible exactly while
 * the checkbox is checked.
 */
using System;
using System.Windows.Forms;

using Framework;
using Framework.Param;

using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeConfig : ContBase
    {
        UserControlSeqPCIe m_UCtrlSeqPCIe;
        SeqPCIe_Option m_FormOption;

        public Cont_SeqPCIeConfig(string key)
            : base(key, new Model.Model_SeqPCIeConfig(key))
        {
            // Both lookups go by name and are cast, so an object of another type registered under
            // either name throws InvalidCastException here.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
            m_FormOption = (SeqPCIe_Option)Conts.GetView("SeqPCIe_Option");

            //---------------- UC
            AssignControlToParamKey("BerMonitor", m_UCtrlSeqPCIe.checkBoxBerMonitor);

            //---------------- Event Delegate
            m_UCtrlSeqPCIe.checkBoxBerMonitor.CheckedChanged += new System.EventHandler(_checkBoxBerMonitor_CheckedChanged);
        }

        public override void UpdateConnect(bool connect)
        {
            // The connect and disconnect blocks exclude each other, so exactly one of them runs
            // per call.
            if (connect)
            {
                // BlockReset is set to "1" before the command for that same key is sent.
                Models.GetParamEnum("SeqPCIeConfig", "BlockReset").SetText("1");
                Models.GetModel("SeqPCIeConfig").SendScpiCommand("BlockReset");

                // The value is compared as text, so any value other than "0" takes the branch that
                // enables the BER controls.
                if (Models.GetParamEnum("Measure", "SQASelectED").ToString() == "0")
                {
                    Meas.SetBerMeasState(Meas.BState.Disable);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Hide();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Hide();

                    Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetEnable(false);
                }
                else
                {
                    Meas.SetBerMeasState(Meas.BState.Enable);
                    m_UCtrlSeqPCIe.buttonBerMeasStart.Show();
                    m_UCtrlSeqPCIe.checkBoxBerMonitor.Show();

                    Models.GetParamEnum("SeqPCIeConfig", "BerMonitor").SetEnable(true);
                }
            }
            if (!connect)
            {
                // On disconnect the panel is hidden and Meas_SeqPCIe is unlinked before
                // SequenceStart and BlockReset are zeroed and BlockReset is sent as a query.
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
                Meas.Unlink("Meas_SeqPCIe");
                Models.GetParamEnum("SeqPCIeConfig", "SequenceStart").SetText("0");
                Models.GetParamEnum("SeqPCIeConfig", "BlockReset").SetText("0");
                Models.GetModel("SeqPCIeConfig").SendScpiQueryCommand("BlockReset", 30000u);
            }
        }

        public void _checkBoxBerMonitor_CheckedChanged(object sender, EventArgs e)
        {
            // Only checkBoxBerMonitor is wired to this handler in the shown code, so the cast
            // holds.
            CheckBox CB_BERMonitor = (CheckBox)sender;
            if (CB_BERMonitor.Checked)
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Show();
            }
            else
            {
                m_UCtrlSeqPCIe.panelBerMeasurement.Hide();
            }
        }
        /// <summary>
        /// CheckedChanged fires only when the value actually changes, so the explicit show or hide
        /// below also covers a call that passes the current state.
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
            else
            {
                return false;
            }
        }




    }
}
