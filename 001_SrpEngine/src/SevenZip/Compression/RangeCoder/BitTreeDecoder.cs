/*
 * Decodes fixed-width symbols bit by bit with a range decoder, using bit models stored heap-style:
 * node m has children 2m and 2m+1, and slot 0 is unused.
 */
using System;

namespace SevenZip.Compression.RangeCoder
{
	struct BitTreeDecoder
	{
		BitDecoder[] Models;
		int NumBitLevels;

		public BitTreeDecoder(int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}

		/// <summary>
		/// Most significant bit first: with 3 levels and bits 1,0,1, m runs 1,3,6,13, and 13-8
		/// returns 5.
		/// </summary>
		public uint Decode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
		{
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode(rangeDecoder);
			return m - ((uint)1 << NumBitLevels);
		}

		/// <summary>
		/// Least significant bit first: bits 1,0,1 set symbol bits 0 and 2, giving 5.
		/// </summary>
		public uint ReverseDecode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		/// <summary>
		/// Same walk over a tree starting at startIndex in a shared model array.
		/// </summary>
		public static uint ReverseDecode(BitDecoder[] Models, UInt32 startIndex,
			SevenZip.Compression.RangeCoder.Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[startIndex + m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
