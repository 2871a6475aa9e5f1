/*
 * Keeps a bounded pool of GameObjects found by name, in least-recently-used order. The list runs
 * oldest first, and a hit in TouchRes moves the object to the end. Entries destroyed elsewhere are
 * dropped while scanning. On a miss, the oldest objects are destroyed to make room before a new or
 * adopted object joins, keeping the count within capacity, which is never below 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectBuffer
{
    private int m_capacity;
    private List<GameObject> m_uselist = new List<GameObject>();

    public ObjectBuffer(int capacity)
    {
        m_capacity = Mathf.Max(1, capacity);
    }

    /// <summary>
    /// Reports the capacity, not how many objects are held.
    /// </summary>
    public int length
    {
        get { return m_capacity; }
    }

    /// <summary>
    /// Shrinking destroys the oldest surplus objects at once.
    /// </summary>
    public void Resize(int capacity)
    {
        m_capacity = Mathf.Max(1, capacity);
        CleanUp(m_capacity);
    }

    private void CleanUp(int count)
    {
        while (m_uselist.Count > count)
        {
            GameObject go = m_uselist[0];
            m_uselist.RemoveAt(0);
            GameObject.DestroyImmediate(go);
        }
    }

    public GameObject TouchRes(Transform tf, string name, Object prefab)
    {
        // Scanning from the newest end returns the most recently used object among any that share
        // a name.
        for (int i = m_uselist.Count - 1; i >= 0; --i)
        {
            GameObject go = m_uselist[i];
            if (!go)
            {
                m_uselist.RemoveAt(i);
                continue;
            }

            if (go.name == name)
            {
                m_uselist.RemoveAt(i);
                m_uselist.Add(go);
                // A hit under another parent is reset under tf before it is returned.
                if (go.transform.parent != tf) {
                    ComponentToolkit.ResetGameObj(go, tf, name);
                }
                return go;
            }
        }

        // Room is made even when prefab is null, so a miss with no prefab can shrink the pool
        // without adding to it.
        CleanUp(m_capacity - 1);
        if (prefab)
        {
            GameObject obj = ComponentToolkit.Instantiate(tf, name, prefab);
            m_uselist.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// Lookup only: a miss returns null and neither trims nor creates.
    /// </summary>
    public GameObject TouchRes(string name)
    {
        for (int i = m_uselist.Count - 1; i >= 0; --i)
        {
            GameObject go = m_uselist[i];
            if (!go)
            {
                m_uselist.RemoveAt(i);
                continue;
            }

            if (go.name == name)
            {
                m_uselist.RemoveAt(i);
                m_uselist.Add(go);
                return go;
            }
        }

        return null;
    }

    public GameObject TouchRes(string name, GameObject prefab)
    {
        bool copyRes = false;
        for (int i = m_uselist.Count - 1; i >= 0; --i)
        {
            GameObject go = m_uselist[i];
            if (!go)
            {
                m_uselist.RemoveAt(i);
                continue;
            }

            // A prefab that is itself pooled is copied instead of adopted, since adopting it would
            // list it twice and renaming it would change the pooled entry.
            if (go == prefab)
                copyRes = true;

            if (go.name == name)
            {
                m_uselist.RemoveAt(i);
                m_uselist.Add(go);
                return go;
            }
        }

        if (prefab)
        {
            GameObject obj;
            if (copyRes)
                obj = ComponentToolkit.Copy(prefab);
            else
                obj = prefab;

            // Room is made after the copy, as the trim may destroy the buffered prefab.
            CleanUp(m_capacity - 1);

            if (obj)
            {
                obj.name = name;
                m_uselist.Add(obj);
                return obj;
            }
        }

        return null;
    }
    
    /// <summary>
    /// CleanUp destroys objects at once, but these go through Destroy, which Unity defers to the
    /// end of the frame; the list itself empties right away.
    /// </summary>
    public void Clear()
    {
        foreach (GameObject go in m_uselist)
        {
            if (go)
            {
                GameObject.Destroy(go);
            }
        }
        m_uselist.Clear();
    }
}
