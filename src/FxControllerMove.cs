using UnityEngine;

/// <summary>
/// Starts at the source mount and flies straight ahead at the row's velocity (units a second)
/// until its duration ends; it reports arrival when the duration is over.
/// </summary>
public class FxControllerMove : FxController
{
    void Update()
    {
        if (!checkState() || m_ef.m_state != Effect.StateType.Run)
        {
            return;
        }
        transform.position += transform.forward * m_ef.m_velocity * Time.deltaTime * m_scaleTime;
        if (m_ef.m_duration > 0 && m_startTime >= m_ef.m_duration)
        {
            onArrive();
        }
    }
}
