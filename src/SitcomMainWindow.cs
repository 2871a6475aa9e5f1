/*
 * Shows skip and stop controls over a running sitcom scene. Background and skip clicks call
 * SitcomSystem.skip, while stop asks for confirmation and closes this window and SitcomReview. In
 * closeup mode both icons appear at once; otherwise the background appears after five seconds.
 */
using UnityEngine;

public class SitcomMainWindow : Window
{
	public UISprite bg;

	public GameObject iconSKip;

	public GameObject iconStop;

	private bool showBtn = true;

	protected override void Start()
	{
		UIEventListener.Get(bg.gameObject).onClick = onSkip;
		if (DataManager.Instance.MapData.IsOpenCloseup)
		{
			iconSKip.SetActive(true);
			iconStop.SetActive(true);
			UIEventListener.Get(iconSKip).onClick = onSkip;
			UIEventListener.Get(iconStop).onClick = onStop;
			DataManager.Instance.MapData.OnDataChange += onDataChange;
			// Applies the hide rule once at start, before any change event arrives.
			onDataChange(3);
		}
		else
		{
			Invoke("showSkip", 5f);
		}
	}

	private void onDataChange(int id, object data = null)
	{
		if (id == 3 && SitcomReview.Instance.m_iIndex < 1)
		{
			iconSKip.SetActive(false);
		}
	}

	protected override void OnDestroy()
	{
		// Removing a handler that was never added is harmless for a C# event, so this runs without
		// checking the mode.
		DataManager.Instance.MapData.OnDataChange -= onDataChange;
	}

	private void showSkip()
	{
		// Calling enableSkip(false) before the five seconds pass keeps the background hidden.
		if (showBtn)
		{
			bg.gameObject.SetActive(true);
		}
	}

	private void onSkip(GameObject obj)
	{
		SitcomSystem.Instance.skip();
	}

	private void onStop(GameObject obj)
	{
		WindowManager.Instance.showUI(true);
		MsgCenter.ShowMessage(96, onMsgCallback, new string[0]);
	}

	public bool onMsgCallback(int nResult)
	{
		WindowManager.Instance.showUI(false);
		// Result 1 counts as confirmation; any other result only makes the showUI(false) call
		// above.
		if (nResult == 1)
		{
			closeWindow();
			SitcomReview.Instance.close();
		}
		return true;
	}

	public void enableSkip(bool a)
	{
		showBtn = a;
		bg.gameObject.SetActive(showBtn);
	}
}
