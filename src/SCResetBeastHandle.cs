/*
 * On a beast reset reply, clears the player's guild beast feeding records on success or shows the
 * error otherwise, then passes the return code to the waiting callbacks.
 */
using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The guild beast was reset: its feeding records are cleared.
/// </summary>
public class SCResetBeastHandle : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCResetBeast;
    }

    public void Handle(Packet packet)
    {
        SCResetBeast msg = packet.msg as SCResetBeast;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else if (beast != null)
        {
            beast.ResetRaiseRecord();
        }
        // This runs after both branches, so waiting callbacks also hear a nonzero code.
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCResetBeast, msg.RetCode, msg);
    }
}
