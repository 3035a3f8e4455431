/*
 * Cuts level 5's graphics and sound out of two sector-based archive buffers and turns them into
 * one flat list of named assets. First, each buffer goes through Functions.GetSectorsData. Its
 * table of entry sizes is then read into {offset, size} pairs that start at 2048 and are padded to
 * 2048-byte steps. Palettes come from entry 0 of each archive. The art comes from fixed byte
 * offsets inside entries 1 to 3, the sound from entry 4, and the decorator frames from entry 3 of
 * the second archive. Per-sprite flag, palette-index, concatenation and resize lists are built up
 * front and passed through OptionalActions to Decode.CompiledSprite, while simpler images go
 * through Decode.CLUT. The decode of batch 3-5 must run before batch 2-8 because it fills the door
 * sprite info that batch 2-8 reuses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
    public partial class ExtractData
    {
        /// <summary>
        /// Returns every level 5 asset in a fixed order. fileData supplies both palettes used by
        /// the level art, the level art itself and the sound. fileData2 supplies only its own
        /// palette set and the decorator frames. Both parameters are reassigned to converted
        /// buffers at the start, so every offset in the method refers to the converted data and not
        /// to the bytes the caller passed. Each byte offset below is hard-coded, so the method
        /// depends on the exact layout of these two archives.
        /// </summary>
        public static IList<Asset> Level5(string fileName, byte[] fileData, byte[] fileData2)
        {

            // The converted buffer replaces fileData. The entry table and every slice taken later
            // are read from it, so this call has to come before any offset is used.
            fileData=Functions.GetSectorsData(fileData);

            // The second archive is converted the same way before its own table is read at the
            // "2nd file" step.
            fileData2=Functions.GetSectorsData(fileData2);

            // The first two bytes hold the entry count. The 4-byte size table follows at offset 2,
            // so entry i's size sits at bytes 2 + 4 × i. If the count is zero, lstPositions stays
            // empty, and the lstPositions[0] index in the palette read throws
            // ArgumentOutOfRangeException.
            int nrFiles = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));

            // Each inner list holds exactly two ints: [0] is the entry's start offset in the
            // converted buffer, and [1] is its size as stored in the table, without padding.
            IList<IList<int>> lstPositions = new List<IList<int>>();

            // Entry data starts 2048 bytes in, after the table area. entrySize is declared here
            // and reused by the second archive's loop.
            int entryOffset = 2 * 1024, entrySize;

            for (int index = 0; index < nrFiles; index++)
            {

                // Worked example: for index 1 this reads the four bytes at offsets 6 to 9.
                entrySize = Parser.ArrayToInt(Functions.GetNBytes(fileData, index * 4 + 2, 4));

                IList<int> entry = new List<int>();
                // The offset is recorded before it is advanced, so it is this entry's own start
                // and not the next entry's.
                entry.Add(entryOffset);
                // The raw size is what gets stored. Later "rest of entry" reads depend on it, so
                // it must not be replaced by the padded value.
                entry.Add(entrySize);

                lstPositions.Add(entry);

                // Rounds the size up to a whole 2048-byte step before it moves the offset. For
                // 3000: 3000 % 2048 = 952, so 2048 − 952 = 1096 is added, giving 4096. A size that
                // is already a multiple, such as 4096, is left unchanged. A size of 0 adds
                // nothing, so the next entry gets the same start offset.
                if (entrySize % (2048) > 0)
                {
                    entrySize += 2048 - entrySize % (2048);
                }

                // Worked example: raw sizes 3000, 2048 and 10 give start offsets 2048, 6144 (2048
                // + 4096) and 8192 (6144 + 2048).
                entryOffset += entrySize;

            }

            /////2nd file

            nrFiles = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));

            // The second archive's table is laid out like the first: a 2-byte count, then 4-byte
            // sizes at 2 + 4 × index.
            IList<IList<int>> lstPositions2 = new List<IList<int>>();

            // The offset goes back to 2048 because offsets in lstPositions2 are relative to
            // fileData2, not fileData.
            entryOffset = 2 * 1024; entrySize = 0;

            for (int index = 0; index < nrFiles; index++)
            {

                // Reads the size for entry index of the second archive. It follows the same rules
                // as the first loop.
                entrySize = Parser.ArrayToInt(Functions.GetNBytes(fileData2, index * 4 + 2, 4));

                IList<int> entry = new List<int> ();
                entry.Add(entryOffset);
                entry.Add(entrySize);

                lstPositions2.Add(entry);

                // The same 2048-byte rounding as the first archive. Only the offset advance uses
                // the padded size; the stored size stays raw.
                if (entrySize % (2048) > 0)
                {
                    entrySize += 2048 - entrySize % (2048);
                }

                // After the loop, lstPositions2[3] and lstPositions2[0] are the entries this
                // method reads from the second archive.
                entryOffset += entrySize;

            }

            ///////////////////////////////////

            IList<Dictionary<int, byte[]>> colorBlocks = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData,
                lstPositions[0][0] + 8 * 15, 3 * 16 * 16), 128, false);

            // Both palette sets are read the same way: 768 bytes (3 × 16 × 16) starting 120 bytes
            // (8 × 15) after the start of entry 0. They are then handed to
            // Parser.DataBlockToColorTables with 128 and false. colorBlocks from the first archive
            // is used for all level art below, through colorBlocks[0] and colorBlocks[1].
            // colorBlocks2 is used only for the decorator frames.
            IList<Dictionary<int, byte[]>> colorBlocks2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2,
                lstPositions2[0][0] + 8 * 15, 3 * 16 * 16), 128, false);

            /////////////Level 5/////////////

            ///blocul 1

            int pos = 0, size = 6720;

            // batch 1 is the first 6720 bytes of entry 1.
            byte[] lvl5batch1 = Functions.GetNBytes(fileData, lstPositions[1][0] + pos, size);
            pos += size;
            // All following reads through pos are relative to entry 2 and begin 6220 bytes into
            // it, whatever pos held after the entry 1 read.
            pos = 6220;

            // Block 1 lays its pieces out back to back, and each read adds its size to pos. The
            // running offsets below are worked from this start.
            size = 106280;
            // img1 covers bytes 6220 to 112500 of entry 2 (6220 + 106280).
            byte[] lvl5batch2img1 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;

            // Steps over 48 bytes (3 × 16), so the next slice starts at 112548.
            pos += 3 * 16;//antet

            // The next eleven pieces are each 120 bytes (8 × 15): img2 through img11 cover 112548
            // to 113868.
            size = 8 * 15;

            // Each read of this fixed-size run starts where the previous one ended, because pos is
            // advanced by exactly size after every slice.
            byte[] lvl5batch2img2 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img3 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img4 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img5 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img6 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img7 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img8 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img9 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img10 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img11 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;

            // img12 is 1514 bytes long, from 113868 to 115382.
            size = 1514;
            byte[] lvl5batch2img12 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;

            // size goes back to 120 because the next skip and reads step in 120-byte units.
            size = 8 * 15;
            // Skips three 120-byte slots (360 bytes), from 115382 to 115742.
            pos += 3 * size;

            // img13 to img16 are four more 120-byte slices, covering 115742 to 116222.
            byte[] lvl5batch2img13 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img14 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img15 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            byte[] lvl5batch2img16 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            // The second advance moves past one more 120-byte slot without reading it, so img17
            // starts at 116342 and not at 116222.
            pos += size;

            // img17 to img21 have fixed sizes. They end at 137296, 166806, 178766, 198128 and
            // 221080 in turn.
            size = 20954;
            byte[] lvl5batch2img17 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            size = 29510;
            byte[] lvl5batch2img18 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            size = 11960;
            byte[] lvl5batch2img19 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            size = 19362;
            byte[] lvl5batch2img20 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;
            size = 22952;
            byte[] lvl5batch2img21 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);
            pos += size;


            // img22 takes everything left in entry 2, measured against the raw table size.
            // Example: a raw size of 250000 gives 250000 − 221080 = 28920 bytes. Entry 2 must be
            // at least 221080 bytes long for this count not to go negative.
            size = lstPositions[2][1] - pos;

            // This is the last slice of entry 2. Its contents are decoded as batch 2-8.
            byte[] lvl5batch2img22 = Functions.GetNBytes(fileData, lstPositions[2][0] + pos, size);


            ///blocul 2

            pos = 2580;

            // Block 2 reads from entry 3, starting 2580 bytes in. The first sixteen pieces are
            // 1600 bytes each, covering 2580 to 28180.
            size = 1600;

            // The same back-to-back pattern as block 1: pos always points just past the previous
            // slice.
            byte[] lvl5batch3img1 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img2 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img3 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img4 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img5 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img6 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img7 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img8 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img9 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img10 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img11 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img12 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img13 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img14 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img15 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img16 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;

            // Nine 400-byte pieces (20 × 20), img17 to img25, cover 28180 to 31780.
            size = 20 * 20;
            byte[] lvl5batch3img17 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img18 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img19 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img20 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img21 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img22 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img23 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img24 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            byte[] lvl5batch3img25 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;

            // img26 to img29 have fixed sizes. They end at 73580, 92624, 111078 and 136508 in
            // turn.
            size = 41800;
            byte[] lvl5batch3img26 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            size = 19044;
            byte[] lvl5batch3img27 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            size = 18454;
            byte[] lvl5batch3img28 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;
            size = 25430;
            byte[] lvl5batch3img29 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, size);
            pos += size;

            // img30 takes the rest of entry 3 from 136508, measured against the raw table size.
            // Entry 3 must therefore hold at least 136508 bytes.
            byte[] lvl5batch3img30 = Functions.GetNBytes(fileData, lstPositions[3][0] + pos, lstPositions[3][1] - pos);


            ///read Decorators
            pos = 176780;
            // The decorator data comes from the second archive. It starts 176780 bytes into its
            // entry 3 and runs to that entry's raw end. It is decoded with colorBlocks2, not
            // colorBlocks. Right after this, the sound is taken as the whole of entry 4 of the
            // first archive, using its raw size.
            byte[] lvl5batch23img3 = Functions.GetNBytes(fileData2, lstPositions2[3][0] + pos, lstPositions2[3][1] - pos);

            ///read SFX
            byte[] lvl5Sound = Functions.GetNBytes(fileData, lstPositions[4][0], lstPositions[4][1]);


            ///the active color index for lvl5batch2img17
            IList<bool> lstLvl5Batch2img17Flags = new List<bool>();
            // Builds 31 flags, for indexes 0 to 30, all false at first. Any index above 30 in the
            // list that follows would throw, because the list is only as long as this loop makes
            // it.
            for (int index = 0; index <= 30; index++)
            {
                lstLvl5Batch2img17Flags.Add(false);
            }
            // Only indexes 1, 3, 4 and 21 are switched on. The list is passed to OptionalActions
            // for batch 2-3.
            foreach (int i in new List<int> { 1, 3, 4, 21 })
            {
                lstLvl5Batch2img17Flags[i] = true;
            }

            ///the active color index for lvl5batch2img22
            IList<bool> lstLvl5Batch2img22Flags = new List<bool>();
            // 81 flags, for indexes 0 to 80. The highest index set below, 76, fits.
            for (int index = 0; index <= 80; index++)
            {
                lstLvl5Batch2img22Flags.Add(false);
            }
            // Fifteen indexes are switched on for batch 2-8. The list is passed together with its
            // resize list to actions2_8.
            foreach (int i in new List<int> { 0,1,2,11, 28,
                36,45,46,53,54,56, 58,
                65,75,76})
            {
                lstLvl5Batch2img22Flags[i] = true;
            }

            ///the active color index for lvl5batch3img26
            IList<bool> lstLvl5Batch3img26Flags = new List<bool>();
            // 81 flags for batch 3-1. The highest index set, 51, is well inside the range.
            for (int index = 0; index <= 80; index++)
            {
                lstLvl5Batch3img26Flags.Add(false);
            }
            // Twelve indexes: the odd numbers 1 to 15, plus 16, 17, 37 and 51.
            foreach (int i in new List<int> { 1,3,5,7,9,11,13,15,16,17,37,51 })
            {
                lstLvl5Batch3img26Flags[i] = true;
            }

            ///the active color index for lvl5batch3img30
            IList<bool> lstLvl5Batch3img30Flags = new List<bool>();
            // 131 flags, for indexes 0 to 130. The highest index the list below produces is 122.
            for (int index = 0; index <= 130; index++)
            {
                lstLvl5Batch3img30Flags.Add(false);
            }

            // Starts with eleven scattered indexes. The three loops that follow append regular
            // runs, and the whole list is then applied in one pass.
            IList<int> lstLvl5Batch3img30FlagIndexes = new List<int> { 10,31,32,34,36,38,40,48,84,103,108 };
            // Adds the odd indexes from 55 to 83, which is 15 values.
            for (int index = 55; index <= 83; index+=2 )
            {
                lstLvl5Batch3img30FlagIndexes.Add(index);
            }
            // Adds the even indexes from 86 to 96, which is 6 values.
            for (int index = 86; index <= 96; index += 2)
            {
                lstLvl5Batch3img30FlagIndexes.Add(index);
            }
            // Adds 117 to 122 inclusive, which is 6 consecutive values. That makes 38 indexes in
            // all.
            for (int index = 117; index <= 122; index+=1 )
            {
                lstLvl5Batch3img30FlagIndexes.Add(index);
            }

            // Each listed index is set to true. Setting the same index twice would have no further
            // effect, and an index above 130 would throw.
            foreach (int i in lstLvl5Batch3img30FlagIndexes)
            {
                lstLvl5Batch3img30Flags[i] = true;
            }

            ///the active color index for lvl5batch23img3
            IList<bool> lstLvl5Batch23img3Flags = new List<bool>();
            // 201 flags, for indexes 0 to 200, for the decorator frames.
            for (int index = 0; index <= 200; index++)
            {
                lstLvl5Batch23img3Flags.Add(false);
            }

            // Together with the two loops below, this switches on every index from 0 to 200 except
            // the even ones from 20 to 38. Those ten indexes (20, 22, …, 38) stay false.
            IList<int> lstLvl5Batch23img3FlagIndexes = new List<int> { 21,23,25,27,29,31,33,35,37};
            for (int index = 0; index <= 19; index++)
            {
                // Adds 0 to 19, which is 20 values.
                lstLvl5Batch23img3FlagIndexes.Add(index);
            }
            for (int index = 39; index <= 200; index++)
            {
                // Adds 39 to 200. The top value, 200, is the last valid index of the 201-entry
                // list.
                lstLvl5Batch23img3FlagIndexes.Add(index);
            }
            foreach (int i in lstLvl5Batch23img3FlagIndexes)
            {
                // The index list is applied in one pass, so the order in which it was built does
                // not matter.
                lstLvl5Batch23img3Flags[i] = true;
            }

            ///////////image editing

            ///lvl5batch2img1 concatenation
            IList<SpriteConcatenationData> lstLvl5Batch2img1ConcatenationData = new List<SpriteConcatenationData>();
            // One concatenation record with Mode 'V' serves batch 2-1. The loop adds 501 pairs of
            // entries (indexes 0 to 500). Each pairs a sprite count of 4 with the dimensions {20,
            // 20}.
            SpriteConcatenationData aux2ConcatenationData = new SpriteConcatenationData();
            aux2ConcatenationData.Mode = 'V';
            for (int index = 0; index <= 500; index++)
            {
                // LstNrSprites and LstDimensions are filled in step, so entry i of one always
                // belongs with entry i of the other.
                aux2ConcatenationData.LstNrSprites.Add(4);
                aux2ConcatenationData.LstDimensions.Add(new List<int> { 20, 20 });
            }
            lstLvl5Batch2img1ConcatenationData.Add(aux2ConcatenationData);

            ///lvl5batch2img17 concatenation
            IList<SpriteConcatenationData> lstLvl5Batch2img17ConcatenationData = new List<SpriteConcatenationData>();
            // A fresh record is made for batch 2-3, so it shares nothing with the batch 2-1 record
            // it replaces in aux2ConcatenationData.
            aux2ConcatenationData = new SpriteConcatenationData();
            aux2ConcatenationData.Mode = 'V';

            // The first entry pairs a count of 2 with {20, 60}.
            aux2ConcatenationData.LstNrSprites.Add(2);
            aux2ConcatenationData.LstDimensions.Add(new List<int> { 20, 60 });

            aux2ConcatenationData.Mode = 'V';
            // Adds 20 entries that each pair 1 with {0, 0}, for 21 entries in total.
            for (int index = 1; index <= 20; index++)
            {
                aux2ConcatenationData.LstNrSprites.Add(1);
                aux2ConcatenationData.LstDimensions.Add(new List<int> { 0, 0 });
            }

            lstLvl5Batch2img17ConcatenationData.Add(aux2ConcatenationData);


            ///lvl5batch3img30 concatenation

            IList<SpriteConcatenationData> lstLvl5Batch3img30ConcatenationData = new List<SpriteConcatenationData>();
            // Another fresh record, for batch 3-5. It ends up with 91 entries in both parallel
            // lists.
            aux2ConcatenationData = new SpriteConcatenationData();
            aux2ConcatenationData.Mode = 'V';

            // Entries 0 to 29 (30 entries) pair 1 with {-1, -1}.
            for (int index = 0; index <= 29; index++)
            {
                aux2ConcatenationData.LstNrSprites.Add(1);

                aux2ConcatenationData.LstDimensions.Add(new List<int> { -1,-1});
            }

            //doors
            aux2ConcatenationData.Mode = 'V';
            // The loop bounds match list positions because exactly 30 entries already exist. The
            // two entries added here land at indexes 30 and 31, each with a count of 2 and {49,
            // 54}.
            for (int index = 30; index <= 31; index++)
            {
                aux2ConcatenationData.LstNrSprites.Add(2);

                aux2ConcatenationData.LstDimensions.Add(new List<int> { 49, 54 });
            }

            aux2ConcatenationData.Mode = 'V';
            // Entries 32 to 90 (59 entries) go back to 1 with {-1, -1}. Adding or removing an
            // entry above would shift the door entries off indexes 30 and 31.
            for (int index = 32; index <= 90; index++)
            {
                aux2ConcatenationData.LstNrSprites.Add(1);

                aux2ConcatenationData.LstDimensions.Add(new List<int> { -1,-1 });
            }


            // Only this single record goes into the list given to actions3_5.
            lstLvl5Batch3img30ConcatenationData.Add(aux2ConcatenationData);




            ///lvl5batch2img1 editing
            IList<int> lstLvl5Batch2img1PaletteIndexes = new List<int>();
            // batch 2-1 gets 1001 palette indexes, all set to 1. Every other list below is filled
            // with 0, and the two settings pick different tables from colorBlocks if the index is
            // used that way.
            for (int index = 0; index <= 1000; index++)
            {
                lstLvl5Batch2img1PaletteIndexes.Add(1);
            }

            ///lvl5batch2img12 editing
            IList<int> lstLvl5Batch2img12PaletteIndexes = new List<int>();
            // 1001 zero entries for batch 2-2. That decode gets no OptionalActions.
            for (int index = 0; index <= 1000; index++)
            {
                lstLvl5Batch2img12PaletteIndexes.Add(0);
            }

            ///lvl5batch2img17 editing
            IList<int> lstLvl5Batch2img17PaletteIndexes = new List<int>();
            // 1001 zero entries for batch 2-3.
            for (int index = 0; index <= 1000; index++)
            {
                lstLvl5Batch2img17PaletteIndexes.Add(0);
            }

            ///lvl5batch2img18 editing
            IList<int> lstLvl5Batch2img18PaletteIndexes = new List<int>();
            // 1001 zero entries for batch 2-4.
            for (int index = 0; index <= 1000; index++)
            {
                lstLvl5Batch2img18PaletteIndexes.Add(0);
            }

            ///lvl5batch2img19 editing
            IList<int> lstLvl5Batch2img19PaletteIndexes = new List<int>();
            // 1001 zero entries for batch 2-5.
            for (int index = 0; index <= 1000; index++)
            {
                lstLvl5Batch2img19PaletteIndexes.Add(0);
            }

            ///lvl5batch2img20 editing
            IList<int> lstLvl5Batch2img20PaletteIndexes = new List<int>();
            // Only 16 zero entries for batch 2-6 (indexes 0 to 15).
            for (int index = 0; index <= 15; index++)
            {
                lstLvl5Batch2img20PaletteIndexes.Add(0);
            }

            ///lvl5batch2img21 editing
            IList<int> lstLvl5Batch2img21PaletteIndexes = new List<int>();
            // 151 zero entries for batch 2-7.
            for (int index = 0; index <= 150; index++)
            {
                lstLvl5Batch2img21PaletteIndexes.Add(0);
            }

            ///lvl5batch2img22 editing
            IList<int> lstLvl5Batch2img22PaletteIndexes = new List<int>();
            // 201 zero entries for batch 2-8.
            for (int index = 0; index <= 200; index++)
            {
                lstLvl5Batch2img22PaletteIndexes.Add(0);
            }
            ///lvl5batch3img26 editing
            IList<int> lstLvl5Batch3img26PaletteIndexes = new List<int>();
            // 251 zero entries for batch 3-1.
            for (int index = 0; index <= 250; index++)
            {
                lstLvl5Batch3img26PaletteIndexes.Add(0);
            }

            ///lvl5batch3img27 editing
            IList<int> lstLvl5Batch3img27PaletteIndexes = new List<int>();
            // 21 zero entries for batch 3-2.
            for (int index = 0; index <= 20; index++)
            {
                lstLvl5Batch3img27PaletteIndexes.Add(0);
            }

            ///lvl5batch3img28 editing
            IList<int> lstLvl5Batch3img28PaletteIndexes = new List<int>();
            // 26 zero entries for batch 3-3.
            for (int index = 0; index <= 25; index++)
            {
                lstLvl5Batch3img28PaletteIndexes.Add(0);
            }

            ///lvl5batch3img29 editing
            IList<int> lstLvl5Batch3img29PaletteIndexes = new List<int>();
            // 21 zero entries for batch 3-4.
            for (int index = 0; index <= 20; index++)
            {
                lstLvl5Batch3img29PaletteIndexes.Add(0);
            }

            ///lvl5batch3img30 editing
            IList<int> lstLvl5Batch3img30PaletteIndexes = new List<int>();
            // 701 zero entries for batch 3-5.
            for (int index = 0; index <= 700; index++)
            {
                lstLvl5Batch3img30PaletteIndexes.Add(0);
            }

            ///lvl5batch23img3 editing
            IList<int> lstLvl5Batch23img3PaletteIndexes = new List<int>();
            // 11 zero entries for the decorator frames, all selecting table 0 of colorBlocks2.
            for (int index = 0; index <= 10; index++)
            {
                lstLvl5Batch23img3PaletteIndexes.Add(0);
            }

            ///////////image resizing

            ///lvl5batch2img17 resize
            IList<ImgResize> lstLvl5Batch2img17Resize = new List<ImgResize>();
            // The resize lists are built entry by entry. Their order is the only thing that ties
            // each ImgResize to a position in what Decode.CompiledSprite processes. The batch 2-3
            // list has 18 entries, and only its second constructor argument is ever non-zero (1).
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img17Resize.Add(new ImgResize(0, 0, 0, 0));

            ///lvl5batch2img18 resize
            IList<ImgResize> lstLvl5Batch2img18Resize = new List<ImgResize>();
            // The batch 2-4 list has 24 entries. It varies only the second and third arguments.
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 7, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 1, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 1, 6, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 0, 11, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 1, 7, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 3, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 6, 1, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 6, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 6, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 7, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 0, 6, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 0, 11, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 1, 7, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 3, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 4, 1, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img18Resize.Add(new ImgResize(0, 5, 0, 0));

            ///lvl5batch2img19 resize
            IList<ImgResize> lstLvl5Batch2img19Resize = new List<ImgResize>();
            // The batch 2-5 list has 20 entries. The first six are all zeros, and from there the
            // second argument grows up to 13.
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 7, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 10, 0, 0));
            lstLvl5Batch2img19Resize.Add(new ImgResize(0, 13, 0, 0));


            ///lvl5batch2img20 resize
            IList<ImgResize> lstLvl5Batch2img20Resize = new List<ImgResize>();
            // The loop has no braces, so only the next Add repeats, 11 times for indexes 0 to 10.
            // The three Adds after it run once each, giving 14 entries.
            for(int index = 0;index <= 10;index++)
            lstLvl5Batch2img20Resize.Add(new ImgResize(0, 0, 6, 0));
            lstLvl5Batch2img20Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img20Resize.Add(new ImgResize(0, 0, 6, 0));
            lstLvl5Batch2img20Resize.Add(new ImgResize(0, 0, 0, 0));

            ///lvl5batch2img21 resize
            IList<ImgResize> lstLvl5Batch2img21Resize = new List<ImgResize>();
            // The batch 2-7 list has 17 entries. Most of them have 6 as the third argument, and
            // the last three are all zeros.
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 19, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 15, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 10, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 6, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 0, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 4, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 6, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 10, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 12, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 17, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 13, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 13, 0, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 14, 6, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 13, 0, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img21Resize.Add(new ImgResize(0, 0, 0, 0));

            ///lvl5batch2img22 resize
            IList<ImgResize> lstLvl5Batch2img22Resize = new List<ImgResize>();
            // The batch 2-8 list has 60 entries. It ends with ImgResize(0, 7, 4, 0).
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 6, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 4, 9, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 7, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 5, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 3, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 3, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 4, 2, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 5, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 5, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 4, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 5, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 7, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 4, 9, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 1, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 6, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch2img22Resize.Add(new ImgResize(0, 7, 4, 0));

            ///lvl5batch3img26 resize
            IList<ImgResize> lstLvl5Batch3img26Resize = new List<ImgResize>();
            // The batch 3-1 list has 66 entries in total, in six groups separated by blank lines:
            // 27, 10, 3, 3, 20 and 3. Only the first entry uses a non-zero first argument by
            // itself.
            lstLvl5Batch3img26Resize.Add(new ImgResize(1, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 1, 4, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 4, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 3, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 12, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 13, 0, 0));

            // This is the only group of ten that sets all four arguments, including a non-zero
            // fourth.
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 5, 2, 2));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 4, 2, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 5, 2, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 5, 2, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 3, 2, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 4, 3, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 6, 2, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(3, 1, 3, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(2, 6, 3, 1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(3, 4, 5, 2));

            // Three entries with negative fourth arguments: −1, −1 and −4.
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, -4));

            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 0, 0));

            // The final 23 entries set only the second and third arguments.
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 9, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 6, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 5, 4, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 6, 2, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 6, 0, 0));

            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 13, 1, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 14, 4, 0));
            lstLvl5Batch3img26Resize.Add(new ImgResize(0, 20, 3, 0));

            ///lvl5batch3img27 resize
            IList<ImgResize> lstLvl5Batch3img27Resize = new List<ImgResize>();
            // The batch 3-2 list has 16 entries. The first eight vary the second argument, and the
            // last eight are all zeros.
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img27Resize.Add(new ImgResize(0, 0, 0, 0));

            ///lvl5batch3img28 resize
            IList<ImgResize> lstLvl5Batch3img28Resize = new List<ImgResize>();
            // The batch 3-3 list has 22 entries.
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 13, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 12, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 11, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 1, 1, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 2, 2, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 3, 3, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 4, 4, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 3, 0));
            lstLvl5Batch3img28Resize.Add(new ImgResize(0, 0, 4, 0));

            ///lvl5batch3img29 resize
            IList<ImgResize> lstLvl5Batch3img29Resize = new List<ImgResize>();
            // The batch 3-4 list has 16 entries. The first eight each have −15 as the fourth
            // argument, and the last eight vary the second argument.
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, -15));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img29Resize.Add(new ImgResize(0, 1, 0, 0));

            ///lvl5batch3img30 resize
            IList<ImgResize> lstLvl5Batch3img30Resize = new List<ImgResize>();
            // The batch 3-5 list has 72 hand-written entries here and 13 more after the blank
            // line, and then the loop pads it to 285 in total.
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 16, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 16, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 16, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 15, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 13, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 9, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 5, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 3, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -22));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 2, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 3, 8, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 8, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 10, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 10, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 4, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 5, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 7, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 8, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 8, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 10, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 10, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 4, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            // Entries like this one set negative first and fourth arguments together, unlike the
            // entries before them.
            lstLvl5Batch3img30Resize.Add(new ImgResize(-14, 0, 0, -15));
            lstLvl5Batch3img30Resize.Add(new ImgResize(-7, 0, 0, -16));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(-11, 0, 0, -9));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(-3, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(-1, 0, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -2));
            lstLvl5Batch3img30Resize.Add(new ImgResize(-3, 0, 0, 0));

            lstLvl5Batch3img30Resize.Add(new ImgResize(-1, 0, 0, -2));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, -1));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 6, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 3, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 4, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 7, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 3, 0, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 1, 1, 0));
            lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 3, 0));
            // Appends 200 all-zero entries, so positions past the hand-written 85 still have a
            // value to read.
            for (int index = 0; index < 200; index++)
            {
                lstLvl5Batch3img30Resize.Add(new ImgResize(0, 0, 0, 0));
            }

            ///lvl5batch23img3 resize
            IList<ImgResize> lstLvl5Batch23img3Resize = new List<ImgResize>();
            // The decorator list has 10 entries. The last six use the parameterless constructor.
            lstLvl5Batch23img3Resize.Add(new ImgResize(0, 5, 6, 0));
            lstLvl5Batch23img3Resize.Add(new ImgResize(0, 4, 5, 0));
            lstLvl5Batch23img3Resize.Add(new ImgResize(0, 3, 3, 0));
            lstLvl5Batch23img3Resize.Add(new ImgResize(0, 2, 1, 0));
            lstLvl5Batch23img3Resize.Add(new ImgResize());
            lstLvl5Batch23img3Resize.Add(new ImgResize());
            lstLvl5Batch23img3Resize.Add(new ImgResize());
            lstLvl5Batch23img3Resize.Add(new ImgResize());
            lstLvl5Batch23img3Resize.Add(new ImgResize());
            lstLvl5Batch23img3Resize.Add(new ImgResize());

            // batch 2-1 gets only concatenation data. The active-colour table is attached to the
            // same object at the assignment to DctLstActiveColors.
            OptionalActions actions2_1 = new OptionalActions(lstLvl5Batch2img1ConcatenationData);

            // batch 2-3 combines concatenation, flags and resize data, and WallNumber is set to 1
            // on the resulting object.
            OptionalActions actions2_3 = new OptionalActions(lstLvl5Batch2img17ConcatenationData, lstLvl5Batch2img17Flags, lstLvl5Batch2img17Resize);
            actions2_3.WallNumber = 1;

            // Batches 2-4 to 2-7 each get only their resize list.
            OptionalActions actions2_4 = new OptionalActions(lstLvl5Batch2img18Resize);
            OptionalActions actions2_5 = new OptionalActions(lstLvl5Batch2img19Resize);
            OptionalActions actions2_6 = new OptionalActions(lstLvl5Batch2img20Resize);
            OptionalActions actions2_7 = new OptionalActions(lstLvl5Batch2img21Resize);
            // batch 2-8 gets flags and resizes. Its DoorData starts with −1 as the first argument,
            // and its DoorSpriteInfo is overwritten after batch 3-5 has been decoded.
            OptionalActions actions2_8 = new OptionalActions(lstLvl5Batch2img22Flags, lstLvl5Batch2img22Resize);
            actions2_8.DoorData = new DoorData(-1, 30, 32, 34, 36);

            // Batches 3-1 to 3-4 follow the same pattern as 2-4 to 2-7. Only batch 3-1 also gets a
            // flag list.
            OptionalActions actions3_1 = new OptionalActions(lstLvl5Batch3img26Flags, lstLvl5Batch3img26Resize);
            OptionalActions actions3_2 = new OptionalActions(lstLvl5Batch3img27Resize);
            OptionalActions actions3_3 = new OptionalActions(lstLvl5Batch3img28Resize);
            OptionalActions actions3_4 = new OptionalActions(lstLvl5Batch3img29Resize);

            // batch 3-5 combines the 91-entry concatenation record, the 131 flags and the 285
            // resizes.
            OptionalActions actions3_5 = new OptionalActions(lstLvl5Batch3img30ConcatenationData, lstLvl5Batch3img30Flags, lstLvl5Batch3img30Resize);
            // Of the five DoorData arguments, only the first is set here, to 31. This matches the
            // index of the second two-sprite entry in the batch 3-5 concatenation data.
            actions3_5.DoorData = new DoorData(31, -1, -1, -1, -1);
            // The decorator frames get flags and resizes but no concatenation data.
            OptionalActions actions23_4 = new OptionalActions(lstLvl5Batch23img3Flags, lstLvl5Batch23img3Resize);

            // 36 keys, in six runs that each step by 4. They must all be different, because
            // Dictionary.Add below throws ArgumentException on a repeated key.
            IList<int> specialModeFiles = new List<int> {684,688,692,
748,752,756,
780,784,788,792,796,800,804,808,812,816,820,
844,848,852,856,860,864,868,872,876,880,884,888,
928,932,
944,948,952,956,960};

            // Maps each key to the list of ActiveColor values to use for it. It is filled with one
            // shared list.
            Dictionary<int, IList<ActiveColor>> dctLstActiveColors = new Dictionary<int, IList<ActiveColor>>();

            IList<ActiveColor> activeColors = new List<ActiveColor>();

            // Nine entries, one for each value from 72 down to 64. Each entry's list is the
            // descending sequence 72 to 64, rotated to start at its own value and wrapping round.
            // For 70 that gives 70, 69, 68, 67, 66, 65, 64, 72, 71.
            activeColors.Add(new ActiveColor(72, new List<int> { 72, 71, 70, 69, 68, 67, 66, 65, 64 }));
            activeColors.Add(new ActiveColor(71, new List<int> { 71, 70, 69, 68, 67, 66, 65, 64, 72 }));
            activeColors.Add(new ActiveColor(70, new List<int> { 70, 69, 68, 67, 66, 65, 64, 72, 71 }));
            activeColors.Add(new ActiveColor(69, new List<int> { 69, 68, 67, 66, 65, 64, 72, 71, 70 }));
            activeColors.Add(new ActiveColor(68, new List<int> { 68, 67, 66, 65, 64, 72, 71, 70, 69 }));
            activeColors.Add(new ActiveColor(67, new List<int> { 67, 66, 65, 64, 72, 71, 70, 69, 68 }));
            activeColors.Add(new ActiveColor(66, new List<int> { 66, 65, 64, 72, 71, 70, 69, 68, 67 }));
            activeColors.Add(new ActiveColor(65, new List<int> { 65, 64, 72, 71, 70, 69, 68, 67, 66 }));
            activeColors.Add(new ActiveColor(64, new List<int> { 64, 72, 71, 70, 69, 68, 67, 66, 65 }));



            // Every key gets the same activeColors list object, not a copy. A change made to it
            // through one key is seen under all 36 keys.
            foreach (int file in specialModeFiles)
            {
                dctLstActiveColors.Add(file, activeColors);
            }

            // Only actions2_1 receives this table, so of the decodes below, only batch 2-1 is
            // passed it.
            actions2_1.DctLstActiveColors = dctLstActiveColors;

            // Must run before the DoorSpriteInfo copy and before the batch 2-8 decode. Its output
            // frames are held here but appended to the result only after batch 3-4.
            IList<Asset> lstLvl5Batch3img30Frames = Decode.CompiledSprite("batch 3-5 - {0}.bmp", lvl5batch3img30, colorBlocks, lstLvl5Batch3img30PaletteIndexes, actions3_5);
            // Copies whatever DoorSpriteInfo holds after the batch 3-5 decode into batch 2-8's
            // DoorData. Moving this line above the decode, or the batch 2-8 decode above this
            // line, would give batch 2-8 the value from before the decode.
            actions2_8.DoorData.DoorSpriteInfo = actions3_5.DoorData.DoorSpriteInfo;

            // Each CompiledSprite call takes a name pattern with a {0} slot, its slice, the first
            // archive's palettes, its palette-index list and, where given, its OptionalActions.
            IList<Asset> lstLvl5Batch2img1Frames = Decode.CompiledSprite("batch 2-1 - {0}.bmp", lvl5batch2img1, colorBlocks, lstLvl5Batch2img1PaletteIndexes, actions2_1);
            // batch 2-2 is decoded without an OptionalActions argument.
            IList<Asset> lstLvl5Batch2img12Frames = Decode.CompiledSprite("batch 2-2 - {0}.bmp", lvl5batch2img12, colorBlocks, lstLvl5Batch2img12PaletteIndexes);
            IList<Asset> lstLvl5Batch2img17Frames = Decode.CompiledSprite("batch 2-3 - {0}.bmp", lvl5batch2img17, colorBlocks, lstLvl5Batch2img17PaletteIndexes, actions2_3);
            IList<Asset> lstLvl5Batch2img18Frames = Decode.CompiledSprite("batch 2-4 - {0}.bmp", lvl5batch2img18, colorBlocks, lstLvl5Batch2img18PaletteIndexes, actions2_4);
            IList<Asset> lstLvl5Batch2img19Frames = Decode.CompiledSprite("batch 2-5 - {0}.bmp", lvl5batch2img19, colorBlocks, lstLvl5Batch2img19PaletteIndexes, actions2_5);
            IList<Asset> lstLvl5Batch2img20Frames = Decode.CompiledSprite("batch 2-6 - {0}.bmp", lvl5batch2img20, colorBlocks, lstLvl5Batch2img20PaletteIndexes, actions2_6);
            IList<Asset> lstLvl5Batch2img21Frames = Decode.CompiledSprite("batch 2-7 - {0}.bmp", lvl5batch2img21, colorBlocks, lstLvl5Batch2img21PaletteIndexes, actions2_7);
            IList<Asset> lstLvl5Batch2img22Frames = Decode.CompiledSprite("batch 2-8 - {0}.bmp", lvl5batch2img22, colorBlocks, lstLvl5Batch2img22PaletteIndexes, actions2_8);
            IList<Asset> lstLvl5Batch3img26Frames = Decode.CompiledSprite("batch 3-1 - {0}.bmp", lvl5batch3img26, colorBlocks, lstLvl5Batch3img26PaletteIndexes, actions3_1);
            IList<Asset> lstLvl5Batch3img27Frames = Decode.CompiledSprite("batch 3-2 - {0}.bmp", lvl5batch3img27, colorBlocks, lstLvl5Batch3img27PaletteIndexes, actions3_2);
            IList<Asset> lstLvl5Batch3img28Frames = Decode.CompiledSprite("batch 3-3 - {0}.bmp", lvl5batch3img28, colorBlocks, lstLvl5Batch3img28PaletteIndexes, actions3_3);
            IList<Asset> lstLvl5Batch3img29Frames = Decode.CompiledSprite("batch 3-4 - {0}.bmp", lvl5batch3img29, colorBlocks, lstLvl5Batch3img29PaletteIndexes, actions3_4);
            // The decorator frames are the only ones decoded with colorBlocks2, the palettes from
            // the second archive.
            IList<Asset> lstLvl5Batch23img3Frames = Decode.CompiledSprite("batch 23-4 - {0}.bmp", lvl5batch23img3, colorBlocks2, lstLvl5Batch23img3PaletteIndexes, actions23_4);


            Sprite spriteLvl5Batch1;
            // The two size arguments multiply to 6720 (320 × 21), the exact byte count read for
            // batch 1. The colours come from table 0 of colorBlocks.
            spriteLvl5Batch1 = Decode.CLUT(lvl5batch1, 320, 21, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_1;
            // For each 120-byte slice, the size arguments 10 and 12 multiply to 120. img2 to img11
            // become img2_1 to img2_10.
            spriteLvl5Batch2img2_1 = Decode.CLUT(lvl5batch2img2, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_2;
            spriteLvl5Batch2img2_2 = Decode.CLUT(lvl5batch2img3, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_3;
            spriteLvl5Batch2img2_3 = Decode.CLUT(lvl5batch2img4, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_4;
            spriteLvl5Batch2img2_4 = Decode.CLUT(lvl5batch2img5, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_5;
            spriteLvl5Batch2img2_5 = Decode.CLUT(lvl5batch2img6, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_6;
            spriteLvl5Batch2img2_6 = Decode.CLUT(lvl5batch2img7, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_7;
            spriteLvl5Batch2img2_7 = Decode.CLUT(lvl5batch2img8, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_8;
            spriteLvl5Batch2img2_8 = Decode.CLUT(lvl5batch2img9, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_9;
            spriteLvl5Batch2img2_9 = Decode.CLUT(lvl5batch2img10, 10, 12, colorBlocks[0]);
            Sprite spriteLvl5Batch2img2_10;
            spriteLvl5Batch2img2_10 = Decode.CLUT(lvl5batch2img11, 10, 12, colorBlocks[0]);

            Sprite spriteLvl5Batch2img2_14;
            // The four slices img13 to img16 are decoded the same way, plus an extra ImgResize(0,
            // -1, 0, 0). They are published as img2_14 to img2_17.
            spriteLvl5Batch2img2_14 = Decode.CLUT(lvl5batch2img13, 10, 12, colorBlocks[0], new ImgResize(0, -1, 0, 0));

            Sprite spriteLvl5Batch2img2_15;
            spriteLvl5Batch2img2_15 = Decode.CLUT(lvl5batch2img14, 10, 12, colorBlocks[0], new ImgResize(0, -1, 0, 0));

            Sprite spriteLvl5Batch2img2_16;
            spriteLvl5Batch2img2_16 = Decode.CLUT(lvl5batch2img15, 10, 12, colorBlocks[0], new ImgResize(0, -1, 0, 0));

            Sprite spriteLvl5Batch2img2_17;
            spriteLvl5Batch2img2_17 = Decode.CLUT(lvl5batch2img16, 10, 12, colorBlocks[0], new ImgResize(0, -1, 0, 0));


            Sprite spriteLvl5Batch2img3_1;
            // The sixteen 1600-byte slices from block 2 use 80 as the first size argument and 0 as
            // the second, with colours from table 1 of colorBlocks.
            spriteLvl5Batch2img3_1 = Decode.CLUT(lvl5batch3img1, 80, 0, colorBlocks[1]);

            Sprite spriteLvl5Batch2img3_2;
            spriteLvl5Batch2img3_2 = Decode.CLUT(lvl5batch3img2, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_3;
            spriteLvl5Batch2img3_3 = Decode.CLUT(lvl5batch3img3, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_4;
            spriteLvl5Batch2img3_4 = Decode.CLUT(lvl5batch3img4, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_5;
            spriteLvl5Batch2img3_5 = Decode.CLUT(lvl5batch3img5, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_6;
            spriteLvl5Batch2img3_6 = Decode.CLUT(lvl5batch3img6, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_7;
            spriteLvl5Batch2img3_7 = Decode.CLUT(lvl5batch3img7, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_8;
            spriteLvl5Batch2img3_8 = Decode.CLUT(lvl5batch3img8, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_9;
            spriteLvl5Batch2img3_9 = Decode.CLUT(lvl5batch3img9, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_10;
            spriteLvl5Batch2img3_10 = Decode.CLUT(lvl5batch3img10, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_11;
            spriteLvl5Batch2img3_11 = Decode.CLUT(lvl5batch3img11, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_12;
            spriteLvl5Batch2img3_12 = Decode.CLUT(lvl5batch3img12, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_13;
            spriteLvl5Batch2img3_13 = Decode.CLUT(lvl5batch3img13, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_14;
            spriteLvl5Batch2img3_14 = Decode.CLUT(lvl5batch3img14, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_15;
            spriteLvl5Batch2img3_15 = Decode.CLUT(lvl5batch3img15, 80, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_16;
            spriteLvl5Batch2img3_16 = Decode.CLUT(lvl5batch3img16, 80, 0, colorBlocks[1]);


            Sprite spriteLvl5Batch2img3_17;
            // The nine 400-byte slices use 20 and 0, also with table 1 of colorBlocks.
            spriteLvl5Batch2img3_17 = Decode.CLUT(lvl5batch3img17, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_18;
            spriteLvl5Batch2img3_18 = Decode.CLUT(lvl5batch3img18, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_19;
            spriteLvl5Batch2img3_19 = Decode.CLUT(lvl5batch3img19, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_20;
            spriteLvl5Batch2img3_20 = Decode.CLUT(lvl5batch3img20, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_21;
            spriteLvl5Batch2img3_21 = Decode.CLUT(lvl5batch3img21, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_22;
            spriteLvl5Batch2img3_22 = Decode.CLUT(lvl5batch3img22, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_23;
            spriteLvl5Batch2img3_23 = Decode.CLUT(lvl5batch3img23, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_24;
            spriteLvl5Batch2img3_24 = Decode.CLUT(lvl5batch3img24, 20, 0, colorBlocks[1]);
            Sprite spriteLvl5Batch2img3_25;
            spriteLvl5Batch2img3_25 = Decode.CLUT(lvl5batch3img25, 20, 0, colorBlocks[1]);


            // Decodes the whole of entry 4 of the first archive. That entry was read at its start
            // offset with its raw table size, and each resulting sound is named from the "sfx4 -
            // {0}.wav" pattern.
            IList<Asset> lstLvl5Sound = Decode.CompressedSound(lvl5Sound, "sfx4 - {0}.wav");

            // Fixes the output order: img1_1, img2_1 to img2_10, img2_14 to img2_17, then the
            // batch 2-1 to 2-8 frames, then img3_1 to img3_25, then the batch 3-1 to 3-4 frames,
            // then batch 3-5, then sound, and the decorator frames last.
            IList<Asset> lst = new List<Asset>();
            lst.Add(new Asset("img1_1.bmp", spriteLvl5Batch1));
            lst.Add(new Asset("img2_1.bmp", spriteLvl5Batch2img2_1));
            lst.Add(new Asset("img2_2.bmp", spriteLvl5Batch2img2_2));
            lst.Add(new Asset("img2_3.bmp", spriteLvl5Batch2img2_3));
            lst.Add(new Asset("img2_4.bmp", spriteLvl5Batch2img2_4));
            lst.Add(new Asset("img2_5.bmp", spriteLvl5Batch2img2_5));
            lst.Add(new Asset("img2_6.bmp", spriteLvl5Batch2img2_6));
            lst.Add(new Asset("img2_7.bmp", spriteLvl5Batch2img2_7));
            lst.Add(new Asset("img2_8.bmp", spriteLvl5Batch2img2_8));
            lst.Add(new Asset("img2_9.bmp", spriteLvl5Batch2img2_9));
            lst.Add(new Asset("img2_10.bmp", spriteLvl5Batch2img2_10));
            lst.Add(new Asset("img2_14.bmp", spriteLvl5Batch2img2_14));
            lst.Add(new Asset("img2_15.bmp", spriteLvl5Batch2img2_15));
            lst.Add(new Asset("img2_16.bmp", spriteLvl5Batch2img2_16));
            lst.Add(new Asset("img2_17.bmp", spriteLvl5Batch2img2_17));
            // Frame lists are appended in batch order, 2-1 to 2-8, each keeping the order its
            // decode returned.
            foreach (Asset s in lstLvl5Batch2img1Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img12Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img17Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img18Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img19Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img20Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img21Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch2img22Frames) lst.Add(s);

            // The block 2 sprites are named img3_1 to img3_25, even though their variables are
            // called Batch2img3.
            lst.Add(new Asset("img3_1.bmp", spriteLvl5Batch2img3_1));
            lst.Add(new Asset("img3_2.bmp", spriteLvl5Batch2img3_2));
            lst.Add(new Asset("img3_3.bmp", spriteLvl5Batch2img3_3));
            lst.Add(new Asset("img3_4.bmp", spriteLvl5Batch2img3_4));
            lst.Add(new Asset("img3_5.bmp", spriteLvl5Batch2img3_5));
            lst.Add(new Asset("img3_6.bmp", spriteLvl5Batch2img3_6));
            lst.Add(new Asset("img3_7.bmp", spriteLvl5Batch2img3_7));
            lst.Add(new Asset("img3_8.bmp", spriteLvl5Batch2img3_8));
            lst.Add(new Asset("img3_9.bmp", spriteLvl5Batch2img3_9));
            lst.Add(new Asset("img3_10.bmp", spriteLvl5Batch2img3_10));
            lst.Add(new Asset("img3_11.bmp", spriteLvl5Batch2img3_11));
            lst.Add(new Asset("img3_12.bmp", spriteLvl5Batch2img3_12));
            lst.Add(new Asset("img3_13.bmp", spriteLvl5Batch2img3_13));
            lst.Add(new Asset("img3_14.bmp", spriteLvl5Batch2img3_14));
            lst.Add(new Asset("img3_15.bmp", spriteLvl5Batch2img3_15));
            lst.Add(new Asset("img3_16.bmp", spriteLvl5Batch2img3_16));
            lst.Add(new Asset("img3_17.bmp", spriteLvl5Batch2img3_17));
            lst.Add(new Asset("img3_18.bmp", spriteLvl5Batch2img3_18));
            lst.Add(new Asset("img3_19.bmp", spriteLvl5Batch2img3_19));
            lst.Add(new Asset("img3_20.bmp", spriteLvl5Batch2img3_20));
            lst.Add(new Asset("img3_21.bmp", spriteLvl5Batch2img3_21));
            lst.Add(new Asset("img3_22.bmp", spriteLvl5Batch2img3_22));
            lst.Add(new Asset("img3_23.bmp", spriteLvl5Batch2img3_23));
            lst.Add(new Asset("img3_24.bmp", spriteLvl5Batch2img3_24));
            lst.Add(new Asset("img3_25.bmp", spriteLvl5Batch2img3_25));
            // The batch 3-1 to 3-4 frame lists are appended in order.
            foreach (Asset s in lstLvl5Batch3img26Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch3img27Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch3img28Frames) lst.Add(s);
            foreach (Asset s in lstLvl5Batch3img29Frames) lst.Add(s);

            // The batch 3-5 frames come after batch 3-4 here, even though they were decoded before
            // all the others.
            foreach (Asset s in lstLvl5Batch3img30Frames)
            {
                lst.Add(s);
            }


            // The sounds sit between the level art and the decorator frames.
            foreach (Asset s in lstLvl5Sound)
            {
                lst.Add(s);
            }

            // The decorator frames from the second archive are appended last.
            foreach (Asset s in lstLvl5Batch23img3Frames)///decoratiuni
            {
                lst.Add(s);
            }

            // Returns a new list that the caller owns. Its length is the fixed entries plus
            // however many frames and sounds the decode calls returned.
            return lst;
        }

    }
}
