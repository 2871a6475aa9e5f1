/*
 * Binds one UI node to an activity, found either by activity ID or by group ID, and shows its
 * name, sprites, remaining count, open-time text, state and level gate. SetDefault or Start
 * resolves the activity through FindDefaultActivity, which also moves the state-change listener so
 * that OnDefaultActivityStateChanged refreshes the labels. Update re-renders the open time about
 * once a minute while the activity is waiting. Choosing the node either forwards to a configured
 * window, or claims the shared "CurrentMainActivityNode" slot through EnableCurrentNode and then
 * runs TakeAction, CheckTakeAction and DoActionResult. Those paths release the slot again, some
 * only when the server reply reaches OnTakeActionOk, and OnDestroy releases it too.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class MainActivityNode : MonoBehaviour
{
    [SerializeField]
    IDType jfz;
    [SerializeField]
    int[] jga;
    [SerializeField]
    int ࠇ;
    [SerializeField]
    string ࠐ;
    /// <summary>
    /// Activity resolved from ࠇ and jfz, or null when ࠇ is not positive or the lookup fails. The
    /// Update* methods read it, and the state listener is attached to whatever object it holds.
    /// </summary>
    ActivityObject defaultActivity;
	public UILabel m_ActName;
	public UISprite m_ActPublish;
	public UISprite m_ActIcon;
	public UILabel m_ActDailyTimes;
	public UILabel m_ActOpenTime;
	public UILabel m_ActStatement;
    /// <summary>
    /// Template taken lazily from m_ActStatement's own text the first time the label is shown. Null
    /// means it has not been captured yet; empty means the enum name is shown instead.
    /// </summary>
    string statementFormat;
	public ButtonAgent m_BtnChooseThis;
    /// <summary>
    /// Cached dungeon name for the locked-function message. It is reset to null whenever the bound
    /// activity changes, so the lookup runs again.
    /// </summary>
    string cantOpenFbName;
	public UILabel m_TxtLvRequired;
    /// <summary>
    /// Template taken lazily from m_TxtLvRequired's own text, with the same null and empty meanings
    /// as statementFormat.
    /// </summary>
    string lvRequiredFormat;
    /// <summary>
    /// Time.realtimeSinceStartup at the last periodic open-time refresh. It starts at 0.
    /// </summary>
    float lastOpenTimeUpdate;

    public enum IDType
    {
        act = 0,
        act_group,
    }

    /// <summary>
    /// Builds the countdown text. It returns empty for null input, or when HasFirstOpenTimeCritical
    /// finds no times, and a fixed dictionary string for outOfDate. Other cases are formatted from
    /// one target time.
    /// </summary>
    public static string OpenTimeDescript(ActivityObject a)
    {
        if (a == null)
        {
            return string.Empty;
        }
        ActivityStatement stat = a.state;
        if (stat == ActivityStatement.outOfDate)
        {
            return Strings.LookUpDictionary(240042);
        }
        // Declared before any branch, so each template below can tell whether the time shown is a
        // close time or an open time.
        UIParamsPool.Instance.Declare("opening", stat == ActivityStatement.opened ? 1 : 0);
        DateTime dn = MoDateUtil.worldTime;
        DateTime dt1, dt2;
        if (a.HasFirstOpenTimeCritical(dn, out dt1, out dt2))
        {
            // An opened activity counts toward its close time dt2; any other state counts toward
            // its next open time dt1.
            DateTime network = stat == ActivityStatement.opened ? dt2 : dt1;
            // Targets up to the day start plus one day use the hour/minute template. For example,
            // with now at 10:15 and a target of 13:45, timeSpan is 3:30, so hour is declared as 3
            // and minute as 30.
            if (network.CompareTo(MoDateUtil.TheDayBegin(dn, 0).AddDays(1)) <= 0)
            {
                //今天
                TimeSpan timeSpan = network - dn;
                UIParamsPool.Instance.Declare("hour", timeSpan.Hours);
                UIParamsPool.Instance.Declare("minute", timeSpan.Minutes);
                string str = Strings.LookUpDictionary(240044);
                return Strings.DefaultComplateStr(str);
            }
            else
            {
                // Only an opened activity gets the separate next-day text, and only when the
                // target's day start is exactly one day after today's. Otherwise control falls
                // into the block below.
                if (stat == ActivityStatement.opened)
                {//进行中明天
                    DateTime now = MoDateUtil.TheDayBegin(dn, 0);
                    DateTime next = now.AddDays(1);
                    if (next.CompareTo(MoDateUtil.TheDayBegin(network, 0)) == 0)
                    {
                        TaskDataProvider.Instance.DeclareCustom(new TimeData("time", network));
                        string str = Strings.LookUpDictionary(240046);
                        return Strings.DefaultComplateStr(str);
                    }
                }
                {//明天以后
                    // Later targets are passed as a TimeData value through TaskDataProvider
                    // instead of as hour/minute parameters.
                    TaskDataProvider.Instance.DeclareCustom(new TimeData("time", network));
                    string str = Strings.LookUpDictionary(240043);
                    return Strings.DefaultComplateStr(str);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Rebinds the node at runtime. FindDefaultActivity swaps listeners only if the resolved object
    /// actually differs.
    /// </summary>
    public void SetDefault(IDType idt, int aid)
    {
        jfz = idt;
        ࠇ = aid;
        FindDefaultActivity();
    }
    /// <summary>
    /// True only when defaultActivity matches ࠇ under the current jfz. The XOR returns false when
    /// exactly one of "no activity" and "ID 0" holds, for example ࠇ 0 with an activity still bound.
    /// When both hold, the later checks still return false because defaultActivity is null.
    /// </summary>
    bool IsDefaultActivityFound
    {
        get
        {
            if ((defaultActivity == null) ^ (ࠇ == 0))
            {
                return false;
            }

            if (IsGroupID)
            {
                return defaultActivity != null && defaultActivity.Node.group.DropID == ࠇ;
            }
            return !IsGroupID && defaultActivity != null && defaultActivity.ID == ࠇ;
        }
    }
    /// <summary>
    /// A group jfz looks up the activity node and takes its default activity object; otherwise the
    /// activity is looked up by ID. A ࠇ of zero or below resolves to null.
    /// </summary>
    void FindDefaultActivity()
    {
        ActivityObject act;
        if (ࠇ > 0)
        {
            if (IsGroupID)
            {
                ActivityNode node = ActivityManager.Instance.FindActivityNodeByID(ࠇ);
                act = node != null ? node.default_activity_obj : null;
            }
            else
            {
                act = ActivityManager.Instance.FindActivity(ࠇ);
            }
        }
        else
        {
            act = null;
        }
        // Listeners are swapped only on change, so repeated calls do not stack handlers. The old
        // object is detached before the field is overwritten.
        if (defaultActivity != act)
        {
            if (defaultActivity != null)
            {
                ActivityManager.RemoveActivityListener(defaultActivity, OnDefaultActivityStateChanged);
            }
            defaultActivity = act;
            ActivityManager.Instance.AddActivityListener(defaultActivity, OnDefaultActivityStateChanged);
            cantOpenFbName = null;
        }
    }

    /// <summary>
    /// Claims or releases one UI-wide slot. A claim succeeds only while no node holds it, so a
    /// second node chosen mid-action gets false. A release succeeds only for the holder. The return
    /// value says whether the slot changed.
    /// </summary>
    public static bool EnableCurrentNode(MainActivityNode node, bool au)
    {
        if (node == null)
        {
            return false;
        }
        if (au && !UIStat.Instance.HasValue<MainActivityNode>("CurrentMainActivityNode"))
        {
            UIStat.Instance.SetValue<MainActivityNode>("CurrentMainActivityNode", node);
            return true;
        }
        if (!au && UIStat.Instance.GetValue<MainActivityNode>("CurrentMainActivityNode") == node)
        {
            UIStat.Instance.RemoveValueByName("CurrentMainActivityNode");
            return true;
        }
        return false;
    }

    public static MainActivityNode Current
    {
        get
        {
            return UIStat.Instance.GetValue<MainActivityNode>("CurrentMainActivityNode");
        }
    }

    bool IsGroupID
    {
        get { return jfz == IDType.act_group; }
    }

    /// <summary>
    /// Full refresh. State-change notifications refresh only the four state-dependent parts.
    /// </summary>
    public void UpdateView()
    {
        UpdateName();
        UpdatePublish();
        UpdateIcon();
        UpdateDailyTimes();
        UpdateOpenTime();
        UpdateStatement();
        UpdateLvRequired();
    }

    void UpdateName()
    {
        if (m_ActName)
        {
            // Visibility is set first and then read back through activeSelf, so the text is
            // written only when an activity exists to read it from.
            m_ActName.gameObject.SetActive(defaultActivity != null);
            if (m_ActName.gameObject.activeSelf)
            {
                m_ActName.text = IsGroupID ? defaultActivity.Node.name : defaultActivity.Name;
            }
        }
    }
    void UpdatePublish()
    {
        if (m_ActPublish && defaultActivity != null)
        {
            // In group mode the sprite comes from the first entry of the activity's node rather
            // than from the activity's own config.
            GHelper.setSprite(m_ActPublish, IsGroupID ? defaultActivity.Node[0].config.sprite : defaultActivity.config.sprite);
        }
    }
    void UpdateIcon()
    {
        if (m_ActIcon && defaultActivity != null)
        {
            GHelper.setSprite(m_ActIcon, IsGroupID ? defaultActivity.Node.group.icon : defaultActivity.config.icon);
        }
    }
    void UpdateDailyTimes()
    {
        // The label keeps its current text while no activity is bound.
        if (m_ActDailyTimes && m_ActDailyTimes.gameObject.activeSelf && defaultActivity != null)
        {
            // The parameter must be declared before formatting, because the template reads it from
            // the pool.
            UIParamsPool.Instance.Declare("activeTimesLeave", defaultActivity.RemainingCount);
            m_ActDailyTimes.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240067));
        }
    }
    void UpdateOpenTime()
    {
        if (m_ActOpenTime)
        {
            // Hidden while the activity is opened, so from this view OpenTimeDescript only ever
            // formats a time for other states.
            m_ActOpenTime.gameObject.SetActive(defaultActivity != null && defaultActivity.state != ActivityStatement.opened);
            if (m_ActOpenTime.gameObject.activeSelf)
            {
                m_ActOpenTime.text = OpenTimeDescript(defaultActivity);
            }
        }
    }
    void UpdateStatement()
    {
        if (m_ActStatement)
        {
            m_ActStatement.gameObject.SetActive(defaultActivity != null);
            if (m_ActStatement.gameObject.activeSelf)
            {
                if (statementFormat == null)
                {
                    statementFormat = m_ActStatement.text;
                }
                if (string.IsNullOrEmpty(statementFormat))
                {
                    m_ActStatement.text = defaultActivity.state.ToString();
                }
                else
                {
                    UIParamsPool.Instance.Declare("actStat", (int)defaultActivity.state);
                    m_ActStatement.text = Strings.DefaultComplateStr(statementFormat);
                }
            }
        }
    }
    void UpdateLvRequired()
    {
        if (m_TxtLvRequired)
        {
            // The level gate always comes from the group, even when jfz is act. With a requirement
            // of 20, the label shows for a level-15 player and hides at level 20; a requirement of
            // 0 never shows.
            int lv = defaultActivity != null ? defaultActivity.Node.group.RequiredLevel : 0;
            m_TxtLvRequired.gameObject.SetActive(lv >0 && lv > PlayerManager.GetInstance().PlayerLevel);
            if (m_TxtLvRequired.gameObject.activeSelf)
            {
                if(lvRequiredFormat == null)
                {
                    lvRequiredFormat = m_TxtLvRequired.text;
                }
                if (string.IsNullOrEmpty(lvRequiredFormat))
                {
                    m_TxtLvRequired.text = "Open after LV" + lv.ToString();
                }
                else
                {
                    UIParamsPool.Instance.Declare("requiredLv", lv);
                    m_TxtLvRequired.text = Strings.DefaultComplateStr(lvRequiredFormat);
                }
            }
        }
    }

    /// <summary>
    /// Resolves the activity only if SetDefault has not already bound a matching one. The button
    /// falls back to a ButtonAgent on the same object.
    /// </summary>
    void Start()
    {
        if (!IsDefaultActivityFound)
        {
            FindDefaultActivity();
        }
        if (!m_BtnChooseThis)
        {
            m_BtnChooseThis = GetComponent<ButtonAgent>();
        }
        if (m_BtnChooseThis)
        {
            m_BtnChooseThis.onClick = ChooseThis_Click;
        }
    }

    /// <summary>
    /// Frees the shared slot if this node holds it and detaches the listener, so a destroyed node
    /// is not left holding the slot or receiving events.
    /// </summary>
    void OnDestroy()
    {
        EnableCurrentNode(this, false);
        if (defaultActivity != null)
        {
            ActivityManager.RemoveActivityListener(defaultActivity, OnDefaultActivityStateChanged);
        }
    }

    void ChooseThis_Click(GameObject sender)
    {
        ChooseThisNode();
    }

    /// <summary>
    /// With ࠐ set, the node acts as a link: it sends a message built from jfz, jga and ࠇ to that
    /// window and redirects there, without claiming the slot. Otherwise a locked function shows the
    /// reason, and an unlocked one acts only if the slot could be claimed.
    /// </summary>
    public void ChooseThisNode()
    {
        if (!string.IsNullOrEmpty(ࠐ))
        {
            string msg = ActivityChooseWindow.CreateMsg(jfz, jga, ࠇ);
            WindowActor.wndMgr.SendMessage(ࠐ, msg, false);
            WindowActor.wndMgr.RedirectToWindow(ࠐ, WindowActor.JumpType.forward, gameObject);
        }
        else if(defaultActivity != null)
        {
            if(defaultActivity.IsFuncLocked)
            {
                ShowCantOpenMessage();
            }
            else if(EnableCurrentNode(this, true))
            {
                TakeAction();
            }
        }
    }

    /// <summary>
    /// Derives the blocking dungeon name along the chain group RequiredFunc, then function-open
    /// condition, then dungeonID, then DungeonSchedule name. The message is skipped when no name is
    /// found or when MsgCenter.dlgID is already 126.
    /// </summary>
    void ShowCantOpenMessage()
    {
        if(string.IsNullOrEmpty(cantOpenFbName))
        {
            int fid = defaultActivity.Node.group.RequiredFunc;
            FunctionOpen fun = MainToolkit.FoundFuncIDCondition((uint)fid);
            int cond = fun != null ? fun.dungeonID : 0;
            if(cond > 0)
            {
                DungeonSchedule dsd = TableManager.GetInstance().GetData<DungeonSchedule>(cond);
                if(dsd != null)
                {
                    cantOpenFbName = Strings.LookUpDictionary(dsd.name);
                }
            }
        }
        if(MsgCenter.dlgID != 126 && !string.IsNullOrEmpty(cantOpenFbName))
        {
            UIParamsPool.Instance.Declare("fbName", cantOpenFbName);
            MsgCenter.ShowMessage(126);
        }
    }

    /// <summary>
    /// Records the chosen activity and removes the tip keyed by config step and activity type
    /// before validating. Fb activities redirect to the difficulty window, and the call with -1
    /// then only releases the slot.
    /// </summary>
    void TakeAction()
    {
        ActivityManager.Instance.ActivityChosen = defaultActivity;
        TipView.TipManager.RemoveTip(string.Format("Activity.Open.{0}.{1}", defaultActivity.config.step, defaultActivity.config.ActivityType));
        if(!CheckTakeAction(defaultActivity))
        {
            EnableCurrentNode(this, false);
        }
        else if(defaultActivity.IsFb)
        {
            WindowActor.wndMgr.RedirectToWindow("ActiveDifficultyYaoQian", WindowActor.JumpType.forward);
            OnCustomerChanllengeResult(-1);
        }
        else
        {
            DoActionResult(defaultActivity);
        }
    }

    /// <summary>
    /// Any index outside Fbs, including -1, releases the slot. A valid index is stored as
    /// ChallengeIndex before acting. The method always returns true.
    /// </summary>
    bool OnCustomerChanllengeResult(int selectedResult)
    {
        if (selectedResult < 0 || selectedResult >= defaultActivity.Fbs.Length)
        {
            EnableCurrentNode(this, false);
        }
        else
        {
            defaultActivity.ChallengeIndex = selectedResult;
            DoActionResult(defaultActivity);
        }
        return true;
    }

    /// <summary>
    /// Rejects null, an action type of none, and any state other than opened; in the last case the
    /// empty-count message appears only when RemainingCount is exactly 0. For fb activities the
    /// item cost is checked first and energy second.
    /// </summary>
    bool CheckTakeAction(ActivityObject aa)
    {
        if (aa == null)
        {
            return false;
        }
        if (aa.ActionInfo.Type == ActivityObject.GoActionType.none)
        {
            return false;
        }

        if (aa.state != ActivityStatement.opened)
        {
            if (aa.RemainingCount == 0)
            {
                MsgCenter.ShowMessage(213);
            }
            return false;
        }

        if (aa.Type == ActivityType.fb)
        {
            FBStruct fb = aa.CurrentFb;
            int type = 0;
            int curr = BagData.Instance.CountItem(fb.costid);
            if (curr < fb.cost_itemCount)
            {
                type = 2;
                UIParamsPool.Instance.Declare("lessType", type);
                UIParamsPool.Instance.Declare("costName", MainToolkit.FoundItemName(fb.costid));
                UIParamsPool.Instance.Declare("costIcon", MainToolkit.FoundItemIcon(fb.costid));
            }
            int energy = fb.cost_hp;
            if (energy > PlayerManager.GetInstance().PlayerAP)
            {
                // If both item and energy are short, energy wins, because this branch runs last
                // and overwrites lessType with 1.
                type = 1;
                UIParamsPool.Instance.Declare("lessType", type);
                UIParamsPool.Instance.Declare("costIcon", TaskReward.GetSampleIcon(PlayerAttType.player_energy));
            }
            if (type != 0)
            {
                MsgCenter.ShowMessage(51, OnCantActConfirm);
            }
            return type == 0;
        }
        return true;
    }

    /// <summary>
    /// Only button index 1 acts. lessType is read back from the pool, so this depends on
    /// CheckTakeAction having declared it: 1 opens the store and 2 shows how to obtain the cost
    /// item.
    /// </summary>
    bool OnCantActConfirm(int index)
    {
        if (1 == index && defaultActivity != null)
        {
            int type = (int)UIParamsPool.Instance.GetValue("lessType");
            if (type == 1)
            {
                ElviTix.Store.GameStore.OpenStore(2, WindowActor.JumpType.forward, 0);
            }
            else if (type == 2)
            {
                ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(defaultActivity.CurrentFb.costid), WindowActor.JumpType.forward);
            }
        }
        return true;
    }

    /// <summary>
    /// Forward actions redirect to ActionInfo.Target and free the slot; for an fb with a positive
    /// mapId, the map level and current dungeon are set first. Reward actions send the take request
    /// with the ID and ProgressIndex, and the slot stays held until OnTakeActionOk.
    /// </summary>
    void DoActionResult(ActivityObject aa)
    {
        ActivityManager.Instance.ActivityChosen = aa;
        switch (aa.ActionInfo.Type)
        {
            case ActivityObject.GoActionType.forward:
                {
                    if (aa.IsFb)
                    {
                        FBStruct fb = aa.CurrentFb;
                        if (fb.mapId > 0)
                        {
                            GGameLogic.mainMapLevelId = 4608;//加成
                            DataManager.Instance.fbData.curDungeonId = fb.mapId;
                        }
                    }
                    WindowActor.wndMgr.RedirectToWindow(aa.ActionInfo.Target, WindowActor.JumpType.forward);
                    EnableCurrentNode(this, false);
                }
                break;
            case ActivityObject.GoActionType.reward:
                {
                    if (aa.HasChance)
                    {
                        CSTakeActivity request = PacketDistributed.CreatePacket(MessageID.CSTakeActivity) as CSTakeActivity;
                        request.SetActID(aa.ID);
                        request.SetTakeTime(aa.ProgressIndex);
                        MainToolkit.Toolkit.Request(request, MessageID.SCTakeActivity,
                            new MainToolkit.RecieveNetMsgBrodcast(OnTakeActionOk));
                    }
                    else
                    {
                        EnableCurrentNode(this, false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Releases the slot first, whatever the result. On ret 0 only the first reward item is
    /// reported; if there is none, the first attribute is reported, and only when it is energy.
    /// </summary>
    void OnTakeActionOk(int ret, object body)
    {
        EnableCurrentNode(this, false);
        if (ret == 0)
        {
            defaultActivity.TakeActionOk();
            SCTakeActivity stka = body as SCTakeActivity;
            if (stka.HasReward)
            {
                RewardMsg reward = stka.Reward;
                if (reward.ItemListCount > 0)
                {
                    BagData.Item item = BagData.Instance.AnyItem(reward.ItemListList[0].ItemID);
                    if (!item)
                    {
                        return;
                    }
                    // Stashed for GoToBagConfirm, which removes it again when the dialog is
                    // confirmed.
                    UIStat.Instance.SetValue<BagData.Item>("REWARD", item);
                    UIParamsPool.Instance.Declare("itemName", item.itemName);
                    UIParamsPool.Instance.Declare("itemIcon", item.dataBase.icon);
                    // The same first-VALUE_10 test in GoToBagConfirm chooses between using the
                    // item and opening the bag.
                    bool isPackage = item.dataBase.VALUE_10[0] == 5;
                    UIParamsPool.Instance.Declare("isPackage", isPackage ? 1 : 0);
                    MsgCenter.ShowMessage(49, GoToBagConfirm);
                }
                else if (reward.PlayerAttArrayCount > 0)//attrs
                {
                    AttStruct att = reward.PlayerAttArrayList[0];
                    PlayerAttType pat = (PlayerAttType)att.Id;
                    switch (pat)
                    {
                        case PlayerAttType.player_energy:
                            {
                                UIParamsPool.Instance.Declare("getEnergyNum", UIStat.Instance.mCall2ActionPower);
                                UIParamsPool.Instance.Declare("EnergyNum", PlayerManager.GetInstance().PlayerAP);
                                MsgCenter.ShowMessage(50);
                            }
                            break;
                    }
                }
            }
        }
    }

    bool GoToBagConfirm(int index)
    {
        if (1 == index)
        {
            // RemoveValue takes the stash out, so a later confirm finds nothing and returns early.
            BagData.Item item = UIStat.Instance.RemoveValue<BagData.Item>("REWARD");
            if (!item)
            {
                return true;
            }
            if (item.dataBase.VALUE_10[0] == 5)
            {
                // The whole stack is used: both USING_ITEM and the request carry item.Count.
                BagWindow.UsingItem ui = new BagWindow.UsingItem();
                ui.using_num = (int)item.Count;
                ui.using_item = item;
                UIStat.Instance.SetValue<BagWindow.UsingItem>("USING_ITEM", ui);
                CSUseItem request = PacketDistributed.CreatePacket(MessageID.CSUseItem) as CSUseItem;
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.ItemID = item.dataBase.DropID;
                itemInfo.ItemNum = (int)item.Count;
                request.ItemInfo = itemInfo;
                MainToolkit.Toolkit.Request(request, MessageID.SCUseItemRet);
            }
            else
            {
                BagWindow.Reset(0, BagWindow.SuggestPage(item.dataBase), item, new int[] { 0, 1, 3, 2 });
                WindowActor.wndMgr.RedirectToWindow("BagWindow", WindowActor.JumpType.forward);
            }
        }
        return true;
    }

    /// <summary>
    /// Ignores notifications for other activities. Name, publish sprite and icon are not refreshed
    /// here.
    /// </summary>
    void OnDefaultActivityStateChanged(ActivityObject aa)
    {
        if(aa != defaultActivity)
        {
            return;
        }
        UpdateDailyTimes();
        UpdateOpenTime();
        UpdateStatement();
        UpdateLvRequired();
    }

    void Update()
    {
        // Throttled to one refresh per 60 seconds of real time, and only while waiting. Because
        // lastOpenTimeUpdate starts at 0, the first refresh comes once real time passes 60
        // seconds.
        if(defaultActivity != null && defaultActivity.state == ActivityStatement.waitting && m_ActOpenTime &&
            (Time.realtimeSinceStartup - lastOpenTimeUpdate) > 60)
        {
            lastOpenTimeUpdate = Time.realtimeSinceStartup;
            UpdateOpenTime();
        }
    }
}
