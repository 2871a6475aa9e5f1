/*
 * Holds named point lists and builds one at a time as a chain of LinkedNode clones, whose lines
 * draw the path. LoadMap finds a map by name and destroys the previous chain. It then clones the
 * template node once per point, moving the template before each copy so the clone takes that local
 * position. FreeCurrentMap forgets the chain without destroying it, while DestroyCurrentMap
 * destroys every node from the head onward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PathView : MonoBehaviour
{
    public UISprite m_Bg;
    [Header("节点结构Node_n[icon,label,effect...]")]
    public LinkedNode m_Node;
    [SerializeField]
    private LinkedNode m_HeadNode;

    public List<SMap> m_Maps;
    [SerializeField]
    private SMap m_CurrentMap;

    public SMap CurrentMap
    {
        get
        {
            return m_CurrentMap;
        }
    }

    public void AddMap(SMap map)
    {
        if (m_Maps == null)
        {
            m_Maps = new List<SMap>();
        }
        m_Maps.Add(map);
    }

    /// <summary>
    /// Hides the template so only its clones are seen.
    /// </summary>
    [ContextMenu("Init")]
    private void OnInit()
    {
        if (m_Node)
        {
            m_Node.gameObject.SetActive(false);
        }
    }

    public SMap FindMap(string mapName)
    {
        if (m_Maps != null)
        {
            for (int i = 0; i < m_Maps.Count; i++)
            {
                SMap result = m_Maps[i];
                // Returns the first map with a matching name, so later duplicates are never found.
                // Returns null when the list is unset or has no match.
                if (result.name == mapName)
                {
                    return result;
                }
            }
        }
        return null;
    }

    public void FreeCurrentMap()
    {
        m_CurrentMap = null;
        m_HeadNode = null;
    }

    public void DestroyCurrentMap()
    {
        LinkedNode linkedNode = m_HeadNode;
        while (linkedNode)
        {
            // The successor is read before unlinking, because RemoveFromList clears NextNode.
            LinkedNode linkedNode2 = linkedNode.NextNode;
            linkedNode.RemoveFromList();
            Destroy(linkedNode.gameObject);
            linkedNode = linkedNode2;
        }
        m_HeadNode = null;
        m_CurrentMap = null;
    }

    public void LoadMap(string mapName)
    {
        SMap sMap = FindMap(mapName);
        // Reloading the map already shown does nothing and keeps the existing nodes.
        if (sMap == null || sMap == m_CurrentMap)
        {
            return;
        }
        DestroyCurrentMap();
        // Requires at least one point. A map named "A" with three points yields nodes "A", "A_1"
        // and "A_2".
        m_Node.transform.localPosition = sMap.points[0];
        m_HeadNode = ComponentToolkit.Copy(m_Node.gameObject).GetComponent<LinkedNode>();
        m_HeadNode.gameObject.SetActive(true);
        m_HeadNode.gameObject.name = sMap.name;
        LinkedNode prevNode = m_HeadNode;
        for (int i = 1; i < sMap.points.Length; i++)
        {
            m_Node.transform.localPosition = sMap.points[i];
            // Each append returns the new clone, so the next point attaches after it and the chain
            // follows point order.
            prevNode = prevNode.AppendNode(m_Node, true);
            prevNode.gameObject.name = sMap.name + "_" + i;
        }
        m_CurrentMap = sMap;
    }

    [Serializable]
    public class SMap
    {
        public string name;
        public Vector3[] points;
    }
}
