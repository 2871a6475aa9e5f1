/*
 * Copies the server's sprite state into the local ghost data. On success it applies the player
 * attributes. For each SpriteInfo it copies the server fields onto the matching local ghost, works
 * out its production state from produceEndTime and the server time, and restores its skills and
 * products. Ghosts with no local entry are logged and skipped. It then runs the ghost data
 * completion check and refreshes an open GhostWindow.
 */
using System.Collections.Generic;

using UModule.Net;
using com.elvitix.mo.message;

public class SCSpriteSyncHandler : IPacketHandler  
{
    public SCSpriteSyncHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCSpriteSync;
    }

	public void Handle(UModule.Net.Packet packet)
    {
		SCSpriteSync message = packet.message as SCSpriteSync;
        
        if (message.result == 0)
        {
			var attList = message.playerAttList;
			for(int i=0; i<attList.Count; ++i)
			{
				HeroToolkit.SetPlayerAttribute(attList[i], false, "符鬼生产次数");
			}

			var ghostData = DataManager.Instance.ghostData;

			for (int i = 0, len = message.spriteInfoCount; i < len; ++i)
			{
				SpriteInfo info = message.GetSpriteInfo(i);
				
				var tmGhost = DataManager.Instance.ghostData.getById(info.id);
				if(tmGhost == null)
				{
					LogManager.GetInstance().LogError("not find local ghost id="+info.id);
					continue;
				}
				
				tmGhost.isUnlocked = true;
				tmGhost.isSynced = true;
				tmGhost.level = info.level;
				tmGhost.exp = info.exp;
				tmGhost.star = info.star;
				tmGhost.quality = info.quality;
				tmGhost.produceEndTime = info.produceEndTime;
				tmGhost.produceCount = info.produceCount;
				tmGhost.produceType = info.produceType;
				tmGhost.happy = info.val;
				tmGhost.hungry = info.hungry;
				DataManager.Instance.ghostData.SetCheckIsDone(tmGhost);

				// State example: an end time of 0 gives Idel. With a serverTime of 1000, an end
				// time of 1500 gives Producing and 900 gives ProduceFinish. An end time equal to
				// serverTime matches no branch, so the previous state is kept.
				if(tmGhost.produceEndTime == 0){
					tmGhost.state = GhostData.Ghost.State.Idel;
				} else if (tmGhost.produceEndTime > DataManager.Instance.mEnviromentData.serverTime){
					tmGhost.state = GhostData.Ghost.State.Producing;
				} else if (tmGhost.produceEndTime < DataManager.Instance.mEnviromentData.serverTime){
					tmGhost.state = GhostData.Ghost.State.ProduceFinish;
				}

				tmGhost.skills = info.skillData.ToByteArray();
				// Idle ghosts get their products from the one-argument setProducts. Busy ghosts
				// have their product list rebuilt from the JSON array in info.products.
				if(tmGhost.state == GhostData.Ghost.State.Idel)
				{
					tmGhost.setProducts(tmGhost);
					for(int j=0;j<tmGhost.skills.Length;j++)
					{
						tmGhost.setSkill(j, tmGhost.skills[j]);
					}
				}
				else
				{
					for(int j=0;j<tmGhost.skills.Length;j++)
					{
						tmGhost.setSkill(j, tmGhost.skills[j]);
					}
					List<TaskReward> rewards = new List<TaskReward>();
					Newtonsoft.Json.Linq.JArray items = Newtonsoft.Json.JsonConvert.DeserializeObject(info.products) as Newtonsoft.Json.Linq.JArray;
					// If products is not a JSON array, the ghost keeps the skills just set but
					// gets no products in this sync.
					if(items == null)
						continue ;
					
					TaskReward reward = null;
					for(int j=0;j<items.Count;j++){
						reward = TaskReward.NewReward(items[j]);
						rewards.Add(reward);
					}
					
					tmGhost.setProducts(tmGhost, rewards);
				}
			}

			DataManager.Instance.ghostData.CheckIsDone();
			
			var win = WindowManager.Instance.findWindow("GhostWindow") as GhostWindow;
			if(win != null)
			{
				win.updateTabState();
				win.updateProduceBt();
			}
        }
        else
        {
			MsgCenter.ShowMessage(message.result);
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSpriteSync, (uint)message.result, message);
    }
}
