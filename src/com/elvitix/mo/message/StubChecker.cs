/*
 * Defines the integer codes used inside the program's messages. MessageID assigns every CS, SC and
 * unprefixed message name a fixed number, grouped in blocks of hundreds. The smaller enums give
 * codes for player and gang attributes, ranks, battle operations, order and mission states, and
 * flags. PlayerFunctionSwitch, OrderState, RaiseType and RankMethod are built from bit positions,
 * so several values can be packed into one integer or separated out again. Many members are
 * aliases that share a value with another member, so turning such a number back into a name can
 * give either name. The file also declares three delegate shapes that pass loosely typed objects,
 * and the partial BsonValue and BsonString token classes, which hold a value with its BSON type
 * and, for strings, a length flag and a byte count.
 */
using System;
using System.Reflection;
namespace com.elvitix.mo.message
{
    /// <summary>
    /// Every member has an explicit value, so the order in the source does not matter and is not
    /// numeric. Blocks run from 10001 upward, and a CS name is usually followed by an SC name one
    /// higher, as CSSignIn 10703 and SCSignIn 10704 show. C# accepts duplicate values without
    /// complaint, so a new id must be checked against every block unless it is meant as an alias.
    /// </summary>
    public enum MessageID
    {
        /// <summary>
        /// In this block CS names take odd numbers and SC names the next even one, from 10701 to
        /// 10712.
        /// </summary>
        CSGetActivityState = 10701,
        SCGetActivityState = 10702,
        CSSignIn = 10703,
        SCSignIn = 10704,
        CSTakeActivity = 10705,
        SCTakeActivity = 10706,
        CSGetActivityGap = 10707,
        SCGetActivityGap = 10708,
        CSDoExercise = 10709,
        SCDoExercise = 10710,
        CSSyncQuestions = 10711,
        SCSyncQuestions = 10712,
        /// <summary>
        /// In this block the odd/even pattern does not hold. Unprefixed names come first, and
        /// CSOpCommand is 11104 with SCOpCommand at 11105.
        /// </summary>
        OpCommand = 11101,
        ChsObjDetail = 11102,
        ChsHeroInfo = 11103,
        CSOpCommand = 11104,
        SCOpCommand = 11105,
        CSEnterRoom = 11106,
        SCEnterRoom = 11107,
        SCRoomInfo = 11108,
        ChgInfo = 11109,
        CSArenaMatch = 11110,
        SCArenaMatch = 11111,
        BaseActions = 11112,
        ActorActions = 11113,
        SCFightActions = 11114,
        CSFightActions = 11115,
        SCBattleRecord = 11116,
        SCArenaPayoff = 11117,
        ChgRank = 11118,
        RankEntryInfo = 11119,
        PRankInfo = 11120,
        CSGetReward = 11121,
        SCGetReward = 11122,
        CSGetBR = 11123,
        SCGetBR = 11124,
        ArenaInfo = 11125,
        PRankEntry = 11126,
        CSNGetRank = 11127,
        SCNGetRank = 11128,
        RankNode = 11129,
        BRInfo = 11130,
        CSGetBRVCR = 11131,
        SCGetBRVCR = 11132,
        CSGetPArenaInfo = 11133,
        SCGetPArenaInfo = 11134,
        PArenaInfo = 11135,
        CSAsyncMatch = 11136,
        SCAsyncMatch = 11137,
        CSAsyncPayoff = 11138,
        SCAsyncPayoff = 11139,
        CSGetRewardRecord = 11140,
        SCGetRewardRecord = 11141,
        CSGetRewardNG = 11142,
        SCGetRewardNG = 11143,
        GodsWarsEnes = 11144,
        CSRefreshGodsWarsEneInfo = 11145,
        SCRefreshGodsWarsEneInfo = 11146,
        CSGodsWardChg = 11147,
        SCGodsWardChg = 11148,
        CSGetMRankInfo = 11149,
        SCGetMRankInfo = 11150,
        CSGodsWardChgCheck = 11151,
        SCGodsWardChgCheck = 11152,
        CSGodsWarSpyEne = 11153,
        SCGodsWarSpyEne = 11154,
        SCGodsWarsRankFell = 11155,
        ArenaPlayoffLineup = 11156,
        ArenaPlayoffEnemy = 11157,
        CSGetArenaEnemy = 11158,
        SCGetArenaEnemy = 11159,
        CSGetEnemyLineup = 11160,
        SCGetEnemyLineup = 11161,
        ArenaRaceInfo = 11162,
        CSGetArenaRaceInfo = 11163,
        SCGetArenaRaceInfo = 11164,
        /// <summary>
        /// Pairing goes by number, not by suffix: CSPing 11165 sits next to SCPingRet 11166, even
        /// though only the second name carries Ret.
        /// </summary>
        CSPing = 11165,
        SCPingRet = 11166,
        CSOpenStrongerPoint = 11167,
        SCOpenStrongerPoint = 11168,
        CSRestoreBattle = 11169,
        SCRestoreBattle = 11170,
        ChsHeroState = 11171,
        /// <summary>
        /// This short block runs from 11901 to 11905. CSHeartBeat 11903 has no SC partner here, and
        /// the sequence goes straight on to CSMatch 11904.
        /// </summary>
        CSServerRegiste = 11901,
        SCServerRegiste = 11902,
        CSHeartBeat = 11903,
        CSMatch = 11904,
        SCMatchResult = 11905,
        /// <summary>
        /// This block starts at 10201.
        /// </summary>
        CSGetBagItem = 10201,
        /// <summary>
        /// The alias names a member declared one line later. C# resolves enum member references
        /// regardless of order, so SCGetBagItem equals 10202. When two names share a value,
        /// Enum.ToString or GetName on 10202 may return either one, so compare ids by value, not by
        /// name string.
        /// </summary>
        SCGetBagItem = SCGetBagItemRet,
        SCGetBagItemRet = 10202,
        CSCompose = 10203,
        SCComposeRet = 10204,
        CSDecompose = 10205,
        SCDecomposeRet = 10206,
        CSBatchDecompose = 10207,
        SCBatchDecomposeRet = 10208,
        CSUseItem = 10209,
        SCUseItemRet = 10210,
        CSIncEquip = 10211,
        SCIncEquip = 10212,
        CSEquipCompose = 10213,
        SCEquipCompose = 10214,
        CSGemMount = 10215,
        SCGemMount = 10216,
        CSGemCompose = 10217,
        SCGemCompose = 10218,
        CSEquipIncQua = 10219,
        SCEquipIncQua = 10220,
        CSEquipRecast = 10221,
        SCEquipRecast = 10222,
        CSFragExcSoul = 10223,
        SCFragExcSoul = 10224,
        /// <summary>
        /// This block holds the 10901 to 10926 range. It includes unprefixed names such as
        /// MessageInfo and FriendInfo numbered in sequence with the CS and SC names.
        /// </summary>
        CSOperateFriend = 10901,
        SCOperateFriendRet = 10902,
        CSGetFriends = 10903,
        SCGetFriendsRet = 10904,
        CSSendMessage = 10905,
        SCSendMessageRet = 10906,
        CSGetMessage = 10907,
        SCGetMessageRet = 10908,
        MessageInfo = 10909,
        FriendInfo = 10910,
        CSGetNotice = 10911,
        SCGetNotice = 10912,
        CSGetBlackList = 10913,
        SCGetBlackListRet = 10914,
        CSGetEquipInfo = 10915,
        SCGetEquipInfoRet = 10916,
        CSArenaPVP = 10917,
        SCArenaPVP = 10918,
        CSGetGift = 10919,
        SCGetGift = 10920,
        CSStrangerSwitch = 10921,
        SCStrangerSwitch = 10922,
        CSGetSingleHeroInfo = 10923,
        SCGetSingleHeroInfoRet = 10924,
        NoticeInfo = 10925,
        NoticeContent = 10926,
        /// <summary>
        /// Here CSCopyPayoff 10108 and SCCopyPayoffRet 10110 are split by LadderCopyInfo 10109.
        /// This shows that a reply is not always the request id plus one.
        /// </summary>
        CSEnterCopy = 10101,
        SCEnterCopyRet = 10102,
        CopyMonsterGroup = 10103,
        CopyMonsterInfo = 10104,
        CSGetCopyInfo = 10105,
        SCGetCopyInfoRet = 10106,
        CopyInfo = 10107,
        CSCopyPayoff = 10108,
        LadderCopyInfo = 10109,
        SCCopyPayoffRet = 10110,
        CopyRewardDataMsg = 10111,
        CSEnterAbyss = 10112,
        SCEnterAbyssRet = 10113,
        AbyssSetReward = 10114,
        CSAbyssPayoff = 10115,
        SCAbyssPayoffRet = 10116,
        AbyssRewardDataMsg = 10117,
        AbyssDailyRewardMsg = 10118,
        CSGetAbyssState = 10119,
        SCGetAbyssState = 10120,
        CSSweep = 10121,
        SCSweep = 10122,
        RandCopyInfo = 10123,
        CSGetRandCopy = 10124,
        /// <summary>
        /// SCGetRandCopyInfo is an alias, so both names equal 10125.
        /// </summary>
        SCGetRandCopyInfo = SCGetRandCopy,
        SCGetRandCopy = 10125,
        CSGetLadderInfo = 10126,
        SCGetLadderInfo = 10127,
        LadderFloorInfo = 10128,
        CSGetLadderReward = 10129,
        SCGetLadderReward = 10130,
        CSResetLadder = 10131,
        SCResetLadder = 10132,
        CSProCopyReset = 10133,
        SCProCopyReset = 10134,
        CSCheckRunis = 10135,
        SCCheckRunis = 10136,
        CSRecordFPS = 10137,
        SCRecordFPS = 10138,
        BiographyInfo = 10139,
        BiogItemInfo = 10140,
        CSBiographySync = 10141,
        SCBiographySyncRet = 10142,
        CSOperateBiography = 10143,
        SCOperateBiographyRet = 10144,
        CSBiographyBuy = 10145,
        SCBiographyBuyRet = 10146,
        /// <summary>
        /// This block runs from 11401 to 11406 in three CS/SC pairs.
        /// </summary>
        CSDispatchTaskStart = 11401,
        SCDispatchTaskStart = 11402,
        CSDispatchReward = 11403,
        SCDispatchReward = 11404,
        CSDispatchSync = 11405,
        SCDispatchSync = 11406,
        /// <summary>
        /// This block runs from 10501 to 10508.
        /// </summary>
        CSDraw = 10501,
        SCDrawRet = 10502,
        CSSyncDrawAtt = 10503,
        SCSyncAttDrawRet = 10504,
        CSInDrawCard = 10505,
        SCInDrawCardRet = 10506,
        CSDrawCard = 10507,
        SCDrawCard = 10508,
        /// <summary>
        /// The parity of an id says nothing about its prefix here: CSGangBattleTable is 12001,
        /// CSGangBattleCityInfo is 12004 and CSGangBattleJoin is 12012, because unprefixed names
        /// and the unpaired CSGangBattleLeft 12014 shift the sequence.
        /// </summary>
        CSGangBattleTable = 12001,
        SCGangBattleTable = 12002,
        GangBattleFightType = 12003,
        CSGangBattleCityInfo = 12004,
        SCGangBattleCityInfo = 12005,
        GangBattleGangNumberInfo = 12006,
        CSGangBattleInfo = 12007,
        SCGangBattleInfo = 12008,
        CSGangBattleHitRank = 12009,
        SCGangBattleHitRank = 12010,
        GangBattleRankNode = 12011,
        CSGangBattleJoin = 12012,
        SCGangBattleJoin = 12013,
        CSGangBattleLeft = 12014,
        CSGangBattleVote = 12015,
        SCGangBattleVote = 12016,
        GangBattleVoteInfo = 12017,
        CSGangBattleDestroyBefore = 12018,
        SCGangBattleDestroyBefore = 12019,
        CSGangBattleDestroy = 12020,
        SCGangBattleDestroy = 12021,
        CSGangBattleMatch = 12022,
        SCGangBattleMatch = 12023,
        GangBattleMatchNumberInfo = 12024,
        CSGangBattleStartFight = 12025,
        SCGangBattleStartFight = 12026,
        CSGangBattleFight = 12027,
        SCGangBattleFight = 12028,
        CSGangBattleFightEnd = 12029,
        SCGangBattleFightEnd = 12030,
        SCGangBattleFightInfo = 12031,
        GangBattleHit = 12032,
        GangBattleFightAction = 12033,
        CSGangBattleFightOver = 12034,
        SCGangBattleFightOver = 12035,
        CSGangBattleWinner = 12036,
        SCGangBattleWinner = 12037,
        CSGangBattleRank = 12038,
        SCGangBattleRank = 12039,
        GangBattleRank = 12040,
        CSGetkillNum = 12041,
        SCGetkillNum = 12042,
        killInfo = 12043,
        GangHPObj = 12044,
        SCUpdGangHP = 12045,
        CSGetNoMatchInfo = 12046,
        SCGetNoMatchInfo = 12047,
        /// <summary>
        /// This block holds a single pair, at 11601 and 11602.
        /// </summary>
        CSGetGiftReward = 11601,
        SCGetGiftReward = 11602,
        /// <summary>
        /// The 30001 to 30047 block lies above every other block except the single 30101 pair at
        /// the end of the enum.
        /// </summary>
        CSChangeAtt = 30001,
        SCChangeAttRet = 30002,
        CSAddItem = 30003,
        SCAddItemRet = 30004,
        CSAddHero = 30005,
        SCAddHeroRet = 30006,
        CSSetStaticData = 30007,
        SCSetStaticData = 30008,
        CSCMD = 30009,
        SCCMD = 30010,
        CSChgGangAtt = 30011,
        SCChgGangAtt = 30012,
        CSResetGrave = 30013,
        SCResetGrave = 30014,
        CSResetMGrave = 30015,
        SCResetMGrave = 30016,
        CSResetBeast = 30017,
        SCResetBeast = 30018,
        CSResetGBoss = 30019,
        SCResetGBoss = 30020,
        CSUnlockArtifact = 30021,
        SCUnlockArtifact = 30022,
        CSDelArtifact = 30023,
        SCDelArtifact = 30024,
        CSResetSale = 30025,
        SCResetSale = 30026,
        CSGMRaiseBeast = 30027,
        SCGMRaiseBeast = 30028,
        /// <summary>
        /// CSSetStarMap 30029 and CSSetArtifact 30030 are consecutive with no SC name between them.
        /// Pairing resumes with CSResetDispatch 30031 and SCResetDispatch 30032.
        /// </summary>
        CSSetStarMap = 30029,
        CSSetArtifact = 30030,
        CSResetDispatch = 30031,
        SCResetDispatch = 30032,
        CSCompleteDispatch = 30033,
        SCCompleteDispatch = 30034,
        CSResetSprite = 30035,
        CSDoDailyReward = 30036,
        SCDoDailyReward = 30037,
        CSSpriteSkill = 30038,
        CSGMOrder = 30039,
        SCGMOrder = 30040,
        CSSpriteProduce = 30041,
        CSSetSprite = 30042,
        CSSetBiography = 30043,
        CSResetTime = 30044,
        SCResetTime = 30045,
        CSChangeHero = 30046,
        SCChangeHero = 30047,
        /// <summary>
        /// This is the lowest block, from 10001 to 10013. CSLogout 10004 has no SC partner.
        /// </summary>
        CSLogin = 10001,
        SCLoginRet = 10002,
        PlayerRegionInfo = 10003,
        CSLogout = 10004,
        CSGetBulletin = 10005,
        SCGetBulletin = 10006,
        RegionInfoMsg = 10007,
        CSGetRegionList = 10008,
        SCGetRegionList = 10009,
        CSPushToken = 10010,
        SCPushToken = 10011,
        CSPrebook = 10012,
        SCPrebook = 10013,
        /// <summary>
        /// This block runs from 11301 to 11305 and ends with the unprefixed MailInfo.
        /// </summary>
        CSGetMail = 11301,
        SCGetMailRet = 11302,
        CSOperateMail = 11303,
        SCOperateMailRet = 11304,
        MailInfo = 11305,
        /// <summary>
        /// This block runs from 10401 to 10406.
        /// </summary>
        CSGetDatas = 10401,
        SCGetDatas = 10402,
        CSGetDataByName = 10403,
        SCGetDataByName = 10404,
        /// <summary>
        /// CSReceiveTask is an alias of the next member, so both names equal 10405.
        /// </summary>
        CSReceiveTask = CSGetTaskReward,
        CSGetTaskReward = 10405,
        SCGetTaskReward = 10406,
        /// <summary>
        /// This block from 20201 to 20218 holds only unprefixed names, none with a CS or SC prefix.
        /// </summary>
        ItemInfo = 20201,
        EquipmentInfo = 20202,
        HeroInfo = 20203,
        AttStruct = 20204,
        HeroAtt = 20205,
        SDataStruct = 20206,
        RewardMsg = 20207,
        DrawRewardItem = 20208,
        RewardHero = 20209,
        PetInfo = 20210,
        ArenaRoomInfo = 20211,
        RewardRecordInfo = 20212,
        ArtifactInfo = 20213,
        HeroLineup = 20214,
        SaleInfo = 20215,
        DispatchInfo = 20216,
        DispatchMissionInfo = 20217,
        PlayerObjInfo = 20218,
        /// <summary>
        /// This block runs from 11801 to 11815.
        /// </summary>
        OperateActGroup = 11801,
        OperateActivity = 11802,
        CSGetOperateActivity = 11803,
        SCGetOperateActivity = 11804,
        CSGetOAReward = 11805,
        SCGetOAReward = 11806,
        CSBuyFoundation = 11807,
        SCBuyFoundation = 11808,
        PromotionGoods = 11809,
        CSSyncPromotionAttr = 11810,
        SCSyncPromotionAttr = 11811,
        CSBuyPromotion = 11812,
        SCBuyPromotion = 11813,
        CSHaoTianExplore = 11814,
        /// <summary>
        /// SCHaoTianExploreRet and SCHaoTianExplore both equal 11815.
        /// </summary>
        SCHaoTianExploreRet = SCHaoTianExplore,
        SCHaoTianExplore = 11815,
        /// <summary>
        /// This block runs from 11701 to 11708 and starts with an unprefixed name rather than a CS
        /// name.
        /// </summary>
        OrderForm = 11701,
        CSGetOrders = 11702,
        SCGetOrders = 11703,
        CSAcknowledgeOrder = 11704,
        SCAcknowledgeOrder = 11705,
        ProductInfo = 11706,
        CSGetProductInfo = 11707,
        SCGetProductInfo = 11708,
        /// <summary>
        /// This block runs from 10801 to 10806.
        /// </summary>
        CSGetPetInfo = 10801,
        SCGetPetInfoRet = 10802,
        CSPetCompose = 10803,
        SCPetComposeRet = 10804,
        CSPetDecompose = 10805,
        SCPetDecomposeRet = 10806,
        /// <summary>
        /// This block runs from 10301 to 10336 and holds three aliases: SCEnterGame is 10302,
        /// SCGetHeroInfo is 10304 and SCSyncAttr is 10306.
        /// </summary>
        CSEnterGame = 10301,
        SCEnterGame = SCEnterGameRet,
        SCEnterGameRet = 10302,
        CSGetHeroInfo = 10303,
        SCGetHeroInfo = SCGetHeroInfoRet,
        SCGetHeroInfoRet = 10304,
        CSSyncAtt = 10305,
        SCSyncAttr = SCSyncAttRet,
        SCSyncAttRet = 10306,
        CSChangePlayerInfo = 10307,
        SCChangePlayerInfoRet = 10308,
        CSChangeEquip = 10309,
        SCChangeEquipRet = 10310,
        CSSetHeroSkill = 10311,
        SCSetHeroSkill = 10312,
        CSSetGuidStep = 10313,
        SCSetGuidStepRet = 10314,
        CSUnLockHeroBSSkill = 10315,
        SCUnLockHeroBSSkill = 10316,
        CSHeroLevelup = 10317,
        SCHeroLevelup = 10318,
        CSUpdateStarMap = 10319,
        SCUpdateStarMap = 10320,
        CSArtifactUpgrade = 10321,
        SCArtifactUpgrade = 10322,
        CSGetArtifact = 10323,
        SCGetArtifact = 10324,
        CSSetLineup = 10325,
        SCSetLineup = 10326,
        CSGetLineup = 10327,
        SCGetLineup = 10328,
        CSUpdMaxFight = 10329,
        SCUpdMaxFight = 10330,
        CSUpgradeHeroSkill = 10331,
        SCUpgradeHeroSkill = 10332,
        CSGetDownloadReward = 10333,
        SCGetDownloadReward = 10334,
        CSCittaUpgrade = 10335,
        SCCittaUpgrade = 10336,
        /// <summary>
        /// This block runs from 10601 to 10622. SCSyncShopAtt is an alias of 10604.
        /// </summary>
        ShopAttObj = 10601,
        ShopAttResult = 10602,
        CSSyncShopAtt = 10603,
        SCSyncShopAtt = SCSyncAttShopRet,
        SCSyncAttShopRet = 10604,
        CSBuyByTable = 10605,
        SCBuyByTableRet = 10606,
        CSBuySpecial = 10607,
        SCBuySpecialRet = 10608,
        BuyResult = 10609,
        CSGetProductList = 10610,
        SCGetProductList = 10611,
        CSGetOrderState = 10612,
        SCGetOrderState = 10613,
        ShopParamStruct = 10614,
        CSSyncSale = 10615,
        /// <summary>
        /// SCGetNextSale and SCSyncSale both equal 10616.
        /// </summary>
        SCGetNextSale = SCSyncSale,
        SCSyncSale = 10616,
        CSRefreshSale = 10617,
        SCRefreshSale = 10618,
        CSBuySale = 10619,
        SCBuySale = 10620,
        CSSaleReward = 10621,
        SCSaleReward = 10622,
        /// <summary>
        /// This block runs from 12101 to 12132 and opens with an SC name that has no CS partner.
        /// </summary>
        SCMemberActive = 12101,
        ActiveInfo = 12102,
        CSMyActive = 12103,
        SCMyActive = 12104,
        CSGetActivityInfo = 12105,
        SCGetActivityInfo = 12106,
        CSOpenActivityReward = 12107,
        SCOpenActivityReward = 12108,
        CSOpenMyReward = 12109,
        SCOpenMyReward = 12110,
        CSCoopBoxSync = 12111,
        SCCoopBoxSyncRet = 12112,
        CSCoopBoxInvite = 12113,
        SCCoopBoxInviteRet = 12114,
        CSCoopBoxLink = 12115,
        SCCoopBoxLinkRet = 12116,
        CoopBoxHelprs = 12117,
        CSCoopBoxUse = 12118,
        SCCoopBoxUseRet = 12119,
        CSGetPainkillInfo = 12120,
        SCGetPainkillInfo = 12121,
        CSGetFeteInfo = 12122,
        SCGetFeteInfo = 12123,
        CSActiveFete = 12124,
        SCActiveFete = 12125,
        CSGetClearNestInfo = 12126,
        SCGetClearNestInfo = 12127,
        CSGetNestReward = 12128,
        SCGetNestReward = 12129,
        CSBuyClearNum = 12130,
        SCBuyClearNum = 12131,
        SCNestStateChanged = 12132,
        /// <summary>
        /// This is the largest block, from 11201 to 11294.
        /// </summary>
        MemberInfo = 11201,
        GangAbstract = 11202,
        GangDetail = 11203,
        CSCreateGang = 11204,
        SCCreateGang = 11205,
        CSGetGang = 11206,
        SCGetGang = 11207,
        CSGetGangMembers = 11208,
        SCGetGangMembers = 11209,
        CSGetRecGangList = 11210,
        SCGetRecGangList = 11211,
        CSJoinGang = 11212,
        SCJoinGang = 11213,
        CSGetApplications = 11214,
        SCGetApplications = 11215,
        GangCMD = 11216,
        GangCMDResult = 11217,
        CSGangCMD = 11218,
        SCGangCMD = 11219,
        CSUpdGangAtt = 11220,
        SCUpdGangAtt = 11221,
        SCUpdGangMembers = 11222,
        CSGetSalary = 11223,
        SCGetSalary = 11224,
        CSDonation = 11225,
        SCDonation = 11226,
        CSRunisInvite = 11227,
        SCRunisInvite = 11228,
        CSLockCopy = 11229,
        SCLockCopy = 11230,
        CSReleaseCopy = 11231,
        CSRunisPayoff = 11232,
        SCRunisPayOff = 11233,
        CSUpdRunisInfo = 11234,
        SCUpdRunisInfo = 11235,
        SCUpdRunisRecord = 11236,
        CSCheckRunisState = 11237,
        SCCheckRunisState = 11238,
        RunisInfo = 11239,
        RunisRecord = 11240,
        CSLevelupSkill = 11241,
        SCLevelupSkill = 11242,
        GangNewsInfo = 11243,
        CSGetGangNews = 11244,
        SCGetGangNews = 11245,
        SCGangNews = 11246,
        CSGetGraveInfo = 11247,
        SCGetGraveInfo = 11248,
        SCUpdGBoss = 11249,
        GBossInfo = 11250,
        CSEnterGrave = 11251,
        SCEnterGrave = 11252,
        CSLeaveGrave = 11253,
        SCLeaveGrave = 11254,
        CSSetBossDif = 11255,
        SCSetBossDif = 11256,
        CSGetGraveReward = 11257,
        SCGetGraveReward = 11258,
        CSGetBeast = 11259,
        SCGetBeast = 11260,
        BeastInfo = 11261,
        SCUpdBeast = 11262,
        CSRaiseBeast = 11263,
        SCRaiseBeast = 11264,
        CSGetGBoss = 11265,
        SCGetGBoss = 11266,
        GWBossInfo = 11267,
        SCUpdGWBossInfo = 11268,
        SCAtkBoss = 11269,
        SCAtkChg = 11270,
        GBossChgInfo = 11271,
        GBossChgExtend = 11272,
        CSEnterGBoss = 11273,
        SCEnterGBoss = 11274,
        CSEnterSuc = 11275,
        SCEnterSuc = 11276,
        CSRevive = 11277,
        SCRevive = 11278,
        CSAdvanceATK = 11279,
        SCAdvanceATK = 11280,
        CSChgHero = 11281,
        SCUpdChgInfo = 11282,
        SCUpdStatis = 11283,
        SCGBossEnd = 11284,
        RaiseRecordInfo = 11285,
        CSGetRaiseRecords = 11286,
        SCGetRaiseRecords = 11287,
        SCUpdRaiseRecord = 11288,
        SCChgFight = 11289,
        CSGBossMsg = 11290,
        SCGBossMsg = 11291,
        GBMsgInfo = 11292,
        CSGBossSignUp = 11293,
        SCGBossSignUp = 11294,
        /// <summary>
        /// This block runs from 11501 to 11507.
        /// </summary>
        CSSpriteSync = 11501,
        SCSpriteSync = 11502,
        SpriteInfo = 11503,
        CSOperateSprite = 11504,
        SCOperateSprite = 11505,
        CSGetSpriteProduct = 11506,
        SCGetSpriteProduct = 11507,
        /// <summary>
        /// This block starts at 11000, not at a number ending in 01, and runs to 11011. It sits
        /// just below the 11101 block.
        /// </summary>
        CSGetSysInfo = 11000,
        SCGetSysInfo = 11001,
        SysInfoMsg = 11002,
        CSGetToken = 11003,
        SCGetToken = 11004,
        CSVerifyToken = 11005,
        SCVerifyToken = 11006,
        ServerRegister = 11007,
        ServerHeartBeat = 11008,
        CSGetRegionBelongInfo = 11009,
        SCGetRegionBelongInfo = 11010,
        RegionBelongInfo = 11011,
        /// <summary>
        /// This pair at 30101 and 30102 is the highest value in the enum.
        /// </summary>
        CSTestTimeOut = 30101,
        SCTestTimeOutRet = 30102,
    }

    /// <summary>
    /// GROUP_NONE and GROUP_NO are both 0. A zero-initialised field of this type therefore reads as
    /// no group under either name.
    /// </summary>
    public enum PlayOffGroup
    {
        GROUP_NONE = GROUP_NO,
        GROUP_NO                                 = 0 ,
        GROUP_REWARD                             = 1, //奖励组
        GROUP_PROMOTE                            = 2, //提高胜率组
        GROUP_INSURANCE                          = 3, //提高保底组
    }
    /// <summary>
    /// Ids are grouped by range: 1000s for player data, 2000s arena, 3000s copies, 4000s sign-in,
    /// 5000s dispatch, 6000s gods war, 100000s player gang data, 101000s the gang's own attributes
    /// and 102000 for haoTianToken. Aliases map older names onto the same id.
    /// </summary>
    public enum PlayerAttType
    {
        // [STATIC]
        none = player_none,
        player_none                              = 0 ,
        /// <summary>
        /// player_level and player_lv are the same id, 1000.
        /// </summary>
        player_level = player_lv,
        player_lv                                = 1000 ,
        player_exp                               = 1001 ,
        player_coin                              = 1002 ,
        player_energy                            = 1003 ,
        player_diamond                           = 1004 ,
        player_name                              = 1005 ,
        player_icon                              = 1006 ,
        player_vip                               = 1007 ,
        player_feature = player_menu,
        player_menu                              = 1008 ,
        /// <summary>
        /// player_copyPoint, player_battle_on_fb_id and player_copyProgress all equal 1009.
        /// </summary>
        player_copyPoint = player_copyProgress,
        player_battle_on_fb_id = player_copyProgress,
        player_copyProgress                      = 1009 ,
        player_ach                               = 1010 ,
        player_heads                             = 1011 , // 头像，头像框信息,[1-3] 头像，[4-6]头像框
        player_guideStep                         = 1012 ,
        player_exp_dynamic                       = 1013 ,
        /// <summary>
        /// player_roal is an alias, so it equals player_id, 1014.
        /// </summary>
        player_roal = player_id,
        player_id                                = 1014 ,
		player_bagsize							= 1015 ,
        player_daycost_energy                    = 1016 , //每日体力消耗
        player_starmap_point                     = 1017 , //天赋点
        /// <summary>
        /// player_arena_check_hero_id and playeer_orderHeroLineup both equal player_lineup_arena,
        /// 1018. The names are spelled as they stand, so searches must match them exactly.
        /// </summary>
        player_arena_check_hero_id = player_lineup_arena,
        playeer_orderHeroLineup = player_lineup_arena,
        player_lineup_arena                      = 1018 , // 竞技场出馆阵容
        /// <summary>
        /// player_copy_check_hero_id and player_heroLineup both equal 1019.
        /// </summary>
        player_copy_check_hero_id = player_lineup_copy,
        player_heroLineup = player_lineup_copy,
        player_lineup_copy                       = 1019 , // 水晶副本出馆阵容
        player_fight_max                         = 1020 , // 战力
        /// <summary>
        /// playeer_candidateHeroLineup equals player_lineup_godswars, 1021.
        /// </summary>
        playeer_candidateHeroLineup = player_lineup_godswars,
        player_lineup_godswars                   = 1021 , // 诸神之战出馆阵容
        player_create_time                       = 1022 ,

        player_charge_diamon                     = 1081 , // 充值获得魔石数量
        player_charge_amount                     = 1082 , // 充值总金额
        player_charge_product_state              = 1083 , // 充值商品状态 [0-7]玩家充值状态 高位置1不同意 置0表示领取 [8-14]玩家购买状态 高位置1已购买 置0未购买
        player_charge_product_purchase_statis    = 1084 , // 玩家购买计数

        /// <summary>
        /// The stored value is an OR of PlayerFunctionSwitch bits. For example,
        /// STRANGER_CHAT_SWITCH | CHAT_SWITCH gives 2 | 512 = 514. A single switch is tested with
        /// (value &amp; (int)flag) != 0.
        /// </summary>
        player_functionSwitch                    = 1097 , //玩家的各种开关,按位相或得到,参见PlayerFunctionSwitch
        player_yuekaDays                         = 1098 , //月卡剩余时间
        player_memyuekaDays                      = 1099 , //会员月卡剩余时间 
        /// <summary>
        /// The ids from here on are not in numeric order (1196, 1195, 1197, 1198, 1190), so check
        /// the whole range for a clash before adding one.
        /// </summary>
        player_spriteProduce                     = 1196 , // 领取产出次数[0-15]按位置0标识已领取
        player_spriteHistorySkill                = 1195 , //曾经拥有过的神器[1-7]
        player_biographyStep                     = 1197 , //传记编号
        player_biographyBuyNum                   = 1198 , //传记关卡当前可以购买次数
        player_answered_times=1190, //玩家今天答题次数

        // [ARENA]
        player_arena_point                       = 2001 ,
        player_arena_stronger_points             = 2002 , // 竞技场魔石
        player_arena_dan                         = 2003 ,
        player_arena_starNum                     = 2004 ,
        player_arena_winningStreak               = 2005 ,
        player_arena_winningNum                  = 2006 ,
        player_arena_failureNum                  = 2007 ,
        player_arena_drawNum                     = 2008 , //平局次数
        player_arena_dayReward                   = 2009 ,
        player_arena_hisReward                   = 2010 , 
        player_arena_nextChgTime                 = 2011 ,
        player_arena_chgNum                      = 2012 ,
        player_arena_playeroff_group             = 2013 ,
        player_arena_practise_failureNum         = 2015 ,
        player_arena_practise_winningNum         = 2016 , // 非排名赛连胜次数
        player_arena_point_daywin                = 2017 , 
        player_arena_point_dayfail               = 2018 , 
        player_arena_practise_daywin             = 2019 , 
        player_arena_practise_dayfail            = 2020 ,
        player_arena_his_danlv                   = 2021 ,
        player_arena_abend                       = 2022 ,
        player_arena_stronger_state              = 2023 , // 1<<0 当日强化点购买购买报名次数是否已满

        // [PARALLEL_WORLD] [WORD_DRAGON]
        player_procopy_num                       = 3000 ,
        /// <summary>
        /// Both bits set gives the value 3, and (value &amp; 2) != 0 tests the second flag on its
        /// own.
        /// </summary>
        player_copyState                         = 3001 , // 1<<0 是否到达世界龙 1<<1现存状态是否为已购买3次
        player_procopy_reset_num                 = 3002 ,
        player_onecopy_state                     = 3003 ,

        // [SIGN_IN]
        player_isSignInToday                     = 4000 ,
        player_monthSignTimes                    = 4001 ,
        player_monthFillSignTimes                = 4002 ,

        // [DISPATCH]
        player_dispatch_level                    = 5000 ,
        player_dispatch_exp                      = 5001 ,

        // [GODS_WAR]
        player_godswars_nextchgtime              = 6000 ,
        player_godswars_todaychgnum              = 6001 ,
        player_godswars_hisrank                  = 6002 , // 最高名次

        // [GANG]
        player_gang_id                           = 100000 , // 战队ID
        player_gang_title                        = 100001 , // 战队头衔
        player_gang_contribution                 = 100002 , // 战队贡献
        player_gang_feats                        = 100003 , // 战队战功
        player_gang_skill                        = 100004 , // 战队技能，见MessageGangSkill
        player_grave_boss1                       = 100005 , // 阴冥巫师挑战次数
        player_grave_boss2                       = 100006,  // 五宝魔盒挑战次数
        player_grave_boss3                       = 100007 , // 世界龙挑战次数
        player_gang_gbossReward                  = 100008 , // 玩家 boss 奖励情况
        // 战队有自己的属性
        gang_lv                                  = 101000 ,
        gang_wglv                                = 101001 ,
        gang_cklv                                = 101002 ,
        gang_limitlv                             = 101003 ,
        gang_wealth                              = 101004 ,
        gang_dec                                 = 101005 ,
        gang_memberCount                         = 101006 , // 成员数量
        gang_rank                                = 101007 , 
        gang_upd_build                           = 101008 ,
        gang_force                               = 101009 , // 战队实力
        gang_pre_name                            = 101010 , // 达暗之火等级前的战队名
        gang_name                                = 101011 , // 玩家公会名称
        gang_darkFire                            = 101012 , // 达暗之火
        gang_autoJoin                            = 101013 , // 自动同意加入
        gang_dailyExpelAmount                    = 101014 , // 每日可踢出人数
        gang_battle_rank                         = 101015 , // 公会战胜名次 

        haoTianToken                             = 102000 ,

    }

    /// <summary>
    /// Each switch is one distinct bit, from 1 &lt;&lt; 0 to 1 &lt;&lt; 9, so all ten together give
    /// 1023 and any mix fits in a single int.
    /// </summary>
    public enum PlayerFunctionSwitch
    {
        STRANGER_INVITE_SWITCH                  = (1 << 0), //给陌生人发送切磋邀请的开关
        STRANGER_CHAT_SWITCH                    = (1 << 1), //与陌生人聊天的开关
        SPRITE_PRODUCE_TWO                      = (1 << 2),  //是否开启精灵两级生产
        SPRITE_PRODUCE_THREE                    = (1 << 3),  //是否开启精灵三级生产
        SPRITE_PRODUCE_FOUR                     = (1 << 4),  //是否开启精灵四级生产
        RECHARGE_STATUS                         = (1 << 5),  //玩家冲值是否完成
        FOUNDATION_STATUS1                      = (1 << 6),  //玩家基金是否已购买
        FOUNDATION_STATUS2                      = (1 << 7),  //玩家高级基金是否已购买
        DOWNLOAD_REWARD                         = (1 << 8),  //玩家是否领取了下载奖励
        CHAT_SWITCH = (1 << 9),  //玩家是否禁收频道消息

    }

    /// <summary>
    /// Only 1 and 2 are defined here, so a zero value matches no member and Enum.IsDefined returns
    /// false for it.
    /// </summary>
    public enum MgrServerType
    {
        MST_POINR        = 0x01 , //MST=MessageServerType
        MST_PRACTISE     = 0x02 ,
    }

    /// <summary>
    /// Values start at 1, so default(MissionStatus), which is 0, is not a named status.
    /// </summary>
    public enum MissionStatus
    {
        ING = 0x01,
        READAY = 0x02,
        COMPLETE = 0x03
    } 

    public enum RankMethod
    {
        /// <summary>
        /// Every value is a multiple of 65536 (1 &lt;&lt; 16). For example, rank_gang is 4 &lt;&lt;
        /// 16 = 262144, and value &gt;&gt; 16 gives 1 for rank_top100 and 19 for nationalDay_rank.
        /// </summary>
        rank_top100 = 65536 , 
        rank_dan = 131072,
        /// <summary>
        /// rank_my_dan is rank_dan plus 4096: 131072 + 4096 = 135168. Shifting right by 16 still
        /// gives 2, the same as rank_dan.
        /// </summary>
        rank_my_dan = 135168 ,
        rank_ladder = 196608 , 
        /// <summary>
        /// rank_ladder_mypage is rank_ladder plus 4096: 196608 + 4096 = 200704.
        /// </summary>
        rank_ladder_mypage = 200704 , 
        rank_gang = 262144 , 
        rank_godswar = 327680,
        rank_fight_team_max = 393216, // 诸神之战总战力排行榜
        arena_rank_season = 458752,
        arena_rank_region = 524288,
        arena_rank_server = 589824,
        /// <summary>
        /// After arena_rank_server at 9 &lt;&lt; 16, the values jump to 16 &lt;&lt; 16 = 1048576
        /// and then continue with 17, 18 and 19 times 65536.
        /// </summary>
        arena_rank_strong = 1048576,
        gang_rank_point = 1114112,
        person_rank_contribution = 1179648,
        nationalDay_rank = 1245184
    }

    public enum RandCopyType
    {
        RCT_MZRQ = 1, //梦之蓝桥
        /// <summary>
        /// ruins is an alias of RCT_SMYJ, so both equal 2.
        /// </summary>
        ruins = RCT_SMYJ,
        RCT_SMYJ = 2, //深蓝要塞
    }

    public enum RandCopyState
    {
        /// <summary>
        /// RCS_CONTINUE is 0, so an unset value reads as continue.
        /// </summary>
        RCS_CONTINUE = 0,
        RCS_UNREWARD = 1,
    }

    /// <summary>
    /// NORMAL, DIAMON and ROLL are separate bits (1, 2 and 4), so the names below can combine them.
    /// </summary>
    public enum RaiseType
    {
        NORMAL = 1 ,
        DIAMON = 2 ,
        ROLL   = 4 ,
        // Names the machine beast window donates with; the first-donation kinds add the roll flag.
        normal = NORMAL ,
        diam = DIAMON ,
        /// <summary>
        /// frist is 1 | 4 = 5 and frist_diam is 2 | 4 = 6. (value &amp; ROLL) != 0 tells these two
        /// apart from normal (1) and diam (2).
        /// </summary>
        frist = NORMAL | ROLL ,
        frist_diam = DIAMON | ROLL
    }

    /// <summary>
    /// States start at 1, so 0 matches no nest state.
    /// </summary>
    public enum NestState
    {
        notClear = 1, //还没开始清除
        clearing = 2, //正在进行清除
        yetClear = 3, //已经清除完毕
    }

    /// <summary>
    /// date is 0, so a zero-initialised value reads as date.
    /// </summary>
    public enum TimeStatis // 用于排行的子类能力
    {
        date = 0x00 ,
        time = 0x01 ,
        day  = 0x02 ,
        week = 0x03 ,
    }

    /// <summary>
    /// none is 0 and gang is 1.
    /// </summary>
    public enum SubType 
    {
        none = 0 ,
        gang = 0x01 ,
    }

    /// <summary>
    /// Three aliases share values: op_Ready equals op_ready (1), op_chsHero equals op_choseResult
    /// (3) and op_choseGiveup equals op_chsHero_runaway (7). The values run without gaps from 1 to
    /// 10.
    /// </summary>
    public enum OpID
    {
        op_Ready = op_ready,
        op_ready               = 0x01 , // 11101只同步阵容信息，战斗不开始，战斗开始后不使用这条协议
        op_choseHero           = 0x02 , // 玩家选择英雄
        op_chsHero = op_choseResult,
        op_choseResult         = 0x03 , // 选择结果
        op_battleready         = 0x04 ,
        op_fight_ready         = 0x05 ,
        op_start_fight         = 0x06 ,
        op_choseGiveup = op_chsHero_runaway,
        op_chsHero_runaway     = 0x07 , // 对方放弃选择英雄
        op_chsArtifact         = 0x08 , // 选择神器
        op_enterRoomTimeout    = 0x09 , // 竞技场玩家进入战斗超时
        op_syncChoseResult     = 0x0a , // 同步相同的选择，竞技场客户端同步服务器推送的选择
    }

    /// <summary>
    /// Each state is a separate bit, from 0x01 to 0x20. A mask such as paying | delivering (2 | 4 =
    /// 6) matches either state with (state &amp; 6) != 0.
    /// </summary>
    public enum OrderState
    {
        inactive                = 0x01,
        paying                  = 0x02,
        delivering              = 0x04, //钱付了，正在发货
        finished                = 0x08,
        cancel                  = 0x10,
        error                   = 0x20,
    }

    /// <summary>
    /// Only 1 and 2 are defined, so 0 is neither online nor offline.
    /// </summary>
    public enum playerState
    {
        online  =   0x01 ,
        offline =   0x02 ,
    }

    /// <summary>
    /// Codes run from 1 to 5, and 0 is not a defined code.
    /// </summary>
    public enum pvpCode
    {
        invite          = 0x01 ,
        accept          = 0x02 ,
        decline         = 0x03 ,
        cancel          = 0x04 ,
        decline_passive = 0x05 ,
    }

    /// <summary>
    /// Token kinds run from 1 to 4, and 0 is not a defined kind.
    /// </summary>
    public enum TokenType 
    {
        token_arena     = 0x01,
        token_chat      = 0x02,
        token_game      = 0x03 ,
        token_gangbattle = 0x04 ,
    }

    /// <summary>
    /// ST_UNKNOEN is 0, so a zero-initialised value reads as unknown.
    /// </summary>
    public enum ServerType
    {
        ST_UNKNOEN      = 0x00 ,
        ST_SOCIETY      = 0x01 ,
        ST_ARENA        = 0x02 ,
    }

    /// <summary>
    /// r_server is 0, so a zero-initialised seat reads as the server seat rather than either user.
    /// </summary>
    public enum Seats
    {
        r_server        = 0x00 , //R_SERVER=RoomSeats
        r_userA         = 0x01 ,
        r_userB         = 0x02 ,
    }

    /// <summary>
    /// These values start at 0, while MissionStatus starts at 1, so the two enums cannot share one
    /// zero check.
    /// </summary>
    public enum MissionTime
    {
        TIME1           = 0x00 ,
        TIME2           = 0x01 ,
        TIME3           = 0x02 ,
    }

    /// <summary>
    /// Only 1 and 2 are defined, so 0 is neither success nor failure.
    /// </summary>
    public enum MissionResult
    {
        SUCCESS         = 0x01 ,
        FAILURE         = 0x02 ,
    }

    /// <summary>
    /// add is 0, so a zero-initialised code reads as add.
    /// </summary>
    public enum friendActionCode
    {
        add = 0x0 ,
        black = 0x01 ,
        delete = 0x02 ,
        stateChange = 0x03 ,
        delBlack = 0x04 ,
        joinGang = 0x05 ,
    }

    /// <summary>
    /// The reward kinds run from 1 to 7.
    /// </summary>
    public enum RewardType
    {
        RW_ARENA_DAY    = 0x1 ,
        RW_ARENA_HIS    = 0x2 ,
        RW_GODSWARS_DAY = 0x3 ,
        RW_GODSWARS_HIS = 0x4 ,
        RW_ARENA_PLAYOFF = 0x5 ,
        RW_STRONG_DAY   = 0x6,
        RW_ARENA_DAN    = 0x7,
        // The attribute ids of the gold and diamond lines of a reward.
        Gold            = PlayerAttType.player_coin,
        Diamond         = PlayerAttType.player_diamond,
    }

    /// <summary>
    /// Values run from 1 to 3.
    /// </summary>
    public enum ShopAttType
    {
        discount = 0x01,
        bought_count = 0x02,
        rest_bought_count = 0x03,
    }

    public enum SpecialGoodsID
    {
        /// <summary>
        /// This is the only special goods id, with the value 1.
        /// </summary>
        BagSlot_8 = 0x01 ,
    }

    public enum SysInfoID
    {
        /// <summary>
        /// Values run from 1 to 2.
        /// </summary>
        sysinfo_time = 0x01 ,
        sysinfo_server_opentime = 0x02 ,
    }

    public enum SpriteCommand
    {   
        /// <summary>
        /// Commands run from 1 to 5, and 0 is not a defined command.
        /// </summary>
        TEASE  = 0x01,
        FEED   = 0x02 ,
        PRODUCE= 0x03 ,
        STUDY  = 0x04 ,
        UNLOCK = 0x05 ,
}
}
namespace expression.fundation.advance
{
    /// <summary>
    /// Takes its arguments as one object array and returns object. The delegate fixes neither the
    /// count nor the types of the elements, so the target must check them and the caller must cast
    /// the result.
    /// </summary>
    public delegate object ArrayArgFunction(object[] p0);
    /// <summary>
    /// Receives a FunctionOperator and an ExpressionBuilder and returns an untyped object that the
    /// caller has to cast.
    /// </summary>
    public delegate object FunctionReturn(FunctionOperator p0, ExpressionBuilder p1);
    /// <summary>
    /// Takes the same object-array shape as ArrayArgFunction but returns no result.
    /// </summary>
    public delegate void NoneReturnFunction(object[] p0);

}
namespace Newtonsoft.Json.Bson
{
        internal partial class BsonValue : BsonToken
        {
            /// <summary>
            /// Stores the value and its BSON type exactly as given, with no check that they agree.
            /// A null value is kept as null.
            /// </summary>
            public BsonValue(object value, BsonType type)
            {
                _value = value;
                _type = type;
            }

            /// <summary>
            /// Read-only, so the value is fixed once the token is built.
            /// </summary>
            public object Value
            {
                get { return _value; }
            }

            /// <summary>
            /// Overrides the token's Type with the type passed to the constructor.
            /// </summary>
            public override BsonType Type
            {
                get { return _type; }
            }

        }

        internal partial class BsonString : BsonValue
        {
            /// <summary>
            /// Always passes BsonType.String to the base, so Type is String for every BsonString.
            /// The value itself is kept as object and its type is not checked.
            /// </summary>
            public BsonString(object value, bool includeLength)
                : base(value, BsonType.String)
            {
                IncludeLength = includeLength;
            }

            /// <summary>
            /// Not computed from Value here. It returns whatever was last assigned.
            /// </summary>
            public int ByteCount
            {
                get { return _byteCount; }
                set { _byteCount = value; }
            }

            /// <summary>
            /// The constructor sets this, but it stays settable, so a later assignment replaces the
            /// value given at construction.
            /// </summary>
            public bool IncludeLength
            {
                get { return _includeLength; }
                set { _includeLength = value; }
            }
        }
}
