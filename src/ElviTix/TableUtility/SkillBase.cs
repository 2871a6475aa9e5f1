/*
 * Parses one skill table row into a skill definition that other code reads through many property
 * names. init runs base.init, then reads cells 1 to 53 strictly by position, so the row must have
 * at least 54 cells or indexing throws. Integer cells that fail to parse become 0, text cells 3
 * and 9 turn backslash-n pairs into line breaks, floats go through ToFloat and JSON cells must
 * hold arrays. Several properties are aliases over one backing value, such as SkillType,
 * mSkillType, skilltype and SpellType.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	public class SkillBase : TableBase {
		private int kindID;
		private int sectionID;
		private string skillName;
		private int lv;
		private int uiType;
		private int activeSkillType;
		private int skillPoint;
		private int skillType;
		private string desc;
		private int unlockLV;
		private int unlockVip;
		private JArray param;
		private int skillCasting;
		/// <summary>
		/// Public field as well as behind Range, so outside code can overwrite the parsed value
		/// after init.
		/// </summary>
		public float range;
		private float width;
		private float cdInOne;
		private int cdID;
		private int[] cdRefresh = new int[2];
		private JArray range2;
		private int buffId;
		private int follow;
		/// <summary>
		/// Public field, also returned by Type; both see the same value from cell 22.
		/// </summary>
		public int type;
		private int effectValue1;
		private int effectValue2;

		public SkillBase() {
		}
		public int KindID {
			get {
				return kindID;
			}
		}
		public int SectionID {
			get {
				return sectionID;
			}
		}
		public string SkillName {
			get {
				return skillName;
			}
		}
		public int Lv {
			get {
				return lv;
			}
		}
		public int UiType {
			get {
				return uiType;
			}
		}
		public int ActiveSkillType {
			get {
				return activeSkillType;
			}
		}
		public int SkillPoint {
			get {
				return skillPoint;
			}
		}
		// The skill's type bits as the skill button tests them.
		public int SpellType { get { return SkillType; } }
		public int SkillType {
			get {
				return skillType;
			}
		}
		public string Desc {
			get {
				return desc;
			}
		}
		public int UnlockLV {
			get {
				return unlockLV;
			}
		}
		public int UnlockVip {
			get {
				return unlockVip;
			}
		}
		public JArray Param {
			get {
				return param;
			}
		}
		public int SkillCasting {
			get {
				return skillCasting;
			}
		}
		public float Range {
			get {
				return range;
			}
		}
		public float Width {
			get {
				return width;
			}
		}
		public float CdInOne {
			get {
				return cdInOne;
			}
		}
		public int CdID {
			get {
				return cdID;
			}
		}
		public int[] CdRefresh {
			get {
				return cdRefresh;
			}
		}
		public JArray Range2 {
			get {
				return range2;
			}
		}
		public int BuffId {
			get {
				return buffId;
			}
		}
		public int Follow {
			get {
				return follow;
			}
		}
		public int Type {
			get {
				return type;
			}
		}
		public int EffectValue1 {
			get {
				return effectValue1;
			}
		}
		public int EffectValue2 {
			get {
				return effectValue2;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			// Cells 1 to 24 come first in table order; a blank level or unlock cell reads as 0.
			int.TryParse(param[1], out this.kindID);

			int.TryParse(param[2], out this.sectionID);

			this.skillName = param[3];
			this.skillName = this.skillName.Replace("\\n", "\n");

			int.TryParse(param[4], out this.lv);

			int.TryParse(param[5], out this.uiType);

			int.TryParse(param[6], out this.activeSkillType);

			int.TryParse(param[7], out this.skillPoint);

			int.TryParse(param[8], out this.skillType);

			this.desc = param[9];
			this.desc = this.desc.Replace("\\n", "\n");

			int.TryParse(param[10], out this.unlockLV);

			int.TryParse(param[11], out this.unlockVip);

			// this.param is the JArray field, while the bare param is the method's string array,
			// which hides the field inside init. Cell 12 must hold a JSON array such as [1,2]; a
			// JSON object or a plain number makes the JArray cast throw.
			this.param = (JArray)JsonConvert.DeserializeObject(param[12].ToString());

			int.TryParse(param[13], out this.skillCasting);

			// ToFloat uses the invariant culture, so the decimal separator expected in the
			// cell is a point whatever the machine settings.
			this.range = ToFloat(param[14]);

			this.width = ToFloat(param[15]);

			this.cdInOne = ToFloat(param[16]);

			int.TryParse(param[17], out this.cdID);

			// Splits cell 18 into the two refresh slots: "5,10" gives 5 and 10, "5" gives 5 and 0,
			// and an empty cell gives 0 and 0 because its single empty piece fails to parse.
			// Pieces past the second are ignored.
			var splited0 = param[18].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					int.TryParse(param[18].Split(new char[] { ',' })[i], out this.cdRefresh[i]);
				} else {
					this.cdRefresh[i] = 0;
				}
			}

			// Cell 19 follows the same JSON array rule as cell 12.
			this.range2 = (JArray)JsonConvert.DeserializeObject(param[19].ToString());

			int.TryParse(param[20], out this.buffId);

			int.TryParse(param[21], out this.follow);

			int.TryParse(param[22], out this.type);

			int.TryParse(param[23], out this.effectValue1);

			int.TryParse(param[24], out this.effectValue2);

			// Columns 25 on, read under the names callers use.
			int.TryParse(param[25], out this._mSkillClass);
			// These JSON cells are read directly, without ToString; for a string cell the result
			// is the same.
			this._mOwnerEffect = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[26]);
			// Hit targets keep the raw cell text, with no line-break replacement, unlike the skill
			// name and description.
			this._mHitTargets = param[27];
			int.TryParse(param[28], out this._mReqCitta);
			// ToInts gives the int array behind mEvents; before init runs the field is an empty
			// array.
			this._mEvents = ToInts(param[29]);
			this._iconNum = param[30];
			int.TryParse(param[31], out this._nameId);
			int.TryParse(param[32], out this._descId);
			int.TryParse(param[33], out this._flavorDescId);
			int.TryParse(param[34], out this._costEnergy);
			int.TryParse(param[35], out this._skillRate);
			int.TryParse(param[36], out this._mSkillTypeID);
			this._mSkillEffect = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[37]);
			int.TryParse(param[38], out this._mTransSelf);
			int.TryParse(param[39], out this._skillpic);

			// Columns 40 on, read under the names callers use.
			int.TryParse(param[40], out this._skillCategory);
			int.TryParse(param[41], out this._targetSelect);
			int.TryParse(param[42], out this._action);
			int.TryParse(param[43], out this._sel_type);
			int.TryParse(param[44], out this._callEffect);
			int.TryParse(param[45], out this._labelId);
			int.TryParse(param[46], out this._citta_required);
			this._animName = param[47];
			int.TryParse(param[48], out this._targetType);
			int.TryParse(param[49], out this._conditionStrategy);
			// Cells 50 to 52 are the last float cells, and cell 53 is the highest index read,
			// which sets the 54-cell minimum.
			this._m_focus_pitch = ToFloat(param[50]);
			this._m_focus_yaw = ToFloat(param[51]);
			this._m_focus_dist = ToFloat(param[52]);
			int.TryParse(param[53], out this._breakable);
		}

		// Columns and values under the names callers use.
		private int _mSkillClass;
		/// <summary>
		/// mSkillClass and roleClass both return cell 25.
		/// </summary>
		public int mSkillClass { get { return this._mSkillClass; } }
		public int roleClass { get { return this._mSkillClass; } }
		private Newtonsoft.Json.Linq.JArray _mOwnerEffect;
		public Newtonsoft.Json.Linq.JArray mOwnerEffect { get { return this._mOwnerEffect; } }
		/// <summary>
		/// The string.Empty and empty-array initial values are what callers see before init; init
		/// overwrites them with the cell contents.
		/// </summary>
		private string _mHitTargets = string.Empty;
		public string mHitTargets { get { return this._mHitTargets; } }
		private int _mReqCitta;
		public int mReqCitta { get { return this._mReqCitta; } }
		private int[] _mEvents = new int[0];
		public int[] mEvents { get { return this._mEvents; } }
		private string _iconNum = string.Empty;
		public string iconNum { get { return this._iconNum; } }
		private int _nameId;
		public int nameId { get { return this._nameId; } }
		/// <summary>
		/// Name returns the integer name id from cell 31, not text; the text skill name is
		/// SkillName from cell 3.
		/// </summary>
		public int Name { get { return this._nameId; } }
		private int _descId;
		public int descId { get { return this._descId; } }
		private int _flavorDescId;
		public int flavorDescId { get { return this._flavorDescId; } }
		private int _costEnergy;
		public int costEnergy { get { return this._costEnergy; } }
		private int _skillRate;
		public int skillRate { get { return this._skillRate; } }
		private int _mSkillTypeID;
		public int mSkillTypeID { get { return this._mSkillTypeID; } }
		private Newtonsoft.Json.Linq.JArray _mSkillEffect;
		public Newtonsoft.Json.Linq.JArray mSkillEffect { get { return this._mSkillEffect; } }
		private int _mTransSelf;
		public int mTransSelf { get { return this._mTransSelf; } }
		private int _skillpic;
		public int skillpic { get { return this._skillpic; } }
		/// <summary>
		/// SkillClassify is another name for skillpic, cell 39.
		/// </summary>
		public int SkillClassify { get { return this._skillpic; } }
		/// <summary>
		/// mSkillType returns the skill type from cell 8 and sSkillLv the level from cell 4.
		/// </summary>
		public int mSkillType { get { return SkillType; } }
		public int sSkillLv { get { return Lv; } }

		// Columns and values under the names callers use.
		private int _skillCategory;
		public int skillCategory { get { return this._skillCategory; } }
		private int _targetSelect;
		public int targetSelect { get { return this._targetSelect; } }
		private int _action;
		public int action { get { return this._action; } }
		private int _sel_type;
		public int sel_type { get { return this._sel_type; } }
		private int _callEffect;
		public int callEffect { get { return this._callEffect; } }
		private int _labelId;
		public int labelId { get { return this._labelId; } }
		private int _citta_required;
		public int citta_required { get { return this._citta_required; } }
		private string _animName = string.Empty;
		public string animName { get { return this._animName; } }
		private int _targetType;
		public int targetType { get { return this._targetType; } }
		private int _conditionStrategy;
		public int conditionStrategy { get { return this._conditionStrategy; } }
		private float _m_focus_pitch;
		public float m_focus_pitch { get { return this._m_focus_pitch; } }
		private float _m_focus_yaw;
		public float m_focus_yaw { get { return this._m_focus_yaw; } }
		private float _m_focus_dist;
		public float m_focus_dist { get { return this._m_focus_dist; } }
		private int _breakable;
		public int breakable { get { return this._breakable; } }
		public int skilltype { get { return SkillType; } }
		/// <summary>
		/// id comes from the base class DropID rather than any cell this method reads.
		/// </summary>
		public int id { get { return DropID; } }
		/// <summary>
		/// These chain through the aliases above: icon_sprie_id gives cell 30, name_image cell 31
		/// and description cell 32.
		/// </summary>
		public string icon_sprie_id { get { return iconNum; } }
		public int name_image { get { return nameId; } }
		public int description { get { return descId; } }
	}
}
