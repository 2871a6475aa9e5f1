/*
 * Schedules and cancels local notifications through NotificationAgent, and resets the pre-booking
 * push tags. Start stores the singleton, enables the component only when an agent exists, cancels
 * the reminder ids it manages and schedules the daily set. OnEnable registers a daily TimeManager
 * affair and OnDisable removes it. The affair marks mDirtyNotify, and the next Update rebuilds the
 * schedule. OnEnergyChanged keeps reminder 301 in step with EnergyTick whenever it is called.
 */
using ElviTix.Sociaty;
using UnityEngine;
using System;
using System.Collections.Generic;

public class NotifyManager : MonoBehaviour
{
	// Keys of what the notifications keep in the player's settings.
	public static class defKey
	{
		public const string preBookRegionID = "preBookRegionID";
	}

    public static NotifyManager Instance;
    public static NotifyManager instance { get { return Instance; } }
    public static NotifyManager ISNTANCE { get { return Instance; } }

    public string PreBookPathKey
    {
        get
        {
            // The key is per player: for a Uid of 42 it is 42.PreBookRecord. It is null when no
            // PlayerManager exists.
            if (PlayerManager.GetInstance() != null)
                return string.Format("{0}.PreBookRecord", PlayerManager.GetInstance().Uid);
            return null;
        }
    }

    void Start()
    {
        Instance = this;
        // Assigning false here stops Update and runs OnDisable, which unregisters the affair that
        // OnEnable added.
        enabled = NotificationAgent.Instance;
        if (enabled)
        {
            // These ids are cancelled first, so ScheduleDaily does not add copies on top of
            // reminders that were already scheduled.
            NotificationAgent.Instance.CancelLocalNotifications(new int[] { 601, 602, 603, 301, 801 });
            ScheduleDaily();
        }
    }

    public void OnEnergyChanged()
    {

        if (!NotificationAgent.Instance)
        {
            return;
        }


        // Reminder 301 is scheduled only while energy is below the maximum; at the maximum or
        // above it is cancelled.
        if (EnergyTick.EnergyCount < EnergyTick.MaxEnergy)
        {
            // A TickTime of 0 would make the division below fail, so no reminder is scheduled in
            // that case.
            if (EnergyTick.TickTime != 0)
            {
                // Example: MaxEnergy 100, EnergyCount 90, TickTime 1, ETickTime 360 and
                // nextTickSec 120 give 10 / 1 * 360 + 120 = 3720 seconds from now.
                float sec2Full = (EnergyTick.MaxEnergy - EnergyTick.EnergyCount) / EnergyTick.TickTime * EnergyTick.ETickTime + EnergyTick.nextTickSec;
                NotificationAgent.SysNotification ntfEnergy = MainToolkit.NewNotification(301);
                ntfEnergy.mFireDatetime = DateTime.Now.AddSeconds(sec2Full);
                ntfEnergy.mRepeatInterval = NotificationAgent.TimeUnit.None;
                NotificationAgent.Instance.ScheduleLocalNotification(ntfEnergy);
            }
        }
        else
        {
            NotificationAgent.Instance.CancelLocalNotifications(new int[] { 301 });
        }
    }

    void OnEnable()
    {
        TimeManager.Instance.RegistAffairs("Notify.OnDailyTask", OnDailyTask, TimeCycle.day, 0, true);
    }

    /// <summary>
    /// Set by OnDailyTask and consumed by Update, so the daily rescheduling runs inside the frame
    /// loop.
    /// </summary>
    bool mDirtyNotify = false;
    void Update()
    {
        if (mDirtyNotify)
        {
            mDirtyNotify = false;
            ScheduleDaily();
        }
    }

    void OnDisable()
    {
        TimeManager.Instance.UnRegistAffairs("Notify.OnDailyTask");
    }

    /// <summary>
    /// 每日定时提示
    /// </summary>
    void ScheduleDaily()
    {
        if (!NotificationAgent.Instance)
        {
            return;
        }
        // The four slots hold reminders 601, 602 and 603 plus the optional reminder 1001. Slot 3
        // stays null when the guild condition below fails.
        NotificationAgent.SysNotification[] notificationsOneDay = new NotificationAgent.SysNotification[4];
        var now = DateTime.Now;
        var image = 0f;
        // From 19:00 on, every reminder is pushed one more day out. For example, at 20:00 reminder
        // 601 fires 3 + 40 + 24 = 67 hours after today's midnight; at 10:00 it fires after 43
        // hours.
        if (now.Hour >= 19)
        {
            image = 24;
        }

        var date = DateTime.Now;

        // Minutes from now forward to a weekday-based reference point derived from
        // date.AddDays(6).DayOfWeek; used as the offset for the guild reminder.
        var minuts = (date.AddDays(7).AddDays(-Convert.ToInt32(date.AddDays(6).DayOfWeek)) - date).TotalMinutes;

        NotificationAgent.SysNotification DailyBoss1 = MainToolkit.NewNotification(601);
        DailyBoss1.mFireDatetime = now.Date.AddHours(3 + 40 + image);
        notificationsOneDay[0] = DailyBoss1;

        NotificationAgent.SysNotification DailyBoss2 = MainToolkit.NewNotification(602);
        DailyBoss2.mFireDatetime = now.Date.AddHours(3 + 88 + image);
        notificationsOneDay[1] = DailyBoss2;

        NotificationAgent.SysNotification DailyBoss3 = MainToolkit.NewNotification(603);
        DailyBoss3.mFireDatetime = now.Date.AddHours(3 + 184 + image);
        notificationsOneDay[2] = DailyBoss3;
        // Reminder 1001 needs a PainkillManager and a guild level of 5 or more.
        if (PainkillManager.GetInstance() != null && SociatyManager.Instance.mInfo.gangLevel >= 5)
        {
            NotificationAgent.SysNotification gangPainKill = MainToolkit.NewNotification(1001);
            // minuts is a whole number of days because the time of day cancels out. Adding it to
            // today's midnight therefore lands on the next Monday's midnight: Tuesday gives 6
            // days, Sunday 1 day and Monday a full 7.
            gangPainKill.mFireDatetime = now.Date.AddMinutes(minuts);
            notificationsOneDay[3] = gangPainKill;
        }

        NotificationAgent.Instance.ScheduleLocalNotifications(notificationsOneDay);
    }
    /// <summary>
    /// 每日任务
    /// </summary>
    void OnDailyTask()
    {
        // Re-checks enabled as well. If the agent is gone, Update stops and OnDisable unregisters
        // this affair.
        mDirtyNotify = true;
        enabled = NotificationAgent.Instance;
    }

    public void ReceivedPreBookNotice()
    {
        //清除服务器给出的标记
        string preBookRecord = RecordManager.Instance.LocalGlobalRecord.GetString(PreBookPathKey, string.Empty);
        // Nothing happens when no record is stored for this player.
        if (!string.IsNullOrEmpty(preBookRecord))
        {
            var record = new List<int>(MainToolkit.StringToIntArray(preBookRecord, ',', false));
            // The base tag P is set to an empty value, followed by one P-prefixed tag for each
            // stored id. For example, a record of 3,7 updates P, P3 and P7.
            NotificationAgent.Instance.UpdateRemoteNOtificationTag(string.Empty, "P");

            if (record.Count > 0)
            {
                for (int i = 0; i < record.Count; i++)
                    NotificationAgent.Instance.UpdateRemoteNOtificationTag(string.Empty, "P" + record[i]);
            }
        }
    }
}
