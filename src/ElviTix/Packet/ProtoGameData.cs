namespace ElviTix.Packet
{
	/// <summary>
	/// Copy drop rows of a copy's configuration.
	/// </summary>
	public static class ProtoGameData
	{
		public class stCopyItems
		{
			public int ItemType;
			public int DropCount;
		}

		/// <summary>
		/// A copy's configuration: the monster group and the scene round of each round, the coin
		/// and item drops, the reward kinds and the boss monster.
		/// </summary>
		public class stCopyConfig
		{
			public int[] MonsterGroupIds = new int[0];
			public int[] RoundRequireFightTimes = new int[0];
			public int RewardCoin;
			public System.Collections.Generic.List<stCopyItems> Items = new System.Collections.Generic.List<stCopyItems>();
			public int[] RewardTypes = new int[0];
			public int BossID;
		}
	}
}
