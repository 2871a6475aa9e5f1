/*
 * Holds the client-side biography state. init builds one Biography per BiographyMain table row,
 * and onLogin and onLogout load and save an integer marker list, remainSkillIDs, under a key built
 * from the player UID and role ID. Many properties are aliases that read or write the same few
 * backing fields. A Biography's notify is forwarded to the BiographyData held by DataManager, so
 * listeners on the container hear entry changes. init must run before onLogin, because the zero
 * padding there is sized by the count of biographies.
 */
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using System.Collections.Generic;

public class BiographyData:IData {

    #region 类型
    /// <summary>
    /// Values are implicit from type_none = 0. type_max follows the last real kind, so it equals
    /// their count, 19.
    /// </summary>
    public enum BiogItemType
    {
        type_none,          //空
        type_Combat,        //零星试炼战斗
        type_Boss,          //Boss战斗
        type_Text,          //过场演绎
        type_Awards,        //奖励
        type_Chests,        //开宝箱
        type_Choose,        //选择
        type_Start,         //开始
        type_End,           //结束
        type_Blank,         //空白
        type_Story,         //剧情
        type_CombatHard,    //零星试炼战斗-困难
        type_BossHard,      //Boss战斗-困难
        type_Sign,          //签到
        type_Teammate,      //激活伙伴
        type_Skills,        //技能
        type_Prop,          //道具
        type_Random,        //随机
        type_Question,      //问答
        type_max,
    }

    /// <summary>
    /// Numbering is separate from BiogItemType. For example, type_Teammate is 2 here but 14 there,
    /// so casting between the two enums does not keep the names. type_max is 5.
    /// </summary>
    public enum BiogItemsType
    {
        type_none=0,        //空
        type_LevelUp,       //等级提高
        type_Teammate,      //激活伙伴
        type_Skills,        //技能
        type_Prop,          //道具
        type_max,
    }

    /// <summary>
    /// Implicit values run from type_none 0 to type_max 7.
    /// </summary>
    public enum RandomType
    {
        type_none=0, //空
        type_Combat, //战斗
        type_Question, //问答
        type_Add, //增加
        type_Reduce, //减少
        type_Awards, //获取奖励增减
        type_Text, //付文本增减
        type_max,
    };
    #endregion

    #region 变量
    //所有的传记
    public List<Biography> mBiographies = new List<Biography>();
    
    //技能红点记录
    public List<int> remainSkillIDs = new List<int>();
    /// <summary>
    /// mBiographyNewList, skillUpInfo and g_iBioCondition all return the same remainSkillIDs list
    /// object, so a change made through any of them is seen through all.
    /// </summary>
    public List<int> mBiographyNewList { get { return remainSkillIDs; } }
    public List<int> skillUpInfo { get { return remainSkillIDs; } }
    /// <summary>
    /// Exposes the inherited onDataChanged delegate. Assigning through the setter replaces every
    /// handler already attached rather than adding one.
    /// </summary>
    public OnDataChanged changeUpdate
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    /// <summary>
    /// BiographyList, g_iBioBtn and skillCfg are three names for the one mBiographies list.
    /// </summary>
    public List<Biography> BiographyList { get { return mBiographies; } }
    // One entry a biography, beside the skill markers (remainSkillIDs) of the same index.
    public List<Biography> g_iBioBtn { get { return mBiographies; } }
    public List<Biography> skillCfg { get { return mBiographies; } }
    public List<int> g_iBioCondition { get { return remainSkillIDs; } }
    #endregion
    
    #region variable
    
    /// <summary>
    /// The key is rebuilt on each read, so it always follows the current player and role. For
    /// example, UID 7 and role 2 give "7.2.SkillIsRedRemain".
    /// </summary>
    public string PKeySkillIsRedRemain
    {
        get { return string.Format("{0}.{1}.SkillIsRedRemain", PlayerManager.GetInstance().PlayerUID, PlayerManager.GetInstance().RoleID); }
    }
    
    /// <summary>
    /// Writes to the list owned by DataManager's BiographyData, not necessarily to this instance.
    /// In range, the value replaces the marker at curLine. Otherwise the list is padded with zeros
    /// up to the biography count, and value is not stored on that call. Example: with 3 markers, 5
    /// biographies and curLine 4, two zeros are added, so index 4 exists and holds 0. A negative
    /// curLine passes the check and the list indexer throws.
    /// </summary>
    public void SetNeedRemainSkillIdValue(int curLine, int value)
    {
        if (curLine < DataManager.Instance.BiographyData.remainSkillIDs.Count)
        {
            DataManager.Instance.BiographyData.remainSkillIDs[curLine] = value;
        }
        else
        {
            for (int i = DataManager.Instance.BiographyData.remainSkillIDs.Count; i < DataManager.Instance.BiographyData.mBiographies.Count; i++)
            {
                DataManager.Instance.BiographyData.remainSkillIDs.Add(0);
            }
        }
        // Code 4096 is sent on both paths, including when only padding happened.
        notify(4096, this);
    }
    #endregion

    #region init
    /// <summary>
    /// Entries follow the enumeration order of the table pool dictionary, and each takes the row's
    /// ID. remainSkillIDs is left untouched here.
    /// </summary>
    public override void init()
    {
        //清除
        mBiographies.Clear();
        Dictionary<int, TableBase> data = TableManager.GetInstance().GetDataPool(typeof(BiographyMain));
        foreach (KeyValuePair<int, TableBase> iter in data)
        {
            BiographyMain biographyMainData = iter.Value as BiographyMain;
            mBiographies.Add(new Biography(biographyMainData.ID));
        }
    }

    /// <summary>
    /// Reads the saved markers afresh, then pads with zeros so there is at least one entry per
    /// biography. A longer saved list is kept as is. If parsing fails, every entry starts at 0.
    /// </summary>
    public override void onLogin()
    {
        // Clearing first keeps markers loaded for a previous role from mixing with this role's
        // markers.
        remainSkillIDs.Clear();
        string str = RecordManager.Instance.Record.GetString(PKeySkillIsRedRemain, string.Empty);
        int[] skills;
        if (Strings.ParseArray(str, out skills))
        {
            remainSkillIDs.AddRange(skills);//读取
            
            // Example: 3 saved values and 5 biographies add zeros at indexes 3 and 4.
            for (int i = remainSkillIDs.Count; i < DataManager.Instance.BiographyData.mBiographies.Count; i++)   //数据不足要增加
            {
                remainSkillIDs.Add(0);
            }
        }
        else
        {
            //默认红点为0
            for (int i = 0; i < DataManager.Instance.BiographyData.mBiographies.Count; i++)
            {
                remainSkillIDs.Add(0);
            }
        }
    }
    /// <summary>
    /// Saves the markers as one comma-joined string under the key of the role still current at
    /// logout, so this must run before the player or role changes. Only the biography list is
    /// cleared here; onLogin clears the markers before reading them.
    /// </summary>
    public override void onLogout()
    {
        string saved = MainToolkit.ArrayToString<int>(remainSkillIDs.ToArray(), ',');
        RecordManager.Instance.Record.SetString(PKeySkillIsRedRemain, saved);//保存
        
        mBiographies.Clear();
    }
    #endregion

    //根据id查找biography信息
    public Biography getById(int id)
    {
        // Linear search that returns the first entry with a matching id, or null when none
        // matches.
        return mBiographies.Find(a => { return a.bId == id; });
    }
    /// <summary>
    /// In the default unchecked context, the (int) cast keeps only the low 32 bits. For example,
    /// 4294967297 searches for id 1.
    /// </summary>
    public Biography getById(long id) { return getById((int)id); }

    /// <summary>
    /// Per-biography state. Several groups of properties share backing fields. id sits behind bId,
    /// ourId, TaskID, m_biographyId, mTaskLid and nGateId. curStage sits behind mprogress,
    /// curCFlagID, mCurTaskLineId, TextID, EventID, positonId, sectionid and
    /// m_curBiographyStateItem. A write through any writable alias is seen through all of the
    /// others.
    /// </summary>
    public class Biography : IData
    {
        #region
        //已打通关卡
        public const int StageOver = 1;
        //可挑战关卡
        public const int StageCha = 2;
        #endregion

        #region variable
        /// <summary>
        /// Calls the base notify first, then forwards the same type code to the shared container.
        /// Forwarding happens only when data is this entry and the entry is in DataManager's list.
        /// An entry built elsewhere, or left over after the list was cleared, notifies only its own
        /// listeners. Contains is a linear scan over all entries.
        /// </summary>
        public override void notify(int type, object data = null)
        {
            base.notify(type, data);
            if(data==this&&DataManager.Instance.BiographyData.mBiographies.Contains(this))
            {
                DataManager.Instance.BiographyData.notify(type,data);
            }
        }
        public int id;
        private int state;
        private bool BiographyCanChallenge;
        private int diff;
        private bool huntFull;
        private bool hardIsOpen;
        private int boxState;//0,1,2
        public int curStage;
        private bool xuanZe;
        private List<int> biographyStageRandom;
        private List<int> biographyStagefinish;
        public List<BiogItemInfo> progress;
        private List<bool> m_CurProgressInfos_IsOpen;
        private List<bool> m_IsOpen_SkillInfos;
        private List<bool> m_IsOpen_PropInfos;
        private long challengeTime;

        public int bId
        {
            get { return id; }
        }
        public int mState
        {
            get { return state; }
            set { state = value; }
        }
        public bool mBiographyCanChallenge
        {
            get { return BiographyCanChallenge; }
            set { BiographyCanChallenge = value; }
        }
        public int mdiff
        {
            get { return diff; }
            set { diff = value; }
        }
        public bool mhuntFull
        {
            get { return huntFull; }
            set { huntFull = value; }
        }
        public bool mhardIsOpen
        {
            get { return hardIsOpen; }
            set { hardIsOpen = value; }
        }
        public int mboxState
        {
            get { return boxState; }
            set { boxState = value; }
        }
        public int mprogress
        {
            get { return curStage; }
            set { curStage = value; }
        }
        public bool mxuanZe
        {
            get { return xuanZe; }
            set { xuanZe = value; }
        }
        public List<int> biographyStageRandoms
        {
            get { return biographyStageRandom; }
            set { biographyStageRandom = value; }
        }
        public List<int> biographyStagefinishs
        {
            get { return biographyStagefinish; }
            set { biographyStagefinish = value; }
        }
        /// <summary>
        /// Only this setter raises code 1. Writing the same field through biographyitemList or the
        /// public progress field changes it without any notification.
        /// </summary>
        public List<BiogItemInfo> progresss
        {
            get { return progress; }
            set 
            {
                progress = value;
                notify(1,this);
            }
        }
        public List<bool> m_CurProgressInfos_IsOpens
        {
            get { return m_CurProgressInfos_IsOpen; }
            set { m_CurProgressInfos_IsOpen = value; }
        }
        public List<bool> m_IsOpen_SkillInfoss
        {
            get { return m_IsOpen_SkillInfos; }
            set { m_IsOpen_SkillInfos = value; }
        }
        public List<bool> m_IsOpen_PropInfoss
        {
            get { return m_IsOpen_PropInfos; }
            set { m_IsOpen_PropInfos = value; }
        }
        /// <summary>
        /// Raises code 2 on every assignment, even when the value is unchanged. The constructor
        /// writes the field directly, so building an entry sends nothing.
        /// </summary>
        public long m_ChallengeTime
        {
            get { return challengeTime; }
            set 
            { 
                challengeTime = value;
                notify(2,this);
            }
        }

        //刷新类型：progresss赋值发1，m_ChallengeTime赋值发2
        public enum UpdateType
        {
            /// <summary>
            /// Implicit values are None 0, BiographyState 1 and Comment 2. These are the same
            /// numbers the two setters pass to notify, although the setters use literals rather
            /// than this enum.
            /// </summary>
            None,
            BiographyState,
            Comment,
        }

        /// <summary>
        /// Adds and removes handlers on the inherited onDataChanged of this one entry, so
        /// subscribers attach per biography.
        /// </summary>
        public event OnDataChanged OnBiographyChange
        {
            add { onDataChanged += value; }
            remove { onDataChanged -= value; }
        }

        //地图上各点的状态，-1为无点
        public List<int> flagStateList = new List<int>();
        /// <summary>
        /// fbStates reads and replaces the same flagStateList object.
        /// </summary>
        public List<int> fbStates
        {
            get { return flagStateList; }
            set { flagStateList = value; }
        }
        public List<BiogItemInfo> biographyitemList
        {
            get { return progress; }
            set { progress = value; }
        }
        public List<int> finishedList
        {
            get { return biographyStagefinish; }
            set { biographyStagefinish = value; }
        }
        /// <summary>
        /// myselfSkillRecord, m_SkillsLists and unLockList all return m_IsOpen_SkillInfos, the same
        /// list as m_IsOpen_SkillInfoss. itemList and m_PropLists likewise share
        /// m_IsOpen_PropInfos.
        /// </summary>
        public List<bool> myselfSkillRecord
        {
            get { return m_IsOpen_SkillInfos; }
            set { m_IsOpen_SkillInfos = value; }
        }
        public List<bool> m_SkillsLists
        {
            get { return m_IsOpen_SkillInfos; }
        }
        public List<bool> unLockList
        {
            get { return m_IsOpen_SkillInfos; }
        }
        public List<bool> itemList
        {
            get { return m_IsOpen_PropInfos; }
            set { m_IsOpen_PropInfos = value; }
        }
        public List<bool> m_PropLists
        {
            get { return m_IsOpen_PropInfos; }
        }
        public List<bool> myselfFigRecord = new List<bool>();
        /// <summary>
        /// Read-only view of myselfFigRecord. Only the public field itself can be replaced.
        /// </summary>
        public List<bool> m_TeammateLists
        {
            get { return myselfFigRecord; }
        }
        public List<int> biographyMoneyList = new List<int>();
        public List<int> m_Recollects = new List<int>();
        public List<bool> chapterFlags = new List<bool>();
        public List<bool> rewardFlags = new List<bool>();
        public List<bool> digFlags = new List<bool>();

        public int ourId
        {
            get { return id; }
        }
        public int TaskID
        {
            get { return id; }
        }
        public int m_biographyId
        {
            get { return id; }
        }

        //当前所在的点 (the stage the server syncs)
        public int curCFlagID
        {
            get { return curStage; }
            set { curStage = value; }
        }
        public int mCurTaskLineId
        {
            get { return curCFlagID; }
            set { curCFlagID = value; }
        }
        public int mTaskLid
        {
            get { return id; }
        }
        public int m_curBiographyStateItem
        {
            get { return curCFlagID; }
        }
        public int TextID
        {
            get { return curCFlagID; }
        }
        public int EventID
        {
            get { return curCFlagID; }
        }
        public int positonId
        {
            get { return curCFlagID; }
        }
        public int sectionid
        {
            get { return curCFlagID; }
        }
        public int nGateId
        {
            get { return id; }
        }

        /// <summary>
        /// m_playerlevel and finalLevel both read this one field, so they always report the same
        /// number.
        /// </summary>
        public int curLevel;
        public int m_playerlevel
        {
            get { return curLevel; }
        }
        public int finalLevel
        {
            get { return curLevel; }
        }
        public int curActiveType;
        /// <summary>
        /// btColumn reads and writes curActiveType, and skill reads the same value.
        /// </summary>
        public int btColumn
        {
            get { return curActiveType; }
            set { curActiveType = value; }
        }
        public int skill
        {
            get { return curActiveType; }
        }
        //已走过的路线数
        public int EvenNum;
        public int defeatTime;
        public int m_curComment;
        public int m_satisfyval;
        public int mOfficeId;
        public long mEndTime;
        public uint needCostHot;
        public int digCount;
        public long digTime;
        public int score;

        public bool isOpen;
        public bool isDig;
        public bool isBattle;
        public bool isNormalEvent;
        public bool HasReward;
        public bool isReward;
        // The reward of a biography gone through in full is taken (the synced isReward).
        public bool isAllDone
        {
            get { return isReward; }
            set { isReward = value; }
        }
        public bool Reward
        {
            get { return isReward; }
        }
        public bool isEnd;
        public bool IsEnd
        {
            get { return isEnd; }
        }
        public bool isReset;
        public bool m_isResetBiography
        {
            get { return isReset; }
        }
        // The reward of the first going-through is taken: the biography is ended.
        public bool isFirst
        {
            get { return isEnd; }
            set { isEnd = value; }
        }
        public bool m_isNewstart;
        #endregion

        /// <summary>
        /// Every list starts empty and non-null, and curStage starts at 1 while the other counters
        /// start at 0. diff is derived from the index. For example, index 3 gives 3 * 1000 + 101 =
        /// 3101.
        /// </summary>
        public Biography(int index)
        {
            id = index;
            state = 0;
	        BiographyCanChallenge = false;
	        diff = (index * 1000) + 101;
	        huntFull = false;
	        hardIsOpen = false;
            biographyStageRandom = new List<int>();
            biographyStagefinish = new List<int>();
            progress = new List<BiogItemInfo>();
            m_CurProgressInfos_IsOpen = new List<bool>();
            m_IsOpen_SkillInfos = new List<bool>();
            m_IsOpen_PropInfos = new List<bool>();
            challengeTime = 0;
            boxState = 0;
            curStage = 1;
            xuanZe = false;
        }
    }
}
