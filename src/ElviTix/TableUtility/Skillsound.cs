/*
 * Reads a sound row whose cells 1 and 2 are the integer music id and sample rate, 0 when
 * unparsable; unlike SkillMorph, the sample rate here is an int.
 */
namespace ElviTix.TableUtility {
	public class Skillsound : TableBase {
		private int musicId;
		private int samplRate;

		public Skillsound() {
		}
		public int MusicId {
			get {
				return musicId;
			}
		}
		public int SamplRate {
			get {
				return samplRate;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.musicId);

			int.TryParse(param[2], out this.samplRate);
		}
	}
}
