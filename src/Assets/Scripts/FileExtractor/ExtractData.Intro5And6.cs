/*
 * Unpacks two intro resource files into lists of named sprite assets. Each method reads the sector
 * data, then builds a table of entries from a 2-byte count and 4-byte sizes at the start of that
 * data. The first entry begins at byte 2048, and each entry is padded to the next 2048-byte
 * boundary. Entry 0 supplies the colour tables. The later entries hold full 320x191 images, which
 * go to Decode.CLUT, followed by a trailing block that goes to Decode.CompiledSprite. The result
 * lists the full images first, then batch 1, then batch 2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
	public partial class ExtractData
	{
		public static IList<Asset> Intro5(string fileName, byte[] fileData)
		{
			// Every offset below is measured in the buffer returned here, not in the raw file
			// bytes.
			fileData = Functions.GetSectorsData(fileData);

			//amount of images in the file
			int quantityData = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			//Getting images postions in the file(offset)
			int offset = 2048;
			// Each entry is [start offset, unpadded size]. For example, sizes 3000 and 500 give
			// entries [2048, 3000] and [6144, 500], because 3000 is padded to 4096.
			IList<IList<int>> imagesOffsets = new List<IList<int>>();
			for(int i = 0; i < quantityData; i++)
			{
				// The size of entry i is read at byte 2 + 4*i, directly after the 2-byte count.
				int dataSize = Parser.ArrayToInt (Functions.GetNBytes (fileData, i * 4 + 2, 4));
				IList<int> dataInfo = new List<int> ();
				dataInfo.Add(offset);
				dataInfo.Add(dataSize);
				imagesOffsets.Add(dataInfo);

				// Rounding up only moves the running offset to the next entry. The stored size
				// stays raw. For example, 3000 % 2048 = 952, so 1096 is added, giving 4096.
				if (dataSize % 2048 > 0)
				{
					dataSize += 2048 - (dataSize % 2048);
				}
				offset += dataSize;
			}

			// Colour tables start 120 bytes into entry 0 and are read in groups of 128. The code
			// later indexes paletes[1] through paletes[3], so parsing must yield at least four
			// tables.
			IList<Dictionary<int, byte[]>> paletes = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, imagesOffsets[0][0] + 120, 256 * 3 * 2), 128, false);

			//returning bitmap
			int lastPos = 280;
			// 320 * 191 = 61120 bytes, one byte per pixel, which matches the width and height
			// passed to Decode.CLUT below.
			int max = 320 * 191;
			// After a 280-byte header, entry 1 holds two raw images back to back. lastPos is
			// relative to the entry start, so misc3 gets the remaining size - 122520 bytes.
			byte[] misc1 = Functions.GetNBytes(fileData, imagesOffsets[1][0] + lastPos, max);
			lastPos += max;
			byte[] misc2 = Functions.GetNBytes(fileData, imagesOffsets[1][0] + lastPos, max);
			lastPos += max;
			byte[] misc3 = Functions.GetNBytes(fileData, imagesOffsets[1][0] + lastPos, imagesOffsets[1][1] - lastPos);

			lastPos = 628;
			// Entry 2's data after its 628-byte header is the compiled-sprite block for batch 2,
			// running to the end of the entry.
			byte[] titleCorto = Functions.GetNBytes(fileData, imagesOffsets[2][0] + lastPos, imagesOffsets[2][1]-lastPos);

			// 41 flags, indexes 0..40, all false. Only the indexes listed in seq are then set
			// true.
			IList<bool> batch1Flags = new List<bool>();
			for(int i = 0; i <= 40; i++)
			{
				batch1Flags.Add(false);
			}
			IList<int> seq = new List<int>(new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 16, 18, 20, 22, 24, 26, 28 });
			foreach (int i in seq)
			{
				batch1Flags[i] = true;
			}

			IList<bool> batch2Flags = new List<bool>();
			for (int i = 0; i <= 200; i++)
			{
				batch2Flags.Add(false);
			}
			IList<int> seq2 = new List<int>();
			// Marks the odd indexes 1..103, which is 52 values, inside the 201-entry list.
			for(int i = 1; i <= 103; i += 2)
			{
				seq2.Add(i);
			}
			foreach (int i in seq2)
			{
				batch2Flags[i] = true;
			}

			// 14 entries: sprites 0-10 use table 0 and sprites 11-13 use table 2. ops1 below also
			// has 14 entries, so the two lists line up by position.
			IList<int> batch1PaletteIndexes = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				batch1PaletteIndexes.Add(0);
			}
			for (int i = 11; i <= 13; i++)
			{
				batch1PaletteIndexes.Add(2);
			}

			// 52 entries, all using table 2, matching the 52 resize entries in ops2.
			IList<int> batch2PaletteIndexes = new List<int>();
			for (int i = 0; i <= 51; i++)
			{
				batch2PaletteIndexes.Add(2);
			}

			// One ImgResize per sprite, in the same order as batch1PaletteIndexes. The
			// argument-less form is used for sprites that get no explicit values.
			IList<ImgResize> ops1 = new List<ImgResize>();
			ops1.Add(new ImgResize(0, 0, 0, 0));
			ops1.Add(new ImgResize(0, 47, 0, 0));
			ops1.Add(new ImgResize(0, 51, 0, 0));
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());
			ops1.Add(new ImgResize());

			IList<ImgResize> ops2 = new List<ImgResize>();
			ops2.Add(new ImgResize(0, 0, 0, 0));
			ops2.Add(new ImgResize(0, 6, 3, 0));
			ops2.Add(new ImgResize(0, 9, 5, 0));
			ops2.Add(new ImgResize(0, 15, 9, 0));
			ops2.Add(new ImgResize(0, 19, 10, 0));
			ops2.Add(new ImgResize(0, 22, 14, 0));
			ops2.Add(new ImgResize(0, 28, 16, 0));
			ops2.Add(new ImgResize(0, 32, 19, 0));
			ops2.Add(new ImgResize(0, 37, 19, 0));
			ops2.Add(new ImgResize(0, 41, 19, 0));
			ops2.Add(new ImgResize(0, 48, 21, 0));
			ops2.Add(new ImgResize(0, 53, 22, 0));
			ops2.Add(new ImgResize(0, 225, 137, 0));
			ops2.Add(new ImgResize(0, 207, 123, 0));
			ops2.Add(new ImgResize(0, 191, 111, 0));
			ops2.Add(new ImgResize(0, 196, 76, 0));
			ops2.Add(new ImgResize(0, 142, 57, 0));
			ops2.Add(new ImgResize(0, 105, 34, 0));
			ops2.Add(new ImgResize(0, 109, 19, 0));
			ops2.Add(new ImgResize(0, 116, 0, 0));
			ops2.Add(new ImgResize(0, 112, 0, 0));
			ops2.Add(new ImgResize(0, 78, 0, 0));
			ops2.Add(new ImgResize(0, 59, 0, 0));
			ops2.Add(new ImgResize(0, 66, 0, 0));
			ops2.Add(new ImgResize(0, 0, 0, 0));
			ops2.Add(new ImgResize(0, 12, 0, 0));
			ops2.Add(new ImgResize(0, 4, 65, 0));
			ops2.Add(new ImgResize(0, 1, 61, 0));
			ops2.Add(new ImgResize(0, 2, 58, 0));
			ops2.Add(new ImgResize(0, 3, 55, 0));
			ops2.Add(new ImgResize(0, 4, 52, 0));
			ops2.Add(new ImgResize(0, 4, 48, 0));
			ops2.Add(new ImgResize(0, 5, 44, 0));
			ops2.Add(new ImgResize(0, 2, 42, 0));
			ops2.Add(new ImgResize(0, 0, 40, 0));
			ops2.Add(new ImgResize(0, 1, 36, 0));
			ops2.Add(new ImgResize(0, 4, 32, 0));
			ops2.Add(new ImgResize(0, 8, 31, 0));
			ops2.Add(new ImgResize(0, 12, 32, 0));
			ops2.Add(new ImgResize(0, 16, 32, 0));
			ops2.Add(new ImgResize(0, 20, 31, 0));
			ops2.Add(new ImgResize(0, 25, 29, 0));
			ops2.Add(new ImgResize(0, 27, 26, 0));
			ops2.Add(new ImgResize(0, 29, 21, 0));
			ops2.Add(new ImgResize(0, 32, 18, 0));
			ops2.Add(new ImgResize(0, 33, 11, 0));
			ops2.Add(new ImgResize(0, 35, 8, 0));
			ops2.Add(new ImgResize(0, 37, 4, 0));
			ops2.Add(new ImgResize(0, 40, 1, 0));
			ops2.Add(new ImgResize(0, 44, 0, 0));
			ops2.Add(new ImgResize(0, 46, 0, 0));
			ops2.Add(new ImgResize(0, 47, 1, 0));

			// Each batch's flags are paired with its resize list, and the pair is handed to
			// Decode.CompiledSprite.
			OptionalActions options1 = new OptionalActions(batch1Flags, ops1);
			OptionalActions options2 = new OptionalActions(batch2Flags, ops2);

			// Batch 1 is decoded from the tail of entry 1 (misc3), and batch 2 from the tail of
			// entry 2. Each asset name comes from the pattern with its {0} placeholder.
			IList<Asset> assets = Decode.CompiledSprite("batch 1 - {0}.bmp", misc3, paletes, batch1PaletteIndexes, options1);
			IList<Asset> assets2 = Decode.CompiledSprite("batch 2 - {0}.bmp", titleCorto, paletes, batch2PaletteIndexes, options2);

			// The two full images use tables 1 and 3.
			Sprite img1_1 = Decode.CLUT(misc1, 320, 191, paletes[1]);
			Sprite img1_2 = Decode.CLUT(misc2, 320, 191, paletes[3]);

			// The output order is fixed: full images first, then batch 1, then batch 2.
			IList<Asset> ass = new List<Asset>();
			ass.Add(new Asset("img1_1.bmp", img1_1));
			ass.Add(new Asset("img1_2.bmp", img1_2));

			foreach (Asset a in assets)
			{
				ass.Add(a);
			}
			foreach (Asset a in assets2)
			{
				ass.Add(a);
			}

			return ass;
		}

		/// <summary>
		/// Uses the same entry layout as Intro5, but with different headers, image counts and
		/// sprite tables. The palette block is 6 * 128 * 3 = 2304 bytes, and paletes[5] is used
		/// later, so at least six tables must result.
		/// </summary>
		public static IList<Asset> Intro6(string fileName, byte[] fileData)
		{
			fileData = Functions.GetSectorsData(fileData);
			
			//amount of images in the file
			int quantityData = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			//Getting images postions in the file(offset)
			int offset = 2048;
			IList<IList<int>> imagesOffsets = new List<IList<int>>();
			for(int i = 0; i < quantityData; i++)
			{
				int dataSize = Parser.ArrayToInt (Functions.GetNBytes (fileData, i * 4 + 2, 4));
				IList<int> dataInfo = new List<int> ();
				dataInfo.Add(offset);
				dataInfo.Add(dataSize);
				imagesOffsets.Add(dataInfo);

				if (dataSize % 2048 > 0)
				{
					dataSize += 2048 - (dataSize % 2048);
				}
				offset += dataSize;
			}

			IList<Dictionary<int, byte[]>> paletes = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, imagesOffsets[0][0] + 120, 6 * 128 * 3), 128, false);

			//returning bitmap
			int lastPos = 360;
			int max = 320 * 191;
			// Entry 1 has a 360-byte header and one full image. The rest of entry 1 (size - 61480
			// bytes) is batch 1 data.
			byte[] title1 = Functions.GetNBytes(fileData, imagesOffsets[1][0] + lastPos, max);
			lastPos += max;
			byte[] title2 = Functions.GetNBytes(fileData, imagesOffsets[1][0] + lastPos, imagesOffsets[1][1] - lastPos);

			lastPos = 792;
			// Entry 2 has a 792-byte header and two full images. Its tail (size - 123032 bytes) is
			// batch 2 data.
			byte[] misc1 = Functions.GetNBytes(fileData, imagesOffsets[2][0] + lastPos, max);
			lastPos += max;
			byte[] misc2 = Functions.GetNBytes(fileData, imagesOffsets[2][0] + lastPos, max);
			lastPos += max;
			byte[] misc3 = Functions.GetNBytes(fileData, imagesOffsets[2][0] + lastPos, imagesOffsets[2][1] - lastPos);

			IList<bool> batch1Flags = new List<bool>();
			// 61 flags, indexes 0..60. The listed indexes are set true.
			for(int i = 0; i <= 60; i++)
			{
				batch1Flags.Add(false);
			}
			IList<int> seq = new List<int>(new int[] { 
				1, 3, 4, 5, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44, 46
			});
			foreach (int i in seq)
			{
                batch1Flags[i] = true;
			}

			IList<bool> batch2Flags = new List<bool>();
			for (int i = 0; i <= 120; i++)
			{
				batch2Flags.Add(false);
			}
			// Index 1 is set by the initial values and again by the loop. Setting true twice has
			// no further effect. Index 100 lies beyond the odd run 3..75.
			IList<int> seq2 = new List<int>(new int[] { 1,100 });
			for (int i = 3; i <= 75; i += 2)
			{
				seq2.Add(i);
			}
			foreach (int i in seq2)
			{
				batch2Flags[i] = true;
			}

			// 26 entries: sprites 0-1 use table 0, sprites 2-8 use table 1, and sprites 9-25 use
			// table 0. This matches ops1, which has 9 + 12 + 5 entries.
			IList<int> batch1PaletteIndexes = new List<int>();
			for (int i = 0; i <= 1; i++)
			{
				batch1PaletteIndexes.Add(0);
			}
			for (int i = 2; i <= 8; i++)
			{
				batch1PaletteIndexes.Add(1);
			}
			for (int i = 9; i <= 25; i++)
			{
				batch1PaletteIndexes.Add(0);
			}

			// 62 entries: index 0 uses table 4, index 1 uses table 3, 2-37 use 4, 38-44 use 5, and
			// 45-61 use 4. ops2 below has 45 + 17 = 62 entries.
			IList<int> batch2PaletteIndexes = new List<int>();
			batch2PaletteIndexes.Add(4);
			batch2PaletteIndexes.Add(3);
			for (int i = 2; i <= 37; i++)
			{
				batch2PaletteIndexes.Add(4);
			}
			for (int i = 38; i <= 44; i++)
			{
				batch2PaletteIndexes.Add(5);
			}
			for (int i = 45; i <= 61; i++)
			{
				batch2PaletteIndexes.Add(4);
			}

			IList<ImgResize> ops1 = new List<ImgResize>();
			for (int i = 0; i <= 8; i++)
			{
				ops1.Add(new ImgResize());
			}
			for (int i = 9; i <= 20; i++)
			{
				// Sprites 9-20 are the only batch 1 entries given a non-default ImgResize, with -1
				// as the last argument.
				ops1.Add(new ImgResize(0, 0, 0, -1));
			}
			for (int i = 21; i <= 25; i++)
			{
				ops1.Add(new ImgResize());
			}


			IList<ImgResize> ops2 = new List<ImgResize>();
			for (int i = 0; i <= 44; i++)
			{
				ops2.Add(new ImgResize());
			}
			// Sprites 45-61 get explicit values. Sprites 0-44 keep the argument-less form.
			ops2.Add(new ImgResize(0, 1, 20, 0));
			ops2.Add(new ImgResize(0, 0, 13, 0));
			ops2.Add(new ImgResize(0, 0, 11, 0));
			ops2.Add(new ImgResize(0, 1, 8, 0));
			ops2.Add(new ImgResize(0, 4, 7, 0));
			ops2.Add(new ImgResize(0, 4, 4, 0));
			ops2.Add(new ImgResize(0, 4, 2, 0));
			ops2.Add(new ImgResize(0, 4, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));
			ops2.Add(new ImgResize(0, 5, 0, 0));

			OptionalActions options1 = new OptionalActions(batch1Flags, ops1);
			OptionalActions options2 = new OptionalActions(batch2Flags, ops2);

			// Batch 1 here comes from the entry 1 tail (title2), and batch 2 from the entry 2 tail
			// (misc3).
			IList<Asset> assets = Decode.CompiledSprite("batch 1 - {0}.bmp", title2, paletes, batch1PaletteIndexes, options1);
			IList<Asset> assets2 = Decode.CompiledSprite("batch 2 - {0}.bmp", misc3, paletes, batch2PaletteIndexes, options2);

			// The three full images use tables 1, 3 and 5 respectively.
			Sprite img1_1 = Decode.CLUT(title1, 320, 191, paletes[1]);
			Sprite img2_1 = Decode.CLUT(misc1, 320, 191, paletes[3]);
			Sprite img2_2 = Decode.CLUT(misc2, 320, 191, paletes[5]);

			IList<Asset> ass = new List<Asset>();
			ass.Add(new Asset("img1_1.bmp", img1_1));
			ass.Add(new Asset("img2_1.bmp", img2_1));
			ass.Add(new Asset("img2_2.bmp", img2_2));

			foreach (Asset a in assets)
			{
				ass.Add(a);
			}
			foreach (Asset a in assets2)
			{
				ass.Add(a);
			}

			return ass;
		}
	}
}
