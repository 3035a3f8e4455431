/*
 * Plays a scripted game-over scene, one step per fixed update, and then hands control to the
 * high-score marker. Start extracts the scene's graphics and music, builds seven sprites keyed by
 * cast number (1 to 6 plus the PortraitAlpha overlay) and places them. FixedUpdate advances
 * frameCount and frameProgress and runs the timeline window that frameProgress falls in: overlay
 * fade-out, walk, look-up, wobble, bulb blink, then fade back in. A held ButtonOne starts a
 * separate 100-step fade that overrides the timeline and also ends at the high-score marker. The
 * animate helpers choose sprite 3's member from frameCount, which keeps counting while
 * frameProgress is held during the walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOver: MonoBehaviour {
    public ApprenticeCore.ExtractFilesData extractFilesData; // Projector :( Can't be unity serialized or null.

    /// <summary>
    /// -1 means no skip is running. Once ButtonOne is seen it counts from 1 to 100 as the skip fade
    /// runs, and above 100 the scene exits.
    /// </summary>
    public int skipFrameNr = -1;
    /// <summary>
    /// Counts every fixed step since Start, unlike frameProgress. The walk, blink and look-up
    /// members derived from it therefore advance even while the timeline is held.
    /// </summary>
    public int frameCount = -1;
    /// <summary>
    /// Timeline position. It starts at -1 so the first FixedUpdate lands on 0, and it is pinned at
    /// 52 while sprite 3 walks in.
    /// </summary>
    public int frameProgress = -1;
    public Dictionary<int, ApprenticeCore.DirectorObject> dctSprite = new Dictionary<int, ApprenticeCore.DirectorObject>();
    public System.Random rand = new System.Random();
    /// <summary>
    /// Created at frameProgress 0 with six null slots, keys 0 to 5. Slot 5 is filled at
    /// frameProgress 234, and the bulb blink from 285 on reads it, so it must be filled by then.
    /// </summary>
    public Dictionary<int, ApprenticeCore.IntroItem> dctGameOverItems;

    void Start() {
#pragma warning disable CA1806 // suppress warning for unused returns.

        IList<string> lstErrorMsg = new List<string>();
        // Errors from both extractions accumulate in one list and are shown together in
        // txtFeedback; Start carries on either way.
        ApprenticeCore.Library.Extract("go_gfx.dat", ref lstErrorMsg);
        ApprenticeCore.Library.Extract("track21.cda", ref lstErrorMsg);
        if (lstErrorMsg.Count > 0) {
            ApprenticeCore.Functions.SetText("txtFeedback", string.Join("\r\n", lstErrorMsg));
        }

        skipFrameNr = -1;
        frameCount = -1;
        frameProgress = -1;

        // Each cast number serves as both the created GameObject's sprite number and its key in
        // dctSprite.
        IList<int> lstSpriteNr = new List<int> { ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha };
        for (int i = 1; i <= 6; i++) {
            lstSpriteNr.Add(i);
        }

        foreach (int spriteNr in lstSpriteNr) {
            GameObject g = ApprenticeCore.Functions.CreateGameObject(spriteNr);
            dctSprite.Add(spriteNr, new ApprenticeCore.DirectorObject(g, ""));
        }

        dctSprite[1].SetMember(26, 1);
        dctSprite[2].SetMember(224, 13);
        dctSprite[3].SetMember(106, 13);
        dctSprite[4].SetMember(157, 13);
        dctSprite[5].SetMember(150, 13);
        dctSprite[6].SetMember(152, 13);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        dctSprite[1].SetLoc(192, 140);
        dctSprite[2].SetLoc(192, 140);
        dctSprite[3].SetLoc(150, 91);
        dctSprite[4].SetLoc(151, 77);
        dctSprite[5].SetLoc(148, 93);
        dctSprite[6].SetLoc(148, 106);
        dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

        // Remove green background from corner/maze members
        for (int i = 2; i <= 5; i++) {
            dctSprite[i].SetShader("RemoveGreen");
        }

        ApprenticeCore.DirectorSound.GameObject = new GameObject("Sound");
        ApprenticeCore.Functions.SetFrameTempo();
#pragma warning restore CA1806 // Reset the warning to its default value.
    }


    void FixedUpdate() {
        int sGoto = ApprenticeCore.Constants.Marker.GameOver;

        this.frameCount++;
        this.frameProgress++;
        // First step. Both counters are bumped again inside, so the next step sees 2 and the
        // overlay fade below starts at blend 96.
        if (this.frameProgress == 0) {
            this.dctSprite[2].SetVisibility(true);
            this.dctSprite[2].SetBlend(100);
            for (int i = 3; i <= 6; i++) {
                this.dctSprite[i].SetVisibility(false);
            }

            this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
            this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
            this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);
            this.frameProgress++;
            this.frameCount++;
            ApprenticeCore.DirectorSound.playMusicNumber(120);
            ApprenticeCore.DirectorSound.setMusicLevel(255);
            // puppa_acts[6] -> max. 4 -> blinkItemInit

            this.dctGameOverItems = new Dictionary<int, ApprenticeCore.IntroItem>();
            for (int i = 0; i <= 5; i++) {
                this.dctGameOverItems.Add(i, null);
            }
        } else if (0 < this.frameProgress && this.frameProgress <= 51) {
            if (this.frameProgress <= 50) {
                // Blend falls by 2 per step, from 100 - 2*2 = 96 at step 2 down to 0 at step 50.
                // At step 51 the overlay is hidden.
                this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - (this.frameProgress * 2));
            } else {
                this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(false);
            }
        } else if (51 < frameProgress && frameProgress <= 90) {
            // Marvin walk to pos
            if (frameProgress == 52) {
                // Placed off the left edge only on the first walk step. Later steps read 53,
                // because frameProgress is reset to 52 below.
                this.dctSprite[3].SetLoc(-20, 96);
                this.dctSprite[3].SetVisibility(true);
            }
            // Walks 2 units per step from -20 and reaches exactly 150 after 85 steps. Resetting
            // frameProgress to 52 holds the timeline until then, after which it resumes from 53 to
            // 90.
            if (dctSprite[3].GetLocX() < 150) {
                dctSprite[3].SetLocX(dctSprite[3].GetLocX() + 2);
                this.animateGameOverMarvinWalk();
                frameProgress = 52; // wait till position reached
            } else {

                // Once in position, sprite 4 is shown and the blink helper runs each step. The
                // blink keys on absolute frameCount, so which of its keyed frames fall in this
                // window depends on how long the walk took.
                this.dctSprite[4].SetVisibility(true);
                this.dctSprite[4].SetLoc(150, 76);
                this.dctSprite[4].SetMember(158, 0);
                this.animateGameOverMarvinBlink();
            }
        } else if (90 < this.frameProgress && this.frameProgress <= 950) {

            // puppa_acts[9], part 1
            if (this.frameProgress == 91) {
                // Sprite 5 starts at y 318 and rises 20 per step on steps 173 to 183, so 11 steps
                // bring it to 318 - 220 = 98.
                this.dctSprite[5].SetLoc(148, 318);
                this.dctSprite[5].SetVisibility(true);
            }
            if (this.frameProgress < 180) {
                this.animateGameOverMarvinLookUp();
            }

            if (172 < this.frameProgress && this.frameProgress < 184) {
                this.dctSprite[5].SetLocY(dctSprite[5].GetLocY() - 20);
            }

            // puppa_acts[9], part 2
            if (184 < this.frameProgress && this.frameProgress <= 234) {
                // down
                decimal speedY = 0m;
                // Steps 185 to 234: the first step moves +6, steps 186 to 233 repeat -6, -6, +6,
                // +6 by frameProgress modulo 4 (net zero over 12 cycles), and the last step moves
                // -6. Sprites 2 to 6 therefore end where they started.
                if (this.frameProgress == 185) {
                    speedY = 6m;
                } else if (this.frameProgress == 234) {
                    speedY = -6m;
                } else if ((this.frameProgress % 4) == 0) {
                    speedY = 6m;
                } else if ((this.frameProgress % 4) == 1) {
                    speedY = 6m;
                } else if ((this.frameProgress % 4) == 2) {
                    speedY = -6m;
                } else if ((this.frameProgress % 4) == 3) {
                    speedY = -6m;
                }

                // Sprites 2 to 6 move together, including any that are still hidden.
                for (int i = 2; i <= 6; i++) {
                    dctSprite[i].SetLocY(dctSprite[i].GetLocY() + speedY);
                }
            } else if (234 < this.frameProgress && this.frameProgress <= 284) {
                // up
                decimal speedY = 0m;
                // Same pattern at half amplitude over steps 235 to 284: -3 first, then +3, +3, -3,
                // -3, and +3 last, again netting zero.
                if (this.frameProgress == 235) {
                    speedY = -3m;
                } else if (this.frameProgress == 284) {
                    speedY = 3m;
                } else if ((this.frameProgress % 4) == 0) {
                    speedY = 3m;
                } else if ((this.frameProgress % 4) == 1) {
                    speedY = 3m;
                } else if ((this.frameProgress % 4) == 2) {
                    speedY = -3m;
                } else if ((this.frameProgress % 4) == 3) {
                    speedY = -3m;
                }

                for (int i = 2; i <= 6; i++) {
                    dctSprite[i].SetLocY(dctSprite[i].GetLocY() + speedY);
                }
            }

            // last action:(could be tilt to left side of screen in next frames!)
            if (this.frameProgress == 234) {
                // Runs after the wobble for step 234 has already moved sprite 5, then nudges it
                // down 1 more. Delay 0 and Direction 0 let the first blink update at step 285
                // change member at once.
                this.dctSprite[5].SetMember(151, 0);
                this.dctSprite[5].SetLocY(this.dctSprite[5].GetLocY() + 1);
                ApprenticeCore.IntroItem introItem = new ApprenticeCore.IntroItem();
                introItem.Delay = 0;
                introItem.FrameCount = 0;
                introItem.Direction = 0;
                introItem.MemberNr = 152;
                dctGameOverItems[5] = introItem;

                this.dctSprite[6].SetVisibility(true);
            }

            // puppa_acts[10], blink light-bulb
            if (this.frameProgress > 284) {
                // Every 4 steps, MemberNr climbs from 152 to 156 with Direction 1, then descends
                // with -1. Back at 152, Direction becomes 0 and Delay is a random 0, 25, 50 or 75
                // steps before the next climb. At 285, Delay 0 is met, so Direction turns 1 and
                // MemberNr becomes 153.
                ApprenticeCore.IntroItem introItem = this.dctGameOverItems[5];
                introItem.FrameCount++;
                if (introItem.FrameCount >= introItem.Delay) {
                    introItem.FrameCount = 0;
                    introItem.Delay = 4;
                    if (introItem.Direction == 0) {
                        introItem.Direction = 1;
                    } else if (introItem.Direction == 1 && introItem.MemberNr == 156) {
                        introItem.Direction = -1;
                    } else if (introItem.Direction == -1 && introItem.MemberNr == 152) {
                        introItem.Direction = 0;
                        introItem.Delay = rand.Next(0, 4) * 25;
                    }
                    introItem.MemberNr += introItem.Direction;
                }
                this.dctSprite[6].SetMember(introItem.MemberNr, 0);
            }

            // faster fading and sound
            if (900 < this.frameProgress && this.frameProgress <= 950) {
                if (this.frameProgress == 901) {
                    this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                }
                // Over steps 901 to 950, the music level drops by 5.1 per step, from 249.9 to 0 at
                // 950, while the overlay blend rises from 2 to 100.
                ApprenticeCore.DirectorSound.setMusicLevel(255 - (2.55 * (frameProgress - 900) * 2));
                this.dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend((frameProgress - 900) * 2);
            }
        } else if (frameProgress > 950) {
            sGoto = ApprenticeCore.Constants.Marker.HighScore;
            // ... and stop the music:
            ApprenticeCore.DirectorSound.stopMusic();
        }

        // Only the first press starts the skip; pressing again while it runs does not restart it.
        if (Input.GetKey(ApprenticeCore.Constants.Keys.ButtonOne) && this.skipFrameNr == -1) {
            this.skipFrameNr = 1;
        }

        // Skip on key press, start fade to black //
        if (this.skipFrameNr != -1) {
            // Runs after the timeline branch, so its values win for this step. Blend becomes the
            // larger of the skip count and the overlay's current blend, so a more opaque overlay
            // is kept. Music falls 2.55 per step and reaches 0 at count 100. The scene leaves on
            // the step that sees 101.
            if (0 < this.skipFrameNr && this.skipFrameNr <= 100) {
                int blendNr = dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].GetBlend();
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetBlend(System.Math.Max(this.skipFrameNr, blendNr));
                dctSprite[ApprenticeCore.Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
                ApprenticeCore.DirectorSound.setMusicLevel(255 - (2.55 * this.skipFrameNr));
                this.skipFrameNr += 1;
            } else if (this.skipFrameNr > 100) {
                sGoto = ApprenticeCore.Constants.Marker.HighScore;
                // ... and stop the music:
                ApprenticeCore.DirectorSound.stopMusic();
            }
        }


        // GotoFrame is called only when a branch chose a marker other than GameOver.
        if (sGoto != ApprenticeCore.Constants.Marker.GameOver) {
            ApprenticeCore.Functions.GotoFrame(sGoto);
        }
    }


    void animateGameOverMarvinWalk() {
        if ((this.frameCount % 5) == 0) {
            // Every fifth frameCount steps through 8 walk members from 106; frameCount 45 gives
            // 106 + 9 % 8 = 107.
            dctSprite[3].SetMember(106 + (this.frameCount / 5) % 8, 0);
        }
    }

    void animateGameOverMarvinBlink() {
        // blink before looking up.
        if (this.frameCount == 130) {
            dctSprite[3].SetMember(114, 0);
        }
        if (this.frameCount == 134) {
            dctSprite[3].SetMember(115, 0);
        }
        if (this.frameCount == 138) {
            dctSprite[3].SetMember(116, 0);
        }
        if (this.frameCount == 142) {
            dctSprite[3].SetMember(117, 0);
        }
        if (this.frameCount == 146) {
            dctSprite[3].SetMember(116, 0);
        }
        if (this.frameCount == 150) {
            dctSprite[3].SetMember(115, 0);
        }
        if (this.frameCount == 154) {
            dctSprite[3].SetMember(114, 0);
        }
    }

    void animateGameOverMarvinLookUp() {
        // Decimal division and Floor advance one member per 4 frames counted from frameCount 168.
        // Frame 176 gives 118 + 2 = 120, and frame 166 gives floor(-0.5) = -1, so 117.
        dctSprite[3].SetMember(118 + (int)(System.Math.Floor((this.frameCount - 168) / 4m)), 0);
    }


}
