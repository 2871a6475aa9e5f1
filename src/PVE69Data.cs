/// <summary>
/// The counters of a PVE69 boss fight: the bosses beaten, and the hero copies counted while a
/// request for them is open.
/// </summary>
public class PVE69Data
{
    public int BossRemainingNum;
    public bool bIsReq;
    public int heroCopyCount;
}
