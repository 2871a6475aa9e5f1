/*
 * Flies toward target on a bent path: each frame it faces the target, yaws off by a random offset
 * between -45 and 45 degrees, and steps forward k units per second. A lost target or a squared
 * distance under 0.1 disables the component and fires callback.
 */
using UnityEngine;

public class ArcMove : Movement {
    private int angleOffset;
    private float halfSqrDistance;

    void Start() {
        cachedTransform = transform;
        halfSqrDistance = 0.5f * (target.position - cachedTransform.position).sqrMagnitude;
        angleOffset = GRandom.rand(-45, 45);
    }

    void Update() {
        if (target == null) {
            enabled = false;
            callback();
            return;
        }

        Vector3 p0 = cachedTransform.position;
        Vector3 p1 = target.position - p0;
        float dis = p1.sqrMagnitude;

        if (dis < 0.1) {
            enabled = false;
            callback();
            return;
        }

        // Inside half the starting squared distance (100 / 2 = 50 when starting 10 units away),
        // the offset moves one degree per frame toward zero, straightening the path.
        if (dis < halfSqrDistance) {
            if (angleOffset > 0) {
                angleOffset--;
            }
            else if (angleOffset < 0) {
                angleOffset++;
            }
        }
        else if (dis < 0.1f) {
            angleOffset = 0;
        }

        cachedTransform.LookAt(target);
        Vector3 angle = cachedTransform.localEulerAngles;
        angle.y += angleOffset;
        cachedTransform.localEulerAngles = angle;

        if (dis < 0.1f) {
            cachedTransform.position = target.position;
        }
        else {
            p0 += cachedTransform.forward.normalized * k * Time.deltaTime;
            cachedTransform.position = p0;
        }
    }
}
