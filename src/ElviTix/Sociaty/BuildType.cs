namespace ElviTix.Sociaty
{
    /// <summary>
    /// Gang building types as GangBuilding.type holds them: hall 1, dojo 2, storage 3.
    /// </summary>
    public enum BuildType
    {
        BUILD_YST = 1,
        BUILD_WG = 2,
        BUILD_CK = 3,
    }
}
