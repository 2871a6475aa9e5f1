/*
 * Acts on a successful token check according to its type. Type 2 checks for an arena rank change.
 * Type 1 enters a playoff room or opens the line-up window. Type 3 calls the server match callback
 * if one is set. Failures show the result message.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCVerifyTokenHandler : IPacketHandler  
{
    public SCVerifyTokenHandler()
    {
    }
    
    public int GetOpcode()
    {
		return (int)MessageID.SCVerifyToken;
    }

	public void Handle(UModule.Net.Packet packet)
    {
		SCVerifyToken message = packet.message as SCVerifyToken;

		if (message.result == 0)
		{
			if(message.type == 2)	//竞技场
			{
				GodsWarsWindow.CheckGodsWarsRankChange();
			}
            else if (message.type == 1)   //PVP
            {
                // In playoffs a room is entered only when no PVP battle controller exists. Outside
                // playoffs the line-up window opens only while flag 65536 is clear.
                if (ArenaSummaryWindow.CurArenaType == com.elvitix.mo.message.ArenaType.PLAYOFF)
                {
                    if (PVPArenaBattleCtrl.GetPVPInstance() == null)
                    {
                        ArenaProcessManager.singleton.SendEnterRoom(ArenaPlayoffChooseWindow.arenaAreaId);
                    }
                }
                else if (!ArenaProcessManager.singleton.HasAnyFlag(65536))
                {
                    WindowActor.Instance.JumpToWindow("ArenaLineUpWindow", WindowActor.JumpType.forward);
                }
            }
            else if (message.type == 3)       //服务端主动要求执行匹配操作
            {
                if(NetworkManager.Instance.onPVPMatchFromServer != null)
                {
                    NetworkManager.Instance.onPVPMatchFromServer(message.type);
                }
            }
		}
		else
		{
			MsgCenter.ShowMessage(message.result);
		}
    }
}
