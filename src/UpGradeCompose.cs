/*
 * Drives one panel of the upgrade window: a hero promotion, an item compose or an equipment
 * upgrade, chosen from the window's static action when Init runs. InitHeroUpGradeInfo fills
 * m_Stuffs, m_UpStuffs, m_UseGold and m_CanAdvance from a check helper, then draws the material
 * slots, the coin cost and the button state. Bag-count and player-data events later redraw the
 * labels and button through CanAdvance. An equipment item with more than one upgrade path first
 * shows a chooser whose index feeds InitHeroUpGradeInfo. Clicking upgrade sends a compose request
 * at once, or for equipment sets m_RequestUpd so that Update sends it once the window's grid has
 * stopped moving.
 */
using UnityEngine;
using ElviTix.Common;
using ElviTix.TableUtility;
using System.Collections.Generic;
using System;
using System.Linq;

public class UpgradeCompose : MonoBehaviour
{
    /// <summary>
    /// Item id whose bag count fills m_TxtHeroSoulNum, is refreshed on every count change of that
    /// id, and is spent by onConfirm.
    /// </summary>
    public const int SOUL_ITEM_ID = 864;
    public UISprite m_HeroUpGradeIcon;			//被升级的英雄大图标
    public UISprite m_HeroUpGradeGradeBg;      //任务等级背景
    public UILabel m_TxtHeroUpGrade;			//需要replace的说明 之后是数值
    public ButtonAgent m_HeroSoulBtn;         //英雄的头像按钮 弹刷幻魂令确认框
    public ButtonAgent m_UpGradeBtn;			//升级按钮
    public UILabel m_TxtUpGradeBtn;			//按钮里的文字
    public Transform[] m_HeroUpGradeUse;		//消耗材料的容器
    public Transform m_ComposeInfoRoot;		//装备融合后的附加属性

    public UILabel m_TxtComposeAttName1;
    public UILabel m_TxtComposeAttValue1;
    public UILabel m_TxtComposeAttName2;
    public UILabel m_TxtComposeAttValue2;
    public UILabel m_TxtComposeAttRange1;
    public UILabel m_TxtComposeAttRange2;
    public UILabel m_TxtHeroSoulNum;			//拥有的幻魂令数量（英雄升级）
    public ButtonAgent m_ComposeEquipSkillBtn;	//装备融合后的技能按钮
    /// <summary>
    /// Remapped after InitHeroUpGradeInfo has shown or hidden the material slots.
    /// </summary>
    public MapChildrenTrans mMapTrans;

    UpGradeWindow m_Window;				//升级窗口句柄
    [NonSerialized]
    public ActorData m_Hero;				//根据英雄id,索引英雄的等级、品质和相关设置
    /// <summary>
    /// Set only in the compose branch whose target is a HeroBase row; the soul button and onConfirm
    /// read it whenever the mode is not HeroUpGrade.
    /// </summary>
    ActorData m_Compose;

    /// <summary>
    /// Read from the "EQUIPINFO" data slot by both EquipCanUpdMore and InitHeroUpGradeInfo.
    /// </summary>
    public BagData.Item mEquip;
    /// <summary>
    /// Item built from a compose target; its attributes feed the preview labels and its skill
    /// fields feed EquipSkill_Click.
    /// </summary>
    BagData.Item m_Skill;

    HeroSoul m_HeroSoul;					//用于查幻魂令数量,开启按钮
    BagData.Item[] m_Stuffs;				//升级所需道具（英雄升级和装备融合消耗的道具数可能为0）
    BagData.Item[] m_UpStuffs;			//强化所需道具（只有可强化的装备才会有道具设置，否则为null）
    int m_StarLv;						//英雄星级
    int m_UseGold;						//升级需要的金币数量
    bool m_CanAdvance;					//是否可以提升
    UpGradeWindow.ActionType m_CurMode;	//当前操作模式
    Effect m_Effect;						//特效
    /// <summary>
    /// Scroll bounds for the material grid, recomputed on each equipment upgrade click in
    /// DoHeroUpGrade.
    /// </summary>
    float m_LimitTopY;
    float m_LimitDownY;
    /// <summary>
    /// Set by DoHeroUpGrade in EquipUpGrade mode and cleared by Update right after it sends the
    /// request, so each click sends one request.
    /// </summary>
    bool m_RequestUpd = false;
    
    //--特殊设置--
    public Transform mTransUpdChoose;				//装备专用的多个可升级与否的选择界面
    public GameObject mItemPrefab = null;
    /// <summary>
    /// Guards the one-time hookup of the chooser's three button handlers.
    /// </summary>
    bool m_EquipAllUpInited;
    /// <summary>
    /// m_ItemList and m_ChooseList run in parallel: entry i shows upgrade path mStateID[i], and
    /// entry 0 is mItemPrefab itself.
    /// </summary>
    List<ItemView> m_ItemList = new List<ItemView>();
    List<UIToggle> m_ChooseList = new List<UIToggle>();
    public UILabel[] mTxtEquipAttName;				//堆叠按钮的属性
    public UILabel[] mTxtComposeAttNewValue;			//堆叠按钮的“+”属性
    public UILabel[] mTxtComposeAttOldValue;
    public ButtonAgent mBtnEquipSkillBtn;
    public ButtonAgent mBtnUpgrade;				//弹属性按钮
    public ButtonAgent mBtnGoBack;				//返回
    public MapChildrenTrans mMapEquip;
    public Transform mSelect;						//小圈

    /// <summary>
    /// Index into mEquip.mValue.mStateID; set by onEquipChoose, reset to 0 when there is a single
    /// path, and sent to the server as tupo.
    /// </summary>
    int m_SelectIndex = 0;						//选择的那个装备的索引

    /// <summary>
    /// Compacts m_Stuffs by dropping null slots, so Items[i] need not be m_Stuffs[i]; for example
    /// {A, null, B} gives {A, B}. A new array is built on every read, and m_Stuffs must already be
    /// filled by InitHeroUpGradeInfo.
    /// </summary>
    public BagData.Item[] Items
    {
        get
        {
            List<BagData.Item> tItems = new List<BagData.Item>();
            foreach (var item in m_Stuffs)
            {
                if (item != null)
                {
                    tItems.Add(item);
                }
            }
            return tItems.ToArray();
        }
    }

    // The materials (with their empty slots) and the coin cost under the names callers use.
    public BagData.Item[] mStuff { get { return m_Stuffs; } }
    public int mCoin { get { return m_UseGold; } }

    public BagData.Item[] upItems
    {
        get { return m_UpStuffs; }
    }

    public int starLv
    {
        get { return m_StarLv; }
    }

    public int useGold
    {
        get { return m_UseGold; }
    }

    /// <summary>
    /// Wires the buttons, takes the mode from UpGradeWindow.Action, then either fills the panel
    /// straight away or shows the equipment path chooser. In the chooser case the bag and
    /// player-data listeners are added later by BtnUpgrade_Click.
    /// </summary>
    public void Init()
    {
        m_Window = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
        m_UpGradeBtn.OnBtnClick = UpGradeBtn_Click;
        m_HeroSoulBtn.OnBtnClick = HeroSoulBtn_Click;
        m_HeroSoulBtn.gameObject.SetActive(false);
        m_ComposeEquipSkillBtn.OnBtnClick = EquipSkill_Click;

        // A snapshot of the window's static action; onPlayerDataChange reads UpGradeWindow.Action
        // directly instead.
        m_CurMode = UpGradeWindow.Action;

        // Besides answering, EquipCanUpdMore loads mEquip and builds the chooser whenever it
        // returns true.
        if (!EquipCanUpdMore())
        {
            mBtnGoBack.gameObject.SetActive(false);
            BagData.Instance.ItemCountChangeEvent.Add(new BagData.ItemCountNotify(onItemCountChanged));
            PlayerManager.GetInstance().DataChangeEvent.Add(new IData.OnDataChanged(onPlayerDataChange));
            InitHeroUpGradeInfo();
        }
        else
        {
            ShowEquipUpdChooseInfo();
            mBtnGoBack.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends the deferred equipment upgrade only when a click has flagged it and the grid has
    /// stopped updating, so the material slots are not moved while the result arrives.
    /// </summary>
    void Update()      //优化数码强化过程中消耗材料被挤动的bug
    {
        if (m_RequestUpd && !m_Window.mGrid.IsUpdating)
        {
            com.elvitix.mo.message.CSEquipIncQua _req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSEquipIncQua) as com.elvitix.mo.message.CSEquipIncQua;
            long tItemAutoId = 0;
            // TryParse leaves 0 in tItemAutoId when the auto id string does not parse.
            long.TryParse(mEquip.mAttribute.mAutoID, out tItemAutoId);
            _req.id = tItemAutoId;
            _req.tupo = m_SelectIndex;
            MainToolkit.Instance.Request(_req, com.elvitix.mo.message.MessageID.SCEquipIncQua,
                    new MainToolkit.RecieveNetMsgBrodcast[] { 
                            new MainToolkit.RecieveNetMsgBrodcast(m_Window.OnComposeOver) });
            // Cleared after sending so that later frames do not send the request again.
            m_RequestUpd = false;
        }
    }

    /// <summary>
    /// C# delegates built from the same target and method compare equal, so these fresh instances
    /// match the ones added in Init or BtnUpgrade_Click.
    /// </summary>
    void OnDestroy()
    {
        BagData.Instance.ItemCountChangeEvent.Remove(new BagData.ItemCountNotify(onItemCountChanged));
        PlayerManager.GetInstance().DataChangeEvent.Remove(new IData.OnDataChanged(onPlayerDataChange));
    }

    /// <summary>
    /// Fills the panel for the current mode: a hero's data comes from UIStat "HEROINFO", while
    /// compose and equipment data come from the "EQUIPINFO" slot. After the mode branch it draws
    /// the material slots and coin label, adds the hero attribute preview, and sets the button
    /// state and effect.
    /// </summary>
    void InitHeroUpGradeInfo()
    {
        m_TxtHeroUpGrade.gameObject.SetActive(true);
        m_ComposeInfoRoot.gameObject.SetActive(false);
        m_TxtUpGradeBtn.gameObject.SetActive(true);

        // The soul count is shown in every mode, not only for heroes.
        m_TxtHeroSoulNum.text = BagData.Instance.CountItem(SOUL_ITEM_ID).ToString();
        if (m_CurMode == UpGradeWindow.ActionType.HeroUpGrade)
        {
            m_Hero = UIStat.Instance.GetValue<ActorData>("HEROINFO");
            m_CanAdvance = HeroToolkit.CheckHeroEvolution(m_Hero, out m_Stuffs, out m_UpStuffs, out m_UseGold);
            m_Window.m_TxtTitle.text = Strings.LookUpDictionary(110042);
            m_TxtUpGradeBtn.text = Strings.LookUpDictionary(110042);
            m_Window.m_TxtDescription.text = Strings.LookUpDictionary(120045);
            HeroStruct tHeroStruct = new HeroStruct(m_Hero.m_TableID);
            GHelper.setSprite(m_HeroUpGradeIcon, tHeroStruct.mIcon.mBigIconName);
            GHelper.setSprite(m_HeroUpGradeGradeBg, Formatter.ReflectLevelBoxSpr(m_Hero.m_Quality));
            // The soul button is only offered for heroes with a nonzero star level.
            m_HeroSoulBtn.gameObject.SetActive(0 != m_Hero.m_StarLv);
        }
        else if (m_CurMode == UpGradeWindow.ActionType.Compose || m_CurMode == UpGradeWindow.ActionType.EquipUpGrade)
        {
            mEquip = DataManager.Instance.Data.GetValue<BagData.Item>("EQUIPINFO");
            // For Compose, m_SelectIndex is still 0; for EquipUpGrade it holds the path picked in
            // the chooser.
            m_CanAdvance = UpGradeWindow.CheckEquipCompose(mEquip, out m_Stuffs, out m_UpStuffs, out m_UseGold, m_SelectIndex);
            m_Window.m_TxtTitle.text = Strings.LookUpDictionary(m_CurMode == UpGradeWindow.ActionType.Compose ? 240019 :
                                                                      240539);
            m_TxtUpGradeBtn.text = Strings.LookUpDictionary(m_CurMode == UpGradeWindow.ActionType.Compose ? 240019 :
                                                                      240539);
            // The compose row comes from the first state id, or in EquipUpGrade from the selected
            // path's state id.
            Compose tCompose = TableManager.GetInstance().GetData<Compose>(mEquip.mValue.mStateID[0]);
            if (m_CurMode == UpGradeWindow.ActionType.EquipUpGrade)
            {
                tCompose = TableManager.GetInstance().GetData<Compose>(mEquip.mValue.mStateID[m_SelectIndex]);
            }
            // mType selects the compose target as the code reads it: 2 builds an item and previews
            // its attributes, 1 reads a HeroBase row, and 3 reads a CittaBase row.
            if (tCompose.mType == 2)
            {
                m_HeroUpGradeIcon.transform.parent.gameObject.SetActive(false);
                m_Window.m_TxtDescription.gameObject.SetActive(false);
                // The description is hidden here, but it is switched back on for every mode after
                // the branch.
                m_Window.m_TxtDescription.text = Strings.LookUpDictionary(240540);
                m_ComposeInfoRoot.gameObject.SetActive(true);
                m_TxtHeroUpGrade.gameObject.SetActive(false);

                m_Skill = new BagData.Item(tCompose.mTarget);
                m_ComposeEquipSkillBtn.gameObject.SetActive(m_Skill.mValue.mLearnSkillId[0] != 0);

                // Only the first two attribute values are shown, in the dictionary's enumeration
                // order. The first name comes from mAttributeID and the second from mDefineAttr.
                bool tBreak = false;
                bool tBreak1 = false;
                foreach (BagData.EquipAttributeValue value in m_Skill.mAttribute.mAttributeDic.Values)
                {
                    if (!tBreak)
                    {
                        tBreak = true;
                        m_TxtComposeAttName1.text = Strings.LookUpDictionary(m_Skill.mAttribute.mAttributeBase.mAttributeID);
                        // The value is scaled by the current equipment's rate; for example, 100
                        // with mRate 1.2 shows 120.
                        m_TxtComposeAttValue1.text = Formatter.FormatAttValueWithColor(value.mAttribute, value.mValue * mEquip.mAttribute.mRate);
                    }
                    else if (!tBreak1)
                    {
                        tBreak1 = true;
                        m_TxtComposeAttName2.text = Strings.LookUpDictionary(m_Skill.mAttribute.mAttributeBase.mDefineAttr);
                        m_TxtComposeAttValue2.text = Formatter.FormatAttValueWithColor(value.mAttribute, value.mValue * mEquip.mAttribute.mRate);
                    }
                }
            }
            else if (tCompose.mType == 1)
            {
                m_Window.m_TxtDescription.text = Strings.LookUpDictionary(120046);
                HeroBase tHeroBase = TableManager.GetInstance().GetData<HeroBase>(tCompose.mTarget);
                // Kept so that the soul button can act on the hero this compose produces.
                m_Compose = new ActorData(tHeroBase.mName, tHeroBase.mBirthDay, 1);
                m_TxtHeroUpGrade.text = m_Window.GetDescriptionString(tHeroBase.mRaceID);
            }
            else if (tCompose.mType == 3)
            {
                m_Window.m_TxtDescription.text = Strings.LookUpDictionary(120881);
                CittaBase tCitta = TableManager.GetInstance().GetData<CittaBase>(tCompose.mTarget);
                m_TxtHeroUpGrade.text = Strings.LookUpDictionary(tCitta.mIDDes);
            }
            // The icon is dimmed to 0.6 alpha in Compose mode and drawn at full alpha in
            // EquipUpGrade.
            m_HeroUpGradeIcon.alpha = (m_CurMode != UpGradeWindow.ActionType.Compose) ? 1.0f : 0.6f;
            GHelper.setSprite(m_HeroUpGradeIcon, mEquip.mValue.mIconName);
            GHelper.setSprite(m_HeroUpGradeGradeBg, Formatter.ReflectItemBoxSpr(mEquip));
        }

        m_Window.m_SharedMagic.gameObject.SetActive(true); 
        m_Window.m_TxtDescription.gameObject.SetActive(true);
        // ConsumeFormat picks a format string from the owned versus needed amounts, and both
        // numbers are then put into it; silver is cast to int for the choice.
        m_Window.m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat((int)PlayerManager.GetInstance().mUserSilver, m_UseGold), PlayerManager.GetInstance().mUserSilver, m_UseGold);

        // Slot i shows Items[i], so m_HeroUpGradeUse needs at least as many slots as there are
        // non-null materials. Each slot's child is cloned once, on first use, and reused after
        // that.
        for (int i = 0; i < Items.Length; i++)
        {
            m_HeroUpGradeUse[i].gameObject.SetActive(true);
            if (m_HeroUpGradeUse[i].childCount == 0)
            {
                CloneItem(m_HeroUpGradeUse[i]);
            }
            UISprite tItemIcon, tItemFrame;
            UILabel tItemNum;
            m_Window.GetItemUseComponents(m_HeroUpGradeUse[i].GetChild(0), out tItemIcon, out tItemFrame, out tItemNum);
            GHelper.setSprite(tItemIcon, Items[i].mValue.mIconName);
            GHelper.setSprite(tItemFrame, Formatter.ReflectItemBaseBoxSpr(Items[i].mValue));
            tItemIcon.transform.parent.Find("m_FragIcon").gameObject.SetActive(Items[i].mIsFrag);
            // Shows the owned count against the required count for that material.
            tItemNum.text = String.Format(Formatter.ConsumeFormat(BagData.Instance.CountItem(Items[i].mValue.mItemID), (int)Items[i].StackVal)
                                          , BagData.Instance.CountItem(Items[i].mValue.mItemID), Items[i].StackVal);
        }
        // Hides slots left over from a step that needed more materials.
        for (int i = Items.Length; i < m_HeroUpGradeUse.Length; i++)
        {
            m_HeroUpGradeUse[i].gameObject.SetActive(false);
        }

        mMapTrans.Remap();

        // In hero mode the description label is replaced by one line per changed stat. A note is
        // appended while the hero's quality is below the maximum in its VersionHero row.
        if (m_CurMode == UpGradeWindow.ActionType.HeroUpGrade)
        {
            string tAttrDescr = string.Empty;
            Dictionary<int, float> tDiffAttr = CompareHeroUpgradeAttributeChange(m_Hero);
            foreach (KeyValuePair<int, float> pair in tDiffAttr)
            {
                tAttrDescr += Strings.LookUpDictionary(pair.Key) + " +" +
                    Formatter.FormatAttValueWithColor((com.elvitix.mo.message.HeroAttType)pair.Key, pair.Value) + "\n";
            }

            VersionHero version = TableManager.GetInstance().GetDataByKey(typeof(VersionHero), m_Hero.m_TableID) as VersionHero;
            if (m_Hero.m_Quality < version.mMaxQua)
            {
                // The note is wrapped in an NGUI colour tag and closed with [-].
                tAttrDescr += "[57f0a6]" + string.Format(Strings.LookUpDictionary(240589), version.mMaxQua) + "[-]";
            }
            m_TxtHeroUpGrade.text = tAttrDescr;
        }

        // Only the first CenterChildren found under the button's parent, inactive ones included,
        // gets mIsCenter set.
        CenterChildren[] tCenterChildren = m_UpGradeBtn.transform.parent.GetComponentsInChildren<CenterChildren>(true);
        if (tCenterChildren != null && tCenterChildren.Length > 0 && null != tCenterChildren[0])
        {
            tCenterChildren[0].mIsCenter = true;
        }

        // This open, rename and effect block also appears in UpdateStuffCostInfo and
        // onPlayerDataChange; the three must be kept in step. Effect 1109 is played once while the
        // button is open and is stopped and dropped when it closes.
        m_UpGradeBtn.m_IsOpen = m_CanAdvance;
        if (m_UpGradeBtn.m_IsOpen)
        {
            m_UpGradeBtn.name = "m_UpGradeBtn_True";
            if (m_Effect == null)
            {
                m_Effect = EffectManager.Instance.play(1109, null, m_UpGradeBtn.gameObject);
            }
        }
        else
        {
            if (m_Effect != null)
            {
                m_Effect.stop();
                m_Effect = null;
            }
            m_UpGradeBtn.name = "m_UpGradeBtn_False";
        }
    }

    /// <summary>
    /// Clones the window's shared item view into an empty slot, so the clone becomes child 0. The
    /// resets after reparenting are needed because setting transform.parent keeps world position
    /// and scale.
    /// </summary>
    void CloneItem(Transform aTrans)
    {
        GameObject tClone = GameObject.Instantiate(m_Window.m_SharedRoot.gameObject) as GameObject;
        tClone.transform.parent = aTrans;
        aTrans.GetChild(0).localScale = Vector3.one;
        aTrans.GetChild(0).localPosition = Vector3.zero;
        aTrans.GetChild(0).gameObject.SetActive(true);
        // Clicks on the slot are routed to OnStuffClick, which finds the material by the slot's
        // index.
        UIEventListener.Get(aTrans.GetChild(0).gameObject).onClick = OnStuffClick;
    }

    /// <summary>
    /// Finds the clicked slot by its parent transform and opens the item source path for that
    /// slot's material with the required count.
    /// </summary>
    void OnStuffClick(UnityEngine.GameObject aItem)
    {
        for (int i = 0; i < m_HeroUpGradeUse.Length; i++)
        {
            if (aItem.transform.parent == m_HeroUpGradeUse[i])
            {
                if (Items[i] == null)
                {
                    break;
                }
                ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(Items[i], (int)Items[i].StackVal), WindowActor.JumpType.forward, null, null);
                break;
            }
        }
    }

    /// <summary>
    /// When the step cannot be done, one message is shown if coins suffice and another if they fall
    /// short. Otherwise a filled fifth entry in m_UpStuffs first asks for confirmation before
    /// DoHeroUpGrade runs. This needs m_UpStuffs to have at least five entries and m_Stuffs at
    /// least two.
    /// </summary>
    void UpGradeBtn_Click(GameObject go)
    {
        m_Window.IsMaterialComParent = false;
        if (!m_CanAdvance)
        {
            if (PlayerManager.GetInstance().mUserSilver >= m_UseGold)
            {
                MsgCenter.ShowMessage(29);
            }
            else
            {
                MsgCenter.ShowMessage(319);
            }
            return;
        }

        //判断是不是用了万次石替代消耗
        if (m_UpStuffs[4] != null)
        {
            // Item 510's name fills the "insteadStoneName" slot of the message, alongside
            // m_Stuffs[1]'s name and the count from m_UpStuffs[4].
            ItemBase _item = TableManager.GetInstance().GetData<ItemBase>(510);
            MsgCenter.ShowMessage(45,
                                            new MsgCenter.MsgResult(onUseWCSConfirm),
                                            "stoneName=" + Strings.LookUpDictionary(m_Stuffs[1].mValue.mNameId),
                                             "stoneNum=" + m_UpStuffs[4].StackVal,
                                             "insteadStoneName=" + Strings.LookUpDictionary(_item.mNameId));
        }
        else
        {
            DoHeroUpGrade();
        }
    }

    /// <summary>
    /// Buttons 3 and 1 go ahead with the upgrade; it returns true only in that case.
    /// </summary>
    bool onUseWCSConfirm(int aButton)
    {
        if (aButton == 3 || aButton == 1)
        {
            DoHeroUpGrade();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Records the cost on the window first. Hero upgrade and compose then send CSCompose at once,
    /// while equipment upgrade scrolls the grid and leaves the sending to Update.
    /// </summary>
    void DoHeroUpGrade()
    {
        m_Window.SetHeroUpGradeCost();
        switch (m_CurMode)
        {
            case UpGradeWindow.ActionType.HeroUpGrade:
            case UpGradeWindow.ActionType.Compose:
                com.elvitix.mo.message.CSCompose req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSCompose) as com.elvitix.mo.message.CSCompose;
                // The item whose compose this is (the hero's soul stone, or the shown item) names it,
                // as a step may need no material at all.
                BagData.Item tItem = m_CurMode == UpGradeWindow.ActionType.HeroUpGrade ? new BagData.Item(m_Hero.heroData.composeID) : mEquip;
                req.id = tItem.mValue.mItemID;
                // Compose requests always use index 0; only the equipment path request in Update
                // carries the selected index.
                req.index = 0;

                //任务帖的id = 7
                if (tItem.mValue.mSubID == 7)
                {
                    Compose mTab = TableManager.GetInstance().GetData<Compose>(tItem.mValue.mStateID[0]);
                    CittaBase mCitta = TableManager.GetInstance().GetData<CittaBase>(mTab.mTarget);
                    if (mCitta != null)
                    {
                        int heroId = mCitta.mHeroID;
                        ActorData mActorData = HeroManager.GetInstance().GetUnlockedActor(heroId);
                        if (mActorData == null)
                        {
                            HeroBase mtab = TableManager.GetInstance().GetData<HeroBase>(heroId);
                            UIParamsPool.Instance.Declare("heroName", Strings.LookUpDictionary(mtab.mCall));
                            MsgCenter.ShowMessage(353);
                            return;
                        }

                        // Both checks for this sub-type stop before the request: a hero not yet
                        // unlocked shows a message naming it, and a missing function flag shows
                        // another.
                        if (!PlayerManager.GetInstance().HasAnyFunc(536870912u))
                        {
                            MsgCenter.ShowMessage(354);
                            return;
                        }
                    }
                }
                MainToolkit.Instance.Request(req, com.elvitix.mo.message.MessageID.SCComposeRet,
                    new MainToolkit.RecieveNetMsgBrodcast[] { new MainToolkit.RecieveNetMsgBrodcast(m_Window.OnComposeOver) });
                break;
            case UpGradeWindow.ActionType.EquipUpGrade:
                // The bounds come from grid rows times cell height. For example, with 4 rows and
                // cells 100 high, the top bound is 400 and the lower bound is 150, so a parent y
                // of 420 or 100 springs the grid back into view.
                m_LimitTopY = m_Window.mGrid.mMaxPerLine * m_Window.mGrid.mCellSize.y;
                m_LimitDownY = (m_Window.mGrid.mMaxPerLine - 2.5f) * m_Window.mGrid.mCellSize.y;
                
                if (m_Window.mGrid.transform.parent.localPosition.y > m_LimitTopY
                    || m_Window.mGrid.transform.parent.localPosition.y < m_LimitDownY)
                {
                    m_Window.mGrid.SpringItemToVisible(m_Window.mGrid.mMaxPerLine, 10);
                }

                // Scrolling is switched off before the request is flagged; Update sends it only
                // after the grid reports it is no longer updating.
                m_Window.mGrid.mScrollScaleIcon.UIScrollView.enabled = false;

                m_RequestUpd = true;
                break;
        }
    }

    /// <summary>
    /// 打开或者关闭共用的view
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableBoxColider(bool isEnable)
    {
        // Toggles the three buttons and every slot that already holds a cloned view; slots never
        // cloned are skipped.
        m_UpGradeBtn.GetComponent<BoxCollider>().enabled = isEnable;
        m_HeroSoulBtn.GetComponent<BoxCollider>().enabled = isEnable;
        m_ComposeEquipSkillBtn.GetComponent<BoxCollider>().enabled = isEnable;
        for (int i = 0; i < m_HeroUpGradeUse.Length; i++)
        {
            if (m_HeroUpGradeUse[i].childCount != 0)
            {
                m_HeroUpGradeUse[i].GetChild(0).GetComponent<BoxCollider>().enabled = isEnable;
            }
        }
    }

    // 计算材料是否足够
    bool CanAdvance()
    {
        // Returns false at the first material whose bag count is below its need, such as needing 3
        // and owning 2, and leaves m_CanAdvance unchanged in that case. Only when every material
        // suffices is m_CanAdvance recomputed from silver against m_UseGold.
        for (int i = 0; i < Items.Length; i++)
        {
            if ((int)Items[i].StackVal > BagData.Instance.CountItem(Items[i].m_TableID))
            {
                return false;
            }
        }

        m_CanAdvance = (int)PlayerManager.GetInstance().mUserSilver >= m_UseGold;

        return m_CanAdvance;
    }

    /// <summary>
    /// 物品数量改变时，处理材料数据显示
    /// </summary>
    void UpdateStuffCostInfo(int aItemID)
    {
        // Redraws the count label of the first slot whose material has the changed id and
        // refreshes the button only if such a slot exists. Slot i matches Items[i] because both
        // were filled in the same order.
        if (Items.Length == 0)
            return;

        bool found = false;
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i] == null || Items[i].m_TableID != aItemID)
                continue;

            found = true;
            // The label is found by the child name "m_Consume" inside the slot's cloned view.
            UILabel _lb = m_HeroUpGradeUse[i].GetChild(0).Find("m_Consume").GetComponent<UILabel>();
            _lb.text = string.Format(Formatter.ConsumeFormat(BagData.Instance.CountItem(Items[i].mValue.mItemID), (int)Items[i].StackVal)
                                          , BagData.Instance.CountItem(Items[i].mValue.mItemID), Items[i].StackVal);
            break;
        }

        if (found)
        {
            m_UpGradeBtn.m_IsOpen = CanAdvance();
            if (m_UpGradeBtn.m_IsOpen)
            {
                m_UpGradeBtn.name = "m_UpGradeBtn_True";
                if (m_Effect == null)
                {
                    m_Effect = EffectManager.Instance.play(1109, null, m_UpGradeBtn.gameObject);
                }
            }
            else
            {
                m_UpGradeBtn.name = "m_UpGradeBtn_False"; ;
                if (m_Effect != null)
                {
                    m_Effect.stop();
                    m_Effect = null;
                }
            }
        }
    }

    /// <summary>
    /// The soul count is refreshed first, so it stays current even while material refreshes are
    /// skipped for a window opened from the mall.
    /// </summary>
    void onItemCountChanged(int Id, int count)
    {
        if (Id == SOUL_ITEM_ID)
        {
            m_TxtHeroSoulNum.text = BagData.Instance.CountItem(SOUL_ITEM_ID).ToString();
        }

        if (m_Window.m_IsFromMall == true)
        {
            return;
        }

        UpdateStuffCostInfo(Id);
    }

    /// <summary>
    /// Only data code 1002 is handled. It redraws the coin label and button state in the three
    /// upgrade actions, unless the window was opened from the mall.
    /// </summary>
    void onPlayerDataChange(int aDataCode, object aValue = null)
    {
        if (aDataCode == 1002)
        {
            if (UpGradeWindow.Action == UpGradeWindow.ActionType.Compose ||
                UpGradeWindow.Action == UpGradeWindow.ActionType.EquipUpGrade ||
                UpGradeWindow.Action == UpGradeWindow.ActionType.HeroUpGrade)
            {
                if (m_Window.m_IsFromMall == true)
                {
                    return;
                }

                // Uses the same format as InitHeroUpGradeInfo, so the label matches after any
                // change in silver.
                m_Window.m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat((int)PlayerManager.GetInstance().mUserSilver, m_UseGold), PlayerManager.GetInstance().mUserSilver, m_UseGold);

                m_UpGradeBtn.m_IsOpen = CanAdvance();
                if (m_UpGradeBtn.m_IsOpen)
                {
                    m_UpGradeBtn.name = "m_UpGradeBtn_True";
                    if (m_Effect == null)
                    {
                        m_Effect = EffectManager.Instance.play(1109, null, m_UpGradeBtn.gameObject);
                    }
                }
                else
                {
                    m_UpGradeBtn.name = "m_UpGradeBtn_False";
                    if (m_Effect != null)
                    {
                        m_Effect.stop();
                        m_Effect = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Declares the skill name and detail as template parameters, then fills the looked-up content
    /// string with them through DefaultComplateStr before showing the popup.
    /// </summary>
    void EquipSkill_Click(GameObject go)
    {
        int tipDescID = 240022;
        int skillID = 240025;

        // m_Skill is the item set by whichever preview last ran.
        BagData.Item _item = m_Skill;
        UIParamsPool.Instance.Declare("SkillName", _item.mSkillName);
        UIParamsPool.Instance.Declare("SkillDetail", _item.mDetailDes);
        string title = MainToolkit.LookUpDictionary(tipDescID);
        string content = MainToolkit.LookUpDictionary(skillID);
        content = Strings.DefaultComplateStr(content);

        ItemDetailPopup.ShowItem(title, content, WindowActor.JumpType.popup);
    }

    /// <summary>
    /// Chooses the promoted hero, or the hero a compose yields, and looks up its HeroSoul row. It
    /// logs and stops if the row is missing; otherwise it declares the dialog parameters and asks
    /// for confirmation.
    /// </summary>
    void HeroSoulBtn_Click(GameObject go)
    {
        ActorData tHero = m_CurMode == UpGradeWindow.ActionType.HeroUpGrade ? m_Hero : m_Compose;
        // Kept in m_HeroSoul because onConfirm reads the price from it.
        m_HeroSoul = TableManager.GetInstance().GetData<HeroSoul>(tHero.m_TableID);
        if (m_HeroSoul == null)
        {
            LogManager.GetInstance().LogError("HeroBase id:" + tHero.m_TableID + "not existed!", LogManager.ModuleFilter.Default, null);
            return;
        }
        UIParamsPool.Instance.Declare("heroIcon", tHero.mVersionHero.mBigIconName);
        UIParamsPool.Instance.Declare("heroSoulNum", m_HeroSoul.mPrice);
        UIParamsPool.Instance.Declare("fragmentNum", m_HeroSoul.mSoulFragment);
        UIParamsPool.Instance.Declare("heroName", tHero.mName);

        MsgCenter.ShowMessage(216, new MsgCenter.MsgResult(onConfirm));
    }

    /// <summary>
    /// Opens the draw window for buttons 3 or 1, and returns true for every button.
    /// </summary>
    bool onGotoDraw(int aButton)
    {
        if (aButton == 3 || aButton == 1)
        {
            WindowActor.UISwitch.RedirectToWindow("DrawWindow", WindowActor.JumpType.forward, null);
        }
        return true;
    }

    /// <summary>
    /// On buttons 3 or 1, checks the soul count against the price; a shortfall offers the draw
    /// window and returns false. Otherwise it records a using-item entry and sends CSUseItem for
    /// the full price aimed at the hero.
    /// </summary>
    bool onConfirm(int aButton)
    {
        if (aButton == 3 || aButton == 1)
        {
            int count = BagData.Instance.CountItem(SOUL_ITEM_ID);
            if (count < m_HeroSoul.mPrice)
            {
                MsgCenter.ShowMessage(217, new MsgCenter.MsgResult(onGotoDraw));
                return false;
            }

            BagWindow.UsingItem _item = new BagWindow.UsingItem();
            _item.mItem = BagData.Instance.AnyItem(SOUL_ITEM_ID);
            // Capped by one bag entry's stack; for example, a stack of 5 with a price of 3 records
            // 3.
            _item.count = Mathf.Min((int)_item.mItem.StackVal, m_HeroSoul.mPrice);
            _item.amount = 0;
            // onUseItem removes this entry when the reply arrives.
            DataManager.Instance.Data.SetValue("USING_ITEM", _item);

            com.elvitix.mo.message.CSUseItem req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSUseItem) as com.elvitix.mo.message.CSUseItem;
            com.elvitix.mo.message.ItemInfo iteminfo = new com.elvitix.mo.message.ItemInfo();
            iteminfo.Id = SOUL_ITEM_ID;
            iteminfo.Count = m_HeroSoul.mPrice;
            req.SetItemInfo(iteminfo);

            ActorData tHero = m_CurMode == UpGradeWindow.ActionType.HeroUpGrade ? m_Hero : m_Compose;
            req.SetTargetID(tHero.m_TableID);       //客户端无所谓具体装备给了哪个英雄
            MainToolkit.Instance.Request(req, com.elvitix.mo.message.MessageID.SCUseItemRet,
                new MainToolkit.RecieveNetMsgBrodcast[] { new MainToolkit.RecieveNetMsgBrodcast(onUseItem) });
        }
        return true;
    }

    /// <summary>
    /// Drops the stored using-item entry whatever the result code.
    /// </summary>
    void onUseItem(int aResultCode, object aPacket)
    {
        DataManager.Instance.Data.RemoveValue<BagWindow.UsingItem>("USING_ITEM");
    }

    /// <summary>
    /// 比较英雄升级后的属性变化
    /// </summary>
    static Dictionary<int, float> CompareHeroUpgradeAttributeChange(ActorData aHero)
    {
        // Builds the hero's stats at the next quality from base values and growth rows, then
        // returns the nonzero differences from mStat[1]. Each difference is keyed by a string id
        // that InitHeroUpGradeInfo also uses as the label and the attribute type. Without a next
        // quality row the stats fall back to base values.
        ActorData.FightAttribute tNextLvStat = new ActorData.FightAttribute();

        HeroGrow tHeroGrow = TableManager.GetInstance().GetDataByKey(typeof(HeroGrow), aHero.m_Base.mGrowID) as HeroGrow;
        float _minDltValue = tHeroGrow.mMinAttr * tHeroGrow.mMinCoe * aHero.m_StarLv;
        float _maxDltValue = tHeroGrow.mMaxAttr * tHeroGrow.mMaxCoe * aHero.m_StarLv;
        // The star-zero guard avoids a zero-by-zero division. For example, with minAttr 2, maxAttr
        // 4, both coefficients 1, star 1 and a start value of 4, min is 2, max is 4, and the
        // result is 2 × (1 − 4/8) = 1.
        float _percentGrowPos = aHero.m_StarLv == 0 ? 0f : _minDltValue * (1 - _maxDltValue / (_maxDltValue + GameDefines.HeroStarBaoShiStartVal * aHero.m_StarLv));

        HeroQuality tMaxHeroQuality = TableManager.GetInstance().GetData<HeroQuality>(aHero.m_Quality + 1);
        if (tMaxHeroQuality != null)
        {
            tNextLvStat.mAttackSpeed = aHero.m_Base.mBaseAS + _percentGrowPos * tMaxHeroQuality.mASUpgrade * tHeroGrow.mASUpgrade;
            tNextLvStat.mHitRate = aHero.m_Base.mBaseHit + aHero.m_StarLv * tHeroGrow.mHitUpgrade * tHeroGrow.mMinCoe * tMaxHeroQuality.mHitUpgrade;
            tNextLvStat.mCirt = aHero.m_Base.mBaseCRT + aHero.m_StarLv * tHeroGrow.mCRTUpgrade * tHeroGrow.mSpotUpgrade * tMaxHeroQuality.mCRTUpgrade;
            tNextLvStat.mEvadeRate = aHero.m_Base.mBaseEvade + aHero.m_StarLv * tHeroGrow.mEvadeUpgrade * tHeroGrow.mMaxCoe * tMaxHeroQuality.mEvadeUpgrade;
            tNextLvStat.mControlRate = aHero.m_Base.mBaseCR + aHero.m_StarLv * tHeroGrow.mLuckUpgrade * tHeroGrow.mKongzhiUpgrade * tMaxHeroQuality.mCRTUpgrade;
            tNextLvStat.mParryRate = aHero.m_Base.mBaseParry + _percentGrowPos * (tHeroGrow.mReactionUpgrade * tMaxHeroQuality.mReactionUpgrade);
        }
        else
        {
            tNextLvStat.mAttackSpeed = aHero.m_Base.mBaseAS;
            tNextLvStat.mHitRate = aHero.m_Base.mBaseHit;
            tNextLvStat.mCirt = aHero.m_Base.mBaseCRT;
            tNextLvStat.mEvadeRate = aHero.m_Base.mBaseEvade;
            tNextLvStat.mControlRate = aHero.m_Base.mBaseCR;
            tNextLvStat.mParryRate = aHero.m_Base.mBaseParry;
        }


        // Stats whose value does not change are left out, so an unchanged hero gives an empty
        // dictionary.
        Dictionary<int, float> tDiffAttr = new Dictionary<int, float>();
        float tAttrValue = tNextLvStat.mParryRate - aHero.mStat[1].mParryRate;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110025, tAttrValue);

        tAttrValue = tNextLvStat.mAttackSpeed - aHero.mStat[1].mAttackSpeed;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110009, tAttrValue);

        tAttrValue = tNextLvStat.mHitRate - aHero.mStat[1].mHitRate;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110003, tAttrValue);

        tAttrValue = tNextLvStat.mCirt - aHero.mStat[1].mCirt;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110004, tAttrValue);

        tAttrValue = tNextLvStat.mEvadeRate - aHero.mStat[1].mEvadeRate;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110011, tAttrValue);

        tAttrValue = tNextLvStat.mControlRate - aHero.mStat[1].mControlRate;
        if (tAttrValue != 0f)
            tDiffAttr.Add(110012, tAttrValue);

        return tDiffAttr;
    }

    /// <summary>
    /// Fills the chooser's two attribute rows for the selected path. The new value is the target's
    /// value scaled by the current rate, and the old value is the current equipment's own value.
    /// Every target attribute must also exist in mEquip's attribute dictionary, because the indexer
    /// looks it up.
    /// </summary>
    void ShowEquipUpdChooseInfo()
    {
        Compose tupTab = TableManager.GetInstance().GetData<Compose>(mEquip.mValue.mStateID[m_SelectIndex]);
        //按钮显示的那一个会发生装备上的变化，所以所有的属性按照下一级在算
        m_Skill = new BagData.Item(tupTab.mTarget);
        mBtnEquipSkillBtn.gameObject.SetActive(m_Skill.mValue.mLearnSkillId[0] != 0);

        bool tBreak = false;
        bool tBreak1 = false;
        foreach (BagData.EquipAttributeValue value in m_Skill.mAttribute.mAttributeDic.Values)
        {
            BagData.EquipAttribute _frontAtt = mEquip.mAttribute;
            // The lookup is by the target attribute's type, so the old and new values on each row
            // refer to the same stat.
            BagData.EquipAttributeValue _frontValue = _frontAtt.mAttributeDic[(int)value.mAttribute];
            if (!tBreak)
            {
                tBreak = true;
                mTxtEquipAttName[0].text = Strings.LookUpDictionary(m_Skill.mAttribute.mAttributeBase.mAttributeID);
                mTxtComposeAttNewValue[0].text = Formatter.FormatAttValueWithColor(value.mAttribute, value.mValue * mEquip.mAttribute.mRate);
                mTxtComposeAttOldValue[0].text = Formatter.FormatAttValueWithColor(_frontValue.mAttribute, _frontValue.mValue);
            }
            else if (!tBreak1)
            {
                tBreak1 = true;
                mTxtEquipAttName[1].text = Strings.LookUpDictionary(m_Skill.mAttribute.mAttributeBase.mDefineAttr);
                mTxtComposeAttNewValue[1].text = Formatter.FormatAttValueWithColor(value.mAttribute, value.mValue * mEquip.mAttribute.mRate);
                mTxtComposeAttOldValue[1].text = Formatter.FormatAttValueWithColor(_frontValue.mAttribute, _frontValue.mValue);
            }
        }
    }

    /// <summary>
    /// Runs on the first toggle's change. It takes the group's active toggle, stores its index,
    /// moves the selection ring under it and redraws the preview.
    /// </summary>
    void onEquipChoose()
    {
        UIToggle tActive = UIToggle.GetActiveToggle(m_ChooseList[0].group);
        for (int i = 0; i < m_ChooseList.Count; i++)
        {
            if (m_ChooseList[i] == tActive)
            {
                m_SelectIndex = i;
                mSelect.parent = m_ChooseList[i].transform;
                mSelect.localPosition = Vector3.zero;
                break;
            }
        }
        ShowEquipUpdChooseInfo();
    }
        
    /// <summary>
    /// Returns true only in EquipUpGrade mode when more than one state id is nonzero. In that case
    /// it builds one view per path, hides this panel and shows the chooser.
    /// </summary>
    private bool EquipCanUpdMore()
    {
        if (UpGradeWindow.Action != UpGradeWindow.ActionType.EquipUpGrade)
        {
            return false;
        }
        mEquip = DataManager.Instance.Data.GetValue<BagData.Item>("EQUIPINFO");
        int tCount = 0;
        // Paths are counted by their nonzero ids, but the loop below reads mStateID[0..tCount-1],
        // so the nonzero ids must come first.
        for (int j = 0; j < mEquip.mValue.mStateID.Length; j++)
        {
            if (mEquip.mValue.mStateID[j] != 0)
            {
                tCount++;
            }
        }

        if (tCount > 1)
        {
            m_Window.m_UseGold.gameObject.SetActive(false);
            mTransUpdChoose.gameObject.SetActive(true);
            gameObject.SetActive(false);
            for (int i = 0; i < tCount; i++)
            {
                ItemView _iv = null;
                Compose tupTab = TableManager.GetInstance().GetData<Compose>(mEquip.mValue.mStateID[i]);
                // Path 0 reuses mItemPrefab itself, and only it gets the change listener. Later
                // paths reuse earlier views or clone the prefab under the same parent.
                if (i == 0)
                {
                    _iv = mItemPrefab.GetComponent<ItemView>();
                    if (m_ItemList.Count == 0)
                    {
                        mItemPrefab.name = MainToolkit.NameAs("equip", i);
                        m_ItemList.Add(_iv);

                        //初始化选择状态
                        UIToggle _tog = mItemPrefab.GetComponent<UIToggle>();
                        m_ChooseList.Add(_tog);

                        _tog.onChange.Add(new EventDelegate(onEquipChoose));
                    }
                }
                else if (i < m_ItemList.Count)
                {
                    _iv = m_ItemList[i];
                }
                else
                {
                    GameObject go = ComponentToolkit.Instantiate(mItemPrefab.transform.parent, MainToolkit.NameAs("equip", i), mItemPrefab);
                    _iv = go.GetComponent<ItemView>();
                    m_ItemList.Add(_iv);

                    //初始化选择状态
                    UIToggle _tog = go.GetComponent<UIToggle>();
                    m_ChooseList.Add(_tog);
                }
                _iv.SetItem(tupTab.mTarget);
                if (!_iv.gameObject.activeSelf)
                {
                    _iv.gameObject.SetActive(true);
                }
                TipView[] _tips = _iv.GetComponentsInChildren<TipView>(true);
                if (_tips != null && _tips.Length > 0 && null != _tips[0])
                {
                    // Fills the template's backtick placeholders with the equipment's auto id and
                    // the compose id to name the tip.
                    _tips[0].m_TipName = "DemonPot.EquipLvUp.`equipID`.`composeID`";
                    _tips[0].ChangeName(Strings.DefaultComplateStr("DemonPot.EquipLvUp.`equipID`.`composeID`", "equipID", mEquip.mAttribute.mAutoID, "composeID", tupTab.mComposeID));
                }
            }

            // Hides views left over from an item that had more paths.
            for (int i = tCount; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].gameObject.SetActive(false);
            }

            mMapEquip.Remap();
            if (!m_EquipAllUpInited)
            {
                mBtnEquipSkillBtn.OnBtnClick = EquipSkill_Click;
                mBtnUpgrade.OnBtnClick = BtnUpgrade_Click;
                mBtnGoBack.OnBtnClick = BtnGoBack_Click;
                m_EquipAllUpInited = true;
            }

            //默认第一个有一个事件监听，所以需要重新给予设置 
            m_ChooseList[0].startsActive = true;

            // The ring starts on the first path, which matches m_SelectIndex as long as no other
            // path has been chosen.
            mSelect.parent = m_ChooseList[0].transform;
            mSelect.localPosition = Vector3.zero;

            return true;
        }
        else
        {
            // With one path or none, the index resets to 0 and the ring is parked under the
            // chooser root.
            m_SelectIndex = 0;
            mSelect.parent = mTransUpdChoose;
            
            return false;
        }
    }

    /// <summary>
    /// Fills the panel for the chosen path, then swaps the chooser out for the panel and coin
    /// display.
    /// </summary>
    private void BtnUpgrade_Click(GameObject go)
    {
        // Any earlier registration is removed before adding, so going back and choosing again
        // keeps a single listener of each kind.
        BagData.Instance.ItemCountChangeEvent.Remove(new BagData.ItemCountNotify(onItemCountChanged));
        PlayerManager.GetInstance().DataChangeEvent.Remove(new IData.OnDataChanged(onPlayerDataChange));
        BagData.Instance.ItemCountChangeEvent.Add(new BagData.ItemCountNotify(onItemCountChanged));
        PlayerManager.GetInstance().DataChangeEvent.Add(new IData.OnDataChanged(onPlayerDataChange));
        InitHeroUpGradeInfo();
        gameObject.SetActive(true);
        m_Window.m_UseGold.gameObject.SetActive(true);
        mTransUpdChoose.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns to the chooser and hides the panel and coin display; the listeners added by
    /// BtnUpgrade_Click stay registered until OnDestroy.
    /// </summary>
    private void BtnGoBack_Click(GameObject go)
    {
        m_Window.m_UseGold.gameObject.SetActive(false);
        mTransUpdChoose.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
