/*
 * Holds one full path string and describes it for a property grid through ComponentModel
 * attributes. Path and FileName have no storage of their own; each read passes the current full
 * path to a Globals helper, so they follow any later change to FullPath.
 */
using System.ComponentModel;

namespace ChapterMaster
{
    public class FilePath
    {
        /// <summary>
        /// Starts empty rather than null, so the Globals helpers get a string even if FullPath is
        /// never set.
        /// </summary>
        private string myFullPath = "";

        [Category("Standard Properties")]
        [DisplayName("Full Path")]
        [Description("The full name of this file.")]
        public string FullPath
        {
            get
            {
                return myFullPath;
            }
            set
            {
                myFullPath = value;
            }
        }

        /// <summary>
        /// Hidden from browsing and marked read-only, since the value is derived and has no setter.
        /// </summary>
        [BrowsableAttribute(false), ReadOnlyAttribute(true), DesignOnlyAttribute(true)]
        [Category("Standard Properties")]
        [DisplayName("Path")]
        [Description("the path of this file.")]
        public string Path
        {
            get
            {
                return Globals.ExtractPath(myFullPath);
            }
        }

        [BrowsableAttribute(false), ReadOnlyAttribute(true), DesignOnlyAttribute(true)]
        [Category("Standard Properties")]
        [DisplayName("File Name")]
        [Description("The name of this file.")]
        public string FileName
        {
            get
            {
                return Globals.ExtractFilename(myFullPath);
            }
        }

        public FilePath()
        {
            ;
        }

        /// <summary>
        /// Stores the argument unchanged, with no checks.
        /// </summary>
        public FilePath(string filepath)
        {
            myFullPath = filepath;
        }

        /// <summary>
        /// Gives the same result as FileName.
        /// </summary>
        public override string ToString()
        {
            return Globals.ExtractFilename(myFullPath);
        }
    }
}
