/*
 * Fills the bag from the server's bag listing. On success it adds every plain item and then every
 * equipment entry through the matching AddItem overloads. No error message is shown, but
 * MainToolkit is still notified with the error code.
 */
using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetBagItemRetHandler : UModule.Net.IPacketHandler
{
    // 获取服务器背包物品
    public int GetOpcode()
    {
        return 10202;
    }
    
    public void Handle(UModule.Net.Packet message)
    {
        SCGetBagItemRet msg = message.Message as SCGetBagItemRet;
		if(msg.Error == 0)
		{
            // 增加物品 
            foreach(ItemInfo info in msg.item)
            {
                DataManager.Instance.m_BagData.AddItem(info);
            }

            // 添加装备
            foreach (EquipmentInfo info in msg.equip)
            {
                DataManager.Instance.m_BagData.AddItem(info);
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetBagItemRet, msg.Error, msg);
    }
}
