namespace SeqPCIe.View
{
    partial class BERMonitor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(300, 120);
            this.Name = "BERMonitor";
            this.Text = "BER Monitor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
