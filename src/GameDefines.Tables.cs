/*
 * Static tuning fields shared through the partial GameDefines type itself. Only refinedNumber has
 * an initialiser, so every other int and float reads 0 and every other array reads null until
 * something assigns it, and code that runs before then sees those defaults.
 */
using System.Collections.Generic;

/// <summary>
/// The tuning values that TableManager.BuildFinished copies from the const table (ConstDefinition)
/// once the tables are built, and the region tables' settings.
/// </summary>
public partial class GameDefines
{
    public static int roleMaxLevel;
    public static float roleShowLevel;
    public static float roleTowerShowScreen;
    public static float trainRoleMoveLeftMaxX;
    public static float trainRoleMoveRightMaxX;
    public static float trainRoleMoveUpMaxY;
    public static float trainRoleMoveDownMaxY;
    public static float trainRoleMoveCenterMaxX;
    public static float trainRoleMoveCenterMaxY;
    public static float roleBaseScale;
    public static float roleStandardSpeed;
    public static float roleCombatMoveCenterMaxX;
    public static float roleCombatMoveCenterMaxY;
    public static float roleFarInterval;
    public static float roleCenterFarMoveBx;
    public static float roleCenterFarMoveBy;
    public static float roleCenterFarMoveSpeed;
    public static float roleFarLimitValue;
    public static float roleFarCombatInterval;
    public static float combatEffectIntroduceShowTimer;
    /// <summary>
    /// Null until assigned, like pixmobOpenAndClose and vipSpecialFunctionDatabase, so a reader
    /// that indexes it before then throws NullReferenceException.
    /// </summary>
    public static float[] battlePartnerLevel;
    public static int campMax;
    public static int campMaxBig;
    public static float camp3v3Time;
    public static float camp5v5Time;
    public static float camp2v2Time;
    public static float camp6v6Time;
    public static float allServerDelayTime;
    public static int singDungeonMaxStance;
    public static float playerUnitedAttackTime;
    public static float playerUnitedMinEnergy;
    /// <summary>Seconds (the const row holds minutes).</summary>
    public static int endlessTowerResetTime;
    public static int drawTimesLimit;
    public static float drawTimesInterval;
    public static bool[] pixmobOpenAndClose;
    public static float agentAttackTime;
    public static int dungeonNumber;
    public static int arenaAttackTimeLimit;
    public static int arenaTopListRange;
    public static int refinedNumberUpperLimitValue;
    /// <summary>
    /// Starts as an empty list rather than null, so it can be counted, iterated or appended to at
    /// once; assigning a new list to the field changes the list every reader sees.
    /// </summary>
    public static List<float[]> refinedNumber = new List<float[]>();
    public static int vipSpecialFunctionDatabaseIndex;
    public static float[] vipSpecialFunctionDatabase;

    /// <summary>
    /// The tables kept per region; null until the region's settings are known.
    /// </summary>
    public static TableAssetBoxMap tableAssetBoxMap;
}
