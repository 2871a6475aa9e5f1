/*
 * Processes the sign-in reply. On success the reward is applied to player attributes, bag items,
 * equipment and heroes, and a message is shown when the reward holds no hero. It then sends the
 * game server a CSSyncAtt request for three fixed attribute IDs. A failure result is shown as a
 * message. Heroes in the reward are revealed one card at a time by a coroutine started on GRoot.
 */
using System.Collections.Generic;
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

public class SCSignInHandler : IPacketHandler  
{
    public SCSignInHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCSignIn;
    }
    
    public void Handle(Packet s)
    {
		SCSignIn message = s.message as SCSignIn;
        
        if (message.result == 0)
        {     	
             if(message.hasReward)
             {
					PutReward(message.reward );
                    if(message.reward.heroListCount<1)
						MsgCenter.ShowMessage(21000);
	                  }       	
		    // The sync request asks the server to send attributes 4000 to 4002 again after the
		    // reward has been applied locally.
		    CSSyncAtt syncMsg = PacketDistributed.CreatePacket(MessageID.CSSyncAtt) as CSSyncAtt;
        	syncMsg.AddPlayerAttIDArray(4000);
        	syncMsg.AddPlayerAttIDArray(4001);
        	syncMsg.AddPlayerAttIDArray(4002);
        	NetworkManager.Instance.SendToGameServer((int)MessageID.CSSyncAtt, syncMsg, 0);                  
        }
        else
        {
			MsgCenter.ShowMessage(message.result);
        }
    }
    
    private void PutReward(RewardMsg reward)
	{
		// 属性,道具
		for (int i = 0; i < reward.playerAttArrayCount; i++)
		{
			var iter = reward.GetPlayerAttArray(i);
			HeroToolkit.SetPlayerAttribute(iter, false, "签到");
		}

		for (int i = 0; i < reward.itemListCount; i++)
		{
			DataManager.Instance.acData.AddItem(reward.GetItemList(i));
		}

		for (int i = 0; i < reward.equipListCount; i++)
		{
			DataManager.Instance.acData.AddItem(reward.GetEquipList(i));
		}

		for (int i = 0; i < reward.heroListCount; i++)
		{
			HeroToolkit.UpdateRewardHero(reward.GetHeroList(i));
		}

		// The coroutine runs on GRoot, so the card reveal keeps going over later frames after
		// Handle has returned.
		GRoot.Instance.StartCoroutine(showHeroNotify(reward));
	}

	private System.Collections.IEnumerator showHeroNotify(RewardMsg reward)
	{
		for(int i =0;i<reward.heroListCount;i++)
		{
			var iter = ResManager.Instance.loadSync("UI/UI_DrawShow",ResManager.ResideType.InView);
			iter.transform.parent = WindowManager.Instance.mAllPlane;
			iter.transform.localScale = Vector3.one;
			iter.transform.localPosition = Vector3.zero;
			SpecialDrawCard comSpe = iter.GetComponent<SpecialDrawCard>();
			comSpe.Display(reward.GetHeroList(i));

			// The loop polls every 0.1 s until the card's state reaches 5 or the component is
			// destroyed. Each hero card therefore finishes before the next one is loaded.
			while(comSpe!=null&&(int)comSpe.mCardState<5)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}

		yield break; 
	}
}
