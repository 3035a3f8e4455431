/*
 * Per-tower game rules for MainGame, covering the _T1 and _T2 methods. One group decides which
 * active items react to a touch, applies the hit, and resets or drops items. Another steps
 * animated background tiles and picks and advances Marvin's sprite frames. The last moves
 * collectibles, flags, missiles and particles each frame. The methods share static state in Anim,
 * Attack, Move, Protection and Globals, and each item's untyped parameters list, whose slots are
 * read with Parser.ParseInt and written back as ints or strings. getMarvinAnimationSettings_T2
 * returns a frame range that animateMarvinSprite_T2 steps through. Its attack frames spawn missile
 * items 630 or 632, and getItemNextAnimationFrame_T2 then moves the missile using the same
 * Attack.length and Anim.direction.
 */
using System;
using System.Collections.Generic;
using ApprenticeCore;
using static ApprenticeCore.Marvin;
using UnityEngine;

public partial class MainGame : MonoBehaviour
{
    /// <summary>
    /// Returns false only for the boss id ranges listed below and true for every other id. For
    /// example, 1012 gives false and 1013 gives true. The ranges match the branches of
    /// touchActiveItem_T1_action one to one, so a range added to only one of the two methods would
    /// be skipped or ignored.
    /// </summary>
    public bool touchActiveItem_T1_skip(ActiveItem activeItem)
    {
        int activeItemId = activeItem.activeNr;
        bool shouldSkip = true; // Indicates that if the result evaluates to true, it will move to the next sibling and skip this activeItem.

        // bosses
        // dragon
        if (activeItemId >= 855 && activeItemId <= 862)
        {
            shouldSkip = false;
        }
        // beetle
        else if (activeItemId >= 863 && activeItemId <= 882)
        {
            shouldSkip = false;
        }
        // hand
        else if (activeItemId >= 895 && activeItemId <= 902)
        {
            shouldSkip = false;
        }
        // skull
        else if (activeItemId >= 930 && activeItemId <= 939)
        {
            shouldSkip = false;
        }
        else if (activeItemId >= 940 && activeItemId <= 941)
        {
            shouldSkip = false;
        }
        // spider
        else if (activeItemId >= 953 && activeItemId <= 976)
        {
            shouldSkip = false;
        }
        // dude
        else if (activeItemId >= 977 && activeItemId <= 979)
        {
            shouldSkip = false;
        }
        // creeper
        else if (activeItemId == 1012)
        {
            shouldSkip = false;
        }
        // balls
        else if (activeItemId >= 1034 && activeItemId <= 1038)
        {
            shouldSkip = false;
        }
        // lid
        else if (activeItemId == 1039)
        {
            shouldSkip = false;
        }

        return shouldSkip;
    }

    /// <summary>
    /// Applies one touch to a boss part and returns the same item, changed in place. Each boss kind
    /// keeps its own hit counter in a different parameter slot. When that counter reaches exactly
    /// 0, the item turns into active 789 with frame delay 2, and points may be awarded. A dragon
    /// whose slot 6 holds 3 therefore takes three touches and then gives 500 points.
    /// </summary>
    public ActiveItem touchActiveItem_T1_action(ActiveItem activeItem)
    {
        int activeItemId = activeItem.activeNr;

        // dragon
        if (activeItemId >= 855 && activeItemId <= 862)
        {
            // The slot may hold any object, so it is parsed, decremented and stored back as an
            // int. The following check parses it again.
            activeItem.parameters[6] = Parser.ParseInt(activeItem.parameters[6]) - 1;
            if (Parser.ParseInt(activeItem.parameters[6]) == 0)
            {
                activeItem.activeNr = 789;
                activeItem.frameDelay = 2;
                addPoints(500);
            }
        }
        // beetle
        else if (activeItemId >= 863 && activeItemId <= 882)
        {
            activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
            if (Parser.ParseInt(activeItem.parameters[4]) == 0)
            {
                activeItem.activeNr = 789;
                activeItem.frameDelay = 2;
                addPoints(750);
            }
        }
        // hand
        else if (activeItemId >= 895 && activeItemId <= 902)
        {
            activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
            if (Parser.ParseInt(activeItem.parameters[4]) == 0)
            {
                activeItem.activeNr = 789;
                activeItem.frameDelay = 2;
                addPoints(1000);
            }
        }
        // skull
        else if (activeItemId >= 930 && activeItemId <= 939)
        {
            // Skull parts only count down toward 0, clamped so the value never goes below zero.
            // They never change activeNr or give points here.
            activeItem.parameters[1] = Math.Max(0, Parser.ParseInt(activeItem.parameters[1]) - 1);
        }
        else if (activeItemId >= 940 && activeItemId <= 941)
        {
            // Unlike the dragon, beetle and hand, these two ids turn into 789 at zero without
            // adding any points.
            activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
            if (Parser.ParseInt(activeItem.parameters[4]) == 0)
            {
                activeItem.activeNr = 789;
                activeItem.frameDelay = 2;
            }
        }
        // spider
        else if (activeItemId >= 953 && activeItemId <= 976)
        {
            // do nothing
        }
        // dude
        else if (activeItemId >= 977 && activeItemId <= 979)
        {
            // The dude, creeper and lid lower the shared bossData.hitPoints rather than a counter
            // on the item. Balls only play sound 7, and the spider ids change nothing.
            this.bossData.hitPoints -= 1;
            DirectorSound.playSoundNumber(7);
        }
        // creeper
        else if (activeItemId == 1012)
        {
            this.bossData.hitPoints -= 1;
            DirectorSound.playSoundNumber(7);
        }
        // balls
        else if (activeItemId >= 1034 && activeItemId <= 1038)
        {
            DirectorSound.playSoundNumber(7);
        }
        // lid
        else if (activeItemId == 1039)
        {
            this.bossData.hitPoints -= 1;
            DirectorSound.playSoundNumber(7);
        }

        return activeItem;
    }

    /// <summary>
    /// Restores an item's starting state by id group. Moving parts get zeroed offsets plus per-type
    /// parameter defaults, and transient effects are dropped by returning null, so callers must
    /// handle a null result. Id 903 is returned untouched. Any id outside all ranges is logged and
    /// returned unchanged, so it stays in play.
    /// </summary>
    public ActiveItem resetActiveItem_T1(ActiveItem activeItem) {
        int activeItemId = activeItem.activeNr;

        // kiss
        if (activeItemId >= 728 && activeItemId <= 742)
        {
            // kiss
            activeItem = null;
        }
        // meatball
        else if (activeItemId >= 748 && activeItemId <= 752)
        {
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        // ice crystal
        else if (activeItemId >= 753 && activeItemId <= 756)
        {
            // iceCrystal
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 757 && activeItemId <= 767)
        {
            // AprilEgg
            activeItem = null;
        }
        else if (activeItemId >= 768 && activeItemId <= 771)
        {
            // AprilOvenFlame
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 772 && activeItemId <= 782)
        {
            // AprilOvenSlime
            activeItem = null;
        }
        else if (activeItemId >= 783 && activeItemId <= 802)
        {
            // medusa
            activeItem = null;
        }
        else if (activeItemId >= 815 && activeItemId <= 825)
        {
            // dungeonFireball
            activeItem = null;
        }
        else if (activeItemId >= 834 && activeItemId <= 843)
        {
            // bubble
            activeItem = null;
        }
        // dragon
        else if (activeItemId >= 855 && activeItemId <= 862)
        {
            // BossDragon
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
            // The dragon's slot 1 is set to -1 when slot 3 holds 13 and to 1 otherwise. Slots 0
            // and 2 are reset to 1 and 0.
            activeItem.parameters[0] = 1;

            if (Parser.ParseInt(activeItem.parameters[3]) == 13)
            {
                activeItem.parameters[1] = -1;
            }
            else
            {
                activeItem.parameters[1] = 1;
            }
            activeItem.parameters[2] = 0;
        }
        // beetle
        else if (activeItemId >= 863 && activeItemId <= 872)
        {
            // BeetleHead
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
            // Head and tail reset the same four slots and differ only in slot 2: -1 for ids
            // 863–872 and +1 for ids 873–882.
            activeItem.parameters[0] = 1;
            activeItem.parameters[1] = 0;
            activeItem.parameters[2] = -1;
            activeItem.parameters[3] = 0;
        } else if (activeItemId >= 873 && activeItemId <= 882) {
            // BossBeetleTail
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
            activeItem.parameters[0] = 1;
            activeItem.parameters[1] = 0;
            activeItem.parameters[2] = 1;
            activeItem.parameters[3] = 0;
        }
        // hand
        else if (activeItemId >= 883 && activeItemId <= 888)
        {
            // BossHandRayFire
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 889 && activeItemId <= 894) {
            // BossHandRayLightning
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 895 && activeItemId <= 898) {
            // BossHand
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
            // Slot 3 is restored from slot 0, which holds the value this part resets to. The
            // finger ring below does the same.
            activeItem.parameters[3] = activeItem.parameters[0];
        }
        else if (activeItemId >= 899 && activeItemId <= 902) {
            // BossFingerRing
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
            activeItem.parameters[3] = activeItem.parameters[0];
        }
        else if (activeItemId >= 903 && activeItemId <= 903) {
            // BubbleSkull
        }
        else if (activeItemId >= 904 && activeItemId <= 916) {
            // BubbleSkullOutfit
            activeItem = null;
        }
        else if (activeItemId >= 917 && activeItemId <= 929) {
            // BubbleSkullParticles
            activeItem = null;
        }
        else if (activeItemId >= 930 && activeItemId <= 939) {
            // BubbleBottom
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 940 && activeItemId <= 941) {
            // BubbleSpirits
            activeItem = null;
        }
        else if (activeItemId >= 942 && activeItemId <= 946) {
            // BubbleSpiritsParticle
            activeItem = null;
        }
        else if (activeItemId >= 947 && activeItemId <= 948) {
            // BubbleWind
            activeItem = null;
        }
        else {
            // The unknown id is only logged and falls through, so the returned item is the
            // unchanged input.
            Debug.Log("ResetActive Item T1: " + activeItemId);
        }

        return activeItem;
    }

    /// <summary>
    /// Steps three looping tile animations in Globals.LDbackground in place, one frame per call.
    /// Tile values outside the three loops are left alone.
    /// </summary>
    public void animateScreenTiles_T1()
    {
        int backgroundCount = Globals.LDbackground.Count;

        for (int j = 0; j < backgroundCount; j++)
        {
            int screenTile = Globals.LDbackground[j];

            // Each loop starts at a base tile, runs through 13 consecutive ids and wraps back to
            // the base. For example, 487 becomes 510, then 511 and so on up to 522, which returns
            // to 487: 14 frames in all. The 499/523–535 and 503/536–548 loops work the same way.
            if (screenTile == 487 || (screenTile >= 510 && screenTile <= 522))
            {
                if (screenTile == 487)
                {
                    Globals.LDbackground[j] = 510;
                }
                else if (screenTile == 522)
                {
                    Globals.LDbackground[j] = 487;
                }
                else
                {
                    Globals.LDbackground[j] = screenTile + 1;
                }
            }
            else if (screenTile == 499 || (screenTile >= 523 && screenTile <= 535))
            {
                if (screenTile == 499)
                {
                    Globals.LDbackground[j] = 523;
                }
                else if (screenTile == 535)
                {
                    Globals.LDbackground[j] = 499;
                }
                else
                {
                    Globals.LDbackground[j] = screenTile + 1;
                }
            }
            else if (screenTile == 503 || (screenTile >= 536 && screenTile <= 548))
            {
                if (screenTile == 503)
                {
                    Globals.LDbackground[j] = 536;
                }
                else if (screenTile == 548)
                {
                    Globals.LDbackground[j] = 503;
                }
                else
                {
                    Globals.LDbackground[j] = screenTile + 1;
                }
            }
        }
    }

    // Returns the new animation frame range (first and last castNr) for Marvin
    public IList<int> getMarvinAnimationSettings_T2(int currFrame)
    {
        // Both values stay 0 when the cause of death is "quit" or unknown, and when Anim.lookDir
        // is neither 1 nor -1. animateMarvinSprite_T2 has no branch for a 0–0 range, so it then
        // returns 0.
        int newAnimationStart = 0;
        int newAnimationEnd = 0;

        // Clamping means a held range always points into Marvin's frames. Called with currFrame 0,
        // a held frame is returned as 600–600.
        if (currFrame < 600)
        {
            currFrame = 600;
        }

        // A death state overrides all movement input. "angel" gives the dying range 634–638, and
        // "dead" holds the current frame.
        if (Protection.dies != "")
        {
            if (Protection.dies == "angel")
            {
                newAnimationStart = 634;
                newAnimationEnd = 638;
            }
            else if (Protection.dies == "dead")
            {
                newAnimationStart = currFrame;
                newAnimationEnd = currFrame;
            }
            else if (Protection.dies == "quit")
            {
                // do nothing
            }
            else
            {
                Debug.Log("getMavinAnimationSettings: unknown cause of death!");
            }
        }
        else
        {
            // Facing right, attacking takes priority over walking, and up or down movement also
            // uses the right-walk frames. With no movement the range collapses to the current
            // frame, which animateMarvinSprite_T2 treats as standing.
            if (Anim.lookDir == 1)
            {
                if (Attack.doesAttack)
                {
                    newAnimationStart = 614;
                    newAnimationEnd = 621;
                }
                else if (Move.moveRight || Move.moveUp || Move.moveDown)
                {
                    newAnimationStart = 600;
                    newAnimationEnd = 606;
                }
                else
                {
                    // stay on last frame
                    newAnimationStart = currFrame;
                    newAnimationEnd = currFrame;
                }
            }
            else if (Anim.lookDir == -1)
            {
                if (Attack.doesAttack)
                {
                    newAnimationStart = 622;
                    newAnimationEnd = 629;
                }
                else if (Move.moveLeft || Move.moveUp || Move.moveDown)
                {
                    newAnimationStart = 607;
                    newAnimationEnd = 613;
                }
                else
                {
                    // stay on last frame
                    newAnimationStart = currFrame;
                    newAnimationEnd = currFrame;
                }
            }
        }

        // The list always has exactly two entries, start then end. animateMarvinSprite_T2
        // recognises ranges by these exact pairs.
        List<int> frameRange = new List<int>();
        frameRange.Add(newAnimationStart);
        frameRange.Add(newAnimationEnd);
        return frameRange;
    }

    /// <summary>
    /// Returns the next cast number within the range from getMarvinAnimationSettings_T2 and sets
    /// Anim's frame delay and next offsets. newAnim marks the first frame of a newly chosen range.
    /// The walking and dying ranges ping-pong using Anim.direction, and attacks run forward, hold,
    /// then run back. Any range that matches no branch returns 0.
    /// </summary>
    public int animateMarvinSprite_T2(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
    {
        int nextCastNr = 0;

        // marvin moving right
        if (startCastNr == 600 && endCastNr == 606)
        {
            Anim.frameDelay = 4;
            Anim.offsetYnext = 2;
            Anim.offsetXnext = 0;

            // A direction of 0 would add nothing at each step and freeze the cycle, so it is set
            // to 1 before stepping.
            if (Anim.direction == 0) Anim.direction = 1;

            if (newAnim)
            {
                // Turning from the left walk to the right walk keeps the same phase of the stride.
                // Each walk cycle has 7 frames, so left frame 610 maps to right frame 603.
                if (currCastNr >= 607 && currCastNr <= 613)
                {
                    nextCastNr = currCastNr - 7;
                }
                else
                {
                    nextCastNr = startCastNr;
                }
            }
            else
            {
                // The direction flips before the step, giving 600, 601 … 606, then 605 … 600, then
                // forward again. The left-walk branch below behaves identically over 607–613 and
                // maps right frames to left ones by adding 7.
                if (currCastNr == endCastNr && Anim.direction == 1)
                {
                    Anim.direction = -1;
                }
                else if (currCastNr == startCastNr && Anim.direction == -1)
                {
                    Anim.direction = 1;
                }

                nextCastNr = currCastNr + Anim.direction;
            }
        }
        // marvin moving left
        else if (startCastNr == 607 && endCastNr == 613)
        {
            Anim.frameDelay = 4;
            Anim.offsetYnext = 2;
            Anim.offsetXnext = 0;

            if (Anim.direction == 0) Anim.direction = 1;

            if (newAnim)
            {
                if (currCastNr >= 600 && currCastNr <= 606)
                {
                    nextCastNr = currCastNr + 7;
                }
                else
                {
                    nextCastNr = startCastNr;
                }
            } else {
                if (currCastNr == endCastNr && Anim.direction == 1)
                {
                    Anim.direction = -1;
                }
                else if (currCastNr == startCastNr && Anim.direction == -1)
                {
                    Anim.direction = 1;
                }

                nextCastNr = currCastNr + Anim.direction;
            }
        }
        // marvin standing
        else if (startCastNr == endCastNr)
        {
            // When the current frame is a walk frame, the held start frame (the current frame) is
            // kept. Otherwise the first walk frame for the facing side is used. If lookDir is
            // neither 1 nor -1, the result stays 0. Both offset branches set the same values.
            if (currCastNr >= 600 && currCastNr <= 613)
            {
                nextCastNr = startCastNr;
            }
            else if (Anim.lookDir == -1)
            {
                nextCastNr = 607;
            }
            else if (Anim.lookDir == 1)
            {
                nextCastNr = 600;
            }

            if (Anim.lookDir == -1)
            {
                Anim.offsetYnext = 2;
                Anim.offsetXnext = 0;
            }
            else if (Anim.lookDir == 1)
            {
                Anim.offsetYnext = 2;
                Anim.offsetXnext = 0;
            }
        }
        // marvin dies
        else if (startCastNr == 634)
        {
            // Move.isSticky is held true while the death animation plays. It runs 634 up to 638
            // and back down.
            Anim.offsetYnext = 4;
            Anim.offsetXnext = 0;
            Move.isSticky = true;
            if (newAnim)
            {
                nextCastNr = startCastNr;
                Anim.frameDelay = 2;
                Anim.direction = 1;
                DirectorSound.playSoundNumber(3);
            }
            else
            {
                if (currCastNr == endCastNr && Anim.direction == 1)
                {
                    Anim.direction = -1;
                }
                else if (currCastNr == startCastNr && Anim.direction == -1)
                {
                    Anim.direction = 1;
                }
                nextCastNr = currCastNr + Anim.direction;

                // The step that lands back on 634 ends the animation. The state becomes "dead" and
                // stickiness is released, so from then on getMarvinAnimationSettings_T2 holds the
                // current frame.
                if (nextCastNr == startCastNr)
                {
                    Protection.dies = "dead";
                    Move.isSticky = false;
                }
            }
        }
        // marvin attacks right
        else if (startCastNr == 614)
        {
            // The right attack runs at frame delay 1 with a 3-pixel forward offset. Restarting
            // whenever Attack.length is 0 puts the sequence back at 614 with direction 1 and
            // length 1.
            Anim.frameDelay = 1;
            Anim.offsetYnext = 2;
            Anim.offsetXnext = 3;

            if (newAnim || Attack.length == 0)
            {
                nextCastNr = startCastNr;
                Anim.direction = 1;
                Attack.length = 1;
            }
            else if (currCastNr == 621)
            {
                // At 621, moving forward with length 1, the frame holds and missile 630 is
                // created. The missile handler then changes Attack.length, so the hold continues
                // until that handler sets length back to 1 with direction -1. After that the
                // frames step back toward 614.
                if (Attack.length == 1 && Anim.direction == 1)
                {
                    nextCastNr = currCastNr;
                    createActiveItem(Move.locX, Move.locY, 630);
                }
                else if (Attack.length == 1 && Anim.direction == -1)
                {
                    nextCastNr = currCastNr + Anim.direction;
                }
                else
                {
                    nextCastNr = currCastNr;
                }
            }
            else if (currCastNr == startCastNr && Anim.direction == -1)
            {
                // Returning to 614 while moving backward ends the attack and clears doesAttack,
                // hit and length. The left attack below mirrors this with frames 622–629, a -3
                // offset and missile 632.
                Attack.doesAttack = false;
                Attack.hit = false;
                Attack.length = 0;
                nextCastNr = startCastNr;
            }
            else
            {
                nextCastNr = currCastNr + Anim.direction;
            }
        }
        else if (startCastNr == 622)
        {
            Anim.frameDelay = 1;
            Anim.offsetYnext = 2;
            Anim.offsetXnext = -3;

            if (newAnim || Attack.length == 0)
            {
                nextCastNr = startCastNr;
                Anim.direction = 1;
                Attack.length = 1;
            }
            else if (currCastNr == 629)
            {
                if (Attack.length == 1 && Anim.direction == 1)
                {
                    nextCastNr = currCastNr;
                    createActiveItem(Move.locX, Move.locY, 632);
                }
                else if (Attack.length == 1 && Anim.direction == -1)
                {
                    nextCastNr = currCastNr + Anim.direction;
                }
                else
                {
                    nextCastNr = currCastNr;
                }
            }
            else if (currCastNr == startCastNr && Anim.direction == -1)
            {
                Attack.doesAttack = false;
                Attack.hit = false;
                Attack.length = 0;
                nextCastNr = startCastNr;
            }
            else
            {
                nextCastNr = currCastNr + Anim.direction;
            }
        }

        return nextCastNr;
    }

    public ActiveItem getItemNextAnimationFrame_T2(ActiveItem activeItem, int colNr, int rowNr) {
        int activeItemId = activeItem.activeNr;

        // missile
        if (activeItemId >= 630 && activeItemId <= 631)
        {
            // The missile's reach is Attack.length, changed by 10 per frame in Anim.direction and
            // capped at 64, where it turns back. Trace from 1: 11, 21 … 61, then 71 is capped to
            // 64 and reversed, followed by 54, 44 … 4 and -6. At -6 the item is removed.
            // Anim.direction is the same field the sprite animation uses.
            Attack.length += Anim.direction * 10;
            if (Attack.length > 64)
            {
                Anim.direction = -1;
                Attack.length = 64;
            }

            // offsetY is recomputed from Move.locY every frame, so the missile moves with Marvin.
            activeItem.offsetY = Move.locY - 2;

            // Past 30 the frame changes to 631 and the +15 and -15 cancel. Length 41 gives
            // locX+41, while length 21 under frame 630 gives locX+36.
            if (Attack.length > 30)
            {
                activeItem.activeNr = 631;
                activeItem.offsetX = Move.locX + 15 + Attack.length - 15;
            }
            else
            {
                activeItem.offsetX = Move.locX + 15 + Attack.length;
                activeItem.activeNr = 630;
            }

            // Removing the missile sets Attack.length to 1 while direction stays -1. This is what
            // lets animateMarvinSprite_T2 leave frame 621 and play the attack back.
            if (Attack.length < 1 && Anim.direction == -1)
            {
                activeItem = null;
                Attack.length = 1;
            }
            else
            {
                // Probes a horizontal segment at the missile's height, from locX+length to
                // locX+length+30. A wall hit reverses the missile before it reaches 64.
                decimal pointLeftX = Move.locX + Attack.length;
                decimal pointRightX = Move.locX + 20 + Attack.length + 10;
                decimal bothYs = activeItem.offsetY;
                Feeler result = detectWalls(pointLeftX, bothYs, pointRightX, bothYs, 0, 0, 0, -1);
                if (result.hasHitWall)
                {
                    Anim.direction = -1;
                }
            }
        }
        // missile
        else if (activeItemId >= 632 && activeItemId <= 633)
        {
            Attack.length += Anim.direction * 10;
            if (Attack.length > 64)
            {
                Anim.direction = -1;
                Attack.length = 64;
            }

            activeItem.offsetY = Move.locY - 2;

            if (Attack.length > 30)
            {
                activeItem.activeNr = 633;
                // This mirrors the rightward missile. Past 30 the offset is locX-length; otherwise
                // it is locX-15-length.
                activeItem.offsetX = Move.locX - 15 - Attack.length + 15;
            }
            else
            {
                activeItem.offsetX = Move.locX - 15 - Attack.length;
                activeItem.activeNr = 632;
            }

            if (Attack.length < 1 && Anim.direction == -1)
            {
                activeItem = null;
                Attack.length = 1;
            }
            else
            {
                // The probe segment runs leftward from locX-length to locX-length-30. The last
                // argument is 1 here, against -1 for the rightward missile.
                decimal pointLeftX = Move.locX - Attack.length;
                decimal pointRightX = Move.locX - 20 - Attack.length - 10;
                decimal bothYs = activeItem.offsetY;
                Feeler result = detectWalls(pointLeftX, bothYs, pointRightX, bothYs, 0, 0, 0, 1);
                if (result.hasHitWall)
                {
                    Anim.direction = -1;
                }
            }
        }
        // carrot collectibles
        else if (activeItemId >= 732 && activeItemId <= 741)
        {
            // quasi levitation
            int amplitude = 4;
            int per = 25; // period
            // The bob is offsetY = 4 - 4·sin((frame+phase)·π/25), which stays between 0 and 8 and
            // repeats every 50 frames. Slot 0 holds a per-item phase. At frame+phase 0 the result
            // is 4, and at 25 it is 4 again, on the opposite swing.
            activeItem.offsetY = amplitude - (amplitude * (decimal) Math.Sin(((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI)/per));

            // collectible interactions
            if ((bool) MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // add points & animation element
                int points = 0;
                int aniElem = 0;

                // Each carrot id maps to a score and the id of the score element to spawn. The
                // 100, 200, 300, 500 and 1000 point values use elements 907, 908, 909, 910 and
                // 911.
                switch (activeItem.activeNr)
                {
                    case 732:
                        points = 200;
                        aniElem = 908;
                        break;
                    case 733:
                        points = 200;
                        aniElem = 908;
                        break;
                    case 734:
                        points = 1000;
                        aniElem = 911;
                        break;
                    case 735:
                        points = 1000;
                        aniElem = 911;
                        break;
                    case 736:
                        points = 100;
                        aniElem = 907;
                        break;
                    case 737:
                        points = 300;
                        aniElem = 909;
                        break;
                    case 738:
                        points = 200;
                        aniElem = 908;
                        break;
                    case 739:
                        points = 300;
                        aniElem = 909;
                        break;
                    case 740:
                        points = 100;
                        aniElem = 907;
                        break;
                    case 741:
                        points = 500;
                        aniElem = 910;
                        break;
                    default:
                        break;
                }

                addPoints(points);
                DirectorSound.playSoundNumber(4);

                // The score element is spawned at the carrot's grid location. The carrot then
                // becomes collect particle 914 tagged "single", so it plays once and disappears in
                // the 914–928 branch. Here only slot 0 is overwritten, so any other parameters are
                // kept.
                createActiveItem(activeItem.location[0], activeItem.location[1], aniElem);

                activeItem.activeNr = 914;
                activeItem.frameDelay = 1;
                activeItem.offsetY = -1;
                activeItem.parameters[0] = "single";
            }
        }
        // coin
        else if (activeItemId >= 870 && activeItemId <= 877)
        {
            // set new frame
            if (activeItemId == 877)
            {
                // Each call advances the coin one frame through 870–877 and wraps to 870.
                activeItem.activeNr = 870;
            }
            else
            {
                activeItem.activeNr = activeItemId + 1;
            }

            // collectable interactions
            if ((bool) MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // add points
                addPoints(100);
                addCoins(1);
                DirectorSound.playSoundNumber(1);

                activeItem.activeNr = 914; // Animate collect
                activeItem.frameDelay = 1;
                activeItem.offsetY = -1;
                // A new list replaces all earlier parameters with just "single", which the
                // particle branch reads from slot 0.
                activeItem.parameters = new List<object>();
                activeItem.parameters.Add("single");
            }
        }
        // harmony
        else if (activeItemId == 896)
        {
            // quasi levitation
            int amplitude = 4;
            int per = 25; // period
            activeItem.offsetY = amplitude - (amplitude * (decimal) Math.Sin(((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0]))  * Math.PI)/per));

            // collectible interactions
            if ((bool) MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // add points
                addCoins(10);
                addPoints(1000);
                DirectorSound.playSoundNumber(4);

                activeItem.activeNr = 914; // Animate collect
                activeItem.frameDelay = 1;
                activeItem.offsetY = -1;
                activeItem.parameters = new List<object>();
                activeItem.parameters.Add("single");
            }
        }
        // pearl
        else if (activeItemId == 897)
        {
            // quasi levitation
            int amplitude = 4;
            int per = 25; // period
            activeItem.offsetY = amplitude - (amplitude * (decimal)Math.Sin(((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0]))  * Math.PI)/per));

            // collectible interactions
            if ((bool) MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // add icon to EventViewer
                createActiveItem(activeItem.location[0], activeItem.location[1], 912);

                // add points
                addNrSeconds(60);
                // The pearl grants 60 via addNrSeconds with sound 10, and shows event icon 912
                // rather than points.
                DirectorSound.playSoundNumber(10);

                activeItem.activeNr = 914; // Animate collect
                activeItem.frameDelay = 1;
                activeItem.offsetY = -1;
                activeItem.parameters = new List<object>();
                activeItem.parameters.Add("single");
            }
        }
        // vitality
        else if (activeItemId == 898)
        {
            // quasi levitation
            int amplitude = 4;
            int per = 25; // period
            activeItem.offsetY = amplitude - (amplitude * (decimal)Math.Sin(((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0]))  * Math.PI)/per));

            // collectible interactions
            if ((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // add icon to EventViewer
                createActiveItem(activeItem.location[0], activeItem.location[1], 913);

                // add points
                addLife();
                addPoints(1000);
                DirectorSound.playSoundNumber(9);

                activeItem.activeNr = 914; // Animate collect
                activeItem.frameDelay = 1;
                activeItem.offsetY = -1;
                activeItem.parameters = new List<object>();
                activeItem.parameters.Add("single");
            }
        }
        // flags
        else if (activeItemId >= 899 && activeItemId <= 906)
        {
            // Flag touched
            if (Parser.ParseInt(activeItem.parameters[0]) != Globals.activeFlagID && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                // A flag becomes active only when Marvin touches a flag whose slot 0 differs from
                // Globals.activeFlagID. Touching the flag that is already active does nothing.
                Globals.activeFlagID = Parser.ParseInt(activeItem.parameters[0]);
                DirectorSound.playSoundNumber(11);
            }

            if (Globals.LDtower == 7 || Globals.LDstage > 3)
            {
                activeItem.offsetX = -360;
            }

            // animate or just waving
            if (Parser.ParseInt(activeItem.parameters[0]) == Globals.activeFlagID)
            {
                // Start: make the flag visible
                if (activeItem.offsetY == 0)
                {
                    // offsetY 0 marks the first frame after activation, since the inactive path
                    // always sets it to 0. The flag switches to its visible waving frame and
                    // saveNrSeconds runs once. Refreshing activeItemId lets the wave step below
                    // start from 905.
                    activeItem.activeNr = 905;
                    activeItemId = activeItem.activeNr;
                    activeItem.offsetX = 5;
                    activeItem.offsetY = 13;
                    activeItem.width = 22;
                    activeItem.height = 21;
                    saveNrSeconds();
                }

                // Waving direction
                if (Parser.ParseInt(activeItem.parameters[1]) == 0)
                {
                    // Waving right
                    activeItem.offsetX = 5;
                }
                else
                {
                    // Waving left
                    activeItem.offsetX = 5;
                }

                // counter to wave the flag
                activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;

                // Slot 2 counts calls, so the frame advances every third call. The waving loop is
                // 899 through 905, and 905 wraps to 899.
                if (Parser.ParseInt(activeItem.parameters[2]) >= 3)
                {
                    activeItem.parameters[2] = 0;

                    if (activeItemId == 905)
                    {
                        activeItem.activeNr = 899;
                    }
                    else
                    {
                        activeItem.activeNr = activeItemId + 1;
                    }
                }
            }
            else
            {
                // vorbereiten für die nächste Flagge
                if (Parser.ParseInt(activeItem.parameters[1]) == 0) {
                    // Flag waves left
                    activeItem.activeNr = 906;
                }

                // draw still image
                activeItem.offsetX = 10;
                // An inactive flag shows as a still image. Zeroing offsetY re-arms the activation
                // step above for when this flag is next touched.
                activeItem.offsetY = 0;
                activeItem.width = 38;
                activeItem.height = 15;
            }
        }
        // catched coin from trunk
        else if (activeItemId >= 907 && activeItemId <= 911)
        {
            // Items spawned without parameters are initialised on their first frame. Their pixel
            // position comes from the grid location times Globals.tileH, with y counted down from
            // Globals.LDlevelHeight, and slot 0 starts a frame counter at 0.
            if (activeItem.parameters == null)
            {
                activeItem.offsetX = activeItem.location[0] * Globals.tileH;
                activeItem.offsetY = (Globals.LDlevelHeight - activeItem.location[1]) * Globals.tileH;
                activeItem.parameters = new List<object>() {0};
            }

            activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;

            // The counter reaches 1 on the first call, and the item is removed once it passes 25.
            // It is therefore shown for 25 frames, rising one pixel per frame.
            if (Parser.ParseInt(activeItem.parameters[0]) > 25)
            {
                // Zeit um
                activeItem = null;
            }
            else
            {
                // move the coin up
                activeItem.offsetY = activeItem.offsetY + 1;
            }
        }
        // event icons
        else if (activeItemId >= 912 && activeItemId <= 913)
        {
            // Event icons use the same lazy set-up and 25-frame rising lifetime as the score
            // elements above.
            if (activeItem.parameters == null)
            {
                activeItem.offsetX = activeItem.location[0] * Globals.tileH;
                activeItem.offsetY = (Globals.LDlevelHeight - activeItem.location[1]) * Globals.tileH;
                activeItem.parameters = new List<object>() {0};
            }

            activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;

            if (Parser.ParseInt(activeItem.parameters[0]) > 25)
            {
                // Zeit um
                activeItem = null;
            }
            else
            {
                // Move the icon up
                activeItem.offsetY = activeItem.offsetY + 1;
            }
        }
        // collection particles
        else if (activeItemId >= 914 && activeItemId <= 928)
        {
            // next image or back to first
            if (activeItemId == 928)
            {
                // Frame 928 is the last particle frame. A "loop" particle restarts at 914, while
                // any other value in slot 0 removes the item.
                if ((string) activeItem.parameters[0] == "loop")
                {
                    // Animation continues only with "loop"
                    activeItem.activeNr = 914;
                }
                else
                {
                    activeItem = null;
                }
            }
            else
            {
                activeItem.activeNr = activeItemId + 1;
            }

            // is there a new part to collect?
            if (activeItem != null && (string) activeItem.parameters[0] == "loop" && (bool) MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
            {
                addPoints(250);
                DirectorSound.playSoundNumber(1);

                activeItem.activeNr = 914; // Animate collect
                activeItem.parameters = new List<object>() {null};
                activeItem.parameters[0] = "single";
                Protection.invincible = 1000;
            }
        }

        return activeItem;
    }
    
    // ===================================================================================================================================================================
    // Tower 2
    // ===================================================================================================================================================================
    
    public bool touchActiveItem_T2_skip(ActiveItem activeItem) {
        // Returns false only for the listed tower 2 id ranges and true for all others. Of these
        // ranges, only the boss circle ids change anything in touchActiveItem_T2_action.
        int activeItemId = activeItem.activeNr;
        bool shouldSkip = true; // Indicates if the result evaluates to true, will move to the next sibling and skip this activeItem.

        // snake
        if (activeItemId >= 680 && activeItemId <= 686) 
        {
            shouldSkip = false;
        }
        // lizard
        else if (activeItemId >= 698 && activeItemId <= 704) 
        {
            shouldSkip = false;
        }
        // carrot collectibles
        else if (activeItemId >= 742 && activeItemId <= 755) 
        {
            shouldSkip = false;
        }
        // flower
        else if (activeItemId >= 756 && activeItemId <= 761) 
        {
            shouldSkip = false;
        }
        // chamaeleon
        else if (activeItemId >= 762 && activeItemId <= 777) 
        {
            shouldSkip = false;
        }
        // butterfly
        else if (activeItemId >= 778 && activeItemId <= 797) 
        {
            shouldSkip = false;
        }
        // frog
        else if (activeItemId >= 798 && activeItemId <= 807) 
        {
            shouldSkip = false;
        }
        // stegosaurus
        else if (activeItemId >= 849 && activeItemId <= 859)  
        {
            shouldSkip = false;
        }
        // boss circle: bug, spider, frog
        else if (activeItemId >= 860 && activeItemId <= 869) 
        {
            shouldSkip = false;
        }

        return shouldSkip;
    }

    public ActiveItem touchActiveItem_T2_action(ActiveItem activeItem) {
        int activeItemId = activeItem.activeNr;

        // boss circle: bug, spider, frog
        if (activeItemId >= 860 && activeItemId <= 869) 
        {
            // Each touch lowers the boss circle counter in slot 0, clamped at 0. Every other id is
            // returned unchanged.
            activeItem.parameters[0] = Math.Max(0, Parser.ParseInt(activeItem.parameters[0]) - 1);
        }

        return activeItem;
    }

    public ActiveItem resetActiveItem_T2(ActiveItem activeItem)
    {
        // Boss circle parts keep their parameters and only have their offsets zeroed. Score
        // elements (907–911), event icons (912–913) and collect particles (914–928) are dropped by
        // returning null.
        int activeItemId = activeItem.activeNr;

        // boss circle: bug, spider, frog
        if (activeItemId >= 860 && activeItemId <= 869) 
        {
            activeItem.offsetX = 0;
            activeItem.offsetY = 0;
        }
        else if (activeItemId >= 907 && activeItemId <= 911) {
            // carrot catched
            activeItem = null;
        }
        else if (activeItemId >= 912 && activeItemId <= 913) {
            // icon
            activeItem = null;
        }
        else if (activeItemId >= 914 && activeItemId <= 928) {
            // flash
            activeItem = null;
        }
        else 
        {
            // Unknown ids are only logged, and the item is returned unchanged so it stays in play.
            Debug.Log("ResetActive Item T2: " + activeItemId);
        }
        return activeItem;
    }
}
