/// <summary>
/// Dictionary ids of texts that windows look up by name.
/// </summary>
public enum EString
{
    EString_vip_text2 = 9501,
}
