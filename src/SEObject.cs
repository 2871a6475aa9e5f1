/*
 * Guards any value with its GetHashCode as the mask, taken at construction, on set and by Update;
 * each Value read recomputes it and calls SDKManager.ForceQuit on a mismatch, so an object changed
 * in place needs Update first.
 */
using ElviTix.LibC;
using ElviTix.AsyncData;

public class SEObject<T> {
    private T mValue;
    private uint mMask;

    public SEObject(T value) {
        mValue = value;
        mMask = mValue == null ? 0 : (uint)mValue.GetHashCode();
    }

    public void Update() {
        mMask = mValue == null ? 0 : (uint)mValue.GetHashCode();
    }

    public T Value {
        get {
            uint n = mValue == null ? 0 : (uint)mValue.GetHashCode();
            if (n != mMask) {
                SDKManager.ForceQuit();
            }
            return mValue;
        }
        set {
            mValue = value;
            Update();
        }
    }
}
