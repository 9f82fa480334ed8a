using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace ChapterMaster
{
    /// <summary>
    /// The user's settings, kept as XML in Options.xml beside the program.
    /// </summary>
    public class Options
    {
        public enum ImageGrabOptions { Undefined, NoCropping, CropFromTop, CropFromLeft, CropFromRight, CropFromBottom, CropFromCentre, Pad }
        public enum SaveOptions { PromptForNew, RenameOriginal }

        public string AddRegularPrefix = "Chapter";
        public ImageGrabOptions ImageGrab = ImageGrabOptions.NoCropping;
        public SaveOptions SaveOption = SaveOptions.RenameOriginal;
        public int DefaultInterval = 15;
        public bool Debugging;
        public int ImageSize = 2048;
        public bool CheckForUpdates = true;
        public string LastOpenAudioPath = "";
        public string LastOpenImagePath = "";

        [XmlIgnore]
        public Color PadColor = Color.Black;

        /// <summary>
        /// PadColor as XML holds it: a name or #RRGGBB.
        /// </summary>
        [XmlElement("PadColor")]
        public string PadColorText
        {
            get { return ColorTranslator.ToHtml(PadColor); }
            set { PadColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// The defaults when the file is missing or can't be read.
        /// </summary>
        public static Options Load(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return (Options)new XmlSerializer(typeof(Options)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return new Options();
            }
        }

        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(Options)).Serialize(stream, this);
            }
        }
    }
}
