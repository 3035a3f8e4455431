using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Apprentice.Tests
{
    /// <summary>
    /// The files the intro, menu and closing scenes extract, each the least its ExtractData part reads without error
    /// into the members its scene asks for. Colour tables and pictures are left 0; every compiled-sprite routine draws
    /// a 100x50 sprite (one pixel at its far corner), big enough for the extractor's trims.
    /// </summary>
    public static partial class TestDisc
    {
        private const byte Form2 = 0x20, Rl7 = 4, Dyuv = 5; // submode F (2324-byte sectors); video codings

        /// <summary>
        /// zentevik.rtf: a data sector with the film's table (47 streams of one sector; the extractor skips the first)
        /// and its colour table, the 47 RL7 frames, DYUV pictures (40 sectors each; the first is member 47), one
        /// ADPCM sector.
        /// </summary>
        public static DiscImage.File Zentevik(int pictures = 1)
        {
            byte[] table = new byte[2048];
            // Stream count 47 at byte 108, then 47 four-byte lengths from byte 112. The last
            // length ends at byte 300.
            DiscImage.BigEndian(47, 4).CopyTo(table, 108);
            for (int i = 0; i < 47; i++)
            {
                DiscImage.BigEndian(1, 4).CopyTo(table, 112 + 4 * i);
            }
            List<DiscImage.Sector> sectors = new List<DiscImage.Sector> { new DiscImage.Sector(DiscImage.Data, 0, table) };
            sectors.AddRange(Enumerable.Range(0, 47).Select(i => new DiscImage.Sector((byte)(DiscImage.Video | Form2), Rl7, Rl7Frame())));
            // Each DYUV picture takes 40 sectors, so pictures = 2 adds 80 sectors.
            sectors.AddRange(Enumerable.Range(0, 40 * pictures).Select(i => new DiscImage.Sector((byte)(DiscImage.Video | Form2), Dyuv, new byte[2324])));
            sectors.Add(new DiscImage.Sector(DiscImage.Audio, 0, new byte[2324]));
            return DiscImage.SectorFile("zentevik.rtf", sectors);
        }

        /// <summary>
        /// factory.rtf: one ADPCM sector, then the film's streams as the extractor counts them (count x times), each
        /// a frame in its first sector: the 25 lead sectors (skipped), then frames 1-119 (members 51-169).
        /// </summary>
        public static DiscImage.File Factory()
        {
            // These are pairs of (stream length in sectors, stream count). After the 25-sector
            // lead stream, the counts add up to 6 + 12 + ... + 2 = 119 frames.
            int[] streams = { 25, 1, 2, 6, 3, 12, 4, 22, 5, 9, 6, 11, 7, 8, 8, 10, 7, 10, 8, 9, 9, 7, 10, 4, 11, 1, 10, 2, 9, 2, 8, 4, 7, 2 };
            List<DiscImage.Sector> sectors = new List<DiscImage.Sector> { new DiscImage.Sector(DiscImage.Audio, 0, new byte[2324]) };
            for (int i = 0; i < streams.Length; i += 2)
            {
                for (int n = 0; n < streams[i + 1]; n++)
                {
                    // Data sectors carry 2048 bytes, so the 2324-byte frame is cut to fit. The
                    // lead stream's first sector stays zero.
                    sectors.Add(new DiscImage.Sector(DiscImage.Data, 0, i == 0 ? new byte[2048] : Rl7Frame().Take(2048).ToArray()));
                    sectors.AddRange(Enumerable.Range(1, streams[i] - 1).Select(s => new DiscImage.Sector(DiscImage.Data, 0, new byte[2048])));
                }
            }
            return DiscImage.SectorFile("factory.rtf", sectors);
        }

        /// <summary>
        /// int_gfx.dat: 12 colour tables; a picture and three batches of routines (15 sprites of 30, 6, 16 of 18) with
        /// two ICE-packed pictures between them; five ICE-packed pictures and a batch (56 sprites of 60); a picture.
        /// Members 1-9 the pictures, then the sprites (10-102).
        /// </summary>
        public static DiscImage.File IntGfx()
        {
            // Routines(count, size) pads the routines with zeros to size bytes. Each Ice(n) fills
            // exactly n bytes.
            byte[] first = Join(new byte[472 + 61120], Routines(30, 22332), Ice(28446), Routines(6, 36054), Ice(29423), new byte[1], Routines(18));
            byte[] second = Join(new byte[756], Ice(34291), new byte[1], Ice(322), Ice(33498), Ice(35681), new byte[1], Ice(34828), Routines(60));
            return DiscImage.DataFile("int_gfx.dat", DiscImage.Dat(new byte[120 + 4608], first, second, new byte[320 * 191]));
        }

        /// <summary>
        /// tit_gfx.dat: colour tables; two pictures and 39 routines (32 sprites); a picture and 29 routines (12 sprites,
        /// one past the extractor's 11 resizes: the menu shows member 47 too): members 1-3 the pictures, 4-47 the
        /// sprites. Its third colour table is the directory's file 14: see WithTable.
        /// </summary>
        public static DiscImage.File TitGfx()
        {
            return DiscImage.DataFile("tit_gfx.dat", DiscImage.Dat(new byte[120 + 384 + 1152], Join(new byte[192412], Routines(39)), Join(new byte[107840], Routines(29))));
        }

        /// <summary>The files, fillers up to 12, then TableFile as the directory's file 14 (after "." and "..").</summary>
        public static DiscImage.File[] WithTable(params DiscImage.File[] files)
        {
            // For example, one file plus fillers 1-11 makes 12, so the table is 13th: directory
            // file 14. More than 12 files makes the count negative and Range throws.
            return files.Concat(Enumerable.Range(files.Length, 12 - files.Length).Select(n => TableFile("filler" + n + ".dat"))).Append(TableFile("table.dat")).ToArray();
        }

        /// <summary>go_gfx.dat: colour tables, the 384x220 background, 111 and 128 routines (105 and 118 sprites): members 1-224.</summary>
        public static DiscImage.File GoGfx()
        {
            return DiscImage.DataFile("go_gfx.dat", DiscImage.Dat(new byte[120 + 768], new byte[384 * 220], Join(new byte[1280], Routines(111)), Join(new byte[1440], Routines(128))));
        }

        /// <summary>
        /// cr_gfx.dat: colour tables and the credits from byte 7302; the wheel (384x8); 252 routines (234 sprites).
        /// Members 1-235, the credits text 241: three lines (CREDITS at the top) between separators, then 120 blank
        /// names after the 0xFFFF mark, 3108 bytes in all.
        /// </summary>
        public static DiscImage.File CrGfx()
        {
            byte[] rule = { 0, 1, 0, 0x73 };
            // Each line is 4 zero bytes, a 2-byte y, 4 bytes and 20 padded characters: 30 bytes.
            Func<string, int, byte[]> line = (name, y) => Join(new byte[4], DiscImage.BigEndian(y, 2), new byte[] { 0, 4, 0, 12 }, Encoding.ASCII.GetBytes(name.PadRight(20)));
            // 4 rules (16 bytes) + 3 lines (90) + the mark (2) + 120 blank names of 25 (3000) =
            // 3108 bytes.
            byte[] credits = Join(rule, line("CREDITS", 200), rule, line("THE", 150), line("APPRENTICE", 120), rule, rule,
                new byte[] { 0xFF, 0xFF }, Encoding.ASCII.GetBytes(new string(' ', 120 * 25)));
            return DiscImage.DataFile("cr_gfx.dat", DiscImage.Dat(Join(new byte[7302], credits), new byte[384 * 8], Join(new byte[3012], Routines(252))));
        }

        /// <summary>One RL7 frame of 384x280 in a sector: every line colour 1 to its end.</summary>
        private static byte[] Rl7Frame()
        {
            byte[] frame = new byte[2324];
            for (int line = 0; line < 280; line++)
            {
                // Each line takes two bytes, so the 280 lines fill the first 560 bytes. The rest
                // stays zero.
                frame[2 * line] = 0x81;
            }
            return frame;
        }

        /// <summary>Routines that each draw a 100x50 sprite (move.b #1,18915(a0): x 99, y 49; rts), 0 up to size.</summary>
        private static byte[] Routines(int count, int size = 0)
        {
            byte[] code = Routines(count, 100, 50);
            // Math.Max only pads: a size below 8 * count leaves the routines whole.
            Array.Resize(ref code, Math.Max(size, code.Length));
            return code;
        }

        /// <summary>
        /// An ICE-packed 320x191 picture of colour 1 filling size bytes, as ICE.Unpack reads it from the end backwards:
        /// a literal byte, then copies of the byte after (offset -1) of 1033 bytes at most.
        /// </summary>
        private static byte[] Ice(int size)
        {
            const int picture = 320 * 191;
            // The stream is built in reading order and then written backwards from the packed
            // data's end.
            List<byte> stream = new List<byte> { 0x80 }; // in reading order: a marker, then bit bytes and literals
            int used = 8, bits = 0;
            Action<int, int> put = (value, count) =>
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    // A new bit byte is opened once eight bits are used. Bits fill it from the top
                    // bit down, interleaved with the literal bytes added since.
                    if (used == 8)
                    {
                        bits = stream.Count;
                        stream.Add(0);
                        used = 0;
                    }
                    stream[bits] |= (byte)(((value >> i) & 1) << (7 - used++));
                }
            };
            put(0b10, 2); // a literal of one byte
            stream.Add(1);
            // 61119 bytes after the literal: 59 copies of 1033 bytes (60947), then one of 172.
            for (int left = picture - 1, length; left > 0; left -= length)
            {
                length = Math.Min(left, 1033);
                // The length must stay between 10 and 1033 so that length - 10 fits the ten bits
                // 8-17.
                put((0b1111 << 18) | ((length - 10) << 8) | (0b10 << 6), 22); // length, offset -1, then no literal
            }
            // The header takes 12 bytes, so size must leave room for the whole stream after it.
            // Otherwise the stream overwrites the header or indexes below zero.
            byte[] packed = Join(Encoding.ASCII.GetBytes("ICE!"), DiscImage.BigEndian(size, 4), DiscImage.BigEndian(picture, 4), new byte[size - 12]);
            for (int i = 0; i < stream.Count; i++)
            {
                packed[size - 1 - i] = stream[i];
            }
            return packed;
        }

        private static byte[] Join(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
