namespace ElleVan.View {
    partial class Form_Connection {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
			this.pictureBoxConnect = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.richTextBox_Jtol = new System.Windows.Forms.RichTextBox();
			this.richTextBox_PCIe = new System.Windows.Forms.RichTextBox();
			this.richTextBox_USB_LFPS = new System.Windows.Forms.RichTextBox();
			this.buttonConnectionClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).BeginInit();
			this.SuspendLayout();
			this.pictureBoxConnect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxConnect.Location = new System.Drawing.Point(8, 8);
			this.pictureBoxConnect.Name = "pictureBoxConnect";
			this.pictureBoxConnect.Size = new System.Drawing.Size(433, 433);
			this.pictureBoxConnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxConnect.TabIndex = 0;
			this.pictureBoxConnect.TabStop = false;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(449, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Connection";
			this.richTextBox_Jtol.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox_Jtol.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox_Jtol.Location = new System.Drawing.Point(449, 44);
			this.richTextBox_Jtol.Name = "richTextBox_Jtol";
			this.richTextBox_Jtol.ReadOnly = true;
			this.richTextBox_Jtol.Size = new System.Drawing.Size(340, 397);
			this.richTextBox_Jtol.TabIndex = 2;
			this.richTextBox_Jtol.Text = "Connect the equipment as shown in the diagram.\n\nWhile a module selector on the Equipment Setup tab has the focus, the part of the diagram it drives is marked.";
			this.richTextBox_PCIe.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox_PCIe.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox_PCIe.Location = new System.Drawing.Point(449, 44);
			this.richTextBox_PCIe.Name = "richTextBox_PCIe";
			this.richTextBox_PCIe.ReadOnly = true;
			this.richTextBox_PCIe.Size = new System.Drawing.Size(340, 397);
			this.richTextBox_PCIe.TabIndex = 3;
			this.richTextBox_PCIe.Text = "Connect the equipment and the device under test as shown in the diagram.";
			this.richTextBox_USB_LFPS.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox_USB_LFPS.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox_USB_LFPS.Location = new System.Drawing.Point(449, 44);
			this.richTextBox_USB_LFPS.Name = "richTextBox_USB_LFPS";
			this.richTextBox_USB_LFPS.ReadOnly = true;
			this.richTextBox_USB_LFPS.Size = new System.Drawing.Size(340, 397);
			this.richTextBox_USB_LFPS.TabIndex = 4;
			this.richTextBox_USB_LFPS.Text = "Connect the equipment and the device under test as shown in the diagram.";
			this.buttonConnectionClose.Location = new System.Drawing.Point(679, 447);
			this.buttonConnectionClose.Name = "buttonConnectionClose";
			this.buttonConnectionClose.Size = new System.Drawing.Size(110, 30);
			this.buttonConnectionClose.TabIndex = 5;
			this.buttonConnectionClose.Text = "Close";
			this.Controls.Add(this.buttonConnectionClose);
			this.Controls.Add(this.richTextBox_USB_LFPS);
			this.Controls.Add(this.richTextBox_PCIe);
			this.Controls.Add(this.richTextBox_Jtol);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBoxConnect);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 486);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Connection";
			this.ShowInTaskbar = false;
			this.Text = "Connection Diagram";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.PictureBox pictureBoxConnect;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.RichTextBox richTextBox_Jtol;
        public System.Windows.Forms.RichTextBox richTextBox_PCIe;
        public System.Windows.Forms.RichTextBox richTextBox_USB_LFPS;
        public System.Windows.Forms.Button buttonConnectionClose;
    }
}
