/// <summary>
/// The kind of operation a CSArenaPVP request carries.
/// </summary>
public enum OperType
{
    none,
    PVP,
}
