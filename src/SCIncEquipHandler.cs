/*
 * Applies the result of upgrading a piece of equipment. On success it flags the upgrade window for
 * refresh, applies the returned player attributes, adds or removes bag items, replaces the
 * equipment in the bag, updates quests, and raises tips and an SDK event. It then refreshes the
 * bag and hero windows or the owning hero's force. Failure codes are shown as messages, and the
 * result always reaches MainToolkit.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using UModule.Net;
using UnityEngine;

public class SCIncEquipHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCIncEquip;
	}
	
	public void Handle(Packet pkt)
	{
		SCIncEquip msg = pkt.msg as SCIncEquip;
		if (msg.result == 0)
		{

            var upgradeWindow = WindowManager.instance.findWindow("UpGradeWindow") as UpGradeWindow;
            if (null != upgradeWindow)
            {
                // Only sets a flag; the window does the refresh itself.
                upgradeWindow.needRefresh = true;
            }
            IList<AttStruct> atts = msg.atts;
            //临时的升级装备属性更新
			for (int attindex = 0; attindex < atts.Count; attindex++)
			{
				HeroToolkit.SetPlayerAttribute(atts[attindex], false, "提升装备");
			}
			

			IList<ItemInfo> items = msg.items;
			//根据产生或消耗的物品列表，增删背包中的物品
			for (int itemindex = 0; itemindex < items.Count; itemindex++)
			{
				ItemInfo nt = items[itemindex];
				int tid = nt.itemId;
                int count = nt.amount;
                // Consumed items come back negative and are taken from the bag; granted items
                // come back positive and are added, so -5 removes five items and 5 adds five.
                if (count > 0)
                    BagData.instance.AddItem(nt);
                else
                    BagData.instance.UseItem(tid, null, -count, true);
			}


			// The item returned by the bag update is the one used below for tips, the SDK event
			// and window refreshes.
			BagData.Item item = BagData.instance.Update(msg.equip, 0);

            // Quests are updated only when the reply carries some. NotifyLVUPEquipSuccess still
            // runs either way, with the equipment's position.
            if (msg.questCount > 0)
            {
                TaskDataProvider.instance.UpdateDatas(msg.quests);
            }

            TaskDataProvider.instance.NotifyLVUPEquipSuccess(msg.equip.postion);


			HeroTips.OnIncEquipment(item);

			//服务器的SDK事件
			SDKDefines.SDKEventInfo sdkEvent = SDKDefines.SDKEventInfo.EquipEvent(item, UpGradeWindow.ActionType.Equip);
			SDKManager.OnGeneralEvent(sdkEvent);


			// item is tested through its implicit bool conversion, so the window and force updates
			// are skipped when the bag update yields no item.
			if (item)
			{
				//英雄属性刷新
				bool bUpdate = false;
				// Hero info refreshes when the upgrade window is in Equip mode or when notUpHero
				// is 0.
				if ((UpGradeWindow.actionType == UpGradeWindow.ActionType.Equip) || (msg.notUpHero == 0))
				{
					bUpdate = true;
				}

				var bagWindow = WindowManager.instance.findWindow("BagWindow") as BagWindow;
				if (bagWindow != null)
				{
					bagWindow.UpdateRightContent();
				}

				var detailWindow = WindowManager.instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
				// The detail window refreshes only when it shows the item's owner and bUpdate
				// holds. Otherwise an owned item's hero just recomputes its force, so an open
				// detail window for the owner with bUpdate false also falls to ResetForce.
				if (detailWindow != null && detailWindow.data == item.owner && bUpdate == true)
				{
					detailWindow.UpdateHeroInfo();
				}
				else if (item.owner != null)
				{
					item.owner.ResetForce();
				}
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCIncEquip, msg.result, msg);
    }
}
