/*
 * Shows an item icon and a quality frame from the ItemBase table and opens "ItemInfoWindow" on
 * click, filled with this item at a count of 0. ResetItemID swaps the item later and blanks both
 * sprites for id 0.
 */
using UnityEngine;
using ElviTix.TableUtility;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.elvitix.mo.message;

public class GoodsItem : MonoBehaviour 
{
	/// <summary> 物品id </summary>
	public int itemId;
	public UISprite 	iconSp;
	public UISprite 	FrameSp;
	
	ItemBase theItemData;
	
	void Start()
	{
	    // With an id of 0 nothing is loaded and no click handler is registered; ResetItemID never
	    // registers one.
	    if (itemId == 0)
	        return;
	    theItemData = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemId) as ItemBase;
		GHelper.setSprite(iconSp, theItemData.szIcon);
		GHelper.setSprite(FrameSp, Formatter.ReflectLevelBoxSpr(theItemData.nQuality));
		UIEventListener.Get(gameObject).onClick += onShowInfo;
	}
	
	void onShowInfo(GameObject go)
	{
		WindowManager.Instance.showWindow("ItemInfoWindow", true, "CT", onWindowLoadFinish, null, false);
	}
	
	/// <summary>
	/// Runs once the window has loaded; it builds an ItemInfo with this id and a zero count, then
	/// refreshes the view.
	/// </summary>
	void onWindowLoadFinish(Window win)
	{
		ItemInfoWindow infoWin = win as ItemInfoWindow;
		
		ItemInfo itemInfo = new ItemInfo();
		itemInfo.dwItemID = itemId;
		itemInfo.llItemNum = 0;
		
		infoWin.itemInfo = new SettlementData.ItemInfo(0, itemId, itemInfo);
		infoWin.updateView();
	}
	
	public void ResetItemID(int _id)
	{
		// Setting the same id again does nothing, so the table is not queried twice for an
		// unchanged item.
		if (_id != itemId)
		{
		    itemId = _id;
		    if (itemId == 0)
		    {
		        theItemData = null;
		        iconSp.spriteName = "";
		        FrameSp.spriteName = "";
		        return;
		    }
		    theItemData = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemId) as ItemBase;
			GHelper.setSprite(iconSp, theItemData.szIcon);
			GHelper.setSprite(FrameSp, Formatter.ReflectLevelBoxSpr(theItemData.nQuality));
		}
	}
}
