/*
 * Runs the credits scene as a frame-counted timeline driven by FixedUpdate. Start creates and
 * positions the sprite set. Each fixed step advances outroFrameCount and calls
 * showCreditsOutroSequence, which fades the portrait overlay, scrolls the decorative items and
 * later swaps to a final image before quitting. createStaticItems builds per-sprite ping-pong
 * animation state that animateStaticItems steps every frame, and createCreditsActions parses
 * library text into lines that doCreditsActions plays one at a time, either flying a sprite that
 * drops letter sprites from the pool 39..290 or scattering those letters away. All of these share
 * dctSprite and the ca* counters, so the two create methods run at frame 0, before the animate and
 * action methods use their results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ApprenticeCore;

public class Credits : MonoBehaviour {

    public ExtractFilesData extractFilesData;

    /// <summary>
    /// -1 while no skip is in progress; once a button is pressed it counts 1..100 through the
    /// fade-out, and the application quits at 101.
    /// </summary>
    public int skipFrameNr = -1;
    /// <summary>
    /// Frame index of the credits timeline; it starts at -1 so the first FixedUpdate raises it to 0
    /// and runs the setup branch of showCreditsOutroSequence.
    /// </summary>
    public int outroFrameCount = -1;
    /// <summary>
    /// Vertical offset subtracted from the decorative items' base Y; 0 until frame 2500, then it
    /// rises toward 470.
    /// </summary>
    public int scrollY = -1;
    /// <summary>
    /// Sprite wrappers keyed by sprite number; every key used later must be one added in Start, or
    /// the indexer throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();
    
    /// <summary>
    /// Shared random source for the idle pauses and the gem frame ranges.
    /// </summary>
    public System.Random rand = new System.Random();

    /// <summary>
    /// Animation state keyed 1..31; keys 1..15 drive sprites 2..16 (in mixed order) and keys 16..31
    /// drive sprites 18..33.
    /// </summary>
    private Dictionary<int, StaticItem> dctStaticItems;
    /// <summary>
    /// One entry per line of the credits text, played in order by doCreditsActions.
    /// </summary>
    private IList<CreditsAction> lstCreditsActions;
    /// <summary>
    /// Frames elapsed in the current credits line; -1 tells doCreditsActions to set up the line at
    /// caReadLine on its next call.
    /// </summary>
    private int caFrameCount = -1;
    /// <summary>
    /// Index of the credits line being played, or -1 when no line plays (before frame 51 and after
    /// the last line).
    /// </summary>
    private int caReadLine = -1;
    /// <summary>
    /// Next free letter sprite in the pool 39..290; letters from consecutive flying lines
    /// accumulate until a scatter line resets it to 39.
    /// </summary>
    private int caCharSpriteNum = -1;
    /// <summary>
    /// Index of the last character handled in the current line, so each character is drawn only
    /// once while the flying sprite passes over it; -1 at the start of each line.
    /// </summary>
    private int caCharNum = -1;
    /// <summary>
    /// State of the flying sprite (sprite 292) for the current line.
    /// </summary>
    private Witch witch;

    void Start () {
        IList<string> filesExtracted = new List<string>();
        // Any entries Library.Extract adds to filesExtracted are joined one per line into the
        // txtFeedback text.
        Library.Extract("cr_gfx.dat", ref filesExtracted);
        Library.Extract("track16.cda", ref filesExtracted);
        if (filesExtracted.Count > 0) {
            //feedback of files to play test team
            Functions.SetText("txtFeedback", string.Join("\r\n", filesExtracted));
        }

        // Reset on each scene load: no skip is active, and the first FixedUpdate brings
        // outroFrameCount to 0.
        skipFrameNr = -1;
        outroFrameCount = -1;

        // Sprite set: 1..16 and 18..33 animated background items, 39..290 the letter pool (252
        // sprites), 292 the flying sprite, and 752, 753 and the portrait overlay.
        IList<int> lstActiveSprites = new List<int>() { 292, 752, 753, Constants.SpriteCastNr.PortraitAlpha };
        for (int i = 1; i <= 16; i++) {
            lstActiveSprites.Add(i);
        }
        for (int i = 18; i <= 33; i++) {
            lstActiveSprites.Add(i);
        }
        for (int i = 39; i <= 290; i++) {
            lstActiveSprites.Add(i);
        }        
        // Each number gets its own GameObject; Dictionary.Add throws on a duplicate, so the list
        // must not repeat a number.
        foreach (int actSpriteNum in lstActiveSprites) {
            GameObject goSprite = Functions.CreateGameObject(actSpriteNum);
            dctSprite.Add(actSpriteNum, new DirectorObject(goSprite, ""));
        }

        //wheel
        dctSprite[1].SetMember(1, 16);
        //character
        dctSprite[2].SetMember(151, 16);
        //damask fleur
        dctSprite[3].SetMember(155, 16);
        //bouquet
        dctSprite[4].SetMember(159, 16);
        //necklace
        dctSprite[5].SetMember(163, 16);
        //haarband
        dctSprite[6].SetMember(167, 16);
        //quil
        dctSprite[7].SetMember(171, 16);
        //unfolded quote
        dctSprite[8].SetMember(178, 16);
        //quote
        dctSprite[9].SetMember(185, 16);
        //quote double
        dctSprite[10].SetMember(192, 16);
        //butterfree
        dctSprite[11].SetMember(199, 16);
        //mirror
        dctSprite[12].SetMember(204, 16);
        //hourglass
        dctSprite[13].SetMember(209, 16);
        //cards
        dctSprite[14].SetMember(214, 16);
        //wand
        dctSprite[15].SetMember(218, 16);
        //bell
        dctSprite[16].SetMember(222, 16);
        //unicorn
        for (int i = 18; i <= 33; i++) {
            // All sixteen sprites 18..33 start on the same member; createStaticItems then gives
            // each its own random frame range.
            dctSprite[i].SetMember(235, 16);
        }
        for (int i = 39; i <= 290; i++) {
            // The letter pool starts on member 2; doCreditsActions assigns the actual letter
            // members.
            dctSprite[i].SetMember(2, 16);
        }
        dctSprite[292].SetMember(101, 16);
        //sprites 752, 753 and 755
        dctSprite[752].SetMember(26, 1);
        dctSprite[753].SetMember(26, 1);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        // These positions double as the base Y values that createStaticItems captures, so moving
        // an item here also moves it during the scroll.
        dctSprite[1].SetLoc(192, 375);
        dctSprite[2].SetLoc(270, 114);
        dctSprite[3].SetLoc(124, 114);
        dctSprite[4].SetLoc(284, 143);
        dctSprite[5].SetLoc(322, 102);
        dctSprite[6].SetLoc(296, 111);
        dctSprite[7].SetLoc(164, 161);
        dctSprite[8].SetLoc(190, 181);
        dctSprite[9].SetLoc(214, 161);
        dctSprite[10].SetLoc(222, 135);
        dctSprite[11].SetLoc(172, 233);
        dctSprite[12].SetLoc(198, 249);
        dctSprite[13].SetLoc(218, 220);
        dctSprite[14].SetLoc(190, 70);
        dctSprite[15].SetLoc(169, 59);
        dctSprite[16].SetLoc(152, 206);
        dctSprite[18].SetLoc(197, 493);
        dctSprite[19].SetLoc(147, 520);
        dctSprite[20].SetLoc(145, 545);
        dctSprite[21].SetLoc(288, 527);
        dctSprite[22].SetLoc(76, 535);
        dctSprite[23].SetLoc(104, 550);
        dctSprite[24].SetLoc(287, 591);
        dctSprite[25].SetLoc(86, 608);
        dctSprite[26].SetLoc(293, 663);
        dctSprite[27].SetLoc(51, 643);
        dctSprite[28].SetLoc(327, 640);
        dctSprite[29].SetLoc(272, 711);
        dctSprite[30].SetLoc(64, 712);
        dctSprite[31].SetLoc(100, 694);
        dctSprite[32].SetLoc(315, 704);
        dctSprite[33].SetLoc(242, 543);
        for (int i = 39; i <= 290; i++) {
            dctSprite[i].SetLoc(192, 140);
        }
        dctSprite[292].SetLoc(192, 140);
        // Sprites 752 and 753 sit 160 pixels beyond the left and right edges of the movie, both at
        // Y 140.
        dctSprite[752].SetLoc(0 - 160, 140);
        dctSprite[753].SetLoc(Globals.movieWidth + 160, 140);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

        for (int i = 39; i <= 290; i++) {
            dctSprite[i].SetShader("RemoveGreen");
        }
        dctSprite[292].SetShader("RemoveGreen");

        //sounds!
        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();
    }

    /// <summary>
    /// Advances the timeline before handling skip, so during a skip the blend set below overrides
    /// whatever showCreditsOutroSequence set this frame.
    /// </summary>
    void FixedUpdate () {
        int nextScriptMarker = Constants.Marker.Credits;

        outroFrameCount++;
        showCreditsOutroSequence();

        bool buttonOne = Input.GetKey(Constants.Keys.ButtonOne);
        bool buttonTwo = Input.GetKey(Constants.Keys.ButtonTwo);
        bool buttonThree = Input.GetKey(Constants.Keys.ButtonThree);
        // Only the first press starts the skip; further presses while skipFrameNr is set are
        // ignored.
        if ((buttonOne || buttonTwo || buttonThree) && skipFrameNr == -1) {
            skipFrameNr = 1;
        }
        if (skipFrameNr != -1) {
            if (skipFrameNr > 0 && skipFrameNr <= 100) {
                int currBlend = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                // Math.Max keeps the overlay blend from dropping: at skip frame 10 with a current
                // blend of 40 it stays 40.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr, currBlend));
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                // Music fades linearly with the skip: 255 at frame 0, 127.5 at frame 50 and 0 at
                // frame 100.
                DirectorSound.setMusicLevel(255 - (2.55 * skipFrameNr));
                skipFrameNr++;
            } else if (skipFrameNr > 100) {
                // The skip ends the application at frame 101 instead of changing scene.
                Application.Quit();
            }
        }

        if (nextScriptMarker != Constants.Marker.Credits) {
            Functions.GotoFrame(nextScriptMarker);
        }
    }

    /// <summary>
    /// Timeline by outroFrameCount: 0 setup, 1..50 fade the portrait overlay out, 51 start the
    /// credits lines, 2501..7749 scroll, 14422..14521 fade the overlay back in, 14522 switch to the
    /// final image, 15862 quit. The credits lines run alongside this from frame 51 until they run
    /// out.
    /// </summary>
    public void showCreditsOutroSequence() {
        if (outroFrameCount == 0) {
            //background
            for (int i = 1; i <= 16; i++) {
                dctSprite[i].SetVisibility(true);
            }
            for (int i = 18; i <= 33; i++) {
                dctSprite[i].SetVisibility(true);
            }
            for (int i = 39; i <= 290; i++) {
                dctSprite[i].SetVisibility(false);
                dctSprite[i].SetRotation(0);
            }
            dctSprite[292].SetVisibility(false);

            dctSprite[752].SetVisibility(true);
            dctSprite[753].SetVisibility(true);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);

            //sounds
            DirectorSound.playMusicNumber(119);
            DirectorSound.setMusicLevel(255);

            // These must run before animateStaticItems and doCreditsActions, which index into what
            // they build; caReadLine stays -1 until frame 51, so no line plays yet.
            createStaticItems();
            createCreditsActions();
            caReadLine = -1;
            scrollY = 0;
        }
        if (outroFrameCount > 0 && outroFrameCount <= 50) {
            //signature
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - ((outroFrameCount) * 2));
        } else if (outroFrameCount == 51) {
            //starten met creditsActions
            caReadLine = 0;
        } else if (outroFrameCount > 2500 && outroFrameCount < 7750) {
            // Linear scroll of 470 pixels over 5250 frames with truncation: frame 5125 gives 470 ×
            // 2625 / 5250 = 235, and the last value, 469 at frame 7749, stays in place afterwards.
            scrollY = (int)(470 * (decimal)(outroFrameCount - 2500) / 5250);
        } else if (outroFrameCount >= 14422 && outroFrameCount < 14522) {
            // Blend rises from 0 to 99 over these 100 frames.
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(outroFrameCount - 14422);
        }

        // Static items animate and scroll only until the end image; at frame 14522 they are hidden
        // and left untouched from then on.
        if (outroFrameCount < 14522) {
            animateStaticItems();
        } else if (outroFrameCount == 14522) {
            // Sprite 1 is reused for the end image, switched to member 26, 1 and centred on the
            // movie.
            dctSprite[1].SetMember(26, 1);
            dctSprite[1].SetLoc((Globals.movieWidth/2), (Globals.movieHeight/2));
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(false);
            for (int i = 2; i <= 16; i++) {
                dctSprite[i].SetVisibility(false);
            }
            for (int i = 18; i <= 33; i++) {
                dctSprite[i].SetVisibility(false);
            }
        } else if (outroFrameCount == 15862) {
            Application.Quit();
        }
        // Runs every frame from 51 until doCreditsActions sets caReadLine back to -1 after the
        // last line.
        if (caReadLine >= 0) {
            doCreditsActions();
        }
    }

    /// <summary>
    /// Builds ping-pong frame animations: each StaticItem steps memberNr between memberFrom and
    /// memberTo on sprite spriteNum whenever frameCount reaches delay. animateStaticItems applies a
    /// different pause rule to each key group: 1..5, 6..10, 11..12, 13..15 and 16..31.
    /// </summary>
    public void createStaticItems() {
        //credits animations
        dctStaticItems = new Dictionary<int, StaticItem>();
        
        //rechtsboven
        StaticItem si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 171;
        si.memberTo = 177;
        si.direction = 1;
        si.memberNr = 171;
        si.spriteNum = 7;
        dctStaticItems.Add(1, si);
        //linksonder rand
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 178;
        si.memberTo = 184;
        si.direction = 1;
        si.memberNr = 178;
        si.spriteNum = 8;
        dctStaticItems.Add(2, si);
        //linksboven rand
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 185;
        si.memberTo = 191;
        si.memberNr = 185;
        si.direction = 1;
        si.spriteNum = 9;
        dctStaticItems.Add(3, si);
        //dubbel aanhalingsteken
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 192;
        si.memberTo = 198;
        si.memberNr = 192;
        si.direction = 1;
        si.spriteNum = 10;
        dctStaticItems.Add(4, si);
        //klok
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 222;
        si.memberTo = 228;
        si.direction = 1;
        si.memberNr = 222;
        si.spriteNum = 16;
        dctStaticItems.Add(5, si);
        //lint
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 0;
        si.memberFrom = 151;
        si.memberTo = 154;
        si.direction = 1;
        // The second assignment to delay wins, so this item steps every 5 frames; the same pattern
        // gives 6, 6, 5 and 4 for keys 7..10.
        si.delay = 5;
        si.memberNr = 151;
        si.spriteNum = 2;
        dctStaticItems.Add(6, si);
        //veer
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 0;
        si.memberFrom = 155;
        si.memberTo = 158;
        si.direction = 1;
        si.delay = 6;
        si.memberNr = 155;
        si.spriteNum = 3;
        dctStaticItems.Add(7, si);
        //boeket
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 0;
        si.memberFrom = 159;
        si.memberTo = 162;
        si.direction = 1;
        si.delay = 6;
        si.memberNr = 159;
        si.spriteNum = 4;
        dctStaticItems.Add(8, si);
        //halsketting
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 0;
        si.memberFrom = 163;
        si.memberTo = 166;
        si.direction = 1;
        si.delay = 5;
        si.memberNr = 163;
        si.spriteNum = 5;
        dctStaticItems.Add(9, si);
        //kaarten
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 0;
        si.memberFrom = 214;
        si.memberTo = 217;
        si.direction = 1;
        si.delay = 4;
        si.memberNr = 214;
        si.spriteNum = 14;
        dctStaticItems.Add(10, si);
        //haarband
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 167;
        si.memberTo = 170;
        si.direction = 1;
        si.memberNr = 167;
        si.spriteNum = 6;
        dctStaticItems.Add(11, si);
        //vuurschicht
        si = new StaticItem();
        si.frameCount = 0;
        si.delay = 1;
        si.memberFrom = 218;
        si.memberTo = 221;
        si.direction = 1;
        si.memberNr = 218;
        si.spriteNum = 15;
        dctStaticItems.Add(12, si);
        //vlinder
        si = new StaticItem();
        si.frameCount = 0;
        si.memberFrom = 199;
        si.memberTo = 203;
        si.memberNr = 199;
        si.direction = 1;
        si.delay = 5;
        si.spriteNum = 11;
        dctStaticItems.Add(13, si);
        //spiegel
        si = new StaticItem();
        si.frameCount = 0;
        si.memberFrom = 204;
        si.memberTo = 208;
        // Starts mid-range at 206, so the first steps run up to 208 before reversing.
        si.memberNr = 206;
        si.direction = 1;
        si.delay = 5;
        si.spriteNum = 12;
        dctStaticItems.Add(14, si);
        //zandloper
        si = new StaticItem();
        si.frameCount = 0;
        si.memberFrom = 209;
        si.memberTo = 213;
        // Starts at memberTo, so its first step reverses and it runs down toward 209.
        si.memberNr = 213;
        si.direction = 1;
        si.delay = 5;
        si.spriteNum = 13;
        dctStaticItems.Add(15, si);
        //edelstenen
        for (int spriteNr = 16; spriteNr <= 31; spriteNr++) {
            si = new StaticItem();
            si.frameCount = 0;
            si.memberFrom = 229;
            // Random top frame 232..234 (Next(1,4) returns 1..3); animateStaticItems picks a new
            // one after every cycle.
            si.memberTo = 231 + rand.Next(1,4);
            si.memberNr = 229;
            si.direction = 1;
            si.delay = 4;            
            // Keys 16..31 map to sprites 18..33.
            si.spriteNum = 18 + (spriteNr - 16);
            dctStaticItems.Add(spriteNr, si);
        }
        // Records each item's Y as placed in Start, so scrolling is applied as an offset from that
        // base instead of accumulating.
        for (int i = 1; i <= 31; i++) {
            dctStaticItems[i].locY = dctSprite[dctStaticItems[i].spriteNum].GetLocY();
        }
    }

    /// <summary>
    /// Parses the library text (241, 16) into one CreditsAction per line, splitting on
    /// Environment.NewLine and keeping empty lines. Each line holds four fields in order, each
    /// written as name=value;. Only the values are used: a=120;b=4;c=2;d=TEXT; gives offsetV 120,
    /// speedX 4, witchNr 2 and content TEXT.
    /// </summary>
    public void createCreditsActions() {
        lstCreditsActions = new List<CreditsAction>();
        string[] lines = Library.GetTextFromLib(241, 16).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        for (int i = 0, cnt = lines.Length; i < cnt; i++)
        {
            int readIndex = 0;
            string line = lines[i];
            int offsetV = ApprenticeCore.Parser.ParseInt(readDataString(line, ref readIndex));//positief: tovenaar vliegt erin, negatief: tovenaar vliegt eruit
            int speedX = ApprenticeCore.Parser.ParseInt(readDataString(line, ref readIndex)); //bewegings snelheid, positief van links naar rechts, negatief van rechts naar links
            int witchNr = ApprenticeCore.Parser.ParseInt(readDataString(line, ref readIndex));
            string strContent = readDataString(line, ref readIndex);
            int wStart;
            int wEnd;            
            // Picks the flying sprite's member range. witchNr below 6 uses three members chosen by
            // travel direction (witchNr 2 with negative speedX gives 116..118). 6..9 uses 137 +
            // 3(n-6) .. 139 + 3(n-6), so 7 gives 140..142. 10 or more uses the single member 139 +
            // n, which doCreditsActions holds still.
            if (witchNr < 6)
            {
                if (speedX > 0)
                {
                    wStart = 101 + (6 * witchNr);
                    wEnd = 103 + (6 * witchNr);
                }
                else {
                    wStart = 104 + (6 * witchNr);
                    wEnd = 106 + (6 * witchNr);
                }                
            }
            else if (witchNr < 10)
            {
                wStart = 137 + (3 * (witchNr - 6));
                wEnd = 139 + (3 * (witchNr - 6));
            }
            else {
                wStart = 139 + witchNr;
                wEnd = 139 + witchNr;
            }
            
            CreditsAction ca = new CreditsAction();
            ca.offsetV = offsetV;
            ca.speedX = speedX;
            ca.wStart = wStart;
            ca.wEnd = wEnd;
            ca.content = strContent;
            lstCreditsActions.Add(ca);
        }
    }
    /// <summary>
    /// Reads the next value starting at readIndex. It skips past the next '=', collects characters
    /// up to the following ';', and leaves readIndex just after that ';', so consecutive calls walk
    /// the fields in order. It returns "" when no '=' remains or the value is not closed by ';':
    /// "x=5" yields "" while "x=5;" yields "5".
    /// </summary>
    public string readDataString(string fileData, ref int readIndex) {
        string value = "";
        char currChar = '~';
        while (currChar != '=' && readIndex < fileData.Length) {
            currChar = fileData[readIndex];
            readIndex++;
        }
        currChar = '~';
        string result = "";
        while (currChar != ';' && readIndex < fileData.Length) {
            currChar = fileData[readIndex];
            if (currChar != ';') {
                result += currChar;
            } else {
                value = result;
            }
            readIndex++;
        }
        return value;
    }

    /// <summary>
    /// Advances all 31 static items by one frame and applies scrollY. Each item counts frames up to
    /// its delay, then moves memberNr one step in its direction, reversing at memberTo and turning
    /// upward at memberFrom; the groups differ only in where they pause and for how long.
    /// </summary>
    public void animateStaticItems() {
        //student bewegingen        
        for (int key = 1; key <= 5; key++) {
            StaticItem si = dctStaticItems[key];
            si.frameCount++;
            if (si.frameCount == si.delay) {
                si.frameCount = 0;
                // After the first step the rate is fixed at 6 frames; a long pause is added only
                // at the bottom of the cycle.
                si.delay = 6;
                if (si.memberNr == si.memberTo) {
                    si.direction = -1;
                } else if (si.memberNr == si.memberFrom) {
                    si.direction = 1;
                    // Pause of 37..109 frames (rand.Next(1,8) gives 1..7). The step up still
                    // happens now, so the pause is shown on memberFrom + 1: from 171 the sprite
                    // moves to 172 and waits there.
                    si.delay = 25 + (rand.Next(1,8) * 12);
                }
                si.memberNr = si.memberNr + si.direction;
                dctSprite[si.spriteNum].SetMember(si.memberNr, 0);
            }
        }
        // Keys 6..10 keep their initial delay and ping-pong continuously without pausing.
        for (int key = 6; key <= 10; key++) {
            StaticItem si = dctStaticItems[key];
            si.frameCount++;
            if (si.frameCount == si.delay) {
                si.frameCount = 0;
                if (si.memberNr == si.memberTo) {
                    si.direction = -1;
                } else if (si.memberNr == si.memberFrom) {
                    si.direction = 1;
                }
                si.memberNr = si.memberNr + si.direction;
                dctSprite[si.spriteNum].SetMember(si.memberNr, 0);
            }
        }
        for (int key = 11; key <= 12; key++) {
            StaticItem si = dctStaticItems[key];
            si.frameCount++;
            if (si.frameCount == si.delay) {
                si.frameCount = 0;
                si.delay = 6;
                // direction 0 marks a paused item; when its pause ends it resumes upward.
                if (si.direction == 0) {
                    si.direction = 1;
                }
                if (si.memberNr == si.memberTo) {
                    si.direction = -1;
                } else if (si.memberNr == si.memberFrom && si.direction == -1) {
                    si.direction = 0;
                    si.delay = 50 + (rand.Next(1,8) * 12); 
                }
                si.memberNr = si.memberNr + si.direction;
                dctSprite[si.spriteNum].SetMember(si.memberNr, 0);
            }
        }
        // Keys 13..15 ping-pong every 5 frames with no pause.
        for (int key = 13; key <= 15; key++){
            StaticItem si = dctStaticItems[key];
            si.frameCount++;
            if (si.frameCount == si.delay) {
                si.frameCount = 0;
                if (si.memberNr == si.memberTo) {
                    si.direction = -1;
                } else if (si.memberNr == si.memberFrom) {
                    si.direction = 1;                    
                }
                si.memberNr = si.memberNr + si.direction;
                dctSprite[si.spriteNum].SetMember(si.memberNr, 0);
            }
        }
        //edelstenen
        for (int key = 16; key <= 31; key++) {
            StaticItem si = dctStaticItems[key];
            si.frameCount++;
            if (si.frameCount == si.delay) {
                si.frameCount = 0;
                si.delay = 6;
                if (si.direction == 0) {
                    si.direction = 1;
                }
                if (si.memberNr == si.memberTo) {
                    si.direction = -1;
                } else if (si.memberNr == si.memberFrom && si.direction == -1) {
                    si.direction = 0; 
                    // Gems rest 37..253 frames on memberFrom and pick a new top frame 232..234 for
                    // the next cycle, which keeps them out of step with each other.
                    si.delay = 25 + (rand.Next(1,20) * 12);
                    si.memberTo = 231 + rand.Next(1, 4);
                }
               
                si.memberNr = si.memberNr + si.direction;
                dctSprite[si.spriteNum].SetMember(si.memberNr, 0);                
            }
        }
        // Sprite 1 is positioned from movieHeight + 95 instead of a stored base, and shifts with
        // scrollY like the other items.
        dctSprite[1].SetLocY(Globals.movieHeight + 95 - scrollY);
        for (int i = 1; i <= 31; i++) {
            dctSprite[dctStaticItems[i].spriteNum].SetLocY(dctStaticItems[i].locY - scrollY);
        }
    }

    /// <summary>
    /// Plays one frame of the current credits line. When offsetV is positive, sprite 292 crosses
    /// the screen and drops a letter sprite under itself for each character it passes. Otherwise
    /// sprite 292 is hidden; the method waits 100 frames, scatters all placed letters over the next
    /// 100 and clears the pool at frame 200. Either kind of line ends by setting caFrameCount to
    /// -1, so the next call sets up the following line.
    /// </summary>
    public void doCreditsActions() {
        CreditsAction ca = lstCreditsActions[caReadLine];
        // Setup for a new line: the sprite starts 5 pixels off the edge opposite its direction of
        // travel.
        if (caFrameCount == -1) {
            caFrameCount = 0;            
            witch = new Witch();
            witch.spriteNum = 292;
            witch.frameCount = 0;
            witch.direction = 1;
            witch.start = ca.wStart;
            witch.end = ca.wEnd;
            witch.memberNr = witch.start;
            if (ca.speedX > 0) {
                witch.locX = -5;
            } else {
                witch.locX = Globals.movieWidth + 5;
            }
            witch.locY = ca.offsetV;
            dctSprite[witch.spriteNum].SetVisibility(ca.offsetV > 0);
            // Only the very first line initializes the pool index; later flying lines continue
            // from where the previous one stopped.
            if (caCharSpriteNum == -1) {
                caCharSpriteNum = 39;
            }
        }
        caFrameCount++;

        if (ca.offsetV > 0) {
            witch.frameCount++;
            // The member changes every 4 frames, ping-ponging between wStart and wEnd; a
            // single-member range sets direction 0, so it holds still.
            if (witch.frameCount == 4) {
                witch.frameCount = 0;
                if (witch.end == witch.start) {
                    witch.direction = 0;
                } else if (witch.direction == 1 && witch.memberNr == witch.end) {
                    witch.direction = -1;
                } else if (witch.direction == -1 && witch.memberNr == witch.start) {
                    witch.direction = 1;
                }
                witch.memberNr = witch.memberNr + witch.direction;
            }
            dctSprite[witch.spriteNum].SetMember(witch.memberNr, 0);
            witch.locX = witch.locX + ca.speedX;
            dctSprite[witch.spriteNum].SetLoc(witch.locX, Globals.movieHeight - witch.locY);
            // The text is centred at 11 pixels per character: 20 characters on a 400-pixel-wide
            // movie start at (400 - 220) / 2 = 90.
            int xLocText = (Globals.movieWidth - (ca.content.Length * 11)) / 2;
            // Index of the character under the sprite: at locX 123 in that example, (123 - 90) /
            // 11 = 3. Integer division truncates toward zero, so character 0 is reached up to 10
            // pixels before the text starts.
            int charNum = (witch.locX - xLocText) / 11;

            // Each index is handled once per line; a space updates caCharNum but uses no sprite,
            // which leaves a gap.
            if (charNum != caCharNum && charNum >= 0 && charNum < ca.content.Length) {
                caCharNum = charNum;
                char currChar = ca.content[caCharNum];
                int spriteMember = 0;
                if (currChar != ' ') {
                    // Maps the character to a member: A..Z gives 2..27, digits give 28..37, the
                    // listed punctuation gives 39..50 and anything else gives 89. For example 'C'
                    // (67) gives 67 - 65 + 2 = 4.
                    int currCharCode = currChar;
                    //a to z : 51 t/m 76

                    if (currCharCode == 33) {
                        spriteMember = 39;
                    } else if (currCharCode == 35) {
                        spriteMember = 42;
                    } else if (currCharCode == 36) {
                        spriteMember = 47;
                    } else if (currCharCode == 39) {
                        spriteMember = 49;
                    } else if (currCharCode >= 40 && currCharCode <= 41) {
                        spriteMember = currCharCode - 40 + 45;
                    } else if (currCharCode == 44) {
                        spriteMember = 44;
                    } else if (currCharCode == 46) {
                        spriteMember = 43;
                    } else if (currCharCode == 47) {
                        spriteMember = 50;
                    } else if (currCharCode >= 48 && currCharCode <= 57) {
                        spriteMember = currCharCode - 48 + 28;
                    } else if (currCharCode >= 65 && currCharCode <= 90) {
                        spriteMember = currCharCode - 65 + 2;
                    } else if (currCharCode >= 97 && currCharCode <= 122) {
                        spriteMember = currCharCode - 97 + 51;
                    } else {
                        spriteMember = 89;
                    }
                    // The letter is placed in its column of the text line, at the same height as
                    // the flying sprite.
                    dctSprite[caCharSpriteNum].SetLoc(xLocText + (11 * caCharNum), Globals.movieHeight - witch.locY);
                    dctSprite[caCharSpriteNum].SetMember(spriteMember, 0);
                    dctSprite[caCharSpriteNum].SetVisibility(true);
                    caCharSpriteNum++;
                }
            }
            // The line ends once the sprite is more than 5 pixels beyond either edge.
            if (witch.locX < -5 || witch.locX > Globals.movieWidth + 5) {
                caReadLine++;
                caFrameCount = -1;
                caCharNum = -1;
            }
        } else if (caFrameCount >= 100 && caFrameCount < 200) {
            //animate charcaters
            int endSprite = Math.Min(39 + ((caFrameCount - 100) * (caCharSpriteNum - 39) / 50), caCharSpriteNum);
            // Letters join the scatter in stages: endSprite grows from 39 to caCharSpriteNum over
            // frames 100..150. With 20 letters (caCharSpriteNum 59), frame 125 moves sprites
            // 39..49.
            for (int i = 39; i <= endSprite; i++) {
                int rotationStep;
                // Rotation and sideways drift depend on the sprite number modulo 3 and modulo 6,
                // so neighbouring letters spin and drift differently.
                if (i%3 == 0) {
                    rotationStep = -7;
                } else if (i%3 == 1) {
                    rotationStep = 5;
                } else {
                    rotationStep = -4;
                }
                int driftX;
                if (i%6 == 0) {
                    driftX = -1;
                } else if (i%6 == 1) {
                    driftX = 2;
                } else if (i%6 == 2) {
                    driftX = -3;
                } else if (i%6 == 3) {
                    driftX = 3;
                } else if (i%6 == 4) {
                    driftX = -2;
                } else {
                    driftX = 1;
                }
                // The division is integer division, so the per-frame vertical step is 1 for frames
                // 100..109 and grows by 1 every 10 frames to 10 at 190..199, which accelerates the
                // movement.
                decimal freeFlight = 1 + ((caFrameCount - 100) / 10);
                dctSprite[i].SetRotation(dctSprite[i].GetRotation() + rotationStep);
                dctSprite[i].SetLocX(dctSprite[i].GetLocX() + driftX);                
                dctSprite[i].SetLocY(dctSprite[i].GetLocY() - freeFlight);
            }
        } else if (caFrameCount == 200) {
            // Frame 200 hides and un-rotates the whole pool, not just the used part, and resets
            // the pool index so the next flying line starts again at sprite 39.
            for (int i = 39; i <= 290; i++) {
                dctSprite[i].SetRotation(0);
                dctSprite[i].SetVisibility(false);
            }

            caReadLine++;
            caFrameCount = -1;
            caCharNum = -1;
            caCharSpriteNum = 39;
        }
        
        // Past the last line caReadLine becomes -1, so showCreditsOutroSequence stops calling this
        // method.
        if (caReadLine >= lstCreditsActions.Count) {
            caReadLine = -1;
        }
    }
    

    /// <summary>
    /// Ping-pong animation state for one sprite; locY is its base Y before scrolling.
    /// </summary>
    private class StaticItem {
        public int frameCount;
        public int delay;
        public int memberFrom;
        public int memberTo;
        public int direction;
        public int memberNr;
        public int spriteNum;
        public decimal locY;
    }
    /// <summary>
    /// One parsed credits line; wStart..wEnd is the member range for the flying sprite.
    /// </summary>
    private class CreditsAction {
        public int offsetV;
        public int speedX;
        public int wStart;
        public int wEnd;
        public string content;
    }

    /// <summary>
    /// Live state of the flying sprite during a line; it is drawn at movieHeight - locY, with locY
    /// taken from offsetV.
    /// </summary>
    private class Witch {
        public int spriteNum;
        public int frameCount;
        public int direction;
        public int start;
        public int end;
        public int memberNr;
        public int locX;
        public int locY;
    }
}
