/*
 * Reads a ruins reward row. Columns 1 to 8 give a rank, score bounds, gold, gems, an item with its
 * count and experience. Columns 9 to 11 give three guild values when the row is long enough. The
 * ruins_ properties return some of these values under other names.
 */
namespace ElviTix.TableUtility
{
	public class RunisReward : TableBase
	{
		int rank;
		public int Rank { get { return this.rank; } }

		int minScore;
		public int MinScore { get { return this.minScore; } }

		int maxScore;
		public int MaxScore { get { return this.maxScore; } }

		int gold;
		public int Gold { get { return this.gold; } }

		int gem;
		public int Gem { get { return this.gem; } }

		int itemId;
		public int ItemId { get { return this.itemId; } }

		int itemCount;
		public int ItemCount { get { return this.itemCount; } }

		int exp;
		public int Exp { get { return this.exp; } }
		public int ruins_gold { get { return this.gold; } }
		public int ruins_reward_id { get { return this.itemId; } }
		// Columns 9 on, read when the row has them: the guild contribution, the guild feats and
		// the guild wealth the rank gives.
		int contribution;
		int feats;
		int capital;
		public int ruins_contribution { get { return this.contribution; } }
		public int ruins_fat { get { return this.feats; } }
		public int ruins_capital { get { return this.capital; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			int.TryParse(columns[1], out this.rank);
			// minScore and maxScore are stored as read; nothing here checks that the minimum is
			// below the maximum.
			int.TryParse(columns[2], out this.minScore);
			int.TryParse(columns[3], out this.maxScore);
			int.TryParse(columns[4], out this.gold);
			int.TryParse(columns[5], out this.gem);
			int.TryParse(columns[6], out this.itemId);
			int.TryParse(columns[7], out this.itemCount);
			int.TryParse(columns[8], out this.exp);
			// The guard needs index 11 to exist. A 12-cell row reads contribution, feats and
			// capital. An 11-cell row skips all three, so they keep their values, which are 0 on a
			// fresh object.
			if (columns.Length > 11)
			{
				int.TryParse(columns[9], out this.contribution);
				int.TryParse(columns[10], out this.feats);
				int.TryParse(columns[11], out this.capital);
			}
		}

	}
}
