/// <summary>
/// Declares no members of its own beyond those it inherits from object.
/// </summary>
public class NetworkCheckerBase
{
}
