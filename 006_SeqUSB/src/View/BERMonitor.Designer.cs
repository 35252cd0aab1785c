namespace SeqUSB.View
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTotalBer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTotalEc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxTotalBits = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxCurrentBER = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "BER";
            // 
            // textBoxTotalBer
            // 
            this.textBoxTotalBer.ReadOnly = true;
            this.textBoxTotalBer.Location = new System.Drawing.Point(110, 12);
            this.textBoxTotalBer.Name = "textBoxTotalBer";
            this.textBoxTotalBer.Size = new System.Drawing.Size(180, 23);
            this.textBoxTotalBer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Error count";
            // 
            // textBoxTotalEc
            // 
            this.textBoxTotalEc.ReadOnly = true;
            this.textBoxTotalEc.Location = new System.Drawing.Point(110, 42);
            this.textBoxTotalEc.Name = "textBoxTotalEc";
            this.textBoxTotalEc.Size = new System.Drawing.Size(180, 23);
            this.textBoxTotalEc.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 76);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Bits";
            // 
            // textBoxTotalBits
            // 
            this.textBoxTotalBits.ReadOnly = true;
            this.textBoxTotalBits.Location = new System.Drawing.Point(110, 72);
            this.textBoxTotalBits.Name = "textBoxTotalBits";
            this.textBoxTotalBits.Size = new System.Drawing.Size(180, 23);
            this.textBoxTotalBits.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 106);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Current BER";
            // 
            // textBoxCurrentBER
            // 
            this.textBoxCurrentBER.ReadOnly = true;
            this.textBoxCurrentBER.Location = new System.Drawing.Point(110, 102);
            this.textBoxCurrentBER.Name = "textBoxCurrentBER";
            this.textBoxCurrentBER.Size = new System.Drawing.Size(180, 23);
            this.textBoxCurrentBER.TabIndex = 7;
            // 
            // BERMonitor
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxTotalBer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxTotalEc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxTotalBits);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxCurrentBER);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BERMonitor";
            this.ShowInTaskbar = false;
            this.Text = "BER Monitor";
            this.ClientSize = new System.Drawing.Size(304, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBoxTotalBer;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBoxTotalEc;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBoxTotalBits;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBoxCurrentBER;
    }
}
