/*
 * Applies the gem-mount reply. It first applies the prop deltas, then replaces the equipment in
 * the bag. If that equipment belongs to a hero, it resets the hero's force, raises the tip and
 * refreshes the inlay view in UpGradeWindow when applicable. On error it shows the message.
 * MainToolkit is notified either way.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCGemMountHandler: UModule.Net.IPacketHandler
{
	public int GetOpcode()
	{
		return 10216;
	}

	public void Handle(UModule.Net.Packet message)
	{
		SCGemMount msg = message.Message as SCGemMount;

		if(msg.Error == (int)ErrorCode.Success)
		{

			// Only the first msg.reduce entries of reduceProp are read. A count of zero or less is
			// negated and consumed; a positive count is added.
			for (int i = 0; i < msg.reduce; i++)
			{
				ItemInfo prop = msg.reduceProp[i];
				if(prop.count <= 0)
				{
					BagData.CurData.UseItem(prop.itemId, null, -prop.count, true);
					SDKManager.OnUseItem(prop.itemId, -prop.count, "宝石镶嵌消耗");
				}
				else
				{
					BagData.Item item = DataManager.Instance.m_BagData.AddItem(prop);			// 添加item
					string str = string.Format("宝石镶嵌生成(道具:{0} x{1})", item.itemdata.sName, prop.count);

					SDKManager.OnGetItem(item, prop.count, "宝石镶嵌生成");
				}
			}

			EquipmentInfo equipInfo = msg.equipInfo;
			BagData.Item equipItem = BagData.CurData.Update(equipInfo);
			// The hero and window refresh runs only when the updated equipment is held by a hero.
			if(null != equipItem && null != equipItem.mHero)
			{
				equipItem.mHero.ResetForce();
				HeroTips.OnIncEquipment(equipItem);

				var gemwin = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
				if(null != gemwin)
				{
					BagData.Item tmpitem = UIStat.Instance.GetValue<BagData.Item>("EQUIPINFO");
					// The inlay view is refreshed only in GemInlay mode, and only when the item
					// under "EQUIPINFO" has the same mMid as the equipment just updated.
					if(UpGradeWindow.gm_jtype == UpGradeWindow.ActionType.GemInlay && null != tmpitem)
					{
						BagData.EquipAttribute attr = tmpitem.mEquipAttribute;
						if(attr.mMid == equipItem.mEquipAttribute.mMid)
						{
							gemwin.mGemInlay.InitEquipOtherInfo();

							// The gem-over step runs only when UIStat holds a hole index under
							// "GEMINDEXHOLE".
							if(UIStat.Instance.HasValue<int>("GEMINDEXHOLE"))
							{
								int diamondIndx = UIStat.Instance.GetValue<int> ("GEMINDEXHOLE");
								gemwin.mGemInlay.EquipGemOver(true,diamondIndx);
							}
				
							HeroShowGridItem item = gemwin.mGrid.currentItem as HeroShowGridItem;
							if(null != item)
							{
								item.InitEquips();
							}
						}
					}
				}
			}


		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
		MainToolkit.Instance.OnRecievedNetMsg (MessageID.SCGemMount, msg.Error, msg);
	}
}
