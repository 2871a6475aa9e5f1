/*
 * Lazily created singleton holding the player's unlocked heroes keyed by actor ID, the lineup ID
 * lists, the battle's spawned hero components, and a gate's temporary support heroes and artifact.
 * Many properties return the same few collections under other names, so a change made through one
 * alias shows through all the others. SpawnObject must run before CreateHeroDummy, which parents
 * each hero under the root that SpawnObject makes. Fight lookups go through GetFightHero, which
 * prefers a loaded support hero over an owned one. GetSupportHero rebuilds the support set from
 * tables on each call, and ReleaseSupportHero empties it. NotifyHeroChanged calls the registered
 * listeners, but only for heroes in the roster.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;

public class HeroManager
{
    public delegate void HeroChangeNotify(ActorData hero, HeroDataType reason);

    /// <summary>
    /// Lazily set by GetInstance and dropped by Destory; while it is null, NotifyHeroChanged
    /// returns without calling anyone.
    /// </summary>
    private static HeroManager instance = null;
    private GameObject m_heroRoot;
    /// <summary>
    /// The battle hero currently picked, also read and written through mChooseHeroActor and
    /// SelectedHero.
    /// </summary>
    public ActorDummy m_curHero;
    /// <summary>
    /// Null whenever no support set is loaded, so every reader checks for null; GetSupportHero
    /// replaces it with a new dictionary and ReleaseSupportHero nulls it.
    /// </summary>
    private Dictionary<int, ActorData> m_supportHeros;
    /// <summary>
    /// Set by GetSupportHero only while adding heroes, so it stays false when the support row
    /// yields none.
    /// </summary>
    private bool m_supportActive;
    private Artifact m_supportArtifact;
    /// <summary>
    /// IDs picked for the next fight; CountChoseHero and CanSelectHero read them, and the bag
    /// setter may swap in another list object.
    /// </summary>
    public List<int> m_chooseHeroIds = new List<int>();
    public List<int> m_lastChooseHeroIds = new List<int>();
    public List<int> m_arenaHeroIds = new List<int>();
    public List<int> m_defendHeroIds = new List<int>();
    /// <summary>
    /// Components made by CreateHeroDummy for the current battle, in creation order.
    /// </summary>
    private List<ActorDummy> m_heroList = new List<ActorDummy>();
    /// <summary>
    /// Owned heroes keyed by actor ID; every dictionary alias of it returns this same object.
    /// </summary>
    public Dictionary<int, ActorData> m_Heros = new Dictionary<int, ActorData>();
    /// <summary>
    /// A set, so adding a delegate equal to one already present has no effect and each listener
    /// runs once per notification.
    /// </summary>
    private HashSet<HeroChangeNotify> m_HeroChangeNotify = new HashSet<HeroChangeNotify>();

    // The roster, the lists and the listeners under the names their callers use.
    public Dictionary<int, ActorData> actors { get { return m_Heros; } }
    public Dictionary<int, ActorData> Actors { get { return m_Heros; } }
    public Dictionary<int, ActorData> allHeroes { get { return m_Heros; } }
    public Dictionary<int, ActorData> mHeroDic { get { return m_Heros; } }
    public Dictionary<int, ActorData> m_AllHeroContent { get { return m_Heros; } }
    public Dictionary<int, ActorData> heroBank { get { return m_Heros; } }
    public Dictionary<int, ActorData> heroDict { get { return m_Heros; } }
    public Dictionary<int, ActorData> heroDataMap { get { return m_Heros; } }
    public Dictionary<int, ActorData> heroDictionary { get { return m_Heros; } }
    public Dictionary<int, ActorData> m_DicActors { get { return m_Heros; } }
    public Dictionary<int, ActorData> unlockedActors { get { return m_Heros; } }
    public Dictionary<int, ActorData> AttributeList { get { return m_Heros; } }
    public Dictionary<int, ActorData> mDicActorData { get { return m_Heros; } }
    public Dictionary<int, ActorData> InitedData { get { return m_Heros; } }
    /// <summary>
    /// Builds a new list of the roster's IDs on each read; editing it leaves the roster unchanged.
    /// </summary>
    public List<int> unlockedHeroIDList { get { return new List<int>(m_Heros.Keys); } }

    public HashSet<HeroChangeNotify> HeroListeners { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> OnHeroDataChange { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> mHeroChangeNotifyList { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> HeroChange { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> HeroChangeCb { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> heroEvents { get { return m_HeroChangeNotify; } }
    public HashSet<HeroChangeNotify> mHeroChanged { get { return m_HeroChangeNotify; } }

    public List<ActorDummy> mlstHero { get { return m_heroList; } }
    public List<ActorDummy> mList { get { return m_heroList; } }
    public List<ActorDummy> mHeroList { get { return m_heroList; } }
    public List<ActorDummy> mPlayerList { get { return m_heroList; } }
    /// <summary>
    /// Null when no support set is loaded.
    /// </summary>
    public Dictionary<int, ActorData> m_TowerHeroList { get { return m_supportHeros; } }
    public Artifact heroPet { get { return m_supportArtifact; } }
    public bool isHasPet { get { return m_supportActive; } }

    /// <summary>The heroes chosen for the next fight.</summary>
    public List<int> bag { get { return m_chooseHeroIds; } set { m_chooseHeroIds = value; } }
    /// <summary>The saved copy (dungeon) lineup.</summary>
    public List<int> CopyTeam { get { return m_lastChooseHeroIds; } }
    public List<int> m_FightHeroId { get { return m_lastChooseHeroIds; } }
    public List<int> BattleHeroIDs { get { return m_lastChooseHeroIds; } }
    public List<int> heroIDs { get { return m_lastChooseHeroIds; } }
    /// <summary>The saved arena (defending) lineup.</summary>
    public List<int> ArenaTeam { get { return m_arenaHeroIds; } }
    public List<int> m_ArenaSelectList { get { return m_arenaHeroIds; } }
    public List<int> mLinupList_Arena { get { return m_arenaHeroIds; } }
    public List<int> localLessionArena { get { return m_arenaHeroIds; } }
    public List<int> defendLineup { get { return m_arenaHeroIds; } }
    public List<int> mHerosList { get { return m_arenaHeroIds; } }
    public List<int> TheBasicHeroArray { get { return m_arenaHeroIds; } }
    /// <summary>The saved gods-war defending lineup.</summary>
    public List<int> lineup { get { return m_defendHeroIds; } }
    public List<int> m_PvpSelectList { get { return m_defendHeroIds; } }
    public List<int> mainHeroLineup = new List<int>();
    public List<int> orderHeroLineup = new List<int>();
    public List<int> candidateHeroLineup = new List<int>();
    public Dictionary<int, int> exHeroIDs = new Dictionary<int, int>();
    public bool mbNoCanEquipSupportHero;

    public HeroManager()
    {
    }

    /// <summary>
    /// Creates the manager on first use; later calls return the same object until Destory.
    /// </summary>
    public static HeroManager GetInstance()
    {
        if (instance == null) {
            instance = new HeroManager();
        }

        return instance;
    }

    /// <summary>
    /// Only drops the static reference: the old manager's roster, lists and listeners are no longer
    /// reached, and the next GetInstance starts empty.
    /// </summary>
    public static void Destory()
    {
        instance = null;
    }

    public List<ActorDummy> heroList
    {
        get {
            return m_heroList;
        }
    }

    // The battle's hero list and picked hero under the names the battle code uses.
    public List<ActorDummy> _aiItemhero { get { return m_heroList; } }
    public List<ActorDummy> m_HeroList { get { return m_heroList; } }
    public List<ActorDummy> Heroes { get { return m_heroList; } }
    public List<ActorDummy> HeroList { get { return m_heroList; } }
    public List<ActorDummy> mHero { get { return m_heroList; } }
    public ActorDummy mChooseHeroActor { get { return m_curHero; } set { m_curHero = value; } }
    public ActorDummy SelectedHero { get { return m_curHero; } set { m_curHero = value; } }

    /// <summary>
    /// An existing root found by name is destroyed at once with its children. Their components stay
    /// in m_heroList until ClearHeroList.
    /// </summary>
    public void SpawnObject()
    {
        m_heroRoot = GameObject.Find("_Hero - Ref");
        if (null != m_heroRoot) {
            GameObject.DestroyImmediate(m_heroRoot);
        }
        m_heroRoot = new GameObject("_Hero - Ref");
    }

    public void ClearHeroList()
    {
        m_heroList.Clear();
    }

    /// <summary>
    /// Clears the buff controller of each battle hero that has one and skips those without.
    /// </summary>
    public void ClearBuffs()
    {
        for (int i = 0; i < m_heroList.Count; ++i)
        {
            if (null != m_heroList[i].m_buffController)
            {
                m_heroList[i].m_buffController.Clear();
            }
        }
    }

    /// <summary>
    /// Builds a battle hero on a new child of the root named '#' plus the ID. The data is set up
    /// first, then marked friendly, then UpdateFightAttribute, ResetMinDefend and
    /// InitEquipmentsSkill run in that order. Only after that is the hero listed.
    /// </summary>
    public HeroDummy CreateHeroDummy(int id, int star, int level)
    {
        GameObject heroObj = new GameObject("#" + id);
        Transform t = heroObj.transform;
        t.parent = m_heroRoot.transform;

        HeroDummy hero = t.gameObject.AddComponent<HeroDummy>();
        if (null != hero) {
            hero.InitActorData(id, star, level);
            hero.m_data.AddType(ActorType.Friend);
            hero.m_data.UpdateFightAttribute(null);
            hero.m_data.ResetMinDefend();
            hero.InitEquipmentsSkill();
            m_heroList.Add(hero);
        }
        return hero;
    }

    /// <summary>
    /// Same steps as the overload above, starting from existing actor data instead of ID, star and
    /// level.
    /// </summary>
    public HeroDummy CreateHeroDummy(ActorData data)
    {
        GameObject heroObj = new GameObject("#" + data.m_actorID);
        Transform t = heroObj.transform;
        t.parent = m_heroRoot.transform;

        HeroDummy hero = t.gameObject.AddComponent<HeroDummy>();
        if (null != hero) {
            hero.InitActorData(data);
            hero.m_data.AddType(ActorType.Friend);
            hero.m_data.UpdateFightAttribute(null);
            hero.m_data.ResetMinDefend();
            hero.InitEquipmentsSkill();
            m_heroList.Add(hero);
        }
        return hero;
    }

    /// <summary>
    /// A notFire hero adds the skill at row 1, index kExtraSkillIndex. A notAi hero adds the skill
    /// at row m_gear, index kNormalSkillIndex. A hero with both flags adds two entries, and one
    /// with neither adds none.
    /// </summary>
    public List<SkillInfo> GetActiveSkills()
    {
        List<SkillInfo> skillList = new List<SkillInfo>();

        ActorDummy actor = null;
        for (int i = 0; i < m_heroList.Count; ++i)
        {
            actor = m_heroList[i];
            if (actor.notFire) {
                SkillInfo passiveSkill = actor.m_data.m_skills[1][SkillManager.kExtraSkillIndex];
                skillList.Add(passiveSkill);
            }
            if (actor.notAi) {
                SkillInfo fightSkill = actor.m_data.m_skills[actor.m_gear][SkillManager.kNormalSkillIndex];
                skillList.Add(fightSkill);
            }
        }

        return skillList;
    }

    /// <summary>
    /// Recomputes fight attributes for roster heroes only; support heroes and battle dummies are
    /// not touched.
    /// </summary>
    public void UpdateActorsData()
    {
        foreach (ActorData actor in m_Heros.Values)
        {
            actor.UpdateFightAttribute();
        }
    }
    
    public ActorData GetUnlockedActor(int id)
    {
        if (m_Heros.ContainsKey(id)) {
            return m_Heros[id];
        }
        return null;
    }

    public List<ActorData> FindActors()
    {
        return FindActors(null);
    }

    /// <summary>
    /// A null filter keeps every roster hero; results follow the dictionary's enumeration order.
    /// </summary>
    public List<ActorData> FindActors(Filter<ActorData> filter)
    {
        List<ActorData> result = new List<ActorData>();
        foreach (ActorData actor in m_Heros.Values)
        {
            if (filter == null || filter.FilterTarget(actor))
            {
                result.Add(actor);
            }
        }
        return result;
    }

    /// <summary>
    /// Scans every roster value with the default equality check rather than looking up by ID.
    /// </summary>
    public bool HasUnlockHero(ActorData actor)
    {
        if (actor == null)
            return false;

        return m_Heros.ContainsValue(actor);
    }

    /// <summary>
    /// Adds the hero on first sight, then applies the server info either way. isNewHero is decided
    /// before the add, so it is true only for an ID not yet in the roster while the tested UIStat
    /// flag is set. equipStr is split on commas only when isUpdateEquip is set.
    /// </summary>
    public ActorData UpdateUnlockedHero(HeroInfo info)
    {
        if (info != null)
        {
            ActorData actor = GetUnlockedActor(info.heroId);
            bool isNewHero = actor == null && UIStat.HasAnyFlags(2ul);

            if (actor == null)
            {
                actor = new ActorData(info.heroId, info.star, info.level);
                actor.AddType(ActorType.Friend);
                actor.isUnlocked = true;
                m_Heros.Add(info.heroId, actor);
            }

            actor.UpdateInfo(info);
            if (info.isUpdateEquip)
            {
                HeroToolkit.ChangeEquipment(actor, info.equipStr.Split(',')); 
            }

            // The notification comes after the add because NotifyHeroChanged ignores heroes that
            // are not in the roster.
            if (isNewHero) {
                HeroManager.NotifyHeroChanged(actor, HeroDataType.new_join);
            }
            return actor;
        }
        return null;
    }

    /// <summary>
    /// actorIn only supplies the ID. The flag is set on the roster's own object, which is stored
    /// again under the same ID and returned. An ID not in the roster gives null.
    /// </summary>
    public ActorData UpdateDispatchHero(ActorData actorIn)
    {
        ActorData actor = GetUnlockedActor(actorIn.m_actorID);
        if (actor != null)
        {
            actor.isDispatch = true;

            m_Heros.Remove(actorIn.m_actorID);
            m_Heros.Add(actorIn.m_actorID, actor);

            return actor;
        }
        return null;
    }

    public void SetUnDispatchHero()
    {
        // Walks a copy of the values because the loop removes and re-adds roster entries, which
        // would break an enumerator over the dictionary itself.
        foreach (ActorData actor in new List<ActorData>(HeroManager.GetInstance().m_Heros.Values))
        {
            if (actor != null && actor.isDispatch)
            {
                actor.isDispatch = false;

                m_Heros.Remove(actor.m_actorID);
                m_Heros.Add(actor.m_actorID, actor);
            }
        }
    }

    /// <summary>
    /// Inverse of UpdateDispatchHero: clears the flag on the roster's object for that ID and
    /// returns it, or null if the ID is absent.
    /// </summary>
    public ActorData RemoveDispatchHero(ActorData actorIn)
    {
        ActorData actor = GetUnlockedActor(actorIn.m_actorID);
        if (actor != null)
        {
            actor.isDispatch = false;

            m_Heros.Remove(actorIn.m_actorID);
            m_Heros.Add(actorIn.m_actorID, actor);

            return actor;
        }
        return null;
    }

    /// <summary>
    /// A null filter counts the whole roster.
    /// </summary>
    public int CountHero(Filter<ActorData> filter)
    {
        int num = 0;
        foreach (ActorData info in m_Heros.Values)
        {
            if (filter == null || filter.FilterTarget(info))
                num++;
        }
        return num;
    }
    
    /// <summary>
    /// Counts roster heroes per job. Null entries and jobs other than the four listed are not
    /// counted, so the sum can be below the roster size.
    /// </summary>
    public void CountHero(out int nTaunt, out int nNear, out int nFar, out int nAssistant)
    {
        nTaunt = 0;
        nNear = 0;
        nFar = 0;
        nAssistant = 0;
        foreach (ActorData info in m_Heros.Values)
        {
            if (info == null)
                continue;

            switch (info.m_jobType)
            {
            case JobType.Tank:
                nTaunt++;
                break;
            case JobType.NearWarrior:
                nNear++;
                break;
            case JobType.Assistant:
                nAssistant++;
                break;
            case JobType.FarWarrior:
                nFar++;
                break;
            }
        }
    }

    /// <summary>
    /// Resolves each chosen ID through GetFightHero, so chosen support heroes count too; IDs found
    /// nowhere are skipped.
    /// </summary>
    public void CountChoseHero(out int nTaunt, out int nNear, out int nFar, out int nAssistant)
    {
        nTaunt = 0;
        nNear = 0;
        nFar = 0;
        nAssistant = 0;
        
        foreach(int heroID in m_chooseHeroIds)
        {
            ActorData info = GetFightHero(heroID);
            if( info == null )
                continue;

            switch (info.m_jobType)
            {
            case JobType.Tank:
                nTaunt++;
                break;
            case JobType.NearWarrior:
                nNear++;
                break;
            case JobType.Assistant:
                nAssistant++;
                break;
            case JobType.FarWarrior:
                nFar++;
                break;
            }
        }
    }

    /// <summary>
    /// Allows at most four chosen heroes in total and only one tank; the limit of four for the
    /// other jobs equals the total cap. With a tank and a near warrior chosen, another tank is
    /// refused (nTaunt is 1), while a far warrior is allowed (two chosen, under four). Unknown IDs
    /// and other jobs give false.
    /// </summary>
    public bool CanSelectHero(int selectHeroId)
    {
        ActorData actor = GetFightHero(selectHeroId);
        if (actor == null)
            return false;

        int nTaunt = 0, nNear = 0, nFar = 0, nAssistant = 0;
        CountChoseHero(out nTaunt, out nNear, out nFar, out nAssistant);

        switch(actor.m_jobType)
        {
        case JobType.Tank:
            return nTaunt < 1 && m_chooseHeroIds.Count < 4;
            
        case JobType.NearWarrior:
            return nNear < 4 && m_chooseHeroIds.Count < 4;

        case JobType.Assistant:
            return nAssistant < 4 && m_chooseHeroIds.Count < 4;
            
        case JobType.FarWarrior:
            return nFar < 4 && m_chooseHeroIds.Count < 4;
        }
        return false;
    }

    /// <summary>
    /// Recounted from the roster through HeroToolkit on every read.
    /// </summary>
    public int levelUpHeroCount
    {
        get
        {
            int num = 0;
            foreach (ActorData info in m_Heros.Values)
            {
                if (HeroToolkit.CheckHeroLevelUp(info))
                    num++;
            }
            return num;
        }
    }

    public int evolutionHeroCount
    {
        get
        {
            int num = 0;
            foreach (ActorData info in m_Heros.Values)
            {
                if (HeroToolkit.CheckHeroEvolution(info))
                    num++;
            }
            return num;
        }
    }

    public HashSet<HeroChangeNotify> onHeroChangeNotify
    {
        get {
            return m_HeroChangeNotify;
        }
    }

    /// <summary>
    /// Does nothing without a live manager or for data not in the roster. Listeners run in set
    /// order over the live set, so a listener that adds or removes listeners during the call makes
    /// the enumerator throw.
    /// </summary>
    public static void NotifyHeroChanged(ActorData info, HeroDataType reason)
    {
        if (instance == null) {
            return;
        }

        if (!instance.m_Heros.ContainsValue(info)) {
            return;
        }

        HashSet<HeroManager.HeroChangeNotify>.Enumerator it = instance.onHeroChangeNotify.GetEnumerator();
        while (it.MoveNext()) {
            it.Current(info, reason);
        }
    }

    // Support copy hero 

    public bool supportActive
    {
        get { return m_supportActive; }
        private set { m_supportActive = value; }
    }

    public Dictionary< int, ActorData > supportHeros
    {
        get { return m_supportHeros; }
    }
    
    public Artifact supportArtifact
    {
        get { return m_supportArtifact; }
        private set { m_supportArtifact = value; }
    }

    /// <summary>
    /// False when no support set is loaded; otherwise true as soon as one support hero has the job.
    /// </summary>
    public bool HasSupportJob(JobType eJobType)
    {
        if (null == m_supportHeros) {
            return false;
        }

        foreach (ActorData actor in m_supportHeros.Values)
        {
            if (actor.m_jobType == eJobType) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A support hero shadows an owned hero with the same ID; the roster answers only when no
    /// support hero has that ID.
    /// </summary>
    public ActorData GetFightHero(int nActorId)
    {
        ActorData actor;
        if (null != m_supportHeros)
        {
            if (m_supportHeros.TryGetValue(nActorId, out actor)) {
                return actor;
            }
        }

        return GetUnlockedActor(nActorId);
    }
    
    public bool IsSupportHero(int nActorId)
    {
        return (null != m_supportHeros) && m_supportHeros.ContainsKey(nActorId);
    }

    /// <summary>
    /// Zero rather than an error when no support set is loaded.
    /// </summary>
    public int numSupportHeros
    {
        get { return (m_supportHeros != null) ? m_supportHeros.Count : 0; }
    }

    /// <summary>
    /// nHeroId is used as a gate ID: it keys the Herosupport, copy-info and DungeonSchedule
    /// lookups, and InitSupportHero passes its gateId here. The previous set is released first, so
    /// an early null return leaves no support loaded.
    /// </summary>
    public Herosupport GetSupportHero(int nHeroId, bool bCheckSeizeCount)
    {
        ReleaseSupportHero();

        // Get Support Hero List
        Herosupport sSupport = TableManager.GetInstance().GetData<Herosupport>(nHeroId);
        if (sSupport == null) {
            return null;
        }

        if (bCheckSeizeCount)
        {
            CopyInfo sCopy = DataManager.GetInstance().GetPlayerInfo().copyInfo(nHeroId);
            // With the check on, support is refused once the copy's killGateNum reaches 3.
            if (sCopy != null && sCopy.killGateNum > 2) {
                return null;
            }
        }

        // Get Support Artifact
        supportArtifact = new Artifact(sSupport.Artifactid / 100, sSupport.Artifactid % 100, sSupport.ArtifactLv);
        if (!supportArtifact.isValid) {
            supportArtifact = null;
        }

        // Get Support Hero List
        DungeonSchedule dGate = TableManager.GetInstance().GetData<DungeonSchedule>(nHeroId);
        m_supportHeros = new Dictionary<int, ActorData>();

        // 处理传记的特殊情况
        if (dGate.GateType == StageType.Biography &&
            BiographyManager.GetInstance().nextBattle != null &&
            BiographyManager.GetInstance().nextBattle.isBattle)
        {
            // Here the heroes come from the Herosupport row named by the next battle's biography
            // entry. That row replaces sSupport, so it is what the method returns (null if it is
            // missing), while the artifact set above stays.
            BiographyMain battleMainData = TableManager.GetInstance().GetData<BiographyMain>(BiographyManager.GetInstance().nextBattle.nGateId);
            if (battleMainData != null)
            {
                sSupport = TableManager.GetInstance().GetData<Herosupport>(battleMainData.nSupport);
                if (sSupport != null)
                {
                    for (int i = 0; i < sSupport.Heroid.Length; i++)
                    {
                        int nSupportId = sSupport.Heroid[i];
                        // A zero ID ends the list, so later slots are ignored.
                        if (nSupportId == 0) {
                            break;
                        }

                        ActorData sHeroData = null;
                        // Slot 0 takes its level and skill lists from the biography state; other
                        // slots use the table's level and the talent string under lvs.
                        if (i == 0) {
                            sHeroData = new ActorData(nSupportId, sSupport.Stars[i], BiographyManager.GetInstance().nextBattle.finalLevel);
                            sHeroData.ResetHeroSkills(BiographyManager.GetInstance().CurUseSkillListPre(), BiographyManager.GetInstance().CurUseSkillListLast());
                        } else {
                            sHeroData = new ActorData(nSupportId, sSupport.Stars[i], sSupport.Levels[i]);
                            sHeroData.ResetTalentSkill(sSupport.SkillTalent[i].Value<string>("lvs"));
                        }

                        // Slot 0 gets a piece only if the biography's owned equipment list holds
                        // it. Items land at m_item[part - 1], so parts count from 1, and a later
                        // piece for the same part replaces an earlier one.
                        if (sSupport.Equipid_S_1[i] > 0 && (i != 0 || (i == 0 && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_1[i])))) {
                            BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_1[i]);
                            if (sEquipData1.isValid) {
                                sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                                sEquipData1.ModifyEquipHero(sHeroData);
                            }
                        }

                        if (sSupport.Equipid_S_2[i] > 0 && (i != 0 || (i == 0 && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_2[i])))) {
                            BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_2[i]);
                            if (sEquipData1.isValid) {
                                sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                                sEquipData1.ModifyEquipHero(sHeroData);
                            }
                        }

                        if (sSupport.Equipid_S_3[i] > 0 && (i != 0 || (i == 0 && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_3[i])))) {
                            BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_3[i]);
                            if (sEquipData1.isValid) {
                                sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                                sEquipData1.ModifyEquipHero(sHeroData);
                            }
                        }

                        // True when the row does not require the artifact, or when the artifact is
                        // valid.
                        supportActive = ((sSupport.Affect & Herosupport.kActiveArtifact) == 0) || (supportArtifact != null);
                        // The other Affect bits move up 16 places into the actor type; remaining
                        // bits of 0x2 add type 0x20000.
                        sHeroData.AddType((ActorType)((sSupport.Affect & ~Herosupport.kActiveArtifact) << 16));
                        // Attributes are computed last so they include the items and types applied
                        // above.
                        sHeroData.UpdateFightAttribute();

                        // Keyed by actor ID, so a repeated ID in the row replaces the earlier
                        // hero.
                        supportHeros[sHeroData.m_actorID] = sHeroData;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < sSupport.Heroid.Length; i++) {
                int nSupportId = sSupport.Heroid[i];
                if (nSupportId == 0) {
                    break;
                }

                ActorData sHeroData = null;
                // Without a running biography battle, slot 0 still takes biography level and
                // skills whenever the gate is a biography gate with a next battle.
                if (dGate.GateType == StageType.Biography && BiographyManager.GetInstance().nextBattle != null && i == 0) {
                    sHeroData = new ActorData(nSupportId, sSupport.Stars[i], BiographyManager.GetInstance().nextBattle.finalLevel);
                    sHeroData.ResetHeroSkills(BiographyManager.GetInstance().CurUseSkillListPre(), BiographyManager.GetInstance().CurUseSkillListLast());
                } else {
                    sHeroData = new ActorData(nSupportId, sSupport.Stars[i], sSupport.Levels[i]);
                    sHeroData.ResetTalentSkill(sSupport.SkillTalent[i].Value<string>("lvs"));
                }

                // Applied for every slot of a non-biography gate and for slots after 0. Slot 0 of
                // a biography gate also needs a next battle and ownership, so with no next battle
                // it gets no equipment.
                if (sSupport.Equipid_S_1[i] > 0 && (dGate.GateType != StageType.Biography || i != 0 || (dGate.GateType == StageType.Biography && i == 0 && BiographyManager.GetInstance().nextBattle != null && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_1[i])))) {
                    BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_1[i]);
                    if (sEquipData1.isValid) {
                        sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                        sEquipData1.ModifyEquipHero(sHeroData);
                    }
                }

                if (sSupport.Equipid_S_2[i] > 0 && (dGate.GateType != StageType.Biography || i != 0 || (dGate.GateType == StageType.Biography && i == 0 && BiographyManager.GetInstance().nextBattle != null && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_2[i])))) {
                    BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_2[i]);
                    if (sEquipData1.isValid) {
                        sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                        sEquipData1.ModifyEquipHero(sHeroData);
                    }
                }

                if (sSupport.Equipid_S_3[i] > 0 && (dGate.GateType != StageType.Biography || i != 0 || (dGate.GateType == StageType.Biography && i == 0 && BiographyManager.GetInstance().nextBattle != null && BiographyManager.GetInstance().CurOwnList(BagItemType.Equip).Contains(sSupport.Equipid_S_3[i])))) {
                    BagData.Item sEquipData1 = new BagData.Item(sSupport.Equipid_S_3[i]);
                    if (sEquipData1.isValid) {
                        sHeroData.m_item[(int)sEquipData1.equip.eEquipPart - 1] = sEquipData1;
                        sEquipData1.ModifyEquipHero(sHeroData);
                    }
                }

                supportActive = ((sSupport.Affect & Herosupport.kActiveArtifact) == 0) || (supportArtifact != null);
                sHeroData.AddType((ActorType)((sSupport.Affect & ~Herosupport.kActiveArtifact) << 16));
                sHeroData.UpdateFightAttribute();

                supportHeros[sHeroData.m_actorID] = sHeroData;
            }
        }

        return sSupport;
    }

    /// <summary>
    /// Returns the row's Heroid array as it stands, trailing zeros included, or null when no
    /// support applies.
    /// </summary>
    public int[] InitSupportHero(int gateId, bool isCheck = true)
    {
        Herosupport sSupportHero = GetSupportHero(gateId, isCheck);
        return sSupportHero != null ? sSupportHero.Heroid : null;
    }

    /// <summary>
    /// Goes through the private setters so the support state reads as empty: no heroes, no
    /// artifact, inactive.
    /// </summary>
    public void ReleaseSupportHero()
    {
        if (m_supportHeros != null)
        {
            m_supportHeros.Clear();
            m_supportHeros = null;
        }
        supportArtifact  = null;
        supportActive = false;
    }
}
