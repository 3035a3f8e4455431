/*
 * SpriteConcatenationData describes joining sprites by a mode character, sprite counts and
 * dimension lists, which both start empty; SpriteInfo pairs raw bytes with width, height and color
 * table number.
 */
using System.Collections;
using System.Collections.Generic;

namespace FileExtractor
{
public class SpriteConcatenationData
{
    public char Mode; //Horizontal/Vertical
    public IList<int> LstNrSprites = new List<int>();
	public IList<IList<int>> LstDimensions = new List<IList<int>>();

}
	public class SpriteInfo
	{
		public int Width;
		public int Height;
		public int ColorTableNr;
		public byte[] Data;
		public SpriteInfo() {}
		public SpriteInfo(byte[] data, int width, int height, int colorTableNr) {
			Width = width;
			Height = height;
			ColorTableNr = colorTableNr;
			Data = data;
		}
	}
}
