/*
 * Lays out the image in two passes: Write first places each directory record to learn how many
 * directory sectors there are, which fixes where file sectors begin, then builds each file record
 * with its real start sector. DataFile, SectorFile and Dat build the inputs. Every sector goes out
 * through WriteSector with a running sector number, so stream order is sector order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Apprentice.Tests
{
    /// <summary>
    /// Builds a small raw CD-i disc image (2352-byte mode 2 sectors) holding the given files,
    /// laid out as Functions.GetFileTable reads it: disc label at sector 16, path table, one
    /// directory, then the files' sectors.
    /// </summary>
    public static class DiscImage
    {
        /// <summary>
        /// Subheader submode bits; the label, the path table and the last directory sector are
        /// written as Data | Eof, 0x88.
        /// </summary>
        public const byte Data = 0x08, Audio = 0x04, Video = 0x02, Eof = 0x80;

        public class Sector
        {
            public byte Submode;
            public byte Coding;
            /// <summary>
            /// WriteSector copies at most 2324 bytes of Payload from byte 24 of the raw sector; a
            /// shorter payload leaves zeros, a longer one is cut.
            /// </summary>
            public byte[] Payload;
            public Sector(byte submode, byte coding, byte[] payload) { Submode = submode; Coding = coding; Payload = payload; }
        }

        public class File
        {
            public string Name;
            public IList<Sector> Sectors = new List<Sector>();
            public int Length; // the size the directory gives (B15)
        }

        /// <summary>A file of data sectors (2048 bytes each) holding the bytes.</summary>
        public static File DataFile(string name, byte[] bytes)
        {
            var file = new File { Name = name, Length = bytes.Length };
            // An empty array still gives one zero-filled sector with Length 0; 3000 bytes give two
            // sectors, the second holding 952 bytes, then zeros.
            for (int offset = 0; offset < bytes.Length || offset == 0; offset += 2048)
            {
                var payload = new byte[2048];
                Array.Copy(bytes, offset, payload, 0, Math.Min(2048, bytes.Length - offset));
                file.Sectors.Add(new Sector(Data, 0, payload));
                if (bytes.Length == 0) break;
            }
            return file;
        }

        /// <summary>A file of the given sectors, its length counted in 2048-byte blocks.</summary>
        public static File SectorFile(string name, IList<Sector> sectors)
        {
            return new File { Name = name, Sectors = sectors, Length = sectors.Count * 2048 };
        }

        /// <summary>A .dat: big-endian 16-bit count, 32-bit lengths, sub-files from 2048, each padded to 2048.</summary>
        public static byte[] Dat(params byte[][] subFiles)
        {
            var result = new List<byte>();
            result.Add((byte)(subFiles.Length >> 8));
            result.Add((byte)subFiles.Length);
            foreach (var sub in subFiles) result.AddRange(BigEndian(sub.Length, 4));
            // The header is padded so the first sub-file starts at 2048: an 888-byte and a
            // 101768-byte sub-file start at 2048 and 4096. Pad adds nothing on an exact multiple,
            // so an empty sub-file takes no space.
            Pad(result);
            foreach (var sub in subFiles)
            {
                result.AddRange(sub);
                Pad(result);
            }
            return result.ToArray();
        }

        /// <summary>Writes the image to path; files keep their order, after "." and "..".</summary>
        public static string Write(string path, IList<File> files)
        {
            const int labelSector = 16, pathTableSector = 17, directorySector = 18;

            var records = new List<byte[]>();
            int next = 0;
            var starts = new List<int>();
            // Starts are counted from the first file sector, which is only known once the
            // directory is laid out.
            foreach (var file in files) { starts.Add(next); next += file.Sectors.Count; }
            records.Add(Record("\0", directorySector, 2048));
            // The self and parent records, named by the bytes 0 and 1 as in ISO 9660, both point
            // at this one directory.
            records.Add(Record("\u0001", directorySector, 2048));

            // lay the directory records into sectors; a record never crosses a sector
            var dirSectors = new List<byte[]> { new byte[2048] };
            int used = 0;
            var recordSectors = new List<int>();
            int fileNr = 0;
            foreach (var file in files) records.Add(null);
            for (int i = 0; i < records.Count; i++)
            {
                // The first two records are . and .., so record i is files[i - 2]'s: a
                // 10-character name gives 33 + 10 + 10 = 53, rounded up to 54.
                int length = records[i] == null ? RecordLength(files[i - 2].Name) : records[i].Length;
                // A record that would reach or cross byte 2048 starts a new zeroed sector.
                if (used + length >= 2048) { dirSectors.Add(new byte[2048]); used = 0; }
                recordSectors.Add(dirSectors.Count - 1);
                used += length;
            }
            int firstFileSector = directorySector + dirSectors.Count;
            used = 0; int current = 0;
            for (int i = 0; i < records.Count; i++)
            {
                // Arguments are evaluated left to right, so Name, starts and Length all use fileNr
                // before the increment in the last one.
                var record = records[i] ?? Record(files[fileNr].Name, firstFileSector + starts[fileNr], files[fileNr++].Length);
                if (recordSectors[i] != current) { current = recordSectors[i]; used = 0; }
                Array.Copy(record, 0, dirSectors[current], used, record.Length);
                used += record.Length;
            }

            var label = new byte[2048];
            label[0] = 1;
            Encoding.ASCII.GetBytes("CD-I ").CopyTo(label, 1);
            BigEndian(10, 4).CopyTo(label, 136);
            BigEndian(pathTableSector, 4).CopyTo(label, 148);
            var pathTable = new byte[2048];
            pathTable[0] = 1;
            // Path table entry in ISO 9660 order: name length 1 at byte 0, the directory's sector
            // at 2, parent number 1 at 6, and a zero name byte for the root.
            BigEndian(directorySector, 4).CopyTo(pathTable, 2);
            BigEndian(1, 2).CopyTo(pathTable, 6);

            using (var stream = System.IO.File.Create(path))
            {
                int lba = 0;
                for (; lba < labelSector; lba++) WriteSector(stream, lba, new Sector(0, 0, new byte[0]));
                WriteSector(stream, lba++, new Sector(Data | Eof, 0, label));
                WriteSector(stream, lba++, new Sector(Data | Eof, 0, pathTable));
                for (int i = 0; i < dirSectors.Count; i++)
                    WriteSector(stream, lba++, new Sector((byte)(Data | (i == dirSectors.Count - 1 ? Eof : 0)), 0, dirSectors[i]));
                foreach (var file in files)
                    foreach (var sector in file.Sectors)
                        WriteSector(stream, lba++, sector);
            }
            return path;
        }

        private static int RecordLength(string name)
        {
            int length = 33 + name.Length + 10;
            return length + (length % 2);
        }

        private static byte[] Record(string name, int start, int size)
        {
            var record = new byte[RecordLength(name)];
            record[0] = (byte)record.Length;
            BigEndian(start, 4).CopyTo(record, 6);
            BigEndian(size, 4).CopyTo(record, 14);
            new byte[] { 93, 1, 1, 12, 0, 0 }.CopyTo(record, 18);
            record[32] = (byte)name.Length;
            Encoding.ASCII.GetBytes(name).CopyTo(record, 33);
            return record;
        }

        private static void WriteSector(Stream stream, int lba, Sector sector)
        {
            var raw = new byte[2352];
            for (int i = 1; i <= 10; i++) raw[i] = 0xFF;
            // The address runs 150 frames ahead, in BCD minutes, seconds and frames: sector 16 is
            // frame 166, bytes 0x00, 0x02, 0x16.
            int frames = lba + 150;
            raw[12] = Bcd(frames / (60 * 75));
            raw[13] = Bcd(frames / 75 % 60);
            raw[14] = Bcd(frames % 75);
            raw[15] = 2;
            raw[18] = raw[22] = sector.Submode;
            raw[19] = raw[23] = sector.Coding;
            Array.Copy(sector.Payload, 0, raw, 24, Math.Min(sector.Payload.Length, 2324));
            stream.Write(raw, 0, raw.Length);
        }

        private static byte Bcd(int value) { return (byte)((value / 10) * 16 + value % 10); }

        public static byte[] BigEndian(int value, int size)
        {
            var result = new byte[size];
            // Keeps only the low size bytes: BigEndian(258, 2) is {1, 2}.
            for (int i = 0; i < size; i++) result[i] = (byte)(value >> (8 * (size - 1 - i)));
            return result;
        }

        private static void Pad(List<byte> bytes)
        {
            while (bytes.Count % 2048 != 0) bytes.Add(0);
        }
    }
}
