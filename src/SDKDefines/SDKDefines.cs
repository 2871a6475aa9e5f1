/*
 * Builds the records the SDK layer reports for item, event and task statistics, and defines the
 * small task objects it hands to SDKManager. The record structs are filled by static factories
 * from game objects, and their lower-case properties re-expose those fields. The account and role
 * ids come from SDKManager.SyncedUser() at the moment they are read, not when the record was
 * built. Each task implements ISDKTask through DoTask and IsAlive: the one-shot tasks report dead
 * after their first DoTask, while the restart task stays alive until its shared static instance is
 * cleared. LoginRedirect chooses which window a navigation request actually opens, based on the
 * SDK's state.
 */
using UnityEngine;
using System;

namespace SDKDefines
{
    public struct SDKItemInfo
    {
        public string ItemId;
        public string ItemType;
        public long Amount;
        public string CurrencyType;
        public int Count;
        public string Reason;
        public int Quality;
        public string Extra;
        // Under the names the statistics agent uses; the role and account are the signed-in user's.
        public string itemName { get { return ItemId; } }
        public int num { get { return Count; } }
        public long pastum { get { return Amount; } }
        /// <summary>
        /// Narrows the long Amount to int, so it only matches pastum while Amount fits in int
        /// range.
        /// </summary>
        public int money { get { return (int)Amount; } }
        public string tipsFrom { get { return Reason; } }
        public string tradNo { get { return Extra; } }
        /// <summary>
        /// Each read calls SyncedUser() again, so a record built before a user change reports the
        /// newer user.
        /// </summary>
        public string roleName { get { return SDKManager.SyncedUser().RoleId; } }
        public string openId { get { return SDKManager.SyncedUser().UserId; } }

        public static SDKItemInfo GetUsingItem(BagWindow.UsingItem usingItem)
        {
            SDKItemInfo info;
            info.ItemId = usingItem.Item.Config.Id.ToString();
            info.ItemType = usingItem.Item.Type.ToString();
            // Item consumption carries no currency, so Amount stays zero and CurrencyType stays
            // empty in every factory here.
            info.Amount = 0L;
            info.CurrencyType = string.Empty;
            info.Count = usingItem.Count;
            info.Reason = "常规背包道具消耗";
            info.Quality = usingItem.Item.Config.Quality;
            info.Extra = string.Empty;
            return info;
        }

        public static SDKItemInfo GetGeneralItem(int itemId, int count, string reason)
        {
            SDKItemInfo info;
            info.ItemId = itemId.ToString();
            // The table lookup can return null for an id it does not know.
            ElviTix.TableUtility.ItemBase itemBase = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ItemBase>(itemId);
            // An unknown id still yields a record, with ItemType "none" and Quality 0 from the
            // next fallback.
            info.ItemType = itemBase != null ? ((GameDefines.ItemType)itemBase.Type).ToString() : "none";
            info.Amount = 0L;
            info.CurrencyType = string.Empty;
            info.Count = count;
            info.Reason = reason;
            info.Quality = itemBase != null ? itemBase.Quality : 0;
            info.Extra = string.Empty;
            return info;
        }

        public static SDKItemInfo GetGeneralItem(BagData.Item item, int count, string reason)
        {
            SDKItemInfo info;
            info.ItemId = item.Config.Id.ToString();
            info.ItemType = item.Type.ToString();
            info.Amount = 0L;
            info.CurrencyType = string.Empty;
            info.Count = count;
            info.Reason = reason;
            info.Quality = item.Config.Quality;
            info.Extra = string.Empty;
            return info;
        }
    }

    public struct SDKEventInfo
    {
        public string EventId;
        public string Category;
        public int Value;
        public string Label;
        public string Description;
        // Under the names the statistics agent uses; the account is the signed-in user's.
        public string eventCode { get { return EventId; } }
        public int timeFlag { get { return Value; } }
        public string label { get { return Label; } }
        public string detailInfo { get { return Description; } }
        public string openId { get { return SDKManager.SyncedUser().UserId; } }

        /// <summary>
        /// Returns id unchanged, so every EventId equals the string its factory builds.
        /// </summary>
        static string Identifier(string id)
        {
            return id;
        }

        public static SDKEventInfo ErrorEvent(string action, int errorCode)
        {
            SDKEventInfo info;
            info.EventId = Identifier("error");
            info.Category = "server";
            info.Value = 1;
            // For example, errorCode 404 gives the label "error_404", and the description embeds
            // both the action and the code.
            info.Label = "error_" + errorCode.ToString();
            info.Description = string.Format("服务器在处理\"{0}\"时发生错误(错误码:{1})", action, errorCode);
            return info;
        }

        public static SDKEventInfo HeroJoinEvent(ActorData actor, string reason)
        {
            SDKEventInfo info;
            // A hero with ConfigId 12 gives EventId "new_hero_12", so each hero config has its own
            // event.
            info.EventId = Identifier("new_hero_" + actor.ConfigId);
            info.Category = "hero";
            info.Value = 1;
            info.Label = reason;
            // KV2Json receives alternating key/value entries: "hero" with the actor's name and
            // "reason" with the reason.
            info.Description = "unlock hero:" + Strings.KV2Json(false, new object[] { "hero", actor.Name, "reason", reason });
            return info;
        }

        public static SDKEventInfo EquipEvent(BagData.Item item, UpGradeWindow.ActionType action)
        {
            SDKEventInfo info;
            info.EventId = Identifier(action.ToString());
            info.Category = "equip";
            info.Value = 1;
            info.Label = action.ToString();
            info.Description = action + " of equipment:" + item.Name;
            return info;
        }

        public static SDKEventInfo DrawEvent(com.elvitix.mo.message.DrawType drawType, int count, int cost)
        {
            SDKEventInfo info;
            info.EventId = Identifier("draw_" + drawType);
            info.Category = "draw";
            // Value carries the number of draws rather than a flag of 1 as in the other events.
            info.Value = count;
            info.Label = drawType.ToString();
            info.Description = string.Empty;
            return info;
        }
    }

    public struct SDKTaskInfo
    {
        public string TaskId;
        public string TaskName;
        public int State;
        public string taskName { get { return TaskName; } }
        public int state { get { return State; } }
        public string openId { get { return SDKManager.SyncedUser().UserId; } }

        public static SDKTaskInfo GeneralTask(BaseTask task)
        {
            SDKTaskInfo info;
            info.TaskId = task.Config.Id.ToString();
            info.TaskName = task.Name;
            info.State = 0;
            return info;
        }
    }

    public class RestartGameTask : ISDKTask
    {
        /// <summary>
        /// Set while the game was in the Loading state, so the restart later asks the player to
        /// confirm instead of jumping straight to the Login scene.
        /// </summary>
        bool _pending;
        bool _asked;

        /// <summary>
        /// One shared instance; Restart reuses it while it exists, so repeated requests keep the
        /// earlier _pending and _asked state.
        /// </summary>
        static RestartGameTask _instance;

        RestartGameTask()
        {
        }

        public bool IsAlive()
        {
            // The task stays alive until DoTask or ConfirmClick clears the shared instance.
            return _instance != null;
        }

        public static void Restart()
        {
            if (_instance == null)
                _instance = new RestartGameTask();
            SDKManager.SendMsg("AddDurableTask", _instance);
        }

        public void DoTask()
        {
            if (GGameLogic.State != GGameLogic.GameState.Loading)
            {
                // Already in the Login scene, the task only resets the connection URL, clears
                // window history and returns to WelcomeWindow, without reloading the scene.
                if (Application.loadedLevelName == "Login")
                {
                    if (UModule.Net.NetworkManager.Instance.Connection != null)
                        UModule.Net.NetworkManager.Instance.Connection.ResetUrl(GConfig.ServerUrl);
                    UIStat.OpenedWindows.Clear();
                    UIStat.WindowHistory.Clear();
                    WindowActor.Instance.TryBackToWindow("WelcomeWindow", -1);
                    _instance = null;
                    return;
                }
                if (_pending)
                {
                    // The confirm callback clears the shared instance; until then each DoTask call
                    // runs this branch again, and asks again only while the dialog could not show.
                    if (!_asked)
                    {
                        // Stores ShowMessage's result, so a false return leaves _asked false and
                        // the next DoTask tries again.
                        _asked = MsgCenter.ShowMessage(262, new MsgCenter.MsgResult(ConfirmClick), new string[0]);
                    }
                }
                else
                {
                    GGameGateWay.Interrupted(true);
                    SceneManager.Instance.loadScene("Login", null, false);
                    _instance = null;
                }
            }
            else
            {
                // During loading nothing else happens; the next DoTask after loading takes the
                // confirmation path.
                _pending = true;
            }
        }

        bool ConfirmClick(int button)
        {
            if (Application.loadedLevelName == "Login")
            {
                WindowActor.Instance.TryBackToWindow("WelcomeWindow", -1);
            }
            else
            {
                GGameGateWay.Interrupted(true);
                SceneManager.Instance.loadScene("Login", null, false);
            }
            // Clearing the instance ends the task, and the next Restart call builds a fresh one
            // with both flags false.
            _instance = null;
            return true;
        }
    }

    public class StatisticsTask<T> : ISDKTask
    {
        T mParam;
        SDKCallback<T> mCallback;
        bool mAlive;

        public StatisticsTask(T param, SDKCallback<T> callback)
        {
            mParam = param;
            mCallback = callback;
            mAlive = true;
        }

        public void DoTask()
        {
            mCallback(mParam);
            // The callback runs on the first DoTask only; after that IsAlive reports false.
            mAlive = false;
        }

        public bool IsAlive()
        {
            return mAlive;
        }
    }

    public class MsgTask : ISDKTask
    {
        int _msgId;
        string[] _params;
        MsgCenter.MsgResult _callback;
        bool _alive;

        public MsgTask(int msgId, MsgCenter.MsgResult callback, string[] parameters)
        {
            _msgId = msgId;
            _callback = callback;
            _params = parameters;
            _alive = true;
        }

        public void DoTask()
        {
            if (_params != null)
            {
                // _params holds alternating name and value entries, each pair declared in
                // UIParamsPool before the message opens.
                for (int i = 0; i < _params.Length; i += 2)
                    UIParamsPool.Instance.Declare(_params[i], _params[i + 1]);
            }
            // An empty array is passed because the parameters were already declared above.
            MsgCenter.ShowMessage(_msgId, _callback, new string[0]);
            _alive = false;
        }

        public bool IsAlive()
        {
            return _alive;
        }
    }

    public class GeneralTask : ISDKTask
    {
        bool _alive;
        SDKVoidCallback _callback;

        public GeneralTask(SDKVoidCallback callback)
        {
            _callback = callback;
            _alive = true;
        }

        public void DoTask()
        {
            // A null callback is skipped, but the task is still marked dead.
            if (_callback != null)
                _callback();
            _alive = false;
        }

        public bool IsAlive()
        {
            return _alive;
        }
    }

    public class LoginRedirect : WindowActor.IWindowRedirect
    {
        public LoginRedirect()
        {
        }

        public bool RedirectToWindow(string windowName, WindowActor.JumpType jumpType)
        {
            // Until the SDK is initialized, every request passes through unchanged.
            if (!SDKManager.Initialized)
            {
                WindowActor.Instance.RedirectBy(this, windowName);
                return true;
            }
            if (windowName == "LoginWindow")
            {
                // On the INSIDE channel the game's own login window opens; on other channels the
                // SDK login runs instead and false is returned.
                if (SDKManager.CurrentChannel == com.elvitix.mo.message.Channel.INSIDE)
                {
                    WindowActor.Instance.RedirectBy(this, windowName);
                    return true;
                }
                SDKManager._doLogin();
                return false;
            }
            // An inactive account is sent to InvitationWindow instead of server selection.
            if (windowName == "ServerSelectWindow" && SDKManager.LastLoginError == LoginError.accont_inactive)
            {
                WindowActor.Instance.RedirectBy(this, "InvitationWindow");
                return true;
            }
            WindowActor.Instance.RedirectBy(this, windowName);
            return true;
        }
    }
}
