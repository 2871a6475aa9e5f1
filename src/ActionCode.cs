/// <summary>
/// The mail operation that a mail operation reply answers (its action): the MailOperate values
/// under the names the reply's handler uses.
/// </summary>
public enum ActionCode
{
    get = MailOperate.MAIL_RECEIVE_REWARD,
    del = MailOperate.MAIL_DELETE_MAIL,
}
