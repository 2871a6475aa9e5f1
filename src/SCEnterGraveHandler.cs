/*
 * Handles the reply to entering the boss fight. MainToolkit is notified first with the error code.
 * Only on failure is the error shown and the three grave boss attributes synced again from the
 * server.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 进入Boss战
/// </summary>
public class SCEnterGraveHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCEnterGrave; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCEnterGrave packet = data.p as com.elvitix.mo.message.SCEnterGrave;
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCEnterGrave, packet.err_code, packet);

        // Success does nothing more here; listeners on the SCEnterGrave id see both outcomes,
        // since they were notified above.
        if (packet.err_code != 0)
        {
            MsgCenter.ShowMessage(packet.err_code);
            HeroToolkit.SyncPlayerAtt(null,
                com.elvitix.mo.message.PlayerAttType.player_grave_boss1,
                com.elvitix.mo.message.PlayerAttType.player_grave_boss2,
                com.elvitix.mo.message.PlayerAttType.player_grave_boss3);
        }
    }
}
