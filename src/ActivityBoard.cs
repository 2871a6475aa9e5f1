/*
 * Rotates a banner through the currently opened activities, sliding one picture out to the left
 * while the next slides in, and moves a selector along a row of tab markers sized to the activity
 * count. Start parks both pictures off to the right and calls NextActivity. Update then alternates
 * a dwell of m_DelaySeconds with a slide at m_SwitchSpeed, calling NextActivity at the end of each
 * dwell. GetActiveActivity recounts every frame, and a changed count rebuilds the tabs and
 * restarts the cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class ActivityBoard : MonoBehaviour {
    // The window stack that the board jumps through.
    WindowActor.WindowStack _Actor { get { return WindowActor.WindowStack.instance; } }

    public UISprite[] m_ActPublish;             // 标签图片
    public ButtonAgent m_BtnPublish;            // 标签按钮
    public float m_DelaySeconds = 2f;           // 停留时间
    public float m_SwitchSpeed = 400f;          // 切换速度
    public UISprite m_SprTab;
    public UISprite m_SprTabSelect;             // 指示子活动
    /// <summary>
    /// Index in m_ActPublish of the incoming picture; NextActivity flips it between 0 and 1 so the
    /// two pictures take turns.
    /// </summary>
    private int m_SwitchIndex = 1;
    /// <summary>
    /// Run count from GetActiveActivity; m_NextActivityCountLast keeps last frame's value so Update
    /// can spot a change.
    /// </summary>
    private int m_NextActivityCount;
    private int m_NextActivityCountLast;
    
    /// <summary>
    /// Panel width, used as the off-screen x where an incoming picture starts.
    /// </summary>
    private float m_OriginalPosX;
    /// <summary>
    /// Below m_DelaySeconds means dwelling; NextActivity sets it to m_DelaySeconds to mean sliding,
    /// and the slide resets it to 0 on arrival.
    /// </summary>
    private float m_RunningTime;
    private ActivityObject m_ActivityPublish;
    private ActivityObject m_NextActivity;
    private NextFilter m_NowNextFilter;
    private int m_NowPosition;
    /// <summary>
    /// True until layout first moves m_SprTab away from m_PosSelectInitial.
    /// </summary>
    private bool m_SelectInitial;
    private Vector3 m_PosSelectInitial;
    /// <summary>
    /// Tab the selector moves to next; it wraps to 0 at the tab count, so with 3 tabs it goes 0, 1,
    /// 2, 0.
    /// </summary>
    private int m_indextab;

    private List<ActivityNode> m_AliveList;

    /// <summary>
    /// Keeps exactly m_NextActivityCount markers active, copying m_SprTab when short and hiding
    /// extras for reuse; with count 3 and 5 children, 0 to 2 show and 3 to 4 hide.
    /// </summary>
    private void InitTabInfo()
    {
        GetActiveActivity();

        int i = 0;
        for (; i < m_NextActivityCount; ++i)
        {
            if (i >= m_SprTab.transform.parent.childCount)
            {
                // GetChild(i) on the next line relies on the copy landing under the same parent.
                ComponentToolkit.Copy(m_SprTab.gameObject);
            }
            m_SprTab.transform.parent.GetChild(i).gameObject.SetActive(true);
        }
        for (; i < m_SprTab.transform.parent.childCount; ++i)
        {
            m_SprTab.transform.parent.GetChild(i).gameObject.SetActive(false);
        }
        // Both flags ask the layout components to redo their work for the new marker count.
        CenterChildren centerUnit = m_SprTab.transform.parent.GetComponent<CenterChildren>();
        centerUnit.m_CanCenterMap = true;
        UIResize parentResize = m_SprTab.transform.parent.parent.GetComponent<UIResize>();
        parentResize.needUpdate = true;
    }

    void Start()
    {
        m_PosSelectInitial = m_SprTab.transform.position;
        m_SprTabSelect.gameObject.SetActive(false);

        m_BtnPublish.m_ClickCallback = BtnPublish_Click;
        m_OriginalPosX = m_BtnPublish.GetComponent<UIPanel>().width;    
        m_NowNextFilter = new NextFilter();
        m_NowNextFilter.atMask = 1;

        // Picture 0 sits one width right and picture 1 two widths right, so both start hidden.
        m_ActPublish[0].transform.localPosition = new Vector3(m_OriginalPosX, 0f, 0f);
        m_ActPublish[1].transform.localPosition = new Vector3(m_OriginalPosX * 2, 0f, 0f);

        m_SwitchIndex = 1;
        m_indextab = 0;
        m_SelectInitial = true;
        // Stops the first Update from treating the initial count as a change.
        m_NextActivityCountLast = m_NextActivityCount;
        NextActivity();
    }
    
    private void ResetPublish(bool both)
    {
        m_ActPublish[m_SwitchIndex].transform.localPosition = new Vector3(m_OriginalPosX, 0f, 0f);
        if (both)
            m_ActPublish[1 - m_SwitchIndex].transform.localPosition = new Vector3(m_OriginalPosX * 2, 0f, 0f);
    }
    
    private void NextActivity()
    {
        InitTabInfo();
        m_ActivityPublish = m_NextActivity;
        // Excluding the current sprite keeps the same activity from being picked twice in a row.
        m_NowNextFilter.except = m_NextActivity != null ? m_NextActivity._Data.sprite : string.Empty;
        ActivityObject act = ActivityManager.Instance.FindNextActivity(ref m_NowPosition, m_NowNextFilter);
        // No new activity: only the dwell restarts, so the search retries after m_DelaySeconds.
        if (act == null || act == m_NextActivity)
        {
            m_NextActivity = act;
            m_RunningTime = 0f;
            
            return;
        }
        
        m_BtnPublish.gameObject.SetActive(true);

        m_ActivityPublish = act;
        m_NextActivity = act;
        m_NowNextFilter.state = m_NextActivity._Data.advancedLevel;
        // Equal to the delay, so Update skips the dwell branch and slides at once.
        m_RunningTime = m_DelaySeconds;
        m_SwitchIndex = 1 - m_SwitchIndex;
        ResetPublish(false);
        GHelper.setSprite(m_ActPublish[m_SwitchIndex], m_NextActivity._Data.sprite);

        if (m_indextab >= m_NextActivityCount)
            m_indextab = 0;
        m_SprTabSelect.transform.position = m_SprTab.transform.parent.GetChild(m_indextab++).position;
    }

    void Update()
    {
        GetActiveActivity();
        // Once layout moves the first tab, mark it; m_indextab becomes 1 because tab 0 is already
        // selected.
        if (m_PosSelectInitial != m_SprTab.transform.position && m_SelectInitial)
        {
            m_SelectInitial = false;
            m_SprTabSelect.transform.position = m_SprTab.transform.position;
            m_SprTabSelect.gameObject.SetActive(true);
            
            m_indextab = 1;
            m_PosSelectInitial = m_SprTab.transform.position;
        }

        if (m_NextActivityCountLast != m_NextActivityCount)
        {
            m_NextActivityCountLast = m_NextActivityCount;
            m_SprTabSelect.gameObject.SetActive(false);
            m_PosSelectInitial = m_SprTab.transform.position;
            m_SelectInitial = true;
            NextActivity();
        }

        if (m_RunningTime < m_DelaySeconds)
        {
            m_RunningTime += Time.deltaTime;
            if (m_RunningTime >= m_DelaySeconds) 
            {
                NextActivity();
            }
            return;
        }

        // Both pictures move by the same step: width 400, speed 400 and 0.1 s frames give 40 per
        // frame, so the incoming one arrives after 10 frames while the outgoing ends near -400.
        float speed = m_SwitchSpeed * Time.deltaTime;
        float posx = m_ActPublish[m_SwitchIndex].transform.localPosition.x - speed;
        // The last step is clamped so the incoming picture stops exactly at 0, then the dwell
        // restarts.
        if (posx <= 0f) 
        {
            m_RunningTime = 0f;
            posx = 0f;
            speed = m_ActPublish[m_SwitchIndex].transform.localPosition.x - posx;
        }
        m_ActPublish[m_SwitchIndex].transform.localPosition -= new Vector3(speed, 0f, 0f);
        m_ActPublish[1-m_SwitchIndex].transform.localPosition -= new Vector3(speed, 0f, 0f);
    }

    void BtnPublish_Click(GameObject go)
    {
        if (m_ActivityPublish != null)
        {
            ActivityManager.Instance.CurrentActivity = m_ActivityPublish;
            m_ActivityPublish._Body._Panel = m_ActivityPublish;
            _Actor.JumpToWindow("ActivityWindow");
        }
    }

    private class NextFilter : Filter<ActivityObject>
    {
        private int m_state;
        private string m_except;
        private int m_mask;

        public int state { get { return m_state; } set { m_state = value; } }
        public string except { get { return m_except; } set { m_except = value; } }
        public int atMask { get { return m_mask; } set { m_mask = value; } }

        /// <summary>
        /// Passes only a non-null activity whose sprite differs from except, whose body levels
        /// share a bit with atMask when atMask is nonzero, and whose state is opened.
        /// </summary>
        public override bool FilterTarget(ActivityObject t)
        {
            if (t == null)
                return false;

            if (t._Data.sprite == except)
                return false;

            ActivityStatement st = t._State;
            if (atMask != 0)
            {
                if ((t._Body._Data.levels & atMask) == 0)
                    return false;
            }

            return st == ActivityStatement.opened;
        }
    }

    /// <summary>
    /// Walks each opened node's root and its NextActivityObj chain, counting one each time the
    /// sprite differs from the last seen; find carries across nodes, so sprites A, A, B, A count 3.
    /// </summary>
    void GetActiveActivity()
    {
        ActivityStateFilter filter = new ActivityStateFilter(false, ActivityStatement.opened);
        filter.mask = 1;
        m_AliveList = ActivityManager.Instance.FindActivityNodes(filter);
        int count = 0;
        string find = string.Empty;
        foreach (ActivityNode node in m_AliveList)
        {
            ActivityObject ao = node._RootObject;
            if (!find.Equals(ao._Data.sprite))
            {
                count++;
                find = ao._Data.sprite;
            }
            while ((ao = node.NextActivityObj(ao, false)) != null)
            {
                if (!find.Equals(ao._Data.sprite))
                {
                    count++;
                    find = ao._Data.sprite;
                }
            }
        }
        m_NextActivityCount = count;
    }
}
