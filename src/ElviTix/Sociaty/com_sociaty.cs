/*
 * Holds the client-side state of a guild's machine beast and its boss fight, filled from
 * chat-server messages. InitMachineBeast loads the table row for the beast's level, its buffs and
 * its lists, then requests the raise records and boss info. UpdMachineBeast refreshes the same
 * fields and raises a DataChanged event chosen by what changed. The boss-fight handlers share the
 * playerAttacks dictionary, keyed by player id, and the boss object; ResetInfo clears both when a
 * fight ends. SocNews formats one guild news line, Donation reads a donation tier from numbered
 * constants, and SociatyRedirection syncs guild attributes before opening the guild or join
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElviTix.Sociaty{

		/// <summary>
		/// 与机械神兽相关的数据类。
		/// </summary>
		public class SociatyMachineBeast{
		
		/// <summary>
		/// This and the other table-backed getters read beastTable directly, which stays null until
		/// InitMachineBeast or the BeastTable setter assigns it, so reading them earlier throws a
		/// NullReferenceException.
		/// </summary>
		public string IconName{
			get{
				return beastTable.mAnimalIcon;
			}

		}

		public string Name{
			get{
				return Strings.LookUpDictionary( beastTable.NameId );
			}

		}

		public int Level{
			get{
				// The level is the row's DropID, and DropID also works as the row key:
				// GetNextBuffDetail looks up the following levels at DropID+1, DropID+2 and so on.
				return beastTable.DropID;
			}

		}

		private int currentLayer = 0;//当前挑战的层数

		public int CurrentLayer{
			get{
				return currentLayer;
			}

			set{
				currentLayer = value;
			}

		}

		public int UpgradeExp{
			get{
				return beastTable.SocLvUpCost;
			}

		}

		/// <summary>
		/// Set from the row's CapcityPools entry at the server's DonationIndex; CapcityProbably at
		/// the same index gives dropWeight.
		/// </summary>
		private int dropPackId = 0;//当前层掉落包

		private int dropWeight = 0;//掉落权重

		public int LayerCount{
			get{
				return beastTable.LayerCount;
			}

		}

		public int RewardLevel{
			get{
				return beastTable.RewardLevel;
			}

		}

		private List<ElviTix.TableUtility.HeroModel> heroModels = new List<ElviTix.TableUtility.HeroModel>();

		public List<ElviTix.TableUtility.HeroModel> HeroModels{
			get{
				return heroModels;
			}

		}

		/// <summary>
		/// 当前的buff列表。
		/// </summary>
		private List<ElviTix.TableUtility.TableBuff> buffs = new List<ElviTix.TableUtility.TableBuff>();

		public List<ElviTix.TableUtility.TableBuff> Buffs{
			get{
				return buffs;
			}

		}

		public int DropPackId{
			get{
				return dropPackId;
			}

		}

		public int DropWeight{
			get{
				return dropWeight;
			}

		}

		public int DonateCoin{
			get{
				return donateCoin;
			}

		}

		/// <summary>
		/// Replaced only when the server sends a non-empty string; an empty string keeps the
		/// previous list.
		/// </summary>
		private List<int> unlockBuffs = new List<int>();//即将解锁的buff列表。

		public List<int> UnlockBuffs{
			get{
				return unlockBuffs;
			}

		}

		/// <summary>
		/// Emptied on every full init, every update and every ResetInfo, then refilled from the
		/// server string when it is present.
		/// </summary>
		private List<int> progressRewards = new List<int>();//进度奖励列表。

		public List<int> ProgressRewards{
			get{
				return progressRewards;
			}

		}

		private int donateCoin = 0;//捐献币数量

		public long BossTime{
			get{
				return bossTime;
			}

			set{
				bossTime = value;
			}

		}

		/// <summary>
		/// Milliseconds, as BossLocalTime converts it; zero means no boss is open, which
		/// UpdMachineBeast uses to tell opening from closing.
		/// </summary>
		private long bossTime = 0;

		public long DailyResetTime{
			get{
				return dailyResetTime;
			}

			set{
				dailyResetTime = value;
			}

		}

		private long dailyResetTime = 0;//当日奖励重置时间

		public long KillLevel{
			get{
				return killLevel;
			}

		}

		private long killLevel = 0;//击杀的等级

		/// <summary>
		/// True from the moment HandleEnterGBoss or a START boss state creates the boss until
		/// ResetInfo clears it.
		/// </summary>
		public bool HasBoss{
			get{
				return boss!=null;
			}

		}

		public WorldBoss Boss{
			get{
				return boss;
			}

			set{
				boss = value;
			}

		}

		private int experience;

		public int Experience{
			get{
				return experience;
			}

			set{
				experience = value;
			}

		}

		public bool ShowRaiseTip{
			get{
				return showRaiseTip;
			}
			set{
				showRaiseTip = value;
				// The setter also pushes the flag to the tip manager under this key, so the shown
				// tip follows it; writing showRaiseTip directly skips that step.
				TipView.TipManager.SetTip("Sociaty.Animal",value);
			}			
		}

		public TableUtility.SocMachineBeast BeastTable{
			get{
				return beastTable;
			}
			set{
				beastTable = value;
			}
		}

		public com.elvitix.mo.message.GBossState BossState{
			get{
				return bossState;
			}

		}

		public List<com.elvitix.mo.message.RaiseRecordInfo> RaiseRecords{
			get{
				return raiseRecords;
			}

		}

		public List<TaskReward> Rewards{
			get{
				return rewards;
			}
			set{
				rewards = value;
			}
		}

		public Dictionary<int,PlayerAttackInfo> PlayerAttacks{
			get{
				return playerAttacks;
			}

		}

		public List<PlayerAttackInfo> AttackedPlayers{
			get{
				return attackedPlayers;
			}

		}

		public DateTime BossLocalTime{
			get{
				DateTime time = JDateTime.MillisecondsToLocalTime(bossTime);
				return time;
			}
			
		}

		public DateTime DailyResetLocalTime{
			get{
			 	DateTime time = JDateTime.MillisecondsToLocalTime(dailyResetTime);
				return time;
			}
			
		}

		public string[] DropPackIconAndBox{
			get{
				string[] strs = new string[2];
				// Looks up the item for the current dropPackId; slot 0 of the result is the item's
				// icon and slot 1 is its box sprite from the formatter.
				TableUtility.ItemBase itembase = TableUtility.TableManager.GetInstance().GetData<TableUtility.ItemBase>(dropPackId);
				strs[0] = itembase.icon;
				strs[1] = Formatter.ReflectItemBaseBoxSpr(itembase);
				return strs;
			}
			
		}

		public int RaiseLimit{
			get{
				return beastTable.CapacityLimit;
			}

		}



		// The beast's values under the names callers use.
		public OnDataChange DataChange { get { return DataChanged; } set { DataChanged = value; } }
		/// <summary>
		/// Each of these delegate properties reads and writes the single DataChanged field, so
		/// assigning one with = replaces any handler attached through another, and notify calls
		/// whatever was set last.
		/// </summary>
		public OnDataChange DataChangeEvent { get { return DataChanged; } set { DataChanged = value; } }
		public OnDataChange OnDataChangeComplete { get { return DataChanged; } set { DataChanged = value; } }
		public OnDataChange dataChange { get { return DataChanged; } set { DataChanged = value; } }
		public OnDataChange onDataChange { get { return DataChanged; } set { DataChanged = value; } }
		public OnDataChange on_data_change { get { return DataChanged; } set { DataChanged = value; } }
		public OnDataChange update_cb { get { return DataChanged; } set { DataChanged = value; } }
		public WorldBoss worldBoss { get { return boss; } set { boss = value; } }
		/// <summary>The guild's boss as the boss info answer tells it (SCGetGBoss): its level, the highest the
		/// guild may choose, whether or not it is being fought.</summary>
		public WorldBoss worldBossInfo { get { return bossInfo; } }
		private WorldBoss bossInfo = new WorldBoss();
		public WorldBoss mSociatyBoss { get { return boss; } }
		public WorldBoss m_info { get { return boss; } }
		public TableUtility.SocMachineBeast mBeastData { get { return beastTable; } set { beastTable = value; } }
		public TableUtility.SocMachineBeast table { get { return beastTable; } }
		public TableUtility.SocMachineBeast beast_data { get { return beastTable; } }
		public int mBeastLv { get { return Level; } }
		public int mBodyIndex { get { return beastTable.mBodyIndex; } }
		public int mColorIndex { get { return beastTable.mColorIndex; } }
		public int inviteLv { get { return currentLayer; } }
		public int size { get { return mBodyIndex; } }
		public int god_type { get { return mColorIndex; } }
		/// <summary>
		/// The ids of the players signed up for the guild boss.
		/// </summary>
		public List<int> gboss_ids = new List<int>();
		public int level { get { return Level; } }
		public int lv { get { return Level; } }
		public string mBossName { get { return Name; } }
		public int mCurExperience { get { return experience; } set { experience = value; } }
		public int mMaxExperience { get { return UpgradeExp; } }
		public int mDarkFireMaxCount { get { return RaiseLimit; } }
		public Dictionary<int,PlayerAttackInfo> m_PlayersAttackInfo { get { return playerAttacks; } }
		public Dictionary<int,PlayerAttackInfo> m_player_damages { get { return playerAttacks; } }
		public List<PlayerAttackInfo> m_danger_player { get { return attackedPlayers; } }
		public WorldBoss m_boss_info { get { return boss; } }
		// The boss the gang applied to fight, and its state.
		public SociatyMachineBeast apply_data { get { return this; } }
		public WorldBoss boss_info { get { return boss; } }
		public List<com.elvitix.mo.message.RaiseRecordInfo> m_record_log_list { get { return raiseRecords; } }
		/// <summary>
		/// The ids of the players who raised the beast, from the raise records.
		/// </summary>
		public List<int> mRewardRecord{
			// Builds a new list on every read, in record order; a player who appears in several
			// records is listed once per record.
			get{
				List<int> ids = new List<int>();
				foreach( var record in raiseRecords ){
					ids.Add( record.Pid );
				}
				return ids;
			}
		}
		public List<TaskReward> chatRewardList { get { return rewards; } }
		public List<TaskReward> cur_beast_raise_reward_list { get { return rewards; } set { rewards = value; } }
		public bool mHasCanDonate { get { return showRaiseTip; } }
		/// <summary>
		/// Writing goes through ShowRaiseTip so the tip manager is updated as well, while
		/// mHasCanDonate only reads the field.
		/// </summary>
		public bool need_raise_again { get { return showRaiseTip; } set { ShowRaiseTip = value; } }
		public string[] donateItemIcon { get { return DropPackIconAndBox; } }
		public int mDonateItemID { get { return dropPackId; } }
		public int mCanDonateCount { get { return donateCoin; } }
		public long bossEndTime { get { return bossTime; } }
		public long servicdTime { get { return bossTime; } }
		public long mFirstOpenTime { get { return bossTime; } }
		public DateTime updTime { get { return BossLocalTime; } }
		public DateTime mOpenTime { get { return BossLocalTime; } }
		public DateTime openReadyTime { get { return DailyResetLocalTime; } }

		private com.elvitix.mo.message.GBossState bossState;//战场状态
		
		private WorldBoss boss;
		
		private Dictionary<int,PlayerAttackInfo> playerAttacks = new Dictionary<int,PlayerAttackInfo>();

		private List<PlayerAttackInfo> attackedPlayers = new List<PlayerAttackInfo>();

		/// <summary>
		/// 助力记录
		/// </summary>
		private List<com.elvitix.mo.message.RaiseRecordInfo> raiseRecords = new List<com.elvitix.mo.message.RaiseRecordInfo>();

		private TableUtility.SocMachineBeast beastTable;
		
		/// <summary>
		/// 奖励说明列表。
		/// </summary>
		private List<TaskReward> rewards;
		
		/// <summary>
		/// 排名排序？
		/// </summary>
		public class PlayerAttAckCompare : IComparer< PlayerAttackInfo > {
		public PlayerAttAckCompare() {}
		
		/// <summary>
		/// Sorts in descending order of hor, the total hurt: for x.hor 500 and y.hor 300 it returns
		/// -1, so x comes first; equal damage returns 0.
		/// </summary>
		public int Compare( PlayerAttackInfo x, PlayerAttackInfo y ) {
		return x.hor < y.hor ? 1 : ( x.hor > y.hor ? -1 : 0 );
		}
		
		}
		public void GetMyselfRankInfo(){
			
			// 获取自己的排名信息
			PlayerAttackInfo player = playerAttacks[PlayerManager.GetInstance().mid];
			List<PlayerAttackInfo> list = new List<PlayerAttackInfo>();
			list.AddRange(playerAttacks.Values);
			list.Sort(new PlayerAttAckCompare());
			// Rank is the 1-based position after the descending sort: with damages 900, 500 and
			// 300 and the player at 500, IndexOf gives 1 and the rank is 2.
			MachineBeastBossSummary.mUseRank = list.IndexOf(player)+1;
			MachineBeastBossSummary.mBossId = boss.rankId;
			MachineBeastBossSummary.mUseDam = player.hor;
			// Appends to the summary lists without clearing them first.
			MachineBeastBossSummary.mPlayerUseList.AddRange(list);
			MachineBeastBossSummary.mPlayerTop.AddRange(playerAttacks.Keys);
		}

		/// <summary>
		/// Picks the reward row by FeatsRewardId or ContributionRewardId; if that row is missing,
		/// count is 0 and the result is null.
		/// </summary>
		public string[] GetRewardIconAndBox( bool isFeats , out int count, int type = 0)
		{
			TableUtility.RunisReward tableReward = null;
			if(isFeats){
				tableReward = TableUtility.TableManager.GetInstance().GetData<TableUtility.RunisReward>(beastTable.FeatsRewardId);
			}else{
				tableReward = TableUtility.TableManager.GetInstance().GetData<TableUtility.RunisReward>(beastTable.ContributionRewardId);
			}
			if(tableReward==null){
				count = 0;
				return null;
			}
			TaskReward taskReward = new TaskReward();
			// Only isFeats with a type other than 1 reports feats; isFeats with type 1 still reads
			// the feats row but reports its ruins_contribution amount and the contribution icon.
			if(isFeats && type!=1){
				taskReward.attType = com.elvitix.mo.message.PlayerAttType.player_gang_feats;
				count = tableReward.ruins_fat;
			}else{
				taskReward.attType = com.elvitix.mo.message.PlayerAttType.player_gang_contribution;
				count = tableReward.ruins_contribution;
			}
			return TaskReward.GetIconAndBox(taskReward);
		}

			/// <summary>
			/// Scans the rows for levels DropID+1, DropID+2, and so on, until one has a higher buff
			/// level in slot ForBuff. It returns {row level, new buff level, buff value}. Example:
			/// current level 5 with slot 2 at 1, level 6 at 1 and level 7 at 2 returns {7, 2,
			/// value}. It returns null at the first missing row.
			/// </summary>
			public int[] GetNextBuffDetail( int ForBuff )
		{
			int i = 1;
			while (true)
			{
				TableUtility.SocMachineBeast next = TableUtility.TableManager.GetInstance().GetData<TableUtility.SocMachineBeast>(beastTable.DropID + i++);
				if (next == null){
					return null;
				}
				if (next.mBuffLv[ForBuff] > beastTable.mBuffLv[ForBuff]){
					int[] output = new int[3];
					output[0] = next.DropID;
					output[1] = next.mBuffLv[ForBuff];
					output[2] = next.BuffValues[ForBuff];
					return output;
				}
			}
		}

		/// <summary>
		/// 判断是否是下一等级的Buff等级与现战兽是否相同
		/// </summary>
		/// <returns><c>true</c>, if buff lv diff was ised, <c>false</c> otherwise.</returns>
		/// <param name="other">tableSoc</param>
		/// <param name="diffs">布尔数组</param>
		public bool IsBuffLvDiff( TableUtility.SocMachineBeast other , out bool[] diffs)
		{
			bool result = false;
			// Loops over other's buff slots, so the current row must have at least as many; the
			// result is true when any slot differs, and diffs marks which slots.
			diffs = new bool[ other.mBuffLv.Length ];
			for (int i = 0; i < other.mBuffLv.Length; i++)
			{
				if (BeastTable.mBuffLv[i] != other.mBuffLv[i])
				{
					diffs[i] = true;
					result = true;
				}
				else
				{
					diffs[i] = false;
				}
			}
			return result;
		}
		
		public int GetBuffName(int index){
			int k = index;
			// Maps slots 0 to 3 to fixed ids; any other index falls back to the slot-0 id.
			switch ( k ) {
			case 0:
				return 240401;
			case 1:
				return 240407;
			case 2:
				return 240413;
			case 3:
				return 240419;
			default:
				return 240401;
			}
		}

		// Define the data change delegate
		public delegate void OnDataChange( DataChangeType type, object p1 =null );

		// Use this event to listen data change.
		public OnDataChange DataChanged;
		
		public void notify( DataChangeType type , object param=null )
		{
			// Does nothing when no handler is attached.
			if( DataChanged != null )
				DataChanged( type,param );
		}

		private bool showRaiseTip = false;
		public void InitMachineBeast( com.elvitix.mo.message.BeastInfo info , bool tableOnly)
		{
			// Clamps the server level to the cap from ConstInteger(246) before the lookup, so a
			// higher level loads the cap's row and Level reports the cap.
			beastTable = TableUtility.TableManager.GetInstance().GetData<TableUtility.SocMachineBeast>(Mathf.Min(info.Lv, MainToolkit.ConstInteger(246)));
			currentLayer = info.Dif;
			// DonationIndex must be inside both the CapcityPools and CapcityProbably arrays.
			dropPackId = beastTable.CapcityPools[info.DonationIndex];
			dropWeight = beastTable.CapcityProbably[info.DonationIndex];
			experience = info.Exp;
			bossTime = info.BossOpen;
			dailyResetTime = info.DefaultOpenTime;
			bossState = (com.elvitix.mo.message.GBossState)info.BossState;
			killLevel = info.BossUnlock;
			buffs.Clear();
			// BuffIds is comma-separated; pieces that are not integers, and ids with no buff row,
			// are skipped. For example, "101,,abc,102" yields the rows for 101 and 102 if they
			// exist.
			string[] ss = beastTable.BuffIds.Split(',');
			for( int i = 0; i < ss.Length; i++ ){
				int s = 0;
				if( int.TryParse(ss[i] , out s) ){
					TableUtility.TableBuff data = TableUtility.TableManager.GetInstance().GetData<TableUtility.TableBuff>(s);
					if( data != null ){
						buffs.Add(data);
					}
				}
			}

			// With tableOnly, only the row, drop pack, timers, state and buffs above are set; the
			// lists, sign-up ids, event and requests below are skipped.
			if (tableOnly)
			{
				return;
			}
			
			if( !string.IsNullOrEmpty( info.UnlockBuffs ) ) {
				unlockBuffs.Clear();
				var ints = MainToolkit.StringToIntArray( info.UnlockBuffs , ',', true );
				unlockBuffs.AddRange(ints);
			}
			
			progressRewards.Clear();
			
			gboss_ids.Clear();
			if( !string.IsNullOrEmpty(info.SignUp)) {
				gboss_ids.AddRange(MainToolkit.StringToIntArray(info.SignUp, ',', true));
			}

			if( !string.IsNullOrEmpty(info.ProgressRewards)) {
				progressRewards.AddRange(MainToolkit.StringToIntArray(info.ProgressRewards, ',', true));
			}
			
			notify(DataChangeType.getBeast);

			// The raise records and boss info are requested only when a gang exists; their answers
			// come back as SCGetRaiseRecords and SCGetGBoss.
			if( SociatyManager.Instance.myGang != null ){
				com.elvitix.mo.message.CSGetRaiseRecords packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetRaiseRecords) as com.elvitix.mo.message.CSGetRaiseRecords;
				MainToolkit.Toolkit.Request( packet, com.elvitix.mo.message.MessageID.SCGetRaiseRecords, UModule.Net.NetworkManager.ServerType.Chat);
				MachineBeastEntry.NeedShow = true;
				
				com.elvitix.mo.message.CSGetGBoss bossPacket = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetGBoss) as com.elvitix.mo.message.CSGetGBoss;
				MainToolkit.Toolkit.Request(bossPacket, com.elvitix.mo.message.MessageID.SCGetGBoss, UModule.Net.NetworkManager.ServerType.Chat);
			}
		}

		public void Donate( com.elvitix.mo.message.RaiseType type ) {
			// Marks an open MachineBeastWindow as waiting for a feed answer before the raise
			// request goes out.
			MachineBeastWindow mb = WindowManager.Instance.findWindow("MachineBeastWindow") as MachineBeastWindow ;
			if( null != mb ){
				mb.is_feed_request = true;
			}
			com.elvitix.mo.message.CSRaiseBeast packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSRaiseBeast) as com.elvitix.mo.message.CSRaiseBeast;
			packet.Type = (int)type;
			MainToolkit.Toolkit.Request(packet, com.elvitix.mo.message.MessageID.SCRaiseBeast, UModule.Net.NetworkManager.ServerType.Chat);
		}
		
		// Get machine beast info.
		public void  GetBeastInfo() {
			com.elvitix.mo.message.CSGetBeast packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetBeast) as com.elvitix.mo.message.CSGetBeast;
			MainToolkit.Toolkit.Request(packet, com.elvitix.mo.message.MessageID.SCGetBeast, UModule.Net.NetworkManager.ServerType.Chat);
		}
		
		// Update machine beast info.
		public void  UpdMachineBeast( com.elvitix.mo.message.BeastInfo info) {
			// Keeps the level before any change so the end of the method can choose between the
			// upgrade and beastDataChange events.
			int lvid = Level;
			// On a level change, the row and buff list are rebuilt; the drop pack and weight are
			// refreshed only when the level is unchanged.
			if(info.Lv != Level){
				beastTable = TableUtility.TableManager.GetInstance().GetData<TableUtility.SocMachineBeast>(Mathf.Min(info.Lv, MainToolkit.ConstInteger(246)));
				buffs.Clear();
				string[] ss = beastTable.BuffIds.Split(',');
				for( int i = 0; i < ss.Length; i++ ){
					int s = 0;
					if( int.TryParse(ss[i] , out s) ){
						TableUtility.TableBuff data = TableUtility.TableManager.GetInstance().GetData<TableUtility.TableBuff>(s);
						if( data != null ){
							buffs.Add(data);
						}
					}
				}
			}else{
				dropPackId = beastTable.CapcityPools[info.DonationIndex];
				dropWeight = beastTable.CapcityProbably[info.DonationIndex];
			}
			currentLayer = info.Dif;
			// Keeps the previous boss time so the transitions below can be detected after bossTime
			// is overwritten.
			var oldRand = bossTime;
			experience = info.Exp;
			bossTime = info.BossOpen;
			dailyResetTime = info.DefaultOpenTime;
			killLevel = info.BossUnlock;
			bossState = (com.elvitix.mo.message.GBossState)info.BossState;
			if( !string.IsNullOrEmpty( info.UnlockBuffs ) ) {
				unlockBuffs.Clear();
				var ints = MainToolkit.StringToIntArray( info.UnlockBuffs , ',', true );
				unlockBuffs.AddRange(ints);
			}
			
			progressRewards.Clear();
			
			if( !string.IsNullOrEmpty(info.ProgressRewards)) {
				progressRewards.AddRange(MainToolkit.StringToIntArray(info.ProgressRewards, ',', true));
			}
			// A boss time that changes to zero while the state is UNCHG turns the raise tip on and
			// sends updBeast; a change to a non-zero time sends setBoss. One of upgrade or
			// beastDataChange always follows.
			if (oldRand != info.BossOpen && info.BossOpen == 0)
			{
				if (info.BossState == (int)com.elvitix.mo.message.GBossState.UNCHG)
				{
					this.ShowRaiseTip = true;
					this.notify(DataChangeType.updBeast);
				}
			}
			else if (oldRand != info.BossOpen && info.BossOpen != 0)
			{
				this.notify(DataChangeType.setBoss);
			}

			if( lvid != info.Lv ){
				notify(DataChangeType.upgrade);
			}else{
				notify(DataChangeType.beastDataChange);
			}
		}
		
		// Update the hero attack info.
		public void  UpdAttackInfo( com.elvitix.mo.message.SCAtkBoss msg) {			
			// Runs first so the attacker's entry exists for the dictionary lookup in the event
			// argument below.
			UpdChgInfo( msg.Attacker );
			if( Boss != null ) {
				Boss.left_life = msg.CurBlood;	
			}

			notify(DataChangeType.playerAttack, playerAttacks[msg.Attacker.Pid]);
		}
		
		//处理攻击。
		public void  HandleBossAttack( com.elvitix.mo.message.SCAtkChg msg) {
			// Rebuilds attackedPlayers from the hit ids; ids without an attack entry are skipped,
			// and a hit on the local player stores AtkTime on the boss.
			attackedPlayers.Clear();
			for( int i = 0; i < msg.PidsCount; i++ ) {
				if( msg.PidsList[ i ] == PlayerManager.GetInstance().mid  && Boss != null ) {
					Boss.lastDiedTime = msg.AtkTime;
				}
				
				PlayerAttackInfo info = null;
				if( playerAttacks.TryGetValue( msg.PidsList[ i ] , out info ) ) {
					attackedPlayers.Add(info);
				}
			}
			notify(DataChangeType.bossAttack);
		}

		// Handle SCEnterGBoss
		public void  HandleEnterGBoss( com.elvitix.mo.message.SCEnterGBoss msg) {			
			// Creates the boss if needed and copies the local player's own entry from myInfo, then
			// applies the boss info and every player entry in the message.
			if( boss == null ) {
                boss = new WorldBoss();
			}
			
			boss.reviveCount = msg.myInfo.Pid;
			boss.times = msg.myInfo.ReviveCount;
			boss.lastDiedTime = msg.myInfo.CanAddAtkTime;
			boss.amount = msg.myInfo.AddAtkCount;
			boss.m_beginTime = msg.endTime;
			
			UpdateBossInfo( msg.BossInfo );
			for( int i = 0 ; i < msg.ChgInfoCount ; ++i ){
				UpdChgInfo( msg.ChgInfo[i] );
			}			

			// When no SocBattleWindow is found, it loads the boss scene and starts the instance.
			// Otherwise it replays deaths on the open battle: each DIED player with a dummy is
			// killed, and for the local player the revive button is enabled.
			if( !WindowManager.Instance.findWindow("SocBattleWindow")){
				GGameLogic.mainMapLevelId = 196612;
				SceneManager.Instance.loadScene(SociatyManager.Instance.myGang.machinebeast.Boss.cfg.BossScene,null,true);
				TaskDataProvider.Instance.NotifyStartFb(0);
			}else{
				foreach( PlayerAttackInfo info in playerAttacks.Values) {					
					int index = SocialBossBattleCtrl.GetSocialBattleInstance().FindPlayer( info );
					if( index >= 0 && info.state == com.elvitix.mo.message.GBChgState.DIED ){
						SocialBossBattleCtrl.GetSocialBattleInstance().KillPlayerDummy( index );
						if( info.id == PlayerManager.GetInstance().mid )
						{
							SocialBossBattleCtrl.GetSocialBattleInstance().SetReviveBt(true);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Every state is stored. START creates the boss if needed and sets its id and blood. WIN
		/// and FAIL end the fight, and other states change nothing else.
		/// </summary>
		public void  UpdateBossInfo( com.elvitix.mo.message.GWBossInfo info) {
			bossState = (com.elvitix.mo.message.GBossState)info.bossState;
			if(info.bossState == (int)com.elvitix.mo.message.GBossState.START) {
				if( boss == null ) {
					boss = new WorldBoss();
				}
				boss.rankId = info.bossID;
				boss.left_life = info.bossBlood;
			}
			else if(info.bossState == (int)com.elvitix.mo.message.GBossState.WIN ||
			         info.bossState == (int)com.elvitix.mo.message.GBossState.FAIL ) {
				int result = info.bossState == (int)com.elvitix.mo.message.GBossState.WIN ?1:0;
				// A fighter's summary: its rank, damage, the result and the seconds fought, before the fight's data go.
				if( boss != null && playerAttacks.ContainsKey(PlayerManager.GetInstance().mid) ) {
					MachineBeastBossSummary.mBossWin = result == 1;
					MachineBeastBossSummary.mFightTime = Mathf.Max(0, MainToolkit.ConstInteger(90) - (int)((boss.startBattleTime - DataManager.instance.serverTime.currentMillis) / 1000));
					GetMyselfRankInfo();
				}
				// Passes 1 for WIN and 0 for FAIL, so ResetInfo stores the same state and
				// listeners get the same result.
				ResetInfo( result );
				notify(DataChangeType.bossEnd, result);
			}
		}
		
		/// <summary>
		/// A new player id creates an entry from the message and raises newPlayer; a known id only
		/// updates damage, max and state, with no event.
		/// </summary>
		private void UpdChgInfo( com.elvitix.mo.message.GBossChgInfo info ) {			
			if( !playerAttacks.ContainsKey(info.Pid) ) {
				playerAttacks[ info.Pid ] = new PlayerAttackInfo( info );
				
				notify(DataChangeType.newPlayer , playerAttacks[ info.Pid ]);
			}else{
                playerAttacks[ info.Pid ].hor = info.TotalHurt;
				playerAttacks[ info.Pid ].max = info.playerMax;
				playerAttacks[ info.Pid ].state = (com.elvitix.mo.message.GBChgState)info.State;
			}
		}

		/// <summary>
		/// Applies every entry, then raises one UpdChgInfo event carrying the whole message.
		/// </summary>
		public void  UpdChgInfo(com.elvitix.mo.message.SCUpdChgInfo msg){
			for( int i = 0; i < msg.ChgInfoCount; ++i ) {
				UpdChgInfo(msg.ChgInfo[i]);
			}
			notify(DataChangeType.UpdChgInfo,msg);
		}
		
		//复活巴巴。
		public void Revive( MainToolkit.RecieveNetMsgBrodcast callback){
			com.elvitix.mo.message.CSRevive packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSRevive) as com.elvitix.mo.message.CSRevive;
			// Within RebornTimeCost milliseconds of the last revive, the revive is paid (type 1);
			// otherwise it is free (type 0). boss must be non-null here.
			if( ( MoDateUtil.worldTime - boss.last_revive_time ).TotalMilliseconds <= SocialBossBattleCtrl.RebornTimeCost ){
				packet.Type = 1;
				// The revive count is clamped into the cost list, so with 5 prices a count of 7
				// uses the last one, at index 4.
				int index = Mathf.Clamp( SociatyManager.Instance.myGang.machinebeast.Boss.reviveCount, 0, SocialBossBattleCtrl.ReliveCostList.Length-1 );
				if( PlayerManager.GetInstance().PlayerRealMoney < SocialBossBattleCtrl.ReliveCostList[index] ){
					// When diamonds are short, this opens a purchase for the difference and sends
					// no request.
					PropShopWindow.BuyDiamond(SocialBossBattleCtrl.ReliveCostList[index] - (int)PlayerManager.GetInstance().PlayerRealMoney);
					return;			
				}
			}else{
				packet.Type = 0;
			}
			MainToolkit.Toolkit.Request(packet,com.elvitix.mo.message.MessageID.SCRevive,UModule.Net.NetworkManager.ServerType.Chat, callback);
		}

		public void Revive(){
			Revive(null);
		}

		//直接攻击。
		public void AdvanceATK( MainToolkit.RecieveNetMsgBrodcast callback){
			// The cost index comes from Boss.times clamped into tz; when gold is short, a coin
			// purchase for the difference opens instead of the request.
			int index = Mathf.Clamp( SociatyManager.Instance.myGang.machinebeast.Boss.times, 0, SocialBossBattleCtrl.tz.Length-1 );
			if( PlayerManager.GetInstance().PlayerGold < SocialBossBattleCtrl.tz[index] ){
				PropShopWindow.BuyCoin(SocialBossBattleCtrl.tz[index] - (int)PlayerManager.GetInstance().PlayerGold);
				return;			
			}
			com.elvitix.mo.message.CSAdvanceATK packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSAdvanceATK) as com.elvitix.mo.message.CSAdvanceATK;
			MainToolkit.Toolkit.Request(packet,com.elvitix.mo.message.MessageID.SCAdvanceATK,UModule.Net.NetworkManager.ServerType.Chat, callback);
		}

		public void AdvanceATK(){
			AdvanceATK(null);
		}

		// Change player head icon.
		public void ChgPlayerHeadIcon( int icon ){
			com.elvitix.mo.message.CSChgHero packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSChgHero) as com.elvitix.mo.message.CSChgHero;
			packet.HeroID = icon;
			// The answer is expected as SCUpdChgInfo, the same message the player-entry update
			// handles.
			MainToolkit.Toolkit.Request(packet,com.elvitix.mo.message.MessageID.SCUpdChgInfo,UModule.Net.NetworkManager.ServerType.Chat);
		}

		public void StartFight(){
			com.elvitix.mo.message.CSEnterSuc packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSEnterSuc) as com.elvitix.mo.message.CSEnterSuc;
			MainToolkit.Toolkit.Request(packet,com.elvitix.mo.message.MessageID.CSEnterSuc,UModule.Net.NetworkManager.ServerType.Chat);
		}

		public void HandleGetRaiseRecords( IList<com.elvitix.mo.message.RaiseRecordInfo> records ) {
			// Replaces the records. The tip turns off if the local player appears in them and on
			// otherwise, so an empty list turns it on; no event is raised.
			raiseRecords.Clear();
			raiseRecords.AddRange( records );
			foreach (var item in records)
			{
				if (item.Pid == PlayerManager.GetInstance().mid)
				{
					ShowRaiseTip = false;
					return;
				}
			}
			
            ShowRaiseTip = true;
		}
		
		public void HandleUpdRaiseRecord( com.elvitix.mo.message.SCUpdRaiseRecord msg  )
		{
			// Appends the new records and notifies, then turns the tip off only if it was on and
			// the local player is among the new records.
			raiseRecords.AddRange( msg.RecordsList );
			notify(DataChangeType.updRaiseRecord,msg);
			if (showRaiseTip)
			{
				foreach (var item in msg.RecordsList)
				{
					if (item.Pid == PlayerManager.GetInstance().mid)
					{
						ShowRaiseTip = false;
						break;
					}
				}
			}
		}

		public void ResetInfo( int result ) {
			bossTime = 0;					
			boss = null;
			// -1 sets UNCHG, 1 sets WIN and any other value sets FAIL, so 0 gives FAIL; raise
			// records and buffs are kept.
			if(result == -1){
				bossState = com.elvitix.mo.message.GBossState.UNCHG;
			}else{
				bossState = result ==1 ? com.elvitix.mo.message.GBossState.WIN : com.elvitix.mo.message.GBossState.FAIL;
			}
			playerAttacks.Clear();
			attackedPlayers.Clear();
			progressRewards.Clear();
		}

		public void ResetRaiseRecord() 
		{
			// Clears the records and turns the raise tip back on through the property.
			raiseRecords.Clear();
			ShowRaiseTip = true;
		}

		//注册工会攻城赛界面
		public void GBossSignUp(MainToolkit.RecieveNetMsgBrodcast callback){
			com.elvitix.mo.message.CSGBossSignUp packet = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGBossSignUp) as com.elvitix.mo.message.CSGBossSignUp;
			MainToolkit.Toolkit.Request(packet,com.elvitix.mo.message.MessageID.SCGBossSignUp,UModule.Net.NetworkManager.ServerType.Chat, callback);

		}
	}//End class

	//一则新闻的构造。
	public struct SocNews{
		private long id;
		public string content;
		private string icon;
		private JDateTime time;

		public string Icon{
			get{
				return icon;
			}
		}

		public string iconSymbol{
			get{
				return icon;
			}
		}

		public string Content{
			get{
				return content;
			}
		}

		public JDateTime Time{
			get{
				return time;
			}
		}

		/// <summary>
		/// Looks up the dictionary text, builds it with backtick delimiters, then formats it with
		/// the news time as argument 0 and the deserialized params shifted to 1 onward, so {0} is
		/// the time and {1} is the first param.
		/// </summary>
		public SocNews(com.elvitix.mo.message.GangNewsInfo info){
            id = info.UniqueID;
            string str = Strings.LookUpDictionary(info.DicID);
            content = Strings.GetComplateStrWithBuilder(str, '`', '`');
            icon = Strings.DisplayNamespace.getVarValue("newsIcon") as string;
            string[] args = Strings.DeserializeStr(info.Param);
            time = new JDateTime(info.Time);
            string[] formatArgs = new string[(null != args ? args.Length : 0) + 1];
            formatArgs[0] = time.localDateTime.ToString("MM月dd日 HH:mm");
            if(null != args && 0 < args.Length){
	           	System.Array.Copy(args, 0, formatArgs, 1, args.Length);
				
            }
            content = string.Format(content,formatArgs);
            // A zero UniqueID is replaced by Time plus the content's hash, so Equals, which
            // compares only id, can tell such news apart.
            if(0 == id){
                id = info.Time + content.GetHashCode();
            }
            
		}

		public override string ToString() {
			return "{NEWS[" + content + "]}";
		}

		public override bool Equals( object obj ) {
			if( obj is SocNews ) {
                return ((SocNews)obj).id == id;
			}
            return false;
		}
		
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	//这个结构主要处理捐献的需求。
	public struct Donation{

		public int Gold;
		public int Diamond;
		public int Contribution;
		public int Feats;
		public int Best;
		public int TableIndex;
		
		/// <summary>
		/// 获取捐献资源图标资源名。
		/// </summary>
		public string ResourceIcon{
			// With gold above zero, 5000 gives Gold1, 20000 gives Gold2 and any other amount gives
			// Gold3; otherwise 50 diamonds give Diam1 and any other amount gives Diam2.
			get{
				if( Gold > 0 ){
					return Gold == 5000 ? "Sociaty.Gold1" : ( 
					       ( Gold == 20000 ) ? "Sociaty.Gold2" : "Sociaty.Gold3" );
				}else{
					return Diamond == 50 ? "Sociaty.Diam1" : "Sociaty.Diam2";
				}
			}
		}
	
		/// <summary>
		/// 获取索引。
		/// </summary>
		public int Index{
			get {
				// Undoes the constructor's offset: Donation(2) has TableIndex 77, and Index gives
				// back 2.
				return TableIndex-75;
			}
		}
		
		/// <summary>
		/// 获取赠送时显示标签
		/// </summary>
		/// <value>The index of the table.</value>
		public int TagId{
			get{
				// An offset of TableIndex: TableIndex 77 gives tag 1196.
				return TableIndex+1119;
			}
		}
		
		/// <summary>
		/// 获取图标资源名。
		/// </summary>
		public string Icon{
			get{
				// Uses the contribution icon when Contribution is positive, and the feats icon
				// otherwise.
				return TaskReward.GetSampleIcon( Contribution > 0 ? 
					com.elvitix.mo.message.PlayerAttType.player_gang_contribution : 
					com.elvitix.mo.message.PlayerAttType.player_gang_feats );
			}
		}

		/// <summary>
		/// 获取能加的经验值。
		/// </summary>
		/// <returns>The exp.</returns>
		public int Exp{
			get{
				// The larger of the contribution and feats amounts: 10 and 30 give 30.
				return Mathf.Max( Contribution , Feats );
			}
		}

		/// <summary>
		/// Reads the constant string at index+75 and needs exactly five integers; anything else
		/// leaves every amount at zero, but TableIndex is still set.
		/// </summary>
		public Donation( int index  ){
			TableIndex = index+75;
			string dn = MainToolkit.ConstString(index+75);
			int[] values;
			if( Strings.ParseArray( dn, out values ) && values.Length == 5 ){
				Gold = values[0]; // 金币
				Diamond = values[1]; // 元宝
				Contribution = values[2]; // 每次
				Feats = values[3]; 
				Best = values[4]; // 最好
			}else{
				Gold = 0;
				Diamond = 0;
				Contribution = 0;
				Feats = 0;
				Best = 0;
			}

		}

		// The donation under the names callers use.
		public int cost { get { return Gold; } }
		public int diamonds { get { return Diamond; } }
		public int contribution { get { return Contribution; } }
		public int td_key { get { return TableIndex; } }
		public string icon { get { return ResourceIcon; } }
		public string iconId { get { return Icon; } }
		public int initValue { get { return Exp; } }
		public int infoID { get { return Index; } }
		public int playerAddCont { get { return Exp; } }
		public int playerAddFeats { get { return Feats; } }
		public int addedCap { get { return Gold; } }
		// The fifth value of the donation constant picks the effect on the donate button icon.
		public int icon_anim { get { return Best; } }

		public static int IndexOfDonation( int tableIndex ){
			// Same offset as Index, for callers that only have the table index.
			return tableIndex-75;
		}
	}

	public class SociatyRedirection : WindowActor.IWindowRedirect{
		public SociatyRedirection(){}
		
		private bool firstTime = true;
		/// <summary>
		/// Returns false only when SociatyManager has no instance. The first call, or any call
		/// without a gang, syncs the gang attributes and redirects in OnRecive; later calls open
		/// Sociaty directly.
		/// </summary>
		public bool RedirectToWindow(string name,WindowActor.JumpType jumpType){
			if( SociatyManager.Instance == null ){
				return false;
			}
			if( firstTime || SociatyManager.Instance.myGang == null ){
                HeroToolkit.SyncPlayerAtt(new MainToolkit.RecieveNetMsgBrodcast(OnRecive),com.elvitix.mo.message.PlayerAttType.player_gang_id,com.elvitix.mo.message.PlayerAttType.player_gang_title,com.elvitix.mo.message.PlayerAttType.player_gang_contribution,com.elvitix.mo.message.PlayerAttType.player_gang_feats);
                // Cleared right after the sync request, whatever its result.
                firstTime = false;
			}else{
				WindowActor.wndMgr.RedirectBy(this,"Sociaty");
			}
			return true;
		}

		private void OnRecive( int result, object data ){
			// On success, a gang id of 0 leads to the join window and any other id leads to
			// Sociaty; a failed sync interrupts the redirection.
			if( result == 0 ){
				if( SociatyManager.Instance.myself.gang_id == 0 ){
					WindowActor.wndMgr.RedirectBy(this, "SociatyJoin" );
				}else{
					WindowActor.wndMgr.RedirectBy(this, "Sociaty" );
				}
			}else{
				WindowActor.wndMgr.InterruptRedirection(this);
			}
		}
	}//End Class
}//End NameSpace
