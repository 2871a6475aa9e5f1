/*
 * Handles a draw result. On success it updates consumption data, adds each drawn hero, item or
 * piece of equipment through OnRewardItem, and then grants any extra reward. On failure it shows
 * the code and reports it to SDKManager.OnServerError. Listeners are notified either way.
 * OnRewardItem logs and skips entries whose data flag is unset, so one bad entry does not stop the
 * rest.
 */
using System;
using UModule.Net;
using com.elvitix.mo.message;
using System.Collections.Generic;

public class SCDrawRetHandler : IPacketHandler
{
    public SCDrawRetHandler()
    {
    }

    public int GetOpcode()
    {
        return 10502;
    }

    public void Handle(Packet root)
    {
        SCDrawRet ret = root.mRoot as SCDrawRet;
        if (ret.code == 0)
        {
            TaskDataProvider.ConsumptiveManager.UpdateDatas(ret.Con);
            OnRewardItem(ret.RewardItem);
            if (ret.isReward)
            {
                TaskManager.PutReward(ret.Reward, false, null, "抽奖附属条件");
            }
        }
        else
        {
            MsgCenter.ShowMessage(ret.code, new string[0]);
            SDKManager.OnServerError("抽奖", ret.code);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCDrawRet, ret.code, ret);
    }

    /// <summary>
    /// Processes the drawn entries in order, branching on the type. The index i is written into
    /// each error log line to identify the entry.
    /// </summary>
    private void OnRewardItem(IList<DrawRewardItem> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            DrawRewardItem vo = items[i];
            switch ((DrawRewardType)vo.type)
            {
                case DrawRewardType.hero:
                    {
                        // A hero entry without hero data is logged, and continue moves on to the
                        // next entry.
                        if (!vo.hasHero)
                        {
                            LogManager.GetInstance().LogError(string.Format("[{0}]抽英雄:No Hero Info.", i));
                            continue;
                        }
                        RewardHero rewardHero = vo.Hero;
                        // HeroToolkit handles the hero entry first. If the entry carries an item
                        // instead of a hero, that item is reported to SDKManager with its item
                        // count.
                        HeroToolkit.UpdateRewardHero(rewardHero);
                        if (rewardHero.hasHero)
                        {
                            ActorData actorData = HeroManager.GetInstance().GetUnlockedActor(rewardHero.actorInfo.actorId);
                            string heroName = string.Format("抽到奖品(英雄:{0})", actorData.name);
                        }
                        else if (rewardHero.hasItem)
                        {
                            BagData.Item item = BagData.Item.NewObject(rewardHero.itemInfo);
                            string itemName = string.Format("抽到奖品(英雄:{0})", item.itemName);
                            SDKManager.OnGetItem(item, rewardHero.itemInfo.itemCount, "抽奖获得(已有英雄置换为碎片)");
                        }
                    }
                    break;

                case DrawRewardType.item:
                    if (vo.hasItem)
                    {
                        // AddItem puts the drawn item into the bag, and the bag entry it returns
                        // is reported with the drawn count.
                        BagData.Item item = DataManager.instance.mBagData.AddItem(vo.Item);
                        string itemName = string.Format("抽到奖品(道具:{0} x{1})", item.itemName, vo.Item.itemCount);
                        SDKManager.OnGetItem(item, vo.Item.itemCount, "抽奖获得");
                    }
                    else
                    {
                        LogManager.GetInstance().LogError(string.Format("[{0}]抽物品:No Item Info.", i));
                        continue;
                    }
                    break;

                case DrawRewardType.equip:
                    if (vo.hasEquip)
                    {
                        BagData.Item item = DataManager.instance.mBagData.AddItem(vo.mEquip);
                        string itemName = string.Format("抽到奖品(装备:{0})", Strings.LookUpDictionary(item.mConfig.name, new string[0]));
                        // Each equip entry adds a single piece of equipment.
                        SDKManager.OnGetItem(item, 1, "抽奖获得");
                    }
                    else
                    {
                        LogManager.GetInstance().LogError(string.Format("[{0}]抽装备:No Equip Info.", i));
                        continue;
                    }
                    break;

                default:
                    // An unknown type is logged and then reaches break, so the loop goes on the
                    // same way as after a skipped entry.
                    LogManager.GetInstance().LogError(string.Format("[{0}]Draw Reward Type Error.", i));
                    break;
            }
        }
    }

    /// <summary>
    /// Applies each attribute in list order through HeroToolkit.SetPlayerAttribute, with the second
    /// argument false.
    /// </summary>
    private void UpdatePlayerAtt(IList<AttStruct> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            HeroToolkit.SetPlayerAttribute(items[i], false, "抽奖");
        }
    }
}
