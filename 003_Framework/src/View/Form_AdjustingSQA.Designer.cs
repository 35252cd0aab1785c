namespace Framework.View
{
    partial class Form_AdjustingSQA
    {
        private void InitializeComponent()
        {
            this.labelAdjusting = new System.Windows.Forms.Label();
            this.buttonEndAdjust = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelAdjusting.Location = new System.Drawing.Point(12, 12);
            this.labelAdjusting.Size = new System.Drawing.Size(260, 20);
            this.labelAdjusting.Text = "Adjusting on the instrument";
            this.buttonEndAdjust.Location = new System.Drawing.Point(12, 40);
            this.buttonEndAdjust.Size = new System.Drawing.Size(260, 30);
            this.buttonEndAdjust.Text = "End Adjustment";
            this.buttonEndAdjust.Click += new System.EventHandler(this.buttonEndAdjust_Click);
            this.ControlBox = false;
            this.Controls.Add(this.labelAdjusting);
            this.Controls.Add(this.buttonEndAdjust);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adjusting";
            this.TopMost = true;
            this.ClientSize = new System.Drawing.Size(284, 82);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelAdjusting;
        public System.Windows.Forms.Button buttonEndAdjust;
    }
}
