/*
 * One UI test of batch processing through frmMaster, with helpers from TestBase. Choosing three
 * files in the open dialog and answering Yes leads to a batch window, where Process handles each
 * file. One success or failure line is listed per file, and finished files are written as .m4b.
 * Dropping files opens the same window, with each file waiting.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class BatchTests : TestBase
    {
        [Fact]
        public void SeveralFilesFromTheOpenDialogAreProcessedAsABatch()
        {
            frmMaster master = OpenMaster();
            // With an interval of 1, the outputs checked below get chapters one minute apart.
            Globals.MyOptions.DefaultInterval = 1;
            System.IO.File.WriteAllText(DataFile("notes.m4a"), "not audio");
            string[] results = null;
            // The actions answer the dialogs in order: the file choice, a Yes, then the batch
            // window, where the status list is read after Process.
            using (Answer(ChooseFiles(DataFile("long.m4a"), DataFile("plain.m4a"), DataFile("notes.m4a")), Press("Yes"), f =>
            {
                Click(f, "Process");
                results = ((ListBox)Find(f, "lstFiles")).Items.Cast<string>().ToArray();
                Click(f, "Close");
            }))
                Call(master, "butOpen_Click", master, EventArgs.Empty);
            Assert.Equal("long.m4a: done", results[0]);
            Assert.Equal("plain.m4a: done", results[1]);
            // The file that fails does not stop the others, and its line carries the error text
            // that AACfile reports.
            Assert.StartsWith("notes.m4a: failed: ", results[2]);
            Assert.Contains("not an MP4", results[2]);

            var aac = new AACfile();
            // Each processed input is saved next to itself with a .m4b extension.
            aac.ReadFile(DataFile("long.m4b"));
            Assert.Equal(new[] { "00:00:00.0  Chapter 01", "00:01:00.0  Chapter 02", "00:02:00.0  Chapter 03" }, aac.GetChapters().Select(c => c.ToString()));
            aac.ReadFile(DataFile("plain.m4b"));
            Assert.Equal(new[] { "00:00:00.0  Chapter 01" }, aac.GetChapters().Select(c => c.ToString()));
            // The main window is still shown after the batch window closes.
            Assert.True(master.Visible);

            string[] dropped = null;
            using (Answer(Press("Yes"), f => { dropped = ((ListBox)Find(f, "lstFiles")).Items.Cast<string>().ToArray(); Click(f, "Close"); }))
                Drop(master, DataFile("long.m4b"), DataFile("plain.m4a"));
            // Dropped files are only listed as waiting; nothing is processed until Process is
            // clicked, and here the window is closed first.
            Assert.Equal(new[] { "long.m4b: waiting", "plain.m4a: waiting" }, dropped);
        }
    }
}
