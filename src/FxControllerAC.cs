/*
 * Sends an effect from a mount on the source toward a mount on the target, using a Movement
 * component chosen by the table's MovementType, and stops the effect shortly after the movement
 * reports that it is done.
 */
using UnityEngine;

public class FxControllerAC : FxControllerTrace
{
    private Transform m_ACTarget;
    private Movement m_movement;

    /// <summary>
    /// Starts from the same pose as the base init. Type 1 adds a CentripetenceMove that uses the
    /// effect's velocity as its speed, and type 2 adds an ArcMove that uses the velocity as its k.
    /// Any other type, or a missing source or target, stops the effect.
    /// </summary>
    protected override void init()
    {
        if (this.m_ef.m_target != null && this.m_ef.m_source != null)
        {
            Transform target = base.getMount(this.m_ef.m_source, this.m_ef.m_mountPoint);
            base.transform.parent = target;
            base.transform.localPosition = this.m_ef.m_initPos;
            base.transform.localRotation = Quaternion.Euler(this.m_ef.m_initRot);
            base.transform.localScale = this.m_ef.m_initScale;
            base.transform.parent = EffectManager.Instance.poolNode(this.m_ef.m_resId);

            this.m_ACTarget = base.getMount(this.m_ef.m_target, this.m_ef.m_mountRoot);

            switch (this.m_ef.m_config.MovementType)
            {
                case 1:
                    this.m_movement = NGUITools.AddMissingComponent<CentripetenceMove>(base.gameObject);
                    CentripetenceMove centripetenceMove = this.m_movement as CentripetenceMove;
                    centripetenceMove.m_centrifugalSpeed = this.mPlayingEffect.m_velocity;
                    centripetenceMove.target = this.m_ACTarget;
                    centripetenceMove.m_reservedSpace = 2f;
                    centripetenceMove.m_k = 0.3f;
                    centripetenceMove.callback = new Movement.OnCallback(this.onMovementOver);
                    break;
                case 2:
                    this.m_movement = NGUITools.AddMissingComponent<ArcMove>(base.gameObject);
                    ArcMove arcMove = this.m_movement as ArcMove;
                    arcMove.target = this.m_ACTarget;
                    arcMove.m_k = this.mPlayingEffect.m_velocity;
                    arcMove.callback = new Movement.OnCallback(this.onMovementOver);
                    break;
                default:
                    base.mPlayingEffect.m_state = Effect.StateType.Stop;
                    break;
            }
        }
        else
        {
            base.mPlayingEffect.m_state = Effect.StateType.Stop;
        }
    }

    /// <summary>
    /// Disables the movement whenever checkState is false, so paused, arrived and stopped effects
    /// do not move, and enables it again while in Run.
    /// </summary>
    private void Update()
    {
        if (!base.checkState())
        {
            if (this.m_movement != null)
            {
                this.m_movement.enabled = false;
            }
            return;
        }
        if (this.m_movement != null)
        {
            this.m_movement.enabled = true;
        }
    }

    /// <summary>
    /// Shortening the duration to 0.1 makes checkState stop the effect once 0.1 scaled seconds have
    /// passed since play, or at once if they already have.
    /// </summary>
    private void onMovementOver()
    {
        base.mPlayingEffect.m_duration = 0.1f;
        base.onArrive();
    }
}
