/*
 * Puts the object back at its parent's origin with no rotation and unit scale. This happens at
 * Start, on each Update the editor runs outside play mode, and once each time m_response is set.
 */
using UnityEngine;

/// <summary>
/// 重置坐标类
/// </summary>
public class ResetTransform : MonoBehaviour
{
    public bool m_response = false;

    void Start()
    {
        Response();
    }

    void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            Response();
        }
        if (m_response)
        {
            m_response = false;
            Response();
        }
    }


    public void Response()
    {
        this.transform.localPosition = Vector3.zero;
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.localScale = Vector3.one;
    }
}
