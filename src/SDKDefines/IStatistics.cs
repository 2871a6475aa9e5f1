namespace SDKDefines
{
    /// <summary>
    /// The platform's statistics service that SDKManager reports to (WeltevelAgent on the
    /// platform; none elsewhere).
    /// </summary>
    public interface IStatistics
    {
        void OnInit();
        void OnRegist(SDKUserInfo userInfo);
        void OnPlatformLogin(SDKUserInfo userInfo);
        void OnPlayerLogin(SDKUserInfo userInfo);
        void OnPlayerCreate(SDKUserInfo userInfo);
        void OnPlayerLogout(SDKUserInfo userInfo);
        void OnInitAttribute(SDKAttributeInfo attributeInfo);
        void OnUpdateAttribute(SDKAttributeInfo attributeInfo);
        void OnEvent(SDKEventInfo eventInfo);
    }
}
