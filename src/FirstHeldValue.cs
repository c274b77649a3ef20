/// <summary>
/// Declares an empty public class that has no members.
/// </summary>
public class FirstHeldValue
{
}
