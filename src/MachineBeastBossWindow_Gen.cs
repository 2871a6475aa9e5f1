/*
 * Drives the guild machine-beast boss window. It shows the boss's level, state and record, and
 * lets a permitted member schedule the next fight by picking a weekday, hour, minute and reward
 * level. It also handles signing up for the fight and entering a running one. The shared
 * SociatyMachineBeast object is read on open, or fetched first when no cached copy exists. Its
 * dataChange events then re-run InitSetFightButton and InitInfo, so every server update redraws
 * the buttons and labels from that one object. Confirming a time sends a manager_gboss command,
 * and entering a fight sends CSEnterGBoss to the chat server.
 */
using System;
using UnityEngine;
using ElviTix.Sociaty;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using UModule.Net;

public class MachineBeastBossWindow : WindowActor
{
	public const string WINDOW_NAME = "MachineBeastBossWindow";
    /// <summary>
    /// Weekday last read from the selected week surface by GetWeekDayIndex, with 1 to 7 and 7 for
    /// the "日" label.
    /// </summary>
    private int m_iWeekDay = 1;

//public fileds
public UILabel m_labelCurWorldLv;
public UILabel m_labelCurState;
public UILabel m_labelRecord;
public ButtonAgent m_btnSet;
public ButtonAgent m_btnFast;
public ButtonAgent m_btnHelp;
public ButtonAgent m_btnFight;
public ButtonAgent m_btnTips;
public ButtonAgent m_btnQuick;
public Artascope m_swtWeek;
public Artascope m_swtHour;
public Artascope m_swtMinute;
public Artascope m_swtLv;
public Transform m_TransHourRoot;
public Transform m_TransLvRoot;
public Transform m_TransRobot;
public Transform m_TransMachineSub;
public UIToggle[] m_toggles;
public GameObject[] m_Rewards;
public MapChildrenTrans m_MapChildTrans;
/// <summary>
/// Step, in minutes, used to round the default minute and to page the minute switcher; 0 falls back
/// to 10.
/// </summary>
public int m_iSetTimeInterval;
//private fileds
private SociatyMachineBeast m_MachineSB;
private int m_iHour;
private int m_iMinute;
private int m_iLvReward;//the level of world boss we use to get reward 
/// <summary>
/// Set just before this window sends the schedule command, so the setBoss event can tell its own
/// change from one made elsewhere.
/// </summary>
private bool m_bSetBeastTime;
public bool m_bShowTips;
private bool m_bIsOpenTime;
private bool m_bChonen;
private bool m_bTipsOpened;
private int m_iWorldBossNum;
/// <summary>
/// Configured minute offset from server midnight; midnight plus this many minutes bounds the
/// early-day scheduling window in BtnOk_Click and InitSetFightButton.
/// </summary>
private int	m_iMinSignIn;
private DateTime m_openConfirmTime;
private Effect m_miniBoss;
/// <summary>
/// Becomes true once the scheduling panel has been filled; the switcher callbacks play their click
/// sound only while it is set.
/// </summary>
private bool m_IgnoreDragCallback;
private DateTime m_sevStart;
/// <summary>
/// Whether the current member holds the manager_gboss permission, which controls who may see and
/// use the schedule button.
/// </summary>
private bool m_bHasRight;

//pseudo properties
public override string windowName
{
	get 
	{
		return "MachineBeastBossWindow";
	}
}
/// <summary>
/// Key for a per-user, per-server flag in local data that records that the help button's tween has
/// already been played once.
/// </summary>
private string bossTipKey
{
    get { return  string.Format("{0}.{1}.MachineBeastBossFirstEnter", PlayerManager.GetInstance().m_iUserID, PlayerManager.GetInstance().server_codename); }
}
private string tipSetTimeLastTime 
{
    get
    { return string.Format("{0}.{1}.LastTipSetTime", PlayerManager.GetInstance().m_iUserID, PlayerManager.GetInstance().server_codename); }
}

private string tipOpenTimeLastTime
{
    get
    { return string.Format("{0}.{1}.LastTipOpenTime", PlayerManager.GetInstance().m_iUserID, PlayerManager.GetInstance().server_codename); }
}
protected override void Start()
{
    // A player with no guild (gangId 0) cannot use this window, so it closes itself before any
    // listener is added.
    if(SociatyManager.GetInstance().grpPlayerPro.gangId == 0)
    {
        windowManager.CloseWindowTotally(windowName);
        return;
    }
    
    m_bHasRight = SociatyManager.GetInstance().grpPlayerPro.HasPermission(GangCMDID.manager_gboss);
    m_iWorldBossNum = MainToolkit.ConstInteger(90);
    m_iMinSignIn = MainToolkit.ConstInteger(25);
	SociatyManager.GetInstance().AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    // The help tween plays only on the first visit for this user and server; the flag is saved
    // right after so later visits skip it.
    if (!RecordManager.GetInstance().GetLocalData().GetBoolean(bossTipKey, false))
    {
        m_btnHelp.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.Forward);
        RecordManager.GetInstance().GetLocalData().SetBoolean(bossTipKey, true);
    }
    m_MachineSB = SociatyManager.GetInstance().grpPlayerPro.objGBoss;
    // With no cached boss data, the UI is built only after GetBeastInfo answers and DataChange
    // runs getBeast. InitUIEvents is called from there on this path.
    if(m_MachineSB == null)
    {
        SociatyManager.GetInstance().grpPlayerPro.objGBoss = new SociatyMachineBeast();
        m_MachineSB = SociatyManager.GetInstance().grpPlayerPro.objGBoss;
        m_MachineSB.dataChange += DataChange;
        m_MachineSB.GetBeastInfo();
    }
    else
    {
        m_MachineSB.dataChange += DataChange;
        InitUIEvents();
        InitInfo();
    }
}

protected override void Update()
{
    if (m_bIsOpenTime)
    {
        // Once server time passes openReadyTime, the countdown invoke stops and the state label
        // switches to a fixed dictionary text.
        if(MoDateUtil.ServerNow > m_MachineSB.openReadyTime)
        {
            CancelInvoke("ShowCDTime");
            m_bIsOpenTime = false;
            m_labelCurState.text = Strings.LookUpDictionary(240507, new string[0]);
        }   
    }

    if(m_bTipsOpened)
    {
        string strTimeKey  = string.Empty;
        if (m_MachineSB.bossEndTime == 0)
        {
            strTimeKey = tipSetTimeLastTime;
        }
        else
        {
            if(m_MachineSB.worldBoss == null && MoDateUtil.ServerNow > m_MachineSB.updTime)
            {
                strTimeKey = tipOpenTimeLastTime;
            }
        }

        if (string.IsNullOrEmpty(strTimeKey))
        {
            return;
        }
    }
}

private void ShowCDTime()
{
    // Declares "today" as 0 when openReadyTime falls on the same calendar day as server now, else
    // 1, for the dictionary template. The remaining time is then appended as HH:MM:SS.
    UIParamsPool.GetInstance().Declare("today", m_MachineSB.openReadyTime.Day == MoDateUtil.ServerNow.Day ? 0 : 1);
    TimeSpan t = m_MachineSB.openReadyTime - MoDateUtil.ServerNow;
    m_labelCurState.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240529, new string[0]) , new object[0]) + string.Format( "{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds );
}

private void InitSetFightButton()
{
    // Rebuilds the fight, sign-up and quick buttons from scratch on every data change. Cancelling
    // the repeating updateSetState first keeps repeated calls from stacking several copies of the
    // poll.
    m_btnFight.gameObject.SetActive(false);
    CancelInvoke("updateSetState");

    // The sign-up button is shown only when this user is not in gboss_ids, no boss state is
    // recorded and no world boss is running.
    if (!m_MachineSB.gboss_ids.Contains(PlayerManager.GetInstance().m_iUserID) && m_MachineSB.BossState == GBossState.NONE && m_MachineSB.worldBoss == null)
    {
        m_btnTips.gameObject.SetActive(true); 
    }
    else
    {
        m_btnTips.gameObject.SetActive(false);
    }

     m_sevStart = JDateTime.MillisecondsToLocalTime(m_MachineSB.servicdTime);
     // For a member with permission and no boss state, the schedule button shows at once when
     // bossEndTime is 0. If updTime equals the converted service time, a 0.5 s poll decides
     // instead.
     if (m_bHasRight && m_MachineSB.BossState == GBossState.NONE)
     {
         if (m_MachineSB.bossEndTime == 0)
         {
             m_btnFight.gameObject.SetActive(true);
         }
         else if (m_MachineSB.updTime == m_sevStart)
         {
             InvokeRepeating("updateSetState", 0.0f, 0.5f);
         }
     }
     // Members without permission get the same poll, but updateSetState never shows the button for
     // them.
     if (m_bHasRight == false)
     {
         if (m_MachineSB.BossState == GBossState.NONE)
         {
             if (m_MachineSB.bossEndTime == 0 || m_MachineSB.updTime == m_sevStart)
             {
                 InvokeRepeating("updateSetState", 0.0f, 0.5f);
             }
         }
     }
     // Hides the just-shown schedule button when a fight would not fit. For example, with
     // m_iMinSignIn 30 and m_iWorldBossNum 600, at 00:25 the window ends at 00:30 and 00:25 plus
     // 600 s passes it, so the button hides. It also hides while openReadyTime plus
     // m_iWorldBossNum seconds is still ahead of now.
     if (m_btnFight.gameObject.activeSelf)
     {
         DateTime dtSev = MoDateUtil.ServerNow;
         DateTime dt = new System.DateTime(dtSev.Year, dtSev.Month, dtSev.Day);
         dt = dt.AddMinutes(m_iMinSignIn);
         if (MoDateUtil.ServerNow < dt)
         {
             DateTime dtTimeOut = MoDateUtil.ServerNow;
             if (dtTimeOut.AddSeconds(m_iWorldBossNum) > dt)
             {
                 m_btnFight.gameObject.SetActive(false);
             }
         }
         if (m_MachineSB.openReadyTime.AddSeconds(m_iWorldBossNum) > MoDateUtil.Now)
         {
             m_btnFight.gameObject.SetActive(false);
         }
     }

    // The quick (enter) button appears only while a world boss object exists.
    if(m_MachineSB.worldBoss == null)
    {
        m_btnQuick.gameObject.SetActive(false);
    }
    else
    {
        m_btnQuick.gameObject.SetActive(true);
        m_btnQuick.labelText = Strings.LookUpDictionary(240500, new string[0]);
    }
    // Remap runs after the buttons' visibility changes so the mapped child layout follows the new
    // set of active buttons.
    m_MapChildTrans.Remap();
}

/// <summary>
/// Wires button and switcher callbacks and then lays out the buttons. It runs once per open, either
/// directly from Start or from the getBeast event.
/// </summary>
private void InitUIEvents()
{

	m_btnQuick.onButtonClick = BtnBossFight_Click;
    m_btnFight.onButtonClick = BtnBossSet_Click;
	m_btnHelp.onButtonClick = BtnRule_Click;
	m_btnFast.onButtonClick = BtnCloseSet_Click;
	m_btnSet.onButtonClick = BtnOk_Click;
	m_btnTips.onButtonClick = BtnTips_Click;

	InitSetFightButton();	
    m_swtWeek.surfaceCallback = SurfaceWeekSwitchClick;
    m_swtHour.surfaceCallback = SurfaceHourSwitchClick;
    m_swtMinute.surfaceCallback = SurfaceMinuteSwitchClick;
    m_swtLv.surfaceCallback = SurfaceLvSwitchClick;

	for (int i = 0; i < m_toggles.Length; i++)
    {
        EventDelegate.Add(m_toggles[i].onChange, onSelectChanged);
        // Toggle i stands for reward level i + 1, so toggles above the beast's lv are hidden; with
        // lv 2 only the first two stay visible.
        if ( i + 1 > m_MachineSB.lv)
        {
            m_toggles[i].gameObject.SetActive(false);
        }
    }

    for (int i = 0; i < m_Rewards.Length; ++i)
    {
        if (null != m_Rewards[i])
        {
            UIEventListener.Get(m_Rewards[i]).onClick = onRewardShow;
        }
    }
}

private void BtnBossFight_Click(GameObject go)
{
    // Entering first syncs the gang boss reward attribute, then continues in onGetGBossReward.
    if(m_MachineSB.worldBoss != null)
    {
        HeroToolkit.SyncPlayerAtt(onGetGBossReward, PlayerAttType.player_gang_gbossReward);
    }
}

private void BtnBossSet_Click(GameObject go)
{
    // Fills the scheduling panel only when it is closed, so reopening does not overwrite a
    // selection that is still showing.
    if (!m_TransMachineSub.gameObject.activeSelf)
    {
        DateTime vaildTime = MoDateUtil.ServerNow;
        // The week template takes the DayOfWeek number, where Sunday is 0.
        UIParamsPool.GetInstance().Declare("week", (int)vaildTime.DayOfWeek);
        m_swtWeek.m_Surface[0].m_Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240501, new string[0]), new object[0]);
        m_swtWeek.ResetSurface();

        int setInter = 10;
        if (m_iSetTimeInterval != 0)
        {
            setInter = m_iSetTimeInterval;
        }

        // Rounds the current minute up to the next step. With step 10, minute 43 gives 50 and
        // minute 40 stays 40. Minute 55 gives 60, which rolls to minute 0 of the next hour, so
        // 23:55 becomes 0:00.
        int totalMinute = vaildTime.Minute % setInter != 0 ? (vaildTime.Minute / setInter + 1) * setInter : vaildTime.Minute;
        int finalHour = vaildTime.Hour;
        if(totalMinute == 60)
        {
            finalHour = (vaildTime.Hour + 1) % 24;
            totalMinute = 0;
        }

        m_swtHour.m_Surface[0].m_Label.text = finalHour.ToString();
        m_swtHour.ResetSurface();

        m_swtMinute.m_Surface[0].m_Label.text = totalMinute.ToString();
        m_swtMinute.ResetSurface();

        // The boss level picks the picker. Above 3, the level switcher starts at the current
        // level. At 2 or 3, the toggle root is shown. At 1 or below, the hour root is shown and
        // the reward level is fixed at 1.
        if (m_MachineSB.worldBossInfo.level > 3)
        {
            UIParamsPool.GetInstance().Declare( "Player_LV", m_MachineSB.worldBossInfo.level );
            m_swtLv.m_Surface[0].m_Label.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240133, new string[0]) , new object[0]);
            m_swtLv.ResetSurface();
            m_swtLv.gameObject.SetActive(true);
            m_TransHourRoot.gameObject.SetActive(false);
            m_TransLvRoot.gameObject.SetActive(false);
        }
        else
        {
            m_swtLv.gameObject.SetActive(false);
            if (m_MachineSB.worldBossInfo.level > 1)
            {
                m_TransHourRoot.gameObject.SetActive(false);
                m_TransLvRoot.gameObject.SetActive(true);
            }
            else
            {
                m_TransLvRoot.gameObject.SetActive(false);
                m_TransHourRoot.gameObject.SetActive(true);
                m_iLvReward = 1;
            }
        }

        m_TransMachineSub.gameObject.SetActive(true);
        // Set only after the ResetSurface calls above.
        m_IgnoreDragCallback = true;
    }
}

private void BtnRule_Click(GameObject go)
{
}

void onRewardShow(GameObject go)
{
    RuinsShowReward reward = go.GetComponent<RuinsShowReward>();
    if(null != reward)
    {
        reward.ShowRewardInfo();
    }
}

void BtnTips_Click(GameObject go)
{
    m_MachineSB.GBossSignUp(HandleGBossSignUp);
}

void ChatWith(WindowActor other)
{
    ChatWindow targetAsChatWindow = other as ChatWindow;
    if (targetAsChatWindow)
    {
        GangMember m = SociatyManager.GetInstance().grpPlayerPro.grpMemberRoteInfo;
        ChatData data = DataManager.GetInstance().ChatData;
        ChatData.Contacter contacter = data.getContacter(m.iPlayerID, false);
        if (contacter == null)
        {
            FriendInfo info = new FriendInfo();
            info.playerID = m.iPlayerID;
            info.name     = m.sName;
            info.isOnline = (m.bIsOnline) ? (1): (0);
            info.level    = m.iLevel;
            contacter = data.addContacter(info);
        }
        targetAsChatWindow.switchChat(ChatData.ChatType.Private, contacter);
        return ;
    }
}

void BtnOk_Click(GameObject go)
{
    // Builds the chosen time on today's server date from m_iHour and m_iMinute, and also builds
    // the window end at midnight plus m_iMinSignIn minutes. strSetInt is that end minus
    // m_iWorldBossNum seconds, the latest start shown to the user.
    DateTime vaildTime = MoDateUtil.ServerNow;
    m_openConfirmTime = new DateTime(vaildTime.Year, vaildTime.Month, vaildTime.Day);
    DateTime fastValidTimeEnd = m_openConfirmTime.AddMinutes(m_iMinSignIn);
    m_openConfirmTime = m_openConfirmTime.AddHours(m_iHour);
    m_openConfirmTime = m_openConfirmTime.AddMinutes(m_iMinute);

    string strSetInt = string.Format("{0:00}:{1:00}", fastValidTimeEnd.AddSeconds(-m_iWorldBossNum).Hour, fastValidTimeEnd.AddSeconds(-m_iWorldBossNum).Minute);

    // A chosen time already past today is rejected if it lies after the window end. It is also
    // rejected if a fight of m_iWorldBossNum seconds would run past that end. Otherwise it moves
    // to tomorrow. With end 00:30 and 600 s, a past time of 00:10 becomes tomorrow 00:10, and
    // 00:25 is refused with strSetInt "00:20".
    if (m_openConfirmTime < vaildTime)
    {
        if (m_openConfirmTime > fastValidTimeEnd)
        {
            MsgCenter.ShowMessage(195);
            return;
        }

        if (m_openConfirmTime.AddSeconds(m_iWorldBossNum) > fastValidTimeEnd)
        {
            UIParamsPool.GetInstance().Declare("validTime", strSetInt);
            MsgCenter.ShowMessage(203); 
            return;
        }
       
        m_openConfirmTime = m_openConfirmTime.AddDays(1);
    }else if(vaildTime < fastValidTimeEnd)
    {
        if (m_openConfirmTime.AddSeconds(m_iWorldBossNum) > fastValidTimeEnd )
        {
            UIParamsPool.GetInstance().Declare("validTime", strSetInt);
            MsgCenter.ShowMessage(203);
            return;
        }
    }

    // The final time may not be earlier than the boss's openReadyTime.
    if (m_openConfirmTime < m_MachineSB.openReadyTime)
    {
        MsgCenter.ShowMessage(202);
        return;
    }

    // The open time is sent as milliseconds since the epoch measured from local 1970-01-01,
    // together with the selected reward level as "dif".
    DateTime origin = new System.DateTime(1970, 1, 1);
    origin = origin.ToLocalTime();
    m_bSetBeastTime = true;
    SociatyManager.GetInstance().SendCmd(GangCMDID.manager_gboss, "dif", m_iLvReward, "openTime", (m_openConfirmTime - origin).TotalMilliseconds);
}

private void SociatyMemberQuitEvent(GangEvent ev, object sender, params object[] objArgs)
{
    // Only a leaving leader triggers the prompt; other members quitting are ignored here.
    GangMember member = objArgs[0] as GangMember;
    if (member.bIsLeader)
    {
        MsgCenter.ShowMessage(193, onQuitConfirm);
    }
}

private bool onQuitConfirm(int msgRetval)
{
    // Replies 1 and 3 close the window; any other reply keeps it open. Returning true in every
    // case.
    if (msgRetval == 1 || msgRetval == 3)
    {
        windowManager.CloseWindowTotally(windowName);

    }
    return true;
}

protected override void OnDestroy()
{
    base.OnDestroy();
    // Unsubscribes from the guild quit event, the sign-up reply and the beast's dataChange, so a
    // destroyed window gets no more callbacks.
    if(SociatyManager.GetInstance() != null)
    {
        SociatyManager.GetInstance().RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }
    MainToolkit.GetInstance().RemoveMsgCallback(MessageID.SCGBossSignUp);
    if (m_MachineSB != null)
    {
        m_MachineSB.dataChange -= DataChange;
    }
}

private void InitInfo()
{
    // Redraws labels from the beast state. With no running boss, any mini-boss effect is stopped
    // and the name comes from the SocWorldBoss row for worldBossInfo.level.
    WorldBoss wb = m_MachineSB.worldBoss;
    if (wb == null)
    {
        if (m_miniBoss != null)
        {
            m_miniBoss.stop();
            m_miniBoss = null;
        }
        SocWorldBoss table = TableManager.GetInstance().GetData<SocWorldBoss>(m_MachineSB.worldBossInfo.level);
        if (table != null)
        {
            m_labelCurWorldLv.text = Strings.LookUpDictionary(table.nameID);
        }

        // The record label shows inviteLv when it is set; when it is 0 it falls back to the boss
        // level.
        if (m_MachineSB.inviteLv == 0)
        {
            UIParamsPool.GetInstance().Declare("Player_LV", m_MachineSB.worldBossInfo.level);
            m_labelRecord.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240133, new string[0]) , new object[0]);
        }
        else
        {
            UIParamsPool.GetInstance().Declare("Player_LV", m_MachineSB.inviteLv);
            m_labelRecord.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);
        }
        
        

        // With bossEndTime 0 the state label shows a success or failure result, or a default text.
        // Otherwise it shows updTime as HH:mm.
        if (m_MachineSB.bossEndTime == 0)
        {
            if (m_MachineSB.BossState == GBossState.SUC)
            {
                UIParamsPool.GetInstance().Declare("IsSuccess", 1);
                m_labelCurState.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240545, new string[0]) , new object[0]);
            }
            else if (m_MachineSB.BossState == GBossState.FAIL)
            {
                UIParamsPool.GetInstance().Declare("IsSuccess", 0);
                m_labelCurState.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240545, new string[0]) , new object[0]);
            }
            else
            {
                 m_labelCurState.text = Strings.LookUpDictionary(240507, new string[0]);
            }
            
        }
        else
        {
            m_labelCurState.text = string.Format("{0:00}:{1:00}", m_MachineSB.updTime.Hour, m_MachineSB.updTime.Minute);
        }
    }
    else
    {
        m_labelCurWorldLv.text = Strings.LookUpDictionary(wb.worldBossTable.nameID);
        UIParamsPool.GetInstance().Declare( "Player_LV", wb.teamLevel );
        m_labelRecord.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0] );
        m_labelCurState.text = Strings.LookUpDictionary(240509, new string[0]);
        // The robot effect starts only once and is kept in m_miniBoss so the no-boss branch can
        // stop it later.
        if (null == m_miniBoss)
        {
            m_miniBoss = EffectManager.GetInstance().play(1228, null, m_TransRobot.gameObject, null, null, 0);
        }
    }
}

private void DataChange(DataChangeType ev, object obj)
{
    switch(ev)
    {
        case DataChangeType.bossOpen:
        {
            // A placeholder WorldBoss is created when the event arrives without one, so the redraw
            // below takes the running-boss path. A non-null obj also asks the user to enter.
            if (m_MachineSB.worldBoss == null)
            {
                m_MachineSB.worldBoss = new WorldBoss();
            }
            m_bIsOpenTime = false;
            CancelInvoke("ShowCDTime");
            InitSetFightButton();
            InitInfo();
            if(obj != null)
            {
                MsgCenter.ShowMessage(191, onConfirm);
            }
            
            break;
        }
        case DataChangeType.setBoss:
        {
            // A non-null obj shows message 189. Without it, an open panel with no send from this
            // window shows 198, because the schedule was changed elsewhere. In every case the
            // panel is closed and the view redrawn.
            if(obj != null)
            {  
                MsgCenter.ShowMessage(189);
                m_TransMachineSub.gameObject.SetActive(false);
            }
            else if(m_TransMachineSub.gameObject.activeSelf == true && m_bSetBeastTime == false)
            {
                MsgCenter.ShowMessage(198);
                m_TransMachineSub.gameObject.SetActive(false);
            }
            m_TransMachineSub.gameObject.SetActive(false);
            InitSetFightButton();
            InitInfo();
            break;
        }
        // First-load path from Start: the UI is wired only now, after GetBeastInfo has answered.
        case DataChangeType.getBeast:
        {
            InitUIEvents();
            InitInfo();
            break;
        }
        case DataChangeType.bossEnd:
        case DataChangeType.updBeast:
        {
            InitSetFightButton();
            InitInfo();
            break;
        }
    }
}

private bool onConfirm(int msgRetval)
{
    // Replies 1 and 3 enter the fight: the copy lineup is checked, then CSEnterGBoss goes to the
    // chat server expecting SCEnterGBoss.
    if(msgRetval == 3 || msgRetval == 1)
    {
        HeroToolkit.CheckFightMax(LineupType.LINEUP_COPY);
        CSEnterGBoss pkt = PacketDistributed.CreatePacket(MessageID.CSEnterGBoss) as CSEnterGBoss;
        MainToolkit.GetInstance().Request(pkt, MessageID.SCEnterGBoss, NetworkManager.ServerType.Chat);
    }
    return true;
}

/// <summary>
/// Maps a week label to a weekday number by which character it contains, checking "日" first. It
/// returns 7 for that one, 1 to 6 for the others, and 0 when none matches.
/// </summary>
private int GetWeekDayIndex(string id)
{
    if (id.Contains("日"))
    {
        return 7;
    }

	if (id.Contains("一"))
	{
		return 1;
	}
	
	if (id.Contains("二"))
	{
		return 2;
	}
	
	if (id.Contains("三"))
	{
		return 3;
	}
	
	if (id.Contains("四"))
	{
		return 4;
	}

	if (id.Contains("五"))
	{
		return 5;
	}
	
	if (id.Contains("六"))
	{
		return 6;
	}
	
	return 0;
}

void SurfaceWeekSwitchClick(Artascope iter, ArtascopeSurface surf, bool isReset)
{
	if (m_IgnoreDragCallback)
	{
        AudioSystem.GetInstance().play(234);
	}
	
	int prev, cur, next;
	// Reads the selected surface and relabels its neighbours around it. The weekday before is
	// declared modulo 7, so Sunday goes out as 0 like DayOfWeek. For m_iWeekDay 1, pre is 7 and is
	// declared as 0, and nex is 2. For 6, nex is 0.
	prev = m_swtWeek.m_uiSelIdx;
	m_iWeekDay = GetWeekDayIndex(m_swtWeek.SurfaceAt(prev).m_Label.text);

	cur = (prev - 1 + m_swtWeek.m_inCnt) % m_swtWeek.m_inCnt;
	next = (prev + 1) % m_swtWeek.m_inCnt;

	ArtascopeSurface surfPrev = m_swtWeek.SurfaceAt(cur);
	ArtascopeSurface surfNow = m_swtWeek.SurfaceAt(next);

    int pre = m_iWeekDay - 1  > 0 ? m_iWeekDay - 1 : 7;
    int nex = (m_iWeekDay + 1) % 7;
    UIParamsPool.GetInstance().Declare("week", pre % 7);
    surfPrev.m_Label.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240501, new string[0]) , new object[0]);
    UIParamsPool.GetInstance().Declare("week", nex);
    surfNow.m_Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240501, new string[0]), new object[0]);
}

void SurfaceHourSwitchClick(Artascope iter, ArtascopeSurface surf, bool isReset)
{
	if (m_IgnoreDragCallback)
	{
        AudioSystem.GetInstance().play(234);
	}

	int prev, cur, next;
	prev = m_swtHour.m_uiSelIdx;
	int arrTimeInt = 0;
	ArtascopeSurface surf_sel = m_swtHour.SurfaceAt(prev);
    // A label that does not parse leaves the hour at 0. Neighbours wrap around the clock, so 0
    // shows 23 before it and 23 shows 0 after it.
    int.TryParse(surf_sel.m_Label.text, out arrTimeInt);
	m_iHour = arrTimeInt;
	cur = (prev - 1 + m_swtHour.m_inCnt) % m_swtHour.m_inCnt;
	next = (prev + 1) % m_swtHour.m_inCnt;

	ArtascopeSurface surfPrev = m_swtHour.SurfaceAt(cur);
	ArtascopeSurface surfNext = m_swtHour.SurfaceAt(next);

    int pre = arrTimeInt - 1 >= 0 ? arrTimeInt - 1 : 23;
    int nex = (arrTimeInt + 1) % 24;
    surfPrev.m_Label.text = pre.ToString();
    surfNext.m_Label.text = nex.ToString();
}

void SurfaceMinuteSwitchClick(Artascope iter, ArtascopeSurface surf, bool isReset)
{
	if (m_IgnoreDragCallback)
	{
        AudioSystem.GetInstance().play(234);
	}

	int prev, cur, next;
	prev = m_swtMinute.m_uiSelIdx;
	int arrTimeInt = 0;
	ArtascopeSurface surf_sel = m_swtMinute.SurfaceAt(prev);

    int.TryParse(surf_sel.m_Label.text, out arrTimeInt);
	m_iMinute = arrTimeInt;
	cur = (prev - 1 + m_swtMinute.m_inCnt) % m_swtMinute.m_inCnt;
	next = (prev + 1) % m_swtMinute.m_inCnt;

	ArtascopeSurface surfPrev = m_swtMinute.SurfaceAt(cur);
	ArtascopeSurface surfNext = m_swtMinute.SurfaceAt(next);

    int pre = 0;
    int nex = 0;
    int ContSet = 10;
    if (m_iSetTimeInterval != 0)
    {
        ContSet = m_iSetTimeInterval;
    }

    // Neighbours step by the configured interval and wrap at 60. With step 10, minute 0 shows 50
    // before it and 50 shows 0 after it.
    pre = arrTimeInt - ContSet >= 0 ? arrTimeInt - ContSet : 60 - ContSet;
    nex = (arrTimeInt + ContSet) % 60;
    surfPrev.m_Label.text = pre.ToString();
    surfNext.m_Label.text = nex.ToString();
}

void SurfaceLvSwitchClick(Artascope iter, ArtascopeSurface surf, bool isReset)
{
    if (m_IgnoreDragCallback)
    {
        AudioSystem.GetInstance().play(234);
    }

    int prev, cur, next;
    prev = m_swtLv.m_uiSelIdx;
    int arrLvReward = 0;
    ArtascopeSurface surf_sel = m_swtLv.SurfaceAt(prev);
    // The level is read from the part after the first '.' in the selected label, so the label must
    // contain one. With boss level 5, level 1 shows 5 before it and level 5 shows 1 after it.
    string[] strs = surf_sel.m_Label.text.Split('.');

    int.TryParse(strs[1], out arrLvReward);
    m_iLvReward = arrLvReward;
    cur = (prev - 1 + m_swtLv.m_inCnt) % m_swtLv.m_inCnt;
    next = (prev + 1) % m_swtLv.m_inCnt;

    ArtascopeSurface surfPrev = m_swtLv.SurfaceAt(cur);
    ArtascopeSurface surfNext = m_swtLv.SurfaceAt(next);
    int la = m_MachineSB.worldBossInfo.level;
    int pre = arrLvReward - 1 > 0 ? arrLvReward - 1 : la;//page up
    int nex = arrLvReward + 1 <= la ? arrLvReward + 1 : 1;//page down

    UIParamsPool.GetInstance().Declare( "Player_LV", pre );
    surfPrev.m_Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);
    UIParamsPool.GetInstance().Declare( "Player_LV", nex );
    surfNext.m_Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);
}
void BtnCloseSet_Click(GameObject go)
{
    m_TransMachineSub.gameObject.SetActive(false);
}

private void onSelectChanged()
{
    // Reward level is the active toggle's index plus 1. When no toggle in the group matches, n
    // stays 0 and the level becomes 1.
    UIToggle toggle = UIToggle.GetActiveToggle(m_toggles[0].group);
    int n = 0;
    for (int i = 0; i < m_toggles.Length; i++)
    {
        if (toggle == m_toggles[i])
        {
            n = i;
            break;
        }
    }
    m_iLvReward = n + 1;
}

private void onTipsHandle(string key)
{
    bool bRefreshTipState = false;
    string strTimeKey = RecordManager.GetInstance().GetLocalData().GetString(key, string.Empty);
    if(!string.IsNullOrEmpty(strTimeKey))
    {
        DateTime tempTime; 
        DateTime.TryParse(strTimeKey, out tempTime);
        int iFastTime = MainToolkit.ConstInteger(25);
        DateTime boundDateTime;
        boundDateTime = MoDateUtil.ServerNow.Date.AddMinutes(iFastTime);

        //check last set time
        if (tempTime.AddDays(1) < MoDateUtil.ServerNow || (MoDateUtil.ServerNow > boundDateTime && tempTime < boundDateTime))
        {
            bRefreshTipState = true;
        }
        else
        {
            m_bTipsOpened = true;
        }
    }
    else
    {
        bRefreshTipState = true;
    }

    if(bRefreshTipState)
    {
        m_bTipsOpened = false;
        m_btnTips.gameObject.SetActive(true);
    }
}

private void updateSetState()
{
    // Runs every 0.5 s. It shows the schedule button to a permitted member only while now, plus
    // the configured minutes from ConstInteger(99), is still before updTime. Otherwise it hides
    // the button.
    if (MoDateUtil.ServerNow.AddMinutes(MainToolkit.ConstInteger(99)) < m_MachineSB.updTime)
    {
        if (m_btnFight.gameObject.activeSelf == false &&  m_bHasRight)
        {
            m_btnFight.gameObject.SetActive(true); 
        }
    }
    else
    {
        if (m_btnFight.gameObject.activeSelf == true)
        {
            m_btnFight.gameObject.SetActive(false);
        } 
    }
    m_MapChildTrans.Remap();
}

private void HandleGBossSignUp(int msgNo, object obj)
{
    // Reply 0 is success. It records an entry marker, notifies the task provider, hides the
    // sign-up button and shows a message.
    if(msgNo == 0)
    {
        GGameLogic.s_uFbEnter = 0x30004;
        TaskDataProvider.GetInstance().NotifyStartFb(0);
        m_btnTips.gameObject.SetActive(false);
        MsgCenter.ShowMessage(331);
    }
    else
    {
        // For reply 5853 the user id goes into gboss_ids, so later InitSetFightButton calls keep
        // the sign-up button hidden. Every non-zero reply is still shown as a message.
        if(msgNo == 5853)
        {
            m_MachineSB.gboss_ids.Add(PlayerManager.GetInstance().m_iUserID);
            m_btnTips.gameObject.SetActive(false);
        }
        MsgCenter.ShowMessageIgnoreSame(msgNo);
    }
    m_MapChildTrans.Remap();
}

private void onGetGBossReward(int msgNo, object obj)
{
    // When bMembership is 1 the player must confirm first. Otherwise entry goes ahead as if the
    // confirm returned 1.
    if (SociatyManager.GetInstance().grpPlayerPro.bMembership == 1)
    {
        MsgCenter.ShowMessage(333, onConfirmFight);
    }
    else
    {
        onConfirmFight(1);
    }
    
}

private bool onConfirmFight(int msgNo)
{
    if (msgNo == 3 || msgNo == 1)
    {
        HeroToolkit.CheckFightMax(LineupType.LINEUP_COPY);
        CSEnterGBoss pkt = PacketDistributed.CreatePacket(MessageID.CSEnterGBoss) as CSEnterGBoss;
        MainToolkit.GetInstance().Request(pkt, MessageID.SCEnterGBoss, NetworkManager.ServerType.Chat);
    }
    return true;
}

private enum TipsType
{
    none,
    tipsSet = 240591,
    tipsOpen = 240592,
}
}
