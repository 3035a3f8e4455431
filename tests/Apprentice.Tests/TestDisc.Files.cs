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
            byte[] layout = new byte[2 * (1200 + 3200 + 3200)];
            Put(layout, 0, background);
            Put(layout, 2 * 1200, tiles);
            Put(layout, 2 * 4400, items);
            return DiscImage.DataFile(name, DiscImage.Dat(layout));
        }

        private static void Put(byte[] layout, int offset, int[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                DiscImage.BigEndian(values[i], 2).CopyTo(layout, offset + 2 * i);
            }
        }
    }
}
