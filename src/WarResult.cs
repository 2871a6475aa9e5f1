/// <summary>
/// Bits of an arena battle's result value: bit 0 a win, bit 1 the reason text (a timeout).
/// </summary>
public enum WarResult
{
    Win = 1,
    Reason = 2,
}
