/*
 * Builds the level's collision and start-position data from the flat tile grid in Globals.LDitems,
 * and picks direction steps over the eight neighbouring headings. makeAllTempWalls,
 * makeAllObstacles and findMarvinStart each walk the grid row by row. They turn row i and column j
 * into world coordinates with tileH and fill tempWallList, platformList and Globals.flagPositions.
 * Wall entries are [x, y0, y1, facing] and platform entries are [x0, y0, x1, y1, dir], the same
 * shapes doBossActions appends for the stage-4 layout. getNextdXdY is a lookup table with no
 * shared state, and initStatusbar resets the status bar counters from the level's time limit.
 */
using ApprenticeCore;
using UnityEngine;
using static ApprenticeCore.Marvin;
using System.Collections;
using System.Collections.Generic;

public partial class MainGame : MonoBehaviour
{
	/// <summary>
	/// Returns [nextdX, nextdY, reversed] as boxed objects, so callers must cast each element. With
	/// newPath set, odX/odY are ignored and dX/dY steps one place along the ring (0,-1), (1,-1),
	/// (1,0), (1,1), (0,1), (-1,1), (-1,0), (-1,-1), wrapping back to (0,-1). Otherwise odX/odY is
	/// the starting heading and dX/dY the last one tried. Successive calls try the two diagonal
	/// neighbours of the start, then the two perpendiculars, and finally the opposite heading, the
	/// only result that carries true.
	/// </summary>
	public IList<object> getNextdXdY(int odX, int odY, int dX, int dY, bool newPath)
	{
		if (newPath)
		{
			if (((dX == 0) && (dY == -1)))
			{
				return new List<object>
				{
				1, -1, false
				};
			}
			else
				if (((dX == 1) && (dY == -1)))
			{
				return new List<object>
				{
				1, 0, false
				};
			}
			else
				if (((dX == 1) && (dY == 0)))
			{
				return new List<object>
				{
				1, 1, false
				};
			}
			else
				if (((dX == 1) && (dY == 1)))
			{
				return new List<object>
				{
				0, 1, false
				};
			}
			else
				if (((dX == 0) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 1, false
				};
			}
			else
				if (((dX == -1) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 0, false
				};
			}
			else
				if (((dX == -1) && (dY == 0)))
			{
				return new List<object>
				{
				-1, -1, false
				};
			}
			else
				if (((dX == -1) && (dY == -1)))
			{
				return new List<object>
				{
				0, -1, false
				};
			}
		}
		else
		{
			// Example for starting heading (0,-1): beginning from (0,-1), chained calls yield
			// (-1,-1), (1,-1), (-1,0), (1,0) and finally (0,1) with true. Every odX/odY group
			// below follows the same pattern.
			if (((((odX == 0) && (odY == -1)) && (dX == 0)) && (dY == -1)))
			{
				return new List<object>
				{
				-1, -1, false
				};
			}
			else
				if (((((odX == 0) && (odY == -1)) && (dX == -1)) && (dY == -1)))
			{
				return new List<object>
				{
				1, -1, false
				};
			}
			else
				if (((((odX == 0) && (odY == -1)) && (dX == 1)) && (dY == -1)))
			{
				return new List<object>
				{
				-1, 0, false
				};
			}
			else
				if (((((odX == 0) && (odY == -1)) && (dX == -1)) && (dY == 0)))
			{
				return new List<object>
				{
				1, 0, false
				};
			}
			else
				if (((((odX == 0) && (odY == -1)) && (dX == 1)) && (dY == 0)))
			{
				return new List<object>
				{
				0, 1, true
				};
			}
			else
				if (((((odX == 1) && (odY == -1)) && (dX == 1)) && (dY == -1)))
			{
				return new List<object>
				{
				0, -1, false
				};
			}
			else
				if (((((odX == 1) && (odY == -1)) && (dX == 0)) && (dY == -1)))
			{
				return new List<object>
				{
				1, 0, false
				};
			}
			else
				if (((((odX == 1) && (odY == -1)) && (dX == 1)) && (dY == 0)))
			{
				return new List<object>
				{
				-1, -1, false
				};
			}
			else
				if (((((odX == 1) && (odY == -1)) && (dX == -1)) && (dY == -1)))
			{
				return new List<object>
				{
				1, 1, false
				};
			}
			else
				if (((((odX == 1) && (odY == -1)) && (dX == 1)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 1, true
				};
			}
			else
				if (((((odX == 1) && (odY == 0)) && (dX == 1)) && (dY == 0)))
			{
				return new List<object>
				{
				1, -1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 0)) && (dX == 1)) && (dY == -1)))
			{
				return new List<object>
				{
				1, 1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 0)) && (dX == 1)) && (dY == 1)))
			{
				return new List<object>
				{
				0, -1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 0)) && (dX == 0)) && (dY == -1)))
			{
				return new List<object>
				{
				0, 1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 0)) && (dX == 0)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 0, true
				};
			}
			else
				if (((((odX == 1) && (odY == 1)) && (dX == 1)) && (dY == 1)))
			{
				return new List<object>
				{
				1, 0, false
				};
			}
			else
				if (((((odX == 1) && (odY == 1)) && (dX == 1)) && (dY == 0)))
			{
				return new List<object>
				{
				0, 1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 1)) && (dX == 0)) && (dY == 1)))
			{
				return new List<object>
				{
				1, -1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 1)) && (dX == 1)) && (dY == -1)))
			{
				return new List<object>
				{
				-1, 1, false
				};
			}
			else
				if (((((odX == 1) && (odY == 1)) && (dX == -1)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, -1, true
				};
			}
			else
				if (((((odX == 0) && (odY == 1)) && (dX == 0)) && (dY == 1)))
			{
				return new List<object>
				{
				1, 1, false
				};
			}
			else
				if (((((odX == 0) && (odY == 1)) && (dX == 1)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 1, false
				};
			}
			else
				if (((((odX == 0) && (odY == 1)) && (dX == -1)) && (dY == 1)))
			{
				return new List<object>
				{
				1, 0, false
				};
			}
			else
				if (((((odX == 0) && (odY == 1)) && (dX == 1)) && (dY == 0)))
			{
				return new List<object>
				{
				-1, 0, false
				};
			}
			else
				if (((((odX == 0) && (odY == 1)) && (dX == -1)) && (dY == 0)))
			{
				return new List<object>
				{
				0, -1, true
				};
			}
			else
				if (((((odX == -1) && (odY == 1)) && (dX == -1)) && (dY == 1)))
			{
				return new List<object>
				{
				0, 1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 1)) && (dX == 0)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, 0, false
				};
			}
			else
				if (((((odX == -1) && (odY == 1)) && (dX == -1)) && (dY == 0)))
			{
				return new List<object>
				{
				1, 1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 1)) && (dX == 1)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, -1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 1)) && (dX == -1)) && (dY == -1)))
			{
				return new List<object>
				{
				1, -1, true
				};
			}
			else
				if (((((odX == -1) && (odY == 0)) && (dX == -1)) && (dY == 0)))
			{
				return new List<object>
				{
				-1, 1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 0)) && (dX == -1)) && (dY == 1)))
			{
				return new List<object>
				{
				-1, -1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 0)) && (dX == -1)) && (dY == -1)))
			{
				return new List<object>
				{
				0, 1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 0)) && (dX == 0)) && (dY == 1)))
			{
				return new List<object>
				{
				0, -1, false
				};
			}
			else
				if (((((odX == -1) && (odY == 0)) && (dX == 0)) && (dY == -1)))
			{
				return new List<object>
				{
				1, 0, true
				};
			}
			else
				if (((((odX == -1) && (odY == -1)) && (dX == -1)) && (dY == -1)))
			{
				return new List<object>
				{
				-1, 0, false
				};
			}
			else
				if (((((odX == -1) && (odY == -1)) && (dX == -1)) && (dY == 0)))
			{
				return new List<object>
				{
				0, -1, false
				};
			}
			else
				if (((((odX == -1) && (odY == -1)) && (dX == 0)) && (dY == -1)))
			{
				return new List<object>
				{
				-1, 1, false
				};
			}
			else
				if (((((odX == -1) && (odY == -1)) && (dX == -1)) && (dY == 1)))
			{
				return new List<object>
				{
				1, -1, false
				};
			}
			else
				if (((((odX == -1) && (odY == -1)) && (dX == 1)) && (dY == -1)))
			{
				return new List<object>
				{
				1, 1, true
				};
			}
		}
		// Reached for any combination not listed, such as dX = dY = 0, a non-unit value, or a
		// dX/dY that is already the opposite of odX/odY when newPath is false.
		throw new System.Exception("Unreachable code reached: getNextdXdY");
	}
	
	public void makeAllTempWalls()
	{
		// Rebuilt from scratch on each call, so earlier temporary walls are dropped.
		tempWallList = new List<IList<int>>();
		for (int i = 0; i < Globals.LDlevelHeight; i++)
		{
			// Row 0 gets the largest y, and y falls as the row index grows; with LDlevelHeight 10
			// and tileH 30, row 2 gives (10-2)*30-15 = 225.
			int tmpy = ((Globals.LDlevelHeight - i) * Globals.tileH) - 15;
			for (int j = 0; j < Globals.nrTilesH; j++)
			{
				// Columns also use tileH and start one tile in, so column 3 with tileH 30 gives x
				// = 30+90 = 120.
				int tmpx = Globals.tileH + (j * Globals.tileH);
				// LDitems is read row-major with nrTilesH entries per row.
				int tmpi = Globals.LDitems[(i * Globals.nrTilesH) + j];
				bool tmpMakeWall = false;
				int tmpWallHeight = 0;
				// Only tower 1 produces walls; for any other tower tmpMakeWall stays false and the
				// list stays empty.
				if (Globals.LDtower == 1)
				{
					if (((tmpi >= 21) && (tmpi <= 24)))
					{
						tmpMakeWall = true;
						tmpWallHeight = 54 + Constant.hHeight;
					}
					else
						if (((tmpi == 32)))
					{
						tmpMakeWall = true;
						tmpWallHeight = 60 + Constant.hHeight;
					}
				}
				if (tmpMakeWall)
				{
					// The wall runs from half a tile below the row's y up by tmpWallHeight; with y
					// 225, tileH 30 and tile 32, it spans 210 to 270 + hHeight.
					int tmpjc = tmpy - (Globals.tileH / 2);
					int tmpjj = tmpx;
					int tmpjh = tmpjc + tmpWallHeight;
					IList<int> tmpe = new List<int>();
					// Each tile yields a pair: a wall one unit left of the tile facing 1, and one
					// a unit past its right edge facing -1.
					tmpe.Add((tmpjj - 1));
					tmpe.Add(tmpjc);
					tmpe.Add(tmpjh);
					tmpe.Add(1);
					tempWallList.Add(tmpe);
					tmpe = new List<int>();
					tmpe.Add((tmpjj + Globals.tileH + 1));
					tmpe.Add(tmpjc);
					tmpe.Add(tmpjh);
					tmpe.Add(-1);
					tempWallList.Add(tmpe);
				}
			}
		}
	}
	
	public void makeAllObstacles()
	{
		// platformList is appended to, not reset, so anything already in it is kept.
		for (int i = 0; i < Globals.LDlevelHeight; i++)
		{
			int tmpy = ((Globals.LDlevelHeight - i) * Globals.tileH) - 15;
			for (int j = 0; j < Globals.nrTilesH; j++)
			{
				int tmpx = Globals.tileH + (j * Globals.tileH);
				int tmpi = Globals.LDitems[(i * Globals.nrTilesH) + j];
				if (Globals.LDtower == 1)
				{
					if (((tmpi >= 21) && (tmpi <= 24)))
					{
						// Tiles 21 to 24 in tower 1 get a flat platform 11 units wide, from x+9 to
						// x+20 at height y+54, with direction 0.
						int tmpW1X = 9 + tmpx;
						int tmpW1Y = 54 + tmpy;
						int tmpW2X = tmpW1X + 11;
						int tmpW2Y = tmpW1Y;
						int tmpDir = 0;
						platformList.Add(new List<int>
						{
						tmpW1X, tmpW1Y, tmpW2X, tmpW2Y, tmpDir
						});
					}
				}
			}
		}
	}
	
	public void findMarvinStart()
	{
		// Rebuilt on each call; it holds [column, row] pairs in scan order, so an index into it
		// matches the tmpCounter value that flag received.
		Globals.flagPositions = new List<IList<int>>();
		int tmpCounter = -1;
		// Tower 2 numbers flags from row 0 onward; other towers scan from the last row back to row
		// 0, so the same activeFlagID can select a different flag depending on the tower.
		if (Globals.LDtower == 2)
		{
			for (int i = 0; i < Globals.LDlevelHeight; i++)
			{
				for (int j = 0; j < Globals.nrTilesH; j++)
				{
					int tmpi = Globals.LDitems[(i * Globals.nrTilesH) + j];
					// Tiles 1, 2 and 29 all count as flags.
					if (((((tmpi == 1) || (tmpi == 2)) || (tmpi == 29))))
					{
						tmpCounter++;
						Globals.flagPositions.Add(new List<int>
						{
						j, i
						});
						// Only the flag whose index equals activeFlagID moves Marvin; if none
						// matches, Move.locX and Move.locY keep their previous values.
						if ((Globals.activeFlagID == tmpCounter))
						{
							Move.locX = Globals.tileH + (j * Globals.tileH);
							// The +1 places the start one tile above the y the wall code uses for
							// the same row: with LDlevelHeight 10, tileH 30 and row 2, locY is
							// 9*30-15 = 255.
							Move.locY = ((Globals.LDlevelHeight - i + 1) * Globals.tileH) - 15;
						}
					}
				}
			}
		}
		else
		{
			for (int i = Globals.LDlevelHeight - 1; i >= 0; i--)
			{
				for (int j = 0; j < Globals.nrTilesH; j++)
				{
					int tmpi = Globals.LDitems[(i * Globals.nrTilesH) + j];
					if (((((tmpi == 1) || (tmpi == 2)) || (tmpi == 29))))
					{
						tmpCounter++;
						Globals.flagPositions.Add(new List<int>
						{
						j, i
						});
						if ((Globals.activeFlagID == tmpCounter))
						{
							Move.locX = Globals.tileH + (j * Globals.tileH);
							Move.locY = ((Globals.LDlevelHeight - i + 1) * Globals.tileH) - 15;
						}
					}
				}
			}
		}
	}
	
	public void initStatusbar()
	{
		// Four key counters, all cleared to zero.
		StatusBar.keys = new List<int>
		{
		0, 0, 0, 0
		};
		// The countdown starts at the level's time limit.
		StatusBar.nrSeconds = Globals.LDtimeLimit;
	}
	
	public void doBossActions()
	{
		// Runs only on stage 4 of towers below 7.
		if (((Globals.LDtower < 7) && (Globals.LDstage == 4)))
		{
			IList<int> tmpPlatformX0 = new List<int>();
			IList<int> tmpPlatformY0 = new List<int>();
			IList<int> tmpPlatformX1 = new List<int>();
			IList<int> tmpPlatformY1 = new List<int>();
			IList<int> tmpPlatformDir = new List<int>();
			IList<int> tmpWallX = new List<int>();
			IList<int> tmpWallY0 = new List<int>();
			IList<int> tmpWallY1 = new List<int>();
			IList<int> tmpWallFacing = new List<int>();
			if (Globals.LDtower == 1)
			{
				// Only tower 1 has a layout here; for other towers the lists stay empty and only
				// the sprite changes below take effect.
				dctSprite[80].SetMember(950, 1 + Globals.LDtower);
				// The five lists are read column-wise, one platform per index; the first runs from
				// (20,25) to (340,25).
				tmpPlatformX0 = new List<int>
				{
				20, 78, 78, 78, 239
				};
				tmpPlatformY0 = new List<int>
				{
				25, 50, 87, 124, 62
				};
				tmpPlatformX1 = new List<int>
				{
				340, 236, 260, 260, 324
				};
				tmpPlatformY1 = new List<int>
				{
				25, 50, 87, 124, 62
				};
				tmpPlatformDir = new List<int>
				{
				1, 1, 1, 1, 1
				};
			}
			// Sprite 80 is shown at full blend for every qualifying tower.
			dctSprite[80].SetVisibility(true);
			dctSprite[80].SetBlend(100);
			// The layout is added only while platformList holds exactly one entry; adding raises
			// the count above one, so later calls add nothing more.
			if ((platformList.Count == 1))
			{
				{
					var tmpl1 = tmpPlatformX0.Count;
					for (int tmpi = 0; tmpi < tmpl1; tmpi++)
					{
						platformList.Add(new List<int>
						{
						tmpPlatformX0[tmpi], tmpPlatformY0[tmpi], tmpPlatformX1[tmpi], tmpPlatformY1[tmpi], tmpPlatformDir[tmpi]
						});
					}
				}
				{
					// Walls are copied in the same [x, y0, y1, facing] form that makeAllTempWalls
					// uses.
					var tmpl1 = tmpWallX.Count;
					for (int tmpi = 0; tmpi < tmpl1; tmpi++)
					{
						wallList.Add(new List<int>
						{
						tmpWallX[tmpi], tmpWallY0[tmpi], tmpWallY1[tmpi], tmpWallFacing[tmpi]
						});
					}
				}
			}
		}
	}
	
	public void InitFrameStageComplete()
	{ }

}
