/*
 * Gathers battle-wide buffs for the hero side and the monster side into two lists kept on a single
 * lazily created instance, and later hands them out to individual actors. InitHeroBuff and
 * InitMonsterBuff rebuild each list from the passive skills and fetter tables of the actors that
 * HeroManager and MonsterManager hold at that moment. The hero list also gets the buff ids listed
 * on the current dungeon's schedule row. AddHeroShowHandBuff and AddMonsterShowHandBuff append to
 * these lists, so they must run after the matching Init call, or the next Init drops what they
 * added. AddBattleBuff then walks a list and decides, buff by buff, whether one target receives
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleBuffManager
{
    /// <summary>
    /// Hero-side shared buffs. HeroBuffs, BATTLE_START and m_PassiveSkillBuffManager all return
    /// this same list.
    /// </summary>
    private List<BattleBuff> m_battleBuffs = new List<BattleBuff>();
    /// <summary>
    /// Monster-side shared buffs, returned by both MonsterBuffs and ROUND_START.
    /// </summary>
    private List<BattleBuff> m_battleMonsterBuffs = new List<BattleBuff>();
    private static BattleBuffManager instance;

    /// <summary>
    /// The instance is created on the first call. Both lists then live on between battles until an
    /// Init method replaces them.
    /// </summary>
    public static BattleBuffManager GetInstance()
    {
        if (BattleBuffManager.instance == null)
        {
            BattleBuffManager.instance = new BattleBuffManager();
        }
        return BattleBuffManager.instance;
    }

    public List<BattleBuff> HeroBuffs
    {
        get
        {
            return m_battleBuffs;
        }
    }

    public List<BattleBuff> MonsterBuffs
    {
        get
        {
            return m_battleMonsterBuffs;
        }
    }
    /// <summary>
    /// Despite its name, this returns the hero-side list, exactly as HeroBuffs does.
    /// </summary>
    public List<BattleBuff> BATTLE_START { get { return m_battleBuffs; } }
    public List<BattleBuff> m_PassiveSkillBuffManager { get { return m_battleBuffs; } }
    /// <summary>
    /// Despite its name, this returns the monster-side list, exactly as MonsterBuffs does.
    /// </summary>
    public List<BattleBuff> ROUND_START { get { return m_battleMonsterBuffs; } }

    public void InitHeroBuff()
    {
        m_battleBuffs.Clear();
        // The list is replaced by a fresh one here, so the Clear above only empties the old list,
        // and any reference taken earlier from HeroBuffs keeps the old contents.
        m_battleBuffs = this.ParsePassivitySkill(HeroManager.GetInstance().heroList);
        // The schedule row is looked up by the current dungeon id. When the row is missing or its
        // buffs string is empty, only the passive-skill buffs are kept.
        ElviTix.TableUtility.DungeonSchedule dataByKey = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>((int)DataManager.Instance.fbData.curDungeonId);
        if (dataByKey != null && !Strings.IsEmpty(dataByKey.buffs))
        {
            int[] array = GHelper.toIntArray(dataByKey.buffs);
            for (int i = 0; i < array.Length; i++)
            {
                ElviTix.TableUtility.TableBuff dataByKey2 = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), array[i]);
                // These buffs have a null owner, so AddBattleBuff gives kind 7 or 8 to a target on
                // either side, with the target as its own source. Their kind is not filtered here
                // as it is for skill buffs.
                BattleBuff item = new BattleBuff(null, dataByKey2);
                m_battleBuffs.Add(item);
            }
        }
    }

    public void InitMonsterBuff()
    {
        m_battleMonsterBuffs.Clear();
        // The list is replaced rather than refilled, so references taken earlier from MonsterBuffs keep the
        // old contents.
        m_battleMonsterBuffs = this.ParsePassivitySkill(MonsterManager.GetInstance().m_MonsterList);
    }

    /// <summary>
    /// Only skills whose two type fields equal 4 and 5 are read. Kinds 7, 8 and 38 become shared
    /// battle buffs, while kind 13 (unless valueType is 1) and negative kinds are stored on the actor
    /// itself in buffList.
    /// </summary>
    public List<BattleBuff> ParsePassivitySkill(List<ActorDummy> actors)
    {
        List<BattleBuff> list = new List<BattleBuff>();
        for (int i = 0; i < actors.Count; i++)
        {
            ActorDummy actorDummy = actors[i];
            // Null slots in the actor list are skipped, so the result may be shorter than the
            // number of actors.
            if (null != actorDummy)
            {
                List<SkillInfo> list2 = actorDummy.actorData.m_HeroSkillList;
                for (int j = 0; j < list2.Count; j++)
                {
                    if (list2[j].mSkillData.SkillType == 4 && list2[j].mSkillData.skillCategory == 5)
                    {
                        // One skill can carry several buff ids, and each is sorted into the shared
                        // list, the actor's buffList, or neither.
                        for (int k = 0; k < list2[j].mBuffIds.Count; k++)
                        {
                            int key = list2[j].mBuffIds[k];
                            ElviTix.TableUtility.TableBuff dataByKey = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), key);
                            // Any kind not matched by these three branches is dropped from both
                            // outputs.
                            if (dataByKey.m_BuffType == 7 || dataByKey.m_BuffType == 8 || dataByKey.m_BuffType == 38)
                            {
                                BattleBuff item = new BattleBuff(actorDummy, dataByKey);
                                list.Add(item);
                            }
                            else if (dataByKey.m_BuffType == 13 && dataByKey.valueType != 1)
                            {
                                actorDummy.buffList.Add(dataByKey);
                            }
                            else if (dataByKey.m_BuffType < 0)
                            {
                                actorDummy.buffList.Add(dataByKey);
                            }
                        }
                    }
                }
                // A nonzero fx names a Fetters row. Every id in its comma-separated
                // m_CompatibleTable becomes a shared buff owned by this actor, whatever its kind;
                // for example, "101,102" adds two entries.
                if (actorDummy.actorData.mHeroData.fx != 0)
                {
                    ElviTix.TableUtility.Fetters fetters = (ElviTix.TableUtility.Fetters)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Fetters), actorDummy.actorData.mHeroData.fx);
                    string[] array = fetters.m_CompatibleTable.Split(new char[]
                    {
                        ','
                    });
                    string[] array2 = array;
                    for (int l = 0; l < array2.Length; l++)
                    {
                        string s = array2[l];
                        // int.Parse throws on an empty or non-numeric piece, so m_CompatibleTable
                        // must hold only integers separated by commas, with no trailing comma.
                        int key2 = int.Parse(s);
                        ElviTix.TableUtility.TableBuff dataByKey2 = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), key2);
                        BattleBuff item2 = new BattleBuff(actorDummy, dataByKey2);
                        list.Add(item2);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Kind 7 applies only when the owner and target are on the same side, and kind 8 only when
    /// they are on opposite sides; a null owner applies either kind to any target. Kind 38 reaches
    /// only pets on the owner's side, and kind -2 applies when the target's mnHeroID matches the buff's
    /// m_HeroTableID.
    /// </summary>
    public void AddBattleBuff(ActorDummy target, List<BattleBuff> buffs)
    {
        // The target's side is read once, and each owned buff's owner side is compared against it.
        bool flag = target.IsMonster();
        // Only kinds 7, 8, 38 and -2 do anything here. Buffs of any other kind in the list are
        // passed over.
        for (int i = 0; i < buffs.Count; i++)
        {
            if (buffs[i].tableBuff.m_BuffType == 7)
            {
                if (buffs[i].rg == null)
                {
                    // With no owner, the target itself is passed as the source.
                    target.buffPool.AddBuff(buffs[i].tableBuff, target, null);
                }
                else
                {
                    if (flag == buffs[i].rg.IsMonster())
                    {
                        // Here the owner, not the target, is passed as the source.
                        target.buffPool.AddBuff(buffs[i].tableBuff, buffs[i].rg, null);
                    }
                }
            }
            else if (buffs[i].tableBuff.m_BuffType == 8)
            {
                if (buffs[i].rg == null)
                {
                    target.buffPool.AddBuff(buffs[i].tableBuff, target, null);
                }
                else if (flag != buffs[i].rg.IsMonster())
                {
                    target.buffPool.AddBuff(buffs[i].tableBuff, buffs[i].rg, null);
                }
            }
            else if (buffs[i].tableBuff.m_BuffType == 38)
            {
                // A null owner reaches any pet, with the target itself as source.
                if (target.actorData.IsType(ActorType.Pet) && (buffs[i].rg == null || flag == buffs[i].rg.IsMonster()))
                {
                    target.buffPool.AddBuff(buffs[i].tableBuff, buffs[i].rg ?? target, null);
                }
            }
            else if (buffs[i].tableBuff.m_BuffType == -2 && target.actorData.mnHeroID == buffs[i].tableBuff.m_HeroTableID)
            {
                // Skill buffs of negative kind go to the actor's buffList in ParsePassivitySkill,
                // so a kind -2 entry reaches this list only through a fetter table or the dungeon
                // schedule.
                target.buffPool.AddBuff(buffs[i].tableBuff, target, null);
            }
        }
    }

    /// <summary>
    /// Buffs 10461 and 10466 are added once for the whole side and owned by the first hero. Each is
    /// added only when it is of kind 7 or 8 with valueType equal to 1.
    /// </summary>
    public void AddHeroShowHandBuff()
    {
        // Without any hero, no heroList[0] exists to own the buffs, so nothing is added.
        if (HeroManager.GetInstance().heroList.Count == 0)
        {
            return;
        }
        // Each of the two ids is checked on its own, so zero, one or both buffs may be added.
        ElviTix.TableUtility.TableBuff dataByKey = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), 10461);
        if (dataByKey.m_BuffType == 7 || dataByKey.m_BuffType == 8)
        {
            if (dataByKey.valueType == 1)
            {
                // This is appended to the current hero list, so calling this twice without
                // InitHeroBuff in between adds the same buff twice.
                BattleBuff item = new BattleBuff(HeroManager.GetInstance().heroList[0], dataByKey);
                m_battleBuffs.Add(item);
            }
        }
        dataByKey = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), 10466);
        if (dataByKey.m_BuffType == 7 || dataByKey.m_BuffType == 8)
        {
            if (dataByKey.valueType == 1)
            {
                BattleBuff item2 = new BattleBuff(HeroManager.GetInstance().heroList[0], dataByKey);
                m_battleBuffs.Add(item2);
            }
        }
    }

    /// <summary>
    /// Mirrors AddHeroShowHandBuff for the monster side: the same two buff ids and checks, owned by
    /// m_MonsterList[0] and appended to the monster list.
    /// </summary>
    public void AddMonsterShowHandBuff()
    {
        // With no monster there is no owner, so nothing is added.
        if (MonsterManager.GetInstance().m_MonsterList.Count == 0)
        {
            return;
        }
        ElviTix.TableUtility.TableBuff dataByKey = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), 10461);
        if (dataByKey.m_BuffType == 7 || dataByKey.m_BuffType == 8)
        {
            if (dataByKey.valueType == 1)
            {
                BattleBuff item = new BattleBuff(MonsterManager.GetInstance().m_MonsterList[0], dataByKey);
                m_battleMonsterBuffs.Add(item);
            }
        }
        dataByKey = (ElviTix.TableUtility.TableBuff)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableBuff), 10466);
        if (dataByKey.m_BuffType == 7 || dataByKey.m_BuffType == 8)
        {
            if (dataByKey.valueType == 1)
            {
                BattleBuff item2 = new BattleBuff(MonsterManager.GetInstance().m_MonsterList[0], dataByKey);
                m_battleMonsterBuffs.Add(item2);
            }
        }
    }
}
