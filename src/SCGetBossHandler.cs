using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss info reply (SCGetGBoss): errors are shown; the beast keeps the boss (its level and
/// state) and tells its views (getBoss). The guild data's own requests (MachineBeastEntry.NeedShow,
/// set as they are sent) update the city's entry alone; the boss buttons (the entry's, the beast
/// window's and its grid item's) clear it as they ask, so their answer opens the boss window. The
/// waiting callbacks hear the result.
/// </summary>
public class SCGetBossHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetGBoss;
    }

    public void Handle(Packet packet)
    {
        SCGetGBoss msg = packet.msg as SCGetGBoss;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member == null ? null : SociatyManager.instance.player_sociaty_member.guild_beast;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else if (beast != null && msg.BossInfo != null)
        {
            beast.worldBossInfo.rankId = msg.BossInfo.bossID;
            beast.worldBossInfo.left_life = msg.BossInfo.bossBlood;
            beast.UpdateBossInfo(msg.BossInfo);
            beast.notify(DataChangeType.getBoss);
            if (!MachineBeastEntry.NeedShow)
            {
                WindowActor.instance.RedirectToWindow(MachineBeastBossWindow.WINDOW_NAME, WindowActor.JumpType.forward);
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetGBoss, msg.RetCode, msg);
    }
}
