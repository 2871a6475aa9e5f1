/*
 * Applies the server's reply to setting a hero skill. On result 0 it updates the hero's
 * attributes, the player attributes and the task data, then refreshes the force text of an open
 * HeroDetailWindow. On any other result it shows the matching message. The reply is forwarded to
 * the main toolkit last in both cases.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCSetHeroSkillHandler : IPacketHandler  
{
    public SCSetHeroSkillHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCSetHeroSkill;
    }
    
    public void Handle(Packet s)
    {
		SCSetHeroSkill message = s.message as SCSetHeroSkill;
        
        if (message.result == 0)
        {
        	if(message.hasHeroAtt)
				HeroToolkit.UpdateHeroAttribute(message.heroAtt);
				
        	if(message.playerAttArrayCount>0)
        	{
	        	// Player attributes are applied from the last entry to the first.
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
				// Force is rounded up for display, so 12.1 shows as 13.
				win.m_HeroForce.text = Mathf.CeilToInt(win.hero.mForce).ToString();
			}
        }
        else
        {
			MsgCenter.ShowMessage(message.result);
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSetHeroSkill, (uint)message.result, message);
    }
}
