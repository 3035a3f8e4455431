/*
 * Builds ActiveItem records, which describe animated or moving level objects, for towers two to
 * seven from numeric item codes. convertItemToActiveItem_Tn turns a map item code at a grid cell
 * into an active item. createActiveItem_Tn builds one from a position and a code that is already
 * an active number. Both kinds of builder start from local defaults, override them per code, and
 * copy the result into a new ActiveItem whose frameCount is zero. isOnTopItem_Tn tests whether an
 * active item belongs to a top group. The methods for towers three to six return null or false for
 * every input.
 */
using ApprenticeCore;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MainGame : MonoBehaviour
{
	// Toolbox
    public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();

    /// <summary>
    /// One shared generator, so every random variant, offset and phase in these builders draws from
    /// the same sequence.
    /// </summary>
    public System.Random rand = new System.Random();

/// <summary>
/// Builds a tower-2 active item. Most codes take pixel coordinates in locX/locY, but the 907–913
/// range takes tile column and row instead. An unknown code still returns an item.
/// </summary>
public ActiveItem createActiveItem_T2(decimal locX, decimal locY, int itemNr)
    {
        // These defaults are what an unmatched code gets back: not mobile, activeNr 0, reload
        // true, frameDelay 4, and null parameters and location.
        bool mobile = false;
		int activeNr = 0;
		bool reload = true;
		int frameDelay = 4; // image change speed
        decimal offsetX = 0;
        decimal offsetY = 0;
		int width = 0;
		int height = 0;
		IList<object> parameters = null; // for image
		IList<decimal> location = null; // tile or picture
        int colNr, rowNr;

        if (itemNr == 630)
        { // Target, right - "Finish Area"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 0;
            width = 10;
            height = 14;
            // The right-facing target is drawn 15 pixels right of and 6 above the given point, and
            // the left-facing one 15 pixels to the left.
            offsetX = locX + 15;
            offsetY = locY - 6;
            // The grid cell comes from truncating pixel position over tileH. tileH is used for
            // both axes, so with tileH 20, point (45, 61) lands in column 2, row 3.
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr == 632)
        { // Target, left - "Finish Area"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 0;
            width = 10;
            height = 14;
            offsetX = locX - 15;
            offsetY = locY - 6;
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr == 714)
        { // Meteor1
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 2; // meteor speed
            width = 17;
            height = 17;
            offsetX = locX;
            offsetY = locY;
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr == 878)
        { // Support
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 1;
            width = 11;
            height = 9;
            offsetX = locX;
            offsetY = locY;
            // The list is 2, 1, 1 followed by the creation point, so the item keeps its starting
            // position alongside its frame state.
            parameters = new List<object>() { 2, 1, 1, locX, locY };
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr >= 907 && itemNr <= 911)
        { // Radioactive etc. background - "Radioactive Background"
            mobile = true;
            activeNr = itemNr;
            reload = false;
			frameDelay = 0;
            width = 23;
            height = 13;
            // Here locX/locY are tile indices, so the pixel position is derived. Y is flipped
            // against LDlevelHeight. With tileH 20 and LDlevelHeight 10, tile (4, 3) gives offsetX
            // 5*20+15 = 115 and offsetY 7*20+5 = 145.
            offsetX = (locX + 1) * ApprenticeCore.Globals.tileH + 15;
            offsetY = (ApprenticeCore.Globals.LDlevelHeight - locY) * ApprenticeCore.Globals.tileH + 5;
			parameters = new List<object>() { 0 };
            // The input is already a tile index, so it is truncated directly rather than divided
            // by tileH.
            colNr = (int)locX;
            rowNr = (int)locY;
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr >= 912 && itemNr <= 913)
        { // Radioactive etc. collapsing background - "Collapsing Background"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 0;
            width = 22;
            height = 13;
            offsetX = (locX + 1) * ApprenticeCore.Globals.tileH + 15;
            offsetY = (ApprenticeCore.Globals.LDlevelHeight - locY) * ApprenticeCore.Globals.tileH + 5;
            parameters = new List<object>() { 0 };
            colNr = (int)locX;
            rowNr = (int)locY;
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr == 914)
        { // Radioactive pool - "Water 1"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 1;
            width = 21;
            height = 23;
            offsetX = locX;
            // rand.Next(1,4) yields 1 to 3, so each pool is shifted vertically by -10, 0 or +10
            // pixels.
            offsetY = locY + rand.Next(1,4)*10 - 20;
            parameters = new List<object>() { "single" };
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr == 931)
        { // Landing pad - "Landing Pad"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 3;
            width = 41;
            height = 13;
            offsetX = locX;
            // The pad sprite is raised 23 pixels above the given point.
            offsetY = locY - 23;
            parameters = new List<object>() { 0 };
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else { Debug.Log("createActiveItem_T2: " + itemNr); }

        // frameCount always starts at zero, so every animation begins from its first frame.
        return new ActiveItem
        {
            mobile = mobile,
            activeNr = activeNr,
            reload = reload,
            frameDelay = frameDelay,
            frameCount = 0,
            offsetX = offsetX,
            offsetY = offsetY,
            width = width,
            height = height,
            parameters = parameters,
            location = location
        };
    }

    /// <summary>
    /// For towers three to six these three methods return false or null for any argument, so
    /// callers get no active items from them.
    /// </summary>
    public bool isOnTopItem_T3(ActiveItem activeItem)
    {
        return false;
    }

    public ActiveItem convertItemToActiveItem_T3(int itemNr, int rowNr, int colNr)
    {
        return null;
	}

public ActiveItem createActiveItem_T3(decimal locX, decimal locY, int itemNr)
    {
        return null;
	}

    public bool isOnTopItem_T4(ActiveItem activeItem)
    {
        return false;
    }

    public ActiveItem convertItemToActiveItem_T4(int itemNr, int rowNr, int colNr)
    {
        return null;
    }

    public ActiveItem createActiveItem_T4(decimal locX, decimal locY, int itemNr)
    {
        return null;
    }

    public bool isOnTopItem_T5(ActiveItem activeItem)
    {
        return false;
    }

    public ActiveItem convertItemToActiveItem_T5(int itemNr, int rowNr, int colNr)
    {
        return null;
    }

    public ActiveItem createActiveItem_T5(decimal locX, decimal locY, int itemNr)
    {
        return null;
    }

    public bool isOnTopItem_T6(ActiveItem activeItem)
    {
        return false;
    }

    public ActiveItem convertItemToActiveItem_T6(int itemNr, int rowNr, int colNr)
    {
        return null;
    }

    public ActiveItem createActiveItem_T6(decimal locX, decimal locY, int itemNr)
    {
        return null;
    }

    public bool isOnTopItem_T7(ActiveItem activeItem)
    { // kratky out
        // An item counts as on top only if its active number is in 668–682 and it is mobile.
        // createActiveItem_T7 builds 668 as mobile, while 683–687 fall outside this range.
        int itemNr = activeItem.activeNr;
        bool mobile = activeItem.mobile;
        if (itemNr >= 668 && itemNr <= 682 && mobile == true)
        { // kratky out
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a tower-7 map code at a grid cell to an active item. Unlike the create methods,
    /// location is always set and parameters is never null. An unmatched code yields activeNr 0
    /// with the defaults.
    /// </summary>
    public ActiveItem convertItemToActiveItem_T7(int itemNr, int rowNr, int colNr)
    {
        bool mobile = false;
        int activeNr = 0;
        bool reload = true;
        int frameDelay = 4;
        int offsetX = 0;
        int offsetY = 0;
        int width = 0;
        int height = 0;
        IList<object> parameters = new List<object>();
        IList<decimal> location = new List<decimal> { colNr, rowNr };
        switch (itemNr)
        {
            case 1: case 2:
                activeNr = 713; frameDelay = 1; width = 22; height = 21;
                // Every flag position equal to this cell appends its index and a 0. With no match
                // the list stays empty, and duplicates in flagPositions would append several
                // pairs.
                for (int flag = 0; flag < ApprenticeCore.Globals.flagPositions.Count; flag++)
                {
                    if (ApprenticeCore.Globals.flagPositions[flag][0] == colNr && ApprenticeCore.Globals.flagPositions[flag][1] == rowNr)
                    {
                        parameters.Add(flag);
                        parameters.Add(0);
                    }
                }
                break;
            case 5:
                activeNr = 708; frameDelay = 0; width = 32; height = 14; offsetX = -6; offsetY = 6;
                parameters.Add(0);
                parameters.Add(0);
                break;
            case 6:
                // rand.Next(0, 8) gives 0 to 7, so the variant is 654–661. The parameter is a
                // random 1–39, likely staggering the animation between copies.
                activeNr = rand.Next(0, 8) + 654; frameDelay = 0; offsetX = 5; width = 30; height = 30;
                parameters.Add(rand.Next(1, 40));
                break;
            case 7:
                // The variant cycles through 646–653 by row. Row 10, for example, gives 10 % 8 =
                // 2, so activeNr is 648.
                activeNr = rowNr % 8 + 646; frameDelay = 2; width = 17; height = 16;
                break;
            case 16: case 17: case 18: case 19:
                // The random variant is 704, 705 or 706. The mAI_pathNumber counter is incremented
                // before use, so each such item gets a new path number as its first parameter.
                activeNr = rand.Next(0, 3) + 704;
				mobile = true;
				frameDelay = 0;
				mAI_pathNumber++;
                parameters.Add(mAI_pathNumber);
                parameters.Add(0);
                parameters.Add(0);
                parameters.Add(0);
                parameters.Add(1);
                break;
            case 20:
                activeNr = 663; frameDelay = 1; offsetX = 2; width = 24; height = 24;
                parameters.Add(rand.Next(1, 40));
                break;
            case 21:
                activeNr = 664; frameDelay = 1; offsetX = 2; width = 24; height = 24;
                parameters.Add(rand.Next(1, 40));
                break;
            case 22:
                activeNr = 665; frameDelay = 0; offsetX = 2; width = 24; height = 24;
                parameters.Add(rand.Next(1, 40));
                break;
            case 23:
                activeNr = 666; frameDelay = 1; offsetX = 2; width = 24; height = 24;
                parameters.Add(rand.Next(1, 40));
                break;
            case 24:
                activeNr = 667; frameDelay = 1; offsetX = 2; width = 24; height = 24;
                parameters.Add(rand.Next(1, 40));
                break;

            // These four directional items keep the default frameDelay 4 and zero width and
            // height; only the active number and drawing offset differ.
            case 25: //down right
                activeNr = 688; offsetX = 14; offsetY = -2;
                parameters.Add(1);
                break;
            case 26: //down left
                activeNr = 696; offsetX = 13; offsetY = -2;
                parameters.Add(1);
                break;
            case 27: //up right
                activeNr = 692; offsetX = 13; offsetY = -7;
                parameters.Add(1);
                break;
            case 28: //up left
                activeNr = 700; offsetX = 12; offsetY = -7;
                parameters.Add(1);
                break;
            case 29: // chameleon
                // The width spans twice the movie width, so the item covers more than one screen
                // across.
                activeNr = 718; reload = false; frameDelay = 0; offsetX = 0; offsetY = 0; width = ApprenticeCore.Globals.movieWidth * 2; height = 20;
                // Stores the index of the last flag position. If flagPositions is empty this is
                // -1.
                parameters.Add(ApprenticeCore.Globals.flagPositions.Count - 1);
                parameters.Add(1);
                parameters.Add(1);
                break;}
        // offsetX and offsetY are ints here and become the decimal fields of ActiveItem by
        // implicit conversion.
        return new ApprenticeCore.ActiveItem
        {
            mobile = mobile,
            activeNr = activeNr,
            reload = reload,
            frameDelay = frameDelay,
            frameCount = 0,
            offsetX = offsetX,
            offsetY = offsetY,
            width = width,
            height = height,
            parameters = parameters,
            location = location
        };
    }

    /// <summary>
    /// Builds a tower-7 active item. Code 668 takes pixel coordinates, while 683–687 take tile
    /// column and row and use the same placement as the tower-2 radioactive background.
    /// </summary>
    public ActiveItem createActiveItem_T7(decimal locX, decimal locY, int itemNr)
    {
        bool mobile = false;
        int activeNr = 0;
        bool reload = true;
        int frameDelay = 4; // image change speed
        decimal offsetX = 0;
        decimal offsetY = 0;
        int width = 0;
        int height = 0;
        IList<object> parameters = null; // for image
        IList<decimal> location = null; // tile or picture
        int colNr, rowNr;

        // Apart from its code, this matches the tower-2 radioactive pool without the random
        // vertical shift.
        if (itemNr == 668)
        { // kratky out
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 1;
            width = 21;
            height = 23;
            offsetX = locX;
            offsetY = locY;
            parameters = new List<object>() { "single" };
            colNr = (int)(locX / ApprenticeCore.Globals.tileH);
            rowNr = (int)(locY / ApprenticeCore.Globals.tileH);
            location = new List<decimal> { colNr, rowNr };
        }
        else if (itemNr >= 683 && itemNr <= 687)
        { // email out - "Radioactive Background"
            mobile = true;
            activeNr = itemNr;
            reload = false;
            frameDelay = 0;
            width = 23;
            height = 13;
            offsetX = (locX + 1) * ApprenticeCore.Globals.tileH + 15;
            offsetY = (ApprenticeCore.Globals.LDlevelHeight - locY) * ApprenticeCore.Globals.tileH + 5;
            parameters = new List<object>() { 0 };
            colNr = (int)locX;
            rowNr = (int)locY;
            location = new List<decimal> { colNr, rowNr };
        }
        else { Debug.Log("createActiveItem_T7: " + itemNr); }

        return new ActiveItem
        {
            mobile = mobile,
            activeNr = activeNr,
            reload = reload,
            frameDelay = frameDelay,
            frameCount = 0,
            offsetX = offsetX,
            offsetY = offsetY,
            width = width,
            height = height,
            parameters = parameters,
            location = location
        };
    }
}
