/*
 * Shows a window listing cleared dungeon entries (DungeonSchedule rows) in a RealTimeGrid, with
 * the selected entry's rewards and a fight, mop-up, reset or recharge button chosen from its
 * state. Start wires the buttons, fills the player, list, hero and item-512 panels, and subscribes
 * to dungeon, bag and player-attribute notifications; OnDestroy removes those subscriptions.
 * Selecting a row refreshes the rewards and button set, and the click handlers send enter-battle,
 * mop-up or reset requests. showMoppingUpAnimation eases the energy and experience bars from the
 * cached tempEnergy, tempLevel and tempExp toward the player's current values. While reset or
 * mop-up animations run, mAnimPlaying and mGrid.m_EnableSelect block clicks and row selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Sociaty;

//扫荡结束弹窗
public class MoopingUpWindow : WindowActor
{
    /// <summary>
    /// onRuinsMsg uses this key to close this window before jumping elsewhere.
    /// </summary>
    public const string NAME = "MoopingUpWindow";
    public override string Name
    {
        get { return NAME; }
    }

    /// <summary>
    /// Prefab templates cloned per reward slot; mHighItem is used when the slot's reward count is
    /// above zero.
    /// </summary>
    public GameObject mNormalItem;
    public GameObject mHighItem;
    public UISprite mIconSp;
    public UILabel mNameLb;
    public UISlider mEnergySd;
    public UILabel mEnergyLb;
    public UISlider mExpSd;
    public UILabel mExpLb;

    public RealTimeGrid mGrid;
    /// <summary>
    /// updateHeroInfo indexes slots 0 to 3, so at least four entries must be assigned.
    /// </summary>
    public MoopingUpHeroItem[] mHeros;

    public ButtonAgent mLineUpBt;
    public UITable mRewardRoot;
    public ButtonAgent mQuanBt;
    public ButtonAgent mNextBt;

    public ButtonAgent mFightBt;
    public ButtonAgent mMoppingUpBt;
    public ButtonAgent mRestBt;
    public ButtonAgent mRechargeBt;

    /// <summary>
    /// Dungeon ids taken from OnRecievedMsg that are pinned at the top of the list; they only shape
    /// the list if set before updateFBList runs in Start.
    /// </summary>
    private int[] m_aLeaderPath;
    /// <summary>
    /// The last energy, level and experience shown; the mop-up animations start from these and
    /// write the final values back.
    /// </summary>
    int tempEnergy;
    int tempLevel;
    int tempExp;
    bool mAnimPlaying;

	protected override void Start()
	{
        base.Start();
        mGrid.SelectCB = onFBSelected;
        mLineUpBt.VoidDelegate = onLineUpClick;
        mQuanBt.VoidDelegate = onQuanClick;
        mNextBt.VoidDelegate = onNextClick;

        mFightBt.VoidDelegate = onFightClick;
        // The four action buttons start hidden; updateMoppingUpInfo decides which one to show once
        // a row is selected.
        mFightBt.gameObject.SetActive(false);
        mMoppingUpBt.VoidDelegate = onMoppingUpClick;
        mMoppingUpBt.gameObject.SetActive(false);
        mRestBt.VoidDelegate = onResetClick;
        mRestBt.gameObject.SetActive(false);
        mRechargeBt.VoidDelegate = onRechargeClick;
        mRechargeBt.gameObject.SetActive(false);
        updatePlayerInfo();
        updateFBList();
        updateHeroInfo();
        updateQuanInfo();

        // Each subscription here is removed in OnDestroy, so handlers don't fire on a destroyed
        // window.
        DataManager.GetInstance().fb.FbListChanged += onFBStateChange;
        BagData.GetInstance().itemCountNotifyList.Add(notifyItemCountChanged);
        PlayerManager.GetInstance().attChangeNotifyList.Add(onPlayerAttrChange);
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DataManager.GetInstance().fb.FbListChanged -= onFBStateChange;
        BagData.GetInstance().itemCountNotifyList.Remove(notifyItemCountChanged);
        PlayerManager.GetInstance().attChangeNotifyList.Remove(onPlayerAttrChange);
    }

    void notifyItemCountChanged(int itemId, int count)
    {
        // Only changes to item 512 matter, because the mQuanBt label shows that item's count.
        if (itemId == 512)
        {
            updateQuanInfo();
        }
    }

    void onPlayerAttrChange(int att, object parm = null)
    {
        if (att == (int)PlayerAttType.player_energy)
        {
            PlayerManager manager =PlayerManager.GetInstance();
            // Only increases are shown at once; decreases after a mop-up are left for animMopping,
            // which eases the bar down from tempEnergy.
            if ((int)manager.energy > tempEnergy)
            {
                tempEnergy = (int)manager.energy;
                mEnergySd.value = Mathf.Clamp01((int)manager.energy / (float)EnergyTick.MAX_ENERGY);
                mEnergyLb.text = string.Format("{0}/{1}", manager.energy, EnergyTick.MAX_ENERGY);
            }
        }
        else if (att == (int)PlayerAttType.player_battle_on_fb_id)
        {
            // A change to the player's current battle dungeon reuses the mop-up path to recompute
            // which action button is shown.
            onFBStateChange((int)FBData.FBEvent.mopping_up, null);
        }
    }

    void onFBStateChange(int id, object parm = null)
    {
        if (id == (int)FBData.FBEvent.mopping_up)
        {
            updateMoppingUpInfo();
        }
        if (id == (int)FBData.FBEvent.mopping_up_has_rest)
        {
            // Starts a chain: the reset button tween plays, onRestTweenOver swaps to the mop-up
            // button tween, and onMoppingUpTweenOver lifts the lock.
            mAnimPlaying = true;
            mGrid.m_EnableSelect = false;
            mRestBt.gameObject.SetActive(true);
            mMoppingUpBt.gameObject.SetActive(false);
            TweenCtrl tween = mRestBt.GetComponent<TweenCtrl>();
            tween.finishCB = onRestTweenOver;
            tween.PlayForward();
        }
    }

    void onRestTweenOver(TweenCtrl.PlayMode mode, bool bToEnd)
    {
        // Clears any rotation the tween left so the button is upright when shown again.
        mRestBt.transform.localRotation = Quaternion.identity;
        mRestBt.gameObject.SetActive(false);
        mMoppingUpBt.gameObject.SetActive(true);
        TweenCtrl tween = mMoppingUpBt.GetComponent<TweenCtrl>();
        tween.finishCB = onMoppingUpTweenOver;
        tween.PlayForward();
    }

    void onMoppingUpTweenOver(TweenCtrl.PlayMode mode, bool bToEnd)
    {
        mGrid.m_EnableSelect = true;
        mAnimPlaying = false;
        // Clearing the callback stops later plays of this tween from unlocking the window at the
        // wrong time.
        mMoppingUpBt.GetComponent<TweenCtrl>().finishCB = null;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Clears any lock left behind by an animation that stopped part way, for example when the
        // window was disabled during a coroutine.
        mAnimPlaying = false;
        mGrid.m_EnableSelect = true;
        updateHeroInfo();
    }

    protected override void OnRecievedMsg(string msg)
    {
        if (msg == null)
        {
            return;
        }
        else
        {
            // The message is parsed into the leader path ids; a null message keeps the previous
            // path.
            m_aLeaderPath = GHelper.toIntArray(msg);
        }
    }

    void updatePlayerInfo()
    {
        PlayerManager manager = PlayerManager.GetInstance();
        GHelper.setSprite(mIconSp, MainToolkit.FoundHeadIcon(manager.headIcon));
        mNameLb.text = manager.playerName;
        tempEnergy =  (int)manager.energy;
        tempLevel =  (int)manager.level;
        tempExp = manager.exp;
        // Clamped to 0..1, so with energy 150 and a maximum of 100 the bar stays full while the
        // label still reads 150/100.
        mEnergySd.value = Mathf.Clamp01((int)manager.energy / (float)EnergyTick.MAX_ENERGY);
        mEnergyLb.text = string.Format("{0}/{1}", manager.energy, EnergyTick.MAX_ENERGY);
        int tempMaxExp = PlayerManager.UpgradeExp((int)manager.level);
        mExpSd.value = Mathf.Clamp01(manager.exp / (float)tempMaxExp);
        mExpLb.text = string.Format("{0}/{1}", manager.exp, tempMaxExp);
    }

    void updateHeroInfo(bool forceRefresh = false)
	{
        // This reuses HeroManager's shared bag list: it is cleared, refilled with all hero ids and
        // sorted by job, so other users of that list see the new order.
        List<int> showList = HeroManager.GetInstance().bag;
        showList.Clear();
        showList.AddRange(HeroManager.GetInstance().heroIDs);
        MainToolkit.SortHeroListByJob(HeroManager.GetInstance().bag);
        PetManager.GetInstance().stopSync = PlayerManager.GetInstance().ownerID;

        Dictionary<int, ActorData> heroMap = HeroManager.GetInstance().heroDataMap;

        int mHeroCount = 4;
        int Count = showList.Count;
        // Only the first four heroes are shown; empty slots get a null actor and no click handler
        // is attached to them.
        for (int i = 0; i < mHeroCount; i++)
		{
            if (i < Count)
            {
                ActorData actor = heroMap[showList[i]];
                mHeros[i].setActor(actor);
                UIEventListener.Get(mHeros[i].gameObject).onClick = mHerosOnClick;
            }
            else
            {
                mHeros[i].setActor(null);
            }
		}
	}

	/// <summary>
	/// Maps the clicked slot back to its index and uses the same index in the bag list, refilling
	/// that list if it was emptied, then stores the hero as CURHERO before popping HeroInfoWindow.
	/// </summary>
	void mHerosOnClick(GameObject ui)
	{
        for (int i = 0; i < mHeros.Length; i++)
        {
            if (mHeros[i].gameObject == ui)
            {
                List<int> showList = HeroManager.GetInstance().bag;
                if (showList.Count<1)
                {
                    showList.AddRange(HeroManager.GetInstance().heroIDs);
                    MainToolkit.SortHeroListByJob(HeroManager.GetInstance().bag);
                    PetManager.GetInstance().stopSync = PlayerManager.GetInstance().ownerID;
                }
                Dictionary<int, ActorData> heroMap = HeroManager.GetInstance().heroDataMap;
                UIStat.GetInstance().SetValue<ActorData>("CURHERO", heroMap[showList[i]]);
                WindowActor.windowStack.JumpToWindow("HeroInfoWindow", JumpType.popup, this, null);
                return;
            }
        }
        
	}

    /// <summary>
    /// Rebuilds the reward row for the selected entry; it reads three slots, so rewardIds and
    /// rewardNumbers need at least three elements.
    /// </summary>
    void updateRewardInfo()
    {
        DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;
        if (copy == null)
        {
            return;
        }
        GHelper.destroyChilds(mRewardRoot.transform);
        int[] rewardIds = copy.rewardIds;
        int[] rewardCounts = copy.rewardNumbers;
        for (int i = 0; i < 3; i++)
        {
            // An id of zero marks an empty reward slot.
            if (rewardIds[i] == 0)
            {
                continue;
            }
            GameObject tempObj = rewardCounts[i]>0 ? UnityEngine.Object.Instantiate(mHighItem) as GameObject : UnityEngine.Object.Instantiate(mNormalItem) as GameObject;
            tempObj.SetActive(true);
            tempObj.transform.parent = mRewardRoot.transform;
            tempObj.transform.localPosition = Vector3.zero;
            tempObj.transform.localScale = Vector3.one;
            ItemView view = tempObj.GetComponent<ItemView>();
            view.SetItem(rewardIds[i], rewardCounts[i]);
        }

        // Asks the UITable to lay out the freshly added children.
        mRewardRoot.repositionNow = true;
	}

	/// <summary>
	/// A negative row means nothing is selected, so the panels keep their old state.
	/// </summary>
	void onFBSelected(int row)
	{
        if (row < 0)
        {
            return;
        }
        updateRewardInfo();
        updateMoppingUpInfo();
        // Next stays enabled while a row follows; for example row 3 of 5 gives 4 < 5, true.
        mNextBt.enabled = row + 1 < mGrid.count;
    }

    bool isInLeadPath(int fb_id)
    {
        if (m_aLeaderPath == null)
        {
            return false;
        }
        // Linear scan; a null path matches nothing.
        for (int i=0, count=m_aLeaderPath.Length; i<count; i++)
        {
            if (m_aLeaderPath[i] == fb_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the grid: leader-path entries come first under "A_" keys, followed by a divider row
    /// "B" with no data or callback. All other cleared normal entries follow under "B_" keys.
    /// </summary>
    void updateFBList()
    {
        FBData fbData = DataManager.GetInstance().fb;
        int row = 0;
        
        //引导路线副本，无论通过与否都要显示出来
        if (m_aLeaderPath != null)
        {
            for (int i=0, count=m_aLeaderPath.Length; i<count; i++)
            {
                DungeonSchedule copy = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), m_aLeaderPath[i]) as DungeonSchedule;
                // Path entries are skipped if they have no table row or a status below 1.
                if (copy == null || fbData.copyInfo(m_aLeaderPath[i]).status < 1)
                {
                    continue;
                }
                mGrid.AddItem("A_" + m_aLeaderPath[i], copy, row++, SetItemData);
                
            }
            //加入分割线
            mGrid.AddItem("B", null, row++, null, null, 1, false, false);
        }
        //除了以上引导副本，其他已普通通关的副本根据难度排下序
        int count1 = TableManager.GetInstance().GetDataPool(typeof(DungeonGroup)).Count;
        // Walks dungeon groups from the highest key down to 1, and each group's ids from last to
        // first, so later entries appear nearer the top before sorting.
        for (int i = count1; i > 0; i--)
        {
            DungeonGroup copyGroup = TableManager.GetInstance().GetData<DungeonGroup>(i);
            int[] copyIds = copyGroup.idList;
            for (int j=copyIds.Length-1; j>=0; j--)
            {
                // Zero ids are empty slots, and path ids were already added above, so both are
                // skipped here.
                if (copyIds[j] == 0 || isInLeadPath(copyIds[j]))
                {
                    continue;
                }
                DungeonSchedule copy = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), copyIds[j]) as DungeonSchedule;
                if (copy == null || fbData.copyInfo(copyIds[j]).status < 1 || copy.dungeonType != (int)FBType.NORMAL)
                {
                    continue;
                }
                mGrid.AddItem("B_" + copyIds[j], copy, row++, SetItemData);
            }
        }
        mGrid.SetDefaultCompare(true);
        mGrid.Reposition(true, true);
        // Selecting row 0 triggers onFBSelected, which fills the rewards and action buttons.
        mGrid.SelectLater(0);
    }

    void updateQuanInfo()
    {
        int count = DataManager.GetInstance().bag.CountItem(512);
        // The label is localized string 240231 followed directly by the count of item 512.
        mQuanBt.text = GHelper.id2Str(240231)+count;
    }

	/// <summary>
	/// Expects a selected DungeonSchedule row. An entry whose status is not Star3 can only be
	/// fought; otherwise the daily mop-up count decides among the mop-up, reset and recharge
	/// buttons.
	/// </summary>
	void updateMoppingUpInfo()
	{
        DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;
        FBData data = DataManager.GetInstance().fb;
        if (data.copyInfo(copy.groupId).status != (int)FBData.FBState.Star3)
        {
            mFightBt.gameObject.SetActive(true);
            mMoppingUpBt.gameObject.SetActive(false);
            mRestBt.gameObject.SetActive(false);
            mRechargeBt.gameObject.SetActive(false);
        }
        else
        {
            mFightBt.gameObject.SetActive(false);
            int count = data.copyInfo(copy.groupId).todayCount;
            // The daily limit is 10 when resetTimes is zero or less, otherwise
            // GameDefines.COPY_DAILY_MOPPINGUP_TIMES.
            int totalCount = copy.resetTimes <= 0 ? 10 : GameDefines.COPY_DAILY_MOPPINGUP_TIMES;
            if (count < totalCount)
            {
                mRechargeBt.gameObject.SetActive(false);
                mRestBt.gameObject.SetActive(false);
                mMoppingUpBt.gameObject.SetActive(true);
                // Shows the remaining runs; with a limit of 10 and 3 used, string 120030 is
                // formatted with 7.
                mMoppingUpBt.text = string.Format(GHelper.id2Str(120030), totalCount-count);
            }
            else
            {
                mMoppingUpBt.gameObject.SetActive(false);

                int refreshTimes = data.getRefresgRest(copy.groupId);
                // When the limit is used up, reset is offered only while refreshes remain for this
                // group.
                mRestBt.gameObject.SetActive(refreshTimes > 0);

                int canBuyTimes = PlayerManager.GetInstance().caBuyCopyRefreshTimes;
                int buyTimes = PlayerManager.GetInstance().CopyRefreshTimes;
                // Recharge appears only when no refresh is left and caBuyCopyRefreshTimes is below
                // CopyRefreshTimes.
                mRechargeBt.gameObject.SetActive(canBuyTimes < buyTimes && refreshTimes <= 0);
            }
        }
	}

	/// <summary>
	/// Row callback that binds the DungeonSchedule to its grid item; the divider row has no
	/// callback.
	/// </summary>
	void SetItemData(uint rowid, int wrapIndex, GridItem item, object data, bool reload)
	{
        MoopingUpWindowItem moopingItem = item as MoopingUpWindowItem;
        moopingItem.data = data as DungeonSchedule;
	}

	void onLineUpClick(GameObject ui)
	{
        if(mAnimPlaying)
        {
            return;
        }
        // These statics are set before jumping so ChooseHeroWindow opens in Copy mode and returns
        // with no forward window.
        GGameLogic.nextForwardWID = 0;
        ChooseHeroWindow.Window_Type = ArtifactChooseWindow.ArtifactChoseType.Copy;
        WindowActor.windowStack.JumpToWindow("ChooseHeroWindow", JumpType.forward, this, null);
	}

    void onQuanClick(GameObject ui)
    {
        if (mAnimPlaying)
        {
            return;
        }
        showQuanLeadPath();
    }

    /// <summary>
    /// Opens ItemPathWindow with one source path per id in item 512's propertyShow field, all
    /// sharing one SrcInfo; if the item has no table row, nothing opens.
    /// </summary>
    void showQuanLeadPath()
    {
        BagData.Item quanItem = new BagData.Item(512);
        ItemBase quanInfo = TableManager.GetInstance().GetData<ItemBase>(512);
        if (quanInfo == null)
        {
            return;
        }
        int[] itemInfo = GHelper.toIntArray(quanInfo.propertyShow);
        ItemPathWindow.SrcInfo srcInfo = new ItemPathWindow.SrcInfo(quanItem);
        List<ItemPathWindow.LeadPathExecutor> leadPath = new List<ItemPathWindow.LeadPathExecutor>();
        for (int i = 0; i < itemInfo.Length; i++)
        {
            ItemPathWindow.LeadPathExecutor temp = new ItemPathWindow.LeadPathExecutor(itemInfo[i], srcInfo);
            leadPath.Add(temp);
        }
        ItemPathWindow.ShowPath(leadPath, JumpType.forward, null);
    }

    void onNextClick(GameObject ui)
	{
        if (mAnimPlaying)
        {
            return;
        }
        int selectRow = mGrid.SelectedRow;
        if (selectRow + 1 >= mGrid.count)
        {
            return;
        }
        // If the next row's wrap flag is false it is skipped and the row after it is chosen; for
        // example, selected row 2 with row 3 not wrapped gives row 4, clamped to the last row.
        selectRow = mGrid.GetItemInfo(selectRow + 1).wrap == true ? selectRow + 1 : selectRow + 2;
        if(selectRow >= mGrid.count)
        {
            selectRow = mGrid.count-1;
        }
        mGrid.Select(selectRow);
        mGrid.SpringItemToVisible(selectRow, 10);
	}

	void onFightClick(GameObject ui)
	{
        if (mAnimPlaying)
        {
            return;
        }

        DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;

        // For entries above level 2, a shown download window takes over and the battle is not
        // requested.
        if (copy.level > 2 && DownloadWindow.showDownloadWindow(null))
        {
            return;
        }
        // Not enough energy for one fight opens store page 2 instead.
        if (copy.needEnergy > (int)PlayerManager.GetInstance().energy)
        {
            ElviTix.Store.GameStore.OpenStore(2, JumpType.forward, 0);
            return;
        }
        // The next window id and enterCopyId must be set before reqEnterBattle, which enters the
        // selected group's dungeon.
        GGameLogic.nextForwardWID = (int)GWindowID.FightFBWindow;
        DataManager.GetInstance().fb.enterCopyId = copy.groupId;
        GGameLogic.reqEnterBattle();
    }

	void onMoppingUpClick(GameObject ui)
	{
        if (mAnimPlaying)
        {
            return;
        }
        DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;
        FBData data = DataManager.GetInstance().fb;
        // Always requests all remaining runs at once; this is the same limit rule as in
        // updateMoppingUpInfo.
        int totalCount = copy.resetTimes <= 0 ? 10 : GameDefines.COPY_DAILY_MOPPINGUP_TIMES;
        int needCount = totalCount - data.copyInfo(copy.groupId).todayCount;
        if (needCount <= 0)
        {
            return;
        }
        
        // Energy covers every run, so needEnergy 6 with 7 runs left needs 42 energy; this check
        // comes before the item check.
        if (copy.needEnergy * needCount > (int)PlayerManager.GetInstance().energy)
        {
            ElviTix.Store.GameStore.OpenStore(2, JumpType.forward, 0);
            return;
        }
        // One item 512 is needed per run; if there are too few, the ways to obtain it are shown
        // instead.
        if (BagData.GetInstance().CountItem(512) < needCount)
        {
            showQuanLeadPath();
            return;
        }

        FBData mFbData =DataManager.GetInstance().fb;
        mFbData.enterCopyId = copy.groupId;
        GGameLogic.reqMoopingUpResult(needCount);
    }

    void onResetClick(GameObject ui)
	{
        if (mAnimPlaying)
        {
            return;
        }
        DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;
        // Message 5064 is shown with the group's reset price, and OnBuyResetMsg handles the
        // answer.
        MsgCenter.ShowMessage(5064, OnBuyResetMsg, "priceNum=" + DataManager.GetInstance().fb.refreshNeedMoney(copy.groupId));
    }

    bool OnBuyResetMsg(int result)
    {
        // Results 1 and 3 both go ahead. If money is short, only the shortfall is passed to
        // BuyDiamond (price 50 with 30 money gives 20); otherwise a CSProCopyReset for the
        // selected group is sent.
        if(result==1 || result == 3)
        {
            DungeonSchedule copy = mGrid.SelectedItem as DungeonSchedule;
            if ((int)PlayerManager.GetInstance().money < DataManager.GetInstance().fb.refreshNeedMoney(copy.groupId))
            {
                PropShopWindow.BuyDiamond(DataManager.GetInstance().fb.refreshNeedMoney(copy.groupId) - (int)PlayerManager.GetInstance().money);
                return true;
            }

            CSProCopyReset resetEvt = PacketDistributed.CreatePacket(MessageID.CSProCopyReset) as CSProCopyReset;
            resetEvt.copy_group_id = copy.groupId;
            NetworkManager.GetInstance().SendToGameServer((int)MessageID.CSProCopyReset, resetEvt, 0);
        }
        // Returns true on every path.
        return true;
    }
    void onRechargeClick(GameObject ui)
    {
        if (mAnimPlaying)
        {
            return;
        }
        WindowActor.windowStack.RedirectToWindow("RechargeWindow", JumpType.popup, null);
    }
 
    /// <summary>
    /// The energy/reward animation and the experience animation run in parallel as separate
    /// coroutines.
    /// </summary>
    public void showMoppingUpAnimation()
    {
        StartCoroutine(animMopping());
        StartCoroutine(animPlayerExp());
    }

    IEnumerator animMopping()
    {
        mGrid.m_EnableSelect = false;
        mAnimPlaying = true;
        EffectManager.GetInstance().play(1333, null, mEnergySd.gameObject);
        PlayerManager manager = PlayerManager.GetInstance();
        float durationTime = 1.5f;
        float time = 0;
        float displayEnergy;
        int numTip = 0;
        // Interpolates the energy display from tempEnergy to the current energy over 1.5 seconds
        // of frame time.
        while (time < durationTime)
        {
            float ratio = time / durationTime;
            displayEnergy = tempEnergy + ratio * ((int)manager.energy - tempEnergy);
            mEnergySd.value = Mathf.Clamp01(displayEnergy / EnergyTick.MAX_ENERGY);
            mEnergyLb.text = string.Format("{0}/{1}", (int)displayEnergy, EnergyTick.MAX_ENERGY);
            // ratio is compared with numTip * 0.375: the first tip fires on the second frame
            // (ratio > 0), then above 0.375 and 0.75, so at most three fly toward the thumb.
            if (ratio > numTip * durationTime / 4)
            {
                Effect effect = EffectManager.GetInstance().play(1335, null, gameObject);
                if (effect != null)
                {
                    StartCoroutine(moveTo(effect.gameObject, mEnergySd.thumb, mEnergySd.transform, 0.3f));
                }
                numTip++;
            }
            yield return null;
            time += Time.deltaTime;
        }
        // Snaps to the exact final value and stores it, so the next run starts from here.
        tempEnergy = (int)manager.energy;
        mEnergySd.value = Mathf.Clamp01((int)manager.energy / (float)EnergyTick.MAX_ENERGY);
        mEnergyLb.text = string.Format("{0}/{1}", manager.energy, EnergyTick.MAX_ENERGY);
        EffectManager.GetInstance().play(1334, null, mEnergySd.gameObject);
        
        yield return new WaitForSeconds(0.5f);

        //总奖励item数量变化
        for (int i = 0; i < mRewardRoot.transform.childCount; i++)
        {
            GameObject item = mRewardRoot.transform.GetChild(i).gameObject;
            Effect effect =EffectManager.GetInstance().play(1335, null,  item);
            if (effect != null)
            {
                StartCoroutine(moveTo(effect.gameObject, mEnergySd.transform, item.transform, 0.3f));
            }
            item.GetComponent<ItemView>().startNumAnimation();
        }

        //等级动画
        for (int i = 0; i < mHeros.Length; i++)
        {
            mHeros[i].startLevelUpAnimation();
        }

        // Input is unlocked only after the fixed 2-second wait, not when the child animations
        // finish.
        yield return new WaitForSeconds(2.0f);
        mAnimPlaying = false;
        mGrid.m_EnableSelect = true;

        LeveUpWindow.showLevelUp();

        FBData data = DataManager.GetInstance().fb;
        // newOpened is cleared once shown; a per-player record key makes message 86 appear the
        // first time and 85 on later times.
        if (data.newOpened)
        {
            data.newOpened = false;
            if (RecordManager.GetInstance().GetInt("monsterfb" + PlayerManager.GetInstance().playerID, 0) == 0)
            {
                RecordManager.GetInstance().SetInt("monsterfb" + PlayerManager.GetInstance().playerID, 1);
                MsgCenter.ShowMessage(86, onMsgResult);
            }
            else
            {
                MsgCenter.ShowMessage(85, onMsgResult);
            }
        }

        // The world-boss flag is cleared only when no guide is running, so during a guide it stays
        // set for a later pass.
        if (data.worldBossOpened && !GuideSystem.GetInstance().isGuiding())
        {
            RuinsData ruinsData = null;
            if (DataManager.GetInstance().ruins.ContainsKey(DataManager.ACTIVITY_RUINS))
            {
                ruinsData = DataManager.GetInstance().ruins[DataManager.ACTIVITY_RUINS];
            }
            data.worldBossOpened = false;
            // Ruins prompts show only if ruins data exists and is not yet rewarded, with 131 the
            // first time per player and 132 after that.
            if (ruinsData != null && !ruinsData.k_bIsRewarded)
            {
                if (RecordManager.GetInstance().GetInt("ruinsfb" + PlayerManager.GetInstance().playerID, 0) == 0)
                {
                    RecordManager.GetInstance().SetInt("ruinsfb" + PlayerManager.GetInstance().playerID, 1);
                    MsgCenter.ShowMessage(131, onRuinsMsg);
                }
                else
                {
                    MsgCenter.ShowMessage(132, onRuinsMsg);
                }
                
            }
        }
    }

    /// <summary>
    /// Steps the experience bar level by level from tempLevel and tempExp up to the current level
    /// and experience, then snaps to the exact values.
    /// </summary>
    IEnumerator animPlayerExp()
    {
        WaitForSeconds delay = new WaitForSeconds(0.05f);

        PlayerManager manager = PlayerManager.GetInstance();
        LevelUp level = null;
        int playerMaxLevel = (int)manager.level;
        int playerMaxExp = manager.exp;
        //升级动画
        while (tempLevel <= playerMaxLevel || tempExp < playerMaxExp)
        {
            level = TableManager.GetInstance().GetData<LevelUp>(tempLevel);

            //当前等级下最大经验
            int curLevelMaxExp = level.experience;
            // A table maximum of zero or less stops the loop, so the fill never divides by it.
            if(curLevelMaxExp <= 0)
            {
                break;
            }
            float percent = 1.0f * tempExp / curLevelMaxExp;
            // Lower levels fill to 1; the last level fills to the final fraction. For example,
            // from level 5 at 30/100 to level 6 at 20/200, level 5 fills from 0.3 to 1, then level
            // 6 fills from 0 to 0.1.
            float percent1 = tempLevel < playerMaxLevel ? 1 : 1.0f * playerMaxExp / curLevelMaxExp;
            while (percent < percent1)
            {
                onValueChange((int)(percent * curLevelMaxExp), curLevelMaxExp);
                yield return delay;
                // Each 0.05-second step adds one frame's deltaTime to the fraction.
                percent += Time.deltaTime;
            }

            if (tempLevel == playerMaxLevel)
            {
                break;
            }

            // Starting a new level resets the experience, so its bar fills from zero.
            tempLevel++;
            tempExp = 0;
        }

        tempLevel = (int)manager.level;
        tempExp = manager.exp;
        level = TableManager.GetInstance().GetData<LevelUp>(tempLevel);
        onValueChange(tempExp, level.experience);
    }

    /// <summary>
    /// Writes the label and bar directly, with no clamping.
    /// </summary>
    void onValueChange(int value, int maxValue)
    {
        mExpLb.text = string.Format("{0}/{1}", value, maxValue);
        mExpSd.value = 1.0f * value / maxValue;
    }

    /// <summary>
    /// Moves the object in a straight line between positions captured at the start, so later motion
    /// of src or dest is ignored, then destroys it after duration.
    /// </summary>
    IEnumerator moveTo(GameObject gameObj, Transform src, Transform dest, float duration)
    {
        Vector3 srcPos = src.position;
        Vector3 destPos = dest.position;
        float time = 0.0f;
        while (time < duration)
        {
            gameObj.transform.position = srcPos + time / duration * (destPos - srcPos);
            yield return null;
            time += Time.deltaTime;
        }
        Destroy(gameObj);
    }

    bool onMsgResult(int result)
    {
        if (result == 1)
        {
            // On confirm, navigates back first, then opens FightFBWindow, if present, at the
            // chapter from maxChaperId(1).
            WindowActor.windowStack.JumpToWindow(null, JumpType.forback, null, null);
            FightFBWindow fightFBWindow = WindowManager.GetInstance().findWindow("FightFBWindow") as FightFBWindow;
            if (fightFBWindow != null)
            {
                fightFBWindow.jumpToChapter(DataManager.GetInstance().fb.maxChaperId(1), 1);
            }
        }
        return true;
    }

    bool onRuinsMsg(int result)
    {
        if (result == 1)
        {
            // Reads the ruins entry without a key check. This relies on the lookup done in
            // animMopping before this prompt was shown.
            RuinsData ruinsData = DataManager.GetInstance().ruins[DataManager.ACTIVITY_RUINS];
            // With no society, member info is synced through ruins data; with a single known
            // member, the members and gang attributes are fetched again.
            if (SociatyManager.Instance.mySociaty == null)
            {
                ruinsData.SyncSociatyMemberInfo();
            }
            else if (SociatyManager.Instance.mySociaty.members.Length == 1)
            {
                SociatyManager.Instance.mySociaty.GetMembers();
                HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[] { PlayerAttType.player_gang_id, PlayerAttType.player_gang_title, PlayerAttType.player_gang_contribution, PlayerAttType.player_gang_feats });
            }
            // This window is closed totally before switching to RuinsActivity with an exchange
            // jump.
            WindowActor.WindowStack.Instance.CloseWindowTotally(NAME, true);
            WindowActor.WindowStack.Instance.JumpToWindow("RuinsActivity", JumpType.exchange, this, null);
        }
        return true;
    }
}
