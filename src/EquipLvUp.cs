/*
 * Drives the equipment level-up and upgrade panel of the UpGradeWindow. Init reads the current
 * equip, wires the buttons and calls UpdateEquipLvUpInfo, which picks between a maxed view, the
 * upgrade preview and the level-up view. The level-up view runs GetEquipLvUpCost to fill
 * lvUpUseStuff, coinCost and the target level id, then EquipLvShowInfo to render them; the Once
 * and OneKey toggles decide whether one level or as many as the player can afford are priced. A
 * button press computes lvUpTimes and sets a flag that Update polls until the hero grid sits near
 * its centre, then sends a CSIncEquip request. Bag and player change events re-price only when
 * window.m_IsActiveNow is false, and id1Get steps through compose targets in the upgrade preview.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class EquipLvUp : MonoBehaviour
{
    #region Addd UI Elements
    public UILabel m_TxtOldLv;
    public UILabel m_TxtNewLv;
    public UISprite mSprArrow;

    public UILabel m_TxtAttName0;
    public UILabel m_TxtAttName1;
    public UILabel m_TxtOldAttNum0;
    public UILabel m_TxtOldAttNum1;
    public UILabel m_TxtNewAttNum0;
    public UILabel m_TxtNewAttNum1;
    public UIToggle m_EquipOnce;
    public UIToggle m_EquipOneKey;

    public Transform[] mTransStuffs;
    public UILabel mTransUseWarning;
    public ButtonAgent m_EquipBtn;

    public GameObject mLvMaxTip;
    #endregion
    /// <summary>
    /// Target level from the last GetEquipLvUpCost: the current level when not even one level is
    /// affordable, higher otherwise, and -1 before any pricing.
    /// </summary>
    int id = -1;
    string idTxt = string.Empty;
    /// <summary>
    /// Upper bound for the one-key loop in GetEquipLvUpCost, refreshed from
    /// UpGradeWindow.GetCanLvUpMax before each one-key pricing.
    /// </summary>
    int oneKeyLvUpMaxLv;
    /// <summary>
    /// Always a three-slot array from GetEquipLvUpCost, of which only index 0 is ever filled.
    /// </summary>
    [System.NonSerialized]
    public BagData.Item[] lvUpUseStuff;
    /// <summary>
    /// Gold for the priced levels; in one-key mode the running sum over all rows that fit.
    /// </summary>
    [System.NonSerialized]
    public int coinCost;
    /// <summary>
    /// Levels requested, id minus the current level, set in EquipBtn_Click and sent as incId.
    /// </summary>
    [System.NonSerialized]
    public int lvUpTimes;
    // The cost of the levels bought under the names the upgrade window uses.
    public BagData.Item[] mStuff { get { return lvUpUseStuff; } }
    public int mCost { get { return coinCost; } }
    public int mMaxLvUpCount { get { return lvUpTimes; } }

    UpGradeWindow window;
    BagData.Item curEquip;
    /// <summary>
    /// Vertical bounds set in EquipBtn_Click from the grid's centre cell; Update sends only while
    /// the grid parent lies between them, with small tolerances.
    /// </summary>
    float great;
    float less;
    /// <summary>
    /// A level-up was asked for but not yet sent; Update clears it when it sends.
    /// </summary>
    bool upgrade;
    /// <summary>
    /// Set by OnEquipHold when the touch moved or was multi-touch, blocking the hold trigger until
    /// the next press.
    /// </summary>
    bool keyDown;
    /// <summary>
    /// True once a request is sent; blocks EquipBtn_Click until a new press or
    /// UpdateEquipLvUpInfo(false) clears it.
    /// </summary>
    bool equipUpGrade;

    private void Start()
    {
        // Long press is enabled on the button whose durativeDo is set to OnEquipHold in Init.
        m_EquipBtn.longPress = true;
        // Switching the Once toggle re-prices through OnDataChange; the bag and player listeners
        // added next are removed in OnDestroy.
        m_EquipOnce.onChange.Add(new EventDelegate(OnDataChange));
        BagData.instance.added.Add(onItemCountChanged);
        PlayerManager.GetInstance().onChanged.Add(onPlayerDataChange);
    }

    public void Init()
    {
        // Init must run once the UpGradeWindow exists, since nearly every later method reads
        // window.
        window = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
        idTxt = Strings.LookUpDictionary(240079);
        m_EquipBtn.onClick = EquipBtn_Click;
        m_EquipBtn.durativeDo = OnEquipHold;
        // Each Init restarts the upgrade preview at the first compose target.
        id1Get = 0;

        UIEventListener.Get(mBtnEquipUpgradePreview.gameObject).onClick = BtnEquipUpgradePreview_Click;
        UIEventListener.Get(mBtnBack.gameObject).onClick = BtnBack_Click;
        mBtnNext.onClick = BtnNext_Click;
        mBtnPre.onClick = BtnPre_Click;

        // curEquip is only assigned here; all pricing and display read its lvUpAttr.
        curEquip = DataManager.GetInstance().EntityPlayerInfo.GetValue<BagData.Item>("EQUIPINFO");
        //methods to know the max composeEquip id
        maxComposeEquipIndex = MainToolkit.IntoIntList(curEquip.bid.composeEquip, true).Count - 1;
        window.m_TxtTitle.text = Strings.LookUpDictionary(240068);
        // initActive true skips the jump to another equip at the end of UpdateEquipLvUpInfo.
        UpdateEquipLvUpInfo(true);
    }

    void Update()
    {
        if (upgrade)
        {
            bool deltaX = true;
            Vector3 pos = window.mGrid.transform.parent.localPosition;
            // Example: with great 400 and less 150 the request goes out only while y is between
            // 142 and 401.5; otherwise it waits for the spring to bring the grid in.
            if (pos.y > great + 1.5f ||
                    window.mGrid.transform.parent.localPosition.y + 8 < less)
            {
                deltaX = false;
            }

            if (deltaX)
            {
                // equipUpGrade is set before the send so clicks stay blocked until a new press;
                // incId carries the level count and incCount is fixed at 1.
                equipUpGrade = true;
                var pak = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSIncEquip) as CSIncEquip;
                pak.uuid = curEquip.lvUpAttr.uuid;
                pak.incId = lvUpTimes;
                pak.incCount = 1;
                // The reply is handled by window.OnEquipLvUp; clearing upgrade next stops a second
                // send from the same click.
                MainToolkit.network.Request(pak, MessageID.SCIncEquip, window.OnEquipLvUp);
                upgrade = false;
            }
        }
    }

    void OnDestroy()
    {
        BagData.instance.added.Remove(onItemCountChanged);
        PlayerManager.GetInstance().onChanged.Remove(onPlayerDataChange);
    }

    void EquipBtn_Click(GameObject btnClick)
    {
        // Skips while a sent request is pending or when UpGradeWindow rejects the equip.
        if (equipUpGrade || !UpGradeWindow.CheckEquipCanLvUp(curEquip))
            return;

        int curLv = curEquip.lvUpAttr.level;
        // Example: level 10 with id 13 gives lvUpTimes 3; id equal to the level gives 0.
        lvUpTimes = id - curLv;
        window.SetEquipLvUpCostInfo();

        // Example: centre index 4 and cell height 100 give great 400 and less 150; a parent y
        // above 410 or below 140 springs the centre item back into view first.
        great = window.mGrid.mCenterIndex * window.mGrid.cellSize.y;
        less = (window.mGrid.mCenterIndex - 2.5f) * window.mGrid.cellSize.y;
        Vector3 springPos = window.mGrid.transform.parent.localPosition;
        if (springPos.y > great + 10 ||
            window.mGrid.transform.parent.localPosition.y + 10 < less)
        {
            window.mGrid.SpringItemToVisible(window.mGrid.mCenterIndex);
        }
        window.mGrid.mWrap.enabled = false;
        // The request itself is sent from Update once the grid is within bounds.
        upgrade = true;
        Debug.Log("curEquip:" + curEquip.index + ",LvUpTimes:" + lvUpTimes);
    }

    private void OnEquipHold(GameObject gameObject, Vector2 delta, bool isPress, bool isMuti)
    {
        // A press resets both flags, so each new press can trigger another level-up.
        if (isPress)
        {
            equipUpGrade = false;
            keyDown = false;
        }
        else if (isMuti || delta.magnitude > 0.01f)
        {
            // Dragging or multi-touch marks this hold as not a plain hold.
            keyDown = true;
        }
        // Only calls without press, drag or multi-touch reach EquipBtn_Click, and only until
        // Update has sent a request.
        if (equipUpGrade || keyDown || isPress || isMuti)
            return;

        EquipBtn_Click(null);
    }

    /// <summary>
    /// if stuff count changes,then update the lvup costs info
    /// </summary>
    private void onItemCountChanged(int id, int count)
    {
        // Here id is the bag item id from the event and hides the target-level field; only a
        // change to a priced stuff item leads to re-pricing.
        int index = -1;
        if (lvUpUseStuff != null)
        {
            for (int i = 0; i < lvUpUseStuff.Length; i++)
            {
                if (lvUpUseStuff[i] != null && lvUpUseStuff[i].ID == id)
                {
                    index = i;
                    break;
                }
            }
        }
        if (index == -1)
            return;

        if (window.m_IsActiveNow)
            return;
        OnDataChange();
    }

    private void onPlayerDataChange(int iProp, object value = null)
    {
        // Property 1000 re-prices in any mode, 1002 only in Equip action mode.
        if ((iProp == 1000 ||
            (iProp == 1002 &&
            UpGradeWindow.actionType == UpGradeWindow.ActionType.Equip)))
        {
            if (window.m_IsActiveNow)
                return;
            OnDataChange();
        }
    }

    /// <summary>
    ///  init the equiplvlup info in respond to the curEquip package
    /// </summary>
    private void InitEquipInfo()
    {
        //根据toggle 不同 初始化lvup 信息
        if (m_EquipOneKey.value)
        {
            // InitEquipInfo chooses by the OneKey toggle's value, while OnDataChange chooses by
            // which toggle is active in group 1.
            OnLevelupEquipOneKey();
        }
        else
        {
            OnLevelupEquipOnce();
        }
    }

    private void OnDataChange()
    {
        //根据toggle 不同 初始化lvup 信息
        if (m_EquipOnce == UIToggle.GetActiveToggle(1))
        {
            // Any other active toggle in group 1, or none at all, falls through to one-key
            // pricing.
            OnLevelupEquipOnce();
        }
        else
        {
            OnLevelupEquipOneKey();
        }
    }

    /// <summary>
    /// displaying one equip lvup info:
    /// m_TxtUseGold
    /// m_TxtOldLv
    /// m_TxtNewLv
    /// m_TxtAttName0
    /// m_TxtOldAttNum0
    /// m_TxtNewAttNum0
    /// m_TxtAttName1
    /// m_TxtOldAttNum1
    /// m_TxtNewAttNum1
    /// m_TxtDescription
    /// </summary>
    private void OnLevelupEquipOnce()
    {
        //last add
        if (curEquip.lvUpAttr.level >= MainToolkit.ConstInteger(3))
        {
            // At or above the ConstInteger(3) limit nothing is priced and the button is turned
            // off.
            m_EquipBtn.IsColliderEnabled = false;
            return;
        }
        //max
        if (curEquip.lvUpAttr.level == curEquip.lvUpAttr.BaseData.EquipMaxLv)
        {
            if (window.m_EquipRoot.gameObject.activeInHierarchy)//change actionType will trigger this function early
                UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.EquipUpGrade, 0, curEquip);
            // At the equip's own max level the window switches to the upgrade action instead of
            // pricing.
            return;
        }

        // Prices one level only: id becomes level+1 when stuff and gold suffice, else stays at the
        // level.
        GetEquipLvUpCost(curEquip.lvUpAttr.level, out lvUpUseStuff, out coinCost, false);
        EquipLvShowInfo(coinCost, curEquip.lvUpAttr.level + 1);

        // The raw BoxCollider is set opposite to IsColliderEnabled, which is true only when id is
        // above the level.
        bool boxColliderCanUse = id > curEquip.lvUpAttr.level;
        m_EquipBtn.GetComponent<BoxCollider>().enabled = !boxColliderCanUse;
        m_EquipBtn.IsColliderEnabled = boxColliderCanUse;
        // An equip at or above the player's level cannot be raised, whatever was affordable.
        if (curEquip.lvUpAttr.level >= (int)PlayerManager.GetInstance().playerLv)
        {
            m_EquipBtn.IsColliderEnabled = false;
            return;
        }
    }

    /// <summary>
    /// displaying one equip lvup info:
    /// m_TxtUseGold
    /// m_TxtOldLv
    /// m_TxtNewLv
    /// m_TxtAttName0
    /// m_TxtOldAttNum0
    /// m_TxtNewAttNum0
    /// m_TxtAttName1
    /// m_TxtOldAttNum1
    /// m_TxtNewAttNum1
    /// m_TxtDescription
    /// </summary>
    private void OnLevelupEquipOneKey()
    {
        //last add
        if (curEquip.lvUpAttr.level >= MainToolkit.ConstInteger(3))
        {
            m_EquipBtn.IsColliderEnabled = false;
            return;
        }
        //max
        if (curEquip.lvUpAttr.level == curEquip.lvUpAttr.BaseData.EquipMaxLv)
        {
            if (window.m_EquipRoot.gameObject.activeInHierarchy)//change actionType will trigger this function early
                UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.EquipUpGrade, 0, curEquip);
            return;
        }
        //equip level can up more than one
        oneKeyLvUpMaxLv = UpGradeWindow.GetCanLvUpMax(curEquip);
        // oneKeyLvUpMaxLv must be set first, as it bounds the loop inside.
        GetEquipLvUpCost(curEquip.lvUpAttr.level, out lvUpUseStuff, out coinCost, true);

        // id equal to the level means not even one level fits; the view then shows level+1 with
        // the first row's cost, which GetEquipLvUpCost left in coinCost.
        if (id == curEquip.lvUpAttr.level)
        {
            EquipLvShowInfo(coinCost, curEquip.lvUpAttr.level + 1);
        }
        else
        {
            EquipLvShowInfo(coinCost, id);
        }

        bool boxColliderCanUse = id > curEquip.lvUpAttr.level;
        m_EquipBtn.GetComponent<BoxCollider>().enabled = !boxColliderCanUse;
        m_EquipBtn.IsColliderEnabled = boxColliderCanUse;
        if (curEquip.lvUpAttr.level >= (int)PlayerManager.GetInstance().playerLv)
        {
            m_EquipBtn.IsColliderEnabled = false;
            return;
        }
    }

    /// <summary>
    /// for displaying the max lv equip up next to current one in 1 key oprator
    /// </summary>
    void GetEquipLvUpCost(int curID, out BagData.Item[] stuffInfos, out int goldcost, bool isOneKey = false)
    {
        // Three slots are allocated but only index 0 is filled; readers skip null entries.
        stuffInfos = new BagData.Item[3];
        goldcost = 0;
        EquipmentLevelUp leadData = null;
        if (!isOneKey)
        {
            leadData = TableManager.GetInstance().GetData<EquipmentLevelUp>(curID);
            // A missing table row leaves zero gold, three null slots and id unchanged.
            if (leadData == null) return;

            if (stuffInfos[0] == null)
                stuffInfos[0] = new BagData.Item(leadData.equipStuffId);
            stuffInfos[0].count = leadData.equipStuffCount;

            goldcost = leadData.Gil;
            // Any slot needing more than the bag holds leaves id at curID, meaning not affordable.
            for (int i = 0; i < stuffInfos.Length; i++)
            {
                if (stuffInfos[i] != null && stuffInfos[i].count > BagData.instance.CountItem(stuffInfos[i].ID))
                {
                    id = curID;
                    return;
                }
            }
            if (goldcost > PlayerManager.GetInstance().playerGil)
            {
                id = curID;
            }
            else
            {
                id = curID + 1;
            }

        }
        else
        {
            // One-key walks table rows from curID, adding each row's stuff and gold while the
            // running totals stay within what the player owns.
            int index = curID;
            int stuffs = 0;
            int gil = (int)PlayerManager.GetInstance().playerGil;
            // The body runs at least once, even when the level limits are already reached.
            do
            {
                leadData = TableManager.GetInstance().GetData<EquipmentLevelUp>(index);
                int stuff = leadData.equipStuffCount;
                int cost = leadData.Gil;

                //small trick
                if (stuffInfos[0] == null)
                {
                    // The first row names the stuff item, resets its count to 0 as the running
                    // total and reads how many the bag holds.
                    stuffInfos[0] = new BagData.Item(leadData.equipStuffId);
                    stuffInfos[0].count = 0; //used as recording total stuff counts for multi stuff level up situation
                    stuffs = BagData.instance.CountItem(leadData.equipStuffId);
                }

                // Example: curID 10, 7 stuff and 500 gold owned, rows needing 3 stuff and 100,
                // 150, 200 gold: rows 10 and 11 fit (6 stuff, 250 gold), row 12 would need 9 stuff
                // and breaks, so id is 12.
                if (stuffs < stuffInfos[0].count + stuff ||
                    gil < goldcost + cost)
                {
                    if (index == curID)//need more stuffs or gils,then infos need to be points to the next level info
                    {
                        stuffInfos[0].count = stuff;
                        goldcost = cost;
                    }
                    break;
                }
                stuffInfos[0].count += stuff;
                goldcost += cost;
                index++;
            } while (index < oneKeyLvUpMaxLv && index < (int)PlayerManager.GetInstance().playerLv);
            // id is curID when nothing fits, otherwise curID plus the number of rows added.
            id = index;
        }
    }

    void EquipLvShowInfo(int gold, int newLv)
    {
        int oldLv = curEquip.lvUpAttr.level;
        // ConsumeFormat picks a format string from owned and needed gold, which is then filled
        // with the same two numbers.
        window.m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat((int)PlayerManager.GetInstance().playerGil, gold), PlayerManager.GetInstance().playerGil, gold);
        window.m_TxtUseGold.gameObject.SetActive(true);
        //提升的素材
        int txtTransUsed = 0;
        // Hiding starts at the count of shown slots, which lines up because only index 0 is ever
        // filled; lvUpUseStuff must not be longer than mTransStuffs.
        for (int i = 0; i < lvUpUseStuff.Length; i++)
        {
            if (lvUpUseStuff[i] == null) continue;

            mTransStuffs[i].gameObject.SetActive(true);
            txtTransUsed++;

            UISprite iconSpr = null, boxSpr = null;
            UILabel numLable = null;
            if (mTransStuffs[i].childCount == 0)
            {
                // A slot gets its item clone on first use; later calls reuse child 0.
                CloneItem(mTransStuffs[i]);
            }
            window.GetItemUseComponents(mTransStuffs[i].GetChild(0), out iconSpr, out boxSpr, out numLable);
            GHelper.setSprite(iconSpr, lvUpUseStuff[i].bid.IconID);
            GHelper.setSprite(boxSpr, Formatter.ReflectItemBaseBoxSpr(lvUpUseStuff[i].bid));
            iconSpr.transform.parent.Find("m_FragIcon").gameObject.SetActive(false);
            numLable.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(
                lvUpUseStuff[i].ID), lvUpUseStuff[i].count), BagData.instance.CountItem(lvUpUseStuff[i].ID), lvUpUseStuff[i].count);
        }
        for (int i = txtTransUsed; i < mTransStuffs.Length; i++)
        {
            mTransStuffs[i].gameObject.SetActive(false);
        }

        // Both level labels get their normal colour back, since HandleEquipLvMax turns the old one
        // green.
        m_TxtOldLv.color = new Color(255f / 255f, 253f / 255f, 215f / 255f);
        m_TxtNewLv.color = new Color(255f / 255f, 253f / 255f, 215f / 255f);
        m_TxtOldLv.text = Strings.LookUpDictionary(240128) + oldLv;
        m_TxtNewLv.text = Strings.LookUpDictionary(240128) + newLv;

        // Restores the new-level label and arrow that HandleEquipLvMax hides.
        if (m_TxtNewLv.gameObject.activeSelf == false)
        {
            m_TxtNewLv.gameObject.SetActive(true);
            mSprArrow.gameObject.SetActive(true);
        }

        window.m_TxtDescription.gameObject.SetActive(true);
        // playerLv is declared in the shared parameter pool before the description text is
        // completed.
        UIParamsPool.sInstance.Declare("playerLv", (int)PlayerManager.GetInstance().playerLv);
        window.m_TxtDescription.gameObject.SetActive(false);
        window.m_TxtDescription.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240590));
        bool newFirst = false, newSecond = false;
        // Only the first two sub-attributes are shown; slot 0 is named from BaseData.key and slot
        // 1 from key2, whatever the sub-attribute is.
        foreach (var item in curEquip.lvUpAttr.subAtts.Values)
        {
            if (!newFirst)
            {
                newFirst = true;
                m_TxtAttName0.text = Strings.LookUpDictionary(curEquip.lvUpAttr.BaseData.key);
                m_TxtOldAttNum0.text = Formatter.FormatAttValueWithColor(item.valueType, item.UpLvAttValue);
                // The new value scales linearly with level: 120 at level 10 becomes 144 at level
                // 12.
                m_TxtNewAttNum0.text = Formatter.FormatAttValueWithColor(item.valueType, (float)item.UpLvAttValue * newLv / oldLv);
                m_TxtNewAttNum0.gameObject.SetActive(true);
                mSprArrow0.gameObject.SetActive(true);
            }
            else if (!newSecond)
            {
                newSecond = true;
                m_TxtAttName1.text = Strings.LookUpDictionary(curEquip.lvUpAttr.BaseData.key2);
                m_TxtOldAttNum1.text = Formatter.FormatAttValueWithColor(item.valueType, item.UpLvAttValue);
                m_TxtNewAttNum1.text = Formatter.FormatAttValueWithColor(item.valueType, (float)item.UpLvAttValue * newLv / oldLv);
                m_TxtNewAttNum1.gameObject.SetActive(true);
                mSprArrow1.gameObject.SetActive(true);
            }
        }
    }

    void OnStuffClick(GameObject go)
    {
        // The visible panel decides which slot list and which stuff array a clicked item belongs
        // to.
        if (mTransLvUp.gameObject.activeSelf == true)
        {
            for (int i = 0; i < mTransStuffs.Length; ++i)
            {
                // Clicked items are clones parented under a slot, so the match is by parent.
                if (go.transform.parent == mTransStuffs[i])
                {
                    // The needed count goes into the path window unless the equip is exactly at
                    // the ConstInteger(3) limit.
                    int Max = (int)lvUpUseStuff[i].count;
                    if (curEquip.lvUpAttr.level != MainToolkit.ConstInteger(3)) //对已经满级的装备不进行进阶
                    {
                        //装备升级道具直接走实际路线
                        ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(lvUpUseStuff[i], Max), WindowActor.JumpType.forward);
                    }
                    else
                    {
                        ItemPathWindow.ShowPath(lvUpUseStuff[i], WindowActor.JumpType.forward);
                    }
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EquipUpgradeUse.Length; ++i)
            {
                if (go.transform.parent == m_EquipUpgradeUse[i])
                {
                    // upUse is rebuilt from upgradeComs, so its indices match the upgrade slots
                    // filled in the preview.
                    int Max = (int)upUse[i].count;
                    if (curEquip.lvUpAttr.level != MainToolkit.ConstInteger(3)) //对已经满级的装备不进行进阶
                    {
                        //直接走实际路线
                        ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(upUse[i], Max), WindowActor.JumpType.forward);
                    }
                    else
                    {
                        ItemPathWindow.ShowPath(upUse[i], WindowActor.JumpType.forward);
                    }
                    break;
                }
            }
        }
    }

    private void CloneItem(Transform trans)
    {
        // Callers only clone into a slot with no children, so child 0 below is the new clone.
        GameObject itemClon = Instantiate(window.m_SharedRoot.gameObject) as GameObject;
        itemClon.transform.parent = trans;
        trans.GetChild(0).localScale = Vector3.one;
        trans.GetChild(0).localPosition = Vector3.zero;
        trans.GetChild(0).gameObject.SetActive(true);
        // Clicks on the clone route to OnStuffClick.
        UIEventListener.Get(trans.GetChild(0).gameObject).onClick = OnStuffClick;
    }

    public void EnableBoxColider(bool enable)
    {
        // Covers the button, both mode toggles and the cloned level-up stuff slots; upgrade slots
        // are left as they are.
        m_EquipBtn.GetComponent<BoxCollider>().enabled = enable;
        m_EquipOnce.GetComponent<BoxCollider>().enabled = enable;
        m_EquipOneKey.GetComponent<BoxCollider>().enabled = enable;

        for (int i = 0; i < mTransStuffs.Length; i++)
        {
            if (mTransStuffs[i].childCount != 0)
                mTransStuffs[i].GetChild(0).GetComponent<BoxCollider>().enabled = enable;
        }
    }

    #region upgradeband code
    public void UpdateEquipLvUpInfo(bool initActive = true)
    {
        // Example: limit 80, EquipMaxLv 40 and level 30 allow the upgrade preview; level 40, or
        // EquipMaxLv 80, does not.
        int lvLimitId = MainToolkit.ConstInteger(3);
        int lv = curEquip.lvUpAttr.level;
        bool canEquipUpGrade = (lv < lvLimitId && lv < curEquip.lvUpAttr.BaseData.EquipMaxLv) ? (curEquip.lvUpAttr.BaseData.EquipMaxLv < lvLimitId) : false;
        mBtnEquipUpgradePreview.gameObject.SetActive(canEquipUpGrade);
        mMapTrans.Remap();
        if (lv >= lvLimitId)//this is the max quality equip
        {
            window.m_Use.gameObject.SetActive(false);
            mTransUpgrade.gameObject.SetActive(false);
            mTransLvUp.gameObject.SetActive(true);
            mTransUseWarning.gameObject.SetActive(false);
            window.mStuffTip.gameObject.SetActive(false);
            mLvMaxTip.gameObject.SetActive(true);
            HandleEquipLvMax();
            m_EquipBtn.IsColliderEnabled = false;
        }
        else if (mTransUpgrade.gameObject.activeSelf && canEquipUpGrade == true)//show upgrade
        {
            // Stays in the upgrade panel and refreshes it when it is already open and still
            // allowed.
            BtnEquipUpgradePreview_Click(null);
        }
        else //show lvlevel up button
        {
            window.m_Use.gameObject.SetActive(false);
            mTransUseWarning.gameObject.SetActive(true);
            mTransUpgrade.gameObject.SetActive(false);
            mTransLvUp.gameObject.SetActive(true);
            mLvMaxTip.gameObject.SetActive(false);
            InitEquipInfo();
        }

        if (!initActive)//if step into upupgrade directly!
        {
            // If the current equip can still level up only the pending flag is cleared; otherwise
            // the grid item moves to the next equip after iPreEquipPos that can.
            if (UpGradeWindow.CheckEquipCanLvUp(curEquip))
            {
                equipUpGrade = false;
            }
            else
            {
                HeroShowGridItem item = window.mGrid.mCurItem as HeroShowGridItem;
                int nextEquip = item.iPreEquipPos + 1;
                for (; nextEquip < item.mEquipItemEvent.Length; nextEquip++)
                {
                    if (item.CanNextEquipLvUp(nextEquip))
                    {
                        break;
                    }
                }
                // If none is found nextEquip equals the length and the selection stays.
                if (nextEquip < item.mEquipItemEvent.Length)
                {
                    item.ChangeEquip(nextEquip);
                }
                equipUpGrade = false;
                Debug.Log("nextEquip:" + nextEquip);
            }
        }
    }

    private void HandleEquipLvMax()
    {
        //init ui
        m_TxtOldLv.color = new Color(0f, 1f, 0f);
        // In green, the old-level label shows the player's level rather than the equip's level.
        m_TxtOldLv.text = Strings.LookUpDictionary(240128) + PlayerManager.GetInstance().playerLv;
        m_TxtNewLv.gameObject.SetActive(false);
        mSprArrow.gameObject.SetActive(false);
        // Gold and stuff needs are shown as zero.
        window.m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat((int)PlayerManager.GetInstance().playerGil, 0), PlayerManager.GetInstance().playerGil, 0);

        //提升的素材
        if (lvUpUseStuff != null)
        {
            for (int i = 0; i < lvUpUseStuff.Length; i++)
            {
                if (lvUpUseStuff[i] == null) continue;
                
                UISprite iconSpr = null, boxSpr = null;
                UILabel numLable = null;
                // lvUpUseStuff entries come from an earlier pricing whose EquipLvShowInfo already
                // cloned these slots.
                window.GetItemUseComponents(mTransStuffs[i].GetChild(0), out iconSpr, out boxSpr, out numLable);
                numLable.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(
                    lvUpUseStuff[i].ID), 0), BagData.instance.CountItem(lvUpUseStuff[i].ID), 0);
            }
        }

        bool newFirst = false, newSecond = false;
        // Only old attribute values remain; new values and arrows stay hidden until
        // EquipLvShowInfo shows them again.
        foreach (var item in curEquip.lvUpAttr.subAtts.Values)
        {
            if (!newFirst)
            {
                newFirst = true;
                m_TxtOldAttNum0.text = Formatter.FormatAttValueWithColor(item.valueType, item.UpLvAttValue);
                mSprArrow0.gameObject.SetActive(false);
                m_TxtNewAttNum0.gameObject.SetActive(false);
            }
            else if (!newSecond)
            {
                newSecond = true;
                m_TxtOldAttNum1.text = Formatter.FormatAttValueWithColor(item.valueType, item.UpLvAttValue);
                mSprArrow1.gameObject.SetActive(false);
                m_TxtNewAttNum1.gameObject.SetActive(false);
            }
        }
    }

    public BagData.Item[] upUse
    {
        get
        {
            // Builds a new array without null entries on every read; upgradeComs must already be
            // set by CheckEquipCompose.
            List<BagData.Item> stuffList = new List<BagData.Item>();
            foreach (var stuff in upgradeComs)
            {
                if (stuff != null)
                    stuffList.Add(stuff);
            }
            return stuffList.ToArray();
        }
    }
    public BagData.Item[] goldUse
    {
        get
        {
            // goldByStuff and goldCount hold the last CheckEquipCompose results.
            return goldByStuff;
        }
    }

    public int goldCost
    {
        get
        {
            return goldCount;
        }
    }

    #region internal upgrade indicator
    public UISprite mSprArrow0;
    public UISprite mSprArrow1;
    public Transform[] m_EquipUpgradeUse;
    //ui for switching between lvUp and upGrade
    public Transform mTransLvUp;
    public Transform mTransUpgrade;
    //ui for switching  between equip upgrade and compose upgrade
    public UISprite mSprCurEquipIcon;
    public UISprite mSprCurEquipBox;
    public UISprite mSprNewEquipIcon;
    public UISprite mSprNewEquipBox;
    public UILabel mTxtUpgradeLv;
    public ButtonAgent mBtnEquipUpgradePreview;
    public ButtonAgent mBtnBack;
    public ButtonAgent mBtnNext;
    public ButtonAgent mBtnPre;
    public MapChildrenTrans mMapTrans;
    public CenterChildren mCenterChild;

    /// <summary>
    /// store the max equip pos which can compose to
    /// </summary>
    int id1Get = 0, maxComposeEquipIndex;
    /// <summary>
    /// Outputs of UpGradeWindow.CheckEquipCompose for the compose target at id1Get.
    /// </summary>
    BagData.Item[] upgradeComs;
    int goldCount;
    BagData.Item[] goldByStuff;

    private void BtnEquipUpgradePreview_Click(GameObject go)
    {
        // Next shows below the last index and Pre above 0, keeping id1Get in range: with three
        // targets it runs from 0 to 2.
        mBtnNext.gameObject.SetActive(id1Get < maxComposeEquipIndex);
        mBtnPre.gameObject.SetActive(id1Get > 0);
        mTransUpgrade.gameObject.SetActive(true);
        mTransLvUp.gameObject.SetActive(false);
        window.mStuffTip.gameObject.SetActive(true);
        // Must run before upUse is read below.
        UpGradeWindow.CheckEquipCompose(curEquip, out upgradeComs, out goldByStuff, out goldCount, id1Get);
        window.m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat(
                (int)PlayerManager.GetInstance().playerGil, goldCount),
                PlayerManager.GetInstance().playerGil, goldCount);
        //材料使用
        for (int i = 0; i < upUse.Length; i++)
        {
            // Slots fill in order, so hiding from upUse.Length covers the rest; upUse must not
            // exceed m_EquipUpgradeUse.
            m_EquipUpgradeUse[i].gameObject.SetActive(true);
            if (m_EquipUpgradeUse[i].childCount == 0)
            {
                CloneItem(m_EquipUpgradeUse[i]);
            }

            UISprite iconSpr = null, boxSpr = null;
            UILabel numLable = null;
            window.GetItemUseComponents(m_EquipUpgradeUse[i].GetChild(0), out iconSpr, out boxSpr, out numLable);
            GHelper.setSprite(iconSpr, upUse[i].bid.IconID);
            GHelper.setSprite(boxSpr, Formatter.ReflectItemBaseBoxSpr(upUse[i].bid));
            // The fragment icon follows isPartIcon, and bag counts are read by bid.dataID.
            iconSpr.transform.parent.Find("m_FragIcon").gameObject.SetActive(upUse[i].isPartIcon);
            numLable.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(
                upUse[i].bid.dataID), (int)upUse[i].count), BagData.instance.CountItem(upUse[i].bid.dataID), upUse[i].count);
        }

        for (int i = upUse.Length; i < m_EquipUpgradeUse.Length; i++)
        {
            m_EquipUpgradeUse[i].gameObject.SetActive(false);
        }

        mCenterChild.reCenter();
        GHelper.setSprite(mSprCurEquipIcon, curEquip.bid.IconID);
        GHelper.setSprite(mSprCurEquipBox, Formatter.ReflectItemBoxSpr(curEquip));

        // The composeEquip entry chosen by id1Get selects the Compose row whose ID (its target) is
        // the item id of the resulting gear.
        var compose = TableManager.GetInstance().GetData<Compose>(curEquip.bid.composeEquip[id1Get]);
        var itemData = TableManager.GetInstance().GetData<ItemBase>(compose.ID);

        GHelper.setSprite(mSprNewEquipIcon, itemData.IconID);
        GHelper.setSprite(mSprNewEquipBox, Formatter.ReflectItemBaseBoxSpr(itemData));
        // The label shows the equip's max level.
        mTxtUpgradeLv.text = Strings.LookUpDictionary(240128) + curEquip.lvUpAttr.BaseData.EquipMaxLv;
    }

    private void BtnBack_Click(GameObject go)
    {
        mTransUpgrade.gameObject.SetActive(false);
        mTransLvUp.gameObject.SetActive(true);
        window.m_Use.gameObject.SetActive(false);

        // Going back rebuilds the level-up view from the OneKey toggle's value.
        InitEquipInfo();
    }

    private void BtnNext_Click(GameObject go)
    {
        // The preview is rebuilt for the new target; button visibility keeps id1Get in range.
        id1Get += 1;
        BtnEquipUpgradePreview_Click(null);

    }

    private void BtnPre_Click(GameObject go)
    {
        id1Get -= 1;
        BtnEquipUpgradePreview_Click(null);
    }
    #endregion
    #endregion
}
