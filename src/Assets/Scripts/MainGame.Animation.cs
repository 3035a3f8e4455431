/*
 * Drives per-frame animation and contact handling for Marvin and the level's active items, and
 * sends each step to a per-tower variant chosen by Globals.LDtower, which runs from 1 to 7.
 * animateMarvin advances Marvin's frame counter, refreshes his member range through
 * getMarvinAnimationSettings and runs the invincibility and hit-blink timers. Each time frameDelay
 * elapses, it calls animateMarvinSprite to pick and apply the next member. animateScreen walks the
 * visible tile grid, advancing fixed items in LDitemsActive and servicing mobile items from
 * LDitemsActiveMobile, and it resets mobile items that are out of view. MarvinTouch and
 * touchActiveItem test overlaps, and hurtMarvin either uses up the angel item or writes a cause
 * into Marvin.Protection.dies, which the settings variants read.
 */
using ApprenticeCore;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MainGame : MonoBehaviour
{
	private BossData bossData;

	public int frameProgress;

	public ExtractFilesData extractFilesData;

	public IList<IList<int>> platformList;

	public IList<IList<int>> wallList;

	public IList<IList<int>> tempWallList;

	public IList<IList<IList<int>>> movingPlatformPointsList;

	public IList<IList<decimal>> movingPlatformList;

	public IList<string> lstFeedback;

	public string theTime;

	public int selectedOption;

	public IList<int> codesStart;

	public IList<IList<int>> codesDir;

	public IList<int> codesPath;

	public int initFrameCount;

	public int tmpBonusPoints;

	public int scrollY;

	public int screenStartTile;

	public int screenStartBackground;

	public int mAI_pathNumber;

	public int mAI_tempWallNumber;


	/// <summary>
	/// Runs one animation tick for Marvin. The member range is refreshed on every call, but the
	/// sprite only changes when frameCount reaches frameDelay, so frameDelay sets how many calls
	/// pass between member changes.
	/// </summary>
	public void animateMarvin()
	{
		int spriteNum = this.dctSprite[Marvin.Constant.spriteNum].MemberNum;
		Marvin.Anim.frameCount++;
		// This runs before the frameDelay test. A range change sets frameCount to 2000, so the new
		// animation starts on this same call instead of waiting out the delay.
		getMarvinAnimationSettings(spriteNum);
		if (Marvin.Protection.invincible > 0)
		{
			Marvin.Protection.invincible--;
			// The trail item is spawned only when the decremented counter is 61, 71, 81 and so on.
			// For example, 72 becomes 71, and Max(0, 21) % 10 is 1. For any value of 50 or less,
			// Max gives 0, so nothing is spawned during the last 50 ticks.
			if (Math.Max(0, Marvin.Protection.invincible - 50) % 10 == 1)
			{
				// The item number passed to createActiveItem depends on the tower. For a tower
				// value outside 1 to 7, nothing is created.
				if (Globals.LDtower == 1)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 728);
				}
				else if (Globals.LDtower == 2)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 914);
				}
				else if (Globals.LDtower == 3)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 0);
				}
				else if (Globals.LDtower == 4)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 0);
				}
				else if (Globals.LDtower == 5)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 0);
				}
				else if (Globals.LDtower == 6)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 0);
				}
				else if (Globals.LDtower == 7)
				{
					createActiveItem(Marvin.Move.locX, Marvin.Move.locY, 668);
				}
			}
		}
		if (Marvin.Protection.hit > 0)
		{
			Marvin.Protection.hit--;
			// The sprite is visible while hit / 4 is even and hidden while it is odd. Counts 0 to
			// 3 show it and 4 to 7 hide it, so it blinks every four ticks. It ends visible,
			// because the last value is 0.
			if (Marvin.Protection.hit / 4 % 2 == 0)
			{
				this.dctSprite[Marvin.Constant.spriteNum].SetVisibility(true);
			}
			else
			{
				this.dctSprite[Marvin.Constant.spriteNum].SetVisibility(false);
			}
		}
		if (Marvin.Anim.frameCount >= Marvin.Anim.frameDelay)
		{
			Marvin.Anim.frameCount = 0;
			// jumpTime is capped at jumpDelay. The settings variants treat jumpTime < jumpDelay as
			// mid-jump, so after jumpDelay advanced frames Marvin leaves the jump range.
			Marvin.Jump.jumpTime = Math.Min(Marvin.Jump.jumpTime + 1, Marvin.Constant.jumpDelay);
			// isSticky is cleared only when Marvin is not dying, not attacking, and the active
			// flag is not the last entry of flagPositions. On the last flag it stays set.
			if (!(Marvin.Protection.dies != "") && !Marvin.Attack.doesAttack && Globals.activeFlagID != Globals.flagPositions.Count - 1 && Marvin.Move.isSticky)
			{
				Marvin.Move.isSticky = false;
			}
			animateMarvinSprite();
			// getMarvinAnimationSettings resets the pending offsets to 0 and 5 on every call. They
			// become the live offsets only here, together with the member change.
			Marvin.Anim.offsetX = Marvin.Anim.offsetXnext;
			Marvin.Anim.offsetY = Marvin.Anim.offsetYnext;
		}
	}

	/// <summary>
	/// The default {0, 0} is used when LDtower is outside 1 to 7. The currFrame argument is the
	/// current member number.
	/// </summary>
	public void getMarvinAnimationSettings(int currFrame)
	{
		Marvin.Anim.offsetXnext = 0;
		Marvin.Anim.offsetYnext = 5;
		IList<int> lst = new int[2] {0, 0};
		if (Globals.LDtower == 1)
		{
			lst = getMarvinAnimationSettings_T1(currFrame);
		}
		else if (Globals.LDtower == 2)
		{
			lst = getMarvinAnimationSettings_T2(currFrame);
		}
		else if (Globals.LDtower == 3)
		{
			lst = getMarvinAnimationSettings_T3(currFrame);
		}
		else if (Globals.LDtower == 4)
		{
			lst = getMarvinAnimationSettings_T4(currFrame);
		}
		else if (Globals.LDtower == 5)
		{
			lst = getMarvinAnimationSettings_T5(currFrame);
		}
		else if (Globals.LDtower == 6)
		{
			lst = getMarvinAnimationSettings_T6(currFrame);
		}
		else if (Globals.LDtower == 7)
		{
			lst = getMarvinAnimationSettings_T7(currFrame);
		}
		int startCastNr = lst[0];
		int endCastNr = lst[1];
		// Forcing frameCount to 2000 makes animateMarvin's frameCount >= frameDelay check pass at
		// once, for any frameDelay up to 2000, whenever the start of the range changes.
		if (Marvin.Anim.startCastNr != startCastNr)
		{
			Marvin.Anim.frameCount = 2000;
		}
		Marvin.Anim.startCastNr = startCastNr;
		Marvin.Anim.endCastNr = endCastNr;
	}

	/// <summary>
	/// The tower variant returns the member to show. -1 falls back to member 25 with second
	/// argument 1. 0 hides the sprite. A positive value shows the sprite and sets that member with
	/// second argument LDtower + 1, so tower 2 passes 3. Values below -1 change nothing. outOfRange
	/// tells the variant that the current member lies outside the new range.
	/// </summary>
	public void animateMarvinSprite()
	{
		int spriteNum = Marvin.Constant.spriteNum;
		int memberNum = this.dctSprite[spriteNum].MemberNum;
		int startCastNr = Marvin.Anim.startCastNr;
		int endCastNr = Marvin.Anim.endCastNr;
		bool outOfRange = memberNum < startCastNr || memberNum > endCastNr;
		int newMember = -1;
		if (Globals.LDtower == 1)
		{
			newMember = animateMarvinSprite_T1(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 2)
		{
			newMember = animateMarvinSprite_T2(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 3)
		{
			newMember = animateMarvinSprite_T3(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 4)
		{
			newMember = animateMarvinSprite_T4(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 5)
		{
			newMember = animateMarvinSprite_T5(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 6)
		{
			newMember = animateMarvinSprite_T6(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		else if (Globals.LDtower == 7)
		{
			newMember = animateMarvinSprite_T7(spriteNum, memberNum, startCastNr, endCastNr, outOfRange);
		}
		if (newMember == -1)
		{
			this.dctSprite[spriteNum].SetMember(25, 1);
		}
		else if (newMember == 0)
		{
			this.dctSprite[spriteNum].SetVisibility(false);
		}
		else if (newMember > 0)
		{
			this.dctSprite[spriteNum].SetVisibility(true);
			this.dctSprite[spriteNum].SetMember(newMember, Globals.LDtower + 1);
		}
	}

	/// <summary>
	/// Cell (column j, row i) maps to slot screenStartTile + nrTilesH * i + j. A fixed item in that
	/// slot is advanced and the cell is done. An empty cell is used to service at most one mobile
	/// item instead, and that item gets the cell's column and row. mobileIndex starts at Count and
	/// only counts down, so mobile items are taken from the end of the list, one per empty cell.
	/// </summary>
	public void animateScreen()
	{
		Globals.levelFrameCount++;
		int mobileIndex = Globals.LDitemsActiveMobile.Count;
		for (int i = 0; i < Globals.nrTilesV; i++)
		{
			for (int j = 0; j < Globals.nrTilesH; j++)
			{
				int index = Globals.nrTilesH * i + j;
				ActiveItem activeItem = Globals.LDitemsActive[screenStartTile + index];
				if (activeItem != null)
				{
					Globals.LDitemsActive[screenStartTile + index] = getItemNextAnimationFrame(activeItem, j, i);
					continue;
				}
				if (mobileIndex <= 0)
				{
					continue;
				}
				mobileIndex--;
				activeItem = Globals.LDitemsActiveMobile[mobileIndex];
				// This steps down past null entries but stops at index 0 even if that entry is
				// null, which is why the next check also tests for null.
				for (; mobileIndex > 0 && activeItem == null; activeItem = Globals.LDitemsActiveMobile[mobileIndex])
				{
					mobileIndex--;
				}
				if (mobileIndex < 0 || activeItem == null)
				{
					continue;
				}
				// firstRow is the screen's first tile row, counted from 1. For example, with
				// nrTilesH 20 and screenStartTile 45: (45 - 5) / 20 + 1 = 3, and lastRow = 3 +
				// nrTilesV + 1. The pixel window starts one tile above scrollY, but never below 1.
				int firstRow = (screenStartTile - screenStartTile % Globals.nrTilesH) / Globals.nrTilesH + 1;
				int lastRow = firstRow + Globals.nrTilesV + 1;
				int topY = Math.Max(1, scrollY - Globals.tileH);
				int bottomY = topY + Globals.nrTilesV * Globals.tileH;
				bool afterFirstRow = activeItem.location[1] >= firstRow;
				bool beforeLastRow = activeItem.location[1] <= lastRow;
				bool insideY = activeItem.offsetY > topY && activeItem.offsetY < bottomY;
				// An item is kept if it passes either the row test or the pixel test. Items that
				// fail both are reset through resetActiveItem, and the loop moves to the next
				// lower non-null item, which is then tested the same way.
				while (mobileIndex >= 0 && !(afterFirstRow && beforeLastRow) && !insideY)
				{
					if (activeItem != null)
					{
						Globals.LDitemsActiveMobile[mobileIndex] = resetActiveItem(activeItem);
					}
					mobileIndex--;
					if (mobileIndex < 0)
					{
						break;
					}
					for (activeItem = Globals.LDitemsActiveMobile[mobileIndex]; mobileIndex > 0 && activeItem == null; activeItem = Globals.LDitemsActiveMobile[mobileIndex])
					{
						mobileIndex--;
					}
					if (activeItem == null)
					{
						// Setting mobileIndex to -1 ends this loop and skips the update below.
						// Every later empty cell then continues at the mobileIndex <= 0 check.
						mobileIndex = -1;
						continue;
					}
					firstRow = (screenStartTile - screenStartTile % Globals.nrTilesH) / Globals.nrTilesH + 1;
					lastRow = firstRow + Globals.nrTilesV + 1;
					topY = Math.Max(1, scrollY - Globals.tileH);
					bottomY = topY + Globals.nrTilesV * Globals.tileH;
					afterFirstRow = activeItem.location[1] >= firstRow;
					beforeLastRow = activeItem.location[1] <= lastRow;
					insideY = activeItem.offsetY > topY && activeItem.offsetY < bottomY;
				}
				if (activeItem != null && mobileIndex >= 0)
				{
					Globals.LDitemsActiveMobile[mobileIndex] = getItemNextAnimationFrame(Globals.LDitemsActiveMobile[mobileIndex], j, i);
				}
			}
		}
	}

	/// <summary>
	/// frameCount counts up to frameDelay and then wraps to 0, so the tower variant runs once every
	/// frameDelay + 1 calls. With frameDelay 2, the first two calls only increment and the third
	/// one animates. The variant may return a different object, so callers store the result back.
	/// </summary>
	public ActiveItem getItemNextAnimationFrame(ActiveItem activeItem, int colNr, int rowNr)
	{
		if (activeItem.frameCount < activeItem.frameDelay)
		{
			activeItem.frameCount++;
		}
		else
		{
			activeItem.frameCount = 0;
			if (Globals.LDtower == 1)
			{
				activeItem = getItemNextAnimationFrame_T1(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 2)
			{
				activeItem = getItemNextAnimationFrame_T2(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 3)
			{
				activeItem = getItemNextAnimationFrame_T3(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 4)
			{
				activeItem = getItemNextAnimationFrame_T4(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 5)
			{
				activeItem = getItemNextAnimationFrame_T5(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 6)
			{
				activeItem = getItemNextAnimationFrame_T6(activeItem, colNr, rowNr);
			}
			else if (Globals.LDtower == 7)
			{
				activeItem = getItemNextAnimationFrame_T7(activeItem, colNr, rowNr);
			}
		}
		return activeItem;
	}

	/// <summary>
	/// Returns a dictionary with a "touch" bool and a "direction" string, which is one of "none",
	/// "left", "right", "top" or "bottom". While Marvin is dying, it returns false and "none" at
	/// once.
	/// </summary>
	public Dictionary<string, object> MarvinTouch(ActiveItem activeItem, int colNr, int rowNr, string mode, string shape)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		bool touch = false;
		string direction = "none";
		if (Marvin.Protection.dies != "")
		{
			result.Add("touch", touch);
			result.Add("direction", direction);
			return result;
		}
		decimal itemX = 0m;
		decimal itemY = 0m;
		decimal left = 0m;
		decimal top = 0m;
		decimal leftTop = 0m;
		decimal leftBottom = 0m;
		decimal right = 0m;
		decimal bottom = 0m;
		decimal rightTop = 0m;
		decimal rightBottom = 0m;
		if (shape == "square")
		{
			// The bounds grow by Marvin's half size plus the item's half size, so testing the
			// item's centre point against them is the same as a box-overlap test.
			decimal minX = Marvin.Move.locX - Marvin.Constant.hWidth - (activeItem.width / 2);
			decimal minY = Marvin.Move.locY - Marvin.Constant.hHeight - (activeItem.height / 2);
			decimal maxX = Marvin.Move.locX + Marvin.Constant.hWidth + (activeItem.width / 2);
			decimal maxY = Marvin.Move.locY + Marvin.Constant.hHeight + (activeItem.height / 2);
			if (activeItem.mobile)
			{
				itemX = activeItem.offsetX + colNr;
				itemY = activeItem.offsetY + rowNr;
			}
			else
			{
				// A fixed item's tile position is turned into pixels. For example, with tileH 32,
				// colNr 2 and offsetX 0, itemX = 32 * 3.5 = 112. Y counts rows up from the bottom
				// of the grid, adds scrollY rounded down to a tile multiple, and subtracts 15.
				itemX = activeItem.offsetX + Globals.tileH * (colNr + 1.5m);
				itemY = 0m - activeItem.offsetY + Globals.tileH * ((Globals.nrTilesV - rowNr) - 0.5m) + scrollY - (scrollY % Globals.tileH) - 15m;
			}
			touch = itemX >= minX && itemX <= maxX && itemY >= minY && itemY <= maxY;
		}
		else if (shape == "triangleL")
		{
			if (activeItem.mobile)
			{
				// For a mobile item, the left edge spans the item's full height and the right edge
				// spans only its centre line, both padded by Marvin's half height. The top and
				// bottom edges therefore slope, and the tests below interpolate them at Marvin's
				// x.
				left = activeItem.offsetX - (activeItem.width / 2) + colNr - Marvin.Constant.hWidth;
				leftTop = activeItem.offsetY + (activeItem.height / 2) + rowNr + Marvin.Constant.hHeight;
				leftBottom = activeItem.offsetY - (activeItem.height / 2) + rowNr - Marvin.Constant.hHeight;
				right = activeItem.offsetX + (activeItem.width / 2) + colNr + Marvin.Constant.hWidth;
				rightTop = activeItem.offsetY + rowNr + Marvin.Constant.hHeight;
				rightBottom = activeItem.offsetY + rowNr - Marvin.Constant.hHeight;
				itemX = activeItem.offsetX + colNr;
				itemY = activeItem.offsetY + rowNr;
			}
			else
			{
				Debug.Log("TODO MarvinTouch: " + shape + " on " + activeItem.activeNr);
				left = 0m;
				leftTop = 0m;
				leftBottom = 0m;
				right = 0m;
				rightTop = 0m;
				rightBottom = 0m;
			}
			decimal locX = Marvin.Move.locX;
			decimal locY = Marvin.Move.locY;
			// When right equals left, the slope is set to 0, which avoids dividing by zero.
			decimal topSlope = (right == left) ? 0m : (rightTop - leftTop) / (right - left);
			decimal topEdgeY = leftTop + (locX - left) * topSlope;
			decimal bottomSlope = (right == left) ? 0m : (rightBottom - leftBottom) / (right - left);
			decimal bottomEdgeY = leftBottom + (locX - left) * bottomSlope;
			touch = locX >= left && locX <= right && locY <= topEdgeY && locY >= bottomEdgeY;
		}
		else if (shape == "triangleR")
		{
			if (activeItem.mobile)
			{
				// This mirrors triangleL: here the right edge spans the item's full height and the
				// left edge spans only the centre line.
				left = activeItem.offsetX - (activeItem.width / 2) + colNr - Marvin.Constant.hWidth;
				leftTop = activeItem.offsetY + rowNr + Marvin.Constant.hHeight;
				leftBottom = activeItem.offsetY + rowNr - Marvin.Constant.hHeight;
				right = activeItem.offsetX + (activeItem.width / 2) + colNr + Marvin.Constant.hWidth;
				rightTop = activeItem.offsetY + (activeItem.height / 2) + rowNr + Marvin.Constant.hHeight;
				rightBottom = activeItem.offsetY - (activeItem.height / 2) + rowNr - Marvin.Constant.hHeight;
				itemX = activeItem.offsetX + colNr;
				itemY = activeItem.offsetY + rowNr;
			}
			else
			{
				Debug.Log("TODO MarvinTouch: " + shape + " on " + activeItem.activeNr);
				left = 0m;
				leftTop = 0m;
				leftBottom = 0m;
				right = 0m;
				rightTop = 0m;
				rightBottom = 0m;
			}
			decimal locX = Marvin.Move.locX;
			decimal locY = Marvin.Move.locY;
			decimal topSlope = (right == left) ? 0m : (rightTop - leftTop) / (right - left);
			decimal topEdgeY = leftTop + (locX - left) * topSlope;
			decimal bottomSlope = (right == left) ? 0m : (rightBottom - leftBottom) / (right - left);
			decimal bottomEdgeY = leftBottom + (locX - left) * bottomSlope;
			touch = locX >= left && locX <= right && locY <= topEdgeY && locY >= bottomEdgeY;
		}
		// Finds the side of the padded box that Marvin's movement crossed, using the line through
		// his previous position (locXp, locYp) and his current one. The sides are tried in the
		// order left, right, top, bottom, and the first hit wins.
		if (mode == "direction" & touch)
		{
			left = itemX - (activeItem.width / 2) - Marvin.Constant.hWidth;
			top = itemY + (activeItem.height / 2) + Marvin.Constant.hHeight;
			right = itemX + (activeItem.width / 2) + Marvin.Constant.hWidth;
			bottom = itemY - (activeItem.height / 2) - Marvin.Constant.hHeight;
			decimal locXp = Marvin.Move.locXp;
			decimal locYp = Marvin.Move.locYp;
			decimal locX = Marvin.Move.locX;
			decimal locY = Marvin.Move.locY;
			decimal slope;
			// Purely vertical movement gets slope 100000, so the slope < 1000 checks skip the left
			// and right sides. No movement at all gets slope 0, which skips the top and bottom
			// sides, since those divide by the slope.
			if (locX == locXp)
			{
				if (locY == locYp)
				{
					slope = 0m;
				}
				else
				{
					slope = 100000m;
				}
			}
			else
			{
				slope = (locY - locYp) / (locX - locXp);
			}
			decimal intercept = locYp - slope * locXp;
			if (direction == "none" && slope < 1000m)
			{
				// Example: moving from (0,0) to (10,10) gives slope 1 and intercept 0. With a left
				// side at x = 5 and the box spanning y 0 to 20, leftY is 5. That lies inside the
				// side, and x 5 lies between 0 and 10, so the result is "left".
				decimal leftY = slope * left + intercept;
				if (leftY >= bottom && leftY <= top && left >= Math.Min(locXp, locX) && left <= Math.Max(locXp, locX))
				{
					direction = "left";
				}
			}
			if (direction == "none" && slope < 1000m)
			{
				decimal rightY = slope * right + intercept;
				if (rightY >= bottom && rightY <= top && right >= Math.Min(locXp, locX) && right <= Math.Max(locXp, locX))
				{
					direction = "right";
				}
			}
			if (direction == "none" && slope != default(decimal))
			{
				decimal topX = (top - intercept) / slope;
				if (topX >= left && topX <= right && top >= Math.Min(locYp, locY) && top <= Math.Max(locYp, locY))
				{
					direction = "top";
				}
			}
			if (direction == "none" && slope != default(decimal))
			{
				decimal bottomX = (bottom - intercept) / slope;
				if (bottomX >= left && bottomX <= right && bottom >= Math.Min(locYp, locY) && bottom <= Math.Max(locYp, locY))
				{
					direction = "bottom";
				}
			}
		}
		result.Add("touch", touch);
		result.Add("direction", direction);
		return result;
	}

	/// <summary>
	/// Tests the point (aItem.offsetX + offX, aItem.offsetY + offY) against every non-null mobile
	/// item that the tower's skip predicate lets through. Every hit gets the tower's action, and
	/// the result is stored back into the list. The loop continues after a hit, so several items
	/// can be acted on. For a tower outside 1 to 7, skip stays true and nothing is tested.
	/// </summary>
	public bool touchActiveItem(ActiveItem aItem, int offX, int offY)
	{
		bool result = false;
		int count = Globals.LDitemsActiveMobile.Count;
		for (int i = 0; i < count; i++)
		{
			ActiveItem activeItem = Globals.LDitemsActiveMobile[i];
			if (activeItem == null)
			{
				continue;
			}
			bool skip = true;
			if (Globals.LDtower == 1)
			{
				skip = touchActiveItem_T1_skip(activeItem);
			}
			else if (Globals.LDtower == 2)
			{
				skip = touchActiveItem_T2_skip(activeItem);
			}
			else if (Globals.LDtower == 3)
			{
				skip = touchActiveItem_T3_skip(activeItem);
			}
			else if (Globals.LDtower == 4)
			{
				skip = touchActiveItem_T4_skip(activeItem);
			}
			else if (Globals.LDtower == 5)
			{
				skip = touchActiveItem_T5_skip(activeItem);
			}
			else if (Globals.LDtower == 6)
			{
				skip = touchActiveItem_T6_skip(activeItem);
			}
			else if (Globals.LDtower == 7)
			{
				skip = touchActiveItem_T7_skip(activeItem);
			}
			if (skip)
			{
				continue;
			}
			decimal minX = activeItem.offsetX - (activeItem.width / 2) - (aItem.width / 2);
			decimal minY = activeItem.offsetY - (activeItem.height / 2) - (aItem.height / 2);
			decimal maxX = activeItem.offsetX + (activeItem.width / 2) + (aItem.width / 2);
			decimal maxY = activeItem.offsetY + (activeItem.height / 2) + (aItem.height / 2);
			decimal pointX = aItem.offsetX + offX;
			decimal pointY = aItem.offsetY + offY;
			if (pointX >= minX && pointX <= maxX && pointY >= minY && pointY <= maxY)
			{
				result = true;
				if (Globals.LDtower == 1)
				{
					activeItem = touchActiveItem_T1_action(activeItem);
				}
				else if (Globals.LDtower == 2)
				{
					activeItem = touchActiveItem_T2_action(activeItem);
				}
				else if (Globals.LDtower == 3)
				{
					activeItem = touchActiveItem_T3_action(activeItem);
				}
				else if (Globals.LDtower == 4)
				{
					activeItem = touchActiveItem_T4_action(activeItem);
				}
				else if (Globals.LDtower == 5)
				{
					activeItem = touchActiveItem_T5_action(activeItem);
				}
				else if (Globals.LDtower == 6)
				{
					activeItem = touchActiveItem_T6_action(activeItem);
				}
				else if (Globals.LDtower == 7)
				{
					activeItem = touchActiveItem_T7_action(activeItem);
				}
				Globals.LDitemsActiveMobile[i] = activeItem;
			}
		}
		return result;
	}

	/// <summary>
	/// For a tower outside 1 to 7, the item is returned unchanged.
	/// </summary>
	public ActiveItem resetActiveItem(ActiveItem activeItem)
	{
		if (Globals.LDtower == 1)
		{
			activeItem = resetActiveItem_T1(activeItem);
		}
		else if (Globals.LDtower == 2)
		{
			activeItem = resetActiveItem_T2(activeItem);
		}
		else if (Globals.LDtower == 3)
		{
			activeItem = resetActiveItem_T3(activeItem);
		}
		else if (Globals.LDtower == 4)
		{
			activeItem = resetActiveItem_T4(activeItem);
		}
		else if (Globals.LDtower == 5)
		{
			activeItem = resetActiveItem_T5(activeItem);
		}
		else if (Globals.LDtower == 6)
		{
			activeItem = resetActiveItem_T6(activeItem);
		}
		else if (Globals.LDtower == 7)
		{
			activeItem = resetActiveItem_T7(activeItem);
		}
		return activeItem;
	}

	/// <summary>
	/// Has no effect while Marvin is dying, invincible or recovering from a hit. If an angel is
	/// held, it absorbs the hit: the angel's entry is changed, angel is cleared, and hit is set to
	/// 100, which drives the blinking in animateMarvin. Without an angel, the cause is stored in
	/// dies.
	/// </summary>
	public void hurtMarvin(string cause)
	{
		if (!(Marvin.Protection.dies != ""))
		{
			bool kill = false;
			if (Marvin.Protection.invincible == 0 && Marvin.Protection.hit == 0)
			{
				if (Marvin.Protection.angel > 0)
				{
					// angel holds a 1-based index into LDitemsActiveMobile, with 0 meaning none,
					// hence the - 1.
					ActiveItem activeItem = Globals.LDitemsActiveMobile[Marvin.Protection.angel - 1];
					if (Globals.LDtower == 1)
					{
						activeItem.activeNr = 834;
					}
					else if (Globals.LDtower == 2)
					{
						activeItem.activeNr = 881;
					}
					else if (Globals.LDtower == 3)
					{
						activeItem.activeNr = 0;
						Debug.Log("hurtMarvin: TODO");
					}
					else if (Globals.LDtower == 4)
					{
						activeItem.activeNr = 0;
						Debug.Log("hurtMarvin: TODO");
					}
					else if (Globals.LDtower == 5)
					{
						activeItem.activeNr = 0;
						Debug.Log("hurtMarvin: TODO");
					}
					else if (Globals.LDtower == 6)
					{
						activeItem.activeNr = 0;
						Debug.Log("hurtMarvin: TODO");
					}
					else if (Globals.LDtower == 7)
					{
						activeItem.activeNr = 0;
						Debug.Log("hurtMarvin: TODO");
					}
					activeItem.frameDelay = 2;
					Globals.LDitemsActiveMobile[Marvin.Protection.angel - 1] = activeItem;
					Marvin.Protection.angel = 0;
					Marvin.Protection.hit = 100;
				}
				else
				{
					kill = true;
				}
			}
			if (kill)
			{
				Marvin.Protection.dies = cause;
			}
		}
	}

	/// <summary>
	/// Chooses Marvin's member range by priority. A death cause comes first, then boredom
	/// (boredTime equal to boredDelay), then facing direction, where jumping beats attacking,
	/// attacking beats walking and walking beats standing. For example, facing right while jumpTime
	/// &lt; jumpDelay gives 616 to 627, even during an attack. Standing ranges such as 627 to 627
	/// hold one pose. "dead", an unknown cause or a lookDir other than 1 or -1 leave the range at 0
	/// to 0.
	/// </summary>
	public IList<int> getMarvinAnimationSettings_T1(int currFrame)
	{
		int startCastNr = 0;
		int endCastNr = 0;
		if (Marvin.Protection.dies != "")
		{
			if (Marvin.Protection.dies == "melt")
			{
				startCastNr = 640;
				endCastNr = 658;
			}
			else if (Marvin.Protection.dies == "burn")
			{
				startCastNr = 681;
				endCastNr = 699;
			}
			else if (!(Marvin.Protection.dies == "dead"))
			{
				if (Marvin.Protection.dies == "quit")
				{
					if (Marvin.Anim.lookDir == 1)
					{
						startCastNr = 627;
						endCastNr = 627;
					}
					else
					{
						startCastNr = 639;
						endCastNr = 639;
					}
				}
				else
				{
					Debug.Log("getMavinAnimationSettings: unknown cause of death!");
				}
			}
		}
		else if (Marvin.Anim.boredTime == Marvin.Constant.boredDelay)
		{
			startCastNr = 675;
			endCastNr = 680;
		}
		else if (Marvin.Anim.lookDir == 1)
		{
			if (Marvin.Jump.jumpTime < Marvin.Constant.jumpDelay)
			{
				startCastNr = 616;
				endCastNr = 627;
			}
			else if (Marvin.Attack.doesAttack)
			{
				startCastNr = 659;
				endCastNr = 666;
			}
			else if (Marvin.Move.moveRight)
			{
				startCastNr = 600;
				endCastNr = 607;
			}
			else
			{
				startCastNr = 627;
				endCastNr = 627;
			}
		}
		else if (Marvin.Anim.lookDir == -1)
		{
			if (Marvin.Jump.jumpTime < Marvin.Constant.jumpDelay)
			{
				startCastNr = 628;
				endCastNr = 639;
			}
			else if (Marvin.Attack.doesAttack)
			{
				startCastNr = 667;
				endCastNr = 674;
			}
			else if (Marvin.Move.moveLeft)
			{
				startCastNr = 608;
				endCastNr = 615;
			}
			else
			{
				startCastNr = 639;
				endCastNr = 639;
			}
		}
		return new List<int> { startCastNr, endCastNr };
	}
}
