using UnityEngine;

/// <summary>
/// Editor-hidden flag carried as a trait; it serializes as the text "true" or "false" and reads the
/// same words back.
/// </summary>
public class AREditorHider : JSONNode
{
    private bool isEditorHidden = false;

    public override JSONNode Clone()
    {
        return new AREditorHider(isEditorHidden);
    }

    public AREditorHider(bool isEditorHidden)
    {
        this.isEditorHidden = isEditorHidden;
    }

    /// <summary>
    /// The index range and delimiter are not used; only the flag's word is appended.
    /// </summary>
    public override void WriteToStringBuilder(System.Text.StringBuilder sb, int startIndex, int endIndex, JSONTextMode delimiter)
    {
        sb.Append(isEditorHidden? "true" : "false");
    }

    public override int GetHashCode()
    {
        return isEditorHidden.GetHashCode();
    }

    public override bool IsBoolean => true;

    public override bool AsBool
    {
        get { return isEditorHidden; }
        set { isEditorHidden = value; }
    }

    public override void Clear()
    {
        isEditorHidden = false;
    }

    public override string Value
    {
        get { return isEditorHidden.ToString(); }
        // Text that bool.TryParse rejects, null included, leaves the current flag unchanged rather
        // than throwing.
        set
        {
            bool parsed;
            if (bool.TryParse(value, out parsed))
            {
                isEditorHidden = parsed;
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
    public AREditorHider(string value)
    {
        Value = value;
    }

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.Boolean; }
    }

    /// <summary>
    /// Compares against another AREditorHider's flag, or against a boxed bool, so a hider equals
    /// its clone and any other hider with the same flag.
    /// </summary>
    public override bool Equals(object obj)
    {
        if(obj == null)
        {
            return false;
        }

        if(obj is AREditorHider other)
        {
            return isEditorHidden == other.isEditorHidden;
        }

        if(!(obj is bool))
        {
            return false;
        }

        return isEditorHidden == (bool) obj;
    }
}
