/// <summary>
/// The kind of a mail (its sub type), which picks how the mail window reads its content; any
/// other value is a plain mail.
/// </summary>
public enum MailSubType
{
    normal,
    gang_normal,
    gang_reward,
    godswars_daily_reward,
    godswars_his_reward,
    arena_seasonmiss_reward,
    arena_season_reward,
}
