/*
 * Shows or hides this tip from an expression looked up by its tip name. Each variable in the
 * expression becomes 1 or 0, depending on whether TipManager currently holds a tip of that name.
 * Start and ChangeName both build the expression, evaluate it, and apply the result through
 * OnTipStateChanged. After that, every unnamed-tip notification re-evaluates the expression and
 * acts only when the result changes. Before Start runs, ChangeName only records the name, and
 * Start then builds the expression from it.
 */
using UnityEngine;

/// <summary>
/// 检测表达式判断当前状态是否满足 然后控制显示 可用 通用
/// </summary>
public class ComplateTips : TipView
{
    public bool m_IsShow = false;//是否满足条件
    /// <summary>
    /// Set only in Start. Until then, ChangeName just stores the name so Start can build the
    /// expression.
    /// </summary>
    private bool m_HasInited;
    private com.elvitix.core.expression.EpsTree m_Expression;
    [ContextMenu("reset name")]
    void ResetName()
    {
        ChangeName(Strings.DefaultComplateStr(m_TipName));
    }

    protected override void Start()
    {
        // 舍弃继承的Start
        m_HasInited = true;

        if (string.IsNullOrEmpty(m_TipsName))
        {
            m_TipsName = m_TipName;
        }

        TipManager.AddUnnamedTipListener(TipCallback);

        this.gameObject.name = m_TipsName;
        m_Expression = com.elvitix.core.expression.EpsTree.EpsHelper.GetExpression(m_TipsName);
        if (m_Expression == null)
        {
            // Falls back to a locally built tree so m_Expression is never null when it is cast
            // here or later in TipCallback.
            m_Expression = new com.elvitix.core.expression.EpsTree(0, "0", false);
        }
        // Routes variable lookups to TipPool, which asks TipManager whether each named tip exists.
        m_Expression.UseReference(new TipPool());
        m_IsShow = (bool)m_Expression;
        m_bShow = m_IsShow;
        OnTipStateChanged();
    }


    public override void ChangeName(string name)
    {
        m_HasChangedName = true;

        if (!m_HasInited)
        {
            m_TipsName = name;
            return;
        }

        // An empty name hides the view but keeps the previous name and expression.
        if (string.IsNullOrEmpty(name))
        {
            ValidateActive(false);
            return;
        }
        if (name == m_TipsName)
        {
            return;
        }

        m_TipsName = name;

        this.gameObject.name = m_TipsName;
        m_Expression = com.elvitix.core.expression.EpsTree.EpsHelper.GetExpression(m_TipsName);
        if (m_Expression == null)
        {
            m_Expression = new com.elvitix.core.expression.EpsTree(0, "0", false);
        }
        m_Expression.UseReference(new TipPool());
        m_IsShow = (bool)m_Expression;
        m_bShow = m_IsShow;
        OnTipStateChanged();
    }

    void OnTipStateChanged()
    {
        if (m_bShow)
        {
            ValidateActive(true);

            // The effect is played only once. m_Effect is kept when the view hides, so showing it
            // again does not replay it.
            if (m_EffectId != 0 && m_Effect == null)
            {
                m_Effect = EffectManager.Instance.play(m_EffectId, null, this.gameObject, null, null);
            }
        }
        else
        {
            ValidateActive(false);
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        TipManager.RemoveUnnamedTipListener(TipCallback);
    }


    void TipCallback(string tip, bool show)
    {
        // 此对象由表达式决定 通知只管更新数据就可以了
        m_IsShow = (bool)m_Expression;
        // XOR is true only when the new result differs from what is displayed, so repeated
        // notifications with no change do nothing.
        if (m_bShow ^ m_IsShow)
        {
            m_bShow = m_IsShow;
            OnTipStateChanged();
        }
    }

    private class TipPool : com.elvitix.core.expression.ReferencePool
    {
        public TipPool()
            : base()
        {
        }

        public object GetValue(string name)
        {
            // Each variable resolves to 1 when TipManager has that tip and 0 otherwise, so the
            // expression works on 0/1 flags.
            return TipView.TipManager.HasTip(name) ? 1 : 0;
        }

        public bool IsReference(string variable)
        {
            // Every variable name is treated as a reference, so all of them are resolved through
            // GetValue.
            return true;
        }
    }
}
