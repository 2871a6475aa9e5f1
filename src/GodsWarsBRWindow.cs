/*
 * Lists the player's recent gods-war battle records and tracks which of them have been seen. Start
 * clears the GodList.Change tip and fills the grid, marking each record whose brId is missing from
 * the static cachedBrID as unseen. If any unseen record was shown, OnDestroy replaces cachedBrID
 * with every current record ID and saves both the ranker and the record storage, so those records
 * count as seen next time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.Common;
using com.elvitix.mo.message;
using ElviTix.CommonData;

public class GodsWarsBRWindow : WindowActor
{
	public const string NAME = "GodsWarsBRWindow";
	
	private bool newData;
	
	//保存战况变动时初始数据
	public static List<long> cachedBrID;
	/// <summary>
	/// readRecordIds and m_GodsWarsBRWindow both read and write cachedBrID. It must be non-null
	/// before Start, since UpdateRecentRecord calls Contains on it.
	/// </summary>
	public static List<long> readRecordIds { get { return cachedBrID; } set { cachedBrID = value; } }
	public static List<long> m_GodsWarsBRWindow { get { return cachedBrID; } set { cachedBrID = value; } }
	
	public GridSupport record_GridSupport;
		
	public GodsWarsBRWindow() {
	}
	
	public override string namef {
		get{
			return "GodsWarsBRWindow";
		}
	}
	
	protected override void Start(){
		TipView.TipManager.SetTip("GodList.Change",false);
		base.Start();
		
		record_GridSupport.scrollView.gameObject.SetActive(false);
		
		UpdateRecentRecord();
	}
	
	protected override void Update(){
	}
	
	public void UpdateRecentRecord()
        {
			//获得已记录的战斗记录
			RankManager.Ranker ranker = RankManager.instance.ownerRanker;
			int score = 0;
			//遍历战斗记录的游标记录
			for (int j = 0; j < ranker.BattleRecord(RankManager.Ranker.BattleRecordType.godsWars).Length; j++)
			{
				if (ranker.BattleRecord(RankManager.Ranker.BattleRecordType.godsWars)[j] == null)
				{
					score++;
				}
			}
			// score counts the empty godsWars slots; when it equals the length of the arena record
			// array, the records are loaded from the local machine first.
			if (score == ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena).Length)
			{
				ranker.GetRecordFromLocalMachine(RankManager.Ranker.BattleRecordType.godsWars);
			}
	   for (int i = 0; i < ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars).Length; i++)
			{
				BRInfo brInfo = ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars)[i];
				if (brInfo == null)
				{
					continue;
				}
				//判断战斗战斗记录是不曾查看的标记
				bool flag = !cachedBrID.Contains(brInfo.brId);
				if (!newData){
					if (flag) {
						newData = true;
					}
				}	
				// Rows are keyed and initialised by their index in the recent list, so skipped
				// null entries leave gaps in the indices.
				GodsWarsRecordItem godsWarsRecordItem = record_GridSupport.AddItem(i.ToString()) as GodsWarsRecordItem;
				godsWarsRecordItem.InitRecordInfo(i, flag);
			}
				// The scroll view, hidden in Start, is shown only after all rows are added.
				record_GridSupport.scrollView.gameObject.SetActive(true);
				record_GridSupport.Reposition(false, new GridSupport.DefaultCompare(),true, false);
				record_GridSupport.Select(0);
			}
	protected override void OnDestroy() {
		base.OnDestroy();
		
		if (newData) {
			cachedBrID.Clear();
			BRInfo[] brList = RankManager.instance.ownerRanker.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars);
			for (int i = 0; i < brList.Length; i++) {
				if(brList[i]!=null) {
					cachedBrID.Add(brList[i].brId);
				}
			}
		RankManager.instance.ownerRanker.SaveToLocalMachine();
		RecordManager.instance.recordStorage.Save();
		}
	}
}
