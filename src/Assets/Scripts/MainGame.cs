/*
 * Runs the in-level part of the game as a small state machine over the numbered frames 10–14,
 * which are kept in Globals.MainGameFrameNrNext and MainGameFrameNrCurr. Start builds the sprite
 * table dctSprite once, giving each sprite a member, a position and a shader, with different
 * layouts for towers 1–6 and tower 7. After that, FixedUpdate calls a frame's Init method when the
 * frame number changes and that frame's Exit method on every fixed step. ExitFrameMain moves
 * Marvin, scrolls the screen, counts down the clock and picks the next frame, while ExitFrameFade
 * handles fading in, death, quitting and time-out. The add, remove and show helpers keep the
 * StatusBar values and their digit sprites in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ApprenticeCore;
using static ApprenticeCore.Constants;

public partial class MainGame : MonoBehaviour
{
    #region Frame Scripts; FrameNr < 10 == Attract; > 10 = Game
    //======================================
    //Normal screen, means the game can be played.
    //======================================
    public void InitFrameMain()
    {

    }

    //======================================
    //Main game of Apprentice.
    //======================================
    public void ExitFrameMain()
    {
        // Normal means stay on this frame. Each later check may overwrite nextFrame, so the last
        // matching rule wins, and GotoFrame is called only when the result differs from Normal.
        int nextFrame = Marker.Normal;
        // A positive value from doCheckKey replaces the default; zero or less leaves Normal in
        // place.
        int keyFrame = doCheckKey();
        if (keyFrame > 0)
        {
            nextFrame = keyFrame;
        }

        bool bossDying = false;
        bool bossDead = false;
        // Without boss data both flags stay false, so the status bar keeps counting and only the
        // timer and flag rules below decide the frame.
        if (bossData != null)
        {
            if (bossData.status == "dead")
            {
                bossDead = true;
            }
            if (bossData.status == "dying")
            {
                bossDying = true;
            }

            //The Boss might be crushed.
            if (bossData.hitPoints <= 0)
            {
                // A boss with no hit points left counts as dying even if its status string says
                // otherwise, and that stops the countdown below.
                bossDying = true;
            }
        }

        //======================================
        //Apply all move-related stuff.
        //======================================
        moveMarvin();
        // Marvin is moved and animated before the scroll is computed, so the screen follows his
        // position from this step.
        animateMarvin();

        //======================================
        //Move game screen also for boss-stages.
        //======================================
        scrollY = ((int)Marvin.Move.locY) - (Globals.movieHeight / 2) + 13 + 30;
        // The scroll is the value that would centre Marvin, plus 43, clamped to 0..(LDlevelHeight
        // − 12) × tileH. Example: locY 100 and movieHeight 240 give 100 − 120 + 43 = 23; with
        // LDlevelHeight 30 and tileH 20 the upper limit is 360, so 23 stays.
        scrollY = Math.Max(0, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
        //Tower 1-6 Stage 4 == Boss_stage
        if (Globals.LDtower < 7 && Globals.LDstage == 4)
        {
            // Stage 4 of towers 1–6 ignores Marvin's position and keeps the view fixed at the top.
            scrollY = 0;
        }
        else if (Globals.LDtower == 7)
        {
            // Tower 7 keeps the same upper limit but never scrolls above 20.
            scrollY = Math.Max(20, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
        }
        // setScreen runs only after scrollY is final for this step.
        setScreen();

        //======================================
        //Apply all status bar display and time related stuff only if the player is still alive.
        //======================================
        if (!(bossDying || bossDead))
        {
            // The clock only counts down while no boss is dying or dead, so the timer freezes
            // during a boss death.
            setStatusBar();
        }

        // In tower 7, reaching zero seconds sends the game to Fade without losing a life or coins;
        // ExitFrameFade then moves on to the next tower. The check is for exactly zero, which
        // setStatusBar reaches because it subtracts one second at a time.
        if (StatusBar.nrSeconds == 0 && Globals.LDtower == 7)
        {
            //The init script will set the boss stage to 4 if the marvin is still alive.
            nextFrame = Marker.Fade;
        }
        else if ((Marvin.Protection.dies == "dead" || StatusBar.nrSeconds == 0))
        {
            // Dying, or timing out outside tower 7, clears the coins, takes a life and resets
            // invincibility and the angel state. It then sets isSticky and stops the attack before
            // the fade frame plays the death fade.
            removeAllCoins();
            removeLife();
            Marvin.Protection.invincible = 0;
            Marvin.Protection.angel = 0;
            Marvin.Move.isSticky = true;
            Marvin.Attack.doesAttack = false;
            nextFrame = Marker.Fade;
        }

        //======================================
        //Level is complete if all flags are grabbed.
        //======================================
        if (Globals.activeFlagID == Globals.flagPositions.Count - 1)
        {
            // activeFlagID is compared with the last index of flagPositions, so grabbing the final
            // flag completes the level. Because this check runs after the death checks, it
            // overrides a Fade chosen on the same step.
            nextFrame = Marker.Complete;
        }

        // A dead boss also completes the stage, again taking precedence over any Fade set above.
        if (bossDead)
        {
            nextFrame = Marker.Complete;
        }

        //======================================
        // Play the level music in this frame.
        //======================================
        DirectorSound.playMusicNumber(Functions.Sound.getTowerStageMusic()["memNr"]);
        // The level music is requested and set to full level 255 on every step of this frame,
        // which replaces any lower level left by a fade.
        DirectorSound.setMusicLevel(255);

        // Staying on Normal makes no frame call, so this method runs again on the next step.
        if (nextFrame != Marker.Normal) Functions.GotoFrame(nextFrame);
    }
    #endregion

    #region MonoBehaviour
    // Start is called before the first frame update
    void Start()
    {
        #region Init Scripts
        //======================================
        //Get right frame type
        //======================================
        switch (Globals.MainGameFrameNrNext)
        {
            // The frame's Init method runs here once, before the globals are clamped, so a stored
            // value below 10 runs no init at this point.
            case 10:
                InitFrameReadLevel();
                break;
            case 11:
                InitFrameFade();
                break;
            case 12:
                InitFrameMain();
                break;
            case 13:
                InitFramePause();
                break;
            case 14:
                InitFrameStageComplete();
                break;
        }
        #endregion

        //======================================
        //Inits
        //======================================
        Globals.LDtower = Math.Max(1, Globals.LDtower);
        Globals.LDstage = Math.Max(1, Globals.LDstage);
        // Tower and stage are raised to at least 1 and the frame number to at least 10, so a
        // starting value below 10 becomes frame 10, the read-level frame, for FixedUpdate.
        Globals.MainGameFrameNrNext = Math.Max(10, Globals.MainGameFrameNrNext);

        //Not create the empty sprites
        List<int> exclude = new List<int>();
        // These numbers get no GameObject and no dctSprite entry; indexing dctSprite with any of
        // them throws KeyNotFoundException.
        exclude.Add(81);
        exclude.Add(291);
        exclude.Add(500);
        exclude.Add(502);
        exclude.Add(711);
        exclude.Add(742);

        //======================================
        //Create all the GameObjects need in the maingame
        //======================================
        for (int j = 1; j <= 755; j++)
        {
            if (!exclude.Contains(j))
            {
                // Numbers 1–755 minus the six excluded give 749 sprites. Each is stored in
                // dctSprite under its number, and all later code uses that number to reach the
                // sprite.
                GameObject gameObject = Functions.CreateGameObject(j);
                dctSprite.Add(j, new DirectorObject(gameObject, ""));
            }
        }

        //======================================
        //Need a set of member with a global, xtra or shared scope
        //Background top and bottom, level selector with level object.
        //======================================
        dctSprite[1].SetMember(25, 1);
        // Sprites 2–79 form 13 rows of six: j takes the values 2, 8, …, 74, and in each row the
        // outer two sprites get member 27 and the inner four get member 28.
        for (int j = 2; j <= 79; j += 6)
        {
            dctSprite[j].SetMember(27, 1);
            dctSprite[j + 1].SetMember(28, 1);
            dctSprite[j + 2].SetMember(28, 1);
            dctSprite[j + 3].SetMember(28, 1);
            dctSprite[j + 4].SetMember(28, 1);
            dctSprite[j + 5].SetMember(27, 1);
        }
        dctSprite[80].SetMember(25, 1);
        // Sprites 1, 80 and 290 all get member 25.
        dctSprite[290].SetMember(25, 1);
        // Three tile layers start at 82, 292 and 503, and the tile at row j, column k is start +
        // nrTilesH × j + k. Each layer owns 208 numbers, matching the shader loops further down,
        // so nrTilesH × nrTilesV has to stay within 208. Example: nrTilesH 16, j 1, k 2 gives 82 +
        // 18 = 100.
        for (int j = 0; j < Globals.nrTilesV; j++)
        {
            for (int k = 0; k < Globals.nrTilesH; k++)
            {
                dctSprite[82 + (Globals.nrTilesH * j + k)].SetMember(27, 1);
                dctSprite[292 + (Globals.nrTilesH * j + k)].SetMember(27, 1);
                dctSprite[503 + (Globals.nrTilesH * j + k)].SetMember(27, 1);
            }
        }

        //======================================
        // Members in the level menu and especially their effect
        // If there are no effects, those members will only change their loc while the scroll screen slides
        //======================================
        for (int j = 712; j <= 724; j++)
        {
            // Sprites 712–724 start with member 27 and the green-removing shader; ExitFrameFade
            // later reuses sprite 712 for the level text and the time-up text.
            dctSprite[j].SetMember(27, 1);
            dctSprite[j].SetShader("RemoveGreen");
        }

        //======================================
        //Members belonging to the status bar, depending on the level we are in what will display:
        //Level 1-6: bg = 21, lives, keys, statusword, bonus, numbers
        //Level 7: bg = 22, status coins, M, A, G, I, C, number of seconds
        //======================================
        if (Globals.LDtower < 7)
        {
            // Layout for towers 1–6: 725 is the background, 726–731 the six point digits, 732 the
            // lives, 733–736 the four keys, 737–739 the time digits and 740–741 the coin digits.
            // These match the indices used by the show methods below.
            dctSprite[725].SetMember(21, 1);
            dctSprite[726].SetMember(31, 1);
            dctSprite[727].SetMember(31, 1);
            dctSprite[728].SetMember(31, 1);
            dctSprite[729].SetMember(31, 1);
            dctSprite[730].SetMember(31, 1);
            dctSprite[731].SetMember(31, 1);
            dctSprite[732].SetMember(44, 1);
            //Tower-1 key 1 = 51, key 2 = 55, etc
            dctSprite[733].SetMember(47 + 4 * Globals.LDtower, 1);
            // Key members follow 47 + 4 × tower + slot, so tower 3 gives members 59–62; showKeys
            // computes the same values as 51 + 4 × (tower − 1) + slot.
            dctSprite[734].SetMember(48 + 4 * Globals.LDtower, 1);
            dctSprite[735].SetMember(49 + 4 * Globals.LDtower, 1);
            dctSprite[736].SetMember(50 + 4 * Globals.LDtower, 1);
            dctSprite[737].SetMember(44, 1);
            dctSprite[738].SetMember(44, 1);
            dctSprite[739].SetMember(44, 1);
            dctSprite[740].SetMember(44, 1);
            dctSprite[741].SetMember(44, 1);
        }
        if (Globals.LDtower == 7)
        {
            // In tower 7 the status sprites of towers 1–6 are kept but all set to member 27, and
            // sprites 743–753 carry this tower's status bar instead.
            for (int j = 725; j <= 741; j++)
            {
                dctSprite[j].SetMember(27, 1);
            }
            //Coin 91, M = 86, A = 87, G = 88, I = 89, C = 90
            //Bg status bar.
            dctSprite[743].SetMember(22, 1);
            //Coins indicator
            dctSprite[744].SetMember(91, 1);
            dctSprite[745].SetMember(91, 1);
            //MAGIC indicator
            dctSprite[748].SetMember(86, 1);
            dctSprite[749].SetMember(87, 1);
            dctSprite[750].SetMember(88, 1);
            dctSprite[751].SetMember(89, 1);
            dctSprite[752].SetMember(90, 1);
            //Time indicator
            dctSprite[746].SetMember(31, 1);
            dctSprite[747].SetMember(31, 1);
            dctSprite[753].SetMember(23, 1);
        }

        //Online version of apprentice
        dctSprite[754].SetMember(30, 1);

        //======================================
        // Set all the locations of the sprites for the first time. The rest will be implemented for every new frame.
        //======================================
        for (int j = 2; j <= 79; j += 6)
        {
            // Every background row uses the same six x positions; y is not set here.
            dctSprite[j].SetLocX(22);
            dctSprite[j + 1].SetLocX(72);
            dctSprite[j + 2].SetLocX(152);
            dctSprite[j + 3].SetLocX(232);
            dctSprite[j + 4].SetLocX(312);
            dctSprite[j + 5].SetLocX(362);
        }
        for (int j = 0; j < Globals.nrTilesV; j++)
        {
            for (int k = 0; k < Globals.nrTilesH; k++)
            {
                // Tiles sit 20 pixels apart starting at x 42, so column 3 is at 102; only x is set
                // here.
                dctSprite[82 + (Globals.nrTilesH * j + k)].SetLocX(42 + 20 * k);
                dctSprite[292 + (Globals.nrTilesH * j + k)].SetLocX(42 + 20 * k);
                dctSprite[503 + (Globals.nrTilesH * j + k)].SetLocX(42 + 20 * k);
            }
        }

        //======================================
        //Sprites for the status bar
        //======================================
        if (Globals.LDtower < 7)
        {
            // The point digits step 10 pixels from 67 to 117, with 731 as the rightmost, because
            // showPoints writes the ones digit to sprite 731.
            dctSprite[725].SetLoc(192, 240);
            dctSprite[726].SetLoc(67, 239);
            dctSprite[727].SetLoc(77, 239);
            dctSprite[728].SetLoc(87, 239);
            dctSprite[729].SetLoc(97, 239);
            dctSprite[730].SetLoc(107, 239);
            dctSprite[731].SetLoc(117, 239);
            dctSprite[732].SetLoc(161, 239);
            dctSprite[733].SetLoc(181, 239);
            dctSprite[734].SetLoc(191, 239);
            dctSprite[735].SetLoc(201, 239);
            dctSprite[736].SetLoc(211, 239);
            dctSprite[737].SetLoc(249, 239);
            dctSprite[738].SetLoc(262, 239);
            dctSprite[739].SetLoc(270, 239);
            dctSprite[740].SetLoc(311, 239);
            dctSprite[741].SetLoc(320, 239);
        }
        if (Globals.LDtower == 7)
        {
            //Status bar bottom
            dctSprite[743].SetLoc(192, 240);
            //Coins
            dctSprite[744].SetLoc(135, 239);
            dctSprite[745].SetLoc(143, 239);
            //Time
            dctSprite[746].SetLoc(187, 238);
            dctSprite[747].SetLoc(197, 238);
            //MAGIC
            dctSprite[748].SetLoc(240, 239);
            dctSprite[749].SetLoc(254, 239);
            dctSprite[750].SetLoc(266, 239);
            dctSprite[751].SetLoc(280, 239);
            dctSprite[752].SetLoc(292, 239);
            //The word status on top.
            dctSprite[753].SetLoc(192, 228);
        }

        //======================================
        //Set all effects used in the game
        //======================================
        for (int j = 82; j <= 289; j++)
        {
            // Shaders go on every number in each tile layer's range, including numbers beyond
            // nrTilesH × nrTilesV that got no member above.
            dctSprite[j].SetShader("RemoveGreen");
        }
        for (int j = 292; j <= 499; j++)
        {
            dctSprite[j].SetShader("RemoveGreen");
        }
        for (int j = 503; j <= 710; j++)
        {
            dctSprite[j].SetShader("RemoveGreen");
        }
        for (int j = 712; j <= 724; j++)
        {
            dctSprite[j].SetShader("RemoveGreen");
        }
        dctSprite[732].SetShader("RemoveGreen");

        dctSprite[737].SetShader("RemoveGreen");
        dctSprite[738].SetShader("RemoveGreen");
        dctSprite[739].SetShader("RemoveGreen");
        dctSprite[740].SetShader("RemoveGreen");
        dctSprite[741].SetShader("RemoveGreen");

        if (Globals.LDtower == 7)
        {
            // For tower 7, sprites 712–717 are given RemoveBlack after the earlier loop gave them
            // RemoveGreen.
            for (int j = 712; j <= 717; j++)
            {
                dctSprite[j].SetShader("RemoveBlack");
            }
        }
        dctSprite[743].SetShader("RemoveBlack");

        for (int j = 744; j <= 753; j++)
        {
            dctSprite[j].SetShader("RemoveGreen");
        }
        dctSprite[754].SetShader("RemoveWhite");

        //======================================
        //Set global game settings for all levels.
        //======================================
        DirectorSound.GameObject = new GameObject("Sound");
        // A new GameObject named Sound is created each time Start runs and handed to DirectorSound
        // before the tempo and Marvin's protection are set up.
        Functions.SetFrameTempo();
        Marvin.Protection.Init();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Frame methods collect feedback lines into a fresh list on each fixed step, so only this
        // step's lines are joined and shown.
        lstFeedback = new List<string>();

        // A change of frame number runs the new frame's Init method once and then records the
        // frame as current. The Init therefore runs before that frame's first Exit call, within
        // the same step.
        if (Globals.MainGameFrameNrNext != Globals.MainGameFrameNrCurr)
        {
            switch (Globals.MainGameFrameNrNext)
            {
                case 10:
                    InitFrameReadLevel();
                    break;
                case 11:
                    InitFrameFade();
                    break;
                case 12:
                    InitFrameMain();
                    break;
                case 13:
                    InitFramePause();
                    break;
                case 14:
                    InitFrameStageComplete();
                    break;
            }
            Globals.MainGameFrameNrCurr = Globals.MainGameFrameNrNext;
        }

        // The current frame's Exit method runs on every fixed step; a frame number outside 10–14
        // does nothing.
        switch (Globals.MainGameFrameNrCurr)
        {
            case 10:
                ExitFrameReadLevel();
                break;
            case 11:
                ExitFrameFade();
                break;
            case 12:
                ExitFrameMain();
                break;
            case 13:
                ExitFramePause();
                break;
            case 14:
                ExitFrameStageComplete();
                break;
        }

        //Display all the feedback-texts on the screen in one blob.
        if (lstFeedback.Count > 0)
            Functions.SetText("txtFeedback", string.Join("\r\n", lstFeedback));

        //Keyboard shortcut to lower the boss hitpoints.

        if (Input.GetKeyDown(KeyCode.N) && bossData != null)
        {
            // Each fixed step in which the N key goes down takes one hit point; at zero or below,
            // ExitFrameMain treats the boss as dying.
            bossData.hitPoints -= 1;
        }
    }
    #endregion

    //======================================
    //Boss fight end. If boss = dead then nextFrame = Complete.
    //======================================
    public void ExitFrameFade()
    {
        // To end the boss_stage the stay alive timer must be done.
        DirectorSound.playMusicNumber(Functions.Sound.getTowerStageMusic()["memNr"]);

        //======================================
        //Marvin on angel wings or otherwise dies.
        //======================================
        string dies = Marvin.Protection.dies;

        //Default next frame
        int nextFrame = ApprenticeCore.Constants.Marker.Fade;
        // Each fade step moves the blend of the PortraitAlpha overlay by 3 out of 100.
        int blendSpeed = 3;

        // Only one of these branches runs per step, chosen from Marvin.Protection.dies and the
        // clock. Any other dies value leaves nextFrame at Fade, so Marvin simply keeps moving.
        if (Marvin.Protection.dies == "dead")
        {
            //======================================
            // Fade out from maingame to gameover.
            //======================================
            int curBlend = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
            // The overlay blend climbs by 3 per step from wherever it is: from 0 it reads 3, 6, …,
            // 99, and on the next step (102 > 100) it is pinned at 100 and the next frame is
            // chosen.
            if (curBlend + blendSpeed <= 100)
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(curBlend + blendSpeed);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                if (StatusBar.lives < 0)
                {
                    // With no lives left, the music level falls with the blend as 255 − 2.55 ×
                    // blend, reaching about 2.55 at blend 99; otherwise it only drops by the blend
                    // value, down to 156.
                    DirectorSound.setMusicLevel(255 - (2.55 * (curBlend + blendSpeed)));
                }
                else
                {
                    DirectorSound.setMusicLevel(255 - (curBlend + blendSpeed));
                }
            }
            else
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

                // The cleared local dies is written back at the end of the method, so the death
                // branch is not entered again.
                dies = "";
                //======================================
                //Only display gameover.org if marvin has no lives anymore.
                //======================================
                if (StatusBar.lives < 0)
                {
                    // A negative life count means game over; zero lives still reloads the level.
                    Globals.ClearUnusedGlobalsGameOver();
                    nextFrame = ApprenticeCore.Constants.Marker.GameOver;
                }
                else
                {
                    nextFrame = ApprenticeCore.Constants.Marker.Reload;
                }
            }
        }
        else if (StatusBar.nrSeconds <= 0)
        {
            // frameProgress counts the steps of the time-up sequence: steps 1–14 slide the text
            // in, 15–59 hold it centred, 60–75 slide it out, and from step 61 the overlay fades.
            frameProgress += 1;
            if (frameProgress <= 75)
            {
                //======================================
                // Display times up here
                //======================================
                decimal timesUpLocY = Globals.movieHeight + 25;
                if (frameProgress >= 0 && frameProgress < 15)
                {
                    // Cubing a negative offset places the text above centre: frameProgress 1 gives
                    // (1 − 15)³ / 25 = −109.76, and frameProgress 14 gives −0.04.
                    timesUpLocY = (Globals.movieHeight / 2) + ((decimal)Math.Pow(frameProgress - (15), 3) / 25);
                }
                else if (frameProgress >= 15 && frameProgress < 60)
                {
                    timesUpLocY = (Globals.movieHeight / 2);
                }
                else if (frameProgress >= 60 && frameProgress <= 75)
                {
                    // Leaving mirrors entering: frameProgress 75 gives 15³ / 25 = 135 below
                    // centre.
                    timesUpLocY = (Globals.movieHeight / 2) + ((decimal)Math.Pow(frameProgress - (60), 3) / 25);
                }

                dctSprite[712].SetBlend(100);
                dctSprite[712].SetVisibility(true);
                dctSprite[712].SetMember(80, 1);
                dctSprite[712].SetLoc(Globals.movieWidth / 2, timesUpLocY);
            }

            // The fade starts before the text has finished sliding out.
            if (frameProgress > 60)
            {
                int curBlend = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                if (curBlend + blendSpeed <= 100)
                {
                    dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(curBlend + blendSpeed);
                    dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                    dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                    // Tower 7 and game over fade the music fully, while an ordinary time-out only
                    // lowers it by the blend value.
                    if (Globals.LDtower == 7)
                    {
                        DirectorSound.setMusicLevel(255 - (2.55 * (curBlend + blendSpeed)));
                    }
                    else if (StatusBar.lives < 0)
                    {
                        DirectorSound.setMusicLevel(255 - (2.55 * (curBlend + blendSpeed)));
                    }
                    else
                    {
                        DirectorSound.setMusicLevel(255 - (curBlend + blendSpeed));
                    }
                }
                else
                {
                    if (Globals.LDtower == 7)
                    {
                        // After surviving the tower 7 clock, the next tower is LDstage + 1 at
                        // stage 1; for example, LDstage 3 leads to tower 4, stage 1. The game then
                        // goes to the Init marker.
                        Globals.LDtower = Globals.LDstage + 1;
                        Globals.LDstage = 1;
                        Globals.ClearUnusedGlobalsBossStage();
                        //Stop the music, since we do not longer use this music file and won't continue later.
                        DirectorSound.stopMusic();
                        nextFrame = ApprenticeCore.Constants.Marker.Init;
                    }
                    else
                    {
                        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
                        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                        dies = "";
                        // frameProgress is reset so the next time-up sequence starts again from
                        // step 1.
                        frameProgress = 0;

                        //======================================
                        //Only display gameover.org if marvin has no lives anymore.
                        //======================================
                        if (StatusBar.lives < 0)
                        {
                            Globals.ClearUnusedGlobalsGameOver();
                            nextFrame = ApprenticeCore.Constants.Marker.GameOver;
                        }
                        else
                        {
                            nextFrame = ApprenticeCore.Constants.Marker.Reload;
                        }
                    }
                }
            }
        }
        else if (Marvin.Protection.dies == "quit")
        {
            //======================================
            // Fade out from maingame to gameover.
            //======================================
            int curBlend = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
            // Quitting fades the music with the blend and ends in GameOver whatever the life
            // count.
            if (curBlend + blendSpeed <= 100)
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(curBlend + blendSpeed);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                DirectorSound.setMusicLevel(255 - (2.55 * (curBlend + blendSpeed)));
            }
            else
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                dies = "";
                Globals.ClearUnusedGlobalsGameOver();
                nextFrame = ApprenticeCore.Constants.Marker.GameOver;
            }
        }
        else if (Marvin.Protection.dies == "")
        {
            //======================================
            // Fade in into the maingame.
            //======================================
            if (Globals.levelFrameCount <= (100 / blendSpeed))
            {
                // The fade-in uses levelFrameCount rather than the current blend: blend = 100 − 3
                // × count while count ≤ 33 (100 / 3 in integers). So count 10 gives 70, count 33
                // gives 1, and after that the blend is 0.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (Globals.levelFrameCount * blendSpeed));
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
                // The music rises from 155 in the same steps, reaching 254 at count 33.
                DirectorSound.setMusicLevel(155 + (Globals.levelFrameCount * blendSpeed));
            }
            else
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(0);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
            }

            //======================================
            // Display level number here
            //======================================
            int playTime = 95;
            // The level text (member 75 on sprite 712) sits below the screen at movieHeight + 25
            // until count 20. It slides in over counts 20–34, holds centred over 35–79 and slides
            // out over 80–95.
            if (Globals.levelFrameCount <= playTime)
            {
                decimal levelTextLocY = Globals.movieHeight + 25;
                if (Globals.levelFrameCount >= 20 && Globals.levelFrameCount < 35)
                {
                    // Example: count 20 gives (20 − 35)³ / 25 = −135, well above centre.
                    levelTextLocY = (Globals.movieHeight / 2) + (decimal)Math.Pow(Globals.levelFrameCount - 35, 3) / 25;
                }
                else if (Globals.levelFrameCount >= 35 && Globals.levelFrameCount < 80)
                {
                    levelTextLocY = (Globals.movieHeight / 2);
                }
                else if (Globals.levelFrameCount >= 80 && Globals.levelFrameCount <= playTime)
                {
                    levelTextLocY = (Globals.movieHeight / 2) + (decimal)Math.Pow(Globals.levelFrameCount - 80, 3) / 25;
                    // isSticky is cleared while the text leaves, so Marvin is released during the
                    // last 16 steps of the intro.
                    Marvin.Move.isSticky = false;
                }

                dctSprite[712].SetBlend(100);
                dctSprite[712].SetVisibility(true);
                dctSprite[712].SetMember(75, 1);
                dctSprite[712].SetLoc(Globals.movieWidth / 2, levelTextLocY);
            }
            else
            {
                // After count 95 the overlay and the text are hidden and the game goes to the
                // Normal frame.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(0);
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(false);
                dctSprite[712].SetVisibility(false);
                nextFrame = ApprenticeCore.Constants.Marker.Normal;
            }
        }

        // Marvin moves and the screen scrolls, with the same clamps as ExitFrameMain, only on
        // steps that stay in Fade; the step that leaves Fade does not move him.
        if (nextFrame == ApprenticeCore.Constants.Marker.Fade)
        {
            moveMarvin();
            animateMarvin();

            //======================================
            //Move game screen also for boss-stages.
            //======================================
            scrollY = ((int)Marvin.Move.locY) - (Globals.movieHeight / 2) + 13 + 30;
            scrollY = Math.Max(0, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
            //Tower 1-6 Stage 4 == Boss_stage
            if (Globals.LDtower < 7 && Globals.LDstage == 4)
            {
                scrollY = 0;
            }
            else if (Globals.LDtower == 7)
            {
                scrollY = Math.Max(20, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
            }
            setScreen();
        }

        //Restore marvin dies, to the computed value.
        Marvin.Protection.dies = dies;

        // Staying in Fade makes no frame call.
        if (nextFrame != ApprenticeCore.Constants.Marker.Fade) Functions.GotoFrame(nextFrame);
    }
    #region ExitFrame functions
    //======================================
    //Count down one second each time the clock time changes.
    //======================================
    public void setStatusBar()
    {
        // theTime holds the wall-clock time of the last tick as HH:mm:ss. An empty value is filled
        // from the current time, so the first call does not count down.
        if (string.IsNullOrEmpty(theTime))
        {
            theTime = DateTime.Now.ToString("HH:mm:ss");
        }
        string currentTime = DateTime.Now.ToString("HH:mm:ss");
        // One second is removed whenever the clock text changes, however long ago the last change
        // was; a gap of several seconds between calls still costs only one second.
        if (!theTime.Equals(currentTime))
        {
            removeNrSeconds(1);
            theTime = currentTime;
        }
    }
    //======================================
    //One more life for the player.
    //======================================
    public void addLife()
    {
        StatusBar.lives += 1;
        showLives();
    }
    /// <summary>
    /// removeLife can push lives below zero, and ExitFrameFade reads a negative count as game over.
    /// </summary>
    public void removeLife()
    {
        StatusBar.lives -= 1;
        showLives();
    }
    public void showLives()
    {
        //Not in level 7
        if (Globals.LDtower < 7)
        {
            // The lives digit is clamped to 0–9 and shown as member 41 + lives, so 3 lives gives
            // member 44; tower 7 has no lives display.
            int lives = Math.Max(0, Math.Min(StatusBar.lives, 9));
            dctSprite[732].SetMember(41 + lives, 0);
        }
    }
    //======================================
    //Add a key to the player's inventory.
    //======================================
    public void addKey(string color)
    {
        // Yellow, red, purple and green fill slots 0–3; any other string changes nothing but still
        // redraws the keys.
        if ("yellow" == color)
        {
            StatusBar.keys[0] = 1;
        }
        else if ("red" == color)
        {
            StatusBar.keys[1] = 1;
        }
        else if ("purple" == color)
        {
            StatusBar.keys[2] = 1;
        }
        else if ("green" == color)
        {
            StatusBar.keys[3] = 1;
        }
        showKeys();
    }
    //======================================
    //Remove a key into the player's inventory.
    //======================================
    public void removeKey(string color)
    {
        //Check if the level has to lose its keys.
        if (Globals.LDloseKey)
        {
            // Keys are only taken away when the level's LDloseKey is set; the display is redrawn
            // either way.
            if ("yellow" == color)
            {
                StatusBar.keys[0] = 0;
            }
            else if ("red" == color)
            {
                StatusBar.keys[1] = 0;
            }
            else if ("purple" == color)
            {
                StatusBar.keys[2] = 0;
            }
            else if ("green" == color)
            {
                StatusBar.keys[3] = 0;
            }
        }
        showKeys();
    }
    //======================================
    //Show keys for each level.
    //======================================
    public void showKeys()
    {
        //Not in level 7
        if (Globals.LDtower < 7)
        {
            for (int i = 0; i <= 3; i++)
            {
                // Each slot's member is set on every call, and only slots holding 1 are made
                // visible.
                dctSprite[733 + i].SetMember(51 + (4 * (Globals.LDtower - 1)) + i, 0);
                if (StatusBar.keys[i] == 1)
                {
                    dctSprite[733 + i].SetVisibility(true);
                }
                else
                {
                    dctSprite[733 + i].SetVisibility(false);
                }
            }
        }
    }
    public void saveNrSeconds()
    {
        // Keeps a copy of the countdown for loadNrSeconds to restore.
        StatusBar.timeNrSecondsFlag = StatusBar.nrSeconds;
    }
    /// <summary>
    /// Restores the count kept by saveNrSeconds and redraws it; without an earlier save it uses
    /// whatever timeNrSecondsFlag holds.
    /// </summary>
    public void loadNrSeconds()
    {
        StatusBar.nrSeconds = StatusBar.timeNrSecondsFlag;
        showTime();
    }
    public void setNrSeconds(int nrSeconds)
    {
        StatusBar.nrSeconds = nrSeconds;
        showTime();
    }
    public void addNrSeconds(int nrSeconds)
    {
        StatusBar.nrSeconds += nrSeconds;
        showTime();
    }
    public void removeNrSeconds(int nrSeconds)
    {
        // A count pushed below zero is stored but not drawn, so the display keeps its last value,
        // which is 0 when counting down one second at a time.
        StatusBar.nrSeconds -= nrSeconds;
        if (StatusBar.nrSeconds >= 0)
        {
            showTime();
        }
    }
    public void showTime()
    {
        //Not in level 7
        if (Globals.LDtower < 7)
        {
            // Towers 1–6 show minutes and two seconds digits from a count clamped to 0–599.
            // Example: 125 gives ones 5 (sprite 739, member 46), then 12 % 6 = 0 tens of seconds
            // (sprite 738, member 41), then 2 minutes (sprite 737, member 43), which reads 2:05.
            int nrSeconds = Math.Max(0, Math.Min(StatusBar.nrSeconds, 599));
            int remainderSec = nrSeconds % 10;
            dctSprite[739].SetMember(41 + remainderSec, 0);
            nrSeconds = (nrSeconds - remainderSec)/10;

            int remainderMin = nrSeconds % 6;
            dctSprite[738].SetMember(41 + remainderMin, 0);
            nrSeconds = (nrSeconds - remainderMin) / 6;

            int remainderMin10 = nrSeconds % 10;
            dctSprite[737].SetMember(41 + remainderMin10, 0);
            return;
        }
        else
        {
            // Tower 7 shows two digits from a count clamped to 0–59, using members 31 + digit: 47
            // puts member 38 on sprite 747 and member 35 on sprite 746.
            int nrSeconds = Math.Max(0, Math.Min(StatusBar.nrSeconds, 59));
            int remainderSec = nrSeconds % 10;
            dctSprite[747].SetMember(31 + remainderSec, 0);
            nrSeconds = (nrSeconds - remainderSec) / 10;

            int remainderMinOne = nrSeconds % 6;
            dctSprite[746].SetMember(31 + remainderMinOne, 0);
            return;
        }
    }
    //======================================
    //Points for the player.
    //======================================
    public void addPoints(int nrPoints)
    {
        StatusBar.points += nrPoints;
        showPoints();
    }
    public void showPoints()
    {
        // Points are clamped to 0–999999 and written one digit per step, from sprite 731 (ones)
        // down to 726, as member 31 + digit. For 1234 this gives members 35, 34, 33 and 32, then
        // 31 on sprites 727 and 726.
        int points = Math.Max(0, Math.Min(ApprenticeCore.StatusBar.points, 999999));
        int remainder = 0;
        for (var k = 0; k <= 5; k++)
        {
            remainder = points % 10;
            dctSprite[731 - k].SetMember(31 + remainder, 0);
            points = (points - remainder) / 10;
        }
    }
    //======================================
    //Coins for the player.
    //======================================
    public void addCoins(int nrCoins)
    {
        StatusBar.coins += nrCoins;
        showCoins();
    }
    public void removeAllCoins()
    {
        StatusBar.coins = 0;
        showCoins();
    }
    public void showCoins()
    {
        // Coins are clamped to 0–99 and written as two digits, ones first. Towers 1–6 use sprites
        // 741 and 740 with member 41 + digit, and tower 7 uses sprites 745 and 744 with member 91
        // + digit. Example: 37 coins puts member 48 on sprite 741 and member 44 on sprite 740.
        int coins = Math.Max(0, Math.Min(StatusBar.coins, 99));
        int remainder = 0;
        if (Globals.LDtower < 7)
        {
            for (var k = 0; k <= 1; k++)
            {
                remainder = coins % 10;
                dctSprite[741 - k].SetMember(41 + remainder, 0);
                coins = (coins - remainder) / 10;
            }
            return;
        }
        else
        {
            for (var k = 0; k <= 1; k++)
            {
                remainder = coins % 10;
                dctSprite[745 - k].SetMember(91 + remainder, 0);
                coins = (coins - remainder) / 10;
            }
            return;
        }
    }
    //======================================
    //MAGIC keys
    //======================================
    public void addMagic(string letter)
    {
        if ("M" == letter)
        {
            StatusBar.MAGIC[0] = 1;
        }
        else if ("A" == letter)
        {
            StatusBar.MAGIC[1] = 1;
        }
        else if ("G" == letter)
        {
            StatusBar.MAGIC[2] = 1;
        }
        else if ("I" == letter)
        {
            StatusBar.MAGIC[3] = 1;
        }
        else if ("C" == letter)
        {
            StatusBar.MAGIC[4] = 1;
        }
        showMagic();
    }
    public void showMagic()
    {
        // Sprite 748 + k shows slot k at full blend and is visible only when that slot holds 1.
        for (var k = 748; k <= 752; k++)
        {
            dctSprite[k].SetBlend(100);
            dctSprite[k].SetVisibility((StatusBar.MAGIC[k - 748] == 1));
        }
    }
    #endregion
}
