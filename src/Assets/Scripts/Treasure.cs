using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using ApprenticeCore;
using System.Linq;
using System;
using System.Xml.Serialization;

/// <summary>
/// Bonus screen run as a frame counter in FixedUpdate: 0 setup, 1-25 fade out the game, 26-75 slide
/// in the counters, 76-80 one coin per pass, 81-82 seconds, 83-84 angel points, 85-95 wait for a
/// button, 96-145 fade the game back in, above 145 leave. Loops set frameCount one below the frame
/// to repeat, because the next call increments it first.
/// </summary>
public class Treasure : MonoBehaviour {

	public int frameCount = -1;
	public int nrBonusPoints = -1;
	public int nrAngelPoints = -1;

	private IList<BouncingCoin> bouncingCoins;

	private class BouncingCoin
	{
		public decimal speedX;
		public decimal speedY;
		public decimal offsetX;
		public decimal offsetY;
		public int activeNr;
		public int frameCount;
		public int startNr;
		public int endNr;
	}

	public Dictionary<int, DirectorObject> dctSprite = new Dictionary<int, DirectorObject>();
	public ExtractFilesData extractFilesData;
	public System.Random rand = new System.Random();

	// Use this for initialization
	void Start () {

		IList<string> lstErrors = new List<string>();
		Library.Extract("treas1.dat", ref lstErrors);
		Library.Extract("track19.cda", ref lstErrors);

		// display errors
		if (lstErrors.Count() > 0)
			Functions.SetText("txtFeedback", string.Join("\r\n", lstErrors)); // specific

		// init
		frameCount = -1;
		nrBonusPoints = 0;
		nrAngelPoints = 4795;

		// create sprites
		IList<int> lstSprites = new List<int>() { 754, Constants.SpriteCastNr.PortraitAlpha };
		// Dictionary.Add throws on a duplicate key, so PortraitAlpha must not be 754 or fall in
		// 1..18 or 21..50.
		for (int i = 1; i <= 18; i++)
		{
			lstSprites.Add(i);
		}
		// Sprites 21..50 back coin slots 0..29. animateTreasure draws slot i on sprite 21 + i, so
		// at most 30 slots may exist.
		for (int i = 21; i <= 50; i++)
		{
			lstSprites.Add(i);
		}
		foreach (int i in lstSprites)
		{
			GameObject go = Functions.CreateGameObject(i);
			dctSprite.Add(i, new DirectorObject(go, ""));
		}

		// set cast member
		// * bg
		dctSprite[1].SetMember(1, 9); // abbey.bmp
		// init
		dctSprite[2].SetMember(26, 1); // coinsBonus.bmp
		dctSprite[3].SetMember(15, 9); // dctCoinsBonus.png = 4th cipher
		dctSprite[4].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[5].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[6].SetMember(16, 9); // dctCoinsBonus.png = 3rd cipher
		dctSprite[7].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[8].SetMember(12, 9); // dctTimeBonus.png = cipher 2 seconds
		dctSprite[9].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[10].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[11].SetMember(17, 9); // dctCoinsBonus.png = first cipher
		dctSprite[12].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[13].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[14].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[15].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[16].SetMember(2, 9); // dctBonus0.bmp
		dctSprite[17].SetMember(2, 9); // dctBonus0.bmp
		// a
		dctSprite[18].SetMember(13, 9); // angel.png
		// mobiles
		for (int i = 21; i <= 50; i++)
		{
			// Globals.LDtower + 1 is bouncing coins texture member
			dctSprite[i].SetMember(1, Globals.LDtower + 1);
		}
		dctSprite[754].SetMember(30, 1); // coinsBonus.bmp
		dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 1); // coinsBonus.bmp

		// set loc
		// * bg
		dctSprite[1].SetLoc(192, 140);
		// init
		dctSprite[2].SetLoc(192, 140);
		// dctCoinsBonus.png = 4th cipher
		dctSprite[3].SetLoc(159, 102);
		// dctBonus0.bmp
		dctSprite[4].SetLoc(226, 102);
		// dctBonus0.bmp
		dctSprite[5].SetLoc(238, 102);
		// dctCoinsBonus.png = 3th cipher
		dctSprite[6].SetLoc(154, 83);
		// dctBonus0.bmp
		dctSprite[7].SetLoc(226, 83);
		// dctTimeBonus.png = cipher 2 seconds
		dctSprite[8].SetLoc(237, 82);
		// dctBonus0.bmp
		dctSprite[9].SetLoc(248, 83);
		// dctBonus0.bmp
		dctSprite[10].SetLoc(260, 83);
		// dctCoinsBonus.png = first cipher
		dctSprite[11].SetLoc(150, 64);
		// dctBonus0.bmp
		dctSprite[12].SetLoc(226, 64);
		// dctBonus0.bmp
		dctSprite[13].SetLoc(238, 64);
		// dctBonus0.bmp
		dctSprite[14].SetLoc(250, 64);
		// dctBonus0.bmp
		dctSprite[15].SetLoc(262, 64);
		// dctBonus0.bmp
		dctSprite[16].SetLoc(274, 64);
		// dctBonus0.bmp
		dctSprite[17].SetLoc(286, 64);
		// a
		dctSprite[18].SetLoc(190, 221);
		// mobiles
		for (int i = 21; i <= 50; i++)
		{
			dctSprite[i].SetLoc(192, 140);
		}
		dctSprite[754].SetLoc(192, 140);
		dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetLoc(192, 140);

		// set shader
		for (int i = 3; i <= 18; i++)
		{
			dctSprite[i].SetShader("RemoveBlack");
		}
		for (int i = 21; i <= 50; i++)
		{
			dctSprite[i].SetShader("RemoveGreen");
		}
		dctSprite[754].SetShader("RemoveWhite");

		// set sound
		DirectorSound.GameObject = new GameObject("Sound");

		// set Unity Time.timeScale (Lingo's: puppetTempo)
		Functions.SetFrameTempo();
	}

	// Update is called once per frame
	void FixedUpdate () {

		int nextFrame = Constants.Marker.Treasure; // default

		// add frames
		frameCount++;

		// from onEnterFrame
		if (frameCount == 0)
		{
			
			// get coin, tower and stage from carry
			if (Globals.LDstage < 4 && Globals.LDtower <= 6)
			{
				// Order matters in the two swaps below. Stage takes tower's value before tower is
				// overwritten, and tower is derived from stage before stage resets. Example: stage
				// 4, tower 3 gives stage 3, tower 7; the next visit gives tower 4, stage 1. Stage
				// 4 with tower 6 changes nothing.
				Globals.LDstage++;
			}
			else if (Globals.LDstage == 4 && Globals.LDtower <= 5)
			{
				Globals.LDstage = Globals.LDtower;
				Globals.LDtower = 7;
			}
			else if (Globals.LDtower == 7)
			{
				Globals.LDtower = Globals.LDstage + 1;
				Globals.LDstage = 1;
			}

			// set music - trumpet bonus level
			DirectorSound.playMusicNumber(116);
			DirectorSound.setMusicLevel(255); // full volume

			// visibility
			dctSprite[1].SetVisibility(true);
			dctSprite[1].SetBlend(100);
			dctSprite[2].SetVisibility(false);
			// - show remaining coins
			for (int i = 3; i <= 17; i++)
			{
				dctSprite[i].SetVisibility(false);
			}
			dctSprite[18].SetVisibility(false);
			// - show game
			dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
			dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
			dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100);

			// - mobile
			for (int i = 21; i <= 50; i++)
			{
				dctSprite[i].SetVisibility(false);
			}

			// next
			frameCount++;

		}
		else if (frameCount > 0 && frameCount <= 25)
		{

			// fade out the game
			if (frameCount < 25)
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend(100 - frameCount * 4);
			else
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(false);

		}
		else if (frameCount > 25 && frameCount <= 75)
		{
			
			// show remaining coins
			if (frameCount == 26)
			{
				showTreasureCoins(StatusBar.coins);
				showTreasureTime(StatusBar.nrSeconds);
			}

			// fade in coins counter
			if (frameCount >= 60 && frameCount <= 75)
			{
				dctSprite[2].SetVisibility(true);
				// Integer math: frame 60 gives blend 0 and frame 75 gives 100.
				dctSprite[2].SetBlend((frameCount - 60) * 100 / 15);
			}

			// remaining coins and time shiould slide in
			decimal nextY = 102 + (decimal)Math.Pow(frameCount - 75, 3) / 1389;
			for (int i = 3; i <= 5; i++)
			{
				dctSprite[i].SetLocY(nextY);
				dctSprite[i].SetVisibility(true);
				dctSprite[i].SetBlend(100);
			}
			for (int i = 6; i <= 10; i++)
			{
				dctSprite[i].SetLocY(nextY - 19);
				dctSprite[i].SetVisibility(true);
				dctSprite[i].SetBlend(100);
			}
			for (int i = 11; i <= 17; i++)
			{
				dctSprite[i].SetLocY(nextY - 38);
				dctSprite[i].SetVisibility(true);
				dctSprite[i].SetBlend(100);
			}

		}
		else if (frameCount > 75 && frameCount <= 80)
		{

			// coins are spinning
			if (frameCount == 80)
			{
				if (StatusBar.coins > 0)
				{
					// Each coin takes the five frames 76..80 and is worth 100 points.
					frameCount = 75; // loop at 80

					// first remove one coin
					StatusBar.coins--;
					nrBonusPoints += 100;
					showTreasureCoins(StatusBar.coins);
					showTreasureBonusPoints(nrBonusPoints);

					// create one bouncing coin
					createBouncingCoin(StatusBar.coins);

					// sound
					DirectorSound.playSoundNumber(1);

				}
				else
				{
					// no coins remaining but are bouncing coins active yet?
					bool blnBounced = true;

					// The screen moves on only once every slot is null; animateTreasure nulls a
					// slot when its coin leaves the stage.
					if (bouncingCoins != null)
					{
						int nrCoins = bouncingCoins.Count;
						if (nrCoins > 0)
						{
							for (int i = 0; i < nrCoins; i++)
							{
								if (bouncingCoins[i] != null)
									blnBounced = false;
							}
						}
					}

					// is it time to go to the next screen
					if (!blnBounced)
						frameCount = 75; // loop at 80

				}
			}

			// animate the treasure - bouncing coins
			animateTreasure();

		}
		else if (frameCount > 80 && frameCount <= 82)
		{

			// remaining seconds into bonus - stop counting if 0 seconds remaining!
			if (StatusBar.nrSeconds > 0)
			{
				if (frameCount == 81)
				{
					// sound
					DirectorSound.playSoundNumber(10);
				}

				// Pinning to 81 means the next call sees 82, so the sound plays only on first
				// entry. Each frame takes two seconds for 10 points, and a lone last second gives
				// 5. At 0 seconds the counter runs on to 83.
				frameCount = 81; // loop
				if (StatusBar.nrSeconds > 1)
				{
					StatusBar.nrSeconds -= 2;
					nrBonusPoints += 10;
				}
				else
				{
					StatusBar.nrSeconds = 0;
					nrBonusPoints += 5;
				}
				
				// show remaining seconds and points
				showTreasureTime(StatusBar.nrSeconds);
				showTreasureBonusPoints(nrBonusPoints);

			}

		}
		else if (frameCount > 82 && frameCount <= 84)
		{

			// convert angel points to future points
			if (Marvin.Protection.angel > 0)
			{
				// Same pinning as the seconds: the sound plays once, then the branch repeats on 84
				// until the points are used up. Without an angel the branch is skipped.
				if (frameCount == 83)
				{
					// sound
					DirectorSound.playSoundNumber(2);
				}

				dctSprite[18].SetVisibility(true);
				dctSprite[18].SetBlend(100);
				dctSprite[18].SetMember(13, 0); // 13 = angel1.png

				// With the 4795 set in Start this takes 191 steps of 25 and one final step of 20.
				if (nrAngelPoints > 25)
				{
					nrBonusPoints += 25;
					nrAngelPoints -= 25;
					showTreasureBonusPoints(nrBonusPoints);
					frameCount = 83; // loop
				}
				else if (nrAngelPoints > 0)
				{
					nrBonusPoints += nrAngelPoints;
					nrAngelPoints = 0;
					showTreasureBonusPoints(nrBonusPoints);
					frameCount = 83; // loop
				}
			}

		}
		else if (frameCount > 84 && frameCount <= 95)
		{
			// hold
			// a
			dctSprite[18].SetVisibility(true);
			// Frames 85..95 repeat until one of the three buttons is held. GetKey reads the held
			// state, so a key still down on entry skips at once.
			dctSprite[18].SetBlend(100);
			dctSprite[18].SetMember(14, 0); // 14 = angel2.png

			// get button input
			bool blnMarvinButtonOne = Input.GetKey(Constants.Keys.ButtonOne);
			bool blnMarvinButtonTwo = Input.GetKey(Constants.Keys.ButtonTwo);
			bool blnMarvinButtonThree = Input.GetKey(Constants.Keys.ButtonThree);

			// go to the next screen
			if (blnMarvinButtonOne | blnMarvinButtonTwo | blnMarvinButtonThree)
			{
				// skip
				frameCount = 95;
			}
			else
			{
				// loop at 95
				if (frameCount == 95)
					frameCount = 84;
			}
		}
		else if (frameCount > 95 && frameCount <= 145) // because this direcor movie is much faster I increase the amount of frames here
		{

			// meanwhile in the game - fade in game
			if (frameCount == 96)
			{
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetVisibility(true);
				dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetMember(26, 0);
			}
			// Frame 96 gives blend 2 and frame 145 gives 100. Over the same frames the music level
			// below falls from 249.9 to 0.
			dctSprite[Constants.SpriteCastNr.PortraitAlpha].SetBlend((frameCount - 95) * 2);

			// meanwhile in the music - fade out trumpet
			DirectorSound.setMusicLevel(255 - ((frameCount - 95) * 2) * 2.55m);

		}
		else if (frameCount > 145)
		{

			// print scored remaining coins, time and points next frame
			StatusBar.points += nrBonusPoints;

			nextFrame = Constants.Marker.Init;

			// stop music
			DirectorSound.stopMusic();
			
			// get clean!
			Globals.ClearUnusedGlobalsTreasure();

		}

		// next
		if (nextFrame != Constants.Marker.Treasure)
			Functions.GotoFrame(nextFrame);
	}

	private void showTreasureCoins(int nrCoins)
	{
		// Two digits, each shown as member 2 + digit: units on sprite 5, tens on sprite 4. Values
		// outside 0..99 are clamped. Example: 37 sets sprite 5 to member 9 and sprite 4 to member
		// 5.
		nrCoins = Math.Max(0, Math.Min(nrCoins, 99));

		int nrCipher = 0;
		for (int i = 0; i <= 1; i++)
		{
			nrCipher = nrCoins % 10;
			dctSprite[5 - i].SetMember(2 + nrCipher, 0);

			nrCoins = (nrCoins - nrCipher) / 10;
		}
	}

	private void showTreasureTime(int nrSeconds)
	{
		// Clamped to 9:59. Units of seconds go to sprite 10, tens (base 6) to sprite 9, minutes to
		// sprite 7. Example: 125 seconds shows 2:05 as members 4, 2, 7.
		nrSeconds = Math.Max(0, Math.Min(nrSeconds, 599));
		int nrCipher = nrSeconds % 10;
		dctSprite[10].SetMember(2 + nrCipher, 0);
		nrSeconds = (nrSeconds - nrCipher) / 10;

		nrCipher = nrSeconds % 6;
		dctSprite[9].SetMember(2 + nrCipher, 0);
		nrSeconds = (nrSeconds - nrCipher) / 6;

		nrCipher = nrSeconds % 10;
		dctSprite[7].SetMember(2 + nrCipher, 0);
	}

	private void showTreasureBonusPoints(int nrPoints)
	{
		// Six digits, clamped to 999999: units on sprite 17 down to the highest digit on sprite
		// 12.
		nrPoints = Math.Max(0, Math.Min(nrPoints, 999999));
		int nrCipher = 0;
		for (int i = 0; i <= 5; i++)
		{
			nrCipher = nrPoints % 10;
			dctSprite[17 - i].SetMember(2 + nrCipher, 0);

			nrPoints = (nrPoints - nrCipher) / 10;
		}
	}

	private void createBouncingCoin(int nrCoins)
	{
		// got to an empty bouncing coin slot
		if (bouncingCoins == null)
		{
			bouncingCoins = new List<BouncingCoin>();
		}

		// speed
		decimal nextSpeedX, nextOffsetX;
		// Odd counts throw left and even counts right, at 2..4 units per frame since Next excludes
		// its upper bound. The offset is chosen so that after the first move the coin sits 27 or 9
		// units left of center.
		if (nrCoins % 2 == 1)
		{
			nextSpeedX = -rand.Next(2, 5);
			nextOffsetX = -27 - nextSpeedX;
		}
		else
		{
			nextSpeedX = rand.Next(2, 5);
			nextOffsetX = -9 - nextSpeedX;
		}
		decimal nextSpeedY = 10;

		// offset
		nextOffsetX = Globals.movieWidth / 2 + nextOffsetX;
		decimal nextOffsetY = Globals.movieHeight / 2 - 15; // 125

		// which sprite do we become?
		int startNr = 0;
		int endNr = 0;

		// tower coin
		switch (Globals.LDtower)
		{
			// Only tower 1 has coin frames (700..707). Every other tower, including 7, leaves both
			// numbers at 0, so the coin shows member 0 throughout.
			case 1:
				startNr = 700;
				endNr = 700 + 7;
				break;
			case 2:
				startNr = 0;
				endNr = 0;
				break;
			case 3:
				startNr = 0;
				endNr = 0;
				break;
			case 4:
				startNr = 0;
				endNr = 0;
				break;
			case 5:
				startNr = 0;
				endNr = 0;
				break;
			case 6:
				startNr = 0;
				endNr = 0;
				break;
		}

		// create fresh instance
		BouncingCoin bc = new BouncingCoin();
		bc.speedX = nextSpeedX;
		bc.speedY = nextSpeedY;
		bc.offsetX = nextOffsetX;
		bc.offsetY = nextOffsetY;
		bc.activeNr = startNr; // res = 700.png
		bc.startNr = startNr; // res = 700.png
		bc.endNr = endNr; // res = 707.png
		bc.frameCount = 0;

		// running index
		int iCoin = 0;
		int cBouncingCoins = bouncingCoins.Count;
		// Stops at the first null slot or at the last index. A full list thus yields the last
		// slot, which the non-null check below turns into an Add. An empty list goes straight to
		// Add.
		for (; iCoin < cBouncingCoins - 1 && bouncingCoins[iCoin] != null; iCoin++) ;

		// has leftovers
		if (iCoin < cBouncingCoins)
		{

			// overwrite current
			if (bouncingCoins[iCoin] == null)
				bouncingCoins[iCoin] = bc;

			// add new
			else
				bouncingCoins.Add(bc);

		}
		else
		{
			// add new
			bouncingCoins.Add(bc);
		}
	}

	private void animateTreasure()
	{
		// animate bouncing coins
		if (bouncingCoins != null)
		{
			int cCoins = bouncingCoins.Count;
			if (cCoins > 0)
			{
				for (int i = 0; i < cCoins; i++)
				{

					// get coin
					BouncingCoin bouncingCoin = bouncingCoins[i];
					if (bouncingCoin != null)
					{

						// change speed - y momentum is limited!
						if (bouncingCoin.offsetY <= 65 && bouncingCoin.speedY < 0)
						{
							bouncingCoin.speedY = -bouncingCoin.speedY;
						}
						// Speed drops by 1 per frame and never below -8. A falling coin at or
						// under y 65 is flipped first, so it rebounds with at most 7 per frame.
						bouncingCoin.speedY = Math.Max(-8, bouncingCoin.speedY - 1);

						// move coin
						bouncingCoin.offsetX = bouncingCoin.offsetX + bouncingCoin.speedX;
						bouncingCoin.offsetY = bouncingCoin.offsetY + bouncingCoin.speedY;

						// animate coin
						bouncingCoin.frameCount = bouncingCoin.frameCount + 1;
						// The sprite advances one member every third frame and wraps from endNr
						// back to startNr.
						if (bouncingCoin.frameCount == 3)
						{
							bouncingCoin.frameCount = 0;
							if (bouncingCoin.activeNr == bouncingCoin.endNr)
							{
								bouncingCoin.activeNr = bouncingCoin.startNr;
							}
							else
							{
								bouncingCoin.activeNr = bouncingCoin.activeNr + 1;
							}
						}

						// off stage?
						if (bouncingCoin.offsetX >= Globals.movieWidth + 10 || bouncingCoin.offsetX <= -10)
						{
							// Clearing the slot frees it for reuse. Its sprite stays in place this
							// frame and is hidden on the next call by the null branch.
							bouncingCoin = null;
						}
						else
						{
							dctSprite[21 + i].SetVisibility(true);
							dctSprite[21 + i].SetMember(bouncingCoin.activeNr, 0);
							dctSprite[21 + i].SetBlend(100);
							dctSprite[21 + i].SetLoc(bouncingCoin.offsetX, bouncingCoin.offsetY);
						}

						// update
						bouncingCoins[i] = bouncingCoin;

					}
					else
					{
						// no coin? then no view..
						dctSprite[21 + i].SetVisibility(false);
					}
				}
			}
		}
	}
}
