/*
 * Opens the arena line-up view for a player. On success it puts the check type, the line-up and
 * the ranker into UIStat before jumping forward to ArenaCheckHeroWindow. On error it shows the
 * message.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

// 查看竞技场玩家阵容
public class SCGetPArenaInfoHandler : UModule.Net.IPacketHandler
{
    public int GetOpcode()
    {
        return 11134;
    }
    
    public void Handle(UModule.Net.Packet message)
    {
        SCGetPArenaInfo msg = message.Message as SCGetPArenaInfo;
        if (msg.Error == 0)
        {
            UIStat.Instance.SetValue("ArenaCheckHeroWindow.CheckHeroType", 1);
            UIStat.Instance.SetValue("ArenaCheckHeroWindow.HeroLineUp", msg.info.lienUp);

            // The ranker is looked up by personId under the ladder method and refreshed from the
            // message. Its top-100 rank is the ladder rank when positive and 0 otherwise, so a
            // rank of 12 stays 12 and -1 becomes 0.
            var rankInfo = RankManager.Instance.GetRanker(msg.info.ladderInfo.rankInfo.personId, RankMethod.rank_ladder);
            rankInfo.Update(msg.info.ladderInfo.rankInfo);
            rankInfo.SetRank(RankMethod.rank_top100, (msg.info.ladderInfo.rank > 0) ? msg.info.ladderInfo.rank : 0);
            UIStat.Instance.SetValue("ArenaCheckHeroWindow.RankInfo", rankInfo);
				
            WindowActor.Instance.JumpToWindow(ArenaCheckHeroWindow.gsWindow, WindowActor.JumpType.forward);
        }
        else
        {
            MsgCenter.ShowMessage(msg.Error);
        }
    }
}
