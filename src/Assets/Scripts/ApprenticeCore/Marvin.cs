/*
 * Global mutable state for the player character, grouped into nested static classes for movement,
 * hitbox size and timing values, jumping, animation, attacking and protection. Every field is a
 * public static, so all code in the program shares one copy and reads and writes it directly.
 * Constant.Init and Protection.Init set values from the tower number and Globals.invincible, and
 * Clear resets only the two protection counters.
 */
using System;

namespace ApprenticeCore
{
public static class Marvin {

	public static class Move {
		public static decimal locX = 192;
		public static decimal locY = 100;
		public static decimal locXp = 192;
		public static decimal locYp = 100;
		public static decimal speedX = 0;
		public static decimal speedY = 0;
		public static bool moveLeft = false;
		public static bool moveRight = false;
		public static bool moveUp = false;
		public static bool moveDown = false;

		public static int cameFrom = -1;
		public static bool hitPlatform = false;
		public static bool hitCeiling = false;

		public static int onMPnr = -1;
		public static bool isSticky = false;

		public static int idleFrame = 0;
	}

	public static class Constant {
		/* Half width and height of Marvin's hitbox */
		public static int hWidth;
		public static int hHeight;
		/// <summary>
		/// Until Init runs, both half sizes are 0. Tower 2 gives a 30 by 16 box, and any other
		/// value gives an 18 by 30 box.
		/// </summary>
		public static void Init(int LDtower) {
			if (LDtower == 2) {
				hWidth = 15; hHeight = 8;
			} else {
				hWidth = 9; hHeight = 15;
			}
		}
		public static int spriteNum = 501;
		public static int boredDelay = 150;
		public static int jumpDelay = 12;
		public static int jumpLand = 8;
	}

	public static class Jump {
		public static bool jump = false;
		public static bool prevJump = false;
		public static bool finishJump = true;
		public static int jumpTime = 200;
	}

	public static class Anim {

		public static int frameCount = 0;
		public static int frameDelay = 3;
		public static int startCastNr = 0;
		public static int currCastNr = 0;
		public static int endCastNr = 0;
		public static int lookDir = 1;
		public static int direction = 0;
		public static int boredTime = 0;

		public static int offsetX = 0;
		public static int offsetY = 0;
		public static int offsetXnext = 0;
		public static int offsetYnext = 0;
	}

	public static class Attack {
		public static bool doesAttack = false;
		public static bool hit = false;
		public static int length = 0;
	}

	public static class Protection {
		/// <summary>
		/// Only ever raises invincible; when Globals.invincible is false, the current value is
		/// kept, not zeroed.
		/// </summary>
		public static void Init() {
			if (Globals.invincible) {
				invincible = 54000;
			}
		}
		public static int angel = 0;
		public static int hit = 0;
		public static int invincible = 0;
		public static string dies = "";
	}

	/// <summary>
	/// All other fields, including Protection.hit and dies, keep their values.
	/// </summary>
	public static void Clear() {
		Protection.angel = 0;
		Protection.invincible = 0;
	}
}
}
