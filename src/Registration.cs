using System;
using System.Globalization;
using System.IO;
using System.Net;

namespace ChapterMaster
{
    /// <summary>
    /// The licence: a key the vendor's licence server accepted, stored for this user, or else a
    /// 30-day trial counted from the first start.
    /// </summary>
    public static class Registration
    {
        public const int TrialDays = 30;
        private const string CheckUrl = "http://www.vendor.example/products/chaptermaster/checkkey.php";

        private static string KeyFile => Path.Combine(Globals.GetAppDataPath(), "Registration.txt");
        private static string TrialFile => Path.Combine(Globals.GetAppDataPath(), "Trial.txt");

        public static bool IsRegistered()
        {
            return File.Exists(KeyFile) && File.ReadAllLines(KeyFile).Length == 2;
        }

        public static bool IsExhausted()
        {
            return !IsRegistered() && TrialDaysLeft() <= 0;
        }

        /// <summary>
        /// The days of trial left; the first call records the first start.
        /// </summary>
        public static int TrialDaysLeft()
        {
            if (!File.Exists(TrialFile))
            {
                Directory.CreateDirectory(Globals.GetAppDataPath());
                File.WriteAllText(TrialFile, DateTime.Now.ToString("o"));
            }
            DateTime firstStart;
            if (!DateTime.TryParse(File.ReadAllText(TrialFile).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstStart))
                return 0;
            return TrialDays - (int)Math.Floor((DateTime.Now - firstStart).TotalDays);
        }

        /// <summary>
        /// Asks the licence server whether the key is good and stores it only on a yes. Throws
        /// WebException when the server can't be reached.
        /// </summary>
        public static bool Register(string name, string key)
        {
            string url = CheckUrl + "?name=" + Uri.EscapeDataString(name) + "&key=" + Uri.EscapeDataString(key);
            using (WebResponse response = WebRequest.Create(url).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                if (reader.ReadToEnd().Trim() != "VALID") return false;
            }
            Directory.CreateDirectory(Globals.GetAppDataPath());
            File.WriteAllLines(KeyFile, new[] { name, key });
            return true;
        }
    }
}
