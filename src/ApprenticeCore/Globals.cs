/*
 * Keeps the shared game state in static fields: level data (LD fields), per-tile data (TD fields),
 * grid, screen and speed constants, and frame counters. Load starts a game from the menu's
 * StartGame settings. The ClearUnused methods copy the values that must survive, call
 * Functions.ClearGlobals, then write those values back. Clear resets only the level, tile and
 * frame-counter fields to their initial values.
 */
using System.Collections.Generic;

namespace ApprenticeCore
{
    public static class Globals
    {
        public static void Load(MenuGlobal menuGlobal)
        {
            // Runs first, so the values assigned below are the ones left in place.
            Functions.ClearGlobals();
            StatusBar.points = 0;
            // Lives come from the menu settings while points restart at zero.
            StatusBar.lives = menuGlobal.StartGame.NrLives;
            LDtower = menuGlobal.StartGame.Tower;
            LDstage = menuGlobal.StartGame.Stage;
            playSFX = menuGlobal.StartGame.PlaySFX;
            invincible = menuGlobal.StartGame.Invincible;
        }
        /// <summary>
        /// Leaves scrollY, activeFlagID, flagPositions, levelFrameCount and the grid, screen and
        /// speed constants unchanged.
        /// </summary>
        public static void Clear()
        {
            LDtower = 0;
            LDstage = 0;
            playSFX = true;
            invincible = false;
            LDlevelHeight = 0;
            LDtimeLimit = 0;
            LDslippery = false;
            LDgravity = true;
            LDfly = false;
            LDloseKey = true;
            LDbackground = null;
            LDtiles = null;
            LDitems = null;
            LDitemsActive = null;
            LDitemsActiveMobile = null;
            TDstartX = null;
            TDstartY = null;
            TDendX = null;
            TDendY = null;
            TDplatCeil = null;
            MainGameFrameNrCurr = 0;
            MainGameFrameNrNext = 0;
        }

        public static void ClearUnusedGlobalsGameOver()
        {
            // Lives are not carried over here, unlike the boss-stage variant. The locals share
            // names with the fields, so the restores must be qualified with Globals.
            int points = StatusBar.points;
            int LDtower = Globals.LDtower;
            int LDstage = Globals.LDstage;
            bool playSFX = Globals.playSFX;
            bool invin = Globals.invincible;
            Functions.ClearGlobals();
            StatusBar.points = points;
            Globals.LDtower = LDtower;
            Globals.LDstage = LDstage;
            Globals.playSFX = playSFX;
            Globals.invincible = invin;
        }

        public static void ClearUnusedGlobalsBossStage()
        {
            int points = StatusBar.points;
            // The boss stage additionally keeps the remaining lives.
            int lives = StatusBar.lives;
            int LDtower = Globals.LDtower;
            int LDstage = Globals.LDstage;
            bool playSFX = Globals.playSFX;
            bool invin = Globals.invincible;
            Functions.ClearGlobals();
            StatusBar.points = points;
            StatusBar.lives = lives;
            Globals.LDtower = LDtower;
            Globals.LDstage = LDstage;
            Globals.playSFX = playSFX;
            Globals.invincible = invin;
        }

        public static void ClearUnusedGlobalsTreasure()
        {
        }

        public static int LDtower = 0;
        public static int LDstage = 0;
        public static bool playSFX = true;
        public static bool invincible = false;

        /// <summary>
        /// With 20-pixel tiles the grid is 16 × 20 = 320 pixels wide and 13 × 20 = 260 high, within
        /// the 384 × 280 movie size.
        /// </summary>
        public static int nrTilesV = 13;
        public static int nrTilesH = 16;
        public static int nrBackgroundH = 6;
        public static int tileH = 20;

        public static int movieWidth = 384;
        public static int movieHeight = 280;

        public static int gameTop = 250;
        public static int gameBottom = 30;

        public static decimal maxSpeedX = 2; // pixels per frame (super-horizotal)
        public static decimal maxSpeedY = 6; // pixels per frame (super-upward)
        public static decimal minSpeedY = -4; // pixels per frame (super-downward/fell)
        /// <summary>
        /// Decimal keeps fractions like 0.35 exact through repeated addition, which float would
        /// not.
        /// </summary>
        public static decimal fallSpeedY = 0.35M; // pixels per frame (normal/fell)
        public static decimal pMarginX = 0.5M; // pixels per frame
        public static decimal pMarginY = 0.5M; // pixels per frame

        public static int scrollY = 0;

        public static int activeFlagID = -1;
        public static List<IList<int>> flagPositions = null;

        public static int levelFrameCount = 0;

        /// <summary>
        /// Example: an LDlevelHeight of 10 gives 200 pixels.
        /// </summary>
        public static int LDlevelHeight = 0; // frames; 20 pixels to a frame
        public static int LDtimeLimit = 0; // minutes; hourglasses subtract 10, help-theft 20 sec
        public static bool LDslippery = false; // ice world
        public static bool LDgravity = true;
        public static bool LDfly = false;
        public static bool LDloseKey = true;
        public static IList<int> LDbackground = null;
        public static IList<int> LDtiles = null;
        /// <summary>
        /// Flat list with a stride of four, so item k starts at index 4k.
        /// </summary>
        public static IList<int> LDitems = null; // layer-locations: [nr,x,y,layer,...]
        public static IList<ActiveItem> LDitemsActive = null;
        public static IList<ActiveItem> LDitemsActiveMobile = null;

        public static IList<IList<int>> TDstartX = null;
        public static IList<IList<int>> TDstartY = null;
        public static IList<IList<int>> TDendX = null;
        public static IList<IList<int>> TDendY = null;
        public static IList<IList<int>> TDplatCeil = null;

        public static int MainGameFrameNrCurr = 0;
        public static int MainGameFrameNrNext = 0;
    }
}
