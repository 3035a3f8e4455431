/*
 * Runs the scenes from the program's start frame by frame through Player.Run(scene, frames,
 * presses), which returns a log of lines such as "frame N: load S05MainMenu". The tests check that
 * log and the sprites on PlayerHooks.Objects. Before a scene runs, TestDisc.Load extracts a built
 * disc into the static library and must report no errors. The constructor empties that library and
 * the globals, because scenes such as the menu write the chosen tower, stage, lives and options
 * into the shared static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApprenticeCore;
using UnityEngine;
using Xunit;

namespace Apprentice.Tests
{
    /// <summary>The intro, menu and closing scenes from the program's start, on the members a test disc gives.</summary>
    public class SceneTests
    {
        public SceneTests()
        {
            AssetLibrary.dctAssets.Clear();
            ApprenticeCore.Functions.ClearGlobals();
        }

        private static Sprite Shown(string name)
        {
            // Single throws unless exactly one object has that name, so each call pins down one
            // shown sprite.
            return PlayerHooks.Objects.Single(g => g.name == name).GetComponent<SpriteRenderer>().sprite;
        }

        // one-frame presses, three frames apart
        private static IList<string> Press(int frame, params string[] keys)
        {
            // Each press is written as frame:key:1. For example, Press(60, "DownArrow",
            // "DownArrow") gives "60:DownArrow:1" and "63:DownArrow:1".
            return keys.Select((key, i) => (frame + 3 * i) + ":" + key + ":1").ToList();
        }

        [Fact]
        public void ZentevikPlaysItsFilmThenGoesToTheFactoryAtItsEndOrOnAButtonTheIniNames()
        {
            // Zentevik(2) adds a second DYUV picture after member 47.
            Assert.Empty(TestDisc.Load(TestDisc.Zentevik(2)));
            IList<string> run = Player.Run("S02Zentevik", 320, null);
            Assert.Contains("frame 0: play audio.wav", run);
            Assert.Same(Library.GetSpriteFromLibMem(14, 46), Shown("Sprite2"));
            Assert.Same(Library.GetSpriteFromLibMem(14, 47), Shown("Sprite3"));
            // Left to run, the film ends and the next scene loads at frame 461.
            Assert.Contains("frame 461: load S03Factory", Player.Run("S02Zentevik", 462, null));

            string folder = Directory.CreateTempSubdirectory().FullName, before = Environment.CurrentDirectory;
            try
            {
                File.WriteAllText(Path.Combine(folder, "keys.ini"), "ButtonThree = Space\n");
                Environment.CurrentDirectory = folder;
                // With keys.ini mapping ButtonThree to Space, a Space press at frame 20 leaves the
                // scene at frame 71. This is the same frame that Alpha1 and Alpha3 presses at
                // frame 20 give in the next two tests.
                Assert.Contains("frame 71: load S03Factory", Player.Run("S02Zentevik", 72, Press(20, "Space")));
            }
            finally
            {
                Environment.CurrentDirectory = before;
                // ButtonThree is static, so it is restored to Alpha3 for the other tests.
                Constants.Keys.ButtonThree = KeyCode.Alpha3;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FactoryPlaysItsFilmThenGoesToTheGameIntroAtItsEndOrOnAButton()
        {
            Assert.Empty(TestDisc.Load(TestDisc.Factory()));
            Assert.Contains("frame 0: play audio.wav", Player.Run("S03Factory", 600, null));
            Assert.Same(Library.GetSpriteFromLibMem(14, 169), Shown("Sprite2"));
            Assert.Contains("frame 1202: load S04GameIntro", Player.Run("S03Factory", 1203, null));
            Assert.Contains("frame 71: load S04GameIntro", Player.Run("S03Factory", 72, Press(20, "Alpha1")));
        }

        [Fact]
        public void GameIntroShowsItsPicturesThenGoesToTheMenuAtItsEndOrOnAButton()
        {
            Assert.Empty(TestDisc.Load(TestDisc.IntGfx(), TestDisc.TrackFile("track2.cda")));
            Assert.Contains("frame 0: play track2.cda", Player.Run("S04GameIntro", 5000, null));
            Assert.Same(Library.GetSpriteFromLibMem(11, 6), Shown("Sprite1"));
            Assert.Same(Library.GetSpriteFromLibMem(11, 24), Shown("Sprite3"));
            Assert.Contains("frame 5071: load S05MainMenu", Player.Run("S04GameIntro", 5072, null));
            Assert.Contains("frame 71: load S05MainMenu", Player.Run("S04GameIntro", 72, Press(20, "Alpha3")));
        }

        [Fact]
        public void MenuLoadsTheStoryAndTournamentChoicesIntoGlobalsAndExitsToTheCredits()
        {
            // WithTable is needed because the third colour table of tit_gfx.dat is read from the
            // directory's file 14.
            Assert.Empty(TestDisc.Load(TestDisc.WithTable(TestDisc.TitGfx(), TestDisc.TrackFile("track2.cda"))));

            // splash skipped; SFX off; story: tower 1 +1 +1 -1, stage +1, go on
            IList<string> keys = Press(5, "Alpha3").Concat(Press(60, "DownArrow", "DownArrow", "Alpha1", "UpArrow", "Alpha1"))
                .Concat(Press(180, "Alpha1", "RightArrow", "Alpha2", "DownArrow", "RightArrow", "DownArrow", "Alpha1")).ToList();
            // The story choices end the run with a jump to frame 6 at frame 248, not with a scene
            // load.
            Assert.Contains("frame 248: Go to frame 6", Player.Run("S05MainMenu", 249, keys));
            // The story run sets tower and stage to 2, lives to 3, and turns SFX and invincibility
            // off.
            Assert.Equal(new object[] { 2, 2, 3, false, false }, new object[] { Globals.LDtower, Globals.LDstage, StatusBar.lives, Globals.playSFX, Globals.invincible });
            Assert.Same(Library.GetSpriteFromLibMem(15, 9), Shown("Sprite8"));
            Assert.Same(Library.GetSpriteFromLibMem(15, 5), Shown("Sprite2"));

            // tournament: tower 3, stage 5 (tower 7, stage 3), lives 2, invincible, go on
            keys = Press(360, "DownArrow", "DownArrow", "DownArrow", "Alpha1").Concat(Press(480, "RightArrow", "RightArrow", "DownArrow",
                "Alpha1", "Alpha1", "Alpha1", "Alpha1", "DownArrow", "LeftArrow", "DownArrow", "RightArrow", "DownArrow", "Alpha1")).ToList();
            // A new run starts from the constructor's state only for the library. The globals set
            // by the story run are overwritten by the tournament choices.
            Assert.Contains("frame 567: load S06Initialize", Player.Run("S05MainMenu", 568, keys));
            Assert.Equal(new object[] { 7, 3, 2, true, true }, new object[] { Globals.LDtower, Globals.LDstage, StatusBar.lives, Globals.playSFX, Globals.invincible });

            // The fifth menu entry leads to the credits at frame 423, 51 frames after the last
            // press at 372.
            Assert.Contains("frame 423: load S20Credits", Player.Run("S05MainMenu", 424, Press(360, "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Alpha1")));
        }

        [Fact]
        public void GameOverPlaysThenGoesByTheHighScoresToTheMenuAtItsEndOrOnButtonOne()
        {
            Assert.Empty(TestDisc.Load(TestDisc.GoGfx(), TestDisc.TrackFile("track21.cda")));
            IList<string> run = Player.Run("S17GameOver", 400, null);
            Assert.Contains("frame 0: play track21.cda", run);
            Assert.Same(Library.GetSpriteFromLibMem(13, 224), Shown("Sprite2"));
            // Member 224 is the last one, 384 wide, and follows the 223 sprites of the two
            // batches.
            Assert.Equal(384, Shown("Sprite2").rect.width); // the background, after the 223 sprites
            Assert.Same(Library.GetSpriteFromLibMem(13, 158), Shown("Sprite4"));
            Assert.Same(Library.GetSpriteFromLibMem(13, 151), Shown("Sprite5"));
            run = Player.Run("S17GameOver", 1100, null);
            // Skip(1) drops the first load line of the log. When the scene ends, the high scores
            // load at frame 1035 and the menu loads one frame later.
            Assert.Equal(new[] { "frame 1035: load S19HighScore", "frame 1036: load S05MainMenu" }, run.Where(l => l.Contains("load S")).Skip(1));
            // A ButtonOne press at frame 100 goes straight to the menu at frame 202, without the
            // high scores.
            Assert.Contains("frame 202: load S05MainMenu", Player.Run("S17GameOver", 203, Press(100, "Alpha1")));
        }

        [Fact]
        public void GameWonAndHighScoreGoBackToTheMenu()
        {
            // These two scenes need no disc and leave at frame 1.
            Assert.Contains("frame 1: load S05MainMenu", Player.Run("S18GameWon", 2, null));
            Assert.Contains("frame 1: load S05MainMenu", Player.Run("S19HighScore", 2, null));
        }

        [Fact]
        public void CreditsWriteTheTextBehindTheWitchAndQuitAtTheLastFrameOrOnAButton()
        {
            Assert.Empty(TestDisc.Load(TestDisc.CrGfx(), TestDisc.TrackFile("track16.cda")));
            Assert.Contains("frame 0: play track16.cda", Player.Run("S20Credits", 300, null));
            Assert.Same(Library.GetSpriteFromLibMem(16, 4), Shown("Sprite39")); // C
            Assert.Same(Library.GetSpriteFromLibMem(16, 20), Shown("Sprite45")); // S
            // The witch animates, so the sprite at the run's end may be any of members 119 to 121.
            Assert.Contains(Shown("Sprite292"), new[] { 119, 120, 121 }.Select(m => Library.GetSpriteFromLibMem(16, m))); // witch 3
            Assert.Contains("frame 15862: quit", Player.Run("S20Credits", 16000, null));
            // An Alpha2 press at frame 50 quits at frame 150 instead of 15862.
            Assert.Contains("frame 150: quit", Player.Run("S20Credits", 160, Press(50, "Alpha2")));
        }

        [Fact]
        public void DebugSceneRunsWithNoDiscAndNoKey()
        {
            IList<string> run = Player.Run("onExitFrame", 10, null);
            // With no disc, the failed extraction of factory.rtf is logged at frame 0, naming the
            // current directory, and the run goes on without an exception line.
            Assert.Contains("frame 0: 'factory.rtf' - No disc file found in '" + Environment.CurrentDirectory + "'.", run);
            Assert.DoesNotContain(run, l => l.Contains("exception"));
        }
    }
}
