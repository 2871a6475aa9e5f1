/*
 * Each frame, turns this object to face m_LookTarget whenever one is assigned.
 */
using UnityEngine;

public class EditorCameraLookAt : MonoBehaviour
{
    public Transform m_LookTarget;

    void Update()
    {
        if (null != m_LookTarget)
        {
            transform.LookAt(m_LookTarget);
        }
    }
}
