/*
 * Tracks the player's progress through a biography map: the point the hero stands on, the point
 * before it, the shown chapter, the state of every point, and the equipment, skills and figures
 * owned. Point ids pack biography, chapter and cell as ourId * 1000 + chapter * 100 + cell, and
 * most methods look a point up in the BiographyDetails table to learn its type, neighbours and
 * lock lists. Point states are held twice in the biography data from DataManager: in
 * flagStateList, and in biographyitemList, which setFbState rebuilds from flagStateList; the
 * unlock methods write both. InitCurBiogManager sets the current point, chapter and OperationItem
 * that the map methods and item events then use.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bm.targetPairing;
using com.game.module.stage;
using System;
using com.game.vo;
using static BiographyData;
using ElviTix;
using com.game.module.BiographyModule;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

/// <summary>
/// One shared manager. GetInstance creates it on first use and runs OnInit, Destory drops it, and
/// the instance fields below are the state that all later calls read and change.
/// </summary>
public class BiographyManager
{
    /// <summary>
    /// Static reward list read through mRewards and GetItem. Destory does not reset it, so it
    /// outlives the manager instance.
    /// </summary>
    public static List<TaskReward> m_listRewardDetail = new List<TaskReward>();
    /// <summary>
    /// Instance returns this field as it is, so it is null until GetInstance has run once and again
    /// after Destory. GetInstance never returns null.
    /// </summary>
    private static BiographyManager m_instance = null;
    public static BiographyManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Operation and State have the same members in the same order. OperationItem binds an action
    /// only where the requested operation matches the item's state by name.
    /// </summary>
    public enum Operation
    {
        None,
        Tween,     //雄起
        Before,    //事件前的条件
        Event,     //事件的处理
        DisTween,  //事件后的去雄起的状态
        Award,     //奖励的显示
        Latter,    //奖励后的状态
        Max
    }

    public enum State
    {
        None,
        Tween,
        Before,
        Event,
        DisTween,
        Award,
        Latter,
        Max
    }

    /// <summary>
    /// Bridge directions. Their values 1 to 4 are compared against a table dir field, which may
    /// hold the same value or that value plus 5.
    /// </summary>
    public enum BridgeDirection
    {
        dir_none,
        dir_down,
        dir_right,
        dir_up,
        dir_left,
        dir_max
    }

    /// <summary>
    /// Routes an operation to the current item's response according to the state the item is in.
    /// Each State has its own inner dictionary, and only the pair whose operation matches the state
    /// holds an action. None holds a no-op and Max holds nothing.
    /// </summary>
    public class OperationItem
    {
        private Dictionary<State, Dictionary<Operation, Action>> ActionDic;
        public BiographyItem curItem;

        public OperationItem()
        {
            ActionDic = new Dictionary<State, Dictionary<Operation, Action>>();
            // Every State, Max included, gets an inner dictionary, so the outer lookup in
            // DoOperation always finds one and only the inner lookup can miss.
            foreach(State sta in Enum.GetValues(typeof(State)))
            {
                ActionDic[sta] = new Dictionary<Operation, Action>();
            }
            InitOperationRule();
        }
        //描述每种条件下的操作响应
        private void InitOperationRule()
        {
            ActionDic[State.None][Operation.None] = () => { };
                
            ActionDic[State.Tween][Operation.Tween] = () =>
            {
                curItem.EventRespondTween();
            };

            ActionDic[State.Before][Operation.Before] = () =>
            {
                curItem.EventRespondBefore();
            };

            ActionDic[State.Event][Operation.Event] = () =>
            {
                curItem.EventRespondEvent();
            };

            ActionDic[State.DisTween][Operation.DisTween] = () =>
            {
                curItem.EventRespondDisTween();
            };

            ActionDic[State.Award][Operation.Award] = () =>
            {
                curItem.EventRespondAward();
            };

            ActionDic[State.Latter][Operation.Latter] = () =>
            {
                curItem.EventRespondLatter();
            };
        }

        /// <summary>
        /// curItem is set before the lookup because the stored actions read it when they run. The
        /// lookup uses the item's own m_state, not the manager's CurrentState. A pair with no rule,
        /// such as Event requested while the item is in Tween, throws KeyNotFoundException, which
        /// is caught and only printed, so nothing else happens.
        /// </summary>
        public void DoOperation(BiographyItem item, Operation O)
        {
            try
            {
                this.curItem = item;
				ActionDic[curItem.m_state][O]();
            }
            catch (KeyNotFoundException)
            {
                Console.WriteLine(string.Format("事件在{0}状态下不允许{1}操作", curItem.m_state, O));
            }
        }
    }

    public BiographyWindow curWindow;
    /// <summary>
    /// MapRow is the number of cells in one column of a chapter page and MapCol is the number of
    /// cells in a chapter. The bridge code steps by 1 inside a column and by MapRow between
    /// columns, and BiogItemId splits a flat index by MapCol.
    /// </summary>
    public int MapRow;
    public int MapCol;
    /// <summary>
    /// Chapter count from BiographyMain. It stays 0 until InitCurBiogManager or ResetBiography
    /// loads it, so until then the next-page checks in ShowNextPoints cannot pass.
    /// </summary>
    public int maxChapterNum;

    public OperationItem m_OItem;
    public State CurrentState;

    public BiographyData.Biography curBiogData;
    /// <summary>
    /// The previous point. CurOrientation compares against it, and half moves read its table row.
    /// </summary>
    public int preFlagID;
    /// <summary>
    /// An end point waiting for UnLockPreEndPoints to promote it. 0 means there is none.
    /// </summary>
    public int preEndId;
    public int curFlagID;
    public int curAppID;
    /// <summary>
    /// The chapter digit of the current point, that is (id / 100) % 10.
    /// </summary>
    public int curChapterID;
    public bool isRefreshFlag;
    public bool isRefreshChapter;
    public bool isRefreshTask;
    public bool isRefreshItem;
    public bool isRefreshEndId;

    public int preBiogID = -1;
    /// <summary>
    /// The current point's prerequisites plus the point itself. It is replaced with a new list each
    /// time InitCurBiogManager or an unlock method reads the current point.
    /// </summary>
    public List<int> curOwnList = new List<int>();

    //请求CSOperateBiography的操作类型
    public enum OPType
    {
        OPTypeR_None,
        OPTypeR_Reset,
        OPTypeR_FirstComplete,
        OPTypeR_Complete,
    }

    // A choice point's answer and a biography sitcom's end, as the operations the server reads.
    public enum OperatType
    {
        OP_None,
        OP_Do = BiographyCommand.DEBLOCKING,
        OP_Back = BiographyCommand.SITOVER,
    }

    //传记地图的显示信息
    public class BriogMapData
    {
        // The biography whose map is shown: point ids start with its id, and the map's requests name it.
        public int mapType { get { return GetInstance().curBiogData.id; } }
        public int ramdomEvent;
        public int useSkillMonsterID;
        public bool onGoing;
    }
    /// <summary>
    /// Created with the manager. Its mapType getter goes through GetInstance and reads curBiogData,
    /// so it needs a biography to be set.
    /// </summary>
    public BriogMapData curBriogMapData = new BriogMapData();

    /// <summary>
    /// The setter replaces the static list, so GetItem and m_listRewardDetail return the new list
    /// afterwards.
    /// </summary>
    public static List<TaskReward> mRewards
    {
        get { return m_listRewardDetail; }
        set { m_listRewardDetail = value; }
    }
    public static List<TaskReward> GetItem
    {
        get { return m_listRewardDetail; }
    }

    /// <summary>
    /// Every property from here to Biography_ID reads the same curBiogData field, and those with a
    /// setter write it. A change through any one of them shows through all.
    /// </summary>
    public BiographyData.Biography m_Biography
    {
        get { return curBiogData; }
        set { curBiogData = value; }
    }
    public BiographyData.Biography curBiography
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography mCurBiography
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography bData
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography CurBiograhy
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography m_GameBiography
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography mCurrentEntry
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography nextBattle
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography item
    {
        get { return curBiogData; }
    }
    public BiographyData.Biography Biography_ID
    {
        get { return curBiogData; }
        set { curBiogData = value; }
    }

    /// <summary>
    /// Both properties return m_OItem, which stays null until InitCurBiogManager creates it.
    /// </summary>
    public OperationItem OperatorHandler
    {
        get { return m_OItem; }
    }
    public OperationItem curBiogItemOpMgr
    {
        get { return m_OItem; }
    }

    /// <summary>
    /// Both properties return curWindow. ShowNextPoints calls the window directly, so it must be
    /// set before that method runs.
    /// </summary>
    public BiographyWindow mCurrentPanel
    {
        get { return curWindow; }
    }
    public BiographyWindow BiographyWindow
    {
        get { return curWindow; }
        set { curWindow = value; }
    }

    /// <summary>
    /// These five properties all read and write the single CurrentState field.
    /// </summary>
    public State eventDir
    {
        get { return CurrentState; }
        set { CurrentState = value; }
    }
    public State curIndex
    {
        get { return CurrentState; }
        set { CurrentState = value; }
    }
    public State IsIntoScene
    {
        get { return CurrentState; }
        set { CurrentState = value; }
    }
    public State biobState
    {
        get { return CurrentState; }
        set { CurrentState = value; }
    }
    public State mState
    {
        get { return CurrentState; }
        set { CurrentState = value; }
    }

    /// <summary>
    /// These properties all read or write curFlagID. CurBiographyID can only read it.
    /// </summary>
    public int curBiographyStateItem
    {
        get { return curFlagID; }
        set { curFlagID = value; }
    }
    public int mCurTaskLineId
    {
        get { return curFlagID; }
        set { curFlagID = value; }
    }
    public int CurBiographyID
    {
        get { return curFlagID; }
    }
    /// <summary>
    /// Read and write the previous point, preFlagID.
    /// </summary>
    public int mLastTaskLineId
    {
        get { return preFlagID; }
        set { preFlagID = value; }
    }
    /// <summary>
    /// Read and write the shown chapter digit, curChapterID.
    /// </summary>
    public int chapterIndex
    {
        get { return curChapterID; }
        set { curChapterID = value; }
    }
    /// <summary>
    /// Read and write the pending end point, preEndId.
    /// </summary>
    public int mEndId
    {
        get { return preEndId; }
        set { preEndId = value; }
    }
    // The point the hero walks to: the one the player picked (or the start that follows an end).
    public int mNextTaskLineId
    {
        get { return curSelectID; }
    }
    /// <summary>
    /// Stored here and read back through mNextTaskLineId. No method in this class sets it.
    /// </summary>
    public int curSelectID;
    public int itemClickedId;
    public int currskill;
    // The point the hero stood on before the last move.
    public int lastItemEvent
    {
        get { return preFlagID; }
    }
    public int m_CurDetailID;
    // The point the hero stands on (its id / 1000 is the biography).
    public int maxIndex
    {
        get { return curFlagID; }
    }
    // The chapter whose map page is shown (the second digit of its point ids).
    public int curMapPointIndex
    {
        get { return curChapterID; }
    }
    public int m_ResetLine;
    public int option;
    public int result;
    // The points the hero may walk to from the one it stands on.
    public List<int> canClickPointSetOfCurShow
    {
        get
        {
            BiographyDetails cur = TableManager.GetInstance().GetData<BiographyDetails>(curFlagID);
            return cur == null ? new List<int>() : new List<int>(cur.nextFlagIdList);
        }
    }
    public bool mNeedJump;
    public bool mIsInWindow;
    public bool MovieIsEnd;
    public bool IsFighting;
    public bool isSkipAnim;
    public bool isPrintmsg;
    public bool IsLower;
    public bool isSkip;
    public bool isInDreamLab;

    /// <summary>
    /// Creates the manager lazily and runs OnInit once on the new instance, before any caller can
    /// see it.
    /// </summary>
    public static BiographyManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BiographyManager();
            m_instance.OnInit();
        }
        return m_instance;
    }

    /// <summary>
    /// Saves, then drops the instance. The next GetInstance builds a fresh manager with only OnInit
    /// values, so the current biography, points, window and OperationItem are lost, while the
    /// static reward list stays.
    /// </summary>
    public static void Destory()
    {
        if (m_instance != null)
        {
            m_instance.SaveLocalData();
        }
        m_instance = null;
    }

    /// <summary>
    /// Grid sizes come from integer constants in the game configuration. Point ids of 0 mean "no
    /// point", which CurOrientation and RanOrdefeatTime check for.
    /// </summary>
    private void OnInit()
    {
        MapRow = MainToolkit.ConstInteger(295);
        MapCol = MainToolkit.ConstInteger(296);
        maxChapterNum = 0;
        preFlagID = 0;
        curFlagID = 0;
        curAppID = 0;
    }

    private void SaveLocalData()
    {

    }

    #region 关卡相关的操作
    /// <summary>
    /// temp is a biography id. The method loads the saved data and its BiographyMain row, takes the
    /// saved point as both the current and previous point, rebuilds curOwnList, derives the
    /// chapter, and makes a new OperationItem. It stops after logging if either table row is
    /// missing, leaving earlier fields partly updated. It does not assign curBiogData.
    /// </summary>
    public void InitCurBiogManager(int temp)
    {
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(temp);

        if (tempBit != null)
        {
            BiographyMain tempMain = TableManager.GetInstance().GetData<BiographyMain>(tempBit.ourId);
            if (tempMain == null)
            {
                LogManager.GetInstance().LogError("---------------InitCurBiogManager初始化信息错误");
                return;
            }

            maxChapterNum = tempMain.maxChapterNum;

            curFlagID = tempBit.curCFlagID;
            // Setting the previous point equal to the current one makes CurOrientation return
            // dir_none until the hero actually moves.
            preFlagID = curFlagID;

            BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.curCFlagID);

            if (tempDetail == null)
            {
                LogManager.GetInstance().LogError("---------------InitCurBiogManager初始化信息错误");
                return;
            }

            curOwnList = new List<int>(tempDetail.preFlagIdList);
            curOwnList.Add(curFlagID);


            // Example: point 3203 gives 3203 / 100 = 32, and 32 % 10 = 2, so chapter 2.
            curChapterID = (curFlagID / 100) % 10;

            BiographyState key = GetStateById(curFlagID);
            m_OItem = new OperationItem();
            // Award, Latter and Max fall back to None, while earlier states carry over into the
            // new session.
            if((int)CurrentState >= (int)State.Award)
            {
                CurrentState = State.None;
            }
        }
    }

    /// <summary>
    /// Turns a flat index into a point id. With MapCol 12 and ourId 3, i = 14 gives 3000 + (14 / 12
    /// + 1) * 100 + 14 % 12 + 1 = 3000 + 200 + 3 = 3203. It returns 0 when the biography is
    /// missing, when i is out of range, or when that flag is -1.
    /// </summary>
    public int BiogItemId(int biogid, int i)
    {
        int tempId = 0; 
        BiographyData.Biography temp = DataManager.Instance.bp.getById(biogid);
        if (temp == null)
        {
            return tempId;
        }

        if (i >= 0 && i < temp.flagStateList.Count && temp.flagStateList[i] != -1)
        {
            tempId = temp.ourId * 1000 + (i / MapCol + 1) * 100 + i % MapCol + 1;
        }
        return tempId;
    }

    /// <summary>
    /// Rebuilds biographyitemList from flagStateList with new BiogItemInfo objects, skipping cells
    /// whose id is 0. References taken to earlier entries no longer belong to the list afterwards.
    /// </summary>
    public void setFbState(int otherId)
    {
        BiographyData.Biography tempData = DataManager.Instance.bp.getById(otherId);
        tempData.biographyitemList.Clear();
        for (int i = 0; i < tempData.flagStateList.Count; i++)
        {
            if (BiogItemId(tempData.ourId,i) != 0)
            {
                BiogItemInfo tempInfo = new BiogItemInfo();
                tempInfo.nItemId = BiogItemId(tempData.ourId, i);
                tempInfo.nState = tempData.flagStateList[i];
                tempData.biographyitemList.Add(tempInfo);
            }
        }
        
    }

    //----------------返回状态---------------------
    public BiographyState GetStateById(int curid)
    {
        BiographyState tempState = BiographyState.COVERT;

        if (curid == 0)
            return tempState;
     
        BiographyData.Biography tempData = DataManager.Instance.bp.getById(curid / 1000);
        if (tempData.biographyitemList.Count < 0)
        {
            setFbState(tempData.ourId);
        }
        for (int i = 0; i < tempData.biographyitemList.Count; i++)
        {
            if (tempData.biographyitemList[i].nItemId == curid)
            {
                tempState = (BiographyState)tempData.biographyitemList[i].nState;
            }
        }
        return tempState;
    }

    /// <summary>
    /// Walks the whole list and keeps the chapter digit of the last point, in list order, whose
    /// state is above TOUCHABLE. It returns 1 when no point qualifies.
    /// </summary>
    public int maxChaperId(int otherId)
    {
        int tempId = 1;
        BiographyData.Biography tempData = DataManager.Instance.bp.getById(otherId);
        if (tempData.biographyitemList.Count < 0)
        {
            setFbState(otherId);
        }
        for (int i = 0; i < tempData.biographyitemList.Count; i++)
        {
            if (tempData.biographyitemList[i].nState > (int)BiographyState.TOUCHABLE)
            {
                tempId = (tempData.biographyitemList[i].nItemId/100)%10;
            }
        }

        return tempId;
    }

    /// <summary>
    /// Resets one chapter. activityId keys both the data lookup and BiographyMain, while ids are
    /// built from ourId. With ourId 3 and chapter 2 the range starts at 3201. For a chapter below
    /// the last it ends before 3301, covering all of chapter 2; on the last chapter it ends before
    /// 3200 + MapCol + 1.
    /// </summary>
    public void ResetBiography(int activityId, int chapterId)
    {
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(activityId);
        int tempBegin = tempBit.ourId * 1000 + chapterId * 100 + 1;
        BiographyMain tempMain = TableManager.GetInstance().GetData<BiographyMain>(activityId);
        if (tempMain == null)
        {
            LogManager.GetInstance().LogError("---------------ResetBiography信息错误");
            return;
        }
        maxChapterNum = tempMain.maxChapterNum;
        int tempEnd = chapterId >= maxChapterNum ? tempBit.ourId * 1000 + chapterId * 100 + MapCol + 1 :
                tempBit.ourId * 1000 + chapterId * 100 + 100 + 1;

        int iconId = 0;
        BiographyDetails tempDetail = null;
        for (int i = 0; i < tempBit.flagStateList.Count; i++)
        {
            iconId = BiogItemId(tempBit.ourId, i);
            if (iconId >= tempBegin && iconId < tempEnd)
            {
                tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(iconId);
                // A type 7 start point becomes both the saved and the current point and is raised
                // to SUCCEED. If the range holds several, the last one wins. Other points with
                // preview 2 that are at SUCCEED drop back to REACHED, so they can be played again.
                if ( tempDetail.biographyType == 7)
                {
                    tempBit.curCFlagID = iconId;
                    curFlagID = iconId;
                    if ((int)GetStateById(iconId) < (int)BiographyState.SUCCEED)
                    {
                        tempBit.flagStateList[i] = (int)BiographyState.SUCCEED;
                        tempBit.biographyitemList[i].nState = (int)BiographyState.SUCCEED;
                    }
                } else {
                    if (tempDetail.preview == 2)
                    {
                        if (GetStateById(iconId) == BiographyState.SUCCEED)
                        {
                            tempBit.flagStateList[i] = (int)BiographyState.REACHED;
                            tempBit.biographyitemList[i].nState = (int)BiographyState.REACHED;
                            
                        }
                    }
                }
            }
        }

        // Rebuilds the item list from the flags just written, so both copies agree afterwards.
        setFbState(activityId);
    }

    /// <summary>
    /// tempid is a biography id. The method works from the manager's current point and decides how
    /// the window moves on: it shows the end comment, turns to the next chapter page, or, when b1
    /// is true, refreshes the biography view.
    /// </summary>
    public void ShowNextPoints(int tempid, bool b1=true, bool isAddButton = true)
    {
        BiographyDetails temp1 = TableManager.GetInstance().GetData<BiographyDetails>(curFlagID);

        if (temp1 == null)
        {
            return;
        }

        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(tempid);
        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }


        if (temp1.biographyType == 8)
        {
            // An end point (type 8) on the last chapter, or in a biography already marked ended,
            // only shows the comment.
            if (GetInstance().curChapterID == maxChapterNum || tempBit.isEnd)
            {
                curWindow.CommentShow();
                return;
            }
        }

        // Turns the page when the biography's saved point lies in a later chapter than the one
        // shown. The scroll flags are set before the map item is added and dragging is enabled,
        // and the old chapter number is passed to onBiogGroupChange.
        if (IsNeedOpenNextPage(tempBit.ourId) && GetInstance().curChapterID < maxChapterNum)
        {
            int temp = GetInstance().curChapterID; 
            curWindow.MapPage.mIsFbUIScroll = false;
            curWindow.MapPage.mIsBiogUIScroll = true;
            curWindow.MapPage.addItem("UI/UI_BiogragyMap");
            curWindow.MapPage.EnableDrag();
            curWindow.onBiogGroupChange(temp, true);
            curWindow.CommentShow();
        }
        else
        {
            if (b1)
            {
                curWindow.onBiographyChange(1, curBiogData);
            }
        }
    }

    /// <summary>
    /// Opens the paths from the current point. Cells in its lock list rise to UNLOCKED, cells in
    /// its next list rise to TOUCHABLE, and the biography's saved point rises to SUCCEED when the
    /// current point is a start or end. Each write is guarded by a less-than check, so this method
    /// never lowers a state.
    /// </summary>
    public void UnLockThePoints(int forId, bool isHalf=false, bool isSucceed = false)
    {
        BiographyDetails temp = null;
        if (isHalf)
        {
            // A half move needs the previous point to be type 6. Its next and lock lists are then
            // merged with the current point's, so both sets open together.
            temp = TableManager.GetInstance().GetData<BiographyDetails>(this.preFlagID);
            if (temp == null || temp.biographyType != 6)
            {
                return;
            }
        }

        BiographyDetails temp1 = TableManager.GetInstance().GetData<BiographyDetails>(this.curFlagID);

        if (temp1 == null)
        {
            return;
        }

        List<int> tempNext = new List<int>();
        List<int> tempLock = new List<int>();

        curOwnList = new List<int>(temp1.preFlagIdList);
        curOwnList.Add(curFlagID);

        if (isHalf)
        {
            tempNext.AddRange(new List<int>(temp.nextFlagIdList));
            tempNext.AddRange(new List<int>(temp1.nextFlagIdList));
            tempLock.AddRange(new List<int>(temp.lockFlagIdList));
            tempLock.AddRange(new List<int>(temp1.lockFlagIdList));
        }
        else
        {
            tempNext = new List<int>(temp1.nextFlagIdList);
            tempLock = new List<int>(temp1.lockFlagIdList);
        }

       

        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(forId);
        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }

        
        for(int i=0; i< tempBit.biographyitemList.Count; i++)
        {
            if (tempLock.Contains(tempBit.biographyitemList[i].nItemId))
            {
                if (tempBit.biographyitemList[i].nState < (int)BiographyState.UNLOCKED)
                {
                    tempBit.flagStateList[i] = (int)BiographyState.UNLOCKED;
                    tempBit.biographyitemList[i].nState = (int)BiographyState.UNLOCKED;
                }
            }

            if (tempNext.Contains(tempBit.biographyitemList[i].nItemId))
            {
                if (tempBit.biographyitemList[i].nState < (int)BiographyState.TOUCHABLE)
                {
                    tempBit.flagStateList[i] = (int)BiographyState.TOUCHABLE;
                    tempBit.biographyitemList[i].nState = (int)BiographyState.TOUCHABLE;
                }
            }

            if (tempBit.biographyitemList[i].nItemId == tempBit.curCFlagID)
            {
                // The type is taken from the manager's current point, curFlagID, while the cell
                // promoted is the biography's saved curCFlagID.
                if(temp1.biographyType == 8 || temp1.biographyType == 7)
                {
                    if (tempBit.biographyitemList[i].nState < (int)BiographyState.SUCCEED)
                    {
                        tempBit.flagStateList[i] = (int)BiographyState.SUCCEED;
                        tempBit.biographyitemList[i].nState = (int)BiographyState.SUCCEED;
                    }
                }
            }     
        }
    }

    /// <summary>
    /// True for any point with a table row except types 1, 2, 6, 10, 11 and 12. The fighting types
    /// that IsFightingEvent checks for are among those refused.
    /// </summary>
    private bool CanSetSucceed(int id)
    {
        bool isCan = false;
        BiographyDetails temp = TableManager.GetInstance().GetData<BiographyDetails>(id);

        if (temp == null)
        {
            return isCan;
        }

        if (temp.biographyType != 2 && temp.biographyType != 12 && 
            temp.biographyType != 1 && temp.biographyType != 11 &&
            temp.biographyType != 6 && temp.biographyType != 10)
        {
            isCan = true;
        }

        return isCan;
    }

    /// <summary>
    /// Settles the point just played. For a half move that is the previous point; otherwise it is
    /// the current point. preview 1 settles to REACHED instead of SUCCEED.
    /// </summary>
    public void UnLockCurPoints(int forId, bool isHalf=false, bool isGiveUp = false)
    {
        BiographyDetails temp = null;
        if (isHalf)
        {
            temp = TableManager.GetInstance().GetData<BiographyDetails>(this.preFlagID);
            if (temp == null || temp.biographyType != 6)
            {
                return;
            }
        }

        BiographyDetails temp1 = TableManager.GetInstance().GetData<BiographyDetails>(this.curFlagID);

        if (temp1 == null)
        {
            return;
        }

        curOwnList = new List<int>(temp1.preFlagIdList);
        curOwnList.Add(curFlagID);

        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(forId);
        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }
        for (int i = 0; i < tempBit.biographyitemList.Count; i++)
        {
            if(isHalf)
            {
                // On a half move only the previous type 6 point changes, and only while it is
                // below SUCCEED.
                if (tempBit.biographyitemList[i].nItemId == this.preFlagID)
                {
                    if (tempBit.biographyitemList[i].nState < (int)BiographyState.SUCCEED)
                    {
                        if(temp.preview == 1)
                        {
                            tempBit.flagStateList[i] = (int)BiographyState.REACHED;
                            tempBit.biographyitemList[i].nState = (int)BiographyState.REACHED;
                        }
                        else
                        {
                            tempBit.flagStateList[i] = (int)BiographyState.SUCCEED;
                            tempBit.biographyitemList[i].nState = (int)BiographyState.SUCCEED;
                        }
                         
                    }
                }
            }
            else
            {
                if (tempBit.biographyitemList[i].nItemId == this.curFlagID)
                {
                    if (tempBit.biographyitemList[i].nState < (int)BiographyState.SUCCEED)
                    {

                        // isGiveUp lets a point that CanSetSucceed refuses, such as a fight, be
                        // settled anyway. The continue then skips the COMPLETE step below.
                        if (isGiveUp || CanSetSucceed(this.curFlagID))
                        {
                            if (temp1.preview == 1)
                            {
                                tempBit.flagStateList[i] = (int)BiographyState.REACHED;
                                tempBit.biographyitemList[i].nState = (int)BiographyState.REACHED;
                            }
                            else
                            {
                                tempBit.flagStateList[i] = (int)BiographyState.SUCCEED;
                                tempBit.biographyitemList[i].nState = (int)BiographyState.SUCCEED;
                            }
                            continue;
                        }
                     
                    }

                    // Reached when the point was already at or above SUCCEED, or when it could not
                    // be settled. It is raised to COMPLETE if it is below that.
                    if (tempBit.biographyitemList[i].nState < (int)BiographyState.COMPLETE)
                    {
                        tempBit.flagStateList[i] = (int)BiographyState.COMPLETE;
                        tempBit.biographyitemList[i].nState = (int)BiographyState.COMPLETE;
                    }
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the item list, then counts every point with a table row except type 9 cells. A
    /// point counts as finished when its state is above UNLOCKED. The result is a whole percent,
    /// and 0 when there are no counted points.
    /// </summary>
    public int BiographySchedule(int otherId)
    {
        int allTask = 0;
        int finishTask = 0;
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(otherId);
        setFbState(tempBit.ourId);
        BiographyDetails tempDetail = null;
        if (tempBit.biographyitemList.Count > 0)
        {
            for (int i = 0; i < tempBit.biographyitemList.Count; i++)
            {
                tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.biographyitemList[i].nItemId);
                if (tempDetail != null && tempDetail.biographyType !=9)
                {
                    allTask++;
                    if (tempBit.biographyitemList[i].nState > (int)BiographyState.UNLOCKED)
                    {
                        finishTask++;
                    }
                }
            }
        }

        if (allTask > 0)
        {
            // Integer division rounds down: 7 finished out of 9 gives 700 / 9 = 77.
            int tempRate = finishTask * 100 / allTask;
            tempRate = Mathf.Clamp(tempRate, 0, 100);
            return tempRate;
        }
        return 0;
    }

    /// <summary>
    /// Same count, restricted to one chapter. With ourId 3 and chapter 2 only ids from 3200 to 3299
    /// count. It returns 0 for a chapter outside 1 to maxChapterNum or a biography without a
    /// BiographyMain row.
    /// </summary>
    public int BiogEveryChapterSchedule(int otherId, int curChaper)
    {
        int allTask = 0;
        int finishTask = 0;
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(otherId);
        BiographyMain tempMain = TableManager.GetInstance().GetData<BiographyMain>(otherId);

        if (tempMain == null || curChaper < 1 || curChaper > tempMain.maxChapterNum)
        {
            return 0;
        }

        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }
        BiographyDetails tempDetail = null;
        if (tempBit.biographyitemList.Count > 0)
        {
            for (int i = 0; i < tempBit.biographyitemList.Count; i++)
            {
                if(tempBit.biographyitemList[i].nItemId >= tempBit.ourId * 1000 + curChaper * 100 
                    && tempBit.biographyitemList[i].nItemId < tempBit.ourId * 1000 + (curChaper+1) * 100)
                {

                    tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.biographyitemList[i].nItemId);
                    if (tempDetail != null && tempDetail.biographyType != 9)
                    {
                        allTask++;
                        if (tempBit.biographyitemList[i].nState > (int)BiographyState.UNLOCKED)
                        {
                            finishTask++;
                        }
                    }
                }
            }
        }

        if (allTask > 0)
        {
            int tempRate = finishTask * 100 / allTask;
            tempRate = Mathf.Clamp(tempRate, 0, 100);
            return tempRate;
        }
        return 0;
    }

    /// <summary>
    /// Compares the chapter of the biography's saved point with the shown chapter. Example: a saved
    /// point of 3301 gives chapter 3, so with chapter 2 shown and a maximum of 3 or more the result
    /// is true. Mathf.Max treats a chapter digit of 0 as chapter 1.
    /// </summary>
    public bool IsNeedOpenNextPage(int actId)
    {
        int tempId = DataManager.Instance.bp.getById(actId).curCFlagID;
         
        BiographyDetails temp = TableManager.GetInstance().GetData<BiographyDetails>(tempId);
        BiographyMain temp1 = TableManager.GetInstance().GetData<BiographyMain>(actId);
         
        if (temp == null || temp1 == null)
        {
            return false;
        }

        int chaer = Mathf.Max(1,(tempId / 100) % 10);

        if (curChapterID < chaer  && chaer <= temp1.maxChapterNum)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// cid is a point id, and its biography is cid / 1000. A point that is not an end leads to the
    /// first cell of chapter 1 (ourId * 1000 + 101). An end leads to the first type 7 start, in
    /// list order, whose id is not below cid, or to that first cell if none exists.
    /// </summary>
    public int GetNextStart(int cid)
    {
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(cid/1000);
        int tempNext = tempBit.ourId * 1000 + 101;
        BiographyDetails temp;
        

        temp = temp = TableManager.GetInstance().GetData<BiographyDetails>(cid);
        if (temp.biographyType != 8)
        {
            return tempNext;
        }

        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }
        for (int i = 0; i < tempBit.biographyitemList.Count; i++)
        {
            if (tempBit.biographyitemList[i].nItemId >= cid)
            {
                temp = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.biographyitemList[i].nItemId);
                if (temp != null && temp.biographyType == 7)
                {
                    tempNext = tempBit.biographyitemList[i].nItemId;
                    return tempNext;
                }
            }
        }

        return tempNext;
    }

    /// <summary>
    /// /找到结局的单元格
    /// </summary>
    private int GetTheFinishingEnd(int otherId)
    {
        // Each type 8 point found raises the bar for the next one, so the result is the last end
        // point in list order. When MapCol is below 100, ids grow with the list index, and this is
        // the highest end id. It falls back to ourId * 1000 + 101.
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(otherId);
        int tempNext = tempBit.ourId * 1000 + 101;
        BiographyDetails temp = null;
        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }
        for (int i = 0; i < tempBit.biographyitemList.Count; i++)
        {
            if (tempBit.biographyitemList[i].nItemId >= tempNext)
            {
                temp = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.biographyitemList[i].nItemId);
                if (temp != null && temp.biographyType == 8)
                {
                    tempNext = tempBit.biographyitemList[i].nItemId;
                }
            }
        }

        return tempNext;
    }

    /// <summary>
    /// 找到当前的历险已经在结局
    /// </summary>
    public bool IsInTheEnd(int ahcId)
    {
        // Before the biography is marked ended, the hero must stand on its final end point. Once
        // it is ended, standing on any end point counts.
        bool tempBool = false;
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(ahcId);
        if (!tempBit.isEnd)
        {
            if (tempBit.curCFlagID == GetInstance().GetTheFinishingEnd(tempBit.ourId))
            {

                tempBool = true;
            }
        }
        else
        {
            BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.curCFlagID);
            if(tempDetail != null && tempDetail.biographyType == 8)
            {
                tempBool = true;
            }
        }
        return tempBool;
    }

    public bool CurItemIsDone(int otherId)
    {
        // True only when the saved point's state is exactly SUCCEED. A point already at COMPLETE,
        // or settled to REACHED, gives false.
        bool tempBool = false;
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(otherId);
        if (tempBit.biographyitemList.Count < 0)
        {
            setFbState(tempBit.ourId);
        }
        BiographyState tempState =  BiographyState.SUCCEED;
        for (int i = 0; i < tempBit.biographyitemList.Count; i++)
        {
            if (tempBit.biographyitemList[i].nItemId == tempBit.curCFlagID && tempBit.biographyitemList[i].nState == (int)tempState)
            {
                tempBool = true;
            }
        }
        return tempBool;
    }

    public bool IsNeedShowHalfBridge(int curid, BridgeDirection direc)
    {
        // A half bridge shows on a point still below UNLOCKED when its dir matches the asked
        // direction directly or after subtracting 5.
        BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(curid);
        if (tempDetail == null)
            return false;
        bool tempBool = false;
        BiographyState tempState = GetStateById(curid);
        if ((int)tempState < (int)BiographyState.UNLOCKED)
        {
            // Example: dir 7 gives 7 - 5 = 2, which is dir_right, as does dir 2.
            if (tempDetail.dir == (int)direc || tempDetail.dir - 5 == (int)direc)
            {
                tempBool = true;
            }
        }
        return tempBool;
    }

    /// <summary>
    /// First the half-bridge rule applies, skipping type 9 points. Otherwise a full bridge is drawn
    /// toward a neighbour that is in this point's prerequisites and has a state above TOUCHABLE,
    /// and only when this point is itself at least UNLOCKED.
    /// </summary>
    public bool IsNeedShowBridge(int curid, BridgeDirection direc)
    {
        BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(curid);
        if(tempDetail == null)
            return false;
        bool tempBool = false;
        bool tempHalf = false;
        BiographyState tempState1 = GetStateById(curid);
        if ((int)tempState1 < (int)BiographyState.UNLOCKED && tempDetail.biographyType != 9)
        {
            if (tempDetail.dir == (int)direc || tempDetail.dir - 5 == (int)direc)
            {
                tempHalf = true;
                return tempHalf;
            }
        }

        BiographyState temps = GetStateById(curid);

        List<int> tempLock = new List<int>(tempDetail.preFlagIdList);
        // The cell number inside the chapter. Cells run down a column in steps of 1 and across
        // columns in steps of MapRow.
        int i = curid % 100;

        switch (direc)
        {
            case BridgeDirection.dir_up:
                // Edge checks, with MapRow 4 as an example: cell 5 gives 5 % 4 = 1, the top of a
                // column, so there is no up neighbour; cell 8 gives 0, the bottom, so there is no
                // down neighbour.
                if (i % MapRow != 1)
                {
                    temps = GetStateById(curid - 1);
                    if (tempLock.Contains(curid - 1) && (int)temps > (int)BiographyState.TOUCHABLE && (int)tempState1 >= (int)BiographyState.UNLOCKED)
                    {
                        tempBool = true;
                    }
                }
                break;
            case BridgeDirection.dir_down:
                if (i % MapRow != 0)
                {
                    temps = GetStateById(curid + 1);
                    if (tempLock.Contains(curid + 1) && (int)temps > (int)BiographyState.TOUCHABLE && (int)tempState1 >= (int)BiographyState.UNLOCKED)
                    {
                        tempBool = true;
                    }
                }
                break;
            case BridgeDirection.dir_left:
                // A left neighbour exists past the first column (i > MapRow). A right neighbour
                // exists when i + MapRow still fits within the chapter's MapCol cells.
                if (i > MapRow)
                {
                    temps = GetStateById(curid - MapRow);
                    if (tempLock.Contains(curid - MapRow) && (int)temps > (int)BiographyState.TOUCHABLE && (int)tempState1 >= (int)BiographyState.UNLOCKED)
                    {
                        tempBool = true;
                    }
                }
                break;
            case BridgeDirection.dir_right:
                if (i <= MapCol - MapRow)
                {
                    temps = GetStateById(curid + MapRow);
                    if (tempLock.Contains(curid + MapRow) && (int)temps > (int)BiographyState.TOUCHABLE && (int)tempState1 >= (int)BiographyState.UNLOCKED)
                    {
                        tempBool = true;
                    }
                }
                break;
        }
        return tempBool;
    }

    /// <summary>
    /// Reads the last move with the same grid steps the bridges use: +1 is down, -1 is up, -MapRow
    /// is left and +MapRow is right. Any other jump, or an id of 0, gives dir_none.
    /// </summary>
    public BridgeDirection CurOrientation()
    {
        BridgeDirection tempDir = BridgeDirection.dir_none;

        if (preFlagID == 0 || curFlagID == 0)
        {
            return tempDir;
        }

        if (curFlagID == preFlagID + 1)
        {
            tempDir = BridgeDirection.dir_down;
        }
        else if (curFlagID == preFlagID - 1)
        {
            tempDir = BridgeDirection.dir_up;
        }
        else if (curFlagID == preFlagID - MapRow)
        {
            tempDir = BridgeDirection.dir_left;
        }
        else if (curFlagID == preFlagID + MapRow)
        {
            tempDir = BridgeDirection.dir_right;
        }
        return tempDir;
    }

    /// <summary>
    /// temp[0] is a BiographyItems id, and for equipment temp[1] selects removal (1) or gain (0).
    /// The method returns true only when something changed. isRefreshItem is cleared first and set
    /// again only when equipment is removed.
    /// </summary>
    public bool UpdateBiogItems(int[] temp)
    {
        isRefreshItem = false;

        BiographyItems tempItems = TableManager.GetInstance().GetData<BiographyItems>(temp[0]);

        if(temp[0] == 0 || tempItems == null)
        {
            LogManager.GetInstance().LogError("获得特殊物品参数错误");
            return false;
        }

        if (tempItems.type == 1)
        {
            BiographyMain temp1 = TableManager.GetInstance().GetData<BiographyMain>(GetInstance().curBiogData.ourId);
            if (temp1 == null)
            {
                return false;
            }

            // attributeChangeLimit[1] caps the level. A biography already at the cap logs an error
            // and keeps its level.
            if(curBiogData.curLevel >= temp1.attributeChangeLimit[1]) //第二个是做多加的等级数有个字段这里是读取的
            {
                LogManager.GetInstance().LogError("已达人物等级上限");
                return false;
            }
            curBiogData.curLevel += 1;
            return true;
        }
        else if(tempItems.type == 2)   //属性不能重复加的
        {
            // Types 2 to 4 take the BiographyMain row from curFlagID / 1000, so the current point
            // must belong to curBiogData. The owned flags line up with equipList, skillList and
            // figureList by index.
            List<int> tempDetail = new List<int>(TableManager.GetInstance().GetData<BiographyMain>(curFlagID / 1000).equipList);
            if (tempDetail.Contains(temp[0]))
            {
                for(int i=0; i< tempDetail.Count; i++)
                {
                    if(tempDetail[i] == temp[0])
                    {
                        // Only removing an owned item or adding a missing one changes anything.
                        // Other combinations end in false.
                        if(curBiogData.itemList[i] == true && temp[1] == 1)
                        {
                            curBiogData.itemList[i] = false;
                            isRefreshItem = true;
                            return true;
                        }
                        else if(curBiogData.itemList[i] == false && temp[1] == 0)
                        {
                            curBiogData.itemList[i] = true;
                            return true;
                        }
                    }
                }
            }
        }
        else if(tempItems.type == 3)
        {
            List<int> tempDetail = new List<int>(TableManager.GetInstance().GetData<BiographyMain>(curFlagID / 1000).skillList);
            if (tempDetail.Contains(temp[0]))
            {
                for (int i = 0; i < tempDetail.Count; i++)
                {
                    if (tempDetail[i] == temp[0] && curBiogData.myselfSkillRecord[i] == false)
                    {
                        curBiogData.myselfSkillRecord[i] = true;
                        // Records the learned skill per biography. Example: skill 45 in biography
                        // 3 stores 45 * 100 + 3 = 4503 at slot 2.
                        DataManager.Instance.bp.SetNeedRemainSkillIdValue(curBiogData.ourId - 1, tempDetail[i] * 100 + curBiogData.ourId);
                        return true;
                    }
                }
            }
        }
        else if (tempItems.type == 4)
        {
            List<int> tempDetail = new List<int>(TableManager.GetInstance().GetData<BiographyMain >(curFlagID / 1000).figureList);
            if (tempDetail.Contains(temp[0]))
            {
                for (int i = 0; i < tempDetail.Count; i++)
                {
                    if (tempDetail[i] == temp[0] && curBiogData.myselfFigRecord[i] == false)
                    {
                        curBiogData.myselfFigRecord[i] = true;
                        return true;
                    }
                }
            }
        }
        // Also reached for an item id not in the biography's lists, a skill or figure already
        // recorded, or an unknown type.
        return false;
    }

    public void UpdateMyAdventure(int curid)
    {
        // Adds the point to the biography's money list once, and only when its table row has a
        // nonzero sccessAward. Points already on the list are not added again.
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(curid / 1000);
        if(tempBit != null)
        {
            BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(curid);
            if(tempDetail !=null && tempDetail.sccessAward != 0 && !tempBit.biographyMoneyList.Contains(curid))
            {
                tempBit.biographyMoneyList.Add(curid);
            }
        }
    }

    /// <summary>
    /// 历险活动的开始点
    /// </summary>
    public bool IsStartItem(int temp)
    {
        // Type 7 is the start point, and ResetBiography, GetNextStart and BiographyNewStart look
        // for the same type.
        bool tempIsR = false;
        BiographyDetails tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(temp);
        if (tempDetail == null)
        {
            return tempIsR;
        }
        if(tempDetail.biographyType == 7)
        {
            tempIsR = true;
        }
        return tempIsR;
    }

    /// <summary>
    /// 返回当前所持有装备或者技能的表ID
    /// </summary>
    public List<int> CurOwnList(int type)
    {
        // type 2 returns owned equipment, 3 owned skills and 4 owned figures, taken from the table
        // lists where the matching owned flag is true. Any other type, or a missing biography or
        // table row, gives an empty list.
        List<int> tempList = new List<int>();

        BiographyData.Biography tempBit = curBiogData;
        BiographyMain tempMain = tempBit == null ? null : TableManager.GetInstance().GetData<BiographyMain>(tempBit.ourId);

        if(tempBit == null || tempMain == null)
        {
            return tempList;
        }

        if (type == 2)
        {
            List<int> temps = new List<int>(tempMain.equipList);
            for (int i = 0; i < temps.Count; i++)
            {
                if (i < tempBit.itemList.Count && tempBit.itemList[i])
                {
                    tempList.Add(temps[i]);
                }
            }
        }

        if (type == 4)
        {
            List<int> temps = new List<int>(tempMain.figureList);
            for (int i = 0; i < temps.Count; i++)
            {
                if (i < tempBit.myselfFigRecord.Count && tempBit.myselfFigRecord[i])
                {
                    tempList.Add(temps[i]);
                }
            }
        }

        if (type == 3)
        {
            List<int> temps = new List<int>(tempMain.skillList);
            for (int i = 0; i < temps.Count; i++)
            {
                if (i < tempBit.myselfSkillRecord.Count && tempBit.myselfSkillRecord[i])
                {
                    tempList.Add(temps[i]);
                }
            }
        }
        return tempList;
    }

    /// <summary>
    /// 返回履历里对应上的技能表ID
    /// </summary>
    public List<int> CurUseSkillListPre()
    {
        // With curActiveType 0 it returns skillRelation[0] rounded down to a multiple of ten
        // (12347 gives 12340). Otherwise it returns the first associated id of each owned, nonzero
        // skill in the active group, rounded down the same way.
        List<int> temp = new List<int>();

        BiographyData.Biography tempBit = curBiogData;
        BiographyMain tempMain = tempBit == null ? null : TableManager.GetInstance().GetData<BiographyMain>(tempBit.ourId);

        if (tempBit == null || tempMain == null)
        {
            return temp;
        }

        if (tempBit.curActiveType == 0)
        {
            int tempId = tempMain.skillRelation[0] /10*10;
            temp.Add(tempId);
            return temp;
        }


        List<int> tempSkill = new List<int>(tempMain.skillList);

        for (int i=0; i< tempSkill.Count;i++)
        {
            // Skills are grouped by index modulo 3: active type 1 takes indices 0, 3, 6 and so on,
            // and type 2 takes indices 1, 4, 7 and so on.
            if(i < tempBit.myselfSkillRecord.Count && tempSkill[i] !=0 && tempBit.myselfSkillRecord[i] && i % 3 == tempBit.curActiveType - 1)
            {
                BiographyItems tempDetail = TableManager.GetInstance().GetData<BiographyItems>(tempSkill[i]);
                int tempId = tempDetail.skillAssociatedId[0] / 10 * 10;
                temp.Add(tempId);
            }
        }

        return temp;
    }

    /// <summary>
    /// 历险对应的技能表ID
    /// </summary>
    public List<int> CurUseSkillListLast()
    {
        // Same selection as CurUseSkillListPre, but it takes the second entry of skillRelation or
        // skillAssociatedId.
        List<int> temp = new List<int>();

        BiographyData.Biography tempBit = curBiogData;
        BiographyMain tempMain = tempBit == null ? null : TableManager.GetInstance().GetData<BiographyMain>(tempBit.ourId);

        if (tempBit == null || tempMain == null)
        {
            return temp;
        }

        if (tempBit.curActiveType == 0)
        {
            int tempId = tempMain.skillRelation[1] / 10 * 10;
            temp.Add(tempId);
            return temp;
        }


        List<int> tempSkill = new List<int>(tempMain.skillList);

        for (int i = 0; i < tempSkill.Count; i++)
        {
            if (i < tempBit.myselfSkillRecord.Count && tempSkill[i] != 0 && tempBit.myselfSkillRecord[i] && i % 3 == tempBit.curActiveType - 1)
            {
                BiographyItems tempDetail = TableManager.GetInstance().GetData<BiographyItems>(tempSkill[i]);
                int tempId = tempDetail.skillAssociatedId[1]/10 * 10;
                temp.Add(tempId);
            }
        }

        return temp;
    }

    //ranOrdefeatTime : 1 - 成功 0 - 失败
   public void RanOrdefeatTime(bool b1, bool isSet = false)
   {
        // b1 true means a win and false a loss. With isSet the defeat count is cleared outright.
        // Otherwise only fighting points change it: a win clears it and a loss adds one. Nothing
        // happens without a current point or biography.
        if (curFlagID == 0 || curBiogData == null)
        {
            return;
        }

        if(isSet == true)
        {
            curBiogData.defeatTime = 0;
        }
        else if (IsFightingEvent()) //战斗类型相关的
        {
            if (b1)
            {
                curBiogData.defeatTime = 0;
            }
            else
            {
                curBiogData.defeatTime += 1;
            }
        }
    }

    /// <summary>
    /// 只有关卡类型才会来调用这个接口
    /// </summary>
    public int CurCombatID()
    {
        // Indexes CombatEvents by the current chapter digit. It returns 0 when the saved point is
        // not type 17, when there is no biography, or when the chapter is past the end of that
        // list.
        int tempId = 0;
        BiographyData.Biography tempBit = curBiogData;
        if (tempBit != null)
        {
            BiographyDetails temp = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.curCFlagID);
            if (temp.biographyType == 17)
            {
                BiographyMain main = TableManager.GetInstance().GetData<BiographyMain>(tempBit.ourId);
                List<int> tempMain = new List<int>(main.CombatEvents);
                if (curChapterID < tempMain.Count)
                {
                    tempId = tempMain[curChapterID];
                }
            }
        }
        return tempId;
    }

    /// <summary>
    /// 是否战斗类型
    /// </summary>
    public bool IsRandomEvent()
    {
        // True when the biography's saved point is type 17, the same type CurCombatID checks.
        bool isR = false;
        BiographyData.Biography tempBit = curBiogData;
        if (tempBit != null)
        {
            BiographyDetails temp = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.curCFlagID);
            if (temp != null && temp.biographyType == 17)
            {
                isR = true;
            }
        }
        return isR;
    }

    /// <summary>
    /// Types 1, 2, 11 and 12 are fights. RanOrdefeatTime counts defeats only on these.
    /// </summary>
    public bool IsFightingEvent()
    {
        bool isR = false;
        BiographyData.Biography tempBit = curBiogData;
        if (tempBit != null)
        {
            BiographyDetails temp = TableManager.GetInstance().GetData<BiographyDetails>(tempBit.curCFlagID);
            if (temp != null)
            {
                if(temp.biographyType == 2 || temp.biographyType == 12
                    || temp.biographyType == 1 || temp.biographyType == 11)
                {
                    isR = true;
                }
            }
        }
        return isR;
    }

    /// <summary>
    /// Returns the points of the current biography whose state is exactly UNLOCKED, in list order.
    /// It returns an empty list when no biography is set.
    /// </summary>
    public List<int> GetAllDirPoints()
    {
        List<int> tempList = new List<int>();
        BiographyData.Biography tempBit = curBiogData;
        if(tempBit != null)
        {
            for(int i=0; i< tempBit.biographyitemList.Count; i++)
            {
                if(tempBit.biographyitemList[i].nState == (int)BiographyState.UNLOCKED)
                {
                    tempList.Add(tempBit.biographyitemList[i].nItemId);
                }
            }
        }
        return tempList;
    }

    /// <summary>
    /// Promotes the pending end point once it appears in the biography's list: REACHED when preview
    /// is 1, otherwise SUCCEED, and only while it is below SUCCEED. preEndId is cleared only when
    /// that point is found and is an end, so any other id stays pending.
    /// </summary>
    public void UnLockPreEndPoints(int otherId)
    {
        BiographyData.Biography tempBit = DataManager.Instance.bp.getById(otherId);
        BiographyDetails tempDetail = null;
        if (tempBit != null && preEndId != 0)
        {
            for (int i = 0; i < tempBit.biographyitemList.Count; i++)
            {
                if (tempBit.biographyitemList[i].nItemId == preEndId)
                {
                    tempDetail = TableManager.GetInstance().GetData<BiographyDetails>(preEndId);
                    if (tempDetail != null && tempDetail.biographyType == 8)
                    {
                        if (tempBit.biographyitemList[i].nState < (int)BiographyState.SUCCEED)
                        {
                            if (tempDetail.preview == 1)
                            {
                                tempBit.flagStateList[i] = (int)BiographyState.REACHED;
                                tempBit.biographyitemList[i].nState = (int)BiographyState.REACHED;
                            }
                            else
                            {
                                tempBit.flagStateList[i] = (int)BiographyState.SUCCEED;
                                tempBit.biographyitemList[i].nState = (int)BiographyState.SUCCEED;
                            }

                        }
                        preEndId = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 只有是第一章第一个事件的时候才会弹开始前的对话, 若已经在第一个事件就过去了,那就不需要再弹开始前的对话了
    /// </summary>
    public bool BiographyNewStart(int actId)
    {
        // Rebuilds the list, notes the first start point in list order, and counts the non-type-9
        // points above UNLOCKED. It returns false for a missing or ended biography.
        bool isR = false;
        int count = 0;
        int endId = 0;

        BiographyData.Biography temp = DataManager.Instance.bp.getById(actId);
        if(temp == null || temp.isEnd)
        {
            return isR;
        }
        setFbState(temp.ourId);
        BiographyDetails temp1 = null;
        if (temp.biographyitemList.Count > 0)
        {
            for (int i = 0; i < temp.biographyitemList.Count; i++)
            {
                temp1 = TableManager.GetInstance().GetData<BiographyDetails>(temp.biographyitemList[i].nItemId);
                if (temp1 != null && temp1.biographyType != 9)
                {
                    if(temp1.biographyType == 7 && endId == 0)
                    {
                        endId = temp.biographyitemList[i].nItemId;
                    }
                    if (temp.biographyitemList[i].nState > (int)BiographyState.UNLOCKED)
                    {
                        count++;
                    }
                }
            }
        }
        // True only when at most one point has progressed, the saved point is that first start,
        // and no battle is running, which is the situation where the pre-start dialogue still
        // applies.
        if (!temp.isEnd && count <= 1 && temp.curCFlagID == endId && !temp.isBattle)
        {
            isR = true;
        }
        return isR;
    }
    #endregion
}
