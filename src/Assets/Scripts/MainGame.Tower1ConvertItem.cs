/*
 * Converts a numeric item code placed at a grid cell into a configured ActiveItem. The method
 * starts from default settings and lets a single switch on the code override the sprite number,
 * animation delay, offsets, hit box and a per-code parameter list. Some codes read or advance
 * shared state: Globals.flagPositions, the random generator rand, and the counters mAI_pathNumber
 * and mAI_tempWallNumber. Because those counters are incremented here, the numbers an item
 * receives depend on the order in which cells are converted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ApprenticeCore;

public partial class MainGame : MonoBehaviour
{
    #region Local Functions

    /*********************************************
        Convert Item to ActiveItem
    *********************************************/
	public ActiveItem convertItemToActiveItem_T1(int itemNr,int rowNr,int colNr){
	    // Defaults for any code without a case (for example 5, 15, 20 or 30): static, reloadable,
	    // frameDelay 4, zero offsets and size, sprite 0 and an empty parameter list.
	    bool mobile = false;
		int activeNr = 0;
		bool reload = true;
		int frameDelay = 4;
		int offsetX = 0;
		int offsetY = 0;
		int width = 0;
		int height = 0;
		IList<object> parameter = new List<object>();
		// Location is stored column first, then row, as decimals.
		IList<decimal> location = new List<decimal> {colNr,rowNr};

	    switch (itemNr){
			case 1:
				activeNr = 847;
				frameDelay = 0;
				width = 22;
				height = 21;
				// Finds the flag entry whose column and row equal this cell, and stores its index
				// plus two zeros. If several entries match, each one appends three more values. If
				// none match, the list stays empty. Case 2 repeats this exactly.
				for(int i = 0; i < Globals.flagPositions.Count; i++){
					if( Globals.flagPositions[i][0] == colNr &&
						Globals.flagPositions[i][1] == rowNr)
					{
					    parameter.Add(i);
			            parameter.Add(0);//a variable
			            parameter.Add(0);
					}
				}
			break;
			case 2:
				activeNr = 847;
				frameDelay = 0;
				width = 22;
				height = 21;
				for(int i = 0; i < Globals.flagPositions.Count; i++){//Same flag
					if( Globals.flagPositions[i][0] == colNr &&
						Globals.flagPositions[i][1] == rowNr)
					{
					    parameter.Add(i);
			            parameter.Add(0);//a variable
			            parameter.Add(0);
					}
				}
			break;
			case 3:
				// The row picks one of four sprites, 708 to 711. For example, row 6 gives 6 % 4 =
				// 2, so sprite 710.
				activeNr = rowNr % 4 + 708;
				frameDelay = 5;
				offsetY = -1;
			break;
			case 4:
				// Cycles through sprites 712 to 717 by row. For example, row 7 gives 7 % 6 = 1, so
				// sprite 713.
				activeNr = rowNr % 6 + 712;
				offsetX = 11;
				offsetY = -4;
			break;
			case 6:
				// Next's upper bound is exclusive, so the sprite is 718 to 726 and the stored
				// parameter is 1 to 39.
				activeNr = (rand.Next(0,9) + 718);
				frameDelay = 1;
				offsetX = 5;
				width = 30;
				height = 30;
				parameter.Add(rand.Next(1,40));
			break;
			case 7:
				// Cycles through sprites 700 to 707 by row. For example, row 10 gives 10 % 8 = 2,
				// so sprite 702.
				activeNr = rowNr % 8 + 700;
				frameDelay = 2;
				width = 17;
				height = 16;
			break;
			// Cases 8 to 12 share sprite 803 and its box. Only the first parameter differs, rising
			// by 50 from 100 at code 8 to 300 at code 12. The second parameter copies frameDelay,
			// which is 1.
			case 8:
				activeNr = 803;
				frameDelay = 1;
				offsetY = 4;
				width = 18;
				height = 28;
				parameter.Add(100);
				parameter.Add(frameDelay);
			break;
			case 9:
				activeNr = 803;
				frameDelay = 1;
				offsetY = 4;
				width = 18;
				height = 28;
				parameter.Add(150);
				parameter.Add(frameDelay);
			break;
			case 10:
				activeNr = 803;
				frameDelay = 1;
				offsetY = 4;
				width = 18;
				height = 28;
				parameter.Add(200);
				parameter.Add(frameDelay);
			break;
			case 11:
				activeNr = 803;
				frameDelay = 1;
				offsetY = 4;
				width = 18;
				height = 28;
				parameter.Add(250);
				parameter.Add(frameDelay);
			break;
			case 12:
				activeNr = 803;
				frameDelay = 1;
				offsetY = 4;
				width = 18;
				height = 28;
				parameter.Add(300);
				parameter.Add(frameDelay);
			break;
			case 13:
				// Cases 13 and 14 differ only in the sign of the y velocity and in the rotation
				// point, which equals the item code.
				activeNr = 855;
				mobile = true;
				width = 54;
				height = 36;

				frameDelay = 0;
				parameter.Add(1);//animation speed
				parameter.Add(-1);//y-vel
				parameter.Add(0);//x-vel
				parameter.Add(13);//rotation point
				parameter.Add(0);//delay
				parameter.Add(0);//dest. reached
				parameter.Add(2);//mAI
			break;
			case 14:
				activeNr = 855;
				mobile = true;
				width = 54;
				height = 36;

				frameDelay = 0;
				parameter.Add(1);//animation speed
				parameter.Add(1);//y-vel
				parameter.Add(0);//x-vel
				parameter.Add(14);//rotation point
				parameter.Add(0);//delay
				parameter.Add(0);//dest. reached
				parameter.Add(2);//mAI
			break;
			case 16:
				activeNr = 903;
				mobile = true;
				frameDelay = 0;
				// The counter is incremented before it is stored, so each of codes 16 to 19 takes
				// a fresh path number one higher than the last one handed out.
				mAI_pathNumber++;
				parameter.Add(mAI_pathNumber);
				parameter.Add(0);//delay
				parameter.Add(0);//mAI
			break;
			case 17:
				activeNr = 903;
				mobile = true;
				frameDelay = 0;
				mAI_pathNumber++;
				parameter.Add(mAI_pathNumber);
				parameter.Add(0);//delay
				parameter.Add(0);//mAI
			break;
			case 18:
				activeNr = 903;
				mobile = true;
				frameDelay = 0;
				mAI_pathNumber++;
				parameter.Add(mAI_pathNumber);
				parameter.Add(0);//delay
				parameter.Add(0);//mAI
			break;
			case 19:
				activeNr = 903;
				mobile = true;
                frameDelay = 0;
				mAI_pathNumber++;
				parameter.Add(mAI_pathNumber);
				parameter.Add(0);//delay
				parameter.Add(0);//mAI
			break;
			case 21:
				activeNr = 748;
				mobile = true;
				reload = false;
                frameDelay = 0;
				width = 27;
				height = 54;
				// Codes 21 to 24, 32, 101 and 103 all advance this same wall counter. A wall's
				// number therefore depends on how many of these codes were converted before it.
				mAI_tempWallNumber++;
				parameter.Add(mAI_tempWallNumber);
			break;
			case 22:
				activeNr = 749;
				mobile = true;
				reload = false;
                frameDelay = 0;
				width = 27;
				height = 54;
				mAI_tempWallNumber++;
				parameter.Add(mAI_tempWallNumber);
			break;
			case 23:
				activeNr = 750;
				mobile = true;
				reload = false;
                frameDelay = 0;
				width = 27;
				height = 54;
				mAI_tempWallNumber++;
				parameter.Add(mAI_tempWallNumber);
			break;
			case 24:
				activeNr = 751;
				mobile = true;
				reload = false;
                frameDelay = 0;
				width = 27;
				height = 54;
				mAI_tempWallNumber++;
				parameter.Add(mAI_tempWallNumber);
			break;
			case 25:
				// Codes 25 to 28 are static and non-reloading, with the same offsets and box. Only
				// the sprite differs, running 744 to 747.
				activeNr = 744;
				mobile = false;
				reload = false;
               	offsetX = 4;
				offsetY = -2;
				width = 29;
				height = 17;
			break;
			case 26:
				activeNr = 745;
				mobile = false;
				reload = false;
				offsetX = 4;
				offsetY = -2;
				width = 29;
				height = 17;
			break;
			case 27:
				activeNr = 746;
				mobile = false;
				reload = false;
				offsetX = 4;
				offsetY = -2;
				width = 29;
				height = 17;
			break;
			case 28:
				activeNr = 747;
				mobile = false;
				reload = false;
			   	offsetX = 4;
				offsetY = -2;
				width = 29;
				height = 17;
			break;
			case 29:
			    activeNr = 949;
				mobile = false;
				reload = false;
				frameDelay = 0;
				offsetX = 1;
				offsetY = -30;
				width = 55;
				height = 60;
				// Stores the index of the last flag entry. With an empty flagPositions list this
				// is -1.
				parameter.Add(Globals.flagPositions.Count - 1);
				parameter.Add(1);
				parameter.Add(1);
			break;
			
			case 32:
				activeNr = 930;
				reload = false;
				mobile = true;
				frameDelay = 3;
				width = 20;
				height = 60;
				mAI_tempWallNumber++;
				parameter.Add(mAI_tempWallNumber);
				parameter.Add(3);//anim rate
				parameter.Add(0);//cur anim #
			break;

			case 35:
				activeNr = 899;
				mobile = true;
				frameDelay = 0;
				width = 47;
				height = 35;
				parameter.Add(150);//move time
				parameter.Add(2);//number of projectiles in the round.
				parameter.Add(0);//delay
				// Reads back the move time added three lines earlier, so slots 0 and 3 both hold
				// it (150 here). This only works because slot 0 is already filled.
				parameter.Add(parameter[0]);//Move Time
				parameter.Add(3);//AI
			break;
			case 36:
				activeNr = 895;
				mobile = true;
				frameDelay = 0;
				width = 47;
				height = 35;
				parameter.Add(150);//move time
				parameter.Add(2);//number of projectiles in the round.
				parameter.Add(0);//delay
				parameter.Add(parameter[0]);//Move Time
				parameter.Add(3);//AI
			break;
			case 37:
				activeNr = 899;
				mobile = true;
				frameDelay = 0;
				width = 47;
				height = 35;
				parameter.Add(250);//move time
				parameter.Add(2);//number of projectiles in the round.
				parameter.Add(0);//delay
				parameter.Add(parameter[0]);//Move Time
				parameter.Add(3);//AI
			break;
			case 38:
				activeNr = 895;
				mobile = true;
				frameDelay = 0;
				width = 47;
				height = 35;
				parameter.Add(250);//move time
				parameter.Add(2);//number of projectiles in the round.
				parameter.Add(0);//delay
				parameter.Add(parameter[0]);//Move Time
				parameter.Add(3);//AI
			break;

			case 41:
				// Codes 41 to 44 pair sprites 883 and 889 with move times 100 or 150. Unlike codes
				// 35 to 38, they do not copy the move time a second time and leave width and
				// height at 0.
				activeNr = 883;
				mobile = true;
				frameDelay = 0;
				parameter.Add(100);//move time
				parameter.Add(1);//number of projectiles in the round.
				parameter.Add(0);//delay
				parameter.Add(0);//AI
			break;
			case 42:
				activeNr = 889;
				mobile = true;
				frameDelay = 0;
				parameter.Add(100);
				parameter.Add(1);
				parameter.Add(0);
				parameter.Add(0);
			break;
			case 43:
				activeNr = 883;
				mobile = true;
				frameDelay = 0;
				parameter.Add(150);//move time
				parameter.Add(1);//number of projectiles in the round.
				parameter.Add(0);//delay
				parameter.Add(0);//AI
			break;
			case 44:
				activeNr = 889;
				mobile = true;
				frameDelay = 0;
				parameter.Add(150);
				parameter.Add(1);
				parameter.Add(0);
				parameter.Add(0);
			break;
			case 47:
				// Picks one of 14 sprites, 728 to 741. The single parameter is the string "loop".
				activeNr = rand.Next(0,14) + 728;
				frameDelay = 3;
				offsetY = -1;
				width = 21;
				height = 23;
				parameter.Add("loop");
			break;
			case 48:
				// One of three sprites, 863 to 865, moving with x velocity -1. Code 49 uses
				// sprites 873 to 875 with x velocity +1.
				activeNr = rand.Next(0,3) + 863;
				mobile = true;
				width = 64;
				height = 35;

				frameDelay = 0;
				parameter.Add(1);//animation speed
				parameter.Add(0);//y-vel
				parameter.Add(-1);//x-vel
				parameter.Add(0);//delay
				parameter.Add(3);//mAI
			break;
			case 49:
				activeNr = rand.Next(0,3) + 873;
				mobile = true;
				width = 64;
				height = 35;

				frameDelay = 0;
				parameter.Add(1);//animation speed
				parameter.Add(0);//y-vel
				parameter.Add(1);//x-vel
				parameter.Add(0);//delay
				parameter.Add(3);//mAI
			break;
			
				case 50:
					// Codes 50 to 55 alternate sprites 768 and 753, each paired with move time
					// 100, 150 or 250.
					activeNr = 768;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(100);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
				case 51:
					activeNr = 753;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(100);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
				case 52:
					activeNr = 768;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(150);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
				case 53:
					activeNr = 753;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(150);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
				case 54:
					activeNr = 768;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(250);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
				case 55:
					activeNr = 753;
					mobile = true;
					frameDelay = 0;
					width = 40;
					height = 35;
					parameter.Add(250);//move time
					parameter.Add(1);//number of projectiles in the round.
					parameter.Add(0);//delay
					parameter.Add(0);//AI
				break;
			case 56:
				activeNr = 844;
				width = 27;
				height = 26;
				frameDelay = 1;
				// Codes 56, 58 and 59 each store a random value from 1 to 39, as code 6 does.
				parameter.Add(rand.Next(1,40));
			break;
			case 57:
				activeNr = 826;
				width = 11;
				height = 9;
				frameDelay = 1;
				parameter.Add(2);
				parameter.Add(1);
				parameter.Add(1);
			break;
			case 58:
				activeNr = 845;
				width = 26;
				height = 26;
				frameDelay = 1;
				parameter.Add(rand.Next(1,40));
			break;
			case 59:
				activeNr = 846;
				width = 20;
				height = 26;
				frameDelay = 1;
				parameter.Add(rand.Next(1,40));
			break;
			case 60:
				activeNr = 952;
				mobile = true;
				width = 37;
				height = 37;
				frameDelay = 0;
				// The list mixes a string state with integers, so whatever reads these parameters
				// must cast each slot by its index.
				parameter.Add("dormant");//state
				parameter.Add(0);//cur Anim
				parameter.Add(0);//frameDelay
				parameter.Add(0);//frameCounter
				parameter.Add(1);//y vel
				parameter.Add(0);//x vel
				parameter.Add(0);//AI
				parameter.Add(0);//timer
			break;
			case 61:
				activeNr = 977;
				mobile = true;
				width = 85;
				height = 64;
				frameDelay = 0;
				parameter.Add("initial");//mode
				parameter.Add(20);//charge rate
			break;
			case 101:
				activeNr = 752;
				mobile = true;
				reload = false;
				frameDelay = 0;
				width = 27;
				height = 54;
				parameter.Add(-1);//Direction if mobile
				// Code 101 advances the wall counter but does not store it. Code 102 leaves the
				// counter alone and stores -2.
				mAI_tempWallNumber++;
			break;
			case 102:
				activeNr = 752;
				mobile = true;
				reload = false;
				frameDelay = 0;
				width = 27;
				height = 54;
				parameter.Add(-2);
			break;
			case 103:
			    // Code 103 only advances the wall counter and then returns the default item.
			    mAI_tempWallNumber++;
			break;
		}
		// frameCount always starts at 0. The parameter list built in this call goes straight into
		// the item, and each call creates its own list.
		return new ActiveItem {
			mobile = mobile,
			activeNr = activeNr,
			reload = reload,
			frameDelay = frameDelay,
			frameCount = 0,
			offsetX = offsetX,
			offsetY = offsetY,
			width = width,
			height = height,
			parameters = parameter,
			location = location
		}; 
	}

    #endregion
}
