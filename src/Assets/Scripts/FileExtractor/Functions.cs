/*
 * Reads raw 2352-byte sectors from a disc image, finds its disc label and file table, and passes
 * each extracted file's bytes to an extractor chosen by file name. It also holds byte-array and
 * indexed-image helpers. ReadFromDisc is the one path into the image: it finds the sync offset
 * once, caches it in Program.DiscOffset, and descrambles sectors when Program.DiscIsScrambled is
 * set. Only GetDiscLabel switches that flag on, so reads made before it use the flag's earlier
 * value. Images are arrays of colour indices, with 0xff used as the fill and transparent value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace FileExtractor
{
	/// <summary>
	/// Stateless static helpers; the state shared between calls lives in Program.DiscOffset and
	/// Program.DiscIsScrambled.
	/// </summary>
	public class Functions {

		#region Read Operations
		
		/// <summary>
		/// Binds the C runtime memset from msvcrt.dll; only InitByteArray uses it, so that helper
		/// needs a platform where this library loads.
		/// </summary>
		[DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr MemSet(IntPtr dest, int c, int count);
		
		/// <summary>
		/// Returns nrSectors raw 2352-byte sectors starting at startSectorNr, shifted by the
		/// image's sync offset and descrambled if the disc is flagged as scrambled.
		/// </summary>
		private static byte[] ReadFromDisc(string fileIn, int startSectorNr, int nrSectors, ref IList<string> lstErrors)
		{
			FileStream fsRawInput = File.Open(@fileIn, FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader readerBinary = new BinaryReader(fsRawInput);
			byte[] arrBufferDataBlock;
			
			// Runs only while no offset is cached: each byte position from 0 to 100000 is tried as
			// the start of the 12-byte sync field, and the first match is kept for every later
			// call.
			if (Program.DiscOffset == -1) {
				for (int i = 0; i <= 100000; i++) {
					bool found = true;
					fsRawInput.Seek(i, SeekOrigin.Begin);
					byte[] syncField = readerBinary.ReadBytes(12);
					
					// The chain leaves found true only when byte 0 is 0x00, bytes 1 to 10 are 0xff
					// and byte 11 is 0x00; any mismatch moves on to the next position.
					if (found && syncField[0] != 00) {
						found = false;
					} else if (found && syncField[1] != 0xff) {
						found = false;
					} else if (found && syncField[2] != 0xff) {
						found = false;
					} else if (found && syncField[3] != 0xff) {
						found = false;
					} else if (found && syncField[4] != 0xff) {
						found = false;
					} else if (found && syncField[5] != 0xff) {
						found = false;
					} else if (found && syncField[6] != 0xff) {
						found = false;
					} else if (found && syncField[7] != 0xff) {
						found = false;
					} else if (found && syncField[8] != 0xff) {
						found = false;
					} else if (found && syncField[9] != 0xff) {
						found = false;
					} else if (found && syncField[10] != 0xff) {
						found = false;
					} else if (found && syncField[11] != 0) {
						found = false;
					} else {
						Program.DiscOffset = i;
						break;
					}
				}
				UnityEngine.Debug.Log(("Disc Offset: " + Program.DiscOffset));
			}
			// Still -1 means no sync field was seen; the error is recorded, but the read below
			// still runs with that offset.
			if (Program.DiscOffset == -1) {
				lstErrors.Add("No syncField found! Checked first 100.000 bytes. Expected < 1.000");
				UnityEngine.Debug.Log(lstErrors[lstErrors.Count - 1]);
			}
			// Byte position is sector number times 2352 plus the sync offset, e.g. sector 16 with
			// offset 0 starts at 37632.
			fsRawInput.Seek((startSectorNr * 2352) + Program.DiscOffset, SeekOrigin.Begin);
			arrBufferDataBlock = readerBinary.ReadBytes(nrSectors * 2352);
			readerBinary.Close();
			
			// The 12 sync bytes of each sector are not descrambled: when i lands on a sector
			// start, it jumps 12 ahead, so sector 0 is XORed from byte 12 with pattern entries 12
			// onward.
			if (Program.DiscIsScrambled) {
				for (int i = 0; i < nrSectors * 2352; i++) {
					if (i % 2352 < 12) { i += 12; }
					arrBufferDataBlock[i] = (byte)(arrBufferDataBlock[i] ^ Constants.DescramblePattern[i % 2352]);
				}
			}
			return arrBufferDataBlock;
		}
		
		#endregion

		#region Helper Methods

		/// <summary>
		/// Returns a new array of size bytes all set to initValue; the array is pinned so the
		/// garbage collector cannot move it while native memset writes to its address, and it is
		/// unpinned before returning.
		/// </summary>
		public static byte[] InitByteArray(byte initValue, int size) {
			byte[] arr = new byte[size];
			GCHandle pinnedArray = GCHandle.Alloc(arr, GCHandleType.Pinned);
			IntPtr pointer = pinnedArray.AddrOfPinnedObject();
			
			MemSet(pointer, initValue, arr.Length);
			pinnedArray.Free();
			return arr;
		}

		/// <summary>
		/// Copies nrBytes starting at start into a new array; Array.Copy throws if the range runs
		/// past the end of input.
		/// </summary>
		public static byte[] GetNBytes(byte[] input, int start, int nrBytes) {
			byte[] result = new byte[nrBytes];
			Array.Copy(input, start, result, 0, nrBytes);

			return result;
		}
		
		/// <summary>
		/// Reads the raw sectors that hold a file record; B15 is used as a byte size and B07 as the
		/// start sector.
		/// </summary>
		public static byte[] GetSubFile(string fileIn, TocFile tocFile, ref IList<string> lstErrors) {
			// Rounds up to whole 2048-byte sectors: B15 = 5000 gives 2 + 1 = 3 sectors, while B15
			// = 4096 gives exactly 2.
			int nrSectorsToRead =  tocFile.B15 / 2048 + ((tocFile.B15 % 2048) > 0 ? 1 : 0);
			int startSectorNr = tocFile.B07;

			// For split images each audio track lives in its own file: "track5.cda" becomes 5,
			// then 4, padded to "04", and every "00" in the path is replaced with it; the read
			// then starts at sector 0 of that file.
			if (Program.DiscIsSplit && tocFile.B34.Contains(".cda")) {
				string trackNr = tocFile.B34.Replace("track", "");
				trackNr = trackNr.Replace(".cda", "");
				trackNr = (Parser.ParseInteger(trackNr) - 1).ToString();
				if (trackNr.Length == 1) { trackNr = "0" + trackNr; }
				fileIn = fileIn.Replace("00", trackNr);
				startSectorNr = 0;
				UnityEngine.Debug.Log(String.Format("trackNr: '{0}' fileIn:'{1}'", trackNr, fileIn));
			}
			
			return ReadFromDisc(fileIn, startSectorNr, nrSectorsToRead, ref lstErrors);
		}
		
		/// <summary>
		/// Turns raw sectors into the concatenated 2048-byte data blocks of the sectors whose
		/// submode D flag is set.
		/// </summary>
		public static byte[] GetSectorsData(byte[] sectorsData) {
			IList<Sector> lstSectors = Parser.DataBlockToSectors(sectorsData);
			int nrD = 0;
			int nrA = 0;
			int nrV = 0;
			int nrVS = 0;
			int nrS = 0;
			
			for (int i = 0; i < lstSectors.Count(); i++) {
				// A block starting with bytes 00 00 01 BA is counted under VS before any submode
				// flag is checked; the remaining sectors are classed by the A, D and V flags, in
				// that order.
				if (lstSectors[i].DataBlock[0] == 0x00 && lstSectors[i].DataBlock[1] == 0x00 && lstSectors[i].DataBlock[2] == 0x01 && lstSectors[i].DataBlock[3] == 0xba) { //VS

					nrVS++;
				} else if (lstSectors[i].SubHeader.Submode.A == 1) {

					nrA++;
				} else if (lstSectors[i].SubHeader.Submode.D == 1) {

					nrD++;
				} else if (lstSectors[i].SubHeader.Submode.V == 1) {

					nrV++;
				} else {

					nrS++;
				}
			}

			// Only the D count sizes the output.
			byte[] result = new byte[nrD * 2048];
			int arrayOffsetResult = 0;
			
			// Blocks are appended in disc order, so file bytes stay contiguous even when other
			// sector kinds are interleaved.
			for (int i = 0; i < lstSectors.Count(); i++) {
				if (lstSectors[i].SubHeader.Submode.D == 1) {
					Buffer.BlockCopy(lstSectors[i].DataBlock, 0, result, arrayOffsetResult, 2048);
					arrayOffsetResult += 2048;
				}
			}
			return result;
		}

		/// <summary>
		/// Writes each character's low byte at offset and advances offset; the array is not grown,
		/// so it must already have room.
		/// </summary>
		public static void AddToByteArray(ref byte[] arrByte, ref int offset, string str) {
			int i; char[] charArr = str.ToCharArray();
			for (i = 0; i < charArr.Length; i++) {arrByte[offset++] = (byte)charArr[i];}
		}
		/// <summary>
		/// Writes the value little-endian, e.g. 0x1234 becomes 34 12, advancing offset by 2.
		/// </summary>
		public static void AddToByteArray(ref byte[] arrByte, ref int offset, ushort i) {byte low; byte high;
			low = (byte)(i & 0xFF); high = (byte)((i >> 8) & 0xFF);
			arrByte[offset++] = low; arrByte[offset++] = high;
		}
		
		/// <summary>
		/// Writes the four bytes lowest first, e.g. 0x11223344 becomes 44 33 22 11, advancing
		/// offset by 4.
		/// </summary>
		public static void AddToByteArray(ref byte[] arrByte, ref int offset, uint i) {byte low; byte mlow; byte mhigh; byte high;
			low   = (byte)( i        & 0xFF);
			mlow  = (byte)((i >>  8) & 0xFF);
			mhigh = (byte)((i >> 16) & 0xFF);
			high  = (byte)((i >> 24) & 0xFF);
			
			arrByte[offset++] = low; arrByte[offset++] = mlow; arrByte[offset++] = mhigh; arrByte[offset++] = high;
		}
		/// <summary>
		/// Same byte order as the uint overload; negative values keep their two's-complement bytes,
		/// so -1 writes ff ff ff ff.
		/// </summary>
		public static void AddToByteArray(ref byte[] arrByte, ref int offset, int i) {byte low; byte mlow; byte mhigh; byte high;
			low   = (byte)( i        & 0xFF);
			mlow  = (byte)((i >>  8) & 0xFF);
			mhigh = (byte)((i >> 16) & 0xFF);
			high  = (byte)((i >> 24) & 0xFF);
			
			arrByte[offset++] = low; arrByte[offset++] = mlow; arrByte[offset++] = mhigh; arrByte[offset++] = high;
		}
		
		#endregion


		#region Methods for Processing
	
		/// <summary>
		/// Builds the TOC by reading the directory table named by the disc label, then reading each
		/// directory's records; returns null when no label is found.
		/// </summary>
		public static TOC GetFileTable(string fileIn, ref IList<string> lstErrors) {
			DiscLabel discLabel = GetDiscLabel(fileIn, ref lstErrors);
			if (discLabel == null) { return null; }

			// B149 gives the sector of the directory table and B137 its length in bytes; only one
			// sector is read, so GetNBytes throws if the length exceeds that sector's data block.
			int tableStart = discLabel.B149;
			int tableLength = discLabel.B137;
			Sector sector = GetSector(fileIn, tableStart, ref lstErrors);
			byte[] tableBytes = GetNBytes(sector.DataBlock, 0, tableLength);
			int tableByte = 0;
			int dirNr = 0;
			TOC result = new TOC();
			TocDir tocDir; TocFile tocFile;
			int i; int j; bool isEndOfDir; int offsetSubFile;

			// Each pass reads one directory table entry; the 1000 cap stops the loop even if
			// lengths never add up to tableLength.
			while (tableByte < tableLength && dirNr < 1000) {
				tocDir = new TocDir();
				// Directory Table Entry...
				tocDir.NameSize         = Parser.ArrayToInt   (GetNBytes(tableBytes, tableByte + 0, 1));
				tocDir.EArecordLength   = Parser.ArrayToInt   (GetNBytes(tableBytes, tableByte + 1, 1));
				tocDir.DirBlockAddress  = Parser.ArrayToInt   (GetNBytes(tableBytes, tableByte + 2, 4));
				tocDir.ParentDirNr      = Parser.ArrayToInt   (GetNBytes(tableBytes, tableByte + 6, 2));
				tocDir.DirectoryName    = Parser.ArrayToString(GetNBytes(tableBytes, tableByte + 8, tocDir.NameSize));
				result.Directories.Add(tocDir);
				i = 0; j = 0; isEndOfDir = false;
				// Read Directory Table
				while (!isEndOfDir && i < 1000) {
					sector = GetSector(fileIn, tocDir.DirBlockAddress + i, ref lstErrors);
					if (sector.SubHeader.Submode.EOF == 1 && sector.SubHeader.Submode.D == 1) {
						isEndOfDir = true;
					}
					offsetSubFile = 0;
					int lp = 1;
					// Records are packed one after another; a first byte of 0 means no more
					// records in this sector.
					while (lp > 0) {
						lp = Parser.ArrayToInt(GetNBytes(sector.DataBlock, offsetSubFile + 0, 1));
						if (lp > 0) {
							tocFile = new TocFile();
							tocFile.B01  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile +  0, 1 ));
							tocFile.B02  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile +  1, 1 ));
							tocFile.B07  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile +  6, 4 ));
							tocFile.B15  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 14, 4 ));
							tocFile.B19  = Parser.ArrayToDate6 (GetNBytes(sector.DataBlock, offsetSubFile + 18, 6 ));
							tocFile.B26  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 25, 1 ));
							tocFile.B27  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 26, 2 ));
							tocFile.B31  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 30, 2 ));
							tocFile.B33  = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 32, 1 ));
							// B33 is the name length, so the three fields after the name are read
							// at offsets shifted by it.
							tocFile.B34  = Parser.ArrayToString(GetNBytes(sector.DataBlock, offsetSubFile + 33, tocFile.B33));
							tocFile.B34n = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 33 + tocFile.B33, 4));
							tocFile.B38n = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 37 + tocFile.B33, 2));
							tocFile.B42n = Parser.ArrayToInt   (GetNBytes(sector.DataBlock, offsetSubFile + 41 + tocFile.B33, 1));
							tocDir.Files.Add(tocFile);
							// B01 is the record's own length, so adding it moves to the next
							// record.
							offsetSubFile += tocFile.B01;
							j++;
						}
					}
					i++;
				}
				// Entries are padded to an even size: a 5-byte name gives 8 + 5 + 1 = 14 bytes.
				tableByte += 8 + tocDir.NameSize + (tocDir.NameSize % 2);
				dirNr++;
			}
			return result;
		}
		
		/// <summary>
		/// Searches sectors 0 to 199 for one whose header matches a fixed four-byte pattern and
		/// parses its data block as the disc label.
		/// </summary>
		public static DiscLabel GetDiscLabel(string fileIn, ref IList<string> lstErrors) {
			DiscLabel result = null;
			int sectorNr = 0;
			Sector sector = null;
			bool found = false;
			while (!found && sectorNr < 200) {
				sector = GetSector(fileIn, sectorNr, ref lstErrors);
				if (sector.Header[0] == 0x00 && sector.Header[1] == 0x02 && sector.Header[2] == 0x16 && sector.Header[3] == 0x02) {
					found = true;
					break;
				}
				sectorNr++;
			}
			if (!found) {
				// On a first miss the disc is assumed scrambled: the flag is set globally and the
				// search runs once more with descrambling. The flag is now true, so the retry
				// cannot recurse again, and it stays set for all later reads.
				if (Program.DiscIsScrambled == false) {
					Program.DiscIsScrambled = true;
					UnityEngine.Debug.Log("DiscLabel not found -> trying scrambled mode now");
					return GetDiscLabel(fileIn, ref lstErrors);
				}
				// No point in continuing reading
				lstErrors.Add(String.Format("DiscLabel not found! Checked first {0} sectors (expected at sector 16).", sectorNr));
				UnityEngine.Debug.Log(lstErrors[lstErrors.Count - 1]);
			} else {
				result = Parser.DataBlockToDiscLabel(sector.DataBlock);
			}
			return result;
		}
		
		/// <summary>
		/// Reads one raw sector and returns the first parsed Sector.
		/// </summary>
		public static Sector GetSector(string fileIn, int sectorNr, ref IList<string> lstErrors) {
			byte[] sectorData = ReadFromDisc(fileIn, sectorNr, 1, ref lstErrors);
			return Parser.DataBlockToSectors(sectorData)[0];
		}

		/// <summary>
		/// Dispatches file data to the matching ExtractData routine by exact file name; some
		/// routines also receive fileData2.
		/// </summary>
		public static IList<Asset> ExtractAssets(string fileIn, byte[] fileData, string fileName, byte[] fileData2, ref IList<string> lstErrors) {
			IList<Asset> result = new List<Asset>();

			try {
				// A name with no case returns the empty list created above.
				switch (fileName) {
				case "int_gfx.dat": result = ExtractData.Int_gfx(fileName, fileData); break;
				case "go_gfx.dat" : result = ExtractData.Go_gfx (fileName, fileData); break;
				case "tit_gfx.dat": result = ExtractData.Tit_gfx(fileName, fileData, fileData2); break;
				case "cr_gfx.dat" : result = ExtractData.Cr_gfx (fileName, fileData); break;
				case "hi_gfx.dat" : result = ExtractData.Hi_gfx (fileName, fileData); break;
				case "con_gfx.dat": result = ExtractData.Con_gfx(fileName, fileData); break;
				case "treas1.dat" : result = ExtractData.Treas  (fileName, fileData, fileData2); break;
				
				case "intro1.dat" : result = ExtractData.Intro1 (fileName, fileData); break;
				case "level1.dat" : result = ExtractData.Level1 (fileName, fileData); break;
				case "map1_1.dat" : result = ExtractData.Map    (fileName, fileData, 1, 1); break;
				case "map1_2.dat" : result = ExtractData.Map    (fileName, fileData, 1, 2); break;
				case "map1_3.dat" : result = ExtractData.Map    (fileName, fileData, 1, 3); break;
				case "l1_em.dat"  : result = ExtractData.L1_em  (fileName, fileData); break;
				
				case "intro2.dat" : result = ExtractData.Intro2 (fileName, fileData); break;
				case "level2.dat" : result = ExtractData.Level2 (fileName, fileData, fileData2); break;
				case "map2_1.dat" : result = ExtractData.Map    (fileName, fileData, 2, 1); break;
				case "map2_2.dat" : result = ExtractData.Map    (fileName, fileData, 2, 2); break;
				case "map2_3.dat" : result = ExtractData.Map    (fileName, fileData, 2, 3); break;
				case "l2_em.dat"  : result = ExtractData.L2_em  (fileName, fileData); break;
				
				case "intro3.dat" : result = ExtractData.Intro3 (fileName, fileData); break;
				case "level3.dat" : result = ExtractData.Level3 (fileName, fileData, fileData2); break;
				case "map3_1.dat" : result = ExtractData.Map    (fileName, fileData, 3, 1); break;
				case "map3_2.dat" : result = ExtractData.Map    (fileName, fileData, 3, 2); break;
				case "map3_3.dat" : result = ExtractData.Map    (fileName, fileData, 3, 3); break;
				case "l3_em.dat"  : result = ExtractData.L3_em  (fileName, fileData); break;
				
				case "intro4.dat" : result = ExtractData.Intro4 (fileName, fileData); break;
				case "level4.dat" : result = ExtractData.Level4 (fileName, fileData, fileData2); break;
				case "map4_1.dat" : result = ExtractData.Map    (fileName, fileData, 4, 1); break;
				case "map4_2.dat" : result = ExtractData.Map    (fileName, fileData, 4, 2); break;
				case "map4_3.dat" : result = ExtractData.Map    (fileName, fileData, 4, 3); break;
				case "l4_em.dat"  : result = ExtractData.L4_em  (fileName, fileData); break;
				
				case "intro5.dat" : result = ExtractData.Intro5 (fileName, fileData); break;
				case "level5.dat" : result = ExtractData.Level5 (fileName, fileData, fileData2); break;
				case "map5_1.dat" : result = ExtractData.Map    (fileName, fileData, 5, 1); break;
				case "map5_2.dat" : result = ExtractData.Map    (fileName, fileData, 5, 2); break;
				case "map5_3.dat" : result = ExtractData.Map    (fileName, fileData, 5, 3); break;
				case "l5_em.dat"  : result = ExtractData.L5_em  (fileName, fileData); break;
				
				case "intro6.dat" : result = ExtractData.Intro6 (fileName, fileData); break;
				case "level6.dat" : result = ExtractData.Level6 (fileName, fileData); break;
				case "map6_1.dat" : result = ExtractData.Map    (fileName, fileData, 6, 1); break;
				case "map6_2.dat" : result = ExtractData.Map    (fileName, fileData, 6, 2); break;
				case "map6_3.dat" : result = ExtractData.Map    (fileName, fileData, 6, 3); break;
				case "l6_em.dat"  : result = ExtractData.L6_em  (fileName, fileData); break;
				
				case "levelb.dat" : result = ExtractData.Levelb (fileName, fileData); break;
				case "map7_1.dat" : result = ExtractData.Map    (fileName, fileData, 7, 1); break;
				case "map7_2.dat" : result = ExtractData.Map    (fileName, fileData, 7, 2); break;
				case "map7_3.dat" : result = ExtractData.Map    (fileName, fileData, 7, 3); break;
				case "map7_4.dat" : result = ExtractData.Map    (fileName, fileData, 7, 4); break;
				case "map7_5.dat" : result = ExtractData.Map    (fileName, fileData, 7, 5); break;
				case "invaders.dat": result = ExtractData.Invaders(fileName, fileData, fileData2); break;
				
				// Audio tracks 2 to 23 each add a single asset instead of replacing the list.
				case "track2.cda" : case "track3.cda" : case "track4.cda" : case "track5.cda" : case "track6.cda" :
				case "track7.cda" : case "track8.cda" : case "track9.cda" : case "track10.cda": case "track11.cda":
				case "track12.cda": case "track13.cda": case "track14.cda": case "track15.cda": case "track16.cda":
				case "track17.cda": case "track18.cda": case "track19.cda": case "track20.cda": case "track21.cda":
				case "track22.cda": case "track23.cda": result.Add(ExtractData.CDA(fileName, fileData)); break;
				
				case "factory.rtf" : result = ExtractData.Factory(fileName, fileData); break;
				case "zentevik.rtf" : result = ExtractData.Zentevik(fileName, fileData); break;				
				}
			} catch (Exception ex) {
				lstErrors.Add(String.Format("'{0}' - Fatal error", fileName, ex));
				UnityEngine.Debug.Log(String.Format("'{0}' - {1}", fileName, ex));
			}
			return result;
		}
		
		/// <summary>
		/// Crops a sprite stored with row stride baseWidth to its used width; resultWidth is read
		/// as the lowest column to scan from and returns the width, and resultHeight returns the
		/// row count.
		/// </summary>
		public static byte[] ExtractSprite(byte[] spriteData, int baseWidth, ref int resultWidth, ref int resultHeight) {
			int dataSize = spriteData.Count();
			int row = 0;
			int col = 0;
			
			// Rows continue while a row's start is inside the data, so 20 bytes at baseWidth 8
			// gives 3 rows with a partial last row.
			for (; row * baseWidth < dataSize; row++) {
				for (col = resultWidth; col < baseWidth; col++) {
					int p = row * baseWidth + col;
					if (p < dataSize) {
						// Only values other than 0x00 and 0xff count as pixels; the rightmost such
						// column in any row sets the width.
						if (spriteData[p] > 0x00 && spriteData[p] < 0xff) {
							resultWidth = col;
						}
					}
				}
			}
			
			resultHeight = row;
			// Converts the last used column to a width, e.g. column 4 gives 5; if nothing is found
			// the width is the initial resultWidth plus one.
			resultWidth = resultWidth + 1;
			
			byte[] data = new byte[resultWidth * resultHeight];
			for (row = 0; row < resultWidth * resultHeight; row++) {
				data[row] = 0xff;
			}
			
			for (row = 0; row < resultHeight; row++) {
				// The last row may be short: with 20 bytes, stride 8 and width 5, row 2 copies
				// min(5, 4) = 4 bytes and the rest stays 0xff.
				int upperLimit = Math.Min(resultWidth, spriteData.Length - (row * baseWidth));
				
				Buffer.BlockCopy(spriteData, row * baseWidth, data, row * resultWidth, upperLimit);
			}

			return data;
		}
		
		/// <summary>
		/// Places images on a canvas of targetDimension (width, height) filled with 0xff, using the
		/// first image's colour table; the list must not be empty and the canvas must be large
		/// enough.
		/// </summary>
		public static SpriteInfo ConcatenateImages(IList<SpriteInfo> lstImageData, IList<int> targetDimension, char mode) {
			SpriteInfo result = new SpriteInfo();
			result.Width = 0;
			result.Height = 0;
			result.ColorTableNr = lstImageData[0].ColorTableNr;
			
			int maxH = 0;
			int maxW = 0;
			for (int i = 0; i < lstImageData.Count(); i++) maxH = Math.Max(maxH, lstImageData[i].Height);
			for (int i = 0; i < lstImageData.Count(); i++) maxW = Math.Max(maxW, lstImageData[i].Width);
			
			result.Width = targetDimension[0];
			result.Height = targetDimension[1];
			result.Data = new byte[targetDimension[0] * targetDimension[1]];
			for (int i = 0; i < targetDimension[0] * targetDimension[1]; i++) result.Data[i] = 0xff;
			
			// 'H' puts images side by side along the top: widths 3 and 4 on a 7-wide canvas place
			// the second image from column 3.
			if (mode == 'H') {
				int i = 0,s = 0,destinationOffset = 0;
				for (int prop = 0; prop < lstImageData.Count(); prop++) {
					int width = lstImageData[prop].Width;
					int height = lstImageData[prop].Height;
					
					s = 0;
					destinationOffset = i;
					for (int k = 0; k < height; k++) {
						Buffer.BlockCopy(lstImageData[prop].Data, s, result.Data, destinationOffset, width);
						destinationOffset += targetDimension[0];
						s += width;
					}
					i += width;
				}
			} else if (mode == 'V') {
				// 'V' stacks images at column 0, each starting on the row after the previous one
				// ends; any other mode returns the blank canvas.
				int s = 0, destinationOffset = 0;
				
				for (int prop = 0; prop < lstImageData.Count(); prop++) {
					int width = lstImageData[prop].Width;
					int height = lstImageData[prop].Height;
					
					s = 0;
					for (int k = 0; k < height; k++) {
						Buffer.BlockCopy(lstImageData[prop].Data, s, result.Data, destinationOffset, width);
						destinationOffset += targetDimension[0];
						s += width;
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Adds or removes a border per side: positive values pad with 0xff and negative values
		/// crop. With all four zero, the same instance is returned, not a copy.
		/// </summary>
		public static SpriteInfo ResizeImage(SpriteInfo spriteInfo, ImgResize imgResize) {
			if (imgResize.Top == 0 && imgResize.Right == 0 && imgResize.Bottom == 0 && imgResize.Left == 0) { return spriteInfo; }

			int width  = spriteInfo.Width  + imgResize.Right  + imgResize.Left;
			int height = spriteInfo.Height + imgResize.Top    + imgResize.Bottom;

			// w is the bytes copied per row, the original width minus cropped columns only.
			int w = spriteInfo.Width  + Math.Min(0, imgResize.Right) + Math.Min(0, imgResize.Left);	
			
			SpriteInfo result = new SpriteInfo();
			result.ColorTableNr = spriteInfo.ColorTableNr;
			result.Height = height;
			result.Width = width;
			result.Data = new byte[width * height];
			int i;
			for (i = 0; i < result.Width * result.Height; i++) { result.Data[i] = 0xff; }

			// Source start skips cropped left columns and cropped top rows; the destination start
			// skips left and top padding. A 10x5 sprite with Left 2, Top -1, Right -3 and Bottom 0
			// gives a 9x4 result, copying 7 bytes per row from source offset 10 to destination
			// offset 2.
			int s = Math.Max(0, -imgResize.Left) + spriteInfo.Width  * Math.Max(0, -imgResize.Top);
			int destinationOffset = Math.Max(0, imgResize.Left) + result.Width * Math.Max(0, imgResize.Top);
			
			for (i = Math.Max(0, -imgResize.Top); i < spriteInfo.Height + Math.Min(0, imgResize.Bottom); i++) {
				Buffer.BlockCopy(spriteInfo.Data, s, result.Data, destinationOffset, w);
				destinationOffset += width;
				s += spriteInfo.Width;
			}

			return result;
		}

		/// <summary>
		/// Draws source onto destination at offsetX and offsetY, changing destination in place and
		/// returning it; there is no clipping, so the source must fit inside the destination.
		/// </summary>
		public static SpriteInfo OverlayImages(SpriteInfo source, SpriteInfo destination, int offsetX, int offsetY) {
			int destinationOffset = destination.Width * offsetY + offsetX;
			int s = 0;
			
			for (int i = 0; i < source.Height; i++) {
				for (int j = 0; j < source.Width; j++) {
					// 255 is transparent, so destination pixels under it are kept.
					if (source.Data[s] < 255) {
						destination.Data[destinationOffset + j] = source.Data[s];
					}
					s++;
				}
				destinationOffset += destination.Width;
			}
			
			return destination;
		}

		/// <summary>
		/// Builds a greyscale table of nrColors entries; each index maps to equal R, G and B
		/// values.
		/// </summary>
		public static Dictionary<int, byte[]> GenerateCLUT(int nrColors) {
			Dictionary<int, byte[]> result = new Dictionary<int, byte[]>();
			
			for (int i = 0; i < nrColors; i++) {
				// The value is 255 / nrColors times the index, truncated: 4 colours give 0, 63,
				// 127 and 191, so 255 itself is never reached.
				byte b = (byte)((255f/nrColors) * i);
				byte[] rgb = new byte[] { b, b, b };
				result.Add(i, rgb);
			}
			
			return result;
		}

		/// <summary>
		/// Returns one YUV triple per image row as the start values for that row; an unknown type
		/// gives an empty list.
		/// </summary>
		public static IList<byte[]> GenerateYUVStartValues(string type, int imageHeight) {
			IList<byte[]> result = new List<byte[]>();
			
			switch (type) {
			// "black" is luma 0x10 with neutral chroma 0x80; "grey" raises luma to 0x80.
			case "black": for (int j = 0; j < imageHeight; j++) { result.Add(new byte[] { 0x10, 0x80, 0x80 }); }
			break;
			case "grey" : for (int j = 0; j < imageHeight; j++) { result.Add(new byte[] { 0x80, 0x80, 0x80 }); }
			break;
			}
			
			return result;
		}
		
		#endregion
	}
}
