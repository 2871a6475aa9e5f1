/*
 * Shows one hero as a grid entry in the upgrade window: its icon, level frame, attack value and a
 * row of equipment slots whose badges, tip names and labels depend on the action mode stored in
 * UIStat under "ACTIONTYPE_NAME". Setting ActorData fills the hero parts, binds the colour ring
 * arrays and caches the open UpGradeWindow. InitEquips must run after it to fill EquipItems and
 * the slots. A slot click stores the chosen item under "EQUIPINFO" and opens the upgrade window,
 * and ResetSelectPointState moves the shared selection marker onto this item. Hero, player and bag
 * events are subscribed in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using ElviTix;
using com.elvitix.mo.message;
using com.elvitix.constant;
using ElviTix.TableUtility;

public class HeroShowGridItem : GridItem
{
    /// <summary>
    /// Orders grid items by HeroListGridItem.SortIndex of their heroes, ascending; both arguments
    /// must be HeroShowGridItem, because the as-casts give null for anything else and ActorData is
    /// then read from it.
    /// </summary>
    public class HeroShowCompare : IComparer<GridItem>
    {
        public int Compare(GridItem x, GridItem y)
        {
            HeroShowGridItem x_item = x as HeroShowGridItem;
            HeroShowGridItem y_item = y as HeroShowGridItem;

            int HeroDistanceX = HeroListGridItem.SortIndex(x_item.ActorData);
            int HeroDistanceY = HeroListGridItem.SortIndex(y_item.ActorData);
            // The difference is negative, zero or positive as the comparer contract needs, e.g.
            // indices 2 and 5 give -3, so x sorts first.
            return HeroDistanceX - HeroDistanceY;
        }
    }

    /// <summary>
    /// Same ascending SortIndex ordering as HeroShowCompare, applied directly to ActorData values.
    /// </summary>
    public class HeroLocationCompare : IComparer<ActorData>
    {
        public int Compare(ActorData x, ActorData y)
        {
            int HeroDistanceX = HeroListGridItem.SortIndex(x);
            int HeroDistanceY = HeroListGridItem.SortIndex(y);
            return HeroDistanceX - HeroDistanceY;
        }
    }

    public UISprite HeroBody;
    public UISprite LevelBox;
    public UISprite QualityBox;
    public UISprite LineBox;
    
    /// <summary>
    /// Color_Box.
    /// </summary>
    public UISprite Color_Box;
    /// <summary>
    /// One sprite array per slot, rebound from Color_0, Color_1 and Color_2 in the ActorData
    /// setter; InitEquips reads it as ColorRing[slot][gemHole] and uses element 0's parent as the
    /// ring container, so it covers at most three slots.
    /// </summary>
    private UISprite[][] ColorRing = new UISprite[3][];
    /// <summary>
    /// Equipment icons.
    /// </summary>
    public UISprite[] EquipIcons;
    /// <summary>
    /// Equipment quality boxes.
    /// </summary>
    public UISprite[] EquipBoxes;
    /// <summary>
    /// Recast tips.
    /// </summary>
    public UILabel[] RecastTips;
    
    /// <summary>
    /// Color_0.
    /// </summary>
    public UISprite[] Color_0;
    
    /// <summary>
    /// Color_1.
    /// </summary>
    public UISprite[] Color_1;
    
    /// <summary>
    /// Color_2.
    /// </summary>
    public UISprite[] Color_2;
    
    /// <summary>
    /// Hp.
    /// </summary>
    public UILabel Hp;
    /// <summary>
    /// ATT.
    /// </summary>
    public UILabel Att;
    /// <summary>
    /// LV.
    /// </summary>
    public UILabel[] LuanchLV;
    /// <summary>
    /// LuanchShowEquipPot.
    /// </summary>
    public Transform[] LuanchShowEquipPot;
    /// <summary>
    /// LuanchEquipSelect.
    /// </summary>
    public UISprite LuanchEquipSelect;
    /// <summary>
    /// EquipBtns.
    /// </summary>
    public ButtonAgent[] EquipBtns;
    /// <summary>
    /// StarArray.
    /// </summary>
    public GameObject StarArray;
    /// <summary>
    /// Per-slot layout helpers; in gem-inlay mode Remap is called on a slot's entry after its gem
    /// rings are shown or hidden.
    /// </summary>
    public MapChildrenTrans[] Grids;
    /// <summary>
    /// The lvup tips.
    /// </summary>
    TipView[] LvUpTips;

    ActorData mActorData;
    /// <summary>
    /// Equipment of the shown hero, one entry per slot with null for an empty slot; it stays null
    /// until InitEquips runs, and OnPlayerDataChange, CanNextEquipLvUp and ResetSelectPoint all
    /// index it.
    /// </summary>
    BagData.Item[] EquipItems = null;

    /// <summary>
    /// Holds the resonance colour minus one (0 stays 0) as of the last InitEquips, and
    /// PlayEquipUpgradeEffect compares a fresh value against it to detect a step up.
    /// </summary>
    int equipColor = -1;                // -1 - 4 表示当前英雄身上装备达到的共鸣状态
    /// <summary>
    /// -1 means no slot has been chosen; SelectIndex and iPreEquipPos both expose it.
    /// </summary>
    int currSelectEquipIndex = -1;      // 当前选中装备 
    /// <summary>
    /// Looked up in the ActorData setter, so it is null if the upgrade window was not open when the
    /// hero was set.
    /// </summary>
    UpGradeWindow upGrade = null;

	/// <summary>
	/// Each subscription here has a matching removal in OnDestroy, so the managers stop calling
	/// this item once it is destroyed.
	/// </summary>
	void Start ()
	{
        PlayerManager.GetInstance().OnDataChanged.Add(OnPlayerDataChange);
        HeroManager.GetInstance().OnHeroDataChange.Add(OnHeroDataChanged);
        BagData.Instance.OnItemChanged.Add(onUpdItem);

        if (StarArray)
        {
            // onPress passes true on press and false on release, so the resonance view stays up
            // only while StarArray is held.
            UIEventListener.Get(StarArray).onPress = BtnEquipColor_Click;
        }
    }

	void OnDestroy()
	{
        PlayerManager.GetInstance().OnDataChanged.Remove(OnPlayerDataChange);
        HeroManager.GetInstance().OnHeroDataChange.Remove(OnHeroDataChanged);
        BagData.Instance.OnItemChanged.Remove(onUpdItem);
    }

    void OnHeroDataChanged(ActorData _mActorData, HeroDataType _eType)
	{
		// Events for other heroes are ignored; a quality change redraws only the level frame, and
		// an equipment change rebuilds every slot.
		if(_mActorData.ActorID != mActorData.ActorID) return;
		if (_eType == HeroDataType.quality && LevelBox)
		{
            GHelper.setSprite(LevelBox, Formatter.ReflectLevelBoxSpr(_mActorData.Lv, true));
		}
        if (_eType == HeroDataType.equip)
        {
            InitEquips();
        }
	}

    void OnPlayerDataChange(int dataType, object value)
    {
        if (dataType == 1000)    // 圣职变更 
        {
            // Each filled slot whose item level is below the current saintship gets a white level
            // label, which undoes the green that InitEquips gives when the level equals the
            // saintship.
            for (int i = 0; i < EquipItems.Length; i++)
            {
                if (EquipItems[i] == null) continue;
                if (EquipItems[i].ItemAttribute.level < (int)PlayerManager.GetInstance().CurrSaintship)
                {
                    LuanchLV[i].color = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
                }
            }
        }
    }

    void onUpdItem(BagData.Item _item)
    {
        if (!_item.bEquiped || _item.equip == null)
        {
            return;
        }
    }
    /// <summary>
    /// Aliases that forward to ActorData, SelectIndex and EquipBtns under other names; setting item
    /// runs the full ActorData setter.
    /// </summary>
    public ActorData item { get { return ActorData; } set { ActorData = value; } }
    public ActorData mHeroView { get { return ActorData; } }
    public int iPreEquipPos { get { return SelectIndex; } }
    public ButtonAgent[] mEquipItemEvent { get { return EquipBtns; } }
    public UILabel mZhanliLabel;
    public Transform mIndTooltipPoint;

    /// <summary>
    /// Setting a hero does not fill the equipment slots; InitEquips must be called afterwards for
    /// that.
    /// </summary>
    public ActorData ActorData
    {
        get { return mActorData; }
        set
        {
            ColorRing[0] = Color_0;
            ColorRing[1] = Color_1;
            ColorRing[2] = Color_2;
            mActorData = value;

            if (HeroBody)
            {
                GHelper.setSprite(HeroBody, mActorData.BaseData.icon);
            }
            if (LevelBox)
            {
                GHelper.setSprite(LevelBox, Formatter.ReflectLevelBoxSpr(mActorData.Lv, true));
            }
            if (Hp)
            {
                Hp.text = mActorData.heroModel;
            }
            if (Att)
            {
                // Attack is rounded up for display, e.g. 120.2 shows as 121.
                Att.text = Mathf.CeilToInt(mActorData.Attack).ToString();
            }
            upGrade = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
        }
    }

    protected override void Update()
    {
    }

    public int SelectIndex
    {
        get
        {
            return currSelectEquipIndex;
        }
    }
    //Equips 点击显示详细信息 以及强化升级信息
    void EquipBtn_Click(GameObject go)
    {
        // Clicks are ignored while the upgrade window is locked.
        if (upGrade.locked) return;
        int index = -1;
        // Finds which slot's button was clicked; a click on an empty slot ends the handler without
        // opening anything.
        for (int i = 0; i < EquipBtns.Length; i++)
        {
            if (go == EquipBtns[i].gameObject)
            {
                index = i;
                if (EquipItems[i] == null)
                    return;
                break;
            }
        }
        if (index != -1)
        {
            // The stored action mode decides what the click opens, and None opens nothing.
            UpGradeWindow.ActionType eType = (UpGradeWindow.ActionType)UIStat.Instance.GetValue<int>("ACTIONTYPE_NAME");
            if (eType != UpGradeWindow.ActionType.None)
            {
                switch (eType)
                {
                    case UpGradeWindow.ActionType.Equip:
                    case UpGradeWindow.ActionType.EquipUpGrade:
                        {
                            // In Equip and EquipUpGrade mode the mode is chosen again from the
                            // item. At its maximum level and below MainToolkit.ConstInteger(3) it
                            // opens EquipUpGrade; otherwise it opens Equip. For example, level 10
                            // of max 10 with a constant above 10 opens EquipUpGrade.
                            BagData.EquipAttribute attribute = mActorData.equipAttributes[index].ItemAttribute;
                            if (attribute.level == (mActorData.equipAttributes[index].ItemAttribute.prop.maxLevel))
                            {
                                if (mActorData.equipAttributes[index].ItemAttribute.level < MainToolkit.ConstInteger(3))
                                {
                                    eType = UpGradeWindow.ActionType.EquipUpGrade;
                                }
                                else
                                {
                                    eType = UpGradeWindow.ActionType.Equip;
                                }
                            }
                            else
                            {
                                eType = UpGradeWindow.ActionType.Equip;
                            }
                            break;
                        }
                    case UpGradeWindow.ActionType.EquipRecast:
                        {
                            // Recast mode opens only for items whose recastIntensify is above 1.
                            if (mActorData.equipAttributes[index].BaseData.recastIntensify <= 1)
                            {
                                return;
                            }
                            break;
                        }
                    case UpGradeWindow.ActionType.GemInlay:
                        {
                            // Gem-inlay mode opens only for items that have gem holes.
                            if (!UpGradeWindow.CheckEquipHasGemHoles(mActorData.equipAttributes[index]))
                            {
                                return;
                            }
                            break;
                        }
                }

                // EQUIPINFO is stored before the window opens, and a later InitEquips reads it to
                // mark the same item as selected again.
                currSelectEquipIndex = index;
                ResetSelectPointState(index);
                UIStat.Instance.SetValue<BagData.Item>("EQUIPINFO", mActorData.equipAttributes[index]);
                UpGradeWindow.ShowUpgradeWindow(eType, 0, mActorData.equipAttributes[index]);
            }
        }
    }

    // 开启强化窗口 用于跳转
    public void ChangeEquip(int index)
    {
        // Always opens in Equip mode, whatever mode is stored, and index must point to a filled
        // slot because equipAttributes is indexed directly.
        currSelectEquipIndex = index;
        ResetSelectPointState(currSelectEquipIndex);
        UIStat.Instance.SetValue<BagData.Item>("EQUIPINFO", mActorData.equipAttributes[currSelectEquipIndex]);
        UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Equip, 0, mActorData.equipAttributes[currSelectEquipIndex]);
    }

    // 英雄其他装备是否可强化 升级
    public bool CanNextEquipLvUp(int currSelectIndex)
    {
        // An index past the last slot, or an empty slot, gives false; index must not be negative.
        if (currSelectIndex > EquipItems.Length - 1 || EquipItems[currSelectIndex] == null)
        {
            return false;
        }

        return UpGradeWindow.CheckEquipCanLvUp(EquipItems[currSelectIndex]);
    }

    public void InitEquips()
    {
        // The resonance colour is kept minus one as the baseline for PlayEquipUpgradeEffect, e.g.
        // 3 becomes 2 and 0 stays 0.
        equipColor = mActorData.GetEquipmentCommonColor();
        if(0 < equipColor) equipColor--;
        // For sprite names a colour of 0 is treated as 1, so colours 0 and 1 both pick suffix 0
        // and colour 3 picks suffix 2.
        int resonateColor = mActorData.GetEquipmentCommonColor();
        if (resonateColor == 0)
            resonateColor = 1;
        GHelper.setSprite(Color_Box, "demonPot.Spr_" + (resonateColor - 1));
        GHelper.setSprite(QualityBox, "demonPot.line_" + (resonateColor - 1));
        GHelper.setSprite(LineBox, "demonPot.line_" + (resonateColor - 1));
        Att.text = Mathf.CeilToInt(mActorData.Attack).ToString();

        // Slots are walked over equipAttributes, so EquipIcons, EquipBtns, RecastTips, LuanchLV,
        // LuanchShowEquipPot and the other per-slot arrays must be at least that long.
        EquipItems = mActorData.equipAttributes;
        // Mode and the last selected item are read once for the whole pass.
        UpGradeWindow.ActionType eAction = (UpGradeWindow.ActionType)UIStat.Instance.GetValue<int>("ACTIONTYPE_NAME");
        BagData.Item localEquipedItem = UIStat.Instance.GetValue<BagData.Item>("EQUIPINFO");
        for (int i = 0; i < EquipItems.Length; i++)
        {
            // 激活装备Tips
            LvUpTips = EquipIcons[i].transform.parent.GetComponentsInChildren<TipView>(true);
            // The click handler is cleared for every slot and set again below only for filled
            // ones.
            EquipBtns[i].userData = null;
            BagData.Item equip = EquipItems[i];
            // An empty slot hides all its widgets, clears every tip name and renames its parent
            // with a 1-based number, e.g. slot 0 becomes equip1_False.
            if (equip == null)
            {
                RecastTips[i].gameObject.SetActive(false);
                EquipIcons[i].gameObject.SetActive(false);
                EquipBoxes[i].gameObject.SetActive(false);
                LuanchShowEquipPot[i].gameObject.SetActive(false);
                LuanchLV[i].gameObject.SetActive(false);
                ColorRing[i][0].transform.parent.gameObject.SetActive(false);
                EquipIcons[i].transform.parent.name = string.Format("equip{0}_False", i + 1);
                foreach (TipView view in LvUpTips)
                {
                    if (view) view.ChangeName(string.Empty);
                }
            }
            else
            {
                // If this item has the same attribute id as the one stored under EQUIPINFO, the
                // window's selected object, the grid selection and the marker position are
                // restored to this slot.
                if (localEquipedItem != null)
                {
                    BagData.EquipAttribute attribute = localEquipedItem.ItemAttribute;
                    if (attribute.id == equip.ItemAttribute.id && null != upGrade)
                    {
                        upGrade.SelectGameObject = EquipBtns[i].gameObject;
                        upGrade.mGrid.SelectItem = this;
                        LuanchEquipSelect.transform.localPosition = EquipBtns[i].transform.localPosition;
                        LuanchEquipSelect.gameObject.SetActive(true);
                    }
                }

                // 设置Tips
                UIParamsPool.Instance.Declare("equipID", equip.ItemAttribute.id);
                // Tip names depend on the mode and carry the `equipID` placeholder declared just
                // above. Each name is passed through Strings.DefaultComplateStr before ChangeName.
                // Three TipView children are expected, and the third is left empty outside gem
                // inlay.
                if (eAction == UpGradeWindow.ActionType.EquipRecast)
                {
                    LvUpTips[0].m_TipName = "DemonPot.EquipRecast.`equipID`";
                    LvUpTips[1].m_TipName = "DemonPot.CanEquipRecast.`equipID`";
                    LvUpTips[2].m_TipName = string.Empty;
                }
                else if (eAction == UpGradeWindow.ActionType.GemInlay)
                {
                    LvUpTips[0].m_TipName = "DemonPot.EquipGemInlay.`equipID`";
                    LvUpTips[1].m_TipName = "DemonPot.CanEquipGemInlay.`equipID`";
                    LvUpTips[2].m_TipName = "DemonPot.EquipGemInlay.Replace.`equipID`";
                }
                else
                {
                    LvUpTips[0].m_TipName = "DemonPot.EquipLvUp.`equipID`";
                    LvUpTips[1].m_TipName = "DemonPot.CanEquipLvUp.`equipID`";
                    LvUpTips[2].m_TipName = string.Empty;
                }
                for (int j = 0; j < LvUpTips.Length; j++)
                {
                    string descrpt = Strings.DefaultComplateStr(LvUpTips[j].m_TipName);
                    LvUpTips[j].ChangeName(descrpt);
                }
                EquipBtns[i].userData = new UIEventListener.VoidDelegate(EquipBtn_Click);
                EquipIcons[i].gameObject.SetActive(true);
                EquipBoxes[i].gameObject.SetActive(true);
                GHelper.setSprite(EquipIcons[i], equip.BaseData.icon);
                GHelper.setSprite(EquipBoxes[i], Formatter.ReflectItemBoxSpr(equip));

                bool bCheck = false;
                // The recast note shows only when recastIntensify is at most 1. Otherwise the
                // label shows the average current initial attribute value as a fraction of the
                // table's InitialValue.
                if (eAction == UpGradeWindow.ActionType.EquipRecast)
                {
                    bCheck = EquipRecast.CheckAnyEquipRecast(equip, true);
                    UIParamsPool.Instance.Declare("funId", 1);
                    RecastTips[i].text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240582));
                    RecastTips[i].gameObject.SetActive(equip.BaseData.recastIntensify <= 1);
                    ColorRing[i][0].transform.parent.gameObject.SetActive(false);
                    LuanchShowEquipPot[i].gameObject.SetActive(false);
                    if (!RecastTips[i].gameObject.activeSelf)
                    {
                        EquipmentRecastCost recastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(equip.BaseData.costGroup);
                        int currAttPotValue = 0;
                        int count = 0;
                        BagData.EquipAttribute attr = equip.ItemAttribute;
                        foreach (BagData.EquipAttributeValue att in attr.attValues.Values)
                        {
                            currAttPotValue += (int)att.currentInitAttributeValue;
                            count++;
                        }
                        LuanchLV[i].gameObject.SetActive(true);
                        LuanchLV[i].color = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
                        // Two attributes summing to 150 with InitialValue 100 give 150 / (2 * 100)
                        // = 0.75, which is formatted as 75%.
                        LuanchLV[i].text = string.Format("{0:0.##%}", ((currAttPotValue * 1.0f) / (count * recastCost.InitialValue)));
                    }
                    else
                    {
                        LuanchLV[i].gameObject.SetActive(false);
                    }
                }
                else if (eAction == UpGradeWindow.ActionType.GemInlay)
                {
                    // Each gem position of the item gets a ring: it is hidden where there is no
                    // hole, and otherwise it shows an UnSet or set sprite, depending on whether a
                    // gem sits there, suffixed with the hole's state number.
                    bCheck = UpGradeWindow.CheckEquipCanGemInlay(equip);
                    ColorRing[i][0].transform.parent.gameObject.SetActive(true);
                    RecastTips[i].gameObject.SetActive(false);
                    LuanchShowEquipPot[i].gameObject.SetActive(false);
                    LuanchLV[i].gameObject.SetActive(false);
                    // ColorRing[i] must hold at least as many sprites as gemActiveArray has
                    // entries.
                    for (int k = 0; k < equip.ItemAttribute.prop.gemActiveArray.Length; k++)
                    {
                        int gemState = equip.ItemAttribute.prop.gemActiveArray[k];
                        if (gemState == (int)com.elvitix.constant.EquipGemState.EquipGemState_NoGemHole)
                        {
                            ColorRing[i][k].gameObject.SetActive(false);
                        }
                        else
                        {
                            ColorRing[i][k].gameObject.SetActive(true);
                            if (equip.ItemAttribute.gemArray[k] == null)
                            {
                                GHelper.setSprite(ColorRing[i][k], "demonPot.UnSet" + gemState);
                            }
                            else
                            {
                                GHelper.setSprite(ColorRing[i][k], "demonPot.set" + gemState);
                            }
                        }
                    }
                    Grids[i].Remap();
                }
                else
                {
                    ColorRing[i][0].transform.parent.gameObject.SetActive(false);
                    RecastTips[i].gameObject.SetActive(false);
                    BagData.EquipAttribute attribute = equip.ItemAttribute;
                    // When the item level equals the saintship, the max-level marker also needs
                    // the level to be below MainToolkit.ConstInteger(3), and the label turns
                    // green. Otherwise the marker needs only max level, and the label is white.
                    // The marker and the level label are never shown together.
                    if (attribute.level == PlayerManager.GetInstance().CurrSaintship)
                    {
                        LuanchShowEquipPot[i].transform.gameObject.SetActive(equip.ItemAttribute.level == equip.ItemAttribute.prop.maxLevel &&
                            equip.ItemAttribute.level < MainToolkit.ConstInteger(3));
                        LuanchLV[i].transform.gameObject.SetActive(!LuanchShowEquipPot[i].transform.gameObject.activeSelf);
                        LuanchLV[i].text = Strings.LookUpDictionary(240128) + equip.ItemAttribute.level;
                        LuanchLV[i].color = new UnityEngine.Color(0.0f, 1.0f, 0.0f);
                    }
                    else
                    {
                        LuanchShowEquipPot[i].transform.gameObject.SetActive(equip.ItemAttribute.level == equip.ItemAttribute.prop.maxLevel);
                        LuanchLV[i].gameObject.SetActive(!LuanchShowEquipPot[i].transform.gameObject.activeSelf);
                        LuanchLV[i].text = Strings.LookUpDictionary(240128) + equip.ItemAttribute.level;
                        LuanchLV[i].color = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
                    }
                    // bCheck follows upgrade availability for maxed items and level-up
                    // availability for the rest.
                    if (LuanchShowEquipPot[i].transform.gameObject.activeSelf)	// 强化达到极限 显示可升级
                    {
                        bCheck = UpGradeWindow.CheckEquipCanUpgrade(equip);
                    }
                    else
                    {
                        bCheck = UpGradeWindow.CheckEquipCanLvUp(equip);
                    }
                }
                // The parent's name ends in True or False according to bCheck, e.g. slot 2 that
                // can act becomes equip3_True.
                EquipIcons[i].transform.parent.name = string.Format("equip{0}_{1}", i + 1, (!bCheck) ? "False" : "True");
            }
        }
    }

    // 按住镶嵌图标显示共鸣效果
    private void BtnEquipColor_Click(UnityEngine.GameObject go, bool state)
    {
        if(state) upGrade.InitEquipResonate(mActorData);
        else upGrade.mTransGemResonateRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 重置 选中 状态
    /// </summary>
    /// <param name="TargetItem">Target item.</param>
    public void ResetSelectPoint(BagData.Item TargetItem)
    {
        // Finds the slot holding an item with the same attribute id; if none matches, the marker
        // is left where it is.
        int SelectIndex = -1;
        for (int i = 0; i < EquipItems.Length; i++)
        {
            if (EquipItems[i] == null) continue;
            BagData.EquipAttribute attribute = EquipItems[i].ItemAttribute;
            if (attribute.id == TargetItem.ItemAttribute.id)
            {
                SelectIndex = i;
                break;
            }
        }
        if(SelectIndex != -1)
        {
            ResetSelectPointState(SelectIndex);
        }
    }

    void ResetSelectPointState(int SelectIndex)
    {
        if (null != upGrade)
        {
            // The previous item's marker is hidden only when it belongs to another hero, since for
            // the same hero this marker is simply moved.
            HeroShowGridItem lastShowItem = upGrade.mGrid.SelectItem as HeroShowGridItem;
            if(null != lastShowItem && lastShowItem.ActorData.ActorID != ActorData.ActorID)
            { 
                lastShowItem.LuanchEquipSelect.gameObject.SetActive(false);
            }

            upGrade.mGrid.SelectItem = this;
            LuanchEquipSelect.transform.localPosition = EquipBtns[SelectIndex].transform.localPosition;
            if (!LuanchEquipSelect.gameObject.activeSelf)
            {
                LuanchEquipSelect.gameObject.SetActive(true);
            }
        }
        upGrade.SelectGameObject = EquipBtns[SelectIndex].gameObject;
    }

    /// <summary>
    /// 播放装备升级特效.
    /// </summary>
    public void PlayEquipUpgradeEffect()
    {
        // The fresh colour is reduced by one in the same way as in InitEquips, and only a rise
        // over equipColor plays the sound and an effect on StarArray. Effect ids step up from 1306
        // by colour, and colours of 5 or more use 1345; e.g. a rise from 2 to 3 plays 1309.
        // equipColor is not changed here, so the next InitEquips sets the new baseline.
        int resonateColor = mActorData.GetEquipmentCommonColor();
        if (resonateColor > 0)
            resonateColor--;
        if (resonateColor > equipColor)
        {
            AudioSystem.Instance.play(275, null, AudioSystem.SwitchType.Fade, null);
            EffectManager.Instance.play((resonateColor >= 5) ? 
                1345 : (1306 + resonateColor), 
                null, StarArray.gameObject);
        }
    }
}
