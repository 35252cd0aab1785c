namespace Framework.View
{
    partial class Form_Version
    {
        private void InitializeComponent()
        {
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelModelName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.listBoxPlugIn = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelProductName.Location = new System.Drawing.Point(12, 12);
            this.labelProductName.Size = new System.Drawing.Size(360, 20);
            this.labelModelName.Location = new System.Drawing.Point(12, 36);
            this.labelModelName.Size = new System.Drawing.Size(360, 20);
            this.labelVersion.Location = new System.Drawing.Point(12, 60);
            this.labelVersion.Size = new System.Drawing.Size(360, 20);
            this.listBoxPlugIn.Location = new System.Drawing.Point(12, 88);
            this.listBoxPlugIn.Size = new System.Drawing.Size(360, 82);
            this.buttonOK.Location = new System.Drawing.Point(297, 180);
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(384, 215);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelModelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.listBoxPlugIn);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Version";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelProductName;
        public System.Windows.Forms.Label labelModelName;
        public System.Windows.Forms.Label labelVersion;
        public System.Windows.Forms.ListBox listBoxPlugIn;
        public System.Windows.Forms.Button buttonOK;
    }
}
