/*
 * Pays out finished dispatch missions. It reads the finished missions stored in UIStat under
 * "TASKDONE" and sums their base experience and their actor-boosted dispatch experience. It then
 * grants the reward and applies any dispatch level and experience attributes. Next it stores the
 * updated mission info and shows the award summary in the dispatch window. Only after ShowAward
 * does it remove the finished missions from the manager and call DispatchDone.
 */
using UModule.Net;
using com.elvitix.mo.message;
using System.Collections.Generic;
using ElviTix.TableUtility;
using Apprentice;

public class SCDispatchRewardHandler : IPacketHandler
{

    public SCDispatchRewardHandler()
    {

    }

    public int GetOpcode()
    {
        return 11404;
    }

    public void Handle(Packet root)
    {
        SCDispatchReward ret = root.mRoot as SCDispatchReward;
        if (ret.op == 0)
        {
            DispatchWindow window = WindowManager.mWinMgr.findWindow("UI_Dispatch") as DispatchWindow;
            List<DispatchMissionInfo> finishDispatchInfo = UIStat.instance.GetValue<List<DispatchMissionInfo>>("TASKDONE");
            List<TaskReward> awardMissing = new List<TaskReward>();
            List<TaskReward> awardObtain = new List<TaskReward>();
            int totalExp = 0;
            int addExp = 0;
            List<ActorData> actors = null;
            int[] actorIDs = null;
            ActorData onlyActor = null;
            List<TaskReward> awardlist = new List<TaskReward>();

            // Each finished mission adds its base experience to totalExp. For every
            // dispatch-experience entry in its award list, addExp gains that base scaled by 1 plus
            // the actors' bonus, rounded up. For example, a base of 40 with a bonus of 0.25 gives
            // ceil(40 × 1.25) = 50.
            for (int i = 0; i < finishDispatchInfo.Count; i++)
            {
                actors = new List<ActorData>();
                totalExp += DispatchManager.CreateExp(finishDispatchInfo[i]);
                actorIDs = MainToolkit.StringToIntArray(finishDispatchInfo[i].roleProto, ',');
                for (int j = 0; j < actorIDs.Length; j++)
                {
                    onlyActor = HeroManager.GetInstance().GetUnlockedActor(actorIDs[j]);
                    actors.Add(onlyActor);
                }
                if (actorIDs.Length > 0)
                {
                    awardlist = DispatchManager.CreateAward(finishDispatchInfo[i]);                    
                }
                foreach(TaskReward each in awardlist)
                {
                    if (each.attType == PlayerAttType.player_dispatch_exp)
                    {
                        addExp += UnityEngine.Mathf.CeilToInt(DispatchManager.CreateExp(finishDispatchInfo[i]) * (1 + DispatchManager.NumAddCount(actors, each)));
                    }
                }                
            }

            if (ret.isReward)
            {
                TaskManager.PutReward(ret.Reward, false, null, "获取派遣任务奖励");
                awardObtain = TaskReward.GetRewards(ret.Reward);
                if (awardObtain.Count > 0)
                {
                    // The loop walks backwards so that Remove does not shift entries not yet
                    // visited.
                    for (int n = awardObtain.Count - 1; n >= 0; n--)
                    {
                        TaskReward award = awardObtain[n];
                        if (award.attType == PlayerAttType.player_dispatch_exp)
                        {
                            // The dispatch-experience entry is given addExp as its count through
                            // _count. It is dropped when count is then 0 or less.
                            award._count = addExp;
                            if (award.count <= 0)
                            {
                                awardObtain.Remove(award);
                            }
                        }
                        else if (award.attType == PlayerAttType.player_dispatch_level
                            && award.count > DispatchManager.dispatchData.dispatchLevel)
                        {
                            // A dispatch level above the current one sets
                            // DispatchWindow.needShowLevel and is taken out of the award list.
                            DispatchWindow.needShowLevel = true;
                            awardObtain.Remove(award);
                        }
                    }
                    // The remaining entries go to ShowAward. If the reply carries no reward,
                    // awardMissing stays an empty list.
                    awardMissing = awardObtain;
                }
            }
            // Level and experience attributes in the reward are applied to DispatchManager
            // directly. Other attribute ids are ignored here.
            if (ret.Reward.attListCount > 0)
            {
                for (int k = 0; k < ret.Reward.attListCount; k++)
                {
                    AttStruct newAtt = ret.Reward.attList[k];
                    switch (newAtt.att)
                    {
                        case (int)PlayerAttType.player_dispatch_level:
                            DispatchManager.dispatchManager.UpdateDispatchLevel(ret.Reward.attList[k].number);
                            break;
                        case (int)PlayerAttType.player_dispatch_exp:
                            DispatchManager.dispatchManager.UpdateDispatchExp(ret.Reward.attList[k].number);
                            break;
                        default:
                            break;
                    }
                }
            }
            foreach (DispatchMissionInfo info in ret.dataList)
            {
                DispatchManager.dispatchManager.UpdateDispatchInfo(info);
            }
            if (window != null)
            {
                // The window receives the base total and the base-plus-bonus total, for example 40
                // and 90 when addExp is 50.
                int total = totalExp + addExp;
                window.ShowAward(finishDispatchInfo, totalExp, total, awardMissing);
            }

            foreach (DispatchMissionInfo each in finishDispatchInfo)
            {
                DispatchManager.dispatchManager.RemoveDispatchIndex(each);
            }

            DispatchManager.dispatchManager.DispatchDone();

        }
        else
        {
            LogManager.GetInstance().LogError("领取派遣任务奖励错误:" + ret.op);
            MsgCenter.ShowMessageIgnoreSame(5002, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCDispatchReward, ret.op, ret);
    }

}
