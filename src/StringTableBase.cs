/// <summary>
/// Declares no members and adds nothing beyond what object provides.
/// </summary>
public class StringTableBase
{
}
