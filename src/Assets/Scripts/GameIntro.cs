/*
 * Plays a fixed-timestep scripted intro animation and then hands control to the menu. Start
 * extracts two data files, wraps eleven created game objects in DirectorObject entries keyed by
 * number, gives some of them shaders, and sets up the sound object. Each FixedUpdate advances
 * introFrameCount, then calls showGameIntroSequence, which picks one branch by frame range to set
 * members, locations, visibility and blend, and returns Marker.GameIntro until the script runs
 * out. Pressing any of three buttons starts a 50-tick fade of the portrait sprite and the music,
 * after which the menu is forced. Sprites animated on their own timing keep their state in
 * dctIntroItems, which is rebuilt at several scene boundaries, so each phase reads the keys its
 * boundary frame created.
 */
using System;
using System.Collections.Generic;
using ApprenticeCore;
using static ApprenticeCore.Constants;
using UnityEngine;

public class GameIntro : MonoBehaviour
{
    /// <summary>
    /// -1 means no skip is running. Values 1 to 50 count the fade steps after a button press, and
    /// 51 ends the intro on the next tick.
    /// </summary>
    public int skipFrameNr = -1;
    /// <summary>
    /// Counts FixedUpdate calls. It is incremented before showGameIntroSequence runs, so the first
    /// call sees 1, which is the frame that performs the initial setup.
    /// </summary>
    public int introFrameCount = 0;
    public ExtractFilesData extractFilesData;
    /// <summary>
    /// Keyed by the numbers passed to Functions.CreateGameObject in Start: 754,
    /// SpriteCastNr.PortraitAlpha and 1 through 9. Every lookup in the script assumes these keys
    /// exist.
    /// </summary>
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();
    /// <summary>
    /// Per-phase animation state. It is null until frame 1 creates it, and it is replaced at frames
    /// 1770, 2470, 3170, 3870 and 4720. What a key means (which sprite it drives and its member
    /// range) changes from one phase to the next.
    /// </summary>
    public Dictionary<int, IntroItem> dctIntroItems;
    /// <summary>
    /// Used only to choose random pause lengths in the 2470–3170 and 3170–3870 phases.
    /// </summary>
    public System.Random rand = new System.Random();

    // Use this for initialization
    void Start()
    {
        // Both Extract calls append their failures to this one list through ref, so a single check
        // below covers both files.
        IList<string> extractErrors = new List<string>();

        Library.Extract("int_gfx.dat", ref extractErrors);
        Library.Extract("track2.cda", ref extractErrors);

        //only if errors occured show feedback
        if (extractErrors.Count > 0)
        {
            // Feedback is written only when at least one extraction failed, with the messages
            // joined by CRLF.
            Functions.SetText("txtFeedback", string.Join("\r\n", extractErrors));
        }
        
        // Matches the field initializers: no skip running and the script not started, so the first
        // tick becomes frame 1.
        skipFrameNr = -1;
        introFrameCount = 0;

        //init sprites for different Decors
        IList<int> members = new List<int> { 754, SpriteCastNr.PortraitAlpha };
        // Adds 1 through 9 to the two fixed numbers, giving eleven sprite keys in all.
        for (int i = 1; i <= 9; i++)
        {
            members.Add(i);
        }

        foreach (int mbrNr in members)
        {
            // Each number creates its own game object, which is stored under that same number so
            // the script can address it directly.
            GameObject go = Functions.CreateGameObject(mbrNr);
            dctSprite.Add(mbrNr, new DirectorObject(go, ""));
        }

        // Only sprites 3 through 9 get RemoveGreen. Sprites 1 and 2 keep whatever shader
        // CreateGameObject gave them.
        for (int i = 3; i <= 9; i++)
        {
            dctSprite[i].SetShader("RemoveGreen");
        }

        // Sprite 754 is the only one that uses RemoveWhite.
        dctSprite[754].SetShader("RemoveWhite");

        //create soundobject
        DirectorSound.GameObject = new GameObject("Sound");

        Functions.SetFrameTempo();
    }

    /// <summary>
    /// Uses Unity's fixed timestep, so every frame number in the script is one physics tick rather
    /// than one rendered frame.
    /// </summary>
    void FixedUpdate()
    {
        introFrameCount++;

        // The script step runs before the skip check, so on the tick a button is pressed the
        // animation still advances once.
        int frameReturn = showGameIntroSequence();

        //check key inputs for early skip
        bool button1Pressed = Input.GetKey(Keys.ButtonOne);
        bool button2Pressed = Input.GetKey(Keys.ButtonTwo);
        bool button3Pressed = Input.GetKey(Keys.ButtonThree);

        // Uses non-short-circuit | on the three bools. The skipFrameNr == -1 test stops a held
        // button from restarting a fade that is already running.
        if ((button1Pressed | button2Pressed | button3Pressed) && skipFrameNr == -1)
        {
            skipFrameNr = 1;
        }

        if (skipFrameNr != -1)
        {
            // Example at step 10: the blend becomes max(20, current blend), and the music becomes
            // 255 - 51 = 204. At step 50 the blend reaches 100 and the music reaches 0. Math.Max
            // means the skip never lowers a blend the script has already raised.
            if (skipFrameNr > 0 && skipFrameNr <= 50)
            {
                int blendLevel = dctSprite[SpriteCastNr.PortraitAlpha].GetBlend();

                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr * 2, blendLevel));
                DirectorSound.setMusicLevel(255 - 5.1 * skipFrameNr);

                skipFrameNr++;
            }
            else if (skipFrameNr > 50)
            {
                // Reached on the tick after step 50, when skipFrameNr is 51. Forcing frameReturn
                // to Marker.Menu makes this tick navigate away no matter what the script returned.
                skipFrameNr = -1;
                introFrameCount = -1;
                introFrameCount = 1000;
                frameReturn = Marker.Menu;
            }
        }


        // Navigates only when the script or the skip produced a marker other than
        // Marker.GameIntro. In this file that is always Marker.Menu.
        if (frameReturn != Marker.GameIntro)
        {
            Functions.GotoFrame(frameReturn);
        }
    }

    /// <summary>
    /// An else-if chain of frame ranges that are contiguous from 1 to 5070, so exactly one branch
    /// runs per tick. Setup for the next scene happens on the last frame of a range, and the next
    /// range reads that state. Any count outside the chain goes to the final else.
    /// </summary>
    int showGameIntroSequence()
    {
        // Frame 1: hides sprites 1–9 and shows the two backdrop sprites, with the portrait at
        // blend 100, the top of the 0–100 range every fade here uses.
        if (introFrameCount == 1)
        {
            for (int i = 1; i <= 9; i++)
            {
                dctSprite[i].SetMember(1, 11);
                dctSprite[i].SetVisibility(false);
            }

            dctSprite[754].SetMember(29, 1);
            dctSprite[754].SetVisibility(true);

            dctSprite[SpriteCastNr.PortraitAlpha].SetMember(26, 1);
            dctSprite[SpriteCastNr.PortraitAlpha].SetVisibility(true);
            dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100);

            // The music starts at level 255, the same level the skip and ending fades count down
            // from.
            DirectorSound.playMusicNumber(115);
            DirectorSound.setMusicLevel(255);

            // Created here so that the Add at frame 1420 has a dictionary to use.
            dctIntroItems = new Dictionary<int, IntroItem>();
        }
        else if (introFrameCount == 2)
        {
            // Frame 2 shows sprite 1 and sprite 3 at the same x of 192, with sprite 3 higher on
            // screen.
            dctSprite[1].SetMember(1);
            dctSprite[3].SetMember(10);
            dctSprite[1].SetVisibility(true);
            dctSprite[3].SetVisibility(true);
            dctSprite[1].SetLoc(192, 140);
            dctSprite[3].SetLoc(192, 50);
        }
        else if (introFrameCount > 2 && introFrameCount <= 50)
        {
            // Fades the portrait out by 2 per frame: frame 3 gives 94 and frame 50 gives 0.
            dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - introFrameCount * 2);
        }
        else if ((introFrameCount > 50 && introFrameCount <= 300))
        {
            //picture of Verdens storste Inkludering
            //and dolfin and falling chocolate
        }
        else if (introFrameCount > 300 && introFrameCount <= 400)
        {
            //show san marino text
            dctSprite[3].SetMember(11);
        }
        else if (introFrameCount > 400 && introFrameCount <= 720)
        {
            //show eternal word sprites horizontal moving
            dctSprite[2].SetMember(2);
            // This and the lines below are reapplied every frame of the range. Only the locations
            // actually change.
            dctSprite[2].SetVisibility(true);
            // Both sprites move left 1 unit per frame. At frame 720, sprite 1 is at x = 192 - 320
            // = -128 and sprite 2 is at 512 - 320 = 192, the spot where sprite 1 started.
            dctSprite[1].SetLoc(192 - (introFrameCount - 400), 140);
            dctSprite[2].SetLoc(512 - (introFrameCount - 400), 140);

            // A single-frame text change inside the scroll range.
            if (introFrameCount == 705)
            {
                dctSprite[3].SetMember(12);
            }
        }
        else if ((introFrameCount > 720 && introFrameCount <= 920))
        {
            //dolfin and falling chocolate
        }
        else if (introFrameCount > 920 && introFrameCount <= 995)
        {
            //remove san marino text
            dctSprite[3].SetVisibility(false);
        }
        else if (introFrameCount > 995 && introFrameCount <= 1020)
        {
            //fade eternal word
            dctSprite[1].SetMember(3);
            dctSprite[1].SetLoc(192, 140);
            // Sprite 2 fades by 4 per frame: frame 996 gives 96 and frame 1020 gives 0.
            dctSprite[2].SetBlend(100 - (introFrameCount - 995) * 4);

            // Prepares the three sticker sprites 4–6 hidden, so the next range can blink them one
            // at a time.
            if (introFrameCount == 1020)
            {
                dctSprite[4].SetMember(26);
                dctSprite[5].SetMember(30);
                dctSprite[6].SetMember(28);
                dctSprite[4].SetLoc(207, 187);
                dctSprite[5].SetLoc(244, 209);
                dctSprite[6].SetLoc(275, 181);
                dctSprite[4].SetVisibility(false);
                dctSprite[5].SetVisibility(false);
                dctSprite[6].SetVisibility(false);
                dctSprite[2].SetVisibility(false);
            }
        }
        else if (introFrameCount > 1020 && introFrameCount <= 1370)
        {
            //show three stickers
            dctSprite[3].SetMember(13);
            dctSprite[3].SetVisibility(true);

            // Splits frames 1021–1370 into ten 35-frame slots, numbered 0 to 9. Example: frame
            // 1100 gives 79 / 35 = 2, so sprite 6 is used.
            int stickerNr = (introFrameCount - 1021) / 35;
            // Every slot from 0 to 9 is mapped below, so visibleNr never stays -1 in this range.
            int visibleNr = -1;

            if (stickerNr == 0)
            {
                visibleNr = 4;
            }

            if (stickerNr == 1)
            {
                visibleNr = 5;
            }

            if (stickerNr == 2)
            {
                visibleNr = 6;
            }

            if (stickerNr == 3)
            {
                visibleNr = 5;
            }

            if (stickerNr == 4)
            {
                visibleNr = 5;
            }

            if (stickerNr == 5)
            {
                visibleNr = 4;
            }

            if (stickerNr == 6)
            {
                visibleNr = 6;
            }

            if (stickerNr == 7)
            {
                visibleNr = 4;
            }

            if (stickerNr == 8)
            {
                visibleNr = 5;
            }

            if (stickerNr == 9)
            {
                visibleNr = 4;
            }

            // This is the position within the slot, 0 to 34. The sprite is shown at 0, hidden at
            // 5, shown at 10, hidden at 15, shown at 20 and hidden at 30, giving two short blinks
            // followed by a longer showing. Frame 1100 gives 9, so sprite 6 is hidden.
            int frameNr = (introFrameCount - 1021) - 35 * stickerNr;

            if (frameNr == 0)
            {
                dctSprite[visibleNr].SetVisibility(true);
            }

            if (frameNr == 5)
            {
                dctSprite[visibleNr].SetVisibility(false);
            }

            if (frameNr == 10)
            {
                dctSprite[visibleNr].SetVisibility(true);
            }

            if (frameNr == 15)
            {
                dctSprite[visibleNr].SetVisibility(false);
            }

            if (frameNr == 20)
            {
                dctSprite[visibleNr].SetVisibility(true);
            }

            if (frameNr == 30)
            {
                dctSprite[visibleNr].SetVisibility(false);
            }
        }
        else if (introFrameCount > 1370 && introFrameCount <= 1420)
        {
            //fadein sand marino background
            dctSprite[SpriteCastNr.PortraitAlpha].SetVisibility(true);
            // Fades in by 2 per frame: frame 1371 gives 2 and frame 1420 gives 100.
            dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 1370) * 2);

            if (introFrameCount == 1420)
            {
                dctSprite[1].SetVisibility(true);
                dctSprite[2].SetVisibility(false);
                dctSprite[3].SetVisibility(false);
                dctSprite[4].SetVisibility(false);
                dctSprite[1].SetMember(4);
                dctSprite[2].SetMember(5);
                dctSprite[4].SetMember(46);
                dctSprite[4].SetLoc(273, 156);
                // A Delay of 1000 means the counter cannot trigger a step on its own within this
                // scene. Frames 1580 and 1640 set the Delay to 0 to start one animation cycle each
                // time.
                IntroItem item = new IntroItem();
                item.Delay = 1000;
                item.FrameCount = 0;
                item.Direction = 0;
                item.MemberNr = 46;
                dctIntroItems.Add(1, item);
            }
        }
        else if (introFrameCount > 1420 && introFrameCount <= 1445)
        {
            //fadeout sand marino background
            dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 1420) * 4);

        }
        else if (introFrameCount > 1445 && introFrameCount <= 1520)
        {
        }
        else if (introFrameCount > 1520 && introFrameCount <= 1545)
        {
            // Sprite 2 fades in by 4 per frame, reaching 100 at frame 1545.
            dctSprite[2].SetBlend((introFrameCount - 1520) * 4);
            dctSprite[2].SetVisibility(true);
        }
        else if (introFrameCount > 1545 && introFrameCount <= 1570)
        {
            // Applied on every frame of the range, although only the first frame changes anything.
            dctSprite[1].SetVisibility(false);
            dctSprite[4].SetVisibility(true);
        }
        else if (introFrameCount > 1570 && introFrameCount <= 1745)
        {
            // Steps sprite 4 through members 46 to 53 and back. After a trigger, the first step
            // sets Direction to 1 and shows 47, and each later step comes 3 ticks apart. On 53 the
            // direction flips and 52 is shown in the same step. On reaching 46 while moving down,
            // Direction goes to 0 and Delay to 1000, so the sprite rests on 46 until the next
            // trigger.
            IntroItem item = dctIntroItems[1];

            if (introFrameCount == 1580 || introFrameCount == 1640)
            {
                item.Delay = 0;
            }

            // The counter is reset to 0 and then incremented before the comparison, so a Delay of
            // d gives exactly d ticks between steps.
            item.FrameCount++;
            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                item.Delay = 3;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                }
                else if (item.Direction == 1 && item.MemberNr == 53)
                {
                    item.Direction = -1;
                }
                else if (item.Direction == -1 && item.MemberNr == 46)
                {
                    item.Direction = 0;
                    item.Delay = 1000;
                }

                item.MemberNr += item.Direction;
                dctSprite[4].SetMember(item.MemberNr);
            }
        }
        else if (introFrameCount > 1745 && introFrameCount <= 1770)
        {
            //blend inn + eternal screen
            dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 1745) * 4);

            if (introFrameCount == 1770)
            {
                dctSprite[1].SetMember(6);
                dctSprite[1].SetBlend(100);
                dctSprite[1].SetVisibility(true);
                dctSprite[2].SetVisibility(false);
                dctSprite[3].SetVisibility(true);
                dctSprite[4].SetVisibility(true);
                dctSprite[5].SetVisibility(true);
                dctSprite[6].SetVisibility(true);
                dctSprite[4].SetLoc(197, 115);
                dctSprite[5].SetLoc(258, 127);
                dctSprite[6].SetLoc(81, 167);

                // Item 1 ping-pongs sprite 4 over members 61 to 63. Item 2 is a one-shot sequence
                // from 64 to 71 on sprite 5, started by item 1.
                dctIntroItems = new Dictionary<int, IntroItem>();
                IntroItem item = new IntroItem();
                item.Delay = 0;
                item.FrameCount = 0;
                item.Direction = 1;
                item.MemberNr = 61;
                dctIntroItems.Add(1, item);
                item = new IntroItem();
                item.FrameCount = 0;
                item.Play = false;
                item.MemberNr = 64;
                dctIntroItems.Add(2, item);
            }
        }
        else if (introFrameCount > 1770 && introFrameCount <= 2470)
        {
            if (introFrameCount == 1771)
            {
                dctSprite[3].SetMember(14);
            }

            if (introFrameCount == 2121)
            {
                dctSprite[3].SetMember(15);
            }

            // Fades out over the first 50 frames: frame 1771 gives 98 and frame 1820 gives 0.
            if (introFrameCount <= 1820)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 1770) * 2);
            }

            // Trace from frame 1771: at 61 moving up, no branch matches, so the sprite steps to 62
            // with Delay 0. The next tick, at 62, starts item 2, sets Delay to 20 and steps to 63.
            // After 20 ticks it flips down with Delay 10 and steps to 62. After 10 more it reaches
            // 61. After another 10, Direction becomes 0 with Delay 5. After 5, it goes back up
            // with Delay 3 and steps to 62, and the cycle repeats.
            IntroItem item = dctIntroItems[1];
            item.FrameCount++;

            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                    item.Delay = 3;
                }
                else if (item.MemberNr == 61 && item.Direction == -1)
                {
                    item.Direction = 0;
                    item.Delay = 5;
                }
                else if (item.MemberNr == 62 && item.Direction == 1)
                {
                    dctIntroItems[2].Play = true;
                    item.Delay = 20;
                }
                else if (item.MemberNr == 63 && item.Direction == 1)
                {
                    item.Direction = -1;
                    item.Delay = 10;
                }
                item.MemberNr += item.Direction;
            }

            dctSprite[4].SetMember(item.MemberNr);

            // While Play is set, the member advances every 4 ticks from 64 to 71. On 71 playback
            // stops and the member becomes 1 with sprite 5 hidden. The next time Play is set, 1 is
            // swapped back to 64 and the sprite is shown again.
            item = dctIntroItems[2];

            if (item.Play)
            {
                item.FrameCount++;
                if (item.FrameCount >= 4)
                {
                    item.FrameCount = 0;
                    if (item.MemberNr == 1)
                    {
                        dctSprite[5].SetVisibility(true);
                        item.MemberNr = 64;
                    }
                    else if (item.MemberNr == 71)
                    {
                        item.Play = false;
                        item.MemberNr = 1;
                        dctSprite[5].SetVisibility(false);
                    }
                    else
                    {
                        item.MemberNr++;
                    }
                }
            }

            dctSprite[5].SetMember(item.MemberNr);

            // Cycles members 54 to 60, changing every 5 frames. Example: frame 1800 gives 360 % 7
            // = 3, so member 57.
            dctSprite[6].SetMember(54 + (introFrameCount / 5) % 7);

            if (introFrameCount > 2420)
            {
                // Fades in over the last 50 frames of the range: frame 2421 gives 2 and frame 2470
                // gives 100.
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 2420) * 2);
            }

            if (introFrameCount == 2470)
            {
                // Shows all nine sprites and then hides 2 and 9 again, so the net effect is that 1
                // and 3 through 8 are visible.
                for (int i = 1; i <= 9; i++)
                {
                    dctSprite[i].SetVisibility(true);
                }
                dctSprite[2].SetVisibility(false);
                dctSprite[9].SetVisibility(false);
                dctSprite[1].SetMember(7);
                dctSprite[4].SetMember(72);
                dctSprite[5].SetMember(73);
                dctSprite[9].SetMember(23);
                dctSprite[4].SetLoc(194, 77);
                dctSprite[5].SetLoc(168, 124);
                dctSprite[6].SetLoc(216, 112);
                dctSprite[7].SetLoc(163, 181);
                dctSprite[8].SetLoc(197, 115);
                dctSprite[9].SetLoc(212, 149);
                // Item 1 animates sprite 6 (members 74–76), item 2 animates sprite 7 (members
                // 77–80) and item 3 animates sprite 8 (members 81–86). Item 2 is given no Delay
                // because its step interval is fixed at 7.
                dctIntroItems = new Dictionary<int, IntroItem>();
                item = new IntroItem();
                item.FrameCount = 0;
                item.Delay = 4;
                item.Direction = 1;
                item.MemberNr = 74;
                dctIntroItems.Add(1, item);
                item = new IntroItem();
                item.FrameCount = 0;
                item.Direction = 1;
                item.MemberNr = 77;
                dctIntroItems.Add(2, item);
                item = new IntroItem();
                item.FrameCount = 0;
                item.Delay = 4;
                item.Direction = 1;
                item.MemberNr = 81;
                dctIntroItems.Add(3, item);
            }
        }
        else if (introFrameCount > 2470 && introFrameCount <= 3170)
        {
            if (introFrameCount == 2471)
            {
                dctSprite[3].SetMember(16);
            }

            if (introFrameCount == 2721)
            {
                dctSprite[3].SetVisibility(false);
            }

            // Timeline within the scene: the text hides at 2721, sprite 9 shows 35 frames later at
            // 2756, and 135 frames after that, at 2891, sprite 9 hides and text 17 appears.
            if (introFrameCount == 2721 + 35)
            {
                dctSprite[9].SetVisibility(true);
            }

            if (introFrameCount == 2721 + 35 + 135)
            {
                dctSprite[9].SetVisibility(false);
                dctSprite[3].SetMember(17);
                dctSprite[3].SetVisibility(true);
            }

            if (introFrameCount <= 2470 + 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 2470) * 2);
            }

            // The sprite steps up from 74 to 76 every 6 ticks, flips down with a 9-tick gap, and
            // on reaching 74 pauses for rand.Next(1, 4) * 12 ticks, which is 12, 24 or 36. The
            // pause is also applied to the step that restarts upward, since the Delay is reset to
            // 6 only when a step fires.
            IntroItem item = dctIntroItems[1];
            item.FrameCount++;

            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                item.Delay = 6;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                }
                else if (item.Direction == 1 && item.MemberNr == 76)
                {
                    item.Direction = -1;
                    item.Delay = 9;
                }
                else if (item.Direction == -1 && item.MemberNr == 74)
                {
                    item.Direction = 0;
                    item.Delay = rand.Next(1, 4) * 12;
                }

                item.MemberNr += item.Direction;
            }

            dctSprite[6].SetMember(item.MemberNr);

            // Ping-pongs from 77 to 80 and back every 7 ticks with no pause. Direction flips on 80
            // and on 77, so neither end is repeated.
            item = dctIntroItems[2];
            item.FrameCount++;

            if (item.FrameCount >= 7)
            {
                item.FrameCount = 0;
                if (item.Direction == 1 && item.MemberNr == 80)
                {
                    item.Direction = -1;
                }
                else if (item.Direction == -1 && item.MemberNr == 77)
                {
                    item.Direction = 1;
                }
                item.MemberNr += item.Direction;
            }

            dctSprite[7].SetMember(item.MemberNr);

            // The same pattern as item 1 over members 81 to 86 with 4-tick steps. rand.Next(2, 8)
            // * 25 gives a rest on 81 of 50 to 175 ticks.
            item = dctIntroItems[3];
            item.FrameCount++;

            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                item.Delay = 4;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                }
                else if (item.Direction == 1 && item.MemberNr == 86)
                {
                    item.Direction = -1;
                }
                else if (item.Direction == -1 && item.MemberNr == 81)
                {
                    item.Direction = 0;
                    item.Delay = rand.Next(2, 8) * 25;
                }

                item.MemberNr += item.Direction;
            }

            dctSprite[8].SetMember(item.MemberNr);

            // Fades in over frames 3121 to 3170, reaching 100 at frame 3170.
            if (introFrameCount > 3170 - 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 3120) * 2);
            }

            // The next scene uses one item, which animates sprite 5 from member 88 upward.
            if (introFrameCount == 3170)
            {
                dctSprite[1].SetVisibility(true);
                dctSprite[2].SetVisibility(false);
                dctSprite[3].SetVisibility(true);
                dctSprite[4].SetVisibility(true);
                dctSprite[5].SetVisibility(true);
                dctSprite[6].SetVisibility(false);
                dctSprite[7].SetVisibility(false);
                dctSprite[8].SetVisibility(false);
                dctSprite[1].SetMember(8);
                dctSprite[3].SetMember(18);
                dctSprite[4].SetMember(87);
                dctSprite[5].SetMember(88);
                dctSprite[6].SetMember(22);
                dctSprite[4].SetLoc(223, 149);
                dctSprite[5].SetLoc(282, 171);
                dctSprite[6].SetLoc(254, 194);
                dctIntroItems = new Dictionary<int, IntroItem>();
                item = new IntroItem();
                item.FrameCount = 0;
                item.Delay = 0;
                item.Direction = 1;
                item.MemberNr = 88;
                dctIntroItems.Add(1, item);
            }
        }
        else if (introFrameCount > 3170 && introFrameCount <= 3870)
        {
            // Sprite 6 was given member 22 at frame 3170 and stays hidden until now.
            if (introFrameCount == 3521)
            {
                dctSprite[3].SetVisibility(false);
                dctSprite[6].SetVisibility(true);
            }

            if (introFrameCount <= 3170 + 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 3170) * 2);
            }

            // Runs 88 to 94 and back in 4-tick steps, then rests on 88 for 50 to 175 random ticks
            // before starting again.
            IntroItem item = dctIntroItems[1];
            item.FrameCount++;

            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                item.Delay = 4;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                }
                else if (item.Direction == 1 && item.MemberNr == 94)
                {
                    item.Direction = -1;
                }
                else if (item.Direction == -1 && item.MemberNr == 88)
                {
                    item.Direction = 0;
                    item.Delay = rand.Next(2, 8) * 25;
                }

                item.MemberNr += item.Direction;
            }

            dctSprite[5].SetMember(item.MemberNr);

            // Fades in over frames 3821 to 3870.
            if (introFrameCount > 3870 - 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 3820) * 2);
            }

            if (introFrameCount == 3870)
            {
                dctSprite[1].SetVisibility(true);
                dctSprite[2].SetVisibility(false);
                dctSprite[3].SetVisibility(true);
                dctSprite[4].SetVisibility(false);
                dctSprite[5].SetVisibility(false);
                dctSprite[6].SetVisibility(true);
                dctSprite[7].SetVisibility(true);
                dctSprite[8].SetVisibility(true);
                dctSprite[9].SetVisibility(true);
                dctSprite[1].SetMember(9);
                dctSprite[3].SetMember(19);
                dctSprite[4].SetMember(20);
                dctSprite[5].SetMember(21);
                dctSprite[7].SetMember(31);
                dctSprite[4].SetLoc(223, 182);
                dctSprite[5].SetLoc(180, 182);
                dctSprite[6].SetLoc(232, 97);
                dctSprite[7].SetLoc(178, 116);
                dctSprite[8].SetLoc(227, 134);
                dctSprite[9].SetLoc(151, 159);
                // Emptied because the next scene animates only from the frame count and needs no
                // item state.
                dctIntroItems = new Dictionary<int, IntroItem>();
            }
        }
        else if (introFrameCount > 3870 && introFrameCount <= 3870 + 850)
        {
            // The text hides and sprite 4 appears at 4245. At 4470 sprite 4 gives way to sprite 5.
            if (introFrameCount == 4245)
            {
                dctSprite[3].SetVisibility(false);
                dctSprite[4].SetVisibility(true);
            }
            else if (introFrameCount == 4470)
            {
                dctSprite[4].SetVisibility(false);
                dctSprite[5].SetVisibility(true);
            }

            if (introFrameCount <= 3870 + 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 3870) * 2);
            }

            // Frame-driven loops with no stored state: sprite 6 cycles 95–101 every 5 frames,
            // sprite 8 cycles 32–34 every 20 frames, and sprite 9 cycles 35–45 every 5 frames.
            dctSprite[6].SetMember(95 + (introFrameCount / 5) % 7);
            dctSprite[8].SetMember(32 + (introFrameCount / 20) % 3);
            dctSprite[9].SetMember(35 + (introFrameCount / 5) % 11);

            if (introFrameCount > 4720 - 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 4670) * 2);
            }

            // Rebuilds the same scene and item setup as frame 1770, with text member 24 instead.
            if (introFrameCount == 4720)
            {
                dctSprite[1].SetMember(6);
                dctSprite[3].SetMember(24);
                dctSprite[1].SetVisibility(true);
                dctSprite[2].SetVisibility(false);
                dctSprite[3].SetVisibility(true);
                dctSprite[4].SetVisibility(true);
                dctSprite[5].SetVisibility(true);
                dctSprite[6].SetVisibility(true);
                dctSprite[7].SetVisibility(false);
                dctSprite[8].SetVisibility(false);
                dctSprite[9].SetVisibility(false);
                dctSprite[4].SetLoc(197, 115);
                dctSprite[5].SetLoc(258, 127);
                dctSprite[6].SetLoc(81, 167);
                dctIntroItems = new Dictionary<int, IntroItem>();
                IntroItem item = new IntroItem();
                item.Delay = 0;
                item.FrameCount = 0;
                item.Direction = 1;
                item.MemberNr = 61;
                dctIntroItems.Add(1, item);
                item = new IntroItem();
                item.FrameCount = 0;
                item.Play = false;
                item.MemberNr = 64;
                dctIntroItems.Add(2, item);
            }
        }
        else if (introFrameCount > 4720 && introFrameCount <= 4720 + 350)
        {
            // The final scene runs for frames 4721 to 5070.
            if (introFrameCount <= 4720 + 50)
            {
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 4720) * 2);
            }

            // The same state machine as in the 1771–2470 scene, so the same trace applies.
            IntroItem item = dctIntroItems[1];
            item.FrameCount++;

            if (item.FrameCount >= item.Delay)
            {
                item.FrameCount = 0;
                if (item.Direction == 0)
                {
                    item.Direction = 1;
                    item.Delay = 3;
                }
                else if (item.MemberNr == 61 && item.Direction == -1)
                {
                    item.Direction = 0;
                    item.Delay = 5;
                }
                else if (item.MemberNr == 62 && item.Direction == 1)
                {
                    dctIntroItems[2].Play = true;
                    item.Delay = 20;
                }
                else if (item.MemberNr == 63 && item.Direction == 1)
                {
                    item.Direction = -1;
                    item.Delay = 10;
                }

                item.MemberNr += item.Direction;
            }

            dctSprite[4].SetMember(item.MemberNr);

            // Unlike the earlier copy of this block, the one-shot sequence on sprite 5 advances
            // only while Play is set.
            item = dctIntroItems[2];
            if (item.Play)
            {
                item.FrameCount++;
                if (item.FrameCount >= 4)
                {
                    item.FrameCount = 0;
                    if (item.MemberNr == 1)
                    {
                        dctSprite[5].SetVisibility(true);
                        item.MemberNr = 64;
                    }
                    else if (item.MemberNr == 71)
                    {
                        item.Play = false;
                        item.MemberNr = 1;
                        dctSprite[5].SetVisibility(false);
                    }
                    else
                    {
                        item.MemberNr = item.MemberNr + 1;
                    }
                }
            }

            dctSprite[5].SetMember(item.MemberNr);

            // The same 54–60 cycle as before, changing every 5 frames.
            dctSprite[6].SetMember(54 + (introFrameCount / 5) % 7);

            if (introFrameCount > 4720 + 300)
            {
                // Over the last 50 frames the portrait fades in and the music drops 5.1 per frame:
                // frame 5021 gives 249.9 and frame 5070 gives 255 - 255 = 0. These are the same
                // curves as a button skip.
                dctSprite[SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 5020) * 2);
                DirectorSound.setMusicLevel(255 - (introFrameCount - 5020) * 5.1);
            }
        }
        else
        {
            // Reached for any count past 5070. It stops the music and returns Marker.Menu, which
            // FixedUpdate then passes to Functions.GotoFrame.
            introFrameCount = -1;
            DirectorSound.stopMusic();
            return Marker.Menu;
        }

        return Marker.GameIntro;
    }

}
