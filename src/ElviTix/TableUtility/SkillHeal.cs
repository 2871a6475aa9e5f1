/*
 * Reads a heal row: after base.init, cells 1 to 3 are the hp, trg and follow integers and cells 4
 * to 6 the heal ratio float, heal type and effect id, so the row needs at least 7 cells.
 */
namespace ElviTix.TableUtility {
	public class SkillHeal : TableBase {
		private int hp;
		private int trg;
		private int follow;

		public SkillHeal() {
		}
		public int Hp {
			get {
				return hp;
			}
		}
		public int Trg {
			get {
				return trg;
			}
		}
		public int Follow {
			get {
				return follow;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.hp);

			int.TryParse(param[2], out this.trg);

			int.TryParse(param[3], out this.follow);

			// Columns 4 on, read under the names callers use.
			this._m_fHealRatio = ToFloat(param[4]);
			// A cell that is not an integer leaves 0.
			int.TryParse(param[5], out this._m_iHealType);
			int.TryParse(param[6], out this._healEffectId);
		}

		// Columns and values under the names callers use.
		private float _m_fHealRatio;
		public float m_fHealRatio { get { return this._m_fHealRatio; } }
		private int _m_iHealType;
		public int m_iHealType { get { return this._m_iHealType; } }
		private int _healEffectId;
		public int healEffectId { get { return this._healEffectId; } }
	}
}
