/*
 * Computes an artifact's attributes at one level from its ArtifactBase table row. The ID packs two
 * numbers as top × 100 + bottom. The row keyed ID − 1 gives the level where this tier starts, and
 * this row's ArPower is where it ends. Static attributes come from formula strings evaluated with
 * the variable "lv" bound to the level. Dynamic ones pick an entry from a comma-separated scale
 * list by how far the level has climbed through the tier. HeroAttValue pairs an attribute type
 * with a value, and both structs expose alias properties over the same data.
 */
using UnityEngine;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public struct HeroAttValue
{
    public HeroAttType Type;
    public MyFloat Value;

    // The fields above under the names callers use.
    public MyFloat value { get { return Value; } set { Value = value; } }
    public MyFloat HeroAttValue1 { get { return Value; } set { Value = value; } }
    public MyFloat att_value { get { return Value; } set { Value = value; } }
    public HeroAttType HeroAttID { get { return Type; } set { Type = value; } }
    public HeroAttType att { get { return Type; } set { Type = value; } }
    public HeroAttType heroAttType { get { return Type; } set { Type = value; } }
    public HeroAttType id { get { return Type; } set { Type = value; } }

    public HeroAttValue(HeroAttType t, MyFloat v)
    {
        Type = t;
        Value = v;
    }
}

public struct ArtifactAttr
{
    int m_ID;
    MyInt m_Level;
    MyInt m_UpCondLv;

    float m_static;

    int m_bl;
    ArtifactBase m_Base;

    float m_TrickPoint;

    HeroAttValue[] m_StaticAtts;
    HeroAttValue[] m_DynamicAtts;

    /// <summary>
    /// Builds from a given row; a null row gives ID 0 and no attributes.
    /// </summary>
    public ArtifactAttr(ArtifactBase b, int _level)
    {
        m_ID = (b != null ? b.ID : 0);
        m_Level = _level;
        m_Base = b;
        m_static = 0f;
        m_TrickPoint = 0f;
        // MaxQuality is keyed by the top part of the ID, e.g. 3 for ID 302.
        m_bl = ArtifactManager.MaxQuality(m_ID/100);
        
        ArtifactBase temp = TableManager.GetInstance().GetData<ArtifactBase>(m_ID - 1);
        // The previous row's ArPower is the tier's start level, or 0 when there is no previous
        // row.
        m_UpCondLv = (temp != null ? temp.ArPower : 0);

        m_StaticAtts = new HeroAttValue[m_Base != null ? m_Base.Attribute.Count : 0];
        m_DynamicAtts = new HeroAttValue[m_Base != null ? m_Base.Scale.Count : 0];

        // lv is declared before the formulas are built and evaluated, and it is removed again at
        // the end of the constructor.
        Strings.Instance.declare("lv", m_Level);

        for (int i = 0; i < m_StaticAtts.Length; i++)
        {
            // Each attribute is parsed in its own try, so a bad entry is logged and left as a
            // default HeroAttValue while the rest still load.
            try
            {
                var j = (m_Base.Attribute.GetItem(i) as JObject);
                string expr = j.Value<string>("formula");
                var tree = Strings.Instance.buildExpressionTree(expr);
                float val;
                if (expression.fundation.tools.Numberic.getFloat(tree.getValue(), out val))
                {
                    m_StaticAtts[i] = new HeroAttValue((HeroAttType)j.Value<int>("att"), new MyFloat(val));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.ToString());
            }

        }

        for (int i = 0; i < m_DynamicAtts.Length; i++)
        {
            try
            {
                var j = (m_Base.Scale.GetItem(i) as JObject);
                string[] r = j.Value<string>("scale").Split(new char[]{ ','});
                float val;
                // Picks the entry at Scale, 0 to 5; a list with fewer entries throws here, and
                // that slot stays default.
                if (Single.TryParse(r[Scale], out val))
                {
                    m_DynamicAtts[i] = new HeroAttValue((HeroAttType)j.Value<int>("att"), new MyFloat(val));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.ToString());
            }
        }

        Strings.Instance.notDeclare("lv");
    }

    /// <summary>
    /// Builds from the packed ID top × 100 + bottom, e.g. 3 and 2 give 302.
    /// </summary>
    public ArtifactAttr(int top, int bottom, int _level)
    {
        m_ID = top * 100 + bottom;

        m_static = 0f;
        m_TrickPoint = 0f;
        m_bl = ArtifactManager.MaxQuality(m_ID / 100);
        m_Base = TableManager.GetInstance().GetData<ArtifactBase>(m_ID);

        // A level of 0 means the tier's top level, this row's ArPower.
        if (_level == 0 && m_Base != null) m_Level = m_Base.ArPower;
        else m_Level = _level;

        var level = TableManager.GetInstance().GetData<ArtifactBase>(m_ID - 1);
        m_UpCondLv = (level != null ? level.ArPower : 0);

        Strings.Instance.declare("lv", m_Level);

        m_StaticAtts = new HeroAttValue[m_Base != null ? m_Base.Attribute.Count : 0];
        m_DynamicAtts = new HeroAttValue[m_Base != null ? m_Base.Scale.Count : 0];

        for (int i = 0; i < m_StaticAtts.Length; i++)
        {
            try
            {
                var j = (base_ar.Attribute.GetItem(i) as JObject);
                string expr = j.Value<string>("formula");
                var tree = Strings.Instance.buildExpressionTree(expr);
                float val;
                if (expression.fundation.tools.Numberic.getFloat(tree.getValue(), out val))
                {
                    m_StaticAtts[i] = new HeroAttValue((HeroAttType)j.Value<int>("att"), new MyFloat(val));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.ToString());
            }

        }

        for (int i = 0; i < m_DynamicAtts.Length; i++)
        {
            try
            {
                var j = (base_ar.Scale.GetItem(i) as JObject);
                string[] r = j.Value<string>("scale").Split(new char[] { ',' });
                float val;
                if (Single.TryParse(r[Scale], out val))
                {
                    m_DynamicAtts[i] = new HeroAttValue((HeroAttType)j.Value<int>("att"), new MyFloat(val));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.ToString());
            }
        }

        Strings.Instance.notDeclare("lv");
    }

    /// <summary>
    /// Which of six steps, 0 to 5, the level has reached within the tier. With a start of 100 and
    /// an ArPower of 150 the pace is 10, so level 127 gives 27 / 10 = 2.
    /// </summary>
    public int Scale
    {
        get
        {
            int pace = this.Pace;
            if (pace <= 0) return 0;

            int bScale = (int)m_Level - (int)m_UpCondLv;

            int ret = bScale / pace;
            return Mathf.Clamp(ret, 0, 5);
        }
    }

    public int Step
    {
        get
        {
            int pace = this.Pace;
            // Without a usable pace this is m_bl × 5 − 4, e.g. 11 for m_bl 3.
            if (pace <= 0) return m_bl * 5 - 4;

            // With the numbers above and Bottom 2: 27 / 10 + 5 × 1 + 1 = 8; each bottom value adds
            // five steps.
            return Mathf.Max(0, (int)m_Level - (int)m_UpCondLv) / pace + 5 * (Bottom - 1) + 1;
        }
    }

    public int Quality
    {
        get
        {
            return Bottom;
        }
    }

    public int Bottom{
        get
        {
            return m_ID % 100;
        }
    }

    public ArtifactBase base_ar
    {
        get { return m_Base; }
    }

    public MyInt cur_lv
    {
        get { return m_Level; }
    }

    public MyInt top_lv
    {
        get { return m_UpCondLv; }
    }

    /// <summary>
    /// Levels per step: a fifth of the tier's width rounded down, so a width under 5 gives 0.
    /// </summary>
    public int Pace
    {
        get
        {
            return m_Base != null ? (m_Base.ArPower - (int)m_UpCondLv) / 5 : 0;
        }
    }

    /// <summary>
    /// Fraction of the tier completed, (level − previous ArPower) / (ArPower − previous ArPower),
    /// e.g. (127 − 100) / 50 = 0.54. It is 1 when there is no row, and the start is taken as 0 when
    /// Bottom is 0 or no previous row exists.
    /// </summary>
    public float Progress
    {
        get {
            if (m_Base == null) return 1f;

            int all = m_Base.ArPower;
            int bottom = 0;
            if (this.Bottom > 0)
            {
                var lastLvData = TableManager.GetInstance().GetData<ArtifactBase>(this.ID - 1);
                if (lastLvData != null)
                {
                    bottom = lastLvData.ArPower;
                }
            }

            return ((int)m_Level - bottom) / (float)(all - bottom);
        }
    }

    public int staticAttCount
    {
        get { return m_StaticAtts != null ? m_StaticAtts.Length : 0; }
    }

    /// <summary>
    /// Indexes at or past the end give a default value instead of throwing.
    /// </summary>
    public HeroAttValue getStaticAtt(int i)
    {
        return (m_StaticAtts != null && i < m_StaticAtts.Length) ? m_StaticAtts[i] : new HeroAttValue();
    }

    public int dynamicAttCount
    {
        get { return m_DynamicAtts != null ? m_DynamicAtts.Length : 0; }
    }

    public HeroAttValue getDynamicAtt(int i)
    {
        return (m_DynamicAtts != null && i < m_DynamicAtts.Length) ? m_DynamicAtts[i] : new HeroAttValue();
    }

    /// <summary>
    /// bType and BVal read the first static attribute, and sType and sVal the first dynamic one;
    /// each is default when its list is empty.
    /// </summary>
    public HeroAttType bType 
    {
        get
        {
            return getStaticAtt(0).Type;
        }
    }

    public MyFloat BVal
    {
        get
        {
            return getStaticAtt(0).Value;
        }
    }

    public HeroAttType sType
    {
        get
        {
            return getDynamicAtt(0).Type;
        }
    }

    public MyFloat sVal
    {
        get
        {
            return getDynamicAtt(0).Value;
        }
    }

    /// <summary>
    /// Evaluates the row's StaticAtt formula with lv bound on first use and caches the result.
    /// Because 0 counts as not yet computed, a formula that yields 0 is evaluated again on every
    /// read.
    /// </summary>
    public float TrickPiont
    {
        get
        {
            if (m_static == 0f && base_ar != null)
            {
                var _tree = Strings.Instance.buildExpressionTree(base_ar.StaticAtt);
                if (_tree != null)
                {
                    Strings.Instance.declare("lv", m_Level);
                    var val = _tree.getValue();
                    expression.fundation.tools.Numberic.getFloat(val, out m_static);
                    Strings.Instance.notDeclare("lv");
                }
            }

            return m_static;
        }
    }

    public int ID
    {
        get
        {
            return m_ID;
        }
    }

    public int privateType
    {
        get
        {
            return m_ID / 100;
        }
    }

    public int MaxScale
    {
        get
        {
            return m_bl;
        }
    }

    // The attributes under the names callers use.
    public int ArtifactBaseId { get { return ID; } }
    public int ArtifactId { get { return privateType; } }
    public int ArtifactLevel { get { return (int)m_Level; } }
    public int Origin { get { return MaxScale; } }
    public int Originality { get { return m_Base != null ? m_Base.Originality : 0; } }
    public ArtifactBase SafeArtifactBase { get { return base_ar; } }
    public int StaticCount { get { return staticAttCount; } }
    public int StaticAttributeSize { get { return staticAttCount; } }
    public int staticAttrLen { get { return staticAttCount; } }
    public int DynamicCount { get { return dynamicAttCount; } }
    public int activeLevel { get { return Step; } }
    public HeroAttType force_type { get { return bType; } }
    public MyFloat force { get { return BVal; } }
    public MyFloat forceValue { get { return BVal; } }
    public MyFloat artifact_power { get { return BVal; } }
    public MyFloat mBurserk { get { return BVal; } }
    public MyInt upgradeExp { get { return top_lv; } }
    public int attrNums { get { return Pace; } }
    public int skillNums { get { return Scale; } }
}
