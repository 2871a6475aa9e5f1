/*
 * Opens an item-path window listing the paths for a configured item when the button is clicked.
 * Start finds or reuses the ButtonAgent and routes its click to OnButtonClick, which gathers path
 * ids, builds one LeadPathExecutor per id and passes the valid ones to ItemPathWindow.ShowPath.
 */
using UnityEngine;
using System.Collections.Generic;

using ElviTix.TableUtility;

public class ItemPathExecutor : MonoBehaviour
{
	public ButtonAgent m_Button;
	[Tooltip("设置要显示路径的道具id")]
	public int m_ItemId;
	public string m_CustomName;
	public string m_CustomTitle;
	public string m_CustomDescript;
	public int m_RequiredCount;
	[Tooltip("设置要显示的路径id")]
	public int[] m_PathId;

	public string customName {
		get { return Strings.DefaultComplateStr(m_CustomName); }
	}
	public string customTitle {
		get { return Strings.DefaultComplateStr(m_CustomTitle); }
	}
	public string customDescript {
		get { return Strings.DefaultComplateStr(m_CustomDescript); }
	}

	void Start()
	{
		if (!m_Button)
			m_Button = ButtonAgent.GetButtonAgent (gameObject);
		m_Button.onClick = OnButtonClick;
	}

	void OnButtonClick(GameObject go)
	{
		var src = new ItemPathWindow.SrcInfo {
			requiredCount = m_RequiredCount, customName = customName,
			customTitle = customTitle, customMessage = customDescript,
		};
		// Shared by both loops so an id found in the item's own path list and in m_PathId yields
		// one executor; e.g. item paths [3,5] plus m_PathId [5,7] give 3, 5, 7 in that order.
		var usedPathId = new HashSet<int>();
		if (m_ItemId > 0) {
			src.itemId = m_ItemId;
			src.item = TableManager.GetInstance().GetData<ItemBase>(m_ItemId);
		}
		var l = new List<ItemPathWindow.LeadPathExecutor>();
		int[] p;
		ItemPathWindow.LeadPathExecutor e;
		if (src.item != null && Strings.ParseArray(src.item.path, out p)) {
			for( int i=0; i<p.Length; ++i ) {
				if (!usedPathId.Add( p[i] ))
					continue;// exists
				e = new ItemPathWindow.LeadPathExecutor (p[i], src);
				if (e.valid) {
					l.Add (e);
				}
			}
		}
		p = m_PathId;
		if (p != null) {
			for( int i=0; i<p.Length; ++i ) {
				if (!usedPathId.Add( p[i] ))
					continue;// exists
				e = new ItemPathWindow.LeadPathExecutor (p[i], src);
				if (e.valid) {
					l.Add (e);
				}
			}
		}
		ItemPathWindow.ShowPath (l);
	}
}
