/*
 * Rebuilds hero data when the reply carries heroes. It clears InitedData, then updates each
 * unlocked hero. For each one, it stores Momentum under "hero" plus the id, unless UIStat flag 2ul
 * is set, the update returned null or Momentum is empty. Error is not checked; the gate is
 * msg.Count. MainToolkit is always notified.
 */
using UnityEngine;

using UModule.Net;
using UModule;
using com.elvitix.mo.message;

// 获取所有英雄信息
public class SCGetHeroInfoRetHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10304;
    }
    
    public void Handle(Packet message)
    {
        SCGetHeroInfoRet msg = message.Message as SCGetHeroInfoRet;

		if(msg.Count > 0)
		{
			HeroManager.GetInstance().InitedData.Clear();
    		foreach(HeroInfo info in msg.infos)
    		{
    		    ActorData actor = HeroManager.GetInstance().UpdateUnlockedHero(info);
    		    if( !UIStat.HasAnyFlags(2ul) && actor != null && !string.IsNullOrEmpty(info.Momentum) )
    		    {
    		        UIStat.Instance.SetValue( "hero" + info.HeroId.ToString(), info.Momentum );
    		    }
    		}
		}
    	MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetHeroInfoRet, msg.Error, msg);
    }
}
