/*
 * Adds configured special behaviour to one monster: extra soul drops on hits, an hp factor,
 * limited rebirths and a monster summoned on final death. Init must run first; it reads each JSON
 * entry's id and fills the matching setting. The battle code calls BeHit and OnDie. A false result
 * from OnDie means the death is deferred: it sets a flag that Update handles on a later frame,
 * once BeheadSystem is not in its pile state. Update then pauses the battle, replays the death
 * animation and starts the Reborn coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 描述怪物的特殊效果。比如咒术之神100级怪物的特殊效果。
/// </summary>
public class AIExtraEffect : MonoBehaviour
{
    //拥有者
    private ActorDummy mtarget;
    //死亡次数。
    private int dieNumber = 0;
    //掉落修仙值。
    private AIDropSoul aiDropSoul = new AIDropSoul();
    //死亡复生
    private AIReborn aiReborn = new AIReborn();
    //死亡召唤怪物。
    int summonMonsterId = 0;
    /// <summary>
    /// Hit count at which one extra soul drops. A value of 0 never matches, since the count is at
    /// least 1 when compared.
    /// </summary>
    private int halfHpSummonCnt = 0;
    //召唤的怪物。
    [NonSerialized]
    public ActorDummy summonMonster;

    //怪物的血量系数。
    private float slashFactor = 1;

    private void Update()
    {
        if (aiReborn.refreshOnNextFrame && !BeheadSystem.GetInstance().IsEnterPile)
        {
            // Cleared first so the revival runs once per rebirth. The other actors are paused
            // while only the owner is resumed for the death animation.
            aiReborn.refreshOnNextFrame = false;
            BattleSceneManager.GetInstance().PauseActors();
            mtarget.Resume(true);
            mtarget.buffPool.Clear();
            mtarget.PlayAnimation("Die", true);
            StartCoroutine(Reborn());
        }
    }
    
    /// <summary>
    /// Entry ids map to settings: 1 drops X souls every N hits; 2 gives slashFactor = X * 0.01 + 1,
    /// so X = 50 gives 1.5; 3 sets rbPercent = X * 0.01 and rbCount = Z; 4 sets the summon id from
    /// X; 5 sets the extra-drop hit count from N. Unknown ids are skipped. A missing key or
    /// non-numeric value throws and is logged, and the entries read before it stay in effect.
    /// </summary>
    public bool Init(ActorDummy x, JArray AIarray)
    {
        //解析怪物的AI配置。
        try 
        {
            mtarget = x;
            for (int i = 0; i < AIarray.Count; i++)
            {
                JObject obj = (JObject)AIarray[i];
                int Id = int.Parse(obj["id"].ToString());
                switch (Id)
                {
                    case 1:
                    aiDropSoul.dropsoul_number = int.Parse(obj["N"].ToString());
                    aiDropSoul.dropsoul_value = int.Parse(obj["X"].ToString());
                    break;
                    case 2:
                    slashFactor = int.Parse(obj["X"].ToString()) * 0.01f + 1;
                    break;
                    case 3:
                    aiReborn.rbPercent = int.Parse(obj["X"].ToString()) * 0.01f;
                    aiReborn.rbCount = int.Parse(obj["Z"].ToString());
                    break;
                    case 4:
                    summonMonsterId = int.Parse(obj["X"].ToString());
                    break;
                    case 5:
                    halfHpSummonCnt = int.Parse(obj["N"].ToString());
                    break;
                    default:
                    break;
                }
            }

            return true;
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException("怪物特殊AI逻辑配置错误.", e, LogManager.ModuleFilter.AI, x);
            return false;
        }
    }

    //受击。
    public void BeHit()
    {
        dieNumber ++;
        // With dropsoul_number 3 and dropsoul_value 2, the 3rd, 6th and 9th calls each drop two
        // souls. A dropsoul_number of 0 turns this off.
        if (aiDropSoul.dropsoul_number != 0 && dieNumber % aiDropSoul.dropsoul_number == 0)
        {
            for (int i = 0; i < aiDropSoul.dropsoul_value; i++)
            {
                DropManager.Instance.showDropSoul_Normal(mtarget.dummyObject.transform.position);
            }
        }

        //精英怪死亡掉落
        if(dieNumber == halfHpSummonCnt)
        {
            DropManager.Instance.showDropSoul_Normal(mtarget.dummyObject.transform.position);
        }
    }

    //死亡。
    public bool OnDie()
    {
        // A rebirth already pending keeps the monster alive again without spending another count.
        if (aiReborn.refreshOnNextFrame)
        {
            //复生。
            return false;
        }
        else
        {
            // Each remaining rebirth is spent here, and Update revives the monster on a later
            // frame rather than now.
            if (aiReborn.rbCount > 0)
            {
                //复活一次。
                aiReborn.rbCount--;
                //添加复生at.
                aiReborn.refreshOnNextFrame = true;
                return false;
            } //else
        } //if
        //死亡召唤。
        if(summonMonsterId != 0)
        {
            //创建监控者怪物。
            summonMonster = SummonMonster();
            if (summonMonster != null)
            {
                // The summon is created inactive, and nothing in this class activates it again.
                summonMonster.gameObject.SetActive(false);
            }
        }
        return true;
    }

    public IEnumerator Reborn() 
    {  
        ///复位重生。
        mtarget.InitPassivitySkillBuffs();
        BattleBuffManager.GetInstance().AddBattleBuff(mtarget, BattleBuffManager.GetInstance().HeroBuffs);
        BattleBuffManager.GetInstance().AddBattleBuff(mtarget, BattleBuffManager.GetInstance().MonsterBuffs);
        mtarget.headInfo.show(false);
        // Restores a fraction of the value at index 0 of mFightAttribute. With rbPercent 0.3, that is 30% of
        // hp.
        mtarget.ChangeHp(mtarget.actorData.mFightAttribute[0].hp * aiReborn.rbPercent, DamageInfoManager.NumberLevel.Normal);
        // The head info stays hidden for three seconds before the Show trigger plays.
        yield return new WaitForSeconds(3);
        mtarget.headInfo.show(true);
        mtarget.currentAnimator.SetTrigger("Show");
    }
    private struct AIDropSoul
    {
        public int dropsoul_number;
        public int dropsoul_value;
    }

    private struct AIReborn
    {
        public float rbPercent;
        public int rbCount;
        public bool refreshOnNextFrame;
    }

    //获取怪灭的血量系数。
    public float GetSlashFactor()
    {
        return this.slashFactor;
    }

    /// <summary>
    /// 召唤怪物。
    /// </summary>
    protected ActorDummy SummonMonster()
    {
        if (summonMonsterId == 0)
        {
            return null;
        }
        ElviTix.TableUtility.Monster data = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Monster), summonMonsterId) as ElviTix.TableUtility.Monster;
        MonsterDummy summon = MonsterManager.GetInstance().CreateMonsterDummy(BattleSceneManager.GetInstance().curRound, data.ModelName, mtarget.actorData.mnQualityLevel, data);
        if (null != summon)
        {
            //有可能是监控者怪物。
            if (BeheadSystem.GetInstance().IsEnterPile)
            {
                summon.Pause(true);
            }

            //设置属性。
            for (int i = 0; i < data.StatusData.Length && i < 3; i++)
            {
                //key: F000025 技能怪物属性基础系数
                summon.actorData.m_gainAppendCoefficients[i] = data.StatusData[i] * 0.01f;
            }
            //META等级怪物 攻击、防御属性加成
            if (GGameLogic.mainMapLevelId == (int)ElviTix.Teleport.MapType.Meta && SkyPath.instance.fightStage != null)
            {
                // On the Meta map, indices 0 and 2 are scaled by the tower multiplier, and index 1
                // keeps the value set above.
                summon.actorData.m_gainAppendCoefficients[0] *= SkyPath.instance.fightStage.dataTower.m_Multiplier;
                summon.actorData.m_gainAppendCoefficients[2] *= SkyPath.instance.fightStage.dataTower.m_Multiplier;
            }
            //设定属性。
            summon.actorData.ResetTalentSkill(data.ActiveSkill, data.InnateSkill, data.PassiveSkill);
            summon.ParseExtraEffectAI(data.StartBattle);
            summon.actorData.UpdateFightAttribute();
            // Attack is added to mp after UpdateFightAttribute, so the recalculation runs before
            // the addition.
            summon.actorData.mFightAttribute[0].mp += data.Attack;
            //创建模型和资源。
            BattleSceneManager.GetInstance().CreateModelResourceImmediately(summon);
            //特殊颜色。
            summon.SetModelSpecialColor(data);
            //特效。
            summon.SetModelSpecialEffect(data);
            //有可能是监控者怪物。
            if (BeheadSystem.GetInstance().IsEnterPile)
            {
                summon.SetLayer(mtarget);
            }
            //战斗buff。
            summon.InitPassivitySkillBuffs();
            BattleBuffManager.GetInstance().AddBattleBuff(summon, BattleBuffManager.GetInstance().MonsterBuffs);
            BattleBuffManager.GetInstance().AddBattleBuff(summon, BattleBuffManager.GetInstance().HeroBuffs);
            //设置其位置。
            Transform round = BattleSceneManager.GetInstance().GetFightRoundTrans();
            // A summon with the same mjobType as its owner takes the owner's aqj. Otherwise the offset is
            // computed.
            if (summon.actorData.mjobType == mtarget.actorData.mjobType)
            {
                summon.aqj = mtarget.aqj;
            }
            else
            {
                BattlePerform.SetActorZOffset(summon);
            }
            // The position is found only after the aqj or z offset is settled, and the summon then
            // faces the same way as its owner.
            BattlePerform.FindActorPosition(round, summon);
            summon.UpdatePosition(round);
            summon.dummyObject.transform.rotation = mtarget.dummyObject.transform.rotation;
            summon.InitHpMpInfo();
            //重置伤害率的计算。
            BeheadSystem.GetInstance().MonsterSumEndingSkillHurt();
            BeheadSystem.GetInstance().HeroSumEndingSkillHurt();            
            
            // Called last, once the summon has its model, buffs, position and hp info.
            BattleSceneManager.GetInstance()._ai.ResetAISolution();
        }
        return summon;
    }
}
