/*
 * The constructor fills in this computer's id and the licence list. Each button handler calls
 * Models and then refreshes through UpdateList, so the table and the transfer button follow any
 * change. Reading and transferring each go through a standard file dialog and return early if it
 * is cancelled.
 */
using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Licence dialog: the licences with their type and state, this computer's id, reading a
    /// licence installer file and transferring the active licences to another computer's id.
    /// </summary>
    public partial class Form_License : Form
    {
        public Form_License()
        {
            InitializeComponent();
            textBoxCpuId.Text = Models.GetCpuId();
            UpdateList();
        }

        private void UpdateList()
        {
            // UpdateList runs after every read or transfer, so clearing first keeps rows from
            // piling up.
            listViewLicense.Items.Clear();
            foreach (var row in Models.GetLicenseList())
            {
                listViewLicense.Items.Add(new ListViewItem(row.ToArray()));
            }
            // Transfer stays disabled unless Models reports at least one licence that can be
            // moved.
            buttonTransfer.Enabled = Models.AreThereTransferableLicenses();
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The message is whatever text ReadLicenseInstaller returns for the chosen file.
                MessageBox.Show(this, Models.ReadLicenseInstaller(dialog.FileName), Text);
            }
            UpdateList();
        }

        private void buttonTransfer_Click(object sender, EventArgs e)
        {
            ushort cpucrc;
            // The trimmed target id must decode to cpucrc before a save location is asked for; an
            // invalid id stops here.
            if (!Models.DecodeCpuId(textBoxTargetId.Text.Trim(), out cpucrc))
            {
                MessageBox.Show(this, "The computer id is not valid.", Text);
                return;
            }
            using (var dialog = new SaveFileDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                if (!Models.TransferLicenseInstaller(dialog.FileName, cpucrc))
                {
                    MessageBox.Show(this, "Failed to transfer the licenses.", Text);
                }
            }
            // A failed transfer also reaches this refresh; only a cancelled save dialog skips it.
            textBoxCpuId.Text = Models.GetCpuId();
            UpdateList();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
