/*
 * Shared counters for the status display: points, lives, seconds, coins, four key slots and five
 * magic slots, plus two enums numbering the tower music. Clear zeroes everything except
 * timeNrSecondsFlag, and HasMagic reports whether all five magic slots are non-zero.
 */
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
	/// <summary>
	/// Clear replaces these lists with new ones, so a reference taken earlier keeps the old counts.
	/// </summary>
	public static IList<int> keys = new List<int>() { 0, 0, 0, 0 };
	public static IList<int> MAGIC = new List<int>() { 0, 0, 0, 0, 0 };
	public static int coins = 0;

	// sound members under which Library keeps the tower music (see Functions.Sound.getTowerStageMusic)
	public enum MemberNr {
		MUS_TE1 = 125, MUS_TE2_G, MUS_TE2_A, MUS_TE2_S, MUS_TE3_F, MUS_TE3_C, MUS_TE4,
		MUS_TE3_S, MUS_TE4_G, MUS_TE5_G, MUS_TE4_S, MUS_TE5_S, MUS_TE5_F
	}

	// CD audio tracks of the tower music, in the same order (track 3 is member 125)
	public enum CD_A_Nr {
		/// <summary>
		/// Values run 3 to 15 alongside MemberNr's 125 to 137, so member n pairs with track n -
		/// 122; MUS_TE4 (131) matches MUSIC_TOWER4_24 (9).
		/// </summary>
		MUSIC_TOWER1_17 = 3, MUSIC_TOWER1_10, MUSIC_TOWER2_18, MUSIC_TOWER2_1, MUSIC_TOWER3_19, MUSIC_TOWER3_23,
		MUSIC_TOWER4_24, MUSIC_TOWER4_31, MUSIC_TOWER5_32, MUSIC_TOWER5_39, MUSIC_TOWER6_40, MUSIC_TOWER6_46, MUSIC_TOWER7
	}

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
