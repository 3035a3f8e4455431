/*
 * Runs the level map screen as a frame-driven animation, using Start to extract the map data files
 * and build sprite objects keyed by cast number, then FixedUpdate to advance a timeline on every
 * fixed tick. The timeline fades the portrait overlay out and loops two animal runs across the map
 * until each has crossed the screen. It then fades the overlay back in while lowering the music,
 * and finally switches to the Reload marker. The flag animation and the button-triggered skip fade
 * run on every tick, whatever the timeline position, and share the frameCount and frameProgress
 * counters with the animation helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ApprenticeCore;

public class Map : MonoBehaviour
{
    public ExtractFilesData extractFilesData;

    /// <summary>
    /// -1 means no skip is in progress; otherwise it counts the ticks of the skip fade, from 1 to
    /// 100.
    /// </summary>
    public int skipFrameNr = -1;
    /// <summary>
    /// Counts ticks since the screen began and picks the flag and monster animation frames; unlike
    /// frameProgress, it is never rewound by the animal loops.
    /// </summary>
    public int frameCount = -1;
    /// <summary>
    /// Position in the map timeline; the animal loops rewind it to 30 and to 50, so how long the
    /// scene lasts depends on how long the animals take to cross.
    /// </summary>
    public int frameProgress = -1;
    /// <summary>
    /// Maps each cast number passed to Functions.CreateGameObject to the DirectorObject wrapping
    /// the created GameObject.
    /// </summary>
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();
    public System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        // Extract files
        IList<string> extractedFiles = new List<string>();
        // The map file is chosen by both tower and stage, and the level file by tower alone.
        Library.Extract(string.Format("map{0}_{1}.dat", Globals.LDtower, Globals.LDstage), ref extractedFiles);
        Library.Extract(string.Format("level{0}.dat", Globals.LDtower), ref extractedFiles);
        Library.Extract("track22.cda", ref extractedFiles);
        // The feedback text is only replaced when Library.Extract actually added names to the
        // list.
        if(extractedFiles.Count > 0)
        {
            Functions.SetText("txtFeedback", string.Join("\r\n", extractedFiles));
        }

        // Initialize data
        skipFrameNr = -1;
        frameCount = -1;
        frameProgress = -1;
        // Dictionary.Add throws on a duplicate key, so PortraitAlpha must differ from 754 and from
        // 1 to 5.
        IList<int> castMemberNumbers = new List<int>() { 
            754, 
            Constants.SpriteCastNr.PortraitAlpha};
        for (int i = 1; i <= 5; i++)
        {
            castMemberNumbers.Add(i);
        }
        foreach (int castMemberNumber in castMemberNumbers)
        {
            GameObject gameObject = Functions.CreateGameObject(castMemberNumber);
            dctSprite.Add(castMemberNumber, new DirectorObject(gameObject));
        }

        // Access DirectorObjects directly instead of through Sprite(#ID).X
        dctSprite[1].SetMember(Globals.LDtower, 10); // Map - castLib( i + 49 ).member( me.LDtower + 49 )
        dctSprite[2].SetMember(Globals.LDtower, 10); // Map - member( LDtower, 10 )
        dctSprite[3].SetMember(Globals.LDtower, 10); // Map - member( LDtower + 48, 10 )
        dctSprite[4].SetMember(55, 10); // Map - member( LDstage + 54, 10 )
        dctSprite[754].SetMember(30, 1); // Map - member( 30, 1 )
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(29, 1); // Map - member( 29, 1 )
        dctSprite[3].SetLocY(65); // Map - loc( 193 , 65) - i = 3
        dctSprite[4].SetLocY(65); // Map - loc( 193 , 65) - i = 4
        dctSprite[2].SetShader("RemoveGreen");
        dctSprite[3].SetShader("RemoveBlack");
        dctSprite[4].SetShader("RemoveBlack");
        dctSprite[5].SetShader("RemoveGreen");
        dctSprite[754].SetShader("RemoveWhite");
        // DirectorSound gets its host GameObject here, before FixedUpdate first calls
        // playMusicNumber.
        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();
    }

    /// <summary>
    /// One timeline step per fixed tick; the branches below match disjoint ranges of frameProgress,
    /// and frames 66 to 95 fall in no branch, so only the flag and skip logic run there.
    /// </summary>
    private void FixedUpdate()
    {
        // The marker stays Map unless the timeline end or the skip fade replaces it, and only a
        // change triggers GotoFrame.
        int newMarkerNumber = Constants.Marker.Map;
        frameCount++;
        frameProgress++;
        // The first tick arrives with both counters at 0, because Start sets them to -1 and the
        // increments above run first.
        if (frameProgress == 0)
        {
            dctSprite[1].SetVisibility(true);
            dctSprite[1].SetMember(Globals.LDtower, 0);
            // Places the flag sprite for towers 1 to 6; any other tower leaves sprite 2 where it
            // was.
            if (Globals.LDtower == 1) { dctSprite[2].SetLoc(280, 106); }
            else if (Globals.LDtower == 2) { dctSprite[2].SetLoc(228, 157); }
            else if (Globals.LDtower == 3) { dctSprite[2].SetLoc(192, 137); }
            else if (Globals.LDtower == 4) { dctSprite[2].SetLoc(328, 205); }
            else if (Globals.LDtower == 5) { dctSprite[2].SetLoc(238, 216); }
            else if (Globals.LDtower == 6) { dctSprite[2].SetLoc(164, 235); }
            dctSprite[2].SetVisibility(true);
            dctSprite[3].SetVisibility(false);
            dctSprite[4].SetVisibility(false);
            dctSprite[5].SetVisibility(false);
            dctSprite[3].SetMember(48 + Globals.LDtower, 0);
            dctSprite[4].SetMember(54 + Globals.LDstage, 0);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
            // Both counters are advanced a second time here, so the next tick sees frameProgress 2
            // and the fade starts at 92 rather than 96.
            frameProgress++;
            frameCount++;
            DirectorSound.playMusicNumber(122);
            DirectorSound.setMusicLevel(255);
        }
        else if (frameProgress > 0 && frameProgress <= 25)
        {
            if (frameProgress <= 25)
            {
                // Fades the overlay by 4 per tick: at frameProgress 2 the blend is 92, and at 25
                // it reaches 0.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (frameProgress * 4));
            }
            else
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(false);
            }
        }
        else if (frameProgress > 25 && frameProgress <= 45)
        {
            // Animate map monster, left to right
            animateMapMonsterLR();

            // Animate animal running along top of map, left to right
            int intAnimalSpeed = 4;
            // Width used to place and stop the top sprite; a tower outside 1 to 6 leaves it 0.
            int intMountainWidth = 0;
            if (Globals.LDtower == 1) { intMountainWidth = 160; }
            else if (Globals.LDtower == 2) { intMountainWidth = 92; }
            else if (Globals.LDtower == 3) { intMountainWidth = 140; }
            else if (Globals.LDtower == 4) { intMountainWidth = 131; }
            else if (Globals.LDtower == 5) { intMountainWidth = 158; }
            else if (Globals.LDtower == 6) { intMountainWidth = 103; }
            // Placement happens once, at 30; for tower 1 (width 160) sprite 3 starts at -40 - 80 +
            // 10 = -110 and the monster at -40, both left of the screen.
            if (frameProgress == 30)
            {
                dctSprite[3].SetVisibility(true);
                dctSprite[5].SetVisibility(true);
                int intOriginX = -40;
                dctSprite[3].SetLocX(intOriginX - (intMountainWidth / 2) + 10);
                dctSprite[5].SetLocX(intOriginX);
            }
            if (frameProgress >= 30 && frameProgress <= 40)
            {
                int currXPosition = dctSprite[3].GetLocX();
                // Sprite 3 moves 4 pixels per tick until its x passes width/2 + 60; for tower 1
                // that is 140, so it stops at 142.
                if (currXPosition <= (intMountainWidth / 2) + 60)
                {
                    dctSprite[3].SetLocX(currXPosition + intAnimalSpeed);
                }

                currXPosition = dctSprite[5].GetLocX();
                if (currXPosition < Globals.movieWidth + 100)
                {
                    dctSprite[5].SetLocX(currXPosition + intAnimalSpeed);
                    // While the monster is still short of movieWidth + 100, frameProgress is
                    // rewound from 40 to 30, so frames 30 to 40 repeat until it is off the right
                    // edge. After that, frameProgress runs on through 41 to 45 into the next
                    // stage.
                    if (frameProgress == 40)
                    {
                        frameProgress = 30;
                    }
                }
            }
        }
        else if (frameProgress > 45 && frameProgress <= 65)
        {
            // Animate map monster, right to left
            animateMapMonsterRL();

            // Animate animal running along bottom of map, right to left
            int intAnimalSpeed = -4;
            int intMountainWidth = 0;
            if (Globals.LDtower == 1) { intMountainWidth = 160; }
            else if (Globals.LDtower == 2) { intMountainWidth = 92; }
            else if (Globals.LDtower == 3) { intMountainWidth = 140; }
            else if (Globals.LDtower == 4) { intMountainWidth = 131; }
            else if (Globals.LDtower == 5) { intMountainWidth = 158; }
            else if (Globals.LDtower == 6) { intMountainWidth = 103; }
            // Width of the bottom label per stage; a stage outside 1 to 3 leaves it 0.
            int intBottomLabelWidth = 0;
            if (Globals.LDstage == 1) { intBottomLabelWidth = 81; }
            else if (Globals.LDstage == 2) { intBottomLabelWidth = 83; }
            else if (Globals.LDstage == 3) { intBottomLabelWidth = 83; }
            // For tower 1 and stage 1 (label 81), sprite 4 starts at movieWidth + 40 + 40 - 10 =
            // movieWidth + 70 and the monster at movieWidth + 40, both off the right edge.
            if (frameProgress == 50)
            {
                dctSprite[4].SetVisibility(true);
                dctSprite[5].SetVisibility(true);
                int intOriginX = 40;
                dctSprite[4].SetLocX(Globals.movieWidth + intOriginX + (intBottomLabelWidth / 2) - 10);
                dctSprite[5].SetLocX(Globals.movieWidth + intOriginX);
            }
            if (frameProgress >= 50 && frameProgress <= 60)
            {
                int currXPosition = dctSprite[4].GetLocX();
                // Sprite 4 moves left while its x is at least width + 67 + label/2; for tower 1
                // and stage 1 that is 160 + 67 + 40 = 267.
                if (currXPosition >= intMountainWidth + 60 + 7 + (intBottomLabelWidth / 2))
                {
                    dctSprite[4].SetLocX(currXPosition + intAnimalSpeed);
                }
                currXPosition = dctSprite[5].GetLocX();
                if (currXPosition > -100)
                {
                    dctSprite[5].SetLocX(currXPosition + intAnimalSpeed);
                    // Rewinds the bottom run to 50 until the monster has passed x = -100.
                    if (frameProgress == 60)
                    {
                        frameProgress = 50;
                    }
                }
            }
        }
        else if (frameProgress > 95 && frameProgress <= 145)
        {
            // The overlay is made visible again at 96, after the frames 66 to 95 in which no
            // branch runs.
            if (frameProgress == 96)
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            }

            // Over frames 96 to 145 the music level falls by 5.1 per tick and the blend rises by
            // 2: at 145 the level is 0 and the blend is 100.
            DirectorSound.setMusicLevel(255.0 - (frameProgress - 95) * 2.55 * 2);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((frameProgress - 95) * 2);
        }
        else if (frameProgress > 145)
        {
            // Resetting the counters to -1 makes a later run of this screen start the timeline
            // from 0 again.
            newMarkerNumber = Constants.Marker.Reload;
            frameCount = -1;
            frameProgress = -1;
            DirectorSound.stopMusic();
        }

        // map movie stuff, regardless of frameProgress values above
        animateMapFlag();
        // Any of the three buttons held down starts the skip fade, but only when no skip is
        // already running.
        bool Button1 = Input.GetKey(Constants.Keys.ButtonOne);
        bool Button2 = Input.GetKey(Constants.Keys.ButtonTwo);
        bool Button3 = Input.GetKey(Constants.Keys.ButtonThree);
        if ((Button1 || Button2 || Button3) && skipFrameNr == -1) { skipFrameNr = 1; }
        if (skipFrameNr != -1)
        {
            if (skipFrameNr > 0 && skipFrameNr <= 100)
            {
                int intPortrait = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                // Math.Max keeps the overlay from getting lighter: if the exit fade has already
                // set the blend to 60, skip step 10 (20) leaves it at 60.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr * 2, intPortrait));
                // The music level drops 2.55 per skip step and reaches 0 at step 100; the next
                // tick, 101, ends the screen.
                DirectorSound.setMusicLevel(255.0 - (skipFrameNr * 2.55));
                skipFrameNr++;
            }
            else if (skipFrameNr > 100)
            {
                skipFrameNr = -1;
                newMarkerNumber = Constants.Marker.Reload;
                DirectorSound.stopMusic();
            }
        }

        // Perform Marker transition if markerNumber has changed
        if (newMarkerNumber != Constants.Marker.Map)
        {
            // GotoFrame is only called on ticks where the marker changed, so the screen keeps
            // running otherwise.
            Functions.GotoFrame(newMarkerNumber);
        }
    }

    /// <summary>
    /// Cycles the tower's flag through 7 members, changing only every 5th tick: tower 2 at
    /// frameCount 40 gives intFrame 8 % 7 = 1, so member 7 + 7 + 1 = 15.
    /// </summary>
    public void animateMapFlag()
    {
        if(frameCount % 5 == 0)
        {
            int intFrame = (frameCount / 5) % 7;
            dctSprite[2].SetMember(7 + ((Globals.LDtower - 1) * 7) + intFrame);
        }
    }

    /// <summary>
    /// Chooses the monster member for the left-to-right run; it is only called during frameProgress
    /// 26 to 45.
    /// </summary>
    public void animateMapMonsterLR()
    {
        // Monster performing animation from left to right

        int intSpeed = 2;
        int intNrFrames = 0;
        int intMemberNrStart = 0;
        int intYPosOffset = 0;
        // Updates only on even frameCount values, so each monster member shows for two ticks.
        if (frameCount % intSpeed == 0)
        {
            if (Globals.LDtower == 1)
            {
                intNrFrames = 6;
                intMemberNrStart = 877;
                intYPosOffset = 42;
            }
            else if (Globals.LDtower == 2)
            {
                intNrFrames = 8;
                intMemberNrStart = 770;
                intYPosOffset = 31;
            }
            else if (Globals.LDtower == 3)
            {
                Debug.Log("TODO: Map - animate map monster LR");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 4)
            {
                Debug.Log("TODO: Map - animate map monster LR");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 5)
            {
                Debug.Log("TODO: Map - animate map monster LR");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 6)
            {
                Debug.Log("TODO: Map - animate map monster LR");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            // Produces a back-and-forth index: for 6 frames the period is 10, and frame2 values 0
            // to 9 give 0,1,2,3,4,5,4,3,2,1. For example, frame2 = 7 gives min(7,5) - (2 % 5) = 3.
            int frame = frameCount / intSpeed;
            int frame2 = frame % ((intNrFrames - 1) * 2);
            int frame3 = intNrFrames - 1;
            frame = Math.Min(frame2, frame3) - (Math.Max(frame2 - frame3, 0) % frame3);
            // The member number counts from the tower's start member, in cast library LDtower + 1.
            dctSprite[5].SetMember(intMemberNrStart + frame, Globals.LDtower + 1);
            // The vertical position comes from half the tower's offset: 55 + 21 = 76 for tower 1,
            // and 55 + 15 = 70 for tower 2.
            dctSprite[5].SetLocY(55 + (intYPosOffset / 2));
        }
    }

    /// <summary>
    /// Same timing and back-and-forth indexing as animateMapMonsterLR, but with the right-to-left
    /// start members; it is called during frameProgress 46 to 65.
    /// </summary>
    public void animateMapMonsterRL()
    {
        // Monster performing animation from right to left

        int intSpeed = 2;
        int intNrFrames = 0;
        int intMemberNrStart = 0;
        int intYPosOffset = 0;
        if (frameCount % intSpeed == 0)
        {
            if (Globals.LDtower == 1)
            {
                intNrFrames = 6;
                intMemberNrStart = 867;
                intYPosOffset = 42;
            }
            else if (Globals.LDtower == 2)
            {
                intNrFrames = 8;
                intMemberNrStart = 762;
                intYPosOffset = 31;
            }
            else if (Globals.LDtower == 3)
            {
                Debug.Log("TODO: Map - animate map monster RL");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 4)
            {
                Debug.Log("TODO: Map - animate map monster RL");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 5)
            {
                Debug.Log("TODO: Map - animate map monster RL");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            else if (Globals.LDtower == 6)
            {
                Debug.Log("TODO: Map - animate map monster RL");
                intNrFrames = 10;
                intMemberNrStart = 0;
                intYPosOffset = 0;
            }
            int frame = frameCount / intSpeed;
            int frame2 = frame % ((intNrFrames - 1) * 2);
            int frame3 = intNrFrames - 1;
            frame = Math.Min(frame2, frame3) - (Math.Max(frame2 - frame3, 0) % frame3);
            dctSprite[5].SetMember(intMemberNrStart + frame, Globals.LDtower + 1);
            dctSprite[5].SetLocY(55 + (intYPosOffset / 2));
        }
    }
}
