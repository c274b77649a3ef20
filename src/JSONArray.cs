/*
 * A JSON array node that keeps its items in order in a list. Lookup, Count and enumeration read
 * that list, and Add appends while ignoring the key. Clone copies each item with its own Clone,
 * and WriteToStringBuilder writes the items separated by commas, placing each on its own indented
 * line in Indent mode.
 */
using System.Collections.Generic;
using System.Text;

public class JSONArray : JSONNode
{
    private readonly List<JSONNode> m_List = new List<JSONNode>();

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.Array; }
    }

    public override bool IsArray
    {
        get { return true; }
    }

    public override int Count
    {
        get { return m_List.Count; }
    }

    /// <summary>
    /// An index outside the array gives null.
    /// </summary>
    public override JSONNode this[int aIndex]
    {
        get { return aIndex < 0 || aIndex >= m_List.Count ? null : m_List[aIndex]; }
    }

    /// <summary>
    /// Arrays have no keys: the item is appended.
    /// </summary>
    public override void Add(string aKey, JSONNode aItem)
    {
        // A null item is stored as JSONNull.Default(), so writing can call each item without
        // checking for null.
        m_List.Add(aItem ?? JSONNull.Default());
    }

    public override IEnumerable<JSONNode> Children
    {
        get { return m_List; }
    }

    public override JSONNode Clone()
    {
        var clone = new JSONArray();
        foreach (JSONNode item in m_List)
        {
            clone.Add(item.Clone());
        }
        return clone;
    }

    public override Enumerator GetEnumerator()
    {
        return new Enumerator(m_List.GetEnumerator());
    }

    public override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
    {
        aSB.Append('[');
        for (int i = 0; i < m_List.Count; i++)
        {
            if (i > 0)
            {
                aSB.Append(',');
            }
            if (aMode == JSONTextMode.Indent)
            {
                aSB.Append('\n').Append(' ', aIndent + aIndentInc);
            }
            m_List[i].WriteToStringBuilder(aSB, aIndent + aIndentInc, aIndentInc, aMode);
        }
        // The closing line break comes only after items, so an empty array writes []; two items at
        // indent 0 with step 2 write [, then each item on a line indented by 2, then ] on its own
        // line.
        if (aMode == JSONTextMode.Indent && m_List.Count > 0)
        {
            aSB.Append('\n').Append(' ', aIndent);
        }
        aSB.Append(']');
    }
}
