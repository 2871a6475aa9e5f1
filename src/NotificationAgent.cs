/*
 * Bridges game code to a native Android notification class through Unity's AndroidJavaClass.
 * SysNotification holds one notification, reads it from and writes it to JSON, and moves its fire
 * time forward by its repeat unit. Awake stores the component as the static Instance and loads the
 * native class; if that fails, agentObj stays null and every native call becomes a no-op returning
 * null or default. Scheduling first advances each fire time to now with FixFireTime, then packs
 * the notifications into a JSON array string for the native side. SendToken turns on polling in
 * Update, which sends the device token to the server once the native side has one.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Globalization;

public class NotificationAgent : MonoBehaviour
{
    #region SysNotification class and extension

    /// <summary>
    /// Repeat unit, stored as the integer under "repeatInterval" in the JSON; FixFireTime leaves
    /// the fire time unchanged for None and for any value it has no case for.
    /// </summary>
    public enum TimeUnit
    {
        None = 0x0,
        Era = 0x2, // 纪
        Year = 0x4, //年
        Month = 0x8,  // 月
        Day = 0x10,   // 天
        Hour = 0x20, // 时  
        Minute = 0x40, // 分  
        Second = 0x80, // 秒  
        Week = 0x100,  // 周  
        Quarter = 0x0800 // 季  
    }

    /// <summary>
    /// One notification in the form the native side stores it; the short-named properties below are
    /// aliases that read and write the same backing fields.
    /// </summary>
    public class SysNotification
    {
        int _id;
        string _alertAction;
        string _alertBody;
        DateTime _fireTime;
        string _alertIcon;
        private TimeUnit _repeatInterval;
        private int _repeatCycle;
        private int _badgeNum;
        private string _userData;
        bool _durable;
        /// <summary>
        /// Read from "fireCount" and checked by isValid, but getJsonOBj does not write it back.
        /// </summary>
        private int _fireCount = 0;

        // Under the names callers use: the schedule id, the texts, the fire time and its repeat, the
        // badge number; the title and sound are kept for the platform.
        public int fScheduleId { get { return id; } set { id = value; } }
        public string strMsg { get { return alertBody; } set { alertBody = value; } }
        public string strActionButton { get { return alertAction; } set { alertAction = value; } }
        public DateTime mFireDatetime { get { return fireTime; } set { fireTime = value; } }
        public DateTime notifyDateTime { get { return fireTime; } set { fireTime = value; } }
        public DateTime time { get { return fireTime; } set { fireTime = value; } }
        public TimeUnit mRepeatInterval { get { return repeatInterval; } set { repeatInterval = value; } }
        public TimeUnit timeUnit { get { return repeatInterval; } set { repeatInterval = value; } }
        public bool notifyRepeat { get { return durable; } set { durable = value; } }
        public int number { get { return badgeNum; } set { badgeNum = value; } }
        /// <summary>
        /// Unlike the other members, these two fields are neither read from nor written to JSON,
        /// and the copy constructor does not copy them.
        /// </summary>
        public string strTitle;
        public bool sound;

        /// <summary>
        /// These are the same defaults the JSON constructor uses when "durable" or "repeatCycle" is
        /// absent.
        /// </summary>
        public SysNotification()
        {
            this._durable = true;
            this._repeatCycle = 1;
        }

        /// <summary>
        /// Builds a notification from one JSON object shaped like the output of getJsonOBj.
        /// Optional keys that are absent keep the field defaults, except durable, which becomes
        /// true, and repeatCycle, which becomes 1.
        /// </summary>
        public SysNotification(JObject jo)
        {
            this._id = jo.Value<int>("id");
            this._alertAction = jo.Value<string>("alertAction");
            this._alertBody = jo.Value<string>("alertBody");


            JToken token;

            if (jo.TryGetValue("alertIcon", out token))
                this._alertIcon = token.ToObject<string>();

            if (jo.TryGetValue("badgeNum", out token))
                this._badgeNum = token.ToObject<int>();

            // The text must match the "yyyy-MM-dd HH:mm:ss" format that getJsonOBj writes; any
            // other text makes ParseExact throw, and the finder methods here catch that exception.
            if (jo.TryGetValue("fireTime", out token))
                this._fireTime = DateTime.ParseExact(token.ToObject<string>(), "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);

            // The cast accepts any integer, so a value outside TimeUnit reaches the default branch
            // of FixFireTime and the fire time is left alone.
            if (jo.TryGetValue("repeatInterval", out token))
                this._repeatInterval = (TimeUnit)token.ToObject<int>();

            if (jo.TryGetValue("repeatCycle", out token))
                this._repeatCycle = token.ToObject<int>();
            else
                this._repeatCycle = 1;

            if (jo.TryGetValue("durable", out token))
                this._durable = token.ToObject<bool>();
            else
                this._durable = true;

            if (jo.TryGetValue("fireCount", out token))
                this._fireCount = token.ToObject<int>();

            if (jo.TryGetValue("userData", out token))
                this._userData = token.ToObject<string>();
        }

		/// <summary>
		/// Copies every backing field; the public fields strTitle and sound are not copied.
		/// </summary>
		public SysNotification( SysNotification other)
		{
			this._id = other._id;
			this._alertAction = other._alertAction;
			this._alertBody = other._alertBody;
			this._alertIcon  = other._alertIcon;
			this._badgeNum = other._badgeNum;
			this._fireTime = other._fireTime;
			this._repeatInterval = other._repeatInterval;
			this._repeatCycle = other._repeatCycle;
			this._durable = other._durable;
			this._fireCount = other._fireCount;
			this._userData = other._userData;
		}

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string alertAction
        {
            get { return _alertAction; }
            set { _alertAction = value; }
        }

        public string alertBody
        {
            get { return _alertBody; }
            set { _alertBody = value; }
        }

        public DateTime fireTime
        {
            get { return _fireTime; }
            set { _fireTime = value; }
        }

        public string alertIcon
        {
            get { return _alertIcon; }
            set { _alertIcon = value; }
        }

        public TimeUnit repeatInterval
        {
            get { return _repeatInterval; }
            set { _repeatInterval = value; }
        }

        public int repeatCycle
        {
            get { return _repeatCycle; }
            set { _repeatCycle = value; }
        }

        public int badgeNum
        {
            get { return _badgeNum; }
            set { _badgeNum = value; }
        }

        public string userData
        {
            get { return _userData; }
            set { _userData = value; }
        }

        public bool durable
        {
            get { return _durable; }
            set { _durable = value; }
        }

        public int fireCount
        {
            get { return _fireCount; }
            set { _fireCount = value; }
        }

        /// <summary>
        /// False when either text is null, or when a notification with no repeat unit has a
        /// non-zero fireCount.
        /// </summary>
        public bool isValid
        {
            get
            {
                if (this._alertAction == null || this._alertBody == null)
                    return false;

                if (this._repeatInterval == TimeUnit.None && this._fireCount != 0)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Moves fireTime in place to the next occurrence at or after now, stepping by repeatCycle
        /// units. The calendar units loop one step at a time, while Week, Day and Hour jump there
        /// with arithmetic. Minute and Second count from now instead of from the old fire time.
        /// </summary>
        public void FixFireTime(DateTime now)
        {
            // Positive when fireTime is in the past; only the Week, Day and Hour cases use it.
            long diff = (long)(now - fireTime).TotalMilliseconds;

            // A cycle of zero or less would make the calendar loops run forever or the modulo
            // divide by zero, so it is raised to 1 and stored back.
            this._repeatCycle = Mathf.Max(1, this._repeatCycle);

            switch (this._repeatInterval)
            {
               // Each Era step is 100 years per cycle.
               case TimeUnit.Era:
                  // Adds whole steps until fireTime is no longer before now; a fire time already
                  // in the future is left unchanged.
                  while (fireTime.CompareTo(now) < 0)
                     fireTime = fireTime.AddYears(100*this._repeatCycle);
                  break;
                case TimeUnit.Year:
                    while (fireTime.CompareTo(now) < 0)
                        fireTime = fireTime.AddYears(this._repeatCycle);
                    break;
                case TimeUnit.Month:
                    while (fireTime.CompareTo(now) < 0)
                        fireTime = fireTime.AddMonths(this._repeatCycle);
                    break;
                case TimeUnit.Quarter:
                    while (fireTime.CompareTo(now) < 0)
                        fireTime = fireTime.AddMonths( 3 * this._repeatCycle);
                    break;
                case TimeUnit.Week:
                    {
                        // Period in milliseconds: 604,800,000 for each week, times repeatCycle.
                        long weeks = (long)86400000 * this._repeatCycle * 7;

                        // Adding diff brings fireTime to now, and adding the period minus the
                        // remainder reaches the next period boundary. For example, Day with cycle
                        // 1 and a fireTime 30 hours ago gives diff 108,000,000 and remainder
                        // 21,600,000, so the new time is 18 hours after now, 48 hours after the
                        // old time. When diff is an exact multiple, a whole period is added after
                        // now.
                        if (diff > 0)
                            fireTime = fireTime.AddMilliseconds(diff + (weeks - (diff % weeks)));
                    }
                    break;
                case TimeUnit.Day:
                    {
                        long days = (long)86400000 * this._repeatCycle;

                        if (diff > 0)
                            fireTime = fireTime.AddMilliseconds(diff + (days - (diff % days)));
                    }
                    break;
                case TimeUnit.Hour:
                    {
                        long hours = (long)3600000 * _repeatCycle;

                        // This uses the same boundary arithmetic as Day, with 3,600,000 ms per
                        // hour times repeatCycle.
                        if (diff > 0)
                            fireTime = fireTime.AddMilliseconds(diff + (hours - (diff % hours)));
                    }
                    break;
                case TimeUnit.Minute:
                    {
                        long minutes = (long)60000 * this._repeatCycle;
                        // Counts from now rather than from the old fire time, and applies even
                        // when fireTime is still in the future.
                        fireTime = now.AddMilliseconds(minutes);
                    }
                    break;
                case TimeUnit.Second:
                    {
                        long seconds = (long)1000 * this._repeatCycle;
                        fireTime = now.AddMilliseconds(seconds);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Serializes the notification into the JSON that the JSON constructor reads. alertIcon and
        /// userData are written only when non-empty, and fireCount is not written.
        /// </summary>
        public JObject getJsonOBj
        {
            get
            {
                JObject jo = new JObject();
				jo.Add("id", _id);
				jo.Add("alertAction", _alertAction);
				jo.Add("alertBody", _alertBody);

                if (!string.IsNullOrEmpty(_alertIcon))
                    jo.Add("alertIcon", _alertIcon);

                jo.Add("badgeNum", _badgeNum);

				// Formatted with the current culture, like the ParseExact call that reads it back.
				jo.Add("fireTime", _fireTime.ToString("yyyy-MM-dd HH:mm:ss"));

				jo.Add("repeatInterval", (int)_repeatInterval);
				jo.Add("repeatCycle", _repeatCycle);

				jo.Add("durable", _durable);

                if (!string.IsNullOrEmpty(_userData))
                    jo.Add("userData", _userData);

                return jo;
            }
        }
    };

    #endregion

    bool registerDeviceToken;
    /// <summary>
    /// Set by SendToken; Update keeps polling for the device token while this is true.
    /// </summary>
    bool triggerDeviceToken;
    /// <summary>
    /// Frames left until the next poll. It starts at 0, so the first Update after SendToken polls
    /// at once.
    /// </summary>
    int triggerCounter;

    /// <summary>
    /// Set by Awake and cleared by OnDestroy only when it still points to this component, so the
    /// agent that awoke last is the one kept.
    /// </summary>
    static NotificationAgent instance;
    /// <summary>
    /// Native class handle; when it could not be created it is null, and every native call below
    /// does nothing.
    /// </summary>
    AndroidJavaClass agentObj;

    public bool m_RegisterRemoteNotification;


    #region static interfaces

    /// <summary>
    /// Wraps one notification in a JSON array string, the form the native scheduling call takes.
    /// With toRemote, fireCount is set to 0 on the caller's own object.
    /// </summary>
    public static string packNotification(SysNotification notification, bool toRemote)
    {
        if (notification == null)
            return null;

        if (toRemote)
            notification.fireCount = 0;

        JArray jArray = new JArray();
        jArray.Add(notification.getJsonOBj);
        return JsonConvert.SerializeObject(jArray);
    }

    /// <summary>
    /// Works like packNotification for an array. Null entries are skipped, and null is returned
    /// when nothing remains, so the callers skip the native call.
    /// </summary>
    public static string packNotifications(SysNotification[] notifications, bool toRemote)
    {
        JArray jArray = new JArray();

        for (int i = 0; i < notifications.Length; i++)
        {
            if (notifications[i] != null)
            {
                if (toRemote)
                    notifications[i].fireCount = 0;
                jArray.Add(notifications[i].getJsonOBj);
            }
        }

        if (jArray.Count > 0)
            return JsonConvert.SerializeObject(jArray);

        return null;
    }

    /// <summary>
    /// Enabling the component makes Unity call Update, where the polling runs.
    /// </summary>
    public void SendToken()
    {
        triggerDeviceToken = true;
        if (!enabled)
            enabled = true;
    }

    public static NotificationAgent agent { get { return Instance; } }
    public static NotificationAgent Instance
    {
        get { return instance; }
    }
   #endregion

   #region unity interfaces

    /// <summary>
    /// If creating the native class throws, the exception is logged and agentObj stays null, so
    /// remote registration below then does nothing.
    /// </summary>
    void Awake()
    {
        instance = this;

        try
        {
            agentObj = new AndroidJavaClass("com.elvitix.notification.NotificationAgent");
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }

        if (this.m_RegisterRemoteNotification)
            RegisterForRemoteNotification();
    }

    // Update is called once per frame
    void Update()
    {
        // Because triggerCounter starts at 0, the token is checked on the first frame and then
        // every 31st frame. Polling stops once the native side returns a non-empty token, which is
        // sent to the server once.
        if (triggerDeviceToken)
        {
            triggerCounter--;

            if (triggerCounter < 0)
            {
                triggerCounter = 30;

                string deviceToken = this.deviceToken;

                if (!string.IsNullOrEmpty(deviceToken))
                {
                    triggerDeviceToken = false;

                    com.elvitix.mo.message.CSPushToken pushToken = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSPushToken) as com.elvitix.mo.message.CSPushToken;
                    pushToken.token = deviceToken;
                    MainToolkit.shareToolkit.Request(pushToken, com.elvitix.mo.message.MessageID.SCPushToken);
                }
            }
        }
    }

    /// <summary>
    /// Clears the static reference only if no other agent has replaced it, then releases the native
    /// class handle.
    /// </summary>
    void OnDestroy()
    {
        if (instance == this)
            instance = null;

        if (agentObj != null)
        {
			agentObj.Dispose();
			agentObj = null;
        }
    }
#endregion

    #region global oerations..
    void RegisterForRemoteNotification()
    {
        try
        {
            if (agentObj != null)
                agentObj.CallStatic("registerForRemoteNotifications");
        }
        catch (Exception ex)
        {
           LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

    public void UpdateRemoteNOtificationTag(string Id, string name)
    {
        try
        {
            if (agentObj != null)
                agentObj.CallStatic("updateRemoteNotificationTag", Id, name);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

    /// <summary>
    /// Asks the native side for one notification by id as a JSON object. An empty answer, a missing
    /// native class or any exception gives null.
    /// </summary>
    object FindNotification(int _id)
    {
        try
        {
            if (agentObj != null)
            {
                string json = agentObj.CallStatic<string>("findLocalNotification", _id);
                if (!string.IsNullOrEmpty(json))
                {
                    JObject jo = JsonConvert.DeserializeObject(json) as JObject;
                    SysNotification notification = new SysNotification(jo);
                    return notification;
                }
            }
        }
        catch (Exception ex)
        {
           LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }

        return null;
    }

	public SysNotification FindLocalNotification(int _id)
    {
        return FindNotification(_id) as SysNotification;
    }

    /// <summary>
    /// Calls any static method on the native class by name; failures are logged and otherwise
    /// ignored.
    /// </summary>
    public void AndroidNotificationAgent(string action, params object[] args)
    {
        try
        {
            if (agentObj != null)
                agentObj.CallStatic(action, args);
        }
        catch (Exception ex)
        {
           LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

	/// <summary>
	/// Like the method above, but returns the native result. It gives default(T) when the native
	/// class is missing or the call throws.
	/// </summary>
	public T AndroidNotificationAgentForResult<T>(string action, params object[] args)
	{
		try
		{
			if (agentObj != null)
				return agentObj.CallStatic<T>(action, args);
			return default(T);
		}
		catch (Exception ex)
		{
			LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
			return default(T);
		}
	}

    /// <summary>
    /// Reads every stored notification from a JSON array. Unlike the other methods, an exception
    /// here is swallowed without logging and gives null; an empty answer or a missing native class
    /// also gives null.
    /// </summary>
    public SysNotification[] FindAllLocalNotifications()
    {
        try
        {
            if (agentObj != null)
            {
                string json = agentObj.CallStatic<string>("findAllNotifications");
                if (!string.IsNullOrEmpty(json))
                {
                    JArray ja = JsonConvert.DeserializeObject(json) as JArray;
                    SysNotification[] notifications = new SysNotification[ja.Count];
                    for (int i = 0; i < notifications.Length; i++)
                    {
                        notifications[i] = new SysNotification(ja[i] as JObject);
                    }

                    return notifications;
                }
            }
        }
        catch (Exception)
        {
        }

        return null;
    }

    /// <summary>
    /// Advances the fire time before packing, so a past time is rescheduled to its next occurrence.
    /// The notification object is changed even when the native class is missing.
    /// </summary>
    public void ScheduleLocalNotification(SysNotification notification)
    {
        if (notification == null) return;

        notification.FixFireTime(JDateTime.Now); // Fix next fireTime;

        try
        {
            if (agentObj == null)
                return;

            string json = packNotification(notification, true);

            if (!string.IsNullOrEmpty(json))
                agentObj.CallStatic("scheduleLocalNotifications", json);
        }
        catch (Exception ex)
        {
           LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

    /// <summary>
    /// All entries share one value of now. Every non-null entry is then sent in a single native
    /// call, and fire times change only when the native class exists.
    /// </summary>
    public void ScheduleLocalNotifications(SysNotification[] notifications)
    {
        if (notifications == null) return;

        try
        {
            if (agentObj == null)
                return;

            DateTime now = JDateTime.Now;

            for (int i = 0; i < notifications.Length; i++)
            {
                if (notifications[i] != null)
                    notifications[i].FixFireTime(now);
            }

            string json = packNotifications(notifications, true);

            if (!string.IsNullOrEmpty(json))
                agentObj.CallStatic("scheduleLocalNotifications", json);
        }
        catch (Exception ex)
        {
			LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

    /// <summary>
    /// A null or empty id list returns before any native call.
    /// </summary>
    public void CancelLocalNotifications(int[] _ids)
    {
        if (_ids == null || _ids.Length == 0)
            return;

        try
        {
            if (agentObj != null)
                agentObj.CallStatic("cancelLocalNotifications", _ids);
        }
        catch (Exception ex)
        {
           LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
        }
    }

    /// <summary>
    /// Queried from the native side on every read; null when the native class is missing or the
    /// call throws.
    /// </summary>
    public string deviceToken
    {
        get
        {
            try
            {
                if (agentObj != null)
                    return agentObj.CallStatic<string>("getDeviceToken");
                return null;
            }
            catch (Exception ex)
            {
               LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
                return null;
            }
        }
    }
    #endregion
}
