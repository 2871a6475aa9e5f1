/*
 * Reads a world boss row: base.init, then cells 1 to 23 unconditionally and cell 24 only when
 * present, so the row needs at least 24 cells. Cells 4, 5 and 10 are comma lists padded into
 * arrays of eight, eight and three slots. Cell 13 is parsed as a long, cells 17 and 18 go through
 * ToInts, and text cells 3 and 11 turn backslash-n pairs into line breaks.
 */
using System;

namespace ElviTix.TableUtility {
	public class SocWorldBoss : TableBase {
		private int worldBossindex;
		private int bossid;
		private string bossScene;
		/// <summary>
		/// Refresh path and per-floor refresh times share the eight-slot width but are padded
		/// separately.
		/// </summary>
		private int[] refreshPath = new int[8];
		private int[] floorRefreshTime = new int[8];
		private int refreshInterval;
		private int stateOutTime;
		private int challengeOutTime;
		private int bossTired;
		private string lastHitSer;
		private int timeInterval;
		private int[] damageRank = new int[3];
		/// <summary>
		/// A long, so damage values past the int range still parse; long.TryParse leaves 0 on
		/// failure.
		/// </summary>
		private long damage;
		private int damageGetTime;
		private int type;

		public SocWorldBoss() {
		}
		public int WorldBossindex {
			get {
				return worldBossindex;
			}
		}
		public int Bossid {
			get {
				return bossid;
			}
		}
		public string BossScene {
			get {
				return bossScene;
			}
		}
		public int[] RefreshPath {
			get {
				return refreshPath;
			}
		}
		public int[] FloorRefreshTime {
			get {
				return floorRefreshTime;
			}
		}
		public int RefreshInterval {
			get {
				return refreshInterval;
			}
		}
		public int StateOutTime {
			get {
				return stateOutTime;
			}
		}
		public int ChallengeOutTime {
			get {
				return challengeOutTime;
			}
		}
		public int BossTired {
			get {
				return bossTired;
			}
		}
		public int[] DamageRank {
			get {
				return damageRank;
			}
		}
		public string LastHitSer {
			get {
				return lastHitSer;
			}
		}
		public int TimeInterval {
			get {
				return timeInterval;
			}
		}
		public long Damage {
			get {
				return damage;
			}
		}
		public int DamageGetTime {
			get {
				return damageGetTime;
			}
		}
		public int Type {
			get {
				return type;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.worldBossindex);

			int.TryParse(param[2], out this.bossid);

			this.bossScene = param[3];
			this.bossScene = this.bossScene.Replace("\\n", "\n");

			// Example: "3,1,2" gives 3, 1, 2 and five zeros; pieces past the eighth are dropped.
			var splited0 = param[4].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 8; i++) {
				if (i < filled0) {
					int.TryParse(param[4].Split(new char[] { ',' })[i], out this.refreshPath[i]);
				} else {
					this.refreshPath[i] = 0;
				}
			}

			var splited1 = param[5].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			for (int i = 0; i < 8; i++) {
				if (i < filled1) {
					int.TryParse(param[5].Split(new char[] { ',' })[i], out this.floorRefreshTime[i]);
				} else {
					this.floorRefreshTime[i] = 0;
				}
			}

			int.TryParse(param[6], out this.refreshInterval);

			int.TryParse(param[7], out this.stateOutTime);

			int.TryParse(param[8], out this.challengeOutTime);

			int.TryParse(param[9], out this.bossTired);

			// Only the first three rank pieces are kept.
			var splited2 = param[10].Split(new char[] { ',' });
			int filled2 = splited2.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled2) {
					int.TryParse(param[10].Split(new char[] { ',' })[i], out this.damageRank[i]);
				} else {
					this.damageRank[i] = 0;
				}
			}

			// Cell 11 is text, not a number, and gets the same line-break replacement as the scene
			// name.
			this.lastHitSer = param[11];
			this.lastHitSer = this.lastHitSer.Replace("\\n", "\n");

			int.TryParse(param[12], out this.timeInterval);

			long.TryParse(param[13], out this.damage);

			int.TryParse(param[14], out this.damageGetTime);

			int.TryParse(param[15], out this.type);

			// Columns 16 on, read under the names callers use.
			int.TryParse(param[16], out this._HealthPoint);
			// ToInts builds the two reward id arrays; before init they are empty arrays.
			this._ruleRewardId = ToInts(param[17]);
			this._ruleRewardBossWinId = ToInts(param[18]);
			// WaveCount, Model and nameID are single integers; a bad cell gives 0.
			int.TryParse(param[19], out this._WaveCount);
			int.TryParse(param[20], out this._Model);
			int.TryParse(param[21], out this._nameID);
			// totalHurt and directHurt are plain int cells, unlike the long damage in cell 13.
			int.TryParse(param[22], out this._totalHurt);
			int.TryParse(param[23], out this._directHurt);
			// Column 24: the music the boss fight plays (0 when the cell is missing).
			if (param.Length > 24)
				int.TryParse(param[24], out this._battleBGM);
		}

		// Columns and values under the names callers use.
		private int _HealthPoint;
		public int HealthPoint { get { return this._HealthPoint; } }
		private int[] _ruleRewardId = new int[0];
		public int[] ruleRewardId { get { return this._ruleRewardId; } }
		private int[] _ruleRewardBossWinId = new int[0];
		public int[] ruleRewardBossWinId { get { return this._ruleRewardBossWinId; } }
		private int _WaveCount;
		public int WaveCount { get { return this._WaveCount; } }
		private int _Model;
		public int Model { get { return this._Model; } }
		private int _nameID;
		public int nameID { get { return this._nameID; } }
		private int _battleBGM;
		public int battleBGM { get { return this._battleBGM; } }
		private int _totalHurt;
		public int totalHurt { get { return this._totalHurt; } }
		private int _directHurt;
		public int directHurt { get { return this._directHurt; } }
	}
}
