/*
 * Keeps the client-side state of a tower of floors built from the TableTower table. Each floor
 * gets a SkyNode holding its dungeon row, a randomly drawn or server-given monster group, the
 * monster team and its reward lists. The singleton holds the progress for the whole tower: fight
 * floor, opened floor, best time, reset counts and a bit set of hero alive flags. Create builds
 * the singleton, reads the saved summary and per-floor records from player prefs and makes any
 * missing nodes. Requests go out through the network, and the Handle methods take the matching
 * replies, move the fight floor, assign monster groups and raise SkyEvent callbacks. Several node
 * checks read SkyPath.instance, and SaveToLocalMachine writes nodes and summary back under keys
 * built from server id and player id.
 */
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// 天梯数据记录
public class SkyPath
{
	// 天梯结点记录
	public class SkyNode
	{
		// 构造方式
		public SkyNode( int floor )
		{
			// The floor must exist in the tower table, since its dungeonId is read straight away
			// to find the dungeon row.
			m_floor = floor;
			m_dataFloor = TableManager.GetInstance().GetData<TableTower>( floor );
			m_dataFB = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>( m_dataFloor.dungeonId );

			// 随机怪物组
			RandomMonsterGroup();

			// 检索奖励
			FindRewards();
		}
		/// <summary>
		/// Used when a group id is already known. SetMonsterGroup replaces the random draw and also
		/// marks the node modified, so this node will save its mgroupId; an id of 0 or less leaves
		/// the floor without monsters.
		/// </summary>
		public SkyNode( int floor, int mgroupId )
		{
			m_floor = floor;
			m_dataFloor = TableManager.GetInstance().GetData<TableTower>( floor );
			m_dataFB = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>( m_dataFloor.dungeonId );
			SetMonsterGroup( mgroupId );

			// 检索奖励
			FindRewards();
		}
		// 简化编码
		public int index { get { return m_floor - 1; } }
		// 编码
		public int floor { get { return m_floor; } }
		// 层级表
		public TableTower dataTower { get { return m_dataFloor; } }
		// 关卡表
		public ElviTix.TableUtility.DungeonSchedule dataFB { get { return m_dataFB; } }

		// 第一次到达...
		public bool isArrived { set { m_bIsArrived = value || m_bIsArrived; } get { return m_bIsArrived; } }

		/// <summary>
		/// 0 means no group is set; SaveToLocalMachine writes this value and ReadFromLocalMachine
		/// passes a parsed one back into the two-argument constructor.
		/// </summary>
		public int mgroupId { get { return tgMonsterGroup != null ? tgMonsterGroup.id : 0; } }
		public string bossName { get { return tgMonsterGroup != null ? Strings.LookUpDictionary( tgMonsterGroup.name ) : string.Empty; } }

		// 固定奖励中的翻牌道具数量
		public int cardCount
		{
			get
			{
				return m_cardCount;
			}
			private set
			{
				m_cardCount = value;
			}
		}

		// 全部奖励中的翻牌道具数量
		public int cardTotal
		{
			get
			{
				return m_cardTotal;
			}
			private set
			{
				m_cardTotal = value;
			}
		}
		// 按重置次数折算后的翻牌道具数量
		public int cardCountAfterReset
		{
			get
			{
				// A resetCount of 0 or 1 returns the fixed card count unchanged. After more resets
				// the count is multiplied by the configured factor f and rounded up, so 3 cards
				// give ceil(3*f) and any fraction such as 1.2 becomes 2.
				if ( SkyPath.instance.resetCount > 1 )
					return Mathf.CeilToInt( cardCount * MainToolkit.ConstFloat( 50 ) );

				return cardCount;
			}
		}

		// 层奖励
		public TaskReward[] reward
		{
			get
			{
				return m_rewards_basic;
			}
			private set
			{
				m_rewards_basic = value;
			}
		}
		/// <summary>
		/// One-time rewards found through the floor's intervalId; null when that reward row is
		/// absent.
		/// </summary>
		public TaskReward[] rewardOnClick
		{
			get
			{
				return m_rewards_click;
			}
			private set
			{
				m_rewards_click = value;
			}
		}
		public TaskReward[] rewardCopy
		{
			get
			{
				// Builds a new array of Copy() results, so the node's own array is not handed out;
				// null when the floor has no fixed rewards.
				if ( reward == null )
					return null;

				TaskReward[] objs = new TaskReward[reward.Length];
				for ( int nIdx = 0; nIdx < objs.Length; nIdx++ )
				{
					objs[nIdx] = reward[nIdx].Copy( );
				}

				return objs;
			}
		}

		// 查找奖励
		private void FindRewards( )
		{
			// Fills both reward arrays from the reward table and counts card items: cardTotal sums
			// item 683 from both lists, cardCount only from the fixed list. For example, 2 of item
			// 683 in the one-time list and 3 in the fixed list give cardTotal 5 and cardCount 3.
			JsonRward jsonReward = null;

			// 一次性奖励
			jsonReward = TableManager.GetInstance().GetData<JsonRward> ( m_dataFloor.intervalId );
			int nCardTotal = 0;
			// Reset here because the fixed loop below adds to it with +=.
			cardCount = 0;
			if ( jsonReward == null )
			{
				rewardOnClick = null;
			}
			else
			{
				// One TaskReward per JSON entry, kept in table order.
				rewardOnClick = new TaskReward[jsonReward._rewards.Count];
				for ( int nIdx = 0; nIdx < rewardOnClick.Length; nIdx++ )
				{
					rewardOnClick[nIdx] = TaskReward.NewReward( jsonReward._rewards[nIdx] );
					if ( rewardOnClick[nIdx].type == TaskReward.RewardType.item && rewardOnClick[nIdx].id == 683 )
						nCardTotal += rewardOnClick[nIdx].count;
				}
			}

			// 固定奖励
			jsonReward = TableManager.GetInstance().GetData<JsonRward> ( m_dataFloor.fixedId );
			if ( jsonReward == null )
			{
				reward = null;
			}
			else
			{
				reward = new TaskReward[jsonReward._rewards.Count];
				for ( int nIdx = 0; nIdx < reward.Length; nIdx++ )
				{
					reward[nIdx] = TaskReward.NewReward( jsonReward._rewards[nIdx] );
					if ( reward[nIdx].type == TaskReward.RewardType.item && reward[nIdx].id == 683 )
					{
						nCardTotal += reward[nIdx].count;
						cardCount += reward[nIdx].count;
					}
				}
			}

			// 统计翻牌奖励
			cardTotal = nCardTotal;
		}

		// 随机怪物组
		public void RandomMonsterGroup()
		{
			// A floor with no dungeon row keeps no group, which makes isTreasure true for it.
			if ( m_dataFB == null )
				return;

			// Counts the usable group ids. Slot 0 is always a candidate and the scan stops at the
			// first 0 after it, so ids {11, 12, 0, 13} give nGroupNum 2 and only 11 or 12 can be
			// drawn.
			int nGroupNum = 1;
			for ( int nIdx = 1; nIdx < m_dataFloor.mGroupIds.Length; nIdx++ )
			{
				if ( m_dataFloor.mGroupIds[nIdx] == 0 )
				{
					break;
				}
				nGroupNum = nIdx + 1;
			}

			// Unity's int Random.Range excludes the upper bound, so nRandom lies in
			// 0..nGroupNum-1.
			int nRandom = UnityEngine.Random.Range( 0, nGroupNum );
			tgMonsterGroup = TableManager.GetInstance().GetData<MonsterGroup> ( m_dataFloor.mGroupIds[nRandom] );

			// Rebuilds the monster team for the group just drawn.
			FindMonsters();
		}

		// 是否已设定怪物
		public bool isMonsterSetted { get { return m_dataFB != null && tgMonsterGroup != null; } }
		// 是否为宝箱层
		public bool isTreasure { get { return m_dataFloor.dungeonId == 0 || tgMonsterGroup == null; } }
		// 是否为天梯层
		public bool isTower { get { return m_dataFloor.dungeonId == 0; } }

		// 是否需要随机
		public bool needRandomMonsterGroup { get { return m_dataFloor.dungeonId > 0 && tgMonsterGroup == null; } }
		// 宝箱索引
		public int subType { get { return m_dataFloor.jumpCategory; } }
		// Under the names the tower windows use: the 0-based stage, the floor, the monster team
		// and group, the treasure floor and its box, the floor's rewards, the finished state.
		public int stage { get { return index; } }
		public int id { get { return floor; } }
		public int toStage { get { return floor; } }
		public TableTower data { get { return dataTower; } }
		public bool emptyMonsterGroup { get { return tgMonsterGroup == null; } }
		public bool hasMonster { get { return isMonsterSetted; } }
		public bool isFightable { get { return isMonsterSetted; } }
		/// <summary>
		/// True until the fight floor has moved past this floor.
		/// </summary>
		public bool canFight { get { return !IsFinished( false ); } }
		public bool isTreasureNode { get { return isTreasure; } }
		public bool hasBox { get { return isTreasure; } }
		public int boxIdx { get { return subType; } }
		public HeroStruct[] heros { get { return heroTeam; } }
		public HeroStruct hero { get { return mainHero; } }
		public MonsterGroup monsterGroup { get { return tgMonsterGroup; } }
		public string nameOfGroup { get { return bossName; } }
		public TaskReward[] normalRewards { get { return reward; } }
		public TaskReward[] stageReward { get { return reward; } }
		// A copy of the floor's rewards, which the treasure display scales after resets.
		public TaskReward[] pureRewards { get { return rewardCopy; } }
		public TaskReward[] cToken { get { return rewardOnClick; } }
		public bool passed { get { return IsFinished( false ); } }
		// The tower views read a floor under these names: a fight floor against its boss (the main
		// monster), a treasure floor by its box, the extra (click) rewards of a passed floor, the
		// coins its monster group gives, and the floor index the first reward is counted by.
		public bool boss { get { return isMonsterSetted; } }
		public bool fighting { get { return isFightable; } }
		public bool canPlay { get { return isFightable; } }
		public bool isHero { get { return isTreasure; } }
		public bool isExchange { get { return isMonsterSetted; } }
		/// <summary>
		/// With no team, mainHero is a new default HeroStruct, so this reads that struct's monster.
		/// </summary>
		public ElviTix.TableUtility.Monster m_boss { get { return mainHero.mMonster; } }
		public HeroStruct exceptHero { get { return mainHero; } }
		public int exceptStarLevel { get { return mainHero.StarLevel; } }
		public int actorID { get { return mainHero.StarLevel; } }
		public int rewardStarNum { get { return boxIdx; } }
		public TaskReward[] hateMonsterRewards { get { return rewardOnClick; } }
		/// <summary>
		/// 0 when no monster group is set.
		/// </summary>
		public int amountAsCoin { get { return tgMonsterGroup != null ? tgMonsterGroup.Gold : 0; } }
		public bool isPreviousWinner { get { return passed; } }
		public bool canGotoWinner { get { return isCurrentFloor; } }
		public int inited { get { return index; } }
		public TableTower m_Data { get { return dataTower; } }
		// Set by the tower window once the floor's bonus goods tip has been shown.
		public bool bonusTriggered;

		// 查找怪物
		void FindMonsters( )
		{
			// Builds the team from the group's monsterIDs and stops at the first 0 id. Each
			// member's level comes from the tower row's levels at the same position, so levels
			// must be at least as long as the team. The last member flagged isMainHero becomes the
			// main hero; if none is flagged, index 0 is used.
			MonsterGroup mgroup = tgMonsterGroup;
			// A null group gives an empty array, so the loop below never reads mgroup.
			ElviTix.TableUtility.Monster[] monsters = new ElviTix.TableUtility.Monster[mgroup != null ? mgroup.monsterIDs.Length : 0];
			int nCount = 0;
			for ( int nIdx = 0; nIdx < monsters.Length; nIdx++ )
			{
				if ( mgroup.monsterIDs[nIdx] == 0 )
				{
					break;
				}

				monsters[nIdx] = TableManager.GetInstance().GetDataByKey( typeof(ElviTix.TableUtility.Monster), mgroup.monsterIDs[nIdx] ) as ElviTix.TableUtility.Monster;
				nCount++;
			}

			m_heroTeam = new HeroStruct[nCount];
			m_mainHeroIdx = 0;
			for ( int nIdx = 0; nIdx < nCount; nIdx++ )
			{
				m_heroTeam[nIdx] = new HeroStruct( monsters[nIdx] );
				m_heroTeam[nIdx].level = dataTower.levels[nIdx];
				if ( m_heroTeam[nIdx].isMainHero )
					m_mainHeroIdx = nIdx;
			}
		}

		// 设定怪物
		public void SetMonsterGroup( int mgroupId )
		{
			// Set before the early return, so even passing the current id makes SaveToLocalMachine
			// write mgroupId from then on.
			modified = true;

			// Skips the table lookup and the team rebuild when this group is already set.
			if ( tgMonsterGroup != null && this.mgroupId == mgroupId )
				return;

			// An id of 0 or less clears the group; FindMonsters is then not called, so heroTeam
			// keeps its earlier members.
			tgMonsterGroup = mgroupId > 0 ? TableManager.GetInstance().GetData<MonsterGroup>( mgroupId ) : null;
			if ( tgMonsterGroup != null )
			{
				FindMonsters();
			}
		}

		// 怪物队伍
		public HeroStruct[] heroTeam { get { return m_heroTeam; } }
		// 主角怪
		public HeroStruct mainHero
		{
			get
			{
				HeroStruct[] heros = heroTeam;
				// Returns a new default HeroStruct instead of null when no team is built.
				return heros == null || heros.Length == 0 ? new HeroStruct( ) : heros[m_mainHeroIdx];
			}
		}
		// 主角怪等级
		public int mainHeroLevel { get { return m_dataFloor.levels[m_mainHeroIdx]; } }

		// 固定物品
		public int prizeId { get { return m_dataFloor.fixedId; } }

		// 当前层
		public bool isCurrentFloor { get { return SkyPath.instance != null && SkyPath.instance.furthestFloor == (MyInt)index; } }
		// 是否已完成（当前层完成的判定标准）
		public bool IsFinished( bool cardPreview )
		{
			// A floor counts as finished once furthestFloor, a 0-based fight index, is above its
			// index, so furthestFloor 5 finishes floors 1 to 5 (indexes 0 to 4). With cardPreview,
			// the locally kept lastCurFloor must also have reached the index.
			if ( SkyPath.instance == null )
				return false;

			if ( cardPreview )
				return SkyPath.instance.lastCurFloor >= index && (int)SkyPath.instance.furthestFloor > index;

			return (int)SkyPath.instance.furthestFloor > index;
		}

		/// <summary>
		/// Fight floors open the hero choice window. Floors without a monster group instead send a
		/// reward request for this floor, and the expected SCGetLadderReward is the message
		/// HandleGetLadderReward takes.
		/// </summary>
		public void StartFight( WindowActor currentWindowActor = null, GameObject gameObject1 = null )
		{
			if ( isMonsterSetted )
			{
				// 进入战斗准备界面
				GGameLogic.gameState = FsmConfig.GameState.LADDER_GAME_ONGOING;
				// The game state set just before is what MarkHeroLife and CheckHeroLife test for
				// during the fight.
				DataManager.instance.userInfo.fightFB = (MyInt)m_dataFB.id;
				WindowActor.wndMgr.JumpToWindow( "ChooseHeroWindow", WindowActor.JumpType.forward, currentWindowActor, gameObject1 );
			}
			else
			{
				CSGetLadderReward csGetLadderRewardMsg = PacketDistributed.CreatePacket( MessageID.CSGetLadderReward ) as CSGetLadderReward;

				csGetLadderRewardMsg.SetFloor( m_dataFloor.id );

				MainToolkit.network.Request( csGetLadderRewardMsg, MessageID.SCGetLadderReward );
			}
		}

		// 编码翻牌奖励
		static string EncodeReward( TaskReward reward )
		{
			// Type as its int value, then id, count and uniqueID joined by commas, which is the
			// layout DecodeReward splits.
			string rewardString = string.Format( "{0},{1},{2},{3}", (int)reward.type, reward.id, reward.count, reward.uniqueID );
			return rewardString;
		}
		// 解码翻牌奖励
		static TaskReward DecodeReward( string input )
		{
			// A field that is missing or fails to parse keeps the value of a fresh TaskReward. For
			// example, "1,42" sets only type and id, and the count is written to _count directly.
			string[] infos = input.Split( ',' );
			int n;
			TaskReward rewardInfo = new TaskReward( );
			if ( infos.Length > 0 && int.TryParse( infos[0], out n ) )
				rewardInfo.type = (TaskReward.RewardType)n;
			if ( infos.Length > 1 && int.TryParse( infos[1], out n ) )
				rewardInfo.id = n;
			if ( infos.Length > 2 && int.TryParse( infos[2], out n ) )
				rewardInfo._count = n;
			if ( infos.Length > 3 && !string.IsNullOrEmpty( infos[3] ) )
				rewardInfo.uniqueID = infos[3];

			return rewardInfo;
		}

		// 保存到本地
		public static void SaveToLocalMachine( SkyNode node, bool isKeepFile )
		{
			// Saves the floor id, the arrived flag and, only for a node SetMonsterGroup has marked
			// modified, the group id. They are stored as JSON in player prefs, and the prefs are
			// flushed only when isKeepFile is true.
			Dictionary<string, string> dicStrings = new Dictionary<string, string>();
			
			dicStrings["id"] = node.floor.ToString();

			// 怪物组
			if ( node.modified )
				dicStrings["mgroupId"] = node.mgroupId.ToString();

			// 脏记录
			dicStrings["dirty"] = node.isArrived.ToString();

			// Same key layout that ReadFromLocalMachine(int) builds, so the two must change
			// together.
			string strKey = string.Format( "SkyPath.R{0}.P{1}.N{2}", PlayerManager.GetInstance().serverId, PlayerManager.GetInstance().playerId, node.m_floor );
			string strValue = Strings.KeyValues2Json( dicStrings, false );
			RecordManager.instance.playerPrefs.SetString( strKey, strValue );
			if ( isKeepFile )
			{
				RecordManager.instance.playerPrefs.Save();
			}
		}
		// 本地读取
		public static SkyNode ReadFromLocalMachine( int floor )
		{
			// Returns null when no record is saved, and Init then makes a fresh node. A parsable
			// mgroupId rebuilds the node with that group; otherwise a new random group is drawn.
			string strKey = string.Format( "SkyPath.R{0}.P{1}.N{2}", PlayerManager.GetInstance().serverId, PlayerManager.GetInstance().playerId, floor );
			string strValue = RecordManager.instance.playerPrefs.GetString( strKey, string.Empty );
			if ( string.IsNullOrEmpty( strValue ) )
				return null;

			JToken j_dat = JsonConvert.DeserializeObject( strValue ) as JToken;

			// 怪物组
			SkyNode node; int val;
			// A missing key gives a null string, which TryParse rejects.
			if ( int.TryParse( j_dat.Value<string>( "mgroupId" ), out val ) )
				node = new SkyNode( floor, val );
			else
				node = new SkyNode( floor );

			// 脏记录
			bool bval; string strSub;
			strSub = j_dat.Value<string>( "dirty" );
			// The isArrived setter only ever turns the flag on, so a saved false changes nothing.
			if ( bool.TryParse( strSub, out bval ) )
				node.isArrived = bval;

			return node;
		}

		
		// 调试信息
		public string dictstring
		{
			// Debug JSON for the floor. Fight floors list dungeon, group and boss; others get a
			// treasure label. The stat entry compares index with furthestFloor: equal is in
			// progress, higher is not opened and lower is completed.
			get
			{
				// 当前层数记录
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary["id"] = this.floor.ToString();

				// 类型
				if ( isMonsterSetted )
				{
					dictionary["FB_ID"] = dataFB.id.ToString();
					dictionary["MGroup"] = mgroupId.ToString();
					dictionary["boss"] = mainHero.name;
				}
				else
				{
					dictionary["Treasure"] = !isTower ? "惊喜_" + m_dataFloor.jumpCategory : "宝箱_" + subType;
				}

				// 脏记录
				dictionary["dirty"] = isArrived.ToString();

				// 状态
				dictionary["stat"] = ( (MyInt)index == SkyPath.instance.furthestFloor ) ? "进行中" : ( ( index >= (int)SkyPath.instance.furthestFloor ) ? "未开启" : "已完成" );

				string strDict = Strings.KeyValues2Json( dictionary, false );
				return strDict;
			}
		}


		private int m_floor;
		private ElviTix.TableUtility.TableTower m_dataFloor;
		private ElviTix.TableUtility.DungeonSchedule m_dataFB;
		/// <summary>
		/// Only written through isArrived, which never clears it.
		/// </summary>
		private bool m_bIsArrived;
		/// <summary>
		/// Set by SetMonsterGroup; decides whether SaveToLocalMachine stores the group id.
		/// </summary>
		private bool modified;
		private ElviTix.TableUtility.MonsterGroup tgMonsterGroup;
		private HeroStruct[] m_heroTeam;
		/// <summary>
		/// Index into m_heroTeam chosen by FindMonsters; 0 when no member is flagged.
		/// </summary>
		private int m_mainHeroIdx;
		private int m_cardCount;
		private int m_cardTotal;
		private TaskReward[] m_rewards_basic;
		private TaskReward[] m_rewards_click;
	}

	/// <summary>
	/// Passed to each FightEvt callback. reset and synced carry null, getReward carries the
	/// rewarded SkyNode, and the two error events carry the server result code.
	/// </summary>
	public enum SkyEvent
	{
		reset = 0,
		resetError,
		getReward,
		getRewardError,
		synced
	}

	public delegate void SkyPathEventCallback( SkyEvent evt, object data );

	// 获取节点
	public SkyNode GetNode( int index )
	{
		// Lookup by 0-based index that returns null out of range; the indexer below does no range
		// check.
		if ( index < 0 || index >= m_nodes.Length )
			return null;

		return m_nodes[index];
	}

	// 按编码获取节点
	public SkyNode this[int index]
	{
		get { return m_nodes[index]; }
	}
	
	// 获取当前关卡
	public SkyNode fightStage
	{
		get
		{
			// Null once furthestFloor reaches the node count, that is, after the top floor; with
			// 40 nodes, furthestFloor 40 gives null.
			return (int)furthestFloor >= m_nodes.Length ? null : m_nodes[(int)furthestFloor];
		}
	}
	// 获取当前层
	public SkyNode currentStage
	{
		get
		{
			// Clamped to the last node, so unlike fightStage it still returns a node past the top
			// floor.
			return m_nodes[furthestFloorIndex];
		}
	}
	// 获取已通过节点中最高层
	public SkyNode lastHighestFloor
	{
		get
		{
			// Clamped to the last index; Init sets lastCurFloor to the node count, which lands on
			// the top floor.
			return m_nodes[UnityEngine.Mathf.Min( m_nodes.Length - 1, m_lastCurFloor )];
		}
	}
	// 当前层对应的节点
	public SkyNode curFloorNode
	{
		get
		{
			// curFloor is 1-based, hence the minus one; 0 gives null.
			return GetNode( (int)m_curFloor - 1 );
		}
	}
	// 节点数量
	public int nodesCount
	{
		get
		{
			return m_nodes != null ? m_nodes.Length : 0;
		}
	}

	// 是否可以重置
	public bool canReset
	{
		// False while a reset reply is pending, so Reset cannot send a second request.
		get { return m_bResettingLadder == false && m_resetCountLeft > 0; }
	}

	// 通知结算
	public void NotifyFightResult( bool success, int timeCost )
	{
		// Only a win changes state. The floor after furthestFloor becomes curFloor if it is
		// higher, with this time; replaying that same floor keeps the time only if it is faster.
		// For example, curFloor 7 and furthestFloor 7 give nIndex 8, which sets curFloor 8.
		if ( success )
		{
			int nCur = (int)curFloor;
			int nIndex = (int)furthestFloor + 1;
			if ( nIndex > (int)curFloor )
			{
				m_curFloor = (MyInt)nIndex;
				m_curFloorTime = timeCost;
			}
			else if ( nIndex == (int)curFloor && timeCost < m_curFloorTime )
			{
				m_curFloorTime = timeCost;
			}

			// 广播
			if ( curFloor != (MyInt)nCur )
			{
				TaskDataProvider.instance.TriggerData( "R30", curFloor );
			}

			SkyNode skyNode = GetNode( (int)furthestFloor );
			// Floors 31 to 39 that are not treasure floors add a notice carrying the player name,
			// floor and time.
			if ( skyNode != null && skyNode.floor >= 31 && skyNode.floor <= 39 && !skyNode.isTreasure )
				DataManager.instance.noticeData.addNotice( string.Format( "{{'type':5,'items':[{{'dict':120103,'param1':'{0}','floor':{1},'time':{2}}}]}}", PlayerManager.GetInstance().playerName, skyNode.floor, timeCost ) );
		}
	}

	// 重置天梯
	public bool Reset( )
	{
		// Sets m_bResettingLadder before sending; HandleResetLadder clears it on success or
		// failure.
		if ( canReset == false )
			return false;

		m_bResettingLadder = true;

		CSResetLadder csResetLadderMsg = PacketDistributed.CreatePacket( MessageID.CSResetLadder ) as CSResetLadder;
		MainToolkit.network.Request( csResetLadderMsg, MessageID.SCResetLadder );

		return true;
	}

	// 剩余重置次数
	public int resetCountLeft
	{
		get { return m_resetCountLeft; }
	}
	// 已重置次数
	public int resetCount
	{
		get { return m_resetCount; }
	}

	// 获取通天塔重置价格
	public VipBase nextResetVip
	{
		get { return FindNextVIP2RaiseResetTime( HeroToolkit.vipBase ); }
	}
	// 查找重置次数更多，且编号最小的下一级VIP配置
	public static VipBase FindNextVIP2RaiseResetTime( VipBase vip )
	{
		if ( vip == null )
			return null;

		Dictionary<int, TableBase> allDatas = TableManager.GetInstance().GetDataPool( typeof(VipBase) );
		VipBase next = null;
		foreach ( TableBase a in allDatas.Values )
		{
			VipBase b = a as VipBase;
			if ( b.resetTimes > vip.resetTimes )
			{
				if ( next == null || next.id > b.id )
					next = b;
			}
		}

		return next;
	}

	/// <summary>
	/// Bit id-1 holds the hero, and set means alive; with no buffer yet, every hero counts as
	/// alive.
	/// </summary>
	public bool IsHeroAlive( int id )
	{
		if ( m_heroStat == null )
			return true;

		return m_heroStat.CheckBit( id - 1, true );
	}

	/// <summary>
	/// Empties the change list from the end and reports only heroes that are dead now, so a hero
	/// marked dead and then alive again is left out. Returns null when nothing changed.
	/// </summary>
	public LadderCopyInfo GetSummeryInfo()
	{
		if ( m_diedHeroChangedList.Count == 0 )
			return null;

		LadderCopyInfo copyInfo = new LadderCopyInfo();
		// 防止变化，需要倒序遍历删除
		for ( int nIdx = m_diedHeroChangedList.Count - 1; nIdx >= 0; nIdx-- )
		{
			int nHeroId = m_diedHeroChangedList[nIdx];
			m_diedHeroChangedList.RemoveAt( nIdx );

			if ( IsHeroAlive( nHeroId ) == false )
				copyInfo.AddDiedHeros( nHeroId );
		}

		return copyInfo;
	}

	/// <summary>
	/// Acts only during a ladder fight. byteCount becomes the number of bits missing for heroId,
	/// rounded up to whole bytes. For example, heroId 20 against 16 held bits needs 4 more bits,
	/// which gives 1 byte; with no buffer, heroId 10 gives 2 bytes.
	/// </summary>
	public void MarkHeroLife(int heroId, bool alive)
	{
		if(GGameLogic.gameState != FsmConfig.GameState.LADDER_GAME_ONGOING)
		{
			return;
		}
		int nIndex = heroId - 1;
		int byteCount = heroId - (  (m_heroStat != null) ? m_heroStat.lengthInBit : 0  );
		if(byteCount > 0)
		{
			int num3 = byteCount / 8;
			if(byteCount % 8 != 0)
			{
				num3 += 1;
			}
			byteCount = num3;
		}
		if(m_heroStat == null)
		{
			// A new buffer starts with every bit set, so all heroes begin alive.
			m_heroStat = new BitBuffer(new byte[byteCount], 1);
			for(int num4 = m_heroStat.lengthInBit - 1; num4 >= 0; num4--)
			{
				m_heroStat.SetBit(num4, true);
			}
		}
		else
		{
			if(byteCount > 0)
			{
				m_heroStat.Malloc(byteCount, true);
			}
		}
		// The XOR is true only when the stored state differs from alive, so repeating the same
		// state queues nothing.
		if(m_heroStat.CheckBit(nIndex, false) ^ alive)
		{
			m_heroStat.SetBit(nIndex, alive);
			m_diedHeroChangedList.Add(heroId);
		}
	}

	public static bool CheckHeroLife(int heroId)
	{
		// Outside a ladder fight, or without an instance, every hero counts as alive.
		return (GGameLogic.gameState != FsmConfig.GameState.LADDER_GAME_ONGOING) || s_instance == null || s_instance.IsHeroAlive(heroId);
	}

	// 预加载
	private SkyPath( )
	{
	}
	// 单例
	public static SkyPath instance
	{
		get { return s_instance; }
	}
	// The instance under the names callers use.
	public static SkyPath Instance { get { return s_instance; } }
	public static SkyPath singleton { get { return s_instance; } }
	public static SkyPath level { get { return s_instance; } }
	public static SkyPath GetInstance( ) { return s_instance; }
	// 创建
	public static void Create( )
	{
		// Builds and initialises the singleton only once; Destroy just drops the reference without
		// saving.
		if ( s_instance == null )
		{
			s_instance = new SkyPath();
			s_instance.Init();
		}
	}
	// 销毁
	public static void Destroy( )
	{
		if ( s_instance != null )
		{
			s_instance = null;
		}
	}

	// 天梯数据已同步
	public bool isValid
	{
		get { return m_bIsValid; }
	}
	// 天梯数据请求中
	public bool isRequesting
	{
		get { return m_bRequesting; }
	}

	// 初始化
	private void Init( )
	{
		// Reads the saved summary first, then makes one node per TableTower row, placed at floor
		// minus one. Table floors must therefore run from 1 to the row count, or an index falls
		// outside the array. Afterwards lastCurFloor and reachableFloor are set to the node count,
		// replacing any saved localStage.
		m_bRequesting = true;
		m_bIsValid = false;

		// 读取本地记录
		ReadFromLocalMachine();

		// 生成天梯数据
		Dictionary<int, TableBase> allDatas = TableManager.GetInstance().GetDataPool( typeof( TableTower ) );
		m_nodes = new SkyNode[allDatas.Count];
		foreach ( int floor in allDatas.Keys )
		{
			SkyNode skyNode = SkyNode.ReadFromLocalMachine( floor );
			if ( skyNode == null )
				skyNode = new SkyNode( floor );

			m_nodes[skyNode.index] = skyNode;
		}

		lastCurFloor = m_nodes.Length;
		reachableFloor = m_nodes.Length;
	}
	// 销毁
	void OnDestroy( )
	{
		SaveToLocalMachine( true );
	}

	// 向服务器请求天梯信息
	public void SyncLadderInfo( )
	{
		CSGetLadderInfo csGetLadderInfoMsg = PacketDistributed.CreatePacket( MessageID.CSGetLadderInfo ) as CSGetLadderInfo;

		MainToolkit.network.Request( csGetLadderInfoMsg, MessageID.SCGetLadderInfo );
		// Stays true until HandleGetLadderInfo runs.
		m_bRequesting = true;
	}

	// 更新当前关卡数据
	void UpdateCurrentFightStage( LadderFloorInfo info )
	{
		// The server floor is 1-based and is stored 0-based. Old furthestFloor 4 (floor 5) with
		// info.floor 6 raises OnDataChanged with 5 and 6.
		int floorOld = (int)m_furthestFloor + 1;
		m_furthestFloor = (MyInt)( info.floor - 1 );
		m_currentMGroupId = info.mgroupId;
		SkyPath.SkyNode fightStage = this.fightStage;
		// Null means past the top floor, so no group is assigned.
		if(fightStage != null)
	    {
			fightStage.SetMonsterGroup(m_currentMGroupId);
	    }
		if ( floorOld != info.floor )
		{
			TaskDataProvider.instance.OnDataChanged( "R30", floorOld, info.floor );
		}
	}
	// 处理消息：请求天梯数据详情
	public void HandleGetLadderInfo( SCGetLadderInfo msg )
	{
		// Clears the request flag whatever the result; on success each optional field overwrites
		// state only when present.
		m_bRequesting = false;
		int curFloorOld = (int)curFloor;
		if ( msg.result == 0 )
		{
			m_bIsValid = true;

			// 当前关卡数据更新
			if ( msg.hasFloorInfo )
				UpdateCurrentFightStage( msg.floorInfo );

			// 状态
			if ( msg.hasHeroStat )
				m_heroStat = new BitBuffer( msg.heroStat.ToByteArray(), 1 );

			// 重置次数
			if ( msg.hasResetCount )
			{
				m_resetCount = msg.resetCount;
				// The VIP reset allowance minus used resets, floored at 0; 3 allowed and 5 used
				// give 0.
				m_resetCountLeft = Mathf.Max( 0, HeroToolkit.vipData.resetTimes - msg.resetCount );
			}

			// 当前层
			if ( msg.hasCurFloor )
				m_curFloor = (MyInt)msg.curFloor;

			// 当前层用时
			if ( msg.hasCurFloorTime )
				m_curFloorTime = msg.curFloorTime;

			// 保存的最远层
			if ( msg.hasRealFurthestFloor )
				m_realFurthestFloor = (MyInt)msg.realFurthestFloor;
			
			// curFloorOld was taken before any field was applied.
			if ( (MyInt)curFloorOld != curFloor )
			{
				TaskDataProvider.instance.TriggerData( "R30", curFloor );
			}
			NotifyEvent( SkyEvent.synced, null );
		}
		else
		{
			LogManager.GetInstance().LogError( "同步天梯数据错误_" + msg.result, LogManager.ModuleFilter.Default );
		}
	}
	// 处理消息：领取天梯层奖励
	public void HandleGetLadderReward( SCGetLadderReward msg )
	{
		if ( msg.result == 0 )
		{
			List<TaskReward> listRewards = new List<TaskReward>();
			// Read before UpdateCurrentFightStage moves the fight floor, so the event and
			// realFurthestFloor refer to the floor just rewarded.
			SkyNode stage = this.fightStage;

			// 通关获得
			if ( msg.hasItems )
			{
				TaskManager.PutReward( msg.items, false, listRewards, "获取通天塔奖励" );
			}

			// 新选的怪
			if ( msg.hasFloorInfo )
				UpdateCurrentFightStage( msg.floorInfo );

			// 任务检测
			TaskDataProvider.instance.UpdateDatas( msg.taskDatas );
			// 保存的最远层
			if ( stage.isTower )
				m_realFurthestFloor = (MyInt)UnityEngine.Mathf.Max( stage.index + 1, (int)m_realFurthestFloor );

			NotifyEvent( SkyEvent.getReward, stage );
		}
		else
		{
			LogManager.GetInstance().LogError( "领取天梯奖励错误_" + msg.result, LogManager.ModuleFilter.Default );
			MsgCenter.ShowMessageIgnoreSame( msg.result, new string[0] );
			// Callers get the server result code as event data.
			NotifyEvent( SkyEvent.getRewardError, msg.result );
		}
	}
	// 处理消息：重置天梯
	public void HandleResetLadder( SCResetLadder msg )
	{
		// On success revives every hero bit, grants the reset items and moves the fight floor. It
		// then re-draws groups above the fight floor and updates both reset counters.
		if ( msg.result == 0 )
		{
			// 复活全部英雄
			if ( m_heroStat != null )
			{
				for ( int nIdx = m_heroStat.lengthInBit - 1; nIdx >= 0; nIdx-- )
				{
					m_heroStat.SetBit( nIdx, true );
				}
			}

			// 重置奖励
			TaskManager.PutReward( msg.items, false, null, "重置通天塔" );

			// 更新当前关卡
			if ( msg.hasFloorInfo )
				UpdateCurrentFightStage( msg.floorInfo );

			// 重置怪区怪物
			for ( int nIdx = (int)furthestFloor + 1; nIdx < m_nodes.Length; nIdx++ )
			{
				SkyNode node = m_nodes[nIdx];
				if ( node.needRandomMonsterGroup )
				{
					node.RandomMonsterGroup();
				}
			}
			// 任务检测
			TaskDataProvider.instance.UpdateDatas( msg.taskDatas );

			m_resetCount++;
			if ( m_resetCountLeft > 0 )
				m_resetCountLeft--;

			NotifyEvent( SkyEvent.reset, null );
		}
		else
		{
			LogManager.GetInstance().LogError( "重置天梯数据错误_" + msg.result, LogManager.ModuleFilter.Default );
			NotifyEvent( SkyEvent.resetError, msg.result );
		}

		// Cleared in both branches so canReset can allow another try.
		m_bResettingLadder = false;
	}

	// 获取事件回调
	public HashSet<SkyPathEventCallback> FightEvt
	{
		get { return m_callback; }
	}
	public HashSet<SkyPathEventCallback> EventOnSpkPathEvent { get { return FightEvt; } }
	public HashSet<SkyPathEventCallback> _eventCallback { get { return FightEvt; } }
	// 广播事件
	void NotifyEvent( SkyEvent evt, object data )
	{
		// Calls each registered callback; handlers must not add to or remove from FightEvt here,
		// since changing a HashSet during foreach throws.
		foreach ( SkyPathEventCallback ctrl in FightEvt )
		{
			ctrl( evt, data );
		}
	}

	// 读取数据
	void ReadFromLocalMachine( )
	{
		// Reads the summary record; a record that does not parse into a token leaves every field
		// as it is. Each value is applied only when present and valid.
		string strKey = string.Format( "SkyPath.R{0}.P{1}", PlayerManager.GetInstance().serverId, PlayerManager.GetInstance().playerId );
		string strValue = RecordManager.instance.playerPrefs.GetString( strKey, string.Empty );

		JToken j_dat = JsonConvert.DeserializeObject( strValue ) as JToken;
		if ( j_dat == null )
			return;

		string strSub;
		int n;

		strSub = j_dat.Value<string>( "localStage" );
		if ( int.TryParse( strSub, out n ) )
		{
			m_lastCurFloor = n;
		}

		strSub = j_dat.Value<string>( "mgroupId" );
		if ( int.TryParse( strSub, out n ) )
		{
			m_currentMGroupId = n;
		}

		strSub = j_dat.Value<string>( "heroStat" );
		if ( !string.IsNullOrEmpty( strSub ) )
		{
			m_heroStat = BitBuffer.Decode( strSub, 1 );
		}
	}
	// 保存数据
	public void SaveToLocalMachine( bool isKeepFile )
	{
		// 节点保存
		int nIdx;
		// Writes each node without flushing, then the summary, and flushes once at the end only
		// when isKeepFile is true.
		for ( nIdx = 0; nIdx < m_nodes.Length; nIdx++ )
		{
			if ( m_nodes[nIdx] != null )
			{
				SkyNode.SaveToLocalMachine( m_nodes[nIdx], false );
			}
		}
		// 天梯总体记录
		string strKey = string.Format( "SkyPath.R{0}.P{1}", PlayerManager.GetInstance().serverId, PlayerManager.GetInstance().playerId );
		Dictionary<string, string> eStagePushRewardData = new Dictionary<string, string>();
		// These keys match what ReadFromLocalMachine() reads.
		eStagePushRewardData["localStage"] = m_lastCurFloor.ToString();

		eStagePushRewardData["mgroupId"] = m_currentMGroupId.ToString();
		if ( m_heroStat != null )
			eStagePushRewardData["heroStat"] = BitBuffer.Encode( m_heroStat );

		string strValue = Strings.KeyValues2Json( eStagePushRewardData, false );
		RecordManager.instance.playerPrefs.SetString( strKey, strValue );
		if ( isKeepFile )
		{
			RecordManager.instance.playerPrefs.Save();
		}
	}
		
	// 调试信息
	public string dictstring
	{
		get
		{
			// 当前层数记录
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["fightStage"] = fightStage != null ? fightStage.dictstring : "null";

			// 怪物组
			dictionary["mgroupId"] = m_currentMGroupId.ToString();
			// 挂掉的英雄编号
			if ( m_heroStat != null )
			{
				string deadOnes = string.Empty;
				// Scans every bit and lists dead heroes as id_name, skipping ids with no unlocked
				// actor; the entry is left out when none are dead.
				for ( int nIdx = 0; nIdx < m_heroStat.lengthInBit; nIdx++ )
				{
					ActorData actorData = HeroManager.GetInstance().GetUnlockedActor( nIdx + 1 );
					if ( actorData == null )
						continue;

					if ( m_heroStat.CheckBit( nIdx, false ) == false  )
					{
						if ( string.IsNullOrEmpty( deadOnes ) == false )
							deadOnes += ",";

						deadOnes += string.Format( "{0}_{1}", nIdx + 1, actorData.name );
					}
				}

				if ( string.IsNullOrEmpty( deadOnes ) == false )
					dictionary["deadHeros"] = deadOnes;
			}

			string strDict = Strings.KeyValues2Json( dictionary, true );

			return strDict;
		}
	}

	// 天梯数据当前层（已开启的）
	public MyInt curFloor
	{
		get { return m_curFloor; }
	}
	// 当前层最佳用时
	public int curFloorTime
	{
		get { return m_curFloorTime; }
	}
	// 保存下来的最远层
	public MyInt realFurthestFloor
	{
		get { return m_realFurthestFloor; }
	}
	// 本地记录的层
	public int lastCurFloor
	{
		get { return m_lastCurFloor; }
		set { m_lastCurFloor = value; }
	}
	// 可到达的最高层
	public int reachableFloor
	{
		// Capped by realFurthestFloor, so the value Init sets only limits it from above.
		get { return UnityEngine.Mathf.Min( m_reachableFloor, (int)m_realFurthestFloor ); }
		set { m_reachableFloor = value; }
	}
	// 战斗层编码
	public MyInt furthestFloor
	{
		get { return m_furthestFloor; }
	}
	// furthestFloor对应的编码
	public int furthestFloorIndex
	{
		// Clamped so it stays a valid index past the top floor.
		get { return UnityEngine.Mathf.Min( m_nodes.Length - 1, (int)m_furthestFloor ); }
	}
	// Under the names the tower, chart and summary windows use.
	public int onTowerStageCount { get { return nodesCount; } }
	public MyInt currentRecord { get { return furthestFloor; } }
	public MyInt arrived { get { return furthestFloor; } }
	public MyInt highestArrived { get { return realFurthestFloor; } }
	public MyInt nodeCount { get { return furthestFloor; } }
	public int restageCount { get { return furthestFloorIndex; } }
	public int countOnTower { get { return lastCurFloor; } set { lastCurFloor = value; } }
	public SkyNode additionalNode { get { return fightStage; } }
	public SkyNode currentNode { get { return currentStage; } }
	public MyInt m_iSkyPathLevel { get { return curFloor; } }
	public MyInt stage { get { return curFloor; } }
	public int m_iFloorActionTime { get { return curFloorTime; } }
	public int highestTime { get { return curFloorTime; } }
	public bool isSyncFullInfo { get { return isValid && !isRequesting; } }
	public int restResetSRT { get { return m_resetCountLeft; } }
	public MyInt m_iCurLevel { get { return curFloor; } }
	public MyInt currentFloor { get { return curFloor; } }
	public MyInt RegisterCount { get { return curFloor; } }
	public bool m_bDirtyInfo { get { return isRequesting; } }
	public SkyNode serverBossNode { get { return fightStage; } }
	public SkyNode m_CurrentNode { get { return fightStage; } }
	// Floors below this index have had their first reward.
	public int highestRewarded { get { return (int)furthestFloor; } }

	SkyNode[] m_nodes;
	bool m_bIsValid;
	bool m_bRequesting;
	/// <summary>
	/// 1-based opened floor, set by the server or NotifyFightResult.
	/// </summary>
	MyInt m_curFloor;
	int m_curFloorTime;
	MyInt m_realFurthestFloor;
	/// <summary>
	/// 0-based index of the floor being fought; it can reach the node count, which fightStage turns
	/// into null.
	/// </summary>
	MyInt m_furthestFloor;
	int m_currentMGroupId;
	int m_lastCurFloor;
	int m_reachableFloor;
	bool m_bResettingLadder;
	int m_resetCountLeft;
	int m_resetCount;
	/// <summary>
	/// One bit per hero, bit id-1, where set means alive.
	/// </summary>
	BitBuffer m_heroStat;

	/// <summary>
	/// Handlers are added and removed through FightEvt and its other names.
	/// </summary>
	HashSet<SkyPathEventCallback> m_callback = new HashSet<SkyPathEventCallback>( );
	/// <summary>
	/// Heroes whose alive bit changed since the last GetSummeryInfo.
	/// </summary>
	List<int> m_diedHeroChangedList = new List<int>( );

	// 实例
	static SkyPath s_instance;
}
