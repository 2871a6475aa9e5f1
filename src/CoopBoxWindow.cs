/*
 * Shows one cooperative box, chosen by _boxId, in two panes. ShowDetails fills the right pane from
 * the box data and its CoopBoxTable row: progress, rewards, and either a select button or an open
 * button that sends a use request. The select button calls ShowCoopList, which switches to the
 * left pane and lists gang members the player can pick to invite. Picks wait in inviteList until
 * the box data raises change event 4, which re-tags them like rows that were already invited. Box
 * and gang member events keep the rows sorted through InviteMemeberCompare, and OnDestroy removes
 * those handlers.
 */
using System.Collections.Generic;
using UModule.Net;
using UnityEngine;
using System;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using UModule;
using com.elvitix.mo.message;
public class CoopBoxWindow : WindowActor
{
    public const string WINDOW_NAME = "CoopBoxWindow";
    public override string windowName
    {
        get
        {
            return WINDOW_NAME;
        }
    }

    public Transform LeftPart;
    public Transform RightPart;

    public UILabel NotOpened;
    public MapChildrenTrans UIGrid_uigrid;
    public ItemView goldItem;
    public UISlider slider;
    public UILabel processNum;
    public ButtonAgent BtnSelect;
    public ButtonAgent BtnOpen;
    public UILabel Label;
    public GridSupport mGridSupport;
    public ButtonAgent ButtonClear;
    public ButtonAgent ButtonSure;

    public GridItem ItemLeaderFlag;

    /// <summary>
    /// Rows the player has picked that the box has not yet confirmed. ListBtnSel_Click sends them,
    /// and InviteMemberChange empties this list once event 4 arrives.
    /// </summary>
    List<CoopBoxGridItem> inviteList = new List<CoopBoxGridItem>();
    /// <summary>
    /// Maps each listed member's pid to its row, so gang events can find, update or destroy that
    /// row. InitInviteMembers rebuilds it from empty.
    /// </summary>
    Dictionary<int, CoopBoxGridItem> mInviteMemberDic = new Dictionary<int, CoopBoxGridItem>();




    /// <summary>
    /// Box data looked up in Start. ShowDetails, the invite checks and OnDestroy all read it, so it
    /// has to exist for _boxId.
    /// </summary>
    private CoopBoxData.CoopBox _box;

    /// <summary>
    /// Item built from the box id with count 1. Only its description is used, as the NotOpened
    /// text.
    /// </summary>
    private BagData.Item goldItemData;

    /// <summary>
    /// Must be set, directly or through dataId, before Start runs, because Start resolves the box
    /// data, the item and the table row from it.
    /// </summary>
    public int _boxId;
    public int dataId { get { return _boxId; } set { _boxId = value; } }

    // Use this for initialization

    private ElviTix.TableUtility.CoopBoxTable mBoxTable;
    /// <summary>
    /// Logs an error when the box data or the table row is missing, but still goes on to
    /// ShowDetails, which reads both.
    /// </summary>
    protected override void Start()
    {

        _box = DataManager.single.coopboxData.getById(_boxId);

        if (_box == null)
        {
            Debug.LogError("------------------DataManager.single.coopboxData" + _boxId + "error");
        }

       base.Start();
        goldItemData = new BagData.Item(_boxId);
        goldItemData.count = 1;

      
        mBoxTable = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.CoopBoxTable>(_boxId);
        if (mBoxTable == null)
        {
            Debug.LogError("mBoxTable表" + _boxId + "为空");
        }

        ShowDetails();
    }

    // Update is called once per frame
    protected override void Update()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _box.OnDataChanged -= InviteMemberChange;

        if (SociatyManager.single != null)
        {
            SociatyManager.single.RemoveEventListener(SociatyMemberOnlineStatusEvent, GangEvent.member_status);
            SociatyManager.single.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.single.RemoveEventListener(SociatyMemberAddEvent, GangEvent.append_member);
        }
      
    }
    /// <summary>
    /// Shows the details pane and hides the invite pane. The label, progress, slider, reward views
    /// and button choice all come from _box.progress and the mBoxTable row.
    /// </summary>
    public void ShowDetails()
    {
        LeftPart.gameObject.SetActive(false);
        RightPart.gameObject.SetActive(true);

        Label.text = MainToolkit.LookUpDictionary(mBoxTable.mIsDimension);
        processNum.text = string.Format("{0}/{1}", _box.progress,mBoxTable.NeedNum);

        // The float cast keeps the fraction. Progress 3 with NeedNum 5 shows "3/5" and sets the
        // slider to 0.6. Progress 7 shows "7/5", and the clamp keeps the slider at 1.
        slider.value = Mathf.Clamp(_box.progress / (float)mBoxTable.NeedNum, 0, 1);

        NotOpened.text = goldItemData.mDesName;

        // The rewards come from the JsonRward row named by the box table, and one view is
        // requested per reward.
        TaskReward[] rewards = TaskReward.NewRewards(ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.JsonRward>(mBoxTable.mJsonRwardID));

        ItemView[] array = null;
        MainToolkit.TryMalloc<ItemView>(ref array, rewards.Length, false);

        for (int i = 0; i < array.Length; i++)
        {
            if (i < array.Length)
            {
                ItemView itemView = array[i];
                // An empty slot gets a copy of the goldItem template, parented under the reward
                // grid and stored back into the array.
                if (!itemView)
                {
                    GameObject gameObject = ComponentToolkit.Copy(goldItem.gameObject);
                    gameObject.transform.parent = this.UIGrid_uigrid.transform;

                    itemView = gameObject.GetComponent<ItemView>();

                    array[i] = itemView;
                }

                itemView.SetReward(rewards[i]);
                
                
                itemView.gameObject.SetActive(true);
            }
            else if (array[i])
            {
                array[i].gameObject.SetActive(false);
            }

        }



        // Below NeedNum, only the select button shows, and it opens the invite list. At or above
        // NeedNum, only the open button shows, wired to the use request.
        if (_box.progress < mBoxTable.NeedNum)
        {
            this.BtnSelect.gameObject.SetActive(true);
            this.BtnOpen.gameObject.SetActive(false);
            this.BtnSelect.BtnClickAgent = BoxBtnSelClick;
        }
        else
        {
            this.BtnSelect.gameObject.SetActive(false);
            this.BtnOpen.gameObject.SetActive(true);
            this.BtnOpen.BtnClickAgent = BoxBtnOpenClick;
        }


    }
    private void BoxBtnSelClick(GameObject sender)
    {

        ShowCoopList();

    }
    private void BoxBtnOpenClick(GameObject sender)
    {
        // Requests use of this box and names SCCoopBoxUseRet as the reply message id.
        var package = PacketDistributed.CreatePacket(MessageID.CSCoopBoxUse) as CSCoopBoxUse;
        package.BoxId = _boxId;
        MainToolkit.instance.Request(package, MessageID.SCCoopBoxUseRet);
    }

    /// <summary>
    /// Switches to the invite pane, wires the list buttons, subscribes to box and gang events, then
    /// builds the member rows.
    /// </summary>
    public void ShowCoopList()
    {
        LeftPart.gameObject.SetActive(true);
        RightPart.gameObject.SetActive(false);

        InitUIEvents();

        // Nothing is picked yet, so clear starts disabled. ItemSelect and ListBtnClear_Click keep
        // it in step with inviteList.
        ButtonClear.m_bEnable = false;


        _box.OnDataChanged += InviteMemberChange;

        mGridSupport.emptyObject.SetActive(false);
        InitInviteMembers();



        SociatyManager.single.AddEventListener(SociatyMemberOnlineStatusEvent, GangEvent.member_status);
        SociatyManager.single.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
        SociatyManager.single.AddEventListener(SociatyMemberAddEvent, GangEvent.append_member);
    }



    private void InitUIEvents()
    {
        ButtonClear.BtnClickAgent = ListBtnClear_Click;
        ButtonSure.BtnClickAgent = ListBtnSel_Click;
        mGridSupport.mItemListenerEvent = ItemSelect;
    }

    private void ListBtnClear_Click(GameObject sender)
    {
        // Deselects only pending picks. Rows already invited on the box are not in inviteList and
        // stay marked.
        for (int i = 0; i < inviteList.Count; i++)
        {
            inviteList[i].Select(false);
        }
        inviteList.Clear();
        ButtonClear.m_bEnable = false;
    }
    private void ListBtnSel_Click(GameObject sender)
    {
        // Pressing send with no picks shows message 141 instead of sending an empty request.
        if (inviteList.Count == 0)
        {
            MsgCenter.ShowMessageIgnoreSame(141);
            return;
        }

        var package = PacketDistributed.CreatePacket(MessageID.CSCoopBoxInvite) as CSCoopBoxInvite;

        package.BoxId = _boxId;
        // Adds each pending pick's pid. inviteList is left as is here and is cleared by the box
        // data change handler.
        for (int i = 0; i < inviteList.Count; i++)
        {
            package.AddInviteList(inviteList[i].mGangMember.pid);
        }
        NetworkManager.socket.SendSocketMessage(2, 12113, package);

    }

 
    private void ItemSelect(int selectIndex)
    {
        CoopBoxGridItem gridItem = mGridSupport.SelectedItem as CoopBoxGridItem;

        if (null == gridItem)
        {
           
            return;
        }

        // A member the box has already invited can't be toggled; message 146 is shown instead.
        if (DataManager.single.coopboxData.CoopBoxInvitesContains(_box, gridItem.mGangMember.pid))
        {
            MsgCenter.ShowMessageIgnoreSame(146);
            return;
        }


        // An active Left object marks a row as picked, so it decides whether this click removes
        // the pick or adds it.
        if (gridItem.Left.gameObject.activeSelf)
        {
           
            gridItem.Select(false);
            inviteList.Remove(gridItem);
            ButtonClear.m_bEnable = (inviteList.Count > 0);
        }
        else
        {
           

            gridItem.Select(true);
            inviteList.Add(gridItem);
            ButtonClear.m_bEnable = (inviteList.Count > 0);
        }

    }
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
        // When the box holds invites for every gang member but one, the leader flag row is
        // disabled. Otherwise it is enabled with "B", the letter the comparer checks for. For
        // example, a gang of 5 with 4 invites disables it. The count includes coop partners, who
        // get no row below.
        if (_box.mInviteIds.Count == list.Count - 1)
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
            // Coop partners are left out of the list.
            if (gangMember.isCoopPartner)
            {
                continue;
            }
            bool flag = DataManager.single.coopboxData.CoopBoxInvitesContains(_box, gangMember.pid);

            // The name starts with "A" for members already invited and "D" for the rest, followed
            // by last login time and level. The comparer orders rows by the part before the first
            // '_'.
            string gridItemName = MainToolkit.NameAs(new object[]
            {
                (!flag) ? "D" : "A",
                gangMember.strLastLoginTime,
                gangMember.mLevel
            });
            var gridItem = mGridSupport.AddItem(gridItemName) as CoopBoxGridItem;
            mInviteMemberDic[gangMember.pid] = gridItem;

            gridItem.InitInfo(gangMember,_box);
            // Invited rows get Select(true, true), the same call InviteMemberChange makes once
            // pending picks are confirmed. Other rows start unpicked.
            if (flag)
            {
                gridItem.Select(true, true);
            }
            else
            {
                gridItem.Select(false);
            }


        }


        // Sorts once every row exists, then scrolls back to the first row.
        mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
        mGridSupport.SpringItemToVisible(0);
    }

    private void InviteMemberChange(int enDef, object evdArgs = null)
    {

        // Only change event 4 is handled. Each pending pick is renamed with "A", so it sorts with
        // the invited rows, and is marked the same way they are.
        if (enDef == 4)
        {
            for (int j = 0; j < inviteList.Count; j++)
            {
                inviteList[j].name = MainToolkit.NameAs(new object[]
                {
                                "A",
                                 inviteList[j].mGangMember.strLastLoginTime,
                                inviteList[j].mGangMember.mLevel
                });

                inviteList[j].Select(true, true);
            }
            // The leader flag rule from InitInviteMembers, checked again against the new invite
            // count.
            if (_box.mInviteIds.Count == SociatyManager.single.mGang.mGangMembers.Length - 1)
            {
                mGridSupport.DisableGridItem(ItemLeaderFlag);
            }
            else
            {
                mGridSupport.EnableGridItem("B", ItemLeaderFlag);
            }
            inviteList.Clear();
            // This turns off the clear button, whereas the send button is left as it is.
            ButtonClear.m_bEnable = false;

            mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
            mGridSupport.SpringItemToVisible(0);
        }


    }
    /// <summary>
    /// Updates the row of a listed member, then re-sorts even when the member has no row. The
    /// re-sort matters because the comparer puts online members first.
    /// </summary>
    private void SociatyMemberOnlineStatusEvent(GangEvent enDef, object evdArgs, params object[] args)
    {

        GangMember member = (args[0] as GangMember);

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

        // Only the row of a member the box has not invited is removed; an invited member's row
        // stays. The row leaves inviteList, the grid and the dictionary together, so later events
        // can't find it.
        if (member != null && mInviteMemberDic.ContainsKey(member.pid) && !DataManager.single.coopboxData.CoopBoxInvitesContains(_box,member.pid))
        {
            if (inviteList.Contains(mInviteMemberDic[member.pid]))
            {
                inviteList.Remove(mInviteMemberDic[member.pid]);
            }
            mGridSupport.DestroyItem(mInviteMemberDic[member.pid]);
            mInviteMemberDic.Remove(member.pid);
            mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
            mGridSupport.SpringItemToVisible(0);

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
        var gridItem = mGridSupport.AddItem(gridItemName) as CoopBoxGridItem;
        mInviteMemberDic[member.pid] = gridItem;

        gridItem.InitInfo(member,_box);
        gridItem.Select(false);

        mGridSupport.Reposition(false, new InviteMemeberCompare(), true);
        mGridSupport.SpringItemToVisible(0);

    }

    /// <summary>
    /// Orders rows by name prefix, so "A" rows (invited) come before "D" rows (not invited). Within
    /// a prefix, online members come first. Ties on an equal last-login string go to the higher
    /// level; other ties go to the later lastLogoutTime. Compare never returns 0.
    /// </summary>
    public class InviteMemeberCompare : IComparer<GridItem>
    {
        public InviteMemeberCompare()
        {
        }

        public int Compare(GridItem lhs, GridItem rhs)
        {
            // If either name contains "B", the whole names are compared as strings. A row named
            // "B" then sorts after "A…" names and before "D…" names, which places it between
            // invited and uninvited rows.
            if (lhs.name.Contains("B") || rhs.name.Contains("B"))
            {
                return (lhs.name.CompareTo(rhs.name) < 0) ? -1 : 1;
            }
            CoopBoxGridItem uIRechargeInviteGridItem = lhs as CoopBoxGridItem;
            CoopBoxGridItem rhs2 = rhs as CoopBoxGridItem;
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
                // When exactly one of the two is online, the online one comes first.
                if (uIRechargeInviteGridItem.mGangMember.isOnline ^ rhs2.mGangMember.isOnline)
                {
                    return (!uIRechargeInviteGridItem.mGangMember.isOnline) ? 1 : -1;
                }
                if (uIRechargeInviteGridItem.mGangMember.strLastLoginTime == rhs2.mGangMember.strLastLoginTime)
                {
                    // Equal login strings: the higher level comes first. Equal levels return 1 in
                    // either order.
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
}
