/*
 * Holds the player's dungeon ("copy") progress and the state of the current fight. Per-copy
 * records (CopyInfo) live in chapterMap, grouped by the chapter of each DungeonSchedule row, and
 * copyInfo creates a record the first time it is looked up, so every setter and query goes through
 * it. Server payloads fill states, fight counts and reset counts in bulk. updateFBInfo,
 * maxChaperId and updateLatestFBId then scan the tables against those records to derive the
 * highest unlocked chapter and copy. Setting curDungeonId loads the copy's row and picks
 * battleTargetId, and many alias properties share that one id. Changes go out through notify with
 * the UPDATE_* codes, and clear resets per-fight state after a battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.core;
using com.game.Public.Message;
using com.game.module.Story;
using ElviTix;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using ElviTix.Tool;
using com.elvitix.mo.message;


 public  class FBData : IData
  {
    /// <summary>
    /// Event codes passed to notify as the first argument; FBEvent continues this numbering at 6
    /// and 7.
    /// </summary>
    public const int UPDATE_CHAPTER = 1;
    public const int UPDATE_NEW_STAR = 2;
    public const int UPDATE_STARY_TIME = 3;
    public const int UPDATE_GRAVE_COPY_STATE = 4;
    public const int UPDATE_GRAVE_Refresh = 5;     //重置开启副本次数

    /// <summary>
    /// Backing value for selectChapterId, whose setter also copies the value into
    /// jumpChapterIdValue.
    /// </summary>
    private int selectChapterIdValue;
    private int curDungeonIdValue;
    /// <summary>
    /// Derived values, recomputed from scratch by updateFBInfo; addNewUnlockFb can also raise
    /// maxChapterIdValue between recomputes.
    /// </summary>
    private int maxChapterIdValue;
    private int maxEliteChapterId;
    private int maxUnlockDungeonIdValue;
    private int battleIdValue;
    private int jumpChapterIdValue;
    private int jumpDifficultyValue;
    private int waveNumValue;
    private long fightTimeValue;
    private bool changeDungeonCallNPC;
    private bool specialFight;
    private bool battleOver;
    private long graveCopyStateValue;
    private bool npcFight;
    /// <summary>
    /// Row of the current copy. The curDungeonId setter loads it and clear sets it to null, so
    /// readers such as CopyConfig must allow for null.
    /// </summary>
    private ElviTix.TableUtility.DungeonSchedule curDungeonValue;

    public int fightResult;
    /// <summary>
    /// Starts at 1, but updateLatestFBId resets it to 0 before scanning, so with no qualifying
    /// unlocked copy it ends at 0.
    /// </summary>
    private int latestFBIdValue = 1;
    private int difficultyValue = 1;
    public int battleTargetId = 1;
    public List<ItemInfo> rewardItems = new List<ItemInfo>();
    /// <summary>
    /// Chapter id to the CopyInfo records of that chapter's copies, at most one per copy id as long
    /// as copyInfo is the only place records are created. This class only adds to it.
    /// </summary>
    private Dictionary<int, List<CopyInfo>> chapterMap = new Dictionary<int, List<CopyInfo>>();
    private List<HeroInfo> heroListValue = new List<HeroInfo>();
    private List<CopyMonsterGroup> monsterGroupsValue = new List<CopyMonsterGroup>();
    /// <summary>
    /// Filled by addNewUnlockFb and consumed by isNewUnlockFb, which removes one matching entry per
    /// call, so each add reports as new once.
    /// </summary>
    private List<int> newUnlockFbIds = new List<int>();
    CopyInfo curCopyInfoValue = new CopyInfo();

    /// <summary>
    /// A value type. A HeroInfo read from heroList is a copy, so changing its fields does not
    /// change the list's entry unless the element is written back.
    /// </summary>
    public struct HeroInfo
    {
        public int heroId;
        public int level;
        public int position;

        public HeroInfo(int heroId, int level, int position)
        {
            this.heroId = heroId;
            this.level = level;
            this.position = position;
        }

        public int heroID
        {
            get { return heroId; }
        }

        public int lvl
        {
            get { return level; }
        }

        //结算时的经验
        public int exp;
        public int curExp;
    }

    /// <summary>
    /// Stored as int in CopyInfo.state. The code treats state &gt; 0 as unlocked (isChapterUnlock,
    /// updateFBInfo, updateLatestFBId), so every star state also counts as unlocked.
    /// </summary>
    public enum FBState
    {
        Lock = 0,        //锁住
        Unlock = 1,      //解锁
        Star0 = 2,       //无星
        Star1 = 3,       //一星
        Star2 = 4,       //二星
        Star3 = 5,       //三星
    }
    public FBData() { }

    public enum BOSSMODE
    {
        NONE,
        CHALLENGE,
    }

    //扫荡事件，接在UPDATE_GRAVE_Refresh之后
    public enum FBEvent
    {
        mopping_up = 6,
        mopping_up_has_rest = 7,
    }

    //章节信息
    public class ChapterData
    {
        public enum ChapterType
        {
            Normal,
            LostChapter,
        }
        public int id;
        public int type;
        public string vedioName;
    }
    public ChapterData currentChapterData = new ChapterData();

    //当前副本，各处调用名不同
    // fightFB: the copy the next fight is in (the tower sets its floor's before the line-up).
    public MyInt fightFB
    {
        get { return curDungeonId; }
        set { curDungeonId = value; }
    }
    /// <summary>
    /// These read-only aliases all return curDungeonId; the aliases with setters write through its
    /// setter, so they also reload curDungeon and battleTargetId.
    /// </summary>
    public MyInt curCopyID { get { return curDungeonId; } }
    public MyInt dungeonId { get { return curDungeonId; } }
    public MyInt mDungeonID { get { return curDungeonId; } }
    public MyInt atimeOrderCenter { get { return curDungeonId; } }
    public DungeonSchedule mDungeonFB { get { return curDungeon; } }
    // The copy being fought or swept (its row: id, energy per fight), as the sweep and story code read it.
    public DungeonSchedule mScheduleData { get { return curDungeon; } }
    public DungeonSchedule currentScene { get { return curDungeon; } }

    // The copy's configuration as the normal battle controller reads it, from the copy's row: one
    // round a monster group (the scene holds "Round 1".."Round 3"), the items it drops (the coin
    // among them), whether a reward is left on the field, and its boss monster.
    public ElviTix.Packet.ProtoGameData.stCopyConfig CopyConfig
    {
        get
        {
            // Builds a fresh config on each read, so callers may change it without affecting this
            // object.
            ElviTix.Packet.ProtoGameData.stCopyConfig config = new ElviTix.Packet.ProtoGameData.stCopyConfig();
            DungeonSchedule row = curDungeon;
            if (row == null)
                return config;
            config.MonsterGroupIds = row.monsterGroups;
            // One round per monster group, capped at three, and round i requires fight count i +
            // 1. With 5 groups this gives [1, 2, 3]; with 2 groups it gives [1, 2].
            config.RoundRequireFightTimes = new int[Mathf.Min(row.monsterGroups.Length, 3)];
            for (int i = 0; i < config.RoundRequireFightTimes.Length; i++)
                config.RoundRequireFightTimes[i] = i + 1;
            // Ids and counts are paired by index up to the shorter array, so 3 reward ids with 2
            // numbers yield 2 items.
            for (int i = 0; i < row.rewardIds.Length && i < row.rewardNumbers.Length; i++)
            {
                ElviTix.Packet.ProtoGameData.stCopyItems item = new ElviTix.Packet.ProtoGameData.stCopyItems();
                item.ItemType = row.rewardIds[i];
                item.DropCount = row.rewardNumbers[i];
                config.Items.Add(item);
            }
            // With no reward ids, RewardTypes becomes a one-element array holding 0 rather than an
            // empty one.
            config.RewardTypes = row.rewardIds.Length > 0 ? row.rewardIds : new int[1];
            // int.TryParse sets BossID to 0 when BossMonsterId is not a number.
            int.TryParse(row.BossMonsterId, out config.BossID);
            return config;
        }
    }
    public DungeonSchedule m_copy { get { return curDungeon; } }
    public int mEntryID { get { return curDungeonId; } }
    public MyInt playerCopyId { get { return curDungeonId; } }
    public MyInt m_CopyBattleType { get { return curDungeonId; } }
    public MyInt currInstanceID
    {
        get { return curDungeonId; }
        set { curDungeonId = value; }
    }
    public MyInt currentFbId
    {
        get { return curDungeonId; }
        set { curDungeonId = value; }
    }
    public MyInt enterFbGuid
    {
        get { return curDungeonId; }
        set { curDungeonId = value; }
    }
    public MyInt m_fb_id
    {
        get { return curDungeonId; }
        set { curDungeonId = value; }
    }
    public CopyInfo curInfo { get { return curCopyInfo; } }
    public int CurChapter { get { return selectChapterId; } }
    /// <summary>
    /// Alias of selectChapterId, so writing it also sets jumpChapterId.
    /// </summary>
    public int m_attackFBGroupID
    {
        get { return selectChapterId; }
        set { selectChapterId = value; }
    }
    /// <summary>
    /// Alias of difficulty, so writing it also sets jumpDifficulty and changes the difficulty
    /// filter used by isChapterUnlock and updateLatestFBId.
    /// </summary>
    public int m_lastFb
    {
        get { return difficulty; }
        set { difficulty = value; }
    }
    public int m_lastFbId { get { return latestFBId; } }

    public List<HeroInfo> heroVec { get { return heroListValue; } }
    public List<HeroInfo> heros { get { return heroListValue; } }
    public List<CopyMonsterGroup> MonsterGroups { get { return monsterGroupsValue; } }
    public List<CopyMonsterGroup> mobGroups { get { return monsterGroupsValue; } }
    public List<CopyMonsterGroup> m_monster_set { get { return monsterGroupsValue; } }
    public List<HeroInfo> heroes { get { return heroListValue; } }
    public List<CopyMonsterGroup> monsters { get { return monsterGroupsValue; } }
    public List<ItemInfo> HeroStmts { get { return rewardItems; } }

    /// <summary>
    /// All four of these properties share the one onDataChanged delegate from IData, so assigning
    /// through any of them replaces the handler for all.
    /// </summary>
    public IData.OnDataChanged ontonChange
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public IData.OnDataChanged FbListChanged
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public IData.OnDataChanged dataChanged
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public IData.OnDataChanged OnDataChange
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    // A copy's story scenes replayed (bSitcomReview): the story window then offers skip and stop.
    public bool IsOpenCloseup { get { return bSitcomReview; } }

    //战前保存的副本记录
    public CopyInfo savedInfo = new CopyInfo();
    /// <summary>
    /// Both aliases return the same savedInfo object, so a change made through one is seen through
    /// the other.
    /// </summary>
    public CopyInfo niFbInfo { get { return savedInfo; } }
    public CopyInfo currentBattleScene { get { return savedInfo; } }

    public BOSSMODE BossMode;
    public int m_attackFBID;
    public int m_maxFbIdUpLimit;
    public int m_maxUncommonFbIdUpLimit;
    public int m_level;
    public int spacetime;
    public int guideInstanceID;
    public int openedChapterId;
    // Whether the sweep result still owes the monster-copy and ruins-copy notices.
    public bool showMonsterFbMsg;
    public bool showRuinsFbMsg;
    public int unfinshedChapterId;
    public int monsterFloorId;
    public int nextFBType;
    public int openFBType;
    public int curFBType;
    public int windowState;
    public int UnlockedRandFBID;
    public int preArenaRank;
    public int recoveredBiography;
    // the copy the sweep window fights or sweeps, which the fight and the sweep request read as curDungeonId
    public int enterCopyId { get { return (int)curDungeonId; } set { curDungeonId = (MyInt)value; } }
    public long openTime;
    public long startTime;
    public bool freeDataChange;
    public bool newOpened;
    public bool worldBossOpened;
    public bool isShowArenaRank;
    public bool isShowRankEffect;
    public bool delayShowUnlockFB;
    public bool bSitcomReview;
    public bool skipBattleSitcom;
    public bool requireRuinsUnlockHint;
    public bool refreshFBOpenState;
    public int fightzoneID;
    public int fType;
    // The copy the guild nest's fight is in (the nest window sets its DevilClean row's).
    public int currentDungeonsId { get { return (int)curDungeonId; } set { curDungeonId = (MyInt)value; } }
    public int curSceneId;
    public long monsterFBOpenTime;
    //战斗中掉落与剧情
    public int itemIndex;
    public List<ItemInfo> specialItems = new List<ItemInfo>();
    // Only the story is watched: the copy view's story replay (bSitcomReview).
    public bool zfIsOnlyWatchSitcom { get { return bSitcomReview; } }
    public bool needPlayHalftimeSit;
    public int curAreaID;
    // The copy an activity's difficulty window picks for its fight or its sweep: the current copy.
    public int selectLevel { get { return (int)curDungeonId; } set { curDungeonId = (MyInt)value; } }
    //随机副本的开启与奖励
    public int copyType;
    public long endTime;
    public long ruinsEndTime;
    public bool mNewOpen;
    public bool mHasReward;
    public int mReward;
    public long mOpenTime;
    public long mSociatyReward;
    public bool mNewSociatyOpen;

    public List<HeroInfo> heroList
    {
        get
        {
            return heroListValue;
        }

        set
        {
            heroListValue = value;
        }
    }
    public List<CopyMonsterGroup> monsterGroups
    {
        get
        {
            return monsterGroupsValue;
        }
        set
        {
            monsterGroupsValue = value;
        }
    }

    public override void init()
    {
    }

    /// <summary>
    /// Resets per-fight state. The jump check must run before curDungeonValue is set to null
    /// because it reads the row's difficulty.
    /// </summary>
    public void clear()
    {
      changeDungeonCallNPC = false;
      battleOver = false;

      // The jump chapter and difficulty are kept unless the fight was at the highest unlocked copy
      // and that copy is not of difficulty 2. The highest unlocked copy comes from the last
      // updateFBInfo run.
      if (curDungeonIdValue == maxUnlockDungeonIdValue && curDungeonValue != null && curDungeonValue.difficulty != 2)
      {
        jumpChapterIdValue = 0;
        jumpDifficultyValue = 0;
      }

      battleIdValue = 0;

      heroListValue.Clear();
      curDungeonValue = null;
      monsterGroupsValue.Clear();
      battleTargetId = 1;
      fightResult = 0;
      rewardItems.Clear();
      // Also clears the shared battle data, so battle results must be read before clear is called.
      DataManager.Instance.battleData.clear();
    }

    /// <summary>
    /// True when any copy in the group is unlocked at the current difficulty. Zero entries in
    /// dungeonIds are skipped. copyInfo creates Lock records for copies not seen before.
    /// </summary>
    public bool isChapterUnlock(int groupId)
    {
      ElviTix.TableUtility.DungeonGroup dg = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonGroup>(groupId);
      int[] dungeon = dg.dungeonIds;

      for (int i = 0; i < dungeon.Length; i++)
      {
        if (dungeon[i] == 0) continue;
        DungeonSchedule dungeonSchedule = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), dungeon[i]) as DungeonSchedule;
        if (copyInfo(dungeon[i]).state > 0 && dungeonSchedule.difficulty == difficultyValue) {
          return true;
        }
      }
      return false;
    }

    public CopyInfo curCopyInfo
    {
      get
      {
        return curCopyInfoValue;
      }
    }

    public int latestFBId
    {
        get
        {
            return latestFBIdValue;
        }
    }

    //设置副本状态
    public void setFbState(CopyInfo newCopyInfo)
    {

        // A record with copy id 0 is ignored. Otherwise the stored record, created if missing,
        // takes the new state and nothing is notified.
        if (newCopyInfo.copyId == 0) return;

        CopyInfo copyInfo = this.copyInfo(newCopyInfo.copyId);
        copyInfo.state = newCopyInfo.state;
        return;

    }

    /// <summary>
    /// The array is indexed by copy id. With 100 entries, copy 42 takes states[42], while copy 120
    /// (a row added after the server data) is skipped and keeps its state. Nothing is notified.
    /// </summary>
    public void setFbState(byte[] states)
    {
        int numLength = states.Length;

        foreach (KeyValuePair<int, TableBase> item in TableManager.GetInstance().GetDataPool(typeof(DungeonSchedule)))
        {

            DungeonSchedule dungeon = item.Value as DungeonSchedule;
            //有更新添加的数据忽略处理
            if (dungeon.id >= numLength) continue;
            CopyInfo copyInfo = this.copyInfo(dungeon.id);
            copyInfo.state = states[dungeon.id] ;
        }
        return;
    }

    /// <summary>
    /// Each copy with a nonzero midNum reads its fight count from buffer slot midNum. Copies whose
    /// midNum is 0, or not below numOfBits, are skipped. One UPDATE_CHAPTER goes out after the
    /// whole pass.
    /// </summary>
    public void setFBNum(byte[] copyBuffer)
    {
      BitBuffer buffer = new BitBuffer(copyBuffer,4);

      int num = buffer.numOfBits;

      foreach (KeyValuePair<int, TableBase> item in TableManager.GetInstance().GetDataPool(typeof(DungeonSchedule)))
      {

        DungeonSchedule dungeon = item.Value as DungeonSchedule;
        //有更新添加的数据忽略处理
        if (dungeon.midNum == 0 || dungeon.midNum >= num) continue;
        CopyInfo copyInfo = this.copyInfo(dungeon.id);
        copyInfo.fightNum = (int)buffer.GetValue(dungeon.midNum);
      }

      // notify
      notify(UPDATE_CHAPTER, null);
      return;
    }

    /// <summary>
    /// The argument is looked up as a copy id. Only copies with a nonzero midNum get the increment,
    /// but UPDATE_CHAPTER is sent either way.
    /// </summary>
    public void addFBNum(int chapterId, int randomReward)
    {
      CopyInfo copyInfo = this.copyInfo(chapterId);
      DungeonSchedule dungeon = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), chapterId) as DungeonSchedule;

      if (dungeon.midNum > 0)
      {
        copyInfo.fightNum += randomReward;
      }
      // notify
      notify(UPDATE_CHAPTER, null);
    }

    /// <summary>
    /// Same walk as setFBNum, with each slot stored as the copy's reset count instead of its fight
    /// count.
    /// </summary>
    public void setFBRefreshTimes(byte[] copyBuffer)
    {
      BitBuffer buffer = new BitBuffer(copyBuffer, 4);

      int num = buffer.numOfBits;

      foreach (KeyValuePair<int, TableBase> item in TableManager.GetInstance().GetDataPool(typeof(DungeonSchedule)))
      {

        DungeonSchedule dungeon = item.Value as DungeonSchedule;
        //有更新添加的数据忽略处理
        if (dungeon.midNum == 0 || dungeon.midNum >= num) continue;
        CopyInfo copyInfo = this.copyInfo(dungeon.id);
        copyInfo.refreshTimes = (int)buffer.GetValue(dungeon.midNum);
      }

      // notify
      notify(UPDATE_CHAPTER, null);
      return;

    }
    //增加副本重置次数
    public void addRefreshTimes(int chapterId)
    {
      CopyInfo copyInfo = this.copyInfo(chapterId);
      DungeonSchedule dungeon = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), chapterId) as DungeonSchedule;
      int vipnum = TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().myVipLevel).copyResetNum;
      if (dungeon.midNum > 0 && copyInfo.refreshTimes < vipnum)
      {
        copyInfo.refreshTimes+=1;

      }
      copyInfo.fightNum = 0;
      // notify
      notify(UPDATE_CHAPTER, null);
      notify(UPDATE_GRAVE_Refresh, null);
    }

    //获取剩余刷新的次数
    public int getRefresgRest(int chapterId)
    {
      CopyInfo copyInfo = this.copyInfo(chapterId);
      DungeonSchedule dungeon = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), chapterId) as DungeonSchedule;
      int vipnum = TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().myVipLevel).copyResetNum;
      int result = (dungeon.midNum > 0 ? vipnum - copyInfo.refreshTimes : 1);
      return result;
    }

    //刷新副本需要的钱数
    public int refreshNeedMoney(int chapterId)
    {
      CopyInfo copyInfo = this.copyInfo(chapterId);
      ConstDefinition coef = TableManager.GetInstance().GetData<ConstDefinition>(59);
      int[] mon = GHelper.toIntArray(coef.DCost);
      int size = mon.Length;
      int result = (copyInfo.refreshTimes < mon.Length ? mon[copyInfo.refreshTimes] : mon[size - 1]);
      return result;
    }

    /// <summary>
    /// Sets the copy to Unlock, which replaces any star state it held. If the copy's chapter is
    /// higher than the known maximum and not above the constant 244 cap, the maximum rises and an
    /// UnlockChapter notice is queued. An UnlockFB notice is always queued and the id recorded for
    /// isNewUnlockFb.
    /// </summary>
    public CopyInfo addNewUnlockFb(int chapterId)
    {
      CopyInfo copyInfo = this.copyInfo(chapterId);
      copyInfo.state = (int)FBState.Unlock;
      ElviTix.TableUtility.DungeonSchedule dungeonSchedule = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), chapterId) as DungeonSchedule;
      if (dungeonSchedule.chapterId > maxChapterIdValue && dungeonSchedule.chapterId <= TableManager.GetInstance().GetData<ConstDefinition>(244).intValue)
      {
        maxChapterIdValue = dungeonSchedule.chapterId;
        DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.UnlockChapter, maxChapterIdValue, false);
      }
      newUnlockFbIds.Add(chapterId);
      DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.UnlockFB, chapterId, true);
      
      // Tells the task system the star state went from 0 to the new state.
      TaskDataProvider.Instance.NotifyFBStarChanged(copyInfo.copyId, 0, copyInfo.state);
      return copyInfo;

    }

    //更新可移动到的副本id
    public void updateLatestFBId()
    {
      latestFBIdValue = 0;
      IDictionaryEnumerator enumerator = chapterMap.GetEnumerator();
      while (enumerator.MoveNext())
      {
        List<CopyInfo> chapterInfo = enumerator.Value as List<CopyInfo>;
        for (int i = 0, count = chapterInfo.Count; i < count; i++)
        {
          CopyInfo copyinfo = chapterInfo[i];

          if (copyinfo == null || copyinfo.state < 1) continue;

          DungeonSchedule dung = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), copyinfo.copyId) as DungeonSchedule;
          if (dung.type == 104 || dung.difficulty != difficultyValue || dung.type >= 200) continue;

          if (copyinfo.copyId > latestFBIdValue && dung.difficulty == difficultyValue)
          {
            latestFBIdValue = copyinfo.copyId;
          }
        }       
      }
    }

    /// <summary>
    /// Reports and consumes one pending unlock: a second call for the same id returns false unless
    /// addNewUnlockFb added it again.
    /// </summary>
    public bool isNewUnlockFb(int chapterId)
    {
      for (int i = 0, count = newUnlockFbIds.Count; i < count; i++)
      {
        if (newUnlockFbIds[i] == chapterId)
        {
          newUnlockFbIds.RemoveAt(i);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The getter and setter wrap the plain int in MyInt.
    /// </summary>
    public MyInt curDungeonId
    {
        get
        {
            return (MyInt)curDungeonIdValue;
        }
        set
        {
            curDungeonIdValue = (int)value;
            // The row is loaded before the switch because the default case reads its type and
            // targetId.
            curDungeonValue = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), curDungeonIdValue) as DungeonSchedule;

            // battleTargetId depends on the game state. For 196609 it is the ruins event group's
            // DungeonID entry for the current step, where step is 1-based. For 196610 it is the
            // player's grave field id, when there is one. For 4608 it is the player's guild id.
            switch ((int)GGameLogic.gameState)
            {
                case 196609:
                    if (DataManager.Instance.ruinsMapEvent.ContainsKey(DataManager.ruinsEventId))
                    {
                        RuinsData ruinsData = DataManager.Instance.ruinsMapEvent[DataManager.ruinsEventId];
                        battleTargetId = ruinsData.dungeonGroupConfig.DungeonID[ruinsData.step - 1];
                    }
                    break;
                case 196610:
                    GraveField grave = GraveManager.Instance.selfGraveField;
                    if (grave != null)
                    {
                        battleTargetId = grave.processGrave.fieldId;
                    }
                    break;
                case 4608:
                    battleTargetId = PlayerManager.GetInstance().sociatyId;
                    break;
                default:
                    // In other states, type 301 targets the guild id. Type 601 inside the dream
                    // lab targets half of targetId using integer division, so 11 gives 5. Every
                    // other copy targets its row's targetId.
                    if (curDungeonValue.type == 301)
                    {
                        battleTargetId = PlayerManager.GetInstance().sociatyId;
                    }
                    //梦境研究室
                    else if (curDungeonValue.type == 601 && BiographyManager.GetInstance().isInDreamLab)
                    {
                        battleTargetId = curDungeonValue.targetId / 2;
                    }
                    else
                    {
                        battleTargetId = curDungeonValue.targetId;
                    }
                    break;
            }
        }
    }

    public int selectChapterId
    {
      get
      {
        return selectChapterIdValue;
      }
      set
      {
        selectChapterIdValue = value;
        jumpChapterIdValue = value;
      }
    }

    /// <summary>
    /// Returns the live list for a chapter and creates an empty one on first use, so callers never
    /// get null and their changes are stored.
    /// </summary>
    public List<CopyInfo> chapterInfo(int chapterId)
    {
      List<CopyInfo> dungvos = null;
      if (!chapterMap.ContainsKey(chapterId))
      {
        dungvos = new List<CopyInfo>();
        chapterMap[chapterId] = dungvos;
      }
      else
      {
        dungvos = chapterMap[chapterId];
      }
      return dungvos;
    }

    //获取单个可挑战副本信息
    public CopyInfo copyInfo(int copyId)
    {
      DungeonSchedule ds = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), copyId) as DungeonSchedule;
      List<CopyInfo> dungvos = null;
      if (!chapterMap.ContainsKey(ds.chapterId))
      {
        dungvos = new List<CopyInfo>();
        chapterMap[ds.chapterId] = dungvos;
      }
      else
      {
        dungvos = chapterMap[ds.chapterId];
        for (int i = 0; i < dungvos.Count; i++)
        {
          if (dungvos[i].copyId == copyId)
          {
            return dungvos[i];
          }
        }
      }
      //没找到对应的dungVO
      CopyInfo dungvo = new CopyInfo();
      dungvo.copyId = copyId;
      dungvo.state = (int)FBState.Lock;
      dungvo.fightNum = 0;
      dungvos.Add(dungvo);
      return dungvo;
    }

    //更新章节
    public void updateFBInfo(int difficulty = 0)
    {
      maxChapterIdValue = 0;
      maxEliteChapterId = 0;
      maxUnlockDungeonIdValue = 0;
      DungeonSchedule ds = null;
      foreach (KeyValuePair<int, TableBase> item in TableManager.GetInstance().GetDataPool(typeof(DungeonGroup)))
      {
        DungeonGroup dung = item.Value as DungeonGroup;
        int[] dungeons = dung.dungeonIds;
        for (int i = 0; i < dungeons.Length; i++)
        {
          if (dungeons[i] == 0) continue;
          ds = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), dungeons[i]) as DungeonSchedule;
          if (difficulty == 0)
          {
            if (ds == null) continue;
          }
          else if (ds.difficulty != difficulty) continue;
          
          
          if (copyInfo(dungeons[i]).state > 0 && dung.id <= TableManager.GetInstance().GetData<ConstDefinition>(244).intValue)
          {
            if (dungeons[i] > maxUnlockDungeonIdValue && ds.difficulty == 1)
            {
              maxUnlockDungeonIdValue = dungeons[i];
              maxChapterIdValue = dung.id;
            }
            else if (dungeons[i] > maxUnlockDungeonIdValue && ds.difficulty == 2) {
              maxEliteChapterId = dung.id;
            }
          }

        }
      }
    }

    public int maxChapterId
    {
      get
      {
        return maxChapterIdValue;
      }
    }

    public int maxChaperId(FBType type)
    {
      return maxChaperId((int)type);
    }

    /// <summary>
    /// Recomputes all three maxima on every call. A call with 2 skips difficulty-1 rows, which
    /// leaves maxChapterId and maxUnlockDungeonId at 0 until the next recompute.
    /// </summary>
    public int maxChaperId(int difficulty)
    {
      updateFBInfo(difficulty);
      if (difficulty == 2)
      {
        return maxEliteChapterId;
      }
      else
      {
        return maxChapterIdValue;
      

      }
    }

    //解锁的最高副本id
    public int maxUnlockDungeonId
    {
      get
      {
        return maxUnlockDungeonIdValue;
      }
    }

    public int battleId
    {
        get
        {
            return battleIdValue;
        }
        set
        {
            battleIdValue = value;
        }
    }

    public int jumpChapterId
    {
      get
      {
        return jumpChapterIdValue;
      }
      set
      {
        jumpChapterIdValue = value;
      }
    }

    public int jumpDifficulty
    {
      get
      {
        return jumpDifficultyValue;
      }
      set
      {
        jumpDifficultyValue = value;
      }
    }

    /// <summary>
    /// Setting the wave number sends UPDATE_NEW_STAR, even when the value is unchanged.
    /// </summary>
    public int waveNum
    {
      get
      {
        return waveNumValue;
      }
      set
      {
        waveNumValue = value;

        notify(UPDATE_NEW_STAR, null);
      }
    }

    public long fightTime
    {
      get
      {
        return fightTimeValue;
      }
      // Like waveNum, each write sends UPDATE_NEW_STAR.
      set
      {
        fightTimeValue = value;

        notify(UPDATE_NEW_STAR, null);
      }
    }

    public bool isChangeDungeonCallNPC
    {
      get
      {
        return changeDungeonCallNPC;
      }
      set
      {
        changeDungeonCallNPC = value;
      }
    }

    public bool isSpecialFight
    {
      get
      {
        return specialFight;
      }
      set
      {
        specialFight = value;
      }
    }

    public long graveCopyState
    {
      get
      {
        return graveCopyStateValue;
      }
      // Each write sends UPDATE_GRAVE_COPY_STATE.
      set
      {
        graveCopyStateValue = value;
        notify(UPDATE_GRAVE_COPY_STATE, null);
      }
    }

    public bool isNpcFight
    {
      get
      {
        return npcFight;
      }
      set
      {
        npcFight = value;
      }
    }

    public ElviTix.TableUtility.DungeonSchedule curDungeon
    {
      get
      {
        return curDungeonValue;
      }
    }

    public int difficulty
    {
        get
        {
            return difficultyValue;
        }

        // Also sets jumpDifficulty. The value filters isChapterUnlock and updateLatestFBId, so
        // those results change when it is written.
        set
        {
            difficultyValue = value;
            jumpDifficultyValue = value;
        }
    }

    /// <summary>
    /// Set to false by clear.
    /// </summary>
    public bool isBattleOver
    {
      get
      {
        return battleOver;
      }
      set
      {
        battleOver = value;
      }
    }
}
