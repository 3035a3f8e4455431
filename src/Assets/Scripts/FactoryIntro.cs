/*
 * Plays the intro scene as a frame-counted sequence. Start creates sprites 1, 2 and the portrait
 * overlay, and each FixedUpdate advances introFrameCount and lets showFactoryIntroSequence set
 * that frame's sprite state and return the marker to go to. Sprite 2 fades in and steps from
 * member 51 to 169, the scene holds, the overlay fades in, and control moves to the GameIntro
 * marker. Pressing any of the three buttons instead runs a 50-frame fade of overlay and music,
 * then jumps to the same marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ApprenticeCore;

public class FactoryIntro : MonoBehaviour {

    /// <summary>
    /// Frame counter of the sequence; showFactoryIntroSequence also jumps it forward when the
    /// animation finishes.
    /// </summary>
    public int introFrameCount = 0;
    public ExtractFilesData extractFilesData;
    /// <summary>
    /// -1 while no skip runs; otherwise it counts 1..50 through the skip fade.
    /// </summary>
    public int skipFrameNr = -1;

    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();

    void Start () {
        IList<string> filesExtracted = new List<string>();
        Library.Extract("factory.rtf", ref filesExtracted);
        if (filesExtracted.Count > 0) {
            //feedback of files to play test team
            Functions.SetText("txtFeedback", string.Join("\r\n", filesExtracted));
        }
        
        skipFrameNr = -1;
        introFrameCount = 0;

        IList<int> lstActiveSprites = new List<int>() { 1, 2, Constants.SpriteCastNr.PortraitAlpha };
        foreach (int actSpriteNum in lstActiveSprites) {
            GameObject goSprite = Functions.CreateGameObject(actSpriteNum);
            dctSprite.Add(actSpriteNum, new DirectorObject(goSprite, ""));
        }

        //sounds!
        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();
    }

    void FixedUpdate () {
        //set initial status
        introFrameCount++;
        // showFactoryIntroSequence runs right after this in the same frame and sets these sprites
        // again, leaving the overlay at blend 0.
        if (introFrameCount == 1) {
            dctSprite[1].SetVisibility(true);
            dctSprite[1].SetBlend(100);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
        }

        int nextScriptMarker = showFactoryIntroSequence();
        bool buttonOne = Input.GetKey(Constants.Keys.ButtonOne);
        bool buttonTwo = Input.GetKey(Constants.Keys.ButtonTwo);
        bool buttonThree = Input.GetKey(Constants.Keys.ButtonThree);
        if ((buttonOne || buttonTwo || buttonThree) && skipFrameNr == -1) {
            skipFrameNr = 1;
        }
        if (skipFrameNr != -1) {
            if (skipFrameNr > 0 && skipFrameNr <= 50) {
                int currBlend = dctSprite[Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                // The overlay blend rises to at least 2 × skip frame, reaching 100 at frame 50,
                // while the music level drops by 5.1 per frame to 0.
                dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(skipFrameNr * 2, currBlend));
                DirectorSound.setMusicLevel(255 - (5.1 * skipFrameNr));
                skipFrameNr++;
            } else if (skipFrameNr > 50)  {
                skipFrameNr = -1;
                introFrameCount = -1;
                introFrameCount = 1000;
                // This overrides whatever marker showFactoryIntroSequence returned this frame.
                nextScriptMarker = Constants.Marker.GameIntro;
            }
        }

        if (nextScriptMarker != Constants.Marker.Factory) {
            Functions.GotoFrame(nextScriptMarker);
        }
    }

    private int showFactoryIntroSequence() {
        if (introFrameCount == 1) {
            dctSprite[1].SetMember(26, 1);
            dctSprite[1].SetBlend(100);
            dctSprite[1].SetVisibility(true);
            dctSprite[2].SetMember(51, 14);
            dctSprite[2].SetBlend(0);
            dctSprite[2].SetVisibility(false);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(0);
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            DirectorSound.playMusicNumber(124);
            DirectorSound.setMusicLevel(255);
        } else if (introFrameCount > 1 && introFrameCount <= 95) {
            //blank
        } else if (introFrameCount > 95 && introFrameCount <= 105) {
            dctSprite[2].SetBlend((introFrameCount - 95) * 10);
            dctSprite[2].SetVisibility(true);
        } else if (dctSprite[2].MemberNum < 169) {
            // From frame 106 on, sprite 2 advances one member on every fourth frame (first at 108)
            // until it reaches 169, which takes 118 steps.
            if (introFrameCount%4 == 0) {
                dctSprite[2].SetMember(dctSprite[2].MemberNum + 1, 0);
            }
            if (dctSprite[2].MemberNum == 169) {
                // Jumping the counter to 200 makes the hold over frames 201..775 start from the
                // end of the animation, whichever frame it ended on.
                introFrameCount = 200;
            }
        } else if (introFrameCount > 200 && introFrameCount <= 775) {
            //nothing
        } else if (introFrameCount > 775 && introFrameCount <= 825) {
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            // Overlay blend goes from 2 to 100 over frames 776..825.
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((introFrameCount - 775) * 2);
        } else {
            introFrameCount = -1;
            introFrameCount = 1000;
            DirectorSound.stopMusic();
            // Returning GameIntro makes FixedUpdate leave the scene through Functions.GotoFrame.
            return Constants.Marker.GameIntro;
        }
        return Constants.Marker.Factory;
    }
}
