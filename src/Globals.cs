using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// What every form shares: the options, the path and time helpers, the button rollover look
    /// and the debugging log.
    /// </summary>
    public static class Globals
    {
        public enum TextPositions
        {
            Undefined, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
        }

        public static Options MyOptions = Options.Load(Path.Combine(Application.StartupPath, "Options.xml"));
        public static bool ManualUpdateCheck;
        private static readonly StringBuilder SessionLog = new StringBuilder("Session started " + DateTime.Now + Environment.NewLine);
        private static readonly char[] Separators = { '/', '\\' };

        /// <summary>
        /// The folder part of a path written with "/" or "\", without the last separator.
        /// </summary>
        public static string ExtractPath(string path)
        {
            int i = (path ?? "").LastIndexOfAny(Separators);
            return i < 0 ? "" : path.Substring(0, i);
        }

        public static string ExtractFilename(string path)
        {
            return ExtractFilename(path, true);
        }

        public static string ExtractFilename(string path, bool withExtension)
        {
            path = path ?? "";
            string name = path.Substring(path.LastIndexOfAny(Separators) + 1);
            int dot = name.LastIndexOf('.');
            return withExtension || dot <= 0 ? name : name.Substring(0, dot);
        }

        /// <summary>
        /// The extension in lower case, without its dot; "" when there is none.
        /// </summary>
        public static string ExtractExtension(string path)
        {
            string name = ExtractFilename(path);
            int dot = name.LastIndexOf('.');
            return dot <= 0 ? "" : name.Substring(dot + 1).ToLowerInvariant();
        }

        /// <summary>
        /// Replaces each character that a file name can't hold on any system with '_'.
        /// </summary>
        public static string SafeFileName(string name)
        {
            var b = new StringBuilder(name);
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] < ' ' || "\\/:*?\"<>|".IndexOf(b[i]) >= 0) b[i] = '_';
            }
            return b.ToString();
        }

        public static string GetAppDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ChapterMaster");
        }

        public static string MyDocuments()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        public static string GetMyMusic()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        }

        public static string GetMyPics()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// "HH:MM:SS", hours counting past 24, with that many decimals of a second when above 0.
        /// </summary>
        public static string TimeCode(TimeSpan time, int decimals)
        {
            string code = ((long)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
            if (decimals > 0)
            {
                code += "." + (time.Ticks % TimeSpan.TicksPerSecond).ToString("0000000").Substring(0, Math.Min(decimals, 7));
            }
            return code;
        }

        public static void HighlightButton(Button button)
        {
            button.ForeColor = Color.RoyalBlue;
        }

        public static void UnHighlightButton(Button button)
        {
            button.ForeColor = SystemColors.ControlText;
        }

        public static void AddToLog(string message)
        {
            SessionLog.AppendLine(DateTime.Now + " " + message);
        }

        /// <summary>
        /// With debugging on, appends this session's log to ChapterMaster.log in the app-data folder.
        /// </summary>
        public static void SaveLog()
        {
            if (!MyOptions.Debugging) return;
            try
            {
                Directory.CreateDirectory(GetAppDataPath());
                File.AppendAllText(Path.Combine(GetAppDataPath(), "ChapterMaster.log"), SessionLog.ToString());
                SessionLog.Clear();
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to write the debugging log: " + e.Message, "ChapterMaster");
            }
        }
    }
}
