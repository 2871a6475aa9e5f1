/*
 * Reads a level row: nine numbers from columns 1 to 9, then seven more cells from columns 10 to 16
 * kept in underscore fields. Several properties return the same values under other names. Every
 * index up to 16 is read without a length check, so the row must have at least 17 cells.
 */
namespace ElviTix.TableUtility
{
	public class LevelUp : TableBase
	{
		int level;
		public int Level { get { return this.level; } }

		int requiredExp;
		public int RequiredExp { get { return this.requiredExp; } }

		int hp;
		public int Hp { get { return this.hp; } }

		int attack;
		public int Attack { get { return this.attack; } }

		int defense;
		public int Defense { get { return this.defense; } }

		int speed;
		public int Speed { get { return this.speed; } }

		int stamina;
		public int Stamina { get { return this.stamina; } }

		int gold;
		public int Gold { get { return this.gold; } }

		int rewardId;
		public int RewardId { get { return this.rewardId; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// Each TryParse leaves its field at 0 when the cell is blank or not a whole number,
			// for example "1,200" or "12.5".
			int.TryParse(columns[1], out this.level);
			int.TryParse(columns[2], out this.requiredExp);
			int.TryParse(columns[3], out this.hp);
			int.TryParse(columns[4], out this.attack);
			int.TryParse(columns[5], out this.defense);
			int.TryParse(columns[6], out this.speed);
			int.TryParse(columns[7], out this.stamina);
			int.TryParse(columns[8], out this.gold);
			int.TryParse(columns[9], out this.rewardId);

			// Columns 10 on, read under the names callers use.
			int.TryParse(columns[10], out this._heroExp);
			int.TryParse(columns[11], out this._dynamicExp);
			int.TryParse(columns[12], out this._soulJadeCost);
			int.TryParse(columns[13], out this._copyId);
			// The description is copied as it stands, so a backslash-n in it is not turned into a
			// line break here.
			this._decription = columns[14];
			int.TryParse(columns[15], out this._mTargetValue);
			int.TryParse(columns[16], out this._funcID);
		}


		// Columns and values under the names callers use.
		private int _heroExp;
		public int heroExp { get { return this._heroExp; } }
		private int _dynamicExp;
		public int dynamicExp { get { return this._dynamicExp; } }
		private int _soulJadeCost;
		public int soulJadeCost { get { return this._soulJadeCost; } }
		private int _copyId;
		public int copyId { get { return this._copyId; } }
		private string _decription = string.Empty;
		public string decription { get { return this._decription; } }
		private int _mTargetValue;
		public int mTargetValue { get { return this._mTargetValue; } }
		private int _funcID;
		public int funcID { get { return this._funcID; } }
		/// <summary>
		/// nextExp, needExp and experience all return requiredExp from column 2, and max_energy
		/// returns stamina from column 7.
		/// </summary>
		public int nextExp { get { return RequiredExp; } }
		public int needExp { get { return RequiredExp; } }
		public int experience { get { return RequiredExp; } }
		public int max_energy { get { return Stamina; } }
	}
}
