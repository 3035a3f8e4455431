/*
 * Per-unit working state: InputQ starts with keys C-2, C-1 and C set to 0, and OutputQ starts
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{

public class DecodedSoundUnit
{
	public Dictionary<string, double> InputQ = new Dictionary<string, double>();
	public IList<short> OutputQ = new List<short>();
	public DecodedSoundUnit()
	{
		InputQ.Add("C-2", 0);
		InputQ.Add("C-1", 0);
		InputQ.Add("C",   0);
	}
}
}
