namespace ChapterMaster
{
    partial class frmOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.grpSaving = new System.Windows.Forms.GroupBox();
            this.radPrompt = new System.Windows.Forms.RadioButton();
            this.radOverwrite = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radNoCrop = new System.Windows.Forms.RadioButton();
            this.radCropFromCentre = new System.Windows.Forms.RadioButton();
            this.radCropFromBottom = new System.Windows.Forms.RadioButton();
            this.radCropFromRight = new System.Windows.Forms.RadioButton();
            this.radCropFromLeft = new System.Windows.Forms.RadioButton();
            this.radCropFromTop = new System.Windows.Forms.RadioButton();
            this.radPad = new System.Windows.Forms.RadioButton();
            this.picExample = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labPadColor = new System.Windows.Forms.Label();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imgsDialog = new System.Windows.Forms.ImageList(this.components);
            this.butOK = new System.Windows.Forms.Button();
            this.imagesMedium = new System.Windows.Forms.ImageList(this.components);
            this.labHeader = new System.Windows.Forms.Label();
            this.labMinutes = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkDebugging = new System.Windows.Forms.CheckBox();
            this.numMaxSize = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.grpSaving.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picExample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSize)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSaving
            // 
            this.grpSaving.BackColor = System.Drawing.Color.Transparent;
            this.grpSaving.Controls.Add(this.radPrompt);
            this.grpSaving.Controls.Add(this.radOverwrite);
            this.grpSaving.ForeColor = System.Drawing.Color.White;
            this.grpSaving.Location = new System.Drawing.Point(32, 39);
            this.grpSaving.Name = "grpSaving";
            this.grpSaving.Size = new System.Drawing.Size(421, 77);
            this.grpSaving.TabIndex = 6;
            this.grpSaving.TabStop = false;
            this.grpSaving.Text = "SAVING";
            // 
            // radPrompt
            // 
            this.radPrompt.AutoSize = true;
            this.radPrompt.BackColor = System.Drawing.Color.Transparent;
            this.radPrompt.ForeColor = System.Drawing.Color.White;
            this.radPrompt.Location = new System.Drawing.Point(15, 45);
            this.radPrompt.Name = "radPrompt";
            this.radPrompt.Size = new System.Drawing.Size(165, 18);
            this.radPrompt.TabIndex = 1;
            this.radPrompt.Text = "Prompt for new file name";
            this.radPrompt.UseVisualStyleBackColor = false;
            this.radPrompt.CheckedChanged += new System.EventHandler(this.radPrompt_CheckedChanged);
            // 
            // radOverwrite
            // 
            this.radOverwrite.AutoSize = true;
            this.radOverwrite.BackColor = System.Drawing.Color.Transparent;
            this.radOverwrite.Checked = true;
            this.radOverwrite.ForeColor = System.Drawing.Color.White;
            this.radOverwrite.Location = new System.Drawing.Point(15, 21);
            this.radOverwrite.Name = "radOverwrite";
            this.radOverwrite.Size = new System.Drawing.Size(379, 18);
            this.radOverwrite.TabIndex = 0;
            this.radOverwrite.TabStop = true;
            this.radOverwrite.Text = "Save back to same file name while making one backup of original";
            this.radOverwrite.UseVisualStyleBackColor = false;
            this.radOverwrite.CheckedChanged += new System.EventHandler(this.radOverwrite_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numMaxSize);
            this.groupBox1.Controls.Add(this.radNoCrop);
            this.groupBox1.Controls.Add(this.radCropFromCentre);
            this.groupBox1.Controls.Add(this.radCropFromBottom);
            this.groupBox1.Controls.Add(this.radCropFromRight);
            this.groupBox1.Controls.Add(this.radCropFromLeft);
            this.groupBox1.Controls.Add(this.radCropFromTop);
            this.groupBox1.Controls.Add(this.radPad);
            this.groupBox1.Controls.Add(this.picExample);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.labPadColor);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(32, 122);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(421, 277);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IMAGE IMPORT";
            // 
            // radNoCrop
            // 
            this.radNoCrop.AutoSize = true;
            this.radNoCrop.BackColor = System.Drawing.Color.Transparent;
            this.radNoCrop.Checked = true;
            this.radNoCrop.ForeColor = System.Drawing.Color.White;
            this.radNoCrop.Location = new System.Drawing.Point(16, 38);
            this.radNoCrop.Name = "radNoCrop";
            this.radNoCrop.Size = new System.Drawing.Size(91, 18);
            this.radNoCrop.TabIndex = 0;
            this.radNoCrop.TabStop = true;
            this.radNoCrop.Text = "No cropping";
            this.radNoCrop.UseVisualStyleBackColor = false;
            this.radNoCrop.CheckedChanged += new System.EventHandler(this.radNoCrop_CheckedChanged);
            // 
            // radCropFromCentre
            // 
            this.radCropFromCentre.AutoSize = true;
            this.radCropFromCentre.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromCentre.ForeColor = System.Drawing.Color.White;
            this.radCropFromCentre.Location = new System.Drawing.Point(16, 166);
            this.radCropFromCentre.Name = "radCropFromCentre";
            this.radCropFromCentre.Size = new System.Drawing.Size(119, 18);
            this.radCropFromCentre.TabIndex = 5;
            this.radCropFromCentre.Text = "Crop from center";
            this.radCropFromCentre.UseVisualStyleBackColor = false;
            this.radCropFromCentre.CheckedChanged += new System.EventHandler(this.radCropFromCentre_CheckedChanged);
            // 
            // radCropFromBottom
            // 
            this.radCropFromBottom.AutoSize = true;
            this.radCropFromBottom.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromBottom.ForeColor = System.Drawing.Color.White;
            this.radCropFromBottom.Location = new System.Drawing.Point(16, 140);
            this.radCropFromBottom.Name = "radCropFromBottom";
            this.radCropFromBottom.Size = new System.Drawing.Size(124, 18);
            this.radCropFromBottom.TabIndex = 4;
            this.radCropFromBottom.Text = "Crop from bottom";
            this.radCropFromBottom.UseVisualStyleBackColor = false;
            this.radCropFromBottom.CheckedChanged += new System.EventHandler(this.radCropFromBottom_CheckedChanged);
            // 
            // radCropFromRight
            // 
            this.radCropFromRight.AutoSize = true;
            this.radCropFromRight.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromRight.ForeColor = System.Drawing.Color.White;
            this.radCropFromRight.Location = new System.Drawing.Point(16, 114);
            this.radCropFromRight.Name = "radCropFromRight";
            this.radCropFromRight.Size = new System.Drawing.Size(108, 18);
            this.radCropFromRight.TabIndex = 3;
            this.radCropFromRight.Text = "Crop from right";
            this.radCropFromRight.UseVisualStyleBackColor = false;
            this.radCropFromRight.CheckedChanged += new System.EventHandler(this.radCropFromRight_CheckedChanged);
            // 
            // radCropFromLeft
            // 
            this.radCropFromLeft.AutoSize = true;
            this.radCropFromLeft.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromLeft.ForeColor = System.Drawing.Color.White;
            this.radCropFromLeft.Location = new System.Drawing.Point(16, 88);
            this.radCropFromLeft.Name = "radCropFromLeft";
            this.radCropFromLeft.Size = new System.Drawing.Size(101, 18);
            this.radCropFromLeft.TabIndex = 2;
            this.radCropFromLeft.Text = "Crop from left";
            this.radCropFromLeft.UseVisualStyleBackColor = false;
            this.radCropFromLeft.CheckedChanged += new System.EventHandler(this.radCropFromLeft_CheckedChanged);
            // 
            // radCropFromTop
            // 
            this.radCropFromTop.AutoSize = true;
            this.radCropFromTop.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromTop.ForeColor = System.Drawing.Color.White;
            this.radCropFromTop.Location = new System.Drawing.Point(16, 62);
            this.radCropFromTop.Name = "radCropFromTop";
            this.radCropFromTop.Size = new System.Drawing.Size(102, 18);
            this.radCropFromTop.TabIndex = 1;
            this.radCropFromTop.Text = "Crop from top";
            this.radCropFromTop.UseVisualStyleBackColor = false;
            this.radCropFromTop.CheckedChanged += new System.EventHandler(this.radCrop_CheckedChanged);
            // 
            // radPad
            // 
            this.radPad.AutoSize = true;
            this.radPad.BackColor = System.Drawing.Color.Transparent;
            this.radPad.ForeColor = System.Drawing.Color.White;
            this.radPad.Location = new System.Drawing.Point(16, 192);
            this.radPad.Name = "radPad";
            this.radPad.Size = new System.Drawing.Size(130, 18);
            this.radPad.TabIndex = 6;
            this.radPad.Text = "Pad with solid color";
            this.radPad.UseVisualStyleBackColor = false;
            this.radPad.CheckedChanged += new System.EventHandler(this.radPad_CheckedChanged);
            // 
            // picExample
            // 
            this.picExample.BackColor = System.Drawing.SystemColors.Control;
            this.picExample.Location = new System.Drawing.Point(182, 21);
            this.picExample.Name = "picExample";
            this.picExample.Size = new System.Drawing.Size(200, 200);
            this.picExample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picExample.TabIndex = 8;
            this.picExample.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 241);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(193, 14);
            this.label1.TabIndex = 8;
            this.label1.Text = "Pad color (click square to change)";
            // 
            // labPadColor
            // 
            this.labPadColor.BackColor = System.Drawing.Color.White;
            this.labPadColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labPadColor.Location = new System.Drawing.Point(15, 236);
            this.labPadColor.Name = "labPadColor";
            this.labPadColor.Size = new System.Drawing.Size(25, 25);
            this.labPadColor.TabIndex = 7;
            this.labPadColor.Click += new System.EventHandler(this.labPadColor_Click);
            // 
            // dlgColor
            // 
            this.dlgColor.Color = System.Drawing.Color.White;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Woman in White.png");
            // 
            // imgsDialog
            // 
            this.imgsDialog.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgsDialog.ImageStream")));
            this.imgsDialog.TransparentColor = System.Drawing.Color.Transparent;
            this.imgsDialog.Images.SetKeyName(0, "OK.png");
            this.imgsDialog.Images.SetKeyName(1, "R_OK.png");
            this.imgsDialog.Images.SetKeyName(2, "Cancel.png");
            this.imgsDialog.Images.SetKeyName(3, "R_Cancel.png");
            this.imgsDialog.Images.SetKeyName(4, "Yes.png");
            this.imgsDialog.Images.SetKeyName(5, "R_Yes.png");
            this.imgsDialog.Images.SetKeyName(6, "No.png");
            this.imgsDialog.Images.SetKeyName(7, "R_No.png");
            // 
            // butOK
            // 
            this.butOK.BackColor = System.Drawing.Color.Transparent;
            this.butOK.FlatAppearance.BorderSize = 0;
            this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butOK.ImageIndex = 0;
            this.butOK.Location = new System.Drawing.Point(384, 541);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(69, 22);
            this.butOK.TabIndex = 11;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = false;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            this.butOK.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.butOK.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // imagesMedium
            // 
            this.imagesMedium.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesMedium.ImageStream")));
            this.imagesMedium.TransparentColor = System.Drawing.Color.Transparent;
            this.imagesMedium.Images.SetKeyName(0, "Blank_Medium.png");
            this.imagesMedium.Images.SetKeyName(1, "R_Blank_Medium.png");
            // 
            // labHeader
            // 
            this.labHeader.BackColor = System.Drawing.Color.Transparent;
            this.labHeader.Font = new System.Drawing.Font("Tahoma", 17.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeader.ForeColor = System.Drawing.Color.White;
            this.labHeader.Location = new System.Drawing.Point(3, 2);
            this.labHeader.Name = "labHeader";
            this.labHeader.Size = new System.Drawing.Size(458, 39);
            this.labHeader.TabIndex = 12;
            this.labHeader.Text = "Options";
            // 
            // labMinutes
            // 
            this.labMinutes.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labMinutes.AutoSize = true;
            this.labMinutes.BackColor = System.Drawing.Color.Transparent;
            this.labMinutes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labMinutes.ForeColor = System.Drawing.Color.White;
            this.labMinutes.Location = new System.Drawing.Point(81, 25);
            this.labMinutes.Name = "labMinutes";
            this.labMinutes.Size = new System.Drawing.Size(53, 16);
            this.labMinutes.TabIndex = 38;
            this.labMinutes.Text = "minutes";
            // 
            // nudInterval
            // 
            this.nudInterval.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudInterval.Location = new System.Drawing.Point(16, 21);
            this.nudInterval.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new System.Drawing.Size(57, 23);
            this.nudInterval.TabIndex = 37;
            this.nudInterval.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.nudInterval.ValueChanged += new System.EventHandler(this.nudInterval_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.nudInterval);
            this.groupBox2.Controls.Add(this.labMinutes);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(32, 406);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(214, 57);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "DEFAULT CHAPTER INTERVAL";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtPrefix);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(252, 406);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(201, 57);
            this.groupBox3.TabIndex = 40;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "DEFAULT PREFIX";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(30, 23);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(154, 22);
            this.txtPrefix.TabIndex = 0;
            this.txtPrefix.TextChanged += new System.EventHandler(this.txtPrefix_TextChanged);
            // 
            // butCancel
            // 
            this.butCancel.BackColor = System.Drawing.Color.Transparent;
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.FlatAppearance.BorderSize = 0;
            this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.ImageIndex = 0;
            this.butCancel.Location = new System.Drawing.Point(293, 541);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(69, 22);
            this.butCancel.TabIndex = 41;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = false;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.chkDebugging);
            this.groupBox4.ForeColor = System.Drawing.Color.White;
            this.groupBox4.Location = new System.Drawing.Point(32, 469);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(214, 57);
            this.groupBox4.TabIndex = 42;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "DEBUGGING";
            // 
            // chkDebugging
            // 
            this.chkDebugging.AutoSize = true;
            this.chkDebugging.Location = new System.Drawing.Point(12, 25);
            this.chkDebugging.Name = "chkDebugging";
            this.chkDebugging.Size = new System.Drawing.Size(177, 18);
            this.chkDebugging.TabIndex = 0;
            this.chkDebugging.Text = "Log debugging info to a file";
            this.chkDebugging.UseVisualStyleBackColor = true;
            this.chkDebugging.CheckedChanged += new System.EventHandler(this.chkDebugging_CheckedChanged);
            // 
            // numMaxSize
            // 
            this.numMaxSize.Increment = new decimal(new int[] { 256, 0, 0, 0 });
            this.numMaxSize.Location = new System.Drawing.Point(324, 239);
            this.numMaxSize.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
            this.numMaxSize.Minimum = new decimal(new int[] { 256, 0, 0, 0 });
            this.numMaxSize.Name = "numMaxSize";
            this.numMaxSize.Size = new System.Drawing.Size(58, 22);
            this.numMaxSize.TabIndex = 9;
            this.numMaxSize.Value = new decimal(new int[] { 2048, 0, 0, 0 });
            this.numMaxSize.ValueChanged += new System.EventHandler(this.numMaxSize_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(258, 240);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "Max Size:";
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ChapterMaster.Properties.Resources.Option_Form3;
            this.ClientSize = new System.Drawing.Size(494, 573);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.labHeader);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpSaving);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Activated += new System.EventHandler(this.frmOptions_Activated);
            this.Load += new System.EventHandler(this.frmOptions_Load);
            this.grpSaving.ResumeLayout(false);
            this.grpSaving.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picExample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSize)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpSaving;
        private System.Windows.Forms.RadioButton radPrompt;
        private System.Windows.Forms.RadioButton radOverwrite;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labPadColor;
        private System.Windows.Forms.ColorDialog dlgColor;
        private System.Windows.Forms.PictureBox picExample;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imgsDialog;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.ImageList imagesMedium;
        private System.Windows.Forms.Label labHeader;
        private System.Windows.Forms.Label labMinutes;
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.RadioButton radNoCrop;
        private System.Windows.Forms.RadioButton radCropFromCentre;
        private System.Windows.Forms.RadioButton radCropFromBottom;
        private System.Windows.Forms.RadioButton radCropFromRight;
        private System.Windows.Forms.RadioButton radCropFromLeft;
        private System.Windows.Forms.RadioButton radCropFromTop;
        private System.Windows.Forms.RadioButton radPad;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkDebugging;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.NumericUpDown numMaxSize;
    }
}
