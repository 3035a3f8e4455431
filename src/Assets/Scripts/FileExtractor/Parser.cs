/*
 * Turns raw bytes read from a disc image into numbers, text, dates and structured records, all
 * through static methods with no shared state. The primitive readers decode big-endian integers,
 * byte-per-character text and two date layouts. The higher routines slice fixed offsets out of a
 * block with Functions.GetNBytes and feed the slices to those readers. They build a disc label,
 * colour tables, raw 2352-byte CD sectors, a credits script and a tile map, the last two emitted
 * as semicolon-terminated text lines ending in \r\n.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileExtractor
{
    internal class Parser
    {
        #region Primitive parsing

        /// <summary>
        /// Reads the bytes most significant first: {0x01, 0x02} gives 0x0102 = 258. With four bytes
        /// and a top byte of 0x80 or more, the sum reaches the sign bit and the int is negative.
        /// </summary>
        public static int ArrayToInt(byte[] arr)
        {
            var result = 0;

            for (var i = 0; i < arr.Count(); i++)
            {
                result += arr[i] << (8 * (arr.Count() - 1 - i));
            }

            return result;
        }

        /// <summary>
        /// Writes the low 32 bits big-endian, so 0x12345678 becomes {0x12, 0x34, 0x56, 0x78}; any
        /// higher bits are dropped.
        /// </summary>
        public static byte[] IntToArray(long integer)
        {
            var result = new byte[4];

            result[0] = (byte) ((integer & 0xff000000) >> 24);
            result[1] = (byte) ((integer & 0x00ff0000) >> 16);
            result[2] = (byte) ((integer & 0x0000ff00) >> 8);
            result[3] = (byte) ((integer & 0x000000ff) >> 0);

            return result;
        }

        /// <summary>
        /// Unlike the long overload, this writes the low byte first: 0x0102 becomes {0x02, 0x01}.
        /// </summary>
        public static byte[] IntToArray(short integer)
        {
            var result = new byte[2];

            result[1] = (byte) ((integer & 0xff00) >> 8);
            result[0] = (byte) ((integer & 0x00ff) >> 0);

            return result;
        }

        /// <summary>
        /// Bytes from 32 up become one character each, while a byte below 32 is appended as its
        /// decimal number, so a zero byte adds the character 0 and byte 10 adds the two characters
        /// 10.
        /// </summary>
        public static string ArrayToString(byte[] arr)
        {
            var result = "";

            for (var i = 0; i < arr.Count(); i++)
            {
                if (arr[i] >= 32) result += ((char) arr[i]).ToString();
                else result += arr[i];
            }

            return result;
        }

        /// <summary>
        /// Keeps only the low eight bits of each char, so a character above 255 does not survive
        /// the round trip.
        /// </summary>
        public static byte[] StringToArray(string str)
        {
            var arrResult = new byte[str.Length];

            for (var i = 0; i < str.Length; i++)
            {
                arrResult[i] = (byte) str[i];
            }

            return arrResult;
        }

        /// <summary>
        /// Expects at least 16 ASCII digits: a four-digit year, then two digits each for month,
        /// day, hour, minute and second, and a final pair passed as milliseconds. A pair that does
        /// not parse becomes 0.
        /// </summary>
        public static DateTime ArrayToDate(byte[] arr)
        {
            Int32.TryParse(String.Format("{0}{1}{2}{3}", (char) arr[0], (char) arr[1], (char) arr[2], (char) arr[3]),
                out var y);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[4], (char) arr[5]), out var mm);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[6], (char) arr[7]), out var dd);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[8], (char) arr[9]), out var hh);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[10], (char) arr[11]), out var min);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[12], (char) arr[13]), out var ss);
            Int32.TryParse(String.Format("{0}{1}", (char) arr[14], (char) arr[15]), out var sss);

            // An impossible combination, such as month 0 from digits that failed to parse, makes
            // the constructor throw; the catch turns that into a DateTime of zero ticks.
            try
            {
                return new DateTime(y, mm, dd, hh, min, ss, sss);
            }
            catch
            {
                return new DateTime(0);
            }
        }

        /// <summary>
        /// Binary layout: each of six bytes is a plain number, and the year is 1900 plus the first
        /// byte. There is no catch here, so an out-of-range month or day throws
        /// ArgumentOutOfRangeException to the caller.
        /// </summary>
        public static DateTime ArrayToDate6(byte[] arr)
        {
            Int32 y = 1900 + arr[0];
            Int32 mm = arr[1];
            Int32 dd = arr[2];
            Int32 hh = arr[3];
            Int32 min = arr[4];
            Int32 ss = arr[5];

            return new DateTime(y, mm, dd, hh, min, ss);
        }

        #endregion

        #region Level 2 parsing

        /// <summary>
        /// Every field is named B plus its 1-based byte position, so B041 reads 32 bytes starting
        /// at offset 40; bytes between the listed fields are not read.
        /// </summary>
        public static DiscLabel DataBlockToDiscLabel(byte[] dataBlock)
        {
            var discLabel = new DiscLabel();

            discLabel.B001 = ArrayToInt(Functions.GetNBytes(dataBlock, 0, 1));
            discLabel.B002 = ArrayToString(Functions.GetNBytes(dataBlock, 1, 5));
            discLabel.B007 = ArrayToInt(Functions.GetNBytes(dataBlock, 6, 1));
            discLabel.B008 = ArrayToInt(Functions.GetNBytes(dataBlock, 7, 1));
            discLabel.B009 = ArrayToString(Functions.GetNBytes(dataBlock, 8, 32));
            discLabel.B041 = ArrayToString(Functions.GetNBytes(dataBlock, 40, 32));

            discLabel.B085 = ArrayToInt(Functions.GetNBytes(dataBlock, 84, 4));
            discLabel.B089 = ArrayToInt(Functions.GetNBytes(dataBlock, 88, 32));

            discLabel.B123 = ArrayToInt(Functions.GetNBytes(dataBlock, 122, 2));
            discLabel.B127 = ArrayToInt(Functions.GetNBytes(dataBlock, 126, 2));
            discLabel.B131 = ArrayToInt(Functions.GetNBytes(dataBlock, 130, 2));
            discLabel.B137 = ArrayToInt(Functions.GetNBytes(dataBlock, 136, 4));
            discLabel.B149 = ArrayToInt(Functions.GetNBytes(dataBlock, 148, 4));

            discLabel.B191 = ArrayToString(Functions.GetNBytes(dataBlock, 190, 128));
            discLabel.B319 = ArrayToString(Functions.GetNBytes(dataBlock, 318, 128));
            discLabel.B447 = ArrayToString(Functions.GetNBytes(dataBlock, 446, 128));
            discLabel.B575 = ArrayToString(Functions.GetNBytes(dataBlock, 574, 128));
            discLabel.B703 = ArrayToString(Functions.GetNBytes(dataBlock, 702, 32));
            discLabel.B740 = ArrayToString(Functions.GetNBytes(dataBlock, 739, 32));
            discLabel.B777 = ArrayToString(Functions.GetNBytes(dataBlock, 776, 32));
            // The four 16-byte dates sit 17 bytes apart, leaving one unread byte after each.
            discLabel.B814 = ArrayToDate(Functions.GetNBytes(dataBlock, 813, 16));
            discLabel.B831 = ArrayToDate(Functions.GetNBytes(dataBlock, 830, 16));
            discLabel.B848 = ArrayToDate(Functions.GetNBytes(dataBlock, 847, 16));
            discLabel.B865 = ArrayToDate(Functions.GetNBytes(dataBlock, 864, 16));
            discLabel.B882 = ArrayToInt(Functions.GetNBytes(dataBlock, 881, 1));

            return discLabel;
        }

        #endregion

        #region Level 3 parsing

        /// <summary>
        /// Splits a colour lookup block into tables of nrColors entries, each keyed from 0 and
        /// holding three colour bytes. Plain data uses three bytes per colour; indexed data uses
        /// four, and one leading byte per colour is dropped.
        /// </summary>
        public static IList<Dictionary<int, byte[]>> DataBlockToColorTables(byte[] clutData, int nrColors, bool indexed = false)
        {
            var cluts = new List<Dictionary<int, byte[]>>();

            int clutsCount;

            var totalBytes = clutData.Count();
            // Example: 768 plain bytes with nrColors 256 give one table. A block smaller than one
            // table gives clutsCount 0, and the division below then throws DivideByZeroException.
            if (indexed) clutsCount = totalBytes / (nrColors * 4);
            else clutsCount = totalBytes / (nrColors * 3);

            var bytesPerClut = totalBytes / clutsCount;

            for (var i = 0; i < clutsCount; i++)
            {
                var clut = new Dictionary<int, byte[]>();

                var counter = 0;
                for (var j = 0; j < totalBytes / clutsCount; j++)
                {
                    // Trace without a header: j=0 is a multiple of 4, so j becomes 1, bytes 1 to 3
                    // are taken, j becomes 3, and the loop step moves it to 4 for the next colour.
                    if (indexed)
                    {
                        // A four-byte run of C3 00 00 followed by a byte from 0 to 3 is skipped
                        // whole: j jumps forward 4 before the alignment step.
                        if (clutData[j + i * bytesPerClut] == 0xC3 && clutData[j + 1 + i * bytesPerClut] == 0x00 &&
                            clutData[j + 2 + i * bytesPerClut] == 0x00 && clutData[j + 3 + i * bytesPerClut] <= 3)
                        {
                            j = j + 4;
                        }

                        if (j % 4 == 0) j++;
                        clut.Add(counter++, Functions.GetNBytes(clutData, j + i * bytesPerClut, 3));
                        j = j + 2;
                    }
                    else
                    {
                        // Adding 2 here, plus the loop's own increment, advances j by exactly
                        // three bytes per colour.
                        clut.Add(counter++, Functions.GetNBytes(clutData, j + i * bytesPerClut, 3));
                        j = j + 2;
                    }
                }

                cluts.Add(clut);
            }

            return cluts;
        }

        #endregion

        #region Level 4 parsing

        /// <summary>
        /// Cuts the block into raw 2352-byte sectors in the CD-ROM XA mode 2 layout: 12 sync bytes,
        /// a 4-byte header, then sub-header bytes at offsets 16 to 19. Trailing bytes short of a
        /// whole sector are ignored, and every branch copies the payload from offset 24.
        /// </summary>
        public static IList<Sector> DataBlockToSectors(byte[] dataBlock)
        {
            IList<Sector> sectors = new List<Sector>();

            var nrSectors = dataBlock.Count() / 2352;
            for (var i = 0; i < nrSectors; ++i)
            {
                var startingPoint = i * 2352;

                var sectorX = new Sector();

                sectorX.SyncField = Functions.GetNBytes(dataBlock, startingPoint, 12);

                sectorX.Header = Functions.GetNBytes(dataBlock, 12 + startingPoint, 4);

                sectorX.SubHeader = new SubHeader();
                sectorX.SubHeader.FileNr = dataBlock[16 + startingPoint];
                sectorX.SubHeader.ChannelNr = dataBlock[17 + startingPoint];
                sectorX.SubHeader.Submode = new Submode();
                // Each submode flag is one bit of byte 18, from EOF in the top bit down to EOR in
                // the lowest.
                sectorX.SubHeader.Submode.EOF = (byte) ((0x80 & dataBlock[18 + startingPoint]) >> 7);
                sectorX.SubHeader.Submode.RT = (byte) ((0x40 & dataBlock[18 + startingPoint]) >> 6);
                sectorX.SubHeader.Submode.F = (byte) ((0x20 & dataBlock[18 + startingPoint]) >> 5);
                sectorX.SubHeader.Submode.T = (byte) ((0x10 & dataBlock[18 + startingPoint]) >> 4);
                sectorX.SubHeader.Submode.D = (byte) ((0x08 & dataBlock[18 + startingPoint]) >> 3);
                sectorX.SubHeader.Submode.A = (byte) ((0x04 & dataBlock[18 + startingPoint]) >> 2);
                sectorX.SubHeader.Submode.V = (byte) ((0x02 & dataBlock[18 + startingPoint]) >> 1);
                sectorX.SubHeader.Submode.EOR = (byte) ((0x01 & dataBlock[18 + startingPoint]) >> 0);

                // With D, A and V all zero, the file and channel numbers are replaced with -1 and
                // the full 2324 bytes are kept.
                if (sectorX.SubHeader.Submode.D == 0 && sectorX.SubHeader.Submode.A == 0 &&
                    sectorX.SubHeader.Submode.V == 0)
                {
                    sectorX.SubHeader.FileNr = -1;
                    sectorX.SubHeader.ChannelNr = -1;
                    sectorX.DataBlock = Functions.GetNBytes(dataBlock, 24 + startingPoint, 2324);
                }
                else if (sectorX.SubHeader.Submode.D == 1)
                {
                    // D is tested before V and A, so a sector with D and one of those bits set is
                    // read as a 2048-byte block with no coding data.
                    sectorX.SubHeader.Submode.CodingData = null;
                    sectorX.DataBlock = Functions.GetNBytes(dataBlock, 24 + startingPoint, 2048);
                }
                else if (sectorX.SubHeader.Submode.V == 1)
                {
                    // Byte 19 is split into ASCF, EOLF, a two-bit Resolution and a four-bit
                    // Coding; the F bit then picks a 2048-byte or a 2324-byte payload.
                    sectorX.SubHeader.Submode.CodingData = new CodingData();
                    sectorX.SubHeader.Submode.CodingData.ASCF = (byte) ((0x80 & dataBlock[19 + startingPoint]) >> 7);
                    sectorX.SubHeader.Submode.CodingData.EOLF = (byte) ((0x40 & dataBlock[19 + startingPoint]) >> 6);
                    sectorX.SubHeader.Submode.CodingData.Resolution =
                        (byte) ((0x30 & dataBlock[19 + startingPoint]) >> 4);
                    sectorX.SubHeader.Submode.CodingData.Coding = (byte) (0x0f & dataBlock[19 + startingPoint]);
                    if (sectorX.SubHeader.Submode.F == 0)
                    {
                        sectorX.DataBlock = Functions.GetNBytes(dataBlock, 24 + startingPoint, 2048);
                    }

                    if (sectorX.SubHeader.Submode.F == 1)
                    {
                        sectorX.DataBlock = Functions.GetNBytes(dataBlock, 24 + startingPoint, 2324);
                    }
                }
                else if (sectorX.SubHeader.Submode.A == 1)
                {
                    // Here byte 19 yields Emphasis, BitsPerSample, SampleFrequency and MonoStereo
                    // as bit fields, and 2324 bytes are kept.
                    sectorX.SubHeader.Submode.CodingData = new CodingData();
                    sectorX.SubHeader.Submode.CodingData.Emphasis = (byte) ((0x40 & dataBlock[19 + startingPoint]) >> 6);
                    sectorX.SubHeader.Submode.CodingData.BitsPerSample = (byte) ((0x30 & dataBlock[19 + startingPoint]) >> 4);
                    sectorX.SubHeader.Submode.CodingData.SampleFrequency = (byte) ((0x0c & dataBlock[19 + startingPoint]) >> 2);
                    sectorX.SubHeader.Submode.CodingData.MonoStereo = (byte) ((0x03 & dataBlock[19 + startingPoint]) >> 0);

                    sectorX.DataBlock = Functions.GetNBytes(dataBlock, 24 + startingPoint, 2324);
                }

                sectors.Add(sectorX);
            }

            return sectors;
        }

        #endregion

        #region Level 5 parsing

        /// <summary>
        /// Builds a text script from credits bytes, one line per entry with v, s, w and c fields.
        /// Normal records are 30 bytes; a 0xFFFF marker switches to a list of bare 25-byte names
        /// that runs to the end of the input.
        /// </summary>
        public static string ParseCredits(byte[] credits)
        {
            var result = "";

            var count = 0;
            var max = credits.Count();
            while (count < max)
            {
                /* Check for separators, these separate the colored groups of names */
                if (ArrayToInt(Functions.GetNBytes(credits, count, 4)) == 0x10073)
                {
                    // The 4-byte value 0x00010073 separates groups; -1 formatted with d2 prints as
                    // v=-01;.
                    result += string.Format("v={0:d2};\r\n", -1);
                    count = count + 4;
                    continue;
                }

                if (ArrayToInt(Functions.GetNBytes(credits, count, 2)) == 0xFFFF)
                {
                    count += 2;
                    result += string.Format("v={0:d2};\r\n", -1);
                    result += string.Format("v={0:d2};\r\n", -1);

                    // Positions start at 5 and grow by 0x14, giving v=025, 045, 065 and so on. k
                    // starts at 4 and flips sign before use, giving s=-4, +4, -4. w is random from
                    // 0 to 5, so this part differs between runs.
                    var rnd = new Random();
                    int y = 5;
                    SByte k = 4;
                    // This inner loop consumes the rest of the input, so the outer loop ends right
                    // after it.
                    while (count < max)
                    {
                        var name = ArrayToString(Functions.GetNBytes(credits, count, 0x19));
                        count = count + 0x19;

                        int t = rnd.Next(0, 6);
                        k = (SByte) (-k);

                        result += string.Format("v={0:d3}; s={1:+#;-#;+0}; w={2:d2}; c={3};\r\n", y = y + 0x14, k, t,
                            name);
                    }
                }
                else
                {
                    // Record layout: bytes 0 to 3 are only checked against the separator; bytes
                    // 4-5 give v; bytes 6-7 give s as their low byte read signed; bytes 8-9
                    // divided by 4 give w; and a 20-byte name follows at offset 10.
                    var x = ArrayToInt(Functions.GetNBytes(credits, count + 4, 2));
                    SByte k = (SByte) ArrayToInt(Functions.GetNBytes(credits, count + 6, 2));
                    var t = ArrayToInt(Functions.GetNBytes(credits, count + 8, 2)) / 4;
                    count = count + 0xa;

                    var name = ArrayToString(Functions.GetNBytes(credits, count, 0x14));
                    count = count + 0x14;

                    result += string.Format("v={0:d3}; s={1:+#;-#;+0}; w={2:d2}; c={3};\r\n", x, k, t, name);
                }
            }

            return result;
        }

        #endregion

        #region Level 6 parsing

        /// <summary>
        /// Reads each input as big-endian 16-bit values and prints them as three lines, background,
        /// tiles and items; bytes 00 05 01 00 become 5,256. An odd trailing byte is ignored.
        /// </summary>
        public static string ParseMapData(byte[] tilesBackground, byte[] tilesLevel, byte[] tilesItems)
        {
            var assetdata = "";

            var b = new ushort[tilesBackground.Length / 2];
            var l = new ushort[tilesLevel.Length / 2];
            var i = new ushort[tilesItems.Length / 2];
            for (var j = 0; j < tilesBackground.Length / 2; j++)
            {
                b[j] = (ushort) ArrayToInt(Functions.GetNBytes(tilesBackground, j * 2, 2));
            }

            for (var j = 0; j < tilesLevel.Length / 2; j++)
            {
                l[j] = (ushort) ArrayToInt(Functions.GetNBytes(tilesLevel, j * 2, 2));
            }

            for (var j = 0; j < tilesItems.Length / 2; j++)
            {
                i[j] = (ushort) ArrayToInt(Functions.GetNBytes(tilesItems, j * 2, 2));
            }

            assetdata +=
                string.Format("background = [{0}];\r\n", string.Join(",", b));
            assetdata +=
                string.Format("tiles = [{0}];\r\n", string.Join(",", l));
            assetdata +=
                string.Format("items = [{0}];\r\n", string.Join(",", i));

            return assetdata;
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Returns 0 for null, for text that does not parse as an int, and when ToString throws.
        /// </summary>
        public static int ParseInteger(object obj)
        {
            var result = 0;

            if (obj != null)
            {
                try
                {
                    Int32.TryParse(obj.ToString(), out result);
                }
                catch
                {
                    result = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Uses fields 5 to 9 of the semicolon-separated string, so it needs at least ten fields.
        /// Bits per sample is (1 + v) * 4, giving 4 for 0 and 8 for 1. Frequency is (2 - v) * 18.9,
        /// giving 37.8 for 0 and 18.9 for 1. A channel value of 1 means stereo, and any other value
        /// means mono.
        /// </summary>
        public static string ParseCodingDataStringToOutputFormat(string codingDataString)
        {
            var items = codingDataString.Split(';');
            var bitsPerSample = (1 + ParseInteger(items[5])) * 4;
            var sampleFrequency = (2 - ParseInteger(items[6])) * 18.9;
            var channels = ParseInteger(items[7]) == 1 ? "stereo" : "mono";
            var numberOfSectors = ParseInteger(items[8]);
            var fileSize = ParseInteger(items[9]);

            // Fields 5 to 9 of 0, 0, 1, 10 and 23240 yield _f10_c23240_bps4_sf37.8_chstereo.
            return string.Format("_f{0}_c{1}_bps{2}_sf{3,3:##.#}_ch{4}",
                numberOfSectors, fileSize, bitsPerSample, sampleFrequency, channels);
        }

        #endregion
    }
}
