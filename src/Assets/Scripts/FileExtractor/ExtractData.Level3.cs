/*
 * Turns two sector-based input buffers into a flat list of named image and sound assets for one
 * level. Each buffer first goes through Functions.GetSectorsData. A small table at its start then
 * becomes [start, size] pairs for entries aligned to 2048 bytes. Hard-coded offsets inside those
 * entries cut out raw picture blocks, a palette block per buffer and one sound block. Literal flag
 * lists, palette-index lists, resize lists, a sprite concatenation layout and colour-cycle tables
 * are bundled into OptionalActions objects and passed with the picture blocks to
 * Decode.CompiledSprite; smaller blocks go to Decode.CLUT and the sound block to
 * Decode.CompressedSound, and everything is appended to the result in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
	public partial class ExtractData
	{
		/// <summary>
		/// Both byte arrays must already hold this layout: fileData needs at least five table
		/// entries (sizes1[0] to sizes1[4] are indexed) and fileData2 at least four (sizes2[0] and
		/// sizes2[3]). Fewer entries make the list indexing throw ArgumentOutOfRangeException, and
		/// an entry shorter than the hard-coded offsets below leaves GetNBytes reading past it.
		/// </summary>
		public static IList<Asset> Level3(string fileName, byte[] fileData, byte[] fileData2)
		{
			// The parameters are overwritten with the GetSectorsData results, so every offset
			// below is measured in the returned arrays and not in the bytes the caller passed in.
			fileData = Functions.GetSectorsData(fileData);
			fileData2 = Functions.GetSectorsData(fileData2);

			// The table header is a 2-byte entry count at offset 0, followed by one 4-byte size
			// per entry starting at offset 2; entry i's size sits at i * 4 + 2.
			int entries = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> sizes1 = new List<IList<int>>();
			// The first entry's data starts at 2048, one block past the table. If the count is 0,
			// sizes1 stays empty and the later sizes1[0] lookup throws.
			int startIndex = 2048;
			for (int i = 0; i < entries; i++)
			{
				int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
				IList<int> sizeItem = new List<int>();
				// Each sizeItem is [start, rawSize]: index 0 is the offset later added to in-entry
				// offsets, and index 1 is the raw size used as the end bound for the "rest of
				// entry" reads further down.
				sizeItem.Add(startIndex);
				sizeItem.Add(size);
				sizes1.Add(sizeItem);
				// The size is rounded up to the next multiple of 2048 only after the raw value has
				// been stored. For example, size 5000 gives 5000 % 2048 = 904, so 1144 is added to
				// reach 6144, and the next entry starts at 2048 + 6144 = 8192. An exact multiple
				// such as 4096 is left unchanged.
				if (size % 2048 > 0)
				{
					size += 2048 - (size % 2048);
				}

				// startIndex accumulates the padded sizes, so each entry's start depends on every
				// earlier entry's size. A wrong size anywhere in the table shifts all later
				// starts.
				startIndex += size;
			}

			// The same table walk is repeated for the second buffer into sizes2. startIndex is
			// reset to 2048 first, because its value left over from the first loop would offset
			// every entry.
			int entries2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
			IList<IList<int>> sizes2 = new List<IList<int>>();
			startIndex = 2048;
			for (int i = 0; i < entries2; i++)
			{
				int size = Parser.ArrayToInt(Functions.GetNBytes(fileData2, i * 4 + 2, 4));
				IList<int> sizeItem = new List<int>();
				sizeItem.Add(startIndex);
				sizeItem.Add(size);
				sizes2.Add(sizeItem);
				if (size % 2048 > 0)
				{
					size += 2048 - (size % 2048);
				}

				startIndex += size;
			}

			// The palette block of both buffers is the 0x300 (768) bytes starting 120 bytes into
			// table entry 0. DataBlockToColorTables turns it into a list of colour dictionaries;
			// [0] and [1] of the first buffer's list feed the CLUT sprites below.
			IList<Dictionary<int, byte[]>> lstPaletteData0 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, sizes1[0][0] + 120, 0x300), 128, false);
			// The second buffer's palette is used only for batch 23-4, whose picture data also
			// comes from the second buffer.
			IList<Dictionary<int, byte[]>> lstPaletteData0_2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, sizes2[0][0] + 120, 0x300), 128, false);
			int index = 0;
			// 0x1A40 is 6720 bytes, equal to 320 × 21, the width and height later passed to
			// Decode.CLUT for img1_1. It is read from the very start of entry 1.
			int length = 0x1A40;
			//Pictures
			byte[] data = Functions.GetNBytes(fileData, sizes1[1][0] + index, length);
			index += length;

			// The reads for entry 2 start at 0xC08 (3080) and proceed back to back, each advancing
			// index by the length just read. Inserting, removing or resizing a read shifts every
			// later block in the entry.
			index = 0xC08;
			length = 120;
			// Ten consecutive 120-byte blocks, dataPic2 to dataPic11, cover offsets 3080 to 4280.
			// Each becomes a 10 × 12 CLUT sprite, and 10 × 12 = 120 matches the block length.
			byte[] dataPic2 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic3 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic4 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic5 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic6 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic7 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic8 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic9 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic10 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic11 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			// A 1514-byte block at 4280 becomes batch 2-1; index moves on to 5794.
			length = 1514;
			byte[] dataPic14 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 120;
			// The next three 120-byte blocks (5794 to 6154) are stepped over without being read.
			index += length;
			index += length;
			index += length;
			// Four more 120-byte blocks, dataPic15 to dataPic18, span 6154 to 6634 and become
			// img2_14 to img2_17.
			byte[] dataPic15 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic16 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic17 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			byte[] dataPic18 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			// One further 120-byte block is skipped, so the next read starts at 6754.
			index += length;
			// Variable-size compiled-sprite batches follow. Tracing index: 6754 +18438 = 25192,
			// +29510 = 54702, +11960 = 66662, +19114 = 85776, +81184 = 166960, +19986 = 186946,
			// +40270 = 227216.
			length = 18438;
			byte[] dataPic19 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 29510;
			byte[] dataPic20 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 11960;
			byte[] dataPic21 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 19114;
			byte[] dataPic22 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 81184;
			byte[] dataPic23 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 19986;
			byte[] dataPic24 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			length = 40270;
			// dataPic27 is the block at 186946 and feeds batch 2-8; dataPic26, read next, feeds
			// batch 2-9. The variables are used by these names.
			byte[] dataPic27 = Functions.GetNBytes(fileData, sizes1[2][0] + index, length);
			index += length;
			// The last block of entry 2 runs from 227216 to the entry's raw (unpadded) size, so
			// its length is sizes1[2][1] - 227216. A raw size below 227216 would give a negative
			// length.
			byte[] dataPic26 = Functions.GetNBytes(fileData, sizes1[2][0] + index, sizes1[2][1] - index);

			// Entry 3 is read from 0x1610 (5648) in the same back-to-back way. The 112912-byte
			// block that follows becomes batch 3-1 and ends at 118560.
			index = 0x1610;
			length = 112912;
			byte[] dataPic28 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			// Sixteen 1600-byte blocks, dataPic29 to dataPic44, span 118560 to 144160 and become
			// the 80-wide CLUT sprites img3_1 to img3_16.
			length = 1600;
			byte[] dataPic29 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic30 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic31 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic32 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic33 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic34 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic35 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic36 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic37 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic38 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic39 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic40 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic41 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic42 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic43 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic44 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			// Eleven 400-byte blocks, dataPic45 to dataPic55, span 144160 to 148560 and become the
			// 20-wide sprites img3_17 to img3_27.
			length = 400;
			byte[] dataPic45 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic46 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic47 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic48 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic49 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic50 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic51 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic52 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic53 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic54 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			byte[] dataPic55 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			// Two compiled-sprite batches follow: 148560 + 22518 = 171078 for batch 3-2, then
			// 171078 + 10434 = 181512 for batch 3-3.
			length = 22518;
			byte[] dataPic57 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			length = 10434;
			byte[] dataPic58 = Functions.GetNBytes(fileData, sizes1[3][0] + index, length);
			index += length;
			// The rest of entry 3, from 181512 to its raw size, is batch 3-4.
			byte[] dataPic59 = Functions.GetNBytes(fileData, sizes1[3][0] + index, sizes1[3][1] - index);

			// Only one block is taken from the second buffer's pictures: the tail of its entry 3,
			// from offset 176780 to that entry's raw size. It becomes batch 23-4.
			index = 176780;
			byte[] dataPic60 = Functions.GetNBytes(fileData2, sizes2[3][0] + index, sizes2[3][1] - index);

			//Sounds
			byte[] dataSnd = Functions.GetNBytes(fileData, sizes1[4][0], sizes1[4][1]);

			// The flag lists are sized with an inclusive upper bound, so this one has 101 slots (0
			// to 100). Every index set below must stay within that range, or the assignment
			// throws. The listed rows are true and all others false; it is paired with lstResize4
			// for batch 2-6.
			IList<bool> lstBatch2_6Flags = new List<bool>();
			for (int i = 0; i <= 100; i++)
			{
				lstBatch2_6Flags.Add(false);
			}
			// The three foreach blocks only add true values. An index that appears in more than
			// one set (none do here) would simply stay true.
			foreach (int rowIndex in new List<int> { 12, 29, 37, 68, 81, 83, 85, 87, 89, 91, 93, 95, 97 })
			{
				lstBatch2_6Flags[rowIndex] = true;
			}
			foreach (int rowIndex in new List<int> { 0, 1, 2, 3 })
			{
				lstBatch2_6Flags[rowIndex] = true;
			}
			foreach (int rowIndex in new List<int> { 45, 47, 49, 51, 53, 55, 57 })
			{
				lstBatch2_6Flags[rowIndex] = true;
			}

			// 21 slots (0 to 20); the odd rows 1 to 15 are true. It is paired with lstResize5 for
			// batch 2-7.
			IList<bool> lstBatch2_7Flags = new List<bool>();
			for (int i = 0; i <= 20; i++)
			{
				lstBatch2_7Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 1, 3, 5, 7, 9, 11, 13, 15 })
			{
				lstBatch2_7Flags[rowIndex] = true;
			}

			// 101 slots; rows 0, 6, 16, 27 and 28 are true. It is paired with lstResize6 for batch
			// 2-8.
			IList<bool> lstBatch2_8Flags = new List<bool>();
			for (int i = 0; i <= 100; i++)
			{
				lstBatch2_8Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 0, 6, 16, 27, 28 })
			{
				lstBatch2_8Flags[rowIndex] = true;
			}

			// 31 slots, so 29 is the highest usable row. It is paired with lstResize7 for batch
			// 2-9.
			IList<bool> lstBatch2_9Flags = new List<bool>();
			for (int i = 0; i <= 30; i++)
			{
				lstBatch2_9Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 0, 1, 2, 15, 29 })
			{
				lstBatch2_9Flags[rowIndex] = true;
			}

			// 41 slots; row 17 is listed first but order does not matter, since each listed row is
			// just set to true. It is paired with lstResize8 for batch 3-2.
			IList<bool> lstBatch3_2Flags = new List<bool>();
			for (int i = 0; i <= 40; i++)
			{
				lstBatch3_2Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 17, 0, 2, 4, 6, 8, 10, 12, 14, 16 })
			{
				lstBatch3_2Flags[rowIndex] = true;
			}

			// 71 slots with ten rows set. It is paired with lstResize10 for batch 3-4 via ao15.
			IList<bool> lstBatch3_4Flags = new List<bool>();
			for (int i = 0; i <= 70; i++)
			{
				lstBatch3_4Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 0, 1, 6, 7, 24, 41, 43, 45, 60, 64 })
			{
				lstBatch3_4Flags[rowIndex] = true;
			}

			// 201 slots (0 to 200). The set below covers 0 to 19, the odd rows 21 to 37, and 39 to
			// 200. The rows left false are therefore the ten even values 20, 22, … 38. It is
			// paired with lstResize11 for batch 23-4.
			IList<bool> lstBatch23_4Flags = new List<bool>();
			for (int i = 0; i <= 200; i++)
			{
				lstBatch23_4Flags.Add(false);
			}
			foreach (int rowIndex in new List<int> { 21, 23, 25, 27, 29, 31, 33, 35, 37, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 134, 135, 136, 137, 138, 139, 140, 141, 142, 143, 144, 145, 146, 147, 148, 149, 150, 151, 152, 153, 154, 155, 156, 157, 158, 159, 160, 161, 162, 163, 164, 165, 166, 167, 168, 169, 170, 171, 172, 173, 174, 175, 176, 177, 178, 179, 180, 181, 182, 183, 184, 185, 186, 187, 188, 189, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199, 200 })
			{
				lstBatch23_4Flags[rowIndex] = true;
			}

			//rows15-22 width&height
			IList<int> lstBatch2_1PaletteIndexes = new List<int>();
			// Each palette-index list has one entry per slot, sized by the inclusive bound: 11,
			// 21, 31, 21, 16, 81, 101, 601, 251, 1101, 201, 201, 601 and 11 entries in the order
			// declared. All lists hold 0 except the batch 3-1 list.
			for (int i = 0; i <= 10; i++)
			{
				lstBatch2_1PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_2PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++)
			{
				lstBatch2_2PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_3PaletteIndexes = new List<int>();
			for (int i = 0; i <= 30; i++)
			{
				lstBatch2_3PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_4PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++)
			{
				lstBatch2_4PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_5PaletteIndexes = new List<int>();
			for (int i = 0; i <= 15; i++)
			{
				lstBatch2_5PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_6PaletteIndexes = new List<int>();
			for (int i = 0; i <= 80; i++)
			{
				lstBatch2_6PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_7PaletteIndexes = new List<int>();
			for (int i = 0; i <= 100; i++)
			{
				lstBatch2_7PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_8PaletteIndexes = new List<int>();
			for (int i = 0; i <= 600; i++)
			{
				lstBatch2_8PaletteIndexes.Add(0);
			}
			IList<int> lstBatch2_9PaletteIndexes = new List<int>();
			for (int i = 0; i <= 250; i++)
			{
				lstBatch2_9PaletteIndexes.Add(0);
			}
			// This list alone is filled with 1 rather than 0, across 1101 entries. 1 is also the
			// lstPaletteData0 index used for the img3 CLUT sprites below.
			IList<int> lstBatch3_1PaletteIndexes = new List<int>();
			for (int i = 0; i <= 1100; i++)
			{
				lstBatch3_1PaletteIndexes.Add(1);
			}
			IList<int> lstBatch3_2PaletteIndexes = new List<int>();
			for (int i = 0; i <= 200; i++)
			{
				lstBatch3_2PaletteIndexes.Add(0);
			}
			IList<int> lstBatch3_3PaletteIndexes = new List<int>();
			for (int i = 0; i <= 200; i++)
			{
				lstBatch3_3PaletteIndexes.Add(0);
			}
			IList<int> lstBatch3_4PaletteIndexes = new List<int>();
			for (int i = 0; i <= 600; i++)
			{
				lstBatch3_4PaletteIndexes.Add(0);
			}
			IList<int> lstBatch23_4PaletteIndexes = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				lstBatch23_4PaletteIndexes.Add(0);
			}

			// The concatenation layout holds a single entry and is used only by batch 3-1, through
			// ao10_0.
			IList<SpriteConcatenationData> lstRows10_0_2_0 = new List<SpriteConcatenationData>();

			// Mode is set to 'V'. LstNrSprites and LstDimensions are extended in step, so position
			// i in one matches position i in the other.
			SpriteConcatenationData data1 = new SpriteConcatenationData
			{
				Mode = 'V'
			};
			// Positions 0 to 270 (271 of them) get 4 sprites of 20 × 20 each.
			for (int i = 0; i <= 270; i++)
			{
				data1.LstNrSprites.Add(4);
				data1.LstDimensions.Add(new List<int> { 20, 20 });
			}
			// Positions 271 to 500 (230 of them) get 1 sprite of 46 × 16, for 501 positions in
			// all. Changing either loop bound moves the split between the two shapes.
			for (int i = 271; i <= 500; i++)
			{
				data1.LstNrSprites.Add(1);
				data1.LstDimensions.Add(new List<int> { 46, 16 });
			}

			lstRows10_0_2_0.Add(data1);

			// Each resize list supplies ImgResize values with four integers, some parameterless,
			// for one compiled-sprite batch. The pairing is set in the OptionalActions
			// constructors below: lstResize0 to lstResize3 go to batches 2-2 to 2-5 and lstResize4
			// to lstResize7 to batches 2-6 to 2-9. lstResize8, lstResize9, lstResize10 and
			// lstResize11 go to batches 3-2, 3-3, 3-4 and 23-4.
			IList<ImgResize> lstResize0 = new List<ImgResize>
			{
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0)
			};
			// The values differ per position, so reordering the entries changes which sprite each
			// one is applied to.
			IList<ImgResize> lstResize1 = new List<ImgResize>
			{
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 5, 1, 0),
				new ImgResize(0, 1, 6, 0),
				new ImgResize(0, 0, 11, 0),
				new ImgResize(0, 1, 7, 0),
				new ImgResize(0, 5, 3, 0),
				new ImgResize(0, 6, 1, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 6, 0),
				new ImgResize(0, 0, 11, 0),
				new ImgResize(0, 1, 7, 0),
				new ImgResize(0, 5, 3, 0),
				new ImgResize(0, 4, 1, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 5, 0, 0)
			};
			IList<ImgResize> lstResize2 = new List<ImgResize>
			{
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 4,0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 13, 0, 0)
			};
			IList<ImgResize> lstResize3 = new List<ImgResize>
			{
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(),
				new ImgResize(),
				new ImgResize()
			};
			// This list mixes negative first and fourth values, such as (-14, 0, 0, -15), with
			// positive second and third values, in the same positional order as the batch 2-6
			// flags paired with it.
			IList<ImgResize> lstResize4 = new List<ImgResize>
			{
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 5, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 4, 9, 0),
				new ImgResize(0, 3, 7, 0),
				new ImgResize(0, 2, 5, 0),
				new ImgResize(0, 1, 3, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 2, 1, 0),
				new ImgResize(0, 3, 3, 0),
				new ImgResize(0, 4, 2, 0),
				new ImgResize(0, 3, 5, 0),
				new ImgResize(0, 2, 5, 0),
				new ImgResize(0, 1, 4, 0),
				new ImgResize(0, 2, 5, 0),
				new ImgResize(0, 3, 7, 0),
				new ImgResize(0, 4, 9, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 2, 0),
				new ImgResize(0, 0, 2, 0),
				new ImgResize(0, 0, 2, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(-14, 0, 0, -15),
				new ImgResize(-7, 0, 0, -16),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(-11, 0, 0, -9),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 9, 0, 0),
				new ImgResize(0, 9, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 3, 2, 0),
				new ImgResize(0, 5, 3, 0),
				new ImgResize(0, 3, 5, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 2, 2, 0),
				new ImgResize(0, 3, 3, 0),
				new ImgResize(0, 2, 5, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 3, 2, 0),
				new ImgResize(0, 3, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 4, 0, 0)
			};
			IList<ImgResize> lstResize5 = new List<ImgResize>
			{
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0)
			};
			// The first four entries have negative first values (-21, -29, -18, -10); the rest
			// only touch the second value, if anything.
			IList<ImgResize> lstResize6 = new List<ImgResize>
			{
				new ImgResize(-21, 0, 0, 0),
				new ImgResize(-29, 0, 0, 0),
				new ImgResize(-18, 0, 0, 0),
				new ImgResize(-10, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 4, 0, 0),
				new ImgResize(0, 6, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0)
			};
			// Entries 12 to 21 set all four values; the last three have only a negative fourth
			// value.
			IList<ImgResize> lstResize7 = new List<ImgResize>
			{
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(2, 3, 4, 2),
				new ImgResize(2, 4, 2, 1),
				new ImgResize(2, 2, 2, 0),
				new ImgResize(2, 2, 8, 2),
				new ImgResize(2, 3, 3, 1),
				new ImgResize(2, 1, 5, 1),
				new ImgResize(2, 7, 3, 0),
				new ImgResize(2, 6, 2, 1),
				new ImgResize(2, 2, 2, 1),
				new ImgResize(2, 1, 6, 1),
				new ImgResize(0, 0, 0, -1),
				new ImgResize(0, 0, 0, -4),
				new ImgResize(0, 0, 0, -1)
			};
			IList<ImgResize> lstResize8 = new List<ImgResize>
			{
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 7, 0),
				new ImgResize(0, 0, 13, 0),
				new ImgResize(0, 0, 20, 0),
				new ImgResize(0, 0, 27, 0),
				new ImgResize(0, 0, 36, 0)
			};
			IList<ImgResize> lstResize9 = new List<ImgResize>
			{
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 7, 0, 0),
				new ImgResize(0, 10, 0, 0),
				new ImgResize(0, 12, 0, 0),
				new ImgResize(0, 14, 0, 0),
				new ImgResize(0, 14, 0, 0),
				new ImgResize(0, 14, 0, 0)
			};
			IList<ImgResize> lstResize10 = new List<ImgResize>
			{
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 1),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 2, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 2, 1, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 2, 0, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 2, 1, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 7, 7, 0),
				new ImgResize(0, 5, 4, 0),
				new ImgResize(0, 2, 2, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 1, 0),
				new ImgResize(0, 1, 0, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 1, 1, 0),
				new ImgResize(0, 1, 2, 0),
				new ImgResize(0, 2, 3, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0),
				new ImgResize(0, 0, 0, 0)
			};
			IList<ImgResize> lstResize11 = new List<ImgResize>
			{
				new ImgResize(0, 5, 6, 0),
				new ImgResize(0, 4, 5, 0),
				new ImgResize(0, 3, 3, 0),
				new ImgResize(0, 2, 1, 0),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize(),
				new ImgResize()
			};

			// Each OptionalActions bundles the per-batch options. Batches with no row flags pass
			// only a resize list, and ao10_0 passes only the concatenation layout. The variable
			// numbers do not match the batch numbers; for example, ao15 goes to batch 3-4 and ao21
			// to batch 23-4.
			OptionalActions ao0 = new OptionalActions(lstResize0);
			OptionalActions ao1 = new OptionalActions(lstResize1);
			OptionalActions ao2 = new OptionalActions(lstResize2);
			OptionalActions ao3 = new OptionalActions(lstResize3);
			// These constructors take the flag list before the resize list. Both are indexed per
			// batch, so they must be built for the same batch.
			OptionalActions ao4 = new OptionalActions(lstBatch2_6Flags, lstResize4);
			OptionalActions ao5 = new OptionalActions(lstBatch2_7Flags, lstResize5);
			OptionalActions ao6 = new OptionalActions(lstBatch2_8Flags, lstResize6);
			OptionalActions ao7 = new OptionalActions(lstBatch2_9Flags, lstResize7);
			// ao10_0 carries the sprite layout, and after the next block also the colour table,
			// both for batch 3-1.
			OptionalActions ao10_0 = new OptionalActions(lstRows10_0_2_0);
			OptionalActions ao8 = new OptionalActions(lstBatch3_2Flags, lstResize8);
			OptionalActions ao9 = new OptionalActions(lstResize9);
			OptionalActions ao15 = new OptionalActions(lstBatch3_4Flags, lstResize10);
			OptionalActions ao21 = new OptionalActions(lstBatch23_4Flags, lstResize11);

			// Keys 516, 520, 524, 580, 584 and 588 map to ActiveColor lists. Each ActiveColor
			// pairs a colour index with the cycle 125, 124, 79, 78, 77 rotated to start at that
			// same index.
			Dictionary<int, IList<ActiveColor>> dctLstActiveColors = new Dictionary<int, IList<ActiveColor>>();
			IList<ActiveColor> lstColors = new List<ActiveColor>();
			lstColors.Add(new ActiveColor(125, new List<int> { 125, 124, 79, 78, 77 }));
			lstColors.Add(new ActiveColor(124, new List<int> { 124, 79, 78, 77, 125 }));
			lstColors.Add(new ActiveColor(79, new List<int> { 79, 78, 77, 125, 124 }));
			lstColors.Add(new ActiveColor(78, new List<int> { 78, 77, 125, 124, 79 }));
			lstColors.Add(new ActiveColor(77, new List<int> { 77, 125, 124, 79, 78 }));
			// The three keys 516, 520 and 524 share the same list instance.
			dctLstActiveColors.Add(516, lstColors);
			dctLstActiveColors.Add(520, lstColors);
			dctLstActiveColors.Add(524, lstColors);
			// A new list instance with identical contents serves keys 580, 584 and 588, so those
			// keys do not share an object with the first three.
			lstColors = new List<ActiveColor>();
			lstColors.Add(new ActiveColor(125, new List<int> { 125, 124, 79, 78, 77 }));
			lstColors.Add(new ActiveColor(124, new List<int> { 124, 79, 78, 77, 125 }));
			lstColors.Add(new ActiveColor(79, new List<int> { 79, 78, 77, 125, 124 }));
			lstColors.Add(new ActiveColor(78, new List<int> { 78, 77, 125, 124, 79 }));
			lstColors.Add(new ActiveColor(77, new List<int> { 77, 125, 124, 79, 78 }));
			dctLstActiveColors.Add(580, lstColors);
			dctLstActiveColors.Add(584, lstColors);
			dctLstActiveColors.Add(588, lstColors);

			// The table is attached after construction and only to ao10_0, so only batch 3-1 sees
			// it.
			ao10_0.DctLstActiveColors = dctLstActiveColors;


			// The format string gets {0} filled per decoded image. Batch 2-1 is decoded without
			// OptionalActions; every other batch passes its bundle.
			IList<Asset> lstImg2_1 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", dataPic14, lstPaletteData0, lstBatch2_1PaletteIndexes);
			IList<Asset> lstImg2_2 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", dataPic19, lstPaletteData0, lstBatch2_2PaletteIndexes, ao0);
			IList<Asset> lstImg2_3 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", dataPic20, lstPaletteData0, lstBatch2_3PaletteIndexes, ao1);
			IList<Asset> lstImg2_4 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", dataPic21, lstPaletteData0, lstBatch2_4PaletteIndexes, ao2);
			IList<Asset> lstImg2_5 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", dataPic22, lstPaletteData0, lstBatch2_5PaletteIndexes, ao3);
			IList<Asset> lstImg2_6 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", dataPic23, lstPaletteData0, lstBatch2_6PaletteIndexes, ao4);
			IList<Asset> lstImg2_7 = Decode.CompiledSprite("batch 2-7 - {0}.bmp", dataPic24, lstPaletteData0, lstBatch2_7PaletteIndexes, ao5);
			IList<Asset> lstImg2_8 = Decode.CompiledSprite("batch 2-8 - {0}.bmp", dataPic27, lstPaletteData0, lstBatch2_8PaletteIndexes, ao6);
			IList<Asset> lstImg2_9 = Decode.CompiledSprite("batch 2-9 - {0}.bmp", dataPic26, lstPaletteData0, lstBatch2_9PaletteIndexes, ao7);
			// Batch 3-1 passes the all-1 palette-index list together with the concatenation layout
			// and the colour table.
			IList<Asset> lstImg3_1 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", dataPic28, lstPaletteData0, lstBatch3_1PaletteIndexes, ao10_0);
			IList<Asset> lstImg3_2 = Decode.CompiledSprite("batch 3-2 - {0}.bmp", dataPic57, lstPaletteData0, lstBatch3_2PaletteIndexes, ao8);
			IList<Asset> lstImg3_3 = Decode.CompiledSprite("batch 3-3 - {0}.bmp", dataPic58, lstPaletteData0, lstBatch3_3PaletteIndexes, ao9);
			IList<Asset> lstImg3_4 = Decode.CompiledSprite("batch 3-4 - {0}.bmp", dataPic59, lstPaletteData0, lstBatch3_4PaletteIndexes, ao15);
			// Only this batch uses the second buffer's palette and picture data.
			IList<Asset> lstImg23_4 = Decode.CompiledSprite("batch 23-4 - {0}.bmp", dataPic60, lstPaletteData0_2, lstBatch23_4PaletteIndexes, ao21);

			// The 6720-byte block from entry 1 is decoded as 320 × 21 against the first colour
			// table.
			Sprite imgICLUT = Decode.CLUT(data, 320, 21, lstPaletteData0[0]);

			// Each 120-byte block is decoded as 10 × 12 against colour table 0.
			Sprite sprite2_1 = Decode.CLUT(dataPic2, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_2 = Decode.CLUT(dataPic3, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_3 = Decode.CLUT(dataPic4, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_4 = Decode.CLUT(dataPic5, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_5 = Decode.CLUT(dataPic6, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_6 = Decode.CLUT(dataPic7, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_7 = Decode.CLUT(dataPic8, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_8 = Decode.CLUT(dataPic9, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_9 = Decode.CLUT(dataPic10, 10, 12, lstPaletteData0[0]);
			Sprite sprite2_10 = Decode.CLUT(dataPic11, 10, 12, lstPaletteData0[0]);
			// These four take an extra ImgResize(0, -1, 0, 0); the ten 10 × 12 sprites above pass
			// none.
			Sprite sprite2_14 = Decode.CLUT(dataPic15, 10, 12, lstPaletteData0[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite2_15 = Decode.CLUT(dataPic16, 10, 12, lstPaletteData0[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite2_16 = Decode.CLUT(dataPic17, 10, 12, lstPaletteData0[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite2_17 = Decode.CLUT(dataPic18, 10, 12, lstPaletteData0[0], new ImgResize(0, -1, 0, 0));

			// The img3 sprites use colour table 1 and pass 0 as the second size argument. The
			// first argument is 80 for the 1600-byte blocks.
			Sprite sprite3_1 = Decode.CLUT(dataPic29, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_2 = Decode.CLUT(dataPic30, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_3 = Decode.CLUT(dataPic31, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_4 = Decode.CLUT(dataPic32, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_5 = Decode.CLUT(dataPic33, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_6 = Decode.CLUT(dataPic34, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_7 = Decode.CLUT(dataPic35, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_8 = Decode.CLUT(dataPic36, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_9 = Decode.CLUT(dataPic37, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_10 = Decode.CLUT(dataPic38, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_11 = Decode.CLUT(dataPic39, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_12 = Decode.CLUT(dataPic40, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_13 = Decode.CLUT(dataPic41, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_14 = Decode.CLUT(dataPic42, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_15 = Decode.CLUT(dataPic43, 80, 0, lstPaletteData0[1]);
			Sprite sprite3_16 = Decode.CLUT(dataPic44, 80, 0, lstPaletteData0[1]);
			// The 400-byte blocks are passed 20 instead of 80.
			Sprite sprite3_17 = Decode.CLUT(dataPic45, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_18 = Decode.CLUT(dataPic46, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_19 = Decode.CLUT(dataPic47, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_20 = Decode.CLUT(dataPic48, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_21 = Decode.CLUT(dataPic49, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_22 = Decode.CLUT(dataPic50, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_23 = Decode.CLUT(dataPic51, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_24 = Decode.CLUT(dataPic52, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_25 = Decode.CLUT(dataPic53, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_26 = Decode.CLUT(dataPic54, 20, 0, lstPaletteData0[1]);
			Sprite sprite3_27 = Decode.CLUT(dataPic55, 20, 0, lstPaletteData0[1]);

			// The sound block gives a list of assets named from "sfx4 - {0}.wav".
			IList<Asset> lsSound4 = Decode.CompressedSound(dataSnd, "sfx4 - {0}.wav");

			// Assets are appended in a fixed order: img1_1, img2_1 to img2_10 and img2_14 to
			// img2_17, batches 2-1 to 2-9, img3_1 to img3_27, batches 3-1 to 3-4, the sounds, and
			// last batch 23-4.
			IList<Asset> lstAssets = new List<Asset>();
			lstAssets.Add(new Asset("img1_1.bmp", imgICLUT));

			// The names img2_11 to img2_13 are never produced; the sprites decoded from dataPic15
			// to dataPic18 are stored as img2_14 to img2_17.
			lstAssets.Add(new Asset("img2_1.bmp", sprite2_1));
			lstAssets.Add(new Asset("img2_2.bmp", sprite2_2));
			lstAssets.Add(new Asset("img2_3.bmp", sprite2_3));
			lstAssets.Add(new Asset("img2_4.bmp", sprite2_4));
			lstAssets.Add(new Asset("img2_5.bmp", sprite2_5));
			lstAssets.Add(new Asset("img2_6.bmp", sprite2_6));
			lstAssets.Add(new Asset("img2_7.bmp", sprite2_7));
			lstAssets.Add(new Asset("img2_8.bmp", sprite2_8));
			lstAssets.Add(new Asset("img2_9.bmp", sprite2_9));
			lstAssets.Add(new Asset("img2_10.bmp", sprite2_10));
			lstAssets.Add(new Asset("img2_14.bmp", sprite2_14));
			lstAssets.Add(new Asset("img2_15.bmp", sprite2_15));
			lstAssets.Add(new Asset("img2_16.bmp", sprite2_16));
			lstAssets.Add(new Asset("img2_17.bmp", sprite2_17));

			// Each decoded batch is copied element by element into the single result list, keeping
			// the batch's own order.
			foreach (Asset asset in lstImg2_1)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_2)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_3)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_4)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_5)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_6)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_7)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_8)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg2_9)
			{
				lstAssets.Add(asset);
			}

			//Img3
			lstAssets.Add(new Asset("img3_1.bmp", sprite3_1));
			lstAssets.Add(new Asset("img3_2.bmp", sprite3_2));
			lstAssets.Add(new Asset("img3_3.bmp", sprite3_3));
			lstAssets.Add(new Asset("img3_4.bmp", sprite3_4));
			lstAssets.Add(new Asset("img3_5.bmp", sprite3_5));
			lstAssets.Add(new Asset("img3_6.bmp", sprite3_6));
			lstAssets.Add(new Asset("img3_7.bmp", sprite3_7));
			lstAssets.Add(new Asset("img3_8.bmp", sprite3_8));
			lstAssets.Add(new Asset("img3_9.bmp", sprite3_9));
			lstAssets.Add(new Asset("img3_10.bmp", sprite3_10));
			lstAssets.Add(new Asset("img3_11.bmp", sprite3_11));
			lstAssets.Add(new Asset("img3_12.bmp", sprite3_12));
			lstAssets.Add(new Asset("img3_13.bmp", sprite3_13));
			lstAssets.Add(new Asset("img3_14.bmp", sprite3_14));
			lstAssets.Add(new Asset("img3_15.bmp", sprite3_15));
			lstAssets.Add(new Asset("img3_16.bmp", sprite3_16));
			lstAssets.Add(new Asset("img3_17.bmp", sprite3_17));
			lstAssets.Add(new Asset("img3_18.bmp", sprite3_18));
			lstAssets.Add(new Asset("img3_19.bmp", sprite3_19));
			lstAssets.Add(new Asset("img3_20.bmp", sprite3_20));
			lstAssets.Add(new Asset("img3_21.bmp", sprite3_21));
			lstAssets.Add(new Asset("img3_22.bmp", sprite3_22));
			lstAssets.Add(new Asset("img3_23.bmp", sprite3_23));
			lstAssets.Add(new Asset("img3_24.bmp", sprite3_24));
			lstAssets.Add(new Asset("img3_25.bmp", sprite3_25));
			lstAssets.Add(new Asset("img3_26.bmp", sprite3_26));
			lstAssets.Add(new Asset("img3_27.bmp", sprite3_27));

			// The img3 compiled-sprite batches follow the single img3 sprites, in batch order 3-1
			// to 3-4.
			foreach (Asset asset in lstImg3_1)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg3_2)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg3_3)
			{
				lstAssets.Add(asset);
			}
			foreach (Asset asset in lstImg3_4)
			{
				lstAssets.Add(asset);
			}

			// The sounds come before batch 23-4, so the second buffer's images are the last items.
			foreach (Asset asset in lsSound4)
			{
				lstAssets.Add(asset);
			}

			foreach (Asset asset in lstImg23_4)
			{
				lstAssets.Add(asset);
			}

			// The list is freshly built here and holds the decoded assets only; fileName is not
			// read anywhere in the method.
			return lstAssets;
		}
	}
}
