/*
 * Gang hall, building type 1, whose rows 1000+level give the member and vice-leader caps. Unlike
 * other buildings, its maximum is fixed at 30 and limited only by the table, not by the gang's
 * level. Static helpers read those caps for any level.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix;

namespace ElviTix.Sociaty {
	public class GangHall : GangBuilding {
		public GangHall (SociatyGang owner, int level) : base(owner, 1, level) { }

		public int max_members { get { return maxMemberCount; } }
		public int max_vice { get { return MaxViceLeaderCount; } }
		public int max_other_lv { get { return maxViceCount; } }
		public TableSociaty configHallData { get { return postLevelData; } }

		public override string buildName {
			get { return Strings.LookUpDictionary(240340); }
		}

		public override int totalLevel {
			get { return 30; }
		}

		/// <summary>
		/// 帮成员上限
		/// </summary>
		public int maxMemberCount {
			get { return currentData == null ? 0 : currentData.maxMemberCount; }
		}

		/// <summary>
		/// 副帮主上限
		/// </summary>
		public int MaxViceLeaderCount {
			get { return maxViceLeaderCount; }
		}

		/// <summary>
		/// 下一级帮派最大人数
		/// </summary>
		public int nextLevelMaxMemberCount {
			get {
				int ret;
				// The next-level member cap is stored as text, so missing data or a non-numeric
				// value gives 0.
				if(currentData != null && int.TryParse(currentData.lgNextMaxMemberCount, out ret)) {
					return ret;
				}
				return 0;
			}
		}
		/// <summary>
		/// 是否已达最高等级
		/// </summary>
		public override bool isMaxLevel {
			get { return !hasNextLevel; }
		}

		/// <summary>
		/// Reads row 1000+lv directly, so no hall instance is needed; a missing row gives 0.
		/// </summary>
		public static int MaxMemberCountOfLv(int lv) {
			TableSociaty record = TableManager.GetInstance().GetData<TableSociaty>(1000+lv);
			if(record == null)
				return 0;
			return record.maxMemberCount;
		}

		public static int MaxViceCountOfLv(int lv) {
			TableSociaty record = TableManager.GetInstance().GetData<TableSociaty>(1000+lv);
			if(record == null)
				return 0;
			return record.maxViceLeaderCount;
		}
		public override PlayerAttType attType {
			get {
				return PlayerAttType.gang_lv;
			}
		}
	}
}
