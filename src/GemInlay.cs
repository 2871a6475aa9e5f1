/*
 * Displays one equipment item, read from the local value "EQUIPINFO", and handles taps on its gem
 * slots. It shows name, level, icons, main and random attributes and the slot buttons. Init must
 * run before the buttons are used, because it loads m_oEquipItem and the UpGradeWindow that later
 * steps use. A slot tap on a mounted gem either asks to unmount it or opens ReplaceDiam. On an
 * empty slot it shows ways to get gems when the bag has none of the slot's color; otherwise it
 * stores a JSON slot description for GemPlanWindow. EquipGemOver and OnDestroy both clear the
 * SELECTED_GEM_HOLE local value.
 */
using UnityEngine;
using System;
using ElviTix.TableUtility ;
using com.elvitix.mo.message;
using System.Collections.Generic;

public class GemInlay : MonoBehaviour
{
    /// <summary>
    /// Key of an int in DataManager's local values; this class only removes it, in OnDestroy and
    /// EquipGemOver.
    /// </summary>
    public const string SELECTED_GEM_HOLE = "GEMINDEXHOLE" ;

    private UpGradeWindow mEquipWindow;
    private BagData.Item m_oEquipItem;

    public UILabel mTxtEquipLevel;                        //装备等级
    public UILabel mTxtEquipType;                         //装备类型  
    public UILabel mTxtItemName;                          //装备名称
    public UILabel mTxtEquipAttName1;                     //装备主属性名1
    public UILabel mTxtEquipAttName2;                     //装备主属性名2
    public UILabel mTxtEquipAttValue1;                    //装备主属性数值1
    public UILabel mTxtEquipAttValue2;                    //装备主属性数值2
    public UILabel[] mTxtEquipAttOthers;                  //装备其他属性
    public UILabel[] mTxtGemInfos;                        //宝石信息
    public UISprite mSprItemIcon;                         //装备图标
    public UISprite mSprItemQuality;                      //装备品质
    public UISprite mSprEquipJob;                         //装备职业Icon
    public UISprite[] mSprGemIcons;                       //宝石颜色
    public ButtonAgent mBtnEquipSkill;                    //装备绝技
    public ButtonAgent mBtnEquipSuit;                     //装备套装
    public ButtonAgent[] mBtnGems;                        //装备槽宝石

    private BagData.Item equipGemItem;
    private string mGemInfo = string.Empty;
    /// <summary>
    /// Dictionary ids for the titles and texts of the skill and suit popups.
    /// </summary>
    private int skillItemName = 240022;
    private int skillItemDetail = 240025;
    private int suitItemName = 240023;
    private int suitItemDetail = 240026;
    /// <summary>
    /// One-based slot number last sent to GemPlanWindow, reset to -1 by Init; used to skip a repeat
    /// tap on the same slot while that window is open.
    /// </summary>
    private int currentHole = -1;
    /// <summary>
    /// When true, the next InitEquipOtherInfo clears it and jumps to GemPlanWindow once.
    /// </summary>
    public bool openGemBack = false;
    public bool mIsProceTip;
    void Start()
    {
        if (mBtnEquipSkill)
        {
            mBtnEquipSkill.mOnClick = BtnEquipSkill_Click;
        }

        if (mBtnEquipSuit)
        {
            mBtnEquipSuit.mOnClick = BtnEquipSuit_Click;
        }
        // Null gem buttons are skipped, so only present buttons get the click handler.
        for (int i = 0; i < mBtnGems.Length; i++)
        {
            if (mBtnGems[i])
            {
                mBtnGems[i].mOnClick = BtnGem_Click;
            }
        }
    }
    void Update()
    {
    }

    void OnDestroy()
    {
        DataManager.Single.mLocalValue.RemoveValue<int>(SELECTED_GEM_HOLE);
    }

    void BtnEquipSkill_Click(GameObject go)
    {
        if (!m_oEquipItem)
        {
            return;
        }


        // The skill name and description are declared under named keys before the dictionary text
        // is passed to DefaultComplateStr.
        UIParamsPool.mIns.Declare("SkillName", m_oEquipItem.mEquipActiveSkillName);

        UIParamsPool.mIns.Declare("SkillDetail", m_oEquipItem.mEquipActiveSkillDesc);

        string name = MainToolkit.LookUpDictionary(skillItemName);

        string desc = MainToolkit.LookUpDictionary(skillItemDetail);

        desc = Strings.DefaultComplateStr(desc);

        ItemDetailPopup.ShowItem(name, desc, WindowActor.JumpType.forward);
    }

    void BtnEquipSuit_Click(GameObject go)
    {
        if (!m_oEquipItem)
        {
            return;
        }

        // Reads the first two suit entries, so mEquipSuits needs at least two.
        string[] suit = m_oEquipItem.mEquipSuits;

        UIParamsPool.mIns.Declare("Suit2", suit[0]);
        UIParamsPool.mIns.Declare("Suit3", suit[1]);

        string name = MainToolkit.LookUpDictionary(suitItemName);
        string desc = MainToolkit.LookUpDictionary(suitItemDetail);
        desc = Strings.DefaultComplateStr(desc);
        ItemDetailPopup.ShowItem(name, desc, WindowActor.JumpType.forward);
    }
    //装备镶嵌中的打开镶嵌
    void BtnGem_Click(GameObject go)
    {
        // material is a one-based slot number; tapping mBtnGems[2] gives 3, and material - 1 = 2
        // then indexes _gemslot1 and mGems.
        int material = -1;
        for (int i = 0; i < mBtnGems.Length; i++)
        {
            if (mBtnGems[i] && mBtnGems[i].gameObject == go)
            {
                material = i + 1;
                break;
            }
        }

        if (material < 0)
        {
            return;
        }

        BagData.Item mInfo = m_oEquipItem;

        if (!mInfo)
        {
            return;
        }
        //检查副本是否开启。
        if (!PlayerManager.GetInstance().HasAnyFunc(4096u))
        {
            // When the function is not open and a condition row with a dungeon row is found,
            // message 211 names that dungeon and the tap ends; if either row is missing, the tap
            // carries on.
            ElviTix.TableUtility.FunctionOpen hasConditonFuncByID = MainToolkit.FoundFuncIDCondition(4096u);
            if (hasConditonFuncByID != null)
            {
                ElviTix.TableUtility.DungeonSchedule temDungeon = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(hasConditonFuncByID._ID);
                if (temDungeon != null)
                {
                    UIParamsPool.mIns.Declare("fbName", Strings.LookUpDictionary(temDungeon._nameid1));
                    MsgCenter.ShowMessageIgnoreSame(211);
                    return;
                }
            }
        }
        AffixModel mMetatable = ElviTix.TableUtility.TableManager.GetInstance().GetData<AffixModel>(mInfo.mItemRow._dataId);
        int equipID = mInfo.mItemRow._dataId;
        string mUnequipID = mInfo.mEquipAtt.mSlotID;
        // Holetype is the slot's gem color taken from the equipment's AffixModel row.
        int Holetype = mMetatable._gemslot1[material - 1];
        // The JSON is built here but only used when the tap reaches GemPlanWindow.
        string json = Strings.KV2Json(false, "equipID", equipID, "UnequipID", mUnequipID, "slot", material - 1, "HoleColor", Holetype);
        if (mInfo.mEquipAtt.mGems[material - 1] != null)
        {
            equipGemItem = mInfo.mEquipAtt.mGems[material - 1];
            // A 0 in the per-slot result asks to confirm unmounting via message 185 with the gem's
            // name; any other value sets ReplaceDiam's static fields before opening that popup.
            if (UpGradeWindow.CheckEquipGemCanReplace(mInfo)[material - 1] ==0)
            {
                MsgCenter.ShowMessage(185, onUnEquipGem, new string[] { "gemName=" + equipGemItem.mItemName });
            }
            else
            {
                ReplaceDiam.selectGem = mInfo;
                ReplaceDiam.replaceIndex = material - 1;
                WindowActor.Instance.JumpToWindow("ReplaceDiam", WindowActor.JumpType.popup);
            }
            return;
        }

        BagData.Item placeMaterial = new BagData.Item(753);  //这里使用魔法粉尘传参，避免出现魔法粉尘照的分支逻辑

        GemFilter filter = new GemFilter(mMetatable._gemslot1[material - 1]);
        // Bag items passing a GemFilter built from this slot's color.
        List<BagData.Item> materialList = BagData.Instance.FindItems(filter);
		//添加宝石放宝石途径
		if( materialList.Count == 0)
		{
            // With no matching gem, const row 136's value0 is parsed as a list of levels, and one
            // path executor per level is built with the slot color.
            ConstDefinition constDefine = TableManager.GetInstance().GetData<ConstDefinition>(136);
            if(constDefine == null)
                return ;
            int[] levels = GHelper.toIntArray(constDefine._value0);
			ItemPathWindow.SrcInfo info = new ItemPathWindow.SrcInfo(placeMaterial);
			info.gemColor = Holetype; 
			
			List<ItemPathWindow.LeadPathExecutor> pathExecutors = new List<ItemPathWindow.LeadPathExecutor>();
			for(int i = 0 ; i < levels.Length;i++)
			{ 
				ItemPathWindow.LeadPathExecutor pe = new ItemPathWindow.LeadPathExecutor(levels[i] ,info );
				pathExecutors.Add (pe);
			}
			ItemPathWindow.ShowPath(pathExecutors ,WindowActor.JumpType.forward);
			return;
		}
        // A repeat tap on the same slot while GemPlanWindow is open does nothing.
        if (currentHole == material && WindowManager.Instance.findWindow("GemPlanWindow"))
        {
            return;
        }
        currentHole = material;
        mGemInfo = json;
        // The slot description is stored under a UIStat key before the open window is refreshed or
        // a new one is opened; EquipGemOver removes it.
        UIStat.Instance.SetValue<string>("GemPlanWindow.GemInfo", mGemInfo);
        if (WindowManager.Instance.findWindow("GemPlanWindow"))
        {
            GemPlanWindow gemPlanWindow = WindowManager.Instance.findWindow("GemPlanWindow") as GemPlanWindow;
            gemPlanWindow.InitGemInfo();
        }
        else
        {
            JumpToGemPlanWindow();
        }
    }

    /// <summary>
    /// Must run before any other method here reads m_oEquipItem or mEquipWindow.
    /// </summary>
    public void Init()
    {
        currentHole = -1;
        mEquipWindow = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
        m_oEquipItem = DataManager.Single.mLocalValue.GetValue<BagData.Item>("EQUIPINFO");
        mEquipWindow.m_TxtTitle.text = Strings.LookUpDictionary(240571);
        InitEquipBaseInfo();
    }

    void InitEquipBaseInfo()
    {
        // The skill and suit buttons are always hidden here, although their labels are still set.
        mBtnEquipSkill.mLabel = "[u]" + m_oEquipItem.mEquipActiveSkillName;
        mBtnEquipSkill.gameObject.SetActive(false);
        mBtnEquipSuit.gameObject.SetActive(false);
        mTxtItemName.text = m_oEquipItem.mItemName;   //装备名
        mTxtEquipLevel.text = Strings.LookUpDictionary(240272) + m_oEquipItem.mEquipAtt.mLevel;      //装备等级
        GHelper.setSprite(mSprItemIcon, m_oEquipItem.mItemRow.mIconName);            
        GHelper.setSprite(mSprItemQuality, Formatter.ReflectItemBoxSpr(m_oEquipItem));
        GHelper.setSprite(mSprEquipJob, Formatter.ReflectJobIconSpr(m_oEquipItem.mEquipAtt.mJob));

        UIParamsPool.mIns.Declare("bodyType", (int)m_oEquipItem.mEquipAtt.mEquipType);
        UIParamsPool.mIns.Declare("equiperName", m_oEquipItem.mEquiperName.szName);
        mTxtEquipType.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240037)); //装备        
        TipView[] tips = GetComponentsInChildren<TipView>(true);
        for (int i = 0; i < tips.Length; i++)
        {
            // Each tip name combines the equipment slot id with the tip's child index, so names
            // differ per slot and per tip.
            tips[i].m_TipName = "DemonPot.EquipGemInlay.Replace." + m_oEquipItem.mEquipAtt.mSlotID + "." + i;
            tips[i].ChangeName(tips[i].m_TipName);
        }
        InitEquipOtherInfo();
    }

    public void InitEquipOtherInfo()
    {
        InitEquipAttInfo();
        InitGemInfo();
    	if(openGemBack)
		{
            openGemBack = false;
			JumpToGemPlanWindow() ;
		}
    }

    void InitEquipAttInfo()
    {
        // Only item rows with _Type 1 fill attributes; baseTable is looked up by the row's _id.
        if (m_oEquipItem.mItemRow._Type != 1)
            return;
        AffixModel baseTable = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), m_oEquipItem.mItemRow._id) as AffixModel;
        if (baseTable == null)
            return;

        bool isFirstAttr = false;
        bool isSecondAttr = false;
        // The first two entries of mAttributes, in the dictionary's enumeration order, fill the
        // two main labels.
        foreach (var item in m_oEquipItem.mEquipAtt.mAttributes.Values)
        {
            if (!isFirstAttr)
            {
                isFirstAttr = true;
                mTxtEquipAttName1.text = Strings.LookUpDictionary(baseTable._attralt0);
                mTxtEquipAttValue1.text = Formatter.FormatAttValue(item.mAttType, item.mValue);
                mTxtEquipAttValue1.color = Formatter.AttColor2(1f);
            }
            else if (!isSecondAttr)
            {
                isSecondAttr = true;
                mTxtEquipAttName2.text = Strings.LookUpDictionary(baseTable._attrelt0);
                mTxtEquipAttValue2.text = Formatter.FormatAttValue(item.mAttType, item.mValue);
                mTxtEquipAttValue2.color = Formatter.AttColor2(1f);
            }
        }

        string[] other = new string[mTxtEquipAttOthers.Length];

        int nIndex = 0;
        if (other.Length > 0)
        {
            foreach (BagData.EquipAttributeValue current in m_oEquipItem.mEquipAtt.randProps.Values)
            {
                // Random properties are dealt round-robin across the labels; with 3 labels and 5
                // properties the indices run 0,1,2,0,1, so labels 0 and 1 get two lines and label
                // 2 gets one.
                other[(nIndex++) % other.Length] += string.Format("{0}:{1}\n", Strings.LookUpDictionary((int)current.mAttType), Formatter.FormatAttValueWithColor2(current.mAttType, current.mValue, 1f));
            }

            //（未解锁属性）
            if (!m_oEquipItem.mIsGemAttributeUnlock)
            {
                // When locked, the next label in the rotation is overwritten with text 240142; in
                // the 3-label, 5-property example that is label 2.
                other[(nIndex++) % other.Length] = Strings.LookUpDictionary(240142);
            }
            else
            {
                for (int i = 0; i < other.Length; i++)
                {
                    // When unlocked, every label, even an empty one, is wrapped in the same color
                    // tag.
                    other[i] = string.Format("[b4bddf]" + other[i] + "[-]");
                }
            }
		}

        for (int i = 0; i < other.Length; i++)
        {
            if (mTxtEquipAttOthers[i])
            {
                // Labels that received nothing are set to empty text instead of null.
                mTxtEquipAttOthers[i].text = other[i] == null ? string.Empty : other[i];
            }
        }

        // With fewer than two attributes, the missing main label shows the table's attribute name
        // with a zero value.
        if (!isFirstAttr)
        {
            mTxtEquipAttName1.text = Strings.LookUpDictionary(baseTable._attralt0);

            mTxtEquipAttValue1.text = Formatter.FormatHeroAttrAuto(baseTable._attralt0, "value0", new float[] { 0f });
        }

        if (!isSecondAttr)
        {
            mTxtEquipAttName2.text = Strings.LookUpDictionary(baseTable._attrelt0);

            mTxtEquipAttValue2.text = Formatter.FormatHeroAttrAuto(baseTable._attrelt0, "value0", new float[] { 0f });
        }
    }

    /// <summary>
    /// Assumes _gemslot1 has at least as many entries as mBtnGems; a slot color of 0 hides and
    /// disables that button.
    /// </summary>
    public void InitGemInfo()
    {
        AffixModel baseTable = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), m_oEquipItem.mItemRow._id) as AffixModel;
        if (baseTable == null)
            return;

        for (int i = 0; i < mBtnGems.Length; i++)
        {
            if (baseTable._gemslot1[i] != 0)
            {
                mBtnGems[i].gameObject.SetActive(true);
                mBtnGems[i].isEnabled = true;
                mBtnGems[i].m_SubIcon.gameObject.SetActive(true);
                mBtnGems[i].m_SubIcon.color = Formatter.GemColor(baseTable._gemslot1[i]);
                if (m_oEquipItem.mEquipAtt.mGems[i] != null)
                {
                    mBtnGems[i].m_Icon.gameObject.SetActive(true);
                    GHelper.setSprite(mBtnGems[i].m_Icon,m_oEquipItem.mEquipAtt.mGems[i].mItemRow.mIconName);

                    TableGem temGem = TableManager.GetInstance().GetData<TableGem>(m_oEquipItem.mEquipAtt.mGems[i].mItemRow._dataId);
                    // The wearer's job minus one indexes pnModulus and mGrowFactor; for example
                    // job 2 reads index 1 of both.
                    mBtnGems[i].m_Label.text =
                        string.Format("[ff2850]{0}\n+{1}", Strings.LookUpDictionary(temGem.pnModulus[(int)m_oEquipItem.mEquipAtt.mJob-1]), Formatter.FormatAttValue((HeroAttType)temGem.pnModulus[(int)m_oEquipItem.mEquipAtt.mJob - 1] ,
                        ActorData.GetGrowAttributeValue((HeroAttType)temGem.pnModulus[(int)m_oEquipItem.mEquipAtt.mJob - 1], temGem.mGrowFactor[(int)m_oEquipItem.mEquipAtt.mJob - 1], (int)m_oEquipItem.mEquipAtt.mJob)));
                          
                }
                else
                {
                    mBtnGems[i].m_Icon.gameObject.SetActive(false);
                    mBtnGems[i].m_Label.text = string.Format("[849efe]{0}",MainToolkit.LookUpDictionary(120332));
                }

            }
            else {
                mBtnGems[i].isEnabled = false;
                mBtnGems[i].gameObject.SetActive(false);
            }
        }
        // The row is re-centered only when at least one gem button is visible.
        bool bActive2 = false;
        for (int i = 0; i < mBtnGems.Length; i++)
        {
            if (mBtnGems[i].gameObject.activeSelf)
                bActive2 = true; 
        }
        if (bActive2)
        {
            CenterChildren centent = mBtnGems[mBtnGems.Length - 1].transform.parent.GetComponent<CenterChildren>();
            if (centent)
                centent.reCenter();
        }
    }

    public bool onUnEquipGem(int nButtonID)
    {
        // Buttons 1 and 3 send a CSGemMount request with mEnable 1 for the gem chosen in
        // BtnGem_Click; the method always returns true.
        if (nButtonID == 3 || nButtonID == 1)
        {
            var item = equipGemItem;
            if (item)
            {
                CSGemMount pack = PacketDistributed.CreatePacket(MessageID.CSGemMount) as CSGemMount;
                pack.mEqipID = m_oEquipItem.mEquipAtt.mSlotID;
                pack.mGemID = item.mItemRow._dataId;
                pack.mEnable = 1;
                MainToolkit.Net.Request(pack, MessageID.SCGemMount, OnEquipGemOver);
            }
        }
        return true;
    }
    void OnEquipGemOver(int nResult, object content)
    {
        // A result of 0 refreshes the slots and the focused hero's power label, rounded up.
        if (nResult == 0)
        {
            InitGemInfo();
            HeroShowGridItem gridItem = mEquipWindow.mGrid.LastFocus as HeroShowGridItem;
            if (null != gridItem)
            {
                gridItem.mZhanliLabel.text = Mathf.CeilToInt(gridItem.mHeroView.fight).ToString();
            }
        }
    }
    private void JumpToGemPlanWindow()
    {
        // Hides every function toggle of the upgrade window before jumping.
        for (int i = 0; i < mEquipWindow.mFuncToggles.Length; i++)
        {
            if (mEquipWindow.mFuncToggles[i])
            {
                mEquipWindow.mFuncToggles[i].gameObject.SetActive(false);
            }
        }
        WindowActor.Instance.JumpToWindow("GemPlanWindow", WindowActor.JumpType.forward);
    }
    public void EquipGemOver(bool result ,int index)
	{
        // The tween plays only on success with an index inside mBtnGems; both shared values are
        // cleared in every case.
        if (result && index >= 0 && index < mBtnGems.Length)
		{
			var tween = mBtnGems [index].GetComponent<TweenCtrl> ();
			if (tween) {
				tween.PlayForward ();
			}
		}
        DataManager.Single.mLocalValue.RemoveValue<int>(SELECTED_GEM_HOLE);
        UIStat.Instance.RemoveValue<string>("GemPlanWindow.GemInfo");
	}

}
