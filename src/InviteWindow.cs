/*
 * Lets the player pick gang members to invite into the ruins run stored under
 * DataManager.TIANKONGDAO, up to a count the run data allows. Start wires the buttons, subscribes
 * to the run data, gang member events and player value changes, and builds one row per member;
 * OnDestroy removes each of those handlers. Picks gather in mInviteList and are sent by the sure
 * button. They are re-tagged as invited when the run data raises change event 4.
 * InviteMemeberCompare keeps the rows sorted, and ShowInvietNum refreshes the count label when
 * picks, invites or the watched player value change.
 */
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using UnityEngine;
using UModule.Net;
using ElviTix.Sociaty;

public class InviteWindow : WindowActor
{
    public const string WINDOW_NAME = "InviteWindow";
    public override string windowName
    {
        get
        {
            return "InviteWindow";
        }
    }

    public GridSupport mGridSupport;

    public UILabel Label;
    public ButtonAgent ButtonClear;
    public ButtonAgent ButtonSure;

    public GridItem ItemLeaderFlag;

    /// <summary>
    /// Picks not yet confirmed by the run data. They count against the cap checked in ItemSelect
    /// and reduce helpNum.
    /// </summary>
    List<RuinsInviteGridItem> mInviteList = new List<RuinsInviteGridItem>();
    /// <summary>
    /// Maps each listed member's pid to its row, so gang events can find, update or destroy that
    /// row.
    /// </summary>
    Dictionary<int, RuinsInviteGridItem> mInviteMemberDic = new Dictionary<int, RuinsInviteGridItem>();

    /// <summary>
    /// Run data read in Start. It holds the invited pids (mlistinvid), the cap (mvipPlayerCount),
    /// the run id and the values behind the label.
    /// </summary>
    private RuinsData _tiankongdaoData;

    // Use this for initialization
    protected override void Start()
    {

        // The run data is fetched first, because the handlers and InitInviteMembers below read it.
        _tiankongdaoData = DataManager.single.mRuinsDic[DataManager.TIANKONGDAO];
       base.Start();
        InitUIEvents();

        ButtonClear.m_bEnable = false;

        _tiankongdaoData.OnDataChanged += InviteMemberChange;

        mGridSupport.emptyObject.SetActive(false);
        InitInviteMembers();



        SociatyManager.single.AddEventListener(SociatyMemberOnlineStatusEvent, GangEvent.member_status);
        SociatyManager.single.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
        SociatyManager.single.AddEventListener(SociatyMemberAddEvent, GangEvent.append_member);

        // Player value changes can refresh the label; see onPlayerVipChanged. OnDestroy removes
        // this listener.
        PlayerManager.GetInstance().mListener.Add(onPlayerVipChanged);
    }

    private void onPlayerVipChanged(int key, object value)
    {
        // Only key 1007 triggers a label refresh. Other keys are ignored.
        if (key == 1007)
        {
            ShowInvietNum();
        }
    }

	// Update is called once per frame
	protected override void Update () {
	
	}
    #region Invite

    private void InitInviteMembers()
    {
        SociatyGang gang = SociatyManager.single.mGang;
        if (gang == null)
        {
            return;
        }
        List<GangMember> list = new List<GangMember>();
        list.AddRange(gang.mGangMembers);
        mInviteMemberDic.Clear();
        // The leader flag row is disabled once mlistinvid covers all members but one, for example
        // 5 members and 4 invited pids. Otherwise it is enabled with "B".
        if (_tiankongdaoData.mlistinvid.Count == list.Count - 1)
        {
            mGridSupport.DisableGridItem(ItemLeaderFlag);
        }
        else
        {
            mGridSupport.EnableGridItem("B", ItemLeaderFlag);
        }

        for (int i = 0; i < list.Count; i++)
        {
            GangMember gangMember = list[i];
            if (gangMember.isCoopPartner)
            {
                continue;
            }
            // Already-invited members get an "A" name prefix and the Select(true, true) mark.
            // Everyone else gets "D" and starts unpicked.
            bool flag = _tiankongdaoData.mlistinvid.Contains(gangMember.pid);

            string gridItemName = MainToolkit.NameAs(new object[]
            {
                (!flag) ? "D" : "A",
                gangMember.strLastLoginTime,
                gangMember.mLevel
            });
            var gridItem = mGridSupport.AddItem(gridItemName) as RuinsInviteGridItem;
            mInviteMemberDic[gangMember.pid] = gridItem;
            gridItem.InitInfo(gangMember);
            if (flag)
            {
                gridItem.Select(true, true);
            }
            else
            {
                gridItem.Select(false);
            }


        }


        mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
        mGridSupport.SpringItemToVisible(0);
        // The label is refreshed after the rows are built, so helpNum matches the empty pick list.
        ShowInvietNum();
    }
    private void ItemSelect(int selectIndex)
    {
        RuinsInviteGridItem gridItem = mGridSupport.SelectedItem as RuinsInviteGridItem;
        if (null == gridItem)
        {
            return;
        }
        // A member the run has already invited can't be toggled; message 146 is shown instead.
        if (_tiankongdaoData.mlistinvid.Contains(gridItem.mGangMember.pid))
        {
            MsgCenter.ShowMessageIgnoreSame(146);
            return;
        }

        if (gridItem.Left.gameObject.activeSelf)
        {
            // 反选 
            gridItem.Select(false);
            mInviteList.Remove(gridItem);
            ButtonClear.m_bEnable = (mInviteList.Count > 0);
        }
        else
        {
            // A new pick is refused when invited plus pending equals mvipPlayerCount. For example,
            // with 2 invited, 1 pending and a cap of 3, message 140 is shown and nothing changes.
            if (_tiankongdaoData.mlistinvid.Count + mInviteList.Count == _tiankongdaoData.mvipPlayerCount)
            {
                MsgCenter.ShowMessageIgnoreSame(140);
                return;
            }
         
            gridItem.Select(true);
            mInviteList.Add(gridItem);
            ButtonClear.m_bEnable = (mInviteList.Count > 0);
        }
        ShowInvietNum();
    }

    private void ShowInvietNum()
    {
        // helpNum is mpvalue minus the pending picks, for example 5 − 2 = 3. findMore and vipNum
        // depend on whether mvipPlayer exists.
        UIParamsPool.Inst.Declare("helpNum", _tiankongdaoData.mpvalue - mInviteList.Count);
        UIParamsPool.Inst.Declare("findMore", _tiankongdaoData.mvipPlayer != null ? 1 : 0);
        UIParamsPool.Inst.Declare("vipNum", _tiankongdaoData.mvipPlayer != null ? _tiankongdaoData.mvipPlayer.vipPlayerCount : 0);
        // exNum, the gap between maxPlayerCount and mvipPlayerCount, is only declared when
        // mvipPlayer exists. Only then does the label's collider accept the click that opens the
        // recharge window.
        if (_tiankongdaoData.mvipPlayer != null)
        {
            UIParamsPool.Inst.Declare("exNum",_tiankongdaoData.mvipPlayer.maxPlayerCount - _tiankongdaoData.mvipPlayerCount);
            Label.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Label.GetComponent<BoxCollider>().enabled = false;
        }
        // The label text is rebuilt from dictionary entry 240318 after the parameters above are
        // declared.
        Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240318), new object[0]);

    }

    private void InitUIEvents()
    {
        ButtonClear.BtnClickAgent = BtnClear_Click;
        ButtonSure.BtnClickAgent = BtnSel_Click;
        mGridSupport.mItemListenerEvent = ItemSelect;

        // Clicks on the label go to InviteTipClick. ShowInvietNum turns the label's collider on or
        // off.
        UIEventListener.Get(Label.gameObject).onClick = InviteTipClick;
    }

    private void BtnClear_Click(GameObject sender)
    {
        // Only pending picks are deselected; invited rows stay marked. The label is then
        // refreshed.
        for (int i = 0; i < mInviteList.Count; i++)
        {
            mInviteList[i].Select(false);
        }
        mInviteList.Clear();
        ShowInvietNum();
        ButtonClear.m_bEnable = false;
    }
    private void BtnSel_Click(GameObject sender)
    {
        // Pressing send with no picks shows message 141 instead of sending an empty request.
        if (mInviteList.Count == 0)
        {
            MsgCenter.ShowMessageIgnoreSame(141);
            return;
        }

        // Builds the invite request from the run id and each pending pid. mInviteList is cleared
        // later, by InviteMemberChange.
        CSRunisInvite cSScoiatyQuitGuildRequest = PacketDistributed.CreatePacket(MessageID.CSRunisInvite) as CSRunisInvite;
        cSScoiatyQuitGuildRequest.runid = _tiankongdaoData.runId;
        for (int i = 0; i < mInviteList.Count; i++)
	{
	    cSScoiatyQuitGuildRequest.AddPids(mInviteList[i].mGangMember.pid);
	}


        UModule.Net.NetworkManager.socket.SendSocketMessage(2, 11227, cSScoiatyQuitGuildRequest);


    }
    private void InviteMemberChange(int enDef, object evdArgs = null)
    {

        // On change event 4, pending picks are renamed with "A" and marked like invited rows. The
        // leader flag rule is then rechecked against the new mlistinvid count, and the pick list
        // is emptied before the rows are re-sorted and the label refreshed.
        if (enDef == 4)
        {
            for (int j = 0; j < mInviteList.Count; j++)
            {
                mInviteList[j].name = MainToolkit.NameAs(new object[]
                {
                                "A",
                                mInviteList[j].mGangMember.strLastLoginTime,
                                mInviteList[j].mGangMember.mLevel
                });

                mInviteList[j].Select(true, true);
            }
            if (_tiankongdaoData.mlistinvid.Count == SociatyManager.single.mGang.mGangMembers.Length - 1)
            {
                mGridSupport.DisableGridItem(ItemLeaderFlag);
            }
            else
            {
                mGridSupport.EnableGridItem("B", ItemLeaderFlag);
            }
            mInviteList.Clear();
            ButtonClear.m_bEnable = false;

            mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
            mGridSupport.SpringItemToVisible(0);
            ShowInvietNum();
        }


    }
    /// <summary>
    /// Removes each handler added in Start. The gang handlers are removed only while the
    /// SociatyManager still exists.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        _tiankongdaoData.OnDataChanged -= InviteMemberChange;

        if (SociatyManager.single != null)
        {
            SociatyManager.single.RemoveEventListener(SociatyMemberOnlineStatusEvent, GangEvent.member_status);
            SociatyManager.single.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.single.RemoveEventListener(SociatyMemberAddEvent, GangEvent.append_member);
        }

        PlayerManager.GetInstance().mListener.Remove(onPlayerVipChanged);
    }

    private void SociatyMemberOnlineStatusEvent(GangEvent enDef, object evdArgs, params object[] args)
    {

        GangMember member = (args[0] as GangMember);

        // Updates a listed member's row, then re-sorts, since online members sort first.
        if (member != null && mInviteMemberDic.ContainsKey(member.pid))
        {
            mInviteMemberDic[member.pid].MemberOnlineStatus(member);
        }

        mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
        mGridSupport.SpringItemToVisible(0);
    }

    /// <summary>
    /// 成员退出    
    /// </summary>
    private void SociatyMemberQuitEvent(GangEvent enDef, object evdArgs, params object[] args)
    {
        GangMember member = (args[0] as GangMember);
        // The player's own departure is ignored here.
        if (member.pid == PlayerManager.GetInstance().pPid)
        {
            return;
        }

        // Only the row of a member not yet invited to the run is removed. It leaves the pick list,
        // the grid and the dictionary together before the list is re-sorted and the label
        // refreshed.
        if (member != null && mInviteMemberDic.ContainsKey(member.pid) && !_tiankongdaoData.mlistinvid.Contains(member.pid))
        {
            if (mInviteList.Contains(mInviteMemberDic[member.pid]))
            {
                mInviteList.Remove(mInviteMemberDic[member.pid]);
            }
            mGridSupport.DestroyItem(mInviteMemberDic[member.pid]);
            mInviteMemberDic.Remove(member.pid);
            mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
            mGridSupport.SpringItemToVisible(0);
            ShowInvietNum();

        }

    }

    private void SociatyMemberAddEvent(GangEvent enDef, object evdArgs, params object[] args)
    {

        // A joining member gets an unpicked "D" row, and the list is re-sorted.
        GangMember member = (args[0] as GangMember);
        string gridItemName = MainToolkit.NameAs(new object[]
              {
                "D",
                member.strLastLoginTime,
                member.mLevel
              });
        var gridItem = mGridSupport.AddItem(gridItemName) as RuinsInviteGridItem;
        mInviteMemberDic[member.pid] = gridItem;
        gridItem.InitInfo(member);
        gridItem.Select(false);

        mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
        mGridSupport.SpringItemToVisible(0);

    }

    private void InviteTipClick(GameObject sender)
    {
        // Opens the recharge window as a popup.
        WindowActor.WindowStack.instance.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
    }

    /// <summary>
    /// Orders rows the same way as the coop box window's comparer, but over RuinsInviteGridItem
    /// rows. The order is name prefix first, then online members, then higher level for equal login
    /// strings, otherwise later lastLogoutTime.
    /// </summary>
    public class InviteMemeberCompare : IComparer<GridItem>
    {
        public InviteMemeberCompare()
        {
        }

        public int Compare(GridItem lhs, GridItem rhs)
        {
            if (lhs.name.Contains("B") || rhs.name.Contains("B"))
            {
                return (lhs.name.CompareTo(rhs.name) < 0) ? -1 : 1;
            }
            RuinsInviteGridItem uIRechargeInviteGridItem = lhs as RuinsInviteGridItem;
            RuinsInviteGridItem rhs2 = rhs as RuinsInviteGridItem;
            string[] lhsParts = uIRechargeInviteGridItem.name.Split(new char[]
            {
                '_'
            });
            string[] array = rhs2.name.Split(new char[]
            {
                '_'
            });
            int num = lhsParts[0].CompareTo(array[0]);
            if (num == 0)
            {
                if (uIRechargeInviteGridItem.mGangMember.isOnline ^ rhs2.mGangMember.isOnline)
                {
                    return (!uIRechargeInviteGridItem.mGangMember.isOnline) ? 1 : -1;
                }
                if (uIRechargeInviteGridItem.mGangMember.strLastLoginTime == rhs2.mGangMember.strLastLoginTime)
                {
                    return (uIRechargeInviteGridItem.mGangMember.mLevel <= rhs2.mGangMember.mLevel) ? 1 : -1;
                }
                return (!(uIRechargeInviteGridItem.mGangMember.lastLogoutTime.utcDateTime <= rhs2.mGangMember.lastLogoutTime.utcDateTime)) ? -1 : 1;
            }
            else
            {
                return (num <= 0) ? -1 : 1;
            }
        }
    }
    #endregion
    /// <summary>
    /// Filter that stores an event id and a leader flag.
    /// </summary>
    public class GangMemberFilter : Filter<GridItem>
    {
        private bool filterLeader;

        private int eventId;
        public GangMemberFilter(int eventId, bool filterLeader = false)
        {
            this.eventId= eventId;
            this.filterLeader = filterLeader;
        }
        public bool FilterLeader
        {
            get
            {
                return this.filterLeader;
            }
            set
            {
                this.filterLeader = value;
            }
        }
        public int EventId
        {
            get
            {
                return this.eventId;
            }
            set
            {
                this.eventId = value;
            }
        }
        /// <summary>
        /// Rejects only null items.
        /// </summary>
        public override bool FilterTarget(GridItem item)
        {
            if (null == item)
            {
                return false;
            }
            return true;
        }
    }
}
