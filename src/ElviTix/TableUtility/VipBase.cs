/*
 * Holds one VIP level row, which TableBuilder keys by the row's id (DropID). init passes the row
 * to base.init, then reads columns 1 to 19 with int.TryParse in the order the fields are declared.
 * A cell that isn't a whole number leaves its field at 0. Many properties are second names for one
 * value: mId, pid, level, NextVip and m_level all return DropID, and Cumulation, resetTimes and
 * IncreaseChgNum repeat Max_iap, skyResetTimes and incPointArenaChallenge.
 */
using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One VIP level, keyed by the level: the recharge it takes and what it allows (resets, buy
	/// times, battle speed, shop caps, ...).
	/// </summary>
	public class VipBase : TableBase {
		private int _max_iap, _skyResetTimes, _speedMaxIdx, _speedBeginVip, _copyResetNum, _num;
		private int _m_maxActionBuyTimes, _needAllEle, _needTower, _raid, _gang_beast_recover_count;
		private int _abyssCoinAmplitude, _incPointArenaChallenge;
		private int _yqb_shop_times, _arena_shop_times, _bluestone_shop_times, _redstone_shop_times, _synthesis_shop_times, _wing_shop_times;

		/// <summary>The VIP level.</summary>
		public int id { get { return DropID; } }
		public int mId { get { return id; } }
		public int pid { get { return id; } }
		public int level { get { return id; } }
		/// <summary>
		/// Returns this row's own id, the same value as level.
		/// </summary>
		public int NextVip { get { return id; } }
		/// <summary>Recharge total at which this level is reached.</summary>
		public int Max_iap { get { return _max_iap; } }
		/// <summary>
		/// Cumulation is Max_iap under a second name. For example, a row whose column 1 reads 500
		/// gives 500 from both.
		/// </summary>
		public int Cumulation { get { return _max_iap; } }
		/// <summary>Sky tower resets a day.</summary>
		public int skyResetTimes { get { return _skyResetTimes; } }
		public int resetTimes { get { return _skyResetTimes; } }
		public int speedMaxIdx { get { return _speedMaxIdx; } }
		public int speedBeginVip { get { return _speedBeginVip; } }
		public int copyResetNum { get { return _copyResetNum; } }
		/// <summary>Spirit pet productions a day.</summary>
		public int num { get { return _num; } }
		public int m_maxActionBuyTimes { get { return _m_maxActionBuyTimes; } }
		public int needAllEle { get { return _needAllEle; } }
		public int needTower { get { return _needTower; } }
		public int raid { get { return _raid; } }
		public int gang_beast_recover_count { get { return _gang_beast_recover_count; } }
		/// <summary>In ten-thousandths.</summary>
		public int abyssCoinAmplitude { get { return _abyssCoinAmplitude; } }
		/// <summary>Extra arena challenges.</summary>
		public int incPointArenaChallenge { get { return _incPointArenaChallenge; } }
		public int IncreaseChgNum { get { return _incPointArenaChallenge; } }
		public int yqb_shop_times { get { return _yqb_shop_times; } }
		public int arena_shop_times { get { return _arena_shop_times; } }
		public int bluestone_shop_times { get { return _bluestone_shop_times; } }
		public int redstone_shop_times { get { return _redstone_shop_times; } }
		public int synthesis_shop_times { get { return _synthesis_shop_times; } }
		public int wing_shop_times { get { return _wing_shop_times; } }

		public VipBase() { }

		override public void init(string[] row) {
			base.init(row);
			// Column 1 maps to Max_iap and each later column maps to the next declared field,
			// through wing_shop_times at column 19.
			int.TryParse(row[1], out _max_iap);
			int.TryParse(row[2], out _skyResetTimes);
			int.TryParse(row[3], out _speedMaxIdx);
			int.TryParse(row[4], out _speedBeginVip);
			int.TryParse(row[5], out _copyResetNum);
			int.TryParse(row[6], out _num);
			int.TryParse(row[7], out _m_maxActionBuyTimes);
			int.TryParse(row[8], out _needAllEle);
			int.TryParse(row[9], out _needTower);
			int.TryParse(row[10], out _raid);
			int.TryParse(row[11], out _gang_beast_recover_count);
			int.TryParse(row[12], out _abyssCoinAmplitude);
			int.TryParse(row[13], out _incPointArenaChallenge);
			int.TryParse(row[14], out _yqb_shop_times);
			int.TryParse(row[15], out _arena_shop_times);
			int.TryParse(row[16], out _bluestone_shop_times);
			int.TryParse(row[17], out _redstone_shop_times);
			int.TryParse(row[18], out _synthesis_shop_times);
			// Column 19 is the last one read. A row with fewer than 20 cells throws here, and
			// TableBuilder logs it and leaves that VIP level out of the table.
			int.TryParse(row[19], out _wing_shop_times);
		}

		// Columns and values under the names callers use.
		public int m_level { get { return level; } }
	}
}
