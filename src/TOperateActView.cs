/*
 * Base view for an activity page. SetActivity arms a flag, and the next Update that finds a parent
 * window clears the flag and springs that window's detail back to the start with strength 10.
 */
using UnityEngine;

public class TOperateActView : MonoBehaviour
{
    protected bool m_needPullToBegin = true;
    ActivityWindow m_actWnd;

    public virtual ActivityWindow parentWnd
    {
        get { return m_actWnd; }
        set { m_actWnd = value; }
    }

    /// <summary>
    /// m_uiScrollView is another name for parentWnd.
    /// </summary>
    public ActivityWindow m_uiScrollView { get { return parentWnd; } set { parentWnd = value; } }

    public virtual void SetActivity(OperateActivityGroup group)
    {
        this.m_needPullToBegin = true;
    }

    protected virtual void Update()
    {
        if (m_needPullToBegin && parentWnd)
        {
            // The flag is cleared before the call, so the spring runs once per SetActivity.
            m_needPullToBegin = false;
            parentWnd.SpringDetailToBegin(10f);
        }
    }
}
