/*
 * Drives the gate panel for the gang's grave fields (altars). It shows a boss icon and marks for
 * each altar, a refresh countdown, and a start button that is disabled while GraveManager reports
 * closed. Start requests a data sync unless UIStat already holds the loaded flag. It subscribes to
 * GRAVE_UPDATED and registers two daily time affairs around the round start that re-evaluate the
 * button. Update events only raise a flag, and the refresh itself happens in Update on the frame
 * loop; Update also ticks the countdown about once per second. OnDestroy removes both the listener
 * and the affairs.
 */
using UnityEngine;

using ElviTix.Sociaty;
using com.elvitix.mo.message;

public class SocFBGateItem : AutoBindMono
{
    const string GRAVE_FIELDS_LOADED = "gravefields.loaded";
    const int GRAVE_UPDATED = 0;
    const int LOADING_PLZ_WAIT = 303;
    const int TIME_SEC_REFRESH_TIP = 240394;
    const int GRAVES_WILL_REFRESH = 240612;

    /// <summary>
    /// 祭塔内的怪，未处于刷新状态时显示
    /// </summary>
    public UILabel mBossName;
    
    /// <summary>
    /// 祭塔刷新倒数时间
    /// </summary>
    public UILabel mCDTime;
    /// <summary>
    /// Countdown template whose CDTime placeholder is filled by UpdateCDTime.
    /// </summary>
    private string mGraveglossary;
    
    /// <summary>
    /// 按钮
    /// </summary>
    public ButtonAgent mStartBtn;
    
    /// <summary>
    /// 4个祭塔的Item
    /// </summary>
    public Transform[] mItems;
    
    /// <summary>
    /// 祭坛信息改变
    /// </summary>
    bool mGraveDatasChanged;
    
    /// <summary>
    /// The last value written to mCDTime; it is compared with the object != operator before the
    /// label is rewritten.
    /// </summary>
    object mOldTime;
    string mBtnBackup;
    bool mUpdateTimeEnable;
    float mUpdateTimeDelta;
    
    void Start()
    {
        // Saved before UpdateBtnState can replace the label, so the original text can be restored.
        mBtnBackup = mStartBtn.ButtonLabel;
        if (!UIStat.Instance.HasValue<bool>(GRAVE_FIELDS_LOADED))
        {
            // The sync is asked for only once the loaded flag is absent; Start_Click keys off the
            // same flag.
            GraveManager.Instance.SyncDatas();
        }
        UpdateDatas();
        GraveManager.Instance.eventCenter.AddEventListener(OnUpdateGrave, GRAVE_UPDATED);

        if (mStartBtn)
        {
            mStartBtn.onPress = Start_Click;
        }

        // GRAVE_ROUND_BEGIN is in seconds and is converted to hours of the day. The first affair
        // fires 600 s earlier; for example, 36000 s gives 9.83 h for the first affair and 10 h for
        // the second.
        TimeManager.Instance.RegistAffairs("socgate.graveReset.start", UpdateBtnState, TimeCycle.day, (GraveManager.Instance.GRAVE_ROUND_BEGIN - 600f) / 3600f, true);
        TimeManager.Instance.RegistAffairs("socgate.graveReset.end", UpdateBtnState, TimeCycle.day, GraveManager.Instance.GRAVE_ROUND_BEGIN / 3600f, true);
        // Applies the current state at once instead of waiting for the first affair.
        UpdateBtnState();
    }
    void OnDestroy()
    {
        GraveManager.Instance.eventCenter.RemoveEventListener(OnUpdateGrave, GRAVE_UPDATED);
        TimeManager.Instance.UnRegistAffairs("socgate.graveReset.start");
        TimeManager.Instance.UnRegistAffairs("socgate.graveReset.end");
    }
    void OnUpdateGrave(int what, object target, params object[] args)
    {
        // Only marks the data dirty; UpdateDatas runs in the next Update.
        mGraveDatasChanged = true;
    }
    void Start_Click(UnityEngine.GameObject go)
    {
        // Until the sync has set the flag, the player gets a wait notice instead of navigation.
        if (!UIStat.Instance.HasValue<bool>(GRAVE_FIELDS_LOADED))
        {
            MsgCenter.ShowMessage(LOADING_PLZ_WAIT);
            return;
        }

        // 打开祭塔副本选择面板
        WindowActor.Instance.RedirectToWindow("SocFB", WindowActor.JumpType.forward, go);
    }
    private void UpdateDatas()
    {
        if (mCDTime)
        {
            mGraveglossary = Strings.LookUpDictionary(TIME_SEC_REFRESH_TIP);
            UpdateCDTime();
            mUpdateTimeEnable = true;//只有祭塔数据与秒有关系，所以数据刷新时才执行
        }
        // Slot i shows grave id i + 1, so mItems[0] is grave 1. Empty slots and missing graves are
        // skipped.
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i])
            {
                GraveField grave = GraveManager.Instance.GetGrave(i + 1);
                if (grave != null)
                {
                    SetNode(mItems[i], grave);
                }
            }
        }
    }
    
    void SetNode(Transform t, GraveField gaveblock)
    {
        UISprite bossIcon = ComponentToolkit.FindChildByNameWithType<UISprite>(t.gameObject, "BossIcon");
        if (bossIcon)
        {
            GHelper.setSprite(bossIcon, gaveblock.bossData.iconName);
        }
        GameObject weakMark = ComponentToolkit.FindChildByName(t.gameObject, "WeakMark");
        if (weakMark)
        {
            // The weak mark needs the grave to be in the gang and still challengeable.
            weakMark.SetActive(gaveblock.isInSociaty && gaveblock.state == GraveBossState.CAN_CHG);
        }
        weakMark = ComponentToolkit.FindChildByName(t.gameObject, "WinMark");
        if (weakMark)
        {
            // Any state other than CAN_CHG shows the win mark.
            weakMark.SetActive(gaveblock.state != GraveBossState.CAN_CHG);
        }
    }
    private void UpdateCDTime()
    {
        if (!mCDTime) return;
        object currTime = 0;
        // Countdowns of 600 s or less display 0 instead of formatted time.
        if (GraveManager.Instance.graveDayCounter > 600)
        {
            currTime = Strings.FormatTime(GraveManager.Instance.graveDayCounter);
        }
        if (mOldTime != currTime)
        {
            mCDTime.Text = Strings.DefaultComplateStr(mGraveglossary, "CDTime", currTime);
            mOldTime = currTime;
        }
    }
    private void Update()
    {
        if (mUpdateTimeEnable)//每秒更新
        {
            // mUpdateTimeDelta starts at 0, so the first frame refreshes at once. After that it
            // counts down from 1 s of deltaTime between refreshes.
            if (mUpdateTimeDelta > 0)
            {
                mUpdateTimeDelta -= Time.deltaTime;
            }
            else
            {
                mUpdateTimeDelta = 1;
                UpdateCDTime();
            }
        }
        if (mGraveDatasChanged)
        {
            // Cleared before the refresh so that an event raised during it is not lost.
            mGraveDatasChanged = false;
            UpdateDatas();
        }
    }
    
    private void UpdateBtnState()
    {
        // The label swaps between the saved text and the refresh notice.
        mStartBtn.mbEnabled = !GraveManager.Instance.isClose;
        if (mStartBtn.mbEnabled)
        {
            mStartBtn.ButtonLabel = mBtnBackup;
        }
        else
        {
            mStartBtn.ButtonLabel = Strings.LookUpDictionary(GRAVES_WILL_REFRESH);
        }
    }
}
