/*
 * Fills one row of an arena ranking that also shows a per-ranker value: rank badge or number, head
 * sprite, level, name, fight power, guild name and ranker.value.
 */
using ElviTix.Common;
using ElviTix;

public class ArenaStrongChartsItem : GridItem
{
	public UISprite ord1Sprite;
	public UISprite headSprite;
	public UILabel levelLabel;
	public UILabel ordLabel;
	public UILabel nameLabel;
	public UILabel guildLabel;
	public UILabel powerLabel;
	public UILabel valueLabel;

	public RankManager.Ranker m_ranker;
	
	private void Start()
	{
	}

    public void SetRanker(int ordIndex, RankManager.Ranker ranker)
	{
		m_ranker = ranker;

        GHelper.setSprite(headSprite, ranker.headName);
		
		//ranks icon.
		if(ordIndex > 3)
		{
			ord1Sprite.gameObject.SetActive(false);
			ordLabel.gameObject.SetActive(true);
			
			ordLabel.text = ordIndex.ToString();
		}else
		{
			GHelper.setSprite(ord1Sprite, "GodList." + ordIndex);
			ord1Sprite.gameObject.SetActive(true);
			
			ordLabel.gameObject.SetActive(false);
			
		}

        // Player_LV goes into the shared UIParamsPool just before the level template is completed,
        // so this row's level is the one shown.
        UIParamsPool.Ins.Declare("Player_LV", ranker.level);
        levelLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
		nameLabel.text = ranker.name; 
		powerLabel.text = ranker.fightPower.ToString(); 
		guildLabel.text = ranker.guild;
        valueLabel.text = ranker.value.ToString();

	}

}
