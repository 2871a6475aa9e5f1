/*
 * Reads a morph row: cell 1 the morphing id, cell 2 a comma list giving two morphed ids (missing
 * ones 0, extras dropped, so "7" gives 7 and 0), cell 3 the music id and cells 4 and 5 floats for
 * the sample rate and the duration.
 */
using System;

namespace ElviTix.TableUtility {
	public class SkillMorph : TableBase {
		private int morphing;
		private int[] morphed = new int[2];
		private int musicId;
		private float samplRate;

		public SkillMorph() {
		}
		public int Morphing {
			get {
				return morphing;
			}
		}
		public int[] Morphed {
			get {
				return morphed;
			}
		}
		public int MusicId {
			get {
				return musicId;
			}
		}
		public float SamplRate {
			get {
				return samplRate;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.morphing);

			var splited0 = param[2].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					int.TryParse(param[2].Split(new char[] { ',' })[i], out this.morphed[i]);
				} else {
					this.morphed[i] = 0;
				}
			}

			int.TryParse(param[3], out this.musicId);

			this.samplRate = ToFloat(param[4]);

			// Columns 5 on, read under the names callers use.
			this._duration = ToFloat(param[5]);
		}

		// Columns and values under the names callers use.
		private float _duration;
		/// <summary>
		/// Duration is cell 5, so the row needs at least 6 cells.
		/// </summary>
		public float Duration { get { return this._duration; } }
	}
}
