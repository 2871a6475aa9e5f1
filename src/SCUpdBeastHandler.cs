/*
 * Applies a pushed machine beast update to the player's guild beast through UpdMachineBeast. This
 * happens only when a guild member record, a beast and its beast_data all exist; otherwise the
 * update is dropped.
 */
using ElviTix.Sociaty;
using UModule.Net;

public class SCUpdBeastHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdBeast; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdBeast packet = data.p as com.elvitix.mo.message.SCUpdBeast;
        if (SociatyManager.instance.player_sociaty_member != null)
        {
            SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
            if (beast != null && beast.beast_data != null)
            {
                beast.UpdMachineBeast(packet.beast);
            }
        }
    }

}
