/*
 * Runs each FileExtractor.Decode method on a few hand-made bytes and checks the result, pixel by
 * pixel or sample by sample, against values traced by hand. Palette, Opaque and Pixel are shared:
 * each image test decodes through the eight-entry Palette and compares Pixel's r,g,b,a with
 * Opaque, and ExtractionTests reads its sprites through Pixel too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileExtractor;
using UnityEngine;
using Xunit;

namespace Apprentice.Tests
{
    public class DecodeTests
    {
        // index i -> {10i, 20i, 30i}, indexes 0-7
        internal static Dictionary<int, byte[]> Palette = Enumerable.Range(0, 8).ToDictionary(i => i, i => new byte[] { (byte)(10 * i), (byte)(20 * i), (byte)(30 * i) });

        // pixel (x, y from the top) as r,g,b,a
        internal static byte[] Pixel(Sprite sprite, int x, int y)
        {
            int width = (int)sprite.rect.width, height = (int)sprite.rect.height;
            // GetPixels32 rows run from the bottom, so row y from the top is row height-1-y: in a
            // 2x2 sprite (0, 0) reads index 2 and (1, 1) reads index 1.
            Color32 c = sprite.texture.GetPixels32()[(height - 1 - y) * width + x];
            return new[] { c.r, c.g, c.b, c.a };
        }

        /// <summary>
        /// Opaque(2) is {20, 40, 60, 255}.
        /// </summary>
        internal static byte[] Opaque(int index) { return Palette[index].Concat(new byte[] { 255 }).ToArray(); }

        [Fact]
        public void ClutGivesPaletteColoursTransparencyAndResizesFirst()
        {
            byte[] data = { 1, 0xFF, 2, 9 }; // 9: no such colour
            // In rows of 2, row 0 is 1, 0xFF and row 1 is 2, 9, so (0, 1) holds colour 2 and both
            // right-hand pixels must come out transparent.
            Sprite sprite = Decode.CLUT(data, 2, 0, Palette);
            Assert.Equal(new[] { 2f, 2f }, new[] { sprite.rect.width, sprite.rect.height });
            Assert.Equal(Opaque(1), Pixel(sprite, 0, 0));
            Assert.Equal(Opaque(2), Pixel(sprite, 0, 1));
            Assert.Equal(0, Pixel(sprite, 1, 0)[3]);
            Assert.Equal(0, Pixel(sprite, 1, 1)[3]);

            Sprite resized = Decode.CLUT(data, 2, 2, Palette, new ImgResize(1, 1)); // a row on top, a column on the right
            // The old top row moves down to y 1, so the old (0, 0) is checked at (0, 1) and the
            // new top-left is empty.
            Assert.Equal(new[] { 3f, 3f }, new[] { resized.rect.width, resized.rect.height });
            Assert.Equal(0, Pixel(resized, 0, 0)[3]);
            Assert.Equal(Opaque(1), Pixel(resized, 0, 1));
            Assert.Equal(Opaque(2), Pixel(resized, 0, 2));
        }

        [Fact]
        public void Rl7RunsAndRunsToTheEndOfTheLine()
        {
            // line 0: colour 1 twice, colour 3 once, colour 5 to the end; line 1: colour 6 to the end; then an unfinished frame
            byte[] data = { 0x81, 2, 0x03, 0x85, 0, 0x86, 0, 0x01 };
            // Width 5 and height 2 close a frame after 10 pixels; the trailing 0x01 starts a frame
            // the data ends inside, so only frame 0 is yielded, its index formatted into
            // f-{0}.bmp.
            var frames = Decode.RLE(data, new[] { Palette }, null, 5, 2, "f-{0}.bmp").ToList();
            Assert.Equal("f-0.bmp", Assert.Single(frames).FileName);
            Sprite s = frames[0].SpriteData;
            int[] expected = { 1, 1, 3, 5, 5, 6, 6, 6, 6, 6 };
            for (int i = 0; i < 10; i++) Assert.Equal(Opaque(expected[i]), Pixel(s, i % 5, i / 5));
        }

        [Fact]
        public void DyuvLineFromItsStartValues()
        {
            // dU|dY0 dV|dY1: Q[1],Q[2] Q[3],Q[4]; then Q[15],Q[8] Q[0],Q[15] (wrapping at 256)
            byte[] data = { 0x12, 0x34, 0xF8, 0x0F };
            // Each byte pair gives two pixels sharing one U and one V, and Y is a running sum:
            // pixel 2's Y is 36 plus Q[8] = 164, and pixel 3's is 164 plus Q[15] = 163, so Q[15]
            // adds 255 modulo 256.
            var frame = Assert.Single(Decode.DYUV(data, 4, 1, new List<byte[]> { new byte[] { 16, 128, 128 } }, "DYUV.bmp"));
            // Y,U,V = 20,129,137 / 36,129,137 / 164,128,137 / 163,128,137, to RGB by hand
            byte[][] expected = { new byte[] { 32, 13, 22, 255 }, new byte[] { 48, 29, 38, 255 }, new byte[] { 176, 158, 164, 255 }, new byte[] { 175, 157, 163, 255 } };
            for (int x = 0; x < 4; x++) Assert.Equal(expected[x], Pixel(frame.SpriteData, x, 0));
        }

        [Fact]
        public void AdpcmSoundGroupToPcm()
        {
            byte[] group = new byte[128];
            group[4] = 0x04; // unit 0: filter 0, range 4
            group[5] = 0x20; // unit 1: filter 2, range 0
            group[16] = 0x14; // unit 0 sample 0: 4; unit 1 sample 0: 1
            group[20] = 0x0C; // unit 0 sample 1: -4
            var coding = new CodingData();
            AudioInfo pcm = Decode.ADPCM(new List<AudioInfo> { new AudioInfo(group, coding) });
            Assert.Same(coding, pcm.CodingData);
            // ADPCMData now holds 16-bit PCM, two bytes a sample; the 224 samples are 8 units of
            // 28, so unit 1's output starts at index 28.
            short[] samples = Enumerable.Range(0, pcm.ADPCMData.Length / 2).Select(i => BitConverter.ToInt16(pcm.ADPCMData, 2 * i)).ToArray();
            Assert.Equal(8 * 28, samples.Length);
            // 4<<12>>4; -4<<12>>4; then unit 1: 1<<12, 1.796875*4096, 1.796875*7360 - 0.8125*4096
            Assert.Equal(new short[] { 1024, -1024, 0 }, samples.Take(3));
            // Unit 0's third sample is 0 because filter 0 uses no earlier samples, while unit 1's
            // filter 2 keeps building on its first sample although its later nibbles are 0.
            Assert.Equal(new short[] { 4096, 7360, 9897 }, samples.Skip(28).Take(3));
        }

        [Fact]
        public void WavChunksToAudioClip()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // The RIFF size is left at 0; the 18-byte fmt chunk gives PCM (1), 2 channels, 18900
            // Hz, 75600 bytes a second, 4-byte blocks, 16 bits and a zero extra-size field.
            w.Write("RIFF\0\0\0\0WAVEfmt ".ToCharArray()); w.Write(18);
            w.Write((short)1); w.Write((short)2); w.Write(18900); w.Write(18900 * 4); w.Write((short)4); w.Write((short)16); w.Write((short)0);
            w.Write("odd ".ToCharArray()); w.Write(1); w.Write((short)0); // a 1-byte chunk and its pad byte
            // The data chunk can only be found by skipping the odd chunk and its pad byte; its 8
            // bytes at 4 bytes a frame give 2 samples per channel.
            w.Write("data".ToCharArray()); w.Write(8);
            w.Write((short)16384); w.Write((short)-16384); w.Write(short.MinValue); w.Write((short)0);
            AudioClip clip = Decode.WAVtoAudioClip(stream.ToArray(), "a.wav");
            Assert.Equal(new[] { 2, 2, 18900 }, new[] { clip.channels, clip.samples, clip.frequency });
            float[] samples = new float[4];
            clip.GetData(samples, 0);
            // Each value is divided by 32768: 16384 gives 0.5 and short.MinValue gives -1,
            // interleaved left then right.
            Assert.Equal(new[] { 0.5f, -0.5f, -1f, 0f }, samples);
        }

        [Fact]
        public void CompiledRoutinesDrawIgnoreAndConcatenate()
        {
            byte[] code =
            {
                0x10, 0xFC, 0, 1, 0x10, 0xBC, 0, 2, 0x4E, 0x75, // MOVE.B #1,(A0)+  MOVE.B #2,(A0)  RTS
                0x10, 0xBC, 0, 3, 0x4E, 0x75,                   // MOVE.B #3,(A0)  RTS (ignored)
                0xD0, 0xFC, 0x01, 0x80, 0x10, 0xBC, 0, 4, 0x4E, 0x75, // ADDA.W #384,A0  MOVE.B #4,(A0)  RTS
            };
            // Mode 'V' with 2 sprites and dimensions 2, 3 stacks the two drawn sprites into a
            // single 2x3 sprite.
            var concat = new SpriteConcatenationData { Mode = 'V' };
            concat.LstNrSprites.Add(2);
            concat.LstDimensions.Add(new List<int> { 2, 3 });
            // The three bools line up with the three routines; the true in the second place
            // matches the routine left out.
            var actions = new OptionalActions(new List<SpriteConcatenationData> { concat }, new List<bool> { false, true, false });
            var assets = Decode.CompiledSprite("b - {0}.bmp", code, new[] { Palette }, new List<int>(), actions);
            // sprite 0 is 2x1 (1 2), sprite 1 is 1x2 (- / 4): stacked into 2x3
            Assert.Equal("b - 0.bmp", Assert.Single(assets).FileName);
            Sprite s = assets[0].SpriteData;
            Assert.Equal(new[] { 2f, 3f }, new[] { s.rect.width, s.rect.height });
            Assert.Equal(Opaque(1), Pixel(s, 0, 0));
            Assert.Equal(Opaque(2), Pixel(s, 1, 0));
            // ADDA.W #384 moves A0 one line down, so sprite 1's only pixel sits under an empty one
            // and lands at y 2 of the stack.
            Assert.Equal(Opaque(4), Pixel(s, 0, 2));
            foreach (var (x, y) in new[] { (0, 1), (1, 1), (1, 2) }) Assert.Equal(0, Pixel(s, x, y)[3]);
        }
    }
}
