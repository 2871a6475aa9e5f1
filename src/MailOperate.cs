/// <summary>
/// What a mail operation request asks the server to do with a mail.
/// </summary>
public enum MailOperate
{
    MAIL_RECEIVE_REWARD = 1,
    MAIL_DELETE_MAIL = 2,
}
