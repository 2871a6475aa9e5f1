/// <summary>
/// Records one player attribute update as a pair of integers, the value before and after, and
/// applies the update to shared player state. An AttStruct from a message enters through the
/// constructor or SetValueAndSyncPlayer, which take the attribute type from the message and hand it
/// to DefaultSync. DefaultSync reads the current stored value into oldValue, writes the new one
/// into PlayerManager or another shared manager, and records newValue. The change properties then
/// compare the two numbers. The static methods map an attribute type to a localized name,
/// description or icon name. Being a struct, each copy holds its own pair, so an update made
/// through one copy doesn't reach another.
/// </summary>
public struct PlayerProperty
{
    /// <summary>
    /// Decides which branch DefaultSync takes, and is replaced by the type carried in each
    /// AttStruct passed to SetValueAndSyncPlayer.
    /// </summary>
    private com.elvitix.mo.message.PlayerAttType mAttType;
    /// <summary>
    /// Stored value read just before the last update. Branches that track no number leave it as it
    /// was, which is 0 after construction.
    /// </summary>
    private int mOldValue;
    /// <summary>
    /// Value after the last update. It is usually the raw message value, but some branches read it
    /// back from PlayerManager instead.
    /// </summary>
    private int mattNewValue;
    /// <summary>
    /// Creates a pair with both values at 0 and leaves PlayerManager untouched; SetValue can later
    /// push a value for this type.
    /// </summary>
    public PlayerProperty(com.elvitix.mo.message.PlayerAttType type)
    {
        mAttType = type;
        mOldValue = 0;
        mattNewValue = 0;
    }
    /// <summary>
    /// Starts as player_none so that a null att leaves an inert pair. Otherwise the message type
    /// replaces it, and DefaultSync applies the value to shared player state during construction.
    /// </summary>
    public PlayerProperty(com.elvitix.mo.message.AttStruct att)
    {
        mAttType = com.elvitix.mo.message.PlayerAttType.player_none;
        mOldValue = 0;
        mattNewValue = 0;
        SetValueAndSyncPlayer(att);
    }
    public com.elvitix.mo.message.PlayerAttType type
    {
        get
        {
            return mAttType;
        }
    }
    public com.elvitix.mo.message.PlayerAttType att { get { return type; } }
    public int oldValue
    {
        get
        {
            return mOldValue;
        }
    }
    public int newValue
    {
        get
        {
            return mattNewValue;
        }
    }
    /// <summary>
    /// Signed difference: old 120 and new 150 give 30, while new 90 gives -30. isUpChg, isDownChg
    /// and chgValueAbs read the same two fields.
    /// </summary>
    public int chgValue
    {
        get
        {
            return mattNewValue - mOldValue;
        }
    }
    public bool isUpChg
    {
        get
        {
            return mattNewValue > mOldValue;
        }
    }
    public bool isDownChg
    {
        get
        {
            return mattNewValue < mOldValue;
        }
    }
    /// <summary>
    /// For old 120 and new 90 this gives 30. Equal values give 0, and then isUpChg and isDownChg
    /// are both false.
    /// </summary>
    public int chgValueAbs
    {
        get
        {
            return UnityEngine.Mathf.Abs(mattNewValue - mOldValue);
        }
    }
    /// <summary>
    /// With bSyncPlayer true, the value takes the same path as a server message: an AttStruct is
    /// built with this pair's type, so PlayerManager and oldValue update too. With false, only
    /// newValue changes, oldValue keeps its earlier reading and no shared state is touched.
    /// </summary>
    public void SetValue(int nValue, bool bSyncPlayer)
    {
        if (bSyncPlayer)
        {
            com.elvitix.mo.message.AttStruct att = new com.elvitix.mo.message.AttStruct();
            att.type = (int)mAttType;
            att.intValue = nValue;
            SetValueAndSyncPlayer(att);
        }
        else
        {
            mattNewValue = nValue;
        }
    }
    /// <summary>
    /// Most cases keep one order: read the stored value into mOldValue, then write the new value,
    /// then set mattNewValue. Reading after the write would make every change 0. Cases that only
    /// store a string, a byte payload or a timestamp leave both numbers as they were. The locals
    /// declared up front each serve a single case.
    /// </summary>
    private void DefaultSync(com.elvitix.mo.message.AttStruct att)
    {
        long milliseconds = 0L;
        int nScore = 0;
        string[] energyEx;
        int initValue;
        float tempSec;
        double tempcharge;
        int nIndex;
        int nstate;
        com.elvitix.mo.message.CopyInfo copy;
        long nextTime;
        string[] point;
        float tempBioSec;
        long nextTime_1;
        long nextTime_2;
        switch (mAttType)
        {
        case com.elvitix.mo.message.PlayerAttType.player_id:
            // player_id and player_lv follow the common order of read, write and record.
            mOldValue = PlayerManager.GetInstance().mid;
            PlayerManager.GetInstance().mid = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_lv:
            mOldValue = (int)PlayerManager.GetInstance().mplayerLv;
            PlayerManager.GetInstance().mplayerLv = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_exp:
            // A null strValue leaves mlastExp as it was. A non-numeric one resets it to 0, so
            // "350" stores 350 and "abc" stores 0.
            if (att.strValue != null)
            {
                nScore = 0;
                if (int.TryParse(att.strValue, out nScore))
                {
                    PlayerManager.GetInstance().mlastExp = nScore;
                }
                else
                {
                    PlayerManager.GetInstance().mlastExp = 0;
                }
            }
            mOldValue = PlayerManager.GetInstance().mplayerExp;
            PlayerManager.GetInstance().mplayerExp = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_coin:
            mOldValue = (int)PlayerManager.GetInstance().mplayerCoin;
            PlayerManager.GetInstance().mplayerCoin = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_ach:
            // player_ach reads and writes mcash, so its pair tracks that field.
            mOldValue = PlayerManager.GetInstance().mcash;
            PlayerManager.GetInstance().mcash = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_energy:
            // Energy is handed to EnergyTick rather than written here. newValue is read back from
            // mcurEnergy afterwards, so it shows the stored energy after the reset, not
            // necessarily att.intValue.
            mOldValue = (int)PlayerManager.GetInstance().mcurEnergy;
            if (string.IsNullOrEmpty(att.strValue))
            {
                EnergyTick.ResetEnergy(att.intValue);
            }
            else
            {
                // strValue holds two comma-separated fields, a starting value and a time in
                // milliseconds: "12,30000" resets to 12 with 30 seconds. A field that fails to
                // parse becomes 0. Any other field count falls back to att.intValue with no time.
                energyEx = att.strValue.Split(new char[]{
                    ','
                });
                if (energyEx.Length == 2)
                {
                    int.TryParse(energyEx[0], out initValue);
                    float.TryParse(energyEx[1], out tempSec);
                    tempSec /= 1000f;
                    EnergyTick.ResetEnergy(initValue, tempSec);
                }
                else
                {
                    EnergyTick.ResetEnergy(att.intValue);
                }
            }
            mattNewValue = (int)PlayerManager.GetInstance().mcurEnergy;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_copyProgress:
            mOldValue = PlayerManager.GetInstance().mcopyProgress;
            PlayerManager.GetInstance().mcopyProgress = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_diamond:
            mOldValue = (int)PlayerManager.GetInstance().mdiamond;
            PlayerManager.GetInstance().mdiamond = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_name:
            // Name and icon record no number, so oldValue and newValue stay as they were.
            PlayerManager.GetInstance().mplayerName = att.strValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_icon:
            PlayerManager.GetInstance().mplayerIcon = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_vip:
            mOldValue = PlayerManager.GetInstance().mvipLevel;
            // GoodsManager is notified before mvipLevel is overwritten, so it receives the old and
            // new levels together.
            ElviTix.Manager.GoodsManager.Instance.OnPlayerVipChanged(PlayerManager.GetInstance().mvipLevel, att.intValue);
            PlayerManager.GetInstance().mvipLevel = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_menu:
            // menuID is read before UpdateFunc runs, so oldValue holds the earlier value. The int
            // is cast to uint unchecked, so a negative value passes its bit pattern.
            mOldValue = PlayerManager.GetInstance().menuID;
            PlayerManager.GetInstance().UpdateFunc((uint)att.intValue);
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_guideStep:
            mOldValue = PlayerManager.GetInstance().mguideStep;
            PlayerManager.GetInstance().mguideStep = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_heads:
            // The byte payload is handed on as an array, and no number is recorded for this type.
            TaskDataProvider.Instance.SetData("R14", att.bytesValue.ToByteArray());
            break;
        case com.elvitix.mo.message.PlayerAttType.player_create_time:
            // A strValue that doesn't parse as a long leaves the stored creation time unchanged.
            if (long.TryParse(att.strValue, out milliseconds))
            {
                PlayerManager.GetInstance().playerCreateTime = milliseconds;
            }
            break;
        case com.elvitix.mo.message.PlayerAttType.player_bagsize:
            mOldValue = PlayerManager.GetInstance().mbagMaxNum;
            // The stored size never drops below minBagMaxNum, but newValue keeps the message
            // value. If 20 is sent and the minimum is 50, then 50 is stored and newValue is 20.
            PlayerManager.GetInstance().mbagMaxNum = UnityEngine.Mathf.Max(att.intValue, BagData.Instance.minBagMaxNum);
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_lineup_arena:
            // Lineups arrive as strings and are parsed under the matching lineup type; no number
            // is recorded.
            HeroToolkit.ParseLineUp(att.strValue, com.elvitix.mo.message.LineupType.LINEUP_ARENA);
            break;
        case com.elvitix.mo.message.PlayerAttType.player_lineup_copy:
            HeroToolkit.ParseLineUp(att.strValue, com.elvitix.mo.message.LineupType.LINEUP_COPY);
            break;
        case com.elvitix.mo.message.PlayerAttType.player_lineup_godswars:
            HeroToolkit.ParseLineUp(att.strValue, com.elvitix.mo.message.LineupType.LINEUP_GODSWARS_DEFEND);
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_point:
            mOldValue = PlayerManager.GetInstance().mpvpPoints;
            PlayerManager.GetInstance().mpvpPoints = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_dan:
            mOldValue = PlayerManager.GetInstance().mpvpDanId;
            PlayerManager.GetInstance().mpvpDanId = att.intValue;
            // RankManager also receives the new dan id, alongside the PlayerManager field.
            RankManager.UpdateMyDanId(att.intValue);
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_starNum:
            mOldValue = PlayerManager.GetInstance().mpvpStarNum;
            PlayerManager.GetInstance().mpvpStarNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_winningStreak:
            mOldValue = PlayerManager.GetInstance().mpvpWinStreak;
            PlayerManager.GetInstance().mpvpWinStreak = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_winningNum:
            mOldValue = PlayerManager.GetInstance().mpvpWinNum;
            PlayerManager.GetInstance().mpvpWinNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_failureNum:
            mOldValue = PlayerManager.GetInstance().mpvpFailNum;
            PlayerManager.GetInstance().mpvpFailNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_drawNum:
            mOldValue = PlayerManager.GetInstance().mpvpDrawNum;
            PlayerManager.GetInstance().mpvpDrawNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_nextChgTime:
            // A failed parse leaves mpvpNextChangeTime as it was, and timestamps record no old/new
            // pair.
            nextTime = 0;
            if (long.TryParse(att.strValue, out nextTime))
            {
                PlayerManager.GetInstance().mpvpNextChangeTime = nextTime;
            }
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_chgNum:
            mOldValue = PlayerManager.GetInstance().mpvpChangeNum;
            PlayerManager.GetInstance().mpvpChangeNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_playeroff_group:
            mOldValue = PlayerManager.GetInstance().mpvpLastGroup;
            PlayerManager.GetInstance().mpvpLastGroup = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_point_daywin:
            mOldValue = PlayerManager.GetInstance().mpointDayWin;
            PlayerManager.GetInstance().mpointDayWin = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_point_dayfail:
            mOldValue = PlayerManager.GetInstance().mpointDayFail;
            PlayerManager.GetInstance().mpointDayFail = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_practise_daywin:
            mOldValue = PlayerManager.GetInstance().mpractiseDayWin;
            PlayerManager.GetInstance().mpractiseDayWin = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_practise_dayfail:
            mOldValue = PlayerManager.GetInstance().mpractiseDayFail;
            PlayerManager.GetInstance().mpractiseDayFail = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_practise_winningNum:
            mOldValue = PlayerManager.GetInstance().mpractiseWinNum;
            PlayerManager.GetInstance().mpractiseWinNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_practise_failureNum:
            mOldValue = PlayerManager.GetInstance().mpractiseFailNum;
            PlayerManager.GetInstance().mpractiseFailNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_his_danlv:
            mOldValue = PlayerManager.GetInstance().mpvpHistoryId;
            PlayerManager.GetInstance().mpvpHistoryId = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_stronger_points:
            mOldValue = PlayerManager.GetInstance().mpvpMaxPoint;
            PlayerManager.GetInstance().mpvpMaxPoint = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_abend:
            mOldValue = PlayerManager.GetInstance().mpvpIsAbend;
            PlayerManager.GetInstance().mpvpIsAbend = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_arena_stronger_state:
            mOldValue = PlayerManager.GetInstance().mpvpStrongerState;
            PlayerManager.GetInstance().mpvpStrongerState = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_daycost_energy:
            mOldValue = PlayerManager.GetInstance().mcostEnergy;
            PlayerManager.GetInstance().mcostEnergy = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_fight_max:
            mOldValue = PlayerManager.GetInstance().mfight_max;
            PlayerManager.GetInstance().mfight_max = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_spriteProduce:
            mOldValue = PlayerManager.GetInstance().mSpriteProduce;
            PlayerManager.GetInstance().mSpriteProduce = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_spriteHistorySkill:
            PlayerManager.GetInstance().mHotEquipSkill = att.strValue;
            break;
        // Only the timer is reset here; the step count is written by ResetPoint. The first
        // comma field is in milliseconds. A value of 0, or one that fails to parse, resets without
        // a time, and for example "45000" passes 45 seconds.
        case com.elvitix.mo.message.PlayerAttType.player_biographyStep:
            mOldValue = PlayerManager.GetInstance().mLeftBiographyCount;
            if (string.IsNullOrEmpty(att.strValue))
            {
                BiographyPointTick.ResetPoint(att.intValue);
            }
            else
            {
                point = att.strValue.Split(new char[]{
                    ','
                });
                // Split always returns at least one element, so point[0] exists even without a
                // comma, and any later fields are ignored.
                float.TryParse(point[0], out tempBioSec);
                if (tempBioSec == 0f)
                {
                    BiographyPointTick.ResetPoint(att.intValue);
                }
                else
                {
                    tempBioSec /= 1000f;
                    BiographyPointTick.ResetPoint(att.intValue, tempBioSec);
                }
            }
            // newValue comes from the message, while oldValue came from the step count, so the
            // change depends on what ResetPoint stores.
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_biographyBuyNum:
            mOldValue = PlayerManager.GetInstance().mbiographyBuy;
            PlayerManager.GetInstance().mbiographyBuy = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_answered_times:
            mOldValue = PlayerManager.GetInstance().mkeeperAnswer;
            PlayerManager.GetInstance().mkeeperAnswer = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_copyState:
            // Copy state, copy counts and reset counts arrive as byte payloads that are passed
            // whole to mFbInfo; none of them records a number.
            DataManager.Instance.mFbInfo.setFbState(att.bytesValue.ToByteArray());
            break;
        case com.elvitix.mo.message.PlayerAttType.player_charge_diamon:
            mOldValue = PlayerManager.GetInstance().mrmb;
            PlayerManager.GetInstance().mrmb = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_charge_amount:
            // The amount is a decimal string. On success mrmbCharge keeps the full double while
            // both numbers are truncated, so "99.9" after 50.5 gives oldValue 50 and newValue 99.
            // On failure nothing changes.
            if (double.TryParse(att.strValue, out tempcharge))
            {
                mOldValue = (int)PlayerManager.GetInstance().mrmbCharge;
                PlayerManager.GetInstance().mrmbCharge = tempcharge;
                mattNewValue = (int)tempcharge;
            }
            break;
        case com.elvitix.mo.message.PlayerAttType.player_charge_product_purchase_statis:
            // The whole AttStruct is handed to SetRechargeCount, and no number is recorded here.
            PlayerManager.GetInstance().SetRechargeCount(att);
            break;
        case com.elvitix.mo.message.PlayerAttType.player_procopy_num:
            DataManager.Instance.mFbInfo.setFBNum(att.bytesValue.ToByteArray());
            break;
        case com.elvitix.mo.message.PlayerAttType.player_procopy_reset_num:
            DataManager.Instance.mFbInfo.setFBRefreshTimes(att.bytesValue.ToByteArray());
            break;
        case com.elvitix.mo.message.PlayerAttType.player_onecopy_state:
            // intValue is the copy index and strValue is its new state. int.Parse throws if
            // strValue isn't an integer, so this case needs a numeric string.
            nIndex = att.intValue;
            nstate = int.Parse(att.strValue);
            copy = DataManager.Instance.mFbInfo.copyInfo(nIndex);
            copy.mState = nstate;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_charge_product_state:
            if (long.TryParse(att.strValue, out nextTime_2))
            {
                PlayerManager.GetInstance().mpurchaseExpirationTime = nextTime_2;
            }
            break;
        case com.elvitix.mo.message.PlayerAttType.player_isSignInToday:
            // The stored flag is a bool, mapped to 0 or 1 for oldValue. Any nonzero message value
            // counts as signed in, and newValue keeps it raw, so 2 stores true with newValue 2.
            int oldSign = PlayerManager.GetInstance().misSignInToday ? 1 : 0;
            mOldValue = oldSign;
            PlayerManager.GetInstance().misSignInToday = att.intValue != 0;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_monthSignTimes:
            mOldValue = PlayerManager.GetInstance().msignInTotalTime;
            PlayerManager.GetInstance().msignInTotalTime = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_monthFillSignTimes:
            mOldValue = PlayerManager.GetInstance().msignInMouthAddTimes;
            PlayerManager.GetInstance().msignInMouthAddTimes = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_yuekaDays:
            // Only the timestamp mdygetTime is written. oldValue and newValue both read mdyDays,
            // before and after the write, so any change depends on what mdyDays reports once the
            // time is updated. A failed parse leaves the time unchanged, and nextTime_1 is reused
            // by the next case.
            mOldValue = PlayerManager.GetInstance().mdyDays;
            if (long.TryParse(att.strValue, out nextTime_1))
            {
                PlayerManager.GetInstance().mdygetTime = nextTime_1;
            }
            mattNewValue = PlayerManager.GetInstance().mdyDays;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_memyuekaDays:
            // Same pattern as the case above, applied to the mMdy fields.
            mOldValue = PlayerManager.GetInstance().mMdyDays;
            if (long.TryParse(att.strValue, out nextTime_1))
            {
                PlayerManager.GetInstance().mMdygetTime = nextTime_1;
            }
            mattNewValue = PlayerManager.GetInstance().mMdyDays;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_functionSwitch:
            mOldValue = PlayerManager.GetInstance().mfuncState;
            PlayerManager.GetInstance().mfuncState = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_godswars_todaychgnum:
            mOldValue = PlayerManager.GetInstance().mGodChangeNum;
            PlayerManager.GetInstance().mGodChangeNum = att.intValue;
            mattNewValue = att.intValue;
            break;
        case com.elvitix.mo.message.PlayerAttType.player_godswars_nextchgtime:
            // Same rule as the arena timestamp: a failed parse leaves mGodNextChangeTime
            // unchanged.
            nextTime_2 = 0;
            if (long.TryParse(att.strValue, out nextTime_2))
            {
                PlayerManager.GetInstance().mGodNextChangeTime = nextTime_2;
            }
            break;
        case com.elvitix.mo.message.PlayerAttType.player_godswars_hisrank:
            mOldValue = PlayerManager.GetInstance().mGodHistoryrank;
            PlayerManager.GetInstance().mGodHistoryrank = att.intValue;
            mattNewValue = att.intValue;
            break;
        // Unlisted types, including player_exp_dynamic and the gang types handled by the static
        // lookups, change nothing here.
        default:
            break;
        }
    }
    /// <summary>
    /// A null att returns at once, leaving the type and both numbers unchanged. Otherwise the
    /// message type replaces mAttType before DefaultSync, so one pair can be reused for another
    /// attribute. Numbers left from the earlier type remain for cases that record none.
    /// </summary>
    public void SetValueAndSyncPlayer(com.elvitix.mo.message.AttStruct att)
    {
        if (att == null)
        {
            return;
        }
        mAttType = (com.elvitix.mo.message.PlayerAttType)att.type;
        DefaultSync(att);
    }
    /// <summary>
    /// Returns a localized display name, or null for any unlisted type, so callers must handle
    /// null. For player_heads, id is a HeadList key and the entry's name is returned, or null if
    /// there is no entry; other types ignore id. exp and exp_dynamic share one name.
    /// </summary>
    public static string NameOfPlayerAtt(com.elvitix.mo.message.PlayerAttType type, int id = 0)
    {
        ElviTix.TableUtility.HeadList content;
        switch (type)
        {
        case com.elvitix.mo.message.PlayerAttType.player_heads:
            content = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeadList), id) as ElviTix.TableUtility.HeadList;
            return content == null ? null : content.name;
        case com.elvitix.mo.message.PlayerAttType.player_exp:
        case com.elvitix.mo.message.PlayerAttType.player_exp_dynamic:
            return Strings.LookUpDictionary(30677);
        case com.elvitix.mo.message.PlayerAttType.player_energy:
            return Strings.LookUpDictionary(30678);
        case com.elvitix.mo.message.PlayerAttType.player_coin:
            return Strings.LookUpDictionary(30681);
        case com.elvitix.mo.message.PlayerAttType.player_diamond:
            return Strings.LookUpDictionary(30680);
        case com.elvitix.mo.message.PlayerAttType.player_ach:
            return Strings.LookUpDictionary(30679);
        case com.elvitix.mo.message.PlayerAttType.player_gang_contribution:
            return Strings.LookUpDictionary(240320);
        case com.elvitix.mo.message.PlayerAttType.player_gang_feats:
            return Strings.LookUpDictionary(240321);
        case com.elvitix.mo.message.PlayerAttType.gang_wealth:
            return Strings.LookUpDictionary(240319);
        case com.elvitix.mo.message.PlayerAttType.gang_darkFire:
            return Strings.LookUpDictionary(240427);
        case com.elvitix.mo.message.PlayerAttType.player_dispatch_exp:
            return Strings.LookUpDictionary(30610);
        case com.elvitix.mo.message.PlayerAttType.haoTianToken:
            return Strings.LookUpDictionary(30561);
        case com.elvitix.mo.message.PlayerAttType.player_biographyStep:
            return Strings.LookUpDictionary(30617);
        default:
            return null;
        }
    }
    /// <summary>
    /// Mirrors NameOfPlayerAtt with description keys, but player_heads still returns the HeadList
    /// name. gang_wealth and gang_darkFire use the same keys as NameOfPlayerAtt, so their name and
    /// description text match.
    /// </summary>
    public static string DescriptOfPlayerAtt(com.elvitix.mo.message.PlayerAttType type, int id)
    {
        ElviTix.TableUtility.HeadList content;
        switch (type)
        {
        case com.elvitix.mo.message.PlayerAttType.player_heads:
            content = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeadList), id) as ElviTix.TableUtility.HeadList;
            return content == null ? null : content.name;
        case com.elvitix.mo.message.PlayerAttType.player_exp:
        case com.elvitix.mo.message.PlayerAttType.player_exp_dynamic:
            return Strings.LookUpDictionary(240627);
        case com.elvitix.mo.message.PlayerAttType.player_energy:
            return Strings.LookUpDictionary(240628);
        case com.elvitix.mo.message.PlayerAttType.player_coin:
            return Strings.LookUpDictionary(240625);
        case com.elvitix.mo.message.PlayerAttType.player_diamond:
            return Strings.LookUpDictionary(240626);
        case com.elvitix.mo.message.PlayerAttType.player_ach:
            return Strings.LookUpDictionary(241196);
        case com.elvitix.mo.message.PlayerAttType.player_gang_contribution:
            return Strings.LookUpDictionary(240352);
        case com.elvitix.mo.message.PlayerAttType.player_gang_feats:
            return Strings.LookUpDictionary(240353);
        case com.elvitix.mo.message.PlayerAttType.gang_wealth:
            return Strings.LookUpDictionary(240319);
        case com.elvitix.mo.message.PlayerAttType.gang_darkFire:
            return Strings.LookUpDictionary(240427);
        case com.elvitix.mo.message.PlayerAttType.player_dispatch_exp:
            return Strings.LookUpDictionary(40610);
        case com.elvitix.mo.message.PlayerAttType.haoTianToken:
            return Strings.LookUpDictionary(40561);
        case com.elvitix.mo.message.PlayerAttType.player_biographyStep:
            return Strings.LookUpDictionary(40617);
        default:
            return null;
        }
    }
    /// <summary>
    /// Returns an icon name. For player_heads it is the headIcon of the HeadList entry keyed by
    /// icon, or null if absent. Unlike the name lookups, exp and exp_dynamic get separate icons,
    /// and player_bagsize has an icon but no name. Three types return literal sprite names rather
    /// than ConstString entries, and unlisted types give null.
    /// </summary>
    public static string IconOfPlayerAtt(com.elvitix.mo.message.PlayerAttType type, int icon = 0)
    {
        ElviTix.TableUtility.HeadList content;
        switch (type)
        {
        case com.elvitix.mo.message.PlayerAttType.player_heads:
            content = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeadList), icon) as ElviTix.TableUtility.HeadList;
            return content == null ? null : content.headIcon;
        case com.elvitix.mo.message.PlayerAttType.player_exp_dynamic:
            return MainToolkit.ConstString(234);
        case com.elvitix.mo.message.PlayerAttType.player_exp:
            return MainToolkit.ConstString(102);
        case com.elvitix.mo.message.PlayerAttType.player_coin:
            return MainToolkit.ConstString(101);
        case com.elvitix.mo.message.PlayerAttType.player_diamond:
            return MainToolkit.ConstString(104);
        case com.elvitix.mo.message.PlayerAttType.player_ach:
            return MainToolkit.ConstString(106);
        case com.elvitix.mo.message.PlayerAttType.player_energy:
            return MainToolkit.ConstString(103);
        case com.elvitix.mo.message.PlayerAttType.player_bagsize:
            return MainToolkit.ConstString(124);
        case com.elvitix.mo.message.PlayerAttType.player_gang_contribution:
            return MainToolkit.ConstString(71);
        case com.elvitix.mo.message.PlayerAttType.player_gang_feats:
            return MainToolkit.ConstString(72);
        case com.elvitix.mo.message.PlayerAttType.gang_wealth:
            return MainToolkit.ConstString(73);
        case com.elvitix.mo.message.PlayerAttType.gang_darkFire:
            return MainToolkit.ConstString(134);
        case com.elvitix.mo.message.PlayerAttType.player_dispatch_exp:
            return "itemicons0.Dispatch_exp";
        case com.elvitix.mo.message.PlayerAttType.haoTianToken:
            return "itemicons0.TSLicon";
        case com.elvitix.mo.message.PlayerAttType.player_biographyStep:
            return "itemicons0.xingdongdian";
        default:
            return null;
        }
    }
}
