/*
 * Builds game state for a battle from values set on a Unity component: player progress and level,
 * function bits, guild member and gang data, heroes with their equipment, and artifacts added
 * through PetManager. Awake builds the tables and then runs the virtual setup steps in a fixed
 * order, so a subclass can replace any single step. The static BackupInfos and RecoverInfos pair
 * saves and restores progress, level, function bits and the hero dictionary around such a battle.
 * RecoverInfos only returns what a prior BackupInfos stored; without one, it writes zeros and
 * leaves the hero dictionary empty.
 */
using com.elvitix.mo.message;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes one equipped item. gem and xilian are passed unchanged into EquipmentInfo.Gem and
/// AffixJson.
/// </summary>
[Serializable]
public class MannualEquipInfo
{
    public int id;
    public int level;
    public string gem;
    public string xilian;
}

/// <summary>
/// One hero entry. skill_level goes to ResetTalentSkill, and only the first three equip_info
/// entries are used.
/// </summary>
[Serializable]
public class MannualHeroInfo
{
    public int id;
    public int level;
    public int quality;
    public int star_map;
    public string skill_level;
    public int citta_lv;
    public int citta_grade;
    public MannualEquipInfo[] equip_info;
}

public class MannualBattleSelector : MonoBehaviour
{
    public int _select_dungeon_id = 1;
    /// <summary>
    /// Written to PlayerManager.mcopyProgress by SetPlayerInfo.
    /// </summary>
    public int _max_dungeon_id = 1;
    public int _player_level = 1;
    public int _monster_level = 1;
    /// <summary>
    /// Comma-separated pairs that SetPetInfo reads. When empty, no artifacts are added.
    /// </summary>
    public string _artifact = string.Empty;
    public int _machine_beast_level = 1;
    /// <summary>
    /// Stored as the string value of attribute 100004 on the guild member.
    /// </summary>
    public string _society_skills = string.Empty;

    public int _gang_battle_rank;
    /// <summary>
    /// When set, Awake also sets GGameLogic.mainMapLevelId to 4608 after setup.
    /// </summary>
    public bool _is_active_fb;

    public bool _func_auto_fight = true;
    public bool _func_slash = true;

    public List<MannualHeroInfo> _hero_list = new List<MannualHeroInfo>();

    protected virtual void Awake()
    {
        TableManager.GetInstance().Build();
        // The steps run in this order: player, heroes, monsters, pets. SetMonsterInfo does nothing
        // here and is left for subclasses.
        SetPlayerInfo();
        SetHeroInfo();
        SetMonsterInfo();
        SetPetInfo();
        if (_is_active_fb)
        {
            GGameLogic.mainMapLevelId = 4608;
        }
    }

    protected virtual void SetPlayerInfo()
    {
        if (_func_auto_fight)
        {
            PlayerManager.GetInstance().AddFunc(16u);
        }
        if (_func_slash)
        {
            PlayerManager.GetInstance().AddFunc(32768u);
            PlayerManager.GetInstance().AddFunc(16384u);
        }
        PlayerManager.GetInstance().mcopyProgress = _max_dungeon_id;
        PlayerManager.GetInstance().SetTempPlayerLevel(_player_level);
        SociatyManager.Initialization(false);
        AttStruct attStruct = new AttStruct();
        attStruct.Id = 100004;
        attStruct.StrValue = _society_skills;
        SociatyManager.Instance.myself.Update(attStruct);
        // The guild member's title is set to GangTitle.PRESIDENT.
        SociatyManager.Instance.myself.ResetTilte(GangTitle.PRESIDENT);

        GangDetail gangDetail = new GangDetail();
        // Only the battle rank is set; every other gang field keeps its default.
        gangDetail.gangBattleRank = _gang_battle_rank;
        SociatyManager.Instance.HandleMyGang(0, gangDetail);

        BeastInfo beastInfo = new BeastInfo();
        beastInfo.Lv = _machine_beast_level;
        // A fresh machine beast replaces any existing one on the gang handled just above. Its
        // level comes from _machine_beast_level.
        SociatyManager.Instance.myGang.machinebeast = new SociatyMachineBeast();
        SociatyManager.Instance.myGang.machinebeast.InitMachineBeast(beastInfo, true);
    }

    protected virtual void SetHeroInfo()
    {
        HeroManager.GetInstance().SpawnObject();
        for (int i = 0; i < _hero_list.Count; i++)
        {
            MannualHeroInfo heroInfo = _hero_list[i];
            ActorData heroData = new ActorData(heroInfo.id, heroInfo.quality, heroInfo.level);
            heroData.isUnlocked = true;
            heroData.mSoulScore = 0;
            heroData.mnStarLevel = heroInfo.star_map;
            // The citta level and grade are encoded with the hero id and decoded at once, which
            // fills heroCitta, heroCittaLv and heroPropertyValues.
            HeroToolkit.DecodeCitta(HeroToolkit.EncodeCitta(heroData.mnHeroID, heroInfo.citta_lv, heroInfo.citta_grade), out heroData.heroCitta, out heroData.heroCittaLv, out heroData.heroPropertyValues);
            heroData.ResetTalentSkill(heroInfo.skill_level);

            // At most three slots are filled, even when equip_info holds more entries.
            for (int j = 0; j < heroInfo.equip_info.Length && j < 3; j++)
            {
                EquipmentInfo equip = PacketDistributed.CreatePacket(MessageID.EquipmentInfo) as EquipmentInfo;
                // The counter starts at 0, so items get ids 1, 2, 3 and so on, unique across every
                // hero this component sets up.
                equip.Id = (++_equip_unuse_uid).ToString();
                equip.EquipID = heroInfo.equip_info[j].id;
                equip.Level = heroInfo.equip_info[j].level;
                equip.Gem = heroInfo.equip_info[j].gem;
                equip.AffixJson = heroInfo.equip_info[j].xilian;
                heroData.EquipsInBody[j] = BagData.Item.NewObject(equip);
            }

            // An existing entry with the same id is overwritten, so with duplicate ids in
            // _hero_list the last one wins.
            if (HeroManager.GetInstance().m_Heros.ContainsKey(heroInfo.id))
            {
                HeroManager.GetInstance().m_Heros[heroInfo.id] = heroData;
            }
            else
            {
                HeroManager.GetInstance().m_Heros.Add(heroInfo.id, heroData);
            }

            HeroManager.GetInstance().bag.Add(heroInfo.id);
        }
    }

    protected virtual void SetMonsterInfo()
    {
    }

    protected virtual void SetPetInfo()
    {
        // Without a current artifact, no pet state is set at all.
        if (null == ArtifactManager.CurrentArtifact)
        {
            return;
        }

        List<PetData> pet_list = PetManager.GetInstance().petDataList;
        // Existing pet data takes priority: the first pet's artifact id is shown, and _artifact is
        // ignored.
        if (pet_list.Count > 0)
        {
            PetManager.GetInstance().petOnShowID = pet_list[0].artifactID;
        }
        else if (!_artifact.Equals(string.Empty))
        {
            int[] arti = GHelper.toIntArray(_artifact);
            // _artifact holds pairs. The first value packs Id*100+Quality and the second is Level; for
            // example, 1203,5 gives Id 12, Quality 3 and Level 5. An odd trailing value is ignored.
            for (int i = 0; (i + 1) < arti.Length; i += 2)
            {
                ArtifactInfo artifact = new ArtifactInfo();
                artifact.Id = arti[i] / 100;
                artifact.Quality = arti[i] % 100;
                artifact.Level = arti[i + 1];
                PetManager.GetInstance().AddArtifact(artifact);
                // The first pair's Id becomes petOnShowID.
                if (0 == i)
                {
                    PetManager.GetInstance().petOnShowID = artifact.Id;
                }
            }
        }
    }

    protected int _equip_unuse_uid;

    /// <summary>
    /// Saves progress, player level, function bits and every hero entry into static fields, for
    /// RecoverInfos to put back.
    /// </summary>
    public static void BackupInfos()
    {
        s_savedMaxDungeonId = PlayerManager.GetInstance().mcopyProgress;
        s_savedPlayerLevel = (int)PlayerManager.GetInstance().PlayerLevel;
        s_savedFunction = PlayerManager.GetInstance().Function;
        // Clearing first means a repeated backup replaces the saved heroes instead of merging with
        // them.
        s_savedHeroes.Clear();
        foreach (var kv in HeroManager.GetInstance().m_Heros)
        {
            s_savedHeroes.Add(kv.Key, kv.Value);
        }
        return;
    }

    public static void RecoverInfos()
    {
        PlayerManager.GetInstance().mcopyProgress = s_savedMaxDungeonId;
        PlayerManager.GetInstance().PlayerLevel = (MyInt)s_savedPlayerLevel;
        // the player's own function bits, which the fight's bits were taken from
        PlayerManager.GetInstance().AddFunc(s_savedFunction);
        // The battle's heroes and bag are emptied before the saved heroes return. bag itself is
        // not saved or refilled.
        HeroManager.GetInstance().m_Heros.Clear();
        HeroManager.GetInstance().bag.Clear();
        foreach (var kv in s_savedHeroes)
        {
            HeroManager.GetInstance().m_Heros.Add(kv.Key, kv.Value);
        }
        return;
    }

    private static int s_savedMaxDungeonId = 0;
    private static int s_savedPlayerLevel = 0;
    private static uint s_savedFunction = 0;
    /// <summary>
    /// These fields are static, so the saved state outlives the component and is shared by every
    /// selector.
    /// </summary>
    private static Dictionary<int, ActorData> s_savedHeroes = new Dictionary<int, ActorData>();
}
