/// <summary>
/// The bytes that open a delta file and that close its header.
/// </summary>
internal static class DeltaSignatures
{
    public static readonly byte[] Opening = { 0x4C, 0x44, 0x45, 0x4C, 0x54, 0x41 };
    public static readonly byte[] HeaderEnd = { 0x3C, 0x3C, 0x3C };
}
