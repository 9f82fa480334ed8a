/*
 * A borderless message window. Shown without OK, it acts as a notice that callers update through
 * SetMessage while work runs. Shown with OK, the user dismisses it, which ends a modal showing
 * with OK and closes a modeless one.
 */
using System;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// A message: shown without OK while a file opens or saves, with OK when there is nothing to
    /// wait for.
    /// </summary>
    public class frmMessage : frmDialog
    {
        private readonly Label labMessage;
        private readonly Button butOK;

        public frmMessage(string message) : this(message, false)
        {
        }

        public frmMessage(string message, bool showOK) : base("Chapter Master", 420, 130)
        {
            this.labMessage = this.AddLabel("labMessage", message, 17, 45);
            // A height of 0 leaves the height open, so the auto-sized label wraps at 390 pixels
            // and grows downward.
            this.labMessage.MaximumSize = new System.Drawing.Size(390, 0);
            this.butOK = this.AddButton("butOK", "OK", 172, 98, DialogResult.None, this.butOK_Click);
            this.butOK.Visible = showOK;
        }

        public void SetMessage(string message)
        {
            this.labMessage.Text = message;
            // Refresh paints the new text at once, even when the caller keeps the UI thread busy
            // right after.
            this.Refresh();
        }

        public void SetMessage(string message, bool showOK)
        {
            this.butOK.Visible = showOK;
            this.SetMessage(message);
        }

        public void SetFormText(string text)
        {
            this.Text = text;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // A dialog shown with ShowDialog ends by setting DialogResult; one shown with Show has
            // to be closed.
            if (this.Modal)
                this.DialogResult = DialogResult.OK;
            else
                this.Close();
        }
    }
}
