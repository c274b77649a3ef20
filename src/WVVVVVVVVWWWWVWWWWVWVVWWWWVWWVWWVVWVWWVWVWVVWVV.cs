/// <summary>
/// Plain holder for three values with no logic beyond storing and returning them. Every getter for
/// a field returns the same stored value, and every setter for a field replaces it, so any accessor
/// of matching type can be swapped for another without changing behaviour.
/// </summary>
public class WVVVVVVVVWWWWVWWWWVWVVWWWWVWWVWWVVWVWWVWVWVVWVV {
    /// <summary>
    /// Read by every accessor typed as this field's type and written by their setters. Until one of
    /// them runs, it holds the default value of its type.
    /// </summary>
    private WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV dx;
    /// <summary>
    /// Shared by every accessor typed as this field's type. A write through any of them is seen by
    /// all the others, since no accessor keeps its own copy of the field.
    /// </summary>
    private VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW dy;
    /// <summary>
    /// Starts at zero until a setter runs. No range is enforced, so negative values and
    /// int.MinValue or int.MaxValue are stored as given.
    /// </summary>
    private int dz;
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WWWVWVVVVVVWWWVWVVVVVVVWWVVWVVVWVVVVVVVVWWVVWWW() {
        return dy;
    }
    /// <summary>
    /// This property and the int methods below all use the same field. Assigning here is exactly
    /// the same as calling any of the int setters.
    /// </summary>
    public int WVWVVVVWVVVVVWWWWVWWVWWVVWVVVWVVVVVWWVWVWWVVVVW {
        get { return dz; }
        set { dz = value; }
    }
    /// <summary>
    /// Stores the argument as given, with no null check and no comparison against the current
    /// value. A repeated identical value is just written again.
    /// </summary>
    public void VWVWVWWVWVWWVVVWWWWVVVWWVVVWVWVWWVVVVWVVVVWVVVV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    /// <summary>
    /// Overwrites the field without checking the argument. Any later read through any accessor of
    /// this type returns this value.
    /// </summary>
    public void VWWVWWVWVVVWVWWVVWWWWWVWVWVWWWVWWVVVWWVVWVVVVVV(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    /// <summary>
    /// Has no side effects, so calling it repeatedly or in any order with the other getters always
    /// yields the last value written.
    /// </summary>
    public int WVVWVVWWVVVWVVWVVWVWWWWWWWWVVVVVWVVWWWWVVVWWWWV() {
        return dz;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VVWWVVVWWVVVWWWWVVVWWVWWWVWWVVWVVWWVVVVVWWVVWWV() {
        return dy;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WWVWVWWWVWWWWVVWWVVWWVWWVVWWWWWVWWVVWWWWVVVWVVV() {
        return dx;
    }
    /// <summary>
    /// Assignment only; no clamping or overflow handling takes place here, because nothing is
    /// computed from the value.
    /// </summary>
    public void WVVWVWWWVWWWWWVWWWVVWVWVWVVVWWWVWWWWVWVWWWWVVVV(int value) {
        dz = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWVWWWVWVWVWVVWVWWVWWVWVVWWVVWVVWWWVWVVWWWWVVVW() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VVWVWWVVWWWVVWWVWWVWVVWVWVVVWWVVWWWWWVWVWVWWVVV() {
        return dx;
    }
    public void WVWVWVWWWWVWVVVVVVVWVVVWWVVVWVVVVVVVWWWVWWWWWVV(int value) {
        dz = value;
    }
    /// <summary>
    /// Same field as the methods returning and taking this type. The get and set here do exactly
    /// what those methods do.
    /// </summary>
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWVWWWWVWVWWWVVVWVWVWVWWWVWVWWWVWWVVVVWWVVVVVVW {
        get { return dx; }
        set { dx = value; }
    }
    public void WWWVVWVVVWWVVWWWVVWVVVWVWVVVVWVWVWVWVVWVWWVWVVW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWWWVVVVWVWWWWVVVWWVWWVWVVVWVVVVWWWWWVVVWWWWWWV() {
        return dx;
    }
    public int VVWWVWVVVWWVVVVVVWWWWVWWVWWWVWVWWWWVWVVVWVVVVVW() {
        return dz;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WWWVVWWWVVWWVWWVWWWVVWWWWWWVWWVVVVVVVWVVWVWWVVW() {
        return dx;
    }
    public void WWWVVVWWVWVVWWVWWVWWVWWWVVVWVWVWWWWWWVVVVWWVVVW(int value) {
        dz = value;
    }
    /// <summary>
    /// There is no locking anywhere in this class. Concurrent writes to one field from several
    /// threads leave whichever write happened last.
    /// </summary>
    public void VVWWWVVVWWWWWWWVWVVVVVVWWVWVWWVWVWVVWVVWWVWWWWV(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public void WWVWVVWVVWVWWVVVWVWVWWVVWVWWWVVWWVWWVVWVWWVWVVW(int value) {
        dz = value;
    }
    public int VWVVWVWWWWWWVVWWVWWWVVVWWWWWVWWWWVVWWWWWWWWWVVW() {
        return dz;
    }
    public void WVWWVWWVWWVVVVWWVVWVWVVWWWVWWWVVVVWVWVWWWVVVWVW(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WWVVVVVWWVVWVVWWWWWVWVVWVVVWVWVWVVVVVWWWWWWWWVW() {
        return dy;
    }
    public int VWVVWVVVVWVVWVVVWWVVVVVWWWVWWWVVWWWVVWVWVWWWVVW() {
        return dz;
    }
    public int VWWWVVVWWWVWVVVWWWVWWVWWWWWVVWVVVWWWWWWWVVVWVVV() {
        return dz;
    }
    public void VWWWWWVWVVVVVVWWWWWWVVWWWWVVVWWVWWWVWWWWVVWWWWW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public void VWVVVVVVVVVVVVWVWWWVWVWVWVVVWVVVWVVWWVWWVVVWVWW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public void VVVWVWVVWWWWVWVWWVWVVWWWWWVVVWWVWWWWVWVVWWWVVVV(int value) {
        dz = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWWWVVVVWWWVVVWWVVVVWWVWVVWWWVVWWVVWVWWWWVVVVWV() {
        return dx;
    }
    public void WWWWVWWWVVWVWVVVVWWWVWVVVWVWWVWVVVVWWWVVWVWVWWV(int value) {
        dz = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VVWVWVVWWWWVVWWWVWVVWVVVWVWWVVWVVVWVWWVVVWWVWVV() {
        return dx;
    }
    public int VWWVVVWVWWWWVVVWVWVVWWWWVVVVWVVWWWVWVWVWVVVWVVV() {
        return dz;
    }
    public void VVVVVVWWWWWVVVWWWWVWWWVWVWWVVVWWWWWVWVWVWVWWWVW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public void VVVWVVVVWVVWWWWVVVVWVWVVWWWVVVVVVWVVWVVVWWVWWVV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public void VWVWVWWWVWVWWWVVVVWVVVVVWVWWVWVWWVVVWWVWVVWVVWW(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WWVVWVWWVVWVWWVVWWWVWVVWWWVVVVWVVWVVVVWWVVWWWVV() {
        return dx;
    }
    public void WWVVVVWWVVWVVVWVWVVWWWWWVWWWWVWWWVVVVWVWWVVWWWV(int value) {
        dz = value;
    }
    public void VWWVWVVWVWVVWVWWVVWWVVWWWWWWVVWWVVVVVVWVVWVWWWW(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public void VVWVVWWVWWWWVWWWVWWVWWVVWWVWVVWWWVWVVVVVVWWVWWW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    /// <summary>
    /// Property view of the same field used by the getter and setter methods of this type. Code may
    /// mix the property and the methods freely.
    /// </summary>
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VWVWWVVVVWWWVWWVWWVWVVWVWWVVWVVWWWVWVWWVVWWWWVV {
        get { return dy; }
        set { dy = value; }
    }
    public void VVVVWVWVWVWVWVVWWVVWVWVVWWWWWWVVWVWVVWVWWWWWWVV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public void WVVVWWWWVVVWWWWWVVWVVWWWVWWVWVWWVWWVVVWWVVVVVWV(int value) {
        dz = value;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VVVVVWVVVWVWVWWWVWVVWVWVWWWWWWVVVVWWVVWWWWWWVWW() {
        return dy;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VVWWWVWVVWWVWWWVWVVVVVWVVVWVWVWWWVVVWVWWWWWVVWW() {
        return dx;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VVVVWWVWWWWVVWWWVVVWWWVVVVVVWWVWWVVVWVVVWVWVVWV() {
        return dy;
    }
    /// <summary>
    /// Setting one field never affects the other two. Each setter touches only the single field
    /// matching its parameter type.
    /// </summary>
    public void VWWVWWVVWWVVVVWVVVVVVWWVWVWWVVWWVWVVVWVWVWWWVVW(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public int WWVWVVVWVWWWWWWVVVWWVWWWVWVWWWVWWWVVWVWVVVVWWWV() {
        return dz;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WVWWWVWWWWVVVVVVVVVWWVWWWVWWVWVWWVVWVWVVVVWWWVW() {
        return dy;
    }
    public int VWWVWWVWWWVVVVVVVVWVWVVVVVWVVWWWWWWWVWWWVWVVWWV() {
        return dz;
    }
    public void VWWWWWWVWWVWWWVVVWVWVVWVVVVVWWVWVWVWWVVWVWVWVVV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WVWWVWVWVWVWVVWVWVVWVVVWWVVVVWWWWWWVVWVWVVVVVWW() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WWVVWVWWVVVWWWVVVVVWVWWVVVWVVVWWVVWVVVWWVVVWWWW() {
        return dx;
    }
    public void VVVWVWVWWVWVWWVVWVVWWWWVWVVWVWWVWVWVVVVWVVWVWWV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public void WVVWWWVWWVVVVWVWVVWVWWWVVWVWVVVVVWVVWVVWWVVVWVV(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WVWWWWVWWVVWVWWWVVWVWWVVVVVVVVVWWWWVVWWVWWVWVWW() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WWVVWVVVWVWVVWVVWVWVWWVVVVWWWVWVVWVVVWVVVVWWVWW() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWVVWVWWWVWVVWVWVWWWWVWWWWVVVVVWWWVWWWVVWVVWWVV() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VVVVVVWWWWWWWVVVVVWWVWWVVVVVWWWVWVVVVVWWVWWVVVW() {
        return dx;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VVVWVWWVWVWVWVWVWVWWVVWVVVWWVVWVWWWWWVVVWVWVWVW() {
        return dx;
    }
    public int WWVVVVVWWVVVWWWVVWWVVVWVVVWWVWWVWWVWVVWWVWVVVWW() {
        return dz;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWVVVWVWVWWVVVVVVWWVVVVWVWVWVVVWVVVVWWWWVWVVWWW() {
        return dx;
    }
    /// <summary>
    /// Another int setter that is the same as the rest; any of them may be called here with the
    /// same result.
    /// </summary>
    public void WVWVWWWWWWVWWWWWVVWVWWWWVWVVVVVVWWWWVVWVVWVWWVW(int value) {
        dz = value;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WWVWWWWVWWVVWVVWWVWWWWVVVWWVWVVVVWWVWVVWWVVVVWW() {
        return dy;
    }
    public int VVWVVWWVWVVWWVWVWWWVVVVWWWVVVVVVWVVWVVVVWVWWWWW() {
        return dz;
    }
    public int VVWVWVVWVWWWVVWVVVVVVWVVVWVVWWWVWVWWWVWWVVVVVWV() {
        return dz;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WWVWVVVWVWVWVWWVWWWVWVVWVWWVVWWVWVWVWVVWWWWVWVV() {
        return dy;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW WVWVVWWWWVVWVVWWVVWVVWWVVVVWWVVWVVVWWWWVWWWVWWV() {
        return dy;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VVWWVVWVWWWVVVVWWWWWVWWVWVVVVVVWVWWVWWVVVWVVWVW() {
        return dy;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV VWWWWWWVVVVVVWVWWWVWVWWWVWVWVWVVVWWWWVWWWWWWWWV() {
        return dx;
    }
    public void VWVWWWVWVWVVWWWVWWWWVVWVWWVVWVVVWVWVWWVVWWVWVWV(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public void WWWWWWWWVWWWWWVVWWVVWWVWWVWWWVWWWVVWWVVVWVVWWWV(int value) {
        dz = value;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VWWWVWVVVWVVVVVVVVVWVWWWVVWWVWWVVVVWVVVVVVWWWWW() {
        return dy;
    }
    public int VWVVWVWWVVVVWVWWVWVWWVVVWVWVVWWVWVVWVWVWVWWVVWV() {
        return dz;
    }
    public void WWVWVWVWVVVVVVVWVVWWVVVVVWWVWWVWVVWWVVWVVVWWVWW(VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW value) {
        dy = value;
    }
    public void WVVWVWVVVWWWWVVWWWWVVWVVWVVWWVVWWWVVVVVWWWWVWVW(WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV value) {
        dx = value;
    }
    public VWVWVWWWWWWWWWVWVWVWWVWVWWWWWVVVWWVVWWWWVVWWVWW VWWWVVVVWWWWVVWWVVVVWWWVWWVWWWVWVWVWWVVWVWVWWWV() {
        return dy;
    }
    public WWWWWWWWWWWVVWVVVWVWWVVVWVVVVVVVWWWVVVWWVVVWWVV WVWWVWWVVWVWVVVWWVVVWVVWWWVVWWWVVVWWVWWVWVVWWVV() {
        return dx;
    }
    public void WVWWVWWWWVWVWVVWWWWWWVVWVVVVVVVVWVWVVWVWWWVVWVV(int value) {
        dz = value;
    }
}
