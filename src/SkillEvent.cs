/// <summary>
/// One timed event of a skill (SkillEvents.ParseEvents): its type, time in seconds and parameter.
/// </summary>
public struct SkillEvent
{
    public int evt_type;
    public float 时间;
    public float par1;

    public SkillEventType Type { get { return (SkillEventType)evt_type; } }
    public float Time { get { return 时间; } }
    public float Param { get { return par1; } }
}
