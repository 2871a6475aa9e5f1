/*
 * Builds and runs the pre-battle view for one dungeon instance: it reads the instance's
 * DungeonSchedule row, fills the name, description, enemy, support-hero and reward tabs, and shows
 * a 3D model of the selected monster. Start wires the buttons and subscribes to dungeon data,
 * player attribute and bag item events; OnDestroy must remove those same three handlers.
 * onFBStateChange holds the rules for enabling the sweep buttons and showing reset counts, and it
 * is re-run whenever dungeon data or attribute 1007 changes. Fight, sweep and reset requests go
 * through GGameLogic, MsgCenter prompts and the store. A guide path can replace the cost area with
 * a crafting-progress area, and once the craft target is met the close button redirects to
 * UpGradeWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Store;

public class FightFBViewWindow : WindowActor {
	public UILabel              task;
	public UITable              moneyTable;
	public UILabel              supportMoney;
	public UILabel              costMoneyText;
	public UILabel              name;
	public UILabel              describe;
	public Transform            modeltrans;
	public ButtonAgent          fightBtn;
	/// <summary>
	/// Three slots each for enemies and rewards; slot 0 holds the template child that the init
	/// methods clone into the other slots.
	/// </summary>
	public Transform[]          enemyListRoots   = new Transform[3];
	public Transform[]          awardlistRoots   = new Transform[3];
	public GameObject[]         awardItems       = new GameObject[3];
	public UIToggle[]           tabbtns          = new UIToggle[3];
	public int                  fbId;
	public ButtonAgent          tenbtn;
	public ButtonAgent          mooptip;
	public UISprite             itemIcon;
	public UILabel              costShow;
	public UILabel              weekClear;
	public UILabel              moopCost;
	public UILabel              weekNew;
	public UILabel              newTip;
	public UISprite             newPrefab;
	public GameObject           costRoot;
	public GameObject           copyComposeRoot;
	public UILabel              costDesc;
	public UILabel              useNum;
	public ItemView             itemView;
	public UISlider             progress;
	public ButtonAgent          sitcomReview;
	public Transform            monsterlist;
	/// <summary>
	/// Model currently shown under modeltrans; its name is the model id as a string, which
	/// showMonsterInfo uses to skip reloading the same model.
	/// </summary>
	private GameObject          curMonsterShower;
	private GameObject          item;
	private GameObject          rewardItem;
	private DungeonSchedule     _schedule;
	/// <summary>
	/// Set only by initLoadPathItem; notifyItemCountChanged reads it for craft progress.
	/// </summary>
	private ItemPathWindow.LeadPathExecutor executor;
	/// <summary>
	/// Index of the tab last selected by the automatic rotation in changeTab.
	/// </summary>
	private int curTab;
	private Color               supportColor = new Color(1, 1, 1);
	/// <summary>
	/// Number of tabs in the rotation; becomes 3 only when initSupportItem shows the support-hero
	/// tab.
	/// </summary>
	private int tabcount = 2;
	/// <summary>
	/// Set once the guide's craft target is reached; it makes OnCloseThisClick open UpGradeWindow.
	/// </summary>
	private bool bCopyCompose;
	#region Override
	public override string Name {
		get {
			return "FightFBViewWindow";
		}
	}
	protected override void Start() 
	{
		base.Start();
		// Hidden until the window is resumed; see OnWindowEvent.
		moneyTable.gameObject.SetActive(false);
		fbId = (int)DataManager.Instance.fbDataSelf.currInstanceID;
		fightBtn.onClick = onFight;
		mooptip.onClick = onMoopingUp;
		tenbtn.onClick = onMoopingUp;
		sitcomReview.onClick = onSitcomReview;
		newTip.gameObject.SetActive(false);
		newPrefab.color = supportColor;
		// Every later step reads this row, so it must be loaded before anything else uses
		// _schedule.
		this._schedule = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), fbId) as DungeonSchedule;
		name.text = GHelper.id2Str(this._schedule.instanceName);                        // 副本名称
		UIEventListener.Get(tabbtns[0].gameObject).onClick = this.onTabClick;           // 左上角两个页签
		UIEventListener.Get(tabbtns[1].gameObject).onClick = this.onTabClick;
		// Types 1 and 2 differ only in the default description id; type 2 also switches the award
		// icons to the hero-star sprite further down.
		switch (_schedule.instanceType) {
			case 1:
				describe.text = MainToolkit.LookUpDictionary(240125);                  // 镜像描述
				if (this._schedule.mapBg == 104) {
					describe.text = Strings.LookUpDictionary(240271);
				}
				if (this._schedule.mapBg == 301) {
					describe.text = MainToolkit.LookUpDictionary(240234);
					newTip.gameObject.SetActive(true);
					// On this map the support colour turns red and the award-star row is hidden.
					supportColor = new Color(1, 0, 0);
					newPrefab.color = supportColor;
					awardItems[0].transform.parent.gameObject.SetActive(false);
				}
				break;
			case 2:
				describe.text = MainToolkit.LookUpDictionary(240126);
				if (this._schedule.mapBg == 104) {
						describe.text = Strings.LookUpDictionary(240271);
				}
				if (this._schedule.mapBg == 301) {
					describe.text = MainToolkit.LookUpDictionary(240234);
					newTip.gameObject.SetActive(true);
					supportColor = new Color(1, 0, 0);
					newPrefab.color = supportColor;
					awardItems[0].transform.parent.gameObject.SetActive(false);
				}
				break;
			default:
				describe.gameObject.SetActive(false);
				break;
		}
		if (this._schedule.mapBg == 105) {
			fightBtn.text = GHelper.id2Str(240305);
		}

		// These parameters are declared before the cost text is built, and onPlayerAttrChange
		// declares them again whenever energy changes.
		UIParamsPool.Instance.Declare("curEnergy", (int)PlayerManager.GetInstance().energy);
		UIParamsPool.Instance.Declare("costEnergy", this._schedule.energy);
		costMoneyText.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240124));        // 每次挑战消耗
		GHelper.setSprite(itemIcon, "itemicons0.saodangjuan" );
		int itemnum = DataManager.Instance.bagData.CountItem(512);
		useNum.text = itemnum.ToString();

		// The reset counter text is only relevant when the schedule has a reset requirement.
		supportMoney.gameObject.SetActive(this._schedule.resetReq > 0);
		supportMoney.transform.parent.GetComponent<UITable>().repositionNow = true;

		// 加载页签中的敌人、挑战按钮
		if (DataManager.Instance.inGuide.containNotify(NotifyData.NotifyType.LeadPath) && DataManager.Instance.fbDataSelf.guideInstanceID == fbId) {
			this.initLoadPathItem();
		} else {
			this.initMonsterItem();
		}
		this.initSupportItem();
		this.initRewardItem();

		// One award star is shown for each fight level above 2. For example, level 5 gives i =
		// 0..2, so three stars show; level 2 or lower shows none.
		CopyInfo fbctm = DataManager.Instance.fbDataSelf.copyInfo(fbId);
		for (int i = 0; i < fbctm.currFightLevel - 2; i++) {
		     this.awardItems[i].SetActive(true);
		     if (this._schedule.instanceType == 2) {
		        this.awardItems[i].GetComponent<UISprite>().spriteName = "herostar";
		     }
		}
		// Runs once by hand so the buttons are right before any data-change event arrives.
		this.onFBStateChange(1);
		
		DataManager.Instance.fbDataSelf.onDataChanged += this.onFBStateChange;
		this.onPlayerAttrChange(1003);
		PlayerManager.GetInstance().Attrs.Add(this.onPlayerAttrChange);
		BagData.Instance.OnItemCountNotify.Add(this.notifyItemCountChanged);
		// The replay button needs the global switch, a fight level above 2 and at least one
		// matching trigger row.
		this.sitcomReview.gameObject.SetActive(GConfig.chevalierOn && fbctm.currFightLevel > 2 && this.hasSitcom());
		this.task.text = GHelper.id2Str(this._schedule.monsterDesc);
		if (this._schedule.mapBg == 102 || this._schedule.mapBg == 301) {
			mooptip.gameObject.SetActive(false);
			tenbtn.gameObject.SetActive(false);
			this.weekClear.gameObject.SetActive(false);
		}
		// The method is called by name, so renaming changeTab would silently stop the rotation and
		// the CancelInvoke in onTabClick.
		base.InvokeRepeating("changeTab", 4f, 4f);
	}

	// 初始化引导路径中的合成道具
	private void initLoadPathItem()
	{
		// Only reached when a LeadPath notify exists and the guide instance is this dungeon.
		executor = DataManager.Instance.inGuide.getNotify<ItemPathWindow.LeadPathExecutor>(NotifyData.NotifyType.LeadPath);
		var src = this.executor.src;
		if (src.craftId != 0) {
			this.costRoot.SetActive(false);
			this.copyComposeRoot.SetActive(true);
			this.costDesc.text = GHelper.id2Str(240240);
			ItemInfo itemInfo = new ItemInfo();
			itemInfo.itemId = this.executor.src.craftId;
			itemInfo.count = BagData.Instance.CountItem(itemInfo.itemId);
			this.weekNew.text = itemInfo.count + "/" + this.executor.src.craftNum;
			// The fraction of the craft target already owned, for example 3 of 5 gives 0.6; a
			// target of zero or less shows a full bar.
			this.progress.sliderValue = this.executor.src.craftNum <= 0 ? 1 : 1f * itemInfo.count / this.executor.src.craftNum;
			itemView.SetItemInfo(itemInfo);
			if (itemInfo.count >= this.executor.src.craftNum) {
				this.bCopyCompose = true;
				this.weekNew.text = GHelper.id2Str(240262);
				UIEventListener.Get(this.weekNew.gameObject).onClick = onComposeClick;
				var tween = (this.weekNew.GetComponent("TweenScale") as TweenScale);
				tween.enabled = true;
			}
			int[] ids = this._schedule.monsterIdList;
			int[] types = this._schedule.monsterTypeList;
			// Only the first enemy's model is shown here; the enemy tab list is not built on this
			// branch.
			if (ids[0]!= 0) {
				this.showMonsterInfo(ids[0], types[0]);
			}
		} else {
			this.initMonsterItem();
		}
	}

	private void onComposeClick(GameObject obj)
	{
		WindowActor.mJumpTo.JumpToWindow("UpGradeWindow", WindowActor.JumpType.forback, null, null);
	}

	// 初始化页签里面的敌人
	private void initMonsterItem()
	{
		this.costRoot.SetActive(true);
		this.copyComposeRoot.SetActive(false);
		// Template item from slot 0; slots whose monster id is 0 are skipped and their roots stay
		// empty.
		this.item = this.enemyListRoots[0].GetChild(0).gameObject;
		int[] descIds = this._schedule.monsterDescList;
		int[] monsterIds = this._schedule.monsterIdList;
		int[] types = this._schedule.monsterTypeList;
		for (int i = 0; i < 3; i++) {
		     if (monsterIds[i] == 0) {
		         continue;
		     }
		     if (i > 0) {
		         // Clones the item placed last and reparents it into slot i, resetting position
		         // and scale so it sits at the root.
		         item = UnityEngine.Object.Instantiate(this.item) as GameObject;
		         item.transform.parent = this.enemyListRoots[i];
		         item.transform.localPosition = Vector3.zero;
				 item.transform.localScale = Vector3.one;
		     } else {
				// Only slot 0 loads a 3D model and starts as the active toggle.
				this.showMonsterInfo(monsterIds[i], types[i]);
			 }
		     EnmeyItem ef = item.GetComponent<EnmeyItem>();
		     ef.monsterId = monsterIds[i];
		     ef.descId = descIds[i];
			 ef.modelType = types[i];
		     ef.monster = true;
		     ef.GetComponent<UIToggle>().startsActive = i == 0;
		}
	}

	// 初始化页签里面的支援英雄
	 private void initSupportItem()
	 {
		Herosupport supportSchedule = TableManager.GetInstance().GetData<Herosupport>(fbId);
		// The support tab only appears at fight level 1 and when a Herosupport row exists for this
		// dungeon.
		if (supportSchedule == null || DataManager.Instance.fbDataSelf.copyInfo(fbId).currFightLevel != 1) {
			tabbtns[2].gameObject.SetActive(false);
			this.monsterlist.gameObject.SetActive(false);
			return;
		}
		tabcount = 3;
		int[] supIds = supportSchedule.monsterIdList;
		tabbtns[2].gameObject.SetActive(true);
		var monsterlist = this.monsterlist.transform.GetChild(0);
		GameObject item = monsterlist.GetChild(0).GetChild(0).gameObject;
		for (int i = 0; i < supIds.Length; i++) {
			// A zero id ends the list here, unlike the enemy and reward loops, which skip zero ids
			// and go on.
			if (supIds[i] == 0) {
				break;
			}
			if (i > 0) {
				item = UnityEngine.Object.Instantiate(item) as GameObject;
				item.transform.parent = monsterlist.GetChild(i);
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
			}
			EnmeyItem ef = item.GetComponent<EnmeyItem>();
			var row = TableManager.GetInstance().GetData<HeroBase>(supIds[i]);
			// Support entries carry a model id from HeroBase instead of a monster id, use the
			// normal prefab type and have no description.
			ef.monsterId = row.modelId;
			ef.descId = 0;
		    ef.modelType = 1;
		    ef.monster = false;
		}
	}

	// 初始化页签里面的奖励
	 private void initRewardItem()
	 {
		int[] ids = this._schedule.idAward;
		this.rewardItem = this.awardlistRoots[0].GetChild(0).gameObject;
		 // Same clone-into-slot pattern as initMonsterItem, keyed by award item ids.
		 for (int i = 0; i < 3; i++) {
		     if (ids[i]== 0) {
		         continue;
		     }
		     if (i > 0) {
		         this.rewardItem = UnityEngine.Object.Instantiate(this.rewardItem) as GameObject;
		         this.rewardItem.transform.parent = this.awardlistRoots[i];
		         this.rewardItem.transform.localPosition = Vector3.zero;
		         this.rewardItem.transform.localScale = Vector3.one;
		     }
		     this.rewardItem.GetComponent<GoodsItem>().itemId = ids[i];
		 }
	 }

	protected override bool OnWindowEvent(WindowActor.WindowEvent nEvent)
	{
		if (nEvent == WindowActor.WindowEvent.onResumed) {
			this.moneyTable.gameObject.SetActive(true);
			this.moneyTable.repositionNow = true;
		}
		return true;
	}

	private void changeTab()
	{
		// Advances and wraps the index. With 2 tabs it goes 0→1→0; with 3 it goes 0→1→2→0.
		curTab = ++curTab % tabcount;
		for (int i = 0; i < tabcount; i ++) {
			tabbtns[i].Set(i == curTab);
		}
	}

	private void onTabClick(GameObject obj) 
	{
		// Any manual tab click stops the four-second auto rotation for the rest of the window's
		// life.
		CancelInvoke("changeTab");
	}

	 protected override void OnDestroy()
	 {
	 	base.OnDestroy();
	 	// Unsubscribes the handlers added in Start so events stop reaching a destroyed window.
	 	DataManager.Instance.fbDataSelf.onDataChanged -= this.onFBStateChange;
		PlayerManager.GetInstance().Attrs.Remove(this.onPlayerAttrChange);
		BagData.Instance.OnItemCountNotify.Remove(this.notifyItemCountChanged);
	 }

	// 副本data数据改变
	 private void onFBStateChange(int type, object data=null)
	 {
		// Only type 1 is handled. The buttons are first reset to enabled and then disabled by each
		// rule that applies.
		if (type == 1) {
			// 副本刷新次数
			this.mooptip.isEnabled = true;
			this.tenbtn.isEnabled = true;
			this.moopCost.gameObject.SetActive(false);
			this.weekClear.gameObject.SetActive(false);
			var fbData = DataManager.Instance.fbDataSelf;
		    if ((this._schedule.mapBg == 301) || (fbData.copyInfo(fbId).currFightLevel != 5)) {//not clear
		        this.mooptip.isEnabled = false;
		        this.tenbtn.isEnabled = false;
		        this.weekClear.gameObject.SetActive(true);
		        this.moopCost.gameObject.SetActive(false);
		    }
		    if (this._schedule.resetReq > 0) {
		        // The reset count is read from the instance named by resetID, which can differ
		        // from fbId.
		        var count = DataManager.Instance.fbDataSelf.copyInfo(this._schedule.resetID).fightResetCount;
		        if (count < GameDefines.copyMaxCount) {
		            this.mooptip.gameObject.SetActive(true);
		            // Shows the remaining resets; for example, a maximum of 3 with 1 used shows 2.
		            this.mooptip.text = string.Format(GHelper.id2Str(120030), GameDefines.copyMaxCount - count);
		        } else {
		            this.mooptip.gameObject.SetActive(false);
		        }
		        
		        this.tenbtn.text = count < GameDefines.copyMaxCount ? GHelper.id2Str(240223) : GHelper.id2Str(120031);
		        this.supportMoney.text = string.Format(GHelper.id2Str(240358), GameDefines.copyMaxCount - count);
				this.weekClear.gameObject.SetActive(true);
		        var rtm = DataManager.Instance.fbDataSelf.getRefresgRest(fbId);
		        if (fbData.copyInfo(fbId).currFightLevel == 5) {
		            this.weekClear.text = string.Format(GHelper.id2Str(240236), rtm);
		            // Once the dungeon is at level 5 with no refreshes and no resets left,
		            // sweeping is disabled and the cost label replaces the week-clear text.
		            if (rtm < 1 &&  count >= GameDefines.copyMaxCount) {
		                this.mooptip.isEnabled = false;
		                this.tenbtn.isEnabled = false;
		                this.weekClear.gameObject.SetActive(false);
		                this.moopCost.gameObject.SetActive(true);
		            }
		        }
    		}
		 }
	 }

	 // 玩家属性改变
	 private void onPlayerAttrChange(int type, object data=null) 
	 {
		// 1003 refreshes the energy cost text; 1007 re-runs the dungeon state rules.
		if (type == 1003) {
		 	UIParamsPool.Instance.Declare("curEnergy", (int)PlayerManager.GetInstance().energy);
			UIParamsPool.Instance.Declare("costEnergy", this._schedule.energy);
			costMoneyText.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240124)); 
		} else if (type == 1007) {
			this.onFBStateChange(1);
		} 
	 }
	 // 物品数量改变
	 private void notifyItemCountChanged(int id, int delta)
	 {
		// Only this one item updates the count label; other ids only matter for the guide's craft
		// item.
		if (id == 512) {
			this.useNum.text = "：" + DataManager.Instance.bagData.CountItem(512);
		} else if (this.executor.valid) {
			var src = this.executor.src;
			if (src.craftId == id) {
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.itemId = id;
				itemInfo.count = BagData.Instance.CountItem(itemInfo.itemId);
				this.weekNew.text = itemInfo.count + "/" + this.executor.src.craftNum;
				this.progress.sliderValue = this.executor.src.craftNum <= 0 ? 1 : 1f * itemInfo.count / this.executor.src.craftNum;
				itemView.SetItemInfo(itemInfo);
				// Repeats the completion handling from initLoadPathItem so reaching the target
				// while the window is open also enables compose.
				if (itemInfo.count >= this.executor.src.craftNum) {
					bCopyCompose = true;
					this.weekNew.text = GHelper.id2Str(240262);
					UIEventListener.Get(this.weekNew.gameObject).onClick = onComposeClick;
					var tween = (this.weekNew.GetComponent("TweenScale") as TweenScale);
					tween.enabled = true;
				}
			}
		}
	 }
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	#endregion
	#region SendData
	private void onFight(GameObject gameObject) 
	{
		// Records this dungeon as the current instance before any branch leaves the window.
		DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)this.fbId;

		// This map enters battle directly with the instance's preset support heroes, skipping the
		// reset and energy checks; ids of zero or less are not added to the bag.
		if (this._schedule.mapBg == 105) {
			ChooseHeroWindow.LoadSelectedPet(0);
			HeroManager.GetInstance().bag.Clear();
			HeroManager.GetInstance().ReleaseSupportHero();
			int[] npchero = HeroManager.GetInstance().InitSupportHero(fbId);
			for (int i = 0; i < npchero.Length; i ++) {
				if (npchero[i] > 0) {
					HeroManager.GetInstance().bag.Add(npchero[i]);
				}
			}
			GGameLogic.reqEnterBattle();
			return;
		}

		// With all resets used, the player is offered a paid reset, priced by refreshNeedMoney,
		// through OnMsgBuyResult.
		if (this._schedule.resetReq > 0 && (DataManager.Instance.fbDataSelf.copyInfo(this._schedule.resetID).fightResetCount >= GameDefines.copyMaxCount)) {
			MsgCenter.ShowMessage(5064, OnMsgBuyResult, "priceNum=" + DataManager.Instance.fbDataSelf.refreshNeedMoney(fbId));
		    return;
		}

		// Not enough energy for one fight opens the energy store instead of hero selection.
		if (this._schedule.energy > (int)PlayerManager.GetInstance().energy) {
			GameStore.OpenStore((int)StoreType.energy_store, WindowActor.JumpType.forward);
			return;
		}
		WindowActor.mJumpTo.JumpToWindow("ChooseHeroWindow", WindowActor.JumpType.forward, this, null);
	}
	public void showMonsterInfo(int modelId, int type)
	{
		if (this.curMonsterShower != null) {
			// The loaded object is named with the model id, so asking again for the model already
			// shown does nothing.
			if (this.curMonsterShower.name == modelId.ToString()) {
				return;
			} else {
				UnityEngine.Object.DestroyObject(this.curMonsterShower);
				this.curMonsterShower = null;
			}
		}
		var model = TableManager.GetInstance().GetDataByKey(typeof(HeroModel), modelId) as HeroModel;
		// Type 1 uses the normal prefab; any other type uses the boss prefab.
		var url = type == 1 ? model.prefab : model.prefabBoss;
		float modelscale = model.zoom;
		float rotatey = model.rotatey;
		// Scale, name and the value passed as rotatey travel through the loader and come back as
		// onLoadFinish's extra arguments.
		ResManager.GetInstance().load(url, onLoadFinish, modelscale, modelId.ToString(), rotatey);
	}
	private void onLoadFinish(GameObject src, object scale=null, object name=null, object rotatey=null) {
		this.curMonsterShower = src;
		ParticleSystemTool.hidePargicleSystem(src);
		// Particles are stopped so the preview stays still inside the UI.
		var ptcs = src.GetComponentsInChildren<ParticleSystem>();
        foreach (var ptc in ptcs) {
            ptc.Stop();
        }
        src.AddComponent<UpdateRenderQAsParentPanel>();
		src.name = name as string;
		src.transform.parent = modeltrans;
		src.transform.localRotation = Quaternion.identity;
		src.transform.localPosition = new Vector3(0, (float)rotatey, 0);
		src.transform.localScale = Vector3.one * (float)scale ;
		// The controller and root motion are turned off so the model does not move away from its
		// mount point under modeltrans.
		src.GetComponent<CharacterController>().enabled = false;
		src.GetComponent<Animator>().applyRootMotion = false;
		src.AddComponent<ModelAI>();
		UpdateRenderQAsParentPanel updateUiPanel  =  src.AddComponent<UpdateRenderQAsParentPanel>();  
		updateUiPanel.m_KeepOneRenderQ  = true;
		updateUiPanel.m_RenderType = UpdateRenderQAsParentPanel.RenderType.bottom;
		// The model takes the window's layer so the same camera that draws the UI renders it.
		NGUITools.SetLayer(src, this.gameObject.layer);
	}

		private void onMoopingUp(GameObject gameObject) 
	{
		// Handles both sweep buttons. mooptip sweeps sweepNum times and tenbtn sweeps once;
		// sweepNum is 10 unless resets are limited, when it becomes the resets left.
		int sweepNum = 10;
		if (this._schedule.resetReq > 0) {
			sweepNum = GameDefines.copyMaxCount - DataManager.Instance.fbDataSelf.copyInfo(this._schedule.resetID).fightResetCount;
			if (sweepNum < 1) {
				MsgCenter.ShowMessage(5064, OnMsgBuyResult, "priceNum=" + DataManager.Instance.fbDataSelf.refreshNeedMoney(fbId));
				return; 
			}
		}
		int count = gameObject == this.mooptip.gameObject ? sweepNum : 1;
		// The energy cost grows with the count; for example, 6 energy per run and 10 runs needs
		// 60.
		if ((int)PlayerManager.GetInstance().energy < this._schedule.energy * count) {
			GameStore.OpenStore((int)StoreType.energy_store, WindowActor.JumpType.forward);
			return;
		}
		// Each sweep uses one of item 512; too few opens prompt 5067, which can lead to the item
		// store.
		if (BagData.Instance.CountItem(512) < count) {			// cost
			MsgCenter.ShowMessage(5067, OnMsgResult, string.Empty);
			return;
		}
		
		// An incomplete team shows prompt 111 first, and the callback either sweeps or opens hero
		// selection.
		if (!this.CheckMoreHeroChoose()) {
			if(gameObject == this.mooptip.gameObject) {
				MsgCenter.ShowMessage(111, this.onHeroTipTenMooping);
			} else {
				MsgCenter.ShowMessage(111, this.onHeroTipOneMooping);
			}
		} else {
			GGameLogic.reqMoopingUpResult(count);
		}
	}
	private void LoadSelectedHeros()
	{
		// The saved team is stored under a key built from the player's openId and uin.
		string key = string.Format("{0}.{1}.BattleHero", PlayerManager.GetInstance().openId, PlayerManager.GetInstance().uin);
		string s = RecordManager.GetInstance().RecordHander.GetString(key, string.Empty);
		int[] r;
		List<int> list = new List<int>();
		if (Strings.ParseArray(s, out r)) {
			list.AddRange(r);
		}
		// Walks backwards so RemoveAt does not shift entries that have not been checked yet.
		// Heroes that are no longer unlocked are dropped, and in dungeon 4609 so are heroes that
		// SkyPath reports as not alive.
		for (int i = list.Count - 1; i >= 0; i--) {
			if (HeroManager.GetInstance().GetUnlockedActor(list[i]) == null)
				list.RemoveAt(i);

			else if (GGameLogic.dungeonId == 4609 && SkyPath.Instance != null &&
				!SkyPath.Instance.IsHeroAlive (list[i])) {
				list.RemoveAt(i);
			}
		}
		HeroManager.GetInstance().bag = list;
	}
	private bool CheckMoreHeroChoose()
	{
		List<int> oldBatteHeroIDs = HeroManager.GetInstance().BattleHeroIDs;
		// Refills the bag from the current battle team before counting.
		HeroManager.GetInstance().bag.Clear();
		HeroManager.GetInstance().bag.AddRange(oldBatteHeroIDs);
		// A team of four or more always passes.
		if (HeroManager.GetInstance().bag.Count < 4) {
			int meleeHeroTotal, remoteHeroTotal, assistHeroTotal, supportHeroTotal;
			HeroManager.GetInstance().CountHero(out meleeHeroTotal, out remoteHeroTotal, out assistHeroTotal, out supportHeroTotal);
			int meleeHeroCount, remoteHeroCount, assistHeroCount, supportHeroCount;
			HeroManager.GetInstance().CountChoseHero(out meleeHeroCount, out remoteHeroCount, out assistHeroCount, out supportHeroCount);
			// 如果英雄达不到规定的才弹出警告信息
			if (meleeHeroCount < Math.Min(meleeHeroTotal, 1) || remoteHeroCount < Math.Min(remoteHeroTotal, 3) || assistHeroCount < Math.Min(assistHeroTotal, 3) || supportHeroCount < Math.Min(supportHeroTotal, 3)) {
				return false;
			}
		}
		return true;
	}
	private bool onHeroTipOneMooping(int btn) 
	{
		// Buttons 1 and 3 continue the sweep; any other button clears dungeonId and opens hero
		// selection for a normal copy.
		if (btn == 1 || btn == 3) {
			GGameLogic.reqMoopingUpResult(1);
			return false;
		}
		GGameLogic.dungeonId = 0;
		ChooseHeroWindow.eType = ArtifactChooseWindow.ArtifactChoseType.Copy;
		WindowActor.mJumpTo.JumpToWindow("ChooseHeroWindow", WindowActor.JumpType.forward, this, null);
		return false;
	}

	private bool onHeroTipTenMooping(int btn)  
	{
		if (btn == 1 || btn == 3) {
			// The count is computed again when the prompt is answered, using the same formula as
			// onMoopingUp.
			int totalSweepNum = this._schedule.resetReq <= 0 ? 10 : GameDefines.copyMaxCount - DataManager.Instance.fbDataSelf.copyInfo(this._schedule.resetID).fightResetCount;
			GGameLogic.reqMoopingUpResult(totalSweepNum);
			return false;
		}
		GGameLogic.dungeonId = 0;
		ChooseHeroWindow.eType = ArtifactChooseWindow.ArtifactChoseType.Copy;
		WindowActor.mJumpTo.JumpToWindow("ChooseHeroWindow", WindowActor.JumpType.forward, this, null);
		return false;
	}
	private bool OnMsgResult(int btn)
	{
		if (btn == 1 || btn == 3) {
			// Opens the item store with item 512 as the target.
			GameStore.OpenStore((int)StoreType.item_stre, WindowActor.JumpType.forward, 512);
			return false;
		}
		return true;
	}
	private bool OnMsgBuyResult(int btn) 
	{
		if (btn == 1 || btn == 3) {
		    // The order of checks matters. No refreshes left shows message 43; enough gold sends
		    // the reset request; otherwise BuyDiamond gets the shortfall, for example a price of
		    // 100 with 40 gold asks for 60.
		    if (DataManager.Instance.fbDataSelf.getRefresgRest(fbId) < 1) {
				MsgCenter.ShowMessage(43);
		    } else if ((int)PlayerManager.GetInstance().mGold >= DataManager.Instance.fbDataSelf.refreshNeedMoney(fbId)) {
		        CSProCopyReset reqReset = PacketDistributed.CreatePacket(MessageID.CSProCopyReset) as CSProCopyReset;
		        reqReset.id = fbId;
				NetworkManager.GetInstance().SendToGameServer(10133, reqReset);
			} else {
				PropShopWindow.BuyDiamond(DataManager.Instance.fbDataSelf.refreshNeedMoney(fbId) -  (int)PlayerManager.GetInstance().mGold);
		    }
		}
		return true;
	}
	#endregion
	#region GuideMana

	private bool hasSitcom()
	{
		var dic = TableManager.GetInstance().GetDataPool(typeof(TableSitcomTrigger));
		// True when any trigger row matches this dungeon with triggerWhen 2 and episode at most 6;
		// the empty branch skips every row that fails one of these tests.
		foreach (KeyValuePair<int, TableBase> kv in dic) {
			var data = kv.Value as TableSitcomTrigger;
			if (data.fbType != this.fbId || data.triggerWhen != 2 || data.episode > 6) {
			} else {
				return true;
			}
		}
		return false;
	}

	private void onSitcomReview(GameObject obj) 
	{
		// Marks the next scene load as a replay of this dungeon's scenes.
		DataManager.Instance.fbDataSelf.bSitcomReview = true;
		DataManager.Instance.fbDataSelf.curAreaID = this.fbId;
		// the replay over, the city comes back to this copy's view
		DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.ShowWindow, "FightFBViewWindow", false);
		var schedule = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), this.fbId) as DungeonSchedule;
		SceneManager.GetInstance().loadScene(schedule.loadScene);
	}
	
	#endregion

	/// <summary>
	/// When the guide's craft target has been reached, closing opens UpGradeWindow and returns
	/// false; otherwise it returns true.
	/// </summary>
	protected override bool OnCloseThisClick(){
		if (this.bCopyCompose){
			WindowActor.mJumpTo.JumpToWindow("UpGradeWindow", WindowActor.JumpType.forback, null, null);
			return false;
		}
		return true;
	}
}
