/*
 * Builds a resized final image from a ModImage's source picture by a chosen crop or pad, can draw
 * a shadowed title on it, and shows a scaled preview in a borderless modal dialog. Every crop, pad
 * colour, font, colour or position change rebuilds the final bitmap through ShowNoTextSample,
 * which also blanks the image's title fields. While superimposing is on, ApplyText then draws the
 * title back onto that bitmap, and both methods save the final file each time. Setup runs once, on
 * the first Activated, after the constructor has captured the image's original title and bitmap.
 * OK writes the chosen crop, font, colour, position and text onto the shared ModImage, and Cancel
 * puts the captured values back.
 */
namespace ChapterMaster
{
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class frmImageImport : Form
    {
        /// <summary>
        /// The caller's image, changed in place by every preview and by OK and Cancel.
        /// </summary>
        private ModImage myModImage;
        /// <summary>
        /// The crop style picked by the radio buttons. ShowNoTextSample reads it to build the
        /// image, and OK stores it as the image's CropStyle.
        /// </summary>
        private Options.ImageGrabOptions myGrabChoice;
        /// <summary>
        /// Window message and hit-test result used by WndProc to let the borderless form be
        /// dragged.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCAPTION = 2;
        /// <summary>
        /// Set on the first Activated, so setup runs only once even though Activated fires again
        /// each time the form regains focus, for example after the colour or font dialog closes.
        /// </summary>
        private bool DoneIt;

        private System.ComponentModel.IContainer components;
        private RadioButton radPad;
        private RadioButton radCropFromTop;
        private Label label1;
        private Label labPadColor;
        private ColorDialog dlgColor;
        private PictureBox picExample;
        private ImageList imageList1;
        private ImageList imgsDialog;
        private Button butOK;
        private ImageList imagesMedium;
        private Label labHeader;
        private RadioButton radCropFromLeft;
        private RadioButton radCropFromRight;
        private RadioButton radCropFromBottom;
        private TextBox txtTitle;
        private Label labTextPosition;
        private Button butApplyText;
        private RadioButton radCropFromCentre;
        private Button butClearText;
        private ComboBox cboTextPos;
        private RadioButton radNoCrop;
        private Button butCancel;
        private CheckBox chkSuperimpose;
        private FontDialog dlgFont;
        private Button butChangeFont;
        private Button butFontColor;

        /// <summary>
        /// Title font and colour used by every ApplyText call. The constructor replaces these
        /// defaults when the image already has a font or colour.
        /// </summary>
        private Font myCurrentFont = new Font("Times New Roman", 18, FontStyle.Bold);
        private Color myCurrentFontColor = Color.White;

        // What the image held when the dialog opened, put back on Cancel.
        private string myOriginalText;
        private Font myOriginalFont;
        private Color myOriginalColor;
        private Globals.TextPositions myOriginalPosition;
        private Image myOriginalFinal;

        /// <summary>
        /// Only builds the controls. ModifiedImage stays null until it is assigned.
        /// </summary>
        public frmImageImport()
        {
            InitializeComponent();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event wiring and starting state. "No cropping" starts checked, and the title controls
        /// start disabled until the superimpose box is ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImageImport));
            this.radPad = new System.Windows.Forms.RadioButton();
            this.radCropFromTop = new System.Windows.Forms.RadioButton();
            this.picExample = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labPadColor = new System.Windows.Forms.Label();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imgsDialog = new System.Windows.Forms.ImageList(this.components);
            this.butOK = new System.Windows.Forms.Button();
            this.imagesMedium = new System.Windows.Forms.ImageList(this.components);
            this.labHeader = new System.Windows.Forms.Label();
            this.radCropFromLeft = new System.Windows.Forms.RadioButton();
            this.radCropFromRight = new System.Windows.Forms.RadioButton();
            this.radCropFromBottom = new System.Windows.Forms.RadioButton();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.labTextPosition = new System.Windows.Forms.Label();
            this.butApplyText = new System.Windows.Forms.Button();
            this.radCropFromCentre = new System.Windows.Forms.RadioButton();
            this.butClearText = new System.Windows.Forms.Button();
            this.cboTextPos = new System.Windows.Forms.ComboBox();
            this.radNoCrop = new System.Windows.Forms.RadioButton();
            this.butCancel = new System.Windows.Forms.Button();
            this.chkSuperimpose = new System.Windows.Forms.CheckBox();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.butChangeFont = new System.Windows.Forms.Button();
            this.butFontColor = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picExample)).BeginInit();
            this.SuspendLayout();
            // 
            // radPad
            // 
            this.radPad.AutoSize = true;
            this.radPad.BackColor = System.Drawing.Color.Transparent;
            this.radPad.ForeColor = System.Drawing.Color.White;
            this.radPad.Location = new System.Drawing.Point(287, 212);
            this.radPad.Name = "radPad";
            this.radPad.Size = new System.Drawing.Size(130, 18);
            this.radPad.TabIndex = 7;
            this.radPad.Text = "Pad with solid color";
            this.radPad.UseVisualStyleBackColor = false;
            this.radPad.CheckedChanged += new System.EventHandler(this.radPad_CheckedChanged);
            // 
            // radCropFromTop
            // 
            this.radCropFromTop.AutoSize = true;
            this.radCropFromTop.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromTop.ForeColor = System.Drawing.Color.White;
            this.radCropFromTop.Location = new System.Drawing.Point(287, 82);
            this.radCropFromTop.Name = "radCropFromTop";
            this.radCropFromTop.Size = new System.Drawing.Size(102, 18);
            this.radCropFromTop.TabIndex = 2;
            this.radCropFromTop.Text = "Crop from top";
            this.radCropFromTop.UseVisualStyleBackColor = false;
            this.radCropFromTop.CheckedChanged += new System.EventHandler(this.radCrop_CheckedChanged);
            // 
            // picExample
            // 
            this.picExample.Location = new System.Drawing.Point(22, 44);
            this.picExample.Name = "picExample";
            this.picExample.Size = new System.Drawing.Size(220, 220);
            this.picExample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picExample.TabIndex = 8;
            this.picExample.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(318, 242);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 28);
            this.label1.TabIndex = 7;
            this.label1.Text = "Pad color\r\n(click square to change)";
            // 
            // labPadColor
            // 
            this.labPadColor.BackColor = System.Drawing.Color.White;
            this.labPadColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labPadColor.Location = new System.Drawing.Point(287, 243);
            this.labPadColor.Name = "labPadColor";
            this.labPadColor.Size = new System.Drawing.Size(25, 25);
            this.labPadColor.TabIndex = 6;
            this.labPadColor.Click += new System.EventHandler(this.labPadColor_Click);
            // 
            // dlgColor
            // 
            this.dlgColor.Color = System.Drawing.Color.White;
            this.dlgColor.FullOpen = true;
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
            this.butOK.Location = new System.Drawing.Point(132, 434);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(69, 22);
            this.butOK.TabIndex = 13;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = false;
            this.butOK.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            this.butOK.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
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
            this.labHeader.Text = "Image Import";
            // 
            // radCropFromLeft
            // 
            this.radCropFromLeft.AutoSize = true;
            this.radCropFromLeft.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromLeft.ForeColor = System.Drawing.Color.White;
            this.radCropFromLeft.Location = new System.Drawing.Point(287, 108);
            this.radCropFromLeft.Name = "radCropFromLeft";
            this.radCropFromLeft.Size = new System.Drawing.Size(101, 18);
            this.radCropFromLeft.TabIndex = 3;
            this.radCropFromLeft.Text = "Crop from left";
            this.radCropFromLeft.UseVisualStyleBackColor = false;
            this.radCropFromLeft.CheckedChanged += new System.EventHandler(this.radCropFromLeft_CheckedChanged);
            // 
            // radCropFromRight
            // 
            this.radCropFromRight.AutoSize = true;
            this.radCropFromRight.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromRight.ForeColor = System.Drawing.Color.White;
            this.radCropFromRight.Location = new System.Drawing.Point(287, 134);
            this.radCropFromRight.Name = "radCropFromRight";
            this.radCropFromRight.Size = new System.Drawing.Size(108, 18);
            this.radCropFromRight.TabIndex = 4;
            this.radCropFromRight.Text = "Crop from right";
            this.radCropFromRight.UseVisualStyleBackColor = false;
            this.radCropFromRight.CheckedChanged += new System.EventHandler(this.radCropFromRight_CheckedChanged);
            // 
            // radCropFromBottom
            // 
            this.radCropFromBottom.AutoSize = true;
            this.radCropFromBottom.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromBottom.ForeColor = System.Drawing.Color.White;
            this.radCropFromBottom.Location = new System.Drawing.Point(287, 160);
            this.radCropFromBottom.Name = "radCropFromBottom";
            this.radCropFromBottom.Size = new System.Drawing.Size(124, 18);
            this.radCropFromBottom.TabIndex = 5;
            this.radCropFromBottom.Text = "Crop from bottom";
            this.radCropFromBottom.UseVisualStyleBackColor = false;
            this.radCropFromBottom.CheckedChanged += new System.EventHandler(this.radCropFromBottom_CheckedChanged);
            // 
            // txtTitle
            // 
            this.txtTitle.Enabled = false;
            this.txtTitle.Location = new System.Drawing.Point(22, 326);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(435, 22);
            this.txtTitle.TabIndex = 8;
            // 
            // labTextPosition
            // 
            this.labTextPosition.AutoSize = true;
            this.labTextPosition.BackColor = System.Drawing.Color.Transparent;
            this.labTextPosition.Enabled = false;
            this.labTextPosition.ForeColor = System.Drawing.Color.White;
            this.labTextPosition.Location = new System.Drawing.Point(19, 359);
            this.labTextPosition.Name = "labTextPosition";
            this.labTextPosition.Size = new System.Drawing.Size(79, 14);
            this.labTextPosition.TabIndex = 21;
            this.labTextPosition.Text = "Text Position";
            // 
            // butApplyText
            // 
            this.butApplyText.BackColor = System.Drawing.Color.Transparent;
            this.butApplyText.Enabled = false;
            this.butApplyText.FlatAppearance.BorderSize = 0;
            this.butApplyText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butApplyText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butApplyText.ImageIndex = 0;
            this.butApplyText.Location = new System.Drawing.Point(309, 359);
            this.butApplyText.Name = "butApplyText";
            this.butApplyText.Size = new System.Drawing.Size(69, 22);
            this.butApplyText.TabIndex = 11;
            this.butApplyText.Text = "Apply";
            this.butApplyText.UseVisualStyleBackColor = false;
            this.butApplyText.Click += new System.EventHandler(this.butCustomText_Click);
            // 
            // radCropFromCentre
            // 
            this.radCropFromCentre.AutoSize = true;
            this.radCropFromCentre.BackColor = System.Drawing.Color.Transparent;
            this.radCropFromCentre.ForeColor = System.Drawing.Color.White;
            this.radCropFromCentre.Location = new System.Drawing.Point(287, 186);
            this.radCropFromCentre.Name = "radCropFromCentre";
            this.radCropFromCentre.Size = new System.Drawing.Size(119, 18);
            this.radCropFromCentre.TabIndex = 6;
            this.radCropFromCentre.Text = "Crop from center";
            this.radCropFromCentre.UseVisualStyleBackColor = false;
            this.radCropFromCentre.CheckedChanged += new System.EventHandler(this.radCropFromCentre_CheckedChanged);
            // 
            // butClearText
            // 
            this.butClearText.BackColor = System.Drawing.Color.Transparent;
            this.butClearText.Enabled = false;
            this.butClearText.FlatAppearance.BorderSize = 0;
            this.butClearText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butClearText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butClearText.ImageIndex = 0;
            this.butClearText.Location = new System.Drawing.Point(388, 359);
            this.butClearText.Name = "butClearText";
            this.butClearText.Size = new System.Drawing.Size(69, 22);
            this.butClearText.TabIndex = 12;
            this.butClearText.Text = "Clear";
            this.butClearText.UseVisualStyleBackColor = false;
            this.butClearText.Click += new System.EventHandler(this.butClearText_Click);
            // 
            // cboTextPos
            // 
            this.cboTextPos.Enabled = false;
            this.cboTextPos.FormattingEnabled = true;
            this.cboTextPos.Location = new System.Drawing.Point(104, 358);
            this.cboTextPos.Name = "cboTextPos";
            this.cboTextPos.Size = new System.Drawing.Size(133, 22);
            this.cboTextPos.TabIndex = 10;
            this.cboTextPos.SelectedIndexChanged += new System.EventHandler(this.cboTextPos_SelectedIndexChanged);
            // 
            // radNoCrop
            // 
            this.radNoCrop.AutoSize = true;
            this.radNoCrop.BackColor = System.Drawing.Color.Transparent;
            this.radNoCrop.Checked = true;
            this.radNoCrop.ForeColor = System.Drawing.Color.White;
            this.radNoCrop.Location = new System.Drawing.Point(287, 58);
            this.radNoCrop.Name = "radNoCrop";
            this.radNoCrop.Size = new System.Drawing.Size(91, 18);
            this.radNoCrop.TabIndex = 1;
            this.radNoCrop.TabStop = true;
            this.radNoCrop.Text = "No cropping";
            this.radNoCrop.UseVisualStyleBackColor = false;
            this.radNoCrop.CheckedChanged += new System.EventHandler(this.radNoCrop_CheckedChanged);
            // 
            // butCancel
            // 
            this.butCancel.BackColor = System.Drawing.Color.Transparent;
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.FlatAppearance.BorderSize = 0;
            this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.ImageIndex = 0;
            this.butCancel.Location = new System.Drawing.Point(264, 434);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(69, 22);
            this.butCancel.TabIndex = 29;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = false;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // chkSuperimpose
            // 
            this.chkSuperimpose.AutoSize = true;
            this.chkSuperimpose.BackColor = System.Drawing.Color.Transparent;
            this.chkSuperimpose.ForeColor = System.Drawing.Color.White;
            this.chkSuperimpose.Location = new System.Drawing.Point(22, 293);
            this.chkSuperimpose.Name = "chkSuperimpose";
            this.chkSuperimpose.Size = new System.Drawing.Size(214, 18);
            this.chkSuperimpose.TabIndex = 30;
            this.chkSuperimpose.Text = "Superimpose a title on the image?";
            this.chkSuperimpose.UseVisualStyleBackColor = false;
            this.chkSuperimpose.CheckedChanged += new System.EventHandler(this.chkSuperimpose_CheckedChanged);
            // 
            // dlgFont
            // 
            this.dlgFont.Font = new System.Drawing.Font("Times New Roman", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dlgFont.FontMustExist = true;
            this.dlgFont.MinSize = 6;
            // 
            // butChangeFont
            // 
            this.butChangeFont.BackColor = System.Drawing.Color.Transparent;
            this.butChangeFont.Enabled = false;
            this.butChangeFont.FlatAppearance.BorderSize = 0;
            this.butChangeFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butChangeFont.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butChangeFont.ImageIndex = 0;
            this.butChangeFont.Location = new System.Drawing.Point(22, 388);
            this.butChangeFont.Name = "butChangeFont";
            this.butChangeFont.Size = new System.Drawing.Size(120, 22);
            this.butChangeFont.TabIndex = 32;
            this.butChangeFont.Text = "Change Font";
            this.butChangeFont.UseVisualStyleBackColor = false;
            this.butChangeFont.Click += new System.EventHandler(this.butChangeFont_Click);
            // 
            // butFontColor
            // 
            this.butFontColor.BackColor = System.Drawing.Color.Transparent;
            this.butFontColor.Enabled = false;
            this.butFontColor.FlatAppearance.BorderSize = 0;
            this.butFontColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butFontColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butFontColor.ImageIndex = 0;
            this.butFontColor.Location = new System.Drawing.Point(148, 389);
            this.butFontColor.Name = "butFontColor";
            this.butFontColor.Size = new System.Drawing.Size(120, 22);
            this.butFontColor.TabIndex = 33;
            this.butFontColor.Text = "Change Color";
            this.butFontColor.UseVisualStyleBackColor = false;
            this.butFontColor.Click += new System.EventHandler(this.butFontColor_Click);
            // 
            // frmImageImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ChapterMaster.Properties.Resources.Option_Form3;
            this.ClientSize = new System.Drawing.Size(494, 480);
            this.Controls.Add(this.butFontColor);
            this.Controls.Add(this.butChangeFont);
            this.Controls.Add(this.chkSuperimpose);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.radNoCrop);
            this.Controls.Add(this.cboTextPos);
            this.Controls.Add(this.butClearText);
            this.Controls.Add(this.radCropFromCentre);
            this.Controls.Add(this.butApplyText);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.labTextPosition);
            this.Controls.Add(this.radCropFromBottom);
            this.Controls.Add(this.radCropFromRight);
            this.Controls.Add(this.radCropFromLeft);
            this.Controls.Add(this.labPadColor);
            this.Controls.Add(this.picExample);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labHeader);
            this.Controls.Add(this.radCropFromTop);
            this.Controls.Add(this.radPad);
            this.Controls.Add(this.butOK);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmImageImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.frmImageImport_Load);
            this.Activated += new System.EventHandler(this.frmImageImport_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.picExample)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The image is shared with the caller, so the caller sees each change as soon as it is
        /// made.
        /// </summary>
        public ModImage ModifiedImage { get => myModImage; set => myModImage = value; }

        /// <summary>
        /// Lists every text position except Undefined and selects the image's current position.
        /// Underscores become spaces here, and OK and ApplyText turn them back into underscores
        /// before Enum.Parse. If nothing matches, the first entry is selected.
        /// </summary>
        private void FillTextPositions()
        {
            int j = 0;
            cboTextPos.Items.Clear();

            foreach (Globals.TextPositions b in Enum.GetValues(typeof(Globals.TextPositions)))
            {
                // Compared by name, so no Undefined member need exist for this to compile.
                if (b.ToString() == "Undefined") continue;
                cboTextPos.Items.Add(b.ToString().Replace('_', ' '));
                if (myModImage.SuperPosition.ToString() == b.ToString())
                {
                    j = cboTextPos.Items.Count - 1;
                }
            }
            // Setting the index fires cboTextPos_SelectedIndexChanged. That only redraws once
            // superimposing is on, which Activated sets afterwards.
            cboTextPos.SelectedIndex = j;
        }

        /// <summary>
        /// Captures the image's title, font, colour, position and final bitmap before any preview
        /// runs, because ShowNoTextSample blanks those fields on the shared image. The text box is
        /// seeded here so the saved title can be redrawn when Activated ticks the superimpose box.
        /// </summary>
        public frmImageImport(ModImage modImage)
        {
            InitializeComponent();

            ModifiedImage = modImage;
            myOriginalText = modImage.SuperText;
            myOriginalFont = modImage.SuperFont;
            myOriginalColor = modImage.SuperColor;
            myOriginalPosition = modImage.SuperPosition;
            myOriginalFinal = modImage.FinalBitmap;
            if (!string.IsNullOrEmpty(modImage.SuperText))
            {
                txtTitle.Text = modImage.SuperText;
            }

            // With no stored colour, the white default stays in use.
            if (!modImage.SuperColor.IsEmpty)
            {
                myCurrentFontColor = modImage.SuperColor;
            }

            if (modImage.SuperFont != null)
            {
                myCurrentFont = modImage.SuperFont;
            }
        } // constructor

        /// <summary>
        /// The pad colour goes into the global options, so it carries over to later imports. The
        /// sample is then rebuilt with it, and the title drawn again while superimposing is on.
        /// </summary>
        private void labPadColor_Click(object sender, EventArgs e)
        {
            if (dlgColor.ShowDialog() != DialogResult.OK) return;
            labPadColor.BackColor = dlgColor.Color;
            Globals.MyOptions.PadColor = dlgColor.Color;
            ShowNoTextSample();
            if (chkSuperimpose.Checked)
            {
                ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
            }
        }

        private void frmImageImport_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds FinalBitmap from SourceBitmap for the current crop choice, clears the title
        /// fields, saves the final file and shows a copy scaled to the picture box. Any exception
        /// is caught and ignored, so the previous preview stays on screen.
        /// </summary>
        private void ShowNoTextSample()
        {
            try
            {
                if (ModifiedImage == null) return;

                // Set superimposed text to blank
                ModifiedImage.SuperPosition = Globals.TextPositions.BottomCenter;
                ModifiedImage.SuperText = "";
                ModifiedImage.SuperFont = null;
                ModifiedImage.SuperColor = Color.Black;

                Image bmp;
                Image img = ModifiedImage.SourceBitmap;
                // finalSize ends up as the smallest of ImageSize, the width and the height. For
                // example, with ImageSize 200: a 150×100 source gives 150 and then 100; 100×150
                // gives 100; 300×120 gives 120; 250×250 stays 200.
                int finalSize = Globals.MyOptions.ImageSize;
                if (img.Width < Globals.MyOptions.ImageSize) finalSize = img.Width;
                if (img.Height < Globals.MyOptions.ImageSize && img.Height < img.Width) finalSize = img.Height;

                switch (myGrabChoice)
                {
                    case Options.ImageGrabOptions.NoCropping:
                        // Landscape or square sources pass Dimensions.Height and portrait ones
                        // pass Dimensions.Width. So the shorter side is the one passed with
                        // finalSize, and no crop follows.
                        if (img.Width >= img.Height)
                        {
                            bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Height);
                        }
                        else
                        {
                            bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Width);
                        }
                        ModifiedImage.FinalBitmap = bmp;

                        break;
                    // Top and bottom anchors pass Dimensions.Width before cropping to
                    // finalSize×finalSize. Left and right pass Dimensions.Height. Centre passes
                    // Width.
                    case Options.ImageGrabOptions.CropFromTop:
                        bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Width);
                        ModifiedImage.FinalBitmap = ImageTools.Crop(bmp, finalSize, finalSize, ImageTools.AnchorPosition.Top);

                        break;
                    case Options.ImageGrabOptions.CropFromLeft:
                        bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Height);
                        ModifiedImage.FinalBitmap = ImageTools.Crop(bmp, finalSize, finalSize, ImageTools.AnchorPosition.Left);

                        break;
                    case Options.ImageGrabOptions.CropFromRight:
                        bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Height);
                        ModifiedImage.FinalBitmap = ImageTools.Crop(bmp, finalSize, finalSize, ImageTools.AnchorPosition.Right);

                        break;
                    case Options.ImageGrabOptions.CropFromBottom:
                        bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Width);
                        ModifiedImage.FinalBitmap = ImageTools.Crop(bmp, finalSize, finalSize, ImageTools.AnchorPosition.Bottom);

                        break;
                    case Options.ImageGrabOptions.CropFromCentre:
                        bmp = ImageTools.ConstrainProportions(img, finalSize, ImageTools.Dimensions.Width);
                        ModifiedImage.FinalBitmap = ImageTools.Crop(bmp, finalSize, finalSize, ImageTools.AnchorPosition.Centre);

                        break;
                    case Options.ImageGrabOptions.Pad:
                        // No point in scaling!
                        ModifiedImage.FinalBitmap = ImageTools.FixedSize(img, finalSize, finalSize, Globals.MyOptions.PadColor);

                        break;
                }

                // Save to disk to be sure it is there
                if (!ModifiedImage.SaveFinal())
                {
                    MessageBox.Show("Unable to save " + ModifiedImage.FinalImagePath +
                        "\r\n\r\n" + ModifiedImage.LastError, "Error");
                }

                // Resize to our sample picture box
                picExample.Image = ImageTools.FixedSize(ModifiedImage.FinalBitmap, picExample.Width, picExample.Height, Color.Black);
                // Lets the picture box repaint now, while a radio or checkbox handler is still
                // running.
                Application.DoEvents();
            }
            catch
            { }

        }
        /// <summary>
        /// Copies the dialog's choices onto the image and closes the dialog with OK. The stored
        /// text is the raw box text, with any '^' left as typed. ApplyText only expands '^' in the
        /// copy it draws.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            // At this point, write the selected cropping option to our ModifiedImage

            if (!chkSuperimpose.Checked)
            {
                // With superimposing off, the saved title is an empty string.
                txtTitle.Text = "";
            }

            myModImage.CropStyle = myGrabChoice;
            myModImage.SuperFont = myCurrentFont;
            myModImage.SuperColor = myCurrentFontColor;

            // Turns the listed name back into the enum name, for example "Bottom Center" into
            // BottomCenter.
            string pos = ((string)cboTextPos.SelectedItem).Replace(' ', '_');
            var superPosition = (Globals.TextPositions)Enum.Parse(typeof(Globals.TextPositions), pos);
            myModImage.SuperPosition = superPosition;
            myModImage.SuperText = txtTitle.Text;
            ModifiedImage.Superimpose = chkSuperimpose.Checked;

            // continue processing

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The previews have changed the caller's image and its final file, so Cancel puts back
        /// the title and the picture it held when the dialog opened.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            myModImage.SuperText = myOriginalText;
            myModImage.SuperFont = myOriginalFont;
            myModImage.SuperColor = myOriginalColor;
            myModImage.SuperPosition = myOriginalPosition;
            myModImage.FinalBitmap = myOriginalFinal;
            myModImage.SaveFinal();
        }

        private void butOK_MouseEnter(object sender, EventArgs e)
        {
            butOK.Image = imgsDialog.Images[1];
        }

        private void butOK_MouseLeave(object sender, EventArgs e)
        {
            butOK.Image = imgsDialog.Images[0];
        }

        protected override void WndProc(ref Message m)
        {
            // Hits over child controls go to those controls, so only the form's own surface acts
            // as a drag handle. Returning HTCAPTION makes Windows treat a press there as a press
            // on a title bar, which the form lacks because its border style is None.
            if (m.Msg == WM_NCHITTEST)
            {
                // LParam packs the screen x and y into its low and high words, and the Point(int)
                // constructor splits them the same way. Only its low 32 bits are taken, since in a
                // 64-bit process the whole value need not fit an int.
                var pos = this.PointToClient(new System.Drawing.Point((int)m.LParam.ToInt64()));
                if (this.ClientRectangle.Contains(pos))
                {
                    m.Result = new System.IntPtr(HTCAPTION);
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Shared highlight handlers. Any sender that is not a Button is ignored.
        /// </summary>
        private void Button_MouseEnter(object sender, EventArgs e)
        {
            if (!(sender is Button)) return;
            Globals.HighlightButton((Button)sender);
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            if (!(sender is Button)) return;
            Globals.UnHighlightButton((Button)sender);
        }

        /// <summary>
        /// Each radio fires CheckedChanged both when it is cleared and when it is set. Only the
        /// newly checked one acts: it records its choice, rebuilds the plain image, then redraws
        /// the title if superimposing is on.
        /// </summary>
        private void radNoCrop_CheckedChanged(object sender, EventArgs e)
        {
            if (radNoCrop.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.NoCropping;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        /// <summary>
        /// Wired only to the "Crop from top" radio.
        /// </summary>
        private void radCrop_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromTop.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.CropFromTop;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        /// <summary>
        /// Pad keeps the whole source and fills the spare area with the pad colour.
        /// </summary>
        private void radPad_CheckedChanged(object sender, EventArgs e)
        {
            if (radPad.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.Pad;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        private void radCropFromLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromLeft.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.CropFromLeft;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        private void radCropFromRight_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromRight.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.CropFromRight;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        private void radCropFromBottom_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromBottom.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.CropFromBottom;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        private void radCropFromCentre_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromCentre.Checked)
            {
                myGrabChoice = Options.ImageGrabOptions.CropFromCentre;
                ShowNoTextSample();
                if (chkSuperimpose.Checked)
                {
                    ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
                }
            }
        }

        /// <summary>
        /// First-activation setup, in an order that matters. The position list is filled first,
        /// because checking a radio runs ShowNoTextSample, which resets SuperPosition to
        /// BottomCenter. The crop choice comes from the global options unless the image already has
        /// a CropStyle.
        /// </summary>
        private void frmImageImport_Activated(object sender, EventArgs e)
        {
            if (!DoneIt)
            {
                DoneIt = true;
                FillTextPositions();
                labPadColor.BackColor = Globals.MyOptions.PadColor;
                // use previous setting, if it exists
                myGrabChoice = Globals.MyOptions.ImageGrab;
                if (myModImage.CropStyle != Options.ImageGrabOptions.Undefined)
                {
                    myGrabChoice = myModImage.CropStyle;
                }
                // Set the option
                switch (myGrabChoice)
                {
                    // The radio for NoCropping is already checked from the designer, so setting it
                    // again fires no event. The explicit ShowNoTextSample below builds the image
                    // for that case.
                    case Options.ImageGrabOptions.NoCropping:
                        radNoCrop.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromTop:
                        radCropFromTop.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromLeft:
                        radCropFromLeft.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromRight:
                        radCropFromRight.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromBottom:
                        radCropFromBottom.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromCentre:
                        radCropFromCentre.Checked = true;
                        break;
                    case Options.ImageGrabOptions.Pad:
                        radPad.Checked = true;
                        break;
                }

                ShowNoTextSample();
                // If the saved image had superimposing on, this fires
                // chkSuperimpose_CheckedChanged, which redraws the saved title with the saved
                // font, colour and position.
                chkSuperimpose.Checked = ModifiedImage.Superimpose;
            }
        }

        private void butCustomText_Click(object sender, EventArgs e)
        {
            ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
        }

        /// <summary>
        /// Rebuilds the plain image, then draws the title onto FinalBitmap in place and records the
        /// text, font, colour and position on the image. Empty text or a null image stops after the
        /// rebuild, leaving the untitled preview.
        /// </summary>
        private void ApplyText(string drawString, Font drawFont, Color textColor, Color shadowColor)
        {
            // First show the sample with no text
            ShowNoTextSample();
            if (string.IsNullOrEmpty(drawString)) return;
            if (ModifiedImage == null) return;
            if (drawString.IndexOf('^') >= 0)
            {
                // Each '^' becomes a blank line between two lines of text, for example "A^B"
                // becomes A, an empty line, then B.
                drawString = drawString.Replace("^", "\r\n\r\n");
            }

            string pos = ((string)cboTextPos.SelectedItem).Replace(' ', '_');
            var superPosition = (Globals.TextPositions)Enum.Parse(typeof(Globals.TextPositions), pos);
            ModifiedImage.SuperPosition = superPosition;
            ModifiedImage.SuperText = drawString;
            ModifiedImage.SuperFont = drawFont;
            ModifiedImage.SuperColor = textColor;

            var image = ModifiedImage.FinalBitmap;
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                SolidBrush drawBrush = new SolidBrush(textColor);
                SolidBrush shadowBrush = new SolidBrush(shadowColor);

                var format = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Near,
                    Trimming = StringTrimming.None,
                    FormatFlags = StringFormatFlags.NoClip
                };
                // The text box is inset 8 pixels on each side. The shadow box is the same size but
                // one pixel lower and further right. For a 200×200 image these are 184×184 at
                // (8,8) and (9,9).
                var rect = new Rectangle(new Point(8, 8), new Size(image.Size.Width - 16, image.Size.Height - 16));
                var rect2 = new Rectangle(new Point(9, 9), new Size(image.Size.Width - 16, image.Size.Height - 16));

                // Alignment sets the horizontal placement and LineAlignment the vertical one. Any
                // position not listed throws, and that exception is not caught here.
                switch (superPosition)
                {
                    case Globals.TextPositions.TopCenter:
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case Globals.TextPositions.TopLeft:
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case Globals.TextPositions.TopRight:
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case Globals.TextPositions.MiddleCenter:
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        break;
                    case Globals.TextPositions.MiddleLeft:
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;
                        break;
                    case Globals.TextPositions.MiddleRight:
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;
                        break;
                    case Globals.TextPositions.BottomCenter:
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    case Globals.TextPositions.BottomLeft:
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    case Globals.TextPositions.BottomRight:
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The shadow is drawn first so the main text lands on top of it, leaving a
                // one-pixel dark edge below and to the right.
                graphics.DrawString(drawString, drawFont, shadowBrush, rect2, format);
                graphics.DrawString(drawString, drawFont, drawBrush, rect, format);

                graphics.Dispose();
                drawBrush.Dispose();
                shadowBrush.Dispose();
                format.Dispose();
                // The preview is a scaled copy, and the saved file holds the full-size bitmap with
                // the title.
                picExample.Image = ImageTools.FixedSize(image, picExample.Size.Width, picExample.Size.Height, Color.Black);
                if (!ModifiedImage.SaveFinal())
                {
                    MessageBox.Show("Unable to save " + ModifiedImage.FinalImagePath +
                    "\r\n\r\n", "Error");
                }
            }
        }

        /// <summary>
        /// Shows the untitled image and blanks the title fields, but leaves the text box and
        /// superimpose box as they are.
        /// </summary>
        private void butClearText_Click(object sender, EventArgs e)
        {
            ShowNoTextSample();
        }

        /// <summary>
        /// Enables or disables every title control together. Ticking the box draws the current
        /// title, and unticking it rebuilds the plain image.
        /// </summary>
        private void chkSuperimpose_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSuperimpose.Checked)
            {
                txtTitle.Enabled = true;
                labTextPosition.Enabled = true;
                cboTextPos.Enabled = true;
                butApplyText.Enabled = true;
                butClearText.Enabled = true;
                butChangeFont.Enabled = true;
                butFontColor.Enabled = true;

                ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
            }
            else
            {
                txtTitle.Enabled = false;
                labTextPosition.Enabled = false;
                cboTextPos.Enabled = false;
                butApplyText.Enabled = false;
                butClearText.Enabled = false;
                butChangeFont.Enabled = false;
                butFontColor.Enabled = false;

                ShowNoTextSample();
            }
        }

        /// <summary>
        /// The dialog opens on its own font, not on myCurrentFont. Cancel keeps the current font.
        /// </summary>
        private void butChangeFont_Click(object sender, EventArgs e)
        {
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                myCurrentFont = dlgFont.Font;
                ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
            }
        }

        /// <summary>
        /// Redraws at the newly selected position. While superimposing is off, the choice is only
        /// read later, by OK.
        /// </summary>
        private void cboTextPos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (chkSuperimpose.Checked)
            {
                ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
            }
        }

        /// <summary>
        /// Shares dlgColor with the pad colour picker. Seeding it with the title colour makes the
        /// dialog open on that colour.
        /// </summary>
        private void butFontColor_Click(object sender, EventArgs e)
        {
            dlgColor.Color = myCurrentFontColor;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                myCurrentFontColor = dlgColor.Color;
                ApplyText(txtTitle.Text, myCurrentFont, myCurrentFontColor, Color.Black);
            }
        }
    }
}
