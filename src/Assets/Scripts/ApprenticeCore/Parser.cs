/*
 * Turns loosely typed values into int, bool, float, decimal or KeyCode without throwing: null or
 * unparsable input gives 0, false or KeyCode.None. Numbers and bools go through ToString and
 * TryParse, which writes the default on failure, so ParseInt turns "12" into 12 but "12.5" or
 * "abc" into 0.
 */
using UnityEngine;
using System;

namespace ApprenticeCore
{
public class Parser {

	public static int ParseInt(System.Object obj) {
		int parse = 0;
		if(obj != null) {
			try {
				int.TryParse(obj.ToString(), out parse);
			}
			catch { parse = 0; }
		}

		return parse;
	}

	public static bool ParseBool(System.Object obj) {
		bool parse = false;
		if(obj != null) {
			try {
				bool.TryParse(obj.ToString(), out parse);
			}
			catch { parse = false; }
		}

		return parse;
	}


	public static float ParseFloat(System.Object obj) {
		float parse = 0;
		if(obj != null) {
			try {
				float.TryParse(obj.ToString(), out parse);
			}
			catch { parse = 0; }
		}

		return parse;
	}

	public static decimal ParseDecimal(System.Object obj) {
		decimal parse = 0;
		if(obj != null) {
			try {
				decimal.TryParse(obj.ToString(), out parse);
			}
			catch { parse = 0; }
		}

		return parse;
	}

	public static Ini ParseIniFile(string filename) {
		return new Ini(filename);
	}

	/// <summary>
	/// Unknown, null or empty names make Enum.Parse throw, and that is mapped to KeyCode.None.
	/// </summary>
	public static KeyCode ParseKeyCode(string keyCode) {
		try {
			return (KeyCode)Enum.Parse(typeof(KeyCode), keyCode);
		}
		catch { return KeyCode.None; }
	}

}
}
