/*
 * Keeps one image in two stages, a final image and a source image, each held in memory and backed
 * by a numbered PNG file in the app-data folder, or in My Documents if that folder cannot be
 * created. Every instance claims a new file path from a static counter when it is built. The
 * FinalBitmap and SourceBitmap getters load from disk only when nothing is in memory. When no
 * source path is set, SourceBitmap first writes the final image to a freshly numbered file with
 * SaveFinalAsSource and then loads it back. Failures are mostly caught and reported through
 * LastError, which a later success resets to empty.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ChapterMaster
{
    public class ModImage
    {
        /// <summary>
        /// Shared by all instances and starting at zero in each process, so names restart at
        /// temp00000.png on every run; the save methods delete whatever file already sits at a path
        /// before writing.
        /// </summary>
        private static int NextNumber;
        /// <summary>
        /// Empty until the path constructor loads a file or SaveFinalAsSource writes one;
        /// SourceBitmap treats empty as having no source yet.
        /// </summary>
        private string mySourceImagePath = "";
        private string myFinalImagePath = "";
        private string myLastError = "";
        private Options.ImageGrabOptions myCropStyle = Options.ImageGrabOptions.Undefined;
        private Image myFinalBitmap = null;
        private Image mySourceBitmap = null;
        /// <summary>
        /// The Super* fields and the crop style are plain stored settings; no method in this class
        /// reads them.
        /// </summary>
        private Globals.TextPositions mySuperPosition = Globals.TextPositions.Undefined;
        private string mySuperText = "";
        private bool mySuperimpose = false;
        private Font mySuperFont = null;
        private Color mySuperColor;

        /// <summary>
        /// Even an empty instance claims a number, so instances built one after another get
        /// different FinalImagePath values.
        /// </summary>
        public ModImage()
        {
            SetFinalFilepath();
        }

        private void SetFinalFilepath()
        {
            myFinalImagePath = GetNextFilepath();
        }

        private static string GetNextFilepath()
        {
            // Example: with NextNumber at 42 this gives temp00042.png in the folder; the format
            // pads to five digits, and larger numbers simply grow longer.
            string filepath = Path.Combine(GetOrCreateAppDataFolder(), "temp" + NextNumber.ToString("00000") + ".png");
            NextNumber++;
            return filepath;
        }

        public ModImage(Image anImage)
        {
            SetFinalFilepath();
            // The image is kept only in memory; nothing is written until SaveFinal or
            // SaveFinalAsSource is called.
            myFinalBitmap = anImage;
        }

        public ModImage(string aFilePath)
        {
            SetFinalFilepath();
            // A missing file leaves the bitmap null, the source path empty and LastError
            // unchanged, so a later FinalBitmap read tries this instance's own temp path instead.
            if (File.Exists(aFilePath))
            {
                try
                {
                    myFinalBitmap = Image.FromFile(aFilePath);
                    mySourceImagePath = aFilePath;
                    myLastError = "";
                }
                catch (Exception exc)
                {
                    myLastError = exc.Message;
                    myFinalBitmap = null;
                }
            }
        }

        public Image FinalBitmap
        {
            get
            {
                if (myFinalBitmap == null)
                {
                    try
                    {
                        // A missing file gives null, with LoadFinal's message in LastError.
                        LoadFinal();
                        return myFinalBitmap;
                    }
                    catch (Exception exc)
                    {
                        myLastError = exc.Message;
                        return null;
                    }
                }
                else
                {
                    return myFinalBitmap;
                }
            }
            set
            {
                myFinalBitmap = value;
            }
        }

        public string FinalImagePath
        {
            get
            {
                return myFinalImagePath;
            }
        }

        public Options.ImageGrabOptions CropStyle
        {
            get
            {
                return myCropStyle;
            }
            set
            {
                myCropStyle = value;
            }
        }

        public Globals.TextPositions SuperPosition
        {
            get
            {
                return mySuperPosition;
            }
            set
            {
                mySuperPosition = value;
            }
        }

        public string SuperText
        {
            get
            {
                return mySuperText;
            }
            set
            {
                mySuperText = value;
            }
        }

        public Font SuperFont
        {
            get
            {
                return mySuperFont;
            }
            set
            {
                mySuperFont = value;
            }
        }

        public Color SuperColor
        {
            get
            {
                return mySuperColor;
            }
            set
            {
                mySuperColor = value;
            }
        }

        public string SourceImagePath
        {
            get
            {
                return mySourceImagePath;
            }
            set
            {
                mySourceImagePath = value;
            }
        }

        public Image SourceBitmap
        {
            get
            {
                // A cached source image is returned even if SourceImagePath has been changed since
                // it was loaded.
                if (mySourceBitmap != null)
                {
                    return mySourceBitmap;
                }
                if (!String.IsNullOrEmpty(mySourceImagePath))
                {
                    try
                    {
                        // A missing file gives null, with LoadSource's message in LastError.
                        LoadSource();
                        return mySourceBitmap;
                    }
                    catch (Exception exc)
                    {
                        myLastError = exc.Message;
                        return null;
                    }
                }
                else
                {
                    // With no source path, the final image becomes the source: it is saved to a
                    // new numbered file, that path is stored, and the image is loaded back from
                    // there.
                    if (SaveFinalAsSource())
                    {
                        try
                        {
                            LoadSource();
                            myLastError = "";
                            return mySourceBitmap;
                        }
                        catch (Exception exc)
                        {
                            myLastError = exc.Message;
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                mySourceBitmap = value;
            }
        }

        public string LastError
        {
            get
            {
                return myLastError;
            }
        }

        public bool Superimpose
        {
            get
            {
                return mySuperimpose;
            }
            set
            {
                mySuperimpose = value;
            }
        }

        public bool SaveFinal()
        {
            // Without an in-memory final image this returns false and leaves LastError as it was.
            if (myFinalBitmap != null)
            {
                try
                {
                    if (File.Exists(myFinalImagePath)) File.Delete(myFinalImagePath);
                    myFinalBitmap.Save(myFinalImagePath, ImageFormat.Png);
                }
                catch (Exception exc)
                {
                    myLastError = exc.Message;
                    return false;
                }
                myLastError = "";
                return true;
            }
            return false;
        }

        public bool SaveFinalAsSource()
        {
            // Disk is tried first when nothing is in memory; an exception thrown by LoadFinal here
            // is not caught and passes to the caller.
            if (myFinalBitmap == null) LoadFinal();
            if (myFinalBitmap != null)
            {
                try
                {
                    // The final image's temp file is deleted and the image goes to a newly
                    // numbered path instead. Example: a final path of temp00003.png with
                    // NextNumber at 7 deletes temp00003.png and writes temp00007.png as the
                    // source, while the bitmap stays in memory for FinalBitmap.
                    if (File.Exists(myFinalImagePath)) File.Delete(myFinalImagePath);
                    mySourceImagePath = GetNextFilepath();
                    myFinalBitmap.Save(mySourceImagePath, ImageFormat.Png);
                }
                catch (Exception exc)
                {
                    myLastError = exc.Message;
                    return false;
                }
                myLastError = "";
                return true;
            }
            return false;
        }

        public bool LoadFinal()
        {
            // Unlike the missing-file case, a file that exists but cannot be decoded throws out of
            // this method.
            if (File.Exists(myFinalImagePath))
            {
                // A copy is kept, so the file is not held open and the next save can replace it.
                using (Image onDisk = Image.FromFile(myFinalImagePath))
                {
                    myFinalBitmap = new Bitmap(onDisk);
                }
            }
            else
            {
                myLastError = "File does not exist: " + myFinalImagePath;
                return false;
            }
            myLastError = "";
            return true;
        }

        public bool LoadSource()
        {
            if (File.Exists(mySourceImagePath))
            {
                // Unlike LoadFinal, no copy is made, so the source file stays in use for as long
                // as this image is held.
                mySourceBitmap = Image.FromFile(mySourceImagePath);
            }
            else
            {
                myLastError = "File does not exist: " + mySourceImagePath;
                return false;
            }
            myLastError = "";
            return true;
        }

        private static string GetOrCreateAppDataFolder()
        {
            string path = Globals.GetAppDataPath();
            // If creation fails, My Documents is used for this one path only; the next call tries
            // to create the folder again.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    return Globals.MyDocuments();
                }
            }
            return path;
        }
        /// <summary>
        /// Deletes every file in the app-data folder with an image extension, not only those made
        /// by GetNextFilepath. Without that folder nothing is deleted, not even in My Documents.
        /// </summary>
        public static void CleanOutTempImages()
        {
            string path = Globals.GetAppDataPath();
            if (Directory.Exists(path))
            {
                string[] filenames = Directory.GetFiles(path);
                foreach (string s in filenames)
                {
                    // Errors are swallowed per file, so one file that cannot be deleted does not
                    // stop the rest.
                    try
                    {
                        string ext = "." + Globals.ExtractExtension(s);
                        // Array.IndexOf compares strings exactly, case included, against these
                        // five extensions.
                        if (Array.IndexOf(new string[] { ".jpg", ".gif", ".png", ".tif", ".bmp" }, ext) >= 0) File.Delete(s);
                    }
                    catch { };
                }
            }
        }
    }
}
