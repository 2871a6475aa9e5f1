/// <summary>
/// The kinds of things a biography owns, as BiographyManager.CurOwnList takes them.
/// </summary>
public static class BagItemType
{
    public const int Equip = 2;
    public const int Skill = 3;
}
