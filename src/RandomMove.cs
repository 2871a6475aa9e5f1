/*
 * Animates an orb through four states timed with unscaled time, so its pace ignores
 * Time.timeScale. It bursts for 0.2 s to a random point 100 to 150 units out, pauses a random 0 to
 * 0.5 s, flies 0.5 s to target, then adds m_speedType to the combo evaluate score, plays an effect
 * and destroys itself. It never calls callback; finishing means destroying its GameObject.
 */
using UnityEngine;

public class RandomMove : Movement {
    public int ࠂ;
    // the score the orb brings to the ball: 1 for the first orbs of a burst, 0 for the rest
    public int m_speedType { get { return ࠂ; } set { ࠂ = value; } }

    private Vector3 startPosition = Vector3.zero;
    private Vector3 targetOffset;
    private float duration;
    private float elapsed;
    private int state;
    private AnimationCurve moveCurve;
    private AnimationCurve scaleCurve;

    void Start() {
        cachedTransform = transform;
        startPosition = cachedTransform.localPosition;
        int angle = GRandom.rand(0, 360);
        int d = GRandom.rand(100, 150);
        state = 0;
        duration = 0.2f;
        // Rotates (d, 0, 0) about z, so angle 90 and d 100 give about (0, 100, 0), a point in the
        // local xy plane.
        targetOffset = Quaternion.Euler(0, 0, angle) * new Vector3(d, 0, 0);
        moveCurve = ACManager.Instance.ac("evaluate.move");
        scaleCurve = ACManager.Instance.ac("evaluate.scale");
    }

    void Update() {
        if (target == null) {
            // Without a target the sequence freezes: elapsed doesn't advance and nothing moves.
            return;
        }

        elapsed += Time.unscaledDeltaTime;

        float t = elapsed / duration;

        switch (state) {
            case 0:
                if (t > 1) {
                    duration = GRandom.rand(0f, 0.5f);
                    // From here on startPosition holds the world position, since state 2
                    // interpolates in world space toward the target, read afresh each frame.
                    startPosition = cachedTransform.position;
                    elapsed = 0;
                    state = 1;
                }
                else {
                    cachedTransform.localPosition = startPosition + moveCurve.Evaluate(t) * (targetOffset - startPosition);
                }
                break;
            case 1:
                if (t > 1) {
                    elapsed = 0;
                    state = 2;
                    duration = 0.5f;
                }
                break;
            case 2:
                if (t > 1) {
                    state = 3;
                }
                else {
                    cachedTransform.position = startPosition + scaleCurve.Evaluate(t) * (target.position - startPosition);
                }
                break;
            case 3:
                DataManager.Instance.comboData.addEvaluateScore(ࠂ);
                DataManager.Instance.comboData.notify(NotifyTypes.EvaluatScoreChange, null);
                EffectManager.Instance.play(1152, null, target.gameObject);
                Destroy(base.gameObject);
                break;
        }
    }
}
