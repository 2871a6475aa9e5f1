/*
 * Shows a group of activities as a list of OperateActItem rows. SetActivity fills the banner and
 * description, collects the group's activities, sorts them with OperActCompare, and adds one row
 * per activity. It then starts RefreshPosition to re-lay the table and scroll the parent window's
 * detail view back to the start. Event 4 updates only the row whose activity changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OperateYaoQian : TOperateActView
{
	public UITable m_Tab;
	public GridSupport m_ActList;

	public UILabel m_ActDescript;
	public UISprite m_Banner;

	private OperateActivityGroup m_GroupInfo;
	private List<TOperateActivity> m_ActList2;
	// The activity window whose detail view scrolls back to the beginning.
	ActivityWindow m_ScrollView { get { return parentWnd; } }

	// Use this for initialization
	void Start ()
	{
		OperateActivityManager.Instance.eventDispatcher.AddEventListener(OnActivityStateChanged, 4);
	}

	void OnDestroy()
	{
		OperateActivityManager.Instance.eventDispatcher.RemoveEventListener(OnActivityStateChanged, 4);
	}

	public override void SetActivity (OperateActivityGroup _group)
	{
		// Setting the same group again does not rebuild the list.
		if(m_GroupInfo == _group)
			return;

		m_GroupInfo = _group;
		m_ActDescript.text = m_GroupInfo.m_GroupTitle;
		GHelper.setSprite(m_Banner,m_GroupInfo.scName);
		m_ActList.Clear();
		// Collects every activity whose group id matches this group.
		m_ActList2 = OperateActivityManager.Instance.FindActivities(new OperActFilterByGroup(_group.groupId));
		m_ActList2.Sort(new OperActCompare());
		for(int i =0; i < m_ActList2.Count ; i++)
		{
			// Rows are named by index, so row i holds m_ActList2[i].
			OperateActItem item = m_ActList.AddItem(MainToolkit.NameAs(i))as OperateActItem;
			item.SetActivity(m_ActList2[i]);
		}
		m_ActList.Reposition(false,new GridSupport.DefaultCompare(),true);
		StartCoroutine("RefreshPosition");
	}

	void OnActivityStateChanged(int _event, object _act, params object[] _params)
	{
		if(m_ActList2 == null || m_ActList2.Count == 0)
			return;
		TOperateActivity obj = _act as TOperateActivity;
		// Activities not in this group give -1 and are ignored; a match refreshes only that row's
		// state.
		int index = m_ActList2.IndexOf(obj);
		if(index >= 0)
		{
			OperateActItem item = m_ActList.GetActiveItem(index) as OperateActItem;
			if(item)
			{
				item.UpdateState();
			}
		}
	}

	IEnumerator RefreshPosition()
	{
		// One WaitForEndOfFrame object is reused for all three waits.
		WaitForEndOfFrame endFrame = new WaitForEndOfFrame();

		yield return endFrame;
		m_Tab.repositionNow = true;

		// Two more frames pass after the table reposition before the parent's detail view springs
		// back to the start.
		yield return endFrame;
		yield return endFrame;
		if(m_ScrollView)
		{
			m_ScrollView.SpringDetailToBegin(10);
		}
	}
}
