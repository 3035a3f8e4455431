/*
 * Handles per-frame movement for the player character. doCheckKey turns held keys into move, jump
 * and attack flags. moveMarvin turns those flags into a velocity and clips the step against
 * platforms and walls. movePlatform carries the character along with a moving platform he is
 * attached to. Collision uses feelers: detectPlatforms and detectWalls each trace one line segment
 * from a start point to the wanted end point against the level's segment lists, and return the
 * clipped end point in a Feeler. All of these read and write the shared Marvin state, so the flags
 * set by doCheckKey drive the next moveMarvin call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ApprenticeCore;
using static ApprenticeCore.Functions;

public partial class MainGame : MonoBehaviour {
	
/*---------------------------------------------------------------------*
 *  MOVIE EXIT
 *---------------------------------------------------------------------*/
	public void moveMarvin() {
		// While sticky (set by attacking or by reaching the last flag in doCheckKey), horizontal
		// input is dropped even if it was set.
		if(Marvin.Move.isSticky) {
			Marvin.Move.moveLeft = false;
			Marvin.Move.moveRight = false;
		}
		// speedX is -maxSpeedX, 0 or +maxSpeedX; holding both directions cancels to 0.
		Marvin.Move.speedX = ((Marvin.Move.moveRight ? 1 : 0) - (Marvin.Move.moveLeft ? 1 : 0)) * Globals.maxSpeedX;
		if(Globals.LDgravity) {
			// Gravity subtracts fallSpeedY each frame, but speedY is never allowed below
			// minSpeedY, which caps the fall speed.
			Marvin.Move.speedY = Math.Max(Globals.minSpeedY, Marvin.Move.speedY - Globals.fallSpeedY);
			// Any non-empty dies value, including "quit" set by the pause menu, replaces the
			// gravity result with a fixed speedY of -2.
			if(Marvin.Protection.dies != "") {
				Marvin.Move.speedY = -2;
			}
		} else {
			// Without gravity, vertical speed comes from up/down input and reuses maxSpeedX, so
			// both axes move at the same rate.
			Marvin.Move.speedY = ((Marvin.Move.moveUp ? 1 : 0) - (Marvin.Move.moveDown ? 1 : 0)) * Globals.maxSpeedX;
			// Adds a bob of amplitude 0.3 with a period of 100 frames. doCheckKey resets idleFrame
			// on any move key, so the wave restarts at sine 0 whenever the player moves; for
			// example, 25 frames later the offset is 0.3 * sin(pi/2) = 0.3.
			Marvin.Move.speedY += 0.3m * (decimal)Math.Sin((Globals.levelFrameCount - Marvin.Move.idleFrame) * Math.PI / 50);
		}
		decimal startX, startY, endX, endY;
		startX = Marvin.Move.locX;
		startY = Marvin.Move.locY;
		endX = startX + Marvin.Move.speedX;
		endY = startY + Marvin.Move.speedY;
		// Cleared here so only the feeler chosen below can set them this frame.
		Marvin.Move.hitPlatform = false;
		Marvin.Move.hitCeiling = false;
		//feelers: 0 = left, 1 = center, 2 = right
		IList<bool> doContinue = new List<bool>(){ false, false, false };
		int chosenFeeler = 1;
		IList<Feeler> feeler = new List<Feeler>(){ null, null, null };
		// The centre feeler tests every platform, sloped and moving ones included. The path is
		// shifted by (hHeight*2)/2, that is hHeight, toward the platform's side.
		feeler[1] = detectPlatforms(startX, startY, endX, endY, Marvin.Move.speedY, true, Marvin.Constant.hHeight * 2);
		// detectPlatforms returns doContinue false once the path lands on a surface, so an entry
		// of doContinue here is true for a feeler that stopped.
		doContinue[1] = !feeler[1].doContinue;
		if(doContinue[1]) {
			chosenFeeler = 1;
		} else {
			// Only when the centre finds nothing are the two edge feelers tried, offset by hWidth.
			// With useAll false they consider only flat, static platforms.
			feeler[0] = detectPlatforms(startX - Marvin.Constant.hWidth, startY, endX - Marvin.Constant.hWidth, endY, Marvin.Move.speedY, false, Marvin.Constant.hHeight * 2);
			feeler[2] = detectPlatforms(startX + Marvin.Constant.hWidth, startY, endX + Marvin.Constant.hWidth, endY, Marvin.Move.speedY, false, Marvin.Constant.hHeight * 2);
			doContinue[0] = !feeler[0].doContinue;
			doContinue[2] = !feeler[2].doContinue;
			// Shifts the edge results back by hWidth so that endX is again a centre position.
			feeler[0].endX = feeler[0].endX + Marvin.Constant.hWidth;
			feeler[2].endX = feeler[2].endX - Marvin.Constant.hWidth;
			if(doContinue[0] && !doContinue[2]) {
				chosenFeeler = 0;
			} else if(!doContinue[0] && doContinue[2]) {
				chosenFeeler = 2;
			} else if(doContinue[0] && doContinue[2]) {
				// When both edges land, the one with the larger endY wins. If neither lands,
				// chosenFeeler stays 1 and the centre's unclipped result is used.
				if(feeler[0].endY > feeler[2].endY) {
					chosenFeeler = 0;
				} else {
					chosenFeeler = 2;
				}
			}
		}
		// Always taken, since chosenFeeler is 0, 1 or 2 here. onMPnr becomes -1 unless a moving
		// platform was landed on, which is what detaches the character from movePlatform's
		// carrying.
		if(chosenFeeler >= 0) {
			Feeler f = feeler[chosenFeeler];
			Marvin.Move.hitPlatform = f.hitPlatform;
			Marvin.Move.hitCeiling = f.hitCeiling;
			Marvin.Move.speedY = f.speedY;
			Marvin.Move.onMPnr = f.onMPnr;
			endX = f.endX;
			endY = f.endY;
		}
		// Reused for the wall feelers, where -1 means no wall was hit.
		chosenFeeler = -1;
		int movingFeeler = 0;
		IList<Feeler> wfeeler = new List<Feeler>(){ null, null };

		// movingFeeler puts the wall feelers on the leading edge: -hWidth when moving left,
		// +hWidth when moving right, and 0 (no wall test) when platform clipping left endX equal
		// to startX.
		if(startX > endX) {
			movingFeeler = -Marvin.Constant.hWidth;
		} else if(startX < endX) {
			movingFeeler = Marvin.Constant.hWidth;
		}

		if(movingFeeler != 0) {
			// The two wall feelers trace the leading side at -hHeight and +hHeight, the two ends
			// of the body's side.
			wfeeler[0] = detectWalls(startX, startY, endX, endY, movingFeeler, -Marvin.Constant.hHeight, Marvin.Move.speedY, Marvin.Move.cameFrom);
			wfeeler[1] = detectWalls(startX, startY, endX, endY, movingFeeler, Marvin.Constant.hHeight, Marvin.Move.speedY, Marvin.Move.cameFrom);
			// If both hit, the wall met first is kept: the smaller endX when moving right, the
			// larger when moving left.
			if(wfeeler[0].hasHitWall && wfeeler[1].hasHitWall) {
				if(movingFeeler > 0) {
					if(wfeeler[0].endX < wfeeler[1].endX) {
						chosenFeeler = 0;
					} else {
						chosenFeeler = 1;
					}
				} else if(wfeeler[0].endX > wfeeler[1].endX) {
					chosenFeeler = 0;
				} else {
					chosenFeeler = 1;
				}
			} else if(wfeeler[0].hasHitWall) {
				chosenFeeler = 0;
			} else if(wfeeler[1].hasHitWall) {
				chosenFeeler = 1;
			}
			// cameFrom is always taken from the +hHeight feeler, whether or not it hit.
			Marvin.Move.cameFrom = wfeeler[1].cameFrom;
			if(chosenFeeler >= 0) {
				// Subtracting movingFeeler turns the edge's stop position back into a centre
				// position, so the body ends flush against the wall.
				endX = wfeeler[chosenFeeler].endX - movingFeeler;
			}
		}
		// locXp and locYp keep the position from before this step.
		Marvin.Move.locXp = Marvin.Move.locX;
		Marvin.Move.locYp = Marvin.Move.locY;
		Marvin.Move.locX = endX;
		Marvin.Move.locY = endY;
		// While sticky, the jump bookkeeping is left unchanged.
		if(!Marvin.Move.isSticky) {
			setPrevJump();
		}
	}

	/// <summary>
	/// Clips the segment from (sStartX, sStartY) to (sEndX, sEndY) against platformList first, then
	/// movingPlatformList. Each entry is x0, y0, x1, y1 plus a flag: 1 marks a floor (sets
	/// hitPlatform) and anything else a ceiling. The scan ends at the first landing, which returns
	/// doContinue false, an end point on the platform, a reduced speedY and the moving-platform
	/// index. Passing off a platform's end instead moves the segment start to that end and rescans
	/// from index 0.
	/// </summary>
	public Feeler detectPlatforms(decimal sStartX, decimal sStartY, decimal sEndX, decimal sEndY, decimal sSpeedY, bool useAll, int sHeight) {
		decimal x, y, dx, dy;
		bool doContinue = true;
		int i = 0;
		int platformCount = platformList.Count;
		int pathCount = movingPlatformList.Count;
		// platformOn and the three reset slots remember up to four platforms already passed at
		// their ends, so a rescan skips them.
		int platformOn = -1;
		int platformReset0 = -1;
		int platformReset1 = -1;
		int platformReset2 = -1;
		bool hitPlatform = false;
		bool hitCeiling = false;
		int onMPnr = -1;
		decimal platformX0, platformY0, platformX1, platformY1, platformPD;
		while(doContinue && i < platformCount + pathCount) {
			if(i < platformCount) {
				platformX0 = platformList[i][0];
				platformY0 = platformList[i][1];
				platformX1 = platformList[i][2];
				platformY1 = platformList[i][3];
				platformPD = platformList[i][4];
			} else {
				platformX0 = movingPlatformList[i - platformCount][0];
				platformY0 = movingPlatformList[i - platformCount][1];
				platformX1 = movingPlatformList[i - platformCount][2];
				platformY1 = movingPlatformList[i - platformCount][3];
				platformPD = movingPlatformList[i - platformCount][4];
			}
			// The path is shifted by -sHeight/2 for flag 1 and by +sHeight/2 otherwise, so a body
			// edge rather than the centre is tested. The shift is undone at the end of every
			// iteration; sHeight/2 is integer division.
			if(platformPD == 1) {
				sStartY -= sHeight / 2;
				sEndY -= sHeight / 2;
			} else {
				sStartY += sHeight / 2;
				sEndY += sHeight / 2;
			}	
			bool skipPlatform = platformOn == i || platformReset0 == i || platformReset1 == i || platformReset2 == i;
			if(!useAll) {
				// Edge feelers ignore sloped platforms and every moving platform.
				if(platformY0 != platformY1 || i >= platformCount) {
					skipPlatform = true;
				}
			}
			// A cheap box test: the platform's box, widened by 2*tileH, must enclose the path's
			// box before any line maths is done.
			bool xRange0 = platformX0 - (Globals.tileH * 2) < Math.Min(sStartX, sEndX);
			bool xRange1 = platformX1 + (Globals.tileH * 2) > Math.Max(sStartX, sEndX);
			bool yRange0 = platformY0 - (Globals.tileH * 2) < Math.Min(sStartY, sEndY);
			bool yRange1 = platformY1 + (Globals.tileH * 2) > Math.Max(sStartY, sEndY);
			if(xRange0 && xRange1 && yRange0 && yRange1 && !skipPlatform) {
				decimal aPlatform; // aPlatform = a-coefficient of ax+b
				// Precondition: a sloped platform must have x0 different from x1, or this division
				// fails.
				if(platformY1 == platformY0) {
					aPlatform = 0;
				} else {
					aPlatform = (platformY1 - platformY0) / (platformX1 - platformX0);
				}
				bool platformNotCollinear;
				decimal Xintersection = 0;
				// A vertical path has no slope, so the crossing x is simply its x. Parallel lines
				// are treated as never crossing.
				if(sEndX == sStartX) {
					platformNotCollinear = true;
					Xintersection = sStartX;
				} else {
					decimal aMarvin = (sEndY - sStartY) / (sEndX - sStartX); // y = aMarvin*x+b ==> a = rico
					platformNotCollinear = (aPlatform != aMarvin);
					if(platformNotCollinear) {
						// Equating aPlatform*(x - x0) + y0 with aMarvin*(x - sStartX) + sStartY
						// and solving for x gives this formula.
						Xintersection = (platformX0 * aPlatform - platformY0 - sStartX * aMarvin + sStartY) / (aPlatform - aMarvin);
					}	
				}

				bool segmentsCross;
				decimal Yintersection;
				if(platformNotCollinear) {
					// For example, the flat platform (0,100)-(100,100) and the vertical path
					// (50,90)-(50,110) give Xintersection 50 and Yintersection 100, which lie
					// inside both segments.
					Yintersection = aPlatform * (Xintersection - platformX0) + platformY0;
					// The crossing must lie on both segments, each widened by pMarginX and
					// pMarginY.
					bool Xrange = Xintersection >= Math.Min(sStartX, sEndX) - Globals.pMarginX && Xintersection <= Math.Max(sStartX, sEndX) + Globals.pMarginX;
					bool Yrange = Yintersection >= Math.Min(sStartY, sEndY) - Globals.pMarginY && Yintersection <= Math.Max(sStartY, sEndY) + Globals.pMarginY;
					bool Xrange2 = Xintersection >= platformX0 - Globals.pMarginX && Xintersection <= platformX1 + Globals.pMarginX;
					bool Yrange2 = Yintersection >= Math.Min(platformY0, platformY1) - Globals.pMarginY && Yintersection <= Math.Max(platformY0, platformY1) + Globals.pMarginY;
					bool XrangeFull = Xrange && Xrange2;
					bool YrangeFull = Yrange && Yrange2;
					// gtStartY and gtEndY are the platform's height under the path's start and end
					// x. For flag 1 the path must start with y at or above the line and end at or
					// below it; for other flags the reverse. A path moving away from the surface's
					// face therefore never collides.
					decimal gtStartY = aPlatform * (sStartX - platformX0) + platformY0;
					decimal gtEndY = aPlatform * (sEndX - platformX0) + platformY0;
					bool sMarvinPassesPlatform;
					if(platformPD == 1) {
						sMarvinPassesPlatform = gtStartY <= sStartY && gtEndY >= sEndY;
					} else {
						sMarvinPassesPlatform = gtStartY >= sStartY && gtEndY <= sEndY;
					}
					segmentsCross = (XrangeFull && YrangeFull && sMarvinPassesPlatform);
				} else {
					segmentsCross = false;
				}
				bool gotoPlatform = segmentsCross;
				// componentX clamps the end x to the platform's span, and componentY is the
				// platform's height there.
				decimal componentX = Math.Max(platformX0, Math.Min(sEndX, platformX1));
				decimal componentY = aPlatform * (componentX - platformX0) + platformY0;
				// movingSide means the path crosses the line but ends beyond one of the platform's
				// ends.
				bool movingSide = (sEndX < platformX0 || sEndX > platformX1);
				hitPlatform = gotoPlatform && !movingSide && platformPD == 1;
				hitCeiling = gotoPlatform && !movingSide && platformPD == 0;
				// A landing snaps the end to the platform point and sets speedY to minSpeedY/3. A
				// side pass keeps the end but restarts the path at the platform's end point.
				if(gotoPlatform) {
					if(movingSide) {
						x = componentX;
						y = componentY;
						dx = sEndX;
						dy = sEndY;
					} else {
						x = sStartX;
						y = sStartY;
						dx = componentX;
						dy = componentY;
						sSpeedY = Globals.minSpeedY / 3;
						if(i >= platformCount) {
							onMPnr = i - platformCount;
						}
					}
				} else {
					x = sStartX;
					y = sStartY;
					dx = sEndX;
					dy = sEndY;
				}
				sStartX = x;
				sEndX = dx;
				sStartY = y;
				sEndY = dy;
				// Scanning stops only on a landing.
				doContinue = !gotoPlatform || movingSide;
				if(gotoPlatform && movingSide) {
					if(platformOn == -1) {
						platformOn = i;
					} else if(platformReset0 == -1) {
						platformReset0 = i;
					} else if(platformReset1 == -1) {
						platformReset1 = i;
					} else if(platformReset2 == -1) {
						platformReset2 = i;
					}
					// Setting i to -1, followed by the i++ below, restarts the scan at index 0
					// from the new start point. Once all four slots are full, further platforms
					// are not recorded.
					i = -1;
				}
			}
			// Undoes the shift made above. After a landing, this leaves the result half sHeight
			// away from the platform line.
			if(platformPD == 1) {
				sStartY += sHeight / 2;
				sEndY += sHeight / 2;
			} else {
				sStartY -= sHeight / 2;
				sEndY -= sHeight / 2;
			}
			i++;
		}
		return new Feeler(){
			endX = sEndX,
			endY = sEndY,
			doContinue = doContinue,
			hitPlatform = hitPlatform,
			hitCeiling = hitCeiling,
			speedY = sSpeedY,
			onMPnr = onMPnr
		};
	}
	
	/// <summary>
	/// Moves the segment to a body edge by offsetX and offsetY, then clips it against vertical
	/// walls: first wallList, then tempWallList. Each wall entry is x, y0, y1 and a facing value
	/// that is compared with the move direction. A hit changes only the end x; sEndY is returned
	/// with just the offset applied. cameFrom records which side of the walls the feeler is on, and
	/// a wall blocks only when approached from that side.
	/// </summary>
	public Feeler detectWalls(decimal sStartX, decimal sStartY, decimal sEndX, decimal sEndY, decimal offsetX, decimal offsetY, decimal sSpeedY, int sCameFrom) {
		sStartX += offsetX;
		sEndX += offsetX;
		sStartY += offsetY;
		sEndY += offsetY;
		bool doContinue = true;
		int i = 0;
		bool hasHitWall = false;
		int wallCount = wallList.Count;
		int tempWallCount = tempWallList.Count;
		int wallOn = -1;
		int wallReset = -1;
		// Without horizontal motion nothing can be hit, so the offset input is returned with
		// cameFrom unchanged.
		if(sEndX != sStartX) {
			while(doContinue && i < wallCount + tempWallCount) {
				decimal wallX0, wallY0, wallY1, wallFacing;
				if(i < wallCount) {
					wallX0 = wallList[i][0];
					wallY0 = wallList[i][1];
					wallY1 = wallList[i][2];
					wallFacing = wallList[i][3];
				} else {
					wallX0 = tempWallList[i - wallCount][0];
					wallY0 = tempWallList[i - wallCount][1];
					wallY1 = tempWallList[i - wallCount][2];
					wallFacing = tempWallList[i - wallCount][3];
				}
				bool wallX0LS = sStartX < wallX0; // L = left, S = side
				bool wallX0EQS = sStartX == wallX0;
				bool wallX0RS = sStartX > wallX0;
				bool wallY0IR = sStartY <= Math.Max(wallY0, wallY1) && sStartY >= Math.Min(wallY0, wallY1); // Y0 = start Y, I = in R = range
				bool wallX1LS = sEndX < wallX0; // L = left, S = side
				bool wallX1EQS = sEndX == wallX0;
				bool wallX1RS = sEndX > wallX0;
				bool wallY1IR = sEndY <= Math.Max(wallY0, wallY1) & sEndY >= Math.Min(wallY0, wallY1);
				int cSide;
				if(sEndX > sStartX) {
					cSide = 1;
				} else if(sEndX < sStartX) {
					cSide = -1;
				} else {
					cSide = 0;
				}
				// A cameFrom of 0 is taken as the side opposite the motion, which lets the first
				// wall ahead block.
				if(sCameFrom == 0) {
					sCameFrom = -cSide;
				}
				decimal Yintersection;
				Yintersection = 0;
				// A wall is a candidate when the feeler comes from the side opposite its motion,
				// the path touches or crosses the wall's x, the start or end y lies within the
				// wall's span, and the wall faces the direction of motion.
				bool gotoWall = ((sCameFrom == -cSide) && (((wallX0LS | wallX0EQS) && (wallX1EQS | wallX1RS)) || ((wallX0EQS | wallX0RS) && (wallX1LS | wallX1EQS))) && (wallY0IR | wallY1IR)) && (cSide == wallFacing);
				bool sWallComesFrom;
				if(gotoWall && sEndX != sStartX) {
					decimal aMarvin = (sEndY - sStartY) / (sEndX - sStartX); // y = aMarvin*x+b ==> a = rico
					// Gives the exact crossing height on the path line; for example, the path
					// (0,0)-(10,5) meets a wall at x 4 at y 2.
					Yintersection = sStartY + aMarvin * (wallX0 - sStartX);
					gotoWall = (Yintersection >= Math.Min(wallY0, wallY1) && Yintersection <= Math.Max(wallY0, wallY1));	//this is for a line only
					hasHitWall = hasHitWall || gotoWall;
				} else {
					gotoWall = false;
				}
				// sWallComesFrom means the path starts within the wall's span but ends outside it,
				// so the feeler slides past the wall's end instead of stopping.
				sWallComesFrom = gotoWall && wallY0IR && !wallY1IR;
				decimal endX;
				if(gotoWall && !sWallComesFrom) {
					endX = wallX0;
				} else {
					endX = sEndX;
				}
				decimal startX;
				if(sWallComesFrom || gotoWall) {
					startX = wallX0;
				} else {
					startX = sStartX;
				}
				decimal startY;
				// When sliding past an end, the new start y is the wall end on the side speedY
				// points to: the larger y for positive speed, the smaller for negative.
				if(sWallComesFrom) {
					if(sSpeedY > 0) {
						startY = Math.Max(wallY0, wallY1);
					} else if(sSpeedY < 0) {
						startY = Math.Min(wallY0, wallY1);
					} else if(gotoWall) {
						startY = Yintersection;
					} else {
						startY = sStartY;
					}
				} else if(gotoWall) {
					startY = Yintersection;
				} else {
					startY = sStartY;
				}
				// A plain hit stops the scan. Sliding past an end records the wall in wallOn or
				// wallReset and restarts the scan from index 0.
				doContinue = !gotoWall || sWallComesFrom;
				bool gotoWallReset = gotoWall & sWallComesFrom;
				sStartX = startX;
				sEndX = endX;
				sStartY = startY;
				if(gotoWallReset && wallOn != i && wallReset != i) {
					if(wallOn == -1) {
						wallOn = i;
					} else if(wallReset == -1) {
						wallReset = i;
					}
					i = -1;
				}
				i++;
			}
			// With no hit, the feeler is on the side it moved away from: -1 after moving right, 1
			// after moving left. A hit keeps the incoming cameFrom, possibly filled in by the
			// loop.
			if(!hasHitWall) {
				if(sEndX > sStartX) {
					sCameFrom = -1;
				} else if(sEndX < sStartX) {
					sCameFrom = 1;
				}
			}
		}
		return new Feeler(){
			endX = sEndX,
			endY = sEndY,
			hasHitWall = hasHitWall ,
			cameFrom = sCameFrom
		};
	}
	
	/// <summary>
	/// prevJump gates jumping in doCheckKey. On a platform it is cleared unless jump and finishJump
	/// are both true; in the air it is always set. A new jump therefore needs ground contact on the
	/// previous step.
	/// </summary>
	public void setPrevJump() {
		if(Marvin.Move.hitPlatform) {
			if(!Marvin.Jump.jump || !Marvin.Jump.finishJump) {
				Marvin.Jump.prevJump = false;
			}
		}
		if(!Marvin.Move.hitPlatform) {
			Marvin.Jump.prevJump = true;
		}
	}
	
	/// <summary>
	/// Rebuilds the collision segment for path pathNumber around the platform's new centre
	/// (pStartX, pStartY), using this step's displacement pdX, pdY, then carries the character by
	/// the same displacement when he is attached. Sizes come from the tower and item number; an
	/// unknown item is logged and gets height 0. The width is always widened by the body width, so
	/// the character counts as on the platform wherever his edge overlaps it.
	/// </summary>
	public void movePlatform(int pathNumber, decimal pStartX, decimal pStartY, decimal pdX, decimal pdY, int itemNr) {
		int width = 0, height = 0;
		if(Globals.LDtower == 1) {
			if(itemNr == 903) {
				width = 40;
				height = 11;
			}
		} else if (Globals.LDtower == 7) {
			// pLifts
			if (itemNr >= 704 && itemNr <= 707) {
				width = 35;
				height = 2;	
			}
		}
		if(width == 0 && height == 0) {
			Debug.Log("movePlatform: unknown dimensions (" + itemNr + ")");
		}
		// For example, item 903 in tower 1 is 40 wide and 11 high. Its segment lies at pStartY +
		// 5, because height/2 is integer division, and spans pStartX ± (40 + 2*hWidth)/2.
		width += Marvin.Constant.hWidth * 2;
		decimal x0, x1, y0, y1;
		if(width > 0) {
			movingPlatformList[pathNumber][0] = pStartX - width / 2;
			movingPlatformList[pathNumber][1] = pStartY + height / 2;
			movingPlatformList[pathNumber][2] = pStartX + width / 2;
			movingPlatformList[pathNumber][3] = pStartY + height / 2;
			movingPlatformList[pathNumber][4] = 1;
			// The test segment runs from the platform's previous centre top to its current one, so
			// detectMarvin finds whether the platform swept through the character's feet line
			// during this step.
			x0 = movingPlatformList[pathNumber][0] - pdX + width / 2;
			y0 = movingPlatformList[pathNumber][1] - pdY;
			x1 = movingPlatformList[pathNumber][0] + width / 2;
			y1 = movingPlatformList[pathNumber][1];
			Feeler f = detectMarvin(x0, y0, x1, y1);
			bool onPlatform = !f.doContinue;
			// Attaching happens here; moveMarvin resets onMPnr from its chosen feeler each frame,
			// which ends the attachment.
			if(onPlatform && Marvin.Move.onMPnr != pathNumber) {
				Marvin.Move.onMPnr = pathNumber;
			}
			if(Marvin.Move.onMPnr == pathNumber) {
				decimal startX, startY, endX, endY;
				startX = Marvin.Move.locX;
				startY = Marvin.Move.locY;
				endX = startX + pdX;
				endY = startY + pdY;
				int chosenFeeler = -1;
				int movingFeeler = 0;
				IList<Feeler> wfeeler = new List<Feeler>(){ null, null };
				if(startX > endX) {
					movingFeeler = -Marvin.Constant.hWidth;
				} else if(startX < endX) {
					movingFeeler = Marvin.Constant.hWidth;
				}
				if(movingFeeler != 0) {
					wfeeler[0] = detectWalls(startX, startY, endX, endY, movingFeeler, -Marvin.Constant.hHeight, Marvin.Move.speedY, Marvin.Move.cameFrom);
					wfeeler[1] = detectWalls(startX, startY, endX, endY, movingFeeler, Marvin.Constant.hHeight, Marvin.Move.speedY, Marvin.Move.cameFrom);
					// Unlike moveMarvin, the -hHeight feeler wins whenever it hits, without
					// comparing distances.
					if(wfeeler[0].hasHitWall) {
						chosenFeeler = 0;
					} else if(wfeeler[1].hasHitWall) {
						chosenFeeler = 1;
					}
					Marvin.Move.cameFrom = wfeeler[1].cameFrom;
					if(chosenFeeler >= 0) {
						endX = wfeeler[chosenFeeler].endX - movingFeeler;
					}
				}
				// Only locX and locY change here; speed and contact flags are left to moveMarvin.
				Marvin.Move.locX = endX;
				Marvin.Move.locY = endY;
			}
		}   
	}

	/// <summary>
	/// Runs the platform crossing test the other way round. The character's feet line, a flat
	/// segment hWidth either side of locX at locY - hHeight, acts as the platform, and the given
	/// segment is the moving platform's path. doContinue false means the path crossed the feet line
	/// with y not decreasing and ended within the line's x span. Because the line is flat,
	/// aPlatform is always 0 here.
	/// </summary>
	public Feeler detectMarvin(decimal sStartX, decimal sStartY, decimal sEndX, decimal sEndY) {
		bool doContinue = true;
		decimal x0, y0, x1, y1;
		x0 = Marvin.Move.locX - Marvin.Constant.hWidth;
		y0 = Marvin.Move.locY - Marvin.Constant.hHeight;
		x1 = Marvin.Move.locX + Marvin.Constant.hWidth;
		y1 = y0;
		bool xRange0 = x0 - (Globals.tileH * 2) < Math.Min(sStartX, sEndX);
		bool xRange1 = x1 + (Globals.tileH * 2) > Math.Max(sStartX, sEndX);
		bool yRange0 = y0 - (Globals.tileH * 2) < Math.Min(sStartY, sEndY);
		bool yRange1 = y1 + (Globals.tileH * 2) > Math.Max(sStartY, sEndY);
		if(xRange0 && xRange1 && yRange0 && yRange1) {
			decimal aPlatform; // aPlatform = a-coefficient of ax+b
			if(y1 == y0) {
				aPlatform = 0;
			} else {
				aPlatform = (y1 - y0) / (x1 - x0);
			}
			bool platformNotCollinear;
			decimal Xintersection = 0;
			if(sEndX == sStartX) {
				platformNotCollinear = true;
				Xintersection = sStartX;
			} else {
				decimal aMarvin = (sEndY - sStartY) / (sEndX - sStartX); // y = aMarvin*x+b ==> a = rico
				platformNotCollinear = (aPlatform != aMarvin);
				if(platformNotCollinear) {
					Xintersection = (x0 * aPlatform - y0 - sStartX * aMarvin + sStartY) / (aPlatform - aMarvin);
				}	
			}
			bool segmentsCross;
			decimal Yintersection;
			if(platformNotCollinear) {
				Yintersection = aPlatform * (Xintersection - x0) + y0;
				bool Xrange = Xintersection >= Math.Min(sStartX, sEndX) - Globals.pMarginX && Xintersection <= Math.Max(sStartX, sEndX) + Globals.pMarginX;
				bool Yrange = Yintersection >= Math.Min(sStartY, sEndY) - Globals.pMarginY && Yintersection <= Math.Max(sStartY, sEndY) + Globals.pMarginY;
				bool Xrange2 = Xintersection >= x0 - Globals.pMarginX && Xintersection <= x1 + Globals.pMarginX;
				bool Yrange2 = Yintersection >= Math.Min(y0, y1) - Globals.pMarginY && Yintersection <= Math.Max(y0, y1) + Globals.pMarginY;
				bool XrangeFull = Xrange && Xrange2;
				bool YrangeFull = Yrange && Yrange2;
				bool sMarvinMoves = (sEndY >= sStartY);// Marvin going down or straight
				segmentsCross = (XrangeFull && YrangeFull && sMarvinMoves);
			} else {
				segmentsCross = false;
			}
			bool gotoPlatform = segmentsCross;
			bool movingSide = (sEndX < x0 || sEndX > x1);
			doContinue = !gotoPlatform || movingSide;
		}
		return new Feeler(){doContinue = doContinue};
	}

	/// <summary>
	/// Reads held keys once per frame into Marvin's move, jump and attack flags. Returns
	/// Constants.Marker.Pause while button three is held, otherwise 0. Up counts both as a move key
	/// and as jump, except in towers 2 and 6, where jumping is disabled; in tower 2, button one
	/// also attacks.
	/// </summary>
	public int doCheckKey() {
		int goto_ = 0;
		bool button1 = Input.GetKey(Constants.Keys.ButtonOne);
		bool button2 = Input.GetKey(Constants.Keys.ButtonTwo);
		bool button3 = Input.GetKey(Constants.Keys.ButtonThree);
		bool buttonLeft = Input.GetKey(Constants.Keys.ButtonLeft);
		bool buttonRight = Input.GetKey(Constants.Keys.ButtonRight);
		bool buttonDown = Input.GetKey(Constants.Keys.ButtonDown);
		bool buttonUp = Input.GetKey(Constants.Keys.ButtonUp);
		bool noKeysPressed = !(button1 || button2 || button3 || buttonLeft || buttonRight || buttonDown || buttonUp);
		bool moveKeyPressed = buttonLeft || buttonRight || buttonDown || buttonUp;
		bool attackKeyPressed = button2;
		bool jumpKeyPressed = button1 || buttonUp;
		if(Globals.LDtower == 2) { 
			jumpKeyPressed = false;
			attackKeyPressed = button1 || button2;
		} else if (Globals.LDtower == 6) {
			jumpKeyPressed = false;
		}
		if(button3) {
			goto_ = Constants.Marker.Pause;
		}
		if(Globals.activeFlagID == Globals.flagPositions.Count - 1) { // Don't move Marvin anymore
			// Nothing in this method clears isSticky once it is set.
			Marvin.Move.isSticky = true;
		}
		if(!Marvin.Move.isSticky) {
			Marvin.Move.moveLeft = buttonLeft;
			Marvin.Move.moveRight = buttonRight;
		} else {
			Marvin.Move.moveLeft = false;
			Marvin.Move.moveRight = false;
		}
		if(!Marvin.Move.isSticky) {
			Marvin.Move.moveUp = buttonUp;
			Marvin.Move.moveDown = buttonDown;
		} else {
			Marvin.Move.moveUp = false;
			Marvin.Move.moveDown = false;
		}
		if(Marvin.Move.moveLeft) {
			Marvin.Anim.lookDir = -1;
		} else if(Marvin.Move.moveRight) {
			Marvin.Anim.lookDir = 1;
		}
		if(!Marvin.Move.isSticky) {
			// A jump starts only on a fresh press, when finishJump was set by the key being up,
			// and when prevJump is clear. Holding the key keeps finishJump false, so the jump
			// cannot retrigger.
			if(jumpKeyPressed) {
				if(!Marvin.Jump.prevJump && Marvin.Jump.finishJump) {
					Marvin.Jump.jump = true;
					// The starting speed is maxSpeedY; gravity in moveMarvin then lowers it each
					// frame.
					Marvin.Move.speedY = Globals.maxSpeedY;
					Marvin.Jump.prevJump = true;
					Marvin.Jump.jumpTime = 0;
				}
				Marvin.Jump.finishJump = false;
			} else {
				Marvin.Jump.jump = false;
				Marvin.Jump.finishJump = true;
			}
		}
		// Towers 1, 3, 4 and 5 attack only with ground contact (prevJump clear) and freeze
		// movement through isSticky. Tower 2 attacks at any time and freezes, tower 6 attacks
		// without freezing, and tower 7 never attacks.
		if(attackKeyPressed && !Marvin.Attack.doesAttack) {
			if(Globals.LDtower == 1) {
				if(!Marvin.Move.isSticky && !Marvin.Jump.prevJump) {
					Marvin.Attack.doesAttack = true;
					Marvin.Move.isSticky = true;
				}
			} else if(Globals.LDtower == 2) {
				Marvin.Attack.doesAttack = true;
				Marvin.Move.isSticky = true;
			} else if(Globals.LDtower == 3) {
				if(!Marvin.Move.isSticky && !Marvin.Jump.prevJump) {
					Marvin.Attack.doesAttack = true;
					Marvin.Move.isSticky = true;
				}
			} else if(Globals.LDtower == 4) {
				if(!Marvin.Move.isSticky && !Marvin.Jump.prevJump) {
					Marvin.Attack.doesAttack = true;
					Marvin.Move.isSticky = true;
				}
			} else if(Globals.LDtower == 5) {
				if(!Marvin.Move.isSticky && !Marvin.Jump.prevJump) {
					Marvin.Attack.doesAttack = true;
					Marvin.Move.isSticky = true;
				}
			} else if(Globals.LDtower == 6) {
				Marvin.Attack.doesAttack = true;
			} else if(Globals.LDtower == 7) {
				Marvin.Attack.doesAttack = false;
			}
		}
		if(noKeysPressed && !Marvin.Attack.doesAttack) {
			// Idle frames count up to boredDelay and stop there; any key or an attack resets the
			// count to 0.
			Marvin.Anim.boredTime = Math.Min(Marvin.Anim.boredTime + 1, Marvin.Constant.boredDelay);
		} else {
			Marvin.Anim.boredTime = 0;
		}
		if(moveKeyPressed) {
			// Restarts the phase of the floating bob in moveMarvin.
			Marvin.Move.idleFrame = Globals.levelFrameCount;
		}
		return goto_;
	}

	/*---------------------------------------------------------------------*
	 *  PAUSE MOVIE
	 *---------------------------------------------------------------------*/
	public void InitFramePause() {
		selectedOption = 1; // 1 = Continue the game / 2 = Quit the game (return to main menu)
	}
	/// <summary>
	/// Runs on each paused frame. It updates theTime and moves the selection with up and down,
	/// clamped to 1..2. Button one leaves the pause, either back to play or, for Quit, to the fade
	/// with dies set to "quit".
	/// </summary>
	public void ExitFramePause() {
		theTime = System.DateTime.Now.ToString("HH:mm:ss");
		int numOptions = 2;
		int goto_ = Constants.Marker.Pause;
		bool button1 = Input.GetKey(Constants.Keys.ButtonOne);
		bool buttonDown = Input.GetKey(Constants.Keys.ButtonDown);
		bool buttonUp = Input.GetKey(Constants.Keys.ButtonUp);

		if(buttonUp) {
			// GetKey reports a held key, so holding up or down moves one option per frame until
			// the clamp stops it.
			selectedOption = Math.Max(1, selectedOption - 1);
		} else if (buttonDown) {
			selectedOption = Math.Min(numOptions, selectedOption + 1);
		}
		
		if(button1) {
			if(selectedOption == 1) {
				goto_ = Constants.Marker.Normal;
			} else if(selectedOption == 2) {
				goto_ = Constants.Marker.Fade;
				Marvin.Protection.dies = "quit";
			}
			// Confirming hides the three menu sprites before leaving.
			dctSprite[712].SetVisibility(false);
			dctSprite[713].SetVisibility(false);
			dctSprite[714].SetVisibility(false);
		} else {
			dctSprite[712].SetMember(81, 1);
			dctSprite[712].SetBlend(100);
			dctSprite[712].SetVisibility(true);
			dctSprite[712].SetLoc(Globals.movieWidth / 2, Globals.movieHeight / 2);
			dctSprite[713].SetMember(82, 1);
			dctSprite[713].SetBlend(100);
			dctSprite[713].SetVisibility(true);
			// The two side sprites follow the selection: option 1 gives y = height/2 + 5 and
			// option 2 gives y = height/2 - 5.
			dctSprite[713].SetLoc(Globals.movieWidth / 2 - 32, Globals.movieHeight / 2 + 5 - (selectedOption + 1 - numOptions) * 10);
			dctSprite[714].SetMember(83, 1);
			dctSprite[714].SetBlend(100);
			dctSprite[714].SetVisibility(true);
			dctSprite[714].SetLoc(Globals.movieWidth / 2 + 34, Globals.movieHeight / 2 + 5 - (selectedOption + 1 - numOptions) * 10);
		}
		if(goto_ != Constants.Marker.Pause) {
			// Back to main menu or continue the game.
			// All variables need to be reinitialised
			Functions.ReadIniFiles();
			Functions.GotoFrame(goto_);
		}
	}
}
