/*
 * Passes a pushed guild boss update to GraveManager.Update with one argument, without the true
 * flag the boss info reply passes. Null packets are ignored.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 同步Boss信息
/// </summary>
public class SCUpdGBossHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdGBoss; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdGBoss packet = data.p as com.elvitix.mo.message.SCUpdGBoss;
        if (packet != null)
        {
            GraveManager.instance.Update(packet.updated_gang_boss);
        }
    }
}
