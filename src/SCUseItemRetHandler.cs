/*
 * Handles the reply to using a bag item. On success it reads the item in use from UIStat, plays
 * its sound, removes it from the bag and applies any reward. When the item is a package whose
 * reward holds items or equipment, a box-opening animation plays, and the per-item messages wait
 * until it ends. The reply is forwarded to the main toolkit in every case.
 */
using System.Collections.Generic;

using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;

public class SCUseItemRetHandler : IPacketHandler  
{
    public SCUseItemRetHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCUseItemRet;
    }
    
    // manual popup animation for item which use-effect is package.
    void ShowOpenBoxEffect(object reward)
    {
        // Only one box effect runs at a time. While a process named boxEffect exists, this call
        // returns without showing anything.
        var proc = ProcessMono.FindProcess("boxEffect");
        if (proc)
        {
            return;
        }
		var iter = ResManager.Instance.loadAssetSync("UI/UI_OrengeBox", ResManager.ResideType.None);

		GameObject obj = ComponentToolkit.Instantiate(GRoot.Instance.UICamera.transform, "boxEffect", iter);
        Vector3 pos = obj.transform.localPosition;
		// The effect sits 300 below the window Z and gets panel depth 3000 so that it draws over
		// other panels.
		pos.z = WindowActor.Instance.UI_Window_Z - 300;
        obj.transform.localPosition = pos;

        UIPanel panel = obj.GetComponent<UIPanel>();
        panel.depth = 3000;

        ItemView player = obj.GetComponent<ItemView>();
        if (player)
        {
            player.SetItemObj(reward);
        }
        TweenCtrl aIter = obj.GetComponent<TweenCtrl>();
        if (aIter)
        {
            aIter.PlayForward();
            // OnBoxEffectOver runs when the process ends, and ProcArg carries the spawned object
            // and the reward to it.
            proc = ProcessMono.StartProcess("boxEffect", aIter.OnProcess, null, OnBoxEffectOver);
            ItemMsg itemMsg = new ItemMsg();
            itemMsg.mAttachObj = obj;
            itemMsg.mReward = reward;
            proc.ProcArg = itemMsg;
        }
    }

    /// <summary>
    /// Destroys the effect object and shows one got-item message per entry. Each piece of equipment
    /// counts as 1.
    /// </summary>
    void OnBoxEffectOver(ProcessMono process)
    {
        ItemMsg itemMsg = process.ProcArg as ItemMsg;
        if (itemMsg.mAttachObj)
        {
            GameObject.Destroy(itemMsg.mAttachObj);
        }
        if (itemMsg.mReward is IList<ItemInfo>)
        {
            IList<ItemInfo> list = itemMsg.mReward as IList<ItemInfo>;
            for (int i = 0; i < list.Count; i++)
            {
                TaskManager.ShowHasItemMessage(list[i].itemId, list[i].count);
            }
        }
        else if (itemMsg.mReward is IList<EquipmentInfo>)
        {
            IList<EquipmentInfo> list = itemMsg.mReward as IList<EquipmentInfo>;
            for (int i = 0; i < list.Count; i++)
            {
                TaskManager.ShowHasItemMessage(list[i].itemId, 1);
            }
        }
    }

    bool CheckPackageEffect(BagWindow.UsingItem useItem, SCUseItemRet message)
    {
        if (useItem != null && useItem.item)
        {
            // Only the item's first function decides whether it counts as a package.
            var itemEffect = (GameDefines.ItemFunction)useItem.item.mConfig.mFunctions[0];
            if (itemEffect != GameDefines.ItemFunction.item_package)
            {
                return false;
            }
            else
            {
                // Items take priority over equipment. A package reward with neither gets no effect
                // and returns false.
                if (message.hasReward)
                {
                    RewardMsg reward = message.reward;
                    if (reward.itemListCount > 0)
                    {
                        ShowOpenBoxEffect(reward.itemList);
                        return true;
                    }
                    else if (reward.equipListCount > 0)
                    {
                        ShowOpenBoxEffect(reward.equipList);
                        return true;
                    }
                }
            }
        }
        return false;
    }

	public void Handle(Packet packet)
    {
		SCUseItemRet message = packet.message as SCUseItemRet;

        BagWindow.UsingItem useItem = null;
        if (message.result == 0)
        {
            bool effectPackage = false;
            if (message.hasUsedItem)
            {
                useItem = UIStat.Instance.GetValue<BagWindow.UsingItem>("USING_ITEM");
                if (useItem != null)
                    SEToolkit.PlayUseItemSE(useItem.item);
                effectPackage = CheckPackageEffect(useItem, message);

                ItemInfo info = message.usedItem;
                BagData.Item itemInstance = null;
                // The stored bag instance is passed only when its config id matches the used item;
                // otherwise UseItem gets null for it.
                if (useItem != null && useItem.item.mConfig.mId == info.itemId)
                    itemInstance = useItem.item;
                BagData.mInstance.UseItem(info.itemId, itemInstance, info.count, true);
				SDKManager.OnUseItem(useItem);
            }
            if (message.hasReward)
            {
                // The reward popup is suppressed when the box effect will show the items or the
                // shop window is showing.
                TaskManager.PutReward(message.reward, !effectPackage && !ShopWindow.mIsShowing, null, "道具消耗");
            }
        }
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUseItemRet, (uint)message.result, message);
    }

    /// <summary>
    /// Carries the effect object and its reward from ShowOpenBoxEffect to OnBoxEffectOver through
    /// ProcArg.
    /// </summary>
    class ItemMsg
    {
        public GameObject mAttachObj;
        public object mReward;
    }
}
