/*
 * Applies the reply to upgrading a hero skill. On success the hero's attributes, the player
 * attributes (last to first) and the task data are updated, and an open HeroDetailWindow has its
 * force text refreshed. Otherwise the result is shown. The reply is forwarded to the main toolkit
 * in both cases.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCUpgradeHeroSkillHandler : IPacketHandler  
{
    public SCUpgradeHeroSkillHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCUpgradeHeroSkill;
    }
    
    public void Handle(Packet s)
    {
		SCUpgradeHeroSkill message = s.message as SCUpgradeHeroSkill;
        
        if (message.result == 0)
        {
        	if(message.hasHeroAtt)
				HeroToolkit.UpdateHeroAttribute(message.heroAtt);
				
        	if(message.playerAttArrayCount>0)
        	{
	        	for(int i=message.playerAttArrayCount-1;i>=0;--i)
		        {
					HeroToolkit.SetPlayerAttribute(message.GetPlayerAttArray(i), false, "英雄技能重置");
		        }
        	}
			                	
		if(message.taskDatasCount>0)
		{
			TaskDataProvider.Instance.UpdateDatas(message.taskDatas);
		}
			
			var win = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
			if(null != win)
			{
				// Force is rounded up for display, so 1234.2 shows as 1235.
				win.m_HeroForce.text = Mathf.CeilToInt(win.hero.mForce).ToString();
			}
        }
        else
        {
			MsgCenter.ShowMessage(message.result);
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUpgradeHeroSkill, (uint)message.result, message);
    }
}
