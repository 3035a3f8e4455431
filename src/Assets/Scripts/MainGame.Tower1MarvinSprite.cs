/*
 * Picks the next cast number (animation frame) for Marvin in Tower 1 and sets the shared timing
 * and offset fields that go with that frame. The method branches on the first frame of the current
 * pose: looping standing poses, a jump/fall sequence indexed by jumpTime, held looking-around
 * poses, punches that play forward and then in reverse, a looping spring death and two fall-death
 * sequences. Besides the returned frame it writes frameDelay, offsetYnext/offsetXnext, direction,
 * jumpTime, isSticky, dies and doesAttack on Marvin, and it may spawn a punch item or play a
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using ApprenticeCore;

public partial class MainGame : MonoBehaviour
{
    public int animateMarvinSprite_T1(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
    {
        // Stays 0 when startCastNr matches no branch, and also on the final frame of a death
        // sequence, where no branch assigns it.
        int castNr = 0;

        // Above frame delay and Y-Offset are set for each Marvin pose
        if (startCastNr == 600) // L 600 - standing left
        {
            Marvin.Anim.frameDelay = 5;
            Marvin.Anim.offsetYnext = 4;
            Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;

            // Loops the pose: on endCastNr, or when newAnim restarts it, the frame wraps back to
            // startCastNr.
            if (newAnim || currCastNr == endCastNr)
                castNr = startCastNr;
            else
                castNr = currCastNr + 1;
        }
        else if (startCastNr == 608) // R 608 - standing right
        {
            Marvin.Anim.frameDelay = 5;
            Marvin.Anim.offsetYnext = 4;
            Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;  
            if (newAnim || currCastNr == endCastNr)
                castNr = startCastNr;
            else
               castNr = currCastNr + 1;
        }
        else if (startCastNr == 616 || startCastNr == 628) // L616(in jump) 628(in fall)
        {
            // hit platform before animation was complete
            if (Marvin.Jump.jumpTime > Marvin.Constant.jumpLand && Marvin.Move.hitPlatform == false)
            {
                // Still airborne while jumpTime has passed the landing point, so jumpTime drops
                // back to jumpDelay and the in-air frames continue.
                Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;
            }
            else if (Marvin.Jump.jumpTime < Marvin.Constant.jumpLand && Marvin.Move.hitPlatform == true)
            {
                // Landed early, so jumpTime skips ahead to jumpLand and the landing frames play.
                Marvin.Jump.jumpTime = Marvin.Constant.jumpLand;
            }
             
            Marvin.Anim.offsetYnext = 8;

            // speed up that landing ...
            if (Marvin.Jump.jumpTime == 1)
            {
                Marvin.Anim.frameDelay = 4;
            }
            else if (Marvin.Jump.jumpTime >= 2 && Marvin.Jump.jumpTime <= 3)
            {
                Marvin.Anim.frameDelay = 5;
            }
            else if (Marvin.Jump.jumpTime == 4)
            {
                Marvin.Anim.frameDelay = 8;
            }
            else if (Marvin.Jump.jumpTime >= 5 && Marvin.Jump.jumpTime <= 6)
            {
                Marvin.Anim.frameDelay = 4;
            }
            else if (Marvin.Jump.jumpTime >= 7 && Marvin.Jump.jumpTime <= 12)
            {
                Marvin.Anim.frameDelay = 2;
            }

            // The frame is an offset into the pose by jumpTime, e.g. start 616 with jumpTime 4
            // gives 619, and jumpTime 1 gives 616 itself.
            castNr = (startCastNr + Marvin.Jump.jumpTime - 1);
        }
        else if (startCastNr == 627) // Left Standing looking around
        {
            // Looking-around poses hold a single frame for boredDelay.
            Marvin.Anim.frameDelay = Marvin.Constant.boredDelay;
            Marvin.Anim.offsetYnext = 8;
            castNr = startCastNr;
        }
        else if (startCastNr == 639) // Right Standing looking around
        {
            Marvin.Anim.frameDelay = Marvin.Constant.boredDelay;
            Marvin.Anim.offsetYnext = 8;
            castNr = startCastNr;
        }
        else if (startCastNr == 640) // Marvin Dying Left
        {
            Marvin.Anim.offsetYnext = 4;
            // Keeps Marvin sticky for the whole death sequence; it is released only on the final
            // frame.
            Marvin.Move.isSticky = true;

            // While still falling, frame 675 is shown with a short delay of 2.
            if (Marvin.Move.hitPlatform == false)
            {
                Marvin.Anim.frameDelay = 2;
                castNr = 675;
            }
            else if (newAnim && currCastNr != 675)
            {
                castNr = 675;
                Marvin.Anim.frameDelay = 25;
            }
            else if (currCastNr == 675)
            {
                // A delay below 25 here means 675 was shown during the fall, so it is held once
                // more for 25; the next pass starts the death frames and plays sound 3.
                if (Marvin.Anim.frameDelay < 25)
                {
                    castNr = 675;
                    Marvin.Anim.frameDelay = 25;
                }
                else
                {
                    castNr = startCastNr;
                    Marvin.Anim.frameDelay = 2;
                    DirectorSound.playSoundNumber(3);
                }
            }
            else if (currCastNr == endCastNr)
            {
                // Reaching endCastNr marks Marvin dead and releases stickiness; castNr stays 0 and
                // is returned as such.
                Marvin.Protection.dies = "dead";
                Marvin.Move.isSticky = false;
            }
            else
            {
                castNr = currCastNr + 1;
                Marvin.Anim.frameDelay = 2;
            }
        }
        else if (startCastNr == 659) // Marvin Punching Left
        {
            Marvin.Anim.offsetYnext = 4;
            Marvin.Anim.offsetXnext = 6;
            Marvin.Anim.frameDelay = 2;

            // direction is 1 while the punch winds up and -1 once it retracts, so the same frames
            // play forward and then backward.
            if (newAnim)
            {
                Marvin.Anim.direction = 1;
                castNr = startCastNr;
            }
            else if (currCastNr + Marvin.Anim.direction == endCastNr)
            {
                // At the peak frame the punch item is spawned at Marvin's location, frameDelay 10
                // holds the pose, and the playback reverses.
                castNr = currCastNr + Marvin.Anim.direction;
                Marvin.Anim.direction = -1;
                Marvin.Anim.frameDelay = 10;
                createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 904); // left punch
                DirectorSound.playSoundNumber(21);
            }
            else if (currCastNr == startCastNr && Marvin.Anim.direction == -1)
            {
                // Back at the first frame while reversing, the attack ends and the pose switches
                // to looking around left (627) with the offsets reset.
                Marvin.Attack.doesAttack = false;
                castNr = 627;
                Marvin.Anim.offsetYnext = 8;
                Marvin.Anim.offsetXnext = 0;
            }
            else
                castNr = currCastNr + Marvin.Anim.direction;
        }
        else if (startCastNr == 667) // Marvin Punching Right
        {
            Marvin.Anim.frameDelay = 2;
            Marvin.Anim.offsetYnext = 4;
            Marvin.Anim.offsetXnext = -5;

            if (newAnim)
            {
                Marvin.Anim.direction = 1;
                castNr = startCastNr;
            }
            else if (currCastNr + Marvin.Anim.direction == endCastNr)
            {
                // Mirrors the left punch, spawning item 917 at the peak frame.
                castNr = currCastNr + Marvin.Anim.direction;
                Marvin.Anim.frameDelay = 10;
                Marvin.Anim.direction = -1;
                createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 917); // right punch
                DirectorSound.playSoundNumber(21);
            }
            else if (currCastNr == startCastNr && Marvin.Anim.direction == -1)
            {
                Marvin.Attack.doesAttack = false;
                // The right punch ends in looking around right (639).
                castNr = 639;
                Marvin.Anim.offsetYnext = 8;
                Marvin.Anim.offsetXnext = 0;
            }
            else
                castNr = currCastNr + Marvin.Anim.direction;
        }
        else if (startCastNr == 675) // MarvinDieOnSpringLeft
        {
            Marvin.Anim.offsetYnext = 4;

             if (currCastNr == endCastNr) // last pose, see if we can mess around with the timing
            {
                // On the end frame the delay is normally 3, so a random hold of 51 to 99 is chosen
                // once; a delay that is already 50 or more is left alone.
                if (Marvin.Anim.frameDelay < 50)
                {
                    Marvin.Anim.frameDelay = rand.Next(1, 50) + 50;
                }
            }
            else
                Marvin.Anim.frameDelay = 3;

            // The pose loops, wrapping from endCastNr back to startCastNr.
            if (newAnim)
                castNr = startCastNr;
            else if (currCastNr == endCastNr)
                castNr = startCastNr;
            else
                castNr = currCastNr + 1;
        }
        else if (startCastNr == 681) // Left Fatal Drop
        {
            Marvin.Anim.offsetYnext = 4;
            // Same sequence as the 640 death branch, but sound 8 plays when the death frames
            // start.
            Marvin.Move.isSticky = true;

            if (Marvin.Move.hitPlatform == false)
            {
                Marvin.Anim.frameDelay = 2;
                castNr = 675; // with dying angel over his shoulder
            }
            else if (newAnim && currCastNr != 675)
            {
                castNr = 675;
                Marvin.Anim.frameDelay = 25; // show the angel over his shoulder for a while
            }
            else if (currCastNr == 675)
            {
                if (Marvin.Anim.frameDelay < 25)
                {
                    castNr = 675;
                    Marvin.Anim.frameDelay = 25; // show the angel over his shoulder,longer this time
                }
                else
                {
                    castNr = startCastNr;
                    Marvin.Anim.frameDelay = 2;
                    DirectorSound.playSoundNumber(8);
                }
            }
            else if (currCastNr == endCastNr)
            {
                // As in the 640 branch, the final frame sets dies to "dead" and 0 is returned.
                Marvin.Protection.dies = "dead";
                Marvin.Move.isSticky = false;
            }
            else
            {
                castNr = currCastNr + 1;
                Marvin.Anim.frameDelay = 2;
            }
        }

        return castNr;
    }
 
}
