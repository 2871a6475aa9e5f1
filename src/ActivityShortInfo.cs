/*
 * Shows one activity group as a list entry with icon, title and open-time text, and can select its
 * UIToggle. Assigning group fills the entry at once. Update then counts unscaled time and rebuilds
 * the time text every 60 seconds, because UpdateTime resets that counter to 0 through
 * DescriptOpenTime's out parameter.
 */
using UnityEngine;
using System;
using expression.fundation;

public class ActivityShortInfo : GridItem 
{
    public UISprite aniIcon;
    public UILabel actName;
    public UILabel actTime;

    UIToggle toggle;
    OperateActivityGroup m_Group;

    /// <summary>
    /// Seconds since the time text was last built; unscaled time, so it advances regardless of
    /// Time.timeScale.
    /// </summary>
    float _OpenTimeUpdateTime = 0;

    /// <summary>
    /// 描述活动开放时间.
    /// </summary>
    public static string DescriptOpenTime(OperateActivityGroup group, out float nextUpdateTime)
    {
        // nextUpdateTime is always 0, which resets the caller's timer. A fallback status word is
        // chosen and ftype, sometimes with fminute, is declared in Strings.DisplayNamespace; the
        // formula from dictionary entry 240651 is then evaluated and a non-null result replaces
        // the fallback.
        nextUpdateTime = 0;
        if (group == null)
        {
            return string.Empty;
        }

        string str;
        DateTime rStart;
        DateTime rEnd;

        if (group.external)
        {
            // External groups: over when every child is done, forever when the range is anytime or
            // ends at DateTime.MaxValue, doing when HasFirstTimeRange finds a range at the current
            // time, else open.
            if (group.childCount == group.ChildCountOfState(TaskState.done))
            {
                str = "已完成";
                Strings.DisplayNamespace.declare("ftype", "over");
            }
            else
            {
                if (group.Range.anytime || group.Range.maxRange == DateTime.MaxValue)
                {
                    str = "永久有效";
                    Strings.DisplayNamespace.declare("ftype", "forever");
                }
                else
                {
                    if (group.Range.HasFirstTimeRange(JDateTime.current.time, out rStart, out rEnd))
                    {
                        if (group.Range.hasLast)
                        {
                            // With hasLast the remaining minutes count to maxRange instead of the
                            // found range's end.
                            rEnd = group.Range.maxRange;
                        }
                        TimeSpan timeSepn = rEnd - JDateTime.current.time;
                        Strings.DisplayNamespace.declare("ftype", "doing");
                        // The cast truncates, e.g. 90.7 minutes left gives 90.
                        Strings.DisplayNamespace.declare("fminute", (int)timeSepn.TotalMinutes);
                        str = "已开启";
                    }
                    else
                    {
                        str = "已开启";
                        Strings.DisplayNamespace.declare("ftype", "open");
                    }
                }
            }
        }
        else
        {
            // Other groups: waitting with minutes until rStart when a range is found, else close.
            if (group.Range.HasFirstTimeRange(JDateTime.current.time, out rStart, out rEnd))
            {
                TimeSpan timeSepn = rStart - JDateTime.current.time;
                Strings.DisplayNamespace.declare("ftype", "waitting");
                Strings.DisplayNamespace.declare("fminute", (int)timeSepn.TotalMinutes);
                str = "未开启";
            }
            else
            {
                str = "未开启";
                Strings.DisplayNamespace.declare("ftype", "close");
            }
        }

        // A failing formula is logged and the fallback text is returned.
        try
        {
            string formula = Strings.LookUpDictionary(240651);
            ExpressionTree formulaTree = Strings.DisplayNamespace.buildExpressionTree(formula);
            object retValue;
            if (formulaTree != null && (retValue = formulaTree.getValue()) != null)
            {
                str = retValue.ToString();
            }
        }
        catch (Exception ex)
        {
            LogHelper.LogError(ex.ToString());
        }

        return str;
    }

    UIToggle self
    {
        get
        {
            // The UIToggle is looked up once and cached.
            if (!toggle)
            {
                toggle = GetComponent<UIToggle>();
            }
            return toggle;
        }
    }

    public OperateActivityGroup group
    {
        get
        {
            return m_Group;
        }
        set
        {
            m_Group = value;
            // The setter refreshes at once; the value must be non-null since UpdateInformation
            // dereferences it.
            UpdateInformation();
        }
    }

    public OperateActivityGroup m_group { get { return group; } set { group = value; } }

    public void Select()
    {
        UIToggle uiToggle = self;
        if (uiToggle)
        {
            uiToggle.value = true;
        }
    }

    public void UpdateInformation()
    {
        GHelper.setSprite(aniIcon, m_Group.icon);
        actName.text = m_Group.title;
        UpdateTime();
        TipView[] tipviews = GetComponentsInChildren<TipView>(true);
        if (tipviews != null)
        {
            for (int i = 0; i < tipviews.Length; i++)
            {
                // Each TipView name is its m_TipName template completed with this group's groupId.
                tipviews[i].ChangeName(Strings.DefaultComplateStr(tipviews[i].m_TipName, "groupId", m_Group.m_GroupId));
            }
        }
    }

    public void UpdateTime()
    {
        actTime.text = DescriptOpenTime(m_Group, out _OpenTimeUpdateTime);
    }

    protected override void Update()
    {
        base.Update();
        if (m_Group != null)
        {
            _OpenTimeUpdateTime += Time.unscaledDeltaTime;
            // Reaching 60 seconds rebuilds the text, and UpdateTime sets the counter back to 0.
            if (_OpenTimeUpdateTime >= 60f)
            {
                UpdateTime();
            }
        }
    }
}
