/*
 * Turns one guild beast machine row into fields: base.init first, then cells 1 to 30 by position,
 * so the row needs 31 cells. Text cells 2 and 6 turn backslash-n pairs into line breaks, while
 * cells 20 and 21 stay raw. The comma lists in cells 7, 8, 12, 13, 14, 26 and 27 fill fixed arrays
 * of four or five slots, with 0 for missing pieces. Every array is allocated once with the object
 * and refilled in place by init.
 */
using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Guild beast machine row. It reads columns 1 to 30 in table order, which is not the order the
	/// properties are declared in.
	/// </summary>
	public class SocMachineBeast : TableBase {
		private int specialGiftId;
		private string amuseScene;
		private int amuseSpend;
		private int amuseUpdateTime;
		private int autoUpdateLimit;
		private string beastScene;
		/// <summary>
		/// Four slots each, filled from cells 7 and 8.
		/// </summary>
		private int[] capcityPools = new int[4];
		private int[] capcityProbably = new int[4];
		private int capcityRefreshTime;
		private int capcityRefreshNum;
		private int extraParam;
		/// <summary>
		/// Five display slots each, from cells 12 to 14.
		/// </summary>
		private int[] scoreShow = new int[5];
		private int[] critShow = new int[5];
		private int[] hpShow = new int[5];
		private int capacityLimit;
		private int socLvUpCost;
		private int candyFullTime;
		private int baseScoreAddition;
		private int nameId;
		private string iconName;
		private string buffIds;
		private int layerCount;
		private int rewardLevel;
		private int featsRewardId;
		private int contributionRewardId;
		/// <summary>
		/// Four slots each from cells 26 and 27, the same width as the pool arrays.
		/// </summary>
		private int[] buffLevels = new int[4];
		private int[] buffValues = new int[4];
		private int bodyIndex;
		private int colorIndex;
		private int diamondCount;

		public SocMachineBeast() {
		}
		public int SpecialGiftId {
			get {
				return specialGiftId;
			}
		}
		public string AmuseScene {
			get {
				return amuseScene;
			}
		}
		public int AmuseSpend {
			get {
				return amuseSpend;
			}
		}
		public int[] CapcityPools {
			get {
				return capcityPools;
			}
		}
		public int[] CapcityProbably {
			get {
				return capcityProbably;
			}
		}
		public int AmuseUpdateTime {
			get {
				return amuseUpdateTime;
			}
		}
		public int CapcityRefreshTime {
			get {
				return capcityRefreshTime;
			}
		}
		public int CapcityRefreshNum {
			get {
				return capcityRefreshNum;
			}
		}
		public int ExtraParam {
			get {
				return extraParam;
			}
		}
		public int AutoUpdateLimit {
			get {
				return autoUpdateLimit;
			}
		}
		public int[] ScoreShow {
			get {
				return scoreShow;
			}
		}
		public int[] CritShow {
			get {
				return critShow;
			}
		}
		public int[] HpShow {
			get {
				return hpShow;
			}
		}
		public string BeastScene {
			get {
				return beastScene;
			}
		}
		public int CapacityLimit {
			get {
				return capacityLimit;
			}
		}
		// Columns 19 on: the beast's name, icon, buffs, boss layers, rewards, look and diamond price.
		public int NameId { get { return nameId; } }
		/// <summary>
		/// mAnimalIcon returns the icon name from cell 20.
		/// </summary>
		public string mAnimalIcon { get { return iconName; } }
		public string BuffIds { get { return buffIds; } }
		public int LayerCount { get { return layerCount; } }
		public int RewardLevel { get { return rewardLevel; } }
		public int FeatsRewardId { get { return featsRewardId; } }
		public int ContributionRewardId { get { return contributionRewardId; } }
		/// <summary>
		/// Returns the four-slot level array itself, so writes through it change this row.
		/// </summary>
		public int[] mBuffLv { get { return buffLevels; } }
		public int[] BuffValues { get { return buffValues; } }
		public int mBodyIndex { get { return bodyIndex; } }
		public int mColorIndex { get { return colorIndex; } }
		/// <summary>
		/// mDiamConut is the diamond count from cell 30.
		/// </summary>
		public int mDiamConut { get { return diamondCount; } }
		public int SocLvUpCost {
			get {
				return socLvUpCost;
			}
		}
		public int CandyFullTime {
			get {
				return candyFullTime;
			}
		}
		public int BaseScoreAddition {
			get {
				return baseScoreAddition;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.specialGiftId);

			this.amuseScene = param[2];
			this.amuseScene = this.amuseScene.Replace("\\n", "\n");

			int.TryParse(param[3], out this.amuseSpend);

			int.TryParse(param[4], out this.amuseUpdateTime);

			int.TryParse(param[5], out this.autoUpdateLimit);

			this.beastScene = param[6];
			this.beastScene = this.beastScene.Replace("\\n", "\n");

			// Splits cell 7 into four pool slots: "10,20,30" gives 10, 20, 30 and 0, and a fifth
			// piece would be dropped.
			var splited0 = param[7].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 4; i++) {
				if (i < filled0) {
					int.TryParse(param[7].Split(new char[] { ',' })[i], out this.capcityPools[i]);
				} else {
					this.capcityPools[i] = 0;
				}
			}

			// The two lists are padded separately, so a shorter cell 8 leaves its trailing slots
			// at 0 even where cell 7 has values.
			var splited1 = param[8].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			for (int i = 0; i < 4; i++) {
				if (i < filled1) {
					int.TryParse(param[8].Split(new char[] { ',' })[i], out this.capcityProbably[i]);
				} else {
					this.capcityProbably[i] = 0;
				}
			}

			int.TryParse(param[9], out this.capcityRefreshTime);

			int.TryParse(param[10], out this.capcityRefreshNum);

			int.TryParse(param[11], out this.extraParam);

			// Score, crit and HP display lists each keep at most five pieces, zero-padded.
			var splited2 = param[12].Split(new char[] { ',' });
			int filled2 = splited2.Length;
			for (int i = 0; i < 5; i++) {
				if (i < filled2) {
					int.TryParse(param[12].Split(new char[] { ',' })[i], out this.scoreShow[i]);
				} else {
					this.scoreShow[i] = 0;
				}
			}

			var splited3 = param[13].Split(new char[] { ',' });
			int filled3 = splited3.Length;
			for (int i = 0; i < 5; i++) {
				if (i < filled3) {
					int.TryParse(param[13].Split(new char[] { ',' })[i], out this.critShow[i]);
				} else {
					this.critShow[i] = 0;
				}
			}

			var splited4 = param[14].Split(new char[] { ',' });
			int filled4 = splited4.Length;
			for (int i = 0; i < 5; i++) {
				if (i < filled4) {
					int.TryParse(param[14].Split(new char[] { ',' })[i], out this.hpShow[i]);
				} else {
					this.hpShow[i] = 0;
				}
			}

			int.TryParse(param[15], out this.capacityLimit);

			int.TryParse(param[16], out this.socLvUpCost);

			int.TryParse(param[17], out this.candyFullTime);

			int.TryParse(param[18], out this.baseScoreAddition);

			// Cells 19 to 30 follow; the icon name and buff id list keep the raw text, with no
			// line-break replacement.
			int.TryParse(param[19], out this.nameId);
			this.iconName = param[20];
			this.buffIds = param[21];
			int.TryParse(param[22], out this.layerCount);
			int.TryParse(param[23], out this.rewardLevel);
			int.TryParse(param[24], out this.featsRewardId);
			int.TryParse(param[25], out this.contributionRewardId);
			// Buff levels and values are padded to the 4 buff slots like the pools above.
			string[] levels = param[26].Split(new char[] { ',' });
			string[] values = param[27].Split(new char[] { ',' });
			for (int i = 0; i < 4; i++) {
				// Both slots are reset to 0 before parsing, so a missing piece leaves 0 rather
				// than a value from an earlier init.
				this.buffLevels[i] = 0;
				this.buffValues[i] = 0;
				// Example: with cell 26 "1,2" and cell 27 "5", levels become 1, 2, 0, 0 and values
				// 5, 0, 0, 0.
				if (i < levels.Length) {
					int.TryParse(levels[i], out this.buffLevels[i]);
				}
				if (i < values.Length) {
					int.TryParse(values[i], out this.buffValues[i]);
				}
			}
			int.TryParse(param[28], out this.bodyIndex);
			int.TryParse(param[29], out this.colorIndex);
			// Cell 30 is the last cell read.
			int.TryParse(param[30], out this.diamondCount);
		}
	}
}
