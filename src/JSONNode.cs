/*
 * Base type for JSON values, and it mostly supplies neutral defaults: empty Value, zero Count,
 * null indexers, no children and ignored adds, so a derived node overrides only what applies to
 * it. The number and bool conversions all parse or write the string Value with the invariant
 * culture, and they fall back to zero or false when parsing fails. The == operator treats a null
 * reference and a node whose IsNull is true as the same. Enumerator wraps either a list or a
 * dictionary enumerator, and LinqEnumerator builds on it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public enum JSONNodeType
{
    /// <summary>
    /// Numbering starts at 1, so default(JSONNodeType), which is 0, matches no member.
    /// </summary>
    Array = 1,
    Object = 2,
    String = 3,
    Number = 4,
    NullValue = 5,
    Boolean = 6
}

public enum JSONTextMode
{
    Compact,
    Indent
}

/// <summary>
/// A node of a JSON document: an object, an array, a string, a number, true/false
/// (JSONBool) or null (JSONNull).
/// </summary>
public abstract partial class JSONNode
{
    public abstract JSONNodeType Tag { get; }

    public virtual JSONNode this[int aIndex]
    {
        // In the base class every index gives null, whatever its range.
        get { return null; }
    }

    /// <summary>
    /// A missing key gives null.
    /// </summary>
    public virtual JSONNode this[string aKey]
    {
        get { return null; }
    }

    public virtual string Value
    {
        // The getter gives an empty string and the setter discards what it is given, so the As
        // setters have no effect unless Value is overridden.
        get { return ""; }
        set { }
    }

    public virtual int Count
    {
        get { return 0; }
    }

    public virtual bool IsArray
    {
        get { return false; }
    }

    public virtual bool IsString
    {
        get { return false; }
    }

    public virtual bool IsNumber
    {
        get { return false; }
    }

    public virtual bool IsBoolean
    {
        get { return false; }
    }

    public virtual bool IsNull
    {
        get { return false; }
    }

    public virtual IEnumerable<JSONNode> Children
    {
        get { yield break; }
    }

    public virtual void Add(string aKey, JSONNode aItem)
    {
    }

    public virtual void Add(JSONNode aItem)
    {
        // A node type that overrides only the keyed Add still receives unkeyed items, with a null
        // key.
        Add(null, aItem);
    }

    public virtual bool HasKey(string aKey)
    {
        return false;
    }

    public virtual void Clear()
    {
    }

    public abstract JSONNode Clone();

    public abstract Enumerator GetEnumerator();

    public abstract void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode);

    public virtual double AsDouble
    {
        get
        {
            // A failed parse leaves v at 0, so "abc" gives 0. NumberStyles.Float accepts
            // exponents, so "1e3" gives 1000.
            double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v);
            return v;
        }
        set { Value = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual int AsInt
    {
        // The cast truncates toward zero: "3.9" gives 3 and "-3.9" gives -3.
        get { return (int)AsDouble; }
    }

    public virtual long AsLong
    {
        get
        {
            // NumberStyles.Integer rejects a fraction, so "3.5" gives 0 here while AsInt gives 3.
            long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v);
            return v;
        }
        set { Value = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual ulong AsULong
    {
        get
        {
            ulong.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong v);
            return v;
        }
        set { Value = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual bool AsBool
    {
        // Text that is not "true" or "false" in any letter case gives false.
        get { return bool.TryParse(Value, out bool v) && v; }
        set { Value = value ? "true" : "false"; }
    }

    public JSONArray AsArray
    {
        // Gives null when this node is not a JSONArray.
        get { return this as JSONArray; }
    }

    public static implicit operator JSONNode(string aValue)
    {
        // A null string becomes the JSON null node instead of a JSONString holding null.
        if (aValue == null)
        {
            return JSONNull.Default();
        }
        return new JSONString(aValue);
    }

    public static implicit operator JSONNode(bool aValue)
    {
        return new JSONBool(aValue);
    }

    /// <summary>
    /// A JSON null value equals null, so "node != null" is false both for a missing key and for
    /// null in the document.
    /// </summary>
    public static bool operator ==(JSONNode a, object b)
    {
        // Covers the case where both are the same reference, including both being null, before a
        // is dereferenced.
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        // a is read only after the null check, so a.IsNull is never called on a null reference.
        bool aIsNull = ReferenceEquals(a, null) || a.IsNull;
        bool bIsNull = b == null || (b is JSONNode node && node.IsNull);
        if (aIsNull || bIsNull)
        {
            return aIsNull && bIsNull;
        }
        // Equals compares references, so two separate nodes with the same text are not equal.
        return a.Equals(b);
    }

    public static bool operator !=(JSONNode a, object b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return ReferenceEquals(this, obj);
    }

    public override int GetHashCode()
    {
        // Follows the reference-based Equals, so equal nodes always share a hash.
        return base.GetHashCode();
    }

    /// <summary>
    /// Escapes a string's text as JSON requires: quotes, backslashes and control characters.
    /// </summary>
    internal static string Escape(string aText)
    {
        // Two extra characters of capacity leave some room for escapes.
        var builder = new StringBuilder(aText.Length + 2);
        foreach (char c in aText)
        {
            switch (c)
            {
                case '"': builder.Append("\\\""); break;
                case '\\': builder.Append("\\\\"); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                case '\b': builder.Append("\\b"); break;
                case '\f': builder.Append("\\f"); break;
                default:
                    if (c < ' ')
                    {
                        builder.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        builder.Append(c);
                    }
                    break;
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// What an Enumerator walks: nothing, an array's list or an object's dictionary.
    /// </summary>
    private enum EnumeratorKind
    {
        /// <summary>
        /// Being 0, this is the kind of default(Enumerator), so an unset enumerator reports no
        /// items.
        /// </summary>
        NoItems = 0,
        ArrayItems = 1,
        ObjectItems = 2
    }

    public partial struct Enumerator
    {
        private EnumeratorKind m_Kind;
        private List<JSONNode>.Enumerator m_Array;
        private Dictionary<string, JSONNode>.Enumerator m_Object;

        public Enumerator(List<JSONNode>.Enumerator aArrayEnum)
        {
            m_Kind = EnumeratorKind.ArrayItems;
            m_Array = aArrayEnum;
            // A struct constructor must assign every field, so the unused enumerator is set to its
            // default.
            m_Object = default(Dictionary<string, JSONNode>.Enumerator);
        }

        public Enumerator(Dictionary<string, JSONNode>.Enumerator aDictEnum)
        {
            m_Kind = EnumeratorKind.ObjectItems;
            m_Array = default(List<JSONNode>.Enumerator);
            m_Object = aDictEnum;
        }

        /// <summary>
        /// The current item: an array's with an empty key, an object's with its key.
        /// </summary>
        public KeyValuePair<string, JSONNode> CurrentPair
        {
            get
            {
                if (m_Kind == EnumeratorKind.ArrayItems)
                {
                    // Array items have no key, so string.Empty stands in for one.
                    return new KeyValuePair<string, JSONNode>(string.Empty, m_Array.Current);
                }
                if (m_Kind == EnumeratorKind.ObjectItems)
                {
                    return m_Object.Current;
                }
                // With NoItems the pair is an empty key and a null node.
                return new KeyValuePair<string, JSONNode>(string.Empty, null);
            }
        }
    }

    public partial struct ValueEnumerator
    {
        private Enumerator m_Enumerator;
    }

    public partial class LinqEnumerator
    {
        public LinqEnumerator(JSONNode aNode)
        {
            node = aNode;
            // This uses the overloaded !=, so a node whose IsNull is true also leaves the
            // enumerator at its default, which walks nothing.
            if (node != null)
            {
                enumerator = node.GetEnumerator();
            }
        }
    }
}
