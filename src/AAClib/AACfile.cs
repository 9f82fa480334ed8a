/*
 * Loads an MP4 audiobook's moov box into an Mp4Box tree, builds Mp4Track views of its tracks, and
 * turns the chapter text track (or udta/chpl) and the picture track into a time-ordered
 * ChapterInfo list, with tags from udta/meta/ilst. The editing methods change that list, the tags
 * and the cover, and set NeedsSave. SaveFile rebuilds ftyp and moov from this state and copies the
 * audio chunks out of SourcePath into a new mdat, so SourcePath must still hold the file ReadFile
 * read. Chapter edits and time conversions use the audio track, so they need a successful ReadFile
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace AAClib
{
    /// <summary>
    /// An AAC audiobook (.m4a / .m4b): reads its movie header, audio track, chapters (a QuickTime
    /// chapter track, else Nero chpl), chapter pictures and iTunes tags, and writes them back.
    /// </summary>
    public class AACfile : IDisposable
    {
        public enum ProcessingPhases { Reading, Saving }
        public delegate void ProcessingProgressHandler(double percentage, ProcessingPhases phase);
        public delegate void ReportErrorHandler(string message);

        public event ProcessingProgressHandler ProcessingProgress;
        public event ReportErrorHandler ReportError;

        /// <summary>
        /// Box types accepted as the first box of a file; any other first type makes ReadFile
        /// report the file and stop.
        /// </summary>
        private static readonly string[] TopLevelTypes = { "ftyp", "moov", "mdat", "free", "skip", "wide", "pnot", "uuid" };
        private const string AlbumTag = "\u00a9alb", NameTag = "\u00a9nam", ArtistTag = "\u00a9ART", GenreTag = "\u00a9gen";

        private Mp4Box myMoov;
        private Mp4Track myAudio;
        private Mp4Track myVideo;
        private uint myMovieScale;
        private long myMovieDuration;
        /// <summary>
        /// Product of every ratio given to ChangeMovieTimeScale since the last read; Moov
        /// multiplies the audio edit list's durations by it.
        /// </summary>
        private double myScaleChange = 1;
        private readonly List<ChapterInfo> myChapters = new List<ChapterInfo>();
        /// <summary>
        /// ilst items other than the four named tags and covr, written back unchanged ahead of them
        /// by MetaBox.
        /// </summary>
        private readonly List<Mp4Box> myOtherTags = new List<Mp4Box>();
        /// <summary>
        /// Picture files written by ReadChapterPictures; Dispose deletes them.
        /// </summary>
        private readonly List<string> myTempFiles = new List<string>();
        private byte[] myCover;
        /// <summary>
        /// Picture for the span before the first chapter that has a picture; PictureSamples uses it
        /// only when the file exists.
        /// </summary>
        private string myDefaultImage = "";

        public bool InterpretMetaData { get; set; }
        public bool LoadedOK { get; private set; }
        public bool NeedsSave { get; set; }
        public string SourcePath { get; set; } = "";
        public string DestPath { get; set; } = "";
        public string BookTitle { get; set; } = "";
        public string PartName { get; set; } = "";
        public string Author { get; set; } = "";
        public string Genre { get; set; } = "";

        public void ReadFile(string path)
        {
            // State is reset before anything is checked, so a failed read leaves LoadedOK false
            // and no chapters from an earlier file.
            LoadedOK = false;
            SourcePath = path;
            DestPath = path;
            myChapters.Clear();
            myOtherTags.Clear();
            myMoov = null;
            using (FileStream fs = File.OpenRead(path))
            {
                long pos = 0;
                // Walks the top-level boxes by their sizes. Only moov is read into memory; mdat
                // stays on disk and SaveFile reads it again from SourcePath.
                while (pos + 8 <= fs.Length)
                {
                    fs.Position = pos;
                    byte[] header = ReadExactly(fs, 8);
                    long size = Mp4Box.ReadUInt(header, 0, 4);
                    string type = Mp4Box.Latin1.GetString(header, 4, 4);
                    if (pos == 0 && Array.IndexOf(TopLevelTypes, type) < 0)
                    {
                        Report(path + " is not an MP4 audio file.");
                        return;
                    }
                    // A size of 1 means a 64-bit size follows the type, so the header is 16 bytes;
                    // a size of 0 means the box runs to the end of the file.
                    if (size == 1) size = Mp4Box.ReadUInt(ReadExactly(fs, 8), 0, 8);
                    if (size == 0) size = fs.Length - pos;
                    if (size < 8 || pos + size > fs.Length) throw new EndOfStreamException(type + " box runs past the end of " + path);
                    if (type == "moov")
                    {
                        // The body is the box size less the 8 or 16 header bytes already read,
                        // which fs.Position - pos measures.
                        byte[] body = ReadExactly(fs, (int)(size - (fs.Position - pos)));
                        myMoov = new Mp4Box("moov", Mp4Box.Parse(body, 0, body.Length, false).ToArray());
                    }
                    pos += size;
                    // Box walking fills the first half of the reading progress; the end of the
                    // method reports 100.
                    Progress(50.0 * pos / fs.Length, ProcessingPhases.Reading);
                }
                if (myMoov == null || myMoov.Find("mvhd") == null)
                {
                    Report(path + " has no movie header: it is not an MP4 audio file.");
                    return;
                }
                byte[] mvhd = myMoov.Find("mvhd").Data;
                // Version 1 mvhd has 8-byte creation and modification times, so timescale sits at
                // 20 instead of 12 and the duration widens to 8 bytes.
                bool v1 = mvhd[0] == 1;
                myMovieScale = (uint)Mp4Box.ReadUInt(mvhd, v1 ? 20 : 12, 4);
                myMovieDuration = Mp4Box.ReadUInt(mvhd, v1 ? 24 : 16, v1 ? 8 : 4);
                myScaleChange = 1;
                var tracks = new List<Mp4Track>();
                foreach (Mp4Box trak in myMoov.Children.FindAll(b => b.Type == "trak")) tracks.Add(new Mp4Track(trak));
                myAudio = tracks.Find(t => t.Handler == "soun");
                myVideo = tracks.Find(t => t.Handler == "vide");
                if (myAudio == null)
                {
                    Report(path + " has no audio track.");
                    return;
                }
                // The chapter track is a text or sbtl track named in the audio track's tref/chap;
                // without one, chapters come from udta/chpl.
                Mp4Track text = tracks.Find(t => myAudio.ChapterRefs.Contains(t.Id) && (t.Handler == "text" || t.Handler == "sbtl"));
                if (text != null) ReadChapterTrack(fs, text);
                else ReadNeroChapters();
                if (myVideo != null) ReadChapterPictures(fs);
            }
            ReadTags();
            LoadedOK = true;
            NeedsSave = false;
            Progress(100, ProcessingPhases.Reading);
        }

        /// <summary>
        /// Each text sample is a big-endian 16-bit length and then the title; its start time moves
        /// from the text track's timescale into the audio track's.
        /// </summary>
        private void ReadChapterTrack(FileStream fs, Mp4Track text)
        {
            List<long> offsets = text.SampleOffsets();
            for (int i = 0; i < offsets.Count && i < text.SampleTimes.Count; i++)
            {
                fs.Position = offsets[i];
                byte[] sample = ReadExactly(fs, (int)text.SampleSizes[i]);
                // The stated length is clamped to the bytes the sample has, and a sample under 2
                // bytes gives an empty title.
                int length = sample.Length >= 2 ? Math.Min((int)Mp4Box.ReadUInt(sample, 0, 2), sample.Length - 2) : 0;
                // A title whose first two bytes are FE FF is read as UTF-16 big-endian after those
                // two bytes; any other as UTF-8.
                bool utf16 = length >= 2 && sample[2] == 0xFE && sample[3] == 0xFF;
                string title = utf16 ? Encoding.BigEndianUnicode.GetString(sample, 4, length - 2) : Encoding.UTF8.GetString(sample, 2, length);
                var chap = new ChapterInfo(myAudio.TimeScale) { Text = title };
                // Example: a sample at 600 in a text timescale of 600, with audio at 44100, starts
                // at 600 * 44100 / 600 = 44100 units. Math.Max keeps a zero timescale from
                // dividing by zero.
                chap.StartTimeInUnits = text.SampleTimes[i] * myAudio.TimeScale / Math.Max(1u, text.TimeScale);
                myChapters.Add(chap);
            }
        }

        /// <summary>
        /// udta/chpl: version, flags, (a reserved word in version 1), a count, then each chapter's
        /// start in 100 ns units and its title.
        /// </summary>
        private void ReadNeroChapters()
        {
            Mp4Box chpl = myMoov.Find("udta/chpl");
            if (chpl == null) return;
            byte[] d = chpl.Data;
            // Version 1 adds four reserved bytes after version and flags, so the one-byte count is
            // at 8 instead of 4.
            int pos = d[0] == 1 ? 8 : 4;
            int count = d[pos++];
            // Each entry is an 8-byte start, a 1-byte title length and the title; the loop stops
            // when an entry's 9 fixed bytes would pass the end.
            for (int i = 0; i < count && pos + 9 <= d.Length; i++)
            {
                // A TimeSpan tick is 100 ns, so the stored start goes straight into the TimeSpan
                // constructor.
                var chap = new ChapterInfo(myAudio.TimeScale) { StartTime = new TimeSpan(Mp4Box.ReadUInt(d, pos, 8)) };
                int length = d[pos + 8];
                chap.Text = Encoding.UTF8.GetString(d, pos + 9, Math.Min(length, d.Length - pos - 9));
                myChapters.Add(chap);
                pos += 9 + length;
            }
        }

        /// <summary>
        /// Writes each picture of the picture track to a temporary file and gives it to the
        /// chapter that starts with it.
        /// </summary>
        private void ReadChapterPictures(FileStream fs)
        {
            List<long> offsets = myVideo.SampleOffsets();
            string folder = Path.Combine(Path.GetTempPath(), "AAClib");
            Directory.CreateDirectory(folder);
            for (int i = 0; i < offsets.Count && i < myVideo.SampleTimes.Count; i++)
            {
                fs.Position = offsets[i];
                byte[] picture = ReadExactly(fs, (int)myVideo.SampleSizes[i]);
                long units = myVideo.SampleTimes[i] * myAudio.TimeScale / Math.Max(1u, myVideo.TimeScale);
                // A picture goes to the first chapter starting within half a second of it
                // (TimeScale / 2 units, 22050 at 44100); a picture matching no chapter is skipped.
                ChapterInfo chap = myChapters.Find(c => Math.Abs(c.StartTimeInUnits - units) <= myAudio.TimeScale / 2);
                if (chap == null) continue;
                // A picture whose first byte is 0x89 gets a .png name; every other picture gets
                // .jpg.
                string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + (picture.Length > 1 && picture[0] == 0x89 ? ".png" : ".jpg"));
                File.WriteAllBytes(file, picture);
                myTempFiles.Add(file);
                chap.ImagePath = file;
                // Both paths point at the temporary file, which stays in place until Dispose.
                chap.SourceImagePath = file;
            }
        }

        private void ReadTags()
        {
            myCover = null;
            BookTitle = PartName = Author = Genre = "";
            Mp4Box ilst = myMoov.Find("udta/meta/ilst");
            // With InterpretMetaData off, the four tags stay empty, myCover stays null and no
            // other item is kept in myOtherTags.
            if (ilst == null || !InterpretMetaData) return;
            foreach (Mp4Box item in ilst.Children)
            {
                Mp4Box data = item.Find("data");
                // The text starts after the data payload's first eight bytes, the two words
                // MetaBox writes before the text; a missing or shorter data box gives null, stored
                // as "".
                string value = data != null && data.Data.Length >= 8 ? Encoding.UTF8.GetString(data.Data, 8, data.Data.Length - 8) : null;
                switch (item.Type)
                {
                    case AlbumTag: BookTitle = value ?? ""; break;
                    case NameTag: PartName = value ?? ""; break;
                    case ArtistTag: Author = value ?? ""; break;
                    case GenreTag: Genre = value ?? ""; break;
                    case "covr":
                        // The cover keeps its raw bytes in whatever picture format the file holds;
                        // GetArtwork decodes them.
                        if (data != null) myCover = Mp4Box.Slice(data.Data, 8, data.Data.Length - 8);
                        break;
                    default:
                        myOtherTags.Add(item);
                        break;
                }
            }
        }

        public uint GetMovieTimeUnitsPerSecond()
        {
            return myMovieScale;
        }

        public uint GetMovieDurationInTimeUnits()
        {
            return (uint)myMovieDuration;
        }

        public TimeSpan GetMovieDurationAsTimeSpan()
        {
            // Example: a duration of 441000 at a timescale of 44100 is 10 s, 100000000 ticks. A
            // zero timescale gives zero.
            return myMovieScale == 0 ? TimeSpan.Zero : new TimeSpan((long)(myMovieDuration * 10000000d / myMovieScale));
        }

        /// <summary>
        /// Chapter ("text") units are those of the audio track's timescale.
        /// </summary>
        public long TimeSpanToTextUnits(TimeSpan time)
        {
            // Example: 1.5 s at an audio timescale of 44100 rounds to 66150 units.
            return (long)Math.Round(time.Ticks / 10000000d * myAudio.TimeScale);
        }

        public uint ConvertTextTimeToMovieTime(long units)
        {
            return ConvertAudioTimeToMovieTime(units);
        }

        public uint ConvertAudioTimeToMovieTime(long units)
        {
            // The product is taken in long before dividing, then the checked cast throws
            // OverflowException when the result passes the uint range. Example: 44100 audio units
            // at 44100 with a movie timescale of 600 give 600.
            return checked((uint)(units * myMovieScale / myAudio.TimeScale));
        }

        /// <summary>
        /// Gives the movie a new timescale; the movie's durations are rescaled when it is saved.
        /// </summary>
        public void ChangeMovieTimeScale(uint newScale)
        {
            // Example: 600 to 1000 turns a duration of 6000 into 10000 and multiplies
            // myScaleChange by 1000 / 600.
            myMovieDuration = myMovieDuration * newScale / myMovieScale;
            myScaleChange *= (double)newScale / myMovieScale;
            myMovieScale = newScale;
            NeedsSave = true;
        }

        public List<ChapterInfo> GetChapters()
        {
            // The list is new but holds the same ChapterInfo objects, so changing one of them
            // changes this file's chapters.
            return new List<ChapterInfo>(myChapters);
        }

        public ChapterInfo GetChapter(TimeSpan time)
        {
            return GetChapter(TimeSpanToTextUnits(time));
        }

        public ChapterInfo GetChapter(long units)
        {
            // Matching is exact in units, so the TimeSpan overload finds a chapter only when
            // rounding lands on its start.
            return myChapters.Find(c => c.StartTimeInUnits == units);
        }

        /// <summary>
        /// Refuses, changing nothing, a time past the end. A stop already at that time takes the
        /// new title and keeps its picture; false, since no stop was added.
        /// </summary>
        public bool AddChapterStop(TimeSpan time, string text)
        {
            // Units are rounded from the time, and the chapter-track time conversions need
            // myAudio, so a file must be loaded.
            long units = TimeSpanToTextUnits(time);
            if (time > GetMovieDurationAsTimeSpan()) return false;
            ChapterInfo taken = GetChapter(units);
            if (taken != null)
            {
                taken.Text = text ?? "";
                NeedsSave = true;
                return false;
            }
            var chap = new ChapterInfo(myAudio.TimeScale) { StartTimeInUnits = units, Text = text ?? "" };
            Insert(chap);
            NeedsSave = true;
            return true;
        }

        /// <summary>
        /// Keeps the list in time order; a chapter goes before any other at the same time, so
        /// GetChapter finds the one just placed there.
        /// </summary>
        private void Insert(ChapterInfo chap)
        {
            // The new chapter goes before the first with an equal or later start. Example: starts
            // 0, 100, 200 with 100 added give index 1, ahead of the old 100.
            int i = myChapters.FindIndex(c => c.StartTimeInUnits >= chap.StartTimeInUnits);
            myChapters.Insert(i < 0 ? myChapters.Count : i, chap);
        }

        public void RemoveChapterStop(long units)
        {
            ChapterInfo chap = GetChapter(units);
            if (chap == null) return;
            myChapters.Remove(chap);
            NeedsSave = true;
        }

        public void UpdateChapterStop(long oldUnits, long newUnits, string text)
        {
            ChapterInfo chap = GetChapter(oldUnits);
            if (chap == null) return;
            // Removing and inserting again keeps the list in time order after the start changes. A
            // null text is stored as is; ChapterSamples writes it as empty.
            myChapters.Remove(chap);
            chap.StartTimeInUnits = newUnits;
            chap.Text = text;
            Insert(chap);
            NeedsSave = true;
        }

        /// <summary>
        /// Gives the chapter at that time a picture; false where the file is not a readable
        /// picture or no chapter starts there.
        /// </summary>
        public bool AddImage(TimeSpan time, string path)
        {
            try
            {
                // Loading the file only checks that it decodes as a picture; the image is disposed
                // at once, and the path is what gets stored.
                using (Image.FromFile(path)) { }
            }
            catch
            {
                return false;
            }
            ChapterInfo chap = GetChapter(time);
            if (chap == null) return false;
            chap.ImagePath = path;
            // SourceImagePath is set only when empty, so it keeps the first picture given to this
            // chapter.
            if (string.IsNullOrEmpty(chap.SourceImagePath)) chap.SourceImagePath = path;
            NeedsSave = true;
            return true;
        }

        public void RemoveImage(long units)
        {
            ChapterInfo chap = GetChapter(units);
            if (chap == null || string.IsNullOrEmpty(chap.ImagePath)) return;
            chap.ImagePath = "";
            chap.SourceImagePath = "";
            NeedsSave = true;
        }

        /// <summary>
        /// A picture belongs to its chapter, which UpdateChapterStop has already moved; the move
        /// is a change to save.
        /// </summary>
        public void UpdateImage(long oldUnits, long newUnits)
        {
            if (oldUnits != newUnits) NeedsSave = true;
        }

        public Mp4Track GetVideoTrack()
        {
            return myVideo;
        }

        /// <summary>
        /// The picture shown from time zero up to the first chapter that has one.
        /// </summary>
        public void SetDefaultImage(string path)
        {
            myDefaultImage = path;
        }

        public Image GetArtwork()
        {
            if (myCover == null) return null;
            try
            {
                using (var ms = new MemoryStream(myCover))
                using (Image img = Image.FromStream(ms))
                {
                    // Image.FromStream needs its stream for as long as the image lives; the Bitmap
                    // copy lets the stream close here.
                    return new Bitmap(img);
                }
            }
            catch (Exception e)
            {
                Report("Unable to read the cover artwork: " + e.Message);
                return null;
            }
        }

        public void PutArtwork(Image image)
        {
            // The cover is always stored as JPEG, whatever format the image came in.
            myCover = ToJpeg(image);
            NeedsSave = true;
        }

        public void ClearArtwork()
        {
            if (myCover == null) return;
            myCover = null;
            NeedsSave = true;
        }

        private static byte[] ToJpeg(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes DestPath from SourcePath: ftyp, moov (the audio track, a chapter text track, a
        /// picture track when any chapter has a picture, the tags and cover), then mdat with the
        /// audio copied chunk by chunk and the new samples.
        /// </summary>
        public bool SaveFile()
        {
            // The file is written under a second name and moved over DestPath only after every
            // write succeeds, so a failure leaves DestPath as it was.
            string temp = DestPath + ".saving";
            try
            {
                List<byte[]> texts = ChapterSamples(myChapters, out List<long> textTimes);
                List<byte[]> pictures = PictureSamples(myChapters, out List<long> pictureTimes, out Size pictureSize);
                // The audio goes into the new mdat first, chunk by chunk, followed by the text
                // samples and then the pictures; Moov computes offsets in that same order.
                List<long> chunkSizes = myAudio.ChunkSizes();
                long audioBytes = 0;
                chunkSizes.ForEach(s => audioBytes += s);
                long payload = audioBytes;
                texts.ForEach(t => payload += t.Length);
                pictures.ForEach(p => payload += p.Length);

                byte[] ftyp = Ftyp();
                // The mdat gets a 16-byte header with a 64-bit size when its size would not fit in
                // 32 bits.
                bool big = payload + 16 > uint.MaxValue - 8;
                Func<long, bool, byte[]> buildMoov = (mdatStart, co64) =>
                    Moov(mdatStart, co64, chunkSizes, audioBytes, texts, textTimes, pictures, pictureTimes, pictureSize);
                int mdatHeader = big ? 16 : 8;
                // Moov's length does not depend on mdatStart, since the offset width is fixed by
                // co64, so a build at 0 measures it. co64 is chosen when the end of the file would
                // pass the 32-bit range of stco offsets.
                bool co64 = ftyp.Length + buildMoov(0, false).Length + mdatHeader + payload > uint.MaxValue;
                // Example: a 28-byte ftyp, a 5000-byte moov and an 8-byte mdat header put the
                // first audio chunk at 5036.
                byte[] moov = buildMoov(ftyp.Length + buildMoov(0, co64).Length + mdatHeader, co64);

                using (FileStream src = File.OpenRead(SourcePath))
                using (FileStream dst = File.Create(temp))
                {
                    dst.Write(ftyp, 0, ftyp.Length);
                    dst.Write(moov, 0, moov.Length);
                    var w = new BoxWriter();
                    if (big) w.U32(1).Str("mdat").U64(payload + 16);
                    else w.U32(payload + 8).Str("mdat");
                    byte[] header = w.ToArray();
                    dst.Write(header, 0, header.Length);
                    for (int c = 0; c < chunkSizes.Count; c++)
                    {
                        // Only each chunk's sample bytes are copied, as summed by ChunkSizes, so
                        // any bytes between chunks in the source are left out.
                        src.Position = myAudio.ChunkOffsets[c];
                        byte[] chunk = ReadExactly(src, (int)chunkSizes[c]);
                        dst.Write(chunk, 0, chunk.Length);
                        // Progress is reported every 200 chunks.
                        if (c % 200 == 0) Progress(100.0 * c / chunkSizes.Count, ProcessingPhases.Saving);
                    }
                    foreach (byte[] b in texts) dst.Write(b, 0, b.Length);
                    foreach (byte[] b in pictures) dst.Write(b, 0, b.Length);
                }
                // The using blocks above have closed the source, so DestPath can be deleted even
                // when it is SourcePath.
                if (File.Exists(DestPath)) File.Delete(DestPath);
                File.Move(temp, DestPath);
                NeedsSave = false;
                Progress(100, ProcessingPhases.Saving);
                return true;
            }
            catch (Exception e)
            {
                // Any failure in building, reading or writing removes the partial file and is
                // reported, and NeedsSave stays as it was.
                try { File.Delete(temp); } catch { }
                Report("Unable to save " + DestPath + ": " + e.Message);
                return false;
            }
        }

        private byte[] Ftyp()
        {
            string brand = Path.GetExtension(DestPath).ToLowerInvariant() == ".m4b" ? "M4B " : "M4A ";
            // Major brand, minor version 0, then the compatible brands; the payload is 20 bytes,
            // so the box is 28.
            return new BoxWriter().Str(brand).U32(0).Str(brand).Str("mp42").Str("isom").Box("ftyp").ToBytes();
        }

        /// <summary>
        /// One text sample a chapter (a 16-bit length, then UTF-8), each lasting to the next; an
        /// empty one fills any gap before the first chapter.
        /// </summary>
        private List<byte[]> ChapterSamples(List<ChapterInfo> chapters, out List<long> times)
        {
            var samples = new List<byte[]>();
            times = new List<long>();
            // Example: chapters at 5000 and 9000 give samples for an empty title, chapter 1 and
            // chapter 2, at times 0, 5000 and 9000. The empty sample is a zero length.
            if (chapters.Count > 0 && chapters[0].StartTimeInUnits > 0)
            {
                samples.Add(new byte[2]);
                times.Add(0);
            }
            foreach (ChapterInfo chap in chapters)
            {
                byte[] text = Encoding.UTF8.GetBytes(chap.Text ?? "");
                samples.Add(new BoxWriter().U16(text.Length).Bytes(text).ToArray());
                times.Add(chap.StartTimeInUnits);
            }
            return samples;
        }

        /// <summary>
        /// One JPEG a chapter that has a picture, each lasting to the next; before the first of them
        /// the default picture (or, without one, that first picture) fills from zero.
        /// </summary>
        private List<byte[]> PictureSamples(List<ChapterInfo> chapters, out List<long> times, out Size size)
        {
            var samples = new List<byte[]>();
            times = new List<long>();
            size = Size.Empty;
            var paths = new List<string>();
            foreach (ChapterInfo chap in chapters)
            {
                // Chapters with no picture path, or whose file is gone, are left out, and the
                // picture before them lasts over them.
                if (string.IsNullOrEmpty(chap.ImagePath) || !File.Exists(chap.ImagePath)) continue;
                if (times.Count == 0 && chap.StartTimeInUnits > 0)
                {
                    // Example: pictures at 3000 and 7000 and no default file give paths p1, p1, p2
                    // at times 0, 3000, 7000.
                    paths.Add(File.Exists(myDefaultImage) ? myDefaultImage : chap.ImagePath);
                    times.Add(0);
                }
                paths.Add(chap.ImagePath);
                times.Add(chap.StartTimeInUnits);
            }
            foreach (string path in paths)
            {
                using (Image img = Image.FromFile(path))
                {
                    // The first picture's size sets the picture track's sample entry and track
                    // header size.
                    if (size.IsEmpty) size = img.Size;
                    byte[] bytes = File.ReadAllBytes(path);
                    // Files starting with bytes FF D8 are stored as read; any other picture is
                    // re-encoded by ToJpeg.
                    samples.Add(bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xD8 ? bytes : ToJpeg(img));
                }
            }
            return samples;
        }

        private byte[] Moov(long mdatStart, bool co64, List<long> chunkSizes, long audioBytes,
            List<byte[]> texts, List<long> textTimes, List<byte[]> pictures, List<long> pictureTimes, Size pictureSize)
        {
            // New track ids follow the audio track's id, and nextId ends as the next free id that
            // mvhd stores in its last four bytes.
            uint textId = 0, videoId = 0, nextId = myAudio.Id + 1;
            if (texts.Count > 0) textId = nextId++;
            if (pictures.Count > 0) videoId = nextId++;

            byte[] mvhd = (byte[])myMoov.Find("mvhd").Data.Clone();
            bool v1 = mvhd[0] == 1;
            Mp4Box.WriteUInt(mvhd, v1 ? 20 : 12, 4, myMovieScale);
            Mp4Box.WriteUInt(mvhd, v1 ? 24 : 16, v1 ? 8 : 4, myMovieDuration);
            Mp4Box.WriteUInt(mvhd, mvhd.Length - 4, 4, nextId);
            // The new moov holds only mvhd, the audio track, the new chapter tracks and a udta
            // with meta; the source moov's other tracks and udta boxes, udta/chpl among them, are
            // not written.
            var moov = new Mp4Box("moov", new Mp4Box("mvhd", mvhd));

            // The audio track, copied with new chunk offsets and a chapter reference.
            byte[] copy = myAudio.Trak.ToBytes();
            // A round trip through bytes gives a deep copy, so the edits below leave myAudio.Trak
            // as it was read.
            Mp4Box trak = Mp4Box.Parse(copy, 0, copy.Length, false)[0];
            byte[] tkhd = trak.Find("tkhd").Data;
            // Track header duration is in movie units, at 28 (8 bytes) in version 1 and at 20 (4
            // bytes) in version 0.
            Mp4Box.WriteUInt(tkhd, tkhd[0] == 1 ? 28 : 20, tkhd[0] == 1 ? 8 : 4, MovieUnits(myAudio.Duration));
            Mp4Box elst = trak.Find("edts/elst");
            for (int i = 0; elst != null && myScaleChange != 1 && i < Mp4Box.ReadUInt(elst.Data, 4, 4); i++)
            {
                // Each edit list entry is a duration, a media time and a 4-byte rate, so entries
                // are 12 or 20 bytes after the 8 header bytes. The first field, the duration in
                // movie units, is rescaled.
                int width = elst.Data[0] == 1 ? 8 : 4, at = 8 + i * (width * 2 + 4);
                Mp4Box.WriteUInt(elst.Data, at, width, (long)(Mp4Box.ReadUInt(elst.Data, at, width) * myScaleChange));
            }
            trak.Children.RemoveAll(b => b.Type == "tref");
            if (textId + videoId > 0)
            {
                var refs = new BoxWriter();
                if (textId > 0) refs.U32(textId);
                if (videoId > 0) refs.U32(videoId);
                // Any old tref is replaced by one whose chap reference names the new text and
                // picture tracks; index 1 puts it after tkhd.
                trak.Children.Insert(1, new Mp4Box("tref", refs.Box("chap")));
            }
            var offsets = new List<long>();
            long pos = mdatStart;
            foreach (long size in chunkSizes)
            {
                offsets.Add(pos);
                pos += size;
            }
            Mp4Box stbl = trak.Find("mdia/minf/stbl");
            int at2 = stbl.Children.FindIndex(b => b.Type == "stco" || b.Type == "co64");
            // Audio chunks lie back to back from mdatStart, in source order.
            stbl.Children[at2] = ChunkOffsetBox(offsets, co64);
            moov.Children.Add(trak);

            // Chapter samples start after the audio; NewTrack moves pos past the text samples, so
            // the picture chunk follows them.
            pos = mdatStart + audioBytes;
            if (textId > 0)
            {
                Mp4Box stsd = new BoxWriter().U32(0).U32(1).Bytes(new BoxWriter()
                    .Zeros(6).U16(1).U32(0).U8(1).U8(0xFF).U32(0).Zeros(8)
                    .U16(0).U16(0).U16(1).U8(0).U8(18).U32(0xFFFFFFFF)
                    .Bytes(new BoxWriter().U16(1).U16(1).U8(4).Str("Sans").Box("ftab").ToBytes())
                    .Box("tx3g").ToBytes()).Box("stsd");
                moov.Children.Add(NewTrack(textId, "text", "nmhd", new BoxWriter().U32(0), stsd, texts, textTimes, ref pos, co64, Size.Empty));
            }
            if (videoId > 0)
            {
                Mp4Box stsd = new BoxWriter().U32(0).U32(1).Bytes(new BoxWriter()
                    .Zeros(6).U16(1).Zeros(16).U16(pictureSize.Width).U16(pictureSize.Height)
                    .U32(0x00480000).U32(0x00480000).U32(0).U16(1).Zeros(32).U16(0x18).U16(0xFFFF)
                    .Box("jpeg").ToBytes()).Box("stsd");
                moov.Children.Add(NewTrack(videoId, "vide", "vmhd", new BoxWriter().U32(1).Zeros(8), stsd, pictures, pictureTimes, ref pos, co64, pictureSize));
            }
            moov.Children.Add(new Mp4Box("udta", MetaBox()));
            return moov.ToBytes();
        }

        private long MovieUnits(long audioUnits)
        {
            // Example: 88200 audio units at 44100 with a movie timescale of 600 give 1200.
            // Math.Max keeps a zero timescale from dividing by zero.
            return audioUnits * myMovieScale / Math.Max(1u, myAudio.TimeScale);
        }

        private static Mp4Box ChunkOffsetBox(List<long> offsets, bool co64)
        {
            // Version and flags, the entry count, then one offset per chunk, 8 bytes wide in co64
            // and 4 in stco.
            var w = new BoxWriter().U32(0).U32(offsets.Count);
            foreach (long o in offsets)
            {
                if (co64) w.U64(o);
                else w.U32(o);
            }
            return w.Box(co64 ? "co64" : "stco");
        }

        /// <summary>
        /// A disabled track in the audio track's timescale whose samples lie in one chunk, each
        /// lasting to the next and the last to the end of the audio.
        /// </summary>
        private Mp4Box NewTrack(uint id, string handler, string mediaHeader, BoxWriter mediaHeaderData, Mp4Box stsd,
            List<byte[]> samples, List<long> times, ref long pos, bool co64, Size size)
        {
            long duration = myAudio.Duration;
            // Version 0 header with zero flags; the last two words give the width and height in
            // 16.16 fixed point, zero for the text track.
            var tkhd = new BoxWriter().U32(0).U32(0).U32(0).U32(id).U32(0).U32(MovieUnits(duration))
                .Zeros(8).U16(0).U16(0).U16(0).U16(0)
                .U32(0x00010000).U32(0).U32(0).U32(0).U32(0x00010000).U32(0).U32(0).U32(0).U32(0x40000000)
                .U32(size.Width << 16).U32(size.Height << 16);
            var stts = new BoxWriter().U32(0).U32(samples.Count);
            var stsz = new BoxWriter().U32(0).U32(0).U32(samples.Count);
            for (int i = 0; i < samples.Count; i++)
            {
                // Each sample lasts until the next start, and the last until the audio's duration,
                // but at least one unit. Example: times 0, 5000, 9000 with a duration of 20000
                // give 5000, 4000 and 11000.
                long end = i + 1 < times.Count ? times[i + 1] : Math.Max(duration, times[i] + 1);
                stts.U32(1).U32(end - times[i]);
                stsz.U32(samples[i].Length);
            }
            // One stsc entry puts every sample into chunk 1 with sample description 1.
            var stsc = new BoxWriter().U32(0).U32(1).U32(1).U32(samples.Count).U32(1);
            var stbl = new Mp4Box("stbl", stsd, stts.Box("stts"), stsc.Box("stsc"), stsz.Box("stsz"),
                ChunkOffsetBox(new List<long> { pos }, co64));
            // The chunk offset was written before this step, so pos now points where the next
            // track's samples go.
            foreach (byte[] s in samples) pos += s.Length;
            var dinf = new Mp4Box("dinf", new BoxWriter().U32(0).U32(1).Bytes(new BoxWriter().U32(1).Box("url ").ToBytes()).Box("dref"));
            // Media timescale and duration are the audio track's, the units the chapter times are
            // kept in.
            var mdhd = new BoxWriter().U32(0).U32(0).U32(0).U32(myAudio.TimeScale).U32(duration).U16(0x55C4).U16(0);
            var hdlr = new BoxWriter().U32(0).U32(0).Str(handler).Zeros(12).Str(handler == "text" ? "Chapters" : "Chapter pictures").U8(0);
            return new Mp4Box("trak", tkhd.Box("tkhd"), new Mp4Box("mdia", mdhd.Box("mdhd"), hdlr.Box("hdlr"),
                new Mp4Box("minf", mediaHeaderData.Box(mediaHeader), dinf, stbl)));
        }

        /// <summary>
        /// meta/ilst with the four tags and the cover, after the other tags the source had.
        /// </summary>
        private Mp4Box MetaBox()
        {
            // Kept items come first; the four tags follow only where non-empty, then the cover.
            var ilst = new Mp4Box("ilst", myOtherTags.ToArray());
            string[] tags = { AlbumTag, BookTitle, NameTag, PartName, ArtistTag, Author, GenreTag, Genre };
            for (int i = 0; i < tags.Length; i += 2)
            {
                if (string.IsNullOrEmpty(tags[i + 1])) continue;
                // Each tag's data box is a type word of 1 and a zero word before the UTF-8 text,
                // the eight bytes ReadTags skips.
                ilst.Children.Add(new Mp4Box(tags[i], new BoxWriter().U32(1).U32(0).Bytes(Encoding.UTF8.GetBytes(tags[i + 1])).Box("data")));
            }
            if (myCover != null)
            {
                // A cover whose first byte is 0x89 gets type 14, any other 13.
                int type = myCover.Length > 1 && myCover[0] == 0x89 ? 14 : 13;
                ilst.Children.Add(new Mp4Box("covr", new BoxWriter().U32(type).U32(0).Bytes(myCover).Box("data")));
            }
            var hdlr = new BoxWriter().U32(0).U32(0).Str("mdir").Str("appl").Zeros(8).U8(0).Box("hdlr");
            // meta's four-byte Data is its version and flags, which ToBytes writes before the
            // children.
            return new Mp4Box("meta", hdlr, ilst) { Data = new byte[4] };
        }

        private static byte[] ReadExactly(Stream s, int count)
        {
            var buf = new byte[count];
            int done = 0;
            while (done < count)
            {
                // Stream.Read may return fewer bytes than asked, so the loop keeps reading; a zero
                // return before count bytes throws.
                int n = s.Read(buf, done, count - done);
                if (n <= 0) throw new EndOfStreamException();
                done += n;
            }
            return buf;
        }

        private void Report(string message)
        {
            ReportError?.Invoke(message);
        }

        private void Progress(double percentage, ProcessingPhases phase)
        {
            ProcessingProgress?.Invoke(percentage, phase);
        }

        public void Dispose()
        {
            foreach (string file in myTempFiles)
            {
                // A file that cannot be deleted is skipped without an error; chapters still hold
                // the paths afterwards.
                try { File.Delete(file); } catch { }
            }
            myTempFiles.Clear();
        }
    }
}
