/*
 * Fills one row of a regional arena ranking from a RankManager.Ranker, which is then exposed
 * through ranker. The row shows a rank badge or number, head sprite, name, fight power, guild,
 * guild count and a play-off group caption in topNameLabel.
 */
using ElviTix.Common;
using com.elvitix.mo.message;
using ElviTix;

public class ArenaRegionChartsItem : GridItem
{
	public UISprite ord1Sprite;
	public UISprite headSprite;
	public UILabel ordLabel;
	public UILabel nameLabel;
	public UILabel powerLabel;
	public UILabel guildLabel;
	public UILabel guildNumLabel;
    public UILabel topNameLabel;

	public RankManager.Ranker m_ranker;
	public RankManager.Ranker ranker { get { return m_ranker; } }

    private void Start()
    {

    }
	
    public void SetRanker(int ordIndex, RankManager.Ranker ranker)
	{
        m_ranker = ranker;

        GHelper.setSprite(headSprite, ranker.headName);
        //ranks icon.
        if (ordIndex > 3)
        {
            ord1Sprite.gameObject.SetActive(false);
            ordLabel.gameObject.SetActive(true);

            ordLabel.text = ordIndex.ToString();
        }
        else
        {
            GHelper.setSprite(ord1Sprite, "GodList." + ordIndex);
            ord1Sprite.gameObject.SetActive(true);

            ordLabel.gameObject.SetActive(false);
        }
		
		nameLabel.text = ranker.name;

        powerLabel.text = ranker.fightPower.ToString();

        guildNumLabel.text = ranker.joinGuildNum.ToString();
		
		guildLabel.text = ranker.guild;
        
        if (ranker.playOffGroup == PlayOffGroup.GROUP_NONE)
        {
            // If neither switch matches, topNameLabel is left empty.
            topNameLabel.text = "";
            // With no group on the ranker, the group is computed from this row's position and the
            // defend value of the locally cached season list. A missing list passes 0.
            switch (RankManager.Instance.GetPlayOffGroup(ordIndex, RankManager.Instance.LocalRankList(RankMethod.arena_rank_season, 0)?.defend ?? 0))
            {
                case PlayOffGroup.GROUP_REWARD: topNameLabel.text = "[875d20]" + MainToolkit.LookUpDictionary(240730);
                    break;
                case PlayOffGroup.GROUP_PROMOTE: topNameLabel.text = "[414b64]" + MainToolkit.LookUpDictionary(240731);
                    break;
                case PlayOffGroup.GROUP_INSURANCE: topNameLabel.text = "[7e3362]" + MainToolkit.LookUpDictionary(240732);
                    break;
            }
        }

        // A ranker carrying one of the three groups overrides any computed caption. GROUP_NONE
        // matches no case here, so the caption computed above stays.
        switch (ranker.playOffGroup)
        {
            case PlayOffGroup.GROUP_REWARD: topNameLabel.text = "[875d20]" + MainToolkit.LookUpDictionary(240730);
                break;
            case PlayOffGroup.GROUP_PROMOTE: topNameLabel.text = "[414b64]" + MainToolkit.LookUpDictionary(240731);
                break;
            case PlayOffGroup.GROUP_INSURANCE: topNameLabel.text = "[7e3362]" + MainToolkit.LookUpDictionary(240732);
                break;
        }
	}
}
