/*
 * Plays the intro logo sequence and then moves to the Factory marker, or gets there early through
 * a button-triggered fade. Start reads the ini files, extracts the intro text, and builds three
 * sprites plus the portrait overlay. On each FixedUpdate, showZentevikIntroSequence advances the
 * animation and returns the next marker, which the skip fade may then replace. introFrameCount is
 * both the clock and a jump target that the sequence rewrites to change stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ApprenticeCore;

public class ZentevikIntro : MonoBehaviour
{
    public ExtractFilesData extractFilesData;

    public int skipFrameNr = -1;
    /// <summary>
    /// Incremented before each call to showZentevikIntroSequence, so the first call sees 1; the
    /// sequence also writes 200 into it to start its later stages.
    /// </summary>
    public int introFrameCount;
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();

    // Start is called before the first frame update
    void Start()
    {
        // Extract files
        Functions.ReadIniFiles();
        IList<string> extractedFiles = new List<string>();
        Library.Extract("zentevik.rtf", ref extractedFiles);
        if(extractedFiles.Count > 0)
        {
            Functions.SetText("txtFeedback", string.Join("\r\n", extractedFiles));
        }

        // Initialize data
        skipFrameNr = -1;
        introFrameCount = 0;
        IList<int> castMemberNumbers = new List<int>() { 1, 2, 3, Constants.SpriteCastNr.PortraitAlpha };
        foreach (int castMemberNumber in castMemberNumbers)
        {
            GameObject gameObject = Functions.CreateGameObject(castMemberNumber);
            dctSprite.Add(castMemberNumber, new DirectorObject(gameObject));
        }

        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();
    }

    private void FixedUpdate()
    {
        // Zentevik intro movie stuff
        introFrameCount++;
        // The sequence runs first, so on the tick the skip finishes, its Factory marker overrides
        // the one the sequence returned.
        int newMarkerNumber = showZentevikIntroSequence();
        bool Button1 = Input.GetKey(Constants.Keys.ButtonOne);
        bool Button2 = Input.GetKey(Constants.Keys.ButtonTwo);
        bool Button3 = Input.GetKey(Constants.Keys.ButtonThree);
        if ((Button1 || Button2 || Button3) && skipFrameNr == -1) { skipFrameNr = 1; }
        if (skipFrameNr != -1)
        {
            // Skip fade over 50 ticks: the blend rises to at least skip * 2, reaching 100 at step
            // 50, and the music drops 5.1 per step, from 255 to 0.
            if (skipFrameNr > 0 && skipFrameNr <= 50)
            {
                int intPortraitAlpha = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr * 2, intPortraitAlpha));
                DirectorSound.setMusicLevel(255.0 - (skipFrameNr * 5.1));
                skipFrameNr++;
            }
            else if (skipFrameNr > 50)
            {
                skipFrameNr = -1;
                introFrameCount = -1;
                introFrameCount = 1000;
                newMarkerNumber = Constants.Marker.Factory;
            }
        }

        // Perform Marker transition if markerNumber has changed
        if (newMarkerNumber != Constants.Marker.Zentevik)
        {
            Functions.GotoFrame(newMarkerNumber);
        }
    }

    /// <summary>
    /// Runs one tick of the intro and returns Zentevik to stay on this screen, or Factory once the
    /// sequence is over.
    /// </summary>
    private int showZentevikIntroSequence()
    {
        // First tick: sprite 1 fully shown, sprites 2 and 3 hidden at blend 0, the overlay visible
        // at blend 0, and the music started at full level.
        if (introFrameCount == 1)
        {
            // Load Zentevik sprites from castLib 14 (Sprite members 1-46)
            dctSprite[1].SetMember(26, 1);
            dctSprite[1].SetBlend(100);
            dctSprite[1].SetVisibility(true);
            dctSprite[2].SetMember(1, 14);
            dctSprite[2].SetBlend(0);
            dctSprite[2].SetVisibility(false);
            dctSprite[3].SetMember(47, 14);
            dctSprite[3].SetBlend(0);
            dctSprite[3].SetVisibility(false);
            dctSprite[3].SetLocY(160);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(0);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            DirectorSound.playMusicNumber(123);
            DirectorSound.setMusicLevel(255);
        }
        else if (introFrameCount > 1 && introFrameCount <= 10)
        {
            // Fades the logo in by 10 per tick, from 20 at tick 2 to 100 at tick 10.
            dctSprite[2].SetBlend(introFrameCount * 10);
            dctSprite[2].SetVisibility(true);
        }
        else if (introFrameCount > 10 && introFrameCount <= 85)
        {
            // Just displaying the Zentevik Logo
        }
        else
        {
            // From tick 86 on, the member check comes first, so while sprite 2 is below member 46
            // the counter can run past 200 and 300 without the later stages starting.
            if (dctSprite[2].MemberNum < 46)
            {
                if (introFrameCount % 5 == 0)
                {
                    // Steps one member every 5th tick; from member 1, reaching 46 takes 45 steps.
                    dctSprite[2].SetMember(dctSprite[2].MemberNum + 1);
                }
                if (dctSprite[2].MemberNum == 46)
                {
                    // Jumping to 200 starts the sprite 3 fade on the next tick, at 201, however
                    // far the counter had run.
                    introFrameCount = 200;
                }
            }
            else if (introFrameCount > 200 && introFrameCount <= 300)
            {
                dctSprite[3].SetVisibility(true);
                // Sprite 3's blend equals the ticks since 200, from 1 at 201 to 100 at 300.
                dctSprite[3].SetBlend(introFrameCount - 200);
            }
            else if (introFrameCount > 300 && introFrameCount <= 350)
            {
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                // The overlay blend rises 2 per tick, reaching 100 at 350.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 300) * 2);
            }
            else
            {
                introFrameCount = -1;
                introFrameCount = 1000;
                // The music is stopped only on this path; the skip path in FixedUpdate leaves it
                // at level 0.
                DirectorSound.stopMusic();
                return Constants.Marker.Factory;
            }
        }

        return Constants.Marker.Zentevik;
    }
}
