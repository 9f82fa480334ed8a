namespace ChapterMaster.Properties {
    using System.Drawing;

    /// <summary>
    /// Typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("ChapterMaster.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static Bitmap Get(string name) {
            return (Bitmap)ResourceManager.GetObject(name);
        }

        internal static Bitmap Minus => Get("Minus");
        internal static Bitmap Plus => Get("Plus");
        internal static Bitmap NoImage => Get("NoImage");
        internal static Bitmap pause2 => Get("pause2");
        internal static Bitmap play => Get("play");
        internal static Bitmap CloseCross => Get("CloseCross");
        internal static Bitmap FastForward => Get("FastForward");
        internal static Bitmap FastBackward => Get("FastBackward");
        internal static Bitmap PrevChap => Get("PrevChap");
        internal static Bitmap NextChap => Get("NextChap");
        internal static Bitmap Minimize => Get("Minimize");
        internal static Bitmap ChapterMaster_Background2 => Get("ChapterMaster_Background2");
        internal static Bitmap Option_Form3 => Get("Option_Form3");
        internal static Bitmap Edit_Chapter3 => Get("Edit_Chapter3");
    }
}
