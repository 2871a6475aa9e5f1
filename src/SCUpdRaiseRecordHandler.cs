using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// New feeding records of the guild beast: the beast adds them.
/// </summary>
public class SCUpdRaiseRecordHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCUpdRaiseRecord;
    }

    public void Handle(Packet packet)
    {
        SCUpdRaiseRecord msg = packet.msg as SCUpdRaiseRecord;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.HandleUpdRaiseRecord(msg);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUpdRaiseRecord, 0, msg);
    }
}
