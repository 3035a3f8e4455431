using System.Linq;

namespace Apprentice.Tests
{
    /// <summary>
    /// The files the game extracts for towers 1 and 7 (intro, maps, levels, boss, dream, tracks), each the smallest
    /// input its ExtractData method decodes: pictures of zeros, compiled sprites that draw one pixel, silent sounds.
    /// </summary>
    public static partial class TestDisc
    {
        // Item numbers of the level text (MainGame.convertItemToActiveItem_T1 / _T7).
        public const int Flag = 1, Coin = 7, Lava = 8, EndFlag = 29, YellowKey = 25, Boss = 61, Magic = 20;

        /// <summary>
        /// Tower 1's level, on the tile data of library 1 (1 floor, 2 wall): the floor on row 198, on the row above it
        /// from the left lava, Marvin's flag (x 100), a key, a coin, a wall to jump (x 180-200) and the end flag. The
        /// dream's (map7_1): the floor, Marvin's flag (x 60), a diamond and the letters M A G I C; its end far above.
        /// </summary>
        public static DiscImage.File[] Game()
        {
            // Row 198 starts at index 16 * 198 = 3168, so all 16 columns of that row are floor.
            int[] floor = Row(198, Enumerable.Repeat(1, 16).ToArray());
            int[] tiles = (int[])floor.Clone();
            // Index 16 * 197 + 8 = 3160 is row 197, column 8, just above the floor.
            tiles[16 * 197 + 8] = 2;
            // Lava is in column 0, the flag in 4, the key in 5, the coin in 6 and the end flag in
            // 12, all on row 197.
            int[] items = Row(197, Lava, 0, 0, 0, Flag, YellowKey, Coin, 0, 0, 0, 0, 0, EndFlag);
            int[] dream = Row(197, 0, 0, Flag, 0, Coin, Magic, Magic + 1, Magic + 2, Magic + 3, Magic + 4);
            // Row 100, column 8, far above the floor on row 198.
            dream[16 * 100 + 8] = EndFlag;
            // Order matters: table.dat must stay at array index 12, which becomes directory file
            // 14 after "." and "..". Adding a file before it moves the table.
            return new[]
            {
                IntroFile(), TowerMapFile(1, tiles, items), TowerMapFile(2, tiles, items), TowerMapFile(3, tiles, items),
                LevelFile(), BossFile(), DreamFile(), MapFile("map7_1.dat", new int[0], floor, dream),
                TrackFile("track3.cda"), TrackFile("track4.cda"), TrackFile("track15.cda"), TrackFile("track17.cda"),
                TableFile("table.dat"), // the directory's file 14, which treas1.dat takes as its second table
                TreasFile(), TrackFile("track19.cda"), TrackFile("track22.cda"), TrackFile("track23.cda"),
            };
        }

        private static int[] Row(int row, params int[] values)
        {
            // 3200 is 16 columns by 200 rows. Values that run past the end throw.
            int[] layout = new int[3200];
            values.CopyTo(layout, 16 * row);
            return layout;
        }

        /// <summary>intro1.dat: colour tables; two 320x191 pictures, each followed by compiled sprites (with the
        /// routines the sprite lists skip, 81 sprites: members 113-193 after the pictures' 111 and 112; 16x16, as the
        /// 43rd loses 11 rows and 12 columns).</summary>
        public static DiscImage.File IntroFile()
        {
            // 0xEEC0 is 61120 bytes, one 320x191 picture.
            byte[] picture = new byte[0xEEC0];
            return DiscImage.DataFile("intro1.dat", DiscImage.Dat(new byte[0x78 + 0x900],
                Join(new byte[0x22C], picture, Routines(75, 16, 16)), Join(new byte[0x1E8], picture, Routines(71, 16, 16))));
        }

        /// <summary>map1_S.dat: the layout (as MapFile), then the map, stage and tower names, the selections and the
        /// flag's seven frames (8 routines, the 8th skipped), then two colour tables.</summary>
        public static DiscImage.File TowerMapFile(int stage, int[] tiles, int[] items)
        {
            byte[] layout = new byte[2 * (1200 + 3200 + 3200)];
            Put(layout, 2 * 1200, tiles);
            Put(layout, 2 * 4400, items);
            // 84480 + 4692 + 2856 + 56 gives 92084 bytes of pictures ahead of the routines.
            byte[] pictures = new byte[0x14A00 + 3 * 0x61C + 0xA8 * 17 + 0x38];
            return DiscImage.DataFile("map1_" + stage + ".dat", DiscImage.Dat(layout, Join(pictures, Routines(8, 10, 20)), new byte[768]));
        }

        /// <summary>level1.dat: colour tables, the pictures at their places, the compiled sprite batches empty but the
        /// last of sub-file 2, whose door needs 67 sprites (83 routines; 24x24, as the 65th loses 22 columns), and
        /// 42 sounds.</summary>
        public static DiscImage.File LevelFile()
        {
            return DiscImage.DataFile("level1.dat", DiscImage.Dat(new byte[120 + 768], new byte[320 * 21],
                Join(new byte[181150], Routines(83, 24, 24)), new byte[176780], Sounds(42)));
        }

        /// <summary>l1_em.dat: the boss's sprite batches empty, its 360x220 background (member 950), colour tables and
        /// six sounds (80-85).</summary>
        public static DiscImage.File BossFile()
        {
            return DiscImage.DataFile("l1_em.dat", DiscImage.Dat(new byte[131886], new byte[93684], new byte[768], Sounds(6)));
        }

        /// <summary>levelb.dat: colour tables, the pictures at their places, no compiled sprites, 42 sounds.</summary>
        public static DiscImage.File DreamFile()
        {
            return DiscImage.DataFile("levelb.dat", DiscImage.Dat(new byte[120 + 1536], new byte[320 * 21], new byte[185690],
                new byte[121708 + 360], Sounds(42)));
        }

        /// <summary>Compiled sprites: each routine writes colour 1 at (width - 1, height - 1) (MOVE.B #1,d16(A0)) and
        /// returns (RTS), so the sprite it yields is width x height.</summary>
        private static byte[] Routines(int count, int width, int height)
        {
            // Each routine is 8 bytes with a row stride of 384: 16x16 gives 15 * 384 + 15 = 5775
            // and 100x50 gives 18915. The displacement is a signed 16-bit value, so the offset
            // must stay below 32768.
            byte[] routine = Join(new byte[] { 0x11, 0x7C, 0, 1 }, DiscImage.BigEndian((height - 1) * 384 + width - 1, 2), new byte[] { 0x4E, 0x75 });
            return Enumerable.Repeat(routine, count).SelectMany(r => r).ToArray();
        }

        /// <summary>A sub-file of sounds as Decode.CompressedSound reads it: each one silent ADPCM sound group.</summary>
        private static byte[] Sounds(int count)
        {
            return DiscImage.Dat(Enumerable.Repeat(new byte[128], count).ToArray());
        }
    }
}
