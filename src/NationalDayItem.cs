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
        GHelper.setSprite(headSprite, rankerData.qdu);

        if (rank > 3)
        {
            this.rankSprite.gameObject.SetActive(false);
            this.rankLabel.gameObject.SetActive(true);

            this.rankLabel.ࢽ = rank.ToString();
        }
        else
        {
            GHelper.setSprite(rankSprite, string.Concat("Charts.", rank));

            this.rankSprite.gameObject.SetActive(true);
            this.rankLabel.gameObject.SetActive(false);
        }

        UIParamsPool.qpt.Declare("Player_LV", rankerData.qdy);
        this.levelLabel.ࢽ = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);

        this.nameLabel.ࢽ = rankerData.ࡾ;
        this.infoLabel.ࢽ = rankerData.ࡩ;
        this.scoreLabel.ࢽ = rankerData.qdx.ToString();

        if (string.IsNullOrEmpty(rankerData.ࡠ))
        {
            this.gangLabel.ࢽ = Strings.LookUpDictionary(240632, new string[0]);
        }
        else
        {
            this.gangLabel.ࢽ = rankerData.ࡠ;
        }

    }
}
