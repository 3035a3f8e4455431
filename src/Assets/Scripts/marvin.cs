/*
 * Holds the player character's state in six nested objects (movement, constants, jump, animation,
 * attack, protection), mostly public fields with fixed starting values. Each nested object is
 * created by its field initializer, so all six exist before the constructor body runs. The
 * constructor then sets the values that depend on its arguments: hitbox half-sizes from the tower
 * number and an invincibility count from the flag. Everything else keeps its initializer value or
 * the type default until outside code changes it.
 */
using UnityEngine;
using ApprenticeCore;
using Assets.Scripts;

namespace Assets.Scripts
{
	public class MarvinTemp
	{
		// members
		public Move move = new Move();
		public Constant constant = new Constant();
		public Jump jump = new Jump();
		public Animation animation = new Animation();
		public Attack attack = new Attack();
		public Protection protection = new Protection();

		// init
		public MarvinTemp(int LDtower, bool sg_invincible)
		{
			// Safe to call here because field initializers run before the constructor body, so
			// constant and protection are already instances.
			constant.Init(LDtower);
			protection.Init(sg_invincible);
		}

		// helper
		public class Move
		{
			public decimal speedX;
			public decimal speedY;

			// location data
			public decimal locX = 192;
			public decimal locY = 100;
			public decimal locXp = 192; // for tower 2
			public decimal locYp = 100;

			// move data
			public bool moveLeft;
			public bool moveRight;
			public bool moveUp;
			public bool moveDown;

			public bool hitPlatform;
			public bool hitCeiling;

			// moving platform
			public int onMPnr;
			/// <summary>
			/// Starts at -1 rather than the int default of 0 that onMPnr keeps.
			/// </summary>
			public int cameFrom = -1;
			public bool isSticky;
		}

		public class Constant
		{
			// more constants
			public int hWidth;
			public int hHeight;

			public void Init(int LDtower)
			{
				// Tower 2 gives a wider, flatter box of 15 by 8; any other tower number, including
				// 0 or negatives, gives 9 by 15.
				if (LDtower == 2)
				{
					hWidth = 15;
					hHeight = 8;
				}
				else
				{
					hWidth = 9;
					hHeight = 15;
				}
			}

			// specific - abbey
			public int spriteNum = 501;
			public int boredDelay = 150;
			public int jumpDelay = 12;
			public int jumpLand = 8;

		}

		public class Jump
		{
			public bool jump;
			public bool prevJump;
			public bool finishJump = true;
			public int jumpTime = 200;
		}

		public class Animation
		{
			// animation data
			public int frameCount;
			public int frameDelay = 3;
			public int startCastNr;
			public int currCastNr;
			public int endCastNr;
			public int direction;
			public int lookDir = 1;
			public int boredTime;

			// fix according to sprite
			public int offsetX;
			public int offsetY;
			public int offsetXnext;
			public int offsetYnext;
		}

		public class Attack
		{
			public bool doesAttack;
			public bool hit;
			public int length;
		}

		public class Protection
		{
			public int hit;
			public int angel;
			public int invincible;
			public string dies = "";

			public void Init(bool sg_invincible)
			{
				// When the flag is false nothing is assigned, so invincible stays at the int
				// default of 0.
				if (sg_invincible)
				{
					invincible = 45000;
				}
			}
		}
	}
}
