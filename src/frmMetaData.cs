/*
 * Edits four book tags in text boxes. The properties read and write the boxes directly, so a
 * caller sets them before ShowDialog and reads them back afterwards. Both buttons close through
 * their DialogResult, with no checks.
 */
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// Edits the book's title, author, part name and genre.
    /// </summary>
    public class frmMetaData : frmDialog
    {
        private readonly TextBox txtBookTitle;
        private readonly TextBox txtAuthor;
        private readonly TextBox txtPartName;
        private readonly TextBox txtGenre;

        /// <summary>
        /// There is no stored copy: after Cancel the getters still return whatever was typed, so
        /// callers must check the dialog result first.
        /// </summary>
        public string BookTitle { get => this.txtBookTitle.Text; set => this.txtBookTitle.Text = value; }
        public string Author { get => this.txtAuthor.Text; set => this.txtAuthor.Text = value; }
        public string PartName { get => this.txtPartName.Text; set => this.txtPartName.Text = value; }
        public string Genre { get => this.txtGenre.Text; set => this.txtGenre.Text = value; }

        public frmMetaData() : base("Edit Metadata", 485, 210)
        {
            this.AddLabel("label1", "Book title:", 17, 53);
            this.txtBookTitle = this.AddTextBox("txtBookTitle", "", 130, 50, 330);
            this.AddLabel("label2", "Author:", 17, 83);
            this.txtAuthor = this.AddTextBox("txtAuthor", "", 130, 80, 330);
            this.AddLabel("label3", "Part name:", 17, 113);
            this.txtPartName = this.AddTextBox("txtPartName", "", 130, 110, 330);
            this.AddLabel("label4", "Genre:", 17, 143);
            this.txtGenre = this.AddTextBox("txtGenre", "", 130, 140, 330);
            // Enter gives OK.
            this.AcceptButton = this.AddButton("butOK", "OK", 157, 178, DialogResult.OK, null);
            this.AddButton("butCancel", "Cancel", 252, 178, DialogResult.Cancel, null);
        }
    }
}
