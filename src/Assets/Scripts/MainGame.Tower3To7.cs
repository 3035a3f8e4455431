/*
 * Provides the per-tower animation and item hooks of MainGame. The tower 2 hook cycles two groups
 * of screen tiles. The tower 3 to 6 hooks only return null, 0 or false, or do nothing. Tower 7
 * runs in two steps: getMarvinAnimationSettings_T7 picks a cast range from Marvin's death, bored,
 * jump and move state, and animateMarvinSprite_T7 steps through that range while setting
 * frameDelay, offsetYnext and jumpTime. getItemNextAnimationFrame_T7 advances one active item per
 * call using Globals.levelFrameCount and the item's own parameters list. It returns null for
 * finished explosions and finished rising points.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

using ApprenticeCore;

public partial class MainGame : MonoBehaviour
{
	/// <summary>
	/// Both groups follow a 30-step phase, levelFrameCount / 5 % 30, which changes every 5 frames.
	/// Phase 0 shows the base tile, phases 1-14 count up and phases 15-29 count back down. For
	/// example, levelFrameCount 100 gives phase 20, so the tile becomes 274 - 5 = 269.
	/// </summary>
	public void animateScreenTiles_T2()
	{
		var tilesLen = Globals.LDtiles.Count;
		for (var i = 0; i < tilesLen; i++)
		{
			var currTile = Globals.LDtiles[i];
			// The test matches the base tile and every frame of its group, so a tile that has
			// already been swapped to a frame keeps animating on later calls.
			if (currTile == 179 || (currTile >= 260 && currTile <= 274)) // fatbrain
			{
				var imgNr = Globals.levelFrameCount / 5 % 30;
				if (imgNr == 0)
				{
					Globals.LDtiles[i] = 179;
				}
				else if (imgNr > 14)
				{
					Globals.LDtiles[i] = 274 - (imgNr - 15);
				}
				else
				{
					Globals.LDtiles[i] = 260 + (imgNr - 1);
				}
			}
			else if (currTile == 194 || (currTile >= 275 && currTile <= 289))
			{
				var imgNr = Globals.levelFrameCount / 5 % 30;
				if (imgNr == 0)
				{
					Globals.LDtiles[i] = 194;
				}
				else if (imgNr > 14)
				{
					Globals.LDtiles[i] = 289 - (imgNr - 15);
				}
				else
				{
					Globals.LDtiles[i] = 275 + (imgNr - 1);
				}
			}
		}
	}


	/// <summary>
	/// Every tower 3 hook returns a default value: null, 0 or false.
	/// </summary>
	public IList<int> getMarvinAnimationSettings_T3(int currFrame)
	{
		return null;
	}


	public int animateMarvinSprite_T3(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
	{
		return 0;
	}


	public ActiveItem getItemNextAnimationFrame_T3(ActiveItem activeItem, int colNr, int rowNr)
	{
		return null;
	}


	public bool touchActiveItem_T3_skip(ActiveItem activeItem)
	{
		return false;
	}


	public ActiveItem touchActiveItem_T3_action(ActiveItem activeItem)
	{
		return null;
	}


	public ActiveItem resetActiveItem_T3(ActiveItem activeItem)
	{
		return null;
	}


	public void animateScreenTiles_T3()
	{
	}


	public IList<int> getMarvinAnimationSettings_T4(int currFrame)
	{
		return null;
	}

	public int animateMarvinSprite_T4(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
	{
		return 0;
	}


	public ActiveItem getItemNextAnimationFrame_T4(ActiveItem activeItem, int colNr, int rowNr)
	{
		return null;
	}


	public bool touchActiveItem_T4_skip(ActiveItem activeItem)
	{
		return false;
	}


	public ActiveItem touchActiveItem_T4_action(ActiveItem activeItem)
	{
		return null;
	}


	public ActiveItem resetActiveItem_T4(ActiveItem activeItem)
	{
		return null;
	}


	public void animateScreenTiles_T4()
	{
	}


	public IList<int> getMarvinAnimationSettings_T5(int currFrame)
	{
		return null;
	}


	public int animateMarvinSprite_T5(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
	{
		return 0;
	}


	public ActiveItem getItemNextAnimationFrame_T5(ActiveItem activeItem, int colNr, int rowNr)
	{
		return null;
	}


	public bool touchActiveItem_T5_skip(ActiveItem activeItem)
	{
		return false;
	}


	public ActiveItem touchActiveItem_T5_action(ActiveItem activeItem)
	{
		return null;
	}


	public ActiveItem resetActiveItem_T5(ActiveItem activeItem)
	{
		return null;
	}


	public void animateScreenTiles_T5()
	{
	}


	public IList<int> getMarvinAnimationSettings_T6(int currFrame)
	{
		return null;
	}


	public int animateMarvinSprite_T6(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
	{
		return 0;
	}


	public ActiveItem getItemNextAnimationFrame_T6(ActiveItem activeItem, int colNr, int rowNr)
	{
		return null;
	}


	public bool touchActiveItem_T6_skip(ActiveItem activeItem)
	{
		return false;
	}


	public ActiveItem touchActiveItem_T6_action(ActiveItem activeItem)
	{
		return null;
	}


	public ActiveItem resetActiveItem_T6(ActiveItem activeItem)
	{
		return null;
	}


	public void animateScreenTiles_T6()
	{
	}


	/// <summary>
	/// Returns a two-element list [start, end] of cast numbers. The bored idle check runs before
	/// the direction checks, so it overrides running and jumping. A lookDir other than 1 or -1
	/// leaves the range at 0-0.
	/// </summary>
	public IList<int> getMarvinAnimationSettings_T7(int currFrame)
	{
		// animation 1: on floor
		// 1.1: run towards direction with active horizontal key (right: 600-607 or left: 608-615)
		// 1.2: look direction without active horizontal keys (right: 627 or left: 639)
		// 1.3: idle animation after being bored (640-645)

		// animation 2: in the air 
		// 2.1: jump in look direction (right: 616-627 or left: 628-639)

		var animStart = 0;
		var animEnd = 0;

		// Any death cause other than "quit" only logs a message, and the range stays at 0-0.
		if (Marvin.Protection.dies != "")
		{
			if (Marvin.Protection.dies == "quit")
			{
				if (Marvin.Anim.lookDir == 1)
				{
					animStart = 627;
					animEnd = 627;
				}
				else
				{
					animStart = 639;
					animEnd = 639;
				}
			}
			else
			{
				Debug.Log("getMavinAnimationSettings: unknown cause of death!");
			}
		}
		else
		{
			// Equality means the idle animation is chosen only while boredTime sits exactly at
			// boredDelay.
			if (Marvin.Anim.boredTime == Marvin.Constant.boredDelay)
			{
				animStart = 640;
				animEnd = 645;
			}
			else if (Marvin.Anim.lookDir == 1)
			{
				// While jumpTime is below jumpDelay the jump frames win, even if a horizontal key
				// is held.
				if (Marvin.Jump.jumpTime < Marvin.Constant.jumpDelay)
				{
					animStart = 616;
					animEnd = 627;
				}
				else if (Marvin.Move.moveRight)
				{
					animStart = 600;
					animEnd = 607;
				}
				else
				{
					animStart = 627;
					animEnd = 627;
				}
			}
			else if (Marvin.Anim.lookDir == -1)
			{
				if (Marvin.Jump.jumpTime < Marvin.Constant.jumpDelay)
				{
					animStart = 628;
					animEnd = 639;
				}
				else if (Marvin.Move.moveLeft)
				{
					animStart = 608;
					animEnd = 615;
				}
				else
				{
					animStart = 639;
					animEnd = 639;
				}
			}
		}
		// animateMarvinSprite_T7 chooses its branch from the start value, so any start number
		// changed here must also be changed there.
		var data = new List<int>();
		data.Add(animStart);
		data.Add(animEnd);
		return data;
	}

	/// <summary>
	/// Returns the next cast number for the range whose start is startCastNr. As side effects it
	/// sets Marvin.Anim.frameDelay, Marvin.Anim.offsetYnext and sometimes Marvin.Jump.jumpTime. A
	/// start value that matches no branch, such as the 0-0 death range, returns 0.
	/// </summary>
	public int animateMarvinSprite_T7(int spriteNr, int currCastNr, int startCastNr, int endCastNr, bool newAnim)
	{
		var newCastNr = 0;
		if (startCastNr == 600) // R: 600-607 
		{
			Marvin.Anim.frameDelay = 5;
			Marvin.Anim.offsetYnext = 4;
			// Pinning jumpTime to jumpDelay while running makes the jump test in
			// getMarvinAnimationSettings_T7 (jumpTime < jumpDelay) fail, so running is not
			// mistaken for a jump.
			Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;
			// The run loops: 600 → 601 … 607 → 600. A newly started animation also restarts at
			// 600.
			if (newAnim || currCastNr == endCastNr)
			{
				newCastNr = startCastNr;

			}
			else
			{
				newCastNr = currCastNr + 1;
			}
		}
		else if (startCastNr == 608) // L: 608-615 
		{
			Marvin.Anim.frameDelay = 5;
			Marvin.Anim.offsetYnext = 4;
			Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;
			if (newAnim || currCastNr == endCastNr)
			{
				newCastNr = startCastNr;

			}
			else
			{
				newCastNr = currCastNr + 1;
			}
		}
		else if (startCastNr == 616 || startCastNr == 628) // R: 616-627 | L: 628-639 
		{
			// With no platform hit and jumpTime past jumpLand, jumpTime is held at jumpDelay. If a
			// platform is hit before jumpLand, jumpTime jumps forward to jumpLand.
			if (Marvin.Jump.jumpTime > Marvin.Constant.jumpLand && !Marvin.Move.hitPlatform)
			{
				Marvin.Jump.jumpTime = Marvin.Constant.jumpDelay;
			}
			else
			{
				if (Marvin.Jump.jumpTime < Marvin.Constant.jumpLand && Marvin.Move.hitPlatform)
				{
					Marvin.Jump.jumpTime = Marvin.Constant.jumpLand;
				}
			}
			Marvin.Anim.offsetYnext = 8;
			// frameDelay by jumpTime: 1 → 4, 2-3 → 5, 4 → 8, 5-6 → 4, 7-12 → 2. Any other value
			// keeps the previous delay.
			if (Marvin.Jump.jumpTime == 1)
			{
				Marvin.Anim.frameDelay = 4;
			}
			else
			{
				if (Marvin.Jump.jumpTime >= 2 && Marvin.Jump.jumpTime <= 3)
				{
					Marvin.Anim.frameDelay = 5;
				}
				else
				{
					if (Marvin.Jump.jumpTime == 4)
					{
						Marvin.Anim.frameDelay = 8;
					}
					else
					{
						if (Marvin.Jump.jumpTime >= 5 && Marvin.Jump.jumpTime <= 6)
						{
							Marvin.Anim.frameDelay = 4;
						}
						else
						{
							if (Marvin.Jump.jumpTime >= 7 && Marvin.Jump.jumpTime <= 12)
							{
								Marvin.Anim.frameDelay = 2;
							}
						}
					}
				}
			}
			// jumpTime selects the frame directly. jumpTime 1 gives 616 (right) or 628 (left), and
			// jumpTime 12 gives 627 or 639, the last frame of each range.
			newCastNr = startCastNr + Marvin.Jump.jumpTime - 1;
		}
		else if (startCastNr == 627) // R: 627 
		{
			// The standing frame is held for boredDelay frames.
			Marvin.Anim.frameDelay = Marvin.Constant.boredDelay;
			Marvin.Anim.offsetYnext = 8;
			newCastNr = startCastNr;
		}
		else if (startCastNr == 639) // L: 639 
		{
			Marvin.Anim.frameDelay = Marvin.Constant.boredDelay;
			Marvin.Anim.offsetYnext = 8;
			newCastNr = startCastNr;
		}
		else if (startCastNr == 640) // 640-645 
		{
			Marvin.Anim.offsetYnext = 4;
			// The idle frames step every 3 frames. On the last frame the delay becomes a random
			// pause: rand.Next(1, 50) yields 1..49, so the pause is 51..99. The < 50 test keeps
			// the pause from being drawn again while it is still set.
			if (currCastNr == endCastNr)
			{
				if (Marvin.Anim.frameDelay < 50)
				{
					Marvin.Anim.frameDelay = rand.Next(1, 50) + 50; // 5 - 10 sec 
				}
			}
			else
			{
				Marvin.Anim.frameDelay = 3;
			}
			// Both a newly started animation and the last frame (645) go back to 640.
			if (newAnim)
			{
				newCastNr = startCastNr;

			}
			else
			{
				if (currCastNr == endCastNr)
				{
					newCastNr = startCastNr;

				}
				else
				{
					newCastNr = currCastNr + 1;
				}
			}
		}

		return newCastNr;
	}


	/// <summary>
	/// Each call advances one item, chosen by its activeNr range, and returns the same item
	/// changed, or null once an explosion or a rising-points item has run out. Touch tests read the
	/// "touch" or "direction" key from the MarvinTouch result. Sprite numbers outside every range
	/// are returned unchanged.
	/// </summary>
	public ActiveItem getItemNextAnimationFrame_T7(ActiveItem activeItem, int colNr, int rowNr)
	{
		// active items:
		// 1 diamond 646-653: on touch increases points and coins
		// 2 points 654-662: 100, 200, 300, 500, 1000
		// 3 MAGIC letter 663-667: M, A, G, I, C
		// 4 explosion 668-682, animated explosion after diamond, points, magic letter

		var spriteNr = activeItem.activeNr;
		if (spriteNr >= 646 && spriteNr <= 653) // diamond
		{
			// The diamond loops 646..653 until it is touched.
			if (spriteNr == 653)
			{
				activeItem.activeNr = 646;

			}
			else
			{
				activeItem.activeNr = spriteNr + 1;
			}
			// On touch the diamond becomes an explosion that starts at 668. Its parameters list is
			// replaced by ["single"].
			if ((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]) // touch
			{
				addPoints(100);
				addCoins(1);
				DirectorSound.playSoundNumber(1);
				activeItem.activeNr = 668;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters = new List<object>();
				activeItem.parameters.Add("single");
			}

		}
		else if (spriteNr >= 654 && spriteNr <= 662) // points
		{
			// swing in 4 px and back to place 
			var yMov = 4;
			var repeat = 25;
			// offsetY = 4 - 4·sin((levelFrameCount + parameters[0])·π/25) swings between 0 and 8
			// and repeats every 50 frames. For example, a sum of 0 or 25 gives 4. parameters[0]
			// shifts the phase for each item and must parse as an int.
			activeItem.offsetY = yMov - (yMov * (decimal)Math.Sin((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / repeat));
			if ((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]) // touch
			{
				var points = 0;
				var expNr = 0;
				// Each points sprite maps to a score and to the rising-points sprite (683-687)
				// that is spawned for it.
				switch (activeItem.activeNr)
				{
					case 654:
						points = 200;
						expNr = 684;
						break;
					case 655:
						points = 200;
						expNr = 684;
						break;
					case 656:
						points = 1000;
						expNr = 687;
						break;
					case 657:
						points = 1000;
						expNr = 687;
						break;
					case 658:
						points = 100;
						expNr = 683;
						break;
					case 659:
						points = 300;
						expNr = 685;
						break;
					case 660:
						points = 200;
						expNr = 684;
						break;
					case 661:
						points = 300;
						expNr = 685;
						break;
					case 662:
						points = 500;
						expNr = 683;
						break;
				}

				addPoints(points);
				DirectorSound.playSoundNumber(4);
				// A separate rising-points item is spawned on the same tile, and this item turns
				// into the explosion. parameters[0] is overwritten in place, so the existing list
				// is reused.
				createActiveItem(activeItem.location[0], activeItem.location[1], expNr);
				activeItem.activeNr = 668;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters[0] = "single";
			}

		}
		else if (spriteNr >= 663 && spriteNr <= 667) // magic 
		{
			// hover up and explode
			// frame 663-667
			// M = 663
			// A = 664
			// G = 665
			// I = 666
			// C = 667
			// swing in 4 px and back to place 
			var yMov = 4;
			var repeat = 25;
			activeItem.offsetY = yMov - (yMov * (decimal)Math.Sin((Globals.levelFrameCount + Parser.ParseInt(activeItem.parameters[0])) * Math.PI / repeat));
			if ((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"]) // touch
			{
				// Each letter sprite 663-667 adds its own letter. All of them then add 1000 points
				// and explode.
				switch (activeItem.activeNr)
				{
					case 663:
						addMagic("M");
						break;
					case 664:
						addMagic("A");
						break;
					case 665:
						addMagic("G");
						break;
					case 666:
						addMagic("I");
						break;
					case 667:
						addMagic("C");
						break;
				}
				addPoints(1000);
				DirectorSound.playSoundNumber(4);
				activeItem.activeNr = 668;
				activeItem.frameDelay = 1;
				activeItem.offsetY = -1;
				activeItem.parameters[0] = "single";
			}

		}
		else if (spriteNr >= 668 && spriteNr <= 682) // explosion
		{
			// The explosion plays 668..682 once, and null is returned after the last frame.
			if (spriteNr == 682)
			{
				activeItem = null;

			}
			else
			{
				activeItem.activeNr = spriteNr + 1;
			}

		}
		else if (spriteNr >= 683 && spriteNr <= 687) // points, traveling upwards
		{
			// The first call has no parameters. It converts the tile location to pixel offsets,
			// with Y measured from the level's bottom row, and starts a frame counter at 0.
			if (activeItem.parameters == null) // starting position
			{
				activeItem.offsetX = activeItem.location[0] * Globals.tileH;
				activeItem.offsetY = (Globals.LDlevelHeight - activeItem.location[1]) * Globals.tileH;
				activeItem.parameters = new List<object>();
				activeItem.parameters.Add(0);
			}
			// only show first 25 frames
			activeItem.parameters[0] = Parser.ParseInt(activeItem.parameters[0]) + 1;
			// The counter goes up once per call, so the item rises 1 pixel for 25 calls and
			// returns null on the 26th.
			if (Parser.ParseInt(activeItem.parameters[0]) > 25)
			{
				activeItem = null;

			}
			else
			{
				activeItem.offsetY = activeItem.offsetY + 1;
			}

		}
		else if (spriteNr >= 688 && spriteNr <= 691) // light respawn Marvin 
		{
			// parameters[0] holds the step direction, +1 or -1, and flips at both ends to
			// ping-pong the frames: 688 → 689 → 690 → 691 → 690 → … → 688 → 689. A value of 0
			// would keep the frame still.
			if (spriteNr == 691 && Parser.ParseInt(activeItem.parameters[0]) == 1) // check direction for frame change
			{
				activeItem.parameters[0] = -1;

			}
			else
			{
				if (spriteNr == 688 && Parser.ParseInt(activeItem.parameters[0]) == -1)
				{
					activeItem.parameters[0] = 1;
				}
			}
			activeItem.activeNr = spriteNr + Parser.ParseInt(activeItem.parameters[0]);

		}
		else if (spriteNr >= 692 && spriteNr <= 695) // pump 
		{
			// Same ping-pong over 692..695.
			if (spriteNr == 695 && Parser.ParseInt(activeItem.parameters[0]) == 1) // check direction for frame change
			{
				activeItem.parameters[0] = -1;

			}
			else
			{
				if (spriteNr == 692 && Parser.ParseInt(activeItem.parameters[0]) == -1)
				{
					activeItem.parameters[0] = 1;
				}
			}
			activeItem.activeNr = spriteNr + Parser.ParseInt(activeItem.parameters[0]);

		}
		else if (spriteNr >= 696 && spriteNr <= 699) // hole left door 
		{
			// Same ping-pong over 696..699.
			if (spriteNr == 699 && Parser.ParseInt(activeItem.parameters[0]) == 1) // check direction for frame change
			{
				activeItem.parameters[0] = -1;

			}
			else
			{
				if (spriteNr == 696 && Parser.ParseInt(activeItem.parameters[0]) == -1)
				{
					activeItem.parameters[0] = 1;
				}
			}
			activeItem.activeNr = spriteNr + Parser.ParseInt(activeItem.parameters[0]);

		}
		else if (spriteNr >= 700 && spriteNr <= 703) // hole right door 
		{
			// Same ping-pong over 700..703.
			if (spriteNr == 703 && Parser.ParseInt(activeItem.parameters[0]) == 1) // check direction for frame change
			{
				activeItem.parameters[0] = -1;

			}
			else
			{
				if (spriteNr == 700 && Parser.ParseInt(activeItem.parameters[0]) == -1)
				{
					activeItem.parameters[0] = 1;
				}
			}
			activeItem.activeNr = spriteNr + Parser.ParseInt(activeItem.parameters[0]);

		}
		else if (spriteNr >= 704 && spriteNr <= 707) // moving platform: move to next point 
		{
			// parameters layout: [0] route index into movingPlatformPointsList, [1] origin point
			// index, [2] target point index, [3] frame counter, [4] frame direction. The stored
			// offsets include the (40, -10) shift. It is removed here and added back after the
			// step, so the motion maths works in unshifted pixels.
			var shiftX = 40;
			var shiftY = -10;
			var platformNr = Parser.ParseInt(activeItem.parameters[0]);
			activeItem.offsetX = activeItem.offsetX - shiftX;
			activeItem.offsetY = activeItem.offsetY - shiftY;
			// This only holds when both stored offsets were 0. Such an item is then placed on
			// point 0 and heads for point 1.
			if (activeItem.offsetX == -shiftX && activeItem.offsetY == -shiftY)
			{
				activeItem.parameters[1] = 0;
				activeItem.parameters[2] = 1;
				activeItem.offsetX = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][0] * Globals.tileH;
				activeItem.offsetY = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][1] * Globals.tileH;
			}
			decimal offset_x_origin = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][0] * Globals.tileH;
			decimal offset_y_origin = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][1] * Globals.tileH;
			decimal offset_x_target = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[2])][0] * Globals.tileH;
			decimal offset_y_target = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[2])][1] * Globals.tileH;
			// Within 0.1 px of the target, the target becomes the new origin. The next target
			// index wraps to 0 after the last point, so the route loops.
			if (Math.Abs(activeItem.offsetX - offset_x_target) < (decimal)0.1 && Math.Abs(activeItem.offsetY - offset_y_target) < (decimal)0.1)
			{
				activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[2]);
				if (movingPlatformPointsList[platformNr].Count - 1 == Parser.ParseInt(activeItem.parameters[1]))
				{
					activeItem.parameters[2] = 0;
				}
				else
				{
					activeItem.parameters[2] = Parser.ParseInt(activeItem.parameters[2]) + 1;
				}
				offset_x_origin = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][0] * Globals.tileH;
				offset_y_origin = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[1])][1] * Globals.tileH;
				offset_x_target = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[2])][0] * Globals.tileH;
				offset_y_target = movingPlatformPointsList[platformNr][Parser.ParseInt(activeItem.parameters[2])][1] * Globals.tileH;
			}
			decimal xStep;
			decimal yStep;
			// If any endpoint of the leg is off the tile grid, the leg takes 5 steps. Otherwise it
			// takes 10. For example, a 2-tile leg on the grid moves 0.2 tiles per call.
			if (offset_x_origin % Globals.tileH > 0 || offset_y_origin % Globals.tileH > 0 || offset_x_target % Globals.tileH > 0 || offset_y_target % Globals.tileH > 0)
			{
				xStep = (offset_x_target - offset_x_origin) / 5;
				yStep = (offset_y_target - offset_y_origin) / 5;
			}
			else
			{
				xStep = (offset_x_target - offset_x_origin) / 10;
				yStep = (offset_y_target - offset_y_origin) / 10;
			}
			activeItem.offsetX = activeItem.offsetX + xStep;
			activeItem.offsetY = activeItem.offsetY + yStep;
			activeItem.offsetX = activeItem.offsetX + shiftX;
			activeItem.offsetY = activeItem.offsetY + shiftY;
			// movePlatform receives the shifted position and this call's step.
			movePlatform(platformNr, activeItem.offsetX, activeItem.offsetY, xStep, yStep, spriteNr);
			// The sprite frame changes only every 6 calls, because the counter resets once it
			// exceeds 5. It ping-pongs 704..707 using the direction in parameters[4].
			activeItem.parameters[3] = Parser.ParseInt(activeItem.parameters[3]) + 1;
			if (Parser.ParseInt(activeItem.parameters[3]) > 5)
			{
				activeItem.parameters[3] = 0;
				if (spriteNr == 707 && Parser.ParseInt(activeItem.parameters[4]) == 1)
				{ // check direction for frame change 
					activeItem.parameters[4] = -1;

				}
				else
				{
					if (spriteNr == 704 && Parser.ParseInt(activeItem.parameters[4]) == -1)
					{
						activeItem.parameters[4] = 1;
					}
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[4]);
			}

		}
		else if (spriteNr >= 708 && spriteNr <= 712) // big up spring
		{
			// The spring reacts only at rest (708) and only when Marvin touches it from the top.
			// Setting parameters[0] to 1 starts the compression. At the same time Marvin starts a
			// jump at twice maxSpeedY with jumpTime 0.
			if (spriteNr == 708)// animate only on touch
			{
				if ((string)MarvinTouch(activeItem, colNr, rowNr, "direction", "square")["direction"] == "top") // touch
				{
					activeItem.parameters[0] = 1;
					Marvin.Jump.jump = true;
					Marvin.Move.speedY = Globals.maxSpeedY * 2;
					Marvin.Jump.prevJump = true;
					Marvin.Jump.jumpTime = 0;
					Marvin.Jump.finishJump = false;
					DirectorSound.playSoundNumber(42);
				}

			}

			// Frames 708-711 advance on every call. Frame 712 waits until the counter reaches 5,
			// then reverses. Going back down, 708 sets the direction to 0, so the spring stays at
			// rest until the next touch.
			activeItem.parameters[1] = Parser.ParseInt(activeItem.parameters[1]) + 1;
			if ((spriteNr >= 708 && spriteNr <= 711) || (spriteNr == 712 && Parser.ParseInt(activeItem.parameters[1]) == 5))
			{
				activeItem.parameters[1] = 0;
				if (spriteNr == 712 && Parser.ParseInt(activeItem.parameters[0]) == 1) // check direction for frame change
				{
					activeItem.parameters[0] = -1;

				}
				if (spriteNr == 708 && Parser.ParseInt(activeItem.parameters[0]) == -1)
				{
					activeItem.parameters[0] = 0;
				}
				activeItem.activeNr = activeItem.activeNr + Parser.ParseInt(activeItem.parameters[0]);
				// correct spring to right pos
				if (activeItem.activeNr == 708)
				{
					activeItem.offsetX = 10;
					activeItem.offsetY = 4;
				}
				else if (activeItem.activeNr == 709)
				{
					activeItem.offsetX = 10;
					activeItem.offsetY = 8;
				}
				else if (activeItem.activeNr == 710)
				{
					activeItem.offsetX = 10;
					activeItem.offsetY = 1;
				}
				else if (activeItem.activeNr == 711)
				{
					activeItem.offsetX = 10;
					activeItem.offsetY = -3;
				}
				else if (activeItem.activeNr == 712)
				{
					activeItem.offsetX = 10;
					activeItem.offsetY = -8;
				}
			}

		}
		else if (spriteNr == 713) // left door out 
		{
			activeItem.offsetX = -360;
		}
		else if (spriteNr == 718) if ((bool)MarvinTouch(activeItem, colNr, rowNr, "touch", "square")["touch"])
			{
				// Touching the item sets the active flag to the last index of flagPositions. With
				// no flag positions this gives -1.
				Globals.activeFlagID = Globals.flagPositions.Count - 1;
			}


		return activeItem;
	}


	/// <summary>
	/// Tower 7 returns true here, and its touch action returns the item unchanged.
	/// </summary>
	public bool touchActiveItem_T7_skip(ActiveItem activeItem)
	{
		return true;
	}


	public ActiveItem touchActiveItem_T7_action(ActiveItem activeItem)
	{
		return activeItem;
	}


	/// <summary>
	/// Explosions and rising points return null. Moving platforms are kept as they are. Any other
	/// sprite is logged and kept.
	/// </summary>
	public ActiveItem resetActiveItem_T7(ActiveItem activeItem)
	{
		var spriteNr = activeItem.activeNr;
		if (spriteNr >= 668 && spriteNr <= 682) // explosion
		{
			activeItem = null;
		}
		else if (spriteNr >= 704 && spriteNr <= 707) // motion platform
		{
		}
		else if (spriteNr >= 683 && spriteNr <= 687) // points, traveling upwards
		{
			activeItem = null;
		}
		else
		{
			Debug.Log("ResetActive Item T7: " + spriteNr);
		}
		return activeItem;
	}


	public void animateScreenTiles_T7()
	{
	}

	/// <summary>
	/// Tile cycling and item bobbing are derived from levelFrameCount, so resetting it restarts
	/// those cycles at phase 0.
	/// </summary>
	public void InitFrameFade()
    {
		frameProgress = 0;
		Globals.levelFrameCount = 0;
	}
}
