/*
 * Holds one boss's state: hit points, frame counts, a jump list, a status string, and two groups
 * of named position lists, original positions and current positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts;

namespace ApprenticeCore
{
	public class BossData
	{
		public int hitPoints;
		public int hurtFC;
		public int partFC;
		public int nrParts;
		public IList<object> jump;

		public string status;

		// feet/hole, chest/cape, chest/hole, chest/sword, head/plume, head/eyes, feet, chest, head
		// naming conventions
		public PosOrig posOrig;
		public Pos pos;

		// en-block initialization
		public BossData ()
		{
			// Only the two holder objects are created here, so pos and posOrig are never null
			// after construction; every list inside them stays null until assigned.
			posOrig = new PosOrig();
			pos = new Pos();
		}

		public class PosOrig
		{
			public IList<decimal> feet;
			public IList<decimal> chest;
			public IList<decimal> head;
		}

		public class Pos
		{
			public IList<decimal> feetHole;
			public IList<decimal> chestCape;
			public IList<decimal> chestHole;
			public IList<decimal> sword;
			public IList<decimal> headPlume;
			public IList<decimal> headEyes;
			public IList<decimal> feet;
			public IList<decimal> chest;
			public IList<decimal> head;
		}
	}
}
