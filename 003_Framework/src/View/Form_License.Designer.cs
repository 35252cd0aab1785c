namespace Framework.View
{
    partial class Form_License
    {
        private void InitializeComponent()
        {
            this.listViewLicense = new System.Windows.Forms.ListView();
            this.labelCpuId = new System.Windows.Forms.Label();
            this.textBoxCpuId = new System.Windows.Forms.TextBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.labelTargetId = new System.Windows.Forms.Label();
            this.textBoxTargetId = new System.Windows.Forms.TextBox();
            this.buttonTransfer = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listViewLicense.Location = new System.Drawing.Point(12, 12);
            this.listViewLicense.Size = new System.Drawing.Size(460, 110);
            this.listViewLicense.View = System.Windows.Forms.View.Details;
            this.listViewLicense.FullRowSelect = true;
            this.listViewLicense.Columns.Add("License", 200);
            this.listViewLicense.Columns.Add("Type", 130);
            this.listViewLicense.Columns.Add("State", 120);
            this.labelCpuId.Location = new System.Drawing.Point(12, 132);
            this.labelCpuId.Size = new System.Drawing.Size(110, 20);
            this.labelCpuId.Text = "Computer ID";
            this.textBoxCpuId.Location = new System.Drawing.Point(130, 130);
            this.textBoxCpuId.Size = new System.Drawing.Size(342, 22);
            this.textBoxCpuId.ReadOnly = true;
            this.buttonRead.Location = new System.Drawing.Point(12, 160);
            this.buttonRead.Size = new System.Drawing.Size(200, 25);
            this.buttonRead.Text = "Read License File...";
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            this.labelTargetId.Location = new System.Drawing.Point(12, 196);
            this.labelTargetId.Size = new System.Drawing.Size(110, 20);
            this.labelTargetId.Text = "Target ID";
            this.textBoxTargetId.Location = new System.Drawing.Point(130, 194);
            this.textBoxTargetId.Size = new System.Drawing.Size(342, 22);
            this.buttonTransfer.Location = new System.Drawing.Point(12, 224);
            this.buttonTransfer.Size = new System.Drawing.Size(200, 25);
            this.buttonTransfer.Text = "Transfer License...";
            this.buttonTransfer.Click += new System.EventHandler(this.buttonTransfer_Click);
            this.buttonClose.Location = new System.Drawing.Point(397, 224);
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(484, 260);
            this.Controls.Add(this.listViewLicense);
            this.Controls.Add(this.labelCpuId);
            this.Controls.Add(this.textBoxCpuId);
            this.Controls.Add(this.buttonRead);
            this.Controls.Add(this.labelTargetId);
            this.Controls.Add(this.textBoxTargetId);
            this.Controls.Add(this.buttonTransfer);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ListView listViewLicense;
        public System.Windows.Forms.Label labelCpuId;
        public System.Windows.Forms.TextBox textBoxCpuId;
        public System.Windows.Forms.Button buttonRead;
        public System.Windows.Forms.Label labelTargetId;
        public System.Windows.Forms.TextBox textBoxTargetId;
        public System.Windows.Forms.Button buttonTransfer;
        public System.Windows.Forms.Button buttonClose;
    }
}
