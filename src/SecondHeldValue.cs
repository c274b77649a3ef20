/// <summary>
/// Declares no members, so only their type and reference identity tell instances apart.
/// </summary>
public class SecondHeldValue
{
}
