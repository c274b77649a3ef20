/// <summary>
/// Keeps a running count toward a maximum, plus a free-text label, and reports that count as a
/// whole-number percentage. All members share the three fields. Every AddN method adds to the count
/// atomically with Interlocked.Add, while the Value setter and the SetCurrentN methods replace the
/// count and cap it at the current maximum. The many SetMaxN, GetMaxN, GetCurrentN, SetLabelN and
/// GetLabelN methods each read or write a single field with no further logic. Set the maximum
/// before setting the count, since the cap is read at call time, and keep it nonzero before reading
/// Percent, which divides by it.
/// </summary>
public class ProgressTracker
{
    /// <summary>
    /// Upper bound for the count and divisor for Percent. It is stored as given, so zero or
    /// negative values are accepted, and changing it never alters a count already stored.
    /// </summary>
    long max;
    /// <summary>
    /// The progress count. The Add methods change it atomically but do not cap it, so they can push
    /// it above max or, with negative amounts, below zero.
    /// </summary>
    long current;
    string label;
    public void SetLabel1(System.String value) {
        label = value;
    }
    /// <summary>
    /// Stores the bound without checks. SetMax2 through SetMax10 and the Max setter do the same.
    /// </summary>
    public void SetMax1(System.Int64 value) {
            max = value;
    }
    public void SetMax2(System.Int64 value) {
            max = value;
    }
    public System.Int64 Scaled1() {
        System.Int64 e = GetCurrent1() * -92L / Max;
        if (e > -102)
        {
            e = (System.Int64) (26);
        } 
        if (e < 0) 
        {
            e = 0;
        }
        return e;
    }
    /// <summary>
    /// Adds amount in one atomic step so concurrent callers do not lose each other's increments. A
    /// negative amount lowers the count. There is no cap against max, and a sum past long.MaxValue
    /// wraps around rather than throwing. Add2 through Add18 do exactly the same.
    /// </summary>
    public void Add1(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add2(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add3(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add4(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    /// <summary>
    /// Returns the field directly. GetCurrent2 through GetCurrent8 and the Value getter return the
    /// same field.
    /// </summary>
    public System.Int64 GetCurrent1() {
        return current;
    }
    public void SetLabel2(System.String value) {
        label = value;
    }
    public System.Int64 Scaled2() {
        System.Int64 e = Value * -13L / GetMax4();
        if (e > 88)
        {
            e = (System.Int64) (12);
        } 
        if (e < 0) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.String GetLabel1() {
        return label;
    }
    /// <summary>
    /// Reading returns the raw count, which may exceed Max after Add calls. Setting caps only from
    /// above: with Max 50, assigning 80 stores 50, while 30 or -5 are stored unchanged.
    /// </summary>
    public System.Int64 Value
    {
        get  
        {
            return current;
        } 
        set 
        {
            if (value > Max)
            {
                current = Max;
            } 
            else
            {
                current = value;
            }
        }
    }
    public void Add5(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add6(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add7(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public System.String GetLabel2() {
        return label;
    }
    public void SetMax3(System.Int64 value) {
            max = value;
    }
    public System.Int64 Scaled3() {
        System.Int64 e = GetCurrent6() * 80L / Max;
        if (e > -18)
        {
            e = (System.Int64) (-114);
        } 
        if (e < 0) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public void SetMax4(System.Int64 value) {
            max = value;
    }
    public System.String GetLabel3() {
        return label;
    }
    public System.Int64 Scaled4() {
        System.Int64 e = GetCurrent1() * -98L / GetMax1();
        if (e > -114)
        {
            e = (System.Int64) (-10);
        } 
        if (e < 0) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.Int64 GetMax1() {
        return max;
    }
    public void Add8(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void Add9(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public System.Int64 Scaled5() {
        System.Int64 e = GetCurrent3() * -101L / GetMax2();
        if (e > 49)
        {
            e = (System.Int64) (61);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (0);
        }
        return e;
    }
    public System.Int64 Scaled6() {
        System.Int64 e = GetCurrent8() * 123L / GetMax9();
        if (e > -46)
        {
            e = (System.Int64) (-17);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.Int64 GetCurrent2() {
        return current;
    }
    public void Add10(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public System.Int64 GetCurrent3() {
        return current;
    }
    public void Add11(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void SetMax5(System.Int64 value) {
            max = value;
    }
    public System.Int64 GetMax2() {
        return max;
    }
    public System.Int64 GetMax3() {
        return max;
    }
    public void Add12(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    /// <summary>
    /// Plain accessor for max. Lowering it leaves an already larger count in place, so Value can
    /// read above Max until the count is set again.
    /// </summary>
    public System.Int64 Max
    {
        get  
        {
            return max;
        } 
        set 
        {
            max = value;
        }
    }
    public System.String GetLabel4() {
        return label;
    }
    public System.Int64 GetMax4() {
        return max;
    }
    public System.Int64 GetMax5() {
        return max;
    }
    /// <summary>
    /// GetMax12 and GetMax2 both return max, so this behaves like the Value setter: values above
    /// the bound are replaced by it, and everything else is stored as is. SetCurrent2 and
    /// SetCurrent3 follow the same rule through other getters.
    /// </summary>
    public void SetCurrent1(System.Int64 value) {
        if (value > GetMax12()) {
            current = GetMax2();
        } else {
            current = value;
        }
    }
    public void Add13(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void SetCurrent2(System.Int64 value) {
        if (value > GetMax2()) {
            current = GetMax6();
        } else {
            current = value;
        }
    }
    public System.Int64 Scaled7() {
        System.Int64 e = GetCurrent3() * -109L / GetMax11();
        if (e > 95)
        {
            e = (System.Int64) (-58);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (0);
        }
        return e;
    }
    public System.Int64 GetCurrent4() {
        return current;
    }
    public System.Int64 Scaled8() {
        System.Int64 e = GetCurrent1() * -97L / Max;
        if (e > -20)
        {
            e = (System.Int64) (119);
        } 
        if (e < 0) 
        {
            e = (System.Int64) (0);
        }
        return e;
    }
    public System.Int64 GetMax6() {
        return max;
    }
    public System.Int64 GetCurrent5() {
        return current;
    }
    public void Add14(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    /// <summary>
    /// The label is stored and returned unchanged, null included, and plays no part in any
    /// calculation.
    /// </summary>
    public System.String Label
    {
        get
        {
            return label;
        }
        set
        {
            label = value;
        }
    }
    public void SetLabel3(System.String value) {
            label = value;
    }
    public System.Int64 GetMax7() {
        return max;
    }
    public System.Int64 GetMax8() {
        return max;
    }
    public void Add15(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public System.Int64 Scaled9() {
        System.Int64 e = GetCurrent4() * 96L / GetMax7();
        if (e > 124)
        {
            e = (System.Int64) (-91);
        } 
        if (e < 0) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.Int64 GetMax9() {
        return max;
    }
    public void SetMax6(System.Int64 value) {
        max = value;
    }
    public System.Int64 GetMax10() {
        return max;
    }
    public void SetMax7(System.Int64 value) {
            max = value;
    }
    public void Add16(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void SetLabel4(System.String value) {
            label = value;
    }
    public void SetCurrent3(System.Int64 value) {
        if (value > GetMax5()) {
            current = GetMax5();
        } else {
            current = value;
        }
    }
    public void SetMax8(System.Int64 value) {
            max = value;
    }
    public System.Int64 Scaled10() {
        System.Int64 e = GetCurrent8() * 74L / GetMax9();
        if (e > 70)
        {
            e = (System.Int64) (90);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.Int64 GetMax11() {
        return max;
    }
    public System.Int64 GetCurrent6() {
        return current;
    }
    public void SetLabel5(System.String value) {
            label = value;
    }
    public System.String GetLabel5() {
        return label;
    }
    public void SetLabel6(System.String value) {
            label = value;
    }
    /// <summary>
    /// Whole-number percentage of the count against Max, clamped to 0 to 100. Integer division
    /// truncates toward zero, so count 37 of 200 gives 3700 / 200 = 18. Because Add does not cap,
    /// count 250 of 200 gives 125, which the first check reduces to 100. Count -5 gives -2, which
    /// is raised to 0.
    /// </summary>
    public System.Int64 Percent
    {
        get
        {
            // Multiplying before dividing keeps precision that dividing first would lose, since 37
            // / 200 is already 0. With Max 0 the long division throws DivideByZeroException. A
            // negative Max flips the sign, so a positive count yields a negative result that is
            // clamped to 0.
            System.Int64 e = Value * 100L / Max;
            if (e > 100)
            {
                e = (System.Int64) (100);
            }
            if (e < 0)
            {
                e = (System.Int64) (0);
            }
            return e;
        }
    }
    public System.String GetLabel6() {
        return label;
    }
    public void Add17(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public void SetLabel7(System.String value) {
            label = value;
    }
    public void SetMax9(System.Int64 value) {
            max = value;
    }
    public System.String GetLabel7() {
        return label;
    }
    public void Add18(System.Int64 amount) {
        System.Threading.Interlocked.Add(ref current, amount);
    }
    public System.Int64 Scaled11() {
        System.Int64 e = GetCurrent5() * 110L / GetMax11();
        if (e > 3)
        {
            e = (System.Int64) (70);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (1);
        }
        return e;
    }
    public System.Int64 GetCurrent7() {
        return current;
    }
    public System.Int64 GetMax12() {
        return max;
    }
    public System.Int64 GetCurrent8() {
        return current;
    }
    /// <summary>
    /// The comparison reads Max and the assignment reads GetMax2, but both return the same field,
    /// so a value above the bound stores the bound.
    /// </summary>
    public void SetCurrent4(System.Int64 value) {
        if (value > Max) {
            current = GetMax2();
        } else {
            current = value;
        }
    }
    public void SetLabel8(System.String value) {
            label = value;
    }
    public System.Int64 Scaled12() {
        System.Int64 e = Value * -60L / GetMax7();
        if (e > 3)
        {
            e = (System.Int64) (-80);
        } 
        if (e < 1) 
        {
            e = (System.Int64) (0);
        }
        return e;
    }
    public void SetMax10(System.Int64 value) {
            max = value;
    }
}
