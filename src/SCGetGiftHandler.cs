/*
 * Handles the gift-redeem reply. On success it adds the item, asks through message 49 whether to
 * go to it, then jumps back. Confirming with button 1 either sends a use request for the whole
 * stack or opens the bag on the item's suggested page.
 */
using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;

// 单服务器礼包兑换

public class SCGetGiftHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10920;
    }
    
    public void Handle(Packet message)
    {
        var msg = message.Message as SCGetGift;  
				
		if(msg.Error == (int)ErrorCode.Success)
		{
			showProvocateReward(msg.item);

			WindowActor.Instance.JumpToWindow(null,WindowActor.JumpType.forback);
		}
		else
			MsgCenter.ShowMessage(msg.Error);
    }

	private void showProvocateReward(ItemInfo rItem)
	{
		if(null == rItem)
			return;

		// Returns early when no item is given or the item that was added evaluates false.
		BagData.Item item = BagData.CurData.AddItem(rItem);
		if(!item)
			return;
		
		// The item is kept under "REWARD" so that GoToBagConfirm can take it back out with
		// RemoveValue.
		UIStat.Instance.SetValue("REWARD",item);
		
		UIParamsPool.ms_currentParams.Declare("itemName", item.name);
		UIParamsPool.ms_currentParams.Declare("itemIcon", item.itemdata.sprite);
		
		// An isOpen[0] value of 5 marks a package. The same test in GoToBagConfirm chooses between
		// using the item and opening the bag.
		bool isPackage = item.itemdata.isOpen[0] == 5;
		
		UIParamsPool.ms_currentParams.Declare("isPackage",isPackage ? 1 : 0);
		MsgCenter.ShowMessage( 49, GoToBagConfirm );
	}
	
	private bool GoToBagConfirm(int buttonId)
	{
		// Any button other than 1 does nothing. Every path returns true.
		if(buttonId == 1)
		{
			BagData.Item item = UIStat.Instance.RemoveValue<BagData.Item>("REWARD");
			if(!item)
				return true;
			
			if(item.itemdata.isOpen[0] == 5)
			{
				// The UsingItem is stored under "USING_ITEM" before the CSUseItem request is sent.
				// The request uses the full stack count, so a stack of 3 requests 3.
				BagWindow.UsingItem usingItem = new BagWindow.UsingItem();
				usingItem.index = (int)item.statck;
				usingItem.item = item;
				UIStat.Instance.SetValue("USING_ITEM",usingItem);

				com.elvitix.mo.message.CSUseItem reqMsg = (com.elvitix.mo.message.CSUseItem) PacketDistributed.CreatePacket(MessageID.CSUseItem);
				com.elvitix.mo.message.ItemInfo itemInfo = new com.elvitix.mo.message.ItemInfo();
				itemInfo.itemId = item.itemdata.id;
				itemInfo.count = (int)item.statck;
				reqMsg.item = itemInfo;
				MainToolkit.Instance.Request(reqMsg, MessageID.SCUseItemRet);
			}
			else
			{
				BagWindow.Reset(0, BagWindow.SuggestPage(item.itemdata), item, new int[]{0,1,3,2});
				WindowActor.Instance.JumpToWindow("BagWindow",WindowActor.JumpType.forward);
			}
		}
		return true;
	}
}
