/// <summary>
/// Keeps one shared roster of battle actors: a monster list for each wave, the heroes, a boss and
/// the monster the heroes target. SpawnObject builds the scene side, a single common root object
/// with one child per wave. InitMonsterGroupList builds the data side, one empty list per wave.
/// CreateMonsterDummy needs both to have been sized past the wave it is given, because it parents
/// the new object under monsterRoots[wave] and adds the monster to monsterGroupList[wave].
/// ClearMonsterGroupList also replaces heroGroupList with an empty list, and GetActiveSkills reads
/// the heroes to collect the skills they can currently build.
/// </summary>
public class MonsterManager
{
	/// <summary>
	/// One scene object per wave, indexed by wave number and set by SpawnObject; every monster
	/// object of that wave is parented under it.
	/// </summary>
	public UnityEngine.GameObject[] monsterRoots;

	/// <summary>
	/// Indexed by wave and sized by InitMonsterGroupList; it is null before that call and again
	/// after ClearMonsterGroupList.
	/// </summary>
	public System.Collections.Generic.List<ActorDummy>[] monsterGroupList;

	public System.Collections.Generic.List<ActorDummy> heroGroupList = new System.Collections.Generic.List<ActorDummy>();

	public ActorDummy boss;

	/// <summary>The living monsters of the wave being fought (one of monsterGroupList).</summary>
	public System.Collections.Generic.List<ActorDummy> m_MonsterList = new System.Collections.Generic.List<ActorDummy>();

	/// <summary>The monster the player picked as the heroes' target, if any.</summary>
	public ActorDummy mChooseMonster;

	// The same members under the names other callers use.
	public ActorDummy mu_boss { get { return boss; } set { boss = value; } }
	public UnityEngine.GameObject[] m_MonsterRoot { get { return monsterRoots; } }
	public System.Collections.Generic.List<ActorDummy>[] m_MonsterGroupList { get { return monsterGroupList; } }
	public System.Collections.Generic.List<ActorDummy> Monsters { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> MonsterList { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> ActorListEnemyItem { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> mu_monsterTestList { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> m_lstMonster { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> mlstMonster { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> mMonsterList { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> dummies { get { return m_MonsterList; } }
	public System.Collections.Generic.List<ActorDummy> mList { get { return m_MonsterList; } }

	private static MonsterManager _instance;

	private UnityEngine.GameObject monsterCommonRoot;

	/// <summary>
	/// Creates the instance on first call and returns that same instance afterwards; nothing in
	/// this class resets it.
	/// </summary>
	public static MonsterManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new MonsterManager();
		}
		return _instance;
	}

	public void SpawnObject(int waveAmount)
	{
		// Destroying any earlier root first means a repeat call replaces the whole hierarchy, with
		// every monster object under it, rather than leaving a second root in the scene.
		monsterCommonRoot = UnityEngine.GameObject.Find("_Monster - Ref");
		if (null != this.monsterCommonRoot)
		{
			UnityEngine.Object.DestroyImmediate(monsterCommonRoot);
		}
		monsterCommonRoot = new UnityEngine.GameObject("_Monster - Ref");
		// For example, waveAmount 3 gives children "Round 0", "Round 1" and "Round 2".
		monsterRoots = new UnityEngine.GameObject[waveAmount];
		for (int i = 0; i < waveAmount; i++)
		{
			monsterRoots[i] = new UnityEngine.GameObject("Round " + i);
			monsterRoots[i].transform.parent = monsterCommonRoot.transform;
		}
	}

	public void InitMonsterGroupList(int waveAmount)
	{
		// Clearing first drops the lists of an earlier battle, and heroGroupList with them, so
		// heroes must be added after this call.
		ClearMonsterGroupList();
		monsterGroupList = new System.Collections.Generic.List<ActorDummy>[waveAmount];
		for (int i = 0; i < waveAmount; i++)
		{
			monsterGroupList[i] = new System.Collections.Generic.List<ActorDummy>();
		}
	}

	public void ClearMonsterGroupList()
	{
		if (null == monsterGroupList)
		{
			return;
		}
		for (int i = 0; i < monsterGroupList.Length; i++)
		{
			monsterGroupList[i].Clear();
			monsterGroupList[i] = null;
		}
		monsterGroupList = null;
		heroGroupList = new System.Collections.Generic.List<ActorDummy>();
	}

	public void ClearBuffs()
	{
		// Only hero buffs are cleared here; heroes whose buffs list is null are skipped.
		for (int i = 0; i < this.heroGroupList.Count; i++)
		{
			if (null != this.heroGroupList[i].buffs)
			{
				this.heroGroupList[i].buffs.Clear();
			}
		}
	}

	public MonsterDummy CreateMonsterDummy(int wave, int index, int heroLv, ElviTix.TableUtility.Monster tableData)
	{
		// A wave at or past the sized count returns null without creating any object, so callers
		// must check the result.
		if (wave >= monsterGroupList.Length)
		{
			return null;
		}
		UnityEngine.GameObject gameObject = new UnityEngine.GameObject("#" + index);
		UnityEngine.Transform transform = gameObject.transform;
		transform.parent = monsterRoots[wave].transform;
		MonsterDummy monsterDummy = gameObject.gameObject.AddComponent<MonsterDummy>();
		if (null != monsterDummy)
		{
			monsterDummy.InitActorData(index, heroLv, tableData.Level);
			monsterDummy.attribute.AddType(ActorType.Enemy);
			monsterDummy.attribute.UpdateFightAttribute(null);
			monsterDummy.attribute.ResetMinDefend();
			monsterDummy.tableData = tableData;
			// The monster enters its wave list only after its attributes and table data are set,
			// so readers of the list see it fully initialised.
			monsterGroupList[wave].Add(monsterDummy);
		}
		return monsterDummy;
	}

	/// <summary>
	/// Each hero adds up to two skills: the normal skill always at level 1 and the rare skill at
	/// the hero's curSkillLv. For example, a hero with both flags and curSkillLv 3 adds
	/// skillLvList[1][normal] and skillLvList[3][rare], and a hero with neither flag adds nothing.
	/// </summary>
	public System.Collections.Generic.List<SkillInfo> GetActiveSkills()
	{
		System.Collections.Generic.List<SkillInfo> list = new System.Collections.Generic.List<SkillInfo>();
		ActorDummy actorDummy = null;
		for (int i = 0; i < heroGroupList.Count; i++)
		{
			actorDummy = heroGroupList[i];
			if (actorDummy.isCanBuildNormal)
			{
				SkillInfo item = actorDummy.attribute.skillLvList[1][SkillManager.playerNormalSkillID];
				list.Add(item);
			}
			if (actorDummy.isCanBuildRare)
			{
				SkillInfo item2 = actorDummy.attribute.skillLvList[actorDummy.curSkillLv][SkillManager.playerRareSkillID];
				list.Add(item2);
			}
		}
		return list;
	}
}
