namespace ElviTix.Sociaty
{
    /// <summary>
    /// The gang buildings as the hall window's boards name them.
    /// </summary>
    public class GangBuildSimple
    {
        public enum BuildingType
        {
            science = BuildType.BUILD_YST,
            laboratory = BuildType.BUILD_WG,
            foundation = BuildType.BUILD_CK,
        }
    }
}
