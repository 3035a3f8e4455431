/*
 * Holds menu state: frame counters, the current menu and selected item, items keyed by number,
 * stars, and the StartGame settings. Globals.Load reads StartGame to set lives, tower, stage,
 * sound and invincibility.
 */
using System.Collections.Generic;

namespace ApprenticeCore
{
    public class MenuGlobal
    {
        public int FrameCount;
        public int GotoFrame;
        public int MenuNr;
        public int SelectedItemNr;
        public Dictionary<int, MenuGlobalItem> MenuItems;
        public StartGame StartGame;
        public IList<int> FromToMenu;
        public Dictionary<int, MenuStar> MenuStars;

        /// <summary>
        /// Leaves every reference field null, so MenuItems, FromToMenu, MenuStars and StartGame
        /// must be assigned before use, StartGame before Globals.Load reads it.
        /// </summary>
        public MenuGlobal()
        {
        }
    }

    public class MenuGlobalItem
    {
        public int NrItems;
        public Dictionary<int, IList<int>> Offsets;

        public MenuGlobalItem()
        {
        }
    }

    public class StartGame
    {
        public int Tower;
        public int Stage;
        public int NrLives;
        public bool Invincible;
        public bool PlaySFX;

        public StartGame()
        {
        }
    }

    public class MenuStar
    {
        public int FrameCount;
        public int MemberNr;

        public MenuStar()
        {
        }
    }
}
