/*
 * Drives a clickable activity entry in the scene from an activity group's schedule. Start looks
 * the group up once and, when an interval and a target window are set, polls UpdateState on that
 * interval. Each poll compares the current time with the group's overall range and its first
 * sub-range. From that phase it shows or hides every root object and writes a countdown or status
 * label. A click opens winName during the preparation or running phase and otherwise shows a
 * not-open message, and polling stops once the group ends or the component is destroyed.
 */
using UnityEngine;
using System;
using com.alrolia.inf.utility;
using com.alrolia.inf.debug;


public class ActivityBuilding : MonoBehaviour
{
    public GameObject[] activeRoot;
    public UILabel mTxtLeftTime;
    public ButtonAgent mActivityBtn;
    public String winName;
    public bool isShowTimeSpan = true;
    public int activityGroupId;//活动ID

    private OperateActivityGroup mGroup;

    /// <summary>
    /// When true, clicks between the group start and the first sub-range start also open the
    /// window.
    /// </summary>
    public bool prepareTimeCanEnter = true;
    /// <summary>
    /// Seconds between UpdateState polls; zero disables polling and keeps the entry hidden.
    /// </summary>
    public float updateInterval = 1.0f;

    /// <summary>
    /// Largest whole-day count before the first start at which the entry is still shown.
    /// </summary>
    public int beforeDays = 2;

    void Start()
    {
        mGroup = OperateActivityManager.GetInstance().FindGroup(activityGroupId);
        // Both an interval and a window name are needed; otherwise the entry is hidden and the
        // click handler is never attached.
        if (updateInterval != 0 && !string.IsNullOrEmpty(winName))
        {
            // The first call is immediate, so the label is filled before the first interval
            // passes.
            InvokeRepeating("UpdateState", 0f, updateInterval);
        }
        else
        {
            this.SetRootActive(false);
            return;
        }
        
        //监听点击事件
        mActivityBtn.onClick=new UIEventListener.VoidDelegate(onBtn_Click);
    }

    private void onBtn_Click(GameObject caller)
    {
        DateTime now = MoDateUtil.Now;
        TimeRange tr = mGroup.time;
        DateTime end = tr.end;
        DateTime before = tr.start;
        DateTime mFirstStart, mFirstEnd;
        mGroup.time.HasFirstTimeRange(now, out mFirstStart, out mFirstEnd);

        // Comparisons are strict: at exactly mFirstStart, or at or before the group start, both
        // tests fail and the not-open message is shown.
        if (now < mFirstStart && now > before && prepareTimeCanEnter)
        {
            WindowActor.window.RedirectToWindow(winName, WindowActor.JumpType.forward);
        }
        else if (now > mFirstStart && now <end)
        {
            WindowActor.window.RedirectToWindow(winName, WindowActor.JumpType.forward);
        }
        else
        {
            MsgCenter.ShowMessage(MsgID.LIMIT_TIME_ACTIVITY_NO_OPEN);        
        }
    }

    void SetRootActive(bool active)
    {
        for (int i = 0;i < activeRoot.Length;i ++)
        {
            activeRoot[i].SetActive(active);
        }
    }

    void UpdateState()
    {
        // When no group was found for activityGroupId, the entry stays hidden on every poll.
        if (null == this.mGroup)
        {
            this.SetRootActive(false);
            return;
        }
        DateTime mNow = MoDateUtil.Now;
        TimeRange mTime = this.mGroup.time;
        DateTime mStart = mTime.start;                        // 活动开启时间

        DateTime mFirstStart, mFirstEnd;
        this.mGroup.time.HasFirstTimeRange(mNow, out mFirstStart, out mFirstEnd);       // 当前准备时间或者活动时间

        
        DateTime mOver = this.mGroup.time.end;      // 活动结束时间

        if ( mNow < mStart)
        {
            SetRootActive(false);
        }
        else if (mNow < mFirstStart)
        {
            // 开始至第一次
            TimeSpan mSpan = mFirstStart - mNow;
            int Days = mSpan.Days;
           
            // Example with beforeDays 2: 3 days 1 hour left gives Days 3 and hides the entry; 2
            // days 5 hours gives Days 2 and shows the text, then 2, then the unit text.
            if (Days > beforeDays)
            {
                SetRootActive(false);
            }
            else if (Days >= 1)
            {
                SetRootActive(true);
                if (isShowTimeSpan)
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_NEXT_START_TIME_TEXT) + Days + Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_TOGGLE_UNIT_TIME_TEXT);
                }
                else
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_NEXT_START_TIME_TEXT);
                }
            }
            else
            {
                // Under one day the countdown is hours, minutes and seconds with two digits each,
                // so 5 h 3 m 9 s prints 05:03:09.
                SetRootActive(true);
                int Hours = mSpan.Hours;
                if (isShowTimeSpan)
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_NEXT_START_TIME_TEXT) + "\n" + string.Format("{0:00}:{1:00}:{2:00}", Hours, mSpan.Minutes, mSpan.Seconds);
                }
                else
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_NEXT_START_TIME_TEXT);
                }
            }
        }
        else if (mNow < mFirstEnd)
        {
            // Inside the first sub-range the label counts down to its end, in the same day or
            // HH:mm:ss forms.
            SetRootActive(true);
            if (isShowTimeSpan)
            {
                TimeSpan mSpan = mFirstEnd - mNow;
                int Days = mSpan.Days;
                if (Days >= 1)
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_END_TIME_TEXT) + Days + Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_TOGGLE_UNIT_TIME_TEXT);
                }
                else
                {
                    mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_END_TIME_TEXT) + "\n" + string.Format("{0:00}:{1:00}:{2:00}", mSpan.Hours, mSpan.Minutes, mSpan.Seconds);
                }
            }
            else
            {
                mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_END_TIME_TEXT);
            }
        }
        else if (mNow < mOver)
        {
            // Between the first sub-range end and the group end only the next-begin text is shown,
            // with no countdown.
            SetRootActive(true);
            mTxtLeftTime.text = Strings.LookUpDictionary(GeneralConfigInfo.GeneralInfoType.ACTIVITY_NEXT_BEGIN_TIME_TEXT);
        }
        else
        {
            // Once the group is over the entry hides and polling stops; Start runs only once, so
            // the entry stays hidden for this component's life.
            SetRootActive(false);
            CancelInvoke("UpdateState");
        }
    }

    public void OnDestroy()
    {
        // Stops the repeating UpdateState poll started in Start.
        CancelInvoke("UpdateState");
    }
}
