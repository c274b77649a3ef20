/// <summary>
/// Plain holder for three values with no logic beyond storing and returning them. Every getter for
/// a field returns the same stored value, and every setter for a field replaces it, so any accessor
/// of matching type can be swapped for another without changing behaviour.
/// </summary>
public class ValueHolder {
    /// <summary>
    /// Read by every accessor typed as this field's type and written by their setters. Until one of
    /// them runs, it holds the default value of its type.
    /// </summary>
    private FirstHeldValue dx;
    /// <summary>
    /// Shared by every accessor typed as this field's type. A write through any of them is seen by
    /// all the others, since no accessor keeps its own copy of the field.
    /// </summary>
    private SecondHeldValue dy;
    /// <summary>
    /// Starts at zero until a setter runs. No range is enforced, so negative values and
    /// int.MinValue or int.MaxValue are stored as given.
    /// </summary>
    private int dz;
    public SecondHeldValue GetDy1() {
        return dy;
    }
    /// <summary>
    /// This property and the int methods below all use the same field. Assigning here is exactly
    /// the same as calling any of the int setters.
    /// </summary>
    public int Dz {
        get { return dz; }
        set { dz = value; }
    }
    /// <summary>
    /// Stores the argument as given, with no null check and no comparison against the current
    /// value. A repeated identical value is just written again.
    /// </summary>
    public void SetDy1(SecondHeldValue value) {
        dy = value;
    }
    /// <summary>
    /// Overwrites the field without checking the argument. Any later read through any accessor of
    /// this type returns this value.
    /// </summary>
    public void SetDx1(FirstHeldValue value) {
        dx = value;
    }
    /// <summary>
    /// Has no side effects, so calling it repeatedly or in any order with the other getters always
    /// yields the last value written.
    /// </summary>
    public int GetDz1() {
        return dz;
    }
    public SecondHeldValue GetDy2() {
        return dy;
    }
    public FirstHeldValue GetDx1() {
        return dx;
    }
    /// <summary>
    /// Assignment only; no clamping or overflow handling takes place here, because nothing is
    /// computed from the value.
    /// </summary>
    public void SetDz1(int value) {
        dz = value;
    }
    public FirstHeldValue GetDx2() {
        return dx;
    }
    public FirstHeldValue GetDx3() {
        return dx;
    }
    public void SetDz2(int value) {
        dz = value;
    }
    /// <summary>
    /// Same field as the methods returning and taking this type. The get and set here do exactly
    /// what those methods do.
    /// </summary>
    public FirstHeldValue Dx {
        get { return dx; }
        set { dx = value; }
    }
    public void SetDx2(FirstHeldValue value) {
        dx = value;
    }
    public FirstHeldValue GetDx4() {
        return dx;
    }
    public int GetDz2() {
        return dz;
    }
    public FirstHeldValue GetDx5() {
        return dx;
    }
    public void SetDz3(int value) {
        dz = value;
    }
    /// <summary>
    /// There is no locking anywhere in this class. Concurrent writes to one field from several
    /// threads leave whichever write happened last.
    /// </summary>
    public void SetDx3(FirstHeldValue value) {
        dx = value;
    }
    public void SetDz4(int value) {
        dz = value;
    }
    public int GetDz3() {
        return dz;
    }
    public void SetDy2(SecondHeldValue value) {
        dy = value;
    }
    public SecondHeldValue GetDy3() {
        return dy;
    }
    public int GetDz4() {
        return dz;
    }
    public int GetDz5() {
        return dz;
    }
    public void SetDx4(FirstHeldValue value) {
        dx = value;
    }
    public void SetDx5(FirstHeldValue value) {
        dx = value;
    }
    public void SetDz5(int value) {
        dz = value;
    }
    public FirstHeldValue GetDx6() {
        return dx;
    }
    public void SetDz6(int value) {
        dz = value;
    }
    public FirstHeldValue GetDx7() {
        return dx;
    }
    public int GetDz6() {
        return dz;
    }
    public void SetDx6(FirstHeldValue value) {
        dx = value;
    }
    public void SetDy3(SecondHeldValue value) {
        dy = value;
    }
    public void SetDy4(SecondHeldValue value) {
        dy = value;
    }
    public FirstHeldValue GetDx8() {
        return dx;
    }
    public void SetDz7(int value) {
        dz = value;
    }
    public void SetDy5(SecondHeldValue value) {
        dy = value;
    }
    public void SetDx7(FirstHeldValue value) {
        dx = value;
    }
    /// <summary>
    /// Property view of the same field used by the getter and setter methods of this type. Code may
    /// mix the property and the methods freely.
    /// </summary>
    public SecondHeldValue Dy {
        get { return dy; }
        set { dy = value; }
    }
    public void SetDy6(SecondHeldValue value) {
        dy = value;
    }
    public void SetDz8(int value) {
        dz = value;
    }
    public SecondHeldValue GetDy4() {
        return dy;
    }
    public FirstHeldValue GetDx9() {
        return dx;
    }
    public SecondHeldValue GetDy5() {
        return dy;
    }
    /// <summary>
    /// Setting one field never affects the other two. Each setter touches only the single field
    /// matching its parameter type.
    /// </summary>
    public void SetDy7(SecondHeldValue value) {
        dy = value;
    }
    public int GetDz7() {
        return dz;
    }
    public SecondHeldValue GetDy6() {
        return dy;
    }
    public int GetDz8() {
        return dz;
    }
    public void SetDy8(SecondHeldValue value) {
        dy = value;
    }
    public FirstHeldValue GetDx10() {
        return dx;
    }
    public FirstHeldValue GetDx11() {
        return dx;
    }
    public void SetDy9(SecondHeldValue value) {
        dy = value;
    }
    public void SetDy10(SecondHeldValue value) {
        dy = value;
    }
    public FirstHeldValue GetDx12() {
        return dx;
    }
    public FirstHeldValue GetDx13() {
        return dx;
    }
    public FirstHeldValue GetDx14() {
        return dx;
    }
    public FirstHeldValue GetDx15() {
        return dx;
    }
    public FirstHeldValue GetDx16() {
        return dx;
    }
    public int GetDz9() {
        return dz;
    }
    public FirstHeldValue GetDx17() {
        return dx;
    }
    /// <summary>
    /// Another int setter that is the same as the rest; any of them may be called here with the
    /// same result.
    /// </summary>
    public void SetDz9(int value) {
        dz = value;
    }
    public SecondHeldValue GetDy7() {
        return dy;
    }
    public int GetDz10() {
        return dz;
    }
    public int GetDz11() {
        return dz;
    }
    public SecondHeldValue GetDy8() {
        return dy;
    }
    public SecondHeldValue GetDy9() {
        return dy;
    }
    public SecondHeldValue GetDy10() {
        return dy;
    }
    public FirstHeldValue GetDx18() {
        return dx;
    }
    public void SetDx8(FirstHeldValue value) {
        dx = value;
    }
    public void SetDz10(int value) {
        dz = value;
    }
    public SecondHeldValue GetDy11() {
        return dy;
    }
    public int GetDz12() {
        return dz;
    }
    public void SetDy11(SecondHeldValue value) {
        dy = value;
    }
    public void SetDx9(FirstHeldValue value) {
        dx = value;
    }
    public SecondHeldValue GetDy12() {
        return dy;
    }
    public FirstHeldValue GetDx19() {
        return dx;
    }
    public void SetDz11(int value) {
        dz = value;
    }
}
