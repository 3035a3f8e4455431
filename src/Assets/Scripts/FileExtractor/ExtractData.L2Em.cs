/*
 * Cuts one packed file into sections using a table at its start, then reads sprite, font,
 * background, palette and sound blocks out of sections 0 to 3 at fixed byte offsets. Sprite blocks
 * go to Decode.CompiledSprite along with a palette index list for each image, flag lists, sprite
 * concatenation groups and crop values, all bundled into OptionalActions. The font and intro
 * background are cropped with Functions.ResizeImage and decoded with Decode.CLUT. Section 3 goes
 * to Decode.CompressedSound. Every image is decoded with the clut128 tables built from section 2,
 * and all results come back in one list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
    public partial class ExtractData
    {
        public static IList<Asset> L2_em(string fileName, byte[] fileData)
        {
            // Every offset below is read from the buffer GetSectorsData returns, not from the raw
            // input, so the section table and all fixed offsets refer to that buffer.
            fileData = Functions.GetSectorsData(fileData);
            // The first two bytes hold the section count, and the 4-byte section lengths follow
            // directly after, so the table ends at byte 2 + 4 × count.
            int nrOfSections = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
            IList<IList<int>> all = new List<IList<int>>();
            // Section data starts after the first 2048-byte block, which holds the count and the
            // length table.
            int position = 2048;
            for (int n = 0; n < nrOfSections; n++)
            {
                // Entry n sits at byte n*4+2, so section 0's length is at bytes 2–5 and section
                // 1's at bytes 6–9.
                int length = Parser.ArrayToInt(Functions.GetNBytes(fileData, n * 4 + 2, 4));
                // Each entry of all is {start, length}, and the length is stored before padding;
                // later code reads all[k][0] as a section's start and all[k][1] as its exact size.
                IList<int> lpos = new List<int>();
                lpos.Add(position);
                lpos.Add(length);
                all.Add(lpos);
                // Sections are padded to a 2048 boundary, so the next start moves by the rounded
                // length. For 5000, 5000 % 2048 = 904 and 5000 + 2048 − 904 = 6144. An exact
                // multiple such as 4096 is left unchanged.
                if (length % 2048 > 0)
                {
                    length = length + 2048 - (length % 2048);
                }                
                position += length;
            }

            // Offsets inside section 0 are built by adding the sizes of skipped blocks: 1532 +
            // 10×120 + 1514 + 9×120 + 19854 + 20188 + 22964 = 68332, where the lose sprite block
            // begins. length2 holds each block size in turn, and firstposition always points just
            // past the last one.
            int firstposition = 1532;
            int length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 1514; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 120; firstposition += length2;
            length2 = 19854; firstposition += length2;
            length2 = 20188; firstposition += length2;
            length2 = 22964; firstposition += length2;
            // Each extracted block is read at the section start all[0][0] plus the running offset,
            // and then the offset advances. Lose data covers 68332–126756 and win data covers
            // 126756–143856.
            length2 = 58424; byte[] spriteDataLose = Functions.GetNBytes(fileData, all[0][0] + firstposition, length2); firstposition += length2;
            length2 = 17100; byte[] spriteDataWin = Functions.GetNBytes(fileData, all[0][0] + firstposition, length2); firstposition += length2;
            // The 6720 bytes between the win sprites and the background are skipped, which puts
            // the background at 150576.
            firstposition += 6720;
            // 79200 bytes is exactly 360 × 220, the size given to SpriteInfo for this background
            // further down.
            length2 = 79200; byte[] introBackgroundData = Functions.GetNBytes(fileData, all[0][0] + firstposition, length2); firstposition += length2;

            // Section 1 restarts the running offset. After skipping 2244 and 7990 bytes, the right
            // menu block starts at 10234 and the font at 115066. After a further 1200-byte skip,
            // the left menu starts at 151266.
            firstposition = 2244;
            length2 = 7990; firstposition += length2;
            length2 = 104832; byte[] rightMenuData = Functions.GetNBytes(fileData, all[1][0] + firstposition, length2); firstposition += length2;
            // 35000 bytes matches the 200 × 175 SpriteInfo the font is wrapped in later.
            length2 = 35000; byte[] fontData = Functions.GetNBytes(fileData, all[1][0] + firstposition, length2); firstposition += length2;
            firstposition += 1200;
            // The left menu block takes everything from 151266 to the end of section 1, using the
            // unpadded length stored in all[1][1].
            byte[] leftMenuData = Functions.GetNBytes(fileData, all[1][0] + firstposition, all[1][1] - firstposition); 

            // The palette data is the first 768 bytes of section 2, and the clut128 tables built
            // from it are used by every image decode below.
            byte[] clutSection = Functions.GetNBytes(fileData, all[2][0], 768);
            IList<Dictionary<int, byte[]>> clut128 = Parser.DataBlockToColorTables(clutSection, 128, false);
            IList<Dictionary<int, byte[]>> clut256 = Parser.DataBlockToColorTables(clutSection, 256, false);

            // Section 3 is passed whole, at its exact length, to the sound decoder further down.
            byte[] soundsSection = Functions.GetNBytes(fileData, all[3][0], all[3][1]); 

            // psx CLUT indexes per img to display
            IList<int> loseCLUTScreen = new List<int>(); for (int n = 0; n <= 10; n++) { loseCLUTScreen.Add(0); }
            // The value at position n is the table index for image n. In the win batch only image
            // 23 uses table 1, and the other 50 use table 0.
            IList<int> winCLUTScreen = new List<int>(); for (int n = 0; n <= 22; n++) { winCLUTScreen.Add(0); }; for (int n = 23; n <= 23; n++) { winCLUTScreen.Add(1); }; for (int n = 24; n <= 50; n++) { winCLUTScreen.Add(0); }
            IList<int> rightCLUTScreen = new List<int>(); for (int n = 0; n <= 120; n++) { rightCLUTScreen.Add(1); }
            // Left-menu images 0–35 use table 1 and images 36–60 use table 0, while all 121
            // right-menu entries use table 1.
            IList<int> leftCLUTScreen = new List<int>(); for (int n = 0; n <= 35; n++) { leftCLUTScreen.Add(1); }; for (int n = 36; n <= 60; n++) { leftCLUTScreen.Add(0); }

            // optional action per img
            // indexes that need to decompress the image bytes block
            IList<bool> loseFlags = new List<bool>();for (int n = 0; n <= 60; n++) { loseFlags.Add(false); }
            // Every index from 0 to 50 is set, so loseFlags ends as 51 true values followed by 10
            // false ones at 51–60.
            IList<int> loseFlagIndexes = new List<int> { };for (int n = 0; n <= 50; n++){loseFlagIndexes.Add(n);}
            foreach (int indexn in loseFlagIndexes){loseFlags[indexn] = true;}
            IList<bool> winFlags = new List<bool>();for (int n = 0; n <= 30; n++){winFlags.Add(false);}
            // Only positions 0 and 17 of the 31 win flags are set.
            IList<int> winFlagIndexes = new List<int> { 0, 17 }; 
            foreach (int indexn in winFlagIndexes) { winFlags[indexn] = true; }
            // concatenate sprites
            IList<bool> rightFlags = new List<bool>();for (int n = 0; n <= 130; n++){rightFlags.Add(false);}
            // Right-menu flags are set for positions 0–17 and 51, and the rest of the 131 stay
            // false.
            IList<int> rightFlagIndexes = new List<int> { 51 };
            for (int n = 0; n <= 17; n++){rightFlagIndexes.Add(n);}
            foreach (int indexn in rightFlagIndexes) { rightFlags[indexn] = true; }
            IList<bool> leftFlags = new List<bool>();for (int n = 0; n <= 130; n++){leftFlags.Add(false);}
            // Left-menu flags are set only for positions 48 to 51.
            IList<int> leftFlagIndexes = new List<int> { 48, 49, 50, 51 };
            foreach (int indexn in leftFlagIndexes) { leftFlags[indexn] = true; }

            // concatenation instructions per image
            IList<SpriteConcatenationData> winConcatenationMods = new List<SpriteConcatenationData>();
            // Although it has the win prefix, this list is handed to rightActions below, so it
            // governs the right-menu sprites. LstNrSprites and LstDimensions are parallel lists:
            // each position pairs a sprite count with a two-number size.
            SpriteConcatenationData win182 = new SpriteConcatenationData();
            win182 = new SpriteConcatenationData();win182.Mode = 'V';win182.LstNrSprites.Add(18);
            win182.LstDimensions.Add(new List<int>() { 81, 72 });
            win182.Mode = 'V'; win182.LstNrSprites.Add(15);
            win182.LstDimensions.Add(new List<int>() { 74, 60 });
            // The loop counter starts at 33, which equals the 18 + 15 sprites named by the first
            // two entries. The loop appends 976 single-sprite entries of size {-1, -1}, giving 978
            // entries in all.
            for (int n = 33; n <= 1008; n++){win182.LstNrSprites.Add(1);win182.LstDimensions.Add(new List<int>() { -1, -1 });}
            winConcatenationMods.Add(win182);

            IList<SpriteConcatenationData> loseConcatenationMods = new List<SpriteConcatenationData>();
            // This list is passed to leftActions, not to the lose batch. It holds 51 entries in
            // 'H' mode: 36 single sprites, then 12 entries of 2 sprites each with size {90, 50},
            // then 3 single sprites.
            SpriteConcatenationData lose2 = new SpriteConcatenationData();
            lose2.Mode = 'H';
            for (int n = 0; n <= 35; n++) { lose2.LstNrSprites.Add(1);lose2.LstDimensions.Add(new List<int>() { -1, -1 }); }
            for (int n = 36; n <= 47; n++) { lose2.LstNrSprites.Add(2);lose2.LstDimensions.Add(new List<int>() { 90, 50 }); }
            for (int n = 48; n <= 50; n++) { lose2.LstNrSprites.Add(1);lose2.LstDimensions.Add(new List<int>() { -1, -1 }); }
            loseConcatenationMods.Add(lose2);
            
            // Crop values for the win batch are applied one per image in list order, 25 in all,
            // and the last uses the no-argument constructor. The font crop further down shows that
            // the second and fourth arguments reduce width.
            IList<ImgResize> winBackgroundMods = new List<ImgResize>();
            winBackgroundMods.Add(new ImgResize(-8, 0, 0, 0));
            winBackgroundMods.Add(new ImgResize(-4, 0, 0, 0));
            winBackgroundMods.Add(new ImgResize(-1, 0, 0, -2));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -5));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -8));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -5));
            winBackgroundMods.Add(new ImgResize(-2, 0, 0, -3));
            winBackgroundMods.Add(new ImgResize(-5, 0, 0, -1));
            winBackgroundMods.Add(new ImgResize(-8, 0, 0, 0));
            winBackgroundMods.Add(new ImgResize(-5, 0, 0, 0));
            winBackgroundMods.Add(new ImgResize(-3, 0, 0, -2));
            winBackgroundMods.Add(new ImgResize(-1, 0, 0, -5));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -8));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -4));
            winBackgroundMods.Add(new ImgResize(-2, 0, 0, -1));
            winBackgroundMods.Add(new ImgResize(-5, 0, 0, 0));
            winBackgroundMods.Add(new ImgResize(0, 0, 0, -1));            
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize(0,0,0,-1));
            winBackgroundMods.Add(new ImgResize());

            // The right-menu crop list has 110 entries, and each loop bound names the list
            // positions it fills. For example, the loop over 84–95 starts right after the 52
            // single entries at positions 32–83. Inserting or removing a line therefore shifts the
            // crop of every later image.
            IList<ImgResize> rightResizeMods = new List<ImgResize>();
            for (int n = 0; n <= 16; n++) { rightResizeMods.Add(new ImgResize()); }
            rightResizeMods.Add(new ImgResize(0, 0, -1, -1));
            for (int n = 18; n <= 31; n++) { rightResizeMods.Add(new ImgResize()); }
            rightResizeMods.Add(new ImgResize(0, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-23, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-20, 0, 0, 0));
            rightResizeMods.Add(new ImgResize(-16, 0, 0, -4));
            rightResizeMods.Add(new ImgResize(-7, 0, 0, -9));
            rightResizeMods.Add(new ImgResize(-3, 0, 0, -21));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -25));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -28));
            rightResizeMods.Add(new ImgResize(-5, 0, 0, -29));
            rightResizeMods.Add(new ImgResize(-14, 0, 0, -33));
            rightResizeMods.Add(new ImgResize(-24, 0, 0, -39));
            rightResizeMods.Add(new ImgResize(-25, 0, 0, -40));
            rightResizeMods.Add(new ImgResize(-27, 0, 0, -40));
            rightResizeMods.Add(new ImgResize());
            rightResizeMods.Add(new ImgResize(-23, 0, 0, -28));
            rightResizeMods.Add(new ImgResize(-20, 0, 0, -28));
            rightResizeMods.Add(new ImgResize(-16, 0, 0, -28));
            rightResizeMods.Add(new ImgResize(-7, 0, 0, -28));
            rightResizeMods.Add(new ImgResize(-3, 0, 0, -27));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -27));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -26));
            rightResizeMods.Add(new ImgResize(-5, 0, 0, -19));
            rightResizeMods.Add(new ImgResize(-14, 0, 0, -9));
            rightResizeMods.Add(new ImgResize(-24, 0, 0, 0));
            rightResizeMods.Add(new ImgResize(-25, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-27, 0, 0, -1));
            rightResizeMods.Add(new ImgResize());
            rightResizeMods.Add(new ImgResize(0, 0, 0, -46));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -46));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -46));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -43));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -35));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -31));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -26));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -21));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -16));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -12));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -6));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-29, 0, 0, -6));
            rightResizeMods.Add(new ImgResize(-28, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-25, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-21, 0, 0, -4));
            rightResizeMods.Add(new ImgResize(-9, 0, 0, -8));
            rightResizeMods.Add(new ImgResize(-4, 0, 0, -17));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -21));
            rightResizeMods.Add(new ImgResize(-1, 0, 0, -24));
            rightResizeMods.Add(new ImgResize(-33, 0, 0, -15));
            rightResizeMods.Add(new ImgResize(-33, 0, 0, -25));
            rightResizeMods.Add(new ImgResize(-34, 0, 0, -26));
            rightResizeMods.Add(new ImgResize(-34, 0, 0, -28));
            rightResizeMods.Add(new ImgResize());
            for (int n = 84; n <= 95; n++) { rightResizeMods.Add(new ImgResize()); }
            rightResizeMods.Add(new ImgResize(-29, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-28, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-25, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-21, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-9, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-4, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(0, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-1, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-33, 0, 0, -2));
            rightResizeMods.Add(new ImgResize(-33, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-34, 0, 0, -1));
            rightResizeMods.Add(new ImgResize(-34, 0, 0, -1));
            rightResizeMods.Add(new ImgResize());
            rightResizeMods.Add(new ImgResize());
            
            // The left-menu crop list has 50 entries, 0–49, and its loop bounds again match list
            // positions. Positions 9–14 and 29–34 carry positive second arguments.
            IList<ImgResize> leftResizeMods = new List<ImgResize>(); 
            for (int n = 0; n <= 7; n++) {leftResizeMods.Add(new ImgResize());}
            leftResizeMods.Add(new ImgResize(0, 0, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 1, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 5, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 10, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 14, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 17, 0, -1)); 
            leftResizeMods.Add(new ImgResize(0, 18, 0, -1)); 
            for (int n = 15; n <= 21; n++) {leftResizeMods.Add(new ImgResize());}
            for (int n = 22; n <= 28; n++) { leftResizeMods.Add(new ImgResize(0, 0, 0, -1)); }
            leftResizeMods.Add(new ImgResize(0, 7, 0, 0));
            leftResizeMods.Add(new ImgResize(0, 7, 0, 0));
            leftResizeMods.Add(new ImgResize(0, 7, 0, 0));
            leftResizeMods.Add(new ImgResize(0, 7, 0, 0));
            leftResizeMods.Add(new ImgResize(0, 4, 0, 0));
            leftResizeMods.Add(new ImgResize(0, 1, 0, 0));
            leftResizeMods.Add(new ImgResize());
            for (int n = 36; n <= 49; n++) { leftResizeMods.Add(new ImgResize()); }

            // The OptionalActions overloads differ by what they carry. The lose batch gets only
            // flags, the win batch gets flags and crops, and both menus get concatenation data,
            // flags and crops.
            OptionalActions loseActions = new OptionalActions(loseFlags);
            OptionalActions winActions = new OptionalActions(winFlags, winBackgroundMods);
            OptionalActions rightActions = new OptionalActions(winConcatenationMods, rightFlags, rightResizeMods);
            OptionalActions leftActions = new OptionalActions(loseConcatenationMods, leftFlags, leftResizeMods);
            
            // Each batch decodes a block of compiled sprites with the clut128 tables and picks a
            // table for each image from its CLUT index list. The {0} in each name pattern is a
            // format placeholder for the output file names.
            IList<Asset> loseData = Decode.CompiledSprite("batch 0-5 - {0}.bmp", spriteDataLose, clut128, loseCLUTScreen, loseActions);
            IList<Asset> winData = Decode.CompiledSprite("batch 0-6 - {0}.bmp", spriteDataWin, clut128, winCLUTScreen, winActions);
            IList<Asset> rightData = Decode.CompiledSprite("batch 1-2 - {0}.bmp", rightMenuData, clut128, rightCLUTScreen, rightActions);
            IList<Asset> leftData = Decode.CompiledSprite("batch 1-3 - {0}.bmp", leftMenuData, clut128, leftCLUTScreen, leftActions);

            // The font is cropped before decoding: 200 − 44 − 55 = 101, which is the width passed
            // to Decode.CLUT below.
            fontData = Functions.ResizeImage(new SpriteInfo(fontData, 200, 175, 1), new ImgResize(-92, -44, 0, -55)).Data;

            // Two 20-column strips are cut from the 360-wide background. Each removes 340 columns
            // through a different argument, and 360 − 340 = 20 is the width given to Decode.CLUT.
            // The full background is decoded as well.
            SpriteInfo introBackground = new SpriteInfo(introBackgroundData, 360, 220, 1);
            byte[] introBackgroundTop = Functions.ResizeImage(introBackground, new ImgResize(0, -340, 0, 0)).Data;
            byte[] introBackgroundBottom = Functions.ResizeImage(introBackground, new ImgResize(0, 0, 0, -340)).Data;

            // All four direct decodes use the second table, clut128[1], each with a width that
            // matches its data: 360 for the full background, 20 for each strip and 101 for the
            // font.
            Sprite introBackgroundClut = Decode.CLUT(introBackgroundData, 360, 0, clut128[1]);
            Sprite introBackgroundTopClut = Decode.CLUT(introBackgroundTop, 20, 0, clut128[1]);
            Sprite introBackgroundBottomClut = Decode.CLUT(introBackgroundBottom, 20, 0, clut128[1]);            
            Sprite fontDataClut = Decode.CLUT(fontData, 101, 0, clut128[1]);
            IList<Asset> soundsData = Decode.CompressedSound(soundsSection, "sfx4 - {0}.wav");

            // The output order is the three background images, then lose, win, the font, the right
            // menu, the left menu and finally the sounds.
            IList<Asset> assets = new List<Asset>();
            assets.Add(new Asset("img0_19.bmp", introBackgroundClut));
            assets.Add(new Asset("img0_19a.bmp", introBackgroundTopClut));
            assets.Add(new Asset("img0_19b.bmp", introBackgroundBottomClut));

            foreach (Asset v in loseData) { assets.Add(v); }
            foreach (Asset v in winData) { assets.Add(v); }
            assets.Add(new Asset("img1_1.bmp", fontDataClut));
            foreach (Asset v in rightData) { assets.Add(v); }
            foreach (Asset v in leftData) { assets.Add(v); }
            foreach (Asset v in soundsData) { assets.Add(v); }

            return assets;
        }

    }
}
