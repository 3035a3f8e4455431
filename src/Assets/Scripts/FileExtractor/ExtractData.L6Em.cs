/*
 * Turns one archive into a list of assets: block 3 becomes sounds, and fixed byte ranges in blocks
 * 0 and 1 become sprites and a background CLUT image, all colored with palettes read from block 2.
 * A 2-byte count and a table of 4-byte sizes give each block's start. Blocks are padded to 2 kB,
 * and the first one starts at 2 kB. Within blocks 0 and 1, sections are found by adding hard-coded
 * lengths to a running offset. Each sprite batch is decoded with its own color-table ID list and,
 * for most batches, an OptionalActions bundle of flag lists, concatenation layouts and per-sprite
 * ImgResize values.
 */
using System.Collections.Generic;
using UnityEngine;



namespace FileExtractor{
	public partial class ExtractData
	{
		public static IList<Asset> L6_em(string fileName, byte[] fileData)
		{
			// fileData is replaced by whatever GetSectorsData returns. The file count at 0, the
			// size table and every block offset below are read from that result, not from the
			// bytes passed in.
			fileData = Functions.GetSectorsData(fileData);

			//Data table
			int nrFiles = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			// Each entry is a two-item list: [0] is the block's start offset and [1] is its size
			// as stored in the table. The code later indexes blocks 0 to 3, so a file declaring
			// fewer than four entries makes a List indexer throw ArgumentOutOfRangeException.
			IList<IList<int>> lstDataBlockInfo = new List<IList<int>>();
			// Block starts are computed, not read. They begin at 2048 and advance by each block's
			// size rounded up to a whole 2048-byte unit.
			int location = 2*1024; //Here start the data and implicit the data table at 2*1kB
			for (int i = 0; i < nrFiles; i++)
			{
				// The size table starts right after the 2-byte count, with one 4-byte entry per
				// block. Entry i is at 2 + i*4, so entry 2 is at byte 10.
				int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, 2 + i*4, 4));

				IList<int> lstInfo = new List<int>();
				// The start and size are recorded before padding, so [1] keeps the unpadded size.
				// Later reads that use [1] as a length stop at the declared end, not at the padded
				// end.
				lstInfo.Add(location);
				lstInfo.Add(size);
				lstDataBlockInfo.Add(lstInfo);
				// Rounding up to the next 2048 boundary: a size of 5000 leaves 904 over, so 1144
				// is added, giving 6144. The next block then starts three units later, for example
				// 2048 + 6144 = 8192. An exact multiple such as 4096 is left unchanged.
				if (size % (2*1024) > 0)
				{
					size += (2*1024) - (size % (2*1024)); // Data is block aligned;
				}
				location += size;
			}

			// offset is relative to block 0's start, not to the file. It starts 16 bytes past 2048
			// and then steps over a chain of sections that are never read. The hard-coded lengths
			// must stay in order, because each later slice depends on the running sum of all of
			// them.
			int offset = 2*1024 + 16;
			int sectionLength = 120;
			// Ten 120-byte sections are skipped here, adding 1200 in total.
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			// A single section of a different length sits between the two runs of 120-byte
			// sections, so sectionLength is changed for one step and then set back to 120.
			sectionLength = 1514;
			offset += sectionLength; //Do not use
			sectionLength = 120;
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			offset += sectionLength; //Do not use
			sectionLength = 19120;
			offset += sectionLength; //Do not use
			sectionLength = 17134;
			offset += sectionLength; //Do not use
			sectionLength = 16928;
			offset += sectionLength; //Do not use

			sectionLength = 16798;
			offset += sectionLength; //Do not use
			sectionLength = 20308;
			// First slice taken from block 0: 20308 bytes at block start + 75718. The next two
			// slices follow directly at 96026 and 115112.
			byte[] fileData06 = Functions.GetNBytes(fileData, lstDataBlockInfo[0][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 19086;
			byte[] fileData07 = Functions.GetNBytes(fileData, lstDataBlockInfo[0][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 32646;
			byte[] fileData08 = Functions.GetNBytes(fileData, lstDataBlockInfo[0][0] + offset, sectionLength);
			offset += sectionLength;
			// After the third sprite slice ends at 147758, a further 1080 * 4 = 4320 bytes are
			// stepped over. The background data therefore starts at 152078 and is 79200 bytes
			// long.
			offset += 1080 * 4;
			sectionLength = 79200;
			byte[] backgroundData = Functions.GetNBytes(fileData, lstDataBlockInfo[0][0] + offset, sectionLength);
			offset += sectionLength;

			// Block 1 has its own chain, so offset is reset to an absolute position within that
			// block instead of continuing from block 0's total.
			offset = 1932;
			sectionLength = 22060;
			// Traced offsets in block 1: this slice is at 1932, a 36750-byte gap follows at 23992,
			// and the next slices start at 60742, 137506, 150364, 171676 and 182818. The last
			// fixed slice ends at 194742.
			byte[] fileData11 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 36750;
			offset += sectionLength; //Do not use
			sectionLength = 76764;
			byte[] fileData12 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 12858;
			byte[] fileData13 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 21312;
			byte[] fileData14 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 11142;
			byte[] fileData15 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			sectionLength = 11924;
			byte[] fileData16 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, sectionLength);
			offset += sectionLength;
			// The final slice of block 1 runs from 194742 to the block's declared (unpadded) size.
			// Block 1 must declare at least 194742 bytes, or the requested length is negative.
			byte[] fileData17 = Functions.GetNBytes(fileData, lstDataBlockInfo[1][0] + offset, lstDataBlockInfo[1][1]-offset);

			// Only the first 768 bytes of block 2 are used. CLUT decoding below takes
			// lstColors[1], so this split must yield at least two tables.
			byte[] fileData18 = Functions.GetNBytes(fileData, lstDataBlockInfo[2][0], 768);
			IList<Dictionary<int, byte[]>> lstColors = Parser.DataBlockToColorTables(fileData18, 128, false);
			Parser.DataBlockToColorTables(fileData18, 256, false);
			// The whole of block 3, up to its declared size, is passed on as sound data.
			byte[] fileData19 = Functions.GetNBytes(fileData, lstDataBlockInfo[3][0], lstDataBlockInfo[3][1]);

			//Other variables that are hard to determine (section index and data for each sprite)
			IList<bool> lstFlags06 = new List<bool>();
			//The sections that use the new format
			for (int i = 0; i <= 15; i++)
			{
				// Sixteen entries, indices 0 to 15, all false. Only indices 0 to 3 are then set to
				// true.
				lstFlags06.Add(false);
			}
			List<int> lstFlags06B = new List<int>
			{
				0, 1, 2, 3
			};
			foreach (int idx in lstFlags06B)
			{
				lstFlags06[idx] = true;
			}

			//At the end sections that use the new format
			IList<bool> lstFlags08 = new List<bool>();
			for (int i = 0; i <= 80; i++)
			{
				lstFlags08.Add(false);
			}
			List<int> lstFlags08B = new List<int>
			{
				71
			};
			// lstFlags08C is the same list object as lstFlags08B, not a copy. The adds below
			// extend it, so the true set becomes 71 plus 0 to 31 plus 53 to 69: fifty indices in
			// all.
			IList<int> lstFlags08C = lstFlags08B;
			for (int i = 0; i <= 31; i++)
			{
				lstFlags08C.Add(i);
			}
			for (int i = 53; i <= 69; i++)
			{
				lstFlags08C.Add(i);
			}
			foreach (int idx in lstFlags08C)
			{
				lstFlags08[idx] = true;
			}

			//The sprites with a data index using the new format - color affected by CLUT
			IList<bool> lstFlags11 = new List<bool>();
			// Twenty-six entries. Every index except 3 ends up true, because the two loops below
			// skip it.
			for (int i = 0; i <= 25; i++)
			{
				lstFlags11.Add(false);
			}
			IList<int> lstFlags11B = new List<int>();
			for (int i = 0; i <= 2; i++)
			{
				lstFlags11B.Add(i);
			}
			for (int i = 4; i <= 25; i++)
			{
				lstFlags11B.Add(i);
			}
			foreach (int idx in lstFlags11B)
			{
				lstFlags11[idx] = true;
			}

			//ID data for the sprite that need additional datablock to be compiled in 1 data index
			IList<bool> lstFlags17 = new List<bool>();
			// Eighty-one entries, with true only at 0, 4, 17, 19, 49 and 50.
			for (int i = 0; i <= 80; i++)
			{
				lstFlags17.Add(false);
			}
			List<int> lstFlags17B = new List<int>
			{
				0, 4, 17, 19, 49, 50
			};
			foreach (int idx in lstFlags17B)
			{
				lstFlags17[idx] = true;
			}

			//Data stream for compiled sprite number 6
			IList<SpriteConcatenationData> lstSpriteConcatenationInfo06 = new List<SpriteConcatenationData>();
			// One concatenation record holds fifteen entries in order. The first four group two
			// sprites each at 96 by 65, and the next eleven hold single sprites with -1, -1
			// dimensions. LstNrSprites and LstDimensions are appended in step, so their positions
			// line up.
			SpriteConcatenationData newConcatenation = new SpriteConcatenationData();
			newConcatenation.Mode = 'H';
			for (int i = 0; i <= 3; i++)
			{
				newConcatenation.LstNrSprites.Add(2);
				newConcatenation.LstDimensions.Add(new List<int> { 96, 65 });
			}
			newConcatenation.Mode = 'H';
			for (int i = 0; i <= 10; i++)
			{
				newConcatenation.LstNrSprites.Add(1);
				newConcatenation.LstDimensions.Add(new List<int> { -1, -1 });
			}
			lstSpriteConcatenationInfo06.Add(newConcatenation);

			//Data stream for compiled sprite number 7
			IList<SpriteConcatenationData> lstSpriteConcatenationInfo07 = new List<SpriteConcatenationData>();

			// A fresh record is built for batch 0-7 with the same fifteen entries as batch 0-6.
			// Reusing the earlier object would append to its lists instead.
			newConcatenation = new SpriteConcatenationData();
			newConcatenation.Mode = 'H';
			for (int i = 0; i <= 3; i++)
			{
				newConcatenation.LstNrSprites.Add(2);
				newConcatenation.LstDimensions.Add(new List<int> { 96, 65 });
			}
			newConcatenation.Mode = 'H';
			for (int i = 0; i <= 10; i++)
			{
				newConcatenation.LstNrSprites.Add(1);
				newConcatenation.LstDimensions.Add(new List<int> { -1, -1 });
			}
			lstSpriteConcatenationInfo07.Add(newConcatenation);

			//Clut index number compiled sprite number 6
			IList<int> lstColorTableIDs06 = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				// Eleven zeros, so every sprite in this batch points at color table 0.
				lstColorTableIDs06.Add(0);
			}
			//Same as above for 07
			IList<int> lstColorTableIDs07 = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				lstColorTableIDs07.Add(0);
			}

			//Link data to section for 08
			IList<int> lstColorTableIDs08 = new List<int>();
			// The loop counters only decide how many items are added. The list has 70 entries:
			// positions 0 to 20 hold 1 and positions 21 to 69 hold 0, whatever the counter values
			// 31 to 100 suggest.
			for (int i = 31; i <= 51; i++)
			{
				lstColorTableIDs08.Add(1);
			}
			for (int i = 52; i <= 100; i++)
			{
				lstColorTableIDs08.Add(0);
			}

			// Color index for each genereted sprite - 09
			IList<int> lstColorTableIDs09 = new List<int>();
			// 1001 zeros, so every sprite of the batch it is given to uses table 0.
			for (int i = 0; i <= 1000; i++)
			{
				lstColorTableIDs09.Add(0);
			}

			//Color table for each ID format 10
			IList<int> lstColorTableIDs10 = new List<int>();
			// These lists are named by position, not by batch. IDs09 goes to batch 1-1, IDs10 to
			// 1-2, and so on up to IDs15 for batch 1-7, as the decode calls below show.
			for (int i = 0; i <= 40; i++)
			{
				lstColorTableIDs10.Add(1);
			}
			//Lst size of each Color/Pallete color ID format - 11
			IList<int> lstColorTableIDs11 = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				lstColorTableIDs11.Add(1);
			}
			//Lst size of each Color/Pallete color ID format - 12
			IList<int> lstColorTableIDs12 = new List<int>();
			for (int i = 0; i <= 10; i++)
			{
				lstColorTableIDs12.Add(1);
			}
			//Lst size of each Color/Pallete color ID format - 13
			IList<int> lstColorTableIDs13 = new List<int>();
			for (int i = 0; i <= 20; i++)
			{
				lstColorTableIDs13.Add(1);
			}
			//Lst size of each Color/Pallete color ID format - 14
			IList<int> lstColorTableIDs14 = new List<int>();
			// Twenty-one zeros, unlike the all-ones lists before it.
			for (int i = 0; i <= 20; i++)
			{
				lstColorTableIDs14.Add(0);
			}
			// Lst size of each Color/Pallete color ID format - 15
			IList<int> lstColorTableIDs15 = new List<int>();
			for (int i = 0; i <= 50; i++)
			{
				lstColorTableIDs15.Add(0);
			}

			// Extra transletion for 06/07
			IList<ImgResize> lstTexturePositionExtra06 = new List<ImgResize>();

			//Start at name value 11 - 21
			lstTexturePositionExtra06.Add(new ImgResize());
			// Twenty-two entries in all: eleven single adds, then loops whose counters 11 to 20
			// match the positions they fill, then one final entry at position 21. Plain
			// ImgResize() entries fill slots that need no adjustment, so later values keep their
			// positions.
			lstTexturePositionExtra06.Add(new ImgResize());
			lstTexturePositionExtra06.Add(new ImgResize(0, 22, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 21, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 21, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 21, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 20, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 20, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 13, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize(0, 6, 0, 0));
			lstTexturePositionExtra06.Add(new ImgResize());
			for (int i = 11; i <= 15; i++)
			{
				lstTexturePositionExtra06.Add(new ImgResize(0, 0, 0, -1));
			}

			for (int i = 16; i <= 20; i++)
			{
				lstTexturePositionExtra06.Add(new ImgResize());
			}
			lstTexturePositionExtra06.Add(new ImgResize(0, 0, 0, -1));


			// Extra transletion for 07
			IList<ImgResize> lstTexturePositionExtra07 = new List<ImgResize>();
			// A single entry, paired below with the batch 1-1 options.
			lstTexturePositionExtra07.Add(new ImgResize(-7, 0, 0, -16));


			// Extra transletion for 08
			IList<ImgResize> lstTexturePositionExtra08 = new List<ImgResize>();
			lstTexturePositionExtra08.Add(new ImgResize());
			lstTexturePositionExtra08.Add(new ImgResize());
			lstTexturePositionExtra08.Add(new ImgResize());
			// Positions 0 to 2 are defaults, position 3 is adjusted, and the loop fills positions
			// 4 to 14. The explicit entries that follow start at position 15, giving 39 entries.
			lstTexturePositionExtra08.Add(new ImgResize(0, 3, 6, 0));
			for (int i = 4; i <= 14; i++)
			{
				lstTexturePositionExtra08.Add(new ImgResize());
			}
			lstTexturePositionExtra08.Add(new ImgResize(0, 0, 5, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 1, 3, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 4, 0, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 9, 2, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 3, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 10, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 14, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 23, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 32, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 36, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 36, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 12, 36, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 26, 5, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 26, 3, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 25, 0, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 23, 2, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 22, 3, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 13, 10, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 7, 14, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 0, 23, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 0, 32, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 3, 36, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 7, 36, 0));
			lstTexturePositionExtra08.Add(new ImgResize(0, 10, 36, 0));

			// Extra transletion for 09
			IList<ImgResize> lstTexturePositionExtra09 = new List<ImgResize>();
			// Eight entries with the same first value and a fourth value that falls from -32 to
			// -79, repeating -79 for the last three.
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -32));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -42));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -53));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -63));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -73));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -79));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -79));
			lstTexturePositionExtra09.Add(new ImgResize(-12, 0, 0, -79));

			// Extra transletion for 10
			IList<ImgResize> lstTexturePositionExtra10 = new List<ImgResize>();
			// Eight entries varying only in the last two arguments.
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 12, -74));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 8, -66));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 4, -55));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 0, -43));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 4, -32));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 8, -19));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 9, -10));
			lstTexturePositionExtra10.Add(new ImgResize(0, 0, 9, 0));

			//Extra transletion for 11
			IList<ImgResize> lstTexturePositionExtra11 = new List<ImgResize> {
				new ImgResize(0, 0, 27, 0),
				new ImgResize(0, 0, 27, 0),
				new ImgResize(0, 0, 27, 0),
				new ImgResize(0, 0, 24, 0),
				new ImgResize(0, 0, 21, 0),
				new ImgResize(0, 0, 18, 0),
				new ImgResize(0, 0, 16, 0),
				new ImgResize(0, 0, 13, 0),
				new ImgResize(0, 0, 11, 0),
				new ImgResize(0, 0, 8, 0),
				new ImgResize(0, 0, 6, 0),
				new ImgResize(0, 0, 3, 0),
				new ImgResize()
			};

			//Extra transletion for 12
			IList<ImgResize> lstTexturePositionExtra12 = new List<ImgResize>();
			// Forty-four entries. Blank lines in this run only group the adds and do not affect
			// positions, so inserting or removing one entry shifts every later sprite's
			// adjustment.
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize(0, 3, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 1, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 1, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize(0, 31, 9, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 28, 12, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 25, 14, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 20, 19, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 14, 22, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 7, 17, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 4, 12, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 2, 7, 0));
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize(0, 0, 9, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 1, 12, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 2, 14, 0));

			lstTexturePositionExtra12.Add(new ImgResize(0, 4, 19, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 7, 22, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 14, 17, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 20, 12, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 24, 7, 0));

			lstTexturePositionExtra12.Add(new ImgResize(0, 26, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 12, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 10, 0, 0));

			lstTexturePositionExtra12.Add(new ImgResize(0, 7, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 4, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 2, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize());
			lstTexturePositionExtra12.Add(new ImgResize(0, 1, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 16, 0, 0));
			lstTexturePositionExtra12.Add(new ImgResize(0, 18, 0, 0));

			//Data stream options
			OptionalActions optActions06 = new OptionalActions(lstSpriteConcatenationInfo06, lstFlags06);
			// Which OptionalActions constructor runs is picked from the argument types, so each
			// bundle carries only the lists passed to it.
			OptionalActions optActions07 = new OptionalActions(lstSpriteConcatenationInfo07);
			// Lists are paired by order, not by their numeric names: lstFlags08 goes with
			// lstTexturePositionExtra06, lstFlags11 with Extra07, Extra08 to Extra11 go alone, and
			// lstFlags17 goes with Extra12.
			OptionalActions optActions08 = new OptionalActions(lstFlags08, lstTexturePositionExtra06);
			OptionalActions optActions09 = new OptionalActions(lstFlags11, lstTexturePositionExtra07);
			OptionalActions optActions10 = new OptionalActions(lstTexturePositionExtra08);
			OptionalActions optActions11 = new OptionalActions(lstTexturePositionExtra09);
			OptionalActions optActions12 = new OptionalActions(lstTexturePositionExtra10);
			OptionalActions optActions13 = new OptionalActions(lstTexturePositionExtra11);
			OptionalActions optActions14 = new OptionalActions(lstFlags17, lstTexturePositionExtra12);

			// Extration encoder
			IList<Asset> lstSprites06 = Decode.CompiledSprite("batch 0-6 - {0}.bmp", fileData06, lstColors, lstColorTableIDs06, optActions06);
			// Each name is a composite-format pattern with a {0} slot, and the batch label in it
			// identifies the source block and slice. All batches share lstColors, so the per-batch
			// ID lists decide which table each sprite takes.
			IList<Asset> lstSprites07 = Decode.CompiledSprite("batch 0-7 - {0}.bmp", fileData07, lstColors, lstColorTableIDs07, optActions07);
			IList<Asset> lstSprites08 = Decode.CompiledSprite("batch 0-8 - {0}.bmp", fileData08, lstColors, lstColorTableIDs08, optActions08);
			// Bundles shift against the batch names from here on: optActions09 drives batch 1-1,
			// and so on, up to optActions12 for batch 1-4.
			IList<Asset> lstSprites11 = Decode.CompiledSprite("batch 1-1 - {0}.bmp", fileData11, lstColors, lstColorTableIDs09, optActions09);
			IList<Asset> lstSprites12 = Decode.CompiledSprite("batch 1-2 - {0}.bmp", fileData12, lstColors, lstColorTableIDs10, optActions10);
			IList<Asset> lstSprites13 = Decode.CompiledSprite("batch 1-3 - {0}.bmp", fileData13, lstColors, lstColorTableIDs11, optActions11);
			IList<Asset> lstSprites14 = Decode.CompiledSprite("batch 1-4 - {0}.bmp", fileData14, lstColors, lstColorTableIDs12, optActions12);
			// Batch 1-5 is decoded with no OptionalActions. That is why optActions13 and
			// optActions14 go to batches 1-6 and 1-7.
			IList<Asset> lstSprites15 = Decode.CompiledSprite("batch 1-5 - {0}.bmp", fileData15, lstColors, lstColorTableIDs13);
			IList<Asset> lstSprites16 = Decode.CompiledSprite("batch 1-6 - {0}.bmp", fileData16, lstColors, lstColorTableIDs14, optActions13);
			IList<Asset> lstSprites17 = Decode.CompiledSprite("batch 1-7 - {0}.bmp", fileData17, lstColors, lstColorTableIDs15, optActions14);

			//BackGround CLUT
			Sprite clutSprite = Decode.CLUT(backgroundData, 360, 0, lstColors[1]);

			//Sound effects
			IList<Asset> lstSounds04 = Decode.CompressedSound(fileData19, "sfx4 - {0}.wav");

			//The background CLUT is stored as img0_19.bmp
			IList<Asset> lstAssets = new List<Asset>
			{
				new Asset("img0_19.bmp", clutSprite)
			};

			//Get the sprites and the sounds all together and give back to caller
			foreach (Asset sprite in lstSprites06)
			{
				// Output order is fixed: the CLUT image first, then sprite batches 0-6, 0-7, 0-8
				// and 1-1 to 1-7, then the sounds. Reordering these loops changes the order
				// callers see.
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites07)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites08)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites11)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites12)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites13)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites14)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites15)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites16)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sprite in lstSprites17)
			{
				lstAssets.Add(sprite);
			}
			foreach (Asset sound in lstSounds04)
			{
				lstAssets.Add(sound);
			}
			// The returned list is newly built here, so adding to it does not change the per-batch
			// lists.
			return lstAssets;

		}

	}

}
