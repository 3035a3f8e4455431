using System.Linq;

namespace Apprentice.Tests
{
    public static partial class TestDisc
    {
        /// <summary>
        /// A map .dat holding only the level's layout, as map7_S.dat does (ExtractData.Map reads it without Decode):
        /// 6x200 background, 16x200 tiles and 16x200 items values, big-endian 16-bit, rows from the top; values not
        /// given are 0.
        /// </summary>
        public static DiscImage.File MapFile(string name, int[] background, int[] tiles, int[] items)
        {
            // 1200 + 3200 + 3200 values at two bytes each is 15200 bytes. Tiles start at byte 2400
            // and items at byte 8800.
            byte[] layout = new byte[2 * (1200 + 3200 + 3200)];
            Put(layout, 0, background);
            Put(layout, 2 * 1200, tiles);
            Put(layout, 2 * 4400, items);
            return DiscImage.DataFile(name, DiscImage.Dat(layout));
        }

        private static void Put(byte[] layout, int offset, int[] values)
        {
            // Values must fit their region: an array longer than it runs into the next region, and
            // one past the end throws.
            for (int i = 0; i < values.Length; i++)
            {
                DiscImage.BigEndian(values[i], 2).CopyTo(layout, offset + 2 * i);
            }
        }

        /// <summary>
        /// treas1.dat: the abbey (384x220 of colour 1, red), the 17 small pictures, and its colour table. ExtractSingleFile
        /// hands it the directory's file 14 as a second table: put TableFile 13th on the disc.
        /// </summary>
        public static DiscImage.File TreasFile()
        {
            byte[] abbey = Enumerable.Repeat((byte)1, 384 * 220).ToArray();
            byte[] table = new byte[384];
            // The table is 128 colours of three bytes, so byte 3 is the first byte of colour 1.
            table[3] = 255;
            return DiscImage.DataFile("treas1.dat", DiscImage.Dat(abbey, table, new byte[10 * 204 + 4 * 1972 + 2 * 2210 + 126]));
        }

        public static DiscImage.File TableFile(string name)
        {
            // 0x78 + 0x300 is 120 + 768 = 888 bytes.
            return DiscImage.DataFile(name, DiscImage.Dat(new byte[0x78 + 0x300]));
        }

        /// <summary>A track of CD audio: PCM, 44.1 kHz stereo, one sector (588 samples).</summary>
        public static DiscImage.File TrackFile(string name)
        {
            return DiscImage.DataFile(name, new byte[2048]);
        }
    }
}
