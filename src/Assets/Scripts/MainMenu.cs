/*
 * Runs the title and main menu as a frame-counted state machine driven from FixedUpdate. Start
 * extracts the menu assets, creates one sprite per channel number in dctSprite, and places them.
 * Each fixed step advances menuGlobal.FrameCount only inside set windows: a splash fade, a
 * menu-switch transition, a start-game fade and an exit fade. Between those windows the counter
 * sits at 401 or 450, where checkMenuKeys reads input. The helper methods all share menuGlobal and
 * dctSprite. Selecting an item jumps the counter into a window, and the last frame of a window
 * either returns to 450 or sets a GotoFrame marker that FixedUpdate follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    // Menu screen
    public int skipFrameNr = -1;
    public int introFrameCount;

    /// <summary>
    /// Keyed by sprite channel number. Channels 5, 7, 10 and 17 are never added, so indexing them
    /// throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, ApprenticeCore.DirectorObject> dctSprite = new Dictionary<int, ApprenticeCore.DirectorObject>();

    public ApprenticeCore.ExtractFilesData extractFilesData;

    /// <summary>
    /// Stays null until the first FixedUpdate, which creates it through initializeMenuGlobal; every
    /// other method assumes it is set.
    /// </summary>
    public ApprenticeCore.MenuGlobal menuGlobal;

    /// <summary>
    /// Holds whether any menu key was down on the previous step. Actions fire only on the step a
    /// key goes down, so holding a key acts once.
    /// </summary>
    public bool keyPressed = false;

    /// <summary>
    /// Creates and positions every sprite before the first FixedUpdate. Later code indexes
    /// dctSprite by fixed numbers, so each channel used there must be created here.
    /// </summary>
    void Start()
    {
        ApprenticeCore.Functions.ReadIniFiles();
        IList<string> fileNames = new List<string>();
        ApprenticeCore.Library.Extract("tit_gfx.dat", ref fileNames);
        ApprenticeCore.Library.Extract("track2.cda", ref fileNames);
        // The names gathered by both extractions are shown one per line, and only when at least
        // one name was returned.
        if (fileNames.Count > 0)
        {
            ApprenticeCore.Functions.SetText("txtFeedback", String.Join("\r\n", fileNames));
        }

        skipFrameNr = -1;
        introFrameCount = 0;

        // Channel 754 and the portrait overlay are created in addition to channels 1 to 20. The
        // overlay's blend is what the splash, start and exit fades animate.
        IList<int> membersToDisplay = new List<int> { 754, ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha };
        IList<int> membersToShowBlack = new List<int> { 5, 7, 10, 17 }; // Members of film 'TIT' to display black
        for (int i = 1; i <= 20; i++)
        {
            if (!membersToShowBlack.Contains(i))
                membersToDisplay.Add(i);
        }

        // Adding a number twice would throw ArgumentException, so the list must hold no
        // duplicates.
        foreach (int memberNr in membersToDisplay)
        {
            GameObject gameobject = ApprenticeCore.Functions.CreateGameObject(memberNr);
            dctSprite.Add(memberNr, new ApprenticeCore.DirectorObject(gameobject, ""));
        }
        // Channel 18 is created but added to the exclusion list, so it gets no RemoveGreen shader.
        // Channel 754 gets RemoveWhite further down instead.
        membersToShowBlack.Add(18);
        for (int i = 1; i <= 20; i++)
        {
            if (!membersToShowBlack.Contains(i))
                dctSprite[i].SetShader("RemoveGreen");
        }
        ApprenticeCore.DirectorSound.GameObject = new GameObject("Sound");

        dctSprite[1].SetMember(1, 15);
        dctSprite[2].SetMember(4, 15);
        dctSprite[3].SetMember(22, 15);
        dctSprite[4].SetMember(22, 15);
        dctSprite[6].SetMember(17, 15);
        dctSprite[8].SetMember(7, 15);
        dctSprite[9].SetMember(7, 15);
        dctSprite[11].SetMember(7, 15);
        dctSprite[12].SetMember(7, 15);
        dctSprite[13].SetMember(20, 15);
        dctSprite[14].SetMember(7, 15);
        dctSprite[15].SetMember(7, 15);
        dctSprite[16].SetMember(18, 15);
        dctSprite[18].SetMember(47, 15);
        dctSprite[19].SetMember(36, 15);
        dctSprite[20].SetMember(41, 15);
        dctSprite[754].SetMember(30, 1);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        dctSprite[1].SetLoc(192, 140);
        dctSprite[2].SetLoc(223, 145);
        dctSprite[3].SetLoc(162, 140);
        dctSprite[4].SetLoc(292, 154);
        dctSprite[6].SetLoc(271, 158);
        dctSprite[8].SetLoc(252, 197);
        dctSprite[9].SetLoc(253, 178);
        dctSprite[11].SetLoc(242, 197);
        dctSprite[12].SetLoc(242, 178);
        dctSprite[13].SetLoc(263, 178);
        dctSprite[14].SetLoc(242, 159);
        dctSprite[15].SetLoc(255, 159);
        dctSprite[16].SetLoc(279, 140);
        dctSprite[18].SetLoc(227, 150);
        dctSprite[19].SetLoc(98, 147);
        dctSprite[20].SetLoc(153, 149);
        dctSprite[754].SetLoc(192, 140);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

        dctSprite[754].SetShader("RemoveWhite");

        ApprenticeCore.Functions.SetFrameTempo();
    }

    /// <summary>
    /// Each step replays music 115 at level 255, then advances the counter and dispatches on its
    /// range. Splash runs over 1–400 and the menu keys over 350–450. Menu switching runs over
    /// 500–600, starting over 650–700 and exiting over 750–800.
    /// </summary>
    void FixedUpdate()
    {
        ApprenticeCore.DirectorSound.playMusicNumber(115);
        ApprenticeCore.DirectorSound.setMusicLevel(255);

        // On the very first step the counter is set to 1 and the splash code below runs in that
        // same step. Counting starts on the next step.
        if (menuGlobal == null)
        {
            initializeMenuGlobal();
        }
        else if (menuGlobal.FrameCount <= 400)
        {
            menuGlobal.FrameCount = menuGlobal.FrameCount + 1;
        }
        else if (menuGlobal.FrameCount >= 500 && menuGlobal.FrameCount < 600)
        {
            menuGlobal.FrameCount = menuGlobal.FrameCount + 1;
        }
        else if (menuGlobal.FrameCount >= 650 && menuGlobal.FrameCount < 700)
        {
            menuGlobal.FrameCount = menuGlobal.FrameCount + 1;
        }
        else if (menuGlobal.FrameCount >= 750 && menuGlobal.FrameCount < 800)
        {
            menuGlobal.FrameCount = menuGlobal.FrameCount + 1;
        }

        // Main menu
        if (menuGlobal.FrameCount >= 0 && menuGlobal.FrameCount <= 400)
        {
            showMenuSplashScreen();
        }

        // Keys and star animation start at 350, so for frames 350–400 the menu responds while the
        // overlay is still fading out.
        if (menuGlobal.FrameCount >= 350 && menuGlobal.FrameCount <= 450)
        {
            checkMenuKeys();
            animateMenuStars();
        }
        else if (menuGlobal.FrameCount >= 500 && menuGlobal.FrameCount <= 600)
        {
            showMenuNew();
            animateMenuStars();
        }
        else if (menuGlobal.FrameCount >= 650 && menuGlobal.FrameCount <= 700)
        {
            startTheGame();
            animateMenuStars();
        }
        else if (menuGlobal.FrameCount >= 750 && menuGlobal.FrameCount <= 800)
        {
            exitTheGame();
            animateMenuStars();
        }

        // Goto frame?
        if (menuGlobal.GotoFrame != ApprenticeCore.Constants.Marker.Menu)
        {
            ApprenticeCore.Functions.GotoFrame(menuGlobal.GotoFrame);
        }
    }

    /// <summary>
    /// Sets up menu 1 with item 1 selected. It also defines the item count and star offsets of all
    /// three menus, plus the starting game settings.
    /// </summary>
    public void initializeMenuGlobal()
    {
        // Initialize menu global values
        menuGlobal = new ApprenticeCore.MenuGlobal();
        menuGlobal.FrameCount = 1;
        menuGlobal.MenuNr = 1;
        menuGlobal.SelectedItemNr = 1;

        // Initialize nr. of menu items for each menu
        menuGlobal.MenuItems = new Dictionary<int, ApprenticeCore.MenuGlobalItem>();

        // +++ menu 1 +++ 
        var menu1Item = new ApprenticeCore.MenuGlobalItem();
        menu1Item.NrItems = 5;
        // The key is the item number. The value holds the x offsets of the left and right star
        // sprites, 3 and 4, relative to sprite 2, and showSelectedItem reads them.
        menu1Item.Offsets = new Dictionary<int, IList<int>>();
        menu1Item.Offsets.Add(1, new List<int> { -55, 59 });
        menu1Item.Offsets.Add(2, new List<int> { -63, 68 });
        menu1Item.Offsets.Add(3, new List<int> { -63, 73 });
        menu1Item.Offsets.Add(4, new List<int> { -57, 60 });
        menu1Item.Offsets.Add(5, new List<int> { -52, 57 });
        menuGlobal.MenuItems.Add(1, menu1Item);

        // +++ menu 2 +++
        //       STORY
        //     TOWER 1 <>
        //    STAGE  1 <>
        //      GO ON  <>
        menu1Item = new ApprenticeCore.MenuGlobalItem();
        menu1Item.NrItems = 4;
        menu1Item.Offsets = new Dictionary<int, IList<int>>();
        menu1Item.Offsets.Add(1, new List<int> { -39, 44 });
        menu1Item.Offsets.Add(2, new List<int> { -45, 45 });
        menu1Item.Offsets.Add(3, new List<int> { -60, 61 });
        menu1Item.Offsets.Add(4, new List<int> { -53, 56 });
        menuGlobal.MenuItems.Add(2, menu1Item);

        // +++ menu 3 +++
        //       TOURNAMENT GAME
        //      TOWER  1 <>
        //     STAGE   1 <>
        //     LIVES  99 <>
        //    INVINCIBLE NO
        //        GO ON
        menu1Item = new ApprenticeCore.MenuGlobalItem();
        menu1Item.NrItems = 5;
        menu1Item.Offsets = new Dictionary<int, IList<int>>();
        menu1Item.Offsets.Add(1, new List<int> { -49, 34 });
        menu1Item.Offsets.Add(2, new List<int> { -56, 75 });
        menu1Item.Offsets.Add(3, new List<int> { -47, 50 });
        menu1Item.Offsets.Add(4, new List<int> { -69, 83 });
        menu1Item.Offsets.Add(5, new List<int> { -60, 65 });
        menuGlobal.MenuItems.Add(3, menu1Item);

        // Default values for start game
        //      TOURNEY 1
        //      STAGE   1
        //      LIVES   3
        var startGame = new ApprenticeCore.StartGame();
        startGame.Tower = 1;
        startGame.Stage = 1;
        startGame.NrLives = 3;
        startGame.Invincible = false;
        startGame.PlaySFX = true;
        menuGlobal.StartGame = startGame;

        // To select the from and to menu
        menuGlobal.FromToMenu = new List<int> { 1, 1 };

        // Start frame
        menuGlobal.GotoFrame = ApprenticeCore.Constants.Marker.Menu;
    }

    /// <summary>
    /// Reads the seven menu keys and handles at most one action per new key press. Every item
    /// handler that changes a value also updates the sprite that shows it.
    /// </summary>
    public void checkMenuKeys()
    {
        bool fireOne = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonOne);
        bool fireTwo = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonTwo);
        bool fireThree = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonThree);
        bool down = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonDown);
        bool up = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonUp);
        bool left = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonLeft);
        bool right = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonRight);

        bool noKeyPressed = !(fireOne || fireTwo || fireThree || down || up || left || right);

        // Up
        if (menuGlobal.SelectedItemNr > 1 & up && keyPressed == false)
        {
            menuGlobal.SelectedItemNr = menuGlobal.SelectedItemNr - 1;
            showSelectedItem();
            keyPressed = true;
        }

        // Down
        if (menuGlobal.SelectedItemNr < menuGlobal.MenuItems[menuGlobal.MenuNr].NrItems && down && keyPressed == false)
        {
            menuGlobal.SelectedItemNr = menuGlobal.SelectedItemNr + 1;
            showSelectedItem();
            keyPressed = true;
        }

        // Runs only on a press that Up or Down did not already use. Any newly pressed key enters,
        // but each item reacts only to the keys it tests.
        if (noKeyPressed == false && keyPressed == false)
        {
            //   +++ MENU 1 +++
            if (menuGlobal.MenuNr == 1)
            {
                // +++ START GAME +++
                if (menuGlobal.SelectedItemNr == 1)
                {
                    // Jumping to 650 makes the next step start at 651 inside startTheGame's fade
                    // window.
                    if (fireOne)
                    {
                        menuGlobal.StartGame.Tower = 1;
                        menuGlobal.StartGame.Stage = 1;
                        menuGlobal.StartGame.NrLives = 3;
                        menuGlobal.FrameCount = 650;
                    }
                }
                // +++ STORY MENU +++
                else if (menuGlobal.SelectedItemNr == 2)
                {
                    if (fireOne)
                    {
                        // 500 starts the menu-switch transition. The new menu is not shown until
                        // frame 550, in showMenuNew.
                        menuGlobal.FrameCount = 500;
                        menuGlobal.FromToMenu = new List<int> { 1, 2 };
                    }
                }
                // +++ SFX ON +++
                else if (menuGlobal.SelectedItemNr == 3)
                {
                    if (fireOne)
                    {
                        menuGlobal.StartGame.PlaySFX = !menuGlobal.StartGame.PlaySFX;
                    }
                    else if (left)
                    {
                        menuGlobal.StartGame.PlaySFX = false;
                    }
                    else if (right)
                    {
                        menuGlobal.StartGame.PlaySFX = true;
                    }

                    // Member 17 shows on and 18 shows off; the same pair is used for Invincible.
                    // The sprite is refreshed even when the key pressed changed nothing.
                    if (menuGlobal.StartGame.PlaySFX)
                    {
                        dctSprite[6].SetMember(17, 0);
                    }
                    else
                    {
                        dctSprite[6].SetMember(18, 0);
                    }
                }
                // +++ TOURNAMENT MENU +++
                else if (menuGlobal.SelectedItemNr == 4)
                {
                    if (fireOne)
                    {
                        menuGlobal.FrameCount = 500;
                        menuGlobal.FromToMenu = new List<int> { 1, 3 };
                    }
                }
                // +++ EXIT GAME +++
                else if (menuGlobal.SelectedItemNr == 5)
                {
                    if (fireOne)
                    {
                        menuGlobal.FrameCount = 750;
                    }
                }
            }
            //   +++ MENU 2 +++ STORY
            else if (menuGlobal.MenuNr == 2)
            {
                // +++ TOWER +++
                if (menuGlobal.SelectedItemNr == 1)
                {
                    // Tower is kept within 1–6. The digit sprite uses member 7 + value, so tower 1
                    // is member 8 and tower 6 is member 13.
                    if (left || fireTwo)
                    {
                        if (menuGlobal.StartGame.Tower > 1)
                        {
                            menuGlobal.StartGame.Tower = menuGlobal.StartGame.Tower - 1;
                            dctSprite[8].SetMember(7 + menuGlobal.StartGame.Tower, 0);
                        }
                    }
                    else if (right || fireOne)
                    {
                        if (menuGlobal.StartGame.Tower < 6)
                        {
                            menuGlobal.StartGame.Tower = menuGlobal.StartGame.Tower + 1;
                            dctSprite[8].SetMember(7 + menuGlobal.StartGame.Tower, 0);
                        }
                    }
                }
                // +++ STAGE +++
                else if (menuGlobal.SelectedItemNr == 2)
                {
                    if (left || fireTwo)
                    {
                        if (menuGlobal.StartGame.Stage > 1)
                        {
                            menuGlobal.StartGame.Stage = menuGlobal.StartGame.Stage - 1;
                            dctSprite[9].SetMember(7 + menuGlobal.StartGame.Stage, 0);
                        }

                    }
                    else if (right || fireOne)
                    {
                        // In the story menu the stage is capped at 3, so the single digit sprite 9
                        // is always enough.
                        if (menuGlobal.StartGame.Stage < 3)
                        {
                            menuGlobal.StartGame.Stage = menuGlobal.StartGame.Stage + 1;
                            dctSprite[9].SetMember(7 + menuGlobal.StartGame.Stage, 0);
                        }

                    }
                }
                // +++ START GAME +++
                else if (menuGlobal.SelectedItemNr == 3)
                {
                    if (fireOne)
                    {
                        menuGlobal.FrameCount = 650;
                    }
                }
                // +++ RETURN TO PREVIOUS MENU +++
                else if (menuGlobal.SelectedItemNr == 4)
                {
                    if (fireOne)
                    {
                        menuGlobal.FrameCount = 500;
                        menuGlobal.FromToMenu = new List<int> { 2, 1 };
                    }
                }
            }
            //   +++ MENU 3 +++ TOURNAMENT GAME
            else if (menuGlobal.MenuNr == 3)
            {
                // +++ TOWER +++
                if (menuGlobal.SelectedItemNr == 1)
                {
                    if (left || fireTwo)
                    {
                        if (menuGlobal.StartGame.Tower > 1)
                        {
                            menuGlobal.StartGame.Tower = menuGlobal.StartGame.Tower - 1;
                            dctSprite[11].SetMember(7 + menuGlobal.StartGame.Tower, 0);
                        }
                    }
                    else if (right || fireOne)
                    {
                        if (menuGlobal.StartGame.Tower < 6)
                        {
                            menuGlobal.StartGame.Tower = menuGlobal.StartGame.Tower + 1;
                            dctSprite[11].SetMember(7 + menuGlobal.StartGame.Tower, 0);
                        }

                        // Adjustment: When tower is 6, stage 5 is lowered to 4
                        if (menuGlobal.StartGame.Tower == 6 && menuGlobal.StartGame.Stage == 5)
                        {
                            menuGlobal.StartGame.Stage = 4;
                            dctSprite[13].SetMember(21, 0);
                        }
                    }
                }
                // +++ STAGE +++
                else if (menuGlobal.SelectedItemNr == 2)
                {
                    if (left || right || fireOne || fireTwo)
                    {
                        if (left || fireTwo)
                        {
                            if (menuGlobal.StartGame.Stage > 1)
                            {
                                menuGlobal.StartGame.Stage = menuGlobal.StartGame.Stage - 1;
                            }
                        }
                        else if (right || fireOne)
                        {
                            // Stage can reach 5 below tower 6, and only 4 at tower 6. For example,
                            // tower 6 with stage 4 ignores right.
                            if ((menuGlobal.StartGame.Tower < 6 && menuGlobal.StartGame.Stage < 5) ||
                                 (menuGlobal.StartGame.Tower == 6 && menuGlobal.StartGame.Stage < 4))
                            {
                                menuGlobal.StartGame.Stage = menuGlobal.StartGame.Stage + 1;
                            }
                        }

                        // Stages 1–3 use digit sprite 12. Stage 4 uses sprite 13 with member 21,
                        // and stage 5 uses sprite 13 with member 20.
                        if (menuGlobal.StartGame.Stage < 4)
                        {
                            dctSprite[12].SetVisibility(true);
                            dctSprite[12].SetMember(7 + menuGlobal.StartGame.Stage, 0);
                            dctSprite[13].SetVisibility(false);
                        }
                        else if (menuGlobal.StartGame.Stage == 4)
                        {
                            dctSprite[12].SetVisibility(false);
                            dctSprite[13].SetVisibility(true);
                            dctSprite[13].SetMember(21, 0);
                        }
                        else if (menuGlobal.StartGame.Stage == 5)
                        {
                            // Stage 5 is only reachable from stage 4, which has already made
                            // sprite 13 visible and hidden sprite 12.
                            dctSprite[13].SetMember(20, 0);
                        }
                    }
                }
                // +++ LIVES +++
                else if (menuGlobal.SelectedItemNr == 3)
                {
                    if (left || right || fireOne || fireTwo)
                    {
                        if (left || fireTwo)
                        {
                            if (menuGlobal.StartGame.NrLives > 0)
                            {
                                menuGlobal.StartGame.NrLives = menuGlobal.StartGame.NrLives - 1;
                            }
                        }
                        else if (right || fireOne)
                        {
                            if (menuGlobal.StartGame.NrLives < 99)
                            {
                                menuGlobal.StartGame.NrLives = menuGlobal.StartGame.NrLives + 1;
                            }
                        }

                        // Lives range over 0–99 and are shown as two digits. For 42 lives, sprite
                        // 14 gets 7 + 4 = member 11 and sprite 15 gets 7 + 2 = member 9.
                        dctSprite[14].SetMember(7 + menuGlobal.StartGame.NrLives / 10, 0);
                        dctSprite[15].SetMember(7 + menuGlobal.StartGame.NrLives % 10, 0);
                    }
                }
                // +++ INVINCIBLE +++
                else if (menuGlobal.SelectedItemNr == 4)
                {
                    if (fireOne)
                    {
                        menuGlobal.StartGame.Invincible = !menuGlobal.StartGame.Invincible;
                    }
                    else if (left)
                    {
                        menuGlobal.StartGame.Invincible = false;
                    }
                    else if (right)
                    {
                        menuGlobal.StartGame.Invincible = true;
                    }

                    if (menuGlobal.StartGame.Invincible)
                    {
                        dctSprite[16].SetMember(17, 0);
                    }
                    else
                    {
                        dctSprite[16].SetMember(18, 0);
                    }
                }
                // +++ START GAME +++
                else if (menuGlobal.SelectedItemNr == 5)
                {
                    if (fireOne)
                    {
                        // Adjustment: When stage is 5, then tower is 7
                        if (menuGlobal.StartGame.Stage == 5)
                        {
                            menuGlobal.StartGame.Stage = menuGlobal.StartGame.Tower;
                            menuGlobal.StartGame.Tower = 7;
                        }
                        menuGlobal.FrameCount = 650;
                    }
                }
            }
        }

        // Records whether any key is held now, so the next step can tell a new press from a held
        // key.
        keyPressed = noKeyPressed ? false : true;
    }

    /// <summary>
    /// Shows the title splash: the overlay fades out over 1–50, and at 350 the screen swaps to the
    /// main menu under a full overlay. The overlay then fades out again over 351–400. Before 350, a
    /// fire key can skip ahead.
    /// </summary>
    public void showMenuSplashScreen()
    {
        if (menuGlobal.FrameCount <= 50)
        {
            // On the first frame every created channel from 1 to 20 is hidden. ContainsKey skips
            // the channels that were never made.
            if (menuGlobal.FrameCount == 1)
            {
                for (int memberNr = 1; memberNr <= 20; memberNr++) {
                    if (dctSprite.ContainsKey(memberNr)) {
                        dctSprite[memberNr].SetVisibility(false);
                    }
                }
                dctSprite[1].SetVisibility(true);
                dctSprite[1].SetMember(2, 0);
            }

            // Frame 1 gives blend 98 and frame 50 gives 0.
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (menuGlobal.FrameCount * 2));
        }
        else if (menuGlobal.FrameCount > 300 && menuGlobal.FrameCount <= 350)
        {
            // Frame 301 gives 2 and frame 350 gives 100, so the overlay fully covers the screen
            // when the swap below happens.
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((menuGlobal.FrameCount - 300) * 2);

            // Show menu main screen
            if (menuGlobal.FrameCount == 350)
            {
                // The star positions and the item labels of sprites 19 and 20 are set for menu 1's
                // current item before the menu becomes visible.
                showSelectedItem();
                dctSprite[1].SetMember(1, 0);
                dctSprite[2].SetVisibility(true);
                dctSprite[3].SetVisibility(true);
                dctSprite[4].SetVisibility(true);
                dctSprite[6].SetVisibility(true);
                dctSprite[8].SetVisibility(false);
                dctSprite[9].SetVisibility(false);
                dctSprite[11].SetVisibility(false);
                dctSprite[12].SetVisibility(false);
                dctSprite[13].SetVisibility(false);
                dctSprite[14].SetVisibility(false);
                dctSprite[15].SetVisibility(false);
                dctSprite[16].SetVisibility(false);
                dctSprite[18].SetVisibility(true);
                // Sprite 18 starts at blend 0. showMenuNew later fades it in and out to cover menu
                // switches.
                dctSprite[18].SetBlend(0);
                dctSprite[19].SetVisibility(true);
                dctSprite[20].SetVisibility(true);
            }
        }
        else if (menuGlobal.FrameCount > 350 && menuGlobal.FrameCount <= 400)
        {
            // Frame 351 gives 98 and frame 400 gives 0, after which the counter parks at 401.
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - ((menuGlobal.FrameCount - 350) * 2));
        }

        // Skip start screen
        if (menuGlobal.FrameCount < 350)
        {
            bool fireOne = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonOne);
            bool fireTwo = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonTwo);
            bool fireThree = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonThree);

            // Only the first fire press starts the skip; later presses are ignored while
            // skipFrameNr is not -1.
            if ((fireOne || fireTwo || fireThree) && skipFrameNr == -1)
            {
                skipFrameNr = 1;
            }

            if (skipFrameNr != -1)
            {
                if (skipFrameNr > 0 && skipFrameNr <= 50)
                {
                    int lastBlend = dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                    // The regular fade above has already set the blend in this step. Taking the
                    // maximum means the skip only ever raises the cover, reaching 100 at skip step
                    // 50.
                    dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max((skipFrameNr * 2), lastBlend));
                    skipFrameNr++;
                }
                else if (skipFrameNr > 50)
                {
                    skipFrameNr = -1;
                    // Pressing at frame 100 runs skip steps 1–50 through frame 149. At frame 150
                    // the counter is set to 349, and the next step's increment to 350 performs the
                    // menu swap.
                    menuGlobal.FrameCount = 349;
                }
            }
        }
    }

    /// <summary>
    /// Places the two star sprites beside the selected item. It also picks the item label members
    /// and the menu graphic for the current MenuNr.
    /// </summary>
    public void showSelectedItem()
    {
        int selectedItemNr = menuGlobal.SelectedItemNr;
        IList<int> offsets = menuGlobal.MenuItems[menuGlobal.MenuNr].Offsets[selectedItemNr];
        int locX = dctSprite[2].GetLocX();
        int locTop = dctSprite[2].GetLocTop();
        // Members are numbered per item, so item 1 gives 36 and 41, and item 5 gives 40 and 45.
        dctSprite[19].SetMember(36 + selectedItemNr - 1, 0);
        dctSprite[20].SetMember(41 + selectedItemNr - 1, 0);

        // Menu 1 uses member 4, menu 2 uses 5 and menu 3 uses 6.
        dctSprite[2].SetMember(3 + menuGlobal.MenuNr, 0);
        // Each item lies 19 units further from sprite 2's top. For menu 1 item 3, the left star
        // goes to (locX − 63, locTop − 45) and the right star to (locX + 73, locTop − 45).
        dctSprite[3].SetLoc(locX + offsets[0], locTop - 7 - ((selectedItemNr - 1) * 19));
        dctSprite[4].SetLoc(locX + offsets[1], locTop - 7 - ((selectedItemNr - 1) * 19));
    }

    /// <summary>
    /// Animates the two star sprites in opposite directions through members 22–35. Their counters
    /// are created lazily on first call and kept in menuGlobal.
    /// </summary>
    public void animateMenuStars()
    {
        ApprenticeCore.MenuStar menuStar;

        if (menuGlobal.MenuStars == null)
        {
            menuGlobal.MenuStars = new Dictionary<int, ApprenticeCore.MenuStar>();
            menuStar = new ApprenticeCore.MenuStar();
            menuStar.FrameCount = 0;
            menuStar.MemberNr = 22;
            menuGlobal.MenuStars.Add(1, menuStar);
            menuStar = new ApprenticeCore.MenuStar();
            menuStar.FrameCount = 0;
            menuStar.MemberNr = 22;
            menuGlobal.MenuStars.Add(2, menuStar);
        }

        menuStar = menuGlobal.MenuStars[1];

        // The counter goes 0, 1, 2 and then resets, so the member changes on every third call.
        if (menuStar.FrameCount >= 2)
        {
            menuStar.FrameCount = 0;

            if (menuStar.MemberNr == 35)
            {
                menuStar.MemberNr = 22;
            }
            else
            {
                menuStar.MemberNr = menuStar.MemberNr + 1;
            }
        }
        else
        {
            menuStar.FrameCount = menuStar.FrameCount + 1;
        }

        dctSprite[3].SetMember(menuStar.MemberNr, 0);

        menuStar = menuGlobal.MenuStars[2];

        if (menuStar.FrameCount >= 2)
        {
            menuStar.FrameCount = 0;

            // The second star steps backwards and wraps from 22 to 35, while the first goes
            // forwards and wraps from 35 to 22.
            if (menuStar.MemberNr == 22)
            {
                menuStar.MemberNr = 35;
            }
            else
            {
                menuStar.MemberNr = menuStar.MemberNr - 1;
            }
        }
        else
        {
            menuStar.FrameCount = menuStar.FrameCount + 1;
        }

        dctSprite[4].SetMember(menuStar.MemberNr, 0);
    }

    /// <summary>
    /// Switches menus under the sprite 18 cover. It fades the cover in over 500–550, rebuilds the
    /// screen for the target menu at 550, and fades out over 551–600.
    /// </summary>
    public void showMenuNew()
    {
        if (menuGlobal.FrameCount <= 550)
        {
            // Frame 501, the first one seen after a jump to 500, gives 2, and frame 550 gives 100.
            dctSprite[18].SetBlend((menuGlobal.FrameCount - 500) * 2);

            if (menuGlobal.FrameCount == 550)
            {
                dctSprite[6].SetVisibility(false);
                dctSprite[8].SetVisibility(false);
                dctSprite[9].SetVisibility(false);
                dctSprite[11].SetVisibility(false);
                dctSprite[12].SetVisibility(false);
                dctSprite[13].SetVisibility(false);
                dctSprite[14].SetVisibility(false);
                dctSprite[15].SetVisibility(false);
                dctSprite[16].SetVisibility(false);

                // Entering menu 2 or 3 resets the values it edits and their digit sprites. Menu 1
                // only shows sprite 6 again, with whatever SFX member it last had.
                if (menuGlobal.FromToMenu[1] == 1)
                {
                    dctSprite[6].SetVisibility(true);
                }
                else if (menuGlobal.FromToMenu[1] == 2)
                {
                    dctSprite[8].SetVisibility(true);
                    dctSprite[8].SetMember(8, 0);
                    menuGlobal.StartGame.Tower = 1;
                    dctSprite[9].SetVisibility(true);
                    dctSprite[9].SetMember(8, 0);
                    menuGlobal.StartGame.Stage = 1;
                }
                else if (menuGlobal.FromToMenu[1] == 3)
                {
                    dctSprite[11].SetVisibility(true);
                    dctSprite[11].SetMember(8, 0);
                    menuGlobal.StartGame.Tower = 1;
                    dctSprite[12].SetVisibility(true); // Visible
                    dctSprite[13].SetVisibility(false); // Invisible (for stage '5')
                    dctSprite[12].SetMember(8, 0);
                    menuGlobal.StartGame.Stage = 1;
                    dctSprite[14].SetVisibility(true);
                    dctSprite[15].SetVisibility(true);
                    dctSprite[14].SetMember(7, 0);
                    dctSprite[15].SetMember(10, 0);
                    menuGlobal.StartGame.NrLives = 3;
                    dctSprite[16].SetVisibility(true);
                    dctSprite[16].SetMember(18, 0);
                    menuGlobal.StartGame.Invincible = false;
                }

                // MenuNr changes only here, so key handling keeps using the old menu until the
                // cover is fully opaque.
                menuGlobal.MenuNr = menuGlobal.FromToMenu[1];
                menuGlobal.SelectedItemNr = 1;
                showSelectedItem();

            }
        }
        else if (menuGlobal.FrameCount <= 600)
        {
            dctSprite[18].SetBlend(100 - ((menuGlobal.FrameCount - 550) * 2));

            if (menuGlobal.FrameCount == 600)
            {
                // Going back to 450 puts the counter in the idle key window without replaying the
                // splash.
                menuGlobal.FrameCount = 450;
            }
        }
    }

    /// <summary>
    /// Fades the overlay in over 651–699, up to blend 98. At 700 the counter stops, and every step
    /// from then on reloads the globals from menuGlobal and requests the Init marker.
    /// </summary>
    public void startTheGame()
    {
        if (menuGlobal.FrameCount < 700)
        {
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((menuGlobal.FrameCount - 650) * 2);
        }
        else
        {
            ApprenticeCore.Globals.Load(menuGlobal);
            menuGlobal.GotoFrame = ApprenticeCore.Constants.Marker.Init;
        }
    }

    /// <summary>
    /// Fades the overlay in over 751–799 the same way. At 800 it requests the Credits marker, and
    /// FixedUpdate jumps there on each step.
    /// </summary>
    public void exitTheGame()
    {
        // Exit game
        if (menuGlobal.FrameCount < 800)
        {
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((menuGlobal.FrameCount - 750) * 2);
        }
        else
        {
            menuGlobal.GotoFrame = ApprenticeCore.Constants.Marker.Credits;
        }
    }
}
