/*
 * Keeps a server clock for the client. syncData stores the server's UTC time, sent as milliseconds
 * since 1970, together with Unity's startup clock, and every getter adds the real seconds elapsed
 * since then. init must run first, because it fills the shared static epoch offset that syncData
 * and the millisecond getters add or subtract. update runs each frame, polls the local clock every
 * half second and raises minute, hour and day notifications through notify.
 */
using System;
using UnityEngine;
using ElviTix;



	public class RemoteData:IData
	{

		/// <summary>
		/// Unity's realtimeSinceStartup at the last time sync, cut to whole seconds; the getters
		/// measure elapsed time from it.
		/// </summary>
		long ticks =0;
		
		
        /// <summary>
        /// 收到服务器的时间数据
        /// </summary>
        /// <param name="syncData">收到同步数据</param>
        /// 
        static long julianMilliseconds1970;
       /// <summary>
       /// Only sysinfo_time and sysinfo_server_opentime are handled; any other info type is
       /// ignored.
       /// </summary>
       public void syncData(com.elvitix.mo.message.SysInfoMsg syncData)
        {
            switch ((com.elvitix.mo.message.SysInfoID)syncData.infoType)
            {
                
                case com.elvitix.mo.message.SysInfoID.sysinfo_time:
                    {
                        // timeValue is milliseconds since 1970. Multiplying by TicksPerMillisecond
                        // gives 100-nanosecond ticks, and adding the epoch's ticks makes an
                        // absolute DateTime; for example, 1000 gives one second past the epoch.
                        serverDateTime = new DateTime(syncData.timeValue*TimeSpan.TicksPerMillisecond+julianMilliseconds1970, DateTimeKind.Utc);
                        ticks = (long)(Time.realtimeSinceStartup);
			            GRoot.Instance.isFirstFrame = true;
                    }
                    break;

                case com.elvitix.mo.message.SysInfoID.sysinfo_server_opentime:
                    {
                        openTime = syncData.timeValue;
                    }
                    break;
             
            }  
        }

       DateTime serverDateTime = DateTime.UtcNow;

       public DateTime ServerDateTime
       {
           get
           {
               // Uses realtimeSinceStartup, which keeps counting while the game is paused or
               // time-scaled, so the result moves at wall-clock rate between syncs.
               return serverDateTime.AddSeconds(Time.realtimeSinceStartup - ticks);
           }
       }

       // The server's time under the names callers use: a DateTime (UTC), or ticks since 1970.
       public DateTime now { get { return ServerDateTime; } }
       public DateTime mCurDateTime { get { return ServerDateTime; } }
       public long serverTimeTick { get { return RawTicks; } }
       public long currentTimeTick { get { return RawTicks; } }
       public DateTime servertime_ { get { return ServerDateTime; } }
       public long nowTime { get { return Millisecond; } }
       public long currentMillis { get { return Millisecond; } }
       public long mServerTime { get { return Millisecond; } }
       public long serverTime { get { return Millisecond; } }
       public long getTimer() { return Millisecond; }

       //返回从1970到现在的毫秒数
       public long Millisecond
       {
           get
           {
               // Uses the same elapsed-time sum as ServerDateTime, then removes the epoch's ticks
               // and converts ticks to milliseconds. A sync of 1000 at startup clock 10.0, read at
               // 12.5, gives 1000 + 2500 = 3500.
               return (serverDateTime.AddSeconds(Time.realtimeSinceStartup - ticks).Ticks - julianMilliseconds1970) / TimeSpan.TicksPerMillisecond;
           }
       }

       public long RawTicks
       {
           get
           {
               // Returns ticks (100-nanosecond units) since 1970, not milliseconds; serverTimeTick
               // and currentTimeTick return this value.
               return serverDateTime.AddSeconds(Time.realtimeSinceStartup - ticks).Ticks - julianMilliseconds1970;
           }
       }

       int updateFrameApp;
       DateTime until_serverDateTime = DateTime.UtcNow;

       public DateTime Local
       {
           get
           {
               // Converts to local time at most once per frame; later calls in the same frame get
               // the cached value.
               if(updateFrameApp == Time.frameCount)
               {
                   return until_serverDateTime;
               }
               else
               {
                   updateFrameApp = Time.frameCount;
                   until_serverDateTime = serverDateTime.AddSeconds(Time.realtimeSinceStartup - ticks).ToLocalTime();
                   return until_serverDateTime;
               }

           }
       }

       private long openTime = 0;

       public long OpenTime
       {
           get { return openTime; }
       }

        /// <summary>
        /// 初始化服务时间系统
        /// </summary>
        public override void init()
        {
            // Sets the static epoch offset; a time sync handled before init would build its
            // DateTime from a zero offset.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0,DateTimeKind.Utc);

            julianMilliseconds1970 = epoch.Ticks;
            realDays = 0;
            lastHour = 0;
            lastMinute = 0;
            timeInterval = 0f;
            updateFrameApp = 0;
        }

        public void clear()
        {

        }



        //每日刷新时间
        public const int DateRefresh = 1;
        //每小时刷新
        public const int HourRefresh = 2;
        //每分钟刷新
        public const int MinuteRefresh = 3;

        //记录真实时间
        int realDays;
        int lastHour;
        int lastMinute;

        //真实时间调用间隔:每0.5秒刷新一次
        float timeInterval;

        public override void update()
        {
            // unscaledDeltaTime keeps the half-second poll running even when timeScale is zero.
            timeInterval += Time.unscaledDeltaTime;
            // 0.5s 次调用一次时钟
            if (timeInterval < 0.5f) return;
            timeInterval = 0f;

            System.DateTime date = Local;
            // The checks nest: the hour is compared only when the minute changed, and the day only
            // when the hour changed. Going from 23:59 to 00:00 on a new day fires all three,
            // minute first. After init the stored values are zero, and a day is never zero, so the
            // day event fires the first time its check is reached.
            if (lastMinute != date.Minute)
            {
                lastMinute = date.Minute;
                long millisecond = Millisecond;
                notify(MinuteRefresh, millisecond);
                if (lastHour != date.Hour)
                {
                    lastHour = date.Hour;
                    notify(HourRefresh, millisecond);
                    if (realDays != date.Day)
                    {
                        realDays = date.Day;
                        notify(DateRefresh, millisecond);
                    }
                }
            }
        }

    }
