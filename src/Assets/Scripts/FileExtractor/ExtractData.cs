/*
 * Three static extractors each turn one container file into a list of named assets. Each passes
 * the raw bytes through Functions.GetSectorsData and reads a header: a 2-byte entry count, then
 * one 4-byte size per entry. From that header it builds an (offset, size) table whose entries
 * start at 2048 and are padded to 2048-byte blocks. Color tables come from the first entry, plain
 * images go through Decode.CLUT, and sprite batches go through Decode.CompiledSprite. Per-asset
 * flags, table indexes and ImgResize lists steer each batch through OptionalActions, and the
 * results are joined in a fixed order.
 */
using System.Collections.Generic;

namespace FileExtractor
{
  public partial class ExtractData
  {
    /// <summary>
    /// Uses at least three header entries: entry 0 holds the color tables and credits text, entry 1
    /// one image, entry 2 a compiled sprite batch; fewer entries make the data[...] indexers throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static IList<Asset> Cr_gfx(string fileName, byte[] fileData)
    {
      fileData = Functions.GetSectorsData(fileData);
      // The count sits in the first two bytes, so the size of entry i starts at byte 2 + 4*i.
      int nrData = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
      IList<IList<int>> data = new List<IList<int>>();
      // The header takes the first 2048-byte block, so entry 0 begins right after it.
      int position = 2048;
      for (int i = 0; i < nrData; i++)
      {
        int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
        IList<int> fileInfo = new List<int>() { position, size };
        data.Add(fileInfo);
        // The stored size stays unpadded; only the running offset is rounded up. Example: size
        // 5000 leaves 904 over 4096, adds 1144, and the next entry starts 6144 bytes later.
        if ((size % 2048) > 0) size += 2048 - (size % 2048);
        position += size;
      }
      // 768 bytes at offset 120 of entry 0 are split into tables using 128 as the grouping
      // argument; assetsClut and the CLUT call below pick tables by index into this list.
      IList<Dictionary<int, byte[]>> clut = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, data[0][0] + 120, 768), 128);
      // The credits block shares entry 0 with the color data and starts further in, at offset
      // 7302.
      byte[] credits = Functions.GetNBytes(fileData, data[0][0] + 7302, 3108);
      byte[] clutData = Functions.GetNBytes(fileData, data[1][0], data[1][1]);
      int posn = 3012;
      // The first 3012 bytes of entry 2 are skipped and the length is shortened by the same
      // amount, so the slice still ends exactly at the entry's end.
      byte[] compiledData = Functions.GetNBytes(fileData, data[2][0] + posn, data[2][1] - posn);
      IList<bool> batch2Flags = new List<bool>();
      // 251 flags cover indexes 0 to 250; an index above 250 in the list below would make the
      // indexer throw.
      for (int i = 0; i <= 250; i++) batch2Flags.Add(false);
      foreach (int asset in new List<int>() { 91, 95, 99, 103, 107, 111, 115, 119, 123, 127, 131, 135, 139, 143, 147, 151, 153, 155 })
        batch2Flags[asset] = true;
      // Picks a color table per sprite: indexes 0–136 use table 0 and 137–239 use table 1, 240
      // entries in all.
      IList<int> assetsClut = new List<int>();
      for (int i = 0; i <= 136; i++) assetsClut.Add(0);
      for (int i = 137; i <= 239; i++) assetsClut.Add(1);
      // Entries are appended in order, so each one's place in the list is set by how many came
      // before; for example the ImgResize(0, 1, 0, 0) after the first loop is element 8, and the
      // one after the 9–26 loop is element 27.
      IList<ImgResize> assetsResize = new List<ImgResize>();
      for (int i = 0; i <= 7; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 1, 0, 0));
      for (int i = 9; i <= 26; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 1, 0, 0));
      for (int i = 28; i <= 36; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 5));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 1, 0, 0));
      assetsResize.Add(new ImgResize(0, 2, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 10));
      for (int i = 47; i <= 54; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 1));
      for (int i = 56; i <= 73; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 5));
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 1));
      assetsResize.Add(new ImgResize(0, 2));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 10));
      assetsResize.Add(new ImgResize(0, 4, 10));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 4, 10));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 3));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 3));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 3));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 3));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 2));
      assetsResize.Add(new ImgResize(0, 0, 1));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      for (int i = 137; i <= 221; i++)
        assetsResize.Add(new ImgResize());
      // Bundles the flags and resize list so CompiledSprite receives the batch's per-asset options
      // as one object.
      OptionalActions actions = new OptionalActions(batch2Flags, assetsResize);
      // The name pattern carries a {0} placeholder, so each sprite of this batch gets its own
      // name.
      IList<Asset> bmps = Decode.CompiledSprite("batch 2 - {0}.bmp", compiledData, clut, assetsClut, actions);
      // Entry 1 is decoded whole with the second color table rather than the first.
      UnityEngine.Sprite img = Decode.CLUT(clutData, 384, 0, clut[1]);
      string creditsString = Parser.ParseCredits(credits);
      // Output order is the single image, then every batch sprite in CompiledSprite's order, then
      // the credits text last.
      IList<Asset> assets = new List<Asset>();
      assets.Add(new Asset("img1_1.bmp", img));
      foreach (Asset bmp in bmps)
      {
        assets.Add(bmp);
      }
      assets.Add(new Asset("credits.txt", creditsString));
      return assets;
    }

    /// <summary>
    /// Same header parsing as Cr_gfx, but only entries 0 and 1 are read: entry 1 holds one large
    /// image followed by a compiled sprite batch.
    /// </summary>
    public static IList<Asset> Hi_gfx(string fileName, byte[] fileData)
    {
      fileData = Functions.GetSectorsData(fileData);
      int nrData = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
      IList<IList<int>> data = new List<IList<int>>();
      int position = 2048;
      for (int i = 0; i < nrData; i++)
      {
        int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
        IList<int> fileInfo = new List<int>() { position, size };
        data.Add(fileInfo);
        if ((size % 2048) > 0) size += 2048 - (size % 2048);
        position += size;
      }
      // The same 768 bytes are read into two table lists, one grouped by 128 for the sprites and
      // one grouped by 256 for the large image.
      byte[] ccByte = Functions.GetNBytes(fileData, data[0][0] + 120, 768);
      IList<Dictionary<int, byte[]>> clut = Parser.DataBlockToColorTables(ccByte, 128);
      IList<Dictionary<int, byte[]>> palette = Parser.DataBlockToColorTables(ccByte, 256);
      int posn = 552;
      // Entry 1 layout: 552 lead bytes, then a 101200-byte image, then compiled data to the entry
      // end. The compiled slice starts at 552 + 101200 = 101752 and is data[1][1] - 101752 bytes
      // long.
      int size0 = 101200;
      byte[] closets = Functions.GetNBytes(fileData, data[1][0] + posn, size0);
      posn += size0;
      byte[] compiledData = Functions.GetNBytes(fileData, data[1][0] + posn, data[1][1] - posn);
      IList<bool> batch1Flags = new List<bool>();
      // 121 flags, indexes 0–120.
      for (int i = 0; i <= 120; i++) batch1Flags.Add(false);
      IList<int> batch1FlagIndexes = new List<int>() { 87, 89, 92 };
      // Adds every even index from 0 to 86, 44 indexes, so 47 flags are set in total with 87, 89
      // and 92.
      for (int i = 0; i <= 86; i += 2) batch1FlagIndexes.Add(i);
      foreach (int asset in batch1FlagIndexes)
        batch1Flags[asset] = true;
      IList<int> assetsClut = new List<int>();
      // Every sprite in this batch uses color table 0.
      for (int i = 0; i <= 120; i++) assetsClut.Add(0);
      // 47 resize entries in order: defaults except elements 8, 27 and 37–39.
      IList<ImgResize> assetsResize = new List<ImgResize>();
      for (int i = 0; i <= 7; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 1, 0, 0));
      for (int i = 9; i <= 26; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 1, 0, 0));
      for (int i = 28; i <= 36; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 3, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 5, 0));
      for (int i = 40; i <= 46; i++)
        assetsResize.Add(new ImgResize());
      OptionalActions actions = new OptionalActions(batch1Flags, assetsResize);
      IList<Asset> bmps = Decode.CompiledSprite("batch 1 - {0}.bmp", compiledData, clut, assetsClut, actions);
      // The large image uses the 256-grouped palette list, unlike the sprites, which use the
      // 128-grouped one.
      UnityEngine.Sprite ccImg = Decode.CLUT(closets, 460, 0, palette[0]);
      IList<Asset> assets = new List<Asset>();
      assets.Add(new Asset("img1_1.bmp", ccImg));
      foreach (Asset bmp in bmps)
      {
        assets.Add(bmp);
      }
      return assets;
    }

    /// <summary>
    /// Reads entries 0 to 2: entry 0 holds the color data, entry 1 two images and sprite batch 1,
    /// entry 2 one image and sprite batch 2.
    /// </summary>
    public static IList<Asset> Con_gfx(string fileName, byte[] fileData)
    {
      fileData = Functions.GetSectorsData(fileData);
      int nrData = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
      IList<IList<int>> data = new List<IList<int>>();
      int position = 2048;
      for (int i = 0; i < nrData; i++)
      {
        int size = Parser.ArrayToInt(Functions.GetNBytes(fileData, i * 4 + 2, 4));
        IList<int> fileInfo = new List<int>() { position, size };
        data.Add(fileInfo);
        if ((size % 2048) > 0) size += 2048 - (size % 2048);
        position += size;
      }
      // 2304 bytes are read here, three times the span of the other methods, so enough tables
      // exist for indexes up to 5 used below.
      IList<Dictionary<int, byte[]>> clut = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, data[0][0] + 120, 2304), 128);
      // Entry 1 layout: 444 lead bytes, image A of 70400 bytes, image B of 61120 bytes, then
      // compiled batch 1 from 444 + 70400 + 61120 = 131964 to the entry end.
      int posn = 444;
      int size0 = 70400;
      byte[] coverA = Functions.GetNBytes(fileData, data[1][0] + posn, size0);
      posn += size0;
      size0 = 61120;
      byte[] coverB = Functions.GetNBytes(fileData, data[1][0] + posn, size0);
      posn += size0;
      byte[] compiledData1 = Functions.GetNBytes(fileData, data[1][0] + posn, data[1][1] - posn);
      // The offset restarts for entry 2, which has a 464-byte lead, one 61120-byte image, then
      // batch 2 from offset 61584 to its end.
      posn = 464;
      size0 = 61120;
      byte[] coverA2 = Functions.GetNBytes(fileData, data[2][0] + posn, size0);
      posn += size0;
      byte[] compiledData2 = Functions.GetNBytes(fileData, data[2][0] + posn, data[2][1] - posn);
      IList<bool> batch1Flags = new List<bool>();
      // 51 flags for batch 1, with only 33 and 35 set.
      for (int i = 0; i <= 50; i++) batch1Flags.Add(false);
      foreach (int asset in new List<int>() { 33, 35 })
        batch1Flags[asset] = true;
      IList<bool> batch2Flags = new List<bool>();
      // 61 flags for batch 2.
      for (int i = 0; i <= 60; i++) batch2Flags.Add(false);
      foreach (int asset in new List<int>() { 4, 7, 20, 22, 24, 26, 28, 30, 32, 39, 44 })
        batch2Flags[asset] = true;
      // 34 table indexes for batch 1: sprites 0–31 use table 3 and 32–33 use table 4.
      IList<int> assetsClut = new List<int>();
      for (int i = 0; i <= 31; i++) assetsClut.Add(3);
      for (int i = 32; i <= 33; i++) assetsClut.Add(4);
      // 35 table indexes for batch 2, in runs: 0–5 table 2, 6–13 table 5, 14–25 table 2, 26–27
      // table 3, 28–34 table 0.
      IList<int> assetsClut2 = new List<int>();
      for (int i = 0; i <= 5; i++) assetsClut2.Add(2);
      for (int i = 6; i <= 13; i++) assetsClut2.Add(5);
      for (int i = 14; i <= 25; i++) assetsClut2.Add(2);
      for (int i = 26; i <= 27; i++) assetsClut2.Add(3);
      for (int i = 28; i <= 34; i++) assetsClut2.Add(0);
      // 35 resize entries, used only for batch 2. Elements 28, 30, 31 and 33 pass a negative last
      // argument.
      IList<ImgResize> assetsResize = new List<ImgResize>();
      assetsResize.Add(new ImgResize(0, 9, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 1, 7, 0));
      assetsResize.Add(new ImgResize(0, 9, 0, 0));
      for (int i = 4; i <= 13; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 4));
      assetsResize.Add(new ImgResize(0, 2, 0, 0));
      assetsResize.Add(new ImgResize(0, 0, 0, 0));
      assetsResize.Add(new ImgResize(0, 2, 0, 0));
      for (int i = 18; i <= 27; i++)
        assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 0, 0, -17));
      assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 0, 0, -19));
      assetsResize.Add(new ImgResize(0, 0, 0, -21));
      assetsResize.Add(new ImgResize());
      assetsResize.Add(new ImgResize(0, 0, 0, -45));
      assetsResize.Add(new ImgResize());
      // Batch 1 gets flags only; no resize list is given to its OptionalActions.
      OptionalActions actions = new OptionalActions(batch1Flags);
      OptionalActions actions2 = new OptionalActions(batch2Flags, assetsResize);
      IList<Asset> bmps = Decode.CompiledSprite("batch 1 - {0}.bmp", compiledData1, clut, assetsClut, actions);
      IList<Asset> bmps2 = Decode.CompiledSprite("batch 2 - {0}.bmp", compiledData2, clut, assetsClut2, actions2);
      // Each image uses its own color table (1, 3 and 5) and its own size arguments, matching the
      // byte counts sliced above.
      UnityEngine.Sprite coverAImg = Decode.CLUT(coverA, 320, 220, clut[1]);
      UnityEngine.Sprite coverBImg = Decode.CLUT(coverB, 320, 191, clut[3]);
      UnityEngine.Sprite coverAImg2 = Decode.CLUT(coverA2, 320, 191, clut[5]);

      // Output order is the three images, then all of batch 1, then all of batch 2.
      IList<Asset> assets = new List<Asset>();
      assets.Add(new Asset("img1_1.bmp", coverAImg));
      assets.Add(new Asset("img1_2.bmp", coverBImg));
      assets.Add(new Asset("img2_1.bmp", coverAImg2));
      foreach (Asset bmp in bmps)
      {
        assets.Add(bmp);
      }
      foreach (Asset bmp2 in bmps2)
      {
        assets.Add(bmp2);
      }
      return assets;
    }
  }
}
