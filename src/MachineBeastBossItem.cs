/*
 * Fills one ranking row with rank, name, damage and reward slots, and shows a reward popup when
 * one of its filled slots is clicked; InitInfo fills the slots from a reward table row and binds
 * each one to onRewardShow.
 */
using ElviTix.TableUtility;
using UI.Action.Windows.World;
using UnityEngine;
using ElviTix.Sociaty;
using System.Collections.Generic;

/// <summary>
/// 机械兽机甲BOSS挑战 单条挑战记录信息
/// </summary>
public class MachineBeastBossItem : MonoBehaviour
{
	public UILabel mTxtRank;
	public UILabel mTxtName;
	public UILabel mTxtDam;

	public UISprite[] mSprBoxs;
	public UISprite[] mSprIcons;

	public UILabel[] mTxtNums;

	public Transform[] mTransRewards;

	/// <summary>
	/// Entries 0 to 2 color ranks 1 to 3; entry 3 marks the local player's own row.
	/// </summary>
	Color[] mRankColors = new Color[] 
	{
		new Color(1.0f,0.0f,0.07058824f),
		new Color(0.57254905f,0.22352941f,1.0f),
		new Color(0.0f,1.0f,0.63529414f),
		new Color(0.0f,1.0f,0.0f)
	};
	List<TaskReward> mRewards = new List<TaskReward>();

	public void InitInfo( int rewardId,int rank, PlayerAttackInfo info, bool isSelf = false)
	{
		// The own-player check comes first, so the player's row uses entry 3 even when ranked 1 to
		// 3; other ranks keep the prefab colors.
		if (info.mPlayerID == PlayerManager.GetInstance().Id)
		{
			mTxtRank.color = mRankColors[3];
			mTxtName.color = mRankColors[3];
			mTxtDam.color = mRankColors[3];
		}
		else if(rank >= 1 && rank <= 3)
		{
			mTxtRank.color = mRankColors[rank - 1];
			mTxtName.color = mRankColors[rank - 1];
			mTxtDam.color = mRankColors[rank - 1];
		}
		mTxtRank.text = rank.ToString();
		mTxtName.text = info.mName;
		// Larger values are shown in units of ten thousand with one decimal, e.g. 25000 becomes
		// "2.5W".
		if (info.mDamagePoint < 10000)
		{
			mTxtDam.text = info.mDamagePoint.ToString();
		}
		else
		{
			mTxtDam.text = string.Format("{0:F1}W", 0.0001f * info.mDamagePoint);
		}

		JsonRward rewardData = TableManager.GetInstance().GetData<JsonRward>(rewardId);
		if (null == rewardData)
		{
			// Without reward data the reward slots are left as they were.
			return;
		}
		int n = 0;
		for (n = 0; n < rewardData.mRewards.Count; n++)
		{
			mRewards.Add(TaskReward.NewReward(rewardData.mRewards[n]));
		}

		// The slot arrays must hold at least as many entries as there are rewards; slot n shows
		// mRewards[n].
		for (n = 0; n < mRewards.Count; n++)
		{
			string[] iconAndBox = TaskReward.GetIconAndBox(mRewards[n]);
			GHelper.setSprite(mSprIcons[n], iconAndBox[0]);
			GHelper.setSprite(mSprBoxs[n], iconAndBox[1]);
			mTxtNums[n].text = mRewards[n].count.ToString();
			mTransRewards[n].gameObject.SetActive(true);
			UIEventListener.Get(mTransRewards[n].gameObject).onClick = onRewardShow;
		}
		// n continues from the previous loop, so only the unused slots are hidden.
		for(;n < mTransRewards.Length; n++)
		{
			mTransRewards[n].gameObject.SetActive(false);
		}
	}

	//奖励详情
	void onRewardShow(GameObject go)
	{
		// The slot index equals the reward index because slots were filled in the same order as
		// mRewards.
		int n = -1;
		for (int i = 0; i < mTransRewards.Length; i++)
		{
			if(go == mTransRewards[i].gameObject)
			{
				n = i;
				break;
			}
		}
		if(n >= 0 && n < mTransRewards.Length)
		{
			RuinsShowReward showReward = NGUITools.AddMissingComponent<RuinsShowReward>(mTransRewards[n].gameObject);
			if(null != showReward)
			{
				showReward.ShowRewardInfo(mRewards[n]);
			}
		}
	}
}
