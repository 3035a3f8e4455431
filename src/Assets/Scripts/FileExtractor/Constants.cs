namespace FileExtractor
{
public class Constants
{
    public class Coding
    {
        public static int CLUT4 = 0;
        public static int CLUT7 = 1;
        public static int CLUT8 = 2;
        public static int RL3 = 3;
        public static int RL7 = 4;
        public static int DYUV = 5;
        public static int RGB555_LOWER = 6;
        public static int RGB555_UPPER = 7;
        public static int QHY = 8;
        public static int RESERVED9 = 9;
        public static int RESERVED10 = 10;
        public static int RESERVED11 = 11;
        public static int RESERVED12 = 12;
        public static int RESERVED13 = 13;
        public static int RESERVED14 = 14;
        public static int RESERVED15 = 15;
    }

	private static byte[] _descramblePattern;
	public static byte[] DescramblePattern {
		get { 
			if (_descramblePattern == null) {
				GetDescramblePattern();
			}
			return _descramblePattern;
		}
	}

	private static void GetDescramblePattern() {
		_descramblePattern = new byte[2352];

		int i = 1;  // "i" is used to calculate the bits needed to complete the number
		int nr = 1;  // "nr" is the number to be put in _descramblePattern

		for(int j = 1; j < 2339 * 8; j++)  // "j" is used for going circular trough the 8 bits of each byte
		{
			int a = (i + (i >> 1)) & 1;
			i = (i >> 1) + (a << 14);
			nr = (((i & 0x1) << (j % 8)) + nr);
			if ((j % 8) == 7) {
				_descramblePattern[j / 8 + 12] = (byte)nr;
				nr = 0;
			}
		}
	}
}
}
