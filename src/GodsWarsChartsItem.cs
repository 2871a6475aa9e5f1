/*
 * Fills one ranking-list row from a RankManager.Ranker: the head icon, the rank (a sprite for the
 * top three, text otherwise), a head-box number, level, name, score and guild name. The window's
 * grid callback calls SetRanker with a one-based position. The stored Ranker is read back when the
 * row is selected.
 */
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

//天神战报
public class GodsWarsChartsItem : GridItem
{
    public UISprite Sprite_NumberRank;
    public UISprite Sprite_HeadIcon;
    public UILabel Label_Level;
    public UILabel Label_NumberRank;
    public UILabel Label_PlayerName;
    public UILabel Label_Gang;
    public UILabel Labe_Score;
    public UILabel Label_HeadIconRank;
    /// <summary>
    /// Kept so the window's selection handler can read this row's Index and LastRecord.
    /// </summary>
    public RankManager.Ranker Ranker;
    public RankManager.Ranker godsItemInfo { get { return Ranker; } }
    private void Start()
    {
    }
    public void SetRanker(int idx, RankManager.Ranker ranker)
    {
        this.Ranker = ranker;
        GHelper.setSprite(this.Sprite_HeadIcon, ranker.Icon); //头像
        // idx is one-based. Ranks 1 to 3 use a sprite named from the rank, for example 2 gives
        // "GodList.2". Rank 4 and higher hide the sprite and show the number as text.
        if (idx > 3) //排行榜数字
        {
            this.Sprite_NumberRank.gameObject.SetActive(false);
            this.Label_NumberRank.gameObject.SetActive(true);
            this.Label_NumberRank.text = idx.ToString();
        }
        else
        {
            GHelper.setSprite(this.Sprite_NumberRank, "GodList." + idx);
            this.Sprite_NumberRank.gameObject.SetActive(true);
            this.Label_NumberRank.gameObject.SetActive(false);
        }
        //头像边框
        if (Ranker.HeadBox != 0)
        {
            // A HeadBox of zero hides this label. Any other value is shown as plain text.
            this.Label_HeadIconRank.gameObject.SetActive(true);
            this.Label_HeadIconRank.text = Ranker.HeadBox.ToString();
        }
        else
        {
            this.Label_HeadIconRank.gameObject.SetActive(false);
        }
      
        //等级
        UIParamsPool.Instance.Declare("Player_LV",ranker.Level);
        // The template from entry 240133 reads the "Player_LV" parameter, so the Declare above
        // must run first.
        this.Label_Level.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));

        this.Label_PlayerName.text = ranker.Name;
        this.Labe_Score.text = ranker.Score.ToString();
        //公会名
        if (string.IsNullOrEmpty(ranker.GuildName))
        {
            // A null or empty guild name shows dictionary entry 240632 instead.
            this.Label_Gang.text = Strings.LookUpDictionary(240632);
        }
        else
        {
            this.Label_Gang.text = ranker.GuildName;
        }
    }
}
