/*
 * Window listing the fight records of the ruins record under DataManager.curActiveId. Start
 * subscribes to that record's ontonChange. A field-5 change clears the grid and rebuilds it
 * through InitFightLog, and OnDestroy unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuinsFightLog : WindowActor 
{
    public const string ClassName = "RuinsFightLog";
    public override string WindowName { get { return ClassName; } }
    public GridSupport m_GridView;
    private RuinsData sBData;

    public class  RuinsFightLogCompare:IComparer<GridItem>
    {
        public int Compare(GridItem x, GridItem y)
        {
            RuinsFightGridItem rx = x as RuinsFightGridItem;
            RuinsFightGridItem ry = y as RuinsFightGridItem;
            // Sorts rows by ascending record.index. It never returns 0, so equal indexes compare
            // as 1.
            return rx.record.index >= ry.record.index ? 1 : -1;
        }
        
    }
	// Use this for initialization
	protected override void Start ()
	{
	    base.Start();
		sBData = DataManager.instance.CItemUnionDatas[DataManager.curActiveId];
        sBData.ontonChange+=onRecordChange;
		InitFightLog();
	}
	// Update is called once per frame
	protected override void Update ()
	{	
	}
    void onRecordChange(int field,object userData = null)
    {
        if (field == 5)
        {
            Filter<GridItem> filter = null;
            m_GridView.DestroyItem(filter);
            InitFightLog();
        }
    }

	void InitFightLog()
	{
	    // The loop bound comes from mMonstersRecords, and the same index is used in mMonstors.
	    for (int i = 0; i < sBData.mMonstersRecords.Length; i++)
	    {
            // Only finished attempts with a nonzero player are listed. Victory rows are named
            // "Win" and all others "Fail", combined with the player id.
            if(sBData.mMonstors[i] == RuinsData.RuinsState.none ||
                sBData.mMonstors[i] == RuinsData.RuinsState.startUp || 
                sBData.mMonstors[i] == RuinsData.RuinsState.fight || 
                sBData.mMonstersRecords[i].playerId == 0)
                continue;
	        RuinsFightGridItem item = m_GridView.AddItem(MainToolkit.NameAs(sBData.mMonstors[i] == RuinsData.RuinsState.victory? "Win" : "Fail",
	                sBData.mMonstersRecords[i].playerId)) as RuinsFightGridItem;
	        item.ShowInfo(sBData.mMonstersRecords[i],sBData);
	    }
	    m_GridView.Reposition(true, new RuinsFightLogCompare(), true, false);
	    // After sorting, the view springs back to the first row.
	    m_GridView.SpringItemToVisible(0);
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
        sBData.ontonChange -= onRecordChange;
	}
}
