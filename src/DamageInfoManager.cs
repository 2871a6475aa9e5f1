/*
 * Places and pools DamageInfo2 popups. showDamage and showDamageUI take the oldest recycled popup
 * from items, or else load "UI/UI_DamageBoard2" through ResManager. Both routes end in a
 * load-finish callback that parents the popup under HeadRoot or UIHeadRoot, maps the target's
 * position onto that root's camera, snaps it to whole units and calls DamageInfo2.show. When its
 * lifetime ends, the popup calls recycle, which deactivates it and appends it to items. init must
 * run before showDamage, and ChangeRoot must run before showDamageUI, clear or show, since they
 * set the roots and dstCam.
 */
using UnityEngine;
using ElviTix.TableUtility;
using System.Collections.Generic;

/// <summary>
/// 血条信息管理
/// </summary>
public class DamageInfoManager
{
    /// <summary>
    /// srcCam is the camera that sees the target; dstCam renders the layer of headRoot. Both are
    /// shared by the two show paths.
    /// </summary>
    Camera srcCam = null;
    Camera dstCam = null;

    Transform headRoot = null;
    Transform UIRoot = null;

    /// <summary>
    /// 数字类型
    /// </summary>
    public enum NumberLevel
    {
        None = 0,
        Normal = 1,
        Cri = 2
    }

    /// <summary>
    /// 数字类型
    /// </summary>
    public enum TypeID
    {
        None = 0,

        Normal = 1,
        Cri = 2,
        Heal = 3,
        Miss = 4,
        Parry = 5,
        Break = 6,

        // UI
        MianShang = 7,      //免伤
        BaoJiHuiLan = 8,      //暴击恢复
        BaoJiShaoLan = 9,      //暴击少蓝

        Immune = 10,         //免疫

        CriHeal = 11,         //暴击治疗
        NormalHuiLan = 12,         //恢复
        NormalShaoLan = 13,         //少蓝

        TransNormal = 18,         //变身普通攻击
        TransCri = 19,     		 //变身爆击

        WuGongMianYi = 23,        //物攻免疫字样
        LingGongMianYi = 24,      //灵攻免疫字样
    };

    /// <summary>
    /// Inactive popups waiting for reuse. They are taken from the front, so the oldest recycled one
    /// is used first.
    /// </summary>
    List<DamageInfo2> items = new List<DamageInfo2>();

    // The manager under the names other callers use.
    public static DamageInfoManager GetInstance() { return Instance; }
    public static DamageInfoManager instance { get { return Instance; } }
    static private DamageInfoManager s_i = null;
    static public DamageInfoManager Instance
    {
        get
        {
            if (s_i != null)
                return s_i;
            // Created on first access and kept for the life of the program.
            return s_i = new DamageInfoManager();
        }
    }

    public void init()
    {
        headRoot = GHelper.getSubGameObjectByPath(GRoot.Instance.WinRoot, "HeadRoot").transform;
        // dstCam is the camera whose culling includes headRoot's layer.
        dstCam = NGUITools.FindCameraForLayer(headRoot.gameObject.layer);
    }

    public void ChangeRoot()
    {
        UIRoot = GHelper.getSubGameObjectByPath(GRoot.Instance.WinRoot, "UIHeadRoot").transform;
    }

    public void deinit()
    {
    }

    public void clear()
    {
        // Pooled popups are children of these roots, so destroying the children also removes the
        // pooled objects. The list is emptied so none are handed out again. Unity destroys objects
        // at the end of the frame, so childCount stays fixed while the loop indexes.
        items.Clear();
        for (int i = 0, cnt = headRoot.childCount; i < cnt; ++i)
        {
            GameObject.Destroy(headRoot.GetChild(i).gameObject);
        }

        for (int i = 0, cnt = UIRoot.childCount; i < cnt; ++i)
        {
            GameObject.Destroy(UIRoot.GetChild(i).gameObject);
        }
    }

    public void show(bool sh)
    {
        headRoot.gameObject.SetActive(sh);

        UIRoot.gameObject.SetActive(sh);
    }

    /// <summary>
    /// 显示伤害数字
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void showDamage(Transform target, TypeID type, int num = 0)
    {
        // Bit 1 of cullingMask is layer 0. The camera is looked up again when none is set, or when
        // the current one does not render that layer.
        if (null == srcCam || 0 == (srcCam.cullingMask & 1))
        {
            //UI优化
            srcCam = NGUITools.FindCameraForLayer(0);
        }

        if (items.Count > 0)
        {
            // Reusing a pooled popup skips loading; the callback is called directly with the same
            // arguments the loader would pass.
            DamageInfo2 dmgInfo = items[0];
            items.RemoveAt(0);
            onDamageBoardLoadFinish(dmgInfo.gameObject, target, type, num);
            return;
        }

        // The loader hands target, type and num back as param, param2 and param3. type arrives as
        // a boxed TypeID, and unboxing it as int is allowed because int is its underlying type.
        ResManager.Instance.load("UI/UI_DamageBoard2", onDamageBoardLoadFinish, target, type, num, ResManager.ResideType.None);
    }

    /// <summary>
    /// 显示数字
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void showDamageUI(Transform target, TypeID type, int num = 0)
    {
        if (null == srcCam)
        {
            // srcCam is set here only if no show method has set it yet; showDamage replaces it
            // when it does not render the default layer.
            srcCam = NGUITools.FindCameraForLayer(5);
        }

        if (items.Count > 0)
        {
            DamageInfo2 dmgInfo = items[0];
            items.RemoveAt(0);
            if (null == dmgInfo)
            {
                // The entry has already been removed from items, so nothing is shown and no load
                // is started.
                return;
            }
            onDamageBoardUILoadFinish(dmgInfo.gameObject, target, type, num);
            return;
        }

        ResManager.Instance.load("UI/UI_DamageBoard2", onDamageBoardUILoadFinish, target, type, num, ResManager.ResideType.None);
    }

    private void onDamageBoardLoadFinish(GameObject res, object param = null, object param2 = null, object param3 = null)
    {
        Transform target = param as Transform;
        // With no target, res is neither positioned nor shown.
        if (null == target)
            return;
        int t = (int)param2;
        int n = (int)param3;

        // The parent is set first so that localPosition below is measured in headRoot's space.
        res.transform.parent = headRoot;

        // Going through viewport coordinates maps the spot where srcCam sees the target onto the
        // same screen spot in dstCam's world space.
        Vector3 viewPos = srcCam.WorldToViewportPoint(target.position);
        res.transform.position = dstCam.ViewportToWorldPoint(viewPos);

        viewPos = res.transform.localPosition;
        // Flooring snaps to whole units, for example (12.7, -3.2) becomes (12, -4), and z is
        // zeroed so the label lies flat on the root.
        viewPos.x = Mathf.FloorToInt(viewPos.x);
        viewPos.y = Mathf.FloorToInt(viewPos.y);
        viewPos.z = 0;
        res.transform.localPosition = viewPos;

        DamageInfo2 gc = res.GetComponent<DamageInfo2>();
        gc.show(t, n);
    }

    private void onDamageBoardUILoadFinish(GameObject res, object param = null, object param2 = null, object param3 = null)
    {
        Transform target = param as Transform;
        if (null == target)
            return;
        int t = (int)param2;
        int n = (int)param3;

        res.transform.parent = UIRoot;

        //转换到HUD层级相机下坐标
        Vector3 viewPos = dstCam.WorldToViewportPoint(target.position);
        // Both conversions use dstCam, so the target's position is treated as already being in
        // that camera's space.
        res.transform.position = dstCam.ViewportToWorldPoint(viewPos);

        //相机世界转换成像素坐标去小数点(1080P)
        viewPos = res.transform.localPosition;
        viewPos.x = Mathf.FloorToInt(viewPos.x);
        viewPos.y = Mathf.FloorToInt(viewPos.y);
        viewPos.z = 0;
        res.transform.localPosition = viewPos;	

        DamageInfo2 gc = res.GetComponent<DamageInfo2>();
        gc.show(t, n);
    }

    public void recycle(DamageInfo2 gc)
    {
        // A null popup is ignored.
        if (null == gc)
        {
            return;
        }

        gc.gameObject.SetActive(false);
        // A recycled popup stays parented under its root while inactive; show re-activates it.
        items.Add(gc);
    }
}
