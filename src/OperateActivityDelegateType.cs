/// <summary>
/// Events of OperateActivityManager's toolkit, as bit flags: windows listen with mask 4 for state
/// changes and with mask 6 for the daily reload (updates and state changes).
/// </summary>
public enum OperateActivityDelegateType
{
    actvt_added = 1,
    actvt_updated = 2,
    actvt_changed = 4,
    PromotionActivity_updated = 8,
}
