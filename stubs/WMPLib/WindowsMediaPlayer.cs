// Stand-in for the Windows Media Player control (WMPLib), which this machine does not have.
// It plays nothing: it keeps a play position that advances with the clock while playing, knows
// the media's length from the file's movie header (mvhd), and raises PlayStateChange with Media
// Player's numbers (1 stopped, 2 paused, 3 playing, 8 media ended) and MediaError for a missing file.
using System;
using System.Diagnostics;
using System.IO;

namespace WMPLib
{
    public delegate void PlayStateChangeHandler(int NewState);
    public delegate void MediaErrorHandler(object pMediaObject);

    public class Settings
    {
        public bool autoStart = true;
    }

    public class Controls
    {
        private readonly WindowsMediaPlayer player;
        private readonly Stopwatch clock = new Stopwatch();
        private double startPosition;

        internal Controls(WindowsMediaPlayer player)
        {
            this.player = player;
        }

        internal bool Playing => clock.IsRunning;

        public double currentPosition
        {
            get
            {
                double position = startPosition + clock.Elapsed.TotalSeconds;
                if (Playing && position >= player.Length)
                {
                    // Media Player stops at the end and reports "media ended", then "stopped".
                    Hold(player.Length);
                    player.RaiseState(8);
                    player.RaiseState(1);
                }
                return Playing ? position : startPosition;
            }
            set
            {
                startPosition = Math.Max(0, Math.Min(value, player.Length));
                if (Playing) clock.Restart();
            }
        }

        public void play()
        {
            if (player.Length <= 0) return;
            if (startPosition >= player.Length) startPosition = 0;
            clock.Restart();
            player.RaiseState(3);
        }

        public void pause()
        {
            if (!Playing) return;
            Hold(currentPosition);
            player.RaiseState(2);
        }

        internal void Hold(double position)
        {
            clock.Reset();
            startPosition = position;
        }
    }

    public class WindowsMediaPlayer
    {
        private string url = "";

        public event PlayStateChangeHandler PlayStateChange;
        public event MediaErrorHandler MediaError;

        public Settings settings { get; } = new Settings();
        public Controls controls { get; }

        /// <summary>The media's length in seconds, 0 when none is loaded.</summary>
        internal double Length { get; private set; }

        public WindowsMediaPlayer()
        {
            controls = new Controls(this);
        }

        public string URL
        {
            get => url;
            set
            {
                url = value ?? "";
                bool wasPlaying = controls.Playing;
                controls.Hold(0);
                Length = 0;
                if (wasPlaying) RaiseState(1);
                if (url.Length == 0) return;
                if (!File.Exists(url))
                {
                    MediaError?.Invoke(this);
                    return;
                }
                Length = ReadLength(url);
                if (settings.autoStart) controls.play();
            }
        }

        internal void RaiseState(int state)
        {
            PlayStateChange?.Invoke(state);
        }

        /// <summary>
        /// Finds moov/mvhd among the boxes and returns duration / timescale; 0 when there is none.
        /// </summary>
        private static double ReadLength(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                long end = reader.BaseStream.Length;
                while (reader.BaseStream.Position + 8 <= end)
                {
                    long start = reader.BaseStream.Position;
                    long size = ReadUInt(reader, 4);
                    string type = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4));
                    if (size == 1) size = ReadUInt(reader, 8);
                    if (size == 0) size = end - start;
                    if (size < 8) return 0;
                    if (type == "moov") continue;
                    if (type == "mvhd")
                    {
                        int version = reader.ReadByte();
                        reader.ReadBytes(3 + (version == 1 ? 16 : 8));
                        double timescale = ReadUInt(reader, 4);
                        double duration = ReadUInt(reader, version == 1 ? 8 : 4);
                        return timescale > 0 ? duration / timescale : 0;
                    }
                    reader.BaseStream.Position = start + size;
                }
            }
            return 0;
        }

        private static long ReadUInt(BinaryReader reader, int bytes)
        {
            long value = 0;
            for (int i = 0; i < bytes; i++) value = (value << 8) | reader.ReadByte();
            return value;
        }
    }
}
