/*
 * Holds a JSON object's members in a dictionary keyed by name, so each name appears once and the
 * last Add for a name wins. Lookups, Clone and the writer all walk that dictionary; Clone copies
 * each child through its own Clone, and the writer emits members in the dictionary's enumeration
 * order, adding aIndentInc spaces per nesting level in indent mode.
 */
using System.Collections.Generic;
using System.Text;

public class JSONObject : JSONNode
{
    private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.Object; }
    }

    public override int Count
    {
        get { return m_Dict.Count; }
    }

    public override JSONNode this[string aKey]
    {
        // A missing key gives C# null, not a JSONNull; a null aKey makes the dictionary throw
        // ArgumentNullException.
        get { return m_Dict.TryGetValue(aKey, out JSONNode node) ? node : null; }
    }

    /// <summary>
    /// Adding an existing key replaces its value; a null item is stored as a JSON null.
    /// </summary>
    public override void Add(string aKey, JSONNode aItem)
    {
        m_Dict[aKey] = aItem ?? JSONNull.Default();
    }

    public override bool HasKey(string aKey)
    {
        return m_Dict.ContainsKey(aKey);
    }

    public override IEnumerable<JSONNode> Children
    {
        get { return m_Dict.Values; }
    }

    public override JSONNode Clone()
    {
        var clone = new JSONObject();
        foreach (KeyValuePair<string, JSONNode> pair in m_Dict)
        {
            clone.Add(pair.Key, pair.Value.Clone());
        }
        return clone;
    }

    public override Enumerator GetEnumerator()
    {
        return new Enumerator(m_Dict.GetEnumerator());
    }

    public override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
    {
        aSB.Append('{');
        bool first = true;
        foreach (KeyValuePair<string, JSONNode> pair in m_Dict)
        {
            if (!first)
            {
                aSB.Append(',');
            }
            first = false;
            if (aMode == JSONTextMode.Indent)
            {
                aSB.Append('\n').Append(' ', aIndent + aIndentInc);
            }
            aSB.Append('"').Append(Escape(pair.Key)).Append('"').Append(aMode == JSONTextMode.Indent ? " : " : ":");
            pair.Value.WriteToStringBuilder(aSB, aIndent + aIndentInc, aIndentInc, aMode);
        }
        // Example: {"a":"b"} with aIndent 0 and aIndentInc 2 writes {, a newline and two spaces,
        // "a" : "b", a newline, then }; an empty object stays {} with no newline even in indent
        // mode.
        if (aMode == JSONTextMode.Indent && m_Dict.Count > 0)
        {
            aSB.Append('\n').Append(' ', aIndent);
        }
        aSB.Append('}');
    }
}
