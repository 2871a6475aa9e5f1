/*
 * Describes one gang skill slot at one level as a value type. The slot index and level are packed
 * into aid, the SociatySkill row is looked up once in the constructor, and every other property
 * reads that row or the precomputed value. GangMember keeps four of these and replaces a slot with
 * a new instance whenever its level changes, and next_level builds the next level's instance for
 * upgrade checks.
 */
using ElviTix;
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using UnityEngine;

namespace ElviTix.Sociaty {
    /// <summary>
    /// 这个辅助结构是不会持久化存储的
    /// </summary>
    public struct GangSkill {

        /// <summary>
        /// Slot and level packed as (index + 1) * 100 + level. Example: index 2 at level 5 gives
        /// 305, which array_index and level decode back to 2 and 5; levels must stay below 100 for
        /// this to hold.
        /// </summary>
        private int aid;
        private float value;
        private SociatySkill table;

        public GangSkill( int i, int lv ) {

            int type = i + 1; // [0:4]->[1:5]
            aid = type * 100 + lv;
            // Level 0 reads the level 1 row, so an unlearned skill still has a name, icon and
            // costs.
            table = TableManager.GetInstance().GetData<SociatySkill>( type * 100 + Mathf.Max( 1, lv ) );
            if( i < 4 ) {

                TableBuff data = table == null || lv == 0 ? null : TableManager.GetInstance().GetData<TableBuff>( table.buff_id );
                // The buff's table value is scaled by 0.0001. Example: 2500 gives 0.25, and an
                // unlearned skill or a missing row gives 0.
                value = data != null ? data.value * (float)0.0001 : 0;
            }
            else {

                // Indices 4 and up use the row's buff_id itself as the value.
                value = ( table != null && lv != 0 ) ? table.buff_id : 0;
            }
        }

        public SociatySkill pro_table { get { return table; } }

        public GangSkill next_level {

            get {

                return new GangSkill( array_index, level + 1 );
            }
        }

        public bool JobSuitable( int job ) {

            // Job n maps to bit n - 1. Example: job 3 tests mask 4.
            return 0 != ( table.job_suitable & ( 1 << ( job - 1 ) ) );
        }

        /// <summary>
        /// True only when the row found has exactly this aid, so a level that has no row of its own
        /// reports false; a level 0 value, which reads the level 1 row, also reports false.
        /// </summary>
        public bool next_level_exist { get { return table != null && aid == table.pid; } }
        public int array_index { get { return aid / 100 - 1; } }
        public int level { get { return aid % 100; } }
        public string icon { get { return table != null ? table.icon_pic : null; } }
        public string name { get { return table != null ? Strings.LookUpDictionary( table.name[0] ) : null; } }
        public string description { get { return table != null ? Strings.LookUpDictionary( table.name[1] ) : null; } }
        public int exp { get { return table != null ? table.exp : 0; } }
        public int exp_required { get { return table != null ? table.exp_required : 0; } }
        public int mineral { get { return table != null ? table.mineral : 0; } }
        public int min_lv_required { get { return table != null ? table.min_lv_required : 0; } }
        public int buff_id { get { return table != null ? table.buff_id : 0; } }
        public int cost { get { return table != null ? table.cost : 0; } }
        public float casting_time { get { return value; } }

        // The skill's values under the names callers use.
        public int skillId { get { return array_index; } }
        public int skLevel { get { return level; } }
        public int skillState { get { return level; } }
        public string iconResId { get { return icon; } }
        public string info { get { return description; } }
        public int gold { get { return mineral; } }
        public int up_need_corporation { get { return exp_required; } }
        public int corp_level_limit { get { return min_lv_required; } }
        public float development { get { return casting_time; } }
        public GangSkill next { get { return next_level; } }
        // The two buffs of a learned skill's row; none while the skill is not learned.
        public int m_buff2 { get { return table != null && level != 0 ? table.buff_id : 0; } }
        public int m_buff5 { get { return table != null && level != 0 ? table.Follow : 0; } }
    }
}
