/*
 * Fills one ranking row from a RankManager.Ranker. The top three ranks show a sprite named
 * "Charts." plus the rank, and lower ranks show the number in a label; the level text comes from a
 * dictionary template and the gang name falls back to a dictionary string when it is empty.
 */
using UnityEngine;

public class NationalDayItem : GridItem
{
    public UISprite headSprite;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel rankLabel;
    public UISprite rankSprite;
    public UILabel infoLabel;
    public UILabel gangLabel;
    public UILabel scoreLabel;

    public RankManager.Ranker ranker;
    
    public void SetRanker(RankManager.Ranker rankerData, int rank)
    {
        this.ranker = rankerData;
        GHelper.setSprite(headSprite, rankerData.icon);

        // Ranks 1 to 3 take the sprite branch, e.g. rank 2 uses "Charts.2". Rank 4 shows the label
        // "4", and any rank of 3 or less, zero included, takes the sprite branch.
        if (rank > 3)
        {
            this.rankSprite.gameObject.SetActive(false);
            this.rankLabel.gameObject.SetActive(true);

            this.rankLabel.text = rank.ToString();
        }
        else
        {
            GHelper.setSprite(rankSprite, string.Concat("Charts.", rank));

            this.rankSprite.gameObject.SetActive(true);
            this.rankLabel.gameObject.SetActive(false);
        }

        // The level reaches the template only through this pool declaration, since the format call
        // gets no arguments, so the Declare must come first.
        UIParamsPool.Instance.Declare("Player_LV", rankerData.level);
        this.levelLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);

        this.nameLabel.text = rankerData.name;
        this.infoLabel.text = rankerData.prestige;
        this.scoreLabel.text = rankerData.score.ToString();

        // A null or empty gang name shows the dictionary fallback instead.
        if (string.IsNullOrEmpty(rankerData.gangName))
        {
            this.gangLabel.text = Strings.LookUpDictionary(240632, new string[0]);
        }
        else
        {
            this.gangLabel.text = rankerData.gangName;
        }

    }
}
