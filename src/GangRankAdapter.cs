/*
 * Fills a gang ranking grid page by page. Start inserts a "load" placeholder item; when the grid
 * initializes it, its onLoad is set to RefreshList, which asks socRankMgr for rank pages.
 * RankListReciever removes the placeholder and adds rankers not yet in the grid, sorted by rank,
 * and clears hasMore once the last page arrives.
 */
using UnityEngine;
using com.elvitix.mo.message;
using com.net;
using ElviTix;
using ElviTix.Sociaty;
using com.game;
using com.game.manager;
using com.game.vo;
			

public class GangRankAdapter : WindowAdapter
{
	public RealTimeGrid getGrid;
	uint loadItemID;
	float lastLoadTime = 10f;
	bool hasMore = true;
	void Start()
	{
		if (getGrid)
		{
			getGrid.SetDefaultCompare(true);
			loadItemID = getGrid.InsertItem("load", null, 0, InitGangItemData, ClearGangItemData, 1, true);
		}
	}
	
	void RefreshList()
	{
		// Forces a fresh request when the last check is at least 10 seconds old. Example: a stamp
		// at 100 and a clock at 105 use the cached list, while a clock at 112 forces a reload.
		bool force = Time.realtimeSinceStartup - SociatyManager.instance.socRankMgr.CheckTimeStamp(RankMethod.rank_gang, 0) >= 10;
		SociatyManager.instance.socRankMgr.GetRankList(RankMethod.rank_gang, 0, force 
		                                                , RankListReciever, lastLoadTime, OnTimeOut);
	}
	
	void RankListReciever(RankManager.RankListPage pg)
	{
		if (pg.itemsPerPage == 0)
			return;
		getGrid.RemoveItemByID(loadItemID);
		loadItemID = 0;
		for (int i=0; i<pg.itemsPerPage; i++)
		{
			RankManager.Ranker itm = pg[i];
			if (getGrid.FindActiveDataIndex(itm) < 0)
			{
				getGrid.AddItem("r" + itm.id, itm, itm.GetRank(RankMethod.rank_gang),
				                        InitGangItemData, ClearGangItemData, 0);
			}
		}
		getGrid.Reposition(false);
		// With 3 pages, a page index of 2 or more marks the end of the list.
		if (pg.pageIndex >= pg.totalPages - 1)
			hasMore = false;
	}
	
	void OnTimeOut(RankMethod rk, int id)
	{ // 加载超时
	}
	
	void InitGangItemData(uint itmID, int index, GridItem item, object data, bool init)
	{
		// load gang 
		if (itmID == loadItemID)
		{
			var itm = item as LoadGridItem;
			if (itm)
			{
				itm.onLoad = RefreshList;
				lastLoadTime = itm.gameConfig.allTime;
			}
		}
		else
		{
			var gItem = item as GangViewItem;
			if (gItem)
			{
				gItem.SetRanker(data as RankManager.Ranker);
			}
		}
	}
	
	void ClearGangItemData(uint itmID, int index, GridItem item, object data, bool init)
	{
		if (itmID == loadItemID)
		{
			var itm = item as LoadGridItem;
			if (itm)
			{
				itm.onLoad = null;
			}
			loadItemID = 0;
		}
		else
		{
			var gItem = item as GangViewItem;
			if (gItem)
			{
				gItem.SetRanker(null);
			}
		}
	}
}
