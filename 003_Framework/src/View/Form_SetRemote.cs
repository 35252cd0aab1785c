/*
 * The constructor loads the interface and both ports from Models. OK writes them back, saves, and
 * restarts the remote server; Cancel just closes.
 */
using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Remote settings: the SCPI interface and the Ether/GPIB ports. OK saves them to Framework.cfg
    /// and restarts the remote-control server with them.
    /// </summary>
    public partial class Form_SetRemote : Form
    {
        public Form_SetRemote()
        {
            InitializeComponent();
            // Any interface other than Ether shows as GPIB.
            radioButtonEther.Checked = Models.GetScpiIf() == ScpiPackBase.ScpiIf.Ether;
            radioButtonGpib.Checked = !radioButtonEther.Checked;
            // NumericUpDown rejects values outside its range, so a stored port outside 1–65535
            // (Ether) or 0–30 (GPIB) makes this throw.
            numericUpDownEtherPort.Value = Models.GetEtherPort();
            numericUpDownGpibPort.Value = Models.GetGpibPort();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Models.SetScpiIf(radioButtonEther.Checked ? ScpiPackBase.ScpiIf.Ether : ScpiPackBase.ScpiIf.Gpib);
            Models.SetEtherPort((uint)numericUpDownEtherPort.Value);
            Models.SetGpibPort((uint)numericUpDownGpibPort.Value);
            Models.SaveFrameworkSetting();
            // Finish before Start restarts the server with the values just set.
            ScpiPackBase.Finish();
            ScpiPackBase.Start(Models.GetScpiIf(), (ushort)Models.GetEtherPort(), (ushort)Models.GetGpibPort());
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
