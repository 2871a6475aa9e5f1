/*
 * Tracks, for each of five dojo skills, the highest skill level the dojo level has reached. It
 * walks SociatySkill rows keyed (skill index+1)*100+skill level and compares each row's
 * requiredLevel with the dojo level. SetLevel moves the stored values when the level changes, and
 * NextCriticalLVs previews them for the next level without storing them.
 */
using System;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix;

namespace ElviTix.Sociaty {
	public class GangDojo : GangBuilding {
		/// <summary>
		/// skill1LV, skill2LV, ...
		/// </summary>
		private int[] skillCriticalLVs;
		public GangDojo (SociatyGang owner, int level) : base(owner, 2, level) { }

		/// <summary>
		/// Group mask for a BinaryControl level icon: one group a level, level 1 is group 0.
		/// </summary>
		public int levelIndex { get { return level > 0 ? 1 << (level - 1) : 0; } }

		public override string buildName {
			get { return Strings.LookUpDictionary(240341); }
		}

		public override void SetLevel(int value) {
			int delta = value - level;
			base.SetLevel(value);
			// The first call comes from the base constructor, so every value starts at 0 and the
			// search is forced upward from skill level 1.
			if(skillCriticalLVs == null) {
				skillCriticalLVs = new int[5];
				delta = 1; // force search up
			}
			// Only the direction matters, so any change becomes +1 or -1 and each step moves one
			// skill level.
			if(delta != 0)
				delta /= Mathf.Abs(delta);
			else
				return;
			for (int i = 0; i < skillCriticalLVs.Length; i++) {
				int lv = skillCriticalLVs[i] + delta;
				int skillIdBase = (i+1)*100;
				while(true) {
					SociatySkill test = TableManager.GetInstance().GetData<SociatySkill>(skillIdBase+lv);
					// Going up, rows are taken while requiredLevel <= value: if skill levels
					// require dojo levels 1, 3 and 5, rising to 3 stops at skill level 2.
					if(test != null && (test.requiredLevel-value)*delta <= 0) {
						skillCriticalLVs[i] = lv;
						lv += delta;
						continue;
					}
					break;
				}
			}
		}

		public int[] NextCriticalLVs() {
			int[] result = new int[5];
			int nextLevel = level + 1;
			// Works on a copy so the stored values stay at the current level.
			Array.Copy(skillCriticalLVs, result, 5);
			for (int i = 0; i < result.Length; i++) {
				int lv = result[i] + 1;
				int skillIdBase = (i+1)*100;
				SociatySkill test = TableManager.GetInstance().GetData<SociatySkill>(skillIdBase+lv);
				while(test != null && test.requiredLevel <= nextLevel) {
					result[i] = lv;
					lv++;
					test = TableManager.GetInstance().GetData<SociatySkill>(skillIdBase+lv);
				}
			}
			return result;
		}

		public override PlayerAttType attType {
			get {
				return PlayerAttType.gang_wglv;
			}
		}

		public int CriticalSkillLV(int index /*range: 0-4*/) {
			return skillCriticalLVs == null ? 0 : skillCriticalLVs[index];
		}
	}
}
