/*
 * Fills one row of the arena ranking grid, either from a PRankInfo with an explicit rank and dan
 * number or from a RankManager.Ranker. Both setters declare DanNum and Rank in UIParamsPool before
 * the description text is filled from a dictionary entry. They then light the star children and
 * set the dan icon. ArenaItemCompare orders rows by the number at the start of each GameObject's
 * name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class ArenaGridItem :GridItem {
	public UILabel descLabel;
	public UILabel nameLabel;
	public Transform starRoot;
	public UISprite danIcon;

	public PRankInfo rankInfo;

	public int rank;
	public int danNum;

	public RankManager.Ranker ranker;

	public void SetData(PRankInfo info, int rank ,int danNum) {
		UIParamsPool.instance.Declare ("DanNum",danNum);
		UIParamsPool.instance.Declare ("Rank", rank);
		rankInfo = info;
		this.rank = rank;
		this.danNum = danNum;

		nameLabel.text = info.nickName;
		var di = TableManager.GetInstance ().GetData<ArenaCfg> (danNum);
		// Describe 能力
		if (descLabel) {
			var fmt = Strings.LookUpDictionary(240152);
			descLabel.text = Strings.DefaultComplateStr(fmt);
		}
		if (starRoot) {
			for (int i = starRoot.childCount - 1; i >= 0; --i) {
				var child = starRoot.GetChild (i);
				// Children with index below the star level stay active, e.g. five children at
				// level 3 show the first three.
				child.gameObject.SetActive (i < info.stateLv);
			};
			CenterChildren center = starRoot.GetComponent<CenterChildren> ();
			if (center) {
				center.reCenter();
			}
		}
		// Dan
		if (danIcon) {
			GHelper.setSprite(danIcon,Formatter.ReflectArenaDanIconSpr(di));
		}
	}

	public void SetRanker(RankManager.Ranker data,RankMethod method) {
		if (data == null) {
			return;
		}
		ranker = data;
		UIParamsPool.instance.Declare ("DanNum", data.grade);
		// The rank depends on the RankMethod passed in.
		UIParamsPool.instance.Declare ("Rank", data.GetRank(method));

		nameLabel.text = data.displayName;

		// Describe 能力
		if (descLabel) {
			var fmt = Strings.LookUpDictionary (240152);
			descLabel.text = Strings.DefaultComplateStr(fmt);
		}
		if (starRoot) {
			for (int i = starRoot.childCount - 1; i >= 0; --i) {
				var child = starRoot.GetChild (i);
				child.gameObject.SetActive (i < data.starLevel);
			};
			CenterChildren center = starRoot.GetComponent<CenterChildren> ();
			if (center) {
				center.reCenter();
			}
		}
		// Dan
		if (danIcon) {
			ArenaCfg cfg = data.difficulty;
			GHelper.setSprite(danIcon,Formatter.ReflectArenaDanIconSpr(cfg));
		}
	}

	/// <summary>
	/// Compares the number before the first underscore, e.g. "3_a" sorts before "12_b"; a name
	/// without a numeric prefix makes Convert.ToInt32 throw.
	/// </summary>
	public class ArenaItemCompare : IComparer<GridItem> {
		public int Compare(GridItem x, GridItem y) {
			var xarr = x.gameObject.name.Split ('_');
			var yarr = y.gameObject.name.Split ('_');
			return Convert.ToInt32(xarr[0]) - Convert.ToInt32(yarr[0]);
		}
	}
}
