/*
 * Pulls images and map text out of packed archive files and returns them as named Asset objects.
 * Each of the three methods follows the same path: GetSectorsData reshapes the raw bytes, a table
 * of contents gives each entry's start and length, and fixed offsets inside those entries slice
 * out palette blocks, pixel data and compiled sprite code. Palette blocks become color tables
 * through DataBlockToColorTables, and pixel blocks go through Decode.CLUT or Decode.CompiledSprite
 * with those tables. The optional ImgResize values trim images before or after decoding. The
 * methods share no state, so they can be called in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FileExtractor
{
	public partial class ExtractData
	{
		/// <summary>
		/// Decodes a header image and seventeen small images. The header uses a palette from the
		/// first file; the small images use a palette read from the second file.
		/// </summary>
		public static IList<Asset> Treas(string fileName, byte[] fileData, byte[] fileData2)
		{
			// Both buffers are sector-processed before any offsets are read, because every address
			// below is relative to the processed data.
			fileData = Functions.GetSectorsData(fileData);
			fileData2 = Functions.GetSectorsData(fileData2);
			// The table of contents is a 2-byte entry count, followed by one 4-byte length per
			// entry starting at offset 2. Entry data starts at 2048, and each entry is padded up
			// to the next 2048 multiple. For example, a length of 5000 leaves 904 over, gets 1144
			// added to make 6144, so an entry at 2048 puts the next one at 8192. Each stored pair
			// is [start, unpadded length].
			int numEntries = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> addresses = new List<IList<int>>();
			int addr = 2048;
			for (int i = 0; i < numEntries; i++)
			{
				int len = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));
				IList<int> addrs = new List<int>();
				addrs.Add(addr);
				addrs.Add(len);
				addresses.Add(addrs);
				if (len % 2048 > 0) len += (2048 - (len % 2048));
				addr += len;
			}
			// The second file's table of contents is read with the same rules. The address counter
			// is reset to 2048 so these offsets are relative to fileData2.
			int numEntries2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
			IList<IList<int>> addresses2 = new List<IList<int>>();
			addr = 2048;
			for (int i = 0; i < numEntries2; i++)
			{
				int len = Parser.ArrayToInt(Functions.GetNBytes(fileData2, (i * 4) + 2, 4));
				IList<int> addrs = new List<int>();
				addrs.Add(addr);
				addrs.Add(len);
				addresses2.Add(addrs);
				if (len % 2048 > 0) len += (2048 - (len % 2048));
				addr += len;
			}

			byte[] fileHeader = Functions.GetNBytes(fileData, addresses[0][0], addresses[0][1]);
			IList<Dictionary<int, byte[]>> tables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, addresses[1][0], addresses[1][1]), 0x80, false);
			// This palette block does not use the entry's own length: it is a fixed 0x300 bytes
			// taken 0x78 bytes into entry 0 of the second file.
			IList<Dictionary<int, byte[]>> tables2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, addresses2[0][0] + 0x78, 0x300), 0x80, false);

			// Entry 2 packs images back to back, and i0 moves past each one in turn. Each size is
			// width times height at one byte per pixel, matching the CLUT calls below: 12*17=204,
			// 116*17=1972, 130*17=2210 and 6*21=126. Changing a size shifts every image read after
			// it.
			int i0 = 0;
			int s = 204;
			byte[] fileImg1 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg2 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg3 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg4 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg5 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg6 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg7 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg8 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg9 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] fileImg10 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			s = 1972;
			byte[] selImg1 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] selImg2 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] selImg3 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] selImg4 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			s = 2210;
			byte[] sel3Img1 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			byte[] sel3Img2 = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;
			s = 126;
			byte[] sel6Img = Functions.GetNBytes(fileData, addresses[2][0] + i0, s); i0 += s;

			ImgResize resize1 = new ImgResize(0, -12, 0, -12);
			ImgResize resize2 = new ImgResize(0, 0, 0, -18);
			ImgResize resize3 = new ImgResize(0, 0, 0, -9);
			ImgResize resize4 = new ImgResize(0, 0, 0, -2);
			ImgResize resize5 = new ImgResize(0, 0, 0, -1);
			ImgResize resize6 = new ImgResize(-4, -1, -7, -1);

			// The header image is decoded at 384x220 with tables[0] from the first file, while
			// every other image here uses tables2[0]. A resize argument is passed only where an
			// image needs trimming.
			Sprite img1 = Decode.CLUT(fileHeader, 384, 220, tables[0], resize1);
			Sprite img2 = Decode.CLUT(fileImg1, 12, 17, tables2[0]);
			Sprite img3 = Decode.CLUT(fileImg2, 12, 17, tables2[0]);
			Sprite img4 = Decode.CLUT(fileImg3, 12, 17, tables2[0]);
			Sprite img5 = Decode.CLUT(fileImg4, 12, 17, tables2[0]);
			Sprite img6 = Decode.CLUT(fileImg5, 12, 17, tables2[0]);
			Sprite img7 = Decode.CLUT(fileImg6, 12, 17, tables2[0]);
			Sprite img8 = Decode.CLUT(fileImg7, 12, 17, tables2[0]);
			Sprite img9 = Decode.CLUT(fileImg8, 12, 17, tables2[0]);
			Sprite img10 = Decode.CLUT(fileImg9, 12, 17, tables2[0]);
			Sprite img11 = Decode.CLUT(fileImg10, 12, 17, tables2[0]);
			Sprite img12 = Decode.CLUT(selImg1, 116, 17, tables2[0], resize2);
			Sprite img13 = Decode.CLUT(selImg2, 116, 17, tables2[0], resize3);
			Sprite img14 = Decode.CLUT(selImg3, 116, 17, tables2[0]);
			Sprite img15 = Decode.CLUT(selImg4, 116, 17, tables2[0], resize4);
			Sprite img16 = Decode.CLUT(sel3Img1, 130, 17, tables2[0]);
			Sprite img17 = Decode.CLUT(sel3Img2, 130, 17, tables2[0], resize5);
			Sprite img18 = Decode.CLUT(sel6Img, 6, 21, tables2[0], resize6);

			// Assets are numbered in decode order, with the header as img_1 followed by the small
			// images.
			IList<Asset> output = new List<Asset>();
			output.Add(new Asset("img_1.bmp", img1));
			output.Add(new Asset("img_2.bmp", img2));
			output.Add(new Asset("img_3.bmp", img3));
			output.Add(new Asset("img_4.bmp", img4));
			output.Add(new Asset("img_5.bmp", img5));
			output.Add(new Asset("img_6.bmp", img6));
			output.Add(new Asset("img_7.bmp", img7));
			output.Add(new Asset("img_8.bmp", img8));
			output.Add(new Asset("img_9.bmp", img9));
			output.Add(new Asset("img_10.bmp", img10));
			output.Add(new Asset("img_11.bmp", img11));
			output.Add(new Asset("img_12.bmp", img12));
			output.Add(new Asset("img_13.bmp", img13));
			output.Add(new Asset("img_14.bmp", img14));
			output.Add(new Asset("img_15.bmp", img15));
			output.Add(new Asset("img_16.bmp", img16));
			output.Add(new Asset("img_17.bmp", img17));
			output.Add(new Asset("img_18.bmp", img18));


			return output;
		}
		/// <summary>
		/// Always returns the map text for the given tower and stage. Tower values below 7 also
		/// decode the map background, three label images, the selection strip and a compiled-sprite
		/// batch, and put these ahead of the text.
		/// </summary>
		public static IList<Asset> Map(string fileName, byte[] fileData, int tower, int stage)
		{
			fileData = Functions.GetSectorsData(fileData);
			IList<Asset> output = new List<Asset>();
			int numEntries = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> addresses = new List<IList<int>>();
			int addr = 2048;
			for (int i = 0; i < numEntries; i++)
			{
				int len = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));
				IList<int> addrs = new List<int>();
				addrs.Add(addr);
				addrs.Add(len);
				addresses.Add(addrs);
				if (len % 2048 > 0) len += (2048 - (len % 2048));
				addr += len;
			}
			// For tower 7, an extra entry covering the whole buffer is appended. The image branch
			// below runs only for tower < 7, so tower 7 yields only the text asset.
			if (tower == 7)
				addresses.Add(new List<int>() { 0, fileData.Length });

			// Entry 0 holds, in order, a 0x960-byte header and two 0x1900-byte tile blocks. All
			// three are passed to ParseMapData to build the text output.
			int index = 0;
			int size = 0x960;
			byte[] mapHeader = Functions.GetNBytes(fileData, addresses[0][0], size); index += size;
			size = 0x1900;
			byte[] mapTiles1 = Functions.GetNBytes(fileData, addresses[0][0] + index, size); index += size;
			byte[] mapTiles2 = Functions.GetNBytes(fileData, addresses[0][0] + index, size); index += size;
			string outMapTxt = Parser.ParseMapData(mapHeader, mapTiles1, mapTiles2);

			// 0x14A00 is 84480, which equals 384*220: the background's full size at one byte per
			// pixel.
			size = 0x14A00;
			if (tower < 7)
			{
				// The palette is the whole of entry 2; images come from entry 1.
				IList<Dictionary<int, byte[]>> tables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, addresses[2][0], addresses[2][1]), 128, false);

				index = 0;
				byte[] mapBack = Functions.GetNBytes(fileData, addresses[1][0], size); index += size;
				// 0x61C is 1564, which equals 0x5c*0x11 (92*17), the size of one label image.
				size = 0x61C;
				byte[] mapImg1 = Functions.GetNBytes(fileData, addresses[1][0] + index, size); index += size;
				byte[] mapImg2 = Functions.GetNBytes(fileData, addresses[1][0] + index, size); index += size;
				byte[] mapImg3 = Functions.GetNBytes(fileData, addresses[1][0] + index, size); index += size;

				// numSelections is the selection strip's width in pixels, and its height is 17.
				// The strip therefore takes numSelections*17 bytes. Towers not listed in the
				// switch leave it at 0.
				int numSelections = 0;
				switch (tower)
				{
					case 1: numSelections = 0xA8; break;
					case 2: numSelections = 0x64; break;
					case 3: numSelections = 0x94; break;
					case 4: numSelections = 0x8C; break;
					case 5: numSelections = 0xA8; break;
					case 6: numSelections = 0x70; break;
				}
				byte[] mapSelections = Functions.GetNBytes(fileData, addresses[1][0] + index, numSelections * 17); index += numSelections * 17;
				// The compiled-sprite code starts 0x38 bytes past the end of the selection strip
				// and runs to the end of entry 1.
				byte[] mapChoiceImg = Functions.GetNBytes(fileData, addresses[1][0] + index + 0x38, addresses[1][1] - index - 0x38);

				// This batch uses palette 0 for ten sprites. The flag list has eleven entries,
				// with only index 7 set.
				IList<int> batch1PaletteIndexes = new List<int>();
				for (int i = 0; i < 10; i++)
					batch1PaletteIndexes.Add(0x00);

				IList<bool> batch1Flags = new List<bool>();
				for (int i = 0; i <= 10; i++)
					batch1Flags.Add(false);
				IList<int> batch1FlagIndexes = new List<int> { 7 };
				foreach (int i in batch1FlagIndexes)
					batch1Flags[i] = true;

				// Tower 4 gets eight untouched post-decode resizes. The other towers get seven,
				// where the first is unchanged, the next five have 1 in the second argument, and
				// the last has 2.
				IList<ImgResize> postRes = new List<ImgResize>();
				if (tower == 1 || tower == 2 || tower == 3 || tower == 5 || tower == 6)
				{
					postRes.Add(new ImgResize());
					postRes.Add(new ImgResize(0, 1, 0, 0));
					postRes.Add(new ImgResize(0, 1, 0, 0));
					postRes.Add(new ImgResize(0, 1, 0, 0));
					postRes.Add(new ImgResize(0, 1, 0, 0));
					postRes.Add(new ImgResize(0, 1, 0, 0));
					postRes.Add(new ImgResize(0, 2, 0, 0));
				}
				else if (tower == 4)
				{
					for (int i = 0; i < 8; i++)
						postRes.Add(new ImgResize());
				}

				OptionalActions choicesOpts = new OptionalActions(batch1Flags, postRes);

				IList<Asset> choicesImgs = Decode.CompiledSprite("batch 1 - {0}.bmp", mapChoiceImg, tables, batch1PaletteIndexes, choicesOpts);

				SpriteInfo backInfo = new SpriteInfo(mapBack, 384, 220, 0x01);
				SpriteInfo img1Info = new SpriteInfo(mapImg1, 0x5c, 0x11, 0x00);
				SpriteInfo img2Info = new SpriteInfo(mapImg2, 0x5c, 0x11, 0x00);
				SpriteInfo img3Info = new SpriteInfo(mapImg3, 0x5c, 0x11, 0x00);
				SpriteInfo selInfo = new SpriteInfo(mapSelections, numSelections, 0x11, 0x00);
				// The decode widths below follow from these trims: 384-12-12=360 (0x168), 92-11=81
				// (0x51), 92-9=83 (0x53), and the selection strip's width minus 8. A resize value
				// and its decode width must change together.
				ImgResize resize1 = new ImgResize(0, -12, 0, -12);
				ImgResize resize2 = new ImgResize(0, -11, 0, 0x00);
				ImgResize resize3 = new ImgResize(0, -9, 0, 0x00);
				ImgResize resize4 = new ImgResize(0, -9, 0, 0x00);
				ImgResize resize5 = new ImgResize(0, 0, 0, -8);
				mapBack = Functions.ResizeImage(backInfo, resize1).Data;
				mapImg1 = Functions.ResizeImage(img1Info, resize2).Data;
				mapImg2 = Functions.ResizeImage(img2Info, resize3).Data;
				mapImg3 = Functions.ResizeImage(img3Info, resize4).Data;
				mapSelections = Functions.ResizeImage(selInfo, resize5).Data;
				// The background uses tables[1], while the labels and selection strip use
				// tables[0].
				Sprite spriteBack = Decode.CLUT(mapBack, 0x168, 0xdc, tables[1]);
				Sprite spriteImg1 = Decode.CLUT(mapImg1, 0x51, 0x11, tables[0]);
				Sprite spriteImg2 = Decode.CLUT(mapImg2, 0x53, 0x11, tables[0]);
				Sprite spriteImg3 = Decode.CLUT(mapImg3, 0x53, 0x11, tables[0]);
				Sprite spriteSel = Decode.CLUT(mapSelections, numSelections - 8, 0x11, tables[0]);

				output.Add(new Asset("img_1.bmp", spriteBack));
				output.Add(new Asset("img_2.bmp", spriteImg1));
				output.Add(new Asset("img_3.bmp", spriteImg2));
				output.Add(new Asset("img_4.bmp", spriteImg3));
				output.Add(new Asset("img_5.bmp", spriteSel));
				foreach (Asset a in choicesImgs)
					output.Add(a);
			}
			output.Add(new Asset(string.Format("map{0}_{1}.txt", tower, stage), outMapTxt));


			return output;
		}
		/// <summary>
		/// Decodes two full-screen images and two batches of compiled sprites from entries 1 and 2.
		/// All of them share one set of color tables read from entry 0.
		/// </summary>
		public static IList<Asset> Intro1(string fileName, byte[] fileData)
		{
			fileData = Functions.GetSectorsData(fileData);
			int numEntries = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> addresses = new List<IList<int>>();
			int addr = 2048;
			for (int i = 0; i < numEntries; i++)
			{
				int len = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));
				IList<int> addrs = new List<int>();
				addrs.Add(addr);
				addrs.Add(len);
				addresses.Add(addrs);
				if (len % 2048 > 0) len += (2048 - (len % 2048));
				addr += len;
			}

			// The color tables come from 0x900 bytes starting 0x78 bytes into entry 0.
			IList<Dictionary<int, byte[]>> tables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, addresses[0][0] + 0x78, 0x900), 0x80, false);
			int index = 0x22C;
			// 0xEEC0 is 61120, which equals 320*191: one full-screen image at one byte per pixel.
			// In entry 1 the image starts at 0x22C and in entry 2 at 0x1E8. In each entry, the
			// compiled sprite code runs from the end of the image to the end of the entry.
			int size = 0xEEC0;
			byte[] img1 = Functions.GetNBytes(fileData, addresses[1][0] + index, size); index += size;
			byte[] batch1Code = Functions.GetNBytes(fileData, addresses[1][0] + index, addresses[1][1] - index);
			index = 0x1E8;
			size = 0xEEC0;
			byte[] img3 = Functions.GetNBytes(fileData, addresses[2][0] + index, size); index += size;
			byte[] batch2Code = Functions.GetNBytes(fileData, addresses[2][0] + index, addresses[2][1] - index);

			// Each flag list has 81 entries (indexes 0 to 80). Batch 1 sets the odd indexes from
			// 13 to 73. Batch 2 sets index 1 and the odd indexes from 5 to 75.
			IList<bool> batch1Flags = new List<bool>();
			for (int i = 0; i <= 80; i++)
				batch1Flags.Add(false);
			IList<int> batch1FlagIndexes = new List<int> { 13, 15, 17, 19, 21, 23, 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 49, 51, 53, 55, 57, 59, 61, 63, 65, 67, 69, 71, 73 };
			foreach (int i in batch1FlagIndexes)
				batch1Flags[i] = true;

			IList<bool> batch2Flags = new List<bool>();
			for (int i = 0; i <= 80; i++)
				batch2Flags.Add(false);
			IList<int> batch2FlagIndexes = new List<int> { 1, 5, 7, 9, 11, 13, 15, 17, 19, 21, 23, 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 49, 51, 53, 55, 57, 59, 61, 63, 65, 67, 69, 71, 73, 75 };
			foreach (int i in batch2FlagIndexes)
				batch2Flags[i] = true;

			// Batch 1 gets 43 palette indexes: twelve of 1, then thirty-one of 0. Batch 2 gets 39:
			// one of 0, two of 3, then thirty-six of 2.
			IList<int> batch1PaletteIndexes = new List<int>();
			for (int i = 0; i <= 11; i++)
				batch1PaletteIndexes.Add(0x01);
			for (int i = 12; i <= 42; i++)
				batch1PaletteIndexes.Add(0x00);
			IList<int> batch2PaletteIndexes = new List<int>();
			for (int i = 0; i <= 0; i++)
				batch2PaletteIndexes.Add(0x00);
			for (int i = 1; i <= 2; i++)
				batch2PaletteIndexes.Add(0x03);
			for (int i = 3; i <= 38; i++)
				batch2PaletteIndexes.Add(0x02);

			// The post-decode resize lists have the same lengths as the palette lists:
			// 14+6+6+8+1+1+1+1+1+3+1 = 43 for batch 1, and 1+38 = 39 for batch 2. Adding an entry
			// to one list without the others shifts which values go with which sprite.
			IList<ImgResize> postRes = new List<ImgResize>();
			for (int i = 0; i < 14; i++) postRes.Add(new ImgResize());
			for (int i = 0; i < 6; i++) postRes.Add(new ImgResize(0, 0, 0, -1));
			for (int i = 0; i < 6; i++) postRes.Add(new ImgResize(0, 0, 0, -1));
			for (int i = 0; i < 8; i++) postRes.Add(new ImgResize(-1, 0, 0, -2));
			postRes.Add(new ImgResize(0, 50, 0, 0));
			postRes.Add(new ImgResize(0, 50, 0, 0));
			postRes.Add(new ImgResize(0, 40, 0, 0));
			postRes.Add(new ImgResize());
			postRes.Add(new ImgResize(0, 0, 0, -4));
			for (int i = 0; i < 3; i++) postRes.Add(new ImgResize());
			postRes.Add(new ImgResize(-11, 0, 0, -12));

			IList<ImgResize> postRes2 = new List<ImgResize>();
			postRes2.Add(new ImgResize(0, 0, 0, -1));
			for (int i = 1; i < 39; i++) postRes2.Add(new ImgResize());

			OptionalActions resizer1 = new OptionalActions(batch1Flags, postRes);
			OptionalActions resizer2 = new OptionalActions(batch2Flags, postRes2);
			IList<Asset> img2 = Decode.CompiledSprite("batch 1 - {0}.bmp", batch1Code, tables, batch1PaletteIndexes, resizer1);
			IList<Asset> img4 = Decode.CompiledSprite("batch 2 - {0}.bmp", batch2Code, tables, batch2PaletteIndexes, resizer2);
			// The two full-screen images use different tables, tables[1] and tables[3], even
			// though both come from the same palette block.
			Sprite sprite1 = Decode.CLUT(img1, 320, 191, tables[1]);
			Sprite sprite2 = Decode.CLUT(img3, 320, 191, tables[3]);

			// Output order is the two full-screen images first, then all of batch 1, then all of
			// batch 2.
			IList<Asset> output = new List<Asset>();
			output.Add(new Asset("img1_1.bmp", sprite1));
			output.Add(new Asset("img2_1.bmp", sprite2));
			foreach (Asset a in img2)
				output.Add(a);
			foreach (Asset a in img4)
				output.Add(a);

			return output;
		}
	}
}
