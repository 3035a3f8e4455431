/*
 * Unpacks one block-based container into bitmaps and sounds. A header table gives the size of each
 * entry, and each entry starts on a 2048-byte boundary. Fixed byte offsets inside entries 0 and 1
 * pick out five compiled-sprite batches and one raw 360 × 220 image, entry 2 supplies the colour
 * tables every image is decoded with, and entry 3 goes whole to the compressed-sound decoder. For
 * each batch the method builds per-sprite flags, concatenation groups, resize values and palette
 * choices, wraps them in an OptionalActions and passes them with the batch bytes to
 * Decode.CompiledSprite. The results are gathered into one list in a fixed order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FileExtractor
{
	public partial class ExtractData
	{
		/// <summary>
		/// Entries 0 to 3 are read by index, so a header with fewer than four entries makes the
		/// List indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public static IList<Asset> L5_em(string fileName, byte[] fileData)
		{
			// All offsets below are relative to the bytes returned here, not to the original
			// argument.
			fileData = Functions.GetSectorsData(fileData);
			// The first two bytes give the entry count, and a table of 4-byte sizes follows from
			// byte 2, so entry i's size sits at i*4+2.
			int entryCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
			IList<IList<int>> entries = new List<IList<int>>();
			// Entry data begins 2048 bytes into the data, past the block holding the header table.
			int entryOffset = 2048;
			for (int i = 0; i < entryCount; i++)
			{
				int entrySize = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
				IList<int> entry = new List<int>
				{
					entryOffset,
					entrySize
				};
				// Each entry stores its start and its exact, unpadded size, and only the running
				// offset uses the padded size.
				entries.Add(entry);
				// Rounds the size up to a multiple of 2048 so the next entry starts on a block
				// boundary. For example, 5000 % 2048 = 904, so 1144 is added to give 6144, while
				// 4096 stays as it is.
				if (entrySize % 2048 > 0)
				{
					entrySize += 2048 - entrySize % 2048;
				}
				entryOffset += entrySize;
			}
			// Offsets into entry 0 are a running total of the blocks before each wanted one.
			// Tracing it gives 1892 + 10×120 + 1514 + 8×120 + 18438 + 29510 + 11960 + 19362 +
			// 22952 = 107788, where batch 0-7 begins.
			int offset = 1892;
			int size = 120;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			size = 1514;
			offset += size;
			size = 120;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			offset += size;
			size = 18438;
			offset += size;
			size = 29510;
			offset += size;
			size = 11960;
			offset += size;
			size = 19362;
			offset += size;
			size = 22952;
			offset += size;
			size = 25892;
			// Reads 25892 bytes starting at entry 0's start plus 107788.
			byte[] batch07Data = Functions.GetNBytes(fileData, entries[0][0] + offset, size);
			offset += size;
			// Skips 18600 bytes, so the raw image starts at 107788 + 25892 + 18600 = 152280.
			offset += 18600;
			// 79200 is 360 × 220, the dimensions this image is given when it is resized and
			// decoded below.
			size = 79200;
			byte[] sprite = Functions.GetNBytes(fileData, entries[0][0] + offset, size);
			offset += size;
			offset += 9720;
			// Offsets restart for entry 1, so the total is reset rather than carried over from
			// entry 0.
			offset = 3472;
			size = 30498;
			offset += size;
			size = 46662;
			// Batch 1-2 starts at 3472 + 30498 = 33970 within entry 1.
			byte[] batch12Data = Functions.GetNBytes(fileData, entries[1][0] + offset, size);
			offset += size;
			size = 14400;
			// Skips a 14400-byte block, placing batch 1-3 at 33970 + 46662 + 14400 = 95032.
			offset += size;
			size = 40512;
			byte[] batch13Data = Functions.GetNBytes(fileData, entries[1][0] + offset, size);
			offset += size;
			size = 31318;
			// Batch 1-4 directly follows batch 1-3, at 95032 + 40512 = 135544.
			byte[] batch14Data = Functions.GetNBytes(fileData, entries[1][0] + offset, size);
			offset += size;
			// Batch 1-5 runs from 135544 + 31318 = 166862 to the unpadded end of entry 1, so an
			// entry 1 shorter than 166862 gives a negative length.
			byte[] batch15Data = Functions.GetNBytes(fileData, entries[1][0] + offset, entries[1][1] - offset);
			byte[] clutData = Functions.GetNBytes(fileData, entries[2][0], 768);
			// The tables built with 128 are the ones that every decode below receives.
			IList<Dictionary<int, byte[]>> clutTables = Parser.DataBlockToColorTables(clutData, 128, false);
			Parser.DataBlockToColorTables(clutData, 256, false);
			// Entry 3 is passed whole, at its unpadded size, to the sound decoder.
			byte[] soundData = Functions.GetNBytes(fileData, entries[3][0], entries[3][1]);
			
			// Batch 0-7 gets 61 flags, all false at first, and then the listed positions are
			// switched on.
			IList<bool> batch07Flags = new List<bool>();
			for (int j = 0; j <= 60; j++)
			{
				batch07Flags.Add(item: false);
			}
			// Switches on 34 positions: 43, 0 to 19 and 44 to 56. Their order in this list has no
			// effect, because each one only sets a flag.
			IList<int> batch07Indices = new List<int>
			{
				43
			};
			for (int k = 0; k <= 19; k++)
			{
				batch07Indices.Add(k);
			}
			for (int l = 44; l <= 56; l++)
			{
				batch07Indices.Add(l);
			}
			foreach (int index in batch07Indices)
			{
				batch07Flags[index] = true;
			}

			// Batch 1-2 gets 161 flags, with positions 0 to 12 set.
			IList<bool> batch12Flags = new List<bool>();
			for (int m = 0; m <= 160; m++)
			{
				batch12Flags.Add(item: false);
			}
			IList<int> batch12Indices = new List<int>();
			for (int n = 0; n <= 12; n++)
			{
				batch12Indices.Add(n);
			}
			foreach (int index in batch12Indices)
			{
				batch12Flags[index] = true;
			}

			// Batch 1-3 gets 41 flags, with only 22, 23 and 37 set.
			IList<bool> batch13Flags = new List<bool>();
			for (int index = 0; index <= 40; index++)
			{
				batch13Flags.Add(item: false);
			}
			IList<int> batch13Indices = new List<int>
			{
				22,
				23,
				37
			};
			foreach (int index in batch13Indices)
			{
				batch13Flags[index] = true;
			}

			// Batch 1-5 gets 61 flags, with 30 and 40 to 45 set. Batch 1-4 gets no flag list.
			IList<bool> batch15Flags = new List<bool>();
			for (int index = 0; index <= 60; index++)
			{
				batch15Flags.Add(item: false);
			}
			IList<int> batch15Indices = new List<int>
			{
				30,
				40,
				41,
				42,
				43,
				44,
				45
			};
			foreach (int index in batch15Indices)
			{
				batch15Flags[index] = true;
			}

			// LstNrSprites and LstDimensions are parallel lists, so entry i of each describes the
			// same group. Groups of many sprites carry an explicit pair such as 65, 80, while
			// single sprites carry -1, -1. Every group here uses mode 'V'.
			IList<SpriteConcatenationData> builder = new List<SpriteConcatenationData>();
			SpriteConcatenationData concatData = new SpriteConcatenationData
			{
				Mode = 'V'
			};
			// For batch 1-2 the counts run 20, 1, 1, 18, 1, 19, 20, then three runs of 1, 1, 18,
			// then six singles. That makes 22 groups covering 146 sprites.
			concatData.LstNrSprites.Add(20);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				80
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(18);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				72
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(19);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				76
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(20);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				80
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(18);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				72
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(18);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				72
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(1);
			concatData.LstDimensions.Add(new List<int>
			{
				-1,
				-1
			});
			concatData.Mode = 'V';
			concatData.LstNrSprites.Add(18);
			concatData.LstDimensions.Add(new List<int>
			{
				65,
				72
			});
			concatData.Mode = 'V';
			// Runs six times (0 to 5), adding six single-sprite groups.
			for (int index = 0; index <= 5; index++)
			{
				concatData.LstNrSprites.Add(1);
				concatData.LstDimensions.Add(new List<int>
				{
					-1,
					-1
				});
			}
			builder.Add(concatData);
			// Batch 1-3 gets one group of 22 sprites with 90, 90, then 18 singles, for 40 sprites
			// in all.
			IList<SpriteConcatenationData> builder2 = new List<SpriteConcatenationData>();
			concatData = new SpriteConcatenationData
			{
				Mode = 'V'
			};
			concatData.LstNrSprites.Add(22);
			concatData.LstDimensions.Add(new List<int>
			{
				90,
				90
			});
			concatData.Mode = 'V';
			// The bounds 23 to 40 only count iterations, so 18 groups are appended.
			for (int index = 23; index <= 40; index++)
			{
				concatData.LstNrSprites.Add(1);
				concatData.LstDimensions.Add(new List<int>
				{
					-1,
					-1
				});
			}
			builder2.Add(concatData);
			IList<SpriteConcatenationData> builder3 = new List<SpriteConcatenationData>();
			concatData = new SpriteConcatenationData
			{
				Mode = 'V'
			};
			// Batch 1-5 gets nine groups of two sprites with 36, 76 (18 sprites), then 37 singles
			// from the 9-to-45 loop, for 55 sprites in all.
			for (int index = 0; index <= 8; index++)
			{
				concatData.LstNrSprites.Add(2);
				concatData.LstDimensions.Add(new List<int>
				{
					36,
					76
				});
			}
			concatData.Mode = 'V';
			for (int index = 9; index <= 45; index++)
			{
				concatData.LstNrSprites.Add(1);
				concatData.LstDimensions.Add(new List<int>
				{
					-1,
					-1
				});
			}
			builder3.Add(concatData);
			
			// Batch 0-7 gets 25 resize values. Their positions matter, so inserting one moves
			// every later value to a different position.
			IList<ImgResize> batch07Resizes = new List<ImgResize>();
			batch07Resizes.Add(new ImgResize(0, 16,  4, 0));
			batch07Resizes.Add(new ImgResize(0, 14, 10, 0));
			batch07Resizes.Add(new ImgResize(0, 11, 17, 0));
			batch07Resizes.Add(new ImgResize(0,  8, 16, 0));
			batch07Resizes.Add(new ImgResize(0,  4, 14, 0));
			batch07Resizes.Add(new ImgResize(0,  1, 11, 0));
			batch07Resizes.Add(new ImgResize(0,  0,  8, 0));
			batch07Resizes.Add(new ImgResize(0,  0,  4, 0));
			batch07Resizes.Add(new ImgResize(0,  1,  1, 0));
			batch07Resizes.Add(new ImgResize(0,  4,  0, 0));
			batch07Resizes.Add(new ImgResize(0, 10,  0, 0));
			batch07Resizes.Add(new ImgResize(0, 17,  1, 0));
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch07Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch07Resizes.Add(new ImgResize());
			batch07Resizes.Add(new ImgResize());
			
			// Batch 1-2 gets 142 entries, and the loop bounds are not list positions. For example,
			// 1 to 19 fills positions 0 to 18, three single adds fill 19 to 21, and 23 to 39 fills
			// 22 to 38. The non-default values therefore land at positions 39, 59, 99, 119 and
			// 139.
			IList<ImgResize> batch12Resizes = new List<ImgResize>();
			for (int index = 1; index <= 19; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			for (int index = 23; index <= 39; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize(8, 0, 0, 0));
			batch12Resizes.Add(new ImgResize());
			for (int index = 42; index <= 59; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize(4, 0, 0, 0));
			for (int index = 61; index <= 79; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			for (int index = 83; index <= 99; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize(8, 0, 0, 0));
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			for (int index = 103; index <= 119; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize(8, 0, 0, 0));
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			for (int index = 123; index <= 139; index++)
			{
				batch12Resizes.Add(new ImgResize());
			}
			batch12Resizes.Add(new ImgResize(8, 0, 0, 0));
			batch12Resizes.Add(new ImgResize());
			batch12Resizes.Add(new ImgResize());
			
			// Batch 1-3 gets 36 entries: defaults at positions 0 to 20, explicit values at 21 to
			// 33, and defaults at 34 and 35.
			IList<ImgResize> batch13Resizes = new List<ImgResize>();
			for (int index = 1; index <= 21; index++)
			{
				batch13Resizes.Add(new ImgResize());
			}
			batch13Resizes.Add(new ImgResize(0, -1, -4, 0));
			batch13Resizes.Add(new ImgResize(0, 5, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 3, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 3, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 2, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 1, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize(0, 0, 1, 0));
			batch13Resizes.Add(new ImgResize());
			batch13Resizes.Add(new ImgResize());
			
			// Batch 1-4 has only these eight entries, and its OptionalActions receives nothing
			// else.
			IList<ImgResize> batch14Resizes = new List<ImgResize>();
			batch14Resizes.Add(new ImgResize());
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			batch14Resizes.Add(new ImgResize(0, 0, 4, 0));
			
			// Batch 1-5 gets 58 entries, with explicit values at positions 20 to 29 and 31 to 34
			// and defaults everywhere else, including the 19 added by the final loop.
			IList<ImgResize> batch15Resizes = new List<ImgResize>();
			for (int index = 0; index <= 19; index++)
			{
				batch15Resizes.Add(new ImgResize());
			}
			batch15Resizes.Add(new ImgResize(0, 2, 11, 0));
			batch15Resizes.Add(new ImgResize(0, 2, 12, 0));
			batch15Resizes.Add(new ImgResize(0, 2, 13, 0));
			batch15Resizes.Add(new ImgResize(0, 0, 14, 0));
			batch15Resizes.Add(new ImgResize(0, 0, 14, 0));
			batch15Resizes.Add(new ImgResize(0, 2,  6, 0));
			batch15Resizes.Add(new ImgResize(0, 10, 0, 0));
			batch15Resizes.Add(new ImgResize(0,  9, 0, 0));
			batch15Resizes.Add(new ImgResize(0,  0, 7, 0));
			batch15Resizes.Add(new ImgResize(0,  0, 12, 0));
			batch15Resizes.Add(new ImgResize());
			batch15Resizes.Add(new ImgResize(0, 1, 0, 0));
			batch15Resizes.Add(new ImgResize(0, 3, 0, 0));
			batch15Resizes.Add(new ImgResize(0, 5, 0, 0));
			batch15Resizes.Add(new ImgResize(0, 6, 0, 0));
			batch15Resizes.Add(new ImgResize());
			batch15Resizes.Add(new ImgResize());
			batch15Resizes.Add(new ImgResize());
			batch15Resizes.Add(new ImgResize());
			for (int index = 0; index < 19; index++)
			{
				batch15Resizes.Add(new ImgResize());
			}
			
			// Palette lists hold only 0 or 1. Batch 0-7 gets 42 entries: 20 ones at positions 0 to
			// 19, then 22 zeros, whatever the loop labels say.
			IList<int> batch07PaletteIndexes = new List<int>();
			for (int index = 19; index <= 38; index++)
			{
				batch07PaletteIndexes.Add(1);
			}
			for (int index = 39; index <= 60; index++)
			{
				batch07PaletteIndexes.Add(0);
			}
			
			// Batch 1-2 gets 138 entries, all 1.
			IList<int> batch12PaletteIndexes = new List<int>();
			for (int index = 13; index <= 150; index++)
			{
				batch12PaletteIndexes.Add(1);
			}
			
			// Batch 1-3 gets 22 ones then 19 zeros, 41 entries in all.
			IList<int> batch13PaletteIndexes = new List<int>();
			for (int index = 0; index <= 21; index++)
			{
				batch13PaletteIndexes.Add(1);
			}
			for (int index = 22; index <= 40; index++)
			{
				batch13PaletteIndexes.Add(0);
			}
			
			// Batch 1-4 gets 11 zeros.
			IList<int> batch14PaletteIndexes = new List<int>();
			for (int index = 0; index <= 10; index++)
			{
				batch14PaletteIndexes.Add(0);
			}
			
			// Batch 1-5 gets 19 ones then 32 zeros, 51 entries in all.
			IList<int> batch15PaletteIndexes = new List<int>();
			for (int index = 0; index <= 18; index++)
			{
				batch15PaletteIndexes.Add(1);
			}
			for (int index = 19; index <= 50; index++)
			{
				batch15PaletteIndexes.Add(0);
			}
			
			// Each OptionalActions holds only what its batch defines. Batch 0-7 has flags and
			// resizes but no groups, batch 1-4 has only resizes, and the other three batches have
			// groups, flags and resizes.
			OptionalActions action = new OptionalActions(batch07Flags, batch07Resizes);
			OptionalActions action2 = new OptionalActions(builder, batch12Flags, batch12Resizes);
			OptionalActions action3 = new OptionalActions(builder2, batch13Flags, batch13Resizes);
			OptionalActions action4 = new OptionalActions(batch14Resizes);
			OptionalActions action5 = new OptionalActions(builder3, batch15Flags, batch15Resizes);
			// Each call gets a name pattern whose {0} is left for the decoder to fill, plus the
			// batch bytes, the shared colour tables, and that batch's palette list and actions.
			IList<Asset> batch07Assets = Decode.CompiledSprite("batch 0-7 - {0}.bmp", batch07Data, clutTables, batch07PaletteIndexes, action);
			IList<Asset> batch12Assets = Decode.CompiledSprite("batch 1-2 - {0}.bmp", batch12Data, clutTables, batch12PaletteIndexes, action2);
			IList<Asset> batch13Assets = Decode.CompiledSprite("batch 1-3 - {0}.bmp", batch13Data, clutTables, batch13PaletteIndexes, action3);
			IList<Asset> batch14Assets = Decode.CompiledSprite("batch 1-4 - {0}.bmp", batch14Data, clutTables, batch14PaletteIndexes, action4);
			IList<Asset> batch15Assets = Decode.CompiledSprite("batch 1-5 - {0}.bmp", batch15Data, clutTables, batch15PaletteIndexes, action5);
			
			// Crops the 360 × 220 image with one ImgResize of negative values and keeps only the
			// resulting bytes. These are decoded below with 61 where the full image uses 360.
			byte[] croppedImageData = Functions.ResizeImage(new SpriteInfo(sprite, 360, 220, 1), new ImgResize(-188, -219, 0, -80)).Data;
			// Both standalone images use colour table 1, so clutTables must contain at least two
			// tables.
			Sprite fullImage = Decode.CLUT(sprite, 360, 0, clutTables[1]);
			Sprite croppedImage = Decode.CLUT(croppedImageData, 61, 0, clutTables[1]);
			IList<Asset> soundsFromProtectedCompressedSound = Decode.CompressedSound(soundData, "sfx4 - {0}.wav");
			// The output order is the full image, the cropped image, batches 0-7, 1-2, 1-3, 1-4
			// and 1-5, then the sounds. Asset names are not checked for duplicates.
			IList<Asset> assets = new List<Asset>();
			assets.Add(new Asset("img0_19.bmp", fullImage));
			assets.Add(new Asset("img0_19a.bmp", croppedImage));
			foreach (Asset asset in batch07Assets)
			{
				assets.Add(asset);
			}
			foreach (Asset asset in batch12Assets)
			{
				assets.Add(asset);
			}
			foreach (Asset asset in batch13Assets)
			{
				assets.Add(asset);
			}
			foreach (Asset asset in batch14Assets)
			{
				assets.Add(asset);
			}
			foreach (Asset asset in batch15Assets)
			{
				assets.Add(asset);
			}
			foreach (Asset asset in soundsFromProtectedCompressedSound)
			{
				assets.Add(asset);
			}
			return assets;
		}
	}
}
