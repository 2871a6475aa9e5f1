/*
 * Types its text out character by character. Setting content clears the label and restarts the
 * typing, and each Update reveals the next character once mWordDelay seconds of real time have
 * passed, playing a sound for it. Runs from '[' to ']' are consumed one per frame, with no delay
 * and no sound. At the end the full text is set, and CallbackAfterTyped fires once and is cleared;
 * showAll jumps straight to that end.
 */
using UnityEngine;

public class UIPrinterLabel : UILabel
{
	private string mContent;

	private bool mRuning;

	private float mLastWordTime;

	private int mTotalShownSize;

	private int mTotalSize;

	public float mWordDelay = 0.04f;

	private bool mSpecialWord;

	public SitcomMaskWindow.OnCallback CallbackAfterTyped;
	public SitcomMaskWindow.OnCallback OnFinished { get { return CallbackAfterTyped; } set { CallbackAfterTyped = value; } }
	public SitcomMaskWindow.OnCallback onPrinterCallback { get { return CallbackAfterTyped; } set { CallbackAfterTyped = value; } }

	public string content
	{
		set
		{
			mContent = value;
			// A null value is only stored; the typing state stays as it was.
			if (mContent != null)
			{
				text = string.Empty;
				mRuning = true;
				mTotalShownSize = 0;
				mLastWordTime = Time.realtimeSinceStartup;
				mTotalSize = mContent.Length;
				mSpecialWord = false;
			}
		}
	}

	protected override void OnDisable()
	{
		text = (mContent = string.Empty);
		mRuning = false;
		base.OnDisable();
	}

	public override void Update()
	{
		if (!mRuning)
		{
			return;
		}
		base.Update();
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (mTotalShownSize < mTotalSize)
		{
			if (realtimeSinceStartup - mLastWordTime < mWordDelay)
			{
				return;
			}
			char c = mContent[mTotalShownSize++];
			if (mSpecialWord || c == '[')
			{
				mSpecialWord = c != ']';
				return;
			}
			mSpecialWord = false;
			AudioSystem.mInstance.play(146, null, AudioSystem.SwitchType.Fade, null);
			// The label shows the text before the character just taken: for "ab", successive steps
			// show "", then "a", and the final branch shows "ab".
			text = mContent.Substring(0, mTotalShownSize - 1);
			mLastWordTime = realtimeSinceStartup;
		}
		else
		{
			text = mContent;
			mRuning = false;
			if (CallbackAfterTyped != null)
			{
				CallbackAfterTyped();
			}
			CallbackAfterTyped = null;
		}
	}

	public void showAll()
	{
		text = mContent;
		mTotalShownSize = mTotalSize;
	}
}
