/*
 * Runs the client's entry into the game as one coroutine that walks numbered steps, and tears that
 * state down again on logout or interruption. EnterGame sets ENTERINGGAME and starts itEnterGame.
 * Each step either sends a request, whose reply comes back through recieveEnterGamePacket, or does
 * local work. The shared isEntering flag makes the loop wait each frame until that reply or local
 * work clears it. A failed non-silent reply sets WAITINGEGAMEENTERED, which ends the loop without
 * entering. A full run sets ISINGAME and runs OnEnterGameProcess and then OnEnterGame. Logout and
 * Interrupted both call DestroyManagers and clear ISINGAME.
 */
using com.game.GHttpClient;
using com.game.utils;
using com.game.vo;
using com.game.vo.goods;
using com.game.vo.inside;
using com.elvitix.mo.message;
using com.game.module.sociaty;
using com.game.Manager;
using Server.Utils;
using ElviTix.Common;
using ElviTix.Manager;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using ElviTix.Tools;
using ElviTix.Windows;
using System.Collections.Generic;
using System.Collections;
using UI.Window;
using UModule.Net;
using UnityEngine;

/**
 * 游戏入口
 */
public class GGameGateWay
{
    /// <summary>
    /// Maps a reply message id to the nonzero code it failed with. It is created lazily on the
    /// first failure, and a later failure of the same message overwrites the earlier code.
    /// </summary>
    private static Dictionary<MessageID, int> errorCodes;

    /// <summary>
    /// Stays null until some entry step has failed, so callers must null-check it.
    /// </summary>
    public static Dictionary<MessageID, int> ErrorCode
    {
        get { return errorCodes; }
    }

    /// <summary>
    /// Starts the entry coroutine unless one is already running, so a repeated call while
    /// ENTERINGGAME is set does nothing.
    /// </summary>
    public static void EnterGame(int serverId, string account = null)
    {
        if (UIStat.HasAnyFlags(UIStat.ENTERINGGAME))
        {
            return;
        }

        UIStat.AddFlag(UIStat.ENTERINGGAME);

        // Interrupted leaves WAITINGEGAMEENTERED set, and the loop breaks at its first check while
        // that flag is set, so it must be cleared before starting.
        UIStat.RemoveFlag(UIStat.WAITINGEGAMEENTERED);
        // Scene switching stays blocked until OnEnterGame sets this back to false.
        SceneManager.sceneManager.blockedSwitch = true;

        GRoot.root.StartCoroutine(itEnterGame(serverId, account));
    }

    /// <summary>
    /// Called as the intro video changes state, and acts only on PlayFinished. Clearing isEntering
    /// there is what lets step 3 of the entry loop move on to step 4.
    /// </summary>
    private static void onPlayStateChange(UIMovie.State state)
    {
        if (state != UIMovie.State.PlayFinished)
        {
            return;
        }

        isEntering = false;

        // Loads the scene named by the DungeonSchedule row with key 19.
        DungeonSchedule dung = (DungeonSchedule)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), 19);
        SceneManager.sceneManager.loadScene(dung.loadScene);
    }

    /// <summary>
    /// Holds the reply message id of the request now in flight. It is assigned inline in each
    /// Request call, and recieveEnterGamePacket reads it to spot the SCSpriteSync reply.
    /// </summary>
    private static MessageID enterGameMsgId;
    /// <summary>
    /// When true, a failed reply is only recorded and the loop keeps going. When false, a failure
    /// stops entry and shows a message.
    /// </summary>
    private static bool sSilentlyEnterGame;
    /// <summary>
    /// Set while a step waits for a reply or for local work to finish, and cleared by the reply
    /// handler, by the video callback or by the step itself.
    /// </summary>
    private static bool isEntering;

    /// <summary>
    /// 进入游戏
    /// </summary>
    private static IEnumerator itEnterGame(int serverId, string account)
    {
        // A run that was aborted by a failed reply leaves this set, so it is reset before the loop
        // starts.
        isEntering = false;

        bool registing = false;
        // With an account given, step 0 (the CSEnterGame request) is skipped and the run starts at
        // step 1, which does nothing but clear isEntering.
        int step = string.IsNullOrEmpty(account) ? 0 : 1;
        PacketDistributed pktDistr = null;

        // One WaitForEndOfFrame object is reused for every frame spent waiting.
        var waitfoFrame = new WaitForEndOfFrame();

        // Only a run that started with an account counts as role creation, and step 7 reports it
        // to the SDK that way.
        bool isCreateRole = (step == 1);
        while (!registing)
        {
            // Set by a failed non-silent reply or by Interrupted. Breaking here skips all later
            // steps and also skips setting ISINGAME.
            if (UIStat.HasAnyFlags(UIStat.WAITINGEGAMEENTERED))
            {
                break;
            }

            // Waiting uses continue, so step is not advanced until the pending step has finished.
            if (isEntering)
            {
                yield return waitfoFrame;
                continue;
            }
            isEntering = true;

            // Reset each time a step starts, so a step counts as silent only if its case sets the
            // flag again. Steps 0, 5, 6 and 8 stay non-silent, so a failure in any of them aborts
            // entry.
            sSilentlyEnterGame = false;

            switch (step)
            {
                case 0:

                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSEnterGame);
                    ((CSEnterGame)pktDistr).SetRegionID(serverId);
                    ((CSEnterGame)pktDistr).SetToken( PlayerManager.GetInstance().Token);

                    sSilentlyEnterGame = false;
                    // The assignment inside the argument records which reply is expected before
                    // the request goes out.
                    MainToolkit.GetInstance().Request(pktDistr
                        , enterGameMsgId = MessageID.SCEnterGame
                        , recieveEnterGamePacket
                	);
                    break;
                case 1:
                    isEntering = false;
                    break;
                case 2:
                    sSilentlyEnterGame = true;
                    pktDistr = HeroToolkit.PackageSyncAttrs(new PlayerAttType[] { PlayerAttType.player_guideStep });
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCSyncAttr
                        , recieveEnterGamePacket);
                    break;
                // On a first run with stories on, the intro video plays and onPlayStateChange
                // later loads the scene and clears isEntering. Otherwise the Main scene loads at
                // once and the step finishes here.
                case 3:
                    if (GConfig.watchStoryVisiable && PlayerManager.GetInstance().guideStep <= 0)
                    {
                        WindowManager.GetInstance().closeWindow("WelcomeWindow");
                        GHelper.playVedio(new string[] { "Vedio/titles" }, onPlayStateChange, true, true);
                    }
                    else
                    {
                        SceneManager.sceneManager.loadScene("Main");
                        isEntering = false;
                    }
                    break;
                case 4:
                    // The step pauses 0.3 seconds before the local managers are set up. isEntering
                    // is already true, so the loop does not move on during the pause.
                    yield return new WaitForSeconds(.3f);
                    StarMapManager.InitStarMap();
                    GuideSystem.GetInstance().init();
                    PetManager.GetInstance();
                    DispatchManager.GetInstance();
                    BiographyManager.GetInstance();
                    GoodsManager.GetInstance().LoadGoods();
                    ActivityManager.GetInstance().LoadActivities();
                    DataManager.GetInstance().mActivityVO.listenActivity();
                    SociatyManager.Initialization(false);
                    TaskDataProvider.GetInstance().Init();
                    // Without an account the player's saved record is opened. With an account, as
                    // for a new role, the record is reset instead.
                    if (string.IsNullOrEmpty(account))
                    {
                        RecordManager.sRecordManager.openPlayerRecord(PlayerManager.GetInstance().account,
                            PlayerManager.GetInstance().name, PlayerManager.GetInstance().playerId.ToString());
                    }
                    else
                    {
                        RecordManager.sRecordManager.resetPlayerRecord(PlayerManager.GetInstance().account,
                            PlayerManager.GetInstance().name, PlayerManager.GetInstance().playerId.ToString());
                    }
                    PlayerManager.GetInstance().LoadCacheFuncs();
                    isEntering = false;
                    break;
                case 5:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetSysInfo);
                    ((CSGetSysInfo)pktDistr).AddInfoIDs((int)SysInfoConst.note);
                    ((CSGetSysInfo)pktDistr).AddInfoIDs((int)SysInfoConst.announcement);

                    MainToolkit.GetInstance().Request(pktDistr, 
                        enterGameMsgId = MessageID.SCGetSysInfo
                        , recieveEnterGamePacket);
                    break;
                // Guild battle data is set up before the large attribute sync, whose reply fills
                // PlayerManager. Later steps such as 7 and 21 read name, level and functions from
                // it.
                case 6:
                    GuildBattleManager gif = GuildBattleManager.GetInstance();
                    gif.InitData();

                    pktDistr = HeroToolkit.PackageSyncAttrs(new PlayerAttType[] {
                         PlayerAttType.player_id
                         , PlayerAttType.player_coin
                         , PlayerAttType.player_copyProgress
                         , PlayerAttType.player_diamond
                         , PlayerAttType.player_energy
                         , PlayerAttType.player_exp
                         , PlayerAttType.player_icon
                         , PlayerAttType.player_lv
                         , PlayerAttType.player_menu
                         , PlayerAttType.player_name
                         , PlayerAttType.player_ach
                         , PlayerAttType.player_vip
                         , PlayerAttType.player_charge_amount
                         , PlayerAttType.player_charge_diamon
                         , PlayerAttType.player_guideStep
                         , PlayerAttType.player_heads
                         , PlayerAttType.player_copyState
                         , PlayerAttType.player_procopy_num
                         , PlayerAttType.player_yuekaDays
                         , PlayerAttType.player_memyuekaDays
                         , PlayerAttType.player_procopy_reset_num
                         , PlayerAttType.player_isSignInToday
                         , PlayerAttType.player_monthSignTimes
                         , PlayerAttType.player_monthFillSignTimes
                   
                         , PlayerAttType.player_bagsize
                         , PlayerAttType.player_create_time
                  
                         , PlayerAttType.player_lineup_arena
                         , PlayerAttType.player_lineup_copy
                         , PlayerAttType.player_arena_point
                         , PlayerAttType.player_arena_starNum
                         , PlayerAttType.player_arena_dan
                         , PlayerAttType.player_arena_winningStreak
                         , PlayerAttType.player_arena_stronger_points
                         , PlayerAttType.player_arena_stronger_state
                         , PlayerAttType.player_arena_winningNum
                         , PlayerAttType.player_arena_failureNum
                         , PlayerAttType.player_arena_drawNum
                         , PlayerAttType.player_arena_point_daywin
                         , PlayerAttType.player_arena_point_dayfail
                         , PlayerAttType.player_arena_practise_daywin
                         , PlayerAttType.player_arena_practise_dayfail
                         , PlayerAttType.player_arena_practise_winningNum
                         , PlayerAttType.player_arena_practise_failureNum
                         , PlayerAttType.player_arena_his_danlv
                         , PlayerAttType.player_arena_nextChgTime
                         , PlayerAttType.player_arena_chgNum

                         , PlayerAttType.player_daycost_energy
                         , PlayerAttType.player_gang_id
                         , PlayerAttType.player_gang_title
                         , PlayerAttType.player_gang_contribution
                         , PlayerAttType.player_gang_feats
                         , PlayerAttType.player_gang_skill
                         , PlayerAttType.player_fight_max

                         , PlayerAttType.player_functionSwitch

                         , PlayerAttType.player_lineup_godswars
                         , PlayerAttType.player_godswars_hisrank
                         , PlayerAttType.player_godswars_nextchgtime
                         , PlayerAttType.player_godswars_todaychgnum
                         , PlayerAttType.player_charge_product_state
                         , PlayerAttType.player_biographyStep
                         , PlayerAttType.player_biographyBuyNum
                         , PlayerAttType.player_charge_product_purchase_statis
                         , PlayerAttType.player_answered_times
                     });

                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCSyncAttr
                        , recieveEnterGamePacket);
                    break;
                case 7:
                    // Reports the login and the player's details to the SDK. The notify type is
                    // CreateRole when the run started with an account, and EnterGame otherwise.
                    SDKManager.OnPlayerLogin(SDKManager.isNativeLoginPlatform);

                    SDKManager._sendPlayerInfo(!isCreateRole ? (int)CreateRoleNotifyType.EnterGame : (int)CreateRoleNotifyType.CreateRole
                        , PlayerManager.GetInstance().name, PlayerManager.GetInstance().Lv.Value, PlayerManager.GetInstance().playerId.ToString(), PlayerManager.GetInstance().uid,
                        PlayerManager.GetInstance().vip, PlayerManager.GetInstance().createTime);
                    
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetHeroInfo);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                          enterGameMsgId = MessageID.SCGetHeroInfo
                          , recieveEnterGamePacket);
                    break;
                case 8:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetBagItem);
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetBagItem,
                        recieveEnterGamePacket);
                    break;
                case 9:
                    // Asks for the draw counters and times, and the reply comes back as
                    // SCSyncAttDrawRet.
                    pktDistr = DrawDatas.SyncDrawAttrPacket(DrawAttType.coin_count
                        , DrawAttType.diamond_count
                        , DrawAttType.last_coin_delta_time
                        , DrawAttType.last_diamond_delta_time
                        , DrawAttType.coin_free_count);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCSyncAttDrawRet,
                        recieveEnterGamePacket);
                    break;
                case 10:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetActivityState);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetActivityState,
                        recieveEnterGamePacket);
                    break;
                case 11:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetActivityGap);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetActivityGap,
                        recieveEnterGamePacket);
                    break;
                case 12:
                    pktDistr = PropShopWindow.GetSyncShopGoodsPack();
                    // Adds attribute 2 of the goods entry found with key 1 to the shop sync
                    // packet. That entry must exist, because goodVO is used without a null check.
                    Goods goodVO = GoodsManager.GetInstance().FindGoods(1, true);
                    ((CSSyncShopAtt)pktDistr).AddShopAttIDArray(goodVO.BuildAttObj(new int[] { 2 }));
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCSyncShopAtt,
                        recieveEnterGamePacket);
                    break;
                case 13:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetRandCopy);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetRandCopyInfo,
                        recieveEnterGamePacket);
                    break;
                case 14:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetArtifact);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetArtifact,
                        recieveEnterGamePacket);
                    break;
                case 15:
                    // The sale state is cleared before the sync is requested.
                    SyncSaleManager.ResetInfo();
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSSyncSale);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCGetNextSale,
                        recieveEnterGamePacket);
                    break;
                case 16:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSDispatchSync);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCDispatchSync,
                        recieveEnterGamePacket);
                    break;
                case 17:
                    // A single request covers four data masks, and its one reply is SCGetDatas.
                    pktDistr = TaskDataProvider.GetDatasPacket(DataMask.HSData, DataMask.DSData, DataMask.ACHState, DataMask.MissionState);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                    enterGameMsgId = MessageID.SCGetDatas,
                        recieveEnterGamePacket);
                    break;
                case 18:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetProductInfo);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr, enterGameMsgId = MessageID.SCGetProductInfo,
                        recieveEnterGamePacket);
                    break;
                #region 运营活动
                case 19:
                    // Asks for orders of type 4.
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetOrders);
                    ((CSGetOrders)pktDistr).type = 4;
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr, enterGameMsgId = MessageID.SCGetOrders,
                        recieveEnterGamePacket);
                    break;
                case 20:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSGetOperateActivity);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr, enterGameMsgId = MessageID.SCGetOperateActivity,
                        recieveEnterGamePacket);
                    break;
                #endregion
                case 21:
                    // Steps 21 and 22 only send their sync if the player has the matching
                    // function. Otherwise the step ends at once by clearing isEntering.
                    if (PlayerManager.GetInstance().HasAnyFunc(LocalizedFunc.ARENASTORE))
                    {
                        pktDistr = PacketDistributed.CreatePacket(MessageID.CSSpriteSync);

                        sSilentlyEnterGame = true;
                        MainToolkit.GetInstance().Request(pktDistr,
                            enterGameMsgId = MessageID.SCSpriteSync,
                            recieveEnterGamePacket);
                    }
                    else
                    {
                        isEntering = false;
                    }
                    break;
                case 22:
                    if (PlayerManager.GetInstance().HasAnyFunc(LocalizedFunc.BIOGRAPHY))
                    {
                        pktDistr = PacketDistributed.CreatePacket(MessageID.CSBiographySync);

                        sSilentlyEnterGame = true;
                        MainToolkit.GetInstance().Request(pktDistr,
                            enterGameMsgId = MessageID.SCBiographySyncRet,
                            recieveEnterGamePacket);
                    }
                    else
                    {
                        isEntering = false;
                    }
                    break;
                case 23:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSSyncPromotionAttr);
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCSyncPromotionAttr,
                        recieveEnterGamePacket);
                    break;
                case 24:
                    pktDistr = PacketDistributed.CreatePacket(MessageID.CSHaoTianExplore);
                    ((CSHaoTianExplore)pktDistr).isExplore = 0;
                    sSilentlyEnterGame = true;
                    MainToolkit.GetInstance().Request(pktDistr,
                        enterGameMsgId = MessageID.SCHaoTianExploreRet,
                        recieveEnterGamePacket);
                    break;
                // Ends the loop. The step++ below still runs, but nothing reads step afterwards.
                case 25:
                    registing = true;
                    break;
            }

            // Runs only after a step was dispatched, because the waiting path leaves through
            // continue above.
            step++;
        }
        
        // Cleared whether entry finished or was aborted, so EnterGame can be called again.
        UIStat.RemoveFlag(UIStat.ENTERINGGAME);

        // Only a run that was not aborted marks the player as in game and starts the per-hero
        // equipment process.
        if (!UIStat.HasAnyFlags(UIStat.WAITINGEGAMEENTERED))
        {
            UIStat.AddFlag(UIStat.ISINGAME);
            ProcessMono.StartProcess("EnterGameProcess", OnEnterGameProcess);
        }
    }

    /// <summary>
    /// Handles every entry-step reply, where msgID is the result code and 0 means success. A
    /// success or a silent failure clears isEntering so the loop can go on. A non-silent failure
    /// leaves isEntering set and raises WAITINGEGAMEENTERED, so the loop stops at its next check.
    /// </summary>
    private static void recieveEnterGamePacket(int msgID, object pktDistr)
    {
        PacketDistributed box = pktDistr as PacketDistributed;

        if (msgID == 0)
        {
            // A successful sprite sync stamps the refresh base time on the sprite data, if that
            // data exists.
            if (enterGameMsgId == MessageID.SCSpriteSync)
            {
                if (DataManager.GetInstance().mPSPVO != null)
                {
                    DataManager.GetInstance().mPSPVO.lastRefreshTimeBase = MoDateUtil.CurrentTimeMillis;
                }
            }

            isEntering = false;
            return;
        }

        if (errorCodes == null)
        {
            errorCodes = new Dictionary<MessageID, int>();
        }

        // The key is the message id read from the reply packet itself, not from enterGameMsgId.
        errorCodes[box.getMessageID()] = msgID;

        if (sSilentlyEnterGame)
        {
            isEntering = false;
            return;
        }

        // isEntering is left set here. The loop still stops, because it checks this flag before it
        // checks isEntering.
        UIStat.AddFlag(UIStat.WAITINGEGAMEENTERED);

        MsgCenter.ShowMessageIgnoreSame(msgID);

    }

    /// <summary>
    /// Runs once the equipment process has ended. It unblocks scene switching, starts the in-game
    /// systems and schedules the daily task and the online process.
    /// </summary>
    private static void OnEnterGame()
    {
        DrawDatas.GetInstance().TickDrawFree(true);
        SceneManager.sceneManager.blockedSwitch = false;

        GRoot.root.onLogin();

        SkyPath.Create();

        SociatyManager.GetInstance().ResumeLocalData();
        SociatyManager.GetInstance().PrepareSociatyDatas(true);
        
        // 添加确认Flag
        RecordManager.sRecordManager.sRecord.SetBoolean(ArenaWindow.AregionConfirmFirstFlag, true);

        // 添加Daily系统
        TimeManager.sTimeManager.RegistAffairs("DailyTask", OnDailyTask,
            new TimePoint(TimeCycle.day, 0f, MainToolkit.ConstInteger(25) * 60), false);

        // Online keeps this process going while ISINGAME is set, and OnlineEnd runs when it stops.
        ProcessMono.StartProcess("online", Online, null, OnlineEnd);
        TaskDataProvider.GetInstance().NotifyLogin();
        TaskManager.GetInstance().InitTasks();

        SDKManager.SyncedUser();

        OrderManager.GetInstance().OnEnterGame();
        OperateActivityManager.OnEnterGame();

        // The free-sign tip is shown only when the player has not signed in today.
        TipView.TipManager.SetTip("Sign.Free", !PlayerManager.GetInstance().isSignedInToday);
        TipView.TipManager.InitTipConditions();

        GodsWarsWindow.isReset = true;

        // The config string is parsed into an int array, and one local notification is built per
        // id. Scheduling happens only if the agent exists and parsing succeeded.
        string tempStr = MainToolkit.ConstString(227);
        int[] param1;
        if (NotificationAgent.Instance && Strings.ParseArray(tempStr, out param1))
        {
            NotificationAgent.SysNotification[] resultList1 = new NotificationAgent.SysNotification[param1.Length];
            for (int i = 0; i < param1.Length; ++i)
                resultList1[i] = MainToolkit.NewNotification(param1[i]);
            NotificationAgent.Instance.ScheduleLocalNotifications(resultList1);
        }
        
        ChatMiniWindow.mReceiveInit = true;
    }

    /// <summary>
    /// Ignores the tag, calls GGameLogic.reLogin and always returns true.
    /// </summary>
    static bool ReloginConfirm(int tag)
    {
        GGameLogic.reLogin();
        return true;
    }
    /// <summary>
    /// Destroys or resets the per-player managers and caches. Logout and Interrupted both call it.
    /// </summary>
    public static void DestroyManagers()
    {
        GraveManager.Destroy();
        SociatyManager.Destroy();
        OperateActivityManager.Destroy();
        OrderManager.Destroy();
        TipView.TipManager.Destroy();
        // Task data is saved before the reset, so the saved state is the one from before clearing.
        TaskManager.GetInstance().SaveDatas();
        TaskManager.GetInstance().Reset();
        DrawDatas.DeleteDrawDatas();
        HeroManager.Destory();
        ActivityManager.Destroy();
        PetManager.Destroy();
        GoodsManager.Destroy();
        UIStat.sEnterGameParameters.Clear();
        EnergyTick.Reset();
        BiographyPointTick.Reset();
        RankManager.Destroy();
        ArtifactManager.Destroy();
        // Callbacks for pending messages are dropped, so replies arriving after this reach no old
        // handler.
        MainToolkit.GetInstance().ClearMsgCallback();
        GuildBattleManager.Destory();
        SkyPath.Destroy();
        BagData.Destroy();
        PlayerManager.Destory();
        DispatchManager.Destory();
        TaskDataProvider.GetInstance().ClearDataChangeCallback();
    }

    /// <summary>
    /// Ends the session whether or not ISINGAME is set. It null-checks the URL and GRoot, and
    /// finally clears all UI flags before setting WAITINGEGAMEENTERED. That flag makes a
    /// still-running entry loop break at its next check instead of entering.
    /// </summary>
    public static void Interrupted(bool clearAccount = false)
    {
        SDKManager.OnAccountLogout();
        if(NetworkManager.GetInstance().Url != null)
        {
            NetworkManager.GetInstance().Url.ResetUrl(GConfig.serverUrl);
        }
        TimeManager.sTimeManager.UnRegistAffairs("DailyTask");
        if (null != GRoot.root)
        {
            GRoot.root.onLogout();
        }

        DestroyManagers();
        WindowActor.GetInstance().ForceClearRecentWindows();
        UIStat.RemoveFlag(UIStat.ISINGAME);

        if (RecordManager.sRecordManager.sRecord != null)
        {
            RecordManager.sRecordManager.sRecord.Save();
        }

        SDKManager._removePlayer();
        
        UIStat.clearFlag();
        UIStat.AddFlag(UIStat.WAITINGEGAMEENTERED);
    }
    
    /// <summary>
    /// Does nothing unless the player is in game. With relogin true the SDK logout is skipped, and
    /// only local state is torn down.
    /// </summary>
    public static void Logout(bool relogin = false)
    {
        if (!UIStat.HasAnyFlags(UIStat.ISINGAME))
        {
            return;
        }

        if (!relogin)
        {
            SDKManager.logout();
            SDKManager.OnAccountLogout();
        }
        NetworkManager.GetInstance().Url.ResetUrl(GConfig.serverUrl);
        TimeManager.sTimeManager.UnRegistAffairs("DailyTask");
        // Unlike Interrupted, this also unregisters the arena reward affair. The URL is reset here
        // without a null check.
        TimeManager.sTimeManager.UnRegistAffairs("ArenaWindow.SyncReward");
        if (null != GRoot.root)
            GRoot.root.onLogout();

        DestroyManagers();

        WindowActor.GetInstance().ForceClearRecentWindows();

        UIStat.RemoveFlag(UIStat.ISINGAME);
        if (RecordManager.sRecordManager.sRecord != null)
        {
            RecordManager.sRecordManager.sRecord.Save();
        }

        SDKManager._removePlayer();
    }

    /// <summary>
    /// Called once per tick by the process started at the end of entry, and it handles one hero per
    /// call. For example, with 3 heroes, call 1 stores the list, calls 2 to 4 equip a hero each,
    /// call 5 sets isEnd, and call 6 runs OnEnterGame and returns false.
    /// </summary>
    static bool OnEnterGameProcess(ProcessMono process)
    {
        if (!process.isEnd)
        {
            // The hero list is kept in the process attachment, so its progress carries over from
            // call to call.
            List<ActorData> wasActors = process.attachment as List<ActorData>;
            if (wasActors == null)
            {
                wasActors = HeroManager.GetInstance().FindActors();
                process.attachment = wasActors;
                return true;
            }

            ActorData actorVO = null;
            if (wasActors.Count > 0)
            {
                actorVO = wasActors[0];
                wasActors.RemoveAt(0);
            }
            // The list is empty, so the process is marked ended and OnEnterGame runs on the next
            // call.
            if (actorVO == null)
            {
                process.isEnd = true;
                return true;
            }

            // Each hero's saved equipment is a comma-separated string in the enter-game
            // parameters, under the key "hero" plus the actor id. RemoveValue takes it out, so it
            // is applied only once.
            string equpInfo = UIStat.sEnterGameParameters.RemoveValue<string>("hero" + actorVO.mActorId);
            if (!string.IsNullOrEmpty(equpInfo))
            {
                string[] equips = equpInfo.Split(new char[] { ',' });
                HeroToolkit.ChangeEquipment(actorVO, equips);
            }
            return true;
        }

        OnEnterGame();

        return false;
    }

    private static void OnDailyTask()
    {
        GRoot.root.StartCoroutine(itOnDailyTask());
    }

    /// <summary>
    /// 游戏中的每日一次事件处理(允许分帧处理)
    /// </summary>
    private static IEnumerator itOnDailyTask()
    {
        // Daily work starts after a random 5 to 15 seconds, counted in 0.1-second waits. For
        // example, a period of 7.3 takes about 73 waits.
        float period = GRandom.rand(5f, 15f);
        WaitForSeconds itws = new WaitForSeconds(0.1f);
        float time = 0;

        while (true)
        {
            // If the player leaves the game during the delay, the daily work is dropped.
            if (!UIStat.HasAnyFlags(UIStat.ISINGAME))
            {
                yield break;
            }

            time += 0.1f;
            if (time >= period)
            {
                break;
            }
            yield return itws;
        }

        DataManager.GetInstance().needResetRefreshTime = false;
        PlayerManager.OnDailyTask();
        if (SociatyManager.GetInstance() != null)
        {
            SociatyManager.GetInstance().OnDailyTask();
        }
        SyncSaleManager.OnDailyTask();
        DispatchManager.OnDailyTask();
        OperateActivityManager.OnDailyTask();
        ShopWindow.OnDayFlash();
        DrawDatas.OnDailyReset();
        ActivityManager.OnDailyTask();
        
        SkyPath.GetInstance().SyncLadderInfo();

        // The sprite and biography syncs go out only for players who have those functions, and
        // they pass no entry callback.
        if (PlayerManager.GetInstance().HasAnyFunc(LocalizedFunc.ARENASTORE))
        {
            CSSpriteSync sspkt = PacketDistributed.CreatePacket(MessageID.CSSpriteSync) as CSSpriteSync;
            MainToolkit.GetInstance().Request(sspkt, MessageID.SCSpriteSync);
        }
        if (PlayerManager.GetInstance().HasAnyFunc(LocalizedFunc.BIOGRAPHY))
        {
            CSBiographySync sspkt = PacketDistributed.CreatePacket(MessageID.CSBiographySync) as CSBiographySync;
            MainToolkit.GetInstance().Request(sspkt, MessageID.SCBiographySyncRet);
        }
        if (PainkillManager.GetInstance() != null)
        {
            PainkillManager.GetInstance().ResetValue();
        }
        // The arena countdown in the player record is set back to 2.
        RecordManager.sRecordManager.sRecord.SetInt(ArenaWindow.AlimitCountDown, 2);

        // Task daily handling runs one frame after the other resets.
        yield return null;

        TaskDataProvider.GetInstance().OnDailyTask();
    }

    /// <summary>
    /// Pulses the tasks (one a frame) and keeps the "online" process alive exactly as long as
    /// ISINGAME is set.
    /// </summary>
    private static bool Online(ProcessMono process)
    {
        TaskManager.GetInstance().OnPulse();
        return UIStat.HasAnyFlags(UIStat.ISINGAME);
    }

    /// <summary>
    /// If the online process stops while the player is still in game, a logout runs with relogin
    /// set, so the SDK account stays logged in.
    /// </summary>
    private static void OnlineEnd(ProcessMono process)
    {
        if (UIStat.HasAnyFlags(UIStat.ISINGAME))
        {
            Logout(true);
        }
    }
}
