using System;
using System.IO;
using System.Windows.Forms;
using AAClib;

namespace ChapterMaster
{
    /// <summary>
    /// Gives each of several audio files chapter stops every DefaultInterval minutes and saves it
    /// as an .m4b beside it.
    /// </summary>
    public class frmBatch : frmDialog
    {
        private readonly ListBox lstFiles;
        private readonly OpenFileDialog dlgOpen = new OpenFileDialog { Multiselect = true, Filter = "AAC audio files|*.m4a;*.m4b", Title = "Add audio files to the batch" };
        private string[] myFiles = new string[0];

        public frmBatch() : base("Process Batch", 560, 330)
        {
            this.lstFiles = new ListBox { Name = "lstFiles", Location = new System.Drawing.Point(17, 45), Size = new System.Drawing.Size(526, 240), HorizontalScrollbar = true };
            this.Controls.Add(this.lstFiles);
            this.AddButton("butAddFiles", "Add Files", 17, 297, DialogResult.None, this.butAddFiles_Click);
            this.AddButton("butProcess", "Process", 382, 297, DialogResult.None, this.butProcess_Click);
            this.AddButton("butClose", "Close", 468, 297, DialogResult.Cancel, null);
        }

        public void SetFiles(string[] files)
        {
            this.myFiles = files;
            this.lstFiles.Items.Clear();
            foreach (string f in files) this.lstFiles.Items.Add(Globals.ExtractFilename(f) + ": waiting");
        }

        private void butAddFiles_Click(object sender, EventArgs e)
        {
            this.dlgOpen.InitialDirectory = Directory.Exists(Globals.MyOptions.LastOpenAudioPath) ? Globals.MyOptions.LastOpenAudioPath : Globals.GetMyMusic();
            if (this.dlgOpen.ShowDialog() == DialogResult.OK)
            {
                Globals.MyOptions.LastOpenAudioPath = Globals.ExtractPath(this.dlgOpen.FileNames[0]);
                string[] files = new string[this.myFiles.Length + this.dlgOpen.FileNames.Length];
                this.myFiles.CopyTo(files, 0);
                this.dlgOpen.FileNames.CopyTo(files, this.myFiles.Length);
                this.SetFiles(files);
            }
        }

        private void butProcess_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            for (int i = 0; i < this.myFiles.Length; i++)
            {
                this.lstFiles.Items[i] = Globals.ExtractFilename(this.myFiles[i]) + ": processing...";
                Application.DoEvents();
                this.lstFiles.Items[i] = Globals.ExtractFilename(this.myFiles[i]) + ": " + ProcessFile(this.myFiles[i]);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens the file as frmMaster.OpenFile does, adds the regular stops as
        /// frmMaster.InsertRegularChaps does, and saves as DoSaveRenameOriginal does. Returns
        /// "done" or why it failed.
        /// </summary>
        private static string ProcessFile(string file)
        {
            using (var aac = new AACfile { InterpretMetaData = true })
            {
                string error = "";
                aac.ReportError += message => error = message;
                try
                {
                    aac.ReadFile(file);
                    if (!aac.LoadedOK) return "failed: " + error;
                    if (Globals.ExtractExtension(aac.SourcePath) != "m4b")
                        aac.DestPath = Path.Combine(Globals.ExtractPath(aac.SourcePath), Globals.ExtractFilename(aac.SourcePath, false) + ".m4b");
                    TimeSpan interval = TimeSpan.FromMinutes(Globals.MyOptions.DefaultInterval);
                    TimeSpan last = aac.GetMovieDurationAsTimeSpan() - new TimeSpan(0, 0, 5);
                    TimeSpan time = TimeSpan.Zero;
                    for (int i = 1; interval > TimeSpan.Zero && time < last; i++, time += interval)
                        aac.AddChapterStop(time, Globals.MyOptions.AddRegularPrefix + " " + i.ToString("00"));
                    if (aac.SourcePath == aac.DestPath)
                    {
                        string origfile = Path.Combine(Globals.ExtractPath(aac.SourcePath), "~" + Globals.ExtractFilename(aac.SourcePath));
                        if (File.Exists(origfile))
                            File.Delete(origfile);
                        File.Move(aac.SourcePath, origfile);
                        aac.SourcePath = origfile;
                    }
                    return aac.SaveFile() ? "done" : "failed: " + error;
                }
                catch (Exception ex)
                {
                    return "failed: " + ex.Message;
                }
            }
        }
    }
}
