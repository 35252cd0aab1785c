namespace Framework.View
{
    partial class Form_ToLocal
    {
        private void InitializeComponent()
        {
            this.labelRemote = new System.Windows.Forms.Label();
            this.buttonToLocal = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelRemote.Location = new System.Drawing.Point(12, 12);
            this.labelRemote.Size = new System.Drawing.Size(200, 20);
            this.labelRemote.Text = "Remote control";
            this.buttonToLocal.Location = new System.Drawing.Point(12, 40);
            this.buttonToLocal.Size = new System.Drawing.Size(200, 30);
            this.buttonToLocal.Text = "To Local";
            this.buttonToLocal.Click += new System.EventHandler(this.buttonToLocal_Click);
            this.ControlBox = false;
            this.Controls.Add(this.labelRemote);
            this.Controls.Add(this.buttonToLocal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Remote";
            this.TopMost = true;
            this.ClientSize = new System.Drawing.Size(224, 82);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelRemote;
        public System.Windows.Forms.Button buttonToLocal;
    }
}
