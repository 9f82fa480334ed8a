using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// Tells that a newer version is available and asks whether to download it.
    /// </summary>
    public class frmAsk : frmDialog
    {
        public frmAsk(string newVersion) : base("Update Available", 420, 130)
        {
            this.AddLabel("labMessage", "Version " + newVersion + " of Chapter Master is available.\r\n\r\nDownload it now?", 17, 40);
            this.AddButton("butYes", "Yes", 130, 98, DialogResult.Yes, null);
            this.AddButton("butNo", "No", 215, 98, DialogResult.No, null);
        }
    }
}
