/*
 * Each frame, moves this object to m_follow, applies pitch and yaw, and then steps back m_distance
 * along its own forward axis.
 */
using UnityEngine;

public class EditorCameraFollow : MonoBehaviour
{
    public float m_yaw;
    public float m_pitch;
    public float m_distance;
    public Transform m_follow;


    void Update()
    {
        if (null != m_follow)
        {
            transform.position = m_follow.position;
            transform.rotation = Quaternion.Euler(new Vector3(m_pitch, m_yaw, 0));

            transform.Translate(0, 0, -m_distance);
        }
    }
}
