/*
 * Holds one gang member as the client sees it. It is kept current from two sources: whole
 * MemberInfo packets through Update(MemberInfo), and single attribute changes through
 * Update(AttStruct), and either may raise SociatyManager events. For the local player
 * (m_my_member), the id, name, level, force, online state and gang are read live from
 * PlayerManager and SociatyManager rather than from the stored fields, and only that member owns a
 * four-slot skill array. The title sets a permission bit mask. Donate and UpgradeSkill check that
 * mask or the gang, plus the player's resources, before sending a request packet; the other
 * actions hand the call to the member's gang or its buildings.
 */
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using ElviTix;
using Wnm;
using UnityEngine;

namespace ElviTix.Sociaty {
    /// <summary>
    /// 帮派成员数据
    /// </summary>
    public class GangMember {

        /// <summary>
        /// Each read raises the stored donation conversion to at least m_lvMight and keeps the
        /// raised value, so reading changes the field. Example: stored 40 with m_lvMight 55 stores
        /// and returns 55. A lower value written through the setter is raised again on the next
        /// read.
        /// </summary>
        public int contribution {
            get {
                m_donation_conversion = Mathf.Max( m_donation_conversion, m_lvMight );
                return m_donation_conversion;
            }
            set { m_donation_conversion = value; }
        }
        MyInt m_contribution = 1;
        /// <summary>
        /// Bit mask of allowed GangCMDID commands, with bit n for command n. ResetTilte replaces it
        /// with the title's base set, which drops any bits added by GrantPermissions or
        /// AddPermission.
        /// </summary>
        uint permissions;
        GangTitle title;
        int m_playerID;
        int m_feats;
        int m_lvMight;
        /// <summary>
        /// Written from the packet's gang id in Update(MemberInfo); gang_id itself reads m_gang_id,
        /// which only the player_gang_id attribute and ResetTilte change.
        /// </summary>
        int m_last_gang_id;
        JDateTime m_last_save_time;
        int m_gboss_reward_kill_count;
        bool m_real_member;
        string m_name;
        int m_gang_id;
        /// <summary>
        /// Gang of a member other than the local player, set by SetGang and cleared by
        /// ResetTilte(NONE). The local player's gang is always taken from SociatyManager instead.
        /// </summary>
        SociatyGang m_joined_gang;
        bool m_my_member;
        /// <summary>
        /// Only the local player's member gets this array; for any other member it stays null, so
        /// SkillAt, SkillCount, the skill checks and the player_gang_skill update are for the local
        /// member only.
        /// </summary>
        GangSkill[] m_skills;
        /// <summary>
        /// Set once an upgrade request is sent, and cleared by EndUpgrade or by the next
        /// player_gang_skill update. While it is set, UpgradeSkill refuses new requests and raised
        /// skill levels fire skill_upgraded.
        /// </summary>
        bool dealing_with_skill;
        int m_donation_conversion;
        int m_level;
        int m_force;
        bool m_online;
        JDateTime m_last_logout_time;

        /// <summary>
        /// Used only by InstanceMyself, which fills in the fields it needs itself.
        /// </summary>
        GangMember() {
        }

        public GangMember( int playerID, string name ) {
            m_playerID = playerID;
            // Decided once here; is_mine and every property that switches to PlayerManager data
            // depend on it.
            m_my_member = m_playerID == PlayerManager.GetInstance().player_ID;
            m_name = m_my_member ? PlayerManager.GetInstance().player_name : name;
            if( m_my_member ) {
                // Four slots at level 0, so the first skill update has a base to compare against.
                m_skills = new GangSkill[4];
                for( int i = 0; i < m_skills.Length; i++ ) {
                    ref GangSkill skill = ref m_skills[i];
                    skill = new GangSkill( i, 0 );
                }
            }
        }

        public GangMember( MemberInfo info ) {
            m_playerID = info.playerID;
            m_my_member = m_playerID == PlayerManager.GetInstance().player_ID;
            if( m_my_member ) {
                m_skills = new GangSkill[4];
                for( int i = 0; i < m_skills.Length; i++ ) {
                    ref GangSkill skill = ref m_skills[i];
                    skill = new GangSkill( i, 0 );
                }
            }
            // No id check is made, and not_dispatch_event is true, so building a member never
            // raises member_status.
            Update( info, false, true );
        }

        public void EndUpgrade() {
            dealing_with_skill = false;
        }

        public int player_id {
            get { return is_mine ? PlayerManager.GetInstance().player_ID : m_playerID; }
        }
        public string name {
            get { return is_mine ? PlayerManager.GetInstance().player_name : m_name; }
        }

        public GangTitle m_title { get { return title; } }
        public GangTitle jobTitle { get { return title; } }
        public int pid { get { return player_id; } }
        public SociatyGang gang { get { return m_gang; } }

        // The member under the names callers use.
        public int instance { get { return player_id; } }
        public int roleId { get { return player_id; } }
        public int memberId { get { return player_id; } }
        public int memberID { get { return player_id; } }
        public int mID { get { return player_id; } }
        public int iPlayerID { get { return player_id; } }
        public int playerId { get { return player_id; } }
        public int userID { get { return player_id; } }
        public int guid { get { return player_id; } }
        public int id { get { return player_id; } }
        public int mPlayerId { get { return player_id; } }
        public int m_roleId { get { return player_id; } }
        public string playerName { get { return name; } }
        public string memberName { get { return name; } }
        public string sName { get { return name; } }
        public string Name { get { return name; } }
        public string GangName { get { return name; } }
        public bool isSelf { get { return is_mine; } }
        public bool isMe { get { return is_mine; } }
        public bool IsMe { get { return is_mine; } }
        public bool isMySelf { get { return is_mine; } }
        public bool isMyself { get { return is_mine; } }
        public bool m_isPlayer { get { return is_mine; } }
        public int mLevel { get { return level; } }
        public int memberLevel { get { return level; } }
        public int iLevel { get { return level; } }
        public int curLV { get { return level; } }
        public int score { get { return level; } }
        public int memberPower { get { return force; } }
        public bool isOnline { get { return online; } }
        public bool isOnLine { get { return online; } }
        public bool bIsOnline { get { return online; } }
        public JDateTime lastLogoutTime { get { return m_last_logout_time; } }
        public SociatyGang myGang { get { return m_gang; } }
        public SociatyGang sociatyInfo { get { return m_gang; } }
        public string gangName { get { return m_gang != null ? m_gang.Name : string.Empty; } }
        public int gid { get { return gang_id; } }
        public int GangId { get { return gang_id; } }
        public int gangId { get { return gang_id; } }
        public int gangID { get { return gang_id; } }
        public int mGangID { get { return gang_id; } }
        public int gangid { get { return gang_id; } }
        public int unionId { get { return gang_id; } }
        public int mHostSocietyId { get { return gang_id; } }
        public int m_uID { get { return gang_id; } }
        public GangTitle gangtitle { get { return title; } }
        public int position { get { return (int)title; } }
        public bool isPresident { get { return title == GangTitle.PRESIDENT; } }
        public bool bIsLeader { get { return title == GangTitle.PRESIDENT; } }
        public bool mIsGangLeader { get { return title == GangTitle.PRESIDENT; } }
        public int gang_feats { get { return total_might; } }
        public int remainFeats { get { return total_might; } }
        public int playerFeats { get { return total_might; } }
        public int gangfeat { get { return total_might; } }
        public int GangFeats { get { return total_might; } }
        public int personalContribution { get { return might; } }
        public int playerContribution { get { return might; } }
        public int contributionDay { get { return might; } }
        public int gangsocre { get { return might; } }
        public int todayDonateTime { get { return machine_beast_repair_count; } }
        public int contributionToday { get { return machine_beast_repair_count; } }
        public int todayRemainDonateAmt { get { return machine_beast_repair_count; } }
        public bool canGetSalary { get { return can_receive_salary; } }
        public bool hasQuit { get { return title == GangTitle.NONE; } }
        public bool isExist { get { return title == GangTitle.NONE; } }
        public bool a_bequit { get { return is_kickout; } }
        public SociatyMachineBeast raise { get { return m_gang != null ? m_gang.machinebeast : null; } }
        public SociatyMachineBeast objGBoss { get { return m_gang != null ? m_gang.machinebeast : null; } set { if( m_gang != null ) m_gang.machinebeast = value; } }
        public GangMember grpMemberRoteInfo { get { return this; } }
        public GangMember mBase { get { return this; } }
        // The feats a member can spend in the guild shop.
        public int mContribute { get { return total_might; } }
        // The level of the member's gang; 0 without a gang.
        public int mMineLevel { get { return m_gang != null ? m_gang.hallLevel : 0; } }
        public SociatyMachineBeast god_beats { get { return raise; } }
        // Account 0 means the member has left the gang.
        public int account { get { return gang_id; } }
        /// <summary>
        /// The player's own row, which the coop box's and the ruins' invite lists leave out (they
        /// count every member but the player).
        /// </summary>
        public bool isCoopPartner { get { return is_mine; } }
        public int bMembership { get { return gang_id != 0 ? 1 : 0; } }
        public GangModify modifyType { get { return title == GangTitle.NONE ? GangModify.quit : GangModify.update; } }

        /// <summary>
        /// Level, force and online state come from the member packet; for the local player they
        /// come from PlayerManager.
        /// </summary>
        public int level { get { return is_mine ? (int)PlayerManager.GetInstance().PlayerLevel : m_level; } }
        public int force { get { return is_mine ? PlayerManager.GetInstance().forceValue : m_force; } }
        public int totalStrength { get { return m_force; } set { m_force = value; } }
        /// <summary>
        /// The local player always counts as online, so lastLogin is empty for them.
        /// </summary>
        public bool online { get { return is_mine || m_online; } }
        public int vipLevel { get { return PlayerManager.GetInstance().vip_level; } }
        public int diamond { get { return (int)PlayerManager.GetInstance().PlayerRealMoney; } }
        public string lastLogin {
            get {
                if( online )
                    return string.Empty;
                // Elapsed seconds since the last logout are formatted. Example: a logout 3600
                // seconds ago passes 3600 to FormatTime.
                return Strings.FormatTime( (int)( JDateTime.utcNow.utcDateTime - m_last_logout_time.utcDateTime ).TotalSeconds );
            }
        }
        public string strLastLoginTime { get { return lastLogin; } }

        public string title_name {
            get {

                return SociatyManager.NameOfTitle( m_title );
            }
        }

        /// <summary>
        /// The local player's gang follows SociatyManager.my_gang, so it changes when the manager
        /// loads or drops the gang; other members use the gang given through SetGang.
        /// </summary>
        public SociatyGang m_gang {
            get {
                if( is_mine ) {
                    return SociatyManager.instance.my_gang;
                }
                return m_joined_gang;
            }
        }

        public bool is_mine { get { return m_my_member; } }
        public int might { get { return m_lvMight; } set { m_lvMight = value; } }
        public int total_might { get { return m_feats; } set { m_feats = value; } }
        public int gboss_reward_kill_count { get { return m_gboss_reward_kill_count; } }
        public int total_contribution { get { return (int)( is_mine ? PlayerManager.GetInstance().acc_gang_contribution : m_contribution ); } }
        /// <summary>
        /// Always 0 for members other than the local player.
        /// </summary>
        public int total_might_contribution { get { return (int)( is_mine ? PlayerManager.GetInstance().gang_contribution : (MyInt)0 ); } }
        public int gang_id {
            get {
                SociatyGang myg = m_gang;
                // The gang's own id wins whenever a gang object is known; m_gang_id is used only
                // without one.
                return myg != null ? myg.gang_id : m_gang_id;
            }
        }
        // Zero while the player is in no guild.
        public int OpenDate { get { return gang_id; } }
        public int last_gang_id {
            get {
                return m_last_gang_id;
            }
            set {
                m_last_gang_id = value;
            }
        }
        /// <summary>
        /// Read from the task data provider on every access; machine_beast_repair_count subtracts
        /// it from the VIP allowance.
        /// </summary>
        public int machine_beast_id { get { return TaskDataProvider.instance.GetIntArrayData( "DS", 16 ); } }

        public int machine_beast_repair_count {

            get {

                VipBase table = MainToolkit.TheVipBase( PlayerManager.GetInstance().vip_level );
                // Allowance from the VIP row minus machine_beast_id, never below 0. Example:
                // allowance 5 with machine_beast_id 2 gives 3; with 7 it gives 0. A missing VIP
                // row gives 0.
                return table != null ? Mathf.Max( 0, table.gang_beast_recover_count - machine_beast_id ) : 0;
            }
        }

        public JDateTime last_save_time { get { return m_last_save_time; } }
        public bool is_kickout { get { return !is_mine ? m_real_member : UIStat.HasAnyFlags( (uint)UIStatsRedDot.isKick ); } }

        /// <summary>
        /// Scans VIP rows upward from the current row's pid + 1 and returns the first id whose
        /// gang_beast_recover_count is larger than the current one. It returns 0 when a missing row
        /// is reached first. Example: current count 2, row 4 count 2, row 5 count 3 gives 5.
        /// </summary>
        public int next_job {
            get {
                VipBase data = TableManager.GetInstance().GetData<VipBase>( PlayerManager.GetInstance().vip_level );
                if( data == null ) {
                    return 0;
                }
                int aid = data.pid + 1;
                while( true ) {

                    VipBase data2 = TableManager.GetInstance().GetData<VipBase>( aid );
                    if( data2 == null ) {
                        return 0;
                    }
                    if( data2.gang_beast_recover_count > data.gang_beast_recover_count ) {
                        return aid;
                    }
                    aid++;
                }
            }
        }

        public override string ToString() {

            return "GangMember" + Strings.KV2Json( false, "id", player_id, "name", name, "gangID", gang_id, "gang", m_gang != null ? m_gang.name : "-", "title", m_title );
        }

        /// <summary>
        /// Copies only the fields the packet flags as present. member_status fires when the name,
        /// gang id, total contribution, real-member flag or title changed, unless
        /// not_dispatch_event is set.
        /// </summary>
        public void Update( MemberInfo info, bool check_id = false, bool not_dispatch_event = false ) {

            // With check_id, a packet for another player is ignored; for the local member the id
            // compared is PlayerManager's.
            if( check_id && info.playerID != player_id )
                return;

            bool dispatch = false;

            if( info.hasPlayerName ) {

                // Each group ORs its own change into dispatch; level, force, online state, logout
                // time and donation conversion below are stored without raising the event.
                dispatch = dispatch || m_name != info.playerName;
                m_name = info.playerName;
            }

            if( info.hasGangId ) {

                dispatch = dispatch || ( m_last_gang_id != info.gangId );
                m_last_gang_id = info.gangId;
            }

            if( info.hasTotalGangContribution ) {

                dispatch = dispatch || m_contribution != info.totalGangContribution;
                m_contribution = info.totalGangContribution;
            }

            // Because != binds tighter than ^, this is m_real_member XOR (realMember != 0), true
            // only when the flag actually changes.
            if( info.hasRealMember && m_real_member ^ info.realMember != 0 ) {

                dispatch = dispatch || m_real_member ^ info.realMember != 0;
                m_real_member = info.realMember != 0;
            }

            if( info.hasGangTitle ) {

                GangTitle new_title = (GangTitle)info.gangTitle;
                dispatch = dispatch || new_title != title;
                // With a known gang and a real title, the gang records the member under that
                // title; otherwise ResetTilte applies it, and NONE also detaches the gang.
                if( m_gang != null && new_title != GangTitle.NONE ) {
                    m_gang.JoinMemberAs( this, new_title );
                }
                else {
                    ResetTilte( new_title );
                }
            }

            if( info.HasLv ) {
                m_level = info.Lv;
            }
            if( info.HasForce ) {
                m_force = info.Force;
            }
            if( info.HasOnlineState ) {
                m_online = info.OnlineState != 0;
            }
            if( info.HasLastLogoutTime ) {
                m_last_logout_time = new JDateTime( info.LastLogoutTime );
            }

            if( info.hasDonationConversion ) {
                m_donation_conversion = info.donationConversion;
            }

            // Set on every call, whether or not the packet carries donateTime.
            m_last_save_time = new JDateTime( info.donateTime );

            if( !not_dispatch_event && dispatch )
                SociatyManager.instance.NotifyEvent( GangEvent.member_status, null, this );
        }


        /// <summary>
        /// Reads the same raw fields that Update(AttStruct) writes, by the same keys; any other key
        /// gives 0.
        /// </summary>
        public int GetAttribute( PlayerAttType key ) {

            switch( key ) {

            case PlayerAttType.player_gang_id:

                return gang_id;

            case PlayerAttType.player_gang_title:

                return (int)m_title;

            case PlayerAttType.player_gang_contribution:

                return m_lvMight;

            case PlayerAttType.player_gang_feats:

                return m_feats;

            case PlayerAttType.player_gang_gbossReward:

                return m_gboss_reward_kill_count;

            default: return 0;
            }
        }

        /// <summary>
        /// Replaces the permission mask with the title's base set, so individually granted bits are
        /// lost. NONE also clears m_gang_id and the joined gang, which makes gang_id 0 for
        /// non-local members.
        /// </summary>
        public void ResetTilte( GangTitle title ) {

            this.title = title;
            permissions = SociatyManager.instance.BasePermissions( this.title );

            if( this.title == GangTitle.NONE ) {

                m_gang_id = 0;
                m_joined_gang = null;
            }
        }

        /// <summary>
        /// 返回增加的贡献值
        /// </summary>
        public int Update( AttStruct attribute ) {

            // Always true, so any changed skill slot makes dispatch3 true.
            bool trigger_event = true;
            PlayerAttType key = (PlayerAttType)attribute.id;

            switch( key ) {

            // A gang id of 0 means the member left, so the title is reset to NONE, which clears
            // the permissions and gang link too.
            case PlayerAttType.player_gang_id:
                m_gang_id = attribute.value1;
                if( m_gang_id == 0 ) {
                    ResetTilte( GangTitle.NONE );
                }
                return 0;

            case PlayerAttType.player_gang_title:

                GangTitle title = (GangTitle)attribute.value1;
                // The local player's title is handed to SociatyManager rather than stored here
                // directly.
                if( is_mine ) {
                    SociatyManager.instance.SetMyTitle( title );
                }
                else {

                    // Only a changed, real title goes through the gang; an unchanged title or NONE
                    // is applied by ResetTilte.
                    if( m_gang != null && title != m_title && title != GangTitle.NONE ) {
                        m_gang.JoinMemberAs( this, title );
                    }
                    else {
                        ResetTilte( title );
                    }
                }
                return 0;

            case PlayerAttType.player_gang_contribution:

                // Returns the gain against the stored value. Example: stored 120 and new value 150
                // returns 30, and a drop returns a negative number. The event fires only for the
                // local member and only on a change.
                int added = attribute.value1 - m_lvMight;
                bool dispatch2 = added != 0 && m_my_member;
                m_lvMight = attribute.value1;
                if( dispatch2 ) {
                    SociatyManager.instance.NotifyEvent( GangEvent.update_att, null, key );
                }
                return added;

            case PlayerAttType.player_gang_feats:

                added = attribute.value1 - m_feats;
                bool dispatch = added != 0 && m_my_member;
                m_feats = attribute.value1;
                if( dispatch ) {
                    SociatyManager.instance.NotifyEvent( GangEvent.update_att, null, key );
                }
                return added;

            case PlayerAttType.player_gang_skill:

                bool dispatch3 = false;
                // extra_datas is parsed into one level per slot; extra entries beyond the four
                // slots are ignored, and a failed parse changes nothing.
                if( Strings.ParseArray( attribute.extra_datas, out var ls ) ) {

                    int pkg_cnt = Mathf.Min( ls.Length, m_skills.Length );
                    for( int i = 0; i < pkg_cnt; i++ ) {
                        // Only a slot whose level differs is rebuilt. Example: slot 1 at level 3
                        // with a parsed 4 gives updated 1, so the slot becomes GangSkill(1, 4).
                        int updated = ls[i] - m_skills[i].level;
                        if( updated != 0 ) {
                            ref GangSkill skill = ref m_skills[i];
                            skill = new GangSkill( i, ls[i] );
                            if( updated > 0 ) {
                                // skill_upgraded is queued only for a rise that arrives while this
                                // client's own upgrade request is pending.
                                if( dealing_with_skill ) {
                                    SociatyManager.instance.NotifyCacheEvent( GangEvent.skill_upgraded, null, m_skills[i] );
                                }
                            }
                            dispatch3 |= trigger_event;
                        }
                    }
                }
                if( dispatch3 ) {
                    SociatyManager.instance.NotifyEvent( GangEvent.update_att, null, key );
                    // The heroes' attributes and force count the learned skills
                    // (ActorData.UpdateSkillAttribute): the cached force is computed again.
                    foreach( ActorData hero in HeroManager.GetInstance().m_Heros.Values )
                        hero.ResetForce();
                }
                // Cleared even when nothing changed, so the answer to a pending upgrade always
                // ends the wait.
                dealing_with_skill = false;
                return 0;

            // Grave boss states are forwarded to GraveManager, with slot numbers 1 to 3, and
            // return 0 through the final return.
            case PlayerAttType.player_grave_boss1:
                GraveManager.instance.UpdateMyState( 1, attribute.value1 );
                break;
            case PlayerAttType.player_grave_boss2:
                GraveManager.instance.UpdateMyState( 2, attribute.value1 );
                break;
            case PlayerAttType.player_grave_boss3:
                GraveManager.instance.UpdateMyState( 3, attribute.value1 );
                break;

            case PlayerAttType.player_gang_gbossReward:

                added = attribute.value1 - m_gboss_reward_kill_count;
                dispatch = added != 0 && m_my_member;
                m_gboss_reward_kill_count = attribute.value1;
                if( dispatch ) {
                    SociatyManager.instance.NotifyEvent( GangEvent.update_att, null, key );
                }
                return added;
            }
            return 0;
        }

        /// <summary>
        /// Builds the local member without a packet; id and name are not stored because is_mine
        /// makes them come from PlayerManager.
        /// </summary>
        public static GangMember InstanceMyself() {

            GangMember member = new GangMember();
            member.m_my_member = true;

            member.m_skills = new GangSkill[4];
            for( int i = 0; i < member.m_skills.Length; i++ ) {

                ref GangSkill skill = ref member.m_skills[i];
                skill = new GangSkill( i, 0 );
            }
            return member;
        }

        #region skills
        /// <summary>
        /// No bounds check here; CanUpgradeSkill and UpgradeSkill check the index before calling.
        /// </summary>
        public GangSkill SkillAt( int i ) {

            return m_skills[i];
        }

        public int SkillCount() {

            return m_skills.Length;
        }
        #endregion

        #region actions
        public bool HasPermission( GangCMDID id ) {

            // All bits of the mask must be set. Example: id 3 gives mask 8, and the test passes
            // only when bit 3 is on.
            uint mask = 1u << (int)id;
            return ( permissions & mask ) == mask;
        }

        /// <summary>
        /// target is a whole bit mask, so several commands can be switched on or off in one call.
        /// </summary>
        public void GrantPermissions( uint target, bool on ) {

            if( on ) {
                permissions |= target;
            }
            else {
                permissions &= ~target;
            }
        }

        public void AddPermission( GangCMDID id ) {

            permissions |= ( 1u << (int)id );
        }

        public void RemovePermission( GangCMDID id ) {

            permissions &= ~( 1u << (int)id );
        }

        public void SetGang( SociatyGang gang ) {

            m_joined_gang = gang;
        }

        public void DealApplicant( int pid, bool accepting ) {

            if( m_gang == null )
                return;
            m_gang.DealApplicant( this, pid, accepting );
        }

        public void QuitGang() {

            if( m_gang == null )
                return;
            m_gang.QuitGang( this );
        }

        public bool UpgradeBuilding( int type ) {

            SociatyGang myg = m_gang;
            if( myg == null )
                return false;

            GangBuilding building = myg.GetBuilding( type );
            if( building == null )
                return false;

            return building.Upgrade( this );
        }

        /// <summary>
        /// False without a gang; otherwise the gang warehouse decides.
        /// </summary>
        public bool can_receive_salary {
            get {
                SociatyGang myg = m_gang;
                return myg != null && myg.gang_warehouse.CanGetSalary( this );
            }
        }

        public void GetSalary() {

            if( m_gang == null )
                return;
            GangStorage gs = m_gang.gang_warehouse;
            if( gs == null )
                return;

            gs.GetSalary( this );
        }

        public bool SpeedupUpgrade() {

            SociatyGang myg = m_gang;
            // Speed-ups go through the gang's tech_menu building; without a gang or that building
            // the result is false.
            GangBuilding gb = myg != null ? myg.tech_menu : null;
            return gb != null && gb.SpeedupUpgrade( this );
        }

        public bool ApplySetJoinFilter( int min_lv, int min_tfp ) {

            return m_gang != null && m_gang.ApplySetJoinFilter( this, min_lv, min_tfp );
        }

        public bool ApplyDeclaration( string description ) {

            return m_gang != null && m_gang.ApplyDeclaration( this, description );
        }

        public void GetApplicants( bool willget ) {
            if( m_gang != null ) {
                m_gang.GetApplicants( this, willget );
            }
        }

        /// <summary>
        /// Checks in order: gang, donate permission, at least one repair left, enough gold for the
        /// cost, and enough gang contribution. Only then is the CSDonation request sent.
        /// </summary>
        public bool Donate( Donation target ) {

            SociatyGang myg = m_gang;
            if( myg == null )
                return false;

            if( !HasPermission( GangCMDID.donate ) )
                return false;

            if( machine_beast_repair_count < 1 )
                return false;

            if( (int)PlayerManager.GetInstance().gold < target.cost )
                return false;

            if( (int)PlayerManager.GetInstance().gang_contribution < target.contribution )
                return false;


            // True means only that the request was sent; local values change later through the
            // server's attribute updates.
            CSDonation donate = PacketDistributed.CreatePacket( MessageID.CSDonation ) as CSDonation;
            donate.type = target.td_key;
            SociatyManager.instance.SendMessage( donate, false );


            return true;
        }

        public void ResumeLocalData( JObject jo ) {
        }

        public void SaveLocalData( JObject ja ) {
        }

        /// <summary>
        /// Performs the same checks as UpgradeSkill but sends nothing, and ignores a pending
        /// upgrade.
        /// </summary>
        public bool CanUpgradeSkill( int id ) {

            if( m_gang == null || id < 0 || id >= m_skills.Length )
                return false;

            // The requirements come from the next level's row. Example: slot 1 at level 3 checks
            // GangSkill(1, 4), whose row key is 204.
            GangSkill sk = SkillAt( id ).next_level;
            if( !sk.next_level_exist )
                return false;
            if( m_gang.building_menu.level < sk.min_lv_required )
                return false;
            if( sk.mineral > (int)PlayerManager.GetInstance().gold )
                return false;
            // The exp cost is compared with the member's own contribution (m_lvMight), not with
            // total feats.
            if( sk.exp_required > m_lvMight )
                return false;
            return true;
        }

        /// <summary>
        /// 这里会发送1个升级请求，然后等待服务器所有内容返回后再修改本地数据
        /// </summary>
        public bool UpgradeSkill( int id ) {

            // Unlike CanUpgradeSkill, this refuses while an earlier upgrade request is still
            // pending.
            if( m_gang == null || id < 0 || id >= m_skills.Length || dealing_with_skill )
                return false;

            GangSkill sk = SkillAt( id ).next_level;
            if( !sk.next_level_exist )
                return false;
            if( m_gang.building_menu.level < sk.min_lv_required )
                return false;
            if( sk.mineral > (int)PlayerManager.GetInstance().gold )
                return false;
            if( sk.exp_required > m_lvMight )
                return false;

            CSLevelupSkill upgrade = PacketDistributed.CreatePacket( MessageID.CSLevelupSkill ) as CSLevelupSkill;
            upgrade.skillId = id;
            SociatyManager.instance.SendMessage( upgrade, false );
            // Set only after the packet is sent; local levels stay unchanged until the
            // player_gang_skill update arrives.
            dealing_with_skill = true;

            return true;
        }
        #endregion
    }
}
