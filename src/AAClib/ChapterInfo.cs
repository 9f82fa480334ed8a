using System;

namespace AAClib
{
    /// <summary>
    /// One chapter stop: its start (as a time and in the units of the audio track's timescale,
    /// kept in step), its title and its picture.
    /// </summary>
    public class ChapterInfo
    {
        private readonly uint myTimeScale = 1000;
        private long myStartUnits;

        public string Text { get; set; } = "";
        public string ImagePath { get; set; } = "";
        public string SourceImagePath { get; set; } = "";

        public ChapterInfo()
        {
        }

        internal ChapterInfo(uint timeScale)
        {
            if (timeScale > 0) myTimeScale = timeScale;
        }

        public long StartTimeInUnits
        {
            get { return myStartUnits; }
            set { myStartUnits = value; }
        }

        public TimeSpan StartTime
        {
            get { return new TimeSpan((long)Math.Round(myStartUnits * 10000000d / myTimeScale)); }
            set { myStartUnits = (long)Math.Round(value.Ticks / 10000000d * myTimeScale); }
        }

        /// <summary>
        /// The list box shows "HH:MM:SS.f  title"; hours run past 24 for long books.
        /// </summary>
        public override string ToString()
        {
            TimeSpan t = StartTime;
            return ((int)t.TotalHours).ToString("00") + t.ToString(@"\:mm\:ss\.f") + "  " + Text;
        }
    }
}
