/*
 * Client-side model of one gang, built from a GangDetail. It holds the gang's attributes, three
 * buildings, a member dictionary and an applicant list. Update(GangDetail) applies full refreshes,
 * Update(AttStruct) applies single attribute pushes, and UpdateMember and UpdateApplications merge
 * member and applicant data. Requests for the declaration, join filter, applicant decisions and
 * quitting are checked against a member's permissions, then sent as GangCMD through
 * SociatyManager.instance. Local state changes only when the matching result method or update call
 * arrives. Building upgrade data is saved per player UID and handed back to the buildings when the
 * gang is constructed.
 */
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ElviTix.Sociaty
{
    /// <summary>
    /// Buildings are addressed by a 1-based type number: 1 is the hall, 2 the dojo and 3 the
    /// storage, matching the array slots 0, 1 and 2 that the constructor fills.
    /// </summary>
    public class SociatyGang
    {
        /// <summary>
        /// Gang id from the GangDetail, assigned only in the constructor; SaveLocalData writes it
        /// and ResumeLocalData compares against it to reject data saved for another gang.
        /// </summary>
        private int m_id;

        /// <summary>
        /// 加入公会的模式，自动还是验证加入
        /// </summary>
        private int m_limitLevel;

        /// <summary>
        /// 社团黑火活动等级
        /// </summary>
        private int m_darkFire;

        private string m_name;
        private int m_force;
        private int m_rank;
        private string m_declaration;

        /// <summary>
        /// 公会中各个建筑
        /// </summary>
        private GangBuilding[] m_buildings;

        private int m_wealth;
        /// <summary>
        /// Member count as the server reports it; it can differ from count, which is the number of
        /// members actually loaded into m_members.
        /// </summary>
        private int m_memberCount;
        /// <summary>
        /// Owner name from the detail; presidentName falls back to it until a president member has
        /// been loaded.
        /// </summary>
        private string m_ownerName;

        /// <summary>
        /// 协会会长
        /// </summary>
        private GangMember m_president;

        private int m_battleRank;

        /// <summary>
        /// 公会玩家列表
        /// </summary>
        private Dictionary<int, GangMember> m_members;

        /// <summary>
        /// Pending join requests in arrival order; an applicant received again is moved to the end,
        /// and the lookups scan from the end.
        /// </summary>
        private List<MemberInfo> m_applicants = new List<MemberInfo>();

        /// <summary>
        /// 申请数据时间 时间戳
        /// </summary>
        private long m_applyTime;

        /// <summary>
        /// Read once through MainToolkit.ConstInteger in the constructor and exposed as Battle;
        /// Update(GangDetail) does not refresh it.
        /// </summary>
        private int m_maxMemberCount;

        /// <summary>
        /// Set from the detail's autoJoin and exposed as joinLevel; ApplySetJoinFilter compares the
        /// requested level with this field, and the requested join type with m_limitLevel.
        /// </summary>
        private int m_autoJoin;

        /// <summary>
        /// 记录的刷新协会时间信息
        /// </summary>
        private float m_lastRefreshTime;

        /// <summary>
        /// 当前升级的建筑
        /// </summary>
        private int m_upgradeType;

        /// <summary>
        /// 公会的机器兽
        /// </summary>
        private SociatyMachineBeast m_machineBeast;

        /// <summary>
        /// 协会的伤害加成系统
        /// </summary>
        private PainkillManager m_painkillManager;

        /// <summary>
        /// The buildings are created before cur_build is read, because a positive cur_build indexes
        /// m_buildings directly, so only 1 to 3 are usable there. ResumeLocalData then hands saved
        /// data for the same gang id to the buildings after the detail's levels are set.
        /// </summary>
        public SociatyGang(GangDetail detail)
        {
            m_id = detail.id;
            m_maxMemberCount = MainToolkit.ConstInteger(74);
            m_buildings = new GangBuilding[3];
            m_buildings[0] = new GangHall(this, detail.hall_lv);
            m_buildings[2] = new GangStorage(this, detail.storage_lv);
            m_buildings[1] = new GangDojo(this, detail.dojo_lv);
            m_name = detail.name;
            m_limitLevel = detail.limit_lv;
            m_wealth = detail.wealth;
            m_declaration = detail.dec;
            m_rank = detail.rank;
            m_battleRank = detail.battle_rank;
            m_ownerName = detail.ower;
            m_force = detail.force;
            m_autoJoin = detail.autoJoin;
            m_memberCount = detail.memberCount;
            m_darkFire = detail.darkFire;
            m_upgradeType = detail.cur_build;
            if (detail.cur_build > 0)
            {
                // Example: cur_build 2 marks slot 1, the dojo, as upgrading with upd_time;
                // cur_build 0 leaves every building as created.
                m_buildings[detail.cur_build - 1].ResetUpgrade(true, detail.upd_time);
            }
            ResumeLocalData();
            m_painkillManager = new PainkillManager();
        }

        public int InstanceID
        {
            get { return m_id; }
        }

        public int Battle
        {
            // Returns the member cap from m_maxMemberCount.
            get { return m_maxMemberCount; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int count
        {
            // Number of members loaded into m_members, or 0 before any member list arrives;
            // memberCount holds the server's figure instead.
            get { return m_members != null ? m_members.Count : 0; }
        }

        /// <summary>
        /// 公会排名
        /// </summary>
        public int Rank
        {
            get { return m_rank; }
            set { m_rank = value; }
        }

        public int force
        {
            get { return m_force; }
            set { m_force = value; }
        }

        public string sourceName
        {
            // Reads and writes the gang declaration (m_declaration).
            get { return m_declaration; }
            set { m_declaration = value; }
        }

        public GangMember president
        {
            get { return m_president; }
        }

        public int battleRank
        {
            get { return m_battleRank; }
            set { m_battleRank = value; }
        }

        public List<MemberInfo> applicants
        {
            get { return m_applicants; }
        }

        public string presidentName
        {
            // Prefers the loaded president's GangName; before a PRESIDENT member is joined, the
            // owner name from the last GangDetail is used.
            get { return m_president != null ? m_president.GangName : m_ownerName; }
        }

        /// <summary>
        /// 账户仓库资金
        /// </summary>
        public int wealth
        {
            get { return m_wealth; }
            set { m_wealth = value; }
        }

        /// <summary>
        /// 公会加入方式
        /// </summary>
        public int JoinType
        {
            get { return m_limitLevel; }
        }

        /// <summary>
        /// 自动加入等级
        /// </summary>
        public int joinLevel
        {
            get { return m_autoJoin; }
        }

        public int hallLevel
        {
            // The gang level is the hall's level; the level aliases below all read this.
            get { return hall.Level; }
        }

        public int darkFire
        {
            get { return m_darkFire; }
            set { m_darkFire = value; }
        }

        public GangHall hall
        {
            // The casts hold because the constructor places a GangHall in slot 0, a GangDojo in
            // slot 1 and a GangStorage in slot 2, which GetBuilding reaches as types 1, 2 and 3.
            get { return (GangHall) GetBuilding(1); }
        }

        public GangStorage storage
        {
            get { return (GangStorage) GetBuilding(3); }
        }

        public GangDojo dojo
        {
            get { return (GangDojo) GetBuilding(2); }
        }

        /// <summary>
        /// 当前正在升级的建筑
        /// </summary>
        public GangBuilding upgradeBuilding
        {
            // Null when m_upgradeType is 0 or outside 1 to 3, or when that building's Upgrading
            // flag is off, so m_upgradeType alone can still name a building whose upgrade is over.
            get
            {
                var building = GetBuilding(m_upgradeType);
                return building != null && building.Upgrading ? building : null;
            }
        }

        /// <summary>
        /// 最新的刷新协会操作时间
        /// </summary>
        public float LastRefreshTime
        {
            get { return m_lastRefreshTime; }
            // Only GetMembers sets it, with Time.realtimeSinceStartup, so it is in seconds since
            // the application started.
            private set { m_lastRefreshTime = value; }
        }

        public SociatyMachineBeast machinebeast
        {
            get { return m_machineBeast; }
            set { m_machineBeast = value; }
        }

        public GangMember[] members
        {
            // Builds a new array on each call, empty rather than null before any members load, so
            // callers may keep or iterate it while m_members changes; its order is the
            // dictionary's enumeration order.
            get
            {
                if (m_members == null)
                {
                    return new GangMember[0];
                }
                var result = new GangMember[m_members.Count];
                m_members.Values.CopyTo(result, 0);
                return result;
            }
        }

        // The gang's values under the names callers use.
        public int id { get { return InstanceID; } }
        public int gangID { get { return InstanceID; } }
        public int gangId { get { return InstanceID; } }
        public int gang_id { get { return InstanceID; } }
        public int tsid { get { return InstanceID; } }
        public string name { get { return Name; } }
        public string gangName { get { return Name; } }
        public string m_Name { get { return Name; } }
        public string m_szName { get { return Name; } }
        public string m_szShortName { get { return Name; } }
        /// <summary>
        /// These level names all read the hall level.
        /// </summary>
        public int level { get { return hallLevel; } }
        public int lev { get { return hallLevel; } }
        public int ganglv { get { return hallLevel; } }
        public int gangLevel { get { return hallLevel; } }
        public int m_iLevel { get { return hallLevel; } }
        public int MyLv { get { return hallLevel; } }
        public SociatyGang GangInfo { get { return this; } }
        public int rank { get { return Rank; } }
        public int gangrank { get { return Rank; } }
        public int gangForce { get { return force; } }
        public string intro { get { return sourceName; } set { sourceName = value; } }
        public string description { get { return sourceName; } }
        /// <summary>
        /// Each of these currency names reads the gang wealth.
        /// </summary>
        public int feats { get { return wealth; } }
        public int feat { get { return wealth; } }
        public int gangCoin { get { return wealth; } }
        public int gold { get { return wealth; } }
        public int dynamicContribution { get { return wealth; } }
        public int darkFireCount { get { return darkFire; } }
        public int croe_1 { get { return darkFire; } }
        public int DarkFireCount { get { return darkFire; } }
        public int autoJoin { get { return JoinType; } }
        public int curlvlimit { get { return joinLevel; } }
        /// <summary>
        /// These six read the server-reported m_memberCount, not the number of loaded members.
        /// </summary>
        public int memberCount { get { return m_memberCount; } }
        public int membercount { get { return m_memberCount; } }
        public int MemberCount { get { return m_memberCount; } }
        public int playerCount { get { return m_memberCount; } }
        public int m_iMemberCount { get { return m_memberCount; } }
        public int memberNum { get { return m_memberCount; } }
        /// <summary>
        /// Each of these returns a new array copy through members.
        /// </summary>
        public GangMember[] Members { get { return members; } }
        public GangMember[] gangMembers { get { return members; } }
        public GangMember[] mGangMembers { get { return members; } }
        public GangMember[] mMembers { get { return members; } }
        public GangMember[] mFellows { get { return members; } }
        public GangMember[] propertys { get { return members; } }
        public GangMember Leader { get { return president; } }
        public GangMember supreme { get { return president; } }
        /// <summary>
        /// The hall, dojo and storage are reached here through the same fixed slots as hall, dojo
        /// and storage.
        /// </summary>
        public GangHall main_building { get { return hall; } }
        public GangHall DarkChimney { get { return hall; } }
        public GangDojo building_menu { get { return dojo; } }
        public GangStorage tech_menu { get { return storage; } }
        public GangDojo corporation { get { return dojo; } }
        public GangStorage gang_warehouse { get { return storage; } }
        public GangStorage eventCenter { get { return storage; } }
        /// <summary>
        /// Like upgradeBuilding, these are null when no building is upgrading.
        /// </summary>
        public GangBuilding curUpgBuild { get { return upgradeBuilding; } }
        public GangBuilding currBuild { get { return upgradeBuilding; } }
        public GangBuilding bankData { get { return upgradeBuilding; } }
        public float last_data_tick { get { return LastRefreshTime; } }
        /// <summary>
        /// The first six beast names can also replace the beast; the four after them only read it.
        /// </summary>
        public SociatyMachineBeast MachineBeast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast machine_beast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast _machineBeast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast m_myMachineBeast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast mSociatyBeast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast guild_beast { get { return machinebeast; } set { machinebeast = value; } }
        public SociatyMachineBeast bossState { get { return machinebeast; } }
        public SociatyMachineBeast dataCenter { get { return machinebeast; } }
        public SociatyMachineBeast mBattleInfo { get { return machinebeast; } }
        public SociatyMachineBeast sociatyBossApplyData { get { return machinebeast; } }

        public GangStorage store { get { return storage; } }
        public GangDojo building_1 { get { return dojo; } }
        public GangStorage building_2 { get { return storage; } }
        public string prestige { get { return presidentName; } }
        // The guild's head count: a guild of one has no mate to invite to the ruins or to a coop
        // box (message 148); a larger one whose list holds only the player loads it first (143).
        public int gangMasreLv { get { return m_memberCount; } }
        public int mGangType { get { return m_memberCount; } }
        public SociatyGang H { get { return this; } }
        public int iGangId { get { return InstanceID; } }
        // The local player's title in this gang.
        public GangTitle title { get { return SociatyManager.instance.myself != null ? SociatyManager.instance.myself.jobTitle : GangTitle.NONE; } }
        /// <summary>
        /// The average uses integer division over the loaded members, so levels 10 and 11 give 21 /
        /// 2 = 10; with no members loaded it returns 0.
        /// </summary>
        public int m_iPartyAverageLevel
        {
            get
            {
                GangMember[] all = members;
                if (all.Length == 0)
                {
                    return 0;
                }
                int sum = 0;
                for (int i = 0; i < all.Length; i++)
                {
                    sum += all[i].level;
                }
                return sum / all.Length;
            }
        }
        /// <summary>
        /// Diamonds charged per started day of a building upgrade that is sped up; no table or
        /// message carries it.
        /// </summary>
        public int speedupPricePerDay { get; set; }
        /// <summary>
        /// Set while the gang is at war; building upgrades are refused then. No message fills it yet.
        /// </summary>
        public object war_state;
        public SociatyGang info { get { return this; } }
        /// <summary>
        /// Open ruins relics of the gang, read by the tip conditions; no message fills it yet.
        /// </summary>
        public int relics;
        /// <summary>
        /// Listeners are registered on SociatyManager.instance, not kept by this object;
        /// GangEvent.none is passed when no event is given.
        /// </summary>
        public void AddEventListener(SEventDelegate del, GangEvent ev = GangEvent.none) { SociatyManager.instance.AddEventListener(del, ev); }
        public void RemoveEventListener(SEventDelegate del, GangEvent ev = GangEvent.none) { SociatyManager.instance.RemoveEventListener(del, ev); }

        // Skills belong to the local member; callers reach them through the gang.
        public GangSkill SkillAt(int i) { return SociatyManager.instance.myself.SkillAt(i); }
        /// <summary>
        /// These calls, and personalContribution, need SociatyManager.instance.myself to be set;
        /// unlike title, they do not check it for null.
        /// </summary>
        public bool UpgradeSkill(int id) { return SociatyManager.instance.myself.UpgradeSkill(id); }
        public bool CanUpgradeSkill(int id) { return SociatyManager.instance.myself.CanUpgradeSkill(id); }
        public int personalContribution { get { return SociatyManager.instance.myself.might; } }
        public void SendUpdate(params PlayerAttType[] args) { SociatyManager.instance.SendUpdate(args); }

        /// <summary>
        /// Scans from the end and returns the index of the last entry with that id, or -1;
        /// UpdateMember and UpdateApplications treat -1 as not yet listed.
        /// </summary>
        public int IndexOfApplicant(int pid)
        {
            for (int i = m_applicants.Count - 1; i >= 0; i--)
            {
                MemberInfo info = m_applicants[i];
                if (info.id == pid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 更新公会的所有成员
        /// </summary>
        public void UpdateMembers(IList<MemberInfo> members)
        {
            // An empty list leaves m_members null; UpdateMember below also accepts a null
            // dictionary.
            if (m_members == null && members.Count > 0)
            {
                m_members = new Dictionary<int, GangMember>();
            }
            // Each entry goes through UpdateMember, which chooses between refreshing, removing,
            // listing as an applicant or adding a new member.
            for (int i = 0; i < members.Count; i++)
            {
                MemberInfo info = members[i];
                UpdateMember(info);
            }
        }

        /// <summary>
        /// 更新单个成员
        /// </summary>
        public void UpdateMember(MemberInfo info)
        {
            GangMember member;
            // A known id is refreshed in place; GangMember.Update leaves modifyType set, and a
            // quit value removes the member.
            if (m_members != null && m_members.TryGetValue(info.id, out member))
            {
                member.Update(info, false, false);
                if (member.modifyType == GangModify.quit)
                {
                    // Removal uses member.instance as the key, then quit_member is fired before
                    // the self-quit handling, so listeners see the member already gone from the
                    // dictionary.
                    m_members.Remove(member.instance);
                    SociatyManager.instance.NotifyEvent(GangEvent.quit_member, null, member);
                    if (member.isSelf && SociatyManager.instance != null)
                    {
                        SociatyManager.instance.OnSelfQuitGang(member);
                    }
                }
            }
            else if (info.gang_title == (int) GangTitle.NONE)
            {
                if (SociatyManager.instance.m_playerManage.HasPermission(GangCMDID.accept_member) &&
                    IndexOfApplicant(info.id) == -1)
                {
                    m_applicants.Add(info);
                    SociatyManager.instance.NotifyCacheEvent(GangEvent.append_applicant, null, info);
                }
            }
            else
            {
                // Any other title creates a new member; JoinMemberAs stores it and records it as
                // president when the title is PRESIDENT.
                member = new GangMember(info);
                JoinMemberAs(member, (GangTitle) info.gang_title);
                SociatyManager.instance.NotifyCacheEvent(GangEvent.append_member, null, member);
            }
        }

        /// <summary>
        /// 以分页接口形式更新申请数据，每一次申请都会加在申请的最后一个位置
        /// </summary>
        public void UpdateApplications(IList<MemberInfo> applications)
        {
            if (m_applicants == null)
            {
                m_applicants = new List<MemberInfo>();
            }
            //重置申请时间戳
            m_applyTime = JDateTime.instance.msTimestamp;
            // GetApplicants sends m_applyTime as apply_time for later requests that do not reload
            // everything, so it is stamped before the page is merged.
            for (int i = 0; i < applications.Count; i++)
            {
                var app = applications[i];
                int index = IndexOfApplicant(app.id);
                if (index == -1)
                {
                    m_applicants.Add(app);
                    SociatyManager.instance.NotifyCacheEvent(GangEvent.append_applicant, null, app);
                }
                else
                {
                    // A known applicant is moved to the end so the list keeps last-received order:
                    // [A, B, C] with B received again becomes [A, C, B], and refresh_applicant
                    // fires instead of append_applicant.
                    m_applicants.RemoveAt(index);
                    m_applicants.Add(app);
                    SociatyManager.instance.NotifyEvent(GangEvent.refresh_applicant, null, app);
                }
            }
        }

        /// <summary>
        /// 公会宣言
        /// </summary>
        public bool ApplyDeclaration(GangMember gang_manager, string decStr)
        {
            // Returns false without sending for empty text or for a manager without
            // message_manage. True only means the command was sent; this method leaves
            // m_declaration unchanged, and the gang_dec case of Update(AttStruct) stores a new
            // one.
            if (String.IsNullOrEmpty(decStr))
            {
                return false;
            }
            if (!gang_manager.HasPermission(GangCMDID.message_manage))
            {
                return false;
            }
            var jobj = new JObject();
            // The JSON key is the numeric value of GangAttEnum.instruction written as a string,
            // the same att_set form that ApplySetJoinFilter builds.
            jobj.Add(((int) GangAttEnum.instruction).ToString(), decStr);
            var cmd = new GangCMD();
            cmd.type = (int) GangCMDType.att_set;
            cmd.param = jobj.ToString();
            SociatyManager.instance.SendCmd(cmd);
            return true;
        }

        /// <summary>
        /// Applies one attribute push and, for numeric fields, returns new minus old: wealth going
        /// from 500 to 650 returns 150. Name, declaration, upgrade building and unmatched types
        /// return 0, and gang_autoJoin returns the new value itself.
        /// </summary>
        public int Update(AttStruct att)
        {
            bool diff = false;
            int changeValue = 0;
            // update_att fires only when the value actually changed, and only for name, join type,
            // join level, wealth, declaration, member count, rank and dark fire; battle rank
            // changes without an event.
            switch (att.type)
            {
                case (int) PlayerAttType.gang_name:
                    diff = m_name != att.str;
                    m_name = att.str;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null, PlayerAttType.gang_name);
                    }
                    break;
                case (int) PlayerAttType.gang_lv:
                    // Building levels are stored on the building objects through SetLevel, and
                    // this switch fires no update_att for them.
                    changeValue = att.value - hall.Level;
                    hall.SetLevel(att.value);
                    break;
                case (int) PlayerAttType.gang_wglv:
                    changeValue = att.value - dojo.Level;
                    dojo.SetLevel(att.value);
                    break;
                case (int) PlayerAttType.gang_cklv:
                    changeValue = att.value - storage.Level;
                    storage.SetLevel(att.value);
                    break;
                case (int) PlayerAttType.gang_limitlv:
                    changeValue = att.value - m_limitLevel;
                    diff = m_limitLevel != att.value;
                    m_limitLevel = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null,
                            PlayerAttType.gang_limitlv);
                    }
                    break;
                case (int) PlayerAttType.gang_autoJoin:
                    changeValue = att.value;
                    diff = m_autoJoin != att.value;
                    m_autoJoin = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null,
                            PlayerAttType.gang_autoJoin);
                    }
                    break;
                case (int) PlayerAttType.gang_wealth:
                    changeValue = att.value - m_wealth;
                    diff = m_wealth != att.value;
                    m_wealth = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null,
                            PlayerAttType.gang_wealth);
                    }
                    break;
                case (int) PlayerAttType.gang_dec:
                    diff = m_declaration != att.str;
                    m_declaration = att.str;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null,
                            PlayerAttType.gang_dec);
                    }
                    break;
                case (int) PlayerAttType.gang_memberCount:
                    changeValue = att.value - m_memberCount;
                    diff = m_memberCount != att.value;
                    m_memberCount = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null,
                            PlayerAttType.gang_memberCount);
                    }
                    break;
                case (int) PlayerAttType.gang_rank:
                    changeValue = att.value - m_rank;
                    diff = m_rank != att.value;
                    m_rank = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null, PlayerAttType.gang_rank);
                    }
                    break;
                case (int) PlayerAttType.gang_upd_build:
                    // att.value is the building type and att.str its time value as a decimal
                    // string; long.Parse throws a FormatException on anything else. m_upgradeType
                    // is stored even when the type has no building, in which case upgradeBuilding
                    // returns null.
                    var building = GetBuilding(att.value);
                    m_upgradeType = att.value;
                    if (building != null)
                    {
                        long endTime = long.Parse(att.str);
                        building.ResetUpgrade(true, endTime);
                    }
                    break;
                case (int) PlayerAttType.gang_darkFire:
                    changeValue = att.value - m_darkFire;
                    diff = m_darkFire != att.value;
                    m_darkFire = att.value;
                    if (diff)
                    {
                        SociatyManager.instance.NotifyEvent(GangEvent.update_att, null, PlayerAttType.gang_darkFire);
                    }
                    break;
                    
                case (int) PlayerAttType.gang_battle_rank:
                    changeValue = att.value - m_battleRank;
                    diff = m_battleRank != att.value;
                    m_battleRank = att.value;
                    break;
            }
            return changeValue;
        }

        /// <summary>
        /// 获取当前公会的文本数据，供数据报表使用
        /// </summary>
        public override string ToString()
        {
            // Builds a JSON summary for reports. The upgrade keys appear only while
            // upgradeBuilding is non-null, and the finish time shown is the local date plus
            // UpgradeSecond seconds.
            var jobj = new JObject();
            jobj.Add("id", InstanceID);
            jobj.Add("name", Name);
            jobj.Add("lv", hallLevel);
            jobj.Add("rank", Rank);
            jobj.Add("force", force);
            jobj.Add("dojoLv", dojo.Level);
            jobj.Add("storageLv", storage.Level);
            GangBuilding building = upgradeBuilding;
            if (building != null)
            {
                jobj.Add("upgrading", ((BuildType) building.type).ToString());
                jobj.Add("upgradeTime",
                    String.Format("p:{0}s/{1}s, finish:{2}",
                        Strings.FormatTime(building.UpgradeSecond),
                        Strings.FormatTime(building.TotalUpgradeSecond),
                        JDateTime.instance.localDate.AddSeconds(building.UpgradeSecond).ToString()));
            }
            return jobj.ToString();
        }

        /// <summary>
        /// 保存公会本地数据，这只保存了当前登录角色的最新公会信息，以便客户没有执行刷新协会的操作前，显示已经升过级的建筑信息
        /// </summary>
        public void SaveLocalData()
        {
            // Stores the gang id plus whatever each building writes into the same object. The key
            // is the player's UID followed by SociatyData.MyGang, so each account keeps its own
            // entry and each save overwrites it.
            var jobj = new JObject();
            jobj.Add("id", InstanceID);
            for (int i = 0; i < m_buildings.Length; i++)
            {
                GangBuilding building = m_buildings[i];
                if (building != null)
                {
                    building.SaveLocalData(jobj);
                }
            }
            RecordManager.instance.settingCfg.SetString(PlayerManager.GetInstance().UID + ("SociatyData.MyGang"), JsonConvert.SerializeObject(jobj));
        }

        /// <summary>
        /// 恢复公会本地数据，仅恢复了当前登录的玩家与最新公会相同的数据
        /// </summary>
        private void ResumeLocalData()
        {
            // Each early return leaves the buildings as the GangDetail set them: no settings
            // store, nothing saved, JSON that parses to null, or data saved for a different gang
            // id.
            if (RecordManager.instance.settingCfg == null)
            {
                return;
            }
            string data = RecordManager.instance.settingCfg.GetString(PlayerManager.GetInstance().UID + ("SociatyData.MyGang"), string.Empty);
            if (String.IsNullOrEmpty(data))
            {
                return;
            }
            var jobj = (JObject) JsonConvert.DeserializeObject(data);
            if (jobj == null)
            {
                return;
            }
            if (jobj.Value<int>("id") != InstanceID)
            {
                return;
            }
            for (int i = 0; i < m_buildings.Length; i++)
            {
                var building = m_buildings[i];
                if (building != null)
                {
                    building.ResumeLocalData(jobj);
                }
            }
        }

        /// <summary>
        /// 执行建筑升级操作
        /// </summary>
        public void NotifyUpgrade(int type, long endTime)
        {
            // Example: with the dojo (type 2) upgrading, NotifyUpgrade(3, t) stops the dojo's
            // upgrade and starts the storage's with t, so upgradeBuilding then returns the
            // storage. The same type only restarts its own upgrade with the new time.
            GangBuilding oldBuilding = upgradeBuilding;
            if (oldBuilding != null && oldBuilding.type != type)
            {
                oldBuilding.ResetUpgrade(false, 0);
            }
            GangBuilding newBuilding = GetBuilding(type);
            m_upgradeType = type;
            if (newBuilding != null)
            {
                newBuilding.ResetUpgrade(true, endTime);
            }
        }

        /// <summary>
        /// 从刷新数据中读取公会数据
        /// </summary>
        public void Update(GangDetail info, bool mine = false)
        {
            // With mine set, details for another gang id are ignored; without it, any detail is
            // applied to this object. No events fire, and m_id and the member cap stay as they
            // were.
            if (mine)
            {
                if (info.id != InstanceID)
                {
                    return;
                }
            }
            m_name = info.name;
            hall.SetLevel(info.hall_lv);
            storage.SetLevel(info.storage_lv);
            dojo.SetLevel(info.dojo_lv);
            m_limitLevel = info.limit_lv;
            m_memberCount = info.memberCount;
            m_ownerName = info.ower;
            m_declaration = info.dec;
            m_rank = info.rank;
            m_battleRank = info.battle_rank;
            m_force = info.force;
            m_wealth = info.wealth;
            m_darkFire = info.darkFire;
            m_autoJoin = info.autoJoin;
            // upgradeBuilding is read before m_upgradeType is replaced, so the previously
            // upgrading building is stopped when cur_build names another type, including 0.
            GangBuilding oldbuilding = upgradeBuilding;
            if (oldbuilding != null && oldbuilding.type != info.cur_build)
            {
                oldbuilding.ResetUpgrade(false, 0);
            }
            // A positive cur_build indexes the array directly, so it must be 1 to 3; 0 only clears
            // m_upgradeType below.
            if (info.cur_build > 0)
            {
                m_buildings[info.cur_build - 1].ResetUpgrade(true, info.upd_time);
            }
            m_upgradeType = info.cur_build;
        }

        /// <summary>
        /// 获取指定的建筑信息
        /// </summary>
        public GangBuilding GetBuilding(int type)
        {
            // Types outside 1 to m_buildings.Length give null: type 3 returns the storage, while 0
            // or 4 return null.
            if (type < 1 || type > m_buildings.Length)
            {
                return null;
            }
            return m_buildings[type - 1];
        }

        public void JoinMemberAs(GangMember member, GangTitle newTitle)
        {
            // A null member or a title whose value is 0 is ignored, so no entry is made for a
            // member without a title.
            if (member != null && newTitle != 0)
            {
                if (m_members == null)
                {
                    m_members = new Dictionary<int, GangMember>();
                }
                // Keyed by member.instance, so a member with the same instance replaces the
                // earlier entry; the gang and title are set after it is stored.
                m_members[member.instance] = member;
                member.SetGang(this);
                member.ResetTilte(newTitle);
                if (newTitle == GangTitle.PRESIDENT)
                {
                    m_president = member;
                }
            }
        }

        public GangMember FindMember(int uid)
        {
            // Searches the loaded members from the end and returns null when uid is not among
            // them.
            for (int i = members.Length - 1; i >= 0; i--)
            {
                GangMember member = members[i];
                if (member.instance == uid)
                {
                    return member;
                }
            }
            return null;
        }

        /// <summary>
        /// 批准申请结果
        /// </summary>
        public void DealApplicant(GangMember man, int pid, bool accept)
        {
            // Ignored for a non-positive pid or no manager, and without accept_member permission.
            // The applicant stays listed until DealApplicantResult receives the outcome.
            if (pid <= 0 || man == null)
            {
                return;
            }
            if (!man.HasPermission(GangCMDID.accept_member)) //权限
            {
                return;
            }
            var cmd = new GangCMD();
            cmd.type = (int) GangCMDType.accept_member;
            // The parameter is JSON carrying the pid and the accept flag under the keys pid and
            // accept.
            cmd.param = Strings.KV2Json(false, "pid", pid, "accept", accept);
            SociatyManager.instance.SendCmd(cmd);
        }

        /// <summary>
        /// 设置入帮模式，等级限制要求.
        /// 0，手动
        /// 1,自动
        /// </summary>
        public bool ApplySetJoinFilter(GangMember tar, int autoJoin, int lv)
        {
            // Returns false when both values already match. Otherwise only the changed keys are
            // sent: with join type 0 and level 20, calling with (1, 20) sends only join_type 1.
            if (autoJoin == m_limitLevel && lv == m_autoJoin)
            {
                return false;
            }
            if (!tar.HasPermission(GangCMDID.message_manage))
            {
                return false;
            }
            var jobj = new JObject();
            if (autoJoin != m_limitLevel)
            {
                jobj.Add(((int) GangAttEnum.join_type).ToString(), autoJoin);
            }
            if (lv != m_autoJoin)
            {
                jobj.Add(((int) GangAttEnum.join_lv).ToString(), lv);
            }
            var cmd = new GangCMD();
            cmd.type = (int) GangCMDType.att_set;
            cmd.param = jobj.ToString();
            SociatyManager.instance.SendCmd(cmd);
            return true;
        }

        public void RemoveApplicant(int pid)
        {
            // Removes only the last entry with that id and fires no event, unlike
            // DealApplicantResult.
            for (int i = m_applicants.Count - 1; i >= 0; i--)
            {
                MemberInfo info = m_applicants[i];
                if (info.id == pid)
                {
                    m_applicants.RemoveAt(i);
                    break;
                }
            }
        }

        public void DealApplicantResult(int pid, bool result)
        {
            // Removes the last entry with that pid and fires deal_applicant with it and the
            // result; an unknown pid does nothing.
            MemberInfo info = null;
            for (int i = m_applicants.Count - 1; i >= 0; i--)
            {
                MemberInfo temp = m_applicants[i];
                if (temp.id == pid)
                {
                    info = temp;
                    m_applicants.RemoveAt(i);
                    break;
                }
            }
            if (info != null)
            {
                SociatyManager.instance.NotifyEvent(GangEvent.deal_applicant, null, info, result);
            }
        }

        public void QuitGang(GangMember tar)
        {
            // Only the local player's own member may request a quit, and only with quit_gang
            // permission. The member stays in the dictionary until QuitGangResult runs.
            if (tar == null || !tar.isSelf)
            {
                return;
            }
            if (!tar.HasPermission(GangCMDID.quit_gang))
            {
                return;
            }
            var cmd = new GangCMD();
            cmd.type = (int) GangCMDType.member_quit;
            SociatyManager.instance.SendCmd(cmd);
        }

        public void QuitGangResult(int pid)
        {
            GangMember member;
            // An unknown pid is ignored. A known member is removed, its title is reset to NONE,
            // then quit_member fires, followed by the self-quit handling when the member is the
            // local player.
            if (m_members != null && m_members.TryGetValue(pid, out member))
            {
                this.m_members.Remove(pid);
                member.ResetTilte(GangTitle.NONE);
                SociatyManager.instance.NotifyEvent(GangEvent.quit_member, null, member);
                if (member.isSelf && SociatyManager.instance != null)
                {
                    SociatyManager.instance.OnSelfQuitGang(member);
                }
            }
        }

        /// <summary>
        /// 主动拉取社团成员
        /// </summary>
        public void GetMembers()
        {
            // The refresh time is recorded before the request, so LastRefreshTime marks when
            // members were last asked for, not when they arrived.
            LastRefreshTime = Time.realtimeSinceStartup;
            CSGetGangMembers msg = PacketDistributed.CreatePacket(MessageID.CSGetGangMembers) as CSGetGangMembers;
            SociatyManager.instance.SendMessage(msg, true);
        }

        /// <summary>
        /// 主动拉取申请
        /// </summary>
        /// <param name="tar"></param>
        /// <param name="left">是否每次都刷新最新数据：目前仅社团成员有申请权限</param>
        public void GetApplicants(GangMember tar, bool left)
        {
            // Without accept_member the request is skipped, and the list stays as it was.
            if (!tar.HasPermission(GangCMDID.accept_member))
            {
                return;
            }
            if (left && m_applicants != null)
            {
                m_applicants.Clear();
            }
            CSGetApplications msg = PacketDistributed.CreatePacket(MessageID.CSGetApplications) as CSGetApplications;
            // With left set, the list is cleared and apply_time 0 is sent; otherwise the stamp
            // from the last UpdateApplications is sent.
            msg.apply_time = left ? 0 : m_applyTime;
            SociatyManager.instance.SendMessage(msg, false);
        }

        public PainkillManager painkillManager
        {
            get { return m_painkillManager; }
            private set { m_painkillManager = value; }
        }
    }
}
