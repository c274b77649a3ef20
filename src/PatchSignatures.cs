/// <summary>
/// The bytes that open a signature file and that close its metadata.
/// </summary>
internal static class PatchSignatures
{
    public static readonly byte[] Header = { 0x4C, 0x53, 0x49, 0x47, 0x4E, 0x41, 0x54, 0x55, 0x52, 0x45 };
    public static readonly byte[] Marker = { 0x3E, 0x3E, 0x3E };
}
