/*
 * Represents a JSON number node whose value is held as a single double, which every typed accessor
 * (long, ulong, double, string) reads and writes. Text is parsed and formatted with the invariant
 * culture, so the string from Value reads back through the string constructor. Equality accepts
 * another number node or any boxed numeric primitive.
 */
using System;
using System.Text;

public class JSONNumber : JSONNode {
    private double m_Data;
    public override long AsLong {
        get {
            // The cast truncates toward zero, and longs beyond 2^53 may not survive storage as a
            // double.
            return (long)m_Data;
        }
        set {
            m_Data = value;
        }
    }
    private static bool IsNumeric(object value) {
        return value is int || value is uint || value is float || value is double || value is decimal || value is long || value is ulong || value is short || value is ushort || value is sbyte || value is byte;
    }
    public JSONNumber(double aData) {
        m_Data = aData;
    }
    public override int GetHashCode() {
        return m_Data.GetHashCode();
    }
    public override JSONNodeType Tag {
        get {
            return JSONNodeType.Number;
        }
    }
    public override ulong AsULong {
        get {
            return (ulong)m_Data;
        }
        set {
            m_Data = value;
        }
    }
    public JSONNumber(string aData) {
        // Goes through the Value setter, so unparseable text leaves the field at its default 0.
        Value = aData;
    }
    public override double AsDouble {
        get {
            return m_Data;
        }
        set {
            m_Data = value;
        }
    }
    public override bool IsNumber {
        get {
            return true;
        }
    }
    public override void Clear() {
        m_Data = 0d;
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        if (base.Equals(obj)) {
            return true;
        }
        JSONNumber other = obj as JSONNumber;
        if (other != null) {
            return m_Data == other.m_Data;
        }
        // Lets a boxed int 5 compare equal to a node holding 5.0.
        return IsNumeric(obj) && System.Convert.ToDouble(obj) == m_Data;
    }
    public override JSONNode.Enumerator GetEnumerator() {
        // A number has no children, so an empty default enumerator is returned.
        return default(JSONNode.Enumerator);
    }
    public override string Value {
        get {
            return m_Data.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }
        set {
            // On a failed parse the previous value stays unchanged.
            if (double.TryParse(value, System.Globalization.NumberStyles.Float, (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, out var parsed)) {
                m_Data = parsed;
            }
        }
    }
    public override void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
        // Indentation and text mode are ignored, since a number is always written inline as its
        // invariant string.
        aSB.Append(Value);
    }
    public override JSONNode Clone() {
        return new JSONNumber(m_Data);
    }
}
