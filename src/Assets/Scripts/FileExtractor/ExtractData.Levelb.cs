/*
 * Splits a level archive into sector-aligned blocks and turns them into a flat list of named image
 * and sound assets. A header table in the first 2048 bytes gives each block's size, and from it
 * the start of every block. Palettes are read from the start of block 0. Blocks 1 to 3 are cut
 * into raw frames at fixed offsets by a running `index`, and block 4 is taken whole as sound. The
 * frames are decoded through Decode.CLUT, Decode.CompiledSprite (driven by hand-built
 * palette-index, flag and resize tables wrapped in OptionalActions) and Decode.CompressedSound.
 * The results are appended to one list in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor {

public partial class ExtractData{
	
	/// <summary>
	/// Returns every asset of the archive as one list: single decoded frames as "imgX_Y.bmp", then
	/// the CompiledSprite outputs, then the sounds. `fileName` is not read. All slicing relies on
	/// fixed offsets and lengths, so a block shorter than those constants fails in GetNBytes rather
	/// than producing fewer assets.
	/// </summary>
	public static IList<Asset> Levelb(string fileName, byte[] fileData){
		// From here on `fileData` is the buffer returned by GetSectorsData, and every offset below
		// is measured in it, not in the bytes the caller passed.
		fileData = Functions.GetSectorsData(fileData);
		// The first two bytes hold the number of blocks described by the header table that follows
		// them.
		int numAssets = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
		IList<IList<int>> dataBlocks = new List<IList<int>>();
		// The first block's data starts right after the 2048-byte header. The running total then
		// moves forward by each block's padded size.
		int numBytesBlock = 2048; //Block with block of size = 0 is the header

		for(int i=0;i<numAssets;i++){
			// Table entry i is 4 bytes at offset 2+4i. For example, i=0 reads bytes 2..5 and i=1
			// reads bytes 6..9.
			int numBytesAsset = Parser.ArrayToInt(Functions.GetNBytes(fileData, (i*4)+2, 4));
			// Each entry stores {start offset, unpadded size}. Later code uses [0] as the base
			// address and [1] to size the tail slices.
			dataBlocks.Add(new List<int>{numBytesBlock,numBytesAsset});
			// Rounds the size up to the next multiple of 2048 so the next block starts on a sector
			// boundary. Example: a size of 5000 leaves remainder 904, gains 1144 and becomes 6144,
			// so with a start of 2048 the next block starts at 8192. An exact multiple such as
			// 4096 is left unchanged.
			if(numBytesAsset%2048>0){
				numBytesAsset+= 2048-numBytesAsset%2048;
			}
			// Only the padded size moves the start offset. The unpadded size stays in dataBlocks
			// for slicing.
			numBytesBlock += numBytesAsset;
		}

		//Obtenemos todas las CLUT de la textura
		//CLUT's del sprite
		byte[] clutSpriteData = Functions.GetNBytes(fileData, dataBlocks[0][0]+120, 1536);
		// The same 1536 bytes are parsed twice, once with 128 and once with 256 as the table-size
		// argument. CLUTSprite is used for the frame decodes below and CLUTImages for most
		// compiled sprites.
		IList<Dictionary<int, byte[]>> CLUTSprite = Parser.DataBlockToColorTables(clutSpriteData, 128, false);
		// Frames below index CLUTImages[1], so this parse must yield at least two tables.
		IList<Dictionary<int, byte[]>> CLUTImages = Parser.DataBlockToColorTables(clutSpriteData, 256, false);
		//CLUT's de la pantalla de selección de niveles (mundo actual)
		IList<Dictionary<int, byte[]>> CLUTSelectWorld = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, dataBlocks[0][0]+120+384, 768), 256, false);
		
		//Index 0 all block. Posición inicial para iterar y obtener los bloques de datos
		int index = 0;
		
		//Index 1 selección de niveles
		int length = 320*21;
		// `index` is 0 here, so the background is the first 320*21 = 6720 bytes of block 1. The
		// value added to `index` afterwards is not read, because block 2 resets it.
		byte[] backGround = Functions.GetNBytes(fileData, dataBlocks[1][0]+index, length);
		index += length;
		
		//Index 2 sprite general
		//Tortuga verde empujando caja
		index = 6292;
		length = 127756;
		// After this slice `index` is 6292 + 127756 = 134048.
		byte[] tortoiseMovingBox_A = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		//Castro surfeando
		length = 120;
		byte[] castroSurf_A = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		// The frames occupy offsets 134048 to 136448 of block 2 (20 × 120 = 2400 bytes).
		index += length;
		byte[] castroSurf_B = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_C = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_D = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_E = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_F = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_G = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_H = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_I = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_J = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_K = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_L = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_M = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_N = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_O = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_P = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_Q = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_R = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_S = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		byte[] castroSurf_T = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		// `index` is now 136448. The next two slices are sized independently of the 120-byte
		// frames.
		index += length;
		//Rinoceronte corriendo
		length = 19732;
		// Occupies 136448..156180 and is decoded later as the "batch 2-2" compiled sprite.
		byte[] rinoCorriendo = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		index += length;
		//Pájaro encima del rinoceronte
		length = 29510;
		// Occupies 156180..185690 and is decoded later as the "batch 2-3" compiled sprite.
		byte[] pajaroArribaDelRinoceronte = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, length);
		// With `index` at 185690, the tail slice takes the rest of block 2 using its unpadded size
		// minus this offset. A block 2 shorter than 185690 bytes makes that length negative.
		index += length;
		//Resto del bloque 2
		byte[] spriteRestante = Functions.GetNBytes(fileData, dataBlocks[2][0]+index, dataBlocks[2][1]-index);
		
		
		//Batch 3
		//Index 3 efectos: lava, gato de cuerda y letras
		index = 784;
		//Lava corriendo
		length = 6946;
		// Block 3 parsing restarts at offset 784. This first 6946-byte slice is not a single
		// frame: it goes to CompiledSprite as "batch 3-1".
		byte[] lavaCorriendo_A = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		// From here the frames are 1600 bytes each. There are 36 of them (_B to _Z, then _AA to
		// _AK), spanning 7730 to 65330.
		length = 1600;
		byte[] lavaCorriendo_B = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_C = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_D = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_E = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_F = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_G = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_H = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_I = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_J = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_K = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_L = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_M = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_N = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_O = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_P = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_Q = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_R = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_S = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_T = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_U = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_V = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_W = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_X = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_Y = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_Z = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AA = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AB = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AC = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AD = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AE = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AF = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AG = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AH = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AI = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AJ = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] lavaCorriendo_AK = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		// After the last 1600-byte frame, `index` is 784 + 6946 + 36 × 1600 = 65330.
		index += length;
		//Gato de cuerda (Click here to play)
		length = 400;
		// Eighteen 400-byte frames (_A to _R) follow, spanning 65330 to 72530.
		byte[] gatoDeCuerda_A = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_B = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_C = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_D = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_E = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_F = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_G = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_H = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_I = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_J = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_K = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_L = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_M = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_N = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_O = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_P = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_Q = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		byte[] gatoDeCuerda_R = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		//Letras sensitivas de pantalla inicio
		length = 49178;
		// Occupies 72530..121708 and is decoded as the "batch 3-2" compiled sprite.
		byte[] letras = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, length);
		index += length;
		// The tail of block 3 from 121708 to its unpadded end is decoded as one image (img3_55).
		byte[] parallax = Functions.GetNBytes(fileData, dataBlocks[3][0]+index, dataBlocks[3][1]-index);
		
		//Batch 4
		//Index 4 Sonido
		byte[] soundData = Functions.GetNBytes(fileData, dataBlocks[4][0], dataBlocks[4][1]);
		
		//Lista resize para conseguir normalizar todos los sprites compilados
		
		//No resizing
		IList<bool> lstFlagsBatch2_4 = new List<bool>();
		// Builds 61 flags, indexes 0..60, all false. Every index set below must be at most 60,
		// otherwise the list indexer throws ArgumentOutOfRangeException.
		for(int i=0;i<=60;i++){
			lstFlagsBatch2_4.Add(false);
		}
		// The explicit indexes are 5–8, 17, 34 and 40–42. The loop below adds 44–60, so 26
		// distinct positions become true. Index 43 and the other gaps stay false.
		List<int> lstFlagIndexesBatch2_4 = new List<int>(){17,34,40,41,42};
		lstFlagIndexesBatch2_4.Add(5);
		lstFlagIndexesBatch2_4.Add(6);
		lstFlagIndexesBatch2_4.Add(7);
		lstFlagIndexesBatch2_4.Add(8);
		
		// Appends the 17 values from 44 to 60 inclusive, reaching exactly the last valid slot.
		for(int i=44;i<=60;i++){
			lstFlagIndexesBatch2_4.Add(i);
		}
		
		// Duplicates would be harmless here, because setting an already true flag leaves it true.
		foreach(int index_requier in lstFlagIndexesBatch2_4){
			lstFlagsBatch2_4[index_requier] = true;
		}
		
		// Eleven flags, indexes 0..10. Positions 1, 3, 5, 7 and 8 are set true.
		IList<bool> lstFlagsBatch3_1 = new List<bool>();
		for(int i=0;i<=10;i++){
			lstFlagsBatch3_1.Add(false);
		}
		
		List<int> lstFlagIndexesBatch3_1 = new List<int>(){1,3,5,7,8};
		foreach(int index_requier in lstFlagIndexesBatch3_1){
			lstFlagsBatch3_1[index_requier] = true;
		}
		
		// Seventy-one flags, indexes 0..70. The largest index set is 69, so it fits. From 41 to 69
		// only the odd positions are set, plus 14, 23 and 40.
		IList<bool> lstFlagsBatch3_2 = new List<bool>();
		for(int i=0;i<=70;i++){
			lstFlagsBatch3_2.Add(false);
		}
		
		List<int> lstFlagIndexesBatch3_2 = new List<int>(){14,23,40,41,43,45,47,49,51,53,55,57,59,61,63,65,67,69};
		foreach(int index_requier in lstFlagIndexesBatch3_2){
			lstFlagsBatch3_2[index_requier] = true;
		}
		
		//Sideload for batch 2-1
		IList<SpriteConcatenationData> lstSCD = new List<SpriteConcatenationData>();
		// A single concatenation description is the only element of lstSCD and drives the "batch
		// 2-1" decode.
		SpriteConcatenationData scd = new SpriteConcatenationData();
		scd.Mode = 'V';
		// Adds 501 identical entries, each with count 4 and dimensions {20, 20}. Both lists grow
		// in step, so entry i of one matches entry i of the other.
		for(int i = 0;i<=500;i++){
			scd.LstNrSprites.Add(4);
			scd.LstDimensions.Add(new List<int>{20, 20});
		}
		lstSCD.Add(scd);
		
		// 1301 palette indexes, all 0. The other palette-index lists below are built the same way,
		// with 31, 31, 61, 501 and 501 entries.
		IList<int> lstPaletteIndexesBatch2_1 = new List<int>();
		for(int i = 0;i<=1300;i++){
			lstPaletteIndexesBatch2_1.Add(0);
		}
		
		IList<int> lstPaletteIndexesBatch2_2 = new List<int>();
		for(int i = 0;i<=30;i++){
			lstPaletteIndexesBatch2_2.Add(0);
		}
		
		IList<int> lstPaletteIndexesBatch2_3 = new List<int>();
		for(int i = 0;i<=30;i++){
			lstPaletteIndexesBatch2_3.Add(0);
		}
		
		IList<int> lstPaletteIndexesBatch2_4 = new List<int>();
		for(int i = 0;i<=60;i++){
			lstPaletteIndexesBatch2_4.Add(0);
		}
		
		//Resizeplus batch3
		IList<int> lstPaletteIndexesBatch3_1 = new List<int>();
		for(int i = 0;i<=500;i++){
			lstPaletteIndexesBatch3_1.Add(0);
		}
		
		IList<int> lstPaletteIndexesBatch3_2 = new List<int>();
		for(int i = 0;i<=500;i++){
			lstPaletteIndexesBatch3_2.Add(0);
		}
		
		//load the resize data
		IList<ImgResize> lstResizes_Batch2_1 = new List<ImgResize>();
		// Five default resizes come first. Together with the 16 explicit entries after them, the
		// list holds 21.
		for(int i=0;i<=4;i++){
			lstResizes_Batch2_1.Add(new ImgResize());
		}
		// ImgResize(0,1,0,0) appears here and at several later positions. The position of an entry
		// in the list is what pairs it with a sprite, so inserting or removing one shifts all
		// later pairings.
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());
		lstResizes_Batch2_1.Add(new ImgResize());

		
		// Twenty-four entries, none of them default-constructed. Only the second and third
		// arguments vary.
		IList<ImgResize> lstResizes_Batch2_2 = new List<ImgResize>();
		lstResizes_Batch2_2.Add(new ImgResize(0,7,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,1,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,1,6,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,0,11,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,1,7,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,3,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,6,1,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,6,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,6,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,7,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,2,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,0,1,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,0,6,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,0,11,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,1,7,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,3,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,4,1,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,3,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_2.Add(new ImgResize(0,5,0,0));
		

		
		// Five defaults from the loop plus 29 explicit entries, 34 in all.
		IList<ImgResize> lstResizes_Batch2_3 = new List<ImgResize>();
		for(int i=0;i<=4;i++){
			lstResizes_Batch2_3.Add(new ImgResize());
		}
		lstResizes_Batch2_3.Add(new ImgResize());
		lstResizes_Batch2_3.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,6,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,5,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,1,0,0));
		// Entries 14 to 18 step the second argument down 4,3,2,1,0 and the third 9,7,5,3,1.
		// Entries 29 to 33 near the end are defaults.
		lstResizes_Batch2_3.Add(new ImgResize(0,4,9,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,7,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,2,5,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,1,3,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,0,1,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,1,0,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,2,1,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,3,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,4,2,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,5,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,2,5,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,1,4,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,2,5,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,3,7,0));
		lstResizes_Batch2_3.Add(new ImgResize(0,4,9,0));
		lstResizes_Batch2_3.Add(new ImgResize());
		lstResizes_Batch2_3.Add(new ImgResize());
		lstResizes_Batch2_3.Add(new ImgResize());
		lstResizes_Batch2_3.Add(new ImgResize());
		lstResizes_Batch2_3.Add(new ImgResize());
		// The last entry, at position 34, is the only one in this list with negative first and
		// fourth arguments.
		lstResizes_Batch2_3.Add(new ImgResize(-14,0,0,-15));
		

		
		// Four entries, the last one default.
		IList<ImgResize> lstResizes_Batch2_4 = new List<ImgResize>();
		lstResizes_Batch2_4.Add(new ImgResize(0,1,1,0));
		lstResizes_Batch2_4.Add(new ImgResize(0,1,1,0));
		lstResizes_Batch2_4.Add(new ImgResize(0,0,1,0));
		lstResizes_Batch2_4.Add(new ImgResize());
		
		
		// Fifty-two entries: 21 in this first run and 31 after the blank line. Unlike the other
		// lists, many have non-zero first and fourth arguments.
		IList<ImgResize> lstResizes_Batch3_1 = new List<ImgResize>();
		lstResizes_Batch3_1.Add(new ImgResize(2,1,2,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,1,4,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,4,2,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,5,5,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,6,2,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,3,2,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,5,6,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,6,2,1));
		lstResizes_Batch3_1.Add(new ImgResize(2,6,2,1));
		// Five identical negative entries (-1,0,0,-2) follow the nine entries whose first argument
		// is 2.
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-2));
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-2));
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-2));
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-2));
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-2));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,0));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		// Entries 17 to 20 change only the first argument: -21, -29, -18, -10.
		lstResizes_Batch3_1.Add(new ImgResize(-21,0,0,0));
		lstResizes_Batch3_1.Add(new ImgResize(-29,0,0,0));
		lstResizes_Batch3_1.Add(new ImgResize(-18,0,0,0));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,0));
		
		lstResizes_Batch3_1.Add(new ImgResize());
		// Entries 22 to 29 all use -10 as the first argument. Only the fourth changes, from -9 to
		// -7 halfway through.
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-9));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-9));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-9));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-9));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-7));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-7));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-7));
		lstResizes_Batch3_1.Add(new ImgResize(-10,0,0,-7));
		lstResizes_Batch3_1.Add(new ImgResize(-1,0,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(-1,1,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(-1,2,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(-1,2,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		lstResizes_Batch3_1.Add(new ImgResize(0,0,0,-1));
		// The list ends with fourteen default resizes.
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		lstResizes_Batch3_1.Add(new ImgResize());
		

		//Create optional actions for resizes and resizesplus

		OptionalActions opSpriteSideLoad = new OptionalActions(lstSCD);
		// These OptionalActions take only a resize list. The three below also take a flag list.
		OptionalActions opSpriteResize = new OptionalActions(lstResizes_Batch2_1);
		OptionalActions opSpriteResize2 = new OptionalActions(lstResizes_Batch2_2);
		// Pairs follow argument position, not name suffix: lstFlagsBatch2_4 goes with
		// lstResizes_Batch2_3 here. Below, lstFlagsBatch3_1 goes with lstResizes_Batch2_4 and
		// lstFlagsBatch3_2 with lstResizes_Batch3_1.
		OptionalActions opSpriteResize3 = new OptionalActions(lstFlagsBatch2_4, lstResizes_Batch2_3);
		OptionalActions opSpriteResize4 = new OptionalActions(lstFlagsBatch3_1, lstResizes_Batch2_4);
		OptionalActions opSpriteResize5 = new OptionalActions(lstFlagsBatch3_2, lstResizes_Batch3_1);

		//Decode's and storage
		IList<Asset> tortoiseMovingBox = Decode.CompiledSprite("batch 2-1 - {0}.bmp", tortoiseMovingBox_A, CLUTSelectWorld, lstPaletteIndexesBatch2_1, opSpriteSideLoad);
		// "{0}" in each name pattern is a placeholder for the per-image value that CompiledSprite
		// formats in. The 2-x sprites after the first use CLUTImages.
		IList<Asset> rinoCorriendoAssets = Decode.CompiledSprite("batch 2-2 - {0}.bmp", rinoCorriendo, CLUTImages, lstPaletteIndexesBatch2_2, opSpriteResize);
		IList<Asset> pajaroArribaDelRinoceronteAssets = Decode.CompiledSprite("batch 2-3 - {0}.bmp", pajaroArribaDelRinoceronte, CLUTImages, lstPaletteIndexesBatch2_3, opSpriteResize2);
		// "batch 2-4" decodes the tail of block 2 with the 61-entry palette list and
		// opSpriteResize3.
		IList<Asset> spriteRestanteAssets = Decode.CompiledSprite("batch 2-4 - {0}.bmp", spriteRestante, CLUTImages, lstPaletteIndexesBatch2_4, opSpriteResize3 );
		
		// Only the 6946-byte lead slice of block 3 goes through CompiledSprite. The 1600-byte
		// frames after it are decoded one by one below.
		IList<Asset> lavaCorriendoAssets = Decode.CompiledSprite("batch 3-1 - {0}.bmp", lavaCorriendo_A, CLUTImages, lstPaletteIndexesBatch3_1, opSpriteResize4);
		IList<Asset> letrasAssets = Decode.CompiledSprite("batch 3-2 - {0}.bmp", letras, CLUTImages, lstPaletteIndexesBatch3_2, opSpriteResize5);
		
		//Backgrounds
		Sprite img1_1 = Decode.CLUT(backGround, 320, 21, CLUTSprite[0]);
		// Each 120-byte frame is decoded with arguments 10 and 12, whose product equals the slice
		// length, using palette table 0 of CLUTSprite.
		Sprite img2_1 = Decode.CLUT(castroSurf_A, 10, 12, CLUTSprite[0]);
		Sprite img2_2 = Decode.CLUT(castroSurf_B, 10, 12, CLUTSprite[0]);
		Sprite img2_3 = Decode.CLUT(castroSurf_C, 10, 12, CLUTSprite[0]);
		Sprite img2_4 = Decode.CLUT(castroSurf_D, 10, 12, CLUTSprite[0]);
		Sprite img2_5 = Decode.CLUT(castroSurf_E, 10, 12, CLUTSprite[0]);
		Sprite img2_6 = Decode.CLUT(castroSurf_F, 10, 12, CLUTSprite[0]);
		Sprite img2_7 = Decode.CLUT(castroSurf_G, 10, 12, CLUTSprite[0]);
		Sprite img2_8 = Decode.CLUT(castroSurf_H, 10, 12, CLUTSprite[0]);
		Sprite img2_9 = Decode.CLUT(castroSurf_I, 10, 12, CLUTSprite[0]);
		Sprite img2_10 = Decode.CLUT(castroSurf_J, 10, 12, CLUTSprite[0]);
		// Frames _K to _T get an extra ImgResize(0,-1,0,0) argument. The first ten frames are
		// decoded without one.
		Sprite img2_11 = Decode.CLUT(castroSurf_K, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_12 = Decode.CLUT(castroSurf_L, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_13 = Decode.CLUT(castroSurf_M, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_14 = Decode.CLUT(castroSurf_N, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_15 = Decode.CLUT(castroSurf_O, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_16 = Decode.CLUT(castroSurf_P, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_17 = Decode.CLUT(castroSurf_Q, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_18 = Decode.CLUT(castroSurf_R, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_19 = Decode.CLUT(castroSurf_S, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		Sprite img2_20 = Decode.CLUT(castroSurf_T, 10, 12, CLUTSprite[0], new ImgResize(0, -1, 0, 0));
		
		//Batch3
		Sprite img3_1 = Decode.CLUT(lavaCorriendo_B, 80, 0, CLUTSprite[1]);
		// The 1600-byte frames pass 80 and 0 instead of two factors of the slice length, and they
		// use table 1 of CLUTSprite, so the 128-sized parse must produce at least two tables.
		Sprite img3_2 = Decode.CLUT(lavaCorriendo_C, 80, 0, CLUTSprite[1]);
		Sprite img3_3 = Decode.CLUT(lavaCorriendo_D, 80, 0, CLUTSprite[1]);
		Sprite img3_4 = Decode.CLUT(lavaCorriendo_E, 80, 0, CLUTSprite[1]);
		Sprite img3_5 = Decode.CLUT(lavaCorriendo_F, 80, 0, CLUTSprite[1]);
		Sprite img3_6 = Decode.CLUT(lavaCorriendo_G, 80, 0, CLUTSprite[1]);
		Sprite img3_7 = Decode.CLUT(lavaCorriendo_H, 80, 0, CLUTSprite[1]);
		Sprite img3_8 = Decode.CLUT(lavaCorriendo_I, 80, 0, CLUTSprite[1]);
		Sprite img3_9 = Decode.CLUT(lavaCorriendo_J, 80, 0, CLUTSprite[1]);
		Sprite img3_10 = Decode.CLUT(lavaCorriendo_K, 80, 0, CLUTSprite[1]);
		Sprite img3_11 = Decode.CLUT(lavaCorriendo_L, 80, 0, CLUTSprite[1]);
		Sprite img3_12 = Decode.CLUT(lavaCorriendo_M, 80, 0, CLUTSprite[1]);
		Sprite img3_13 = Decode.CLUT(lavaCorriendo_N, 80, 0, CLUTSprite[1]);
		Sprite img3_14 = Decode.CLUT(lavaCorriendo_O, 80, 0, CLUTSprite[1]);
		Sprite img3_15 = Decode.CLUT(lavaCorriendo_P, 80, 0, CLUTSprite[1]);
		Sprite img3_16 = Decode.CLUT(lavaCorriendo_Q, 80, 0, CLUTSprite[1]);
		Sprite img3_17 = Decode.CLUT(lavaCorriendo_R, 80, 0, CLUTSprite[1]);
		Sprite img3_18 = Decode.CLUT(lavaCorriendo_S, 80, 0, CLUTSprite[1]);
		Sprite img3_19 = Decode.CLUT(lavaCorriendo_T, 80, 0, CLUTSprite[1]);
		Sprite img3_20 = Decode.CLUT(lavaCorriendo_U, 80, 0, CLUTSprite[1]);
		Sprite img3_21 = Decode.CLUT(lavaCorriendo_V, 80, 0, CLUTSprite[1]);
		Sprite img3_22 = Decode.CLUT(lavaCorriendo_W, 80, 0, CLUTSprite[1]);
		Sprite img3_23 = Decode.CLUT(lavaCorriendo_X, 80, 0, CLUTSprite[1]);
		Sprite img3_24 = Decode.CLUT(lavaCorriendo_Y, 80, 0, CLUTSprite[1]);
		Sprite img3_25 = Decode.CLUT(lavaCorriendo_Z, 80, 0, CLUTSprite[1]);
		Sprite img3_26 = Decode.CLUT(lavaCorriendo_AA, 80, 0, CLUTSprite[1]);
		Sprite img3_27 = Decode.CLUT(lavaCorriendo_AB, 80, 0, CLUTSprite[1]);
		Sprite img3_28 = Decode.CLUT(lavaCorriendo_AC, 80, 0, CLUTSprite[1]);
		Sprite img3_29 = Decode.CLUT(lavaCorriendo_AD, 80, 0, CLUTSprite[1]);
		Sprite img3_30 = Decode.CLUT(lavaCorriendo_AE, 80, 0, CLUTSprite[1]);
		Sprite img3_31 = Decode.CLUT(lavaCorriendo_AF, 80, 0, CLUTSprite[1]);
		Sprite img3_32 = Decode.CLUT(lavaCorriendo_AG, 80, 0, CLUTSprite[1]);
		Sprite img3_33 = Decode.CLUT(lavaCorriendo_AH, 80, 0, CLUTSprite[1]);
		Sprite img3_34 = Decode.CLUT(lavaCorriendo_AI, 80, 0, CLUTSprite[1]);
		Sprite img3_35 = Decode.CLUT(lavaCorriendo_AJ, 80, 0, CLUTSprite[1]);
		Sprite img3_36 = Decode.CLUT(lavaCorriendo_AK, 80, 0, CLUTSprite[1]);
		
		// The 400-byte frames pass 20 and 0 and also use CLUTSprite table 1.
		Sprite img3_37 = Decode.CLUT(gatoDeCuerda_A, 20, 0, CLUTSprite[1]);
		Sprite img3_38 = Decode.CLUT(gatoDeCuerda_B, 20, 0, CLUTSprite[1]);
		Sprite img3_39 = Decode.CLUT(gatoDeCuerda_C, 20, 0, CLUTSprite[1]);
		Sprite img3_40 = Decode.CLUT(gatoDeCuerda_D, 20, 0, CLUTSprite[1]);
		Sprite img3_41 = Decode.CLUT(gatoDeCuerda_E, 20, 0, CLUTSprite[1]);
		Sprite img3_42 = Decode.CLUT(gatoDeCuerda_F, 20, 0, CLUTSprite[1]);
		Sprite img3_43 = Decode.CLUT(gatoDeCuerda_G, 20, 0, CLUTSprite[1]);
		Sprite img3_44 = Decode.CLUT(gatoDeCuerda_H, 20, 0, CLUTSprite[1]);
		Sprite img3_45 = Decode.CLUT(gatoDeCuerda_I, 20, 0, CLUTSprite[1]);
		Sprite img3_46 = Decode.CLUT(gatoDeCuerda_J, 20, 0, CLUTSprite[1]);
		Sprite img3_47 = Decode.CLUT(gatoDeCuerda_K, 20, 0, CLUTSprite[1]);
		Sprite img3_48 = Decode.CLUT(gatoDeCuerda_L, 20, 0, CLUTSprite[1]);
		Sprite img3_49 = Decode.CLUT(gatoDeCuerda_M, 20, 0, CLUTSprite[1]);
		Sprite img3_50 = Decode.CLUT(gatoDeCuerda_N, 20, 0, CLUTSprite[1]);
		Sprite img3_51 = Decode.CLUT(gatoDeCuerda_O, 20, 0, CLUTSprite[1]);
		Sprite img3_52 = Decode.CLUT(gatoDeCuerda_P, 20, 0, CLUTSprite[1]);
		Sprite img3_53 = Decode.CLUT(gatoDeCuerda_Q, 20, 0, CLUTSprite[1]);
		Sprite img3_54 = Decode.CLUT(gatoDeCuerda_R, 20, 0, CLUTSprite[1]);
		
		// The block 3 tail is the only frame decoded with CLUTImages[1], using 360 as its first
		// size argument.
		Sprite img3_55 = Decode.CLUT(parallax, 360, 0, CLUTImages[1]);
		
		//Sound0
		IList<Asset> soundL = Decode.CompressedSound(soundData, "sfx4 - {0}.wav");
		
		// Assets are appended in a fixed sequence. The position of an asset in `res` depends only
		// on the order of the Add calls below, not on its name.
		IList<Asset> res = new List<Asset>();
		
		// Each Sprite is wrapped with a fixed file name. The numbering in the name matches the img
		// variable, not the order the frames were sliced.
		Asset img1_1_A = new Asset("img1_1.bmp", img1_1);
		Asset img2_1_A = new Asset("img2_1.bmp", img2_1);
		Asset img2_2_A = new Asset("img2_2.bmp", img2_2);
		Asset img2_3_A = new Asset("img2_3.bmp", img2_3);
		Asset img2_4_A = new Asset("img2_4.bmp", img2_4);
		Asset img2_5_A = new Asset("img2_5.bmp", img2_5);
		Asset img2_6_A = new Asset("img2_6.bmp", img2_6);
		Asset img2_7_A = new Asset("img2_7.bmp", img2_7);
		Asset img2_8_A = new Asset("img2_8.bmp", img2_8);
		Asset img2_9_A = new Asset("img2_9.bmp", img2_9);
		Asset img2_10_A = new Asset("img2_10.bmp", img2_10);
		Asset img2_11_A = new Asset("img2_11.bmp", img2_11);
		Asset img2_12_A = new Asset("img2_12.bmp", img2_12);
		Asset img2_13_A = new Asset("img2_13.bmp", img2_13);
		Asset img2_14_A = new Asset("img2_14.bmp", img2_14);
		Asset img2_15_A = new Asset("img2_15.bmp", img2_15);
		Asset img2_16_A = new Asset("img2_16.bmp", img2_16);
		Asset img2_17_A = new Asset("img2_17.bmp", img2_17);
		Asset img2_18_A = new Asset("img2_18.bmp", img2_18);
		Asset img2_19_A = new Asset("img2_19.bmp", img2_19);
		Asset img2_20_A = new Asset("img2_20.bmp", img2_20);
		
		Asset img3_1_A = new Asset("img3_1.bmp", img3_1);
		Asset img3_2_A = new Asset("img3_2.bmp", img3_2);
		Asset img3_3_A = new Asset("img3_3.bmp", img3_3);
		Asset img3_4_A = new Asset("img3_4.bmp", img3_4);
		Asset img3_5_A = new Asset("img3_5.bmp", img3_5);
		Asset img3_6_A = new Asset("img3_6.bmp", img3_6);
		Asset img3_7_A = new Asset("img3_7.bmp", img3_7);
		Asset img3_8_A = new Asset("img3_8.bmp", img3_8);
		Asset img3_9_A = new Asset("img3_9.bmp", img3_9);
		Asset img3_10_A = new Asset("img3_10.bmp", img3_10);
		Asset img3_11_A = new Asset("img3_11.bmp", img3_11);
		Asset img3_12_A = new Asset("img3_12.bmp", img3_12);
		Asset img3_13_A = new Asset("img3_13.bmp", img3_13);
		Asset img3_14_A = new Asset("img3_14.bmp", img3_14);
		Asset img3_15_A = new Asset("img3_15.bmp", img3_15);
		Asset img3_16_A = new Asset("img3_16.bmp", img3_16);
		Asset img3_17_A = new Asset("img3_17.bmp", img3_17);
		Asset img3_18_A = new Asset("img3_18.bmp", img3_18);
		Asset img3_19_A = new Asset("img3_19.bmp", img3_19);
		Asset img3_20_A = new Asset("img3_20.bmp", img3_20);
		Asset img3_21_A = new Asset("img3_21.bmp", img3_21);
		Asset img3_22_A = new Asset("img3_22.bmp", img3_22);
		Asset img3_23_A = new Asset("img3_23.bmp", img3_23);
		Asset img3_24_A = new Asset("img3_24.bmp", img3_24);
		Asset img3_25_A = new Asset("img3_25.bmp", img3_25);
		Asset img3_26_A = new Asset("img3_26.bmp", img3_26);
		Asset img3_27_A = new Asset("img3_27.bmp", img3_27);
		Asset img3_28_A = new Asset("img3_28.bmp", img3_28);
		Asset img3_29_A = new Asset("img3_29.bmp", img3_29);
		Asset img3_30_A = new Asset("img3_30.bmp", img3_30);
		Asset img3_31_A = new Asset("img3_31.bmp", img3_31);
		Asset img3_32_A = new Asset("img3_32.bmp", img3_32);
		Asset img3_33_A = new Asset("img3_33.bmp", img3_33);
		Asset img3_34_A = new Asset("img3_34.bmp", img3_34);
		Asset img3_35_A = new Asset("img3_35.bmp", img3_35);
		Asset img3_36_A = new Asset("img3_36.bmp", img3_36);
		Asset img3_37_A = new Asset("img3_37.bmp", img3_37);
		Asset img3_38_A = new Asset("img3_38.bmp", img3_38);
		Asset img3_39_A = new Asset("img3_39.bmp", img3_39);
		Asset img3_40_A = new Asset("img3_40.bmp", img3_40);
		Asset img3_41_A = new Asset("img3_41.bmp", img3_41);
		Asset img3_42_A = new Asset("img3_42.bmp", img3_42);
		Asset img3_43_A = new Asset("img3_43.bmp", img3_43);
		Asset img3_44_A = new Asset("img3_44.bmp", img3_44);
		Asset img3_45_A = new Asset("img3_45.bmp", img3_45);
		Asset img3_46_A = new Asset("img3_46.bmp", img3_46);
		Asset img3_47_A = new Asset("img3_47.bmp", img3_47);
		Asset img3_48_A = new Asset("img3_48.bmp", img3_48);
		Asset img3_49_A = new Asset("img3_49.bmp", img3_49);
		Asset img3_50_A = new Asset("img3_50.bmp", img3_50);
		Asset img3_51_A = new Asset("img3_51.bmp", img3_51);
		Asset img3_52_A = new Asset("img3_52.bmp", img3_52);
		Asset img3_53_A = new Asset("img3_53.bmp", img3_53);
		Asset img3_54_A = new Asset("img3_54.bmp", img3_54);
		Asset img3_55_A = new Asset("img3_55.bmp", img3_55);
		
		// Appends the background first, followed by the twenty 120-byte frames.
		res.Add(img1_1_A);
		
		res.Add(img2_1_A);
		res.Add(img2_2_A);
		res.Add(img2_3_A);
		res.Add(img2_4_A);
		res.Add(img2_5_A);
		res.Add(img2_6_A);
		res.Add(img2_7_A);
		res.Add(img2_8_A);
		res.Add(img2_9_A);
		res.Add(img2_10_A);
		res.Add(img2_11_A);
		res.Add(img2_12_A);
		res.Add(img2_13_A);
		res.Add(img2_14_A);
		res.Add(img2_15_A);
		res.Add(img2_16_A);
		res.Add(img2_17_A);
		res.Add(img2_18_A);
		res.Add(img2_19_A);
		res.Add(img2_20_A);
		
		// The compiled-sprite results of block 2 are appended in batch order, 2-1 to 2-4, with
		// each batch's internal order kept.
		foreach(Asset actualFullAsset in tortoiseMovingBox){
			res.Add(actualFullAsset);
		}
		
		foreach(Asset actualFullAsset in rinoCorriendoAssets){
			res.Add(actualFullAsset);
		}
		
		foreach(Asset actualFullAsset in pajaroArribaDelRinoceronteAssets){
			res.Add(actualFullAsset);
		}
		
		foreach(Asset actualFullAsset in spriteRestanteAssets){
			res.Add(actualFullAsset);
		}
		
		// The 55 single frames from block 3 are appended after all block 2 sprites, in img3_1 to
		// img3_55 order.
		res.Add(img3_1_A);
		res.Add(img3_2_A);
		res.Add(img3_3_A);
		res.Add(img3_4_A);
		res.Add(img3_5_A);
		res.Add(img3_6_A);
		res.Add(img3_7_A);
		res.Add(img3_8_A);
		res.Add(img3_9_A);
		res.Add(img3_10_A);
		res.Add(img3_11_A);
		res.Add(img3_12_A);
		res.Add(img3_13_A);
		res.Add(img3_14_A);
		res.Add(img3_15_A);
		res.Add(img3_16_A);
		res.Add(img3_17_A);
		res.Add(img3_18_A);
		res.Add(img3_19_A);
		res.Add(img3_20_A);
		res.Add(img3_21_A);
		res.Add(img3_22_A);
		res.Add(img3_23_A);
		res.Add(img3_24_A);
		res.Add(img3_25_A);
		res.Add(img3_26_A);
		res.Add(img3_27_A);
		res.Add(img3_28_A);
		res.Add(img3_29_A);
		res.Add(img3_30_A);
		res.Add(img3_31_A);
		res.Add(img3_32_A);
		res.Add(img3_33_A);
		res.Add(img3_34_A);
		res.Add(img3_35_A);
		res.Add(img3_36_A);
		res.Add(img3_37_A);
		res.Add(img3_38_A);
		res.Add(img3_39_A);
		res.Add(img3_40_A);
		res.Add(img3_41_A);
		res.Add(img3_42_A);
		res.Add(img3_43_A);
		res.Add(img3_44_A);
		res.Add(img3_45_A);
		res.Add(img3_46_A);
		res.Add(img3_47_A);
		res.Add(img3_48_A);
		res.Add(img3_49_A);
		res.Add(img3_50_A);
		res.Add(img3_51_A);
		res.Add(img3_52_A);
		res.Add(img3_53_A);
		res.Add(img3_54_A);
		res.Add(img3_55_A);
		
		// The "batch 3-1" and "batch 3-2" compiled sprites come after the single frames of block
		// 3, even though their source bytes come first in the block.
		foreach(Asset actualFullAsset in lavaCorriendoAssets){
			res.Add(actualFullAsset);
		}
		foreach(Asset actualFullAsset in letrasAssets){
			res.Add(actualFullAsset);
		}
		
		// The sounds decoded from block 4 are appended last.
		foreach(Asset actualFullAsset in soundL){
			res.Add(actualFullAsset);
		}
		
		// The returned list is built fresh on each call and holds 76 fixed single images, plus
		// however many assets the CompiledSprite and CompressedSound calls return.
		return res;
	}
}

}
