using System;
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
// SKELETON - the real decoders are being written (issue 3); signatures as the ExtractData parts call them.
public static class Decode
{
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut) { throw new NotImplementedException(); }
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut, ImgResize imgResize) { throw new NotImplementedException(); }
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut, char mode) { throw new NotImplementedException(); }
	public static IList<Asset> CompiledSprite(string nameFormat, byte[] code, IList<Dictionary<int, byte[]>> colorTables, IList<int> colorTableIndexes, OptionalActions actions = null) { throw new NotImplementedException(); }
	public static IList<Asset> CompressedSound(byte[] subFile, string nameFormat) { throw new NotImplementedException(); }
	public static IList<Sprite> ActivePalette(byte[] data, int width, int height, Dictionary<int, byte[]> clut, IList<ActiveColor> activeColors, char mode) { throw new NotImplementedException(); }
	public static IEnumerable<Asset> RLE(byte[] data, IList<Dictionary<int, byte[]>> colorTables, IList<int> colorTableIndexes, int width, int height, string nameFormat) { throw new NotImplementedException(); }
	public static IEnumerable<Asset> DYUV(byte[] data, int width, int height, IList<byte[]> startValues, string name) { throw new NotImplementedException(); }
	public static AudioInfo ADPCM(IList<AudioInfo> sectors) { throw new NotImplementedException(); }
	public static AudioClip WAVtoAudioClip(byte[] wav, string name) { throw new NotImplementedException(); }
}
}
