/*
 * Shows sociaty news in a rich-text label inside a scroll panel. Start appends up to m_LimitNews
 * of the newest entries and subscribes to append_news, whose handler adds each new entry. Update
 * trims the text to twice the limit and, after a short frame countdown, springs the panel toward
 * the text.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class SocNewsBoard : MonoBehaviour {

	public UIPanel m_Scroll;
	public NGUIRichText m_RichText;
	public float m_FocusStrength = 2.3f;
	public int m_LimitNews = 20;
	private float m_BoardFocusCountDown;


	void Start ()
	{
		if (SociatyManager.self != null)
		{
			// Without a rich text the countdown is 0, so no news is loaded and no listener is
			// added.
			m_BoardFocusCountDown = (null == m_RichText)?(0f):(3f);
			if (m_BoardFocusCountDown > 0) {
				SocNews[] news = SociatyManager.self.m_News;
				// Takes only the newest entries; 35 news with a limit of 20 starts at 15.
				int start = Mathf.Max(0, news.Length-m_LimitNews);
				for (int i=start; i<news.Length; ++i)
				{
					m_RichText.Append( news[i].content );
				}

				SociatyManager.self.AddEventListener(
					Event_AppendNews,
					GangEvent.append_news
				);
			}
		}
	}

	void FocusNews( float strength )
	{
		if (!m_Scroll) {
			return ;
		}
		Bounds lb = m_RichText.LocalBounds( m_Scroll.transform );
		// Offset that brings a panel-sized rectangle, starting at the text's lower bound, inside
		// the panel.
		Vector3 cstOffset = m_Scroll.CalculateConstrainOffset(
			lb.min,lb.min+new Vector3(m_Scroll.width,m_Scroll.height)
		);
		SpringPanel.Begin( m_Scroll.gameObject,m_Scroll.transform.localPosition+cstOffset, strength);
	}


	void OnDestroy ()
	{
		if (SociatyManager.self != null)
		{
			SociatyManager.self.RemoveEventListener(
				Event_AppendNews,
				GangEvent.append_news
			);
		}
	}


	void Event_AppendNews(GangEvent gevent, object caller, params object[] args)
	{
		SocNews news = (SocNews) args[0];
		m_RichText.Append( news.content );
		m_BoardFocusCountDown = 3f;
	}


	void SetNewsItem(uint idx, int relative, GridItem item, object value, bool bDyInst)
	{
		SocNewsItem newsItem = item as SocNewsItem;
		if (!newsItem) {
			return ;
		}
		if (!(value is SocNews)) {
			return ;
		}
		SocNews news = (SocNews) value;
		newsItem.SetNews( news );
	}


	void OnEnable ()
	{
		m_BoardFocusCountDown = 3f;
	}


	void Update ()
	{
		if (null == m_RichText) {
			return ;
		}
		// Trimming takes a frame of its own; 45 entries with a limit of 20 passes (0, 5).
		if (m_RichText.contentCount > m_LimitNews*2)
		{
			m_RichText.RemoveContentScopeFrom(0,m_RichText.contentCount-m_LimitNews*2);
		} else
		if (m_BoardFocusCountDown > 0f)
		{
			// Counts frames, not seconds: a value of 3 focuses on the third frame after a reset.
			m_BoardFocusCountDown -= 1f;
			if (m_BoardFocusCountDown == 0f) {
				FocusNews( m_FocusStrength );
			}
		}
	}
}
