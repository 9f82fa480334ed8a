/*
 * A borderless dialog for one chapter's time and title. The constructor fills both boxes, and OK
 * checks the time before it copies the time and title into ChapTime and ChapText and closes with
 * OK. Until then the two properties keep the values passed in, so after Cancel they still hold the
 * originals. TryParseTime holds the time rules and is also used by frmTimeShift.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// Adds or edits one chapter: its time, typed as HH:MM:SS(.f), and its title.
    /// </summary>
    public class frmEditChapter : frmDialog
    {
        private readonly TextBox txtTime;
        private readonly TextBox txtTitle;
        private readonly Button butOK;
        /// <summary>
        /// The exact time the dialog opened with and the text shown for it; if the box still holds
        /// that text, the original TimeSpan is kept rather than whatever the shown text would parse
        /// to.
        /// </summary>
        private readonly TimeSpan myInitialTime;
        private readonly string myInitialText;

        public TimeSpan ChapTime { get; private set; }
        public string ChapText { get; private set; }

        public frmEditChapter() : this(TimeSpan.Zero, "")
        {
        }

        public frmEditChapter(TimeSpan time, string title) : base("Edit Chapter", 485, 150)
        {
            this.myInitialTime = time;
            this.myInitialText = Globals.TimeCode(time, 3);
            this.ChapTime = time;
            this.ChapText = title;
            this.AddLabel("label1", "Time (HH:MM:SS.f):", 17, 53);
            this.txtTime = this.AddTextBox("txtTime", this.myInitialText, 160, 50, 120);
            this.AddLabel("label2", "Title:", 17, 83);
            this.txtTitle = this.AddTextBox("txtTitle", title, 160, 80, 300);
            // OK carries DialogResult.None so a click does not close the dialog by itself;
            // butOK_Click sets the result only after the time is accepted.
            this.butOK = this.AddButton("butOK", "OK", 157, 118, DialogResult.None, this.butOK_Click);
            this.AddButton("butCancel", "Cancel", 287, 118, DialogResult.Cancel, null);
            // Enter runs the same check as clicking OK.
            this.AcceptButton = this.butOK;
        }

        /// <summary>
        /// While more chapters follow in a multiple edit, OK reads "Next".
        /// </summary>
        public void ShowNext(bool more)
        {
            this.butOK.Text = more ? "Next" : "OK";
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            TimeSpan time = this.myInitialTime;
            // The box is compared after trimming, so an untouched time that only gained spaces
            // skips parsing; a changed one must pass TryParseTime.
            if (this.txtTime.Text.Trim() != this.myInitialText && !TryParseTime(this.txtTime.Text, out time))
            {
                MessageBox.Show("Please type the time as HH:MM:SS, with tenths of a second if you like (00:12:30.5).", "Invalid time");
                // Returning leaves the dialog open with the typed text so it can be corrected.
                return;
            }
            this.ChapTime = time;
            this.ChapText = this.txtTitle.Text;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads HH:MM:SS(.f); hours may pass 24, minutes and seconds stay below 60.
        /// </summary>
        internal static bool TryParseTime(string text, out TimeSpan time)
        {
            time = TimeSpan.Zero;
            string[] parts = text.Trim().Split(':');
            // Exactly three colon-separated parts are needed, so "12:30" and "1:2:3:4" both fail.
            if (parts.Length != 3) return false;
            // NumberStyles.None allows only digits, so signs, spaces and empty parts fail; hours
            // have no upper limit, so "25:00:00" gives one day and one hour.
            if (!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out int hours)) return false;
            if (!int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out int minutes) || minutes > 59) return false;
            if (!double.TryParse(parts[2], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double seconds) || seconds >= 60) return false;
            // Seconds become ticks with rounding, so a fraction is not cut short by double error.
            // Example: "00:12:30.5" gives 12 minutes plus Round(30.5 × 10,000,000) = 305,000,000
            // ticks, which is 00:12:30.5.
            time = new TimeSpan(hours, minutes, 0) + TimeSpan.FromTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));
            return true;
        }
    }
}
