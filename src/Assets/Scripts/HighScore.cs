/*
 * Sets up a high-score screen and passes control straight on to the menu marker. Start pulls
 * hi_gfx.dat and track18.cda from the library and joins any errors into txtFeedback. It creates
 * sprites 1, 754 and the PortraitAlpha overlay; sprite 1 and the overlay get member 26 at (192,
 * 140), and 754 gets the RemoveWhite shader.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighScore: MonoBehaviour {
    public ApprenticeCore.ExtractFilesData extractFilesData; // Projector :( Can't be unity serialized or null.

    public int skipFrameNr = -1;
    public int frameCount = -1;
    public Dictionary<int, ApprenticeCore.DirectorObject> dctSprite = new Dictionary<int, ApprenticeCore.DirectorObject>();
    public System.Random rand = new System.Random();

    void Start() {
#pragma warning disable CA1806 // suppress warning for unused returns.

        IList<string> lstErrorMsg = new List<string>();
        ApprenticeCore.Library.Extract("hi_gfx.dat", ref lstErrorMsg);
        ApprenticeCore.Library.Extract("track18.cda", ref lstErrorMsg);
        if (lstErrorMsg.Count > 0) {
            ApprenticeCore.Functions.SetText("txtFeedback", string.Join("\r\n", lstErrorMsg));
        }

        skipFrameNr = -1;
        frameCount = -1;

        IList<int> lstSpriteNr = new List<int> { 1, 754, ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha };
        foreach (int spriteNr in lstSpriteNr) {
            GameObject g = ApprenticeCore.Functions.CreateGameObject(spriteNr);
            dctSprite.Add(spriteNr, new ApprenticeCore.DirectorObject(g, ""));
        }

        dctSprite[1].SetMember(26, 1);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        dctSprite[1].SetLoc(192, 140);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

        dctSprite[754].SetShader("RemoveWhite");

        ApprenticeCore.DirectorSound.GameObject = new GameObject("Sound");
        ApprenticeCore.Functions.SetFrameTempo();
#pragma warning restore CA1806 // Reset the warning to its default value.
    }


    void FixedUpdate() {
        int sGoto = ApprenticeCore.Constants.Marker.Menu;
        // sGoto is fixed to Menu and checked against HighScore. When they are different markers,
        // GotoFrame fires on every fixed step, starting with the first.
        if (sGoto != ApprenticeCore.Constants.Marker.HighScore) {
            ApprenticeCore.Functions.GotoFrame(sGoto);
        }
    }
}
