/*
 * Keeps a per-component cache of assets loaded through ResManager, requested by name and filled
 * when the load callback returns.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 异步加载的物体
/// </summary>
public class SyncAssetsMono : MonoBehaviour
{
    Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

    private void OnLoadAssetFinish(Object obj, object param = null, object param2 = null, object param3 = null)
    {
        string resPath = param as string;
        m_Assets[resPath] = obj;
    }

    public Object GetAsset(string assetName)
    {
        return GetAsset(assetName, false);
    }

    /// <param name="retainInChunkMap">如果为true,取到资源后不再保留在本地缓存中</param>
    public Object GetAsset(string assetName, bool retainInChunkMap)
    {
        // The first request stores a null placeholder, starts the load and returns null; later
        // requests also return null until OnLoadAssetFinish fills the entry.
        if (!m_Assets.ContainsKey(assetName))
        {
            m_Assets.Add(assetName, null);
            ResManager.Instance.loadAsset(assetName,
                OnLoadAssetFinish, assetName);
            return null;
        }

        Object ret = m_Assets[assetName];
        if (ret)
        {
            if (retainInChunkMap)
            {
                // With the entry removed, the next request for this name starts a fresh load.
                m_Assets.Remove(assetName);
            }
        }
        return ret;
    }

    protected virtual void OnDestroy()
    {
        m_Assets.Clear();
        ResManager.Instance.forceClearAsset();
    }
}
