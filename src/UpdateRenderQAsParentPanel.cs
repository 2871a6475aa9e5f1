using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the materials of a model shown inside a window drawn in step with the window's panel:
/// just above its widgets (top; with a gain of 1 also above the panels after it) or just below
/// them (bottom).
/// </summary>
public class UpdateRenderQAsParentPanel : MonoBehaviour
{
    public enum RenderType
    {
        top,
        bottom
    }

    public RenderType m_RenderType = RenderType.top;
    /// <summary>0: just in front of this panel's widgets; 1: a thousand queues higher, in front of the panels after it.</summary>
    public int m_Gain;
    /// <summary>Every material gets the same queue instead of one after the other.</summary>
    public bool m_KeepOneRenderQ;
    /// <summary>Set to apply the queue on the next frame even if the panel's did not change.</summary>
    public bool m_UpdateNow = true;

    private List<Material> m_Materials = new List<Material>();
    private UIPanel m_Panel;
    private int m_LastQueue = -1;

    /// <summary>
    /// Collects the materials of the renderers under the model again.
    /// </summary>
    public void FindMaterials()
    {
        m_Materials.Clear();
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            m_Materials.AddRange(renderers[i].sharedMaterials);
        }
    }

    /// <summary>
    /// Looks for the parent panel again (after the model moved) and applies its queue next frame.
    /// </summary>
    public void FindPanelNow()
    {
        m_Panel = NGUITools.FindInParents<UIPanel>(gameObject);
        m_UpdateNow = true;
    }

    void Start()
    {
        FindMaterials();
    }

    void Update()
    {
        if (m_Panel == null)
        {
            m_Panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (m_Panel == null)
            {
                return;
            }
        }
        int queue = m_RenderType == RenderType.top ? m_Panel.startingRenderQueue + 1 + m_Gain * 1000 : m_Panel.startingRenderQueue - 1;
        if (!m_UpdateNow && queue == m_LastQueue)
        {
            return;
        }
        for (int i = 0; i < m_Materials.Count; i++)
        {
            if (m_Materials[i] != null)
            {
                m_Materials[i].renderQueue = m_KeepOneRenderQ ? queue : queue + i;
            }
        }
        m_LastQueue = queue;
        m_UpdateNow = false;
    }
}
