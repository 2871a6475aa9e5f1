/*
 * Base MonoBehaviour for one playing effect. play loads the effect's prefab under this object when
 * quality allows, lets the Effect and the subclass init place it, and then activates it.
 * Subclasses call checkState at the top of each Update; it advances the timer, applies layer and
 * render queue, pauses or resumes particles and stops the effect when its state asks for it. stop
 * and OnDestroy both report to EffectManager.onPlayFinish, and the m_flag bits choose the
 * callbacks: 1 on arrive, 2 on stop, 4 on play.
 */
using UnityEngine;

public abstract class FxController : MonoBehaviour
{
    /// <summary>
    /// Indexed by the effect's mount codes. Code 0 means the target itself and is handled before
    /// the lookup; other codes are child paths searched under the target, and codes outside 0 to 5
    /// throw.
    /// </summary>
    public static string[] mountPointPath = { "/", "Bip001 Pelvis", "Bip001 Spine1", "Bip001 Head", "Bip001 L Hand", "Bip001 R Hand" };

    protected Effect m_ef;
    protected bool m_paused = false;
    /// <summary>
    /// Scaled seconds since play; checkState stops adding to it once it passes the duration.
    /// </summary>
    protected float m_startTime;
    /// <summary>
    /// The last render queue applied, so ParticleSystemTool runs only when the effect's value
    /// changes. Because it starts at 0, an effect with render queue 0 applies nothing.
    /// </summary>
    protected int m_renderQueue;
    /// <summary>
    /// Multiplies deltaTime for the effect timer and for line growth in FxControllerLine.
    /// </summary>
    protected float m_scaleTime = 1f;

    public float m_fScaleTime
    {
        set { m_scaleTime = value; }
    }

    public float mPlayingSpeedRate
    {
        get { return m_scaleTime; }
        set { m_scaleTime = value; }
    }

    public Effect mEffect
    {
        get { return m_ef; }
    }
    public Effect PrefabEffect { get { return m_ef; } }

    void Start()
    {
        changeRenderQ();
    }

    protected Transform getMount(GameObject target, int mountPoint)
    {
        if (null == target)
        {
            LogManager.GetInstance().LogError("mount target is null effect id=" + m_ef.m_resId, LogManager.ModuleFilter.Effect, this);
            return null;
        }
        if (mountPoint == 0)
        {
            return target.transform;
        }

        // A mount path that the target lacks falls back to the target's own transform.
        var sub = GHelper.getSubGameObjectByPath(target, mountPointPath[mountPoint]);
        if (null == sub)
        {
            LogManager.GetInstance().LogError("mount path not found effect id=" + m_ef.m_resId, LogManager.ModuleFilter.Effect, this);
            return target.transform;
        }
        Transform t = sub.transform;
        return t;
    }

    public Effect mPlayingEffect
    {
        get { return m_ef; }
        set { m_ef = value; }
    }

    public void play()
    {
        m_startTime = 0f;
        m_paused = false;

        // Below the configured quality no prefab is loaded, but the effect still runs its timing
        // and callbacks with no visible child.
        if (GConfig.qualityLevel >= m_ef.m_config.Quality)
        {
            GameObject gameObject = ResManager.inst.loadSync(m_ef.m_path, ResManager.ResideType.InScene);
            gameObject.transform.parent = transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localRotation = Quaternion.identity;
            m_ef.m_rootChild = gameObject;
        }

        m_ef.init(this);
        init();
        // Needed for pooled controllers, which stop left inactive.
        base.gameObject.SetActive(true);

        if ((m_ef.m_flag & 4) != 0)
        {
            m_ef.m_callback(Effect.EventType.Play, m_ef, m_ef.m_target);
        }
    }

    public void stop()
    {
        if ((m_ef.m_flag & 2) != 0)
        {
            m_ef.m_callback(Effect.EventType.Stop, m_ef, m_ef.m_target);
        }
        EffectManager.Instance.onPlayFinish(this, false);
        base.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EffectManager.Instance.onPlayFinish(this, true);
    }

    /// <summary>
    /// Returns true only while the effect is in Run, which tells the subclass to move or update
    /// that frame.
    /// </summary>
    protected bool checkState()
    {
        changeLayer();
        changeRenderQ();
        // For example, a duration of 2 at scale 1 with 0.02 s frames passes 2 after about 100
        // frames, and the timer then stops growing.
        if (m_startTime <= m_ef.m_duration)
        {
            m_startTime += Time.deltaTime * m_scaleTime;
        }

        ParticleSystem ps = null;
        switch (m_ef.m_state)
        {
            case Effect.StateType.Run:
                if (m_paused)
                {
                    ps = this.GetComponent<ParticleSystem>();
                    if (null != ps)
                    {
                        ps.Play(true);
                    }
                    m_paused = false;
                }
                return true;
            case Effect.StateType.pause:
                if (!m_paused)
                {
                    ps = this.GetComponent<ParticleSystem>();
                    if (null != ps)
                    {
                        ps.Pause(true);
                    }
                    m_paused = true;
                }
                return false;
            case Effect.StateType.Stop:
                stop();
                return false;
            // onArrive sets Over; the effect then lingers until its duration has elapsed. With a
            // duration of 0 or less it stays in Over and is not stopped here.
            case Effect.StateType.Over:
                if (m_ef.m_duration > 0 && m_startTime >= m_ef.m_duration)
                {
                    stop();
                    return false;
                }
                return false;
            default:
                LogManager.GetInstance().LogError("effect state error id=" + m_ef.m_resId, LogManager.ModuleFilter.Effect, this);
                return true;
        }
    }

    protected void changeLayer()
    {
        if (m_ef.m_layer != -1)
        {
            if (this.gameObject.layer != m_ef.m_layer)
            {
                // Covers the root and inactive children. After one pass the root's layer matches,
                // so later frames skip this loop.
                Transform[] childs = this.gameObject.GetComponentsInChildren<Transform>(true);
                for (int i = 0, imax = childs.Length; i < imax; ++i)
                {
                    childs[i].gameObject.layer = m_ef.m_layer;
                }
            }
        }
    }

    protected void changeRenderQ()
    {
        if (m_renderQueue == m_ef.m_renderQueue)
        {
            return;
        }

        ParticleSystemTool.setRenderQueue(this.gameObject, m_ef.m_renderQueue);
        m_renderQueue = m_ef.m_renderQueue;

    }

    protected void onArrive()
    {
        if (m_ef == null)
        {
            return;
        }

        // Marking arrival makes checkState stop returning true. The arrive callback receives the
        // source instead of the target when IsTargetSpawnActor swapped the roles.
        m_ef.m_state = Effect.StateType.Over;
        if ((m_ef.m_flag & 1) != 0 && m_ef.m_callback != null)
        {
            if (m_ef.m_config.IsTargetSpawnActor > 0)
            {
                m_ef.m_callback(Effect.EventType.Arrive, m_ef, m_ef.m_source);
            }
            else
            {
                m_ef.m_callback(Effect.EventType.Arrive, m_ef, m_ef.m_target);
            }

        }
    }

    // Common init, modify trans infomation by configure and mounting
    protected virtual void init()
    {
        // Parenting under the source mount first turns the table offsets into a world pose.
        // Reparenting to the pool node keeps that pose, so the effect does not follow the source
        // afterwards.
        Transform target = getMount(m_ef.m_source, m_ef.m_mountPoint);
        transform.parent = target;
        transform.localPosition = m_ef.m_initPos;
        transform.localRotation = Quaternion.Euler(m_ef.m_initRot);
        transform.localScale = m_ef.m_initScale;
        transform.parent = EffectManager.Instance.poolNode(m_ef.m_resId);
    }


    /// <summary>
    /// Does nothing by default; FxControllerAttach overrides it to move onto another object.
    /// </summary>
    public virtual void TransferTarget(GameObject go)
    {

    }

}
