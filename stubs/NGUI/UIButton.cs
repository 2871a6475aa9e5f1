// Stands in for NGUI's UIButtonColor, UIButton and UIImageButton: enabled state, state sprites/colours and
// onClick EventDelegates run when a click arrives.
using System.Collections.Generic;
using UnityEngine;

public partial class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	protected GameObject mTweenTarget;
	public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
	public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;
	protected State mState = State.Normal;

	public GameObject tweenTarget { get { return mTweenTarget != null ? mTweenTarget : gameObject; } set { mTweenTarget = value; } }

	public State state { get { return mState; } set { SetState(value, false); } }

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	/// <summary>
	/// Only the state is stored: no colour reaches the tween target, unlike NGUI's UIButtonColor,
	/// which fades that widget toward hover, pressed or disabledColor over duration seconds.
	/// </summary>
	public virtual void SetState(State s, bool instant) { mState = s; }

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

public partial class UIButton : UIButtonColor
{
	public static UIButton current;

	public bool dragHighlight = false;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Whether the button takes clicks: enabled and its collider (if any) on.</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State s, bool instant)
	{
		base.SetState(s, instant);
		UISprite sprite = tweenTarget != null ? tweenTarget.GetComponent<UISprite>() : null;
		if (sprite == null) return;
		if (string.IsNullOrEmpty(normalSprite)) normalSprite = sprite.spriteName;
		string name = s == State.Hover ? hoverSprite : s == State.Pressed ? pressedSprite : s == State.Disabled ? disabledSprite : normalSprite;
		if (!string.IsNullOrEmpty(name)) sprite.spriteName = name;
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}

public partial class UIImageButton : MonoBehaviour
{
	UISprite mTarget;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = false;
	bool mInteractive = true;

	public UISprite target
	{
		get { if (mTarget == null) mTarget = GetComponentInChildren<UISprite>(); return mTarget; }
		set { mTarget = value; }
	}

	/// <summary>Whether the button reacts to hover and press (its sprite follows the state).</summary>
	public bool CanInteractive { get { return mInteractive; } set { mInteractive = value; } }

	public bool isEnabled
	{
		get { Collider col = GetComponent<Collider>(); return enabled && (col == null || col.enabled); }
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value; else enabled = value;
			UpdateImage();
		}
	}

	void OnEnable() { UpdateImage(); }

	void UpdateImage()
	{
		if (target == null) return;
		SetSprite(isEnabled ? normalSprite : disabledSprite);
	}

	void SetSprite(string name)
	{
		if (target != null && !string.IsNullOrEmpty(name)) target.spriteName = name;
	}

	void OnHover(bool isOver) { if (isEnabled && mInteractive) SetSprite(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (isEnabled && mInteractive) SetSprite(pressed ? pressedSprite : normalSprite); }
}
