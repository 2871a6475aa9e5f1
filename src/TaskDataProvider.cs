/*
 * Holds the named variables that task expressions read, keeps them current from server packets,
 * game-manager events and local fight counters, and tells registered listeners when they change. A
 * variable name is split at its first underscore: the part before it picks a TaskData from the
 * built-in table or, failing that, from the custom pool, and the rest, if it parses as an integer,
 * is passed on as an index. Listeners sit in an all-names list and in per-name lists. The
 * TriggerData methods put new values in place only while listeners run, then restore the old ones.
 * Init fills the table and subscribes to the managers, so none of those manager events reach the
 * provider until it has run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ElviTix;
using ElviTix.Common;
using ElviTix.TableUtility;
using ElviTix.CommonUtils;
using com.alnodex.advance;
using com.elvitix.connect;
using com.elvitix.core.df;
using com.elvitix.core.expression;
using com.elvitix.mo.message;
using expression;
using expression.fundation;
using expression.fundation.tools;
using expression.fundation.advance;
using com.elvitix.core.expression;
using com.elvitix.core;
using ElviTix.Manager;
using ElviTix.Chat;
using ElviTix.Sociaty;

public class TaskDataProvider : ExpressionBuilder.IVariablePool, ReferencePool
{
    public const int FB_STAR = 15;

    /// <summary>
    /// Expression builder created on first access to Context; it stays null until then.
    /// </summary>
    private ExpressionBuilder mPool;

    /// <summary>
    /// Date and time patterns in .NET custom format syntax: a full timestamp, a date only, a time
    /// with seconds, and hours with minutes.
    /// </summary>
    public const string DefaultTime = "yyyy-MM-dd HH:mm:ss";

    public const string DefaultDate = "yyyy-MM-dd";

    public const string DefaultAfternoon = "HH:mm:ss";

    public const string DefaultHour = "HH:mm";

    //[constKey][name]value
    private Dictionary<string, TaskData> mDataIndex = new Dictionary<string, TaskData>();

    /// <summary>
    /// Custom variables added at run time through DeclareCustom. Lookups reach this pool only when
    /// the base name is absent from the built-in table, so a built-in name takes precedence over a
    /// custom one with the same name.
    /// </summary>
    private Dictionary<string, TaskData> mPoolIndex = new Dictionary<string, TaskData>();

    public delegate void DataChangeNotify(String dataname, System.Object last, System.Object cur);
    /// <summary>
    /// Listeners called for every variable name. AddDataChangeCallback keeps each delegate here at
    /// most once, and a listener that throws during a notification is dropped for good.
    /// </summary>
    List<DataChangeNotify> mAllCallback = new List<DataChangeNotify>();
    /// <summary>
    /// Listeners keyed by variable name. RemoveDataChangeCallback and OnDataChanged delete a key
    /// once its list becomes empty.
    /// </summary>
    Dictionary<string, List<DataChangeNotify>> mNamedCallback = new Dictionary<string, List<DataChangeNotify>>();

    /// <summary>
    /// Fight-time increments not yet applied, keyed by full name such as HS_8. FightDatas adds them
    /// to the stored values. UpdateData and UpdateDatas drop a name once the server sends it, and
    /// NotifyStartFb clears them all.
    /// </summary>
    Dictionary<string, int> mCachedDatas = new Dictionary<string, int>();

    /// <summary>
    /// Base for one named variable. The string overloads parse the suffix as an integer and forward
    /// to the index overloads, so "7" reaches SetData(7, v) while "x" or "1_2" fails. The defaults
    /// refuse writes with false and read as a boxed 0. A subclass therefore overrides only the
    /// forms it supports, and reads it does not support come back as zero rather than null.
    /// </summary>
    public abstract class TaskData
    {
        String varname;
        public TaskData(String k)
        {
            varname = k;
        }
        public string Vname
        {
            get { return varname; }
        }
        protected string m_id { get { return varname; } }

        public virtual bool SetData(System.Object value)
        {
            return false;
        }

        public virtual bool SetData(String name, System.Object value)
        {
            int index;
            if (int.TryParse(name, out index))
            {
                return SetData(index, value);
            }
            return false;
        }

        public virtual bool SetData(int index, System.Object value)
        {
            return false;
        }

        public virtual System.Object GetData()
        {
            return 0;
        }

        public virtual System.Object GetData(String name)
        {
            int index;
            if (int.TryParse(name, out index))
            {
                return GetData(index);
            }
            return 0;
        }

        public virtual System.Object GetData(int index)
        {
            return 0;
        }
    }

    /// <summary>
    /// Private, so instances come only through Instance. It registers the constant and dic visitors
    /// at once, so they resolve even before Init, which clears the table and adds them again.
    /// </summary>
    TaskDataProvider()
    {
        mDataIndex["FConst"] = new ConstVisitor("FConst");
        mDataIndex["IConst"] = new ConstVisitor("IConst");
        mDataIndex["SConst"] = new ConstVisitor("SConst");
        mDataIndex["dic"] = new DicVisitor("dic");
    }

    public Dictionary<string, TaskData> DataIndex
    {
        get { return mDataIndex; }
    }

    public ExpressionBuilder Context
    {
        get
        {
            // Built once: the time, timeOf and servDate functions are named in the builder, and
            // this provider is passed to setExternalVars. Later calls return the same builder.
            if (mPool == null)
            {
                mPool = new ExpressionBuilder(1);
                mPool.nameAtom("time", IndexedFunction.RetFunc(-1, TimeFunctions.ParseTime));
                mPool.nameAtom("timeOf", IndexedFunction.RetFunc(2, TimeFunctions.GetTimeField));
                mPool.nameAtom("servDate", IndexedFunction.RetFunc(1, TimeFunctions.GetServDate));
                mPool.setExternalVars(this);
            }
            return mPool;
        }
    }

    /// <summary>
    /// Further names for Context; each goes through the same lazy creation, so all of them return
    /// the one builder.
    /// </summary>
    public ExpressionBuilder parser { get { return Context; } }
    public ExpressionBuilder ta_field_factory { get { return Context; } }

    /// <summary>
    /// True only when every bit of mask is set in type. For example, type 15 with mask 5 gives 15
    /// &amp; 5 = 5, which is true, while type 6 gives 6 &amp; 5 = 4, which is false. A mask of 0 is
    /// always true.
    /// </summary>
    public static bool IsFbType(int type, int mask)
    {
        return (type & mask) == mask;
    }

    ///////////////////////////////////////////////////////////////////////
    /// data read
    ///////////////////////////////////////////////////////////////////////
    public void TriggerData(String data, System.Object val)
    {
        // Announces a value without keeping it. The old value is read through GetValue, so it is
        // already in int or string form when it is restored at the end.
        System.Object old = GetValue(data);
        // A null or "null" value announces the name with the unchanged value on both sides and
        // writes nothing.
        if (val == null || val.ToString() == "null")
        {
            // don't change actaul state
            OnDataChanged(data, old, old);
            return;
        }
        // Put the value in place so that listeners calling GetValue see it, then put the old value
        // back. For example, R25 holding 0 and triggered with 3 reads 3 inside the callbacks and 0
        // afterwards. If SetData refuses the name, listeners still run but read whatever is
        // stored.
        SetData(data, val);
        OnDataChanged(data, old, val);
        SetData(data, old);
    }

    // we need set new value of var before tigger
    public void TriggerData(Dictionary<String, System.Object> datas)
    {
        // Three passes: write every non-null entry while remembering its old value, notify each
        // name, then restore them all.
        Dictionary<String, System.Object> cached = new Dictionary<String, System.Object>();
        foreach (var data in datas.Keys)
        {
            var old = GetValue(data);
            System.Object v = datas[data];
            if (v != null && v.ToString() != "null")
            {
                SetData(data, datas[data]);
            }
            cached[data] = old;
        }

        // Notify only after every entry is written, so a listener for one name can read the other
        // names' new values. The new value is read again here, so a skipped null entry reports its
        // current value.
        foreach (var data in datas.Keys)
        {
            OnDataChanged(data, cached[data], GetValue(data));
        }

        // Restore every entry, including those that were never written.
        foreach (var val in cached.Keys)
        {
            SetData(val, cached[val]);
        }
    }

    public bool SetData(String dataname, System.Object value)
    {
        // Split at the first underscore only. R42_5 addresses index 5 of R42, while ab_c_1 sends
        // the suffix c_1, which TaskData's string overload cannot parse. Returns false for an
        // unknown base name or when the TaskData refuses the write.
        int split = dataname.IndexOf('_');
        string baseName = split < 0 ? dataname : dataname.Substring(0, split);
        TaskData db = null;
        if (mDataIndex.ContainsKey(baseName))
        {
            db = mDataIndex[baseName];
        }
        else if (mPoolIndex != null && mPoolIndex.ContainsKey(baseName))
        {
            db = mPoolIndex[baseName];
        }

        if (db == null)
        {
            return false;
        }

        if (split >= 0)
        {
            return db.SetData(dataname.Substring(split + 1), value);
        }

        return db.SetData(value);
    }

    // this function can return string or integer.
    public System.Object GetValue(String data)
    {
        // Normalises a read: an int when Numberic.getInt accepts the value, 1 or 0 for a bool, and
        // the value's text otherwise. UpdateData, SetIntData and FightDatas cast the result to
        // int, and that cast throws for the string case.
        System.Object value = getVarValue(data);
        int ret;
        if (Numberic.getInt(value, out ret)) return ret;
        if ((value is bool))
        {
            if ((bool)value)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        return value.ToString();
    }

    /// <summary>
    /// Only the built-in table is consulted, so a custom pool name gives false here even though
    /// getVarValue can read it.
    /// </summary>
    public bool IsReference(string varName)
    {
        int split = varName.IndexOf('_');
        if (split >= 0)
        {
            return mDataIndex.ContainsKey(varName.Substring(0, split));
        }
        return mDataIndex.ContainsKey(varName);
    }

    public bool isVarDeclared(string varName)
    {
        return IsReference(varName);
    }

    /// <summary>
    /// Uses the same split and precedence as SetData. A base name found in neither table gives
    /// null, while a known name with an unparsable suffix gives TaskData's default 0.
    /// </summary>
    public System.Object getVarValue(string varName)
    {
        int index = varName.IndexOf('_');
        String baseName = index < 0 ? varName : varName.Substring(0, index);
        if (!mDataIndex.ContainsKey(baseName))
        {
            if (mPoolIndex.ContainsKey(baseName))
            {
                if (index >= 0)
                {
                    return mPoolIndex[baseName].GetData(varName.Substring(index + 1));
                }
                else
                {
                    return mPoolIndex[baseName].GetData();
                }
            }
            return null;
        }
        if (index >= 0)
        {
            return mDataIndex[baseName].GetData(varName.Substring(index + 1));
        }
        return mDataIndex[baseName].GetData();
    }

    static private TaskDataProvider s_provider;

    public static TaskDataProvider instance { get { return Instance; } }

    public static TaskDataProvider Instance
    {
        get
        {
            // Created lazily on first access; every alias below returns this one object.
            if (s_provider == null)
            {
                s_provider = new TaskDataProvider();
            }
            return s_provider;
        }
    }

    // The provider under the names callers use.
    public static TaskDataProvider GetInstance() { return Instance; }
    public static TaskDataProvider Ins { get { return Instance; } }
    public static TaskDataProvider inst { get { return Instance; } }
    public static TaskDataProvider self { get { return Instance; } }
    public static TaskDataProvider s_instance { get { return Instance; } }
    public static TaskDataProvider m_pInstance { get { return Instance; } }
    public static TaskDataProvider ref_instance { get { return Instance; } }
    public static TaskDataProvider DataInstance { get { return Instance; } }
    public static TaskDataProvider VisitorProvider { get { return Instance; } }
    public static TaskDataProvider NumberToken { get { return Instance; } }
    public static TaskDataProvider process { get { return Instance; } }
    public static TaskDataProvider localParams { get { return Instance; } }
    public static TaskDataProvider ConsumptiveManager { get { return Instance; } }
    /// <summary>
    /// Both return the live table itself, so changes made through them affect every lookup.
    /// </summary>
    public Dictionary<string, TaskData> taskDatas { get { return DataIndex; } }
    public Dictionary<string, TaskData> mVisitorMap { get { return DataIndex; } }

    //Notice:do not use any "special method" in constructor!!!
    public void Init()
    {
        // Clears the built-in table and the all-names listeners. Named listeners and the custom
        // pool are kept. The constant and dic visitors are added again below because Clear removes
        // the ones the constructor set.
        mDataIndex.Clear();
        mAllCallback.Clear();

        mDataIndex["HS"] = new IntArrayData("HS", 40);
        mDataIndex["DS"] = new IntArrayData("DS", 25);
        mDataIndex["AS"] = new IntArrayData("AS", 10);

        mDataIndex["now"] = new TimeData("now");
        mDataIndex["R1"] = new DataEntity("R1");
        mDataIndex["R2"] = new FBStarVisitor("R2");
        mDataIndex["R3"] = new ArtifactVisitor("R3", ArtifactDT.lv);
        mDataIndex["R4"] = new ArtifactVisitor("R4", ArtifactDT.quality);
        mDataIndex["R5"] = new FBStarVisitor("R5", true);
        mDataIndex["R6"] = new DataEntity("R6");
        mDataIndex["R7"] = new DataEntity("R7");
        mDataIndex["R8"] = new DataEntity("R8");
        mDataIndex["R9"] = new HeroCounter("R9");
        mDataIndex["R10"] = new HeroLockVisitor("R10");
        mDataIndex["R11"] = new DataEntity("R11");
        mDataIndex["R12"] = new PlayerData("R12", PlayerAttType.player_lv);
        mDataIndex["R13"] = new PlayerData("R13", PlayerAttType.player_vip);
        mDataIndex["R14"] = new PlayerHeadLockVisitor("R14");
        mDataIndex["R15"] = new PlayerData("R15", PlayerAttType.player_ach);
        mDataIndex["R16"] = new PlayerData("R16", PlayerAttType.player_yuekaDays);
        mDataIndex["R17"] = new TimeData("R17");
        mDataIndex["R18"] = new DataEntity("R18");
        mDataIndex["R19"] = new DataEntity("R19");
        mDataIndex["R20"] = new StarMapVisitor("R20");
        mDataIndex["R21"] = new HeroTeamVisitor("R21");
        mDataIndex["R22"] = new DataEntity("R22");
        mDataIndex["R23"] = new DataEntity("R23");
        mDataIndex["R24"] = new DataEntity("R24");
        mDataIndex["R25"] = new DataEntity("R25");
        mDataIndex["R26"] = new PlayerData("R26", PlayerAttType.player_isSignInToday);
        mDataIndex["R27"] = new DataEntity("R27");
        mDataIndex["R28"] = new DataEntity("R28");
        mDataIndex["R30"] = new SkyPathStageVisitor("R30");
        mDataIndex["R31"] = new DataEntity("R31");
        mDataIndex["R32"] = new SociatyVisitor("R32");
        mDataIndex["R33"] = new SpriteLvCounter("R33");
        mDataIndex["R34"] = new HeroLvCounter("R34");
        mDataIndex["R35"] = new SpriteWithSkillCounter("R35");
        mDataIndex["R36"] = new PlayerData("R36", PlayerAttType.player_charge_amount);
        mDataIndex["R37"] = new PlayerData("R37", PlayerAttType.player_godswars_hisrank);
        mDataIndex["R38"] = new PlayerData("R38", PlayerAttType.player_create_time);
        mDataIndex["R39"] = new SysDataVisitor("R39", SysInfoID.sysinfo_server_opentime);
        mDataIndex["R40"] = new HeroResonate("R40");
        mDataIndex["R41"] = new PlayerData("R41", PlayerAttType.player_memyuekaDays);
        mDataIndex["R42"] = new FuncSwitchVisitor("R42");
        mDataIndex["R43"] = new PlayerData("R43", PlayerAttType.player_arena_dan);
        mDataIndex["R44"] = new PlayerRechargeCounter("R44");
		mDataIndex["R45"] = new CittaLvCounter("R45");
		mDataIndex["R46"] = new MyRankVisitor("R46", RankMethod.rank_godswar);
		
		mDataIndex["succ"] = new TaskSuccVisitor("succ");
		mDataIndex["all"] = new AllAchievementCounter("all");
		mDataIndex["complish"] = new ComplishAchievementCounter("complish");
		mDataIndex["AcState"] = new OperateActivityStateVisitor("AcState");
        mDataIndex["FConst"] = new ConstVisitor("FConst");
        mDataIndex["IConst"] = new ConstVisitor("IConst");
        mDataIndex["SConst"] = new ConstVisitor("SConst");
        mDataIndex["dic"] = new DicVisitor("dic");

        // 24 × 60 × 60 × 1000 = 86,400,000, the number of milliseconds in a day, stored as a long.
        mDataIndex["DAYMILLIS"] = new DataEntity("DAYMILLIS", 24 * 60 * 60 * 1000L);
        // Subscribe to the player, guild, hero and ghost managers. The guild subscription is
        // skipped when SociatyManager.Instance is null at this moment, and guild events are then
        // not received unless Init runs again.
        PlayerManager.GetInstance().mDataChangedList.Add(OnPlayerAttChanged);
        if(SociatyManager.Instance != null){
            SociatyManager.Instance.AddEventListener(OnSociatyChanged, GangEvent.none);
        }
        HeroManager.GetInstance().mHeroChanged.Add(OnHeroChanged);
        DataManager.Instance.mGhostManager.mOnGhostChanged.Add(OnGhostChanged);
    }

    /// <summary>
    /// Announces R33 and R35 through TriggerData with a null value, so nothing is written and
    /// listeners get the current value as both old and new. A team change announces both names.
    /// </summary>
    void OnGhostChanged(int type, System.Object param)
    {
        switch (type)
        {
            case (int)GhostDataType.ghost_spriteLvUp:
                TriggerData("R33",null);
                break;
            case (int)GhostDataType.ghost_hero_composed:
                TriggerData("R35",null);
                break;
            case (int)GhostDataType.ghost_myTeamChged:
                TriggerData("R33",null);
                TriggerData("R35", null);
                break;
        }
    }

    void OnPlayerAttChanged(int type, System.Object param)
    {
        // Each attribute type is announced under its own variable, with 0 as the old value and the
        // manager's current figure as the new one; nothing is written.
        PlayerAttType dataType = (PlayerAttType)type;
        switch (dataType)
        {
            case PlayerAttType.player_lv:
                OnDataChanged("R12", 0, PlayerManager.GetInstance().PlayerLv);
                break;
            case PlayerAttType.player_vip:
                OnDataChanged("R13", 0, PlayerManager.GetInstance().PlayerVip);
                break;
            case PlayerAttType.player_ach:
                OnDataChanged("R15", 0, PlayerManager.GetInstance().PlayerAch);
                break;
            case PlayerAttType.player_isSignInToday:
                OnDataChanged("R26", 0, PlayerManager.GetInstance().IsSignInToday? 1 : 0);
                break;
            case PlayerAttType.player_yuekaDays:
                OnDataChanged("R16", 0, PlayerManager.GetInstance().PlayerYuekaDays);
                break;
            case PlayerAttType.player_memyuekaDays:
                OnDataChanged("R41", 0, PlayerManager.GetInstance().PlayerMemYuekaDays);
                break;
            case PlayerAttType.player_charge_amount:
                OnDataChanged("R36", 0, (int)PlayerManager.GetInstance().PlayerChargeAmount);
                break;
            case PlayerAttType.player_functionSwitch:
                {
                    // Announce only the bits that differ, each as 0 or 1. For example, last 5
                    // (0101) and cur 3 (0011) give xor 0110, so R42_1 goes from 0 to 1 and R42_2
                    // goes from 1 to 0.
                    var cur = PlayerManager.GetInstance().FunctionSwitch;
                    var last = PlayerManager.GetInstance().LastFunctionSwitch;
                    var xor = cur ^ last;
                    var mask = 1;
                    for (int i = 0; i < 32; ++i)
                    {
                        if ((xor & mask) != 0)
                        {
                            OnDataChanged("R42_" + i, (last & mask) >> i, (cur & mask) >> i);
                        }
                        mask <<= 1;
                    }
                    // After the per-bit entries, the whole switch word is announced under R42.
                    OnDataChanged("R42",  last, cur);
                }
                break;
            case PlayerAttType.player_godswars_hisrank:
                {
                    OnDataChanged("R37", 0, PlayerManager.GetInstance().HisHonourRank);
                }
                break;
        }
        // Every attribute event, whether matched above or not, is also announced as R43_ plus the
        // raw type number, with null values.
        OnDataChanged("R43_" + type, null, null);
    }

    void OnSociatyChanged(ElviTix.Sociaty.GangEvent type, System.Object sFrame, params System.Object[] args)
    {
		// Guild creation, guild load and a member quitting set R32 to 1 when the player has a gang
		// and to 0 otherwise, but only for the duration of the notification.
		switch(type){
		case GangEvent.create_gang:
		case GangEvent.load_my_gang:
		case GangEvent.quit_member:
			TriggerData("R32",SociatyManager.Instance.MyGang == null?0:1);
			break;
		}
    }

    void OnHeroChanged(ActorData hero, HeroDataType dataType)
    {
        // An equipment change announces the hero's own R40 entry before the overall one. Citta
        // changes go through TriggerDataGroup, so every named listener whose key starts with R45
        // is called.
        switch (dataType)
        {
            case HeroDataType.equip:
                TriggerData("R40_" + hero.mTypeID, null);
                TriggerData("R40", null);
                break;
            case HeroDataType.lv_hero:
                TriggerData("R34", null);
                break;
            case HeroDataType.citta_compose:
            case HeroDataType.citta_upLevel:
                TriggerDataGroup("R45");
                break;
        }
    }

    public void DeclareCustom(TaskData db)
    {
        // Adds a custom variable under its Vname, replacing any existing one with that name.
        mPoolIndex[db.Vname] = db;
    }

    public void DeclareCustom(String name, int value)
    {
        // Reuse an existing custom variable when its SetData(object) accepts the number.
        // Otherwise, or when the name is new, a fresh DataEntity takes its place; for example, a
        // TaskData that keeps the base SetData returns false and is replaced.
        if (mPoolIndex.ContainsKey(name))
        {
            var db = mPoolIndex[name];
            if (db.SetData(value)) return;
        }
        DataEntity entity = new DataEntity(name, value);
        mPoolIndex[name] = entity;
    }

    public void NotDeclareCustom(String name)
    {
        mPoolIndex.Remove(name);
    }

    public void ClearCustom()
    {
        mPoolIndex.Clear();
    }

    public static com.elvitix.mo.message.CSGetDatas GetDatasPacket(params com.elvitix.mo.message.DataMask[] masks)
    {
        // OR all masks together; for example, masks 1 and 4 give 5. With no masks the packet is
        // still built, with mask 0.
        int mask = 0;
        for (int i = 0; i < masks.Length; ++i)
        {
            mask |= (int)masks[i];
        }
        com.elvitix.mo.message.CSGetDatas pkt = PacketDistributed.CreatePacket(MessageID.CSGetDatas) as com.elvitix.mo.message.CSGetDatas;
        pkt.mask = mask;

        return pkt;
    }

    public static com.elvitix.mo.message.CSGetDataByName GetDatasPacket(params string[] names)
    {
        // No packet is created for an empty name list; the caller gets null.
        if (names.Length < 1)
        {
            return null;
        }
        com.elvitix.mo.message.CSGetDataByName pkt = PacketDistributed.CreatePacket(MessageID.CSGetDataByName) as com.elvitix.mo.message.CSGetDataByName;
        for (int i = 0; i < names.Length; ++i)
        {
            pkt.AddDataNames(names[i]);
        }

        return pkt;
    }

    public void AddDataChangeCallback(DataChangeNotify notify)
    {
        // Adding the same delegate twice keeps a single entry.
        if (!mAllCallback.Contains(notify))
        {
            mAllCallback.Add(notify);
        }
    }

    public void RemoveDataChangeCallback(DataChangeNotify notify)
    {
        mAllCallback.Remove(notify);
    }

    public void AddDataChangeCallback(String name, DataChangeNotify notify)
    {
        List<DataChangeNotify> calls;
        // The list for a name is created on first use. A delegate is kept once per name but may
        // also appear under other names and in the all-names list.
        if (mNamedCallback.ContainsKey(name))
        {
            calls = mNamedCallback[name];
        }
        else
        {
            calls = new List<DataChangeNotify>();
            mNamedCallback.Add(name, calls);
        }
        if (!calls.Contains(notify))
        {
            calls.Add(notify);
        }
    }

    public void RemoveDataChangeCallback(String name, DataChangeNotify notify)
    {
        if (mNamedCallback.ContainsKey(name))
        {
            // An emptied list is dropped, so the map holds only names that still have listeners.
            List<DataChangeNotify> calls = mNamedCallback[name];
            calls.Remove(notify);
            if (calls.Count == 0)
            {
                mNamedCallback.Remove(name);
            }
        }
    }
    public void RemoveDataChangeCallback(String name)
    {
        // Drops every listener for the name at once; an unknown name does nothing.
        mNamedCallback.Remove(name);
    }

    public void ClearDataChangeCallback()
    {
        mAllCallback.Clear();
        mNamedCallback.Clear();
    }

    public void ClearNamedDataCallback()
    {
        mNamedCallback.Clear();
    }

    public void ClearUnamedDataCallback()
    {
        mAllCallback.Clear();
    }

    /// <summary>
    /// Sends null old and new values to all-names listeners under the given name, and to every
    /// named listener whose key begins with it.
    /// </summary>
    public void TriggerDataGroup(String name)
    {
        // Walk backwards so that removing a listener that throws does not skip the next one.
        for (var i = mAllCallback.Count - 1; i >= 0; --i)
        {
            DataChangeNotify call = mAllCallback[i];
            try
            {
                call(name, null, null);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().LogException(e.Message, e);
                mAllCallback.RemoveAt(i);
            }
        }
        // StartsWith already covers equality, so the prefix R4 also reaches R40, R45_2 and R4_1.
        // Each listener receives its own key, not the prefix. Lists emptied here stay in the map.
        foreach (var key in mNamedCallback.Keys)
        {
            if (key == name || key.StartsWith(name))
            {
                List<DataChangeNotify> calls = mNamedCallback[key];
                for (var i = calls.Count - 1; i >= 0; --i)
                {
                    DataChangeNotify call = calls[i];
                    try
                    {
                        call(key, null, null);
                    }
                    catch (Exception e)
                    {
                        LogManager.GetInstance().LogException(e.Message, e);
                        calls.RemoveAt(i);
                    }
                }
            }
        }
    }

    public void OnDataChanged(String name, System.Object oldV, System.Object newV)
    {
        // All-names listeners run first, then those registered for exactly this name. A listener
        // that throws is logged and removed, and the remaining listeners still run.
        for (var i = mAllCallback.Count - 1; i >= 0; --i)
        {
            DataChangeNotify call = mAllCallback[i];
            try
            {
                call(name, oldV, newV);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().LogException(e.Message, e);
                mAllCallback.RemoveAt(i);
            }
        }
        if (mNamedCallback.ContainsKey(name))
        {
            List<DataChangeNotify> calls = mNamedCallback[name];
            for (var i = calls.Count - 1; i >= 0; --i)
            {
                DataChangeNotify call = calls[i];
                try
                {
                    call(name, oldV, newV);
                }
                catch (Exception e)
                {
                    LogManager.GetInstance().LogException(e.Message, e);
                    calls.RemoveAt(i);
                }
            }
            // Drop the entry once every listener for it has been removed.
            if (calls.Count == 0)
            {
                mNamedCallback.Remove(name);
            }
        }
    }

    public void UpdateData(SDataStruct ds)
    {
        try
        {
            // For example, succ_12 with a nonzero value marks task 12 done; 5 is the length of
            // "succ_". A zero value, a non-numeric id or an unknown task does nothing.
            if (ds.varName.StartsWith("succ_"))
            {
                int id;
                if (int.TryParse(ds.varName.Substring(5), out id) && ds.val != 0)
                {
                    BaseTask t = TaskManager.Instance.FindTaskByID(id);
                    if (t != null)
                    {
                        TaskManager.Instance.ChangeTaskStatement(t, TaskState.done);
                    }
                }
            }
            else
            {
                // The int cast throws when the current value is not an int. The catch below logs
                // it, and the new value is not written.
                int old = (int)GetValue(ds.varName);
                SetData(ds.varName, ds.val);
                // Listeners hear only real changes, and only while UIStat has flag 2 set; the
                // value itself is written either way.
                if (old != ds.val)
                {
                    if (UIStat.HasAnyFlags(2ul))
                    {
                        OnDataChanged(ds.varName, old, ds.val);
                    }
                }
            }
            // A server value replaces any pending fight increment for the same name, so FightDatas
            // stops reporting it.
            mCachedDatas.Remove(ds.varName);
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(ds.varName + ":" + e.Message, e);
        }
    }

    /// <summary>
    /// Applies a batch the same way as UpdateData, but marks succ_ tasks done only after every
    /// other value in the batch is written. A failing entry is logged and the rest continue; a null
    /// list is ignored.
    /// </summary>
    public void UpdateDatas(IList<SDataStruct> datas)
    {
        if (datas == null)
        {
            return;
        }
        List<SDataStruct> layout = new List<SDataStruct>();
        for (int i = 0; i < datas.Count; ++i)
        {
            SDataStruct ds = datas[i];
            try
            {
                if (ds.varName.StartsWith("succ_"))
                {
                    layout.Add(ds);
                }
                else
                {
                    int old = (int)GetValue(ds.varName);
                    SetData(ds.varName, ds.val);
                    if (old != ds.val)
                    {
                        if (UIStat.HasAnyFlags(2ul))
                        {
                            OnDataChanged(ds.varName, old, ds.val);
                        }
                    }
                }
                mCachedDatas.Remove(ds.varName);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().LogException(ds.varName + ":" + e.Message, e);
            }
        }

        // The deferred succ_ entries, in their arrival order.
        foreach (var ds in layout)
        {
            int id;
            if (int.TryParse(ds.varName.Substring(5), out id) && ds.val != 0)
            {
                BaseTask t = TaskManager.Instance.FindTaskByID(id);
                if (t != null)
                {
                    TaskManager.Instance.ChangeTaskStatement(t, TaskState.done);
                }
            }
        }
    }

    public bool SetIntData(String name, int newV, bool isAdd)
    {
        try
        {
            // With isAdd, the stored value grows by newV, e.g. 3 and 2 give 5; without it, newV
            // replaces the value.
            int oldV = (int)GetValue(name);
            int v = isAdd ? (oldV + newV) : newV;
            // SetData is skipped when the value would not change. False means no change, a refused
            // name, or a caught exception.
            if (v != oldV && SetData(name, v))
            {
                if (UIStat.HasAnyFlags(2ul))
                {
                    OnDataChanged(name, oldV, v);
                }
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(e.Message, e);
            return false;
        }
    }

    /// <summary>
    /// set data and trigger associated callback
    /// name:data name
    /// index::array index
    /// val:new  value
    /// isAdd:add new value to old value, otherwise total new value
    /// </summary>
    /// <param name="name"></param>
    /// <param name="newV"></param>
    /// <param name="isAdd"></param>
    public bool SetIntArrayData(String name, int index, int newV, bool isAdd)
    {
        // Works only on built-in IntArrayData entries. An unknown name throws KeyNotFoundException
        // and another TaskData type leaves c null; both end in the catch and return false. For
        // example, HS index 3 holding 4, with newV 2 and isAdd set, becomes 6 and announces HS_3
        // going from 4 to 6.
        try
        {
            String subName = name + "_" + index;
            IntArrayData c = mDataIndex[name] as IntArrayData;
            int oldV = (int)c.GetData(index);
            int v = isAdd ? (oldV + newV) : newV;
            if (v != oldV)
            {
                c.SetData(index, v);
                if (UIStat.HasAnyFlags(2ul))
                {
                    OnDataChanged(subName, oldV, v);
                }
                return true;
            }

            return false;
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(e.Message, e);
            return false;
        }
    }

    public int GetIntArrayData(String name, int index)
    {
        // Returns 0 for a missing name or for an entry that is not an IntArrayData.
        if (!mDataIndex.ContainsKey(name)) return 0;
        IntArrayData arr = mDataIndex[name] as IntArrayData;
        if (arr == null) return 0;
        return (int)arr.GetData(index);
    }

    public List<SDataStruct> FightDatas()
    {
        // One entry per pending name, set to the stored value plus the fight increment. For
        // example, HS_8 stored at 120 with 7 pending reports 127. The pending values are left in
        // place.
        List<SDataStruct> ret = new List<SDataStruct>();
        foreach (string k in mCachedDatas.Keys)
        {
            SDataStruct ds = new SDataStruct();
            ds.varName = k;
            ds.val = (int)GetValue(k) + mCachedDatas[k];
            ret.Add(ds);
        }
        return ret;
    }

    public void NotifyStartFb(int instanceType)
    {
        // Each new fight starts with no pending increments.
        mCachedDatas.Clear();
        Dictionary<String, System.Object> triggers = null;
        switch (GGameLogic.GameMode)
        {
            case GameMode.Normal:
                {
                    ActivityObject activity = ActivityManager.Instance.CurActivity;
                    if (activity != null)
                    {
                        // Only when the current activity's dungeon map matches the entered
                        // instance type is the activity told that the action succeeded.
                        if (activity.CurrentFb.mapId == instanceType)
                        {
                            activity.TakeActionOk();
                        }
                    }
                }
                break;
            case GameMode.God_War:
                {
                    // God_War mode announces R6 with 1 through a batch trigger; other modes send
                    // none.
                    if (triggers == null) triggers = new Dictionary<string, object>();
                    triggers["R6"] = 1;
                }
                break;
        }
        if (triggers != null)
        {
            TriggerData(triggers);
        }
    }

    public void NotifyFBStarChanged(int instanceId, int old, int cur)
    {
        // Builds one batch from the game mode and the new star count cur.
        Dictionary<String, System.Object> triggers = new Dictionary<string, object>();
        switch (GGameLogic.GameMode)
        {
            case GameMode.Normal:
                {
                    if (cur > 2)
                    {
                        DungeonSchedule fin = TableManager.GetInstance().GetData<DungeonSchedule>(instanceId);
                        if (fin != null)
                        {
                            // Only the last two digits of the sequence are used; for example,
                            // 10305 % 100 = 5.
                            triggers["R23"] = fin.sequence % 100;
                        }
                    }
                }
                break;
            case GameMode.Peak_Duel:
                {
                    if (cur > 2)
                    {
                        triggers["R24"] = 1;
                    }
                }
                break;
        }
        // For a positive instanceId: R1 takes the id when cur exceeds 2, R2_id takes cur, and
        // R5_id takes the amount above 2, floored at 0, so cur 3 gives 1 and cur 1 gives 0.
        if (instanceId > 0)
        {
            if (cur > 2)
            {
                triggers["R1"] = instanceId;
            }
            triggers["R2_" + instanceId] = cur;
            triggers["R5_" + instanceId] = cur < 2 ? 0 : (cur - 2);
        }
        if (triggers.Count > 0)
        {
            TriggerData(triggers);
        }
    }

    /// <summary>
    /// count:kill count,
    /// fightType:fightType is not update to server.since char not opened
    /// </summary>
    /// <param name="count"></param>
    /// <param name="fightType"></param>
    public void NotifyKillEnemy(int count, int fightType)
    {
        // Counts are only accumulated locally and reach the outgoing list through FightDatas.
        // Counting is skipped when there is no player id, for the memory plot fight type, and for
        // a count of zero or less. For example, two calls with 3 and 4 leave HS_8 pending at 7.
        if (PlayerManager.GetInstance().PlayerId <= 0 || fightType == (int)FightType.PlotType_Momery) return;
        if (count > 0)
        {
            String name = "HS_" + 8;
            int oldV;
            if (!mCachedDatas.TryGetValue(name, out oldV))
            {
                oldV = 0;
            }
            oldV += count;
            mCachedDatas[name] = oldV;
        }
    }

    public void NotifyCutDownEnemy(int count, bool isBoss, int fightType)
    {
        // Same accumulation as NotifyKillEnemy, but only boss hits are counted, under HS_9.
        if (PlayerManager.GetInstance().PlayerId <= 0 || fightType == (int)FightType.PlotType_Momery) return;
        if (count > 0)
        {
            if (isBoss)
            {
                String name = "HS_" + 9;
                int oldV;
                if (!mCachedDatas.TryGetValue(name, out oldV))
                {
                    oldV = 0;
                }
                oldV += count;
                mCachedDatas[name] = oldV;
            }
        }
    }

    public void NotifyInterruptSkill(int count, int fightType)
    {
        // Same accumulation as NotifyKillEnemy, under HS_10.
        if (PlayerManager.GetInstance().PlayerId <= 0 || fightType == (int)FightType.PlotType_Momery) return;
        if (count > 0)
        {
            String name = "HS_" + 10;
            int oldV;
            if (!mCachedDatas.TryGetValue(name, out oldV))
            {
                oldV = 0;
            }
            oldV += count;
            mCachedDatas[name] = oldV;
        }
    }

    public void NotifyTransform(int count, int fightType)
    {
        // Same accumulation as NotifyKillEnemy, under HS_11.
        if (PlayerManager.GetInstance().PlayerId <= 0 || fightType == (int)FightType.PlotType_Momery) return;
        if (count > 0)
        {
            String name = "HS_" + 11;
            int oldV;
            if (!mCachedDatas.TryGetValue(name, out oldV))
            {
                oldV = 0;
            }
            oldV += count;
            mCachedDatas[name] = oldV;
        }
    }

    public void NotifyBuyGoods(GoodsObject goods)
    {
        if (goods == null)
        {
            return;
        }

        // Both values go into one batch, so a listener on either name can read the other.
        Dictionary<String, System.Object> triggers = new Dictionary<string, object>();
        triggers["R27"] = goods.goodsData.shopId;
        triggers["R28"] = goods.mLeftNum;
        TriggerData(triggers);
    }

    public void NotifyDrawCard(int placeIndex, int type, int oldCount, DrawRewardType drt, int val)
    {
    }

    public void NotifyLogin()
    {
        // Writes R17 directly, with no notification.
        SetData("R17", MoDateUtil._mCurServTimestamp);
    }

    public void NotifyArtifactUpgrade(Artifact art)
    {
        if (art == null) return;
        // The artifact's type id selects the entry, and listeners briefly see its new quality.
        TriggerData("R4_" + art.typeId, art.quality);
    }

    public void NotifyArtifactLvup(Artifact art)
    {
        if (art == null) return;
        // Same as NotifyArtifactUpgrade, but with the level under R3.
        TriggerData("R3_" + art.typeId, art.level);
    }

    public void NotifyHeroQuality(ActorData data)
    {
        // Announces the hero's star level under R10 plus the hero's type id.
        if (data != null) TriggerData("R10_" + data.mTypeID, data.mLvStar);
    }

    public void NotifyStarMapUpgrade(ActorData data)
    {
        if (data == null) return;
        // One batch carries both the hero id and that hero's star-map level, so R20 listeners can
        // read R20_id.
        Dictionary<String, System.Object> triggers = new Dictionary<string, object>();
        triggers["R20"] = data.mTypeID;
        triggers["R20_" + data.mTypeID] = data.mStarMapLv;
        TriggerData(triggers);
    }

    public void NotifyLVUPEquipSuccess(int t)
    {
        TriggerData("R25", t);
    }

    public void NotifyUpgrade(UpGradeWindow.ActionType type, System.Object p)
    {
        // Collects the entries for the upgrade kind into one batch; an argument that is not of the
        // expected type adds nothing, and an empty batch fires nothing.
        Dictionary<String, System.Object> triggers = new Dictionary<string, object>();
        switch (type)
        {
            case UpGradeWindow.ActionType.Compose:
                {
                    ActorData hero = p as ActorData;
                    if (hero != null)
                    {
                        triggers["R19"] = hero.mTypeID;
                        triggers["R19_" + hero.mTypeID] = 1;
                        triggers["R10_" + hero.mTypeID] = hero.mLvStar;
                        // The R9 values are read from the table and written back unchanged. They
                        // are in the batch so that R9 listeners are notified together with the
                        // hero entries.
                        triggers["R9"] = (int)mDataIndex["R9"].GetData();
                        triggers["R9_" + hero.mLvStar] = (int)mDataIndex["R9"].GetData(hero.mLvStar);
                    }
                }
                break;
            case UpGradeWindow.ActionType.HeroUpGrade:
                {
                    ActorData hero = p as ActorData;
                    if (hero != null)
                    {
                        triggers["R22"] = hero.mTypeID;
                        triggers["R22_" + hero.mTypeID] = 1;
                        triggers["R10_" + hero.mTypeID] = hero.mLvStar;
                        triggers["R9"] = (int)mDataIndex["R9"].GetData();
                        triggers["R9_" + hero.mLvStar] = (int)mDataIndex["R9"].GetData(hero.mLvStar);
                    }
                }
                break;
            case UpGradeWindow.ActionType.EquipUpGrade:
                {
                    BagData.Item item = p as BagData.Item;
                    if (item != null)
                    {
                        triggers["R7"] = item.mEquipTypeId;
                        triggers["R7_" + item.mEquipTypeId] = 1;
                        if (item.mHero != null)
                        {
                            // Null entries are not written but are still announced with their
                            // current value, so R40 listeners refresh when the upgraded item is
                            // worn by a hero.
                            triggers["R40"] = null;
                            triggers["R40_" + item.mHero.mTypeID] = null;
                        }
                    }
                }
                break;
        }
        if (triggers.Count > 0)
        {
            TriggerData(triggers);
        }
    }

    public void OnDailyTask()
    {
        // A missing DS, or a DS that is not an IntArrayData, ends the reset before the day-count
        // and task steps.
        IntArrayData ds = mDataIndex.ContainsKey("DS") ? mDataIndex["DS"] as IntArrayData : null;
        if (ds == null) return;
        for (int i = 0; i < ds.length; ++i)
        {
            // Unlike TriggerData, this zeroes each slot permanently. Only slots that were nonzero
            // are announced.
            int old = ds[i];
            ds[i] = 0;
            if (old != 0)
            {
                OnDataChanged("DS_" + i, old, 0);
            }
        }

        // Announce the day counts again with 0 as the old value when they are not negative, so
        // listeners can recompute after the reset.
        int yuekaDay = PlayerManager.GetInstance().PlayerYuekaDays;
        if (yuekaDay >= 0)
        {
            OnDataChanged("R16", 0, yuekaDay);
        }

        int memYuekaDay = PlayerManager.GetInstance().PlayerMemYuekaDays;
        if (memYuekaDay >= 0)
        {
            OnDataChanged("R41", 0, memYuekaDay);
        }

        // Every queued task is told to run its own daily reset, from back to front.
        List<BaseTask> tasks = TaskManager.Instance.GetTaskQueue();
        for (int i = tasks.Count - 1; i >= 0; --i)
        {
            tasks[i].OnDailyReset();
        }
    }
}
