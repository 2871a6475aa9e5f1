/// <summary>
/// Message ids of failed operations that windows show through MsgCenter.
/// </summary>
public enum MsgcodeTable
{
    FAIL_ARTIFACT_UNLOCK = 9401,
}
