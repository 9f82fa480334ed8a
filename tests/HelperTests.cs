/*
 * Checks the static helpers without opening the main form: image cropping, resizing and padding,
 * the time-code text, path and file-name splitting for both separators, and options loading,
 * defaults and saving.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace ChapterMaster.Tests
{
    public class HelperTests : TestBase
    {
        [Theory]
        [InlineData(ImageTools.AnchorPosition.Top, KnownColor.Red, KnownColor.Red)]
        [InlineData(ImageTools.AnchorPosition.Bottom, KnownColor.Blue, KnownColor.Blue)]
        [InlineData(ImageTools.AnchorPosition.Centre, KnownColor.Green, KnownColor.Green)]
        public void CropKeepsTheAnchoredPartOfATallImage(ImageTools.AnchorPosition anchor, KnownColor top, KnownColor bottom)
        {
            // The 100×300 image has three 100-pixel bands. Scaled to the 50-pixel width it becomes
            // 50×150 with 50-pixel bands, so Top, Centre and Bottom each crop out exactly one
            // band.
            using (var tall = new Bitmap(100, 300))
            {
                using (Graphics g = Graphics.FromImage(tall))
                {
                    g.FillRectangle(Brushes.Red, 0, 0, 100, 100);
                    g.FillRectangle(Brushes.Green, 0, 100, 100, 100);
                    g.FillRectangle(Brushes.Blue, 0, 200, 100, 100);
                }
                using (var cut = (Bitmap)ImageTools.Crop(tall, 50, 50, anchor))
                {
                    Assert.Equal(new Size(50, 50), cut.Size);
                    // Rows 2 and 47 sit just inside the crop's edges, away from any blending where
                    // bands meet.
                    Assert.Equal(Color.FromKnownColor(top).ToArgb(), cut.GetPixel(25, 2).ToArgb());
                    Assert.Equal(Color.FromKnownColor(bottom).ToArgb(), cut.GetPixel(25, 47).ToArgb());
                }
            }
        }

        [Fact]
        public void CropLeftAndRightScaleToTheHeightAndKeepThatSide()
        {
            using (var wide = new Bitmap(300, 100))
            {
                using (Graphics g = Graphics.FromImage(wide))
                {
                    g.FillRectangle(Brushes.Red, 0, 0, 150, 100);
                    g.FillRectangle(Brushes.Blue, 150, 0, 150, 100);
                }
                // Scaled to height 50, the 300×100 image becomes 150×50 with red over x 0–74, so a
                // left crop is all red. The right crop is taken from the unscaled image and is
                // expected to be blue at x 5.
                using (var left = (Bitmap)ImageTools.Crop(ImageTools.ConstrainProportions(wide, 50, ImageTools.Dimensions.Height), 50, 50, ImageTools.AnchorPosition.Left))
                using (var right = (Bitmap)ImageTools.Crop(wide, 50, 50, ImageTools.AnchorPosition.Right))
                {
                    Assert.Equal(new Size(50, 50), left.Size);
                    Assert.Equal(Color.Red.ToArgb(), left.GetPixel(45, 25).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), right.GetPixel(5, 25).ToArgb());
                }
            }
        }

        [Fact]
        public void ConstrainProportionsAndFixedSizeKeepTheShape()
        {
            using (var wide = new Bitmap(400, 200))
            {
                using (Graphics g = Graphics.FromImage(wide)) g.Clear(Color.White);
                // The 400×200 image is 2:1, so width 100 gives 100×50 and height 100 gives
                // 200×100.
                Assert.Equal(new Size(100, 50), ImageTools.ConstrainProportions(wide, 100, ImageTools.Dimensions.Width).Size);
                Assert.Equal(new Size(200, 100), ImageTools.ConstrainProportions(wide, 100, ImageTools.Dimensions.Height).Size);
                // Fitting 400×200 into 100×100 leaves a 100×50 picture with 25 pixels of pad
                // colour above and below, so (50,10) is pad and (50,50) is picture.
                using (var padded = (Bitmap)ImageTools.FixedSize(wide, 100, 100, Color.Black))
                {
                    Assert.Equal(new Size(100, 100), padded.Size);
                    Assert.Equal(Color.Black.ToArgb(), padded.GetPixel(50, 10).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), padded.GetPixel(50, 50).ToArgb());
                }
            }
        }

        [Fact]
        public void TimeCodeShowsHoursPastADayAndTheDecimalsAskedFor()
        {
            // 65.75 s with no decimals gives 00:01:05, so the fraction is dropped, not rounded.
            Assert.Equal("00:01:05", Globals.TimeCode(TimeSpan.FromSeconds(65.75), 0));
            // One day and two hours shows as 26 hours, and 3.750 s at one decimal gives 3.7.
            Assert.Equal("26:00:03.7", Globals.TimeCode(new TimeSpan(1, 2, 0, 3, 750), 1));
            Assert.Equal("00:00:00.050", Globals.TimeCode(TimeSpan.FromMilliseconds(50), 3));
        }

        [Theory]
        [InlineData(@"C:\Books\My Book.M4B")]
        [InlineData("/home/me/Books/My Book.M4B")]
        public void PathHelpersTakeBothSeparators(string path)
        {
            // ExtractPath removes the name and the separator before it.
            Assert.Equal(path.Substring(0, path.Length - "My Book.M4B".Length - 1), Globals.ExtractPath(path));
            Assert.Equal("My Book.M4B", Globals.ExtractFilename(path));
            Assert.Equal("My Book", Globals.ExtractFilename(path, false));
            // The extension comes back lower-case and without its dot.
            Assert.Equal("m4b", Globals.ExtractExtension(path));
        }

        [Fact]
        public void SafeFileNameAndNamesWithoutExtension()
        {
            // Each of / : ? * becomes an underscore, while spaces stay.
            Assert.Equal("A_B_ C_D_", Globals.SafeFileName("A/B: C?D*"));
            Assert.Equal("", Globals.ExtractExtension("/books/README"));
            // A name that starts with a dot is kept whole when the extension is removed.
            Assert.Equal(".hidden", Globals.ExtractFilename("/books/.hidden", false));
        }

        [Fact]
        public void OptionsFallBackToDefaultsWhenTheFileIsMissingOrCorrupt()
        {
            // The XML is cut short and holds a non-number, so loading cannot succeed.
            File.WriteAllText(DataFile("bad.xml"), "<Options><DefaultInterval>many</DefaultInterval>");
            foreach (string file in new[] { DataFile("missing.xml"), DataFile("bad.xml") })
            {
                Options o = Options.Load(file);
                // A missing file and a corrupt one give the same defaults.
                Assert.Equal(("Chapter", 15, 2048, Options.SaveOptions.RenameOriginal, Options.ImageGrabOptions.NoCropping),
                    (o.AddRegularPrefix, o.DefaultInterval, o.ImageSize, o.SaveOption, o.ImageGrab));
            }
            var saved = new Options { PadColor = Color.FromArgb(10, 20, 30) };
            saved.Save(DataFile("o.xml"));
            // The colours are compared with ToArgb because Color equality also looks at how the
            // colour was made, not just its value.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Options.Load(DataFile("o.xml")).PadColor.ToArgb());
        }
    }
}
