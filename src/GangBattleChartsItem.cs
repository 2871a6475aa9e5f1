/*
 * Fills one gang battle ranking row from a cached gang and ranker. Each Update method refreshes
 * one label and does nothing when the label or the data is missing, so each can be called on its
 * own. SetRanker takes the gang from the ranker and also sets rank and contribution. SetGang
 * refreshes only name, server, president and heat.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class GangBattleChartsItem : GridItem
{
	public void UpdateName()
	{
		if (mGangName && mGang!=null)
			mGangName.text = mGang.gangName;
	}
	/// <summary>
	/// A null server name is shown as "-".
	/// </summary>
	public void UpdateServerName()
	{
		if (mClanServerName && mGang != null)
			mClanServerName.text = (mGang.serverName != null) ? mGang.serverName : "-";
	}
	public void UpdatePresident()
	{
		if (mPresidentName && mGang != null)
			mPresidentName.text = (mGang.presidentName != null) ? mGang.presidentName : "-";
	}
	public void UpdatePoint()
	{
		if (mHeat && mGang != null )
			mHeat.text = mGang.gangHeat.ToString();
	}
	/// <summary>
	/// The rank comes from gang_rank_point; above 3 it is shown as text, otherwise as a sprite.
	/// Ranks 1 to 7 also show a caption with the rank filled in. For example, rank 5 gets the text
	/// "5" plus the caption, while rank 9 gets text only.
	/// </summary>
	public void UpdateRank()
	{
		if (mRank && mRanker!=null )
		{
			int rank = mRanker.GetRank(RankMethod.gang_rank_point);
			if (rank > 3)
			{
				mRank.gameObject.SetActive(true);
				rankSprites.gameObject.SetActive(false);
				mRank.text = rank.ToString();
			}
			else
			{
				mRank.gameObject.SetActive(false);
				rankSprites.gameObject.SetActive(true);
				GHelper.setSprite(rankSprites, "GodList." + rank);
			}
			
			if (rank <= 7 && rank>0)
			{
				roleJobLevel.gameObject.SetActive(true);
				string topText = Strings.LookUpDictionary(139513);
				roleJobLevel.text = Strings.DefaultComplateStr(topText,"rank", rank);
			}
			else
			{
				roleJobLevel.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Rank and contribution labels keep their previous values.
	/// </summary>
	public void SetGang(GangAbstract stat)
	{
		mGang = stat;
		if (mGang != null)
		{
			UpdateName();
			UpdateServerName();
			UpdatePresident();
			UpdatePoint();
		}
	}
	public void SetRanker(RankManager.Ranker ranker )
	{
		mRanker = ranker;

		if (mRanker != null)
		{
			this.mGang = ranker.gang;
			UpdateName();			
			UpdateServerName();
			UpdatePresident();
			UpdatePoint();
			UpdateRank();
			UpdateContribution();
		}
		else
			this.mGang = null;
		
	}
	void UpdateContribution()
	{
		if (mGangContribution && mGang != null)
			mGangContribution.text = mGang.mContribution.ToString();

	}
	public UILabel mGangName;
	public UILabel mClanServerName;
	public UILabel mPresidentName;
	public UILabel mHeat;
	public UILabel mRank;
	public UILabel roleJobLevel;
	public UILabel mGangContribution;
	public UISprite rankSprites;
	public ButtonAgent button;
	private GangAbstract mGang;
	private RankManager.Ranker mRanker;

}
