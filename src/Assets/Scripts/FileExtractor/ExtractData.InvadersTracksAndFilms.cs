/*
 * Pulls images and sound out of raw disc sector data. Invaders reads two length tables, where
 * 2048-byte-aligned files follow a 2048-byte table sector. It takes a palette from the second file
 * set and decodes compiled sprites from the first. Factory and Zentevik walk 2352-byte raw sectors
 * and sort them by submode bits in byte 18. They group film sectors into chunks that are decoded
 * as RLE or DYUV frames, and collect audio sectors into one list that is ADPCM-decoded at the end.
 * All CDA overloads end in the three-argument form, which puts a 46-byte WAV header in front of
 * the samples.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileExtractor
{
    public partial class ExtractData
    {
        public static IList<Asset> Invaders(string fileName, byte[] fileData, byte[] fileData2)
        {
            fileData = Functions.GetSectorsData(fileData);
            fileData2 = Functions.GetSectorsData(fileData2);
            // The table starts with a 2-byte file count, followed by one 4-byte length per file
            // from offset 2.
            int fileCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));

            // Mode 2 Form 2 files
            IList<IList<int>> fileList = new List<IList<int>>();
            // The first file begins right after the 2048-byte sector that holds the table.
            int nextFileAddress = 2048;

            for (int i = 0; i < fileCount; i++)
            {
                int fileLength = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 4) + 2, 4));

                IList<int> fileItem = new List<int>();
                // Each entry is [start offset, unpadded length]; only the running address uses the
                // padded length.
                fileItem.Add(nextFileAddress);
                fileItem.Add(fileLength);
                fileList.Add(fileItem);

                // This rounds the length up to a whole sector. For example, 5000 % 2048 = 904, so
                // 1144 is added, giving 6144: the next file starts three sectors later.
                if ((fileLength % 2048) > 0) fileLength += (2048 - (fileLength % 2048));

                nextFileAddress += fileLength;
            }

            // Mode 2 Form 1 files
            int fileCount2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
            IList<IList<int>> fileList2 = new List<IList<int>>();
            // The second table has the same layout and addresses, counted from its own buffer.
            nextFileAddress = 2048;

            for (int i = 0; i < fileCount2; i++)
            {
                int fileLength = Parser.ArrayToInt(Functions.GetNBytes(fileData2, (i * 4) + 2, 4));

                IList<int> fileItem = new List<int>();
                fileItem.Add(nextFileAddress);
                fileItem.Add(fileLength);
                fileList2.Add(fileItem);

                if ((fileLength % 2048) > 0) fileLength += (2048 - (fileLength % 2048));

                nextFileAddress += fileLength;
            }

            // Create an CLUT
            IList<Dictionary<int, byte[]>> colorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, fileList2[0][0] + 120, 768), 128, false);

            // File 0 is animation frames
            int bitStreamStart = 542; // Could (should) be calculated from the DataBlock of the RLE5 frames
            // The frame stream skips a fixed 542-byte prefix of the first file, so its length is
            // that file's length minus 542.
            byte[] bitStream = Functions.GetNBytes(fileData, fileList[0][0] + bitStreamStart, fileList[0][1] - bitStreamStart);

            // This builds flags for indices 0 to 135. Indices with i % 3 equal to 1 or 2 are set,
            // and multiples of 3 stay false (0 false, 1 true, 2 true, 3 false).
            IList<bool> batch0Flags = new List<bool>();
            for (int i = 0; i <= 135; i++) batch0Flags.Add(false);
            IList<int> batch0FlagIndexes = new List<int>();
            for (int i = 1; i <= 135; i += 3) batch0FlagIndexes.Add(i);
            for (int i = 2; i <= 135; i += 3) batch0FlagIndexes.Add(i);
            foreach (int i in batch0FlagIndexes) batch0Flags[i] = true;
            IList<int> batch0PaletteIndexes = new List<int>();
            // There are 45 palette indexes, all 0, so every sprite uses the first color table.
            for (int i = 0; i <= 44; i++) batch0PaletteIndexes.Add(0);
            OptionalActions optionalParams = new OptionalActions(batch0Flags);

            IList<Asset> sprites = Decode.CompiledSprite("batch 0 - {0}.bmp", bitStream, colorTables, batch0PaletteIndexes, optionalParams);
            IList<Asset> assets = new List<Asset>();
            foreach (Asset sprite in sprites) assets.Add(sprite);

            return assets;
        }

        public static Asset CDA(string fileName, AudioInfo audioInfo)
        {
            return CDA(fileName, audioInfo.ADPCMData, audioInfo.CodingData);
        }
        public static Asset CDA(string fileName, byte[] fileData) // Not using coding data
        {
            return CDA(fileName, fileData, null);
        }
        public static Asset CDA(string fileName, byte[] fileData, CodingData codingData)
        {
	        int bitsPerSample = 16;
            int numChannels, sampleRate;

            if (codingData != null)
            {
                // The existing comments map the values: MonoStereo 0/1 gives 1/2 channels, and
                // SampleFrequency 0 gives 37800 while 1 gives (2 - 1) * 18900 = 18900.
                numChannels = (1 + codingData.MonoStereo); // Mono or stereo sound
                sampleRate = ((2 - codingData.SampleFrequency) * 18900); // 37.8K or 18.9K samples per second
            }
            else // Assume CD standard PCM
            {
                numChannels = 2;
                sampleRate = 44100;
            }
            // Example for stereo at 37800 Hz: 37800 * 2 * 16 / 8 = 151200 bytes per second, and
            // blockAlign = 4.
            int byteRate = sampleRate * numChannels * bitsPerSample / 8;
            int blockAlign = numChannels * bitsPerSample / 8;

            int subChunk2Size = Enumerable.Count(fileData);
            // The RIFF size excludes the first 8 bytes ("RIFF" and the size itself), so it is 46 -
            // 8 = 38 plus the sample bytes.
            int chunkSize = 38 + subChunk2Size;

            byte[] waveHeader = new byte[46];
            int pos = 0;

            Functions.AddToByteArray(ref waveHeader, ref pos, "RIFF");
            Functions.AddToByteArray(ref waveHeader, ref pos, (uint)chunkSize); // Chunk Size, Unsigned 32 bit integer
            Functions.AddToByteArray(ref waveHeader, ref pos, "WAVE");
            Functions.AddToByteArray(ref waveHeader, ref pos, "fmt ");
            // The fmt chunk is 18 bytes rather than 16 because it includes the 2-byte extra-size
            // field written below.
            Functions.AddToByteArray(ref waveHeader, ref pos, (uint)18); // Subchunk1Size
            
            Functions.AddToByteArray(ref waveHeader, ref pos, (ushort)1); // AudioFormat, Unsigned 16 bit integer, Linear Quantization if 1
            Functions.AddToByteArray(ref waveHeader, ref pos, (ushort)numChannels); // Unsigned 16 bit integer
            Functions.AddToByteArray(ref waveHeader, ref pos, (uint)sampleRate); // Unsigned 32 bit integer
            Functions.AddToByteArray(ref waveHeader, ref pos, (uint)byteRate); // Unsigned 32 bit integer
            Functions.AddToByteArray(ref waveHeader, ref pos, (ushort)blockAlign); // Unsigned 16 bit integer
            Functions.AddToByteArray(ref waveHeader, ref pos, (ushort)bitsPerSample); // Unsigned 16 bit
            Functions.AddToByteArray(ref waveHeader, ref pos, (ushort)0); // block extra data
            
            Functions.AddToByteArray(ref waveHeader, ref pos, "data");
            Functions.AddToByteArray(ref waveHeader, ref pos, (uint)subChunk2Size);

            int aSize = Enumerable.Count(fileData);
            int bSize = Enumerable.Count(waveHeader);
            // The output is the header followed directly by the unchanged sample bytes.
            byte[] waveFileData = new byte[aSize + bSize];
            System.Buffer.BlockCopy(waveHeader, 0, waveFileData, 0, bSize);
            System.Buffer.BlockCopy(fileData, 0, waveFileData, bSize, aSize);

            // Only a ".cda" name is renamed; a name like "audio.wav" passes through unchanged.
            return new Asset(fileName.Replace(".cda",".wav"), Decode.WAVtoAudioClip(waveFileData, fileName));
        }

        public static IList<Asset> Factory(string fileName, byte[] fileData)
        {
            // Integer division drops any trailing partial sector.
            int sectorCount = (Enumerable.Count(fileData) / 2352);
            IList<Asset> assets = new List<Asset>();

            // File positions 18-21 have interesting flags

            IList<AudioInfo> audioInfo = new List<AudioInfo>();

            // Each entry is the number of film sectors that make up one chunk, in disc order. The
            // first entry (25 sectors) is collected but never decoded, because of the chunkIndex >
            // 0 check below.
            IList<int> frameStreamCount = new List<int>() { 25,
                                                            2,2,2,2,2,2,
                                                            3,3,3,3,3,3,3,3,3,3,3,3,
                                                            4,4,4,4,4 ,4,4,4,4,4,
                                                            4,4,4,4,4 ,4,4,4,4,4,
                                                            4,4,
                                                            5,5,5,5,5 ,5,5,5,5,
                                                            6,6,6,6,6 ,6,6,6,6,6,
                                                            6,
                                                            7,7,7,7,7, 7,7,7,
                                                            8,8,8,8,8 ,8,8,8,8,8,
                                                            7,7,7,7,7 ,7,7,7,7,7,
                                                            8,8,8,8,8 ,8,8,8,8,
                                                            9,9,9,9,9, 9,9,10,10,10,
                                                            10,11,10,10,9,9,8,8,
                                                            8,8,7,7,
            };

            int chunkIndex = 0, s = 0;
            byte[] chunk = new byte[frameStreamCount[chunkIndex] * 2048];
            for (int i = 0; i < sectorCount; i++)
            {
                int thisFileAddress = (i * 2352);

                // Audio is tested first, so a sector with both bit 2 and bit 3 set is treated as
                // audio.
                bool isData = (((fileData[18 + thisFileAddress] & 8) >> 3) > 0); // Is data submode (film)
                bool isAudio = (((fileData[18 + thisFileAddress] & 4) >> 2) > 0); // Is audio submode (music)

                if (isAudio)
                {
                    // The whole sector is parsed so that its data block and coding info travel
                    // together into AudioInfo.
                    Sector sector = Parser.DataBlockToSectors(Functions.GetNBytes(fileData, (i * 2352), 2352))[0];
                    audioInfo.Add(new AudioInfo(sector.DataBlock, sector.SubHeader.Submode.CodingData));
                }
                else if (isData)
                {
                    // A new chunk buffer is allocated at the first sector of each chunk.
                    if (s == 0) chunk = new byte[frameStreamCount[chunkIndex] * 2324];

                    // This copies 2048 bytes starting after the 24-byte sync, header and subheader
                    // into slot s. For example, s = 2 writes at offset 4096.
                    Buffer.BlockCopy(fileData, (i * 2352) + 24, chunk, 2048 * s, 2048);

                    s++;

                    if (s == frameStreamCount[chunkIndex])
                    {
                        if (chunkIndex > 0)
                        {
                            IList<Dictionary<int, byte[]>> colorTables = new List<Dictionary<int, byte[]>>();
                            // Each decoded chunk uses a freshly generated 64-entry CLUT and gives
                            // 384x280 frames named by chunk index.
                            colorTables.Add(Functions.GenerateCLUT(64));
                            foreach (var frame in Decode.RLE(chunk, colorTables, null, 384, 280, "intro-" + chunkIndex + "-{0}.bmp"))
                                assets.Add(frame);
                        }

                        // The code moves to the next chunk only while entries remain.
                        if (chunkIndex + 1 < frameStreamCount.Count())
                        {
                            s = 0;
                            chunkIndex++;
                            chunk = new byte[frameStreamCount[chunkIndex] * 2048];
                        }
                    }
                }
            }

            // All audio sectors, in disc order, are decoded into a single WAV.
            assets.Add(CDA("audio.wav", Decode.ADPCM(audioInfo)));

            return assets;
        }

        public static IList<Asset> Zentevik(string fileName, byte[] fileData)
        {
            // File positions 18-21 have interesting flags

            int sectorCount = (Enumerable.Count(fileData) / 2352);
            IList<Asset> assets = new List<Asset>();
            IList<AudioInfo> audioInfo = new List<AudioInfo>();
            // This list stays empty until a data sector supplies the per-chunk sector counts.
            // Every RL7 sector therefore needs an earlier data sector, or the lookup below has no
            // entry.
            IList<int> frameStreamCount = new List<int>();
            int chunkIndex = 0, s = 0;
            byte[] chunk = new byte[0];
            IList<Dictionary<int, byte[]>> colorTables = new List<Dictionary<int, byte[]>>();

            int chunkIndex2 = 0;
            // The buffer size is 40 * 2324 = 92960 bytes, enough for 40 DYUV sector data blocks.
            byte[] chunk2 = new byte[92960];

            for (int i = 0; i < sectorCount; i++)
            {
                int thisFileAddress = (i * 2352);

                bool isData = (((fileData[18 + thisFileAddress] & 8) >> 3) > 0); // Is data submode (film)
                bool isAudio = (((fileData[18 + thisFileAddress] & 4) >> 2) > 0); // Is audio submode (music)
                // Bit 1 of the submode byte marks video sectors, which are split further by their
                // coding.
                bool isVideo = (((fileData[18 + thisFileAddress] & 2) >> 1) > 0); // Is video submode

                if (isAudio)
                {
                    Sector sector = Parser.DataBlockToSectors(Functions.GetNBytes(fileData, (i * 2352), 2352))[0];
                    audioInfo.Add(new AudioInfo(sector.DataBlock, sector.SubHeader.Submode.CodingData));
                }
                else if (isData)
                {
                    // The count sits 108 bytes into the data area, and the 4-byte chunk sizes
                    // follow from offset 112.
                    int palCount = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 2352) + 24 + 108, 4));

                    for (int x = 0; x < palCount; x++)
                    {
                        frameStreamCount.Add(Parser.ArrayToInt(Functions.GetNBytes(fileData, (i * 2352) + 24 + 112 + (x * 4), 4)));
                    }

                    // The 512-byte palette starts 308 bytes into the data area. Each later data
                    // sector replaces the tables used for the chunks decoded after it.
                    colorTables = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, (i * 2352) + 24 + 308, 512), 128, true);
                }
                else if (isVideo)
                {
                    Sector sector = Parser.DataBlockToSectors(Functions.GetNBytes(fileData, (i * 2352), 2352))[0];
                    if (sector.SubHeader.Submode.CodingData.Coding == Constants.Coding.RL7)
                    {
                        // Unlike Factory, a full 2324-byte data block is stored per sector, so
                        // slot s starts at 2324 * s.
                        if (s == 0) chunk = new byte[frameStreamCount[chunkIndex] * 2324];

                        Buffer.BlockCopy(sector.DataBlock, 0, chunk, 2324 * s, 2324);

                        s++;

                        if (s == frameStreamCount[chunkIndex])
                        {
                            // As in Factory, chunk 0 is gathered but not turned into frames.
                            if (chunkIndex > 0)
                            {
                                foreach (var frame in Decode.RLE(chunk, colorTables, null, 384, 280, "intro-" + chunkIndex + "-{0}.bmp"))
                                    assets.Add(frame);
                            }

                            if (chunkIndex + 1 < frameStreamCount.Count())
                            {
                                s = 0;
                                chunkIndex++;
                            }
                        }
                    } else if (sector.SubHeader.Submode.CodingData.Coding == Constants.Coding.DYUV)
                    {
                        // DYUV sectors fill their own buffer, separate from the RL7 chunk.
                        Buffer.BlockCopy(sector.DataBlock, 0, chunk2, 2324 * chunkIndex2, 2324);

                        chunkIndex2++;

                        // After 40 sectors, one 384x239 image is decoded using grey start values
                        // for each row. The counter is then reset, and every group reuses the name
                        // "DYUV.bmp".
                        if (chunkIndex2 == 40)
                        {
                            int width = 384, height = 239;
                            var startValues = Functions.GenerateYUVStartValues("grey", height);
                            foreach (var frame in Decode.DYUV(chunk2, width, height, startValues, "DYUV.bmp"))
                                assets.Add(frame);
                            chunkIndex2 = 0;
                        }
                    }
                }
            }

            // Audio gathered from anywhere in the file becomes one WAV, just as in Factory.
            assets.Add(CDA("audio.wav", Decode.ADPCM(audioInfo)));

            return assets;
        }
    }
}
