/*
 * Shows a read-only summary of one arena lineup: up to four heroes, their equipment, a power
 * figure, a player name and a dan icon. Start reads an int from UIStat under KeyCheckHeroType and
 * picks one of two data sources. For ArenaWindow it reads a stored lineup and ranker from UIStat;
 * for ArenaSummary it reads ArenaProcessManager's process info. Both paths fill the same heroes
 * list, and a shared loop then draws each hero slot and hides the unused equipment boxes and hero
 * slots. OnClick leaves the window and records in a static flag whether the previous window was
 * the arena window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class ArenaCheckHeroWindow : WindowActor 
{
	/// <summary>
	/// UIStat keys the opener must set before Start runs; the ArenaWindow path reads all three, the
	/// summary path only the check type.
	/// </summary>
	public const string KeyHeroLineUp = "ArenaCheckHeroWindow.HeroLineUp";
	public const string KeyCheckHeroType = "ArenaCheckHeroWindow.CheckHeroType";
	public const string KeyRankInfo = "ArenaCheckHeroWindow.RankInfo";
	public UISprite[] levelBoxSprites;
	public UISprite[] jobIconSprites;
	public UILabel[] heroNameLabels;
	public UILabel[] heroExtraLabels;
	public UISprite[] equipBoxSprites1;
	public UISprite[] equipBoxSprites2;
	public UISprite[] equipBoxSprites3;
	public UISprite[] equipBoxSprites4;
	public UISprite[] equipIconSprites1;
	public UISprite[] equipIconSprites2;
	public UISprite[] equipIconSprites3;
	public UISprite[] equipIconSprites4;
	public UILabel playerNameLabel;
	public UILabel powerLabel;
	public UILabel descriptionLabel;
	public UISprite danIconSprite;
	public Transform[] heroSlots;
	private IList<EquipmentInfo> equipments;
	/// <summary>
	/// Static so it can be read after this window has closed; OnClick sets it.
	/// </summary>
	public static bool backToArenaWindow;
	public UILabel titleLabel;
	private HeroLineup lineup;
	private CheckHeroType checkType;

	/// <summary>
	/// Indexed first by hero slot and then by equipment position, so only the first four hero slots
	/// have equipment sprites to fill.
	/// </summary>
	public UISprite[][] equipBoxGroups = new UISprite[4][];
	public UISprite[][] equipIconGroups = new UISprite[4][];

	private List<ActorData> heroes = new List<ActorData>();
	/// <summary>
	/// Summary path only: hero id mapped to that hero's comma-separated equipment id string; a
	/// repeated hero id keeps the last string.
	/// </summary>
	private Dictionary<int, string> heroEquipments = new Dictionary<int, string>();
	public static string WindowId = "ArenaCheckHeroWindow";
	public static string gsWindow { get { return WindowId; } }
	public override string WindowName { get { return WindowId; } }

	protected override void Start()
	{
		base.Start();
		heroEquipments.Clear();
		heroes.Clear();
		equipBoxGroups[0] = equipBoxSprites1;
		equipBoxGroups[1] = equipBoxSprites2;
		equipBoxGroups[2] = equipBoxSprites3;
		equipBoxGroups[3] = equipBoxSprites4;
		equipIconGroups[0] = equipIconSprites1;
		equipIconGroups[1] = equipIconSprites2;
		equipIconGroups[2] = equipIconSprites3;
		equipIconGroups[3] = equipIconSprites4;

		int maxPower = 0;
		List<ChsHeroInfo> sortedHeroes = null;
		ArenaCfg danCfg = null;
		// The stored int is cast straight to the enum; a value other than 1 or 2 matches neither
		// branch, leaving no heroes, power 0 and a null dan config.
		checkType = (CheckHeroType)UIStat.instance.GetValue<int>(KeyCheckHeroType);
		if (checkType == CheckHeroType.ArenaWindow)
		{
			{
				titleLabel.text = Strings.LookUpDictionary(240583);
				lineup = UIStat.instance.GetValue<HeroLineup>(KeyHeroLineUp);
				// heroCount, not heroLst's length, sets how many entries are read.
				for (int i = 0; i < lineup.heroCount; i++)
				{
					var element = lineup.heroLst[i];
					ActorData hero = new ActorData(element.heroId, element.level, element.fashionId);
					hero.slotStyle = element.stareLv;
					heroes.Add(hero);
				}
				var data = UIStat.instance.GetValue<RankManager.Ranker>(KeyRankInfo);
				// The power label for this path shows the ranker's rank field.
				maxPower = data.rank;
				playerNameLabel.text = data.displayName;
				equipments = lineup.equipLst;
				danCfg = data.difficulty;
			}
		}
		else if (checkType == CheckHeroType.ArenaSummary)
		{
			// Summary power starts from the player's max HP rounded up, e.g. 1234.2 gives 1235;
			// hero bonuses are added in the slot loop.
			maxPower += Mathf.CeilToInt(ArenaProcessManager.instance.processInfo.playerInfo.actorData.attribute.maxHP);
			titleLabel.text = Strings.LookUpDictionary(240584);
			sortedHeroes = ArenaProcessManager.instance.processInfo.GetSortedArray();
			foreach (ChsHeroInfo hero in sortedHeroes)
			{
				ActorData data = new ActorData(hero.heroId, hero.level, hero.fashionId);
				heroes.Add(data);
				heroEquipments[hero.heroId] = hero.equipLst;
			}
			playerNameLabel.text = ArenaProcessManager.instance.processInfo.scoreDescription;
			var opponentInfo = ArenaProcessManager.instance.processInfo.opponentInfo;
			if (ArenaSummaryWindow.curArena == ArenaType.GODSWARS)
			{
				// Plain assignment: in GODSWARS the opponent's score replaces the HP-based value,
				// and the slot loop adds no bonuses.
				maxPower = opponentInfo.score;
			}
			danCfg = TableManager.GetInstance().GetData<ArenaCfg>(opponentInfo.rank);
		}

		for (int i = 0; i < heroes.Count; i++)
		{
			int fetterCount = 0;
			ActorData data = heroes[i];
			GHelper.setSprite(levelBoxSprites[i], Formatter.ReflectLevelBoxSpr(data.slotStars, true));
			GHelper.setSprite(jobIconSprites[i], data.jobInfo.jobIcon);
			heroNameLabels[i].text = data.Name;
			var posEquip = new BagData.Item[3];
			if (checkType == CheckHeroType.ArenaWindow)
			{
				for (int j = 0; j < equipments.Count; j++)
				{
					var element = equipments[j];
					// Equipment is matched to a hero by producingPosition equal to its heroId;
					// list order decides which box each piece takes.
					if (element.producingPosition == data.heroId)
					{
						var equip = BagData.Item.NewObject(element);
						GHelper.setSprite(equipBoxGroups[i][fetterCount], Formatter.ReflectItemBoxSpr(equip));
						// The position passed is 1-based.
						HeroListItem.SetEquipment(equipIconGroups[i][fetterCount], equip, fetterCount + 1);
						posEquip[fetterCount] = equip;
						fetterCount++;
					}
				}
			}
			else
			{
				// Every summary hero was added to heroEquipments above, so this lookup finds a
				// string.
				string equipArr = heroEquipments[data.heroId];
				// E.g. "101,0,305" gives two items, since zero ids are skipped; an empty or
				// non-numeric piece makes Convert.ToInt32 throw.
				var arrStr = equipArr.Split(',');
				foreach (var element in arrStr)
				{
					int mrId = Convert.ToInt32(element);
					if (mrId == 0)
					{
						continue;
					}
					var equip = new BagData.Item(mrId);
					if (equip == null)
					{
						continue;
					}
					GHelper.setSprite(equipBoxGroups[i][fetterCount], Formatter.ReflectItemBoxSpr(equip));
					HeroListItem.SetEquipment(equipIconGroups[i][fetterCount], equip, fetterCount + 1);
					fetterCount++;
				}
			}
			// 对於没数据的
			int waistCount = 0;
			// Hides boxes from the first unused position up to the length of the first group, on
			// the basis that all four groups are that long.
			for (; fetterCount < equipBoxSprites1.Length; fetterCount++)
			{
				posEquip[fetterCount] = null;
				equipIconGroups[i][fetterCount].gameObject.SetActive(false);
				equipBoxGroups[i][fetterCount].gameObject.SetActive(false);
			}
			if (checkType == CheckHeroType.ArenaSummary && ArenaSummaryWindow.curArena != ArenaType.GODSWARS)
			{
				// sortedHeroes[i] is the hero that produced heroes[i], because both were filled in
				// the same order.
				waistCount = sortedHeroes[i].defenseAttrAdd;
				maxPower += waistCount;
			}
			heroExtraLabels[i].gameObject.SetActive(false);
		}

		// Slots past the hero count are hidden; levelBoxSprites.Length sets the number of slots.
		for (int i = heroes.Count; i < levelBoxSprites.Length; i++)
		{
			heroSlots[i].gameObject.SetActive(false);
		}

		powerLabel.text = maxPower.ToString();
		GHelper.setSprite(danIconSprite, Formatter.ReflectArenaDanIconSpr(danCfg));
		descriptionLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240152));
	}

	protected override void Update() {
	}

	private void OnClick()
	{
		// 退回到排行窗口
		var name = WindowStack.instance.LatestWinName(1);
		// Looks one entry back in the window stack; the flag is true only when that entry is the
		// arena window.
		backToArenaWindow = name != null && name.Equals(ArenaWindow.WindowId);
		WindowStack.instance.JumpToWindow(null, JumpType.forback, this, null);
	}

	/// <summary>
	/// Values match the int the opener stores under KeyCheckHeroType.
	/// </summary>
	public enum CheckHeroType
	{
		ArenaWindow = 1,
		ArenaSummary = 2,
	}
}
