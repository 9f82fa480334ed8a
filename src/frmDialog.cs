using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// The look shared by the small dialogs: no border, the dialog background, a white header,
    /// white labels, and dragging from anywhere on the form.
    /// </summary>
    public class frmDialog : Form
    {
        public delegate void WindowStateChangeHandler(FormWindowState windowState);

        /// <summary>
        /// Raised when the dialog is minimized or restored, so the main window can follow it.
        /// </summary>
        public event WindowStateChangeHandler WindowStateChange;

        private const int WM_NCHITTEST = 0x0084;
        private const int HTCAPTION = 0x0002;
        private FormWindowState lastState = FormWindowState.Normal;
        protected Label labHeader;

        protected frmDialog(string header, int width, int height)
        {
            this.SuspendLayout();
            this.BackgroundImage = Properties.Resources.Edit_Chapter3;
            this.ClientSize = new Size(width, height);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ChapterMaster";
            this.labHeader = this.AddLabel("labHeader", header, 3, -1);
            this.labHeader.Font = new Font("Tahoma", 17.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ResumeLayout(false);
        }

        public void SetHeader(string message)
        {
            this.labHeader.Text = message;
        }

        protected Label AddLabel(string name, string text, int x, int y)
        {
            var label = new Label { Name = name, Text = text, AutoSize = true, BackColor = Color.Transparent, ForeColor = Color.White, Location = new Point(x, y) };
            this.Controls.Add(label);
            return label;
        }

        protected TextBox AddTextBox(string name, string text, int x, int y, int width)
        {
            var box = new TextBox { Name = name, Text = text, Location = new Point(x, y), Width = width };
            this.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// A button that gives the dialog result when clicked, or runs click instead when given.
        /// </summary>
        protected Button AddButton(string name, string text, int x, int y, DialogResult result, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, Location = new Point(x, y), Size = new Size(75, 23), DialogResult = result };
            button.MouseEnter += (s, e) => Globals.HighlightButton(button);
            button.MouseLeave += (s, e) => Globals.UnHighlightButton(button);
            if (click != null) button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Mono makes a message box shown from the dialog the dialog's own form and leaves it to
        /// the finalizer, which then lays out the dialog off the UI thread and fails; closing lets
        /// go of them here.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (Form owned in this.OwnedForms) owned.Dispose();
            base.OnFormClosed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.WindowState != this.lastState)
            {
                this.lastState = this.WindowState;
                this.WindowStateChange?.Invoke(this.WindowState);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCHITTEST)
            {
                // With no title bar, a hit on the form's own surface counts as the caption, so the
                // window drags from anywhere; child controls still take their clicks.
                Point p = this.PointToClient(new Point((int)m.LParam.ToInt64()));
                if (this.ClientRectangle.Contains(p))
                {
                    m.Result = (IntPtr)HTCAPTION;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
