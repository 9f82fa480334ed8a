/*
 * Exercises the picture side of the main form: changing, editing and clearing the cover, and
 * giving chapters pictures singly or by dropping several. It also checks the import dialog's crop
 * and title options. Test pictures are made on the spot as single-colour PNGs in the data folder,
 * and what the form shows is judged by the colour at the centre of its picture box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AAClib;
using Xunit;

namespace ChapterMaster.Tests
{
    public class ImageTests : TestBase
    {
        /// <summary>
        /// Writes a width×height PNG filled with one colour and returns its path.
        /// </summary>
        private string Picture(string name, int width, int height, Color color)
        {
            using (var b = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(color);
                b.Save(DataFile(name), System.Drawing.Imaging.ImageFormat.Png);
            }
            return DataFile(name);
        }

        /// <summary>
        /// Reads the centre pixel from a copy of the shown image, and disposes of the copy
        /// afterwards.
        /// </summary>
        private static Color Shown(frmMaster master)
        {
            using (var shown = new Bitmap(Get<PictureBox>(master, "picChapPic").Image))
                return shown.GetPixel(shown.Width / 2, shown.Height / 2);
        }

        [Fact]
        public void ChangeEditAndClearTheCoverOfferingMetadataWhenTheBookHasNoTitle()
        {
            frmMaster master = OpenMaster(DataFile("plain.m4a"));
            Get<RadioButton>(master, "radCoverArt").Checked = true;
            // A file without an image extension is refused before it is read.
            File.WriteAllText(DataFile("cover"), "not a picture");
            // The file has no image extension, so the only answer needed is OK on the error
            // message.
            using (Answer(ChooseFiles(DataFile("cover")), f =>
            {
                Assert.Equal("Invalid graphic file:cover", Text(f));
                Click(f, "OK");
            }))
                Call(master, "butChangePic_Click", master, EventArgs.Empty);
            // The last answer fills in the title form, which appears because plain.m4a has no book
            // title.
            using (Answer(ChooseFiles(Picture("cover.png", 100, 80, Color.Green)), Press("OK"), Press("Yes"), f =>
            {
                Find(f, "txtBookTitle").Text = "Green Book";
                Click(f, "OK");
            }))
                Call(master, "butChangePic_Click", master, EventArgs.Empty);
            AACfile aac = Get<AACfile>(master, "AAC");
            Assert.Equal(new Size(100, 80), aac.GetArtwork().Size);
            Assert.Equal("Green Book", aac.BookTitle);
            Assert.Equal(Color.Green.ToArgb(), Shown(master).ToArgb());

            using (Answer(f =>
            {
                ((RadioButton)Find(f, "radPad")).Checked = true;
                Click(f, "OK");
            }))
                Call(master, "butEditPic_Click", master, EventArgs.Empty);
            // Padding the 100×80 cover gives an 80×80 square.
            Assert.Equal(new Size(80, 80), aac.GetArtwork().Size);

            Call(master, "clearImageToolStripMenuItem_Click", master, EventArgs.Empty);
            Assert.Null(aac.GetArtwork());
        }

        [Fact]
        public void ChapterPicturesChangeShowTheNearestEarlierAndClear()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            // In chapter art mode, picture jobs act on the selected chapter; index 1 is the second
            // chapter.
            Get<RadioButton>(master, "radChapterArt").Checked = true;
            Select(master, 1);
            using (Answer(ChooseFiles(Picture("blue.png", 60, 60, Color.Blue)), Press("OK")))
                Call(master, "changeImageToolstripItem_Click", master, EventArgs.Empty);
            AACfile aac = Get<AACfile>(master, "AAC");
            Assert.NotEqual("", aac.GetChapters()[1].ImagePath);
            Assert.Equal("", aac.GetChapters()[2].ImagePath);
            Select(master, 2);
            // Chapter 2 has no picture of its own, so the box shows the blue of chapter 1, the
            // nearest earlier one.
            Assert.Equal(Color.Blue.ToArgb(), Shown(master).ToArgb());

            // Cancel leaves the chapter's picture as it was, though the dialog drew a title on it.
            Select(master, 1);
            string picture = aac.GetChapters()[1].ImagePath;
            byte[] chosen = File.ReadAllBytes(picture);
            using (Answer(f =>
            {
                ((CheckBox)Find(f, "chkSuperimpose")).Checked = true;
                Click(f, "Cancel");
            }))
                Call(master, "butEditPic_Click", master, EventArgs.Empty);
            // The chapter's picture file is byte for byte the same after Cancel.
            Assert.Equal(chosen, File.ReadAllBytes(picture));

            Select(master, 1);
            Call(master, "butClearPic_Click", master, EventArgs.Empty);
            Assert.Equal("", aac.GetChapters()[1].ImagePath);

            // Yes answers the question raised by dropping two pictures at once; they go to the
            // first two chapters in order.
            using (Answer(Press("Yes")))
                Drop(master, Picture("a.png", 30, 30, Color.Yellow), Picture("b.png", 30, 30, Color.Cyan));
            Assert.Equal(new[] { DataFile("a.png"), DataFile("b.png"), "" }, aac.GetChapters().Select(c => c.SourceImagePath));
            // SourceImagePath keeps each dropped file, while ImagePath names a separate file that
            // must exist.
            Assert.True(aac.GetChapters().Take(2).All(c => File.Exists(c.ImagePath)));
        }

        [Fact]
        public void ImportDialogCropsAndSuperimposesTheTitle()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            Get<RadioButton>(master, "radCoverArt").Checked = true;
            // Cropping the 300×200 blue picture from the top gives a 200×200 cover, with the title
            // drawn across its middle.
            using (Answer(ChooseFiles(Picture("wide.png", 300, 200, Color.Blue)), f =>
            {
                ((RadioButton)Find(f, "radCropFromTop")).Checked = true;
                ((CheckBox)Find(f, "chkSuperimpose")).Checked = true;
                Find(f, "txtTitle").Text = "TITLE";
                ((ComboBox)Find(f, "cboTextPos")).SelectedItem = "MiddleCenter";
                Click(f, "OK");
            }))
                Call(master, "butChangePic_Click", master, EventArgs.Empty);
            using (var cover = new Bitmap(Get<AACfile>(master, "AAC").GetArtwork()))
            {
                Assert.Equal(new Size(200, 200), cover.Size);
                Assert.True(cover.GetPixel(5, 5).B > 200);
                // On row 100, x 60 to 139 crosses the title. Plain blue has no red and full blue,
                // so a pixel with strong red and one with little blue both show drawn text.
                Color[] title = Enumerable.Range(60, 80).Select(x => cover.GetPixel(x, 100)).ToArray();
                Assert.Contains(title, c => c.B < 100);
                Assert.Contains(title, c => c.R > 200);
            }
        }
    }
}
