using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ApprenticeCore
{
public static class StatusBar {
	public static int points = 0;
	public static int lives = 0;
	public static int nrSeconds = 0;
	public static int timeNrSecondsFlag = 0;
	public static IList<int> keys = new List<int>() { 0, 0, 0, 0 };
	public static IList<int> MAGIC = new List<int>() { 0, 0, 0, 0, 0 };
	public static int coins = 0;

	public static void Clear() {
		points = 0;
		lives = 0;
		nrSeconds = 0;

		keys = new List<int>() { 0, 0, 0, 0 };
		MAGIC = new List<int>() { 0, 0, 0, 0, 0 };
		coins = 0;
	}

	public static bool HasMagic() {
		if (MAGIC[0] == 0) { return false; }
		if (MAGIC[1] == 0) { return false; }
		if (MAGIC[2] == 0) { return false; }
		if (MAGIC[3] == 0) { return false; }
		if (MAGIC[4] == 0) { return false; }
		return true;
	}

}
}
