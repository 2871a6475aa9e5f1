/*
 * Shows the result screen of a guild boss fight from static fields: the win or fail banner, the
 * player's rank, damage, hurt values and fight time, reward rows for top players, and a sorted
 * list of ranked players plus the other guild members. Start builds all of it, with RankToStage
 * turning a rank into an index into the boss's reward id arrays. The back button stays disabled
 * until the first tween, then the tween on the win or fail panel, finish. Pressing it clears the
 * static lists, requests the chat window's mail tab on a win and loads the Main scene.
 */
using ElviTix.TableUtility;
using UI.Action.Windows.World;
using UnityEngine;
using ElviTix.Sociaty;
using System.Collections.Generic;

/// <summary>
/// 机械兽机甲挑战结算
/// </summary>
public class MachineBeastBossSummary : WindowActor
{
	/// <summary>
	/// Key of the SocWorldBoss row used for hurt values and reward ids.
	/// </summary>
	public static int mBossId = 0;

	/// <summary>
	/// 玩家当前挑战排名
	/// </summary>
	public static int mUseRank = 0;
	
	/// <summary>
	/// 玩家挑战伤害
	/// </summary>
	public static int mUseDam = 0;
	/// <summary>
	/// 挑战时间（秒）
	/// </summary>
	public static int mFightTime = 0;

	/// <summary>
	/// 是否击杀boss胜利
	/// </summary>
	public static bool mBossWin = false;


	/// <summary>
	/// 本次挑战玩家信息
	/// </summary>
	public static List<PlayerAttackInfo> mPlayerUseList = new List<PlayerAttackInfo>();

	/// <summary>
	/// 按伤害排名的玩家ID
	/// </summary>
	public static List<int> mPlayerTop = new List<int>();

	public override string WindowName
	{
		get
		{
			return windowName;
		}
	}

	public const string windowName = "MachineBeastBossSummary";
	
	//胜利
	public Transform mBossWinTrans;

	//失败
	public Transform mBossFailTrans;

	public UILabel mTxtRank;
	public UILabel mTxtDamage;

	public UILabel mTxtTotalHurt;
	public UILabel mTxtDirectHurt;
	public UILabel mTxtTimeUse;

	public ButtonAgent mBtnBack;

	public Transform mTransUser;
	public Transform mTransTitle;

	public Transform[] mTransTops;

	public GridSupport mGridList;

	public TweenCtrl mTween_1;
	/// <summary>
	/// Set in TweenCallBack to the tween on the win or fail panel.
	/// </summary>
	TweenCtrl mTween_2;

	protected override void Start()
	{
		base.Start();
		WindowStack.Instance.CloseWindowTotally("SocBattleWindow");
		if(SociatyManager.Instance.mSociaty != null && SociatyManager.Instance.mSociaty.mBattleInfo != null)
		{
			SociatyManager.Instance.mSociaty.mBattleInfo.ResetInfo(mBossWin ? 1 : 0);
		}
		if(null != mTween_1)
		{
			mTween_1.onTweenEvent = TweenCallBack;
			mTween_1.Play(default(TweenCtrl.PlayMode));
		}
		mBtnBack.mOnClick = BtnBack_Click;
		// Clicks stay blocked until onTweenEnd re-enables this collider.
		mBtnBack.GetComponent<BoxCollider>().enabled = false;
		
		if(mBossWin)
		{
			mBossWinTrans.gameObject.SetActive(true);
			mBossFailTrans.gameObject.SetActive(false);
		}
		else
		{
			mBossWinTrans.gameObject.SetActive(false);
			mBossFailTrans.gameObject.SetActive(true);
		}
		// Personal stats and reward rows appear only when the player is in the damage ranking.
		if (mPlayerTop.Contains(PlayerManager.GetInstance().Id))
		{
			mTransTitle.gameObject.SetActive(true);
			mTransUser.gameObject.SetActive(true);
			SocWorldBoss boss = TableManager.GetInstance().GetData<SocWorldBoss>(mBossId);
			if(null != boss)
			{
				int totalHurt = boss.totalHurt;
				int directHurt = boss.directHurt;
				if(!mBossWin)
				{
					string ratioText = MainToolkit.ConstString(280);
					int[] ratio = MainToolkit.StringToIntArray(ratioText, '/', true);
					// On failure both values are scaled by the ratio a/b parsed from constant 280;
					// multiplying before dividing truncates only once, e.g. with 1/2 a value of
					// 1001 becomes 500.
					totalHurt = totalHurt * ratio[0] / ratio[1];
					directHurt = directHurt * ratio[0] / ratio[1];
				}
				mTxtTotalHurt.text = totalHurt.ToString();
				mTxtDirectHurt.text = directHurt.ToString();
			}



			mTxtRank.text = mUseRank.ToString();
			mTxtDamage.text = mUseDam.ToString();
			// Seconds become minutes and seconds, e.g. 125 shows as "02:05".
			mTxtTimeUse.text = string.Format("{0:00}:{1:00}", mFightTime / 60, mFightTime % 60);

			int[] stageRules = MainToolkit.StringToIntArray(MainToolkit.ConstString(137), ',', true);
			for(int n = 0; n < mTransTops.Length; n++)
			{
				MachineBeastBossItem item = mTransTops[n].GetComponent<MachineBeastBossItem>();
				if(null != item)
				{
					// Every slot but the last is the row for rank n + 1; the last slot holds the
					// player's own row.
					if(n != mTransTops.Length - 1)
					{
						if (n < mPlayerTop.Count)
						{
							int v_rank = RankToStage(n + 1, 137);
							if (mPlayerUseList[n].mDamagePoint == 0)
							{
								// Zero damage maps to the last reward stage regardless of
								// position.
								v_rank = stageRules.Length - 1;
							}
							// A win takes the id from ruleRewardBossWinId, a failure from
							// ruleRewardId.
							item.InitInfo(!mBossWin ? boss.ruleRewardId[v_rank] : boss.ruleRewardBossWinId[v_rank], n + 1, mPlayerUseList[n], mUseRank == n + 1);
						}
						else
						{
							mTransTops[n].gameObject.SetActive(false);
						}
					}
					else
					{

						// A player ranked 1 to 3 already appears in the upper rows, so the extra
						// own row is hidden.
						if(mUseRank >= 1 && mUseRank <= 3)
						{
							mTransTops[n].gameObject.SetActive(false);
						}
						else
						{
							int v_rank = RankToStage(mUseRank, 137);
							if (mUseDam == 0)
							{
								v_rank = stageRules.Length - 1;
							}
							item.InitInfo(!mBossWin ? boss.ruleRewardId[v_rank] : boss.ruleRewardBossWinId[v_rank], mUseRank, new PlayerAttackInfo(PlayerManager.GetInstance().Id, mUseDam), true);
						}
					}
				}
			}
		}

		//刷新显示战报条目
		for (int n = 0; n < SociatyManager.Instance.mSociaty.mFellows.Length; n++)
		{
			GangMember member = SociatyManager.Instance.mSociaty.mFellows[n];
			if (!mPlayerTop.Contains(member.mID))
			{
				// Guild members missing from the ranking are appended after it; since this grows a
				// static list, BtnBack_Click empties it.
				mPlayerUseList.Add(new PlayerAttackInfo(member.mID));
			}
		}

		mGridList.ScrollViewItemPrefab.SetActive(false);
		int firstZeroRank = 0;
		for (int n = 0; n < mPlayerUseList.Count; n++)
		{
			PlayerAttackInfo info = mPlayerUseList[n];
			// Ranked entries with zero damage share the position of the first such entry, while
			// appended members take their list position, e.g. damages 500, 300, 0, 0 give ranks 1,
			// 2, 3, 3 and a following unranked member gets 5.
			if(firstZeroRank == 0 && n < mPlayerTop.Count && info.mDamagePoint == 0)
			{
				firstZeroRank = n + 1;
			}
			int rank = 0;
			if (n < mPlayerTop.Count)
			{
				if (info.mDamagePoint != 0)
				{
					rank = n + 1;
				}
				else if(firstZeroRank != 0)
				{
					rank = firstZeroRank;
				}
			}
			else
			{
				rank = n + 1;
			}
			MachineBeastSummaryItem summaryItem = mGridList.AddItem(MainToolkit.NameAs(rank, info.mPlayerID)) as MachineBeastSummaryItem;
			summaryItem.InitRankInfo(info, rank, mPlayerTop.Contains(info.mPlayerID));
		}
		// The displayed order comes from PlayerAttRankCompare, not from insertion order.
		mGridList.Reposition(false, new PlayerAttRankCompare(), true, false);
		mGridList.SpringItemToVisible(0, 10f);
	}

	protected override void Update()
	{
	}

	/// <summary>
	/// 将排名返回奖励阶段
	/// </summary>
	/// <param name="rank">rank.</param>
	/// <param name="rankRule">rankRule.</param>
	public static int RankToStage(int rank, int rankRule)
	{
		// Reads the constant as rising rank thresholds and returns the index of the last threshold
		// not above rank; with 1,3,10, rank 2 gives 0, rank 3 gives 1, rank 5 gives 1 and rank 20
		// gives 2, and a rank below the first threshold gives -1.
		int[] stages = MainToolkit.StringToIntArray(MainToolkit.ConstString(rankRule), ',', true);
		int n = 0;
		for(n = 0; n < stages.Length && rank > stages[n]; n++)
		{

		}

		if(n == stages.Length)
		{
			return stages.Length - 1;
		}
		else if(rank < stages[n])
		{
			return n - 1;
		}
		else
		{
			return n;
		}
	}

	/// <summary>
	/// When the first intro tween finishes, the tween on the win or fail panel plays, chained to
	/// onTweenEnd.
	/// </summary>
	void TweenCallBack(TweenCtrl.PlayMode mode,  bool finished)
	{
		if(finished)
		{
			mTween_1.onTweenEvent = null;
			if (mBossWin)
			{
				mTween_2 = mBossWinTrans.GetComponent<TweenCtrl>();
			}
			else
			{
				mTween_2 = mBossFailTrans.GetComponent<TweenCtrl>();
			}
			if(null != mTween_2)
			{
				mTween_2.onTweenEvent = onTweenEnd;
				mTween_2.Play(default(TweenCtrl.PlayMode));
			}
		}
	}

	void onTweenEnd(TweenCtrl.PlayMode mode, bool finished)
	{
		if(finished)
		{
			mTween_2.onTweenEvent = null;
			// The back button becomes clickable only after both tweens end.
			mBtnBack.GetComponent<BoxCollider>().enabled = true;
		}
	}

	void BtnBack_Click(GameObject go)
	{
		// These static lists outlive the window, so they are emptied before leaving.
		mPlayerUseList.Clear();
		mPlayerTop.Clear();
		if (mBossWin)
		{
			ChatWindow.mShowTabType = ChatData.ChatType.Mail;
			DataManager.Instance.mSelfPlayerData.addNotify(NotifyData.NotifyType.ShowWindow, "ChatWindow", false);
		}
		WindowStack.Instance.CloseWindowTotally(windowName, false);
		SceneManager.Instance.loadScene("Main");
	
	}

	/// <summary>
	/// 玩家排行 排序算法（依据伤害排序）
	/// </summary>
	public class PlayerAttRankCompare : IComparer<GridItem>
	{
		/// <summary>
		/// Never returns 0; on a win rows sort by ascending mHurt, on failure by descending mHurt.
		/// </summary>
		public int Compare(GridItem itemA,GridItem itemB)
		{
			MachineBeastSummaryItem item1 = itemA as MachineBeastSummaryItem;
			MachineBeastSummaryItem item2 = itemB as MachineBeastSummaryItem;
			if (MachineBeastBossSummary.mBossWin)
			{
				return item1.mHurt >= item2.mHurt ? 1 : -1;
			}
			else
			{
				return item1.mHurt <= item2.mHurt ? 1 : -1;
			}
			
		}
	}

}
