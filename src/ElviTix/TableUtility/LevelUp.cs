namespace ElviTix.TableUtility
{
	/// <summary>
	/// Stats for one level, read from columns 1 to 9 in a fixed order.
	/// </summary>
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
			int.TryParse(columns[1], out this.level);
			int.TryParse(columns[2], out this.requiredExp);
			int.TryParse(columns[3], out this.hp);
			int.TryParse(columns[4], out this.attack);
			int.TryParse(columns[5], out this.defense);
			int.TryParse(columns[6], out this.speed);
			int.TryParse(columns[7], out this.stamina);
			int.TryParse(columns[8], out this.gold);
			int.TryParse(columns[9], out this.rewardId);
		}

	}
}
