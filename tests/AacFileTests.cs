/*
 * xUnit tests of AACfile against book.m4a from the test data folder. They cover reading its
 * chapters, tags and cover; saving with added chapters, pictures and tags to a new file and
 * reading that back; the rules for adding a chapter stop; and bad input files and pictures. The
 * expected values assume book.m4a is 12 s long with chapters Opening, Middle and Ending at 0, 4
 * and 8 s.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class AacFileTests : TestBase
    {
        /// <summary>
        /// Sets InterpretMetaData before ReadFile. When a list is passed, every ReportError message
        /// is added to it; with the default null, the ?. drops them.
        /// </summary>
        private AACfile Read(string path, List<string> errors = null)
        {
            var aac = new AACfile { InterpretMetaData = true };
            aac.ReportError += m => errors?.Add(m);
            aac.ReadFile(path);
            return aac;
        }

        [Fact]
        public void ReadsChaptersTagsAndCoverThatFfmpegWrote()
        {
            AACfile aac = Read(DataFile("book.m4a"));
            Assert.True(aac.LoadedOK);
            Assert.False(aac.NeedsSave);
            Assert.Equal(TimeSpan.FromSeconds(12), aac.GetMovieDurationAsTimeSpan());
            Assert.Equal(new[] { "Opening", "Middle", "Ending" }, aac.GetChapters().Select(c => c.Text));
            Assert.Equal(new[] { 0, 4, 8.0 }, aac.GetChapters().Select(c => c.StartTime.TotalSeconds));
            // Chapter starts count in 22050 units per second, so 4 s is 88,200 units; converted to
            // movie time this gives 4000, which is 1000 units per second.
            Assert.Equal(4 * 22050, aac.GetChapters()[1].StartTimeInUnits);
            Assert.Equal(4000u, aac.ConvertAudioTimeToMovieTime(aac.GetChapters()[1].StartTimeInUnits));
            Assert.Equal(("The Test Book", "Part One", "A. Writer", "Audiobook"), (aac.BookTitle, aac.PartName, aac.Author, aac.Genre));
            Assert.Equal(new Size(32, 24), aac.GetArtwork().Size);
            // The source file has no video track; the save test expects one after pictures are
            // added.
            Assert.Null(aac.GetVideoTrack());
        }

        [Fact]
        public void SaveThenReadGivesBackChaptersPicturesCoverAndTags()
        {
            AACfile aac = Read(DataFile("book.m4a"));
            string red = DataFile("red.png"), blue = DataFile("blue.png");
            // Solid red and blue 40×30 pictures, so the centre pixel (20, 15) shows which picture
            // a chapter got back after the round trip.
            using (var b = new Bitmap(40, 30)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.Red); b.Save(red); }
            using (var b = new Bitmap(40, 30)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.Blue); b.Save(blue); }
            Assert.True(aac.AddChapterStop(TimeSpan.FromSeconds(10.5), "Coda"));
            // Moves the chapter at 4 s to 5 s and retitles it, addressing both times in text
            // units.
            aac.UpdateChapterStop(aac.TimeSpanToTextUnits(TimeSpan.FromSeconds(4)), aac.TimeSpanToTextUnits(TimeSpan.FromSeconds(5)), "Middle part");
            Assert.True(aac.AddImage(TimeSpan.FromSeconds(5), red));
            Assert.True(aac.AddImage(TimeSpan.FromSeconds(10.5), blue));
            aac.PutArtwork(new Bitmap(64, 48));
            aac.BookTitle = "Another Book";
            aac.Author = "Ö. Writer";
            // Saving to a new path leaves book.m4a unchanged for the other tests.
            aac.DestPath = DataFile("saved.m4b");
            Assert.True(aac.SaveFile());
            Assert.False(aac.NeedsSave);

            AACfile back = Read(DataFile("saved.m4b"));
            Assert.True(back.LoadedOK);
            Assert.Equal(new[] { "Opening", "Middle part", "Ending", "Coda" }, back.GetChapters().Select(c => c.Text));
            // Coda at 10.5 s sorts after Ending at 8 s, and Middle part now starts at 5 s.
            Assert.Equal(new[] { 0, 5, 8, 10.5 }, back.GetChapters().Select(c => c.StartTime.TotalSeconds));
            Assert.NotNull(back.GetVideoTrack());
            List<ChapterInfo> chaps = back.GetChapters();
            using (var pic = new Bitmap(chaps[1].ImagePath)) Assert.True(pic.GetPixel(20, 15).R > 200);
            using (var pic = new Bitmap(chaps[3].ImagePath)) Assert.True(pic.GetPixel(20, 15).B > 200);
            // The chapter at 8 s had no picture added, so its ImagePath is empty rather than null.
            Assert.Equal("", chaps[2].ImagePath);
            // With no default picture, the first picture also fills from zero, so the first chapter gets it.
            using (var pic = new Bitmap(chaps[0].ImagePath)) Assert.True(pic.GetPixel(20, 15).R > 200);
            Assert.Equal(new Size(64, 48), back.GetArtwork().Size);
            Assert.Equal(("Another Book", "Part One", "Ö. Writer", "Audiobook"), (back.BookTitle, back.PartName, back.Author, back.Genre));
            // Adding chapters, pictures and tags does not change the movie duration.
            Assert.Equal(aac.GetMovieDurationInTimeUnits(), back.GetMovieDurationInTimeUnits());
            back.Dispose();
            // After Dispose the extracted picture file is gone, so these image paths live only as
            // long as the AACfile.
            Assert.False(File.Exists(chaps[1].ImagePath));
        }

        [Fact]
        public void AddChapterStopRetitlesATakenTimeAndRefusesATimePastTheEnd()
        {
            AACfile aac = Read(DataFile("book.m4a"));
            // 12.5 s lies past the 12 s end, so it is refused and nothing is marked for saving.
            Assert.False(aac.AddChapterStop(TimeSpan.FromSeconds(12.5), "Too late"));
            Assert.False(aac.NeedsSave);
            // A second stop at a taken time returns false, yet the existing chapter takes the new
            // title, so false does not always mean nothing changed.
            Assert.False(aac.AddChapterStop(TimeSpan.FromSeconds(4), "Again"));
            Assert.Equal(new[] { "Opening", "Again", "Ending" }, aac.GetChapters().Select(c => c.Text));
            // A stop exactly at the end, 12 s, is accepted.
            Assert.True(aac.AddChapterStop(TimeSpan.FromSeconds(12), "At the end"));
            Assert.True(aac.NeedsSave);
        }

        [Fact]
        public void AFileThatIsNotMp4IsReportedAndATruncatedOneThrows()
        {
            File.WriteAllText(DataFile("notes.m4a"), "Hello, these are not audio data at all.");
            var errors = new List<string>();
            AACfile aac = Read(DataFile("notes.m4a"), errors);
            Assert.False(aac.LoadedOK);
            // A text file is reported once through ReportError and leaves LoadedOK false, without
            // an exception.
            Assert.Contains("not an MP4", errors.Single());

            byte[] book = File.ReadAllBytes(DataFile("book.m4a"));
            File.WriteAllBytes(DataFile("cut.m4a"), book.Take(book.Length / 2).ToArray());
            // Reading half of a real file throws EndOfStreamException instead of reporting an
            // error.
            Assert.Throws<EndOfStreamException>(() => Read(DataFile("cut.m4a")));
        }

        [Fact]
        public void AddImageRefusesAFileThatIsNotAPicture()
        {
            AACfile aac = Read(DataFile("book.m4a"));
            File.WriteAllText(DataFile("fake.png"), "not a picture");
            // A text file with a .png name is refused, and the chapter at 4 s keeps an empty
            // ImagePath.
            Assert.False(aac.AddImage(TimeSpan.FromSeconds(4), DataFile("fake.png")));
            Assert.Equal("", aac.GetChapter(TimeSpan.FromSeconds(4)).ImagePath);
        }
    }
}
