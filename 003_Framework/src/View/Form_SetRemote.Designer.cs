namespace Framework.View
{
    partial class Form_SetRemote
    {
        private void InitializeComponent()
        {
            this.radioButtonEther = new System.Windows.Forms.RadioButton();
            this.radioButtonGpib = new System.Windows.Forms.RadioButton();
            this.numericUpDownEtherPort = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGpibPort = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.radioButtonEther.Location = new System.Drawing.Point(12, 12);
            this.radioButtonEther.Size = new System.Drawing.Size(120, 24);
            this.radioButtonEther.Text = "Ethernet port";
            this.numericUpDownEtherPort.Location = new System.Drawing.Point(140, 12);
            this.numericUpDownEtherPort.Size = new System.Drawing.Size(90, 22);
            this.numericUpDownEtherPort.Maximum = 65535;
            this.numericUpDownEtherPort.Minimum = 1;
            this.radioButtonGpib.Location = new System.Drawing.Point(12, 44);
            this.radioButtonGpib.Size = new System.Drawing.Size(120, 24);
            this.radioButtonGpib.Text = "GPIB address";
            this.numericUpDownGpibPort.Location = new System.Drawing.Point(140, 44);
            this.numericUpDownGpibPort.Size = new System.Drawing.Size(90, 22);
            this.numericUpDownGpibPort.Maximum = 30;
            this.buttonOK.Location = new System.Drawing.Point(74, 80);
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(155, 80);
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(244, 115);
            this.Controls.Add(this.radioButtonEther);
            this.Controls.Add(this.numericUpDownEtherPort);
            this.Controls.Add(this.radioButtonGpib);
            this.Controls.Add(this.numericUpDownGpibPort);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remote Setting";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.RadioButton radioButtonEther;
        public System.Windows.Forms.RadioButton radioButtonGpib;
        public System.Windows.Forms.NumericUpDown numericUpDownEtherPort;
        public System.Windows.Forms.NumericUpDown numericUpDownGpibPort;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
    }
}
