/*
 * Drives a pop-up for one ghost skill slot. It either shows the slot's current skill, or a reset
 * panel where the player picks a food type, sees the cost and asks the server to reroll the skill.
 * InitSkills chooses the panel, InitSkillReset and UpdateCost fill the cost view and gate
 * m_BtnReset, and BtnReset_Click sends a CSOperateSprite request whose success callback,
 * RefreshSaleProcess, builds three candidate skills. The spinning reveal then runs through
 * PlayRefreshSaleEffect, RefreshAllSkills and the per-frame OnRefreshScrollProcess, and ends in
 * onTweenCtrl, which hides the pop-up. Callers set mGhost, mSkillPosition and mIsOpenFromStore
 * (and mSkillId when opening from the store) before calling InitSkills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElviTix.TableUtility;
using UnityEngine;

public class GhostSkills : MonoBehaviour
{
    /// <summary>
    /// Save key scoped to the current player's mID and RoleID, so each role keeps its own food-type
    /// choice between openings.
    /// </summary>
    public static string ToggleStateKey
    {
        get { return string.Format("{0}.{1}.GhostSkillsChoose", PlayerManager.GetInstance().mID, PlayerManager.GetInstance().RoleID); }
    }
    public Transform mSpritePetSkillsInfo;
    public Transform mInfoInside;
    public UISprite m_SkillIcon;
    public UISprite m_SkillIconBg;
    public UILabel m_SkillName;
    public UILabel m_SkillDescription;
    public UILabel m_SkillSole;
    public Transform mResetInside;
    public ButtonAgent[] m_Materials;
    public UIToggle m_Toggle1;
    public UIToggle m_Toggle2;
    public Transform mSpritePetSkillsReset;
    public ButtonAgent[] m_NewSkill;
    public Transform m_Wheel;
    public Artascope[] m_RefreshArtascope;
    public FadeEffect[] m_RollEffect;
    public ButtonAgent m_BtnResetinfo;
    public ButtonAgent m_BtnReset;
    public ButtonAgent m_BtnPopClose;
    [NonSerialized]
    public SpritePetSkill[] m_SpritePetSkill;
    [NonSerialized]
    public GhostData.Ghost mGhost;
    [NonSerialized]
    public int mSkillPosition = 0;
    [NonSerialized]
    public int mSkillId;
    [NonSerialized]
    public bool mIsOpenFromStore = false;
    /// <summary>
    /// Reveal tuning. The three times are the phases handed to each Artascope.PhysicalRoate, and
    /// PlayRefreshSaleEffect waits their sum (0.5 + 2 + 1 = 3.5 s) before showing results;
    /// mRefreshRounds adds full 360-degree turns to every wheel.
    /// </summary>
    private float mScrollStart = 0.3f;
    private float mScrollEnd = 0.3f;
    private int mRefreshRounds = 3;
    private float mRefreshTime = 0.5f;
    private float mTimeAcceleration = 2f;
    private float mTimeFlat = 1f;
    /// <summary>
    /// Reduced food costs computed by UpdateCost; the reset checks in UpdateCost, OnDataChange and
    /// BtnReset_Click compare bag counts against them, so they only hold meaningful values after
    /// UpdateCost has run.
    /// </summary>
    private int mUseFoodBaseCount = 0;
    private int mUserFoodRare = 0;
    [NonSerialized]
    public List<int> mOpenSkillIds = new List<int>();
    [NonSerialized]
    public List<int> mNewSkillIds = new List<int>();
    protected void Awake()
    {

    }
    void Start()
    {
        // Raises this panel one depth above the GhostWindow so it draws over it; without that
        // window the panel keeps its own depth.
        GhostWindow ghostWindow = WindowManager.Singleton.findWindow("GhostWindow") as GhostWindow;
        if (ghostWindow)
        {
            PanelLayer plS = new PanelLayer(transform);
            plS.SetPanelDepth(ghostWindow.mPanelDepth + 1);
        }
        // Paired with the removal in OnDestroy; the handler recomputes costs while the reset view
        // is open.
        BagData.Singleton.onItemCountNotify.Add(onItemCountChanged);
        m_BtnPopClose.handler = BtnPopClose_Click;
    }
    void OnDestroy()
    {
        BagData.Singleton.onItemCountNotify.Remove(onItemCountChanged);
    }
    void OnDisable()
    {
        // Runs whenever the pop-up is hidden, including by onTweenCtrl, so the last food-type
        // choice is what the next InitSkillReset reads.
        RecordManager.Singleton.mCSave.SetBoolean(ToggleStateKey, m_Toggle1.value);
    }
    void Update()
    {
        // Each frame syncs the roll effects and wheel speeds with the rotation progress.
        OnRefreshScrollProcess();
    }
    void BtnPopClose_Click(GameObject go)
    {
        // Closing destroys the object, which also unsubscribes from item-count changes through
        // OnDestroy.
        UnityEngine.Object.Destroy(gameObject);
    }
    public void InitSkills()
    {
        // An empty slot outside the store skips the info view and opens straight on the reset
        // view, since there is no skill to describe.
        if (!mIsOpenFromStore && mGhost.mSkill[mSkillPosition] == 0)
        {
            mSpritePetSkillsInfo.gameObject.SetActive(true);
            TweenCtrl tweenCtrl = mSpritePetSkillsInfo.GetComponent<TweenCtrl>();
            if (tweenCtrl)
                tweenCtrl.PlayForward();
            mSpritePetSkillsReset.gameObject.SetActive(false);
            mInfoInside.gameObject.SetActive(false);
            mResetInside.gameObject.SetActive(true);
            InitSkillReset();
        }
        else
        {
            mSpritePetSkillsInfo.gameObject.SetActive(true);
            TweenCtrl tweenCtrl = mSpritePetSkillsInfo.GetComponent<TweenCtrl>();
            if (tweenCtrl)
                tweenCtrl.PlayForward();
            mSpritePetSkillsReset.gameObject.SetActive(false);
            mInfoInside.gameObject.SetActive(true);
            mResetInside.gameObject.SetActive(false);
            // Only a filled slot outside the store overrides mSkillId; in the store case the
            // caller's value is used as is.
            if (!mIsOpenFromStore && mGhost.mSkill[mSkillPosition] != 0)
            {
                mSkillId = mGhost.mSkill[mSkillPosition];
            }
            InitSkillsInfo();
        }
    }
    public void InitSkillReset()
    {
        for (int i = 0; i < m_Materials.Length; i++)
        {
            m_Materials[i].handler = Materials_Click;
        }
        m_BtnReset.handler = BtnReset_Click;
        // Default true selects the basic-food toggle the first time a role opens the reset view.
        bool isPropCost = RecordManager.Singleton.mCSave.GetBoolean(ToggleStateKey, true);
        m_Toggle1.Set(isPropCost);
        m_Toggle2.Set(!isPropCost);
        // OnDataChange keeps both toggles in step and re-checks the reset button whenever the
        // first toggle changes.
        m_Toggle1.onChange.Add(new EventDelegate(OnDataChange));
        UpdateCost();
    }
    private void UpdateCost()
    {
        // Collects the ghost's equipped skills that have a table row; CookieFood and RareFood scan
        // them for cost-reducing effects.
        List<int> skillIdsLists = new List<int>();
        SpritePetSkill data = null;
        //获取当前精灵所拥有的技能
        for (int i = 0; i < mGhost.mSkill.Length; i++)
        {
            if (mGhost.mSkill[i] != 0)
            {
                data = TableManager.GetInstance().GetData<SpritePetSkill>(mGhost.mSkill[i]);
                if (data != null)
                    skillIdsLists.Add(mGhost.mSkill[i]);
            }
        }
        TableSpritePet pet = TableManager.GetInstance().GetData<TableSpritePet>(mGhost.mModelId);
        ItemBase item = null;
        // Entry 0 of m_Materials shows the basic food and every later entry the rare food, both
        // read from the pet table at mSkillPosition.
        for (int i = 0; i < m_Materials.Length; i++)
        {
            //第一种消耗品
            if (i == 0)
            {
                item = TableManager.GetInstance().GetData<ItemBase>(pet.MaterialsID1[mSkillPosition]);
                GHelper.setSprite(m_Materials[i].m_Icon, item.IconId.ToString());
                GHelper.setSprite(m_Materials[i].m_SubIcon, Formatter.ReflectItemBaseBoxSpr(item));
                //获得构造消耗物品数量
                if (mGhost.mSkill[mSkillPosition] != 0)
                {
                    // Filling an empty slot costs nothing, so the reduced count is only computed
                    // when the slot already holds a skill.
                    mUseFoodBaseCount = CookieFood(pet.MaterialsID1[mSkillPosition], pet.MaterialsNum1[mSkillPosition], skillIdsLists);
                }
                else
                {
                    mUseFoodBaseCount = 0;
                }
                // ConsumeFormat picks a format string from the owned and needed counts, which is
                // then filled with those same two numbers.
                m_Materials[i].m_Label.text = string.Format(Formatter.ConsumeFormat(BagData.Singleton.CountItem(pet.MaterialsID1[mSkillPosition]), mUseFoodBaseCount), BagData.Singleton.CountItem(pet.MaterialsID1[mSkillPosition]), mUseFoodBaseCount);
            }
            else
            {
                item = TableManager.GetInstance().GetData<ItemBase>(pet.RareFoodId[mSkillPosition]);
                GHelper.setSprite(m_Materials[i].m_Icon, item.IconId.ToString());
                GHelper.setSprite(m_Materials[i].m_SubIcon, Formatter.ReflectItemBaseBoxSpr(item));
                if (mGhost.mSkill[mSkillPosition] != 0)
                {
                    mUserFoodRare = RareFood(pet.RareFoodId[mSkillPosition], pet.RareFoodNum[mSkillPosition], skillIdsLists);
                }
                else
                {
                    mUserFoodRare = 0;
                }
                m_Materials[i].m_Label.text = string.Format(Formatter.ConsumeFormat(BagData.Singleton.CountItem(pet.RareFoodId[mSkillPosition]), mUserFoodRare), BagData.Singleton.CountItem(pet.RareFoodId[mSkillPosition]), mUserFoodRare);
            }
        }
        // Enables reset only if the selected food is affordable, and an item id of 0 skips the
        // check. These ids come from mGhost.mResetCost, while the labels above read them from the
        // pet table.
        if (m_Toggle1 == UIToggle.GetActiveToggle(1))
        {
            if (mGhost.mResetCost.MaterialsID1[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.MaterialsID1[mSkillPosition]) < mUseFoodBaseCount)
            {
                m_BtnReset.isEnable = false;
            }
            else
            {
                m_BtnReset.isEnable = true;
            }
        }
        else
        {
            if (mGhost.mResetCost.RareFoodId[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.RareFoodId[mSkillPosition]) < mUserFoodRare)
            {
                m_BtnReset.isEnable = false;
            }
            else
            {
                m_BtnReset.isEnable = true;
            }
        }
    }
    /// <summary>
    /// 稀有食物消耗减少个数
    /// </summary>
    private int RareFood(int id, int count, List<int> skillIdsLists)
    {
        // Each equipped skill with effect 17 that lists this item recomputes from the original
        // count minus EffectValue, clamped at 0. Matches don't stack, so the last matching skill
        // in the list decides. Example: count 5 with EffectValue 2 gives 3; EffectValue 7 gives
        // -2, clamped to 0.
        int tempCount = count;
        List<int> tempLists = skillIdsLists;
        SpritePetSkill spriteSkill = null;
        for (int i = 0; i < tempLists.Count; i++)
        {
            if (tempLists[i] != 0)
            {
                spriteSkill = TableManager.GetInstance().GetData<SpritePetSkill>(tempLists[i]);
                if (spriteSkill != null && spriteSkill.ReducePropIds.ToArray().Contains(id) && spriteSkill.SkillEffectId == 17)
                {
                    tempCount = count - spriteSkill.EffectValue;
                    tempCount = tempCount >= 0 ? tempCount : 0;
                }
            }
        }
        return tempCount;
    }
    /// <summary>
    /// 普通食物消耗减少百份比
    /// </summary>
    private int CookieFood(int id, int count, List<int> skillIdsLists)
    {
        // Skills with effect 19 that list this item cut the count by EffectValue percent, rounded
        // up: count 10 with EffectValue 25 gives ceil(7.5) = 8. As in RareFood, the last matching
        // skill wins rather than reductions adding up.
        int tempCount = count;
        List<int> tempLists = skillIdsLists;
        SpritePetSkill spriteSkill = null;
        for (int i = 0; i < tempLists.Count; i++)
        {
            spriteSkill = TableManager.GetInstance().GetData<SpritePetSkill>(tempLists[i]);
            if (spriteSkill != null && spriteSkill.ReducePropIds.ToArray().Contains(id) && spriteSkill.SkillEffectId == 19)
            {
                tempCount = Mathf.CeilToInt(count * (1 - spriteSkill.EffectValue / 100.0f));
                tempCount = tempCount >= 0 ? tempCount : 0;
            }
        }
        return tempCount;
    }
    public void InitSkillsInfo()
    {
        // Outside the store the info view offers a switch to the reset view; from the store the
        // button is hidden.
        if (!mIsOpenFromStore)
        {
            m_BtnResetinfo.isEnable = true;
            m_BtnResetinfo.handler = BtnResetinfo_Click;
        }
        else
        {
            m_BtnResetinfo.gameObject.SetActive(false);
        }
        SpritePetSkill skillData = TableManager.GetInstance().GetData<SpritePetSkill>(mSkillId);
        if (skillData != null)
        {
            GHelper.setSprite(m_SkillIcon, skillData.IconId);
            GHelper.setSprite(m_SkillIconBg, Formatter.ReflectLevelBoxSpr(skillData.SkillLevel, false));
            m_SkillName.text = MainToolkit.LookUpDictionary(skillData.SkillName);
            // The localized description takes EffectValue as its {0} argument.
            m_SkillDescription.text = string.Format(MainToolkit.LookUpDictionary(skillData.SkillDescription), skillData.EffectValue);
            if (skillData.SingleOpenSkill == 1)
            {
                m_SkillSole.gameObject.SetActive(true);
            }
            else
            {
                m_SkillSole.gameObject.SetActive(false);
            }
        }
        else
        {
            // On a missing table row the icon, name and description keep whatever they showed
            // before.
            LogManager.GetInstance().LogError("-----------------------技能信息为空，技能号为" + mSkillId);
            return;
        }
    }
    /// <summary>
    /// Swaps the info view for the reset view and recomputes the costs for the current slot.
    /// </summary>
    void BtnResetinfo_Click(GameObject go)
    {
        mInfoInside.gameObject.SetActive(false);
        mResetInside.gameObject.SetActive(true);
        InitSkillReset();
    }

    public void UpdateSkillsList(int skillId)
    {
        // Candidate layout: an empty slot gets up to three random ids, and level 4 repeats the
        // current skill three times. Level 3 keeps the current skill in the first two places and
        // adds one random id, and other levels put it between two random ids. In every filled-slot
        // case index 1 holds the current skill, the slot PlayRefreshSaleEffect tweens last.
        mNewSkillIds.Clear();
        if (skillId == 0)
        {
            mNewSkillIds.AddRange(RandomSkillIds(skillId));
        }
        else
        {
            SpritePetSkill data = TableManager.GetInstance().GetData<SpritePetSkill>(skillId);
            if (data != null)
            {
                if (data.SkillLevel == 4)//精灵宿命技能所有刷新技能与原技能相同
                {
                    mNewSkillIds = new List<int>() { skillId, skillId, skillId };
                }
                else if (data.SkillLevel == 3)//精华技能，原技能和刷出来一个新技能。
                {
                    mNewSkillIds.Add(skillId);
                    mNewSkillIds.Add(skillId);
                    mNewSkillIds.AddRange(RandomSkillIds(skillId));
                }
                else
                {
                    List<int> skillids = RandomSkillIds(skillId);
                    mNewSkillIds.Add(skillids[0]);
                    mNewSkillIds.Add(skillId);
                    mNewSkillIds.Add(skillids[1]);
                }
            }
        }
        // Reads one id per m_NewSkill entry, so mNewSkillIds must hold at least as many ids as
        // there are m_NewSkill entries.
        m_SpritePetSkill = new SpritePetSkill[m_NewSkill.Length];
        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            if (m_NewSkill[i])
            {
                m_NewSkill[i].m_Icon.gameObject.SetActive(true);
                m_SpritePetSkill[i] = TableManager.GetInstance().GetData<SpritePetSkill>(mNewSkillIds[i]);
                if (m_SpritePetSkill[i] != null)
                {
                    GHelper.setSprite(m_NewSkill[i].m_Icon, m_SpritePetSkill[i].IconId);
                    GHelper.setSprite(m_NewSkill[i].m_SubIcon, Formatter.ReflectLevelBoxSpr(m_SpritePetSkill[i].SkillLevel, false));
                    m_NewSkill[i].m_Label.text = string.Format("{0}", MainToolkit.LookUpDictionary(m_SpritePetSkill[i].SkillName));
                }
            }
        }
    }
    /// <summary>
    /// 获取新的技能
    /// </summary>
    List<int> RandomSkillIds(int skillId)
    {
        TableSpritePet tableSpritePet = TableManager.GetInstance().GetData<TableSpritePet>(mGhost.mModelId);
        int[] normalSkillGroup = GHelper.toIntArray(mGhost.mResetCost.NormalSkillGroup);
        int[] rareSkillGroup1 = GHelper.toIntArray(mGhost.mResetCost.RareSkillGroup1);
        int[] rareSkillGroup2 = GHelper.toIntArray(mGhost.mResetCost.RareSkillGroup2);
        // The pool joins the normal and two rare groups parsed by GHelper.toIntArray; it is not
        // filtered against skillId, so a drawn id can equal the current skill.
        mOpenSkillIds.Clear();
        mOpenSkillIds.AddRange(normalSkillGroup);
        mOpenSkillIds.AddRange(rareSkillGroup1);
        mOpenSkillIds.AddRange(rareSkillGroup2);

        List<int> lists = new List<int>();

        System.Random rand = new System.Random();
        int randomNumber = -1;
        if (skillId == 0)//第一次获取技能时
        {
            // First fill: a shuffle without replacement over the distinct ids, each equally
            // likely, stopping at three; a pool of fewer than three distinct ids returns all of
            // them.
            List<int> candidates = mOpenSkillIds.Distinct().ToList();
            while (candidates.Count > 0)
            {
                randomNumber = rand.Next(0, candidates.Count);
                lists.Add(candidates[randomNumber]);
                candidates.RemoveAt(randomNumber);
                if (lists.Count >= 3)
                    return lists;
            }
        }
        else
        {
            SpritePetSkill data = TableManager.GetInstance().GetData<SpritePetSkill>(skillId);
            // Rerolls sample the raw pool with repetition, so an id listed in several groups is
            // more likely to be drawn. The loop ends once it holds one id for level 3 or two
            // otherwise, or every distinct id; a missing table row returns an empty list.
            int distinctCount = mOpenSkillIds.Distinct().Count();
            if (data != null)
                while (lists.Count < distinctCount)
                {
                    randomNumber = rand.Next(0, mOpenSkillIds.Count);
                    if (!lists.Contains(mOpenSkillIds[randomNumber]))
                    {
                        lists.Add(mOpenSkillIds[randomNumber]);
                        if (data.SkillLevel == 3)
                        {
                            if (lists.Count >= 1)
                                return lists;
                        }
                        else
                        {
                            if (lists.Count >= 2)
                                return lists;
                        }
                    }
                }
        }
        return lists;
    }
    /// <summary>
    /// 开始刷新技能
    /// </summary>
    void BtnReset_Click(GameObject go)
    {
        byte[] skillids = mGhost.mSkill;
        // Integer division sets how many slots are open: with level 25 and MinUnlock 10 the limit
        // is 2, so positions 0 to 2 pass.
        if (mSkillPosition > mGhost.mLevel / TableManager.GetInstance().GetData<ConstDefinition>(190).MinUnlock)
        {
            LogManager.GetInstance().LogError("还未达到解锁等级");
            return;
        }
        // Filling an empty slot skips the cost check; a filled slot needs enough of the selected
        // food as computed by UpdateCost.
        if (skillids[mSkillPosition] > 0)//如果当前位置有技能，需要判断消耗品是否够用
        {
            if (m_Toggle1 == UIToggle.GetActiveToggle(1))//普通食物
            {
                if (mGhost.mResetCost.MaterialsID1[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.MaterialsID1[mSkillPosition]) < mUseFoodBaseCount)
                {
                    LogManager.GetInstance().LogError("消耗物品不足");
                    return;
                }
            }
            else
            {
                if (mGhost.mResetCost.RareFoodId[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.RareFoodId[mSkillPosition]) < mUserFoodRare)
                {
                    LogManager.GetInstance().LogError("消耗物品不足");
                    return;
                }
            }

        }
        com.elvitix.mo.message.CSOperateSprite msg = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOperateSprite) as com.elvitix.mo.message.CSOperateSprite;
        msg.mGhostID = mGhost.mModelId;
        msg.mOperationID = (int)SpritePetFostOperate.ResetSkill;
        // Parameters in order: slot index, then the food type taken from the active toggle.
        msg.AddParam(mSkillPosition);
        if (m_Toggle1 == UIToggle.GetActiveToggle(1))
            msg.AddParam((int)OperateSkillProp.BasicsFoodProp);
        else
            msg.AddParam((int)OperateSkillProp.RareFoodProp);
        // RefreshSaleProcess runs with the server's result when the SCOperateSprite reply arrives.
        MainToolkit.GetInstance().Request(msg, com.elvitix.mo.message.MessageID.SCOperateSprite, RefreshSaleProcess);
    }
    public void RefreshSaleProcess(int result, object param)
    {
        // Only result 0 starts the reveal; any other result leaves the view unchanged.
        if (result == 0)
        {
            mSpritePetSkillsInfo.gameObject.SetActive(false);
            mSpritePetSkillsReset.gameObject.SetActive(true);
            TweenCtrl tweenCtrl = mSpritePetSkillsReset.GetComponent<TweenCtrl>();
            if (tweenCtrl)
                tweenCtrl.PlayForward();
            // Builds the candidates from the skill id currently stored in mGhost.mSkill for this
            // slot.
            UpdateSkillsList(mGhost.mSkill[mSkillPosition]);
            // Re-applies icons and frames per candidate; the label text still comes from
            // m_SpritePetSkill filled by UpdateSkillsList.
            for (int i = 0; i < m_NewSkill.Length; i++)
            {
                SpritePetSkill temp = TableManager.GetInstance().GetData<SpritePetSkill>(mNewSkillIds[i]);
                if (temp != null)
                {
                    GHelper.setSprite(m_NewSkill[i].m_Icon, temp.IconId);
                    GHelper.setSprite(m_NewSkill[i].m_SubIcon, Formatter.ReflectLevelBoxSpr(temp.SkillLevel, false));
                    m_NewSkill[i].m_Label.text = string.Format("{0}", MainToolkit.LookUpDictionary(m_SpritePetSkill[i].SkillName));
                }
            }
            // Clicks are blocked while the reveal plays. onTweenCtrl allows them again when the
            // reveal ends.
            ButtonAgent.IsForbidClick = false;
            // The coroutine runs on this component, so deactivating or destroying the pop-up stops
            // it.
            StartCoroutine(PlayRefreshSaleEffect());
        }
    }
    IEnumerator PlayRefreshSaleEffect()
    {
        RefreshAllSkills(false);
        // Waits for the full length of the PhysicalRoate started in RefreshAllSkills, the sum of
        // its three phases.
        yield return new WaitForSeconds(mRefreshTime + mTimeAcceleration + mTimeFlat);
        //滚动停止触发粒子效果
        Effect effect = null;
        SpritePetSkill spritePetSkill = null;
        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            // RefreshAllSkills hid every slot, so each is shown again here. A slot holding the
            // current skill also gets a particle effect chosen by the skill's level; levels
            // outside 1 to 4 get none.
            if (!m_NewSkill[i].gameObject.activeSelf)
            {
                m_NewSkill[i].gameObject.SetActive(true);
                if (mNewSkillIds[i] == mGhost.mSkill[mSkillPosition])
                {
                    spritePetSkill = TableManager.GetInstance().GetData<SpritePetSkill>(mGhost.mSkill[mSkillPosition]);
                    if (spritePetSkill != null)
                    {
                        if (spritePetSkill.SkillLevel == 1 || spritePetSkill.SkillLevel == 2)
                        {
                            effect = EffectManager.Singleton.play(1296, null, m_NewSkill[i].m_Label.gameObject);
                        }
                        else if (spritePetSkill.SkillLevel == 3)
                        {
                            effect = EffectManager.Singleton.play(1297, null, m_NewSkill[i].m_Label.gameObject);
                        }
                        else if (spritePetSkill.SkillLevel == 4)
                        {
                            effect = EffectManager.Singleton.play(1298, null, m_NewSkill[i].m_Label.gameObject);
                        }
                    }
                }
            }
        }
        // Hides the wheels, then after mTimeFlat plays the tween on the middle slot, whose finish
        // callback closes the reveal.
        m_Wheel.gameObject.SetActive(false);
        yield return new WaitForSeconds(mTimeFlat);
        // Requires at least two entries in m_NewSkill; a slot without TweenCtrl leaves the pop-up
        // open because onTweenCtrl never runs.
        TweenCtrl tweenCtrl = m_NewSkill[1].GetComponent<TweenCtrl>();
        if (tweenCtrl)
        {
            tweenCtrl.onFinish = onTweenCtrl;
            tweenCtrl.PlayForward();
        }
    }
    void onTweenCtrl(TweenCtrl.PlayMode mode, bool forward)
    {
        // Only the forward finish closes the reveal. It sets ButtonAgent.IsForbidClick back to
        // true and has the GhostWindow play its skill effect. It then hides the pop-up, which
        // saves the toggle through OnDisable.
        if (forward)
        {
            ButtonAgent.IsForbidClick = true;
            GhostWindow ghostWindow = WindowManager.Singleton.findWindow("GhostWindow") as GhostWindow;
            if (ghostWindow != null)
            {
                ghostWindow.PlayerSkillEffect();
            }
            gameObject.SetActive(false);
        }
    }
    void RefreshAllSkills(bool stop)
    {
        // The stop flag is passed straight to each Artascope's SetSameAtlasWith and
        // RandomSurfaceSprite.
        m_Wheel.gameObject.SetActive(true);
        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            if (m_NewSkill[i].gameObject.activeSelf)
            {
                m_NewSkill[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_RefreshArtascope.Length; i++)
        {
            // Wheel i lands on candidate i only while m_SpritePetSkill has an entry for it.
            bool targetVal = m_SpritePetSkill != null && i < m_SpritePetSkill.Length;

            m_RefreshArtascope[i].ResetSurfaceFront();
            int samePack = 0;
            List<int> surfaceList = new List<int>();
            // Gathers the surfaces not facing front, highest index first; at least one must exist
            // or the random pick below has nothing to index.
            for (int j = m_RefreshArtascope[i].SurfaceCount - 1; j >= 0; --j)
            {
                if (!m_RefreshArtascope[i].IsFrontSurface(j))
                {
                    surfaceList.Add(j);
                }
            }
            // The target is picked among the hidden faces, so the wheel lands on a face that was
            // not visible when the spin began.
            int randomIdx = surfaceList[UnityEngine.Random.Range(0, surfaceList.Count)];//随机
            surfaceList.Remove(randomIdx);
            ArtascopeSurface restTarValSurfacee = m_RefreshArtascope[i].SurfaceAt(randomIdx);
            if (targetVal)
            {
                GHelper.setSprite(restTarValSurfacee.m_Sprite, m_SpritePetSkill[i].IconId);
                if (restTarValSurfacee.m_Sprite2)
                {
                    GHelper.setSprite(restTarValSurfacee.m_Sprite2, Formatter.ReflectLevelBoxSpr(m_SpritePetSkill[i].SkillLevel, false));
                }
                // Marks the target surface in a bit mask: randomIdx 3 sets the value 8, and & 0x1f
                // keeps the shift within 0 to 31. A wheel past the end of m_SpritePetSkill keeps
                // its target's sprite and a mask of 0.
                samePack |= 1 << (randomIdx & 0x1f);
            }
            else if (m_SpritePetSkill == null)
            {
                // With no candidate list at all the target shows the "general.greenadd" sprite.
                GHelper.setSprite(restTarValSurfacee.m_Sprite, "general.greenadd");
                samePack |= 1 << (randomIdx & 0x1f);
            }
            m_RefreshArtascope[i].SetSameAtlasWith(randomIdx, stop, samePack);
            m_RefreshArtascope[i].RandomSurfaceSprite(stop, samePack);
            // The rotation covers the angle that brings the target to the front plus
            // mRefreshRounds full turns, spread over the three timing phases.
            float targetRad = m_RefreshArtascope[i].DeltaAngleToFront(randomIdx, 1);
            m_RefreshArtascope[i].StartRotate(new Artascope.PhysicalRoate(targetRad + 360 * mRefreshRounds, mRefreshTime, mTimeAcceleration, mTimeFlat));
        }
        AudioSystem.Singleton.play(187, null, AudioSystem.SwitchType.Fade);
    }
    void OnRefreshScrollProcess()
    {
        if (m_RollEffect != null)
        {
            for (int i = 0; i < m_RollEffect.Length; i++)
            {
                // Progress is read from the wheel's PhysicalRoate; a missing wheel or one without
                // such a rotation gives a factor of 0.
                Artascope.PhysicalRoate rad = i < m_RefreshArtascope.Length && m_RefreshArtascope[i] ? m_RefreshArtascope[i].m_Radian as Artascope.PhysicalRoate : null;
                float factor = rad != null ? rad.Progress / rad.All : 0;
                // GHelper.FactorValue maps the progress against mScrollStart and 1, and the result
                // is clamped into 0 to 1.
                factor = Mathf.Clamp01(GHelper.FactorValue(mScrollStart, 1f, factor));
                if (m_RollEffect[i])
                {
                    // The roll effect is shown only while the factor is above 0, and SetActive is
                    // called only when that state changes.
                    bool active = factor != 0;
                    if (active ^ m_RollEffect[i].gameObject.activeSelf)
                        m_RollEffect[i].gameObject.SetActive(active);
                    if (active)
                        m_RollEffect[i].Factor = factor;
                    // Wheel speed falls as the factor rises but never below mScrollEnd: factor 0.2
                    // gives 0.8, factor 0.9 gives 0.3. Speed is set only for wheels whose index
                    // also has a roll effect.
                    float speed = Mathf.Max(mScrollEnd, 1 - factor);
                    if (m_RefreshArtascope[i])
                        m_RefreshArtascope[i].Speed = speed;
                }
            }
        }
    }
    void OnDataChange()
    {
        // Mirrors the active toggle onto both toggles and re-checks the reset button against the
        // newly selected food; an empty slot keeps the button enabled since filling it costs
        // nothing.
        if (m_Toggle1 == UIToggle.GetActiveToggle(1))
        {
            m_Toggle1.value = true;
            m_Toggle2.value = false;
            if (mGhost.mSkill[mSkillPosition] == 0)
            {
                m_BtnReset.isEnable = true;
            }
            else if (mGhost.mResetCost.MaterialsID1[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.MaterialsID1[mSkillPosition]) < mUseFoodBaseCount)
            {
                m_BtnReset.isEnable = false;
            }
            else
            {
                m_BtnReset.isEnable = true;
            }
        }
        else
        {
            m_Toggle1.value = false;
            m_Toggle2.value = true;
            if (mGhost.mSkill[mSkillPosition] == 0)
            {
                m_BtnReset.isEnable = true;
            }
            else if (mGhost.mResetCost.RareFoodId[mSkillPosition] != 0 && BagData.Singleton.CountItem(mGhost.mResetCost.RareFoodId[mSkillPosition]) < mUserFoodRare)
            {
                m_BtnReset.isEnable = false;
            }
            else
            {
                m_BtnReset.isEnable = true;
            }
        }
    }
    void onItemCountChanged(int itemId, int oldCount)
    {
        // Ignores changes while the reset view is hidden, and changes to items other than this
        // slot's two reset-cost foods.
        if (mResetInside.gameObject.activeSelf)
        {
            int tempId = -1;
            if (mGhost.mResetCost.MaterialsID1[mSkillPosition] == itemId || mGhost.mResetCost.RareFoodId[mSkillPosition] == itemId)
            {
                tempId = itemId;
            }
            if (tempId == -1)
            {
                return;
            }
            // 更新数量
            UpdateCost();
        }
    }
    void Materials_Click(GameObject go)
    {
        int itemClickNum = -1;
        // Finds which material button was clicked by comparing GameObjects; an unmatched button
        // leaves the index at -1 and opens nothing.
        for (int i = 0; i < m_Materials.Length; ++i)
            if (m_Materials[i].gameObject == go)
            {
                itemClickNum = i;
                break;
            }
        TableSpritePet pet = TableManager.GetInstance().GetData<TableSpritePet>(mGhost.mModelId);
        ItemBase item = null;
        if (itemClickNum == 0)
        {
            item = TableManager.GetInstance().GetData<ItemBase>(pet.MaterialsID1[mSkillPosition]);
            // Opens the item source window with the table's base count, not the reduced count from
            // UpdateCost.
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(item.ItemSign), pet.MaterialsNum1[mSkillPosition]));
        }
        else if (itemClickNum == 1)
        {
            item = TableManager.GetInstance().GetData<ItemBase>(pet.RareFoodId[mSkillPosition]);
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(item.ItemSign), pet.RareFoodNum[mSkillPosition]));
        }
    }

}
