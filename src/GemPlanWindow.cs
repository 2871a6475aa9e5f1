/*
 * Shows the bag gems that fit one hole of one piece of equipment and lets the player mount or
 * upgrade the selected gem. The target arrives as JSON with UnequipID, slot and HoleColor, either
 * by message or from the UIStat value saved under GEM_INFO when Start runs. Both paths look up the
 * equipment, store its ID in cachedEquipGuid and call Reload. Reload lists gems matching the hole
 * colour, rebuilds the grid and selects a slot; UpdateRightContent then fills the right-hand panel
 * and sets the buttons. Bag events keep the list current: a new item sets updateFlag for the next
 * Update, and a count change for any gem reloads at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ElviTix.Common;
using ElviTix.CommonData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;

public class GemPlanWindow: WindowActor{
	public const string NAME = "GemPlanWindow";
	
	/// <summary>
	/// UIStat key whose value InitGemInfo parses for the saved hole description.
	/// </summary>
	public const string GEM_INFO = "GemPlanWindow.GemInfo";
	
	public GridSupport bagSlots;
	
	public ButtonAgent 	btnEquip;
	
	public ButtonAgent	btnUpgrade;
	
	public ButtonAgent  btnPopClose;
	
	public UILabel name;
	
	public UISprite icon;
	
	public UISprite iconBkg;

	public Transform compentTransform;

	public UILabel gemName;

	public UILabel gemLevel;

	public UILabel effectDescrip;

	public UILabel equipWearDescrip;

	public UILabel gemWearDescrip;

	public UISprite equipWearicon;

	public UILabel gemRuleDescrip;

	public UISprite gemRuleIcon;

	public UILabel[] equipAttributeDescrip;

	public UISprite[] characterWearIcon;

	public UISprite[] equipAttributeIcon;

	private BagData.Item slotItem;

	/// <summary>
	/// Set by OnNewItemJoin and consumed in Update, so several new items within one frame cause a
	/// single Reload.
	/// </summary>
	private bool updateFlag;

	private BagData.Item itemUninstall;

	private int uninstalledSite;

	/// <summary>
	/// Hole colour from the incoming JSON; Reload passes it to GemFilter.
	/// </summary>
	private int uninstalledColor;

	/// <summary>
	/// Static, so together with currentItem it outlives the window until Reset clears both.
	/// </summary>
	public static int filterIndex;

	public static BagData.Item currentItem;

	public List<BagData.Item> gemsColorList = new List<BagData.Item>();

	public GemPlanWindow() {
	}

	public static string cachedEquipGuid = string.Empty;
	/// <summary>
	/// Alias of cachedEquipGuid; reading or writing either one touches the same static value.
	/// </summary>
	public static string ecID { get { return cachedEquipGuid; } set { cachedEquipGuid = value; } }
	
	public override string namef {
		get {
			return "GemPlanWindow";
		}
	}
	
	public static void Reset() {
		filterIndex = 0;
		currentItem = null;
	}
	
	private void InitUIEvents() {
		//背包有新物品到来的事件　
		BagData.instance.onNewItemjoin.Add(new BagData.ItemNotify(OnNewItemJoin));
		
		btnEquip.onClick = OpEquipGem;
		
		btnUpgrade.onClick = OpUpgradeGem;
		
		//右上辺关闭按钮
		btnPopClose.onClick = BtnPopClose_Click;
		
		bagSlots.onSelected = OnBagSlotSelected;
		
		bagSlots.onClick = OnBagSlotClick;
	}
	
	protected override void Start() {
		base.Start();
		
		//宝石总数量发生改变时的消息
		BagData.instance.onItemCountChanged.Add(new BagData.ItemCountNotify(onItemCountChanged));
		
		//初始化UI点击事件
		InitUIEvents();
		
		InitGemInfo();
	}
	

  public void InitGemInfo() {
	  // A missing or empty value leaves the window without a target and skips Reload.
	  string str = UIStat.instance.GetValue<string>("GemPlanWindow.GemInfo");
	  if(!string.IsNullOrEmpty(str)){
		  
		  JToken var = (JToken)JsonConvert.DeserializeObject(str);
		  string t= var.Value<string>("UnequipID");
		  this.uninstalledSite = var.Value<int>("slot");
		  this.uninstalledColor = var.Value<int>("HoleColor");
		  this.itemUninstall = BagData.instance.FindEquipmentByUniqueID(t);
		  cachedEquipGuid = t;
		  this.Reload();
		  }
  }
	
	/// <summary>
	/// Same parsing as InitGemInfo; whichever of the two runs last decides the equipment and the
	/// colour.
	/// </summary>
	protected override void OnRecievedMsg(string msg) {
		JToken var = (JToken)JsonConvert.DeserializeObject(msg);

		string text = var.Value<string>("UnequipID");
		this.uninstalledSite = var.Value<int>("slot");
		this.uninstalledColor = var.Value<int>("HoleColor");
		this.itemUninstall = BagData.instance.FindEquipmentByUniqueID(text);
		cachedEquipGuid =text;
      this.Reload();
	
	}
	
	private void AddItem(BagData.Item item) {
		BagSlotItem bagSlotItemRecy;
		
		// The key combines 1000 minus the level with the item ID, e.g. a level 3 gem gets 997, so
		// each gem kind and level has its own grid entry and a disabled entry can be found again.
		string key = MainToolkit.NameAs(new object[]{
				1000 - item.level,	
				item.itemInfo.itemID});

		// A disabled entry with this key is re-enabled as it is; only a newly created entry gets
		// its itemInfo set and its check box hidden.
		bagSlotItemRecy = bagSlots.GetDisableItem(key) as BagSlotItem;
	
		if(!bagSlotItemRecy){
			bagSlotItemRecy = bagSlots.AddItem(key) as BagSlotItem;
			bagSlotItemRecy.itemInfo = item;
			if(bagSlotItemRecy.checkBox.gameObject.activeSelf){
				bagSlotItemRecy.checkBox.gameObject.SetActive(false);
			}
		}else{
			bagSlots.EnableGridItem(key, bagSlotItemRecy);
		}
	}
	
	public void UpdateRightContent() {
		BagData.Item selectedItem = null;
		
		// Runs first because UpdateBtnStatus deactivates the whole window when nothing is
		// selected.
		UpdateBtnStatus();
		
		if (slotItem) {
			selectedItem = slotItem;
			
			UIParamsPool.local.Declare("enchant_quality", slotItem.equiptData.quality);
			
			name.text = slotItem.name + Strings.DefaultComplateStr(Strings.LookUpDictionary(240242, new string[0]), new object[0]);
			
			name.gameObject.SetActive(true);
			
			GHelper.setSprite(icon, selectedItem.itemInfo.sprite);
			
			icon.gameObject.SetActive(true);
			
			GHelper.setSprite(iconBkg, Formatter.ReflectItemBoxSpr(selectedItem));
			
			iconBkg.gameObject.SetActive(true);
			
			UpdateGemContent(selectedItem);
		}else{
			name.gameObject.SetActive(false);
			
			icon.gameObject.SetActive(false);
			
			iconBkg.gameObject.SetActive(false);
		}
	}
	
	private void UpdateGemContent(BagData.Item item) {
		if (!item) {
			return;
		}
		
		// A non-gem item returns before the panel is shown. A gem without a TableGem row returns
		// after the panel is shown but before any text is set.
		if (item.itemInfo.itemType != (int)GameDefines.ItemType.gem) {
			return;
		}
		
		compentTransform.gameObject.SetActive(true);
		
		ElviTix.TableUtility.TableGem gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(item.itemInfo.itemID);
		
		if (gem == null) {
			return;
		}
		
		gemName.gameObject.SetActive(true);
		
		gemLevel.gameObject.SetActive(true);
		
		if (gemName.gameObject.activeSelf && gemLevel.gameObject.activeSelf) {
			string gemNameString = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120327).content;
			
			gemName.text = gemNameString.ToString();
			
			// The required level is drawn in the first colour when the player meets it and in red
			// otherwise, e.g. a need of 30 at player level 29 shows red.
			if ((int)PlayerManager.GetInstance().Level >= gem.needLevel) {
				gemLevel.text = string.Format("[1fadd2]{0}",gem.needLevel.ToString());	
			}else{
				gemLevel.text = string.Format("[FF0000]{0}",gem.needLevel.ToString());
			}
		}
		
		UIParamsPool.local.Declare("itemNum", DataManager.instance.bag.CountItem(item.itemInfo.id));
		
		string bagNumberStr = MainToolkit.LookUpDictionary(240038);
		
		effectDescrip.text = Strings.DefaultComplateStr(bagNumberStr, new object[0]);
		
		equipWearDescrip.gameObject.SetActive(true);
		
		if (equipWearDescrip.gameObject.activeSelf) {
			string gemNameString2 = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(ShowGemColorContent(item.gemHoleColor)).content;
			
			equipWearDescrip.text = gemNameString2.ToString();
		}
		
		// Colour 4 gems show one rule line built from att[0] at grow level 1 and hide the per-part
		// rows; other gems show one row per equipment part.
		if (gem.color==4){
			gemWearDescrip.gameObject.SetActive(false);
			
			// Indexes all three arrays by characterWearIcon's length, so the icon and label arrays
			// must be at least that long.
			for (int i=0; i<characterWearIcon.Length; i++){
				equipAttributeIcon[i].gameObject.SetActive(false);
				
				equipAttributeDescrip[i].gameObject.SetActive(false);
				
				characterWearIcon[i].gameObject.SetActive(false);
			}
			
			equipWearicon.gameObject.SetActive(true);
			
			gemRuleDescrip.gameObject.SetActive(true);
			
			gemRuleDescrip.text = string.Format("[ff2850]{0}: +{1}",Strings.LookUpDictionary(gem.att[0], new string[0]),Formatter.FormatAttValue((com.elvitix.mo.message.HeroAttType)gem.att[0],ActorData.GetGrowAttributeValue((com.elvitix.mo.message.HeroAttType)gem.att[0],gem.gemBaseAttWithoutLv[0],1)));
			
			gemRuleIcon.gameObject.SetActive(true);
		}else{
			gemWearDescrip.gameObject.SetActive(true);
				
			if (gemWearDescrip.gameObject.activeSelf) {
				string gemName2 =ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120329).content;
					 
				gemWearDescrip.text = gemName2.ToString();
			}
				
			for (int j = 0; j < equipAttributeDescrip.Length; j++) {
				characterWearIcon[j].gameObject.SetActive(true);
					
				equipAttributeDescrip[j].gameObject.SetActive(true);
			}
					
			equipWearicon.gameObject.SetActive(false);
					
			gemRuleDescrip.gameObject.SetActive(false);
					
			gemRuleIcon.gameObject.SetActive(false);
					
			// Row k describes part k + 1. The row that matches the target equipment's part gets
			// the first colour and its icon, e.g. part 2 highlights row 1, and the other rows use
			// the second colour. gem.att and gemBaseAttWithoutLv need one entry per row.
			for(int k=0;k<equipAttributeDescrip.Length; k++){
				if((int)itemUninstall.equiptData.part == k + 1){
					equipAttributeIcon[k].gameObject.SetActive(true);
					equipAttributeDescrip[k].text = string.Format("[ff2850]{0}: +{1}",
					Strings.LookUpDictionary(gem.att[k], new string[0]),
					Formatter.FormatAttValue(
							(com.elvitix.mo.message.HeroAttType)gem.att[k],
							ActorData.GetGrowAttributeValue(
							(com.elvitix.mo.message.HeroAttType)gem.att[k],
							gem.gemBaseAttWithoutLv[k],k+1)));
				}else{
					equipAttributeIcon[k].gameObject.SetActive(false);
					equipAttributeDescrip[k].text = string.Format("[849efe]{0}: +{1}",
							Strings.LookUpDictionary(gem.att[k], new string[0]),
							Formatter.FormatAttValue((com.elvitix.mo.message.HeroAttType)gem.att[k],
							ActorData.GetGrowAttributeValue(
							(com.elvitix.mo.message.HeroAttType)gem.att[k],
							 gem.gemBaseAttWithoutLv[k],k+1)));
				}
							
			}
		} 
	}
	
	/// <summary>
	/// Maps hole colours 1 to 5 to five consecutive dictionary entries; any other value falls back
	/// to a general entry.
	/// </summary>
	private int ShowGemColorContent(int colorType){
		switch(colorType){
			case 1:
				return 120557;
				case 2:
					return 120558;
					case 3:
						return 120559;case 4:
						return 120560;
						case 5:
							return 120561;
							default:
								return 120328;
	}
	}
	
	private void OnBagSlotClick(GameObject go) {
		AudioSystem.instance.play((int) AudioSystem.Type.SOUND_UI_CLICK, null, AudioSystem.SwitchType.Fade, null);
	}
	
	/// <summary>
	/// A negative index keeps the previous slotItem but still refreshes; a failed cast is logged
	/// and skips the refresh.
	/// </summary>
	public void OnBagSlotSelected(int index) {
		if (index >= 0) {
			try {
				slotItem = (bagSlots.selectItem as BagSlotItem).itemInfo;
		} catch (Exception e) {
			LogManager.GetInstance().LogException(null, e, LogManager.ModuleFilter.Default, null);
			return;
		}
	}
	
	UpdateRightContent();
	}
	
	private void UpdateBtnStatus() {
		if (slotItem == null) {
			// With nothing selected the window itself is hidden, not just its buttons.
			gameObject.SetActive(false);
			return;
		}
		
		bool flag = slotItem.equipable;
		btnEquip.isEnabled = flag;
		
		btnEquip.gameObject.SetActive(btnEquip.isEnabled);
		
		// Recentres the button row, because showing or hiding the equip button changes which of
		// its children are visible.
		CenterChildren cc = btnEquip.transform.parent.GetComponent<CenterChildren>();
		if (cc) {
			cc.reCenter();
		}
		
		ElviTix.TableUtility.TableGem gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(slotItem.itemInfo.itemID);
		
		if (gem == null) {
			return;
		}
		
		// A negative gemNextID disables upgrading, here and in OpUpgradeGem. Without a TableGem
		// row the upgrade button keeps its last state.
		if (gem.gemNextID < 0) {
			btnUpgrade.isEnabled = false;
		}else{
			btnUpgrade.isEnabled = true;
		}
	}
	
	private void OnNewItemJoin(BagData.Item item) {
		if (item.isNew) {
			updateFlag = true;
		}
	}
	
	public void Reload() {
		// Queries the bag afresh on each call, filtered to the stored hole colour.
		GemFilter gemFilter = new GemFilter(uninstalledColor);
		
		List<BagData.Item> result = new List<BagData.Item>();
		
		result = BagData.instance.SumItems(gemFilter);
		
		gemsColorList = result;
		
		bagSlots.Clear();

		foreach (BagData.Item current in gemsColorList) {
			this.AddItem(current);
		}
		
		bagSlots.Reposition(false, new GridSupport.DefaultCompare(), false, false);
		
		bagSlots.Select(SelectIndex());
	}
	
	protected override void Update() {
		if (updateFlag) {
			Reload();
		}
		
		updateFlag = false;
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		
		BagData.instance.onItemCountChanged.Remove(new BagData.ItemCountNotify(onItemCountChanged));
	}
	
	/// <summary>
	/// Returns the first active slot whose gem the player's level allows, or 0 when none qualifies,
	/// e.g. slots needing levels 40 and 20 at player level 30 give 1.
	/// </summary>
	private int SelectIndex() {
		int index = 0;
		
		ElviTix.TableUtility.TableGem gem = null;
		
		for (int i = 0; i < bagSlots.size; i++) {
			BagSlotItem slotItem = bagSlots.GetActiveItem(i) as BagSlotItem;
			
			if (null != slotItem) {
				gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(slotItem.itemInfo.itemInfo.id);
				
				if (gem.needLevel <= (int)PlayerManager.GetInstance().Level) {
					index = i;
					break;
				}
			}
		}
		
		return index;
	}
	
	//镶嵌宝石
	private void OpEquipGem(GameObject go) {
		if (slotItem) {
			if (!slotItem.equipable) {
				return;
			}
			
			// Both start at -1, so when no hole matches, GEMINDEXHOLE is left untouched.
			int holeColor = -1;
			
			int gemConfigIndex = -1;
			
			ElviTix.TableUtility.TableGem gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(slotItem.itemInfo.itemID);

			if(gem == null)
			{
				return;
			}

			holeColor = gem.color;

			// The level check runs before any packet is built, so a player below the required
			// level only gets the SMT_LowLevel message.
			if((int)PlayerManager.GetInstance().Level < gem.needLevel){
				MsgCenter.ShowMessageIgnoreSame((int)com.elvitix.mo.message.SubMsgType.SMT_LowLevel, new string[0]);
				return;
			}

			com.elvitix.mo.message.CSGemMount packet = (com.elvitix.mo.message.CSGemMount)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGemMount);

			packet.eqpGuid = itemUninstall.equiptData.guid;
			packet.jewelID= slotItem.itemInfo.itemID;
			packet.equipGuid = 0;

			ElviTix.TableUtility.AffixModel affixModel = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.AffixModel>(itemUninstall.itemInfo.itemID);

			int j;

			if(affixModel != null)
			{
				// The loop does not stop at a match, so the last hole with the gem's colour wins,
				// e.g. holes [1, 3, 1] with colour 1 give index 2.
				for (j = 0; j < affixModel.gemHole.Length; j++) {
					if (holeColor == affixModel.gemHole[j]) {
						gemConfigIndex = j;
					}
				}
			}

			// A null affixModel leaves gemConfigIndex at -1, so the left test fails before gemHole
			// is read.
			if (gemConfigIndex >= 0 && gemConfigIndex < affixModel.gemHole.Length) {
				UIStat.instance.SetValue<int>("GEMINDEXHOLE", gemConfigIndex);
			}

			// The reply goes to OnEquipGemOver, which goes back only when the result code is 0.
			MainToolkit.net.Request(packet, com.elvitix.mo.message.MessageID.SCGemMount, new MainToolkit.RecieveNetMsgBrodcast(OnEquipGemOver));
		}
	}
	
	//宝石镶嵌完成
	private void OnEquipGemOver(int result, object result2) {
		if (result == 0) {
			WindowActor.manager.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
		}
	}

//宝石升级	
private void OpUpgradeGem(GameObject go){
	if(!slotItem.equipable){
		return;
	}
	
	ElviTix.TableUtility.TableGem gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(slotItem.itemInfo.itemID);
	
	if(gem == null){
		return;
	}
	
	if(gem.gemNextID < 0){
		return;
	}
	
	UpGradeWindow.cachedSelectSite = string.Empty;
	
	WindowActor.manager.JumpToWindow("UpGradeGemWindow",WindowActor.JumpType.forward,null,null);
}

private void BtnPopClose_Click(GameObject go){
	// cachedEquipGuid is cleared on this close path only; the path taken after a successful mount
	// goes back without clearing it.
	cachedEquipGuid = string.Empty;
	
	WindowActor.manager.JumpToWindow(null, WindowActor.JumpType.forback,null,null);
}

private void onItemCountChanged(int itemId, int Num){
	int curGem = -1;
	
	// Count changes of items without a TableGem row are ignored; any gem triggers an immediate
	// Reload.
	ElviTix.TableUtility.TableGem gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(itemId);
	
	if (gem != null) {
		curGem = itemId;
		}
		if(curGem == -1){
			return;
			}
	
	Reload();
	}
}
