/// <summary>
/// Event ids sent through FBData.notify; a refresh of the set info is the chapter refresh.
/// </summary>
public enum DataInfoType
{
	DIT_REFRESH_SET_INFO = 1,     // FBData.UPDATE_CHAPTER
}
