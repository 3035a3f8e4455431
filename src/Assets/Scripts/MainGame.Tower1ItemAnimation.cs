/*
 * Advances one update step of a level item whose activeNr is both its current sprite frame and the
 * selector of its behaviour: each numeric range stands for one kind of item, such as pickups,
 * platforms, traps, enemies, popups or the separate parts of a multi-part boss. A branch moves the
 * frame on, changes offsets, size and frameDelay, checks contact with Marvin through MarvinTouch,
 * calls the shared score, coin, key, sound and damage helpers, and may spawn further items with
 * createActiveItem. Per-item state lives in the untyped parameters list and is read back through
 * Parser on each use. The boss parts share one BossData record whose status, hurtFC, partFC,
 * nrParts, hitPoints and jump values several branches read and write in turn. The caller gets back
 * the same item, a changed one, or null once a branch ends it.
 */
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using ApprenticeCore;
using UnityEngine;
using UnityEngine.UI;
using static ApprenticeCore.Marvin;
using static ApprenticeCore.Globals;
using static ApprenticeCore.Functions;

public partial class MainGame : MonoBehaviour {
	/// <summary>
	/// Dispatches on the frame number the item holds at entry and returns the updated item or null.
	/// Most branches only pass colNr and rowNr on to MarvinTouch; the door overwrites its own
	/// copies from location before it computes a tile index. Each branch reads fixed parameters
	/// slots that the creator of the item must have filled, so the slot layout of a range has to
	/// stay in step with how its items are built, or List indexing will throw.
	/// </summary>
	public ActiveItem getItemNextAnimationFrame_T1(ActiveItem activeItem, int colNr, int rowNr){
		// Snapshot of the frame at entry. Every range test below uses it, so a branch that changes
		// activeItem.activeNr (a pickup turning into 728, for example) is only handled by the new
		// range on the next call. Branches that need the new value later in the same call assign
		// both, as the arrow and spike set-ups do.
		int activeNr = activeItem.activeNr;
		// platform
		if(activeNr >= 700 && activeNr <= 707){
			if(activeItem.mobile){
				// The frame advances only every third call: the counter goes 1, 2, 3, is reset at
				// 3 and the frame steps, so 700 to 707 and back to 700 takes 24 calls.
				activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
				if(Parser.ParseInt(activeItem.parameters[0]) >= 3){
					activeItem.parameters[0] = 0;
					if(activeNr == 707){
						activeItem.activeNr = 700;
					} else {
						activeItem.activeNr = activeNr + 1;
					}
				}
				activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[1]) + 1;
				// Gravity: vertical speed drops by 1 per call and is clamped at -11. A piece
				// thrown up at +5 is falling at -1 after six calls and never falls faster than 11
				// units per call.
				activeItem.parameters[3] = Math.Max(-11, (Parser.ParseDecimal(activeItem.parameters[3]) + -1));
				decimal offsetX = activeItem.offsetX;
				decimal offsetY = activeItem.offsetY;
				decimal endX = offsetX + Parser.ParseInt(activeItem.parameters[2]);
				decimal endY = offsetY + Parser.ParseDecimal(activeItem.parameters[3]);
				// Probes the move from the current offsets to the proposed end. On a hit, the code
				// takes the feeler's endX and endY as the end point, so the item rests on the
				// surface instead of the unchecked target.
				Feeler f = detectPlatforms(offsetX, offsetY, endX, endY, Parser.ParseDecimal(activeItem.parameters[3]), true, activeItem.height);
				if(f.hitPlatform == true){
					// On landing, horizontal speed is damped by 1 only while its size is above 2,
					// so 5 becomes 4 while 2 and -2 stay as they are.
					if(Parser.ParseInt(activeItem.parameters[2]) < -2){
						activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
					}
					if(Parser.ParseInt(activeItem.parameters[2]) > 2){
						activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) - 1;
					}
					endY = f.endY;
					endX = f.endX;
					// exclamation mark
					if(Parser.ParseDecimal(activeItem.parameters[3]) == -1){
						// A landing at a vertical speed of exactly -1 means the item was already
						// resting: the speed was set to 0 on the previous landing and gravity took
						// it to -1. It stays at 0 and counts a settled landing instead of
						// bouncing.
						activeItem.parameters[3] = 0;
						activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) + 1;
						// Every second settled landing moves the horizontal speed one step toward
						// 0. A piece sliding at 2 slows to 1 after 2 settled landings and stops
						// after 4.
						if(Parser.ParseInt(activeItem.parameters[4]) == 2){
							activeItem.parameters[4] = 0;
							// move a couple of frames in favor of Marvin
							if(Parser.ParseInt(activeItem.parameters[2]) > 0){
								activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) - 1;
							} else if(Parser.ParseInt(activeItem.parameters[2]) < 0){
								activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
							}
						}
					} else {
						// since it starts at -1, we need to reverse it, otherwise we end up with -2 after last down move
						activeItem.parameters[3] = -Parser.ParseDecimal(activeItem.parameters[3]);
					}
				}
				// The wall probe leads by 8 units on the side the item moves toward, and d carries
				// the opposite sign into detectWalls. A speed of 0 counts as moving left.
				int sx;
				int d;
				if(Parser.ParseInt(activeItem.parameters[2]) > 0){
					sx = 8;
					d = -1;
				} else {
					sx = -8;
					d = 1;
				}
				Feeler wall = detectWalls(offsetX, offsetY, endX, endY, sx, 0, Parser.ParseDecimal(activeItem.parameters[3]), d);
				if(wall.hasHitWall){
					// On a wall hit the end is pulled back by the same lead, so the item stops
					// short of the wall, and the horizontal speed flips sign, e.g. 3 becomes -3.
					endX = wall.endX - sx;
					activeItem.parameters[2] = -Parser.ParseInt(activeItem.parameters[2]);
				}
				// did Marvin touch the object?
				if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
					// Collection turns the item into the star sequence 728–742 with a fresh
					// one-slot parameters list marked single. The star branch then removes it
					// after frame 742 instead of looping; the other pickups below end the same
					// way.
					addPoints(100);
					addCoins(1);
					DirectorSound.playSoundNumber(1);
					activeItem.activeNr = 728;
					activeItem.frameDelay = 1;
					activeItem.parameters = new List<object>{null};
					activeItem.parameters[0] = "single";
				}
				// The end point, after any platform and wall correction, becomes the new position
				// only now, so the touch test above ran on the old position.
				activeItem.offsetX = endX;
				activeItem.offsetY = endY;
			} else {
				// static platform
				if(activeNr == 707){
					// A static platform item cycles its frames on every call with no counter, so
					// it spins three times as fast as a mobile one.
					activeItem.activeNr = 700;
				} else {
					activeItem.activeNr = activeNr + 1;
				}
				// did Marvin touch the object?
				if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
					// Unlike the mobile branch, this touch test passes colNr and rowNr, and
					// collection also sets offsetY to -1.
					addPoints(100);
					addCoins(1);
					DirectorSound.playSoundNumber(1);
					activeItem.activeNr = 728;
					activeItem.frameDelay = 1;
					activeItem.offsetY = -1;
					activeItem.parameters = new List<object>{null};
					activeItem.parameters[0] = "single";
				}
			}
		// old_jar
		} else if(activeNr >= 708 && activeNr <= 711){
			// Pure frame loop 708–711 with no touch test.
			if(activeNr == 711){
				activeItem.activeNr = 708;
			} else {
				activeItem.activeNr = activeNr + 1;
			}
		// fireball
		} else if(activeNr >= 712 && activeNr <= 717){
			// Frame loop 712–717 only; nothing in this branch hurts Marvin.
			if(activeNr == 717){
				activeItem.activeNr = 712;
			} else {
				activeItem.activeNr = activeNr + 1;
			}
		// point, hidden hud objects
		} else if(activeNr >= 718 && activeNr <= 727){
			// Floating pickups 718–727 bob vertically. offsetY = 4 - 4·sin((levelFrameCount +
			// parameters[0])·π/25) sweeps 0 to 8 with a period of 50 frames, and parameters[0]
			// shifts the phase so neighbouring items need not move together. A phase sum of 12.5
			// gives 0, 0 gives 4 and 37.5 gives 8.
			int amplitude = 4;
			int wavelength = 25;
			activeItem.offsetY = amplitude - amplitude * (decimal)Math.Sin((levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				int points = 0;
				int soundNr = 0;
				// Each kind sets a score and the activeNr of a popup spawned at its tile. Although
				// named soundNr, the value only goes to createActiveItem, and 942–946 are handled
				// further down as a label that rises one unit per call and is dropped after 25.
				switch(activeItem.activeNr){
					case 718: // dragon ball, 4 stars: sun, moon, blue, red
						points = 200;
						soundNr = 943;
						break;
					case 719: // dragon ball, 5 stars
						points = 200;
						soundNr = 943;
						break;
					case 720: // coffee cup
						points = 1000;
						soundNr = 946;
						break;
					case 721: // bowl, 3 stripes
						points = 1000;
						soundNr = 946;
						break;
					case 722: // football
						points = 100;
						soundNr = 942;
						break;
					case 723: // basketball
						points = 300;
						soundNr = 944;
						break;
					case 724: // bowling ball
						points = 200;
						soundNr = 943;
						break;
					case 725: // tennis ball
						points = 300;
						soundNr = 944;
						break;
					case 726: // baseball
						points = 100;
						soundNr = 942;
						break;
					case 727: // billiard ball
						points = 500;
						soundNr = 945;
						break;
				}
				addPoints(points);
				// Sound 4 plays for every kind here; the per-kind value only selects the popup.
				DirectorSound.playSoundNumber(4);
				createActiveItem(activeItem.location[0], activeItem.location[1], soundNr);
				activeItem.activeNr = 728;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
			}
		// star, flyingstar, starium
		} else if(activeNr >= 728 && activeNr <= 742){
			// Star frames 728–742. parameters[0] decides what happens after 742: loop restarts at
			// 728, anything else ends the item. For a collected pickup set to 728 this means
			// removal on the 15th update of this method after collection.
			if(activeNr == 742){
				if((string)activeItem.parameters[0] == "loop"){
					activeItem.activeNr = 728;
				} else {
					// Returning null ends the item; the touch test below checks for null before
					// using it.
					activeItem = null;
				}
			} else {
				activeItem.activeNr = activeNr + 1;
			}
			// did Marvin touch the object?
			if(activeItem != null && (string)activeItem.parameters[0] == "loop" && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				// Only a looping star can be collected. It grants 250 points, sets
				// Protection.invincible to 1000 and then plays out once as a single star. The null
				// check in the condition must come first, because the step above can clear
				// activeItem.
				addPoints(250);
				DirectorSound.playSoundNumber(1);
				activeItem.activeNr = 728;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
				Protection.invincible = 1000;
			}
		// keys
		} else if(activeNr >= 744 && activeNr <= 747){
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				// Keys do not animate. The colour order yellow, red, purple, green for 744–747 is
				// the same order in which the doors 748–751 test StatusBar.keys[0..3] and call
				// removeKey.
				switch(activeNr){
					case 744: addKey("yellow"); break;
					case 745: addKey("red"); break;
					case 746: addKey("purple"); break;
					case 747: addKey("green"); break;
				}
				addPoints(1000);
				DirectorSound.playSoundNumber(4);
				activeItem.activeNr = 728;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
			}
		// door
		} else if(activeNr >= 748 && activeNr <= 751){
			// Doors 748–751 are placed on the first call, when both offsets are still 0: x =
			// column·tileH + 25, and y is taken from the row counted down from LDlevelHeight, plus
			// one row, minus 8.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeItem.offsetX = (activeItem.location[0] * tileH) + (25);
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1] + 1) * tileH - 8;
			}
			// Only a contact reported as left or right can open the door, so landing on top or
			// touching from below does nothing.
			Dictionary<string, object> touch = MarvinTouch(activeItem, 0, 0, "direction", "square");
			if((string)touch["direction"] == "left" || (string)touch["direction"] == "right"){
				bool haveKey = false;
				switch(activeNr){
					// Each door tests its own slot of StatusBar.keys for the value 1. Without the
					// key the door stays closed and nothing else happens.
					case 748: haveKey = StatusBar.keys[0] == 1; break;
					case 749: haveKey = StatusBar.keys[1] == 1; break;
					case 750: haveKey = StatusBar.keys[2] == 1; break;
					case 751: haveKey = StatusBar.keys[3] == 1; break;
				}
				if(haveKey){
					switch(activeNr){
						case 748: removeKey("yellow"); break;
						case 749: removeKey("red"); break;
						case 750: removeKey("purple"); break;
						case 751: removeKey("green"); break;
					}
					// play sound number (door open)
					addPoints(2000);
					DirectorSound.playSoundNumber(22);
					// The door becomes the open bottom part 752 and shifts 11 to the left. In the
					// row-major LDitems grid, its own cell and the cell one row before it (index
					// minus nrTilesH) are rewritten, so the level map changes together with the
					// item.
					activeItem.activeNr = 752;
					activeItem.offsetX = activeItem.offsetX - 11;
					rowNr = (int)activeItem.location[1];
					colNr = (int)activeItem.location[0];
					int listNr = nrTilesH * rowNr + colNr;
					LDitems[listNr - nrTilesH] = 101;
					LDitems[listNr] = 102;
					// parameters[0] is the door's index into tempWallList, where each door owns
					// two consecutive entries. Setting their first coordinate to -300 is the same
					// step the gun upgrade uses to deactivate its wall; door 3, for example,
					// clears entries 6 and 7.
					int nr = Parser.ParseInt(activeItem.parameters[0]);
					tempWallList[nr * 2][0] = -300;
					tempWallList[nr*2+1][0] = -300;
				}
			}
		// bottom of door
		} else if(activeNr == 752){
			// A door that opened above already has nonzero offsets, so this one-time placement
			// only applies to a 752 that starts at 0,0. A parameters[0] of -1 gives a y that is
			// one tileH smaller than the normal case.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				if(Parser.ParseInt(activeItem.parameters[0]) == -1){
					activeItem.offsetX = (activeItem.location[0] * tileH) + (14);
					activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH - 8;
				} else {
					activeItem.offsetX = (activeItem.location[0] * tileH) + (14);
					activeItem.offsetY = (LDlevelHeight - activeItem.location[1] + 1) * tileH - 8;
				}
			}
		// arrow
		} else if(activeNr >= 753 && activeNr <= 756){
			// Fire launcher facing right. Frames 753–756 rise and fall, with direction in
			// parameters[1], a call counter in parameters[2] and the hold for the current frame in
			// parameters[3]. It rests at 753 for parameters[0] calls, holds 4 calls each on 754
			// and 755 and 51 on 756, where it spawns fire one column to the right, then steps back
			// down.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				// First call: the launcher is placed from its tile, and both counters are set to
				// parameters[0] so the comparison below passes at once and the launcher steps to
				// 754 on this call. Assigning the local activeNr as well keeps the tests below on
				// 753.
				activeItem.offsetX = ((int)activeItem.location[0] + 1.5M) * tileH + 10;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 2;
				activeNr = activeItem.activeNr = 753;
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[0]);
				activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[0]);
			}
			if(activeNr == 756){
				activeItem.parameters[1] = -1;
			} else if(activeNr == 753){
				activeItem.parameters[1] = 1;
			}
			// Worked cycle with parameters[0] = 100: 753 for 100 calls, 754 and 755 for 4 calls
			// each, 756 for 51 calls with one fire spawn, then 755 and 754 for 4 each and back to
			// 753.
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[3])){
				activeItem.parameters[2] = 0;
				activeItem.activeNr = activeNr + Parser.ParseInt(activeItem.parameters[1]);
				if(activeItem.activeNr == 756){
					activeItem.parameters[3] = 51;
					createActiveItem(activeItem.location[0] + 1, activeItem.location[1], 757);
					DirectorSound.playSoundNumber(27);
				} else if(activeItem.activeNr == 753){
					activeItem.parameters[3] = activeItem.parameters[0];
				} else {
					activeItem.parameters[3] = 4;
				}
			}
		} else if(activeNr >= 757 && activeNr <= 767){
			// fire
			if(activeNr < 767){
				// Fire spawned by the right-facing launcher. The frame advances by parameters[1]
				// per call, and past 767 it falls back to 763, so 763–767 loop while it burns.
				// parameters[0] counts calls; at 20 the direction turns to -1 from 762, the flame
				// shrinks one frame per call and is removed when it drops below 757, six calls
				// later.
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
			} else {
				activeItem.activeNr = 763;
			}
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) == 20){
				activeItem.parameters[1] = -1;
				activeItem.activeNr = 762;
			}
			// Only frames above 760, the larger flames, burn Marvin, tested with the shape
			// triangleL.
			if(activeItem.activeNr < 757){
				activeItem = null;
			// did Marvin touch the fire?
			} else if(activeItem.activeNr > 760 && (bool)MarvinTouch(activeItem, 1, 0, "touch", "triangleL")["touch"]){
				hurtMarvin("burn");
			}
		} else if(activeNr >= 768 && activeNr <= 771){
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeItem.offsetX = (activeItem.location[0] + 1.5M) * tileH - 10;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 2;
				activeNr = activeItem.activeNr = 768;
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[0]);
				activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[0]);
			}
			if(activeNr == 771){
				activeItem.parameters[1] = -1;
			} else if(activeNr == 768){
				activeItem.parameters[1] = 1;
			}
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[3])){
				activeItem.parameters[2] = 0;
				activeItem.activeNr = activeNr + Parser.ParseInt(activeItem.parameters[1]);
				if(activeItem.activeNr == 771){
					activeItem.parameters[3] = 51;
					createActiveItem(activeItem.location[0] - 1, activeItem.location[1], 772);
					DirectorSound.playSoundNumber(27);
				} else if(activeItem.activeNr == 768){
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[0]);
				} else {
					activeItem.parameters[3] = 4;
				}
			}
		} else if(activeNr >= 772 && activeNr <= 782){
			// fire
			if(activeNr < 782){
				// Mirror of the fire above for 772–782: it loops 778–782, reverses from 777 on the
				// 20th call, is removed below 772 and burns Marvin only above 775, tested with
				// triangleR.
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
			} else {
				activeItem.activeNr = 778;
			}
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) == 20){
				activeItem.parameters[1] = -1;
				activeItem.activeNr = 777;
			}
			if(activeItem.activeNr < 772){
				activeItem = null;
			// did Marvin touch the fire?
			} else if(activeItem.activeNr > 775 && (bool)MarvinTouch(activeItem, 1, 0, "touch", "triangleR")["touch"]){
				hurtMarvin("burn");
			}
		} else if(activeNr >= 783 && activeNr <= 788){
			if(activeNr < 788){
				activeItem.activeNr = activeItem.activeNr + 1;
			} else {
				activeItem.activeNr = 783;
			}
			if(Parser.ParseInt(activeItem.parameters[0]) == 13){
				activeItem = null;
			} else {
				activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			}
		} else if(activeNr >= 789 && activeNr <= 802){
			if(activeNr == 789)
				DirectorSound.playSoundNumber(6);
			if(activeNr < 802){
				activeItem.activeNr = activeItem.activeNr + 1;
			} else {
				activeItem = null;
			}
		} else if(activeNr >= 803 && activeNr <= 814){
			if(activeNr == 814){
				activeItem.activeNr = 803;
			} else {
				activeItem.activeNr = activeNr + 1;
			}
			if(activeItem.activeNr == 812){
				createActiveItem(activeItem.location[0], activeItem.location[1], 815);
			}
			if(activeItem.activeNr == 803){
				activeItem.frameDelay = Parser.ParseInt(activeItem.parameters[0]);
			} else {
				activeItem.frameDelay = Parser.ParseInt(activeItem.parameters[1]);
			}
			// did Marvin touch the lava?
			if(activeItem.activeNr >= 808 && activeItem.activeNr <= 811 && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				hurtMarvin("melt");
			}
		// fireball
		} else if(activeNr >= 815 && activeNr <= 825){
			// Frame 815 is a drop in flight: its speed in parameters[0] falls by 1 per call to at
			// most -2. On hitting a platform it snaps to the surface, switches to the splash
			// frames 816–825 with sound 32 and is removed after 825. It melts Marvin only while on
			// 815–818, so the later splash frames are harmless.
			if(activeNr == 815){
				activeItem.parameters[0] = Math.Max(-2, (Parser.ParseDecimal(activeItem.parameters[0]) - 1));
				decimal offsetX = activeItem.offsetX;
				decimal offsetY = activeItem.offsetY;
				decimal endX = offsetX;
				decimal endY = offsetY + Parser.ParseDecimal(activeItem.parameters[0]);
				Feeler f = detectPlatforms(offsetX, offsetY, endX, endY, Parser.ParseDecimal(activeItem.parameters[0]), false, activeItem.height);
				if(f.hitPlatform == true){
					activeItem.offsetY = f.endY;
					activeItem.activeNr = activeItem.activeNr + 1;
					activeItem.frameDelay = 1;
					DirectorSound.playSoundNumber(32);
				} else {
					activeItem.offsetY = activeItem.offsetY + Parser.ParseDecimal(activeItem.parameters[0]);
				}
			} else if(activeNr < 825){
				activeItem.activeNr = activeItem.activeNr + 1;
			} else {
				activeItem = null;
			}
			// did Marvin touch the fire?
			if(activeItem != null && activeItem.activeNr >= 815 && activeItem.activeNr <= 818 && (bool)MarvinTouch(activeItem, 7, 0, "touch", "square")["touch"]){
				hurtMarvin("melt");
			}
		// blüat
		} else if(activeNr >= 826 && activeNr <= 833){
			// wenn Mario blüat aufsammelt
			bool flag = true;
			// Item 826–833 either lies in the level or, when mobile, follows Marvin. A lying one
			// that Marvin touches is removed with sound 2, and while Protection.angel is 0 a new
			// 826 is spawned at Marvin's position.
			if(!activeItem.mobile && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				flag = false;
				activeItem = null;
				DirectorSound.playSoundNumber(2);
				if(Protection.angel == 0){
					createActiveItem(Move.locX, Move.locY, 826);
				}
			}
			// flag stays true unless the item was just collected; activeItem is null from then on,
			// so the sway code must not run.
			if(flag){
				int amplitude = 8;
				int wavelength = 25;
				if(activeItem.mobile){
				// wenn Mario blüat in der Hand hält, oder wenn fliegender Blüat
					activeItem.offsetY = Move.locY + 20;
				}
				// Sideways sway of ±8 with a period of 50 frames. Comparing this frame's value
				// with the previous frame's tells whether the sway is moving toward larger x (+1)
				// or smaller x (-1), and that sign is stored back in parameters[0].
				decimal currX = amplitude * (decimal)Math.Sin((levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
				decimal lastX = amplitude * (decimal)Math.Sin((levelFrameCount - 1 + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
				if(currX > lastX){
					activeItem.parameters[0] = 1;
				} else {
					activeItem.parameters[0] = -1;
				}
				activeItem.offsetX = currX;
				// A mobile item is placed relative to Marvin: the sway is added to Move.locX and
				// shifted by -10·Anim.lookDir, so its side follows his facing.
				if(activeItem.mobile){
					activeItem.offsetX = activeItem.offsetX + Move.locX - (10 * (decimal)Anim.lookDir);
				}
				// The sway direction picks the frame set: +1 uses 830–833 and -1 uses 826–829, so
				// a change of direction jumps 4 frames into the matching set. Inside a set,
				// parameters[1] ping-pongs between its ends, e.g. 830, 831, 832, 833, 832.
				if(Parser.ParseInt(activeItem.parameters[0]) == 1){
					if(activeNr >= 826 && activeNr <= 829){
						activeNr += 4;
						activeItem.activeNr = activeNr;
					}
					if(activeNr == 830){
						activeItem.parameters[1] = 1;
					} else if(activeNr == 833){
						activeItem.parameters[1] = -1;
					}
				} else if(Parser.ParseInt(activeItem.parameters[0]) == -1){
					if(activeNr >= 830 && activeNr <= 833){
						activeNr -= 4;
						activeItem.activeNr = activeNr;
					}
					if(activeNr == 826){
						activeItem.parameters[1] = 1;
					} else if(activeNr == 829){
						activeItem.parameters[1] = -1;
					}
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
			}
		// water splash
		} else if(activeNr >= 834 && activeNr <= 843){
			// One-shot 834–843, removed after 843.
			if(activeNr < 843){
				activeItem.activeNr = activeItem.activeNr + 1;
			} else {
				activeItem = null;
			}
		// point_a
		} else if(activeNr == 844){
			// Same bobbing as 718–727. Collecting gives 10 coins and 1000 points and ends in the
			// single star sequence.
			int amplitude = 4;
			int wavelength = 25;
			activeItem.offsetY = amplitude - amplitude * (decimal)Math.Sin((levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				addCoins(10);
				addPoints(1000);
				DirectorSound.playSoundNumber(4);
				activeItem.activeNr = 728;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
			}
		// small up
		} else if(activeNr == 845){
			// Same bobbing. Collecting spawns the 947 popup at its tile and calls addNrSeconds
			// with 60.
			int amplitude = 4;
			int wavelength = 25;
			activeItem.offsetY = amplitude - amplitude * (decimal)Math.Sin((levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				createActiveItem(activeItem.location[0], activeItem.location[1], 947);
				addNrSeconds(60);
				DirectorSound.playSoundNumber(10);
				activeItem.activeNr = 728;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
			}
		// life
		} else if(activeNr == 846){
			// Same bobbing. Collecting spawns the 948 popup and adds a life and 1000 points.
			int amplitude = 4;
			int wavelength = 25;
			activeItem.offsetY = amplitude - amplitude * (decimal)Math.Sin((levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / wavelength);
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				createActiveItem(activeItem.location[0], activeItem.location[1], 948);
				addLife();
				addPoints(1000);
				DirectorSound.playSoundNumber(9);
				activeItem.activeNr = 728;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>{null};
				activeItem.parameters[0] = "single";
			}
		// flag
		} else if(activeNr >= 847 && activeNr <= 854){
			// if we touched a flag we haven't touched before
			if(Parser.ParseInt(activeItem.parameters[0]) != activeFlagID && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				// Checkpoint flags 847–854 share activeFlagID, and parameters[0] is each flag's
				// own id. Touching a flag that is not the active one makes it active with sound
				// 11, and the other flags fall to the else branch below on their next update.
				// parameters[1] selects how far the cloth rises and parameters[2] counts calls for
				// the frame loop.
				activeFlagID = Parser.ParseInt(activeItem.parameters[0]);
				// play sound number (flag touch)
				DirectorSound.playSoundNumber(11);
			}
			// On tower 7 and on stages after 3 the flag is pushed to x = -360 on every call.
			// Because offsetX is then never 0, the activation block below that calls saveNrSeconds
			// does not run on those levels.
			if(LDtower == 7 || LDstage > 3){
				// move away from visibility
				activeItem.offsetX = -360;
			}
			// currently touching this flag
			if(Parser.ParseInt(activeItem.parameters[0]) == activeFlagID){
				// An offsetX of 0 marks a flag that has just become active, since the inactive
				// state resets offsetX to 0. The switch to frame 853 with offset 13 makes this
				// set-up run only once.
				if(activeItem.offsetX == 0){
					activeItem.activeNr = 853;
					activeNr = activeItem.activeNr;
					activeItem.offsetX = 13;
					activeItem.offsetY = 1;
					activeItem.width = 22;
					activeItem.height = 21;
					saveNrSeconds();
				}
				// The cloth rises 0.5 per call from offsetY 1. With parameters[1] at 0 it stops at
				// -13 after 28 calls; otherwise it stops at -60 after 122 calls.
				if(Parser.ParseInt(activeItem.parameters[1]) == 0){
					if(activeItem.offsetY > -13){
						activeItem.offsetY = activeItem.offsetY - .5M;
					}
				} else {
					if(activeItem.offsetY > -60){
						activeItem.offsetY = activeItem.offsetY - .5M;
					}
				}
				// The frame steps every third call and wraps from 853 to 847, so an active flag
				// loops 847–853.
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
				if(Parser.ParseInt(activeItem.parameters[2]) >= 3){
					activeItem.parameters[2] = 0;
					if(activeNr == 853){
						activeItem.activeNr = 847;
					} else {
						activeItem.activeNr = activeNr + 1;
					}
				}
			// not currently touching this flag
			} else {
				// move inside visibility
				if(Parser.ParseInt(activeItem.parameters[1]) == 0){
					// An inactive flag whose parameters[1] is 0 is reset to the idle frame 854 and
					// its idle box on every call; with any other parameters[1] it keeps the state
					// it had.
					activeItem.activeNr = 854;
					activeItem.offsetX = 0;
					activeItem.offsetY = -9;
					activeItem.width = 15;
					activeItem.height = 38;
				}
			}
		// thwomp
		} else if(activeNr >= 855 && activeNr <= 862){
			// a frame before, width is at 25, both dimensions start with 15 before move i.e. -10,-10
			// moving thwomp starts at -2/-11, and becomes -12,-21 after up move at 8 px
			// that is 10,10 difference, so max check = -10,-10 at move and 0,0 at start point
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				// starting from the right
				activeItem.offsetX = (activeItem.location[0] + 1) * tileH;
				// Thwomp 855–862, set up on the first call: it starts on frame 857 moving down
				// (parameters[0] = -1), and a parameters[3] of 13 places it 29 units further
				// right.
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 9;
				activeItem.activeNr = 857;
				activeItem.parameters[0] = -1;
				activeNr = 857;
				if(Parser.ParseInt(activeItem.parameters[3]) == 13){
					activeItem.offsetX = activeItem.offsetX + 29;
				}
			}
			// move up history: -6, -2, +2, +5 (type1, i.e. appear from the right)
			activeItem.parameters[4] = Math.Max(-6, (Parser.ParseDecimal(activeItem.parameters[4]) - 1));
			// Hold time per frame: 855 holds longest, 856 and 857 hold longer on the way up
			// (parameters[0] = 1) than on the way down. The counter in parameters[2] is compared
			// before it is incremented, so a hold of w lasts w + 1 calls.
			int wait = 0;
			if(activeNr == 855){
				wait = 4;
			} else if(activeNr == 856 && Parser.ParseInt(activeItem.parameters[0]) == 1){
				wait = 3;
			} else if(activeNr == 856 && Parser.ParseInt(activeItem.parameters[0]) == -1){
				wait = 2;
			} else if(activeNr == 857 && Parser.ParseInt(activeItem.parameters[0]) == 1){
				wait = 3;
			} else if(activeNr == 857 && Parser.ParseInt(activeItem.parameters[0]) == -1){
				wait = 2;
			} else if(activeNr == 858){
				wait = 2;
			} else if(activeNr == 859){
				wait = 1;
			} else if(activeNr == 860){
				wait = 1;
			} else if(activeNr == 861){
				wait = 2;
			} else if(activeNr == 862){
				wait = 1;
			}
			// Direction changes: at 862 it turns downward, and at 855 the direction goes -1, then
			// 0, then 1, so the bottom frame is held for two waits before rising. The cycle is
			// 857, 856, 855 (pause), 856 up to 862, then 861 down to 855.
			if(Parser.ParseInt(activeItem.parameters[2]) >= wait){
				activeItem.parameters[2] = 0;
				if(activeNr == 862){
					activeItem.parameters[0] = -1;
				} else if(activeNr == 855 && Parser.ParseInt(activeItem.parameters[0]) == -1){
					activeItem.parameters[0] = 0;
				} else if(activeNr == 855 && Parser.ParseInt(activeItem.parameters[0]) == 0){
					activeItem.parameters[0] = 1;
				}
				// Passing 858 upward launches the jump: upward speed 6, grounded flag cleared,
				// sound 28.
				if(activeNr == 858 && Parser.ParseInt(activeItem.parameters[0]) == 1){
					activeItem.parameters[4] = 6;
					activeItem.parameters[5] = false;
					DirectorSound.playSoundNumber(28);
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
			} else {
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			}
			// Horizontal drift of 2·parameters[1] happens only on frames above 858 and while
			// airborne. parameters[5] is the grounded flag written by the platform test below, so
			// the thwomp stops sliding once it lands.
			int move = 0;
			if(activeItem.activeNr > 858 && !Parser.ParseBool(activeItem.parameters[5])){
				// stop when moving up for the last time
				move = 2 * Parser.ParseInt(activeItem.parameters[1]);
			}
			// phrases and variables
			decimal trY = new decimal(3);
			// Collision is tested on a box shifted by (-2, +3) from the stored offsets. The shift
			// is removed again at the end of the branch, so stored offsets stay in their own
			// space.
			decimal trX = new decimal(-2);
			decimal offsetX = activeItem.offsetX + trX;
			decimal offsetY = activeItem.offsetY + trY;
			decimal endX = offsetX + move;
			decimal endY = offsetY + Parser.ParseDecimal(activeItem.parameters[4]);
			// Two probes are made, the second 2 units further right, so a platform under either
			// side is found. On a hit the thwomp rests 5 units above f.endY, and endX takes f.endX
			// less the drift.
			Feeler f = detectPlatforms(offsetX, offsetY, endX, endY, Parser.ParseDecimal(activeItem.parameters[4]), true, activeItem.height);
			if(!f.hitPlatform){
				f = detectPlatforms(offsetX + 2, offsetY, endX + 2, endY, Parser.ParseDecimal(activeItem.parameters[4]), true, activeItem.height);
			}
			if(f.hitPlatform){
				endX = f.endX - move;
				endY = f.endY + 5;
				activeItem.parameters[5] = true;
			} else {
				activeItem.parameters[5] = false;
				// turn back while falling
				if(activeNr <= 858 && Parser.ParseInt(activeItem.parameters[0]) == -1){
					// While airborne and stepping down on 855–858, the frame is pinned to 858, so
					// the thwomp keeps that frame until a platform is found.
					activeItem.activeNr = 858;
				}
			}
			// mov_l type 2 is 24, type 3 is -20
			decimal sx;
			int dir;
			// The wall probe leads by 24 when the drift is positive and by -20 otherwise; a drift
			// of 0 counts as the second case. A wall hit also reverses the drift direction in
			// parameters[1].
			if(move > 0){
				sx = 24;
				dir = -1;
			} else {
				sx = -20;
				dir = 1;
			}
			Feeler wall = detectWalls(offsetX, offsetY, endX, endY, (int)sx, 0, Parser.ParseDecimal(activeItem.parameters[4]), dir);
			if(wall.hasHitWall){
				endX = wall.endX - sx;
				// reverse direction (type 3)
				activeItem.parameters[1] = -Parser.ParseInt(activeItem.parameters[1]);
			}
			// when Marvin touches thwomp
			Dictionary<string, object> touch = MarvinTouch(activeItem, 1, -6, "direction", "square");
			// Landing on top bounces Marvin (speedY = maxSpeedY and a fresh jump) and costs one
			// hit from parameters[6]. While Marvin is invincible, any contact, from the top or the
			// side, sets the hits to 0. The thwomp is destroyed when the count is 0 or less,
			// giving 500 points and the 789 sequence.
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
					if(Protection.invincible > 0){
						activeItem.parameters[6] = 0;
					} else {
						activeItem.parameters[6] = Parser.ParseInt(activeItem.parameters[6]) - 1;
					}
				} else if(Protection.invincible > 0){
					activeItem.parameters[6] = 0;
				} else {
					hurtMarvin("melt");
				}
				if(Parser.ParseInt(activeItem.parameters[6]) <= 0){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(500);
				}
			}
			// writing back offsets
			activeItem.offsetX = endX - trX;
			activeItem.offsetY = endY - trY;
		// fuzzy bee
		} else if(activeNr >= 863 && activeNr <= 872){
			// Bee 863–872 guards a spot. offsetY is rebuilt from the row on every call, so it
			// never moves vertically. While idle (parameters[1] false) it is pinned to the right
			// edge of its tile and loops 863–866. It wakes with sound 30 when Marvin stands at its
			// height and Move.locX is no more than half its width past it, walks left along the
			// floor, then walks back home and sleeps again.
			decimal height = 6;
			activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + height;
			if(!Parser.ParseBool(activeItem.parameters[1])){
				 activeItem.offsetX = (activeItem.location[0] + 1) * tileH;
			}
			Dictionary<string, object> touch;
			if(!Parser.ParseBool(activeItem.parameters[1])){
				bool intoView = (Move.locX - activeItem.width / 2 <= activeItem.offsetX);
				if(Move.locY == activeItem.offsetY - height && intoView){
					activeItem.parameters[1] = true;
					activeItem.parameters[3] = 10;
					DirectorSound.playSoundNumber(30);
				}
			}
			if(Parser.ParseBool(activeItem.parameters[1])){
				// Awake, parameters[3] steps the frame every second call (0, then 1, then a step
				// and a reset). The first step enters the flight set at 867, after which 867–872
				// ping-pong through parameters[0]. Waking sets the counter to 10 so this first
				// step happens at once.
				if(Parser.ParseInt(activeItem.parameters[3]) >= 1){
					activeItem.parameters[3] = 0;
					if(activeNr <= 866){
						activeItem.activeNr = 867;
						activeItem.parameters[0] = 1;
					} else {
						// wenn -1 = initialize, = 1 = fliegt ein, = -1 = fliegt wieder aus
						if(activeNr == 872){
							activeItem.parameters[0] = -1;
						} else if(activeNr == 867){
							activeItem.parameters[0] = 1;
						}
						activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
					}
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
				}
				// i_spd is negative, so offsetX - i_spd moves 2 toward larger x on the way home
				// and offsetX + i_spd moves 2 toward smaller x on the way out. Arriving at the
				// tile's right edge puts it back to sleep, with the counter at 10 for an immediate
				// frame change.
				int i_spd = -2;
				if(Parser.ParseInt(activeItem.parameters[2]) == 1){
					activeItem.offsetX = activeItem.offsetX - i_spd;
					if(activeItem.offsetX >= (activeItem.location[0] + 1) * tileH){
						activeItem.parameters[1] = false;
						activeItem.parameters[2] = 0;
						activeItem.parameters[3] = 10;
					}
				} else {
					// Floor probe toward the next step: a 30-unit drop, tried 5 units to each
					// side. If neither probe finds a platform, the bee turns back (parameters[2] =
					// 1) instead of walking off the ledge.
					decimal offsetX = activeItem.offsetX;
					decimal offsetY = activeItem.offsetY;
					decimal endX = offsetX - activeItem.width / 2 + i_spd;
					decimal endY = offsetY - 30;
					Feeler floor = detectPlatforms(offsetX + 5, offsetY, endX + 5, endY, -30, false, 0);
					bool hasGround = false;
					if(floor.hitPlatform){
						hasGround = true;
					} else {
						floor = detectPlatforms(offsetX - 5, offsetY, endX - 5, endY, -30, false, 0);
						if(floor.hitPlatform){
							hasGround = true;
						}
					}
					if(hasGround){
						activeItem.offsetX = activeItem.offsetX + i_spd;
					} else {
						activeItem.parameters[2] = 1;
						activeItem.offsetX = activeItem.offsetX - i_spd;
					}
				}
			} else {
				// Asleep, the frame steps only when the counter reaches 8, which is every ninth
				// call. It loops 863–866, and from any flight frame it comes back to 863.
				if(Parser.ParseInt(activeItem.parameters[3]) >= 8){
					activeItem.parameters[3] = 0;
					if(activeNr >= 867){
						activeItem.activeNr = 863;
						activeItem.parameters[0] = 1;
					} else {
						// if 1 = initialize, 1 = fliegt ein, = -1 = fliegt wieder aus
						if(activeNr == 866){
							activeItem.parameters[0] = -1;
						} else if(activeNr == 863){
							activeItem.parameters[0] = 1;
						}
						activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
					}
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
				}
			}
			// did Marvin touch object?
			touch = MarvinTouch(activeItem, -5, -8, "direction", "square");
			// Stomps decrement parameters[4], and the bee dies only when the count equals exactly
			// 0, giving 750 points. Contact while Marvin is invincible sets it to 0 and so kills
			// it.
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
					if(Protection.invincible > 0){
						activeItem.parameters[4] = 0;
					} else {
						activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
					}
				} else if(Protection.invincible > 0){
					activeItem.parameters[4] = 0;
				} else {
					hurtMarvin("melt");
				}
				if(Parser.ParseInt(activeItem.parameters[4]) == 0){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(750);
				}
			}
		// punitron
		} else if(activeNr >= 873 && activeNr <= 882){
			// Mirror of the bee. Its home is the left edge of its tile plus half its width, and it
			// wakes when Move.locX is no more than half its width before it. It walks toward
			// larger x by 2 with the floor probe on that side, then walks back (parameters[2] =
			// -1) until it reaches home.
			decimal height = 6;
			activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + height;
			if(!Parser.ParseBool(activeItem.parameters[1])){
				activeItem.offsetX = (activeItem.location[0] * tileH) + (activeItem.width / 2);
			}
			Dictionary<string, object> touch;
			if(!Parser.ParseBool(activeItem.parameters[1])){
				// wenn diese Plattform berührt wird, fängt sie an anzugreifen
				bool intoView = (Move.locX + activeItem.width / 2 >= activeItem.offsetX);
				// wenn man unter der platform ist und wenn diese sichtbar der Abstand in Frames 
				// abslout ist, greift sie an
				if(Move.locY == activeItem.offsetY - height && intoView){
					activeItem.parameters[1] = true;
					activeItem.parameters[3] = 10;
					DirectorSound.playSoundNumber(30);
				}
			}
			if(Parser.ParseBool(activeItem.parameters[1])){
				//very complicated algorithm because of the animations...
				if(Parser.ParseInt(activeItem.parameters[3]) >= 1) {
					activeItem.parameters[3] = 0;
					if(activeNr <= 876){
						activeItem.activeNr = 877;
						activeItem.parameters[0] = 1;
					} else {
						// wenn 1 = initialize,+1= fliegt ein, -1= fliegt wieder aus
						if(activeNr == 882){
							activeItem.parameters[0] = -1;
						} else if(activeNr == 877){
							activeItem.parameters[0] = 1;
						}
						activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
					}
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
				}
				int stepX = 2;
				if(Parser.ParseInt(activeItem.parameters[2]) == -1){
					activeItem.offsetX = activeItem.offsetX - stepX;
					if(activeItem.offsetX <= activeItem.location[0] * tileH + (activeItem.width / 2)){
						activeItem.parameters[1] = false;
						activeItem.parameters[2] = 0;
						activeItem.parameters[3] = 10;
					}
				} else {
					decimal offsetX = activeItem.offsetX;
					decimal offsetY = activeItem.offsetY;
					decimal endX = offsetX + activeItem.width / 2 + stepX;
					decimal endY = offsetY - 30;
					Feeler floor = detectPlatforms(offsetX, offsetY, endX, endY, -30, false, 0);
					bool hasGround = false;
					if(floor.hitPlatform){
						hasGround = true;
					} else {
						floor = detectPlatforms(offsetX - 5, offsetY, endX - 5, endY, -30, false, 0);
						if(floor.hitPlatform){
							hasGround = true;
						}
					}
					if(hasGround){
						activeItem.offsetX = activeItem.offsetX + stepX;
					} else {
						// ist hinter der plattform ein blockade (plattform), dreht es den nicäesten bewegungen um
						activeItem.parameters[2] = -1;
						activeItem.offsetX = activeItem.offsetX - stepX;
					}
				}
			} else {
				if(Parser.ParseInt(activeItem.parameters[3]) >= 8){
					activeItem.parameters[3] = 0;
					if(activeNr >= 877){
						activeItem.activeNr = 873;
						activeItem.parameters[0] = 1;
					} else {
						// wenn 1 = initialize,+1= fliegt ein, -1= fliegt wieder aus
						if(activeNr == 876){
							activeItem.parameters[0] = -1;
						} else if(activeNr == 873){
							activeItem.parameters[0] = 1;
						}
						activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
					}
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
				}
			}
			// wenn Mario berührt wird
			touch = MarvinTouch(activeItem, 1, -8, "direction", "square");
			// Same stomp and damage rules as the bee, also for 750 points.
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
					if(Protection.invincible > 0){
						activeItem.parameters[4] = 0;
					} else {
						activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
					}
				// hinten oder vorne: oa, langsam wieder high-speed
				} else if(Protection.invincible > 0){
					activeItem.parameters[4] = 0;
				} else {
					hurtMarvin("melt");
				}
				if(Parser.ParseInt(activeItem.parameters[4]) == 0){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(750);
				}
			}
		// spike north
		} else if(activeNr >= 883 && activeNr <= 888){
			// Spike 883–888 extends and retracts in place. The set-up only runs on the first call,
			// because afterwards the offsets are rebuilt each call from the tile position. It
			// starts at 883 with the counter already at parameters[0], so it extends on this very
			// call.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeNr = 883;
				activeItem.activeNr = 883;
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[0]);
			}
			// Hold per frame: parameters[0] calls retracted at 883, 50 calls fully out at 888 and
			// 2 calls on each frame between. With parameters[0] = 60 a full cycle takes 60 + 4·2 +
			// 50 + 4·2 = 126 calls.
			if(activeNr == 883){
				activeItem.parameters[1] = 1;
			} else if(activeNr == 888){
				activeItem.parameters[1] = -1;
			}
			if(activeItem.activeNr == 883){
				activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[0]);
			} else if(activeItem.activeNr == 888){
				activeItem.parameters[3] = 50;
			} else {
				activeItem.parameters[3] = 2;
			}
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[3])){
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
				activeItem.parameters[2] = 0;
			}
			// Each frame sets its box relative to the tile, then the tile base (column + 1.5
			// tiles, row counted down from LDlevelHeight) is added. Because the table value is
			// written before the addition on every call, the offsets never accumulate.
			if(activeItem.activeNr == 883){
				activeItem.offsetX = -15;
				activeItem.offsetY = 7;
				activeItem.width = 41;
				activeItem.height = 33;
			} else if(activeItem.activeNr == 884){
				activeItem.offsetX = -14;
				activeItem.offsetY = -3;
				activeItem.width = 40;
				activeItem.height = 32;
				// The sound plays when 884 is reached while extending, not while retracting.
				if(Parser.ParseInt(activeItem.parameters[1]) == 1){
					DirectorSound.playSoundNumber(26);
				}
			} else if(activeItem.activeNr == 885){
				activeItem.offsetX = -12;
				activeItem.offsetY = -11;
				activeItem.width = 36;
				activeItem.height = 33;
			} else if(activeItem.activeNr == 886){
				activeItem.offsetX = -11;
				activeItem.offsetY = -14;
				activeItem.width = 33;
				activeItem.height = 38;
			} else if(activeItem.activeNr == 887){
				activeItem.offsetX = -6;
				activeItem.offsetY = -15;
				activeItem.width = 33;
				activeItem.height = 40;
			} else if(activeItem.activeNr == 888){
				activeItem.offsetX = 4;
				activeItem.offsetY = -14;
				activeItem.width = 32;
				activeItem.height = 39;
			}
			activeItem.offsetX = activeItem.offsetX + (1.5M + activeItem.location[0]) * tileH - 1;
			activeItem.offsetY = activeItem.offsetY + (LDlevelHeight - activeItem.location[1]) * tileH - 5;
			// Only the four most extended frames, 885–888, hurt Marvin.
			if(activeItem.activeNr >= 885 && activeItem.activeNr <= 888 && (bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
				hurtMarvin("melt");
			}
		// spike south
		} else if(activeNr >= 889 && activeNr <= 894){
			// Mirror of the north spike with the horizontal box offsets flipped: same hold times
			// and sound, and frames 891–894 hurt.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeNr = 889;
				activeItem.activeNr = 889;
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[0]);
			}
			if(activeNr == 889){
				activeItem.parameters[1] = 1;
			} else if(activeNr == 894){
				activeItem.parameters[1] = -1;
			}
			if(activeItem.activeNr == 889){
				activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[0]);
			} else if(activeItem.activeNr == 894){
				activeItem.parameters[3] = 50;
			} else {
				activeItem.parameters[3] = 2;
			}
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[3])){
				activeItem.parameters[2] = 0;
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
			}
			if(activeItem.activeNr == 889){
				activeItem.offsetX = 15;
				activeItem.offsetY = 7;
				activeItem.width = 41;
				activeItem.height = 33;
			} else if(activeItem.activeNr == 890){
				activeItem.offsetX = 15;
				activeItem.offsetY = -3;
				activeItem.width = 40;
				activeItem.height = 32;
				if(Parser.ParseInt(activeItem.parameters[1]) == 1){
					DirectorSound.playSoundNumber(26);
				}
			} else if(activeItem.activeNr == 891){
				activeItem.offsetX = 13;
				activeItem.offsetY = -11;
				activeItem.width = 36;
				activeItem.height = 33;
			} else if(activeItem.activeNr == 892){
				activeItem.offsetX = 11;
				activeItem.offsetY = -14;
				activeItem.width = 33;
				activeItem.height = 38;
			} else if(activeItem.activeNr == 893){
				activeItem.offsetX = 6;
				activeItem.offsetY = -15;
				activeItem.width = 33;
				activeItem.height = 40;
			} else if(activeItem.activeNr == 894){
				activeItem.offsetX = -3;
				activeItem.offsetY = -14;
				activeItem.width = 32;
				activeItem.height = 39;
			}
			activeItem.offsetX = activeItem.offsetX + (1.5M + activeItem.location[0]) * tileH - 1;
			activeItem.offsetY = activeItem.offsetY + (LDlevelHeight - activeItem.location[1]) * tileH - 5;
			if(activeItem.activeNr >= 891 && activeItem.activeNr <= 894 && (bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				hurtMarvin("melt");
			}
		// small coyo
		} else if(activeNr >= 895 && activeNr <= 898){
			// Cannon 895–898 with its home x in parameters[2], set at placement. It fires at 898:
			// the first call there sets frameDelay to 6, and the next call finds 6, spawns the
			// bouncy fireball 940 with sound 29 and recoils 5 units. On 895 it recoils a second 5,
			// comes back 2 per call and snaps home. It then counts parameters[3] up to
			// parameters[0] and steps through 896 and 897 to fire again.
			int i_spd = -2;
			int fireShift = -5;
			int speed = 6;
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeItem.offsetX = ((activeItem.location[0] + 1) * tileH) + 10;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 5;
				activeItem.parameters[2] = activeItem.offsetX;
			}
			if(activeNr == 898){
				if(activeItem.frameDelay == speed){
					activeItem.activeNr = 895;
					activeItem.frameDelay = 1;
					activeItem.offsetX = activeItem.offsetX + fireShift;
					activeItem.parameters[3] = 0;
					createActiveItem(activeItem.location[0], activeItem.location[1], 940);
					DirectorSound.playSoundNumber(29);
				} else {
					activeItem.frameDelay = speed;
				}
			} else if(activeNr == 895){
				// Worked recoil with home H: firing puts it at H-5, then H-10, H-8, H-6, H-4, H-2,
				// and the call at H-2 snaps to H and sets frameDelay to 0. Only at H does the else
				// branch count toward the next shot.
				if(activeItem.offsetX == (fireShift + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = activeItem.offsetX + fireShift;
				} else if(activeItem.offsetX < (i_spd + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = activeItem.offsetX - i_spd;
				} else if(activeItem.offsetX == (i_spd + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = Parser.ParseInt(activeItem.parameters[2]);
					activeItem.frameDelay = 0;
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
					if(Parser.ParseInt(activeItem.parameters[3]) >= Parser.ParseInt(activeItem.parameters[0])){
						activeItem.activeNr = activeItem.activeNr + 1;
					}
				}
			} else {
				activeItem.activeNr = activeItem.activeNr + 1;
			}
			// Stomp rules as for the bee; destruction gives 1000 points.
			Dictionary<string, object> touch = MarvinTouch(activeItem, -3, -5, "direction", "square");
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
					if(Protection.invincible > 0){
						activeItem.parameters[4] = 0;
					} else {
						activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
					}
				} else if(Protection.invincible > 0){
					activeItem.parameters[4] = 0;
				} else {
					hurtMarvin("melt");
				}
				if(Parser.ParseInt(activeItem.parameters[4]) == 0){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(1000);
				}
			}
		// small coyo
		} else if(activeNr >= 899 && activeNr <= 902){
			// Mirror cannon facing the other way. Its shifts are positive, so the recoil goes to
			// H+5 and H+10 and then back down 2 per call, and it spawns 941.
			int i_spd = 2;
			int fireShift = 5;
			int speed = 6;
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeItem.offsetX = 3 + (activeItem.location[0] + 1) * tileH;
				activeItem.offsetY = 4 + (LDlevelHeight - activeItem.location[1]) * tileH;
				activeItem.parameters[2] = activeItem.offsetX;
			}
			if(activeNr == 902){
				if(activeItem.frameDelay == speed){
					activeItem.activeNr = 899;
					activeItem.frameDelay = 1;
					activeItem.offsetX = activeItem.offsetX + fireShift;
					activeItem.parameters[3] = 0;
					createActiveItem(activeItem.location[0], activeItem.location[1], 941);
					DirectorSound.playSoundNumber(29);
				} else {
					activeItem.frameDelay = speed;
				}
			} else if(activeNr == 899){
				if(activeItem.offsetX == (fireShift + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = activeItem.offsetX + fireShift;
				} else if(activeItem.offsetX > (i_spd + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = activeItem.offsetX - i_spd;
				} else if(activeItem.offsetX == (i_spd + Parser.ParseInt(activeItem.parameters[2]))){
					activeItem.offsetX = Parser.ParseInt(activeItem.parameters[2]);
					activeItem.frameDelay = 0;
				} else {
					activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
					if(Parser.ParseInt(activeItem.parameters[3]) >= Parser.ParseInt(activeItem.parameters[0])){
						activeItem.activeNr = activeItem.activeNr + 1;
					}
				}
			} else {
				activeItem.activeNr = activeItem.activeNr + 1;
			}
			Dictionary<string, object> touch = MarvinTouch(activeItem, -3, -5, "direction", "square");
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
					if(Protection.invincible > 0){
						activeItem.parameters[4] = 0;
					} else {
						activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
					}
				} else if(Protection.invincible > 0){
					activeItem.parameters[4] = 0;
				} else {
					hurtMarvin("melt");
				}
				if(Parser.ParseInt(activeItem.parameters[4]) == 0){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(1000);
				}
			}
		// nullitä
		} else if(activeNr == 903){
			// Platform that moves between the points of movingPlatformPointsList[parameters[0]],
			// given in tiles and scaled by tileH. Offsets are stored shifted by (40, -2); the
			// shift is removed on entry and added back before movePlatform, so the path math works
			// on unshifted coordinates.
			decimal trX = 40;
			decimal trY = -2;
			int listNr = Parser.ParseInt(activeItem.parameters[0]);
			activeItem.offsetX -= trX;
			activeItem.offsetY -= trY;
			// Raw offsets of 0,0 appear here as (-40, 2), which marks the first call. The platform
			// then starts on point 0 heading to point 1.
			if(activeItem.offsetX == -trX && activeItem.offsetY == -trY){
				activeItem.parameters[1] = 0;
				activeItem.parameters[2] = 1;
				activeItem.offsetX = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][0] * tileH;
				activeItem.offsetY = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][1] * tileH;
			}
			decimal currX = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][0] * tileH;
			decimal currY = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][1] * tileH;
			decimal targX = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[2])][0] * tileH;
			decimal targY = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[2])][1] * tileH;
			// Within 0.1 of the target, the target becomes the current point and the next point is
			// chosen, wrapping from the last point back to 0, so the path is a closed loop.
			if(Math.Abs(activeItem.offsetX - targX) < .1M && Math.Abs(activeItem.offsetY - targY) < .1M){
				activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[2]);
				if(movingPlatformPointsList[listNr].Count - 1 == Parser.ParseInt(activeItem.parameters[1])){
					// back to start point
					activeItem.parameters[2] = 0;
				} else {
					activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
				}
				currX = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][0] * tileH;
				currY = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[1])][1] * tileH;
				targX = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[2])][0] * tileH;
				targY = (decimal)movingPlatformPointsList[listNr][Parser.ParseInt(activeItem.parameters[2])][1] * tileH;
			}
			decimal speedX;
			decimal speedY;
			// stage 4, area 4 (stone platforms): speed -5
			// stage 5, area 8 (ice skates platforms): speed -5
			// stage 14, area x (marvin has guns) tbd: speed -5
			if(currX % tileH > 0 || currY % tileH > 0 || targX % tileH > 0 || targY % tileH > 0){
				// Each segment is crossed in 10 equal steps, or in 5 when any endpoint is off the
				// tile grid. From tile (2,3) to (5,3), for example, the step is 3·tileH/10 per
				// call.
				speedX = (targX - currX) / 5;
				speedY = (targY - currY) / 5;
			} else {
				speedX = (targX - currX) / 10;
				speedY = (targY - currY) / 10;
			}
			activeItem.offsetX = activeItem.offsetX + speedX;
			activeItem.offsetY = activeItem.offsetY + speedY;
			activeItem.offsetX = activeItem.offsetX + trX;
			activeItem.offsetY = activeItem.offsetY + trY;
			// not really needed stuff, just to be safe
			movePlatform(listNr, activeItem.offsetX, activeItem.offsetY, speedX, speedY, activeNr);
		// sent to flash forward
		} else if(activeNr >= 904 && activeNr <= 916){
			// this is facing right
			// 904 arrives from left
			// 905, 906, 907, 908, 909, 910, 911 is flash animation
			// 912, 913, 914 is reverse animation
			//              |
			// 911          |
			// x x x x x x x|912 912 912 912 912 912 912 913 913 913 914 914 914 915 915 915 916 916 916 916 (912 914 915 916)
			// 910 910 910 910 910 910 910 909 909 909 908 908 908 907 907 907 906 906 906 906 (905 908 907 906)
			//              |
			// indextr prepare flash
			if(activeNr < 912){
				// Frames 904–911 step once per call. At 904 the flash ends at once if Marvin
				// already touches it, or if detectWalls finds a wall between offsetX - 2·width and
				// offsetX + width/2. On a wall it is moved half a tile before the wall's endX and
				// plays the 789 sequence.
				activeItem.activeNr = activeItem.activeNr + 1;
				if(activeNr == 904){
					// did Marvin cross the flashpoint?
					if(touchActiveItem(activeItem, -5, 0)){
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
					} else {
						decimal offsetX = activeItem.offsetX - activeItem.width * 2;
						decimal offsetY = activeItem.offsetY;
						decimal endX = activeItem.offsetX + activeItem.width / 2;
						decimal endY = offsetY;
						Feeler wall = detectWalls(offsetX, offsetY, endX, endY, 0, 0, 0, -1);
						if(wall.hasHitWall){
							activeItem.activeNr = 789;
							activeItem.frameDelay = 2;
							activeItem.offsetX = wall.endX - tileH / 2;
						}
					}
				// if it's the last frame, insert a width of 29 to give Marvin the whole screen to flash through
				} else if(activeNr == 911){
					activeItem.width = 29;
				}
			// when range ends (in case 908 is missing?), restart; thus "+ 3"
			} else {
				// From 912 on, the frame steps every third call and 913–916 loop back to 912. On
				// each call the flash either meets Marvin and ends 10 units further right, or
				// moves 5 right unless detectWalls finds a wall between a quarter width ahead and
				// 5 beyond that.
				decimal trX = 5;
				activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
				if(Parser.ParseInt(activeItem.parameters[0]) >= 3){
					activeItem.parameters[0] = 0;
					activeItem.activeNr = activeItem.activeNr + 1;
					if(activeItem.activeNr > 916){
						activeItem.activeNr = 912;
					}
				}
				// Marvin waits while flashing
				if(touchActiveItem(activeItem, 0, 0)){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					activeItem.offsetX = activeItem.offsetX + 10;
				} else {
					// did Marvin cross the flashpoint?
					decimal offsetX = activeItem.offsetX + activeItem.width / 4;
					decimal offsetY = activeItem.offsetY;
					decimal endX = offsetX + trX;
					decimal endY = offsetY;
					Feeler wall = detectWalls(offsetX, offsetY, endX, endY, 0, 0, 0, -1);
					if(wall.hasHitWall){
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
					// continue flash
					} else {
						activeItem.offsetX = activeItem.offsetX + trX;
					}
				}
			}
		// sent to flash back
		} else if(activeNr >= 917 && activeNr <= 929){
			// this is facing right
			// 917 arrives from left
			// 918, 919, 920, 921, 922, 923, 924 is flash animation
			// 925, 926, 927 is reverse animation
			//              |
			// 924          |
			// x x x x x x x|925 925 925 925 925 925 925 926 926 926 927 927 927 928 928 928 929 929 929 929 (925 927 928 929)
			// 923 923 923 923 923 923 923 922 922 922 921 921 921 920 920 920 919 919 919 919 (918 921 920 919)
			//              |
			// indextr prepare flash
			if(activeNr < 925){
				// Mirror of 904–916 moving left. The first check probes from offsetX + 2·width to
				// offsetX - width/2 with direction 1, the loop is 925–929, and the moving flash
				// steps 5 left and ends 10 units left when it meets Marvin.
				activeItem.activeNr = activeItem.activeNr + 1;
				if(activeNr == 917){
					// did Marvin cross the flashpoint?
					if(touchActiveItem(activeItem, -1, 0)){
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
					} else {
						decimal offsetX = activeItem.offsetX + activeItem.width * 2;
						decimal offsetY = activeItem.offsetY;
						decimal endX = activeItem.offsetX - activeItem.width / 2;
						decimal endY = offsetY;
						Feeler wall = detectWalls(offsetX, offsetY, endX, endY, 0, 0, 0, 1);
						if(wall.hasHitWall){
							activeItem.activeNr = 789;
							activeItem.frameDelay = 2;
							activeItem.offsetX = wall.endX + tileH / 2;
						}
					}
				// if it's the last frame, insert a width of 29 to give Marvin the whole screen to flash through
				} else if(activeNr == 924){
					activeItem.width = 29;
				}
			// when range ends (in case 908 is missing?), restart; thus "+ 3"
			} else {
				int trX = -5;
				activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
				if(Parser.ParseInt(activeItem.parameters[0]) >= 3){
					activeItem.parameters[0] = 0;
					activeItem.activeNr = activeItem.activeNr + 1;
					if(activeItem.activeNr > 929){
						activeItem.activeNr = 925;
					}
				}
				// Marvin waits while flashing
				if(touchActiveItem(activeItem, trX, 0)){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					activeItem.offsetX = activeItem.offsetX - 10;
				} else {					
					decimal offsetX = activeItem.offsetX - activeItem.width / 4;
					decimal offsetY = activeItem.offsetY;
					decimal endX = offsetX + trX;
					decimal endY = offsetY;
					Feeler wall = detectWalls(offsetX, offsetY, endX, endY, 0, 0, 0, 1);
					if(wall.hasHitWall){
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
					// continue flash
					} else {
						activeItem.offsetX = activeItem.offsetX + trX;
					}
				}
			}
		// gun upgrade
		} else if(activeNr >= 930 && activeNr <= 939){
			// Gun upgrade 930–939 rises out of its tile and then removes itself. Its base position
			// is recomputed each call, and while parameters[1] is 0 the counter parameters[2] both
			// lifts it (offsetY = base - counter) and picks its frame. The first call also sets
			// frameDelay to 0, plays sound 31 and spawns a 783 item at its position.
			activeItem.offsetX = (activeItem.location[0] + 1) * tileH + 10;
			activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 15;
			if(Parser.ParseInt(activeItem.parameters[1]) == 0){
				if(Parser.ParseInt(activeItem.parameters[2]) == 0){
					activeItem.frameDelay = 0;
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 783);
					DirectorSound.playSoundNumber(31);
				}
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
				activeItem.offsetY = activeItem.offsetY - Parser.ParseInt(activeItem.parameters[2]);
				// Frame = 930 + max(1, round(counter/6 + 0.5)), and Math.Round on a decimal rounds
				// halves to even. Counter 1 gives 931, 6 gives round(1.5) = 2, so 932, and 15
				// gives 933. Counter 53 gives round(9.33) = 9, so 939, and 54 gives round(9.5) =
				// 10, so 940, which ends the item.
				activeItem.activeNr = 930 + (int)Math.Max(1, Math.Round((decimal)Parser.ParseInt(activeItem.parameters[2]) / 6 + .5M));
				if(activeItem.activeNr > 939){
					// deactivate wall
					int nr = Parser.ParseInt(activeItem.parameters[0]);
					// Ending it clears the two tempWallList entries of parameters[0], as an opened
					// door does, writes 103 into its own LDitems cell and returns null.
					tempWallList[nr * 2][0] = -300;
					tempWallList[nr*2+1][0] = -300;
					int listNr = (int)(nrTilesH * activeItem.location[1] + activeItem.location[0]);
					LDitems[listNr] = 103;
					activeItem = null;
				}
			}
		// bouncy fireball
		} else if(activeNr >= 940 && activeNr <= 941){
			// Bouncy fireball 940/941 from the cannons. parameters[0] is its age, [1] the
			// horizontal and [2] the vertical speed, [3] the settled-landing count and [4] the
			// hits left. It bursts into 789 when its age reaches 250, or earlier when stomped out
			// or when it has rolled to a stop.
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) == 250){
				activeItem.activeNr = 789;
				activeItem.frameDelay = 2;
			} else {
				// same count as st_00 ... so start at 10
				activeItem.parameters[2] = Math.Max(-11, (Parser.ParseDecimal(activeItem.parameters[2]) - 1));
				decimal offsetX = activeItem.offsetX;
				decimal offsetY = activeItem.offsetY;
				decimal endX = offsetX + Parser.ParseDecimal(activeItem.parameters[1]);
				decimal endY = offsetY + Parser.ParseDecimal(activeItem.parameters[2]);
				Feeler f = detectPlatforms(offsetX, offsetY, endX, endY, Parser.ParseDecimal(activeItem.parameters[2]), true, activeItem.height);
				if(f.hitPlatform == true){
					endY = f.endY;
					endX = f.endX;
					// exclamation mark
					if(Parser.ParseDecimal(activeItem.parameters[2]) == -1){
						activeItem.parameters[2] = 0;
						// Every 13th settled landing moves the horizontal speed one step toward 0,
						// and a fireball already at 0 bursts instead. A roll at 2 therefore bursts
						// on its 39th settled landing.
						activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
						// also, fall back to 0 after some distance (x)
						if(Parser.ParseInt(activeItem.parameters[3]) == 13){
							activeItem.parameters[3] = 0;
							if(Parser.ParseDecimal(activeItem.parameters[1]) > 0){
								activeItem.parameters[1] = Parser.ParseDecimal(activeItem.parameters[1]) - 1;
							} else if(Parser.ParseDecimal(activeItem.parameters[1]) < 0){
								activeItem.parameters[1] = Parser.ParseDecimal(activeItem.parameters[1]) + 1;
							} else {
								activeItem.activeNr = 789;
								activeItem.frameDelay = 2;
							}
						}
					} else {
						// since it starts at -1, we need to reverse it
						activeItem.parameters[2] = -Parser.ParseDecimal(activeItem.parameters[2]);
					}
				}
				// The wall probe leads by 6 units in the direction of travel, and a wall reverses
				// the horizontal speed.
				decimal sx;
				int d;
				if(Parser.ParseDecimal(activeItem.parameters[1]) > 0){
					sx = 6;
					d = -1;
				} else {
					sx = -6;
					d = 1;
				}
				Feeler wall = detectWalls(offsetX, offsetY, endX, endY, sx, 0, Parser.ParseDecimal(activeItem.parameters[2]), d);
				if(wall.hasHitWall){
					endX = wall.endX - sx;
					activeItem.parameters[1] = -Parser.ParseDecimal(activeItem.parameters[1]);
				}
				// Stomp rules as for the bee, but without points. Hits left in parameters[4]
				// reaching exactly 0 bursts it.
				Dictionary<string, object> touch = MarvinTouch(activeItem, 0, 0, "direction", "square");
				if((bool)touch["touch"]){
					if((string)touch["direction"] == "top"){
						Move.speedY = maxSpeedY;
						Jump.jump = true;
						Jump.jumpTime = 1;
						DirectorSound.playSoundNumber(5);
						if(Protection.invincible > 0){
							activeItem.parameters[4] = 0;
						} else {
							activeItem.parameters[4] = Parser.ParseInt(activeItem.parameters[4]) - 1;
						}
					} else if(Protection.invincible > 0){
						activeItem.parameters[4] = 0;
					} else {
						hurtMarvin("melt");
					}
					if(Parser.ParseInt(activeItem.parameters[4]) == 0){
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
					}
				}
				// The position is committed after the touch test, as for the mobile platform item.
				activeItem.offsetX = endX;
				activeItem.offsetY = endY;
			}
		} else if(activeNr >= 942 && activeNr <= 946){
			// Popup labels spawned by pickups. A null parameters list marks the first call, which
			// places the label at its tile and creates the counter. The label rises 1 per call for
			// 25 calls and is removed on the 26th.
			if(activeItem.parameters == null){
				activeItem.offsetX = activeItem.location[0] * tileH;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH;
				activeItem.parameters = new List<object>{0};
			}
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) > 25){
				activeItem = null;
			} else {
				activeItem.offsetY = activeItem.offsetY + 1;
			}
		} else if(activeNr >= 947 && activeNr <= 948){
			// Same popup for 947 and 948, the labels spawned by 845 and 846.
			if(activeItem.parameters == null){
				activeItem.offsetX = activeItem.location[0] * tileH;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH;
				activeItem.parameters = new List<object>{0};
			}
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) > 25){
				activeItem = null;
			} else {
				activeItem.offsetY = activeItem.offsetY + 1;
			}
		// end_flag
		} else if(activeNr == 949){
			// did Marvin touch the object?
			if((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]){
				// Touching the end flag makes the last entry of flagPositions the active flag and
				// turns this item into frame 853 of the flag range. From the next call on it is
				// handled by the flag branch, keyed on its own parameters[0].
				activeFlagID = flagPositions.Count - 1;
				activeItem.activeNr = 853;
				activeNr = activeItem.activeNr;
				activeItem.offsetX = 32;
				activeItem.offsetY = -46;
			}
		// mothman_a
		} else if(activeNr == 951){
			// Item 951 is spawned by the boss head when its death sequence reaches hurtFC 55, and
			// it keeps counting after the head has become 789. From hurtFC 64 it adds 1 per call,
			// at 120 it spawns twenty 700 items at its own position, and at 370 it sets the boss
			// status to dead and hurtFC to -1.
			if(bossData != null){
			if(bossData.status == "dying" && bossData.hurtFC >= 64){
				bossData.hurtFC++;
				if(bossData.hurtFC == 120){
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 700);
				} else if(bossData.hurtFC == 370){
					bossData.hurtFC = -1;
					bossData.status = "dead";
				}
			}
			}
		// mothman_b
		} else if(activeNr >= 952 && activeNr <= 961){
			// Minion 952–961 grows out of the floor and then turns into a bat or a hopper. On the
			// first call it is placed from its tile, dropped onto a platform found by probing 30
			// units down, and location is overwritten with these pixel offsets, which later
			// branches use as its home. The first dormant wait is 300, 350 or 400 calls, because
			// rand.Next(1, 4) returns 1 to 3.
			if(activeItem.offsetX == 0 && activeItem.offsetY == 0){
				activeItem.offsetX = activeItem.location[0] * tileH - 2;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 6;
				decimal offsetX = activeItem.offsetX;
				decimal offsetY = activeItem.offsetY;
				decimal endX = offsetX;
				decimal endY = offsetY - 30;
				Feeler floor = detectPlatforms(offsetX, offsetY, endX, endY, -40, false, activeItem.height);
				if(floor.hitPlatform){
					activeItem.offsetY = floor.endY;
				}
				activeItem.location[0] = activeItem.offsetX;
				activeItem.location[1] = activeItem.offsetY;
				activeItem.parameters[2] = (rand.Next(1, 4) + 5) * 50;
			}
			// parameters[0] holds the phase (dormant, rise or fall), parameters[2] the wait for
			// the phase and parameters[3] the calls spent in it.
			activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
			if((string)activeItem.parameters[0] == "dormant"){
				// A wait of 0 starts a new dormant period of 50 to 200 calls. When that runs out,
				// the minion rises one frame every 2 calls.
				if(Parser.ParseInt(activeItem.parameters[2]) == 0){
					activeItem.parameters[2] = rand.Next(1, 5) * 50;
					activeItem.parameters[3] = 0;
				} else if(Parser.ParseInt(activeItem.parameters[3]) >= Parser.ParseInt(activeItem.parameters[2])){
					activeItem.parameters[0] = "rise";
					activeItem.parameters[2] = 2;
					activeItem.parameters[3] = 0;
				}
			} else if((string)activeItem.parameters[0] == "rise"){
				if(Parser.ParseInt(activeItem.parameters[3]) >= Parser.ParseInt(activeItem.parameters[2])){
					activeItem.parameters[3] = 0;
					// At the top frame it picks a form. rand.Next(1, 50) gives 1 to 49, so values
					// above 25 (24 of 49) make a bat at 962 and the rest a hopper at 971; both
					// start moving left (parameters[1] = -1). The offsetY adjustments re-anchor
					// the box by half the old height and half the new one.
					if(activeNr == 961){
						if(rand.Next(1, 50) > 25){
							activeItem.parameters[0] = "flap";
							activeItem.activeNr = 962;
							activeItem.offsetY = activeItem.offsetY - (activeItem.height / 2);
							activeItem.width = 69;
							activeItem.height = 41;
							activeItem.offsetY = activeItem.offsetY + (activeItem.height / 2);
							activeItem.height = 35;
							activeItem.parameters[1] = -1;
						} else {
							activeItem.parameters[0] = "hop";
							activeItem.activeNr = 971;
							activeItem.parameters[5] = -1;
							activeItem.parameters[6] = true;
							activeItem.parameters[7] = 1;
							activeItem.offsetY = activeItem.offsetY - (activeItem.height / 2);
							activeItem.width = 33;
							activeItem.height = 32;
							activeItem.offsetY = activeItem.offsetY + (activeItem.height / 2);
							activeItem.parameters[1] = -1;
						}
					} else {
						activeItem.activeNr = activeNr + 1;
					}
				}
			} else if((string)activeItem.parameters[0] == "fall"){
				// Falling steps back one frame per wait down to 952, then goes dormant with a wait
				// of 0, so the next call picks a new dormant period.
				if(Parser.ParseInt(activeItem.parameters[3]) >= Parser.ParseInt(activeItem.parameters[2])){
					activeItem.parameters[3] = 0;
					if(activeNr == 952){
						activeItem.parameters[0] = "dormant";
						activeItem.parameters[2] = 0;
					} else {
						activeItem.activeNr = activeNr - 1;
					}
				}
			}
			// Only the risen frames 953–961 touch Marvin. From above he bounces off without
			// harming it, and any other contact melts him.
			if(activeItem.activeNr >= 953 && activeItem.activeNr <= 961){
				Dictionary<string, object> touch = MarvinTouch(activeItem, 0, 0, "direction", "square");
				if((bool)touch["touch"]){
					if((string)touch["direction"] == "top"){
						Move.speedY = maxSpeedY;
						Jump.jump = true;
						Jump.jumpTime = 1;
						DirectorSound.playSoundNumber(5);
					} else {
						hurtMarvin("melt");
					}
				}
			}
			// A minion still in this range while the boss is dying switches to the 789 sequence.
			if(bossData != null && bossData.status == "dying"){
				activeItem.activeNr = 789;
				activeItem.frameDelay = 2;
			}
		// mbat_d
		} else if(activeNr >= 962 && activeNr <= 970){
			// Bat 962–970. Its frames ping-pong once per call through parameters[4], and sound 83
			// plays each time 962 starts upward.
			activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
			if(Parser.ParseInt(activeItem.parameters[3]) == 1){
				activeItem.parameters[3] = 0;
				if(activeNr == 970 && Parser.ParseInt(activeItem.parameters[4]) == 1){
					activeItem.parameters[4] = -1;
				} else if(activeNr == 962 && Parser.ParseInt(activeItem.parameters[4]) == -1){
					activeItem.parameters[4] = 1;
				}
				if(activeNr == 962 && Parser.ParseInt(activeItem.parameters[4]) == 1){
					DirectorSound.playSoundNumber(83);
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[4]);
			}
			// The horizontal step is 3·parameters[1]. Flying left, it probes from its point down
			// one height at the target x and turns right if no platform is found. Flying right, it
			// stops on reaching its home x and, if it is on frame 962 at that moment, folds back
			// into the minion at 961 in its fall phase.
			int dist = Parser.ParseInt(activeItem.parameters[1]) * 3;
			if(dist < 0){
				decimal offsetX = activeItem.offsetX;
				decimal offsetY = activeItem.offsetY;
				decimal endX = offsetX + dist;
				decimal endY = offsetY - activeItem.height;
				Feeler floor = detectPlatforms(offsetX, offsetY, endX, endY, -activeItem.height, false, 0);
				if(!floor.hitPlatform){
					dist = -dist;
					activeItem.parameters[1] = -Parser.ParseInt(activeItem.parameters[1]);
				}
			} else if(activeItem.offsetX >= activeItem.location[0]){
				dist = 0;
				activeItem.parameters[1] = 0;
				activeItem.offsetX = activeItem.location[0];
				if(activeNr == 962){
					activeItem.parameters[0] = "fall";
					activeItem.activeNr = 961;
					activeItem.height = 41;
					activeItem.offsetY = activeItem.offsetY - (activeItem.height / 2);
					activeItem.width = 37;
					activeItem.height = 37;
					activeItem.offsetY = activeItem.offsetY + (activeItem.height / 2);
				}
			}
			activeItem.offsetX = activeItem.offsetX + dist;
			// Width follows the wing frame, from 15 at 962 up to 69 at 968–969.
			switch(activeItem.activeNr){
				case 962:
					activeItem.width = 15;
					break;
				case 963:
					activeItem.width = 23;
					break;
				case 964:
					activeItem.width = 39;
					break;
				case 965:
					activeItem.width = 53;
					break;
				case 966:
					activeItem.width = 63;
					break;
				case 967:
					activeItem.width = 67;
					break;
				case 968:
					activeItem.width = 69;
					break;
				case 969:
					activeItem.width = 69;
					break;
				case 970:
					activeItem.width = 65;
					break;
			}
			Dictionary<string, object> touch = MarvinTouch(activeItem, 0, -4, "direction", "square");
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
				} else {
					hurtMarvin("melt");
				}
			}
			if(bossData != null && bossData.status == "dying"){
				activeItem.activeNr = 789;
				activeItem.frameDelay = 2;
			}
		// mfly_d
		} else if(activeNr >= 971 && activeNr <= 976){
			// Hopper 971–976. parameters[3] is its frame counter (a step every 2 calls), [4] the
			// frame direction, [5] the vertical speed, [6] the grounded flag, [7] a jump toggle
			// and [1] the horizontal direction. Vertical speed falls by 1 per call down to
			// minSpeedY.
			activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
			decimal offsetX;
			decimal offsetY;
			decimal endX;
			decimal endY;
			int spd = 3;
			activeItem.parameters[5] = Math.Max(minSpeedY, (Parser.ParseDecimal(activeItem.parameters[5]) - 1));
			if(Parser.ParseInt(activeItem.parameters[3]) == 2){
				activeItem.parameters[3] = 0;
				// Each time the animation returns to 971, parameters[7] alternates: on one pass it
				// only counts up, on the next it jumps with speed 4. A jump heading left first
				// probes 27 units ahead (9·spd) for a floor within 6 below and turns right if
				// there is none.
				if(activeNr == 971 && Parser.ParseInt(activeItem.parameters[4]) == -1){
					if(Parser.ParseInt(activeItem.parameters[7]) == 1){
						activeItem.parameters[5] = 4;
						activeItem.parameters[6] = false;
						activeItem.parameters[7] = 0;
						if(Parser.ParseInt(activeItem.parameters[1]) == -1){
							offsetX = activeItem.offsetX - (9 * spd);
							offsetY = activeItem.offsetY;
							endX = offsetX;
							endY = offsetY - 6;
							Feeler floorAhead = detectPlatforms(offsetX, offsetY, endX, endY, -6, true, activeItem.height);
							if(!floorAhead.hitPlatform){
								activeItem.parameters[1] = 1;
							}
						}
					} else {
						activeItem.parameters[7] = Parser.ParseInt(activeItem.parameters[7]) + 1;
					}
				}
				if(activeNr == 976 && Parser.ParseInt(activeItem.parameters[4]) == 1){
					activeItem.parameters[4] = -1;
				} else if(activeNr == 971 && Parser.ParseInt(activeItem.parameters[4]) == -1){
					activeItem.parameters[4] = 1;
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[4]);
			}
			// It drifts sideways only on frame 971 while airborne, by 3 units per call.
			int dist = 0;
			if(activeItem.activeNr == 971 && !Parser.ParseBool(activeItem.parameters[6])){
				dist = spd * Parser.ParseInt(activeItem.parameters[1]);
			}
			offsetX = activeItem.offsetX;
			offsetY = activeItem.offsetY;
			endX = offsetX + dist;
			endY = offsetY + Parser.ParseDecimal(activeItem.parameters[5]);
			// The platform result sets the end point, with the drift added on top. Landing sets
			// the grounded flag; while airborne, a hopper on 971 whose animation would start
			// upward stays on 971.
			Feeler floor = detectPlatforms(offsetX, offsetY, endX, endY, Parser.ParseDecimal(activeItem.parameters[5]), true, activeItem.height);
			endX = floor.endX + dist;
			endY = floor.endY;
			if(floor.hitPlatform){
				activeItem.parameters[6] = true;
			} else {
				activeItem.parameters[6] = false;
				// falling: walk away from boss
				if(activeNr == 971 && Parser.ParseInt(activeItem.parameters[4]) == 1){
					activeItem.activeNr = 971;
				}
			}
			activeItem.offsetX = endX;
			activeItem.offsetY = endY;
			// At or past its home x while moving right or standing still, it stops there. If it is
			// also grounded on 971 with the jump toggle at 1, it turns back into the minion at 961
			// in its fall phase, with cleared counters and a 37 by 37 box.
			if(activeItem.offsetX >= activeItem.location[0] && Parser.ParseInt(activeItem.parameters[1]) >= 0){
				dist = 0;
				activeItem.parameters[1] = 0;
				activeItem.offsetX = activeItem.location[0];
				if(activeNr == 971 && Parser.ParseBool(activeItem.parameters[6]) && Parser.ParseInt(activeItem.parameters[7]) == 1){
					activeItem.parameters[0] = "fall";
					activeItem.parameters[3] = 0;
					activeItem.parameters[4] = 1;
					activeItem.parameters[5] = 0;
					activeItem.parameters[6] = false;
					activeItem.activeNr = 961;
					activeItem.offsetY = activeItem.offsetY - (activeItem.height / 2);
					activeItem.width = 37;
					activeItem.height = 37;
					activeItem.offsetY = activeItem.offsetY + (activeItem.height / 2);
				}
			}
			switch(activeItem.activeNr){
				case 971:
					activeItem.width = 15;
					break;
				case 972:
					activeItem.width = 19;
					break;
				case 973:
					activeItem.width = 21;
					break;
				case 974:
					activeItem.width = 27;
					break;
				case 975:
					activeItem.width = 29;
					break;
				case 976:
					activeItem.width = 33;
					break;
			}
			Dictionary<string, object> touch = MarvinTouch(activeItem, 0, 0, "direction", "square");
			if((bool)touch["touch"]){
				if((string)touch["direction"] == "top"){
					Move.speedY = maxSpeedY;
					Jump.jump = true;
					Jump.jumpTime = 1;
					DirectorSound.playSoundNumber(5);
				} else {
					hurtMarvin("melt");
				}
			}
			if(bossData != null && bossData.status == "dying"){
				activeItem.activeNr = 789;
				activeItem.frameDelay = 2;
			}
		// mbos_a and mbos_b
		} else if(activeNr >= 977 && activeNr <= 979){
			// Boss head 977–979. An item whose parameters[0] is initial sets up the boss and
			// returns null. It creates BossData with 20 hit points and 4 parts, anchors the feet,
			// chest and head at fixed offsets from its tile, and spawns two 1048 items at fixed
			// points plus the feet 1039, feet hole 1040, chest 1012, cape 1013, chest hole 1020,
			// head 977, plume 980, eyes 988 and sword 1034.
			if((string)activeItem.parameters[0] == "initial"){
				//INIT BOSS
				activeItem.offsetX = activeItem.location[0] * tileH;
				activeItem.offsetY = (LDlevelHeight - activeItem.location[1]) * tileH + 6;
				decimal exX = activeItem.offsetX + 2;
				decimal exY = activeItem.offsetY - 7;
				activeItem = null;
				bossData = new BossData();
				bossData.status = "normal";
				bossData.nrParts = 4;
				bossData.hurtFC = -1;
				bossData.partFC = -1;
				bossData.hitPoints = 20;
				// jump holds [wait, counter, start frame, vertical offset, phase]. The feet-hole
				// branch runs the cycle, and its start frame of -1 tells it to pick a first wait;
				// the parts add the offset to their positions.
				bossData.jump = new List<object>{0, 0, -1, 0, "complete"};
				bossData.posOrig.feet = new List<decimal>{exX, exY};
				bossData.posOrig.chest = new List<decimal>{exX + 9, exY + 34};
				bossData.posOrig.head = new List<decimal>{exX + 14, exY + 83};
				bossData.pos.feetHole = new List<decimal>{-20, -6};
				bossData.pos.chestCape = new List<decimal>{27, -17};
				bossData.pos.chestHole = new List<decimal>{-32, -1};
				bossData.pos.sword = new List<decimal>{-31, 28};
				bossData.pos.headPlume = new List<decimal>{34, -2};
				bossData.pos.headEyes = new List<decimal>{-25, -11};
				bossData.pos.feet = new List<decimal>{0, 0};
				bossData.pos.chest = new List<decimal>{0, 0};
				bossData.pos.head = new List<decimal>{0, 0};
				createActiveItem(73, 172, 1048);
				createActiveItem(265, 172, 1048);
				createActiveItem(exX, exY, 1039);
				createActiveItem(exX, exY, 1040);
				createActiveItem(exX, exY, 1012);
				createActiveItem(exX, exY, 1013);
				createActiveItem(exX, exY, 1020);
				createActiveItem(exX, exY, 977);
				createActiveItem(exX, exY, 980);
				createActiveItem(exX, exY, 988);
				createActiveItem(exX, exY, 1034);
			} else {
				// Live head: it follows pos.head plus the jump offset, which is magnified 1.5
				// times during impact and while the offset is at or below 0 in jumpDown. Hurt and
				// dying frames are placed 12 lower in x and 7 lower in y.
				activeItem.offsetX = bossData.pos.head[0];
				if((string)bossData.jump[4] == "impact" || ((string)bossData.jump[4] == "jumpDown" && Parser.ParseDecimal(bossData.jump[3]) <= 0)){
					activeItem.offsetY = bossData.pos.head[1] +
					Parser.ParseDecimal(bossData.jump[3]) * 1.5M;
				} else {
					activeItem.offsetY = bossData.pos.head[1] +
					Parser.ParseDecimal(bossData.jump[3]);
				}
				if(bossData.status == "normal"){
					activeItem.activeNr = 977;
				} else if(bossData.status == "hurt"){
					activeItem.activeNr = 978;
					activeItem.offsetX = activeItem.offsetX -12;
					activeItem.offsetY = activeItem.offsetY - 7;
				} else if(bossData.status == "dying"){
					activeItem.activeNr = 979;
					activeItem.offsetX = activeItem.offsetX - 12;
					activeItem.offsetY = activeItem.offsetY - 7;
				}
				// Each stomp on the head costs one hit point and bounces Marvin; the eyes branch
				// turns the hit points into hurt and dying states. Side contact melts Marvin.
				Dictionary<string, object> touch = MarvinTouch(activeItem, 0, 0, "direction", "square");
				if((bool)touch["touch"]){
					if((string)touch["direction"] == "top"){
						Move.speedY = maxSpeedY;
						Jump.jump = true;
						Jump.jumpTime = 1;
						DirectorSound.playSoundNumber(5);
						bossData.hitPoints -= 1;
						DirectorSound.playSoundNumber(7);
					} else {
						hurtMarvin("melt");
					}
				}
				// The death sequence counts hurtFC on the head: 14 bursts at 50, the 951 item and
				// two bursts at 55, two more each at 58 and 61, and at 64 three bursts, after
				// which the head itself becomes 789 for 5000 points. The 951 item then keeps
				// counting.
				if(bossData.status == "dying"){
					bossData.hurtFC = bossData.hurtFC + 1;
					if(bossData.hurtFC == 50){
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX - 18, activeItem.offsetY + 18, 789);
						createActiveItem(activeItem.offsetX + 18, activeItem.offsetY - 18, 789);
						createActiveItem(activeItem.offsetX - 18, activeItem.offsetY - 18, 789);
					} else if(bossData.hurtFC == 55){
						createActiveItem(activeItem.offsetX, activeItem.offsetY, 951);
						createActiveItem(activeItem.offsetX - 20, activeItem.offsetY - 5, 789);
						createActiveItem(activeItem.offsetX - 10, activeItem.offsetY + 8, 789);
					} else if(bossData.hurtFC == 58){
						createActiveItem(activeItem.offsetX, activeItem.offsetY + 20, 789);
						createActiveItem(activeItem.offsetX + 10, activeItem.offsetY - 8, 789);
					} else if(bossData.hurtFC == 61){
						createActiveItem(activeItem.offsetX + 15, activeItem.offsetY + 10, 789);
						createActiveItem(activeItem.offsetX + 20, activeItem.offsetY - 20, 789);
					} else if(bossData.hurtFC == 64){
						createActiveItem(activeItem.offsetX - 12, activeItem.offsetY - 7, 789);
						createActiveItem(activeItem.offsetX, activeItem.offsetY + 12, 789);
						createActiveItem(activeItem.offsetX + 12, activeItem.offsetY - 7, 789);
						activeItem.activeNr = 789;
						activeItem.frameDelay = 2;
						addPoints(5000);
					}
				}
			}
		// mboss_h
		} else if(activeNr >= 980 && activeNr <= 987){
			// Plume 980–987 follows the head plus pos.headPlume and is placed 300 further right
			// outside the normal state. Its frame ping-pongs every 5 calls, and it is removed when
			// the boss is dying.
			if(bossData.status == "normal"){
				activeItem.offsetX = bossData.pos.head[0] + bossData.pos.headPlume[0];
			} else {
				activeItem.offsetX = bossData.pos.head[0] + bossData.pos.headPlume[0] + 300;
			}
			if((string)bossData.jump[4] == "impact" || ((string)bossData.jump[4] == "jumpDown" && Parser.ParseDecimal(bossData.jump[3]) <= 0)){
				activeItem.offsetY = bossData.pos.head[1] + bossData.pos.headPlume[1] +
				Parser.ParseDecimal(bossData.jump[3]) * 1.5M;
			} else {
				activeItem.offsetY = bossData.pos.head[1] + bossData.pos.headPlume[1] +
				Parser.ParseDecimal(bossData.jump[3]);
			}
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) == 5){
				activeItem.parameters[0] = 0;
				if(activeNr == 987 && Parser.ParseInt(activeItem.parameters[1]) == 1){
					activeItem.parameters[1] = -1;
				} else if(activeNr == 980 && Parser.ParseInt(activeItem.parameters[1]) == -1){
					activeItem.parameters[1] = 1;
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
			}
			if(bossData.status == "dying"){
				activeItem = null;
			}
		// mboss_j
		} else if(activeNr >= 988 && activeNr <= 1006){
			// Eyes 988–1006 also drive the head and the boss state. In the normal state with more
			// than one part left, the head bobs around its anchor: x by 1.5·sin((f - 8)π/20) and y
			// by -cos((f - 10)π/20), a 40-frame cycle.
			if(bossData.status == "normal" && bossData.nrParts > 1){
				decimal sinA = 1.5M;
				decimal sinP = 1;
				int wavelength = 20;
				int x = -8; // horizontal offset
				int y = -10; // vertical offset
				bossData.pos.head[0] = bossData.posOrig.head[0] + sinA * (decimal)Math.Sin((levelFrameCount + x) * Math.PI / wavelength);
				bossData.pos.head[1] = bossData.posOrig.head[1] - sinP * (decimal)Math.Cos((levelFrameCount + y) * Math.PI / wavelength);
			}
			// Hit-point thresholds, checked only while dormant and normal: 15 or fewer with 4
			// parts, 10 or fewer with 3 and 5 or fewer with 2 start a hurt phase, and 0 or fewer
			// with 1 part starts dying. With 4 parts the hurt waits until the jump phase is
			// complete.
			if(bossData.status == "normal" && (string)activeItem.parameters[0] == "dormant"){
				//	strawmen: (time is in frames); 13 seconds
				if(bossData.hitPoints <= 15 && bossData.nrParts == 4){
					// show the first blinkin (988) after the Jump is complete, so that usage is partally clear
					if((string)bossData.jump[4] == "complete"){
						bossData.status = "hurt";
						bossData.hurtFC = 0;
					}
				} else if(bossData.hitPoints <= 10 && bossData.nrParts == 3){
					bossData.status = "hurt";
					bossData.hurtFC = 0;
				} else if(bossData.hitPoints <= 5 && bossData.nrParts == 2){
					bossData.status = "hurt";
					bossData.hurtFC = 0;
				} else if(bossData.hitPoints <= 0 && bossData.nrParts == 1){
					bossData.status = "dying";
					bossData.hurtFC = 0;
				}
			}
			// Hurt phase: for hurtFC 1 to 49 the head shakes by 4·sin(hurtFC·π/1.25). At 50 one
			// part is taken off and partFC restarts at 0 for that part's branch. Once the part
			// branch sets partFC back to -1, jump[3] drops by 2 per call to -38 with 3 parts or to
			// -70 with 1 part, and the state returns to normal.
			if(bossData.status == "hurt"){
				bossData.hurtFC = bossData.hurtFC + 1;
				if(bossData.hurtFC == 1){
					DirectorSound.playSoundNumber(80);
				}
				if(bossData.hurtFC >= 0 && bossData.hurtFC < 50){
					decimal sinA = 4;
					decimal sinP = 1.25M;
					bossData.pos.head[1] = bossData.posOrig.head[1] - sinA * (decimal)Math.Sin(bossData.hurtFC * Math.PI / (double)sinP);
				} else if (bossData.hurtFC == 50){
					bossData.nrParts = bossData.nrParts - 1;
					bossData.partFC = 0;
				} else if(bossData.partFC == -1){
					if(bossData.nrParts == 3 && Parser.ParseDecimal(bossData.jump[3]) > -38){
						bossData.jump[3] = Parser.ParseDecimal(bossData.jump[3]) - 2;
					} else if(bossData.nrParts == 1 && Parser.ParseDecimal(bossData.jump[3]) > -70){
						bossData.jump[3] = Parser.ParseDecimal(bossData.jump[3]) - 2;
					} else {
						bossData.status = "normal";
						bossData.hurtFC = -1;
					}
				}
			}
			// The eyes are placed from the head plus pos.headEyes with the same jump rule as the
			// head, and 300 further right when the boss is not normal.
			if(bossData.status == "normal"){
				activeItem.offsetX = bossData.pos.head[0] + bossData.pos.headEyes[0];
			} else {
				activeItem.offsetX = bossData.pos.head[0] + bossData.pos.headEyes[0] + 300;
			}
			if((string)bossData.jump[4] == "impact" || ((string)bossData.jump[4] == "jumpDown" && Parser.ParseDecimal(bossData.jump[3]) <= 0)){
				activeItem.offsetY = bossData.pos.head[1] + bossData.pos.headEyes[1] +
				Parser.ParseDecimal(bossData.jump[3]) * 1.5M;
			} else {
				activeItem.offsetY = bossData.pos.head[1] + bossData.pos.headEyes[1] +
				Parser.ParseDecimal(bossData.jump[3]);
			}
			// In the normal state the eyes run dormant, blink and zap phases, stepping one frame
			// every 2 calls. A wait of 0 starts a first dormant period of 200 to 300 calls; after
			// a blink the next wait is 100 to 200, and after a zap it is 300 or 350. A spent wait
			// picks zap or blink at 24 to 25 odds.
			if(bossData.status == "normal"){
				if(Parser.ParseInt(activeItem.parameters[1]) == 0){
					activeItem.parameters[1] = (rand.Next(1, 4) + 3) * 50;
					activeItem.parameters[2] = 0;
				}
				activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
				if((string)activeItem.parameters[0] == "dormant"){
					//	strawmen: random or fixed delay;
					if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
						if(rand.Next(1, 50) > 25){
							activeItem.parameters[0] = "zap";
							activeItem.parameters[1] = 2;
							activeItem.parameters[3] = 1;
						} else {
							activeItem.parameters[0] = "blink";
							activeItem.parameters[1] = 2;
							activeItem.parameters[3] = 1;
						}
					}
				} else if((string)activeItem.parameters[0] == "blink"){
					// Blink runs from 988 up to 994 and back down; back at 988 it goes dormant.
					if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
						activeItem.parameters[2] = 0;
						if(activeNr == 988 && Parser.ParseInt(activeItem.parameters[3]) == -1){
							activeItem.parameters[0] = "dormant";
							activeItem.parameters[1] = (rand.Next(1, 4) + 1) * 50;
							activeItem.parameters[3] = 0;
						} else if(activeNr == 994 && Parser.ParseInt(activeItem.parameters[3]) == 1){
							activeItem.parameters[3] = -1;
						}
						activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
					}
				} else if((string)activeItem.parameters[0] == "zap" && Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
					// Zap runs from 988 up to 1006, then jumps to 994 with direction -1, so the
					// frame written is 993. It fires a 1007 projectile from the eyes with sound 81
					// and walks back down to 988.
					activeItem.parameters[2] = 0;
					if(activeNr == 988 && Parser.ParseInt(activeItem.parameters[3]) == -1){
						activeItem.parameters[0] = "dormant";
						activeItem.parameters[1] = (rand.Next(1, 3) + 5) * 50;
						activeItem.parameters[3] = 0;
					} else if(activeNr == 1006 && Parser.ParseInt(activeItem.parameters[3]) == 1){
						activeItem.activeNr = 994;
						activeItem.parameters[3] = -1;
						createActiveItem(activeItem.offsetX, activeItem.offsetY, 1007);
						DirectorSound.playSoundNumber(81);
					}
					activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
				}
				// Zap frames 995–1006 move the box 1 unit in y and widen it; 1003–1006 also shift
				// it toward smaller x as it grows.
				switch(activeItem.activeNr){
					case 995:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 996:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 997:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 998:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 999:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 1000:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 1001:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 1002:
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 34;
						break;
					case 1003:
						activeItem.offsetX = activeItem.offsetX - 2;
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 38;
						break;
					case 1004:
						activeItem.offsetX = activeItem.offsetX - 5;
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 43;
						break;
					case 1005:
						activeItem.offsetX = activeItem.offsetX - 7;
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 48;
						break;
					case 1006:
						activeItem.offsetX = activeItem.offsetX - 10;
						activeItem.offsetY = activeItem.offsetY - 1;
						activeItem.width = 53;
						break;
				}
				if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
					hurtMarvin("melt");
				}
			} else if(bossData.status == "dying"){
				activeItem = null;
			}
		// mboss_k
		} else if(activeNr >= 1007 && activeNr <= 1011){
			// Projectile 1007–1011 from the eyes. It flies 3 units left per call, waves around the
			// y in parameters[3] by 3·sin((f - parameters[4])π/13) over a 26-frame period,
			// ping-pongs its frames every 3 calls and is removed once x is below -100.
			if(activeItem.offsetX < -100){
				activeItem = null;
			} else {
				activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[1]) + 1;
				if(Parser.ParseInt(activeItem.parameters[1]) >= 3){
					activeItem.parameters[1] = 0;
					if(activeNr == 1011 && Parser.ParseInt(activeItem.parameters[2]) == 1){
						activeItem.parameters[2] = -1;
					} else if(activeNr == 1007 && Parser.ParseInt(activeItem.parameters[2]) == -1){
						activeItem.parameters[2] = 1;
					}
					activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[2]);
				}
				decimal sinA = 3;
				int sinP = 13;
				activeItem.offsetX = activeItem.offsetX - 3;
				activeItem.offsetY = Parser.ParseDecimal(activeItem.parameters[3]) + sinA *
				(decimal)Math.Sin((levelFrameCount - Parser.ParseInt(activeItem.parameters[4])) * Math.PI / sinP);
				switch(activeItem.activeNr){
					case 1007:
						activeItem.width = 31;
						break;
					case 1008:
						activeItem.width = 38;
						break;
					case 1009:
						activeItem.width = 46;
						break;
					case 1010:
						activeItem.width = 52;
						break;
					case 1011:
						activeItem.width = 56;
						break;
				}
				if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
					hurtMarvin("melt");
				}
			}
		// mboss_l
		} else if(activeNr == 1012){
			// Chest 1012 follows pos.chest plus the jump offset. With 1 part left it counts
			// partFC: bursts at 1 and 6, and at 11 it becomes 789 for 1000 points and sets partFC
			// back to -1, which lets the hurt phase finish.
			activeItem.offsetX = bossData.pos.chest[0];
			activeItem.offsetY = bossData.pos.chest[1] + Parser.ParseDecimal(bossData.jump[3]);
			if(bossData.nrParts == 1){
				bossData.partFC = bossData.partFC + 1;
				if(bossData.partFC == 1){
					createActiveItem(activeItem.offsetX -15, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -15, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -15, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -15, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -15, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX +15, activeItem.offsetY -8, 789);
				} else if(bossData.partFC == 6){
					createActiveItem(activeItem.offsetX , activeItem.offsetY , 789);
					createActiveItem(activeItem.offsetX +28, activeItem.offsetY -27, 789);
				} else if(bossData.partFC == 11){
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					bossData.partFC = -1;
					addPoints(1000);
				}
			}
		// mboss_c
		} else if(activeNr >= 1013 && activeNr <= 1019){
			// Cape 1013–1019 follows the chest plus pos.chestCape, ping-pongs every 5 calls, and
			// is removed when the chest's count reaches 10 with 1 part left.
			activeItem.offsetX = bossData.pos.chest[0] + bossData.pos.chestCape[0];
			activeItem.offsetY = bossData.pos.chest[1] + bossData.pos.chestCape[1] + Parser.ParseDecimal(bossData.jump[3]);
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			if(Parser.ParseInt(activeItem.parameters[0]) == 5){
				activeItem.parameters[0] = 0;
				if(activeNr == 1019 && Parser.ParseInt(activeItem.parameters[1]) == 1){
					activeItem.parameters[1] = -1;
				} else if(activeNr == 1013 && Parser.ParseInt(activeItem.parameters[1]) == -1){
					activeItem.parameters[1] = 1;
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[1]);
				
			}
			if(bossData.nrParts == 1 && bossData.partFC == 10){
				activeItem = null;
			}
		// mboss_d
		} else if(activeNr >= 1020 && activeNr <= 1026){
			// Chest hole 1020–1026 has the same dormant, peek and fire cycle as the eyes, one
			// frame per 2 calls. Peek goes up to 1026 and back down, while fire goes up to 1026,
			// jumps straight to 1020 and spawns the 1027 projectile with sound 85. It is removed
			// once only 1 part is left.
			activeItem.offsetX = bossData.pos.chest[0] + bossData.pos.chestHole[0];
			activeItem.offsetY = bossData.pos.chest[1] + bossData.pos.chestHole[1] + Parser.ParseDecimal(bossData.jump[3]);
			// every time the plasma handheld is restored, restart the parameters
			if (Parser.ParseInt(activeItem.parameters[1]) == 0){
				//wait time
				activeItem.parameters[1] = (rand.Next(1, 4) + 1) * 50;
				activeItem.parameters[2] = 0;
			}
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if((string)activeItem.parameters[0] == "dormant"){
				//	strawmen: random or fixed delay;
				if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
					//fire at Mario
					if(rand.Next(1, 50) > 25){
						activeItem.parameters[0] = "fire";
						activeItem.parameters[1] = 2;
						activeItem.parameters[3] = 1;
					} else {
						activeItem.parameters[0] = "peek";
						activeItem.parameters[1] = 2;
						activeItem.parameters[3] = 1;
					}
				}
			} else if((string)activeItem.parameters[0] == "peek"){
				if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
					activeItem.parameters[2] = 0;
					if(activeNr == 1020 && Parser.ParseInt(activeItem.parameters[3]) == -1){
						activeItem.parameters[0] = "dormant";
						activeItem.parameters[1] = (rand.Next(1, 4) + 1) * 50;
						activeItem.parameters[3] = 0;
					} else if(activeNr == 1026 && Parser.ParseInt(activeItem.parameters[3]) == 1){
						activeItem.parameters[3] = -1;
					}
					activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
				}
			} else if((string)activeItem.parameters[0] == "fire" && Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
				activeItem.parameters[2] = 0;
				if(activeNr == 1026 && Parser.ParseInt(activeItem.parameters[3]) == 1){
					activeItem.parameters[0] = "dormant";
					activeItem.parameters[1] = (rand.Next(1, 3) + 5) * 50;
					activeItem.parameters[3] = 0;
					activeItem.activeNr = 1020;
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 1027);
					DirectorSound.playSoundNumber(85);
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
			}
			if(bossData.nrParts == 1){
				activeItem = null;
			}
		// mboss_e
		} else if(activeNr >= 1027 && activeNr <= 1033){
			// Projectile 1027–1033 behaves like 1007, but its wave has the opposite sign and its
			// width is not changed.
			if(activeItem.offsetX < -100){
				activeItem = null;
			} else {
				activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[1]) + 1;
				if(Parser.ParseInt(activeItem.parameters[1]) >= 3){
					activeItem.parameters[1] = 0;
					if(activeNr == 1033 && Parser.ParseInt(activeItem.parameters[2]) == 1){
						activeItem.parameters[2] = -1;
					} else if(activeNr == 1027 && Parser.ParseInt(activeItem.parameters[2]) == -1){
						activeItem.parameters[2] = 1;
					}
					activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[2]);
				}
				decimal sinA = 3;
				int sinP = 13;
				activeItem.offsetX = activeItem.offsetX - 3;
				activeItem.offsetY = Parser.ParseDecimal(activeItem.parameters[3]) - sinA *
				(decimal)Math.Sin((levelFrameCount - Parser.ParseInt(activeItem.parameters[4])) * Math.PI / sinP);
				if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
					hurtMarvin("melt");
				}
			}
		// mboss_f
		} else if(activeNr >= 1034 && activeNr <= 1038){
			// While all 4 parts remain, the chest bobs on a triangle wave: step =
			// levelFrameCount/10, baseOver = step % 4, and the offset is min(baseOver, 2) -
			// max(baseOver - 2, 0) % 2. This gives 0, 1, 2, 1 for baseOver 0 to 3, each lasting 10
			// frames.
			if(bossData.nrParts == 4){
				int preTimer = 3; // all before cycle
				int nrFrames = 10; // frames between move
				int step = levelFrameCount / nrFrames; // divider
				int baseOver = step % ((preTimer - 1) * 2);
				step = Math.Min(baseOver, preTimer - 1) - Math.Max(baseOver - (preTimer - 1), 0) % (preTimer - 1);
				bossData.pos.chest[0] = bossData.posOrig.chest[0];
				bossData.pos.chest[1] = (int)(bossData.posOrig.chest[1] + step);
			}
			activeItem.offsetX = bossData.pos.chest[0] + bossData.pos.sword[0];
			activeItem.offsetY = bossData.pos.chest[1] + bossData.pos.sword[1] + Parser.ParseDecimal(bossData.jump[3]);
			// Sword 1034–1038 swings one frame each time parameters[1] reaches the hold in
			// parameters[0], in the direction of parameters[2], with sound 82 when 1035 is reached
			// on the way up. It rests 25, 75 or 125 calls at 1034, 25 or 75 at 1038, and 3 on each
			// frame between.
			activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[1]) + 1;
			if(Parser.ParseInt(activeItem.parameters[1]) >= Parser.ParseInt(activeItem.parameters[0])){
				activeItem.parameters[1] = 0;
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[2]);
				if(activeItem.activeNr == 1035 && Parser.ParseInt(activeItem.parameters[2]) == 1){
					DirectorSound.playSoundNumber(82);
				}
				if(activeItem.activeNr == 1034 && Parser.ParseInt(activeItem.parameters[2]) == -1){
					activeItem.parameters[2] = 1;
					//wait time: 25, 75, 125
					activeItem.parameters[0] = (rand.Next(1, 4) - 1) * 50 + 25;
				} else if(activeItem.activeNr == 1038 && Parser.ParseInt(activeItem.parameters[2]) == 1){
					activeItem.parameters[2] = -1;
					//wait time: 25, 75
					activeItem.parameters[0] = (rand.Next(1, 3) - 1) * 50 + 25;
				} else {
					//make 3 frames, inactive strawman
					activeItem.parameters[0] = 3;
				}
			}
			// Box per swing frame: the later frames move it further toward negative x and y and
			// make it wider and flatter.
			switch(activeItem.activeNr){
				case 1034:
					activeItem.offsetX = activeItem.offsetX - 4;
					activeItem.offsetY = activeItem.offsetY + 0;
					activeItem.width = 24;
					activeItem.height = 77;
					break;
				case 1035:
					activeItem.offsetX = activeItem.offsetX - 8;
					activeItem.offsetY = activeItem.offsetY - 17;
					activeItem.width = 47;
					activeItem.height = 70;
					break;
				case 1036:
					activeItem.offsetX = activeItem.offsetX - 16;
					activeItem.offsetY = activeItem.offsetY - 30;
					activeItem.width = 62;
					activeItem.height = 55;
					break;
				case 1037:
					activeItem.offsetX = activeItem.offsetX - 17;
					activeItem.offsetY = activeItem.offsetY - 45;
					activeItem.width = 72;
					activeItem.height = 37;
					break;
				case 1038:
					activeItem.offsetX = activeItem.offsetX - 16;
					activeItem.offsetY = activeItem.offsetY - 60;
					activeItem.width = 77;
					activeItem.height = 20;
					break;
			}
			if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
				hurtMarvin("melt");
			}
			// sword hurt
			if(bossData.nrParts == 2){
				// When the parts drop to 2, the sword bursts at four points along its box
				// diagonal, gives 1000 points, sets partFC to -1 at once so the hurt phase can
				// finish, and returns null.
				createActiveItem(activeItem.offsetX - (activeItem.width * 3 /  8), activeItem.offsetY + (activeItem.height * 3 / 8), 789);
				createActiveItem(activeItem.offsetX - (activeItem.width /  8), activeItem.offsetY + (activeItem.height / 8), 789);
				createActiveItem(activeItem.offsetX + (activeItem.width /  8), activeItem.offsetY - (activeItem.height / 8), 789);
				createActiveItem(activeItem.offsetX + (activeItem.width * 3 /  8), activeItem.offsetY - (activeItem.height * 3 / 8), 789);
				bossData.partFC = -1;
				activeItem = null;
				addPoints(1000);
			}
		// mboss_m and mboss_n
		} else if(activeNr == 1039){
			// Feet 1039 follow pos.feet and are lifted only by positive jump offsets. With 3 parts
			// left they burst at partFC 1 and 6, and at 11 they end with 1000 points and set
			// partFC back to -1.
			activeItem.offsetX = bossData.pos.feet[0];
			activeItem.offsetY = bossData.pos.feet[1] + Math.Max(0, Parser.ParseDecimal(bossData.jump[3]));
			if(bossData.nrParts == 3){
				bossData.partFC = bossData.partFC + 1;
				if(bossData.partFC == 1){
					createActiveItem(activeItem.offsetX -20, activeItem.offsetY -2, 789);
					createActiveItem(activeItem.offsetX -20, activeItem.offsetY -2, 789);
					createActiveItem(activeItem.offsetX -20, activeItem.offsetY -2, 789);
					createActiveItem(activeItem.offsetX -3, activeItem.offsetY +10, 789);
					createActiveItem(activeItem.offsetX -3, activeItem.offsetY +10, 789);
					createActiveItem(activeItem.offsetX -3, activeItem.offsetY +10, 789);
					createActiveItem(activeItem.offsetX +15, activeItem.offsetY -3, 789);
					createActiveItem(activeItem.offsetX +15, activeItem.offsetY -3, 789);
					createActiveItem(activeItem.offsetX +15, activeItem.offsetY -3, 789);
				} else if(bossData.partFC == 6){
					createActiveItem(activeItem.offsetX -8, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -8, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX -8, activeItem.offsetY -8, 789);
					createActiveItem(activeItem.offsetX +27, activeItem.offsetY +8, 789);
					createActiveItem(activeItem.offsetX +27, activeItem.offsetY +8, 789);
					createActiveItem(activeItem.offsetX +27, activeItem.offsetY +8, 789);
				} else if(bossData.partFC == 11){
					bossData.partFC = -1;
					activeItem.activeNr = 789;
					activeItem.frameDelay = 2;
					addPoints(1000);
				}
			}
		// mboss_g
		} else if(activeNr >= 1040 && activeNr <= 1046){
			// The feet hole runs the boss jump. A start frame of -1 means first use, and the wait
			// becomes 250 to 450 calls. When the counter reaches the wait while the boss is
			// normal, the start frame is recorded and sound 84 plays; from then on t =
			// levelFrameCount - start drives the phases below.
			if((int)bossData.jump[2] == -1){
				bossData.jump[0] = (rand.Next(1, 6) + 4) * 50;
				bossData.jump[2] = 0;
				bossData.jump[3] = 0;
				bossData.jump[4] = "complete";
			}
			bossData.jump[1] = (int)bossData.jump[1] + 1;
			if((int)bossData.jump[1] >= (int)bossData.jump[0]){
				if((int)bossData.jump[1] == (int)bossData.jump[0] && bossData.status == "normal"){
					bossData.jump[2] = levelFrameCount;
					DirectorSound.playSoundNumber(84);
				}
				decimal sinA = 14;
				decimal cosA = 10;
				int wavelength = 40;
				// With wavelength 40 the offset is 0 at t = 0 and -14 at t = 20. In jumpUp it
				// reaches 10 at t = 60 (timeShift 20, cos(π) = -1). In jumpDown it is back to -14
				// at t = 100 (timeShift 40, cos(1.5π) = 0). After impact it is 0 at t = 120, when
				// the counter resets and a new wait of 100 to 400 calls begins.
				if((levelFrameCount - (int)bossData.jump[2]) <= wavelength * .5M){
					bossData.jump[3] = -sinA * (decimal)Math.Sin((levelFrameCount - (int)bossData.jump[2]) * Math.PI / wavelength);
					bossData.jump[4] = "initial";
				} else if((levelFrameCount - (int)bossData.jump[2]) >= wavelength * .5M &&
				(levelFrameCount - (int)bossData.jump[2]) <= wavelength * 1.5M){
					decimal timeShift = ((levelFrameCount - (int)bossData.jump[2]) - wavelength * .5M) / 2;
					bossData.jump[3] = -(cosA + sinA) * (decimal)Math.Cos((double)(levelFrameCount - (int)bossData.jump[2] - timeShift) * Math.PI / wavelength) - sinA;
					bossData.jump[4] = "jumpUp";
				} else if((levelFrameCount - (int)bossData.jump[2]) >= wavelength * 1.5M &&
				(levelFrameCount - (int)bossData.jump[2]) <= wavelength * 2.5M){
					decimal timeShift = ((levelFrameCount - (int)bossData.jump[2]) - wavelength * .5M) / 2;
					bossData.jump[3] = -(cosA + sinA) * (decimal)Math.Cos((double)(levelFrameCount - (int)bossData.jump[2] - timeShift) * Math.PI / wavelength) - sinA;
					bossData.jump[4] = "jumpDown";
				} else if((levelFrameCount - (int)bossData.jump[2]) >= wavelength * 2.5M &&
				(levelFrameCount - (int)bossData.jump[2]) <= wavelength * 3M){
					bossData.jump[3] = -sinA * (decimal)Math.Sin((levelFrameCount - (int)bossData.jump[2]) * Math.PI / wavelength);
					bossData.jump[4] = "impact";
				} else if((levelFrameCount - (int)bossData.jump[2]) >= wavelength * 3M){
					bossData.jump[1] = 0;
					bossData.jump[0] = (rand.Next(1, 8) + 1) * 50;
					bossData.jump[3] = 0;
					bossData.jump[4] = "complete";
				}
			}
			bossData.pos.feet[0] = bossData.posOrig.feet[0];
			bossData.pos.feet[1] = bossData.posOrig.feet[1];
			activeItem.offsetX = bossData.pos.feet[0] + bossData.pos.feetHole[0];
			activeItem.offsetY = bossData.pos.feet[1] + bossData.pos.feetHole[1] + Math.Max(0, Parser.ParseDecimal(bossData.jump[3]));
			// The hole has its own dormant, peek and fire cycle, like the chest hole. Its first
			// wait is 150 to 300 calls, and a finished fire spawns the 1047 projectile without a
			// sound.
			if(Parser.ParseInt(activeItem.parameters[1]) == 0){
				//wait time
				activeItem.parameters[1] = (rand.Next(1, 5) + 2) * 50;
				activeItem.parameters[2] = 0;
			}
			activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
			if((string)activeItem.parameters[0] == "dormant"){
				//	strawmen: random or fixed delay;
				if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
					//fire at Mario
					if(rand.Next(1, 50) > 25){
						activeItem.parameters[0] = "fire";
						activeItem.parameters[1] = 2;
						activeItem.parameters[3] = 1;
					} else {
						activeItem.parameters[0] = "peek";
						activeItem.parameters[1] = 2;
						activeItem.parameters[3] = 1;
					}
				}
			} else if((string)activeItem.parameters[0] == "peek"){
				if(Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
					activeItem.parameters[2] = 0;
					if(activeNr == 1040 && Parser.ParseInt(activeItem.parameters[3]) == -1){
						activeItem.parameters[0] = "dormant";
						activeItem.parameters[1] = (rand.Next(1, 4) + 1) * 50;
						activeItem.parameters[3] = 0;
					} else if(activeNr == 1046 && Parser.ParseInt(activeItem.parameters[3]) == 1){
						activeItem.parameters[3] = -1;
					}
					activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
				}
			} else if((string)activeItem.parameters[0] == "fire" && Parser.ParseInt(activeItem.parameters[2]) >= Parser.ParseInt(activeItem.parameters[1])){
				activeItem.parameters[2] = 0;
				if(activeNr == 1046 && Parser.ParseInt(activeItem.parameters[3]) == 1){
					activeItem.parameters[0] = "dormant";
					activeItem.parameters[1] = (rand.Next(1, 3) + 5) * 50;
					activeItem.parameters[3] = 0;
					activeItem.activeNr = 1040;
					createActiveItem(activeItem.offsetX, activeItem.offsetY, 1047);
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[3]);
			}
			// It bursts once the feet are lost, and from then on no branch here advances the jump
			// cycle.
			if(bossData.nrParts == 3){
				activeItem.activeNr = 789;
				activeItem.frameDelay = 2;
			}
		// mboss_mabove_b
		} else if(activeNr == 1047){
			// Projectile 1047 from the feet hole works like 1007, but its base y is parameters[0]
			// and its phase parameters[1], and it has no frame animation.
			if(activeItem.offsetX < -100){
				activeItem = null;
			} else {
				decimal sinA = 3;
				int sinP = 13;
				activeItem.offsetX = activeItem.offsetX - 3;
				activeItem.offsetY = Parser.ParseDecimal(activeItem.parameters[0]) + sinA *
				(decimal)Math.Sin((levelFrameCount - Parser.ParseInt(activeItem.parameters[1])) * Math.PI / sinP);
				if((bool)MarvinTouch(activeItem, 0, 0, "touch", "square")["touch"]){
					hurtMarvin("melt");
				}
			}
		// mboss_mogni
		} else if(activeNr == 1048){
			// Item 1048 trails Marvin at one sixtieth of his distance from its base point in
			// parameters[0] and [1], truncated toward zero. With base x 73 and Move.locX 253 it
			// sits at 73 + 3 = 76.
			activeItem.offsetX = Parser.ParseInt(activeItem.parameters[0]) + (int)((Move.locX - Parser.ParseInt(activeItem.parameters[0])) / 60);
			activeItem.offsetY = Parser.ParseInt(activeItem.parameters[1]) + (int)((Move.locY - Parser.ParseInt(activeItem.parameters[1])) / 60);
		}
		// activeItem may be null here, or the same object now holding a frame from a different
		// range; the caller receives whichever it is.
		return activeItem;
	}
}
