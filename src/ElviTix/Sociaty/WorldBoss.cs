/*
 * Client-side world boss state plus per-player damage records. WorldBoss keeps millisecond
 * timestamps and converts them to local DateTime through JDateTime.MillisecondsToLocalTime. Its
 * m_rankId keys the SocWorldBoss row, which in turn keys the Monster row, and the player's boosted
 * health comes from the boost count. PlayerAttackInfo holds one player's damage figures, reports
 * the change of each new total, and resolves the player's name from the current gang's members.
 */
using System;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using UnityEngine;

namespace ElviTix.Sociaty
{
    public class WorldBoss
    {
        /// <summary>
        /// Same value as begintime and startBattleTime; it is public as a field too, so it can be
        /// written directly.
        /// </summary>
        public long m_beginTime;

        /// <summary>
        /// 伤害排行表上的配置
        /// </summary>
        private int m_rankId;

        /// <summary>
        /// These three are millisecond timestamps; boos_endtime, statusEnd and lastAttackCDEnd
        /// convert them to local DateTime.
        /// </summary>
        private long m_endTime;
        private long m_statusEndTime;

        private long m_attackCd;

        private int m_amount;

        /// <summary>
        /// 鼓舞次数  手机端独立增加+1；
        /// </summary>
        private int m_times;

        /// <summary>
        ///世界boos 战 状态
        /// </summary>
        private bool m_warState;

        public WorldBoss()
        {
        }

        public long startBattleTime { get { return m_beginTime; } }
        // The boss row, its life and the boosts under the names the beast's handlers and the
        // boss battle use: the row key is the boss id and its level.
        public int m_boss_id { get { return m_rankId; } }
        /// <summary>
        /// m_rankId serves at once as boss id, level, team level and SocWorldBoss row key.
        /// </summary>
        public int level { get { return m_rankId; } }
        /// <summary>The boss's life left, as the boss info and each attack reply send it.</summary>
        public long left_life;
        public int boost_times { get { return m_times; } }
        /// <summary>
        /// Reads the attack cooldown end, converted from m_attackCd.
        /// </summary>
        public DateTime last_boost_time { get { return lastAttackCDEnd; } }
        public SocWorldBoss worldBossTable { get { return cfg; } }
        public SocWorldBoss index { get { return cfg; } }
        public int teamLevel { get { return m_rankId; } }
        /// <summary>Milliseconds of the player's last death, when a paid revive starts to count.</summary>
        private long m_lastDiedTime;
        public long lastDiedTime { get { return m_lastDiedTime; } set { m_lastDiedTime = value; } }
        /// <summary>
        /// Converts m_lastDiedTime, a millisecond timestamp, to local time.
        /// </summary>
        public DateTime last_revive_time { get { return JDateTime.MillisecondsToLocalTime(m_lastDiedTime); } }
        /// <summary>How often the player revived: the index into the revive prices.</summary>
        private int m_reviveCount;
        public int reviveCount { get { return m_reviveCount; } set { m_reviveCount = value; } }
        /// <summary>
        /// The revive count doubles as the index of the next revive price.
        /// </summary>
        public int next_comsume_index { get { return m_reviveCount; } }
        /// <summary>Set, the battle window only tells the fight is over and shows its summary.</summary>
        public bool m_InitFlag;
        /// <summary>
        /// Null when cfg is null; otherwise the Monster row is keyed by the table row's Bossid.
        /// </summary>
        public Monster monsterInfo { get { return cfg == null ? null : TableManager.GetInstance().GetData<Monster>(cfg.Bossid); } }
        public int power { get { return PlayerManager.GetInstance().mfight_max; } }
        // The guild beast's buffs: their description ids and the levels they unlock at.
        public int[] mBuffIntroduce { get { return SociatyManager.Instance.myGang.machinebeast.BeastTable.BuffValues; } }
        /// <summary>
        /// Both arrays need SociatyManager.Instance.myGang and its machinebeast to be set.
        /// </summary>
        public int[] mBuffUnlockLevel { get { return SociatyManager.Instance.myGang.machinebeast.BeastTable.mBuffLv; } }

        public bool WarState
        {
            get { return m_warState; }
            set { m_warState = value; }
        }

        /// <summary>
        /// 攻打boos状态后 服务器下发数据
        /// </summary>
        public long begintime
        {
            get { return m_beginTime; }
            set { m_beginTime = value; }
        }

        /// <summary>
        /// 表格表数据
        /// </summary>
        public int rankId
        {
            get { return m_rankId; }
            set { m_rankId = value; }
        }

        public long endTime
        {
            get { return m_endTime; }
            set { m_endTime = value; }
        }

        /// <summary>
        /// 结束状态时间
        /// </summary>
        public long statusEndTime
        {
            get { return m_statusEndTime; }
            set { m_statusEndTime = value; }
        }

        public long attack_cd
        {
            get { return m_attackCd; }
            set { m_attackCd = value; }
        }

        public int amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        public int times
        {
            get { return m_times; }
            set { m_times = value; }
        }

        public SocWorldBoss cfg
        {
            get
            {
                // Looked up again on every access, so a new rankId takes effect at once;
                // monsterInfo guards against a null result.
                var res = TableManager.GetInstance().GetData<SocWorldBoss>(m_rankId);
                return res;
            }
        }

        public int myHp
        {
            get { return PlayerManager.GetInstance().maxblood; }
        }

        public int maxHp
        {
            // Player max health scaled by boosts and rounded up. For example, if the constant were
            // 0.05, myHp 1000 with m_times 3 gives 1000 × 1.15 = 1150, and 1150.4 would give 1151.
            get { return Mathf.CeilToInt(myHp*(1 + MainToolkit.ConstFloat(95)*m_times)); } //给数字向上取整
        }

        /// <summary>
        /// 战斗结束时间
        /// </summary>
        public DateTime boos_endtime
        {
            get
            {
                var res = JDateTime.MillisecondsToLocalTime(m_endTime);
                return res;
            }
        }

        /// <summary>
        /// 结束状态时间
        /// </summary>
        public DateTime statusEnd
        {
            get
            {
                var res = JDateTime.MillisecondsToLocalTime(m_statusEndTime);
                return res;
            }
        }

        /// <summary>
        /// 攻击冷却时间
        /// </summary>
        public DateTime lastAttackCDEnd
        {
            get
            {
                var cd = JDateTime.MillisecondsToLocalTime(m_attackCd);
                return cd;
            }
        }
    }

    public class PlayerAttackInfo
    {
        private int m_playerId;

        /// <summary>
        /// 玩家总伤害
        /// </summary>
        private int m_totalDamage;

        /// <summary>
        /// 玩家净伤害
        /// </summary>
        private int val;

        /// <summary>
        /// 玩家最高伤害
        /// </summary>
        private int m_maxDamage;

        private GBChgState m_state;

        /// <summary>
        /// 玩家出战英雄
        /// </summary>
        private int m_heroId;

        /// <summary>
        /// Copies the figures from a GBossChgInfo; val starts at 0, so talVal reports no change
        /// until hor is set.
        /// </summary>
        public PlayerAttackInfo(GBossChgInfo gbc)
        {
            m_playerId = gbc.playerId;
            m_totalDamage = gbc.playerHor;
            m_maxDamage = gbc.playerMax;
            m_heroId = gbc.HeroID;
            val = 0;
            m_state = (GBChgState) gbc.playerState;
        }

        /// <summary>
        /// The id-only constructors leave the damage figures, hero and state at their default
        /// values.
        /// </summary>
        public PlayerAttackInfo(int playerId)
        {
            m_playerId = playerId;
        }

        public PlayerAttackInfo(int playerId, int total)
        {
            m_playerId = playerId;
            m_totalDamage = total;
        }

        public string name
        {
            get
            {
                // Needs SociatyManager.instance.m_gang to be set; a player not loaded as a gang
                // member gets an empty name.
                var player = SociatyManager.instance.m_gang.FindMember(m_playerId);
                if (player != null)
                {
                    return player.GangName;
                }
                return string.Empty;
            }
        }

        public int id
        {
            get { return m_playerId; }
            set { m_playerId = value; }
        }

        /// <summary>
        /// 玩家当前总伤害
        /// </summary>
        public int hor
        {
            get { return m_totalDamage; }
            set
            {
                // The difference is taken before the total is replaced: a total of 500 set to 800
                // makes talVal 300.
                val = value - m_totalDamage;
                m_totalDamage = value;
            }
        }

        public int max
        {
            get { return m_maxDamage; }
            set { m_maxDamage = value; }
        }

        public int talVal
        {
            get { return val; }
        }

        public GBChgState state
        {
            get { return m_state; }
            set { m_state = value; }
        }

        // The record under the names callers use.
        public int mPlayerID { get { return id; } }
        public int m_player_id { get { return id; } }
        public int m_roleId { get { return id; } }
        public int playerGuid { get { return id; } }
        public string mName { get { return name; } }
        public string m_name { get { return name; } }
        public int mDamagePoint { get { return hor; } }
        public int totalinjure { get { return hor; } }
        public int m_total_har { get { return hor; } }
        /// <summary>
        /// value, like the other damage names, reads the current total, while m_last_harm reads the
        /// last change.
        /// </summary>
        public int value { get { return hor; } }
        public int m_last_harm { get { return talVal; } }
        public GBChgState beat_state { get { return state; } }
        public GBChgState m_damage_state { get { return state; } set { state = value; } }
        public int m_hero_id { get { return m_heroId; } set { m_heroId = value; } }
    }
}
