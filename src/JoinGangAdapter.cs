/*
 * Lets the player create a guild or browse, sort, search and join existing ones. Start wires the
 * input filters, buttons and manager event listeners, then puts one loading row into the gang
 * grid; that row's init callback hands SociatyManager.GetGangList to LoadGridItem, which starts
 * the fetch. Each gang that arrives through the append event replaces the loading row and is added
 * as a row, ordered by the shared GangCompare whose fields the sort buttons change. Creating a
 * guild or loading one's own guild switches to the Sociaty window, and OnDestroy removes the three
 * listeners Start registers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Module.Log;
using com.game.manager;
using com.game.Public.Message;
using ElviTix.Sociaty;
using System;
using com.game;
using com.game.Manager;
using ElviTix.Timers;
using com.game.basePlayer;

public class JoinGangAdapter : WindowAdapter
{	
	public TabPage m_TabJoinGang;
	public TabPage m_TabCreateGang;
	public UILabel m_SelectPurpose;
	public MobileInput m_NewGangName;
	public MobileInput m_NewGangPurpose;
	public UIToggle m_AutoAccept;
	public UILabel m_NewGangCost;
	public ButtonAgent m_BtnCreateGang;
	
	public ButtonAgent m_BtnQuickJoin;	
	public RealTimeGrid m_GridGangs;
	[Tooltip("顺序:公会名,等级,会长,人数,限制等级")]
	public ButtonAgent[]  m_SortBtns;
	public MobileInput m_SearchGangName;
	public ButtonAgent m_JoinSearchResult;
	
	/// <summary>
	/// ID of the loading row in m_GridGangs; it is 0 once that row has been removed or cleared,
	/// which Event_AppendGang tests before removing it.
	/// </summary>
	private uint mGridLoadID;
	
	
	private GangCompare sortCompare;
	/// <summary>
	/// 自动替换掉过滤器
	/// </summary>
	public class ContentPass : IPass<string>
	{
		public ContentPass() {}
		/// <summary>
		/// Returns the purpose text after Formatter.StrFilter_Chat; Start attaches it to the
		/// purpose input as its onCalcLength pass.
		/// </summary>
		public string PassTarget(string target)
		{
			target = Formatter.StrFilter_Chat(target);
			return target;
		}
	}
	/// <summary>
	/// 排序类
	/// 管理顺序：1,2,3,4,5
	/// 显示顺序：顺序为负表示按逆序排序
	/// </summary>
	public class GangCompare : IComparer<com.elvitix.mo.message.GangAbstract>
	{
		/// <summary>
		/// Per-field scores for the current comparison, allocated on first use and overwritten on
		/// every call; index 0 to 4 is name, level, chief name, member count and limit level, the
		/// same order as m_SortBtns.
		/// </summary>
		int[] values;
		/// <summary>
		/// 最高管理优先级
		/// </summary>
		public int sortIndex;//0~4
		/// <summary>
		/// 显示显示顺序
		/// </summary>
		public int order = 1;//正 or 负
		/// <summary>
		/// Returns a weighted sum: the field at sortIndex weighs 10000 and every other field i
		/// weighs i*10, so the name (i = 0) counts only when it is the sort field. Example with
		/// sortIndex 1, order 1, levels 5 and 3 and all other fields equal: values[1] = 3 - 5 = -2,
		/// giving -20000, so the level 5 gang sorts first; with order -1 the sum is +20000 and it
		/// sorts last.
		/// </summary>
		public int Compare(com.elvitix.mo.message.GangAbstract x, com.elvitix.mo.message.GangAbstract y)
		{
			// At order 1 a null gang sorts after a non-null one, at order -1 before it; two nulls
			// return order.
			if (x == null||y==null)
			{
				return (x != null) ? -order : order;
			}
			if (values == null)
			{
				values = new int[5];
			}
			if (x.name == null || y.name == null)
			{
				values[0] = (x.name != null) ? -order : order;
			}
			else
			{
				values[0] = x.name.CompareTo(y.name) * order;
			}
			// Level and member count subtract x from y, so larger values come first at order 1,
			// while the limit level subtracts y from x and ranks lower limits first.
			values[1] = (y.level - x.level)* order;
			if (x.chiefname == null || y.chiefname == null)
			{
				values[2] = (x.chiefname != null) ? -order : order;
			}
			else
			{
				values[2] = x.chiefname.CompareTo(y.chiefname) * order;
			}
			values[3] = (y.membernum - x.membernum)*order;
			values[4] = (x.limitlv - y.limitlv) * order;
			int index = 0;
			for (int i = 0; i < values.Length; i++)
			{//权值
				index += values[i]* ((i!=sortIndex)?(i*10):10000);
			}
			return index;
		}
	}
	
	/// <summary>
	/// 自动进入时加载数据
	/// </summary>
	
	IEnumerator Start () {
		
		if (m_NewGangName)
		{
			m_NewGangName.onCalcLength = new CreateNameMsg.NamePass();
		}
		if (m_NewGangPurpose)
		{
			m_NewGangPurpose.onCalcLength = new ContentPass();
		}
		if (m_BtnCreateGang)
		{
			m_BtnCreateGang.onClick = CreateGang_Click;
		}
		if (m_NewGangCost)
		{
			m_NewGangCost.text = SociatyManager.CREATE_CONSUME.ToString();
		}
		if (m_JoinSearchResult)
		{
			m_JoinSearchResult.onClick = SearchJoin_Click;
		}
		//事件注册
		SociatyManager.Instance.AddEventListener(Event_CreateGang, GangEvent.create_gang);
		SociatyManager.Instance.AddEventListener(Event_AppendGang, GangEvent.append_gang);
		SociatyManager.Instance.AddEventListener(Event_LoadMyGang, GangEvent.load_my_gang);
		// The grid keeps this comparer; SortBtn_Click changes its fields in place and then
		// repositions the grid.
		sortCompare = new GangCompare();
		m_GridGangs.SetSortCompare(sortCompare);
		for (int i = 0; i < m_SortBtns.Length; i++)
		{
			if (m_SortBtns[i])
			{
				m_SortBtns[i].onClick = SortBtn_Click;
			}
		}
		//加载等待界面
		mGridLoadID = m_GridGangs.InsertItem("load", null,0, 
			InitGangItemData,ClearGangItemData,1, true, false);
		
		// The handler only writes the purpose label, so it is wired only when that label exists
		// and GangItem_Selected needs no check.
		if(m_SelectPurpose)
		{
			m_GridGangs.onSelected = GangItem_Selected;
		}
		m_BtnQuickJoin.onClick = QuickJoin_Click;
		yield return null;
	}
	
	
	void OnDestroy()
	{
		SociatyManager.Instance.RemoveEventListener(Event_CreateGang, GangEvent.create_gang);
		SociatyManager.Instance.RemoveEventListener(Event_AppendGang, GangEvent.append_gang);
		SociatyManager.Instance.RemoveEventListener(Event_LoadMyGang, GangEvent.load_my_gang);
	}
	
	
	/// <summary>
	///  默认加载
	/// </summary>
	/// <param name="ID">I.</param>
	/// <param name="index">Index.</param>
	/// <param name="gridItem">Grid item.</param>
	/// <param name="data">Data.</param>
	/// <param name="isFirstAdd">If set to <c>true</c> is first add.</param>
	private void InitGangItemData(uint ID, int index, GridItem gridItem, object data, bool isFirstAdd)
	{
		// The loading row and the gang rows share these callbacks and are told apart by ID.
		if(ID == mGridLoadID)
		{
			LoadGridItem load = gridItem as LoadGridItem;
			if(load)
			{
				load.method = SociatyManager.Instance.GetGangList;
			}
		}
		else
		{
			GangViewItem node = gridItem as GangViewItem;
			if(node)
			{
				node.SetGang(data as com.elvitix.mo.message.GangAbstract);
			}
		}
	}
	
	private void ClearGangItemData(uint ID, int index, GridItem gridItem, object data, bool isFirstAdd)
	{
		if(ID == mGridLoadID)
		{
			LoadGridItem load = gridItem as LoadGridItem;
			if(load)
			{
				// A null method marks the row's countdown over, which stops its loading animation.
				load.method = null;
			}
			// Forgetting the ID keeps Event_AppendGang from trying to remove this row again.
			mGridLoadID = 0;
		}
		else
		{
			GangViewItem node = gridItem as GangViewItem;
			if(node)
			{
				node.SetGang(null);
			}
		}
	}
		
	private void SortBtn_Click(GameObject sortBtn)
	{
		// Sort clicks are ignored until the grid reports it has loaded.
		if(!m_GridGangs.isLoaded)
		{
			return;
		}
		int sortIndex = -1;
		for (int i = 0; i < m_SortBtns.Length; i++)
		{
			if(m_SortBtns[i].gameObject == sortBtn)
			{
				sortIndex = i;
				break;
			}
		}
		if (sortIndex != -1)
		{
			//顺序变换
			if (sortCompare.sortIndex == sortIndex)
			{
				sortCompare.order = -sortCompare.order;//管理优先
			}
			else
			{//排序优先级
				sortCompare.order = 1;
				sortCompare.sortIndex = sortIndex;
			}	
			// After re-sorting, selection moves to the first row.
			m_GridGangs.Reposition(false, false);
			m_GridGangs.SelectLater(0);
		}
	}
	
	/// <summary>
	/// 默认不选中时，显示null
	/// </summary>
	private void GangItem_Selected(int curIndex)
	{
		com.elvitix.mo.message.GangAbstract data = m_GridGangs.selectData as com.elvitix.mo.message.GangAbstract;
		// No selection clears the label; otherwise the gang's purpose fills text 240670, used as a
		// format string.
		m_SelectPurpose.text = data!=null? string.Format(Strings.LookUpDictionary(240670), data.purpose) : string.Empty;
	}
	/// <summary>
	/// 创建公会
	/// </summary>
	/// <param name="go">Go.</param>
	private void CreateGang_Click(GameObject go)
	{
		// A missing input yields null, which IsLegalName judges with text 240671 for the name and
		// 240670 for the purpose.
		string gangName = m_NewGangName?m_NewGangName.text.Trim() : null;
		string gangpurpose =m_NewGangPurpose? m_NewGangPurpose.text.Trim():null;
		if (!CreateNameMsg.IsLegalName(gangName, Strings.LookUpDictionary(240671)))
		{
			return;
		}
		if (!CreateNameMsg.IsLegalName(gangpurpose, Strings.LookUpDictionary(240670)))
		{
			return;
		}
		GangMember member = SociatyManager.Instance.member;
		int scoreNeed = SociatyManager.CREATE_NEED;
		// Score is checked before diamonds, so a player short of score sees message 5801 and is
		// not sent to buy diamonds.
		if (member.score < scoreNeed)
		{
			MsgCenter.ShowMessageIgnoreSame(5801);
			return;
		}
		// Example: with CREATE_CONSUME at 500 and 320 diamonds held, the shop is opened for 180.
		int diamondNeed = SociatyManager.CREATE_CONSUME;
		if (member.diamond < diamondNeed)
		{
			// The amount passed is the player's actual diamond shortfall.
			PropShopWindow.BuyDiamond(diamondNeed - member.diamond);
			return;
		}
		// A missing toggle counts as auto-accept off.
		SociatyManager.Instance.CreateGang(gangName, gangpurpose,m_AutoAccept && m_AutoAccept.value);
	}
	
	///<summary>
	///帮派创建成功事件
	/// </summary>
	/// <param name="evtType">Evt type.</param>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	void Event_CreateGang(GangEvent evtType, object sender, params object[] args)
	{
		MsgCenter.ShowMessageIgnoreSame(253);
		window.JumpToWindow("Sociaty", WindowActor.JumpType.exchange);
	}
	///<summary>
	///加载成员信息事件
	/// </summary>
	/// <param name="evtType">Evt type.</param>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	void Event_LoadMyGang(GangEvent evtType, object sender, params object[] args)
	{
		// Loading the player's own guild leaves this window for the Sociaty window, as a
		// successful creation does.
		window.JumpToWindow("Sociaty", WindowActor.JumpType.exchange);
	}

	void Event_AppendGang(GangEvent evtType, object sender, params object[] args)
	{
		// The first gang to arrive removes the loading row; later gangs find mGridLoadID at 0.
		if (mGridLoadID > 0)
		{
			m_GridGangs.RemoveItemByID(mGridLoadID, false);
			mGridLoadID = 0;
		}
		// args[0] must be a GangAbstract; its row ID is "gang" followed by its id.
		com.elvitix.mo.message.GangAbstract addGang = args[0] as com.elvitix.mo.message.GangAbstract;
		m_GridGangs.InsertItem("gang" + addGang.id, addGang,0, InitGangItemData, ClearGangItemData, 0, false, true);
		// The first row is selected only when nothing is selected yet, so later arrivals keep the
		// current choice.
		if (m_GridGangs.curSelectIndex < 0)
		{
			m_GridGangs.SelectLater(0);
		}
	}
	
	// 快速加入公会
	private void QuickJoin_Click(GameObject go)
	{
		// Applies to every guild only when the grid holds any rows.
		if (m_GridGangs.itemCount > 0)
		{
			SociatyManager.Instance.ApplyJoiningAll(true);
		}
		else
		{
			MsgCenter.ShowMessageIgnoreSame(229);//当前游戏中没有任何公会
		}
	}
	/// <summary>
	/// 搜索框加入
	/// </summary>
	/// <param name="go">Go.</param>
	private void SearchJoin_Click(GameObject go)
	{
		string gangName = string.Empty;
		if(m_SearchGangName)
		{
			// The search text is checked as typed, with no Trim unlike creation; a missing input
			// leaves it empty for IsLegalName to judge.
			gangName =m_SearchGangName.text;
		}
		if (!CreateNameMsg.IsLegalName(gangName, Strings.LookUpDictionary(240671)))
		{
			return;
		}
		SociatyManager.Instance.ApplyJoining(gangName);
	}	
}
