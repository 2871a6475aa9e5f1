/*
 * Applies a star map upgrade reply. It acts only when the attribute sync holds exactly one hero
 * and that hero is the one StarMapManager is showing. It then reads the hero's attribute 6 as the
 * new level, plays the level-up effect with the unlocked nodes, stores the level and updates
 * tasks. Any other hero set shows message 100.
 */
using System.Collections.Generic;

using UModule.Net;
using com.elvitix.mo.message;
using com.elvitix.mo.data;

public class SCUpdateStarMapHandler : IPacketHandler  
{
    public SCUpdateStarMapHandler()
    {

    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCUpdateStarMap;
    }
    
    public void Handle(Packet s)
    {
		SCUpdateStarMap message = s.message as SCUpdateStarMap;
        
        if (message.result == 0)
        {
            if (message.attSync.heroAttArrayCount == 1 && StarMapManager.Instance.mCurStarMapHeroId == message.attSync.GetHeroAttArray(0).heroId)
            {
                // If no attribute with id 6 is present, the level stays 0 and is still played and
                // stored.
                int curLevel = 0;
                HeroAtt heroAtt = message.attSync.GetHeroAttArray(0);
                for (int i = 0; i < heroAtt.attArrayCount; ++i)
                {
                    if (heroAtt.GetAttArray(i).attId == 6)
                    {
                        curLevel = heroAtt.GetAttArray(i).value;
                        break;
                    }
                }
                List<int> list = new List<int>(message.unlockedNodes);
                StarMapManager.Singleton.mEffectCtrl.PlayLevelUpProcess(curLevel, list, message.attSync);
                StarMapManager.Instance.mCurLevel = curLevel;
                TaskDataProvider.Instance.UpdateDatas(message.taskDatas);
                TaskDataProvider.Instance.NotifyStarMapUpgrade(StarMapManager.mInstance);
            }
            else
            {
                MsgCenter.ShowMessage(100);
            }
        }
        else
        {
           MsgCenter.ShowMessage(message.result);
        }
    }
}
