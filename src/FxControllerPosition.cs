using UnityEngine;

/// <summary>
/// Stands at the effect's world position (Effect.m_pos) with the row's offset; it reports arrival
/// on its first running frame and then waits in Over until its duration ends.
/// </summary>
public class FxControllerPosition : FxController
{
    protected override void init()
    {
        transform.parent = EffectManager.Instance.poolNode(m_ef.m_resId);
        transform.position = m_ef.m_pos + m_ef.m_initPos;
        transform.localRotation = Quaternion.Euler(m_ef.m_initRot);
        transform.localScale = m_ef.m_initScale;
    }

    void Update()
    {
        if (!checkState())
        {
            return;
        }
        onArrive();
    }
}
