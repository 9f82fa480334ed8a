/*
 * A borderless dialog that collects search text, replacement text and two option flags, and
 * returns them as a SearchObject. The caller can set the header with SetHeader before showing it.
 * Only OK fills SearchInfo, and it does so before setting DialogResult. Cancel only sets the
 * result and leaves SearchInfo as it was. Any press on the form's own client area is reported to
 * Windows as a caption hit, so the whole window can be dragged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ChapterMaster {
    public class frmSearchReplace : Form {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCAPTION = 0x0002;
        private bool DoneIt;
        /// <summary>
        /// Stays null until OK is clicked. Each OK replaces it with a fresh object rather than
        /// updating the old one.
        /// </summary>
        public SearchObject SearchInfo;
        private IContainer components;
        private TextBox txtReplace;
        private ImageList imgsDialog;
        private Button butCancel;
        private ImageList imagesMedium;
        private Button butOK;
        private Label labHeader;
        private Label label2;
        private Label label1;
        private TextBox txtSearch;
        private CheckBox chkMatchCase;
        private CheckBox chkRegularExp;
        public frmSearchReplace() {
            this.InitializeComponent();
        }
        public void SetHeader(string message) {
            this.labHeader.Text = message;
        }
        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_NCHITTEST) {
                // LParam packs screen coordinates, x in the low word and y in the high word. Its
                // low 32 bits are taken as they are, since in a 64-bit process the whole value
                // need not fit an int.
                Point p = this.PointToClient(new Point((int)m.LParam.ToInt64()));
                // Answering HTCAPTION makes Windows treat a drag here like a title-bar drag. Child
                // controls get their own hit-test messages, so buttons and text boxes still take
                // clicks.
                if (ClientRectangle.Contains(p)) {
                    m.Result = (IntPtr)HTCAPTION;
                    return;
                }
            }
            base.WndProc(ref m);
        }
        private void butOK_Click(object sender, EventArgs e) {
            this.SaveAndClose();
        }
        private void SaveAndClose() {
            this.SearchInfo = new SearchObject();
            this.SearchInfo.MatchCase = this.chkMatchCase.Checked;
            this.SearchInfo.RegularExpression = this.chkRegularExp.Checked;
            this.SearchInfo.SearchText = this.txtSearch.Text;
            this.SearchInfo.ReplaceText = this.txtReplace.Text;
            // On a modal form, setting DialogResult closes the dialog. SearchInfo is built first
            // so it is ready when ShowDialog returns.
            this.DialogResult = DialogResult.OK;
        }
        private void frmSearchReplace_Load(object sender, EventArgs e) {
        }
        private void butCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
        private void frmSearchReplace_Activated(object sender, EventArgs e) {
            if (this.DoneIt) return;
            this.DoneIt = true;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSearchReplace));
            this.txtReplace = new TextBox();
            this.imgsDialog = new ImageList(this.components);
            this.butCancel = new Button();
            this.imagesMedium = new ImageList(this.components);
            this.butOK = new Button();
            this.labHeader = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.txtSearch = new TextBox();
            this.chkMatchCase = new CheckBox();
            this.chkRegularExp = new CheckBox();
            this.SuspendLayout();
            this.txtReplace.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtReplace.Location = new Point(0x86, 0x4f);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new Size(0x13b, 0x16);
            this.txtReplace.TabIndex = 2;
            this.imgsDialog.ImageStream = (ImageListStreamer)resources.GetObject("imgsDialog.ImageStream");
            this.imgsDialog.TransparentColor = Color.Transparent;
            this.imgsDialog.Images.SetKeyName(0x00, "OK.png");
            this.imgsDialog.Images.SetKeyName(0x01, "R_OK.png");
            this.imgsDialog.Images.SetKeyName(0x02, "Cancel.png");
            this.imgsDialog.Images.SetKeyName(0x03, "R_Cancel.png");
            this.imgsDialog.Images.SetKeyName(0x04, "Yes.png");
            this.imgsDialog.Images.SetKeyName(0x05, "R_Yes.png");
            this.imgsDialog.Images.SetKeyName(0x06, "No.png");
            this.imgsDialog.Images.SetKeyName(0x07, "R_No.png");
            this.butCancel.BackColor = Color.Transparent;
            this.butCancel.FlatAppearance.BorderSize = 0x00;
            this.butCancel.FlatStyle = FlatStyle.System;
            this.butCancel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.butCancel.ImageIndex = 0x00;
            this.butCancel.Location = new Point(0x11f, 0x92);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(0x45, 0x16);
            this.butCancel.TabIndex = 9;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = false;
            this.butCancel.Click += new EventHandler(this.butCancel_Click);
            this.imagesMedium.ImageStream = (ImageListStreamer)resources.GetObject("imagesMedium.ImageStream");
            this.imagesMedium.TransparentColor = Color.Transparent;
            this.imagesMedium.Images.SetKeyName(0x00, "Blank_Medium.png");
            this.imagesMedium.Images.SetKeyName(0x01, "R_Blank_Medium.png");
            this.butOK.BackColor = Color.Transparent;
            this.butOK.FlatAppearance.BorderSize = 0x00;
            this.butOK.FlatStyle = FlatStyle.System;
            this.butOK.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.butOK.ImageIndex = 0x00;
            this.butOK.Location = new Point(0x9d, 0x92);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(0x45, 0x16);
            this.butOK.TabIndex = 10;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = false;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            this.labHeader.AutoSize = true;
            this.labHeader.BackColor = Color.Transparent;
            this.labHeader.Font = new Font("Tahoma", 17.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labHeader.ForeColor = Color.White;
            this.labHeader.Location = new Point(3, -1);
            this.labHeader.Name = "labHeader";
            this.labHeader.Size = new Size(0xd4, 0x1c);
            this.labHeader.TabIndex = 14;
            this.labHeader.Text = "Search and Replace";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(0x11, 0x51);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x56, 0x10);
            this.label2.TabIndex = 15;
            this.label2.Text = "Replace with:";
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(0x11, 0x35);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x49, 0x10);
            this.label1.TabIndex = 0x11;
            this.label1.Text = "Search for:";
            this.txtSearch.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtSearch.Location = new Point(0x86, 0x33);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(0x13b, 0x16);
            this.txtSearch.TabIndex = 0;
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.BackColor = Color.Transparent;
            this.chkMatchCase.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkMatchCase.ForeColor = Color.White;
            this.chkMatchCase.Location = new Point(0x88, 0x71);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new Size(0x52, 0x11);
            this.chkMatchCase.TabIndex = 0x12;
            this.chkMatchCase.Text = "Match Case";
            this.chkMatchCase.UseVisualStyleBackColor = false;
            this.chkRegularExp.AutoSize = true;
            this.chkRegularExp.BackColor = Color.Transparent;
            this.chkRegularExp.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkRegularExp.ForeColor = Color.White;
            this.chkRegularExp.Location = new Point(0x14b, 0x71);
            this.chkRegularExp.Name = "chkRegularExp";
            this.chkRegularExp.Size = new Size(0x7b, 0x11);
            this.chkRegularExp.TabIndex = 0x13;
            this.chkRegularExp.Text = "Regular Expressions";
            this.chkRegularExp.UseVisualStyleBackColor = false;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ChapterMaster.Properties.Resources.Edit_Chapter3;
            this.ClientSize = new Size(0x1e5, 180);
            this.Controls.Add(this.chkRegularExp);
            this.Controls.Add(this.chkMatchCase);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labHeader);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.txtReplace);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmSearchReplace";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ChapterMaster";
            this.Load += new EventHandler(this.frmSearchReplace_Load);
            this.Activated += new EventHandler(this.frmSearchReplace_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
