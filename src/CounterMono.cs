/*
 * Animates a number shown on a UILabel from its current value to a target, rewriting the label
 * every frame. Setting NumberValue stores the target, clears speedcoe and enables the component.
 * Update then picks a start point and a linear rate whose duration is clamped by m_MinInterval and
 * m_MaxInterval, steps m_value, and writes it through ValidateValue and FormatValue. It disables
 * itself on arrival. FormatValue optionally evaluates an expression from a "<formula:...>" prefix
 * of m_ValueFormatStr, formats by NumberType and m_Persition, then fills the remaining template.
 * OnDisable stops any sound started during the run and clears speedcoe so the next run starts
 * afresh.
 */
using UnityEngine;
using expression.fundation;
using expression.fundation.tools;
using Object = UnityEngine.Object;

public class CounterMono : MonoBehaviour
{

    #region Field
    /// <summary>
    /// 渐变速度
    /// </summary>
    [SerializeField]
    float m_Speed = 1f;
    /// <summary>
    /// 最短切换时间
    /// </summary>
    [SerializeField]
    float m_MinInterval = 1f;
    /// <summary>
    /// 最长切换时间
    /// </summary>
    [SerializeField]
    float m_MaxInterval = 2f;

    /// <summary>
    /// 目标文本对象,为空时自动获取
    /// </summary>
    [SerializeField]
    private UILabel m_Target;

    /// <summary>
    /// 格式化值文本
    /// <para>格式{0}表示value，支持公式，公式格式=[0] value参与公式计算[1] self是对象存储[2] it表示值</para>
    /// </summary>
    [SerializeField]
    private string m_ValueFormatStr;

    /// <summary>
    /// 数字类型
    /// </summary>
    public enum NumberType
    {
        Integer,
        Float,
        Percentage
    }

    [SerializeField]
    private NumberType type = NumberType.Integer;

    /// <summary>
    /// 最终会显示的值
    /// </summary>
    [SerializeField]
    private double m_target = 0;

    /// <summary>
    /// 精度(如 0.00) 具体用法请参考msdn
    /// <para>该精度值用于小数显示时与数学计算结果的删减,这个值不支持公式</para>
    /// </summary>
    [Tooltip("精度,如0.##,具体格式遵循C#数字转字符串标准")]
    [SerializeField]
    private string m_Persition;

    /// <summary>
    /// 音效播放系统中的音效编号
    /// </summary>
    [SerializeField]
    private int m_Audio;
    
    /// <summary>
    /// Handle of the sound started in Update; it stays set until OnDisable stops it, so each run
    /// starts at most one sound.
    /// </summary>
    private global::AudioSystem.Audio m_AudioPlayed = null; // 播放的音效

    #endregion

    #region Private Field
    /// <summary>
    /// 变化总时长
    /// </summary>
    float country;

    /// <summary>
    /// 速度系数
    /// </summary>
    float speedcoe;

    /// <summary>
    /// 已经过的时间
    /// </summary>
    float srcValue;

    /// <summary>
    /// 记录原数值
    /// </summary>
    double destValue;

    /// <summary>
    /// 对象显示的当前值
    /// </summary>
    double m_value;

    /// <summary>
    /// m_format is the display template left after any formula prefix; m_tree is the expression
    /// parsed from that prefix, or null when there is none.
    /// </summary>
    string m_format;
    ExpressionTree m_tree;
    ExpressionBuilder m_exbuilder;
    #endregion

    #region Property

    public double NumberValue
    {
        set
        {
            m_target = value;
            // 手动修改数值时,初始化
            speedcoe = 0; // 重置速度系数
            // Clearing speedcoe makes the next Update take the displayed value as the new start,
            // so a change mid-animation continues from where the number is. Setting enabled to
            // false on a running component runs OnDisable.
            enabled = m_target != m_value;
        }
        get
        {
            return m_target;
        }
    }
    /// <summary>
    /// 对象显示的当前值
    /// </summary>
    public double Value
    {
        get { return m_value; }
    }

    public double curCount { get { return NumberValue; } set { NumberValue = value; } }
    public double value { get { return NumberValue; } set { NumberValue = value; } }
    public bool isComplete { get { return !IsValueChanging; } }

    public bool IsValueChanging
    {
        get
        {
            return m_target != m_value;
        }
    }
    #endregion

    #region Method

    /// <summary>
    /// Jumps straight to value with no animation: target and current value are both set and the
    /// label is rewritten at once.
    /// </summary>
    public void Reset(double value)
    {
        m_target = value;
        ValidateValue(value);
        enabled = false;
    }

    void Awake()
    {
        if (!m_Target) { m_Target = GetComponent<UILabel>(); }
        Init();
    }


    void Init()
    {
        if (!string.IsNullOrEmpty(m_ValueFormatStr))
        {
            m_exbuilder = new ExpressionBuilder(3);
            int ledx = m_ValueFormatStr.IndexOf('>');
            // The prefix "<formula:" is nine characters long, so ledx > 9 requires a non-empty
            // expression before the closing '>'. Example: "<formula:E>T" yields expression "E" and
            // template "T"; text without the prefix is all template.
            if (ledx > 9 && m_ValueFormatStr.StartsWith("<formula:"))
            {
                string fm = m_ValueFormatStr.Substring(9, ledx - 9);
                m_format = m_ValueFormatStr.Substring(ledx + 1);
                ExpressionTree et = m_exbuilder.buildExpressionTree(fm);
                m_tree = et;
            }
            else
            {
                m_format = m_ValueFormatStr;
                m_tree = null;
            }
        }
        else
        {
            m_format = m_ValueFormatStr;
            m_tree = null;
        }
    }

    /// <summary>
    /// 格式化显示文本
    /// <para>包含根据设定的公式规则计算最终需要显示的数值</para>;
    /// </summary>
    public string FormatValue(double value)
    {
        double target = value;
        object re = null;
        if (m_tree != null)
        {
            // The input is declared as "value" before the tree is evaluated. A non-numeric result
            // falls back to the current displayed m_value, not the input.
            m_exbuilder.declare("value", target, false);
            re = m_tree.getValue();
            if (!Numberic.getDouble(re, out target)) { target = m_value; }
        }
     
        //是否有格式化
        string str;

        // Float uses m_Persition as a custom format, e.g. "0.##" turns 3.14159 into "3.14".
        // Percentage multiplies by 100 first, so 0.256 with "0.#" shows "25.6%". Integer rounds
        // with "0".
        if (type == NumberType.Float)
        {
            if (string.IsNullOrEmpty(m_Persition))
                str = target.ToString();
            else
                str = target.ToString(m_Persition);
        }
        else if (type == NumberType.Percentage)
        {
            if (string.IsNullOrEmpty(m_Persition))
            {
                str = (target * 100).ToString() + "%";
            }
            else
            {
                str = (target * 100).ToString(m_Persition) + "%";
            }
        }
        else
        {
            str = target.ToString("0");
        }

        if (string.IsNullOrEmpty(m_format)) return str;

        // The formatted number is passed to the template under the key "value".
        return Strings.DefaultComplateStr(m_format, "value", str);
    }
    

    void ValidateValue(double value)
    {
        //从自身出发获取最终值
        m_value = value;

        if (m_Target)
            m_Target.text = FormatValue(m_value);
    }

    /// <summary>
    /// Enabling with nothing to animate switches straight back off.
    /// </summary>
    void OnEnable()
    {
        if (m_value == m_target)
        {
            enabled = false;
        }
    }

    void Update()
    {
        // A zero speedcoe marks the start of a run: the current value becomes the start point and
        // a rate is chosen.
        if (speedcoe == 0)
        {
            destValue = m_value;

            speedcoe = Mathf.Abs(m_Speed);

            float range = Mathf.Abs((float)(m_value - m_target));

            if (range == 0)
            {
                enabled = false;
                return;
            }


            //求参照速度
            if (m_MaxInterval > 0)
                speedcoe = Mathf.Max(speedcoe, range / m_MaxInterval);
            // Together with the line above, this clamps the run's duration between the two
            // intervals, keeping m_Speed when it already fits. Example: speed 1, min 1, max 2: a
            // distance of 100 gives rate 50 and lasts 2 s, and a distance of 0.5 gives rate 0.5
            // and lasts 1 s. The minimum is applied last, so it wins if the two conflict.
            if (m_MinInterval > 0)
                speedcoe = Mathf.Min(speedcoe, range / m_MinInterval);

            srcValue = 0;

            //求倍率
            country = range / speedcoe;

            //反方向速度修正
            if (m_target < m_value)
                speedcoe = -speedcoe;
        }

        if (m_Audio > 0 && m_AudioPlayed == null)
        {
            m_AudioPlayed = AudioSystem.Instance.play(m_Audio, null, AudioSystem.SwitchType.Fade, null);
        }
       
        //<逻辑功能>速度变化
        srcValue += Time.deltaTime;
        //min
        if (srcValue >= country)
        {
            // Once elapsed time reaches the duration, the value snaps exactly to the target so the
            // equality test below can end the run. Before that it moves linearly: from 0 toward
            // 100 at rate 50, 0.5 s in gives 25.
            m_value = m_target;
        }
        else
        {
            m_value = destValue + speedcoe * srcValue;
        }


        ValidateValue(m_value);
        //速度变化</逻辑功能>


        if (m_value == m_target)
        {
            enabled = false;
        }
    }

    void OnDisable()
    {
        if (m_AudioPlayed != null)
        {
            m_AudioPlayed.stop();
            m_AudioPlayed = null;
        }
        // Clearing speedcoe makes the next enable recompute the run from the value shown at that
        // time.
        speedcoe = 0;
    }
    #endregion
}
