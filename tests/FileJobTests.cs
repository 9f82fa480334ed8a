/*
 * Runs the main form's file jobs (open, save, import and export) by calling its private handlers,
 * then checks what they leave behind. That covers the chapter list, the timeline marks, the end
 * time, the window title, the cover picture and the files on disk. The values wrapped in Answer
 * are the choices made in the dialogs a call raises. Later steps of a test depend on what earlier
 * ones set up: the open book, the save option in Globals.MyOptions, and the files written next to
 * the sample books.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class FileJobTests : TestBase
    {
        [Fact]
        public void OpenButtonShowsChaptersMarksEndTimeCoverAndTitle()
        {
            frmMaster master = OpenMaster();
            // Opening clears the pictures out of the app-data folder, and no other files.
            string appData = Globals.GetAppDataPath();
            // The folder is made first so the two files can be written into it; the png is the
            // kind of file opening should remove, and notes the kind it must leave.
            Directory.CreateDirectory(appData);
            File.WriteAllText(Path.Combine(appData, "notes"), "");
            File.WriteAllText(Path.Combine(appData, "temp00001.png"), "");
            using (Answer(ChooseFiles(DataFile("book.m4a"))))
                Call(master, "butOpen_Click", master, EventArgs.Empty);
            // Only notes is left, so the png went and nothing else in the folder was touched.
            Assert.Equal(new[] { "notes" }, Directory.GetFiles(appData).Select(Path.GetFileName));
            // Each entry is the start time with one decimal, two spaces, then the title; the
            // sample book has three chapters four seconds apart.
            Assert.Equal(new[] { "00:00:00.0  Opening", "00:00:04.0  Middle", "00:00:08.0  Ending" }, Chapters(master));
            var marks = Get<System.Collections.Generic.List<TimeMark>>(master, "MarkList");
            var timeline = Get<ContinuousBar>(master, "progTimeline");
            // Each mark's left edge is turned into a whole percent of the timeline's width,
            // measured from the bar's own left edge, so the marks sit at the start, about a third
            // and about two thirds.
            Assert.Equal(new[] { 0, 33, 66 }, marks.Select(m => (int)Math.Round(100.0 * (m.MarkLabel.Left - timeline.Left) / timeline.Width)));
            Assert.True(marks.All(m => master.Controls.Contains(m.MarkLabel)));
            // The end time shows the book's 12 seconds with no decimals.
            Assert.Equal("00:00:12", Get<Label>(master, "labEndTime").Text);
            // The window title is the file name without its folder or extension.
            Assert.Equal("book", master.Text);
            Assert.True(Get<RadioButton>(master, "radCoverArt").Checked);
            // Only the top four bits of the red channel (mask 0xF00000) are compared, so small
            // shade changes from scaling the picture into the box don't fail the test.
            using (var shown = new System.Drawing.Bitmap(Get<PictureBox>(master, "picChapPic").Image))
                Assert.Equal(System.Drawing.Color.Red.ToArgb() & 0xF00000, shown.GetPixel(shown.Width / 2, shown.Height / 2).ToArgb() & 0xF00000);
            // Saving defaults to the same folder and name with the m4b extension.
            Assert.Equal(DataFile("book.m4b"), Get<AACfile>(master, "AAC").DestPath);

            // A book without chapters opened next gets a Start chapter of its own. With no
            // app-data folder to be had, the pictures in My Documents are left alone.
            Directory.Delete(appData, true);
            // With a plain file at that path, the app-data folder cannot be created.
            File.WriteAllText(appData, "");
            string mine = Path.Combine(Globals.MyDocuments(), "mine.png");
            File.WriteAllText(mine, "");
            Drop(master, DataFile("plain.m4a"));
            Assert.True(File.Exists(mine));
            File.Delete(mine);
            Assert.Equal(new[] { "00:00:00.0  Start" }, Chapters(master));
            Assert.Equal("Start", Get<AACfile>(master, "AAC").GetChapters().Single().Text);
            // marks was read before this second open and still holds the new mark, so MarkList is
            // refilled in place rather than replaced; its one mark refers to the same ChapterInfo
            // the AACfile holds.
            Assert.Same(Get<AACfile>(master, "AAC").GetChapters().Single(), marks.Single().Chapter);
            Assert.True(master.Controls.Contains(marks.Single().MarkLabel));
        }
    
        [Fact]
        public void SaveToANewNameOrOverTheOriginalKeepingOneBackupThenReopen()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            // PromptForNew makes the save ask for a file name.
            Globals.MyOptions.SaveOption = Options.SaveOptions.PromptForNew;
            SeekTo(master, 0.5);
            Call(master, "frm_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.I));
            // The same name chosen, and the original renamed.
            using (Answer(ChooseFiles(DataFile("book.m4a")), Press("OK"), Press("Yes")))
                Call(master, "picSave_Click", master, EventArgs.Empty);
            // The renamed original, ~book.m4a, keeps the three chapters it had; the rewritten book
            // has the fourth.
            var backup = new AACfile();
            backup.ReadFile(DataFile("~book.m4a"));
            Assert.Equal(3, backup.GetChapters().Count);
            backup.ReadFile(DataFile("book.m4a"));
            Assert.Equal(4, backup.GetChapters().Count);
            using (Answer(ChooseFiles(DataFile("copy.m4b"))))
                Call(master, "picSave_Click", master, EventArgs.Empty);
            // A save under a new name also clears NeedsSave.
            Assert.False(Get<AACfile>(master, "AAC").NeedsSave);

            Drop(master, DataFile("copy.m4b"));
            Assert.Equal(new[] { "00:00:00.0  Opening", "00:00:04.0  Middle", "00:00:06.0  .", "00:00:08.0  Ending" }, Chapters(master));
            // With RenameOriginal, Ctrl+S saves without asking for a name.
            Globals.MyOptions.SaveOption = Options.SaveOptions.RenameOriginal;
            for (int i = 0; i < 2; i++)
            {
                // The first pass seeks to 3 s and the second to 9 s; each adds a chapter, saves,
                // and reopens the copy.
                SeekTo(master, 0.25 + i * 0.5);
                Call(master, "frm_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.I));
                Call(master, "frm_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.S));
                Drop(master, DataFile("copy.m4b"));
            }
            // The four chapters of copy.m4b plus one per pass give 6.
            Assert.Equal(6, Chapters(master).Count);
            Assert.Equal(new[] { "~book.m4a", "~copy.m4b" }, Directory.GetFiles(Dir, "~*").Select(Path.GetFileName).OrderBy(n => n));
            backup.ReadFile(DataFile("~copy.m4b"));
            // The backup has 5 chapters, the state before the second save, so each save replaces
            // the earlier backup instead of adding another.
            Assert.Equal(5, backup.GetChapters().Count);
        }

        [Fact]
        public void ImportTimesFromATextFileWithPicturesAndCoverOrFromACueFile()
        {
            frmMaster master = OpenMaster(DataFile("plain.m4a"));
            new System.Drawing.Bitmap(50, 40).Save(DataFile("pic.png"));
            new System.Drawing.Bitmap(70, 20).Save(DataFile("cover.png"));
            // The lines cover the // cover line, a plain time, a fractional time with a picture
            // after the bar, a comma decimal with a tab separator, and a line with no time that
            // must add nothing.
            File.WriteAllLines(DataFile("times.txt"), new[] {
                "// Cover artwork | " + DataFile("cover.png"),
                "00:00:00 Prologue",
                "00:00:02.5 Two and a half | " + DataFile("pic.png"),
                "00:00:05,5\tComma time",
                "not a time" });
            using (Answer(ChooseFiles(DataFile("times.txt"))))
                Call(master, "mnuImportTimes_Click", master, EventArgs.Empty);
            // The Start chapter plain.m4a opened with is gone, and the last line added nothing.
            Assert.Equal(new[] { "00:00:00.0  Prologue", "00:00:02.5  Two and a half", "00:00:05.5  Comma time" }, Chapters(master));
            AACfile aac = Get<AACfile>(master, "AAC");
            Assert.Equal(DataFile("pic.png"), aac.GetChapter(TimeSpan.FromSeconds(2.5)).ImagePath);
            Assert.Equal(new System.Drawing.Size(70, 20), aac.GetArtwork().Size);

            // Cue INDEX times are minutes:seconds:frames at 75 frames a second, so 00:03:45 is 3 +
            // 45/75 = 3.6 s and 00:07:00 is 7 s.
            File.WriteAllText(DataFile("times.cue"), "TITLE \"Book\"\nFILE \"plain.m4b\"\n  TRACK 01 AUDIO\n    TITLE \"First\"\n    INDEX 01 00:00:00\n" +
                "  TRACK 02 AUDIO\n    TITLE \"Second\"\n    INDEX 01 00:03:45\n  TRACK 03 AUDIO\n    TITLE \"Third\"\n    INDEX 01 00:07:00\n");
            Drop(master, DataFile("times.cue"));
            // The cue chapters are merged into the existing list; First, at 0 where Prologue
            // already is, is not added.
            Assert.Equal(new[] { "00:00:00.0  Prologue", "00:00:02.5  Two and a half", "00:00:03.6  Second", "00:00:05.5  Comma time", "00:00:07.0  Third" }, Chapters(master));
        }

        [Fact]
        public void ExportedTimesImagesAndCueSheetsImportBackToTheSameChapters()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            new System.Drawing.Bitmap(50, 40).Save(DataFile("pic.png"));
            File.WriteAllText(DataFile("pics.txt"), "00:00:04 Middle | " + DataFile("pic.png"));
            Drop(master, DataFile("pics.txt"));
            // The out folder is made first because every export names a file inside it.
            Directory.CreateDirectory(DataFile("out"));
            using (Answer(ChooseFiles(DataFile("out/times.txt"))))
                Call(master, "mnuExportTimes_Click", master, EventArgs.Empty);
            using (Answer(ChooseFiles(DataFile("out/images.txt"))))
                Call(master, "mnuExportTimesAndImages_Click", master, EventArgs.Empty);
            using (Answer(ChooseFiles(DataFile("out/times.cue"))))
                Call(master, "mnuExportCueFile_Click", master, EventArgs.Empty);
            Assert.True(File.Exists(DataFile("out/pic.png")));
            // The pictures export copies the chapter picture next to the text file and writes the
            // cover as the book name plus _cover.png.
            Assert.True(File.Exists(DataFile("out/book_cover.png")));
            string images = File.ReadAllText(DataFile("out/images.txt"));
            Assert.Contains("// Cover artwork | " + DataFile("out/book_cover.png"), images);
            Assert.Contains("00:00:04 Middle | " + DataFile("out/pic.png"), images);
            // The Ending chapter at 8 s is written as 00:08:00 in cue minutes:seconds:frames.
            Assert.Contains("    INDEX 01 00:08:00", File.ReadAllText(DataFile("out/times.cue")));

            foreach (string export in new[] { "times.txt", "images.txt", "times.cue" })
            {
                master = OpenMaster(DataFile("plain.m4a"));
                Drop(master, DataFile("out/" + export));
                // Each export is read into a fresh plain.m4a; the cue keeps plain's Start at 0
                // rather than Opening, and only images.txt brings back the picture path.
                Assert.Equal(new[] { export == "times.cue" ? "00:00:00.0  Start" : "00:00:00.0  Opening", "00:00:04.0  Middle", "00:00:08.0  Ending" }, Chapters(master));
                Assert.Equal(export == "images.txt" ? DataFile("out/pic.png") : "", Get<AACfile>(master, "AAC").GetChapter(TimeSpan.FromSeconds(4)).ImagePath);
            }
        }
    }
}
