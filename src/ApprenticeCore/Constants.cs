/*
 * Holds shared game settings as mutable public static fields rather than consts: nineteen integer
 * markers numbered 2 to 20, one sprite cast number, and the keyboard bindings. The bindings start
 * on the digit and arrow keys until SetKey replaces one by its field name, so a settings source
 * can rebind buttons at runtime.
 */
using UnityEngine;

namespace ApprenticeCore
{
    public static class Constants
    {
        /// <summary>
        /// Consecutive ids from 2 to 20 with no gaps and no duplicates, so two markers can be told
        /// apart by value alone.
        /// </summary>
        public static class Marker
        {
            public static int Zentevik = 2;
            public static int Factory = 3;
            public static int GameIntro = 4;
            public static int Menu = 5;
            public static int Init = 6;
            public static int Intro = 7;
            public static int Map = 8;
            public static int ImportAssets = 9;
            public static int Reload = 10;
            public static int Fade = 11;
            public static int Normal = 12;
            public static int Pause = 13;
            public static int Complete = 14;
            public static int Treasure = 15;
            public static int StartDream = 16;
            public static int GameOver = 17;
            public static int GameWon = 18;
            public static int HighScore = 19;
            public static int Credits = 20;
        }

        public static class SpriteCastNr
        {
            public static int PortraitAlpha = 755; // the fade channel, shown with member (26, 1)
        }

        /// <summary>
        /// SetKey can overwrite these at any time, so a copy read earlier can go stale.
        /// </summary>
        public static class Keys
        {
            public static KeyCode ButtonOne = KeyCode.Alpha1;
            public static KeyCode ButtonTwo = KeyCode.Alpha2;
            public static KeyCode ButtonThree = KeyCode.Alpha3;
            public static KeyCode ButtonLeft = KeyCode.LeftArrow;
            public static KeyCode ButtonRight = KeyCode.RightArrow;
            public static KeyCode ButtonUp = KeyCode.UpArrow;
            public static KeyCode ButtonDown = KeyCode.DownArrow;

            /// <summary>
            /// The key is matched against the field names through nameof, so the accepted names are
            /// exactly ButtonOne through ButtonDown, and renaming a field renames the setting; a
            /// name that matches no case is ignored without error.
            /// </summary>
            public static void SetKey(string key, string value)
            {
                var val = Parser.ParseKeyCode(value);
                // A value that Parser.ParseKeyCode turns into KeyCode.None leaves every binding
                // unchanged, so a bad value cannot clear a key.
                if (val == KeyCode.None) return;
                switch (key)
                {
                    case nameof(ButtonOne): ButtonOne = val; break;
                    case nameof(ButtonTwo): ButtonTwo = val; break;
                    case nameof(ButtonThree): ButtonThree = val; break;
                    case nameof(ButtonLeft): ButtonLeft = val; break;
                    case nameof(ButtonRight): ButtonRight = val; break;
                    case nameof(ButtonUp): ButtonUp = val; break;
                    case nameof(ButtonDown): ButtonDown = val; break;
                }
            }
        }
    }
}
