/*
 * Applies the outcome of a ghost command (unlock, tease, feed, study or produce) to the ghost
 * found by productInfo.itemId, and animates the ghost window when it is open. For tease and feed,
 * the window's progress bars get the difference between the server values and the ghost's old
 * values, so those deltas are taken before the ghost's fields are overwritten. Rewards follow when
 * isGetReward is set, and failures use ShowMessageIgnoreSame. The result reaches MainToolkit
 * unless the ghost is unknown or the produce reward JSON is not an array.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using UModule.Net;
using UnityEngine;

public class SCOperateSpriteHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCOperateSprite;
	}

	public void Handle(Packet pkt)
	{
		SCOperateSprite msg = pkt.msg as SCOperateSprite;
		if (msg.result == 0)
		{
			GhostData.Ghost g = DataManager.instance.ghostData.getById(msg.productInfo.itemId);
			if (g == null)
			{
				return;
			}
			// window is looked up once, and each use below is guarded by a null check.
			GhostWindow window = WindowManager.instance.findWindow("GhostWindow") as GhostWindow;
			switch ((SpriteCommand)msg.cmd)
			{
				case SpriteCommand.UNLOCK:
				{
                    g.isChanged = true;
					g.isUnlocked = true;
					
					g.level = msg.productInfo.lv;
					g.exp = msg.productInfo.exp;
					g.happy = msg.productInfo.val;
					g.hungry = msg.productInfo.hungry;
					g.setProducts(g);
					g.setUnlock(g, true);
                    DataManager.instance.ghostData.CheckIsDone();
				}
				break;
				case SpriteCommand.TEASE:
				{
						g.answer = msg.productInfo.answer;
                        if(window != null)
                        {
                            // The happiness delta is the new val minus the old happy, e.g. 40 to
                            // 55 shows +15, so it is read before happy is overwritten below.
                            window.ShowAddProcess(g, GhostWindow.SliderType.slider_happy, msg.productInfo.val-g.happy);
                            GhostAI ghostAI = window.GetComponentInChildren<GhostAI>();
                            ghostAI.SetGhostState(GhostAI.GhostStateType.ghost_xiangshou);
                            ghostAI.OnPlayEffect(1299);
                        }
					// isChanged is cleared for tease and feed but set for unlock, study and
					// produce.
					g.isChanged = false;
					g.happy = msg.productInfo.val;
					g.level = msg.productInfo.lv;
					g.exp = msg.productInfo.exp;
					g.hungry = msg.productInfo.hungry;
				}
				break;
				case SpriteCommand.FEED:
				{
                    // feed_ghost_id is recorded even when the window is closed.
                    GhostWindow.feed_ghost_id = msg.productInfo.itemId;
					bool showLevelup = false;
					// As in tease, feed only uses window while the ghost window is open.
					if (window != null)
					{
                    // mFeedCD times 1000 is added to serverTime, e.g. an mFeedCD of 30 sets
                    // serverTime + 30000.
                    GhostWindow.lastfeed_time = DataManager.instance.remoteData.serverTime + window.mFeedCD * 1000;
					window.mCurLv = g.level;
					// levelUpCount is the new level minus the old, e.g. 3 to 5 gives 2; it is only
					// set while the window is open.
					g.levelUpCount = msg.productInfo.lv - g.level;
					if (g.level < msg.productInfo.lv)
					{
                        window.ShowAddProcess(g, GhostWindow.SliderType.slider_hungry, msg.productInfo.hungry - g.hungry);
                        window.ShowAddProcess(g, GhostWindow.SliderType.slider_happy, msg.productInfo.val - g.happy);
                        if(g.levelUpCount > 0)
                        {
                            // The exp bar gets levelUpCount times needExp from the
                            // SpritePetLevelUp row keyed typeId*1000+level at the old level, e.g.
                            // type 7 at level 3 reads row 7003.
                            window.ShowAddProcess(g, GhostWindow.SliderType.slider_exp, g.levelUpCount*ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(g.typeId*1000+g.level).needExp);
                        }
                        showLevelup = true;
					}
					else
					{
                        window.ShowAddProcess(g, GhostWindow.SliderType.slider_hungry, msg.productInfo.hungry - g.hungry);
                        window.ShowAddProcess(g, GhostWindow.SliderType.slider_happy, msg.productInfo.val - g.happy);
                        // Without a level change, the exp bar shows the plain exp difference.
                        window.ShowAddProcess(g, GhostWindow.SliderType.slider_exp, msg.productInfo.exp - g.exp);
					}
					}
					// The fields are overwritten only after the deltas above were taken from them.
					g.isChanged = false;
					g.happy = msg.productInfo.val;
                    g.hungry = msg.productInfo.hungry; 
					g.level = msg.productInfo.lv;
					g.exp = msg.productInfo.exp;
                    if (window != null)
                    {
                        GhostAI ghostAI = window.GetComponentInChildren<GhostAI>();

                        // showLevelup picks the level-up state over the feeding state; both then
                        // play the same effect.
                        if(showLevelup)
                        {
                            ghostAI.SetGhostState(GhostAI.GhostStateType.ghost_LevelUp);
                        }
                        else
                        {
                            ghostAI.SetGhostState(GhostAI.GhostStateType.ghost_weishi);
                        }
                        ghostAI.OnPlayEffect(1300);
                    }
				}
				break;
				case SpriteCommand.STUDY:
				{
					g.isChanged = true;
					// The server's skills become the ghost's byte array, but only the slot at
					// GhostSkillItem.selectedIndex is pushed through setSkill.
					byte[] bytes = msg.productInfo.skills.ToByteArray();
					g.skills = bytes;
					g.setSkill(GhostSkillItem.selectedIndex, g.skills[GhostSkillItem.selectedIndex]);
				}
				break;
				case SpriteCommand.PRODUCE:
				{
					g.isChanged = true;
					g.cultivate = msg.productInfo.cultivate;
					g.autoSell = msg.productInfo.autoSell;
                    DataManager.instance.ghostData.SetCheckIsDone(g);
                    if (msg.productInfo.isRand) //有随机物品
                    {
                        List<TaskReward> rews = new List<TaskReward>();
                        // rand is parsed as JSON; anything that is not an array returns here,
                        // skipping the state change, rewards and MainToolkit.
                        JArray arrReward = JsonConvert.DeserializeObject(msg.productInfo.rand) as JArray;
                        if (arrReward == null)
                        {
                            return;
                        }
                        TaskReward rew = null;
                        for (int j = 0; j < arrReward.Count; ++j)
                        {
                            // Each array element becomes one TaskReward, and the list is passed to
                            // setProducts.
                            rew = TaskReward.NewReward(arrReward[j]);
                            rews.Add(rew);
                        }
                        g.setProducts(g, rews);
                    }
                    else
                    {
                        g.setProducts(g);
                    }//要先重置了 进度条 的持续时间，然后再改变符鬼状态。否则新的符鬼状态会被初始化为idle
                    g.state = GhostData.Ghost.State.Producing;
                    // The gain-exp text reads the same typeId*1000+level row, at the ghost's
                    // current level.
                    MsgCenter.ShowMessageIgnoreSame(270,"GainEXP="+ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(g.typeId*1000+g.level).gainExp);
                    DataManager.instance.ghostData.CheckIsDone();
				}
				break;
			}

			// isGetReward is checked after the switch, so it applies to any command.
			if (msg.isGetReward)
			{
				TaskManager.PutReward(msg.rewards, false, null, "符鬼相关消耗与奖励");
				LeveUpWindow.showLevelUp();
			}
		}
		else
		{
			MsgCenter.ShowMessageIgnoreSame(msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCOperateSprite, msg.result, msg);
	}
}
