/*
 * Caches loaded assets by key up to a fixed capacity and evicts the least recently used ones.
 * GetAsset returns the cached object, and on a miss asks ResManager to load it asynchronously,
 * passing the key as user data. OnLoadFinished stores the result later. A linked list records keys
 * oldest first, including keys whose loads are still pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetsBuffer
{
    public delegate void AssetReciever(Object obj);

    private int m_capacity;
    private LinkedList<string> m_uselist;
    private Dictionary<string, Object> m_playerData;

    public AssetsBuffer(int capacity)
    {
        m_capacity = capacity;
        m_uselist = new LinkedList<string>();
        m_playerData = new Dictionary<string, Object>();
    }

    public int length
    {
        get { return m_playerData.Count; }
    }

    /// <summary>
    /// Returns null until the load finishes, so callers ask again later. A load starts only when no
    /// live object is cached and the key is not yet listed, so repeated requests for a pending key
    /// start one load.
    /// </summary>
    public Object GetAsset(string key, bool touch)
    {
        Object obj = null;
        if (m_playerData.ContainsKey(key))
        {
            obj = m_playerData[key];
        }

        if (!obj && !m_uselist.Contains(key))
        {
            ResManager.instance.loadAsset(key, OnLoadFinished, key);
        }

        if (!m_uselist.Contains(key))
        {
            m_uselist.AddLast(key);
        }
        else if (touch && m_uselist.Last.Value != key)
        {
            m_uselist.Remove(key);
            m_uselist.AddLast(key);
        }

        return obj;
    }

    public void Clear()
    {
        m_playerData.Clear();
        m_uselist.Clear();
        ResManager.instance.forceClearAsset();
    }

    private void OnLoadFinished(Object obj, object userData = null, object userData2 = null, object userData3 = null)
    {
        if (obj)
        {
            bool bDirty = false;
            // Leaves one slot free for the new asset: with capacity 3 and 3 stored, one key goes
            // and the store ends at 3. A listed key may still be pending, so that pass removes
            // nothing from the store.
            while (m_playerData.Count > m_capacity - 1)
            {
                string key;
                if (m_uselist.First != null)
                {
                    key = m_uselist.First.Value;
                    m_uselist.RemoveFirst();
                }
                else
                {
                    // Only keys stored after being evicted from the use list remain.
                    var e = m_playerData.Keys.GetEnumerator();
                    e.MoveNext();
                    key = e.Current;
                }
                m_playerData.Remove(key);
                bDirty = true;
            }

            if (bDirty) {
                ResManager.instance.forceClearAsset();
            }

            m_playerData[(string)userData] = obj;
        }
    }
}
