/*
 * Shows one dispatch mission and lets the player pick a team of heroes for it. Start registers a
 * hero-change callback, resets the static team state and reads two constant table rows. It then
 * calls InitInfo, which loads the mission from UIStat and hands off to InitTaskInfo to fill
 * labels, reward slots, the hero list and the specialty labels. The team lives in two static
 * containers, the ordered list MissionHeroInfos and the slot array dragWindowHeros; InitInfo,
 * AutoSelection_Click and RemoveTaskAndHeroListItem update both, and UpdateHeroDispatch then
 * recomputes success rate, specialty colours and reward counts. Dispatch_Click checks limits and
 * sends the chosen hero IDs to the server, while a separate all-heroes panel filters heroes by tab
 * through static masks and sorts them with SortHeroRule keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix;
using ElviTix.TableUtility;

/// <summary>
/// Most team and mission state is static, so it outlives one window instance; Start clears the team
/// list and replaces the slot array before anything reads them.
/// </summary>
public class DispatchTaskWindow : WindowActor
{
    public override string qmi { get { return UI_DispatchTask; } }
    public const string UI_DispatchTask = "UI_DispatchTask";          //执行派遣任务窗口。

    /// <summary>
    /// UIStat key from which InitInfo reads the DispatchMissionInfo, so the caller must store the
    /// mission under this key before the window starts.
    /// </summary>
    [System.NonSerialized]
    public const string DISMISINFO = "DISMISINFO";                    //任务信息的隐藏参数

    /// <summary>
    /// ConstDefinition row ID; Start copies that row's iAttr1 into iJingLingActorID when the row
    /// exists, otherwise the field stays 0.
    /// </summary>
    [System.NonSerialized]
    public const int DISPATCH_JINGLING = 170;                         //精灵常量表ID
    /// <summary>
    /// ConstDefinition row ID; Start copies that row's iAttr1 into iTujianHeroID when the row
    /// exists, otherwise the field stays 0.
    /// </summary>
    [System.NonSerialized]
    public const int DISPATCH_TUJIAN_HERO = 171;                      //图鉴英雄常量表ID

    /// <summary>
    /// Static backing field; InitInfo overwrites it from UIStat every time a window initialises, so
    /// it always holds the mission of the newest window.
    /// </summary>
    private static DispatchMissionInfo m_dispatchMissionInfo;         //当前任务信息包
    public static DispatchMissionInfo dispatchMissionInfo             //临时记录
    {
        get { return m_dispatchMissionInfo; }
        set { m_dispatchMissionInfo = value; }
    }

    /// <summary>
    /// DispatchTaskType row chosen by the mission's curType; its demand, des1, color and showTable
    /// fields drive most of the mission labels.
    /// </summary>
    [System.NonSerialized]
    private DispatchTaskType curDispatchType = null;                         //当前调用的派遣类型

    public ButtonAgent dismissTaskBtn = null;                                 //英雄详情按钮
    public Transform dismissTaskTran = null;                                  //所有英雄界面

    public UIToggle[] tabToggles = null;                                      //可切换按钮
    /// <summary>
    /// Index of the first toggle found switched on; if no toggle is on, OnTabToggle_Changed keeps
    /// the previous value.
    /// </summary>
    private int curTableIndex = 0;                                            //当前可切换页索引


    #region  所有英雄界面
    /// <summary>
    /// Used only by the all-heroes panel (ReloadHeros, AllHeroBack_Click); the dispatch layer has
    /// its own dispatchHeroContainer.
    /// </summary>
    public GridSupport heroContainer = null;                                  //英雄容器
    /// <summary>
    /// The B_Spector item; ReloadHeros enables it under that name when at least one hero matches
    /// NoMissionFilters and disables it otherwise.
    /// </summary>
    public GridItem noHeroGridItem =null;                                     //要重置的GridItem
    public ButtonAgent UIHeroClose = null;                                    //关闭按钮
    public Transform dispatchLayer = null;                                    //派遣界面

    public UILabel taskLevel = null;                                          //任务等级数字
    public UILabel taskProfession = null;                                     //期望职业
    public UILabel getGold = null;                                            //任务颜色说明
    public UISprite sprBackground = null;                                     //建议职业背景图
    public UILabel titleOne = null;                                           //建议职业
    public UILabel titleTwo = null;                                           //任务等级
    public UILabel goldPrice = null;                                          //预计开销
    /// <summary>
    /// Value from DispatchManager.CreateExp for the current mission, shown as text in goldPrice.
    /// </summary>
    private int curGold = 0;
    public UILabel huoDongPrice = null;                                       //耗时

    public UILabel recommend = null;                                          //可能
    public UILabel allRate = null;                                            //成功概率

    public ButtonAgent tipsBtn = null;                                        //派遣说明按钮

    [System.NonSerialized]
    public int baseSuccessRate = 0;                                           //初始成功率

    /// <summary>
    /// Rate shown last time; UpdateHeroDispatch plays the rise effect only when the new rate is
    /// above this value, then stores the new one.
    /// </summary>
    private int curAllRate = 0;

    public Transform[] awardTran = null;                                      //物品父节点
    /// <summary>
    /// Per reward, the last bonus fraction from DispatchManager.NumAddCount; sized from
    /// mAward.Count in Start, so mAward must already hold the rewards when the window starts.
    /// </summary>
    private float[] curAwardAdd = null;                                       //物品增减记录
    public ButtonAgent[] awardItemBtn = null;                                 //物品容器
    public UILabel[] awardLabel = null;                                       //技能数量等标题

    #endregion

    /// <summary>
    /// Demanded specialties covered by the whole list built in InitTaskInfo, computed by
    /// ProSpecialAttr.
    /// </summary>
    private List<int> savePreSkill = new List<int>();
    private int curColorIndex = -1;


    /// <summary>
    /// Working list rebuilt by GetAllUnlockHeros, GetAllHeros and GetAllUnDisHeros under different
    /// rules; whichever ran last decides what ReloadHeros and AutoSelection_Click see.
    /// </summary>
    private List<ActorData> allHerosList = new List<ActorData>();

    /// <summary>
    /// Specialty IDs the mission demands, parsed from curDispatchType.demand; static because the
    /// static SortHeroRule reads it, so it must be set before any sort runs.
    /// </summary>
    public static int[] mSpecialAttrList = null;                               //获取当前接任务列表的分类

    public static List<TaskReward> mAward = new List<TaskReward>();            //记录当前的任务的物品

    public ButtonAgent AllHeroesBtn = null;                                     //所有英雄
    public ButtonAgent autoSelectBtn = null;                                    //自动选择按钮
    public ButtonAgent mDismissButton = null;                                   //派遣按钮

    /// <summary>
    /// Chosen heroes in the order they were added; Dispatch_Click sends their heroIndex values in
    /// this order.
    /// </summary>
    public static List<ActorData> MissionHeroInfos = new List<ActorData>();    //任务英雄信息
    /// <summary>
    /// One slot per team position, length GameDefines.DISPATCH_TEAMSUM; slot i belongs to
    /// dispatchButton[i] and iconTran[i], and a removed hero leaves its slot null instead of
    /// shifting the others.
    /// </summary>
    public static ActorData[] dragWindowHeros = null;                          //准备派遣英雄信息
    public static List<ActorData> SelectHeroDict { get { return MissionHeroInfos; } }
    public static ActorData[] ChildArray { get { return dragWindowHeros; } }
    public static List<TaskReward> rewardInfo { get { return mAward; } set { mAward = value; } }

    /// <summary>
    /// Passed to heroContainer.AddItem when ReloadHeros must create a new grid item because no
    /// disabled one with that name exists.
    /// </summary>
    public UnityEngine.Object mHeroUnit;                                       // HeroUnit 远程加载OK.

    /// <summary>
    /// Bit masks compared with HeroListGridItem.GetActorFilters in ReloadHeros; set only by the
    /// three Set*Filter methods below.
    /// </summary>
    public static int MissionFilters = 0;                                      //派遣过滤器
    public static int NoMissionFilters = 0;                                    //非派遣过滤器

    public Transform showBackGround = null;                                    //显示的精通特性Widget

    public ButtonAgent[] dispatchButton = null;                                //派遣英雄
    public Transform[] iconTran = null;                                        //派遣照片父节点
    public GridSupport dispatchHeroContainer = null;                           //派遣界面英雄容器
    public ButtonAgent[] Pitems { get { return dispatchButton; } }
    public Transform[] childArray { get { return iconTran; } }
    public static DispatchMissionInfo mMission { get { return dispatchMissionInfo; } }

    [System.NonSerialized]
    private ConstDefinition jingLingTable = null;                              //精灵表格
    private int iJingLingActorID = 0;
    [System.NonSerialized]
    private ConstDefinition tujianHeroTable = null;                            //图鉴英雄表格
    private int iTujianHeroID = 0;
    /// <summary>
    /// 未派遣英雄之间的比较规则
    /// </summary>
    public class MissionHeroCompare : IComparer<GridItem>
    {
        /// <summary>
        /// Two hero items are ordered by the difference of their SortHeroRule keys, so the smaller
        /// key comes first; anything else falls back to a name comparison.
        /// </summary>
        public int Compare(GridItem x, GridItem y)
        {
            // The exclusive-or is true only when exactly one of the two items is B_Spector; in
            // that case its name comparison decides where it goes against a hero item.
            if ((x.gameObject.name == "B_Spector") ^ (y.gameObject.name == "B_Spector"))
            {
                return MainToolkit.Compare(x.gameObject.name, y.gameObject.name);
            }
            DispatchHeroListItem first = x as DispatchHeroListItem;
            DispatchHeroListItem second = y as DispatchHeroListItem;
            if (first == null || second == null)
            {
                return MainToolkit.Compare(x.gameObject.name, y.gameObject.name);
            }
            return DispatchTaskWindow.SortHeroRule(first.Actor) - DispatchTaskWindow.SortHeroRule(second.Actor);
        }
    }

    /// <summary>
    /// The order matters: the callback is registered, the static team is reset, table IDs are read
    /// and curAwardAdd is sized before InitInfo fills them all.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        HeroManager.GetInstance().HeroChangeCb.Add(OnHeroChangedEvent);                   //本界面零时记录英雄的某些状态

        // The list is static, so clearing it drops any team left over from an earlier window.
        MissionHeroInfos.Clear();
        // InitInfo writes dragWindowHeros[i] for each saved hero, so a mission's saved actor list
        // must fit in DISPATCH_TEAMSUM slots.
        dragWindowHeros = new ActorData[GameDefines.DISPATCH_TEAMSUM];

        jingLingTable = TableManager.GetInstance().GetData<ConstDefinition>(DISPATCH_JINGLING);
        if (jingLingTable != null)
        {
            iJingLingActorID = jingLingTable.iAttr1;
        }
        tujianHeroTable = TableManager.GetInstance().GetData<ConstDefinition>(DISPATCH_TUJIAN_HERO);
        if (tujianHeroTable != null)
        {
            iTujianHeroID = tujianHeroTable.iAttr1;
        }

        // Sized before InitInfo because InitTaskInfo and UpdateHeroDispatch index it with the same
        // indices as mAward.
        curAwardAdd = new float[mAward.Count];
        InitInfo();
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// Removing the callback stops HeroManager from calling into this window after it is gone; slot
    /// icons and the dispatch list are then torn down.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        HeroManager.GetInstance().HeroChangeCb.Remove(OnHeroChangedEvent);              //驱走事件
        for (int i = 0; i < iconTran.Length; ++i)
        {
            if (iconTran[i].childCount != 0)
            {
                GHelper.destroyChilds(iconTran[i]);
            }
        }
        dispatchHeroContainer.Clear();
    }

    private void InitInfo()
    {
        // The mission must already be stored under DISMISINFO; its curType selects the
        // DispatchTaskType row read next.
        dispatchMissionInfo = UIStat.instance.GetValue<DispatchMissionInfo>(DISMISINFO);
        curDispatchType = TableManager.GetInstance().GetData<DispatchTaskType>(dispatchMissionInfo.curType);

        curGold = DispatchManager.CreateExp(dispatchMissionInfo); 
        mSpecialAttrList = MainToolkit.StringToIntArray(curDispatchType.demand, ',', false);    //临时记录当前需要的属性

        //英雄标签
        for (int i = 0; i < dispatchButton.Length; ++i)
        {
            // Slots at or above the mission's num are hidden; with num 3 and five buttons, slots 0
            // to 2 show and 3 to 4 hide.
            dispatchButton[i].gameObject.SetActive(i < dispatchMissionInfo.num);
            if (dispatchButton[i].gameObject.activeSelf)
            {
                // State 1 is the already-dispatched case in InitTaskInfo, so the slots are
                // disabled and the team cannot be edited; other states get the click handler.
                if (dispatchMissionInfo.state != 1)
                {
                    dispatchButton[i].enable = true;
                    dispatchButton[i].onClick = TeamHero_Click;
                }
                else
                {
                    dispatchButton[i].enable = false;
                }
                
            }
        }
        dismissTaskTran.gameObject.SetActive(false);

        /************零时保存当前选中的英雄哪些位置的ID***************/
        int[] heroArray = MainToolkit.StringToIntArray(dispatchMissionInfo.strActors, ',', false);
        ActorData dragActor = null;
        for (int i = 0; i < heroArray.Length; i++)
        {
            dragActor = HeroManager.GetInstance().GetUnlockedActor(heroArray[i]);           //获取对应ID英雄的基础信息
            MissionHeroInfos.Add(dragActor);
            dragWindowHeros[i] = dragActor;                             
        }
        
        tipsBtn.onClick = ItemBox_Click;                                                    //物品点击
        AllHeroesBtn.onClick = AllHero_Click;

        dismissTaskBtn.gameObject.SetActive(false);
        
        InitTaskInfo();                                                                     //初始化界面
    }

    /// <summary>
    /// Sets the buttons by mission state, fills the mission labels and reward slots, builds the
    /// hero list, sets the specialty labels and, for state 1, draws the saved team and recomputes
    /// totals.
    /// </summary>
    private void InitTaskInfo()
    {
        dispatchLayer.gameObject.SetActive(true);
        // Only states 1 and 2 change the buttons; any other state leaves the dispatch and
        // auto-select buttons as they were.
        if (dispatchMissionInfo.state == 1)
        {
            mDismissButton.m_Label.text = string.Format("{0}", MainToolkit.LookUpDictionary(120640));
            mDismissButton.enable = false;
            autoSelectBtn.enable = false;
        }
        else if (dispatchMissionInfo.state == 2)
        {
            mDismissButton.m_Label.text = string.Format("{0}", MainToolkit.LookUpDictionary(120647));
            mDismissButton.enable = true;
            mDismissButton.onClick = Dispatch_Click;

            autoSelectBtn.enable = true;
            autoSelectBtn.onClick = AutoSelection_Click;

             
        }

        // All reward buttons and labels are hidden first; the loops below show only the ones that
        // have data.
        for (int i = 0; i < awardItemBtn.Length; i++)
        {
            awardItemBtn[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < awardLabel.Length; i++)
        {
            awardLabel[i].gameObject.SetActive(false);
        }

        taskLevel.text = string.Format("LV{0}", dispatchMissionInfo.level);
        taskProfession.text = MainToolkit.LookUpDictionary(curDispatchType.des1);
        int[] curColor = curDispatchType.color;
        // Colour text is picked by mission id modulo the number of colours, so id 7 with three
        // colours gives index 1 and the same mission always gets the same colour.
        curColorIndex = dispatchMissionInfo.id % curDispatchType.color.Length;               //获取存放的颜色的Key
        getGold.text = MainToolkit.LookUpDictionary(curColor[curColorIndex]);
        goldPrice.text = string.Format("{0}", curGold.ToString());
        huoDongPrice.text = string.Format("{0}{1}", DispatchManager.NeedTimeTransform(dispatchMissionInfo.needTime).ToString(), MainToolkit.LookUpDictionary(120653));

        // curAllRate starts equal to the base, so the first UpdateHeroDispatch plays the rise
        // effect only if the team lifts the rate above it.
        baseSuccessRate = DispatchManager.CreateBaseSuccessRate(dispatchMissionInfo);
        curAllRate = baseSuccessRate;
        recommend.text = string.Format("{0}{1}", DispatchManager.ShowSuccessRateColor(baseSuccessRate), MainToolkit.LookUpDictionary(120645));
        allRate.text = string.Format("{0}  {1}%", DispatchManager.ShowSuccessRateColor(baseSuccessRate), baseSuccessRate);

        // showTable 2 turns on an extra title block that repeats the level and the des1 text; any
        // other value hides it.
        if (curDispatchType.showTable == 2)
        {
            titleOne.gameObject.SetActive(true);
            titleTwo.gameObject.SetActive(true);
            sprBackground.gameObject.SetActive(true);
            titleTwo.text = string.Format("LV{0}", dispatchMissionInfo.level);
            titleOne.text = MainToolkit.LookUpDictionary(curDispatchType.des1);
        }
        else
        {
            titleOne.gameObject.SetActive(false);
            titleTwo.gameObject.SetActive(false);
            sprBackground.gameObject.SetActive(false);
        }

        // Rewards beyond the number of award buttons are skipped; reward i always maps to
        // awardItemBtn[i], which onRewardShow relies on.
        for (int i = 0; i < mAward.Count; i++)
        {
            if (i >= awardItemBtn.Length)
            {
                continue;
            }
            awardItemBtn[i].gameObject.SetActive(i < mAward.Count);
            if (awardItemBtn[i].gameObject.activeSelf)
            {
                // GetIconAndBox returns two sprites: index 0 goes to the main icon and index 1 to
                // the sub icon.
                var spriteList = TaskReward.GetIconAndBox(mAward[i]);
                GHelper.setSprite(awardItemBtn[i].m_Icon, spriteList[0]);
                GHelper.setSprite(awardItemBtn[i].m_SubIcon, spriteList[1]);

                awardItemBtn[i].m_Label.text = mAward[i].count.ToString();

                // The count label is hidden when the count is below 1.
                awardItemBtn[i].m_Label.gameObject.SetActive(mAward[i].count >= 1);

                awardItemBtn[i].onClick = onRewardShow;
                // Bonus baseline reset to zero, so the first positive bonus in UpdateHeroDispatch
                // triggers the reward effect.
                curAwardAdd[i] = 0.0f;
            }
        }

        // Fills allHerosList and the dispatch list before ProSpecialAttr reads that list on the
        // next line.
        InitUnLockHeros();

        savePreSkill = ProSpecialAttr(allHerosList);

        //派遣祥情
        for (int i = 0; i < mSpecialAttrList.Length; i++)
        {
            awardLabel[i].gameObject.SetActive(i < awardLabel.Length);
            awardLabel[i].text = string.Format(GameDefines.DISPATCH_ADD_ATTR_FAIL + "{0}", MainToolkit.LookUpDictionary(mSpecialAttrList[i]));
        }

        //已派遣英雄显示
        if (dispatchMissionInfo.state == 1)
        {
            for (int i = 0; i < MissionHeroInfos.Count; i++)
            {
                dispatchButton[i].m_Icon.gameObject.SetActive(true);
                GHelper.setSprite(dispatchButton[i].m_Icon, MissionHeroInfos[i].mModelData.AvatarRes_Icon);
                GHelper.setSprite(dispatchButton[i].m_SubIcon, Formatter.ReflectLevelBoxSpr(MissionHeroInfos[i].Level, true));
            }
            UpdateHeroDispatch();
        }
    }

    #region 未派遣英雄界面

    /// <summary>
    /// 获取所有英雄
    /// </summary>
    private void GetAllUnlockHeros()
    {
        allHerosList.Clear();

        int[] actorArray;
        if (!Strings.ParseArray(MainToolkit.ConstString(30), out actorArray))
        {
            int heroCount = MainToolkit.ConstInteger(30);
            // The array is one longer than the count, so a count of 4 gives IDs 1, 2, 3, 4 and 5.
            actorArray = new int[heroCount + 1];
            for (int i = 0; i < actorArray.Length; i++)
            {
                actorArray[i] = i + 1;
            }
        }
        for (int i = 0; i < actorArray.Length; i++)
        {
            ActorData data = null;
            int actorIndex = actorArray[i];
            if (HeroManager.GetInstance().Actors.ContainsKey(actorIndex))
            {
                data = HeroManager.GetInstance().Actors[actorIndex];
                // Heroes without mHeroData are left out, since later specialty parsing reads
                // mHeroData.delegateProperty.
                if (data.mHeroData == null) continue;
                allHerosList.Add(data);
            }
        }
    }

    /// <summary>
    /// 初始化所有已解锁英雄信息（派遣用）
    /// </summary>
    private void InitUnLockHeros()
    {
        try
        {
            //重置所有节点
            dispatchHeroContainer.Clear();
            GetAllUnlockHeros();
            foreach (var item in allHerosList)
            {
                if (item != null)
                {
                    // Item name is the prefix In for heroes not on a dispatch and Out for
                    // dispatched ones, combined with heroIndex.
                    string mName = MainToolkit.NameAs(!item.isDispatch ? "In" : "Out", item.heroIndex);

                    DispatchHeroListItem heroItem = dispatchHeroContainer.AddItem(mName) as DispatchHeroListItem;
                    heroItem.mDisMisInfo = dispatchMissionInfo;
                    heroItem.mSpecial = mSpecialAttrList;
                    //加载该项目
                    heroItem.OnHeroLoad(item);
                }
            }

            // Sorted after all items are added, so the order follows SortHeroRule keys with
            // B_Spector placed by name.
            dispatchHeroContainer.Reposition(false, new MissionHeroCompare(), true);//排序
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException("初始化已解锁英雄错误.", ex);
        }
    }
    #endregion

    #region 筛选器设置
    /// <summary>
    /// 派遣英雄
    /// </summary>
    public static void SetNormalFilter()
    {
        MissionFilters = 1;
        NoMissionFilters = 32;
    }

    /// <summary>
    /// 已占用
    /// </summary>
    public static void SetOccupyFilter()
    {
        MissionFilters = 4096;
        NoMissionFilters = 0;
    }

    /// <summary>
    /// 超出容量
    /// </summary>
    public static void SetCapacityFilter()
    {
        MissionFilters = 16384;
        NoMissionFilters = 0;
    }

    /// <summary>
    /// 重新排列英雄容器中的Item
    /// </summary>
    private void ReloadHeros(List<ActorData> heroList, int sortIndex)
    {
        int takeSum = 0;                                                    //派遣英雄总和
        int untakeSum = 0;                                                  //未派遣英雄总和
        int CellIndex = sortIndex;
        heroContainer.DisableAllGridItem();                                  //清除所有已派遣元素

        foreach (ActorData item in allHerosList)
        {
            int heroFilters = HeroListGridItem.GetActorFilters(item);
            int filter = 0;
            // A hero matches when it carries every bit of MissionFilters; this test comes first,
            // so a hero matching both masks counts as taken.
            if ((heroFilters & MissionFilters) == MissionFilters)
            {
                filter = MissionFilters;
                takeSum = takeSum + 1;
            }
            else if ((heroFilters & NoMissionFilters) == NoMissionFilters)
            {
                filter = NoMissionFilters;
                untakeSum = untakeSum + 1;
            }

            // When NoMissionFilters is 0 the else-if matches every hero, since x & 0 equals 0, but
            // filter stays 0 and the hero is skipped here.
            if (filter == 0)
            {
                continue;
            }

            // Prefix A_ for unlocked or dispatched heroes and C_ otherwise; the full name is the
            // key GetDisableItem uses to find an item to reuse.
            string mName = MainToolkit.NameAs(item.isUnlocked || item.isDispatch ? "A_" : "C_", item.heroIndex);

            DispatchHeroListItem heroItem = heroContainer.GetDisableItem(mName) as DispatchHeroListItem;
            if (!heroItem)         //没添加
            {
                heroItem = heroContainer.AddItem(mName, mHeroUnit) as DispatchHeroListItem;
            }
            else           //被添加过
            {
                heroContainer.EnableGridItem(mName, heroItem);
            }
            //加载该项目
            heroItem.OnHeroLoad(item);
        }

        //处理spector项目
        if (untakeSum == 0)
        {
            heroContainer.DisableGridItem(noHeroGridItem);
        }
        else
        {
            heroContainer.EnableGridItem("B_Spector", noHeroGridItem);
        }

        heroContainer.Reposition(false, new MissionHeroCompare(), true);//排序

        heroContainer.SpringItemToTop(CellIndex, 10f);   //弹回顶部
    }

    /// <summary>
    /// 获取全部未派遣英雄
    /// </summary>
    private void GetAllUnDisHeros()
    {
        allHerosList.Clear();
        ActorData data = null;

        foreach (ActorData ItemCtl in HeroManager.GetInstance().Actors.Values)
        {
            if (!ItemCtl.isDispatch)
            {
                data = HeroManager.GetInstance().Actors[ItemCtl.heroIndex];
                if (data.mHeroData == null) continue;
                allHerosList.Add(data);
            }
        }
    }
    #endregion

    /// <summary>
    /// 获取所有英雄
    /// </summary>
    private void GetAllHeros()
    {
        allHerosList.Clear();

        int[] actorArray;
        if (!Strings.ParseArray(MainToolkit.ConstString(30), out actorArray))
        {
            int heroCount = MainToolkit.ConstInteger(30);
            actorArray = new int[heroCount + 1];
            for (int i = 0; i < actorArray.Length; i++)
            {
                actorArray[i] = i + 1;
            }
        }
        for (int i = 0; i < actorArray.Length; i++)
        {
            ActorData data = null;
            int actorIndex = actorArray[i];
            if (HeroManager.GetInstance().Actors.ContainsKey(actorIndex))
            {
                data = HeroManager.GetInstance().Actors[actorIndex];
            }
            else
            {
                // Heroes not yet owned get a placeholder record so the full roster can be shown;
                // they still drop out if they lack mHeroData.
                data = new ActorData(actorIndex, 1, 0);
            }
            if (data.mHeroData == null) continue;
            allHerosList.Add(data);
        }
    }

    /// <summary>
    /// 页签切换事件
    /// </summary>
    private void OnTabToggle_Changed()
    {
        for (int i = 0; i < tabToggles.Length; i++)
        {
            // Null entries in the toggle array are skipped.
            if (tabToggles[i])
            {
                if (tabToggles[i].value)
                {
                    curTableIndex = i;
                    break;
                }
            }
        }

        switch (curTableIndex)
        {
            case 0:
                SetNormalFilter();
                break;
            case 1:
                SetOccupyFilter();
                break;
            case 2:
                SetCapacityFilter();
                break;
        }
        int sortIndex = 0;
        ReloadHeros(null, sortIndex);
    }

    /// <summary>
    /// 显示派遣提示
    /// </summary>
    private void ItemBox_Click(GameObject go)
    {
        MsgCenter.ShowMessageIgnoreSame(247, new string[] { });
    }
    /// <summary>
    /// 查看所有英雄
    /// </summary>
    private void AllHero_Click(GameObject go)
    {
        dismissTaskTran.gameObject.SetActive(true);
        dispatchLayer.gameObject.SetActive(false);
        UIStat.instance.SetValue<bool>("ISALLHEROWIN", true);

        GetAllHeros();
        OnTabToggle_Changed();
        for (int i = 0; i < tabToggles.Length; i++)
        {
            tabToggles[i].onChange.Add(new EventDelegate(this, "OnTabToggle_Changed"));
        }

        int sortIndex = 0;
        ReloadHeros(null, sortIndex);

        UIHeroClose.onClick = AllHeroBack_Click;
    }

    /// <summary>
    /// 关闭所有英雄界面
    /// </summary>
    private void AllHeroBack_Click(GameObject go)
    {
        dismissTaskTran.gameObject.SetActive(false);
        dispatchLayer.gameObject.SetActive(true);
        UIStat.instance.SetValue<bool>("ISALLHEROWIN", false);
        heroContainer.DisableAllGridItem();
    }

    /// <summary>
    /// 展示奖励内容
    /// </summary>
    private void onRewardShow(GameObject go)
    {
        int index = -1;
        for (int i = 0; i < awardItemBtn.Length; i++)
        {
            if (go == awardItemBtn[i].gameObject)
            {
                index = i;
                break;
            }
        }

        if (index >= 0 && index < awardItemBtn.Length)
        {
            RuinsShowReward rewardInfo = NGUITools.AddMissingComponent<RuinsShowReward>(awardItemBtn[index].gameObject);
            if (null != rewardInfo)
            {
                rewardInfo.ShowRewardInfo(mAward[index]);
            }
        }
    }

    
    #region 派遣界面
    /// <summary>
    /// 根据已选择英雄对界面进行初始化
    /// </summary>
    public void UpdateHeroDispatch()
    {
        #region  AllHeroList
        for (int i = 0; i < dispatchHeroContainer.itemCount; i++)
        {
            DispatchHeroListItem heroItem = dispatchHeroContainer.GetActiveItem(i) as DispatchHeroListItem;
            if (null != heroItem)
            {
                heroItem.OnHeroReload(heroItem.Actor);
            }
        }
        #endregion

        // Demanded specialties the team covers; an empty result means no hero or no overlap, and
        // every label gets the fail prefix.
        List<int> DispatchSpecial = ProSpecialAttr(MissionHeroInfos);
        if (DispatchSpecial.Count < 1)                    //没有英雄
        {
            for (int i = 0; i < mSpecialAttrList.Length; i++)
            {
                awardLabel[i].text = string.Format(GameDefines.DISPATCH_ADD_ATTR_FAIL + "{0}", MainToolkit.LookUpDictionary(mSpecialAttrList[i]));
            }
        }
        else
        {
            List<int> targetSpcial = new List<int>();                     //任务列表
            targetSpcial.AddRange(mSpecialAttrList);
            // Intersect keeps distinct common IDs: demand {3,5,8} and team specialties {5,9,5}
            // give {5}, so only the label for 5 turns green.
            List<int> sampleSpcial = DispatchSpecial.Intersect(targetSpcial).ToList();

            for (int i = 0; i < mSpecialAttrList.Length; i++)
            {
                if (sampleSpcial.Count >= 1)
                {
                    if (sampleSpcial.Contains(mSpecialAttrList[i]))
                    {
                        awardLabel[i].text = string.Format(GameDefines.DISPATCH_GREEN + "{0}", MainToolkit.LookUpDictionary(mSpecialAttrList[i]));
                    }
                    else
                    {
                        awardLabel[i].text = string.Format(GameDefines.DISPATCH_ADD_ATTR_FAIL + "{0}", MainToolkit.LookUpDictionary(mSpecialAttrList[i]));
                    }
                }
                else
                {
                    awardLabel[i].text = string.Format(GameDefines.DISPATCH_ADD_ATTR_FAIL + "{0}", MainToolkit.LookUpDictionary(mSpecialAttrList[i]));
                }
            }
        }

        #region 任务成功率
        // DispatchManager combines mission, team and demand into the total rate that replaces
        // baseSuccessRate.
        baseSuccessRate = DispatchManager.TotalSuccessRate(dispatchMissionInfo, MissionHeroInfos, mSpecialAttrList);

        recommend.text = string.Format(DispatchManager.ShowSuccessRateColor(baseSuccessRate) + "{0}", MainToolkit.LookUpDictionary(120645));
        allRate.text = string.Format(DispatchManager.ShowSuccessRateColor(baseSuccessRate) + "  {0}%", baseSuccessRate);
        // Effect 1290 plays only when the rate rose and the mission is not already dispatched
        // (state 1).
        if (baseSuccessRate > curAllRate && dispatchMissionInfo.state != 1)
        {
            Effect mRateEffect = EffectManager.Instance.play(1290, null, allRate.gameObject, null);
        }
        curAllRate = baseSuccessRate;
        #endregion


        #region  物品
        for (int i = 0; i < mAward.Count; i++)
        {
            if (i >= awardItemBtn.Length || i >= awardTran.Length)
            {
                continue;
            }
            // The reward effect plays when this reward's bonus grew since the last update, again
            // not for state 1.
            if (DispatchManager.NumAddCount(MissionHeroInfos, mAward[i]) > curAwardAdd[i] && dispatchMissionInfo.state != 1)
            {
                Effect oSuccessEff = EffectManager.Instance.play(1290, null, awardTran[i].gameObject, null);
            }

            // Shown count is base count times one plus bonus, rounded up: count 5 with bonus 0.3
            // gives 6.5 and shows 7.
            int itemCount = Mathf.CeilToInt(mAward[i].count * (1.0f + DispatchManager.NumAddCount(MissionHeroInfos, mAward[i])));
            awardItemBtn[i].m_Label.text = itemCount.ToString();
            curAwardAdd[i] = DispatchManager.NumAddCount(MissionHeroInfos, mAward[i]);
        }
        #endregion
    }
    #endregion


    /// <summary>
    /// 派遣按钮（发送派遣消息）
    /// </summary>
    public void Dispatch_Click(GameObject go)
    {
        //如果超过派遣上限
        DispatchBase dispatchLimit = TableManager.GetInstance().GetData<DispatchBase>(DispatchManager.dispatch.footWork);
        if (DispatchManager.dispatch.num >= dispatchLimit.belly)
        {
            MsgCenter.ShowMessageIgnoreSame(230, new string[] { });
            return;
        }

        // A team smaller than the mission's num is refused with message 231.
        if (MissionHeroInfos.Count < dispatchMissionInfo.num)
        {
            MsgCenter.ShowMessageIgnoreSame(231, new string[] { });
            return;
        }

        //派遣消息
        CSDispatchTaskStart msg = PacketDistributed.CreatePacket(MessageID.CSDispatchTaskStart) as CSDispatchTaskStart;
        msg.missionId = dispatchMissionInfo.id;                          //当前任务的Id
        int[] tempId = new int[MissionHeroInfos.Count];                      //当前选择英雄的Id
        for (int i = 0; i < MissionHeroInfos.Count; i++)
        {
            tempId[i] = MissionHeroInfos[i].heroIndex;
        }
        // Hero indices joined with commas in list order, so heroes 12 and 7 give "12,7".
        msg.strActors = MainToolkit.ArrayToString(tempId, ',');                //英雄字段用逗号隔开
        // OnDispatchSubmit runs when the SCDispatchTaskStart reply arrives.
        MainToolkit.network.Request(msg, MessageID.SCDispatchTaskStart, OnDispatchSubmit);
    }
    
    /// <summary>
    /// 派遣回调
    /// </summary>
    private void OnDispatchSubmit(int code, object result)
    {
        if (code == 0)
        {
            MsgCenter.ShowMessageIgnoreSame(274, new string[] { });
            WindowActor.M_ACTOR_MANAGER.JumpToWindow(null, JumpType.forback, this);
        }
    }
   //自动选择派遣英雄
    public void AutoSelection_Click(GameObject go)
    {
        GetAllUnDisHeros();       //未派遣英雄
        if (allHerosList.Count < 1)
        {
            MsgCenter.ShowMessageIgnoreSame(238, new string[] { });
            return;
        }

        if (MissionHeroInfos.Count >= dispatchMissionInfo.num)
        {
            MsgCenter.ShowMessageIgnoreSame(233, new string[] { });
            return;
        }
      
        Dictionary<int, ActorData> notSortHeroList = new Dictionary<int, ActorData>();            //用于排序的列表
        List<int> listSortHeroKey = new List<int>();                                              //未排序的Key

        int UnDisHeroCount = 0;

        foreach (var item in allHerosList)
        {
            listSortHeroKey.Add(SortHeroRule(item));
            // Maps each sort key back to its hero so the sorted key list can be walked in order.
            notSortHeroList[SortHeroRule(item)] = item;

            if (!item.isDispatch)
            {
                UnDisHeroCount++;
            }
        }

        // Also checked after the count above, because allHerosList only holds heroes with isDispatch
        // false, so this compares the idle hero count with the team size.
        if (UnDisHeroCount < dispatchMissionInfo.num)
        {
            MsgCenter.ShowMessageIgnoreSame(238, new string[] { });
            return;
        }

        // Ascending keys put owned, idle, specialty-matching heroes first, then lower rarity, then
        // lower heroIndex.
        listSortHeroKey.Sort();                                                                   //升序
        // Every filled slot is emptied through RemoveTaskAndHeroListItem, which also refreshes the
        // view, so selection starts from an empty team.
        if (MissionHeroInfos.Count > 0)
        {
            for (int i = 0; i < dragWindowHeros.Length; i++)
            {
                if (dragWindowHeros[i] != null)
                {
                    RemoveTaskAndHeroListItem(i);
                }
            }
        }
        // First pass adds only heroes DispatchManager.CurHeroIsNeed accepts, given the heroes
        // already chosen and the demand.
        for (int i = 0; i < notSortHeroList.Count; i++)
        {
            ActorData currentHero = notSortHeroList[listSortHeroKey[i]];
            if (MissionHeroInfos.Count < dispatchMissionInfo.num && DispatchManager.CurHeroIsNeed(MissionHeroInfos, mSpecialAttrList, currentHero) == true)
            {
                MissionHeroInfos.Add(currentHero);
                // The team was emptied above, so the slot index is the list count minus one and
                // slots fill from 0 upward.
                dragWindowHeros[MissionHeroInfos.Count - 1] = currentHero;
            }
        }

        // Second pass fills the remaining places in the same key order, skipping heroes the first
        // pass already took.
        for (int i = 0; i < notSortHeroList.Count; i++)
        {
            ActorData currentHero = notSortHeroList[listSortHeroKey[i]];
            if (MissionHeroInfos.Count < dispatchMissionInfo.num)
            {
                if (!MissionHeroInfos.Contains(currentHero))
                {
                    MissionHeroInfos.Add(currentHero);
                    dragWindowHeros[MissionHeroInfos.Count - 1] = currentHero;
                }
            }
        }
        UpdateHeroDispatch();

        // Slot icons are drawn by list index, matching slot positions because both were filled
        // together above.
        for (int i = 0; i < MissionHeroInfos.Count; i++)
        {
            dispatchButton[i].m_Icon.gameObject.SetActive(true);
            GHelper.setSprite(dispatchButton[i].m_Icon, MissionHeroInfos[i].mModelData.AvatarRes_Icon);
            GHelper.setSprite(dispatchButton[i].m_SubIcon, Formatter.ReflectLevelBoxSpr(MissionHeroInfos[i].Level, true));
        }
    }

    /// <summary>
    ///判断任务分类的特长是否足够使用
    /// items:已选英雄
    /// dragItem：需要匹配的一个英雄；
    /// strContrast：任务需要的特长列表
    /// </summary>
    public static bool ProSpecialFull(List<ActorData> items, ActorData dragItem, int[] strContrast)
    {
        List<int> tempOneContrast = new List<int>();                                                //当前英雄特长
        int[] tempArray = MainToolkit.StringToIntArray(dragItem.mHeroData.delegateProperty, ',', true);
        tempOneContrast.AddRange(tempArray);                                                        //当前英雄的所有特长

        List<int> tempAllContrast = new List<int>();                                                //已选英雄特长
        tempAllContrast.AddRange(strContrast);                                                      //资源变量copy

        if (items.Count < 1)                                                                       //没英雄
        {
            List<int> compare = tempAllContrast.Intersect(tempOneContrast).ToList();       //交集
            return compare.Count > 0 ? true : false;
        }
        else
        {
            List<int> tempAdd = new List<int>();                                                   //英雄集合的特长            

            for (int i = 0; i < items.Count; i++)
            {
                int[] temp = MainToolkit.StringToIntArray(items[i].mHeroData.delegateProperty, ',', true);
                tempAdd.AddRange(temp);                                                            //求得当前英雄各自的特长集合
            }

            // Except also drops duplicates, leaving only the hero's specialties that no chosen
            // hero has.
            List<int> newContentSpcial = tempOneContrast.Except(tempAdd).ToList();                 //所有英雄的唯一特长

            List<int> compare = tempAllContrast.Intersect(newContentSpcial).ToList();              //求得准能添加英雄容器的
            return compare.Count > 0 ? true : false;                                               //交集
        }
    }

    /// <summary>
    /// 判断已选英雄的所有特长，为显示奖励做准备
    /// </summary>
    private List<int> ProSpecialAttr(List<ActorData> items)
    {
        if (items.Count < 1)
        {
            return new List<int>();
        }

        List<int> temp = new List<int>();      //任务英雄列表
        temp.AddRange(mSpecialAttrList);

        List<int> all = new List<int>();       //已派遣英雄特长
        for (int i = 0; i < items.Count; i++)
        {
            int[] tempArray = MainToolkit.StringToIntArray(items[i].mHeroData.delegateProperty, ',', true);
            all.AddRange(tempArray);
        }

        //求得交集
        List<int> compare = temp.Intersect(all).ToList();
        return compare.Count < 1 ? new List<int>() : compare;
    }
    
    /// <summary>
    /// 排序：对已选英雄和未选英雄的排序规则
    /// </summary>
    public static int SortHeroRule(ActorData heroData)
    {

        int index = 0;  
        bool hasBottle = HeroManager.GetInstance().Actors.ContainsKey(heroData.heroIndex);                    //是否已解锁（1：已获得）
        // A hero counts as busy only if it is owned and its isDispatch flag is set.
        bool isLocked = HeroManager.GetInstance().Actors.ContainsKey(heroData.heroIndex) && heroData.isDispatch;     //是否正在派遣（1：正在派遣）
        int[] tempEntrust = MainToolkit.StringToIntArray(heroData.mHeroData.delegateProperty, ',', true);                        //所有英雄的特长属性
        bool isContrast = false;
 
        // Top bit is 1 for a hero not present in HeroManager.Actors.
        index = index | (hasBottle == true ? 0 : 1);                                                          //（yes:0<<1  no:1<<1）;
        //hasBottle为1时，表示当前英雄以获取
        index = index << 1;                                                                                   
        // Next bit is 1 for an owned hero whose isDispatch is set.
        index = index | (isLocked == false ? 0 : 1);                                                          //yes:0<<1  no:1<<1）

        List<int> tempSpecial = new List<int>();                                                          //任务英雄列表
        tempSpecial.AddRange(mSpecialAttrList);
        for (int i = 0; i < tempEntrust.Length; i++)
        {
            if (tempSpecial.Contains(tempEntrust[i]))
            {
                isContrast = true;                                                                          //当前英雄的特长只要有一种在任务的特长范围里
                break;
            }
        }

        index = index << 1;
        // Third bit is 1 when none of the hero's specialties is in the mission demand.
        index = index | (isContrast == true ? 0 : 1);                                                       //有：0<<1  无：1<<1

        index = index << 3;
        // Rarity takes the three bits below the flags.
        index = index | heroData.rarity;                                                               //当前英雄品质

        index = index << 7;
        // heroIndex fills the lowest seven bits, breaking ties between heroes of the same flags
        // and rarity.
        index = index | heroData.heroIndex;                                                                 //当前英雄ID

        return index;
    }

    #region 详情界面
    //显示精通界面
    public void ShowMasteryDetail(ActorData mItemPort)
    {
        dismissTaskBtn.gameObject.SetActive(true);

        dismissTaskBtn.onClick = MasteryDescribe_Click;                                                 //给界面加一个监听事件

        HeroBase temp = TableManager.GetInstance().GetData<HeroBase>(mItemPort.heroIndex);
        int[] tempAttr = null;
        tempAttr = MainToolkit.StringToIntArray(temp.delegateProperty, ',', false);                            //特长

        if (tempAttr.Length < 1)
        {
            dismissTaskBtn.m_Label.text = "None";
            dismissTaskBtn.m_SubTitle.text = "None";
        }
        else
        {
            dismissTaskBtn.m_Label.text = string.Empty;
            dismissTaskBtn.m_SubTitle.text = string.Empty;
            for (int k = 0; k < tempAttr.Length; k++)
            {
                dismissTaskBtn.m_SubTitle.text += string.Format("{0}\n\n", MainToolkit.LookUpDictionary(tempAttr[k] + 20));
                if (k == tempAttr.Length - 1)
                {
                    dismissTaskBtn.m_Label.text += string.Format("{0}", MainToolkit.LookUpDictionary(tempAttr[k]));
                }
                else
                {
                    dismissTaskBtn.m_Label.text += string.Format("{0}·", MainToolkit.LookUpDictionary(tempAttr[k]));
                }
            }

        }

        // Every UIResize under the panel is flagged for relayout after the text changes.
        var UIResizes = dismissTaskBtn.GetComponentsInChildren<UIResize>();

        if (UIResizes != null)
        {
            for (var i = 0; i < UIResizes.Length; ++i)
            {
                UIResizes[i].m_Relayout = true;
            }
        }
    }

    //哪种任务的什么特长界面
    public void MasteryDescribe_Click(GameObject go)
    {
        dismissTaskBtn.gameObject.SetActive(false);
    }
    #endregion

    #region TeamHero:已选择的英雄点击其他英雄取消之前选择
    /// <summary>
    /// 位置有一个返回的按钮
    /// </summary>
    private void TeamHero_Click(GameObject go)
    {
        int index = -1;
        for (int i = 0; i < dispatchButton.Length; ++i )
        {
            if (dispatchButton[i].gameObject.activeSelf)
            {
                if (go == dispatchButton[i].gameObject)
                {
                    index = i;
                    break;
                }
            }
        }
        
        if(index >= 0 && index < dispatchButton.Length)
        {
            
            RemoveTaskAndHeroListItem(index);
        }
    }

    /// <summary>
    /// 去除之前添加的派遣英雄
    /// </summary>
    /// <param name="index">第几个</param>
    public void RemoveTaskAndHeroListItem(int index)
    {
        DispatchHeroListItem tempItem = null;
        if (dragWindowHeros[index] != null)
        {
            for (int i = 0; i < dispatchHeroContainer.itemCount; i++)
            {
                DispatchHeroListItem listItem = dispatchHeroContainer.GetActiveItem(i) as DispatchHeroListItem;                 //从容器中拿出已使用对象；
                if (null != listItem)
                {
                    // Matched by reference, so only the same ActorData instance placed in the slot
                    // is found.
                    if (listItem.Actor == dragWindowHeros[index])
                    {
                        tempItem = listItem;
                        break;
                    }
                }
            }

            MissionHeroInfos.Remove(dragWindowHeros[index]);
            dragWindowHeros[index] = null;

            if (iconTran[index].childCount != 0)               //清空节点所有son
            {
                GHelper.destroyChilds(iconTran[index]);
            }

            if (null != tempItem)
            {
                tempItem.m_Checked.gameObject.SetActive(false);               //清空已派送对象图标
            }


            if (dispatchButton[index].gameObject.activeSelf)
            {
                dispatchButton[index].m_Icon.gameObject.SetActive(false);
                // An empty slot shows the level box sprite for level 1 with the flag false.
                GHelper.setSprite(dispatchButton[index].m_SubIcon, Formatter.ReflectLevelBoxSpr(1, false));
            }

            UpdateHeroDispatch();
        }
    }
    #endregion

    #region Other
    /// <summary>
    /// 英雄数据修改
    /// </summary>
    private void OnHeroChangedEvent(ActorData actor, HeroDataType dataType)
    {
        switch (dataType)
        {
            case HeroDataType.new_join:
                if (dispatchLayer.gameObject.activeSelf)
                {
                    InitUnLockHeros();
                }
                break;
        }
    }
    #endregion
}
