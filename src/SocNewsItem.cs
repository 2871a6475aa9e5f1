/*
 * Fills a grid item's icon sprite and text label from one news entry, skipping unassigned widgets.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class SocNewsItem : GridItem {

	public UISprite m_Icon;
	public UILabel m_Content;
		
	public void SetNews( SocNews news )
	{
		if (m_Icon)
			GHelper.setSprite(
				m_Icon,
				news.iconSymbol
			);
		if (m_Content)
			m_Content.text = news.content;
	}
}
