/*
 * Drives skill effect events and the move-to-target lunge for one actor from its Update loop.
 * Setting EventSource loads a SkillEvents list. On each frame, play time advances by deltaTime
 * scaled by the animator speed, and every event whose Time has passed is dispatched in list order
 * through SkillEventCallback. Move events set a start and end pose plus a duration, and Update
 * interpolates the ActorDummy's position and rotation until that duration elapses. SetActorDummy
 * must be called before Update runs with an event source or a move in progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationListener : MonoBehaviour
{
    private ActorDummy m_actor_dummy;					//角色Actor

    /// <summary>
    /// Duration of the current move in animator-scaled seconds. Zero means no move is in progress,
    /// and Update sets it back to zero when a move finishes.
    /// </summary>
    private float m_move_length = 0;					//移动距离

    private float m_move_elapsed = 0;					//移动时间

    private List<SkillEvent> m_all_event;				//特效事件列表

    private float m_playtime = 0.0f;					//播放时间

    /// <summary>
    /// Index of the next event to fire; together with m_end_index it bounds the dispatch loop.
    /// </summary>
    private int m_start_index = 0;						//播放到某个点

    private int m_end_index;							//播放到某个点

    private SkillEvents m_es;							//特效事件

    private Vector3 m_start_pos = Vector3.zero;			//开始位置

    private Vector3 m_end_pos = Vector3.zero;			//结束位置

    private Quaternion m_start_quaternion = Quaternion.identity;	//开始方向
    private Quaternion m_end_quaternion = Quaternion.identity;		//结束方向

    /// <summary>
    /// Assigning a source cancels any lunge in progress and restarts dispatch from the first event.
    /// Assigning null only cancels the move and stops dispatch.
    /// </summary>
    public SkillEvents EventSource
    {
        get { return m_es; }
        set
        {
            m_es = value;
            m_move_length = 0;
            if (m_es != null)
            {
                m_all_event = m_es.Events;
                m_start_index = 0;
                m_end_index = m_all_event.Count;
                m_playtime = 0f;
            }
        }
    }

    ~AnimationListener()
    {
        m_actor_dummy = null;
    }

    void Start()
    {
    }

    /// <summary>
    /// Re-enabling the component cancels any move that was in progress when it was disabled.
    /// </summary>
    void OnEnable()
    {
        m_move_length = 0;
    }

	/// <summary>
	/// 模型在播放时，中校播放列表中特效
	/// </summary>
    void Update()
    {
        if (m_es != null)
        {
            // Play time follows the animator speed, so events fire later while the animator is
            // slowed and not at all while its speed is 0.
            m_playtime += Time.deltaTime * m_actor_dummy.Animator.speed;

            // The comparison is strict, so an event at time 0 fires on the first frame with
            // positive elapsed time. Several events can fire in one frame, but the loop stops at
            // the first event not yet due, so an event listed after a later one waits for it.
            while (m_start_index < m_end_index && m_playtime > m_all_event[m_start_index].Time) 
            {
				SkillEventCallback(m_all_event[m_start_index]);
                m_start_index++;
            }

            // Once every event has fired, the source is dropped, so the list is not replayed until
            // EventSource is assigned again.
            if (m_start_index >= m_end_index)
            {
                m_es = null;
            }
        }

		//不等于0 说明正在位移
        if (!m_move_length.Equals(0))
        {
            m_move_elapsed += Time.deltaTime * m_actor_dummy.Animator.speed;

            // Progress is elapsed time over duration: a duration of 0.5 with 0.2 elapsed places
            // the actor 40% of the way, with 40% of the rotation applied. The final frame snaps to
            // the end pose and clears the duration.
            if (m_move_length > m_move_elapsed)
            {
                m_actor_dummy.Position = Vector3.Lerp(m_start_pos, m_end_pos, m_move_elapsed / m_move_length);
                m_actor_dummy.Quaternion = Quaternion.Lerp(m_start_quaternion, m_end_quaternion, m_move_elapsed / m_move_length);
            }
            else 
            {
                m_actor_dummy.Position = m_end_pos;
                m_actor_dummy.Quaternion = m_end_quaternion;

                m_move_length = 0f;
            }
        }
    }

    public void SetActorDummy(ActorDummy a)
    {
        m_actor_dummy = a;
    }

	/// <summary>
	/// 特效事件回调
	/// </summary>
	/// <param name="se"></param>
    private void SkillEventCallback(SkillEvent se)
    {
        switch (se.Type)
        {
            case SkillEventType.SE_HIT:
                OnHitEventImp(se.Param);
                break;
            case SkillEventType.SE_SKILL_CREATE:
                OnCreateEffectImp((int)se.Param);
                break;
            case SkillEventType.SE_PERPARE_END:
                OnPerpareEndImp();
                break;
            case SkillEventType.SE_MOVE_FRONT:
                MoveForwardImp(se.Param);
                break;
            case SkillEventType.SE_MOVE_BACK:		//交换位置
                MoveBackwardImp(se.Param);
                break;
            case SkillEventType.SE_UPDATE_TARGET:	//更新攻击目标
                UpdateTargetImp();
                break;
        }
    }

    private void OnCreateEffectImp(int a)
    {
        // Effects are not created once the battle has finished.
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return;
        }

        m_actor_dummy.OnCreateEffectImp(a, m_actor_dummy.AttackTargetList);
    }

    private void OnHitEventImp(float a)
    {
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return;
        }

        m_actor_dummy.OnHitEventImp(m_actor_dummy.AttackTargetList, a);
    }

    private void OnPerpareEndImp()
    {
        if (BattleSceneManager.GetInstance().IsBattleFinished())
            return;
        // Only non-pet actors that are in a behead receive the prepare-end callback.
        if (!m_actor_dummy.Data.IsType(ActorType.Pet) && m_actor_dummy.IsInBehead)
            m_actor_dummy.OnPerpareEndImp();
    }

    /// <summary>
    /// 动作事件
    /// 向前移动
    /// </summary>
    /// <param name="a"></param>
    private void MoveForwardImp(float a)
    {
        // Without a main target, both stored positions become the current position, but no
        // duration is set, so no move starts.
        if (null != m_actor_dummy.MainTarget)
        {
			//获得模型当前坐标和方向
            m_start_pos = m_actor_dummy.Position;
			m_end_pos = m_actor_dummy.MainTarget.Position;
            m_start_quaternion = m_actor_dummy.Quaternion;
			
            //朝向.
            m_actor_dummy.Roll.transform.LookAt(m_actor_dummy.MainTarget.Position, Vector3.up);
            m_end_quaternion = m_actor_dummy.Quaternion;

            //向前移动0.25 * model的的radius
            float distance = 0;

            // Kind 0 selects the hero radius table and any other kind the monster radius table;
            // only element 0 is used.
            if (m_actor_dummy.MainTarget.Kind == 0)
            {
                distance = m_actor_dummy.MainTarget.Data.ModelData.HeroRadius[0] * 0.25f;
            }
            else
            {
                distance = m_actor_dummy.MainTarget.Data.ModelData.MonsterRadius[0] * 0.25f;
            }

			//方向向量 因为y坐标一样 所以不有计算方向向量的长度
            Vector3 dir = m_start_pos - m_end_pos;

            // The end point is pulled back only when the attacker starts farther away than the
            // offset. For example, a radius of 2 gives 0.5, so an attacker 5 units away ends 0.5
            // units short of the target.
            if (dir.magnitude > distance)
            {
                m_end_pos = m_end_pos + dir.normalized * distance;//就是向前移动25%
            }

            // The event parameter is a percentage of the current clip length: a 2-second clip with
            // parameter 30 gives 2 * 30 * 0.01 = 0.6 seconds of movement.
            m_move_length = m_actor_dummy.State.GetCurrentAnimationLength() * a * 0.01f;
            m_move_elapsed = 0f;
        }
        else
        {
            m_start_pos = m_actor_dummy.Position;
            m_end_pos = m_actor_dummy.Position;
        }
    }

    /// <summary>
    /// 动作事件
    /// 回到移动前的位置
    /// </summary>
    /// <param name="a"></param>
    private void MoveBackwardImp(float a)
    {
        // Swaps the stored poses so the actor travels back to where the last forward move began,
        // and snaps the rotation to the swapped start first. It relies on the poses left by the
        // preceding MoveForwardImp, and its duration follows the same percentage rule.
        Vector3 v3 = m_end_pos;
        m_end_pos = m_start_pos;
        m_start_pos = v3;

        Quaternion quaternion = m_end_quaternion;
        m_end_quaternion = m_start_quaternion;
        m_start_quaternion = quaternion;
        m_actor_dummy.Quaternion = m_start_quaternion;

        m_move_length = m_actor_dummy.State.GetCurrentAnimationLength() * a * 0.01f;
        m_move_elapsed = 0f;
    }

	/// <summary>
	/// 动作事件
	/// 更新Target
	/// </summary>
	private void UpdateTargetImp()
	{
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return;
        }

        // With buff 71, the current targets are kept while any of them is non-null and alive; a
        // new target is detected only when all are null or dead.
        if (m_actor_dummy.AttackAbility.HasBuff(71))
        {
            List<ActorDummy> allList = m_actor_dummy.AttackTargetList.AllTargets;
            for (int i = 0; i < allList.Count; i++)
            {
                if (null != allList[i] && !allList[i].IsDead)
                {
                    return;
                }
            }
        }

        m_actor_dummy.DetectAttackTarget(m_actor_dummy.AttackTargetList);
	}

    /// <summary>
    /// These empty methods give animation events of these names a receiver; the real handling runs
    /// from the SkillEvents list in Update.
    /// </summary>
    void OnHitEvent()
    {
    }

    void OnCreateEffect(int a)
    {
    }

    void OnPerpareEnd()
    {
    }

    void MoveForward(float a)
    {

    }

    void MoveBackward(float a)
    {

    }

	void UpdateTarget()
	{

	}

	/// <summary>
	/// 释放技能或死亡
	/// </summary>
	/// <param name="status"></param>
    void OnBreakEvent(int status)
    {
        // Forwards the break status to the dummy unchanged.
        m_actor_dummy.OnBreakEvent(status);
    }
}
