/*
 * Shows a guild ruins activity with three fog areas and reflects each area's RuinsData.RuinsState
 * (unknow, fight, defeat, victory) through fog effects, completion marks and fight-log labels.
 * InitWindowInfo binds the window to the RuinsData held under DataManager.CURRENT_RUINS,
 * subscribes DataChanged and the reward callbacks, and builds the view. Start runs it, and
 * JumpToNewRuins runs it again when a different ruins opens; Update reads mRuinsData every frame,
 * so InitWindowInfo has to run first. Update counts down the remaining time and leaves through
 * onQuitConfirm when the activity ends or the guild link breaks. Button handlers open the invite,
 * fight-log and reward windows or enter an area's dungeon, and UpdRuinsState polls the ruins state
 * every 180 seconds.
 */
using UnityEngine;
using System.Collections;
using ElviTix.TableUtility;
using ElviTix.Common;
using System.Collections.Generic;
using ElviTix.Sociaty;

public class RuinsActivity : WindowActor
{
    /// <summary>
    /// Window name that onConfirm puts in a ShowWindow notify, so this window reopens after the
    /// Main scene loads.
    /// </summary>
    public const string mWinName = "RuinsActivity";
    /// <summary>
    /// Copied from mRuinsData.mMooCfg in InitWindowInfo; BtnGo_Click indexes its dungeonIdList by
    /// area to pick the dungeon.
    /// </summary>
    private SocityRuinsCfg m_ruinCfg;
    /// <summary>
    /// Set only in BtnGo_Click when an area is entered, so it stays null until the player picks
    /// one.
    /// </summary>
    private DungeonSchedule m_ruinTable;

    public UILabel mTxtLeftTime;
    public UILabel mTxtInviteMembers;
    public UILabel mTxtInitiator;
    /// <summary>
    /// The label, button and transform arrays are indexed by area index, the same index that
    /// mRuinsData.mFogState and fogEffect use.
    /// </summary>
    public UILabel[] mTxtDifficultDesc;
    public UILabel[] mTxtLV;
    public UILabel[] mTxtFightLog;
    public ButtonAgent mBtnRecord;
    public ButtonAgent mBtnRule;
    public ButtonAgent mBtnInvite;
    public ButtonAgent mBtnReward;
    public ButtonAgent[] mBtnGo;
    public ButtonAgent[] mBtnShow;
    public Transform[] mComplete;
    public Transform[] mEffectRoot;
    public Transform[] mTransformItem;
    public GameObject[] mReward;
    public GameObject mEffRoot;
    /// <summary>
    /// Index of the area whose button was clicked last, or -1 when the sender matched no button.
    /// </summary>
    private int mCurSel = 0;
	/// <summary>
	/// Set once the end-of-activity prompt has been shown, so Update does not show it again on
	/// later frames.
	/// </summary>
	private bool isQuit = false;	
	/// <summary>
	/// True when the local player's uid equals mRuinsData.mOpenPlayer; assigned in InitWindowInfo
	/// before InitUIEvents reads it.
	/// </summary>
	private bool bIsInitiator = false;
	private RuinsData mRuinsData;
	/// <summary>
	/// One effect handle per area, kept so that InitWindowInfo and PlayFogEffect can stop a playing
	/// effect before replacing it.
	/// </summary>
	Effect[] fogEffect = new Effect[3];
    /// <summary>
    /// Per area, true when BtnShow_Click has turned the go button into an invite prompt;
    /// BtnGo_Click then starts the invite flow instead of entering the dungeon.
    /// </summary>
    private bool[] mInvalidShow = new bool[3];

	protected override void Start()
	{
        InitWindowInfo();
	}

    public override string InitWindowName
    {
        get
        {
            return "RuinsActivity";
        }
    }

    public DungeonSchedule CurDungeonSchedule
    {
        get
        {
            return m_ruinTable;
        }
    }
    public DungeonSchedule curStage { get { return CurDungeonSchedule; } }

    /// <summary>
    /// Per-server, per-account key; server 3 and account 42 give "3.42.RuinsFirstEnter".
    /// InitWindowInfo uses it to play the rule button tween on the first visit only.
    /// </summary>
    public static string FirstEnterKey
    {
        get
        {
            return string.Format("{0}.{1}.RuinsFirstEnter", PlayerManager.GetInstance().mServerId, PlayerManager.GetInstance().mAccountId);
        }
    }

    /// <summary>
    /// Null while no data is bound; JumpToNewRuins compares it with the incoming id to decide
    /// whether to rebuild the window.
    /// </summary>
    public string RuinsID
    {
        get
        {
            return mRuinsData != null ? mRuinsData.mRuinsID : null;
        }
    }

    protected override void Update()
	{
        // Three conditions end the view: no current ruins entry, a member change flagged on the
        // data, or no guild (gangId 0). The quit prompt appears only when no rewards are pending
        // and no member change is flagged; in every case the timer is hidden.
        if (!DataManager.Instance.mActData.ContainsKey(DataManager.CURRENT_RUINS) || mRuinsData.IsGangMemberChange || SociatyManager.Instance.mInfo.gangId == 0)
        {
            if (mRuinsData.mRewards == null && !mRuinsData.IsGangMemberChange && !isQuit)
            {
                MsgCenter.ShowMessage(165, onQuitConfirm);
                isQuit = true;
            }
            mTxtLeftTime.gameObject.SetActive(false);
            return;
        }

        int leftTime = 0;
        // The initiator's time is computed from server time. The int cast applies before the
        // division by 1000. With a period of 3600 and a difference of 600000, this gives 3600 -
        // 600 = 3000.
        if (mRuinsData.mOpenPlayer == PlayerManager.GetInstance().mUid)
        {
            leftTime = GameDefines.ruinsPeriod - (int)(DataManager.Instance.mTimeData.mServerTime - new JDateTime(DataManager.Instance.mRuinsTime.mOpenTime.ToUniversalTime()).millisecond) / 1000;
        }
        else
        {
            // Other members use the seconds between mRuinsData.mOpenTime and MoDateUtil.baseDate,
            // with no reference to server time.
            leftTime = (int)(mRuinsData.mOpenTime - MoDateUtil.baseDate).TotalSeconds;
        }

        // Once the time runs out, the ruins entry is removed, so later frames take the first
        // branch; isQuit keeps the prompt from showing twice.
        if (leftTime < 0)
        {
            mTxtLeftTime.gameObject.SetActive(false);
            if (mRuinsData.mRewards == null && !mRuinsData.IsGangMemberChange && !isQuit)
            {
                DataManager.Instance.mActData.Remove(DataManager.CURRENT_RUINS);
                MsgCenter.ShowMessage(165, onQuitConfirm);
                isQuit = true;
            }
            return;
        }

        // 3725 seconds gives 3725/3600 = 1, 125/60 = 2 and a remainder of 5, which is "01:02:05".
        string leftTimeStr = string.Format("{0:00}:{1:00}:{2:00}", leftTime / 3600, (leftTime % 3600) / 60, leftTime % 60);
        // Both parameters must be declared before DefaultComplateStr fills the 240393 template on
        // the next line.
        UIParamsPool.Instance.Declare("CDTime", leftTimeStr);
        UIParamsPool.Instance.Declare("open", 0);
        mTxtLeftTime.text = Strings.LookUpDictionary(240377) + Strings.DefaultComplateStr(Strings.LookUpDictionary(240393));
    }

    /// <summary>
    /// Handler for RuinsData.OnDataChangedEvent. Types 0 to 2 are area indexes; 3 refreshes the
    /// reward button, 4 the member count and 5 the record button, which only the initiator sees.
    /// </summary>
    void DataChanged(int type, object obj = null)
    {
        switch (type)
        {
            case 0:
            case 1:
            case 2:
                if (mRuinsData.mFogState[type] == RuinsData.RuinsState.victory)
                {
                    // StartCoroutine cannot run on an inactive GameObject, so a hidden window
                    // skips the victory effect.
                    if (gameObject.activeSelf)
                    {
                        StartCoroutine(PlayFogEffect(type));
                    }
                }
                else if (mRuinsData.mFogState[type] != RuinsData.RuinsState.fight && mRuinsData.mFogState[type] != RuinsData.RuinsState.defeat)
                {
                    // States other than fight, defeat and victory have no log, so the label is
                    // hidden.
                    mTxtFightLog[type].gameObject.SetActive(false);
                }
                else
                {
                    ShowFightLog(type, mRuinsData.mFogState[type]);
                }
                break;
            case 3:
                mBtnReward.gameObject.SetActive(mRuinsData.IsGangMemberChange);
                break;
            case 4:
                mTxtInviteMembers.text = string.Format(Strings.LookUpDictionary(240324), mRuinsData.mJoinMemberInfo.Count, mRuinsData.mMaxMemberCount);
                break;
            case 5:
                if (mRuinsData.mOpenPlayer == PlayerManager.GetInstance().mUid)
                {
                    mBtnRecord.gameObject.SetActive(mRuinsData.mIsView);
                }
                break;
        }
    }

    /// <summary>
    /// Wires the button handlers and sets visibility from bIsInitiator and the data flags. The
    /// invite button is shown only to the initiator and can be pressed only while no member change
    /// is flagged.
    /// </summary>
    private void InitUIEvents()
    {
        if (mBtnRule)
        {
            mBtnRule.onClick = BtnRule_Click;
        }
        if (mBtnRecord)
        {
            mBtnRecord.onClick = BtnRecord_Click;
            mBtnRecord.gameObject.SetActive(bIsInitiator && mRuinsData.mIsView);
        }
        if (mBtnReward)
        {
            mBtnReward.onClick = BtnReward_Click;
            mBtnReward.gameObject.SetActive(bIsInitiator && mRuinsData.IsGangMemberChange && null == mRuinsData.mRewards);
            // The member-count label follows the initiator flag, but it is set only when the
            // reward button exists.
            mTxtInviteMembers.gameObject.SetActive(bIsInitiator);
        }
        if (mBtnInvite)
        {
            mBtnInvite.onClick = BtnInvite_Click;
            mBtnInvite.mActible = !mRuinsData.IsGangMemberChange && bIsInitiator;
            mBtnInvite.gameObject.SetActive(bIsInitiator);
        }
        for (int i = 0; i < mReward.Length; i++)
        {
            // Reward icons are plain GameObjects, so their clicks go through UIEventListener
            // rather than ButtonAgent.
            if (mReward[i])
            {
                UIEventListener.Get(mReward[i]).onClick = onRewardShow;
            }
        }
        for (int i = 0; i < mBtnGo.Length; i++)
        {
            mBtnGo[i].onClick = BtnGo_Click;
        }
        for (int i = 0; i < mBtnShow.Length; i++)
        {
            mBtnShow[i].onClick = BtnShow_Click;
        }
    }

    /// <summary>
    /// Checks run in this order: no gang data means message 143 and a member resync; gangMasreLv 1
    /// means message 148; a single member means 143 plus a refresh of members and gang attributes;
    /// otherwise InviteWindow opens. BtnGo_Click also calls this with a null sender.
    /// </summary>
    private void BtnInvite_Click(GameObject btn)
    {
        if (SociatyManager.Instance.mGangData == null)
        {
            MsgCenter.ShowMessageIgnoreSame(143);
            mRuinsData.SyncSociatyMemberInfo();
        }
        else if (SociatyManager.Instance.mGangData.gangMasreLv == 1)
        {
            MsgCenter.ShowMessageIgnoreSame(148);
        }
        else if (SociatyManager.Instance.mGangData.mMembers.Length == 1)
        {
            MsgCenter.ShowMessageIgnoreSame(143);
            SociatyManager.Instance.mGangData.GetMembers();

            // Requests fresh gang id, title, contribution and feats values for the local player.
            HeroToolkit.SyncPlayerAtt(null, new com.elvitix.mo.message.PlayerAttType[]{com.elvitix.mo.message.PlayerAttType.player_gang_id,
                com.elvitix.mo.message.PlayerAttType.player_gang_title,
                com.elvitix.mo.message.PlayerAttType.player_gang_contribution,
                com.elvitix.mo.message.PlayerAttType.player_gang_feats});
        }
        else
        {
            WindowActor.WindowStack.Instance.JumpToWindow("InviteWindow", WindowActor.JumpType.forward, this, null);
        }
    }

    private void BtnRecord_Click(GameObject ignored)
    {
        WindowActor.WindowStack.Instance.JumpToWindow("RuinsFightLog", WindowActor.JumpType.forward, this, null);
    }

    private void BtnRule_Click(GameObject btn)
    {
    }

    /// <summary>
    /// Sends the reward request once. The outcome comes back through HandleGetReward or
    /// HandleError, which set IsRuinsRewards; a later click then only hides the button.
    /// </summary>
    private void BtnReward_Click(GameObject btn)
    {
        if (!mRuinsData.IsRuinsRewards)
        {
            mRuinsData.SendGetReward();
        }
        else
        {
            mBtnReward.gameObject.SetActive(false);
        }
    }

    private void BtnGo_Click(GameObject btn)
    {
        // Finds the clicked area by comparing the sender with each go button's GameObject.
        mCurSel = -1;
        for (int i = 0; i < mBtnGo.Length; i++)
        {
            if (btn == mBtnGo[i].gameObject)
            {
                mCurSel = i;
                break;
            }
        }
        // When BtnShow_Click has turned this area's button into an invite prompt, the click starts
        // the invite flow.
        if (mInvalidShow[mCurSel])
        {
            BtnInvite_Click(null);
            return;
        }
        if (mCurSel >= 0 && mCurSel < mBtnGo.Length)
        {
            // A won area cannot be entered again. Message 137 names the winner looked up in the
            // gang, or an empty name when no gang data is loaded.
            if (mRuinsData.mFogState[mCurSel] == RuinsData.RuinsState.victory)
            {
                if (SociatyManager.Instance.mGangData != null)
                {
                    GangMember player = SociatyManager.Instance.mGangData.FindMember(mRuinsData.mPlayerInfos[mCurSel].playerId);
                    if (player != null)
                    {
                        UIParamsPool.Instance.Declare("heroName", player.playerName);
                    }
                }
                else
                {
                    UIParamsPool.Instance.Declare("heroName", string.Empty);
                }
                MsgCenter.ShowMessageIgnoreSame(137);
                return;
            }
            // mLastFogType stores the area as 1-based, so index 2 is stored as 3, before
            // EnterRuincFB starts the fight.
            m_ruinTable = TableManager.GetInstance().GetData<DungeonSchedule>(m_ruinCfg.dungeonIdList[mCurSel]);
            mRuinsData.mLastFogType = mCurSel + 1;
            mRuinsData.EnterRuincFB();
        }
    }

    /// <summary>
    /// Opens an area's detail tween and decides whether its go button enters the fight or becomes
    /// an invite prompt.
    /// </summary>
    private void BtnShow_Click(GameObject btn)
    {
        mCurSel = -1;
        int i;
        for (i = 0; i < mBtnShow.Length; i++)
        {
            if (btn == mBtnShow[i].gameObject)
            {
                mCurSel = i;
                break;
            }
        }
        if (mCurSel == -1)
        {
            return;
        }
        int desisionType = (int)mRuinsData.mFogState[mCurSel];
        if (bIsInitiator == true)
        {
            // An initiator who has personally won any area gets an invite prompt (text 240642)
            // instead of a fight for an unknow or defeat area; mInvalidShow records this for
            // BtnGo_Click.
            if (desisionType == (int)RuinsData.RuinsState.unknow || desisionType == (int)RuinsData.RuinsState.defeat)
            {
                for (int j = 0, count = mRuinsData.mPlayerInfos.Length; j < count; j++)
                {
                    if (mRuinsData.mPlayerInfos[j] == null) continue;

                    if (mRuinsData.mFogState[j] == RuinsData.RuinsState.victory && mRuinsData.mPlayerInfos[j].playerId == PlayerManager.GetInstance().mUid)
                    {
                        mBtnGo[mCurSel].text = Strings.LookUpDictionary(240642);
                        mBtnGo[mCurSel].mActible = true;
                        mBtnShow[mCurSel].m_Tween.Play(TweenCtrl.PlayMode.Forward);
                        mInvalidShow[mCurSel] = true;
                        return;
                    }
                }
            }
        }
        mInvalidShow[mCurSel] = false;
        // fight is shifted to the enum value just below it and defeat becomes 0; the result drives
        // the "type" template parameter, and the go button is enabled only when it is 0.
        if (desisionType == (int)RuinsData.RuinsState.fight)
        {
            --desisionType;
        }
        else if (desisionType == (int)RuinsData.RuinsState.defeat)
        {
            desisionType = 0;
        }
        UIParamsPool.Instance.Declare("type", desisionType);
        mBtnGo[mCurSel].text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240639));
        mBtnGo[mCurSel].mActible = desisionType == 0;
        mBtnShow[mCurSel].m_Tween.Play(TweenCtrl.PlayMode.Forward);
    }

    /// <summary>
    /// Gang data is needed to resolve player names, so the label is left unchanged without it. A
    /// fight shows 240640 with the fighter's name; other states fill 240360 with a win flag (1 for
    /// victory, 0 otherwise), the name or the numeric player id, and the area's FogName.
    /// </summary>
    private void ShowFightLog(int fogType, RuinsData.RuinsState type)
    {
        if (SociatyManager.Instance.mGangData == null) return;

        GangMember player = SociatyManager.Instance.mGangData.FindMember(mRuinsData.mPlayerInfos[fogType].playerId);
        if (type == RuinsData.RuinsState.fight)
        {
            UIParamsPool.Instance.Declare("playerName", player != null ? player.playerName : string.Empty);
            mTxtFightLog[fogType].text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240640));
        }
        else
        {
            UIParamsPool.Instance.Declare("win", type == RuinsData.RuinsState.victory ? 1 : 0);
            mTxtFightLog[fogType].text = Strings.DefaultComplateStr(
              string.Format(Strings.LookUpDictionary(240360), player != null ? player.playerName : mRuinsData.mPlayerInfos[fogType].playerId.ToString(),
              Strings.LookUpDictionary(mRuinsData.mMooCfg.FogName[fogType])));
        }
        mTxtFightLog[fogType].gameObject.SetActive(true);
        mTxtFightLog[fogType].GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.Forward);
    }

    /// <summary>
    /// Detaches from RuinsData and the gang quit event so the shared data does not call back into a
    /// destroyed window, then stops the UpdRuinsState polling.
    /// </summary>
    protected override void OnDestroy()
    {
        mRuinsData.OnDataChangedEvent -= DataChanged;
        mRuinsData.OnGetRewardEvent = null;
        mRuinsData.OnGetRewardErrorEvent = null;

        if (SociatyManager.Instance != null)
        {
            SociatyManager.Instance.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
        }

        base.OnDestroy();
        CancelInvoke("UpdRuinsState");
    }

    protected override bool OnWindowEvent(WindowEvent e)
	{
		switch (e) {
		case WindowEvent.onCreated:
			break;
		case WindowEvent.onGainedFocus:
            // Runs when returning from another window: the reward button shows only for the
            // initiator, with a member change flagged, the reward not yet taken and no rewards
            // pending. The method returns true for every event.
            mBtnReward.gameObject.SetActive(mRuinsData.mOpenPlayer == PlayerManager.GetInstance().mUid && mRuinsData.IsGangMemberChange && !mRuinsData.IsRuinsRewards && null == mRuinsData.mRewards);
			break;
		}
		return true;
	}

    /// <summary>
    /// Maps the stopped effect's parent back to its area index and shows the victory log once the
    /// clearing effect ends.
    /// </summary>
    void OnEffectCallback(Effect.EventType type, Effect effect, GameObject parent)
    {
        if (type == Effect.EventType.Stop)
        {
            int mCurIndex = -1;
            for (int i = 0; i < mEffectRoot.Length; ++i)
            {
                if (mEffectRoot[i].gameObject == parent)
                {
                    mCurIndex = i;
                    break;
                }
            }
            if (mCurIndex != -1)
            {
                ShowFightLog(mCurIndex, RuinsData.RuinsState.victory);
            }
        }
    }

    IEnumerator PlayFogEffect(int fogType)
    {
        // The played-once flag is stored in player prefs under the ruins id joined with the area
        // index, e.g. id "r7" and area 1 give "r7" + 1 = "r71".
        bool isCompleted = RecordManager.Instance.mPlayerPrefs.GetBoolean(mRuinsData.mRuinsID + fogType);

        mComplete[fogType].gameObject.SetActive(true);
        if (!isCompleted)
        {
            // The clearing effect 1190 plays only the first time, after half a second; later
            // visits show the victory log straight away.
            yield return new WaitForSeconds(0.5f);

            if (fogEffect[fogType] != null)
            {
                fogEffect[fogType].stop();
            }
            fogEffect[fogType] = EffectManager.Instance.play(1190, null, mEffectRoot[fogType].gameObject, OnEffectCallback);

            RecordManager.Instance.mPlayerPrefs.SetBoolean(mRuinsData.mRuinsID + fogType, true);
        }
        else
        {
            ShowFightLog(fogType, RuinsData.RuinsState.victory);
        }
        yield return null;
    }

    /// <summary>
    /// Started by InitWindowInfo when rewards are pending; opens RuinsRewardWindow after one
    /// second.
    /// </summary>
    IEnumerator PlayTweenCtrl()
    {
		yield return new WaitForSeconds (1);
		WindowActor.WindowStack.Instance.JumpToWindow("RuinsRewardWindow", JumpType.forward, this);
	}

    void onRewardShow(GameObject btn)
    {
        RuinsShowReward detail = btn.GetComponent<RuinsShowReward>();
        if (null != detail)
        {
            detail.ShowRewardInfo();
        }
    }

    /// <summary>
    /// Stops the reward tween and fills the item slots in order: with 2 rewards and 4 slots, slots
    /// 0 and 1 are shown and slots 2 and 3 hidden. It then clears mRewards and sets IsRuinsRewards,
    /// so the reward is not requested again.
    /// </summary>
    private void HandleGetReward()
    {
        TweenCtrl tc = mEffRoot.GetComponent<TweenCtrl>();
        if (null != tc)
        {
            tc.enabled = false;
            mEffRoot.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        }
        for (int j = 0; j < mTransformItem.Length; ++j)
        {
            if (j < mRuinsData.mRewards.Count)
            {
                ItemView cell = mTransformItem[j].GetComponent<ItemView>();
                cell.SetReward(mRuinsData.mRewards[j], false, true);
                mTransformItem[j].gameObject.SetActive(true);
            }
            else
            {
                mTransformItem[j].gameObject.SetActive(false);
            }
        }
        mBtnReward.gameObject.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.Forward);
        mRuinsData.mRewards = null;
        mRuinsData.IsRuinsRewards = true;
    }

    /// <summary>
    /// A failed request is treated as taken: pending rewards are dropped and the button is hidden,
    /// so no retry happens.
    /// </summary>
    private void HandleError()
    {
        mRuinsData.mRewards = null;
        mRuinsData.IsRuinsRewards = true;
        mBtnReward.gameObject.SetActive(false);
    }

    /// <summary>
    /// args[0] is expected to be the GangMember who quit. If the local player left, the ruins entry
    /// is dropped and message 160 shown; if the initiator left, the member-change flag is set and
    /// message 161 shown.
    /// </summary>
    void SociatyMemberQuitEvent(GangEvent eventType, object handle, params object[] args)
    {
        GangMember dt = args[0] as GangMember;
        if (dt.playerId == PlayerManager.GetInstance().mUid)
        {
            DataManager.Instance.mActData.Remove(DataManager.CURRENT_RUINS);
            MsgCenter.ShowMessage(160, onQuitConfirm);
        }
        else if (dt.playerId == mRuinsData.mOpenPlayer)
        {
            mRuinsData.IsGangMemberChange = true;
            MsgCenter.ShowMessage(161, onQuitConfirm);
        }
    }

    private bool onQuitConfirm(int id)
    {
        // Buttons 1 and 3 close the fight-log and invite windows if open, then step back from this
        // window; the result is true for any id.
        if (id == 1 || id == 3)
        {
            if (WindowManager.Instance.findWindow("RuinsFightLog"))
            {
                WindowActor.WindowStack.Instance.CloseWindowTotally("RuinsFightLog");
            }
            if (WindowManager.Instance.findWindow("InviteWindow"))
            {
                WindowActor.WindowStack.Instance.CloseWindowTotally("InviteWindow");
            }
            WindowActor.mainStack.JumpToWindow(null, WindowActor.JumpType.forback, this);
            return true;
        }
        return true;
    }

    public void InitWindowInfo()
    {
        // Detaches the handlers of a previously bound RuinsData, so a rebuild from JumpToNewRuins
        // does not subscribe the same window twice.
        if (mRuinsData != null)
        {
            mRuinsData.OnDataChangedEvent -= DataChanged;
            mRuinsData.OnGetRewardErrorEvent = null;
            mRuinsData.OnGetRewardEvent = null;
        }
        for (int j = 0; j < fogEffect.Length; ++j)
        {
            if (fogEffect[j] != null)
            {
                fogEffect[j].stop();
            }
        }
        mRuinsData = DataManager.Instance.mActData[DataManager.CURRENT_RUINS];
        m_ruinCfg = mRuinsData.mMooCfg;
        // Back from an area's fight: the next battle is no ruins fight.
        GGameLogic.currentSubGameType = (int)GameType.GAME_TYPE_SINGLE;
        GGameLogic.fightType = 0;
        mRuinsData.OnDataChangedEvent += DataChanged;
        mRuinsData.OnGetRewardEvent = HandleGetReward;
        mRuinsData.OnGetRewardErrorEvent = HandleError;
        // The first state check runs immediately, then every 180 seconds.
        InvokeRepeating("UpdRuinsState", 0f, 180f);
        bIsInitiator = (mRuinsData.mOpenPlayer == PlayerManager.GetInstance().mUid);

        if (null != mRuinsData.mRewards)
        {
            StartCoroutine(PlayTweenCtrl());
        }

        InitUIEvents();
        // Asks the server for the ruins state only when the fight-log state has not been synced
        // yet.
        if (!mRuinsData.IsFightLogStateSync)
        {
            mRuinsData.SyncRuinsInfo();
        }
        // For each area: a victory not yet recorded plays 1190 and records it, a recorded victory
        // shows its log, and any other state plays fog effect 1189 and shows a log for fight or
        // defeat.
        if (!mRuinsData.IsGangMemberChange)
        {
            for (int i = 0; i < fogEffect.Length; ++i)
            {
                bool isCompleted = RecordManager.Instance.mPlayerPrefs.GetBoolean(mRuinsData.mRuinsID + i);
                bool isComplete = mRuinsData.mFogState[i] == RuinsData.RuinsState.victory;
                mTxtFightLog[i].gameObject.SetActive(false);
                if (isComplete)
                {
                    if (!isCompleted)
                    {
                        fogEffect[i] = EffectManager.Instance.play(1190, null, mEffectRoot[i].gameObject, OnEffectCallback);
                        RecordManager.Instance.mPlayerPrefs.SetBoolean(mRuinsData.mRuinsID + i, true);
                    }
                    else
                    {
                        ShowFightLog(i, RuinsData.RuinsState.victory);
                    }
                }
                else
                {
                    fogEffect[i] = EffectManager.Instance.play(1189, null, mEffectRoot[i].gameObject);
                    if (mRuinsData.mFogState[i] == RuinsData.RuinsState.fight || mRuinsData.mFogState[i] == RuinsData.RuinsState.defeat)
                    {
                        ShowFightLog(i, mRuinsData.mFogState[i]);
                    }
                }
                mComplete[i].gameObject.SetActive(isComplete);
            }
        }
        else
        {
            // After a member change every area shows its completion mark and no fight log.
            for (int i = 0; i < mComplete.Length; ++i)
            {
                mComplete[i].gameObject.SetActive(true);
                mTxtFightLog[i].gameObject.SetActive(false);
            }
        }

        // Fills difficulty descriptions and levels from the config lists, indexed in parallel with
        // the description labels.
        for (int i = 0; i < mTxtDifficultDesc.Length; i++)
        {
            mTxtDifficultDesc[i].text = Strings.LookUpDictionary(mRuinsData.mMooCfg.mapDescList[i]);
            mTxtLV[i].text = Strings.LookUpDictionary(240359) + mRuinsData.mMooCfg.difficultLevelList[i];
        }
        mTxtInviteMembers.text = string.Format(Strings.LookUpDictionary(240324), mRuinsData.mJoinMemberInfo.Count, mRuinsData.mMaxMemberCount);
        // No guild removes the ruins entry and quits with message 160. If the gang is loaded but
        // the initiator is missing from it, the member-change flag is set with message 161.
        // Otherwise the timer and quit listener start, and non-initiators see who opened the
        // ruins.
        if (SociatyManager.Instance.mInfo.gangId == 0)
        {
            mTxtInitiator.gameObject.SetActive(false);
            DataManager.Instance.mActData.Remove(DataManager.CURRENT_RUINS);
            MsgCenter.ShowMessage(160, onQuitConfirm);
        }
        else if (SociatyManager.Instance.mGangData != null && SociatyManager.Instance.mGangData.FindMember((int)mRuinsData.mOpenPlayer) == null)
        {
            mTxtInitiator.gameObject.SetActive(false);
            mRuinsData.IsGangMemberChange = true;
            MsgCenter.ShowMessage(161, onQuitConfirm);
        }
        else
        {
            mTxtLeftTime.gameObject.SetActive(true);
            SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            if(!bIsInitiator)
            {
                GangMember dt = SociatyManager.Instance.mGangData.FindMember((int)mRuinsData.mOpenPlayer);
                if (dt != null)
                {
                    mTxtInitiator.text = string.Format(Strings.LookUpDictionary(240361), dt.playerName);
                }
                mTxtInitiator.gameObject.SetActive(true);
            }
            else
            {
                mTxtInitiator.gameObject.SetActive(false);
            }
        }
        // The rule button tween plays once per server and account, keyed by FirstEnterKey.
        if (!RecordManager.Instance.mPlayerPrefs.GetBoolean(FirstEnterKey, false))
        {
            mBtnRule.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.Forward);
            RecordManager.Instance.mPlayerPrefs.SetBoolean(FirstEnterKey, true);
        }
    }

	/// <summary>
	/// Closes chat. If an open window shows a different ruins, its child windows are closed and the
	/// window is rebuilt for the new data before it is brought forward.
	/// </summary>
	public static void JumpToNewRuins(string ruinsId)
	{
		WindowActor.WindowStack.Instance.CloseWindowTotally("ChatWindow");
		RuinsActivity window = WindowManager.Instance.findWindow("RuinsActivity") as RuinsActivity;

        if (null != window && window.RuinsID != ruinsId)
        {
            if (WindowManager.Instance.findWindow("RuinsRewardWindow"))
            {
                WindowActor.WindowStack.Instance.CloseWindowTotally("RuinsRewardWindow");
            }
            if (WindowManager.Instance.findWindow("RuinsFightLog"))
            {
                WindowActor.WindowStack.Instance.CloseWindowTotally("RuinsFightLog");
            }
            if (WindowManager.Instance.findWindow("InviteWindow"))
            {
                WindowActor.WindowStack.Instance.CloseWindowTotally("InviteWindow");
            }
            window.InitWindowInfo();
        }
        WindowActor.mainStack.JumpToWindow("RuinsActivity", WindowActor.JumpType.forward);
	}

	/// <summary>
	/// Static confirm callback for buttons 1 and 3. From a battle, it closes BattleWindow, queues a
	/// notify to show this window and loads Main. When Main is already loaded, it resumes GRoot and
	/// jumps back here. It always returns true.
	/// </summary>
	public static bool onConfirm(int btnType)
	{
		if (btnType == 3 || btnType == 1)
        {
            var t = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
            if (null != t)
            {
                t.closeWindow();
                DataManager.Instance.mNotifyData.addNotify(NotifyData.NotifyType.ShowWindow, RuinsActivity.mWinName, false);
                SceneManager.Instance.loadScene("Main", null, true);
            }
            else if (Application.loadedLevelName.Contains("Main"))
            {
                GRoot.inst.play();
                WindowActor.mainStack.JumpToWindow("RuinsActivity", WindowActor.JumpType.forback);
            }
        }
		return true;
	}

    /// <summary>
    /// Called by name through InvokeRepeating, so the method name must match the string in
    /// InitWindowInfo and OnDestroy.
    /// </summary>
    void UpdRuinsState()
    {
        if(mRuinsData != null)
        {
            mRuinsData.RuinsStateCheck();
        }
    }
}
