/*
 * Runs the extractor end to end: DiscImage writes an image to a temp folder, GetFileTable finds a
 * file in its directory, GetSubFile reads its bytes back and, in the first test, ExtractAssets
 * decodes them. Program's disc flags are static and read by those calls, so each test sets them
 * first, and the split test restores DiscIsSplit in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileExtractor;
using Xunit;

namespace Apprentice.Tests
{
    public class ExtractionTests
    {
        [Fact]
        public void HiGfxFromADiscImageGivesItsImageAndCompiledSprites()
        {
            // 888 bytes: 120 zeros, then 256 r,g,b entries whose values are i*7 cut to a byte.
            byte[] colours = new byte[120 + 768]; // 256 colours from byte 120
            for (int i = 120; i < colours.Length; i++) colours[i] = (byte)(i * 7);
            byte[] code = { 0x10, 0xBC, 0, 9, 0x4E, 0x75, 0x10, 0xFC, 0, 5, 0x10, 0xBC, 0, 6, 0x4E, 0x75 }; // routine 0 is ignored
            byte[] graphics = new byte[552 + 101200 + code.Length]; // 460x220 image from byte 552, then the routines
            for (int i = 552; i < 552 + 101200; i++) graphics[i] = (byte)(i % 251);
            // The first image byte is 0xFF, which must come out transparent at (0, 0).
            graphics[552] = 0xFF;
            code.CopyTo(graphics, 552 + 101200);
            string image = DiscImage.Write(Path.Combine(Directory.CreateTempSubdirectory().FullName, "disc.bin"),
                new[] { DiscImage.DataFile("hi_gfx.dat", DiscImage.Dat(colours, graphics)) });

            Program.DiscOffset = -1;
            Program.DiscIsScrambled = false;
            IList<string> errors = new List<string>();
            TOC toc = Functions.GetFileTable(image, ref errors);
            TocFile file = toc.Directories[0].Files.Single(f => f.B34 == "hi_gfx.dat");
            byte[] data = Functions.GetSubFile(image, file, ref errors);
            IList<Asset> assets = Functions.ExtractAssets(image, data, "hi_gfx.dat", null, ref errors);

            Assert.Empty(errors);
            // Exactly two assets, in this order: the 460x220 image, then one compiled sprite, as
            // routine 0 is left out.
            Assert.Equal(new[] { "img1_1.bmp", "batch 1 - 0.bmp" }, assets.Select(a => a.FileName));
            byte[] Colour(int index) => new[] { colours[120 + 3 * index], colours[121 + 3 * index], colours[122 + 3 * index], (byte)255 };
            var background = assets[0].SpriteData;
            Assert.Equal(new[] { 460f, 220f }, new[] { background.rect.width, background.rect.height });
            Assert.Equal(0, DecodeTests.Pixel(background, 0, 0)[3]);
            // Rows run top-down in the data, so (3, 7) is the byte 460*7+3 past the image's start.
            Assert.Equal(Colour(graphics[552 + 460 * 7 + 3]), DecodeTests.Pixel(background, 3, 7));
            var sprite = assets[1].SpriteData;
            Assert.Equal(new[] { 2f, 1f }, new[] { sprite.rect.width, sprite.rect.height });
            Assert.Equal(Colour(5), DecodeTests.Pixel(sprite, 0, 0));
            Assert.Equal(Colour(6), DecodeTests.Pixel(sprite, 1, 0));
            Directory.Delete(Path.GetDirectoryName(image), true);
        }

        [Fact]
        public void SplitDiscReadsACdTrackFromTheTracksOwnFile()
        {
            // the rip's files (Track 00 the data, Track 02 the disc's track 3) start 8 bytes before their first sector
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "apprentice-split")).FullName;
            string image = DiscImage.Write(Path.Combine(folder, "disc (Track 00).bin"), new[] { TestDisc.TrackFile("track3.cda") });
            byte[] offset = new byte[8];
            byte[] audio = Enumerable.Range(0, 2352).Select(i => (byte)i).ToArray();
            // Both files get the 8 prefix bytes; the data image is rewritten after DiscImage.Write
            // to get them.
            File.WriteAllBytes(image, offset.Concat(File.ReadAllBytes(image)).ToArray());
            File.WriteAllBytes(image.Replace("00", "02"), offset.Concat(audio).ToArray());
            Program.DiscOffset = -1;
            Program.DiscIsScrambled = false;
            Program.DiscIsSplit = true;
            try
            {
                IList<string> errors = new List<string>();
                TocFile track = Functions.GetFileTable(image, ref errors).Directories[0].Files.Single(f => f.B34 == "track3.cda");
                // The track's bytes come from the Track 02 file, after its 8-byte prefix: the
                // whole 2352-byte sector of 0..255 repeating.
                Assert.Equal(audio, Functions.GetSubFile(image, track, ref errors));
                Assert.Empty(errors);
            }
            finally
            {
                Program.DiscIsSplit = false;
                Directory.Delete(folder, true);
            }
        }
    }
}
