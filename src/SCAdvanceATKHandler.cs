using com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Sociaty;

/// <summary>
/// Guild boss raised attack reply: errors are shown; a raise keeps its count, its next time and the coins paid;
/// the caller of SociatyMachineBeast.AdvanceATK hears the result.
/// </summary>
public class SCAdvanceATKHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCAdvanceATK;
    }

    public void Handle(Packet packet)
    {
        SCAdvanceATK msg = packet.msg as SCAdvanceATK;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else
        {
            for (int i = 0; i < msg.CostedAttCount; i++)
            {
                HeroToolkit.SetPlayerAttribute(msg.CostedAttList[i], false, "鼓舞");
            }
            WorldBoss boss = SociatyManager.instance.player_sociaty_member.guild_beast.Boss;
            if (boss != null)
            {
                boss.times = msg.AddAtkCount;
                boss.attack_cd = msg.CanAddAtkTime;
            }
            if (SocialBossBattleCtrl.GetSocialBattleInstance() != null)
            {
                SocialBossBattleCtrl.GetSocialBattleInstance().RefreshBoostBt();
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAdvanceATK, msg.RetCode, msg);
    }
}
