/// <summary>
/// Keys of player data change notices that are not player attributes.
/// </summary>
public enum DataConstType
{
    DC_FUNC_ACTIVITY_NEW_COMPLETE = 5001,
}
