/*
 * Loops m_Quads along local z. Each quad gets an evenly spaced phase and, over m_Cycle seconds,
 * slides from 0 to -count*m_Unit and wraps, or runs the other way when m_ZoomOut is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovStructure : MonoBehaviour
{
    public float m_Cycle = 8.0f;
    public float m_VisibleDistance = 0.6f;
    public List<Transform> m_Quads = new List<Transform>();
    public float m_Unit = 1.0f;

    private float m_Frequency;
    public bool m_Move;
    private float m_Runtime;

    private float m_XSpan;
    public bool m_ZoomOut;

    // Use this for initialization
    void Start()
    {
        ResetLandToBegin();
        m_Frequency = 1.0f/m_Cycle;
        m_XSpan = 1.0f/m_Quads.Count;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Move)
        {
            // Capping at exactly m_Cycle is what lets the equality check below reset the phase.
            m_Runtime = Mathf.Min(m_Cycle, m_Runtime + Time.deltaTime);
            for (int i = 0; i < m_Quads.Count; i++)
            {
                // Example: 4 quads, m_Unit 1, m_Cycle 8, runtime 2: quad 0 gets percent 0.25 and z
                // -1, quad 3 gets 1.0, which wraps to 0 and z 0; with m_ZoomOut quad 0 gets 0.75
                // and z -3.
                float percent = m_Runtime*m_Frequency + i*m_XSpan;
                if (m_ZoomOut)
                    percent = Mathf.Ceil(percent) - percent;
                else
                    percent -= Mathf.Floor(percent);
                Vector3 source = m_Quads[i].localPosition;
                source.z = Mathf.Lerp(0, -m_Quads.Count*m_Unit, percent);
                m_Quads[i].localPosition = source;
            }
            if (m_Runtime == m_Cycle)
                m_Runtime = 0;
        }
    }

    /// <summary>
    /// The context menu lets the positions be reset from the inspector in the editor.
    /// </summary>
    [ContextMenu("Reset Lands' Position To Begin")]
    private void ResetLandToBegin()
    {
        for (int i = 0; i < m_Quads.Count; i++)
        {
            Vector3 initPos = m_Quads[i].transform.localPosition;
            initPos.z = -i*m_Unit;
            m_Quads[i].transform.localPosition = initPos;
        }
    }
}
