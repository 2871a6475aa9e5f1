/*
 * Sets up a story fight played locally. While this object exists, GConfig.is_local_story_fb is
 * true, and SetMonsterInfo fills the shared FBData with the dungeon id, the level and one monster
 * group per listed group id.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix.AuxTool;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
public class StoryBattleSelector : MannualBattleSelector
{
	public List<int> m_monster_group_id_list = new List<int>();

	// The fight this object sets up is played here, with no copy on the server: while it stands, the
	// fight's end goes back to the start (NormalBattleCtrl.OnSitcomComplete, GGameLogic.exitStartScene).
	protected override void Awake()
	{
		GConfig.is_local_story_fb = true;
		base.Awake();
	}

	void OnDestroy()
	{
		GConfig.is_local_story_fb = false;
	}

	/// <summary>
	/// Only waves before the first zero in m_copy.Wave count, and group ids past that count are
	/// ignored. Zero monster ids are skipped, and monsters of type 3 with a trigger type each get
	/// 40 random drop items.
	/// </summary>
	protected override void SetMonsterInfo()
	{
		FBData fb_data = DataManager.Instance.m_fb_data;
		fb_data.m_fb_id = _select_dungeon_id;
		fb_data.m_level = _monster_level;

		int length = 0;
		for (length = 0; length < fb_data.m_copy.Wave.Length; ++length)
		{
			if (fb_data.m_copy.Wave[length] == 0)
				break;
		}

		for (int j = 0; j < m_monster_group_id_list.Count && j < length; ++j)
		{
			CopyMonsterGroup copyMonsterGroup = new CopyMonsterGroup();
			int monsterID = m_monster_group_id_list[j];
			MonsterGroup monsterGroup = TableManager.GetInstance().GetDataByKey(typeof(MonsterGroup), monsterID) as MonsterGroup;
			for (int i = 0; i < monsterGroup.m_monster.Length; ++i)
			{
				if (monsterGroup.m_monster[i] == 0)
					continue;

				CopyMonsterInfo monsterInfo = new CopyMonsterInfo();
				int monsterInfoID = monsterGroup.m_monster[i];
				monsterInfo.SetMonsterID(monsterInfoID);

				Monster activityMonster = TableManager.GetInstance().GetDataByKey(typeof(Monster), monsterInfoID) as Monster;
				if (activityMonster.m_type == 3 && activityMonster.m_trigger_type > 0)
				{
					for (int x = 0; x < 40; x++)
					{
						ItemInfo itemInfo = DropManager.drop.RandomDropItem(activityMonster.m_trigger_type);
						monsterInfo.AddActivityItemList(itemInfo);
					}
				}

				copyMonsterGroup.AddMonsterList(monsterInfo);
			}

			copyMonsterGroup.SetMonsterAI(monsterGroup.m_ai);

			fb_data.m_monster_set.Add(copyMonsterGroup);
		}
	}

}
