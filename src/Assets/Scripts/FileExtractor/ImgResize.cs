/*
 * Four integer edge amounts, top, right, bottom and left; all default to 0, and bottom and left
 * may be omitted.
 */
using UnityEngine;

namespace FileExtractor
{
public class ImgResize
{
	public int Top;
	public int Right;
	public int Bottom;
	public int Left;

	public ImgResize() {
		Top = 0;
		Right = 0;
		Bottom = 0;
		Left = 0;
	}
	public ImgResize(int top, int right, int bottom = 0, int left = 0) {
		Top = top;
		Right = right;
		Bottom = bottom;
		Left = left;
	}

}
}
