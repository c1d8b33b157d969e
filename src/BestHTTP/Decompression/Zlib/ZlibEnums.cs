/*
 * Enums that select zlib compression direction, strategy and flush behaviour, plus internal
 * block-state, deflate-flavor and stream-format tags.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState : int
    {
        NeedMore = 0,
        BlockDone = 1,
        FinishStarted = 2,
        FinishDone = 3,
    }

    public enum CompressionMode : int
    {
        Compress = 0,
        Decompress = 1,
    }

    public enum CompressionStrategy : int
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }

    internal enum DeflateFlavor : int
    {
        Store = 0,
        Fast = 1,
        Slow = 2,
    }

    public enum FlushType : int
    {
        None = 0,
        Partial = 1,
        Sync = 2,
        Full = 3,
        Finish = 4,
    }

    /// <summary>
    /// Starts at 1950 rather than 0, so default(ZlibStreamFlavor) matches no named member.
    /// </summary>
    internal enum ZlibStreamFlavor : int
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
