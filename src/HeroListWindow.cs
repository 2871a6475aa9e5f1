/*
 * Shows the player's heroes in a scrolling grid, split into a normal group and a special group by
 * static filter bitmasks and narrowed by a job tab. StartProcess builds the hero list from config
 * and the hero bank, then fills the grid, and Update reloads it whenever the selected tab changes.
 * When a bag item is being applied to heroes, a tap sends one use request, while a press-and-hold
 * previews extra uses on the local actor data and sends them as one request when the hold ends.
 * Scroll position and tab are saved to UIStat and restored on the next open.
 */
using com.elvitix.mo.message;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using static TipView;

public class HeroListWindow : WindowActor
{
    public const string WindowID = "HeroListWindow";
    WindowStatement m_status { get { return statement; } }
    public const string CHOSEN_HERO = "CHOSEN_HERO";

    /// <summary>
    /// Seconds between job/rarity display flips: x while DoesJobRarityRot is true, y while it is
    /// false.
    /// </summary>
    public Vector2 m_JobRarityTime = new Vector2(2f, 2.5f);

    /// <summary>
    /// Static, so a mode set by one window instance or message stays active until OnCloseThisClick
    /// resets it to normal.
    /// </summary>
    public static int NormalFilters;
    public static int SpecFilters;
    public UnityEngine.Object m_UnlockedPrefab;
    public HeroListGridItem m_Spector;
    public GridSupport m_Grid;
    public UIToggle[] m_TabToggles;
    public UILabel m_TxtExpCaptureNum;

    private List<ActorData> m_AllHeroData = new List<ActorData>();
    /// <summary>
    /// Tab index currently shown in the grid; Update compares it with m_using and reloads when they
    /// differ.
    /// </summary>
    private int m_iChosenJob = -1;
    private bool DoesJobRarityRot;
    private float DoesJobRarityRotInterval;
    private bool m_LoadCompleted;

    /// <summary>
    /// Number of item uses previewed during the current hold, committed by UseItem and then reset
    /// to 0.
    /// </summary>
    private int mSelectedIndex;
    private string m_ExpCapNumStr;
    /// <summary>
    /// False while the player holds a hero item; PreUseItem previews only in that state.
    /// </summary>
    private bool m_bOperating = true;

    /// <summary>
    /// Index of the first active tab toggle, written by OnTabToggle_Changed.
    /// </summary>
    private int m_using = 0;
    /// <summary>
    /// True from sending a use-item request until OnItemUsed receives the reply; it blocks further
    /// hold previews.
    /// </summary>
    private bool m_doing = false;

    #region Window Actions
    public static void SetNormalFilter()
    {
        // Only unlocked heroes count as normal; heroes carrying both the un_promoted and
        // un_upgradeable bits count as special.
        NormalFilters = (int)ActorFilterBits.is_unlocked;
        SpecFilters = (int)(ActorFilterBits.un_promoted | ActorFilterBits.un_upgradeable);
    }
    public static void SetEVOFilter()
    {
        NormalFilters = (int)ActorFilterBits.is_unlocked;
        SpecFilters = 0;
        // A hero is normal only if it has every NormalFilters bit, here both is_unlocked and
        // evo_highlight.
        NormalFilters |= (int)ActorFilterBits.evo_highlight;
        SpecFilters |= (int)ActorFilterBits.evo_disabled;
        SpecFilters |= (int)ActorFilterBits.un_unlocked;
    }
    public static void SetLVUPFilter()
    {
        NormalFilters = (int)ActorFilterBits.is_unlocked;
        SpecFilters = 0;
        NormalFilters |= (int)ActorFilterBits.lvup_highlight;
        SpecFilters |= (int)ActorFilterBits.lvup_disabled;
        SpecFilters |= (int)ActorFilterBits.un_unlocked;
    }
    public static void SetFightHeroFilter()
    {
        NormalFilters = (int)ActorFilterBits.is_unlocked;
        SpecFilters = 0;
        NormalFilters |= (int)ActorFilterBits.support_hero;
        SpecFilters |= (int)ActorFilterBits.un_unlocked;
        SpecFilters |= (int)ActorFilterBits.support_hero_disable_at_normal;
    }
    public static void SetStarHeroFilter()
    {
        NormalFilters = (int)ActorFilterBits.is_unlocked;
        SpecFilters = 0;
        NormalFilters |= (int)ActorFilterBits.star_highlight;
        SpecFilters |= (int)ActorFilterBits.star_disabled;
        SpecFilters |= (int)ActorFilterBits.un_unlocked;
    }
    /// <summary>
    /// Ignored unless the window is resumed; the new filters only affect the grid at the next
    /// ReloadHeros.
    /// </summary>
    protected override void OnRecievedMsg(string action)
    {
        if (m_status != WindowStatement.resume)
            return;
        if (string.IsNullOrEmpty(action))
            return;
        if (action == "SetNormalFilter")
            SetNormalFilter();
        else if (action == "SetEVOFilter")
            SetEVOFilter();
        else if (action == "SetLVUPFilter")
            SetLVUPFilter();
        else if (action == "SetFightHeroFilter")
            SetFightHeroFilter();
        else if (action == "SetStarHeroFilter")
            SetStarHeroFilter();
    }
    private void UpdateExpCapNum()
    {
        // Does nothing when no label is assigned.
        if (!m_TxtExpCaptureNum)
            return;

        BagWindow.UsingItem usingitem = DataManager.DataInstance.gmStatus.GetValue<BagWindow.UsingItem>(BagWindow.USING_ITEM);
        // The count is visible only while the raise flag is set and an item is being used, so
        // nothing below runs otherwise.
        m_TxtExpCaptureNum.gameObject.SetActive(UIStat.HasAnyFlags(UIKeeper.RaiseOpenedFlag) && usingitem != null && usingitem.usingitem != null);
        if (!m_TxtExpCaptureNum.gameObject.activeSelf)
            return;
        if (string.IsNullOrEmpty(m_ExpCapNumStr))
            m_ExpCapNumStr = Strings.LookUpDictionary(240274);
        // The parameter is declared before the template is formatted, so the text shows the
        // current bag count of the item in use.
        UIParamsPool.__DEF__.Declare("expCaptureNum", BagData.GetInstance().CountItem(usingitem.usingitem.itemsettings.ItemID));
        m_TxtExpCaptureNum.text = Strings.DefaultComplateStr(m_ExpCapNumStr);
    }
    #endregion

    #region MonoBehaviour Events
    public override string name { get { return WindowID; } }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        HeroManager.GetInstance().HeroListeners.Remove(OnHeroChangedEvent);
        clearVertexCach();
        // Saved so that the next window's first ReloadHeros can restore the scroll position.
        UIStat.Instance.SetValue<Vector3>("HeroListWindow.lastPosition", m_Grid.m_RealTimeGrid.scrollView.transform.localPosition);
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(StartProcess());
    }

    IEnumerator StartProcess()
    {
        UIParamsPool.__DEF__.Declare("maxLv", MainToolkit.ConstInteger((int)HeroConfigs.maxLv));
        // The one-frame yield below runs the grid and toggle setup on the next frame.
        m_AutoUnload = true;
        UpdateExpCapNum();
        yield return null;

        //order dispatch
        if (!WindowActor.global.IsTargetWindow(WindowID))
        {
            // Runs only when the window is not opened as a jump target; the saved tab index is
            // taken out of UIStat and used directly as a toggle index.
            int iPage = UIStat.Instance.RemoveValue<int>("HeroListWindow.lastPage");
            m_TabToggles[iPage].value = true;
        }
        // Called by hand before the onChange handlers are added, so m_using picks up the restored
        // tab.
        OnTabToggle_Changed();
        m_Grid.OnChildClick = OnHeroSelected;
        for (var i = 0; i < m_TabToggles.Length; i++)
            m_TabToggles[i].onChange.Add(new EventDelegate(this, "OnTabToggle_Changed"));

        GetAllHeros();
        // Set to the same value Update checks, so Update does not reload a second time right after
        // the first load.
        m_iChosenJob = m_using;

        yield return null;
        int u = 0;
        // Index 0 is the scroll target unless a saved scroll position is restored.
        ReloadHeros(null, u);
        HeroManager.GetInstance().HeroListeners.Add(OnHeroChangedEvent);
        m_LoadCompleted = true;
    }

    protected override void Update()
    {
  

        // Nothing happens until StartProcess has finished its first reload.
        if (!m_LoadCompleted)
            return;

        if (m_iChosenJob != m_using)
        {
            m_iChosenJob = m_using;
            ReloadHeros(null, 0);
        }

        DoesJobRarityRotInterval += Time.deltaTime;
        // Example with the default (2, 2.5): the job view lasts 2 seconds, then the other view
        // lasts 2.5 seconds, and so on.
        float interval = this.DoesJobRarityRot ? this.m_JobRarityTime.x : this.m_JobRarityTime.y;
        if (interval <= DoesJobRarityRotInterval)
        {
            DoesJobRarityRotInterval = 0f;
            this.DoesJobRarityRot = !this.DoesJobRarityRot;
            for (int i = 0; i < m_Grid.currentCount; i++)
                m_Grid.GetActiveItem(i).gameObject.SendMessage("SwitchJobRarity", this.DoesJobRarityRot, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion

    #region UI Logic
    /// <summary>
    /// The last argument is only the fallback scroll index; when instance appears in the list, the
    /// grid scrolls to that hero's item instead.
    /// </summary>
    private void ReloadHeros(List<ActorData> actors, ActorData instance, int heroDataTypeAsInt)
    {
        int countNormal = 0, countSpecial = 0;

        m_Grid.DisableAllGridItem();
        int targetIndex = heroDataTypeAsInt;
        HeroListGridItem item = null;

        for (int i = 0; i < actors.Count; i++)
        {
            ActorData ad = actors[i];
            //supporthero check
            if ((NormalFilters & (int)ActorFilterBits.support_hero) != 0
                && HeroManager.GetInstance().IsSupportHero(ad.heroid))
                continue;
            UIParamsPool.__DEF__.Declare("heroid", ad.heroid);
            //filter
            HeroListGridItem itemHelp;
            var _filter = HeroListGridItem.GetActorFilters(ad);

            int filter = 0;
            // The normal check runs first, so a hero that matches both masks counts as normal.
            // Example: with the EVO masks, an actor with is_unlocked and evo_highlight is normal,
            // while one with evo_disabled and un_unlocked is special.
            if ((_filter & NormalFilters) == NormalFilters)
            {
                filter = NormalFilters;
                countNormal++;
            }
            else if ((_filter & SpecFilters) == SpecFilters)
            {
                filter = SpecFilters;
                countSpecial++;
            }
            
            // Heroes that match neither mask get no grid item.
            if (filter == 0) continue;
            // The name differs for unlocked and locked heroes, so disabled items are reused by
            // name only for a hero in the same lock state.
            string name = MainToolkit.NameAs(ad.isUnlocked ? "E" : "M", ad.heroid);
            itemHelp = m_Grid.GetDisableItem(name) as HeroListGridItem;
            if (!itemHelp)
                itemHelp = m_Grid.AddItem(name, m_UnlockedPrefab) as HeroListGridItem;
            else
                m_Grid.EnableGridItem(name, itemHelp);

            itemHelp.SetActor(ad, filter);

            if (instance == ad)
                item = itemHelp;

            HeroListItem hli = itemHelp.GetComponent<HeroListItem>();
            // Every item gets the hold handler, so press-and-hold works on any listed hero.
            hli.m_BtnAgent.durativeEvent = OnHoldItem;
            hli.cActor = ad;
        }

        // The special-group header item is shown only when at least one hero is special.
        if (countSpecial == 0)
            m_Grid.DisableGridItem(m_Spector);
        else
            m_Grid.EnableGridItem("H_Spector", m_Spector);
        m_Grid.Reposition(false, new HeroListGridItem.HeroListCompare());

        // The saved scroll position is restored only on the first load of a window that was not
        // opened as a jump target; every later reload scrolls to an item.
        if (!m_LoadCompleted && !WindowActor.global.IsTargetWindow(WindowID) && UIStat.Instance.HasValue<Vector3>("HeroListWindow.lastPosition"))
        {
            Vector3 _lastPosition = UIStat.Instance.RemoveValue<Vector3>("HeroListWindow.lastPosition");
            MainToolkit.ResetPanelClipPosition(m_Grid.m_RealTimeGrid.scrollView.panel, _lastPosition);
        }
        else
        {
            if (item)
                targetIndex = m_Grid.FindActiveIndex(item.gameObject);
            m_Grid.SpringItemToTop(targetIndex);
        }
        // Resets the job/rarity cycle so that the refreshed items start on a fresh interval.
        DoesJobRarityRot = true;
        DoesJobRarityRotInterval = 0;

        UIStat.Instance.SetValue<int>("HeroListWindow.lastPage", m_iChosenJob);
    }
    private void ReloadHeros(ActorData instance, int heroDataTypeAsInt)
    {
        // Tab 0 shows every hero; any other tab index is cast to JobType and used as a job filter.
        if (m_iChosenJob == 0)
        {
            ReloadHeros(m_AllHeroData, instance, heroDataTypeAsInt);
        }
        else
        {
            ActorJobFilter filter = new ActorJobFilter((JobType)m_iChosenJob, false);
            var results = Filter<ActorData>.FilterTargets(m_AllHeroData, filter);
            ReloadHeros(results, instance, heroDataTypeAsInt);
        }
    }
    private void GetAllHeros()
    {
        // LVUP is applied after EVO, so its masks win when both flags are set.
        if (UIStat.HasAnyFlags(UIStat.HasEVO))
            SetEVOFilter();
        if (UIStat.HasAnyFlags(UIStat.HasLVUP))
            SetLVUPFilter();
        // The header item is given the current special mask, so it must be set after the flags
        // choose the masks.
        m_Spector.SetActor(null, SpecFilters);

        this.m_AllHeroData.Clear();
        int[] heros;
        // If the config string does not parse as an ID array, the integer value is read as a count
        // N and the IDs 1 to N+1 are used; for example, a count of 3 gives 1, 2, 3 and 4.
        if (!Strings.ParseArray(MainToolkit.ConstString((int)LimitedConfigs.op_hero_units), out heros))
        {
            int count = MainToolkit.ConstInteger((int)LimitedConfigs.op_hero_units);
            heros = new int[count + 1];
            for (int i = 0; i < heros.Length; i++)
                heros[i] = i + 1;
        }
        for (int i = 0; i < heros.Length; i++)
        {
            ActorData actor = null;
            int id = heros[i];
            if (HeroManager.GetInstance().heroBank.ContainsKey(id))
                actor = HeroManager.GetInstance().heroBank[id];
            else actor = new ActorData(id, 0, 0);

            // IDs without hero data are skipped.
            if (actor.heroData == null)
                continue;

            this.m_AllHeroData.Add(actor);
        }
    }
    #endregion

    protected override bool OnCloseThisClick()
    {
        // Clears the evolve, level-up and raise modes and restores the normal masks, so the next
        // open starts in plain mode.
        UIStat.RemoveFlag(UIStat.HasEVO | UIStat.HasLVUP | UIKeeper.RaiseOpenedFlag);
        SetNormalFilter();
        return true;
    }

    void OnHoldItem(GameObject item, Vector2 distance, bool pressed, bool doneClick)
    {
        HeroListItem _this = item.GetComponent<HeroListItem>();

        // The first press event only marks the hold; the else branch below returns while pressed
        // is true.
        if (pressed)
            m_bOperating = false;

        // A release or any drag commits the uses previewed so far and ends the hold.
        if (doneClick || distance.magnitude > 0.01f)
        {
            m_bOperating = true;
            this.UseItem(_this, mSelectedIndex);
            mSelectedIndex = 0;
        }
        else
        {
            BagWindow.UsingItem usingitem = DataManager.DataInstance.gmStatus.GetValue<BagWindow.UsingItem>(BagWindow.USING_ITEM);
            // The preview step runs only for hold ticks after the first press, with the raise flag
            // set, no request in flight and at least one item left.
            if (m_doing || m_bOperating || !UIStat.HasAnyFlags(UIKeeper.RaiseOpenedFlag)
                || pressed || doneClick || BagData.GetInstance().CountItem(usingitem.usingitem.itemsettings.ItemID) < 1)
                return;
            if (_this.supportExp && !PreUseItem(_this))
            {
                // A preview that stops before the hero reaches the cap sends the uses collected so
                // far at once.
                if (_this.cActor.player_level != PlayerManager.GetInstance().currentLvl || _this.cActor.mCurExp != HeroToolkit.LookUpHeroUpgradeExp( (int)_this.cActor.player_level ) )
                {
                    if (mSelectedIndex > 0)
                    {
                        UseItem(_this, mSelectedIndex);
                        mSelectedIndex = 0;
                    }
                }
            }
        }   
    }
    private bool PreUseItem(HeroListItem li)
    {
        if (UIStat.HasAnyFlags(UIKeeper.RaiseOpenedFlag))
        {
            //preview
            BagWindow.UsingItem usingitem = DataManager.DataInstance.gmStatus.GetValue<BagWindow.UsingItem>(BagWindow.USING_ITEM);
            // Returns false when the hero is already at the player's level with full experience.
            if (li.cActor.player_level >= PlayerManager.GetInstance().currentLvl && li.cActor.mCurExp >= HeroToolkit.LookUpHeroUpgradeExp((int)li.cActor.player_level ))
                return false;
            // Previewing one more use needs at least mSelectedIndex + 1 items; otherwise a message
            // is shown and the preview stops.
            if (BagData.GetInstance().CountItem(usingitem.usingitem.itemsettings.ItemID) < mSelectedIndex + 1)
            {
                MsgCenter.ShowMessage(124, new MsgCenter.MsgResult(CannotUseItemConfirm));
                return false;
            }
            usingitem.usingid = li.cActor.heroid;
            if (!m_bOperating)
            {
            mSelectedIndex++;
            if (string.IsNullOrEmpty(m_ExpCapNumStr))
                m_ExpCapNumStr = Strings.LookUpDictionary(240274);
            UIParamsPool.__DEF__.Declare("expCaptureNum", BagData.GetInstance().CountItem(usingitem.usingitem.itemsettings.ItemID) - mSelectedIndex);
             m_TxtExpCaptureNum.text = Strings.DefaultComplateStr(m_ExpCapNumStr);
            // Experience is added to the local actor data for the preview before any request is
            // sent.
            li.cActor.mCurExp = li.cActor.mCurExp + usingitem.usingitem.itemsettings.HeroExpAdd[1];

            // Example: level 5, 80 experience, 100 needed, 50 added gives 130; if the player level
            // is at least 6, the hero becomes level 6 with 30 experience. At the player level, the
            // experience is capped at the requirement, which ends the loop.
            while (li.cActor.mCurExp > HeroToolkit.LookUpHeroUpgradeExp( (int)li.cActor.player_level ) )
            {
                if ((int)li.cActor.player_level + 1 <= PlayerManager.GetInstance().currentLvl)
                {
                    if (li.cActor.mCurExp - HeroToolkit.LookUpHeroUpgradeExp((int)li.cActor.player_level ) > 0)
                    {
                        li.cActor.mCurExp = li.cActor.mCurExp - HeroToolkit.LookUpHeroUpgradeExp((int)li.cActor.player_level );
                        li.cActor.player_level++;
                        if ((int)li.cActor.player_level > PlayerManager.GetInstance().currentLvl)
                        {
                            return false;
                        }
                    }
                }
                else li.cActor.mCurExp = HeroToolkit.LookUpHeroUpgradeExp((int)li.cActor.player_level );

            }
            }
            return true;
        }
        return false;
    }
    private bool CannotUseItemConfirm(int result)
    {
        if (result == (int)MsgCenter.ResultCode.YES)
        {
            OnCloseThisClick();
            // A yes answer closes the item mode and jumps back to the previous window.
            WindowActor.global.JumpToWindow(null, WindowActor.JumpType.forback, this);
        }
        return true;
    
    }
    private bool UseItem(HeroListItem li, int useNumber = 1)
    {
       
        if (UIStat.HasAnyFlags(UIKeeper.RaiseOpenedFlag)){
             BagWindow.UsingItem usingitem = DataManager.DataInstance.gmStatus.GetValue<BagWindow.UsingItem>(BagWindow.USING_ITEM);
             // The bag must hold at least useNumber items, or the same message as the preview is
             // shown and no request is sent.
             usingitem.usenum = useNumber;
             if (BagData.GetInstance().CountItem(usingitem.usingitem.itemsettings.ItemID) < usingitem.usenum)
             {
                 MsgCenter.ShowMessage(124, new MsgCenter.MsgResult(CannotUseItemConfirm));
                 return false;
             }
             m_doing = true;
            usingitem.usingid = li.cActor.heroid;
            CSUseItem packet = PacketDistributed.CreatePacket(MessageID.CSUseItem) as CSUseItem;
            ItemInfo _itemInfo = new ItemInfo();
            _itemInfo.itemid = usingitem.usingitem.itemsettings.ItemID;
            _itemInfo.itemcount = usingitem.usenum;
            packet.oItemInfo = _itemInfo;
            packet.heroid = usingitem.usingid;
            // The reply to this request is handled by OnItemUsed, which clears m_doing.
            MainToolkit.NetProxy.Request(packet, MessageID.SCUseItemRet, new MainToolkit.RecieveNetMsgBrodcast(OnItemUsed));
            return true;
        }
        return false;
    }
    void OnHeroSelected(int index)
    {
        HeroListItem li = m_Grid.GetItemComponent<HeroListItem>(index);
        if (li == null)
            return;
        // Unlocked heroes are either fed one item, while the raise flag is set, or opened in the
        // detail window.
        if (li.cActor.isUnlocked)
        {
            TipCondition tips = TipManager.GetTipCondition("HeroTips");
            if (tips != null)
                tips.TouchThis(TipCondition.State.WhenClicked, li.cActor.heroid);
            UIParamsPool.__DEF__.Declare("heroid", li.cActor.heroid);
            DataManager.DataInstance.gmStatus.SetValue<int>(CHOSEN_HERO, li.cActor.heroid);
            if (UIStat.HasAnyFlags(UIKeeper.RaiseOpenedFlag))
            {
                int lv = HeroToolkit.LookUpHeroUpgradeExp((int)li.cActor.player_level);
                if (li.supportExp)
                {
                    // One item is used only while the hero has less than full experience or is
                    // below the player's level.
                    if (li.cActor.mCurExp < lv || (int)li.cActor.player_level < PlayerManager.GetInstance().currentLvl)
                        UseItem(li);
                }
            }
            else
                HeroDetailWindow.ShowHeroDetail(li.cActor);
        }
        else
        {
            // Locked heroes open the compose window when a compose tip exists for them, and
            // otherwise open their profile.
            if (TipManager.HasTip(string.Format("Hero.{0}.Compose", li.cActor.heroid)))
            {
                UpGradeWindow.textureID = string.Empty;
                UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Compose, li.cActor.heroData.composeID, BagData.GetInstance().AnyItem(li.cActor.heroData.composeID));
            }
            else HeroProfileWindow.ShowHeroProfile(li.cActor.heroid);
        }
    }
    void OnItemUsed(int caseid, object cp)
    {
        m_doing = false;
        this.UpdateExpCapNum();
    }
    void OnTabToggle_Changed()
    {
        // The first toggle that is on decides the tab; when none is on, m_using keeps its old
        // value.
        for (int i = 0; i < m_TabToggles.Length; i++)
            if (m_TabToggles[i] && m_TabToggles[i].value)
            {
                m_using = i;
                break;
            }
    }
    void OnHeroChangedEvent(ActorData argv, HeroDataType HeroDataTypeAsInt)
    {
        switch (HeroDataTypeAsInt)
        {
            // Only new_join is handled: the list is rebuilt, and the grid reloads and scrolls to
            // the new hero.
            case HeroDataType.new_join:
                GetAllHeros();
                ReloadHeros(argv, 0);
                break;
        }
    }
}
