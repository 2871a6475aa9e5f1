/*
 * Drives a UI button from the OnPress, OnDrag, OnClick and OnSelect messages it receives. A click
 * must pass a global cool-down and the sync locks. The DuringClick coroutine then runs a pre-click
 * check, plays and awaits an optional tween, and hands the click to a force-touch handler,
 * onClick, a context menu or a web link. Static fields are shared by all buttons: the cool-down
 * time, the global touch switch, and the instance IDs of the selected, clicking and selected-sync
 * buttons. While a button is pressed, DuringTouchThis runs from OnPress, OnDrag and LateUpdate to
 * time holds.
 */
using ElviTix.TableUtility;
using System.Collections;
using UnityEngine;

public class ButtonAgent : MonoBehaviour
{
	/// <summary>
	/// Instance ID of the button last selected, or 0 when none; it is cleared when that button
	/// deselects or is disabled.
	/// </summary>
	private static int mCurSelect = 0;
	/// <summary>
	/// Instance ID of the sync button whose click coroutine is running, or 0 when none. While it is
	/// non-zero, no sync button accepts a click from OnClick and SyncingNow is true.
	/// </summary>
	private static int mCurClick = 0;
	/// <summary>
	/// Instance ID of the sync button holding SyncSelected, or 0. Only the first claimant gets it,
	/// and only that button can release it.
	/// </summary>
	private static int mCurSync = 0;
	public static TweenCtrl.PlayMode DefaultTweenMode;
	/// <summary>
	/// Realtime before which every button ignores OnClick. Each click that passes the first filters
	/// pushes it to now plus that button's m_ResponseTime, and it never moves backwards.
	/// </summary>
	private static float mAllowClickTime = 0.0f;
	/// <summary>
	/// Global switch: when false, presses down are ignored, drags do nothing, OnClick dispatches
	/// nothing and LateUpdate stops ticking the hold timer.
	/// </summary>
	public static bool mTouchEnterAllow = true;

	public static bool CanTouchEnter
    {
        get
        {
            // True while the cool-down set by the last accepted click is still running, which is
            // exactly when OnClick rejects a click.
            return UnityEngine.Time.realtimeSinceStartup <= mAllowClickTime;
        }
    }

    public static bool SyncingNow
    {
        get { return mCurClick != 0; }
    }

	/// <summary>
	/// Returns the object's ButtonAgent, adding one if it has none; returns null for a missing
	/// object.
	/// </summary>
	public static ButtonAgent GetButtonAgent(GameObject go) 
    {
		if (!go) {
			return null;
		}
		ButtonAgent ba = go.GetComponent<ButtonAgent> ();
		if (!ba) {
			ba = go.AddComponent<ButtonAgent> ();
		}
		return ba;
	}

	/// <summary>
	/// Simulates a tap by sending press down, press up and click, but only to an active object with
	/// an enabled collider. The press pair leaves isTouched false, so m_OnlyHoldOrClick does not
	/// drop this click; the cool-down and sync checks in OnClick still apply.
	/// </summary>
	public static void ClickButton(GameObject obj) 
    {
		if (!obj || !obj.activeSelf || !obj.collider || !obj.collider.enabled) {
			return;
		}
		obj.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		obj.SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
		obj.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
	}

    [TooltipAttribute("触发按住动作所需的最少时间")]
    public float m_HoldDelay = 0.2f;

    /// <summary>
    /// Added to the current realtime to set the shared cool-down after a click, so 0.2 blocks every
    /// button for 0.2 seconds.
    /// </summary>
    [TooltipAttribute("连续触发响应的时间间隔")]
    public float m_ResponseTime = 0.2f;

    /// <summary>
    /// URL opened with Application.OpenURL when neither a handler nor the context menu takes the
    /// click.
    /// </summary>
    public string m_LinkWeb;

    /// <summary>
    /// When true, DuringClick neither flips nor reassigns m_TweenMode, so every click plays the
    /// same direction.
    /// </summary>
    [TooltipAttribute("锁定动画的播放方向")]
    public bool m_LockTween = false;

    [TooltipAttribute("是否启用动画播放")]
    public bool m_UseTween;

    [TooltipAttribute("是否为同步按钮,所有同步按钮同一时间只有一个按钮可以响应")]
    public bool m_SyncBtn = false;       //是否为同步按钮,系统提示等对话框时所有按钮都无效

    /// <summary>
    /// Works through isTouched, which DuringTouchThis sets once a hold fires; OnClick then drops
    /// the click that follows the release.
    /// </summary>
    [TooltipAttribute("开启此项时按住操作和点击操作只会触发一项")]
    public bool m_OnlyHoldOrClick = false;

    public TweenCtrl.PlayMode m_TweenMode;

    /// <summary>
    /// Screen force captured at each press. DuringClick compares its Level with
    /// App3DTouch.Sensitivity and resets it after dispatch.
    /// </summary>
    private App3DTouch.ForceInfo fourceInfo;

    /// <summary>
    /// Set by OnDrag and cleared at the end of each LateUpdate, so LateUpdate ticks the hold timer
    /// only on frames without a drag.
    /// </summary>
    private bool isTouchMove = false;

    /// <summary>
    /// True once the hold delay has passed in the current press, so the hold callback gets its end
    /// call when the press is released or moves.
    /// </summary>
    private bool isSpeedTouchHold = false;

    /// <summary>
    /// True while DuringClick runs; it blocks new clicks and makes IsPlaying true. It is reset on
    /// enable and disable, since deactivating the object stops the coroutine before it reaches its
    /// own reset.
    /// </summary>
    private bool isNotResponse = false;

    /// <summary>
    /// Realtime accumulated since press down; it stops growing once it reaches m_HoldDelay.
    /// </summary>
    private float touchDuration = 0.0f;

    /// <summary>
    /// Set when a hold fires and cleared on the next press down.
    /// </summary>
    private bool isTouched = false;

    /// <summary>
    /// Runs before the tween and dispatch; returning true skips both, but the click still finishes
    /// and releases its busy flag and sync slot.
    /// </summary>
    private TabPage.InterruptCallback onBtnClickIntrCheck;

    public UIEventListener.VoidDelegate onClick;

    /// <summary>
    /// Called instead of onClick when the press force passes the force-touch test in DuringClick.
    /// </summary>
    private UIEventListener.VoidDelegate onPoof;

    private UIEventListener.BoolDelegate onSelect;

    /// <summary>
    /// Hold callback: it gets (true, false) when the hold starts, (false, false) on each later
    /// still frame, and (false, true) when the press ends or moves after a hold.
    /// </summary>
    private DurativeDo durDoFunc;

    /// <summary>
    /// Raw touch callback, called on every press change, drag and held frame, before the hold logic
    /// runs.
    /// </summary>
    private DurativeDo durTouchFunc;

    public TweenCtrl.PlayMode TweenMode
    {
        get
        {
            return this.m_TweenMode;
        }
        set
        {
            this.m_TweenMode = value;
        }
    }
    public TabPage.InterruptCallback IntrCheck
    {
        get
        {
            return this.onBtnClickIntrCheck;
        }
        set
        {
            this.onBtnClickIntrCheck = value;
        }
    }
    public UIEventListener.VoidDelegate OnClickHandler
    {
        get
        {
            return this.onClick;
        }
        set
        {
            this.onClick = value;
        }
    }
    public UIEventListener.VoidDelegate OnPoof
    {
        get
        {
            return this.onPoof;
        }
        set
        {
            this.onPoof = value;
        }
    }
    public UIEventListener.BoolDelegate OnSelectHandler
    {
        get
        {
            return this.onSelect;
        }
        set
        {
            this.onSelect = value;
        }
    }

	public DurativeDo DuringPress 
    {
        get {
			return this.durDoFunc;
		}
		set {
			this.durDoFunc = value;
		}
	}

	public DurativeDo DuringTouch 
    {
		get {
			return this.durTouchFunc;
		}
		set {
			this.durTouchFunc = value;
		}
	}

    public App3DTouch.ForceInfo ForceInfo 
    {
        get { return fourceInfo; }
    }

	bool isHover = false;
	/// <summary>
	/// True from press down until the press is released or moves more than 0.5; hold timing runs
	/// only while it is set.
	/// </summary>
	bool isStartTouch = false;

	public bool HoverMouse {
		get { return isHover;}
	}

	private bool canTouched = true;
	
	/// <summary>
	/// Mirrors the last OnPress state. LateUpdate ticks the hold timer while it is set, and
	/// OnDisable uses it to send a drop.
	/// </summary>
	private bool isBtnDown = false;

	public TweenCtrl m_Tween;

	public UIImageButton m_ImgBtn;

	public UISprite m_Icon;

    public UISprite m_SubIcon;
	
	public UIButton m_Button;
	
	public UILabel m_Label;

    public UILabel m_SubTitle;

	public UIToggle m_Toggle;

	public PopupMenu m_ContextMenu;

    public bool TouchInteractive {
		set {
			canTouched = value;
		}
	}

	/// <summary>
	/// Reads true only for the sync button holding mCurSync. Setting true claims the slot only when
	/// it is free; setting false releases it only when this button holds it. Non-sync buttons
	/// ignore the setter. While any button holds the slot, no sync button accepts a click.
	/// </summary>
	public bool SyncSelected {
		get {
			return m_SyncBtn && GetInstanceID() == mCurSync;
		}
		set {
			if (!m_SyncBtn) {
				return;
			}
			if (value) {
				if (mCurSync == 0) {
					mCurSync = GetInstanceID();
				}
			} else if (mCurSync == GetInstanceID()) {
				mCurSync = 0;
			}
		}
	}

	void Awake ()
	{
        this.TryFindComponents();
    }

	void OnEnable ()
	{
		isNotResponse = false;
	}

    void OnDestroy()
    {
        DuringPress = null;
        DuringTouch = null;
        onBtnClickIntrCheck = null;
        onClick = null;
    }

	/// <summary>
	/// Fills only empty references: the tween, image button and button from this object, and the
	/// icon, label and sub-title from children, preferring a child with the given name. It can also
	/// be run from the inspector context menu.
	/// </summary>
	[ContextMenu("Find Components")]
	public void TryFindComponents ()
	{
		if (!this.m_Tween) {
			this.m_Tween = base.GetComponent<TweenCtrl> ();
		}
		if (!m_ImgBtn) {
			m_ImgBtn = base.GetComponent<UIImageButton>();
		}
		if (!this.m_Icon) {
            m_Icon = ComponentToolkit.FindChildPreferName<UISprite>(base.transform, "Icon");
		}
		if (!this.m_Button) {
			m_Button = base.GetComponent<UIButton>();
		}
		if (!this.m_Label) {
            m_Label = ComponentToolkit.FindChildPreferName<UILabel>(base.transform, "Label");
        }
        if (!this.m_SubTitle)
        {
            m_SubTitle = ComponentToolkit.FindChildPreferName<UILabel>(base.transform, "SubTitle");
        }
    }

	void Start ()
	{
	}
	
    void LateUpdate ()
	{
		// Once per frame, while the button is pressed and not dragged, advances hold timing with a
		// zero move; the drag flag is cleared afterwards so the next still frame ticks again.
		if (isBtnDown && !isTouchMove && mTouchEnterAllow) {
			DuringTouchThis(Vector2.zero, false, false);
		}
		isTouchMove = false;
	}

	public bool BtnInteractive 
    {
		// True only when there is a collider, it is enabled, and this component is enabled.
		get {
			if (collider)
            {
                return this.enabled && collider.enabled;
            }
			return false;
		}
		// Pushes the same state to the image button, the button, the collider and this component.
		set {
			if (this.m_ImgBtn) {
				m_ImgBtn.CanInteractive = value;
			}
			
			if (this.m_Button) {
				m_Button.isEnabled = value;
            }
            if (this.collider)
            {
				collider.enabled = value;
			}
			this.enabled = value;
		}
	}

	public string Icon 
    {
		// Returns "atlas.sprite", for example "Main.btn", from m_Icon, or from the image button's
		// target when m_Icon is unset; the atlas part is left out when the sprite has no atlas.
		get {
            UISprite sp = this.m_Icon;
            if (!sp && m_ImgBtn)
            {
                sp = m_ImgBtn.target;
            }
            if (sp)
            {
                return (!sp.Atlas ? string.Empty : sp.Atlas.name + ".") + sp.spriteName;
            }
            return string.Empty;

        }
		set {
            UISprite sp = this.m_Icon;
            if (!sp && m_ImgBtn)
            {
                sp = m_ImgBtn.target;
            }
            if (sp)
            {
                GHelper.setSprite(sp, value);
            }
		}
	}

    /// <summary>
    /// The getter falls back to the image button's target as Icon does, but the setter writes only
    /// to m_SubIcon.
    /// </summary>
    public string SubIcon
    {
        get
        {
            UISprite sp = this.m_SubIcon;
            if (!sp && m_ImgBtn)
            {
                sp = m_ImgBtn.target;
            }
            if (sp)
            {
                return (!sp.Atlas ? string.Empty : sp.Atlas.name + ".") + sp.spriteName;
            }
            return string.Empty;

        }
        set
        {
            UISprite sp = this.m_SubIcon;
            if (sp)
            {
                GHelper.setSprite(sp, value);
            }
        }
    }
	
	// Under the names callers use: the label's text (Title), the click handler (onClick), the
	// check run before a click (IntrCheck), the tween's play mode (TweenMode), whether it plays.
	public string text { get { return Title; } set { Title = value; } }
	public string btnLabelString { get { return Title; } set { Title = value; } }
	public string content { get { return Title; } set { Title = value; } }
	public string normalText { get { return Title; } set { Title = value; } }
	public string m_LableText { get { return Title; } set { Title = value; } }
	public UIEventListener.VoidDelegate reciever { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate voidDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mClickCallback { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onPush { get { return onClick; } set { onClick = value; } }
	/// <summary>
	/// Maps to OnPoof, the force-touch handler, not to onClick.
	/// </summary>
	public UIEventListener.VoidDelegate onTouchClick { get { return OnPoof; } set { OnPoof = value; } }
	public TabPage.InterruptCallback interrupt { get { return IntrCheck; } set { IntrCheck = value; } }
	public TabPage.InterruptCallback onPreClick { get { return IntrCheck; } set { IntrCheck = value; } }
	public TweenCtrl.PlayMode playMode { get { return TweenMode; } set { TweenMode = value; } }
	public TweenCtrl.PlayMode m_ePlayMode { get { return TweenMode; } set { TweenMode = value; } }
	public TweenCtrl.PlayMode mTPMode { get { return TweenMode; } set { TweenMode = value; } }
	public bool isBussy { get { return IsPlaying; } }
	public bool isEnable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool isEnabled { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool IsEnabled { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool enable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool interactable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public string m_SpriteName { get { return Icon; } set { Icon = value; } }
	// More caller names: the click handler, the text, the sub-title, the icon, the box sprite,
	// the interactive state, the pre-click check, the hold callback and the global touch switch.
	public UIEventListener.VoidDelegate onVoid { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate OnClickHanlder { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate clickEvent { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mOnClickHandle { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_onClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onClickDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate submitHandler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onButtonClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mouseClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate eventDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate VoidDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate BtnClickAgent { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate OnBtnClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_Handler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onClickEvent { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate OnClick_ { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mOnClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_ClickCallback { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onPress { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_ClickListener { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate ReleasedHandle { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate handler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate btnListener { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_ClickEvent { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate eventHandler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mPressCallback { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate pressed { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate clickCallback { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate delegates { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate click { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate OnClickDelegate { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_ClickOnClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate eventhandler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate m_Clicked { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onOp { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate perform { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onPressCoroutineOverByEffect { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mBtnClickHandle { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate MyClick { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate mClickHandeler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate onClickCb { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate ClickHandler { get { return onClick; } set { onClick = value; } }
	public UIEventListener.VoidDelegate userData { get { return onClick; } set { onClick = value; } }
	public string label { get { return Title; } set { Title = value; } }
	public string Text { get { return Title; } set { Title = value; } }
	public string ButtonText { get { return Title; } set { Title = value; } }
	public string ButtonLabel { get { return Title; } set { Title = value; } }
	public string m_label { get { return Title; } set { Title = value; } }
	public string goname { get { return Title; } set { Title = value; } }
	public string m_content { get { return Title; } set { Title = value; } }
	public string mBtnString { get { return Title; } set { Title = value; } }
	public string buttonLabel { get { return Title; } set { Title = value; } }
	public string mLabel { get { return Title; } set { Title = value; } }
	public string labelText { get { return Title; } set { Title = value; } }
	public string TxtDisplayWord { get { return Title; } set { Title = value; } }
	public string Content { get { return Title; } set { Title = value; } }
	public string extraTag { get { return Title; } set { Title = value; } }
	public string countString { get { return Title; } set { Title = value; } }
	public string textTag { get { return SubTitle; } set { SubTitle = value; } }
	public string subMenu { get { return SubTitle; } set { SubTitle = value; } }
	public string disabledTexture { get { return SubTitle; } set { SubTitle = value; } }
	public string icon { get { return Icon; } set { Icon = value; } }
	public string m_icon { get { return Icon; } set { Icon = value; } }
	public string iconTex { get { return Icon; } set { Icon = value; } }
	public string goicon { get { return Icon; } set { Icon = value; } }
	public string att { get { return Icon; } set { Icon = value; } }
	public string textureIcon { get { return Icon; } set { Icon = value; } }
	public string defaultTexture { get { return Icon; } set { Icon = value; } }
	public string boxSprite { get { return BoxSprite; } set { BoxSprite = value; } }
	public string bgIcon { get { return BoxSprite; } set { BoxSprite = value; } }
	public string iconBox { get { return BoxSprite; } set { BoxSprite = value; } }
	public string border { get { return BoxSprite; } set { BoxSprite = value; } }
	public string m_Frame { get { return BoxSprite; } set { BoxSprite = value; } }
	public bool m_isEnable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool m_bEnable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool m_Interactive { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool Enable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool IsColliderEnabled { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool EnableBtn { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool m_IsOpen { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool mbEnabled { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool buttonEnabled { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool bEnable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool touchable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool mActible { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool m_bCanClick { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool disable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool IsDisable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool mDisable { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool bGray { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool showHint { get { return BtnInteractive; } set { BtnInteractive = value; } }
	public bool enableRuntimeCheck { get { return BtnInteractive; } set { BtnInteractive = value; } }
	/// <summary>
	/// Inverse of BtnInteractive: true means the button is not interactive.
	/// </summary>
	public bool mbLocked { get { return !BtnInteractive; } set { BtnInteractive = !value; } }
	/// <summary>
	/// Shows or hides the whole GameObject instead of changing interactivity.
	/// </summary>
	public bool showButton { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
	public TabPage.InterruptCallback PreClickCallback_ { get { return IntrCheck; } set { IntrCheck = value; } }
	public TabPage.InterruptCallback mPreCallback { get { return IntrCheck; } set { IntrCheck = value; } }
	public TabPage.InterruptCallback mDelegate { get { return IntrCheck; } set { IntrCheck = value; } }
	public DurativeDo onHold { get { return DuringPress; } set { DuringPress = value; } }
	public DurativeDo durativeDo { get { return DuringPress; } set { DuringPress = value; } }
	public DurativeDo durativeEvent { get { return DuringPress; } set { DuringPress = value; } }
	public TweenCtrl.PlayMode state { get { return TweenMode; } set { TweenMode = value; } }
	public static bool enableClick { get { return mTouchEnterAllow; } set { mTouchEnterAllow = value; } }
	public static bool mIsClick { get { return mTouchEnterAllow; } set { mTouchEnterAllow = value; } }
	public static bool enable_press { get { return mTouchEnterAllow; } set { mTouchEnterAllow = value; } }
	public static bool eventDelegatesEnable { get { return mTouchEnterAllow; } set { mTouchEnterAllow = value; } }
	// GhostSkills' reveal sets it false as its reels spin and true as they stop, as BiographyRandomShow's enableClick.
	public static bool IsForbidClick { get { return mTouchEnterAllow; } set { mTouchEnterAllow = value; } }
	// Values callers keep on the button: the skill it shows, and flags no code reads back.
	public int mSkillID;
	public bool IsGonnaPlayAudio;
	public bool force;
	public bool longPress;
	public UISprite m_Box;
	/// <summary>
	/// Unlike Icon, returns only the sprite name, with no atlas prefix.
	/// </summary>
	public string BoxSprite
	{
		get { return m_Box ? m_Box.spriteName : string.Empty; }
		set { if (m_Box) { GHelper.setSprite(m_Box, value); } }
	}

	public string Title
    {
		get {
			if (this.m_Label) {
				return this.m_Label.text;
			}
			return string.Empty;
		}
		set {
			if (this.m_Label) {
				this.m_Label.text = value;
			}
		}
	}

    public string SubTitle
    {
        get {
            if (m_SubTitle)
            {
                return m_SubTitle.text;
            }
            return string.Empty;
        }
        set {
            if (m_SubTitle)
            {
                m_SubTitle.text = value;
            }
        }
    }

	/// <summary>
	/// Filters clicks in order: a click already running, the shared cool-down, and a release after
	/// a fired hold when m_OnlyHoldOrClick is set.
	/// </summary>
	void OnClick() 
    {
		if (isNotResponse)  {
			return;
		}
		float curTime = Time.realtimeSinceStartup;
		if (curTime <= mAllowClickTime) {
			return;
		}
		if (isTouched && m_OnlyHoldOrClick) {
			return ;
		}
		// The cool-down is renewed before the switch and sync checks, so even a click those checks
		// drop blocks all buttons. Max keeps a longer cool-down set by another button; for
		// example, a click at 5.0 with 0.2 blocks clicks until after 5.2.
		mAllowClickTime = Mathf.Max (mAllowClickTime, curTime + m_ResponseTime);

        if (mTouchEnterAllow)
        {
            if (m_SyncBtn)
            {
                // A sync button clicks only when no sync click is running and no sync button is
                // selected.
                if (mCurClick == 0 && mCurSync == 0)
                {
                    DoBtnClick();
                }
            }
            else
            {
                DoBtnClick();
            }
        }
	}

	/// <summary>
	/// Tracks hover state and the globally selected button, then forwards the change to onSelect.
	/// </summary>
	void OnSelect (bool isSelected)
	{
		isHover = isSelected;
		if (isSelected) {
			mCurSelect = GetInstanceID ();
		} else if (mCurSelect == GetInstanceID ()) {
			mCurSelect = 0;
		}
		if (onSelect != null) {
			onSelect(base.gameObject, isSelected);
		}
	}

	/// <summary>
	/// The force is captured before the switch check, so even a blocked press down records it.
	/// Releases always pass, so a press that began before the switch turned off can still end and
	/// drop its hold.
	/// </summary>
	void OnPress(bool isDown)
	{
        fourceInfo = App3DTouch.SceenForceInfo;
		if (!mTouchEnterAllow && isDown) {
			return;
		}
		touchDuration = 0.0f;
		isBtnDown = isDown;
		// This runs before isStartTouch is updated, so on release it still sees the active press
		// and sends the hold its drop call.
		DuringTouchThis (Vector2.zero, isDown, !isDown);
		isStartTouch = isDown;
		isSpeedTouchHold = false;
		if (isDown) {
			isTouched = false;
		}
	}

	/// <summary>
	/// Frees the shared select and click slots held by this button, and sends a drop for a press
	/// interrupted by disabling.
	/// </summary>
	void OnDisable ()
	{
		int id = GetInstanceID ();
		if (mCurSelect == id) {
			mCurSelect = 0;
		}
		if (mCurClick == id) {
			mCurClick = 0;
		}
		if (isBtnDown) {
			DuringTouchThis (Vector2.zero, false, true);
		}
		isTouchMove = false;
		isBtnDown = false;
		isNotResponse = false;
	}

	/// <summary>
	/// Marks this frame as moved, so LateUpdate skips its tick, and passes the delta on; a delta
	/// longer than 0.5 ends the hold.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
        if (mTouchEnterAllow)
        {
            isTouchMove = true;
            DuringTouchThis(delta, false, false);
		}
	}

	/// <summary>
	/// The timer advances only while touchDuration is under m_HoldDelay, so a hold fires at most
	/// once per press. For example, with m_HoldDelay 0.25 and frames of 0.1, it fires on the third
	/// still frame.
	/// </summary>
	private void DuringTouchThis(Vector2 move, bool isDown, bool isDrop)
	{
		if (durTouchFunc != null) {
			durTouchFunc(base.gameObject, move, isDown, isDrop);
		}
		if (isStartTouch) {
			// A move longer than 0.5 or a release ends hold tracking for this press; later still
			// frames do not restart it.
			if (move.magnitude > 0.5f || isDrop) {
				isStartTouch = false;
				if (isSpeedTouchHold && durDoFunc != null) {
					durDoFunc(base.gameObject, move, false, true);
				}
				isSpeedTouchHold = false;
			} else if (touchDuration < m_HoldDelay) {
				touchDuration += RealTime.deltaTime;
				if (touchDuration >= m_HoldDelay) {
					isSpeedTouchHold = true;
					isTouched = true;
					if (durDoFunc != null) {
						durDoFunc (base.gameObject, move, true, false);
					}
				}
			} else if (durDoFunc != null) {
				durDoFunc(base.gameObject, move, false, false);
			}
		}
	}

	/// <summary>
	/// True while a click is being handled or the tween is playing; DoBtnClick refuses to start in
	/// either case.
	/// </summary>
	public bool IsPlaying  
    {
		get {
			return isNotResponse || (m_Tween && m_Tween.IsPlaying);
		}
	}

	/// <summary>
	/// Public entry that skips OnClick's cool-down, switch and sync checks. It still needs an
	/// active object, no running click and no playing tween.
	/// </summary>
	public void DoBtnClick ()
	{
		if (base.gameObject.activeSelf && !isNotResponse) {
			if (!m_Tween || !m_Tween.IsPlaying) {
				base.StartCoroutine ("DuringClick");
			}
		}
	}

	/// <summary>
	/// Marks the click busy, claims mCurClick for a sync button, runs the pre-click check, plays
	/// and awaits the tween, then dispatches and releases both the busy flag and the claim.
	/// </summary>
	IEnumerator DuringClick ()
	{
		if (isNotResponse) {
			yield break;
		}
		isNotResponse = true;
		if (m_SyncBtn) {
			mCurClick = GetInstanceID ();
		}
		bool stopNextProcess = onBtnClickIntrCheck != null && onBtnClickIntrCheck (base.gameObject);
        if (!stopNextProcess)
        {
            if (m_Tween && m_UseTween)
            {
                // For a sync button with a tween group, the mode is set to the opposite of the
                // tween's current direction before playing, so it follows the tween's actual
                // state.
                if (m_SyncBtn && !this.m_LockTween && this.m_Tween.GroupCount > 0)
                {
                    m_TweenMode = this.m_Tween.Direction == TweenCtrl.PlayMode.Forward ? TweenCtrl.PlayMode.Reverse : TweenCtrl.PlayMode.Forward;
                }
                m_Tween.Play(this.m_TweenMode);
                // Other buttons flip the mode after playing, so successive clicks alternate
                // forward and reverse.
                if (!this.m_LockTween && !this.m_SyncBtn)
                {
                    m_TweenMode = m_TweenMode != TweenCtrl.PlayMode.Forward ? TweenCtrl.PlayMode.Forward : TweenCtrl.PlayMode.Reverse;
                }
                while (m_Tween.IsPlaying)
                {
                    yield return null;
                }
            }
            if (this.m_Tween)
            {
                m_Tween.SetInit();
            }
            // A force-touch dispatch needs no running sitcom or guide, a positive sensitivity, and
            // a press force at least that sensitivity. It then tries onPoof, then the context
            // menu, then the link; onClick is not called.
            if (!SitcomSystem.Instance.isPlaying()
                && !GuideSystem.Instance.isGuiding()
                && App3DTouch.Sensitivity > 0 
                && fourceInfo.Level >= App3DTouch.Sensitivity)
            {
                if (onPoof != null)
                {
                    onPoof(base.gameObject);
                }
                else if (m_ContextMenu)
                {
                    m_ContextMenu.OpenWith(this);
                }
                else if (!string.IsNullOrEmpty(this.m_LinkWeb))
                {
                    Application.OpenURL(m_LinkWeb);
                }
            }
            else if (onClick != null)
            {
				onClick(base.gameObject);
			}
            else if (m_ContextMenu)
            {
                m_ContextMenu.OpenWith(this);
            }
            else if (!string.IsNullOrEmpty(this.m_LinkWeb))
            {
                Application.OpenURL(m_LinkWeb);
            }
        }
        // Clearing the force means a later DoBtnClick without a new press is not taken as a force
        // touch.
        this.fourceInfo = new App3DTouch.ForceInfo();
        isNotResponse = false;
		// Releases the sync slot only if this button still holds it.
		if (m_SyncBtn && mCurClick == GetInstanceID ()) {
			mCurClick = 0;
		}
	}

    /// <summary>
    /// True shows the sub icon and sub-title and hides the main icon and label; false does the
    /// reverse.
    /// </summary>
    public void SwitchSubMode(bool subMode)
    {
        if (m_SubIcon) m_SubIcon.gameObject.SetActive(subMode);
        if (m_SubTitle) m_SubTitle.gameObject.SetActive(subMode);
        if (m_Icon) m_Icon.gameObject.SetActive(!subMode);
        if (m_Label) m_Label.gameObject.SetActive(!subMode);
    }

    public delegate void DurativeDo(GameObject btnObj, Vector2 move, bool isTouching, bool isDroped);
}
