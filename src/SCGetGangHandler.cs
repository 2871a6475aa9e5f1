/*
 * Handles the reply with the player's own guild. SociatyManager.HandleMyGang receives the error
 * code and gang, a non-zero error is shown, and MainToolkit is notified last. A null packet or a
 * missing manager skips all three steps.
 */
using UModule.Net;

/// <summary>
/// 获取工会
/// </summary>
public class SCGetGangHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetGang; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetGang packet = data.p as com.elvitix.mo.message.SCGetGang;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
                ElviTix.Sociaty.SociatyManager.instance.HandleMyGang(packet.err_code, packet.gang);
            if (packet.err_code != 0)
            {
                MsgCenter.ShowMessage(packet.err_code);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetGang, packet.err_code, packet);
        }
    }
}
