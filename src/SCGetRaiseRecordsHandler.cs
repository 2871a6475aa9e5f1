/*
 * Handles the reply with the machine beast's raise records. On success they go to the player's
 * guild beast through HandleGetRaiseRecords; they are dropped if no beast has been stored yet. On
 * failure the error is shown.
 */
using ElviTix.Sociaty;
using UModule.Net;

public class SCGetRaiseRecordsHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetRaiseRecords; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetRaiseRecords packet = data.p as com.elvitix.mo.message.SCGetRaiseRecords;
        if (packet.err_code == 0)
        {
            SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
            if (beast != null)
            {
                beast.HandleGetRaiseRecords(packet.records);
            }
        }
        else
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
