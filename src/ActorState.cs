/*
 * Tracks which base-layer Animator state an actor is in by comparing each call's state name hash
 * with the stored one, and reacts when it changes. The owner calls UpdateState repeatedly. A
 * change records the previous state and runs OnStateChange, which tells the ActorDummy about idle,
 * hit-recovery and behead-exit transitions. Once the die state has played to its end, the dummy is
 * reborn or removed. The other methods read timing, tag and skill slot data from the same layer
 * for other systems.
 */
using UnityEngine;

/// <summary>
/// 角色状态
/// </summary>
public class ActorState
{
    /// <summary>
    /// 认可的skill动作
    /// 与配置表skill.bytes中statename对应
    /// </summary>
    public static int[] SKILL_ANIMATION_HASH = {
													Animator.StringToHash("Skill 0"),
													Animator.StringToHash("Skill 1"),
													Animator.StringToHash("Skill 2"),
													Animator.StringToHash("Skill 3"),
													Animator.StringToHash("Skill 4"),
													Animator.StringToHash("Skill 5"),
												  };
    /// <summary>
    /// Returns the SKILL_ANIMATION_HASH array itself rather than a copy, so a write through either
    /// name changes both.
    /// </summary>
    public static int[] ACTION_TRIGGER_MAP { get { return SKILL_ANIMATION_HASH; } }

    /// <summary>
    /// Most values are compared with AnimatorStateInfo.nameHash, so each must match the hash of its
    /// state name in the controller. tag_skill is matched against a tag hash instead, in
    /// CanPlayEndingSkill.
    /// </summary>
    public enum StateHash: int
    {
        hash_idle       = -178524345,
        hash_show       = 460424019,
        hash_die        = -1611975250,
        hash_hit        = -62788552,
        hash_run        = -152736071,
        hash_jump       = 72097763,
        hash_hjump      = -370102168,
        hash_dizzy      = -862100231,
        hash_attack     = 1156809592,
        hash_skill01    = -410087201,
        hash_skill02    = 2122826085,
        hash_skill03    = 159445491,
        hash_skill04    = -1746639792,
        hash_skill05    = -521972538,
        hash_trans_show = -991438910,

        tag_skill       = 1581114487,
    }

    private Animator m_animator;

    private ActorDummy m_dummy;

    /// <summary>
    /// Holds the state that was just left, so OnStateChange can react to transitions out of a
    /// state, such as clearing IsHit after hash_hit.
    /// </summary>
    private StateHash m_lastState   = StateHash.hash_idle;

    private StateHash m_currentState= StateHash.hash_idle;

    public StateHash State { get { return m_currentState; } }
    public StateHash curStateHashName { get { return m_currentState; } }

    public ActorState(Animator a, ActorDummy dummy)
    {
        m_animator = a;
        m_dummy = dummy;
    }

    ~ActorState()
    {
        m_animator = null;
        m_dummy = null;
    }


    /// <summary>
    /// 更新状态
    /// </summary>
	public void UpdateState()
	{
        // Only layer 0 is read, so states on other layers never count as a change.
        AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
        // Casting any hash gives a valid enum value, so states outside the enum are still tracked
        // and simply match none of the checks.
        StateHash temp_state_hash = (StateHash)info.nameHash;
		if (temp_state_hash != m_currentState)
        {
            m_lastState = m_currentState;
            m_currentState = temp_state_hash;
            OnStateChange();
        }

        //角色死亡播放到最后一帧时，删除actor
        if (m_currentState == StateHash.hash_die && GetNomalizedTime() >= 1.0f && m_dummy.IsDead)
        {
            // While a behead sequence runs, the dead actor stays on its last frame; removal waits
            // until BeheadSystem is absent or no longer beheading.
            if (!BeheadSystem.GetInstance() || !BeheadSystem.GetInstance().IsBeheading)
            {
                // A remaining reborn count takes priority: Reborn is called and RemoveActor is
                // skipped.
                if (m_dummy.RebornCount > 0)
                {
                    m_dummy.Reborn();
                    return;
                }
                m_dummy.RemoveActor();
            }
        }
	}

    /// <summary>
    /// 状态切换时
    /// </summary>
    private void OnStateChange()
    {
        // On entering idle, a show-to-idle transition first signals that the hero show has ended,
        // then the idle callback runs for every entry into idle.
        if (m_currentState == StateHash.hash_idle)
        {
            if(m_lastState == StateHash.hash_show)
            {
                m_dummy.OnHeroShowEnd();
            }
            m_dummy.OnIdel();
        }

        if (m_lastState == StateHash.hash_idle)
        {
            m_dummy.IsIdle = false;
        }

        // On leaving hit, IsHit is cleared and the dummy may be paused by either condition below.
        // Both conditions are skipped when GGameLogic.CurrentMode equals 131073 or the dummy is
        // dead.
        if (m_lastState == StateHash.hash_hit)
        {
            m_dummy.IsHit = false;
            //boss存活，上一个招式不是变身，被打则暂停
            if (GGameLogic.CurrentMode != 131073 && !m_dummy.IsDead && !m_dummy.IsInBehead && BeheadSystem.GetInstance() != null && BeheadSystem.GetInstance().PauseOnHit)
            {
                m_dummy.Pause(true);
            }

            //boss死亡时，打一个，暂停一下
            if (GGameLogic.CurrentMode != 131073 && !m_dummy.IsDead && BeheadSystem.GetInstance() != null && BeheadSystem.GetInstance().m_killed_monster>0)
            {
                m_dummy.Pause(true);
            }
        }

        // A dummy in behead leaves it once BeheadSystem reports IsBeheadEnd, but not while
        // entering skill04, skill05 or trans_show. Because this runs only on a state change, a
        // later change out of those states is needed to finish. The steps then run in order: move
        // to the fight round transform, unpause, clear IsInBehead.
        if (m_dummy.IsInBehead)
        {
            if (BeheadSystem.GetInstance().IsBeheadEnd)
            {
                if (m_currentState != StateHash.hash_skill04 
                && m_currentState != StateHash.hash_skill05 
                && m_currentState != StateHash.hash_trans_show)
                {
                    m_dummy.UpdatePosition(BattleSceneManager.GetInstance().GetFightRoundTrans());
                    m_dummy.Pause(false);
                    m_dummy.IsInBehead = false;
                }
            }
        }
    }
    
    /// <summary>
    /// 是否可以播放终结技
    /// 当动作播放到容器末尾时，才可以使用终结技
    /// </summary>
    /// <returns></returns>
    public bool CanPlayEndingSkill()
    {
        // Reads the tag hash, not the name hash. The literal equals StateHash.tag_skill, so any
        // state carrying that tag allows the ending skill.
        int hash = m_animator.GetCurrentAnimatorStateInfo(0).tagHash;
        return hash == 1581114487;
    }

    /// <summary>
    /// 是否处于某状态
    /// </summary>
	public bool IsState(StateHash a)
	{
		return a == m_currentState;
	}

    /// <summary>
    /// Maps attack to slot 0 and skill01 to skill05 to slots 1 to 5, with trans_show sharing slot
    /// 5. Any other state returns int.MaxValue.
    /// </summary>
    public int GetCurrentSkillSlot()
    {
        switch (m_currentState)
        {
            case StateHash.hash_attack:
                return 0;
            case StateHash.hash_skill01:
                return 1;
            case StateHash.hash_skill02:
                return 2;
            case StateHash.hash_skill03:
                return 3;
            case StateHash.hash_skill04:
                return 4;
            case StateHash.hash_skill05:
            case StateHash.hash_trans_show:
                return 5;
			default:
				break;
        }
        return int.MaxValue;
    }

    /// <summary>
    /// 获得当前动作总时间
    /// </summary>
    /// <returns></returns>
    public float GetCurrentAnimationLength()
    {
        AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
        return info.length;
    }

    /// <summary>
    /// 获得下个动作总时间
    /// </summary>
    /// <returns></returns>
    public float GetNextAnimationLength()
    {
        // Reads the state the layer is transitioning into, so it describes a real state only
        // during a transition.
        AnimatorStateInfo info = m_animator.GetNextAnimatorStateInfo(0);
        return info.length;
    }

    /// <summary>
    /// 获得动作时间
    /// </summary>
    /// <returns></returns>
    public float GetCurrentTime()
    {
        AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
        // Drops the whole loops and scales the fraction by the clip length. For example,
        // normalizedTime 2.25 with length 4 gives 0.25 * 4 = 1 second into the current loop.
        float time = (info.normalizedTime - (int)info.normalizedTime) * info.length;
        return time;
    }

    /// <summary>
    /// 获得动作归一化时间
    /// </summary>
    /// <returns></returns>
    public float GetNomalizedTime()
    {
        AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
        // The value is not wrapped; anything above 1 counts completed loops, which the die check
        // in UpdateState relies on.
        return info.normalizedTime;
    }
}
