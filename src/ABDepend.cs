/*
 * Shares dependency AssetBundles between components by name. Each ABDepend's Awake either raises
 * the reference count of the bundle already held in the static map, or loads the bundle from the
 * ABDepend folder under ResManager.savePath. OnDestroy releases one reference, and the bundle is
 * unloaded when the last holder goes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ABAsset : MonoBehaviour
{
    public Object[] assets;
}

///依赖AssetBundle
public class ABDepend : MonoBehaviour
{
    public string depend;

    static Dictionary<string, ABItem> mMap = new Dictionary<string, ABItem>();
    ABItem mdata = null;

    private void Awake()
    {
        if (mMap.TryGetValue(depend, out mdata))
        {
            mdata.incRef();
        }
        else
        {
            // When the file is missing, the item holds no bundle and is never put in the map, so
            // the next Awake tries the file again.
            mdata = new ABItem(depend);
        }
    }

    private void OnDestroy()
    {
        if (mdata == null) return;
        mdata.decRef();
        mdata = null;
    }

    class ABItem
    {
        private AssetBundle mAB;
        private int mRefCount;

        public ABItem(string name)
        {
            string fileName = ResManager.savePath + string.Format("ABDepend/{0}.data", name);
            if (!File.Exists(fileName))
            {
                return;
            }
            mAB = AssetBundle.CreateFromFile(fileName);
            mAB.name = name;
            mRefCount = 1;
            mMap[mAB.name] = this;
        }

        public void incRef()
        {
            mRefCount++;
        }

        public void decRef()
        {
            if (--mRefCount > 0 || mAB == null)
            {
                return;
            }
            mMap.Remove(mAB.name);
            mAB.Unload(true);
        }
    }
}
