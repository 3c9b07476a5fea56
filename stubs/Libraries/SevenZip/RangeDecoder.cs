// Stand-in for the LZMA SDK's range decoder (SevenZip.Compression.RangeCoder.Decoder and BitDecoder), which the
// project's BitTreeDecoder decodes with: binary range decoding with 11-bit probabilities, as the LZMA format describes.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    public partial class Decoder
    {
        internal uint Range;
        internal uint Code;
        Stream stream;

        // The first of the 5 bytes is always 0 in an LZMA stream; the other 4 start the code value.
        public void Init(Stream stream)
        {
            this.stream = stream;
            Range = 0xFFFFFFFF;
            Code = 0;
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | (byte)stream.ReadByte();
        }

        internal void Normalize()
        {
            if (Range < (1u << 24))
            {
                Code = (Code << 8) | (byte)stream.ReadByte();
                Range <<= 8;
            }
        }
    }

    public partial struct BitDecoder
    {
        uint prob;

        // Probability of a 0 bit, out of 2^11; starts at one half.
        public void Init()
        {
            prob = 1u << 10;
        }

        public uint Decode(Decoder decoder)
        {
            uint bound = (decoder.Range >> 11) * prob;
            uint bit;
            if (decoder.Code < bound)
            {
                decoder.Range = bound;
                prob += ((1u << 11) - prob) >> 5;
                bit = 0;
            }
            else
            {
                decoder.Range -= bound;
                decoder.Code -= bound;
                prob -= prob >> 5;
                bit = 1;
            }
            decoder.Normalize();
            return bit;
        }
    }
}
