namespace SeqUSB.View
{
    partial class UserControlSeqUSB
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
            this.groupBoxOperation = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxUsbOperationBitrate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxUsbTestDut = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxUsbLoopbackTestPtn = new System.Windows.Forms.ComboBox();
            this.comboBoxUsbCompliancePtnSel8b10b = new System.Windows.Forms.ComboBox();
            this.comboBoxUsbCompliancePtnSel128b132b = new System.Windows.Forms.ComboBox();
            this.buttonOption = new System.Windows.Forms.Button();
            this.checkBoxUSBWaitLFPS = new System.Windows.Forms.CheckBox();
            this.groupBoxSequence = new System.Windows.Forms.GroupBox();
            this.buttonSeqStart = new System.Windows.Forms.Button();
            this.radioButtonTransmitTestPattern = new System.Windows.Forms.CheckBox();
            this.buttonErrorAddition = new System.Windows.Forms.Button();
            this.groupBoxLtssm = new System.Windows.Forms.GroupBox();
            this.pictureBoxeSSInactive = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBoxRxDetect = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBoxPolling = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBoxLoopback = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panelSequenceEdit = new System.Windows.Forms.Panel();
            this.buttonSummary = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.panelGen1Inactive = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1RxDetectActive = new System.Windows.Forms.NumericUpDown();
            this.panelGen1Polling = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PLfps = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PRxeq = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PActive = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PConfiguration = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PIdle = new System.Windows.Forms.NumericUpDown();
            this.panelGen1Summary = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1RxDetectActiveMrr = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PLfpsMrr = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PRxeqMrr = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PActiveMrr = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PConfigurationMrr = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG1PIdleMrr = new System.Windows.Forms.NumericUpDown();
            this.panelGen2Inactive = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2RxDetectActive = new System.Windows.Forms.NumericUpDown();
            this.panelGen2Polling = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PScd1 = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PLfpsPlus = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PPortMatch = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PPortConfig = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PRxeq = new System.Windows.Forms.NumericUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PActive = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PConfiguration = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PIdle = new System.Windows.Forms.NumericUpDown();
            this.panelGen2Summary = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2RxDetectActiveMrr = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PScd1Mrr = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PLfpsPlusMrr = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PPortMatchMrr = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PPortConfigMrr = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PRxeqMrr = new System.Windows.Forms.NumericUpDown();
            this.label35 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PActiveMrr = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PConfigurationMrr = new System.Windows.Forms.NumericUpDown();
            this.label37 = new System.Windows.Forms.Label();
            this.numericUpDownUsbSeqG2PIdleMrr = new System.Windows.Forms.NumericUpDown();
            this.groupBoxBerMeasurement = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.numericUpDownUSBBerMeasTimeGen1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUSBBerMeasTimeGen2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownErrorCountThreshold = new System.Windows.Forms.NumericUpDown();
            this.label40 = new System.Windows.Forms.Label();
            this.numericUpDownIPAddress1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIPAddress2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIPAddress3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIPAddress4 = new System.Windows.Forms.NumericUpDown();
            this.comboBoxMeasurementCycle = new System.Windows.Forms.ComboBox();
            this.checkBoxBerMonitor = new System.Windows.Forms.CheckBox();
            this.buttonBerMeasStart = new System.Windows.Forms.Button();
            this.panelBerMeasurement = new System.Windows.Forms.Panel();
            this.labelRevision = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.textBoxBerMeasurementJudge = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.textBoxBerMeasurementBer = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.textBoxBerMeasurementEc = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.textBoxBerMeasurementBits = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.textBoxCurrentBER = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.pictureBoxSyncChecker = new System.Windows.Forms.PictureBox();
            this.checkBoxBERMonitorMode = new System.Windows.Forms.CheckBox();
            this.ProgressBerMeasurement = new System.Windows.Forms.ProgressBar();
            this.groupBoxOperation.SuspendLayout();
            this.groupBoxSequence.SuspendLayout();
            this.groupBoxLtssm.SuspendLayout();
            this.panelSequenceEdit.SuspendLayout();
            this.panelGen1Inactive.SuspendLayout();
            this.panelGen1Polling.SuspendLayout();
            this.panelGen1Summary.SuspendLayout();
            this.panelGen2Inactive.SuspendLayout();
            this.panelGen2Polling.SuspendLayout();
            this.panelGen2Summary.SuspendLayout();
            this.groupBoxBerMeasurement.SuspendLayout();
            this.panelBerMeasurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxeSSInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRxDetect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPolling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoopback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1RxDetectActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PLfps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PRxeq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PIdle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1RxDetectActiveMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PLfpsMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PRxeqMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PActiveMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PConfigurationMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PIdleMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2RxDetectActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PScd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PLfpsPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortMatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PRxeq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PIdle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2RxDetectActiveMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PScd1Mrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PLfpsPlusMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortMatchMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortConfigMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PRxeqMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PActiveMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PConfigurationMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PIdleMrr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUSBBerMeasTimeGen1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUSBBerMeasTimeGen2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownErrorCountThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSyncChecker)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxOperation
            // 
            this.groupBoxOperation.Controls.Add(this.label1);
            this.groupBoxOperation.Controls.Add(this.comboBoxUsbOperationBitrate);
            this.groupBoxOperation.Controls.Add(this.label2);
            this.groupBoxOperation.Controls.Add(this.comboBoxUsbTestDut);
            this.groupBoxOperation.Controls.Add(this.label3);
            this.groupBoxOperation.Controls.Add(this.comboBoxUsbLoopbackTestPtn);
            this.groupBoxOperation.Controls.Add(this.comboBoxUsbCompliancePtnSel8b10b);
            this.groupBoxOperation.Controls.Add(this.comboBoxUsbCompliancePtnSel128b132b);
            this.groupBoxOperation.Controls.Add(this.buttonOption);
            this.groupBoxOperation.Controls.Add(this.checkBoxUSBWaitLFPS);
            this.groupBoxOperation.Location = new System.Drawing.Point(8, 8);
            this.groupBoxOperation.Name = "groupBoxOperation";
            this.groupBoxOperation.Size = new System.Drawing.Size(430, 104);
            this.groupBoxOperation.TabIndex = 0;
            this.groupBoxOperation.Text = "Operation";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "Rate";
            // 
            // comboBoxUsbOperationBitrate
            // 
            this.comboBoxUsbOperationBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbOperationBitrate.Location = new System.Drawing.Point(110, 20);
            this.comboBoxUsbOperationBitrate.Name = "comboBoxUsbOperationBitrate";
            this.comboBoxUsbOperationBitrate.Size = new System.Drawing.Size(150, 23);
            this.comboBoxUsbOperationBitrate.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 52);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Test DUT";
            // 
            // comboBoxUsbTestDut
            // 
            this.comboBoxUsbTestDut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbTestDut.Location = new System.Drawing.Point(110, 48);
            this.comboBoxUsbTestDut.Name = "comboBoxUsbTestDut";
            this.comboBoxUsbTestDut.Size = new System.Drawing.Size(150, 23);
            this.comboBoxUsbTestDut.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "Test pattern";
            // 
            // comboBoxUsbLoopbackTestPtn
            // 
            this.comboBoxUsbLoopbackTestPtn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbLoopbackTestPtn.Location = new System.Drawing.Point(110, 76);
            this.comboBoxUsbLoopbackTestPtn.Name = "comboBoxUsbLoopbackTestPtn";
            this.comboBoxUsbLoopbackTestPtn.Size = new System.Drawing.Size(110, 23);
            this.comboBoxUsbLoopbackTestPtn.TabIndex = 6;
            // 
            // comboBoxUsbCompliancePtnSel8b10b
            // 
            this.comboBoxUsbCompliancePtnSel8b10b.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbCompliancePtnSel8b10b.Location = new System.Drawing.Point(226, 76);
            this.comboBoxUsbCompliancePtnSel8b10b.Name = "comboBoxUsbCompliancePtnSel8b10b";
            this.comboBoxUsbCompliancePtnSel8b10b.Size = new System.Drawing.Size(110, 23);
            this.comboBoxUsbCompliancePtnSel8b10b.TabIndex = 7;
            // 
            // comboBoxUsbCompliancePtnSel128b132b
            // 
            this.comboBoxUsbCompliancePtnSel128b132b.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsbCompliancePtnSel128b132b.Location = new System.Drawing.Point(226, 76);
            this.comboBoxUsbCompliancePtnSel128b132b.Name = "comboBoxUsbCompliancePtnSel128b132b";
            this.comboBoxUsbCompliancePtnSel128b132b.Size = new System.Drawing.Size(110, 23);
            this.comboBoxUsbCompliancePtnSel128b132b.TabIndex = 8;
            // 
            // buttonOption
            // 
            this.buttonOption.Location = new System.Drawing.Point(346, 20);
            this.buttonOption.Name = "buttonOption";
            this.buttonOption.Size = new System.Drawing.Size(76, 26);
            this.buttonOption.TabIndex = 9;
            this.buttonOption.Text = "Option";
            // 
            // checkBoxUSBWaitLFPS
            // 
            this.checkBoxUSBWaitLFPS.AutoSize = true;
            this.checkBoxUSBWaitLFPS.Location = new System.Drawing.Point(270, 50);
            this.checkBoxUSBWaitLFPS.Name = "checkBoxUSBWaitLFPS";
            this.checkBoxUSBWaitLFPS.TabIndex = 10;
            this.checkBoxUSBWaitLFPS.Text = "Not wait LFPS";
            // 
            // groupBoxSequence
            // 
            this.groupBoxSequence.Controls.Add(this.buttonSeqStart);
            this.groupBoxSequence.Controls.Add(this.radioButtonTransmitTestPattern);
            this.groupBoxSequence.Controls.Add(this.buttonErrorAddition);
            this.groupBoxSequence.Location = new System.Drawing.Point(446, 8);
            this.groupBoxSequence.Name = "groupBoxSequence";
            this.groupBoxSequence.Size = new System.Drawing.Size(202, 104);
            this.groupBoxSequence.TabIndex = 11;
            this.groupBoxSequence.Text = "Link Sequence";
            // 
            // buttonSeqStart
            // 
            this.buttonSeqStart.Location = new System.Drawing.Point(8, 18);
            this.buttonSeqStart.Name = "buttonSeqStart";
            this.buttonSeqStart.Size = new System.Drawing.Size(186, 26);
            this.buttonSeqStart.TabIndex = 12;
            this.buttonSeqStart.Text = "Sequence Start";
            // 
            // radioButtonTransmitTestPattern
            // 
            this.radioButtonTransmitTestPattern.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonTransmitTestPattern.AutoCheck = false;
            this.radioButtonTransmitTestPattern.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonTransmitTestPattern.Location = new System.Drawing.Point(8, 46);
            this.radioButtonTransmitTestPattern.Name = "radioButtonTransmitTestPattern";
            this.radioButtonTransmitTestPattern.Size = new System.Drawing.Size(186, 26);
            this.radioButtonTransmitTestPattern.TabIndex = 13;
            this.radioButtonTransmitTestPattern.Text = "Transmit";
            // 
            // buttonErrorAddition
            // 
            this.buttonErrorAddition.Location = new System.Drawing.Point(8, 74);
            this.buttonErrorAddition.Name = "buttonErrorAddition";
            this.buttonErrorAddition.Size = new System.Drawing.Size(186, 26);
            this.buttonErrorAddition.TabIndex = 14;
            this.buttonErrorAddition.Text = "Error Addition";
            // 
            // groupBoxLtssm
            // 
            this.groupBoxLtssm.Controls.Add(this.pictureBoxeSSInactive);
            this.groupBoxLtssm.Controls.Add(this.label4);
            this.groupBoxLtssm.Controls.Add(this.pictureBoxRxDetect);
            this.groupBoxLtssm.Controls.Add(this.label5);
            this.groupBoxLtssm.Controls.Add(this.pictureBoxPolling);
            this.groupBoxLtssm.Controls.Add(this.label6);
            this.groupBoxLtssm.Controls.Add(this.pictureBoxLoopback);
            this.groupBoxLtssm.Controls.Add(this.label7);
            this.groupBoxLtssm.Location = new System.Drawing.Point(656, 8);
            this.groupBoxLtssm.Name = "groupBoxLtssm";
            this.groupBoxLtssm.Size = new System.Drawing.Size(328, 104);
            this.groupBoxLtssm.TabIndex = 15;
            this.groupBoxLtssm.Text = "LTSSM";
            // 
            // pictureBoxeSSInactive
            // 
            this.pictureBoxeSSInactive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxeSSInactive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxeSSInactive.Image = global::SeqUSB.Properties.Resources.ButtoneSS_Inactive;
            this.pictureBoxeSSInactive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxeSSInactive.TabStop = false;
            this.pictureBoxeSSInactive.Location = new System.Drawing.Point(8, 20);
            this.pictureBoxeSSInactive.Name = "pictureBoxeSSInactive";
            this.pictureBoxeSSInactive.Size = new System.Drawing.Size(72, 40);
            this.pictureBoxeSSInactive.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 64);
            this.label4.Name = "label4";
            this.label4.TabIndex = 17;
            this.label4.Text = "eSS.Inactive";
            // 
            // pictureBoxRxDetect
            // 
            this.pictureBoxRxDetect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxRxDetect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxRxDetect.Image = global::SeqUSB.Properties.Resources.ButtonRxDetect;
            this.pictureBoxRxDetect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxRxDetect.TabStop = false;
            this.pictureBoxRxDetect.Location = new System.Drawing.Point(88, 20);
            this.pictureBoxRxDetect.Name = "pictureBoxRxDetect";
            this.pictureBoxRxDetect.Size = new System.Drawing.Size(72, 40);
            this.pictureBoxRxDetect.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(88, 64);
            this.label5.Name = "label5";
            this.label5.TabIndex = 19;
            this.label5.Text = "Rx.Detect";
            // 
            // pictureBoxPolling
            // 
            this.pictureBoxPolling.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPolling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxPolling.Image = global::SeqUSB.Properties.Resources.ButtonPolling;
            this.pictureBoxPolling.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPolling.TabStop = false;
            this.pictureBoxPolling.Location = new System.Drawing.Point(168, 20);
            this.pictureBoxPolling.Name = "pictureBoxPolling";
            this.pictureBoxPolling.Size = new System.Drawing.Size(72, 40);
            this.pictureBoxPolling.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(168, 64);
            this.label6.Name = "label6";
            this.label6.TabIndex = 21;
            this.label6.Text = "Polling";
            // 
            // pictureBoxLoopback
            // 
            this.pictureBoxLoopback.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLoopback.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxLoopback.Image = global::SeqUSB.Properties.Resources.ButtonLoopback;
            this.pictureBoxLoopback.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLoopback.TabStop = false;
            this.pictureBoxLoopback.Location = new System.Drawing.Point(248, 20);
            this.pictureBoxLoopback.Name = "pictureBoxLoopback";
            this.pictureBoxLoopback.Size = new System.Drawing.Size(72, 40);
            this.pictureBoxLoopback.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(248, 64);
            this.label7.Name = "label7";
            this.label7.TabIndex = 23;
            this.label7.Text = "Loopback";
            // 
            // panelSequenceEdit
            // 
            this.panelSequenceEdit.Controls.Add(this.buttonSummary);
            this.panelSequenceEdit.Controls.Add(this.buttonReset);
            this.panelSequenceEdit.Controls.Add(this.panelGen1Inactive);
            this.panelSequenceEdit.Controls.Add(this.panelGen1Polling);
            this.panelSequenceEdit.Controls.Add(this.panelGen1Summary);
            this.panelSequenceEdit.Controls.Add(this.panelGen2Inactive);
            this.panelSequenceEdit.Controls.Add(this.panelGen2Polling);
            this.panelSequenceEdit.Controls.Add(this.panelGen2Summary);
            this.panelSequenceEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSequenceEdit.Location = new System.Drawing.Point(8, 118);
            this.panelSequenceEdit.Name = "panelSequenceEdit";
            this.panelSequenceEdit.Size = new System.Drawing.Size(640, 250);
            this.panelSequenceEdit.TabIndex = 24;
            // 
            // buttonSummary
            // 
            this.buttonSummary.Location = new System.Drawing.Point(445, 8);
            this.buttonSummary.Name = "buttonSummary";
            this.buttonSummary.Size = new System.Drawing.Size(80, 26);
            this.buttonSummary.TabIndex = 25;
            this.buttonSummary.Text = "Summary";
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(532, 8);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(80, 26);
            this.buttonReset.TabIndex = 26;
            this.buttonReset.Text = "Reset";
            // 
            // panelGen1Inactive
            // 
            this.panelGen1Inactive.Controls.Add(this.label8);
            this.panelGen1Inactive.Controls.Add(this.numericUpDownUsbSeqG1RxDetectActive);
            this.panelGen1Inactive.Location = new System.Drawing.Point(0, 0);
            this.panelGen1Inactive.Name = "panelGen1Inactive";
            this.panelGen1Inactive.Size = new System.Drawing.Size(436, 246);
            this.panelGen1Inactive.TabIndex = 27;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 12);
            this.label8.Name = "label8";
            this.label8.TabIndex = 28;
            this.label8.Text = "Rx.Detect.Active";
            // 
            // numericUpDownUsbSeqG1RxDetectActive
            // 
            this.numericUpDownUsbSeqG1RxDetectActive.Location = new System.Drawing.Point(308, 8);
            this.numericUpDownUsbSeqG1RxDetectActive.Name = "numericUpDownUsbSeqG1RxDetectActive";
            this.numericUpDownUsbSeqG1RxDetectActive.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1RxDetectActive.TabIndex = 29;
            // 
            // panelGen1Polling
            // 
            this.panelGen1Polling.Controls.Add(this.label9);
            this.panelGen1Polling.Controls.Add(this.numericUpDownUsbSeqG1PLfps);
            this.panelGen1Polling.Controls.Add(this.label10);
            this.panelGen1Polling.Controls.Add(this.numericUpDownUsbSeqG1PRxeq);
            this.panelGen1Polling.Controls.Add(this.label11);
            this.panelGen1Polling.Controls.Add(this.numericUpDownUsbSeqG1PActive);
            this.panelGen1Polling.Controls.Add(this.label12);
            this.panelGen1Polling.Controls.Add(this.numericUpDownUsbSeqG1PConfiguration);
            this.panelGen1Polling.Controls.Add(this.label13);
            this.panelGen1Polling.Controls.Add(this.numericUpDownUsbSeqG1PIdle);
            this.panelGen1Polling.Location = new System.Drawing.Point(207, 0);
            this.panelGen1Polling.Name = "panelGen1Polling";
            this.panelGen1Polling.Size = new System.Drawing.Size(236, 246);
            this.panelGen1Polling.TabIndex = 30;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 12);
            this.label9.Name = "label9";
            this.label9.TabIndex = 31;
            this.label9.Text = "LFPS";
            // 
            // numericUpDownUsbSeqG1PLfps
            // 
            this.numericUpDownUsbSeqG1PLfps.Location = new System.Drawing.Point(108, 8);
            this.numericUpDownUsbSeqG1PLfps.Name = "numericUpDownUsbSeqG1PLfps";
            this.numericUpDownUsbSeqG1PLfps.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PLfps.TabIndex = 32;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 38);
            this.label10.Name = "label10";
            this.label10.TabIndex = 33;
            this.label10.Text = "RxEQ";
            // 
            // numericUpDownUsbSeqG1PRxeq
            // 
            this.numericUpDownUsbSeqG1PRxeq.Location = new System.Drawing.Point(108, 34);
            this.numericUpDownUsbSeqG1PRxeq.Name = "numericUpDownUsbSeqG1PRxeq";
            this.numericUpDownUsbSeqG1PRxeq.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PRxeq.TabIndex = 34;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 64);
            this.label11.Name = "label11";
            this.label11.TabIndex = 35;
            this.label11.Text = "Active";
            // 
            // numericUpDownUsbSeqG1PActive
            // 
            this.numericUpDownUsbSeqG1PActive.Location = new System.Drawing.Point(108, 60);
            this.numericUpDownUsbSeqG1PActive.Name = "numericUpDownUsbSeqG1PActive";
            this.numericUpDownUsbSeqG1PActive.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PActive.TabIndex = 36;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 90);
            this.label12.Name = "label12";
            this.label12.TabIndex = 37;
            this.label12.Text = "Configuration";
            // 
            // numericUpDownUsbSeqG1PConfiguration
            // 
            this.numericUpDownUsbSeqG1PConfiguration.Location = new System.Drawing.Point(108, 86);
            this.numericUpDownUsbSeqG1PConfiguration.Name = "numericUpDownUsbSeqG1PConfiguration";
            this.numericUpDownUsbSeqG1PConfiguration.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PConfiguration.TabIndex = 38;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 116);
            this.label13.Name = "label13";
            this.label13.TabIndex = 39;
            this.label13.Text = "Idle";
            // 
            // numericUpDownUsbSeqG1PIdle
            // 
            this.numericUpDownUsbSeqG1PIdle.Location = new System.Drawing.Point(108, 112);
            this.numericUpDownUsbSeqG1PIdle.Name = "numericUpDownUsbSeqG1PIdle";
            this.numericUpDownUsbSeqG1PIdle.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PIdle.TabIndex = 40;
            // 
            // panelGen1Summary
            // 
            this.panelGen1Summary.Controls.Add(this.label14);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1RxDetectActiveMrr);
            this.panelGen1Summary.Controls.Add(this.label15);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1PLfpsMrr);
            this.panelGen1Summary.Controls.Add(this.label16);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1PRxeqMrr);
            this.panelGen1Summary.Controls.Add(this.label17);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1PActiveMrr);
            this.panelGen1Summary.Controls.Add(this.label18);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1PConfigurationMrr);
            this.panelGen1Summary.Controls.Add(this.label19);
            this.panelGen1Summary.Controls.Add(this.numericUpDownUsbSeqG1PIdleMrr);
            this.panelGen1Summary.Location = new System.Drawing.Point(0, 0);
            this.panelGen1Summary.Name = "panelGen1Summary";
            this.panelGen1Summary.Size = new System.Drawing.Size(436, 246);
            this.panelGen1Summary.TabIndex = 41;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 12);
            this.label14.Name = "label14";
            this.label14.TabIndex = 42;
            this.label14.Text = "Rx.Detect.Active";
            // 
            // numericUpDownUsbSeqG1RxDetectActiveMrr
            // 
            this.numericUpDownUsbSeqG1RxDetectActiveMrr.Location = new System.Drawing.Point(308, 8);
            this.numericUpDownUsbSeqG1RxDetectActiveMrr.Name = "numericUpDownUsbSeqG1RxDetectActiveMrr";
            this.numericUpDownUsbSeqG1RxDetectActiveMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1RxDetectActiveMrr.TabIndex = 43;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 38);
            this.label15.Name = "label15";
            this.label15.TabIndex = 44;
            this.label15.Text = "Polling.LFPS";
            // 
            // numericUpDownUsbSeqG1PLfpsMrr
            // 
            this.numericUpDownUsbSeqG1PLfpsMrr.Location = new System.Drawing.Point(308, 34);
            this.numericUpDownUsbSeqG1PLfpsMrr.Name = "numericUpDownUsbSeqG1PLfpsMrr";
            this.numericUpDownUsbSeqG1PLfpsMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PLfpsMrr.TabIndex = 45;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 64);
            this.label16.Name = "label16";
            this.label16.TabIndex = 46;
            this.label16.Text = "Polling.RxEQ";
            // 
            // numericUpDownUsbSeqG1PRxeqMrr
            // 
            this.numericUpDownUsbSeqG1PRxeqMrr.Location = new System.Drawing.Point(308, 60);
            this.numericUpDownUsbSeqG1PRxeqMrr.Name = "numericUpDownUsbSeqG1PRxeqMrr";
            this.numericUpDownUsbSeqG1PRxeqMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PRxeqMrr.TabIndex = 47;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 90);
            this.label17.Name = "label17";
            this.label17.TabIndex = 48;
            this.label17.Text = "Polling.Active";
            // 
            // numericUpDownUsbSeqG1PActiveMrr
            // 
            this.numericUpDownUsbSeqG1PActiveMrr.Location = new System.Drawing.Point(308, 86);
            this.numericUpDownUsbSeqG1PActiveMrr.Name = "numericUpDownUsbSeqG1PActiveMrr";
            this.numericUpDownUsbSeqG1PActiveMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PActiveMrr.TabIndex = 49;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 116);
            this.label18.Name = "label18";
            this.label18.TabIndex = 50;
            this.label18.Text = "Polling.Configuration";
            // 
            // numericUpDownUsbSeqG1PConfigurationMrr
            // 
            this.numericUpDownUsbSeqG1PConfigurationMrr.Location = new System.Drawing.Point(308, 112);
            this.numericUpDownUsbSeqG1PConfigurationMrr.Name = "numericUpDownUsbSeqG1PConfigurationMrr";
            this.numericUpDownUsbSeqG1PConfigurationMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PConfigurationMrr.TabIndex = 51;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 142);
            this.label19.Name = "label19";
            this.label19.TabIndex = 52;
            this.label19.Text = "Polling.Idle";
            // 
            // numericUpDownUsbSeqG1PIdleMrr
            // 
            this.numericUpDownUsbSeqG1PIdleMrr.Location = new System.Drawing.Point(308, 138);
            this.numericUpDownUsbSeqG1PIdleMrr.Name = "numericUpDownUsbSeqG1PIdleMrr";
            this.numericUpDownUsbSeqG1PIdleMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG1PIdleMrr.TabIndex = 53;
            // 
            // panelGen2Inactive
            // 
            this.panelGen2Inactive.Controls.Add(this.label20);
            this.panelGen2Inactive.Controls.Add(this.numericUpDownUsbSeqG2RxDetectActive);
            this.panelGen2Inactive.Location = new System.Drawing.Point(0, 0);
            this.panelGen2Inactive.Name = "panelGen2Inactive";
            this.panelGen2Inactive.Size = new System.Drawing.Size(436, 246);
            this.panelGen2Inactive.TabIndex = 54;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 12);
            this.label20.Name = "label20";
            this.label20.TabIndex = 55;
            this.label20.Text = "Rx.Detect.Active";
            // 
            // numericUpDownUsbSeqG2RxDetectActive
            // 
            this.numericUpDownUsbSeqG2RxDetectActive.Location = new System.Drawing.Point(308, 8);
            this.numericUpDownUsbSeqG2RxDetectActive.Name = "numericUpDownUsbSeqG2RxDetectActive";
            this.numericUpDownUsbSeqG2RxDetectActive.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2RxDetectActive.TabIndex = 56;
            // 
            // panelGen2Polling
            // 
            this.panelGen2Polling.Controls.Add(this.label21);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PScd1);
            this.panelGen2Polling.Controls.Add(this.label22);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PLfpsPlus);
            this.panelGen2Polling.Controls.Add(this.label23);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PPortMatch);
            this.panelGen2Polling.Controls.Add(this.label24);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PPortConfig);
            this.panelGen2Polling.Controls.Add(this.label25);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PRxeq);
            this.panelGen2Polling.Controls.Add(this.label26);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PActive);
            this.panelGen2Polling.Controls.Add(this.label27);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PConfiguration);
            this.panelGen2Polling.Controls.Add(this.label28);
            this.panelGen2Polling.Controls.Add(this.numericUpDownUsbSeqG2PIdle);
            this.panelGen2Polling.Location = new System.Drawing.Point(199, 0);
            this.panelGen2Polling.Name = "panelGen2Polling";
            this.panelGen2Polling.Size = new System.Drawing.Size(244, 246);
            this.panelGen2Polling.TabIndex = 57;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 12);
            this.label21.Name = "label21";
            this.label21.TabIndex = 58;
            this.label21.Text = "LFPS SCD1";
            // 
            // numericUpDownUsbSeqG2PScd1
            // 
            this.numericUpDownUsbSeqG2PScd1.Location = new System.Drawing.Point(116, 8);
            this.numericUpDownUsbSeqG2PScd1.Name = "numericUpDownUsbSeqG2PScd1";
            this.numericUpDownUsbSeqG2PScd1.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PScd1.TabIndex = 59;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 38);
            this.label22.Name = "label22";
            this.label22.TabIndex = 60;
            this.label22.Text = "LFPS SCD2";
            // 
            // numericUpDownUsbSeqG2PLfpsPlus
            // 
            this.numericUpDownUsbSeqG2PLfpsPlus.Location = new System.Drawing.Point(116, 34);
            this.numericUpDownUsbSeqG2PLfpsPlus.Name = "numericUpDownUsbSeqG2PLfpsPlus";
            this.numericUpDownUsbSeqG2PLfpsPlus.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PLfpsPlus.TabIndex = 61;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 64);
            this.label23.Name = "label23";
            this.label23.TabIndex = 62;
            this.label23.Text = "PortMatch";
            // 
            // numericUpDownUsbSeqG2PPortMatch
            // 
            this.numericUpDownUsbSeqG2PPortMatch.Location = new System.Drawing.Point(116, 60);
            this.numericUpDownUsbSeqG2PPortMatch.Name = "numericUpDownUsbSeqG2PPortMatch";
            this.numericUpDownUsbSeqG2PPortMatch.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PPortMatch.TabIndex = 63;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 90);
            this.label24.Name = "label24";
            this.label24.TabIndex = 64;
            this.label24.Text = "PortConfig";
            // 
            // numericUpDownUsbSeqG2PPortConfig
            // 
            this.numericUpDownUsbSeqG2PPortConfig.Location = new System.Drawing.Point(116, 86);
            this.numericUpDownUsbSeqG2PPortConfig.Name = "numericUpDownUsbSeqG2PPortConfig";
            this.numericUpDownUsbSeqG2PPortConfig.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PPortConfig.TabIndex = 65;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 116);
            this.label25.Name = "label25";
            this.label25.TabIndex = 66;
            this.label25.Text = "RxEQ";
            // 
            // numericUpDownUsbSeqG2PRxeq
            // 
            this.numericUpDownUsbSeqG2PRxeq.Location = new System.Drawing.Point(116, 112);
            this.numericUpDownUsbSeqG2PRxeq.Name = "numericUpDownUsbSeqG2PRxeq";
            this.numericUpDownUsbSeqG2PRxeq.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PRxeq.TabIndex = 67;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 142);
            this.label26.Name = "label26";
            this.label26.TabIndex = 68;
            this.label26.Text = "Active";
            // 
            // numericUpDownUsbSeqG2PActive
            // 
            this.numericUpDownUsbSeqG2PActive.Location = new System.Drawing.Point(116, 138);
            this.numericUpDownUsbSeqG2PActive.Name = "numericUpDownUsbSeqG2PActive";
            this.numericUpDownUsbSeqG2PActive.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PActive.TabIndex = 69;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 168);
            this.label27.Name = "label27";
            this.label27.TabIndex = 70;
            this.label27.Text = "Configuration";
            // 
            // numericUpDownUsbSeqG2PConfiguration
            // 
            this.numericUpDownUsbSeqG2PConfiguration.Location = new System.Drawing.Point(116, 164);
            this.numericUpDownUsbSeqG2PConfiguration.Name = "numericUpDownUsbSeqG2PConfiguration";
            this.numericUpDownUsbSeqG2PConfiguration.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PConfiguration.TabIndex = 71;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 194);
            this.label28.Name = "label28";
            this.label28.TabIndex = 72;
            this.label28.Text = "Idle";
            // 
            // numericUpDownUsbSeqG2PIdle
            // 
            this.numericUpDownUsbSeqG2PIdle.Location = new System.Drawing.Point(116, 190);
            this.numericUpDownUsbSeqG2PIdle.Name = "numericUpDownUsbSeqG2PIdle";
            this.numericUpDownUsbSeqG2PIdle.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PIdle.TabIndex = 73;
            // 
            // panelGen2Summary
            // 
            this.panelGen2Summary.Controls.Add(this.label29);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2RxDetectActiveMrr);
            this.panelGen2Summary.Controls.Add(this.label30);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PScd1Mrr);
            this.panelGen2Summary.Controls.Add(this.label31);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PLfpsPlusMrr);
            this.panelGen2Summary.Controls.Add(this.label32);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PPortMatchMrr);
            this.panelGen2Summary.Controls.Add(this.label33);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PPortConfigMrr);
            this.panelGen2Summary.Controls.Add(this.label34);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PRxeqMrr);
            this.panelGen2Summary.Controls.Add(this.label35);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PActiveMrr);
            this.panelGen2Summary.Controls.Add(this.label36);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PConfigurationMrr);
            this.panelGen2Summary.Controls.Add(this.label37);
            this.panelGen2Summary.Controls.Add(this.numericUpDownUsbSeqG2PIdleMrr);
            this.panelGen2Summary.Location = new System.Drawing.Point(0, 0);
            this.panelGen2Summary.Name = "panelGen2Summary";
            this.panelGen2Summary.Size = new System.Drawing.Size(436, 246);
            this.panelGen2Summary.TabIndex = 74;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 12);
            this.label29.Name = "label29";
            this.label29.TabIndex = 75;
            this.label29.Text = "Rx.Detect.Active";
            // 
            // numericUpDownUsbSeqG2RxDetectActiveMrr
            // 
            this.numericUpDownUsbSeqG2RxDetectActiveMrr.Location = new System.Drawing.Point(308, 8);
            this.numericUpDownUsbSeqG2RxDetectActiveMrr.Name = "numericUpDownUsbSeqG2RxDetectActiveMrr";
            this.numericUpDownUsbSeqG2RxDetectActiveMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2RxDetectActiveMrr.TabIndex = 76;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 38);
            this.label30.Name = "label30";
            this.label30.TabIndex = 77;
            this.label30.Text = "Polling.LFPS SCD1";
            // 
            // numericUpDownUsbSeqG2PScd1Mrr
            // 
            this.numericUpDownUsbSeqG2PScd1Mrr.Location = new System.Drawing.Point(308, 34);
            this.numericUpDownUsbSeqG2PScd1Mrr.Name = "numericUpDownUsbSeqG2PScd1Mrr";
            this.numericUpDownUsbSeqG2PScd1Mrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PScd1Mrr.TabIndex = 78;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(8, 64);
            this.label31.Name = "label31";
            this.label31.TabIndex = 79;
            this.label31.Text = "Polling.LFPS SCD2";
            // 
            // numericUpDownUsbSeqG2PLfpsPlusMrr
            // 
            this.numericUpDownUsbSeqG2PLfpsPlusMrr.Location = new System.Drawing.Point(308, 60);
            this.numericUpDownUsbSeqG2PLfpsPlusMrr.Name = "numericUpDownUsbSeqG2PLfpsPlusMrr";
            this.numericUpDownUsbSeqG2PLfpsPlusMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PLfpsPlusMrr.TabIndex = 80;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 90);
            this.label32.Name = "label32";
            this.label32.TabIndex = 81;
            this.label32.Text = "Polling.PortMatch";
            // 
            // numericUpDownUsbSeqG2PPortMatchMrr
            // 
            this.numericUpDownUsbSeqG2PPortMatchMrr.Location = new System.Drawing.Point(308, 86);
            this.numericUpDownUsbSeqG2PPortMatchMrr.Name = "numericUpDownUsbSeqG2PPortMatchMrr";
            this.numericUpDownUsbSeqG2PPortMatchMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PPortMatchMrr.TabIndex = 82;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(8, 116);
            this.label33.Name = "label33";
            this.label33.TabIndex = 83;
            this.label33.Text = "Polling.PortConfig";
            // 
            // numericUpDownUsbSeqG2PPortConfigMrr
            // 
            this.numericUpDownUsbSeqG2PPortConfigMrr.Location = new System.Drawing.Point(308, 112);
            this.numericUpDownUsbSeqG2PPortConfigMrr.Name = "numericUpDownUsbSeqG2PPortConfigMrr";
            this.numericUpDownUsbSeqG2PPortConfigMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PPortConfigMrr.TabIndex = 84;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(8, 142);
            this.label34.Name = "label34";
            this.label34.TabIndex = 85;
            this.label34.Text = "Polling.RxEQ";
            // 
            // numericUpDownUsbSeqG2PRxeqMrr
            // 
            this.numericUpDownUsbSeqG2PRxeqMrr.Location = new System.Drawing.Point(308, 138);
            this.numericUpDownUsbSeqG2PRxeqMrr.Name = "numericUpDownUsbSeqG2PRxeqMrr";
            this.numericUpDownUsbSeqG2PRxeqMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PRxeqMrr.TabIndex = 86;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 168);
            this.label35.Name = "label35";
            this.label35.TabIndex = 87;
            this.label35.Text = "Polling.Active";
            // 
            // numericUpDownUsbSeqG2PActiveMrr
            // 
            this.numericUpDownUsbSeqG2PActiveMrr.Location = new System.Drawing.Point(308, 164);
            this.numericUpDownUsbSeqG2PActiveMrr.Name = "numericUpDownUsbSeqG2PActiveMrr";
            this.numericUpDownUsbSeqG2PActiveMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PActiveMrr.TabIndex = 88;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 194);
            this.label36.Name = "label36";
            this.label36.TabIndex = 89;
            this.label36.Text = "Polling.Configuration";
            // 
            // numericUpDownUsbSeqG2PConfigurationMrr
            // 
            this.numericUpDownUsbSeqG2PConfigurationMrr.Location = new System.Drawing.Point(308, 190);
            this.numericUpDownUsbSeqG2PConfigurationMrr.Name = "numericUpDownUsbSeqG2PConfigurationMrr";
            this.numericUpDownUsbSeqG2PConfigurationMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PConfigurationMrr.TabIndex = 90;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 220);
            this.label37.Name = "label37";
            this.label37.TabIndex = 91;
            this.label37.Text = "Polling.Idle";
            // 
            // numericUpDownUsbSeqG2PIdleMrr
            // 
            this.numericUpDownUsbSeqG2PIdleMrr.Location = new System.Drawing.Point(308, 216);
            this.numericUpDownUsbSeqG2PIdleMrr.Name = "numericUpDownUsbSeqG2PIdleMrr";
            this.numericUpDownUsbSeqG2PIdleMrr.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownUsbSeqG2PIdleMrr.TabIndex = 92;
            // 
            // groupBoxBerMeasurement
            // 
            this.groupBoxBerMeasurement.Controls.Add(this.label38);
            this.groupBoxBerMeasurement.Controls.Add(this.label39);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownUSBBerMeasTimeGen1);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownUSBBerMeasTimeGen2);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownErrorCountThreshold);
            this.groupBoxBerMeasurement.Controls.Add(this.label40);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownIPAddress1);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownIPAddress2);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownIPAddress3);
            this.groupBoxBerMeasurement.Controls.Add(this.numericUpDownIPAddress4);
            this.groupBoxBerMeasurement.Controls.Add(this.comboBoxMeasurementCycle);
            this.groupBoxBerMeasurement.Controls.Add(this.checkBoxBerMonitor);
            this.groupBoxBerMeasurement.Controls.Add(this.buttonBerMeasStart);
            this.groupBoxBerMeasurement.Controls.Add(this.panelBerMeasurement);
            this.groupBoxBerMeasurement.Location = new System.Drawing.Point(8, 374);
            this.groupBoxBerMeasurement.Name = "groupBoxBerMeasurement";
            this.groupBoxBerMeasurement.Size = new System.Drawing.Size(976, 162);
            this.groupBoxBerMeasurement.TabIndex = 93;
            this.groupBoxBerMeasurement.Text = "BER Measurement";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(8, 18);
            this.label38.Name = "label38";
            this.label38.TabIndex = 94;
            this.label38.Text = "Meas. time [s]";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(116, 18);
            this.label39.Name = "label39";
            this.label39.TabIndex = 95;
            this.label39.Text = "EC threshold";
            // 
            // numericUpDownUSBBerMeasTimeGen1
            // 
            this.numericUpDownUSBBerMeasTimeGen1.Location = new System.Drawing.Point(8, 34);
            this.numericUpDownUSBBerMeasTimeGen1.Name = "numericUpDownUSBBerMeasTimeGen1";
            this.numericUpDownUSBBerMeasTimeGen1.Size = new System.Drawing.Size(100, 23);
            this.numericUpDownUSBBerMeasTimeGen1.TabIndex = 96;
            // 
            // numericUpDownUSBBerMeasTimeGen2
            // 
            this.numericUpDownUSBBerMeasTimeGen2.Location = new System.Drawing.Point(8, 34);
            this.numericUpDownUSBBerMeasTimeGen2.Name = "numericUpDownUSBBerMeasTimeGen2";
            this.numericUpDownUSBBerMeasTimeGen2.Size = new System.Drawing.Size(100, 23);
            this.numericUpDownUSBBerMeasTimeGen2.TabIndex = 97;
            // 
            // numericUpDownErrorCountThreshold
            // 
            this.numericUpDownErrorCountThreshold.Location = new System.Drawing.Point(116, 34);
            this.numericUpDownErrorCountThreshold.Name = "numericUpDownErrorCountThreshold";
            this.numericUpDownErrorCountThreshold.Size = new System.Drawing.Size(100, 23);
            this.numericUpDownErrorCountThreshold.TabIndex = 98;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(8, 62);
            this.label40.Name = "label40";
            this.label40.TabIndex = 99;
            this.label40.Text = "BER counter IP address";
            // 
            // numericUpDownIPAddress1
            // 
            this.numericUpDownIPAddress1.Location = new System.Drawing.Point(8, 78);
            this.numericUpDownIPAddress1.Name = "numericUpDownIPAddress1";
            this.numericUpDownIPAddress1.Size = new System.Drawing.Size(48, 23);
            this.numericUpDownIPAddress1.TabIndex = 100;
            // 
            // numericUpDownIPAddress2
            // 
            this.numericUpDownIPAddress2.Location = new System.Drawing.Point(60, 78);
            this.numericUpDownIPAddress2.Name = "numericUpDownIPAddress2";
            this.numericUpDownIPAddress2.Size = new System.Drawing.Size(48, 23);
            this.numericUpDownIPAddress2.TabIndex = 101;
            // 
            // numericUpDownIPAddress3
            // 
            this.numericUpDownIPAddress3.Location = new System.Drawing.Point(112, 78);
            this.numericUpDownIPAddress3.Name = "numericUpDownIPAddress3";
            this.numericUpDownIPAddress3.Size = new System.Drawing.Size(48, 23);
            this.numericUpDownIPAddress3.TabIndex = 102;
            // 
            // numericUpDownIPAddress4
            // 
            this.numericUpDownIPAddress4.Location = new System.Drawing.Point(164, 78);
            this.numericUpDownIPAddress4.Name = "numericUpDownIPAddress4";
            this.numericUpDownIPAddress4.Size = new System.Drawing.Size(48, 23);
            this.numericUpDownIPAddress4.TabIndex = 103;
            // 
            // comboBoxMeasurementCycle
            // 
            this.comboBoxMeasurementCycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeasurementCycle.Location = new System.Drawing.Point(8, 106);
            this.comboBoxMeasurementCycle.Name = "comboBoxMeasurementCycle";
            this.comboBoxMeasurementCycle.Size = new System.Drawing.Size(100, 23);
            this.comboBoxMeasurementCycle.TabIndex = 104;
            // 
            // checkBoxBerMonitor
            // 
            this.checkBoxBerMonitor.AutoSize = true;
            this.checkBoxBerMonitor.Location = new System.Drawing.Point(116, 108);
            this.checkBoxBerMonitor.Name = "checkBoxBerMonitor";
            this.checkBoxBerMonitor.TabIndex = 105;
            this.checkBoxBerMonitor.Text = "Result";
            // 
            // buttonBerMeasStart
            // 
            this.buttonBerMeasStart.Location = new System.Drawing.Point(8, 132);
            this.buttonBerMeasStart.Name = "buttonBerMeasStart";
            this.buttonBerMeasStart.Size = new System.Drawing.Size(212, 26);
            this.buttonBerMeasStart.TabIndex = 106;
            this.buttonBerMeasStart.Text = "Start BER Measurement";
            // 
            // panelBerMeasurement
            // 
            this.panelBerMeasurement.Controls.Add(this.labelRevision);
            this.panelBerMeasurement.Controls.Add(this.label41);
            this.panelBerMeasurement.Controls.Add(this.textBoxBerMeasurementJudge);
            this.panelBerMeasurement.Controls.Add(this.label42);
            this.panelBerMeasurement.Controls.Add(this.textBoxBerMeasurementBer);
            this.panelBerMeasurement.Controls.Add(this.label43);
            this.panelBerMeasurement.Controls.Add(this.textBoxBerMeasurementEc);
            this.panelBerMeasurement.Controls.Add(this.label44);
            this.panelBerMeasurement.Controls.Add(this.textBoxBerMeasurementBits);
            this.panelBerMeasurement.Controls.Add(this.label45);
            this.panelBerMeasurement.Controls.Add(this.textBoxCurrentBER);
            this.panelBerMeasurement.Controls.Add(this.label46);
            this.panelBerMeasurement.Controls.Add(this.pictureBoxSyncChecker);
            this.panelBerMeasurement.Controls.Add(this.checkBoxBERMonitorMode);
            this.panelBerMeasurement.Controls.Add(this.ProgressBerMeasurement);
            this.panelBerMeasurement.Visible = false;
            this.panelBerMeasurement.Location = new System.Drawing.Point(226, 12);
            this.panelBerMeasurement.Name = "panelBerMeasurement";
            this.panelBerMeasurement.Size = new System.Drawing.Size(740, 146);
            this.panelBerMeasurement.TabIndex = 107;
            // 
            // labelRevision
            // 
            this.labelRevision.AutoSize = true;
            this.labelRevision.Location = new System.Drawing.Point(8, 6);
            this.labelRevision.Name = "labelRevision";
            this.labelRevision.TabIndex = 108;
            this.labelRevision.Text = "USB3.1 Gen1";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(8, 30);
            this.label41.Name = "label41";
            this.label41.TabIndex = 109;
            this.label41.Text = "Judge";
            // 
            // textBoxBerMeasurementJudge
            // 
            this.textBoxBerMeasurementJudge.ReadOnly = true;
            this.textBoxBerMeasurementJudge.Location = new System.Drawing.Point(110, 26);
            this.textBoxBerMeasurementJudge.Name = "textBoxBerMeasurementJudge";
            this.textBoxBerMeasurementJudge.Size = new System.Drawing.Size(160, 23);
            this.textBoxBerMeasurementJudge.TabIndex = 110;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 56);
            this.label42.Name = "label42";
            this.label42.TabIndex = 111;
            this.label42.Text = "BER";
            // 
            // textBoxBerMeasurementBer
            // 
            this.textBoxBerMeasurementBer.ReadOnly = true;
            this.textBoxBerMeasurementBer.Location = new System.Drawing.Point(110, 52);
            this.textBoxBerMeasurementBer.Name = "textBoxBerMeasurementBer";
            this.textBoxBerMeasurementBer.Size = new System.Drawing.Size(160, 23);
            this.textBoxBerMeasurementBer.TabIndex = 112;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 82);
            this.label43.Name = "label43";
            this.label43.TabIndex = 113;
            this.label43.Text = "Error count";
            // 
            // textBoxBerMeasurementEc
            // 
            this.textBoxBerMeasurementEc.ReadOnly = true;
            this.textBoxBerMeasurementEc.Location = new System.Drawing.Point(110, 78);
            this.textBoxBerMeasurementEc.Name = "textBoxBerMeasurementEc";
            this.textBoxBerMeasurementEc.Size = new System.Drawing.Size(160, 23);
            this.textBoxBerMeasurementEc.TabIndex = 114;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(8, 108);
            this.label44.Name = "label44";
            this.label44.TabIndex = 115;
            this.label44.Text = "Bits";
            // 
            // textBoxBerMeasurementBits
            // 
            this.textBoxBerMeasurementBits.ReadOnly = true;
            this.textBoxBerMeasurementBits.Location = new System.Drawing.Point(110, 104);
            this.textBoxBerMeasurementBits.Name = "textBoxBerMeasurementBits";
            this.textBoxBerMeasurementBits.Size = new System.Drawing.Size(160, 23);
            this.textBoxBerMeasurementBits.TabIndex = 116;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(290, 30);
            this.label45.Name = "label45";
            this.label45.TabIndex = 117;
            this.label45.Text = "Current BER";
            // 
            // textBoxCurrentBER
            // 
            this.textBoxCurrentBER.ReadOnly = true;
            this.textBoxCurrentBER.Location = new System.Drawing.Point(392, 26);
            this.textBoxCurrentBER.Name = "textBoxCurrentBER";
            this.textBoxCurrentBER.Size = new System.Drawing.Size(160, 23);
            this.textBoxCurrentBER.TabIndex = 118;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(290, 56);
            this.label46.Name = "label46";
            this.label46.TabIndex = 119;
            this.label46.Text = "Sync loss";
            // 
            // pictureBoxSyncChecker
            // 
            this.pictureBoxSyncChecker.TabStop = false;
            this.pictureBoxSyncChecker.Location = new System.Drawing.Point(392, 56);
            this.pictureBoxSyncChecker.Name = "pictureBoxSyncChecker";
            this.pictureBoxSyncChecker.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxSyncChecker.TabIndex = 120;
            // 
            // checkBoxBERMonitorMode
            // 
            this.checkBoxBERMonitorMode.AutoSize = true;
            this.checkBoxBERMonitorMode.Location = new System.Drawing.Point(290, 82);
            this.checkBoxBERMonitorMode.Name = "checkBoxBERMonitorMode";
            this.checkBoxBERMonitorMode.TabIndex = 121;
            this.checkBoxBERMonitorMode.Text = "BER monitor window";
            // 
            // ProgressBerMeasurement
            // 
            this.ProgressBerMeasurement.Location = new System.Drawing.Point(290, 110);
            this.ProgressBerMeasurement.Name = "ProgressBerMeasurement";
            this.ProgressBerMeasurement.Size = new System.Drawing.Size(262, 20);
            this.ProgressBerMeasurement.TabIndex = 122;
            // 
            // UserControlSeqUSB
            // 
            this.Controls.Add(this.groupBoxOperation);
            this.Controls.Add(this.groupBoxSequence);
            this.Controls.Add(this.groupBoxLtssm);
            this.Controls.Add(this.panelSequenceEdit);
            this.Controls.Add(this.groupBoxBerMeasurement);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UserControlSeqUSB";
            this.Size = new System.Drawing.Size(992, 539);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxeSSInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRxDetect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPolling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoopback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1RxDetectActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PLfps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PRxeq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PIdle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1RxDetectActiveMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PLfpsMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PRxeqMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PActiveMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PConfigurationMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG1PIdleMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2RxDetectActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PScd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PLfpsPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PRxeq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PIdle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2RxDetectActiveMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PScd1Mrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PLfpsPlusMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortMatchMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PPortConfigMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PRxeqMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PActiveMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PConfigurationMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUsbSeqG2PIdleMrr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUSBBerMeasTimeGen1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUSBBerMeasTimeGen2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownErrorCountThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIPAddress4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSyncChecker)).EndInit();
            this.groupBoxOperation.ResumeLayout(false);
            this.groupBoxOperation.PerformLayout();
            this.groupBoxSequence.ResumeLayout(false);
            this.groupBoxSequence.PerformLayout();
            this.groupBoxLtssm.ResumeLayout(false);
            this.groupBoxLtssm.PerformLayout();
            this.panelSequenceEdit.ResumeLayout(false);
            this.panelSequenceEdit.PerformLayout();
            this.panelGen1Inactive.ResumeLayout(false);
            this.panelGen1Inactive.PerformLayout();
            this.panelGen1Polling.ResumeLayout(false);
            this.panelGen1Polling.PerformLayout();
            this.panelGen1Summary.ResumeLayout(false);
            this.panelGen1Summary.PerformLayout();
            this.panelGen2Inactive.ResumeLayout(false);
            this.panelGen2Inactive.PerformLayout();
            this.panelGen2Polling.ResumeLayout(false);
            this.panelGen2Polling.PerformLayout();
            this.panelGen2Summary.ResumeLayout(false);
            this.panelGen2Summary.PerformLayout();
            this.groupBoxBerMeasurement.ResumeLayout(false);
            this.groupBoxBerMeasurement.PerformLayout();
            this.panelBerMeasurement.ResumeLayout(false);
            this.panelBerMeasurement.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxOperation;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBoxUsbOperationBitrate;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox comboBoxUsbTestDut;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBoxUsbLoopbackTestPtn;
        public System.Windows.Forms.ComboBox comboBoxUsbCompliancePtnSel8b10b;
        public System.Windows.Forms.ComboBox comboBoxUsbCompliancePtnSel128b132b;
        public System.Windows.Forms.Button buttonOption;
        public System.Windows.Forms.CheckBox checkBoxUSBWaitLFPS;
        private System.Windows.Forms.GroupBox groupBoxSequence;
        public System.Windows.Forms.Button buttonSeqStart;
        public System.Windows.Forms.CheckBox radioButtonTransmitTestPattern;
        public System.Windows.Forms.Button buttonErrorAddition;
        private System.Windows.Forms.GroupBox groupBoxLtssm;
        public System.Windows.Forms.PictureBox pictureBoxeSSInactive;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.PictureBox pictureBoxRxDetect;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.PictureBox pictureBoxPolling;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.PictureBox pictureBoxLoopback;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelSequenceEdit;
        public System.Windows.Forms.Button buttonSummary;
        public System.Windows.Forms.Button buttonReset;
        public System.Windows.Forms.Panel panelGen1Inactive;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1RxDetectActive;
        public System.Windows.Forms.Panel panelGen1Polling;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PLfps;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PRxeq;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PActive;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PConfiguration;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PIdle;
        public System.Windows.Forms.Panel panelGen1Summary;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1RxDetectActiveMrr;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PLfpsMrr;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PRxeqMrr;
        private System.Windows.Forms.Label label17;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PActiveMrr;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PConfigurationMrr;
        private System.Windows.Forms.Label label19;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG1PIdleMrr;
        public System.Windows.Forms.Panel panelGen2Inactive;
        private System.Windows.Forms.Label label20;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2RxDetectActive;
        public System.Windows.Forms.Panel panelGen2Polling;
        private System.Windows.Forms.Label label21;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PScd1;
        private System.Windows.Forms.Label label22;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PLfpsPlus;
        private System.Windows.Forms.Label label23;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PPortMatch;
        private System.Windows.Forms.Label label24;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PPortConfig;
        private System.Windows.Forms.Label label25;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PRxeq;
        private System.Windows.Forms.Label label26;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PActive;
        private System.Windows.Forms.Label label27;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PConfiguration;
        private System.Windows.Forms.Label label28;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PIdle;
        public System.Windows.Forms.Panel panelGen2Summary;
        private System.Windows.Forms.Label label29;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2RxDetectActiveMrr;
        private System.Windows.Forms.Label label30;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PScd1Mrr;
        private System.Windows.Forms.Label label31;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PLfpsPlusMrr;
        private System.Windows.Forms.Label label32;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PPortMatchMrr;
        private System.Windows.Forms.Label label33;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PPortConfigMrr;
        private System.Windows.Forms.Label label34;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PRxeqMrr;
        private System.Windows.Forms.Label label35;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PActiveMrr;
        private System.Windows.Forms.Label label36;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PConfigurationMrr;
        private System.Windows.Forms.Label label37;
        public System.Windows.Forms.NumericUpDown numericUpDownUsbSeqG2PIdleMrr;
        private System.Windows.Forms.GroupBox groupBoxBerMeasurement;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        public System.Windows.Forms.NumericUpDown numericUpDownUSBBerMeasTimeGen1;
        public System.Windows.Forms.NumericUpDown numericUpDownUSBBerMeasTimeGen2;
        public System.Windows.Forms.NumericUpDown numericUpDownErrorCountThreshold;
        private System.Windows.Forms.Label label40;
        public System.Windows.Forms.NumericUpDown numericUpDownIPAddress1;
        public System.Windows.Forms.NumericUpDown numericUpDownIPAddress2;
        public System.Windows.Forms.NumericUpDown numericUpDownIPAddress3;
        public System.Windows.Forms.NumericUpDown numericUpDownIPAddress4;
        public System.Windows.Forms.ComboBox comboBoxMeasurementCycle;
        public System.Windows.Forms.CheckBox checkBoxBerMonitor;
        public System.Windows.Forms.Button buttonBerMeasStart;
        public System.Windows.Forms.Panel panelBerMeasurement;
        public System.Windows.Forms.Label labelRevision;
        private System.Windows.Forms.Label label41;
        public System.Windows.Forms.TextBox textBoxBerMeasurementJudge;
        private System.Windows.Forms.Label label42;
        public System.Windows.Forms.TextBox textBoxBerMeasurementBer;
        private System.Windows.Forms.Label label43;
        public System.Windows.Forms.TextBox textBoxBerMeasurementEc;
        private System.Windows.Forms.Label label44;
        public System.Windows.Forms.TextBox textBoxBerMeasurementBits;
        private System.Windows.Forms.Label label45;
        public System.Windows.Forms.TextBox textBoxCurrentBER;
        private System.Windows.Forms.Label label46;
        public System.Windows.Forms.PictureBox pictureBoxSyncChecker;
        public System.Windows.Forms.CheckBox checkBoxBERMonitorMode;
        public System.Windows.Forms.ProgressBar ProgressBerMeasurement;
    }
}
