/*
 * Fills one fight ranking row: job icon, rank shown as a medal sprite or as text, gang rank when
 * it is non-zero, a level caption filled from the shared parameter pool, nickname, gang name, and
 * clan name with a placeholder fallback.
 */
using System.Collections.Generic;
using Hashtable = System.Collections.Generic.Dictionary<string, string>;

public class FightViewitem : GridItem
{
	void Start()
	{
	}
	
	public void SetRanker( int rank, RankManager.Ranker ranker )
	{
		m_Ranker = ranker;

		GHelper.setSprite(roleJobImage1, m_Ranker.jobImgName);
		// Rank 4 shows the text "4". Ranks 3 and below, including 0 or negative values, use the
		// sprite "GodList."+rank, so rank 2 gives "GodList.2".
		if ( rank > 3 )
		{
			rankSprites.gameObject.SetActive(false);
			rankWords.gameObject.SetActive(true);
			rankWords.text = rank.ToString() ;
		}
		else
		{
			GHelper.setSprite(rankSprites, "GodList." + rank);
			rankSprites.gameObject.SetActive(true);
			rankWords.gameObject.SetActive(false);
		}
		

		// A gangRank of 0 hides the label.
		if (m_Ranker.gangRank != 0)
		{
			mWorldLevel.gameObject.SetActive(true);
			mWorldLevel.text = m_Ranker.gangRank.ToString();
		}
		else
		{
			mWorldLevel.gameObject.SetActive(false);
		}
		// The level is declared under "Player_LV" before the template is filled; the caption
		// depends on this order.
		UIParamsPool.Instance.Declare("Player_LV", ranker.playerLevel);
		roleJobLevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
		roleJobName.text = ranker.nickname;

		roleJobName1.text = ranker.gangName.ToString();

		// A null or empty clan name shows the looked-up placeholder.
		if (string.IsNullOrEmpty(ranker.playerClanName))
		{
			playerClanName.text = Strings.LookUpDictionary(240632);
		}
		else
		{
			playerClanName.text = ranker.playerClanName;
		}
	}
	
	public UISprite rankSprites;
	public UISprite roleJobImage1;
	public UILabel roleJobLevel;
	public UILabel roleJobName;
	public UILabel roleJobName1;
	public UILabel playerClanName;
	public UILabel mWorldLevel;
	public UILabel rankWords;
	public RankManager.Ranker m_Ranker;
}
