using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ApprenticeCore;
using FileExtractor;
using UnityEngine;
using Xunit;

namespace Apprentice.Tests
{
    /// <summary>
    /// The game's jobs for towers 1 and 7 through Player.Run, on the libraries filled from TestDisc.Game() behind the
    /// key (TestDisc.Game has the level's layout), then the rules they rest on.
    /// </summary>
    public class GameTests
    {
        // Button 1, 2, 3 (Alpha1-3) and the arrows; a level is entered through the map, skipped at frame 3.
        private const string SkipMap = "3:Alpha1:1";
        private const int Playing = 201; // the level's first frame 12 when entered through the map

        /// <summary>
        /// xUnit builds a new instance for each test, so the static libraries and globals are
        /// cleared and refilled from TestDisc before every test. Load's error list must be empty.
        /// </summary>
        public GameTests()
        {
            AssetLibrary.dctAssets.Clear();
            ApprenticeCore.Functions.ClearGlobals();
            Globals.activeFlagID = -1;
            Assert.Empty(TestDisc.Load(TestDisc.Game()));
        }

        /// <summary>
        /// The scene reads tower, stage and lives when it starts, so they are set before Run.
        /// </summary>
        private static IList<string> Play(int tower, int stage, int lives, string scene, int frames, params string[] keys)
        {
            Globals.LDtower = tower;
            Globals.LDstage = stage;
            StatusBar.lives = lives;
            return Player.Run(scene, frames, keys);
        }

        private static string Key(int frame, string key, int length = 1)
        {
            // Example: Key(201, "RightArrow", 100) gives "201:RightArrow:100", the same form as
            // SkipMap.
            return frame + ":" + key + ":" + length;
        }

        // The running level's MainGame, after Player.Run stopped in it, run on for more frames as the player would.
        private static MainGame Step(int frames)
        {
            // This throws unless Player.Run stopped with the level's MainGame loaded.
            MainGame game = PlayerHooks.Objects.First(g => g.name == "S10_14MainGame").GetComponent<MainGame>();
            // FixedUpdate is non-public. Each Invoke runs one frame, so Step(0) only fetches the
            // game.
            MethodInfo fixedUpdate = typeof(MainGame).GetMethod("FixedUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
            for (int i = 0; i < frames; i++)
            {
                fixedUpdate.Invoke(game, null);
            }
            return game;
        }

        // The level's clock (the wall's) ticks its last second in the next frame.
        private static void RunOutOfTime()
        {
            // Only one second is left on the clock, so the next frame runs it out.
            StatusBar.nrSeconds = 1;
            Step(0).theTime = "a second ago";
            Step(1);
        }

        private static Sprite Shown(string spriteName)
        {
            return PlayerHooks.Objects.First(g => g.name == spriteName).GetComponent<SpriteRenderer>().sprite;
        }

        [Fact]
        public void InitializeKeepsTheGameAndGoesOnByStage()
        {
            StatusBar.points = 1234;
            Globals.playSFX = false;
            Globals.invincible = true;
            // Tower 3 comes back as tower 1 with stage 2. Points, lives and the two settings are
            // kept.
            Assert.Contains("frame 1: load S08Map", Play(3, 2, 2, "S06Initialize", 2));
            Assert.Equal(new[] { 1, 2, 1234, 2 }, new[] { Globals.LDtower, Globals.LDstage, StatusBar.points, StatusBar.lives });
            Assert.False(Globals.playSFX);
            Assert.True(Globals.invincible);
            // Tower 1 stage 1 goes through the intro first; tower 7 goes straight to the level.
            Assert.Contains("frame 1: load S07IntroSequence", Play(1, 1, 2, "S06Initialize", 2));
            Assert.Contains("frame 1: load S10_14MainGame", Play(7, 1, 2, "S06Initialize", 2));
        }

        [Fact]
        public void IntroPlaysAndAKeyFadesToTheMap()
        {
            IList<string> lines = Play(1, 1, 3, "S07IntroSequence", 120, Key(10, "Alpha2"));
            Assert.Contains("frame 0: play track23.cda", lines);
            Assert.Contains("frame 111: load S08Map", lines);
        }

        [Fact]
        public void MapShowsTheFlagAndStageThenGoesToTheLevel()
        {
            Play(1, 2, 3, "S08Map", 60);
            Assert.Same(Library.GetSpriteFromLibMem(10, 56), Shown("Sprite4")); // stage 2's name
            // The flag shows one of members 7-13 of library 10.
            Assert.Contains(Shown("Sprite2"), Enumerable.Range(7, 7).Select(m => Library.GetSpriteFromLibMem(10, m)));
            Assert.Contains("frame 406: load S10_14MainGame", Play(1, 2, 3, "S08Map", 410));
        }

        [Fact]
        public void LevelIsWalkedJumpedAndFinished()
        {
            // right from the flag (x 100): the key, the coin, a jump over the wall, the end flag
            IList<string> lines = Play(1, 2, 3, "S06Initialize", 730, SkipMap, Key(Playing, "RightArrow", 100), Key(Playing + 24, "UpArrow", 10));
            Assert.Contains("frame 219: play sfx4 - 1.wav", lines); // the coin
            Assert.Contains("frame 269: Go to frame 14", lines);
            Assert.Contains("frame 722: load S15Treasure", lines);
            Assert.True(Marvin.Move.locX > 200);
            Assert.Equal(new[] { 1100, 1, 1, 3 }, new[] { StatusBar.points, StatusBar.coins, StatusBar.keys[0], Globals.LDstage });
        }

        [Fact]
        public void PauseResumesAndQuits()
        {
            IList<string> lines = Play(1, 2, 3, "S06Initialize", 300, SkipMap, Key(Playing + 9, "Alpha3"), Key(Playing + 19, "Alpha1"),
                Key(Playing + 29, "Alpha3"), Key(Playing + 34, "DownArrow"), Key(Playing + 39, "Alpha1"));
            // The first three matches come from entering the level. Substring(6) drops "frame ".
            // The keys at 210, 220, 230 and 240 each change the frame, and the last change follows
            // at 274.
            Assert.Equal(new[] { "210: Go to frame 13", "220: Go to frame 12", "230: Go to frame 13", "240: Go to frame 11", "274: Go to frame 17" },
                lines.Where(l => l.Contains("Go to frame 1")).Skip(3).Select(l => l.Substring(6)));
        }

        [Fact]
        public void StatusBarShowsPointsKeysAndCoinsWhilePaused()
        {
            Play(1, 2, 3, "S06Initialize", 230, SkipMap, Key(Playing, "RightArrow", 20), Key(Playing + 25, "Alpha3"));
            // Frame 13 is the paused frame, as PauseResumesAndQuits shows.
            Assert.Equal(13, Globals.MainGameFrameNrCurr);
            // 001100 points (digits 31-40), key 1 of tower 1 (51), 01 coins and 3 lives (digits 41-50)
            Assert.Equal(new[] { 31, 31, 32, 32, 31, 31, 51, 41, 42, 44 },
                new[] { 726, 727, 728, 729, 730, 731, 733, 740, 741, 732 }.Select(s => Member(Shown("Sprite" + s))));
            // Only one key sprite is shown, for the one key held.
            Assert.NotNull(GameObject.Find("Sprite733"));
            Assert.Null(GameObject.Find("Sprite734"));
        }

        private static int Member(Sprite sprite)
        {
            // Test sprites are named "placeholder " followed by their member number.
            return int.Parse(sprite.name.Substring("placeholder ".Length));
        }

        [Fact]
        public void LavaTakesALifeAndTheLevelStartsAgain()
        {
            // With a single life left, walking left into the lava ends with 0 lives.
            IList<string> lines = Play(1, 2, 1, "S06Initialize", 340, SkipMap, Key(Playing, "LeftArrow", 300));
            Assert.Contains("frame 264: play sfx4 - 3.wav", lines); // Marvin melts
            Assert.Contains("frame 336: Go to frame 10", lines);
            Assert.Equal(0, StatusBar.lives);
            Assert.Equal(100, Marvin.Move.locX); // back at the flag
        }

        [Fact]
        public void BossActsAndItsDefeatStartsTheDream()
        {
            Globals.invincible = true; // its strikes then miss; Marvin's hits are keyed in with N
            Assert.Contains("frame 1: load S10_14MainGame", Play(1, 4, 3, "S06Initialize", 150));
            Assert.Same(Library.GetSpriteFromLibMem(2, 950), Shown("Sprite80")); // the boss's background
            // The platform's top is at 50, and Marvin stands 15 above his feet.
            Assert.Equal(50 + 15, Marvin.Move.locY); // Marvin stands on the boss's lowest platform
            // Forty presses of N, one every 10 frames, from frame 110 to frame 500.
            IList<string> lines = Play(1, 4, 3, "S06Initialize", 900, Enumerable.Range(0, 40).Select(i => Key(110 + 10 * i, "N")).ToArray());
            Assert.Contains("frame 729: Go to frame 14", lines); // it is dead
            Assert.Contains("frame 878: load S16StartDream", lines);
            Assert.Equal(10000, StatusBar.points);
        }

        [Fact]
        public void TreasureCountsCoinsTimeAndAngelThenGoesOn()
        {
            StatusBar.coins = 3;
            StatusBar.nrSeconds = 10;
            Marvin.Protection.angel = 1;
            IList<string> lines = Play(1, 2, 3, "S15Treasure", 500, Key(400, "Alpha1"));
            Assert.Contains("frame 0: play track19.cda", lines);
            Assert.Contains("frame 452: load S06Initialize", lines);
            Assert.Equal(3 * 100 + 5 * 10 + 4795, StatusBar.points);
            Assert.Equal(3, Globals.LDstage);
        }

        [Fact]
        public void DreamIsPlayedForSixtySecondsThenTheNextTower()
        {
            IList<string> lines = Play(1, 4, 3, "S16StartDream", 520, Key(400, "RightArrow", 120));
            Assert.Contains("frame 302: load S06Initialize", lines);
            Assert.Contains("frame 303: load S10_14MainGame", lines);
            // The dream runs as tower 7, stage 1, with a 60-second limit.
            Assert.Equal(new[] { 7, 1, 60 }, new[] { Globals.LDtower, Globals.LDstage, Globals.LDtimeLimit });
            Assert.Equal(new[] { 5100, 1 }, new[] { StatusBar.points, StatusBar.coins }); // a diamond and MAGIC
            Assert.True(StatusBar.HasMagic());

            // the last second runs out: the dream ends and the next tower begins
            RunOutOfTime();
            Step(110);
            // Once the dream ends, play goes on at tower 2, stage 1, through the initialize scene.
            Assert.Equal(new[] { 2, 1 }, new[] { Globals.LDtower, Globals.LDstage });
            Assert.Equal("S06Initialize", PlayerHooks.TakePendingScene());
        }

        [Fact]
        public void MarvinLandsOnPlatformsAndWallsStopHim()
        {
            Play(1, 2, 3, "S06Initialize", Playing + 2, SkipMap);
            MainGame game = Step(0);
            // falling from y 60 to 30, his feet (15 below) meet the floor's top (y 25): he stands at 40
            Feeler fall = game.detectPlatforms(100, 60, 100, 30, -4, true, 30);
            Assert.True(fall.hitPlatform);
            Assert.Equal(40, fall.endY);
            Assert.True(game.detectPlatforms(100, 80, 100, 70, -4, true, 30).doContinue); // still in the air
            // the wall tile (x 180-200) stops his right side (9 from his middle) at 180, from either height
            Feeler wall = game.detectWalls(165, 40, 175, 40, 9, -15, 0, -1);
            Assert.True(wall.hasHitWall);
            Assert.Equal(180, wall.endX);
            Assert.False(game.detectWalls(165, 70, 175, 70, 9, -15, 0, -1).hasHitWall); // above it
            Assert.False(game.detectWalls(165, 40, 175, 240, 9, -15, 0, -1).hasHitWall); // rising steeply, over its top
        }

        [Fact]
        public void PlatformPathFollowsItsTurnsAndRunsBackFromItsEnd()
        {
            // tower 1: a start (19, heading right) at column 2 of row 10, the path (15) right, down-right twice, down-left
            Globals.LDtower = 1;
            Globals.LDlevelHeight = 20;
            Globals.LDitems = new int[16 * 20];
            // Tiles are indexed 16 * row + column, with 16 columns to a row.
            Globals.LDitems[16 * 10 + 2] = 19;
            foreach (int tile in new[] { 16 * 10 + 3, 16 * 11 + 4, 16 * 12 + 5, 16 * 13 + 4 }) Globals.LDitems[tile] = 15;
            MainGame game = new MainGame();
            game.makeAllMovingPlatforms();
            // Path points count y from the bottom, so 20 - y turns them back into rows.
            IList<string> points = game.movingPlatformPointsList.Single().Select(p => p[0] + "," + (20 - p[1])).ToList();
            Assert.Equal("2,10 3,10 4,11 5,12 4,13", string.Join(" ", points.Take(5)));
            // Running back along the path ends at the start tile.
            Assert.Equal("2,10", points.Last());
        }

        [Fact]
        public void ItemsArePickedUpWhereMarvinTouchesThem()
        {
            Play(1, 2, 3, "S06Initialize", Playing + 2, SkipMap);
            MainGame game = Step(0);
            Assert.Equal(new[] { 100, 40 }, new[] { (int)Marvin.Move.locX, (int)Marvin.Move.locY });
            // a flying coin 17 by 16 touches Marvin (18 by 30) up to 17 pixels beside him
            ActiveItem Coin(int x) => new ActiveItem { activeNr = 700, mobile = true, offsetX = x, offsetY = 40, width = 17, height = 16,
                parameters = new List<object> { 0, 0, 0, 0, 0 }, location = new List<decimal> { 0, 0 } };
            // A coin at x 118 is 18 from Marvin's x of 100, one pixel too far.
            Assert.Equal(700, game.getItemNextAnimationFrame_T1(Coin(118), 0, 0).activeNr); // passes by
            Assert.Equal(728, game.getItemNextAnimationFrame_T1(Coin(117), 0, 0).activeNr); // taken: a star
            Assert.Equal(new[] { 100, 1 }, new[] { StatusBar.points, StatusBar.coins });

            // an angel on the screen's row 10, column 4 (x 110, y 35): Marvin takes it and it takes his next hurt
            Globals.LDitemsActiveMobile.Clear();
            // A taken item yields no next frame, so the result is null.
            Assert.Null(game.getItemNextAnimationFrame_T1(game.convertItemToActiveItem_T1(57, 10, 4), 4, 10));
            Assert.True(Marvin.Protection.angel > 0);
            game.hurtMarvin("melt");
            // The angel takes the hurt, so Marvin doesn't die.
            Assert.Equal("", Marvin.Protection.dies);
            Assert.Equal(834, Globals.LDitemsActiveMobile[0].activeNr); // the angel goes
        }

        [Fact]
        public void RunningOutOfTimeCostsALifeAndStartsTheLevelAgain()
        {
            Play(1, 2, 3, "S06Initialize", Playing + 2, SkipMap);
            RunOutOfTime();
            // Running out of time costs one life, 3 down to 2, and sends the level to frame 11.
            Assert.Equal(new[] { 2, 11 }, new[] { StatusBar.lives, Globals.MainGameFrameNrNext });
            Step(40);
            Assert.Same(Library.GetSpriteFromLibMem(1, 80), Shown("Sprite712")); // times up
            Step(54);
            Assert.Equal(10, Globals.MainGameFrameNrNext); // reloaded, with the time it had at the flag
            Step(1);
            // The clock is back at the 600 seconds it had at the flag.
            Assert.Equal(new[] { 10, 600 }, new[] { Globals.MainGameFrameNrCurr, StatusBar.nrSeconds });
        }
    }
}
