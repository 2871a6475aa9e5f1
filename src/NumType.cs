/// <summary>
/// How an attribute value is shown: as a plain number, or as a percentage (stored in hundredths).
/// </summary>
public enum NumType
{
    normal,
    p100,
}
