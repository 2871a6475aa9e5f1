/*
 * A label inside a drag-scroll view. Its collider is resized whenever its dimensions change, and
 * enabling it resets the scroll view with relative position zero. showLast resets the view with
 * Vector2.one when the text overflows, optionally after 0.1 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public class UIScrollLabel : UILabel
{
	private UIDragScrollView mScrollView;

	protected override void Awake()
	{
		base.Awake();
		base.fitAdjust = true;
		mOnDimensionsChanged = onDimensionsChanged;
		mScrollView = GetComponent<UIDragScrollView>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		mScrollView.scrollView.relativePositionOnReset = Vector2.zero;
		mScrollView.scrollView.ResetPosition();
	}

	private void onDimensionsChanged()
	{
		ResizeCollider();
	}

	public void showLast(bool bDelay = false)
	{
		if (bDelay)
		{
			// The method is invoked by name, so this string must match showLastWord.
			base.Invoke("showLastWord", 0.1f);
		}
		else
		{
			showLastWord();
		}
	}

	private void showLastWord()
	{
		if (mScrollView.scrollView.shouldMove)
		{
			mScrollView.scrollView.relativePositionOnReset = Vector2.one;
			mScrollView.scrollView.ResetPosition();
		}
	}
}
