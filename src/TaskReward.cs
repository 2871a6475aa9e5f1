/*
 * Models one reward, either a typed reward (item, hero or artifact) or a player-attribute reward
 * such as coins or experience, and builds such rewards from RewardMsg messages, item groups, JSON
 * tokens and task definitions. The two kind fields exclude each other through their setters, and
 * count may scale the stored amount by the player's level. Display helpers resolve names,
 * descriptions, icons, box sprites and a quality tier from table data and PlayerProperty, and
 * catch exceptions by returning empty or default strings. ArrangeRewards splits a list into
 * weighted buckets, while CollectReward and TryCombieReward merge rewards that share type,
 * attribute and id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.elvitix.mo.message;

[System.Reflection.Obfuscation(Exclude = true)]
public class TaskReward
{
	public static List<TaskReward> rewardsCollector;

	private RewardType _type;
	/// <summary>
	/// Raw stored amount. Read count instead where the displayed amount is wanted, because count
	/// may scale this value.
	/// </summary>
	public int _count;
	private PlayerAttType _attType;

	/// <summary>
	/// Meaning depends on the kind: an item or equipment id, a hero unique id, a packed artifact id
	/// (artifactId * 100 + level), or the attribute entry's uniqueId for player_heads.
	/// </summary>
	public int id;
	/// <summary>
	/// Set for equipment rewards. A non-empty value stops TryCombieReward from merging this reward.
	/// </summary>
	public string uniqueID;

	public TaskReward ()
	{
	}

	public RewardType type {
		// Setting any real type clears the attribute kind, and the attType setter does the
		// reverse, so at most one of the two is ever set through the setters.
		set {
			_type = value;
			if (_type != RewardType.none)
				this._attType = PlayerAttType.player_none;
		}
		
		get {
			return _type;
		}
	}

	public int count {
		get {
			// Dynamic experience stores a multiplier. For example, _count 3 with a LevelUp row
			// whose dynamicExp is 20 at the player's level gives 60, and a missing row gives 0.
			if (_attType == PlayerAttType.player_exp_dynamic) {
				ElviTix.TableUtility.LevelUp data = ElviTix.TableUtility.TableManager.GetInstance ().GetData<ElviTix.TableUtility.LevelUp> ((int)PlayerManager.GetInstance ().Level);
				return data != null ? data.dynamicExp * _count : 0;
			} else
				return _count;
		}
	}

	public PlayerAttType attType {
		set {
			_attType = value;
			if (_attType != PlayerAttType.player_none)
				this._type = RewardType.none;
		}
		get {
			return _attType;
		}
	}


	/// <summary>
	/// True only for item rewards whose ItemBase row has item_type 2 or 3. Missing rows and other
	/// kinds give false.
	/// </summary>
	public bool IsFragment {
		get {
			if (_type != RewardType.item)
				return false;
			ItemBase data = ElviTix.TableUtility.TableManager.GetInstance ().GetData<ItemBase> (id);
			if (data == null)
				return false;

			return data.item_type == 2 || data.item_type == 3;
		}
	}

	/// <summary>
	/// Goes through the setters and stores the computed count in _count, so a dynamic-exp reward's
	/// copy holds the scaled value. CloneRaw keeps the raw fields instead.
	/// </summary>
	public TaskReward Copy ()
	{
		TaskReward reward = new TaskReward ();
		reward.type = type;
		reward._count = count;
		reward.id = id;
		reward.uniqueID = uniqueID;
		reward.attType = attType;
		return reward;
	}


	/// <summary>
	/// Copies the backing fields directly, so _count stays unscaled and the setters' clearing logic
	/// is bypassed.
	/// </summary>
	public TaskReward CloneRaw ()
	{
		TaskReward reward = new TaskReward ();
		reward._type = _type;
		reward._attType = _attType;
		reward._count = _count;
		reward.id = id;
		reward.uniqueID = uniqueID;
		return reward;
	}

	/// <summary>
	/// Returns null for a null message. Otherwise it reads attribute entries first, then items,
	/// equipment, heroes and artifacts, each time using the message's matching count field as the
	/// number of list entries to read.
	/// </summary>
	public static List<TaskReward> GetRewards (RewardMsg rmsg)
	{
		if(rmsg == null)
			return null;
		List<TaskReward> list = new List<TaskReward>();
		for (int i = 0; i < rmsg.attType; i ++) {
			AttStruct att = rmsg.AttList[i];
			TaskReward reward = new TaskReward();
			reward.type = RewardType.none;
			reward.attType = (PlayerAttType)att.type;
			if(reward.attType == PlayerAttType.player_heads)
				reward.id = att.uniqueId;
			else if(reward.attType == PlayerAttType.player_diamond)
				reward._count = att.uniqueId - (int)PlayerManager.GetInstance().MaxGem;
			else if(reward.attType == PlayerAttType.player_coin)
				reward._count = att.uniqueId - (int)PlayerManager.GetInstance().MaxCoin;
            else
				reward._count = att.uniqueId;
			// Only attribute rewards with a positive amount are kept. player_heads sets id and not
			// _count, and is kept as well.
			if(reward._count > 0 || reward.attType == PlayerAttType.player_heads)
				list.Add(reward);
		}

		for (int i = 0; i < rmsg.itemsType; i ++) {
			ItemInfo item = rmsg.ItemsList[i];
			TaskReward reward = new TaskReward();
			reward.type = RewardType.item;
			reward.id = item.itemId;
			reward._count = item.count;
			list.Add(reward);
		}
		for (int i = 0; i < rmsg.equipType; i ++) {
			EquipmentInfo item = rmsg.EquipList[i];
			TaskReward reward = new TaskReward();
			// Equipment is stored as an item of count 1 that carries its uniqueID, which keeps
			// separate pieces from merging.
			reward.type = RewardType.item;
			reward.id = item.EquipId;
			reward._count = 1;
			reward.uniqueID = item.uniqueId;
			list.Add(reward);
		}
		
		for (int i = 0; i < rmsg.heroType; i ++) {

			RewardHero item = rmsg.HeroList[i];
			TaskReward reward = new TaskReward();

			reward.type = RewardType.hero;
			reward.id = item.uniqueId;
			reward._count = 1;
			list.Add(reward);
		}

		for (int i = 0; i < rmsg.artifactType; i ++) {
			ArtifactInfo item = rmsg.ArtifactList[i];
			TaskReward reward = new TaskReward();
			reward.type = RewardType.artifact;
			// Packs the level into the last two decimal digits. Artifact 7 at level 3 becomes 703,
			// and Quality reads the level back with id % 100.
			reward.id = item.artifactId * 100 + item.artifactLevel;
			reward._count = 1;
			list.Add(reward);
		}

		return list;
	}

	/// <summary>
	/// Returns null for player_none. Any other attribute is built through the attType setter, which
	/// leaves type as none.
	/// </summary>
	public static TaskReward NewReward (PlayerAttType att, int count, int id = 0)
	{
		if (att != PlayerAttType.player_none) {
			TaskReward reward = new TaskReward ();
			reward.attType = att;
			reward._count = count;
			reward.id = id;
			return reward;
		}
		return null;
	}

	public static TaskReward NewReward (int itemId, int count)
	{
		TaskReward reward = new TaskReward ();
		reward.type = RewardType.item;
		reward.id = itemId;
		reward._count = count;
		return reward;
	}

	/// <summary>
	/// Sort 1 builds a hero from ig.itemId and sort 2 builds an item from ig.item. Both multiply
	/// ig.num[index] by times, and any other sort returns null.
	/// </summary>
	public static TaskReward NewReward(ItemGroup ig, int index, int times = 1)
	{
		if(ig == null)
			return null;
		TaskReward ret = null;
		if (ig.sort == 1) {
			ret = new TaskReward ();
			ret.type = RewardType.hero;
			ret.id = ig.itemId [index];
			ret._count = ig.num [index] * times;
		} else if (ig.sort == 2) {
			ret = new TaskReward ();
			ret.type = RewardType.item;
			ret.id = ig.item [index];
			ret._count = ig.num [index] * times;
		}
		
		return ret;
	}

	/// <summary>
	/// Entries whose token has an unknown type or throws while parsing stay null in the returned
	/// array, so its length always equals jarr.Count.
	/// </summary>
	public static TaskReward[] NewRewards(JArray jarr)
	{
		if(jarr == null)
			return null;

		TaskReward[] list = new TaskReward[jarr.Count];
		for(int i = 0; i < list.Length; i ++)
		{
			list[i] = NewReward(jarr[i]);
		}
		return list;
	}

	public static TaskReward[] NewRewards(JsonRward jr)
	{
		if(jr == null)
			return null;
		return NewRewards(jr.rewards);
	}

	public static TaskReward NewReward(JToken token)
	{
		try{
			TaskReward reward = new TaskReward();
			string rname = token.Value<string>("type");
			RewardType rt;
			PlayerAttType att;
			// The name is tried as a RewardType first and then as a PlayerAttType. A name matching
			// neither returns null.
			if(MainToolkit.TryCaseEnum(rname, out rt))
			{
				reward.type = rt;
				reward.attType = PlayerAttType.player_none;
			}else if(MainToolkit.TryCaseEnum(rname, out att))
			{
				reward.attType = att;
				reward.type = RewardType.none;
			}
			else
				return null;
			reward._count = token.Value<int>("count");
			reward.id = token.Value<int>("id");
			reward.uniqueID = token.Value<string>("uniqueID");
			return reward;
		}
		catch (System.Exception exception)
		{
			LogManager.GetInstance().LogException(exception.Message, exception);
			return null;
		}
	}


	/// <summary>
	/// Returns one array per weight. Each weight's share is weight / sum, and minD, the smallest
	/// share, sets a minimum piece size. A zero or negative smallest share falls back to 1 / count.
	/// </summary>
	public static TaskReward[][] ArrangeRewards(List<TaskReward> rewards, float[] weight)
	{
		float weightSum = 0;
		for(int i = 0; i < weight.Length; i ++){
			weightSum += weight[i];
		}
		int count = weight.Length;
		float[] weightPercent = new float[count];
		float minD = -1;
		for (int i = 0; i < count; i ++) {
			weightPercent[i] = weight[i] / weightSum;
			if(minD < 0 || minD > weightPercent[i])
				minD = weightPercent[i];
		}
		if(minD <= 0)
			minD = 1.0f / count;

		Dictionary<int, int> offsets = new Dictionary<int, int>();
		List<TaskReward>[] sortedRewards = new List<TaskReward>[count];
		for(int i = 0;i < sortedRewards.Length; i ++)
			sortedRewards[i] = new List<TaskReward>() ;

		// Walks the rewards from last to first. Rewards with count 1 or less are dealt round-robin
		// per reward type, going downward from the last bucket: with 3 buckets, successive items
		// land in buckets 2, 1, 0, 2.
		for(int i = rewards.Count-1; i >= 0; i --){
			TaskReward r = rewards[i];
			// 单个物品不做分割
			if(r.count <= 1)
			{
				int offset = (offsets.ContainsKey((int)r.type) ? (offsets[(int)r.type] - 1 + count) : (count -1)) % count;
				offsets[(int)r.type] = offset; 
				sortedRewards[offset].Add(r);
				continue;
			}

			// Larger rewards are split over the buckets from last to first, alternating floor and
			// ceil of the share. Each piece is at least countMin and at most the remainder, and
			// bucket 0 takes what is left. Weights {1,1,2} and count 10 give countMin 2 and pieces
			// 5, 3 and 2.
			int curTotal = 0;
			int countMin  = Mathf.Max(1, Mathf.FloorToInt(r.count * minD));
			bool b = true;
			for(int j = count - 1; j >= 0; j--){
				TaskReward nr = r.Copy();
				if(j == 0)
				{
					nr._count = r.count - curTotal;
				}
				else if(b)
				{
					nr._count = Mathf.Min(r.count-curTotal, Mathf.Max(countMin, Mathf.FloorToInt(r.count*weightPercent[j])));
					b = false;
				}
				else
				{
					nr._count = Mathf.Min(r.count-curTotal, Mathf.Max(countMin, Mathf.CeilToInt(r.count*weightPercent[j])));
					b = true;
				}
				curTotal += nr._count;
				// A zero piece means the amount is used up, so the split stops and no empty copy
				// is added.
				if(nr._count == 0)
					break;
				
				sortedRewards[j].Add(nr);
				
			}
		}
		TaskReward[][] ret = new TaskReward[count][];
		for (int i = count-1; i >= 0; i --) 
			ret[i] = sortedRewards[i].ToArray();
		
		return ret;
	}






	public static TaskReward NewReward(string json)
	{
		// The whole string is parsed before the JToken overload runs, and that overload handles
		// the type names and its own exceptions.
		JToken reward = (JToken)JsonConvert.DeserializeObject(json);
		return NewReward(reward);
	}

	public ulong Index
	{
		get{
			// Packs the type, the attType and the id into one merge key, so attribute rewards of
			// equal ids (coins and diamonds, both id 0) keep apart.
			return (((ulong)type) << 48) | (((ulong)attType) << 32) | (uint)id;
		}
	}

	public string Name{
		get{
			// Attribute rewards take their names from PlayerProperty. A missing item or hero row
			// throws inside the switch, and the catch turns that into an empty string, while a
			// missing artifact row gives an empty string directly.
			try{
				string ret;
				if(attType != PlayerAttType.player_none)
				{
					ret = PlayerProperty.NameOfPlayerAtt(attType, id);
				}
				else{
					switch(type){
						case RewardType.item:
						{
							ItemBase item1t = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), id) as ItemBase;
							ret = Strings.LookUpDictionary(item1t.item_name);
						}
						break;
						case RewardType.hero:
						{
							HeroBase hero = TableManager.GetInstance().GetDataByKey(typeof(HeroBase), id) as HeroBase;
							ret = Strings.LookUpDictionary(hero.hero_name);
						}
						break;
						case RewardType.artifact:
						{
							ArtifactBase ab = TableManager.GetInstance().GetDataByKey(typeof(ArtifactBase), id) as ArtifactBase;
							ret = ab != null ? Strings.LookUpDictionary(ab.artifact_name) : string.Empty;
						}
						break;
						default:
							ret = string.Empty;
							break;
					}
				}
				return ret;
			}
			catch (System.Exception exception)
			{
				LogManager.GetInstance().LogException(exception.Message, exception);
				return string.Empty;
			}
		}
	}

	public string ShortDescript{
		get{
			return GetDescript(this, string.Empty);
		}
	}

	public static string GetDescript(TaskReward reward, string defaultDescript)
	{
		try{
			string ret;
			// The reward is registered as "reward" on the shared process before the text is built,
			// because GetComplateString resolves the backtick-delimited parts of the text against
			// that same process.
			TaskDataProvider.process.DeclareCustom(new RewardVisitor("reward", reward));
			if(reward.attType != PlayerAttType.player_none)
			{
				ret = PlayerProperty.DescriptOfPlayerAtt(reward.attType, reward.id);
			}
			else{
				switch(reward.type){
					case RewardType.item:
					{
						ItemBase item1t = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), reward.id) as ItemBase;
						ret = Strings.LookUpDictionary(item1t.item_desciption1);
					}
					break;
					case RewardType.hero:
					{
						HeroBase hero = TableManager.GetInstance().GetDataByKey(typeof(HeroBase), reward.id) as HeroBase;
						ret = Strings.LookUpDictionary(hero.hero_desciption);
					}
					break;
					case RewardType.artifact:
					{
						ArtifactBase ab = TableManager.GetInstance().GetDataByKey(typeof(ArtifactBase), reward.id) as ArtifactBase;
						// Unlike Name, a missing artifact row or an unknown type returns the
						// caller's defaultDescript rather than an empty string.
						ret = ab != null ? Strings.LookUpDictionary(ab.artifact_description1) : defaultDescript;
					}
					break;
					default:
						ret = defaultDescript;
						break;
				}
			}
			ret = Strings.GetComplateString(ret, '`', '`', TaskDataProvider.process);
			return ret;
		}
		catch (System.Exception exception)
		{
			LogManager.GetInstance().LogException(exception.Message, exception);
			return defaultDescript;
		}
	}

	/// <summary>
	/// Attribute tiers are either fixed or derived from count and clamped to 1 to 5. For coins,
	/// 1200 gives (1199) / 501 = 2, while 100 gives 0 and clamps to 1. For experience, 56 gives 55
	/// / 11 = 5.
	/// </summary>
	public int Quality{
		get{
			if(attType != PlayerAttType.player_none)
			{
				switch(attType)
				{
					case PlayerAttType.player_heads:
						return 5;
					case PlayerAttType.player_exp:
						return Mathf.Clamp((count-1)/11, 1, 5);
					case PlayerAttType.player_coin:
						return Mathf.Clamp((count-1)/501, 1, 5);
					case PlayerAttType.player_diamond:
						return 11;
					case PlayerAttType.player_ach:
						return Mathf.Clamp((count-1)/11, 1, 5);
					case PlayerAttType.player_energy:
						return Mathf.Clamp((count-1)/25, 1, 5);
					case PlayerAttType.player_gang_contribution:
						return 2;
					case PlayerAttType.player_gang_feats:
						return 6;

					case PlayerAttType.player_bagsize:
						return 6;
					case PlayerAttType.gang_wealth:
						return 1;
					case PlayerAttType.gang_darkFire:
						return 9;
					case PlayerAttType.player_dispatch_exp:
						return 1;

					default:
						return 0;
				}
			}
			else{
				switch(type){
					case RewardType.item:
						{
							ItemBase data =  TableManager.GetInstance().GetDataByKey(typeof(ItemBase), id) as ItemBase;
							return data != null ? data.item_quality : 0;
						}
					case RewardType.hero:
						{
							HeroBase hb =  TableManager.GetInstance().GetData<HeroBase>(id);
							// A missing hero row gives tier 1, while a missing item row gives 0.
							return hb != null ? hb.hero_quality : 1;
						}
					case RewardType.artifact:
						return id%100;
					default:
						return 0;
				}
			}
		}
	}

	// This reward's icon and box sprite names.
	public string[] GetIconAndBox() { return GetIconAndBox(this); }

	/// <summary>
	/// Element 0 is the icon and element 1 the box sprite. On any exception both are set to empty
	/// strings, so callers always receive two entries.
	/// </summary>
	public static string[] GetIconAndBox(TaskReward reward)
	{
		string[] ret = new string[2];
		try {
			if (reward.attType != PlayerAttType.player_none) {
				ret [0] = PlayerProperty.IconOfPlayerAtt (reward.attType, reward.id);
				switch (reward.attType) {
					case PlayerAttType.player_heads:
						ret [1] = "general.heroheadhighlight_lv4";
							break;
					default:
							// Tiers above 5 (diamonds, gang feats, bag size, dark fire) pass true
							// as the box flag, while typed rewards pass true only for heroes.
							ret [1] = Formatter.ReflectLevelBoxSpr (reward.Quality, reward.Quality > 5);
							break;
				}
			} else {
				switch (reward.type) {
						case RewardType.item:
						{
							ItemBase item1t = TableManager.GetInstance ().GetDataByKey (typeof(ItemBase), reward.id) as ItemBase;
							ret [0] = item1t.item_icon;
						}
							break;
						case RewardType.hero:
						{
							HeroStruct hero = new HeroStruct (reward.id);
							ret [0] = hero.isValid ? hero.card.card_icon : string.Empty;
						}
							break;
						case RewardType.artifact:
						{
							ArtifactBase ab = TableManager.GetInstance ().GetDataByKey (typeof(ArtifactBase), reward.id) as ArtifactBase;
							ret [0] = ab != null ? ab.artifact_icon : string.Empty;
						}
							break;
				}
				ret [1] = Formatter.ReflectLevelBoxSpr (reward.Quality, reward.type == RewardType.hero);
			}
		}
		catch (System.Exception exception)
		{
			LogManager.GetInstance().LogException(exception.Message, exception);
			ret [0] = string.Empty;
			ret [1] = string.Empty;
		}
		return ret;
	}

	/// <summary>
	/// Starts from defaultIcon and replaces it only when a lookup yields something: a non-empty
	/// attribute icon, an existing item row, a valid hero or an artifact row.
	/// </summary>
	public static string GetIcon ( TaskReward reward, string defaultIcon)
	{
		try{
			string icon = defaultIcon;
			if(reward.attType != PlayerAttType.player_none)
			{
				string icon1 = PlayerProperty.IconOfPlayerAtt(reward.attType, reward.id);
				if(!string.IsNullOrEmpty(icon1))
					icon = icon1;
			}
			else{
				switch(reward.type){
					case RewardType.item:
						{
							ItemBase data =  TableManager.GetInstance().GetDataByKey(typeof(ItemBase), reward.id) as ItemBase;
							if(data != null)
								icon = data.item_icon;
						}
						break;
					case RewardType.hero:
						{
							HeroStruct hs = new HeroStruct(reward.id);
							if(hs.isValid)
								icon = hs.card.card_icon;
						}
						break;
					case RewardType.artifact:
						{
							ArtifactBase data =  TableManager.GetInstance().GetDataByKey(typeof(ArtifactBase), reward.id) as ArtifactBase;
							icon = data != null ? data.artifact_icon : defaultIcon;
						}
						break;
					default:
						icon = defaultIcon;
						break;
				}
			}
			return icon;
		}
		catch (System.Exception exception)
		{
			LogManager.GetInstance().LogException(exception.Message, exception);
			return defaultIcon;
		}
	}


	/// <summary>
	/// Uses id 0 for the attribute icon and returns null for player_none.
	/// </summary>
	public static string GetSampleIcon(PlayerAttType attType)
	{
		string icon = null;
		if(attType != PlayerAttType.player_none)
		{
			icon = PlayerProperty.IconOfPlayerAtt(attType, 0);
		}
		return icon;
	}

	public static string GetName ( TaskReward reward )
	{
		return GetName(reward, string.Empty);
	}

	/// <summary>
	/// An unknown type keeps defaultName. A missing artifact row gives an empty string, and a
	/// missing hero row throws and falls back to defaultName.
	/// </summary>
	public static string GetName ( TaskReward reward, string defaultName)
	{
		try{
			string name = defaultName;
			if(reward.attType != PlayerAttType.player_none)
			{
				name = PlayerProperty.NameOfPlayerAtt(reward.attType, reward.id);
			}
			else{
				switch(reward.type){
					case RewardType.item:
						{
							ItemBase data =  TableManager.GetInstance().GetDataByKey(typeof(ItemBase), reward.id) as ItemBase;
							if(data != null)
								name = Strings.LookUpDictionary(data.item_name);
						}
						break;
					case RewardType.hero:
						{
							HeroBase hb =  TableManager.GetInstance().GetDataByKey(typeof(HeroBase), reward.id) as HeroBase;
							name = Strings.LookUpDictionary(hb.hero_name);
						}
						break;
					case RewardType.artifact:
						{
							ArtifactBase data =  TableManager.GetInstance().GetDataByKey(typeof(ArtifactBase), reward.id) as ArtifactBase;
							name = data != null ? Strings.LookUpDictionary(data.artifact_name) : string.Empty;
						}
						break;
				}
			}
			return name;
		}
		catch (System.Exception exception)
		{
			LogManager.GetInstance().LogException(exception.Message, exception);
			return defaultName;
		}
	}

	/// <summary>
	/// Sprites that fail Unity's object check are skipped. Sprites past the end of rewards get
	/// defaultIcon, so surplus slots are reset rather than left showing an earlier icon.
	/// </summary>
	public static void SetRewardIcon(UISprite[] sprs, TaskReward[] rewards, string defaultIcon)
	{
		if(sprs == null)
			return;
		for (int i = 0; i < sprs.Length; i ++) {
			if(!sprs[i])
				continue;
			if(i < rewards.Length)
				GHelper.setSprite(sprs[i], GetIcon(rewards[i], defaultIcon));
			else
				GHelper.setSprite(sprs[i], defaultIcon);
		}
	}

	/// <summary>
	/// Adds r2's raw _count into r1 and mutates r1 in place. It refuses when either reward is null,
	/// when type, attType or id differ, or when either carries a uniqueID.
	/// </summary>
	public static bool TryCombieReward (TaskReward r1, TaskReward r2)
	{
		if(r1 == null || r2 == null)
			return false;
		if(r1.type != r2.type || r1.attType != r2.attType || r1.id != r2.id)
			return false;
		if(!string.IsNullOrEmpty(r1.uniqueID) || !string.IsNullOrEmpty(r2.uniqueID))
			return false;

		r1._count += r2._count;
		return true;
	}

	public static List<TaskReward> CollectReward( IList<int> tasks)
	{
		List<TaskReward> taskRewards = new List<TaskReward>();
		Dictionary<ulong, int> idDic = new Dictionary<ulong, int>();
		for (int i = 0; i < tasks.Count; i ++) {
			// Task ids missing from TaskManager.Instance.dTasks, and null tasks, are skipped
			// without error.
			if(!TaskManager.Instance.dTasks.ContainsKey(tasks[i]))
				continue;
			BaseTask task = TaskManager.Instance.dTasks[tasks[i]];
			if(task == null)
				continue;

			for (int t = 0; t < task.rewards.Length; t++) 
			{
				TaskReward r = task.rewards[t];
				if(r == null)
					continue;
				// Rewards with the same Index are merged into the first one added. That first
				// entry is replaced by a copy before its _count is changed.
				if(idDic.ContainsKey(r.Index))
				{
					TaskReward merged = taskRewards[idDic[r.Index]].CloneRaw();
					merged._count += r._count;
					taskRewards[idDic[r.Index]] = merged;
				}
				else{
					// Only rewards with a positive computed count are registered as merge targets.
					// A zero-amount reward is still listed, and a later reward with the same Index
					// starts its own entry.
					if(r.count > 0)
						idDic[r.Index] = taskRewards.Count;
					taskRewards.Add(r); 
				}
			}
			
		}
		return taskRewards;
	}

	/// <summary>
	/// Same merge as the id-based overload, but it takes the task objects directly and skips nulls.
	/// The first reward of each Index is listed by reference, and a CloneRaw copy replaces it
	/// before any amount is added.
	/// </summary>
	public static List<TaskReward> CollectReward( BaseTask[] tasks)
	{
		List<TaskReward> taskRewards = new List<TaskReward>();
		Dictionary<ulong, int> idDic = new Dictionary<ulong, int>();
		for (int i = 0; i < tasks.Length; i ++) {
			BaseTask task = tasks[i];
			if(task == null)
				continue;
			for (int t = 0; t < task.rewards.Length; t++) 
			{
				TaskReward r = task.rewards[t];
				if(r == null)
					continue;
				if(idDic.ContainsKey(r.Index))
				{
					TaskReward merged = taskRewards[idDic[r.Index]].CloneRaw();
					merged._count += r._count;
					taskRewards[idDic[r.Index]] = merged;
				}
				else{
					if(r.count > 0)
						idDic[r.Index] = taskRewards.Count;
					taskRewards.Add(r); 
				}
			}
			
		}
		return taskRewards;
	}


	/// <summary>
	/// Typed kinds start at 100, so item, hero and artifact are 100, 101 and 102. Index places this
	/// value in bits 48 and up.
	/// </summary>
	public enum RewardType
	{
		none = 0,
		item = 100,
		hero,
		artifact,
	}
}
