/*
 * Binds the DAC adjustment panel's controls to parameters of the "DAC" model and keeps the panel
 * in step with the measurement. The constructor fetches the panel registered as "UserControlDAC",
 * so that panel must be registered before a Cont_DAC is built. Measurement states call the public
 * UpdateViewFor methods from any thread, and each one hands the work to its private twin on the
 * main form's thread. Button clicks reach the "DAC" model, and hold clicks reach the measurement
 * hold flag.
 */
using System;
using System.Windows.Forms;
using Framework;
using Framework.Param;
using ElleVan;
using DAC.Model;
using DAC.View;

namespace DAC.Controller
{
	public class Cont_DAC : ContBase
    {
        /// <summary>
        /// Panel taken from the Conts registry in the constructor. Every view method below reads
        /// and changes controls through it.
        /// </summary>
        private UserControlDAC m_UCtrlDAC = null;
        public Cont_DAC(string key) : base(key, new Model_DAC(key))
        {
            // The cast throws if something other than a UserControlDAC is stored under this key.
            m_UCtrlDAC = (UserControlDAC)Conts.GetUserControl("UserControlDAC");

            //assign Controls of this controller (View) to Param keys
            AssignControlToParamKey("Channel1", m_UCtrlDAC.checkBoxChannel1);
            AssignControlToParamKey("Channel2", m_UCtrlDAC.checkBoxChannel2);
            AssignControlToParamKey("Channel3", m_UCtrlDAC.checkBoxChannel3);
            AssignControlToParamKey("Channel4", m_UCtrlDAC.checkBoxChannel4);
            AssignControlToParamKey("ResBaudRate", m_UCtrlDAC.comboBoxResBaudRate);
            AssignControlToParamKey("ResultChannel1", m_UCtrlDAC.textBoxChannel1);
            AssignControlToParamKey("ResultChannel2", m_UCtrlDAC.textBoxChannel2);
            AssignControlToParamKey("ResultChannel3", m_UCtrlDAC.textBoxChannel3);
            AssignControlToParamKey("ResultChannel4", m_UCtrlDAC.textBoxChannel4);
            // The fixed-rate keys carry their rate in the name. StateAutoAdjustBase strips the
            // underscore and "Gbaud" and parses what is left as the rate, so renaming a key
            // changes the rate it adds.
            AssignControlToParamKey("_13.59375Gbaud", m_UCtrlDAC.checkBox13G);
            AssignControlToParamKey("_25.78Gbaud", m_UCtrlDAC.checkBox25G);
            AssignControlToParamKey("_26.5625Gbaud", m_UCtrlDAC.checkBox26G);
            AssignControlToParamKey("_28Gbaud", m_UCtrlDAC.checkBox28G);
            AssignControlToParamKey("_53.125Gbaud", m_UCtrlDAC.checkBox53G);
            AssignControlToParamKey("_56Gbaud", m_UCtrlDAC.checkBox56G);
            AssignControlToParamKey("_64Gbaud", m_UCtrlDAC.checkBox64G);
            // When this is checked, SetCurrentBaudrateList adds every whole rate from 10 to 64.
            AssignControlToParamKey("_10to64Gbaud", m_UCtrlDAC.checkBox10to64G);
            // Manualbaud is the on/off flag. ManualBaudRate, bound next, is the value added to the
            // rate list when the flag reads "1".
            AssignControlToParamKey("Manualbaud", m_UCtrlDAC.checkBoxManualBaudrate);
            AssignControlToParamKey("ManualBaudRate", m_UCtrlDAC.numericUpDownManualBaudrate);
            AssignControlToParamKey("ChannelSel", m_UCtrlDAC.comboBoxChannel);
            AssignControlToParamKey("InitializeInst", m_UCtrlDAC.checkBoxInitializeInst);
            AssignControlToParamKey("G0374A", m_UCtrlDAC.textBoxG0374A);
            AssignControlToParamKey("MP1800A", m_UCtrlDAC.textBoxMP1800A);
            AssignControlToParamKey("PPG1", m_UCtrlDAC.textBoxPPG1);
            AssignControlToParamKey("PPG2", m_UCtrlDAC.textBoxPPG2);

            //assign Control of this controller (View) to Meas state.
            AssignControlToMeasure("Meas_AutoAdjust", m_UCtrlDAC.buttonStart, "Start Adjustment", m_UCtrlDAC.buttonStop, "Stop Adjustment", new SpecialStateDelegate(_specialState));

            // The transfer button asks the "DAC" model to send its data. The hold radio button
            // toggles the measurement hold.
            m_UCtrlDAC.buttonTransferToMp1800a.Click += new EventHandler(_buttonTransferToMp1800a_Click);
            m_UCtrlDAC.radioButtonHold.Click += new EventHandler(_buttonHold_Click);
            // The hold control starts disabled and hidden. _UpdateViewForAdjustment enables it
            // while an adjustment runs.
            m_UCtrlDAC.radioButtonHold.Enabled = false;
            m_UCtrlDAC.radioButtonHold.Visible = false;
		}

        /// <summary>
        /// Passed to AssignControlToMeasure as the special-state check, and it always reports true.
        /// </summary>
        static private bool _specialState()
        {
            return true;
        }

        /// <summary>
        /// Called with true when an adjustment starts and with false when it finishes. From a
        /// worker thread, the update is queued with BeginInvoke and this method returns before the
        /// controls change. On the UI thread, the update runs at once.
        /// </summary>
        public void UpdateViewForAdjustment(bool bl)
        {
            Form frm = Conts.GetMainView();
            if (frm.InvokeRequired)
            {
                frm.BeginInvoke(new UpdateViewForAdjustmentdelegate(_UpdateViewForAdjustment), new object[] { bl });
                return;
            }

            _UpdateViewForAdjustment(bl);
        }

        private void _UpdateViewForAdjustment(bool bl)
        {
            // Only the end of an adjustment resets the start button caption. The start path leaves
            // the caption as it is.
            if (!bl)
            {
                m_UCtrlDAC.buttonStart.Text = "Start Adjustment";
            }

            // While bl is true, the rate and channel settings are locked so they cannot change
            // mid-run. The hold control takes the opposite state.
            m_UCtrlDAC.checkBoxChannel1.Enabled = !bl;
            m_UCtrlDAC.checkBoxChannel2.Enabled = !bl;
            m_UCtrlDAC.checkBoxChannel3.Enabled = !bl;
            m_UCtrlDAC.checkBoxChannel4.Enabled = !bl;
            m_UCtrlDAC.checkBox13G.Enabled = !bl;
            m_UCtrlDAC.checkBox25G.Enabled = !bl;
            m_UCtrlDAC.checkBox26G.Enabled = !bl;
            m_UCtrlDAC.checkBox28G.Enabled = !bl;
            m_UCtrlDAC.checkBox53G.Enabled = !bl;
            m_UCtrlDAC.checkBox56G.Enabled = !bl;
            m_UCtrlDAC.checkBox64G.Enabled = !bl;
            m_UCtrlDAC.textBoxG0374A.Enabled = !bl;
            m_UCtrlDAC.checkBox10to64G.Enabled = !bl;
            m_UCtrlDAC.comboBoxChannel.Enabled = !bl;
            m_UCtrlDAC.buttonTransferToMp1800a.Enabled = !bl;
            m_UCtrlDAC.checkBoxManualBaudrate.Enabled = !bl;
            m_UCtrlDAC.numericUpDownManualBaudrate.Enabled = !bl;
            m_UCtrlDAC.comboBoxResBaudRate.Enabled = !bl;
            m_UCtrlDAC.checkBoxInitializeInst.Enabled = !bl;

            m_UCtrlDAC.radioButtonHold.Enabled = bl;
        }

        private void _buttonTransferToMp1800a_Click(object sender, EventArgs e)
        {
            // Looks the model up by the key "DAC", the same key the controller was created with.
            Model_DAC m = (Model_DAC)Models.GetModel("DAC");
            m.TransferToMp1800a();
        }

        private void _buttonHold_Click(object sender, EventArgs e)
        {
            // Flips the measurement hold flag first, then sets the radio's look from its current
            // Checked value. If it is checked, it becomes unchecked with the caption Hold; if it
            // is unchecked, it becomes checked with the caption Release.
            Meas.SetHoldMeas(!Meas.GetHoldMeas());
            if (m_UCtrlDAC.radioButtonHold.Checked)
            {
                this.UpdateViewForHold(false);
            }
            else
            {
                this.UpdateViewForHold(true);
            }
        }

        /// <summary>
        /// Marshals to the UI thread in the same way as UpdateViewForAdjustment. Passing true shows
        /// the held state.
        /// </summary>
        public void UpdateViewForHold(bool bl)
        {
            Form frm = Conts.GetMainView();
            if (frm.InvokeRequired)
            {
                frm.BeginInvoke(new UpdateViewForHolddelegate(_UpdateViewForHold), new object[] { bl });
                return;
            }

            _UpdateViewForHold(bl);
        }
        private void _UpdateViewForHold(bool bl)
        {
            m_UCtrlDAC.radioButtonHold.Checked = bl;
            if (bl)
            {
                m_UCtrlDAC.radioButtonHold.Text = "Release";
            }
            else
            {
                m_UCtrlDAC.radioButtonHold.Text = "Hold";
            }

        }

        /// <summary>
        /// Passing true enables the start and transfer buttons, and false disables both. The update
        /// is marshalled to the UI thread like the other view updates.
        /// </summary>
        public void UpdateViewForWithoutScope(bool bl)
        {
            Form frm = Conts.GetMainView();
            if (frm.InvokeRequired)
            {
                frm.BeginInvoke(new UpdateViewForWithoutScopedelegate(_UpdateViewForWithoutScope), new object[] { bl });
                return;
            }
            _UpdateViewForWithoutScope(bl);
        }
        private void _UpdateViewForWithoutScope(bool bl)
        {
            m_UCtrlDAC.buttonStart.Enabled = bl;
            m_UCtrlDAC.buttonTransferToMp1800a.Enabled = bl;
        }
        /// <summary>
        /// Delegate types for BeginInvoke, one for each marshalled view method, and each takes the
        /// same bool.
        /// </summary>
        private delegate void UpdateViewForAdjustmentdelegate(bool bl);
        private delegate void UpdateViewForHolddelegate(bool bl);
        private delegate void UpdateViewForWithoutScopedelegate(bool bl);
    }
}
