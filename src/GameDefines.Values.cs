using UnityEngine;

/// <summary>
/// Tuning values, text colours and limits that the game code reads from GameDefines and that no
/// table sets. The values are the plain defaults chosen where no caller fixes them.
/// </summary>
public partial class GameDefines
{
    // Hero quality and stars: quality runs up to red, stars up to five.
    public enum BreakThroughValue { RED = 6 }
    public const int HERO_MAX_QUALITY = (int)BreakThroughValue.RED;
    public const int HERO_MAX_STAR = 5;
    public const int HeroStarLvMax = HERO_MAX_STAR;

    // Copies: daily resets and sweeps.
    public const int copyMaxCount = 3;
    public const int COPY_DAILY_MOPPINGUP_TIMES = 3;

    /// <summary>The region the server named for this account, the same value as m_PackageRegionBelongInfo.</summary>
    public static com.elvitix.mo.message.RegionBelongInfo belongRegionM { get { return m_PackageRegionBelongInfo; } set { m_PackageRegionBelongInfo = value; } }
    public static GameDefines Instance { get { return m_pInstance; } }
    public static GameDefines ref_instance { get { return m_pInstance; } }
    /// <summary>The version text the version window shows.</summary>
    public string VERSION = "1.0";

    // Combat: clamps and level factors of the damage, heal and defence formulas.
    public const float ATTR_ACT_DEFEND_BASE = 0.5f;
    public const float DISPLAYED_EQUIPMENT_POWER = 1f;
    public const float MILLION = 1000000f;
    public const float EQUIP_DEFENCE_FACTOR = 1f;
    public const float EQUIP_ATTR_LEVEL_FACTOR = 1f;
    public const float DEFEND_LEVEL_FACTOR = 100f;
    public const float MORAL_UNIT_BASE = 100f;
    public const float BatlLevelFactor = 100f;
    public const float HeroStarBaoShiStartVal = 100f;
    public const float CRIT_RATE_MIN = 0f;
    public const float CRIT_RATE_MAX = 1f;
    public const float CRIT_HURT_MIN = 0.5f;
    public const float CRIT_HURT_MAX = 2f;
    public const float HEALED_MIN = 0f;
    public const float HEALED_MAX = 2f;
    public const float BLOOD_MIN = 0f;
    public const float BLOOD_MAX = 1f;
    public const float ATTACK_SPEED_MIN = 0.5f;
    public const float ATTACK_SPEED_MAX = 2f;
    // Dodge, defence and mana cost clamps.
    public const float DODGE_MIN = 0f;
    public const float DODGE_MAX = 1f;
    public const float DEFEND_MIN = 0f;
    public const float DEFEND_MAX = 1f;
    public const float MP_COST_MIN = 0f;
    public const float MP_COST_MAX = 1000f;
    /// <summary>Share of the maximum hp up to which a hit counts as little, small, then middle (ActorDummy.CheckHurtAmount).</summary>
    public static float[] HURT_AMOUNT_SHARES = new float[] { 0.1f, 0.3f, 0.5f };
    public const float RECOVER_HP_RATE = 0.1f;
    public const float RECOVER_MP = 10f;
    public const float forceless_skill_delay = 1f;
    public const float s_ForceMoveTime = 3f;
    public const float moveProportion = 5f;
    public const float MOVESPEED = 5f;
    public const int sBaseAI = 1;
    /// <summary>Out of 10000.</summary>
    public const int BuryTreasureProb = 1000;
    public static int strPerfectWinID;
    public static int strPerfectName;

    // Arena and guild battles.
    public const int s_Arena_SyncFrames = 1;
    public const float s_iArenaHeartBeatDeltaTime = 5f;
    public const float s_Arena_Disconnect_Time = 30f;
    public const int s_Arena_PingTime_Limit = 500;
    // The fewest actions a gods wars record replays with (GodsWarsRecordItem, 345 below it): as the
    // summary's own check (NB_ARENA_ROUND, on the same count), a fight over in its first blows is not
    // worth playing; a fought one, a blow a turn each side, holds more.
    public const int CC_BOUT_MAX = NB_ARENA_ROUND;
    public const int NB_ARENA_ROUND = 3;
    public const float BALANCE_FIRST_DELAY = 30f;
    public const int BALANCE_INCREMENT = 10;

    // Seconds.
    public const int CItemUnionRate = 3600;
    public const int ruinsPeriod = 3600;

    // Dispatch.
    public const int DISPATCH_TEAMSUM = 5;
    public const int DISPATCH_EXP_ATTRIBUTE = 1;

    // Text colours (NGUI colour codes).
    public const string R = "[ff0000]";
    public const string G = "[00ff00]";
    public const string STRING_COLOR_RED = R;
    public const string STRING_COLOR_GREEN = G;
    public const string DISPATCH_ADD_ATTR_FAIL = R;
    public const string DISPATCH_GREEN = G;
    public const string ITEM_MINUS = R;
    public const string COLORWHITE = "[ffffff]";
    public const string COLORBOXTEXT = "[f0e6c8]";
    public const string COLOR_WORDGREEN = G;
    public const string COLOR_WORDBLUE = "[00a0ff]";
    public const string COLOR_WORDORANGE = "[ff9000]";
    public const string COLOR_WORDBROWN = "[a06030]";
    public const string output_attrcolor = G;
    public const string output_HighlightColor = "[ffff00]";
    public const string output_GrayColor = "[9f9f9f]";
}
