/// <summary>
/// How ChunkQueue cuts files into pieces: about SplitCount pieces per file, each between
/// MinChunkSize and MaxChunkSize bytes.
/// </summary>
public class ChunkSettings
{
    public long SplitCount { get; set; }

    public long MinChunkSize { get; set; }

    public long MaxChunkSize { get; set; }
}
