/*
 * Plays a frame-counted intro cartoon chosen by Globals.LDtower, then hands control to the map
 * marker. Start clamps the tower number, extracts data files, builds the DirectorObject sprites in
 * dctSprite and creates the sound object. Each FixedUpdate then bumps introFrameCount and lets
 * showIntroSequence dispatch to the per-tower routine, which poses sprites by frame ranges and
 * returns either the intro marker or the map marker. Ping-pong and one-shot sprite animations keep
 * their step state in dctIntroItems, which the routines rebuild at scene changes. A button press
 * starts a 100-step fade and music ramp that ends on the map whatever the cartoon is doing.
 */
using UnityEngine;
using System.Collections.Generic;
using ApprenticeCore;

using System;

/// <summary>
/// All intro state lives on this one MonoBehaviour: the frame counter, the skip counter, the sprite
/// table and the animation table are read and written by both FixedUpdate and the showIntro
/// routines.
/// </summary>
public  class IntroSequence : MonoBehaviour
{
    /// <summary>
    /// Counts FixedUpdate calls since the intro started; every scene boundary in the showIntro
    /// routines is tested against it, and frame 1 triggers the reset block in FixedUpdate.
    /// </summary>
    public int introFrameCount;
    public ExtractFilesData extractFilesData;
    /// <summary>
    /// Per-sprite animation state keyed by the same numbers as dctSprite; the routines replace it
    /// at scene starts so keys from an earlier scene do not remain, and index it directly, so a key
    /// must be added before the first frame that reads it.
    /// </summary>
    public Dictionary<int, IntroItem> dctIntroItems;

    void Start()
    {
        // Clamps the tower number to at least 1, so 0 or a negative value plays tower 1's intro
        // and builds the intro1.dat name; values above 6 are left as they are and later make
        // showIntroSequence return the map marker.
        Globals.LDtower = System.Math.Max(1, Globals.LDtower);
        //value of N in introN.dat determines what self-running tower was entered, and should therefore be played. 
        IList<string> lstFiles = new List<string>();
        // The tower number is concatenated into the file name, so tower 2 asks for intro2.dat;
        // both calls share lstFiles through ref.
        Library.Extract("intro" + Globals.LDtower + ".dat", ref lstFiles);
        Library.Extract("track23.cda", ref lstFiles);

        // Anything in lstFiles after both extractions is shown one name per line in the feedback
        // text; an empty list leaves that text untouched.
        if (lstFiles.Count > 0)
        {
            Functions.SetText("txtFeedback", string.Join("\r\n", lstFiles));
        }
        // Resets both counters so FixedUpdate starts with no skip in progress and its first
        // increment yields frame 1.
        skipFrameNr = -1;
        introFrameCount = 0;

        // Sprite numbers to create: 754, the overlay used for fades, and channels 1 to 20 that the
        // cartoons pose; the numbers must be distinct, because Dictionary.Add throws on a repeated
        // key.
        IList<int> lstObjects = new List<int>();
        lstObjects.Add(754);
        lstObjects.Add(ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha);
        for (int i = 1; i <= 20; i++)
        {
            lstObjects.Add(i);
        }
        // Each number gets one GameObject wrapped in a DirectorObject, and all later code reaches
        // sprites only through dctSprite by these keys.
        foreach (int n in lstObjects)
        {
            GameObject gobj = Functions.CreateGameObject(n);
            this.dctSprite.Add(n, new DirectorObject(gobj, ""));
        }

        dctSprite[1].SetMember(26, 1);
        dctSprite[754].SetMember(29, 1);
        // Channels 1 to 20 all get RemoveGreen and 754 gets RemoveWhite; the overlay keeps
        // whatever shader it was created with.
        for (int i = 1; i <= 20; i++)
        {
            dctSprite[i].SetShader("RemoveGreen");
        }
        dctSprite[754].SetShader("RemoveWhite");

        //create the game object
        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();

    }

    /// <summary>
    /// -1 means no skip in progress; 1 to 100 are the steps of the skip fade, and 101 makes the
    /// following FixedUpdate jump to the map.
    /// </summary>
    public int skipFrameNr = -1;
    /// <summary>
    /// Filled once in Start and indexed directly everywhere else, so asking for a key that was
    /// never added throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, DirectorObject> dctSprite
        = new Dictionary<int, DirectorObject>();

    /// <summary>
    /// Shared generator for the rest times of the ping-pong animations; Next(1, 3) returns 1 or 2,
    /// giving rests of 50 or 100 frames.
    /// </summary>
    public System.Random rand = new System.Random();

    void FixedUpdate()
    {
        // One intro frame per fixed step; the whole timeline runs on this count, so the sequence
        // speed follows the fixed timestep rather than the render rate.
        introFrameCount++;
        int nextFrame;
        // Frame 1 resets shared state before dispatch: it hides the 20 cartoon channels and puts
        // the overlay at full blend 100, so every intro starts covered and fades in from there.
        if (introFrameCount == 1)
        {
            //White, big-lettered sign in the middle of the page saying "Welcome to Lingdrick"
            for (int i = 1; i <= 20; i++)
            {
                dctSprite[i].SetVisibility(false);
            }
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
            dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
            // A fresh table here means the routine called just below sees no items left from an
            // earlier run.
            dctIntroItems = new Dictionary<int, IntroItem>();
        }

        // The routine runs before the skip logic, so a blend it sets this frame is the value
        // GetBlend returns to the ramp below.
        nextFrame = this.showIntroSequence();

        bool blnKeyPressed = false;
        bool blnContinue = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonOne);
        bool blnNoIntro = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonTwo);
        bool blnSkip = Input.GetKey(ApprenticeCore.Constants.Keys.ButtonThree);
        // All three buttons have the same effect here: any of them starts the skip ramp, and only
        // when no ramp is already running.
        blnKeyPressed = blnNoIntro || blnContinue || blnSkip;
        if (blnKeyPressed && skipFrameNr == -1)
        {
            skipFrameNr = 1;
        }
        if (skipFrameNr != -1)
        {
            // Each ramp step raises the overlay to at least skipFrameNr * 2 without lowering a
            // higher blend the cartoon already set, and lowers the music by 2.55 per step: step 50
            // gives a blend of at least 100 and level 127.5, step 100 gives level 0.
            if (skipFrameNr > 0 && skipFrameNr <= 100)
            {
                int nBlend = dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr * 2, nBlend));
                DirectorSound.setMusicLevel(255 - 2.55 * skipFrameNr);
                skipFrameNr++;
            }
            else if (skipFrameNr > 100)
            {
                // The press frame handles step 1 and the ramp covers 100 calls; the 101st call
                // lands here, clears the ramp and replaces whatever marker the cartoon returned
                // with the map.
                skipFrameNr = -1;
                nextFrame = ApprenticeCore.Constants.Marker.Map;
            }
        }
        // Only a marker other than the intro one moves the playhead; the intro marker means stay
        // and keep counting.
        if (nextFrame != ApprenticeCore.Constants.Marker.Intro)
        {
            Functions.GotoFrame(nextFrame);
        }
    }



    /// <summary>
    /// Maps tower numbers 1 to 6 to their routines; any other value returns the map marker at once,
    /// so FixedUpdate leaves the intro on its first frame.
    /// </summary>
    public int showIntroSequence()
    {
        switch (Globals.LDtower)
        {
            case 1:
                return showIntro_1();
            case 2:
                return showIntro_2();
            case 3:
                return showIntro_3();
            case 4:
                return showIntro_4();
            case 5:
                return showIntro_5();
            case 6:
                return showIntro_6();
        }
        return ApprenticeCore.Constants.Marker.Map;
    }


    /// <summary>
    /// Tower 1 runs two scenes on one timeline: frames 1 and 2 set up the first, frames 3 to 1775
    /// animate it with a fade in and a fade out, frame 1776 sets up the second, frames 1777 to 2230
    /// animate it, and any later frame stops the music and returns the map marker.
    /// </summary>
    private int showIntro_1()
    {
        // Frame 1 gives all 20 channels a placeholder member and starts music 108 at full level;
        // the FixedUpdate reset has already run for this frame.
        if (introFrameCount == 1)
        {
            for (int i = 1; i <= 20; i++)
            {
                dctSprite[i].SetMember(111, 11);
            }
            //Football Announcer is yelling, about to serve balls at LingDrick
            DirectorSound.playMusicNumber(108);
            DirectorSound.setMusicLevel(255);
            dctIntroItems = new Dictionary<int, IntroItem>();
        }
        else if (introFrameCount == 2)
        {
            //Football announcer
            dctSprite[1].SetMember(111, 0);
            dctSprite[1].SetVisibility(true);
            dctSprite[1].SetLoc(192, 140);
            //Panning stadium
            dctSprite[2].SetVisibility(true);
            dctSprite[2].SetLoc(302, 176);
            //Camera LingDrick
            dctSprite[3].SetMember(121, 0);
            dctSprite[3].SetVisibility(true);
            dctSprite[3].SetLoc(143, 119);
            //Lingdrick base
            dctSprite[4].SetMember(128, 0);
            dctSprite[4].SetVisibility(true);
            dctSprite[4].SetLoc(180, 106);
            //Lingdrick running left hand
            dctSprite[5].SetVisibility(true);
            dctSprite[5].SetLoc(168, 135);
            // Sprite 5 gets a ping-pong item over members 122 to 127, starting at rest with Delay
            // 0 so it steps on its first update.
            IntroItem item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.MemberNr = 122;
            dctIntroItems.Add(5, item);
            //Lingdrick winking
            dctSprite[6].SetVisibility(true);
            dctSprite[6].SetLoc(136, 140);
            //Lingdrick looking left
            dctSprite[7].SetVisibility(true);
            dctSprite[7].SetMember(132, 0);
            dctSprite[7].SetLoc(229, 84);
            // Sprite 8 gets no member here; it is set from its item on every animated frame.
            dctSprite[8].SetVisibility(true);
            dctSprite[8].SetLoc(223, 108);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.MemberNr = 133;
            dctIntroItems.Add(8, item);
        }
        else if (introFrameCount > 1 && introFrameCount <= 1775)
        {
            if (introFrameCount <= 50) //fade from white to transparent
            {
                // Blend is 100 - 2 * frame: frame 3 gives 94, frame 25 gives 50 and frame 50 gives
                // 0, after which the overlay is left at 0.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - introFrameCount * 2);
            }
            // Integer division holds each member for 5 frames and % 12 cycles through 181 to 192;
            // frame 63 gives 63 / 5 = 12, 12 % 12 = 0, member 181.
            dctSprite[2].SetMember(181 + (introFrameCount / 5 % 12), 0); //Panning Cadre

            if (introFrameCount > 1000 && introFrameCount <= 1050) //LD Base Cartoon
            {
                // Steps a member every 16 frames: frame 1001 gives 128, 1016 gives 129 and 1048
                // gives 131; after 1050 sprite 4 keeps 131.
                dctSprite[4].SetMember(128 + (introFrameCount - 1000) / 16, 0);
            }

            // LD running left hand
            IntroItem ii = dctIntroItems[5];
            // Ping-pong step: once FrameCount reaches Delay the item moves one member every 4
            // frames, turns at 127, and on getting back to 122 rests with Direction 0 for 50 or
            // 100 frames. Starting at 122 with Delay 0 it goes 123, 124 up to 127, then 126 down
            // to 122, then rests; the rest adds Direction 0, so the member holds until the next
            // step flips Direction back to 1.
            ii.FrameCount++;
            if (ii.FrameCount >= ii.Delay)
            {
                ii.FrameCount = 0;
                ii.Delay = 4;
                if (ii.Direction == 0)
                {
                    ii.Direction = 1;
                }
                else if (ii.Direction == 1 && ii.MemberNr == 127)
                {
                    ii.Direction = -1;
                }
                else if (ii.Direction == -1 && ii.MemberNr == 122)
                {
                    ii.Direction = 0;
                    ii.Delay = rand.Next(1, 3) * 50;
                }
                ii.MemberNr += ii.Direction;
            }
            dctSprite[5].SetMember(ii.MemberNr, 0);
            // Multiplying by 10 before dividing by 35 advances the wink about every 3.5 frames
            // through members 113 to 120; frame 35 gives 350 / 35 = 10, 10 % 8 = 2, member 115.
            dctSprite[6].SetMember(113 + (introFrameCount * 10 / 35 % 8), 0); //Lingdrick Winking

            // Lingdrick looking left
            ii = dctIntroItems[8];
            ii.FrameCount++;
            if (ii.FrameCount >= ii.Delay)
            {
                ii.FrameCount = 0;
                ii.Delay = 4;
                if (ii.Direction == 0)
                {
                    ii.Direction = 1;
                }
                else if (ii.Direction == 1 && ii.MemberNr == 138)
                {
                    ii.Direction = -1;
                }
                else if (ii.Direction == -1 && ii.MemberNr == 133)
                {
                    ii.Direction = 0;
                    ii.Delay = rand.Next(1, 3) * 50;
                }
                ii.MemberNr += ii.Direction;
            }
            dctSprite[8].SetMember(ii.MemberNr, 0);


            //Close up of left hand of LD
            if (introFrameCount > 1 && introFrameCount <= 500) //door
            {
                // The close-up changes in fixed windows (2 to 500, 501 to 1000, 1001 to 1225, 1226
                // to 1450, and 1451 on), each with its own position and member, and is made
                // visible again on every frame.
                dctSprite[9].SetLoc(192, 220);
                dctSprite[9].SetMember(176, 0);
                dctSprite[9].SetVisibility(true);
            }
            else if (introFrameCount > 500 && introFrameCount <= 1000) //door and chest
            {
                dctSprite[9].SetLoc(192, 221);
                dctSprite[9].SetMember(177, 0);
                dctSprite[9].SetVisibility(true);
            }
            else if (introFrameCount > 1000 && introFrameCount <= 1225) //grin
            {
                dctSprite[9].SetLoc(214, 162);
                dctSprite[9].SetMember(178, 0);
                dctSprite[9].SetVisibility(true);
            }
            else if (introFrameCount > 1225 && introFrameCount <= 1450) //hook
            {
                dctSprite[9].SetLoc(257, 128);
                dctSprite[9].SetMember(179, 0);
                dctSprite[9].SetVisibility(true);
            }
            else if (introFrameCount > 1450) //mouse hole
            {
                dctSprite[9].SetLoc(196, 158);
                dctSprite[9].SetMember(180, 0);
                dctSprite[9].SetVisibility(true);
            }
            if (introFrameCount >= 1675) //fade to white
            {
                // Blend frame - 1675 rises by one per frame and reaches 100 at frame 1775, the
                // last frame of this scene, so the cut at 1776 happens under a full overlay.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(introFrameCount - 1675);
            }
        }
        else if (introFrameCount == 1776)
        {
            // Frame 1776 sets up the second scene: a new item table, all channels hidden, and
            // ping-pong ranges for sprites 4 to 11, which stay hidden until their entry frame.
            dctIntroItems = new Dictionary<int, IntroItem>();
            //fullscreen backdrop
            for (int i = 1; i <= 20; i++) //clear the screen
            {
                dctSprite[i].SetVisibility(false);
            }
            dctSprite[1].SetVisibility(true);
            dctSprite[1].SetMember(112, 0);
            //Man left using the window rope to get in cartoon
            dctSprite[2].SetVisibility(true);
            dctSprite[2].SetMember(139, 0);
            dctSprite[2].SetLoc(116, 97);
            //Thermometer in coldroom cartoon
            dctSprite[3].SetVisibility(true);
            dctSprite[3].SetMember(193, 0);
            dctSprite[3].SetLoc(210, 132);

            //push window rope before jed
            dctSprite[4].SetLoc(193, 128);
            IntroItem item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 140;
            item.EndMember = 145;
            item.MemberNr = 140;
            dctIntroItems.Add(4, item);

            dctSprite[5].SetLoc(177, 147);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 146;
            item.EndMember = 151;
            item.MemberNr = 146;
            dctIntroItems.Add(5, item);

            dctSprite[6].SetLoc(201, 155);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 152;
            item.EndMember = 157;
            item.MemberNr = 152;
            dctIntroItems.Add(6, item);

            // Sprites 6 and 7 share the range 152 to 157, and sprites 9 and 10 share 164 to 169;
            // each has its own item, so their timing can drift apart after the random rests.
            dctSprite[7].SetLoc(180, 106);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 152;
            item.EndMember = 157;
            item.MemberNr = 152;
            dctIntroItems.Add(7, item);
            dctSprite[8].SetLoc(198, 143);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 158;
            item.EndMember = 163;
            item.MemberNr = 158;
            dctIntroItems.Add(8, item);

            dctSprite[9].SetLoc(181, 133);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 164;
            item.EndMember = 169;
            item.MemberNr = 164;
            dctIntroItems.Add(9, item);
            dctSprite[10].SetLoc(211, 130);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 164;
            item.EndMember = 169;
            item.MemberNr = 164;
            dctIntroItems.Add(10, item);

            dctSprite[11].SetLoc(210, 111);
            item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 0;
            item.StartMember = 170;
            item.EndMember = 175;
            item.MemberNr = 170;
            dctIntroItems.Add(11, item);
        }
        else if (introFrameCount > 1775 && introFrameCount <= 2230)
        {
            // Frame 1776 is handled above, so this branch runs for frames 1777 to 2230; frame 1777
            // gives a blend of 100 - 2 * 2 = 96 and frame 1825 gives 0.
            if (introFrameCount <= 1825) //fade from white
            {
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 1775) * 2);
            }

            //advance Thermometer member
            if (introFrameCount >= 1880 && introFrameCount <= 2000)
            {
                // From 1880 the thermometer is set to member 194 on each frame up to 2000 and
                // keeps it after that.
                dctSprite[3].SetMember(194, 0);

                //start the people falling in one after the other
                for (int i = 4; i <= 11; i++)
                {
                    // Sprite i enters at 1880 + (i - 4) * 15: sprite 4 at 1880, sprite 5 at 1895,
                    // up to sprite 11 at 1985.
                    if (introFrameCount == 1880 + (i - 4) * 15)
                    {
                        dctSprite[i].SetVisibility(true);
                    }
                }
            }
            for (int i = 4; i <= 11; i++)
            {
                // Generic ping-pong using each item's StartMember and EndMember. FrameCount keeps
                // counting while the sprite is hidden, so the first step fires on the frame it
                // becomes visible, and SetMember runs for hidden sprites too.
                IntroItem ii = dctIntroItems[i];
                ii.FrameCount++;
                if (ii.FrameCount >= ii.Delay && dctSprite[i].GetVisibility())
                {
                    ii.FrameCount = 0;
                    ii.Delay = 4;
                    if (ii.Direction == 0)
                    {
                        ii.Direction = 1;
                    }
                    else if (ii.Direction == 1 && ii.MemberNr == ii.EndMember)
                    {
                        ii.Direction = -1;
                    }
                    else if (ii.Direction == -1 && ii.MemberNr == ii.StartMember)
                    {
                        ii.Direction = 0;
                        ii.Delay = rand.Next(1, 3) * 50;
                    }
                    ii.MemberNr += ii.Direction;
                }
                dctSprite[i].SetMember(ii.MemberNr, 0);
            }

            if (introFrameCount >= 2130)
            {
                // The last 100 frames fade the overlay to 100 and the music from 255 to 0; frame
                // 2180 gives blend 50 and level 127.5.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(introFrameCount - 2130);
                DirectorSound.setMusicLevel(255 - 2.55 * (introFrameCount - 2130));
            }
        }
        else
        {
            // A count of -1 and a null table mark the end. If FixedUpdate runs again the count
            // becomes 0, which matches no earlier branch, so this branch keeps returning the map
            // marker.
            introFrameCount = -1;
            dctIntroItems = null;

            //stop music from playing
            DirectorSound.stopMusic();

            return ApprenticeCore.Constants.Marker.Map;
        }
        return ApprenticeCore.Constants.Marker.Intro;
    }

    /// <summary>
    /// Tower 2 runs three scenes: setup on frames 1 and 2, animation on 3 to 1025, setup at 1026,
    /// animation on 1027 to 1475, setup at 1476, animation on 1477 to 2175; from 2176 on it stops
    /// the music and returns the map marker on every call.
    /// </summary>
    private int showIntro_2()
    {
        // '(The Lingdrick background is repeated in all the cartoon backgrounds.)
        if (introFrameCount == 1) //set all color to black
        {
            for (int i = 1; i <= 20; i++)
            {
                dctSprite[i].SetMember(211, 11);
            }
            DirectorSound.playMusicNumber(108);
            DirectorSound.setMusicLevel(255);
            dctIntroItems = new Dictionary<int, IntroItem>();
        }
        else if (introFrameCount == 2) //init all sprites
        {
            //Background (Lingdrick)
            dctSprite[1].SetMember(214, 0);
            dctSprite[1].SetVisibility(true);
            dctSprite[1].SetLoc(192, 140);
            //Dinosaur outside office
            dctSprite[2].SetVisibility(true);
            dctSprite[2].SetLoc(282, 122);
            //Dino's tail and kidney sticking out
            dctSprite[3].SetVisibility(true);
            dctSprite[3].SetLoc(184, 112);
            // Sprite 3's item starts at member 235 with Direction 1 and Delay 0, so unlike the
            // tower 1 items it moves on its very first update.
            IntroItem item = new IntroItem();
            item.Delay = 0;
            item.FrameCount = 0;
            item.Direction = 1;
            item.MemberNr = 235;
            dctIntroItems.Add(3, item);

            dctSprite[4].SetVisibility(false);
            dctSprite[4].SetLoc(186, 70);
            // Items with Play false and MemberNr 1 are one-shot players: member 1 means idle, and
            // setting Play starts one run through a fixed member range.
            item = new IntroItem();
            item.FrameCount = 0;
            item.Play = false;
            item.MemberNr = 1;
            dctIntroItems.Add(4, item);

            //Dino's kidney pain
            dctSprite[5].SetVisibility(true);

            dctSprite[6].SetVisibility(false);
            dctSprite[6].SetLoc(281, 129);
            item = new IntroItem();
            item.FrameCount = 0;
            item.Play = false;
            item.MemberNr = 1;
            dctIntroItems.Add(6, item);

        }
        else if (introFrameCount > 1 && introFrameCount <= 1025)
        {
            if (introFrameCount <= 50) //fade from white
            {
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - introFrameCount * 2);
            }
            // The cleaner cycles through 266 to 269 at 8 frames per member; frame 40 gives 5 % 4 =
            // 1, member 267.
            dctSprite[2].SetMember(266 + ((introFrameCount / 8) % 4), 0); //display window cleaner
            IntroItem ii = dctIntroItems[3];
            // Until frame 650 the dino cycle always runs; after that it runs only while the member
            // is 236 or 237, so it finishes its current swing and stops once back on 235, which
            // hands over to the window branches below.
            if (introFrameCount < 651 || ii.MemberNr == 236 || ii.MemberNr == 237)
            { //if cartoon is still running (dino does not arrive or is still coming)
                // Trace from 235 with Direction 1: it steps to 236; the next step at 236 turns the
                // squeak on and moves to 237 with a 20-frame delay; at 237 it reverses with a
                // 10-frame delay to 236, then 235; at 235 going back it stops for 5 frames, then
                // restarts with Delay 3 towards 236.
                ii.FrameCount++;
                if (ii.FrameCount >= ii.Delay)
                {
                    ii.FrameCount = 0;
                    if (ii.Direction == 0)
                    {
                        ii.Direction = 1;
                        ii.Delay = 3;
                    }
                    else
                    {
                        if (ii.MemberNr == 235 && ii.Direction == -1)
                        {
                            ii.Direction = 0; //stop
                            ii.Delay = 5;
                        }
                        else if (ii.MemberNr == 236 && ii.Direction == 1)
                        {
                            dctIntroItems[4].Play = true; //turn on squeak
                            ii.Delay = 20;
                        }
                        else if (ii.MemberNr == 237 && ii.Direction == 1)
                        {
                            ii.Direction = -1;
                            ii.Delay = 10;
                        }
                    }
                    ii.MemberNr += ii.Direction;
                }
                dctSprite[3].SetMember(ii.MemberNr, 0);

                // While Play is set, the squeak advances every 4 frames from idle to 239, then
                // through 240 to 246, then back to idle and hidden; it is only advanced inside
                // this branch, so it freezes once the dino cycle stops.
                ii = dctIntroItems[4];
                if (ii.Play)
                {
                    ii.FrameCount++;
                    if (ii.FrameCount >= 4)
                    {
                        ii.FrameCount = 0;
                        if (ii.MemberNr == 1)
                        {
                            dctSprite[4].SetVisibility(true);
                            ii.MemberNr = 239;
                        }
                        else if (ii.MemberNr == 246)
                        {
                            ii.Play = false;
                            ii.MemberNr = 1;
                            dctSprite[4].SetVisibility(false);
                        }
                        else
                        {
                            ii.MemberNr++;
                        }
                    }
                }
                dctSprite[4].SetMember(ii.MemberNr, 0);
            }
            else if (introFrameCount >= 659 && introFrameCount <= 674)
            { //dino AT window
                // These window poses sit in the same else chain, so they only show once the dino
                // cycle has settled on 235; from 651 to 658 a settled cycle matches no branch and
                // sprites 3 and 4 stay as they were. Sprite 4 is reused from the squeak for these
                // poses.
                dctSprite[3].SetMember(238, 0);
                dctSprite[4].SetMember(233, 0);
                dctSprite[4].SetLoc(182, 138);
                dctSprite[4].SetVisibility(true);
            }
            else if (introFrameCount > 674 && introFrameCount <= 774)
            {
                dctSprite[4].SetMember(231, 0); //dino AT window
                dctSprite[4].SetLoc(179, 135);
            }
            else if (introFrameCount > 774)
            {
                dctSprite[4].SetMember(232, 0); //dino AT window
            }
            if (introFrameCount > 1 && introFrameCount <= 650)
            {
                // Sprite 5 steps through members 262 to 265 at fixed frames and positions; at 693
                // it hides and starts the hammer one-shot.
                dctSprite[5].SetLoc(251, 113);
                dctSprite[5].SetMember(262, 0); //Dino's kidney pain
            }
            else if (introFrameCount > 650 && introFrameCount <= 662)
            {
                dctSprite[5].SetLoc(269, 124);
                dctSprite[5].SetMember(263, 0); //Dino's kidney pain
            }
            else if (introFrameCount > 662 && introFrameCount <= 680)
            {
                dctSprite[5].SetLoc(282, 109);
                dctSprite[5].SetMember(264, 0); //Dino's kidney pain
            }
            else if (introFrameCount > 680 && introFrameCount <= 692)
            {
                dctSprite[5].SetLoc(281, 106);
                dctSprite[5].SetMember(265, 0); //Dino's kidney pain
            }
            else if (introFrameCount == 693)
            {
                dctSprite[5].SetVisibility(false); //Dino's kidney pain
                dctIntroItems[6].Play = true; //enable hammer
            }

            // The hammer one-shot steps like the squeak but through 247 to 255, 4 frames each:
            // enabled at 693, it shows 247 at 696, reaches 255 at 728 and hides at 732.
            ii = dctIntroItems[6];
            if (ii.Play)
            {
                ii.FrameCount++;
                if (ii.FrameCount >= 4)
                {
                    ii.FrameCount = 0;
                    if (ii.MemberNr == 1)
                    {
                        dctSprite[6].SetVisibility(true);
                        ii.MemberNr = 247;
                    }
                    else if (ii.MemberNr == 255)
                    {
                        ii.Play = false;
                        ii.MemberNr = 1;
                        dctSprite[6].SetVisibility(false);
                    }
                    else
                    {
                        ii.MemberNr++;
                    }
                }
            }
            dctSprite[6].SetMember(ii.MemberNr, 0);

            //Close-up of window rope cleaner LD and Hammer
            if (introFrameCount > 1 && introFrameCount <= 800)
            { //taking hold of window rope
                dctSprite[7].SetLoc(192, 60);
                dctSprite[7].SetMember(256, 0);
                dctSprite[7].SetVisibility(true);
            }
            else if (introFrameCount > 800)
            { //At rope
                dctSprite[7].SetLoc(215, 147);
                dctSprite[7].SetMember(257, 0);
                dctSprite[7].SetVisibility(true);
            }
            if (introFrameCount > 974)
            { //Fades to white
                // Blend (frame - 975) * 2 reaches 100 at 1025, the last frame of the scene.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 975) * 2);
            }
        }
        else if (introFrameCount == 1026)
        {
            // Second scene setup; sprite 2 keeps its cleaner member from the previous frame and is
            // advanced again from 1027.
            dctIntroItems = new Dictionary<int, IntroItem>();
            //Start of self-running cartoon 2
            for (int i = 1; i <= 20; i++)
            { //clear the screen
                dctSprite[i].SetVisibility(false);
            }
            dctSprite[1].SetVisibility(true); //Lingdrick
            dctSprite[2].SetVisibility(true); //Cleaner
            dctSprite[3].SetVisibility(true); //cleaner's hammer
            dctSprite[3].SetLoc(100, 126);
            dctSprite[3].SetMember(215, 0);
            dctSprite[4].SetVisibility(true); //dino's tail and the hammer's victim
            dctSprite[4].SetLoc(184, 112);
            dctSprite[4].SetMember(238, 0);
            dctSprite[5].SetVisibility(true); //Dino behind window
            dctSprite[5].SetLoc(191, 127);
            dctSprite[5].SetMember(234, 0);
        }
        else if (introFrameCount > 1026 && introFrameCount <= 1475)
        {
            if (introFrameCount <= 1126) //fade from white
            {
                // This fade drops by 1 per frame rather than 2, so it takes 100 frames: 1027 gives
                // 99 and 1126 gives 0.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 1026));
            }
            dctSprite[2].SetMember(266 + (introFrameCount / 8) % 4, 0); //Cleaner swinging
            if (introFrameCount > 1026 && introFrameCount <= 1225)
            { //drinking
                dctSprite[6].SetLoc(132, 190);
                dctSprite[6].SetMember(258, 0);
                dctSprite[6].SetVisibility(true);
            }
            else if (introFrameCount > 1225)
            { //tea coming flowing
                dctSprite[6].SetLoc(195, 181);
                dctSprite[6].SetMember(259, 0);
                dctSprite[6].SetVisibility(true);
            }
            if (introFrameCount > 1425) //Fade to white
            {
                // Reaches 100 at 1475, the last frame of this scene.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 1425) * 2);
            }
        }

        else if (introFrameCount == 1476)
        {
            // Third scene setup; only sprite 7 gets an item, a one-shot for the grin.
            dctIntroItems = new Dictionary<int, IntroItem>();
            for (int i = 1; i <= 20; i++) //clear the screen
            {
                dctSprite[i].SetVisibility(false);
            }
            dctSprite[1].SetVisibility(true); //Lingdrick
            dctSprite[2].SetVisibility(true); //Cleaner
            dctSprite[3].SetVisibility(true); //cleaner's hammer
            dctSprite[3].SetLoc(203, 66);
            dctSprite[4].SetVisibility(true); //Dino office
            dctSprite[7].SetVisibility(false); //Hand and mouse
            dctSprite[7].SetLoc(281, 129);
            IntroItem item = new IntroItem();
            item.FrameCount = 0;
            item.Play = false;
            item.MemberNr = 1;
            dctIntroItems.Add(7, item);
        }
        else if (introFrameCount > 1476 && introFrameCount <= 2175)
        {
            if (introFrameCount <= 1526) //fade from white
            {
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (introFrameCount - 1476) * 2);
            }
            dctSprite[2].SetMember(266 + ((introFrameCount / 8) % 4), 0); //Cleaner swinging
            // Frame 1676 falls in neither range, so sprites 3 and 4 keep the members set at 1675
            // for that frame.
            if (introFrameCount > 1476 && introFrameCount <= 1675)
            { //drinking
                dctSprite[3].SetMember(213, 0);
                dctSprite[4].SetMember(218, 0);
                dctSprite[4].SetLoc(213, 123);
            }
            else if (introFrameCount > 1676 && introFrameCount <= 1825)
            { //looking at LD
                dctSprite[3].SetMember(212, 0);
                dctSprite[4].SetMember(217, 0);
                dctSprite[4].SetLoc(225, 129);
            }
            else if (introFrameCount > 1825)
            { //At window in back
                dctSprite[3].SetMember(211, 0);
                dctSprite[4].SetMember(216, 0);
                dctSprite[4].SetLoc(230, 120);
            }

            //Sweat Cartoon
            if (introFrameCount > 1680 && introFrameCount <= 1702)
            {
                dctSprite[5].SetMember(219 + (introFrameCount - 1681) / 2, 0);
                dctSprite[5].SetVisibility(true);
                dctSprite[5].SetLoc(252, 148);
            }
            else if (introFrameCount > 1707 && introFrameCount <= 1729)
            {
                dctSprite[5].SetMember(219 + (introFrameCount - 1708) / 2, 0);
                dctSprite[5].SetVisibility(true);
                dctSprite[5].SetLoc(288, 146);
            }
            else if (introFrameCount > 1734 && introFrameCount <= 1756)
            {
                dctSprite[5].SetMember(219 + (introFrameCount - 1735) / 2, 0);
                dctSprite[5].SetVisibility(true);
                dctSprite[5].SetLoc(278, 131);
            }
            else if (introFrameCount > 1761 && introFrameCount <= 1773)
            {
                dctSprite[5].SetMember(219 + (introFrameCount - 1762) / 2, 0);
                dctSprite[5].SetVisibility(true);
                dctSprite[5].SetLoc(270, 161);
            }
            else
            {
                dctSprite[5].SetVisibility(false);
            }

            //Hammer hits
            if (introFrameCount > 1825 && introFrameCount <= 1900)
            {
                dctSprite[6].SetLoc(282, 155);
                dctSprite[6].SetVisibility(true);
                dctSprite[6].SetMember(230, 0);
            }
            else if (introFrameCount > 1900 && introFrameCount <= 1940)
            {
                // The hammer rises one pixel per frame, from y 154 at 1901 to 115 at 1940.
                dctSprite[6].SetLoc(282, 155 - (introFrameCount - 1900));
            }
            else
            {
                dctSprite[6].SetVisibility(false);
                // Outside 1826 to 1940 the hammer is hidden; at 1941 the grin one-shot on sprite 7
                // starts and plays 247 to 255 in the same 4-frame steps.
                if (introFrameCount == 1941)
                {
                    dctIntroItems[7].Play = true; //enable the mouse hole grin
                }
            }
            IntroItem item = dctIntroItems[7];
            if (item.Play)
            {
                item.FrameCount++;
                if (item.FrameCount >= 4)
                {
                    item.FrameCount = 0;
                    if (item.MemberNr == 1)
                    {
                        dctSprite[7].SetVisibility(true);
                        item.MemberNr = 247;
                    }
                    else if (item.MemberNr == 255)
                    {
                        item.Play = false;
                        item.MemberNr = 1;
                        dctSprite[7].SetVisibility(false);
                    }
                    else
                    {
                        item.MemberNr++;
                    }
                }
            }
            dctSprite[7].SetMember(item.MemberNr, 0);

            //Mouse hole scenes
            if (introFrameCount > 1476 && introFrameCount <= 1675)
            { //mouse entering hole
                dctSprite[8].SetLoc(227, 183);
                dctSprite[8].SetMember(260, 0);
                dctSprite[8].SetVisibility(true);
            }
            else if (introFrameCount > 1825)
            { //Grin
                dctSprite[8].SetLoc(241, 177);
                dctSprite[8].SetMember(261, 0);
                dctSprite[8].SetVisibility(true);
            }
            else
            {
                dctSprite[8].SetVisibility(false);
            }
            if (introFrameCount >= 2075) //fade to white and volume level decrease
            {
                // Over the last 100 frames the blend reaches 100 and the music 0 at 2175.
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(introFrameCount - 2075);
                DirectorSound.setMusicLevel(255 - 2.55 * (introFrameCount - 2075));
            }
        }
        else
        { //End of self-running cartoon 2
            // This branch leaves introFrameCount counting up, so every later call lands here
            // again, stops the music again and returns the map marker.
            DirectorSound.stopMusic();
            return ApprenticeCore.Constants.Marker.Map;
        }
        return ApprenticeCore.Constants.Marker.Intro;
    }

    //Tower 3 - Telephone (with clown)
    private int showIntro_3()
    {
        // Returns the intro marker on every frame, so FixedUpdate never calls GotoFrame for this
        // tower until a button starts the skip ramp; the overlay stays at the full blend set on
        // frame 1.
        return ApprenticeCore.Constants.Marker.Intro;
    }

    //Tower 4 - A bunch of plumbers
    private int showIntro_4()
    {
        // As with tower 3, only the skip ramp in FixedUpdate leaves this intro.
        return ApprenticeCore.Constants.Marker.Intro;
    }

    //Tower 5 - Rookie cop with Trent Gun (Lucky training) 
    private int showIntro_5()
    {
        return ApprenticeCore.Constants.Marker.Intro;
    }

    //Tower 6 - Hijack airplane
    private int showIntro_6()
    {
        // Like towers 3 to 5, this keeps the scene on the intro marker, behind the overlay, until
        // a button is pressed.
        return ApprenticeCore.Constants.Marker.Intro;
    }




}
