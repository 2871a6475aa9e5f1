/*
 * Wraps a float with a check value from Cipher.MaskNum recomputed on every write; each Value read,
 * including the implicit float conversion and ToString, recomputes it and calls
 * SDKManager.ForceQuit on a mismatch, so a value changed without the setter ends the game. Zero is
 * stored with mask 0 and returned unchecked.
 */
using System;
using ElviTix.LibC;
using ElviTix.AsyncData;

public struct MyFloat {
    private float value;
    private uint mask;

    public MyFloat(float i) {
        value = i;
        mask = i == 0 ? 0 : Cipher.MaskNum(i);
    }

    /// <summary>
    /// Compares both value and mask, while Equals(object), == and != compare raw values only.
    /// </summary>
    public bool Equals(MyFloat other) {
        return value.Equals(other.value) && mask == other.mask;
    }

    public override int GetHashCode() {
        return value.GetHashCode() * 397 ^ (int)mask;
    }

    public float floatValue { get { return Value; } }

    public float Value {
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

    public override bool Equals(object b) {
        if (b is float)
            return value == (float)b;
        if (b is MyFloat)
            return value == ((MyFloat)b).value;
        return false;
    }

    public override string ToString() {
        return Value.ToString();
    }

    public string ToString(string format) {
        return Value.ToString(format);
    }

    public static bool operator ==(MyFloat b1, MyFloat b2) {
        return b1.value == b2.value;
    }

    public static bool operator !=(MyFloat b1, MyFloat b2) {
        return !(b1.value == b2.value);
    }

    public static implicit operator MyFloat(float b) {
        return new MyFloat(b);
    }

    public static implicit operator float(MyFloat b) {
        return b.Value;
    }
}
