/*
 * Keeps the client-side list of ghost companions, one Ghost per row of the TableSpritePet table,
 * and runs their daily decay and production checks. init builds the list. onLogin requests a sync
 * for refresh hours passed since lastSyncTime and registers daily timer affairs. onLogout removes
 * those affairs and empties the list, so init has to run again before the list is used after a
 * logout. Each Ghost raises change events from its setters; when the argument is the ghost itself
 * and it is in this list, GhostData.notify passes the event on to onDataChanged and every delegate
 * in listenerSet.
 */
using ElviTix.TableUtility;
using System;
using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using com.elvitix.mo.message;

public class GhostData : IData
{
    /// <summary>
    /// Created by init and set to null by onLogout; CheckIsDone tests it for null, so a production
    /// timer that fires after logout sends nothing.
    /// </summary>
    public CallbackToolkit callbacks;
    public CallbackToolkit dataEventManager { get { return callbacks; } }
    /// <summary>
    /// onLogin sends a sync request for each of today's refresh hours that falls between this time
    /// and now.
    /// </summary>
    public DateTime lastSyncTime;
    /// <summary>
    /// Reads and writes the inherited onDataChanged delegate under another name.
    /// </summary>
    public OnDataChanged dataChanged { get { return onDataChanged; } set { onDataChanged = value; } }
    private List<Ghost> ghostDataList = new List<Ghost>();
    /// <summary>
    /// Extra change listeners that notify calls after onDataChanged; the listeners and
    /// mOnGhostChanged properties both return this same set, and onLogout clears it.
    /// </summary>
    private HashSet<IData.OnDataChanged> listenerSet = new HashSet<IData.OnDataChanged>();

    /// <summary>
    /// Returns null rather than throwing for an index outside the list.
    /// </summary>
    public Ghost getByIdx(int idx) {
        if (idx < 0 || idx >= ghostDataList.Count)
            return null;

        return ghostDataList[idx];
    }

    public Ghost getById(int id) {
        // List.Find returns the first ghost with a matching id, or null when none matches.
        return ghostDataList.Find(delegate(Ghost ghost)
        {
            return ghost.id == id;
        });
    }

    public void FindGhosts(ICollection<Ghost> result, IFilter<Ghost> filter) {
        if (result == null)
            return;

        // Walks from the end, so result receives matching ghosts in reverse list order; a null
        // filter accepts every ghost.
        for (int i = ghostDataList.Count - 1; i >= 0; i--)
        {
            Ghost ghost = ghostDataList[i];
            if (filter == null || filter.FilterTarget(ghost))
                result.Add(ghost);
        }
    }

    public override void init() {
        // Adds one Ghost per row, in the order the pool dictionary enumerates; each Ghost
        // constructor loads its own table rows.
        Dictionary<int, TableBase> pool = TableManager.GetInstance().GetDataPool(typeof(TableSpritePet));
        foreach (KeyValuePair<int, TableBase> pair in pool)
        {
            TableSpritePet pet = pair.Value as TableSpritePet;
            ghostDataList.Add(new Ghost(pet.id));
        }
        callbacks = new CallbackToolkit();
    }

    public override void onLogin() {
        // The ConstDefinition entry holds a list of hours parsed into ints; onLogout reads the
        // same entry to build the same affair names, so both must see the same count.
        int[] hours = GHelper.toIntArray(TableManager.GetInstance().GetData<ConstDefinition>(184).strValue);
        DateTime now = MoDateUtil.Now;
        for (int i = 0; i < hours.Length; i++)
        {
            // Each refresh point is today's midnight plus the hour. With hours 8 and 20,
            // lastSyncTime at 07:00 and now at 21:00, both points fall in range and two sync
            // requests are sent.
            DateTime refreshPoint = MoDateUtil.Now.Date.AddHours(hours[i]);
            // The function flag is checked for each hour; without it no request goes out, though
            // the affairs below are still registered.
            if (refreshPoint >= lastSyncTime && refreshPoint <= now && PlayerManager.GetInstance().HasAnyFunc(2097152u))
            {
                CSSpriteSync packet = PacketDistributed.CreatePacket(MessageID.CSSpriteSync) as CSSpriteSync;
                MainToolkit.network.Request(packet, MessageID.SCSpriteSync, new MainToolkit.RecieveNetMsgBrodcast[0]);
            }
        }
        for (int i = 0; i < hours.Length; i++)
        {
            // Affair names carry the hour index, giving three daily affairs per hour; onLogout
            // unregisters exactly these names.
            TimeManager.Instance.RegistAffairs("GhostHungry" + i, new TimeManager.TimeAffairs(onGhostHungry), TimeCycle.day, hours[i], true);
            TimeManager.Instance.RegistAffairs("GhostHappy" + i, new TimeManager.TimeAffairs(onGhostHappy), TimeCycle.day, hours[i], true);
            TimeManager.Instance.RegistAffairs("GhostTeaseHappy" + i, new TimeManager.TimeAffairs(onGhostTeaseHappy), TimeCycle.day, hours[i], true);
        }
    }

    public override void onLogout() {
        listenerSet.Clear();
        int[] hours = GHelper.toIntArray(TableManager.GetInstance().GetData<ConstDefinition>(184).strValue);
        for (int i = 0; i < hours.Length; i++)
        {
            TimeManager.Instance.UnRegistAffairs("GhostHungry" + i);
            TimeManager.Instance.UnRegistAffairs("GhostHappy" + i);
            TimeManager.Instance.UnRegistAffairs("GhostTeaseHappy" + i);
        }
        // Only production timers of unlocked ghosts are removed; the loop stops at the first
        // locked ghost, so ghosts after it are not visited.
        for (int i = 0, len = ghostDataList.Count; i < len; i++)
        {
            Ghost ghost = ghostDataList[i];
            if (!ghost.isUnlock)
                break;
            TimeManager.Instance.UnRegistAffairs("CheckIsDone" + ghost.id);
        }
        // After this the list is empty and lookups return null until init fills it again.
        ghostDataList.Clear();
        callbacks = null;
    }

    private void onGhostHungry() {
        // Called by the daily affair; like the other daily handlers, it stops at the first locked
        // ghost.
        for (int i = 0, len = ghostDataList.Count; i < len; i++)
        {
            Ghost ghost = ghostDataList[i];
            if (!ghost.isUnlock)
                break;
            // Turns event sending back on before the setter runs, so the change below is notified.
            ghost.isNotifyMsg = true;
            int hungry = ghost.Hungry;
            if (hungry == 0)
                continue;
            // Hunger drops by maxCapacity and is clamped at zero: 30 with a maxCapacity of 50
            // gives -20, stored as 0. A ghost already at 0 is skipped and raises no event.
            hungry -= ghost.maxCapacity;
            ghost.Hungry = hungry >= 0 ? hungry : 0;
        }
    }

    private void onGhostHappy() {
        for (int i = 0, len = ghostDataList.Count; i < len; i++)
        {
            Ghost ghost = ghostDataList[i];
            if (!ghost.isUnlock)
                break;
            ghost.isNotifyMsg = true;
            int happy = ghost.HappyValue;
            if (happy == 0)
                continue;
            // Happiness drops by happinessRateBrokenDef and is clamped at zero in the same way.
            happy -= ghost.happinessRateBrokenDef;
            ghost.HappyValue = happy >= 0 ? happy : 0;
        }
    }

    private void onGhostTeaseHappy() {
        for (int i = 0, len = ghostDataList.Count; i < len; i++)
        {
            Ghost ghost = ghostDataList[i];
            if (!ghost.isUnlock)
                break;
            ghost.isNotifyMsg = true;
            // currentUpgradeTimes_ has a plain setter, so resetting it raises no event.
            if (ghost.currentUpgradeTimes_ == 0)
                continue;
            ghost.currentUpgradeTimes_ = 0;
        }
    }

    public void SetCheckIsDone(Ghost ghost) {
        // Locked ghosts and ghosts with no production end time get no timer.
        if (!ghost.isUnlock || ghost.produceEndTime_ == 0)
            return;

        // The difference is divided by 1000 to give seconds: an end of 120000 with a current time
        // of 60000 gives 60. A negative delay means production has already ended, and nothing is
        // registered.
        float delay = (ghost.produceEndTime_ - DataManager.Instance.userData.time) / 1000f;
        if (delay >= 0f)
        {
            // The affair is keyed by ghost id, matching the name onLogout removes; five seconds
            // are added to the computed delay.
            TimeManager.Instance.RegistAffairs("CheckIsDone" + ghost.id, new TimeManager.TimeAffairs(CheckIsDone), TimeManager.TimeType.real_time, delay + 5f, 5f, 1, true);
        }
    }

    public void CheckIsDone() {
        // Sends event 2048 with this GhostData as the only argument.
        if (callbacks != null)
            callbacks.NotifyEvent(2048, null, new object[] { this });
    }

    /// <summary>
    /// True only when the function flag is held and the ghost at index is unlocked, has an end
    /// time, and that time has been reached.
    /// </summary>
    public bool IsHaveDone(int index) {
        if (!PlayerManager.GetInstance().HasAnyFunc(2097152u))
            return false;
        if (index >= ghostDataList.Count)
            return false;

        Ghost ghost = ghostDataList[index];
        if (!ghost.isUnlock || ghost.produceEndTime_ == 0)
            return false;

        return ghost.produceEndTime_ <= DataManager.Instance.userData.time;
    }

    public bool IsHaveProduceTimes(int index) {
        if (!PlayerManager.GetInstance().HasAnyFunc(2097152u))
            return false;
        if (index >= ghostDataList.Count)
            return false;

        Ghost ghost = ghostDataList[index];
        if (!ghost.isUnlock)
            return false;

        // Every condition must hold: the production count is under the table's produceTimes, the
        // sprite function is open, no production is running, and the player rank is above needRank
        // of the level-up row. That row's key is id * 1000 + Level, so ghost 3 at level 12 reads
        // row 3012.
        return ghost.curProduceTimes_ < TableManager.GetInstance().GetData<TableSpritePet>(ghost.id).produceTimes
            && GhostWindow.SpriteFunctionIsOpen()
            && ghost.produceEndTime_ == 0
            && (int)PlayerManager.GetInstance().nRank > TableManager.GetInstance().GetData<SpritePetLevelUp>(ghost.id * 1000 + ghost.Level).needRank;
    }

    public HashSet<IData.OnDataChanged> listeners {
        get { return listenerSet; }
    }
    public HashSet<IData.OnDataChanged> mOnGhostChanged { get { return listenerSet; } }

    /// <summary>
    /// The base call reaches onDataChanged first; then each delegate in listenerSet gets the same
    /// event id and argument.
    /// </summary>
    public override void notify(int eventId, object arg = null)
    {
        base.notify(eventId, arg);
        if (listeners != null)
        {
            foreach (IData.OnDataChanged listener in listeners)
            {
                listener(eventId, arg);
            }
        }
    }

    /// <summary>
    /// One product entry; mId and mdbid both return id.
    /// </summary>
    public class Product {
        public int id;
        public int count;
        public int mId { get { return id; } }
        public int mCount { get { return count; } }
        public int mdbid { get { return id; } }
        public Product(int id, int count) {
            this.id = id;
            this.count = count;
        }
    }

    /// <summary>
    /// Holds one companion's state, built from its TableSpritePet row and ConstDefinition defaults.
    /// Most event-raising setters send only while isNotifyMsg is true, and their event ids match
    /// DataEvent. Many properties below are other names that read or write the same backing field.
    /// </summary>
    public class Ghost : IData {
        public enum State {
            Idel,               //没有产出
            Producing,          //正在产出
            ProduceFinish,      //产出完成
            Uplock,             //未解锁
        };

        public const int ATTR_TYPE_CAPACITY = 0;
        //! notify 的事件号
        public enum DataEvent {
            ALL_CHANGED = 0,
            UNLOCK_CHANGED = 1,
            STATE_CHANGED = 2,
            EXP_CHANGED = 3,
            HAPPY_CHANGED = 4,
            HUNGRY_CHANGED = 5,
            PRODUCTS_CHANGED = 6,
            LV_CHANGED = 7,
        };
        public const int ATTR_TYPE_DIRECTION = 1;
        public const int ATTR_TYPE_UPGRADE_TIMES = 2;
        public const int ATTR_TYPE_CURRENT_UPGRADE_TIMES = 3;
        public const int ATTR_TYPE_PRODUCE_TIME = 4;
        public const int ATTR_TYPE_QUIC_MAX = 5;
        public const int ATTR_TYPE_ALY_MAX = 6;
        public const int ATTR_TYPE_HAP_RATE_BROKEN = 7;

        public List<Product> products = new List<Product>();
        private bool unlock;
        public int level;//等级;
        private int upgradeTimes;//升级次数
        public int quality;//品质;
        private int happyValue;
        private int upLimtTime;
        public int hungry;//饱食度
        private int lvUpQuicFront;
        private byte[] skill;//开启技能
        private State m_state;//状态
        /// <summary>
        /// Goes through state_, so setting it raises event 2 while notifying.
        /// </summary>
        public State state { get { return state_; } set { state_ = value; } }
        private bool isIgnoreOnProduceFinish;
        private int currentUpgradeTimes;
        private int curProduceTimes;
        public long produceEndTime;
        private float happiness;

        private TableSpritePet tableSpritePet;
        private HeroModel heroModel;
        private List<SpritePetSkill> skillsList;
        public long refreshTime;
        public int saveExitTaskId;
        public int saveExitTaskCount;
        public int nextTaskId;
        public bool isNotifyMsg = true;
        public List<Product> mProducts { get { return products; } }

        //! 服务器同步的数值
        public int exp { get; set; }
        public int mExp { get { return exp; } }
        /// <summary>
        /// Reads gainExp from the level-up row keyed id * 1000 + level.
        /// </summary>
        public int mFoodExp { get { return TableManager.GetInstance().GetData<SpritePetLevelUp>(id * 1000 + level).gainExp; } }
        public int star;
        public int produceType;
        public int levelUpCount;
        /// <summary>
        /// Another name for produceEndTime_.
        /// </summary>
        public long cultivate { get { return produceEndTime_; } set { produceEndTime_ = value; } }
        public int answer;
        /// <summary>
        /// Another name for curProduceTimes_.
        /// </summary>
        public int autoSell { get { return curProduceTimes_; } set { curProduceTimes_ = value; } }
        public bool isChanged;
        public bool isSynced;
        public bool m_nRedPointEnable;

        public Ghost(int id) {
            this.id = id;
            this.tableSpritePet = TableManager.GetInstance().GetData<TableSpritePet>(id);

            heroModel = TableManager.GetInstance().GetData<HeroModel>(this.tableSpritePet.heroID);
            m_state = State.Idel;
            this.level = 1;
            this.upgradeTimes = 0;
            // Each default comes from its own ConstDefinition entry; skill effects applied later
            // by enableSkill add to or subtract from these values.
            this.quality = TableManager.GetInstance().GetData<ConstDefinition>(208).value;
			this.maxCapacity = TableManager.GetInstance().GetData<ConstDefinition>(185).value;
            this.happinessRateBrokenDef = TableManager.GetInstance().GetData<ConstDefinition>(189).value;
            this.upLimtTime = TableManager.GetInstance().GetData<ConstDefinition>(196).value;
            this.lvUpQuicFront = TableManager.GetInstance().GetData<ConstDefinition>(195).value;
            this.refineQuicDef = TableManager.GetInstance().GetData<ConstDefinition>(187).value;
            this.lvUpAlyFrontDef = TableManager.GetInstance().GetData<ConstDefinition>(220).value;
            this.lvUpAlyBackDef = TableManager.GetInstance().GetData<ConstDefinition>(197).value;
            this.currentUpgradeTimes = 0;
            this.lvUpQuicBackDef = TableManager.GetInstance().GetData<ConstDefinition>(186).value;
            // The slot count is one more than an integer division: if the first value were 10 and
            // the second 4, the array would hold 3 slots. setSkill rejects positions beyond this
            // length.
            this.skill = new byte[MainToolkit.ConstInteger(3) / TableManager.GetInstance().GetData<ConstDefinition>(190).value + 1];
            this.products = new List<GhostData.Product>();
            this.isIgnoreOnProduceFinish = false;
            this.produceEndTime = 0;
            this.curProduceTimes = 0;
            this.skillsList = new List<SpritePetSkill>();
        }

		public override void notify (int eventId, object arg = null)
		{
			base.notify(eventId, arg);
			// Forwards only events whose argument is this same instance, and only while the ghost
			// is in the shared list; state_ passes the new State value, so state changes stay on
			// this ghost's own onDataChanged.
			if(arg == this && DataManager.Instance.m_GhostData.ghostDataList.Contains(this)){
				DataManager.Instance.m_GhostData.notify(eventId, arg);
			}
		}

        public bool isUnlock {
            get { return unlock; }
            set { unlock = value; }
        }
        public bool isUnlocked { get { return isUnlock; } set { isUnlock = value; } }
        public bool mUnlocked { get { return isUnlock; } }
        public bool m_hasOpened { get { return isUnlock; } }
        // GhostAI and GhostWindow read the companion under these names: summoned, satiety and
        // happiness bars; rage, hp and the current work time are kept here.
        public bool isNew { get { return isUnlock; } }
        public int starvingPoint { get { return Hungry; } }
        public int starvingMax { get { return mMaxHungryValue; } }
        public int lazyPoint { get { return HappyValue; } }
        public int lazyMax { get { return mMaxHappyValue; } }
        public bool isRageState;
        public int hp;
        public int maxHP;
        public float mProduceTime;

        public int id { get; private set; }
        public int baseId { get { return id; } }
        public int mGhostId { get { return id; } }
        public int typeId { get { return id; } }
        public int mModelId { get { return id; } }

        /// <summary>
        /// Raises event 7 (LV_CHANGED); the level-up table rows are keyed by this value.
        /// </summary>
        public int Level {
            get { return level; }
            set
            {
                level = value;
				if(isNotifyMsg){
                	notify(7, this);
				}
            }
        }
        public int mLevel { get { return Level; } }
        public int lv { get { return Level; } }

        /// <summary>
        /// Raises event 3, the EXP_CHANGED id.
        /// </summary>
        public int upgradeTimes_ {
            get { return upgradeTimes; }
            set
            {
                upgradeTimes = value;
				if(isNotifyMsg){
                	notify(3, this);
				}
            }
        }

        public int quality_ {
            get { return quality; }
            set { quality = value; }
        }

        public int HappyValue {
            get { return happyValue; }
            set
            {
                happyValue = value;
				if(isNotifyMsg){
                	notify(4, this);
				}
            }
        }
        public int mHappyValue { get { return HappyValue; } }
        public int happy { get { return HappyValue; } set { HappyValue = value; } }

        public int happinessRateBrokenDef { get; set; }

        public int refineQuicDef { get; set; }

        public int lvUpAlyFrontDef { get; set; }

        /// <summary>
        /// Also raises the happiness event 4; mMaxHappyValue and lazyMax read this value as the
        /// happiness cap, and skill type 5 changes it.
        /// </summary>
        public int upLimtTimeDef {
            get { return upLimtTime; }
            set
            {
                upLimtTime = value;
				if(isNotifyMsg){
                	notify(4, this);
				}
            }
        }
        public int mMaxHappyValue { get { return upLimtTimeDef; } }

        public int Hungry {
            get { return hungry; }
            set
            {
                hungry = value;
				if(isNotifyMsg){
                	notify(5, this);
				}
            }
        }
        public int mHungryValue { get { return Hungry; } }

        public int maxCapacity { get; set; }

        public int lvUpAlyBackDef { get; set; }

        /// <summary>
        /// Raises the hunger event 5; mMaxHungryValue and starvingMax read this value as the hunger
        /// cap.
        /// </summary>
        public int lvUpQuicFrontDef {
            get { return lvUpQuicFront; }
            set
            {
                lvUpQuicFront = value;
				if(isNotifyMsg){
                	notify(5, this);
				}
            }
        }
        public int mMaxHungryValue { get { return lvUpQuicFrontDef; } }

        public byte[] skillArray {
            get { return skill; }
            set { skill = value; }
        }
        public byte[] mSkill { get { return skillArray; } }
        public byte[] mSkills { get { return skillArray; } }
        public byte[] skills { get { return skillArray; } set { skillArray = value; } }

        /// <summary>
        /// Unlike the other setters, this one sends the new State value as the event argument
        /// rather than this ghost.
        /// </summary>
        public State state_ {
            get { return m_state; }
            set
            {
                m_state = value;
				if(isNotifyMsg){
                	notify(2, value);
				}
            }
        }
        public State mState { get { return state_; } set { state_ = value; } }
        public State status { get { return state_; } set { state_ = value; } }

        public bool isIgnoreOnProduceFinish_ {
            get { return isIgnoreOnProduceFinish; }
            set { isIgnoreOnProduceFinish = value; }
        }

        /// <summary>
        /// Plain setter with no event; the daily tease handler resets it to zero.
        /// </summary>
        public int currentUpgradeTimes_ {
            get { return currentUpgradeTimes; }
            set { currentUpgradeTimes = value; }
        }

        public int lvUpQuicBackDef { get; set; }

        public int curProduceTimes_ {
            get { return curProduceTimes; }
            set { curProduceTimes = value; }
        }
        public int mProduceCount { get { return curProduceTimes_; } }
        public int produceCount { get { return curProduceTimes_; } set { curProduceTimes_ = value; } }

        public long produceEndTime_ {
            get { return produceEndTime; }
            set { produceEndTime = value; }
        }
        public long mWorkEndTime { get { return produceEndTime_; } }

        public float happiness_ {
            get { return happiness; }
            set { happiness = value; }
        }

        public TableSpritePet tableSpritePet_ { get { return tableSpritePet; } }
        public HeroModel heroModel_ { get { return heroModel; } }
        public TableSpritePet mSpritePet { get { return tableSpritePet; } }
        public TableSpritePet mResetCost { get { return tableSpritePet; } }
        public TableSpritePet SpriteStaticData { get { return tableSpritePet; } }
        public HeroModel mModel { get { return heroModel; } }
        public OnDataChanged dataChanged { get { return onDataChanged; } set { onDataChanged = value; } }

        /// <summary>
        /// Returns null for a position outside the list of set skills.
        /// </summary>
        public SpritePetSkill getSkill(int pos) {
            if (pos < 0 || pos >= skillsList.Count)
                return null;

            return skillsList[pos];
        }

        /// <summary>
        /// pos is checked against the length of the skill byte array, not against the skill list.
        /// </summary>
        public void setSkill (int pos, int id) {
            if (pos < 0 || pos >= skillArray.Length)
                return;

	        // The previous skill's effect is undone before the slot is overwritten, so values
	        // changed by enableSkill return to their base. When the slot holds no skill, one entry
	        // is appended before the slot at pos is assigned.
	        if (pos < skillsList.Count && skillsList[pos] != null) {
	            //从产出物中移除上一个技能的加成
	            enableSkill (skillsList[pos].id, false);
	        } else {
                skillsList.Add (TableManager.GetInstance ().GetData<SpritePetSkill> (id));
			}

            // A skill id with no table row leaves the slot null; then no effect is applied and no
            // event is sent.
            skillsList[pos] = TableManager.GetInstance().GetData<SpritePetSkill>(id);
            if (skillsList[pos] != null) {
	            enableSkill (skillsList [pos].id, true);
    	        this.refreshTime = DataManager.Instance.userData.time;
                // Raises event 6 (PRODUCTS_CHANGED) with this ghost, which also reaches GhostData
                // listeners.
                notify(6, this);
            }
        }

        /// <summary>
        /// Writes the flag on the given ghost but raises event 1 from this instance with this as
        /// argument, without checking isNotifyMsg.
        /// </summary>
        public void setUnlock(Ghost ghost, bool unlocked)
        {
            ghost.isUnlock = unlocked;
            notify(1, this);
        }

        /// <summary>
        /// Rebuilds the product list from the level-up row for the ghost's current level; the first
        /// zero item id ends the list, and counts are paired with items by index.
        /// </summary>
        public void setProducts(Ghost ghost){
            ghost.products.Clear();
            int[] items = TableManager.GetInstance().GetData<SpritePetLevelUp>(ghost.id * 1000 + ghost.level).items;
            int[] itemsCounts = new int[items.Length];
            for (int i = 0, len = items.Length; i < len; i++)
            {
                if (items[i] == 0)
                    break;
                itemsCounts[i] = TableManager.GetInstance().GetData<SpritePetLevelUp>(ghost.id * 1000 + ghost.level).itemsCounts[i];
                ghost.products.Add(new Product(items[i], itemsCounts[i]));
            }
        }

        // 按当前等级刷新产出物数量
        public void UpdateProducts(Ghost ghost)
        {
            int[] items = TableManager.GetInstance().GetData<SpritePetLevelUp>(ghost.id * 1000 + ghost.level).items;
            
            // Changes only the counts of products already present; a product absent from the row,
            // such as a skill's extra output, keeps its count. If an id repeats in the row, the
            // last match wins.
            for(int i=0; i<ghost.products.Count; i++)
            {
                for(int j=0; j<items.Length; j++)
                {
                    if(ghost.products[i].id == items[j])
                    {
                        ghost.products[i].count = TableManager.GetInstance().GetData<SpritePetLevelUp>(ghost.id * 1000 + ghost.level).itemsCounts[j];
                    }
                }
            }
        }
        
        // 设置符鬼奖励
        public void setProducts(Ghost ghost, List<TaskReward> rewards){
            ghost.products.Clear();

            for (int i = 0; i < rewards.Count; i++) 
            {
	            // An entry with id 0 is skipped unless it is coin or diamond, which are stored
	            // under fixed product ids; any other entry keeps its own id and count.
	            if (((rewards[i].id == 0) && (rewards[i].attType != PlayerAttType.player_coin)) && ((rewards[i].id == 0) && (rewards[i].attType != PlayerAttType.player_diamond))) 
                {
                    continue;
                }
                else if (rewards[i].attType == PlayerAttType.player_coin)
                {
                    ghost.products.Add(new Product(611, rewards[i].count));
                }
                else if (rewards[i].attType == PlayerAttType.player_diamond)
                {
                    ghost.products.Add(new Product(613, rewards[i].count));
                }
                else
                {
                    ghost.products.Add(new Product(rewards[i].id, rewards[i].count));
                }
            }
        }
       
        /// <summary>
        /// Applies a skill's effect when enable is true and undoes it when false; types without a
        /// case change nothing.
        /// </summary>
        private void enableSkill(int id, bool enable) {

	        SpritePetSkill skill = TableManager.GetInstance ().GetData<SpritePetSkill> (id);
	        if (skill == null) {
	            return;
	        }

            // Only type 1 or 2 skills set or clear the flag.
            switch (skill.skillType) {
                case 1:
                    isIgnoreOnProduceFinish = enable;
                    break;
                case 2:
                    isIgnoreOnProduceFinish = enable;
                    break;
                case 3:
                    // Type 3 adds an extra product for each nonzero id in addNum, each with addVal
                    // as its count, and removes them again on disable.
                    for (int i = 0; i < skill.addNum.Length; i++)
                    {
                        if (skill.addNum[i] != 0)
                        {
                            Product p = products.Find(delegate(Product pp)
                            {
                                return pp.id == skill.addNum[i];
                            });
                            if (p == null)
                            {
                                if (enable)
                                    products.Add(new Product(skill.addNum[i], skill.addVal));
                            }
                            else
                            {
                                if (enable)
                                {
                                    // Enabling when the product already exists logs an error and
                                    // returns, so later ids in addNum are not processed.
                                    LogManager.GetInstance().LogError(string.Format("----------符鬼技能额外产出配置id有误，错误id={0},{1}号符鬼的{2}号技能造成", p.id, this.id, id), LogManager.ModuleFilter.Default);
                                    return;
                                }
                                else
                                    products.Remove(p);
                            }

                        }
                    }
                    break;
                case 5:
                    // Additive types add addVal on enable and subtract it on disable, so enable
                    // followed by disable restores the value if addVal is unchanged; upLimtTimeDef
                    // also raises an event through its setter.
                    this.upLimtTimeDef += (enable ? skill.addVal : -skill.addVal);
                    break;
                case 6:
                    this.refineQuicDef += (enable ? skill.addVal : -skill.addVal);
                    break;
                case 7:
                    this.lvUpAlyFrontDef += (enable ? skill.addVal : -skill.addVal);
                    break;
                case 8:
                    // Types 8 and 16 run the other way: enabling subtracts addVal.
                    this.happinessRateBrokenDef += (enable ? -skill.addVal : skill.addVal);
                    break;
                case 10:
                    this.maxCapacity += (enable ? skill.addVal : -skill.addVal);
                    break;
                case 15:
                    this.quality_ += (enable ? skill.addVal : -skill.addVal);
                    break;
                case 16:
                    this.lvUpAlyBackDef += (enable ? -skill.addVal : skill.addVal);
                    break;
                case 18:
                    this.lvUpQuicBackDef += (enable ? skill.addVal : -skill.addVal);
                    break;
            }
        }

        public int CountGreaterCurSkillLv(int skillLv)
        {
            int count = 0;
            for (int i = 0; i < this.skillsList.Count; i++)
            {
                // Uses >=, so skills exactly at skillLv are counted; null slots are skipped.
                if (this.skillsList[i] != null && this.skillsList[i].skillLevel >= skillLv)
                    count++;
            }
            return count;
        }

        //符鬼等级是否已和玩家等级持平
        public bool IsEqualToPlayerLv()
        {
            bool isEqual = false;
            int playerLv = (int)PlayerManager.GetInstance().nLevel;
            int maxLv = TableManager.GetInstance().GetData<SpritePetLevelUp>(id * 1000 + level).lvReal;
            // True only when level has reached the player's level and upgradeTimes_ has reached
            // lvReal of the current level-up row.
            if(level >= playerLv && upgradeTimes_ >= maxLv)
            {
                isEqual = true;
            }
            return isEqual;
        }
    }
}
