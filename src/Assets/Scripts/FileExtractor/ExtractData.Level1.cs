/*
 * Splits one sector-based level file into its numbered sub-records and decodes them into named
 * image, sprite-frame and sound assets. After sector cleanup, a header holding a 2-byte count and
 * 4-byte sizes gives each sub-record's start, with every start placed on a 2048-byte boundary.
 * Hard-coded offsets and lengths inside sub-records 1 to 3 cut out raw images and compiled sprite
 * batches. These are decoded with the colour tables read from sub-record 0, and sub-record 4 goes
 * whole to the sound decoder. Flag lists, concatenation specs, resize lists and animated colour
 * sequences are built first and passed along to the decoders, and all results are appended to one
 * list in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FileExtractor
{
    /// <summary>
    /// Summary description for ExtractData.
    /// </summary>
    public partial class ExtractData
    {
        /// <summary>
        /// Returns the decoded assets of one level file. The data must hold at least five
        /// sub-records, because sub-records 0 to 4 are indexed directly and List indexing past the
        /// count throws ArgumentOutOfRangeException. Every cut below is a fixed offset from its
        /// sub-record's start, so changing one length shifts every later cut in the same
        /// sub-record.
        /// </summary>
        public static IList<Asset> Level1(string fileName, byte[] fileData)
        {
            // Alignment unit for sub-records: the header fills the first sector, and each record's
            // start is rounded up to a multiple of this size.
            const int sectorSize = 2048;

            // Remove extra data from the sectors
            fileData = Functions.GetSectorsData(fileData);

            // dataIndex is a cursor relative to the current sub-record's start and is reset at the
            // top of each region. splitSize is the length of the next slice and keeps its value
            // across runs of equal-sized reads.
            int dataIndex = 0, splitSize;


            // Header word at byte 0 is the number of sub-records, read from 2 bytes. A count of
            // zero leaves the offset list empty, and the first subRecordOffsets[0] access below
            // then throws.
            int nrSubRecords = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, sizeof(short)));
            // Each entry is a two-element list: [0] is the absolute start in the cleaned data and
            // [1] is the record's unpadded length from the header.
            IList<IList<int>> subRecordOffsets = new List<IList<int>>(); // [nr] = offset, length


            // The first record begins right after the one-sector header, at byte 2048.
            int subRecordOffset = sectorSize;
            for (int i = 0; i < nrSubRecords; ++i)
            {
                // Size i is the 4-byte value at 2 + 4 * i, directly after the 2-byte count. For
                // example, the third size (i = 2) is read from bytes 10 to 13.
                int subRecordSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * sizeof(int) + sizeof(short), sizeof(int)));

                // The entry is built before the size is rounded, so [1] keeps the true record
                // length. That length is what the remainder reads and the sound slice rely on.
                IList<int> seg = new List<int>();
                seg.Add(subRecordOffset);
                seg.Add(subRecordSize);
                subRecordOffsets.Add(seg);

                // Round the size up to the next sector boundary so the next record starts on one.
                // For example, 5000 % 2048 = 904, so 1144 is added to give 6144; an exact multiple
                // such as 4096 is left unchanged.
                if (subRecordSize % sectorSize > 0)
                    subRecordSize += (sectorSize - subRecordSize % sectorSize);

                // Running start of the next record: with a first record of 5000 bytes, the second
                // starts at 2048 + 6144 = 8192.
                subRecordOffset += subRecordSize;
            }

            // 0: Color palettes
            // 1-3: Sprites
            // 4: Sounds

            #region Sub record 0

            // Color palettes
            IList<Dictionary<int, byte[]>> ctLst = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, subRecordOffsets[0][0] + 120, 32 * 3 * 8), 128, false);

            #endregion

            #region Sub record 1

            // Sub-record 1 holds one 320 by 21 image at its very start, 6720 bytes. It is decoded
            // later with the first colour table.
            dataIndex = 0;
            splitSize = 320 * 21;
            byte[] cacoChompFaceMale = Functions.GetNBytes(fileData, subRecordOffsets[1][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            #endregion

            #region Sub record 2

            // Reads in sub-record 2 begin 5808 bytes in; the bytes before that are never read.
            dataIndex = 5808;

            // This 86882-byte block becomes compiled batch 2-1, decoded with the batch 2-1
            // concatenation spec. After it the cursor stands at 5808 + 86882 = 92690.
            splitSize = 86882;
            byte[] imgMaze3x3 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // An 88-byte gap between the block and the small images is stepped over without
            // reading, putting the cursor at 92778.
            dataIndex += 88;

            // Ten consecutive 10 by 12 images of 120 bytes each follow, all sharing this
            // splitSize. The cursor reaches 92778 + 1200 = 93978 after them.
            splitSize = 10 * 12;
            byte[] imgTransparentPixel = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Each read takes bytes at the cursor and then advances by 120, so the order of these
            // lines fixes which bytes end up under which output name (img2_2 to img2_10 below).
            byte[] imgBlack = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgWhiteTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgGreenTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgYellowTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgOrangeTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgCyanTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgMagentaTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgRedTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgBlueTransparentNumbers = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // A 1514-byte compiled batch (2-2) sits between the two runs of small images. This is
            // why splitSize is set back to 120 before the skips that follow.
            splitSize = 1514;
            byte[] imgBatch2_2 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Skip three unused images
            splitSize = 10 * 12;
            // splitSize is 120 again at this point, so these three steps skip 360 bytes. If it
            // were still 1514, every later read in this record would land in the wrong place.
            dataIndex += splitSize;
            dataIndex += splitSize;
            dataIndex += splitSize;

            // Four more 120-byte images follow and are decoded later with an extra ImgResize(0,
            // -1, 0, 0) argument. After them, one more 120-byte image is skipped.
            byte[] imgBlackSlightlyDarkerCross = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgBlackSlightlyDarkerYellowTransparentQuestionMark = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgBlackSlightlyDarkerRedTransparentDash = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] imgBlackSlightlyDarkerGreenTransparentDash = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Skip one unused image
            dataIndex += splitSize;

            // Compiled batches 2-3 to 2-6 follow back to back. Batch 2-3 starts at offset 96452
            // within sub-record 2 (95852 + 480 + 120).
            splitSize = 20954;
            byte[] imgBatch2_3 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 29510;
            byte[] imgBatch2_4 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 11960;
            byte[] imgBatch2_5 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 22274;
            byte[] imgBatch2_6 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Batch 2-7 takes whatever is left of the record: its length is the header length
            // minus the cursor, which is 181150 here. For example, a 200000-byte record gives
            // 18850 bytes.
            byte[] imgBatch2_7 = Functions.GetNBytes(fileData, subRecordOffsets[2][0] + dataIndex, subRecordOffsets[2][1] - dataIndex);

            #endregion

            #region Sub record 3

            // Reads in sub-record 3 begin 2068 bytes in. dataIndex is reset because every offset
            // is relative to the record start.
            dataIndex = 2068;

            // Compiled batch 3-1 fills 81486 bytes, so the first fixed-size sprite starts at
            // 83554.
            splitSize = 81486;
            byte[] imgBatch3_1 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Sprites in this record come in two sizes: 1600 bytes (80 * 20) and 400 bytes (20 *
            // 20). They are decoded below with widths 80 and 20 respectively, so each splitSize
            // switch here must match the width used for that sprite later.
            splitSize = 80 * 20;
            byte[] monsterWalk1 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] monsterWalk2 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] monsterWalk3 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] monsterWalk4 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Group, attack and die sprites follow the four walk frames, at the same 1600-byte
            // size.
            byte[] monsterGroup = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] monsterAttack = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] monsterDie = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] ghostWalk1 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] ghostWalk2 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] ghostWalk3 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] ghostWalk4 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            byte[] ghostGroup = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] ghostAttack = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] ghostDie = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Sprites 3_15 and 3_16 close a run of sixteen 1600-byte sprites, which leaves the
            // cursor at 83554 + 25600 = 109154.
            byte[] sprite3_15 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_16 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Three 400-byte sprites, decoded later at width 20; the cursor ends at 110354.
            splitSize = 20 * 20;
            byte[] sprite3_17 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_18 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_19 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // The record alternates runs of 1600-byte and 400-byte sprites from here on, and
            // splitSize is reassigned at the start of each run.
            splitSize = 80 * 20;
            byte[] sprite3_20 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_21 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_22 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 20 * 20;
            byte[] sprite3_23 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_24 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_25 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_26 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 80 * 20;
            byte[] sprite3_27 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_28 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_29 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 20 * 20;
            byte[] sprite3_30 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_31 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_32 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_33 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // Sprites 3_34 and 3_35 are the last fixed-size slices. Like 3_28, they are decoded
            // later through ActivePalette rather than a single table lookup.
            splitSize = 80 * 20;
            byte[] sprite3_34 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;
            byte[] sprite3_35 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // After the last sprite the cursor is at 126354. Batches 3-2 and 3-3 follow, ending at
            // 176780.
            splitSize = 27684;
            byte[] imgBatch3_2 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            splitSize = 22742;
            byte[] imgBatch3_3 = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, splitSize);
            dataIndex += splitSize;

            // The remainder of the record, from offset 176780 to the header length, becomes
            // compiled batch 3-4.
            byte[] imgDoorTest = Functions.GetNBytes(fileData, subRecordOffsets[3][0] + dataIndex, subRecordOffsets[3][1] - dataIndex);

            #endregion

            #region Sub record 4

            // The whole of sub-record 4 goes to the compressed sound decoder. It uses the unpadded
            // header length, so the sector padding after the record is left out.
            byte[] sub18Sound = Functions.GetNBytes(fileData, subRecordOffsets[4][0], subRecordOffsets[4][1]);

            #endregion

            // Define active palettes
            IList<bool> batch2_3Flags = new List<bool>(); for (int i = 0; i <= 1500; ++i) batch2_3Flags.Add(false);
            // Indices set to true mark entries for batch 2-3. This list has 1501 entries (0 to
            // 1500), and an index at or beyond the count would throw ArgumentOutOfRangeException.
            foreach (int index in new List<int>() { 0x01, 0x03, 0x04, 0x15 })
                batch2_3Flags[index] = true;

            // The remaining flag lists have 201 entries each (0 to 200). The largest index set
            // anywhere, 0x82 = 130 in this one, must stay below that count.
            IList<bool> batch2_7Flags = new List<bool>(); for (int i = 0; i <= 200; ++i) batch2_7Flags.Add(false);
            foreach (int index in new List<int>() { 0x00, 0x01, 0x02, 0x03, 0x0C, 0x1C, 0x1D, 0x25, 0x40, 0x41, 0x42, 0x43, 0x4B, 0x4D, 0x4F, 0x51, 0x53, 0x5C, 0x5D, 0x64, 0x66, 0x68, 0x6A, 0x6C, 0x6E, 0x70, 0x7F, 0x81, 0x82 })
                batch2_7Flags[index] = true;

            IList<bool> batch3_1Flags = new List<bool>(); for (int i = 0; i <= 200; ++i) batch3_1Flags.Add(false);
            foreach (int index in new List<int>() { 0x17, 0x18, 0x1A, 0x1B, 0x20, 0x25, 0x31, 0x3D, 0x4A, 0x4B, 0x54, 0x5D, 0x5E })
                batch3_1Flags[index] = true;

            IList<bool> batch3_2Flags = new List<bool>(); for (int i = 0; i <= 200; ++i) batch3_2Flags.Add(false);
            foreach (int index in new List<int>() { 0x04, 0x0B, 0x0D, 0x0E })
                batch3_2Flags[index] = true;

            IList<bool> batch3_4Flags = new List<bool>(); for (int i = 0; i <= 200; ++i) batch3_4Flags.Add(false);
            foreach (int index in new List<int>() { 0x00, 0x01, 0x03, 0x05, 0x07, 0x09, 0x0B, 0x0D, 0x0F, 0x11, 0x12, 0x13, 0x15, 0x17, 0x19, 0x1B, 0x1D, 0x1F, 0x21, 0x23, 0x25, 0x27, 0x3B, 0x49 })
                batch3_4Flags[index] = true;

            // Sprite concatenation specifications
            IList<SpriteConcatenationData> batch2_1Concatenation = new List<SpriteConcatenationData>();

            // One SpriteConcatenationData describes a whole batch. LstNrSprites and LstDimensions
            // are appended together, so entry k of one belongs with entry k of the other and both
            // lists stay the same length. Here there are 501 entries, each with count 4 and
            // dimensions 20 by 20.
            SpriteConcatenationData spriteData = new SpriteConcatenationData();
            spriteData.Mode = 'V';
            for (int frameColorIndex = 0; frameColorIndex <= 500; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(4);
                spriteData.LstDimensions.Add(new List<int>() { 20, 20 });
            }
            batch2_1Concatenation.Add(spriteData);


            // Spec for batch 2-3, passed in through actions2_3. Position 0 gets count 2 at 20 by
            // 60, and positions 1 to 1500 get count 1 with dimensions -1, -1.
            IList<SpriteConcatenationData> comp1ScaleFunction0 = new List<SpriteConcatenationData>();

            spriteData = new SpriteConcatenationData();
            spriteData.Mode = 'V';
            for (int frameColorIndex = 0; frameColorIndex <= 0; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(2);
                spriteData.LstDimensions.Add(new List<int>() { 20, 60 });
            }
            for (int frameColorIndex = 1; frameColorIndex <= 1500; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(1);
                spriteData.LstDimensions.Add(new List<int>() { -1, -1 });
            }
            comp1ScaleFunction0.Add(spriteData);


            // Spec for batch 2-7. The three loops append in sequence, so positions 0 to 62 get
            // count 1, positions 63 and 64 get count 2 at 49 by 54, and the third loop's 137
            // iterations fill positions 65 to 201, for 202 entries in all.
            IList<SpriteConcatenationData> comp2ScaleFunction0 = new List<SpriteConcatenationData>();

            spriteData = new SpriteConcatenationData();
            spriteData.Mode = 'V';
            for (int frameColorIndex = 0; frameColorIndex <= 62; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(1);
                spriteData.LstDimensions.Add(new List<int>() { -1, -1 });
            }
            for (int frameColorIndex = 63; frameColorIndex <= 64; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(2);
                spriteData.LstDimensions.Add(new List<int>() { 49, 54 });
            }
            for (int frameColorIndex = 64; frameColorIndex <= 200; ++frameColorIndex)
            {
                spriteData.LstNrSprites.Add(1);
                spriteData.LstDimensions.Add(new List<int>() { -1, -1 });
            }
            comp2ScaleFunction0.Add(spriteData);

            // Per-sprite values for the compiled sprite batches
            IList<int> batch2_1PaletteIndexes = new List<int>(); for (int i = 0; i <= 750; ++i) batch2_1PaletteIndexes.Add(1);
            // Batch 2-1's list holds 1 in all 751 entries, while every other list holds 0. Each
            // list has one more entry than its loop bound; for example, this one has 11.
            IList<int> batch2_2PaletteIndexes = new List<int>(); for (int i = 0; i <= 10; ++i) batch2_2PaletteIndexes.Add(0);
            IList<int> batch2_3PaletteIndexes = new List<int>(); for (int i = 0; i <= 20; ++i) batch2_3PaletteIndexes.Add(0);
            IList<int> batch2_4PaletteIndexes = new List<int>(); for (int i = 0; i <= 30; ++i) batch2_4PaletteIndexes.Add(0);
            IList<int> batch2_5PaletteIndexes = new List<int>(); for (int i = 0; i <= 20; ++i) batch2_5PaletteIndexes.Add(0);
            IList<int> batch2_6PaletteIndexes = new List<int>(); for (int i = 0; i <= 20; ++i) batch2_6PaletteIndexes.Add(0);
            IList<int> batch2_7PaletteIndexes = new List<int>(); for (int i = 0; i <= 110; ++i) batch2_7PaletteIndexes.Add(0);
            IList<int> batch3_1PaletteIndexes = new List<int>(); for (int i = 0; i <= 90; ++i) batch3_1PaletteIndexes.Add(0);
            IList<int> batch3_2PaletteIndexes = new List<int>(); for (int i = 0; i <= 30; ++i) batch3_2PaletteIndexes.Add(0);
            IList<int> batch3_3PaletteIndexes = new List<int>(); for (int i = 0; i <= 10; ++i) batch3_3PaletteIndexes.Add(0);
            IList<int> batch3_4PaletteIndexes = new List<int>(); for (int i = 0; i <= 60; ++i) batch3_4PaletteIndexes.Add(0);

            // Resize specifications
            IList<ImgResize> resizes2_3 = new List<ImgResize>() {
                new ImgResize(), new ImgResize(),
                new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(), new ImgResize() };

            // Resize lists are kept in a fixed order and passed whole to OptionalActions.
            // Inserting or removing an entry changes the position of every entry after it.
            IList<ImgResize> resizes2_4 = new List<ImgResize>() {
                new ImgResize(0, 7, 0, 0), new ImgResize(0, 5, 1, 0), new ImgResize(0, 1, 6, 0), new ImgResize(0, 0, 11, 0),
                new ImgResize(0, 1, 7, 0), new ImgResize(0, 5, 3, 0), new ImgResize(0, 6, 1, 0), new ImgResize(0, 5, 0, 0),
                new ImgResize(0, 5, 0, 0), new ImgResize(0, 6, 0, 0), new ImgResize(0, 6, 0, 0), new ImgResize(0, 7, 0, 0),
                new ImgResize(0, 2, 0, 0), new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 6, 0), new ImgResize(0, 0, 11, 0),
                new ImgResize(0, 1, 7, 0), new ImgResize(0, 5, 3, 0), new ImgResize(0, 4, 1, 0), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 3, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 5, 0, 0) };

            IList<ImgResize> resizes2_5 = new List<ImgResize>() {
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(0, 1, 0, 0), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 4, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 7, 0, 0), new ImgResize(0, 10, 0, 0),
                new ImgResize(0, 10, 0, 0), new ImgResize(0, 10, 0, 0), new ImgResize(0, 10, 0, 0), new ImgResize(0, 10, 0, 0),
                new ImgResize(0, 10, 0, 0), new ImgResize(0, 10, 0, 0), new ImgResize(0, 10, 0, 0), new ImgResize(0, 13, 0, 0) };

            IList<ImgResize> resizes2_6 = new List<ImgResize>() {
                new ImgResize(0, 17, 0, 0), new ImgResize(0, 15, 0, 0), new ImgResize(0, 11, 2, 0), new ImgResize(0, 12, 2, 0),
                new ImgResize(0, 17, 2, 0), new ImgResize(0, 16, 2, 0), new ImgResize(0, 8, 2, 0), new ImgResize(0, 0, 2, 0),
                new ImgResize(0, 5, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 4, 2, 0), new ImgResize(0, 2, 2, 0),
                new ImgResize(0, 1, 2, 0), new ImgResize(0, 1, 2, 0), new ImgResize(0, 0, 2, 0), new ImgResize(0, 3, 2, 0),
                new ImgResize(), new ImgResize(), new ImgResize() };

            IList<ImgResize> resizes2_7 = new List<ImgResize>() {
                new ImgResize(), new ImgResize(0, 1, 0, 0), new ImgResize(0, 3, 0, 0), new ImgResize(0, 5, 0, 0),
                new ImgResize(0, 6, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 3, 0, 0), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 4, 9, 0), new ImgResize(0, 3, 7, 0), new ImgResize(0, 2, 5, 0), new ImgResize(0, 1, 3, 0),
                new ImgResize(0, 0, 1, 0), new ImgResize(0, 1, 0, 0), new ImgResize(0, 2, 1, 0), new ImgResize(0, 3, 3, 0),
                new ImgResize(0, 4, 2, 0), new ImgResize(0, 3, 5, 0), new ImgResize(0, 2, 5, 0), new ImgResize(0, 1, 4, 0),
                new ImgResize(0, 2, 5, 0), new ImgResize(0, 3, 7, 0), new ImgResize(0, 4, 9, 0), new ImgResize(0, 0, 1, 0),
                new ImgResize(), new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 2, 0),
                new ImgResize(0, 0, 2, 0), new ImgResize(0, 0, 2, 0), new ImgResize(0, 29, 6, 0), new ImgResize(0, 27, 6, 0),
                new ImgResize(0, 23, 5, 0), new ImgResize(0, 21, 4, 0), new ImgResize(0, 17, 3, 0), new ImgResize(0, 13, 2, 0),
                new ImgResize(0, 7, 1, 0), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(0, 0, 6, 0),
                new ImgResize(0, 0, 6, 0), new ImgResize(0, 0, 5, 0), new ImgResize(0, 0, 4, 0), new ImgResize(0, 1, 3, 0),
                new ImgResize(0, 2, 2, 0), new ImgResize(0, 4, 1, 0), new ImgResize(0, 6, 0, 0), new ImgResize(0, 7, 0, 0),
                new ImgResize(0, 4, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 6, 0, 0),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 0, 0, -22), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(0, 3, 0, 0),
                new ImgResize(0, 2, 0, 0), new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 2, 0, 0), new ImgResize(-14, 0, 0, -15), new ImgResize(-7, 0, 0, -16), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(-11, 0, 0, -9), new ImgResize(0, 13, 12, 0),
                new ImgResize(0, 10, 10, 0), new ImgResize(0, 7, 7, 0), new ImgResize(0, 5, 4, 0), new ImgResize(0, 2, 2, 0),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 15, 14, 0), new ImgResize() };

            IList<ImgResize> resizes3_1 = new List<ImgResize>() {
                new ImgResize(0, 0, 25, 0), new ImgResize(0, 0, 23, 0), new ImgResize(0, 1, 20, 0), new ImgResize(0, 3, 18, 0),
                new ImgResize(0, 3, 16, 0), new ImgResize(0, 4, 13, 0), new ImgResize(0, 5, 10, 0), new ImgResize(0, 4, 6, 0),
                new ImgResize(0, 3, 0, 0), new ImgResize(0, 2, 20, 0), new ImgResize(0, 2, 24, 0), new ImgResize(0, 2, 25, 0),
                new ImgResize(-7, 0, 0, -4), new ImgResize(0, 6, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 4, 0, 0),
                new ImgResize(0, 4, 0, 0), new ImgResize(0, 3, 0, 0), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(0, 10, 0, 0), new ImgResize(-1, 0, 0, 0),
                new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 1, 0), new ImgResize(),
                new ImgResize(0, 10, 1, 0), new ImgResize(0, 7, 1, 0), new ImgResize(0, 3, 1, 0), new ImgResize(),
                new ImgResize(0, 0, 13, 0), new ImgResize(0, 0, 12, 0), new ImgResize(0, 0, 11, 0), new ImgResize(0, 0, 10, 0),
                new ImgResize(0, 0, 9, 0), new ImgResize(0, 0, 8, 0), new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 2, 0),
                new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 1, 0), new ImgResize(), new ImgResize(0, 71, 13, 0),
                new ImgResize(0, 58, 12, 0), new ImgResize(0, 49, 11, 0), new ImgResize(0, 38, 10, 0), new ImgResize(0, 25, 9, 0),
                new ImgResize(0, 14, 8, 0), new ImgResize(0, 2, 1, 0), new ImgResize(0, 7, 2, 0), new ImgResize(0, 5, 1, 0),
                new ImgResize(0, 3, 1, 0), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(0, 0, 0, -1), new ImgResize(0, 0, 0, -5), new ImgResize(0, 0, 0, -8),
                new ImgResize(0, 0, 0, -9), new ImgResize(0, 0, 0, -9), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(0, 2, 0, 0), new ImgResize(0, 3, 0, 0), new ImgResize(0, 3, 0, 0),
                new ImgResize(0, 4, 0, 0), new ImgResize(0, 4, 0, 0), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 3, 0, 0), new ImgResize(0, 5, 0, 0) };

            IList<ImgResize> resizes3_2 = new List<ImgResize>() {
                new ImgResize(0, 2, 0, 0), new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 1, 0, 0), new ImgResize(0, 8, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 1, 0, 0), new ImgResize(0, 3, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 3, 0, 0),
                new ImgResize(0, 2, 0, 0) };

            IList<ImgResize> resizes3_3 = new List<ImgResize>() {
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 7, 0, 0), new ImgResize(0, 6, 0, 0), new ImgResize(0, 5, 0, 0), new ImgResize(0, 4, 0, 0),
                new ImgResize(0, 2, 0, 0), new ImgResize() };

            IList<ImgResize> resizes3_4 = new List<ImgResize>() {
                new ImgResize(0, 1, 0, 0), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 5, 6, 0), new ImgResize(0, 4, 5, 0), new ImgResize(0, 3, 3, 0), new ImgResize(0, 2, 1, 0),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(), new ImgResize(), new ImgResize(), new ImgResize(),
                new ImgResize(0, 0, 1, 0), new ImgResize(0, 0, 2, 0), new ImgResize(0, 1, 4, 0), new ImgResize(0, 2, 4, 0),
                new ImgResize(0, 2, 3, 0), new ImgResize(0, 2, 1, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 1, 0, 0),
                new ImgResize(0, 2, 1, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 2, 0, 0),
                new ImgResize(0, 2, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 2, 0, 0), new ImgResize(0, 12, 0, 0),
                new ImgResize(0, 13, 0, 0), new ImgResize(2, 5, 2, 2), new ImgResize(2, 3, 2, 2), new ImgResize(2, 4, 2, 2),
                new ImgResize(2, 4, 2, 2), new ImgResize(2, 2, 2, 2), new ImgResize(2, 3, 3, 2), new ImgResize(2, 5, 2, 2),
                new ImgResize(2, 0, 4, 2), new ImgResize(2, 5, 3, 2), new ImgResize(2, 4, 6, 2), new ImgResize(0, 0, 0, -1),
                new ImgResize(0, 0, 0, -1), new ImgResize(0, 0, 0, -4), new ImgResize(), new ImgResize(0, 0, 0, -1),
                new ImgResize(0, 0, 0, -1) };

            // Optional actions for the compiled sprite batches
            OptionalActions actions2_1 = new OptionalActions(batch2_1Concatenation);
            // Batch 2-3 gets its concatenation spec, flags and resizes together, and WallNumber is
            // set on the object after construction.
            OptionalActions actions2_3 = new OptionalActions(comp1ScaleFunction0, batch2_3Flags, resizes2_3);
            actions2_3.WallNumber = 1;
            // Batches 2-4 to 2-6 and 3-3 carry resizes only, while 3-1, 3-2 and 3-4 carry flags
            // plus resizes.
            OptionalActions actions2_4 = new OptionalActions(resizes2_4);
            OptionalActions actions2_5 = new OptionalActions(resizes2_5);
            OptionalActions actions2_6 = new OptionalActions(resizes2_6);
            OptionalActions actions2_7 = new OptionalActions(comp2ScaleFunction0, batch2_7Flags, resizes2_7);
            // Batch 2-7 is the only batch given DoorData, and its values are passed exactly as
            // written.
            actions2_7.DoorData = new DoorData(64, 67, 69, 71, 73);
            OptionalActions actions3_1 = new OptionalActions(batch3_1Flags, resizes3_1);
            OptionalActions actions3_2 = new OptionalActions(batch3_2Flags, resizes3_2);
            OptionalActions actions3_3 = new OptionalActions(resizes3_3);
            OptionalActions actions3_4 = new OptionalActions(batch3_4Flags, resizes3_4);

            #region Compiled sprites

            // Each call decodes one compiled batch and names its results by filling {0} in the
            // pattern. Every batch receives the full colour table list ctLst, along with its own
            // per-sprite value list.
            IList<Asset> imgFile1Comp0ScaleFunction0 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", imgMaze3x3, ctLst, batch2_1PaletteIndexes, actions2_1);
            // Batch 2-2 is decoded without any OptionalActions.
            IList<Asset> imgFile1Comp1ScaleFunction0 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", imgBatch2_2, ctLst, batch2_2PaletteIndexes);
            IList<Asset> imgFile1Comp2ScaleFunction0 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", imgBatch2_3, ctLst, batch2_3PaletteIndexes, actions2_3);
            IList<Asset> imgFile1Comp4ScaleFunction0 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", imgBatch2_4, ctLst, batch2_4PaletteIndexes, actions2_4);
            IList<Asset> imgFile1Comp5ScaleFunction0 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", imgBatch2_5, ctLst, batch2_5PaletteIndexes, actions2_5);
            IList<Asset> imgFile1Comp6ScaleFunction0 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", imgBatch2_6, ctLst, batch2_6PaletteIndexes, actions2_6);
            IList<Asset> imgFile1Comp7ScaleFunction0 = Decode.CompiledSprite("batch 2-7 - {0}.bmp", imgBatch2_7, ctLst, batch2_7PaletteIndexes, actions2_7);

            // The batch 3 results are decoded here but appended only after the individual
            // sub-record 3 sprites below.
            IList<Asset> imgFile2File0 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", imgBatch3_1, ctLst, batch3_1PaletteIndexes, actions3_1);
            IList<Asset> imgFile2File1 = Decode.CompiledSprite("batch 3-2 - {0}.bmp", imgBatch3_2, ctLst, batch3_2PaletteIndexes, actions3_2);
            IList<Asset> imgFile2File2 = Decode.CompiledSprite("batch 3-3 - {0}.bmp", imgBatch3_3, ctLst, batch3_3PaletteIndexes, actions3_3);
            // Batch 3-4 is built from the remainder slice of sub-record 3.
            IList<Asset> imgFile2File3 = Decode.CompiledSprite("batch 3-4 - {0}.bmp", imgDoorTest, ctLst, batch3_4PaletteIndexes, actions3_4);

            #endregion


            #region Active colors

            // Each ActiveColor pairs a first number with a 14-step sequence that climbs from 0x74
            // to 0x7B and falls back. The five sequences are the same cycle started 0, 2, 4, 6 and
            // 8 steps in; for example, the second begins at 0x76, two steps after the first.
            IList<ActiveColor> activeColors = new List<ActiveColor>(); activeColors.Add(new ActiveColor(77,
                                                                               new List<int>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7A, 0x7B, 0x7A,
                                                                                                   0x79, 0x78, 0x77, 0x76, 0x75 }));
            activeColors.Add(new ActiveColor(76, new List<int>() { 0x76, 0x77, 0x78, 0x79, 0x7A, 0x7B, 0x7A, 0x79,
                                                                   0x78, 0x77, 0x76, 0x75, 0x74, 0x75 }));
            activeColors.Add(new ActiveColor(78, new List<int>() { 0x78, 0x79, 0x7A, 0x7B, 0x7A, 0x79, 0x78,
                                                                   0x77, 0x76, 0x75, 0x74, 0x75, 0x76, 0x77 }));
            activeColors.Add(new ActiveColor(79, new List<int>() { 0x7A, 0x7B, 0x7A, 0x79, 0x78, 0x77, 0x76, 0x75,
                                                                   0x74, 0x75, 0x76, 0x77, 0x78, 0x79 }));
            // The fifth sequence starts at 0x7A on the falling side, eight steps into the cycle.
            // It runs down to 0x74 and back up to 0x7B.
            activeColors.Add(new ActiveColor(125, new List<int>() { 0x7A, 0x79, 0x78, 0x77, 0x76, 0x75, 0x74,
                                                                    0x75, 0x76, 0x77, 0x78, 0x79, 0x7A, 0x7B }));

            #endregion


            #region Load all images and sounds

            // The output order is fixed: the sub-record 1 image, the small sub-record 2 images,
            // batches 2-1 to 2-7, the sub-record 3 sprites, batches 3-1 to 3-4, and then sounds.
            IList<Asset> ret = new List<Asset>();
            // Plain images go through CLUT with a width, a height and one colour table.
            // Sub-records 1 and 2 use ctLst[0] and sub-record 3 uses ctLst[1], so the palette
            // block must produce at least two tables.
            ret.Add(new Asset("img1_1.bmp", Decode.CLUT(cacoChompFaceMale, 320, 21, ctLst[0])));
            ret.Add(new Asset("img2_1.bmp", Decode.CLUT(imgTransparentPixel, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_2.bmp", Decode.CLUT(imgBlack, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_3.bmp", Decode.CLUT(imgWhiteTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_4.bmp", Decode.CLUT(imgGreenTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_5.bmp", Decode.CLUT(imgYellowTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_6.bmp", Decode.CLUT(imgOrangeTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_7.bmp", Decode.CLUT(imgCyanTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_8.bmp", Decode.CLUT(imgMagentaTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_9.bmp", Decode.CLUT(imgRedTransparentNumbers, 10, 12, ctLst[0])));
            ret.Add(new Asset("img2_10.bmp", Decode.CLUT(imgBlueTransparentNumbers, 10, 12, ctLst[0])));
            // Names jump from img2_10 to img2_14. These four images are decoded with an
            // ImgResize(0, -1, 0, 0) argument.
            ret.Add(new Asset("img2_14.bmp", Decode.CLUT(imgBlackSlightlyDarkerCross, 10, 12, ctLst[0], new ImgResize(0, -1, 0, 0))));
            ret.Add(new Asset("img2_15.bmp", Decode.CLUT(imgBlackSlightlyDarkerYellowTransparentQuestionMark, 10, 12, ctLst[0], new ImgResize(0, -1, 0, 0))));
            ret.Add(new Asset("img2_16.bmp", Decode.CLUT(imgBlackSlightlyDarkerRedTransparentDash, 10, 12, ctLst[0], new ImgResize(0, -1, 0, 0))));
            ret.Add(new Asset("img2_17.bmp", Decode.CLUT(imgBlackSlightlyDarkerGreenTransparentDash, 10, 12, ctLst[0], new ImgResize(0, -1, 0, 0))));


            // Compiled batch results are appended in batch order, each keeping the order its
            // decoder returned.
            foreach (Asset assets in imgFile1Comp0ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp1ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp2ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp4ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp5ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp6ScaleFunction0) ret.Add(assets);
            foreach (Asset assets in imgFile1Comp7ScaleFunction0) ret.Add(assets);

            // Sub-record 3 sprites are decoded with width 80 or 20 and 0 as the height argument,
            // matching the 1600- and 400-byte slices cut above.
            ret.Add(new Asset("img3_1.bmp", Decode.CLUT(monsterWalk1, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_2.bmp", Decode.CLUT(monsterWalk2, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_3.bmp", Decode.CLUT(monsterWalk3, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_4.bmp", Decode.CLUT(monsterWalk4, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_5.bmp", Decode.CLUT(monsterGroup, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_6.bmp", Decode.CLUT(monsterAttack, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_7.bmp", Decode.CLUT(monsterDie, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_8.bmp", Decode.CLUT(ghostWalk1, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_9.bmp", Decode.CLUT(ghostWalk2, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_10.bmp", Decode.CLUT(ghostWalk3, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_11.bmp", Decode.CLUT(ghostWalk4, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_12.bmp", Decode.CLUT(ghostGroup, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_13.bmp", Decode.CLUT(ghostAttack, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_14.bmp", Decode.CLUT(ghostDie, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_15.bmp", Decode.CLUT(sprite3_15, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_16.bmp", Decode.CLUT(sprite3_16, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_17.bmp", Decode.CLUT(sprite3_17, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_18.bmp", Decode.CLUT(sprite3_18, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_19.bmp", Decode.CLUT(sprite3_19, 20, 0, ctLst[1])));

            ret.Add(new Asset("img3_20.bmp", Decode.CLUT(sprite3_20, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_21.bmp", Decode.CLUT(sprite3_21, 80, 0, ctLst[1])));
            ret.Add(new Asset("img3_22.bmp", Decode.CLUT(sprite3_22, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_23.bmp", Decode.CLUT(sprite3_23, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_24.bmp", Decode.CLUT(sprite3_24, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_25.bmp", Decode.CLUT(sprite3_25, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_26.bmp", Decode.CLUT(sprite3_26, 20, 0, ctLst[1])));

            ret.Add(new Asset("img3_27.bmp", Decode.CLUT(sprite3_27, 80, 0, ctLst[1])));

            // ActivePalette returns a list of sprites for sprite 3_28, using the shared
            // activeColors and the 'c' argument. Each sprite becomes its own asset.
            IList<UnityEngine.Sprite> monsterImages = Decode.ActivePalette(sprite3_28, 80, 0, ctLst[1], activeColors, 'c');

            // Frames are named by their position in the returned list, such as img3_28_0 and
            // img3_28_1. The number of frames depends on what ActivePalette returns.
            for (int i = 0; i < monsterImages.Count(); ++i) ret.Add(new Asset(String.Format("img3_28_{0}.bmp", i), monsterImages[i]));

            ret.Add(new Asset("img3_29.bmp", Decode.CLUT(sprite3_29, 80, 0, ctLst[1])));

            ret.Add(new Asset("img3_30.bmp", Decode.CLUT(sprite3_30, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_31.bmp", Decode.CLUT(sprite3_31, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_32.bmp", Decode.CLUT(sprite3_32, 20, 0, ctLst[1])));
            ret.Add(new Asset("img3_33.bmp", Decode.CLUT(sprite3_33, 20, 0, ctLst[1])));

            // The same activeColors list and 'c' argument are used again for sprites 3_34 and
            // 3_35.
            IList<UnityEngine.Sprite> pacmanSprites = Decode.ActivePalette(sprite3_34, 80, 0, ctLst[1], activeColors, 'c');

            for (int i = 0; i < pacmanSprites.Count(); ++i) ret.Add(new Asset(String.Format("img3_34_{0}.bmp", i), pacmanSprites[i]));
            IList<UnityEngine.Sprite> pacmanInclinedSprites = Decode.ActivePalette(sprite3_35, 80, 0, ctLst[1], activeColors, 'c');

            for (int i = 0; i < pacmanInclinedSprites.Count(); ++i) ret.Add(new Asset(String.Format("img3_35_{0}.bmp", i), pacmanInclinedSprites[i]));

            // Sounds are decoded here but appended only after the batch 3 assets, so they stay
            // last in the output.
            IList<Asset> soundAssets = Decode.CompressedSound(sub18Sound, "sfx4 - {0}.wav");

            // Batches 3-1 to 3-4 follow the individually decoded sub-record 3 sprites and their
            // animated frames.
            foreach (Asset assets in imgFile2File0) ret.Add(assets);
            foreach (Asset assets in imgFile2File1) ret.Add(assets);
            foreach (Asset assets in imgFile2File2) ret.Add(assets);
            foreach (Asset assets in imgFile2File3) ret.Add(assets);

            // Sound assets keep the names produced from the "sfx4 - {0}.wav" pattern, in the order
            // the decoder returned them.
            foreach (Asset file in soundAssets) ret.Add(file);

#endregion

            // The returned list holds every asset in the order appended above. Skipped slices
            // produce no entries.
            return ret;
        }
    }
}
