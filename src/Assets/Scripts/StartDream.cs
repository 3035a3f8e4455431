/*
 * Plays a fixed-length fade of a single portrait overlay on a dream screen and then jumps to the
 * Init marker. Start also moves the current tower number into LDstage and sets LDtower to 7.
 * FixedUpdate fades the overlay out, holds, and fades it back in, all timed by frameCount.
 */
using System.Collections.Generic;
using UnityEngine;
using ApprenticeCore;

public class StartDream : MonoBehaviour
{
    public ExtractFilesData extractFilesData;

    public int skipFrameNr = -1;
    /// <summary>
    /// Starts at -1 in Start, so the first FixedUpdate sees 0 and the overlay starts fully opaque.
    /// </summary>
    public int frameCount;
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();

    // Start is called before the first frame update
    void Start()
    {
        // Extract files
        IList<string> extractedFiles = new List<string>();
        Library.Extract("levelb.dat", ref extractedFiles);
        if(extractedFiles.Count > 0)
        {
            Functions.SetText("txtFeedback", string.Join("\r\n", extractedFiles));
        }

        // Initialize data
        skipFrameNr = -1;
        frameCount = -1;
        IList<int> castMemberNumbers = new List<int>() { 
            1, 
            754, 
            Constants.SpriteCastNr.PortraitAlpha};
        foreach (int castMemberNumber in castMemberNumbers)
        {
            GameObject gameObject = Functions.CreateGameObject(castMemberNumber);
            dctSprite.Add(castMemberNumber, new DirectorObject(gameObject));
        }

        DirectorSound.GameObject = new GameObject("Sound");
        Functions.SetFrameTempo();

        // Set things for this screen
        Globals.LDstage = Globals.LDtower;
        // LDstage takes the old tower number on the line above before LDtower is overwritten; in
        // the other order, the previous tower would be lost.
        Globals.LDtower = 7;

        // Set member numbers of Sprites
        dctSprite[1].SetMember(26, 1);
        dctSprite[754].SetMember(85, 1);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        // Set sprite positions
        dctSprite[1].SetLoc(192, 140);
        dctSprite[754].SetLoc(192, 140);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

        // Set sprite shaders
        dctSprite[754].SetShader("RemoveWhite");

        // Set sprite visibilites
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
    }

    private void FixedUpdate()
    {
        // The marker stays StartDream until the fade sequence ends; only a change triggers
        // GotoFrame.
        int newMarkerNumber = Constants.Marker.StartDream;
        frameCount++;
        if (frameCount >= 0 && frameCount <= 50)
        {
            // The blend falls 2 per tick, from 100 at 0 to 0 at 50; frames 51 to 250 hold with no
            // change.
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (frameCount * 2));
        }
        else if (frameCount > 250 && frameCount <= 300)
        {
            // Fades back in from 2 at 251 to 100 at 300.
            dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((frameCount - 250) * 2);
        }
        else if (frameCount > 300)
        {
            // Every tick after 300 returns Init and calls GotoFrame.
            newMarkerNumber = Constants.Marker.Init;
        }

        // Perform Marker transition if markerNumber has changed
        if (newMarkerNumber != Constants.Marker.StartDream)
        {
            Functions.GotoFrame(newMarkerNumber);
        }
    }
}
