/*
 * Regenerates biography points in real time, one per interval up to a maximum, through a single
 * static instance. Update does nothing until UIStat reports flag 2; then Init caches the limits
 * and requests the step attribute from the server. After that the timer pauses at the maximum and
 * adds a point each time it runs out, refreshing the open map. The static ResetPoint methods
 * overwrite the count and timer, and Reset makes Init run again.
 */
using UnityEngine;

public class BiographyPointTick : MonoBehaviour
{
	private static BiographyPointTick instance;

	private float mRemainTime;
	private int mRecoverAmount;
	private float mRecoverInterval;
	private int mMaxPoint;
	private bool mInited;

	private TimeManager.CountDownTimer mTimer = new TimeManager.CountDownTimer();

	public static int RecoverAmount
	{
		get
		{
			return 1;
		}
	}
	public static float RecoverInterval
	{
		get
		{
			return MainToolkit.ConstInteger(300) * 60f;
		}
	}

	public static int MaxPoint
	{
		get
		{
			return MainToolkit.ConstInteger(299);
		}
	}

	private void Awake()
	{
		if (instance)
		{
			// Only the older component is destroyed, not its GameObject, so the static instance
			// refers to the newest one.
			Destroy(instance);
		}

		instance = this;

		// 传记追求真实时间
		mTimer.timeType = TimeManager.TimeType.real_time;
	}

	private void Init()
	{
		mMaxPoint = MainToolkit.ConstInteger(299);
		mRecoverAmount = 1;
		mRecoverInterval = MainToolkit.ConstInteger(300) * 60f;
		mInited = true;
		HeroToolkit.DownloadAttribute(new[] { com.elvitix.mo.message.PlayerAttType.player_biographyStep }, null, null);
	}

	private void Start()
	{
	}

	private void Update()
	{

		if (!mInited)
		{
			if (UIStat.HasAnyFlags(2UL))
			{
				Init();
			}
			else
			{
				return;
			}
		}

		// At or above the maximum the timer is held at a full interval, so counting restarts from
		// the whole interval once points drop below it.
		mTimer.isPause = PlayerManager.GetInstance().mLeftBiographyCount >= mMaxPoint;
		if (mTimer.isPause)
		{
            mTimer.ResetTime(mRecoverInterval);
			return;
		}
		else
		{
			mRemainTime = mTimer.currentTime;
			if (mRemainTime <= 0)
			{
				PlayerManager.GetInstance().mLeftBiographyCount = Mathf.Min(mMaxPoint, PlayerManager.GetInstance().mLeftBiographyCount + mRecoverAmount);
                if (null != BiographyManager.GetInstance().mCurrentPanel)
                {
                    BiographyManager.GetInstance().mCurrentPanel.mmPBiographymap.Refresh();
                }

                // The overshoot is carried over: with a 600-second interval and a remaining time
                // of -0.4, the next wait is 599.6 seconds.
                mTimer.ResetTime(mRecoverInterval + mRemainTime);
			}
		}
	}

	void OnEnable()
	{
		if(!mInited)
		{
			return;
		}

		HeroToolkit.DownloadAttribute(new[] { com.elvitix.mo.message.PlayerAttType.player_biographyStep }, null, null);
	}

	public static void ResetPoint(int point, float time)
	{
		PlayerManager.GetInstance().mLeftBiographyCount = point;
		if (!instance)
		{
			return;
		}
        // The given time is clamped into 0..RecoverInterval before the timer restarts, and the
        // timer stays paused while the count is at the maximum.
        instance.mTimer.ResetTime(Mathf.Clamp(time, 0f, RecoverInterval));
        instance.mTimer.isPause = (point >= MaxPoint);
	}

	public static void ResetPoint(int point)
	{
		PlayerManager.GetInstance().mLeftBiographyCount = point;
		if (!instance)
		{
			return;
		}
        instance.mTimer.isPause = (point >= MaxPoint);
	}

	public static float RemainTime
	{
		get
		{
			if (!instance)
			{
				return 0;
			}
			return Mathf.Max(0, instance.mRemainTime);
		}
	}

	public static void SyncPoint()
	{
		if(instance)
		{
			instance.OnEnable();
		}
	}

	public static void SetEnable(bool enable)
	{
		if(instance)
		{
			instance.enabled = enable;
		}
	}

	public static void Reset()
	{
		if(instance)
		{
			instance.mInited = false;
		}
	}
}
