using UnityEngine;

/// <summary>
/// Starts at the source mount and flies to the effect's world position (Effect.m_pos) at the row's
/// velocity (units a second); it reports arrival when it gets there.
/// </summary>
public class FxControllerMoveTo : FxController
{
    void Update()
    {
        if (!checkState() || m_ef.m_state != Effect.StateType.Run)
        {
            return;
        }
        float step = m_ef.m_velocity * Time.deltaTime * m_scaleTime;
        if (m_ef.m_velocity <= 0 || Vector3.Distance(transform.position, m_ef.m_pos) <= step)
        {
            transform.position = m_ef.m_pos;
            onArrive();
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, m_ef.m_pos, step);
    }
}
