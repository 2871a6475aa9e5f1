/*
 * Pulls an object to target in two phases. Beyond a squared distance of 2 it steps ber straight
 * toward the target each frame, or snaps onto it when ber is not less than that squared distance.
 * Inside it, elapsed runs and three curves from ACManager move it along y, z and x of a frame
 * built around the line to the target. The run ends, disabling the component and firing callback,
 * once elapsed reaches beq, the target is gone or the squared distance is under 0.1.
 */
using UnityEngine;

public class CentripetenceMove : Movement {
    public float beq;
    public float ber;
    public float m_reservedSpace { get { return beq; } set { beq = value; } }
    public float m_centrifugalSpeed { get { return ber; } set { ber = value; } }

    private float elapsed;
    private AnimationCurve curveX;
    private AnimationCurve curveY;
    private AnimationCurve curveZ;
    private string curveName = "effect";

    void Start() {
        cachedTransform = transform;
        elapsed = 0;
        curveX = ACManager.Instance.ac(curveName + ".x");
        curveY = ACManager.Instance.ac(curveName + ".y");
        curveZ = ACManager.Instance.ac(curveName + ".z");
    }

    void Update() {
        // With beq at 0 this ends on the first frame, before any curve runs.
        if (null == target || elapsed >= beq) {
            enabled = false;
            callback();
            return;
        }

        Vector3 p1 = target.position - base.transform.position;
        float dis = p1.sqrMagnitude;

        if (dis < 0.1) {
            enabled = false;
            callback();
            return;
        }

        if (dis < 2) {
            elapsed += Time.deltaTime;

            Vector3 c = (target.position - cachedTransform.position);
            // x points at the target, y is horizontal and perpendicular to x, and z completes the
            // frame; with the target straight above or below, the cross product is zero and y and
            // z become zero vectors.
            Vector3 x = c.normalized;
            Vector3 up = Vector3.Cross(x, Vector3.up);
            Vector3 y = up.normalized;
            Vector3 c1 = Vector3.Cross(y, x);
            Vector3 z = c1.normalized;
            Vector3 p0 = cachedTransform.position;

            p0 += y * k * curveX.Evaluate(elapsed / beq);
            p0 += z * k * curveY.Evaluate(elapsed / beq);
            Vector3 future = x * k * curveZ.Evaluate(elapsed / beq);
            // When the forward step would reach or pass the target, the object stays put and
            // elapsed is set to beq, so the next frame ends the run.
            if (future.magnitude >= (target.position - cachedTransform.position).magnitude) {
                elapsed = beq;
                p0 = cachedTransform.position;
            }
            else {
                p0 += future;
            }
            cachedTransform.position = p0;
        }
        else {
            float distance = ber;
            if (distance < dis) {
                base.transform.position += p1.normalized * distance;
            }
            else {
                base.transform.position = target.position;
            }
        }
    }
}
