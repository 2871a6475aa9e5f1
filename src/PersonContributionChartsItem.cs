/*
 * Fills one personal contribution ranking row. The rank uses a medal sprite for 3 and below and
 * text above 3, with the job icon, a level caption, nickname, class level name, contribution
 * points and win count.
 */
using System.Collections.Generic;
using System.Collections;
using com.elvitix.mo.message;
using Hashtable = System.Collections.Generic.Dictionary<string, string>;

public class PersonContributionChartsItem : GridItem
{
	void Start()
	{
	}
	public void SetRanker (int rank,RankManager.Ranker ranker)
	{
		m_Ranker = ranker;

		GHelper.setSprite(roleJobImage, m_Ranker.jobImgName);
		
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
		
        // Declaring "Player_LV" first lets the level template pick up this ranker's level.
        UIParamsPool.Instance.Declare("Player_LV", ranker.playerLevel);
        roleJobLevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
        roleJobName.text = ranker.nickname;
        classLevelName.text = ranker.classLevelName;
        contributionPoint.text = ranker.ContributionPoint.ToString();
        winCount.text = ranker.winCount.ToString();

	}
	
	public UISprite rankSprites;
	public UISprite roleJobImage;
	public UILabel roleJobLevel;
	public UILabel rankWords;
	public UILabel roleJobName;
	public UILabel classLevelName;
	public UILabel contributionPoint;
	public UILabel winCount;
	public RankManager.Ranker m_Ranker;
}
