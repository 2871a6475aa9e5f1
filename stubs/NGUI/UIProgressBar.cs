// Stands in for NGUI's UIProgressBar and UISlider: a 0..1 value that fills its foreground and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public partial class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public static UIProgressBar current;

	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected Transform mThumb;
	[SerializeField] protected float mValue = 1f;
	public FillDirection fillDirection = FillDirection.LeftToRight;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool isFirstPlay;

	public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; } }
	public UIWidget backgroundWidget { get { return mBG; } set { mBG = value; } }
	public Transform thumb { get { return mThumb; } set { mThumb = value; } }
	public List<EventDelegate> onProgressValueChange { get { return onChange; } set { onChange = value; } }

	/// <summary>The value (0..1), snapped to steps when numberOfSteps is above 1.</summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (before != this.value)
			{
				ForceUpdate();
				if (current == null && EventDelegate.IsValid(onChange))
				{
					current = this;
					EventDelegate.Execute(onChange);
					current = null;
				}
			}
		}
	}
	public float realProcess { get { return value; } set { this.value = value; } }

	public float alpha
	{
		get { return mFG != null ? mFG.alpha : 1f; }
		set { if (mFG != null) mFG.alpha = value; if (mBG != null) mBG.alpha = value; }
	}

	/// <summary>Shows the value on the foreground: a filled sprite's fill amount.</summary>
	public virtual void ForceUpdate()
	{
		UIBasicSprite sprite = mFG as UIBasicSprite;
		// Only a filled foreground sprite shows the value. NGUI also resizes other kinds of
		// foreground widget and moves the thumb, which this stub never does.
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
	}

	protected virtual void Start() { ForceUpdate(); }
}

public partial class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }
	public UIWidget foreground { get { return foregroundWidget; } set { foregroundWidget = value; } }
	public UIWidget foreGround { get { return foregroundWidget; } set { foregroundWidget = value; } }
	public UIWidget background { get { return backgroundWidget; } set { backgroundWidget = value; } }
	public UISprite foreSprite { get { return foregroundWidget as UISprite; } }
}
