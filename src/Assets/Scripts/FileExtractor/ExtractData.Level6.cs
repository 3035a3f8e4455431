/*
 * Unpacks one sector-based container into a flat list of named image and sound assets. After
 * Functions.GetSectorsData, a header table gives each section's size, and each section's start is
 * found by rounding the sizes before it up to 2048-byte boundaries. Every later slice is an offset
 * inside one of the first five sections. sectionRef[0] supplies the color tables, sectionRef[1] to
 * sectionRef[3] supply raw image blocks and compiled sprite batches, and sectionRef[4] supplies
 * compressed sound. The section table must be built before any slice is taken, and the color
 * tables must be read before any decode, because every Decode call takes one of them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FileExtractor {
	public partial class ExtractData {
		// Manga
		public static IList<Asset> Level6(string fileName, byte[] fileData) {
			
			// The parameter is reassigned, so every offset below, including the header reads at 0
			// and 2, indexes the array returned by Functions.GetSectorsData rather than the bytes
			// that were passed in.
			fileData = Functions.GetSectorsData(fileData);
			// The section count is the first two bytes, converted by Parser.ArrayToInt. The rest
			// of the method reads sectionRef[0] through sectionRef[4], so with a count below five
			// those list indexers throw ArgumentOutOfRangeException.
			int noOfSections = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));			
			// Each entry is a two-item list: [0] is the absolute start offset of the section and
			// [1] is its size as stored in the header, without padding.
			IList<IList<int>> sectionRef = new List<IList<int>>();
			// The first 2048-byte block holds the count and the size table, so the first section
			// starts right after it. Entry i sits at byte 2 + 4i, so 511 entries end at byte 2046,
			// still inside that block.
			int fileIndex = 2048;
			for (int i = 0; i < noOfSections; i++) {
				// Entry i is read from bytes 2 + 4i through 5 + 4i. For example, i = 0 reads bytes
				// 2 to 5 and i = 1 reads bytes 6 to 9.
				int sectionSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));
				IList<int> aux = new List<int>();
				// The start is recorded before the padding is added, and the stored size stays
				// unpadded. Later whole-section reads (batch7Data, batch8Data, section5) therefore
				// stop at the real end of the data rather than at the sector boundary.
				aux.Add(fileIndex);
				aux.Add(sectionSize);
				sectionRef.Add(aux);
				// The size is rounded up to the next multiple of 2048 only to advance fileIndex.
				// Example: a size of 5000 leaves a remainder of 904, adds 1144 and becomes 6144,
				// so a section starting at 2048 is followed by one at 8192. A size of exactly 4096
				// has remainder 0 and is left unchanged.
				if (sectionSize % 2048 > 0) {
					sectionSize += (2048 -
					(sectionSize % 2048));
				}
				// Sections are taken to sit back to back in header order, so a wrong size in any
				// entry shifts the start of every later section.
				fileIndex += sectionSize;
			}
			
			// Both start empty and are replaced below before they are used.
			byte[] img1_1Data = new byte[] {};
			byte[] batch1Data = new byte[] {};
			
			// l_fileIndex is a cursor relative to the start of whichever section is being read,
			// and l_sectionSize is the length of the next slice. Both are reused for every section
			// and reset where a new section begins.
			int l_fileIndex = 0;
			int l_sectionSize = 0;
						
			// Section 1
			byte[] clutData = Functions.GetNBytes(fileData, sectionRef[0][0] + 120, 768);
			// The 768 bytes taken from offset 120 of sectionRef[0] are split by
			// Parser.DataBlockToColorTables with a second argument of 128. Everything below uses
			// only clutLib1[0] and clutLib1[1], so the call has to produce at least two tables or
			// those indexers throw.
			IList<Dictionary<int, byte[]>> clutLib1 = Parser.DataBlockToColorTables(clutData, 128, false);
			Parser.DataBlockToColorTables(clutData, 256, false);
			
			//Profile Img
			l_fileIndex = (0);
			// 42 × 80 × 2 = 6720 bytes are read from the very start of sectionRef[1]. Decode.CLUT
			// later reads this block with sizes 320 and 21, and 320 × 21 is also 6720.
			l_sectionSize = (42 * 80 * 2);
			img1_1Data = Functions.GetNBytes(fileData, sectionRef[1][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			
			// The cursor is reset to an absolute offset inside sectionRef[2], and every read
			// through batch7Data is chained from here. The 116700-byte batch ends at 6084 + 116700
			// = 122784.
			l_fileIndex = (6084);
			l_sectionSize = (116700);
			batch1Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
						
			// 48 bytes are skipped, moving the cursor from 122784 to 122832, where the first of
			// ten 120-byte image blocks starts.
			l_fileIndex += (6 * 8); //  48
			l_sectionSize = (120);
			// Each block is 120 bytes, which equals the 10 × 12 sizes later passed to Decode.CLUT
			// for it. After the tenth read the cursor stands at 122832 + 1200 = 124032.
			byte[] img2_1Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_2Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_3Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_4Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_5Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_6Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_7Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_8Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_9Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_10Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;

			// A 1514-byte sprite batch sits between the two runs of 120-byte blocks and moves the
			// cursor from 124032 to 125546.
			l_sectionSize = (1514);
			byte[] batch2Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;

			// Three more 120-byte blocks are stepped over without being read, taking the cursor to
			// 125546 + 360 = 125906. The asset names later jump from img2_10 to img2_14 across
			// these three positions.
			l_sectionSize = (120);
			l_fileIndex += l_sectionSize;
			l_fileIndex += l_sectionSize;
			l_fileIndex += l_sectionSize;
			byte[] img2_14Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_15Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_16Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img2_17Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			// One more 120-byte block after img2_17 is stepped over. The four reads ended at
			// 125906 + 480 = 126386, so the next batch starts at 126506.
			l_fileIndex += l_sectionSize;

			// The next four batches have fixed lengths and are chained. 126506 + 19120 = 145626,
			// then 17134 brings the cursor to 162760, 16928 to 179688 and 16798 to 196486.
			l_sectionSize = (19120);
			byte[] batch3Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			
			l_sectionSize = (17134);
			byte[] batch4Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			
			l_sectionSize = (16928);
			byte[] batch5Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			
			l_sectionSize = (16798);
			byte[] batch6Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			
			// The last batch of sectionRef[2] takes whatever remains before the section's unpadded
			// size. Its length is sectionRef[2][1] − 196486, so it follows the header entry rather
			// than a fixed constant.
			byte[] batch7Data = Functions.GetNBytes(fileData, sectionRef[2][0] + l_fileIndex, sectionRef[2][1] - l_fileIndex);
			
			// Section 4
			l_fileIndex = (2940);
			// In sectionRef[3] the cursor starts at 2940, and sixteen 1600-byte blocks follow back
			// to back, ending at 2940 + 16 × 1600 = 28540.
			l_sectionSize = (1600);
			byte[] img3_1Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_2Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_3Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_4Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_5Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_6Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_7Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_8Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_9Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_10Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_11Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_12Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_13Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_14Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_15Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] img3_16Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;

			// Fifteen 400-byte blocks follow directly, moving the cursor from 28540 to 28540 + 15
			// × 400 = 34540.
			l_sectionSize = (400);
			byte[] icon1 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon2 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon3 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon4 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon5 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon6 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon7 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon8 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon9 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon10 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon11 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon12 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon13 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon14 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;
			byte[] icon15 = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, l_sectionSize);
			l_fileIndex += l_sectionSize;

			// The final batch of sectionRef[3] runs from 34540 to the section's unpadded end, so
			// its length is sectionRef[3][1] − 34540.
			byte[] batch8Data = Functions.GetNBytes(fileData, sectionRef[3][0] + l_fileIndex, sectionRef[3][1] - l_fileIndex);
			
			// Section 5
			byte[] section5 = Functions.GetNBytes(fileData, sectionRef[4][0], sectionRef[4][1]);
			
			// This builds seventy-one flags, indices 0 to 70, all false except the eleven indices
			// listed next. The list goes into optionalActions6 together with optionalImgResize3
			// for the batch7 decode.
			IList<bool>batch7Flags = new List<bool>();
			for (int i = 0; i <= 70; i++) {
				batch7Flags.Add(false);
			}
			IList<int> tmpIdx1 = new List<int>(new int[]{0, 1, 2, 3, 12, 29, 37, 39, 41, 58, 61});
			foreach (int index in tmpIdx1) {
				batch7Flags[index] = true;
			}
			
			// This builds 281 flags, indices 0 to 280, the same count as the entries built in
			// optionalConcatenation2 below. All three of the flags, that concatenation and
			// optionalImgResize4 go into optionalActions7 for batch8.
			IList<bool>batch8Flags = new List<bool>();
			for (int i = 0; i <= 280; i++) {
				batch8Flags.Add(false);
			}
			// The true indices are the 24 listed here, plus the odd numbers 1 to 15 (eight values)
			// and the even numbers 66 to 76 (six values). That makes 38 in all with no repeats.
			// The largest, 274, stays inside the 281-entry list; an index above 280 would throw.
			IList<int> tmpIdx2 = new List<int>(new int[]{16, 17, 31, 39, 40, 49, 56, 64, 83, 114, 125, 141, 161, 162, 203, 204, 211, 212, 221, 238, 251, 264, 265, 274});
			for (int i = 1; i <= 15; i+= 2) {
				tmpIdx2.Add(i);
			}
			for(int i = 66; i <= 76; i+= 2) {
				tmpIdx2.Add(i);
			}
			foreach (int index in tmpIdx2) {
				batch8Flags[index] = true;
			}
						
			// This builds 501 identical entries, each with a count of 4 and dimensions 20, 20,
			// under mode 'V'. The set is wrapped in optionalActions1 and is used only for batch1.
			IList<SpriteConcatenationData> optionalConcatenation1 = new List<SpriteConcatenationData>();
			SpriteConcatenationData tmpDimensions1 = new SpriteConcatenationData();
			tmpDimensions1.Mode = 'V';
			for (int i = 0; i <= 500; i++) {
				tmpDimensions1.LstNrSprites.Add(4);
				tmpDimensions1.LstDimensions.Add(new List<int>(new int[]{20, 20}));
			}			
			optionalConcatenation1.Add(tmpDimensions1);
			
			IList<SpriteConcatenationData> optionalConcatenation2 = new List<SpriteConcatenationData>();
			tmpDimensions1 = new SpriteConcatenationData();
			tmpDimensions1.Mode = 'V';
			// Entries 0 to 23 and 26 to 280 get a count of 1 and dimensions −1, −1, while entries
			// 24 and 25 get a count of 2 and 55, 60. That gives 24 + 2 + 255 = 281 entries,
			// matching batch8Flags.
			for (int i = 0; i <= 23; i++) {
				tmpDimensions1.LstNrSprites.Add(1);
				tmpDimensions1.LstDimensions.Add(new List<int>(new int[]{-1, -1}));
			}
			for (int i = 24; i <= 25; i++) {
				tmpDimensions1.LstNrSprites.Add(2);
				tmpDimensions1.LstDimensions.Add(new List<int>(new int[]{55, 60}));
			}
			for (int i = 26; i <= 280; i++) {
				tmpDimensions1.LstNrSprites.Add(1);
				tmpDimensions1.LstDimensions.Add(new List<int>(new int[]{-1, -1}));
			}			
			optionalConcatenation2.Add(tmpDimensions1);
			
			// batch1's 1061 entries are all 1, while every other list below is filled with 0. The
			// lengths for batches 1 to 8 are 1061, 21, 21, 21, 31, 21, 251 and 1901, since each
			// loop runs from 0 to its bound inclusive.
			IList<int> batch1PaletteIndexes = new List<int>();
			for (int i = 0; i <= 1060; i++) {
				batch1PaletteIndexes.Add(1);
			}
			IList<int> batch2PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++) {
				batch2PaletteIndexes.Add(0);
			}
			IList<int> batch3PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++) {
				batch3PaletteIndexes.Add(0);
			}
			IList<int> batch4PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++) {
				batch4PaletteIndexes.Add(0);
			}
			IList<int> batch5PaletteIndexes = new List<int>();
			for (int i = 0; i <= 30; i++) {
				batch5PaletteIndexes.Add(0);
			}
			IList<int> batch6PaletteIndexes = new List<int>();
			for (int i = 0; i <= 20; i++) {
				batch6PaletteIndexes.Add(0);
			}
			IList<int> batch7PaletteIndexes = new List<int>();
			for (int i = 0; i <= 250; i++) {
				batch7PaletteIndexes.Add(0);
			}
			IList<int> batch8PaletteIndexes = new List<int>();
			for (int i = 0; i <= 1900; i++) {
				batch8PaletteIndexes.Add(0);
			}
			
			// This list has sixteen entries: indices 0 to 7 use the parameterless ImgResize and 8
			// to 15 are explicit. Only 8 and 12 differ from all zeros, each with 1 as the second
			// argument.
			IList<ImgResize> batch3ImgResize = new List<ImgResize>();
			for (int i = 0; i <= 7; i++) {
				batch3ImgResize.Add(new ImgResize());
			}
			batch3ImgResize.Add(new ImgResize(0, 1, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 1, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));
			batch3ImgResize.Add(new ImgResize(0, 0, 0, 0));

			// This list also has sixteen entries, for batch4. Indices 8 to 15 all carry −3 as the
			// fourth argument, and index 12 also has 1 as the second, as it does in
			// batch3ImgResize.
			IList<ImgResize> optionalImgResize1 = new List<ImgResize>();			
			for (int i = 0; i <= 7; i++) {
				optionalImgResize1.Add(new ImgResize());
			}
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3)); // 8
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3)); // 9
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3)); // 10
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3)); // 11
			optionalImgResize1.Add(new ImgResize(0, 1, 0, -3)); // 12
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3)); // 13
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3));
			optionalImgResize1.Add(new ImgResize(0, 0, 0, -3));

			
			
			// Player creation
			IList<ImgResize> batch5ImgResize = new List<ImgResize>();
			// This list has twenty-five entries for batch5: 0 to 15 and 21 to 24 are
			// parameterless, and only 16 to 20 carry explicit values.
			for (int i = 0; i <= 15; i++) {
				batch5ImgResize.Add(new ImgResize());
			}
			batch5ImgResize.Add(new ImgResize(0, 2, 0, 0));  //16
			batch5ImgResize.Add(new ImgResize(0, 2, 0, 0)); // 17
			batch5ImgResize.Add(new ImgResize(0, 2, 0, 0)); // 18
			batch5ImgResize.Add(new ImgResize(0, 3, 4, 0)); // 19
			batch5ImgResize.Add(new ImgResize(0, 11, 3, 0)); // 20
			for (int i = 21; i <= 24; i++) {
				batch5ImgResize.Add(new ImgResize());
			}
			
			// This list has sixteen explicit entries for batch6. The first four are all zeros, the
			// next four change only the third argument, and the last eight all have −2 as the
			// fourth.
			IList<ImgResize> optionalImgResize2 = new List<ImgResize>();
			optionalImgResize2.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize2.Add(new ImgResize(0, 0, 4, 0));
			optionalImgResize2.Add(new ImgResize(0, 3, 0, -2));
			optionalImgResize2.Add(new ImgResize(0, 3, 0, -2));
			optionalImgResize2.Add(new ImgResize(0, 3, 0, -2));
			optionalImgResize2.Add(new ImgResize(0, 3, 0, -2));
			optionalImgResize2.Add(new ImgResize(0, 3, 1, -2));
			optionalImgResize2.Add(new ImgResize(0, 3, 1, -2));
			optionalImgResize2.Add(new ImgResize(0, 1, 1, -2));
			optionalImgResize2.Add(new ImgResize(0, 0, 4, -2));

			IList<ImgResize> optionalImgResize3 = new List<ImgResize>();
			// This list has forty-nine entries, indices 0 to 48, paired with the 71 batch7Flags in
			// optionalActions6. Every entry has zero as its first and fourth argument; only the
			// second and third vary.
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 5, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 6, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 5, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 4, 9, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 7, 0));
			optionalImgResize3.Add(new ImgResize(0, 2, 5, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 3, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 2, 1, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize3.Add(new ImgResize(0, 4, 2, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize3.Add(new ImgResize(0, 2, 5, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 4, 0));
			optionalImgResize3.Add(new ImgResize(0, 2, 5, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 7, 0));
			optionalImgResize3.Add(new ImgResize(0, 4, 9, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize3.Add(new ImgResize(0, 0, 0, 0));
			
			IList<ImgResize> optionalImgResize4 = new List<ImgResize>();
			// Indices 0 to 20 come first. Within them, 8 to 17 are the only entries with a nonzero
			// first value, and 18 to 20 change only the fourth.
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(2, 5, 2, 2));
			optionalImgResize4.Add(new ImgResize(2, 4, 2, 1));
			optionalImgResize4.Add(new ImgResize(2, 5, 2, 1));
			optionalImgResize4.Add(new ImgResize(2, 5, 2, 1));
			optionalImgResize4.Add(new ImgResize(2, 3, 2, 1));
			optionalImgResize4.Add(new ImgResize(2, 4, 3, 1));
			optionalImgResize4.Add(new ImgResize(2, 6, 2, 1));
			optionalImgResize4.Add(new ImgResize(3, 1, 3, 1));
			optionalImgResize4.Add(new ImgResize(2, 6, 3, 1));
			optionalImgResize4.Add(new ImgResize(3, 4, 5, 2));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, -1));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, -1));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, -4));
			// i runs from 21 to 41, which is exactly the index each of these 21 all-zero entries
			// receives. The next Add therefore lands at index 42.
			for (int i = 21; i <= 41; i++) {
				optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			}
			// This is index 42. The list ends at index 236, giving 237 entries in total, fewer
			// than the 281 flags and concatenation entries passed alongside it.
			optionalImgResize4.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 2, 0));
			// This is index 49. Within indices 49 to 60, entries 49, 50 and 54 have negative first
			// and fourth values. Entries 56, 57 and 59 have only a negative first value, and 58
			// and 60 only a negative fourth.
			optionalImgResize4.Add(new ImgResize(-14, 0, 0, -15));
			optionalImgResize4.Add(new ImgResize(-7, 0, 0, -16));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(-11, 0, 0, -9));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(-3, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(-1, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, -2));
			optionalImgResize4.Add(new ImgResize(-3, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, -2));
			// From index 61 to the last index, 236, every entry has zero first and fourth values
			// except index 134, whose first value is −1.
			optionalImgResize4.Add(new ImgResize(0, 10, 17, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 13, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 9, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 9, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 7, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 5, 0)); 
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 6, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 6, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 6, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 7, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 16, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 16, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 23, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 6, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 10, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 8, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 10, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 8, 0));
			optionalImgResize4.Add(new ImgResize(0, 7, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 9, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 6, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 10, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 13, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 15, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 5, 6, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(-1, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 18, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 11, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 8, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 18, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 18, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 16, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 13, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 9, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 22, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 18, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 11, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 8, 9, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 13, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 16, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 18, 0));
			optionalImgResize4.Add(new ImgResize(0, 5, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 5, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 9, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 14, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 18, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 5, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 3, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 2, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 1, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 2, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 3, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 4, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 1, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 19, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 18, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 18, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 17, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 13, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 8, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 4, 0, 0));
			optionalImgResize4.Add(new ImgResize(0, 0, 0, 0));
			
			// Each OptionalActions bundles the extras for one batch through a different
			// constructor overload: concatenation only, resize only, flags with resize, or
			// concatenation with flags and resize.
			OptionalActions optionalActions1 = new OptionalActions(optionalConcatenation1);
			OptionalActions optionalActions2 = new OptionalActions(batch3ImgResize);
			OptionalActions optionalActions3 = new OptionalActions(optionalImgResize1);
			OptionalActions optionalActions4 = new OptionalActions(batch5ImgResize);
			OptionalActions optionalActions5 = new OptionalActions(optionalImgResize2);
			OptionalActions optionalActions6 = new OptionalActions(batch7Flags, optionalImgResize3);
			OptionalActions optionalActions7 = new OptionalActions(optionalConcatenation2, batch8Flags, optionalImgResize4);
			
			// All eight batches share clutLib1 and take their own palette index list.
			// optionalActions1 goes with batch1, and optionalActions2 to 7 go with batch3 to
			// batch8 in order. batch2 is decoded without this argument. The names run from 2-1 to
			// 2-7, and the eighth batch is 3-1.
			IList<Asset> batch1 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", batch1Data, clutLib1, batch1PaletteIndexes, optionalActions1);
			IList<Asset> batch2 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", batch2Data, clutLib1, batch2PaletteIndexes);
			IList<Asset> batch3 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", batch3Data, clutLib1, batch3PaletteIndexes, optionalActions2);
			IList<Asset> batch4 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", batch4Data, clutLib1, batch4PaletteIndexes, optionalActions3);
			IList<Asset> batch5 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", batch5Data, clutLib1, batch5PaletteIndexes, optionalActions4);
			IList<Asset> batch6 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", batch6Data, clutLib1, batch6PaletteIndexes, optionalActions5);
			IList<Asset> batch7 = Decode.CompiledSprite("batch 2-7 - {0}.bmp", batch7Data, clutLib1, batch7PaletteIndexes, optionalActions6);
			IList<Asset> batch8 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", batch8Data, clutLib1, batch8PaletteIndexes, optionalActions7);
			
			// The 6720 bytes read from sectionRef[1] are decoded with 320 and 21, whose product is
			// 6720, against clutLib1[0].
			Sprite sprite_1 = Decode.CLUT(img1_1Data, 320, 21, clutLib1[0]);
	
			// Each 120-byte block is decoded with sizes 10 and 12, whose product is 120, against
			// clutLib1[0].
			Sprite sprite_2 = Decode.CLUT(img2_1Data, 10, 12, clutLib1[0]);
			Sprite sprite_3 = Decode.CLUT(img2_2Data, 10, 12, clutLib1[0]);
			Sprite sprite_4 = Decode.CLUT(img2_3Data, 10, 12, clutLib1[0]);
			Sprite sprite_5 = Decode.CLUT(img2_4Data, 10, 12, clutLib1[0]);
			Sprite sprite_6 = Decode.CLUT(img2_5Data, 10, 12, clutLib1[0]);
			Sprite sprite_7 = Decode.CLUT(img2_6Data, 10, 12, clutLib1[0]);
			Sprite sprite_8 = Decode.CLUT(img2_7Data, 10, 12, clutLib1[0]);
			Sprite sprite_9 = Decode.CLUT(img2_8Data, 10, 12, clutLib1[0]);
			Sprite sprite_10 = Decode.CLUT(img2_9Data, 10, 12, clutLib1[0]);
			Sprite sprite_11 = Decode.CLUT(img2_10Data, 10, 12, clutLib1[0]);
			// The four blocks read after the three stepped-over positions also get an ImgResize
			// with −1 as the second argument, which none of img2_1 to img2_10 receive.
			Sprite sprite_13 = Decode.CLUT(img2_14Data, 10, 12, clutLib1[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite_14 = Decode.CLUT(img2_15Data, 10, 12, clutLib1[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite_15 = Decode.CLUT(img2_16Data, 10, 12, clutLib1[0], new ImgResize(0, -1, 0, 0));
			Sprite sprite_16 = Decode.CLUT(img2_17Data, 10, 12, clutLib1[0], new ImgResize(0, -1, 0, 0));
						
						
			// The sectionRef[3] blocks switch to clutLib1[1] and pass 0 as the second size. The
			// 1600-byte blocks use 80 as the first size, and the 400-byte icons below use 20.
			Sprite sprite_17 = Decode.CLUT(img3_1Data, 80, 0, clutLib1[1]);
			Sprite sprite_18 = Decode.CLUT(img3_2Data, 80, 0, clutLib1[1]);
			Sprite sprite_19 = Decode.CLUT(img3_3Data, 80, 0, clutLib1[1]);
			Sprite sprite_20 = Decode.CLUT(img3_4Data, 80, 0, clutLib1[1]);
			Sprite sprite_21 = Decode.CLUT(img3_5Data, 80, 0, clutLib1[1]);
			Sprite sprite_22 = Decode.CLUT(img3_6Data, 80, 0, clutLib1[1]);
			Sprite sprite_23 = Decode.CLUT(img3_7Data, 80, 0, clutLib1[1]);
			Sprite sprite_24 = Decode.CLUT(img3_8Data, 80, 0, clutLib1[1]);
			Sprite sprite_25 = Decode.CLUT(img3_9Data, 80, 0, clutLib1[1]);
			Sprite sprite_26 = Decode.CLUT(img3_10Data, 80, 0, clutLib1[1]);
			Sprite sprite_27 = Decode.CLUT(img3_11Data, 80, 0, clutLib1[1]);
			Sprite sprite_28 = Decode.CLUT(img3_12Data, 80, 0, clutLib1[1]);
			Sprite sprite_29 = Decode.CLUT(img3_13Data, 80, 0, clutLib1[1]);
			Sprite sprite_30 = Decode.CLUT(img3_14Data, 80, 0, clutLib1[1]);
			Sprite sprite_31 = Decode.CLUT(img3_15Data, 80, 0, clutLib1[1]);
			Sprite sprite_32 = Decode.CLUT(img3_16Data, 80, 0, clutLib1[1]);
			
			Sprite sprite_33 = Decode.CLUT(icon1, 20, 0, clutLib1[1]);
			Sprite sprite_34 = Decode.CLUT(icon2, 20, 0, clutLib1[1]);
			Sprite sprite_35 = Decode.CLUT(icon3, 20, 0, clutLib1[1]);
			Sprite sprite_36 = Decode.CLUT(icon4, 20, 0, clutLib1[1]);
			Sprite sprite_37 = Decode.CLUT(icon5, 20, 0, clutLib1[1]);
			Sprite sprite_38 = Decode.CLUT(icon6, 20, 0, clutLib1[1]);
			Sprite sprite_39 = Decode.CLUT(icon7, 20, 0, clutLib1[1]);
			Sprite sprite_40 = Decode.CLUT(icon8, 20, 0, clutLib1[1]);
			Sprite sprite_41 = Decode.CLUT(icon9, 20, 0, clutLib1[1]);
			Sprite sprite_42 = Decode.CLUT(icon10, 20, 0, clutLib1[1]);
			Sprite sprite_43 = Decode.CLUT(icon11, 20, 0, clutLib1[1]);
			Sprite sprite_44 = Decode.CLUT(icon12, 20, 0, clutLib1[1]);
			Sprite sprite_45 = Decode.CLUT(icon13, 20, 0, clutLib1[1]);
			Sprite sprite_46 = Decode.CLUT(icon14, 20, 0, clutLib1[1]);
			Sprite sprite_47 = Decode.CLUT(icon15, 20, 0, clutLib1[1]);
						
			// The whole of sectionRef[4], up to its unpadded size, is decoded as sound and named
			// with the sfx4 format string.
			IList<Asset> sounds = Decode.CompressedSound(section5, "sfx4 - {0}.wav");
			
			// The returned order is img1_1, the fourteen img2 sprites, batches 1 to 7, img3_1 to
			// img3_31, batch 8, then the sounds. Each batch keeps the order in which Decode
			// returned its assets.
			IList<Asset> lstAssets = new List<Asset>();
			lstAssets.Add(new Asset("img1_1.bmp", sprite_1));
			lstAssets.Add(new Asset("img2_1.bmp", sprite_2));
			lstAssets.Add(new Asset("img2_2.bmp", sprite_3));
			lstAssets.Add(new Asset("img2_3.bmp", sprite_4));
			lstAssets.Add(new Asset("img2_4.bmp", sprite_5));
			lstAssets.Add(new Asset("img2_5.bmp", sprite_6));
			lstAssets.Add(new Asset("img2_6.bmp", sprite_7));
			lstAssets.Add(new Asset("img2_7.bmp", sprite_8));
			lstAssets.Add(new Asset("img2_8.bmp", sprite_9));
			lstAssets.Add(new Asset("img2_9.bmp", sprite_10));
			lstAssets.Add(new Asset("img2_10.bmp", sprite_11));
			lstAssets.Add(new Asset("img2_14.bmp", sprite_13));
			lstAssets.Add(new Asset("img2_15.bmp", sprite_14));
			lstAssets.Add(new Asset("img2_16.bmp", sprite_15));
			lstAssets.Add(new Asset("img2_17.bmp", sprite_16));
			
			foreach(Asset itm in batch1) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch2) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch3) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch4) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch5) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch6) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in batch7) {
				lstAssets.Add(itm);
			}
						
			lstAssets.Add(new Asset("img3_1.bmp", sprite_17));
			lstAssets.Add(new Asset("img3_2.bmp", sprite_18));
			lstAssets.Add(new Asset("img3_3.bmp", sprite_19));
			lstAssets.Add(new Asset("img3_4.bmp", sprite_20));
			lstAssets.Add(new Asset("img3_5.bmp", sprite_21));
			lstAssets.Add(new Asset("img3_6.bmp", sprite_22));
			lstAssets.Add(new Asset("img3_7.bmp", sprite_23));
			lstAssets.Add(new Asset("img3_8.bmp", sprite_24));
			lstAssets.Add(new Asset("img3_9.bmp", sprite_25));
			lstAssets.Add(new Asset("img3_10.bmp", sprite_26));
			lstAssets.Add(new Asset("img3_11.bmp", sprite_27));
			lstAssets.Add(new Asset("img3_12.bmp", sprite_28));
			lstAssets.Add(new Asset("img3_13.bmp", sprite_29));
			lstAssets.Add(new Asset("img3_14.bmp", sprite_30));
			lstAssets.Add(new Asset("img3_15.bmp", sprite_31));
			lstAssets.Add(new Asset("img3_16.bmp", sprite_32));
			// The fifteen icons continue the img3 numbering from 17 to 31 rather than starting a
			// new series.
			lstAssets.Add(new Asset("img3_17.bmp", sprite_33));
			lstAssets.Add(new Asset("img3_18.bmp", sprite_34));
			lstAssets.Add(new Asset("img3_19.bmp", sprite_35));
			lstAssets.Add(new Asset("img3_20.bmp", sprite_36));
			lstAssets.Add(new Asset("img3_21.bmp", sprite_37));
			lstAssets.Add(new Asset("img3_22.bmp", sprite_38));
			lstAssets.Add(new Asset("img3_23.bmp", sprite_39));
			lstAssets.Add(new Asset("img3_24.bmp", sprite_40));
			lstAssets.Add(new Asset("img3_25.bmp", sprite_41));
			lstAssets.Add(new Asset("img3_26.bmp", sprite_42));
			lstAssets.Add(new Asset("img3_27.bmp", sprite_43));
			lstAssets.Add(new Asset("img3_28.bmp", sprite_44));
			lstAssets.Add(new Asset("img3_29.bmp", sprite_45));
			lstAssets.Add(new Asset("img3_30.bmp", sprite_46));
			lstAssets.Add(new Asset("img3_31.bmp", sprite_47));


			// batch8 is appended after the img3 images rather than with the other batches, so its
			// assets follow the sectionRef[3] images it was read after.
			foreach(Asset itm in batch8) {
				lstAssets.Add(itm);
			}
			foreach(Asset itm in sounds) {
				lstAssets.Add(itm);
			}
			return lstAssets;
		}	
	}
}
