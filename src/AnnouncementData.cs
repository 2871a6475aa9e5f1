/*
 * Turns server announcements and activity openings into timed actions, then sends their text
 * either into a local message queue or into chat. Notices arrive through either addNotice
 * overload: as a JSON string (also built by onActivityStateChanged once listenActivity has
 * registered it) or as a NoticeInfo. Each overload builds an AnnouncementAction subclass and
 * appends it to mActions. update must be called regularly; on each call every action's run checks
 * its own interval and time window, then calls pushNotify. Actions that are finished put
 * themselves in mForDelete, and update removes them after the loop. popNotice drains the queue
 * that pushNotify fills for display type 0.
 */
using System.Collections.Generic;
using com.game.module.fight;
using com.game.module.fight.vo;
using com.game.vo;
using Newtonsoft.Json.Linq;
using com.game;
using com.game.module.effect;
using com.game.module.core;
using UnityEngine;
using System;
using com.game.manager;
using Newtonsoft.Json;
using com.game.module.test;
using ElviTix.TableUtility;
using com.game.Public.Message;
using com.game.Public.AssetBundleUnity;

using com.elvitix.mo;

/// <summary>
/// Owns the announcement actions and the pending-message queue, and raises kDataChanged when text
/// is queued.
/// </summary>
public class AnnouncementData : IData
{
    /// <summary>
    /// Value of the JSON "type" field that addNotice(string) maps to AnnouncementAction1;
    /// onActivityStateChanged writes it.
    /// </summary>
    public const int kTypeUnFriendAttack = 1;
    /// <summary>
    /// Live actions. update runs them in order, and getActions searches them by id.
    /// </summary>
    List<AnnouncementAction> mActions = new List<AnnouncementAction>();
    /// <summary>
    /// FIFO queue of texts for display type 0. pushNotify appends to it, popNotice takes from the
    /// front, and the actions read its size through msgCount to slow themselves down.
    /// </summary>
    List<string> mMessages = new List<string>();
    /// <summary>
    /// Actions marked finished during the current update pass. They are only removed from mActions
    /// after the run loop, so the indexed loop never changes the list it is walking.
    /// </summary>
    List<AnnouncementAction> mForDelete = new List<AnnouncementAction>();

    /// <summary>
    /// Returns the first action whose id equals the argument, or null when there is none. Case 7 of
    /// addNotice(NoticeInfo) uses it to avoid adding a duplicate.
    /// </summary>
    private AnnouncementAction getActions(string id)
    {
        string id3=id;
        return mActions.Find((a)=> { return a.id == id3; });
    }
    public AnnouncementData()
    {

    }
    public override void init()
    {
    }

    /// <summary>
    /// Number of queued texts. AnnouncementAction1 uses it to hold back while two or more are
    /// waiting, and the other actions use it to stretch their interval.
    /// </summary>
    public int msgCount
    {
        get { return mMessages.Count; }
    }
    /// <summary>
    /// Number of live actions. AnnouncementAction1 uses it to space out its repeats.
    /// </summary>
    public int actCount
    {
        get { return mActions.Count; }
    }
    /// <summary>
    /// Empties all three lists, so any repeating announcements stop and queued texts are dropped.
    /// </summary>
    public void clear()
    {
        mActions.Clear();
        mMessages.Clear();
        mForDelete.Clear();
        
    }

    /// <summary>
    /// Registers onActivityStateChanged with ActivityManager. Activity-driven notices only appear
    /// after this has been called.
    /// </summary>
    public void listenActivity()
    {
        ActivityManager.GetInstance().AddActivityListener(onActivityStateChanged);
    }
    /// <summary>
    /// Only an activity moving to opened produces a notice. The action created for it later removes
    /// itself once the activity is no longer opened.
    /// </summary>
    public void onActivityStateChanged(ActivityObject activity)
    {
        if (activity.mStatement == ActivityStatement.opened) {
            // Builds a JSON string with single quotes, which Json.NET accepts by default. For
            // activity 12 the string is {'type':1,'activity':12}, and addNotice turns it into an
            // AnnouncementAction1.
            addNotice("{'type':" + kTypeUnFriendAttack + ",'activity':" + activity.mActivityId + "}");
        }
    }
    /// <summary>
    /// Per-frame driver. It reads the real time once, runs every action with that time, then
    /// removes the finished ones.
    /// </summary>
    public override void update()
    {
        float t = Time.realtimeSinceStartup;
        // The count is captured before the loop. pushNotify does not add actions, so the list does
        // not grow during the pass.
        for (int i=0,l= mActions.Count; i< l; i++)
        {
            mActions[i].run(t);
        }
        // Remove takes out the first matching instance. Because mForDelete is cleared straight
        // after, each finished action is removed only once.
        for (int i = 0, l = mForDelete.Count; i < l; i++)
        {
            mActions.Remove(mForDelete[i]);
        }
        mForDelete.Clear();
    }
    /// <summary>
    /// Returns the oldest queued text and removes it, or returns null when the queue is empty.
    /// </summary>
    public string popNotice()
    {
        if (mMessages.Count < 1) return null;
        string ret = mMessages[0];
        mMessages.RemoveAt(0);
        return ret;
    }
    /// <summary>
    /// Parses a JSON notice and appends the matching action. A config that is absent or unusable,
    /// or a date that cannot be parsed, returns quietly without adding anything. Any exception is
    /// logged instead of being thrown: for example a string that is not a JSON object, a missing
    /// key, or a value that is not a number.
    /// </summary>
    public void addNotice(string b)
    {
        try
        {
            var jo = JsonConvert.DeserializeObject(b) as JObject;
            int tp = jo["type"].ToObject<int>();
            switch (tp)
            {
                // Activity notice. It is dropped when the activity has no config row or its notice
                // field is 0. mType 0 sends its text to the local queue instead of chat.
                case kTypeUnFriendAttack:
                    {
                        var act = new AnnouncementAction1();
                        act.mActivityId = jo["activity"].ToObject<int>();
                        var activityCfg = TableManager.GetInstance().GetData<ActivityCfg>(act.mActivityId);
                        if (activityCfg == null) return;
                        if (activityCfg.notice == 0) return;
                        act.mType = 0;
                        act.message = GHelper.id2Str(activityCfg.notice);
                        mActions.Add(act);
                    }
                    break;
                // Windowed notice with begin and end dates. The optional "display" field picks the
                // pushNotify target; without it, mType stays at its default of 0.
                case 2:
                    {
                        var act = new AnnouncementAction2();
                        if (!DateTime.TryParse(jo["begin"].ToString(), out act.mOpenTime)) return;
                        if (!DateTime.TryParse(jo["end"].ToString(), out act.mEndTime)) return;
                        if (jo.Property("display") != null)
                            act.mType =jo["display"].ToObject<int>();
                        act.message = jo["msg"].ToString();
                        mActions.Add(act);
                    }
                    break;
                // Countdown notice. Its fixed text is given the remaining minutes when it runs,
                // and mType 1 sends it to arena chat.
                case 3:
                    {
                        var act = new AnnouncementAction3();
                        DateTime endTime = new DateTime();
                        if (!DateTime.TryParse(jo["end"].ToString(), out endTime)) return;
                        // The local end time is converted by localTick2Remote and scaled by 10000.
                        // The result is what AnnouncementAction3 compares against
                        // mTime.serverTimeTick.
                        act.mEndTime = GHelper.localTick2Remote(endTime.Ticks) * 10000L;
                        act.mType = 1;
                        act.message = GHelper.id2Str(350002);
                        mActions.Add(act);
                    }
                    break;
                // Repeating notice that ends at a server-tick deadline. It uses the same end
                // conversion as case 3, but its text comes from "msg".
                case 4:
                    {
                        var act = new AnnouncementAction4();
                        DateTime endTime = new DateTime();
                        if (!DateTime.TryParse(jo["end"].ToString(), out endTime)) return;
                        act.mEndTime = GHelper.localTick2Remote(endTime.Ticks) * 10000L;
                        if (jo.Property("display") != null)
                            act.mType = jo["display"].ToObject<int>();
                        act.message = jo["msg"].ToString();
                        mActions.Add(act);
                    }
                    break;
            }
        }
        catch (System.Exception e)
        {
            LogManager.GetInstance().LogException("notice format is error", e, LogManager.ModuleFilter.Chat);
        }
    }
    /// <summary>
    /// Builds an action from a structured server notice. Its noticeType picks the action class,
    /// showType becomes mType, and vip is copied. Content 0's parameters hold the text and dates in
    /// positions fixed for each type. A date that cannot be parsed returns without adding anything.
    /// An unknown noticeType is ignored.
    /// </summary>
    public void addNotice(com.elvitix.mo.message.NoticeInfo b)
    {
        switch (b.noticeType)
        {
            // Parameter 0 is the text, parameter 1 is the open date and parameter 2 is the end
            // date.
            case 2:
                var rc = b.GetContent(0);
                var id1 = rc.GetParams(0);
                var id2 = rc.GetParams(1);
                var id3 = rc.GetParams(2);
                var act = new AnnouncementAction2();
                if (!DateTime.TryParse(id2, out act.mOpenTime)) return;
                if (!DateTime.TryParse(id3, out act.mEndTime)) return;
                act.mType = b.showType;
                act.message = id1;
                act.mVip = b.vip;
                mActions.Add(act);
                break;
            // Only parameter 0, the end date, is read here. The text is fixed and gets the
            // remaining minutes later.
            case 3:
                var rc3 = b.GetContent(0);
                var id5 = rc3.GetParams(0);
                var act3 = new AnnouncementAction3();
                DateTime endTime3 = new DateTime();
                if (!DateTime.TryParse(id5, out endTime3)) return;
                act3.mEndTime = GHelper.localTick2Remote(endTime3.Ticks) * 10000L;
                act3.mType = b.showType;
                act3.message = GHelper.id2Str(350002);
                act3.mVip = b.vip;
                mActions.Add(act3);
                break;
            // Parameter 0 is the text and parameter 1 is the end date, the reverse of the order
            // used in case 2.
            case 4:
                var rc4 = b.GetContent(0);
                var id6 = rc4.GetParams(1);
                var act4 = new AnnouncementAction4();
                DateTime endTime4 = new DateTime();
                if (!DateTime.TryParse(id6, out endTime4)) return;
                act4.mEndTime = GHelper.localTick2Remote(endTime4.Ticks) * 10000L;
                act4.mType = b.showType;
                act4.message = rc4.GetParams(0);
                act4.mVip = b.vip;
                mActions.Add(act4);
                break;
            // Each content block becomes one Item. The items are joined into a single message that
            // is sent once.
            case 5:
                {
                    var act5 = new AnnouncementAction5();
                    act5.mType = b.showType;
                    act5.mVip = b.vip;
                    for (int i=0,l= b.contentCount; i < l; i++)
                    {
                        act5.items.Add(new AnnouncementAction5.Item(b.GetContent(i)));
                    }
                    mActions.Add(act5);
                }
                break;
            // One-shot text from parameter 0. AnnouncementAction6 sends it on the next update and
            // then removes itself.
            case 6:
                {
                    var rc6 = b.GetContent(0);
                    var act6 = new AnnouncementAction6();
                    act6.mType = b.showType;
                    act6.message = rc6.GetParams(0);
                    act6.mVip = b.vip;
                    mActions.Add(act6);
                    break;
                }
            // Parameters hold text, begin, end, interval in seconds and a unique id. A notice
            // whose id is already live is ignored, so the server can resend it without doubling
            // it.
            case 7:
                {
                    var rc7 = b.GetContent(0);
                    var ac = getActions(rc7.GetParams(4));
                    if (ac != null)//已有一个实例在
                    {
                        return;
                    }
                    var id1_7 = rc7.GetParams(0);
                    var id2_7 = rc7.GetParams(1);
                    var id3_7 = rc7.GetParams(2);
                    // int.Parse is not guarded here. A non-numeric interval throws out of this
                    // method.
                    var id4_7 = int.Parse(rc7.GetParams(3));
                    // The interval is clamped to the range 60 to 86400 across this line and the
                    // mTimeOut assignment. For example, 30 becomes 60, 100000 becomes 86400, and
                    // 300 stays 300.
                    id4_7 = id4_7 <= 86400 ? id4_7 : 86400;
                    var act7 = new AnnouncementAction7();
                    act7.id = rc7.GetParams(4);
                    if (!DateTime.TryParse(id2_7, out act7.begin)) return;
                    if (!DateTime.TryParse(id3_7, out act7.end)) return;
                    act7.mTimeOut = id4_7 >= 60 ? id4_7 : 60;
                    act7.mType = b.showType;
                    act7.message = id1_7;
                    act7.mVip = b.vip;
                    mActions.Add(act7);
                }
                break;
        }
    }

    /// <summary>
    /// Sends a text to its display target. Type 0 appends to mMessages and raises kDataChanged.
    /// Type 1 goes to arena chat with the given object id and vip string. Type 2 goes to system
    /// chat. Type 3 goes to the Socity channel with no vip. Any other type drops the text. Only
    /// AnnouncementAction5 passes o and v.
    /// </summary>
    private void pushNotify(int type,string msg,int o=0,string v=null)
    {
        ChatData.Message cm = null;
        switch (type)
        {
            case 0:
                mMessages.Add(msg);
                notify(kDataChanged, null);
                break;
            case 1:
                cm = new ChatData.Message();
                cm.vipId = v;
                cm.objId = o;
                cm.chatType = ChatData.ChatType.Arena;
                cm.theBody = ChatData.makeSimpleMessage(msg);
                DataManager.getInstance().mChatData.addMessage(cm,true);
                break;
            case 2:
                cm = new ChatData.Message();
                cm.chatType = ChatData.ChatType.System;
                cm.theBody = ChatData.makeSimpleMessage(msg);
                DataManager.getInstance().mChatData.addMessage(cm, true);
                break;
            case 3:
                cm = new ChatData.Message();
                cm.chatType = ChatData.ChatType.Socity;
                cm.theBody = ChatData.makeSimpleMessage(msg);
                cm.vipId = null;
                DataManager.getInstance().mChatData.addMessage(cm, true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Base for all actions. lastOutTime and nextTimeOut both start at 0, so an action's first
    /// timed check passes on its first update. run receives Time.realtimeSinceStartup in seconds.
    /// </summary>
    abstract class AnnouncementAction
    {
        /// <summary>
        /// Key used by getActions. Only AnnouncementAction7 sets it.
        /// </summary>
        public string id;
        /// <summary>
        /// Minimum number of seconds between sends. Each subclass recomputes it after sending.
        /// </summary>
        protected int nextTimeOut;
        public int mVip;
        public int mType;
        public string message;
        public float lastOutTime;
        public abstract void run(float curtime);
    }

    /// <summary>
    /// Repeats an activity notice for as long as the activity stays opened.
    /// </summary>
    class AnnouncementAction1:AnnouncementAction
    {
        public int mActivityId;
        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            var a = ActivityManager.GetInstance().FindActivity(mActivityId);
            // When the activity is no longer opened, the action marks itself for removal instead
            // of sending.
            if (a.mStatement != ActivityStatement.opened)
            {
                DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
                return;
            }
            // With two or more texts already queued it skips without updating lastOutTime, so it
            // tries again on the next update.
            if (DataManager.getInstance().mAnnouncementData.msgCount > 1) return;
            DataManager.getInstance().mAnnouncementData.pushNotify(mType,message);

            lastOutTime = curtime;
            // The gap grows with the number of live actions. For example, with 3 actions it
            // becomes 60 + 180 = 240 seconds.
            nextTimeOut = 60 + 60 * DataManager.getInstance().mAnnouncementData.actCount;
        }
    }
    /// <summary>
    /// Repeats a message while the current date is between mOpenTime and mEndTime and the time of
    /// day is inside their daily window.
    /// </summary>
    class AnnouncementAction2 : AnnouncementAction
    {
        public DateTime mOpenTime;
        public DateTime mEndTime;
        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            var t = DataManager.getInstance().mTime.mCurDateTime;
            if (t < mOpenTime) return;
            if (t > mEndTime) 
            {
                DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
                return;
            }
            // The time-of-day checks compare seconds since midnight. With an open time of 10:00:00
            // and an end time of 22:00:00, it only sends when the clock is between 36000 and 79200
            // seconds.
            if (t.Hour * 3600 + t.Minute * 60 + t.Second < mOpenTime.Hour * 3600 + mOpenTime.Minute * 60 + mOpenTime.Second) return;
            if (t.Hour * 3600 + t.Minute * 60 + t.Second > mEndTime.Hour * 3600 + mEndTime.Minute * 60 + mEndTime.Second) return;
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, message);
            lastOutTime = curtime;
            // Integer arithmetic: 60 * msgCount is divided by 5. With 7 queued texts this gives 60
            // + 84 = 144 seconds.
            nextTimeOut = 60 + 60 * DataManager.getInstance().mAnnouncementData.msgCount / 5;
        }
    }
    /// <summary>
    /// Repeats a countdown until the server tick passes mEndTime, then removes itself.
    /// </summary>
    class AnnouncementAction3 : AnnouncementAction
    {
        public long mEndTime;
        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            long t = DataManager.getInstance().mTime.serverTimeTick;
            if (t > mEndTime) 
            {
                DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
                return;
            }
            // The remaining ticks are converted with tick2minute and put into the {0} slot of the
            // message.
            long time = GHelper.tick2minute(mEndTime - DataManager.getInstance().mTime.serverTimeTick);
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, string.Format(message, time));
            lastOutTime = curtime;
            nextTimeOut = 60 + 60 * DataManager.getInstance().mAnnouncementData.msgCount / 5;
        }
    }
    /// <summary>
    /// Like AnnouncementAction3, but it sends message unchanged and does not insert a countdown.
    /// </summary>
    class AnnouncementAction4 : AnnouncementAction
    {
        public long mEndTime;
        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            long t = DataManager.getInstance().mTime.serverTimeTick;
            if (t > mEndTime) 
            {
                DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
                return;
            }
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, message);
            lastOutTime = curtime;
            nextTimeOut = 60 + 60 * DataManager.getInstance().mAnnouncementData.msgCount / 5;
        }
    }
    /// <summary>
    /// Sends once on its first update and marks itself for removal in the same call, ignoring the
    /// interval fields.
    /// </summary>
    class AnnouncementAction6 : AnnouncementAction
    {
        public override void run(float curtime)
        {
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, message);
            DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
        }
    }
    /// <summary>
    /// Repeats between begin and end at a server-chosen interval (mTimeOut, 60 to 86400 seconds),
    /// stretched by queue size.
    /// </summary>
    class AnnouncementAction7 : AnnouncementAction
    {
        public DateTime begin;
        public DateTime end;
        public int mTimeOut;

        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            var t = DataManager.getInstance().mTime.mCurDateTime;
            if (t < begin) return;
            if (t > end) 
            {
                DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
                return;
            }
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, message);
            lastOutTime = curtime;
            // Same queue-based stretch as the other actions, but on top of mTimeOut instead of 60.
            // For example, with mTimeOut 300 and 10 queued texts this gives 300 + 120 = 420
            // seconds.
            nextTimeOut = mTimeOut + 60 * DataManager.getInstance().mAnnouncementData.msgCount / 5;
        }
    }

    /// <summary>
    /// Event code passed to notify whenever pushNotify queues a text for display type 0.
    /// </summary>
    public const int kDataChanged = 1;

    /// <summary>
    /// Joins several content items into one message and sends it once. nextTimeOut is never raised,
    /// so it sends on its first update.
    /// </summary>
    class AnnouncementAction5 : AnnouncementAction
    {
        public List<Item> items = new List<Item>();
        public override void run(float curtime)
        {
            if (curtime - lastOutTime < nextTimeOut) return;
            message = string.Empty;
            // It is marked for removal before sending, so update removes it after this one send.
            DataManager.getInstance().mAnnouncementData.mForDelete.Add(this);
            // Items are separated by three spaces, with nothing after the last one. For example,
            // items A and B give "A   B".
            for (int i = 0, l = items.Count; i < l; i++)
            {
                if (i == l - 1)
                {
                    message += items[i].mString;
                }
                else
                {
                    message += items[i].mString + "   ";
                }
            }
            // The object id and vip string are only passed on when there is exactly one item. With
            // several items, pushNotify gets 0 and null.
            int v = items.Count == 1 ? items[0].mObjId : 0;
            string s = items.Count == 1 ? items[0].mVip : null;
            DataManager.getInstance().mAnnouncementData.pushNotify(mType, message, v, s);
        }
        /// <summary>
        /// Formats one notice content into mString. Its noticeId both selects a handler and,
        /// through id2Str(type), gives the format string. An id with no case leaves mString empty,
        /// and mObjId and mVip keep their defaults.
        /// </summary>
        public class Item
        {
            public int mObjId;
            public string mVip;
            public string mString = string.Empty;
            /// <summary>
            /// The content's noticeId. Handlers use it to look up their format text.
            /// </summary>
            int type;
            /// <summary>
            /// Static map from source keyword to a handler index. getWayName builds it on first
            /// use, and all Items share it.
            /// </summary>
            static Dictionary<string, int> hash;
            public Item(com.elvitix.mo.message.NoticeContent b)
            {
                type = b.noticeId;
                switch (type)
                {
                    case 120094:
                        makeParam120094(b);
                        break;
                    case 120095:
                        makeParam120095(b);
                        break;
                    case 120103:
                    // These five ids share one handler because their parameter layout is the same.
                    case 120104:
                    case 120105:
                    case 120106:
                    case 120107:
                        makeParamTongTianTa(b);
                        break;
                    case 120109:
                        makeParam120109(b);
                        break;
                    case 120111:
                        makeParam120111(b);
                        break;
                    case 120112:
                        makeParam120112(b);
                        break;
                    case 120113:
                        makeParam120113(b);
                        break;
                    case 120114:
                        makeParam120114(b);
                        break;
                    case 120115:
                        makeParam120115(b);
                        break;
                    case 120116:
                        makeParam120116(b);
                        break;
                    case 120117:
                        makeParam120117(b);
                        break;
                    case 120118:
                        makeParam120118(b);
                        break;
                    case 120059:
                        makeParam120059(b);
                        break;
                    case 120060:
                        makeParam120060(b);
                        break;
                    case 120061:
                        makeParam120061(b);
                        break;
                    case 120062:
                        makeParam120062(b);
                        break;
                    case 120063:
                        makeParam120063(b);
                        break;
                    case 120064:
                        makeParam120064(b);
                        break;

                    case 120066:
                        makeParam120066(b);
                        break;
                    case 120077:
                        makeParam120077(b);
                        break;
                    case 120078:
                        makeParam120078(b);
                        break;
                    case 120079:
                        makeParam120079(b);
                        break;
                    case 120080:
                        makeParam120080(b);
                        break;
                    case 120081:
                        makeParam120081(b);
                        break;
                    case 120082:
                        makeParam120082(b);
                        break;
                    case 240477:
                    case 240478:
                    case 240479:
                        makeParam240477(b);
                        break;
                    case 240541:
                        makeParam240541(b);
                        break;
                    case 120621:
                        makeParam120621(b);
                        break;
                    case 120622:
                    case 120623:
                        makeParam120622(b);
                        break;
                    case 120624:
                    case 120625:
                    case 120626:
                    case 120627:
                        makeParam120624(b);
                        break;
                    case 120628:
                        makeParam120628(b);
                        break;

                }
            }
            /// <summary>
            /// Turns "keyword,id" into a source name. For example, "shop,5" gives keyword shop and
            /// id 5, while "draw" gives keyword draw and id 0. An unknown keyword returns an empty
            /// string. A non-numeric id after the comma throws.
            /// </summary>
            string getWayName(string d)
            {
                int s = d.IndexOf(',');
                string name = string.Empty;
                string way = s >= 0 ? d.Remove(s) : d;
                int id = s >= 0 ? int.Parse(d.Substring(s + 1)) : 0;
                if (hash == null)
                {
                    hash = new Dictionary<string, int>(5);
                    hash.Add("fbid", 0);
                    hash.Add("compound", 1);
                    hash.Add("draw", 2);
                    hash.Add("gift", 3);
                    hash.Add("shop", 4);
                }
                int v;
                if (hash.TryGetValue(way,out v))
                {
                    switch (v)
                    {
                        case 0:
                            // Dungeon source. The group and group_num fields choose a prefix text,
                            // which is joined with "-" to the norma text. A group outside 1 to 3
                            // leaves the prefix empty.
                            var data = ElviTix.TableUtility.TableManager.GetInstance().GetData<DungeonSchedule>(id);
                            var act = string.Empty;
                            switch (data.group)
                            {
                                case 1:
                                    act = data.group_num >= 200 ? GHelper.id2Str(240130) : GHelper.id2Str(240125);
                                    break;
                                case 2:
                                    act = data.group_num >= 200 ? GHelper.id2Str(240048) : GHelper.id2Str(240126);
                                    break;
                                case 3:
                                    act = GHelper.id2Str(240049);
                                    break;
                            }
                            name = act + "-" + GHelper.id2Str(data.norma);
                            break;
                        case 1:
                            name = GHelper.id2Str(240019);
                            break;
                        case 2:
                            name = GHelper.id2Str(240075);
                            break;
                        case 3:
                            name = GHelper.id2Str(30901);
                            break;
                        case 4:
                            var shopCfg = TableManager.GetInstance().GetData<ShopBase>(id);
                            // If there is no shop row, the literal "shop" is used instead of a
                            // name.
                            name = (shopCfg != null) ? GHelper.id2Str(shopCfg.shop) : "shop";
                            break;
                        default:
                            break;
                    }
                }
                return name;
            }

            /// <summary>
            /// Parameter 0 goes into mVip, parameter 1 is a source for getWayName, and parameter 2
            /// is a HeroBase id. These fill format slots 0 to 2.
            /// </summary>
            void makeParam120059(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                string way = getWayName(b.GetParams(1));
                int id = int.Parse(b.GetParams(2));
                var cfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<HeroBase>(id);
                string heroname = GHelper.id2Str(cfg.name_num);
                mString = string.Format(GHelper.id2Str(type), mVip, way, heroname);
            }
            void makeParam120060(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                string way = getWayName(b.GetParams(1));
                int id = int.Parse(b.GetParams(2));
                var cfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(id);
                // The item name is prefixed with the colour string getQualityColor returns for the
                // item's quality.
                string itemname = GHelper.getQualityColor(cfg.quality) + GHelper.id2Str(cfg.name);
                mString = string.Format(GHelper.id2Str(type), mVip, way, itemname);
            }
            /// <summary>
            /// Parameter 1 is a HeroBase id. Parameter 2 is shown as a number with the colour
            /// prefix that getQualityColor returns for that same number.
            /// </summary>
            void makeParam120061(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<HeroBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name_num);
                int id2 = int.Parse(b.GetParams(2));
                string quality = GHelper.getQualityColor(id2) + id2;
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, quality);
            }
            void makeParam120062(com.elvitix.mo.message.NoticeContent b)
            {
                mString = GHelper.id2Str(type);
            }
            /// <summary>
            /// Parameter 0 gets one of two colour tags depending on whether it equals 1. The same
            /// tag also goes before parameter 2, while parameter 1 is used as it is.
            /// </summary>
            void makeParam120063(com.elvitix.mo.message.NoticeContent b)
            {
                int id = int.Parse(b.GetParams(0));
                string color = id == 1 ? "[f3586e]" : "[fffea5]";
                string serverId = color + id.ToString();
                string stageName = b.GetParams(1);
                string juqingName = color + b.GetParams(2);
                mString = string.Format(GHelper.id2Str(type), serverId, stageName, juqingName);
            }
            void makeParam120064(com.elvitix.mo.message.NoticeContent b)
            {
                mString = GHelper.id2Str(type);
            }
            /// <summary>
            /// Parameter 1 is a task id, and BaseTask.TaskName resolves it to the text for slot 1.
            /// </summary>
            void makeParam120066(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                string taskname = BaseTask.TaskName(id);
                mString = string.Format(GHelper.id2Str(type), mVip, taskname);
            }
            /// <summary>
            /// Parameter 2 becomes mObjId, which is used as the chat objId when this is the only
            /// item. Parameter 1 is shown as a plain number.
            /// </summary>
            void makeParam120077(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            /// <summary>
            /// Only two parameters here: parameter 1 is the object id and parameter 0 is mVip.
            /// </summary>
            void makeParam120078(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(1));

                mVip = b.GetParams(0);
                mString = string.Format(GHelper.id2Str(type), mVip);
            }
            void makeParam120079(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));

                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            void makeParam120080(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));

                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            void makeParam120081(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));

                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            void makeParam120082(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(1));

                mVip = b.GetParams(0);
                mString = string.Format(GHelper.id2Str(type), mVip);
            }
            void makeParam120094(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));

                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            void makeParam120095(com.elvitix.mo.message.NoticeContent b)
            {
                mObjId = int.Parse(b.GetParams(2));

                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                mString = string.Format(GHelper.id2Str(type), mVip, id);
            }
            /// <summary>
            /// Parameter 2 is divided by 1000, rounded up and shown as mm:ss. For example, 125300
            /// becomes 126 seconds, which shows as "02:06".
            /// </summary>
            void makeParamTongTianTa(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                int seconds = Mathf.CeilToInt(1f * int.Parse(b.GetParams(2)) / 1000);
                string t = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
                mString = string.Format(GHelper.id2Str(type), mVip, id, t);
            }
            void makeParam120109(com.elvitix.mo.message.NoticeContent b)
            {
                mString = GHelper.id2Str(type);
            }
            void makeParam120111(com.elvitix.mo.message.NoticeContent b)
            {
                mString = GHelper.id2Str(type);
            }
            /// <summary>
            /// Same colour rule as makeParam120063, with only two format slots.
            /// </summary>
            void makeParam120112(com.elvitix.mo.message.NoticeContent b)
            {
                int id = int.Parse(b.GetParams(0));
                string color = id == 1 ? "[f3586e]" : "[fffea5]";
                string serverId = color + id.ToString();
                string stageName = b.GetParams(1);
                mString = string.Format(GHelper.id2Str(type), serverId, stageName);
            }
            void makeParam120113(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<HeroBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name_num);

                int id2 = int.Parse(b.GetParams(2));
                string quality = GHelper.getQualityColor(id2) + id2;
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, quality);
            }
            /// <summary>
            /// Parameter 1 is an ItemBase id whose name is shown without a quality colour.
            /// Parameter 2 is shown as a number.
            /// </summary>
            void makeParam120114(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var cfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(id);
                string heroname = GHelper.id2Str(cfg.name);
                int id2 = int.Parse(b.GetParams(2));
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, id2);
            }
            void makeParam120115(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var cfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(id);
                string heroname = GHelper.id2Str(cfg.name);

                mString = string.Format(GHelper.id2Str(type), mVip, heroname);
            }
            /// <summary>
            /// Parameter 1 is looked up in ArtifactBase. The handler for 120117 repeats the same
            /// layout.
            /// </summary>
            void makeParam120116(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ArtifactBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name);

                int id2 = int.Parse(b.GetParams(2));
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, id2);
            }
            void makeParam120117(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ArtifactBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name);

                int id2 = int.Parse(b.GetParams(2));
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, id2);
            }
            /// <summary>
            /// Parameter 1 is a DungeonSchedule id, and its norma text is shown.
            /// </summary>
            void makeParam120118(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<DungeonSchedule>(id);
                string heroname = GHelper.id2Str(heroCfg.norma);
                mString = string.Format(GHelper.id2Str(type), mVip, heroname);
            }

            /// <summary>
            /// Shared by 240477 to 240479. Only mVip fills the format.
            /// </summary>
            void makeParam240477(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                mString = string.Format(GHelper.id2Str(type), mVip);
            }
            /// <summary>
            /// Parameter 1 is passed on as text without parsing.
            /// </summary>
            void makeParam240541(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                string rank = b.GetParams(1);
                mString = string.Format(GHelper.id2Str(type), mVip, rank);
            }
            void makeParam120621(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ArtifactBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name);
                mString = string.Format(GHelper.id2Str(type), mVip, heroname);
            }
            /// <summary>
            /// Shared by 120622 and 120623. Parameter 1 is a HeroBase id and parameter 2 is shown
            /// as a number.
            /// </summary>
            void makeParam120622(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = TableManager.GetInstance().GetData<HeroBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name_num);

                int id2 = int.Parse(b.GetParams(2));
                mString = string.Format(GHelper.id2Str(type), mVip, heroname, id2);
            }
            /// <summary>
            /// Shared by 120624 to 120627. Parameter 1 is an ItemBase id.
            /// </summary>
            void makeParam120624(com.elvitix.mo.message.NoticeContent b)
            {
                mVip = b.GetParams(0);
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name);
                mString = string.Format(GHelper.id2Str(type), mVip, heroname);
            }
            void makeParam120628(com.elvitix.mo.message.NoticeContent b)
            {
                int id = int.Parse(b.GetParams(1));
                var heroCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(id);
                string heroname = GHelper.id2Str(heroCfg.name);
                mVip = b.GetParams(0);

                // The argument order is the reverse of the other handlers: the item name fills
                // slot 0 and mVip fills slot 1.
                mString = string.Format(GHelper.id2Str(type), heroname, mVip);
            }
        }


    }
}
