/*
 * Contracts for a stream compressor. ICoder reads an input stream into an output stream and can
 * report progress through ICodeProgress. The property interfaces configure a coder either from
 * CoderPropID and value pairs or from a byte block, which a coder can also write out.
 */
using System.IO;

namespace SevenZip
{
    public enum CoderPropID
    {
        /// <summary>
        /// DefaultProp is 0 and the rest count up by one in declaration order, so reordering
        /// members changes their numbers.
        /// </summary>
        DefaultProp = 0,
        DictionarySize,
        UsedMemorySize,
        Order,
        BlockSize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        MatchFinderCycles,
        NumPasses,
        Algorithm,
        NumThreads,
        EndMarker,
    }

    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }

    public interface ICoder
    {
        void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress);
    }

    public interface ISetCoderProperties
    {
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    public interface ISetDecoderProperties
    {
        void SetDecoderProperties(byte[] properties);
    }

    public interface IWriteCoderProperties
    {
        void WriteCoderProperties(Stream outStream);
    }
}
