/// <summary>
/// Kinds of the HaoTian tower's explore request (CSHaoTianExplore.exploreType); 0 asks for the
/// tower's info.
/// </summary>
public enum HaoTianExploreType
{
	HaoTianExploreType_Infomation = 0,
}
