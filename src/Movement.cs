/*
 * Shared base for movement components: the target, the factor k, a cached transform, and the
 * callback that ArcMove and CentripetenceMove invoke on arrival.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

    public enum MoveType {
        Random = 0,
        Arc = 1,
        Centripetence = 2
    }

    public delegate void OnCallback();
    public OnCallback callback;
    public Transform target;
    public float k;
    public float m_k { get { return k; } set { k = value; } }

    protected Transform cachedTransform;
}
