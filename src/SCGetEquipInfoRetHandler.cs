/*
 * On success, wraps the returned equipment in a SettlementData.ItemInfo with a first argument of 1
 * and the owner's personId, then shows it in ItemInfoWindow. On error it shows the message.
 */
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// 查看聊天框里的物品装备
/// </summary>
public class SCGetEquipInfoRetHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10916;
    }
    
    public void Handle(Packet message)
    {
        var msg = message.Message as SCGetEquipInfoRet;  
        if (msg.Error == (int)ErrorCode.Success)
        {
            SettlementData.ItemInfo info = new SettlementData.ItemInfo(1,
                msg.equipInfo.personId, msg.equipInfo);
            WindowManager.Instance.showWindow("ItemInfoWindow", true, "CT", null, info, false);
        }
        else
        {
            MsgCenter.ShowMessage(msg.Error);
        }
    }
}
