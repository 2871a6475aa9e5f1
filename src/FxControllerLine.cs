/*
 * Draws a line from a mount on the source to a mount on the target with the LineRenderer on the
 * loaded prefab, updating both ends on every running frame.
 */
using UnityEngine;

public class FxControllerLine : FxController
{
    private LineRenderer m_lineRenderer;
    private Transform m_targetTrans;
    private Transform m_sourceTrans;
    private float currLifeTime;

    protected override void init()
    {
        if (null != this.m_ef.m_rootChild)
        {
            // The renderer sits on the loaded child, so below the quality threshold there is none
            // and nothing is drawn.
            this.m_lineRenderer = this.m_ef.m_rootChild.GetComponent<LineRenderer>();
        }
        if (this.m_ef.m_target != null && this.m_ef.m_source != null)
        {
            this.m_sourceTrans = base.getMount(this.m_ef.m_source, this.m_ef.m_mountPoint);
            base.transform.parent = this.m_sourceTrans;
            base.transform.localPosition = this.m_ef.m_initPos;
            base.transform.localRotation = Quaternion.Euler(this.m_ef.m_initRot);
            base.transform.localScale = this.m_ef.m_initScale;
            base.transform.parent = EffectManager.Instance.poolNode(this.m_ef.m_resId);
            this.m_targetTrans = base.getMount(this.m_ef.m_target, this.m_ef.m_mountRoot);
        }
        else
        {
            base.mPlayingEffect.m_state = Effect.StateType.Stop;
        }
    }

    private void Update()
    {
        if (!base.checkState())
        {
            return;
        }
        // A mount that has since been destroyed compares equal to null. The effect is then marked
        // arrived with a 0.1 duration, so it ends shortly.
        if (null == this.m_targetTrans || null == this.m_sourceTrans)
        {
            base.mPlayingEffect.m_duration = 0.1f;
            base.onArrive();
            return;
        }
        // An elapsed duration counts as arrival, and checkState stops the effect on the next
        // frame.
        if (this.m_ef.m_duration > 0f && this.m_startTime >= this.m_ef.m_duration)
        {
            base.onArrive();
            return;
        }
        // A velocity of 0 draws the full line at once.
        if (this.m_ef.m_velocity == 0f)
        {
            if (null != this.m_lineRenderer)
            {
                this.m_lineRenderer.SetPosition(0, this.m_sourceTrans.position);
                this.m_lineRenderer.SetPosition(1, this.m_targetTrans.position);
            }
        }
        else
        {
            // A non-zero velocity is the time the line takes to reach the target. With velocity
            // 0.5, after 0.25 scaled seconds num is 0.5 and the end point sits halfway; from 0.5
            // seconds on it stays at the target.
            this.currLifeTime += Time.deltaTime * this.m_scaleTime;
            float num = this.currLifeTime / this.m_ef.m_velocity;
            if (num > 1f)
            {
                num = 1f;
            }
            if (null != this.m_lineRenderer)
            {
                this.m_lineRenderer.SetPosition(0, this.m_sourceTrans.position);
                Vector3 value = this.m_sourceTrans.position + num * (this.m_targetTrans.position - this.m_sourceTrans.position);
                this.m_lineRenderer.SetPosition(1, value);
            }
        }
    }
}
