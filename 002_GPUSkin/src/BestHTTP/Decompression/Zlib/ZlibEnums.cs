/*
 * Zlib enums for block state, compression direction, strategy, flush level, deflate flavor and
 * stream format.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        NeedMore,
        BlockDone,
        FinishStarted,
        FinishDone,
    }

    public enum CompressionMode
    {
        Compress,
        Decompress,
    }

    public enum CompressionStrategy
    {
        Default,
        Filtered,
        HuffmanOnly,
    }

    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow,
    }

    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        Finish,
    }

    /// <summary>
    /// The stream formats use explicit consecutive values 1950, 1951 and 1952 rather than numbering
    /// from 0.
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
