/*
 * Holds MP4 boxes as a tree: Parse splits a byte range into boxes, recursing into container types
 * and into every item inside ilst, and keeps any other box's payload as raw bytes. Find walks the
 * tree by a slash path, and ToBytes writes a box and its children back with a 32-bit size header.
 * BoxWriter builds new payloads in big-endian order, and Mp4Track reads a trak's header and sample
 * tables into lists that give each sample's file offset, size and start time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AAClib
{
    /// <summary>
    /// One MP4 box. A container keeps its children (and, for full boxes such as meta, the version
    /// and flags in Data); any other box keeps its payload in Data.
    /// </summary>
    internal class Mp4Box
    {
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// Only these types, and items inside ilst, are parsed into children; every other box stays
        /// a byte payload, so Find cannot reach below one.
        /// </summary>
        private static readonly HashSet<string> Containers = new HashSet<string> {
            "moov", "trak", "mdia", "minf", "stbl", "udta", "edts", "dinf", "tref", "meta", "ilst" };

        public string Type;
        public byte[] Data = new byte[0];
        public List<Mp4Box> Children;

        public Mp4Box(string type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public Mp4Box(string type, params Mp4Box[] children)
        {
            Type = type;
            Children = new List<Mp4Box>(children);
        }

        /// <summary>
        /// Parses the boxes in buf[start, end). A size past the end means the file is cut short.
        /// </summary>
        public static List<Mp4Box> Parse(byte[] buf, int start, int end, bool inIlst)
        {
            var list = new List<Mp4Box>();
            int pos = start;
            // A range ending with fewer than 8 bytes left ends the loop without an error.
            while (pos + 8 <= end)
            {
                long size = ReadUInt(buf, pos, 4);
                string type = Latin1.GetString(buf, pos + 4, 4);
                int header = 8;
                if (size == 1)
                {
                    size = ReadUInt(buf, pos + 8, 8);
                    header = 16;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }
                // Example: a box of size 24 at offset 100 in a range ending at 120 throws, since
                // 124 passes the end.
                if (size < header || pos + size > end) throw new EndOfStreamException("Box " + type + " runs past its parent");
                int dataStart = pos + header;
                int dataEnd = (int)(pos + size);
                Mp4Box box;
                if (inIlst || Containers.Contains(type))
                {
                    // meta inside udta is a full box: four bytes of version and flags come first.
                    int skip = (type == "meta" && ReadUInt(buf, dataStart, 4) == 0) ? 4 : 0;
                    box = new Mp4Box(type, Parse(buf, dataStart + skip, dataEnd, type == "ilst").ToArray());
                    // Data holds the four version and flags bytes of a meta box, or nothing, so
                    // ToBytes writes back the same layout.
                    box.Data = Slice(buf, dataStart, skip);
                }
                else
                {
                    box = new Mp4Box(type, Slice(buf, dataStart, dataEnd - dataStart));
                }
                list.Add(box);
                pos = dataEnd;
            }
            return list;
        }

        public Mp4Box Find(string path)
        {
            Mp4Box box = this;
            foreach (string part in path.Split('/'))
            {
                // Each part takes the first child of that type, and a box without children gives
                // null.
                box = box.Children?.Find(b => b.Type == part);
                if (box == null) return null;
            }
            return box;
        }

        public byte[] ToBytes()
        {
            var body = new MemoryStream();
            body.Write(Data, 0, Data.Length);
            if (Children != null)
            {
                foreach (Mp4Box child in Children)
                {
                    byte[] b = child.ToBytes();
                    body.Write(b, 0, b.Length);
                }
            }
            var w = new BoxWriter();
            // The header is always 8 bytes with a 32-bit size, even for a box read with a 64-bit
            // size.
            w.U32((uint)(body.Length + 8)).Bytes(Latin1.GetBytes(Type)).Bytes(body.ToArray());
            return w.ToArray();
        }

        public static long ReadUInt(byte[] buf, int pos, int bytes)
        {
            long value = 0;
            // Big-endian: bytes 00 00 01 00 read as 256.
            for (int i = 0; i < bytes; i++) value = (value << 8) | buf[pos + i];
            return value;
        }

        public static void WriteUInt(byte[] buf, int pos, int bytes, long value)
        {
            // Writes the low bytes of value from the last byte backwards; higher bits that do not
            // fit are dropped.
            for (int i = bytes - 1; i >= 0; i--, value >>= 8) buf[pos + i] = (byte)value;
        }

        public static byte[] Slice(byte[] buf, int start, int count)
        {
            var b = new byte[count];
            Array.Copy(buf, start, b, 0, count);
            return b;
        }
    }

    /// <summary>
    /// Builds big-endian box payloads.
    /// </summary>
    internal class BoxWriter
    {
        private readonly MemoryStream ms = new MemoryStream();

        public BoxWriter U8(int v) { ms.WriteByte((byte)v); return this; }
        public BoxWriter U16(int v) { return U8(v >> 8).U8(v); }
        /// <summary>
        /// Example: U32(0x12345678) writes bytes 12 34 56 78.
        /// </summary>
        public BoxWriter U32(long v) { return U16((int)(v >> 16) & 0xFFFF).U16((int)v & 0xFFFF); }
        public BoxWriter U64(long v) { return U32(v >> 32).U32(v & 0xFFFFFFFF); }
        public BoxWriter Zeros(int n) { return Bytes(new byte[n]); }
        public BoxWriter Bytes(byte[] b) { ms.Write(b, 0, b.Length); return this; }
        public BoxWriter Str(string s) { return Bytes(Mp4Box.Latin1.GetBytes(s)); }
        public byte[] ToArray() { return ms.ToArray(); }
        /// <summary>
        /// The written bytes become the payload of a leaf box.
        /// </summary>
        public Mp4Box Box(string type) { return new Mp4Box(type, ToArray()); }
    }

    /// <summary>
    /// A track and its sample table: where each sample lies in the file, how big it is and when it
    /// starts (in the track's timescale).
    /// </summary>
    public class Mp4Track
    {
        internal Mp4Box Trak;
        internal uint Id;
        internal string Handler = "";
        internal uint TimeScale;
        internal long Duration;
        internal List<uint> ChapterRefs = new List<uint>();
        internal List<long> ChunkOffsets = new List<long>();
        internal List<int> ChunkSampleCounts = new List<int>();
        internal List<long> SampleSizes = new List<long>();
        internal List<long> SampleTimes = new List<long>();

        internal Mp4Track(Mp4Box trak)
        {
            Trak = trak;
            byte[] tkhd = trak.Find("tkhd").Data;
            // tkhd version 0 has version/flags, creation and modification words before the id at
            // 12; version 1 widens the times, so the id is at 20.
            Id = (uint)Mp4Box.ReadUInt(tkhd, tkhd[0] == 1 ? 20 : 12, 4);
            byte[] hdlr = trak.Find("mdia/hdlr").Data;
            // The handler type follows the version/flags word and a second 4-byte field.
            Handler = Mp4Box.Latin1.GetString(hdlr, 8, 4);
            byte[] mdhd = trak.Find("mdia/mdhd").Data;
            bool v1 = mdhd[0] == 1;
            TimeScale = (uint)Mp4Box.ReadUInt(mdhd, v1 ? 20 : 12, 4);
            Duration = Mp4Box.ReadUInt(mdhd, v1 ? 24 : 16, v1 ? 8 : 4);
            Mp4Box chap = trak.Find("tref/chap");
            for (int i = 0; chap != null && i + 4 <= chap.Data.Length; i += 4) ChapterRefs.Add((uint)Mp4Box.ReadUInt(chap.Data, i, 4));
            Mp4Box stbl = trak.Find("mdia/minf/stbl");
            if (stbl == null) return;
            // Chunk offsets come from stco with 4-byte entries, or co64 with 8-byte ones, after
            // the version/flags and count words.
            Mp4Box co = stbl.Find("stco") ?? stbl.Find("co64");
            int width = co.Type == "co64" ? 8 : 4;
            for (int i = 0; i < Count(co.Data); i++) ChunkOffsets.Add(Mp4Box.ReadUInt(co.Data, 8 + i * width, width));
            byte[] stsz = stbl.Find("stsz").Data;
            long fixedSize = Mp4Box.ReadUInt(stsz, 4, 4);
            int samples = (int)Mp4Box.ReadUInt(stsz, 8, 4);
            // A non-zero fixed size gives every sample that size; otherwise a 4-byte size per
            // sample follows from 12.
            for (int i = 0; i < samples; i++) SampleSizes.Add(fixedSize != 0 ? fixedSize : Mp4Box.ReadUInt(stsz, 12 + i * 4, 4));
            byte[] stsc = stbl.Find("stsc").Data;
            int entries = Count(stsc);
            // stsc entries are 12 bytes: first chunk (1-based), samples per chunk and description
            // index. Each chunk takes the last entry whose first chunk is at most its number.
            // Example: entries (1, 10) and (5, 3) give chunks 1 to 4 ten samples and later chunks
            // three.
            for (int chunk = 1, e = 0; chunk <= ChunkOffsets.Count; chunk++)
            {
                while (e + 1 < entries && Mp4Box.ReadUInt(stsc, 8 + (e + 1) * 12, 4) <= chunk) e++;
                ChunkSampleCounts.Add((int)Mp4Box.ReadUInt(stsc, 12 + e * 12, 4));
            }
            byte[] stts = stbl.Find("stts").Data;
            long time = 0;
            for (int e = 0; e < Count(stts); e++)
            {
                long count = Mp4Box.ReadUInt(stts, 8 + e * 8, 4);
                long delta = Mp4Box.ReadUInt(stts, 12 + e * 8, 4);
                // Each stts run of count samples of equal delta becomes their start times; (3,
                // 1024) from 0 gives 0, 1024, 2048.
                for (long i = 0; i < count; i++, time += delta) SampleTimes.Add(time);
            }
        }

        private static int Count(byte[] fullBox)
        {
            return (int)Mp4Box.ReadUInt(fullBox, 4, 4);
        }

        /// <summary>
        /// Each sample's offset in the file, in order.
        /// </summary>
        internal List<long> SampleOffsets()
        {
            var offsets = new List<long>();
            int s = 0;
            for (int c = 0; c < ChunkOffsets.Count; c++)
            {
                long pos = ChunkOffsets[c];
                // Samples lie back to back within a chunk, so each offset is the chunk offset plus
                // the sizes of the samples before it there.
                for (int i = 0; i < ChunkSampleCounts[c] && s < SampleSizes.Count; i++, s++)
                {
                    offsets.Add(pos);
                    pos += SampleSizes[s];
                }
            }
            return offsets;
        }

        /// <summary>
        /// The byte length of each chunk.
        /// </summary>
        internal List<long> ChunkSizes()
        {
            var sizes = new List<long>();
            int s = 0;
            for (int c = 0; c < ChunkOffsets.Count; c++)
            {
                long size = 0;
                // A chunk's size is the sum of its samples' sizes; the check on s stops at the
                // last sample when the tables list more.
                for (int i = 0; i < ChunkSampleCounts[c] && s < SampleSizes.Count; i++, s++) size += SampleSizes[s];
                sizes.Add(size);
            }
            return sizes;
        }
    }
}
