/*
 * A splash window showing the version and a licence line. The line is picked from Registration in
 * this order: registered, trial exhausted, else the trial days left. The window closes on the
 * first tick of a three-second timer started when it is shown, or on a click anywhere on it.
 */
using System;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// The program's name, version and licence state; it closes itself after a few seconds or
    /// on a click.
    /// </summary>
    public class frmSplash : frmDialog
    {
        private readonly Timer timerClose = new Timer { Interval = 3000 };

        public frmSplash() : base("Chapter Master", 420, 130)
        {
            this.BackgroundImage = Properties.Resources.ChapterMaster_Background2;
            this.AddLabel("labVersion", "Version 1.3.0", 17, 45);
            string licence;
            if (Registration.IsRegistered())
                licence = "Registered";
            else if (Registration.IsExhausted())
                licence = "Your trial period is over. Please purchase a licence to go on using Chapter Master.";
            else
                licence = "Trial version: " + Registration.TrialDaysLeft() + " days left";
            Label labLicence = this.AddLabel("labLicence", licence, 17, 75);
            // A fixed 390×40 box lets the long trial-over message wrap onto two lines instead of
            // stretching into one.
            labLicence.AutoSize = false;
            labLicence.Size = new System.Drawing.Size(390, 40);
            this.timerClose.Tick += (s, e) => this.Close();
            this.Click += (s, e) => this.Close();
            // Labels take their own clicks, so each control present now gets the handler as well;
            // a control added later would not.
            foreach (Control c in this.Controls) c.Click += (s, e) => this.Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting the timer here makes the three seconds count from when the splash appears.
            this.timerClose.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping the timer keeps it from ticking again after the form has closed.
            this.timerClose.Stop();
            base.OnFormClosed(e);
        }
    }
}
