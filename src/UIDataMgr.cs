/*
 * A set of TaskDataProvider.TaskData subclasses, each exposing one value or family of values
 * through GetData/SetData overloads that take no key, an int key or a string key. Most read live
 * state from singleton managers (player, heroes, tasks, gang, dispatch) on every call rather than
 * caching it. A few keep their own state that SetData replaces: a time, an int array, a bit
 * buffer, a value with keyed sub-items, and a star count. String-keyed overloads usually parse an
 * enum name and forward to the int overload. When a lookup or parse fails, most overloads log and
 * return 0 rather than throw.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

/// <summary>
/// Holds a time, or reads the current time when its id is "now", and returns a chosen part of it as
/// an int, a formatted string or milliseconds.
/// </summary>
public class TimeData : TaskDataProvider.TaskData
{
    /// <summary>
    /// GetData(int) casts its index to this enum, so only the names with a case in that switch give
    /// a part. week and millisecond have no case and fall through to the full "yyyy-MM-dd HH:mm:ss"
    /// string.
    /// </summary>
    public enum TimeField
    {
        year = 1,
        month = 2,
        day = 5,
        week = 7,
        hour = 10,
        minute = 12,
        second = 13,
        millisecond = 14,
        date = 100,
        time,
        shortTime,
        jmillies
    }

    /// <summary>
    /// Stored time, used for every id except "now". The one-argument constructor starts it at
    /// MoDateUtil.BASE_TIME.
    /// </summary>
    private DateTime mDataTime;

    public TimeData(string id) : base(id)
    {
        mDataTime = MoDateUtil.BASE_TIME;
    }

    public TimeData(string id, DateTime time) : base(id)
    {
        mDataTime = time;
    }

    public override bool SetData(object value)
    {
        // The "now" entry always reflects the current time, so writes to it are refused and return
        // false.
        if (m_id == "now")
        {
            return false;
        }

        try
        {
            // A DateTime is stored as is. Anything else is parsed from its ToString() with
            // DateTime.Parse. A null value throws at GetType(), which the catch logs, returning
            // false and keeping the previous time.
            if (value.GetType() == typeof(DateTime))
            {
                mDataTime = (DateTime)value;
                return true;
            }

            DateTime time = DateTime.Parse(value.ToString());
            mDataTime = time;
            return true;
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return false;
        }
    }

    public override object GetData() 
    {
        // Index 0 matches no TimeField case, so the no-argument call returns the full "yyyy-MM-dd
        // HH:mm:ss" text.
        return GetData(0);
    }

    public override object GetData(string param)
    {
        try
        {
            // Enum.Parse accepts a member name, such as "hour" (10, giving time.Hour), and also a
            // numeric string such as "5", which maps to day. A param that is neither, such as
            // "HH:mm", throws and reaches the catch, which then uses param as a custom DateTime
            // format string.
            TimeField field = (TimeField)Enum.Parse(typeof(TimeField), param);
            return GetData((int)field);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            // On this fallback path, "now" formats BASE_TIME rather than the current time. A
            // stored time is formatted as stored, without the UTC and JDateTime conversion that
            // the int overload applies.
            DateTime time = (m_id == "now") ? MoDateUtil.BASE_TIME : mDataTime;
            return time.ToString(param);
        }
    }

    public override object GetData(int index)
    {
        // Field values are taken from the JDateTime value, not from mDataTime directly. For a
        // stored time this is the time after ToUniversalTime, so the parts returned can differ
        // from those of the DateTime that was set.
        JDateTime jtime = (m_id == "now") ? JDateTime.Now : new JDateTime(mDataTime.ToUniversalTime());

        DateTime time = jtime.Value;
        TimeField field = (TimeField)index;
        switch (field)
        {
            case TimeField.year:
                return time.Year;
            case TimeField.month:
                return time.Month;
            case TimeField.day:
                return time.Day;
            case TimeField.hour:
                return time.Hour;
            case TimeField.minute:
                return time.Minute;
            case TimeField.second:
                return time.Second;
            case TimeField.date:
                return time.ToString("yyyy-MM-dd");
            case TimeField.time:
                return time.ToString("HH:mm:ss");
            case TimeField.shortTime:
                return time.ToString("HH:mm");
            // Returns JDateTime's millisecond count instead of a calendar part.
            case TimeField.jmillies:
                return jtime.TotalMiliSeconds;
        }
        // Reached by index 0, week (7), millisecond (14) and any int with no case.
        return time.ToString("yyyy-MM-dd HH:mm:ss");
    }

}

/// <summary>
/// Growable int array addressed by index. Reads past the end return 0, and writes past the end
/// enlarge the storage first.
/// </summary>
public class IntArrayData : TaskDataProvider.TaskData
{
    /// <summary>
    /// Backing storage. It is replaced when a write lands past its end, and nothing in this class
    /// shrinks it.
    /// </summary>
    private int[] mData;

    public IntArrayData(string id, int size) : base(id)
    {
        mData = new int[size];
    }

    /// <summary>
    /// Lower-case alias of Length.
    /// </summary>
    public int length { get { return Length; } }
    public int Length
    {
        get
        {
            return mData.Length;
        }
    }

    /// <summary>
    /// Gives the indexer the metadata name "Item".
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public int this[int index]
    {
        get
        {
            // An out-of-range read past the end gives 0 instead of throwing, so slots never
            // written look the same as slots holding 0.
            return (index < mData.Length) ? mData[index] : 0;
        }
        set
        {
            // A write at or past the end asks TryMalloc for index + 4 elements before storing. For
            // example, a length-3 array written at index 5 requests 9 slots.
            if (mData.Length <= index)
            {
                MainToolkit.TryMalloc(ref mData, index + 4);
            }
            mData[index] = value;
        }
    }

    public override bool SetData(int index, object value)
    {
        // Only a boxed int is accepted. null, long, string and every other type return false and
        // leave the array unchanged.
        if (value == null || value.GetType() != typeof(int))
        {
            return false;
        }
        this[index] = (int)value;
        return true;
    }

    public override object GetData(int index)
    {
        return this[index];
    }

    public override object GetData()
    {
        // Builds text such as "{4,0,7}" by concatenating each element followed by ',' or, after
        // the last element, '}'. A zero-length array never enters the loop, so it returns just
        // "{".
        string s = "{";
        for (int i = 0; i < mData.Length; i++)
        {
            s += mData[i];
            s += (i < mData.Length - 1) ? ',' : '}';
        }
        return s;
    }
}

/// <summary>
/// Fixed-size read-only bit set that reports each bit as 0 or 1.
/// </summary>
public class BitData : TaskDataProvider.TaskData
{
    private BitBuffer mBuf;

    public BitData(string id, int size) : base(id)
    {
        // size is a bit count converted to bytes by shifting right 3. Size 16 gives 2 bytes. Size
        // 20 also gives 2 bytes because the shift truncates, and any size below 8 gives 0 bytes.
        mBuf = new BitBuffer(new byte[size >> 3],1);
    }

    public override object GetData(int i)
    {
        // Converts CheckBit's bool to 0 or 1 so callers can compare it as a number.
        return (!mBuf.CheckBit(i)) ? 0 : 1;
    }
}

/// <summary>
/// Generic holder for one main value plus optional named sub-values.
/// </summary>
public class DataEntity : TaskDataProvider.TaskData
{
    private object mData;
    /// <summary>
    /// Created on the first accepted SetData(string, object). Until then every key reads as 0.
    /// </summary>
    private Dictionary<string, object> mSubItem;

    public DataEntity(string id, object data): base(id)
    {
        mData = data;
    }

    public DataEntity(string id) : base(id)
    {
        // Without an initial value, the main data starts as the int 0.
        mData = 0;
    }

    public override object GetData()
    {
        return mData;
    }

    public override bool SetData(object data)
    {
        mData = data;
        return true;
    }

    public override object GetData(string param)
    {
        // Missing keys, and all keys before the dictionary exists, return 0 rather than null.
        if (mSubItem == null)
        {
            return 0;
        }
        object ret;
        if (mSubItem.TryGetValue(param, out ret))
        {
            return ret;
        }
        else
        {
            return 0;
        }
    }

    public override bool SetData(string param, object value)
    {
        // Only int or string sub-values are stored, and any other type, including null, returns
        // false. Setting an existing key overwrites it.
        if (value is int || value is string)
        {
            if (mSubItem == null)
            {
                mSubItem = new Dictionary<string, object>();
            }
            mSubItem[param] = value;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Recomputes team force on every call from the hero bag and the current pet id. Nothing is cached.
/// </summary>
public class TeamForceVisitor : TaskDataProvider.TaskData
{
    public TeamForceVisitor(string id) : base(id)
    {
    }

    public override object GetData()
    {
        return HeroToolkit.TheHeroTeamForce(HeroManager.GetInstance().bag, PetManager.GetInstance().currentPetId, true);
    }
}

public class PlayerRechargeCounter : TaskDataProvider.TaskData
{
    public PlayerRechargeCounter(string id) : base(id)
    {
    }
    /// <summary>
    /// The no-argument form always returns 0. Counts come only from the overload that takes a
    /// recharge type.
    /// </summary>
    public override object GetData()
    {
        return 0;
    }

    public override object GetData(int chargeType)
    {
        return PlayerManager.GetInstance().GetRechargeCount(chargeType);
    }
}


/// <summary>
/// Reads one player, gang or activity attribute, chosen by a PlayerAttType value, from live manager
/// state on each call.
/// </summary>
public class PlayerData : TaskDataProvider.TaskData
{
    #region AtrributeType

    /// <summary>
    /// Attribute fixed at construction and used by the no-argument GetData.
    /// </summary>
    private com.elvitix.mo.message.PlayerAttType mAttribute;

    public PlayerData(string aliasName, com.elvitix.mo.message.PlayerAttType type) : base(aliasName)
    {
        mAttribute = type;
    }

    #endregion



    public override object GetData()
    {
        return GetData((int)mAttribute);
    }

    /// <summary>
    /// Parses a PlayerAttType member name. On failure it returns m_id, the alias passed to the
    /// constructor, so callers get a string instead of 0.
    /// </summary>
    public override object GetData(string param)
    {
        try
        {
            com.elvitix.mo.message.PlayerAttType val = (com.elvitix.mo.message.PlayerAttType)Enum.Parse(typeof(com.elvitix.mo.message.PlayerAttType), param);
            return GetData((int)val);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return m_id;
        }
    }

    /// <summary>
    /// An int that matches no case, including values outside the enum, reaches the default and
    /// returns 0.
    /// </summary>
    public override object GetData(int paramIndex)
    {
        com.elvitix.mo.message.PlayerAttType type = (com.elvitix.mo.message.PlayerAttType)paramIndex;
        switch (type)
        {
            case com.elvitix.mo.message.PlayerAttType.player_lv:
                return PlayerManager.GetInstance().playerLv;
            case com.elvitix.mo.message.PlayerAttType.player_exp:
                return PlayerManager.GetInstance().playerExp;
            case com.elvitix.mo.message.PlayerAttType.player_coin: 
                return PlayerManager.GetInstance().playerGolden;
            case com.elvitix.mo.message.PlayerAttType.player_energy:
                return PlayerManager.GetInstance().playerTiLi;
            case com.elvitix.mo.message.PlayerAttType.player_diamond:
                return PlayerManager.GetInstance().playerDimond; 
            case com.elvitix.mo.message.PlayerAttType.player_name:
                return PlayerManager.GetInstance().playerName; 
            case com.elvitix.mo.message.PlayerAttType.player_icon:
                return PlayerManager.GetInstance().playerIcon;
            case com.elvitix.mo.message.PlayerAttType.player_vip:
                return PlayerManager.GetInstance().vipLevel;
            case com.elvitix.mo.message.PlayerAttType.player_menu:
                return PlayerManager.GetInstance().menuId;
            case com.elvitix.mo.message.PlayerAttType.player_copyProgress:
                return PlayerManager.GetInstance().maxCopyId;
            case com.elvitix.mo.message.PlayerAttType.player_ach:
                return PlayerManager.GetInstance().playerAch;
            case com.elvitix.mo.message.PlayerAttType.player_guideStep:
                return PlayerManager.GetInstance().guideStep;
            case com.elvitix.mo.message.PlayerAttType.player_exp_dynamic:
                return PlayerManager.GetInstance().playerNextLevelExp; 
            case com.elvitix.mo.message.PlayerAttType.player_id:
                return PlayerManager.GetInstance().playerId;
            case com.elvitix.mo.message.PlayerAttType.player_bagsize:
                return PlayerManager.GetInstance().playerBagsize;
            case com.elvitix.mo.message.PlayerAttType.player_daycost_energy:
                return PlayerManager.GetInstance().dayCostEnergy;
            case com.elvitix.mo.message.PlayerAttType.player_starmap_point:
                return PlayerManager.GetInstance().TotalStarMapPoint;
            case com.elvitix.mo.message.PlayerAttType.player_fight_max:
                return PlayerManager.GetInstance().playerFight;
            case com.elvitix.mo.message.PlayerAttType.player_create_time:
                return PlayerManager.GetInstance().playerCreateTime;
            case com.elvitix.mo.message.PlayerAttType.player_arena_point: 
                return PlayerManager.GetInstance().myArenaPoint;
            case com.elvitix.mo.message.PlayerAttType.player_arena_dan: 
                return PlayerManager.GetInstance().myArenaDanClz;
            case com.elvitix.mo.message.PlayerAttType.player_arena_starNum: 
                return PlayerManager.GetInstance().TotalStarMapPoint;
            case com.elvitix.mo.message.PlayerAttType.player_arena_winningStreak: 
                return PlayerManager.GetInstance().myArenaWinStreak;
            case com.elvitix.mo.message.PlayerAttType.player_arena_winningNum: 
                return PlayerManager.GetInstance().myArenaWinNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_failureNum: 
                return PlayerManager.GetInstance().myArenaFailNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_drawNum: 
                return PlayerManager.GetInstance().myArenaDrawNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_nextChgTime: 
                return PlayerManager.GetInstance().myArenaChangeTime;
            case com.elvitix.mo.message.PlayerAttType.player_arena_chgNum: 
                return PlayerManager.GetInstance().myArenaChangeNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_playeroff_group: 
                return PlayerManager.GetInstance().myPlayoffGroup;
            case com.elvitix.mo.message.PlayerAttType.player_arena_practise_failureNum: 
                return PlayerManager.GetInstance().myPracticeFailNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_practise_winningNum:
                return PlayerManager.GetInstance().myPracticeWinNum;
            case com.elvitix.mo.message.PlayerAttType.player_arena_point_daywin:
                return PlayerManager.GetInstance().myArenaPoint_dayWin; 
            case com.elvitix.mo.message.PlayerAttType.player_arena_point_dayfail:
                return PlayerManager.GetInstance().myArenaPoint_dayFail; 
            case com.elvitix.mo.message.PlayerAttType.player_arena_practise_daywin:
                return PlayerManager.GetInstance().myPC_dayWin;
            case com.elvitix.mo.message.PlayerAttType.player_arena_practise_dayfail:
                return PlayerManager.GetInstance().myPC_dayFail;
            case com.elvitix.mo.message.PlayerAttType.player_arena_his_danlv:
                return PlayerManager.GetInstance().myArenaHisMaxLvl;

            #region gang
            // Gang fields need both SociatyManager.instance and myGangInfo. If either is null they
            // return 0, or string.Empty for text fields.
            case com.elvitix.mo.message.PlayerAttType.gang_lv:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.ganglv : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_wglv:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.building_1.data.Level : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_cklv:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.building_2.data.Level : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_limitlv:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.curlvlimit : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_wealth:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.wealth : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_dec:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                   ElviTix.Sociaty.SociatyManager.instance.myGangInfo.description : string.Empty;
            case com.elvitix.mo.message.PlayerAttType.gang_memberCount:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.membercount : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_rank:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.gangrank : 0;
            // Id of the gang's current build, or 0 when there is no gang info or no current build.
            case com.elvitix.mo.message.PlayerAttType.gang_upd_build:
                {
                    ElviTix.Sociaty.GangBuilding build = (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                        ElviTix.Sociaty.SociatyManager.instance.myGangInfo.currBuild : null;
                    return (build != null) ? build.buildid : 0;
                }
            case com.elvitix.mo.message.PlayerAttType.gang_force:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                   ElviTix.Sociaty.SociatyManager.instance.myGangInfo.gangForce : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_pre_name:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.prestige : string.Empty;
            case com.elvitix.mo.message.PlayerAttType.gang_name:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.gangName : string.Empty;
            case com.elvitix.mo.message.PlayerAttType.gang_darkFire:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.croe_1 : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_autoJoin:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.autoJoin : 0;
            case com.elvitix.mo.message.PlayerAttType.gang_battle_rank:
                return (ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null) ?
                    ElviTix.Sociaty.SociatyManager.instance.myGangInfo.battleRank : 0;
            #endregion

            #region baby
            case com.elvitix.mo.message.PlayerAttType.player_spriteProduce:
                return PlayerManager.GetInstance().ChildProduce;
            case com.elvitix.mo.message.PlayerAttType.player_spriteHistorySkill:
                return PlayerManager.GetInstance().ChildHistorySkillId;
            #endregion

            #region 传记
            case com.elvitix.mo.message.PlayerAttType.player_biographyStep:
                return PlayerManager.GetInstance().BiographyStep;
            case com.elvitix.mo.message.PlayerAttType.player_biographyBuyNum:
                return PlayerManager.GetInstance().BiographyBuyNum;
            #endregion

            #region Gang
            // These player gang fields check only SociatyManager.instance and then read its
            // personinfo.
            case com.elvitix.mo.message.PlayerAttType.player_gang_id:
                return (ElviTix.Sociaty.SociatyManager.instance != null) ? 
                    ElviTix.Sociaty.SociatyManager.instance.personinfo.gangid : 0;

            case com.elvitix.mo.message.PlayerAttType.player_gang_title:
                return (ElviTix.Sociaty.SociatyManager.instance != null) ? 
                    (int)ElviTix.Sociaty.SociatyManager.instance.personinfo.gangtitle : 0;

            case com.elvitix.mo.message.PlayerAttType.player_gang_contribution:
                return (ElviTix.Sociaty.SociatyManager.instance != null) ? 
                    ElviTix.Sociaty.SociatyManager.instance.personinfo.gangsocre : 0;

            case com.elvitix.mo.message.PlayerAttType.player_gang_feats:
                return (ElviTix.Sociaty.SociatyManager.instance != null) ? 
                    ElviTix.Sociaty.SociatyManager.instance.personinfo.gangfeat : 0;
            #endregion

            case com.elvitix.mo.message.PlayerAttType.player_isSignInToday:
                // Converts the sign-in flag to 1 or 0 for numeric comparisons.
                return (!PlayerManager.GetInstance().IsSignToday) ? 0 : 1;
            case com.elvitix.mo.message.PlayerAttType.player_monthSignTimes:
                return PlayerManager.GetInstance().MonthSignTimes;
            case com.elvitix.mo.message.PlayerAttType.player_functionSwitch:
                return PlayerManager.GetInstance().playerSwitch;

            case com.elvitix.mo.message.PlayerAttType.player_dispatch_level:
                // Dispatch level and exp read 0 when DispatchManager.instance is null.
                return (DispatchManager.instance != null) ? DispatchManager.instance.dispatchLevel : 0;

            case com.elvitix.mo.message.PlayerAttType.player_dispatch_exp:
                return (DispatchManager.instance != null) ? DispatchManager.instance.dispatchExp : 0;
            case com.elvitix.mo.message.PlayerAttType.player_yuekaDays:
                return PlayerManager.GetInstance().daysMonthPrivilegeCard;
            case com.elvitix.mo.message.PlayerAttType.player_charge_diamon:
                return PlayerManager.GetInstance().chargeDiamon;
            case com.elvitix.mo.message.PlayerAttType.player_charge_amount:
                return PlayerManager.GetInstance().chargeAmount;
            case com.elvitix.mo.message.PlayerAttType.player_memyuekaDays:
                return PlayerManager.GetInstance().daysMemMonthPrivilegeCard;
            case com.elvitix.mo.message.PlayerAttType.player_godswars_todaychgnum:
                return PlayerManager.GetInstance().godswarsTodaychgnum;
            case com.elvitix.mo.message.PlayerAttType.player_godswars_hisrank:
                return PlayerManager.GetInstance().godswarsHisrank;
            case com.elvitix.mo.message.PlayerAttType.haoTianToken:
                // Takes the first child of activity group 50 and casts it with "as", so a child
                // that is not a HaoTianTower yields 0.
                HaoTianTower tower = OperateActivityManager.instance.FindGroup(50).ChildAt(0) as HaoTianTower;
                return (tower != null) ? tower.tallyCount : 0;
            // Any other attribute returns 0.
            default:
                return 0;
        }
    }
}
/// <summary>
/// Exposes the player's function switch word, either whole or one bit at a time.
/// </summary>
public class FuncSwitchVisitor : TaskDataProvider.TaskData
{
    public FuncSwitchVisitor(string id) : base(id)
    {
    }

    public override object GetData()
    {
        return PlayerManager.GetInstance().playerSwitch;
    }

    public override object GetData(int index)
    {
        // Tests one bit of playerSwitch. For example, with playerSwitch 10 (binary 1010), index 3
        // tests 8 and returns 1, while index 2 tests 4 and returns 0. C# masks an int shift count
        // to its low 5 bits, so index 33 tests the same bit as index 1.
        int bit = 1 << index;
        int playerSwitch = PlayerManager.GetInstance().playerSwitch;
        return ((playerSwitch & bit) == 0) ? 0 : 1;
    }
}

/// <summary>
/// Counts visible achievement tasks of one type that are in the complish or done state.
/// </summary>
public class ComplishAchievementCounter : TaskDataProvider.TaskData
{
    public ComplishAchievementCounter(string id) : base(id)
    {
    }

    public override object GetData()
    {
        try
        {
            // The type comes from the shared TaskDataProvider.localParams. The (int) cast needs a
            // boxed int, and if it throws, the catch logs and returns 0.
            int type = (int)TaskDataProvider.localParams.GetValue("type");
            return GetData(type);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return 0;
        }
    }

    public override object GetData(int typeId)
    {
        TaskTypeFilter typeFilter = new TaskTypeFilter();
        typeFilter.typeId = typeId;
        AchievementFilter achFilter = new AchievementFilter(true, false);
        TaskVisibleFilter vfilter = new TaskVisibleFilter(true);
        // A task must pass all three filters (type id, achievement and visible) to be counted.
        AndComplexFilter<BaseTask> filter = new AndComplexFilter<BaseTask>(typeFilter, achFilter, vfilter);
        int count = 0;
        // Sums the complish and done queues. Tasks still in doing are left out here, unlike
        // AllAchievementCounter.
        count += TaskManager.Instance.GetTaskQueue(TaskState.complish, filter).Count;
        count += TaskManager.Instance.GetTaskQueue(TaskState.done, filter).Count;
        return count;
    }
}

/// <summary>
/// Returns 1 if the task with the given id has reached the complish state or later, otherwise 0.
/// </summary>
public class TaskSuccVisitor : TaskDataProvider.TaskData
{
    public TaskSuccVisitor(string alias) : base(alias)
    {
    }

    public override object GetData(int id)
    {
        // Unknown task ids return 0 instead of throwing from the dictionary lookup.
        if (!TaskManager.Instance.allTask.ContainsKey(id))
            return 0;
        // Relies on the ordering of TaskState values: any state that compares at or above complish
        // counts as success.
        if (TaskManager.Instance.allTask[id].statement < TaskState.complish)
            return 0;
        return 1;
    }
}

/// <summary>
/// Counts visible achievement tasks of one type across the doing, complish and done states.
/// </summary>
public class AllAchievementCounter : TaskDataProvider.TaskData
{
    public AllAchievementCounter(string alias) : base(alias)
    {
    }

    public override object GetData()
    {
        try
        {
            // Reads "type" the same way as ComplishAchievementCounter and falls back to 0 on a
            // failed cast.
            int type = (int)TaskDataProvider.localParams.GetValue("type");
            return GetData(type);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return 0;
        }
    }

    public override object GetData(int typeId)
    {
        TaskTypeFilter typeFilter = new TaskTypeFilter();
        typeFilter.typeId = typeId;
        AchievementFilter achFilter = new AchievementFilter(true, false);
        TaskVisibleFilter vfilter = new TaskVisibleFilter(true);
        AndComplexFilter<BaseTask> filter = new AndComplexFilter<BaseTask>(typeFilter, achFilter, vfilter);
        int count = 0;
        // Adds the doing queue to the two queues counted by ComplishAchievementCounter with the
        // same filter, so this total is never smaller than that count.
        count += TaskManager.Instance.GetTaskQueue(TaskState.doing, filter).Count;
        count += TaskManager.Instance.GetTaskQueue(TaskState.complish, filter).Count;
        count += TaskManager.Instance.GetTaskQueue(TaskState.done, filter).Count;
        return count;
    }
}

/// <summary>
/// Turns an int into a dictionary key and returns its text with placeholders filled.
/// </summary>
public class DicVisitor : TaskDataProvider.TaskData
{
    public DicVisitor(string id) : base(id)
    {
    }

    public override object GetData(int param)
    {
        string key = MainToolkit.LookUpDictionary(param);
        // Fills the text's placeholders using '`' as both the opening and closing delimiter, with
        // values from UIParamsPool.m_cacheParam.
        return Strings.GetComplateString(key, '`', '`', UIParamsPool.m_cacheParam);
    }
}

/// <summary>
/// Counts owned heroes, either all of them or only those in a given camp.
/// </summary>
public class HeroCounter : TaskDataProvider.TaskData
{
    public HeroCounter(string id): base(id)
    {
    }

    public override object GetData()
    {
        return HeroManager.GetInstance().allHeroes.Count;
    }

    public override object GetData(int camp)
    {
        int sum = 0;
        // Linear scan over every hero, counting those whose camp equals the argument.
        foreach (ActorData adata in HeroManager.GetInstance().allHeroes.Values)
        {
            if (adata.camp == camp)
            {
                ++sum;
            }
        }
        return sum;
    }
}

/// <summary>
/// Reports hero resonate level, either the highest over all heroes or that of one hero.
/// </summary>
public class HeroResonate : TaskDataProvider.TaskData
{
    public HeroResonate(string id) : base(id)
    {
    }

    public override object GetData()
    {
        // The maximum starts at 0, so an empty roster returns 0 and negative levels never show.
        int max = 0;
        foreach (ActorData adata in HeroManager.GetInstance().allHeroes.Values)
        {
            max = Mathf.Max(max, HeroToolkit.LvOfHeroResonate(adata));
        }
        return max;
    }

    public override object GetData(int heroid)
    {
        ActorData data = HeroManager.GetInstance().GetUnlockedActor(heroid);
        return HeroToolkit.LvOfHeroResonate(data);
    }
}

/// <summary>
/// Counts heroes whose level is at least the given value.
/// </summary>
public class HeroLvCounter : TaskDataProvider.TaskData
{
    public HeroLvCounter(string id): base(id)
    {
    }

    public override object GetData()
    {
        return HeroManager.GetInstance().allHeroes.Count;
    }

    public override object GetData(int lv)
    {
        int sum = 0;
        foreach (ActorData adata in HeroManager.GetInstance().allHeroes.Values)
        {
            // The comparison is >=, so lv 0 or below counts every hero and matches the no-argument
            // count.
            if (adata.level >= lv)
            {
                ++sum;
            }
        }
        return sum;
    }
}

/// <summary>
/// Returns the hero's m_id when GetUnlockedActor finds it, otherwise 0.
/// </summary>
public class HeroLockVisitor : TaskDataProvider.TaskData
{
    public HeroLockVisitor(string id) : base(id)
    {
    }

    public override object GetData(int param)
    {
        ActorData data = HeroManager.GetInstance().GetUnlockedActor(param);
        return (data == null) ? 0 : data.m_id;
    }
}

/// <summary>
/// Returns 1 when the hero id is in the current team bag, otherwise 0.
/// </summary>
public class HeroTeamVisitor : TaskDataProvider.TaskData
{
    public HeroTeamVisitor(string id): base(id)
    {
    }

    public override object GetData(int id)
    {
        return (!HeroManager.GetInstance().bag.Contains(id)) ? 0 : 1;
    }
}

/// <summary>
/// Bit map of player head flags. SetData replaces the bytes, and reads count or test the bits.
/// </summary>
public class PlayerHeadLockVisitor : TaskDataProvider.TaskData
{
    private BitBuffer mPhlmp;

    /// <summary>
    /// Alias for playerHeadLockMapBuffer.
    /// </summary>
    public BitBuffer m_nVisitFlags { get { return playerHeadLockMapBuffer; } }
    public BitBuffer playerHeadLockMapBuffer
    {
        get
        {
            return mPhlmp;
        }
    }

    public PlayerHeadLockVisitor(string id) : base(id)
    {
        // Starts with an empty byte array so reads work before any SetData.
        mPhlmp = new BitBuffer(new byte[0], 1);
    }

    public override bool SetData(object buff)
    {
        try
        {
            // Replaces the whole buffer. A value that is not a byte[] fails the cast, is logged,
            // returns false and keeps the old buffer.
            mPhlmp = new BitBuffer((byte[])buff, 1);
            return true;
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return false;
        }
    }

    public override object GetData()
    {
        if (mPhlmp == null)
        {
            return 0;
        }

        int sum = 0;
        // Scans every bit index below capacity and counts the set ones. For example, a buffer with
        // only bits 0 and 3 set returns 2.
        for (int i = mPhlmp.capacity - 1; i >= 0; --i )
        {
            if (mPhlmp.CheckBit(i))
            {
                sum++;
            }
        }
        return sum;
    }

    public override object GetData(int id)
    {
        if (mPhlmp == null)
        {
            return 0;
        }
        // Tests a single id's bit and returns 1 or 0.
        return (mPhlmp.CheckBit(id)) ? 1 : 0;
    }
}

/// <summary>
/// Exposes fields of one BaseTask, selected by a TaskParam name or index.
/// </summary>
public class TaskVisitor : TaskDataProvider.TaskData
{
	/// <summary>
	/// Member values run from id = 0 to lv = 8 in declaration order. GetData(int) casts to these,
	/// so reordering the members changes which field each index returns.
	/// </summary>
	public enum TaskParam
	{
		id = 0,
		type,
		name,
		icon,
		descript,
		condition,
		statement,
        openCondition,
        lv,
	}

    /// <summary>
    /// Left null by the one-argument constructor, in which case every read returns 0.
    /// </summary>
    private BaseTask m_targetTask;

    public TaskVisitor(string id) : base(id)
    {
    }

    public TaskVisitor(string id, BaseTask task) : base(id)
    {
        m_targetTask = task;
    }

    public override object GetData(string param)
    {
        try
        {
            // Parses a member name such as "descript" and forwards its int value. An unknown name
            // is logged and returns 0.
            TaskParam val = (TaskParam)Enum.Parse(typeof(TaskParam), param);
            return GetData((int)val);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return 0;
        }
    }

    public override object GetData(int id)
    {
        if (m_targetTask == null)
        {
            return 0;
        }

        TaskParam type = (TaskParam)id;
        switch (type)
        {
            case TaskParam.id:
                return m_targetTask.itemdb.m_id;
            case TaskParam.type:
                return m_targetTask.itemdb.type;
            // name returns itemdb.desc, not a separate name field.
            case TaskParam.name:
                return m_targetTask.itemdb.desc;
            case TaskParam.icon:
                return m_targetTask.itemdb.icon;
            case TaskParam.descript:
                // Resolves the description's dictionary text, then fills placeholders delimited by
                // '`' using the shared TaskDataProvider.localParams.
                string dic = Strings.LookUpDictionary(m_targetTask.itemdb.descript);
                return Strings.GetComplateString(dic, '`', '`', TaskDataProvider.localParams);
            case TaskParam.condition:
                return m_targetTask.doing.condID;
            case TaskParam.openCondition:
                return m_targetTask.open.condID;
            case TaskParam.lv:
                return m_targetTask.itemdb.difficulty;
            case TaskParam.statement:
                // The task state is returned as its int value.
                return (int)m_targetTask.statement;
        }
        return 0;
    }
}

/// <summary>
/// Reads a copy's star count from player data, and also carries a separate int value set through
/// SetData.
/// </summary>
public class FBStarVisitor : TaskDataProvider.TaskData
{
    /// <summary>
    /// When true, GetData(int) lowers the star count by 2 and never lets it go below 0.
    /// </summary>
    private bool m_max2Zero = false;
    /// <summary>
    /// Returned by the no-argument GetData. It has no connection to the copy star lookup.
    /// </summary>
    private int m_data = 0;
    public FBStarVisitor(string id): base(id)
    {
    }

    public FBStarVisitor(string id, bool m2z) : base(id)
    {
        m_max2Zero = m2z;
    }

    public override object GetData()
    {
        return m_data;
    }

    public override bool SetData(object data)
    {
        try
        {
            // Needs a boxed int. Other types, such as a long or a string, throw, are logged and
            // return false.
            m_data = (int)data;
            return true;
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(ex.Message, ex);
            return false;
        }
    }

    public override object GetData(int id)
    {
        int location = id;
        // id 0 means the copy for the player's current scene.
        if (id == 0)
        {
            location = DataManager.Instance.player.curSceneId;
        }

        com.elvitix.mo.message.CopyInfo info = DataManager.Instance.player.copyInfo(location);
 
        if (info == null)
        {
            // A copy with no info returns 0 stars.
            return 0;
        }

        int res = info.copyStar;
        // For example, 3 stars gives 1, while 2 or 1 stars give 0. Without the flag the raw count
        // is returned.
        if (m_max2Zero)
        {
            res = (res < 2) ? 0 : res - 2;
        }
        return res;
    }
}

/// <summary>
/// Exposes one TaskReward's type, id, count or name by string key.
/// </summary>
public class RewardVisitor : TaskDataProvider.TaskData
{
    private TaskReward m_data;

    public RewardVisitor(string alias, TaskReward data) : base(alias)
    {
        m_data = data;
    }

    public override object GetData(string param)
    {
        if (m_data == null)
        {
            return 0;
        }

        // type is returned as a string, while id and count are returned as stored. An unrecognised
        // key, or a null reward, returns 0.
        if (param == "type")
        {
            return m_data.type.ToString();
        }
        else if (param == "id")
        {
            return m_data.id;
        }
        else if (param == "count")
        {
            return m_data.count;
        }
        else if (param == "name")
        {
            return TaskReward.GetName(m_data, string.Empty);
        }
        return 0;
    }
}

/// <summary>
/// Looks up a configured constant by id as an int, float or string, depending on the alias.
/// </summary>
public class ConstVisitor : TaskDataProvider.TaskData
{
    private ValueType m_cType;

    public ConstVisitor(string id) : base(id)
    {
        // The alias fixes the value type once: "FConst" selects float, "SConst" selects string,
        // and anything else selects int.
        if (id == "FConst")
        {
            m_cType = ValueType.float_value;
        }
        else if (id == "SConst")
        {
            m_cType = ValueType.str_value;
        }
        else
        {
            m_cType = ValueType.int_value;
        }
    }

    public override object GetData()
    {
        // The no-argument form looks up constant id 0.
        return GetData(0);
    }

    public override object GetData(int id)
    {
        // Routes to the MainToolkit lookup that matches the type chosen in the constructor. The
        // trailing 0 covers any other m_cType value.
        switch (m_cType)
        {
            case ValueType.int_value:
                return MainToolkit.ConstInteger(id);
            case ValueType.float_value:
                return MainToolkit.ConstFloat(id);
            case ValueType.str_value:
                return MainToolkit.ConstString(id);
        }
        return 0;
    }
}
