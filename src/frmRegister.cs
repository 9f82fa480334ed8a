/*
 * Collects a name and key, trims both and hands them to Registration.Register. The dialog closes
 * with OK only when that call returns true. A refusal or an unreachable server is shown in a
 * message box, and the dialog stays open for another try.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// Takes the user's name and registration key and has the vendor's licence server check them.
    /// </summary>
    public class frmRegister : frmDialog
    {
        private readonly TextBox txtName;
        private readonly TextBox txtKey;

        public frmRegister() : base("Enter Registration Key", 485, 150)
        {
            this.AddLabel("label1", "Name:", 17, 53);
            this.txtName = this.AddTextBox("txtName", "", 130, 50, 330);
            this.AddLabel("label2", "Key:", 17, 83);
            this.txtKey = this.AddTextBox("txtKey", "", 130, 80, 330);
            // DialogResult.None keeps OK from closing the dialog until butOK_Click decides.
            this.AcceptButton = this.AddButton("butOK", "OK", 157, 118, DialogResult.None, this.butOK_Click);
            this.AddButton("butCancel", "Cancel", 252, 118, DialogResult.Cancel, null);
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            string key = this.txtKey.Text.Trim();
            // Blank fields, including ones holding only spaces, are refused before any call is
            // made.
            if (name.Length == 0 || key.Length == 0)
            {
                MessageBox.Show("Please enter your name and your registration key.", "Registration");
                return;
            }
            try
            {
                // Only a WebException is caught here; any other exception from Register leaves
                // this handler.
                if (Registration.Register(name, key))
                {
                    MessageBox.Show("Thank you for registering Chapter Master!", "Registration");
                    // Setting DialogResult is the only way this dialog closes with OK.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("This registration key was refused. Please check it and try again.", "Registration");
                }
            }
            catch (WebException ex)
            {
                MessageBox.Show("Unable to reach the registration server: " + ex.Message, "Registration");
            }
        }
    }
}
