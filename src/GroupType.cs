/// <summary>
/// The copy groups of the campaign window: normal and elite (FBData.difficulty 1 and 2).
/// </summary>
public enum GroupType
{
    FBNomal = 1,
    FBUncommon = 2,
}
