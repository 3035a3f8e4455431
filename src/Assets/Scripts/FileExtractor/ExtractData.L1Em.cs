/*
 * Unpacks a sector-aligned archive into a flat list of sprite, image and sound assets. L1_em first
 * builds a table of each entry's start offset and unpadded size from the header. It then cuts
 * fixed byte ranges out of entries 0 and 1, reads colour tables from entry 2 and takes the whole
 * of entry 3 as sound data. Hard-coded per-sprite CLUT indexes, flags and resize values are
 * bundled into OptionalActions and passed with those slices to the Decode routines. The decoded
 * results are concatenated into one list in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

namespace FileExtractor
{
    public partial class ExtractData
    {
        // EM_10.BIN:L1_em
        public static IList<Asset> L1_em(string fileName, byte[] fileData)
        {
            // Every offset below, including the 2048 start and the header reads, indexes the
            // buffer returned here, not the fileData passed in.
            fileData = Functions.GetSectorsData(fileData);

            // The header begins with a 2-byte entry count, followed by one 4-byte size per entry.
            int fileCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            // Each row is { start offset, unpadded size }; later code reads table[n][0] as the
            // start and table[n][1] as the length.
            IList<IList<int>> table = new List<IList<int>>();
            // The first entry's data starts at 2048, directly after the header block.
            int startsAt = 2048;

            for(int i = 0; i < fileCount; i++)
            {
                // Entry i's size is read at byte 2 + 4*i, so entry 0 is at 2, entry 1 at 6 and so
                // on. The unpadded size is stored before rounding.
                int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
                table.Add(new List<int>{ startsAt, size });
                
                // Entries are padded to whole 2048-byte blocks. For example, a size of 5000 leaves
                // 5000 % 2048 = 904, so 1144 is added to give 6144, and the next entry starts 6144
                // bytes later. An exact multiple such as 4096 is not padded further.
                if((size) % 2048 > 0){
                    size += 2048 - (size) % 2048;
                }
                startsAt += size;
            }

            int DataOffset, length;
            // DataOffset is a running position inside entry 0. Each += skips a block of the given
            // length so the next read lands after it.
            DataOffset = 1776;
            length = 18438;
            DataOffset += length; // OAT_1_CHPX_
            length = 29510;
            DataOffset += length; // OAT_2_CHPX_
            length = 11960;
            DataOffset += length; // OAT_3_CHPX_
            length = 22274;
            DataOffset += length; // OAT_4_CHPX_
            length = 1258;
            DataOffset += length; // OAT_+13_CHPX_
            // After the five named blocks DataOffset is 1776+18438+29510+11960+22274+1258 = 85216.
            // The ten 120-byte steps bring it to 86416.
            length = 120;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            length = 1514;
            Functions.GetNBytes(fileData, table[0][0] + DataOffset, length); // Batch
            DataOffset += length;
            // With the 1514-byte block skipped, DataOffset is 87930. The eight 120-byte steps
            // below move it to 88890, where the 42996-byte batch starts.
            length = 120;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;
            DataOffset += length;

            length = 42996;
            byte[] batch = Functions.GetNBytes(fileData, table[0][0] + DataOffset, length); // Batch 0-7
            DataOffset += length;
            // The offset restarts at 7644 because the next reads are relative to entry 1's start,
            // not entry 0's.
            DataOffset = 7644;
            length = 79200;
            byte[] batch1_1 = Functions.GetNBytes(fileData, table[1][0] + DataOffset, length);
            // 7644 + 79200 + 6840 = 93684. The code block therefore starts at that offset in entry
            // 1 and runs to the entry's unpadded size (table[1][1] - 93684 bytes).
            DataOffset += length;
            DataOffset += 6840;
            byte[] batch1_1Code = Functions.GetNBytes(fileData, table[1][0] + DataOffset, table[1][1] - DataOffset);
            // Entry 2's first 768 bytes become the colour tables. Entries 0 and 1 of this list are
            // the indexes that the CLUT lists below and the img1_1 decode refer to.
            IList<Dictionary<int, byte[]>> allColorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, table[2][0], 768), 128, false);
            // Entry 3 is taken whole, using its unpadded size so the sector padding is left out.
            byte[] volumes = Functions.GetNBytes(fileData, table[3][0], table[3][1]);

            IList<int> batch0CLUTs = new List<int>();
            // 631 CLUT indexes (0 to 630 inclusive), all pointing at colour table 0.
            for(int i = 0; i <= 630; i++){
                batch0CLUTs.Add(0);
            }
             
            IList<int> batch1CLUTs = new List<int>();
            // 148 CLUT indexes in all: the first 36 (0 to 35) use colour table 1 and the remaining
            // 112 (36 to 147) use table 0.
            for(int i = 0; i <= 35; i++){
                batch1CLUTs.Add(1);
            }
            for(int i = 36; i <= 147; i++){
                batch1CLUTs.Add(0);
            }

            IList<bool> batch0Flags = new List<bool>();
            // 61 flags (indexes 0 to 60) start false. The loop below adds indexes 0 to 50 after 56
            // and 58, so the true set is 0 to 50, 56 and 58. Every index must stay under 61 or the
            // assignment throws.
            for(int i = 0; i <= 60; i++){
                batch0Flags.Add(false);
            }
            IList<int> batch0FlagIndexes = new List<int>{ 56, 58 };
            for(int i = 0; i <= 50; i++){
                batch0FlagIndexes.Add(i);
            }
            foreach(int i in batch0FlagIndexes){
                batch0Flags[i] = true;
            }

            IList<bool> batch1_1Flags = new List<bool>();
            // 151 flags (0 to 150), so the highest listed index, 148, is in range. Setting a
            // duplicate index only sets it to true again.
            for(int i = 0; i <= 150; i++){
                batch1_1Flags.Add(false);
            }
            // The true set is 20 to 35, 43, 56, 63, 65 to 69, 78, 87, 88 to 113, 124, 131, 141 and
            // 148.
            IList<int> batch1_1FlagIndexes = new List<int>{ 43, 56, 63, 78, 87, 124, 131, 141, 148 };
            for(int i = 20; i <= 35; i++){
                batch1_1FlagIndexes.Add(i);
            }
            for(int i = 65; i <= 69; i++){
                batch1_1FlagIndexes.Add(i);
            }
            for(int i = 88; i <= 113; i++){
                batch1_1FlagIndexes.Add(i);
            }
            foreach(int i in batch1_1FlagIndexes){
                batch1_1Flags[i] = true;
            }

            // From CH_px.bin:Batch 027 ['0-7'], batch 0 ['0'][0] to batch 1 ['1'][0]
            IList<ImgResize> batch0SizeAdjustments = new List<ImgResize>();
            // Six resize entries for batch 0; only the last is built with the parameterless
            // constructor.
            batch0SizeAdjustments.Add(new ImgResize(0, 0, 0, -35));
            batch0SizeAdjustments.Add(new ImgResize(-20, 0, 0, -21));
            batch0SizeAdjustments.Add(new ImgResize(-42, 0, 0, -7));
            batch0SizeAdjustments.Add(new ImgResize(-65, 0, 0, 0));
            batch0SizeAdjustments.Add(new ImgResize(-77, 0, 0, 0));
            batch0SizeAdjustments.Add(new ImgResize());

            // From CH_px.bin:Batch 101 ['1-1'], batch 0 ['0'][0] to batch 1 ['1'][0]
            IList<ImgResize> batch1_1SizeAdjustments = new List<ImgResize>();
            // This list holds 94 ImgResize values, each added in a fixed order. Inserting or
            // removing one moves every later entry relative to the others.
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 7, 0));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 4, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 5, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 6, 5, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 6, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 6, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 5, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 3, 4, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 8, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 12, 0));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -20));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -16));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -11));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -6));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, -1));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 12, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 8, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 4, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(-7, 0, 0, -16));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 0, 1));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 1));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 2));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 0, 3));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 3, 0, 3));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 5, 0, 3));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 9, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 7, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 6, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 3, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 2, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 27, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 23, 0, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 15, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 8, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 3, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 1, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 4, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 6, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 2, 8, 0));
            batch1_1SizeAdjustments.Add(new ImgResize());
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 1, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 2, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 3, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 4, 0));
            batch1_1SizeAdjustments.Add(new ImgResize(0, 0, 5, 0));

            // Each batch's flags and resize list travel together in one OptionalActions, which the
            // matching CompiledSprite call receives.
            OptionalActions batch0Actions = new OptionalActions(batch0Flags, batch0SizeAdjustments);
            OptionalActions batch1_1Actions = new OptionalActions(batch1_1Flags, batch1_1SizeAdjustments);

            // Each call fills {0} in its name pattern when naming output files. Batch 1-1 sprites
            // are decoded from the code block after offset 93684, not from the 79200-byte range.
            IList<Asset> batch0Sprites = Decode.CompiledSprite("batch 0-7 - {0}.bmp", batch, allColorTables, batch0CLUTs, batch0Actions);
            IList<Asset> batch1_1Sprites = Decode.CompiledSprite("batch 1-1 - {0}.bmp", batch1_1Code, allColorTables, batch1CLUTs, batch1_1Actions);
            // The 79200-byte slice of entry 1 is decoded as a single image with colour table 1,
            // separately from the compiled sprites.
            Sprite img1_1Sprite = Decode.CLUT(batch1_1, 360, 0, allColorTables[1]);
            // The whole of entry 3 is decoded as compressed sound, with file names built from the
            // "sfx4 - {0}.wav" pattern.
            IList<Asset> volumesSounds = Decode.CompressedSound(volumes, "sfx4 - {0}.wav");

            // The result keeps a fixed order: batch 0-7 sprites, then batch 1-1 sprites, then
            // img1_1, then the sounds. A caller indexing into it depends on that order.
            IList<Asset> assets = new List<Asset>();
            foreach (Asset asset in batch0Sprites) // Batch 0 + 1
                assets.Add(asset);
            foreach (Asset asset in batch1_1Sprites) // Batch 1-1
                assets.Add(asset);
            assets.Add(new Asset("img1_1.bmp", img1_1Sprite)); // Image 1-1
            foreach (Asset asset in volumesSounds) // Volumes SFX
                assets.Add(asset);

            return assets;
        }
    }
}
