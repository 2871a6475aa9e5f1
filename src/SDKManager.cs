/*
 * Connects the game to a native Android SDK through one persistent MonoBehaviour whose static
 * members forward to the live instance and fall back to defaults when there is none. Outgoing
 * requests call static methods on a Java agent class by name. The private underscore methods that
 * take a JSON string handle results: they read a code, update the flag set, the stored account and
 * the channel, and notify listeners through the callback toolkit. Statistics events and follow-up
 * actions are wrapped as tasks and queued, and Update runs them a frame later. Login goes through
 * native sign-in, then IdentifyLogin sends the credentials to the game server, then
 * _LoginIdentified records the outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SDKManager : MonoBehaviour
{
    //===================================================
    //             GENERAL MEMBER
    //===================================================
    public static SDKManager instance;
    /// <summary>
    /// instance is set in Awake and cleared in OnDestroy, so every static accessor below checks it
    /// and returns a default when there is no live manager.
    /// </summary>
    public static SDKManager Instance { get { return instance; } }
    private RuntimePlatform platform;

    //===================================================
    //             STATIC MEMBER
    //===================================================
    public static RuntimePlatform Platform
    {
        // Uses Unity's bool conversion, so a destroyed manager counts as absent. Once OnInit has
        // run this reports Android whatever the device; without a manager it falls back to the
        // running platform.
        get { return instance ? instance.platform : Application.platform; }
    }
    /// <summary>
    /// Null without a manager, so callers must check it before registering or notifying.
    /// </summary>
    public static CallbackToolkit Callbacks
    {
        get { return instance ? instance.callbackToolkit : null; }
    }

    public static void PauseTask(bool pause)
    {
        // Disabling the component stops Update, so neither task queue advances and Escape is not
        // polled until the manager is enabled again.
        if (instance) instance.enabled = !pause;
    }

    public static SDKDefines.LoginError LastLoginError
    {
        // Without a manager this reports Success rather than the last recorded error.
        get { return instance == null ? SDKDefines.LoginError.Success : instance.loginError; }
    }
    /// <summary>
    /// Null until _DataInited creates the data class handle, and again after OnDestroy.
    /// </summary>
    public static AndroidJavaClass getDataAgent()
    {
        return instance ? instance.dataAgent : null;
    }
    public static bool HasAnyFlags(SDKDefines.SDKFlag flags)
    {
        // True when at least one given bit is set, while HasAllFlags needs every bit. With only
        // login_ok set, HasAnyFlags(login_ok | channel_ready) is true and HasAllFlags of the same
        // mask is false.
        return instance && (instance.sdkFlags & flags) != 0;
    }
    public static bool HasAllFlags(SDKDefines.SDKFlag flags)
    {
        return instance && (instance.sdkFlags & flags) == flags;
    }

    //===================================================
    //             INSTANCE MEMBER
    //===================================================

    private LinkedList<SDKDefines.ISDKTask> taskQueue;              // One-time task queue
    /// <summary>
    /// A durable task stays here and runs every frame until its IsAlive turns false.
    /// </summary>
    private LinkedList<SDKDefines.ISDKTask> durableTaskQueue;       // Durative task queue

    //===================================================
    //             VARIABLE MEMBER
    //===================================================
    private SDKDefines.SDKFlag sdkFlags;
    /// <summary>
    /// Held by AddTask and for the whole of CheckTask, so adding a one-time task waits while queued
    /// tasks run.
    /// </summary>
    private object taskLock = new object();
    /// <summary>
    /// Set from the code in _LoginIdentified and read through LastLoginError.
    /// </summary>
    private SDKDefines.LoginError loginError;

    private AndroidJavaClass dataAgent;                      // SDK data center
    private CallbackToolkit callbackToolkit;                 // Callback manager
    private SDKDefines.IStatistics statistics;               // Sdk statistics

    /// <summary>
    /// Set from channelId in _InitCallback; it decides which credential form IdentifyLogin sends.
    /// </summary>
    private Channel channel;                                 // Connect Server Type

    /// <summary>
    /// Filled by Update from login and register results, topped up by SyncedUser, and reset to its
    /// default on account logout.
    /// </summary>
    private SDKDefines.SDKUserInfo userInfo;                 // SDK user data

    /// <summary>
    /// Adds a one-time task at the tail. Null tasks, tasks still waiting in the queue, and calls
    /// after OnDestroy has nulled the queue are ignored.
    /// </summary>
    private void AddTask(SDKDefines.ISDKTask task)
    {
        lock (taskLock)
        {
            if (taskQueue != null && task != null && !taskQueue.Contains(task))
            {
                taskQueue.AddLast(task);
            }
        }
    }

    /// <summary>
    /// Adds a task to the durable queue only if it is alive and not already present.
    /// </summary>
    private void AddDurableTask(SDKDefines.ISDKTask task)
    {
        if (durableTaskQueue != null && task != null && task.IsAlive())
        {
            if (durableTaskQueue != null && task != null && task.IsAlive())
            {
                if (!durableTaskQueue.Contains(task))
                {
                    durableTaskQueue.AddLast(task);
                }
            }
        }
    }

    /// <summary>
    /// Runs once per frame from Update. At most one one-time task is taken from the head and run,
    /// then every durable task is visited in order. With three one-time tasks queued, the third
    /// runs on the third frame.
    /// </summary>
    private void CheckTask()
    {
        lock (taskLock)
        {
            if (taskQueue != null && taskQueue.Count > 0)
            {
                SDKDefines.ISDKTask task = taskQueue.First.Value;
                // Removing before running means a task that throws is dropped instead of being
                // retried every frame.
                taskQueue.RemoveFirst();
                task.DoTask();
                task = null;
            }

            if (durableTaskQueue != null && durableTaskQueue.Count > 0)
            {
                LinkedListNode<SDKDefines.ISDKTask> cur = durableTaskQueue.First;

                while (cur != null)
                {
                    SDKDefines.ISDKTask task = cur.Value;
                    // Tasks that are already dead are skipped, and a task may stop being alive
                    // during its own DoTask.
                    if (task.IsAlive()) task.DoTask();

                    LinkedListNode<SDKDefines.ISDKTask> last = cur;
                    // Step to the next node before removing, so the walk can go on after the
                    // current node is unlinked.
                    cur = cur.Next;

                    // IsAlive is checked again after running, so a task that finishes during this
                    // call is dropped in the same frame.
                    if (!task.IsAlive()) durableTaskQueue.Remove(last);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the manager across scene loads, gives it a fixed object name and publishes it as the
    /// instance. OnInit then builds the queues and queues the ready call.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "SDKManager";
        instance = this;

        OnInit();
    }

    private void Update()
    {
        CheckTask();
        // Escape is polled each frame and hands the exit request to the native agent.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            _androidMethod("_doExitGame");
        }
    }

    /// <summary>
    /// Nulling the queues turns later AddTask calls into no-ops, and clearing instance makes every
    /// static entry point fall back to its default.
    /// </summary>
    private void OnDestroy()
    {
        /*Clear Task queue*/
        if (taskQueue != null)
        {
            taskQueue.Clear();
            taskQueue = null;
        }

        if (durableTaskQueue != null)
        {
            durableTaskQueue.Clear();
            durableTaskQueue = null;
        }

        /*Clear the reference*/
        statistics = null;
        instance = null;

        if (callbackToolkit != null)
        {
            callbackToolkit.Clear();
            callbackToolkit = null;
        }

        //防止Unity退出的时候java里面产生NullPointerException
        if (dataAgent != null)
        {
            dataAgent.Dispose();
            dataAgent = null;
        }
    }
    // ===================================================
    //             STATIC CODE
    // ===================================================
    public static bool HasStatistics
    {
        get
        {
            // True only after _DataInited has created the statistics agent and while the manager
            // lives.
            return instance != null && instance.statistics != null;
        }
    }

    /// <summary>
    /// Does nothing without a manager. A non-empty color goes through LogWithColor; otherwise the
    /// plain SDK log is used.
    /// </summary>
    public static void DebugLog(string message, string color = null)
    {
        if (!instance) return;
        if (string.IsNullOrEmpty(color))
        {
            instance.Log(message);
        }
        else
        {
            instance.LogWithColor(color, message);
        }
    }

    /// <summary>
    /// Both the login and server-select windows are redirected through one shared LoginRedirect,
    /// and platform is fixed to Android. The ready notice to the native agent is queued rather than
    /// called, so it goes out on the first Update after Awake.
    /// </summary>
    private void OnInit()
    {
        callbackToolkit = new CallbackToolkit();

        taskQueue = new LinkedList<SDKDefines.ISDKTask>();
        durableTaskQueue = new LinkedList<SDKDefines.ISDKTask>();

        SDKDefines.LoginRedirect redirect = new SDKDefines.LoginRedirect();
        WindowActor.Instance.SetRedirection("LoginWindow", redirect);
        WindowActor.Instance.SetRedirection("ServerSelectWindow", redirect);

        platform = RuntimePlatform.Android;

        AddTask(new SDKDefines.GeneralTask(_u3dSDKready));
    }

    public static string ChannelName
    {
        get
        {
            // Asks the Java defines class for the name on each read and disposes the handle right
            // away. Unlike _androidMethod, exceptions are not caught here.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.elvitix.plugin.SDKDefines"))
            {
                return jc.CallStatic<String>("getChannelName");
            }
        }
    }

    /// <summary>
    /// The account and player events below only reach the statistics agent, which exists after
    /// _DataInited. Each is wrapped in a task so the statistics call runs on a later Update rather
    /// than inside the caller.
    /// </summary>
    public static void OnAccountRegister(SDKDefines.SDKUserInfo user)
    {
        if (instance == null || instance.statistics == null) return;
        SDKDefines.ISDKTask task = new SDKDefines.StatisticsTask<SDKDefines.SDKUserInfo>(user, instance.statistics.OnRegist);
        instance.AddTask(task);
    }

    public static void OnAccountLogin(SDKDefines.SDKUserInfo user)
    {
        if (instance == null || instance.statistics == null) return;
        SDKDefines.ISDKTask task = new SDKDefines.StatisticsTask<SDKDefines.SDKUserInfo>(user, instance.statistics.OnPlatformLogin);
        instance.AddTask(task);
    }

    public static void OnAccountLogout()
    {
        if (instance == null || instance.statistics == null) return;
        // Logout is reported at once, not queued, and with the player data built by
        // PlayerUserInfo, before the stored account is reset.
        instance.statistics.OnPlayerLogout(PlayerUserInfo);

        instance.userInfo = default(SDKDefines.SDKUserInfo);
    }

    public static void OnPlayerLogin(SDKDefines.SDKUserInfo user)
    {
        // When the value read here equals the role id, the login is reported as a player creation;
        // any other value reports a normal player login.
        string newPlayer = UIStat.Data.RemoveValue<string>("newplayer");
        if (!HasStatistics) return;

        SDKDefines.ISDKTask task;
        if (newPlayer != user.RoleId)
        {
            task = new SDKDefines.StatisticsTask<SDKDefines.SDKUserInfo>(user, instance.statistics.OnPlayerLogin);
        }
        else
        {
            task = new SDKDefines.StatisticsTask<SDKDefines.SDKUserInfo>(user, instance.statistics.OnPlayerCreate);
        }
        instance.AddTask(task);
    }
    public static void OnPlayerRecharge(SDKDefines.SDKOrderForm order) { }
    public static void OnSetPlayerAtt(PlayerProperty property, bool isInit, string value = null)
    {
        if (!HasStatistics) return;

        // Attribute events carry the stored account rather than PlayerUserInfo, and isInit chooses
        // between the initial and the update statistics call.
        SDKDefines.SDKAttributeInfo info;
        info.User = SDKManager.UserInfo;
        info.Value = value;
        info.Property = property;

        SDKDefines.ISDKTask task;

        if (isInit)
        {
            task = new SDKDefines.StatisticsTask<SDKDefines.SDKAttributeInfo>(info,
                instance.statistics.OnInitAttribute);
        }
        else
        {
            task = new SDKDefines.StatisticsTask<SDKDefines.SDKAttributeInfo>(info,
                instance.statistics.OnUpdateAttribute);
        }

        instance.AddTask(task);
    }

    public static void OnDraw(DrawType drawType, int count, int cost)
    {
        if (!HasStatistics) return;
        // Draw and server error events are built by SDKEventInfo factories and share the generic
        // OnEvent statistics call with OnGeneralEvent.
        SDKDefines.SDKEventInfo ef = SDKDefines.SDKEventInfo.DrawEvent(drawType, count, cost);
        SDKDefines.ISDKTask task = new SDKDefines.StatisticsTask<SDKDefines.SDKEventInfo>(
            ef, instance.statistics.OnEvent);
        instance.AddTask(task);
    }

    public static void OnServerError(string message, int code)
    {
        if (!HasStatistics) return;
        SDKDefines.SDKEventInfo ef = SDKDefines.SDKEventInfo.ErrorEvent(message, code);
        SDKDefines.ISDKTask task = new SDKDefines.StatisticsTask<SDKDefines.SDKEventInfo>(
            ef, instance.statistics.OnEvent);
        instance.AddTask(task);
    }

    public static void OnGeneralEvent(SDKDefines.SDKEventInfo eventInfo)
    {
        if (!HasStatistics) return;
        SDKDefines.ISDKTask task = new SDKDefines.StatisticsTask<SDKDefines.SDKEventInfo>(
            eventInfo, instance.statistics.OnEvent);
        instance.AddTask(task);
    }

    public static void OnUseItem(BagWindow.UsingItem item) { }
    public static void OnUseItem(int itemId, int count, string reason) { }


    public static void OnGetItem(BagData.Item item, int count, string reason) { }

    public static void OnTaskComplete(BaseTask task) { }


    /// <summary>
    /// Every native call goes through here. A fresh handle on the Java agent class is made per
    /// call, the named static method gets the arguments as given, and any exception is logged under
    /// the SDK module instead of reaching the caller.
    /// </summary>
    public static void _androidMethod(string methodName, params object[] args)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.elvitix.plugin.SDKAgent"))
            {
                jc.CallStatic(methodName, args);
            }
        }
        catch (Exception ex)
        {

            LogHelper.LogError(ex.ToString(), LogManager.ModuleFilter.SDK);
        }
    }

    /// <summary>
    /// Same as _androidMethod but returns the Java result. On an exception it logs and returns
    /// default(T), so a failed int call gives 0 and a failed string call gives null.
    /// </summary>
    public static T _androidMethodForResult<T>(string methodName, params object[] args)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.elvitix.plugin.SDKAgent"))
            {
                return jc.CallStatic<T>(methodName, args);
            }
        }
        catch (Exception ex)
        {

            LogHelper.LogError(ex.ToString(), LogManager.ModuleFilter.SDK);
            return default(T);

        }

    }


    /// <summary>
    /// Each wrapper only names a native method and passes its arguments through. The C# and native
    /// names do not always match: _openWebView calls _openUrl and _sendPlayerInfo calls
    /// _updatePlayer.
    /// </summary>
    public static void _doLogin()
    {
        _androidMethod("_doLogin");
    }
    public static void _openWebView(string url)
    {
        _androidMethod("_openUrl", url);
    }

    private static void _doLogout()
    {
        _androidMethod("_doLogout");
    }

    public static void _unlockLogin()
    {
        _androidMethod("_unlockLogin");
    }

    public static void _doPay(string order)
    {
        _androidMethod("_doPay", order);
    }

    public static void _doShowAppStore(string url)
    {
        _androidMethod("_doShowAppStore", url);
    }

    public static void _doInitPlatform()
    {
        _androidMethod("_doInitPlatform");
    }

    public static void _u3dSDKready()
    {
        _androidMethod("_u3dSDKready");
    }


    public static void _sendPlayerInfo(int type, int playerId, string playerName, string serverId, string roleId, int level, long createTime)
    {
        // Player id and server id go out as strings while level and create time keep their numeric
        // types; serverId is already a string, so its ToString gives the same text.
        _androidMethod("_updatePlayer", type, playerId.ToString(), playerName, serverId.ToString(), roleId, level, createTime);
    }
    // The form the enter-game step calls: name, level, role id, player id, vip and create time.
    public static void _sendPlayerInfo(int type, string playerName, int level, string roleId, int playerId, int vip, long createTime)
    {
        // Reorders the arguments into the first overload and takes the server id from
        // PlayerManager.
        _sendPlayerInfo(type, playerId, playerName, PlayerManager.GetInstance().ServerId.ToString(), roleId, level, createTime);
    }
    public static void _removePlayer()
    {
        _androidMethod("_removePlayer");
    }
    /// <summary>
    /// Re-sends the current PlayerManager state through the same native player update, with type 3
    /// rather than a caller-given type.
    /// </summary>
    public static void updatePlayerInfo()
    {
        _sendPlayerInfo(
            3,
            PlayerManager.GetInstance().PlayerId,
            PlayerManager.GetInstance().Info.Name,
            PlayerManager.GetInstance().ServerId.ToString(),
            PlayerManager.GetInstance().RoleId,
            (int)PlayerManager.GetInstance().Level,
            PlayerManager.GetInstance().CreateTime
           );
    }


    // ===================================================
    //             PUBLIC MEMBER
    // ===================================================
    public static void logout()
    {
        if (!instance) return;

        // Acts only when login_ok is set: it asks the native side to log out, clears login_ok at
        // once and notifies logout listeners with the manager as sender. _LogoutCallback clears
        // login_ok together with the identify flags and restarts the game.
        if (HasAnyFlags(SDKDefines.SDKFlag.login_ok))
        {
            _doLogout();
            instance.sdkFlags &= ~SDKDefines.SDKFlag.login_ok;
            instance.callbackToolkit.NotifyEvent(
                (int)CallbackToolkit.CallbackType.logout,
                instance);
        }
    }

    public static void login()
    {
        // Without a manager the game falls back to its own LoginWindow. With one, nothing happens
        // until _InitCallback has set channel_ready.
        if (!instance)
        {
            WindowActor.Instance.JumpToWindow("LoginWindow");
            return;
        }

        if (!IsChannelReady) return;

        _doLogin();
    }

    public static void SendMsg(string methodName, object value)
    {
        if (instance != null)
        {
            // Unity's SendMessage calls the named method on any component of the manager's object,
            // private callbacks included, with value as its one argument.
            instance.gameObject.SendMessage(methodName, value);
        }
    }

    /// <summary>
    /// result is -1 whenever json is null or the key is missing, and true is returned only when the
    /// key exists. An integer token is read directly; any other token is read as a string and
    /// parsed, so {"code":"2"} gives 2, while a non-numeric string makes int.Parse throw.
    /// </summary>
    public static bool CheckInteger(JObject json, string key, out int result)
    {
        result = -1;
        if (json == null) return false;
        JToken value;
        if (json.TryGetValue(key, out value))
        {
            if (value.Type == JTokenType.Integer)
                result = value.ToObject<int>();
            else
                result = int.Parse(value.ToObject<string>());
            return true;
        }
        return false;
    }

    public static bool IsAvailable { get { return instance != null; } }

    /// <summary>
    /// Without a manager the channel reads as INSIDE, while ConnectChannel reads as NONE in the
    /// same case.
    /// </summary>
    public static Channel CurrentChannel { get { return instance == null ? Channel.INSIDE : instance.channel; } }
    public static Channel ConnectChannel
    {
        get
        {
            if (instance == null) return Channel.NONE;
            return CurrentChannel;
        }
        set
        {
        }
    }

    /// <summary>
    /// Set only by a zero code in _InitCallback and cleared by any other code.
    /// </summary>
    public static bool IsChannelReady { get { return HasAnyFlags(SDKDefines.SDKFlag.channel_ready); } }
    // Under the names callers use: the signed-in account, the player, the channel, whether the
    // SDK is up and has identified the account, and its event listeners.
    public static SDKDefines.SDKUserInfo AccountInfo { get { return UserInfo; } }
    public static SDKDefines.SDKUserInfo accountInfo { get { return UserInfo; } }
    public static SDKDefines.SDKUserInfo PlayerInfo { get { return PlayerUserInfo; } }
    public static SDKDefines.SDKUserInfo isNativeLoginPlatform { get { return PlayerUserInfo; } }
    // An order's default pay way is the channel the game connects through.
    public string curPlatform { get { return channel.ToString(); } }
    public static bool Initialized { get { return IsAvailable; } }
    public static bool HasIdentification { get { return HasAnyFlags(SDKDefines.SDKFlag.identify_ok); } }
    /// <summary>
    /// After OnDestroy callbackToolkit is null, so adding or removing a listener does nothing.
    /// </summary>
    public void AddEventListener(CallbackToolkit.EventCallback callback, int mask)
    {
        if (callbackToolkit != null) callbackToolkit.AddEventListener(callback, mask);
    }
    public void RemoveEventListener(CallbackToolkit.EventCallback callback, int mask)
    {
        if (callbackToolkit != null) callbackToolkit.RemoveEventListener(callback, mask);
    }

    public static SDKDefines.SDKUserInfo UserInfo
    {
        get { return instance == null ? default(SDKDefines.SDKUserInfo) : instance.userInfo; }
    }
    public static SDKDefines.SDKUserInfo PlayerUserInfo
    {
        get
        {
            // Builds a fresh value on each read. Account id and status come from the stored
            // account; role, player, level and server come from PlayerManager. Token and the
            // channel credential fields are null in the result.
            if (instance == null) return default(SDKDefines.SDKUserInfo);
            return new SDKDefines.SDKUserInfo
            {
                UserId = instance.userInfo.UserId,
                RoleId = PlayerManager.GetInstance().RoleId,
                PlayerId = PlayerManager.GetInstance().PlayerId.ToString(),
                Level = (int)PlayerManager.GetInstance().Level,
                Token = null,
                Status = instance.userInfo.Status,
                ServerId = PlayerManager.GetInstance().ServerId.ToString(),

                HJChannel = null,
                Ext = null,
                HJToken = null,
                AppId = null
            };
        }
    }
    public static SDKDefines.SDKUserInfo SyncedUser()
    {
        // The stored account is filled from the game logic only while its UserId is empty, so
        // later calls keep the first values. Level, player and server are refreshed on every call
        // once UIStat has player_ok set, and the stored value is returned after the writes.
        if (instance == null) return default(SDKDefines.SDKUserInfo);

        if (string.IsNullOrEmpty(instance.userInfo.UserId))
        {
            instance.userInfo.UserId = GGameLogic.AccountId;
            instance.userInfo.RoleId = PlayerManager.GetInstance().RoleId;
            instance.userInfo.Status = GGameLogic.Status.ToString();
        }
        if (UIStat.HasAnyFlags((ulong)UIStat.CreateFlag.player_ok) == true)
        {
            instance.userInfo.Level = (int)PlayerManager.GetInstance().Level;
            instance.userInfo.PlayerId = PlayerManager.GetInstance().PlayerId.ToString();
            instance.userInfo.ServerId = PlayerManager.GetInstance().ServerId.ToString();
        }
        return instance.userInfo;
    }
    // ===================================================
    //         PROTOCOL MEMBER
    // ===================================================
    private void IdentifyLogin(string activationCode)
    {
        // Runs only with both login_ok and channel_ready set. The identify flag set here is what
        // lets _LoginIdentified accept a result; _LoginCallback clears it on the next successful
        // sign-in.
        if (HasAllFlags(SDKDefines.SDKFlag.login_ok | SDKDefines.SDKFlag.channel_ready))
        {
            sdkFlags |= SDKDefines.SDKFlag.identify;
            switch (ConnectChannel)
            {
                case Channel.NONE:
                    break;
                case Channel.INSIDE:
                    // The INSIDE channel hands activation to the game logic instead of building a
                    // CSLogin packet.
                    GGameLogic.activeAccount(activationCode);
                    break;
                // The WELTEVEL_HJ channel sends HJ-prefixed credentials and an optional HJExt. Every
                // other channel sends userid and token.
                case Channel.WELTEVEL_HJ:
                    {
                        // ChannelId carries the channel number and Extra carries the credentials
                        // as serialized JSON; the reply is requested as SCLoginRet.
                        CSLogin login = PacketDistributed.CreatePacket(MessageID.CSLogin) as CSLogin;
                        login.ChannelId = (int)ConnectChannel;
                        login.DeviceId = SystemInfo.deviceUniqueIdentifier;
                        login.Version = GRoot.Instance.Config.Version;
                        login.LoginType = 0;

                        JObject jObject = new JObject();
                        jObject["HJAppId"] =
                            new JValue(userInfo.AppId);
                        jObject["HJUid"] =
                            new JValue(userInfo.UserId);

                        jObject["HJToken"] = new JValue(userInfo.HJToken);
                        jObject["HJChannel"] = new JValue(userInfo.HJChannel);

                        jObject["platform"] = new JValue(Platform.ToString());
                        jObject["version"] = new JValue(GRoot.Instance.Config.Version);
                        jObject["channel"] = new JValue(ChannelName);
                        // HJExt is added only when Ext is non-null and activation_code only when
                        // it is non-empty, so either key may be absent from Extra.
                        if (userInfo.Ext != null)
                        {
                            jObject["HJExt"] = new JValue(userInfo.Ext);
                        }

                        if (!string.IsNullOrEmpty(activationCode))
                        {
                            jObject["activation_code"] = new JValue(activationCode);
                        }

                        // The object is handed to GDevice before serializing, so anything it adds
                        // ends up inside Extra.
                        GDevice.SetSystemInfoJson(jObject);
                        login.Extra = Newtonsoft.Json.JsonConvert.SerializeObject(jObject);
                        MainToolkit.Instance.Request(login, MessageID.SCLoginRet);
                    }
                    break;
                default:
                    {
                        CSLogin login = PacketDistributed.CreatePacket(MessageID.CSLogin) as CSLogin;
                        login.ChannelId = (int)ConnectChannel;
                        login.DeviceId = SystemInfo.deviceUniqueIdentifier;
                        login.Version = GRoot.Instance.Config.Version;
                        login.LoginType = 0;

                        JObject jObject = new JObject();
                        jObject["userid"] =
                            new JValue(userInfo.UserId);
                        jObject["token"] =
                            new JValue(userInfo.Token);

                        jObject["platform"] = new JValue(Platform.ToString());
                        jObject["version"] = new JValue(GRoot.Instance.Config.Version);
                        jObject["channel"] = new JValue(ChannelName);

                        if (!string.IsNullOrEmpty(activationCode))
                        {
                            jObject["activation_code"] = new JValue(activationCode);
                        }

                        GDevice.SetSystemInfoJson(jObject);
                        login.Extra = Newtonsoft.Json.JsonConvert.SerializeObject(jObject);
                        MainToolkit.Instance.Request(login, MessageID.SCLoginRet);
                    }
                    break;
            }
        }
    }

    private bool OnInitPlatformErrorOption(int option)
    {
        // Options 1 and 3 retry native initialization; any other option quits the application.
        if (option == 1 || option == 3)
        {
            _doInitPlatform();
        }
        else
        {
            Application.Quit();
        }
        return false;
    }

    /* ===================================================
     *                  CALLBACK FUNCTION
     *                  FOR UNITY SELF
     * ===================================================
     */
    // 设置游戏界面可见性
    private void _SetGUI(string visible)
    {
        /* not used for now*/
    }

    private void _UndealErrorsCallback(string json)
    {
        // Only the bit with value 2 is tested, so a code of 6 also reinitializes while 4 does
        // nothing. A missing or non-object payload leaves CheckInteger false and nothing happens.
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        int code;
        if (CheckInteger(resJson, "code", out code))
        {
            if ((code & 2) != 0)
            {
                // Restart
                _doInitPlatform();
            }
        }
    }

    /* -----------------------------------------------
     *                  HEAD CALLBACK
     * -----------------------------------------------
     */
    private void _DataInited(string json)
    {
        // The data class handle is created only once, and a failure is logged and leaves dataAgent
        // null. The statistics agent is replaced and initialized on every call.
        if (dataAgent == null)
        {
            try
            {
                dataAgent = new AndroidJavaClass("com.elvitix.plugin.SDKdata");
            }
            catch (Exception ex)
            {

                LogHelper.LogError(ex.ToString(), LogManager.ModuleFilter.SDK);
            }

        }
        statistics = new WeltevelAgent();
        statistics.OnInit();
    }

    private void _InitCallback(string json)
    {
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        int code;
        if (CheckInteger(resJson, "code", out code))
        {
            // Code 0 sets channel_ready and any other code clears it, so a later init result
            // overrides an earlier one.
            if (code == 0)
            {
                sdkFlags |= SDKDefines.SDKFlag.channel_ready;
            }
            else
            {
                sdkFlags &= ~SDKDefines.SDKFlag.channel_ready;
            }
            int channelId;
            // A missing channelId leaves -1, which is cast to a Channel as it stands.
            CheckInteger(resJson, "channelId", out channelId);
            channel = (Channel)channelId;
            ConnectChannel = channel;

            // A failure is reported twice: error listeners are notified now, and a message task
            // with OnInitPlatformErrorOption as handler is queued for a later Update.
            if (code != 0)
            {
                callbackToolkit.NotifyEvent((int)CallbackToolkit.CallbackType.error,
                   SDKDefines.SDKEvent.initPlatform, code);
                SDKDefines.ISDKTask task = new SDKDefines.MsgTask(297,
                    OnInitPlatformErrorOption, null);
                AddTask(task);
            }
            else
            {
                callbackToolkit.NotifyEvent((int)CallbackToolkit.CallbackType.init, null);
            }
        }
        // The raw payload is logged even when it carries no code.
        Log("_InitCallback:" + json);
    }

    private void _LogoutCallback(string json)
    {
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        int code;
        // Only a zero code clears login_ok and every identify flag, notifies logout listeners with
        // no sender and restarts the game; other codes are only logged.
        if (CheckInteger(resJson, "code", out code) && code == 0)
        {
            sdkFlags &= ~(
                SDKDefines.SDKFlag.login_ok |
                SDKDefines.SDKFlag.identify |
                SDKDefines.SDKFlag.identify_ok |
                SDKDefines.SDKFlag.identify_failed);
            Callbacks.NotifyEvent((int)CallbackToolkit.CallbackType.logout, null);
            SDKDefines.RestartGameTask.Restart();
        }
        Log("_LogoutCallback:" + json);
    }

    private void _LoginCallback(string json)
    {
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        int code;
        if (CheckInteger(resJson, "code", out code) && code == 0)
        {
            // Clearing identify on a new sign-in means results for an earlier identification are
            // dropped until IdentifyLogin runs again.
            sdkFlags &= ~SDKDefines.SDKFlag.identify;
            sdkFlags |= SDKDefines.SDKFlag.login_ok;

            // The account is updated before the statistics login is queued and AccountName is set,
            // so both see the new UserId.
            userInfo.Update(resJson);
            OnAccountLogin(userInfo);

            PlayerManager.GetInstance().AccountName = userInfo.UserId;
            callbackToolkit.NotifyEvent((int)CallbackToolkit.CallbackType.login, null);
        }
        else if (code != 0)
        {
            // A missing code leaves -1 from CheckInteger, so it also reaches this error branch.
            callbackToolkit.NotifyEvent((int)CallbackToolkit.CallbackType.error, SDKDefines.SDKEvent.login);
        }
        // Only the code is logged here, not the payload.
        Log("_LoginCallback:" + code);
    }

    private void _LoginPopupCallback(string json)
    {
        // A popup login result is handled exactly like a normal login result.
        _LoginCallback(json);
    }

    private void _LoginIdentified(string json)
    {
        // Results that arrive while no identification is in progress are dropped.
        if (!HasAnyFlags(SDKDefines.SDKFlag.identify))
        {
            return;
        }
        // identify_ok is only ever added here; a non-success code just records loginError.
        sdkFlags &= ~SDKDefines.SDKFlag.identify_failed;
        int code;
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        if (CheckInteger(resJson, "code", out code))
        {
            // The raw code is stored as a LoginError and read back through LastLoginError.
            loginError = (SDKDefines.LoginError)code;
            if (loginError == SDKDefines.LoginError.Success)
            {
                sdkFlags |= SDKDefines.SDKFlag.identify_ok;
            }

            // For the INSIDE channel, a successful identification also reports the synced account
            // login to statistics.
            if (ConnectChannel == Channel.INSIDE && HasAnyFlags(SDKDefines.SDKFlag.identify_ok))
            {
                OnAccountLogin(SyncedUser());
            }
        }

        Log("_LoginIdentified:" + json);
    }

    private void _RegistCallback(string json)
    {
        JObject resJson = JsonConvert.DeserializeObject(json) as JObject;
        int code;
        if (CheckInteger(resJson, "code", out code))
        {
            // Any result that carries a code, zero or not, updates the stored account.
            userInfo.Update(resJson);
        }
        Log("_RegistCallback:" + code);
    }

    private void _AutoRegistCallback(string json)
    {
        Log("_AutoRegistCallback:" + json);
    }
    private void _BindCallback(string json)
    {
        Log("_BindCallback:" + json);
    }
    private void _PurchaseCallback(string json)
    {
        Log("_PurchaseCallback:" + json);
    }
    private void _GetServerListCallback(string json)
    {
        Log("_GetServerListCallback:" + json);
    }
    private void _ChangePwdCallback(string json)
    {
        Log("_ChangePwdCallback:" + json);
    }
    private void _GetOrdersCallback(string json)
    {
        Log("_GetOrdersCallback:" + json);
    }
    private void _PayCallback(string json)
    {
        Log("_PayCallback:" + json);
        // The raw result is passed on to OrderManager after logging.
        OrderManager.Instance.PayCallback(json);
    }
    private void _ShareMsgCallback(string json)
    {
        Log("_ShareMsgCallback:" + json);
    }
    // 设置加载网站时控制
    private void _OverrideUrlCallback(string json)
    {
        /* not used for now*/
    }
    // 设置网页加载与完成回调回调函数
    private void _PageStartedCallback(string json)
    {
        /* not used for now*/
    }
    private void _PageFinishedCallback(string json)
    {
        /* not used for now*/
    }
    private void _PageErrorCallback(string json)
    {
        /* not used for now*/
    }
    private void _OpenWebCallback(string json)
    {
        /* not used for now*/
    }
    private void _CloseWebCallback(string json)
    {
        /* not used for now*/
    }


    // Handler
    private void Log(string message)
    {
        LogHelper.Log(message, LogManager.ModuleFilter.SDK);
    }
    private void LogWithColor(string color, string message)
    {
        LogHelper.Log(message, LogManager.ModuleFilter.SDK);
    }
    private void LogJson(string json)
    {
        // A payload with a color field logs only its log field through LogWithColor; otherwise the
        // whole JSON is logged. A payload that is not a JSON object makes this cast throw.
        JObject messageObj = (JObject)JsonConvert.DeserializeObject(json);
        string color = messageObj != null ? messageObj.Value<string>("color") : null;

        if (string.IsNullOrEmpty(color))
        {
            Log(json);
        }
        else
        {
            LogWithColor(color, messageObj.Value<string>("log"));
        }

    }

    public static void ForceQuit()
    {
        // Leaves quitting to the native agent, unlike OnInitPlatformErrorOption, which quits from
        // Unity.
        _androidMethod("_forceQuit");
    }
}
