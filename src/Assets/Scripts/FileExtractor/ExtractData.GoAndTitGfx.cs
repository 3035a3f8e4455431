/*
 * Extracts sprite batches and full-screen images from sector-based archive files. Each method
 * first passes the raw bytes through Functions.GetSectorsData. It then builds an entry table of
 * offset and stored size from a 2048-byte header and slices palette, image and sprite data out of
 * those entries at fixed offsets. Sprite batches go to Decode.CompiledSprite together with
 * per-index flags, palette indexes and ImgResize lists wrapped in OptionalActions. Plain images go
 * through Decode.CLUT with a single color table. All results are gathered into one list of Asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
	public partial class ExtractData
	{
		/// <summary>
		/// Reads entries 0 to 3 of the table: a palette block, a background image and two sprite
		/// batches. The header must declare at least four entries, otherwise indexing entries
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static IList<Asset> Go_gfx(string fileName, byte[] fileData)
		{
			// Every offset below is measured in the data returned here, not in the raw file bytes.
			fileData = Functions.GetSectorsData(fileData);
			// The first two bytes hold the number of entries. Their sizes follow as 4-byte values,
			// so the table fits inside the 2048-byte header only while the count stays small.
			int entryCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> entries = new List<IList<int>>();
			// Entry data begins after the 2048-byte header, so the first entry always starts at
			// offset 2048.
			int offset = 2048;
			for (int i = 0; i < entryCount; i++)
			{
				// The size for entry i sits at 2 + 4i, so entry 0 uses bytes 2–5 and entry 1 uses
				// bytes 6–9.
				int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
				IList<int> entry = new List<int>();
				entry.Add(offset);
				entry.Add(size);
				// The stored size is the unpadded one, because the rounding below happens after it
				// is added.
				entries.Add(entry);
				// Rounds the size up to the next multiple of 2048 so the next entry starts on a
				// 2048 boundary. For example, a size of 5000 leaves 904, adds 1144 and becomes
				// 6144, so the next entry starts at 2048 + 6144 = 8192. Exact multiples are left
				// unchanged.
				if (size % 2048 > 0)
				{
					size += 2048 - size % 2048;
				}
				offset += size;
			}
			// Takes 768 bytes starting 120 bytes into entry 0 and splits them into color tables,
			// passing 128 as the second argument. The background later needs index 1, so at least
			// two tables must result.
			IList<Dictionary<int, byte[]>> colorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, entries[0][0] + 120, 768), 128, false);
			// The background is the whole of entry 1, read by its unpadded size.
			byte[] backgroundData = Functions.GetNBytes(fileData, entries[1][0], entries[1][1]);
			// Sprite data starts 1280 bytes into entry 2. The length is reduced by the same amount
			// so the slice still ends at the entry's end.
			int skip = 1280;
			byte[] batch2Data = Functions.GetNBytes(fileData, entries[2][0] + skip, entries[2][1] - skip);
			// Entry 3 uses a different lead-in of 1440 bytes, handled the same way.
			skip = 1440;
			byte[] batch3Data = Functions.GetNBytes(fileData, entries[3][0] + skip, entries[3][1] - skip);
			IList<bool> batch2Flags = new List<bool>();
			// Builds 151 slots, indexes 0 to 150. Every flagged index set below must be 150 or
			// less, or the assignment throws.
			for (int j = 0; j <= 150; j++)
			{
				batch2Flags.Add(false);
			}
			IList<int> batch2FlaggedIndexes = new List<int>();
			batch2FlaggedIndexes.Add(96);
			batch2FlaggedIndexes.Add(99);
			batch2FlaggedIndexes.Add(102);
			batch2FlaggedIndexes.Add(104);
			batch2FlaggedIndexes.Add(106);
			batch2FlaggedIndexes.Add(110);
			foreach (int index in batch2FlaggedIndexes)
			{
				batch2Flags[index] = true;
			}
			IList<bool> batch3Flags = new List<bool>();
			for (int k = 0; k <= 150; k++)
			{
				batch3Flags.Add(false);
			}
			IList<int> batch3FlaggedIndexes = new List<int>();
			batch3FlaggedIndexes.Add(8);
			batch3FlaggedIndexes.Add(37);
			batch3FlaggedIndexes.Add(46);
			batch3FlaggedIndexes.Add(49);
			batch3FlaggedIndexes.Add(55);
			batch3FlaggedIndexes.Add(77);
			batch3FlaggedIndexes.Add(91);
			batch3FlaggedIndexes.Add(100);
			batch3FlaggedIndexes.Add(112);
			batch3FlaggedIndexes.Add(127);
			foreach (int index in batch3FlaggedIndexes)
			{
				batch3Flags[index] = true;
			}
			// Every sprite slot in both batches gets palette index 0.
			IList<int> batch2PaletteIndexes = new List<int>();
			for (int l = 0; l <= 150; l++)
			{
				batch2PaletteIndexes.Add(0);
			}
			IList<int> batch3PaletteIndexes = new List<int>();
			for (int m = 0; m <= 150; m++)
			{
				batch3PaletteIndexes.Add(0);
			}
			// A list position is the sprite index it applies to. The 46 explicit entries fill
			// indexes 0–45, and the loop bound n = 46..95 keeps that numbering for the 50 default
			// entries that follow.
			IList<ImgResize> batch2Resizes = new List<ImgResize>();
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 22, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 18, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 17, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 17, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 16, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 15, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 21, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 19, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 18, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 18, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 23, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 20, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 17, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 16, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 14, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 11, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 8, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 4, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 2, 0, 0));
			batch2Resizes.Add(new ImgResize(0, 1, 0, 0));
			for (int n = 46; n <= 95; n++)
			{
				batch2Resizes.Add(new ImgResize());
			}
			// These nine entries take indexes 96 to 104, after the default run ends at 95.
			batch2Resizes.Add(new ImgResize(0, 0, 0, -11));
			batch2Resizes.Add(new ImgResize(0, 0, 0, -11));
			batch2Resizes.Add(new ImgResize(0, 0, 0, -8));
			batch2Resizes.Add(new ImgResize(0, 0, 0, -8));
			batch2Resizes.Add(new ImgResize());
			batch2Resizes.Add(new ImgResize(0, 0, 0, -8));
			batch2Resizes.Add(new ImgResize());
			batch2Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch2Resizes.Add(new ImgResize());
			// Indexes 0–35 get default ImgResize values, so the explicit entries start at index
			// 36.
			IList<ImgResize> batch3Resizes = new List<ImgResize>();
			for (int p = 0; p <= 35; p++)
			{
				batch3Resizes.Add(new ImgResize());
			}
			batch3Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 11, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 12, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 13, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 8, 0, 0));
			batch3Resizes.Add(new ImgResize());
			// Fills indexes 44–50, after the eight entries at 36–43.
			for (int q = 44; q <= 50; q++)
			{
				batch3Resizes.Add(new ImgResize());
			}
			// These 21 entries occupy indexes 51–71, and the block that follows holds 72–97.
			batch3Resizes.Add(new ImgResize(0, 20, 8, 0));
			batch3Resizes.Add(new ImgResize(0, 19, 7, 0));
			batch3Resizes.Add(new ImgResize(0, 18, 6, 0));
			batch3Resizes.Add(new ImgResize(0, 17, 6, 0));
			batch3Resizes.Add(new ImgResize(0, 16, 6, 0));
			batch3Resizes.Add(new ImgResize(0, 15, 5, 0));
			batch3Resizes.Add(new ImgResize(0, 14, 5, 0));
			batch3Resizes.Add(new ImgResize(0, 13, 5, 0));
			batch3Resizes.Add(new ImgResize(0, 12, 4, 0));
			batch3Resizes.Add(new ImgResize(0, 11, 4, 0));
			batch3Resizes.Add(new ImgResize(0, 10, 4, 0));
			batch3Resizes.Add(new ImgResize(0, 9, 4, 0));
			batch3Resizes.Add(new ImgResize(0, 8, 3, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 3, 0));
			batch3Resizes.Add(new ImgResize(0, 6, 2, 0));
			batch3Resizes.Add(new ImgResize(0, 5, 2, 0));
			batch3Resizes.Add(new ImgResize(0, 4, 2, 0));
			batch3Resizes.Add(new ImgResize(0, 3, 1, 0));
			batch3Resizes.Add(new ImgResize(0, 2, 1, 0));
			batch3Resizes.Add(new ImgResize(0, 1, 0, 0));
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize(0, 11, 18, 0));
			batch3Resizes.Add(new ImgResize(0, 11, 11, 0));
			batch3Resizes.Add(new ImgResize(0, 11, 8, 0));
			batch3Resizes.Add(new ImgResize(0, 9, 5, 0));
			batch3Resizes.Add(new ImgResize(0, 6, 2, 0));
			batch3Resizes.Add(new ImgResize(0, 4, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 2, 3, 0));
			batch3Resizes.Add(new ImgResize(0, 1, 8, 0));
			batch3Resizes.Add(new ImgResize(0, 0, 13, 0));
			batch3Resizes.Add(new ImgResize(0, 0, 16, 0));
			batch3Resizes.Add(new ImgResize(0, 2, 19, 0));
			batch3Resizes.Add(new ImgResize(0, 2, 52, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 55, 0));
			batch3Resizes.Add(new ImgResize(0, 9, 13, 0));
			batch3Resizes.Add(new ImgResize(0, 8, 12, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 11, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 9, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 6, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 3, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 7, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 5, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 4, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 2, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 1, 0, 0));
			// Indexes 98–100 are defaults, 101–103 are explicit, 104–113 are defaults, and the
			// last four entries are 114–117, for 118 entries in total.
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize(0, 1, 0, 0));
			batch3Resizes.Add(new ImgResize(0, 10, 0, 0));
			batch3Resizes.Add(new ImgResize(1, 11, 0, 0));
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize());
			batch3Resizes.Add(new ImgResize(-17, 0, 0, 0));
			batch3Resizes.Add(new ImgResize(-17, 22, 2, 0));
			batch3Resizes.Add(new ImgResize(-13, 0, 0, -16));
			batch3Resizes.Add(new ImgResize(-13, 6, 2, -16));
			// Pairs each batch's flag list with its resize list so that Decode.CompiledSprite
			// receives both per-index settings in one object.
			OptionalActions batch2Actions = new OptionalActions(batch2Flags, batch2Resizes);
			OptionalActions batch3Actions = new OptionalActions(batch3Flags, batch3Resizes);
			// Both batches share the same full color table list and a file name pattern with a {0}
			// placeholder.
			IList<Asset> batch2Assets = Decode.CompiledSprite("batch 2 - {0}.bmp", batch2Data, colorTables, batch2PaletteIndexes, batch2Actions);
			IList<Asset> batch3Assets = Decode.CompiledSprite("batch 3 - {0}.bmp", batch3Data, colorTables, batch3PaletteIndexes, batch3Actions);
			// Only the background uses color table 1. The values 384 and 220 are passed through as
			// given to Decode.CLUT.
			Sprite background = Decode.CLUT(backgroundData, 384, 220, colorTables[1]);
			// Output order is batch 2, then batch 3, with the background last under a fixed name.
			IList<Asset> assets = new List<Asset>();
			foreach (Asset item in batch2Assets)
			{
				assets.Add(item);
			}
			foreach (Asset item2 in batch3Assets)
			{
				assets.Add(item2);
			}
			assets.Add(new Asset("img1_1.bmp", background));
			return assets;
		}

		/// <summary>
		/// Reads two archives with the same header layout. The first supplies two palette blocks,
		/// three image regions and two sprite batches. The second supplies only the palette for the
		/// third image. fileName is not read.
		/// </summary>
		public static IList<Asset> Tit_gfx(string fileName, byte[] fileData, byte[] fileData2)
		{
			fileData = Functions.GetSectorsData(fileData);
			fileData2 = Functions.GetSectorsData(fileData2);
			int entryCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> entries = new List<IList<int>>();
			int offset = 2048;
			for (int i = 0; i < entryCount; i++)
			{
				int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
				IList<int> entry = new List<int>();
				entry.Add(offset);
				entry.Add(size);
				entries.Add(entry);
				if (size % 2048 > 0)
				{
					size += 2048 - size % 2048;
				}
				offset += size;
			}
			// The second table reuses entryCount. offset is reset to 2048 so entries2 holds
			// positions inside fileData2; without the reset they would continue from the first
			// file's last offset.
			entryCount = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
			IList<IList<int>> entries2 = new List<IList<int>>();
			offset = 2048;
			for (int j = 0; j < entryCount; j++)
			{
				int size2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, j * 4 + 2, 4));
				IList<int> entry2 = new List<int>();
				entry2.Add(offset);
				entry2.Add(size2);
				entries2.Add(entry2);
				if (size2 % 2048 > 0)
				{
					size2 += 2048 - size2 % 2048;
				}
				offset += size2;
			}
			// Two overlapping palette reads come from entry 0 of the first file. This one takes
			// 1152 bytes at +120 with 128, and the next takes 1152 bytes at +504 (120 + 384) with
			// 256, so the two blocks share 768 bytes.
			IList<Dictionary<int, byte[]>> colorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, entries[0][0] + 120, 1152), 128, false);
			IList<Dictionary<int, byte[]>> colorTables2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, entries[0][0] + 120 + 384, 1152), 256, false);
			// The third image's palette comes from the second file: 768 bytes at +120 of its entry
			// 0.
			IList<Dictionary<int, byte[]>> colorTables3 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, entries2[0][0] + 120, 768), 128, false);
			// image1 starts 5788 bytes into entry 1 and is 84480 bytes long. After a 17664-byte
			// gap image2 follows, at 5788 + 84480 + 17664 = 107932.
			int image2Offset = 5788 + 84480 + 17664;
			// batch2Skip is 84480 + 23040 = 107520 bytes, which covers image3 plus 23040 bytes
			// that nothing here reads.
			int batch2Skip = 84480 + 23040;
			byte[] image1Data = Functions.GetNBytes(fileData, entries[1][0] + 5788, 84480);
			byte[] image2Data = Functions.GetNBytes(fileData, entries[1][0] + image2Offset, 84480);
			// Batch 1 begins right after image2, at 107932 + 84480 = 192412 into entry 1, and runs
			// to the end of that entry.
			byte[] batch1Data = Functions.GetNBytes(fileData, entries[1][0] + image2Offset + 84480, entries[1][1] - (image2Offset + 84480));
			// image3 starts 320 bytes into entry 2, so batch 2 starts at 320 + 107520 = 107840 and
			// runs to the entry's end.
			byte[] image3Data = Functions.GetNBytes(fileData, entries[2][0] + 320, 84480);
			byte[] batch2Data = Functions.GetNBytes(fileData, entries[2][0] + 320 + batch2Skip, entries[2][1] - (320 + batch2Skip));
			IList<int> batch1PaletteIndexes = new List<int>();
			// Both batches get 61 slots, indexes 0 to 60, all using palette index 0.
			for (int k = 0; k <= 60; k++)
			{
				batch1PaletteIndexes.Add(0);
			}
			IList<int> batch2PaletteIndexes = new List<int>();
			for (int l = 0; l <= 60; l++)
			{
				batch2PaletteIndexes.Add(0);
			}
			IList<bool> batch1Flags = new List<bool>();
			for (int m = 0; m <= 60; m++)
			{
				batch1Flags.Add(false);
			}
			IList<int> batch1FlaggedIndexes = new List<int>();
			batch1FlaggedIndexes.Add(1);
			batch1FlaggedIndexes.Add(3);
			batch1FlaggedIndexes.Add(5);
			batch1FlaggedIndexes.Add(16);
			batch1FlaggedIndexes.Add(20);
			batch1FlaggedIndexes.Add(23);
			batch1FlaggedIndexes.Add(38);
			foreach (int index in batch1FlaggedIndexes)
			{
				batch1Flags[index] = true;
			}
			IList<bool> batch2Flags = new List<bool>();
			for (int n = 0; n <= 60; n++)
			{
				batch2Flags.Add(false);
			}
			IList<int> batch2FlaggedIndexes = new List<int>();
			// Flags indexes 0–14 and then 25 and 26.
			batch2FlaggedIndexes.Add(0);
			batch2FlaggedIndexes.Add(1);
			batch2FlaggedIndexes.Add(2);
			batch2FlaggedIndexes.Add(3);
			batch2FlaggedIndexes.Add(4);
			batch2FlaggedIndexes.Add(5);
			batch2FlaggedIndexes.Add(6);
			batch2FlaggedIndexes.Add(7);
			batch2FlaggedIndexes.Add(8);
			batch2FlaggedIndexes.Add(9);
			batch2FlaggedIndexes.Add(10);
			batch2FlaggedIndexes.Add(11);
			batch2FlaggedIndexes.Add(12);
			batch2FlaggedIndexes.Add(13);
			batch2FlaggedIndexes.Add(14);
			batch2FlaggedIndexes.Add(25);
			batch2FlaggedIndexes.Add(26);
			foreach (int index in batch2FlaggedIndexes)
			{
				batch2Flags[index] = true;
			}
			// Holds 32 entries for indexes 0–31, in the same position-equals-index scheme as the
			// other resize lists.
			IList<ImgResize> batch1Resizes = new List<ImgResize>();
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 7, 19, 0));
			batch1Resizes.Add(new ImgResize(0, 5, 0, 0));
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 1, 0, 0));
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 11, 0, 0));
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize());
			batch1Resizes.Add(new ImgResize(0, 1, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 4, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 5, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 7, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 8, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 7, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 6, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 2, 0, 0));
			batch1Resizes.Add(new ImgResize(0, 1, 0, 0));
			// Holds 11 entries, indexes 0–10.
			IList<ImgResize> batch2Resizes = new List<ImgResize>();
			batch2Resizes.Add(new ImgResize(0, 2, 4, 0));
			batch2Resizes.Add(new ImgResize(0, 0, 2, 0));
			batch2Resizes.Add(new ImgResize(0, 0, 2, 0));
			batch2Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch2Resizes.Add(new ImgResize());
			batch2Resizes.Add(new ImgResize(0, 28, 15, 0));
			batch2Resizes.Add(new ImgResize(0, 17, 13, 0));
			batch2Resizes.Add(new ImgResize(0, 9, 10, 0));
			batch2Resizes.Add(new ImgResize(0, 3, 8, 0));
			batch2Resizes.Add(new ImgResize());
			batch2Resizes.Add(new ImgResize());
			OptionalActions batch1Actions = new OptionalActions(batch1Flags, batch1Resizes);
			OptionalActions batch2Actions = new OptionalActions(batch2Flags, batch2Resizes);
			// Both batches decode with the first palette list. The colorTables3 edits below come
			// afterwards and do not touch that list.
			IList<Asset> batch1Assets = Decode.CompiledSprite("batch 1 - {0}.bmp", batch1Data, colorTables, batch1PaletteIndexes, batch1Actions);
			IList<Asset> batch2Assets = Decode.CompiledSprite("batch 2 - {0}.bmp", batch2Data, colorTables, batch2PaletteIndexes, batch2Actions);
			// Adjusts the third image's palette before it is decoded. Entry 65 becomes three zero
			// bytes. Entries 40 and 42 are set to the same array objects held at 41 and 66, so
			// they share those arrays rather than copies. Reading 41 or 66 throws
			// KeyNotFoundException if the key is absent.
			colorTables3[0][65] = new byte[3];
			colorTables3[0][40] = colorTables3[0][41];
			colorTables3[0][42] = colorTables3[0][66];
			// image1 uses the third table from the first palette read, and image2 uses the first
			// table from the overlapping read.
			Sprite image1 = Decode.CLUT(image1Data, 384, 0, colorTables[2]);
			Sprite image2 = Decode.CLUT(image2Data, 384, 0, colorTables2[0]);
			Sprite image3 = Decode.CLUT(image3Data, 384, 0, colorTables3[0]);
			// Unlike Go_gfx, the three full images come first, followed by batch 1 and then batch
			// 2.
			IList<Asset> assets = new List<Asset>();
			assets.Add(new Asset("img1_1.bmp", image1));
			assets.Add(new Asset("img1_2.bmp", image2));
			assets.Add(new Asset("img2_1.bmp", image3));
			foreach (Asset item in batch1Assets)
			{
				assets.Add(item);
			}
			foreach (Asset item2 in batch2Assets)
			{
				assets.Add(item2);
			}
			return assets;
		}
	}
}
