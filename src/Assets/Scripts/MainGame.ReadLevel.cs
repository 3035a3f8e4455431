/*
 * Prepares a level around the read-level frame. The enter handler unpacks the tower and stage
 * files from the library. The exit handler sets sprite channel state, builds the level geometry
 * and jumps to the fade marker. Geometry is built only while Globals.activeFlagID is -1:
 * parseLevelData fills the level grids and rules, parseTileData fills the per-tile segment tables,
 * and the make* methods turn both into platform, wall and moving-platform lists held in fields of
 * the partial class. Moving-platform tracks are traced cell by cell through findNextPoint, which
 * reads code lists that exist only while makeAllMovingPlatforms runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ApprenticeCore;
using static ApprenticeCore.Marvin;

public partial class MainGame : MonoBehaviour
{
    #region "Local Handlers"

    public void InitFrameReadLevel()
    {
        string levelStr = Globals.LDtower.ToString();
        // Tower 7 uses the letter b instead of its number in level file names, so it reads
        // levelb.dat rather than level7.dat; its map file name still uses 7.
        if (Globals.LDtower == 7) { levelStr = "b"; }

        // The cdaNr entry of the tower-stage music table picks which CD audio track file is
        // unpacked for this level.
        Dictionary<String, int> nrMusic = Functions.Sound.getTowerStageMusic();
        // Collects messages from every Extract call; if any are present after all calls, they are
        // shown in txtFeedback joined by CRLF.
        IList<string> errorStr = new List<string>();

        Library.Extract($"level{levelStr}.dat", ref errorStr);
        Library.Extract("track17.cda", ref errorStr);
        Library.Extract($"track{nrMusic["cdaNr"]}.cda", ref errorStr);

        // Tower 7 unpacks its stage map and treas1.dat; other towers unpack
        // map{tower}_{stage}.dat.
        if (levelStr == "b")
        {
            Library.Extract($"map7_{Globals.LDstage}.dat", ref errorStr);
            Library.Extract("treas1.dat", ref errorStr);
        }
        else { Library.Extract($"map{Globals.LDtower}_{Globals.LDstage}.dat", ref errorStr); }
        // Stage 4 of towers below 7 also needs l{tower}_em.dat; parseLevelData gives the same
        // stage a 14-row height and a 300-second limit.
        if (Globals.LDtower < 7 && Globals.LDstage == 4)
        {
            Library.Extract($"l{Globals.LDtower}_em.dat", ref errorStr);
            Library.Extract($"level{levelStr}.dat", ref errorStr);
            Library.Extract($"track{nrMusic["cdaNr"]}.cda", ref errorStr);
        }
        if (errorStr.Count > 0) { Functions.SetText("txtFeedback", string.Join("\r\n", errorStr)); }
    }

    /// <summary>
    /// Sets sprite channel state, builds the level only on the first entry, then on every call
    /// refreshes the status displays, runs boss actions, places Marvin and the active items and
    /// jumps to the fade marker.
    /// </summary>
    public void ExitFrameReadLevel()
    {
        // Channels 2–79, 82–289 and 292–499 are shown at full blend with RemoveGreen, while 80 and
        // 290 between those blocks are hidden.
        int i;

        //Erase blanket
        for (i = 2; i <= 79; i++)
        {
            dctSprite[i].SetVisibility(true);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        dctSprite[80].SetVisibility(false);
        dctSprite[80].SetBlend(100);
        for (i = 82; i <= 289; i++)
        {
            dctSprite[i].SetVisibility(true);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        dctSprite[290].SetVisibility(false);
        dctSprite[290].SetBlend(100);
        for (i = 292; i <= 499; i++)
        {
            dctSprite[i].SetVisibility(true);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        // Marvin's channel is taken from Marvin.Constant.spriteNum rather than a fixed number and
        // is set up like the visible blocks.
        dctSprite[Marvin.Constant.spriteNum].SetVisibility(true);
        dctSprite[Marvin.Constant.spriteNum].SetBlend(100);
        dctSprite[Marvin.Constant.spriteNum].SetShader("RemoveGreen");

        //Erase
        for (i = 503; i <= 710; i++)
        {
            // Channels 503–710 and 712–724 start hidden, with the same blend and shader as the
            // visible blocks.
            dctSprite[i].SetVisibility(false);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        for (i = 712; i <= 724; i++)
        {
            dctSprite[i].SetVisibility(false);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        for (i = 725; i <= 741; i++)
        {
            // Channels 725–741 show only for towers below 7 and 743–753 only for tower 7, so each
            // tower shows one of the two groups.
            dctSprite[i].SetVisibility(Globals.LDtower < 7);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        //Level F
        for (i = 743; i <= 753; i++)
        {
            dctSprite[i].SetVisibility(Globals.LDtower == 7);
            dctSprite[i].SetBlend(100);
            dctSprite[i].SetShader("RemoveGreen");
        }
        // Runs after the loop, so channel 743 ends with RemoveBlack while 744–753 keep
        // RemoveGreen.
        dctSprite[743].SetShader("RemoveBlack");
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
        dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100); dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1);

        // -1 marks a level whose geometry is not built yet. parseLevelData must come first because
        // the make* methods read the height and grids it sets, and parseTileData must precede the
        // platform and wall builders that read the TD tables. On later calls the geometry is kept
        // and only the frame counter is reset.
        if (Globals.activeFlagID == -1)
        {
            parseLevelData();
            Globals.activeFlagID = 0;
            parseTileData();
            makeAllPlatforms();
            makeAllWalls();
            makeAllMovingPlatforms();
            makeAllTempWalls();
            makeAllObstacles();
            initStatusbar();
            // saveNrSeconds runs only on the first build, while loadNrSeconds below runs on every
            // call.
            saveNrSeconds();
        }
        else
        {
            Globals.levelFrameCount = 0;
        }
        showPoints();
        showLives();
        showKeys();
        showCoins();
        showTime();
        showMagic();
        doBossActions();
        findMarvinStart();
        makeActiveItems();
        loadNrSeconds();

        Functions.GotoFrame(Constants.Marker.Fade);
    }

    /// <summary>
    /// Reads level text entry 60 + 10 × tower + stage (tower 3 stage 2 reads entry 92), sets the
    /// rule flags for the tower and splits the text on ';' into the background, tile and item
    /// grids.
    /// </summary>
    public void parseLevelData()
    {
        string tmpStr = Library.GetTextFromLib(60 + 10 * Globals.LDtower + Globals.LDstage, 10);
        //Alle standaard levels
        Globals.LDlevelHeight = 200;
        Globals.LDtimeLimit = 600; //seconden
        Globals.LDslippery = false;
        Globals.LDgravity = true;
        Globals.LDfly = false;
        Globals.LDloseKey = true;
        //Overrule standaard settings for special levels
        if (Globals.LDtower < 7 && Globals.LDstage == 4)
        {
            // Stage 4 of towers below 7 is a short level: 14 rows and 300 seconds instead of 200
            // rows and 600.
            Globals.LDlevelHeight = 14;
            Globals.LDtimeLimit = 300; //seconden
        }
        if (Globals.LDtower == 1)
        {
            //Nothin special
        }
        else if (Globals.LDtower == 2)
        {
            Globals.LDgravity = false;
        }
        else if (Globals.LDtower == 3)
        {
            Globals.LDloseKey = false;
        }
        else if (Globals.LDtower == 4)
        {
            Globals.LDslippery = true;
        }
        else if (Globals.LDtower == 5)
        {
            //Nothin special
        }
        else if (Globals.LDtower == 6)
        {
            Globals.LDfly = true;
        }
        else if (Globals.LDtower == 7)
        {
            // Tower 7 keeps the 200-row default height, since the stage-4 override only applies
            // below tower 7, but has just 60 seconds.
            Globals.LDtimeLimit = 60; //seconden
        }


        // Only the first three ';' sections are read; readDataArray puts one row of zeros in front
        // of each grid, so row 0 of LDtiles and LDitems is empty.
        string[] levelArray = tmpStr.Split(';');
        Globals.LDbackground = readDataArray(levelArray[0], Globals.nrBackgroundH);
        Globals.LDtiles = readDataArray(levelArray[1], Globals.nrTilesH);
        Globals.LDitems = readDataArray(levelArray[2], Globals.nrTilesH);
    }

    /// <summary>
    /// Reads text entry 250 + tower (tower 2 reads 252); its five ';' sections give, for each tile
    /// type, the start X, start Y, end X, end Y and a type code of every segment, indexed [tileNr -
    /// 1][segment].
    /// </summary>
    public void parseTileData()
    {
        string[] tmpArray = Library.GetTextFromLib(250 + Globals.LDtower, 1).Split(';');

        Globals.TDstartX = readData2DArray(tmpArray[0]);
        Globals.TDstartY = readData2DArray(tmpArray[1]);
        Globals.TDendX = readData2DArray(tmpArray[2]);
        Globals.TDendY = readData2DArray(tmpArray[3]);
        Globals.TDplatCeil = readData2DArray(tmpArray[4]);
    }

    /// <summary>
    /// Takes the comma list between the first '[' and the first ']' and returns bufferSize zeros
    /// followed by the parsed values, so "x[3,4]" with bufferSize 2 gives 0, 0, 3, 4. int.Parse
    /// throws on an empty or non-numeric item, so "[]" fails.
    /// </summary>
    public IList<int> readDataArray(string data, int bufferSize)
    {
        int startPos = data.IndexOf('[') + 1;
        int endPos = data.IndexOf(']');
        string subData = data.Substring(startPos, endPos - startPos);
        IList<int> resultArray = new List<int>();
        for (int loop = 0; loop < bufferSize; loop++)
        {
            resultArray.Add(0);
        }

        IList<int> tmpArray = subData.Split(',').Select(int.Parse).ToList();
        for (int loop = 0; loop <= tmpArray.Count - 1; loop++)
        {
            resultArray.Add(tmpArray[loop]);
        }


        return resultArray;
    }

    /// <summary>
    /// Turns nested text such as "[[1,2],[3]]" into rows. The first loop steps past the outer '[';
    /// the second tracks bracket depth, gathers digits, '-' and '.' into a token, parses it with
    /// Parser.ParseInt and appends it to the current row. Commas at depth 0 and any other
    /// characters are ignored, so in the example the inner lists become rows [1,2] and [3].
    /// </summary>
    public IList<IList<int>> readData2DArray(string data)
    {
        int startPos = data.IndexOf('[');
        int endPos = data.LastIndexOf(']') + 1;
        string subData = data.Substring(startPos, endPos - startPos);
        IList<IList<int>> resultArray = new List<IList<int>>();
        IList<int> tmpArray = new List<int>();
        IList<char> checkChar = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '-', '.' };
        int loop = 0;
        char tmpChar = '~';
        while (tmpChar != '[' && loop < subData.Length)
        {
            tmpChar = subData[loop];
            loop++;
        }
        tmpChar = '~';
        string tmpStr = "";
        int innerLoop = 0;
        // Scanning stops at a ';' or at the end of the text.
        while (tmpChar != ';' && loop < subData.Length)
        {
            tmpChar = subData[loop];
            if (tmpChar == '[') { innerLoop++; }
            if (tmpChar == ']') { innerLoop--; }
            // A ']' always ends a token and closes the current row, but a ',' ends a token only
            // inside an inner list, where depth is above 0.
            if (tmpChar == ']' | (tmpChar == ',' & innerLoop > 0))
            {
                int tmpValue = Parser.ParseInt(tmpStr);
                tmpStr = "";
                tmpArray.Add(tmpValue);
                if (tmpChar == ']')
                {
                    resultArray.Add(tmpArray);
                    tmpArray = new List<int>();
                }
            }
            else if (checkChar.Contains(tmpChar))
            {
                tmpStr += tmpChar;
            }

            loop++;
        }

        return resultArray;
    }

    /// <summary>
    /// Builds platformList entries [startX, startY, endX, endY, type] from every horizontal segment
    /// (type 0 or 1, startX &lt; endX) of each non-empty tile, offset to the tile's place in the
    /// level.
    /// </summary>
    public void makeAllPlatforms()
    {
        platformList = new List<IList<int>>();
        // The first entry is a fixed floor at y 5 reaching 20 pixels past both screen edges, with
        // type 1.
        IList<int> tmpArray = new List<int> { -20, 5, Globals.movieWidth + 20, 5, 1 };
        platformList.Add(tmpArray);
        for (int loop = 0; loop < Globals.LDlevelHeight; loop++)
        {
            // y falls as the row index rises: with height 14, row 0 is at 14 × tileH - 15 and row
            // 13 at tileH - 15. Column 0 starts one tileH in, and tileH serves as both tile width
            // and height.
            int mapY = (Globals.LDlevelHeight - loop) * Globals.tileH - 15;
            for (int innerLoop = 0; innerLoop < Globals.nrTilesH; innerLoop++)
            {
                int mapX = Globals.tileH + innerLoop * Globals.tileH;
                int levelLoc = loop * Globals.nrTilesH + innerLoop;
                int tileNr = Globals.LDtiles[levelLoc];
                if (tileNr > 0)
                {
                    // Tile numbers in LDtiles are 1-based with 0 meaning empty, while the TD
                    // tables are 0-based.
                    tileNr = tileNr - 1;
                    for (int insideLoop = 0; insideLoop < Globals.TDstartX[tileNr].Count; insideLoop++)
                    {
                        // Types 2 and 3 are walls handled by makeAllWalls, and segments with
                        // startX not below endX are skipped here.
                        if (Globals.TDplatCeil[tileNr][insideLoop] == 0 ||
                            Globals.TDplatCeil[tileNr][insideLoop] == 1)
                        {
                            //Platform Horizontaal
                            if (Globals.TDstartX[tileNr][insideLoop] < Globals.TDendX[tileNr][insideLoop])
                            {
                                int newSX = Globals.TDstartX[tileNr][insideLoop] + mapX;
                                int newSY = Globals.TDstartY[tileNr][insideLoop] + mapY;
                                int newEX = Globals.TDendX[tileNr][insideLoop] + mapX;
                                int newEY = Globals.TDendY[tileNr][insideLoop] + mapY;
                                int mainDirection = Globals.TDplatCeil[tileNr][insideLoop]; //0, 1*{P}; 2, 3{W}

                                tmpArray = new List<int> {newSX, newSY, newEX, newEY, mainDirection};
                                platformList.Add(tmpArray);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds wallList entries [x, y1, y2, side], with side 1 or -1, from the two screen-edge
    /// walls, vertical runs in the item grid between a start and an end item code, and vertical
    /// tile segments of type 2 or 3.
    /// </summary>
    public void makeAllWalls()
    {
        wallList = new List<IList<int>>();
        // The edge walls span 0 to LDlevelHeight × tileH; the left one at x tileH has side -1, the
        // right one at movieWidth - tileH - 24 has side 1.
        IList<int> tmpArray = new List<int> { Globals.tileH, 0, Globals.LDlevelHeight * Globals.tileH, -1 };
        wallList.Add(tmpArray);
        tmpArray = new List<int> { Globals.movieWidth - Globals.tileH - 24, 0, Globals.LDlevelHeight * Globals.tileH, 1 };
        wallList.Add(tmpArray);
        int itemIdStart;
        int itemIdEnd;
        // Towers 1, 3, 4 and 5 mark wall runs with item 34 at the start and 33 at the end; the
        // other towers use -1 and -2 as these codes.
        if (Globals.LDtower == 1)
        {
            itemIdStart = 34;
            itemIdEnd = 33;
        }
        else if (Globals.LDtower == 2)
        {
            itemIdStart = -1;
            itemIdEnd = -2;
        }
        else if (Globals.LDtower == 3)
        {
            itemIdStart = 34;
            itemIdEnd = 33;
        }
        else if (Globals.LDtower == 4)
        {
            itemIdStart = 34;
            itemIdEnd = 33;
        }
        else if (Globals.LDtower == 5)
        {
            itemIdStart = 34;
            itemIdEnd = 33;
        }
        else if (Globals.LDtower == 6)
        {
            itemIdStart = -1;
            itemIdEnd = -2;
        }
        else 
        {
            itemIdStart = -1;
            itemIdEnd = -2;
        }
        for (int loop = 0; loop < Globals.LDlevelHeight; loop++)
        {
            int mapY = (Globals.LDlevelHeight - loop) * Globals.tileH - 15;
            for (int innerLoop = 0; innerLoop < Globals.nrTilesH; innerLoop++)
            {
                int mapX = Globals.tileH + innerLoop * Globals.tileH;
                int levelLoc = loop * Globals.nrTilesH + innerLoop;
                int itemNr = Globals.LDitems[levelLoc];
                if (itemNr == itemIdStart)
                {
                    //Muur Verticaal
                    int newEY = mapY + Globals.tileH;
                    int newX = mapX;
                    int newHeight = mapY;
                    int numberOfWidths = Globals.LDitems.Count;
                    // Walks down the item grid one row (nrTilesH cells) at a time until the end
                    // code is found or the next row would pass the end of LDitems, lowering
                    // newHeight by one tileH per step. A start code in row 5 and an end code in
                    // row 8 take three steps, giving mapY - 3 × tileH.
                    while (itemNr != itemIdEnd && levelLoc + Globals.nrTilesH < numberOfWidths - 1)
                    {
                        newHeight = newHeight - Globals.tileH;
                        levelLoc = levelLoc + Globals.nrTilesH;
                        itemNr = Globals.LDitems[levelLoc];
                    }

                    // Each run gives two walls facing opposite ways, one on each side of the tile
                    // column, spanning newHeight to mapY + tileH.
                    tmpArray = new List<int> {newX, newHeight, newEY, 1};
                    wallList.Add(tmpArray);
                    tmpArray = new List<int> {newX + Globals.tileH, newHeight, newEY, -1};
                    wallList.Add(tmpArray);
                }
            }
        }

        for (int loop = 0; loop < Globals.LDlevelHeight; loop++)
        {
            int mapY = (Globals.LDlevelHeight - loop) * Globals.tileH - 15;
            for (int innerLoop = 0; innerLoop < Globals.nrTilesH; innerLoop++)
            {
                int mapX = Globals.tileH + innerLoop * Globals.tileH;
                int levelLoc = loop * Globals.nrTilesH + innerLoop;
                int tileNr = Globals.LDtiles[levelLoc];
                if (tileNr > 0)
                {
                    tileNr = tileNr - 1;
                    for (int insideLoop = 0; insideLoop < Globals.TDstartX[tileNr].Count; insideLoop++)
                    {
                        if (Globals.TDplatCeil[tileNr][insideLoop] == 2 ||
                            Globals.TDplatCeil[tileNr][insideLoop] == 3)
                        {
                            // Only segments with equal start and end X are vertical; type 2 adds a
                            // side-1 wall at the segment's x, type 3 a side -1 wall one tileH to
                            // its right.
                            if (Globals.TDstartX[tileNr][insideLoop] == Globals.TDendX[tileNr][insideLoop])
                            {
                                //Platform Verticaal
                                int newSY = mapY + Globals.TDstartY[tileNr][insideLoop];
                                int newEY = mapY + Globals.TDendY[tileNr][insideLoop];
                                int newX = mapX + Globals.TDstartX[tileNr][insideLoop];
                                int mainDirection = Globals.TDplatCeil[tileNr][insideLoop];
                                if (mainDirection == 2)
                                {
                                    tmpArray = new List<int> {newX, newSY, newEY, 1};
                                    wallList.Add(tmpArray);
                                }

                                if (mainDirection == 3)
                                {
                                    tmpArray = new List<int> {newX + Globals.tileH, newSY, newEY, -1};
                                    wallList.Add(tmpArray);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For every start item in the grid, traces its track through findNextPoint and stores the
    /// visited cells in movingPlatformPointsList, with a five-value state entry at the same index
    /// in movingPlatformList.
    /// </summary>
    public void makeAllMovingPlatforms()
    {
        movingPlatformPointsList = new List<IList<IList<int>>>();
        movingPlatformList = new List<IList<decimal>>();
        codesStart = new List<int>();
        codesDir = new List<IList<int>>();
        codesPath = new List<int>();
        // Towers 1, 3 and 7 have moving platforms: start codes 16–19 give the first step as {dX,
        // dY} at the same index, and code 15 marks track cells. Other towers leave the lists
        // empty, so the grid scan is skipped.
        if (Globals.LDtower == 1)
        {
            codesStart = new List<int> {16, 17, 18, 19};
            //                                  RechtsB,  OmhoogC,  LinksK,  OmlaagG
            codesDir = new List<IList<int>>
            {
                new List<int> {-1, 0}, new List<int> {0, -1}, new List<int> {0, 1}, new List<int> {1, 0}
            };
            codesPath = new List<int> {15};
        }
        else if (Globals.LDtower == 2)
        {
            codesStart = new List<int>(); //Leeg
            codesDir = new List<IList<int>>(); //Leeg
            codesPath = new List<int>(); //Leeg
        }
        else if (Globals.LDtower == 3)
        {
            codesStart = new List<int> {16, 17, 18, 19};
            //                                  RechtsB   OmhoogC    LinksK   OmlaagG
            codesDir = new List<IList<int>>
            {
                new List<int> {-1, 0}, new List<int> {0, -1}, new List<int> {0, 1}, new List<int> {1, 0}
            };
            codesPath = new List<int> {15};
        }
        else if (Globals.LDtower == 4)
        {
            codesStart = new List<int>(); //Leeg
            codesDir = new List<IList<int>>(); //Leeg
            codesPath = new List<int>(); //Leeg
        }
        else if (Globals.LDtower == 5)
        {
            codesStart = new List<int>(); //Leeg
            codesDir = new List<IList<int>>(); //Leeg
            codesPath = new List<int>(); //Leeg
        }
        else if (Globals.LDtower == 6)
        {
            codesStart = new List<int>(); //Leeg
            codesDir = new List<IList<int>>(); //Leeg
            codesPath = new List<int>(); //Leeg
        }
        else if (Globals.LDtower == 7)
        {
            codesStart = new List<int> {16, 17, 18, 19};
            //                                  RechtsB   OmhoogC    LinksK   OmlaagG
            codesDir = new List<IList<int>>
            {
                new List<int> {-1, 0}, new List<int> {0, -1}, new List<int> {0, 1}, new List<int> {1, 0}
            };
            codesPath = new List<int> {15};
        }

        if (codesStart.Count > 0)
        {
            for (int loop = 0; loop < Globals.LDlevelHeight; loop++)
            {
                for (int innerLoop = 0; innerLoop < Globals.nrTilesH; innerLoop++)
                {
                    int levelLoc = loop * Globals.nrTilesH + innerLoop;
                    int itemNr = Globals.LDitems[levelLoc];
                    int startCodeIndex = codesStart.IndexOf(itemNr);
                    if (startCodeIndex >= 0)
                    {
                        int iX = codesDir[startCodeIndex][0];
                        int iY = codesDir[startCodeIndex][1];
                        bool newPath = true;
                        int countMove = 0;
                        int countTiles = 1;
                        int fPosX = innerLoop;
                        int fPosY = loop;
                        string curStart = fPosX + "," + fPosY;
                        string prevStart = curStart;
                        int countPoints = 1;
                        IList<IList<int>> tmpPointsList = new List<IList<int>>();
                        // Points are stored as {column, LDlevelHeight - row}, so a point's y rises
                        // as its row index falls.
                        IList<int> tmpArray = new List<int> {fPosX, Globals.LDlevelHeight - fPosY};
                        tmpPointsList.Add(tmpArray);
                        // Tracing stops at one of three endings: two turns and a third arrival at
                        // the start, three turns and a second arrival, or no turns and a second
                        // arrival. countTiles starts at 1 for the start cell itself.
                        while (!(countMove == 2 && countTiles == 3) &&
                               !(countMove == 3 && countTiles == 2) &&
                               !(countMove == 0 && countTiles == 2))                        
                        {
                            IList<object> tmpReturn = findNextPoint(fPosX, fPosY, iX, iY, newPath);
                            iX = (int)tmpReturn[0];
                            iY = (int)tmpReturn[1];
                            newPath = (bool)tmpReturn[2];
                            bool extraSpots = (bool)tmpReturn[3];
                            // On a turn countMove rises by one, or by two when the previous cell
                            // was the start cell, and two points are added. For a step of ±1, iX /
                            // 5 and iY / 5 truncate to 0, so both added points equal the current
                            // cell.
                            if (extraSpots)
                            {
                                countMove = countMove + 1;
                                if (prevStart == curStart)
                                {
                                    countMove = countMove + 1;
                                } //Eind en begin 1 object

                                tmpArray = new List<int> {fPosX - (int)((decimal)iX / new decimal(5)),
                                    Globals.LDlevelHeight - fPosY + (int)((decimal)iY / new decimal(5))};
                                tmpPointsList.Add(tmpArray);
                                countPoints = countPoints + 1;
                                tmpArray = new List<int> {fPosX, Globals.LDlevelHeight - fPosY};
                                tmpPointsList.Add(tmpArray);
                                countPoints = countPoints + 1;
                            }

                            fPosX = fPosX + iX;
                            fPosY = fPosY + iY;
                            // countPoints matches tmpPointsList.Count: it starts at 1 and grows by
                            // one per step and by two per turn, so the removals below take points
                            // off the end.
                            countPoints = countPoints + 1;
                            string curPos = fPosX + "," + fPosY;
                            tmpArray = new List<int> {fPosX , Globals.LDlevelHeight - fPosY};
                            tmpPointsList.Add(tmpArray);
                            if (curPos == curStart)
                            {
                                countTiles = countTiles + 1;
                            }

                            prevStart = curPos;
                        }

                        // The last point is back on the start cell and is dropped; in the
                        // three-turn ending the point before it is dropped as well.
                        if (countMove == 2 && countTiles == 3)
                        {
                            tmpPointsList.RemoveAt(countPoints - 1);
                        }
                        else if (countMove == 3 && countTiles == 2)
                        {
                            tmpPointsList.RemoveAt(countPoints - 1);
                            tmpPointsList.RemoveAt(countPoints - 2);
                        }
                        else if (countMove == 0 && countTiles == 2)
                        {
                            tmpPointsList.RemoveAt(countPoints - 1);
                        }
                        movingPlatformPointsList.Add(tmpPointsList);

                        int statsX = 0;
                        int statsY = 0;
                        int changeSX = 0;
                        int changeSY = 0;
                        int direction = 1;
                        // Every platform starts with zeroed stats and change values and direction
                        // 1.
                        movingPlatformList.Add(new List<decimal> {statsX, statsY, changeSX, changeSY, direction});
                    }
                }
            }
        }

        // findNextPoint reads codesStart and codesPath, so it can only be called while this method
        // runs.
        codesStart = null;
        codesDir = null;
        codesPath = null;
    }

    /// <summary>
    /// Checks the cell at (x + dX, y + dY); if it holds a start or track code, returns {dX, dY,
    /// false, extraSpot}, otherwise asks getNextdXdY for the next direction, given the original and
    /// current dX and dY. A new path gets nine tries (maxLoop 8, inclusive), a continuing one six,
    /// and an exception is thrown if none fits. extraSpot is what the last getNextdXdY call
    /// returned, so it is false when the first direction fits.
    /// </summary>
    public IList<object> findNextPoint(int x, int y, int dX, int dY, bool newPath)
    {
        int tmpDX = dX;
        int tmpDY = dY;
        bool extraSpot = false;
        int maxLoop = 5;
        if (newPath) { maxLoop = 8; } 

        for (int loop = 0; loop <= maxLoop; loop++)
        {
            int tmpTile = Globals.LDitems[(y + dY) * Globals.nrTilesH + (x + dX)];
            if (codesStart.IndexOf(tmpTile) >= 0 || codesPath.IndexOf(tmpTile) >= 0)
            {
                newPath = false;
                return new List<object> {dX, dY, newPath, extraSpot};
            }

            IList<object> tmpDXDY = getNextdXdY(tmpDX, tmpDY, dX, dY, newPath);
            dX = (int)tmpDXDY[0];
            dY = (int)tmpDXDY[1];
            extraSpot = (bool)tmpDXDY[2];
        }

        throw new Exception("Unreachable code reached: findNextPoint");
    }

    #endregion "Local Handlers"
}
