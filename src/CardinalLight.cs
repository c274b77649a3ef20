using System.Text;
using UnityEngine;

/// <summary>
/// Stateless lighting trait that always serializes as "null". Every factory below returns the one
/// shared instance while alwaysUseExistingObjects is true.
/// </summary>
public class CardinalLight : JSONNode
{
    /// <summary>
    /// Each factory here behaves the same way: the shared instance when the flag is set, otherwise
    /// a new object.
    /// </summary>
    public static CardinalLight Default()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight FailSafe()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight EmptyEmbeddable()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    /// <summary>
    /// A constant hash is consistent with Equals, which treats every CardinalLight as equal.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    public static CardinalLight Get()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.NullValue; }
    }

    public static CardinalLight Create()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Obtain()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Shared()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Empty()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Blank()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Fallback()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Initial()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Neutral()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Unset()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Placeholder()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Template()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Prototype()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Cached()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Reused()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Common()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Standard()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Basic()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Plain()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Simple()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Minimal()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Stub()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Dummy()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Base()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Zero()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    /// <summary>
    /// Declared after the earlier factories, but static field initializers run before any static
    /// method can be called, so instance is never null when read.
    /// </summary>
    private static CardinalLight instance = new CardinalLight();
    /// <summary>
    /// Public and mutable. When cleared, the factories and Clone hand out distinct objects that
    /// still compare equal through Equals.
    /// </summary>
    public static bool alwaysUseExistingObjects = true;

    public static CardinalLight Optimize()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Clear()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Fresh()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Primary()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    public static CardinalLight Unique()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    /// <summary>
    /// Private, so every instance comes from the static initializer or one of the factories.
    /// </summary>
    private CardinalLight()
    {

    }

    public static CardinalLight Sole()
    {
        if (alwaysUseExistingObjects)
        {
            return instance;
        }
        return new CardinalLight();
    }

    /// <summary>
    /// Clone goes through the factory rather than copying, so with the flag set it returns this
    /// same shared instance. Mutating a "clone" is harmless only because the type holds no state.
    /// </summary>
    public override JSONNode Clone()
    {
        return Optimize();
    }

    /// <summary>
    /// Writes the literal null regardless of the range or delimiter, matching Value.
    /// </summary>
    public override void WriteToStringBuilder(StringBuilder sb, int startIndex, int endIndex, JSONTextMode delimiter)
    {
        sb.Append("null");
    }

    public override bool IsNull => true;

    /// <summary>
    /// Never reports the editor as hidden; assignments are dropped.
    /// </summary>
    public override bool AsBool
    {
        get { return false; }
        set { }
    }

    public override JSONNode.Enumerator GetEnumerator()
    {
        return default(JSONNode.Enumerator);
    }

    /// <summary>
    /// The setter ignores input, so round-tripping any text always yields "null".
    /// </summary>
    public override string Value
    {
        get { return "null"; }
        set { }
    }

    /// <summary>
    /// Any CardinalLight equals any other, keeping behaviour the same whether or not the shared
    /// instance is used.
    /// </summary>
    public override bool Equals(object obj)
    {
        if((object)this == obj)
        {
            return true;
        }
        return obj is CardinalLight;
    }
}
