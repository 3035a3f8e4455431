/*
 * Per-asset extraction options and the sprite numbers of doors and sludgers. OptionalActions
 * always creates its DoorData, SludgerData and active-color dictionary, while ConcatData,
 * LstIgnore and LstResize stay null unless a constructor passes them in, so readers must check for
 * null. DoorData and SludgerData store sprite numbers that start at -1 and answer whether a given
 * sprite number is one of theirs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{

public class OptionalActions
{
    /// <summary>
    /// Starts at -1; no constructor here sets it.
    /// </summary>
    public int WallNumber = -1;
    public DoorData DoorData = new DoorData();
    public SludgerData SludgerData = new SludgerData();
    public IList<SpriteConcatenationData> ConcatData;
    public IList<bool> LstIgnore;
    public IList<ImgResize> LstResize;
    public Dictionary<int, IList<ActiveColor>> DctLstActiveColors = new Dictionary<int, IList<ActiveColor>>();
    

    public OptionalActions() { }
    public OptionalActions(IList<SpriteConcatenationData> concatData)
    {
        ConcatData = concatData;
    }
	public OptionalActions(IList<ImgResize> lstResize)
	{
		LstResize = lstResize;
	}


    public OptionalActions(IList<bool> lstIgnore)
    {
        LstIgnore = lstIgnore;
    }

	public OptionalActions(IList<bool> lstIgnore, IList<ImgResize> lstResize)
	{
		LstIgnore = lstIgnore;
		LstResize = lstResize;
	}

	public OptionalActions(IList<SpriteConcatenationData> concatData, IList<bool> lstIgnore)
	{
		ConcatData = concatData;
		LstIgnore = lstIgnore;
	}

	public OptionalActions(IList<SpriteConcatenationData> concatData, IList<bool> lstIgnore, IList<ImgResize> lstResize)
	{
		ConcatData = concatData;
		LstIgnore = lstIgnore;
		LstResize = lstResize;
	}
}

public class DoorData
{
    public int DoorNumber;
    public int KeyNumber1;
    public int KeyNumber2;
    public int KeyNumber3;
    public int KeyNumber4;
    public SpriteInfo DoorSpriteInfo;

    public DoorData()
    {
        DoorNumber = -1;
        KeyNumber1 = -1;
        KeyNumber2 = -1;
        KeyNumber3 = -1;
        KeyNumber4 = -1;
    }

    public DoorData(int doorNr, int key1, int key2, int key3, int key4)
    {
        DoorNumber = doorNr;
        KeyNumber1 = key1;
        KeyNumber2 = key2;
        KeyNumber3 = key3;
        KeyNumber4 = key4;
    }

    /// <summary>
    /// A default DoorData has all five numbers at -1, so IsDoorSprite(-1) returns true.
    /// </summary>
    public bool IsDoorSprite(int spriteNumber)
    {
        if (spriteNumber == DoorNumber)
            return true;

        if (spriteNumber == KeyNumber1)
            return true;

        if (spriteNumber == KeyNumber2)
            return true;

        if (spriteNumber == KeyNumber3)
            return true;

        if (spriteNumber == KeyNumber4)
            return true;

        return false;
    }
}

public class SludgerData
{
    public int SludgerBaseNumber;
    public IList<int> LstSludgerFrameNumber;
    public IList<SpriteInfo> LstSludgerFrameSpriteInfo;

    /// <summary>
    /// This constructor leaves LstSludgerFrameSpriteInfo null; only the nine-argument one fills it.
    /// </summary>
    public SludgerData()
    {
        SludgerBaseNumber = -1;
        LstSludgerFrameNumber = new List<int>(8) { -1, -1, -1, -1, -1, -1, -1, -1 };
    }

    public SludgerData(int sludgerBaseNumber, int sludgerFrame1Number, int sludgerFrame2Number, int sludgerFrame3Number,
                                  int sludgerFrame4Number, int sludgerFrame5Number, int sludgerFrame6Number, int sludgerFrame7Number,
                                  int sludgerFrame8Number)
    {
        SludgerBaseNumber = -1;
        // The collection initializer adds eight entries, so indexes 0 to 7 below exist; the -1
        // values and the -1 base are then overwritten by the arguments.
        LstSludgerFrameNumber = new List<int>(8) { -1, -1, -1, -1, -1, -1, -1, -1 };

        SludgerBaseNumber = sludgerBaseNumber;

        LstSludgerFrameNumber[0] = sludgerFrame1Number;
        LstSludgerFrameNumber[1] = sludgerFrame2Number;
        LstSludgerFrameNumber[2] = sludgerFrame3Number;
        LstSludgerFrameNumber[3] = sludgerFrame4Number;
        LstSludgerFrameNumber[4] = sludgerFrame5Number;
        LstSludgerFrameNumber[5] = sludgerFrame6Number;
        LstSludgerFrameNumber[6] = sludgerFrame7Number;
        LstSludgerFrameNumber[7] = sludgerFrame8Number;

        // One empty SpriteInfo per frame slot, index-aligned with LstSludgerFrameNumber.
        LstSludgerFrameSpriteInfo = new List<SpriteInfo>(8);
        for (int i = 0; i < 8; i++)
        {
            LstSludgerFrameSpriteInfo.Add(new SpriteInfo());
        }
    }

    /// <summary>
    /// Checks the base number and all eight frame numbers; as with DoorData, -1 matches a default
    /// instance.
    /// </summary>
    public bool IsSludgerSprite(int spriteNumber)
    {
        if(spriteNumber == SludgerBaseNumber)
            return true;

        if (LstSludgerFrameNumber.Contains(spriteNumber))
            return true;

        return false;
    }
}
}
