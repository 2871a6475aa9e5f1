using com.elvitix.mo.message;
using UnityEngine;
using ElviTix.TableUtility;
using expression.fundation.tools;
using expression.fundation;
using expression;

/// <summary>
/// Adds an attribute delta computed each frame from an expression of x. Only the change since the
/// last value is applied, so the total always equals the latest value; removing the buff takes it back.
/// </summary>
public class ExpressionBuff : Buff
{
    private float lastX = float.NaN;
    private float lastValue = 0;

    private ExpressionBuilder builder;
    private ExpressionTree tree;
    private string calculateString;

    public ExpressionBuff(TableBuff tableBuff, ActorDummy owner, ActorDummy caster) : base(tableBuff, owner, caster)
    {
    }

    public override void Update()
    {
        CalculateExpression();
        base.Update();
    }

    public override void Init(SkillInfo skill)
    {
        builder = Strings.expressionBuilder;
        calculateString = MainToolkit.ConstString(tableBuff.iParamB);
        tree = builder.buildExpressionTree(calculateString);
        CalculateExpression();

        base.Init(skill);
    }

    public override void MannualDestroy()
    {
        // Takes back the latest value, by the attribute and scale that added it.
        if (tableBuff.iParamA > 0)
        {
            m_Owner.moHeroInfo.AddAttribute((HeroAttType)tableBuff.iParamA, -lastValue, 0);
        }
        else
        {
            HeroAttType attr = (HeroAttType)(-tableBuff.iParamA);
            m_Owner.moHeroInfo.AddAttribute(attr, -lastValue * HeroToolkit.GetAttribute(m_Owner.moHeroInfo, attr, 1), 0);
        }
        base.MannualDestroy();
    }

    /// <summary>
    /// x comes from attribute iTierIndex. The mode in iBoostType selects it: 1 uses column 1, 2
    /// uses column 0 minus column 1, 3 uses column 0 divided by column 1, and any other value uses
    /// column 0.
    /// </summary>
    private void CalculateExpression()
    {
        float x = 0f;
        switch (tableBuff.iBoostType)
        {
            case 1:
                x = HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 1);
                break;
            case 2:
                x = HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 0) - HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 1);
                break;
            case 3:
                x = HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 0) / HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 1);
                break;
            default:
                x = HeroToolkit.GetAttribute(this.m_Owner.moHeroInfo, (HeroAttType)tableBuff.iTierIndex, 0);
                break;
        }

        // When x has not changed, no evaluation is done, so a changed input is the only thing that
        // can change the value. lastX starts as NaN, so the first call always evaluates, even at 0.
        if(x == lastX)
        {
            return;
        }

        lastX = x;


        builder.declare("x", x, false);

        var result = tree.getValue();
        float value;
        if (Numberic.getFloat(result, out value))
        {
            if (value != lastValue)
            {
                // A positive iParamA adds the value directly. A negative one scales the value by
                // the base of attribute −iParamA; for example, 0.1 on a base of 200 adds 20.
                if (tableBuff.iParamA > 0)
                {
                    m_Owner.moHeroInfo.AddAttribute((HeroAttType)tableBuff.iParamA, value - lastValue, 0);
                    lastValue = value;
                }
                else
                {
                    HeroAttType attr = (HeroAttType)(-tableBuff.iParamA);
                    float baseValue = HeroToolkit.GetAttribute(m_Owner.moHeroInfo, attr, 1);
                    m_Owner.moHeroInfo.AddAttribute(attr, (value - lastValue) * baseValue, 0);
                    lastValue = value;
                }

            }
        }
        else
        {
            LogManager.GetInstance().LogError("属性计算结果错误.");
        }
    }
}
