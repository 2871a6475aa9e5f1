/*
 * Fills one information cell from the BiographyItems row for prefabInfoId: icon, level-box frame,
 * value text and description. ShowInfoItems hides the cell and returns when there is no row. On
 * success it reactivates the four widgets each time, so a cell reused by the grid shows all parts
 * again.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class BiographyInfoPrefab : GridItem
{
	public int prefabInfoId;

	public UILabel m_InfomationBg;
	public UILabel m_Infomation;
	public UISprite m_Infomation_Icon;
	//道具/技能等级框
	public UISprite m_Infomation_Bg;

	private BiographyItems m_BiographyItemsInfo = null;

	// Use this for initialization
	void Start()
	{
		
	}
	
	public void ShowInfoItems()
	{
		m_BiographyItemsInfo = TableManager.GetInstance().GetData<BiographyItems>(prefabInfoId);
		if (m_BiographyItemsInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		m_Infomation_Icon.gameObject.SetActive(true);
		m_Infomation_Bg.gameObject.SetActive(true);
		m_InfomationBg.gameObject.SetActive(true);
		m_Infomation.gameObject.SetActive(true);
		
		GHelper.setSprite(m_Infomation_Icon, m_BiographyItemsInfo.icon);
		GHelper.setSprite(m_Infomation_Bg, Formatter.ReflectLevelBoxSpr(m_BiographyItemsInfo.level_box_center, false));
		// The looked-up text is used as a format string with an empty argument array. Doubled
		// braces become single ones, and a placeholder such as {0} throws FormatException.
		m_InfomationBg.m_Content = string.Format(MainToolkit.LookUpDictionary(m_BiographyItemsInfo.Value), new object[]{});
		m_Infomation.m_Content = string.Format(MainToolkit.LookUpDictionary(m_BiographyItemsInfo.description), new object[]{});	
		// With no UIResize attached, the loop does nothing. Setting m_Reposition on each one asks
		// it to lay out again after the text change.
		UIResize[] resizeGroup = gameObject.transform.GetComponents<UIResize>();
		if (resizeGroup != null)
		{
			for ( int i = 0; i < resizeGroup.Length; i++) 
			{
				resizeGroup[i].m_Reposition = true;
			} 
		}
	}
	
	void OnDestroy()
	{
	}
}
