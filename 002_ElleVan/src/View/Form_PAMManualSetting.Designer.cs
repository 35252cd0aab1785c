namespace ElleVan.View {
    partial class Form_PAMManualSetting {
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_PAMManualSetting));
			this.panelTop = new System.Windows.Forms.Panel();
			this.textboxDummyUpperEyeThresholdXData = new System.Windows.Forms.TextBox();
			this.textboxDummyUpperEyeThresholdData = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.numericUpDownPAMUpperEyeClockDelaymUI = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownPAMUpperEyeThresholdXData = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownPAMUpperEyeThresholdData = new System.Windows.Forms.NumericUpDown();
			this.labelTop = new System.Windows.Forms.Label();
			this.panelMiddle = new System.Windows.Forms.Panel();
			this.textboxDummyMiddleEyeThresholdXData = new System.Windows.Forms.TextBox();
			this.textboxDummyMiddleEyeThresholdData = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDownPAMMiddleEyeClockDelaymUI = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.numericUpDownPAMMiddleEyeThresholdXData = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUpDownPAMMiddleEyeThresholdData = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textboxDummyLowerEyeThresholdXData = new System.Windows.Forms.TextBox();
			this.textboxDummyLowerEyeThresholdData = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.numericUpDownPAMLowerEyeClockDelaymUI = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.numericUpDownPAMLowerEyeThresholdXData = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.numericUpDownPAMLowerEyeThresholdData = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.checkBoxTestSequenceOnOff = new System.Windows.Forms.CheckBox();
			this.buttonPAMManualSettingClose = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.comboBoxPAMCurrentAmplifiersCond = new System.Windows.Forms.ComboBox();
			this.comboBoxPAMCurrentAmplifiersData = new System.Windows.Forms.ComboBox();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeClockDelaymUI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeThresholdXData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeThresholdData)).BeginInit();
			this.panelMiddle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeClockDelaymUI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeThresholdXData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeThresholdData)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeClockDelaymUI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeThresholdXData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeThresholdData)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.textboxDummyUpperEyeThresholdXData);
			this.panelTop.Controls.Add(this.textboxDummyUpperEyeThresholdData);
			this.panelTop.Controls.Add(this.label3);
			this.panelTop.Controls.Add(this.numericUpDownPAMUpperEyeClockDelaymUI);
			this.panelTop.Controls.Add(this.label2);
			this.panelTop.Controls.Add(this.numericUpDownPAMUpperEyeThresholdXData);
			this.panelTop.Controls.Add(this.label1);
			this.panelTop.Controls.Add(this.numericUpDownPAMUpperEyeThresholdData);
			this.panelTop.Controls.Add(this.labelTop);
			this.panelTop.Location = new System.Drawing.Point(80, 103);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(459, 37);
			this.panelTop.TabIndex = 272;
			// 
			// textboxDummyUpperEyeThresholdXData
			// 
			this.textboxDummyUpperEyeThresholdXData.Enabled = false;
			this.textboxDummyUpperEyeThresholdXData.Location = new System.Drawing.Point(201, 6);
			this.textboxDummyUpperEyeThresholdXData.Name = "textboxDummyUpperEyeThresholdXData";
			this.textboxDummyUpperEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyUpperEyeThresholdXData.TabIndex = 286;
			this.textboxDummyUpperEyeThresholdXData.Text = "--- ";
			this.textboxDummyUpperEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textboxDummyUpperEyeThresholdData
			// 
			this.textboxDummyUpperEyeThresholdData.Enabled = false;
			this.textboxDummyUpperEyeThresholdData.Location = new System.Drawing.Point(79, 6);
			this.textboxDummyUpperEyeThresholdData.Name = "textboxDummyUpperEyeThresholdData";
			this.textboxDummyUpperEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyUpperEyeThresholdData.TabIndex = 285;
			this.textboxDummyUpperEyeThresholdData.Text = "--- ";
			this.textboxDummyUpperEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(412, 9);
			this.label3.Margin = new System.Windows.Forms.Padding(0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 19);
			this.label3.TabIndex = 131;
			this.label3.Text = "mUI";
			// 
			// numericUpDownPAMUpperEyeClockDelaymUI
			// 
			this.numericUpDownPAMUpperEyeClockDelaymUI.Location = new System.Drawing.Point(324, 7);
			this.numericUpDownPAMUpperEyeClockDelaymUI.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMUpperEyeClockDelaymUI.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMUpperEyeClockDelaymUI.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMUpperEyeClockDelaymUI.Name = "numericUpDownPAMUpperEyeClockDelaymUI";
			this.numericUpDownPAMUpperEyeClockDelaymUI.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMUpperEyeClockDelaymUI.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMUpperEyeClockDelaymUI.TabIndex = 130;
			this.numericUpDownPAMUpperEyeClockDelaymUI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(289, 9);
			this.label2.Margin = new System.Windows.Forms.Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 19);
			this.label2.TabIndex = 129;
			this.label2.Text = "V";
			// 
			// numericUpDownPAMUpperEyeThresholdXData
			// 
			this.numericUpDownPAMUpperEyeThresholdXData.Location = new System.Drawing.Point(201, 7);
			this.numericUpDownPAMUpperEyeThresholdXData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMUpperEyeThresholdXData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMUpperEyeThresholdXData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMUpperEyeThresholdXData.Name = "numericUpDownPAMUpperEyeThresholdXData";
			this.numericUpDownPAMUpperEyeThresholdXData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMUpperEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMUpperEyeThresholdXData.TabIndex = 128;
			this.numericUpDownPAMUpperEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(167, 9);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(18, 19);
			this.label1.TabIndex = 127;
			this.label1.Text = "V";
			// 
			// numericUpDownPAMUpperEyeThresholdData
			// 
			this.numericUpDownPAMUpperEyeThresholdData.Location = new System.Drawing.Point(79, 7);
			this.numericUpDownPAMUpperEyeThresholdData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMUpperEyeThresholdData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMUpperEyeThresholdData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMUpperEyeThresholdData.Name = "numericUpDownPAMUpperEyeThresholdData";
			this.numericUpDownPAMUpperEyeThresholdData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMUpperEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMUpperEyeThresholdData.TabIndex = 126;
			this.numericUpDownPAMUpperEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelTop
			// 
			this.labelTop.AutoSize = true;
			this.labelTop.Location = new System.Drawing.Point(6, 9);
			this.labelTop.Name = "labelTop";
			this.labelTop.Size = new System.Drawing.Size(48, 19);
			this.labelTop.TabIndex = 125;
			this.labelTop.Text = "Upper";
			// 
			// panelMiddle
			// 
			this.panelMiddle.Controls.Add(this.textboxDummyMiddleEyeThresholdXData);
			this.panelMiddle.Controls.Add(this.textboxDummyMiddleEyeThresholdData);
			this.panelMiddle.Controls.Add(this.label4);
			this.panelMiddle.Controls.Add(this.numericUpDownPAMMiddleEyeClockDelaymUI);
			this.panelMiddle.Controls.Add(this.label5);
			this.panelMiddle.Controls.Add(this.numericUpDownPAMMiddleEyeThresholdXData);
			this.panelMiddle.Controls.Add(this.label6);
			this.panelMiddle.Controls.Add(this.numericUpDownPAMMiddleEyeThresholdData);
			this.panelMiddle.Controls.Add(this.label7);
			this.panelMiddle.Location = new System.Drawing.Point(80, 143);
			this.panelMiddle.Name = "panelMiddle";
			this.panelMiddle.Size = new System.Drawing.Size(459, 37);
			this.panelMiddle.TabIndex = 273;
			// 
			// textboxDummyMiddleEyeThresholdXData
			// 
			this.textboxDummyMiddleEyeThresholdXData.Enabled = false;
			this.textboxDummyMiddleEyeThresholdXData.Location = new System.Drawing.Point(201, 7);
			this.textboxDummyMiddleEyeThresholdXData.Name = "textboxDummyMiddleEyeThresholdXData";
			this.textboxDummyMiddleEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyMiddleEyeThresholdXData.TabIndex = 286;
			this.textboxDummyMiddleEyeThresholdXData.Text = "--- ";
			this.textboxDummyMiddleEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textboxDummyMiddleEyeThresholdData
			// 
			this.textboxDummyMiddleEyeThresholdData.Enabled = false;
			this.textboxDummyMiddleEyeThresholdData.Location = new System.Drawing.Point(79, 7);
			this.textboxDummyMiddleEyeThresholdData.Name = "textboxDummyMiddleEyeThresholdData";
			this.textboxDummyMiddleEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyMiddleEyeThresholdData.TabIndex = 285;
			this.textboxDummyMiddleEyeThresholdData.Text = "--- ";
			this.textboxDummyMiddleEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(412, 9);
			this.label4.Margin = new System.Windows.Forms.Padding(0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 19);
			this.label4.TabIndex = 131;
			this.label4.Text = "mUI";
			// 
			// numericUpDownPAMMiddleEyeClockDelaymUI
			// 
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Location = new System.Drawing.Point(324, 7);
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Name = "numericUpDownPAMMiddleEyeClockDelaymUI";
			this.numericUpDownPAMMiddleEyeClockDelaymUI.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMMiddleEyeClockDelaymUI.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMMiddleEyeClockDelaymUI.TabIndex = 130;
			this.numericUpDownPAMMiddleEyeClockDelaymUI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(289, 9);
			this.label5.Margin = new System.Windows.Forms.Padding(0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(18, 19);
			this.label5.TabIndex = 129;
			this.label5.Text = "V";
			// 
			// numericUpDownPAMMiddleEyeThresholdXData
			// 
			this.numericUpDownPAMMiddleEyeThresholdXData.Location = new System.Drawing.Point(201, 7);
			this.numericUpDownPAMMiddleEyeThresholdXData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMMiddleEyeThresholdXData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMMiddleEyeThresholdXData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMMiddleEyeThresholdXData.Name = "numericUpDownPAMMiddleEyeThresholdXData";
			this.numericUpDownPAMMiddleEyeThresholdXData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMMiddleEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMMiddleEyeThresholdXData.TabIndex = 128;
			this.numericUpDownPAMMiddleEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(167, 9);
			this.label6.Margin = new System.Windows.Forms.Padding(0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(18, 19);
			this.label6.TabIndex = 127;
			this.label6.Text = "V";
			// 
			// numericUpDownPAMMiddleEyeThresholdData
			// 
			this.numericUpDownPAMMiddleEyeThresholdData.Location = new System.Drawing.Point(79, 7);
			this.numericUpDownPAMMiddleEyeThresholdData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMMiddleEyeThresholdData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMMiddleEyeThresholdData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMMiddleEyeThresholdData.Name = "numericUpDownPAMMiddleEyeThresholdData";
			this.numericUpDownPAMMiddleEyeThresholdData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMMiddleEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMMiddleEyeThresholdData.TabIndex = 126;
			this.numericUpDownPAMMiddleEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 9);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 19);
			this.label7.TabIndex = 125;
			this.label7.Text = "Middle";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textboxDummyLowerEyeThresholdXData);
			this.panel1.Controls.Add(this.textboxDummyLowerEyeThresholdData);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.numericUpDownPAMLowerEyeClockDelaymUI);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this.numericUpDownPAMLowerEyeThresholdXData);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.numericUpDownPAMLowerEyeThresholdData);
			this.panel1.Controls.Add(this.label11);
			this.panel1.Location = new System.Drawing.Point(80, 183);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(459, 37);
			this.panel1.TabIndex = 274;
			// 
			// textboxDummyLowerEyeThresholdXData
			// 
			this.textboxDummyLowerEyeThresholdXData.Enabled = false;
			this.textboxDummyLowerEyeThresholdXData.Location = new System.Drawing.Point(201, 6);
			this.textboxDummyLowerEyeThresholdXData.Name = "textboxDummyLowerEyeThresholdXData";
			this.textboxDummyLowerEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyLowerEyeThresholdXData.TabIndex = 285;
			this.textboxDummyLowerEyeThresholdXData.Text = "--- ";
			this.textboxDummyLowerEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textboxDummyLowerEyeThresholdData
			// 
			this.textboxDummyLowerEyeThresholdData.Enabled = false;
			this.textboxDummyLowerEyeThresholdData.Location = new System.Drawing.Point(79, 7);
			this.textboxDummyLowerEyeThresholdData.Name = "textboxDummyLowerEyeThresholdData";
			this.textboxDummyLowerEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.textboxDummyLowerEyeThresholdData.TabIndex = 284;
			this.textboxDummyLowerEyeThresholdData.Text = "--- ";
			this.textboxDummyLowerEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(412, 9);
			this.label8.Margin = new System.Windows.Forms.Padding(0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(35, 19);
			this.label8.TabIndex = 131;
			this.label8.Text = "mUI";
			// 
			// numericUpDownPAMLowerEyeClockDelaymUI
			// 
			this.numericUpDownPAMLowerEyeClockDelaymUI.Location = new System.Drawing.Point(324, 7);
			this.numericUpDownPAMLowerEyeClockDelaymUI.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMLowerEyeClockDelaymUI.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMLowerEyeClockDelaymUI.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMLowerEyeClockDelaymUI.Name = "numericUpDownPAMLowerEyeClockDelaymUI";
			this.numericUpDownPAMLowerEyeClockDelaymUI.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMLowerEyeClockDelaymUI.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMLowerEyeClockDelaymUI.TabIndex = 130;
			this.numericUpDownPAMLowerEyeClockDelaymUI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(289, 9);
			this.label9.Margin = new System.Windows.Forms.Padding(0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(18, 19);
			this.label9.TabIndex = 129;
			this.label9.Text = "V";
			// 
			// numericUpDownPAMLowerEyeThresholdXData
			// 
			this.numericUpDownPAMLowerEyeThresholdXData.Location = new System.Drawing.Point(201, 7);
			this.numericUpDownPAMLowerEyeThresholdXData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMLowerEyeThresholdXData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMLowerEyeThresholdXData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMLowerEyeThresholdXData.Name = "numericUpDownPAMLowerEyeThresholdXData";
			this.numericUpDownPAMLowerEyeThresholdXData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMLowerEyeThresholdXData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMLowerEyeThresholdXData.TabIndex = 128;
			this.numericUpDownPAMLowerEyeThresholdXData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(167, 9);
			this.label10.Margin = new System.Windows.Forms.Padding(0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(18, 19);
			this.label10.TabIndex = 127;
			this.label10.Text = "V";
			// 
			// numericUpDownPAMLowerEyeThresholdData
			// 
			this.numericUpDownPAMLowerEyeThresholdData.Location = new System.Drawing.Point(79, 7);
			this.numericUpDownPAMLowerEyeThresholdData.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.numericUpDownPAMLowerEyeThresholdData.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownPAMLowerEyeThresholdData.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownPAMLowerEyeThresholdData.Name = "numericUpDownPAMLowerEyeThresholdData";
			this.numericUpDownPAMLowerEyeThresholdData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownPAMLowerEyeThresholdData.Size = new System.Drawing.Size(88, 27);
			this.numericUpDownPAMLowerEyeThresholdData.TabIndex = 126;
			this.numericUpDownPAMLowerEyeThresholdData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 9);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 19);
			this.label11.TabIndex = 125;
			this.label11.Text = "Lower";
			// 
			// checkBoxTestSequenceOnOff
			// 
			this.checkBoxTestSequenceOnOff.AutoSize = true;
			this.checkBoxTestSequenceOnOff.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxTestSequenceOnOff.Location = new System.Drawing.Point(80, 245);
			this.checkBoxTestSequenceOnOff.Name = "checkBoxTestSequenceOnOff";
			this.checkBoxTestSequenceOnOff.Size = new System.Drawing.Size(74, 23);
			this.checkBoxTestSequenceOnOff.TabIndex = 276;
			this.checkBoxTestSequenceOnOff.Text = "Pretest";
			this.checkBoxTestSequenceOnOff.UseVisualStyleBackColor = true;
			// 
			// buttonPAMManualSettingClose
			// 
			this.buttonPAMManualSettingClose.BackColor = System.Drawing.Color.White;
			this.buttonPAMManualSettingClose.Location = new System.Drawing.Point(456, 245);
			this.buttonPAMManualSettingClose.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
			this.buttonPAMManualSettingClose.Name = "buttonPAMManualSettingClose";
			this.buttonPAMManualSettingClose.Size = new System.Drawing.Size(83, 31);
			this.buttonPAMManualSettingClose.TabIndex = 277;
			this.buttonPAMManualSettingClose.Text = "Close";
			this.buttonPAMManualSettingClose.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(181, 81);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 19);
			this.label12.TabIndex = 278;
			this.label12.Text = "Data";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(295, 81);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 19);
			this.label13.TabIndex = 279;
			this.label13.Text = "XData";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(421, 59);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 19);
			this.label14.TabIndex = 280;
			this.label14.Text = "Phase";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(225, 59);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(73, 19);
			this.label15.TabIndex = 281;
			this.label15.Text = "Threshold";
			// 
			// comboBoxPAMCurrentAmplifiersCond
			// 
			this.comboBoxPAMCurrentAmplifiersCond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPAMCurrentAmplifiersCond.FormattingEnabled = true;
			this.comboBoxPAMCurrentAmplifiersCond.Location = new System.Drawing.Point(9, 18);
			this.comboBoxPAMCurrentAmplifiersCond.Name = "comboBoxPAMCurrentAmplifiersCond";
			this.comboBoxPAMCurrentAmplifiersCond.Size = new System.Drawing.Size(182, 27);
			this.comboBoxPAMCurrentAmplifiersCond.TabIndex = 282;
			// 
			// comboBoxPAMCurrentAmplifiersData
			// 
			this.comboBoxPAMCurrentAmplifiersData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPAMCurrentAmplifiersData.FormattingEnabled = true;
			this.comboBoxPAMCurrentAmplifiersData.Location = new System.Drawing.Point(197, 18);
			this.comboBoxPAMCurrentAmplifiersData.Name = "comboBoxPAMCurrentAmplifiersData";
			this.comboBoxPAMCurrentAmplifiersData.Size = new System.Drawing.Size(101, 27);
			this.comboBoxPAMCurrentAmplifiersData.TabIndex = 283;
			// 
			// Form_PAMManualSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 299);
			this.Controls.Add(this.comboBoxPAMCurrentAmplifiersData);
			this.Controls.Add(this.comboBoxPAMCurrentAmplifiersCond);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.buttonPAMManualSettingClose);
			this.Controls.Add(this.checkBoxTestSequenceOnOff);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelMiddle);
			this.Controls.Add(this.panelTop);
			this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_PAMManualSetting";
			this.Text = "PAM4 Manual Setting";
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeClockDelaymUI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeThresholdXData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMUpperEyeThresholdData)).EndInit();
			this.panelMiddle.ResumeLayout(false);
			this.panelMiddle.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeClockDelaymUI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeThresholdXData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMMiddleEyeThresholdData)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeClockDelaymUI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeThresholdXData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPAMLowerEyeThresholdData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Panel panelTop;
        public System.Windows.Forms.Label labelTop;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMUpperEyeThresholdData;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMUpperEyeThresholdXData;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMUpperEyeClockDelaymUI;
        public System.Windows.Forms.Panel panelMiddle;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMMiddleEyeClockDelaymUI;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMMiddleEyeThresholdXData;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMMiddleEyeThresholdData;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMLowerEyeClockDelaymUI;
        public System.Windows.Forms.Label label9;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMLowerEyeThresholdXData;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.NumericUpDown numericUpDownPAMLowerEyeThresholdData;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.Button buttonPAMManualSettingClose;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label label13;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.ComboBox comboBoxPAMCurrentAmplifiersCond;
        public System.Windows.Forms.ComboBox comboBoxPAMCurrentAmplifiersData;
        public System.Windows.Forms.CheckBox checkBoxTestSequenceOnOff;
		public System.Windows.Forms.TextBox textboxDummyUpperEyeThresholdXData;
		public System.Windows.Forms.TextBox textboxDummyUpperEyeThresholdData;
		public System.Windows.Forms.TextBox textboxDummyMiddleEyeThresholdXData;
		public System.Windows.Forms.TextBox textboxDummyMiddleEyeThresholdData;
		public System.Windows.Forms.TextBox textboxDummyLowerEyeThresholdXData;
		public System.Windows.Forms.TextBox textboxDummyLowerEyeThresholdData;
	}
}
