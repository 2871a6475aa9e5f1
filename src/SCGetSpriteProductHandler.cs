/*
 * Collects a ghost's production. On success it looks up the ghost by spriteID, optionally grants
 * the money rewards, re-applies its products and skills, resets it to idle with zero cultivation,
 * rechecks ghostData and switches the open ghost window's AI state. An unknown ghost ends the
 * handler early, and failure codes are shown as messages.
 */
using com.elvitix.mo.message;
using UModule.Net;
using UnityEngine;

public class SCGetSpriteProductHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCGetSpriteProduct;
	}
	
	public void Handle(Packet pkt)
	{
		SCGetSpriteProduct msg = pkt.msg as SCGetSpriteProduct;
		if (msg.result == 0)
		{
			GhostData.Ghost ghost = DataManager.instance.ghostData.getById(msg.spriteID);
			if (ghost == null)
			{
				return;
			}

            ghost.isChanged = true;
			if (msg.isProduceMoney)
			{
				TaskManager.PutReward(msg.rewards, true, null, "符鬼生产物品");
			}
			// setProducts and setSkill are given the ghost's own current values, so they re-apply
			// existing state rather than new server data.
			ghost.setProducts(ghost);
            for (int i = 0; i < ghost.skills.Length; i++)
            {
                ghost.setSkill(i, ghost.skills[i]);
            }

			ghost.cultivate = 0;
			ghost.state = GhostData.Ghost.State.Idel;
            DataManager.instance.ghostData.CheckIsDone();

            var ghostWindow = WindowManager.instance.findWindow("GhostWindow");
            // The AI state changes only while GhostWindow is open.
            if (ghostWindow != null)
            {
                var ghostAI = ghostWindow.GetComponentInChildren<GhostAI>();
                ghostAI.SetGhostState(GhostAI.GhostStateType.ghost_xiangshou);
            }
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
	}
}
