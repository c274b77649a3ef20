/*
 * Wraps one string: Value reads and replaces it, Clone makes a new node holding the same string,
 * and the writer wraps the escaped text in double quotes.
 */
using System.Text;

public class JSONString : JSONNode
{
    private string m_Data;

    public JSONString(string aData)
    {
        m_Data = aData;
    }

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.String; }
    }

    public override bool IsString
    {
        get { return true; }
    }

    public override string Value
    {
        get { return m_Data; }
        // The setter replaces the text with no null check.
        set { m_Data = value; }
    }

    public override JSONNode Clone()
    {
        return new JSONString(m_Data);
    }

    public override Enumerator GetEnumerator()
    {
        return default(Enumerator);
    }

    public override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
    {
        aSB.Append('"').Append(Escape(m_Data)).Append('"');
    }
}
