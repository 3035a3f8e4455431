/*
 * Tests how extracted assets land in the static AssetLibrary.dctAssets, keyed by library number
 * and then member number, and how Library.GetSpriteFromLibMem, GetTextFromLib and GetSound read
 * them back. Assets go in either directly through Library.Store(fileName, assets), or through
 * TestDisc.Load, which runs the extractor on a built disc and returns its error list.
 * Library.Extract is also tested with no disc present, along with the members served when no file
 * gave them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApprenticeCore;
using FileExtractor;
using UnityEngine;
using Xunit;

namespace Apprentice.Tests
{
    public class LibraryTests
    {
        public LibraryTests()
        {
            // dctAssets is static and shared by every test, so it is emptied before each test to
            // keep members from an earlier test out of the asserts.
            AssetLibrary.dctAssets.Clear();
        }

        private static Asset Picture(string name)
        {
            // Each call makes a new sprite, so Assert.Same can tell which stored asset a lookup
            // returned.
            return new Asset(name, Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f), 1));
        }

        private static Asset Sound(string name)
        {
            return new Asset(name, AudioClip.Create(name, 1, 1, 18900, false));
        }

        [Fact]
        public void StoredAssetsAreServedUnderTheNumbersTheScenesAskFor()
        {
            // References are kept so the lookups can be checked by identity, not just by name.
            Asset wheel = Picture("img1_1.bmp"), film = Picture("intro-1-0.bmp"), flag = Picture("batch 1 - 0.bmp");
            Library.Store("cr_gfx.dat", new List<Asset> { wheel, Picture("batch 2 - 0.bmp"), new Asset("credits.txt", "a") });
            Library.Store("factory.rtf", new List<Asset> { film, Sound("audio.wav") });
            Library.Store("intro2.dat", new List<Asset> { Picture("img1_1.bmp") });
            Library.Store("level1.dat", new List<Asset> { Picture("img1_1.bmp"), Sound("sfx4 - 0.wav"), Sound("sfx4 - 1.wav") });
            Library.Store("l1_em.dat", new List<Asset> { Picture("batch 0-7 - 0.bmp"), Sound("sfx4 - 0.wav") });
            Library.Store("track2.cda", new List<Asset> { Sound("track2.wav") });
            Library.Store("track5.cda", new List<Asset> { Sound("track5.wav") });
            IList<Asset> map = Enumerable.Range(1, 5).Select(n => Picture("img_" + n + ".bmp")).ToList();
            map.Add(flag);
            map.Add(new Asset("map2_3.txt", "m"));
            Library.Store("map2_3.dat", map);

            // The file name and asset name together choose the slot. For example, img1_1.bmp from
            // cr_gfx.dat becomes library 16 member 1, credits.txt becomes text 241 of that
            // library, and the same img1_1.bmp from intro2.dat goes to library 11 member 211.
            Assert.Same(wheel.SpriteData, Library.GetSpriteFromLibMem(16, 1));
            Assert.Equal("a", Library.GetTextFromLib(241, 16));
            Assert.Same(film.SpriteData, Library.GetSpriteFromLibMem(14, 51));
            Assert.Equal("audio.wav", Library.GetSound(124).name);
            Assert.True(AssetLibrary.dctAssets[11].ContainsKey(211));
            // Library 2 is filled from two files: level1.dat gives member 1, and l1_em.dat gives
            // member 950.
            Assert.True(AssetLibrary.dctAssets[2].ContainsKey(1) && AssetLibrary.dctAssets[2].ContainsKey(950));
            // Sounds with the same asset name differ by file: sfx4 - 1.wav from level1.dat is
            // sound 2, while sfx4 - 0.wav from l1_em.dat is sound 80.
            Assert.Equal("sfx4 - 1.wav", Library.GetSound(2).name);
            Assert.Equal("sfx4 - 0.wav", Library.GetSound(80).name);
            Assert.Equal("track2.wav", Library.GetSound(115).name);
            Assert.Equal("track5.wav", Library.GetSound((int)StatusBar.MemberNr.MUS_TE2_A).name);
            // the map of tower 2, the names of stages 1-3, the tower's name, the flag's first frame; the level text
            Assert.Equal(new[] { 2, 14, 50, 55, 56, 57 }, AssetLibrary.dctAssets[10].Keys.Where(k => k < 60).OrderBy(k => k));
            Assert.Same(flag.SpriteData, Library.GetSpriteFromLibMem(10, 14));
            Assert.Equal("m", Library.GetTextFromLib(83, 10));

            // an empty (failed) extraction and a file no scene asks for remove nothing
            Library.Store("factory.rtf", new List<Asset>());
            Library.Store("track18.cda", new List<Asset> { Sound("track18.wav") });
            // The empty Store for factory.rtf left its sound in place, and storing track18.cda
            // left sound 118 empty.
            Assert.Equal("audio.wav", Library.GetSound(124).name);
            Assert.Null(Library.GetSound(118));
        }

        [Fact]
        public void MapTextGoesThroughTheExtractorAndItsLevelStandsOnTheTileData()
        {
            // tile numbers as TileData.txt has them: 1 a floor, 2 a wall, 3 a platform; the level's rows from the top
            int[] tiles = new int[3200];
            // The tiles array is 16 columns by 200 rows, so index 16 * row + column. Row 197 gets
            // a platform at column 2 and a wall at column 5, and row 198 gets a floor at column 0.
            tiles[16 * 197 + 2] = 3;
            tiles[16 * 197 + 5] = 2;
            tiles[16 * 198] = 1;
            Assert.Empty(TestDisc.Load(TestDisc.MapFile("map7_1.dat", new[] { 1, 2 }, tiles, new int[0])));
            // Text 131 of library 10 is the level text built from the layout, and it begins with
            // the two background values given.
            Assert.StartsWith("background = [1,2,0,", Library.GetTextFromLib(131, 10));

            // These globals pick the map7_1 level that MainGame parses. ClearGlobals afterwards
            // resets them for later tests.
            Globals.LDtower = 7;
            Globals.LDstage = 1;
            MainGame game = new MainGame();
            game.parseLevelData();
            game.parseTileData();
            game.makeAllPlatforms();
            game.makeAllWalls();
            ApprenticeCore.Functions.ClearGlobals();

            // the floor at the bottom (y 5 to 25), the platform and the wall on the row above it
            Assert.Contains(game.platformList, p => p.SequenceEqual(new[] { 20, 25, 40, 25, 1 }));
            Assert.Contains(game.platformList, p => p.SequenceEqual(new[] { 20, 5, 40, 5, 0 }));
            Assert.Contains(game.platformList, p => p.SequenceEqual(new[] { 60, 45, 80, 45, 1 }));
            Assert.Equal(4, game.platformList.Count);
            Assert.Contains(game.wallList, w => w.SequenceEqual(new[] { 120, 25, 45, 1 }));
            Assert.Contains(game.wallList, w => w.SequenceEqual(new[] { 140, 25, 45, -1 }));
            Assert.Equal(4, game.wallList.Count);
        }

        [Fact]
        public void WithNoDiscExtractReportsAndRemovesNothingAndLibraryOneIsThere()
        {
            Asset abbey = Picture("img_1.bmp");
            Library.Store("treas1.dat", new List<Asset> { abbey });
            string folder = Directory.CreateTempSubdirectory().FullName;
            string before = Environment.CurrentDirectory;
            IList<string> errors = new List<string>();
            try
            {
                Environment.CurrentDirectory = folder;
                // The current directory is an empty temporary folder, so no disc file is found.
                // Extract returns no assets and reports the failure into errors.
                Assert.Empty(Library.Extract("treas1.dat", ref errors));
            }
            finally
            {
                Environment.CurrentDirectory = before;
                // Directory.Delete without recursion throws if Extract left anything in the
                // folder.
                Directory.Delete(folder);
            }
            Assert.StartsWith("'treas1.dat' - ", errors[0]);
            // The failed Extract removed nothing, so the stored picture is still served.
            Assert.Same(abbey.SpriteData, Library.GetSpriteFromLibMem(9, 1));

            // Members of library 1 are served even though no file was extracted. Member 26 is a
            // fully transparent 384x280 sprite.
            Sprite fade = Library.GetSpriteFromLibMem(1, 26);
            Assert.Equal(384, fade.rect.width);
            Assert.Equal(280, fade.rect.height);
            Assert.All(fade.texture.GetPixels32(), c => Assert.Equal(0, c.a));
            Assert.True(Library.GetSpriteFromLibMem(1, 27).rect.width < 384);
            Assert.Equal(1, Library.GetSpriteFromLibMem(9, 2).rect.width); // a member no file gave: blank
            Assert.Null(Library.GetSound(1));
            Assert.Equal("", Library.GetTextFromLib(241, 16));
            // Text 251 of library 1 is also available with no disc.
            Assert.Contains("platCeil", Library.GetTextFromLib(251, 1));
        }

        [Fact]
        public void FilesOfEachKindGoThroughTheExtractorIntoTheirMembers()
        {
            // WithTable places the table file where TreasFile needs its second colour table, and
            // an empty error list means every file decoded.
            Assert.Empty(TestDisc.Load(TestDisc.WithTable(TestDisc.TreasFile(), TestDisc.TrackFile("track2.cda"), TestDisc.Factory())));

            Sprite abbey = Library.GetSpriteFromLibMem(9, 1);
            Assert.Equal(360, abbey.rect.width); // 384 less 12 a side
            // Colour 1 of TreasFile's table has its red byte set to 255, and the abbey is drawn
            // entirely in colour 1.
            Assert.Equal(new Color32(255, 0, 0, 255), abbey.texture.GetPixels32()[0]);
            Assert.Equal(12, Library.GetSpriteFromLibMem(9, 2).rect.width);
            Assert.Equal(18, AssetLibrary.dctAssets[9].Count);
            Assert.Equal(588, Library.GetSound(115).samples);
            Assert.Equal(384, Library.GetSpriteFromLibMem(14, 51).rect.width);
            // Sound 124 comes from the ADPCM sector of factory.rtf, read at 37800 Hz.
            Assert.Equal(37800, Library.GetSound(124).frequency);
        }
    }
}
