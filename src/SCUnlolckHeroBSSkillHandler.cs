/*
 * Applies the reply to unlocking a hero's BS skill. On success, if a HeroDetailWindow is open, the
 * hero's trans skill level is set to 1 or 0 from the window's isunlockChange flag. Failures are
 * shown with repeats suppressed.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCUnlolckHeroBSSkillHandler : IPacketHandler  
{
    public SCUnlolckHeroBSSkillHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCUnLockHeroBSSkill;
    }
    
    public void Handle(Packet s)
    {
		SCUnLockHeroBSSkill message = s.message as SCUnLockHeroBSSkill;
        if (message.result == 0)
        {
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(message.heroId);
            var win = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
            // The check uses Unity's object bool, so a destroyed window counts as closed. Without
            // the window the hero is left unchanged.
            if(win)
            {
                if(win.isunlockChange)
                    hero.SetTransSkillLevel(1);
                else
                    hero.SetTransSkillLevel(0);
            }
        }
        else
        {
			MsgCenter.ShowMessageIgnoreSame(message.result);
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUnLockHeroBSSkill, (uint)message.result, message);
    }
}
