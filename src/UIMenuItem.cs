/*
 * Displays one menu entry's name and, when its object is clicked, passes the entry's ID to
 * onMenuItemClick. Item or data must be set before Start runs, because Start reads the name once
 * and registers the click handler.
 */
using UnityEngine;

public class UIMenuItem : MonoBehaviour
{
	public Vector2 size;

	public UILabel mName;

	public delegate void OnMenuItemClick(int pId);

	private Window.MenuItemData mMenuItem;

	public OnMenuItemClick onMenuItemClick;

	public Window.MenuItemData Item
	{
		set
		{
			mMenuItem = value;
		}
	}

	public Window.MenuItemData data { set { Item = value; } }

	private void Start()
	{
		mName.text = mMenuItem.mName;
		UIEventListener.Get(base.gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		if (onMenuItemClick != null)
		{
			onMenuItemClick(mMenuItem.mID);
		}
	}

	private void OnDestroy()
	{
		onMenuItemClick = null;
	}
}
