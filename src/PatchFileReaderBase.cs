/// <summary>
/// Abstract and without members, so it serves only as a base type.
/// </summary>
internal abstract class PatchFileReaderBase
{
}
