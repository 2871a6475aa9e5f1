/*
 * Wraps an int with a check value from Cipher.MaskNum recomputed on every write; each Value read,
 * including the implicit int conversion, recomputes it and calls SDKManager.ForceQuit on a
 * mismatch. Zero is stored with mask 0 and returned unchecked.
 */
using ElviTix.LibC;
using ElviTix.AsyncData;

public struct MyInt {
    private int value;
    private uint mask;

    public MyInt(int i) {
        value = i;
        mask = i == 0 ? 0 : Cipher.MaskNum(i);
    }

    public bool Equals(MyInt other) {
        return value == other.value && mask == other.mask;
    }

    public override int GetHashCode() {
        return (value * 397) ^ ((int)mask);
    }

	public int Value {
	    get {
	        if (value == 0 && mask == 0)
                return 0;

	        uint check = Cipher.MaskNum(value);
	        if (check != mask) {
	            SDKManager.ForceQuit();
	        }
            return value;
	    }
	    set {
            this.value = value;
            mask = value == 0 ? 0 : Cipher.MaskNum(value);
	    }
	}

    /// <summary>
    /// Equals(object) and != compare raw values only; Equals(MyInt) also compares masks.
    /// </summary>
    public override bool Equals(object b) {
        if (b is int)
            return value == (int)b;
        if (b is MyInt)
            return value == ((MyInt)b).value;
        return false;
    }

    /// <summary>
    /// Both ToString forms read the raw value without the check.
    /// </summary>
    public override string ToString() {
        return value.ToString();
    }

    public string ToString(string format) {
        return value.ToString(format);
    }

    public static bool operator ==(MyInt b1, MyInt b2) {
        return b1.value == b2.Value;
    }

    public static bool operator !=(MyInt b1, MyInt b2) {
        return b1.value != b2.value;
    }

    public static implicit operator MyInt(int b) {
        return new MyInt(b);
    }

    public static implicit operator int(MyInt b) {
        return b.Value;
    }

    /// <summary>
    /// ++ and -- read through the checked Value, then assigning the int back builds a fresh mask: 5
    /// becomes 6 with MaskNum(6).
    /// </summary>
    public static MyInt operator --(MyInt before) {
        int i = before.Value;
        --i;
        before = i;
        return before;
    }

    public static MyInt operator ++(MyInt before) {
        int i = before.Value;
        ++i;
        before = i;
        return before;
    }
}
