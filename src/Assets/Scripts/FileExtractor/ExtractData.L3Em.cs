/*
 * Extracts images and sounds from a sector-based archive laid out as a header block followed by
 * partitions, each starting on a 2048-byte boundary. L3_em reads the partition table, then copies
 * byte ranges at fixed offsets from partitions 0 and 1: three compiled sprite batches and one 360
 * × 220 indexed image. Colour tables come from partition 2 and compressed sound from partition 3.
 * Each sprite batch gets its own palette indexes, flags, resize actions and, for batch 1-1, a
 * concatenation layout, wrapped in OptionalActions and handed to Decode.CompiledSprite. All
 * decoded assets are returned in one list in a fixed order.
 */
namespace FileExtractor
{

using System.Collections.Generic;


/// <summary>
/// Provides methods to extract asset from games files.
/// </summary>
public partial class ExtractData
{

/// <summary>
/// Extracts asset from "LAND3.EM"
/// </summary>
public static IList<Asset> L3_em(string fileName, byte[] fileData)
{
    // Every offset below is taken in the array returned here, not in the bytes passed in, so the
    // partition table and section starts refer to that result.
    fileData = Functions.GetSectorsData(fileData);
    
    // The first two bytes hold the number of partitions; the size of partition i follows as a
    // 4-byte value at byte 2 + 4·i.
    int nrPartitions = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
    // Each entry is a two-item list: [0] is the partition's start offset and [1] its size as
    // stored, before any rounding.
    IList<IList<int>> lstSectionsInfo = new List<IList<int>>();
    
    // Partition data begins right after the first 2048-byte block, and each later partition starts
    // on the next 2048-byte boundary.
    int next = 2048;
    // At least four partitions are needed, because sections 0 to 3 are indexed below.
    for (int i = 0; i < nrPartitions; i++)
    {
        int dataSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
        IList<int> lstAux = new List<int>();
        lstAux.Add(next);
        // The size is stored here before the rounding below, so [1] keeps the exact size and only
        // the start of the next partition is padded.
        lstAux.Add(dataSize);
        lstSectionsInfo.Add(lstAux);
        // Example: a partition starting at 2048 with size 5000 gives 5000 % 2048 = 904, so the
        // size is padded by 1144 to 6144 and the next partition starts at 8192. A size that is
        // already a multiple of 2048 is not padded.
        if (dataSize % 2048 > 0)
            dataSize += 2048 - dataSize%2048;
        next += dataSize;
    }
    
    // Offsets in this chain are relative to the start of partition 0; each addition skips a
    // preceding block by its byte length.
    int location = 1556;
    int offset;

    offset = 120; location += offset; // 15
    offset = 120; location += offset; // 16
    offset = 120; location += offset; // 17
    offset = 120; location += offset; // 18
    offset = 120; location += offset; // 19
    offset = 120; location += offset; // 20
    offset = 120; location += offset; // 21
    offset = 120; location += offset; // 22
    offset = 120; location += offset; // 23
    offset = 120; location += offset; // 24
    offset = 1514; location += offset; // 25
    offset = 120; location += offset; // 26
    offset = 120; location += offset; // 27
    offset = 120; location += offset; // 28
    offset = 120; location += offset; // 29
    offset = 120; location += offset; // 30
    offset = 120; location += offset; // 31
    offset = 120; location += offset; // 32
    offset = 120; location += offset; // 33
    offset = 18438; location += offset; // 34
    offset = 29510; location += offset; // 35
    offset = 11960; location += offset; // 36
    // After this addition location is 84252, that is 1556 + 18 × 120 + 1514 + 18438 + 29510 +
    // 11960 + 19114.
    offset = 19114; location += offset; // 37
    offset = 27836; // 38
    // Batch 0-6 is 27836 bytes read from partition 0 at offset 84252.
    byte[] batch06Data = Functions.GetNBytes(fileData, lstSectionsInfo[0][0] + location, offset);
    location += offset;
    // 1440 bytes after batch 0-6 are skipped, so the image starts at offset 113528 (84252 + 27836
    // + 1440).
    location += 1440;
    // 79200 bytes is exactly 360 × 220, the width and height this image is resized and decoded
    // with below.
    offset = 79200; // 39
    byte[] img0_19Data = Functions.GetNBytes(fileData, lstSectionsInfo[0][0] + location, offset);
    location += offset;

    location += 11520;
    
    // Sectiunea 5 y
    location = 2376;
    // Offsets restart here, now relative to partition 1; batch 1-1 covers offsets 2376 up to
    // 140206.
    offset = 137830; // 40
    byte[] batch11Data = Functions.GetNBytes(fileData, lstSectionsInfo[1][0] + location, offset);
    location += offset;
    // Sectiunea 5 z
    offset = 5920;
    // Batch 1-2 runs from offset 140206 to the end of partition 1's stored size, so its length is
    // that size minus 140206. Partition 1 must hold more than 140206 bytes for the length to be
    // positive.
    byte[] batch12Data = Functions.GetNBytes(fileData, lstSectionsInfo[1][0] + location, lstSectionsInfo[1][1] - location);

    // Sectiunea 7
    byte[] colorTableData = Functions.GetNBytes(fileData, lstSectionsInfo[2][0], 768);
    // 768 bytes from the start of partition 2 become the colour tables. Table 1 is indexed
    // directly below, so at least two tables must come back.
    IList<Dictionary<int, byte[]>> lstLstColorTables = Parser.DataBlockToColorTables(colorTableData, 128, false);
    Parser.DataBlockToColorTables(colorTableData, 256, false);
    
    // Sectiunea 8
    byte[] soundData = Functions.GetNBytes(fileData, lstSectionsInfo[3][0], lstSectionsInfo[3][1]);

    
    // batch 0-1
    IList<int> lstPaletteIndexesBatch06 = new List<int>();
    // One palette index, 0, for each of 11 entries, indices 0 to 10.
    for (int i = 0; i <= 10; i++)
        lstPaletteIndexesBatch06.Add(0);
    
    // batch 0-6
    IList<bool> lstFlagsBatch06 = new List<bool>();
    // 101 flags, indices 0 to 100, all false until the index list below switches some on.
    for (int i = 0; i <= 100; i++)
        lstFlagsBatch06.Add(false);
    // Indices 0–29 and 31–51 are switched on, 51 in all; index 30 and indices 52–100 stay false.
    IList<int> lstFlagIndexesBatch06 = new List<int>();
    for (int i = 0; i <= 29; i++)
        lstFlagIndexesBatch06.Add(i);
    for (int i = 31; i <= 51; i++)
        lstFlagIndexesBatch06.Add(i);
    foreach (int s in lstFlagIndexesBatch06)
        lstFlagsBatch06[s] = true;
    
    // Batch 0-6 takes a single resize action.
    IList<ImgResize> lstResizeActionsBatch06 = new List<ImgResize>(
        new[] {
            new ImgResize(-7, 0, 0, -16)
        });
    
    // batch 1-1
    IList<int> lstPaletteIndexesBatch11 = new List<int>();
    // 1601 palette indexes: 0 for entries 0–54 and 1 for entries 55–1600.
    for (int i = 0; i <= 54; i++)
        lstPaletteIndexesBatch11.Add(0);
    for (int i = 55; i <= 1600; i++)
        lstPaletteIndexesBatch11.Add(1);
    
    IList<SpriteConcatenationData> lstSpriteConcatenationData = new List<SpriteConcatenationData>();
    
    // One concatenation record serves the whole batch. Its two lists grow in step, with one sprite
    // count and one dimension pair per entry. Mode holds a single value, so the last assignment,
    // 'V', is the one passed on.
    SpriteConcatenationData sprData = new SpriteConcatenationData();
    
    // Entries 0–54 each hold one sprite with dimensions {-1, -1}.
    for (int i = 0; i <= 54; i++)
    {
        sprData.LstNrSprites.Add(1);
        sprData.LstDimensions.Add(new []{-1,-1});        
    }
    sprData.Mode = 'V';
    
    // Entries 55–62 group sprites into runs: 19 at {77,74}, then 1, then 1, then 17 at {78,66}, 19
    // at {77,74}, 1, and 18 at {70,70}. That is 76 sprites across 8 entries.
    sprData.LstNrSprites.Add(19);
    sprData.LstDimensions.Add(new []{77,74});
    sprData.Mode = 'V';
    
    sprData.LstNrSprites.Add(1);
    sprData.LstDimensions.Add(new []{-1,-1});
    sprData.Mode = 'V';
    
    sprData.LstNrSprites.Add(1);
    sprData.LstDimensions.Add(new []{-1,-1});
    sprData.Mode = 'V';
    
    sprData.LstNrSprites.Add(17);
    sprData.LstDimensions.Add(new []{78,66});
    sprData.Mode = 'V';

    sprData.LstNrSprites.Add(19);
    sprData.LstDimensions.Add(new []{77,74});
    sprData.Mode = 'V';
    
    sprData.LstNrSprites.Add(1);
    sprData.LstDimensions.Add(new []{-1,-1});
    sprData.Mode = 'V';
    
    sprData.LstNrSprites.Add(18);
    sprData.LstDimensions.Add(new []{70, 70});
    
    // This loop adds 1473 single-sprite entries, bringing the list to 1536 entries (55 + 8 +
    // 1473).
    for (int i = 128; i <= 1600; i++)
    {
        sprData.LstNrSprites.Add(1);
        sprData.LstDimensions.Add(new []{-1,-1});
    }
    lstSpriteConcatenationData.Add(sprData);


    // 191 flags, indices 0 to 190. The list below switches on 29 of them, including every even
    // index from 4 to 34; its highest index, 188, is within range.
    IList<bool> lstFlagsBatch11 = new List<bool>();
    for (int i = 0; i <= 190; i++)
        lstFlagsBatch11.Add(false);
    foreach (int s in new[] {0,1,2,35,36,41,50,55,64,66,67,82,188,4,6,8,10,12,14,16,18,20,22,24,26,28,30,32,34})
        lstFlagsBatch11[s] = true;
    
    // The entries are kept in the order written and handed to OptionalActions unchanged, so any
    // edit to this list must preserve that order.
    IList<ImgResize> lstResizeActionsBatch11 = new List<ImgResize>(
        new[] {
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 0, 0),
            new ImgResize(0, 5, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 0, 0),
            new ImgResize(0, 5, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(-1, 0, 0, 0),
            new ImgResize(-1, 0, 0, 0),
            new ImgResize(-1, 0, 0, 0),
            new ImgResize(-1, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(-2, 0, 0, -1),
            new ImgResize(-1, 0, 0, -1),
            new ImgResize(-1, 0, 0, -2),
            new ImgResize(-1, 0, 0, 0),
            new ImgResize(0, 11, 0, 0),
            new ImgResize(0, 7, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 8, 0, 0),
            new ImgResize(0, 10, 0, 0),
            new ImgResize(0, 13, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 1, 0),
            new ImgResize(0, 3, 2, 0),
            new ImgResize(0, 5, 3, 0),
            new ImgResize(0, 3, 5, 0),
            new ImgResize(0, 1, 2, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 1, 0),
            new ImgResize(0, 0, 2, 0),
            new ImgResize(0, 0, 3, 0),
            new ImgResize(0, 0, 5, 0),
            new ImgResize(0, 0, 2, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(8, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(4, 8, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 35, 10, 0),
            new ImgResize(0, 29, 9, 0),
            new ImgResize(0, 18, 8, 0),
            new ImgResize(0, 10, 5, 0),
            new ImgResize(0, 6, 4, 0),
            new ImgResize(0, 2, 1, 0),
            new ImgResize(0, 2, 0, 0),
            new ImgResize(0, 1, 2, 0),
            new ImgResize(0, 1, 1, 0),
            new ImgResize(0, 0, 1, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 7, 12, 0),
            new ImgResize(0, 6, 13, 0),
            new ImgResize(0, 5, 13, 0),
            new ImgResize(0, 0, 10, 0),
            new ImgResize(0, 0, 9, 0),
            new ImgResize(0, 0, 8, 0),
            new ImgResize(0, 1, 5, 0),
            new ImgResize(0, 1, 4, 0),
            new ImgResize(0, 3, 1, 0),
            new ImgResize(0, 7, 0, 0),
            new ImgResize(0, 10, 2, 0),
            new ImgResize(0, 17, 1, 0),
            new ImgResize(0, 22, 1, 0),
            new ImgResize(0, 29, 0, 0),
            new ImgResize(0, 32, 12, 0),
            new ImgResize(0, 36, 13, 0),
            new ImgResize(0, 38, 13, 0),
            new ImgResize(0, 44, 23, 0),
        });
    
    
    // batch 1-2    
    IList<int> lstPaletteIndexesBatch12 = new List<int>();
    // 21 palette indexes, all 0.
    for (int i = 0; i <= 20; i++)
        lstPaletteIndexesBatch12.Add(0);
    
    IList<bool> lstFlagsBatch12 = new List<bool>();
    // 41 flags, indices 0 to 40. The list below switches on 20 of them: 3, 7, 14, 16 and 20–35.
    for (int i = 0; i <= 40; i++)
        lstFlagsBatch12.Add(false);
    foreach (int s in new[] {3,7,14,16,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35})
        lstFlagsBatch12[s] = true;
    
    // Batch 1-2 takes 16 resize actions.
    IList<ImgResize> lstResizeActionsBatch12 = new List<ImgResize>(
        new[] {
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 4, 0, 0),
            new ImgResize(0, 3, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 1, 0, 0),
            new ImgResize(0, 2, 0, 0),
            new ImgResize(0, 3, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0),
            new ImgResize(0, 0, 0, 0)
        });
    
    
    // batch 0-6-full
    OptionalActions opt01_06 = new OptionalActions(lstFlagsBatch06, lstResizeActionsBatch06);
    
    // batch 1-1-full
    OptionalActions opt11 = new OptionalActions(lstSpriteConcatenationData, lstFlagsBatch11,
        lstResizeActionsBatch11);
    
    // batch 1-2-full
    OptionalActions opt12 = new OptionalActions(lstFlagsBatch12,
        lstResizeActionsBatch12);
    
    
    // extract batches
    IList<Asset> lstAssets01 = Decode.CompiledSprite("batch 0-6 - {0}.bmp", batch06Data, lstLstColorTables, 
        lstPaletteIndexesBatch06, opt01_06);
    
    // Batch 1-1 is the only batch whose options carry the concatenation layout built above.
    IList<Asset> lstAssets11 = Decode.CompiledSprite("batch 1-1 - {0}.bmp", batch11Data, lstLstColorTables, 
        lstPaletteIndexesBatch11, opt11);
    
    IList<Asset> lstAssets12 = Decode.CompiledSprite("batch 1-2 - {0}.bmp", batch12Data, lstLstColorTables, 
        lstPaletteIndexesBatch12, opt12);
    
    // A second copy of the 360 × 220 image is cut down with ImgResize(-135, -138, 0, -142), and
    // only the resulting pixel bytes are kept.
    byte[] img0_19aData = Functions.ResizeImage(
        new SpriteInfo(img0_19Data, 360, 220, 1),
        new ImgResize(-135, -138, 0, -142)).Data;
    
    // Both images are decoded with colour table 1: the full image with width 360 and the resized
    // one with width 80, which equals 360 − 138 − 142.
    UnityEngine.Sprite spr36A = Decode.CLUT(img0_19Data, 360, 0, lstLstColorTables[1]);
    UnityEngine.Sprite spr36A1 = Decode.CLUT(img0_19aData, 80, 0, lstLstColorTables[1]);
    
    // extract sounds
    IList<Asset> lstAssets4 = Decode.CompressedSound(soundData, "sfx4 - {0}.wav");
    
    
    // Output order is fixed: the full image, the resized image, then batches 0-6, 1-1 and 1-2, and
    // the sounds last.
    IList<Asset> result = new List<Asset>();
    result.Add(new Asset("img0_19.bmp", spr36A));
    result.Add(new Asset("img0_19a.bmp", spr36A1));
    foreach (Asset v in lstAssets01){result.Add(v);}
    foreach (Asset v in lstAssets11){result.Add(v);}
    foreach (Asset v in lstAssets12){result.Add(v);}
    foreach (Asset v in lstAssets4){result.Add(v);}

    return result;
}

}
}
