using UnityEngine;

/// <summary>
/// The scrolling notice bar of the main city: it shows the notices queued in AnnouncementData one
/// after another, each for showTime seconds, and hides while there is none.
/// </summary>
public class RollingNoticeWindow : Window
{
    public UILabel m_NoticeLabel;
    public GameObject m_NoticeRoot;
    public float showTime = 8f;

    // False until the first notice of this login has been shown; reset at logout.
    public bool m_IsFirstPull;

    float m_EndTime;

    protected override void Start()
    {
        base.Start();
        m_NoticeRoot.SetActive(false);
    }

    void Update()
    {
        if (m_NoticeRoot.activeSelf && Time.realtimeSinceStartup < m_EndTime)
            return;
        string notice = DataManager.Instance.m_AnnouncementData.popNotice();
        if (notice == null)
        {
            m_NoticeRoot.SetActive(false);
            return;
        }
        m_IsFirstPull = true;
        m_NoticeLabel.text = notice;
        m_NoticeRoot.SetActive(true);
        m_EndTime = Time.realtimeSinceStartup + showTime;
    }
}
