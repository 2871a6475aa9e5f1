/*
 * Owns the three gang graves and tracks which one is selected, whether a grave fight is running
 * and the time of day at which graves reset. Server replies come in through the Update and result
 * methods. These look a grave up by its 1-based id and pass it the shared CallbackToolkit, so
 * grave changes raise events through one dispatcher. The lazily created singleton registers two
 * daily timed affairs: the first removes the activity tip and a slightly later one pulls grave
 * data from the server again. SyncDatas and its callbacks record loading and errors in UIStat
 * under gravefields keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ElviTix;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

namespace ElviTix.Sociaty
{
    public class GraveManager
    {
        /// <summary>
        /// 0-based index into grave_fields; it defaults to 0, so selected is the first grave until
        /// SelectGrave runs.
        /// </summary>
        int selectedIndex;

        GraveField[] grave_fields;

        /// <summary>
        /// Seconds after the day's start, as MoDateUtil.TheDayBegin gives it, at which graves
        /// reset; set once in OnInit.
        /// </summary>
        float startSeconds;

        static GraveManager _instance;

        bool isFighters;
        public bool isFghting { get { return isFighters; } private set { isFighters = value; } }

        /// <summary>
        /// Shared toolkit handed to every grave update, so all grave events go through one
        /// dispatcher.
        /// </summary>
        CallbackToolkit callback;

        private GraveManager()
        {
            OnInit();
        }

        public CallbackToolkit cache_exec { get { return callback; } private set { callback = value; } }

        /// <summary>
        /// 刷新时间
        /// </summary>
        public float ResetSeconds { get { return startSeconds; } }

        // The manager's values under the names callers use.
        public CallbackToolkit Event { get { return callback; } }
        public CallbackToolkit EventDispatcher { get { return callback; } }
        public CallbackToolkit eventCenter { get { return callback; } }
        public float GRAVE_ROUND_BEGIN { get { return startSeconds; } }
        public float graveAppearTime { get { return startSeconds; } }
        public float m_StartSecondOfToday { get { return startSeconds; } }
        public float resetSeconds { get { return startSeconds; } }
        public float resetCD { get { return RemainSecondsDay; } }
        public float graveDayCounter { get { return RemainSecondsDay; } }
        public bool isClose { get { return inDetectRange; } }
        public bool isWaitResetTime { get { return inDetectRange; } }
        public GraveField grave { get { return selected; } }
        public GraveField selfGraveField { get { return selected; } }
        public GraveField _data { get { return selected; } }
        /// <summary>
        /// The schedule row of an activity, keyed by the activity type.
        /// </summary>
        public DungeonSchedule getActivityByType(ActivityType type)
        {
            return TableManager.GetInstance().GetData<DungeonSchedule>((int)type);
        }
        public GraveField CurBossInfo { get { return selected; } }
        // The fight button stays off while the graves wait for their reset.
        public bool _firstEnter { get { return isWaitResetTime; } }

        /// <summary>
        /// 系统时间基础上 按天刷新的余量
        /// </summary>
        public float RemainSecondsDay
        {
            get
            {
                // Seconds left until the next reset. Once today's reset has passed, a day is taken
                // off the elapsed time so the answer points at tomorrow. Example with startSeconds
                // 18000: at 10000 s it gives 8000; at 20000 s twl becomes -66400 and the result
                // 84400. The value stays in [0, 86400).
                DateTime today = MoDateUtil.today;
                float twl = (float)(today - MoDateUtil.TheDayBegin(today, 0)).TotalSeconds;
                if (twl > startSeconds)
                    twl -= 24 * 3600;
                return startSeconds - twl;
            }
        }

        public bool inDetectRange
        {
            get
            {
                // True in the ten minutes before today's reset time, as IsTimeInRange bounds it;
                // the waiting aliases above read this.
                DateTime today = MoDateUtil.today;
                DateTime rst = MoDateUtil.TheDayBegin(today, 0).AddSeconds(startSeconds);
                DateTime edt = rst.AddMinutes(-10);
                return MoDateUtil.IsTimeInRange(today, edt, rst);
            }   
        }

        public GraveField GetGrave(int index)
        {
            // Ids are 1-based: 1..Length map to grave_fields[id-1], while 0, negatives and larger
            // ids give null.
            if(index <= grave_fields.Length && index > 0)
                return grave_fields[index-1];
            return null;
        }

        void OnInit()
        {
            // Grave i gets table uid i+1, matching the 1-based ids GetGrave takes, plus the i-th
            // page resource; resIDList must be at least as long as grave_fields.
            grave_fields = new GraveField[3];
            int[] resIDList = new int[]{20075,20039,20036};
            for(int i=0;i<grave_fields.Length;++i)
            {
                grave_fields[i] = new GraveField(i+1);
                grave_fields[i].PreBossResID = resIDList[i];
            }
            // RemainSecondsDay and inDetectRange both measure from this value: the constant times
            // 60 plus 300 seconds.
            startSeconds = MainToolkit.ConstInteger(87) * 60 + 300;
            cache_exec = new CallbackToolkit();
        }

        public bool SelectGrave(int index,bool force)
        {
            // A running fight locks the selection unless force is set; out-of-range ids return
            // false and keep the old choice.
            if (isFghting && !force)
                return false;
            if(index <= grave_fields.Length && index > 0)
            {
                selectedIndex = index-1;
                return true;
            }
            return false;
        }

        public GraveField selected
        {
            get
            {
                return grave_fields[selectedIndex];
            }
        }
        
        /// <summary>
        /// Every fight of the hero choice starts here; a grave's (the hero choice's grave type) is
        /// fought in the selected grave's copy, entered as a grave's (196610, as its summary reads it).
        /// </summary>
        public bool StartFight()
        {
            // Non-grave sub-games pass straight through; both paths return true. For a grave
            // fight, the flag set here is the one SelectGrave checks and UpdateFightResult clears,
            // and the copy id comes from the selected grave, so the grave must be selected before
            // this call.
            if (GGameLogic.currentSubGameType != (int)GameType.GAME_TYPE_GRAVE)
                return true;
            isFghting = true;
            GGameLogic.curGameState = 196610;
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)selected.processGrave.mapId;
            return true;
        }

        /// <summary>
        /// The grave's fight is left: the next fight is no grave's.
        /// </summary>
        public void UpdateFightResult(bool ok, SCLeaveGrave res)
        {
            // The fight flag, sub-game type and game state are reset before res.ret is checked, so
            // even a failed leave ends the grave fight locally. On success the first killer is
            // updated (event bit 4), and a win moves the own state to 1, raising cache event 8 if
            // it changed.
            isFghting = false;
            GGameLogic.currentSubGameType = (int)GameType.GAME_TYPE_SINGLE;
            GGameLogic.curGameState = 0;
            if (res.ret != 0)
                return;
            selected.UpdateFirstKiller(res.firstDead, cache_exec);
            if(ok)
                selected.UpdateMyState(1, cache_exec);                
        }

        public void UpdateGetRewardResult(SCGetGraveReward res)
        {
            if(res != null && res.ret == 0)
            {
                // res.uid is used as the 1-based grave id; a successful claim moves that grave's
                // own state to 2.
                GraveField gf = GetGrave(res.uid);
                if(gf != null)
                    gf.UpdateMyState(2,cache_exec);
            }
        }

        public void Update(GBossInfo bi)
        {
            if (bi == null)
                return;
            GraveField gf = GetGrave(bi.id);
            gf.Update(bi, cache_exec);
        }

        public void UpdateMyState(int uid, int state)
        {
            GraveField gf = GetGrave(uid);
            if (gf != null)
                gf.UpdateMyState(state, cache_exec);
        }

        public void Update(IList<GBossInfo> bis, bool notify)
        {
            if (bis == null)
                return;
            for (int i = 0; i < bis.Count; ++i)
            {
                GBossInfo bi = bis[i];
                GraveField gf = GetGrave(bi.id);
                // With notify false the grave gets null and updates without raising events.
                gf.Update(bi, notify ? cache_exec : null);
            }
        }

        public void SyncDatas()
        {
            // The previous error is cleared before the request; the reply goes to OnSyncGraveData.
            UIStat.TheOne.RemoveValueByName("gravefields.error");
            CSGetGraveInfo cSGetGraveInfo = PacketDistributed.CreatePacket(MessageID.CSGetGraveInfo) as CSGetGraveInfo;
            SociatyManager.TheOne.SendMessage(cSGetGraveInfo, MessageID.SCGetGraveInfo, OnSyncGraveData);
        }

        private void OnSyncGraveData(int result, object package)
        {
            if(result == 0)
            {                
                // On success the three grave boss player attributes are synced next, and event 15
                // is raised right after starting that sync. The loaded flag is set only when
                // OnSyncGraveAtt succeeds.
                HeroToolkit.SyncPlayerAtt(OnSyncGraveAtt,PlayerAttType.player_grave_boss1,PlayerAttType.player_grave_boss2,
                    PlayerAttType.player_grave_boss3);
                cache_exec.NotifyEvent(15, null);
            }
            else
            {
                UIStat.TheOne.SetValue<int>("gravefields.error", result);
            }
        }

        private void OnSyncGraveAtt(int res, object pkg)
        {
            if (res == 0)
            {
                UIStat.TheOne.SetValue<bool>("gravefields.loaded", true);
                UIStat.TheOne.RemoveValueByName("gravefields.error");
            }
            else
            {
                UIStat.TheOne.SetValue<int>("gravefields.error", res);
            }
        }

        public static GraveManager Instance { get { return instance; } }
        public static GraveManager self { get { return instance; } }
        public static GraveManager GetInstance() { return instance; }

        public static GraveManager instance
        {
            get
            {
                // First access builds the manager and registers both daily affairs against that
                // instance. Destroy unregisters them and clears the field, so the next access
                // registers them again for a new instance.
                if(_instance == null)
                {
                    _instance = new GraveManager();
                    float __dt = 5f / 60f;
                    // StartReset runs at the constant divided by 60 and DailyReset 5/60 later, so
                    // the tip is removed before the data is pulled again.
                    float stime = MainToolkit.ConstInteger(87) / 60f;
                    TimeManager.Instance.RegistAffairs("GraveManager.StartReset", _instance.StartDailyReset,
                        TimeCycle.day, stime, true);
                    TimeManager.Instance.RegistAffairs("GraveManager.DailyReset", _instance.OnDailyReset,
                        TimeCycle.day, stime + __dt, true);
                }
                return _instance;
            }
        }

        public static void Destroy()
        {
            if (_instance != null)
            {
                TimeManager.Instance.UnRegistAffairs("GraveManager.StartReset");
                TimeManager.Instance.UnRegistAffairs("GraveManager.DailyReset");
            }
            _instance = null;
        }

        //主动拉取最新信息
        void OnDailyReset()
        {
            SyncDatas();
        }

        void StartDailyReset()
        {
            // Removes the tip keyed Sociaty.Activity.FB when the reset starts.
            TipView.TipManager.RemoveTip("Sociaty.Activity.FB");
        }

    }
}
