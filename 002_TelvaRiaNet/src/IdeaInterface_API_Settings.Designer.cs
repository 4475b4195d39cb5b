namespace TelvaRia.Net
{
    partial class IdeaInterface_API_Settings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ChangesNotAppliedLabel = new System.Windows.Forms.Label();
            this.RevertButton = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.groupBoxSnapshotMode = new System.Windows.Forms.GroupBox();
            this.radioButtonTriggerOnce = new System.Windows.Forms.RadioButton();
            this.radioSnapshotTrigger2 = new System.Windows.Forms.RadioButton();
            this.radioSnapshotTrigger1 = new System.Windows.Forms.RadioButton();
            this.radioSnapshotTriggerOff = new System.Windows.Forms.RadioButton();
            this.radioSnapshotTriggerOnFallingEdge = new System.Windows.Forms.RadioButton();
            this.radioSnapshotTriggerOnRisingEdge = new System.Windows.Forms.RadioButton();
            this.groupBoxCaptureMode = new System.Windows.Forms.GroupBox();
            this.radioCaptureTrigger2 = new System.Windows.Forms.RadioButton();
            this.radioCaptureTriggerOnFallingEdge = new System.Windows.Forms.RadioButton();
            this.radioCaptureTrigger1 = new System.Windows.Forms.RadioButton();
            this.radioCaptureWhileTriggerLow = new System.Windows.Forms.RadioButton();
            this.radioCaptureWhileTriggerHigh = new System.Windows.Forms.RadioButton();
            this.radioCaptureNoTrigger = new System.Windows.Forms.RadioButton();
            this.radioCaptureTriggerOnRisingEdge = new System.Windows.Forms.RadioButton();
            this.groupBoxVideoInput = new System.Windows.Forms.GroupBox();
            this.labelInput = new System.Windows.Forms.Label();
            this.comboBoxInput = new System.Windows.Forms.ComboBox();
            this.checkBoxAutoSwitch = new System.Windows.Forms.CheckBox();
            this.comboBoxCaptureFormat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAutoDetect = new System.Windows.Forms.CheckBox();
            this.textBoxFormatFile = new System.Windows.Forms.TextBox();
            this.buttonFormatFileSelect = new System.Windows.Forms.Button();
            this.groupBoxSettings.SuspendLayout();
            this.groupBoxSnapshotMode.SuspendLayout();
            this.groupBoxCaptureMode.SuspendLayout();
            this.groupBoxVideoInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChangesNotAppliedLabel
            // 
            this.ChangesNotAppliedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangesNotAppliedLabel.AutoSize = true;
            this.ChangesNotAppliedLabel.ForeColor = System.Drawing.Color.Red;
            this.ChangesNotAppliedLabel.Location = new System.Drawing.Point(108, 394);
            this.ChangesNotAppliedLabel.Name = "ChangesNotAppliedLabel";
            this.ChangesNotAppliedLabel.Size = new System.Drawing.Size(156, 13);
            this.ChangesNotAppliedLabel.TabIndex = 30;
            this.ChangesNotAppliedLabel.Text = "Changes Made But Not Applied";
            this.ChangesNotAppliedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ChangesNotAppliedLabel.Visible = false;
            // 
            // RevertButton
            // 
            this.RevertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RevertButton.Location = new System.Drawing.Point(205, 361);
            this.RevertButton.Name = "RevertButton";
            this.RevertButton.Size = new System.Drawing.Size(76, 25);
            this.RevertButton.TabIndex = 29;
            this.RevertButton.Text = "Cancel";
            this.RevertButton.UseVisualStyleBackColor = true;
            this.RevertButton.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDone.Location = new System.Drawing.Point(96, 361);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(74, 25);
            this.buttonDone.TabIndex = 22;
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.groupBoxSnapshotMode);
            this.groupBoxSettings.Controls.Add(this.groupBoxCaptureMode);
            this.groupBoxSettings.Controls.Add(this.groupBoxVideoInput);
            this.groupBoxSettings.Controls.Add(this.ChangesNotAppliedLabel);
            this.groupBoxSettings.Controls.Add(this.RevertButton);
            this.groupBoxSettings.Controls.Add(this.buttonDone);
            this.groupBoxSettings.Location = new System.Drawing.Point(12, 12);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(363, 482);
            this.groupBoxSettings.TabIndex = 33;
            this.groupBoxSettings.TabStop = false;
            // 
            // groupBoxSnapshotMode
            // 
            this.groupBoxSnapshotMode.Controls.Add(this.radioButtonTriggerOnce);
            this.groupBoxSnapshotMode.Controls.Add(this.radioSnapshotTrigger2);
            this.groupBoxSnapshotMode.Controls.Add(this.radioSnapshotTrigger1);
            this.groupBoxSnapshotMode.Controls.Add(this.radioSnapshotTriggerOff);
            this.groupBoxSnapshotMode.Controls.Add(this.radioSnapshotTriggerOnFallingEdge);
            this.groupBoxSnapshotMode.Controls.Add(this.radioSnapshotTriggerOnRisingEdge);
            this.groupBoxSnapshotMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxSnapshotMode.Location = new System.Drawing.Point(14, 170);
            this.groupBoxSnapshotMode.Name = "groupBoxSnapshotMode";
            this.groupBoxSnapshotMode.Size = new System.Drawing.Size(334, 72);
            this.groupBoxSnapshotMode.TabIndex = 34;
            this.groupBoxSnapshotMode.TabStop = false;
            this.groupBoxSnapshotMode.Text = "Snapshot Trigger";
            // 
            // radioButtonTriggerOnce
            // 
            this.radioButtonTriggerOnce.AutoSize = true;
            this.radioButtonTriggerOnce.Location = new System.Drawing.Point(233, 25);
            this.radioButtonTriggerOnce.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioButtonTriggerOnce.Name = "radioButtonTriggerOnce";
            this.radioButtonTriggerOnce.Size = new System.Drawing.Size(51, 17);
            this.radioButtonTriggerOnce.TabIndex = 36;
            this.radioButtonTriggerOnce.TabStop = true;
            this.radioButtonTriggerOnce.Text = "Once";
            this.radioButtonTriggerOnce.UseVisualStyleBackColor = true;
            this.radioButtonTriggerOnce.Click += new System.EventHandler(this.radioButtonTriggerOnce_Click);
            // 
            // radioSnapshotTrigger2
            // 
            this.radioSnapshotTrigger2.AutoCheck = false;
            this.radioSnapshotTrigger2.AutoSize = true;
            this.radioSnapshotTrigger2.Cursor = System.Windows.Forms.Cursors.Default;
            this.radioSnapshotTrigger2.Location = new System.Drawing.Point(53, 51);
            this.radioSnapshotTrigger2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioSnapshotTrigger2.Name = "radioSnapshotTrigger2";
            this.radioSnapshotTrigger2.Size = new System.Drawing.Size(52, 17);
            this.radioSnapshotTrigger2.TabIndex = 35;
            this.radioSnapshotTrigger2.Text = "Trig 2";
            this.radioSnapshotTrigger2.UseVisualStyleBackColor = true;
            this.radioSnapshotTrigger2.Click += new System.EventHandler(this.radioSnapshotTrigger2_Click);
            // 
            // radioSnapshotTrigger1
            // 
            this.radioSnapshotTrigger1.AutoCheck = false;
            this.radioSnapshotTrigger1.AutoSize = true;
            this.radioSnapshotTrigger1.Cursor = System.Windows.Forms.Cursors.Default;
            this.radioSnapshotTrigger1.Location = new System.Drawing.Point(53, 25);
            this.radioSnapshotTrigger1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioSnapshotTrigger1.Name = "radioSnapshotTrigger1";
            this.radioSnapshotTrigger1.Size = new System.Drawing.Size(52, 17);
            this.radioSnapshotTrigger1.TabIndex = 3;
            this.radioSnapshotTrigger1.Text = "Trig 1";
            this.radioSnapshotTrigger1.UseVisualStyleBackColor = true;
            this.radioSnapshotTrigger1.Click += new System.EventHandler(this.radioSnapshotTrigger1_Click);
            // 
            // radioSnapshotTriggerOff
            // 
            this.radioSnapshotTriggerOff.AutoCheck = false;
            this.radioSnapshotTriggerOff.AutoSize = true;
            this.radioSnapshotTriggerOff.Location = new System.Drawing.Point(13, 25);
            this.radioSnapshotTriggerOff.Name = "radioSnapshotTriggerOff";
            this.radioSnapshotTriggerOff.Size = new System.Drawing.Size(39, 17);
            this.radioSnapshotTriggerOff.TabIndex = 2;
            this.radioSnapshotTriggerOff.Text = "Off";
            this.radioSnapshotTriggerOff.UseVisualStyleBackColor = true;
            this.radioSnapshotTriggerOff.Click += new System.EventHandler(this.radioSnapshotTriggerOff_Click);
            // 
            // radioSnapshotTriggerOnFallingEdge
            // 
            this.radioSnapshotTriggerOnFallingEdge.AutoCheck = false;
            this.radioSnapshotTriggerOnFallingEdge.AutoSize = true;
            this.radioSnapshotTriggerOnFallingEdge.Location = new System.Drawing.Point(122, 25);
            this.radioSnapshotTriggerOnFallingEdge.Name = "radioSnapshotTriggerOnFallingEdge";
            this.radioSnapshotTriggerOnFallingEdge.Size = new System.Drawing.Size(83, 17);
            this.radioSnapshotTriggerOnFallingEdge.TabIndex = 0;
            this.radioSnapshotTriggerOnFallingEdge.Text = "Falling Edge";
            this.radioSnapshotTriggerOnFallingEdge.UseVisualStyleBackColor = true;
            this.radioSnapshotTriggerOnFallingEdge.Click += new System.EventHandler(this.radioSnapshotTriggerOnFallingEdge_Click);
            // 
            // radioSnapshotTriggerOnRisingEdge
            // 
            this.radioSnapshotTriggerOnRisingEdge.AutoCheck = false;
            this.radioSnapshotTriggerOnRisingEdge.AutoSize = true;
            this.radioSnapshotTriggerOnRisingEdge.Location = new System.Drawing.Point(122, 50);
            this.radioSnapshotTriggerOnRisingEdge.Name = "radioSnapshotTriggerOnRisingEdge";
            this.radioSnapshotTriggerOnRisingEdge.Size = new System.Drawing.Size(82, 17);
            this.radioSnapshotTriggerOnRisingEdge.TabIndex = 1;
            this.radioSnapshotTriggerOnRisingEdge.Text = "Rising Edge";
            this.radioSnapshotTriggerOnRisingEdge.UseVisualStyleBackColor = true;
            this.radioSnapshotTriggerOnRisingEdge.Click += new System.EventHandler(this.radioSnapshotTriggerOnRisingEdge_Click);
            // 
            // groupBoxCaptureMode
            // 
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureTrigger2);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureTriggerOnFallingEdge);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureTrigger1);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureWhileTriggerLow);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureWhileTriggerHigh);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureNoTrigger);
            this.groupBoxCaptureMode.Controls.Add(this.radioCaptureTriggerOnRisingEdge);
            this.groupBoxCaptureMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxCaptureMode.Location = new System.Drawing.Point(14, 269);
            this.groupBoxCaptureMode.Name = "groupBoxCaptureMode";
            this.groupBoxCaptureMode.Size = new System.Drawing.Size(334, 80);
            this.groupBoxCaptureMode.TabIndex = 33;
            this.groupBoxCaptureMode.TabStop = false;
            this.groupBoxCaptureMode.Text = "Capture Trigger";
            // 
            // radioCaptureTrigger2
            // 
            this.radioCaptureTrigger2.AutoCheck = false;
            this.radioCaptureTrigger2.AutoSize = true;
            this.radioCaptureTrigger2.Location = new System.Drawing.Point(53, 51);
            this.radioCaptureTrigger2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioCaptureTrigger2.Name = "radioCaptureTrigger2";
            this.radioCaptureTrigger2.Size = new System.Drawing.Size(52, 17);
            this.radioCaptureTrigger2.TabIndex = 37;
            this.radioCaptureTrigger2.Text = "Trig 2";
            this.radioCaptureTrigger2.UseVisualStyleBackColor = true;
            this.radioCaptureTrigger2.Click += new System.EventHandler(this.radioCaptureTrigger2_Click);
            // 
            // radioCaptureTriggerOnFallingEdge
            // 
            this.radioCaptureTriggerOnFallingEdge.AutoCheck = false;
            this.radioCaptureTriggerOnFallingEdge.AutoSize = true;
            this.radioCaptureTriggerOnFallingEdge.Location = new System.Drawing.Point(134, 29);
            this.radioCaptureTriggerOnFallingEdge.Name = "radioCaptureTriggerOnFallingEdge";
            this.radioCaptureTriggerOnFallingEdge.Size = new System.Drawing.Size(83, 17);
            this.radioCaptureTriggerOnFallingEdge.TabIndex = 4;
            this.radioCaptureTriggerOnFallingEdge.Text = "Falling Edge";
            this.radioCaptureTriggerOnFallingEdge.UseVisualStyleBackColor = true;
            this.radioCaptureTriggerOnFallingEdge.Click += new System.EventHandler(this.radioCaptureTriggerOnFallingEdge_Click);
            // 
            // radioCaptureTrigger1
            // 
            this.radioCaptureTrigger1.AutoCheck = false;
            this.radioCaptureTrigger1.AutoSize = true;
            this.radioCaptureTrigger1.Location = new System.Drawing.Point(53, 29);
            this.radioCaptureTrigger1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.radioCaptureTrigger1.Name = "radioCaptureTrigger1";
            this.radioCaptureTrigger1.Size = new System.Drawing.Size(52, 17);
            this.radioCaptureTrigger1.TabIndex = 36;
            this.radioCaptureTrigger1.Text = "Trig 1";
            this.radioCaptureTrigger1.UseVisualStyleBackColor = true;
            this.radioCaptureTrigger1.Click += new System.EventHandler(this.radioCaptureTrigger1_Click);
            // 
            // radioCaptureWhileTriggerLow
            // 
            this.radioCaptureWhileTriggerLow.AutoCheck = false;
            this.radioCaptureWhileTriggerLow.AutoSize = true;
            this.radioCaptureWhileTriggerLow.Location = new System.Drawing.Point(134, 51);
            this.radioCaptureWhileTriggerLow.Name = "radioCaptureWhileTriggerLow";
            this.radioCaptureWhileTriggerLow.Size = new System.Drawing.Size(98, 17);
            this.radioCaptureWhileTriggerLow.TabIndex = 3;
            this.radioCaptureWhileTriggerLow.Text = "Run While Low";
            this.radioCaptureWhileTriggerLow.UseVisualStyleBackColor = true;
            this.radioCaptureWhileTriggerLow.Click += new System.EventHandler(this.radioCaptureWhileTriggerLow_Click);
            // 
            // radioCaptureWhileTriggerHigh
            // 
            this.radioCaptureWhileTriggerHigh.AutoCheck = false;
            this.radioCaptureWhileTriggerHigh.AutoSize = true;
            this.radioCaptureWhileTriggerHigh.Location = new System.Drawing.Point(233, 51);
            this.radioCaptureWhileTriggerHigh.Name = "radioCaptureWhileTriggerHigh";
            this.radioCaptureWhileTriggerHigh.Size = new System.Drawing.Size(100, 17);
            this.radioCaptureWhileTriggerHigh.TabIndex = 2;
            this.radioCaptureWhileTriggerHigh.Text = "Run While High";
            this.radioCaptureWhileTriggerHigh.UseVisualStyleBackColor = true;
            this.radioCaptureWhileTriggerHigh.Click += new System.EventHandler(this.radioCaptureWhileTriggerHigh_Click);
            // 
            // radioCaptureNoTrigger
            // 
            this.radioCaptureNoTrigger.AutoCheck = false;
            this.radioCaptureNoTrigger.AutoSize = true;
            this.radioCaptureNoTrigger.Location = new System.Drawing.Point(13, 29);
            this.radioCaptureNoTrigger.Name = "radioCaptureNoTrigger";
            this.radioCaptureNoTrigger.Size = new System.Drawing.Size(39, 17);
            this.radioCaptureNoTrigger.TabIndex = 1;
            this.radioCaptureNoTrigger.Text = "Off";
            this.radioCaptureNoTrigger.UseVisualStyleBackColor = true;
            this.radioCaptureNoTrigger.Click += new System.EventHandler(this.radioCaptureNoTrigger_Click);
            // 
            // radioCaptureTriggerOnRisingEdge
            // 
            this.radioCaptureTriggerOnRisingEdge.AutoCheck = false;
            this.radioCaptureTriggerOnRisingEdge.AutoSize = true;
            this.radioCaptureTriggerOnRisingEdge.Location = new System.Drawing.Point(233, 29);
            this.radioCaptureTriggerOnRisingEdge.Name = "radioCaptureTriggerOnRisingEdge";
            this.radioCaptureTriggerOnRisingEdge.Size = new System.Drawing.Size(82, 17);
            this.radioCaptureTriggerOnRisingEdge.TabIndex = 0;
            this.radioCaptureTriggerOnRisingEdge.Text = "Rising Edge";
            this.radioCaptureTriggerOnRisingEdge.UseVisualStyleBackColor = true;
            this.radioCaptureTriggerOnRisingEdge.Click += new System.EventHandler(this.radioCaptureTriggerOnRisingEdge_Click);
            // 
            // groupBoxVideoInput
            // 
            this.groupBoxVideoInput.Controls.Add(this.labelInput);
            this.groupBoxVideoInput.Controls.Add(this.comboBoxInput);
            this.groupBoxVideoInput.Controls.Add(this.checkBoxAutoSwitch);
            this.groupBoxVideoInput.Controls.Add(this.comboBoxCaptureFormat);
            this.groupBoxVideoInput.Controls.Add(this.label4);
            this.groupBoxVideoInput.Controls.Add(this.label2);
            this.groupBoxVideoInput.Controls.Add(this.checkBoxAutoDetect);
            this.groupBoxVideoInput.Controls.Add(this.textBoxFormatFile);
            this.groupBoxVideoInput.Controls.Add(this.buttonFormatFileSelect);
            this.groupBoxVideoInput.Location = new System.Drawing.Point(14, 17);
            this.groupBoxVideoInput.Name = "groupBoxVideoInput";
            this.groupBoxVideoInput.Size = new System.Drawing.Size(334, 138);
            this.groupBoxVideoInput.TabIndex = 32;
            this.groupBoxVideoInput.TabStop = false;
            this.groupBoxVideoInput.Text = "Video Input";
            // 
            // labelInput
            // 
            this.labelInput.AutoSize = true;
            this.labelInput.Location = new System.Drawing.Point(114, 23);
            this.labelInput.Name = "labelInput";
            this.labelInput.Size = new System.Drawing.Size(65, 13);
            this.labelInput.TabIndex = 43;
            this.labelInput.Text = "Priority Input";
            // 
            // comboBoxInput
            // 
            this.comboBoxInput.FormattingEnabled = true;
            this.comboBoxInput.Items.AddRange(new object[] {
            "DVI-A",
            "DVI-D",
            "HDMI",
            "SDI"});
            this.comboBoxInput.Location = new System.Drawing.Point(180, 20);
            this.comboBoxInput.Name = "comboBoxInput";
            this.comboBoxInput.Size = new System.Drawing.Size(100, 21);
            this.comboBoxInput.TabIndex = 42;
            // 
            // checkBoxAutoSwitch
            // 
            this.checkBoxAutoSwitch.AutoSize = true;
            this.checkBoxAutoSwitch.Location = new System.Drawing.Point(25, 22);
            this.checkBoxAutoSwitch.Name = "checkBoxAutoSwitch";
            this.checkBoxAutoSwitch.Size = new System.Drawing.Size(80, 17);
            this.checkBoxAutoSwitch.TabIndex = 41;
            this.checkBoxAutoSwitch.Text = "AutoSwitch";
            this.checkBoxAutoSwitch.UseVisualStyleBackColor = true;
            // 
            // comboBoxCaptureFormat
            // 
            this.comboBoxCaptureFormat.FormattingEnabled = true;
            this.comboBoxCaptureFormat.Items.AddRange(new object[] {
            "Monochrome 8-bit",
            "RGB 24-bit",
            "RGB 32-bit"});
            this.comboBoxCaptureFormat.Location = new System.Drawing.Point(98, 103);
            this.comboBoxCaptureFormat.Name = "comboBoxCaptureFormat";
            this.comboBoxCaptureFormat.Size = new System.Drawing.Size(98, 21);
            this.comboBoxCaptureFormat.TabIndex = 39;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "Capture Format:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(114, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Video Format File";
            // 
            // checkBoxAutoDetect
            // 
            this.checkBoxAutoDetect.AutoSize = true;
            this.checkBoxAutoDetect.Location = new System.Drawing.Point(25, 49);
            this.checkBoxAutoDetect.Name = "checkBoxAutoDetect";
            this.checkBoxAutoDetect.Size = new System.Drawing.Size(80, 17);
            this.checkBoxAutoDetect.TabIndex = 34;
            this.checkBoxAutoDetect.Text = "AutoDetect";
            this.checkBoxAutoDetect.UseVisualStyleBackColor = true;
            // 
            // textBoxFormatFile
            // 
            this.textBoxFormatFile.Location = new System.Drawing.Point(5, 73);
            this.textBoxFormatFile.Name = "textBoxFormatFile";
            this.textBoxFormatFile.Size = new System.Drawing.Size(323, 20);
            this.textBoxFormatFile.TabIndex = 32;
            this.textBoxFormatFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonFormatFileSelect
            // 
            this.buttonFormatFileSelect.Location = new System.Drawing.Point(222, 46);
            this.buttonFormatFileSelect.Name = "buttonFormatFileSelect";
            this.buttonFormatFileSelect.Size = new System.Drawing.Size(28, 21);
            this.buttonFormatFileSelect.TabIndex = 33;
            this.buttonFormatFileSelect.Text = "...";
            this.buttonFormatFileSelect.UseVisualStyleBackColor = true;
            this.buttonFormatFileSelect.Click += new System.EventHandler(this.buttonFormatFileSelect_Click);
            // 
            // IdeaInterface_API_Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 428);
            this.Controls.Add(this.groupBoxSettings);
            this.Name = "IdeaInterface_API_Settings";
            this.Text = "Settings";
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.groupBoxSnapshotMode.ResumeLayout(false);
            this.groupBoxSnapshotMode.PerformLayout();
            this.groupBoxCaptureMode.ResumeLayout(false);
            this.groupBoxCaptureMode.PerformLayout();
            this.groupBoxVideoInput.ResumeLayout(false);
            this.groupBoxVideoInput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label ChangesNotAppliedLabel;
        private System.Windows.Forms.Button RevertButton;
        private System.Windows.Forms.Button buttonDone;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.GroupBox groupBoxVideoInput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAutoDetect;
        private System.Windows.Forms.TextBox textBoxFormatFile;
        private System.Windows.Forms.Button buttonFormatFileSelect;
        private System.Windows.Forms.Label labelInput;
        private System.Windows.Forms.ComboBox comboBoxInput;
        private System.Windows.Forms.CheckBox checkBoxAutoSwitch;
        private System.Windows.Forms.ComboBox comboBoxCaptureFormat;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBoxSnapshotMode;
        private System.Windows.Forms.RadioButton radioSnapshotTriggerOff;
        private System.Windows.Forms.RadioButton radioSnapshotTrigger1;
        private System.Windows.Forms.RadioButton radioSnapshotTrigger2;
        private System.Windows.Forms.RadioButton radioSnapshotTriggerOnFallingEdge;
        private System.Windows.Forms.RadioButton radioSnapshotTriggerOnRisingEdge;
        private System.Windows.Forms.GroupBox groupBoxCaptureMode;
        private System.Windows.Forms.RadioButton radioCaptureNoTrigger;
        private System.Windows.Forms.RadioButton radioCaptureTrigger1;
        private System.Windows.Forms.RadioButton radioCaptureTrigger2;
        private System.Windows.Forms.RadioButton radioCaptureTriggerOnFallingEdge;
        private System.Windows.Forms.RadioButton radioCaptureTriggerOnRisingEdge;
        private System.Windows.Forms.RadioButton radioCaptureWhileTriggerLow;
        private System.Windows.Forms.RadioButton radioCaptureWhileTriggerHigh;
        private System.Windows.Forms.RadioButton radioButtonTriggerOnce;
    }
}
