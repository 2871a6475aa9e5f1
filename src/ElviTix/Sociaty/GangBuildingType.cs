namespace ElviTix.Sociaty
{
    /// <summary>
    /// The gang buildings as the guild's main view labels them: main building (hall), building
    /// menu (dojo) and tech menu (storage).
    /// </summary>
    public enum GangBuildingType
    {
        MAIN_BUILDING = BuildType.BUILD_YST,
        BUILDING_MENU = BuildType.BUILD_WG,
        TECH_MEMU = BuildType.BUILD_CK,
    }
}
