/*
 * Lets the player edit their nickname and head icon, pick a graphics quality level, and switch
 * sound effects and background music, then commits everything from one submit button. Start wires
 * the buttons, sets the quality marks and toggles from GConfig, fills the icon grid from the
 * head-lock visitor's bit flags, and subscribes to player data changes; OnDestroy removes that
 * subscription. Choices stay in m_hericon, the input text, the quality marks and the toggles until
 * OnSubmit_Click runs. Name and icon go to the server, while GConfig settings are saved at once.
 * OnChangeOver applies the server result and leaves the window, and m_bChanging blocks icon picks
 * while a change is pending.
 */
using ClientHotfix.Unity.UI;
using com.elvitix.mo.message;
using ElviTix;
using ElviTix.Communications;
using ElviTix.Communications.Tcp;
using ElviTix.CoroutineFX;
using ElviTix.TableUtility;
using System.Collections.Generic;
using UnityEngine;

public class UserAlterWindow : WindowActor
{
	public UIInput m_InputName;							// 注册昵称的输入框
	public UILabel PlayerLevelLabel;					// 等级标签
	public UILabel PlayerIdLabel;						// ID标签
	public ButtonAgent CloseBtn;						// 关闭按钮
	public UISprite PlayerIcon;							// 玩家头像
	public ButtonAgent CloseIcons;						// 关闭头像选择按钮
	public ButtonAgent BtnLogout;						// 登出按钮
	public ButtonAgent BtnAlter;						// 改名按钮
	public GridSupport m_HeadIcons;						// 头像的表格
	public ButtonAgent m_Submmit;						// 提交按钮
	public ButtonAgent BtnGiftBag;						// 礼品码按钮
	public ButtonAgent[] QualityArray;					// 画质修改(0 流畅, 1 一般, 2 高清)
	public UIToggle m_ButtonSound;						// 音效开关
	public UIToggle m_BGMSound;							// 背景音乐开关

	/// <summary>
	/// Set by OnSubmit_Click and read by OnChangeOver, so the callback can tell whether a request
	/// was sent or it was called directly with code 0.
	/// </summary>
	bool bChangeName;
	bool bChangeIcon;
	/// <summary>
	/// Index of the icon picked in the grid. It starts at the player's current value and is sent as
	/// PlayerHeadID on submit.
	/// </summary>
	int m_hericon;										// 当前选中的头像Icon

	bool m_bChanging = false;							// 信号开关表示正在转圈中, 不应该被修改资源信息的UI事件影响


	public const string UIName = "UserAlterWindow";

	private const uint ALTER_HASUSERCDK		= 0x00100000;	// 拥有礼品码功能
	private const uint ALTER_HASAPPLYNAME	= 0x40000000;	// 拥有改名功能
	private const int FLASH_OPTION			= 294;			// 画质过高的提示
	private const int CHANGE_ERROR			= 314;			// 修改失败的提示
	private const int BGM_DEFAULT			= 2;			// 默认的背景音乐
	private const ulong CLEAR_HISTORY		= 32ul;			// 清空跳转记录的标记

	public override string uiName
	{
		get
		{
			return UIName;
		}
	}

	protected override void Start()
	{
		base.Start();

		// Set before InitData, so submitting without touching the grid sends the player's own icon
		// back.
		this.m_hericon		= PlayerManager.GetInstance().hericon;

		BtnLogout.onClick		= this.OnLogout_Click;
		CloseIcons.onClick		= this.OnCloseIcons_Click;
		m_Submmit.onClick		= this.OnSubmit_Click;
		BtnGiftBag.onClick		= this.OnGiftBag_Click;
		// The gift code and rename buttons are shown only when the player's function mask has the
		// matching bit.
		BtnGiftBag.gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(ALTER_HASUSERCDK));
		BtnAlter.onClick		= this.OnChangeName_Click;
		BtnAlter.gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(ALTER_HASAPPLYNAME));

		// 三档的画质修改
		for( int i=0; i<QualityArray.Length; i++ )
		{
			// Each button's check icon starts hidden and only the one at GConfig.sGameQuality is
			// shown below. OnSubmit_Click reads the icon's active state back as the chosen level.
			QualityArray[i].m_Icon.gameObject.SetActive(false);
			QualityArray[i].onClick		= this.onQualityChange;
		}
		// Guards a stored level past the array end. For example, sGameQuality 3 with three buttons
		// leaves every mark hidden.
		if( this.QualityArray.Length > GConfig.sGameQuality )
		{
			this.QualityArray[GConfig.sGameQuality].m_Icon.gameObject.SetActive(true);
		}

		// 设置Toggle的显示状态（注意, UIToggle的默认值应该设置为已开启）
		if( GConfig.sMusicEffect )
		{
			m_ButtonSound.value = true;
		}
		else
		{
			m_ButtonSound.value = false;
		}

		// 设置背景音乐Toggle的显示状态（注意, UIToggle的默认值应该设置为已开启）
		if( GConfig.sMusicCallback )
		{
			m_BGMSound.value = true;
		}
		else
		{
			m_BGMSound.value = false;
		}

		// The grid and labels are filled after the toggles are set. The data-change listener is
		// added last and removed in OnDestroy.
		InitData();

		PlayerManager.GetInstance().mOnDataChanged.Add(new IData.OnDataChanged(OnPlayerChanged));
	}

	/// <summary>
	/// 这个界面的的入口数据
	/// </summary>
	private void InitData()
	{
		PlayerManager tManager	= PlayerManager.GetInstance();
		m_InputName.text		= tManager.name;
		PlayerLevelLabel.text	= "Lv:" + tManager.PlayerLevel.ToString();
		PlayerIdLabel.text		= "ID:" + tManager.ID.ToString();
		
		GHelper.setSprite(PlayerIcon, tManager.heric);

		// Each set bit i in the visitor's flags marks head i as unlocked. The grid item is named
		// by that index so OnIconSelected can parse it back.
		PlayerHeadLockVisitor tHeadLockVisitor	= TaskDataProvider.ref_instance.mVisitorMap["R14"] as PlayerHeadLockVisitor;
		for( int i=0; i<tHeadLockVisitor.m_nVisitFlags.length; i++ )
		{
			if( !tHeadLockVisitor.m_nVisitFlags.CheckBit(i, false) )
			{
				continue;
			}
			// Bits with no HeadList row are skipped, so the grid holds only heads that have both
			// an unlock flag and table data.
			HeadList head	= TableManager.GetInstance().GetData<HeadList>(i);
			if( head == null )
			{
				continue;
			}
			GridItem grid	= m_HeadIcons.AddItem(i.ToString());
			GHelper.setSprite(grid.transform.GetChild(0).GetComponent<UISprite>(), head.ImagePath);
		}
		m_HeadIcons.Reposition(
			false,
			new GridSupport.DefaultCompare(),
			true,
			false
		);

		// The selection handler is attached only after the grid is filled and repositioned.
		m_HeadIcons.mOnItemChoosed	= OnIconSelected;
	}


	protected override void Update()
	{
	}

	/// <summary>
	/// 画质选择
	/// </summary>
	/// <param name="Obj"></param>
	private void onQualityChange(GameObject Obj)
	{
		int hold = -1;
		for( int i = 0; i < QualityArray.Length; i++ )
		{
			if( QualityArray[i].gameObject == Obj )
			{
				hold = i;
				break;
			}
		}

		// A level above GConfig.DEFINE_UISTATUS is refused with a prompt and the current mark
		// stays. For example, with DEFINE_UISTATUS 1, clicking button 2 only shows the message.
		if( QualityArray[hold].gameObject == Obj && hold > GConfig.DEFINE_UISTATUS )
		{
			MsgCenter.ShowMessageIgnoreSame(FLASH_OPTION);
			// 界面的状态调整过高(手机性能太差)
			return;
		}

		// Marks only the clicked button; nothing is saved until submit.
		for( int i = 0; i < QualityArray.Length; i++ )
		{
			if( QualityArray[i].gameObject == Obj )
			{
				QualityArray[i].m_Icon.gameObject.SetActive(true);
			}
			else
			{
				QualityArray[i].m_Icon.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 提交修改
	/// </summary>
	/// <param name="Obj"></param>
	private void OnSubmit_Click(GameObject Obj)
	{
		// Raised before any request so icon clicks are ignored until OnChangeOver clears it.
		this.m_bChanging = true;

		// 先发送信息要求修改用户的昵称和头像
		PlayerManager tManager	= PlayerManager.GetInstance();
		// A change is detected by comparing the input text with the stored name, and the sprite
		// path of m_hericon with the stored heric.
		bChangeName				= m_InputName.text != tManager.name;
		string tformResult			= MainToolkit.FoundHeadIcon(m_hericon);
		bChangeIcon				= tformResult != tManager.heric;
		if( bChangeName || bChangeIcon )
		{
			CSChangePlayerInfo	tInfo	= PacketDistributed.CreatePacket(MessageID.CSChangePlayerInfo) as CSChangePlayerInfo;
			tInfo.PlayerName			= m_InputName.text;
			tInfo.PlayerHeadID			= m_hericon;
			MainToolkit.ref_NetClient.Request(tInfo, MessageID.SCChangePlayerInfoRet, OnChangeOver);
		}
		else
		{
			// With nothing to send, the callback runs at once with code 0, which still leaves the
			// window.
			OnChangeOver(0, null);
		}

		// 更改画质
		bool bConfigChanged			= false;
		// Quality and sound settings are handled after the name request is sent and do not wait
		// for its reply. The first marked button that differs from the saved level becomes the new
		// level.
		for( int i = 0; i < QualityArray.Length; i++ )
		{
			if( ( QualityArray[i].m_Icon.gameObject.activeSelf ) && i != GConfig.sGameQuality )
			{
				GConfig.sGameQuality = i;
				bConfigChanged = true;
				break;
			}
		}

		// 更改音效
		if( GConfig.sMusicEffect != m_ButtonSound.value )
		{
			GConfig.sMusicEffect   = m_ButtonSound.value;
			bConfigChanged         = true;
		}

		if( GConfig.sMusicCallback != m_BGMSound.value )
		{
			GConfig.sMusicCallback		= m_BGMSound.value;
			bConfigChanged			= true;

			// Turning music on restarts the default track with a fade; turning it off stops
			// background music at once.
			if( GConfig.sMusicCallback )
			{
				AudioSystem.ref_instance.play(BGM_DEFAULT, null, AudioSystem.SwitchType.Fade, null);
			}
			else
			{
				AudioSystem.ref_instance.stopBackgroundMusic();
			}
		}

		// 配置发生了变化, 马上保存
		if( bConfigChanged )
		{
			// Settings are written once, and only when at least one of quality, effects or music
			// changed.
			GConfig.SavePlayerSetting();
		}
	}

	void OnChangeOver(int eCode, object data)
	{
		// Local player data is updated only when a request was sent and the server returned 0. A
		// nonzero code shows the failure prompt and keeps the old values.
		if( bChangeName || bChangeIcon )
		{
			if (eCode == 0)
			{
				PlayerManager.GetInstance().name	= m_InputName.text;
				PlayerManager.GetInstance().hericon	= m_hericon;
			}
			else
			{
				MsgCenter.ShowMessage(CHANGE_ERROR);
			}
		}
		// The window goes back in every case, after success or failure.
		WindowActor.sWindowManager.JumpToWindow(null, WindowActor.JumpType.forback, null);

		this.m_bChanging = false;
	}

	/// <summary>
	/// 返回主界面
	/// </summary>
	void Close()
	{
		// If the close button's tween is in forback mode, it is played before going back.
		if( CloseBtn.mTPMode == TweenCtrl.PlayMode.forback )
		{
			CloseBtn.DoBtnClick();
		}
		WindowActor.sWindowManager.JumpToWindow(null, WindowActor.JumpType.forback, null);
	}

	protected override bool OnCloseThisClick()
	{
		Close();
		return false;
	}

	/// <summary>
	/// 选择"登出"按钮
	/// </summary>
	/// <param name="go">The go.</param>
	private void OnLogout_Click(GameObject go)
	{
		// Logs out first, then loads the Login scene.
		GGameGateWay.Logout(false);
		SceneManager.ref_instance.loadScene("Login", null, false);
	}

	/// <summary>
	/// 选择"头像关闭"按钮
	/// </summary>
	/// <param name="go">The go.</param>
	private void OnCloseIcons_Click(GameObject go)
	{
		CloseBtn.DoBtnClick();
	}

	/// <summary>
	/// 选中当前的头像
	/// </summary>
	/// <param name="index"></param>
	void OnIconSelected(int index)
	{
		if (!m_HeadIcons.mSelectedGrid)
		{
			return;
		}
		if (this.m_bChanging)
		{
			// 界面已经在转圈中,不应该被再次修改的
			return;
		}
		// The head id is parsed from the selected item's object name, which InitData set to the
		// table index.
		m_hericon = int.Parse(m_HeadIcons.mSelectedGrid.gameObject.name);
		GHelper.setSprite(PlayerIcon, MainToolkit.FoundHeadIcon(m_hericon));

		// After a pick the icon panel is closed the same way OnCloseIcons_Click does it.
		CloseBtn.DoBtnClick();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		PlayerManager.GetInstance().mOnDataChanged.Remove(new IData.OnDataChanged(OnPlayerChanged));

		// 销毁的时候清空记录的所有跳转记录
		if (UIStat.HasAnyFlags(CLEAR_HISTORY))
		{
			// Navigation history is cleared only when this window's UIStat carries the
			// CLEAR_HISTORY flag.
			WindowManager.ref_instance.clear();
		}
	}

	/// <summary>
	/// 进入礼品码领取界面
	/// </summary>
	/// <param name="go">The go.</param>
	private void OnGiftBag_Click(GameObject go)
	{
		WindowActor.sWindowManager.JumpToWindow("GiftBagWindow", WindowActor.JumpType.popup, this);
	}

	/// <summary>
	/// 重新命名的点击事件
	/// </summary>
	/// <param name="go">The go.</param>
	private void OnChangeName_Click(GameObject go)
	{
		// RenameWindow reads this static type, so it must be set before the jump.
		RenameWindow.type	= RenameWindow.RenameType.PlayerName;
		WindowActor.sWindowManager.JumpToWindow("RenameWindow", WindowActor.JumpType.popup, this);
	}


	/// <summary>
	/// 玩家的相关变化
	/// </summary>
	/// <param name="flags"></param>
	/// <param name="origin"></param>
	private void OnPlayerChanged(int flags, object origin = null)
	{
		// Only a player_name change refreshes the input box; other flags leave the window
		// untouched.
		PlayerAttType tFalgs	= (PlayerAttType)flags;
		if( tFalgs != PlayerAttType.player_name )
		{
		}
		else
		{
			m_InputName.text		= PlayerManager.GetInstance().name;
		}
	}
}
