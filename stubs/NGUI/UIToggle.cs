// Stands in for NGUI's UIToggle: a checked state, exclusive within its group, that runs onChange delegates.
using System.Collections.Generic;
using UnityEngine;

public partial class UIToggle : UIWidgetContainer
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public bool instantTween = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget activeSprite;
	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>Whether the toggle is checked; setting it before Start sets startsActive.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
		}
	}
	public bool isChecked { get { return value; } set { this.value = value; } }
	public bool isOn { get { return value; } set { this.value = value; } }
	public List<EventDelegate> onValueChange { get { return onChange; } set { onChange = value; } }
	public List<EventDelegate> onStateChange { get { return onChange; } set { onChange = value; } }

	public bool isColliderEnabled { get { Collider c = GetComponent<Collider>(); return c == null || c.enabled; } }

	/// <summary>The checked toggle of a group, or null.</summary>
	public static UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
		}
		return null;
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	/// <summary>Sets the state; other toggles of the group are cleared and onChange runs when it changes.</summary>
	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb.group == group) cb.Set(false);
				if (list.size != 0 && i < list.size && list[i] != cb) continue;
				++i;
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (current == null)
		{
			UIToggle tog = current;
			current = this;
			if (EventDelegate.IsValid(onChange)) EventDelegate.Execute(onChange);
			current = tog;
		}
	}
}
