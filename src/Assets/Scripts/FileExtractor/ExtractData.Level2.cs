/*
 * Pulls a fixed set of images, compiled sprite batches and sound out of two byte arrays and
 * returns them as one list of named assets, as part of the partial ExtractData class. Level2 first
 * reads each array's header into [offset, length] entries. It then cuts hard-coded byte ranges out
 * of those entries by chaining offsets, and builds per-batch flag, palette-index, resize and
 * concatenation tables. These go, with colour tables read from entry 0 of each array, to
 * Decode.CompiledSprite, Decode.CLUT and Decode.CompressedSound, whose results are concatenated in
 * a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
  public partial class ExtractData
  {
    /// <summary>
    /// Needs at least five entries in fileData (indices 0 to 4 are read) and at least four in
    /// fileData2 (indices 0 and 3 are read); with fewer, the List indexer throws
    /// ArgumentOutOfRangeException. Both array parameters are reassigned locally, so the caller's
    /// references are left pointing at their original arrays.
    /// </summary>
    public static IList<Asset> Level2(string fileName, byte[] fileData, byte[] fileData2)
    {
      // Every offset used below is measured inside the arrays returned here, not inside the arrays
      // the caller passed in.
      fileData = Functions.GetSectorsData(fileData);
      fileData2 = Functions.GetSectorsData(fileData2);
      // Header layout: a 2-byte entry count at position 0, then one 4-byte length per entry
      // starting at position 2, so entry i's length sits at 2 + 4 × i. For example, entry 3's
      // length is read from bytes 14 to 17.
      int entryCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
      // Each element is a two-item list: [0] is the entry's start offset and [1] its recorded byte
      // length. Everything below reads entries[n][0] as a base and entries[n][1] as a size.
      IList<IList<int>> entries = new List<IList<int>>();
      // Entry 0 begins at 2048. Each later entry begins where the previous one ends after its
      // length is padded. Lengths 5000 and 100 give entry 0 at 2048 and entry 1 at 2048 + 6144 =
      // 8192.
      int offset2 = 2048;
      for (int index = 0; index < entryCount; ++index)
      {
        // The stored length is the unpadded one; only the running offset below uses the padded
        // value.
        int length = Parser.ArrayToInt(Functions.GetNBytes(fileData, index * 4 + 2, 4));
        IList<int> objList = new List<int>();
        objList.Add(offset2);
        objList.Add(length);
        entries.Add(objList);
        // Rounds the length up to the next multiple of 2048. For example, 4097 % 2048 = 1, so 2047
        // is added to give 6144; 4096 stays 4096. A zero length adds nothing, so the following
        // entry shares the same offset.
        if (length % 2048 > 0)
          length += 2048 - length % 2048;
        // Advancing by the padded size, rather than by entries[n][1], keeps every entry start on a
        // 2048 boundary relative to the first.
        offset2 += length;
      }
      // The second array is parsed with exactly the same header rules. Of its entries, only
      // entries2[0] (colour tables) and entries2[3] (batch 23-4) are read later.
      int count2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
      IList<IList<int>> entries2 = new List<IList<int>>();
      int entries2Offset = 2048;
      for (int index = 0; index < count2; ++index)
      {
        int length = Parser.ArrayToInt(Functions.GetNBytes(fileData2, index * 4 + 2, 4));
        IList<int> objList = new List<int>();
        objList.Add(entries2Offset);
        objList.Add(length);
        entries2.Add(objList);
        if (length % 2048 > 0)
          length += 2048 - length % 2048;
        entries2Offset += length;
      }
      // Both table lists come from 768 bytes starting 120 bytes into entry 0 of their array, with
      // 128 and false passed through unchanged. Later code indexes colorTables[0] and
      // colorTables[1] directly, so this call has to yield at least two tables. colorTables2 feeds
      // only batch 23-4.
      IList<Dictionary<int, byte[]>> colorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, entries[0][0] + 120, 768), 128, false);
      IList<Dictionary<int, byte[]>> colorTables2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, entries2[0][0] + 120, 768), 128, false);
      // img1_1 is the first 960 × 7 = 6720 bytes of entry 1. That is exactly 320 × 21, the two
      // sizes later passed to Decode.CLUT for this slice.
      int offset3 = 0;
      int length1 = 960 * 7;
      byte[] img1_1Data = Functions.GetNBytes(fileData, entries[1][0] + offset3, length1);
      int subRecord1EndOffset = offset3 + length1;
      // Entry 2 is cut at a hard-coded start of 5820, and every later piece starts at the previous
      // start plus the previous length. Changing any length or inserting a slice therefore moves
      // every piece after it. Here batch 2-1 spans 5820 to 116343, so img2_1 starts at 5820 +
      // 110524 = 116344.
      int batch2_1Offset = 5820;
      int length2 = 110524;
      byte[] batch2_1Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_1Offset, length2);
      int img2_1Offset = batch2_1Offset + length2;
      // Ten 120-byte images follow back to back, 120 being 10 × 12, the sizes handed to
      // Decode.CLUT. img2_10 starts at 116344 + 9 × 120 = 117424.
      int length3 = 120;
      byte[] img2_1Data = Functions.GetNBytes(fileData, entries[2][0] + img2_1Offset, length3);
      int img2_2Offset = img2_1Offset + length3;
      byte[] img2_2Data = Functions.GetNBytes(fileData, entries[2][0] + img2_2Offset, length3);
      int img2_3Offset = img2_2Offset + length3;
      byte[] img2_3Data = Functions.GetNBytes(fileData, entries[2][0] + img2_3Offset, length3);
      int img2_4Offset = img2_3Offset + length3;
      byte[] img2_4Data = Functions.GetNBytes(fileData, entries[2][0] + img2_4Offset, length3);
      int img2_5Offset = img2_4Offset + length3;
      byte[] img2_5Data = Functions.GetNBytes(fileData, entries[2][0] + img2_5Offset, length3);
      int img2_6Offset = img2_5Offset + length3;
      byte[] img2_6Data = Functions.GetNBytes(fileData, entries[2][0] + img2_6Offset, length3);
      int img2_7Offset = img2_6Offset + length3;
      byte[] img2_7Data = Functions.GetNBytes(fileData, entries[2][0] + img2_7Offset, length3);
      int img2_8Offset = img2_7Offset + length3;
      byte[] img2_8Data = Functions.GetNBytes(fileData, entries[2][0] + img2_8Offset, length3);
      int img2_9Offset = img2_8Offset + length3;
      byte[] img2_9Data = Functions.GetNBytes(fileData, entries[2][0] + img2_9Offset, length3);
      int img2_10Offset = img2_9Offset + length3;
      byte[] img2_10Data = Functions.GetNBytes(fileData, entries[2][0] + img2_10Offset, length3);
      // batch 2-2 starts right after the tenth image, at 117424 + 120 = 117544.
      int batch2_2Offset = img2_10Offset + length3;
      int length4 = 1514;
      byte[] batch2_2Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_2Offset, length4);
      // Batch 2-2 ends at 117544 + 1514 = 119058. The next three 120-byte slots are only stepped
      // over and never read, so img2_14 starts at 119058 + 360 = 119418.
      int unusedImg1Offset = batch2_2Offset + length4;
      int length5 = 120;
      int unusedImg2Offset = unusedImg1Offset + length5;
      int unusedImg3Offset = unusedImg2Offset + length5;
      int img2_14Offset = unusedImg3Offset + length5;
      byte[] img2_14Data = Functions.GetNBytes(fileData, entries[2][0] + img2_14Offset, length5);
      int img2_15Offset = img2_14Offset + length5;
      byte[] img2_15Data = Functions.GetNBytes(fileData, entries[2][0] + img2_15Offset, length5);
      int img2_16Offset = img2_15Offset + length5;
      byte[] img2_16Data = Functions.GetNBytes(fileData, entries[2][0] + img2_16Offset, length5);
      int img2_17Offset = img2_16Offset + length5;
      byte[] img2_17Data = Functions.GetNBytes(fileData, entries[2][0] + img2_17Offset, length5);
      // img2_17 starts at 119418 + 3 × 120 = 119778. One more 120-byte slot after it is stepped
      // over, which puts batch 2-3 at 119778 + 240 = 120018.
      int unusedImg4Offset = img2_17Offset + length5;
      int batch2_3Offset = unusedImg4Offset + length5;
      int length6 = 23224;
      byte[] batch2_3Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_3Offset, length6);
      // The chain continues: batch 2-4 at 120018 + 23224 = 143242, and batch 2-5 at 143242 + 20188
      // = 163430.
      int batch2_4Offset = batch2_3Offset + length6;
      int length7 = 20188;
      byte[] batch2_4Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_4Offset, length7);
      int batch2_5Offset = batch2_4Offset + length7;
      int length8 = 22964;
      byte[] batch2_5Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_5Offset, length8);
      int batch2_6Offset = batch2_5Offset + length8;
      // Batch 2-6 starts at 163430 + 22964 = 186394 and takes the rest of entry 2 up to its
      // recorded length, so entry 2 must be at least 186394 bytes long for the count to be
      // non-negative.
      byte[] batch2_6Data = Functions.GetNBytes(fileData, entries[2][0] + batch2_6Offset, entries[2][1] - batch2_6Offset);
      // Entry 3 is cut the same way from a start of 2672. Batches 3-2 to 3-4 then fall at 17820,
      // 33090 and 48330, and batch 3-5 at 59160.
      int batch3_1Offset = 2672;
      int length9 = 15148;
      byte[] batch3_1Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_1Offset, length9);
      int batch3_2Offset = batch3_1Offset + length9;
      int length10 = 15270;
      byte[] batch3_2Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_2Offset, length10);
      int batch3_3Offset = batch3_2Offset + length10;
      int length11 = 15240;
      byte[] batch3_3Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_3Offset, length11);
      int batch3_4Offset = batch3_3Offset + length11;
      int length12 = 10830;
      byte[] batch3_4Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_4Offset, length12);
      int batch3_5Offset = batch3_4Offset + length12;
      int length13 = 28352;
      byte[] batch3_5Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_5Offset, length13);
      // After batch 3-5 (59160 + 28352 = 87512), sixteen 1600-byte images run back to back.
      // img3_16 sits at 111512 and img3_17 at 113112.
      int img3_1Offset = batch3_5Offset + length13;
      int length14 = 1600;
      byte[] img3_1Data = Functions.GetNBytes(fileData, entries[3][0] + img3_1Offset, length14);
      int img3_2Offset = img3_1Offset + length14;
      byte[] img3_2Data = Functions.GetNBytes(fileData, entries[3][0] + img3_2Offset, length14);
      int img3_3Offset = img3_2Offset + length14;
      byte[] img3_3Data = Functions.GetNBytes(fileData, entries[3][0] + img3_3Offset, length14);
      int img3_4Offset = img3_3Offset + length14;
      byte[] img3_4Data = Functions.GetNBytes(fileData, entries[3][0] + img3_4Offset, length14);
      int img3_5Offset = img3_4Offset + length14;
      byte[] img3_5Data = Functions.GetNBytes(fileData, entries[3][0] + img3_5Offset, length14);
      int img3_6Offset = img3_5Offset + length14;
      byte[] img3_6Data = Functions.GetNBytes(fileData, entries[3][0] + img3_6Offset, length14);
      int img3_7Offset = img3_6Offset + length14;
      byte[] img3_7Data = Functions.GetNBytes(fileData, entries[3][0] + img3_7Offset, length14);
      int img3_8Offset = img3_7Offset + length14;
      byte[] img3_8Data = Functions.GetNBytes(fileData, entries[3][0] + img3_8Offset, length14);
      int img3_9Offset = img3_8Offset + length14;
      byte[] img3_9Data = Functions.GetNBytes(fileData, entries[3][0] + img3_9Offset, length14);
      int img3_10Offset = img3_9Offset + length14;
      byte[] img3_10Data = Functions.GetNBytes(fileData, entries[3][0] + img3_10Offset, length14);
      int img3_11Offset = img3_10Offset + length14;
      byte[] img3_11Data = Functions.GetNBytes(fileData, entries[3][0] + img3_11Offset, length14);
      int img3_12Offset = img3_11Offset + length14;
      byte[] img3_12Data = Functions.GetNBytes(fileData, entries[3][0] + img3_12Offset, length14);
      int img3_13Offset = img3_12Offset + length14;
      byte[] img3_13Data = Functions.GetNBytes(fileData, entries[3][0] + img3_13Offset, length14);
      int img3_14Offset = img3_13Offset + length14;
      byte[] img3_14Data = Functions.GetNBytes(fileData, entries[3][0] + img3_14Offset, length14);
      int img3_15Offset = img3_14Offset + length14;
      byte[] img3_15Data = Functions.GetNBytes(fileData, entries[3][0] + img3_15Offset, length14);
      int img3_16Offset = img3_15Offset + length14;
      byte[] img3_16Data = Functions.GetNBytes(fileData, entries[3][0] + img3_16Offset, length14);
      int img3_17Offset = img3_16Offset + length14;
      // From img3_17 on, the slice size drops to 400 bytes for nine images, so img3_25 sits at
      // 113112 + 8 × 400 = 116312.
      int length15 = 400;
      byte[] img3_17Data = Functions.GetNBytes(fileData, entries[3][0] + img3_17Offset, length15);
      int img3_18Offset = img3_17Offset + length15;
      byte[] img3_18Data = Functions.GetNBytes(fileData, entries[3][0] + img3_18Offset, length15);
      int img3_19Offset = img3_18Offset + length15;
      byte[] img3_19Data = Functions.GetNBytes(fileData, entries[3][0] + img3_19Offset, length15);
      int img3_20Offset = img3_19Offset + length15;
      byte[] img3_20Data = Functions.GetNBytes(fileData, entries[3][0] + img3_20Offset, length15);
      int img3_21Offset = img3_20Offset + length15;
      byte[] img3_21Data = Functions.GetNBytes(fileData, entries[3][0] + img3_21Offset, length15);
      int img3_22Offset = img3_21Offset + length15;
      byte[] img3_22Data = Functions.GetNBytes(fileData, entries[3][0] + img3_22Offset, length15);
      int img3_23Offset = img3_22Offset + length15;
      byte[] img3_23Data = Functions.GetNBytes(fileData, entries[3][0] + img3_23Offset, length15);
      int img3_24Offset = img3_23Offset + length15;
      byte[] img3_24Data = Functions.GetNBytes(fileData, entries[3][0] + img3_24Offset, length15);
      int img3_25Offset = img3_24Offset + length15;
      byte[] img3_25Data = Functions.GetNBytes(fileData, entries[3][0] + img3_25Offset, length15);
      // Batch 3-6 starts where the ninth 400-byte image ends, at 116312 + 400 = 116712.
      int batch3_6Offset = img3_25Offset + length15;
      int length16 = 21320;
      byte[] batch3_6Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_6Offset, length16);
      // Batch 3-7 starts at 116712 + 21320 = 138032 and runs to the recorded end of entry 3, which
      // must therefore be at least 138032 bytes long.
      int batch3_7Offset = batch3_6Offset + length16;
      byte[] batch3_7Data = Functions.GetNBytes(fileData, entries[3][0] + batch3_7Offset, entries[3][1] - batch3_7Offset);
      // Entry 4 is taken whole, with no inner offsets; its length is the unpadded one stored in
      // the header.
      byte[] soundData = Functions.GetNBytes(fileData, entries[4][0], entries[4][1]);
      int batch23_4Offset = 176780;
      // From the second array, only bytes 176780 onward of entry 3 are used for sprites. Entry 3
      // of fileData2 must be at least that long.
      byte[] batch23_4Data = Functions.GetNBytes(fileData2, entries2[3][0] + batch23_4Offset, entries2[3][1] - batch23_4Offset);
      // Flag lists are built as a run of false values and then switched on at chosen positions.
      // This one holds 2001 values (0 to 2000 inclusive), with 11 set true. Assigning an index at
      // or past Count throws, so the fill loop's bound must stay above the highest index listed.
      IList<bool> batch2_3Flags = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        batch2_3Flags.Add(false);
      foreach (int index4 in new List<int>()
      {
        1,
        3,
        4,
        6,
        8,
        10,
        12,
        14,
        16,
        18,
        19
      })
        batch2_3Flags[index4] = true;
      // Batch 2-4 gets the odd positions 1 to 13 (seven values) switched on, out of 2001.
      IList<bool> batch2_4Flags = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        batch2_4Flags.Add(false);
      foreach (int index4 in new List<int>()
      {
        1,
        3,
        5,
        7,
        9,
        11,
        13
      })
        batch2_4Flags[index4] = true;
      // Batch 2-6 switches on 41 of its 2001 positions. These are seven listed ones, 0 to 3, the
      // even values 22 to 68 (24 of them) and the odd values 71 to 81 (6 of them).
      IList<bool> batch2_6Flags = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        batch2_6Flags.Add(false);
      IList<int> batch2_6FlagIndexes = new List<int>()
      {
        12,
        20,
        69,
        100,
        107,
        120,
        126
      };
      // These range loops append to the list literal above, so the order of indexes in
      // batch2_6FlagIndexes is the literal first, then each range. Order does not change the
      // result because each position is only set to true.
      for (int index4 = 0; index4 <= 3; ++index4)
        batch2_6FlagIndexes.Add(index4);
      for (int index4 = 22; index4 <= 68; index4 += 2)
        batch2_6FlagIndexes.Add(index4);
      for (int index4 = 71; index4 <= 81; index4 += 2)
        batch2_6FlagIndexes.Add(index4);
      foreach (int index4 in batch2_6FlagIndexes)
        batch2_6Flags[index4] = true;
      // Batch 3-3 uses a shorter list of 21 values, with only the last position, 20, true. Adding
      // a higher index needs the fill loop's bound raised first.
      IList<bool> batch3_3Flags = new List<bool>();
      for (int index4 = 0; index4 <= 20; ++index4)
        batch3_3Flags.Add(false);
      foreach (int index4 in new List<int>()
      {
        20
      })
        batch3_3Flags[index4] = true;
      // The first twelve of 21 positions (0 to 11) are switched on for batch 3-4.
      IList<bool> batch3_4Flags = new List<bool>();
      for (int index4 = 0; index4 <= 20; ++index4)
        batch3_4Flags.Add(false);
      IList<int> batch3_4FlagIndexes = new List<int>();
      for (int index4 = 0; index4 <= 11; ++index4)
        batch3_4FlagIndexes.Add(index4);
      foreach (int index4 in batch3_4FlagIndexes)
        batch3_4Flags[index4] = true;
      // 51 positions, six of them true: 0, 8, 14, 27, 39 and 47.
      IList<bool> batch3_5Flags = new List<bool>();
      for (int index4 = 0; index4 <= 50; ++index4)
        batch3_5Flags.Add(false);
      foreach (int index4 in new List<int>()
      {
        0,
        8,
        14,
        27,
        39,
        47
      })
        batch3_5Flags[index4] = true;
      // 151 positions. 36 are set true: 16 listed, the odd values 27 to 41 (8) and the odd values
      // 65 to 87 (12). The highest, 146, fits inside Count 151.
      IList<bool> batch3_7Flags = new List<bool>();
      for (int index4 = 0; index4 <= 150; ++index4)
        batch3_7Flags.Add(false);
      IList<int> batch3_7FlagIndexes = new List<int>()
      {
        0,
        7,
        17,
        18,
        25,
        42,
        43,
        57,
        88,
        109,
        110,
        115,
        132,
        138,
        144,
        146
      };
      for (int index4 = 27; index4 <= 41; index4 += 2)
        batch3_7FlagIndexes.Add(index4);
      for (int index4 = 65; index4 <= 87; index4 += 2)
        batch3_7FlagIndexes.Add(index4);
      foreach (int index4 in batch3_7FlagIndexes)
        batch3_7Flags[index4] = true;
      // Batch 23-4 ends up with 191 of its 201 positions true: 9 odd values from 21 to 37, 0 to 19
      // (20) and 39 to 200 (162). Only the even values 20 to 38 stay false.
      IList<bool> batch23_4Flags = new List<bool>();
      for (int index4 = 0; index4 <= 200; ++index4)
        batch23_4Flags.Add(false);
      IList<int> batch23_4FlagIndexes = new List<int>()
      {
        21,
        23,
        25,
        27,
        29,
        31,
        33,
        35,
        37
      };
      for (int index4 = 0; index4 <= 19; ++index4)
        batch23_4FlagIndexes.Add(index4);
      for (int index4 = 39; index4 <= 200; ++index4)
        batch23_4FlagIndexes.Add(index4);
      foreach (int index4 in batch23_4FlagIndexes)
        batch23_4Flags[index4] = true;
      // The sprite concatenation data for batch 2-1 is one item with mode 'V' holding 501 pairs,
      // each of count 4 and dimensions [20, 20]. Counts and dimensions are added in the same loop
      // pass, so LstNrSprites and LstDimensions always have equal length.
      IList<SpriteConcatenationData> objList9 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData1 = new SpriteConcatenationData();
      concatenationData1.Mode = 'V';
      for (int index4 = 0; index4 <= 500; ++index4)
      {
        concatenationData1.LstNrSprites.Add(4);
        concatenationData1.LstDimensions.Add(new List<int>()
        {
          20,
          20
        });
      }
      objList9.Add(concatenationData1);
      // Batch 2-3's concatenation item holds 26 pairs: first a count of 2 with [30, 60] (the
      // 0-to-0 loop runs once), then 25 pairs of count 1 with [-1, -1]. The second Mode assignment
      // sets the same 'V' again, so the item carries 'V'.
      IList<SpriteConcatenationData> objList10 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData2 = new SpriteConcatenationData();
      concatenationData2.Mode = 'V';
      for (int index4 = 0; index4 <= 0; ++index4)
      {
        concatenationData2.LstNrSprites.Add(2);
        concatenationData2.LstDimensions.Add(new List<int>()
        {
          30,
          60
        });
      }
      concatenationData2.Mode = 'V';
      for (int index4 = 1; index4 <= 25; ++index4)
      {
        concatenationData2.LstNrSprites.Add(1);
        concatenationData2.LstDimensions.Add(new List<int>()
        {
          -1,
          -1
        });
      }
      objList10.Add(concatenationData2);
      // Batch 3-3's item holds 20 pairs, each of count 2 with dimensions [33, 60].
      IList<SpriteConcatenationData> objList11 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData3 = new SpriteConcatenationData();
      concatenationData3.Mode = 'V';
      for (int index4 = 0; index4 <= 19; ++index4)
      {
        concatenationData3.LstNrSprites.Add(2);
        concatenationData3.LstDimensions.Add(new List<int>()
        {
          33,
          60
        });
      }
      objList11.Add(concatenationData3);
      // Each palette-index list repeats one value throughout. Batch 2-1 gets 1026 ones; every
      // other batch gets zeros. The lengths are 11 for batches 2-2, 2-3, 2-4, 3-1, 3-2, 3-4 and
      // 23-4, 21 for 2-5, 3-3 and 3-6, 91 for 2-6, 51 for 3-5 and 121 for 3-7.
      IList<int> batch2_1PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 1025; ++index4)
        batch2_1PaletteIndexes.Add(1);
      IList<int> batch2_2PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch2_2PaletteIndexes.Add(0);
      IList<int> batch2_3PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch2_3PaletteIndexes.Add(0);
      IList<int> batch2_4PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch2_4PaletteIndexes.Add(0);
      IList<int> batch2_5PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        batch2_5PaletteIndexes.Add(0);
      IList<int> batch2_6PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 90; ++index4)
        batch2_6PaletteIndexes.Add(0);
      IList<int> batch3_1PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch3_1PaletteIndexes.Add(0);
      IList<int> batch3_2PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch3_2PaletteIndexes.Add(0);
      IList<int> batch3_3PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        batch3_3PaletteIndexes.Add(0);
      IList<int> batch3_4PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch3_4PaletteIndexes.Add(0);
      IList<int> batch3_5PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 50; ++index4)
        batch3_5PaletteIndexes.Add(0);
      IList<int> batch3_6PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        batch3_6PaletteIndexes.Add(0);
      IList<int> batch3_7PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 120; ++index4)
        batch3_7PaletteIndexes.Add(0);
      IList<int> batch23_4PaletteIndexes = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        batch23_4PaletteIndexes.Add(0);
      // Resize lists are plain ordered sequences of ImgResize values, the parameterless
      // constructor being used alongside four-int ones. Inserting or removing one entry shifts the
      // position of every entry after it. This list has 9 entries and goes to batch 2-3. Its third
      // ints run 0, 2, 5, 9, 5, 2, 0, and the second int is 1 or 2 at two positions.
      IList<ImgResize> lstResizes1 = new List<ImgResize>();
      for (int index4 = 0; index4 <= 1; ++index4)
        lstResizes1.Add(new ImgResize());
      lstResizes1.Add(new ImgResize(0, 1, 0, 0));
      lstResizes1.Add(new ImgResize(0, 0, 2, 0));
      lstResizes1.Add(new ImgResize(0, 0, 5, 0));
      lstResizes1.Add(new ImgResize(0, 2, 9, 0));
      lstResizes1.Add(new ImgResize(0, 0, 5, 0));
      lstResizes1.Add(new ImgResize(0, 0, 2, 0));
      lstResizes1.Add(new ImgResize());
      // Batch 2-4's 7 entries repeat the same rise and fall of the third int (2, 5, 9, 5, 2)
      // between two default entries, with the second int left at 0 throughout.
      IList<ImgResize> lstResizes2 = new List<ImgResize>();
      lstResizes2.Add(new ImgResize());
      lstResizes2.Add(new ImgResize(0, 0, 2, 0));
      lstResizes2.Add(new ImgResize(0, 0, 5, 0));
      lstResizes2.Add(new ImgResize(0, 0, 9, 0));
      lstResizes2.Add(new ImgResize(0, 0, 5, 0));
      lstResizes2.Add(new ImgResize(0, 0, 2, 0));
      lstResizes2.Add(new ImgResize());
      // 18 entries for batch 2-5, which is given resizes only, with no flags or concatenation
      // data.
      IList<ImgResize> lstResizes3 = new List<ImgResize>();
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize(0, 4, 1, 0));
      lstResizes3.Add(new ImgResize(0, 4, 0, 0));
      lstResizes3.Add(new ImgResize(0, 4, 0, 0));
      lstResizes3.Add(new ImgResize(0, 3, 0, 0));
      lstResizes3.Add(new ImgResize(0, 2, 0, 0));
      lstResizes3.Add(new ImgResize(0, 1, 0, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      // 87 entries for batch 2-6, paired with the 2001 batch 2-6 flags. Entries further down use
      // negative first and fourth values, and one later run climbs down from (0, 13, 12, 0) to (0,
      // 2, 2, 0).
      IList<ImgResize> lstResizes4 = new List<ImgResize>();
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 5, 0, 0));
      lstResizes4.Add(new ImgResize(0, 6, 0, 0));
      lstResizes4.Add(new ImgResize(0, 5, 0, 0));
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      // Negative first and fourth values appear here and again a few entries on; they are passed
      // to ImgResize unchanged.
      lstResizes4.Add(new ImgResize(-14, 0, 0, -15));
      lstResizes4.Add(new ImgResize(-7, 0, 0, -16));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(-11, 0, 0, -9));
      lstResizes4.Add(new ImgResize(0, 13, 12, 0));
      lstResizes4.Add(new ImgResize(0, 10, 10, 0));
      lstResizes4.Add(new ImgResize(0, 8, 7, 0));
      lstResizes4.Add(new ImgResize(0, 5, 4, 0));
      lstResizes4.Add(new ImgResize(0, 2, 2, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 4, 5, 0));
      lstResizes4.Add(new ImgResize(0, 3, 3, 0));
      lstResizes4.Add(new ImgResize(0, 2, 2, 0));
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      // Ten entries for batch 3-1, with the second int stepping down 5, 4, 3, 2 before six
      // defaults.
      IList<ImgResize> lstResizes5 = new List<ImgResize>();
      lstResizes5.Add(new ImgResize(0, 5, 0, 0));
      lstResizes5.Add(new ImgResize(0, 4, 0, 0));
      lstResizes5.Add(new ImgResize(0, 3, 0, 0));
      lstResizes5.Add(new ImgResize(0, 2, 0, 0));
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      // Ten entries for batch 3-2, where the second int falls from 5 to 0 while the third rises
      // and stays at 5 or 6.
      IList<ImgResize> lstResizes6 = new List<ImgResize>();
      lstResizes6.Add(new ImgResize(0, 5, 0, 0));
      lstResizes6.Add(new ImgResize(0, 4, 0, 0));
      lstResizes6.Add(new ImgResize(0, 3, 2, 0));
      lstResizes6.Add(new ImgResize(0, 2, 5, 0));
      lstResizes6.Add(new ImgResize(0, 0, 5, 0));
      lstResizes6.Add(new ImgResize());
      lstResizes6.Add(new ImgResize(0, 0, 1, 0));
      lstResizes6.Add(new ImgResize(0, 0, 3, 0));
      lstResizes6.Add(new ImgResize(0, 0, 6, 0));
      lstResizes6.Add(new ImgResize(0, 0, 6, 0));
      // Five entries for batch 3-4: (0, 2, 0, 0), (0, 1, 0, 0) and three defaults, paired with the
      // batch 3-4 flags.
      IList<ImgResize> lstResizes7 = new List<ImgResize>();
      lstResizes7.Add(new ImgResize(0, 2, 0, 0));
      lstResizes7.Add(new ImgResize(0, 1, 0, 0));
      lstResizes7.Add(new ImgResize());
      lstResizes7.Add(new ImgResize());
      lstResizes7.Add(new ImgResize());
      // 42 entries for batch 3-5. A group of a 7 entry, a 3 entry and a default repeats four times
      // in the middle, followed by a slide from 7 down to 1.
      IList<ImgResize> lstResizes8 = new List<ImgResize>();
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize(0, 2, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 5, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize(0, 2, 0, 0));
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 0, 4, 0));
      lstResizes8.Add(new ImgResize(0, 0, 4, 0));
      lstResizes8.Add(new ImgResize(0, 1, 3, 0));
      lstResizes8.Add(new ImgResize(0, 2, 3, 0));
      lstResizes8.Add(new ImgResize(0, 3, 2, 0));
      lstResizes8.Add(new ImgResize(0, 3, 1, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      // 16 entries for batch 3-6, written as a collection initializer; the resulting order is the
      // same as sequential Add calls.
      IList<ImgResize> lstResizes9 = new List<ImgResize>()
      {
        new ImgResize(),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 5, 0, 0),
        new ImgResize(0, 3, 2, 0),
        new ImgResize(0, 1, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 1, 2, 0),
        new ImgResize(0, 2, 2, 0),
        new ImgResize(0, 4, 2, 0),
        new ImgResize(0, 5, 2, 0)
      };
      // 114 entries for batch 3-7, the longest list here, paired with the 151 batch 3-7 flags. It
      // mixes all-positive four-value entries with runs whose first and fourth values are
      // negative.
      IList<ImgResize> lstResizes10 = new List<ImgResize>();
      lstResizes10.Add(new ImgResize(0, 4, 0, 0));
      lstResizes10.Add(new ImgResize(0, 3, 1, 0));
      lstResizes10.Add(new ImgResize(0, 2, 2, 0));
      lstResizes10.Add(new ImgResize(0, 2, 3, 0));
      lstResizes10.Add(new ImgResize(0, 1, 4, 0));
      lstResizes10.Add(new ImgResize(0, 0, 5, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 3, 0));
      lstResizes10.Add(new ImgResize(0, 1, 2, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 3, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 2, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      // This run is the only place where all four values are positive at once.
      lstResizes10.Add(new ImgResize(2, 2, 2, 1));
      lstResizes10.Add(new ImgResize(2, 1, 2, 1));
      lstResizes10.Add(new ImgResize(2, 2, 2, 2));
      lstResizes10.Add(new ImgResize(3, 1, 5, 1));
      lstResizes10.Add(new ImgResize(1, 2, 1, 2));
      lstResizes10.Add(new ImgResize(2, 1, 3, 1));
      lstResizes10.Add(new ImgResize(2, 1, 2, 1));
      lstResizes10.Add(new ImgResize(2, 6, 2, 1));
      lstResizes10.Add(new ImgResize(2, 2, 2, 1));
      lstResizes10.Add(new ImgResize(2, 3, 2, 2));
      // From here a few entries change only the fourth value, and later ones combine negative
      // first and fourth values with positive middle ones.
      lstResizes10.Add(new ImgResize(0, 0, 0, -1));
      lstResizes10.Add(new ImgResize(0, 0, 0, -4));
      lstResizes10.Add(new ImgResize(0, 0, 0, -1));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(-7, 0, 0, -7));
      lstResizes10.Add(new ImgResize(-7, 0, 0, -6));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -4));
      lstResizes10.Add(new ImgResize(-3, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 4, 3, -3));
      lstResizes10.Add(new ImgResize(-4, 3, 2, -3));
      lstResizes10.Add(new ImgResize(-4, 2, 1, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 2, 0));
      lstResizes10.Add(new ImgResize(0, 0, 2, 0));
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 4, 9, 0));
      lstResizes10.Add(new ImgResize(0, 3, 7, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 1, 3, 0));
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 3, 3, 0));
      lstResizes10.Add(new ImgResize(0, 4, 2, 0));
      lstResizes10.Add(new ImgResize(0, 3, 5, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 1, 4, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 3, 7, 0));
      lstResizes10.Add(new ImgResize(0, 4, 9, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      // Ten entries for batch 23-4, whose second and third ints step down together to (0, 2, 1, 0)
      // before six defaults.
      IList<ImgResize> lstResizes11 = new List<ImgResize>();
      lstResizes11.Add(new ImgResize(0, 5, 6, 0));
      lstResizes11.Add(new ImgResize(0, 4, 5, 0));
      lstResizes11.Add(new ImgResize(0, 3, 3, 0));
      lstResizes11.Add(new ImgResize(0, 2, 1, 0));
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      // The OptionalActions constructors are chosen by argument list: concatenation data, flags
      // and resizes in various combinations. Names that differ only in capitalisation, such as
      // CurrentActions1 and currentActions1, are separate objects. The pairings with batches are:
      // objAction1 with 2-1, CurrentActions1 with 2-3, currentActions1 with 2-4, CurrentActions2
      // with 2-5, currentActions2 with 2-6, CurrentActions3 with 3-1, currentActions3 with 3-2,
      // CurrentActions4 with 3-3, currentActions4 with 3-4, CurrentActions5 with 3-5,
      // optionalActions1 with 3-6, currentActions5 with 3-7 and CurrentActions6 with 23-4.
      OptionalActions objAction1 = new OptionalActions(objList9);
      OptionalActions CurrentActions1 = new OptionalActions(objList10, batch2_3Flags, lstResizes1);
      // WallNumber is set only on the batch 2-3 actions; no other actions object gets a value from
      // this method.
      CurrentActions1.WallNumber = 1;
      OptionalActions currentActions1 = new OptionalActions(batch2_4Flags, lstResizes2);
      OptionalActions CurrentActions2 = new OptionalActions(lstResizes3);
      OptionalActions currentActions2 = new OptionalActions(batch2_6Flags, lstResizes4);
      OptionalActions CurrentActions3 = new OptionalActions(lstResizes5);
      OptionalActions currentActions3 = new OptionalActions(lstResizes6);
      OptionalActions CurrentActions4 = new OptionalActions(objList11, batch3_3Flags);
      OptionalActions currentActions4 = new OptionalActions(batch3_4Flags, lstResizes7);
      OptionalActions CurrentActions5 = new OptionalActions(batch3_5Flags, lstResizes8);
      OptionalActions optionalActions1 = new OptionalActions(lstResizes9);
      OptionalActions currentActions5 = new OptionalActions(batch3_7Flags, lstResizes10);
      // Only the batch 3-7 actions carry SludgerData, built from nine ints passed as they stand.
      currentActions5.SludgerData = new SludgerData(14, 6, 7, 8, 9, 10, 11, 12, 13);
      OptionalActions CurrentActions6 = new OptionalActions(batch23_4Flags, lstResizes11);
      // Active colours apply only to batch 2-1. Key 712 maps to an ActiveColor with 125 and the
      // values 48 to 63 ascending, and key 772 to one with 126 and the same sixteen values
      // descending. The dictionary has to be attached before the batch 2-1 decode call below,
      // because that call receives objAction1 as it is at that moment.
      Dictionary<int, IList<ActiveColor>> dctLstActiveColors1 = new Dictionary<int, IList<ActiveColor>>();
      IList<ActiveColor> objList12 = new List<ActiveColor>()
      {
        new ActiveColor(125, new List<int>()
        {
          48,
          49,
          50,
          51,
          52,
          53,
          54,
          55,
          56,
          57,
          58,
          59,
          60,
          61,
          62,
          63
        })
      };
      dctLstActiveColors1.Add(712, objList12);
      IList<ActiveColor> objList13 = new List<ActiveColor>()
      {
        new ActiveColor(126, new List<int>()
        {
          63,
          62,
          61,
          60,
          59,
          58,
          57,
          56,
          55,
          54,
          53,
          52,
          51,
          50,
          49,
          48
        })
      };
      dctLstActiveColors1.Add(772, objList13);
      objAction1.DctLstActiveColors = dctLstActiveColors1;
      // Each CompiledSprite call takes a file-name pattern with a {0} slot, the batch slice, a
      // colour-table list, the batch's palette indexes and, except for batch 2-2, an actions
      // object. Every batch here uses colorTables from the first array.
      IList<Asset> objList14 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", batch2_1Data, colorTables, batch2_1PaletteIndexes, objAction1);
      IList<Asset> objList15 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", batch2_2Data, colorTables, batch2_2PaletteIndexes);
      IList<Asset> objList16 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", batch2_3Data, colorTables, batch2_3PaletteIndexes, CurrentActions1);
      IList<Asset> objList17 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", batch2_4Data, colorTables, batch2_4PaletteIndexes, currentActions1);
      IList<Asset> objList18 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", batch2_5Data, colorTables, batch2_5PaletteIndexes, CurrentActions2);
      IList<Asset> objList19 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", batch2_6Data, colorTables, batch2_6PaletteIndexes, currentActions2);
      IList<Asset> objList20 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", batch3_1Data, colorTables, batch3_1PaletteIndexes, CurrentActions3);
      IList<Asset> objList21 = Decode.CompiledSprite("batch 3-2 - {0}.bmp", batch3_2Data, colorTables, batch3_2PaletteIndexes, currentActions3);
      IList<Asset> objList22 = Decode.CompiledSprite("batch 3-3 - {0}.bmp", batch3_3Data, colorTables, batch3_3PaletteIndexes, CurrentActions4);
      IList<Asset> objList23 = Decode.CompiledSprite("batch 3-4 - {0}.bmp", batch3_4Data, colorTables, batch3_4PaletteIndexes, currentActions4);
      IList<Asset> objList24 = Decode.CompiledSprite("batch 3-5 - {0}.bmp", batch3_5Data, colorTables, batch3_5PaletteIndexes, CurrentActions5);
      IList<Asset> objList25 = Decode.CompiledSprite("batch 3-6 - {0}.bmp", batch3_6Data, colorTables, batch3_6PaletteIndexes, optionalActions1);
      IList<Asset> objList26 = Decode.CompiledSprite("batch 3-7 - {0}.bmp", batch3_7Data, colorTables, batch3_7PaletteIndexes, currentActions5);
      // Batch 23-4 is the only batch decoded with colorTables2, the tables read from the second
      // array's entry 0.
      IList<Asset> objList27 = Decode.CompiledSprite("batch 23-4 - {0}.bmp", batch23_4Data, colorTables2, batch23_4PaletteIndexes, CurrentActions6);
      // Single images go through Decode.CLUT with two size values and one colour table. img1_1
      // uses 320 and 21 with table 0, matching its 6720-byte slice.
      Sprite sprite1 = Decode.CLUT(img1_1Data, 320, 21, colorTables[0]);
      // img2_1 to img2_10 all use 10 and 12 with table 0, matching their 120-byte slices.
      Sprite sprite2 = Decode.CLUT(img2_1Data, 10, 12, colorTables[0]);
      Sprite sprite3 = Decode.CLUT(img2_2Data, 10, 12, colorTables[0]);
      Sprite sprite4 = Decode.CLUT(img2_3Data, 10, 12, colorTables[0]);
      Sprite sprite5 = Decode.CLUT(img2_4Data, 10, 12, colorTables[0]);
      Sprite sprite6 = Decode.CLUT(img2_5Data, 10, 12, colorTables[0]);
      Sprite sprite7 = Decode.CLUT(img2_6Data, 10, 12, colorTables[0]);
      Sprite sprite8 = Decode.CLUT(img2_7Data, 10, 12, colorTables[0]);
      Sprite sprite9 = Decode.CLUT(img2_8Data, 10, 12, colorTables[0]);
      Sprite sprite10 = Decode.CLUT(img2_9Data, 10, 12, colorTables[0]);
      Sprite sprite11 = Decode.CLUT(img2_10Data, 10, 12, colorTables[0]);
      // img2_14 to img2_17 differ from img2_1 to img2_10 only by the extra ImgResize(0, -1, 0, 0)
      // passed to CLUT.
      Sprite sprite12 = Decode.CLUT(img2_14Data, 10, 12, colorTables[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite13 = Decode.CLUT(img2_15Data, 10, 12, colorTables[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite14 = Decode.CLUT(img2_16Data, 10, 12, colorTables[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite15 = Decode.CLUT(img2_17Data, 10, 12, colorTables[0], new ImgResize(0, -1, 0, 0));
      // The entry 3 images use the second colour table. The 1600-byte slices pass 80 and 0, and
      // the 400-byte ones from img3_17 on pass 20 and 0.
      Sprite sprite16 = Decode.CLUT(img3_1Data, 80, 0, colorTables[1]);
      Sprite sprite17 = Decode.CLUT(img3_2Data, 80, 0, colorTables[1]);
      Sprite sprite18 = Decode.CLUT(img3_3Data, 80, 0, colorTables[1]);
      Sprite sprite19 = Decode.CLUT(img3_4Data, 80, 0, colorTables[1]);
      Sprite sprite20 = Decode.CLUT(img3_5Data, 80, 0, colorTables[1]);
      Sprite sprite21 = Decode.CLUT(img3_6Data, 80, 0, colorTables[1]);
      Sprite sprite22 = Decode.CLUT(img3_7Data, 80, 0, colorTables[1]);
      Sprite sprite23 = Decode.CLUT(img3_8Data, 80, 0, colorTables[1]);
      Sprite sprite24 = Decode.CLUT(img3_9Data, 80, 0, colorTables[1]);
      Sprite sprite25 = Decode.CLUT(img3_10Data, 80, 0, colorTables[1]);
      Sprite sprite26 = Decode.CLUT(img3_11Data, 80, 0, colorTables[1]);
      Sprite sprite27 = Decode.CLUT(img3_12Data, 80, 0, colorTables[1]);
      Sprite sprite28 = Decode.CLUT(img3_13Data, 80, 0, colorTables[1]);
      Sprite sprite29 = Decode.CLUT(img3_14Data, 80, 0, colorTables[1]);
      Sprite sprite30 = Decode.CLUT(img3_15Data, 80, 0, colorTables[1]);
      Sprite sprite31 = Decode.CLUT(img3_16Data, 80, 0, colorTables[1]);
      Sprite sprite32 = Decode.CLUT(img3_17Data, 20, 0, colorTables[1]);
      Sprite sprite33 = Decode.CLUT(img3_18Data, 20, 0, colorTables[1]);
      Sprite sprite34 = Decode.CLUT(img3_19Data, 20, 0, colorTables[1]);
      Sprite sprite35 = Decode.CLUT(img3_20Data, 20, 0, colorTables[1]);
      Sprite sprite36 = Decode.CLUT(img3_21Data, 20, 0, colorTables[1]);
      Sprite sprite37 = Decode.CLUT(img3_22Data, 20, 0, colorTables[1]);
      Sprite sprite38 = Decode.CLUT(img3_23Data, 20, 0, colorTables[1]);
      Sprite sprite39 = Decode.CLUT(img3_24Data, 20, 0, colorTables[1]);
      Sprite sprite40 = Decode.CLUT(img3_25Data, 20, 0, colorTables[1]);
      // Entry 4 is decoded as sound into assets named from the "sfx4 - {0}.wav" pattern.
      IList<Asset> objList28 = Decode.CompressedSound(soundData, "sfx4 - {0}.wav");
      // Assembly starts only after every decode has run, so an exception in any decode leaves the
      // method without returning a partial list. The single-image names are fixed strings,
      // independent of fileName.
      IList<Asset> assets = new List<Asset>();
      // The output order is: img1_1, img2_1 to img2_10, img2_14 to img2_17, batches 2-1 to 2-6,
      // img3_1 to img3_25, batches 3-1 to 3-7, the sounds, then batch 23-4.
      assets.Add(new Asset("img1_1.bmp", sprite1));
      assets.Add(new Asset("img2_1.bmp", sprite2));
      assets.Add(new Asset("img2_2.bmp", sprite3));
      assets.Add(new Asset("img2_3.bmp", sprite4));
      assets.Add(new Asset("img2_4.bmp", sprite5));
      assets.Add(new Asset("img2_5.bmp", sprite6));
      assets.Add(new Asset("img2_6.bmp", sprite7));
      assets.Add(new Asset("img2_7.bmp", sprite8));
      assets.Add(new Asset("img2_8.bmp", sprite9));
      assets.Add(new Asset("img2_9.bmp", sprite10));
      assets.Add(new Asset("img2_10.bmp", sprite11));
      assets.Add(new Asset("img2_14.bmp", sprite12));
      assets.Add(new Asset("img2_15.bmp", sprite13));
      assets.Add(new Asset("img2_16.bmp", sprite14));
      assets.Add(new Asset("img2_17.bmp", sprite15));
      // Batch results are appended in full, keeping the order CompiledSprite produced within each
      // batch.
      foreach (Asset asset in objList14)
        assets.Add(asset);
      foreach (Asset asset in objList15)
        assets.Add(asset);
      foreach (Asset asset in objList16)
        assets.Add(asset);
      foreach (Asset asset in objList17)
        assets.Add(asset);
      foreach (Asset asset in objList18)
        assets.Add(asset);
      foreach (Asset asset in objList19)
        assets.Add(asset);
      // The entry 3 single images are placed between the entry 2 batches and the entry 3 batches,
      // not next to the other single images.
      assets.Add(new Asset("img3_1.bmp", sprite16));
      assets.Add(new Asset("img3_2.bmp", sprite17));
      assets.Add(new Asset("img3_3.bmp", sprite18));
      assets.Add(new Asset("img3_4.bmp", sprite19));
      assets.Add(new Asset("img3_5.bmp", sprite20));
      assets.Add(new Asset("img3_6.bmp", sprite21));
      assets.Add(new Asset("img3_7.bmp", sprite22));
      assets.Add(new Asset("img3_8.bmp", sprite23));
      assets.Add(new Asset("img3_9.bmp", sprite24));
      assets.Add(new Asset("img3_10.bmp", sprite25));
      assets.Add(new Asset("img3_11.bmp", sprite26));
      assets.Add(new Asset("img3_12.bmp", sprite27));
      assets.Add(new Asset("img3_13.bmp", sprite28));
      assets.Add(new Asset("img3_14.bmp", sprite29));
      assets.Add(new Asset("img3_15.bmp", sprite30));
      assets.Add(new Asset("img3_16.bmp", sprite31));
      assets.Add(new Asset("img3_17.bmp", sprite32));
      assets.Add(new Asset("img3_18.bmp", sprite33));
      assets.Add(new Asset("img3_19.bmp", sprite34));
      assets.Add(new Asset("img3_20.bmp", sprite35));
      assets.Add(new Asset("img3_21.bmp", sprite36));
      assets.Add(new Asset("img3_22.bmp", sprite37));
      assets.Add(new Asset("img3_23.bmp", sprite38));
      assets.Add(new Asset("img3_24.bmp", sprite39));
      assets.Add(new Asset("img3_25.bmp", sprite40));
      foreach (Asset asset in objList20)
        assets.Add(asset);
      foreach (Asset asset in objList21)
        assets.Add(asset);
      foreach (Asset asset in objList22)
        assets.Add(asset);
      foreach (Asset asset in objList23)
        assets.Add(asset);
      foreach (Asset asset in objList24)
        assets.Add(asset);
      foreach (Asset asset in objList25)
        assets.Add(asset);
      foreach (Asset asset in objList26)
        assets.Add(asset);
      // The sounds go in before batch 23-4 even though 23-4 was decoded earlier; the output order
      // follows these loops, not the order of the decode calls.
      foreach (Asset asset in objList28)
        assets.Add(asset);
      foreach (Asset asset in objList27)
        assets.Add(asset);
      // The returned list is newly built here; adding to or removing from it does not touch the
      // per-batch lists it was filled from.
      return assets;
    }
  }
}
