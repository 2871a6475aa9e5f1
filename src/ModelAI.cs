/*
 * Drives idle variation on an Animator model. While the layer-0 state is "idle" and showIdle is
 * set, Update fires a random non-idle trigger from stateNames every 3.5 s, skipping any index
 * whose bit is set in m_AnimMask. SetUIStatus prepares the model for display inside the UI by
 * disabling movement components, adding the render-queue helper, moving it to layer 5 and
 * validating its UIBox.
 */
using UnityEngine;
using TopGame.Core;
using TopGame.ED;
using com.game.module.test;
using com.game.data;
using com.game.module.Character;
using com.game.module.core;
using com.game.module.effect;
using com.game.module.fight;
using com.game.start;
using com.game.vo;
using com.game.manager;
using com.net;

public class ModelAI : MonoBehaviour
{
    /// <summary>
    /// 该位是为1表示该动作不响应，比如主角在城市没必要摆姿势
    /// </summary>
    public int m_AnimMask;
    private Animator m_Animator;
    /// <summary>
    /// Fetched lazily, so the getter works even before Start.
    /// </summary>
    public UnityEngine.Animator animator
    {
        get
        {
            if (!m_Animator)
                m_Animator = this.GetComponent<Animator>();
            return m_Animator;
        }
    }
    public UnityEngine.Animator mAnimator { get { return animator; } }

    private UIBox m_Box;
    /// <summary>
    /// Index 0 is the idle trigger; indices 1 to 6 are the candidates for random selection.
    /// </summary>
    private static string[] stateNames = new string[]{ "Idle", "Show", "Skill 0", "Skill 1", "Skill 2", "Skill 3", "Skill 4" };
    public UIBox box
    {
        get
        {
            if (!m_Box)
            {
                m_Box = GetComponent<UIBox>();
            }
            return m_Box;
        }
    }
    public UIBox modelBox { get { return box; } }
    public UIBox uiBox { get { return box; } }
    public UIBox UIBox { get { return box; } }

    private float m_DeltaTime;
    public AnimatorStateInfo info
    {
        get
        {
            return this.animator.GetCurrentAnimatorStateInfo(0);
        }
    }
    public AnimatorStateInfo mCurState { get { return info; } }

    
    void Start()
    {
        if (!m_Animator) m_Animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        m_DeltaTime = 0;
        m_bLock = false;
    }

    private bool m_bShowIdle;
    public bool showIdle
    {
        get { return m_bShowIdle; }
        set
        {
            m_bShowIdle = value;
            if (!m_bShowIdle)
            {
                animator.SetTrigger(stateNames[0]);
            }
        }
    }

    /// <summary>
    /// animName is ignored; this stops idle variation and triggers Idle, the same as setting
    /// showIdle to false.
    /// </summary>
    public void FrozeAnim(string animName)
    {
        m_bShowIdle = false;
        animator.SetTrigger(stateNames[0]);
    }

    /// <summary>
    /// Recomputed every Update as "current state is idle"; both properties below expose it.
    /// </summary>
    private bool m_bLock;
    public bool IsMoving { get { return m_bLock; } }
    public bool CanTransformable { get { return m_bLock; } }   // only from the idle state
    /// <summary>
    /// Reads m_Animator directly, which Start has filled by then.
    /// </summary>
    void Update()
    {
        m_bLock = (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
        if (m_bLock && showIdle)
        {
            m_DeltaTime += Time.deltaTime;
            if (m_DeltaTime > 3.5f)
            {
                m_DeltaTime = 0f;
                int index = GRandom.rand(1, stateNames.Length);
                // A masked index is skipped by setting the timer to 2.8, so a new pick comes about
                // 0.7 s later instead of 3.5 s. For example, m_AnimMask 4 blocks index 2, "Skill
                // 0".
                if ((1 << index & m_AnimMask) != 0)
                {
                    m_DeltaTime = 2.8f;
                    return;
                }
                // Cleared at once so IsMoving reads false until the next Update sees the state
                // again.
                m_bLock = false;
                m_Animator.SetTrigger(stateNames[index]);
            }
        }

    }

    public void OnCreateEffect(int nEffectID)
    {
    }

    public void OnHitEvent()
    {
    }

    public void OnPerpareEnd()
    {
    }

    public void MoveForward()
    {

    }

    public void MoveBackward()
    {

    }

    public void UpdateTarget()
    {

    }

    /// <summary>
    /// The int from the animation event is passed on as the sound id.
    /// </summary>
    public void OnSoundEffect(int state)
    {
        AudioSystem.Instance.play(state);
    }

    /// <summary>
    /// 设置ui里的背景特效，可以穿透，截断 
    /// </summary>
    /// <param name="nGain"> 0不穿透 1穿透</param>
    public void SetUIStatus(UpdateRenderQAsParentPanel.RenderType type = UpdateRenderQAsParentPanel.RenderType.top, int nGain = 0)
    {

        // Controller and agent are turned off so the model no longer moves or collides while it is
        // shown in the UI.
        CharacterController cc = GetComponent<CharacterController>();
        if (cc)
        {
            cc.enabled = false;
        }
        UnityEngine.NavMeshAgent navAgent = GetComponent<UnityEngine.NavMeshAgent>();
        if (navAgent)
        {
            navAgent.enabled = false;
        }
        UpdateRenderQAsParentPanel updatePanel = gameObject.AddComponent<UpdateRenderQAsParentPanel>();
        if (!updatePanel && nGain != 0)
        {
            updatePanel = gameObject.AddComponent<UpdateRenderQAsParentPanel>();
        }
        if (updatePanel)
        {
            updatePanel.m_RenderType = type;
            updatePanel.m_Gain = nGain;
        }
        // Layer 5 is Unity's built-in UI layer, applied to every child.
        ComponentToolkit.SetLayerRecursively(gameObject, 5);
        UIBox box = this.box;
        if (box)
        {
            box.ValidateThis();
        }

    }
}
