/*
 * Mirrors the copy and arena team rosters into "Team.copy.<id>" and "Team.arena.<id>" tips. It
 * raises "HeroWithCopy" or "HeroWithArena" while any member has a "Hero.<id>" tip. StartListen
 * builds both lists, and player attribute changes re-sync the matching team. A tip listener on
 * each member's hero tip rechecks both parent tips.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using UnityEngine;

public class TeamTips : TipView.TipCondition
{
	/// <summary>
	/// Hero ids currently tracked for the copy team, each with its hero tip listener registered.
	/// </summary>
	private List<int> heroListOfCopy;
	private List<int> heroListOfArena;

	public TeamTips(string tipName) : base(tipName) {

	}

	#region implements of TipCondition
	public override void StartListen()
	{
		heroListOfCopy = new List<int> ();
		heroListOfArena = new List<int> ();

		UpdateList (heroListOfCopy, HeroManager.GetInstance().CopyTeam, "Team.copy.");
		UpdateList (heroListOfArena, HeroManager.GetInstance().ArenaTeam, "Team.arena.");
		CheckTeamHeroTip (heroListOfCopy, "HeroWithCopy");
		CheckTeamHeroTip (heroListOfArena, "HeroWithArena");

		// The lists are created before this listener is added, so OnPlayerAttChanged always finds
		// them.
		PlayerManager.GetInstance().DataListeners.Add (OnPlayerAttChanged);
	}

	public override void StopListen()
	{
		PlayerManager.GetInstance().DataListeners.Remove (OnPlayerAttChanged);

		// remove tip listener
		if (heroListOfCopy != null) {
			for (int i = 0; i < heroListOfCopy.Count; i++) {
				TipView.TipManager.RemoveTipListener ("Hero." + heroListOfCopy [i], OnHeroTipChanged);
			}
		}
		if (heroListOfArena != null) {
			for (int i = 0; i < heroListOfArena.Count; i++) {
				TipView.TipManager.RemoveTipListener ("Hero." + heroListOfArena [i], OnHeroTipChanged);
			}
		}
	}
	#endregion


	void OnPlayerAttChanged(int attType, object val) {
		if (attType == (int)PlayerAttType.player_copy_check_hero_id){
			UpdateList (heroListOfCopy, HeroManager.GetInstance ().CopyTeam, "Team.copy.");
			CheckTeamHeroTip (heroListOfCopy, "HeroWithCopy");
		}
		else if (attType == (int)PlayerAttType.player_arena_check_hero_id) {
			UpdateList (heroListOfArena, HeroManager.GetInstance ().ArenaTeam, "Team.arena.");
			CheckTeamHeroTip (heroListOfArena, "HeroWithArena");
		}
	}

	/// <summary>
	/// Any member's tip change rechecks both teams, since one hero can be in both.
	/// </summary>
	void OnHeroTipChanged(string _name, bool _state) {
		// update all parents
		CheckTeamHeroTip (heroListOfCopy, "HeroWithCopy");
		CheckTeamHeroTip (heroListOfArena, "HeroWithArena");
	}
		

	#region private update function
	/// <summary>
	/// Syncs curList to destList and keeps the listeners and team tips matching it. With cur [1,2]
	/// and dest [2,5], hero 1 loses its listener and tip and is removed. Hero 5 gains a listener
	/// and a true tip, which leaves [2,5]. A null destList clears every entry.
	/// </summary>
	void UpdateList(List<int> curList, List<int>destList, string tipPrefix) {
		// remove obsolete items
		for (int i = curList.Count - 1; i >= 0; i--) {
			int heroId = curList [i];
			if (destList == null || !destList.Contains (heroId)) {
				TipView.TipManager.RemoveTipListener ("Hero." + heroId, OnHeroTipChanged);
				TipView.TipManager.SetTip (tipPrefix + heroId, false);
				curList.RemoveAt (i);
			}
		}

		// add new items
		if (destList != null) {
			for (int i = 0; i < destList.Count; i++) {
				int heroId = destList [i];
				if (!curList.Contains (heroId)) {
					TipView.TipManager.AddTipListener ("Hero." + heroId, OnHeroTipChanged);
					curList.Add (heroId);

					TipView.TipManager.SetTip (tipPrefix + heroId, true);
				}
			}
		}
	}

	/// <summary>
	/// Adds the parent tip at the first member that has a hero tip and returns. It removes the
	/// parent tip when no member has one or the list is null.
	/// </summary>
	void CheckTeamHeroTip(List<int> curList, string parentTipName) {
		// set about hero tip
		if (curList != null) {
			for (int i = 0; i < curList.Count; i++) {
				int heroId = curList [i];
				if (TipView.TipManager.HasTip ("Hero." + heroId)) {
					TipView.TipManager.AddTip (parentTipName);
					return;
				}
			}
		}
		TipView.TipManager.RemoveTip (parentTipName);
	}
	#endregion
}
