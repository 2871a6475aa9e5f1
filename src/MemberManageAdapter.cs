/*
 * Drives the gang member-management panel: one grid lists current members and another lists
 * pending applicants, both filled from SociatyManager in Start and kept current by gang events
 * registered there and removed in OnDestroy. Controls the local player lacks permission for are
 * hidden, and are re-checked when that player's status changes. Each member row opens handleMenu,
 * whose item visibility is decided in OnInitHandleMenu and whose clicks mostly go through
 * confirmation dialogs before a gang command is sent. The chosen member is kept in selectedMember
 * and shared by the menu, the confirm callbacks and the chat hand-off. The class also observes
 * window events, so a chat window that opens later is still switched to that member.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UModule.Net;

using com.elvitix.mo.message;

using ElviTix.Sociaty;

public class MemberManageAdapter : WindowAdapter, WindowActor.IWindowObserver
{
	// The window this panel belongs to.
    public TabPage membersTab;
    public TabPage applicationsTab;
    public RealTimeGrid memberGrid;
    public RealTimeGrid applicationGrid;
    public ButtonAgent quitButton;
    public ButtonAgent setButton;
    public Transform setPanel;
    public MobileInput levelInput;
    public UIToggle verifyToggle;
    public ButtonAgent saveButton;
    public UILabel memberCountLabel;
    public PopupMenu handleMenu;

    /// <summary>
    /// Set each time the handle menu is shown or clicked, and read later by the confirm callbacks,
    /// WatchWindow and ChatWith, so it outlives the menu itself.
    /// </summary>
    ElviTix.Sociaty.GangMember selectedMember;

    /// <summary>
    /// Packs title, level and contribution into one key and negates it, so a larger packed value
    /// yields a smaller sort index.
    /// </summary>
    private int sortIndexOf(ElviTix.Sociaty.GangMember member)
    {
        if (member == null)
        {
            // A null member gets the largest possible index.
            return int.MaxValue;
        }

        // A smaller title value lands in the top bits and outweighs level, which outweighs
        // contribution; e.g. title 1, level 50, contribution 300 gives (3<<28)|(50<<16)|300 =
        // 808583468, returned as -808583468.
        int index = (4 - (int)member.m_title) << 28 | member.level << 16 | member.total_contribution;

        return -index;
    }
    /// <summary>
    /// Applicant key: level in the high bits, force in the low bits, negated like the member key.
    /// </summary>
    private int sortIndexOf(com.elvitix.mo.message.MemberInfo info)
    {
        if (info == null)
        {
            return int.MaxValue;
        }
        else
        {
            // E.g. Lv 20, Force 1500 gives (20<<16)|1500 = 1312220, returned as -1312220.
            int index = info.Lv << 16 | info.Force;
            return -index;
        }
    }
	
	void Start()
	{
		// The local player's record, used only for permission checks and the count label in Start.
		ElviTix.Sociaty.GangMember member = ElviTix.Sociaty.SociatyManager.Instance.myself;
		// The join-settings panel starts hidden and is opened only by SetPop_Click.
		this.setPanel.gameObject.SetActive(false);
		if (applicationGrid)
		{
			this.applicationGrid.gameObject.SetActive(member.HasPermission(GangCMDID.accept_member));
			// The tab interrupt blocks switching to applications for players without
			// accept_member; see Applications_Interrupt.
			this.applicationsTab.Interrupt = new TabPage.InterruptBoolCallback(this.Applications_Interrupt);
		}
		if (this.setButton)
		{
			this.setButton.gameObject.SetActive(member.HasPermission(GangCMDID.message_manage));
		}
		// Each listener added here must have a matching removal in OnDestroy.
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_LoadMembers), ElviTix.Sociaty.GangEvent.append_member);
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_LoadApplications), ElviTix.Sociaty.GangEvent.append_applicant);
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_DealApplicant), ElviTix.Sociaty.GangEvent.deal_applicant);
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_QuitGang), ElviTix.Sociaty.GangEvent.quit_member);
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_UpdateAttribute), ElviTix.Sociaty.GangEvent.update_att);
		ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_MemberStatus), ElviTix.Sociaty.GangEvent.member_status);
		this.quitButton.onClick = new UIEventListener.VoidDelegate(this.QuitGang_Click);
		if (this.setButton)
		{
			this.setButton.onClick = new UIEventListener.VoidDelegate(this.SetPop_Click);
		}
		this.saveButton.onClick = new UIEventListener.VoidDelegate(this.SaveLVSet_Click);
		this.handleMenu.showItem = new PopupMenu.MenuItemEvent(this.OnInitHandleMenu);
		this.handleMenu.clickItem = new PopupMenu.MenuItemEvent(this.OnClickHandleMenu);
		// The initial fill uses AddItem and sorts and repositions once after the loop; later
		// arrivals use InsertItem from the event handlers instead.
		ElviTix.Sociaty.GangMember[] members = ElviTix.Sociaty.SociatyManager.Instance.myGang.members;
		if (members != null && members.Length > 0)
		{
			for (int i = 0; i < members.Length; i++)
			{
				this.memberGrid.AddItem("m" + members[i].player_id, members[i], this.sortIndexOf(members[i]), new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, true, false);
			}
			this.memberGrid.SetDefaultCompare(true);
			this.memberGrid.Reposition(false, false);
		}
		this.levelInput.value = ElviTix.Sociaty.SociatyManager.Instance.myGang.joinLevel.ToString();
		if (this.verifyToggle)
		{
			// A JoinType of 1 shows as the toggle on; SaveLVSet_Click writes the toggle back as 1
			// or 0.
			this.verifyToggle.value = (ElviTix.Sociaty.SociatyManager.Instance.myGang.JoinType == 1);
		}
		if (this.memberCountLabel && member.m_gang != null)
		{
			this.memberCountLabel.text = string.Format("{0}/{1}", member.m_gang.mGangType, GangHall.MaxMemberCountOfLv(member.m_gang.hallLevel));
		}
		// The applicant list read below is whatever myGang.applicants holds at this point; later
		// additions reach the grid only through Event_LoadApplications.
		if (ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.accept_member))
		{
			ElviTix.Sociaty.SociatyManager.Instance.myself.GetApplicants(true);
		}
		System.Collections.Generic.IList<com.elvitix.mo.message.MemberInfo> applicants = ElviTix.Sociaty.SociatyManager.Instance.myGang.applicants;
		if (applicants != null && applicants.Count > 0)
		{
			for (int i = 0; i < applicants.Count; i++)
			{
				com.elvitix.mo.message.MemberInfo memberInfo = applicants[i];
				this.applicationGrid.AddItem("m" + memberInfo.Pid, memberInfo, this.sortIndexOf(memberInfo), new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, false, false);
			}
			this.applicationGrid.SetDefaultCompare(true);
			this.applicationGrid.Reposition(false, false);
		}
		// Registers for window events so that WatchWindow and OnWindowEvent can finish a chat
		// hand-off begun from the menu.
		WindowActor.wndMgr.AddObserver(this);
	}

	/// <summary>
	/// Removes every listener Start registered, so gang events raised after destruction no longer
	/// reach this panel's grids.
	/// </summary>
	void OnDestroy()
	{
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_LoadMembers), ElviTix.Sociaty.GangEvent.append_member);
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_LoadApplications), ElviTix.Sociaty.GangEvent.append_applicant);
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_DealApplicant), ElviTix.Sociaty.GangEvent.deal_applicant);
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_QuitGang), ElviTix.Sociaty.GangEvent.quit_member);
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_UpdateAttribute), ElviTix.Sociaty.GangEvent.update_att);
		ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(new ElviTix.Sociaty.SEventDelegate(this.Event_MemberStatus), ElviTix.Sociaty.GangEvent.member_status);
		this.handleMenu.showItem = null;
		WindowActor.wndMgr.RemoveObserver(this);
	}

	/// <summary>
	/// Permission is checked before the dialog and again in QuitConfirm, because rights can change
	/// while the dialog is open.
	/// </summary>
	void QuitGang_Click(UnityEngine.GameObject go)
	{
		if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.quit_gang))
		{
			MsgCenter.ShowMessageIgnoreSame(169, new string[0]);
			return;
		}
		MsgCenter.ShowMessage(142, new MsgCenter.MsgResult(this.QuitConfirm), new string[0]);
	}

	/// <summary>
	/// Only result 1 acts. The callback returns true on every path.
	/// </summary>
	bool QuitConfirm(int result)
	{
		if (result == 1)
		{
			if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.quit_gang))
			{
				MsgCenter.ShowMessageIgnoreSame(169, new string[0]);
				return true;
			}
			ElviTix.Sociaty.SociatyManager.Instance.myself.QuitGang();
		}
		return true;
	}

	/// <summary>
	/// Opens the settings panel only when it is hidden; a click while it is open does nothing.
	/// </summary>
	void SetPop_Click(UnityEngine.GameObject go)
	{
		if (!this.setPanel.gameObject.activeSelf)
		{
			if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.message_manage))
			{
				MsgCenter.ShowMessageIgnoreSame(183, new string[0]);
				return;
			}
			this.levelInput.value = ElviTix.Sociaty.SociatyManager.Instance.myGang.JoinType.ToString();
			this.setPanel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Input that does not parse as an int is ignored silently and the panel stays open.
	/// </summary>
	void SaveLVSet_Click(UnityEngine.GameObject go)
	{
		int num;
		if (!int.TryParse(this.levelInput.value, out num))
		{
			return;
		}
		if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.message_manage))
		{
			MsgCenter.ShowMessageIgnoreSame(183, new string[0]);
			return;
		}
		// A missing toggle counts as off and is sent as 0.
		bool flag = this.verifyToggle && this.verifyToggle.value;
		ElviTix.Sociaty.SociatyManager.Instance.myself.ApplySetJoinFilter(num, (!flag) ? 0 : 1);
		this.setPanel.gameObject.SetActive(false);
	}
	#region Grid datas event
	/// <summary>
	/// args[0] must be the new GangMember. It is inserted under its computed sort key, and the
	/// count label is refreshed from that member's gang.
	/// </summary>
	void Event_LoadMembers(ElviTix.Sociaty.GangEvent evt, object sender, params object[] args)
	{
		ElviTix.Sociaty.GangMember gangMember = args[0] as ElviTix.Sociaty.GangMember;
		this.memberGrid.InsertItem("m" + gangMember.player_id, gangMember, this.sortIndexOf(gangMember), new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, false, true);
		if (this.memberCountLabel && gangMember.m_gang != null)
		{
			this.memberCountLabel.text = string.Format("{0}/{1}", gangMember.m_gang.mGangType, GangHall.MaxMemberCountOfLv(gangMember.m_gang.hallLevel));
		}
	}

	void Event_LoadApplications(ElviTix.Sociaty.GangEvent evt, object sender, params object[] args)
	{
		com.elvitix.mo.message.MemberInfo memberInfo = args[0] as com.elvitix.mo.message.MemberInfo;
		this.applicationGrid.InsertItem("m" + memberInfo.Pid, memberInfo, this.sortIndexOf(memberInfo), new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, false, true);
	}
	/// <summary>
	/// Finds the applicant's row by its data object and removes it.
	/// </summary>
	void Event_DealApplicant(ElviTix.Sociaty.GangEvent evt, object sender, params object[] args)
	{
		com.elvitix.mo.message.MemberInfo member = args[0] as com.elvitix.mo.message.MemberInfo;
		this.applicationGrid.RemoveItemByData(member, false);
	}
	/// <summary>
	/// When the local player is the one who left, the whole window is closed and no row work is
	/// done; otherwise the row is removed and the count label is refreshed.
	/// </summary>
	void Event_QuitGang(ElviTix.Sociaty.GangEvent evt, object sender, params object[] objs)
	{
		ElviTix.Sociaty.GangMember member = objs[0] as ElviTix.Sociaty.GangMember;
		if (member != null)
		{
			if (member.is_mine)
			{
				WindowActor.wndMgr.CloseWindowTotally(window.qmi, false);
				return;
			}
			this.memberGrid.RemoveItemByData(member, false);
			ElviTix.Sociaty.SociatyGang gang = ElviTix.Sociaty.SociatyManager.Instance.myGang;
			if (this.memberCountLabel && gang != null)
			{
				this.memberCountLabel.text = string.Format("{0}/{1}", gang.mGangType, GangHall.MaxMemberCountOfLv(gang.hallLevel));
			}
		}
	}

	void Event_UpdateAttribute(ElviTix.Sociaty.GangEvent evt, object sender, params object[] objs)
	{
	}
	/// <summary>
	/// A status change for the local player re-evaluates which permission-gated controls are
	/// visible. The row refresh below runs for every member, including non-members of the grid.
	/// </summary>
	void Event_MemberStatus(ElviTix.Sociaty.GangEvent evt, object sender, params object[] objs)
	{
		ElviTix.Sociaty.GangMember member = objs[0] as ElviTix.Sociaty.GangMember;
		if (member != null && member.is_mine)
		{
			if (this.applicationsTab)
			{
				this.applicationsTab.gameObject.SetActive(member.HasPermission(GangCMDID.accept_member));
			}
			if (this.setButton)
			{
				this.setButton.gameObject.SetActive(member.HasPermission(GangCMDID.message_manage));
			}
		}
		this.memberGrid.UpdateDataView(objs[0]);
	}
	#endregion

	/// <summary>
	/// Returns true only when the applications tab is being selected without accept_member; in that
	/// case a message is shown and the members tab is reselected.
	/// </summary>
	bool Applications_Interrupt(UnityEngine.GameObject go, bool selected)
	{
		bool flag = selected && !ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.accept_member);
		if (flag)
		{
			MsgCenter.ShowMessageIgnoreSame(302, new string[0]);
			this.membersTab.toggleValue = true;
		}
		return flag;
	}

	/// <summary>
	/// A null array is ignored. With clear set, the grid is emptied first, and every row is
	/// inserted with sort index 0.
	/// </summary>
	void LoadMembers(ElviTix.Sociaty.GangMember[] members, bool clear)
	{
		if (members == null)
		{
			return;
		}
		if (clear)
		{
			this.memberGrid.Clear();
		}
		for (int i = 0; i < members.Length; i++)
		{
			this.memberGrid.InsertItem("m" + members[i].player_id, members[i], 0, new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, false, true);
		}
	}

	/// <summary>
	/// Same as LoadMembers, but for applicant rows keyed with an "a" prefix.
	/// </summary>
	void LoadApplications(com.elvitix.mo.message.MemberInfo[] infos, bool clear)
	{
		if (infos == null)
		{
			return;
		}
		if (clear)
		{
			this.applicationGrid.Clear();
		}
		for (int i = 0; i < infos.Length; i++)
		{
			this.applicationGrid.InsertItem("a" + infos[i].Pid, infos[i], 0, new RealTimeGrid.DataSetter(this.OnSetMemberItem), new RealTimeGrid.DataSetter(this.OnClearMemberItem), 0, false, true);
		}
	}
	/// <summary>
	/// Shared by both grids: the data's runtime type picks which MemberViewItem.SetMember overload
	/// fills the row.
	/// </summary>
	void OnSetMemberItem(uint id, int index, GridItem gridItem, object data, bool flag)
	{
		MemberViewItem memberViewItem = gridItem as MemberViewItem;
		if (!memberViewItem)
		{
			return;
		}
		if (data is ElviTix.Sociaty.GangMember)
		{
			memberViewItem.SetMember((ElviTix.Sociaty.GangMember)data);
			return;
		}
		if (data is com.elvitix.mo.message.MemberInfo)
		{
			memberViewItem.SetMember((com.elvitix.mo.message.MemberInfo)data);
		}
	}

	/// <summary>
	/// Both overloads are called with null. After the first call the applicant is still set, so
	/// memberId survives; after the second, both references are null and memberId is reset to 0.
	/// </summary>
	void OnClearMemberItem(uint id, int index, GridItem gridItem, object data, bool flag)
	{
		MemberViewItem memberViewItem = gridItem as MemberViewItem;
		if (memberViewItem)
		{
			memberViewItem.SetMember((ElviTix.Sociaty.GangMember)null);
			memberViewItem.SetMember((com.elvitix.mo.message.MemberInfo)null);
		}
	}
	/// <summary>
	/// Runs once per menu item. The target comes from the menu's refObject, and every item is
	/// hidden when that is not a GangMember.
	/// </summary>
	void OnInitHandleMenu(int menuIndex, ButtonAgent item)
	{
		this.selectedMember = (this.handleMenu.refObject as ElviTix.Sociaty.GangMember);
		item.gameObject.SetActive(this.selectedMember != null);
		if (this.selectedMember == null)
		{
			return;
		}
		ElviTix.Sociaty.GangMember member = ElviTix.Sociaty.SociatyManager.Instance.myself;
		bool isFriend = this.IsFriend(this.selectedMember.player_id);
		// Each index matches the same case in OnClickHandleMenu: 0 transfer, 1 chat, 2 depose, 3
		// expel, 4 friend request, 5 appoint.
		switch (menuIndex)
		{
		case 0:
			item.gameObject.SetActive(member.m_title == GangTitle.PRESIDENT && member != this.selectedMember && this.selectedMember.m_title == GangTitle.VP);
			break;
		case 1:
			item.gameObject.SetActive(member != this.selectedMember && this.selectedMember != null);
			break;
		case 2:
			item.gameObject.SetActive(this.selectedMember != null && this.selectedMember.m_title == GangTitle.VP && member.HasPermission(GangCMDID.depose_job));
			break;
		case 3:
			// Expel is offered only when the target's title value is greater than the caller's and
			// the caller holds expel_member.
			item.gameObject.SetActive(this.selectedMember != null && this.selectedMember.m_title > member.m_title && member.HasPermission(GangCMDID.expel_member));
			break;
		case 4:
			item.gameObject.SetActive(member != this.selectedMember && !isFriend);
			break;
		case 5:
			item.gameObject.SetActive(this.selectedMember != null && member.HasPermission(GangCMDID.appoint_job) && this.selectedMember.m_title == GangTitle.MEMBER);
			break;
		default:
			// Indexes beyond 5 stay visible but are made non-interactive.
			item.BtnInteractive = false;
			break;
		}
	}
	void OnClickHandleMenu(int menuIndex, ButtonAgent sel_Menu)
	{
		// Re-shows the clicked item and re-reads the target, so selectedMember matches this menu
		// when the confirm callbacks run.
		sel_Menu.gameObject.SetActive(true);
		this.selectedMember = (this.handleMenu.refObject as ElviTix.Sociaty.GangMember);
		switch (menuIndex)
		{
		case 0:
			MsgCenter.ShowMessage(162, new MsgCenter.MsgResult(this.ConfirmTransform), new string[]
			{
				"playerName=" + this.selectedMember.name
			});
			return;
		case 1:
		{
			// Opens the chat window as a popup. If it already exists, the chat is switched at
			// once; otherwise the observer path, WatchWindow then OnWindowEvent, does it.
			WindowActor.WindowStack window = WindowActor.wndMgr;
			WindowActor.JumpType jumpType = WindowActor.JumpType.popup;
			WindowActor wa = null;
			UnityEngine.GameObject go = null;
			window.JumpToWindow("ChatWindow", jumpType, wa, go);
			WindowActor window2 = WindowActor.wndMgr.GetWindow("ChatWindow");
			if (window2)
			{
				this.ChatWith(window2);
			}
			return;
		}
		case 2:
			MsgCenter.ShowMessage(155, new MsgCenter.MsgResult(this.ConfirmDepose), new string[]
			{
				"playerName=" + this.selectedMember.name
			});
			return;
		case 3:
			MsgCenter.ShowMessage(157, new MsgCenter.MsgResult(this.ConfirmExpel), new string[]
			{
				"playerName=" + this.selectedMember.name
			});
			return;
		case 4:
		{
			com.elvitix.mo.message.CSOperateFriend operateFriend;
			// Sends a CSOperateFriend packet with ActionCode 0 for the selected player and shows a
			// message without waiting for a reply.
			operateFriend = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as com.elvitix.mo.message.CSOperateFriend;
			operateFriend.PlayerId = this.selectedMember.player_id;
            operateFriend.ActionCode = 0;
            
			NetworkManager.Instance.SendSocketMessage(2, 10901, operateFriend);
			MsgCenter.ShowMessageIgnoreSame(234, new string[0]);
			return;
		}
		case 5:
			MsgCenter.ShowMessage(154, new MsgCenter.MsgResult(this.ConfirmAppoint), new string[]
			{
				"playerName=" + this.selectedMember.name
			});
			break;
		default:
			return;
		}
	}
	/// <summary>
	/// Watches the chat window only while a member is selected, so unrelated window events are
	/// ignored.
	/// </summary>
	public bool WatchWindow(string windowName)
	{
		return this.selectedMember != null && windowName == "ChatWindow";
	}

	public void OnWindowEvent(WindowActor actor, WindowActor.WindowEvent windowEvent)
	{
		this.ChatWith(actor);
	}
	
	/// <summary>
	/// Confirm callbacks act only on result 1 with a member still selected, send the command as
	/// key/value pairs, and always return true.
	/// </summary>
	bool ConfirmTransform(int result)
	{
		if (result == 1 && this.selectedMember != null)
		{
			ElviTix.Sociaty.SociatyManager.Instance.SendCmd(GangCMDID.gang_transfer, new object[]
			{
				"pid",
				this.selectedMember.player_id,
				"title",
				1
			});
		}
		return true;
	}

	bool ConfirmAppoint(int result)
	{
		if (result == 1 && this.selectedMember != null)
		{
			ElviTix.Sociaty.SociatyManager.Instance.SendCmd(GangCMDID.appoint_job, new object[]
			{
				"pid",
				this.selectedMember.player_id,
				"title",
				2
			});
		}
		return true;
	}
	bool ConfirmDepose(int result)
	{
		if (result == 1 && this.selectedMember != null)
		{
			ElviTix.Sociaty.SociatyManager.Instance.SendCmd(GangCMDID.depose_job, new object[]
			{
				"pid",
				this.selectedMember.player_id,
				"title",
				3
			});
		}
		return true;
	}
	bool ConfirmExpel(int result)
	{
		if (result == 1 && this.selectedMember != null)
		{
			ElviTix.Sociaty.SociatyManager.Instance.SendCmd(GangCMDID.expel_member, new object[]
			{
				"pid",
				this.selectedMember.player_id
			});
		}
		return true;
	}

	/// <summary>
	/// Does nothing unless the actor is a ChatWindow and a member is selected.
	/// </summary>
	void ChatWith(WindowActor actor)
	{
		ChatWindow window = actor as ChatWindow;
		if (window && this.selectedMember != null)
		{
			ChatData chatData = DataManager.Instance.chatData;
            ChatData.Contacter contacter = chatData.getContacter(this.selectedMember.player_id, false);
			// With no existing contact, one is built from the member's record, with online mapped
			// to PlayerState 1 and offline to 0, then added before switching.
			if (contacter == null)
			{
				FriendInfo friendInfo = new FriendInfo();
				friendInfo.PlayerId = (this.selectedMember.player_id);
				friendInfo.Avatar = (this.selectedMember.level);
				friendInfo.PlayerState = ((!this.selectedMember.online) ? 0 : 1);
				friendInfo.Name = (this.selectedMember.name);
				contacter = chatData.addContacter(friendInfo);
			}
			window.switchChat(ChatData.ChatType.Private, contacter);
		}
	}
	/// <summary>
	/// False when the player has no chat contact at all.
	/// </summary>
	bool IsFriend(int playerId)
	{
        ChatData chatData = DataManager.Instance.chatData;
        ChatData.Contacter contacter = chatData.getContacter(playerId, false);
		return contacter != null && contacter.isFriend;
	}
}
