/*
 * Runs the chat window: tabs 0 to 3 (world, society, private, mail) share one chat view and one
 * mail view, and a ChatData instance supplies messages, mails, contacters and an energy value.
 * Start wires the buttons and tabs, then applies any tab or contacter requested before it ran.
 * switchChat drives the tab toggles, whose change event lands in onTabStateChange to swap views.
 * After the first resume the window listens to ChatData.onChange and updates lists, sounds and the
 * send button in onDataChange. Sending goes through onSubmit, which checks energy and cooldown,
 * stores the message and sends a CSSendMessage packet, while contact and head menus post friend,
 * arena and society requests from onMenuClick.
 */
using UnityEngine;
using GCTData;
using System.Collections.Generic;
using com.elvitix.mo.message;
using Protocol.Vaild.Message;
using UModule.Net;
using SocietyDataBase;
using ElviTix.Sociaty;
using ElviTix.TableUtility;

public class ChatWindow : WindowActor
{
	public const string NAME = "ChatWindow";
	public static int MPIdx;
	public ContactsView contactsView;
	public UIToggle[] switchTab;
	public UILabel[] switchTabLb;
	public GameObject chatEdit;
	public GameObject mailEdit;
	public ButtonAgent m_friendAdd;
	public UILabel m_playerId;
	public ButtonAgent m_BtnClose;
	public ButtonAgent m_BtnSend;
	public ButtonAgent m_BtnClear;
	public UISlider m_energySd;
	public GameObject m_Add;
	public ButtonAgent m_AddBt;
	public ButtonAgent m_AddEquip;
	public ButtonAgent m_AddExpression;
	public ButtonAgent m_AddFight;
	public ButtonAgent m_SetBt;
	public WUIChat mChat;
	public WUIMail mMail;
	public WUIInput mInput;
	public GameObject menuPrefab;
	/// <summary>
	/// Default send cooldown in seconds; Start replaces it with a table value.
	/// </summary>
	private float mSendInterval = 3f;
	private ChatData mChatData;
	private ChatData.ChatType mChatType;
	/// <summary>
	/// True from a world or society send until resetChatCD runs; while set, the send button stays
	/// disabled on those two tabs.
	/// </summary>
	private bool mSendLocked;
	/// <summary>
	/// Id of the private-chat partner; 0 means none, and onSubmit refuses a private message while
	/// it is 0.
	/// </summary>
	private int mContacterId;
	/// <summary>
	/// Guards the one-time setup in OnWindowEvent so onDataChange is subscribed only once.
	/// </summary>
	private bool mResumed;
	/// <summary>
	/// Set in Start; until then switchChat only records the requested type and contacter for Start
	/// to apply.
	/// </summary>
	private bool mStarted;
	/// <summary>
	/// Player targeted by the last opened contact or head menu; onMenuClick sends its requests for
	/// this id.
	/// </summary>
	private int mTargetPlayerId;
	/// <summary>
	/// Kept out of Unity serialization; set by showContacterMenu and read for the unfriend
	/// confirmation text in onMenuClick.
	/// </summary>
	[System.NonSerialized]
	public ChatData.Contacter CurCharViewData;
	/// <summary>How many chat requests in a row were declined (GHandler counts them).</summary>
	public static int DeclinetCount;
	/// <summary>
	/// Message whose sender was clicked; only showHeadMenu sets it, and the whisper item (6) that
	/// reads it is only offered there.
	/// </summary>
	private ChatData.Message mTargetMessage;
	public Object addFriendPrefab;
	public Object chatSetPrefab;
	public Transform addFriendRoot;
	public Transform chatSetRoot;
	public Transform mBottomRoot;
	private GameObject mAddFriendObj;
	private GameObject mChatSetObj;
	private UIPanel mChatSetPanel;
	public ChatSetWindow gwm;
	public ChatSetWindow mPanelNewChat { get { return gwm; } }
	/// <summary>
	/// Depth of this window's panel, read at the end of Start; popups created later are placed two
	/// depths above it.
	/// </summary>
	private int mDepth;
	/// <summary>
	/// Pending tab request from another window; Max means none. Start consumes and clears it, so it
	/// applies to one opening only.
	/// </summary>
	private static ChatData.ChatType sJumpChatType = ChatData.ChatType.Max;
	public override string qmi
	{
		get
		{
			return NAME;
		}
	}
	/// <summary>
	/// Write-only way for other code to choose the tab the next chat window starts on.
	/// </summary>
	public static ChatData.ChatType mShowTabType
	{
		set
		{
			sJumpChatType = value;
		}
	}

	protected override void Start()
	{
		base.Start();
		// Fetched first because every later step and callback reads it.
		mChatData = DataManager.Instance.chatData;
		m_BtnClose.onClick = onClose;
		m_BtnSend.onClick = onSendClick;
		mInput.onSubmit = onSubmit;
		m_SetBt.onClick = onChatSet;
		m_playerId.text = "ID:" + PlayerManager.GetInstance().mid;
		m_friendAdd.onClick = onAddFriend;
		// Cooldown is the table value divided by 1000 plus one; e.g. 2000 gives 3 seconds.
		mSendInterval = TableManager.GetInstance().GetData<ConstDefinition>(249).Column2 / 1000 + 1;
		m_AddEquip.onClick = onAddEquipClick;
		m_AddExpression.onClick = onAddExpressionClick;
		m_AddFight.onClick = onAddFightClick;
		m_AddBt.onClick = onAddShow;
		m_BtnClear.onClick = onClearMail;
		// The clear button only works while there is mail.
		m_BtnClear.BtnInteractive = (mChatData.getMailCount() > 0);
		UILabel _privateTabLabel = switchTab[2].GetComponentInChildren<UILabel>();
		_privateTabLabel.text = GHelper.id2Str(240347);
		// Every tab starts off and reports changes to onTabStateChange by method name, so renaming
		// that method breaks the tabs.
		for (int _i = 0; _i < switchTab.Length; _i++)
		{
			switchTab[_i].Set(false);
			switchTab[_i].onChange.Add(new EventDelegate(this, "onTabStateChange"));
		}
		// 如果外部跳转过来要求了不同的类型
		ChatData.ChatType _newChatType = (sJumpChatType == ChatData.ChatType.Max) ? mChatType : sJumpChatType;
		mChatType = ChatData.ChatType.Max; // switchChat中有if判断，这里提前置为ChatType.Max，这样才会走进去，否则永远走不进去。
		sJumpChatType = ChatData.ChatType.Max;
		mStarted = true;
		// mStarted is set first so switchChat does real work here instead of storing the request
		// again.
		switchChat(_newChatType, mChatData.getContacter(mContacterId, false));

		mDepth = GetComponent<UIPanel>().depth;
	}

	// 切换面板
	private void onTabStateChange()
	{
		// Reads the active toggle of group 10; with none active nothing changes.
		UIToggle curToggle = UIToggle.GetActiveToggle(10);

		if (curToggle == null)
		{
			return;
		}

		// The active tab's label turns black, the rest white.
		for (int _i = 0; _i < switchTab.Length; _i++)
		{
			switchTabLb[_i].color = (curToggle == switchTab[_i]) ? Color.black : Color.white;
		}

		// Each branch returns early when the tab already matches mChatType; switchChat sets
		// mChatType to Max beforehand when it must force a reload.
		if (curToggle == switchTab[0]) // 世界
		{
			if (mChatType == ChatData.ChatType.World)
				return;
			mChatType = ChatData.ChatType.World;
		}
		else if (curToggle == switchTab[1]) // 家族
		{
			if (mChatType == ChatData.ChatType.Socity)
				return;
			mChatType = ChatData.ChatType.Socity;
		}
		else if (curToggle == switchTab[2]) // 私聊
		{
			if (mChatType == ChatData.ChatType.Private)
				return;
			mChatType = ChatData.ChatType.Private;
		}
		else if (curToggle == switchTab[3]) // 邮件
		{
			if (mChatType == ChatData.ChatType.Mail)
				return;
			mChatType = ChatData.ChatType.Mail;
		}

		// Mail swaps in the mail list and mail editor; any other type shows the chat list for that
		// type and the current contacter.
		if (mChatType == ChatData.ChatType.Mail)
		{
			mChat.gameObject.SetActive(false);
			mMail.gameObject.SetActive(true);
			chatEdit.SetActive(false);
			mailEdit.SetActive(true);

			mMail.switchMail(mContacterId);
			m_BtnClear.BtnInteractive = (mChatData.getMailCount() > 0);
		}
		else
		{
			mChatData.energy -= 0.1f;
			mChat.gameObject.SetActive(true);
			mMail.gameObject.SetActive(false);
			chatEdit.SetActive(true);
			mailEdit.SetActive(false);

			mChat.switchChat(mChatType, mContacterId);
		}
	}

	/// <summary>
	/// Setup runs on the first onResumed only: it refreshes the energy display through the eMsgMyCD
	/// path, plays an effect on the energy bar, subscribes to data changes and reloads the chat
	/// view. Every event is reported as handled.
	/// </summary>
	protected override bool OnWindowEvent(WindowEvent _event)
	{
		if (_event == WindowEvent.onResumed)
		{
			if (!mResumed)
			{
				onDataChange((int)ChatData.Message.Msg.eMsgMyCD);
				EffectManager.Instance.play(1092, null, m_energySd.foregroundWidget.gameObject);
				mChatData.onChange += onDataChange;
				mChat.switchChat(mChatType, mContacterId);
				mResumed = true;
			}
		}

		return true;
	}

	/// <summary>
	/// Clears the menu target, detaches from ChatData so no callbacks reach a destroyed window, and
	/// reopens the mini chat window if one exists.
	/// </summary>
	protected override void OnDestroy()
	{
		mTargetMessage = null;
		base.OnDestroy();
		MsgCenter.InterruptNTF(null);
		mChatData.onChange -= onDataChange;
		clearVertexCach();

		ChatMiniWindow _win = WindowManager.Instance.findWindow("ChatMiniWindow") as ChatMiniWindow;
		if (_win != null)
		{
			_win.OpenState();
		}
	}

	/// <summary>
	/// Receives ChatData notifications; mail and chat content updates are dropped while the
	/// matching view is hidden, since onTabStateChange reloads that view on the next switch.
	/// </summary>
	private void onDataChange(int _msgId, object _data = null)
	{
		switch (_msgId)
		{
			case (int)ChatData.Message.Msg.eMsgNewContacter:
				contactsView.addContact(_data as ChatData.Contacter);
				break;
			case (int)ChatData.Message.Msg.eMsgDelContacter:
				contactsView.delContact(_data as ChatData.Contacter);
				break;
			case (int)ChatData.Message.Msg.eMsgMail:
				if (mChatType != ChatData.ChatType.Mail)
				{
					return;
				}
				AudioSystem.Instance.play(166, null, AudioSystem.SwitchType.Fade);
				// Adds the mail at index 0 of ChatData to the open mail list.
				mMail.addMail(mChatData.getMail(0), true);
				m_BtnClear.BtnInteractive = true;
				break;
			case (int)ChatData.Message.Msg.eMsgRemoveMail:
				if (mChatType != ChatData.ChatType.Mail)
				{
					return;
				}
				// Null data rebuilds the whole list through switchMail(0); otherwise only that
				// mail is removed.
				if (_data == null)
				{
					mMail.switchMail(0);
				}
				else
				{
					mMail.delMail(_data as ChatData.Mail);
				}
				m_BtnClear.BtnInteractive = (mChatData.getMailCount() > 0);
				break;
			case (int)ChatData.Message.Msg.eMsgNewContent:
				if (mChatType == ChatData.ChatType.Mail)
				{
					return;
				}
				// Takes message 0 for the current type and contacter; the sound plays only for
				// messages not sent by this player.
				ChatData.Message _messageContent = mChatData.getMessage(mChatType, mContacterId, 0);
				mChat.addMessage(_messageContent);
				if (_messageContent != null && _messageContent.isMe == false)
				{
					AudioSystem.Instance.play(166, null, AudioSystem.SwitchType.Fade);
				}
				break;
			case (int)ChatData.Message.Msg.eMsgMyCD:
				// Energy runs from 0 to 100 on a 0 to 1 slider; e.g. 45 energy shows 0.45.
				m_energySd.value = (mChatData.energy / 100);
				// World needs 20 energy and no cooldown, society only no cooldown, private and
				// mail can always send.
				if (mChatType == ChatData.ChatType.World)
				{
					m_BtnSend.BtnInteractive = (mChatData.energy >= 20 && !mSendLocked);
				}
				else if (mChatType == ChatData.ChatType.Socity)
				{
					m_BtnSend.BtnInteractive = !mSendLocked;
				}
				else
				{
					m_BtnSend.BtnInteractive = true;
				}
				break;
			default:
				break;
		}
	}

	private void onClose(GameObject _obj)
	{
		wndMgr.JumpToWindow(null, JumpType.forback);
	}

	/// <summary>
	/// Submit callback of mInput; returning false rejects the text. A private chat needs a chosen
	/// contacter, world chat pays energy and society chat needs a gang_id other than 0.
	/// </summary>
	private bool onSubmit(string _str)
	{
		if (mChatType == ChatData.ChatType.Private && mContacterId == 0)
		{
			MsgCenter.ShowMessage(151);
			return false;
		}
		if (mChatType == ChatData.ChatType.World)
		{
			// World cost is 100 when mInput.ࢉ is true, else 20; e.g. 35 energy pays 20 and leaves
			// 15, below the 20 the send button needs.
			int _cd = mInput.ࢉ ? 100 : 20;
			if (mChatData.energy < _cd)
			{
				MsgCenter.ShowMessage(117);
				return false;
			}
			mChatData.energy -= _cd;
		}

		if ((mChatType == ChatData.ChatType.Socity) && (SociatyManager.Instance.myself.gang_id == 0))
		{
			MsgCenter.ShowMessage(208);
			return false;
		}

		ChatData.Message _msg = new ChatData.Message();
		_msg.chatType = mChatType;
		_msg.content = _str;
		_msg.roleId = mContacterId;
		_msg.pictureIndex = (int)PlayerManager.GetInstance().PlayerLevel;
		_msg.level = PlayerManager.GetInstance().PlayerLevel;
		_msg.name = PlayerManager.GetInstance().PlayerName;

		// The message goes into ChatData before the packet is built; the packet carries only type,
		// receiver and text.
		mChatData.addMessage(_msg, true);

		// 增加发送聊天协议消息
		CSSendMessage _csSendMessage = PacketDistributed.CreatePacket(MessageID.CSSendMessage) as CSSendMessage;
		_csSendMessage.Type = (int)_msg.chatType;
		_csSendMessage.Receiver = _msg.roleId;
		_csSendMessage.SetContent(_msg.content);
		NetworkManager.Instance.SendSocketMessage(2, 10905, _csSendMessage);

		// World and society sends lock the send button until resetChatCD runs mSendInterval
		// seconds later; Invoke finds it by name, so renaming it leaves the button locked.
		if (mChatType == ChatData.ChatType.Socity || mChatType == ChatData.ChatType.World)
		{
			mSendLocked = true;
			mChatData.energy -= 0.1f;
			Invoke("resetChatCD", mSendInterval);
		}
		return true;
	}

	private void resetChatCD()
	{
		mSendLocked = false;
		mChatData.energy -= 0.1f;
	}

	/// <summary>
	/// The button goes through mInput's own submit path; Start set onSubmit as that input's
	/// callback.
	/// </summary>
	private void onSendClick(GameObject _obj)
	{
		mInput.OnLSubmit();
	}

	/// <summary>
	/// The add-friend window is built once, two panel depths above this window, and later clicks
	/// only reactivate it.
	/// </summary>
	private void onAddFriend(GameObject _obj)
	{
		if (null == mAddFriendObj)
		{
			mAddFriendObj = ComponentToolkit.Instantiate(addFriendRoot, "AddFriendWindow", addFriendPrefab);
			mAddFriendObj.GetComponent<UIPanel>().depth = mDepth + 2;
		}
		if (!mAddFriendObj.activeSelf)
		{
			mAddFriendObj.SetActive(true);
		}
	}

	/// <summary>
	/// Before Start only the request is saved. Afterwards only Mail, Private and World are handled;
	/// other types change nothing, and Private reads the contacter's id and name. If the target tab
	/// is already the active toggle, onTabStateChange is called directly; otherwise turning the
	/// toggle on reaches it through the onChange delegate added in Start.
	/// </summary>
	public void switchChat(ChatData.ChatType _type, ChatData.Contacter _contacter)
	{
		if (!mStarted)
		{
			mChatType = _type;
			mContacterId = (_contacter != null) ? _contacter.id : 0;
			return;
		}
		UIToggle curToggle = UIToggle.GetActiveToggle(10);
		switch (_type)
		{
			case ChatData.ChatType.Mail:
				if (mChatType == _type)
				{
					return;
				}
				if (curToggle == switchTab[3])
				{
					onTabStateChange();
				}
				else
				{
					switchTab[3].Set(true);
				}
				break;
			case ChatData.ChatType.Private:
				if (mChatType == _type && mContacterId == _contacter.id)
				{
					return;
				}
				mContacterId = _contacter.id;
				// Resetting to Max defeats onTabStateChange's same-type return, so moving from one
				// private contacter to another (e.g. id 5 to id 7) still reloads the chat.
				mChatType = ChatData.ChatType.Max;
				if (curToggle == switchTab[2])
				{
					onTabStateChange();
				}
				else
				{
					switchTab[2].Set(true);
				}
				// The private tab shows the contacter's name instead of the default text set in
				// Start.
				UILabel _privateTabLabel = switchTab[2].GetComponentInChildren<UILabel>();
				_privateTabLabel.text = _contacter.name;
				break;
			case ChatData.ChatType.World:
				if (mChatType == _type)
				{
					return;
				}
				if (curToggle == switchTab[0])
				{
					onTabStateChange();
				}
				else
				{
					switchTab[0].Set(true);
				}
				break;
		}
	}

	/// <summary>
	/// Builds menu items from the contacter's relationship; item ids match the cases in
	/// onMenuClick. Friends can also be invited to the society when the player is in one, and
	/// challenged (item 3) only when HasAnyFunc passes and the contacter's state is 1.
	/// </summary>
	public void showContacterMenu(ChatData.Contacter _contacter, Vector3 _worldPos)
	{
		CurCharViewData = _contacter;
		mTargetPlayerId = _contacter.id;
		List<MenuItemData> _menuList = new List<MenuItemData>();
		if (_contacter.isFriend)
		{
			_menuList.Add(new MenuItemData(2, GHelper.id2Str(240348)));   // 解除好友
			_menuList.Add(new MenuItemData(4, GHelper.id2Str(240349)));   // 私聊
			if (SociatyManager.Instance.myself.gang_id != 0)
			{
				_menuList.Add(new MenuItemData(7, GHelper.id2Str(240350)));   // 邀请家族
			}
			if (PlayerManager.GetInstance().HasAnyFunc(8388608u) && CurCharViewData.state == 1)
			{
				_menuList.Add(new MenuItemData(3, GHelper.id2Str(240599)));   // 切磋
			}
		}
		else if (_contacter.isBlack) //黑名单
		{
			_menuList.Add(new MenuItemData(1, GHelper.id2Str(240346)));   // 添加好友
			_menuList.Add(new MenuItemData(5, GHelper.id2Str(240348)));   // 解除黑名单
		}
		else
		{
			_menuList.Add(new MenuItemData(1, GHelper.id2Str(240346)));   // 添加好友
			_menuList.Add(new MenuItemData(4, GHelper.id2Str(240349)));   // 私聊
		}

		// The code treats the menu as reaching below the anchor by item height times count; mMenu
		// is moved to measure that height in screen space, then moved back. If the lower edge
		// would fall below mBottomRoot, the anchor is raised so the edge rests on it: e.g. anchor
		// y 100, height 150, bottom 20 gives -50 < 20, so y becomes 170.
		Vector3 _screenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(_worldPos);
		UIMenuItem _item = menuPrefab.GetComponent<UIMenuItem>();
		mMenu.transform.localPosition = Vector3.zero;
		Vector3 _preScreenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mMenu.transform.position);
		mMenu.transform.localPosition = new Vector3(0f, _item.size.y * _menuList.Count, 0f);
		Vector3 _curScreenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mMenu.transform.position);
		mMenu.transform.localPosition = Vector3.zero;
		Vector3 _rootButtomPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mBottomRoot.position);

		float _yOffset = _screenPos.y - (_curScreenPos.y - _preScreenPos.y);
		if (_yOffset < _rootButtomPos.y)
		{
			_screenPos.y = _rootButtomPos.y + (_curScreenPos.y - _preScreenPos.y);
			_worldPos = GRoot.Instance.mainCamera.ScreenToWorldPoint(_screenPos);
		}

		showMenu(menuPrefab, _menuList.ToArray(), _worldPos);
	}

	/// <summary>
	/// 显示游戏头像菜单
	/// </summary>
	public void showHeadMenu(ChatData.ChatType _type, ChatData.Message _data, Vector3 _scrPos)
	{
		mTargetPlayerId = _data.roleId;
		mTargetMessage = _data;
		MenuItemData[] _muneItems = null;
		if (_type == ChatData.ChatType.Private)
		{
			if (SociatyManager.Instance.myself.gang_id != 0)
			{
				_muneItems = new MenuItemData[]{ new MenuItemData(1,GHelper.id2Str(240346))    // 添加好友
                , new MenuItemData(4, GHelper.id2Str(240349))	// 密聊
                , new MenuItemData(7, GHelper.id2Str(240350))	// 邀请家族
				};
			}
			else
			{
				_muneItems = new MenuItemData[]{ new MenuItemData(1,GHelper.id2Str(240346))    // 添加好友
                , new MenuItemData(4, GHelper.id2Str(240349))	// 密聊
				};
			}
		}
		else
		{
			if (SociatyManager.Instance.myself.gang_id != 0)
			{
				_muneItems = new MenuItemData[]{ new MenuItemData(6,GHelper.id2Str(240347))    // 悄悄话
                , new MenuItemData(1, GHelper.id2Str(240346))    // 添加好友
                , new MenuItemData(4, GHelper.id2Str(240349))	// 密聊
				,new MenuItemData(7,GHelper.id2Str(240350))	// 邀请家族
				};
			}
			else
			{
				_muneItems = new MenuItemData[]{ new MenuItemData(6,GHelper.id2Str(240347))	// 悄悄话
                , new MenuItemData(1, GHelper.id2Str(240346))    // 添加好友
                , new MenuItemData(4, GHelper.id2Str(240349))	// 密聊
				};
			}
		}

		// Same placement as in showContacterMenu; the two must stay in step.
		Vector3 _screenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(_scrPos);
		UIMenuItem _item = menuPrefab.GetComponent<UIMenuItem>();
		mMenu.transform.localPosition = Vector3.zero;
		Vector3 _preScreenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mMenu.transform.position);
		mMenu.transform.localPosition = new Vector3(0f, _item.size.y * _muneItems.Length, 0f);
		Vector3 _curScreenPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mMenu.transform.position);
		mMenu.transform.localPosition = Vector3.zero;
		Vector3 _rootButtomPos = GRoot.Instance.mainCamera.WorldToScreenPoint(mBottomRoot.position);
		float _yOffset = _screenPos.y - (_curScreenPos.y - _preScreenPos.y);
		if (_yOffset < _rootButtomPos.y)
		{
			_screenPos.y = _rootButtomPos.y + (_curScreenPos.y - _preScreenPos.y);
			_scrPos = GRoot.Instance.mainCamera.ScreenToWorldPoint(_screenPos);
		}
		showMenu(menuPrefab, _muneItems, _scrPos);
	}

	/// <summary>
	/// 处理联系人菜单操作
	/// </summary>
	protected override void onMenuClick(int index)
	{
		switch (index)
		{
			case 1: // 添加好友
				{
					CSOperateFriend _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as CSOperateFriend;
					_csArenaPk.PlayerId = mTargetPlayerId;
					_csArenaPk.ActionCode = 0;
					NetworkManager.Instance.SendSocketMessage(2, 10901, _csArenaPk);
				}
				break;
			case 2: // 解除好友
				{
					MsgCenter.ShowMessage(244, onDeleteConfirm, "playerName=" + CurCharViewData.name);
				}
				break;
			case 3: // 切磋
				{
					// Flags request 10917 in NetworkManager before sending, and marks the arena
					// type as PK for the summary window.
					NetworkManager.specialRequests[10917] = true;
					CSArenaPVP _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
					_csArenaPk.Receiver = mTargetPlayerId;
					_csArenaPk.PvpCode = 1;
					_csArenaPk.Channel = 2;
					ArenaSummaryWindow.ARENA_TYPE = ArenaType.PK;
					NetworkManager.Instance.SendSocketMessage(2, 10917, _csArenaPk);
				}
				break;
			case 4: // 私聊
				{
					CSOperateFriend _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as CSOperateFriend;
					_csArenaPk.PlayerId = mTargetPlayerId;
					_csArenaPk.ActionCode = 1;
					NetworkManager.Instance.SendSocketMessage(2, 10901, _csArenaPk);
				}
				break;
			case 5: // 解除黑名单
				{
					CSOperateFriend _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as CSOperateFriend;
					_csArenaPk.PlayerId = mTargetPlayerId;
					_csArenaPk.ActionCode = 4;
					NetworkManager.Instance.SendSocketMessage(2, 10901, _csArenaPk);
				}
				break;
			case 6: // 悄悄话
				{
					// An unknown sender is registered as a stranger from the message's data so
					// switchChat receives a contacter.
					ChatData.Contacter _p = DataManager.Instance.chatData.getContacter(mTargetMessage.roleId, false);
					if (_p == null)
					{
						FriendInfo _friendData = new FriendInfo();
						_friendData.PlayerId = mTargetMessage.roleId;
						_friendData.Avatar = mTargetMessage.pictureIndex;
						_friendData.Name = mTargetMessage.name;
						_friendData.Level = mTargetMessage.level;
						_p = DataManager.Instance.chatData.addStanger(_friendData);
					}
					switchChat(ChatData.ChatType.Private, _p);
				}
				break;
			case 7: // 邀请家族
				{
					CSOperateFriend _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as CSOperateFriend;
					_csArenaPk.PlayerId = mTargetPlayerId;
					_csArenaPk.ActionCode = 5;
					NetworkManager.Instance.SendSocketMessage(2, 10901, _csArenaPk);
				}
				break;
			case 8: // 任命长老
				{
				}
				break;
		}
		base.onMenuClick(index);
	}

	/// <summary>
	/// Only results 1 and 3 send the unfriend request (action 2); the callback always returns true.
	/// </summary>
	private bool onDeleteConfirm(int _result)
	{
		if ((_result == 1) || (_result == 3))
		{
			CSOperateFriend _csArenaPk = PacketDistributed.CreatePacket(MessageID.CSOperateFriend) as CSOperateFriend;
			_csArenaPk.PlayerId = mTargetPlayerId;
			_csArenaPk.ActionCode = 2;
			NetworkManager.Instance.SendSocketMessage(2, 10901, _csArenaPk);
		}
		return true;
	}

	/// <summary>
	/// The popup is opened before findWindow so it exists when it is handed mInput.
	/// </summary>
	private void onAddEquipClick(GameObject _obj)
	{
		m_Add.SetActive(false);
		WindowActor.wndMgr.JumpToWindow("ChatEquipWindow", JumpType.popup, this);
		ChatEquipWindow _win = WindowManager.Instance.findWindow("ChatEquipWindow") as ChatEquipWindow;
		if (_win != null)
		{
			_win.qge = mInput;
		}
	}

	private void onAddExpressionClick(GameObject _obj)
	{
		m_Add.SetActive(false);
		// Loads and attaches a fresh copy under this window on every click.
		GameObject _asset = ResManager.Instance.loadSync("UI/" + "UI_ChatAddExpression", ResManager.ResideType.None);
		_asset.transform.parent = transform;
		_asset.transform.localScale = Vector3.one;
		_asset.transform.localPosition = Vector3.zero;
	}

	private void onAddFightClick(GameObject _obj)
	{
		m_Add.SetActive(false);
		MsgCenter.ShowMessage(107);
	}

	private void onAddShow(GameObject _obj)
	{
		// Starts fully transparent so the tween fades the panel in (Play plays nothing without a mode).
		m_Add.GetComponent<UIPanel>().alpha = 0.0f;
		m_Add.SetActive(true);
		m_Add.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forward);
	}

	/// <summary>
	/// Built once and cached, with its ChatSetWindow kept in gwm and exposed as mPanelNewChat;
	/// later clicks show it by raising panel alpha to 1, not by activating it.
	/// </summary>
	private void onChatSet(GameObject _obj)
	{
		if (null == mChatSetObj)
		{
			mChatSetObj = ComponentToolkit.Instantiate(chatSetRoot, "chatSetWindow", chatSetPrefab);
			mChatSetPanel = mChatSetObj.GetComponent<UIPanel>();
			mChatSetPanel.depth = mDepth + 2;
			gwm = mChatSetObj.GetComponentInChildren<ChatSetWindow>();
		}
		if (mChatSetPanel.alpha == 0)
		{
			mChatSetPanel.alpha = 1f;
		}
	}

	/// <summary>
	/// Asks for confirmation first; onDelMsgCallback sends the mail operation only on status 1.
	/// </summary>
	private void onClearMail(GameObject _obj)
	{
		MsgCenter.ShowMessage(5309, onDelMsgCallback, string.Empty);
	}

	private bool onDelMsgCallback(int _status)
	{
		if (_status == 1)
		{
			CSOperateMail _csOperateMail = PacketDistributed.CreatePacket(MessageID.CSOperateMail) as CSOperateMail;
			_csOperateMail.Action = 2;
			_csOperateMail.Id = 0;
			NetworkManager.Instance.SendSocketMessage(2, 11303, _csOperateMail);
		}
		return true;
	}

	/// <summary>
	/// True only while an ArenaWindow is open and its matchLock is set.
	/// </summary>
	public static bool IsArenaFighting()
	{
		ArenaWindow _win = WindowManager.Instance.findWindow(ArenaWindow.CLASS_NAME) as ArenaWindow;
		if ((null != _win) && _win.matchLock)
			return true;
		return false;
	}
}
