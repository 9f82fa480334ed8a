/*
 * Shows the splash form in its own message loop, then, once it closes, runs the main form with the
 * command-line arguments unless Registration.IsExhausted returns true.
 */
using System;
using System.Windows.Forms;

namespace ChapterMaster
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[]args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmSplash());
            if (!Registration.IsExhausted()) Application.Run(new frmMaster(args));
        }
    }
}
