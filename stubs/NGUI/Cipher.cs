// Stand-in for the game's native cipher plug-in (a native library that is not part of this code).
// What the plug-in computes is hidden from a reader and is not rebuilt here: the byte transforms
// leave the data as it is and the mask is the value's own bits, so both ends of a link and a
// value's later check agree.
public static class Cipher
{
    public static void NativeEncrypt(byte[] data, int count, bool flag)
    {
    }

    public static void NativeDecrypt(byte[] data, int count, bool flag)
    {
    }

    public static uint MaskNum(int value)
    {
        return unchecked((uint)value);
    }

    public static uint MaskNum(float value)
    {
        return unchecked((uint)System.BitConverter.SingleToInt32Bits(value));
    }
}
