namespace Framework.View
{
    partial class Form_Log
    {
        private void InitializeComponent()
        {
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.WordWrap = false;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.textBoxLog);
            this.Text = "Log";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.TextBox textBoxLog;
    }
}
