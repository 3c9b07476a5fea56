// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.Decoder: hands the decoding to SharpCompress's LzmaStream.
// The project's ICoder/ISetDecoderProperties/ICodeProgress live in the project, which this library cannot see,
// so the members carry their shapes without naming the interfaces.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public partial class Decoder
    {
        byte[] properties;

        // 5 bytes: lc/lp/pb in byte 0, dictionary size (LE) in bytes 1..4; checked by SharpCompress in Code.
        public void SetDecoderProperties(byte[] properties)
        {
            this.properties = properties;
        }

        // inSize is only an upper bound here (callers pass the whole buffer length, header included), so the
        // input is read up to the end marker; outSize -1 means "until the end marker", otherwise that many bytes.
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            using (var lzma = new LzmaStream(properties, inStream, -1, outSize))
            {
                lzma.CopyTo(outStream);
            }
        }
    }
}
