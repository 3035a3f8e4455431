/*
 * Pairs a color number with a list of per-frame values; the list is kept by reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
public class ActiveColor
{
	public int ColorNumber;
	public List<int> ColorsPerFrame;

	public ActiveColor(int colorNr, List<int> lstColorsPerFrame) {
		ColorNumber = colorNr;
		ColorsPerFrame = lstColorsPerFrame;
	}
}
}
