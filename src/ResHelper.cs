/*
 * Loads assets through ResManager and hands each to a callback with an int user value. LoadAsset
 * starts each load at once, while SingleLoadAsset queues requests and runs one at a time, starting
 * the next when the head finishes. Both refuse an empty path or a callback whose target is not a
 * Component, and both create the singleton on first use.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

public class ResHelper
{
    struct AssetTask
    {
        public string path;
        public int userData;
        public AssetGetter onFinish;
    }
    public delegate void AssetGetter(int userData, UnityEngine.Object asset);

    private static ResHelper m_instance;
    private LinkedList<AssetTask> m_assets;
    /// <summary>
    /// True while the head of the queue is loading; it keeps SingleLoadAsset from starting a second
    /// queued load.
    /// </summary>
    private bool m_bLoading;

    private ResHelper()
    {
        m_assets = new LinkedList<AssetTask>();
    }

    private void LoadNext()
    {
        if (m_assets.Count == 0)
            return;

        // Only the path is sent: the finished load is matched to the queue head, not through user
        // data.
        string path = m_assets.First.Value.path;
        m_bLoading = true;
        ResManager.instance.loadAsset(path, OnSingleLoaded, null);
    }

    private void DoLoadAsset(string path, int userData, AssetGetter getter)
    {
        AssetTask task;
        task.path = path;
        task.userData = userData;
        task.onFinish = getter;
        ResManager.instance.loadAsset(path, OnLoaded, task);
    }

    private void OnLoaded(Object obj, object userData, object userData2, object userData3)
    {
        // The task struct was boxed into user data when the request was made, so this unboxes that
        // copy.
        AssetTask task = (AssetTask)userData;
        task.onFinish(task.userData, obj);
    }

    private void OnSingleLoaded(Object obj, object userData, object userData2, object userData3)
    {
        m_bLoading = false;
        AssetTask task = m_assets.First.Value;
        // A callback whose component has been destroyed is skipped, but the head is still removed
        // and the next load started, so the queue keeps moving.
        if (task.onFinish.Target as Component) {
            task.onFinish(task.userData, obj);
        }

        m_assets.RemoveFirst();
        LoadNext();
    }

    public static bool SingleLoadAsset(string path, AssetGetter onFinish, int userData = 0)
    {
        if (string.IsNullOrEmpty(path))
            return false;

        if (onFinish == null || !(onFinish.Target as Component))
            return false;

        if (m_instance == null) {
            m_instance = new ResHelper();
        }

        AssetTask task;
        task.path = path;
        task.onFinish = onFinish;
        task.userData = userData;
        m_instance.m_assets.AddLast(task);
        if (!m_instance.m_bLoading) {
            m_instance.LoadNext();            
        }

        return true;
    }

    public static bool LoadAsset(string path, AssetGetter onFinish, int userData = 0)
    {
        if (string.IsNullOrEmpty(path))
            return false;

        if (onFinish == null || !(onFinish.Target as Component))
            return false;

        if (m_instance == null) {
            m_instance = new ResHelper();
        }

        m_instance.DoLoadAsset(path, userData, onFinish);

        return true;
    }

    // Asset
    public static UnityEngine.Object LoadEffectAsset(int id)
    {
        TableEffect effectInfo = TableManager.GetInstance().GetData<TableEffect>(id);
        if (effectInfo == null) {
            return null;
        }

        return ResManager.instance.loadAssetSync(effectInfo.Resource);
    }
}
