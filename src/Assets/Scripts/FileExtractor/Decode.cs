using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Copper68k;
using UnityEngine;

namespace FileExtractor
{
/// <summary>Turns the disc's image, sprite and sound data into Unity sprites and audio clips.</summary>
public static class Decode
{
	/// <summary>The compiled sprites' canvas: 384 bytes a line, 512 lines.</summary>
	private const int Pitch = 384, CanvasSize = Pitch * 512;
	/// <summary>DYUV's quantised deltas.</summary>
	private static readonly int[] DeltaQ = { 0, 1, 4, 9, 16, 27, 44, 79, 128, 177, 212, 229, 240, 247, 252, 255 };
	/// <summary>ADPCM's filter coefficients, by filter number.</summary>
	private static readonly double[] K0 = { 0, 0.9375, 1.796875, 1.53125 }, K1 = { 0, 0, -0.8125, -0.859375 };

	/// <summary>One byte a pixel, a palette index, rows top-down; height 0 means data.Length / width. 0xFF and
	/// indexes the palette lacks are transparent. Null data (a failed ICE.Unpack) gives null.</summary>
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut) {
		if (data == null) return null;
		if (height == 0) height = data.Length / width;
		Color32[] pixels = new Color32[width * height];
		for (int i = 0; i < pixels.Length; i++) {
			byte[] rgb;
			if (data[i] != 0xFF && clut.TryGetValue(data[i], out rgb))
				pixels[(height - 1 - i / width) * width + i % width] = new Color32(rgb[0], rgb[1], rgb[2], 255);
		}
		return ToSprite(pixels, width, height);
	}

	/// <summary>As CLUT, after Functions.ResizeImage has grown or cut the image's edges.</summary>
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut, ImgResize imgResize) {
		SpriteInfo sprite = Functions.ResizeImage(new SpriteInfo(data, width, height == 0 ? data.Length / width : height, 0), imgResize);
		return CLUT(sprite.Data, sprite.Width, sprite.Height, clut);
	}

	/// <summary>As CLUT; mode 'i' marks an image that ICE.Unpack gave (null when unpacking failed).</summary>
	public static Sprite CLUT(byte[] data, int width, int height, Dictionary<int, byte[]> clut, char mode) {
		return CLUT(data, width, height, clut);
	}

	/// <summary>CD-i compiled sprites: 68000 routines, one after the other, each ending with the RTS it returns by.
	/// Each runs (Copper68k) on a canvas of 0xFF with a 384-byte pitch that A0-A6 point at, and is cropped with
	/// Functions.ExtractSprite. Routine k with actions.LstIgnore[k] yields nothing; sprite n gets LstResize[n] and
	/// colour table colorTableIndexes[n] (none given: table 0). ConcatData then joins LstNrSprites[g] sprites into
	/// LstDimensions[g] (-1 or 0: left single); door keys and sludger frames, numbered as these joined sprites, are
	/// overlaid on a copy of the door / base; DctLstActiveColors, keyed by the first sprite, gives one sprite a
	/// frame. Assets are named string.Format(nameFormat, 0, 1, ...).</summary>
	public static IList<Asset> CompiledSprite(string nameFormat, byte[] code, IList<Dictionary<int, byte[]>> colorTables, IList<int> colorTableIndexes, OptionalActions actions = null) {
		if (actions == null) actions = new OptionalActions();
		Memory memory = new Memory(new byte[(CanvasSize + code.Length + 4096) & ~1]);
		Buffer.BlockCopy(code, 0, memory.Bytes, CanvasSize, code.Length);
		IList<SpriteInfo> sprites = new List<SpriteInfo>();
		using (IM68kCore cpu = M68kCoreFactory.Default.Create(M68kCpuModel.M68000, memory)) {
			for (int k = 0, start = 0; start < code.Length; k++) {
				Array.Fill(memory.Bytes, (byte)0xFF, 0, CanvasSize);
				// Reset clears the registers: A0-A6 point at the canvas, which starts at address 0; the RTS returns to 0.
				cpu.Reset((uint)(CanvasSize + start), (uint)memory.Bytes.Length);
				cpu.BeginSubroutine((uint)(CanvasSize + start), (uint)memory.Bytes.Length, 0);
				while (cpu.State.ProgramCounter >= CanvasSize && cpu.State.ProgramCounter < CanvasSize + code.Length) cpu.ExecuteInstruction();
				if (cpu.State.LastOpcode != 0x4E75) break;
				start = (int)cpu.State.LastInstructionProgramCounter + 2 - CanvasSize;
				if (actions.LstIgnore != null && k < actions.LstIgnore.Count && actions.LstIgnore[k]) continue;

				int rows = Array.FindLastIndex(memory.Bytes, CanvasSize - 1, CanvasSize, b => b != 0xFF) / Pitch + 1;
				int width = 0, height = 0, n = sprites.Count;
				byte[] data = Functions.ExtractSprite(Functions.GetNBytes(memory.Bytes, 0, rows * Pitch), Pitch, ref width, ref height);
				SpriteInfo sprite = new SpriteInfo(data, width, height, n < colorTableIndexes.Count ? colorTableIndexes[n] : 0);
				sprites.Add(actions.LstResize != null && n < actions.LstResize.Count ? Functions.ResizeImage(sprite, actions.LstResize[n]) : sprite);
			}
		}

		IList<int> firsts = Enumerable.Range(0, sprites.Count).ToList();
		foreach (SpriteConcatenationData concat in actions.ConcatData ?? new List<SpriteConcatenationData>()) {
			IList<SpriteInfo> joined = new List<SpriteInfo>();
			IList<int> joinedFirsts = new List<int>();
			for (int g = 0, i = 0, count; i < sprites.Count; g++, i += count) {
				count = g < concat.LstNrSprites.Count ? concat.LstNrSprites[g] : 1;
				if (g < concat.LstDimensions.Count && concat.LstDimensions[g][0] > 0) {
					joined.Add(Functions.ConcatenateImages(sprites.Skip(i).Take(count).ToList(), concat.LstDimensions[g], concat.Mode));
					joinedFirsts.Add(firsts[i]);
				} else {
					for (int j = i; j < Math.Min(i + count, sprites.Count); j++) { joined.Add(sprites[j]); joinedFirsts.Add(firsts[j]); }
				}
			}
			sprites = joined;
			firsts = joinedFirsts;
		}

		DoorData door = actions.DoorData;
		if (door.DoorNumber >= 0) door.DoorSpriteInfo = sprites[door.DoorNumber];
		for (int a = 0; a < sprites.Count; a++) {
			if (a != door.DoorNumber && door.IsDoorSprite(a)) sprites[a] = Functions.OverlayImages(sprites[a], Copy(door.DoorSpriteInfo), 0, 0);
			if (actions.SludgerData.LstSludgerFrameNumber.Contains(a)) sprites[a] = Functions.OverlayImages(sprites[a], Copy(sprites[actions.SludgerData.SludgerBaseNumber]), 0, 0);
		}

		IList<Asset> result = new List<Asset>();
		for (int a = 0; a < sprites.Count; a++) {
			SpriteInfo s = sprites[a];
			IList<ActiveColor> colors;
			IList<Sprite> frames = actions.DctLstActiveColors.TryGetValue(firsts[a], out colors)
				? ActivePalette(s.Data, s.Width, s.Height, colorTables[s.ColorTableNr], colors, 'c')
				: new List<Sprite> { CLUT(s.Data, s.Width, s.Height, colorTables[s.ColorTableNr]) };
			foreach (Sprite frame in frames) result.Add(new Asset(string.Format(nameFormat, result.Count), frame));
		}
		return result;
	}

	/// <summary>A sub-file of sound effects, laid out as a .dat (inference: big-endian 16-bit count, 32-bit lengths
	/// at 2+4i, sounds from 2048, each padded to 2048); each sound is CD-i ADPCM sound groups, taken as level C mono
	/// (18.9 kHz). Assets are named string.Format(nameFormat, 1, 2, ...).</summary>
	public static IList<Asset> CompressedSound(byte[] subFile, string nameFormat) {
		IList<Asset> result = new List<Asset>();
		int count = Parser.ArrayToInt(Functions.GetNBytes(subFile, 0, 2)), offset = 2048;
		for (int i = 0; i < count; i++) {
			int length = Parser.ArrayToInt(Functions.GetNBytes(subFile, 2 + 4 * i, 4));
			AudioInfo sound = new AudioInfo(Functions.GetNBytes(subFile, offset, length), new CodingData { SampleFrequency = 1 });
			result.Add(ExtractData.CDA(string.Format(nameFormat, i + 1), ADPCM(new List<AudioInfo> { sound })));
			offset += (length + 2047) / 2048 * 2048;
		}
		return result;
	}

	/// <summary>Colour cycling: one sprite for each entry f of ColorsPerFrame, in which every pixel of an active
	/// ColorNumber shows ColorsPerFrame[f] (mode 'c', the only one used).</summary>
	public static IList<Sprite> ActivePalette(byte[] data, int width, int height, Dictionary<int, byte[]> clut, IList<ActiveColor> activeColors, char mode) {
		IList<Sprite> result = new List<Sprite>();
		for (int f = 0; f < activeColors[0].ColorsPerFrame.Count; f++) {
			byte[] frame = (byte[])data.Clone();
			foreach (ActiveColor color in activeColors)
				for (int i = 0; i < data.Length; i++)
					if (data[i] == color.ColorNumber) frame[i] = (byte)color.ColorsPerFrame[f];
			result.Add(CLUT(frame, width, height, clut));
		}
		return result;
	}

	/// <summary>CD-i RL7 frames of width x height, one after the other until the data ends: byte b is colour b &amp; 0x7F,
	/// once, or if b &amp; 0x80 as many times as the next byte says (0: to the end of the line). Frame n uses colour
	/// table colorTableIndexes[n] (null: table 0) and is named string.Format(nameFormat, n).</summary>
	public static IEnumerable<Asset> RLE(byte[] data, IList<Dictionary<int, byte[]>> colorTables, IList<int> colorTableIndexes, int width, int height, string nameFormat) {
		for (int n = 0, p = 0; ; n++) {
			byte[] frame = new byte[width * height];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; ) {
					if (p >= data.Length || p + (data[p] >> 7) >= data.Length) yield break;
					int b = data[p++], run = b > 0x7F ? data[p++] : 1;
					if (run == 0) run = width - x;
					for (; run > 0 && x < width; run--) frame[y * width + x++] = (byte)(b & 0x7F);
				}
			}
			yield return new Asset(string.Format(nameFormat, n), CLUT(frame, width, height, colorTables[colorTableIndexes == null ? 0 : colorTableIndexes[n]]));
		}
	}

	/// <summary>CD-i DYUV frames of width x height, one after the other: each line starts from startValues[y] = {Y,U,V};
	/// each byte pair dU|dY0, dV|dY1 adds the quantised deltas (mod 256) and gives two pixels with the new U and V.</summary>
	public static IEnumerable<Asset> DYUV(byte[] data, int width, int height, IList<byte[]> startValues, string name) {
		for (int f = 0, p = 0; (f + 1) * width * height <= data.Length; f++) {
			Color32[] pixels = new Color32[width * height];
			for (int y = 0; y < height; y++) {
				int Y = startValues[y][0], U = startValues[y][1], V = startValues[y][2];
				for (int x = 0; x < width; x += 2, p += 2) {
					U = (U + DeltaQ[data[p] >> 4]) & 0xFF;
					V = (V + DeltaQ[data[p + 1] >> 4]) & 0xFF;
					Y = (Y + DeltaQ[data[p] & 0xF]) & 0xFF;
					pixels[(height - 1 - y) * width + x] = YuvToRgb(Y, U, V);
					Y = (Y + DeltaQ[data[p + 1] & 0xF]) & 0xFF;
					pixels[(height - 1 - y) * width + x + 1] = YuvToRgb(Y, U, V);
				}
			}
			yield return new Asset(string.Format(name, f), ToSprite(pixels, width, height));
		}
	}

	/// <summary>CD-i ADPCM (4 bits a sample) to 16-bit little-endian PCM: each 128-byte sound group of each sector
	/// (18 in a 2324-byte sector) holds 8 sound units of 28 samples, the parameters (range, filter) of unit u at
	/// byte 4+u, its samples in the nibbles (low: even u) of bytes 16+4s+u/2; stereo units alternate left, right.
	/// The coding data is the first sector's.</summary>
	public static AudioInfo ADPCM(IList<AudioInfo> sectors) {
		int channels = 1 + sectors[0].CodingData.MonoStereo;
		int[] old = new int[2], older = new int[2];
		MemoryStream pcm = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(pcm);
		foreach (AudioInfo sector in sectors) {
			byte[] d = sector.ADPCMData;
			for (int g = 0; g + 128 <= d.Length; g += 128)
				for (int unit = 0; unit < 8; unit += channels)
					for (int s = 0; s < 28; s++)
						for (int c = 0; c < channels; c++) {
							int u = unit + c, range = d[g + 4 + u] & 0xF, filter = (d[g + 4 + u] >> 4) & 3;
							int sample = (short)((d[g + 16 + 4 * s + u / 2] >> (u % 2 * 4)) << 12) >> range;
							int value = (int)Math.Clamp(Math.Round(sample + K0[filter] * old[c] + K1[filter] * older[c]), short.MinValue, short.MaxValue);
							older[c] = old[c];
							old[c] = value;
							writer.Write((short)value);
						}
		}
		return new AudioInfo(pcm.ToArray(), sectors[0].CodingData);
	}

	/// <summary>Reads a RIFF WAVE's "fmt " (channels, rate) and "data" (16-bit PCM) chunks into an AudioClip.</summary>
	public static AudioClip WAVtoAudioClip(byte[] wav, string name) {
		int channels = 1, frequency = 0;
		for (int p = 12, size; p + 8 <= wav.Length; p += 8 + size + size % 2) {
			string id = Encoding.ASCII.GetString(wav, p, 4);
			size = BitConverter.ToInt32(wav, p + 4);
			if (id == "fmt ") {
				channels = BitConverter.ToInt16(wav, p + 10);
				frequency = BitConverter.ToInt32(wav, p + 12);
			} else if (id == "data") {
				float[] samples = new float[size / 2];
				for (int i = 0; i < samples.Length; i++) samples[i] = BitConverter.ToInt16(wav, p + 8 + 2 * i) / 32768f;
				AudioClip clip = AudioClip.Create(name, samples.Length / channels, channels, frequency, false);
				clip.SetData(samples, 0);
				return clip;
			}
		}
		return null;
	}

	/// <summary>A sprite of the pixels (rows bottom-up): centre pivot, one unit a pixel.</summary>
	private static Sprite ToSprite(Color32[] pixels, int width, int height) {
		Texture2D texture = new Texture2D(width, height);
		texture.SetPixels32(pixels);
		texture.Apply();
		return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1f);
	}

	/// <summary>CD-i's YUV to RGB.</summary>
	private static Color32 YuvToRgb(int y, int u, int v) {
		return new Color32(Clamp(y + 1.371 * (v - 128)), Clamp(y - 0.336 * (u - 128) - 0.698 * (v - 128)), Clamp(y + 1.732 * (u - 128)), 255);
	}

	/// <summary>Rounded into 0-255.</summary>
	private static byte Clamp(double value) {
		return (byte)Math.Clamp(Math.Round(value), 0, 255);
	}

	/// <summary>A copy with its own pixels.</summary>
	private static SpriteInfo Copy(SpriteInfo sprite) {
		return new SpriteInfo((byte[])sprite.Data.Clone(), sprite.Width, sprite.Height, sprite.ColorTableNr);
	}

	/// <summary>The 68000's memory: canvas from 0, then the code, then the stack.</summary>
	private sealed class Memory : IM68kBus
	{
		public readonly byte[] Bytes;
		public Memory(byte[] bytes) { Bytes = bytes; }
		public byte ReadByte(uint address, ref long cycle, M68kBusAccessKind kind) { return Bytes[address % Bytes.Length]; }
		public ushort ReadWord(uint address, ref long cycle, M68kBusAccessKind kind) { return (ushort)(ReadByte(address, ref cycle, kind) << 8 | ReadByte(address + 1, ref cycle, kind)); }
		public uint ReadLong(uint address, ref long cycle, M68kBusAccessKind kind) { return (uint)ReadWord(address, ref cycle, kind) << 16 | ReadWord(address + 2, ref cycle, kind); }
		public void WriteByte(uint address, byte value, ref long cycle, M68kBusAccessKind kind) { Bytes[address % Bytes.Length] = value; }
		public void WriteWord(uint address, ushort value, ref long cycle, M68kBusAccessKind kind) { WriteByte(address, (byte)(value >> 8), ref cycle, kind); WriteByte(address + 1, (byte)value, ref cycle, kind); }
		public void WriteLong(uint address, uint value, ref long cycle, M68kBusAccessKind kind) { WriteWord(address, (ushort)(value >> 16), ref cycle, kind); WriteWord(address + 2, (ushort)value, ref cycle, kind); }
		public bool HasHostGateway(uint address) { return false; }
		public bool TryInvokeHostGateway(uint programCounter, uint token, M68kCpuState state) { return false; }
		public void ResetExternalDevices(long cycle) { }
	}
}
}
