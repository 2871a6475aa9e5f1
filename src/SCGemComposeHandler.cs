/*
 * Applies the gem-compose reply. On success it flags an open UpGradeWindow to re-initialise,
 * applies the item deltas to the bag and reloads GemPlanWindow if it is open. On error it shows
 * the message. MainToolkit is notified either way.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCGemComposeHandler: UModule.Net.IPacketHandler
{
	public int GetOpcode()
	{
		return 10218;
	}

	public void Handle(UModule.Net.Packet message)
	{
		SCGemCompose msg = message.Message as SCGemCompose;

		if(msg.Error == (int)ErrorCode.Success)
		{
			var win = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;;
			if(win)
			{
				win.m_BlInit = true;
			}

			BagData bagData = DataManager.Instance.m_BagData;
			// Positive counts are added and reported as generated. Zero or negative counts are
			// negated and consumed, so -2 uses 2.
			foreach(ItemInfo prop in msg.lItem)
			{
				if(prop.count > 0)
				{
					BagData.Item item = bagData.AddItem(prop);			// 添加item
					string str = string.Format("获得了{0}个{1}", prop.count, Strings.LookUpDictionary(item.itemdata.sName));

					SDKManager.OnGetItem(item, prop.count, "宝石合成生成");
				}
				else
				{
					BagData.CurData.UseItem(prop.itemId, null, -prop.count, true);

					SDKManager.OnUseItem(prop.itemId, -prop.count, "宝石合成消耗");
				}
			}
			GemPlanWindow planwidow = WindowManager.Instance.findWindow("GemPlanWindow") as GemPlanWindow;
			if(null != planwidow)
			{
				planwidow.Reload();
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGemCompose, msg.Error, msg);
	}
}
