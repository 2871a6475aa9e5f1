/*
 * Shows the ladder ranking window: the player's head icon, name, highest floor and best time, plus
 * a grid of rankers fetched page by page from RankManager. Init requests page 0. OnRecievedList
 * puts page 0 straight into the grid and queues every later page in pool. While most_page is below
 * the last page the server reports, it schedules GetRankPage for one second later. Update drains
 * pool into the grid one ranker per frame, and the grid orders entries with RankerCompare.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix;
using com.elvitix.mo.message;

public class TowerChartsWindow : WindowActor
{
	public const string id = "TowerChartsWindow";
	public override string windowID { get { return id; }}

	protected override void Start ()
	{
		base.Start ();
		Init ();
	}

	public UISprite header;
	public UILabel myname;
	public UILabel myrank;
	public UILabel p0;
	public UILabel p1;
	public RealTimeGrid rank_px;
	
	private int updated_page = 0;
	private int most_page = 0;
	private LinkedList<RankManager.Ranker> pool = new LinkedList<RankManager.Ranker>();
	
	// Use this for initialization
	private void Init ()
	{
		PlayerManager pm = PlayerManager.GetInstance ();
		if (header)		GHelper.setSprite(header, pm.head_icon);
        if (myname)     myname.text = pm.name;
		if (p0)			p0.text = SkyPath.instance.highestArrived.ToString();
		// highestTime is in milliseconds and is divided by 1000 before formatting, so 95000 shows
		// as 95 seconds.
		if (p1)			p1.text = Strings.FormatTime(SkyPath.instance.highestTime/1000f);
		
		if (rank_px) {
			rank_px.SetSortCompare(new RankerCompare());
			
			// This is the age in seconds of the cached page 0. When it is over 600, the third
			// argument asks for a fresh fetch.
			float deltaTime = Time.realtimeSinceStartup - RankManager.instance.CheckTimeStamp(RankMethod.rank_ladder, 0);
			RankManager.instance.GetRankList(RankMethod.rank_ladder, 0, deltaTime > 600,
             	new RankManager.RankListReciever(this.OnRecievedList));
		}
	}
	
	private void OnRecievedList(RankManager.RankListPage page)
	{
		for (int i = 0; i < page.count; ++i) {
			RankManager.Ranker ranker = page[i];
			// Page 0 fills the grid at once and is repositioned below. Later pages go through pool
			// so that Update inserts them one per frame.
			if (page.current == 0) {
				rank_px.AddItem("r" + ranker.ranking, ranker, 0, SetRanker, ClearData, 0, true);
				continue;
			}
			
			pool.AddLast(ranker);			
		}
		if (page.current == 0) {
			rank_px.Reposition(true);
		}
		
		// page.last is the highest page available, so pages keep being requested one second apart
		// until most_page reaches it.
		updated_page = page.last;
		if (page.current > most_page) {
			most_page = page.current;	
		}
		
		if (updated_page > most_page) {
			Invoke("GetRankPage", 1);
		}
	}
	
	private void GetRankPage()
	{
		// Requests the page after the highest one received so far, using the same 600-second
		// refresh rule as Init.
		float deltaTime = Time.realtimeSinceStartup - RankManager.instance.CheckTimeStamp(RankMethod.rank_ladder, most_page + 1);
		RankManager.instance.GetRankList(RankMethod.rank_ladder, most_page + 1, deltaTime > 600,
         	new RankManager.RankListReciever(this.OnRecievedList));
	}
	
	/// <summary>
	/// Orders rankers by higher floor first, then lower time, then lower ranking, and puts null
	/// after any ranker. With floors 12 and 10, b.floor - a.floor is negative when a is 12, so a
	/// comes first.
	/// </summary>
	public class RankerCompare : IComparer<RankManager.Ranker>
	{
		#region IComparer implementation
		public int Compare (RankManager.Ranker a, RankManager.Ranker b)
		{
			if (b == null) return -1;
			if (a == null) return 1;
			
			int result = b.floor - a.floor;
			if (result != 0) return result;
			
			result = a.time - b.time;
			if (result != 0) return result;
			
			return a.ranking - b.ranking;
		}
		#endregion		
	}
	
	private void SetRanker (uint groupID, int index, GridItem item, object target, bool playAnim)
	{
		TowerRankItem i = item as TowerRankItem;
		if (!i) return;
		
		// The displayed rank is the grid index plus one. If the entry is the player's own, the
		// grid is asked to select that row.
		i.SetRanker(index+1, this, target as RankManager.Ranker);
		if (i.ranker.isSelf) {
			rank_px.SelectLater(index);
		}
	}
	
	private void ClearData(uint groupID, int index, GridItem item, object target, bool playAnim)
	{
		TowerRankItem i = item as TowerRankItem;
		if (i) i.ClearData();
	}
	
	protected override void Update ()
	{
		if (pool.Count > 0) {
			var p = pool.First.Value;
			pool.RemoveFirst();
			
			rank_px.InsertItem("r" + p.ranking, p, 0, SetRanker, ClearData, 0, false, true);
		}
	}
}
