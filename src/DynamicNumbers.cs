/*
 * Drives a set of UILabels showing numbers, each wrapped by a NumInfo, and shows a temporary
 * signed label beside a label while an increase is pending. NumInfo either hands work to a
 * CounterMono on the label, which animates, or formats itself using the label's initial text and
 * an optional "<formula:...>" prefix. RaiseNum adds to m_RaiseAppends. With a duration and
 * m_RaiseLab, the first nonzero amount starts RaiseLab, which shows the running total on a pooled
 * label. Once the time passes with no further change, RaiseLab adds the total to the number
 * through SetNum. Otherwise the amount is applied at once. Init runs in Start, and before it, or
 * with no labels, SetNum, GetNum and GetRaise do nothing.
 */
using System.Collections;
using expression.fundation;
using expression.fundation.tools;
using UnityEngine;
using Object = UnityEngine.Object;

// 动态数字变化
public class DynamicNumbers : MonoBehaviour
{
    #region 自定义类型
    public class NumInfo
    {
        private CounterMono m_Mono;
        private UILabel m_RawLabel;
        private string m_Format;
        private ExpressionTree m_Tree;
        private double number;
        /// <summary>
        /// With a CounterMono on the label, all formatting and animation go to it. Otherwise the
        /// label's current text becomes the template, with an optional "&lt;formula:E&gt;" prefix
        /// parsed into m_Tree through the shared builder; e.g. "&lt;formula:E&gt;{0:0.0}" leaves
        /// "{0:0.0}".
        /// </summary>
        public NumInfo(UILabel raw, ExpressionBuilder build)
        {
            m_RawLabel = raw;
            if (raw)
            {
                // 初始化格式化对象
                m_Mono = raw.GetComponent<CounterMono>();
                if (!m_Mono)
                {
                    string formula_ = raw.text;
                    if (formula_ !=null && build!=null)
                    {
                        int ledx = formula_.IndexOf('>');
                        if (ledx > 9 && formula_.StartsWith("<formula:"))
                        {
                            string fm = formula_.Substring(9, ledx - 9);
                            formula_ = formula_.Substring(ledx + 1);
                            ExpressionTree et = build.buildExpressionTree(fm);
                            m_Tree = et;
                        }
                    }
                    m_Format = formula_;
                }
            }
        }

        public double Number
        {
            get { return number; }
            private set { number = value; }
        }

        public void SetNumber(double n, bool reset)
        {
            // Number is stored even without a label, so GetNum still reports it.
            Number = n;
            if (!m_RawLabel) return;
            if (m_Mono)
            {
                // Reset jumps the counter to n; otherwise the counter animates toward n.
                if (reset)
                {
                    // 重置转换对象
                    m_Mono.Reset(n);
                }
                else m_Mono.NumberValue = n;
            }
            else
            {
                m_RawLabel.text = FormatValue(n);
            }
        }

        public string FormatValue(double v)
        {
            if (m_Mono)
            {
                return m_Mono.FormatValue(v);
            }

            double r = v;
            if (m_Tree != null)
            {
                m_Tree.self.declare("value", v, false);
                object re = m_Tree.getValue();
                if (!Numberic.getDouble(re, out r)) { r = v; }
            }
            // The number, adjusted by any formula, fills {0} in the template; a template with no
            // placeholders comes back unchanged.
            return string.Format(m_Format, r);
        }
    }
    #endregion

    #region Field

    /// <summary>
    /// 所有的实际显示文本
    /// </summary>
    [Tooltip("所有的实际显示文本")]
    public UILabel[] m_Labels = null;

    /// <summary>
    /// 辅助表，里面包含显示状态信息
    /// </summary>
    private NumInfo[] m_Nums;

    /// <summary>
    /// 变化数字
    /// </summary>
    private double[] m_RaiseAppends;

    /// <summary>
    /// 变化数字所需的文本
    /// </summary>
    [Tooltip("变化数字所需的文本")]
    public UILabel m_RaiseLab;

    /// <summary>
    /// 变化文本相较于实际显示的大小
    /// </summary>
    [Tooltip("变化数字相较于文本的大小")]
    public float m_RaiseScale = 1;
    /// <summary>
    /// 变化文本的锚定位置
    /// </summary>
    public UIWidget.Pivot m_RaisePivot = UIWidget.Pivot.TopRight;

    public string m_AescPrefix = "[00ff00][b]";
    public string m_DescPrefix = "[ff0000][b]";

    /// <summary>
    /// 是否已经初始化
    /// </summary>
    private bool isInited = false;

    private ObjectListBuffer<UILabel> buffer;
    private ExpressionBuilder m_builder;
    #endregion

    #region Method

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (m_Labels == null || m_Labels.Length == 0)
        {
            enabled = false;
            isInited = false;
            return;
        }
        // One builder is shared by every NumInfo.
        m_builder = new ExpressionBuilder(1);
        m_Nums = new NumInfo[m_Labels.Length];
        m_RaiseAppends = new double[m_Labels.Length];
        for (int i = 0; i < m_Nums.Length; i++)
        {
            // Each NumInfo reads its label's text before SetNumber(0, true) overwrites it, so the
            // template is taken from the text as it stood before Init.
            m_Nums[i] = new NumInfo(m_Labels[i], m_builder);
            m_Nums[i].SetNumber(0, true);
        }

        isInited = true;

        buffer = new ObjectListBuffer<UILabel>(m_RaiseLab);
        // RaiseLab takes the raise label for an index from this pool, sized from the number of
        // display labels.
        buffer.Init(m_Nums.Length); //缓冲池内存

    }

    public void SetNum(int index, double n, bool reset)
    {
        if (!isInited) return;
        m_Nums[index].SetNumber(n, reset);
    }

    public double GetNum(int index)
    {
        if (!isInited) return 0;
        return m_Nums[index].Number;
    }

    public double GetRaise(int index)
    {
        if (!isInited) return 0;
        return m_RaiseAppends[index];
    }

    public void RaiseNum(int index, double raise_num, float time)
    {
        if (raise_num == 0)
        {
            return;
        }

        // A pending total of zero means no RaiseLab runs for this index, so only the first raise
        // starts one. Later raises just add to the total, which the running coroutine picks up.
        // Example: +5 then +3 within the time shows "+8" and later adds 8.
        double record_raise = m_RaiseAppends[index];

        m_RaiseAppends[index] += raise_num;

        if (time > 0 && m_RaiseLab)
        {
            if (record_raise == 0)
            {
                StartCoroutine(RaiseLab(index, time));
            }
        }
        else
        {
            // Without a duration or raise label the amount, plus any pending total, is applied at
            // once and the pending total is cleared.
            SetNum(index, GetNum(index) + m_RaiseAppends[index], false);
            m_RaiseAppends[index] = 0;
        }
    }

    /// <summary>
    /// 获得边框角的坐标
    /// </summary>
    Vector3 PosOfCorners(Vector3[] cors, UIWidget.Pivot pivot)
    {
        // worldCorners are ordered bottom-left, top-left, top-right, bottom-right. Edge pivots
        // take the midpoint of two corners, and any pivot not listed falls back to top-right.
        switch (pivot)
        {
            case UIWidget.Pivot.BottomLeft:
                return cors[0];

            case UIWidget.Pivot.Left:
                return (cors[0] + cors[1])*0.5f;

            case UIWidget.Pivot.TopLeft:
                return cors[1];

            case UIWidget.Pivot.Top:
                return (cors[1] + cors[2])*0.5f;

            case UIWidget.Pivot.TopRight:
                return cors[2];

            case UIWidget.Pivot.Right:
                return (cors[2] + cors[3])*0.5f;

            case UIWidget.Pivot.BottomRight:
                return cors[3];

            case UIWidget.Pivot.Center:
                return (cors[0] + cors[2])*0.5f;

            default:
                return cors[2];
        }
    }

    /// <summary>
    /// 协同算法
    /// <para>约定本身不参与动画，动画外部执行</para>
    /// </summary>
    IEnumerator RaiseLab(int index, float time)
    {
        double lastnum = m_RaiseAppends[index];

        float tc = 0;

        UILabel label = buffer[index];

        // The sign is written separately and the magnitude formatted, so formula and template act
        // on the absolute amount.
        string discribe = lastnum >= 0
            ? "+" + m_Nums[index].FormatValue(lastnum)
            : "-" + m_Nums[index].FormatValue(-lastnum);

        string tstr = lastnum >= 0 ? m_AescPrefix : m_DescPrefix;
        if (!string.IsNullOrEmpty(tstr))
        {
            discribe = tstr + discribe;
        }

        label.text = discribe;

        // Example: a scale of 0.8 on a 30-point label gives size 24.
        label.fontSize = Mathf.CeilToInt(m_RaiseScale*m_Labels[index].fontSize);

        label.gameObject.SetActive(true);

        label.transform.position = PosOfCorners(m_Labels[index].worldCorners, m_RaisePivot);

        TweenCtrl tween = label.GetComponent<TweenCtrl>();

        if (tween) tween.PlayForward();

        // Runs until the time has passed with no new raise and any tween has finished;
        // unscaledDeltaTime keeps it counting when timeScale is zero. Each change of the total
        // resets the timer, rewrites the text and replays the tween.
        while (tc < time || (tween && tween.IsPlaying))
        {
            yield return null;
            tc += Time.unscaledDeltaTime;
            if (m_RaiseAppends[index] != lastnum)
            {
                tc = 0;
                lastnum = m_RaiseAppends[index];
                discribe = lastnum >= 0
                    ? "+" + m_Nums[index].FormatValue(lastnum)
                    : "-" + m_Nums[index].FormatValue(-lastnum);

                tstr = lastnum >= 0 ? m_AescPrefix : m_DescPrefix;
                if (!string.IsNullOrEmpty(tstr))
                {
                    discribe = tstr + discribe;
                }
                label.text = discribe;

                if (tween)
                    tween.PlayForward();
            }
        }

        // 更换显示数字//移除
        SetNum(index, GetNum(index) + m_RaiseAppends[index], false);
        // The total is added without reset, so a CounterMono label animates to the new number.
        // Clearing it lets the next RaiseNum start a fresh coroutine.
        m_RaiseAppends[index] = 0;
        label.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (buffer != null)
        {
            // The pool exists only when Init got past its early return.
            buffer.Release();
        }
    }
    #endregion
}
