/*
 * Shows one hero's planned equipment, read from that hero's EquipPlan table row, as a paged grid
 * of group titles and items, with a detail panel and action buttons for the selected item.
 * OnRecievedMsg parses the hero id, loads hero and plan, and calls Reload, which runs the
 * LoadEquipments coroutine to build PlanItemData entries for four pages, fill the grid, compute
 * per-page collection rates and pick a page. Selecting a slot goes through OnBagSlotSelected to
 * UpdateRightContent and UpdateRightBtnStatus. Equipping writes into the equipments array and
 * sends a CSChangeEquip request. The Memory struct is saved to UIStat on destroy unless the window
 * was closed or an equip succeeded, and Start restores it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.debug;
using com.u3d.bases.ui;
using com.u3d.bases.localization;
using com.u3d.bases.display.character;
using ElviTix;
using ElviTix.Common;
using ElviTix.Timeline;
using ElviTix.Timeline.Mind;
using ElviTix.LActor;
using ElviTix.Compatible;
using ElviTix.Transactions;
using ElviTix.Timeline.Skill;
using ElviTix.CLib;
using ElviTix.Converters;
using ElviTix.TableUtility;
using ElviTix.Persistence;
using Module.Log;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

public class EquipPlanWindow:WindowActor
{
	public const string NAME = "EquipPlanWindow";
	public override string qmi { get { return NAME; } }
	ActorData hero;
	ElviTix.TableUtility.EquipPlan plan;
	
	public RealTimeGrid m_Grid;
	public UIToggle[] m_TabToggles;
	public ButtonAgent m_BtnLeadPath;
	public ButtonAgent m_BtnEquip;
	public ButtonAgent m_BtnDetail;
	public ButtonAgent m_BtnCompose,m_BtnSkill,m_BtnSynthesis;
	
	public UILabel m_ItemName;
	public UISprite m_ItemIcon;
	public UISprite m_ItemQuality;
	
	public Transform m_EquipRoot;
	public UILabel m_EquipAtt1Name;
	public UILabel m_EquipAtt1Value;
	public UILabel m_EquipAtt2Name;
	public UILabel m_EquipAtt2Value;
	public UILabel[] m_EquipAttOther;
	public UILabel m_EquipLevel;
	public UILabel m_EquipType;
	public UISprite m_EquipJob;
	public ButtonAgent m_EquipSkill;
	public ButtonAgent m_EquipSuit;
	public GameObject m_EffectRoot1;
	public GameObject m_EffectRoot2;
	public UILabel m_EquipForce;
	public UILabel m_TxtCollectingRate;
	
	public UISprite m_SprSkillIcon;
	public UILabel m_TxtSkillName;
	public UILabel m_TxtSkillDetail;
	
	/// <summary>
	/// Dictionary ids for the title and content text of the three detail popups opened by
	/// BtnDetail_Click, EquipSkill_Click and EquipSuit_Click.
	/// </summary>
	int detailTitleId = 240024;
	int detailContentId = 240027;
	int skillTitleId = 240022;
	int skillContentId = 240025;
	int suitTitleId = 240023;
	int suitContentId = 240026;
	
	/// <summary>
	/// Starts at -1 so that the first tab change after loading always counts as a new page in
	/// OnTabPageStatChange.
	/// </summary>
	int currentPage = -1;
	BagData.Item selectedItem;
	int selectedIndex;
	/// <summary>
	/// Set true only at the end of the first completed LoadEquipments and never reset in this
	/// class; tab events are ignored until then.
	/// </summary>
	bool loaded = false;
	/// <summary>
	/// needReload is raised by OnNewItemJoin and consumed in Update; loading makes a second
	/// LoadEquipments call return at once while one is running.
	/// </summary>
	bool needReload, loading;
	/// <summary>
	/// Indexed by equipBodyType-1. ChangeEquipment compares only its first three entries with the
	/// hero's worn equipment.
	/// </summary>
	BagData.Item[] equipments;
	/// <summary>
	/// One rate per page, owned items divided by planned items, filled by LoadEquipments and shown
	/// by SelectPage.
	/// </summary>
	float[] collectRates;
	
	protected override void Start()
	{
		base.Start();
		EffectManager.Instance.play(1026,null,m_EffectRoot1);
		EffectManager.Instance.play(1026,null,m_EffectRoot2);
		InitUIEvents();
		
		
		// Reopening after a saved Memory replays the stored hero message. restoreMemory makes
		// LoadEquipments restore the page and selection instead of starting on page 0.
		if(UIStat.Instance.HasValue<Memory>("EquipPlanWindow.Memory"))
		{
			restoreMemory=true;
			memory = UIStat.Instance.GetValue<Memory>("EquipPlanWindow.Memory");
			OnRecievedMsg(memory.heroMsg);
		}
		// Skipped when no memory is stored; the hero then arrives through a later OnRecievedMsg.
		wndMgr.KeepLastWinTraceInSequence(qmi);
	}
	
	/// <summary>
	/// Window state stored under "EquipPlanWindow.Memory": the raw hero message, the page, the grid
	/// index and the DropID of the selected item.
	/// </summary>
	public struct Memory
	{
		public string heroMsg;
		public int page;
		public int selectedIndex;
		public int selectedItemId;
	}
	Memory memory;
	bool restoreMemory;
	
	/// <summary>
	/// Orders entries by sortIndex, so page comes first, then group, then index; a group's title
	/// (index 0) sorts before its items. Page and group values small enough to stay below bit 31
	/// keep the subtraction from overflowing.
	/// </summary>
	public class ItemCompare:IComparer<PlanItemData>
	{
		public int Compare(PlanItemData x, PlanItemData y)
		{
			return x.sortIndex-y.sortIndex;
		}
	}
	
	/// <summary>
	/// Title entries have a null item and fail the item check, so only planned item entries can
	/// match itemId.
	/// </summary>
	bool HasEquipPlaned(int itemId)
	{
		for(int i=planItems.Count-1;i>=0;--i)
		{
			var data = planItems[i];
			if(data.item && data.item.dataBase.DropID==itemId)
			{
				return true;
			}
		}
		return false;
	}
	
	protected override void OnRecievedMsg(string msg)
	{
		// Stored before parsing, so even a message that fails to parse is what Memory replays next
		// time.
		memory.heroMsg = msg;
		int heroId;
		if(!int.TryParse(msg, out heroId))
		{
			return;
		}
		// Declared as the "heroid" parameter for text templates and other windows that read
		// UIParamsPool.
		UIParamsPool.Instance.Declare("heroid",heroId);
		hero = HeroManager.GetInstance().GetUnlockedActor(heroId);
		plan = TableManager.GetInstance().GetData<EquipPlan>(heroId);
		
		// Without an unlocked hero or a plan row nothing can be shown, so the window jumps back
		// instead of loading.
		if (hero == null || plan == null)
		{
			wndMgr.JumpToWindow(null,JumpType.forback,this);
			return;
		}
		equipments = hero.SnapEquipmentSlots;
		
		// Takes the ENDSKILL entry of the hero's first skill group for the skill icon, name and
		// description at the top.
		var skill = hero.GetSkillInfo[0][SkillManager.ENDSKILL];
		
		GHelper.setSprite(m_SprSkillIcon, skill.mSkillData.iconNum);
		m_TxtSkillName.text = MainToolkit.LookUpDictionary(skill.mSkillData.nameId);
		m_TxtSkillDetail.text = Strings.LookUpDictionary(skill.mSkillData.descId);
		
		Reload();
	}
	
	void InitUIEvents()
	{
		// Runs before any item is selected, so every action button starts hidden except the
		// lead-path one, which is non-interactive.
		UpdateRightBtnStatus();
		
		// Removed again in OnDestroy; until then every item added to the bag passes through
		// OnNewItemJoin.
		BagData.Instance.NotifyAddItems.Add(OnNewItemJoin);
		
		m_BtnLeadPath.onClick = BtnLeadPath_Click;
		m_BtnDetail.onClick = BtnDetail_Click;
		m_BtnEquip.onClick = BtnEquip_Click;
		
		m_EquipSkill.onClick = EquipSkill_Click;
		m_EquipSuit.onClick = EquipSuit_Click;
		m_BtnCompose.onClick = BtnCompose_Click;
		m_BtnSkill.onClick = BtnFinalSkill_Click;
		m_BtnSynthesis.onClick = BtnSynthesis_Click;
		
		m_Grid.SelectChanged = OnBagSlotSelected;
		// Scrolling, selection and the tab colliders stay off until LoadEquipments finishes, so
		// the grid isn't used half-filled.
		m_Grid.content.scrollView.enabled=false;
		m_Grid.m_EnableSelect = false;
		for(int i=0;i<m_TabToggles.Length;++i)
		{
			if(m_TabToggles[i])
			{
				m_TabToggles[i].onChange.Clear();
				// The delegate is bound by method name, so renaming OnTabPageStatChange breaks tab
				// switching without a compile error.
				m_TabToggles[i].onChange.Add(new EventDelegate(this,"OnTabPageStatChange"));
				m_TabToggles[i].collider.enabled = false;
			}
		}
		// stepFilter limits the grid to the current page, and ItemCompare keeps each page in group
		// and index order.
		m_Grid.SetFilter(stepFilter);
		m_Grid.SetSortCompare<PlanItemData>(new ItemCompare());
	}
	
	IEnumerator LoadEquipments()
	{
		if(loading)
		{
			yield break;
		}
		loading = true;
		
		// A static flag turned off for every ButtonAgent while loading; it is turned back on near
		// the end of this coroutine.
		ButtonAgent.mTouchEnterAllow = false;
		m_Grid.Clear();
		planItems.Clear();
		
		// Waits one frame after clearing so the grid has dropped its old entries before new ones
		// are added.
		yield return new WaitForEndOfFrame();
		
		EquipFilter filter = new EquipFilter();
		GeneralCompare<BagData.Item> compare = new GeneralCompare<BagData.Item>();
		compare.Comparer = new BagItemCompare();
		
		// The array position becomes the page number: YuanliGeneral is page 0, GroupA 1, GroupB 2
		// and MasterECls 3, matching the tab order in m_TabToggles.
		JArray[] eqp = new JArray[]{plan.YuanliGeneral,plan.GroupA,plan.GroupB,plan.MasterECls};
		collectRates = new float[eqp.Length];
		for(int page=0;page<eqp.Length;++page)
		{
			JArray groups = eqp[page];
			int groupCount = groups.Count;
			int ownedCount = 0;
			int totalCount = 0;
			for(int groupIndex=0;groupIndex<groupCount;++groupIndex)
			{
				JToken groupToken= groups.GetItem(groupIndex);
				PlanItemData[] datas =PlanItemData.GetDatas(page,groupIndex,groupToken,ref ownedCount,filter,compare);
				if(datas!=null)
				{
					planItems.AddRange(datas);
					// Length-1 leaves out the group's title entry. A group with three ids yields
					// four entries and adds 3 to totalCount.
					totalCount+=datas.Length-1;
				}
			}
			// With 2 of 5 owned the rate is 0.4, shown as "40%". A page with no items gets 0
			// instead of dividing by zero.
			collectRates[page] = totalCount<=0?0: ownedCount / (float)totalCount;
		}
		
		yield return null;
		
		// If several entries share memory.selectedItemId, the last one in page and group order
		// becomes selectedItem.
		foreach(PlanItemData item in planItems)
		{
			AddItem(item);
			if(item.item && item.item.dataBase.DropID==memory.selectedItemId )
			{
				selectedItem=item.item;
			}
		}
		
		if(restoreMemory)
		{
			UpdateRightContent();
			// Index 0 is held off, as it is with SelectPage's default of 1. On every page the
			// lowest sortIndex is a group title, whose index part is 0.
			SelectPage(memory.page,Mathf.Max(1,memory.selectedIndex));
			m_Grid.SpringItemToVisible(memory.selectedIndex);
		}
		else
		{
			SelectPage(0);
		}
		
		// Input is turned back on only after the grid reports it is initialised.
		while(!m_Grid.IsInited)
		{
			yield return null;
		}
		
		m_Grid.content.scrollView.enabled = true;
		m_Grid.m_EnableSelect = true;
		m_Grid.TryFillGridVertical(true);
		loaded = true;
		ButtonAgent.mTouchEnterAllow=true;
		for(int i=0;i<m_TabToggles.Length;++i)
		{
			if(m_TabToggles[i])
			{
				m_TabToggles[i].collider.enabled = true;
			}
		}
		loading=false;
	}
	
	/// <summary>
	/// Holds every title and item entry of all pages in build order; the grid shows them through
	/// stepFilter and HasEquipPlaned searches them.
	/// </summary>
	List<PlanItemData> planItems=new List<PlanItemData>();
	void AddItem(PlanItemData data)
	{
		if(data.isTitle)
		{
			// Keys are the sortIndex in hex. Page 1, group 2, index 3 gives (1<<26)|(2<<16)|3 =
			// 0x4020003, so the key is "item_0x4020003".
			m_Grid.AddItem("title_0x"+data.sortIndex.ToString("x"),data,data.sortIndex,SetItemData,ClearItemData,1,false);
		}
		else
		{
			m_Grid.AddItem("item_0x"+data.sortIndex.ToString("x"),data,data.sortIndex,SetItemData,ClearItemData,0,true);
		}
	}
	
	void SetItemData(uint id,int index,GridItem gridItem,object userData,bool visible)
	{
		PlanItemData data = (PlanItemData)userData;
		// Title rows show the group title plus its detail lines through a TextSwitch; item rows
		// are filled as bag slots by the overload below.
		if(data.isTitle)
		{
			TextSwitch textSwitch =gridItem.GetComponentInChildren<TextSwitch>();
			if(textSwitch)
			{
				textSwitch.ChangeTexts(data.GetDetails(true));
			}
		}
		else
		{
			SetItemData(gridItem,data.item);
		}
	}
	
	void SetItemData(GridItem gridItem,BagData.Item item)
	{
		BagSlotItem slot = gridItem as BagSlotItem;
		if(!slot)
		{
			return;
		}
		// Every item entry has a non-null item, because the PlanItemData constructor makes a
		// placeholder when the bag has none.
		slot.ItemData = item;
		slot.IsItemSlot = true;
		slot.IsLockSlot = false;
		ActorData owner = item.EquipOwner;
		if(owner!=null && owner!=hero)
		{
			// Items that another hero wears are drawn at 0.6 through m_ItemIcon.alpha.
			slot.m_ItemIcon.alpha = 0.6f;
		}
	}

	void ClearItemData(uint id,int index,GridItem gridItem,object userData,bool visible)
	{
		BagData.Item item = userData as BagData.Item;
		if(item)
		{
			item.NotifyRemoved = null;
			item.NotifyChanged = null;
		}
	}
	
	
	public void UpdateRightContent()
	{
		BagData.Item initialItem = null;
		// Buttons are refreshed first, so they match selectedItem even when nothing is selected
		// and the panel is hidden.
		UpdateRightBtnStatus();
		if(selectedItem)
		{
			initialItem = selectedItem;
			UIParamsPool.Instance.Declare("enchant_quality", selectedItem.equipAttribute.quality);
			// The suffix text is completed with the parameters in UIParamsPool, including the
			// "enchant_quality" value declared just above.
			m_ItemName.text = (selectedItem.itemName + Strings.DefaultComplateStr(Strings.LookUpDictionary(240242)));
			m_ItemName.gameObject.SetActive(true);
			GHelper.setSprite(m_ItemIcon,initialItem.dataBase.icon);
			// The icon is drawn black only when isEquip is set and isHasQuench is not. Otherwise it is white.
			m_ItemIcon.color = (!initialItem.isEquip||initialItem.isHasQuench)?Color.white:Color.black;
			m_ItemIcon.gameObject.SetActive(true);
			GHelper.setSprite(m_ItemQuality,Formatter.ReflectItemBoxSpr(initialItem));
			m_ItemQuality.gameObject.SetActive(true);
			
			UpdateEquipContent(initialItem);
		}
		else
		{
			m_ItemName.gameObject.SetActive(false);
			m_ItemIcon.gameObject.SetActive(false);
			m_ItemQuality.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// An item already worn by this hero can't be equipped again. One worn by another hero passes,
	/// and BtnEquip_Click asks for confirmation.
	/// </summary>
	bool CanEquip(BagData.Item item)
	{
		return item!=null && item.EquipOwner!=hero && item.isHasQuench;
	}
	void UpdateEquipContent(BagData.Item item)
	{
		if(!item)
		{
			return;
		}
		ActorData owner = item.EquipOwner;
		BagData.Item data = item;
		m_EquipSkill.gameObject.SetActive(data.m_ExclusiveSkill);
		m_EquipSkill.Title = "[u]"+data.m_ExclusiveSkillName;
		m_EquipSuit.gameObject.SetActive(data.m_ChildSuit);
		// Refine level and force are shown only for items with isHasQuench set; otherwise both
		// labels stay hidden and keep their old text.
		m_EquipLevel.gameObject.SetActive(data.isHasQuench);
		m_EquipForce.gameObject.SetActive(data.isHasQuench);
		if(m_EquipLevel.gameObject.activeSelf)
		{
			m_EquipLevel.text = Strings.LookUpDictionary(240272)+data.equipAttribute.refineLevel;
			string forceTemplate =Strings.LookUpDictionary(240265);
			UIParamsPool.Instance.Declare("equipForce",Mathf.RoundToInt(HeroToolkit.EquipForce(data)));
			m_EquipForce.text = Strings.DefaultComplateStr(forceTemplate);
		}
		GHelper.setSprite(m_EquipJob,Formatter.ReflectJobIconSpr(data.equipAttribute.equipJob));
		
		// Declared empty when nobody wears the item, so the type template never shows a stale
		// wearer name from an earlier selection.
		if(owner==null)
		{
			UIParamsPool.Instance.Declare("equiperName",string.Empty);
		}
		else
		{
			UIParamsPool.Instance.Declare("equiperName",owner.mStrName);
		}
		UIParamsPool.Instance.Declare("bodyType",(int)data.equipAttribute.equipBodyType);
		m_EquipType.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240037));
		
		GetEquipAttrs(data);
	}
	
	void GetEquipAttrs(BagData.Item item)
	{
		// Attribute rows are filled only when dataBase.ITEM_TYPE equals 1 and an AffixModel row exists for the
		// item id.
		if(item.dataBase.ITEM_TYPE != 1)
		{
			return;
		}
		AffixModel model1 = TableManager.GetInstance().GetDataByKey(typeof(AffixModel),item.dataBase.DropID) as AffixModel;
		if(model1==null)
		{
			return;
		}
		bool hasAtt1 = false;
		bool hasAtt2 = false;
		BagData.EquipAttribute eqta = item.equipAttribute;
		// Only the first two values in attributeBases are shown, in dictionary enumeration order,
		// named from single_att and _attrelt0; any further values are skipped.
		foreach(var att in eqta.attributeBases.Values)
		{
			if(!hasAtt1)
			{
				hasAtt1 = true;
				m_EquipAtt1Name.text =Strings.LookUpDictionary(model1.single_att);
				m_EquipAtt1Value.text = Formatter.FormatAttValue(att.valueType,(float)att.value);
				m_EquipAtt1Value.color = Formatter.AttColor(1f);
			}
			else if(!hasAtt2)
			{
				hasAtt2=true;
				m_EquipAtt2Name.text =Strings.LookUpDictionary(model1._attrelt0);
				m_EquipAtt2Value.text = Formatter.FormatAttValue(att.valueType,(float)att.value);
				m_EquipAtt2Value.color = Formatter.AttColor(1f);
			}
		}
		// Quench attributes are spread over the m_EquipAttOther labels in turn. With three labels
		// and four attributes, label 0 gets the first and fourth lines.
		var data = new string[m_EquipAttOther.Length];
		int data_index =0;
		if(data.Length>0)
		{
			foreach(var att in item.equipAttribute.attributesQuench.Values)
			{
				data[(data_index++)%data.Length]+=string.Format("{0}:{1}\n",Strings.LookUpDictionary((int)att.valueType),Formatter.FormatAttValueWithColor(att.valueType,(float)att.value,1f));
			}
			// Items without isHasQuench get one extra dictionary note in the next label. Items
			// with it have every label, even an empty one, wrapped in a color tag closed by "[-]".
			if(!item.isHasQuench)
			{
				string txt = Strings.LookUpDictionary(240142);
				data[(data_index++)%data.Length]+=txt+"\n";
			}
			else
			{
				for(int i=0;i<data.Length;++i)
				{
					data[i]=Formatter.AttColorHX(0)+data[i]+"[-]";
				}
			}
		}
		for(int i=0;i<data.Length;++i)
		{
			if(m_EquipAttOther[i])
			{
				m_EquipAttOther[i].text = data[i]==null?string.Empty:data[i];
			}
		}
		
		// A missing base attribute row still shows its name from the AffixModel, with the value
		// formatted as 0.
		if(!hasAtt1)
		{
			m_EquipAtt1Name.text = Strings.LookUpDictionary(model1.single_att);
			m_EquipAtt1Value.text = Formatter.FormatHeroAttrAuto(model1.single_att,"value0",0f);
		}
		if(!hasAtt2)
		{
			m_EquipAtt2Name.text = Strings.LookUpDictionary(model1._attrelt0);
			m_EquipAtt2Value.text = Formatter.FormatHeroAttrAuto(model1._attrelt0,"value0",0f);
		}
	}
	
	public void OnBagSlotSelected(int index)
	{
		// A negative index keeps the previous selection but still saves the index and refreshes
		// the panel.
		if(index>=0)
		{
			selectedIndex = index;
			try
			{
				// m_Grid.selectData is cast to PlanItemData. If this fails, the error is logged and the
				// selection is left as it was.
				selectedItem = ((PlanItemData)m_Grid.selectData).item;
				memory.selectedItemId = selectedItem.dataBase.DropID;
			}
			catch(Exception e)
			{
				LogManager.GetInstance().LogException(null, e);
				return;
			}
		}
		memory.selectedIndex = selectedIndex;
		UpdateRightContent();
	}
	
	void OnTabPageStatChange()
	{
		if(!loaded)
		{
			return;
		}
		
		int page = -1;
		for(int i=0;i<m_TabToggles.Length;++i)
		{
			// Takes the first toggle that is on and whose parent object is active; hidden tabs
			// can't select a page.
			if(m_TabToggles[i] && m_TabToggles[i].value && m_TabToggles[i].transform.parent.gameObject.activeSelf)
			{
				page=i;
				break;
			}
		}
		if(page>=0 && page!=currentPage)
		{
			SelectPage(page);
		}
	}
	
	void SelectPage(int page,int selectIndex=1)
	{
		// currentPage is set before the toggle is changed below, so the OnTabPageStatChange call
		// that the change triggers sees no new page and does not recurse.
		currentPage = page;
		memory.page = page;
		UIParamsPool.Instance.Declare("page",page);
		stepFilter.Page = page;
		// Reposition applies the new stepFilter.Page to the grid.
		m_Grid.Reposition(true);
		if(m_TabToggles[page] && !m_TabToggles[page].value)
		{
			m_TabToggles[page].value = true;
		}
		// Selection is deferred to the grid instead of calling OnBagSlotSelected directly.
		m_Grid.SelectLater(selectIndex);
		
		// Falls back to 0 when no rates exist yet or the page is past the array, for example
		// before the first load.
		float rate = collectRates==null||page>=collectRates.Length?0:collectRates[page];
		string txt = Strings.LookUpDictionary(240266);
		UIParamsPool.Instance.Declare("collectRate",rate.ToString("0%"));
		m_TxtCollectingRate.text = Strings.DefaultComplateStr(txt);
	}
	
	void BtnLeadPath_Click(GameObject go)
	{
		if(!selectedItem)
		{
			return;
		}
		// When the bag lacks the recipe's ingredient, the ingredient's acquisition paths are
		// listed first and the item's own paths after them.
		var composeRecipe = HeroToolkit.ComposeEquip(selectedItem);
		int ingredientId = 0;
		int haveCount = 0;
		int needCount = 0;
		if(composeRecipe!=null)
		{
			ingredientId = composeRecipe.Column1;
			haveCount = BagData.Instance.CountItem(ingredientId);
			// Only the first entry of Column2 is used as the needed ingredient count.
			needCount = composeRecipe.Column2[0];
		}
		
		ItemPathWindow.SrcInfo src;
		var paths = new List<ItemPathWindow.LeadPathExecutor>();
		
		int[] helpers;
		HashSet<int> bothasharray =new HashSet<int>();
		// Ingredient paths are skipped when there is no recipe or the bag already holds enough;
		// with 3 owned and 5 needed they are added.
		if(composeRecipe!=null && haveCount<needCount)
		{
			src = new ItemPathWindow.SrcInfo(new BagData.Item(ingredientId),haveCount,needCount,selectedItem.itemName);
			if(Strings.ParseArray(src.item.propertyShow,out helpers))
			{
				for(int i=0;i<helpers.Length;++i)
				{
					var executor = new ItemPathWindow.LeadPathExecutor(helpers[i],src);
					if(!executor.valid)
					{
						continue;
					}
					// Paths are deduplicated on action in the high 16 bits and the executor's targetId in
					// the low bits. The ingredient paths added first take precedence.
					if(bothasharray.Add(((int)executor.mActionType<<16)|executor.targetId))
					{
						paths.Add(executor);
					}
				}
			}
		}
		
		if(Strings.ParseArray(selectedItem.dataBase.propertyShow,out helpers))
		{
			src = new ItemPathWindow.SrcInfo(selectedItem);
			for(int i=0;i<helpers.Length;++i)
			{
				var executor = new ItemPathWindow.LeadPathExecutor(helpers[i],src);
				if(!executor.valid)
				{
					continue;
				}
				// The item's own paths leave out equip_lvup and compose actions; only the
				// ingredient's paths can offer them.
				if(executor.mActionType == ItemPathWindow.PathAction.equip_lvup)
				{
					continue;
				}
				if(executor.mActionType == ItemPathWindow.PathAction.compose)
				{
					continue;
				}
				// For action 3 and target 1001 the key is (3<<16)|1001 = 197609, so a repeat of
				// that action and target is dropped.
				if(bothasharray.Add(((int)executor.mActionType<<16)|executor.targetId))
				{
					paths.Add(executor);
				}
			}
		}

		ItemPathWindow.ShowPath(paths,JumpType.forward);
	}
	
	void BtnDetail_Click(GameObject go)
	{
		if(!selectedItem)
		{
			return;
		}
		// No suit opens the skill popup, a suit without an exclusive skill opens the suit popup,
		// and an item with both gets one combined popup.
		if(!selectedItem.m_ChildSuit)
		{
			EquipSkill_Click(m_EquipSkill.gameObject);
		}
		else if(!selectedItem.m_ExclusiveSkill)
		{
			EquipSuit_Click(m_EquipSuit.gameObject);
		}
		else
		{
			string tmp1 = MainToolkit.LookUpDictionary(detailTitleId);
			string tmp2 = MainToolkit.LookUpDictionary(detailContentId);
			
			// The pool is cleared so the combined template sees only the four parameters declared
			// below.
			UIParamsPool.Instance.Clear();
			
			UIParamsPool.Instance.Declare("SkillName",selectedItem.m_ExclusiveSkillName);
			UIParamsPool.Instance.Declare("SkillDetail",selectedItem.m_ExclusiveSkillDetail);
			string[] t_SuitEffect = selectedItem.m_ChildSuitDesc;
			// m_ChildSuitDesc is read at indexes 0 and 1 for the two-piece and three-piece texts,
			// so it needs at least two entries.
			UIParamsPool.Instance.Declare("Suit2",t_SuitEffect[0]);
			UIParamsPool.Instance.Declare("Suit3",t_SuitEffect[1]);
			
			tmp2 = Strings.DefaultComplateStr(tmp2);
			
			ItemDetailPopup.ShowItem(tmp1,tmp2,JumpType.popup);
		}
	}
	
	void BtnEquip_Click(GameObject go)
	{
		if(!selectedItem)
		{
			return;
		}
		if(CanEquip(selectedItem))
		{
			// Moving an item from another hero first shows message 94 with the item and both hero
			// names; ChangeEquipConfirm runs with its result.
			if(selectedItem.EquipOwner!=null && selectedItem.EquipOwner != hero)
			{
				UIParamsPool.Instance.Declare("equipName",selectedItem.itemName);
				UIParamsPool.Instance.Declare("srcHero",selectedItem.EquipOwner.mStrName);
				UIParamsPool.Instance.Declare("destHero",hero.mStrName);
				MsgCenter.ShowMessage(94, ChangeEquipConfirm);
			}
			else
			{
				ChangeEquipConfirm(1);
			}
		}
	}
	
	bool ChangeEquipConfirm(int result)
	{
		// Only result 1 continues. BtnEquip_Click calls this directly with 1 when no other hero
		// wears the item.
		if(result==1)
		{
			// The body-type value is 1-based and maps to equipments index equipBodyType-1. The item it
			// replaces is kept in changedItems too.
			BagData.Item tmp = equipments[(int)selectedItem.equipAttribute.equipBodyType-1];
			if(tmp && !changedItems.Contains(tmp))
			{
				changedItems.AddLast(tmp);
			}
			equipments[(int)selectedItem.equipAttribute.equipBodyType-1] = selectedItem;
			// Contains keeps each item in changedItems at most once, even after repeated equips.
			if(selectedItem && !changedItems.Contains(selectedItem))
			{
				changedItems.AddLast(selectedItem);
			}
			ChangeEquipment();
		}
		return false;
	}

	LinkedList<BagData.Item> changedItems = new LinkedList<BagData.Item>();
	void ChangeEquipment()
	{
		if(hero==null || equipments==null)
		{
			return;
		}
		bool changed=false;
		// A request is sent only when one of the three slots differs from what the hero wears now;
		// an unchanged set sends nothing.
		for(int i=0;i<3;++i)
		{
			if(equipments[i] != hero.EquipsInBody[i])
			{
				changed=true;
				break;
			}
		}
		if(changed)
		{
			var tmsg = PacketDistributed.CreatePacket(MessageID.CSChangeEquip) as CSChangeEquip;
			tmsg.HeroID = hero.mnHeroID;
			var tmp3 = MainToolkit.EquipmentsStr(equipments);
			// The three slot strings from EquipmentsStr are joined with commas in slot order.
			tmsg.Equip = string.Format("{0},{1},{2}",tmp3[0],tmp3[1],tmp3[2]);
			MainToolkit.Toolkit.Request(tmsg,MessageID.SCChangeEquipRet,ChangeEquipOver);
		}
	}
	
	void ChangeEquipOver(int code,object data)
	{
		// Only code 0 counts as success. Clearing saveMemory makes OnDestroy drop the stored
		// Memory, so reopening starts fresh.
		if(code==0)
		{
			saveMemory=false;
			restoreMemory=false;
			wndMgr.JumpToWindow(null,JumpType.forback,this);
		}
	}
	
	/// <summary>
	/// sortIndex packs page from bit 26 up, group in bits 16 to 25 and index in the low 16 bits,
	/// and is both the grid key and the sort order.
	/// </summary>
	public struct PlanItemData
	{
		public int sortIndex;
		public string titleText;
		public string[] details;
		public bool isTitle;
		public BagData.Item item;
		
		public PlanItemData(int page,int group, string title,string detailIds)
		{
			sortIndex = EncodeSortIndex(page,group,0);
			titleText = title;
			int[] temp;
			if(Strings.ParseArray(detailIds,out temp))
			{
				details = Strings.LookUpGroupDictionary(temp);
			}
			else
			{
				details = null;
			}
			isTitle = true;
			item = null;
		}
		
		/// <summary>
		/// Takes the bag's copies of itemId, filters and sorts them, and keeps the first. When none
		/// are left it makes a new Item(itemId), so item is never null here.
		/// </summary>
		public PlanItemData(int page,int group, int index,int itemId, Filter<BagData.Item> filter,IComparer<BagData.Item> compare)
		{
			sortIndex = EncodeSortIndex(page,group,index);
			titleText = null;
			details = null;
			isTitle = false;
			
			List<BagData.Item> tmp = BagData.Instance.GetItems(itemId);
			if(tmp!=null && tmp.Count>0 && filter!=null)
			{
				tmp = Filter<BagData.Item>.FilterTargets(tmp,filter);
			}
			if(tmp!=null && tmp.Count>0 && compare!=null)
			{
				tmp.Sort(compare);
			}
			if(tmp==null || tmp.Count==0)
			{
				item = new BagData.Item(itemId);
			}
			else
			{
				item = tmp[0];
			}
		}
		
		/// <summary>
		/// Undoes the shift in EncodeSortIndex; page 2 entries give 2 whatever their group and
		/// index.
		/// </summary>
		public int Page{get{return sortIndex>>26;}}
		
		public static int EncodeSortIndex(int page,int group,int index)
		{
			return (page<<26) | (group<<16) | index;
		}
		
		/// <summary>
		/// With a title, the result is the title followed by the detail lines. Without a title, or
		/// when withTitle is false, details is returned as it is, and it may be null.
		/// </summary>
		public string[] GetDetails(bool withTitle)
		{
			if(withTitle && !string.IsNullOrEmpty(titleText))
			{
				int tmp_l = 1;
				if(details!=null && details.Length>0)
				{
					tmp_l += details.Length;
				}
				string[] tmp = new string[tmp_l];
				tmp[0] = titleText;
				for(int i=1;i<tmp_l;++i)
				{
					tmp[i] = details[i-1];
				}
				return tmp;
			}
			return details;
		}
		
		/// <summary>
		/// Reads "eid" as the group's item ids, "gid" as the title's dictionary id and "did" as the
		/// detail ids. The result is the title followed by one entry per id, or null if "eid"
		/// yields nothing.
		/// </summary>
		public static PlanItemData[] GetDatas(int page,int group,JToken token,ref int ownedCount,Filter<BagData.Item> filter,IComparer<BagData.Item> compare)
		{
			int[] tmp;
			if(Strings.ParseArray(token.Value<string>("eid"),out tmp) && tmp.Length>0)
			{
				PlanItemData[] datas = new PlanItemData[tmp.Length+1];
				datas[0] = new PlanItemData(page,group,
				                            Strings.LookUpDictionary(token.Value<int>("gid")),
				                            token.Value<string>("did"));
				
				for(int i=0;i<tmp.Length;++i)
				{
					datas[i+1] = new PlanItemData(page,group,i+1,tmp[i],filter,compare);
					// ownedCount counts entries whose chosen item has isHasQuench set, accumulated
					// through ref across all groups of a page.
					if(datas[i+1].item.isHasQuench)
					{
						ownedCount=ownedCount+1;
					}
				}
				return datas;
			}
			return null;
		}
		
	}
	
	class StepFilter : Filter<object>
	{
		public StepFilter(string name):base(name)
		{
			isEnabled=true;
		}
		
		int page;
		public int Page
		{
			set{page=value;}
			get{return page;}
		}
		
		public override bool FilterTarget(object target)
		{
			// Every grid entry is a PlanItemData, so the cast holds for the items this window
			// adds.
			return ((PlanItemData)target).Page==Page;
		}
	}
	
	StepFilter stepFilter = new StepFilter("EquipFilter");
	
	/// <summary>
	/// Static so other code can drop the stored state without an open window.
	/// </summary>
	public static void ClearMemory()
	{
		UIStat.Instance.RemoveValueByName("EquipPlanWindow.Memory");
	}
	
	bool saveMemory=true;
	protected override bool OnCloseThisClick()
	{
		// Closing through the close button discards Memory in OnDestroy instead of saving it.
		saveMemory=false;
		return true;
	}
	
	protected override void Update()
	{
		if(needReload)
		{
			needReload=false;
			// A reload triggered by new bag items keeps the current page and selection through the
			// Memory path.
			restoreMemory = true;
			Reload();
		}
	}
	
	void Reload()
	{
		// StopCoroutine by name works because the coroutine is started by name. loading is reset
		// because the stopped run never reaches its own reset, and otherwise the new run would
		// return at once.
		if(loading)
		{
			StopCoroutine("LoadEquipments");
		}
		loading=false;
		StartCoroutine("LoadEquipments");
	}
	void OnNewItemJoin(BagData.Item item)
	{
		// Only items with isHasQuench whose id appears in the plan trigger a reload. It runs later
		// in Update, not inside the bag callback.
		if(item.isHasQuench && HasEquipPlaned(item.dataBase.DropID))
		{
			needReload=true;
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// saveMemory stays true unless the window was closed by its button or an equip succeeded.
		if(saveMemory)
		{
			UIStat.Instance.SetValue<Memory>("EquipPlanWindow.Memory",memory);
		}
		else
		{
			UIStat.Instance.RemoveValueByName("EquipPlanWindow.Memory");
		}
		
		BagData.Instance.NotifyAddItems.Remove(OnNewItemJoin);
	}
	
	void EquipSkill_Click(GameObject go)
	{
		BagData.Item tmp = selectedItem;
		if(!tmp)
		{
			return;
		}
		// When m_Synthesis is reached this way it may be null, so the check is repeated below.
		if(!tmp.isEquip)
		{
			tmp = tmp.m_Synthesis;
		}
		if(!tmp)
		{
			return;
		}
		
		// The two parameters are read by the skill content template completed below.
		UIParamsPool.Instance.Declare("SkillName",tmp.m_ExclusiveSkillName);
		UIParamsPool.Instance.Declare("SkillDetail",tmp.m_ExclusiveSkillDetail);
		string title = MainToolkit.LookUpDictionary(skillTitleId);
		string content = MainToolkit.LookUpDictionary(skillContentId);

		content = Strings.DefaultComplateStr(content);
		
		ItemDetailPopup.ShowItem(title,content,JumpType.forward);
	}

	void EquipSuit_Click(GameObject go)
	{
		BagData.Item tmp = selectedItem;
		if(!tmp)
		{
			return;
		}
		if(!tmp.isEquip)
		{
			tmp = tmp.m_Synthesis;
		}
		if(!tmp)
		{
			return;
		}
		
		string[] t_SuitEffect = tmp.m_ChildSuitDesc;
		// Needs at least two entries in m_ChildSuitDesc, as in BtnDetail_Click.
		UIParamsPool.Instance.Declare("Suit2",t_SuitEffect[0]);
		UIParamsPool.Instance.Declare("Suit3",t_SuitEffect[1]);
		string title = MainToolkit.LookUpDictionary(suitTitleId);
		string content = MainToolkit.LookUpDictionary(suitContentId);
		content = Strings.DefaultComplateStr(content);
		
		ItemDetailPopup.ShowItem(title,content,JumpType.forward);
	}
	
	void BtnCompose_Click(GameObject go)
	{
		if(selectedItem)
		{
			// Opens the upgrade window on the recipe's Column1 item, the ingredient from which the
			// selected item is composed.
			var recipe = HeroToolkit.ComposeEquip(selectedItem);
			if(recipe!=null)
			{
				int itemId = recipe.Column1;
				UpGradeWindow.ࢺ=string.Empty;
				UpGradeWindow.ShowUpgradeWindow(
					UpGradeWindow.ActionType.Compose,
					itemId, new BagData.Item(itemId), false);
			}
		}
	}
	
	void BtnFinalSkill_Click(GameObject go)
	{
		if(hero != null)
		{
			SkillMsg msg = new SkillMsg(hero,4,1);
			// The skill message is sent before the jump, so SkillDescriptWindow has it when it
			// opens.
			wndMgr.SendMessage("SkillDescriptWindow",SkillMsg.SerializeJson(msg),false);
			wndMgr.JumpToWindow("SkillDescriptWindow",JumpType.forward,this,go);
		}
	}
	
	void BtnSynthesis_Click(GameObject go)
	{
		if(selectedItem)
		{
			// The synthesis window gets the selected item and its DropID.
			UpGradeWindow.ࢺ=string.Empty;
			UpGradeWindow.ShowUpgradeWindow(
				UpGradeWindow.ActionType.Synthesis,
				selectedItem.dataBase.DropID,selectedItem,false);
		}
	}
	
	bool ShouldSynthesis(BagData.Item item)
	{
		if(!item)
		{
			return false;
		}
		var recipe = TableManager.GetInstance().GetData<EquipmentMix>(item.dataBase.DropID);
		if(recipe==null)
		{
			return false;
		}
		// Every positive cost id must be present in the bag at least once; entries of 0 or less
		// are skipped. Amounts aren't compared, only presence.
		for(int i=0;i<recipe.Cost.Length;++i)
		{
			if(recipe.Cost[i]>0 && BagData.Instance.CountItem(recipe.Cost[i])==0)
			{
				return false;
			}
		}
		return true;
	}
	
	bool ShouldCompose(BagData.Item item)
	{
		var composeRecipe = !item?null: HeroToolkit.ComposeEquip(item);
		int ingredientId = 0;
		int haveCount = 0;
		int needCount = 0;
		if(composeRecipe!=null)
		{
			ingredientId = composeRecipe.Column1;
			haveCount = BagData.Instance.CountItem(ingredientId);
			needCount = composeRecipe.Column2[0];
		}
		// True when a recipe exists and the bag holds at least the needed count; 5 owned and 5
		// needed gives true.
		return composeRecipe!=null && !(haveCount<needCount);
	}
	
	void UpdateRightBtnStatus()
	{
		// Uses the item's bool conversion, so the button is interactive only while something is
		// selected.
		m_BtnLeadPath.BtnInteractive = selectedItem;
		m_BtnLeadPath.gameObject.SetActive(true);
		//检测最高优先级的几个按钮
		bool mustEnd = false;
		
		bool canEquip = CanEquip(selectedItem);
		bool canSynthesis = ShouldSynthesis(selectedItem);
		
		// Synthesis has priority when possible, unless the item can be equipped and nobody wears
		// it. EquipOwner is read only when canEquip is true, which needs a non-null selectedItem.
		m_BtnSynthesis. BtnInteractive = !mustEnd && (canSynthesis && (!canEquip || selectedItem.EquipOwner!=null));
		mustEnd|=m_BtnSynthesis.BtnInteractive;
		m_BtnSynthesis.gameObject.SetActive(m_BtnSynthesis.BtnInteractive);
		
		// Each later button is shown only if no earlier one was. At most one of synthesis, equip,
		// compose and detail is visible, in that order of priority.
		m_BtnEquip.BtnInteractive = mustEnd?false:canEquip;
		mustEnd|=m_BtnEquip.BtnInteractive;
		m_BtnEquip.gameObject.SetActive(m_BtnEquip.BtnInteractive);
		
		m_BtnCompose.BtnInteractive = !mustEnd && ShouldCompose(selectedItem);
		mustEnd|=m_BtnCompose.BtnInteractive;
		m_BtnCompose.gameObject.SetActive(m_BtnCompose.BtnInteractive);
		
		m_BtnDetail .BtnInteractive = !mustEnd && selectedItem;
		mustEnd|=m_BtnDetail .BtnInteractive;
		m_BtnDetail .gameObject.SetActive(m_BtnDetail.BtnInteractive);

		// Recenters the button row after visibility changes so the remaining buttons close up.
		CenterChildren cc = m_BtnEquip.transform.parent.GetComponent<CenterChildren>();
		if (cc)
			cc.reCenter();
	}
}
