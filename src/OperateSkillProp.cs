/// <summary>
/// Food kind sent with a spirit skill reset.
/// </summary>
public enum OperateSkillProp
{
	BasicsFoodProp = 1,
	RareFoodProp = 2,
}
