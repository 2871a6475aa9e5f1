/*
 * Keeps a normalized value in step with the "_MMultiplier" float on the target renderer's
 * material. The setter maps value from 0..1 into m_ValueRange, and OnEnable reads the material
 * back into value. Update writes value to the material only on frames where it changed since the
 * last write. alpha, percentFactor and Factor all read and write the same value.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour
{
    public Transform m_Target;
    public Vector2 m_ValueRange = new Vector2(0, 4);
    /// <summary>
    /// 值
    /// </summary>
    public float value = 0;
    public float alpha { get { return value; } set { this.value = value; } }
    public float percentFactor { get { return value; } set { this.value = value; } }
    public float Factor { get { return value; } set { this.value = value; } }
    private float m_OldValue = 0;

    /// <summary>
    /// 渐变参数的名称
    /// </summary>
    private string param = "_MMultiplier";
    /// <summary>
    /// 取得渐变参数的工具函数
    /// </summary>
    public float MMuliplierValue
    {
        get
        {
            Material m = MMuliplierMat;
            float v = m ? m.GetFloat(param) : 0;

            return MainToolkit.FactorValue(m_ValueRange.x, m_ValueRange.y, v);
        }
        set
        {
            Material m = MMuliplierMat;
            if (m)
                m.SetFloat(param, Mathf.Lerp(m_ValueRange.x, m_ValueRange.y, value));
        }
    }
    public Material MMuliplierMat
    {
        get
        {
            if (!m_Target)
                return null;
            if (!m_Target.renderer)
                return null;
            return m_Target.renderer.material;
        }
    }

    void OnEnable()
    {
        value = MMuliplierValue;
        m_OldValue = value;
    }

    void Update()
    {
        if (value != m_OldValue)
        {
            MMuliplierValue = value;
            m_OldValue = value;
        }
    }
}
