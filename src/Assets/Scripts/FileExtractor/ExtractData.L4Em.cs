/*
 * Unpacks one archive, after sector extraction, into a list of named image and sound assets. A
 * header of section sizes becomes 2048-aligned section start offsets. Fixed byte offsets inside
 * sections 0 and 1 cut out a cube image, gauge sprites, in-game sprites, a heart image and
 * enemy-body sprites; section 2 supplies color tables and section 3 sound data. Boolean flag
 * lists, ImgResize lists, integer palette index lists and one grouping description are packed into
 * OptionalActions objects and handed with the byte blocks to Decode.CompiledSprite, while the
 * plain images go through Functions.ResizeImage and Decode.CLUT. A remapped 256-entry color table
 * and a matching ActiveColor table yield an alternate "a" set of batch 1-1 sprites and heart
 * image.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

namespace FileExtractor
{
    public partial class ExtractData
    {
        public static IList<Asset> L4_em(string fileName, byte[] fileData)
        {
            // All offsets below are relative to the array returned by GetSectorsData, not to the
            // raw input.
            fileData = Functions.GetSectorsData(fileData);

            // The first two bytes give the section count; at least four sections are needed,
            // because sections 0 to 3 are indexed below and List indexing throws
            // ArgumentOutOfRangeException otherwise.
            int nOffsets = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));

            // Each entry is a two-item list: [0] the section start, [1] its size as stored in the
            // header, before padding.
            IList < IList<int >> lstCompSectionsOffsets = new List<IList<int >>();
            // Section data begins one 2048-byte sector in, after the header block.
            int nNextOffset = 2048;

            for (int i = 0; i < nOffsets; i ++ )
            {
                // Sizes are 4-byte fields packed right after the 2-byte count, so section i's size
                // sits at byte 2 + 4*i, e.g. bytes 6 to 9 for section 1.
                int nSectionSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));
                IList < int > lstOffsetSize = new List<int >();

                // The size is recorded before the padding below, so [1] keeps the exact length
                // later used for section 1's tail and for section 3's sound block.
                lstOffsetSize.Add(nNextOffset);
                lstOffsetSize.Add(nSectionSize);

                lstCompSectionsOffsets.Add(lstOffsetSize);

                if (nSectionSize % 2048 > 0) // Has to be an integer multiple of 2048
                    nSectionSize = nSectionSize + (2048 - (nSectionSize % 2048));

                // Example: a size of 3000 leaves 952 over 2048, is padded by 1096 to 4096, and
                // moves the next start from 2048 to 6144.
                nNextOffset = nNextOffset + nSectionSize;
            }
            // Include header offset

            // Images

            int nGlobalOffset = 0;
            int nSize = 0;

            // 1 - s (3D cube)

            nGlobalOffset = 6560; // 3D cube offset
            // 360 bytes per row by 220 rows, which matches the 360 width passed to Decode.CLUT for
            // this image.
            nSize = 360 * 220;
            byte[] cubeData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[0][0] + nGlobalOffset, nSize);
            // Steps past the cube, then past a further 120*72 = 8640 bytes that are not extracted.
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + (120 * 72);

            // 1 scanner

            nSize = 120;

            // Nine 120-byte blocks are stepped over here, followed by 1514 bytes and eight more
            // 120-byte blocks, none of which are read.
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;

            // 2 - x

            nSize = 1514;

            nGlobalOffset = nGlobalOffset + nSize;

            // 3 - numbers, letters, symbols etc

            nSize = 120;

            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;
            nGlobalOffset = nGlobalOffset + nSize;

            // 4 - think O2, ink density, battery, 5 gauges

            nSize = 44772;

            // The cumulative offset here is 6560 + 79200 + 8640 + 1080 + 1514 + 960 = 97954 from
            // the start of section 0.
            byte[] gaugesData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[0][0] + nGlobalOffset, nSize);

            nGlobalOffset = nGlobalOffset + nSize;

            // 5 - three numbers in green box

            nSize = 29510;

            nGlobalOffset = nGlobalOffset + nSize;

            // 6 - some tiny numbers to the right of the heart rate

            nSize = 11960;

            nGlobalOffset = nGlobalOffset + nSize;

            // 7 - tiny red numbers to the left of x and y

            nSize = 28030;

            nGlobalOffset = nGlobalOffset + nSize;

            // 8 - in-game

            nGlobalOffset = 1644;

            // 8 (parsed in current context as section 1/1) tilemap files - 1 FGradar 2 BGradar 3 STGAB01

            nSize = 122158;

            // The offset was restarted at 1644 because these blocks are measured from section 1's
            // start, not continued from section 0.
            byte[] inGameData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[1][0] + nGlobalOffset, nSize);

            nGlobalOffset = nGlobalOffset + nSize;

            // 8.1 - enemy bullets

            nSize = 24800;

            // Starts at 1644 + 122158 = 123802; 24800 bytes is exactly 160 by 155, the dimensions
            // given to ResizeImage for this block below.
            byte[] heartData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[1][0] + nGlobalOffset, nSize);

            // After this step the offset is 148602, and the enemy-body block takes the rest of
            // section 1: its unpadded header size minus 148602 bytes.
            nGlobalOffset = nGlobalOffset + nSize;

            // 8.2 - enemy bodies

            byte[] enemyBodiesData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[1][0] + nGlobalOffset, lstCompSectionsOffsets[1][1] - nGlobalOffset);

            // 9 - Color Table

            IList<Dictionary<int, byte[]>> lstColorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, lstCompSectionsOffsets[2][0], 768), 128, false);

            // And the alternate color table (for the explosions)

            IList<Dictionary<int, byte[]>> lstColorTables256 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, lstCompSectionsOffsets[2][0], 768), 256, false);

            // Compiled sprite blocks

            byte[] soundData = Functions.GetNBytes(fileData, lstCompSectionsOffsets[3][0], lstCompSectionsOffsets[3][1]);

            // 101 flags for indexes 0 to 100, all set true except index 17, which the two index
            // loops below leave out.
            IList<bool> lstBatch02Flags = new List<bool>();

            for (int i = 0; i <= 100; i ++ )
            {
                lstBatch02Flags.Add(false);
            }

            IList<int> idxs1 = new List<int>();

            for (int i = 0; i <= 16; i ++ )
            {
                idxs1.Add(i);
            }

            for (int i = 18; i <= 100; i ++ )
            {
                idxs1.Add(i);
            }

            foreach (int idx in idxs1)
            {
                lstBatch02Flags[idx] = true;
            }

            // 81 flags, with only indexes 0 to 38 set true.
            IList<bool> lstBatch11Flags = new List<bool>();

            for (int i = 0; i <= 80; i ++ )
            {
                lstBatch11Flags.Add(false);
            }

            IList<int> idxs4 = new List<int>();

            for (int i = 0; i <= 38; i ++ )
            {
                idxs4.Add(i);
            }

            foreach (int idx in idxs4)
            {
                lstBatch11Flags[idx] = true;
            }

            // 81 flags; true at indexes 0 to 14 plus the twelve values listed in idxs2.
            IList<bool> lstBatch12Flags = new List<bool>();

            for (int i = 0; i <= 80; i ++ )
            {
                lstBatch12Flags.Add(false);
            }

            // Every value listed here or added below must stay under 81, or the assignment into
            // lstBatch12Flags throws; a duplicate would only set true twice.
            IList<int> idxs2 = new List<int> { 29, 38, 39, 41, 43, 45, 47, 49, 51, 53, 58, 69 };

            for (int i = 0; i <= 14; i ++ )
            {
                idxs2.Add(i);
            }

            foreach (int idx in idxs2)
            {
                lstBatch12Flags[idx] = true;
            }

            IList<SpriteConcatenationData> lstSectionGroupings = new List<SpriteConcatenationData>();

            // LstNrSprites and LstDimensions are filled in pairs, so entry n of one goes with
            // entry n of the other. The result has 14 single entries, then 7 two-sprite entries,
            // then 21 more single entries: 42 in all.
            SpriteConcatenationData cat = new SpriteConcatenationData();
            cat.Mode = 'V';

            for (int i = 0; i <= 13; i ++ )
            {
                cat.LstNrSprites.Add(1);
                cat.LstDimensions.Add(new List<int> { -1, -1 });
            }

            cat.Mode = 'V';
            // The seven two-sprite entries carry the pairs {20,52}, {18,52}, {16,52} and {14,52},
            // then {77,71} three times; the single entries use {-1,-1}.
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 20, 52 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 18, 52 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 16, 52 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 14, 52 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 77, 71 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 77, 71 });

            cat.Mode = 'V';
            cat.LstNrSprites.Add(2);
            cat.LstDimensions.Add(new List<int> { 77, 71 });

            cat.Mode = 'V';

            for (int i = 0; i <= 20; i ++ )
            {
                cat.LstNrSprites.Add(1);
                cat.LstDimensions.Add(new List<int> { -1, -1 });
            }

            lstSectionGroupings.Add(cat);

            // Images / sections / postprocessing 

            IList<ImgResize> lstPostSections2 = new List<ImgResize>();

            // Batch 0-2 gets a single ImgResize entry.
            lstPostSections2.Add(new ImgResize(-7, 0, 0, -16));

            IList<ImgResize> lstPostSections4 = new List<ImgResize>();

            // 37 entries in all: four added here, six from the loop, and 27 after it.
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize(0, 0, 14, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 24, 0));

            for (int i = 4; i <= 9; i ++ )
            {
                lstPostSections4.Add(new ImgResize());
            }

            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize(0, 1, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 2, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 3, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 4, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 4, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 4, 1, 0));
            lstPostSections4.Add(new ImgResize(0, 3, 2, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 13, 0));
            lstPostSections4.Add(new ImgResize(0, 8, 7, 0));
            lstPostSections4.Add(new ImgResize(0, 19, 2, 0));
            lstPostSections4.Add(new ImgResize(0, 21, 2, 0));
            lstPostSections4.Add(new ImgResize(0, 23, 0, 0));
            lstPostSections4.Add(new ImgResize(0, 28, 2, 0));
            lstPostSections4.Add(new ImgResize(0, 31, 8, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 9, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 6, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 3, 0));
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize(0, 0, 1, 0));
            lstPostSections4.Add(new ImgResize(0, 0, 1, 0));
            lstPostSections4.Add(new ImgResize());
            lstPostSections4.Add(new ImgResize());

            IList<ImgResize> lstPostSections5 = new List<ImgResize>();

            // 44 entries in all: 33 listed one by one and 11 from the loop at the end.
            lstPostSections5.Add(new ImgResize(0, 0, 10, 0));
            lstPostSections5.Add(new ImgResize(0, 0, 9, 0));
            lstPostSections5.Add(new ImgResize(0, 0, 8, 0));
            lstPostSections5.Add(new ImgResize(0, 1, 5, 0));
            lstPostSections5.Add(new ImgResize(0, 1, 4, 0));
            lstPostSections5.Add(new ImgResize(0, 4, 1, 0));
            lstPostSections5.Add(new ImgResize(0, 7, 0, 0));
            lstPostSections5.Add(new ImgResize(0, 10, 2, 0));
            lstPostSections5.Add(new ImgResize(0, 17, 1, 0));
            lstPostSections5.Add(new ImgResize(0, 22, 1, 0));
            lstPostSections5.Add(new ImgResize(0, 29, 0, 0));
            lstPostSections5.Add(new ImgResize(0, 32, 12, 0));
            lstPostSections5.Add(new ImgResize(0, 36, 13, 0));
            lstPostSections5.Add(new ImgResize(0, 38, 13, 0));
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize(-8, 0, 0, -2));
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize(-15, 0, 0, -4));
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize(-25, 0, 0, -4));
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize());
            lstPostSections5.Add(new ImgResize(0, 3, 4, 0));
            lstPostSections5.Add(new ImgResize(0, 2, 3, 0));
            lstPostSections5.Add(new ImgResize(0, 1, 2, 0));
            lstPostSections5.Add(new ImgResize());

            for (int i = 33; i <= 43; i ++ )
            {
                lstPostSections5.Add(new ImgResize());
            }

            // Images / sections / slices in image2use

            IList<int> lstBatch02PaletteIndexes = new List<int>();

            // Eleven zeros for batch 0-2.
            for (int i = 0; i <= 10; i ++ )
            {
                lstBatch02PaletteIndexes.Add(0);
            }

            IList<int> lstBatch11PaletteIndexes = new List<int>();

            // Batch 1-1 uses the value 1 in all 41 entries. Its "a" variant, decoded against the
            // 256-entry tables, uses 0 instead.
            for (int i = 0; i <= 40; i ++ )
            {
                lstBatch11PaletteIndexes.Add(1);
            }

            IList<int> lstBatch12PaletteIndexes = new List<int>();

            // 81 zeros, the same count as the batch 1-2 flag list.
            for (int i = 0; i <= 80; i ++ )
            {
                lstBatch12PaletteIndexes.Add(0);
            }

            IList<int> lstBatch11aPaletteIndexes = new List<int>();

            for (int i = 0; i <= 40; i ++ )
            {
                lstBatch11aPaletteIndexes.Add(0);
            }

            // Images / sections / color tables

            OptionalActions oa2 = new OptionalActions(lstBatch02Flags, lstPostSections2);
            // oa4 and oa8 share the same flag and resize list instances; oa8 differs only by the
            // active-color dictionary set on it.
            OptionalActions oa4 = new OptionalActions(lstBatch11Flags, lstPostSections4);
            // Only batch 1-2 receives the grouping list, through the three-argument constructor.
            OptionalActions oa5 = new OptionalActions(lstSectionGroupings, lstBatch12Flags, lstPostSections5);

            IList<int> lstArray = new List<int>();

            // Keys 0 to 36, 37 in all, the same count as the entries in lstPostSections4.
            for (int i = 0; i <= 36; i ++ )
            {
                lstArray.Add(i);
            }

            Dictionary<int, IList<ActiveColor>> dictArray = new Dictionary<int, IList<ActiveColor>>();

            IList<ActiveColor> actTop = new List<ActiveColor>();

            // Builds a 128-entry remap where color i gets one target index. The default is i +
            // 128, with these shifted ranges: 1-15 to i+191 (1 to 192), 16-26 to i+181 (16 to
            // 197), 27 and 28 both to 200, 32-42 to i+68 (32 to 100), 43 to 206, and 48-64 to
            // i+144 (48 to 192). Values 29-31 and 44-47 take the default, e.g. 30 to 158; every
            // target falls within 0 to 255.
            for (int i = 0; i < 128; i ++ )
            {
                if (i >= 1 && i < 16)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 63 }));
                else if (i >= 16 && i < 27)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 53 }));
                else if (i == 27)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 45 }));
                else if (i == 28)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 44 }));
                else if (i >= 32 && i < 43)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 - 60 }));
                else if (i == 43)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 35 }));
                else if (i >= 48 && i < 65)
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 + 16 }));
                else
                    actTop.Add(new ActiveColor(i, new List<int> { i + 128 }));
            }

            foreach (int i in lstArray)
            {
                // Every key shares the one actTop list instance, so a change to that list shows
                // under all 37 keys.
                dictArray.Add(i, actTop);
            }

            OptionalActions oa8 = new OptionalActions(lstBatch11Flags, lstPostSections4);
            oa8.DctLstActiveColors = dictArray;

            Dictionary<int, byte[]> dictColData = new Dictionary<int, byte[]>();

            // Builds a 256-entry table from lstColorTables256[0]. Entries 0 to 127 repeat the
            // actTop ranges exactly, and 128 to 255 are copied unchanged, e.g. entry 1 takes
            // source color 192 while entry 200 stays 200. The source table must hold keys up to
            // 255, or the Dictionary indexer throws KeyNotFoundException.
            for (int i = 0; i < 256; i ++ )
            {
                if (i >= 1 && i < 16)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 63]);
                else if (i >= 16 && i < 27)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 53]);
                else if (i == 27)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 45]);
                else if (i == 28)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 44]);
                else if (i >= 32 && i < 43)
                    dictColData.Add(i, lstColorTables256[0][i + 128 - 60]);
                else if (i == 43)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 35]);
                else if (i >= 48 && i < 65)
                    dictColData.Add(i, lstColorTables256[0][i + 128 + 16]);
                else if (i < 128)
                    dictColData.Add(i, lstColorTables256[0][i + 128]);
                else
                    dictColData.Add(i, lstColorTables256[0][i]);
            }

            // The new table is appended after the tables parsed from section 2, so it sits at the
            // last index of lstColorTables256.
            lstColorTables256.Add(dictColData);

            // Images

            IList<Asset> lstSprites2 = Decode.CompiledSprite("batch 0-2 - {0}.bmp", gaugesData, lstColorTables, lstBatch02PaletteIndexes, oa2);
            // inGameData is decoded twice: once with the 128-entry tables and oa4, and once with
            // the 256-entry tables and oa8, giving names that end in "a".
            IList<Asset> lstSprites4 = Decode.CompiledSprite("batch 1-1 - {0}.bmp", inGameData, lstColorTables, lstBatch11PaletteIndexes, oa4);
            IList<Asset> lstSprites5 = Decode.CompiledSprite("batch 1-1 - {0}a.bmp", inGameData, lstColorTables256, lstBatch11aPaletteIndexes, oa8);
            IList<Asset> lstSprites7 = Decode.CompiledSprite("batch 1-2 - {0}.bmp", enemyBodiesData, lstColorTables, lstBatch12PaletteIndexes, oa5);

            // heart

            byte[] imgData = Functions.ResizeImage(new SpriteInfo(heartData, 160, 155, 1), new ImgResize(-56, -5, -20, -14)).Data;

            // heartData is replaced by the resized bytes, so spriteHeart and spriteHeart256 decode
            // the same buffer, with a row width of 141 rather than the original 160.
            heartData = imgData;

            // img0_1.bmp

            Sprite sprite3d = Decode.CLUT(cubeData, 360, 0, lstColorTables[1]);

            // img1_1.bmp

            Sprite spriteHeart = Decode.CLUT(heartData, 141, 0, lstColorTables[1]);

            // img1_1a.bmp

            Sprite spriteHeart256 = Decode.CLUT(imgData, 141, 0, lstColorTables256[1]);

            // Sounds

            IList<Asset> lstSounds = Decode.CompressedSound(soundData, "sfx4 - {0}.wav");

            // Assets are collected in a fixed order: the cube, batch 0-2, the two heart images,
            // batch 1-1, its "a" variants, batch 1-2, then sounds.
            IList<Asset> out1 = new List<Asset>();

            out1.Add(new Asset("img0_1.bmp", sprite3d));

            foreach (Asset a in lstSprites2)
                out1.Add(a);

            out1.Add(new Asset("img1_1.bmp", spriteHeart));
            out1.Add(new Asset("img1_1a.bmp", spriteHeart256));

            foreach (Asset a in lstSprites4)
                out1.Add(a);

            foreach (Asset a in lstSprites5)
                out1.Add(a);

            foreach (Asset a in lstSprites7)
                out1.Add(a);

            // Sounds are appended last, after all images.
            foreach (Asset a in lstSounds)
                out1.Add(a);

            return out1;
        }
    }
}
