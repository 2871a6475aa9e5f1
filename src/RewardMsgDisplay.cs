/*
 * Gathers rewards in a static list and plays them into a message box one at a time. AddRewardMsg
 * appends rewards, optionally merging them into earlier ones, and ShowRewardMsg opens the
 * RewardBox message only when something has been added. When the display starts it takes the list
 * and empties the static slot, then builds one ItemView for each reward and sizes the panel. Next
 * it springs each item into view and plays its tween in turn. The submit button, which submits the
 * current dialog, appears only after every item has played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardMsgDisplay : AutoBindMono
{
	private IEnumerator Start()
	{
		// Grid display and submit button stay off while the items animate; both are enabled at the
		// end.
		if (this.m_RewardsGrid.BaseGridDisplay.enabled)
		{
			this.m_RewardsGrid.BaseGridDisplay.enabled = false;
		}
		if (this.m_BtnSubmit.gameObject.activeSelf)
		{
			this.m_BtnSubmit.gameObject.SetActive(false);
		}
		this.m_RewardMsgArr = RewardMsgDisplay._GetRewardMsg;
		this.m_RewardsGrid.DisableAllGridItem();
		this.Resize();
		for (int i = 0; i < this.m_RewardMsgArr.Count; i++)
		{
			// Item names are their indexes, "0", "1" and so on.
			GridItem grid = this.m_RewardsGrid.AddItem(i.ToString(), this.m_ItemView.gameObject);
			ItemView iv = grid.GetComponent<ItemView>();
			iv.SetReward(this.m_RewardMsgArr[i], false, true);
			TweenCtrl tc = grid.GetComponent<TweenCtrl>();
			if (tc)
			{
				tc.ResetTargetStat(null, TweenCtrl.PlayMode.forward, 0);
			}
		}
		this.m_RewardsGrid.Reposition(true, false);
		UIAnchor[] anchors = base.transform.GetComponentsInChildren<UIAnchor>(true);
		for (int j = 0; j < anchors.Length; j++)
		{
			anchors[j].enabled = true;
		}
		// Waits one frame so the repositioned grid and the re-enabled anchors settle before any
		// spring.
		yield return null;
		int k = 0;
		while (k < this.m_RewardsGrid.ShowItemCount)
		{
			// The first m_MaxItemShow items already fit the view, so the grid is held at its top;
			// later ones scroll up to the bottom edge.
			if (k < this.m_MaxItemShow)
			{
				this.m_RewardsGrid.SpringItemToTop(0, 15f);
			}
			else
			{
				this.m_RewardsGrid.SpringItemToBottom(k, 15f);
			}
			// Each spring has to finish before the item's tween starts, and each tween before the
			// next item, so the items appear strictly one by one.
			while (this.m_RewardsGrid.IsInSpring)
			{
				yield return null;
			}
			GridItem item = this.m_RewardsGrid.GetActiveItem(k);
			TweenCtrl tc2 = item.GetComponent<TweenCtrl>();
			if (tc2)
			{
				AudioSystem.Instance.play(164, null);
				tc2.Play(new TweenCtrl.PlayMode[]
				{
                    TweenCtrl.PlayMode.forward
				});
				while (tc2.IsTweening)
				{
					yield return null;
				}
			}
			k++;
		}
		this.m_BtnSubmit.gameObject.SetActive(true);
		this.m_BtnSubmit.onClick = new UIEventListener.VoidDelegate(this.BtnSubmit_Click);
		this.m_RewardsGrid.BaseGridDisplay.enabled = true;
		yield break;
	}

	[ContextMenu("resize")]
	private void Resize()
	{
		// An empty or missing list still counts as 1, so the panel keeps room for one row.
		int count = (this.m_RewardMsgArr != null) ? Mathf.Max(1, this.m_RewardMsgArr.Count) : 1;
		// For example, 3 rewards with m_MaxItemShow 2 and a row height of 100 give showHeight 200;
		// with a clip height of 100, diff is 100.
		float showHeight = Mathf.Min(count, this.m_MaxItemShow) * this.m_RewardsGrid.grids.y;
		Vector4 clipRange = this.m_RewardsGrid.ScrollView.panel.clipRange;
		float diff = showHeight - clipRange.w;
		if (diff != 0f)
		{
			// The backgrounds grow by the same amount as the clip area, truncated to whole pixels.
			this.m_MainBg.height += (int)diff;
			this.m_Gray.height += (int)diff;
			this.m_RewardsGrid.ScrollView.panel.clipRange = new Vector4(clipRange.x, clipRange.y, clipRange.z, showHeight);
			Vector3 pos = this.m_RewardsGrid.transform.localPosition;
			// The grid is moved to half the visible height so its first row sits at the top of the
			// clip area.
			pos.y = showHeight * 0.5f;
			this.m_RewardsGrid.transform.localPosition = pos;
		}
	}

	private void BtnSubmit_Click(GameObject go)
	{
		MsgCenter.MsgDialog dialog = MsgCenter.Instance.CurrentDialog;
		if (dialog != null)
		{
			MsgCenter.Submit(dialog.msgId, 0);
		}
	}

	private static List<TaskReward> _GetRewardMsg
	{
		get
		{
			// Handing the list over and nulling the slot means each batch is shown once; later
			// AddRewardMsg calls start a new list.
			List<TaskReward> result = RewardMsgDisplay.m_TempRewardMsg;
			RewardMsgDisplay.m_TempRewardMsg = null;
			return result;
		}
	}

	public static void ClearRewardMsg()
	{
		RewardMsgDisplay.m_TempRewardMsg = null;
	}

	public static void AddRewardMsg(TaskReward msg, bool is_combine)
	{
		if (msg == null)
		{
			return;
		}
		if (RewardMsgDisplay.m_TempRewardMsg == null)
		{
			RewardMsgDisplay.m_TempRewardMsg = new List<TaskReward>();
		}
		if (is_combine)
		{
			// Searches from the newest entry backwards; when TryCombieReward merges msg into an
			// existing entry, msg is not added on its own.
			for (int i = RewardMsgDisplay.m_TempRewardMsg.Count - 1; i >= 0; i--)
			{
				if (TaskReward.TryCombieReward(RewardMsgDisplay.m_TempRewardMsg[i], msg))
				{
					return;
				}
			}
		}
		RewardMsgDisplay.m_TempRewardMsg.Add(msg);
	}

	public static bool ShowRewardMsg()
	{
		// Returns false without opening anything when no reward has been added since the last
		// batch was taken.
		return RewardMsgDisplay.m_TempRewardMsg != null && MsgCenter.ShowMessage(MessageBox.MessageID.RewardBox, new string[0]);
	}

	public UISprite m_MainBg;

	public UISprite m_Gray;

	public int m_MaxItemShow = 2;

	public GridSupport m_RewardsGrid;

	public ItemView m_ItemView;

	public ButtonAgent m_BtnSubmit;

	private List<TaskReward> m_RewardMsgArr;

	private static List<TaskReward> m_TempRewardMsg;
}
