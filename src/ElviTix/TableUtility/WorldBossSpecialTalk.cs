using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Per hero, the special line it may say in the world boss fight (0 for none).
	/// </summary>
	public class WorldBossSpecialTalk : TableBase {
		private int _talkId;

		public int talkId { get { return _talkId; } }

		public WorldBossSpecialTalk() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _talkId);
		}
	}
}
