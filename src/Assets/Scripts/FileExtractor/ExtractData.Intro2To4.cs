/*
 * Pulls images out of intro archive files. Intro2, Intro3 and Intro4 each run the same steps.
 * First they read a small header that lists the sizes of sub-blocks padded to 2048 bytes. Then
 * they cut colour tables, fixed-size full-screen images and compiled sprite data out of those
 * blocks at fixed offsets. Each method pairs the sprite data with per-sprite flags, palette
 * choices and resize tables, and decodes it. The result is one Asset list with the full-screen
 * images first, then batch 1 sprites, then batch 2 sprites.
 */
using System.Collections;
using System.Collections.Generic;

namespace FileExtractor
{

    public partial class ExtractData
    {

        /// <summary>
        /// Needs a header with at least three blocks, since blocks 0, 1 and 2 are all indexed
        /// below; with fewer, the list indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public static IList<Asset> Intro2(string fileName, byte[] fileData)
        {

            // Every later offset, including the header at 0 and the first block at 2048, is
            // measured inside the array returned here, not inside the raw file bytes.
            fileData = Functions.GetSectorsData(fileData);

            // The first two bytes give how many 4-byte size entries follow, so the size table
            // spans bytes 2 to 2 + 4 × blockCount.
            int blockCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            IList<IList<int>> headerBlock = new List<IList<int>>();

            // Block data starts after the first 2048 bytes, which hold the block count and the
            // size table.
            int initPos = 2048;
            for (int i = 0; i < blockCount; i++)
            {

                // Entry i is read at 2 + 4i, so block 0's size is at offset 2, block 1's at 6 and
                // block 2's at 10.
                int fileSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));

                IList<int> headerBlockData = new List<int>();
                // Each entry stores [start offset, size]. The size is stored before rounding, so
                // headerBlock[n][1] is the block's real length and not its padded length.
                headerBlockData.Add(initPos);
                headerBlockData.Add(fileSize);
                headerBlock.Add(headerBlockData);

                // Pads the size up to the next multiple of 2048 so the next block starts on a 2048
                // boundary. For example, 5000 leaves remainder 904, so 1144 is added, giving 6144,
                // and the next block starts at 2048 + 6144 = 8192. An exact multiple is left
                // unchanged.
                if (fileSize % 2048 > 0)
                {
                    fileSize = fileSize + (2048 - (fileSize % 2048));
                }

                initPos = initPos + fileSize;
            }

            // The colour tables are the 768 bytes that start 120 bytes into block 0. The indexes
            // used later, such as colorTableData[1], must exist in the list this call returns.
            IList<Dictionary<int, byte[]>> colorTableData = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, headerBlock[0][0] + 120, 768), 128, false);

            int relativePos;
            int size;

            // Block 1 is laid out as 572 bytes that are skipped, then one 61120-byte full-screen
            // image, then the compiled sprite data up to the block's stated size.
            relativePos = 572;
            size = 61120;

            // 61120 equals 320 × 191, the width and height later passed to Decode.CLUT, so this is
            // one byte per pixel.
            var ClutFileData = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, size);

            relativePos = relativePos + size;

            // Starts at 572 + 61120 = 61692 into block 1 and runs for the block's size minus
            // 61692. If that size were 100000, this would take 38308 bytes.
            var clutAndDataFile1 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, headerBlock[1][1] - relativePos);

            // Block 2 holds only sprite data, after a 192-byte lead-in.
            relativePos = 192;

            var clutAndDataFile2 = Functions.GetNBytes(fileData, headerBlock[2][0] + relativePos, headerBlock[2][1] - relativePos);

            // ------------------------------------------------------------------------------

            IList<bool> batch1Flags = new List<bool>();
            // Makes 74 entries (indexes 0 to 73), all false. Any index set true below must stay
            // under 74, or the assignment throws.
            for (int i = 0; i <= 73; i++)
            {
                batch1Flags.Add(false);
            }

            foreach (int i in new List<int> { 7, 9, 14, 19, 28, 32, 34, 44, 46, 48, 50, 52, 54, 56 })
            {
                batch1Flags[i] = true;
            }



            // Makes 76 entries (indexes 0 to 75). Only indexes 4 and 16 are set true.
            IList<bool> batch2Flags = new List<bool>();
            for (int i = 0; i <= 75; i++)
            {
                batch2Flags.Add(false);
            }

            foreach (int i in new List<int> { 4, 16 })
            {
                batch2Flags[i] = true;
            }


            // 341 entries: indexes 0 to 3 use colour table 1 and all the rest use table 0.
            IList<int> batch1PaletteIndexes = new List<int>();
            for (int i = 0; i <= 3; i++)
            {
                batch1PaletteIndexes.Add(1);
            }
            for (int i = 4; i <= 340; i++)
            {
                batch1PaletteIndexes.Add(0);
            }

            // 15 entries: the first three use table 1 and the remaining twelve use table 0. This
            // is the same length as resizeImagesData2.
            IList<int> batch2PaletteIndexes = new List<int>();
            for (int i = 0; i <= 2; i++)
            {
                batch2PaletteIndexes.Add(1);
            }
            for (int i = 3; i <= 14; i++)
            {
                batch2PaletteIndexes.Add(0);
            }

            // Entries are added in index order, and 43 are added in total (4 defaults, 33
            // explicit, 6 defaults). Inserting or removing one shifts every later entry onto a
            // different index.
            IList<ImgResize> resizeImagesData1 = new List<ImgResize>();
            for (int i = 0; i <= 3; i++)
            {
                resizeImagesData1.Add(new ImgResize());
            }

            resizeImagesData1.Add(new ImgResize(0, 1, 1, 0));
            resizeImagesData1.Add(new ImgResize(0, 1, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData1.Add(new ImgResize(3, 1, 1, 0));
            resizeImagesData1.Add(new ImgResize(-12, 0, 0, -2));
            resizeImagesData1.Add(new ImgResize(-1, 0, 0, -19));
            resizeImagesData1.Add(new ImgResize(-25, 0, 0, -38));
            resizeImagesData1.Add(new ImgResize(-31, 0, 0, -43));
            resizeImagesData1.Add(new ImgResize(-1, 0, 0, -3));
            resizeImagesData1.Add(new ImgResize(-7, 0, 0, 0));
            resizeImagesData1.Add(new ImgResize(-7, 0, 0, 0));
            resizeImagesData1.Add(new ImgResize(-3, 0, 0, -9));
            resizeImagesData1.Add(new ImgResize(0, 6, 4, 0));
            resizeImagesData1.Add(new ImgResize(0, 5, 3, 0));
            resizeImagesData1.Add(new ImgResize(0, 3, 2, 0));
            resizeImagesData1.Add(new ImgResize(0, 2, 1, 0));
            resizeImagesData1.Add(new ImgResize(0, 1, 1, 0));
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize(-12, 0, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 0, 0, -12));
            resizeImagesData1.Add(new ImgResize(-17, 0, 0, -15));
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize(0, 5, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 2, 0, 0));
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize());
            resizeImagesData1.Add(new ImgResize(0, 1, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 2, 11, 0));
            resizeImagesData1.Add(new ImgResize(0, 2, 10, 0));
            resizeImagesData1.Add(new ImgResize(0, 2, 8, 0));
            // The counter starts at 37 only to match the list position already reached after the 4
            // + 33 entries above. The loop body does not use it.
            for (int i = 37; i <= 42; i++)
            {
                resizeImagesData1.Add(new ImgResize());
            }

            // 15 entries in all: 3 defaults, 8 explicit, then 4 defaults at positions 11 to 14.
            IList<ImgResize> resizeImagesData2 = new List<ImgResize>();
            for (int i = 0; i <= 2; i++)
            {
                resizeImagesData2.Add(new ImgResize());
            }

            resizeImagesData2.Add(new ImgResize(-1, 0, 0, -1));
            resizeImagesData2.Add(new ImgResize(0, 7, 7, 0));
            resizeImagesData2.Add(new ImgResize(0, 6, 6, 0));
            resizeImagesData2.Add(new ImgResize(0, 5, 5, 0));
            resizeImagesData2.Add(new ImgResize(0, 4, 4, 0));
            resizeImagesData2.Add(new ImgResize(0, 3, 3, 0));
            resizeImagesData2.Add(new ImgResize(0, 2, 2, 0));
            resizeImagesData2.Add(new ImgResize(0, 1, 1, 0));
            for (int i = 11; i <= 14; i++)
            {
                resizeImagesData2.Add(new ImgResize());
            }


            // Each batch bundles its own flags and resize list. The two batches must not share
            // them, because their indexes count sprites in different data blocks.
            var optionalActions1 = new OptionalActions(batch1Flags, resizeImagesData1);
            var optionalActions2 = new OptionalActions(batch2Flags, resizeImagesData2);


            // "{0}" is a composite-format placeholder. The template is passed whole, so
            // CompiledSprite fills in the per-sprite part of each name.
            var sprites1 = Decode.CompiledSprite("batch 1 - {0}.bmp", clutAndDataFile1, colorTableData, batch1PaletteIndexes, optionalActions1);
            var sprites2 = Decode.CompiledSprite("batch 2 - {0}.bmp", clutAndDataFile2, colorTableData, batch2PaletteIndexes, optionalActions2);


            // The full-screen image is decoded with colour table 1, independent of the per-sprite
            // palette lists above.
            var sprite = Decode.CLUT(ClutFileData, 320, 191, colorTableData[1]);

            // Output order is the full-screen image, then every batch 1 sprite, then every batch 2
            // sprite. Callers that depend on positions in the list rely on this order.
            IList<Asset> assetData = new List<Asset>();
            assetData.Add(new Asset("img1_1.bmp", sprite));
            foreach (Asset spriteData in sprites1)
            {
                assetData.Add(spriteData);
            }
            foreach (Asset spriteData in sprites2)
            {
                assetData.Add(spriteData);
            }

            return assetData;
        }

        /// <summary>
        /// Follows the same header and offset scheme as Intro2. The differences are that block 1
        /// holds two full-screen images and that there is no resize list.
        /// </summary>
        public static IList<Asset> Intro3(string fileName, byte[] fileData)
        {

            fileData = Functions.GetSectorsData(fileData);

            int blockCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            IList<IList<int>> headerBlock = new List<IList<int>>();

            int initPos = 2048;
            for (int i = 0; i < blockCount; i++)
            {

                int fileSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));

                IList<int> headerBlockData = new List<int>();
                headerBlockData.Add(initPos);
                headerBlockData.Add(fileSize);
                headerBlock.Add(headerBlockData);

                if (fileSize % 2048 > 0)
                {
                    fileSize = fileSize + (2048 - (fileSize % 2048));
                }

                initPos = initPos + fileSize;
            }

            // Takes twice the colour-table bytes Intro2 reads (1536 instead of 768), because the
            // images below use tables 1 and 3.
            IList<Dictionary<int, byte[]>> colorTableData = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, headerBlock[0][0] + 120, 1536), 128, false);

            int relativePos;
            int size;

            // In block 1, 404 bytes are skipped before two 61120-byte images stored back to back.
            relativePos = 404;
            size = 61120;

            var ClutFileData1 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, size);
            relativePos = relativePos + size;

            // relativePos is now 404 + 61120 = 61524, the start of the second image.
            var ClutFileData2 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, size);
            relativePos = relativePos + size;

            // The sprite data starts at 404 + 2 × 61120 = 122644. With a block size of 150000, it
            // would take 27356 bytes.
            var clutAndDataFile1 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, headerBlock[1][1] - relativePos);

            // Block 2's sprite data starts after a 44-byte lead-in.
            relativePos = 44;

            var clutAndDataFile2 = Functions.GetNBytes(fileData, headerBlock[2][0] + relativePos, headerBlock[2][1] - relativePos);

            // ------------------------------------------------------------------------------

            IList<bool> batch1Flags = new List<bool>();
            // 61 entries (indexes 0 to 60). The highest index set true below is 48.
            for (int i = 0; i <= 60; i++)
            {
                batch1Flags.Add(false);
            }

            foreach (int i in new List<int> { 1, 3, 5, 9, 11, 13, 15, 17, 19, 21, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48 })
            {
                batch1Flags[i] = true;
            }



            IList<bool> batch2Flags = new List<bool>();
            for (int i = 0; i <= 10; i++)
            {
                batch2Flags.Add(false);
            }

            foreach (int i in new List<int> { 1, 3, 5 })
            {
                batch2Flags[i] = true;
            }


            // 29 entries built in runs: 3 use table 0, 2 use table 1, 7 use table 0, 7 use table
            // 3, and 10 use table 0.
            IList<int> batch1PaletteIndexes = new List<int>();
            for (int i = 0; i <= 2; i++)
            {
                batch1PaletteIndexes.Add(0);
            }
            for (int i = 3; i <= 4; i++)
            {
                batch1PaletteIndexes.Add(1);
            }
            for (int i = 5; i <= 11; i++)
            {
                batch1PaletteIndexes.Add(0);
            }
            for (int i = 12; i <= 18; i++)
            {
                batch1PaletteIndexes.Add(3);
            }
            for (int i = 19; i <= 28; i++)
            {
                batch1PaletteIndexes.Add(0);
            }

            IList<int> batch2PaletteIndexes = new List<int>();
            for (int i = 0; i <= 2; i++)
            {
                batch2PaletteIndexes.Add(0);
            }


            // Built from flags only, with no resize list, unlike the OptionalActions built in
            // Intro2 and Intro4.
            var optionalActions1 = new OptionalActions(batch1Flags);
            var optionalActions2 = new OptionalActions(batch2Flags);


            var sprites1 = Decode.CompiledSprite("batch 1 - {0}.bmp", clutAndDataFile1, colorTableData, batch1PaletteIndexes, optionalActions1);
            var sprites2 = Decode.CompiledSprite("batch 2 - {0}.bmp", clutAndDataFile2, colorTableData, batch2PaletteIndexes, optionalActions2);


            // The two full-screen images use different colour tables, 1 and 3.
            var sprite1 = Decode.CLUT(ClutFileData1, 320, 191, colorTableData[1]);
            var sprite2 = Decode.CLUT(ClutFileData2, 320, 191, colorTableData[3]);

            // Both full-screen images come before the sprites, followed by batch 1 and then batch
            // 2.
            IList<Asset> assetData = new List<Asset>();
            assetData.Add(new Asset("img1_1.bmp", sprite1));
            assetData.Add(new Asset("img1_2.bmp", sprite2));
            foreach (Asset spriteData in sprites1)
            {
                assetData.Add(spriteData);
            }
            foreach (Asset spriteData in sprites2)
            {
                assetData.Add(spriteData);
            }

            return assetData;
        }

        /// <summary>
        /// Follows the same scheme again. Block 1 holds one full-screen image and block 2 holds
        /// two, so block 2 is the one with back-to-back images.
        /// </summary>
        public static IList<Asset> Intro4(string fileName, byte[] fileData)
        {

            fileData = Functions.GetSectorsData(fileData);

            int blockCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            IList<IList<int>> headerBlock = new List<IList<int>>();

            int initPos = 2048;
            for (int i = 0; i < blockCount; i++)
            {

                int fileSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));

                IList<int> headerBlockData = new List<int>();
                headerBlockData.Add(initPos);
                headerBlockData.Add(fileSize);
                headerBlock.Add(headerBlockData);

                if (fileSize % 2048 > 0)
                {
                    fileSize = fileSize + (2048 - (fileSize % 2048));
                }

                initPos = initPos + fileSize;
            }

            // Takes three times Intro2's colour-table length (2304 bytes), because the images
            // below reach table 5.
            IList<Dictionary<int, byte[]>> colorTableData = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, headerBlock[0][0] + 120, 2304), 128, false);

            int relativePos;
            int size;

            // In block 1, 676 bytes are skipped before the single image. The sprite data then
            // starts at 676 + 61120 = 61796.
            relativePos = 676;
            size = 61120;

            var ClutFileData1 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, size);

            relativePos = relativePos + size;

            var clutAndDataFile1 = Functions.GetNBytes(fileData, headerBlock[1][0] + relativePos, headerBlock[1][1] - relativePos);


            // In block 2, 416 bytes are skipped before two images. The images start at 416 and
            // 61536.
            relativePos = 416;
            size = 61120;

            var ClutFileData2 = Functions.GetNBytes(fileData, headerBlock[2][0] + relativePos, size);
            relativePos = relativePos + size;

            var ClutFileData3 = Functions.GetNBytes(fileData, headerBlock[2][0] + relativePos, size);
            relativePos = relativePos + size;

            // The sprite data begins at 416 + 2 × 61120 = 122656 and runs to the stated end of
            // block 2.
            var clutAndDataFile2 = Functions.GetNBytes(fileData, headerBlock[2][0] + relativePos, headerBlock[2][1] - relativePos);

            // ------------------------------------------------------------------------------

            IList<bool> batch1Flags = new List<bool>();
            // 81 entries (indexes 0 to 80). The largest index set true below is 76.
            for (int i = 0; i <= 80; i++)
            {
                batch1Flags.Add(false);
            }

            foreach (int i in new List<int> { 15, 17, 19, 21, 23, 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 48, 49, 52, 65, 68, 70, 72, 74, 76 })
            {
                batch1Flags[i] = true;
            }



            IList<bool> batch2Flags = new List<bool>();
            for (int i = 0; i <= 50; i++)
            {
                batch2Flags.Add(false);
            }

            foreach (int i in new List<int> { 25, 32, 34 })
            {
                batch2Flags[i] = true;
            }


            // 51 entries: 14 use table 0 and 37 use table 1. The count equals resizeImagesData1's
            // 51 entries.
            IList<int> batch1PaletteIndexes = new List<int>();
            for (int i = 0; i <= 13; i++)
            {
                batch1PaletteIndexes.Add(0);
            }
            for (int i = 14; i <= 50; i++)
            {
                batch1PaletteIndexes.Add(1);
            }

            // 32 entries: 7 use table 3 and 25 use table 1. The count equals resizeImagesData2's
            // 32 entries.
            IList<int> batch2PaletteIndexes = new List<int>();
            for (int i = 0; i <= 6; i++)
            {
                batch2PaletteIndexes.Add(3);
            }
            for (int i = 7; i <= 31; i++)
            {
                batch2PaletteIndexes.Add(1);
            }

            // 51 entries: 29 zero entries, 7 explicit entries at positions 29 to 35, then 15 zero
            // entries at positions 36 to 50.
            IList<ImgResize> resizeImagesData1 = new List<ImgResize>();

            for (int i = 0; i <= 28; i++)
            {
                resizeImagesData1.Add(new ImgResize(0, 0, 0, 0));
            }

            resizeImagesData1.Add(new ImgResize(0, 1, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData1.Add(new ImgResize(0, 0, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 0, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 3, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 1, 0, 0));
            resizeImagesData1.Add(new ImgResize(0, 1, 0, 0));

            for (int i = 36; i <= 50; i++)
            {
                resizeImagesData1.Add(new ImgResize(0, 0, 0, 0));
            }

            // 32 entries: 7 zero entries, then 25 explicit entries covering positions 7 to 31.
            IList<ImgResize> resizeImagesData2 = new List<ImgResize>();
            for (int i = 0; i <= 6; i++)
            {
                resizeImagesData2.Add(new ImgResize(0, 0, 0, 0));
            }

            resizeImagesData2.Add(new ImgResize(0, 29, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 29, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 28, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 28, 0, 0));
            resizeImagesData2.Add(new ImgResize(0, 20, 0, 0));
            resizeImagesData2.Add(new ImgResize(0, 14, 0, 0));
            resizeImagesData2.Add(new ImgResize(0, 7, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 3, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 5, 8, 0));
            resizeImagesData2.Add(new ImgResize(0, 4, 7, 0));
            resizeImagesData2.Add(new ImgResize(0, 3, 5, 0));
            resizeImagesData2.Add(new ImgResize(0, 2, 3, 0));
            resizeImagesData2.Add(new ImgResize(0, 1, 1, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 0, 0));
            resizeImagesData2.Add(new ImgResize(0, 0, 0, 0));


            var optionalActions1 = new OptionalActions(batch1Flags, resizeImagesData1);
            var optionalActions2 = new OptionalActions(batch2Flags, resizeImagesData2);


            var sprites1 = Decode.CompiledSprite("batch 1 - {0}.bmp", clutAndDataFile1, colorTableData, batch1PaletteIndexes, optionalActions1);
            var sprites2 = Decode.CompiledSprite("batch 2 - {0}.bmp", clutAndDataFile2, colorTableData, batch2PaletteIndexes, optionalActions2);


            // The image from block 1 uses table 0. The two images from block 2 use tables 3 and 5,
            // and they are named img2_* after their source block.
            var sprite1 = Decode.CLUT(ClutFileData1, 320, 191, colorTableData[0]);
            var sprite2 = Decode.CLUT(ClutFileData2, 320, 191, colorTableData[3]);
            var sprite3 = Decode.CLUT(ClutFileData3, 320, 191, colorTableData[5]);

            // The three full-screen images come first, in block order, then the sprites of batch 1
            // and batch 2.
            IList<Asset> assetData = new List<Asset>();
            assetData.Add(new Asset("img1_1.bmp", sprite1));
            assetData.Add(new Asset("img2_1.bmp", sprite2));
            assetData.Add(new Asset("img2_2.bmp", sprite3));
            foreach (Asset spriteData in sprites1)
            {
                assetData.Add(spriteData);
            }
            foreach (Asset spriteData in sprites2)
            {
                assetData.Add(spriteData);
            }


            return assetData;
        }

    }

}
