/*
 * Fills one row of an arena ranking list from a RankManager.Ranker: rank badge or number, head
 * sprite, optional title, level, name, fight power, guild count and guild leader. SetRanker keeps
 * the ranker in m_ranker, which Region returns.
 */
using ElviTix.Common;
using ElviTix;

public class ArenaAllChartsItem : GridItem
{
	public UISprite ord1Sprite;
	public UISprite headSprite;
	public UILabel levelLabel;
	public UILabel ordLabel;
	public UILabel guildLabel;
	public UILabel guildLeaderLabel;
	public UILabel powerLabel;
	public UILabel nameLabel;
    public UILabel titleLabel;

    public RankManager.Ranker m_ranker;
    public RankManager.Ranker Region { get { return m_ranker; } }

    private void Start()
    {
    
    }

	public void SetRanker(int rank,RankManager.Ranker ranker)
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

        // A title of 0 hides the label and leaves its old text untouched.
        titleLabel.gameObject.SetActive(ranker.title != 0);
        if (ranker.title != 0)
        {
            titleLabel.text = ranker.title.ToString(); 
        }


        // Player_LV is put into the shared UIParamsPool right before the template is completed, so
        // each row shows its own ranker's level.
        UIParamsPool.Ins.Declare("Player_LV", ranker.level);
        levelLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));

        nameLabel.text = ranker.name;

		powerLabel.text = ranker.fightPower.ToString();


        guildLabel.text = ranker.joinGuildNum.ToString();

		
		// An empty or null leader name falls back to a dictionary text.
		if(string.IsNullOrEmpty(ranker.guildMasterName))
			guildLeaderLabel.text = Strings.LookUpDictionary(240632);
		else
			guildLeaderLabel.text = ranker.guildMasterName;
	}
}
