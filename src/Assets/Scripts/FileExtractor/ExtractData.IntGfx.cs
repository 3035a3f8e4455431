/*
 * Turns one sector-based archive into a list of bitmap assets. The data is first passed through
 * Functions.GetSectorsData, and the header gives a count and a table of sub-file lengths. Each
 * sub-file's start is found by rounding the earlier lengths up to 2048-byte boundaries. Fixed byte
 * ranges inside sub-files 0 to 3 supply a colour-table block, raw and ICE-packed 320x191 CLUT
 * images, and compiled sprite batches. Sprite batches are decoded with their own palette-index,
 * flag and ImgResize lists; the nine full-screen images come first in the result, then the four
 * sprite batches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
    public partial class ExtractData
    {
        public static IList<Asset> Int_gfx(string fileName, byte[] fileData)
        {
            // The buffer is replaced here, so every offset below refers to the converted data
            // rather than the bytes passed in.
            fileData = Functions.GetSectorsData(fileData);

            // The first two bytes hold the number of sub-files, and that number sets how many
            // length entries follow.
            var filesCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));

            IList<IList<int>> filesOffset = new List<IList<int>>();

            // The first sub-file starts at 2048, so the header with its count and length table
            // takes up the whole first sector.
            var offset = 2048;

            for (var i = 0; i < filesCount; i++)
            {
                // Length entries are 4 bytes each and follow the 2-byte count, so entry i is at 2
                // + 4i; for example, entry 1 is at byte 6.
                var len = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
                
                // Each entry is a pair: [0] is the start offset and [1] is the unpadded length.
                // All slicing below reads them in that order.
                IList<int> f = new List<int>();
                f.Add(offset);
                f.Add(len);

                filesOffset.Add(f);
                
                // The length is rounded up to a whole sector before it moves the offset. For
                // example, 5000 % 2048 = 904, so 1144 is added to give 6144 and the next file
                // starts three sectors later. Exact multiples of 2048 are left as they are.
                if (len % 2048 > 0)
                    len += 2048 - len % 2048;

                offset += len;
            }

            // 4608 bytes at offset 120 of sub-file 0 become the colour tables. Later code indexes
            // them up to clutTables[11].
            var clutTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, filesOffset[0][0] + 120, 4608), 128, false);
            
            int start;
            int length;

            // Sub-file 1 is cut into segments that sit back to back. start grows by each length,
            // so changing one length moves every slice after it.
            start = 472;
            length = 61120;
            var batch11miscClutImage = Functions.GetNBytes(fileData, filesOffset[1][0] + start, length);
            start += length;

            length = 22332;
            var batch11 = Functions.GetNBytes(fileData, filesOffset[1][0] + start, length);
            start += length;

            length = 28446;
            var batch12_misc_ImgIceEngineIced = Functions.GetNBytes(fileData, filesOffset[1][0] + start, length);
            start += length;

            length = 36054;
            var batch12 = Functions.GetNBytes(fileData, filesOffset[1][0] + start, length);
            start += length;

            length = 29423;
            var batch12_misc_ClutImageHandles = Functions.GetNBytes(fileData, filesOffset[1][0] + start, length);
            start += length;

            // One byte between the previous segment and the tile data is skipped.
            start++;
            // The tile data runs to the unpadded end of sub-file 1, so its length is the stored
            // length minus the current start.
            var batch12_Tiles = Functions.GetNBytes(fileData, filesOffset[1][0] + start, filesOffset[1][1] - start);

            // start is reset because sub-file 2 has its own layout, beginning 756 bytes into that
            // file.
            start = 756;
            length = 34291;
            var batch211miscImageTable = Functions.GetNBytes(fileData, filesOffset[2][0] + start, length);
            start += length;

            // One byte is skipped before the 322-byte segment.
            start++;
            length = 322;
            var batch211misc322 = Functions.GetNBytes(fileData, filesOffset[2][0] + start, length);
            start += length;

            length = 33498;
            var batch212misc = Functions.GetNBytes(fileData, filesOffset[2][0] + start, length);
            start += length;

            length = 35681;
            var batch212misc2 = Functions.GetNBytes(fileData, filesOffset[2][0] + start, length);
            start += length;

            // Another single byte is skipped before this segment.
            start++;
            length = 34828;
            var batch213misc = Functions.GetNBytes(fileData, filesOffset[2][0] + start, length);
            start += length;

            // Whatever is left of sub-file 2 after the packed segments becomes the second sprite
            // batch.
            var batch213 = Functions.GetNBytes(fileData, filesOffset[2][0] + start, filesOffset[2][1] - start);

            // Sub-file 3 is taken whole, at its unpadded length, and later decoded as a raw
            // full-screen image.
            var batch211 = Functions.GetNBytes(fileData, filesOffset[3][0], filesOffset[3][1]);

            // The list has 61 entries (indices 0 to 60), all false except the odd indices 1 to 29
            // set below.
            var batch11Flags = new List<bool>();
            for (var i = 0; i <= 60; i++) batch11Flags.Add(false);

            var batch11FlagsTrue = new[] {1, 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, 23, 25, 27, 29};
            
            foreach (var i in batch11FlagsTrue)
            {
                batch11Flags[i] = true;
            }

            // The list has 21 entries; only indices 5 and 17 are set true.
            var batch212Flags = new List<bool>();
            for (int i = 0; i <= 20; i++) batch212Flags.Add(false);

            var batch212FlagsTrue = new[] {5, 17};
            
            foreach (var i in batch212FlagsTrue)
            {
                batch212Flags[i] = true;
            }

            // The list has 71 entries; indices 18, 27, 35 and 40 are set true.
            var batch213Flags = new List<bool>();
            for (int i = 0; i <= 70; i++) batch213Flags.Add(false);

            var batch213FlagsTrue = new[] {18, 27, 35, 40};
            foreach (var i in batch213FlagsTrue)
            {
                batch213Flags[i] = true;
            }

            // Sixteen entries, all palette 0, for the first sprite batch.
            var batch11PaletteIndexes = new List<int>();

            for (var i = 0; i <= 15; i++)
            {
                batch11PaletteIndexes.Add(0);
            }

            var batch12PaletteIndexes = new List<int>();

            // Seven entries, all palette 2.
            for (var i = 0; i <= 6; i++)
            {
                batch12PaletteIndexes.Add(2);
            }

            var batch212PaletteIndexes = new List<int>();

            // There are 151 entries, all palette 0.
            for (var i = 0; i <= 150; i++)
            {
                batch212PaletteIndexes.Add(0);
            }


            // Entries are built by appending in ranges, so the loop bounds line up with list
            // positions: 0–7 use palette 3, 8–14 use 5, 15–48 use 0 and 49–55 use 11, giving 56
            // entries.
            var batch213PaletteIndexes = new List<int>();

            for (var i = 0; i <= 7; i++)
            {
                batch213PaletteIndexes.Add(3);
            }

            for (var i = 8; i <= 14; i++)
            {
                batch213PaletteIndexes.Add(5);
            }

            for (var i = 15; i <= 48; i++)
            {
                batch213PaletteIndexes.Add(0);
            }

            for (var i = 49; i <= 55; i++)
            {
                batch213PaletteIndexes.Add(11);
            }

            // The list has 15 entries, and positions 9 and 10 use the default constructor.
            var batch11_ImageResizeList = new List<ImgResize>
            {
                new ImgResize(0, 0, 0, -66),
                new ImgResize(0, 0, 0, -68),
                new ImgResize(0, 0, 2, -77),
                new ImgResize(0, 0, 0, -79),
                new ImgResize(0, 0, 0, -50),
                new ImgResize(0, 0, 2, -49),
                new ImgResize(0, 0, 0, -13),
                new ImgResize(0, 0, 2, -87),
                new ImgResize(0, 0, 0, -81),
                new ImgResize(),
                new ImgResize(),
                new ImgResize(0, 0, 2, -1),
                new ImgResize(0, 0, 0, -1),
                new ImgResize(0, 0, 2, 0),
                new ImgResize(0, 0, 0, -24),
            };

            // The list has six entries, and only the first sets a value.
            var batch12ImageResizeList = new List<ImgResize>();
            batch12ImageResizeList.Add(new ImgResize(0, -1, 0, 0));
            for (int i = 1; i <= 5; i++) batch12ImageResizeList.Add(new ImgResize());

            var batch212ImageResizeList = new List<ImgResize>
            {
                new ImgResize(0, 0, 0, 0),
                new ImgResize(0, 16, 0, -1),
                new ImgResize(0, 17, 0, -1),
                new ImgResize(0, 0, 0, -1)
            };
            // Indices 4 to 15 are appended after the four listed entries, giving 16 in total.
            for (int i = 4; i <= 15; i++) batch212ImageResizeList.Add(new ImgResize(0, 0, 0, 0));

            // Position matters here. Entries 0–14 are defaults and 15–22 carry values. Then come
            // defaults at 23–27, values at 28–33 and defaults at 34–40. Entry 41 is set, and the
            // final loop adds 42–55, giving 56 entries to match the palette list.
            var batch213ImageResizeList = new List<ImgResize>();

            for (var i = 0; i <= 14; i++)
            {
                batch213ImageResizeList.Add(new ImgResize());
            }

            batch213ImageResizeList.Add(new ImgResize(0, 22, 0, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 20, 5, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 0, 15, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 6, 4, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 5, 3, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 3, 2, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 2, 1, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 1, 1, 0));
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize(0, 0, 15, -1));
            batch213ImageResizeList.Add(new ImgResize(0, 2, 11, -1));
            batch213ImageResizeList.Add(new ImgResize(0, 14, 0, -1));
            batch213ImageResizeList.Add(new ImgResize(0, 15, 0, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 13, 0, 0));
            batch213ImageResizeList.Add(new ImgResize(0, 6, 0, 0));
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize());
            batch213ImageResizeList.Add(new ImgResize(-40, 0, 0, -11));
            for (int i = 42; i <= 55; i++) batch213ImageResizeList.Add(new ImgResize());

            var batch11_Actions = new OptionalActions(batch11Flags, batch11_ImageResizeList);
            // This batch gets only resize entries and no flag list.
            var batch12_Actions = new OptionalActions(batch12ImageResizeList);
            var batch212_Actions = new OptionalActions(batch212Flags, batch212ImageResizeList);
            var batch213_Actions = new OptionalActions(batch213Flags, batch213ImageResizeList);

            var batch11Images = Decode.CompiledSprite("batch 1-1 - {0}.bmp", batch11, clutTables, batch11PaletteIndexes, batch11_Actions);
            var batch12Images = Decode.CompiledSprite("batch 1-2 - {0}.bmp", batch12, clutTables, batch12PaletteIndexes, batch12_Actions);
            // The third batch is decoded from batch12_Tiles, the remainder of sub-file 1, using
            // the batch212 lists.
            var batch212Images = Decode.CompiledSprite("batch 1-3 - {0}.bmp", batch12_Tiles, clutTables, batch212PaletteIndexes, batch212_Actions);
            var batch213Images = Decode.CompiledSprite("batch 2 - {0}.bmp", batch213, clutTables, batch213PaletteIndexes, batch213_Actions);

            
            // Only these segments are ICE-unpacked before decoding; batch11miscClutImage and
            // batch211 are decoded as stored.
            batch12_misc_ImgIceEngineIced = ICE.Unpack(batch12_misc_ImgIceEngineIced);
            batch12_misc_ClutImageHandles = ICE.Unpack(batch12_misc_ClutImageHandles);
            batch211miscImageTable = ICE.Unpack(batch211miscImageTable);
            batch211misc322 = ICE.Unpack(batch211misc322);
            batch212misc = ICE.Unpack(batch212misc);
            batch212misc2 = ICE.Unpack(batch212misc2);
            batch213misc = ICE.Unpack(batch213misc);
            
            // Every full-screen image is decoded at 320x191, each with its own colour table. The
            // 'i' argument is passed only for the images unpacked above.
            var batch11Image = Decode.CLUT(batch11miscClutImage, 320, 191, clutTables[1]);
            var batch211Image = Decode.CLUT(batch211, 320, 191, clutTables[1]);
            var img212 = Decode.CLUT(batch12_misc_ImgIceEngineIced, 320, 191, clutTables[2], 'i');
            var img212_2 = Decode.CLUT(batch12_misc_ClutImageHandles, 320, 191, clutTables[11], 'i');
            var img213 = Decode.CLUT(batch211miscImageTable, 320, 191, clutTables[3], 'i');
            var img213_2 = Decode.CLUT(batch211misc322, 320, 191, clutTables[3], 'i');
            var img213_3 = Decode.CLUT(batch212misc, 320, 191, clutTables[5], 'i');
            var img213_4 = Decode.CLUT(batch212misc2, 320, 191, clutTables[7], 'i');
            var img213_5 = Decode.CLUT(batch213misc, 320, 191, clutTables[9], 'i');
            // The full-screen images go into the result first, in this fixed order, before any
            // sprite batch.
            var assets = new List<Asset>();
            assets.Add(new Asset("img1_1.bmp", batch11Image));
            assets.Add(new Asset("img3_1.bmp", batch211Image));
            assets.Add(new Asset("ice1_1.bmp", img212));
            assets.Add(new Asset("ice1_2.bmp", img212_2));
            assets.Add(new Asset("ice2_1.bmp", img213));
            assets.Add(new Asset("ice2_2.bmp", img213_2));
            assets.Add(new Asset("ice2_3.bmp", img213_3));
            assets.Add(new Asset("ice2_4.bmp", img213_4));
            assets.Add(new Asset("ice2_5.bmp", img213_5));

            // Sprite batches are appended after the full-screen images, in batch order.
            foreach (Asset asset in batch11Images) assets.Add(asset);

            foreach (Asset nAsset in batch12Images) assets.Add(nAsset);

            foreach (Asset pAsset in batch212Images) assets.Add(pAsset);

            foreach (Asset asset in batch213Images) assets.Add(asset);

            return assets;
        }
    }
}
