/*
 * Keeps the client's copy of one player's state in a lazily created singleton: level, currencies,
 * sign-in counters, card end times, daily purchase counters, function bits and server-synced
 * attributes. Many setters keep the old value, store the new one and, on a change, call
 * NotifyValueChanged with an integer key, which invokes every delegate in mDataChangedSet. Some of
 * these notify only while UIStat.HasAnyFlags(2ul) is true, others notify on every change, and a
 * few never notify. Function bits flow through UpdateFunc, which checks them against a cache that
 * LoadCacheFuncs reads from settings and Destory saves back. The many one-line aliases near the
 * end forward to the primary properties, so an alias with a setter runs the same checks and
 * notifications.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Google.ProtocolBuffers;


public class PlayerManager
{
	/// <summary>
	/// Returns the live listener set itself, not a copy. Callers add and remove OnDataChanged
	/// delegates on it directly while NotifyValueChanged enumerates it, so the set must not change
	/// inside a callback during a notification; a HashSet enumerator throws
	/// InvalidOperationException once its set has been modified.
	/// </summary>
	public HashSet<IData.OnDataChanged> DataChangedSet
	{
		get{ return mDataChangedSet; }
	}
	/// <summary>
	/// Because this is a HashSet, adding the same delegate twice keeps a single entry, so each
	/// listener runs once per notification no matter how often it was registered.
	/// </summary>
	HashSet<IData.OnDataChanged> mDataChangedSet = new HashSet<IData.OnDataChanged>();

	/// <summary>
	/// notifySignOk sends this key on every third call from the sign-in setters. It differs from
	/// the per-value keys those setters send themselves (4000 to 4002).
	/// </summary>
	public const int CACHE_ID = 199;

	/// <summary>
	/// 根据当前等级升级到下一级需要的经验值
	/// </summary>
	/// <param name="level">当前等级</param>
	/// <returns>升级所需经验</returns>
	public static int UpgradeExp(int level)
	{
		// The level is clamped into the range set by MainToolkit.ConstInteger(2) and
		// ConstInteger(3) before the table lookup. A level outside that range therefore reads the
		// row at the nearer bound instead of an id with no row.
		int levelUpID = Mathf.Clamp(level, MainToolkit.ConstInteger(2), MainToolkit.ConstInteger(3));
		ElviTix.TableUtility.LevelUp data = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.LevelUp), levelUpID) as ElviTix.TableUtility.LevelUp;
		// A missing LevelUp row gives 0 instead of a null reference. playerNextLevelExp reports
		// this same value for the current level.
		return (data != null) ? data.needExp : 0;
	}

	/// <summary>
	/// The shared instance. GetInstance creates it on first use and Destory clears it. The static
	/// OnDailyTask checks it for null, so a daily reset that arrives before any player exists does
	/// nothing.
	/// </summary>
	static PlayerManager msInstance;
	int mPlayerVipLevel;
	int mAiDanTimes;
	int mAiLianTimes;
	ElviTix.TableUtility.DungeonSchedule dungeonSchedule;
	int mGuideProgress;
	int mBuyWeaponNum;
	int mHeadIconID;
	int mPlayerCurHp;
	int mPlayerMaxMp;
	/// <summary>
	/// Backing field of the property named time, which notifies key 1082.
	/// </summary>
	double mAgonyStartTime;
	/// <summary>
	/// SetRechargeCount fills this array, one int per two bytes of attribute data. It stays null
	/// until the first non-empty sync, and GetRechargeCount reads 0 while it is null.
	/// </summary>
	int[] rechargeCount;
	int mSignTotalTimes;
	bool isSignToday;
	int mSignCompletedTimes;
	/// <summary>
	/// Counts calls from the three sign-in setters; notifySignOk resets it to 0 on every third
	/// call.
	/// </summary>
	int notifyCounter;
	int mReturn2ConfirmTimes;
	long mMonthCard;
	long mWeekCard;
	long mCuteCardEndTime;
	int mBuyAPMaxTimes;
	int mBuyAPCost;
	int mBuyLadderTicketPlayTimes;
	int mBuyLadderTicketMaxPlayTimes;
	int mChangeNameFreeTime;
	int mChangeNameCost;
	int mChangeHeadIconCost;
	/// <summary>
	/// Backs PlayerBackpackSpace, which notifies 1015. It is separate from mOwnBackpackSpace and
	/// mMaxBackpackSpace, which have plain accessors.
	/// </summary>
	int mUnlockBackpackNum;
	long mBuyLadderTicketTime;
	int mBuyApSnowballTimes;
	int mOwnBackpackSpace;
	int mMaxBackpackSpace;
	int mCombatTime;
	int mMagicPowerBuffId;
	MyInt mHornNeedPiece;
	int mMonthlyCard;
	int mCardDrawFreeTime;
	int mRetreatExpAdd;
	long mRetreatTime;
	int mRetreatGold;
	int mBuyGemStoneNum;
	int mBuyPieceNum;
	int mBuyApLimitTimes;
	int mFirstBuyRealTime;
	int mDailyBuyRealTime;
	int mBuyExploitNum;
	int mBuyGearNum;
	int mHasSpCardNum;
	int mBuyGoldNum;
	int mTopUpTime;
	int mCanGetCardTime;
	/// <summary>
	/// The current function bit mask. Only UpdateFunc, AddFunc and RemoveFunc assign it, and the
	/// menu aliases further down read it.
	/// </summary>
	uint mFunction;
	/// <summary>
	/// Bits saved under the settings key player.cacheFunc. UpdateFunc leaves a changed bit out of
	/// NewFunc when the bit is still in this cache after masking.
	/// </summary>
	uint mCacheFunction;
	string mMidasAccount;
	int mBuyRealNum;
	string mMidasRes;
	com.elvitix.mo.message.RegionInfoMsg mRegionNum;
	long mNextGetAPTime;
	int mAchievementPoint;
	/// <summary>
	/// Collects changed function bits through UpdateFunc's OR. Only the NewFunc setter and its
	/// alias m_ViewShowStyle can clear them.
	/// </summary>
	uint mNewFunc;

	/// <summary>
	/// Level starts at 1 and the MyInt currencies at 0. The setters below compare old and new
	/// values by casting MyInt to int and back.
	/// </summary>
	MyInt	mPlayerLevel = (MyInt)1;
	string mIdolGuild = string.Empty;
	/// <summary>
	/// Starts at 1, but dungeonSchedule stays null until DungeonScheduleID is assigned, because
	/// only that setter looks up the table row.
	/// </summary>
	int mProgressID = 1;
	/// <summary>
	/// A public field, so code that writes it directly skips the PlayerName setter and its 1005
	/// notification.
	/// </summary>
	public string mPlayerName = "玩家";
	/// <summary>
	/// The icon name used until PlayerDefaultIcon resolves a real id through
	/// MainToolkit.FoundHeadIcon.
	/// </summary>
	string mPlayerHeadIcon = "heroheads.lingyuan";
	MyInt mPlayerActionPower = (MyInt)0;
	public MyInt mPlayerGold = (MyInt)0;
	MyInt mPlayerBindGold	= (MyInt)0;
	MyInt mPlayerRealMoney = (MyInt)0;
	MyInt mPlayerExploit = (MyInt)0;

	public PlayerManager() {
	}

	/// <summary>
	/// Creates the instance on the first call. After Destory the next call builds a fresh instance
	/// with default values, so nothing carries over except what LoadCacheFuncs reads back from
	/// settings.
	/// </summary>
	public static PlayerManager GetInstance ()
	{
		if (msInstance == null) {
			msInstance = new PlayerManager ();
		}
		return msInstance;
	}

	/// <summary>
	/// Runs once per day when there is a current instance. It zeroes the per-day purchase counters
	/// through their setters, so each real change notifies listeners under the usual UIStat gate,
	/// and then asks the server to resend fresh values.
	/// </summary>
	public static void OnDailyTask()
	{
		if (msInstance == null) {
			return;
		}
		// Clears the answer activity window's state before any counter is reset.
		AnswerActivityWindow.Clear();
		msInstance.BuyApSnowballTimes = 0;
		msInstance.BuyApLimitTimes = 0;
		msInstance.BuyPieceNum = 0;
		msInstance.BuyGearNum = 0;
		msInstance.BuyExploitNum = 0;
		msInstance.BuyGoldNum = 0;
		msInstance.BuyRealNum = 0;
		// Builds a CSSyncAtt request listing the attribute ids the server should resend. Several
		// of them are keys this class notifies for the counters just reset, for example 2017 for
		// BuyPieceNum, 2012 for BuyApSnowballTimes and 1190 for BuyRealNum.
		com.elvitix.mo.message.CSSyncAtt game = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSSyncAtt) as com.elvitix.mo.message.CSSyncAtt;
		game.AddPlayerAttIDArray(3000);
		game.AddPlayerAttIDArray(3002);
		game.AddPlayerAttIDArray(1003);
		game.AddPlayerAttIDArray(4000);
		game.AddPlayerAttIDArray(4001);
		game.AddPlayerAttIDArray(4002);
		game.AddPlayerAttIDArray(6000);
		game.AddPlayerAttIDArray(6001);
		game.AddPlayerAttIDArray(2012);
		game.AddPlayerAttIDArray(2017);
		game.AddPlayerAttIDArray(2018);
		game.AddPlayerAttIDArray(2019);
		game.AddPlayerAttIDArray(2020);
		game.AddPlayerAttIDArray(1198);
		game.AddPlayerAttIDArray(1197);
		game.AddPlayerAttIDArray(2022);
		game.AddPlayerAttIDArray(1190);
		// The packet goes through the shared NetworkManager instance with the id 10305 and a last
		// argument of 0.
		UModule.Net.NetworkManager.Instance.SendToGameServer (10305, game, 0);
	}

	/// <summary>
	/// Saves the function cache before dropping the instance. The current mask is written to
	/// settings only if an instance existed and its mFunction is nonzero. Clearing msInstance makes
	/// the next GetInstance start from defaults.
	/// </summary>
	public static void Destory ()
	{
		if (msInstance != null) {
			msInstance.SaveCacheFuncs();
		}
		msInstance = null;
	}

	/// <summary>
	/// Calls each registered delegate with the key and null as the second argument. HashSet does
	/// not define the order of these calls, and a listener that throws stops the rest from running.
	/// </summary>
	public void NotifyValueChanged(int key)
	{
		HashSet<IData.OnDataChanged>.Enumerator e = mDataChangedSet.GetEnumerator();
		while (e.MoveNext())
		{
			e.Current(key, null);
		}
	}
	#region server;

	/// <summary>
	/// The region list handed out by PlayerServerRegion and playerRanges. No method in this class
	/// adds to it; those getters return the list itself, and callers fill it through them.
	/// </summary>
	List<com.elvitix.mo.message.PlayerRegionInfo> mRegion = new List<com.elvitix.mo.message.PlayerRegionInfo>();

	public List<com.elvitix.mo.message.PlayerRegionInfo> PlayerServerRegion
	{
		get{ return mRegion; }

	}

	/// <summary>
	/// Scans the list in order and returns the first region whose RegionID equals id. It returns
	/// null when nothing matches or the list is empty.
	/// </summary>
	public com.elvitix.mo.message.PlayerRegionInfo FindServerRegionByID(int id)
	{
		foreach(com.elvitix.mo.message.PlayerRegionInfo region in mRegion)
		{
			if (region.RegionID == id)
			{
				return region;
			}
		}
		return null;
	}

	public string midasres {
		get {
			return mMidasRes;
		}
		set {
			mMidasRes = value;
		}
	}	
	public com.elvitix.mo.message.RegionInfoMsg ServerRegionNum 
	{
		get{ return mRegionNum; }
		set {
			mRegionNum = value;
		}
	}
	/// <summary>
	/// Reads InstnaceID from the selected region, or 0 while none is set. serverId reads a
	/// different field, regionID, from the same message.
	/// </summary>
	public int RegionInstanceID
	{
		get{
			return ServerRegionNum == null ? 0 : ServerRegionNum.InstnaceID;
		}
	}
	
	#endregion

	#region player

	/// <summary>
	/// The setter saves the old level as an int before assigning, so the comparison sees the
	/// previous value. When the level changed and flag 2ul is set, it refreshes hero data, notifies
	/// listeners with 1000 and updates the SDK player info, in that order.
	/// </summary>
	public MyInt PlayerLevel {
		get {
			return mPlayerLevel;
		}
		set {
			int level = (int)mPlayerLevel;
			mPlayerLevel = value;
			if ((MyInt)level != mPlayerLevel && UIStat.HasAnyFlags(2ul))
			{
				HeroManager.GetInstance().UpdateActorsData();//玩家角色升级，生成的主角列表等级也刷新的更新
				NotifyValueChanged(1000);
				SDKManager.updatePlayerInfo();
			}
		}
	}
	
	/// <summary>
	/// Sends key 1007, which PlayerCurHp and PlayerMaxMp also send.
	/// </summary>
	public int PlayerVipLevel
	{
		get
		{
			return mPlayerVipLevel;
		}
		set
		{
			int updatePlayerVipLevel = mPlayerVipLevel;
			mPlayerVipLevel = value;
			if(updatePlayerVipLevel != mPlayerVipLevel && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1007);
			}
		}
	}
	
	/// <summary>
	/// Strings compare by value, so assigning an equal string sends no 1195. The field starts
	/// empty, not null.
	/// </summary>
	public string IdolGuild
	{
		get 
		{
			return mIdolGuild;
		}
		set
		{
			string idolGuild = mIdolGuild;
			mIdolGuild = value;
			if(idolGuild != mIdolGuild && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1195);
			}
		}
	}

	/// <summary>
	/// Key 1197 is also in OnDailyTask's resync list. The biography aliases below read this value,
	/// and mLeftBiographyCount writes it.
	/// </summary>
	public int AiDanTimes
	{
		get { return mAiDanTimes; }
		set
		{
			int times = mAiDanTimes;
			mAiDanTimes = value;
			if(times != mAiDanTimes && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1197);
			}
		}
	}

	/// <summary>
	/// Key 1198 is also in OnDailyTask's resync list.
	/// </summary>
	public int AiLianTimes
	{
		get { return mAiLianTimes; }
		set
		{
			int times = mAiLianTimes;
			mAiLianTimes = value;
			if(times != mAiLianTimes && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1198);
			}
		}
	}

	/// <summary>
	/// Writes the level field directly and skips the PlayerLevel setter, so there is no hero
	/// refresh, no notification and no SDK update.
	/// </summary>
	public void SetTempPlayerLevel(int	Level )
	{
		mPlayerLevel = (MyInt)Level;
	}

	/// <summary>
	/// Stores the id and caches its DungeonSchedule row. The lookup runs on every assignment, even
	/// with an unchanged id, and nothing is notified.
	/// </summary>
	public int DungeonScheduleID
	{
		get {
			return mProgressID;
		}
		set
		{
			mProgressID = value;
			dungeonSchedule = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(value);
		}
	}
	public ElviTix.TableUtility.DungeonSchedule DungeonSchedule
	{
		get{ return dungeonSchedule; }
	}

	/// <summary>
	/// Every assignment, changed or not, goes on to GuideDataGlobal.setGuideProgress. mguideStep
	/// and guideStep write through this setter.
	/// </summary>
	public int GuideProgress
	{
		get { return mGuideProgress; }
		set
		{
			mGuideProgress = value;
			GuideSystem.GuideDataGlobal.setGuideProgress(mGuideProgress);
		}
	}

	/// <summary>
	/// Notifies 1014 on any change without checking UIStat flag 2ul.
	/// </summary>
	public int BuyWeaponNum
	{
		get {
			return mBuyWeaponNum;
		}
		set
		{
			int num = mBuyWeaponNum;
			mBuyWeaponNum = value;
			if(num != mBuyWeaponNum)
			{
				NotifyValueChanged(1014);
			}
		}
	}
	
	/// <summary>
	/// Notifies 1005 on any change with no UIStat check. The aliases mplayerName, name, playerName
	/// and NickName all write through this setter.
	/// </summary>
	public string PlayerName {
		get {
			return mPlayerName;
		}
		set {
			string playerName = mPlayerName;
			mPlayerName = value;
			if(playerName != mPlayerName)
			{
				NotifyValueChanged(1005);
			}
		}
	}
	
	/// <summary>
	/// The id is stored even when it is unchanged. The notification depends on the resolved icon
	/// name, so switching between two ids that FoundHeadIcon maps to the same name sends no 1006.
	/// </summary>
	public int PlayerDefaultIcon {
		get {
			return mHeadIconID;
		}
		set {
			mHeadIconID = value;
			string tempPlayer = mPlayerHeadIcon;
			mPlayerHeadIcon = MainToolkit.FoundHeadIcon( value );
			if (tempPlayer != mPlayerHeadIcon) {
				NotifyValueChanged (1006);
			}
		}
	}
	
	public string PlayerHeadIcon {
		get {
			return mPlayerHeadIcon;
		}
	}
	
	/// <summary>
	/// Read from MainToolkit.ConstInteger(27) on every access; nothing is stored.
	/// </summary>
	public int PlayerMaxHp {
		get {
			return MainToolkit.ConstInteger(27);
		}
	}
	
	public int PlayerCurHp	{
		get {
			return mPlayerCurHp;
		}
		set {
			int	hp = mPlayerCurHp;
			mPlayerCurHp	= value;
			if (hp != value && UIStat.HasAnyFlags(2ul)) {
				NotifyValueChanged (1007);
		}}
	}
	
	/// <summary>
	/// Notifies 1007 on any change with no UIStat check, unlike PlayerCurHp.
	/// </summary>
	public int PlayerMaxMp	{
		get { 
			return	mPlayerMaxMp; 
		}
		set {
			int mp = mPlayerMaxMp;
			mPlayerMaxMp	= value;
			if (mp != value) {
				NotifyValueChanged (1007);
			}
		}
	}
	/// <summary>
	/// The property named time backs mAgonyStartTime. The check is exact double equality, so any
	/// different value notifies 1082, however small the difference.
	/// </summary>
	public double time
	{
		get{ return mAgonyStartTime;}
		set{
			double startTime = mAgonyStartTime;
			mAgonyStartTime = value;
			if (startTime != value) {
				NotifyValueChanged(1082);
			}
		}
	}

	/// <summary>
	/// The index is reduced modulo 32 first, so 33 reads slot 1. An index past the unpacked array,
	/// or a call before any data has arrived, reads 0.
	/// </summary>
	public int GetRechargeCount (int index) {
		index %= 32;
		if (rechargeCount != null && index < rechargeCount.Length) {
			return rechargeCount [index];
		}
		return 0;
	}
	
	/// <summary>
	/// Unpacks 16-bit big-endian counts from the attribute's byte string, one per slot. A null
	/// struct or empty data returns early and leaves the existing counts untouched.
	/// </summary>
	public void SetRechargeCount (com.elvitix.mo.message.AttStruct stru) {
		if (stru == null) {
			return;
		}
		ByteString bs	= stru.IntegerData;
		if (bs == null || bs.Length == 0) {
			return;
		}
		// Asks MainToolkit.TryMalloc for (length / 2) + 1 ints. For example, 6 bytes ask for 4
		// slots, of which the loop fills 3.
		MainToolkit.TryMalloc<int>(ref rechargeCount, (bs.Length >> 1) + 1, false);
		bool hasChanged = false;
		// The loop stops before Length - 1 so that each step has a full pair, and a trailing odd
		// byte is ignored. The bytes 0x01, 0x02 give (1 << 8) | 2 = 258 for slot 0.
		for (int i = 0; i < bs.Length - 1; i += 2) {
			int count = (bs[i] << 8) | bs[i + 1];
			int old = rechargeCount [i >> 1];
			rechargeCount [i >> 1] = count;
			if (count != old) {
				// The key suffix is the byte offset i, not the slot index, so slot 1 is reported
				// as R44_2. Each changed slot sends its old and new counts to TaskDataProvider.
				TaskDataProvider.Instance.OnDataChanged(string.Concat("R44_", i), old, count);
				hasChanged = true;
			}
		}
		// After all slots are written, one summary R44 event with zeros is sent, and only if at
		// least one slot changed.
		if (hasChanged) {
			TaskDataProvider.Instance.OnDataChanged("R44", 0, 0);
		}
	}
	
	/// <summary>
	/// Besides notifying 1003, the setter stores the signed change on
	/// UIStat.instance.mCall2ActionPower; going from 50 to 45 stores -5. The energy aliases write
	/// through here as well.
	/// </summary>
	public MyInt PlayerAP	{
		get {
			return mPlayerActionPower;
		}
		set {
			int ap = (int)mPlayerActionPower;
			mPlayerActionPower	= value;
			if ((MyInt)ap != mPlayerActionPower && UIStat.HasAnyFlags(2ul)) {
				UIStat.instance.mCall2ActionPower = (int)mPlayerActionPower - ap;
				NotifyValueChanged (1003);
			}
		}
	}
	
	/// <summary>
	/// Notifies key 1002 when the value changes and flag 2ul is set. PlayerExploit sends the same
	/// key.
	/// </summary>
	public MyInt PlayerGold {
		get {
			return mPlayerGold;
		}
		set {
			int gold = (int)mPlayerGold;
			mPlayerGold = value;
			if ((MyInt)gold != mPlayerGold && UIStat.HasAnyFlags(2ul)) {
				NotifyValueChanged (1002);
			}
		}
	}
	
	/// <summary>
	/// A plain store with no comparison and no notification.
	/// </summary>
	public MyInt PlayerBindGold {
		get {
			return mPlayerBindGold;
		}
		set {
			mPlayerBindGold = value;
		}
	}
	
	public MyInt PlayerRealMoney {
		get {
			return mPlayerRealMoney;
		}
		set {
			int money = (int)mPlayerRealMoney;
			mPlayerRealMoney = value;
			if ((MyInt)money != mPlayerRealMoney && UIStat.HasAnyFlags(2ul)) {
				NotifyValueChanged (1004);
			}
		}
	}
	
	/// <summary>
	/// Sends 1002, the same key as PlayerGold.
	/// </summary>
	public MyInt PlayerExploit {
		get {
			return mPlayerExploit;
		}
		set {
			int gold = (int)mPlayerExploit;
			mPlayerExploit = value;
			if ((MyInt)gold != mPlayerExploit && UIStat.HasAnyFlags(2ul)) {
				NotifyValueChanged (1002);
			}
		}
	}

	/// <summary>
	/// notifySignOk runs before the change check, so every assignment counts toward the CACHE_ID
	/// notification, even one that leaves the value unchanged.
	/// </summary>
	public int PlayerSignTimes
	{
		get { return mSignTotalTimes; }
		set
		{
			int times = mSignTotalTimes;
			mSignTotalTimes = value;
			notifySignOk();
			if(times != mSignTotalTimes)
			{
				NotifyValueChanged(4001);
			}
		}
	}
	
	/// <summary>
	/// Like the other sign-in setters, it counts toward notifySignOk on every assignment and
	/// notifies 4000 only on a real change.
	/// </summary>
	public bool IsSignedToday
	{
		get { return isSignToday; }
		set
		{
			bool signToday = isSignToday;
			isSignToday = value;
			notifySignOk();
			if(signToday != isSignToday)
			{
				NotifyValueChanged(4000);
				// The Sign.Free tip is turned on while today's sign-in is still open and off once
				// it is done.
				TipView.TipManager.SetTip("Sign.Free", !GetInstance().IsSignedToday);
			}
		}
	}

	/// <summary>
	/// Notifies 4002 on a change; msignInMouthAddTimes writes through this setter.
	/// </summary>
	public int PlayerCompleteSignTimes
	{
		get { return mSignCompletedTimes; }
		set
		{
			int times = mSignCompletedTimes;
			mSignCompletedTimes = value;
			notifySignOk();
			if(times != mSignCompletedTimes)
			{
				NotifyValueChanged(4002);
			}
		}
	}

	/// <summary>
	/// Counts calls, not changes. A sync that sets each of the three sign-in values once reaches 3
	/// and sends CACHE_ID (199). A sync that sets only two leaves the counter at 2, so the next
	/// single assignment sends it.
	/// </summary>
	private void notifySignOk()
	{
		if ((notifyCounter = notifyCounter + 1) == 3)
		{
			notifyCounter = 0;
			NotifyValueChanged(CACHE_ID);
		}
	}

	/// <summary>
	/// Notifies 1010 on a change while flag 2ul is set.
	/// </summary>
	public int LastReturn2ConfirmTimes
	{
		get { return mReturn2ConfirmTimes; }
		set
		{
			int time = mReturn2ConfirmTimes;
			mReturn2ConfirmTimes = value;
			if(time != mReturn2ConfirmTimes && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1010);
			}
		}
	}

	/// <summary>
	/// A plain store with no notification.
	/// </summary>
	public long NextGetAPTime
	{
		get { return mNextGetAPTime; }
		set { mNextGetAPTime = value; }
	}

	/// <summary>
	/// Converts a long end time into whole days between JDateTime.s1970 and that time, using local
	/// time. The result is rounded up and never below 0: 1.2 days gives 2, and -1.5 days gives 0.
	/// </summary>
	int DaysOfYueKa(long endTime)
	{
		JDateTime jtm = new JDateTime(endTime);
		double days = (jtm.localTime - JDateTime.s1970.localTime).TotalDays;
		return Mathf.Max(0, Mathf.CeilToInt((float)days));
	}

	/// <summary>
	/// Takes the start of the current day from MoDateUtil, passing ConstInteger(25) * 60 as the
	/// second argument, adds the given days, and returns that moment as JDateTime milliseconds.
	/// </summary>
	long EndTimeOfYueKaDays(int days)
	{
		System.DateTime date = MoDateUtil.TheDayBegin(MoDateUtil.Now, MainToolkit.ConstInteger(25) * 60);
		date = date.AddDays(days);
		JDateTime jdate = new JDateTime(date);
		return jdate.milliseconds;
	}

	//月卡截止时间
	public long MonthCardEndTime
	{
		get { return mMonthCard; }
		set
		{
			long time = mMonthCard;
			mMonthCard = value;
			if(mMonthCard != time && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1098);
			}
		}
	}

	//月卡截止日期
	public int MonthCardEndDate
	{
		get { return DaysOfYueKa(mMonthCard); }
		set
		{
			long time = mMonthCard;
			mMonthCard = EndTimeOfYueKaDays(value);
			if (mMonthCard != time && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1098);
			}
		}
	}

	//周卡截止时间
	public long WeekCardEndTime
	{
		get { return mWeekCard; }
		set
		{
			long time = mWeekCard;
			mWeekCard = value;
			if(time != mWeekCard && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1099);
			}
		}
	}

	//周卡截止日期
	public int WeekCardEndDate
	{
		get { return DaysOfYueKa(mWeekCard); }
		set
		{
			long time = mWeekCard;
			mWeekCard = EndTimeOfYueKaDays(value);
			if (time != mWeekCard && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1099);
			}
		}
	}

	//咻咻鬼卡截止时间
	public long CuteCardEndTime
	{
		get { return mCuteCardEndTime; }
		set
		{
			long time = mCuteCardEndTime;
			mCuteCardEndTime = value;
			if(time != mCuteCardEndTime && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1083);
			}
		}
	}

	/// <summary>
	/// This setter and the purchase and cost counters that follow share one pattern: keep the old
	/// value, store the new one, and notify their key only when it changed and UIStat flag 2ul is
	/// set.
	/// </summary>
	public int BuyAPMaxTimes
	{
		get { return mBuyAPMaxTimes; }
		set
		{
			int old = mBuyAPMaxTimes;
			mBuyAPMaxTimes = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2001);
			}
		}
	}

	public int BuyAPCost
	{
		get { return mBuyAPCost; }
		set
		{
			int old = mBuyAPCost;
			mBuyAPCost = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2003);
			}
		}
	}

	public int BuyLadderTicketPlayTimes
	{
		get { return mBuyLadderTicketPlayTimes; }
		set
		{
			int old = mBuyLadderTicketPlayTimes;
			mBuyLadderTicketPlayTimes = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2004);
			}
		}
	}

	public int BuyLadderTicketMaxPlayTimes
	{
		get { return mBuyLadderTicketMaxPlayTimes; }
		set
		{
			int old = mBuyLadderTicketMaxPlayTimes;
			mBuyLadderTicketMaxPlayTimes = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2005);
			}
		}
	}

	public int ChangeNameFreeTime
	{
		get { return mChangeNameFreeTime; }
		set
		{
			int old = mChangeNameFreeTime;
			mChangeNameFreeTime = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2006);
			}
		}
	}

	public int ChangeNameCost
	{
		get { return mChangeNameCost; }
		set
		{
			int old = mChangeNameCost;
			mChangeNameCost = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2007);
			}
		}
	}

	public int ChangeHeadIconCost
	{
		get { return mChangeHeadIconCost; }
		set
		{
			int old = mChangeHeadIconCost;
			mChangeHeadIconCost = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2008);
			}
		}
	}
	
	/// <summary>
	/// The backing field is mUnlockBackpackNum; the key is 1015.
	/// </summary>
	public int PlayerBackpackSpace
	{
		get { return mUnlockBackpackNum; }
		set
		{
			int space = mUnlockBackpackNum;
			mUnlockBackpackNum = value;
			if(space != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1015);
			}
		}
	}

	public long BuyLadderTicketTime
	{
		get { return mBuyLadderTicketTime; }
		set
		{
			long old = mBuyLadderTicketTime;
			mBuyLadderTicketTime = value;
			if(old != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2011);
			}
		}
	}

	/// <summary>
	/// OnDailyTask resets this to 0. It shares key 2012 with CardDrawFreeTime.
	/// </summary>
	public int BuyApSnowballTimes
	{
		get { return mBuyApSnowballTimes; }
		set
		{
			int time = mBuyApSnowballTimes;
			mBuyApSnowballTimes = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2012);
			}
		}
	}
	
	/// <summary>
	/// This and the next three properties are plain accessors with no notification.
	/// </summary>
	public int BackpackCurrentlyNum
	{
		get { return mOwnBackpackSpace; }
		set { mOwnBackpackSpace = value; }
	}
	
	public int BackpackSpaceNum
	{
		get { return mMaxBackpackSpace; }
		set { mMaxBackpackSpace = value; }
	}

	public int CombatTime
	{
		get { return mCombatTime; }
		set { mCombatTime = value; }
	}

	public int MagicPowerBuffId
	{
		get{ return mMagicPowerBuffId;}
		set
		{
			mMagicPowerBuffId = value;
		}
	}

	/// <summary>
	/// Notifies 1020 on a change; the old value is compared through an int cast, as with the other
	/// MyInt setters.
	/// </summary>
	public MyInt myHornNeedPiece {
		get {
			return mHornNeedPiece;
		}
		set {
			int old = (int)mHornNeedPiece;
			mHornNeedPiece = value;
			if ((MyInt)old != value && UIStat.HasAnyFlags (2ul)) {
				NotifyValueChanged (1020);
			}
		}
	}

	public int MyAchievementPoint {
		get {
			return mAchievementPoint;
		}
		private set {
			mAchievementPoint = value;
		}
	}

	/// <summary>
	/// Key 1097 is separate from the 1098 that MonthCardEndTime sends.
	/// </summary>
	public int myMonthlyCard {
		get {
			return mMonthlyCard;
		}
		set {
			// This stores the previous card value in a local. The comparison below then
			// compares against the old value.
			int old = mMonthlyCard;
			mMonthlyCard = value;
			if (old != value && UIStat.HasAnyFlags (2ul)) {
				NotifyValueChanged (1097);
			}
		}
	}

	/// <summary>
	/// Sends 2012, the same key as BuyApSnowballTimes.
	/// </summary>
	public int CardDrawFreeTime
	{
		get { return mCardDrawFreeTime; }
		set
		{
			int time = mCardDrawFreeTime;
			mCardDrawFreeTime = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2012);
			}
		}
	}
	
	/// <summary>
	/// Key 6001, and RetreatTime's 6000, are in OnDailyTask's resync list; RetreatGold's 6002 is
	/// not.
	/// </summary>
	public int RetreatExpAdd
	{
		get { return mRetreatExpAdd; }
		set
		{
			int retreat = mRetreatExpAdd;
			mRetreatExpAdd = value;
			if(retreat != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(6001);
			}
		}
	}

	public long RetreatTime
	{
		get { return mRetreatTime; }
		set
		{
			long retreatTime = mRetreatTime;
			mRetreatTime = value;
			if(retreatTime != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(6000);
			}
		}
	}

	public int RetreatGold
	{
		get { return mRetreatGold; }
		set
		{
			int retreat = mRetreatGold;
			mRetreatGold = value;
			if(retreat != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(6002);
			}
		}
	}

	public int BuyGemStoneNum
	{
		get { return mBuyGemStoneNum; }
		set
		{
			int num = mBuyGemStoneNum;
			mBuyGemStoneNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2013);
			}
		}
	}

	/// <summary>
	/// OnDailyTask resets this to 0, as it does BuyApLimitTimes, BuyExploitNum, BuyGearNum,
	/// BuyGoldNum and BuyRealNum.
	/// </summary>
	public int BuyPieceNum
	{
		get { return mBuyPieceNum; }
		set
		{
			int num = mBuyPieceNum;
			mBuyPieceNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2017);
			}
		}
	}
	
	public int BuyApLimitTimes
	{
		get { return mBuyApLimitTimes; }
		set
		{
			int time = mBuyApLimitTimes;
			mBuyApLimitTimes = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2018);
			}
		}
	}

	public int FirstBuyRealTime
	{
		get { return mFirstBuyRealTime; }
		set
		{
			int time = mFirstBuyRealTime;
			mFirstBuyRealTime = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2016);
			}
		}
	}

	public int DailyBuyRealTime
	{
		get { return mDailyBuyRealTime; }
		set
		{
			int time = mDailyBuyRealTime;
			mDailyBuyRealTime = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2015);
			}
		}
	}

	public int BuyExploitNum
	{
		get { return mBuyExploitNum; }
		set
		{
			int num = mBuyExploitNum;
			mBuyExploitNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2019);
			}
		}
	}

	public int BuyGearNum
	{
		get { return mBuyGearNum; }
		set
		{
			int num = mBuyGearNum;
			mBuyGearNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2020);
			}
		}
	}

	public int HasSpCardNum
	{
		get { return mHasSpCardNum; }
		set
		{
			int num = mHasSpCardNum;
			mHasSpCardNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2021);
			}
		}
	}

	public int BuyGoldNum
	{
		get { return mBuyGoldNum; }
		set
		{
			int num = mBuyGoldNum;
			mBuyGoldNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2022);
			}
		}
	}

	public int TopUpTime
	{
		get { return mTopUpTime; }
		set
		{
			int time = mTopUpTime;
			mTopUpTime = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2002);
			}
		}
	}

	public int CanGetCardTime
	{
		get { return mCanGetCardTime; }
		set
		{
			int time = mCanGetCardTime;
			mCanGetCardTime = value;
			if(time != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(2023);
			}
		}
	}

	/// <summary>
	/// UpdateFunc only ORs bits into this value; this setter, or m_ViewShowStyle, is the way to
	/// clear them.
	/// </summary>
	public uint NewFunc
	{
		get { return mNewFunc; }
		set { mNewFunc = value; }
	}

	/// <summary>
	/// Read-only; the mask changes only through UpdateFunc, AddFunc and RemoveFunc.
	/// </summary>
	public uint Function
	{
		get{ return mFunction; }
	}

	public string MidasAccount {
		get {
			return mMidasAccount;
		}
        set {
            mMidasAccount = value;
        }
    }

	/// <summary>
	/// Key 1190 is in OnDailyTask's resync list.
	/// </summary>
	public int BuyRealNum
	{
		get { return mBuyRealNum; }
		set
		{
			int num = mBuyRealNum;
			mBuyRealNum = value;
			if(num != value && UIStat.HasAnyFlags(2ul))
			{
				NotifyValueChanged(1190);
			}
		}
	}

	#endregion

#region Func
	
	public delegate void OnValueChange<T> (T oldValue, T newValue);
	
	/// <summary>
	/// Reads the cached mask from settings. A missing key yields "0", and text that does not parse
	/// as uint sets the cache to 0. UpdateFunc uses this cache, so bits loaded here are kept out of
	/// NewFunc on the next update.
	/// </summary>
	public void LoadCacheFuncs()
	{
		string tempFunc = RecordManager.Instance.settingSaver.GetString("player.cacheFunc", "0");
		if(!uint.TryParse(tempFunc, out mCacheFunction))
		{
			mCacheFunction = 0;
		}
	}
	
	/// <summary>
	/// A zero mask is never saved, so a session that ends before any function bits arrive keeps the
	/// previously stored cache.
	/// </summary>
	private void SaveCacheFuncs()
	{
		if(mFunction != 0)
		{
			mCacheFunction = mFunction;
			RecordManager.Instance.settingSaver.SetString("player.cacheFunc", mCacheFunction.ToString());
		}
	}
	
	/// <summary>
	/// Replaces the whole mask with the server's value, marks changed bits as new unless they stay
	/// cached, and refreshes the VIP tip flag.
	/// </summary>
	public void UpdateFunc(uint newFunc)
	{
		// First drops cached bits that newFunc no longer contains.
		mCacheFunction &= newFunc;
		uint diff = mFunction ^ newFunc;
		// Example: mFunction 0011, cache 0011, newFunc 0111 gives diff 0100 and NewFunc gains
		// 0100. A cleared bit is marked as well: mFunction 0111 with newFunc 0011 also gives diff
		// 0100, and the masked cache no longer holds that bit.
		NewFunc |= diff & (~mCacheFunction);
		
		mFunction = newFunc;
		// Recomputed from bit 8u on every update, whether or not the mask changed.
		TipView.TipManager.OnOpenVipFunc = HasAnyFunc(8u);
		// Listeners get 1008 only when some bit differs from the previous mask.
		if(diff != 0)
		{
			NotifyValueChanged(1008);
		}
	}
	
	/// <summary>
	/// Sets bits without touching the cache or NewFunc and without notifying listeners; only the
	/// tip flag is refreshed.
	/// </summary>
	public void AddFunc(uint func)
	{
		mFunction |= func;
		TipView.TipManager.OnOpenVipFunc = HasAnyFunc(8u);
	}
	
	/// <summary>
	/// Clears bits under the same rules as AddFunc: no cache, no NewFunc, no notification.
	/// </summary>
	public void RemoveFunc(uint func)
	{
		mFunction &= ~func;
		TipView.TipManager.OnOpenVipFunc = HasAnyFunc(8u);
	}
	
	/// <summary>
	/// True when at least one requested bit is set. A request of 0 always gives false.
	/// </summary>
	public bool HasAnyFunc(uint func)
	{
		return (mFunction & func) != 0;
	}
	
	/// <summary>
	/// True when every requested bit is set. A request of 0 always gives true.
	/// </summary>
	public bool HasAllFunc(uint func)
	{
		return (mFunction & func) == func;
	}
#endregion

	#region attributes
	// The player's attributes as the server syncs them (PlayerProperty writes them).
	public int mid, mlastExp, mcash, mcostEnergy, mcopyProgress, mbagMaxNum, mbiographyBuy, mkeeperAnswer, mSpriteProduce, mGodHistoryrank, mrmb, mpointDayFail, mpointDayWin, mpractiseDayFail, mpractiseDayWin, mpractiseFailNum, mpractiseWinNum, mpvpChangeNum, mpvpDanId, mpvpDrawNum, mpvpFailNum, mpvpHistoryId, mpvpIsAbend, mpvpLastGroup, mpvpMaxPoint, mpvpPoints, mpvpStarNum, mpvpStrongerState, mpvpWinNum, mpvpWinStreak, mdyDays, mMdyDays;
	int m_FightMax;
	// The best force: its listeners (the arena window) are told its change, as the other synced attributes' are.
	public int mfight_max {
		get { return m_FightMax; }
		set {
			int old = m_FightMax;
			m_FightMax = value;
			// The key is the numeric value of PlayerAttType.player_fight_max, which also equals
			// DataKind.FightForce.
			if (old != value && UIStat.HasAnyFlags(2ul))
				NotifyValueChanged((int)com.elvitix.mo.message.PlayerAttType.player_fight_max);
		}
	}
	int m_GodChangeNum;
	// The gods wars challenges used today: the gods wars window is told their change (a bought refresh brings them to 0).
	public int mGodChangeNum {
		get { return m_GodChangeNum; }
		set {
			int old = m_GodChangeNum;
			m_GodChangeNum = value;
			// DataKind.RestGodsWarNum has the value PlayerAttType.player_godswars_todaychgnum.
			if (old != value && UIStat.HasAnyFlags(2ul))
				NotifyValueChanged((int)DataKind.RestGodsWarNum);
		}
	}
	public long mGodNextChangeTime, mMdygetTime, mdygetTime, mpurchaseExpirationTime, mpvpNextChangeTime;
	public double mrmbCharge;
	public string mHotEquipSkill = string.Empty;
	/// <summary>
	/// From here the attribute-named aliases forward to the primary properties. A sync that writes
	/// mplayerLv therefore runs PlayerLevel's setter, with its hero refresh and notification.
	/// </summary>
	public MyInt mplayerLv { get { return PlayerLevel; } set { PlayerLevel = value; } }
	// Experience tells its key (1001) when it changes, as the level and the coins do.
	int mPlayerExp;
	public int mplayerExp {
		get { return mPlayerExp; }
		set {
			int exp = mPlayerExp;
			mPlayerExp = value;
			if (exp != mPlayerExp && UIStat.HasAnyFlags(2ul)) {
				NotifyValueChanged(1001);
			}
		}
	}
	public string mplayerName { get { return PlayerName; } set { PlayerName = value; } }
	public string mainPlayerName { get { return PlayerName; } }
	/// <summary>
	/// mplayerCoin, mcurEnergy and mdiamond write through PlayerGold, PlayerAP and PlayerRealMoney,
	/// so each sync value gets those setters' checks.
	/// </summary>
	public MyInt mplayerCoin { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt mcurEnergy { get { return PlayerAP; } set { PlayerAP = value; } }
	public MyInt mdiamond { get { return PlayerRealMoney; } set { PlayerRealMoney = value; } }
	public int mplayerIcon { get { return PlayerDefaultIcon; } set { PlayerDefaultIcon = value; } }
	public int mvipLevel { get { return PlayerVipLevel; } set { PlayerVipLevel = value; } }
	/// <summary>
	/// The three sign-in aliases on these lines each call a setter that counts toward notifySignOk.
	/// </summary>
	public bool misSignInToday { get { return IsSignedToday; } set { IsSignedToday = value; } }
	public int msignInTotalTime { get { return PlayerSignTimes; } set { PlayerSignTimes = value; } }
	public int msignInMouthAddTimes { get { return PlayerCompleteSignTimes; } set { PlayerCompleteSignTimes = value; } }
	public long playerCreateTime;

	// The player's identity, set at login (account, token) and from the attributes.
	public string account = string.Empty;
	public string Token = string.Empty;
	// The server is the region picked in the server list.
	public int serverId { get { return mRegionNum == null ? 0 : mRegionNum.regionID; } }
	public string Account { get { return account; } set { account = value; } }
	/// <summary>
	/// Every id alias reads mid. Apart from direct access to the public field, only PlayerUID,
	/// further down, writes it.
	/// </summary>
	public int playerId { get { return mid; } }
	public int Uid { get { return mid; } }
	public int uid { get { return mid; } }
	public string name { get { return mplayerName; } set { mplayerName = value; } }
	public string playerName { get { return mplayerName; } set { mplayerName = value; } }
	public string userName { get { return mplayerName; } }
	// The guide step the server syncs is the guide's progress.
	public int mguideStep { get { return GuideProgress; } set { GuideProgress = value; } }
	/// <summary>
	/// Chains through mguideStep to GuideProgress, so a write reaches GuideDataGlobal.
	/// </summary>
	public int guideStep { get { return mguideStep; } set { mguideStep = value; } }
	public int vip { get { return mvipLevel; } }
	public MyInt Lv { get { return PlayerLevel; } }
	#endregion

	#region names callers use
	// Other parts read the values above under their own names; each forwards to the one that holds it.
	public int menuID { get { return (int)mFunction; } }
	public int menuId { get { return (int)mFunction; } }
	public uint playerFunctions { get { return mFunction; } }
	/// <summary>
	/// Reads and writes NewFunc, so assigning it clears or sets the marked bits.
	/// </summary>
	public uint m_ViewShowStyle { get { return NewFunc; } set { NewFunc = value; } }

	// Level
	public MyInt Level { get { return PlayerLevel; } set { PlayerLevel = value; } }
	public MyInt level { get { return PlayerLevel; } set { PlayerLevel = value; } }
	public MyInt lv { get { return PlayerLevel; } }
	public MyInt Lev { get { return PlayerLevel; } }
	public MyInt mLevel { get { return PlayerLevel; } }
	public MyInt mPlayerLvl { get { return PlayerLevel; } }
	public MyInt playerLv { get { return PlayerLevel; } }
	public MyInt PlayerLv { get { return PlayerLevel; } }
	public MyInt currentLvl { get { return PlayerLevel; } }
	public MyInt curLevel { get { return PlayerLevel; } }
	public MyInt curLV { get { return PlayerLevel; } }
	public MyInt untLev { get { return PlayerLevel; } }
	public MyInt m_nLevel { get { return PlayerLevel; } }
	public MyInt nLevel { get { return PlayerLevel; } }
	public MyInt _mPlayerLevel { get { return PlayerLevel; } }
	public MyInt CurrSaintship { get { return PlayerLevel; } }
	public ulong i64Lv { get { return (ulong)(int)PlayerLevel; } }

	// Experience
	public int exp { get { return mplayerExp; } }
	public int playerExp { get { return mplayerExp; } }
	public ulong nExp { get { return (ulong)mplayerExp; } }
	/// <summary>
	/// Looks up the LevelUp table on every read, through UpgradeExp's clamp.
	/// </summary>
	public int playerNextLevelExp { get { return UpgradeExp((int)PlayerLevel); } }

	// Coin
	public MyInt coin { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt gold { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt m_gold { get { return PlayerGold; } }
	public MyInt money { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt Money { get { return PlayerGold; } }
	public MyInt mnMoney { get { return PlayerGold; } }
	public MyInt hs { get { return PlayerGold; } }
	public MyInt playerGil { get { return PlayerGold; } }
	public MyInt playerGolden { get { return PlayerGold; } }
	public MyInt MyCurrency { get { return PlayerGold; } }
	public MyInt mUserSilver { get { return PlayerGold; } }
	public MyInt mPlayerSilver { get { return PlayerGold; } }
	public MyInt m_nSilver { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt m_Coin { get { return PlayerGold; } }
	public MyInt mCoins { get { return PlayerGold; } set { PlayerGold = value; } }
	public MyInt m_Coins { get { return PlayerGold; } }
	public MyInt CurCoins { get { return PlayerGold; } }
	public MyInt nGold { get { return PlayerGold; } }

	// Diamond
	public MyInt diamond { get { return PlayerRealMoney; } set { PlayerRealMoney = value; } }
	public MyInt Diamond { get { return PlayerRealMoney; } }
	public MyInt diamonds { get { return PlayerRealMoney; } }
	public MyInt m_Diamond { get { return PlayerRealMoney; } }
	public MyInt MyDiamond { get { return PlayerRealMoney; } }
	public MyInt CurDiamonds { get { return PlayerRealMoney; } }
	public MyInt userdiamond { get { return PlayerRealMoney; } set { PlayerRealMoney = value; } }
	public MyInt diaNum { get { return PlayerRealMoney; } }
	public MyInt stone { get { return PlayerRealMoney; } set { PlayerRealMoney = value; } }
	public MyInt mGold { get { return PlayerRealMoney; } }
	public MyInt m_Coupon { get { return PlayerRealMoney; } }
	public MyInt ZuanShi { get { return PlayerRealMoney; } }
	public MyInt playerDimond { get { return PlayerRealMoney; } }
	public MyInt nMGameCoin { get { return PlayerRealMoney; } }

	// Energy
	public MyInt energy { get { return PlayerAP; } set { PlayerAP = value; } }
	public MyInt mEnergy { get { return PlayerAP; } }
	public MyInt PlayerEnergy { get { return PlayerAP; } set { PlayerAP = value; } }
	public MyInt i64Energy { get { return PlayerAP; } }
	public MyInt playerTiLi { get { return PlayerAP; } }
	/// <summary>
	/// Reads mcostEnergy, a synced field, not PlayerAP.
	/// </summary>
	public int dayCostEnergy { get { return mcostEnergy; } }

	// Vip
	public int VipLevel { get { return PlayerVipLevel; } }
	public int vipLevel { get { return PlayerVipLevel; } }
	public int viplv { get { return PlayerVipLevel; } }
	public int VipLev { get { return PlayerVipLevel; } }
	public int Vip { get { return PlayerVipLevel; } }
	public int PlayerVip { get { return PlayerVipLevel; } }
	public int myVipLevel { get { return PlayerVipLevel; } }
	public int mVipLevel { get { return PlayerVipLevel; } }
	public int vip_level { get { return PlayerVipLevel; } }
	public int vipLevelId { get { return PlayerVipLevel; } }
	public int mCurViplv { get { return PlayerVipLevel; } }
	public int mShownVipLv { get { return PlayerVipLevel; } }
	public int nVipLv { get { return PlayerVipLevel; } }
	// The highest vip level is the last row of the VipBase table.
	public int MAX_VIPLv {
		get {
			int lv = 0;
			// Probes VipBase from id 1 upward on every read and stops at the first missing id.
			// Rows 1 to 15 give 15; a gap after 9 gives 9 even if later rows exist; no row 1 gives
			// 0.
			while (ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.VipBase>(lv + 1) != null) {
				lv++;
			}
			return lv;
		}
	}
	public int VIP_MAX { get { return MAX_VIPLv; } }
	public int mMaxVip { get { return MAX_VIPLv; } }
	public int maxVipLevel { get { return MAX_VIPLv; } }
	public int maxForCumulateDimond { get { return MAX_VIPLv; } }

	// Name and head icon
	public string mName { get { return PlayerName; } }
	public string m_Name { get { return PlayerName; } }
	public string player_name { get { return PlayerName; } }
	public string nickName { get { return PlayerName; } }
	/// <summary>
	/// NickName is the only writable name among these.
	/// </summary>
	public string NickName { get { return PlayerName; } set { PlayerName = value; } }
	public string mNickName { get { return PlayerName; } }
	public string StrName { get { return PlayerName; } }
	/// <summary>
	/// The string names read the resolved icon name and the int names read the icon id. hericon and
	/// mHead assign through PlayerDefaultIcon.
	/// </summary>
	public string HeadIcon { get { return PlayerHeadIcon; } }
	public string head_icon { get { return PlayerHeadIcon; } }
	public string StrIcon { get { return PlayerHeadIcon; } }
	public string m_Icon { get { return PlayerHeadIcon; } }
	public string mHeadPicture { get { return PlayerHeadIcon; } }
	public string CurSelfIconName { get { return PlayerHeadIcon; } }
	public string heric { get { return PlayerHeadIcon; } }
	public string playerIcon { get { return PlayerHeadIcon; } }
	public int headIcon { get { return PlayerDefaultIcon; } }
	public int mSelfHead { get { return PlayerDefaultIcon; } }
	public int hericon { get { return PlayerDefaultIcon; } set { PlayerDefaultIcon = value; } }
	public int mHead { get { return PlayerDefaultIcon; } set { PlayerDefaultIcon = value; } }

	// The listeners told of each changed value
	public HashSet<IData.OnDataChanged> dataChangeListeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> dataChangedListeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> onDataChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> OnDataChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> onDataChange { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mOnDataChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> listeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> Listeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mListener { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> DataListeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> dataListeners { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> DataChangedEvent { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> DataChangeEvent { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> dataChangedHandlers { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> dataChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> onUpdated { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> onChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> onAttChg { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> updateEvent { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> eventor { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> eventDataUpdate { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> attChangeNotifyList { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mDataChangeNotifyList { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mDataChangedList { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mNotifyList { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> mFightNotify { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> m_MoneyChangedCallback { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> m_AttChangedNotify { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> playerAttDataChangedEvent { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> PlayerStatusChanged { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> diamData_ { get { return mDataChangedSet; } }
	public HashSet<IData.OnDataChanged> Attrs { get { return mDataChangedSet; } }

	// Synced attributes under the names the windows and task conditions read
	public int playerAch { get { return mcash; } }
	public int PlayerAch { get { return mcash; } }
	public int PlayerAchieve { get { return mcash; } }
	public int maxCopyId { get { return mcopyProgress; } }
	public int playerBagsize { get { return mbagMaxNum; } }
	public int playerFight { get { return mfight_max; } }
	public int mFighting { get { return mfight_max; } }
	public int forceValue { get { return mfight_max; } }
	public int Force { get { return mfight_max; } }
	/// <summary>
	/// These read mfuncState, the int switch field. It is separate from the uint mask mFunction
	/// that the menu names read.
	/// </summary>
	public int playerSwitch { get { return mfuncState; } }
	public int FunctionSwitch { get { return mfuncState; } }
	// The switches (PlayerFunctionSwitch) under the names the funds read: bits 6 and 7 are the funds bought.
	public int Flags { get { return mfuncState; } }
	public int foundationFlags { get { return mfuncState; } }
	public int ChildProduce { get { return mSpriteProduce; } }
	public string ChildHistorySkillId { get { return mHotEquipSkill; } }
	// The biography's steps left (player_biographyStep): AiDanTimes, whose change is told as 1197.
	public int BiographyStep { get { return AiDanTimes; } }
	public int biographyStep { get { return AiDanTimes; } }
	public int playerAction { get { return AiDanTimes; } }
	public int power { get { return AiDanTimes; } }
	public int CurrentBioBattleTimes { get { return AiDanTimes; } }
	/// <summary>
	/// The only writable biography name; it runs AiDanTimes' setter and key 1197.
	/// </summary>
	public int mLeftBiographyCount { get { return AiDanTimes; } set { AiDanTimes = value; } }
	public int BiographyBuyNum { get { return mbiographyBuy; } }
	public int fbStepBuyTimes { get { return mbiographyBuy; } }
	public int AnswerTimes { get { return mkeeperAnswer; } }
	public int CurrActiveStage { get { return mkeeperAnswer; } }
	/// <summary>
	/// chargeDiamon reads the int mrmb, while chargeAmount and PlayerChargeAmount read the double
	/// mrmbCharge.
	/// </summary>
	public int chargeDiamon { get { return mrmb; } }
	public double chargeAmount { get { return mrmbCharge; } }
	public double PlayerChargeAmount { get { return mrmbCharge; } }
	public int daysMonthPrivilegeCard { get { return mdyDays; } }
	public int PlayerYuekaDays { get { return mdyDays; } }
	public int daysMemMonthPrivilegeCard { get { return mMdyDays; } }
	public int PlayerMemYuekaDays { get { return mMdyDays; } }
	/// <summary>
	/// Reads the mGodChangeNum property, which wraps m_GodChangeNum.
	/// </summary>
	public int godswarsTodaychgnum { get { return mGodChangeNum; } }
	public int godswarsHisrank { get { return mGodHistoryrank; } }
	public int HisHonourRank { get { return mGodHistoryrank; } }
	public bool IsSignToday { get { return IsSignedToday; } }
	public bool IsSignInToday { get { return IsSignedToday; } }
	public bool isSignedInToday { get { return IsSignedToday; } }
	public bool m_bCheckIn { get { return IsSignedToday; } }
	/// <summary>
	/// Reads msignInTotalTime, which forwards to PlayerSignTimes.
	/// </summary>
	public int MonthSignTimes { get { return msignInTotalTime; } }
	public int SignInCount { get { return msignInTotalTime; } }
	public long CreateTime { get { return playerCreateTime; } }
	public long createTime { get { return playerCreateTime; } }

	// Arena
	public int myArenaPoint { get { return mpvpPoints; } }
	public int mArenaPoints { get { return mpvpPoints; } }
	public int arenaScore { get { return mpvpPoints; } }
	public int myArenaDanClz { get { return mpvpDanId; } }
	public int mArenaDanCurId { get { return mpvpDanId; } }
	public int myArenaWinStreak { get { return mpvpWinStreak; } }
	public int myArenaWinNum { get { return mpvpWinNum; } }
	public int mArenaTimesWin { get { return mpvpWinNum; } }
	public int myArenaFailNum { get { return mpvpFailNum; } }
	public int mArenaTimesFail { get { return mpvpFailNum; } }
	public int myArenaDrawNum { get { return mpvpDrawNum; } }
	public int mArenaTimesFlee { get { return mpvpDrawNum; } }
	public long myArenaChangeTime { get { return mpvpNextChangeTime; } }
	public long mArenaChgFlushTime { get { return mpvpNextChangeTime; } }
	public int myArenaChangeNum { get { return mpvpChangeNum; } }
	public int mArenaChgTimes { get { return mpvpChangeNum; } }
	public int myPlayoffGroup { get { return mpvpLastGroup; } }
	public int mPlayoffGroup { get { return mpvpLastGroup; } }
	public int myPracticeFailNum { get { return mpractiseFailNum; } }
	public int myPracticeWinNum { get { return mpractiseWinNum; } }
	public int myArenaPoint_dayWin { get { return mpointDayWin; } }
	public int mArenaDailyPointVictoryTimes { get { return mpointDayWin; } }
	public int myArenaPoint_dayFail { get { return mpointDayFail; } }
	/// <summary>
	/// The sum of the day's point wins and losses: 3 wins and 2 losses read 5.
	/// </summary>
	public int mArenaDailyPointBattleTimes { get { return mpointDayWin + mpointDayFail; } }
	public int myPC_dayWin { get { return mpractiseDayWin; } }
	public int myPC_dayFail { get { return mpractiseDayFail; } }
	public int myArenaHisMaxLvl { get { return mpvpHistoryId; } }
	public int mStrongPoints { get { return mpvpMaxPoint; } }
	public int mArenaDailyStageNo { get { return mpvpStrongerState; } }
	#endregion

	#region identity under callers' names
	public int mGuid { get { return mid; } }
	public int PlayerId { get { return mid; } }
	public int PlayerID { get { return mid; } }
	public int playerID { get { return mid; } }
	public int playerid { get { return mid; } }
	public int mPlayerId { get { return mid; } }
	public int player_ID { get { return mid; } }
	public int playerSerId { get { return mid; } }
	/// <summary>
	/// The only id name with a setter; it writes mid.
	/// </summary>
	public int PlayerUID { get { return mid; } set { mid = value; } }
	public int m_CurrentPlayerUID { get { return mid; } }
	public int PlayerGUID { get { return mid; } }
	public int UID { get { return mid; } }
	public int mUid { get { return mid; } }
	public int m_iUserID { get { return mid; } }
	public int mUserID { get { return mid; } }
	public int userId { get { return mid; } }
	public int ID { get { return mid; } }
	public int Id { get { return mid; } }
	public int id { get { return mid; } }
	public int mID { get { return mid; } }
	public int m_Id { get { return mid; } }
	public int pid { get { return mid; } }
	public int pPid { get { return mid; } }
	public int mStrId { get { return mid; } }
	public int myActorID { get { return mid; } }
	public int actorId { get { return mid; } }
	public int own_id { get { return mid; } }
	public int uin { get { return mid; } }
	public int sID { get { return mid; } }
	public int roleId { get { return mid; } }
	public int RoleID { get { return mid; } }
	public int m_RoleID { get { return mid; } }
	public int SelectedRoleId { get { return mid; } }
	public string accountId { get { return account; } }
	public string mAccount { get { return account; } }
	public string mAccountId { get { return account; } }
	public string m_AccountName { get { return account; } }
	public string m_IdentifyAccount { get { return account; } }
	/// <summary>
	/// AccountName, like Account, writes the account field; the other account names are read-only.
	/// </summary>
	public string AccountName { get { return account; } set { account = value; } }
	public string openId { get { return account; } }
	public string nameId { get { return account; } }
	public string itemdefid { get { return account; } }
	public int ServerId { get { return serverId; } }
	public int serverID { get { return serverId; } }
	public int mServerID { get { return serverId; } }
	public int mServerId { get { return serverId; } }
	public int m_ServerID { get { return serverId; } }
	public int mSvrId { get { return serverId; } }
	public int zoneID { get { return serverId; } }
	public int ZoneID { get { return serverId; } }
	public int PlayerServer { get { return serverId; } }
	public int server_codename { get { return serverId; } }
	/// <summary>
	/// Returns an empty string, not null, before a region is chosen.
	/// </summary>
	public string serverName { get { return mRegionNum == null ? string.Empty : mRegionNum.serverName; } }

	// The pet that goes with each saved lineup (HeroToolkit.ParseLineUp sets them from the server's lineup strings).
	public int mArenaPetId, mCopyPetId, mGodsWarsPetId;
	/// <summary>
	/// usingPetArtifact and FightedPetId read the arena pet, m_BattlePetId and petID the copy pet,
	/// and petId and defendPetId the gods wars pet. petID and petId differ only in case but read
	/// different fields.
	/// </summary>
	public int usingPetArtifact { get { return mArenaPetId; } }
	public int FightedPetId { get { return mArenaPetId; } }
	public int m_BattlePetId { get { return mCopyPetId; } }
	public int petID { get { return mCopyPetId; } }
	public int petId { get { return mGodsWarsPetId; } }
	public int defendPetId { get { return mGodsWarsPetId; } }
	#endregion

	#region more names callers use
	int mFuncState, mLastFuncState;
	/// <summary>
	/// Each assignment shifts the previous value into mLastFuncState, even when the two are equal.
	/// Writing 5 and then 5 again leaves LastFunctionSwitch at 5, so it holds the value before the
	/// latest write, not before the latest change.
	/// </summary>
	public int mfuncState { get { return mFuncState; } set { mLastFuncState = mFuncState; mFuncState = value; } }
	public int LastFunctionSwitch { get { return mLastFuncState; } }
	public uint featureCode { get { return mFunction; } }
	/// <summary>
	/// Returns this instance, so callers reading Info or PrestigeInfo see the same data.
	/// </summary>
	public PlayerManager Info { get { return this; } }
	public string Name { get { return PlayerName; } }
	/// <summary>
	/// RoleId returns mid as text, while RoleID and roleId return it as an int.
	/// </summary>
	public string RoleId { get { return mid.ToString(); } }
	public int playerHeadIcon { get { return PlayerDefaultIcon; } }
	public string s_platform { get { return SDKManager.Platform.ToString(); } }
	public string player { get { return s_platform; } }
	public List<com.elvitix.mo.message.PlayerRegionInfo> playerRanges { get { return mRegion; } }
	public int curRegionID { get { return RegionInstanceID; } }
	/// <summary>
	/// MaxLevel and nRank return the current PlayerLevel, MaxGem and totalCharge the current
	/// PlayerRealMoney, and MaxCoin the current PlayerGold.
	/// </summary>
	public MyInt MaxLevel { get { return PlayerLevel; } }
	public MyInt nRank { get { return PlayerLevel; } }
	public MyInt MaxGem { get { return PlayerRealMoney; } }
	public MyInt totalCharge { get { return PlayerRealMoney; } }
	public MyInt MaxCoin { get { return PlayerGold; } }
	public int charge { get { return mrmb; } }
	public int viptotalpayrmb { get { return mrmb; } }
	public int maxUnLockedVipLevel { get { return PlayerVipLevel; } }
	public bool HadSignInCan { get { return IsSignedToday; } }
	public int m_HpCur { get { return PlayerCurHp; } }
	public int m_HP { get { return PlayerCurHp; } }
	public int maxblood { get { return PlayerMaxHp; } }
	/// <summary>
	/// Read from EnergyTick.MaxEnergy on every access.
	/// </summary>
	public int energyMax { get { return EnergyTick.MaxEnergy; } }
	public int ArenaForceRecord { get { return mfight_max; } }
	public int teamScore { get { return mfight_max; } }
	public int ExtendedBagCapacity { get { return mbagMaxNum; } }
	public int MaxBagCount { get { return mbagMaxNum; } }
	/// <summary>
	/// These four names all read mpvpLastGroup.
	/// </summary>
	public int serverType { get { return mpvpLastGroup; } }
	public int photonType { get { return mpvpLastGroup; } }
	public int userRank { get { return mpvpLastGroup; } }
	public int photonGodWarRank { get { return mpvpLastGroup; } }
	public int playoffChgNum { get { return mpvpChangeNum; } }
	public int reinForceScore { get { return mpvpDanId; } }
	public int arenaAllDayWin { get { return mpointDayWin; } }
	public int availableReNum { get { return mGodChangeNum; } }
	public long resetMillisTime { get { return mGodNextChangeTime; } }
	public int ownerID { get { return mCopyPetId; } }

	// Values only the client keeps: set by the handler or window named beside each, read by the others.
	public string supportEmail = string.Empty;		// SCLoginRetHandler
	public string textCode = string.Empty;			// SCLoginRetHandler
	public int ArenaMainForce, PVPMainForce;		// ArenaUsualHeroWindow
	public int mGodsWarsRank;						// GodsWarsWindow
	/// <summary>
	/// resetNum is the only name that writes mGodsWarsRank; godsWarsRank and ArenaPower read it.
	/// </summary>
	public int resetNum { get { return mGodsWarsRank; } set { mGodsWarsRank = value; } }
	public int godsWarsRank { get { return mGodsWarsRank; } }
	public int ArenaPower { get { return mGodsWarsRank; } }
	public int TotalStarMapPoint;
	public bool mIsInitialize;
	public bool mStrangerSwitch;					// SCStrangerSwitchHandler
	public int mStrLockType = 1;					// BattleWindow: above 0 its pause button opens the battle settings
	public int playerTitle;
	public MyInt XuanTie;

	// Keys the player's data listeners are told (the PlayerAttType values).
	public enum DataKind {
		Diamond = com.elvitix.mo.message.PlayerAttType.player_diamond,
		FightForce = com.elvitix.mo.message.PlayerAttType.player_fight_max,
		RestGodsWarNum = com.elvitix.mo.message.PlayerAttType.player_godswars_todaychgnum,
	}
	#endregion

	#region guild and client-side counters under callers' names
	/// <summary>
	/// Reads and writes ServerRegionNum, the same message serverId and RegionInstanceID read.
	/// </summary>
	public com.elvitix.mo.message.RegionInfoMsg Region { get { return ServerRegionNum; } set { ServerRegionNum = value; } }
	// The player's own guild values live in SociatyManager; they read 0 while it has not started.
	public int GangID { get { return ElviTix.Sociaty.SociatyManager.instance != null ? ElviTix.Sociaty.SociatyManager.instance.personinfo.gangid : 0; } }
	public int sociatyId { get { return GangID; } }
	public MyInt gang_contribution { get { return ElviTix.Sociaty.SociatyManager.instance != null ? ElviTix.Sociaty.SociatyManager.instance.personinfo.gangsocre : 0; } }
	public MyInt acc_gang_contribution { get { return ElviTix.Sociaty.SociatyManager.instance != null ? ElviTix.Sociaty.SociatyManager.instance.personinfo.gangfeat : 0; } }
	/// <summary>
	/// Also needs myGangInfo, so it reads 0 while the manager exists but has no gang info loaded.
	/// </summary>
	public int myGangGold { get { return ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.myGangInfo != null ? ElviTix.Sociaty.SociatyManager.instance.myGangInfo.wealth : 0; } }
	public int mNewFatigue;							// SCSweepHandler
	/// <summary>
	/// Reads mNewFatigue.
	/// </summary>
	public int mPunchPower { get { return mNewFatigue; } }
	public int StatusStars, Stamina, HeroExp, MaxStage, SettingBitMask;	// GHandler
	public uint Heat;
	public int CopyRefreshTimes, caBuyCopyRefreshTimes;
	#endregion

	#region values only the client keeps, read by the windows named beside them
	public int levelLimit;							// GemReplaceWindow
	public int SlotInit;							// ChooseHeroWindow
	public int GodsWarResistPoint;					// GodsWarsSummary
	public int masterID;							// TipModules
	public int month_card_times, gift_card_times, FirstPayRMBMask;	// RechargeWindow
	public int MaskLV;								// OrderManager
	#endregion

	// Function bits under the names callers use: the gem (diamond) function is the equipment mosaic.
	public static class FUNC_TYPE {
		/// <summary>
		/// A const copied from PLAYER_FUNC_TYPE, so HasAnyFunc(FUNC_TYPE.DIAMOND) tests the same
		/// bit as PLAYER_FUNC_TYPE.PFY_EQUIP_MOSAIC.
		/// </summary>
		public const uint DIAMOND = PLAYER_FUNC_TYPE.PFY_EQUIP_MOSAIC;
	}
	// The player's own entry in the charts when unranked: the name shown is the player's.
	public PlayerManager PrestigeInfo { get { return this; } }
	public string m_strName { get { return PlayerName; } }
}
