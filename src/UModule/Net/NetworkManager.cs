/*
 * Routes the client's network traffic through one lazily created NetworkManager that holds an HTTP
 * link to the game server and up to three socket links, one per server type 1 to 3. Incoming
 * packets reach ExecResult, which calls the handler registered for the packet id, or the opcode 0
 * handler on an error result. For a socket link, TryConnectToSocketServer first asks for a token
 * over HTTP, and ConnectToSocketServer creates or reconnects the slot's SocketObject. Nothing runs
 * by itself: the owner must call Update so the links make progress. The static id tables are built
 * once, by the first constructor run.
 */
namespace UModule.Net
{
    using System.Collections.Generic;

    /// <summary>
    /// Only the private constructor creates one, and only through Instance, which builds it on
    /// first access.
    /// </summary>
    public sealed class NetworkManager
    {
        private static NetworkManager singleton;
        public HttpObject httpObject;
        public OnDisconnect onDisconnectPrimary;
        public OnDisconnect onDisconnectSecondary;
        public OnDisconnect onDisconnectTertiary;
        public bool autoReconnect = true;
        public bool showWaiting = true;
        public bool allowResend = true;
        /// <summary>
        /// Read back through HTTP_TIMEOUT, HttpTimeout and the other float aliases below, which all
        /// return this one value.
        /// </summary>
        public float timeout = 10f;
        /// <summary>
        /// Maps a request id to its response id; it stays null until the first NetworkManager is
        /// constructed, is then filled once, and is shared by every later read.
        /// </summary>
        public static IDictionary<int, int> requestResponseMap = null;
        /// <summary>
        /// Response ids kept as a set, filled in the same one-time block as requestResponseMap.
        /// </summary>
        public static HashSet<int> responseIds = null;
        /// <summary>
        /// Request ids flagged true; only 10917 and 11104 are added here.
        /// </summary>
        public static IDictionary<int, bool> specialRequests = null;
        /// <summary>
        /// Created eagerly, unlike the tables around it; the constructor adds 11000 and 11003, and
        /// the set ignores repeat adds.
        /// </summary>
        public static HashSet<int> ignoredIds = new HashSet<int>();
        /// <summary>
        /// Maps a server type to the value written into the token request; null until the first
        /// construction.
        /// </summary>
        public static Dictionary<int, int> serverTypeMap = null;
        /// <summary>
        /// Opcode to handler; the first handler registered for an opcode keeps it.
        /// </summary>
        private IDictionary<int, IPacketHandler> handlers = new Dictionary<int, IPacketHandler>();
        /// <summary>
        /// Lists saved from a socket by CollectNotSendPacket, indexed by server type minus one,
        /// waiting to be handed to the next newly created socket of that type.
        /// </summary>
        private System.Collections.ArrayList[] pendingPackets = new System.Collections.ArrayList[3];
        /// <summary>
        /// One link per server type: type n lives at index n - 1, so only types 1 to 3 have a slot.
        /// </summary>
        private SocketObject[] sockets = new SocketObject[3];
        /// <summary>
        /// Told the new state of a socket link (SocketObject.State) each time it changes; 3 means
        /// the link's token was accepted.
        /// </summary>
        public OnDisconnect OnConnectCallBack;
        /// <summary>
        /// Told when the server asks through a token reply for a PVP match to start.
        /// </summary>
        public OnDisconnect onPVPMatchFromServer;
        public bool isApplicationFocus = true;

        // Callers reach the one instance, its links and its tables under these names.
        public static NetworkManager instance { get { return Instance; } }
        public static NetworkManager NetworkInstance { get { return Instance; } }
        public static NetworkManager netCoreLib { get { return Instance; } }
        public static NetworkManager m_NetClient { get { return Instance; } }
        public static NetworkManager NetHelper { get { return Instance; } }
        public static NetworkManager socket { get { return Instance; } }
        public static NetworkManager inst { get { return Instance; } }
        public static NetworkManager s_Instance { get { return Instance; } }
        public static NetworkManager GetInstance() { return Instance; }
        /// <summary>
        /// These three return the same static table as specialRequests, and they are null before
        /// the first instance is built.
        /// </summary>
        public static IDictionary<int, bool> resendMsgFlags { get { return specialRequests; } }
        public static IDictionary<int, bool> netFsmSystem { get { return specialRequests; } }
        public static IDictionary<int, bool> PauseFlags { get { return specialRequests; } }
        /// <summary>
        /// Same table as serverTypeMap, so it is null before the first instance is built.
        /// </summary>
        public static Dictionary<int, int> ClientsSet { get { return serverTypeMap; } }
        /// <summary>
        /// Static, so reading it creates the instance if none exists yet.
        /// </summary>
        public static float HTTP_TIMEOUT { get { return Instance.timeout; } }
        public float HttpTimeout { get { return timeout; } }
        public float maxTimeout { get { return timeout; } }
        public float rltTick { get { return timeout; } }
        public float m_RequestInterval { get { return timeout; } }
        public float reTry { get { return timeout; } }
        public HttpObject Url { get { return httpObject; } }
        public HttpObject Connection { get { return httpObject; } }
        public HttpObject currentNetClient { get { return httpObject; } }
        /// <summary>
        /// Yields null when there is no HTTP object instead of throwing.
        /// </summary>
        public HttpObject.SendRecord lastSendMsg { get { return httpObject != null ? httpObject.lastSendMsg : null; } }
        /// <summary>
        /// Both properties read and write onDisconnectPrimary, so setting either one replaces what
        /// the other returns.
        /// </summary>
        public OnDisconnect eventOnDisconnect { get { return onDisconnectPrimary; } set { onDisconnectPrimary = value; } }
        public OnDisconnect onDisconnect { get { return onDisconnectPrimary; } set { onDisconnectPrimary = value; } }

        private NetworkManager()
        {
            // Handlers are registered per instance, while the static tables below are built only
            // while still null, so they are filled once.
            this.RegisterAllHandler();
            // CSGetToken is registered with ErrorHandler.AddNoResend before any token request can
            // go out through TryConnectToSocketServer.
            ErrorHandler.AddNoResend(com.elvitix.mo.message.MessageID.CSGetToken);
            // 11003 is also the message id under which TryConnectToSocketServer sends its token
            // request.
            ignoredIds.Add(11000);
            ignoredIds.Add(11003);
            if (requestResponseMap == null)
            {
                requestResponseMap = new Dictionary<int, int>();
                responseIds = new HashSet<int>();
                specialRequests = new Dictionary<int, bool>();
                responseIds.Add(11207);
                responseIds.Add(11209);
                responseIds.Add(11215);
                responseIds.Add(11221);
                responseIds.Add(11248);
                responseIds.Add(11252);
                responseIds.Add(11230);
                responseIds.Add(11233);
                responseIds.Add(11235);
                responseIds.Add(11228);
                responseIds.Add(11260);
                responseIds.Add(11266);
                responseIds.Add(11274);
                responseIds.Add(11276);
                responseIds.Add(11107);
                responseIds.Add(11105);
                responseIds.Add(11114);
                responseIds.Add(11124);
                responseIds.Add(11132);
                responseIds.Add(11134);
                responseIds.Add(11137);
                responseIds.Add(11141);
                responseIds.Add(11146);
                responseIds.Add(11148);
                responseIds.Add(11150);
                responseIds.Add(11152);
                responseIds.Add(11154);
                responseIds.Add(10920);
                // Each entry pairs a request id with its response id; several requests may share
                // one response, as 11231 and 11232 both map to 11233.
                requestResponseMap.Add(11206, 11207);
                requestResponseMap.Add(11204, 11205);
                requestResponseMap.Add(11208, 11209);
                requestResponseMap.Add(11214, 11215);
                requestResponseMap.Add(11218, 11219);
                requestResponseMap.Add(11220, 11221);
                requestResponseMap.Add(11223, 11224);
                requestResponseMap.Add(11225, 11226);
                requestResponseMap.Add(11241, 11242);
                requestResponseMap.Add(11247, 11248);
                requestResponseMap.Add(11251, 11252);
                requestResponseMap.Add(11253, 11254);
                requestResponseMap.Add(11255, 11256);
                requestResponseMap.Add(11257, 11258);
                requestResponseMap.Add(11229, 11230);
                requestResponseMap.Add(11231, 11233);
                requestResponseMap.Add(11232, 11233);
                requestResponseMap.Add(11234, 11235);
                requestResponseMap.Add(11227, 11228);
                requestResponseMap.Add(11259, 11260);
                requestResponseMap.Add(11263, 11264);
                requestResponseMap.Add(11265, 11266);
                requestResponseMap.Add(11273, 11274);
                requestResponseMap.Add(11275, 11276);
                requestResponseMap.Add(11277, 11278);
                requestResponseMap.Add(11279, 11280);
                requestResponseMap.Add(11104, 11105);
                requestResponseMap.Add(11106, 11107);
                requestResponseMap.Add(11123, 11124);
                requestResponseMap.Add(11131, 11132);
                requestResponseMap.Add(11133, 11134);
                requestResponseMap.Add(11136, 11137);
                requestResponseMap.Add(11140, 11141);
                requestResponseMap.Add(11142, 11143);
                requestResponseMap.Add(11145, 11146);
                requestResponseMap.Add(11147, 11148);
                requestResponseMap.Add(11149, 11150);
                requestResponseMap.Add(11151, 11152);
                requestResponseMap.Add(11153, 11154);
                requestResponseMap.Add(10917, 10918);
                requestResponseMap.Add(10919, 10920);
                requestResponseMap.Add(11303, 11304);
                // Only these two requests are flagged, and both are also keys of
                // requestResponseMap.
                specialRequests.Add(10917, true);
                specialRequests.Add(11104, true);
            }
            if (serverTypeMap == null)
            {
                serverTypeMap = new Dictionary<int, int>();
                // Types 1 and 2 send their own number, while type 3 (GuildBattle) is sent as 4,
                // which GetServerType maps back to 3.
                serverTypeMap.Add(2, 2);
                serverTypeMap.Add(1, 1);
                serverTypeMap.Add(3, 4);
            }
        }

        public void ConnectToSocketServer(int serverType, string token, string ip, string hostname, int port)
        {
            // serverType is 1-based; values above the three slots only log an error.
            if (serverType <= this.sockets.Length)
            {
                // An existing slot is disconnected and reconnected in place with the new token and
                // address. The ip, hostname and port checks below apply only when a new object is
                // created, and saved packets are not handed over in this branch.
                SocketObject obj2 = this.sockets[serverType - 1];
                if (obj2 != null)
                {
                    obj2.Disconnect();
                    obj2.Reconnect(token, ip, hostname, port);
                }
                else
                {
                    // Either an IP or a hostname is enough; with both empty the call stops here
                    // and leaves the slot empty.
                    if (string.IsNullOrEmpty(ip) && string.IsNullOrEmpty(hostname))
                    {
                        LogManager.GetInstance().LogError("IP or hostname was not acceptable.", LogManager.ModuleFilter.Network, null);
                        return;
                    }
                    if (port <= 0)
                    {
                        LogManager.GetInstance().LogError("Port was not acceptable.", LogManager.ModuleFilter.Network, null);
                        return;
                    }
                    // A fresh object takes over any list that CollectNotSendPacket saved for this
                    // type, and the saved slot is cleared so the list is handed over only once.
                    this.sockets[serverType - 1] = SocketObject.CreateSingleObject(serverType, token, ip, hostname, port);
                    if (this.pendingPackets[serverType - 1] != null)
                    {
                        this.sockets[serverType - 1].unsentPackets = this.pendingPackets[serverType - 1];
                        this.pendingPackets[serverType - 1] = null;
                    }
                }
            }
            else
            {
                LogManager.GetInstance().LogError("Connect Exists.", LogManager.ModuleFilter.Network, null);
            }
        }

        public void DisconnectSocketServer(ServerType serverType)
        {
            this.DisconnectSocketServer((int)serverType);
        }

        /// <summary>
        /// Slots above 3 or already empty are left alone; afterward the next ConnectToSocketServer
        /// for the type builds a new object rather than reconnecting.
        /// </summary>
        public void DisconnectSocketServer(int serverType)
        {
            if ((serverType <= this.sockets.Length) && (this.sockets[serverType - 1] != null))
            {
                this.sockets[serverType - 1].Disconnect();
                this.sockets[serverType - 1] = null;
            }
        }

        public void CollectNotSendPacket(int serverType)
        {
            // Requires a live socket in the slot. Saving its unsent list before
            // DisconnectSocketServer lets the next newly created socket of this type start with
            // those packets. An empty list is not saved, so an earlier saved list stays.
            if (this.sockets[serverType - 1].unsentPackets.Count > 0)
            {
                this.pendingPackets[serverType - 1] = this.sockets[serverType - 1].unsentPackets;
            }
        }

        public void ClearCollectPacket()
        {
            // Drops every saved list, so sockets created afterward start without any.
            for (int i = 0; i < this.pendingPackets.Length; i++)
            {
                this.pendingPackets[i] = null;
            }
        }

        public bool ExecResult(Packet packet)
        {
            // Returns true when the packet was handled and false when handling threw. A zero
            // header result goes to the handler for its packetId; an id with no handler throws
            // KeyNotFoundException, which is caught and yields false.
            try
            {
                if (packet.header.result == 0)
                {
                    int packetId = packet.header.packetId;
                    this.handlers[packetId].Handle(packet);
                }
                else
                {
                    // A non-zero header result, for any packet id, is logged and given to the
                    // handler registered under opcode 0.
                    LogManager.GetInstance().LogError("ExecResult Error. PacketID: " + (com.elvitix.mo.message.MessageID) packet.header.packetId, LogManager.ModuleFilter.Default, null);
                    this.handlers[0].Handle(packet);
                }
                return true;
            }
            catch (System.Exception exception)
            {
                LogManager.GetInstance().LogException("NetworkManager ExecResult Exception.", exception, LogManager.ModuleFilter.Network, null);
                // An exception whose Message is exactly "ignore" is logged like the others but
                // still counts as handled.
                if (exception.Message != "ignore")
                {
                    return false;
                }
                return true;
            }
        }

        public static int GetServerType(int socketType)
        {
            // Reverse lookup on serverTypeMap: it returns the server type whose sent value equals
            // socketType, so 4 gives 3 and 1 gives 1. A value found nowhere, such as 5, falls back
            // to 2. The map exists only after the first instance is built.
            Dictionary<int, int>.Enumerator enumerator = serverTypeMap.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, int> current = enumerator.Current;
                if (current.Value == socketType)
                {
                    return enumerator.Current.Key;
                }
            }
            return 2;
        }

        public SocketObject GetSocketServer(int serverType)
        {
            // Returns null both for types above 3 and for an empty slot; SendSocketMessage relies
            // on that null to skip sending.
            if (serverType > this.sockets.Length)
            {
                return null;
            }
            return this.sockets[serverType - 1];
        }

        private void RegisterAllHandler()
        {
            // ExecResult sends every non-zero result to handlers[0], so that lookup succeeds only
            // if one handler in this list reports opcode 0.
            this.RegisterHandler(new ErrorHandler());
            this.RegisterHandler(new SCLoginRetHandler());
            this.RegisterHandler(new SCGetRegionListHandler());
            this.RegisterHandler(new SCGetBulletinHandler());
            this.RegisterHandler(new SCPrebookHandler());
            this.RegisterHandler(new SCEnterGameRetHandler());
            this.RegisterHandler(new SCGetRegionBelongInfoHandlers());
            this.RegisterHandler(new SCGetHeroInfoRetHandler());
            this.RegisterHandler(new SCEnterCopyRetHandler());
            this.RegisterHandler(new SCGetCopyInfoRetHandler());
            this.RegisterHandler(new SCCopyPayoffRetHandler());
            this.RegisterHandler(new SCSetHeroSkillHandler());
            this.RegisterHandler(new SCUpgradeHeroSkillHandler());
            this.RegisterHandler(new SCGetBagItemRetHandler());
            this.RegisterHandler(new SCSyncPlayerAttRetHandler());
            this.RegisterHandler(new SCComposeRetHandler());
            this.RegisterHandler(new SCChangeEquipRetHandler());
            this.RegisterHandler(new SCUseItemRetHandler());
            this.RegisterHandler(new SCChangeAttHandler());
            this.RegisterHandler(new SCChangePlayerInfoHandler());
            this.RegisterHandler(new SCAddItemRetHandler());
            this.RegisterHandler(new SCAddHeroRetHandler());
            this.RegisterHandler(new SCGetDatasHandler());
            this.RegisterHandler(new SCGetDataByNameHandler());
            this.RegisterHandler(new SCGetTaskRewardHandler());
            this.RegisterHandler(new SCSetGuidStepRetHandler());
            this.RegisterHandler(new SCDrawRetHandler());
            this.RegisterHandler(new SCSyncAttDrawRetHandler());
            this.RegisterHandler(new SCUnlolckHeroBSSkillHandler());
            this.RegisterHandler(new SCBuySpecialRetHandler());
            this.RegisterHandler(new SCBuyByTableRetHandler());
            this.RegisterHandler(new SCBatchDecomposeRetHandler());
            this.RegisterHandler(new SCHeroLevelupHandler());
            this.RegisterHandler(new SCGetActivityStateHandler());
            this.RegisterHandler(new SCSignInHandler());
            this.RegisterHandler(new SCTakeActivityHandler());
            this.RegisterHandler(new SCIncEquipHandler());
            this.RegisterHandler(new SCEquipIncQuaHandler());
            this.RegisterHandler(new SCSyncShopAttRetHandler());
            this.RegisterHandler(new SCGetActivityGapHandler());
            this.RegisterHandler(new SCSweepHandler());
            this.RegisterHandler(new SCProCopyResetHandler());
            this.RegisterHandler(new SCGetSysInfoHandler());
            this.RegisterHandler(new SCEquipComposeRetHandler());
            this.RegisterHandler(new SCAddFriendRetHandler());
            this.RegisterHandler(new SCArenaPVPHandler());
            this.RegisterHandler(new SCGetFriendsRetHandler());
            this.RegisterHandler(new SCSendMessageRetHandler());
            this.RegisterHandler(new SCGetMessageRetHandler());
            this.RegisterHandler(new SCGetMailRetHandler());
            this.RegisterHandler(new SCOperateMailRetHandler());
            this.RegisterHandler(new SCGetNoticeHandler());
            this.RegisterHandler(new SCGetBlackListRetHandler());
            this.RegisterHandler(new SCGetEquipInfoRetHandler());
            this.RegisterHandler(new SCStrangerSwitchHandler());
            this.RegisterHandler(new SCGetSingleHeroInfoRetHandler());
            this.RegisterHandler(new SCGetTokenHandler());
            this.RegisterHandler(new SCVerifyTokenHandler());
            this.RegisterHandler(new SCEnterRoomHandler());
            this.RegisterHandler(new SCRoomInfoHandler());
            this.RegisterHandler(new SCOpCommandHandler());
            this.RegisterHandler(new SCFightActionsHandler());
            this.RegisterHandler(new SCBattleRecordHandler());
            this.RegisterHandler(new SCRestoreBattleHandler());
            this.RegisterHandler(new SCAsyncMatchHandler());
            this.RegisterHandler(new SCArenaMatchRetHandler());
            this.RegisterHandler(new SCSetLineUpRetHandlers());
            this.RegisterHandler(new SCArenaPayOffHandler());
            this.RegisterHandler(new SCGetRewardRecordHandler());
            this.RegisterHandler(new SCGetRewardNGHandler());
            this.RegisterHandler(new SCPetComposeRetHandlers());
            this.RegisterHandler(new SCPetDecomposeRetHandler());
            this.RegisterHandler(new SCGetLineupHandler());
            this.RegisterHandler(new SCGetBRHandler());
            this.RegisterHandler(new SCGetGiftHandler());
            this.RegisterHandler(new SCNGetRankHandler());
            this.RegisterHandler(new SCGetBRVCRHandler());
            this.RegisterHandler(new SCGetRandCopyHandler());
            this.RegisterHandler(new SCGetPArenaInfoHandler());
            this.RegisterHandler(new SCCittaUpgradeRetHandler());
            this.RegisterHandler(new SCGetLaderInfoHandler());
            this.RegisterHandler(new SCGetLadderRewardHandler());
            this.RegisterHandler(new SCResetLadderHandler());
            this.RegisterHandler(new SCCreateGangHandler());
            this.RegisterHandler(new SCGetGangHandler());
            this.RegisterHandler(new SCGetGangMembersHandler());
            this.RegisterHandler(new SCGetRecGangListHandler());
            this.RegisterHandler(new SCJoinGangHandler());
            this.RegisterHandler(new SCGetApplicationsHandler());
            this.RegisterHandler(new SCGangCMDHandler());
            this.RegisterHandler(new SCUpdGangAttHandler());
            this.RegisterHandler(new SCUpdGangMemberHandler());
            this.RegisterHandler(new SCGetSalaryHandler());
            this.RegisterHandler(new SCDonationHandler());
            this.RegisterHandler(new SCGetGangNewsHandler());
            this.RegisterHandler(new SCGangNewsHandler());
            this.RegisterHandler(new SCGetGraveInfoHandler());
            this.RegisterHandler(new SCUpdGBossHandler());
            this.RegisterHandler(new SCEnterGraveHandler());
            this.RegisterHandler(new SCLeaveGraveHandler());
            this.RegisterHandler(new SCSetBossDifHandler());
            this.RegisterHandler(new SCGetGraveRewardHandler());
            this.RegisterHandler(new SCUpdRunisInfoHandler());
            this.RegisterHandler(new SCUpdRunisRecordHandler());
            this.RegisterHandler(new SCRunisPayOffHandler());
            this.RegisterHandler(new SCRunisInviteHandler());
            this.RegisterHandler(new SCLockCopyHandler());
            this.RegisterHandler(new SCCheckRunisHandler());
            this.RegisterHandler(new SCLevelupSkillHandler());
            this.RegisterHandler(new SCCheckRunisStateHandler());
            this.RegisterHandler(new SCUpdateStarMapHandler());
            this.RegisterHandler(new SCGetBeastHandler());
            this.RegisterHandler(new SCRaiseBeastHandler());
            this.RegisterHandler(new SCUpdBeastHandler());
            this.RegisterHandler(new SCGetBossHandler());
            this.RegisterHandler(new SCAtkBossHandler());
            this.RegisterHandler(new SCAtkChgHandler());
            this.RegisterHandler(new SCEnterGBossHandler());
            this.RegisterHandler(new SCEnterSucHandler());
            this.RegisterHandler(new SCReviveHandler());
            this.RegisterHandler(new SCAdvanceATKHandler());
            this.RegisterHandler(new SCUpdChgInfoHandler());
            this.RegisterHandler(new SCUpdStatisHandler());
            this.RegisterHandler(new SCUpdGWBossInfoHandle());
            this.RegisterHandler(new SCGBossEndHandle());
            this.RegisterHandler(new SCGetRaiseRecordsHandler());
            this.RegisterHandler(new SCUpdRaiseRecordHandler());
            this.RegisterHandler(new SCChgFightHandler());
            this.RegisterHandler(new SCResetBeastHandle());
            this.RegisterHandler(new SCResetGBossHandle());
            this.RegisterHandler(new SCGBossMsgHandler());
            this.RegisterHandler(new SCGBossSignUpHandle());
            this.RegisterHandler(new SCGemMountHandler());
            this.RegisterHandler(new SCGemComposeHandler());
            this.RegisterHandler(new SCEquipRecastHandler());
            this.RegisterHandler(new SCGetArtifactHandler());
            this.RegisterHandler(new SCArtifactUpgradeHandler());
            this.RegisterHandler(new SCUpdMaxFightHandler());
            this.RegisterHandler(new SCSyncSaleHandler());
            this.RegisterHandler(new SCRefreshSaleHandler());
            this.RegisterHandler(new SCBuySaleHandler());
            this.RegisterHandler(new SCSaleRewardHandler());
            this.RegisterHandler(new SCResetSaleHandler());
            this.RegisterHandler(new SCDispatchTaskStartHandler());
            this.RegisterHandler(new SCDispatchRewardHandler());
            this.RegisterHandler(new SCDispatchSyncHandler());
            this.RegisterHandler(new SCResetDispatchHandler());
            this.RegisterHandler(new SCCompleteDispatchHandler());
            this.RegisterHandler(new SCSpriteSyncHandler());
            this.RegisterHandler(new SCOperateSpriteHandler());
            this.RegisterHandler(new SCGetSpriteProductHandler());
            this.RegisterHandler(new SCBiographySyncRetHandler());
            this.RegisterHandler(new SCOperateBiographyRetHandler());
            this.RegisterHandler(new SCBiographyBuyRetHandler());
            this.RegisterHandler(new SCGetOrdersHandler());
            this.RegisterHandler(new SCGetOrderStateHandler());
            this.RegisterHandler(new SCAcknowledgeOrderHandler());
            this.RegisterHandler(new SCGetProductHandler());
            this.RegisterHandler(new SCGetGiftRewardHandler());
            this.RegisterHandler(new SCGetOperateActivityHandler());
            this.RegisterHandler(new SCGetOARewardHandler());
            this.RegisterHandler(new SCBuyFoundationHandler());
            this.RegisterHandler(new SCSyncPromotionAttrHandler());
            this.RegisterHandler(new SCBuyPromotionHandler());
            this.RegisterHandler(new SCHaoTianExploreHandler());
            this.RegisterHandler(new SCPushTokenHandler());
            this.RegisterHandler(new SCFragExcSoulHandler());
            this.RegisterHandler(new SCResetTimeHandler());
            this.RegisterHandler(new SCCoopBoxSyncRetHandler());
            this.RegisterHandler(new SCCoopBoxInviteRetHandler());
            this.RegisterHandler(new SCCoopBoxLinkRetHandler());
            this.RegisterHandler(new SCCoopBoxUseRetHandler());
            this.RegisterHandler(new SCRefreshGodsWarsEneInfoHandler());
            this.RegisterHandler(new SCGetMRankInfoHandler());
            this.RegisterHandler(new SCGodsWardChgHandler());
            this.RegisterHandler(new SCGodsWardChgCheckHandler());
            this.RegisterHandler(new SCGodsWarSpyEneHandler());
            this.RegisterHandler(new SCGodsWarsRankFellHandler());
            this.RegisterHandler(new SCGetArenaEnemyHandler());
            this.RegisterHandler(new SCGetArenaRaceInfoHandler());
            this.RegisterHandler(new SCGetEnemyLineupHandler());
            this.RegisterHandler(new SCOpenStrongerPointHandler());
            this.RegisterHandler(new SCRecordFPSHandler());
            this.RegisterHandler(new SCGetDownloadRewardHandler());
            this.RegisterHandler(new SCGangBattleTableHandler());
            this.RegisterHandler(new SCGangBattleJoinHandler());
            this.RegisterHandler(new SCGangBattleMatchHandler());
            this.RegisterHandler(new SCGangBattleStartFightHandler());
            this.RegisterHandler(new SCGangBattleFightHandler());
            this.RegisterHandler(new SCGangBattleFightEndHandler());
            this.RegisterHandler(new SCGangBattleFightOverHandler());
            this.RegisterHandler(new SCGangBattleInfoHandler());
            this.RegisterHandler(new SCGangBattleDestroyHandler());
            this.RegisterHandler(new SCGangBattleDestroyBeforeHandler());
            this.RegisterHandler(new SCGangBattleFightInfoHandler());
            this.RegisterHandler(new SCGangBattleVoteHandler());
            this.RegisterHandler(new GangBattleVoteInfoHandler());
            this.RegisterHandler(new SCGetKillInfoHandler());
            this.RegisterHandler(new SCUpdGangHPHandler());
            this.RegisterHandler(new SCGetNoMatchInfoHandler());
            this.RegisterHandler(new SCInDrawCardRetHandler());
            this.RegisterHandler(new SCDrawCardHandler());
            this.RegisterHandler(new SCGetOpenRewardHandler());
            this.RegisterHandler(new SCGetMyOpenrewardHandler());
            this.RegisterHandler(new SCGetActivityInfoHandler());
            this.RegisterHandler(new SCMemberActiveHandler());
            this.RegisterHandler(new SCMyActiveHandler());
            this.RegisterHandler(new SCSyncQuestionsHandler());
            this.RegisterHandler(new SCDoExerciseHandler());
            this.RegisterHandler(new SCGetPainkillInfoHandler());
            this.RegisterHandler(new SCGetFeteInfoHandler());
            this.RegisterHandler(new SCGetNestRewardHandler());
            this.RegisterHandler(new SCGetClearNestInfoHandler());
            this.RegisterHandler(new SCActiveFeteHandler());
            this.RegisterHandler(new SCNestStateChangedHandler());
            this.RegisterHandler(new SCGetBuyClearNumHandler());
        }

        private void RegisterHandler(IPacketHandler handler)
        {
            int opcode = handler.GetOpcode();
            // A duplicate opcode is logged rather than thrown, so registration continues and the
            // first handler keeps the opcode.
            if (this.handlers.ContainsKey(opcode))
            {
                LogManager.GetInstance().LogError("NetworkManager: Exist same handler (OPCODE=" + opcode + ") already!", LogManager.ModuleFilter.Default, null);
            }
            else
            {
                this.handlers.Add(opcode, handler);
            }
        }

        public void ReSend(bool force)
        {
            // Forwards to the HTTP object when one exists; without one, the call does nothing.
            if (this.httpObject != null)
            {
                this.httpObject.ReSend(force);
            }
        }

        public void ResetNetwork()
        {
            // Tears down every link. The HTTP object is cleared and dropped, then each socket is
            // cleared, disconnected and removed from its slot. Lists saved by CollectNotSendPacket
            // are not touched, so a socket created later still receives them.
            if (this.httpObject != null)
            {
                this.httpObject.Clear();
                this.httpObject = null;
            }
            if (this.sockets != null)
            {
                for (int i = 0; i < this.sockets.Length; i++)
                {
                    if (this.sockets[i] != null)
                    {
                        this.sockets[i].Clear();
                        this.sockets[i].Disconnect();
                        this.sockets[i] = null;
                    }
                }
            }
        }

        public void ResetSocketSendState()
        {
            // Only live sockets are reset; the HTTP link is left as is.
            for (int i = 0; i < this.sockets.Length; i++)
            {
                SocketObject obj2 = this.sockets[i];
                if (obj2 != null)
                {
                    obj2.ResetSendState();
                }
            }
        }

        public void SendSocketMessage(int serverType, int messageId, object message)
        {
            // Sent only over an existing socket for the type; with no socket, the message is
            // dropped without any log.
            SocketObject socketServer = this.GetSocketServer(serverType);
            if (socketServer != null)
            {
                socketServer.SendMessage(messageId, message);
            }
        }

        public void SendToGameServer(int messageId, object message, int extra = 0x0)
        {
            // extra is passed through to HttpObject.SendMessage, and TryConnectToSocketServer puts
            // the server type in it. With no HTTP object, the message is dropped.
            if (this.httpObject != null)
            {
                this.httpObject.SendMessage(messageId, message, extra);
            }
        }

        public void TryConnectToSocketServer(ServerType serverType, bool reconnect = false)
        {
            this.TryConnectToSocketServer((int)serverType, reconnect);
        }

        public void TryConnectToSocketServer(int serverType, bool reconnect = false)
        {
            // Requests a token over HTTP rather than connecting; the socket itself is created only
            // by ConnectToSocketServer. serverTypeMap turns the type into the value sent, so
            // GuildBattle (3) goes out as 4, and reconnect becomes 1 or 0.
            if (serverType <= this.sockets.Length)
            {
                com.elvitix.mo.message.CSGetToken request = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetToken) as com.elvitix.mo.message.CSGetToken;
                request.serverType = serverTypeMap[serverType];
                request.isReconnect = reconnect ? 1 : 0;
                // Sent under id 11003, with the unmapped server type as extra.
                this.SendToGameServer(11003, request, serverType);
            }
        }

        public void Update()
        {
            // Must be called repeatedly by the owner: the HTTP link is pumped first, then the
            // sockets in slot order for types 1 to 3.
            if (this.httpObject != null)
            {
                this.httpObject.Update();
            }
            for (int i = 0; i < this.sockets.Length; i++)
            {
                SocketObject obj2 = this.sockets[i];
                if (obj2 != null)
                {
                    obj2.Update();
                }
            }
        }

        /// <summary>
        /// Lazily creates the single instance on first read, which is when the constructor's
        /// handler registration and table setup run.
        /// </summary>
        public static NetworkManager Instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new NetworkManager();
                }
                return singleton;
            }
        }

        /// <summary>
        /// Values double as socket server types; Game is another name for Chat, so both use type 2
        /// and send 2 in the token request.
        /// </summary>
        public enum ServerType
        {
            PVP = 1,
            Chat = 2,
            Game = Chat,
            GuildBattle = 3
        }

        /// <summary>
        /// Shared signature for the disconnect callbacks, OnConnectCallBack and
        /// onPVPMatchFromServer; the int is a server type for disconnects but a link state for
        /// OnConnectCallBack.
        /// </summary>
        public delegate void OnDisconnect(int serverType);

    }
}
