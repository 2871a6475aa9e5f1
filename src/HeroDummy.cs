/*
 * Specialises ActorDummy for heroes. A hero treats monsters as enemies and the hero list as
 * friends. Each frame it checks whether the ending and transform skills have become usable and
 * updates the behead UI buttons. On death it removes itself from the hero list and reports to the
 * battle scene. LateUpdate runs the skill checks before updating the state tracker of the current
 * transform form, and pets skip the checks and button updates.
 */
using System;
using System.Collections.Generic;
using steam.util;
using UnityEngine;
using ElviTix.TableUtility;
using com.dratenix.comwow;
using com.elvitix.mo.message;

public class HeroDummy : ActorDummy
{
    public HeroDummy()
        : base()
    {

    }

    /// <summary>
    /// unity方法
    /// </summary>
    protected override void LateUpdate()
    {
        // The nested if applies only to non-pets. The single | evaluates both checks so each
        // updates its own button state, and the coroutines start when either check reports
        // readiness on this frame.
        if(!m_data.IsType(ActorType.Pet))
        if (CheckEndingSkill() | CheckTransformSkill())
        {
           StartCoroutine(BattleSceneManager.GetInstance().m_lucklyRewardKiller.OnHeroSkillReady(BeheadSystem.GetInstance().m_ai_follow_wait));
           StartCoroutine(BattleSceneManager.GetInstance().mAddBuffController.OnHeroSkillReady(BeheadSystem.GetInstance().m_ai_follow_wait));
        }
        
        // Only the ActorState of the active transform index is updated.
        m_actorStates[m_transformIndex].UpdateState();
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public override bool OnDie()
    {
        // A hero that can be reborn does not die here; returning false leaves every list
        // untouched.
        if(CanReborn())
        {
            return false;
        }
        // Before the base death runs, the hero is cleared from selection, marked not alive in
        // SkyPath if it is not a pet, moved from the hero list to the dead list, and reported to
        // the battle scene.
        if(this == HeroManager.GetInstance().SelectedHero)
        {
            HeroManager.GetInstance().SelectedHero = null;
        }
        if(!Data.IsType(ActorType.Pet)&& SkyPath.Instance !=null)
        {
            SkyPath.Instance.MarkHeroLife(Data.HeroId,false);
        }
        HeroManager.GetInstance().HeroList.Remove(this);
        BattleSceneManager.GetInstance().DeadList.Add(this);
        BattleSceneManager.GetInstance().OnHeroDie(this);
        return base.OnDie();
    }

    public override void OnIdel()
    {
        BattleSceneManager.GetInstance().m_lucklyRewardKiller.OnJudgment(this);
        base.OnIdel();
    }

    /// <summary>
    /// 检查是否位于寻路点
	/// 是否胜利
    /// </summary>
    public override bool CheckAttackDistance()
    {
        // Returns true only when monsters remain, the battle is in progress and FindActorPosition
        // returns Vector3.zero. Otherwise the hero starts moving to the returned position, the pet
        // is checked too, and the result is false.
        if (MonsterManager.GetInstance().MonsterList.Count == 0)
            return false;
        if (BattleSceneManager.GetInstance().IsBattleFinished() || BattleSceneManager.GetInstance().IsBeforeBattle())
            return false;

        Transform startRound = BattleSceneManager.GetInstance().GetFightRoundTrans();
        Vector3 pos = BattlePerform.FindActorPosition(startRound, this);
        if (!Vector3.zero.Equals(pos))
        {
            StartMove(pos);

            //伙伴也移动
            if (PetManager.GetInstance().Pet != null)
                PetManager.GetInstance().Pet.CheckAttackDistance();
            return false;
        }
        return true;
    }

    protected override bool CheckEndingSkill()
    {
        bool temp = false;
        // True is returned only on the call where the ending skill slot becomes usable. When the
        // slot turns unusable again, the button is disabled but the result is false.
        if (!m_canUseEndingSkill)
        {
			//近战和远程都适用
            if (CanUseSkill(SkillManager.EndingSkillSlot))
            {
                EnableEndingSkill(true);
                temp = true;
            }
        }
        else if (!CanUseSkill(SkillManager.EndingSkillSlot))
        {
            EnableEndingSkill(false);
        }
        return temp;
    }

    /// <summary>
    /// 更新总按钮和分按钮状态数据
    /// </summary>
    /// <param name="a"></param>
    public override void EnableEndingSkill(bool a)
    {
        if (m_data.IsType(ActorType.Pet))
            return;

        if (a)
        {
			//延时为0
            m_canUseEndingSkill = true; //总按钮启用
            // A cooldown value of 0 enables this hero's button. The disable branch sets 1, but
            // only while m_killed_monster is 0.
            BeheadSystem.GetInstance().m_beheadUI.setSkillButtonCD(this, 0);  //单个按钮启用
        }
        else
        {
			//延时为1
            m_canUseEndingSkill = false;
            if(BeheadSystem.GetInstance().m_killed_monster == 0)
            BeheadSystem.GetInstance().m_beheadUI.setSkillButtonCD(this, 1);
        }

    }

    /// <summary>
    /// 检查变身技
    /// </summary>
    /// <returns>是否是变身技</returns>
    protected override bool CheckTransformSkill()
    {
		// Heroes that cannot transform never enable the transform button.
		if (!m_data.ActorTransforable())
		{
			return false;
		}
		 
        bool flag = false;
        // The button is enabled only in base form (index 0), when the slot is usable and
        // GetFriendsTransfer is false for this hero. Once enabled, it is disabled when the hero is
        // in form 1, when the slot becomes unusable, or when that check turns true.
        if (!m_send_end_skill)
        {
            if (this.m_transformIndex == 0)
            {
                if (CanUseSkill(SkillManager.TransformSkillSlot) && BattleSceneManager.GetInstance().GetFriendsTransfer(this) == false)
                {
                    EnableTransformSkill(true);
                    flag = true;
                }
            }
        }
        else if (this.m_transformIndex == 1 || CanUseSkill(SkillManager.TransformSkillSlot) == false || BattleSceneManager.GetInstance().GetFriendsTransfer(this) == true)
        {
            EnableTransformSkill(false);
        }
        return flag;
    }

    public override void EnableTransformSkill(bool a)
    {
        if (m_data.IsType(ActorType.Pet))
            return;

        if (a)
        {
            //使能变身手动技能
            m_send_end_skill = true;
        }
        else
        {
            //禁止变身手动技能
            m_send_end_skill = false;
        }
        //刷新按钮界面
        BeheadSystem.GetInstance().m_beheadUI.enableTransform(this, a);
    }

    /// <summary>
    /// 特效回调函数
    /// </summary>
    private void onGuideEffectCallback(Effect.EventType a, Effect b, GameObject obj)
    {
        if (a == Effect.EventType.Play)
        {
            // On play, the effect is moved to layer 13 and kept alive; other event types are
            // ignored.
            b.Layer = 13;
            b.KeepAlive = true;
        }
    }
    public override List<ActorDummy> GetEnemyList()
    {
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            // After the battle ends, a new empty list is returned, so callers see no enemies.
            return new List<ActorDummy>();
        }
        return MonsterManager.GetInstance().MonsterList;
    }

    public override List<ActorDummy> GetFriendList()
    {
        return HeroManager.GetInstance().HeroList;
    }
    public override bool IsMonster()
    {
        return false;
    }
}
