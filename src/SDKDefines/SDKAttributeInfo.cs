namespace SDKDefines
{
    /// <summary>
    /// A player attribute reported to the statistics service.
    /// </summary>
    public struct SDKAttributeInfo
    {
        public SDKUserInfo User;
        public SDKUserInfo userInfo { get { return User; } }
        public string Value;
        public PlayerProperty Property;
        public PlayerProperty attribute { get { return Property; } }
    }
}
