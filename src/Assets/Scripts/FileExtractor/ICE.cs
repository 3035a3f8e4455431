using System;
using System.IO;
using System.Linq;

namespace FileExtractor
{
public class ICE
{
    private class decrunchState
    {
        public byte[] packed;
        public byte[] unpacked;
        public int packedReadPos;     // Current reading position in packed
        public int unpackedWritePos;  // Current writing position in unpacked, also tells us how many bytes are left
        public int bits;

        public decrunchState(byte[] input)
        {
            packed = input;
            unpacked = new byte[Parser.ArrayToInt(Functions.GetNBytes(input, 8, 4))];	// Original size ; the 4 bytes value at offset 8
            packedReadPos = packed.Count() - 1;					            // Last byte of the packed data
            unpackedWritePos = unpacked.Count();
            bits = input[packedReadPos];   // Loads the first byte from packedReadPos ; saves it in bits
        }
    }
    
    private static int getBit(decrunchState state)
	{
		var result = (state.bits & 0x80) >> 7;	// Extracts only the first bit (1000 0000)
		state.bits = (state.bits << 1) & 0xff;	// 1100 1100 => 1001 1001 (shift all bits one step to the left)

		if (state.bits == 0) {
            if (state.packedReadPos <= 0)
                throw new InvalidDataException("Packed data ended unexpectedly");
            state.bits = state.packed[--state.packedReadPos];
            result = (state.bits & 0x80) >> 7;          // Extracts only the first bit (1000 0000)
            state.bits = ((state.bits << 1) & 0xff) + 1; // 1100 1100 => 1001 1001 (shift all bits one step to the left)
		}

        return result;	// All this logic to return the first bit - sigh.
	}

	private static int getBits(decrunchState state, int n)
    {
		int x = 0;
		while (n-- > 0)
			x = (x << 1) | getBit(state);
		return x;
	}

	private static int getDirectLength(decrunchState state)
    {
        int[] lengths = { 1, 2, 2, 3, 8, 15 };
        int[] constants = { 1, 3, 3, 7, 255, 32767 };
        int[] constants2 = { 1, 2, 5, 8, 15, 270, 270};

	    int i;
        int x = 0;
		for (i=0; i<6; ++i) {
			x = getBits(state, lengths[i]);
			if (x != constants[i])
				break;
		}
		x += constants2[i];
		return x;
	}

    private static int getDepackLength(decrunchState state)
    {
        int[] nrbits = { 0, 0, 1, 2, 10 };
        int[] constants = { 2, 3, 4, 6, 10};

        int i;
        for (i=0; i<4; ++i) {
            if (getBit(state) == 0)
                break;
        }
        int x = 0;
        if(nrbits[i] > 0)
        	x = getBits(state, nrbits[i]);
        x += constants[i];
        return x;
    }

    private static int getDepackOffset(decrunchState state, int length)
    {
	    int  x, bitsNeeded, i;
        if (length == 2) {
		bitsNeeded = 6;
		i = -1;
		if (getBit (state) > 0) {
			bitsNeeded = 9;
			i = 64-1;
		}
		x = getBits(state, bitsNeeded) + i;
	} else {
        int[] values = { 8, 5, 12};
		int[] virtualZero = { 31, 0-1, 256+31};
        for (i=0; i<2; ++i) {
			if (getBit (state) == 0)
				break;
		}
		bitsNeeded = values[i];
        x = virtualZero[i];
        x = getBits(state, bitsNeeded) + x;

        if (x < 0)
			x -= (length - 2);
    }
		return x;
	}

    private static void blockCopyBackwards(byte[] to, int offsetTo, byte[] from, int offsetFrom, int n)
    {
		offsetTo += n;
		offsetFrom += n;

		while (n-- > 0)
			to[--offsetTo] = from[--offsetFrom];
    }

    public static byte[] Unpack(byte[] fileData)
    {
        if (fileData == null || fileData.Length < 12)
            return null;

        string identifier = Parser.ArrayToString(Functions.GetNBytes(fileData, 0, 4)); // "ICE!" follow by the original file size => result should be the same as "length"
		int originalFileSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, 4, 4));
		int unpackedSize = Parser.ArrayToInt(Functions.GetNBytes(fileData, 8, 4));
		if(identifier == "ICE!" && originalFileSize == fileData.Count() && unpackedSize >= 0)
		{
            decrunchState state = new decrunchState(fileData);
			try {
				while (true) {
					int n;
					if (getBit(state) > 0) {
						n = getDirectLength(state);
						state.packedReadPos -= n;
						state.unpackedWritePos -= n;
						if (state.unpackedWritePos < 0) {   // Normally could break with only || unpackedWritePos <= 0 but Buffer.BlockCopy cannot copy a length which is < 0 and actually doesn't fill the buffer with 0
							break;
						}
						if (state.packedReadPos < 0)
							throw new InvalidDataException("Literal run exceeds packed data");
						Buffer.BlockCopy(state.packed,   state.packedReadPos,
						                 state.unpacked, state.unpackedWritePos, n);
					}
					if(state.unpackedWritePos <= 0) // I added "state.unpackedWritePos <= 0" because it's the exit of the loop
	                	break;

					n = getDepackLength(state);
					int o = getDepackOffset(state, n);
					state.unpackedWritePos -= n;
					if (state.unpackedWritePos < 0) {   // Normally could break with only || unpackedWritePos <= 0 but Buffer.BlockCopy cannot copy a length which is < 0 and actually doesn't fill the buffer with 0
	                	break;
					}
					int copyFrom = state.unpackedWritePos + n + o;
					if (copyFrom < 0 || copyFrom + n > state.unpacked.Length)
						throw new InvalidDataException("Back reference outside unpacked data");
					blockCopyBackwards(state.unpacked, state.unpackedWritePos,
					                   state.unpacked, copyFrom,
					                   n);

				}
			} catch (InvalidDataException) {
				return null;
			}
        
        	return state.unpacked;
		}

        return null;
	}

}
}
