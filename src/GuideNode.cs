/// <summary>
/// Guide ids (TableGuide rows) shown on the battle skill buttons; 202 is the one SkillButton shows.
/// </summary>
public static class GuideNode
{
	public const int skill1 = 201;
	public const int skill2 = 202;
}
