/*
 * Describes one skill for the skill UI from one of three sources: an artifact skill id, a hero
 * plus skill type or slot, or a live ActorData. The constructors set only plain ids and levels.
 * The table rows (artifactSkill, heroSkill, skillInfo) are looked up on first access through the
 * properties and kept in the struct's fields. Names, text and numbers come from the artifact row
 * when one is found and from the hero skill data otherwise. DeclareUIParam publishes the values,
 * with the prerequisite and mutex skills, to UIParamsPool, and the JSON helpers carry only the
 * plain fields.
 */
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using Newtonsoft.Json;


public struct SkillMsg {
    private int askillId;
    private int heroId;
    private int heroLv;

    private int skillBaseId;
    private int skillLv;
    private int skillSlot;
    /// <summary>
    /// actualLv is the learned level; skillLv is the shown level, which Level can change and which
    /// skillID and SkillInfo follow.
    /// </summary>
    private int actualLv;

    /// <summary>
    /// True from the artifact and actor-slot constructors, false from the hero and actor-type ones.
    /// </summary>
    public bool enableUpgrade;
    private SkillInfo skillInfo;

    private ArtifactSkillDispaly artifactSkill;
    private HeroSkills heroSkill;

    /// <summary>
    /// Artifact form: only askillId and the artifact row are set, hero fields stay 0 or null, and
    /// SkillLevelWhole serves as both shown and learned level, or 0 when the row is missing.
    /// </summary>
    public SkillMsg(int id) {
        this.heroId = 0;
        this.askillId = id;
        this.artifactSkill = TableManager.GetInstance().GetData<ArtifactSkillDispaly>(id);
        this.heroLv = 0;
        this.skillBaseId = 0;
        this.skillSlot = 0;
        this.skillInfo = null;
        this.heroSkill = null;
        this.skillLv = ((artifactSkill != null) ? artifactSkill.SkillLevelWhole : 0);
        this.actualLv = ((artifactSkill != null) ? artifactSkill.SkillLevelWhole : 0);
        this.enableUpgrade = true;
    }

    public SkillMsg(HeroStruct hero, SkillManager.SkillType type, int slot, int lv) {
        this.heroId = hero.HeroId;
        this.askillId = 0;
        this.artifactSkill = null;
        this.heroLv = (int)hero.ActorLv;

        this.enableUpgrade = false;
        global::ElviTix.TableUtility.HeroBase heroBase = hero.mHero;
        this.heroSkill = null;

        switch (type) {
            case SkillManager.SkillType.Transform:
                // Transform and ending skills take their base id from the hero's first listed
                // skill and use slot -1; skillInfo comes from hero.ad when present and stays
                // cached for SkillInfo until Level changes.
                this.skillBaseId = heroBase.SKILL_LIST[0];
                this.skillSlot = -1;
                this.skillInfo = ((hero.ad != null) ? hero.ad.GetSkillInfo[0][SkillManager.TRANSFORM] : null);
                this.actualLv = ((skillInfo != null) ? skillInfo.mSkillLevel : 0);
                break;
            case SkillManager.SkillType.EndingSkill:
                this.skillBaseId = heroBase.SKILL_LIST[0];
                this.skillSlot = -1;
                this.skillInfo = ((hero.ad != null) ? hero.ad.GetSkillInfo[0][SkillManager.ENDSKILL] : null);
                this.actualLv = ((skillInfo != null) ? skillInfo.mSkillLevel : 0);
                break;
            default:
                // Slot skills are keyed heroId * 100 + slot, e.g. hero 12, slot 3 gives 1203.
                this.heroSkill = TableManager.GetInstance().GetData<HeroSkills>(heroId * 100 + slot);
                this.skillBaseId = ((heroSkill != null) ? heroSkill.autoskid : 0);
                this.skillSlot = slot;
                this.actualLv = ((hero.ad != null) ? hero.ad.GetTalentLv(slot) : 0);
                this.skillInfo = null;
                break;
        }

        // The shown level is never below the learned one: lv 0 with actualLv 2 shows level 2.
        this.skillLv = Mathf.Max(lv, actualLv);
    }

    public SkillMsg(ActorData actor, int slot, int lv) {
        this.heroId = actor.mnHeroID;
        this.askillId = 0;
        this.artifactSkill = null;
        this.heroLv = (int)actor.mHeroNextLv;


        this.heroSkill = TableManager.GetInstance().GetData<HeroSkills>(heroId * 100 + slot);
        this.skillBaseId = ((heroSkill != null) ? heroSkill.autoskid : 0);
        // Unlike the hero constructor, lv is kept as passed; only actualLv is clamped to 0 or
        // more.
        this.skillLv = lv;
        this.skillSlot = slot;
        this.actualLv = Mathf.Max(0, actor.GetTalentLv(slot));
        this.skillInfo = null;
        this.enableUpgrade = true;
    }

    /// <summary>
    /// Transform or ending skill read from a live actor. This form assumes actor.GetSkillInfo[0] exists, and
    /// any other type leaves skillInfo null and skillBaseId 0.
    /// </summary>
    public SkillMsg(ActorData actor, SkillManager.SkillType type) {
        this.heroId = actor.mnHeroID;
        if (type == SkillManager.SkillType.Transform) {
            this.skillInfo = actor.GetSkillInfo[0][SkillManager.TRANSFORM];
        }
        else if (type == SkillManager.SkillType.EndingSkill) {
            this.skillInfo = actor.GetSkillInfo[0][SkillManager.ENDSKILL];
        }
        else {
            this.skillInfo = null;
        }
        this.askillId = 0;
        this.artifactSkill = null;
        this.heroLv = (int)actor.mHeroNextLv;
        this.heroSkill = null;
        this.skillBaseId = ((skillInfo != null) ? skillInfo.SkillIDBase : 0);
        this.skillSlot = -1;
        this.actualLv = ((skillInfo != null) ? skillInfo.mSkillLevel : 0);
        // Shown level is at least 1, e.g. actualLv 0 shows level 1.
        this.skillLv = Mathf.Max(1, actualLv);
        this.enableUpgrade = false;
    }

    public ActorData Actor {
        get {
            // Looked up on every access rather than stored.
            return HeroManager.GetInstance().GetUnlockedActor(heroId);
        }
    }

    public int HeroId {
        get {
            return heroId;
        }
    }
    public int hero { get { return HeroId; } }

    public int skillID {
        get {
            // Base plus shown level, e.g. base 5000 at level 3 gives 5003; default(SkillMsg)
            // yields 0, which DeclareUIParam uses as its no-skill test.
            return skillBaseId + skillLv;
        }
    }

    /// <summary>
    /// A level change drops the cached SkillInfo so that SkillInfo rebuilds it for the new level.
    /// </summary>
    public int Level {
        get {
            return skillLv;
        }
        set {
            if (skillLv != value) {
                skillLv = value;
                skillInfo = null;
            }
        }
    }
    public int DisplayLevel { get { return Level; } }

    public int SkillSlot {
        get {
            return skillSlot;
        }
    }
    public int SkillId { get { return SkillSlot; } }

    public int LevelNow {
        get {
            return actualLv;
        }
    }
    public int CurLevel { get { return LevelNow; } }

    public int SkillRate {
        get {
            // Artifact skills report SkillLevelMax; others read skillRate through SkillInfo, which
            // may build it; 0 when neither is available.
            return ((ArtifactSkill != null) ? ArtifactSkill.SkillLevelMax : ((skillBase != null) ? skillBase.skillRate : 0));
        }
    }
    public int m_iMP { get { return SkillRate; } }

    public GameDefines.HurtType Family {
        get {
            // Artifact colour, or the hurt family of the skill's effect data, cast to HurtType;
            // effect data that isn't a SkillHurt gives 0.
            return (GameDefines.HurtType)((ArtifactSkill != null) ? ArtifactSkill.SkillColor : ((skillHurt != null) ? skillHurt.hurtFamily : 0));
        }
    }

    public ArtifactSkillDispaly ArtifactSkill {
        get {
            // Reloads the artifact row when askillId is set but no row is cached, as after
            // DeserializeJson.
            if (askillId > 0 && artifactSkill == null) {
                artifactSkill = TableManager.GetInstance().GetData<ArtifactSkillDispaly>(askillId);
            }
            return artifactSkill;
        }
    }

    /// <summary>
    /// Built from skillBaseId and the current level, not from skillID. The result stays cached until Level
    /// changes.
    /// </summary>
    public SkillInfo SkillInfo {
        get {
            if (skillInfo == null && skillBaseId > 0) {
                // The actor's transform level range is passed when GetUnlockedActor returns an
                // actor, null otherwise.
                skillInfo = new SkillInfo(skillBaseId, Level, (Actor != null) ? Actor.mTransformLvRange : null);
            }
            return skillInfo;
        }
    }

    private SkillBase skillBase {
        get {
            // skillBase and skillHurt both go through SkillInfo, so reading either can build and
            // cache it.
            return SkillInfo != null ? SkillInfo.mSkillData : null;
        }
    }

    private SkillHurt skillHurt {
        get {
            return (SkillInfo != null) ? SkillInfo.mEffectData as SkillHurt : null;
        }
    }

    public HeroSkills HeroSkill {
        get {
            if (heroSkill == null && heroId > 0) {
                // For slot -1 the key is heroId * 100 - 1, e.g. 1199 for hero 12; artifact skills
                // have heroId 0 and get no row from this lookup.
                heroSkill = TableManager.GetInstance().GetData<HeroSkills>(heroId * 100 + skillSlot);
            }
            return heroSkill;
        }

        set {
            heroSkill = value;
        }
    }
    public HeroSkills Static { get { return HeroSkill; } }
    public int SkillType { get { return (HeroSkill != null) ? HeroSkill.HeroSkillType : 0; } }
    public bool can_upgrade { get { return HeroSkill != null; } }

    public int MaxLevel {
        get {
            // Without a hero-skill row MaxLevel is 1, while DeclareUIParam publishes skill_maxLv
            // as 0 in that case.
            return (HeroSkill != null) ? HeroSkill.lvmax : 1;
        }
    }

    public int DependSkillKey {
        get {
            return (HeroSkill != null) ? HeroSkill.linkSkill : 0;
        }
    }
    public int DependSkillType { get { return DependSkillKey; } }

    public bool IsMutexSkill {
        get {
            // Type 4 is the hero-skill type that MutexSkill matches against.
            return HeroSkill != null && HeroSkill.HeroSkillType == 4;
        }
    }

    public bool skillExist {
        get {
            // Artifact skills exist when their row loads; others need SkillInfo with skill data,
            // which this builds if needed.
            return ((askillId > 0) ? (ArtifactSkill != null) : (SkillInfo != null && SkillInfo.mSkillData != null));
        }
    }
    public bool valid { get { return skillExist; } }

    public string NextLvDesc {
        get {
            if (ArtifactSkill != null) {
                return Strings.LookUpDictionary(ArtifactSkill.NextDescKey, new string[0]);
            }
            if (skillBase != null) {
                // Declares this skill's energy cost as skill_cost, then looks up text 240100 and
                // completes it with no extra arguments.
                UIParamsPool.Instance.Declare("skill_cost", skillBase.costEnergy);
                string text = Strings.LookUpDictionary(240100, new string[0]);
                return Strings.DefaultComplateStr(text, new object[0]);
            }
            return string.Empty;
        }
    }

    public string SkillName {
        get {
            if (ArtifactSkill != null) {
                return Strings.LookUpDictionary(ArtifactSkill.NameKey, new string[0]);
            }
            if (skillBase != null) {
                return Strings.LookUpDictionary(skillBase.nameId, new string[0]);
            }
            return string.Empty;
        }
    }
    public string skillname { get { return SkillName; } }
    public string name { get { return SkillName; } }

    public string Descript {
        get {
            if (ArtifactSkill != null) {
                return Strings.LookUpDictionary(ArtifactSkill.DescKey, new string[0]);
            }
            if (skillBase != null) {
                return Strings.LookUpDictionary(skillBase.descId, new string[0]);
            }
            return string.Empty;
        }
    }

    public string FlvDesc {
        get {
            if (ArtifactSkill != null) {
                return Strings.LookUpDictionary(ArtifactSkill.FlavorKey, new string[0]);
            }
            if (skillBase != null) {
                return Strings.LookUpDictionary(skillBase.flavorDescId, new string[0]);
            }
            return string.Empty;
        }
    }

    public string icon {
        get {
            if (ArtifactSkill != null) {
                // Artifact skills return SkillDescription as the icon value; others return iconNum
                // from the skill data.
                return ArtifactSkill.SkillDescription;
            }
            if (SkillInfo != null && SkillInfo.mSkillData != null) {
                return SkillInfo.mSkillData.iconNum;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// For a type-4 skill with no prerequisite, this returns the first other type-4 root skill in
    /// slots 0–11 that the actor has learned. When there is none, it returns default(SkillMsg),
    /// where skillID is 0.
    /// </summary>
    public SkillMsg MutexSkill {
        get {
            if (HeroSkill == null || HeroSkill.HeroSkillType != 4 || DependSkillKey > 0 || Actor == null) {
                return default(SkillMsg);
            }
            for (int slot = 0; slot < 12; slot++) {
                // The skill's own slot is skipped so it can't be its own mutex partner.
                if (slot == skillSlot) {
                    continue;
                }
                HeroSkills skills = TableManager.GetInstance().GetData<HeroSkills>(HeroId * 100 + slot);
                if (skills != null && skills.linkSkill == 0 && skills.HeroSkillType == 4 && Actor.GetTalentLv(slot) > 0) {
                    return new SkillMsg(Actor, slot, Actor.GetTalentLv(slot));
                }
            }
            return default(SkillMsg);
        }
    }

    /// <summary>
    /// The prerequisite skill. linkSkill stores a hero-skill key, and % 100 recovers the slot, e.g. 1203
    /// gives slot 3. Type 2 skills fall back to the actor's transform skill.
    /// </summary>
    public SkillMsg DependSkill {
        get {
            if (HeroSkill == null || Actor == null) {
                return default(SkillMsg);
            }
            if (HeroSkill.linkSkill > 0) {
                return new SkillMsg(Actor, HeroSkill.linkSkill % 100, (Actor != null) ? Actor.GetTalentLv(HeroSkill.linkSkill % 100) : 0);
            }
            if (HeroSkill.HeroSkillType == 2) {
                return new SkillMsg(Actor, SkillManager.SkillType.Transform);
            }
            return default(SkillMsg);
        }
    }

    public void DeclareUIParam() {
        // Fetched once for used_point; other members look the actor up again through Actor.
        ActorData actor = HeroManager.GetInstance().GetUnlockedActor(HeroId);
        UIParamsPool.Instance.Declare("askill_id", askillId);
        UIParamsPool.Instance.Declare("skill_id", skillID);
        UIParamsPool.Instance.Declare("skill_lv", Level);
        UIParamsPool.Instance.Declare("skill_slot", skillSlot);
        UIParamsPool.Instance.Declare("skill_actualLv", actualLv);
        UIParamsPool.Instance.Declare("skill_type", (HeroSkill != null) ? HeroSkill.HeroSkillType : 0);
        UIParamsPool.Instance.Declare("hero_lv", heroLv);
        UIParamsPool.Instance.Declare("skill_maxLv", (HeroSkill != null) ? HeroSkill.lvmax : 0);
        UIParamsPool.Instance.Declare("used_point", UpgradeManager.UsedSkillPoint(actor));
        UIParamsPool.Instance.Declare("required_point", (HeroSkill != null) ? HeroSkill.SkillPoints : 0);

        SkillMsg prevSkill = DependSkill;
        // prev_locked is 1 only when a prerequisite exists and its learned level is below its max,
        // e.g. LevelNow 2 of MaxLevel 5 gives 1; no prerequisite or a maxed one gives 0.
        UIParamsPool.Instance.Declare("prev_locked", (prevSkill.skillID <= 0 || prevSkill.LevelNow >= prevSkill.MaxLevel) ? 0 : 1);
        if (prevSkill.skillID > 0) {
            UIParamsPool.Instance.Declare("prev_skill", prevSkill.SkillName);
        }
        else {
            // Without a prerequisite, prev_skill is the number 0 instead of a name; mutex_skill
            // below follows the same rule.
            UIParamsPool.Instance.Declare("prev_skill", 0);
        }

        SkillMsg mutexSkill = MutexSkill;
        if (mutexSkill.skillID > 0) {
            UIParamsPool.Instance.Declare("mutex_skill", mutexSkill.SkillName);
        }
        else {
            UIParamsPool.Instance.Declare("mutex_skill", 0);
        }
    }

    /// <summary>
    /// Writes the eight plain fields of each message into a JSON array; cached table rows are left
    /// out and rebuilt on access after DeserializeJson.
    /// </summary>
    public static string SerializeJson(params SkillMsg[] msgs) {
        JArray array = new JArray();
        for (int i = 0; i < msgs.Length; i++) {
            SkillMsg msg = msgs[i];
            JObject obj = new JObject();
            obj.Add("heroId", msg.heroId);
            obj.Add("skillBaseId", msg.skillBaseId);
            obj.Add("skillLv", msg.skillLv);
            obj.Add("skillSlot", msg.skillSlot);
            obj.Add("heroLv", msg.heroLv);
            obj.Add("actualLv", msg.actualLv);
            obj.Add("askillId", msg.askillId);
            obj.Add("enableUpgrade", msg.enableUpgrade);
            array.Add(obj);
        }
        return Newtonsoft.Json.JsonConvert.SerializeObject(array);
    }

    public static SkillMsg[] DeserializeJson(string json) {
        try {
            // A JSON value that isn't an array fails the cast, and that, like a parse error, is
            // logged and turns into a null result rather than an empty array.
            JArray array = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(json);
            SkillMsg[] result = new SkillMsg[array.Count];
            for (int i = 0; i < array.Count; i++) {
                JToken token = array.GetItem(i);
                SkillMsg msg;
                msg.heroId = token.Value<int>("heroId");
                msg.skillBaseId = token.Value<int>("skillBaseId");
                msg.skillLv = token.Value<int>("skillLv");
                msg.skillSlot = token.Value<int>("skillSlot");
                msg.heroLv = token.Value<int>("heroLv");
                msg.actualLv = token.Value<int>("actualLv");
                msg.askillId = token.Value<int>("askillId");
                msg.enableUpgrade = token.Value<bool>("enableUpgrade");
                // A struct local must have every field assigned before it is copied into the
                // array, so the cached rows are set to null explicitly.
                msg.skillInfo = null;
                msg.artifactSkill = null;
                msg.heroSkill = null;
                result[i] = msg;
            }
            return result;
        }
        catch (Exception ex) {
            LogManager.GetInstance().LogException("Show Skill Info Exception", ex, LogManager.ModuleFilter.Default, null);
            return null;
        }
    }
}
