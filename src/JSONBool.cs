using UnityEngine;

/// <summary>
/// A JSON true or false; it serializes as the text "true" or "false" and reads the
/// same words back.
/// </summary>
public class JSONBool : JSONNode
{
    private bool boolValue = false;

    public override JSONNode Clone()
    {
        return new JSONBool(boolValue);
    }

    public JSONBool(bool boolValue)
    {
        this.boolValue = boolValue;
    }

    /// <summary>
    /// The index range and delimiter are not used; only the flag's word is appended.
    /// </summary>
    public override void WriteToStringBuilder(System.Text.StringBuilder sb, int startIndex, int endIndex, JSONTextMode delimiter)
    {
        sb.Append(boolValue? "true" : "false");
    }

    public override int GetHashCode()
    {
        return boolValue.GetHashCode();
    }

    public override bool IsBoolean => true;

    public override bool AsBool
    {
        get { return boolValue; }
        set { boolValue = value; }
    }

    public override void Clear()
    {
        boolValue = false;
    }

    public override string Value
    {
        get { return boolValue.ToString(); }
        // Text that bool.TryParse rejects, null included, leaves the current flag unchanged rather
        // than throwing.
        set
        {
            bool parsed;
            if (bool.TryParse(value, out parsed))
            {
                boolValue = parsed;
            }
        }
    }

    public override JSONNode.Enumerator GetEnumerator()
    {
        return default(JSONNode.Enumerator);
    }

    /// <summary>
    /// An unparsable value keeps the field initializer's false.
    /// </summary>
    public JSONBool(string value)
    {
        Value = value;
    }

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.Boolean; }
    }

    /// <summary>
    /// Compares against another JSONBool's flag, or against a boxed bool, so a JSONBool equals
    /// its clone and any other JSONBool with the same flag.
    /// </summary>
    public override bool Equals(object obj)
    {
        if(obj == null)
        {
            return false;
        }

        if(obj is JSONBool other)
        {
            return boolValue == other.boolValue;
        }

        if(!(obj is bool))
        {
            return false;
        }

        return boolValue == (bool) obj;
    }
}
