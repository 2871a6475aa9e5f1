using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using com.elvitix.mo.message;

/// <summary>
/// 排行榜管理: the pages of each rank list, asked for with CSNGetRank and kept with the time they
/// came; the rankers met in them; and the player's own ranker with its recent battles.
/// </summary>
public class RankManager
{
	public delegate void RankListReciever(RankListPage page);
	public delegate void TimeOutCallback(RankMethod method, int page);

	/// <summary>
	/// 排行榜上的一个玩家 (or guild): its ranks in each list, and for the player the recent battles
	/// with their records, which can be kept on this machine.
	/// </summary>
	public class Ranker
	{
		public enum BattleRecordType
		{
			arena,
			godsWars,
		}

		const int RecentWarCount = 5;
		const string LocalKey = "RankManager.Ranker.";

		public int id;
		public string name = string.Empty;
		public int level;
		public int head;
		public int stars;
		public int m_Dan;
		public int fight;
		public int score;
		public int vip;
		public int title;
		public string gangName = string.Empty;
		public int sociatyID;
		public string prestige = string.Empty;
		// Values only some lists carry; the server puts them in the node's customer json.
		public int ranking;
		public int floor;
		public int time;
		public int winnedTime { get { return time; } }
		public int Victory;
		public int Defeat;
		public int HeadBox;
		public int gangRank;
		public string jobImgName = string.Empty;
		public string classLevelName = string.Empty;
		public int winCount;
		public int joinGuildNum;
		public string guildMasterName = string.Empty;
		public string gangPosition = string.Empty;
		public int iPersonCon;
		public int iGangCon;
		public int mHP;
		// The battle to replay for this ranker; 0 when there is none.
		public int record;
		public string mHPDesc = string.Empty;
		// The places the rank fell since the last list (the chart shows it when not 0).
		[JsonProperty("removeRank")]
		public int dropRank;
		[JsonIgnore]
		public PlayOffGroup playOffGroup;
		[JsonIgnore]
		public Action onLoad;
		[JsonProperty]
		Dictionary<RankMethod, int> mRanks = new Dictionary<RankMethod, int>();
		[JsonProperty]
		string[][] mRecentWars = new string[2][];
		SCBattleRecord[][] mRecords = { new SCBattleRecord[RecentWarCount], new SCBattleRecord[RecentWarCount] };

		public int pid { get { return id; } }
		public int personId { get { return id; } }
		public string Name { get { return name; } }
		public string nickname { get { return name; } }
		public string playerName { get { return name; } }
		public string displayName { get { return name; } }
		public string mName { get { return name; } }
		public int Level { get { return level; } }
		public int lv { get { return level; } }
		public int playerLevel { get { return level; } }
		public int mLevel { get { return level; } }
		public string icon { get { return head.ToString(); } }
		public string Icon { get { return icon; } }
		public string headName { get { return icon; } }
		public string playerIcon { get { return icon; } }
		public string mIcon { get { return icon; } }
		public string guild { get { return gangName; } }
		public string GuildName { get { return gangName; } }
		public string sociatyName { get { return gangName; } }
		public string mGangName { get { return gangName; } }
		public string playerClanName { get { return gangName; } }
		public int fightPower { get { return fight; } }
		public int team_score { get { return fight; } }
		public int Score { get { return score; } }
		public int value { get { return score; } }
		public int point { get { return score; } }
		public int arenaPoint { get { return score; } }
		public int mRankingPoint { get { return score; } }
		public int ContributionPoint { get { return score; } }
		public PlayOffGroup PlayoffGroup { get { return playOffGroup; } }
		public bool isSelf { get { return id == PlayerManager.GetInstance().playerId; } }
		public bool IsMyself { get { return isSelf; } }
		public int FightPower { get { return fight; } }
		public int arenaDynPtn { get { return score; } }
		public int grade { get { return m_Dan; } }
		public PlayOffGroup arenaSegmentInfo { get { return playOffGroup; } }
		/// <summary>
		/// The ranker's gang, from the gang values of the ranker.
		/// </summary>
		[JsonIgnore]
		public GangAbstract gangInfo
		{
			get
			{
				GangAbstract _gang = new GangAbstract();
				_gang.gangId = sociatyID;
				_gang.Name = gangName;
				_gang.President = guildMasterName;
				_gang.lv = level;
				_gang.memberCount = joinGuildNum;
				_gang.contribution = iGangCon;
				// the guild battle's points, the score of its charts
				_gang.gangHeat = score;
				return _gang;
			}
		}
		[JsonIgnore]
		public GangAbstract owner { get { return gangInfo; } }
		[JsonIgnore]
		public GangAbstract gang { get { return gangInfo; } }
		public int rank { get { return ranking; } }
		public int Index { get { return ranking; } }
		public int starLevel { get { return stars; } }
		public ElviTix.TableUtility.ArenaCfg difficulty { get { return ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ArenaCfg>(m_Dan); } }

		/// <summary>
		/// 1 when the last arena battle was won, -1 when lost, 0 when there is none.
		/// </summary>
		public int LastRecord
		{
			get
			{
				BRInfo[] _wars = RecentWarSituation(BattleRecordType.arena);
				return _wars.Length == 0 ? 0 : (_wars[0].result__ > 0 ? 1 : -1);
			}
		}

		/// <summary>
		/// The rank in a list, 0 when not ranked there.
		/// </summary>
		public int GetRank(RankMethod method)
		{
			int _rank;
			return mRanks.TryGetValue(method, out _rank) ? _rank : 0;
		}

		public void SetRank(RankMethod method, int rank)
		{
			mRanks[method] = rank;
		}

		public void RemoveRank(RankMethod method)
		{
			mRanks.Remove(method);
		}

		public void Update(PRankInfo info)
		{
			id = info.pid;
			name = info.name;
			stars = info.stars;
			head = info.head;
			m_Dan = info.danID;
			fight = info.fight;
		}

		/// <summary>
		/// Takes a rank list's node: its rank, the player's id, head, name and score, and the other
		/// values the server put in customer as a json object of this class's fields.
		/// </summary>
		public void Update(RankNode node, RankMethod method)
		{
			id = node.pid;
			head = node.phead;
			name = node.pname;
			score = node.winningNum;
			if (!string.IsNullOrEmpty(node.customer) && node.customer[0] == '{')
				JsonConvert.PopulateObject(node.customer, this);
			SetRank(method, node.rank);
		}

		/// <summary>
		/// The recent battles of a kind, newest first.
		/// </summary>
		public BRInfo[] RecentWarSituation(BattleRecordType type)
		{
			string[] _wars = mRecentWars[(int)type];
			if (_wars == null)
				return new BRInfo[0];
			BRInfo[] _infos = new BRInfo[_wars.Length];
			for (int _i = 0; _i < _wars.Length; _i++)
				_infos[_i] = new BRInfo().ParseFrom(Convert.FromBase64String(_wars[_i])) as BRInfo;
			return _infos;
		}

		public void SetRecentWarSituation(IList<BRInfo> records, BattleRecordType type)
		{
			int _count = Mathf.Min(records.Count, RecentWarCount);
			string[] _wars = new string[_count];
			for (int _i = 0; _i < _count; _i++)
				_wars[_i] = Convert.ToBase64String(records[_i].ToByteArray());
			mRecentWars[(int)type] = _wars;
			mRecords[(int)type] = new SCBattleRecord[RecentWarCount];
		}

		/// <summary>
		/// Puts a battle just fought in front of the recent ones, with its record when there is one.
		/// </summary>
		public void ResetRecentWarSituation(BRInfo war, SCBattleRecord record, BattleRecordType type)
		{
			List<BRInfo> _wars = new List<BRInfo>(RecentWarSituation(type));
			_wars.Insert(0, war);
			SCBattleRecord[] _records = mRecords[(int)type];
			SetRecentWarSituation(_wars, type);
			Array.Copy(_records, 0, mRecords[(int)type], 1, RecentWarCount - 1);
			mRecords[(int)type][0] = record;
		}

		/// <summary>
		/// The result of a recent battle: above 0 won, below 0 lost.
		/// </summary>
		public int RecentWarSituationResult(int index, BattleRecordType type)
		{
			BRInfo[] _wars = RecentWarSituation(type);
			return (index < _wars.Length && _wars[index].result__ > 0) ? 1 : -1;
		}

		public bool IsRecentWarDiffrent(BRInfo[] others, BattleRecordType type)
		{
			BRInfo[] _wars = RecentWarSituation(type);
			if (others == null || others.Length != _wars.Length)
				return true;
			for (int _i = 0; _i < _wars.Length; _i++)
			{
				if (_wars[_i].Time != others[_i].Time)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The records of the recent battles; an entry is null until it is fetched.
		/// </summary>
		public SCBattleRecord[] BattleRecord(BattleRecordType type)
		{
			return mRecords[(int)type];
		}

		public void SetRecentBattleRecord(int index, SCBattleRecord record, BattleRecordType type)
		{
			if (index >= 0 && index < RecentWarCount)
				mRecords[(int)type][index] = record;
		}

		public void SaveToLocalMachine()
		{
			PlayerPrefs.SetString(LocalKey + id, JsonConvert.SerializeObject(this));
			for (int _i = 0; _i < mRecords.Length; _i++)
				SaveRecordToLocalMachine((BattleRecordType)_i);
			PlayerPrefs.Save();
		}

		public void SaveRecordToLocalMachine(BattleRecordType type)
		{
			SCBattleRecord[] _records = mRecords[(int)type];
			for (int _i = 0; _i < _records.Length; _i++)
			{
				if (_records[_i] != null)
					PlayerPrefs.SetString(recordKey(type, _i), Convert.ToBase64String(_records[_i].ToByteArray()));
			}
			PlayerPrefs.Save();
		}

		public void GetRecordFromLocalMachine(BattleRecordType type)
		{
			SCBattleRecord[] _records = mRecords[(int)type];
			for (int _i = 0; _i < _records.Length; _i++)
			{
				string _saved = PlayerPrefs.GetString(recordKey(type, _i), string.Empty);
				if (_records[_i] == null && _saved.Length > 0)
					_records[_i] = new SCBattleRecord().ParseFrom(Convert.FromBase64String(_saved)) as SCBattleRecord;
			}
		}

		/// <summary>
		/// The ranker kept on this machine for a player, or null.
		/// </summary>
		public static Ranker GetFromLocalMachine(int id)
		{
			string _saved = PlayerPrefs.GetString(LocalKey + id, string.Empty);
			return _saved.Length == 0 ? null : JsonConvert.DeserializeObject<Ranker>(_saved);
		}

		string recordKey(BattleRecordType type, int index)
		{
			return LocalKey + id + "." + type + "." + index;
		}
	}

	/// <summary>
	/// 排行榜的一页, as SCNGetRank gave it.
	/// </summary>
	public class RankListPage
	{
		public RankMethod method;
		public int pageIndex;
		public int totalPages;
		public int total;
		/// <summary>The player's own rank in this list.</summary>
		public int myRank;
		public float timeStamp = -1;
		public List<Ranker> rankers = new List<Ranker>();

		public Ranker this[int index] { get { return rankers[index]; } }
		public RankMethod rankType { get { return method; } }
		public RankMethod mRankMethod { get { return method; } }
		public int PageIndex { get { return pageIndex; } }
		public int current { get { return pageIndex; } }
		public int mAttachUInt { get { return pageIndex; } }
		public int iTotalPage { get { return totalPages; } }
		public int MaxIndex { get { return totalPages - 1; } }
		public int last { get { return totalPages - 1; } }
		public int count { get { return rankers.Count; } }
		public int Count { get { return rankers.Count; } }
		public int mCount { get { return rankers.Count; } }
		public int itemsPerPage { get { return rankers.Count; } }
		public int downLoadCount { get { return rankers.Count; } }
		public int totalCount { get { return total; } }
		/// <summary>How many go to the play-offs: every player the list ranks.</summary>
		public int defend { get { return total; } }
		/// <summary>Rank index (from 0) of the page's first ranker.</summary>
		public int beginIdx { get { return rankers.Count > 0 ? rankers[0].GetRank(method) - 1 : 0; } }
		public int nRankBegin { get { return beginIdx; } }

		/// <summary>
		/// Makes the page old, so the next GetRankList asks the server again.
		/// </summary>
		public void ResetTimeStamp()
		{
			timeStamp = -1;
		}
	}

	static RankManager sInstance;

	Dictionary<RankMethod, Dictionary<int, RankListPage>> mPages = new Dictionary<RankMethod, Dictionary<int, RankListPage>>();
	Dictionary<int, Ranker> mRankers = new Dictionary<int, Ranker>();
	Ranker mSelfRanker;
	Ranker mViewRanker;
	/// <summary>The ranker whose battles are shown now (one looked at, else one's own).</summary>
	public Ranker viewRanker { get { return mViewRanker ?? mSelfInfo; } set { mViewRanker = value; } }

	public static RankManager Instance
	{
		get
		{
			if (sInstance == null)
				sInstance = new RankManager();
			return sInstance;
		}
	}

	public static RankManager instance { get { return Instance; } }
	public static RankManager inst { get { return Instance; } }
	public static RankManager s_Instance { get { return Instance; } }

	public static RankManager GetInstance()
	{
		return Instance;
	}

	public static void Destroy()
	{
		sInstance = null;
	}

	/// <summary>
	/// The player's own ranker.
	/// </summary>
	public Ranker mSelfInfo
	{
		get
		{
			int _id = PlayerManager.GetInstance().playerId;
			if (mSelfRanker == null || mSelfRanker.id != _id)
			{
				mSelfRanker = GetRanker(_id, RankMethod.rank_ladder);
				mSelfRanker.name = PlayerManager.GetInstance().mainPlayerName;
				mSelfRanker.GetRecordFromLocalMachine(Ranker.BattleRecordType.arena);
				mSelfRanker.GetRecordFromLocalMachine(Ranker.BattleRecordType.godsWars);
			}
			// the player's guild, which the guilds' lists find the player's own place by
			ElviTix.Sociaty.GangMember _member = ElviTix.Sociaty.SociatyManager.Instance == null ? null : ElviTix.Sociaty.SociatyManager.Instance.m_MyParty;
			mSelfRanker.sociatyID = _member == null ? 0 : _member.m_uID;
			return mSelfRanker;
		}
	}

	public Ranker myRank { get { return mSelfInfo; } }
	public Ranker myRanker { get { return mSelfInfo; } }
	public Ranker MyRanker { get { return mSelfInfo; } }
	public Ranker SelfRank { get { return mSelfInfo; } }
	public Ranker mSelf { get { return mSelfInfo; } }
	public Ranker m_mySelfRanker { get { return mSelfInfo; } }
	public Ranker ownerRanker { get { return mSelfInfo; } }
	public Ranker arenaRanker { get { return mSelfInfo; } }
	public Ranker ranker { get { return mSelfInfo; } }
	public Ranker BVCRanker { get { return mSelfInfo; } }
	public Ranker rankGold { get { return mSelfInfo; } }
	public Ranker CurrentRanker { get { return viewRanker ?? mSelfInfo; } }

	/// <summary>
	/// The ranker of a player, made when first met.
	/// </summary>
	public Ranker GetRanker(int id, RankMethod method)
	{
		Ranker _ranker;
		if (!mRankers.TryGetValue(id, out _ranker))
		{
			_ranker = new Ranker();
			_ranker.id = id;
			mRankers[id] = _ranker;
		}
		return _ranker;
	}

	public static void UpdateMyDanId(int danId)
	{
		Instance.mSelfInfo.m_Dan = danId;
	}

	/// <summary>
	/// When a page came (Time.realtimeSinceStartup), or -1 when it never did.
	/// </summary>
	public float CheckTimeStamp(RankMethod method, int page)
	{
		RankListPage _page = LocalRankList(method, page);
		return _page == null ? -1 : _page.timeStamp;
	}

	/// <summary>
	/// A page as it was last received, or null.
	/// </summary>
	public RankListPage LocalRankList(RankMethod method, int page)
	{
		Dictionary<int, RankListPage> _pages;
		RankListPage _page;
		if (mPages.TryGetValue(method, out _pages) && _pages.TryGetValue(page, out _page))
			return _page;
		return null;
	}

	/// <summary>
	/// Hands a page to reciever: the one kept here unless force is set or there is none, else the
	/// one the server sends; onTimeOut is called when the server answers with an error.
	/// </summary>
	public void GetRankList(RankMethod method, int page, bool force, RankListReciever reciever, float timeOut = 10, TimeOutCallback onTimeOut = null)
	{
		RankListPage _local = LocalRankList(method, page);
		if (!force && _local != null && _local.timeStamp >= 0)
		{
			reciever(_local);
			return;
		}
		CSNGetRank _request = PacketDistributed.CreatePacket(MessageID.CSNGetRank) as CSNGetRank;
		_request.RankType = (int)method;
		_request.Page = page;
		MainToolkit.Instance.Request(_request, MessageID.SCNGetRank, (int _error, object _data) =>
		{
			SCNGetRank _reply = _data as SCNGetRank;
			if (_error != 0 || _reply == null)
			{
				if (onTimeOut != null)
					onTimeOut(method, page);
				return;
			}
			reciever(takePage(_reply));
		});
	}

	RankListPage takePage(SCNGetRank reply)
	{
		RankListPage _page = new RankListPage();
		_page.method = (RankMethod)reply.RankType;
		_page.pageIndex = reply.Page;
		_page.totalPages = reply.MaxPage;
		_page.total = reply.RankTotal;
		_page.timeStamp = Time.realtimeSinceStartup;
		for (int _i = 0; _i < reply.NodesCount; _i++)
		{
			RankNode _node = reply.NodesList[_i];
			Ranker _ranker = GetRanker(_node.pid, _page.method);
			_ranker.Update(_node, _page.method);
			_page.rankers.Add(_ranker);
		}
		if (reply.HasMyself)
		{
			_page.myRank = reply.Myself.rank;
			mSelfInfo.SetRank(_page.method, reply.Myself.rank);
		}
		Dictionary<int, RankListPage> _pages;
		if (!mPages.TryGetValue(_page.method, out _pages))
		{
			_pages = new Dictionary<int, RankListPage>();
			mPages[_page.method] = _pages;
		}
		_pages[_page.pageIndex] = _page;
		return _page;
	}

	/// <summary>
	/// 季后赛分组 of a season rank, from how many players go to the play-offs: the first third are
	/// rewarded, the second third may raise their win rate, the rest get the insurance.
	/// </summary>
	public PlayOffGroup GetPlayOffGroup(int rank, int playoffRank)
	{
		if (rank <= 0 || playoffRank <= 0)
			return PlayOffGroup.GROUP_NO;
		if (rank * 3 <= playoffRank)
			return PlayOffGroup.GROUP_REWARD;
		if (rank * 3 <= playoffRank * 2)
			return PlayOffGroup.GROUP_PROMOTE;
		return PlayOffGroup.GROUP_INSURANCE;
	}

	/// <summary>
	/// Fetches a battle's replay from where the server keeps it; null when it can't be had.
	/// </summary>
	public static SCBattleRecord GetBattleRecordFromRemote(string url)
	{
		try
		{
			using (System.Net.Http.HttpClient _client = new System.Net.Http.HttpClient())
			{
				byte[] _data = _client.GetByteArrayAsync(url).Result;
				return new SCBattleRecord().ParseFrom(_data) as SCBattleRecord;
			}
		}
		catch (Exception)
		{
			return null;
		}
	}
}
