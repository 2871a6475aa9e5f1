/*
 * Switches the particle systems under this object off while its position lies outside the draw
 * region of the nearest ancestor UIPanel, and back on when it returns. Update finds the panel and
 * acts while the panel is visible and either the object has moved or a forced check is pending. It
 * maps the position into panel space with the panel's mat, adds m_Offset and tests it against
 * drawRegion shrunk by m_Deviation. Particles change only when that result differs from
 * enabled_sys, the last state applied, either by deactivating child objects or by stopping
 * emission, depending on m_Mode.
 */
using UnityEngine;

public class DisableEffectWhileClip : MonoBehaviour
{
    #region public Field

    /// <summary>
    /// 强制检查一次是否被剪切
    /// </summary>
    public bool m_ClipCheck = true;

    /// <summary>
    /// 对象偏移量
    /// </summary>
    public Vector2 m_Offset;
    /// <summary>
    /// 模式
    /// </summary>
    public DisableMode m_Mode;
    /// <summary>
    /// 允许误差
    /// </summary>
    public Vector2 m_Deviation = new Vector2(1, 1);
    #endregion

    #region private Field

    private UIPanel unitypd;
    Vector3 oldpos;
    private ParticleSystem[] sys;

    /// <summary>
    /// 标记粒子状态
    /// <para>false表示全部关闭粒子</para>
    /// </summary>
    private bool enabled_sys = false;
    #endregion

    #region  Transition

    /// <summary>
    /// 开启或者关闭方式
    /// </summary>
    public enum DisableMode
    {
        inactive_gameObject, // 激活或者非激活
        disable_partical, // 开启或者禁用粒子系统
    }

    #endregion

    #region override Method

    void Awake()
    {
        // Collected once, including inactive ones; particle systems added later are not switched.
        sys = transform.GetComponentsInChildren<ParticleSystem>(true);
    }

    void CheckPanel()
    {
        Transform tran = transform.parent;
        while (!unitypd && tran)
        {
            unitypd = tran.GetComponent<UIPanel>();
            tran = tran.parent;
        }
    }

    void Update()
    {
        UpdateProcess();
    }
    #endregion

    void UpdateProcess()
    {
        // The panel search runs only on frames where m_ClipCheck is still set, and that flag is
        // cleared at the end of the first Update.
        if (!unitypd && m_ClipCheck && sys.Length > 0) { CheckPanel(); }
        if (unitypd && unitypd.IsVisibled)
        {
            Vector3 pos = transform.position;
            if (pos != oldpos || m_ClipCheck)
            {
                Vector3 localpos = unitypd.mat.MultiplyPoint(transform.position) + (Vector3)m_Offset;
                bool inrange = IsPositionInRange(localpos, unitypd.drawRegion);
                // XOR is true when the computed visibility differs from the last state applied, so
                // particles change only on a transition or on the forced check.
                if ((inrange ^ enabled_sys) || m_ClipCheck) // 状态发生变化或需要强制检查
                {
                    EnablePartical(inrange);
                }
            }
            oldpos = pos;
        }
        m_ClipCheck = false;
    }
    

    /// <summary>
    /// 是否被裁剪
    /// </summary>
    bool IsPositionInRange(Vector3 v, Vector4 rect)
    {
        // rect holds a centre in x, y and a size in z, w, and the point passes only if it lies
        // m_Deviation inside every edge. Example: centre (0,0), size (200,100), deviation (1,1): x
        // = 99.5 fails because 100.5 > 100.
        float minx = rect.x - rect.z*0.5f;
        float maxx = minx + rect.z;
        float miny = rect.y - rect.w*0.5f;
        float maxy = miny + rect.w;

        return v.x - m_Deviation.x >= minx && v.x + m_Deviation.x <= maxx
            && v.y - m_Deviation.y >= miny && v.y + m_Deviation.y <= maxy;
    }


    /// <summary>
    /// 开启或禁用粒子
    /// </summary>
    void EnablePartical(bool enable)
    {
        enabled_sys = enable;
        for (int i = 0; i < sys.Length; i++)
        {
            if (sys[i])
            {
                // A particle system on this object itself only has its emission switched, since
                // deactivating this object would stop this Update from ever turning it back on. In
                // disable_partical mode every system only stops or resumes emission, and particles
                // already alive finish normally.
                if (m_Mode == DisableMode.inactive_gameObject
                    && sys[i].transform != transform
                    )
                {
                    //唤醒or沉睡
                    sys[i].gameObject.SetActive(enable);
                }
                else
                {
                    // 停止发射 或 开启 发射器
                    sys[i].enableEmission = enable;
                }
            }
        }

    }


    void OnDrawGizmosSelected()
    {
        CheckPanel();
        if (unitypd)
        {
            Vector3 v = unitypd.mat.MultiplyPoint(transform.position) + (Vector3)m_Offset;

            // Draws the tested point as a box of size m_Deviation in the panel's space.
            Gizmos.matrix = unitypd.transform.localToWorldMatrix;
            Gizmos.color = Formatter.HashColor(this, 0.1f, 0.1f, 0.1f) * 0.5f;
            Gizmos.DrawCube(v, m_Deviation);
        }
    }

}
