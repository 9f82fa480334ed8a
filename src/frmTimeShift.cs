/*
 * Asks for a shift amount and a direction. The amount is checked with frmEditChapter.TryParseTime,
 * so it follows the same HH:MM:SS(.f) rules and can never be negative. The direction is returned
 * separately in AddTime. ShiftTime and AddTime are set only when OK succeeds.
 */
using System;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// Asks how far, and which way, to shift the selected chapters.
    /// </summary>
    public class frmTimeShift : frmDialog
    {
        private readonly TextBox txtShift;
        private readonly RadioButton radForward;

        public TimeSpan ShiftTime { get; private set; }
        public bool AddTime { get; private set; }

        public frmTimeShift() : base("Time Shift", 420, 150)
        {
            this.AddLabel("label1", "Shift by (HH:MM:SS.f):", 17, 53);
            this.txtShift = this.AddTextBox("txtShift", "00:00:00", 180, 50, 120);
            // Both radio buttons sit directly on the form, so they form one group where checking
            // one unchecks the other; Forward starts checked.
            this.radForward = new RadioButton { Name = "radForward", Text = "Forward", Checked = true, Location = new System.Drawing.Point(20, 80), BackColor = System.Drawing.Color.Transparent, ForeColor = System.Drawing.Color.White };
            var radBack = new RadioButton { Name = "radBack", Text = "Back", Location = new System.Drawing.Point(180, 80), BackColor = System.Drawing.Color.Transparent, ForeColor = System.Drawing.Color.White };
            this.Controls.Add(this.radForward);
            this.Controls.Add(radBack);
            // DialogResult.None keeps the dialog open when the text does not parse.
            this.AcceptButton = this.AddButton("butOK", "OK", 125, 118, DialogResult.None, this.butOK_Click);
            this.AddButton("butCancel", "Cancel", 220, 118, DialogResult.Cancel, null);
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            if (!frmEditChapter.TryParseTime(this.txtShift.Text, out TimeSpan shift))
            {
                // The dialog stays open with the typed text.
                MessageBox.Show("Please type the shift as HH:MM:SS, with tenths of a second if you like (00:00:02.5).", "Invalid time");
                return;
            }
            this.ShiftTime = shift;
            // AddTime is true for Forward and false once Back is checked.
            this.AddTime = this.radForward.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
