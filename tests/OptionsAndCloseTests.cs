/*
 * Covers the options dialog and the main form's close. Options are saved to Options.xml beside the
 * program and read back, a changed grab option reimports chapter pictures, and closing with
 * unsaved changes asks first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class OptionsAndCloseTests : TestBase
    {
        [Fact]
        public void OptionsAreKeptInOptionsXmlAndAChangedGrabOptionOffersReimport()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            new System.Drawing.Bitmap(40, 20).Save(DataFile("pic.png"));
            // Giving the 4 s chapter a picture leaves something to reimport when the grab option
            // changes.
            File.WriteAllText(DataFile("pic.txt"), "00:00:04 Middle | " + DataFile("pic.png"));
            Drop(master, DataFile("pic.txt"));
            // The second answer, Yes, accepts the reimport offered after the crop option changes.
            using (Answer(f =>
            {
                Find(f, "txtPrefix").Text = "Part";
                ((NumericUpDown)Find(f, "nudInterval")).Value = 20;
                ((RadioButton)Find(f, "radCropFromCentre")).Checked = true;
                ((RadioButton)Find(f, "radPrompt")).Checked = true;
                ((CheckBox)Find(f, "chkDebugging")).Checked = true;
                Click(f, "OK");
            }, Press("Yes")))
                Call(master, "butOptions_Click", master, EventArgs.Empty);
            Options saved = Options.Load(Path.Combine(Application.StartupPath, "Options.xml"));
            Assert.Equal(("Part", 20, Options.ImageGrabOptions.CropFromCentre, Options.SaveOptions.PromptForNew, true),
                (saved.AddRegularPrefix, saved.DefaultInterval, saved.ImageGrab, saved.SaveOption, saved.Debugging));
            // The new interval also shows on the main form.
            Assert.Equal(20, Get<NumericUpDown>(master, "nudInterval").Value);
            ChapterInfo middle = Get<AACfile>(master, "AAC").GetChapters()[1];
            // After reimport, ImagePath lies in the app-data folder, while SourceImagePath still
            // names the original.
            Assert.StartsWith(Globals.GetAppDataPath(), middle.ImagePath);
            Assert.Equal(DataFile("pic.png"), middle.SourceImagePath);
        }

        [Fact]
        public void CloseAsksToSaveChangesAndWritesTheDebuggingLog()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Globals.MyOptions.Debugging = true;
            // With debugging on, the error for this non-audio file is answered with OK and should
            // also reach the log.
            File.WriteAllText(DataFile("broken.m4a"), "not audio");
            using (Answer(Press("OK")))
                Drop(master, DataFile("broken.m4a"));
            Drop(master, DataFile("book.m4a"));
            // Two chapters are added so the book needs saving when Escape asks to close; Cancel
            // keeps the form open.
            Key(master, Keys.Control | Keys.I);
            SeekTo(master, 0.5);
            Key(master, Keys.Control | Keys.I);
            using (Answer(Press("Cancel")))
                Key(master, Keys.Escape);
            // Pumping messages gives a close time to happen before Visible is checked.
            Pump(2000);
            Assert.True(master.Visible);
            // No discards the changes, and the form closes.
            using (Answer(Press("No")))
                Call(master, "picXClose_Click", master, EventArgs.Empty);
            Pump(2000);
            Assert.False(master.Visible);
            Assert.Contains("broken.m4a is not an MP4 audio file.", File.ReadAllText(Path.Combine(Globals.GetAppDataPath(), "ChapterMaster.log")));
            // The debugging setting has been written to Options.xml by the time the form is gone.
            Assert.True(Options.Load(Path.Combine(Application.StartupPath, "Options.xml")).Debugging);
        }
    }
}
