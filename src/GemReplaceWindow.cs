/*
 * Lets the player pick a gem from the bag to replace one gem in an upgrade choice. InitInfo reads
 * the chosen gem, up to two further gems, the gem to be changed and the change index from
 * DataManager.instance.argument. It then lists bag gems at the chosen gem's level, minus one copy
 * for each gem already in use. Picking a slot sends the picked gem's ID and changeIndex as JSON to
 * UpGradeWindow and goes back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.Common;
using ElviTix.CommonData;

public class GemReplaceWindow : WindowActor{
	public const string NAME = "GemReplaceWindow";
		public const string SELECT_GEM_ITEM = "SelectGemItem";
		public const string RANDOM_GEM_ITEM1 = "RandomGemItem1";
		public const string RANDOM_GEM_ITEM2 = "RandomGemItem2";
		public const string NEED_CHANGE_GEM_ITEM = "NeedChangeGemItem";
		public const string CUR_CHANGE_ITEM = "CurChangeItem";
		
		public RealTimeGrid item_grid;
		
		public UILabel addItemHint;
		
		public UILabel addItem;
		
		private BagData.Item selectItem;
		
		private BagData.Item item;
		
		private BagData.Item item1;
		
		private BagData.Item item2;
		
		private BagData.Item curChangeItem;
		
		public int changeIndex;
		
		private List<BagData.Item> gemList = new List<BagData.Item>();
		
		public GemReplaceWindow(){
		}
		
		public override string namef{
			get {
				return "GemReplaceWindow";
			}
		}
		
		private void InitUIEvents() {
			BagData.instance.onNewItemjoin.Add(new BagData.ItemNotify(OnNewItemJoin));
			
			item_grid.onSelect = OnBagSlotSelected;
			
			item_grid.onClick = OnBagSlotClick;
		}
		
		protected override void Start() {
			base.Start();
			
			InitUIEvents();
			
			addItemHint.gameObject.SetActive(false);
			
			addItem.gameObject.SetActive(true);
			
			InitInfo();
		}
		
		private void InitInfo() {
			item = BagData.instance.AnyItem(DataManager.instance.argument.GetValue<int>("SelectGemItem"));
			
			// A value of 0 means there is no such gem, so item1 or item2 stays null and the loop
			// below skips it.
			if(DataManager.instance.argument.GetValue<int>("RandomGemItem1") != 0) {
				item1 = BagData.instance.AnyItem(DataManager.instance.argument.GetValue<int>("RandomGemItem1"));
				}
				
				if(DataManager.instance.argument.GetValue<int>("RandomGemItem2") != 0) {
					item2 = BagData.instance.AnyItem(DataManager.instance.argument.GetValue<int>("RandomGemItem2"));
					}
					
					curChangeItem = BagData.instance.AnyItem(DataManager.instance.argument.GetValue<int>("NeedChangeGemItem"));
					
					changeIndex = DataManager.instance.argument.GetValue<int>("CurChangeItem");
					
					GemLevelFilter filter = new GemLevelFilter(item.level);
					
					List<BagData.Item> result = new List<BagData.Item>();
					
					result = BagData.instance.SumItems(filter);
					
					// Walks backwards so RemoveAt does not shift entries still to be visited. Each
					// matching entry loses one from gain, e.g. 3 copies of a gem used as both item
					// and item1 end with gain 1. The continue after a removal keeps later checks
					// from reading result[i] once that entry is gone.
					for (int i = result.Count -1; i >= 0; i--) {
						if (result[i].itemID == item.itemID) {
							result[i].gain--;
							if (result[i].gain == 0) {
								result.RemoveAt(i);
								continue;
							}
						}
						
						if (item1 != null && result[i].gain!= 0 && result[i].itemID == item1.itemID) {
							result[i].gain--;
							if (result[i].gain == 0) {
								result.RemoveAt(i);
								continue;
							}
						}
						
						if(item2 != null && result[i].gain != 0 && result[i].itemID == item2.itemID) {
							result[i].gain--;
							if (result[i].gain == 0) {
								result.RemoveAt(i);
							}
						}
					}
					
					gemList = result;
					
					Reload();
	}

private void AddItem(BagData.Item itemInfo) {
	// Every entry uses the same key, with SetItemData and ClearItemData as the callbacks that fill
	// and empty a grid cell.
	item_grid.AddItem("item_0x", itemInfo, 0, new RealTimeGrid.DataSetter(SetItemData), new RealTimeGrid.DataSetter(ClearItemData), 0, true, false);
	}
	
	private void SetItemData(uint index, int count, GridItem gridItem, object itemInfo, bool isRecycle) {
		BagSlotItem slotItem = gridItem as BagSlotItem;
		
		if (!slotItem) {
			return;
		}
		
		slotItem.grid = item_grid;
		
		BagData.Item item = itemInfo as BagData.Item;

slotItem.itemInfo = item;

slotItem.frame.gameObject.SetActive(true);

slotItem.selected = true;

// A cell is coloured only when levelLimit is positive and the grid's count reaches it.
slotItem.colored = count>=PlayerManager.GetInstance().levelLimit && PlayerManager.GetInstance().levelLimit > 0;

}

/// <summary>
/// Passed to the grid as the clear callback; it drops the item's links to the cell's GameObject and
/// icon.
/// </summary>
private void ClearItemData(uint index,int count,GridItem gridItem,object itemInfo,bool isRecycle) {
	BagData.Item item = itemInfo as BagData.Item;

if(item) {
	item.gameObject = null;
	
	item.icon = null;
	}
}

private void OnBagSlotClick(GameObject go) {
	AudioSystem.instance.play((int) AudioSystem.Type.SOUND_UI_CLICK, null, AudioSystem.SwitchType.Fade, null);
	}
	
	/// <summary>
	/// A negative index, or a failed cast of selectData, ends here without sending anything; the
	/// cast failure is logged.
	/// </summary>
	public void OnBagSlotSelected(int index) {
	if(index >= 0) {
		try{
			selectItem = (BagData.Item)item_grid.selectData;
		}catch(Exception e){
			LogManager.GetInstance().LogException(null, e, LogManager.ModuleFilter.Default, null);
			return;
		}
	} else {
		return;
	}
	
	curChangeItem = selectItem;
	
		// The JSON carries the picked gem's item ID under NowChangeGemItem and changeIndex under
		// ChangeIndex, and it is sent to UpGradeWindow before the jump back.
		string jsonString =	Strings.KV2Json(false, 
				new object[]{
 			"NowChangeGemItem", curChangeItem.itemInfo.itemID,
 					"ChangeIndex", changeIndex
 			});
 			
 		WindowActor.manager.SendMessage("UpGradeWindow", jsonString, false);
 		
 		WindowActor.manager.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
		}
		
		/// <summary>
		/// Reload redraws gemList as InitInfo built it and does not query the bag again, so the new
		/// item itself does not join the list.
		/// </summary>
		private void OnNewItemJoin(BagData.Item item) {
			if (item.isNew) {
				Reload();
			}
		}
		
		private void Reload() {
 		item_grid.Clear();
 		
 		foreach (BagData.Item item in gemList){
 			AddItem(item);
 			}
 			
 			item_grid.Reposition(false, false);
 			
 	// An empty list swaps the add label for the hint.
 	if (gemList.Count == 0) {
 		addItemHint.gameObject.SetActive(true);
 		
 		addItem.gameObject.SetActive(false);
 	}else{
 		addItemHint.gameObject.SetActive(false);
 		
 		addItem.gameObject.SetActive(true);
 		}
 	}
}
