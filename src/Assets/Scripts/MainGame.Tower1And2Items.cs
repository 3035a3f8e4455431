/*
 * Builds ActiveItem records for tower-one and tower-two objects from an item number and a
 * position. createActiveItem_T1 turns a spawned item number and a location into a mobile item,
 * choosing its size, frame delay, drawing offset, parameter list and tile location by number.
 * convertItemToActiveItem_T2 does the same for a level tile code at a grid row and column, using
 * Globals.flagPositions and rand, and counts wall tiles in mAI_tempWallNumber as a side effect.
 * isOnTopItem_T2 sorts finished items by activeNr range and mobile flag. Both creators start from
 * defaults, copy their locals into a new ActiveItem and set frameCount to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
using ApprenticeCore;

public partial class MainGame : MonoBehaviour {

	/// <summary>
	/// Branches read locX and locY in one of two ways. Most treat them as pixel positions and
	/// derive the tile by dividing by Globals.tileH. Items 757, 772, 815, 940, 941 and 942 to 948
	/// treat them as tile coordinates with y counted from the bottom, and turn them into pixels
	/// with (LDlevelHeight - locY) * tileH.
	/// </summary>
	public ActiveItem createActiveItem_T1(decimal locX, decimal locY, int itemNr) {
		//creating T1 active items
		bool mobile = false;
		int activeNr = 0;
		bool reload = true;
		int frameDelay = 4;
		decimal offsetX = 0m;
		decimal offsetY = 0m;
		int width = 0;
		int height = 0;
		IList<object> parameters = null;
		// These stay null unless a branch assigns them, so an unknown item number yields an item
		// with no parameter list and no location.
		IList<decimal> loc = null;
		if (itemNr == 700) {
			mobile = true;
			// rand.Next(0, 7) returns 0 to 6, so this item becomes one of seven variants, 700
			// through 706.
			activeNr = itemNr + rand.Next(0, 7);
			reload = false;
			frameDelay = 0;
			width = 17;
			height = 16;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(0);
			// rand.Next(1, 9) gives 1 to 8, so halving gives 0.5 to 4 in half steps. rand.Next(0,
			// 2) * 2 - 1 turns 0 or 1 into -1 or +1. Drawing 5 and then 0 gives 2.5 * -1 = -2.5.
			parameters.Add(rand.Next(1, 9) / 2m * (rand.Next(0, 2) * 2 - 1));
			// rand.Next(5, 13) stores a whole number from 5 to 12.
			parameters.Add(rand.Next(5, 13));
			parameters.Add(0);
			// The int cast truncates toward zero, so any pixel inside a tile maps to that tile's
			// index. If tileH were 16, locX 50 would give tile 3.
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };	
		} else if (itemNr == 728) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 1;
			width = 21;
			height = 23;
			offsetX = locX;
			// rand.Next(1, 4) gives 1 to 3, so the vertical offset is locY - 10, locY or locY +
			// 10.
			offsetY = locY + (rand.Next(1, 4) * 10) - 20;
			parameters = new List<object>();
			parameters.Add("single");
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 757) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 1;
			width = 79;
			height = 29;
			// locX is a tile column here. The pixel x is that column times tileH plus width - 8,
			// which is 71 pixels to the right. The y term flips the bottom-up row into top-down
			// pixels.
			offsetX = (locX * Globals.tileH) + width - 8;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) - 4;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)locX;
			// The stored tile row is flipped the same way as the pixel y, then truncated.
			int tempTileY = (int)(Globals.LDlevelHeight - locY);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 772) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 1;
			width = 79;
			height = 29;
			// This mirrors item 757: the x starts one tile to the left of the column and moves 8
			// pixels right.
			offsetX = (locX * Globals.tileH) - Globals.tileH + 8;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) - 5;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)locX;
			int tempTileY = (int)(Globals.LDlevelHeight - locY);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 783) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 3;
			width = 41;
			height = 13;
			offsetX = locX;
			offsetY = locY - 23;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 789) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 2;
			width = 17;
			height = 17;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 815) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 9;
			height = 19;
			// The x starts at the next column over (locX + 1) and moves 9 pixels further right.
			offsetX = ((locX + 1) * Globals.tileH) + 9;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) - 18;
			parameters = new List<object>();
			parameters.Add(-3);
			int tempTileX = (int)locX;
			int tempTileY = (int)(Globals.LDlevelHeight - locY);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 826) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 1;
			width = 11;
			height = 9;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(2);
			parameters.Add(1);
			parameters.Add(1);
			// The spawn position is saved as the last two parameters, next to the three leading
			// values.
			parameters.Add(locX);
			parameters.Add(locY);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 904) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 25;
			height = 15;
			// Items 904 and 917 are the same apart from the horizontal shift, +42 here and -42 for
			// 917.
			offsetX = locX + 42;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 917) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 25;
			height = 15;
			offsetX = locX - 42;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 940) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 11;
			height = 11;
			offsetX = ((locX + 1) * Globals.tileH) + 42;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) + 11;
			parameters = new List<object>();
			parameters.Add(0);
			// Items 940 and 941 differ in this second parameter (3 or -3) and in their offsets
			// (+42 or -22 in x, +11 or +8 in y).
			parameters.Add(3);
			parameters.Add(5);
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)locX;
			int tempTileY = (int)(Globals.LDlevelHeight - locY);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 941) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 11;
			height = 11;
			offsetX = ((locX + 1) * Globals.tileH) - 22;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) + 8;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(-3);
			parameters.Add(5);
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)locX;
			int tempTileY = (int)(Globals.LDlevelHeight - locY);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr >= 942 && itemNr <= 946) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 23;
			height = 13;
			offsetX = ((locX + 1) * Globals.tileH) + 15;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) + 5;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)locX;
			int tempTileY = (int)locY;
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr >= 947 && itemNr <= 948) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 22;
			height = 13;
			offsetX = ((locX + 1) * Globals.tileH) + 15;
			offsetY = ((Globals.LDlevelHeight - locY) * Globals.tileH) + 5;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)locX;
			int tempTileY = (int)locY;
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 951) {
			mobile = true;
			activeNr = itemNr;
			reload = false;
			frameDelay = 0;
			width = 59;
			height = 68;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 977) {
			mobile = true;
			activeNr = itemNr;
			// From item 977 onward every branch keeps reload true. The earlier branches set it to
			// false.
			reload = true;
			frameDelay = 0;
			width = 65;
			height = 46;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add("normal");
			parameters.Add(20);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 980) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 22;
			height = 46;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 988) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 18;
			height = 14;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add("dormant");
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1007) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 56;
			height = 10;
			offsetX = locX - 26;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(1);
			parameters.Add(locY);
			// This records the y position and the global frame counter at the moment of creation,
			// so both can be compared with later values.
			parameters.Add(Globals.levelFrameCount);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1012) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 48;
			height = 39;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1013) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 25;
			height = 44;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1020) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 25;
			height = 15;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add("dormant");
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1027) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 23;
			height = 13;
			offsetX = locX - 3;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(1);
			parameters.Add(locY);
			parameters.Add(Globals.levelFrameCount);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1034) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 43;
			height = 87;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(1);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1039) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 44;
			height = 26;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1040) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 22;
			height = 46;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add("dormant");
			parameters.Add(0);
			parameters.Add(0);
			parameters.Add(0);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1047) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 19;
			height = 9;
			offsetX = locX - 3;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(locY);
			parameters.Add(Globals.levelFrameCount);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else if (itemNr == 1048) {
			mobile = true;
			activeNr = itemNr;
			reload = true;
			frameDelay = 0;
			width = 8;
			height = 8;
			offsetX = locX;
			offsetY = locY;
			parameters = new List<object>();
			parameters.Add(locX);
			parameters.Add(locY);
			int tempTileX = (int)(locX / Globals.tileH);
			int tempTileY = (int)(locY / Globals.tileH);
			loc = new List<decimal>() { tempTileX, tempTileY };			
		} else {
			// Unknown numbers are only logged. The returned item keeps the defaults: not mobile,
			// activeNr 0, frameDelay 4, zero size and null lists.
			Debug.Log("createActiveItem_T1: " + itemNr);
		}
		// Every branch reaches this block. frameCount starts at 0 so the item's frame counting
		// begins fresh.
		ActiveItem tempActiveItem = new ActiveItem();
		tempActiveItem.mobile = mobile;
		tempActiveItem.activeNr = activeNr;
		tempActiveItem.reload = reload;
		tempActiveItem.frameDelay = frameDelay;
		tempActiveItem.frameCount = 0;
		tempActiveItem.offsetX = offsetX;
		tempActiveItem.offsetY = offsetY;
		tempActiveItem.width = width;
		tempActiveItem.height = height;
		tempActiveItem.parameters = parameters;
		tempActiveItem.location = loc;
		return tempActiveItem;
	}

	/// <summary>
	/// Returns true for activeNr 878 to 895 whatever the mobile flag is. For 914 to 928 it returns
	/// true only when the item is mobile. Items built by case 47 below get 914 to 927 with mobile
	/// false, so they count here only if mobile is set later.
	/// </summary>
	public bool isOnTopItem_T2(ActiveItem activeItem) {
		int activeNr = activeItem.activeNr;
		bool mobile = activeItem.mobile;
		if (activeNr >= 878 && activeNr <= 885) {
			return true;
		}
		if (activeNr >= 886 && activeNr <= 895) {
			return true;
		}
		if (activeNr >= 914 && activeNr <= 928 && mobile) {
			return true;		
		}
		return false;
	}

	/// <summary>
	/// loc is stored as {column, row}, the reverse of the parameter order. An unmatched tile code
	/// returns activeNr 0 with an empty, non-null parameter list.
	/// </summary>
	public ActiveItem convertItemToActiveItem_T2(int itemNr, int rowNr, int colNr) {
		bool mobile = false;
		int activeNr = 0;
		bool reload = true;
		int frameDelay = 4;
		int offsetX = 0;
		int offsetY = 0;
		int width = 0;
		int height = 0;
		IList<object> parameters = new List<object>();
		IList<decimal> loc = new List<decimal>() { colNr, rowNr };
		switch (itemNr) {
			case 1:
				activeNr = 899;
				frameDelay = 1;
				width = 21;
				height = 22;
				// Scans every flag position for one at this column and row. Each match appends the
				// triple (index, 0, 0). With no match the parameters stay empty, and duplicate
				// entries would append more than one triple.
				for (int p = 0; p < Globals.flagPositions.Count; p++) {
					if (Globals.flagPositions[p][0] == colNr && Globals.flagPositions[p][1] == rowNr) {
						parameters.Add(p);
						parameters.Add(0);
						parameters.Add(0);					
					}
				}
				break;
			case 2:
				activeNr = 899;
				frameDelay = 1;
				width = 21;
				height = 22;
				for (int p = 0; p < Globals.flagPositions.Count; p++) {
					if (Globals.flagPositions[p][0] == colNr && Globals.flagPositions[p][1] == rowNr) {
						parameters.Add(p);
						parameters.Add(0);
						parameters.Add(0);					
					}
				}
				break;
			case 6:
				// rand.Next(1, 10) gives 1 to 9, so activeNr falls between 732 and 740.
				activeNr = rand.Next(1, 10) - 1 + 732;
				frameDelay = 1;
				offsetX = 5;
				width = 30;
				height = 30;
				parameters.Add(rand.Next(1, 40));
				break;		
			case 7:
				// The variant cycles with the row: for a non-negative row the result is 870 to
				// 877, and row 11 gives 873.
				activeNr = (rowNr % 8) + 870;
				frameDelay = 2;
				width = 17;
				height = 16;
				break;		
			case 29:
				activeNr = 930;
				reload = false;
				offsetY = -30;
				offsetX = 1;
				width = 55;
				height = 60;
				// This points at the last flag index. If flagPositions is empty the stored value
				// is -1.
				parameters.Add(Globals.flagPositions.Count - 1);
				parameters.Add(1);
				parameters.Add(1);
				break;							
			case 47:
				// rand.Next(0, 14) gives 0 to 13, so activeNr is 914 to 927, which lies inside the
				// mobile-only range checked by isOnTopItem_T2.
				activeNr = rand.Next(0, 14) + 914;
				frameDelay = 3;
				offsetY = -1;
				width = 21;
				height = 23;
				parameters.Add("loop");
				break;		
			case 56:
				activeNr = 896;
				width = 27;
				height = 26;
				frameDelay = 1;
				// rand.Next(1, 40) stores a value from 1 to 39, and cases 6, 58 and 59 draw the
				// same way.
				parameters.Add(rand.Next(1, 40));
				break;								
			case 57:
				activeNr = 878;
				width = 11;
				height = 9;
				frameDelay = 1;
				// This matches the three leading values that item 826 gets in createActiveItem_T1.
				parameters.Add(2);
				parameters.Add(1);
				parameters.Add(1);
				break;															
			case 58:
				activeNr = 897;
				width = 26;
				height = 26;
				frameDelay = 1;
				parameters.Add(rand.Next(1, 40));
				break;
			case 59:
				activeNr = 898;
				width = 20;
				height = 26;
				frameDelay = 1;
				parameters.Add(rand.Next(1, 40));
				break;						
		    case 101:
		    	// Wall codes 101 and 102 create no real item: they only add to the shared counter
		    	// and fall through to a default item with activeNr 0. Calling this twice for one
		    	// tile counts that wall twice.
		    	mAI_tempWallNumber++;
		        break;
		    case 102:
		    	mAI_tempWallNumber++;
		        break;
	    }
	    // Every case, including the unmatched ones, reaches this block and gets frameCount 0 and
	    // the location given by the row and column.
	    ActiveItem tempActiveItem = new ActiveItem();
		tempActiveItem.mobile = mobile;
		tempActiveItem.activeNr = activeNr;
		tempActiveItem.reload = reload;
		tempActiveItem.frameDelay = frameDelay;
		tempActiveItem.frameCount = 0;
		tempActiveItem.offsetX = offsetX;
		tempActiveItem.offsetY = offsetY;
		tempActiveItem.width = width;
		tempActiveItem.height = height;
		tempActiveItem.parameters = parameters;
		tempActiveItem.location = loc;    	
		return tempActiveItem;
	}

}
