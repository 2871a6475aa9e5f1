/*
 * Keeps an effect parented to a mount on the target at the table's offsets for its duration; the
 * effect can be moved to another object.
 */
using UnityEngine;

public class FxControllerAttach : FxController
{
    protected override void init()
    {
        if (null != m_ef.m_target)
        {
            transform.parent = getMount(m_ef.m_target, m_ef.m_mountRoot);
            transform.localPosition = m_ef.m_mountOffsetPos;
            transform.localRotation = Quaternion.Euler(m_ef.m_mountOffsetRot);
            transform.localScale = m_ef.m_mountOffsetScale;
        }
        else
        {
            m_ef.m_state = Effect.StateType.Stop;
        }
    }

    void Update()
    {
        if (!checkState())
        {
            return;
        }
        // Arrival is reported on the first running frame; the effect then waits in Over until its
        // duration ends.
        onArrive();
    }

    public override void TransferTarget(GameObject go)
    {
        if (null != this)
        {
            transform.parent = getMount(go, m_ef.m_mountRoot);
        }
    }
}
