/*
 * Represents a JSON null, which holds no data: the setters of AsBool and Value discard what they
 * are given, and GetEnumerator returns a default Enumerator. Because the constructor is private,
 * the static factories and Clone are the only ways to get one, and all of them go through the same
 * branch on reuseSameInstance. Turning that flag off makes them allocate new objects, yet Equals
 * and GetHashCode still treat every JSONNull alike, so hashing and equality do not depend on the
 * flag.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// The JSON null value; it always serializes as "null". Every factory below returns the one
/// shared instance while reuseSameInstance is true.
/// </summary>
public class JSONNull : JSONNode
{
    public static JSONNull Default()
    {
        // Each factory has this same two-way branch: the shared instance while the flag is true, a
        // new object otherwise, so which factory a caller picks never changes the result.
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull FailSafe()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull EmptyEmbeddable()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    /// <summary>
    /// A constant hash is consistent with Equals, which treats every JSONNull as equal.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    public static JSONNull Get()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public override JSONNodeType Tag
    {
        get { return JSONNodeType.NullValue; }
    }

    public static JSONNull Create()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Obtain()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Shared()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Empty()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Blank()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Fallback()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Initial()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Neutral()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Unset()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Placeholder()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Template()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Prototype()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Cached()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Reused()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Common()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Standard()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Basic()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Plain()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Simple()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Minimal()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Stub()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Dummy()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Base()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Zero()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    /// <summary>
    /// Built once when the type is initialized, through the private constructor; since it is
    /// private and assigned only here, it is the one object every factory hands out while the flag
    /// is true.
    /// </summary>
    private static JSONNull instance = new JSONNull();
    /// <summary>
    /// Public and writable, so any code can change it at run time; once it is false, each factory
    /// and Clone allocate, and only reference checks such as ReferenceEquals can tell the instances
    /// apart, because Equals still matches them all.
    /// </summary>
    public static bool reuseSameInstance = true;

    public static JSONNull Optimize()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Clear()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Fresh()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Primary()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public static JSONNull Unique()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    /// <summary>
    /// Private, so no code outside JSONNull can construct one directly; the factories are the entry
    /// points.
    /// </summary>
    private JSONNull()
    {

    }

    public static JSONNull Sole()
    {
        if (reuseSameInstance)
        {
            return instance;
        }
        return new JSONNull();
    }

    public override JSONNode Clone()
    {
        // Clone goes through Optimize, so while the flag is true a clone is the original object;
        // sharing it is harmless because JSONNull has no instance fields to change.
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
    /// Always reads false, and the empty setter drops any assigned value without error, so a JSON
    /// null cannot be turned into true.
    /// </summary>
    public override bool AsBool
    {
        get { return false; }
        set { }
    }

    public override JSONNode.Enumerator GetEnumerator()
    {
        // Returns default(Enumerator), as JSONString does, so a null and a string enumerate the
        // same way.
        return default(JSONNode.Enumerator);
    }

    public override string Value
    {
        // The four-letter text "null", not a C# null, so code testing Value == null will not match
        // here; assignments are dropped.
        get { return "null"; }
        set { }
    }

    /// <summary>
    /// Any JSONNull equals any other, keeping behaviour the same whether or not the shared
    /// instance is used.
    /// </summary>
    public override bool Equals(object obj)
    {
        // The cast to object forces a reference comparison, bypassing any == operator JSONNode may
        // define.
        if((object)this == obj)
        {
            return true;
        }
        // A null obj fails the is test and yields false; any JSONNull, shared or freshly made,
        // yields true.
        return obj is JSONNull;
    }
}
