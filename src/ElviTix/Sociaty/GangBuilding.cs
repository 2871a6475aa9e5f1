/*
 * Models one gang building on the client. Its level selects rows of the TableSociaty table, a
 * real-time countdown tracks an upgrade in progress, and the owning SociatyGang supplies gang-wide
 * values such as level, coin and speedup price. Upgrade and SpeedupUpgrade check permissions and
 * funds, then send a command through SociatyManager. ResetUpgrade syncs the countdown to a finish
 * time, and SetLevel ends a pending upgrade and raises gang_upgraded. When the countdown runs out,
 * OnCDTimeUp asks SociatyManager for an update of the subclass's attType.
 */
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix;
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;

namespace ElviTix.Sociaty {
	public abstract class GangBuilding {

		#region Fields
		public int type;
		public int level;
		/// <summary>
		/// Row for the current level, keyed type*1000+level; when the row is missing, the
		/// table-backed properties return 0.
		/// </summary>
		protected TableSociaty currentData;
		/// <summary>
		/// null if already max level
		/// </summary>
		protected TableSociaty nextLevelData;
		/// <summary>
		/// Cache behind preLevelData. SetLevel fills it only on a one-step rise and clears it
		/// otherwise, so it reloads lazily.
		/// </summary>
		private TableSociaty lastLevelData;
		protected TimeManager.CountDownTimer countDownTimer;

		private SociatyGang owner;
		/// <summary>
		/// Upgrade sets this locally before any countdown starts, and SetLevel clears it when the
		/// level rises.
		/// </summary>
		public bool isUpgrading;
		#endregion Fields

		#region Properties
		public abstract PlayerAttType attType { get; }

		public GangBuilding (SociatyGang owner, int type, int level) {
			this.type = type;
			this.owner = owner;
			this.countDownTimer = new TimeManager.CountDownTimer();
			this.countDownTimer.timeType = TimeManager.TimeType.real_time;
			// isUpgrading is still false here, so constructing a building never raises
			// gang_upgraded. Subclass SetLevel overrides also run here, before the subclass
			// constructor body.
			SetLevel(level);
		}

		/// <summary>
		/// 建筑类型
		/// </summary>
		public int buildType {
			get { return this.type; }
		}

		/// <summary>
		/// 帮派建筑物等级
		/// </summary>
		public int buildLevel {
			get { return this.level; }
		}

		/// <summary>
		/// 容量
		/// </summary>
		public int capacity {
			get { return this.currentData != null ? this.currentData.capacity : 0; }
		}

		/// <summary>
		/// 帮派建筑物名字
		/// </summary>
		public virtual string buildName {
			get { return ((BuildType)this.buildType).ToString(); }
		}

		/// <summary>
		/// 花费
		/// </summary>
		public int cost {
			get { return this.currentData != null ? this.currentData.gold : 0; }
		}

		/// <summary>
		/// 完成升级所需时间(单位:分钟)
		/// </summary>
		public int upgradeTime {
			get { return this.currentData != null ? this.currentData.upgradeTime : 0; }
		}

		/// <summary>
		/// 完成升级所需时间(单位:秒)
		/// </summary>
		public float upgradeTimeSec {
			get { return this.upgradeTime*60f; }
		}

		/// <summary>
		/// 升级剩余时间
		/// </summary>
		public float remainUpgradeTime {
			get { return !this.countDownTimer.isTimeUp ? this.countDownTimer.remainTime : 0; }
		}

		/// <summary>
		/// 副帮主上限
		/// </summary>
		public int maxViceLeaderCount {
			get { return this.currentData != null ? this.currentData.maxViceLeaderCount : 0; }
		}

		/// <summary>
		/// 下一级副帮主上限
		/// </summary>
		public int maxViceCount {
			// Reads the next-level row, unlike maxViceLeaderCount; it is 0 at max level.
			get { return this.nextLevelData != null ? this.nextLevelData.maxViceLeaderCount : 0; }
		}

		/// <summary>
		/// 是否存在下一级
		/// </summary>
		public bool hasNextLevel {
			get { return this.nextLevelData != null; }
		}

		/// <summary>
		/// 是否正在升级倒计时
		/// </summary>
		public bool isCountingDown {
			get { return !this.countDownTimer.isTimeUp; }
		}

		/// <summary>
		/// 建筑最高等级(帮派等级)
		/// </summary>
		public virtual int totalLevel {
			get { return this.gangData.level; }
		}

		/// <summary>
		/// 是否已达最高等级
		/// </summary>
		public virtual bool isMaxLevel {
			// Buildings other than the hall are capped by the gang's level even when the table has
			// further rows.
			get { return !this.hasNextLevel || this.buildLevel == this.gangData.level; }
		}

		/// <summary>
		/// 升级前的数据
		/// </summary>
		public TableSociaty preLevelData {
			get {
				// Because ids are type*1000+level, the current id minus one is the previous
				// level's row; at level 1 this stays null.
				if(this.lastLevelData == null && this.level > 1)
					this.lastLevelData = TableManager.GetInstance().GetData<TableSociaty>(this.currentData.id - 1);
				return this.lastLevelData; 
			}
		}

		/// <summary>
		/// 升级后的数据
		/// </summary>
		public TableSociaty postLevelData {
			get { return this.nextLevelData; }
		}

		/// <summary>
		/// 加速价格
		/// </summary>
		public int speedupCost {
			get {
				if(!this.isCountingDown)
					return 0;
				float remainSec = remainUpgradeTime;
				// Partly used days round up: 3,600 s remaining costs one day, while 90,000 s
				// (about 1.04 days) costs two.
				int remainDays = Mathf.CeilToInt(remainSec/86400f);
				return remainDays*this.gangData.speedupPricePerDay;
			}
		}

		// The building's values under the names callers use.
		public GangBuilding data { get { return this; } }
		public int Level { get { return this.buildLevel; } }
		public int lv { get { return this.buildLevel; } }
		public int buildid { get { return this.buildType; } }
		public int id { get { return this.buildType; } }
		public int buildingType { get { return this.buildType; } }
		public string name { get { return this.buildName; } }
		public bool Upgrading { get { return this.isUpgrading; } }
		public bool upgrading { get { return this.isUpgrading; } }
		public float UpgradeSecond { get { return this.remainUpgradeTime; } }
		public float upgTimeLeft { get { return this.remainUpgradeTime; } }
		public float upgrateRemindTime { get { return this.remainUpgradeTime; } }
		public float upgradeCDTime { get { return this.remainUpgradeTime; } }
		public float TotalUpgradeSecond { get { return this.upgradeTimeSec; } }
		public float upgTotalTime { get { return this.upgradeTimeSec; } }
		public float maxUpgTime { get { return this.upgradeTimeSec; } }
		public int costDiam { get { return this.speedupCost; } }
		public int nextUpgradeNeedFeats { get { return this.cost; } }
		public bool is_upgraded { get { return this.hasNextLevel; } }
		public int cdFinish { get { return this.isCountingDown ? 0 : 1; } }

		/// <summary>
		/// 帮派数据对象
		/// </summary>
		public SociatyGang gangData {
			get { return this.owner; }
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Type 2 at level 3 reads row 2003 as current and 2004 as next.
		/// </summary>
		public virtual void SetLevel(int value) {
			// Computed before level changes, because only a rise while an upgrade is pending
			// counts as its completion.
			bool needNotify = this.isUpgrading && value > this.level;
			// A one-step rise reuses the old current row as preLevelData; any other change clears
			// the cache.
			if(value == this.level + 1)
				this.lastLevelData = this.currentData;
			else
				this.lastLevelData = null;
			this.level = value;
			this.currentData = TableManager.GetInstance().GetData<TableSociaty>(this.type*1000+value);
			this.nextLevelData = TableManager.GetInstance().GetData<TableSociaty>(this.type*1000+value+1);
			if(needNotify) {
				this.isUpgrading = false;
				this.countDownTimer.isTimeUp = true;
				SociatyManager.instance.NotifyEvent(GangEvent.gang_upgraded, null, this);
			}
		}

		/// <summary>
		/// finishTime and JDateTime.Now.ticks are subtracted directly, and the gap is divided by
		/// 1000 to give seconds.
		/// </summary>
		public void ResetUpgrade(bool isUpgrading, long finishTime) {
			if(isUpgrading) {
				// This is true only after Upgrade set isUpgrading while no countdown ran, so
				// start_upgrade fires once per upgrade and not on each resync.
				bool hadNotNotifiedStartEvent = this.isUpgrading && this.countDownTimer.isTimeUp;
				this.isUpgrading = true;
				long remainMS = finishTime-JDateTime.Now.ticks;
				// A finish time already past gives 0, not a negative countdown; a gap of 90,000
				// gives 90 seconds.
				float remainSec = Mathf.Max(0, remainMS/1000f);
				this.countDownTimer.ResetTime(remainSec);
				this.countDownTimer.isTimeUp = false;
				this.countDownTimer.onTimeUp = OnCDTimeUp;
				if(hadNotNotifiedStartEvent) {
					SociatyManager.instance.NotifyEvent(GangEvent.start_upgrade, null, this);
				}
			} else {
				// isUpgrading is left as it is; only the countdown stops.
				this.countDownTimer.isTimeUp = true;
			}
		}

		/// <summary>
		/// Returns true once the command is sent, not when the speedup succeeds.
		/// </summary>
		public virtual bool SpeedupUpgrade(GangMember member) {
			if(gangData == null || member == null)
				return false;
			if(!isCountingDown)
				return false;
			if(!member.HasPermission(GangCMDID.speedup_upd))
				return false;
			if(PlayerManager.GetInstance().myGangGold < speedupCost)
				return false;
			var cmd = new GangCMD();
			cmd.type = 14;
			cmd.body = Strings.KV2Json(false,
				"id", buildType);
			SociatyManager.instance.SendCmd(cmd);
			return true;
		}

		public bool CanUpgrade(GangMember member) {
			if(gangData == null || member == null)
				return false;
			if(gangData.bankData != null)
				return false;
			if(gangData.gangCoin < this.cost)
				return false;
			if(!member.HasPermission(GangCMDID.upgrade_building))
				return false;
			if(isMaxLevel)
				return false;
			return true;
		}

		/// <summary>
		/// Repeats the checks of CanUpgrade, so the two must change together.
		/// </summary>
		public virtual bool Upgrade(GangMember member) {
			if(gangData == null || member == null)
				return false;
			if(gangData.bankData != null)
				return false;
			if(gangData.gangCoin < this.cost)
				return false;
			if(!member.HasPermission(GangCMDID.upgrade_building))
				return false;
			if(isMaxLevel)
				return false;
			// Set before sending, so that a later ResetUpgrade sees an upgrade with no countdown
			// and raises start_upgrade.
			this.isUpgrading = true;
			var cmd = new GangCMD();
			cmd.type = 6;
			cmd.body = Strings.KV2Json(false,
				"id", buildType);
			SociatyManager.instance.SendCmd(cmd);
			return true;
		}

		/// <summary>
		/// ResetUpgrade registers this as the timer callback; it requests fresh data rather than
		/// changing the level itself.
		/// </summary>
		private void OnCDTimeUp() {
			SociatyManager.instance.SendUpdate(attType);
		}

		public virtual void SaveLocalData(JObject jObject) {
		}

		public virtual void ResumeLocalData(JObject jObject) {
		}
		#endregion Methods
	}
}
