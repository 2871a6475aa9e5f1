/*
 * Holds an ActivityNode for a detail view and exposes that node's everObject. AddEventListener
 * points each child node's eventListener at the overridable OnActivityObjectChanged. OnDestroy
 * clears those listeners before dropping the node and window references.
 */
using UnityEngine;

public class ActivityDetailTemple : MonoBehaviour
{
    ActivityNode m_Activity;
    string m_Model;
    ActivityWindow m_Window;
    public string model
    {
        get
        {
            return m_Model;
        }
        set
        {
            m_Model = value;
        }
    }
    public ActivityWindow Window
    {
        get
        {
            return m_Window;
        }
        set
        {
            m_Window = value;
        }
    }
    public void SetActivity(ActivityNode act)
    {
        m_Activity = act;
    }
    public virtual ActivityObject GetActivity()
    {
        // Returns null while no node has been set, otherwise the node's everObject.
        return m_Activity != null ? m_Activity.everObject : null;
    }
    public ActivityNode GetActivityNode()
    {
        return m_Activity;
    }
    public virtual void OnActivityLoaded()
    {
    }
    protected virtual void OnActivityObjectChanged(ActivityObject instance, string key)
    {
    }

    void ClearEventListener()
    {
        if (m_Activity != null)
        {
            for (int i = 0; i < m_Activity.nodeCount; i++)
            {
                m_Activity[i].eventListener = null;
            }
		}
    }
    /// <summary>
    /// Call after SetActivity: with no node set it does nothing, and it hooks only the child nodes
    /// present at call time.
    /// </summary>
    public void AddEventListener()
    {
        if (m_Activity != null)
        {
            for (int i = 0; i < m_Activity.nodeCount; i++)
            {
                m_Activity[i].eventListener = OnActivityObjectChanged;
            }
        }
    }

    protected void OnDestroy()
    {
        ClearEventListener();
        m_Activity = null;
        Window = null;
    }
}
