namespace ElviTix.TableUtility {
	/// <summary>
	/// A stage's kind, the type column of its DungeonSchedule row; biography stages are 601.
	/// </summary>
	public enum StageType {
		Biography = 601,
	}
}
