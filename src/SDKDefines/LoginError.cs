namespace SDKDefines
{
    /// <summary>
    /// Results of a login request (SCLoginRet.result). A result that is not one of these is the id
    /// of the message that explains it (MsgConfig).
    /// </summary>
    public enum LoginError
    {
        success = 0,
        Success = success,
        account_null = 1,
        accont_inactive = 2,
        app_require_upgrade = 3,
        res_require_upgrade = 4,
    }
}
