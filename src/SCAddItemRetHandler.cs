/*
 * Handles opcode 30004, a reply listing item and equipment changes. On a zero result it updates
 * the bag and equipment data, and every reply is then forwarded with its result to MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCAddItemRetHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 30004;
    }

    public void Handle(Packet packet)
    {
        SCAddItemRet message;
        message = packet.message as SCAddItemRet;
        if (message.result == 0)
        {
            if (message.itemCount > 0)
            {
                foreach (ItemInfo item in message.items)
                {
                    // The sign of count picks the change: 3 adds the item, -3 uses 3 of that id,
                    // and 0 changes nothing.
                    if (item.count > 0)
                    {
                        BagData.Instance.AddItem(item);
                    }
                    else if (item.count < 0)
                    {
                        BagData.Instance.UseItem(item.id, null, -item.count, true);
                    }
                }
            }
            if (message.equipCount > 0)
            {
                foreach (EquipmentInfo equip in message.equips)
                {
                    DataManager.Instance.equipData.AddItem(equip);
                }
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAddItemRet, message.result, message);
    }
}
