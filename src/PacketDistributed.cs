/*
 * Turns a MessageID into a new, empty message object, and moves such objects to and from protobuf
 * byte arrays through the Google.ProtocolBuffers coded streams. Going from bytes, CreatePacket
 * picks and builds the concrete class for an id, and ParseFrom on that instance fills it from the
 * payload. Going to bytes, ToByteArray checks the message and writes it out. Subclasses supply
 * four abstract hooks, which the base methods call in a fixed order: IsInitialized gates writing,
 * SerializedSize sizes the buffer, WriteTo fills it, and MergeFrom reads. The id given to
 * CreatePacket is stored in cmdid, the only state kept here, and getMessageID and getMid hand it
 * back.
 */
using System;

using Google.ProtocolBuffers;


using com.elvitix.mo.message;
/// <summary>
/// Implements IMessage over its own type, so every concrete message is handled through this one
/// base type. The concrete helpers below call only the four abstract members. Each subclass
/// therefore has to keep those four members consistent with one another; nothing else in this class
/// checks the encoding.
/// </summary>
public abstract class PacketDistributed : IMessage<PacketDistributed>
{
    /// <summary>
    /// Protected, so subclasses can read or assign it. In this class it is written only by
    /// CreatePacket, after a case has matched. An object built directly with new keeps
    /// default(MessageID) until something assigns it, and so does any object MergeFrom returns
    /// other than the one CreatePacket made.
    /// </summary>
    protected MessageID cmdid;

    /// <summary>
    /// Must equal the exact number of bytes WriteTo writes. ToByteArray allocates an array of this
    /// length and then requires it to be filled to the end. If the count is too low, the fixed
    /// array runs out of room during WriteTo. If it is too high, the check after writing fails.
    /// Either way ToByteArray raises an error rather than return a short or padded array.
    /// </summary>
    public abstract int SerializedSize();
    /// <summary>
    /// ToByteArray calls this with a stream bound to an array of exactly SerializedSize bytes. That
    /// stream cannot grow, so this method must write every field and nothing beyond what
    /// SerializedSize counted.
    /// </summary>
    public abstract void WriteTo(CodedOutputStream output);
    /// <summary>
    /// ParseFrom passes the instance it was called on as the second argument and returns whatever
    /// this method returns. An implementation may fill that instance or build a different one.
    /// ParseFrom then requires the last tag read here to be 0, so this method has to keep reading
    /// until the stream reports end of input.
    /// </summary>
    public abstract PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed dummy);
    /// <summary>
    /// A false result stops ToByteArray before it allocates any buffer. ParseFrom never calls this,
    /// so a parsed message is not checked for completeness by the base class.
    /// </summary>
    public abstract Boolean IsInitialized();


    /// <summary>
    /// Each call makes a new object through a parameterless constructor. Nothing is cached or
    /// pooled, so the caller owns the result and two calls with the same id never share state. The
    /// return type is the base class, so a caller that needs concrete fields must cast. For
    /// example, CreatePacket(MessageID.CSPing) returns a CSPing whose getMessageID() is
    /// MessageID.CSPing.
    /// </summary>
    public static PacketDistributed CreatePacket(MessageID cmd)
    {
        // The switch has no default branch. Starting from null is what makes an id with no
        // matching case come back as null, including an integer cast to MessageID that names no
        // listed member.
        PacketDistributed packet = null;
        // Case labels must be distinct constants of MessageID. The compiler rejects two labels
        // with the same underlying value, so two enum members that share a number cannot both be
        // listed. The order of cases does not change which branch runs; related ids are grouped
        // only to help the reader.
        switch (cmd)
        {
            // Every branch assigns one object and then breaks. C# does not let one non-empty case
            // fall through into the next, so leaving out a break is a compile error, not a silent
            // second assignment. The assignment also compiles only if the constructed class
            // converts to PacketDistributed, which ties every listed class to this base.
            case MessageID.OpCommand:
                // OpCommand has no CS or SC prefix, like ChsObjDetail and ChsHeroInfo below.
                // Unprefixed ids go through exactly the same path as prefixed ones: a matching
                // case, a new object, then the id stamped after the switch.
                packet = new OpCommand();
                break;
            case MessageID.ChsObjDetail:
                packet = new ChsObjDetail();
                break;
            case MessageID.ChsHeroInfo:
                packet = new ChsHeroInfo();
                break;

            // CSOpCommand, SCOpCommand and OpCommand are three separate ids that build three
            // separate classes. Code that branches on the concrete type of a packet must tell them
            // apart, even though the names overlap.
            case MessageID.CSOpCommand:
                packet = new CSOpCommand();
                break;
            case MessageID.SCOpCommand:
                packet = new SCOpCommand();
                break;
            case MessageID.CSEnterRoom:
                packet = new CSEnterRoom();
                break;
            case MessageID.SCEnterRoom:
                packet = new SCEnterRoom();
                break;
            // SCRoomInfo has no CS-named partner anywhere in this switch, unlike the CSEnterRoom
            // and SCEnterRoom pair just above. An id without a partner is still built and stamped
            // the same way as any other.
            case MessageID.SCRoomInfo:
                packet = new SCRoomInfo();
                break;
            case MessageID.ChgInfo:
                packet = new ChgInfo();
                break;
            case MessageID.CSArenaMatch:
                packet = new CSArenaMatch();
                break;
            case MessageID.SCArenaMatch:
                packet = new SCArenaMatch();
                break;
            // BaseActions and ActorActions are unprefixed, and they are separate from the fight
            // action pair that follows. Each of the four ids gets its own class.
            case MessageID.BaseActions:
                packet = new BaseActions();
                break;
            case MessageID.ActorActions:
                packet = new ActorActions();
                break;
            // Here the SC form comes before the CS form. Case order has no effect, so this
            // ordering changes nothing about the result for either id.
            case MessageID.SCFightActions:
                packet = new SCFightActions();
                break;
            case MessageID.CSFightActions:
                packet = new CSFightActions();
                break;
            // SCBattleRecord and SCArenaPayoff both have no CS partner in this switch. The nearby
            // BR-named ids (CSGetBR, SCGetBR, BRInfo, CSGetBRVCR, SCGetBRVCR) are separate
            // members, each with its own class.
            case MessageID.SCBattleRecord:
                packet = new SCBattleRecord();
                break;
            case MessageID.SCArenaPayoff:
                packet = new SCArenaPayoff();
                break;
            case MessageID.ChgRank:
                packet = new ChgRank();
                break;
            // RankEntryInfo, PRankInfo, PRankEntry and RankNode sit close together and are easy to
            // confuse. Each is a distinct enum member with a distinct class, so the exact member
            // has to be used.
            case MessageID.RankEntryInfo:
                packet = new RankEntryInfo();
                break;
            case MessageID.PRankInfo:
                packet = new PRankInfo();
                break;
            // CSGetReward and SCGetReward form their own pair. CSGetRewardRecord, CSGetRewardNG,
            // CSGetTaskReward and CSGetGiftReward, further down, are different ids with different
            // classes. Changing one reward message does not affect the others through this
            // factory.
            case MessageID.CSGetReward:
                packet = new CSGetReward();
                break;
            case MessageID.SCGetReward:
                packet = new SCGetReward();
                break;
            case MessageID.CSGetBR:
                packet = new CSGetBR();
                break;
            case MessageID.SCGetBR:
                packet = new SCGetBR();
                break;
            case MessageID.ArenaInfo:
                packet = new ArenaInfo();
                break;
            case MessageID.PRankEntry:
                packet = new PRankEntry();
                break;
            // CSNGetRank and SCNGetRank are named as shown and are a separate pair from
            // CSGetMRankInfo and SCGetMRankInfo below. They are also separate from the gang battle
            // rank ids further down.
            case MessageID.CSNGetRank:
                packet = new CSNGetRank();
                break;
            case MessageID.SCNGetRank:
                packet = new SCNGetRank();
                break;
            case MessageID.RankNode:
                packet = new RankNode();
                break;
            case MessageID.BRInfo:
                packet = new BRInfo();
                break;
            case MessageID.CSGetBRVCR:
                packet = new CSGetBRVCR();
                break;
            case MessageID.SCGetBRVCR:
                packet = new SCGetBRVCR();
                break;

            // From this id down to SCGodsWarSpyEne, every CS id has an SC id with the same
            // remaining name. The only unprefixed ids in that stretch are PArenaInfo and
            // GodsWarsEnes.
            case MessageID.CSGetPArenaInfo:
                packet = new CSGetPArenaInfo();
                break;
            case MessageID.SCGetPArenaInfo:
                packet = new SCGetPArenaInfo();
                break;
            case MessageID.PArenaInfo:
                packet = new PArenaInfo();
                break;
            case MessageID.CSAsyncMatch:
                packet = new CSAsyncMatch();
                break;
            case MessageID.SCAsyncMatch:
                packet = new SCAsyncMatch();
                break;
            case MessageID.CSAsyncPayoff:
                packet = new CSAsyncPayoff();
                break;
            case MessageID.SCAsyncPayoff:
                packet = new SCAsyncPayoff();
                break;
            case MessageID.CSGetRewardRecord:
                packet = new CSGetRewardRecord();
                break;
            case MessageID.SCGetRewardRecord:
                packet = new SCGetRewardRecord();
                break;
            case MessageID.CSGetRewardNG:
                packet = new CSGetRewardNG();
                break;
            case MessageID.SCGetRewardNG:
                packet = new SCGetRewardNG();
                break;
            case MessageID.GodsWarsEnes:
                packet = new GodsWarsEnes();
                break;
            case MessageID.CSRefreshGodsWarsEneInfo:
                packet = new CSRefreshGodsWarsEneInfo();
                break;
            case MessageID.SCRefreshGodsWarsEneInfo:
                packet = new SCRefreshGodsWarsEneInfo();
                break;
            // These ids are spelled GodsWard, while their neighbours are spelled GodsWars or
            // GodsWar. Enum members and class names must match exactly as written, so a text
            // search for one spelling will not find the others.
            case MessageID.CSGodsWardChg:
                packet = new CSGodsWardChg();
                break;
            case MessageID.SCGodsWardChg:
                packet = new SCGodsWardChg();
                break;
            case MessageID.CSGetMRankInfo:
                packet = new CSGetMRankInfo();
                break;
            case MessageID.SCGetMRankInfo:
                packet = new SCGetMRankInfo();
                break;
            case MessageID.CSGodsWardChgCheck:
                packet = new CSGodsWardChgCheck();
                break;
            case MessageID.SCGodsWardChgCheck:
                packet = new SCGodsWardChgCheck();
                break;
            case MessageID.CSGodsWarSpyEne:
                packet = new CSGodsWarSpyEne();
                break;
            case MessageID.SCGodsWarSpyEne:
                packet = new SCGodsWarSpyEne();
                break;

            // SCGodsWarsRankFell has no CS partner here. It is listed next to the arena playoff
            // ids, but case position means nothing to the switch.
            case MessageID.SCGodsWarsRankFell:
                packet = new SCGodsWarsRankFell();
                break;
            case MessageID.ArenaPlayoffLineup:
                packet = new ArenaPlayoffLineup();
                break;
            case MessageID.ArenaPlayoffEnemy:
                packet = new ArenaPlayoffEnemy();
                break;
            case MessageID.CSGetArenaEnemy:
                packet = new CSGetArenaEnemy();
                break;
            case MessageID.SCGetArenaEnemy:
                packet = new SCGetArenaEnemy();
                break;
            case MessageID.CSGetEnemyLineup:
                packet = new CSGetEnemyLineup();
                break;
            case MessageID.SCGetEnemyLineup:
                packet = new SCGetEnemyLineup();
                break;
            // ArenaRaceInfo, ArenaPlayoffLineup and ArenaPlayoffEnemy are unprefixed, while the
            // ids around them come in CS/SC pairs. The factory treats both kinds identically.
            case MessageID.ArenaRaceInfo:
                packet = new ArenaRaceInfo();
                break;
            case MessageID.CSGetArenaRaceInfo:
                packet = new CSGetArenaRaceInfo();
                break;
            case MessageID.SCGetArenaRaceInfo:
                packet = new SCGetArenaRaceInfo();
                break;
            // The reply here carries a Ret suffix, and that pattern recurs below for mail, coop
            // box, bag, copy, friends, pets and several others. Pairing requests with replies by
            // name therefore means checking both the plain and the Ret form.
            case MessageID.CSPing:
                packet = new CSPing();
                break;
            case MessageID.SCPingRet:
                packet = new SCPingRet();
                break;
            case MessageID.CSOpenStrongerPoint:
                packet = new CSOpenStrongerPoint();
                break;
            case MessageID.SCOpenStrongerPoint:
                packet = new SCOpenStrongerPoint();
                break;
            case MessageID.CSRestoreBattle:
                packet = new CSRestoreBattle();
                break;
            case MessageID.SCRestoreBattle:
                packet = new SCRestoreBattle();
                break;
            // ChsHeroState is listed apart from ChsObjDetail and ChsHeroInfo at the top of the
            // switch. Placement has no effect on behaviour.
            case MessageID.ChsHeroState:
                packet = new ChsHeroState();
                break;
            // The three dispatch pairs here (task start, reward, sync) are distinct from
            // CSResetDispatch, CSCompleteDispatch, DispatchInfo and DispatchMissionInfo, which
            // appear further down. Each of these is its own id and class.
            case MessageID.CSDispatchTaskStart:
                packet = new CSDispatchTaskStart();
                break;
            case MessageID.SCDispatchTaskStart:
                packet = new SCDispatchTaskStart();
                break;
            case MessageID.CSDispatchReward:
                packet = new CSDispatchReward();
                break;
            case MessageID.SCDispatchReward:
                packet = new SCDispatchReward();
                break;
            case MessageID.CSDispatchSync:
                packet = new CSDispatchSync();
                break;
            case MessageID.SCDispatchSync:
                packet = new SCDispatchSync();
                break;
            // The stretch from here to SCUpdGangHP holds the gang battle ids. Most are CS/SC
            // pairs, with unprefixed ids such as GangBattleFightType, GangBattleRankNode and
            // GangBattleHit mixed in. All of them are built the same way.
            case MessageID.CSGangBattleTable:
                packet = new CSGangBattleTable();
                break;
            case MessageID.SCGangBattleTable:
                packet = new SCGangBattleTable();
                break;
            case MessageID.GangBattleFightType:
                packet = new GangBattleFightType();
                break;
            case MessageID.CSGangBattleCityInfo:
                packet = new CSGangBattleCityInfo();
                break;
            case MessageID.SCGangBattleCityInfo:
                packet = new SCGangBattleCityInfo();
                break;
            case MessageID.GangBattleGangNumberInfo:
                packet = new GangBattleGangNumberInfo();
                break;
            case MessageID.CSGangBattleInfo:
                packet = new CSGangBattleInfo();
                break;
            case MessageID.SCGangBattleInfo:
                packet = new SCGangBattleInfo();
                break;
            case MessageID.CSGangBattleHitRank:
                packet = new CSGangBattleHitRank();
                break;
            case MessageID.SCGangBattleHitRank:
                packet = new SCGangBattleHitRank();
                break;
            case MessageID.GangBattleRankNode:
                packet = new GangBattleRankNode();
                break;
            case MessageID.CSGangBattleJoin:
                packet = new CSGangBattleJoin();
                break;
            case MessageID.SCGangBattleJoin:
                packet = new SCGangBattleJoin();
                break;
            // CSGangBattleLeft has no SC-named partner in this switch, unlike its neighbours
            // CSGangBattleJoin and CSGangBattleVote. It still yields an object and a stamped id
            // like every other case.
            case MessageID.CSGangBattleLeft:
                packet = new CSGangBattleLeft();
                break;
            case MessageID.CSGangBattleVote:
                packet = new CSGangBattleVote();
                break;
            case MessageID.SCGangBattleVote:
                packet = new SCGangBattleVote();
                break;
            case MessageID.GangBattleVoteInfo:
                packet = new GangBattleVoteInfo();
                break;
            case MessageID.CSGangBattleDestroyBefore:
                packet = new CSGangBattleDestroyBefore();
                break;
            case MessageID.SCGangBattleDestroyBefore:
                packet = new SCGangBattleDestroyBefore();
                break;
            case MessageID.CSGangBattleDestroy:
                packet = new CSGangBattleDestroy();
                break;
            case MessageID.SCGangBattleDestroy:
                packet = new SCGangBattleDestroy();
                break;
            case MessageID.CSGangBattleMatch:
                packet = new CSGangBattleMatch();
                break;
            case MessageID.SCGangBattleMatch:
                packet = new SCGangBattleMatch();
                break;
            case MessageID.GangBattleMatchNumberInfo:
                packet = new GangBattleMatchNumberInfo();
                break;
            case MessageID.CSGangBattleStartFight:
                packet = new CSGangBattleStartFight();
                break;
            case MessageID.SCGangBattleStartFight:
                packet = new SCGangBattleStartFight();
                break;
            case MessageID.CSGangBattleFight:
                packet = new CSGangBattleFight();
                break;
            case MessageID.SCGangBattleFight:
                packet = new SCGangBattleFight();
                break;
            case MessageID.CSGangBattleFightEnd:
                packet = new CSGangBattleFightEnd();
                break;
            case MessageID.SCGangBattleFightEnd:
                packet = new SCGangBattleFightEnd();
                break;
            // SCGangBattleFightInfo has no CS partner. The nearby GangBattleFightType and
            // GangBattleFightAction are unprefixed ids of their own.
            case MessageID.SCGangBattleFightInfo:
                packet = new SCGangBattleFightInfo();
                break;
            case MessageID.GangBattleHit:
                packet = new GangBattleHit();
                break;
            case MessageID.GangBattleFightAction:
                packet = new GangBattleFightAction();
                break;
            case MessageID.CSGangBattleFightOver:
                packet = new CSGangBattleFightOver();
                break;
            case MessageID.SCGangBattleFightOver:
                packet = new SCGangBattleFightOver();
                break;
            case MessageID.CSGangBattleWinner:
                packet = new CSGangBattleWinner();
                break;
            case MessageID.SCGangBattleWinner:
                packet = new SCGangBattleWinner();
                break;
            case MessageID.CSGangBattleRank:
                packet = new CSGangBattleRank();
                break;
            case MessageID.SCGangBattleRank:
                packet = new SCGangBattleRank();
                break;
            // GangBattleRank is a separate id from the CSGangBattleRank and SCGangBattleRank pair
            // just above it, and also from GangBattleRankNode. Four similar names map to four
            // distinct classes.
            case MessageID.GangBattleRank:
                packet = new GangBattleRank();
                break;
            // CSGetkillNum, SCGetkillNum and killInfo use a lower-case k as written. C#
            // identifiers are case-sensitive, so the enum members and class names must keep that
            // exact casing.
            case MessageID.CSGetkillNum:
                packet = new CSGetkillNum();
                break;
            case MessageID.SCGetkillNum:
                packet = new SCGetkillNum();
                break;
            case MessageID.killInfo:
                packet = new killInfo();
                break;
            case MessageID.GangHPObj:
                packet = new GangHPObj();
                break;
            // SCUpdGangHP has no CS partner. GangHPObj, just above it, is an unprefixed id with
            // its own class.
            case MessageID.SCUpdGangHP:
                packet = new SCUpdGangHP();
                break;

            case MessageID.CSGetNoMatchInfo:
                packet = new CSGetNoMatchInfo();
                break;
            case MessageID.SCGetNoMatchInfo:
                packet = new SCGetNoMatchInfo();
                break;
            // The mail replies are named SCGetMailRet and SCOperateMailRet, while SCGetNoMatchInfo
            // just above has no suffix. MailInfo is the unprefixed id in this group.
            case MessageID.CSGetMail:
                packet = new CSGetMail();
                break;
            case MessageID.SCGetMailRet:
                packet = new SCGetMailRet();
                break;
            case MessageID.CSOperateMail:
                packet = new CSOperateMail();
                break;
            case MessageID.SCOperateMailRet:
                packet = new SCOperateMailRet();
                break;
            case MessageID.MailInfo:
                packet = new MailInfo();
                break;


            // SCMemberActive opens this group with no CS partner. From CSMyActive to
            // SCOpenMyReward every CS id has a matching SC id, and ActiveInfo is the only
            // unprefixed id.
            case MessageID.SCMemberActive:
                packet = new SCMemberActive();
                break;
            case MessageID.ActiveInfo:
                packet = new ActiveInfo();
                break;
            case MessageID.CSMyActive:
                packet = new CSMyActive();
                break;
            case MessageID.SCMyActive:
                packet = new SCMyActive();
                break;
            case MessageID.CSGetActivityInfo:
                packet = new CSGetActivityInfo();
                break;
            case MessageID.SCGetActivityInfo:
                packet = new SCGetActivityInfo();
                break;
            case MessageID.CSOpenActivityReward:
                packet = new CSOpenActivityReward();
                break;
            case MessageID.SCOpenActivityReward:
                packet = new SCOpenActivityReward();
                break;
            case MessageID.CSOpenMyReward:
                packet = new CSOpenMyReward();
                break;
            case MessageID.SCOpenMyReward:
                packet = new SCOpenMyReward();
                break;




            // Each of the four coop box requests (sync, invite, link, use) pairs with a
            // Ret-suffixed reply. CoopBoxHelprs sits among them unprefixed and is spelled exactly
            // as the enum member and class are.
            case MessageID.CSCoopBoxSync:
                packet = new CSCoopBoxSync();
                break;
            case MessageID.SCCoopBoxSyncRet:
                packet = new SCCoopBoxSyncRet();
                break;

            case MessageID.CSCoopBoxInvite:
                packet = new CSCoopBoxInvite();
                break;
            case MessageID.SCCoopBoxInviteRet:
                packet = new SCCoopBoxInviteRet();
                break;
            case MessageID.CSCoopBoxLink:
                packet = new CSCoopBoxLink();
                break;
            case MessageID.SCCoopBoxLinkRet:
                packet = new SCCoopBoxLinkRet();
                break;

            case MessageID.CoopBoxHelprs:
                packet = new CoopBoxHelprs();
                break;
            case MessageID.CSCoopBoxUse:
                packet = new CSCoopBoxUse();
                break;
            case MessageID.SCCoopBoxUseRet:
                packet = new SCCoopBoxUseRet();
                break;

            // The painkill and fete ids are plain CS/SC pairs with no suffix and no unprefixed
            // companions.
            case MessageID.CSGetPainkillInfo:
                packet = new CSGetPainkillInfo();
                break;
            case MessageID.SCGetPainkillInfo:
                packet = new SCGetPainkillInfo();
                break;


            case MessageID.CSGetFeteInfo:
                packet = new CSGetFeteInfo();
                break;
            case MessageID.SCGetFeteInfo:
                packet = new SCGetFeteInfo();
                break;
            case MessageID.CSActiveFete:
                packet = new CSActiveFete();
                break;
            case MessageID.SCActiveFete:
                packet = new SCActiveFete();
                break;





            // The nest ids pair up for clear info, reward and buying clear count.
            // SCNestStateChanged follows them with no CS partner.
            case MessageID.CSGetClearNestInfo:
                packet = new CSGetClearNestInfo();
                break;
            case MessageID.SCGetClearNestInfo:
                packet = new SCGetClearNestInfo();
                break;
            case MessageID.CSGetNestReward:
                packet = new CSGetNestReward();
                break;
            case MessageID.SCGetNestReward:
                packet = new SCGetNestReward();
                break;
            case MessageID.CSBuyClearNum:
                packet = new CSBuyClearNum();
                break;
            case MessageID.SCBuyClearNum:
                packet = new SCBuyClearNum();
                break;
            case MessageID.SCNestStateChanged:
                packet = new SCNestStateChanged();
                break;
            case MessageID.MemberInfo:
                packet = new MemberInfo();
                break;
            // MemberInfo, GangAbstract and GangDetail are unprefixed ids. They begin a long
            // stretch, running to SCGangNews, made mostly of CS/SC pairs.
            case MessageID.GangAbstract:
                packet = new GangAbstract();
                break;
            case MessageID.GangDetail:
                packet = new GangDetail();
                break;
            case MessageID.CSCreateGang:
                packet = new CSCreateGang();
                break;
            case MessageID.SCCreateGang:
                packet = new SCCreateGang();
                break;
            case MessageID.CSGetGang:
                packet = new CSGetGang();
                break;
            case MessageID.SCGetGang:
                packet = new SCGetGang();
                break;
            case MessageID.CSGetGangMembers:
                packet = new CSGetGangMembers();
                break;
            case MessageID.SCGetGangMembers:
                packet = new SCGetGangMembers();
                break;
            case MessageID.CSGetRecGangList:
                packet = new CSGetRecGangList();
                break;
            case MessageID.SCGetRecGangList:
                packet = new SCGetRecGangList();
                break;
            case MessageID.CSJoinGang:
                packet = new CSJoinGang();
                break;
            case MessageID.SCJoinGang:
                packet = new SCJoinGang();
                break;
            case MessageID.CSGetApplications:
                packet = new CSGetApplications();
                break;
            case MessageID.SCGetApplications:
                packet = new SCGetApplications();
                break;
            // GangCMD and GangCMDResult are unprefixed and distinct from the CSGangCMD and
            // SCGangCMD pair that follows. They are also distinct from CSCMD and SCCMD further
            // down.
            case MessageID.GangCMD:
                packet = new GangCMD();
                break;
            case MessageID.GangCMDResult:
                packet = new GangCMDResult();
                break;
            case MessageID.CSGangCMD:
                packet = new CSGangCMD();
                break;
            case MessageID.SCGangCMD:
                packet = new SCGangCMD();
                break;
            case MessageID.CSUpdGangAtt:
                packet = new CSUpdGangAtt();
                break;
            case MessageID.SCUpdGangAtt:
                packet = new SCUpdGangAtt();
                break;

            // SCUpdGangMembers has no CS partner, and it is a different id from the
            // CSGetGangMembers and SCGetGangMembers pair above.
            case MessageID.SCUpdGangMembers:
                packet = new SCUpdGangMembers();
                break;

            case MessageID.CSGetSalary:
                packet = new CSGetSalary();
                break;
            case MessageID.SCGetSalary:
                packet = new SCGetSalary();
                break;

            case MessageID.CSDonation:
                packet = new CSDonation();
                break;
            case MessageID.SCDonation:
                packet = new SCDonation();
                break;
            case MessageID.CSRunisInvite:
                packet = new CSRunisInvite();
                break;
            case MessageID.SCRunisInvite:
                packet = new SCRunisInvite();
                break;
            case MessageID.CSLockCopy:
                packet = new CSLockCopy();
                break;
            case MessageID.SCLockCopy:
                packet = new SCLockCopy();
                break;
            // CSReleaseCopy has no SC-named partner here, although it sits right after the
            // CSLockCopy and SCLockCopy pair.
            case MessageID.CSReleaseCopy:
                packet = new CSReleaseCopy();
                break;
            // The request is CSRunisPayoff with a lower-case o, but the reply is SCRunisPayOff
            // with a capital O. Both must stay exactly as written, because C# identifiers are
            // case-sensitive.
            case MessageID.CSRunisPayoff:
                packet = new CSRunisPayoff();
                break;
            case MessageID.SCRunisPayOff:
                packet = new SCRunisPayOff();
                break;
            case MessageID.CSUpdRunisInfo:
                packet = new CSUpdRunisInfo();
                break;
            case MessageID.SCUpdRunisInfo:
                packet = new SCUpdRunisInfo();
                break;
            // SCUpdRunisRecord has no CS partner. RunisRecord, a few lines down, is a separate
            // unprefixed id.
            case MessageID.SCUpdRunisRecord:
                packet = new SCUpdRunisRecord();
                break;
            // CSCheckRunisState and SCCheckRunisState are separate from CSCheckRunis and
            // SCCheckRunis further down. The names differ only by the trailing State, yet they
            // select different classes.
            case MessageID.CSCheckRunisState:
                packet = new CSCheckRunisState();
                break;
            case MessageID.SCCheckRunisState:
                packet = new SCCheckRunisState();
                break;
            case MessageID.RunisInfo:
                packet = new RunisInfo();
                break;
            case MessageID.RunisRecord:
                packet = new RunisRecord();
                break;
            // CSLevelupSkill is unrelated to CSUpgradeHeroSkill and CSSetHeroSkill further down.
            // Each pair resolves only to its own classes.
            case MessageID.CSLevelupSkill:
                packet = new CSLevelupSkill();
                break;
            case MessageID.SCLevelupSkill:
                packet = new SCLevelupSkill();
                break;
            case MessageID.GangNewsInfo:
                packet = new GangNewsInfo();
                break;
            case MessageID.CSGetGangNews:
                packet = new CSGetGangNews();
                break;
            case MessageID.SCGetGangNews:
                packet = new SCGetGangNews();
                break;
            // SCGangNews is SC-only and distinct from SCGetGangNews just above it, which pairs
            // with CSGetGangNews.
            case MessageID.SCGangNews:
                packet = new SCGangNews();
                break;

            case MessageID.CSGetGraveInfo:
                packet = new CSGetGraveInfo();
                break;
            case MessageID.SCGetGraveInfo:
                packet = new SCGetGraveInfo();
                break;
            // SCUpdGBoss has no CS partner and is listed among the grave ids. GBossInfo follows it
            // as an unprefixed id.
            case MessageID.SCUpdGBoss:
                packet = new SCUpdGBoss();
                break;
            case MessageID.GBossInfo:
                packet = new GBossInfo();
                break;
            case MessageID.CSEnterGrave:
                packet = new CSEnterGrave();
                break;
            case MessageID.SCEnterGrave:
                packet = new SCEnterGrave();
                break;
            case MessageID.CSLeaveGrave:
                packet = new CSLeaveGrave();
                break;
            case MessageID.SCLeaveGrave:
                packet = new SCLeaveGrave();
                break;
            case MessageID.CSSetBossDif:
                packet = new CSSetBossDif();
                break;
            case MessageID.SCSetBossDif:
                packet = new SCSetBossDif();
                break;
            case MessageID.CSGetGraveReward:
                packet = new CSGetGraveReward();
                break;
            case MessageID.SCGetGraveReward:
                packet = new SCGetGraveReward();
                break;
            case MessageID.CSGetBeast:
                packet = new CSGetBeast();
                break;
            case MessageID.SCGetBeast:
                packet = new SCGetBeast();
                break;
            case MessageID.BeastInfo:
                packet = new BeastInfo();
                break;
            // SCUpdBeast has no CS partner. BeastInfo is the unprefixed id of this group, and the
            // beast get and raise requests each have SC replies.
            case MessageID.SCUpdBeast:
                packet = new SCUpdBeast();
                break;

            case MessageID.CSRaiseBeast:
                packet = new CSRaiseBeast();
                break;
            case MessageID.SCRaiseBeast:
                packet = new SCRaiseBeast();
                break;

            case MessageID.CSGetGBoss:
                packet = new CSGetGBoss();
                break;
            case MessageID.SCGetGBoss:
                packet = new SCGetGBoss();
                break;
            // GWBossInfo differs from GBossInfo above by one letter. They are distinct enum
            // members with distinct classes, so the exact member matters.
            case MessageID.GWBossInfo:
                packet = new GWBossInfo();
                break;
            // SCUpdGWBossInfo, SCAtkBoss and SCAtkChg form a run of three SC ids with no CS
            // partners in this switch.
            case MessageID.SCUpdGWBossInfo:
                packet = new SCUpdGWBossInfo();
                break;
            case MessageID.SCAtkBoss:
                packet = new SCAtkBoss();
                break;

            case MessageID.SCAtkChg:
                packet = new SCAtkChg();
                break;
            case MessageID.GBossChgInfo:
                packet = new GBossChgInfo();
                break;
            case MessageID.GBossChgExtend:
                packet = new GBossChgExtend();
                break;
            case MessageID.CSEnterGBoss:
                packet = new CSEnterGBoss();
                break;
            case MessageID.SCEnterGBoss:
                packet = new SCEnterGBoss();
                break;
            case MessageID.CSEnterSuc:
                packet = new CSEnterSuc();
                break;
            case MessageID.SCEnterSuc:
                packet = new SCEnterSuc();
                break;
            case MessageID.CSRevive:
                packet = new CSRevive();
                break;
            case MessageID.SCRevive:
                packet = new SCRevive();
                break;
            case MessageID.CSAdvanceATK:
                packet = new CSAdvanceATK();
                break;
            case MessageID.SCAdvanceATK:
                packet = new SCAdvanceATK();
                break;
            // CSChgHero has no SCChgHero case. It is followed by SCUpdChgInfo, SCUpdStatis and
            // SCGBossEnd, which are each SC-only. It is also a different id from CSChangeHero
            // further down.
            case MessageID.CSChgHero:
                packet = new CSChgHero();
                break;
            case MessageID.SCUpdChgInfo:
                packet = new SCUpdChgInfo();
                break;
            case MessageID.SCUpdStatis:
                packet = new SCUpdStatis();
                break;
            case MessageID.SCGBossEnd:
                packet = new SCGBossEnd();
                break;

            case MessageID.RaiseRecordInfo:
                packet = new RaiseRecordInfo();
                break;

            case MessageID.CSGetRaiseRecords:
                packet = new CSGetRaiseRecords();
                break;
            case MessageID.SCGetRaiseRecords:
                packet = new SCGetRaiseRecords();
                break;
            // SCUpdRaiseRecord and SCChgFight are SC-only. RaiseRecordInfo and the
            // CSGetRaiseRecords pair above are separate ids.
            case MessageID.SCUpdRaiseRecord:
                packet = new SCUpdRaiseRecord();
                break;

            case MessageID.SCChgFight:
                packet = new SCChgFight();
                break;

            case MessageID.CSGBossMsg:
                packet = new CSGBossMsg();
                break;
            case MessageID.SCGBossMsg:
                packet = new SCGBossMsg();
                break;
            case MessageID.GBMsgInfo:
                packet = new GBMsgInfo();
                break;

            case MessageID.CSGBossSignUp:
                packet = new CSGBossSignUp();
                break;
            case MessageID.SCGBossSignUp:
                packet = new SCGBossSignUp();
                break;
            // From here to SCFragExcSoul the item and equipment ids come in pairs. The replies for
            // bag item, compose, decompose, batch decompose and use item carry Ret. From
            // CSIncEquip onward they do not.
            case MessageID.CSGetBagItem:
                packet = new CSGetBagItem();
                break;
            case MessageID.SCGetBagItemRet:
                packet = new SCGetBagItemRet();
                break;

            case MessageID.CSCompose:
                packet = new CSCompose();
                break;
            case MessageID.SCComposeRet:
                packet = new SCComposeRet();
                break;

            case MessageID.CSDecompose:
                packet = new CSDecompose();
                break;
            case MessageID.SCDecomposeRet:
                packet = new SCDecomposeRet();
                break;



            case MessageID.CSBatchDecompose:
                packet = new CSBatchDecompose();
                break;
            case MessageID.SCBatchDecomposeRet:
                packet = new SCBatchDecomposeRet();
                break;

            case MessageID.CSUseItem:
                packet = new CSUseItem();
                break;
            case MessageID.SCUseItemRet:
                packet = new SCUseItemRet();
                break;

            case MessageID.CSIncEquip:
                packet = new CSIncEquip();
                break;
            case MessageID.SCIncEquip:
                packet = new SCIncEquip();
                break;
            case MessageID.CSEquipCompose:
                packet = new CSEquipCompose();
                break;
            case MessageID.SCEquipCompose:
                packet = new SCEquipCompose();
                break;
            case MessageID.CSGemMount:
                packet = new CSGemMount();
                break;
            case MessageID.SCGemMount:
                packet = new SCGemMount();
                break;
            case MessageID.CSGemCompose:
                packet = new CSGemCompose();
                break;
            case MessageID.SCGemCompose:
                packet = new SCGemCompose();
                break;
            case MessageID.CSEquipIncQua:
                packet = new CSEquipIncQua();
                break;
            case MessageID.SCEquipIncQua:
                packet = new SCEquipIncQua();
                break;
            case MessageID.CSEquipRecast:
                packet = new CSEquipRecast();
                break;
            case MessageID.SCEquipRecast:
                packet = new SCEquipRecast();
                break;


            case MessageID.CSFragExcSoul:
                packet = new CSFragExcSoul();
                break;
            case MessageID.SCFragExcSoul:
                packet = new SCFragExcSoul();
                break;

            case MessageID.CSEnterCopy:
                packet = new CSEnterCopy();
                break;
            case MessageID.SCEnterCopyRet:
                packet = new SCEnterCopyRet();
                break;
            case MessageID.CopyMonsterGroup:
                packet = new CopyMonsterGroup();
                break;
            case MessageID.CopyMonsterInfo:
                packet = new CopyMonsterInfo();
                break;
            case MessageID.CSGetCopyInfo:
                packet = new CSGetCopyInfo();
                break;
            case MessageID.SCGetCopyInfoRet:
                packet = new SCGetCopyInfoRet();
                break;
            case MessageID.CopyInfo:
                packet = new CopyInfo();
                break;
            // LadderCopyInfo sits between CSCopyPayoff and SCCopyPayoffRet. As with every case,
            // that position changes nothing about how either id is resolved.
            case MessageID.CSCopyPayoff:
                packet = new CSCopyPayoff();
                break;
            case MessageID.LadderCopyInfo:
                packet = new LadderCopyInfo();
                break;
            case MessageID.SCCopyPayoffRet:
                packet = new SCCopyPayoffRet();
                break;
            case MessageID.CopyRewardDataMsg:
                packet = new CopyRewardDataMsg();
                break;
            // The abyss ids pair with Ret replies for entering and payoff, but CSGetAbyssState
            // pairs with SCGetAbyssState without a suffix. AbyssSetReward, AbyssRewardDataMsg and
            // AbyssDailyRewardMsg are unprefixed.
            case MessageID.CSEnterAbyss:
                packet = new CSEnterAbyss();
                break;
            case MessageID.SCEnterAbyssRet:
                packet = new SCEnterAbyssRet();
                break;
            case MessageID.AbyssSetReward:
                packet = new AbyssSetReward();
                break;
            case MessageID.CSAbyssPayoff:
                packet = new CSAbyssPayoff();
                break;
            case MessageID.SCAbyssPayoffRet:
                packet = new SCAbyssPayoffRet();
                break;
            case MessageID.AbyssRewardDataMsg:
                packet = new AbyssRewardDataMsg();
                break;
            case MessageID.AbyssDailyRewardMsg:
                packet = new AbyssDailyRewardMsg();
                break;
            case MessageID.CSGetAbyssState:
                packet = new CSGetAbyssState();
                break;
            case MessageID.SCGetAbyssState:
                packet = new SCGetAbyssState();
                break;
            case MessageID.CSSweep:
                packet = new CSSweep();
                break;
            case MessageID.SCSweep:
                packet = new SCSweep();
                break;

            case MessageID.RandCopyInfo:
                packet = new RandCopyInfo();
                break;
            case MessageID.CSGetRandCopy:
                packet = new CSGetRandCopy();
                break;
            case MessageID.SCGetRandCopy:
                packet = new SCGetRandCopy();
                break;

            // CSGetLadderInfo, CSGetLadderReward and CSResetLadder each pair with an SC id of the
            // same name. LadderFloorInfo here and LadderCopyInfo among the copy ids are
            // unprefixed.
            case MessageID.CSGetLadderInfo:
                packet = new CSGetLadderInfo();
                break;
            case MessageID.SCGetLadderInfo:
                packet = new SCGetLadderInfo();
                break;
            case MessageID.LadderFloorInfo:
                packet = new LadderFloorInfo();
                break;
            case MessageID.CSGetLadderReward:
                packet = new CSGetLadderReward();
                break;
            case MessageID.SCGetLadderReward:
                packet = new SCGetLadderReward();
                break;
            case MessageID.CSResetLadder:
                packet = new CSResetLadder();
                break;
            case MessageID.SCResetLadder:
                packet = new SCResetLadder();
                break;
            case MessageID.CSProCopyReset:
                packet = new CSProCopyReset();
                break;
            case MessageID.SCProCopyReset:
                packet = new SCProCopyReset();
                break;

            case MessageID.CSCheckRunis:
                packet = new CSCheckRunis();
                break;
            case MessageID.SCCheckRunis:
                packet = new SCCheckRunis();
                break;


            case MessageID.CSRecordFPS:
                packet = new CSRecordFPS();
                break;
            case MessageID.SCRecordFPS:
                packet = new SCRecordFPS();
                break;

            // BiographyInfo and BiogItemInfo are unprefixed. The sync, operate and buy requests
            // each pair with a Ret reply. CSSetBiography, further down, has no SC partner.
            case MessageID.BiographyInfo:
                packet = new BiographyInfo();
                break;
            case MessageID.BiogItemInfo:
                packet = new BiogItemInfo();
                break;
            case MessageID.CSBiographySync:
                packet = new CSBiographySync();
                break;
            case MessageID.SCBiographySyncRet:
                packet = new SCBiographySyncRet();
                break;
            case MessageID.CSOperateBiography:
                packet = new CSOperateBiography();
                break;
            case MessageID.SCOperateBiographyRet:
                packet = new SCOperateBiographyRet();
                break;
            case MessageID.CSBiographyBuy:
                packet = new CSBiographyBuy();
                break;
            case MessageID.SCBiographyBuyRet:
                packet = new SCBiographyBuyRet();
                break;

            case MessageID.CSChangeAtt:
                packet = new CSChangeAtt();
                break;
            case MessageID.SCChangeAttRet:
                packet = new SCChangeAttRet();
                break;
            case MessageID.CSAddItem:
                packet = new CSAddItem();
                break;
            case MessageID.SCAddItemRet:
                packet = new SCAddItemRet();
                break;
            case MessageID.CSAddHero:
                packet = new CSAddHero();
                break;
            case MessageID.SCAddHeroRet:
                packet = new SCAddHeroRet();
                break;

            case MessageID.CSSetStaticData:
                packet = new CSSetStaticData();
                break;
            case MessageID.SCSetStaticData:
                packet = new SCSetStaticData();
                break;

            // CSCMD and SCCMD are their own pair, separate from CSGangCMD, SCGangCMD, GangCMD and
            // GangCMDResult above.
            case MessageID.CSCMD:
                packet = new CSCMD();
                break;
            case MessageID.SCCMD:
                packet = new SCCMD();
                break;

            case MessageID.CSChgGangAtt:
                packet = new CSChgGangAtt();
                break;
            case MessageID.SCChgGangAtt:
                packet = new SCChgGangAtt();
                break;

            // CSResetGrave, CSResetMGrave, CSResetBeast and CSResetGBoss each have an SC partner
            // with the same remaining name, and each maps to its own class.
            case MessageID.CSResetGrave:
                packet = new CSResetGrave();
                break;
            case MessageID.SCResetGrave:
                packet = new SCResetGrave();
                break;
            case MessageID.CSResetMGrave:
                packet = new CSResetMGrave();
                break;
            case MessageID.SCResetMGrave:
                packet = new SCResetMGrave();
                break;

            case MessageID.CSResetBeast:
                packet = new CSResetBeast();
                break;
            case MessageID.SCResetBeast:
                packet = new SCResetBeast();
                break;

            case MessageID.CSResetGBoss:
                packet = new CSResetGBoss();
                break;
            case MessageID.SCResetGBoss:
                packet = new SCResetGBoss();
                break;

            // CSUnlockArtifact, CSDelArtifact and, further down, CSArtifactUpgrade and
            // CSGetArtifact each have an SC partner of the same name. CSSetArtifact below does
            // not, and ArtifactInfo is unprefixed.
            case MessageID.CSUnlockArtifact:
                packet = new CSUnlockArtifact();
                break;
            case MessageID.SCUnlockArtifact:
                packet = new SCUnlockArtifact();
                break;
            case MessageID.CSDelArtifact:
                packet = new CSDelArtifact();
                break;
            case MessageID.SCDelArtifact:
                packet = new SCDelArtifact();
                break;
            case MessageID.CSResetSale:
                packet = new CSResetSale();
                break;
            case MessageID.SCResetSale:
                packet = new SCResetSale();
                break;

            case MessageID.CSGMRaiseBeast:
                packet = new CSGMRaiseBeast();
                break;
            case MessageID.SCGMRaiseBeast:
                packet = new SCGMRaiseBeast();
                break;

            // CSSetStarMap and CSSetArtifact have no SC partners here. SCUpdateStarMap further
            // down pairs by name with CSUpdateStarMap, not with CSSetStarMap.
            case MessageID.CSSetStarMap:
                packet = new CSSetStarMap();
                break;
            case MessageID.CSSetArtifact:
                packet = new CSSetArtifact();
                break;
            case MessageID.CSResetDispatch:
                packet = new CSResetDispatch();
                break;
            case MessageID.SCResetDispatch:
                packet = new SCResetDispatch();
                break;
            case MessageID.CSCompleteDispatch:
                packet = new CSCompleteDispatch();
                break;
            case MessageID.SCCompleteDispatch:
                packet = new SCCompleteDispatch();
                break;
            // CSResetSprite, CSSpriteSkill, CSSpriteProduce, CSSetSprite and CSSetBiography, all
            // in this stretch, have no SC partners. Their neighbours CSDoDailyReward, CSGMOrder
            // and CSResetTime do.
            case MessageID.CSResetSprite:
                packet = new CSResetSprite();
                break;
            case MessageID.CSDoDailyReward:
                packet = new CSDoDailyReward();
                break;
            case MessageID.SCDoDailyReward:
                packet = new SCDoDailyReward();
                break;
            case MessageID.CSSpriteSkill:
                packet = new CSSpriteSkill();
                break;
            case MessageID.CSGMOrder:
                packet = new CSGMOrder();
                break;
            case MessageID.SCGMOrder:
                packet = new SCGMOrder();
                break;
            case MessageID.CSSpriteProduce:
                packet = new CSSpriteProduce();
                break;
            case MessageID.CSSetSprite:
                packet = new CSSetSprite();
                break;
            case MessageID.CSSetBiography:
                packet = new CSSetBiography();
                break;
            case MessageID.CSResetTime:
                packet = new CSResetTime();
                break;
            case MessageID.SCResetTime:
                packet = new SCResetTime();
                break;
            // CSChangeHero and SCChangeHero are a pair distinct from the SC-only-adjacent
            // CSChgHero listed among the boss ids.
            case MessageID.CSChangeHero:
                packet = new CSChangeHero();
                break;
            case MessageID.SCChangeHero:
                packet = new SCChangeHero();
                break;
            // The friend and message requests here pair with Ret replies. CSGetNotice pairs with
            // SCGetNotice without one. MessageInfo, FriendInfo, NoticeInfo and NoticeContent are
            // unprefixed.
            case MessageID.CSOperateFriend:
                packet = new CSOperateFriend();
                break;
            case MessageID.SCOperateFriendRet:
                packet = new SCOperateFriendRet();
                break;
            case MessageID.CSGetFriends:
                packet = new CSGetFriends();
                break;
            case MessageID.SCGetFriendsRet:
                packet = new SCGetFriendsRet();
                break;
            case MessageID.CSSendMessage:
                packet = new CSSendMessage();
                break;
            case MessageID.SCSendMessageRet:
                packet = new SCSendMessageRet();
                break;
            case MessageID.CSGetMessage:
                packet = new CSGetMessage();
                break;
            case MessageID.SCGetMessageRet:
                packet = new SCGetMessageRet();
                break;
            case MessageID.MessageInfo:
                packet = new MessageInfo();
                break;
            case MessageID.FriendInfo:
                packet = new FriendInfo();
                break;
            case MessageID.CSGetNotice:
                packet = new CSGetNotice();
                break;
            case MessageID.SCGetNotice:
                packet = new SCGetNotice();
                break;
            case MessageID.CSGetBlackList:
                packet = new CSGetBlackList();
                break;
            case MessageID.SCGetBlackListRet:
                packet = new SCGetBlackListRet();
                break;
            case MessageID.CSGetEquipInfo:
                packet = new CSGetEquipInfo();
                break;
            case MessageID.SCGetEquipInfoRet:
                packet = new SCGetEquipInfoRet();
                break;
            case MessageID.CSArenaPVP:
                packet = new CSArenaPVP();
                break;
            case MessageID.SCArenaPVP:
                packet = new SCArenaPVP();
                break;
            case MessageID.CSGetGift:
                packet = new CSGetGift();
                break;
            case MessageID.SCGetGift:
                packet = new SCGetGift();
                break;
            case MessageID.CSStrangerSwitch:
                packet = new CSStrangerSwitch();
                break;
            case MessageID.SCStrangerSwitch:
                packet = new SCStrangerSwitch();
                break;
            case MessageID.CSGetSingleHeroInfo:
                packet = new CSGetSingleHeroInfo();
                break;
            case MessageID.SCGetSingleHeroInfoRet:
                packet = new SCGetSingleHeroInfoRet();
                break;
            case MessageID.NoticeInfo:
                packet = new NoticeInfo();
                break;
            case MessageID.NoticeContent:
                packet = new NoticeContent();
                break;
            // CSEnterGame pairs with SCEnterGameRet. CSGetHeroInfo, CSSyncAtt, CSChangePlayerInfo,
            // CSChangeEquip and CSSetGuidStep also reply with Ret forms. The hero skill, star map,
            // artifact and lineup replies that follow have no suffix.
            case MessageID.CSEnterGame:
                packet = new CSEnterGame();
                break;
            case MessageID.SCEnterGameRet:
                packet = new SCEnterGameRet();
                break;
            case MessageID.CSGetHeroInfo:
                packet = new CSGetHeroInfo();
                break;
            case MessageID.SCGetHeroInfoRet:
                packet = new SCGetHeroInfoRet();
                break;
            case MessageID.CSSyncAtt:
                packet = new CSSyncAtt();
                break;
            case MessageID.SCSyncAttRet:
                packet = new SCSyncAttRet();
                break;
            case MessageID.CSChangePlayerInfo:
                packet = new CSChangePlayerInfo();
                break;
            case MessageID.SCChangePlayerInfoRet:
                packet = new SCChangePlayerInfoRet();
                break;
            case MessageID.CSChangeEquip:
                packet = new CSChangeEquip();
                break;
            case MessageID.SCChangeEquipRet:
                packet = new SCChangeEquipRet();
                break;
            case MessageID.CSSetHeroSkill:
                packet = new CSSetHeroSkill();
                break;
            case MessageID.SCSetHeroSkill:
                packet = new SCSetHeroSkill();
                break;
            case MessageID.CSSetGuidStep:
                packet = new CSSetGuidStep();
                break;
            case MessageID.SCSetGuidStepRet:
                packet = new SCSetGuidStepRet();
                break;
            case MessageID.CSUnLockHeroBSSkill:
                packet = new CSUnLockHeroBSSkill();
                break;
            case MessageID.SCUnLockHeroBSSkill:
                packet = new SCUnLockHeroBSSkill();
                break;
            case MessageID.CSHeroLevelup:
                packet = new CSHeroLevelup();
                break;
            case MessageID.SCHeroLevelup:
                packet = new SCHeroLevelup();
                break;
            case MessageID.CSUpdateStarMap:
                packet = new CSUpdateStarMap();
                break;
            case MessageID.SCUpdateStarMap:
                packet = new SCUpdateStarMap();
                break;
            case MessageID.CSArtifactUpgrade:
                packet = new CSArtifactUpgrade();
                break;
            case MessageID.SCArtifactUpgrade:
                packet = new SCArtifactUpgrade();
                break;
            case MessageID.CSGetArtifact:
                packet = new CSGetArtifact();
                break;
            case MessageID.SCGetArtifact:
                packet = new SCGetArtifact();
                break;
            case MessageID.CSSetLineup:
                packet = new CSSetLineup();
                break;
            case MessageID.SCSetLineup:
                packet = new SCSetLineup();
                break;
            case MessageID.CSGetLineup:
                packet = new CSGetLineup();
                break;
            case MessageID.SCGetLineup:
                packet = new SCGetLineup();
                break;
            case MessageID.CSUpdMaxFight:
                packet = new CSUpdMaxFight();
                break;
            case MessageID.SCUpdMaxFight:
                packet = new SCUpdMaxFight();
                break;
            case MessageID.CSUpgradeHeroSkill:
                packet = new CSUpgradeHeroSkill();
                break;
            case MessageID.SCUpgradeHeroSkill:
                packet = new SCUpgradeHeroSkill();
                break;
            case MessageID.CSGetDownloadReward:
                packet = new CSGetDownloadReward();
                break;
            case MessageID.SCGetDownloadReward:
                packet = new SCGetDownloadReward();
                break;
            case MessageID.CSCittaUpgrade:
                packet = new CSCittaUpgrade();
                break;
            case MessageID.SCCittaUpgrade:
                packet = new SCCittaUpgrade();
                break;
            // ItemInfo through ShopAttResult is a run of 20 unprefixed ids. CreatePacket builds
            // them exactly as it builds requests and replies. HeroInfo here is a different id from
            // ChsHeroInfo at the top.
            case MessageID.ItemInfo:
                packet = new ItemInfo();
                break;
            case MessageID.EquipmentInfo:
                packet = new EquipmentInfo();
                break;

            case MessageID.HeroInfo:
                packet = new HeroInfo();
                break;
            case MessageID.AttStruct:
                packet = new AttStruct();
                break;
            case MessageID.HeroAtt:
                packet = new HeroAtt();
                break;
            case MessageID.SDataStruct:
                packet = new SDataStruct();
                break;

            case MessageID.RewardMsg:
                packet = new RewardMsg();
                break;
            case MessageID.DrawRewardItem:
                packet = new DrawRewardItem();
                break;
            case MessageID.RewardHero:
                packet = new RewardHero();
                break;


            case MessageID.PetInfo:
                packet = new PetInfo();
                break;



            case MessageID.ArenaRoomInfo:
                packet = new ArenaRoomInfo();
                break;

            case MessageID.RewardRecordInfo:
                packet = new RewardRecordInfo();
                break;

            case MessageID.ArtifactInfo:
                packet = new ArtifactInfo();
                break;

            case MessageID.HeroLineup:
                packet = new HeroLineup();
                break;

            case MessageID.SaleInfo:
                packet = new SaleInfo();
                break;
            case MessageID.DispatchInfo:
                packet = new DispatchInfo();
                break;
            case MessageID.DispatchMissionInfo:
                packet = new DispatchMissionInfo();
                break;
            case MessageID.PlayerObjInfo:
                packet = new PlayerObjInfo();
                break;
            case MessageID.ShopAttObj:
                packet = new ShopAttObj();
                break;
            case MessageID.ShopAttResult:
                packet = new ShopAttResult();
                break;
            // The request is CSSyncShopAtt, but the reply is SCSyncAttShopRet, with Att and Shop
            // swapped. The same swap appears in CSSyncDrawAtt and SCSyncAttDrawRet below, so
            // pairing by a simple name rule fails for both.
            case MessageID.CSSyncShopAtt:
                packet = new CSSyncShopAtt();
                break;
            case MessageID.SCSyncAttShopRet:
                packet = new SCSyncAttShopRet();
                break;
            // CSBuyByTable and CSBuySpecial reply with Ret-suffixed classes. CSBuySale,
            // CSBuyFoundation and CSBuyPromotion elsewhere have replies without the suffix.
            case MessageID.CSBuyByTable:
                packet = new CSBuyByTable();
                break;
            case MessageID.SCBuyByTableRet:
                packet = new SCBuyByTableRet();
                break;
            case MessageID.CSBuySpecial:
                packet = new CSBuySpecial();
                break;
            case MessageID.SCBuySpecialRet:
                packet = new SCBuySpecialRet();
                break;
            case MessageID.BuyResult:
                packet = new BuyResult();
                break;
            case MessageID.CSGetProductList:
                packet = new CSGetProductList();
                break;
            case MessageID.SCGetProductList:
                packet = new SCGetProductList();
                break;
            case MessageID.CSGetOrderState:
                packet = new CSGetOrderState();
                break;
            case MessageID.SCGetOrderState:
                packet = new SCGetOrderState();
                break;
            case MessageID.ShopParamStruct:
                packet = new ShopParamStruct();
                break;
            case MessageID.CSSyncSale:
                packet = new CSSyncSale();
                break;
            case MessageID.SCSyncSale:
                packet = new SCSyncSale();
                break;
            case MessageID.CSRefreshSale:
                packet = new CSRefreshSale();
                break;
            case MessageID.SCRefreshSale:
                packet = new SCRefreshSale();
                break;
            case MessageID.CSBuySale:
                packet = new CSBuySale();
                break;
            case MessageID.SCBuySale:
                packet = new SCBuySale();
                break;
            case MessageID.CSSaleReward:
                packet = new CSSaleReward();
                break;
            case MessageID.SCSaleReward:
                packet = new SCSaleReward();
                break;


            case MessageID.CSGetSysInfo:
                packet = new CSGetSysInfo();
                break;
            case MessageID.SCGetSysInfo:
                packet = new SCGetSysInfo();
                break;
            case MessageID.SysInfoMsg:
                packet = new SysInfoMsg();
                break;

            // CSGetToken, CSVerifyToken and CSPushToken further down are three separate pairs,
            // each resolving to its own classes.
            case MessageID.CSGetToken:
                packet = new CSGetToken();
                break;
            case MessageID.SCGetToken:
                packet = new SCGetToken();
                break;

            case MessageID.CSVerifyToken:
                packet = new CSVerifyToken();
                break;
            case MessageID.SCVerifyToken:
                packet = new SCVerifyToken();
                break;
            // ServerRegister and ServerHeartBeat are unprefixed. They are distinct from
            // CSServerRegiste, SCServerRegiste and CSHeartBeat later in the switch.
            case MessageID.ServerRegister:
                packet = new ServerRegister();
                break;
            case MessageID.ServerHeartBeat:
                packet = new ServerHeartBeat();
                break;
            // OperateActGroup and OperateActivity are unprefixed. CSGetOperateActivity and
            // CSGetOAReward pair with SC ids of the same name.
            case MessageID.OperateActGroup:
                packet = new OperateActGroup();
                break;
            case MessageID.OperateActivity:
                packet = new OperateActivity();
                break;
            case MessageID.CSGetOperateActivity:
                packet = new CSGetOperateActivity();
                break;
            case MessageID.SCGetOperateActivity:
                packet = new SCGetOperateActivity();
                break;
            case MessageID.CSGetOAReward:
                packet = new CSGetOAReward();
                break;
            case MessageID.SCGetOAReward:
                packet = new SCGetOAReward();
                break;
            case MessageID.CSBuyFoundation:
                packet = new CSBuyFoundation();
                break;
            case MessageID.SCBuyFoundation:
                packet = new SCBuyFoundation();
                break;
            case MessageID.CSGetRegionBelongInfo:
                packet = new CSGetRegionBelongInfo();
                break;
            case MessageID.SCGetRegionBelongInfo:
                packet = new SCGetRegionBelongInfo();
                break;
            case MessageID.RegionBelongInfo:
                packet = new RegionBelongInfo();
                break;

            case MessageID.CSGetActivityState:
                packet = new CSGetActivityState();
                break;
            case MessageID.SCGetActivityState:
                packet = new SCGetActivityState();
                break;

            case MessageID.CSSignIn:
                packet = new CSSignIn();
                break;
            case MessageID.SCSignIn:
                packet = new SCSignIn();
                break;

            case MessageID.CSTakeActivity:
                packet = new CSTakeActivity();
                break;
            case MessageID.SCTakeActivity:
                packet = new SCTakeActivity();
                break;

            case MessageID.CSGetActivityGap:
                packet = new CSGetActivityGap();
                break;
            case MessageID.SCGetActivityGap:
                packet = new SCGetActivityGap();
                break;

            case MessageID.CSDoExercise:
                packet = new CSDoExercise();
                break;
            case MessageID.SCDoExercise:
                packet = new SCDoExercise();
                break;

            case MessageID.CSSyncQuestions:
                packet = new CSSyncQuestions();
                break;
            case MessageID.SCSyncQuestions:
                packet = new SCSyncQuestions();
                break;
            // CSLogin pairs with SCLoginRet. PlayerRegionInfo and RegionInfoMsg below are
            // unprefixed, and CSGetRegionList and CSGetRegionBelongInfo each have unsuffixed SC
            // replies.
            case MessageID.CSLogin:
                packet = new CSLogin();
                break;
            case MessageID.SCLoginRet:
                packet = new SCLoginRet();
                break;

            case MessageID.PlayerRegionInfo:
                packet = new PlayerRegionInfo();
                break;


            // CSLogout has no SC-named partner here.
            case MessageID.CSLogout:
                packet = new CSLogout();
                break;

            case MessageID.CSGetBulletin:
                packet = new CSGetBulletin();
                break;
            case MessageID.SCGetBulletin:
                packet = new SCGetBulletin();
                break;

            case MessageID.RegionInfoMsg:
                packet = new RegionInfoMsg();
                break;
            case MessageID.CSGetRegionList:
                packet = new CSGetRegionList();
                break;
            case MessageID.SCGetRegionList:
                packet = new SCGetRegionList();
                break;

            case MessageID.CSPushToken:
                packet = new CSPushToken();
                break;
            case MessageID.SCPushToken:
                packet = new SCPushToken();
                break;

            case MessageID.CSPrebook:
                packet = new CSPrebook();
                break;
            case MessageID.SCPrebook:
                packet = new SCPrebook();
                break;

            // The pet requests reply through SCGetPetInfoRet, SCPetComposeRet and
            // SCPetDecomposeRet. PetInfo appears earlier among the unprefixed ids.
            case MessageID.CSGetPetInfo:
                packet = new CSGetPetInfo();
                break;
            case MessageID.SCGetPetInfoRet:
                packet = new SCGetPetInfoRet();
                break;
            case MessageID.CSPetCompose:
                packet = new CSPetCompose();
                break;
            case MessageID.SCPetComposeRet:
                packet = new SCPetComposeRet();
                break;
            case MessageID.CSPetDecompose:
                packet = new CSPetDecompose();
                break;
            case MessageID.SCPetDecomposeRet:
                packet = new SCPetDecomposeRet();
                break;

            // CSSpriteSync, CSOperateSprite and CSGetSpriteProduct have SC partners of the same
            // name. The earlier sprite requests without partners are separate ids.
            case MessageID.CSSpriteSync:
                packet = new CSSpriteSync();
                break;
            case MessageID.SCSpriteSync:
                packet = new SCSpriteSync();
                break;

            case MessageID.SpriteInfo:
                packet = new SpriteInfo();
                break;

            case MessageID.CSOperateSprite:
                packet = new CSOperateSprite();
                break;
            case MessageID.SCOperateSprite:
                packet = new SCOperateSprite();
                break;

            case MessageID.CSGetSpriteProduct:
                packet = new CSGetSpriteProduct();
                break;
            case MessageID.SCGetSpriteProduct:
                packet = new SCGetSpriteProduct();
                break;
            // CSServerRegiste and SCServerRegiste are spelled as shown, and they are distinct
            // members from ServerRegister above.
            case MessageID.CSServerRegiste:
                packet = new CSServerRegiste();
                break;
            case MessageID.SCServerRegiste:
                packet = new SCServerRegiste();
                break;

            // CSHeartBeat has no SC partner in this switch, and it is a separate id from
            // ServerHeartBeat.
            case MessageID.CSHeartBeat:
                packet = new CSHeartBeat();
                break;

            // CSMatch pairs with SCMatchResult. This is a different naming pattern again, and
            // distinct from CSArenaMatch, CSAsyncMatch and CSGangBattleMatch.
            case MessageID.CSMatch:
                packet = new CSMatch();
                break;
            case MessageID.SCMatchResult:
                packet = new SCMatchResult();
                break;

            case MessageID.CSGetDatas:
                packet = new CSGetDatas();
                break;
            case MessageID.SCGetDatas:
                packet = new SCGetDatas();
                break;

            case MessageID.CSGetDataByName:
                packet = new CSGetDataByName();
                break;
            case MessageID.SCGetDataByName:
                packet = new SCGetDataByName();
                break;

            case MessageID.CSGetTaskReward:
                packet = new CSGetTaskReward();
                break;
            case MessageID.SCGetTaskReward:
                packet = new SCGetTaskReward();
                break;

            // OrderForm, CSGetOrders and CSAcknowledgeOrder are separate from CSGetOrderState and
            // SCGetOrderState among the shop ids.
            case MessageID.OrderForm:
                packet = new OrderForm();
                break;

            case MessageID.CSGetOrders:
                packet = new CSGetOrders();
                break;
            case MessageID.SCGetOrders:
                packet = new SCGetOrders();
                break;

            case MessageID.CSAcknowledgeOrder:
                packet = new CSAcknowledgeOrder();
                break;
            case MessageID.SCAcknowledgeOrder:
                packet = new SCAcknowledgeOrder();
                break;


            // ProductInfo and the CSGetProductInfo pair are distinct from CSGetProductList and
            // SCGetProductList earlier.
            case MessageID.ProductInfo:
                packet = new ProductInfo();
                break;
            case MessageID.CSGetProductInfo:
                packet = new CSGetProductInfo();
                break;
            case MessageID.SCGetProductInfo:
                packet = new SCGetProductInfo();
                break;
            case MessageID.CSTestTimeOut:
                packet = new CSTestTimeOut();
                break;
            case MessageID.SCTestTimeOutRet:
                packet = new SCTestTimeOutRet();
                break;
            // CSDraw, CSInDrawCard and CSTestTimeOut above reply with Ret forms, while CSDrawCard
            // pairs with SCDrawCard without one. DrawRewardItem, listed earlier, is unprefixed.
            case MessageID.CSDraw:
                packet = new CSDraw();
                break;
            case MessageID.SCDrawRet:
                packet = new SCDrawRet();
                break;
            case MessageID.CSSyncDrawAtt:
                packet = new CSSyncDrawAtt();
                break;
            case MessageID.SCSyncAttDrawRet:
                packet = new SCSyncAttDrawRet();
                break;
            case MessageID.CSInDrawCard:
                packet = new CSInDrawCard();
                break;
            case MessageID.SCInDrawCardRet:
                packet = new SCInDrawCardRet();
                break;
            case MessageID.CSDrawCard:
                packet = new CSDrawCard();
                break;
            case MessageID.SCDrawCard:
                packet = new SCDrawCard();
                break;
            case MessageID.CSGetGiftReward:
                packet = new CSGetGiftReward();
                break;
            case MessageID.SCGetGiftReward:
                packet = new SCGetGiftReward();
                break;
            case MessageID.CSHaoTianExplore:
                packet = new CSHaoTianExplore();
                break;
            case MessageID.SCHaoTianExplore:
                packet = new SCHaoTianExplore();
                break;

            // PromotionGoods is unprefixed. The promotion sync and buy requests pair with SC ids
            // of the same name, and they are the last cases before the id is stamped.
            case MessageID.PromotionGoods:
                packet = new PromotionGoods();
                break;
            case MessageID.CSSyncPromotionAttr:
                packet = new CSSyncPromotionAttr();
                break;
            case MessageID.SCSyncPromotionAttr:
                packet = new SCSyncPromotionAttr();
                break;
            case MessageID.CSBuyPromotion:
                packet = new CSBuyPromotion();
                break;
            case MessageID.SCBuyPromotion:
                packet = new SCBuyPromotion();
                break;
            
        }

        // The id is stamped only when a case matched. A null result for an unmatched id passes
        // straight to the caller, who must test for null before calling any member on it.
        if (packet != null)
        {
            // Setting the field once after the switch means no case needs its own assignment. The
            // stored value is exactly the cmd argument, so getMessageID on the result always
            // returns the id that was asked for.
            packet.cmdid = cmd;
        }

        return packet;
    }

    /// <summary>
    /// Returns only what WriteTo writes. Nothing here adds a length or the cmdid to the bytes, so
    /// any framing or id header must come from the caller.
    /// </summary>
    public byte[] ToByteArray()
    {
        // Checked before anything is allocated. An incomplete message raises the exception that
        // ErrorMsg builds, and no partial bytes are produced.
        if (!IsInitialized())
            throw InvalidProtocolBufferException.ErrorMsg("Request data have not set");

        // The array length is fixed at this point. The stream created over it has no output to
        // spill into, so a WriteTo that writes more than this many bytes makes the stream throw.
        byte[] serializedData = new byte[SerializedSize()];
        CodedOutputStream output = CodedOutputStream.CreateInstance(serializedData);
        WriteTo(output);
        // Raises an error when bytes are left unwritten, meaning SerializedSize overstated the
        // length. For example, a size of 10 with 8 bytes written leaves 2, and this call fails
        // instead of returning two trailing zeros.
        output.CheckNoSpaceLeft();
        return serializedData;
    }
    /// <summary>
    /// Callers must use the returned object, because MergeFrom decides whether that is this
    /// instance or another. The cmdid field is neither read from nor written to the bytes here.
    /// </summary>
    public PacketDistributed ParseFrom(byte[] data)
    {
        // The stream reads only the given array. An empty array is at its end from the start, so
        // the first tag MergeFrom reads is 0.
        CodedInputStream input = CodedInputStream.CreateInstance(data);
        PacketDistributed result = MergeFrom(input, this);
        // Requires that the last tag MergeFrom read was 0, which the coded stream reports at end
        // of input. If parsing stopped on a nonzero tag, such as an end-group tag, this throws
        // instead of returning a partly read message.
        input.CheckLastTagWas(0);
        return result;
    }

    /// <summary>
    /// Returns the field as stored, with no lookup or fallback. Only CreatePacket or a subclass
    /// gives it a value other than the enum's default.
    /// </summary>
    public MessageID getMessageID()
    {
        return cmdid;
    }
    /// <summary>
    /// Only forwards to getMessageID, so the two accessors can never disagree. A change to how the
    /// id is stored needs to touch only getMessageID.
    /// </summary>
    public MessageID getMid() { return getMessageID(); }
}
