/*
 * Converts between int values and 4-byte arrays in two byte orders. int2Byte and byte2Int put the
 * least significant byte first, while IntToBytes and BytesToInt put the most significant byte
 * first.
 */
using System;

namespace NetEngine
{
	public class ByteTools
	{
		public ByteTools ()
		{
		}

		//int number to byte
		public static byte[] int2Byte(int intValue){
			byte[] b = new byte[4];
			for (int i = 0; i < 4; i++) {
				b[i] = (byte)((intValue >> 8 * i) & 0xff); 
			}
			return b;
		}

		/**
		 * int to byte array
		 * @param iSource int number
		 * @param len     byte length
		 */
		public static byte[] int2Byte(int iSource, int len) {
			byte[] targets = new byte[len];  
			// Bytes past the fourth stay zero, and a len below 4 keeps only the low bytes.
			for (int i = 0; i < 4 && i < len; i++) {
				targets[i] = (byte) (iSource >> 8 * i & 0xFF );  
			}
			return targets;   
		}

		//byte to int number
		public static int byte2Int(byte[] b) {
			int r = 0;

			for (int i = 0; i < 4; i++) {
				// The four shifted bytes never overlap, so adding them equals OR-ing them; b needs
				// at least four elements.
				r += ((b[i] & 0xff) << 8 * i);
			}
			return r;
		}

		/// <summary>
		/// Reads four bytes from offset, most significant first, so {0, 0, 1, 2} gives 258.
		/// </summary>
		public static int BytesToInt(byte[] data, int offset) {
			int ret = 0;
			for (int i = offset; (i < offset + 4); i++)
			{
				ret <<= 8;
				ret |= data[i] & 0xff;
			}
			return ret;
		}

		public static byte[] IntToBytes(int num) {
			byte[] bytes = new byte[4];
			for (int i = 0; i < 4; i++) {
				bytes[i] = (byte) (num >> (24 - i * 8));
			}
			return bytes;
		}

		private int getPackageLength(byte[] bytes) {
			byte[] len = new byte[4];
			Array.Copy (bytes, 0, len, 0, 4);
			// On a little-endian host the reversal makes byte2Int read the first four bytes most
			// significant first.
			if (BitConverter.IsLittleEndian) {  
				Array.Reverse (len);  
			}
			return ByteTools.byte2Int (len);  
		}
	}
}
