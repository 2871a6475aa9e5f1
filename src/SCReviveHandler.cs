using com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Sociaty;

/// <summary>
/// Guild boss revive reply: errors are shown; a revive keeps its count and price paid and puts the player's
/// fighter back in the fight; the caller of SociatyMachineBeast.Revive hears the result.
/// </summary>
public class SCReviveHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCRevive;
    }

    public void Handle(Packet packet)
    {
        SCRevive msg = packet.msg as SCRevive;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else
        {
            for (int i = 0; i < msg.CostedAttCount; i++)
            {
                HeroToolkit.SetPlayerAttribute(msg.CostedAttList[i], false, "复活");
            }
            WorldBoss boss = SociatyManager.instance.player_sociaty_member.guild_beast.Boss;
            if (boss != null)
            {
                boss.reviveCount = msg.ReviveCount;
            }
            if (SocialBossBattleCtrl.GetSocialBattleInstance() != null)
            {
                SocialBossBattleCtrl.GetSocialBattleInstance().CreatePlayerSelf(true);
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCRevive, msg.RetCode, msg);
    }
}
