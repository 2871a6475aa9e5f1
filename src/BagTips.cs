/*
 * Keeps the bag's tip flags (high-quality equipment, marked items, useful items, composable items)
 * in step with the bag and the player level. Item count changes and level changes call Recheck,
 * which sets a dirty flag and starts one "CheckItems" ProcessMono if none is held. OnProcess takes
 * a snapshot of the bag's item ids on the next call after the flag is set, then handles one id per
 * call. Each handled id sets or clears its tips through TipView.TipManager. CheckCondition and
 * TouchThis read and clear those same tip names for the views.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using UnityEngine;

public class BagTips : TipView.TipCondition
{
	public enum TipType
	{
		none = 0,
		markItem = 1,
		newOringeEquip = 2,
		canCompose = 3,
		useful = 4,
		synthesis = 5,
	}

	private ProcessMono m_mProcess;

	/// <summary>
	/// Set by every Recheck and cleared by OnProcess when it takes a new snapshot, so a change that
	/// arrives mid-scan restarts the scan from the current bag contents.
	/// </summary>
	private bool m_Dirty = false;
	/// <summary>
	/// Ids still to check, consumed from the front, one per OnProcess call.
	/// </summary>
	private List<int> m_liCheckIDs = new List<int> ();
	// ids which are incBagData
	private HashSet<int> m_setIncIDs = new HashSet<int> ();

	#region Function(public)
	public BagTips(string tipName) : base(tipName) 
	{
	}
	#endregion

	#region Function(private)
	/// <summary>
	/// Only the first Recheck starts a process; later calls just mark the work dirty so the running
	/// process picks them up.
	/// </summary>
	private void Recheck()
	{
		m_Dirty = true;
		if (!m_mProcess) {
			m_mProcess = ProcessMono.StartProcess ("CheckItems", OnProcess, null, OnProcessEnd);
		}
	}
	#endregion

	#region Function(public)

	public override void StartListen()
	{
		// The listeners must be removed again in StopListen, which uses the same method
		// references.
		BagData.Instance.ItemCountListeners.Add (OnItemCountChanged);
		PlayerManager.GetInstance ().DataListeners.Add (OnPlayerDataChanged);

		// Runs the star map check and schedules a full bag scan once at start, before any change
		// events arrive.
		HeroToolkit.CheckAllHerosStarMapActive ();
		Recheck ();
	}
	public override void StopListen()
	{
		BagData.Instance.ItemCountListeners.Remove (OnItemCountChanged);
		PlayerManager.GetInstance().DataListeners.Remove (OnPlayerDataChanged);

		if (m_mProcess) {
			m_mProcess.StopProcess ();
		}
	}

	void	OnItemCountChanged (int itemId, int before)
	{
		BagData.Item item = BagData.Instance.AnyItem (itemId);
		// An equipment item with Config.Quality 4 and Count 1 turns "Bag.Red.Equip.<id>" on; the
		// tip goes off when the count drops to 0 or the item is gone.
		TipView.TipManager.SetTip ("Bag.Red.Equip." + itemId,
			item != null && item.Count > 0 && item.IsEquipment && item.Config.Quality >= 4
		);

		// check star map
		List<int> starMapItems = new List<int>(StarMapManager.StarMapItems);
		// Only ids in StarMapManager.StarMapItems re-run the star map check for all heroes; every
		// count change still schedules a full bag scan.
		if (starMapItems.Contains(itemId)) {
			HeroToolkit.CheckAllHerosStarMapActive();
		}
		Recheck ();
	}

	void OnPlayerDataChanged(int attType, object val = null)
	{
		// Other player attributes are ignored; only a level change can affect the star map and
		// item checks.
		if (attType == (int)PlayerAttType.player_level) {
			HeroToolkit.CheckAllHerosStarMapActive ();
			Recheck ();
		}
	}

	public override bool CheckCondition(int key)
	{
		return TipView.TipManager.HasTip("Bag.Red.Compose." + key);
	}

	public override bool CheckCondition(int type, int id)
	{
		switch((TipType)type) {
		case TipType.markItem:
			return TipView.TipManager.HasTip("Bag.MarkItem." + id);

		case TipType.newOringeEquip:
			return TipView.TipManager.HasTip("Bag.Red.Equip." + id);

		case TipType.canCompose:
			return TipView.TipManager.HasTip("Bag.Red.Compose." + id);

		case TipType.useful:
			return TipView.TipManager.HasTip("Bag.Red.Useful." + id);

		case TipType.synthesis:
			return TipView.TipManager.HasTip("Bag.Forge.Synthesis._" + id);

		default:
			return false;
		}
	}
		
	/// <summary>
	/// Only newOringeEquip tips are cleared on touch; the other types stay until the next scan
	/// changes them.
	/// </summary>
	public override void TouchThis(int type, int id)
	{
		switch((TipType)type) {
		case TipType.newOringeEquip:
			TipView.TipManager.RemoveTip("Bag.Red.Equip." + id);
			break;

		}
	}

	/// <summary>
	/// Drops any half-finished scan so a later process starts from empty lists.
	/// </summary>
	void OnProcessEnd(ProcessMono process)
	{
		m_liCheckIDs.Clear ();
		m_setIncIDs.Clear ();
	}

	/// <summary>
	/// The first call after a Recheck only takes the snapshot and returns true. Each later call
	/// handles one id: it sets the "useful", "mark" and compose tips from the item's config and
	/// count. The return is true only while ids remain or a new Recheck is pending, and only while
	/// UIStat.HasAnyFlags(0b10) holds.
	/// </summary>
	bool OnProcess(ProcessMono process)
	{
		if (m_Dirty){
			m_liCheckIDs.Clear ();
			m_setIncIDs.Clear ();

			// 只检查BagData里面有的物品
			m_liCheckIDs.AddRange(BagData.Instance.Items.Keys);
			m_Dirty = false;

			return true;
		}

		if (m_liCheckIDs.Count == 0) {
			// An empty queue returns the dirty flag, so a Recheck that arrives after the last id
			// still gets a new snapshot.
			return m_Dirty;
		}

		int itemId = m_liCheckIDs [0];
		m_liCheckIDs.RemoveAt (0);

		bool moreNextFrame = m_liCheckIDs.Count > 0;

		// Ids already handled in this scan are skipped.
		if (!m_setIncIDs.Add (itemId)) {
			return (moreNextFrame || m_Dirty) && UIStat.HasAnyFlags(0b10);
		}

		BagData.Item item = BagData.Instance.AnyItem (itemId);
		if (item == null) { 
			item = new BagData.Item (itemId);
			item.Count = 0;

			if(item.Config == null) {
				item = null;
				return (moreNextFrame || m_Dirty) && UIStat.HasAnyFlags(0b10);
			}
		}

		// index 0
		switch(item.Config.Types[0]) {
		// Config type codes 1, 3, 4, 5 and 6 in Types[0] mark the item as useful whenever at least
		// one is held.
		case 1:
		case 3:
		case 4:
		case 5:
		case 6:
			TipView.TipManager.SetTip ("Bag.Red.Useful." + item.Config.Id, item.Count > 0 );	
			break;
		default:
			break;
		}

		// has mark
		if(item.Config.Mark != 0) {
			TipView.TipManager.SetTip ("Bag.MarkItem." + item.Config.Id, item.Count > 0);
		}

		if (item.IsComposable) {
			BagData.Item[] materialList;
			int completeNum;
			BagData.Item[] consumeList;

			Compose compose = TableManager.GetInstance().GetData<Compose>(item.Config.ComposeIds[0]);
			// Composing needs both a successful material check and a successful cost check;
			// GetComposeCost also overwrites completeNum.
			bool canCompose = HeroToolkit.CheckCompose (compose, out materialList, out completeNum);
			if (canCompose) {
				canCompose = HeroToolkit.GetComposeCost (materialList, completeNum, out consumeList, out completeNum);
			}

			// 可进升装备的火焰不红
			bool enableEvolute = false;
			// For a ComposeType 1 recipe with an unlocked hero, a possible compose lights
			// "Hero.<id>.Evolution" and turns off the hero's Compose tip and both bag compose
			// tips; with no unlocked hero it lights the Compose tips instead.
			if (compose != null && compose.ComposeType == 1) {
				ActorData actor = HeroManager.GetInstance().GetUnlockedActor(compose.HeroId);
				enableEvolute = actor != null;
				TipView.TipManager.SetTip (string.Format("Hero.{0}.Evolution", compose.HeroId), canCompose && enableEvolute);
				TipView.TipManager.SetTip (string.Format("Hero.{0}.Compose", compose.HeroId), canCompose && !enableEvolute);
			}

			TipView.TipManager.SetTip ("Bag.Red.Compose." + item.Config.Id, canCompose && !enableEvolute);
			TipView.TipManager.SetTip ("Bag.Forge.Compose." + item.Config.Id, canCompose && !enableEvolute);
		}
		
		return (moreNextFrame || m_Dirty) && UIStat.HasAnyFlags(0b10);
	}

	#endregion
}
