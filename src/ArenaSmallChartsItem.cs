/*
 * Fills one row of a compact arena ranking from a RankManager.Ranker, kept in m_ranker and exposed
 * as Server. The row shows a rank badge or number, head sprite, level, name, fight power and guild
 * count, with the guild name placed in topNameLabel.
 */
using ElviTix.Common;
using ElviTix;

public class ArenaSmallChartsItem : GridItem
{
	public UISprite ord1Sprite;
	public UISprite headSprite;
	public UILabel levelLabel;
	public UILabel ordLabel;
	public UILabel nameLabel;
	public UILabel topNameLabel;
	public UILabel powerLabel;
	public UILabel guildNumLabel;
	
	public RankManager.Ranker m_ranker;
	public RankManager.Ranker Server { get { return m_ranker; } }
	
    private void Start()
    {

    }

    public void SetRanker(int rank, RankManager.Ranker ranker)
	{
        m_ranker = ranker;

        GHelper.setSprite(headSprite, ranker.headName);

		//ranks icon.
		if(rank > 3)
		{
			ord1Sprite.gameObject.SetActive(false);
			ordLabel.gameObject.SetActive(true);
			
			ordLabel.text = rank.ToString();
		}else
		{
			GHelper.setSprite(ord1Sprite, "GodList." + rank);
			ord1Sprite.gameObject.SetActive(true);
			
			ordLabel.gameObject.SetActive(false);
			
		}

        UIParamsPool.Ins.Declare("Player_LV", ranker.level);
        levelLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));

		nameLabel.text = ranker.name;
		powerLabel.text = ranker.fightPower.ToString();
        topNameLabel.text = ranker.guild;
		guildNumLabel.text = ranker.joinGuildNum.ToString();
	}
}
