namespace ElleVan.View {
    partial class Form_JtlDetailTable {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
			this.listViewJtlDetailTable = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.buttonJtlDetailTableClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.listViewJtlDetailTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6,
				this.columnHeader7,
				this.columnHeader8,
				this.columnHeader9});
			this.listViewJtlDetailTable.FullRowSelect = true;
			this.listViewJtlDetailTable.GridLines = true;
			this.listViewJtlDetailTable.HideSelection = false;
			this.listViewJtlDetailTable.Location = new System.Drawing.Point(8, 8);
			this.listViewJtlDetailTable.Name = "listViewJtlDetailTable";
			this.listViewJtlDetailTable.Size = new System.Drawing.Size(884, 420);
			this.listViewJtlDetailTable.TabIndex = 0;
			this.listViewJtlDetailTable.UseCompatibleStateImageBehavior = false;
			this.listViewJtlDetailTable.View = System.Windows.Forms.View.Details;
			this.columnHeader1.Text = "No.";
			this.columnHeader1.Width = 50;
			this.columnHeader2.Text = "Frequency [Hz]";
			this.columnHeader2.Width = 120;
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Text = "Mask [UIp-p]";
			this.columnHeader3.Width = 100;
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Text = "Upper Limit";
			this.columnHeader4.Width = 100;
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Text = "Lower Limit";
			this.columnHeader5.Width = 100;
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Text = "Meas. UI";
			this.columnHeader6.Width = 80;
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Text = "Error Rate";
			this.columnHeader7.Width = 100;
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Text = "Meas. Judge";
			this.columnHeader8.Width = 100;
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Text = "FL";
			this.columnHeader9.Width = 56;
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.buttonJtlDetailTableClose.Location = new System.Drawing.Point(782, 438);
			this.buttonJtlDetailTableClose.Name = "buttonJtlDetailTableClose";
			this.buttonJtlDetailTableClose.Size = new System.Drawing.Size(110, 30);
			this.buttonJtlDetailTableClose.TabIndex = 1;
			this.buttonJtlDetailTableClose.Text = "Close";
			this.Controls.Add(this.buttonJtlDetailTableClose);
			this.Controls.Add(this.listViewJtlDetailTable);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 476);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_JtlDetailTable";
			this.ShowInTaskbar = false;
			this.Text = "Measurement Details";
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ListView listViewJtlDetailTable;
        public System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.ColumnHeader columnHeader2;
        public System.Windows.Forms.ColumnHeader columnHeader3;
        public System.Windows.Forms.ColumnHeader columnHeader4;
        public System.Windows.Forms.ColumnHeader columnHeader5;
        public System.Windows.Forms.ColumnHeader columnHeader6;
        public System.Windows.Forms.ColumnHeader columnHeader7;
        public System.Windows.Forms.ColumnHeader columnHeader8;
        public System.Windows.Forms.ColumnHeader columnHeader9;
        public System.Windows.Forms.Button buttonJtlDetailTableClose;
    }
}
