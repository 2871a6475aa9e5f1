/*
 * Gang storage, building type 3, reads its capacity, step values and daily salary rewards from its
 * level's row. The reward list is built lazily from the row's monthReward and dropped on each
 * level change, and salaryMoney and salaryContribution pick the coin and feats entries from it.
 * Salary is requested with CSGetSalary once the day flag is unset and the member has enough
 * remaining feats. NotifySalary then records the claim and raises got_salary.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix;

namespace ElviTix.Sociaty {
	public class GangStorage : GangBuilding {
		private TaskReward[] rewards;
		public GangStorage (SociatyGang owner, int level) : base(owner, 3, level) { }

		/// <summary>
		/// Whether today's salary is taken, from salaryFalg.
		/// </summary>
		public enum DayRewardState {
			NonGot,
			Got,
		}

		public DayRewardState dayRewardState { get { return salaryFalg > 0 ? DayRewardState.Got : DayRewardState.NonGot; } }
		public bool canGetSalary { get { return CanGetSalary(SociatyManager.instance.myself); } }
		public int staticLv { get { return buildLevel; } }
		public int wealth { get { return capacity; } }
		public int staticContribution { get { return capacity; } }
		public int curCapital { get { return stepLevel; } }
		// The hall shows the stored wealth against the storage capacity.
		public int exp { get { return gangData != null ? gangData.wealth : 0; } }
		public int capi { get { return capacity; } }
		public GangStorage nextLV { get { return nextLevel; } }
		public TaskReward[] characters { get { return salaryOptions; } }
		public TaskReward coinsPDay { get { return salaryMoney; } }
		public TaskReward dayReward { get { return salaryMoney; } }
		public TaskReward featsPDay { get { return salaryContribution; } }
		public TaskReward memberJoin { get { return salaryContribution; } }

		public override string buildName {
			get { return Strings.LookUpDictionary(240345); }
		}

		/// <summary>
		/// 每日一次;1:已领取
		/// </summary>
		public int salaryFalg {
			get { return TaskDataProvider.instance.GetIntArrayData("DS", 17); }
		}

		/// <summary>
		/// 当前台阶最大值
		/// </summary>
		public int maxSteps {
			// The storage row reuses the member-cap column for its step maximum and the vice-cap
			// column for its step level.
			get { return currentData != null ? currentData.maxMemberCount : 0; }
		}

		/// <summary>
		/// 当前台阶等级
		/// </summary>
		public int stepLevel {
			get { return currentData != null ? currentData.maxViceLeaderCount : 0; }
		}

		public TaskReward[] salaryOptions {
			get {
				if(rewards == null) {
					// Without a row, an empty array is returned and not cached, so a later read
					// tries again.
					if(currentData == null)
						return new TaskReward[0];
					rewards = new TaskReward[currentData.monthReward.Count];
					for(int i = 0; i < rewards.Length; i++) {
						rewards[i] = TaskReward.NewReward(currentData.monthReward[i]);
					}
				}
				return rewards;
			}
		}

		public TaskReward salaryMoney {
			get {
				// The first matching entry wins; the result is null when no entry pays coin.
				for(int i = 0; i < salaryOptions.Length; i++) {
					if(salaryOptions[i].attType == PlayerAttType.player_coin) {
						return salaryOptions[i];
					}
				}
				return null;
			}
		}

		public TaskReward salaryContribution {
			get {
				for(int i = 0; i < salaryOptions.Length; i++) {
					if(salaryOptions[i].attType == PlayerAttType.player_gang_feats) {
						return salaryOptions[i];
					}
				}
				return null;
			}
		}
		public override void SetLevel(int value) {
			// Cleared before the base call so that the next read builds rewards for the new level.
			rewards = null;
			base.SetLevel(value);
		}

		public bool CanGetSalary(GangMember member) {
			if(gangData == null || member == null)
				return false;
			if(salaryFalg > 0)
				return false;
			// stepLevel is the minimum of remaining feats a member needs to draw salary.
			if(member.remainFeats < stepLevel)
				return false;
			return true;
		}

		public void GetSalary(GangMember member) {
			if(gangData == null || member == null)
				return;
			if(salaryFalg > 0)
				return;
			if(member.remainFeats < stepLevel)
				return;
			var packet = PacketDistributed.CreatePacket(MessageID.CSGetSalary) as CSGetSalary;
			SociatyManager.instance.SendMessage(packet, false);
		}

		/// <summary>
		/// 通知领取俸禄
		/// </summary>
		/// <param name="member">领取俸禄的成员</param>
		public void NotifySalary(GangMember member) {
			if(member.isMe) {
				// Only the local player's flag is set; a claim by another member only raises the
				// event.
				TaskDataProvider.instance.SetIntArrayData("DS", 17, 1, true);
			}
			SociatyManager.instance.NotifyEvent(GangEvent.got_salary, member, salaryOptions);
		}
		public override PlayerAttType attType {
			get {
				return PlayerAttType.gang_cklv;
			}
		}

		public GangStorage nextLevel {
			get {
				// Builds a separate, non-upgrading instance at level+1 for preview. Each read
				// allocates a new one, and the result is null at max level.
				return hasNextLevel ? new GangStorage(this.gangData, level+1) : null;
			}
		}
	}
}
