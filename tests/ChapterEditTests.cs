/*
 * UI tests that open a sample file in frmMaster and drive it by calling its handlers, sending keys
 * and answering each dialog with an action. book.m4a is 12 s long with chapters Opening, Middle
 * and Ending at 0, 4 and 8 s, and long.m4a reaches at least 2 minutes. The list text is
 * "HH:MM:SS.f  Title", and the AACfile inside the master is checked alongside it. The tests cover
 * adding, editing, removing, regular chapters, moving to the play time with undo, search and
 * replace, time shifts and metadata.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class ChapterEditTests : TestBase
    {
        /// <summary>
        /// Leaves the time box as filled in when time is null, and clicks whatever text the OK
        /// button shows, so it also works when the button reads "Next".
        /// </summary>
        private static Action<Form> EditChapter(string time, string title) => f =>
        {
            if (time != null) Find(f, "txtTime").Text = time;
            Find(f, "txtTitle").Text = title;
            Click(f, Find(f, "butOK").Text);
        };

        /// <summary>
        /// The play position in seconds, read from the master's player field.
        /// </summary>
        private static double PlayTime(frmMaster master) => Get<WMPLib.WindowsMediaPlayer>(master, "player").controls.currentPosition;

        [Fact]
        public void AddInTheDialogAtThePlayTimeAndWithCtrlI()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            using (Answer(EditChapter("00:00:02.5", "Added"), EditChapter("00:00:08", "Last")))
            {
                // The second dialog types 8 s, where Ending already starts, so that chapter is
                // retitled "Last" instead of being added.
                Key(master, Keys.Control | Keys.Add);
                Key(master, Keys.Control | Keys.Add);
            }
            SeekTo(master, 0.75);
            double now = PlayTime(master);
            // The time box is left as filled in, so the new chapter must start at the play time to
            // two decimal places.
            using (Answer(EditChapter(null, "Now")))
                Call(master, "butAddNow_Click", master, EventArgs.Empty);
            SeekTo(master, 0.5);
            Key(master, Keys.Control | Keys.I);
            Assert.Equal(new[] { "00:00:00.0  Opening", "00:00:02.5  Added", "00:00:04.0  Middle", "00:00:06.0  .", "00:00:08.0  Last" }, Chapters(master).Take(5));
            Assert.Equal(now, Get<AACfile>(master, "AAC").GetChapters().Single(c => c.Text == "Now").StartTime.TotalSeconds, 2);
            // Six marks: one for each chapter, including "Now" after 8 s, which Take(5) leaves out
            // of the list check.
            Assert.Equal(6, Get<System.Collections.Generic.List<TimeMark>>(master, "MarkList").Count);
            Assert.True(Get<AACfile>(master, "AAC").NeedsSave);
        }

        [Fact]
        public void EditChapterRefusesATimeThatDoesNotParseAndWorkGoesOn()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            // Work goes on; the dialogs and their message boxes are left to the finalizer, as the
            // program leaves them, which ran a few rounds at most before it failed.
            for (int round = 0; round < 5; round++)
            {
                Select(master, 1);
                using (Answer(f =>
                {
                    // 75 minutes breaks the below-60 rule, so OK must leave the dialog visible;
                    // Press("OK") answers the message box and Cancel then closes the dialog.
                    Find(f, "txtTime").Text = "00:75:00";
                    Click(f, "OK");
                    Assert.True(f.Visible);
                    Click(f, "Cancel");
                }, Press("OK")))
                    Call(master, "butEdit_Click", master, EventArgs.Empty);
                // After Cancel, the chapter keeps its time and title.
                Assert.Equal("00:00:04.0  Middle", Chapters(master)[1]);
                // Each round reloads the file, then forces a collection and waits for finalizers,
                // so any finalizer work on the closed dialogs happens inside the test.
                Drop(master, DataFile("book.m4a"));
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [Fact]
        public void EditOneThenSeveralInTurnWithNextOnTheButton()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Select(master, 1);
            using (Answer(EditChapter("00:00:06", "Moved")))
                Call(master, "lstTimeLabels_KeyDown", master, new KeyEventArgs(Keys.Return));
            TimeMark moved = Get<ListBox>(master, "lstTimeLabels").Items.Cast<TimeMark>().Single(m => m.Chapter.Text == "Moved");
            var timeline = Get<ContinuousBar>(master, "progTimeline");
            // 6 s of 12 s is halfway, so the moved mark's label must sit at the timeline's centre,
            // within one pixel.
            Assert.Equal(timeline.Left + timeline.Width / 2, moved.MarkLabel.Left, 1.0);

            // Selecting two chapters opens one dialog per chapter in turn; the first reads "Next"
            // and the last "OK".
            Select(master, 0, 2);
            var buttons = new System.Collections.Generic.List<string>();
            Action<Form> next(string title) => f => { buttons.Add(Find(f, "butOK").Text); EditChapter(null, title)(f); };
            using (Answer(next("First"), next("Last")))
                Call(master, "editSelectedChapterToolStripMenuItem_Click", master, EventArgs.Empty);
            Assert.Equal(new[] { "Next", "OK" }, buttons);
            // With the time boxes untouched, only the titles change.
            Assert.Equal(new[] { "00:00:00.0  First", "00:00:06.0  Moved", "00:00:08.0  Last" }, Chapters(master));
        }

        [Fact]
        public void RemoveOneThenAllAndStartComesBack()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Select(master, 1);
            // The minus button removes the selected chapter, Middle.
            Call(master, "picMinus_Click", master, EventArgs.Empty);
            Assert.Equal(new[] { "00:00:00.0  Opening", "00:00:08.0  Ending" }, Chapters(master));
            // Ctrl+A on the list selects every chapter, and Ctrl+Subtract asks first before
            // removing them.
            Call(master, "lstTimeLabels_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.A));
            using (Answer(Press("Yes")))
                Key(master, Keys.Control | Keys.Subtract);
            // Removing every chapter still leaves one "Start" chapter at zero, in the list and in
            // the file.
            Assert.Equal(new[] { "00:00:00.0  Start" }, Chapters(master));
            Assert.Single(Get<AACfile>(master, "AAC").GetChapters());
        }

        [Fact]
        public void ClearAllRemovesChaptersAndCover()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            using (Answer(Press("Yes")))
                Call(master, "picClearAll_Click", master, EventArgs.Empty);
            Assert.Equal(new[] { "00:00:00.0  Start" }, Chapters(master));
            // Clearing all also removes the cover.
            Assert.Null(Get<AACfile>(master, "AAC").GetArtwork());
        }

        [Fact]
        public void RegularChaptersAndAppendToTheCurrentChapter()
        {
            frmMaster master = OpenMaster(DataFile("long.m4a"));
            Globals.MyOptions.AddRegularPrefix = "Part";
            // nudInterval is in minutes: 0.5 gives a chapter every 30 s.
            Get<NumericUpDown>(master, "nudInterval").Value = 0.5m;
            Select(master, 0);
            Call(master, "butAppend_Click", master, EventArgs.Empty);
            // Appending keeps Start and adds "- Part NN" every 30 s up to 2:00.
            Assert.Equal(new[] { "00:00:00.0  Start", "00:00:30.0  - Part 01", "00:01:00.0  - Part 02", "00:01:30.0  - Part 03", "00:02:00.0  - Part 04" }, Chapters(master));
            Get<NumericUpDown>(master, "nudInterval").Value = 0.25m;
            Call(master, "butAddRegular_Click", master, EventArgs.Empty);
            // butAddRegular replaces everything, so 0.25 minutes gives nine chapters at 15-second
            // steps; i = 9 gives 15 × 8 = 120 s, "00:02:00.0  Part 09".
            Assert.Equal(Enumerable.Range(1, 9).Select(i => TimeSpan.FromSeconds(15 * (i - 1)).ToString(@"hh\:mm\:ss") + ".0  Part 0" + i), Chapters(master));
        }

        [Fact]
        public void MovePriorAndFollowingChapterToThePlayTimeAndUndo()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            // The seek lands between the chapters at 4 and 8 s.
            SeekTo(master, 0.46);
            double now = PlayTime(master);
            // Ctrl+Shift+A moves the chapter before the play time, Middle, to the play time and
            // keeps its title; Ctrl+Shift+Z undoes the move.
            Key(master, Keys.Control | Keys.Shift | Keys.A);
            Assert.Equal(now, Get<AACfile>(master, "AAC").GetChapters()[1].StartTime.TotalSeconds, 2);
            Assert.EndsWith("Middle", Chapters(master)[1]);
            Key(master, Keys.Control | Keys.Shift | Keys.Z);
            Assert.Equal("00:00:04.0  Middle", Chapters(master)[1]);

            // Ctrl+Shift+B moves the following chapter, Ending, back to the play time, and the
            // chapter order stays the same.
            Key(master, Keys.Control | Keys.Shift | Keys.B);
            Assert.Equal(new[] { "Opening", "Middle", "Ending" }, Get<AACfile>(master, "AAC").GetChapters().Select(c => c.Text));
            Assert.Equal(now, Get<AACfile>(master, "AAC").GetChapters()[2].StartTime.TotalSeconds, 2);
            Key(master, Keys.Control | Keys.Shift | Keys.Z);
            Assert.Equal("00:00:08.0  Ending", Chapters(master)[2]);
        }

        [Fact]
        public void SearchAndReplacePlainMatchCaseAndRegularExpression()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Action<Form> replace(string search, string with, bool matchCase, bool regex) => f =>
            {
                Find(f, "txtSearch").Text = search;
                Find(f, "txtReplace").Text = with;
                ((CheckBox)Find(f, "chkMatchCase")).Checked = matchCase;
                ((CheckBox)Find(f, "chkRegularExp")).Checked = regex;
                Click(f, "OK");
            };
            // In turn: "ING" to "er" without case turns Opening into Opener and Ending into Ender;
            // "E" to "e" with case touches only Ender, giving ender; the regular expression "d+"
            // without case turns "dd" in Middle into D and ender into enDer.
            using (Answer(replace("ING", "er", false, false), replace("E", "e", true, false), replace("d+", "D", false, true)))
            {
                Call(master, "searchReplaceToolStripMenuItem_Click", master, EventArgs.Empty);
                Call(master, "searchReplaceToolStripMenuItem_Click", master, EventArgs.Empty);
                Call(master, "searchReplaceToolStripMenuItem_Click", master, EventArgs.Empty);
            }
            Assert.Equal(new[] { "Opener", "MiDle", "enDer" }, Get<AACfile>(master, "AAC").GetChapters().Select(c => c.Text));
            // The list shows the replaced titles too.
            Assert.Equal(new[] { "00:00:00.0  Opener", "00:00:04.0  MiDle", "00:00:08.0  enDer" }, Chapters(master));
        }

        [Fact]
        public void TimeShiftForwardAndBackPastZeroClampsToZero()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Action<Form> shift(string time, bool back) => f =>
            {
                Find(f, "txtShift").Text = time;
                ((RadioButton)Find(f, back ? "radBack" : "radForward")).Checked = true;
                Click(f, "OK");
            };
            Select(master, 1, 2);
            using (Answer(shift("00:00:01.5", false)))
                Call(master, "timeShiftToolStripMenuItem_Click", master, EventArgs.Empty);
            // Forward 1.5 s moves only the two selected chapters: 4 to 5.5 s and 8 to 9.5 s.
            Assert.Equal(new[] { "00:00:00.0  Opening", "00:00:05.5  Middle", "00:00:09.5  Ending" }, Chapters(master));
            Select(master, 1);
            using (Answer(shift("00:00:10", true)))
                Call(master, "timeShiftToolStripMenuItem_Click", master, EventArgs.Empty);
            // Shifting 5.5 s back by 10 s would give −4.5, so it stops at 0, leaving two chapters
            // at zero.
            Assert.Equal(new[] { 0, 0, 9.5 }, Get<AACfile>(master, "AAC").GetChapters().Select(c => c.StartTime.TotalSeconds));
            // All three chapters stay in the list, even with two at the same time.
            Assert.Equal(3, Chapters(master).Count(c => c.Contains("Middle") || c.Contains("Opening") || c.Contains("Ending")));
        }

        [Fact]
        public void EditMetadataShowsAndKeepsWhatWasTyped()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            string shown = null;
            using (Answer(f =>
            {
                // The dialog opens filled with the file's four tags; only the title and author are
                // then changed.
                shown = Find(f, "txtBookTitle").Text + "/" + Find(f, "txtAuthor").Text + "/" + Find(f, "txtPartName").Text + "/" + Find(f, "txtGenre").Text;
                Find(f, "txtBookTitle").Text = "New Title";
                Find(f, "txtAuthor").Text = "New Author";
                Click(f, "OK");
            }))
                Call(master, "editMetadataToolStripMenuItem_Click", master, EventArgs.Empty);
            AACfile aac = Get<AACfile>(master, "AAC");
            Assert.Equal("The Test Book/A. Writer/Part One/Audiobook", shown);
            // Part name and genre keep their shown values, and the edit marks the file as needing
            // a save.
            Assert.Equal(("New Title", "New Author", "Part One", "Audiobook"), (aac.BookTitle, aac.Author, aac.PartName, aac.Genre));
            Assert.True(aac.NeedsSave);
        }
    }
}
