/*
 * Lazily created singleton that loads the UI_Enemyblood prefab and hands its HeadInfo to a caller.
 * init must run first, as it finds the HeadRoot container under the window root. Each load,
 * asynchronous through bindHeadInfo or synchronous through bindHeadInfoImmediately, ends in
 * onLoadFinish, which parents the instance under that container and invokes the callback. recycle
 * only deactivates a HeadInfo, which stays under the container until clear destroys all children.
 */
using UnityEngine;
using System;

public class HeadInfoManager {
    public GameObject inGameHpRoot;
    private static HeadInfoManager mInstance;
    private Transform mRootContainer;
    private enum Type
    {
        Normal = 0,
        Boss = 1
    }
    public HeadInfoManager() { }
    public void init() {
        inGameHpRoot=GRoot.Instance.WinRoot;
        mRootContainer=GHelper.getSubGameObjectByPath(GRoot.Instance.WinRoot,"HeadRoot").transform;
    }
    public void deinit() {
    }
    public void clear() {
        GHelper.destroyChilds(mRootContainer);
    }
    public void show(bool act) {
        mRootContainer.gameObject.SetActive(act);
    }
    public static HeadInfoManager Instance {
        get{
            if(mInstance != null) {
                return mInstance;
            }
            return mInstance=new HeadInfoManager();
        }
    }
    public static HeadInfoManager instance { get { return Instance; } }
    public static HeadInfoManager GetInstance() { return Instance; }
    public delegate void OnHeadInfoLoadFinish(HeadInfo hi);
    public void recycle(HeadInfo hi) {
        if(hi==null) {
            return;
        }
        hi.gameObject.SetActive(false);
    }
    public void bindHeadInfo(OnHeadInfoLoadFinish callfunc){
        ResManager.mPcs.load("UI/UI_Enemyblood",onLoadFinish,callfunc);
    }
    public void bindHeadInfoImmediately(OnHeadInfoLoadFinish callfunc) {
        GameObject obj=ResManager.mPcs.loadSync("UI/UI_Enemyblood",ResManager.ResideType.InScene); 
        onLoadFinish(obj,callfunc);
    }
    private void onLoadFinish(GameObject resRoot,object arg1=null, object arg2=null,object arg3=null)
    {
        OnHeadInfoLoadFinish callfunc=arg1 as OnHeadInfoLoadFinish;
        Transform tranf = resRoot.transform;
        tranf.parent=mRootContainer;
        // Local position, rotation and scale are reset so the instance takes the container's
        // layout rather than its loaded placement.
        tranf.localPosition = Vector3.zero;
        tranf.localRotation = Quaternion.identity;
        tranf.localScale = Vector3.one;
        HeadInfo bossInfo = tranf.GetComponent<HeadInfo>();
        callfunc(bossInfo);
    }
}
