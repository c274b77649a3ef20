using Launcher.Core;

/// <summary>
/// An object that holds one node under every key, so a reader finds its value whatever names it
/// looks it up by.
/// </summary>
internal sealed class NodeUnderEveryKey : JSONObject
{
    private readonly JSONNode _value;

    public NodeUnderEveryKey(JSONNode value)
    {
        _value = value;
    }

    public override bool HasKey(string aKey)
    {
        return true;
    }

    public override JSONNode this[string aKey]
    {
        get { return _value; }
    }
}
