/*
 * Handles the reply carrying the guild machine beast. On success, the player's guild member record
 * gets a SociatyMachineBeast, created on first use, which is initialised from
 * packet.machine_beast. On failure the error is shown.
 */
using ElviTix.Sociaty;
using UModule.Net;

public class SCGetBeastHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetBeast; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetBeast packet = data.p as com.elvitix.mo.message.SCGetBeast;
        if (packet.err_code == 0)
        {
            SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
            if (beast == null)
            {
				// Storing the new beast before InitMachineBeast lets the raise-record and feed
				// handlers, which skip a null guild_beast, find it.
				SociatyManager.instance.player_sociaty_member.guild_beast = new SociatyMachineBeast();
                beast = SociatyManager.instance.player_sociaty_member.guild_beast;
            }

            beast.InitMachineBeast(packet.machine_beast, false);
        }
        else
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
