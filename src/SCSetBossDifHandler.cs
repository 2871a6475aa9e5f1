/*
 * Handles the reply to setting the boss difficulty. packet.boss_id is passed to MainToolkit in the
 * error code position, and a non-zero boss_id is shown as a message. Nothing is stored here.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 设置Boss难度
/// </summary>
public class SCSetBossDifHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCSetBossDif; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCSetBossDif packet = data.p as com.elvitix.mo.message.SCSetBossDif;
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCSetBossDif, packet.boss_id, packet);

        if (packet.boss_id != 0)
        {
            MsgCenter.ShowMessage(packet.boss_id);
        }
    }
}
