namespace Framework.View
{
    partial class Form_Selector
    {
        private void InitializeComponent()
        {
            this.listBoxPlugIn = new System.Windows.Forms.ListBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listBoxPlugIn.Location = new System.Drawing.Point(12, 12);
            this.listBoxPlugIn.Size = new System.Drawing.Size(360, 120);
            this.listBoxPlugIn.DoubleClick += new System.EventHandler(this.buttonStart_Click);
            this.buttonStart.Location = new System.Drawing.Point(272, 140);
            this.buttonStart.Size = new System.Drawing.Size(100, 28);
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            this.AcceptButton = this.buttonStart;
            this.ClientSize = new System.Drawing.Size(384, 180);
            this.Controls.Add(this.listBoxPlugIn);
            this.Controls.Add(this.buttonStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Plug-in Selector";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ListBox listBoxPlugIn;
        public System.Windows.Forms.Button buttonStart;
    }
}
