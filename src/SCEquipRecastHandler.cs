/*
 * Applies the server's equipment-recast reply. On success it flags an open UpGradeWindow to
 * re-initialise and applies the prop deltas. It then applies attributes, replaces the equipment in
 * the bag, and, if the window is open, shows the per-attribute gain against the values it held
 * before. Afterwards it recalculates the owning hero's force, refreshes tasks and reports an SDK
 * event. On error it only shows the message. MainToolkit is notified either way.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCEquipRecastHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return 10222;
	}

	public void Handle(Packet message)
	{
		SCEquipRecast msg = message.Message as SCEquipRecast;
		if (msg.Error == (int)ErrorCode.Success)
		{
			var window = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;;
			if (null != window)
			{
				window.m_BlInit = true;
			}
			BagData bagData = DataManager.Instance.m_BagData;
			// A positive count is added and reported as gained. Zero or negative is negated and
			// consumed, so -3 uses 3.
			foreach (ItemInfo prop in msg.addProp)
			{
				if (prop.count > 0)
				{
					BagData.Item item = bagData.AddItem(prop);			// 添加item
					string str = string.Format("获得了{0}个{1}", prop.count, Strings.LookUpDictionary(item.itemdata.sName));

					SDKManager.OnGetItem(item, prop.count, "装备洗练生成");
				}
				else
				{
					BagData.CurData.UseItem(prop.itemId, null, -prop.count, true);

					SDKManager.OnUseItem(prop.itemId, -prop.count, "装备洗练消耗");
				}
			}

			foreach (AttStruct att in msg.lAttData)
			{
				HeroToolkit.SetPlayerAttribute(att, false, "装备洗练");
			}

			EquipmentInfo equipInfo = msg.equipInfo;
			BagData.Item item2 = BagData.CurData.Update(equipInfo);
			// The selected item is read from local data under "EQUIPINFO", and its attributes feed
			// the gain display below.
			BagData.Item selectedItem = DataManager.Instance.m_LocalData.GetValue<BagData.Item>("EQUIPINFO");
			if (null != window)
			{
				// Positions follow the enumeration order of the attribute dictionary and must line
				// up with mOldAddAttribute and m_AddLabel. For example, a new value of 120 against
				// an old value of 100 stores 20 and shows "+20".
				window.m_RecastRoot.mAddAttribute = new int[window.m_RecastRoot.m_EquipRecastContent.Length];
				var iter1 = selectedItem.mEquipAttribute.mAttribute.Values.GetEnumerator();
				for (int index = 0; iter1.MoveNext(); ++ index)
				{
					window.m_RecastRoot.mAddAttribute[index] = (int)iter1.Current.mValue - window.m_RecastRoot.mOldAddAttribute[index];
					window.m_RecastRoot.m_AddLabel[index].text = string.Format("+{0}",window.m_RecastRoot.mAddAttribute[index]);
				}
				window.m_RecastRoot.SetEquipLvAdd(window.m_RecastRoot.mAddAttribute);
			}
            if(null != selectedItem.mHero)
            {
                selectedItem.mHero.ResetForce();
            }
			// Task data is refreshed only when taskIDs is positive.
			if (msg.taskIDs > 0)
			{
				TaskDataProvider.Instance.UpdateDatas(msg.taskRecvInfo);
			}
			SDKDefines.SDKEventInfo kEventInfo = SDKDefines.SDKEventInfo.EquipEvent(item2, global::UpGradeWindow.ActionType.EquipRecast);
			SDKManager.OnGeneralEvent(kEventInfo);
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEquipRecast, msg.Error, msg);
	}
}
