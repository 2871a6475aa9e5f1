/*
 * Keeps each hero's tips current by queuing hero ids and checking one hero per ProcessMono step.
 * Level, transfer, skill, citta, equipment plan and suggested equipment are each checked for that
 * hero. Bag item add/remove events, equipment changes and any change to a "Bag.Red.Compose." or
 * "Bag.Forge.Synthesis._" tip refill the queue with every hero. Other hero events either queue
 * only that hero while a process is held, or run the matching checks at once. TouchThis clears a
 * hero's "new" tip.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

public class HeroTips : TipView.TipCondition
{
	public enum TipType
	{
		none				=	0,
		newHero				= 	6,		// 新武将
	}
	/// <summary>
	/// Started lazily by whichever handler first fills the queue; later handlers reuse it while it
	/// is held.
	/// </summary>
	ProcessMono m_mProcess;

	/// <summary>
	/// A LinkedList so an equipment change can put the changed hero at the front with AddFirst.
	/// </summary>
	LinkedList<int>           m_liCheckIDs = new LinkedList<int>();
	#region Function(public)
	public HeroTips(string tipName) :  base(tipName){

	}

	/// <summary>
	/// Lets other code trigger a full hero recheck through the condition registered under
	/// "HeroTips"; nothing happens if that condition is missing or of another type.
	/// </summary>
	public static void OnIncEquipment(BagData.Item equip)
	{
		HeroTips tips = TipView.TipManager.GetTipCondition("HeroTips") as HeroTips;
		if (tips != null) {
			tips.OnEquipCountChanged (equip);
		}
	}

	#endregion 

	#region Function(public)
	// implements of BaseTipCondition
	public override void StartListen()
	{
		HeroManager.GetInstance().HeroListeners.Add(OnHeroEvent);
		BagData.Instance.ItemAddListeners.Add(OnEquipCountChanged);
		BagData.Instance.ItemRemoveListeners.Add(OnEquipCountChanged);	

		// Receives every tip change, unfiltered; OnTipStateChanged filters by name.
		TipView.TipManager.AddUnnamedTipListener (OnTipStateChanged);

		m_liCheckIDs.Clear();
		// 用HashSet保证更新列表和装备icon唯一
		HashSet<int> curHeros = new HashSet<int> (HeroManager.GetInstance().allHeroes.Keys);
		foreach(int id in curHeros) {
			m_liCheckIDs.AddLast(id);
		}

		if (!m_mProcess) {
			m_mProcess = ProcessMono.StartProcess ("HeroProcess", OnProcess, null, null);
		}
	}

	public override void StopListen()
	{
		HeroManager.GetInstance().HeroListeners.Remove(OnHeroEvent);
		BagData.Instance.ItemAddListeners.Remove(OnEquipCountChanged);
		BagData.Instance.ItemRemoveListeners.Remove(OnEquipCountChanged);	
	}

	void OnHeroEvent(ActorData hero, HeroDataType dataType)
	{
		if (hero == null)
			return;

		// While a process is held, every event but equip just queues the hero once, since
		// OnProcess will run the full set of checks for it. The switch below runs only without a
		// process, or for equip.
		if (m_mProcess && dataType != HeroDataType.equip) {
			if (!m_liCheckIDs.Contains (hero.Id))
				m_liCheckIDs.AddLast (hero.Id);
			return;
		}

		switch (dataType)
		{
		// hero

		case HeroDataType.exp:
			HeroToolkit.CheckHeroLevelUp (hero);
			break;

		case HeroDataType.new_join:
			// A hero that has joined replaces its compose tip with a "Hero.New.<id>" tip, which
			// TouchThis removes when the player views it.
			TipView.TipManager.RemoveTip("Hero." + hero.Id + ".Compose");
			TipView.TipManager.AddTip("Hero.New."+ hero.Id);
			break;

		case HeroDataType.quality:
			HeroToolkit.CheckHeroEvolution(hero);
			break;

		case HeroDataType.lv_hero:
			HeroToolkit.CheckHeroLevelUp (hero);
			HeroToolkit.CheckHeroTransable (hero);
			HeroToolkit.CheckHeroStarMapActive (hero);
			break;

		case HeroDataType.skillPoint:
			HeroToolkit.CheckHeroSkillup (hero);
			break;

		case HeroDataType.lv_skill:
			HeroToolkit.CheckHeroTransable (hero);
			HeroToolkit.CheckHeroSkillup (hero);
			break;

		case HeroDataType.equip:
			// Rebuilds the queue with the changed hero first. With heroes 3, 7 and 9 and an equip
			// change on 7, hero 7 is checked on the next step and 3 and 9 follow.
			m_liCheckIDs.Clear();
			// 用HashSet保证更新列表和装备icon唯一
			HashSet<int> curHeros = new HashSet<int> (HeroManager.GetInstance().allHeroes.Keys);
			foreach(int id in curHeros) {
				if (id == hero.Id) {
					m_liCheckIDs.AddFirst (id);
				}
				else {
					m_liCheckIDs.AddLast(id);
				}
			}
			if (!m_mProcess) {
				m_mProcess = ProcessMono.StartProcess ("HeroProcess", OnProcess, null, null);
			}
			break;

		case HeroDataType.citta_upLevel:
			HeroToolkit.CheckCittaCanUPOrCompose (hero);
			break;

		case HeroDataType.citta_compose:
			HeroToolkit.CheckCittaCanUPOrCompose (hero);
			break;

		case HeroDataType.citta_upGrade:
			HeroToolkit.CheckCittaCanUPOrCompose (hero);
			break;
		}
	}

	void OnTipStateChanged(string name, bool state) {
		// Only these two prefixes matter because CheckEquipPlan reads exactly those tips; other
		// tip changes would requeue all heroes for nothing.
		if (!name.StartsWith ("Bag.Red.Compose.") && !name.StartsWith("Bag.Forge.Synthesis._"))
			return;

		m_liCheckIDs.Clear();
		// 用HashSet保证更新列表和装备icon唯一
		HashSet<int> curHeros = new HashSet<int> (HeroManager.GetInstance().allHeroes.Keys);
		foreach(int id in curHeros) {
			m_liCheckIDs.AddLast(id);
		}
		if (!m_mProcess) {
			m_mProcess = ProcessMono.StartProcess ("HeroProcess", OnProcess, null, null);
		}
	}


	/// <summary>
	/// Add and remove events both land here, so any item change rechecks every hero.
	/// </summary>
	void OnEquipCountChanged (BagData.Item item)
	{
		m_liCheckIDs.Clear();
		// 用HashSet保证更新列表和装备icon唯一
		HashSet<int> curHeros = new HashSet<int> (HeroManager.GetInstance().allHeroes.Keys);
		foreach(int id in curHeros) {
			m_liCheckIDs.AddLast(id);
		}

		if (!m_mProcess) {
			m_mProcess = ProcessMono.StartProcess ("HeroProcess", OnProcess, null, null);
		}
	}

	public override void TouchThis(int type, int id)
	{
		TipType localType = (TipType)type;
		switch (localType)	{
		case TipType.newHero:
			TipView.TipManager.RemoveTip("Hero.New."+id);
			break;
		}
	}

	/// <summary>
	/// Pops the front hero and runs the checks on GetUnlockedActor's result. It returns true only
	/// while ids remain and UIStat.HasAnyFlags(0b10) holds, and false at once on an empty queue.
	/// </summary>
	bool OnProcess(ProcessMono process)
	{
		if (m_liCheckIDs.Count == 0) {
			return false;
		}

		int heroId = m_liCheckIDs.First.Value;
		m_liCheckIDs.RemoveFirst ();

		// hero's tips:
		ActorData item = HeroManager.GetInstance().GetUnlockedActor (heroId);
		HeroToolkit.CheckHeroLevelUp(item);
		HeroToolkit.CheckHeroTransable (item);
		HeroToolkit.CheckHeroSkillup (item);
		HeroToolkit.CheckCittaCanUPOrCompose (item);
		CheckEquipPlan(item);

		BagData.Item[] suggests;
		// Only the call's effect is needed here; the suggested list itself is discarded.
		HeroToolkit.CheckSuggestEquipments (item, null, out suggests);

		return m_liCheckIDs.Count > 0 && UIStat.HasAnyFlags(0b10);
	}

	/// <summary>
	/// For each of the four EquipPlan slots, looks for any "eid" item id with a
	/// "Bag.Forge.Synthesis._&lt;id&gt;" tip and any with a "Bag.Red.Compose.&lt;id&gt;" tip. It
	/// writes "Hero.&lt;heroId&gt;.EquipPlan.&lt;slot&gt;.Synthesis" and ".Compose", with slot 0 to
	/// 3. Heroes with no EquipPlan row are left untouched.
	/// </summary>
	void CheckEquipPlan(ActorData hero) {
		EquipPlan data=TableManager.GetInstance().GetData<EquipPlan>(hero.Id);
		if (data == null) {
			return;
		}

		Newtonsoft.Json.Linq.JArray[] equipTypes = new Newtonsoft.Json.Linq.JArray[] { data.EquipType1, data.EquipType2, data.EquipType3, data.EquipType4 };

		for (int i = 0; i < equipTypes.Length; i++) {
			bool allowSynthesis = false;
			bool allowCompose = false;
			var equipTypeData = equipTypes[i];

			for (int j = 0; j < equipTypeData.Count; j++) {
				var choiceData = equipTypeData [j];
				int[] itemIds;

				Strings.ParseArray (choiceData.Value<string>("eid"), out itemIds);

				if (itemIds != null) {
					for (int k = 0; k < itemIds.Length; k++) {
						// Once a flag is true it is not re-tested, and both loops stop as soon as
						// both flags are found for the slot.
						if (!allowSynthesis) {
							allowSynthesis = TipView.TipManager.HasTip ("Bag.Forge.Synthesis._" + itemIds [k]);
						}
						if (!allowCompose) {
							allowCompose = TipView.TipManager.HasTip ("Bag.Red.Compose." + itemIds [k]);
						}

						if (allowSynthesis && allowCompose)
							break;
					}


				}

				if (allowSynthesis && allowCompose)
					break;
			}

			TipView.TipManager.SetTip (string.Format("Hero.{0}.EquipPlan.{1}.Synthesis", hero.Id, i), allowSynthesis);
			TipView.TipManager.SetTip (string.Format("Hero.{0}.EquipPlan.{1}.Compose", hero.Id, i), allowCompose);
		}
	}
	#endregion
}
