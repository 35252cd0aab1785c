namespace SeqUSB.View
{
    partial class SeqUSB_Option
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeqUSB_Option));
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBoxSkp128b132b = new System.Windows.Forms.GroupBox();
            this.numericUpDownUsbSkpIntervalG2 = new System.Windows.Forms.NumericUpDown();
            this.comboBoxUsbSkpLengthG2 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBoxSkp8b10b = new System.Windows.Forms.GroupBox();
            this.numericUpDownUsbSkpIntervalG1 = new System.Windows.Forms.NumericUpDown();
            this.comboBoxUsbSkpLengthG1 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxUsbSkpInsert = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxUsbDisableScrambling = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxUsbLoopbackThrough = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxUsbLoopbackRepeater = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.labelLFPS = new System.Windows.Forms.Label();
            this.pictureBoxLfps = new System.Windows.Forms.PictureBox();
            this.groupBoxCommon = new System.Windows.Forms.GroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsDuty = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsPeriod = new System.Windows.Forms.NumericUpDown();
            this.groupBoxLbpm = new System.Windows.Forms.GroupBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsPwm_us = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsLbpsOneBurst_us = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsLbpsZeroBurst_us = new System.Windows.Forms.NumericUpDown();
            this.groupBoxLfps = new System.Windows.Forms.GroupBox();
            this.label56 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.labelScd2 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.labelScd1 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsScd2Repeat_us = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsScd1Repeat_us = new System.Windows.Forms.NumericUpDown();
            this.label47 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsPollingRepeat_us = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsPollingBurst_us = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsScdLogicOne_us = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsScdLogicZero_us = new System.Windows.Forms.NumericUpDown();
            this.pictureBoxLbpm = new System.Windows.Forms.PictureBox();
            this.groupBoxWarmReset = new System.Windows.Forms.GroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsWarmResetBurst_ms = new System.Windows.Forms.NumericUpDown();
            this.labelLBPM = new System.Windows.Forms.Label();
            this.panelScd = new System.Windows.Forms.Panel();
            this.label57 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.pictureBoxMain = new System.Windows.Forms.PictureBox();
            this.numericUpDownUsbLfpsPollingBurst = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsPollingRepeat = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsScdLogicOne = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsScdLogicZero = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsOnePeriod = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsZeroPeriod = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsLbpsZeroBurst = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsLbpm = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsLbpsOneBurst = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsPwm = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsPingBurst = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPingLFPS = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsLoopbackExitBurst_us = new System.Windows.Forms.NumericUpDown();
            this.label38 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownUsbLfpsPingBurst_us = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUsbLfpsPingRepeat_ms = new System.Windows.Forms.NumericUpDown();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.pictureBoxScd = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label60 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBoxSkp128b132b.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSkpIntervalG2)).BeginInit();
            this.groupBoxSkp8b10b.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSkpIntervalG1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLfps)).BeginInit();
            this.groupBoxCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsDuty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPeriod)).BeginInit();
            this.groupBoxLbpm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPwm_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsOneBurst_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsZeroBurst_us)).BeginInit();
            this.groupBoxLfps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScd2Repeat_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScd1Repeat_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingRepeat_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingBurst_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicOne_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicZero_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLbpm)).BeginInit();
            this.groupBoxWarmReset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsWarmResetBurst_ms)).BeginInit();
            this.panelScd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingBurst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingRepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicZero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsOnePeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsZeroPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsZeroBurst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsOneBurst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPwm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingBurst)).BeginInit();
            this.groupBoxPingLFPS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLoopbackExitBurst_us)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingBurst_us)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingRepeat_ms)).BeginInit();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScd)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.ForeColor = System.Drawing.Color.Black;
            this.buttonClose.Location = new System.Drawing.Point(696, 466);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 31);
            this.buttonClose.TabIndex = 100;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBoxSkp128b132b);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.groupBoxSkp8b10b);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.comboBoxUsbSkpInsert);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(3, 214);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(190, 244);
            this.groupBox2.TabIndex = 455;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "SKP";
            // 
            // groupBoxSkp128b132b
            // 
            this.groupBoxSkp128b132b.Controls.Add(this.numericUpDownUsbSkpIntervalG2);
            this.groupBoxSkp128b132b.Controls.Add(this.comboBoxUsbSkpLengthG2);
            this.groupBoxSkp128b132b.Location = new System.Drawing.Point(89, 58);
            this.groupBoxSkp128b132b.Name = "groupBoxSkp128b132b";
            this.groupBoxSkp128b132b.Size = new System.Drawing.Size(114, 99);
            this.groupBoxSkp128b132b.TabIndex = 454;
            this.groupBoxSkp128b132b.TabStop = false;
            this.groupBoxSkp128b132b.Text = "128b/132b";
            // 
            // numericUpDownUsbSkpIntervalG2
            // 
            this.numericUpDownUsbSkpIntervalG2.Font = new System.Drawing.Font("Calibri", 12F);
            this.numericUpDownUsbSkpIntervalG2.Location = new System.Drawing.Point(6, 61);
            this.numericUpDownUsbSkpIntervalG2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbSkpIntervalG2.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbSkpIntervalG2.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbSkpIntervalG2.Name = "numericUpDownUsbSkpIntervalG2";
            this.numericUpDownUsbSkpIntervalG2.Size = new System.Drawing.Size(99, 27);
            this.numericUpDownUsbSkpIntervalG2.TabIndex = 14;
            this.numericUpDownUsbSkpIntervalG2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxUsbSkpLengthG2
            // 
            this.comboBoxUsbSkpLengthG2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbSkpLengthG2.Location = new System.Drawing.Point(7, 25);
            this.comboBoxUsbSkpLengthG2.Name = "comboBoxUsbSkpLengthG2";
            this.comboBoxUsbSkpLengthG2.Size = new System.Drawing.Size(99, 27);
            this.comboBoxUsbSkpLengthG2.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 19);
            this.label12.TabIndex = 403;
            this.label12.Text = "Symbol";
            // 
            // groupBoxSkp8b10b
            // 
            this.groupBoxSkp8b10b.Controls.Add(this.numericUpDownUsbSkpIntervalG1);
            this.groupBoxSkp8b10b.Controls.Add(this.comboBoxUsbSkpLengthG1);
            this.groupBoxSkp8b10b.Location = new System.Drawing.Point(72, 74);
            this.groupBoxSkp8b10b.Name = "groupBoxSkp8b10b";
            this.groupBoxSkp8b10b.Size = new System.Drawing.Size(114, 99);
            this.groupBoxSkp8b10b.TabIndex = 453;
            this.groupBoxSkp8b10b.TabStop = false;
            this.groupBoxSkp8b10b.Text = "8b/10b";
            // 
            // numericUpDownUsbSkpIntervalG1
            // 
            this.numericUpDownUsbSkpIntervalG1.Font = new System.Drawing.Font("Calibri", 12F);
            this.numericUpDownUsbSkpIntervalG1.Location = new System.Drawing.Point(6, 61);
            this.numericUpDownUsbSkpIntervalG1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbSkpIntervalG1.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbSkpIntervalG1.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbSkpIntervalG1.Name = "numericUpDownUsbSkpIntervalG1";
            this.numericUpDownUsbSkpIntervalG1.Size = new System.Drawing.Size(99, 27);
            this.numericUpDownUsbSkpIntervalG1.TabIndex = 12;
            this.numericUpDownUsbSkpIntervalG1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxUsbSkpLengthG1
            // 
            this.comboBoxUsbSkpLengthG1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbSkpLengthG1.Location = new System.Drawing.Point(6, 25);
            this.comboBoxUsbSkpLengthG1.Name = "comboBoxUsbSkpLengthG1";
            this.comboBoxUsbSkpLengthG1.Size = new System.Drawing.Size(99, 27);
            this.comboBoxUsbSkpLengthG1.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 19);
            this.label6.TabIndex = 398;
            this.label6.Text = "Interval";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 19);
            this.label4.TabIndex = 397;
            this.label4.Text = "Length";
            // 
            // comboBoxUsbSkpInsert
            // 
            this.comboBoxUsbSkpInsert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbSkpInsert.Location = new System.Drawing.Point(77, 26);
            this.comboBoxUsbSkpInsert.Name = "comboBoxUsbSkpInsert";
            this.comboBoxUsbSkpInsert.Size = new System.Drawing.Size(99, 27);
            this.comboBoxUsbSkpInsert.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 19);
            this.label5.TabIndex = 362;
            this.label5.Text = "SKP Insert";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxUsbDisableScrambling);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxUsbLoopbackThrough);
            this.groupBox1.Location = new System.Drawing.Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 202);
            this.groupBox1.TabIndex = 454;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Link Configuration";
            // 
            // checkBoxUsbDisableScrambling
            // 
            this.checkBoxUsbDisableScrambling.AutoSize = true;
            this.checkBoxUsbDisableScrambling.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxUsbDisableScrambling.Location = new System.Drawing.Point(2, 77);
            this.checkBoxUsbDisableScrambling.Name = "checkBoxUsbDisableScrambling";
            this.checkBoxUsbDisableScrambling.Size = new System.Drawing.Size(152, 23);
            this.checkBoxUsbDisableScrambling.TabIndex = 2;
            this.checkBoxUsbDisableScrambling.Text = "Disable Scrambling";
            this.checkBoxUsbDisableScrambling.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 19);
            this.label2.TabIndex = 376;
            this.label2.Text = "Loopback";
            // 
            // comboBoxUsbLoopbackThrough
            // 
            this.comboBoxUsbLoopbackThrough.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbLoopbackThrough.Location = new System.Drawing.Point(77, 35);
            this.comboBoxUsbLoopbackThrough.Name = "comboBoxUsbLoopbackThrough";
            this.comboBoxUsbLoopbackThrough.Size = new System.Drawing.Size(99, 27);
            this.comboBoxUsbLoopbackThrough.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(672, 543);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 19);
            this.label1.TabIndex = 375;
            this.label1.Text = "Local Loopback in repeater";
            // 
            // comboBoxUsbLoopbackRepeater
            // 
            this.comboBoxUsbLoopbackRepeater.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbLoopbackRepeater.Enabled = false;
            this.comboBoxUsbLoopbackRepeater.Location = new System.Drawing.Point(747, 565);
            this.comboBoxUsbLoopbackRepeater.Name = "comboBoxUsbLoopbackRepeater";
            this.comboBoxUsbLoopbackRepeater.Size = new System.Drawing.Size(101, 27);
            this.comboBoxUsbLoopbackRepeater.TabIndex = 374;
            this.comboBoxUsbLoopbackRepeater.TabStop = false;
            this.comboBoxUsbLoopbackRepeater.Visible = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.labelLFPS);
            this.groupBox5.Controls.Add(this.pictureBoxLfps);
            this.groupBox5.Controls.Add(this.groupBoxCommon);
            this.groupBox5.Controls.Add(this.groupBoxLbpm);
            this.groupBox5.Controls.Add(this.groupBoxLfps);
            this.groupBox5.Controls.Add(this.pictureBoxLbpm);
            this.groupBox5.Controls.Add(this.groupBoxWarmReset);
            this.groupBox5.Controls.Add(this.labelLBPM);
            this.groupBox5.Location = new System.Drawing.Point(196, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(583, 452);
            this.groupBox5.TabIndex = 456;
            this.groupBox5.TabStop = false;
            // 
            // labelLFPS
            // 
            this.labelLFPS.AutoSize = true;
            this.labelLFPS.BackColor = System.Drawing.SystemColors.Control;
            this.labelLFPS.Location = new System.Drawing.Point(7, 13);
            this.labelLFPS.Name = "labelLFPS";
            this.labelLFPS.Size = new System.Drawing.Size(42, 19);
            this.labelLFPS.TabIndex = 488;
            this.labelLFPS.Text = "LFPS ";
            // 
            // pictureBoxLfps
            // 
            this.pictureBoxLfps.BackgroundImage = global::SeqUSB.Properties.Resources.Signal_LFPS;
            this.pictureBoxLfps.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxLfps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxLfps.Location = new System.Drawing.Point(8, 48);
            this.pictureBoxLfps.Name = "pictureBoxLfps";
            this.pictureBoxLfps.Size = new System.Drawing.Size(569, 196);
            this.pictureBoxLfps.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLfps.TabIndex = 481;
            this.pictureBoxLfps.TabStop = false;
            // 
            // groupBoxCommon
            // 
            this.groupBoxCommon.Controls.Add(this.label44);
            this.groupBoxCommon.Controls.Add(this.label43);
            this.groupBoxCommon.Controls.Add(this.label13);
            this.groupBoxCommon.Controls.Add(this.numericUpDownUsbLfpsDuty);
            this.groupBoxCommon.Controls.Add(this.label11);
            this.groupBoxCommon.Controls.Add(this.numericUpDownUsbLfpsPeriod);
            this.groupBoxCommon.Location = new System.Drawing.Point(8, 246);
            this.groupBoxCommon.Name = "groupBoxCommon";
            this.groupBoxCommon.Size = new System.Drawing.Size(121, 108);
            this.groupBoxCommon.TabIndex = 486;
            this.groupBoxCommon.TabStop = false;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.BackColor = System.Drawing.SystemColors.Control;
            this.label44.Location = new System.Drawing.Point(92, 80);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(20, 19);
            this.label44.TabIndex = 484;
            this.label44.Text = "%";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.BackColor = System.Drawing.SystemColors.Control;
            this.label43.Location = new System.Drawing.Point(91, 36);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(24, 19);
            this.label43.TabIndex = 483;
            this.label43.Text = "ns";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Location = new System.Drawing.Point(8, 58);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 19);
            this.label13.TabIndex = 482;
            this.label13.Text = "Duty";
            // 
            // numericUpDownUsbLfpsDuty
            // 
            this.numericUpDownUsbLfpsDuty.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsDuty.Location = new System.Drawing.Point(19, 80);
            this.numericUpDownUsbLfpsDuty.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsDuty.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsDuty.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsDuty.Name = "numericUpDownUsbLfpsDuty";
            this.numericUpDownUsbLfpsDuty.Size = new System.Drawing.Size(72, 22);
            this.numericUpDownUsbLfpsDuty.TabIndex = 21;
            this.numericUpDownUsbLfpsDuty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Location = new System.Drawing.Point(8, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 19);
            this.label11.TabIndex = 481;
            this.label11.Text = "tPeriod";
            // 
            // numericUpDownUsbLfpsPeriod
            // 
            this.numericUpDownUsbLfpsPeriod.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPeriod.Location = new System.Drawing.Point(19, 36);
            this.numericUpDownUsbLfpsPeriod.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPeriod.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPeriod.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPeriod.Name = "numericUpDownUsbLfpsPeriod";
            this.numericUpDownUsbLfpsPeriod.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPeriod.TabIndex = 20;
            this.numericUpDownUsbLfpsPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBoxLbpm
            // 
            this.groupBoxLbpm.Controls.Add(this.label52);
            this.groupBoxLbpm.Controls.Add(this.label51);
            this.groupBoxLbpm.Controls.Add(this.label50);
            this.groupBoxLbpm.Controls.Add(this.numericUpDownUsbLfpsPwm_us);
            this.groupBoxLbpm.Controls.Add(this.label34);
            this.groupBoxLbpm.Controls.Add(this.label21);
            this.groupBoxLbpm.Controls.Add(this.label15);
            this.groupBoxLbpm.Controls.Add(this.numericUpDownUsbLfpsLbpsOneBurst_us);
            this.groupBoxLbpm.Controls.Add(this.numericUpDownUsbLfpsLbpsZeroBurst_us);
            this.groupBoxLbpm.Location = new System.Drawing.Point(458, 246);
            this.groupBoxLbpm.Name = "groupBoxLbpm";
            this.groupBoxLbpm.Size = new System.Drawing.Size(117, 200);
            this.groupBoxLbpm.TabIndex = 487;
            this.groupBoxLbpm.TabStop = false;
            this.groupBoxLbpm.Text = "LBPM";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(89, 78);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(25, 19);
            this.label52.TabIndex = 494;
            this.label52.Text = "µs";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(89, 123);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(25, 19);
            this.label51.TabIndex = 493;
            this.label51.Text = "µs";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(89, 36);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(25, 19);
            this.label50.TabIndex = 492;
            this.label50.Text = "µs";
            // 
            // numericUpDownUsbLfpsPwm_us
            // 
            this.numericUpDownUsbLfpsPwm_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPwm_us.Location = new System.Drawing.Point(17, 123);
            this.numericUpDownUsbLfpsPwm_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPwm_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPwm_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPwm_us.Name = "numericUpDownUsbLfpsPwm_us";
            this.numericUpDownUsbLfpsPwm_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPwm_us.TabIndex = 42;
            this.numericUpDownUsbLfpsPwm_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.BackColor = System.Drawing.SystemColors.Control;
            this.label34.Location = new System.Drawing.Point(6, 104);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(49, 19);
            this.label34.TabIndex = 490;
            this.label34.Text = "tPWM";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.SystemColors.Control;
            this.label21.Location = new System.Drawing.Point(6, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 19);
            this.label21.TabIndex = 460;
            this.label21.Text = "tLFPS-1";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.SystemColors.Control;
            this.label15.Location = new System.Drawing.Point(6, 59);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 19);
            this.label15.TabIndex = 459;
            this.label15.Text = "tLFPS-0";
            // 
            // numericUpDownUsbLfpsLbpsOneBurst_us
            // 
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Location = new System.Drawing.Point(17, 36);
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Name = "numericUpDownUsbLfpsLbpsOneBurst_us";
            this.numericUpDownUsbLfpsLbpsOneBurst_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLbpsOneBurst_us.TabIndex = 40;
            this.numericUpDownUsbLfpsLbpsOneBurst_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsLbpsZeroBurst_us
            // 
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Location = new System.Drawing.Point(17, 78);
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Name = "numericUpDownUsbLfpsLbpsZeroBurst_us";
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.TabIndex = 41;
            this.numericUpDownUsbLfpsLbpsZeroBurst_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBoxLfps
            // 
            this.groupBoxLfps.Controls.Add(this.label56);
            this.groupBoxLfps.Controls.Add(this.label54);
            this.groupBoxLfps.Controls.Add(this.label55);
            this.groupBoxLfps.Controls.Add(this.label53);
            this.groupBoxLfps.Controls.Add(this.label45);
            this.groupBoxLfps.Controls.Add(this.labelScd2);
            this.groupBoxLfps.Controls.Add(this.label40);
            this.groupBoxLfps.Controls.Add(this.labelScd1);
            this.groupBoxLfps.Controls.Add(this.label48);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsScd2Repeat_us);
            this.groupBoxLfps.Controls.Add(this.label27);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsScd1Repeat_us);
            this.groupBoxLfps.Controls.Add(this.label47);
            this.groupBoxLfps.Controls.Add(this.label26);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsPollingRepeat_us);
            this.groupBoxLfps.Controls.Add(this.label24);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsPollingBurst_us);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsScdLogicOne_us);
            this.groupBoxLfps.Controls.Add(this.label25);
            this.groupBoxLfps.Controls.Add(this.numericUpDownUsbLfpsScdLogicZero_us);
            this.groupBoxLfps.Location = new System.Drawing.Point(135, 246);
            this.groupBoxLfps.Name = "groupBoxLfps";
            this.groupBoxLfps.Size = new System.Drawing.Size(317, 200);
            this.groupBoxLfps.TabIndex = 484;
            this.groupBoxLfps.TabStop = false;
            this.groupBoxLfps.Text = "LFPS";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.BackColor = System.Drawing.SystemColors.Control;
            this.label56.Location = new System.Drawing.Point(107, 67);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(111, 19);
            this.label56.TabIndex = 503;
            this.label56.Text = "SuperSpeedPlus";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(289, 113);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(25, 19);
            this.label54.TabIndex = 502;
            this.label54.Text = "µs";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.BackColor = System.Drawing.SystemColors.Control;
            this.label55.Location = new System.Drawing.Point(3, 67);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(84, 19);
            this.label55.TabIndex = 490;
            this.label55.Text = "SuperSpeed";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(289, 154);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(25, 19);
            this.label53.TabIndex = 501;
            this.label53.Text = "µs";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(81, 113);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(25, 19);
            this.label45.TabIndex = 482;
            this.label45.Text = "µs";
            // 
            // labelScd2
            // 
            this.labelScd2.AutoSize = true;
            this.labelScd2.Location = new System.Drawing.Point(207, 135);
            this.labelScd2.Name = "labelScd2";
            this.labelScd2.Size = new System.Drawing.Size(43, 19);
            this.labelScd2.TabIndex = 500;
            this.labelScd2.Text = "SCD2";
            this.toolTip1.SetToolTip(this.labelScd2, "SCD1 =  Logic 0100 + End of SCD\r\nSCD2 =  Logic 1011 + End of SCD\r\nEnd of SCD =  tBurst + 28 µs");
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(81, 36);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(25, 19);
            this.label40.TabIndex = 481;
            this.label40.Text = "µs";
            // 
            // labelScd1
            // 
            this.labelScd1.AutoSize = true;
            this.labelScd1.Location = new System.Drawing.Point(207, 93);
            this.labelScd1.Name = "labelScd1";
            this.labelScd1.Size = new System.Drawing.Size(43, 19);
            this.labelScd1.TabIndex = 498;
            this.labelScd1.Text = "SCD1";
            this.toolTip1.SetToolTip(this.labelScd1, "SCD1 =  Logic 0100 + End of SCD\r\nSCD2 =  Logic 1011 + End of SCD\r\nEnd of SCD =  tBurst + 28 µs");
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(186, 113);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(25, 19);
            this.label48.TabIndex = 489;
            this.label48.Text = "µs";
            // 
            // numericUpDownUsbLfpsScd2Repeat_us
            // 
            this.numericUpDownUsbLfpsScd2Repeat_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScd2Repeat_us.Location = new System.Drawing.Point(218, 154);
            this.numericUpDownUsbLfpsScd2Repeat_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScd2Repeat_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScd2Repeat_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScd2Repeat_us.Name = "numericUpDownUsbLfpsScd2Repeat_us";
            this.numericUpDownUsbLfpsScd2Repeat_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsScd2Repeat_us.TabIndex = 35;
            this.numericUpDownUsbLfpsScd2Repeat_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.numericUpDownUsbLfpsScd2Repeat_us, "SCD1 =  Logic 0100 + End of SCD\r\nSCD2 =  Logic 1011 + End of SCD\r\nEnd of SCD =  tBurst + 28 µs");
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.BackColor = System.Drawing.SystemColors.Control;
            this.label27.Location = new System.Drawing.Point(7, 90);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(60, 19);
            this.label27.TabIndex = 480;
            this.label27.Text = "tRepeat";
            // 
            // numericUpDownUsbLfpsScd1Repeat_us
            // 
            this.numericUpDownUsbLfpsScd1Repeat_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScd1Repeat_us.Location = new System.Drawing.Point(218, 113);
            this.numericUpDownUsbLfpsScd1Repeat_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScd1Repeat_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScd1Repeat_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScd1Repeat_us.Name = "numericUpDownUsbLfpsScd1Repeat_us";
            this.numericUpDownUsbLfpsScd1Repeat_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsScd1Repeat_us.TabIndex = 34;
            this.numericUpDownUsbLfpsScd1Repeat_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.numericUpDownUsbLfpsScd1Repeat_us, "SCD1 =  Logic 0100 + End of SCD\r\nSCD2 =  Logic 1011 + End of SCD\r\nEnd of SCD =  tBurst + 28 µs");
            this.numericUpDownUsbLfpsScd1Repeat_us.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(186, 155);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(25, 19);
            this.label47.TabIndex = 488;
            this.label47.Text = "µs";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.BackColor = System.Drawing.SystemColors.Control;
            this.label26.Location = new System.Drawing.Point(3, 17);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(48, 19);
            this.label26.TabIndex = 479;
            this.label26.Text = "tBurst";
            // 
            // numericUpDownUsbLfpsPollingRepeat_us
            // 
            this.numericUpDownUsbLfpsPollingRepeat_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPollingRepeat_us.Location = new System.Drawing.Point(10, 113);
            this.numericUpDownUsbLfpsPollingRepeat_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPollingRepeat_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPollingRepeat_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPollingRepeat_us.Name = "numericUpDownUsbLfpsPollingRepeat_us";
            this.numericUpDownUsbLfpsPollingRepeat_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPollingRepeat_us.TabIndex = 31;
            this.numericUpDownUsbLfpsPollingRepeat_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.BackColor = System.Drawing.SystemColors.Control;
            this.label24.Location = new System.Drawing.Point(110, 92);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(51, 19);
            this.label24.TabIndex = 461;
            this.label24.Text = "Logic0";
            // 
            // numericUpDownUsbLfpsPollingBurst_us
            // 
            this.numericUpDownUsbLfpsPollingBurst_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPollingBurst_us.Location = new System.Drawing.Point(10, 36);
            this.numericUpDownUsbLfpsPollingBurst_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPollingBurst_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPollingBurst_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPollingBurst_us.Name = "numericUpDownUsbLfpsPollingBurst_us";
            this.numericUpDownUsbLfpsPollingBurst_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPollingBurst_us.TabIndex = 30;
            this.numericUpDownUsbLfpsPollingBurst_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsScdLogicOne_us
            // 
            this.numericUpDownUsbLfpsScdLogicOne_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScdLogicOne_us.Location = new System.Drawing.Point(115, 154);
            this.numericUpDownUsbLfpsScdLogicOne_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScdLogicOne_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScdLogicOne_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScdLogicOne_us.Name = "numericUpDownUsbLfpsScdLogicOne_us";
            this.numericUpDownUsbLfpsScdLogicOne_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsScdLogicOne_us.TabIndex = 33;
            this.numericUpDownUsbLfpsScdLogicOne_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.BackColor = System.Drawing.SystemColors.Control;
            this.label25.Location = new System.Drawing.Point(109, 135);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(51, 19);
            this.label25.TabIndex = 462;
            this.label25.Text = "Logic1";
            // 
            // numericUpDownUsbLfpsScdLogicZero_us
            // 
            this.numericUpDownUsbLfpsScdLogicZero_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScdLogicZero_us.Location = new System.Drawing.Point(115, 113);
            this.numericUpDownUsbLfpsScdLogicZero_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScdLogicZero_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScdLogicZero_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScdLogicZero_us.Name = "numericUpDownUsbLfpsScdLogicZero_us";
            this.numericUpDownUsbLfpsScdLogicZero_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsScdLogicZero_us.TabIndex = 32;
            this.numericUpDownUsbLfpsScdLogicZero_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pictureBoxLbpm
            // 
            this.pictureBoxLbpm.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxLbpm.BackgroundImage = global::SeqUSB.Properties.Resources.Signal_LBPS;
            this.pictureBoxLbpm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxLbpm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxLbpm.Location = new System.Drawing.Point(8, 48);
            this.pictureBoxLbpm.Name = "pictureBoxLbpm";
            this.pictureBoxLbpm.Size = new System.Drawing.Size(569, 196);
            this.pictureBoxLbpm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLbpm.TabIndex = 465;
            this.pictureBoxLbpm.TabStop = false;
            // 
            // groupBoxWarmReset
            // 
            this.groupBoxWarmReset.Controls.Add(this.label46);
            this.groupBoxWarmReset.Controls.Add(this.label20);
            this.groupBoxWarmReset.Controls.Add(this.numericUpDownUsbLfpsWarmResetBurst_ms);
            this.groupBoxWarmReset.Location = new System.Drawing.Point(8, 358);
            this.groupBoxWarmReset.Name = "groupBoxWarmReset";
            this.groupBoxWarmReset.Size = new System.Drawing.Size(121, 88);
            this.groupBoxWarmReset.TabIndex = 486;
            this.groupBoxWarmReset.TabStop = false;
            this.groupBoxWarmReset.Text = "Warm Reset";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(91, 47);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(28, 19);
            this.label46.TabIndex = 483;
            this.label46.Text = "ms";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.SystemColors.Control;
            this.label20.Location = new System.Drawing.Point(6, 23);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 19);
            this.label20.TabIndex = 460;
            this.label20.Text = "tBurst";
            // 
            // numericUpDownUsbLfpsWarmResetBurst_ms
            // 
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Location = new System.Drawing.Point(20, 47);
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Name = "numericUpDownUsbLfpsWarmResetBurst_ms";
            this.numericUpDownUsbLfpsWarmResetBurst_ms.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsWarmResetBurst_ms.TabIndex = 22;
            this.numericUpDownUsbLfpsWarmResetBurst_ms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelLBPM
            // 
            this.labelLBPM.AutoSize = true;
            this.labelLBPM.BackColor = System.Drawing.SystemColors.Control;
            this.labelLBPM.Location = new System.Drawing.Point(7, 13);
            this.labelLBPM.Name = "labelLBPM";
            this.labelLBPM.Size = new System.Drawing.Size(46, 19);
            this.labelLBPM.TabIndex = 489;
            this.labelLBPM.Text = "LBPM";
            this.labelLBPM.Visible = false;
            // 
            // panelScd
            // 
            this.panelScd.BackColor = System.Drawing.SystemColors.Window;
            this.panelScd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelScd.Controls.Add(this.label57);
            this.panelScd.Controls.Add(this.label39);
            this.panelScd.Controls.Add(this.label35);
            this.panelScd.Location = new System.Drawing.Point(803, 423);
            this.panelScd.Name = "panelScd";
            this.panelScd.Size = new System.Drawing.Size(235, 74);
            this.panelScd.TabIndex = 486;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(7, 48);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(191, 19);
            this.label57.TabIndex = 488;
            this.label57.Text = "End of SCD =  tBurst + 28 µs";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(7, 26);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(220, 19);
            this.label39.TabIndex = 487;
            this.label39.Text = "SCD2 =  Logic 1011 + End of SCD";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(7, 5);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(220, 19);
            this.label35.TabIndex = 486;
            this.label35.Text = "SCD1 =  Logic 0100 + End of SCD";
            // 
            // pictureBoxMain
            // 
            this.pictureBoxMain.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxMain.BackgroundImage = global::SeqUSB.Properties.Resources.Signal_Common;
            this.pictureBoxMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxMain.Location = new System.Drawing.Point(803, 54);
            this.pictureBoxMain.Name = "pictureBoxMain";
            this.pictureBoxMain.Size = new System.Drawing.Size(569, 196);
            this.pictureBoxMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxMain.TabIndex = 458;
            this.pictureBoxMain.TabStop = false;
            // 
            // numericUpDownUsbLfpsPollingBurst
            // 
            this.numericUpDownUsbLfpsPollingBurst.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPollingBurst.Location = new System.Drawing.Point(153, 77);
            this.numericUpDownUsbLfpsPollingBurst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPollingBurst.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPollingBurst.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPollingBurst.Name = "numericUpDownUsbLfpsPollingBurst";
            this.numericUpDownUsbLfpsPollingBurst.Size = new System.Drawing.Size(69, 22);
            this.numericUpDownUsbLfpsPollingBurst.TabIndex = 462;
            this.numericUpDownUsbLfpsPollingBurst.TabStop = false;
            this.numericUpDownUsbLfpsPollingBurst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsPollingRepeat
            // 
            this.numericUpDownUsbLfpsPollingRepeat.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPollingRepeat.Location = new System.Drawing.Point(153, 101);
            this.numericUpDownUsbLfpsPollingRepeat.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPollingRepeat.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPollingRepeat.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPollingRepeat.Name = "numericUpDownUsbLfpsPollingRepeat";
            this.numericUpDownUsbLfpsPollingRepeat.Size = new System.Drawing.Size(69, 22);
            this.numericUpDownUsbLfpsPollingRepeat.TabIndex = 461;
            this.numericUpDownUsbLfpsPollingRepeat.TabStop = false;
            this.numericUpDownUsbLfpsPollingRepeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsScdLogicOne
            // 
            this.numericUpDownUsbLfpsScdLogicOne.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScdLogicOne.Location = new System.Drawing.Point(152, 133);
            this.numericUpDownUsbLfpsScdLogicOne.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScdLogicOne.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScdLogicOne.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScdLogicOne.Name = "numericUpDownUsbLfpsScdLogicOne";
            this.numericUpDownUsbLfpsScdLogicOne.Size = new System.Drawing.Size(71, 22);
            this.numericUpDownUsbLfpsScdLogicOne.TabIndex = 465;
            this.numericUpDownUsbLfpsScdLogicOne.TabStop = false;
            this.numericUpDownUsbLfpsScdLogicOne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsScdLogicZero
            // 
            this.numericUpDownUsbLfpsScdLogicZero.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsScdLogicZero.Location = new System.Drawing.Point(152, 156);
            this.numericUpDownUsbLfpsScdLogicZero.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsScdLogicZero.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsScdLogicZero.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsScdLogicZero.Name = "numericUpDownUsbLfpsScdLogicZero";
            this.numericUpDownUsbLfpsScdLogicZero.Size = new System.Drawing.Size(71, 22);
            this.numericUpDownUsbLfpsScdLogicZero.TabIndex = 466;
            this.numericUpDownUsbLfpsScdLogicZero.TabStop = false;
            this.numericUpDownUsbLfpsScdLogicZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsOnePeriod
            // 
            this.numericUpDownUsbLfpsOnePeriod.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsOnePeriod.Location = new System.Drawing.Point(153, 28);
            this.numericUpDownUsbLfpsOnePeriod.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsOnePeriod.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsOnePeriod.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsOnePeriod.Name = "numericUpDownUsbLfpsOnePeriod";
            this.numericUpDownUsbLfpsOnePeriod.Size = new System.Drawing.Size(69, 22);
            this.numericUpDownUsbLfpsOnePeriod.TabIndex = 459;
            this.numericUpDownUsbLfpsOnePeriod.TabStop = false;
            this.numericUpDownUsbLfpsOnePeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsZeroPeriod
            // 
            this.numericUpDownUsbLfpsZeroPeriod.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsZeroPeriod.Location = new System.Drawing.Point(153, 53);
            this.numericUpDownUsbLfpsZeroPeriod.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsZeroPeriod.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsZeroPeriod.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsZeroPeriod.Name = "numericUpDownUsbLfpsZeroPeriod";
            this.numericUpDownUsbLfpsZeroPeriod.Size = new System.Drawing.Size(69, 22);
            this.numericUpDownUsbLfpsZeroPeriod.TabIndex = 460;
            this.numericUpDownUsbLfpsZeroPeriod.TabStop = false;
            this.numericUpDownUsbLfpsZeroPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(81, 249);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(66, 19);
            this.label30.TabIndex = 471;
            this.label30.Text = "tPeriod x";
            // 
            // numericUpDownUsbLfpsLbpsZeroBurst
            // 
            this.numericUpDownUsbLfpsLbpsZeroBurst.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLbpsZeroBurst.Location = new System.Drawing.Point(153, 262);
            this.numericUpDownUsbLfpsLbpsZeroBurst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLbpsZeroBurst.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLbpsZeroBurst.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLbpsZeroBurst.Name = "numericUpDownUsbLfpsLbpsZeroBurst";
            this.numericUpDownUsbLfpsLbpsZeroBurst.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLbpsZeroBurst.TabIndex = 470;
            this.numericUpDownUsbLfpsLbpsZeroBurst.TabStop = false;
            this.numericUpDownUsbLfpsLbpsZeroBurst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsLbpm
            // 
            this.numericUpDownUsbLfpsLbpm.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLbpm.Location = new System.Drawing.Point(153, 331);
            this.numericUpDownUsbLfpsLbpm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLbpm.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLbpm.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLbpm.Name = "numericUpDownUsbLfpsLbpm";
            this.numericUpDownUsbLfpsLbpm.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLbpm.TabIndex = 467;
            this.numericUpDownUsbLfpsLbpm.TabStop = false;
            this.numericUpDownUsbLfpsLbpm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(13, 335);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(102, 19);
            this.label16.TabIndex = 456;
            this.label16.Text = "LBPM(bit7 - 4)";
            // 
            // numericUpDownUsbLfpsLbpsOneBurst
            // 
            this.numericUpDownUsbLfpsLbpsOneBurst.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLbpsOneBurst.Location = new System.Drawing.Point(153, 239);
            this.numericUpDownUsbLfpsLbpsOneBurst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLbpsOneBurst.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLbpsOneBurst.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLbpsOneBurst.Name = "numericUpDownUsbLfpsLbpsOneBurst";
            this.numericUpDownUsbLfpsLbpsOneBurst.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLbpsOneBurst.TabIndex = 469;
            this.numericUpDownUsbLfpsLbpsOneBurst.TabStop = false;
            this.numericUpDownUsbLfpsLbpsOneBurst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsPwm
            // 
            this.numericUpDownUsbLfpsPwm.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPwm.Location = new System.Drawing.Point(153, 285);
            this.numericUpDownUsbLfpsPwm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPwm.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPwm.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPwm.Name = "numericUpDownUsbLfpsPwm";
            this.numericUpDownUsbLfpsPwm.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPwm.TabIndex = 468;
            this.numericUpDownUsbLfpsPwm.TabStop = false;
            this.numericUpDownUsbLfpsPwm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsPingBurst
            // 
            this.numericUpDownUsbLfpsPingBurst.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPingBurst.Location = new System.Drawing.Point(153, 385);
            this.numericUpDownUsbLfpsPingBurst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPingBurst.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPingBurst.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPingBurst.Name = "numericUpDownUsbLfpsPingBurst";
            this.numericUpDownUsbLfpsPingBurst.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPingBurst.TabIndex = 462;
            this.numericUpDownUsbLfpsPingBurst.TabStop = false;
            this.numericUpDownUsbLfpsPingBurst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBoxPingLFPS
            // 
            this.groupBoxPingLFPS.Controls.Add(this.label31);
            this.groupBoxPingLFPS.Controls.Add(this.numericUpDownUsbLfpsLoopbackExitBurst_us);
            this.groupBoxPingLFPS.Location = new System.Drawing.Point(400, 654);
            this.groupBoxPingLFPS.Name = "groupBoxPingLFPS";
            this.groupBoxPingLFPS.Size = new System.Drawing.Size(220, 115);
            this.groupBoxPingLFPS.TabIndex = 477;
            this.groupBoxPingLFPS.TabStop = false;
            this.groupBoxPingLFPS.Text = "Loopback Exit";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(15, 32);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(48, 19);
            this.label31.TabIndex = 482;
            this.label31.Text = "tBurst";
            // 
            // numericUpDownUsbLfpsLoopbackExitBurst_us
            // 
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Location = new System.Drawing.Point(70, 32);
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Name = "numericUpDownUsbLfpsLoopbackExitBurst_us";
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.TabIndex = 475;
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.TabStop = false;
            this.numericUpDownUsbLfpsLoopbackExitBurst_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(81, 388);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(66, 19);
            this.label38.TabIndex = 479;
            this.label38.Text = "tPeriod x";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(10, 389);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(48, 19);
            this.label42.TabIndex = 467;
            this.label42.Text = "tBurst";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 19);
            this.label3.TabIndex = 482;
            this.label3.Text = "tPeriod Logic1";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 19);
            this.label10.TabIndex = 483;
            this.label10.Text = "tPeriod Logic0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 180);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 19);
            this.label8.TabIndex = 488;
            this.label8.Text = "End of SCD";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 310);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 19);
            this.label9.TabIndex = 490;
            this.label9.Text = "End of LBPM";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.SystemColors.Control;
            this.label22.Location = new System.Drawing.Point(10, 290);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(49, 19);
            this.label22.TabIndex = 461;
            this.label22.Text = "tPWM";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label49);
            this.groupBox9.Controls.Add(this.label41);
            this.groupBox9.Controls.Add(this.label36);
            this.groupBox9.Controls.Add(this.label16);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsLbpm);
            this.groupBox9.Controls.Add(this.label38);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.label9);
            this.groupBox9.Controls.Add(this.label33);
            this.groupBox9.Controls.Add(this.label42);
            this.groupBox9.Controls.Add(this.label32);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsPingBurst);
            this.groupBox9.Controls.Add(this.label29);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsPwm);
            this.groupBox9.Controls.Add(this.label28);
            this.groupBox9.Controls.Add(this.label23);
            this.groupBox9.Controls.Add(this.label18);
            this.groupBox9.Controls.Add(this.label8);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.label30);
            this.groupBox9.Controls.Add(this.label17);
            this.groupBox9.Controls.Add(this.label3);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsLbpsOneBurst);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsLbpsZeroBurst);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsPollingRepeat);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsPollingBurst);
            this.groupBox9.Controls.Add(this.label7);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsZeroPeriod);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsScdLogicZero);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsOnePeriod);
            this.groupBox9.Controls.Add(this.numericUpDownUsbLfpsScdLogicOne);
            this.groupBox9.Location = new System.Drawing.Point(20, 522);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(336, 424);
            this.groupBox9.TabIndex = 485;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "groupBox9";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(149, 180);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(95, 19);
            this.label49.TabIndex = 502;
            this.label49.Text = "tBurst + 28us";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(149, 310);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(53, 19);
            this.label41.TabIndex = 501;
            this.label41.Text = ">tPwm";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(5, 371);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(70, 19);
            this.label36.TabIndex = 495;
            this.label36.Text = "Ping LFPS";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(87, 102);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(59, 19);
            this.label33.TabIndex = 494;
            this.label33.Text = "tBurst x";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(85, 80);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(66, 19);
            this.label32.TabIndex = 493;
            this.label32.Text = "tPeriod x";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.BackColor = System.Drawing.SystemColors.Control;
            this.label29.Location = new System.Drawing.Point(10, 265);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(54, 19);
            this.label29.TabIndex = 492;
            this.label29.Text = "tLfps-0";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.BackColor = System.Drawing.SystemColors.Control;
            this.label28.Location = new System.Drawing.Point(10, 242);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(54, 19);
            this.label28.TabIndex = 491;
            this.label28.Text = "tLfps-1";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(11, 102);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(60, 19);
            this.label23.TabIndex = 490;
            this.label23.Text = "tRepeat";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(11, 75);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 19);
            this.label18.TabIndex = 489;
            this.label18.Text = "tBurst";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.SystemColors.Control;
            this.label17.Location = new System.Drawing.Point(5, 131);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(81, 19);
            this.label17.TabIndex = 468;
            this.label17.Text = "SCD Logic1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Location = new System.Drawing.Point(5, 156);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 19);
            this.label7.TabIndex = 467;
            this.label7.Text = "SCD Logic0";
            // 
            // numericUpDownUsbLfpsPingBurst_us
            // 
            this.numericUpDownUsbLfpsPingBurst_us.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPingBurst_us.Location = new System.Drawing.Point(143, 25);
            this.numericUpDownUsbLfpsPingBurst_us.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPingBurst_us.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPingBurst_us.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPingBurst_us.Name = "numericUpDownUsbLfpsPingBurst_us";
            this.numericUpDownUsbLfpsPingBurst_us.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPingBurst_us.TabIndex = 480;
            this.numericUpDownUsbLfpsPingBurst_us.TabStop = false;
            this.numericUpDownUsbLfpsPingBurst_us.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numericUpDownUsbLfpsPingRepeat_ms
            // 
            this.numericUpDownUsbLfpsPingRepeat_ms.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownUsbLfpsPingRepeat_ms.Location = new System.Drawing.Point(143, 57);
            this.numericUpDownUsbLfpsPingRepeat_ms.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.numericUpDownUsbLfpsPingRepeat_ms.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownUsbLfpsPingRepeat_ms.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownUsbLfpsPingRepeat_ms.Name = "numericUpDownUsbLfpsPingRepeat_ms";
            this.numericUpDownUsbLfpsPingRepeat_ms.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownUsbLfpsPingRepeat_ms.TabIndex = 481;
            this.numericUpDownUsbLfpsPingRepeat_ms.TabStop = false;
            this.numericUpDownUsbLfpsPingRepeat_ms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label14);
            this.groupBox10.Controls.Add(this.label37);
            this.groupBox10.Controls.Add(this.numericUpDownUsbLfpsPingRepeat_ms);
            this.groupBox10.Controls.Add(this.numericUpDownUsbLfpsPingBurst_us);
            this.groupBox10.Location = new System.Drawing.Point(400, 530);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(220, 115);
            this.groupBox10.TabIndex = 477;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "CP4";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 57);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(121, 19);
            this.label14.TabIndex = 485;
            this.label14.Text = "tRepeat(≤128ms)";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(15, 23);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(48, 19);
            this.label37.TabIndex = 484;
            this.label37.Text = "tBurst";
            // 
            // pictureBoxScd
            // 
            this.pictureBoxScd.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxScd.BackgroundImage = global::SeqUSB.Properties.Resources.Signal_Scd;
            this.pictureBoxScd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxScd.Location = new System.Drawing.Point(803, 255);
            this.pictureBoxScd.Name = "pictureBoxScd";
            this.pictureBoxScd.Size = new System.Drawing.Size(449, 137);
            this.pictureBoxScd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxScd.TabIndex = 476;
            this.pictureBoxScd.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label60);
            this.panel1.Location = new System.Drawing.Point(527, 832);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(137, 35);
            this.panel1.TabIndex = 487;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(7, 5);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(122, 19);
            this.label60.TabIndex = 486;
            this.label60.Text = "tBurst ≒ tRepeat";
            // 
            // SeqUSB_Option
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1239, 742);
            this.Controls.Add(this.panelScd);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBoxScd);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.comboBoxUsbLoopbackRepeater);
            this.Controls.Add(this.pictureBoxMain);
            this.Controls.Add(this.groupBoxPingLFPS);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SeqUSB_Option";
            this.Text = "TS Option";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxSkp128b132b.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSkpIntervalG2)).EndInit();
            this.groupBoxSkp8b10b.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSkpIntervalG1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLfps)).EndInit();
            this.groupBoxCommon.ResumeLayout(false);
            this.groupBoxCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsDuty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPeriod)).EndInit();
            this.groupBoxLbpm.ResumeLayout(false);
            this.groupBoxLbpm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPwm_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsOneBurst_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsZeroBurst_us)).EndInit();
            this.groupBoxLfps.ResumeLayout(false);
            this.groupBoxLfps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScd2Repeat_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScd1Repeat_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingRepeat_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingBurst_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicOne_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicZero_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLbpm)).EndInit();
            this.groupBoxWarmReset.ResumeLayout(false);
            this.groupBoxWarmReset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsWarmResetBurst_ms)).EndInit();
            this.panelScd.ResumeLayout(false);
            this.panelScd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingBurst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPollingRepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsScdLogicZero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsOnePeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsZeroPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsZeroBurst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLbpsOneBurst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPwm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingBurst)).EndInit();
            this.groupBoxPingLFPS.ResumeLayout(false);
            this.groupBoxPingLFPS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsLoopbackExitBurst_us)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingBurst_us)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbLfpsPingRepeat_ms)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScd)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.GroupBox groupBoxSkp128b132b;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSkpIntervalG2;
        public System.Windows.Forms.ComboBox comboBoxUsbSkpLengthG2;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.GroupBox groupBoxSkp8b10b;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSkpIntervalG1;
        public System.Windows.Forms.ComboBox comboBoxUsbSkpLengthG1;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox comboBoxUsbSkpInsert;
        public System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBoxUsbLoopbackRepeater;
        public System.Windows.Forms.ComboBox comboBoxUsbLoopbackThrough;
        public System.Windows.Forms.GroupBox groupBox5;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLbpsZeroBurst;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLbpsOneBurst;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPwm;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLbpm;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScdLogicZero;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScdLogicOne;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsWarmResetBurst_ms;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPingBurst;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsZeroPeriod;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsOnePeriod;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPollingBurst;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPollingRepeat;
        private System.Windows.Forms.Label label30;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsDuty;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPeriod;
        public System.Windows.Forms.GroupBox groupBoxPingLFPS;
        private System.Windows.Forms.Label label42;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLoopbackExitBurst_us;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPollingRepeat_us;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPollingBurst_us;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScdLogicZero_us;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScdLogicOne_us;
        private System.Windows.Forms.Label label38;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLbpsOneBurst_us;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsLbpsZeroBurst_us;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        public System.Windows.Forms.PictureBox pictureBoxMain;
        public System.Windows.Forms.PictureBox pictureBoxLfps;
        public System.Windows.Forms.PictureBox pictureBoxLbpm;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPwm_us;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label31;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPingRepeat_ms;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsPingBurst_us;
        private System.Windows.Forms.Label label36;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScd1Repeat_us;
        public System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label37;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbLfpsScd2Repeat_us;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        public System.Windows.Forms.PictureBox pictureBoxScd;
        public System.Windows.Forms.GroupBox groupBoxLbpm;
        public System.Windows.Forms.GroupBox groupBoxWarmReset;
        public System.Windows.Forms.GroupBox groupBoxLfps;
        public System.Windows.Forms.GroupBox groupBoxCommon;
        public System.Windows.Forms.Label labelScd1;
        public System.Windows.Forms.Label labelScd2;
        public System.Windows.Forms.Panel panelScd;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label35;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label60;
        public System.Windows.Forms.CheckBox checkBoxUsbDisableScrambling;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Label labelLBPM;
        public System.Windows.Forms.Label labelLFPS;
    }
}
