/*
 * Applies a server attribute sync reply. Each player attribute and each hero attribute set is
 * written through HeroToolkit, and a failure result is shown with repeats suppressed. The reply is
 * forwarded to the main toolkit in every case.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCSyncPlayerAttRetHandler : IPacketHandler  
{
    public SCSyncPlayerAttRetHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCSyncAttRet;
    }
    
    public void Handle(UModule.Net.Packet packet)
    {
		SCSyncAttRet message = packet.message as SCSyncAttRet;
        
        if (message.result == 0)
        {
			for (int i = 0; i < message.playerAttArrayCount; ++i)
			{
				var attInfo = message.GetPlayerAttArray(i);
				// The second argument is true only while UI flag 2 is clear, and no reason label
				// is passed.
				HeroToolkit.SetPlayerAttribute(attInfo, !UIStat.HasAnyFlags(2ul), null);
			}
			for (int i = 0; i < message.heroAttArrayCount; ++i)
			{
				var hero = message.GetHeroAttArray(i);
					onSyncHeroAtt(hero);
			}
        }
        else
        {
			MsgCenter.ShowMessageIgnoreSame(message.result);
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSyncAttRet, (uint)message.result, message);
    }
	
	void onSyncHeroAtt(HeroAtt hero)
	{
		HeroToolkit.UpdateHeroAttribute(hero);
	}
}
