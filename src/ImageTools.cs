using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ChapterMaster
{
    /// <summary>
    /// Scaling, cropping and padding of pictures.
    /// </summary>
    public static class ImageTools
    {
        public enum Dimensions { Width, Height }
        public enum AnchorPosition { Top, Bottom, Left, Right, Centre }

        /// <summary>
        /// Scales the image so that the given dimension is size, keeping its proportions: a
        /// 400x200 image constrained to width 100 becomes 100x50.
        /// </summary>
        public static Image ConstrainProportions(Image image, int size, Dimensions dimension)
        {
            double scale = (double)size / (dimension == Dimensions.Width ? image.Width : image.Height);
            int w = Math.Max(1, (int)Math.Round(image.Width * scale));
            int h = Math.Max(1, (int)Math.Round(image.Height * scale));
            return Draw(image, w, h, Color.Transparent, new Rectangle(0, 0, w, h));
        }

        /// <summary>
        /// A width x height cut of the image, scaled just enough to cover it, anchored at one side
        /// (or the centre) and centred along the other.
        /// </summary>
        public static Image Crop(Image image, int width, int height, AnchorPosition anchor)
        {
            double scale = Math.Max((double)width / image.Width, (double)height / image.Height);
            int w = (int)Math.Ceiling(image.Width * scale);
            int h = (int)Math.Ceiling(image.Height * scale);
            int x = (width - w) / 2;
            int y = (height - h) / 2;
            switch (anchor)
            {
                case AnchorPosition.Top: y = 0; break;
                case AnchorPosition.Bottom: y = height - h; break;
                case AnchorPosition.Left: x = 0; break;
                case AnchorPosition.Right: x = width - w; break;
            }
            return Draw(image, width, height, Color.Transparent, new Rectangle(x, y, w, h));
        }

        /// <summary>
        /// The whole image fitted inside width x height, centred, the rest filled with padColor.
        /// </summary>
        public static Image FixedSize(Image image, int width, int height, Color padColor)
        {
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            int w = (int)Math.Round(image.Width * scale);
            int h = (int)Math.Round(image.Height * scale);
            return Draw(image, width, height, padColor, new Rectangle((width - w) / 2, (height - h) / 2, w, h));
        }

        private static Image Draw(Image image, int width, int height, Color background, Rectangle target)
        {
            var bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(background);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, target, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }
            return bmp;
        }
    }
}
