namespace DAC.View {
    partial class UserControlDAC {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
			this.groupBoxChannel = new System.Windows.Forms.GroupBox();
			this.checkBoxChannel1 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel2 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel3 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel4 = new System.Windows.Forms.CheckBox();
			this.labelChannelSel = new System.Windows.Forms.Label();
			this.comboBoxChannel = new System.Windows.Forms.ComboBox();
			this.groupBoxBaudrate = new System.Windows.Forms.GroupBox();
			this.checkBox13G = new System.Windows.Forms.CheckBox();
			this.checkBox25G = new System.Windows.Forms.CheckBox();
			this.checkBox26G = new System.Windows.Forms.CheckBox();
			this.checkBox28G = new System.Windows.Forms.CheckBox();
			this.checkBox53G = new System.Windows.Forms.CheckBox();
			this.checkBox56G = new System.Windows.Forms.CheckBox();
			this.checkBox64G = new System.Windows.Forms.CheckBox();
			this.checkBox10to64G = new System.Windows.Forms.CheckBox();
			this.checkBoxManualBaudrate = new System.Windows.Forms.CheckBox();
			this.numericUpDownManualBaudrate = new System.Windows.Forms.NumericUpDown();
			this.labelManualBaudrate = new System.Windows.Forms.Label();
			this.groupBoxEquipment = new System.Windows.Forms.GroupBox();
			this.labelG0374A = new System.Windows.Forms.Label();
			this.textBoxG0374A = new System.Windows.Forms.TextBox();
			this.labelMP1800A = new System.Windows.Forms.Label();
			this.textBoxMP1800A = new System.Windows.Forms.TextBox();
			this.labelPPG1 = new System.Windows.Forms.Label();
			this.textBoxPPG1 = new System.Windows.Forms.TextBox();
			this.labelPPG2 = new System.Windows.Forms.Label();
			this.textBoxPPG2 = new System.Windows.Forms.TextBox();
			this.checkBoxInitializeInst = new System.Windows.Forms.CheckBox();
			this.buttonStart = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.radioButtonHold = new System.Windows.Forms.RadioButton();
			this.groupBoxResult = new System.Windows.Forms.GroupBox();
			this.labelResBaudRate = new System.Windows.Forms.Label();
			this.comboBoxResBaudRate = new System.Windows.Forms.ComboBox();
			this.labelChannel1 = new System.Windows.Forms.Label();
			this.textBoxChannel1 = new System.Windows.Forms.TextBox();
			this.labelChannel2 = new System.Windows.Forms.Label();
			this.textBoxChannel2 = new System.Windows.Forms.TextBox();
			this.labelChannel3 = new System.Windows.Forms.Label();
			this.textBoxChannel3 = new System.Windows.Forms.TextBox();
			this.labelChannel4 = new System.Windows.Forms.Label();
			this.textBoxChannel4 = new System.Windows.Forms.TextBox();
			this.buttonTransferToMp1800a = new System.Windows.Forms.Button();
			this.groupBoxChannel.SuspendLayout();
			this.groupBoxBaudrate.SuspendLayout();
			this.groupBoxEquipment.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownManualBaudrate)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxChannel
			// 
			this.groupBoxChannel.Controls.Add(this.checkBoxChannel1);
			this.groupBoxChannel.Controls.Add(this.checkBoxChannel2);
			this.groupBoxChannel.Controls.Add(this.checkBoxChannel3);
			this.groupBoxChannel.Controls.Add(this.checkBoxChannel4);
			this.groupBoxChannel.Controls.Add(this.labelChannelSel);
			this.groupBoxChannel.Controls.Add(this.comboBoxChannel);
			this.groupBoxChannel.Location = new System.Drawing.Point(12, 12);
			this.groupBoxChannel.Name = "groupBoxChannel";
			this.groupBoxChannel.Size = new System.Drawing.Size(300, 120);
			this.groupBoxChannel.TabIndex = 1;
			this.groupBoxChannel.TabStop = false;
			this.groupBoxChannel.Text = "Channel";
			// 
			// checkBoxChannel1
			// 
			this.checkBoxChannel1.Location = new System.Drawing.Point(15, 30);
			this.checkBoxChannel1.Name = "checkBoxChannel1";
			this.checkBoxChannel1.Size = new System.Drawing.Size(62, 27);
			this.checkBoxChannel1.TabIndex = 2;
			this.checkBoxChannel1.Text = "Ch1";
			this.checkBoxChannel1.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel2
			// 
			this.checkBoxChannel2.Location = new System.Drawing.Point(83, 30);
			this.checkBoxChannel2.Name = "checkBoxChannel2";
			this.checkBoxChannel2.Size = new System.Drawing.Size(62, 27);
			this.checkBoxChannel2.TabIndex = 3;
			this.checkBoxChannel2.Text = "Ch2";
			this.checkBoxChannel2.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel3
			// 
			this.checkBoxChannel3.Location = new System.Drawing.Point(151, 30);
			this.checkBoxChannel3.Name = "checkBoxChannel3";
			this.checkBoxChannel3.Size = new System.Drawing.Size(62, 27);
			this.checkBoxChannel3.TabIndex = 4;
			this.checkBoxChannel3.Text = "Ch3";
			this.checkBoxChannel3.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel4
			// 
			this.checkBoxChannel4.Location = new System.Drawing.Point(219, 30);
			this.checkBoxChannel4.Name = "checkBoxChannel4";
			this.checkBoxChannel4.Size = new System.Drawing.Size(62, 27);
			this.checkBoxChannel4.TabIndex = 5;
			this.checkBoxChannel4.Text = "Ch4";
			this.checkBoxChannel4.UseVisualStyleBackColor = true;
			// 
			// labelChannelSel
			// 
			this.labelChannelSel.AutoSize = true;
			this.labelChannelSel.Location = new System.Drawing.Point(15, 75);
			this.labelChannelSel.Name = "labelChannelSel";
			this.labelChannelSel.TabIndex = 6;
			this.labelChannelSel.Text = "Scope input";
			// 
			// comboBoxChannel
			// 
			this.comboBoxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannel.FormattingEnabled = true;
			this.comboBoxChannel.Location = new System.Drawing.Point(130, 72);
			this.comboBoxChannel.Name = "comboBoxChannel";
			this.comboBoxChannel.Size = new System.Drawing.Size(100, 27);
			this.comboBoxChannel.TabIndex = 7;
			// 
			// groupBoxBaudrate
			// 
			this.groupBoxBaudrate.Controls.Add(this.checkBox13G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox25G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox26G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox28G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox53G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox56G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox64G);
			this.groupBoxBaudrate.Controls.Add(this.checkBox10to64G);
			this.groupBoxBaudrate.Controls.Add(this.checkBoxManualBaudrate);
			this.groupBoxBaudrate.Controls.Add(this.numericUpDownManualBaudrate);
			this.groupBoxBaudrate.Controls.Add(this.labelManualBaudrate);
			this.groupBoxBaudrate.Location = new System.Drawing.Point(12, 145);
			this.groupBoxBaudrate.Name = "groupBoxBaudrate";
			this.groupBoxBaudrate.Size = new System.Drawing.Size(300, 340);
			this.groupBoxBaudrate.TabIndex = 8;
			this.groupBoxBaudrate.TabStop = false;
			this.groupBoxBaudrate.Text = "Baud rate";
			// 
			// checkBox13G
			// 
			this.checkBox13G.Location = new System.Drawing.Point(15, 30);
			this.checkBox13G.Name = "checkBox13G";
			this.checkBox13G.Size = new System.Drawing.Size(160, 27);
			this.checkBox13G.TabIndex = 9;
			this.checkBox13G.Text = "13.59375 Gbaud";
			this.checkBox13G.UseVisualStyleBackColor = true;
			// 
			// checkBox25G
			// 
			this.checkBox25G.Location = new System.Drawing.Point(15, 63);
			this.checkBox25G.Name = "checkBox25G";
			this.checkBox25G.Size = new System.Drawing.Size(160, 27);
			this.checkBox25G.TabIndex = 10;
			this.checkBox25G.Text = "25.78 Gbaud";
			this.checkBox25G.UseVisualStyleBackColor = true;
			// 
			// checkBox26G
			// 
			this.checkBox26G.Location = new System.Drawing.Point(15, 96);
			this.checkBox26G.Name = "checkBox26G";
			this.checkBox26G.Size = new System.Drawing.Size(160, 27);
			this.checkBox26G.TabIndex = 11;
			this.checkBox26G.Text = "26.5625 Gbaud";
			this.checkBox26G.UseVisualStyleBackColor = true;
			// 
			// checkBox28G
			// 
			this.checkBox28G.Location = new System.Drawing.Point(15, 129);
			this.checkBox28G.Name = "checkBox28G";
			this.checkBox28G.Size = new System.Drawing.Size(160, 27);
			this.checkBox28G.TabIndex = 12;
			this.checkBox28G.Text = "28 Gbaud";
			this.checkBox28G.UseVisualStyleBackColor = true;
			// 
			// checkBox53G
			// 
			this.checkBox53G.Location = new System.Drawing.Point(15, 162);
			this.checkBox53G.Name = "checkBox53G";
			this.checkBox53G.Size = new System.Drawing.Size(160, 27);
			this.checkBox53G.TabIndex = 13;
			this.checkBox53G.Text = "53.125 Gbaud";
			this.checkBox53G.UseVisualStyleBackColor = true;
			// 
			// checkBox56G
			// 
			this.checkBox56G.Location = new System.Drawing.Point(15, 195);
			this.checkBox56G.Name = "checkBox56G";
			this.checkBox56G.Size = new System.Drawing.Size(160, 27);
			this.checkBox56G.TabIndex = 14;
			this.checkBox56G.Text = "56 Gbaud";
			this.checkBox56G.UseVisualStyleBackColor = true;
			// 
			// checkBox64G
			// 
			this.checkBox64G.Location = new System.Drawing.Point(15, 228);
			this.checkBox64G.Name = "checkBox64G";
			this.checkBox64G.Size = new System.Drawing.Size(160, 27);
			this.checkBox64G.TabIndex = 15;
			this.checkBox64G.Text = "64 Gbaud";
			this.checkBox64G.UseVisualStyleBackColor = true;
			// 
			// checkBox10to64G
			// 
			this.checkBox10to64G.Location = new System.Drawing.Point(15, 261);
			this.checkBox10to64G.Name = "checkBox10to64G";
			this.checkBox10to64G.Size = new System.Drawing.Size(160, 27);
			this.checkBox10to64G.TabIndex = 16;
			this.checkBox10to64G.Text = "10 to 64 Gbaud";
			this.checkBox10to64G.UseVisualStyleBackColor = true;
			// 
			// checkBoxManualBaudrate
			// 
			this.checkBoxManualBaudrate.Location = new System.Drawing.Point(15, 300);
			this.checkBoxManualBaudrate.Name = "checkBoxManualBaudrate";
			this.checkBoxManualBaudrate.Size = new System.Drawing.Size(100, 27);
			this.checkBoxManualBaudrate.TabIndex = 17;
			this.checkBoxManualBaudrate.Text = "Manual";
			this.checkBoxManualBaudrate.UseVisualStyleBackColor = true;
			// 
			// numericUpDownManualBaudrate
			// 
			this.numericUpDownManualBaudrate.Location = new System.Drawing.Point(130, 299);
			this.numericUpDownManualBaudrate.Name = "numericUpDownManualBaudrate";
			this.numericUpDownManualBaudrate.Size = new System.Drawing.Size(80, 27);
			this.numericUpDownManualBaudrate.TabIndex = 18;
			// 
			// labelManualBaudrate
			// 
			this.labelManualBaudrate.AutoSize = true;
			this.labelManualBaudrate.Location = new System.Drawing.Point(215, 302);
			this.labelManualBaudrate.Name = "labelManualBaudrate";
			this.labelManualBaudrate.TabIndex = 19;
			this.labelManualBaudrate.Text = "Gbaud";
			// 
			// groupBoxEquipment
			// 
			this.groupBoxEquipment.Controls.Add(this.labelG0374A);
			this.groupBoxEquipment.Controls.Add(this.textBoxG0374A);
			this.groupBoxEquipment.Controls.Add(this.labelMP1800A);
			this.groupBoxEquipment.Controls.Add(this.textBoxMP1800A);
			this.groupBoxEquipment.Controls.Add(this.labelPPG1);
			this.groupBoxEquipment.Controls.Add(this.textBoxPPG1);
			this.groupBoxEquipment.Controls.Add(this.labelPPG2);
			this.groupBoxEquipment.Controls.Add(this.textBoxPPG2);
			this.groupBoxEquipment.Location = new System.Drawing.Point(330, 12);
			this.groupBoxEquipment.Name = "groupBoxEquipment";
			this.groupBoxEquipment.Size = new System.Drawing.Size(320, 170);
			this.groupBoxEquipment.TabIndex = 20;
			this.groupBoxEquipment.TabStop = false;
			this.groupBoxEquipment.Text = "Equipment";
			// 
			// labelG0374A
			// 
			this.labelG0374A.AutoSize = true;
			this.labelG0374A.Location = new System.Drawing.Point(15, 33);
			this.labelG0374A.Name = "labelG0374A";
			this.labelG0374A.TabIndex = 21;
			this.labelG0374A.Text = "DAC unit";
			// 
			// textBoxG0374A
			// 
			this.textBoxG0374A.Location = new System.Drawing.Point(130, 30);
			this.textBoxG0374A.Name = "textBoxG0374A";
			this.textBoxG0374A.Size = new System.Drawing.Size(170, 27);
			this.textBoxG0374A.TabIndex = 22;
			// 
			// labelMP1800A
			// 
			this.labelMP1800A.AutoSize = true;
			this.labelMP1800A.Location = new System.Drawing.Point(15, 66);
			this.labelMP1800A.Name = "labelMP1800A";
			this.labelMP1800A.TabIndex = 23;
			this.labelMP1800A.Text = "Mainframe";
			// 
			// textBoxMP1800A
			// 
			this.textBoxMP1800A.Location = new System.Drawing.Point(130, 63);
			this.textBoxMP1800A.Name = "textBoxMP1800A";
			this.textBoxMP1800A.Size = new System.Drawing.Size(170, 27);
			this.textBoxMP1800A.TabIndex = 24;
			// 
			// labelPPG1
			// 
			this.labelPPG1.AutoSize = true;
			this.labelPPG1.Location = new System.Drawing.Point(15, 99);
			this.labelPPG1.Name = "labelPPG1";
			this.labelPPG1.TabIndex = 25;
			this.labelPPG1.Text = "PPG1";
			// 
			// textBoxPPG1
			// 
			this.textBoxPPG1.Location = new System.Drawing.Point(130, 96);
			this.textBoxPPG1.Name = "textBoxPPG1";
			this.textBoxPPG1.Size = new System.Drawing.Size(170, 27);
			this.textBoxPPG1.TabIndex = 26;
			// 
			// labelPPG2
			// 
			this.labelPPG2.AutoSize = true;
			this.labelPPG2.Location = new System.Drawing.Point(15, 132);
			this.labelPPG2.Name = "labelPPG2";
			this.labelPPG2.TabIndex = 27;
			this.labelPPG2.Text = "PPG2";
			// 
			// textBoxPPG2
			// 
			this.textBoxPPG2.Location = new System.Drawing.Point(130, 129);
			this.textBoxPPG2.Name = "textBoxPPG2";
			this.textBoxPPG2.Size = new System.Drawing.Size(170, 27);
			this.textBoxPPG2.TabIndex = 28;
			// 
			// checkBoxInitializeInst
			// 
			this.checkBoxInitializeInst.Location = new System.Drawing.Point(345, 195);
			this.checkBoxInitializeInst.Name = "checkBoxInitializeInst";
			this.checkBoxInitializeInst.Size = new System.Drawing.Size(250, 27);
			this.checkBoxInitializeInst.TabIndex = 29;
			this.checkBoxInitializeInst.Text = "Initialize instruments";
			this.checkBoxInitializeInst.UseVisualStyleBackColor = true;
			// 
			// buttonStart
			// 
			this.buttonStart.Location = new System.Drawing.Point(345, 240);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(150, 40);
			this.buttonStart.TabIndex = 30;
			this.buttonStart.Text = "Start Adjustment";
			this.buttonStart.UseVisualStyleBackColor = true;
			// 
			// buttonStop
			// 
			this.buttonStop.Location = new System.Drawing.Point(505, 240);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(150, 40);
			this.buttonStop.TabIndex = 31;
			this.buttonStop.Text = "Stop Adjustment";
			this.buttonStop.UseVisualStyleBackColor = true;
			// 
			// radioButtonHold
			// 
			this.radioButtonHold.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonHold.AutoCheck = false;
			this.radioButtonHold.Location = new System.Drawing.Point(345, 295);
			this.radioButtonHold.Name = "radioButtonHold";
			this.radioButtonHold.Size = new System.Drawing.Size(150, 40);
			this.radioButtonHold.TabIndex = 32;
			this.radioButtonHold.Text = "Hold";
			this.radioButtonHold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioButtonHold.UseVisualStyleBackColor = true;
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.labelResBaudRate);
			this.groupBoxResult.Controls.Add(this.comboBoxResBaudRate);
			this.groupBoxResult.Controls.Add(this.labelChannel1);
			this.groupBoxResult.Controls.Add(this.textBoxChannel1);
			this.groupBoxResult.Controls.Add(this.labelChannel2);
			this.groupBoxResult.Controls.Add(this.textBoxChannel2);
			this.groupBoxResult.Controls.Add(this.labelChannel3);
			this.groupBoxResult.Controls.Add(this.textBoxChannel3);
			this.groupBoxResult.Controls.Add(this.labelChannel4);
			this.groupBoxResult.Controls.Add(this.textBoxChannel4);
			this.groupBoxResult.Controls.Add(this.buttonTransferToMp1800a);
			this.groupBoxResult.Location = new System.Drawing.Point(670, 12);
			this.groupBoxResult.Name = "groupBoxResult";
			this.groupBoxResult.Size = new System.Drawing.Size(300, 270);
			this.groupBoxResult.TabIndex = 33;
			this.groupBoxResult.TabStop = false;
			this.groupBoxResult.Text = "Result";
			// 
			// labelResBaudRate
			// 
			this.labelResBaudRate.AutoSize = true;
			this.labelResBaudRate.Location = new System.Drawing.Point(15, 33);
			this.labelResBaudRate.Name = "labelResBaudRate";
			this.labelResBaudRate.TabIndex = 34;
			this.labelResBaudRate.Text = "Baud rate";
			// 
			// comboBoxResBaudRate
			// 
			this.comboBoxResBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxResBaudRate.FormattingEnabled = true;
			this.comboBoxResBaudRate.Location = new System.Drawing.Point(130, 30);
			this.comboBoxResBaudRate.Name = "comboBoxResBaudRate";
			this.comboBoxResBaudRate.Size = new System.Drawing.Size(150, 27);
			this.comboBoxResBaudRate.TabIndex = 35;
			// 
			// labelChannel1
			// 
			this.labelChannel1.AutoSize = true;
			this.labelChannel1.Location = new System.Drawing.Point(15, 69);
			this.labelChannel1.Name = "labelChannel1";
			this.labelChannel1.TabIndex = 36;
			this.labelChannel1.Text = "Ch1";
			// 
			// textBoxChannel1
			// 
			this.textBoxChannel1.Location = new System.Drawing.Point(130, 66);
			this.textBoxChannel1.Name = "textBoxChannel1";
			this.textBoxChannel1.Size = new System.Drawing.Size(150, 27);
			this.textBoxChannel1.TabIndex = 37;
			// 
			// labelChannel2
			// 
			this.labelChannel2.AutoSize = true;
			this.labelChannel2.Location = new System.Drawing.Point(15, 102);
			this.labelChannel2.Name = "labelChannel2";
			this.labelChannel2.TabIndex = 38;
			this.labelChannel2.Text = "Ch2";
			// 
			// textBoxChannel2
			// 
			this.textBoxChannel2.Location = new System.Drawing.Point(130, 99);
			this.textBoxChannel2.Name = "textBoxChannel2";
			this.textBoxChannel2.Size = new System.Drawing.Size(150, 27);
			this.textBoxChannel2.TabIndex = 39;
			// 
			// labelChannel3
			// 
			this.labelChannel3.AutoSize = true;
			this.labelChannel3.Location = new System.Drawing.Point(15, 135);
			this.labelChannel3.Name = "labelChannel3";
			this.labelChannel3.TabIndex = 40;
			this.labelChannel3.Text = "Ch3";
			// 
			// textBoxChannel3
			// 
			this.textBoxChannel3.Location = new System.Drawing.Point(130, 132);
			this.textBoxChannel3.Name = "textBoxChannel3";
			this.textBoxChannel3.Size = new System.Drawing.Size(150, 27);
			this.textBoxChannel3.TabIndex = 41;
			// 
			// labelChannel4
			// 
			this.labelChannel4.AutoSize = true;
			this.labelChannel4.Location = new System.Drawing.Point(15, 168);
			this.labelChannel4.Name = "labelChannel4";
			this.labelChannel4.TabIndex = 42;
			this.labelChannel4.Text = "Ch4";
			// 
			// textBoxChannel4
			// 
			this.textBoxChannel4.Location = new System.Drawing.Point(130, 165);
			this.textBoxChannel4.Name = "textBoxChannel4";
			this.textBoxChannel4.Size = new System.Drawing.Size(150, 27);
			this.textBoxChannel4.TabIndex = 43;
			// 
			// buttonTransferToMp1800a
			// 
			this.buttonTransferToMp1800a.Location = new System.Drawing.Point(130, 205);
			this.buttonTransferToMp1800a.Name = "buttonTransferToMp1800a";
			this.buttonTransferToMp1800a.Size = new System.Drawing.Size(150, 40);
			this.buttonTransferToMp1800a.TabIndex = 44;
			this.buttonTransferToMp1800a.Text = "Transfer";
			this.buttonTransferToMp1800a.UseVisualStyleBackColor = true;
			// 
			// UserControlDAC
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.groupBoxChannel);
			this.Controls.Add(this.groupBoxBaudrate);
			this.Controls.Add(this.groupBoxEquipment);
			this.Controls.Add(this.checkBoxInitializeInst);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.radioButtonHold);
			this.Controls.Add(this.groupBoxResult);
			this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "UserControlDAC";
			this.Size = new System.Drawing.Size(992, 539);
			this.groupBoxChannel.ResumeLayout(false);
			this.groupBoxChannel.PerformLayout();
			this.groupBoxBaudrate.ResumeLayout(false);
			this.groupBoxBaudrate.PerformLayout();
			this.groupBoxEquipment.ResumeLayout(false);
			this.groupBoxEquipment.PerformLayout();
			this.groupBoxResult.ResumeLayout(false);
			this.groupBoxResult.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownManualBaudrate)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox groupBoxChannel;
        public System.Windows.Forms.CheckBox checkBoxChannel1;
        public System.Windows.Forms.CheckBox checkBoxChannel2;
        public System.Windows.Forms.CheckBox checkBoxChannel3;
        public System.Windows.Forms.CheckBox checkBoxChannel4;
        public System.Windows.Forms.Label labelChannelSel;
        public System.Windows.Forms.ComboBox comboBoxChannel;
        public System.Windows.Forms.GroupBox groupBoxBaudrate;
        public System.Windows.Forms.CheckBox checkBox13G;
        public System.Windows.Forms.CheckBox checkBox25G;
        public System.Windows.Forms.CheckBox checkBox26G;
        public System.Windows.Forms.CheckBox checkBox28G;
        public System.Windows.Forms.CheckBox checkBox53G;
        public System.Windows.Forms.CheckBox checkBox56G;
        public System.Windows.Forms.CheckBox checkBox64G;
        public System.Windows.Forms.CheckBox checkBox10to64G;
        public System.Windows.Forms.CheckBox checkBoxManualBaudrate;
        public System.Windows.Forms.NumericUpDown numericUpDownManualBaudrate;
        public System.Windows.Forms.Label labelManualBaudrate;
        public System.Windows.Forms.GroupBox groupBoxEquipment;
        public System.Windows.Forms.Label labelG0374A;
        public System.Windows.Forms.TextBox textBoxG0374A;
        public System.Windows.Forms.Label labelMP1800A;
        public System.Windows.Forms.TextBox textBoxMP1800A;
        public System.Windows.Forms.Label labelPPG1;
        public System.Windows.Forms.TextBox textBoxPPG1;
        public System.Windows.Forms.Label labelPPG2;
        public System.Windows.Forms.TextBox textBoxPPG2;
        public System.Windows.Forms.CheckBox checkBoxInitializeInst;
        public System.Windows.Forms.Button buttonStart;
        public System.Windows.Forms.Button buttonStop;
        public System.Windows.Forms.RadioButton radioButtonHold;
        public System.Windows.Forms.GroupBox groupBoxResult;
        public System.Windows.Forms.Label labelResBaudRate;
        public System.Windows.Forms.ComboBox comboBoxResBaudRate;
        public System.Windows.Forms.Label labelChannel1;
        public System.Windows.Forms.TextBox textBoxChannel1;
        public System.Windows.Forms.Label labelChannel2;
        public System.Windows.Forms.TextBox textBoxChannel2;
        public System.Windows.Forms.Label labelChannel3;
        public System.Windows.Forms.TextBox textBoxChannel3;
        public System.Windows.Forms.Label labelChannel4;
        public System.Windows.Forms.TextBox textBoxChannel4;
        public System.Windows.Forms.Button buttonTransferToMp1800a;
    }
}
