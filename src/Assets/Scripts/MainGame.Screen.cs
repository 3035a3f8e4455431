/*
 * Runs the end-of-stage sequence and the per-frame redraw of the scrolling tower screen.
 * ExitFrameStageComplete counts local frames from its first call and plays a timed sequence chosen
 * by tower and stage: a boss banner, a stage banner with fade-out, or a sea-dream tally of coins,
 * bonus and points. It then moves Marvin, derives scrollY and calls setScreen, which redraws
 * background, tile and item sprites from the level lists. Most other methods dispatch on
 * Globals.LDtower to per-tower variants. makeActiveItems builds the static (per-cell) and mobile
 * item lists that setScreenSprites draws, and createActiveItem fills null mobile slots before
 * appending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ApprenticeCore;
using static ApprenticeCore.Marvin;

public partial class MainGame : MonoBehaviour {

	public void ExitFrameStageComplete() {
		// Both Protection values are saved here and written back after Marvin is moved and
		// animated, so changes made to them during this frame are undone.
		int marvin_angel = Protection.angel;
		string marvin_dies = Protection.dies;
		// marker stays Complete unless a branch picks another frame, and only a changed marker
		// triggers GotoFrame at the end.
		int marker = Constants.Marker.Complete;
		
		// EXIT FRAME
		if (initFrameCount == 0) {
			// A zero initFrameCount means the sequence has not started, so it is anchored here and
			// levelFrameCount starts at 0. Later branches rewind initFrameCount to hold or jump
			// this local timer.
			initFrameCount = Globals.levelFrameCount;
		}
		int levelFrameCount = Globals.levelFrameCount - initFrameCount;
		// Towers below 7 use three phases: up to frame 400 a banner, frames 401 to 450 a fade of
		// the portrait overlay and the music, and after 450 the sprites are hidden and marker
		// becomes Treasure.
		if (Globals.LDtower < 7) {		// NOT A SEADREAM
			if (levelFrameCount <= 400) {
				if (Globals.LDstage == 4) {
					if (levelFrameCount == 0) {
						dctSprite[712].SetVisibility(true);
						dctSprite[712].SetMember(84, 0);
						dctSprite[712].SetBlend(100);
						dctSprite[712].SetLoc(Globals.movieWidth / 2, -50);
					}
					decimal locY = -25;
					if (levelFrameCount >= 20 & levelFrameCount < 35) {
						// Cubic approach to the centre: at frame 20 the offset is (20-35)^3/25 =
						// -135, so the sprite sits 135 above centre, and at 35 it reaches centre.
						// Before frame 20 it stays at -25, above the screen.
						locY = Globals.movieHeight / 2 + (decimal)Math.Pow((levelFrameCount - 35), 3) / 25;
					} else if (levelFrameCount >= 35 & levelFrameCount < 80) {
						if (levelFrameCount == 35) {
							DirectorSound.playSoundNumber(9);
						}
						locY = Globals.movieHeight / 2;
					} else if (levelFrameCount >= 80 & levelFrameCount <= 95) {
						// The same curve mirrored: offset 0 at frame 80 and +135 at frame 95, so
						// the sprite leaves downward.
						locY = Globals.movieHeight / 2 + (decimal)Math.Pow((levelFrameCount - 80), 3) / 25;
					} else if (levelFrameCount > 95) {
						// This makes the local count exactly 400 now, so the next frame is 401 and
						// the fade phase starts without waiting out the rest of the 400 frames.
						initFrameCount = Globals.levelFrameCount - 400;  //restart timer for normal screen
					}
					dctSprite[712].SetLocY(locY);
				} else {
					if (levelFrameCount == 0) {
						DirectorSound.stopMusic();
					}
					if (levelFrameCount == 50) {
						dctSprite[712].SetVisibility(true);
						dctSprite[712].SetMember(76, 0);
						dctSprite[712].SetBlend(100);
						dctSprite[712].SetLoc(Globals.movieWidth / 2, Globals.movieHeight / 2 + 5);
						dctSprite[713].SetVisibility(true);
						dctSprite[713].SetMember(76 + Globals.LDstage, 0);
						dctSprite[713].SetBlend(100);
						dctSprite[713].SetLoc(Globals.movieWidth / 2 + 43, Globals.movieHeight / 2 + 25);
						DirectorSound.playMusicNumber(117);
					}
				}
			} else if (levelFrameCount > 400 & levelFrameCount <= 450) {
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
				// Blend rises by 2 per frame, reaching 100 at frame 450, while music level falls
				// by 5.1 per frame, from 255 to 0 at frame 450.
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((levelFrameCount - 400) * 2);
				DirectorSound.setMusicLevel(255 - 2.55 * (levelFrameCount - 400) * 2);
			} else {
				dctSprite[712].SetVisibility(false);
				dctSprite[713].SetVisibility(false);
				// For the boss stage this Treasure marker is overridden further down by
				// StartDream, since that check runs later in the same frame.
				marker = Constants.Marker.Treasure;
				DirectorSound.stopMusic();
			}
		} else if (Globals.LDtower == 7) {
			// SEADREAM
			if (levelFrameCount == 0) {
				// Frame 0 setup: overlay 290 at half blend, a row of six digit sprites 712-717 at
				// y 210 for the bonus and 726-731 at y 190 for the points, two label sprites,
				// sprites 718-724 hidden until later, and the portrait overlay at blend 0.
				dctSprite[290].SetVisibility(true);
				dctSprite[290].SetBlend(50);
				dctSprite[290].SetMember(26, 0);
				for (int i = 712; i <= 717; i++) {
					dctSprite[i].SetVisibility(true);
					// Digits step 11 pixels from x 217, so sprite 712 sits at 217 and 717 at 272.
					dctSprite[i].SetLoc((i - 712) * 11 + 217, 210);
					dctSprite[i].SetBlend(100);
					dctSprite[i].SetShader("RemoveGreen");
					dctSprite[i].SetMember(101, 1);
				}
				for (int i = 718; i <= 724; i++) {
					dctSprite[i].SetVisibility(false);
					dctSprite[i].SetBlend(100);
				}
				for (int i = 726; i <= 731; i++) {
					dctSprite[i].SetVisibility(true);
					dctSprite[i].SetLoc((i - 726) * 11 + 217, 190);
					dctSprite[i].SetBlend(100);
					dctSprite[i].SetShader("RemoveGreen");
					dctSprite[i].SetMember(101, 1);
				}
				dctSprite[733].SetMember(714, 8);
				dctSprite[733].SetLoc(159, 210);
				dctSprite[733].SetVisibility(true);
				dctSprite[733].SetBlend(100);
				dctSprite[734].SetMember(715, 8);
				dctSprite[734].SetLoc(138, 190);
				dctSprite[734].SetVisibility(true);
				dctSprite[734].SetBlend(100);
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(0);
				// Points are clamped to 0..999999 so they fit six digits. The loop writes the
				// lowest digit into 731 and moves left, e.g. 1234 sets 731..726 to 4,3,2,1,0,0,
				// each as member 101 plus the digit.
				int q = Math.Max(0, Math.Min(StatusBar.points, 999999));
				int m = 0;
				for (int i = 0; i <= 5; i++) {
					m = q % 10;
					dctSprite[731 - i].SetMember(101 + m, 0);
					q = (q - m) / 10;
				}
				tmpBonusPoints = 0;
			} else if (StatusBar.coins > 0) {
				if (levelFrameCount % 10 == 0) {
					tmpBonusPoints = tmpBonusPoints + 100;
					DirectorSound.playSoundNumber(1);
					StatusBar.coins--;
					int m = 0;
					int q = tmpBonusPoints;
					for (int i = 0; i <= 5; i++) {
						m = q % 10;
						dctSprite[717 - i].SetMember(101 + m, 0);
						q = (q - m) / 10;
					}
					showCoins();
					// Rewinding to 50 makes the next frame 51, so the next conversion comes at 60;
					// this holds the counter below the 75 and 100 thresholds used once the coins
					// run out.
					initFrameCount = Globals.levelFrameCount - 50;
				}
			} else if (tmpBonusPoints > 0) {
				// Only a bonus of exactly 5000 at frame 75 earns the extra 10000, which also shows
				// sprite 735 and creates two items 43 below Marvin's locY, at x 129 and 230.
				if (levelFrameCount == 75 & tmpBonusPoints == 5000) {
					tmpBonusPoints = tmpBonusPoints + 10000;
					int m = 0;
					int q = tmpBonusPoints;
					for (int i = 0; i <= 5; i++) {
						m = q % 10;
						dctSprite[717 - i].SetMember(101 + m, 0);
						q = (q - m) / 10;
					}
					dctSprite[735].SetMember(716, 8);
					dctSprite[735].SetLoc(192, 170);
					dctSprite[735].SetVisibility(true);
					dctSprite[735].SetBlend(100);
					createActiveItem(129, Move.locY + 43, 668);
					createActiveItem(230, Move.locY + 43, 668);
					DirectorSound.playSoundNumber(4);
				}
				// After frame 100, each tenth frame moves up to 500 from the bonus into the
				// points. Bonus values are multiples of 100, so t is 500 or the whole remainder,
				// e.g. 1200 moves as 500, 500, then 200.
				if (levelFrameCount > 100 & levelFrameCount % 10 == 0) {
					int t;
					if (tmpBonusPoints > 400) {
						t = 500;
					} else if (tmpBonusPoints > 300) {
						t = 400;
					} else if (tmpBonusPoints > 200) {
						t = 300;
					} else if (tmpBonusPoints > 100) {
						t = 200;
					} else {
						t = 100;
					}
					tmpBonusPoints = tmpBonusPoints - t;
					StatusBar.points = StatusBar.points + t;
					DirectorSound.playSoundNumber(1);
					int m = 0;
					int q = tmpBonusPoints;
					for (int i = 0; i <= 5; i++) {
						m = q % 10;
						dctSprite[717 - i].SetMember(101 + m, 0);
						q = (q - m) / 10;
					}
					m = 0;
					q = StatusBar.points;
					for (int i = 0; i <= 5; i++) {
						m = q % 10;
						dctSprite[731 - i].SetMember(101 + m, 0);
						q = (q - m) / 10;
					}
					// Rewinding to 100 keeps the transfers ten frames apart until the bonus
					// reaches zero.
					initFrameCount = Globals.levelFrameCount - 100;
				}
			} else if (StatusBar.HasMagic()) {
				// The five sprites bob on a sine: y = 90 - 5*sin((n + k*2.5)*pi/22) for sprite k,
				// so each is 2.5 frames behind its left neighbour and one full wave takes 44
				// frames.
				decimal ampJump = 5;
				int period = 22;
				for (int i = 718; i <= 722; i++) {
					dctSprite[i].SetVisibility(true);
					dctSprite[i].SetBlend(100);
					dctSprite[i].SetMember(663 + i - 718, 8);
					dctSprite[i].SetLoc((i - 718) * 24 + 147, 90 - ampJump * (decimal)Math.Sin((levelFrameCount + (i - 718) * 2.5) * Math.PI / period));
					dctSprite[i].SetShader("RemoveGreen");
				}
				if (levelFrameCount > 120) {
					dctSprite[723].SetVisibility(true);
					dctSprite[723].SetBlend(100);
					dctSprite[723].SetMember(717, 8);
					dctSprite[723].SetLoc(192, 60);
				}
				// The life is added on exactly one frame, the first frame sprite 723 is shown.
				if (levelFrameCount == 121) {
					addLife();
					DirectorSound.playSoundNumber(9);
				}
				if (levelFrameCount >= 320 & levelFrameCount >= 320 & levelFrameCount < 395) {
					// Over frames 320-395 overlay 290 goes from blend 50 to 100, while the
					// portrait overlay and the music fade start at 345 and complete at 395, 2
					// blend steps (5.1 music steps) per frame.
					dctSprite[290].SetBlend(Math.Min(50 + (levelFrameCount - 320), 100));		// 50-100;
					dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(Math.Max(0, Math.Min((levelFrameCount - 345) * 2, 100)));
					DirectorSound.setMusicLevel((255 - Math.Max(0, Math.Min((levelFrameCount - 345) * 2 * 2.55, 255)))); // 255-0;
				}
			}
		}

		// Every case except the boss stage of towers below 7 sets isSticky each frame.
		if (Globals.LDtower >= 7 || Globals.LDstage != 4) {		// NOT BOSS or SEADREAM
			Move.isSticky = true;
		}

		doCheckKey();
		moveMarvin();
		animateMarvin();
		
		// scrollY places Marvin's locY 43 above half the screen height, clamped to
		// 0..(LDlevelHeight-12)*tileH; the boss stage then fixes it at 0 and the sea dream raises
		// its floor to 20.
		scrollY = (int)Move.locY - Globals.movieHeight / 2 + 13 + 30;
		scrollY = Math.Max(0, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
		if (Globals.LDtower < 7 && Globals.LDstage == 4) {		// NOT A SEADREAM
			// BOSS AND DREAM KINGDOM
			scrollY = 0;
		} else if (Globals.LDtower == 7) {
			// SEADREAM
			scrollY = Math.Max(20, Math.Min(scrollY, (Globals.LDlevelHeight - 12) * Globals.tileH));
		}
		setScreen();

		Protection.angel = marvin_angel;
		Protection.dies = marvin_dies;

		// EXIT FRAME - Volgende level laden, als boss klaar is...
		if (Globals.LDtower < 7 && Globals.LDstage == 4) {
			// BOSS MEVROUW HENDRIKA
			if (levelFrameCount > 450) {
				Globals.ClearUnusedGlobalsBossStage();
				marker = Constants.Marker.StartDream;
			}
		}
		if (Globals.LDtower == 7) {
			// SEADREAM
			if (levelFrameCount > 400) {
				// The sea dream ends after local frame 400 by moving to the tower numbered stage+1
				// at stage 1 and going to the Init frame.
				Globals.LDtower = Globals.LDstage + 1;
				Globals.LDstage = 1;
				Globals.ClearUnusedGlobalsBossStage();
				marker = Constants.Marker.Init;
			}
		}

		if (marker != Constants.Marker.Complete) {
			Functions.GotoFrame(marker);
		}
	}

	/// <summary>
	/// Order matters: setScreenTiles sets screenStartTile, which setScreenSprites then uses to
	/// index the item list.
	/// </summary>
	public void setScreen() {
		animateScreenTiles();
		setScreenTiles();
		animateScreen();
		setScreenSprites();
	}

	public void animateScreenTiles() {
		// Only element 1 is tested; once shifted it is at least 400 for a non-negative start, so
		// the shift is not applied again on later frames.
		int bgSize = Globals.LDbackground.Count();
		// if background images are under 400, move it into group 400.
		int imageThreshold = 400;
		if (Globals.LDbackground[1] < imageThreshold) {
			for (int i = 0; i < bgSize; i++) {
				Globals.LDbackground[i] = Globals.LDbackground[i] + imageThreshold;
			}
		}

		// Tile animation runs only on every fifth global frame.
		if (Globals.levelFrameCount % 5 == 0) {
			if (Globals.LDtower == 1) {
				animateScreenTiles_T1();
			} else if (Globals.LDtower == 2) {
				animateScreenTiles_T2();
			} else if (Globals.LDtower == 3) {
				animateScreenTiles_T3();
			} else if (Globals.LDtower == 4) {
				animateScreenTiles_T4();
			} else if (Globals.LDtower == 5) {
				animateScreenTiles_T5();
			} else if (Globals.LDtower == 6) {
				animateScreenTiles_T6();
			} else if (Globals.LDtower == 7) {
				animateScreenTiles_T7();
			}
		}
	}
	
	public void setScreenTiles() {
		// tiles
		screenStartTile = Globals.LDtiles.Count - (Globals.nrTilesH * Globals.nrTilesV) - (Math.Max(0, (scrollY - scrollY % Globals.tileH) / Globals.tileH) * Globals.nrTilesH);
		screenStartBackground = Globals.LDbackground.Count - (Globals.nrBackgroundH * Globals.nrTilesV) - (Math.Max(0, (scrollY - scrollY % Globals.tileH) / Globals.tileH) * Globals.nrBackgroundH);
		// Background sprites begin at 2 and tile sprites at 82; members come from cast library
		// LDtower + 1.
		int spriteOffset = 2;
		for (int j = 0; j < Globals.nrTilesV; j++) {
			for (int i = 0; i < Globals.nrBackgroundH; i++) {
				int idx = (Globals.nrBackgroundH * j) + i;
				int sprNum = idx + spriteOffset;
				dctSprite[sprNum].SetLocY(Globals.gameTop + 15 - (Globals.tileH * j) - (scrollY % Globals.tileH));
				dctSprite[sprNum].SetMember(Globals.LDbackground[screenStartBackground + idx], Globals.LDtower + 1);
			}
		}

		spriteOffset = 82;
		for (int j = 0; j < Globals.nrTilesV; j++) {
			for (int i = 0; i < Globals.nrTilesH; i++) {
				int idx = (Globals.nrTilesH * j) + i;
				int sprNum = idx + spriteOffset;
				int tileNr = Globals.LDtiles[screenStartTile + idx];
				// Tile 0 is an empty cell: its sprite is hidden and not repositioned.
				if (tileNr == 0) {
					dctSprite[sprNum].SetVisibility(false);
				} else {
					dctSprite[sprNum].SetVisibility(true);
					dctSprite[sprNum].SetLocY(Globals.gameTop + 15 - (Globals.tileH * j) - (scrollY % Globals.tileH));
					dctSprite[sprNum].SetMember(tileNr, Globals.LDtower + 1);
				}
			}
		}
	}

	public void setScreenSprites() {
		// Marvin
		dctSprite[ApprenticeCore.Marvin.Constant.spriteNum].SetLocX(Move.locX + Anim.offsetX + 12);
		dctSprite[ApprenticeCore.Marvin.Constant.spriteNum].SetLocY(Globals.gameBottom + (Move.locY + Anim.offsetY) - scrollY);

		// items
		int itemsMobile = Globals.LDitemsActiveMobile.Count();
		// Sprites 503-710 are the on-top range (the cell sprites from 292 plus 211), hidden each
		// frame so an on-top sprite from the previous frame does not stay on screen.
		for (int i = 503; i <= 700 + 10; i++) {
			// erase all active mobile items
			dctSprite[i].SetVisibility(false);
		}
		int spriteOffset = 292;
		// Cells are walked last to first. A cell with a static item draws it; an empty cell lends
		// its sprite to the next mobile item taken from the end of the mobile list, so at most as
		// many mobile items are drawn as there are empty cells.
		for (int j = Globals.nrTilesV - 1; j >= 0; j--) {
			for (int i = Globals.nrTilesH - 1; i >= 0; i--) {
				int idx = (Globals.nrTilesH * j) + i;
				int sprNum = idx + spriteOffset;
				ActiveItem item = Globals.LDitemsActive[screenStartTile + idx];
				if (item != null) {
					// static items
					if (isOnTopItem(item)) {
						dctSprite[sprNum].SetVisibility(false);
						sprNum = sprNum + 211;
					}
					// new decimal(15,0,0,false,1) is 1.5, so x = tileH*(i+1.5) + offsetX + 12;
					// e.g. tileH 32, i 0, offsetX 0 gives 60.
					dctSprite[sprNum].SetLocX((Globals.tileH * (i + (new decimal(15, 0, 0, false, 1)))) + item.offsetX + 12);
					dctSprite[sprNum].SetLocY(Globals.gameTop + 15 - (Globals.tileH * j) - (scrollY % Globals.tileH) - item.offsetY);
					if (item.activeNr > 0) {
						dctSprite[sprNum].SetVisibility(true);
						dctSprite[sprNum].SetMember(item.activeNr, Globals.LDtower + 1);
					} else {
						dctSprite[sprNum].SetVisibility(false);
					}
				} else {
					// mobile items
					if (itemsMobile > 0) {
						// itemsMobile is a cursor that counts down through the mobile list,
						// skipping null slots.
						itemsMobile--;
						item = Globals.LDitemsActiveMobile[itemsMobile];
						while (itemsMobile > 0 && item == null) {
							itemsMobile--;
							item = Globals.LDitemsActiveMobile[itemsMobile];
						}
						if (itemsMobile >= 0 && item != null) {
							// An item passes if its row location[1] lies within the visible rows,
							// or if its offsetY lies between max(1, scrollY - 0.5*screen height)
							// and scrollY + 1.5*screen height; the loop below skips items that
							// fail both.
							bool itemActiveOnYaxis = (item.location[1] >= (((screenStartTile - (screenStartTile % Globals.nrTilesH)) / Globals.nrTilesH)));
							bool itemActiveOnYaxis2 = (item.location[1] <= (((screenStartTile - (screenStartTile % Globals.nrTilesH)) / Globals.nrTilesH) + Globals.nrTilesV));
							bool itemActiveOnOffsetY = (item.offsetY < (scrollY + (Globals.nrTilesV * Globals.tileH) * (new decimal(15, 0, 0, false, 1))) && item.offsetY > Math.Max(1, (scrollY - (Globals.nrTilesV * Globals.tileH) * (new decimal(5, 0, 0, false, 1)))));
							while (itemsMobile > 0 && (!itemActiveOnYaxis || !itemActiveOnYaxis2) && !itemActiveOnOffsetY) {
								itemsMobile--;
								if (itemsMobile >= 0) {
									item = Globals.LDitemsActiveMobile[itemsMobile];
									while (itemsMobile > 0 && item == null) {
										itemsMobile--;
										item = Globals.LDitemsActiveMobile[itemsMobile];
									}
									if (item != null) {
										itemActiveOnYaxis = (item.location[1] >= (((screenStartTile - (screenStartTile % Globals.nrTilesH)) / Globals.nrTilesH)));
										itemActiveOnYaxis2 = (item.location[1] <= (((screenStartTile - (screenStartTile % Globals.nrTilesH)) / Globals.nrTilesH) + Globals.nrTilesV));
										itemActiveOnOffsetY = (item.offsetY < (scrollY + (Globals.nrTilesV * Globals.tileH) * (new decimal(15, 0, 0, false, 1))) && item.offsetY > Math.Max(1, (scrollY - (Globals.nrTilesV * Globals.tileH) * (new decimal(5, 0, 0, false, 1)))));
									}
								} else {
									itemsMobile = -1;
								}
							}
						}
						if (item != null && itemsMobile >= 0) {
							if (isOnTopItem(item)) {
								dctSprite[sprNum].SetVisibility(false);
								sprNum = sprNum + 211;
							}
							// Mobile items use their own offsets instead of the cell position, so
							// the lent sprite can be drawn anywhere on screen.
							dctSprite[sprNum].SetLocX(item.offsetX + 12);
							dctSprite[sprNum].SetLocY(Globals.gameBottom + item.offsetY - scrollY);
							if (item.activeNr > 0) {
								dctSprite[sprNum].SetVisibility(true);
								dctSprite[sprNum].SetMember(item.activeNr, Globals.LDtower + 1);
							} else {
								dctSprite[sprNum].SetVisibility(false);
							}
						} else {
							dctSprite[sprNum].SetVisibility(false);
						}
					} else {
						dctSprite[sprNum].SetVisibility(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Towers outside 1-7 have no on-top items.
	/// </summary>
	public bool isOnTopItem(ActiveItem activeItem) {
		if (Globals.LDtower == 1) {
			return isOnTopItem_T1(activeItem);
		} else if (Globals.LDtower == 2) {
			return isOnTopItem_T2(activeItem);
		} else if (Globals.LDtower == 3) {
			return isOnTopItem_T3(activeItem);
		} else if (Globals.LDtower == 4) {
			return isOnTopItem_T4(activeItem);
		} else if (Globals.LDtower == 5) {
			return isOnTopItem_T5(activeItem);
		} else if (Globals.LDtower == 6) {
			return isOnTopItem_T6(activeItem);
		} else if (Globals.LDtower == 7) {
			return isOnTopItem_T7(activeItem);
		}
		return false;
	}

	public void makeActiveItems() {
		// Static items are built once, while LDitemsActive is null, into a list of
		// (LDlevelHeight+1)*nrTilesH null cells. Later calls replace a static cell only with an
		// item that has reload set, but clear a cell whenever the new item has activeNr of 0 or
		// less. The mobile list is rebuilt on every call.
		mAI_pathNumber = -1;
		mAI_tempWallNumber = -1;
		// make static and mobile items
		// if static already defined, but not reload then only redefine mobile items
		// this saves on a huge number of crashes because locations are destroyed constantly

		bool isStaticLocationChecked = true;
		if (Globals.LDitemsActive == null) {
			isStaticLocationChecked = false;
			// static list initialization
			Globals.LDitemsActive = new List<ActiveItem>();
			for (int j = 0; j < (Globals.LDlevelHeight + 1) * Globals.nrTilesH; j++) {
				Globals.LDitemsActive.Add(null);
			}
		} else {
			isStaticLocationChecked = true;
		}

		// mobile list initlization
		Globals.LDitemsActiveMobile = new List<ActiveItem>();

		for (int j = 0; j < Globals.LDlevelHeight; j++) {
			for (int i = 0; i < Globals.nrTilesH; i++) {
				int idx = (Globals.nrTilesH * j) + i;
				// LDitems is row-major with nrTilesH columns, the same indexing as LDitemsActive.
				int itemNr = Globals.LDitems[idx];
				ActiveItem activeItem = convertItemToActiveItem(itemNr, j, i);
				if (activeItem != null) {
					if (activeItem.mobile == true) {
						Globals.LDitemsActiveMobile.Add(activeItem);
					} else if (activeItem.activeNr > 0) {
						if (isStaticLocationChecked==false || (isStaticLocationChecked && activeItem.reload==true)) {
							Globals.LDitemsActive[idx] = activeItem;
						}
					} else if (activeItem.activeNr <= 0) {
						Globals.LDitemsActive[idx] = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null for towers outside 1-7 or when the tower method yields none.
	/// </summary>
	public ActiveItem convertItemToActiveItem(int itemNr, int rowNr, int colNr) {
		ActiveItem activeItem = null;
		if (Globals.LDtower == 1) {
			activeItem = convertItemToActiveItem_T1(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 2) {
			activeItem = convertItemToActiveItem_T2(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 3) {
			activeItem = convertItemToActiveItem_T3(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 4) {
			activeItem = convertItemToActiveItem_T4(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 5) {
			activeItem = convertItemToActiveItem_T5(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 6) {
			activeItem = convertItemToActiveItem_T6(itemNr, rowNr, colNr);
		} else if (Globals.LDtower == 7) {
			activeItem = convertItemToActiveItem_T7(itemNr, rowNr, colNr);
		}
		return activeItem;
	}

	public void createActiveItem(decimal locX, decimal locY, int itemNr) {
		ActiveItem activeItem = null;
		if (Globals.LDtower == 1) {
			activeItem = createActiveItem_T1(locX, locY, itemNr);
		} else if (Globals.LDtower == 2) {
			activeItem = createActiveItem_T2(locX, locY, itemNr);
		} else if (Globals.LDtower == 3) {
			activeItem = createActiveItem_T3(locX, locY, itemNr);
		} else if (Globals.LDtower == 4) {
			activeItem = createActiveItem_T4(locX, locY, itemNr);
		} else if (Globals.LDtower == 5) {
			activeItem = createActiveItem_T5(locX, locY, itemNr);
		} else if (Globals.LDtower == 6) {
			activeItem = createActiveItem_T6(locX, locY, itemNr);
		} else if (Globals.LDtower == 7) {
			activeItem = createActiveItem_T7(locX, locY, itemNr);
		}
		if (activeItem != null) {
			// locLeegID ends at the first null slot; the scan stops at the last index, e.g. [a,
			// null, b] reuses slot 1, while [a, b] fails the null check and the item is appended
			// at index 2.
			int locLeegID = 0;
			int locMax = Globals.LDitemsActiveMobile.Count();
			if (locMax > 0) {
				while (locLeegID < locMax - 1 && Globals.LDitemsActiveMobile[locLeegID] != null) {
					locLeegID++;
				}
			}
			bool addNew = true;
			if (locMax > 0 && Globals.LDitemsActiveMobile[locLeegID] == null) {
				Globals.LDitemsActiveMobile[locLeegID] = activeItem;
				addNew = false;
				// In tower 1, item 826 records its 1-based slot position in Protection.angel.
				if (Globals.LDtower == 1 && itemNr == 826) {
					ApprenticeCore.Marvin.Protection.angel = locLeegID + 1;
				}
			}
			if (addNew) {
				Globals.LDitemsActiveMobile.Add(activeItem);
				if (Globals.LDtower == 1 && itemNr == 826) {
					ApprenticeCore.Marvin.Protection.angel = Globals.LDitemsActiveMobile.Count();
				}
			}
		}
	}
	
	public bool isOnTopItem_T1(ActiveItem activeItem) {
		int activeNr = activeItem.activeNr;
		bool mobile = activeItem.mobile;
		// The first range counts only for mobile items; the other ranges count either way.
		if (activeNr >= 728 && activeNr <= 742 && mobile) {
			// bat
			return true;
		} else if (activeNr >= 748 && activeNr <= 752) {
			// torch
			return true;
		} else if (activeNr >= 826 && activeNr <= 833) {
			// skull
			return true;
		} else if (activeNr >= 834 && activeNr <= 843) {
			// chains
			return true;
		}
		return false;
	}
}
