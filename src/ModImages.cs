/*
 * Holds a list of ModImage objects looked up by FinalImagePath, where adding an image replaces any
 * earlier entry with the same path.
 */
using System;
using System.Collections.Generic;

namespace ChapterMaster
{
    public class ModImages : List<ModImage>
    {
        public ModImage GetModImage(string finalpath)
        {
            if (String.IsNullOrEmpty(finalpath)) return null;
            foreach (ModImage mi in this)
            {
                if (mi.FinalImagePath == finalpath) return mi;
            }
            return null;
        }

        /// <summary>
        /// Hides List.Add rather than overriding it, so calls made through a List&lt;ModImage&gt;
        /// reference skip the replacement.
        /// </summary>
        public new void Add(ModImage modImage)
        {
            ModImage img = GetModImage(modImage.FinalImagePath);
            Remove(img);
            base.Add(modImage);
        }
    }
}
