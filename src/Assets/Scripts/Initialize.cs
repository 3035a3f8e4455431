/*
 * Resets per-run state before a tower or stage starts and then routes to the next screen. Start
 * clamps the tower and stage numbers and creates the PortraitAlpha overlay at blend 100. It saves
 * points, lives, tower, stage and the sound and invincible flags, calls ClearGlobals, writes fresh
 * starting values into Marvin's movement, jump, animation, attack and protection state, and
 * restores the saved values. FixedUpdate picks Intro, Reload or Map from the tower and stage left
 * by Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Initialize: MonoBehaviour {
    public Dictionary<int, ApprenticeCore.DirectorObject> dctSprite = new Dictionary<int, ApprenticeCore.DirectorObject>();

    void Start() {
        // Do work from an init_result
        // Verify allowed values
        ApprenticeCore.Globals.LDtower = System.Math.Max(1, ApprenticeCore.Globals.LDtower);
        // Values below 1 become 1; the stage has no upper bound here.
        ApprenticeCore.Globals.LDstage = System.Math.Max(1, ApprenticeCore.Globals.LDstage);
        // Only towers 1 and 7 survive; tower 3, for example, becomes 1.
        if (ApprenticeCore.Globals.LDtower != 1 && ApprenticeCore.Globals.LDtower != 7) {
            ApprenticeCore.Globals.LDtower = 1;
        }


        // frame1
        GameObject g = ApprenticeCore.Functions.CreateGameObject(ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha);
        dctSprite.Add(ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha, new ApprenticeCore.DirectorObject(g, ""));

        ApprenticeCore.DirectorSound.GameObject = new GameObject("Sound");
        ApprenticeCore.Functions.SetFrameTempo();


        // Save data for starting a new level or tower //
        int statusBarPoints = ApprenticeCore.StatusBar.points;
        // These are read after the clamp, so the values written back later are already valid. They
        // are captured before ClearGlobals so that they can be restored after it.
        int statusBarLives = ApprenticeCore.StatusBar.lives;
        int LDtower = ApprenticeCore.Globals.LDtower;
        int LDstage = ApprenticeCore.Globals.LDstage;
        bool playSFX = ApprenticeCore.Globals.playSFX;
        bool invincible = ApprenticeCore.Globals.invincible;

        // The assignments after this call are the starting values, whatever ClearGlobals leaves
        // behind.
        ApprenticeCore.Functions.ClearGlobals();

        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);

        ApprenticeCore.Globals.scrollY = 0;


        // Reinitialize Marvin's Variables //
        //  Restore data after clear variables
        ApprenticeCore.Globals.activeFlagID = -1;
        ApprenticeCore.Globals.levelFrameCount = 0;
        ApprenticeCore.Globals.LDtower = LDtower;
        ApprenticeCore.Globals.LDstage = LDstage;

        // Movement related varibles //
        ApprenticeCore.Marvin.Move.locX = 192;
        // Current and previous position both start at (192, 100), with zero speed and no movement
        // flags.
        ApprenticeCore.Marvin.Move.locY = 100;
        ApprenticeCore.Marvin.Move.locXp = 192;
        ApprenticeCore.Marvin.Move.locYp = 100;
        ApprenticeCore.Marvin.Move.speedX = 0;
        ApprenticeCore.Marvin.Move.speedY = 0;
        ApprenticeCore.Marvin.Move.moveLeft = false;
        ApprenticeCore.Marvin.Move.moveRight = false;
        ApprenticeCore.Marvin.Move.moveUp = false;
        ApprenticeCore.Marvin.Move.moveDown = false;
        ApprenticeCore.Marvin.Move.cameFrom = -1;
        ApprenticeCore.Marvin.Move.hitPlatform = false;
        ApprenticeCore.Marvin.Move.hitCeiling = false;
        ApprenticeCore.Marvin.Move.onMPnr = -1;
        ApprenticeCore.Marvin.Move.isSticky = false;

        // Marvin's constant variables //
        ApprenticeCore.Marvin.Constant.spriteNum = 501;
        // LDtower here is the clamped value restored above. Tower 2 would get hWidth 15 and
        // hHeight 8; every other tower gets 9 and 15.
        if (ApprenticeCore.Globals.LDtower == 2) {
            ApprenticeCore.Marvin.Constant.hWidth = 15;
            ApprenticeCore.Marvin.Constant.hHeight = 8;
        } else {
            ApprenticeCore.Marvin.Constant.hWidth = 9;
            ApprenticeCore.Marvin.Constant.hHeight = 15;
        }
        ApprenticeCore.Marvin.Constant.boredDelay = 150;
        ApprenticeCore.Marvin.Constant.jumpDelay = 12;
        ApprenticeCore.Marvin.Constant.jumpLand = 8;

        // Jump related variables //
        ApprenticeCore.Marvin.Jump.jump = false;
        ApprenticeCore.Marvin.Jump.prevJump = false;
        ApprenticeCore.Marvin.Jump.finishJump = true;
        ApprenticeCore.Marvin.Jump.jumpTime = 200;

        // Animation related variables //
        ApprenticeCore.Marvin.Anim.frameCount = 0;
        ApprenticeCore.Marvin.Anim.frameDelay = 3;
        ApprenticeCore.Marvin.Anim.startCastNr = 0;
        ApprenticeCore.Marvin.Anim.endCastNr = 0;
        ApprenticeCore.Marvin.Anim.lookDir = 1;
        ApprenticeCore.Marvin.Anim.direction = 0;
        ApprenticeCore.Marvin.Anim.boredTime = 0;
        ApprenticeCore.Marvin.Anim.offsetX = 0;
        ApprenticeCore.Marvin.Anim.offsetY = 0;
        ApprenticeCore.Marvin.Anim.offsetXnext = 0;
        ApprenticeCore.Marvin.Anim.offsetYnext = 0;

        // Ammo related variables //
        ApprenticeCore.Marvin.Attack.doesAttack = false;
        ApprenticeCore.Marvin.Attack.hit = false;
        ApprenticeCore.Marvin.Attack.length = 0;

        // Protection related variables //
        ApprenticeCore.Marvin.Protection.angel = 0;
        ApprenticeCore.Marvin.Protection.hit = 0;
        ApprenticeCore.Marvin.Protection.invincible = 0;
        ApprenticeCore.Marvin.Protection.dies = "";


        // Restore data after clear variables
        ApprenticeCore.StatusBar.points = statusBarPoints;
        // Points and lives carry over. Seconds, coins, the four keys and the five MAGIC entries
        // restart at zero, and the two flags are written back.
        ApprenticeCore.StatusBar.lives = statusBarLives;
        ApprenticeCore.StatusBar.nrSeconds = 0;
        ApprenticeCore.StatusBar.keys = new List<int> { 0, 0, 0, 0 };
        ApprenticeCore.StatusBar.MAGIC = new List<int> { 0, 0, 0, 0, 0 };
        ApprenticeCore.StatusBar.coins = 0;
        ApprenticeCore.Globals.playSFX = playSFX;
        ApprenticeCore.Globals.invincible = invincible;
    }


    /// <summary>
    /// Checked in order. A tower below 7 with stage 1 goes to Intro. A tower below 7 with stage 4,
    /// or tower 7 at any stage, goes to Reload. Anything else, such as tower 1 stage 2, goes to
    /// Map.
    /// </summary>
    void FixedUpdate() {
        // Jump to next screen //
        if (ApprenticeCore.Globals.LDtower < 7 && ApprenticeCore.Globals.LDstage == 1) {
            ApprenticeCore.Functions.GotoFrame(ApprenticeCore.Constants.Marker.Intro);
        } else if (ApprenticeCore.Globals.LDtower < 7 && ApprenticeCore.Globals.LDstage == 4) {
            ApprenticeCore.Functions.GotoFrame(ApprenticeCore.Constants.Marker.Reload);
        } else if (ApprenticeCore.Globals.LDtower == 7) {
            ApprenticeCore.Functions.GotoFrame(ApprenticeCore.Constants.Marker.Reload);
        } else {
            ApprenticeCore.Functions.GotoFrame(ApprenticeCore.Constants.Marker.Map);
        }
    }

}
