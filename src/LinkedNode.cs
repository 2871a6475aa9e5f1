/*
 * A doubly linked chain of scene objects, where each node draws a line segment from itself to its
 * next node through its LineRenderer. Links change through SetNextNode, SetPrevNode, AppendNode
 * and RemoveFromList. Only the next-side setter redraws the line, and Update also redraws when
 * this node's world position changes. Destroying a node unlinks it first, so its neighbours close
 * the gap. The traversal properties walk the links and report cycles that lead back to this node.
 */
using UnityEngine;

public class LinkedNode : MonoBehaviour
{
    [SerializeField]
    private LineRenderer m_LineRenderer;
    public LinkedNode m_NewPrevNode;
    public LinkedNode m_NewNextNode;
    [SerializeField]
    private LinkedNode m_NextNode;
    [SerializeField]
    private LinkedNode m_PrevNode;
    private Vector3 m_LastPosition;

    private void Awake()
    {
        m_LineRenderer = GetComponent<LineRenderer>();
    }

    public LineRenderer Line
    {
        get
        {
            return m_LineRenderer;
        }
    }

    private void UpdateLine()
    {
        if (!m_LineRenderer)
        {
            m_LineRenderer = GetComponent<LineRenderer>();
        }
        if (m_LineRenderer)
        {
            // The segment is shown only while a next node exists; both end points are world
            // positions taken at the time of the call.
            m_LineRenderer.enabled = m_NextNode != null;
            if (m_LineRenderer.enabled)
            {
                m_LineRenderer.useWorldSpace = true;
                m_LineRenderer.SetPosition(0, transform.position);
                m_LineRenderer.SetPosition(1, m_NextNode.transform.position);
            }
        }
    }

    public LinkedNode NextNode
    {
        get
        {
            return m_NextNode;
        }
    }

    public LinkedNode LastNode
    {
        get
        {
            // Walks forward to the node with no successor. It returns null when the walk comes
            // back to this node, and also when there is no next node at all.
            LinkedNode node = m_NextNode;
            while (node && node.m_NextNode)
            {
                node = node.m_NextNode;
                if (node == this)
                {
                    return null;
                }
            }
            return node;
        }
    }

    public bool HasNextLoop
    {
        get
        {
            // True only when the next links lead back to this node: A→B→A gives true, A→B→null
            // gives false.
            LinkedNode node = m_NextNode;
            while (node != null)
            {
                if (node == this)
                {
                    return true;
                }
                node = node.m_NextNode;
            }
            return false;
        }
    }

    public void SetNextNode(LinkedNode node)
    {
        // An unchanged link returns early. The new node's previous link is not touched here, so
        // callers set both sides.
        if (node == m_NextNode)
        {
            return;
        }
        m_NextNode = node;
        UpdateLine();
    }

    public LinkedNode PrevNode
    {
        get
        {
            return m_PrevNode;
        }
    }

    public LinkedNode FirstNode
    {
        get
        {
            // Mirrors LastNode: walks backward to the node with no predecessor, or returns null on
            // a cycle through this node or when there is no previous node.
            LinkedNode node = m_PrevNode;
            while (node && node.m_PrevNode)
            {
                node = node.m_PrevNode;
                if (node == this)
                {
                    return null;
                }
            }
            return node;
        }
    }

    public bool HasPrevLoop
    {
        get
        {
            LinkedNode node = m_PrevNode;
            while (node != null)
            {
                if (node == this)
                {
                    return true;
                }
                node = node.m_PrevNode;
            }
            return false;
        }
    }

    public void SetLocalPosition(Vector3 position)
    {
        transform.localPosition = position;
        UpdateLine();
    }

    public void SetPrevNode(LinkedNode node)
    {
        if (node == m_PrevNode)
        {
            return;
        }
        // No redraw is needed, because this node's line depends only on its next link.
        m_PrevNode = node;
    }

    private void Update()
    {
        // Comparing against the cached world position rebuilds the line only on frames where this
        // node moved, including moves caused by a parent.
        bool flag = false;
        Vector3 position = transform.position;
        if (position != m_LastPosition)
        {
            flag = true;
            m_LastPosition = position;
        }
        if (flag)
        {
            UpdateLine();
        }
    }

    public void RemoveFromList()
    {
        // With P→this→N, P's next becomes N and N's previous becomes P. Then this node's own links
        // are cleared, and SetNextNode(null) hides its line.
        if (m_PrevNode)
        {
            m_PrevNode.SetNextNode(m_NextNode);
        }
        if (m_NextNode)
        {
            m_NextNode.SetPrevNode(m_PrevNode);
        }
        m_PrevNode = null;
        SetNextNode(null);
    }

    private void OnDestroy()
    {
        RemoveFromList();
    }

    public LinkedNode AppendNode(LinkedNode node, bool copy)
    {
        if (!node)
        {
            return node;
        }
        // With copy, a clone is inserted and its copied next link is cleared, so the original
        // stays where it is. Without copy, the node itself is first unlinked from its current
        // chain. A null node is returned unchanged, and appending this node to itself returns
        // null.
        if (copy)
        {
            GameObject gameObject = ComponentToolkit.Copy(node.gameObject);
            node = gameObject.GetComponent<LinkedNode>();
            node.SetNextNode(null);
        }
        else
        {
            if (node == this)
            {
                return null;
            }
            node.RemoveFromList();
        }
        // Activation makes the clone of an inactive template visible.
        node.gameObject.SetActive(true);
        LinkedNode next = m_NextNode;
        SetNextNode(node);
        node.SetPrevNode(this);
        // A former successor is spliced after the inserted node, giving this→node→next.
        if (next != null)
        {
            next.SetPrevNode(node);
            node.SetNextNode(next);
        }
        return node;
    }
}
