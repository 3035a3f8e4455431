/*
 * Pulls one level's images, sprite batches and sound effects out of two packed byte arrays and
 * returns them as a single asset list. Both arrays go through Functions.GetSectorsData first. Each
 * then gets a table of inner files, which start at offset 2048 and are padded to 2048-byte
 * boundaries. Palettes, raw CLUT images and compiled sprite batches are then sliced from fixed
 * offsets inside those inner files, using one running cursor per inner file, so the order of reads
 * sets every offset. The slices are decoded with per-batch palette, flag and resize tables and
 * collected in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FileExtractor
{
    public partial class ExtractData
    {
        /// <summary>
        /// Takes two archives: fileData supplies the palettes, inner files 1 to 4 and almost every
        /// asset, and fileData2 supplies a second color table and one extra sprite batch. The
        /// result is built by concatenation, so its order follows the Add and foreach calls at the
        /// end of the method. Every inner-file lookup below indexes the tables built here, so an
        /// archive with fewer inner files than the code indexes makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static IList<Asset> Level4(string fileName, byte[] fileData, byte[] fileData2)
        {
            // Both parameters are overwritten with GetSectorsData's result before any header is
            // read. Every offset in this method, including the 2048 start of the first inner file,
            // is therefore measured in the converted data and not in the bytes the caller passed
            // in.
            fileData = Functions.GetSectorsData(fileData);
            fileData2 = Functions.GetSectorsData(fileData2);

            // get the list of inner file sectors, starting at 2048
            int nrInnerFiles = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            // Each element is a two-item list: [0] is the inner file's start offset and [1] is its
            // exact length from the header. Later code uses [0] as the base for every slice in
            // that inner file, and uses [1] only where a slice runs to the end of the file.
            IList<IList<int>> innerFileInfo = new List<IList<int>>();
            // The first inner file starts at 2048, so the count at bytes 0–1 and the length table
            // that follows it are never part of any inner file.
            int memPos = 2048;
            // With a count of zero the table stays empty, and the first later lookup such as
            // innerFileInfo[0][0] throws.
            for(int i = 0; i < nrInnerFiles; i++)
            {
                // Entry i's length is read from the 4 bytes at 2 + 4·i. Entry 0 sits at bytes 2–5,
                // entry 1 at 6–9 and entry 2 at 10–13, right after the 2-byte count.
                int innerDataLength = Parser.ArrayToInt(Functions.GetNBytes(fileData, i*4 + 2, 4));
                IList<int> newInnerInfo = new List<int>();
                // Start and length are stored before the rounding below. [1] therefore keeps the
                // unpadded length, while memPos moves on by the padded one.
                newInnerInfo.Add(memPos);
                newInnerInfo.Add(innerDataLength);
                innerFileInfo.Add(newInnerInfo);

                // This rounds the length up to the next multiple of 2048. Example: 3000 % 2048 =
                // 952, so 1096 is added, giving 4096. A second file would then start at 2048 +
                // 4096 = 6144. A length of exactly 2048 gives a remainder of 0 and is not padded.
                if(innerDataLength % 2048 > 0)
                {
                    innerDataLength += 2048 - (innerDataLength % 2048);
                }
                // memPos now holds the start of the next inner file. The running sum is the only
                // source of start offsets, so a wrong length in any entry shifts every later
                // entry.
                memPos += innerDataLength;
            }
            
            // get the list of inner file sectors, starting at 2048
            int nrInnerFiles2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
            // Same table layout as above, rebuilt for the second archive. It is used only for its
            // palette in entry 0 and for the sprite batch read from entry 3.
            IList<IList<int>> innerFileInfo2 = new List<IList<int>>();
            // memPos has to be reset here. Without the reset, the second table's offsets would
            // continue from where the first archive's table ended and would point past the data of
            // fileData2.
            memPos = 2048;
            for(int i = 0; i < nrInnerFiles2; i++)
            {
                // Lengths come from fileData2's own header, read at the same 2 + 4·i positions as
                // in the first archive.
                int innerDataLength = Parser.ArrayToInt(Functions.GetNBytes(fileData2, i*4 + 2, 4));
                IList<int> newInnerInfo = new List<int>();
                newInnerInfo.Add(memPos);
                newInnerInfo.Add(innerDataLength);
                innerFileInfo2.Add(newInnerInfo);

                // Same 2048 rounding as for the first archive. The stored [1] again stays
                // unpadded.
                if(innerDataLength % 2048 > 0)
                {
                    innerDataLength += 2048 - (innerDataLength % 2048);
                }
                memPos += innerDataLength;
            }


            // 768·2 = 1536 bytes are taken at offset 120 inside inner file 0 of the first archive.
            // The same block feeds both color-table lists below.
            byte[] palettes = Functions.GetNBytes(fileData, innerFileInfo[0][0] + 120, 768*2);
            // The block is parsed with 128 as the second argument. The result, clut, serves the
            // header image, the small 10×12 images and every compiled batch except batch 23-4.
            IList<Dictionary<int, byte[]>> clut = Parser.DataBlockToColorTables(palettes, 128, false);
            // The same 1536 bytes are parsed again with 256 as the second argument. The result,
            // clut256, is used only for the img3 images, which read clut256[0].
            IList<Dictionary<int, byte[]>> clut256 = Parser.DataBlockToColorTables(palettes, 256, false);
            // This color table comes from the second archive: 768 bytes at offset 120 of its inner
            // file 0. It is passed only to batch 23-4, whose sprites are also read from fileData2.
            IList<Dictionary<int, byte[]>> clut2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, innerFileInfo2[0][0] + 120, 768), 128, false);


            int headerImageStart, headerImageLen;
            headerImageStart = 0;
            // 320·21 = 6720 bytes. This matches the 320 by 21 dimensions passed to Decode.CLUT for
            // this image.
            headerImageLen = 320*21;

            // The header image is the first 6720 bytes of inner file 1.
            byte[] headerImageData = Functions.GetNBytes(fileData, innerFileInfo[1][0] + headerImageStart, headerImageLen);
            headerImageStart += headerImageLen;

            // From here on each slice is taken at innerFileInfo[n][0] + dataStart, and then
            // dataStart grows by dataLen. The cursor is what places each slice, so inserting,
            // removing or reordering a read shifts every slice after it.
            int dataStart, dataLen;
            // Reading inside inner file 2 starts at 3812. Nothing before that offset in this inner
            // file is read.
            dataStart = 3812;
            dataLen = 120;

            // Ten 120-byte images follow one another. The first sits at 3812 and the tenth at 3812
            // + 9·120 = 4892, so the cursor reaches 5012 after img2_10.
            byte[] img2_1Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_2Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_3Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_4Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_5Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_6Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_7Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_8Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_9Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_10Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            // batch21Data is the 1514 bytes from 5012 to 6525, and the cursor moves on to 6526.
            dataLen = 1514;
            byte[] batch21Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            // dataLen goes back to 120, and three 120-byte slots (6526 to 6885) are stepped over
            // without being read, so the next read starts at 6886.
            dataLen = 120;
            dataStart += dataLen;

            dataStart += dataLen;

            dataStart += dataLen;

            // Four more 120-byte images follow: img2_14 at 6886, img2_15 at 7006, img2_16 at 7126
            // and img2_17 at 7246.
            byte[] img2_14Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_15Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_16Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img2_17Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            // One more 120-byte slot is skipped, which moves the cursor from 7366 to 7486.
            dataStart += dataLen;

            // batch22Data runs from 7486 for 117052 bytes, so the cursor ends at 124538.
            dataLen = 117052;
            byte[] batch22Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 16778;
            // batch23Data starts at 124538, and the cursor reaches 141316.
            byte[] batch23Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 9572;
            // batch24Data covers 141316 to 150887.
            byte[] batch24Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 18758;
            // batch25Data covers 150888 to 169645.
            byte[] batch25Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 29510;
            // batch26Data covers 169646 to 199155.
            byte[] batch26Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 11960;
            // batch27Data covers 199156 to 211115.
            byte[] batch27Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            dataLen = 28030;
            // batch28Data covers 211116 to 239145. This is the last read from inner file 2, and
            // the cursor is reset before it is used again.
            byte[] batch28Data = Functions.GetNBytes(fileData, innerFileInfo[2][0] + dataStart, dataLen);
            dataStart += dataLen;

            // The cursor is reset for inner file 3, and every read from here to batch33Data is
            // based at innerFileInfo[3][0].
            dataStart = 5524;
            dataLen = 68958;
            // batch31Data covers 5524 to 74481.
            byte[] batch31Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            // 492 bytes, from 74482 to 74973, are stepped over without being read.
            dataLen = 492;
            dataStart += dataLen;

            // Sixteen 1600-byte images run from 74974 to 100573. Each one starts 1600 bytes after
            // the previous one.
            dataLen = 1600;
            byte[] img3_1Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_2Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_3Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_4Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_5Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_6Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_7Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_8Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_9Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_10Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_11Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_12Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_13Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_14Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_15Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_16Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            // Nine 400-byte images follow, from 100574 to 104173, which leaves the cursor at
            // 104174.
            dataLen = 400;
            byte[] img3_17Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_18Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_19Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_20Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_21Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_22Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_23Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_24Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            byte[] img3_25Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, dataLen);
            dataStart += dataLen;

            // batch33Data takes whatever follows the cursor up to the end of inner file 3. Its
            // length is the stored unpadded length minus 104174, so it stops at the file's real
            // end and not at its padded sector boundary.
            byte[] batch33Data = Functions.GetNBytes(fileData, innerFileInfo[3][0] + dataStart, innerFileInfo[3][1] - dataStart);
            // From here the cursor value serves as an offset into fileData2's inner file 3, not
            // into the first archive.
            dataStart = 176780;


            // The same "rest of the inner file" pattern is applied to the second archive: from
            // 176780 to the exact end of its inner file 3.
            byte[] batch234Data = Functions.GetNBytes(fileData2, innerFileInfo2[3][0] + dataStart, innerFileInfo2[3][1] - dataStart);



            // The sound data is the whole of inner file 4, taken at its unpadded length.
            byte[] sfx = Functions.GetNBytes(fileData, innerFileInfo[4][0], innerFileInfo[4][1]);

            // The loop bound is inclusive, so the list has 251 flags (indices 0–250), all false at
            // first. Only indices named in the mask are set to true.
            IList<bool> batch22Flags = new List<bool>();
            for(int i = 0; i <= 250; i++) batch22Flags.Add(false);
            // The order of indices in a mask does not matter. Every mask index must be below the
            // list's count; 250 is the highest allowed here, and a larger one would make the List
            // indexer throw.
            IList<int> mask = new List<int> {16,24,51,66,75,76,97,106,117,118,119,120,121,122,180,196,198,200,202,204,206,208,210,212,214,216,218,220,222,224,226,228, 32,34,36,38,40,42,44};
            foreach(int i in mask) batch22Flags[i] = true;

            // There are 21 flags for batch 2-3, and only index 0 is set.
            IList<bool> batch23Flags = new List<bool>();
            for(int i = 0; i <= 20; i++) batch23Flags.Add(false);
            mask = new List<int> {0};
            foreach(int i in mask) batch23Flags[i] = true;

            // There are 11 flags for batch 2-4, and only index 0 is set.
            IList<bool> batch24Flags = new List<bool>();
            for(int i = 0; i <= 10; i++) batch24Flags.Add(false);
            mask = new List<int> {0};
            foreach(int i in mask) batch24Flags[i] = true;

            // There are 21 flags for batch 2-5, and only index 0 is set.
            IList<bool> batch25Flags = new List<bool>();
            for(int i = 0; i <= 20; i++) batch25Flags.Add(false);
            mask = new List<int> {0};
            foreach(int i in mask) batch25Flags[i] = true;

            // There are 131 flags (0–130). The highest mask index is 105, so every entry is in
            // range.
            IList<bool> batch31Flags = new List<bool>();
            for(int i = 0; i <= 130; i++) batch31Flags.Add(false);
            // 91 appears twice in this mask. The second assignment sets the same flag to true
            // again and changes nothing.
            mask = new List<int> {17,27,40,55,82,91,105, 0,2,4,6,8,10,12,14,16, 83,84,85,86,87,88,89,90,91};
            foreach(int i in mask) batch31Flags[i] = true;

            // There are 201 flags (0–200), and 200 is the highest mask index.
            IList<bool> batch234Flags = new List<bool>();
            for(int i = 0; i <= 200; i++) batch234Flags.Add(false);
            // The mask covers 0–19, the odd numbers 21–37 and every value from 39 to 200. The only
            // flags left false are the ten even indices from 20 to 38.
            mask = new List<int> {21,23,25,27,29,31,33,35,37, 0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19, 39,40,41,42,43,44,45,46,47,48,49,50,51,52,53,54,55,56,57,58,59,60,61,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85,86,87,88,89,90,91,92,93,94,95,96,97,98,99,100,101,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123,124,125,126,127,128,129,130,131,132,133,134,135,136,137,138,139,140,141,142,143,144,145,146,147,148,149,150,151,152,153,154,155,156,157,158,159,160,161,162,163,164,165,166,167,168,169,170,171,172,173,174,175,176,177,178,179,180,181,182,183,184,185,186,187,188,189,190,191,192,193,194,195,196,197,198,199,200};
            foreach(int i in mask) batch234Flags[i] = true;

            // This list holds a single concatenation entry, and it goes only to batch 3-3 through
            // oa8.
            IList<SpriteConcatenationData> listSCD = new List<SpriteConcatenationData>();

            #region ---- sequence 35
            // sequence 35 from txt file
            SpriteConcatenationData concatenationData = new SpriteConcatenationData();
            // 'V' is stored as given. The lists below are filled in step, so entry k of
            // LstNrSprites belongs with entry k of LstDimensions.
            concatenationData.Mode = 'V';
            // The inclusive bound adds 501 pairs, and each pair is the count 4 with the dimensions
            // [20, 20].
            for(int i = 0; i <= 500; i++)
            {
                concatenationData.LstNrSprites.Add(4);
                concatenationData.LstDimensions.Add(new List<int>{20,20});
            }
            listSCD.Add(concatenationData);

            #endregion



            // c377_3
            IList<int> batch21PaletteIndexes = new List<int>();
            // Each palette index list is filled with constant values. The inclusive bounds give
            // counts one above the limit: 16 entries here, then 201, 21, 11, 21, 26, 26, 26, 11,
            // 111, 1031 and 11 in the lists that follow.
            for(int i = 0; i <= 15; i++) batch21PaletteIndexes.Add(0);
            
            // c377_5
            IList<int> batch22PaletteIndexes = new List<int>();
            for(int i = 0; i <= 200; i++) batch22PaletteIndexes.Add(0);
            // c3772_1
            IList<int> batch23PaletteIndexes = new List<int>();
            for(int i = 0; i <= 20; i++) batch23PaletteIndexes.Add(0);

            // c3772_2
            IList<int> batch24PaletteIndexes = new List<int>();
            for(int i = 0; i <= 10; i++) batch24PaletteIndexes.Add(0);

            // c3772_3
            IList<int> batch25PaletteIndexes = new List<int>();
            for(int i = 0; i <= 20; i++) batch25PaletteIndexes.Add(0);


            // c388_1
            IList<int> batch26PaletteIndexes = new List<int>();
            for(int i = 0; i <= 25; i++) batch26PaletteIndexes.Add(0);

            // c388_2
            IList<int> batch27PaletteIndexes = new List<int>();
            for(int i = 0; i <= 25; i++) batch27PaletteIndexes.Add(0);

            // c388_3
            IList<int> batch28PaletteIndexes = new List<int>();
            for(int i = 0; i <= 25; i++) batch28PaletteIndexes.Add(0);

            // c388_5
            IList<int> c3885mask1 = new List<int>();
            for(int i = 0; i <= 10; i++) c3885mask1.Add(0);

            // c388_6
            IList<int> batch31PaletteIndexes = new List<int>();
            for(int i = 0; i <= 110; i++) batch31PaletteIndexes.Add(0);

            // c388_7
            IList<int> c3887mask1 = new List<int>();
            for(int i = 0; i <= 10; i++) c3887mask1.Add(0);

            IList<int> batch33PaletteIndexes = new List<int>();
            // This is the one list filled with 1 instead of 0. Its 1031 entries go with batch 3-3.
            for(int i = 0; i <= 1030; i++) batch33PaletteIndexes.Add(1);


            // c3d426_4
            IList<int> batch234PaletteIndexes = new List<int>();
            for(int i = 0; i <= 10; i++) batch234PaletteIndexes.Add(0);

            #region ---- sequence 43
            // sequence 43 from txt file
            IList<ImgResize> seq43SpriteResize = new List<ImgResize>();
            // The trailing numbers mark 1-based positions in this list, so the entry marked 28
            // sits at index 27. Positions come only from the order of Add calls. The loops at the
            // marked gaps add default entries so that the later positions still line up, and
            // adding or removing one entry shifts every entry after it.
            seq43SpriteResize.Add(new ImgResize(0,4,9,0)); // 1
            seq43SpriteResize.Add(new ImgResize(0,3,7,0));
            seq43SpriteResize.Add(new ImgResize(0,2,5,0));
            seq43SpriteResize.Add(new ImgResize(0,1,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0)); // 6
            seq43SpriteResize.Add(new ImgResize(0,2,1,0)); // 7
            seq43SpriteResize.Add(new ImgResize(0,3,3,0)); // 8
            seq43SpriteResize.Add(new ImgResize(0,4,2,0)); // 9

            seq43SpriteResize.Add(new ImgResize(0,3,5,0)); // 10
            seq43SpriteResize.Add(new ImgResize(0,2,5,0));
            seq43SpriteResize.Add(new ImgResize(0,1,4,0));
            seq43SpriteResize.Add(new ImgResize(0,2,5,0));
            seq43SpriteResize.Add(new ImgResize(0,3,7,0));
            seq43SpriteResize.Add(new ImgResize(0,4,9,0)); // 15

            seq43SpriteResize.Add(new ImgResize(0,0,1,0)); // 16
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));

            seq43SpriteResize.Add(new ImgResize(0,0,1,0)); // 19
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0)); // 22
            
            // The loop variable only counts. The loop adds five default entries for positions 23
            // to 27, and its value is not passed on.
            for(int i = 23; i <= 27; i++) seq43SpriteResize.Add(new ImgResize()); // 23-27

            seq43SpriteResize.Add(new ImgResize(0,0,0,-2)); // 28
            seq43SpriteResize.Add(new ImgResize(-14,0,0,-15));
            seq43SpriteResize.Add(new ImgResize(-7,0,0,-16));
            
            seq43SpriteResize.Add(new ImgResize()); // 31
            seq43SpriteResize.Add(new ImgResize());
            seq43SpriteResize.Add(new ImgResize());

            seq43SpriteResize.Add(new ImgResize(-11,0,0,-9)); // 34
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));

            seq43SpriteResize.Add(new ImgResize(0,0,0,0)); // 37
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));

            seq43SpriteResize.Add(new ImgResize(0,1,0,0)); // 39
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));

            seq43SpriteResize.Add(new ImgResize(0,0,3,0)); // 41
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0)); // 46
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));

            seq43SpriteResize.Add(new ImgResize(0,1,0,0)); // 50
            seq43SpriteResize.Add(new ImgResize(0,3,0,0));
            seq43SpriteResize.Add(new ImgResize(0,9,0,0));
            seq43SpriteResize.Add(new ImgResize(0,10,0,0));
            seq43SpriteResize.Add(new ImgResize(0,11,1,0));
            
            // Eight default entries are added for positions 55 to 62. This keeps position 63 at
            // index 62.
            for(int i = 55; i <= 62; i++) seq43SpriteResize.Add(new ImgResize());  // 55-62

            seq43SpriteResize.Add(new ImgResize(0,0,18,0)); // 63
            seq43SpriteResize.Add(new ImgResize(0,0,16,0));
            seq43SpriteResize.Add(new ImgResize(0,0,15,0));
            seq43SpriteResize.Add(new ImgResize(0,0,14,0));
            seq43SpriteResize.Add(new ImgResize(0,0,13,0));
            seq43SpriteResize.Add(new ImgResize(0,0,11,0));

            // Positions 69 to 82 come from the fourteen calls starting here. The eight after them
            // are positions 83 to 90, which is why the next loop starts at 91.
            seq43SpriteResize.Add(new ImgResize(0,0,9,0)); // 69
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,9,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));

            seq43SpriteResize.Add(new ImgResize(0,4,0,0));
            seq43SpriteResize.Add(new ImgResize(0,3,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,3,0,0));
            seq43SpriteResize.Add(new ImgResize(0,4,0,0));
            
            // Ten default entries fill positions 91 to 100.
            for(int i = 91; i <= 100; i++) seq43SpriteResize.Add(new ImgResize());

            seq43SpriteResize.Add(new ImgResize(0,15,6,0));
            seq43SpriteResize.Add(new ImgResize(0,13,5,0));
            seq43SpriteResize.Add(new ImgResize(0,11,4,0));
            seq43SpriteResize.Add(new ImgResize(0,6,3,0));
            seq43SpriteResize.Add(new ImgResize(0,2,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));
            seq43SpriteResize.Add(new ImgResize(0,0,1,0));

            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));

            seq43SpriteResize.Add(new ImgResize(0,0,6,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,5,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,4,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,3,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,3,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,2,-4));
            seq43SpriteResize.Add(new ImgResize(0,0,1,-4));
            seq43SpriteResize.Add(new ImgResize(0,1,1,-4));
            seq43SpriteResize.Add(new ImgResize(0,2,1,-4));
            seq43SpriteResize.Add(new ImgResize(0,3,1,-4));
            seq43SpriteResize.Add(new ImgResize(0,4,0,-4));
            seq43SpriteResize.Add(new ImgResize(0,6,0,-4));
            seq43SpriteResize.Add(new ImgResize(0,7,0,-4));
            seq43SpriteResize.Add(new ImgResize(0,6,0,-4));
            seq43SpriteResize.Add(new ImgResize(0,6,0,-4));

            seq43SpriteResize.Add(new ImgResize(0,0,10,0));
            seq43SpriteResize.Add(new ImgResize(0,2,7,0));
            seq43SpriteResize.Add(new ImgResize(0,3,5,0));
            seq43SpriteResize.Add(new ImgResize(0,1,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,1,1,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,3,1,0));

            seq43SpriteResize.Add(new ImgResize(0,5,9,0));
            seq43SpriteResize.Add(new ImgResize(0,3,10,0));
            seq43SpriteResize.Add(new ImgResize(0,3,7,0));
            seq43SpriteResize.Add(new ImgResize(0,3,5,0));
            seq43SpriteResize.Add(new ImgResize(0,4,3,0));
            seq43SpriteResize.Add(new ImgResize(0,3,2,0));
            seq43SpriteResize.Add(new ImgResize(0,2,1,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,1,0));

            seq43SpriteResize.Add(new ImgResize(0,12,9,0));

            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));

            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));

            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));
            seq43SpriteResize.Add(new ImgResize(0,0,8,0));

            seq43SpriteResize.Add(new ImgResize(0,0,5,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));

            seq43SpriteResize.Add(new ImgResize(0,0,4,0));
            seq43SpriteResize.Add(new ImgResize(0,0,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,2,0));

            seq43SpriteResize.Add(new ImgResize(0,0,5,0));
            seq43SpriteResize.Add(new ImgResize(0,0,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,4,0));
            seq43SpriteResize.Add(new ImgResize(0,0,3,0));
            seq43SpriteResize.Add(new ImgResize(0,0,6,0));
            seq43SpriteResize.Add(new ImgResize(0,0,4,0));

            seq43SpriteResize.Add(new ImgResize(0,4,0,0));
            seq43SpriteResize.Add(new ImgResize(0,3,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,4,0,0));
            seq43SpriteResize.Add(new ImgResize(0,3,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));

            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,1,0,0));
            seq43SpriteResize.Add(new ImgResize(0,0,0,0));
            seq43SpriteResize.Add(new ImgResize(0,2,0,0));

            #endregion

            // batch 2-3
            IList<ImgResize> batch23Resize = new List<ImgResize>();
            // This list has 18 entries. It is paired with the 21-entry batch23Flags in oa1.
            batch23Resize.Add(new ImgResize(0,0,0,10));
            batch23Resize.Add(new ImgResize(0,1,0,10));
            batch23Resize.Add(new ImgResize(0,3,0,10));
            batch23Resize.Add(new ImgResize(0,5,0,10));
            batch23Resize.Add(new ImgResize(0,7,0,10));
            batch23Resize.Add(new ImgResize(0,10,0,10));
            batch23Resize.Add(new ImgResize(0,10,0,10));
            batch23Resize.Add(new ImgResize(0,10,0,10));
            batch23Resize.Add(new ImgResize(0,10,0,10));
            batch23Resize.Add(new ImgResize(0,20,0,0));
            batch23Resize.Add(new ImgResize(0,19,0,0));
            batch23Resize.Add(new ImgResize(0,17,0,0));
            batch23Resize.Add(new ImgResize(0,15,0,0));
            batch23Resize.Add(new ImgResize(0,13,0,0));
            batch23Resize.Add(new ImgResize(0,10,0,0));
            batch23Resize.Add(new ImgResize(0,10,0,0));
            batch23Resize.Add(new ImgResize(0,10,0,0));
            batch23Resize.Add(new ImgResize(0,10,0,0));

            // batch 2-5
            IList<ImgResize> batch25Resize = new List<ImgResize>();
            // This list has 16 entries and is paired with batch25Flags in oa3.
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,1,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));
            batch25Resize.Add(new ImgResize(0,0,0,0));

            // batch 2-6
            IList<ImgResize> batch26Resize = new List<ImgResize>();
            // These 24 entries go to oa4, which is built without a flag list.
            batch26Resize.Add(new ImgResize(0,7,0,0));
            batch26Resize.Add(new ImgResize(0,5,1,0));
            batch26Resize.Add(new ImgResize(0,1,6,0));
            batch26Resize.Add(new ImgResize(0,0,11,0));
            batch26Resize.Add(new ImgResize(0,1,7,0));
            batch26Resize.Add(new ImgResize(0,5,3,0));
            batch26Resize.Add(new ImgResize(0,6,1,0));
            batch26Resize.Add(new ImgResize(0,5,0,0));
            batch26Resize.Add(new ImgResize(0,5,0,0));
            batch26Resize.Add(new ImgResize(0,6,0,0));
            batch26Resize.Add(new ImgResize(0,6,0,0));
            batch26Resize.Add(new ImgResize(0,7,0,0));
            batch26Resize.Add(new ImgResize(0,2,0,0));
            batch26Resize.Add(new ImgResize(0,0,1,0));
            batch26Resize.Add(new ImgResize(0,0,6,0));
            batch26Resize.Add(new ImgResize(0,0,11,0));
            batch26Resize.Add(new ImgResize(0,1,7,0));
            batch26Resize.Add(new ImgResize(0,5,3,0));
            batch26Resize.Add(new ImgResize(0,4,1,0));
            batch26Resize.Add(new ImgResize(0,1,0,0));
            batch26Resize.Add(new ImgResize(0,3,0,0));
            batch26Resize.Add(new ImgResize(0,5,0,0));
            batch26Resize.Add(new ImgResize(0,5,0,0));
            batch26Resize.Add(new ImgResize(0,5,0,0));

            // batch 2-7
            IList<ImgResize> batch27Resize = new List<ImgResize>();
            // These 20 entries go to oa5, which is built without a flag list.
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,0,0,0));
            batch27Resize.Add(new ImgResize(0,1,0,0));
            batch27Resize.Add(new ImgResize(0,1,0,0));
            batch27Resize.Add(new ImgResize(0,4,0,0));
            batch27Resize.Add(new ImgResize(0,5,0,0));
            batch27Resize.Add(new ImgResize(0,7,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,10,0,0));
            batch27Resize.Add(new ImgResize(0,13,0,0));

            // batch 2-8
            IList<ImgResize> batch28Resize = new List<ImgResize>();
            // This list has 21 entries, and the last three use the parameterless constructor. It
            // goes to oa6, which is built without a flag list.
            batch28Resize.Add(new ImgResize(0,12,1,0));
            batch28Resize.Add(new ImgResize(0,11,0,0));
            batch28Resize.Add(new ImgResize(0,7,1,0));
            batch28Resize.Add(new ImgResize(0,3,3,0));
            batch28Resize.Add(new ImgResize(0,1,3,0));
            batch28Resize.Add(new ImgResize(0,2,3,0));
            batch28Resize.Add(new ImgResize(0,2,3,0));
            batch28Resize.Add(new ImgResize(0,1,3,0));
            batch28Resize.Add(new ImgResize(0,0,3,0));
            batch28Resize.Add(new ImgResize(0,6,1,0));
            batch28Resize.Add(new ImgResize(0,5,0,0));
            batch28Resize.Add(new ImgResize(0,4,1,0));
            batch28Resize.Add(new ImgResize(0,4,3,0));
            batch28Resize.Add(new ImgResize(0,3,3,0));
            batch28Resize.Add(new ImgResize(0,0,3,0));
            batch28Resize.Add(new ImgResize(0,0,3,0));
            batch28Resize.Add(new ImgResize(0,0,3,0));
            batch28Resize.Add(new ImgResize(0,0,3,0));
            batch28Resize.Add(new ImgResize());
            batch28Resize.Add(new ImgResize());
            batch28Resize.Add(new ImgResize());

            // batch 3-1
            IList<ImgResize> batch31Resize = new List<ImgResize>();
            // The single first entry is index 0. The loop adds seven zero entries at indices 1–7,
            // so the entry (-8,3,0,-7) lands at index 8.
            batch31Resize.Add(new ImgResize(0,1,0,0));
            for(int i = 1; i <= 7; i++) batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(-8,3,0,-7));
            batch31Resize.Add(new ImgResize(-8,2,0,-7));
            batch31Resize.Add(new ImgResize(-8,1,0,-7));
            batch31Resize.Add(new ImgResize(-8,0,0,-7));
            batch31Resize.Add(new ImgResize(-8,0,0,-7));
            batch31Resize.Add(new ImgResize(-8,0,0,-7));
            batch31Resize.Add(new ImgResize(-8,0,0,-7));
            batch31Resize.Add(new ImgResize(-8,1,0,-7));
            batch31Resize.Add(new ImgResize(-8,12,0,-7));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,1,1,0));
            batch31Resize.Add(new ImgResize(0,2,2,0));
            batch31Resize.Add(new ImgResize(0,3,1,0));
            batch31Resize.Add(new ImgResize(0,2,1,0));
            batch31Resize.Add(new ImgResize(0,1,1,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,6,1,0));
            batch31Resize.Add(new ImgResize(0,4,2,0));
            batch31Resize.Add(new ImgResize(0,3,1,0));
            batch31Resize.Add(new ImgResize(0,2,1,0));
            batch31Resize.Add(new ImgResize(0,0,1,0));
            // In this run of thirteen entries, the first value steps from -26 up to -2 by 2 and
            // the last from -13 up to -1 by 1, and the run ends with the all-zero entry that
            // follows it.
            batch31Resize.Add(new ImgResize(-26,0,0,-13));
            batch31Resize.Add(new ImgResize(-24,0,0,-12));
            batch31Resize.Add(new ImgResize(-22,0,0,-11));
            batch31Resize.Add(new ImgResize(-20,0,0,-10));
            batch31Resize.Add(new ImgResize(-18,0,0,-9));
            batch31Resize.Add(new ImgResize(-16,0,0,-8));
            batch31Resize.Add(new ImgResize(-14,0,0,-7));
            batch31Resize.Add(new ImgResize(-12,0,0,-6));
            batch31Resize.Add(new ImgResize(-10,0,0,-5));
            batch31Resize.Add(new ImgResize(-8,0,0,-4));
            batch31Resize.Add(new ImgResize(-6,0,0,-3));
            batch31Resize.Add(new ImgResize(-4,0,0,-2));
            batch31Resize.Add(new ImgResize(-2,0,0,-1));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,14,13,0));
            batch31Resize.Add(new ImgResize(0,11,11,0));
            batch31Resize.Add(new ImgResize(0,8,8,0));
            batch31Resize.Add(new ImgResize(0,6,5,0));
            batch31Resize.Add(new ImgResize(0,3,3,0));
            batch31Resize.Add(new ImgResize(0,2,2,0));
            batch31Resize.Add(new ImgResize(0,2,2,0));
            batch31Resize.Add(new ImgResize(0,2,1,0));
            batch31Resize.Add(new ImgResize(0,1,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,1,1,0));
            batch31Resize.Add(new ImgResize(0,2,0,0));
            batch31Resize.Add(new ImgResize(0,2,4,0));
            batch31Resize.Add(new ImgResize(0,2,2,0));
            batch31Resize.Add(new ImgResize(0,4,1,0));
            batch31Resize.Add(new ImgResize(2,5,2,1));
            batch31Resize.Add(new ImgResize(3,2,2,1));
            batch31Resize.Add(new ImgResize(2,1,2,1));
            batch31Resize.Add(new ImgResize(2,1,7,1));
            batch31Resize.Add(new ImgResize(2,6,2,1));
            batch31Resize.Add(new ImgResize(2,5,2,0));
            batch31Resize.Add(new ImgResize(3,2,2,1));
            batch31Resize.Add(new ImgResize(2,6,2,1));
            batch31Resize.Add(new ImgResize(2,1,2,1));
            batch31Resize.Add(new ImgResize(2,1,2,1));
            batch31Resize.Add(new ImgResize(0,0,0,-1));
            batch31Resize.Add(new ImgResize(0,0,0,-4));
            batch31Resize.Add(new ImgResize(0,0,0,-1));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,10,0,0));
            batch31Resize.Add(new ImgResize(0,8,0,0));
            batch31Resize.Add(new ImgResize(0,7,0,0));
            batch31Resize.Add(new ImgResize(0,4,0,0));
            batch31Resize.Add(new ImgResize(0,2,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));
            batch31Resize.Add(new ImgResize(0,0,0,0));

            // batch 23-4
            IList<ImgResize> batch234Resize = new List<ImgResize>();
            // This list has 10 entries: four explicit ones, then six parameterless ones. It is
            // paired with the 201-entry batch234Flags in oa9.
            batch234Resize.Add(new ImgResize(0,5,6,0));
            batch234Resize.Add(new ImgResize(0,4,5,0));
            batch234Resize.Add(new ImgResize(0,3,3,0));
            batch234Resize.Add(new ImgResize(0,2,1,0));
            batch234Resize.Add(new ImgResize());
            batch234Resize.Add(new ImgResize());
            batch234Resize.Add(new ImgResize());
            batch234Resize.Add(new ImgResize());
            batch234Resize.Add(new ImgResize());
            batch234Resize.Add(new ImgResize());



            #region ---- sequence 43
            // sequence 43 from txt file
            OptionalActions oa0 = new OptionalActions(batch22Flags, seq43SpriteResize);
            OptionalActions oa1 = new OptionalActions(batch23Flags, batch23Resize);
            OptionalActions oa2 = new OptionalActions(batch24Flags);
            OptionalActions oa3 = new OptionalActions(batch25Flags, batch25Resize);
            OptionalActions oa4 = new OptionalActions(batch26Resize);
            OptionalActions oa5 = new OptionalActions(batch27Resize);
            OptionalActions oa6 = new OptionalActions(batch28Resize);
            OptionalActions oa7 = new OptionalActions(batch31Flags, batch31Resize);
            OptionalActions oa8 = new OptionalActions(listSCD);
            OptionalActions oa9 = new OptionalActions(batch234Flags, batch234Resize);
            #endregion








            // Batch 2-1 is the only compiled batch decoded without an OptionalActions argument.
            IList<Asset> sprites37c2_1 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", batch21Data, clut, batch21PaletteIndexes);
            // Each call receives a name template, its slice, a color-table list, a palette index
            // list and, except for batch 2-1, one OptionalActions object. The variable names do
            // not follow the batch numbers: sprites37c2_4 holds batch 2-3.
            IList<Asset> sprites37c2_2 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", batch22Data, clut, batch22PaletteIndexes, oa0);
            IList<Asset> sprites37c2_4 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", batch23Data, clut, batch23PaletteIndexes, oa1);
            IList<Asset> sprites37c2_5 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", batch24Data, clut, batch24PaletteIndexes, oa2);
            IList<Asset> sprites37c2_6 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", batch25Data, clut, batch25PaletteIndexes, oa3);
            IList<Asset> sprites37c2_7 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", batch26Data, clut, batch26PaletteIndexes, oa4);
            IList<Asset> sprites37c2_8 = Decode.CompiledSprite("batch 2-7 - {0}.bmp", batch27Data, clut, batch27PaletteIndexes, oa5);
            IList<Asset> sprites37c2_9 = Decode.CompiledSprite("batch 2-8 - {0}.bmp", batch28Data, clut, batch28PaletteIndexes, oa6);
            IList<Asset> sprites37c3_1 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", batch31Data, clut, batch31PaletteIndexes, oa7);
            // Batch 3-3 is the only batch given the concatenation data and the palette index list
            // filled with 1.
            IList<Asset> sprites37c3_3 = Decode.CompiledSprite("batch 3-3 - {0}.bmp", batch33Data, clut, batch33PaletteIndexes, oa8);
            // This is the only decode that uses clut2, which matches its slice coming from
            // fileData2.
            IList<Asset> sprites37c3_4 = Decode.CompiledSprite("batch 23-4 - {0}.bmp", batch234Data, clut2, batch234PaletteIndexes, oa9);

            // The 320 by 21 dimensions multiply to 6720, the exact length that was sliced for this
            // image.
            Sprite asWinB3i0_0 = Decode.CLUT(headerImageData, 320,21, clut[0]);
            // 10·12 = 120, the slice length used for every small image in inner file 2. All of
            // them use the first table in clut.
            Sprite as37c2_1_0 = Decode.CLUT(img2_1Data, 10,12, clut[0]);
            Sprite as37c2_1_1 = Decode.CLUT(img2_2Data, 10,12, clut[0]);
            Sprite as37c2_1_2 = Decode.CLUT(img2_3Data, 10,12, clut[0]);
            Sprite as37c2_1_3 = Decode.CLUT(img2_4Data, 10,12, clut[0]);
            Sprite as37c2_1_4 = Decode.CLUT(img2_5Data, 10,12, clut[0]);
            Sprite as37c2_1_5 = Decode.CLUT(img2_6Data, 10,12, clut[0]);
            Sprite as37c2_1_6 = Decode.CLUT(img2_7Data, 10,12, clut[0]);
            Sprite as37c2_1_7 = Decode.CLUT(img2_8Data, 10,12, clut[0]);
            Sprite as37c2_1_8 = Decode.CLUT(img2_9Data, 10,12, clut[0]);
            Sprite as37c2_1_9 = Decode.CLUT(img2_10Data, 10,12, clut[0]);

            // Only the four images read after the skipped slots are given ImgResize(0,-1,0,0). The
            // first ten are decoded without a resize argument.
            Sprite as37c2_1_10 = Decode.CLUT(img2_14Data, 10,12, clut[0], new ImgResize(0,-1,0,0));
            Sprite as37c2_1_11 = Decode.CLUT(img2_15Data, 10,12, clut[0], new ImgResize(0,-1,0,0));
            Sprite as37c2_1_12 = Decode.CLUT(img2_16Data, 10,12, clut[0], new ImgResize(0,-1,0,0));
            Sprite as37c2_1_13 = Decode.CLUT(img2_17Data, 10,12, clut[0], new ImgResize(0,-1,0,0));

            // These use clut256 instead of clut. Their 1600-byte slices equal 80·20 at the width
            // of 80 passed here, with 0 as the second dimension.
            Sprite as37c3_1_0 = Decode.CLUT(img3_1Data, 80,0, clut256[0]);
            Sprite as37c3_1_1 = Decode.CLUT(img3_2Data, 80,0, clut256[0]);
            Sprite as37c3_1_2 = Decode.CLUT(img3_3Data, 80,0, clut256[0]);
            Sprite as37c3_1_3 = Decode.CLUT(img3_4Data, 80,0, clut256[0]);
            Sprite as37c3_1_4 = Decode.CLUT(img3_5Data, 80,0, clut256[0]);
            Sprite as37c3_1_5 = Decode.CLUT(img3_6Data, 80,0, clut256[0]);
            Sprite as37c3_1_6 = Decode.CLUT(img3_7Data, 80,0, clut256[0]);
            Sprite as37c3_1_7 = Decode.CLUT(img3_8Data, 80,0, clut256[0]);
            Sprite as37c3_1_8 = Decode.CLUT(img3_9Data, 80,0, clut256[0]);
            Sprite as37c3_1_9 = Decode.CLUT(img3_10Data, 80,0, clut256[0]);
            Sprite as37c3_1_10 = Decode.CLUT(img3_11Data, 80,0, clut256[0]);
            Sprite as37c3_1_11 = Decode.CLUT(img3_12Data, 80,0, clut256[0]);
            Sprite as37c3_1_12 = Decode.CLUT(img3_13Data, 80,0, clut256[0]);
            Sprite as37c3_1_13 = Decode.CLUT(img3_14Data, 80,0, clut256[0]);
            Sprite as37c3_1_14 = Decode.CLUT(img3_15Data, 80,0, clut256[0]);
            Sprite as37c3_1_15 = Decode.CLUT(img3_16Data, 80,0, clut256[0]);
            // The last nine slices are 400 bytes, which equals 20·20 at the width of 20 passed
            // here.
            Sprite as37c3_1_16 = Decode.CLUT(img3_17Data, 20,0, clut256[0]);
            Sprite as37c3_1_17 = Decode.CLUT(img3_18Data, 20,0, clut256[0]);
            Sprite as37c3_1_18 = Decode.CLUT(img3_19Data, 20,0, clut256[0]);
            Sprite as37c3_1_19 = Decode.CLUT(img3_20Data, 20,0, clut256[0]);
            Sprite as37c3_1_20 = Decode.CLUT(img3_21Data, 20,0, clut256[0]);
            Sprite as37c3_1_21 = Decode.CLUT(img3_22Data, 20,0, clut256[0]);
            Sprite as37c3_1_22 = Decode.CLUT(img3_23Data, 20,0, clut256[0]);
            Sprite as37c3_1_23 = Decode.CLUT(img3_24Data, 20,0, clut256[0]);
            Sprite as37c3_1_24 = Decode.CLUT(img3_25Data, 20,0, clut256[0]);

            // The whole inner file 4 slice is passed together with a .wav name template.
            IList<Asset> soundsSfx = Decode.CompressedSound(sfx, "sfx4 - {0}.wav");
            


            // The final list is filled in this order: header image, the 14 small images, the
            // compiled batches of inner file 2, the 25 img3 images, batches 3-1 and 3-3, the
            // sounds, and batch 23-4 last.
            IList<Asset> toReturn = new List<Asset>();
            toReturn.Add(new Asset("img1_1.bmp", asWinB3i0_0));

            // The names jump from img2_10 to img2_14. This is the same gap as the three 120-byte
            // slots stepped over when inner file 2 was read.
            toReturn.Add(new Asset("img2_1.bmp", as37c2_1_0));
            toReturn.Add(new Asset("img2_2.bmp", as37c2_1_1));
            toReturn.Add(new Asset("img2_3.bmp", as37c2_1_2));
            toReturn.Add(new Asset("img2_4.bmp", as37c2_1_3));
            toReturn.Add(new Asset("img2_5.bmp", as37c2_1_4));
            toReturn.Add(new Asset("img2_6.bmp", as37c2_1_5));
            toReturn.Add(new Asset("img2_7.bmp", as37c2_1_6));
            toReturn.Add(new Asset("img2_8.bmp", as37c2_1_7));
            toReturn.Add(new Asset("img2_9.bmp", as37c2_1_8));
            toReturn.Add(new Asset("img2_10.bmp", as37c2_1_9));
            toReturn.Add(new Asset("img2_14.bmp", as37c2_1_10));
            toReturn.Add(new Asset("img2_15.bmp", as37c2_1_11));
            toReturn.Add(new Asset("img2_16.bmp", as37c2_1_12));
            toReturn.Add(new Asset("img2_17.bmp", as37c2_1_13));

            // Batch 2-1's sprites come before the others because its data precedes them in inner
            // file 2.
            foreach(Asset asset in sprites37c2_1) toReturn.Add(asset);

            // Batches 2-2 to 2-8 are appended in the order of their data in inner file 2, not in
            // the order of their variable names.
            foreach(Asset asset in sprites37c2_2) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_4) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_5) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_6) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_7) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_8) toReturn.Add(asset);
            foreach(Asset asset in sprites37c2_9) toReturn.Add(asset);

            // The img3 names run from 1 to 25 without gaps, one name for each slice read from
            // inner file 3.
            toReturn.Add(new Asset("img3_1.bmp", as37c3_1_0));
            toReturn.Add(new Asset("img3_2.bmp", as37c3_1_1));
            toReturn.Add(new Asset("img3_3.bmp", as37c3_1_2));
            toReturn.Add(new Asset("img3_4.bmp", as37c3_1_3));
            toReturn.Add(new Asset("img3_5.bmp", as37c3_1_4));
            toReturn.Add(new Asset("img3_6.bmp", as37c3_1_5));
            toReturn.Add(new Asset("img3_7.bmp", as37c3_1_6));
            toReturn.Add(new Asset("img3_8.bmp", as37c3_1_7));
            toReturn.Add(new Asset("img3_9.bmp", as37c3_1_8));
            toReturn.Add(new Asset("img3_10.bmp", as37c3_1_9));
            toReturn.Add(new Asset("img3_11.bmp", as37c3_1_10));
            toReturn.Add(new Asset("img3_12.bmp", as37c3_1_11));
            toReturn.Add(new Asset("img3_13.bmp", as37c3_1_12));
            toReturn.Add(new Asset("img3_14.bmp", as37c3_1_13));
            toReturn.Add(new Asset("img3_15.bmp", as37c3_1_14));
            toReturn.Add(new Asset("img3_16.bmp", as37c3_1_15));
            toReturn.Add(new Asset("img3_17.bmp", as37c3_1_16));
            toReturn.Add(new Asset("img3_18.bmp", as37c3_1_17));
            toReturn.Add(new Asset("img3_19.bmp", as37c3_1_18));
            toReturn.Add(new Asset("img3_20.bmp", as37c3_1_19));
            toReturn.Add(new Asset("img3_21.bmp", as37c3_1_20));
            toReturn.Add(new Asset("img3_22.bmp", as37c3_1_21));
            toReturn.Add(new Asset("img3_23.bmp", as37c3_1_22));
            toReturn.Add(new Asset("img3_24.bmp", as37c3_1_23));
            toReturn.Add(new Asset("img3_25.bmp", as37c3_1_24));

            // Batch 3-1 is appended before batch 3-3, which matches their order in inner file 3.
            foreach(Asset asset in sprites37c3_1) toReturn.Add(asset);
            foreach(Asset asset in sprites37c3_3) toReturn.Add(asset);

            // The sounds are appended before batch 23-4, so the one batch taken from the second
            // archive ends the list.
            foreach(Asset asset in soundsSfx) toReturn.Add(asset);

            foreach(Asset asset in sprites37c3_4) toReturn.Add(asset);

            // Every decoded result has been appended, and the list is returned in the order it was
            // built.
            return toReturn;
        }
    }
}
