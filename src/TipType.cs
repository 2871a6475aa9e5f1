/// <summary>
/// Message ids (MsgCenter) of the lineup's hints: TipType_SelectHero warns that a hero can't be
/// chosen for the reason declared as "errorType". Numbered from 1.
/// </summary>
public static class TipType
{
	public const int TipType_SelectHero = 1;
}
