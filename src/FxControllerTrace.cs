using UnityEngine;

/// <summary>
/// Starts at the source mount and flies to the target mount at the row's velocity (units a
/// second), following the target as it moves; it reports arrival when it gets there and then waits
/// in Over until its duration ends.
/// </summary>
public class FxControllerTrace : FxController
{
    protected Transform m_traceTarget;

    protected override void init()
    {
        if (null != m_ef.m_target && null != m_ef.m_source)
        {
            base.init();
            m_traceTarget = getMount(m_ef.m_target, m_ef.m_mountRoot);
        }
        else
        {
            m_ef.m_state = Effect.StateType.Stop;
        }
    }

    void Update()
    {
        if (!checkState() || m_ef.m_state != Effect.StateType.Run)
        {
            return;
        }
        if (null == m_traceTarget)
        {
            onArrive();
            return;
        }
        Vector3 to = m_traceTarget.position;
        float step = m_ef.m_velocity * Time.deltaTime * m_scaleTime;
        if (m_ef.m_velocity <= 0 || Vector3.Distance(transform.position, to) <= step)
        {
            transform.position = to;
            onArrive();
            return;
        }
        transform.LookAt(to);
        transform.position = Vector3.MoveTowards(transform.position, to, step);
    }
}
