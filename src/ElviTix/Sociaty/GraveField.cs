/*
 * Holds the client-side state of one gang grave. A table row found by uid supplies the boss
 * monster, its per-boss pages and the copy. Server messages move the boss index, chapter, boss
 * state, first killer and the player's own state. Update and UpdateFirstKiller compare each
 * incoming value with the stored one and raise one event whose bits mark what changed, while
 * UpdateMyState raises a separate cache event. Reward lists are built on demand: the drop or
 * first-kill reward row for a boss index is expanded into item groups and attribute rewards, then
 * trimmed by a JSON filter list from the same row.
 */
using System.Collections.Generic;
using System;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;

namespace ElviTix.Sociaty
{
    /// <summary>
    /// 墓地
    /// </summary>
    public class GraveField
    {
        /// <summary>
        /// Table row for this grave; when the uid has no row it stays null, boss and copy are never
        /// built, and uid and total read 0.
        /// </summary>
        ElviTix.TableUtility.SocityMachineCemetery staticData;
        
        /// <summary>
        /// Boss hero built once from the row's monster; its pageID is moved to bosspage[curBoss]
        /// whenever the boss index changes.
        /// </summary>
        HeroStruct grave_boss;

        FBStruct holyGrav;

        /// <summary>
        /// Index of the current boss into bosspage, drop and first; it starts at 0, so a fresh
        /// grave shows the first boss page.
        /// </summary>
        int curBoss;
        public int BossIndex { get { return curBoss; } private set { curBoss = value; } }

        int chapter;
        public int Chapter { get { return chapter; } private set { chapter = value; } }

        BossState bossState;
        public BossState BossState { get { return bossState; } private set { bossState = value; } }

        int firstKiller;
        public int FirstKiller { get { return firstKiller; } private set { firstKiller = value; } }

        GraveBossState myState;
        public GraveBossState MyState { get { return myState; } private set { myState = value; } }

        /// <summary>
        /// Filled in by GraveManager for each grave when the graves are built.
        /// </summary>
        int preBossResID;
        /// <summary>
        /// boss可进入页面
        /// </summary>
        public int PreBossResID { get { return preBossResID; } set { preBossResID = value; } }

        /// <summary>
        /// Looks the first killer's id up among the current gang's members; null when the player
        /// has no gang.
        /// </summary>
        public GangMember KillerMember
        {
            get
            {
                var gang = SociatyManager.TheOne.TheGang;
                return gang != null ? gang.FindMember(firstKiller) : null;
            }
        }

        //如果自己是首杀的话 就是可以领取首杀奖励
        public bool IsFirst
        {
            get
            {
                return firstKiller == PlayerManager.GetInstance().myActorID;
            }
        }


        public GraveField(int uid)
        {
            staticData = TableManager.GetInstance().GetData<SocityMachineCemetery>(uid);
            if(staticData != null)
            {
                // Only built when the row exists; bosspage[0] is read here because curBoss is
                // still 0.
                grave_boss = new HeroStruct(TableManager.GetInstance().GetData<Monster>(staticData.mid));
                grave_boss.pageID = staticData.bosspage[curBoss];
                holyGrav = new FBStruct(staticData.fbid);
            }            
        }

        public SocityMachineCemetery data { get { return staticData; } }

        /// <summary>
        /// 墓地唯一标识
        /// </summary>
        public int uid { get { return staticData != null ? staticData.id : 0; } }

        /// <summary>
        /// boss基础信息 
        /// </summary>
        public HeroStruct boss { get { return grave_boss; } }

        /// <summary>
        /// 副本基础信息
        /// </summary>
        public FBStruct gravFB { get { return holyGrav; } }

        /// <summary>
        /// 总共有多少个boss
        /// </summary>
        public int total { get { return staticData!=null?staticData.bosspage.Length:0; } }

        /// <summary>
        /// boss life attribute
        /// </summary>
        public bool boss_weak
        {
            get
            {
                return BossState == BossState.WEAK;
            }
        }

        /// <summary>
        /// update my state
        /// </summary>
        /// <param name="state"></param>
        /// <param name="notify"></param>
        public void UpdateMyState(int state, CallbackToolkit notify)
        {            
            // The old state is kept as an int for the comparison; event 8 fires only on a real
            // change and carries the new state.
            var curState = (int)myState;
            myState = (GraveBossState)state;
            if (curState != (int)myState)
            {
                if (notify)
                    notify.NotifyCacheEvent(8, this, myState);
            }
        }

        /// <summary>
        /// called when boss died
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="notify"></param>
        public void Update(GBossInfo bi, CallbackToolkit notify)
        {
            if (bi == null)
                return;
            int tmp;
            // Each block runs only when the message carries that field. Bit 1 marks a new boss
            // index, bit 2 a new boss state, bit 4 a new first killer, and a chapter change sets
            // no bit. Example: boss 1 to 2 and first killer 0 to 57 in one message give bit 1|4 =
            // 5.
            int bit = 0;
            if(bi.hasBoss)
            {
                tmp = BossIndex;
                BossIndex = bi.boss;
                // The page follows the new index, so bi.boss must be a valid index into bosspage.
                grave_boss.pageID = staticData.bosspage[curBoss];
                if(tmp != bi.boss)
                    bit |= 1;
            }
            
            if(bi.hasChap)
                Chapter = bi.chap;
            
            if (bi.hasState)
            {
                tmp = (int)BossState;
                BossState = (BossState)bi.state;
                if (tmp != bi.state)
                    bit |= 1 << 1;
            }
            
            if(bi.hasFirst)
            {
                tmp = FirstKiller;
                FirstKiller = bi.first;
                if(tmp != bi.first)
                    bit |= 1 << 2;
            }
            

            // One NotifyEvent per message, with all change bits combined; nothing is sent when no
            // tracked field changed or notify is absent.
            if (bit != 0 && notify)
                notify.NotifyEvent(bit, this);
        }

        public void UpdateFirstKiller(int base_id, CallbackToolkit notify)
        {
            // Uses bit 4, the same bit Update sets for a first-killer change, so listeners see
            // both paths alike; an unchanged id sends nothing.
            if (base_id == firstKiller)
                return;
            firstKiller = base_id;

            if (notify != null)
            {
                notify.NotifyEvent(1 << 2, this);
            }
        }

        public bool loaded { get { return staticData != null; } }

        // The grave's values under the names callers use.
        public int id { get { return uid; } }
        public int index { get { return BossIndex; } }
        public int currLevel { get { return BossIndex; } }
        public GraveBossState state { get { return MyState; } }
        public GangMember fighter { get { return KillerMember; } }
        public int firstKill { get { return FirstKiller; } }
        public int graveScene { get { return uid; } }
        public HeroStruct bossHero { get { return boss; } }
        // Nonzero while the boss is weakened; the battle then cuts the boss hero's attack and hp.
        public int hp { get { return (int)BossState; } }
        // A weak boss plays its weak idle and shows the weak mark.
        public bool isInSociaty { get { return boss_weak; } }
        // The chest of a first kill is the gold one.
        public bool isGold { get { return IsFirst; } }
        public bool isHeroRecEnoughNum
        {
            get
            {
                // True as soon as any recommended hero count is above zero; a missing row or a
                // list of zeros gives false.
                if (staticData == null)
                    return false;
                int[] heroes = staticData.HeroOfNumberRecommended;
                for (int i = 0; i < heroes.Length; i++)
                {
                    if (heroes[i] > 0)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Lowest difficulty the gang may lower this grave to; no message carries another value.
        /// </summary>
        public int escapeLevel;
        /// <summary>
        /// Set when the current difficulty is the one that fits the gang best; no message fills it yet.
        /// </summary>
        public bool isFittestDifficulty;
        /// <summary>
        /// Sound played when the fight starts; no table column names one.
        /// </summary>
        public int battleSoundID;
        public int difficultyCount { get { return total; } }
        // No member has made the first kill yet, so a win pays the first-kill rewards (SocFBItem's willFirstKill).
        public bool isFirstTime { get { return FirstKiller == 0; } }
        /// <summary>
        /// Same as rewardsCurDead, so null unless the player's own state is CAN_REWARD.
        /// </summary>
        public TaskReward[] rewards { get { return rewardsCurDead; } }
        public SocityMachineCemetery graveConfigInfo { get { return data; } }
        public HeroStruct bossData { get { return boss; } }
        public HeroStruct bossInfo { get { return boss; } }
        public FBStruct processGrave { get { return gravFB; } }

        /// <summary>
        /// Collects what the filter list hides. Each JSON object whose show is true is skipped.
        /// From the rest, att is a comma list whose parts are read as a number or else as a
        /// PlayerAttType name, and item is a comma list of item ids where non-numeric parts are
        /// dropped. Example: att "3, player_coin" and item "1001,x" add 3 and player_coin's value
        /// to attSet and 1001 to itemSet.
        /// </summary>
        void GetFilterCache(JArray jarr, HashSet<int> attSet, HashSet<int> itemSet)
        {
            if(jarr == null)
                return;
            for(int j=0;j<jarr.Count;++j)
            {
                // Each element is cast to JObject, so the array must hold only objects.
                JObject jobj = (JObject)jarr[j];
                if(jobj.Value<bool>("show"))
                    continue;

                JToken tt;
                if(jobj.TryGetValue("att",out tt))
                {
                    string atts = (string)tt;                    
                    foreach(string arrg in atts.Split(','))
                    {
                        string ag_tmp = arrg.Trim();
                        int pAtt;
                        if(int.TryParse(ag_tmp,out pAtt))
                        {
                            if (attSet != null)
                                attSet.Add(pAtt);
                        }
                        else
                        {
                            PlayerAttType att;
                            if(MainToolkit.TryFindEnum<PlayerAttType>(ag_tmp,out att))
                            {
                                if (attSet != null)
                                    attSet.Add((int)att);
                            }
                        }
                    }
                }
                if(jobj.TryGetValue("item",out tt))
                {
                    string itemids = (string)tt;
                    foreach (string iarrg in itemids.Split(','))
                    {
                        string iag_tmp = iarrg.Trim();
                        int itemID;
                        if(int.TryParse(iag_tmp,out itemID))
                        {
                            if (itemSet != null)
                                itemSet.Add(itemID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true to keep a reward. Null is dropped, any reward whose attType is in attCache
        /// is dropped, and an item reward whose id is in itemCache is dropped; with both caches
        /// null every non-null reward is kept.
        /// </summary>
        bool FilterReward(TaskReward tr,HashSet<int> attCache = null,HashSet<int> itemCache = null)
        {
            if (tr == null)
                return false;
            if (attCache != null && attCache.Contains((int)tr.attType))
                return false;            
            if (tr.type == TaskReward.RewardType.item && itemCache != null
                && itemCache.Contains(tr.id))
                return false;
            return true;
        }

        /// <summary>
        /// A null reward row gives an empty array rather than null.
        /// </summary>
        TaskReward[] GetRewards(RunisReward rrd, JArray filterArray)
        {
            if (rrd == null)
                return new TaskReward[0];
            List<TaskReward> tmpList = new List<TaskReward>();
            TaskReward tr;
            HashSet<int> itemCache = new HashSet<int>(); 
            HashSet<int> attCache = new HashSet<int>();
            GetFilterCache(filterArray, attCache, itemCache);

            ItemGroupSpecial igs = TableManager.GetInstance().GetData<ItemGroupSpecial>(rrd.ruins_reward_id);
            if (igs != null)
            {
                // group_id and num are read as parallel arrays; the walk stops at the first zero
                // group, zero count or group missing from the table, so later entries are never
                // read.
                for (int j = 0; j < igs.group_id.Length; ++j)
                {
                    if (igs.group_id[j] == 0 || igs.num[j] == 0)
                        break;
                    ItemGroup ig = TableManager.GetInstance().GetData<ItemGroup>(igs.group_id[j]);
                    if (ig == null)
                        break;
                    // Items of a group stop at the first zero id; every item of group j uses count
                    // num[j].
                    for (int i = 0; i < ig.item_id.Length; ++i)
                    {
                        if (ig.item_id[i] == 0)
                            break;
                        tr = TaskReward.NewReward(ig, i, igs.num[j]);
                        if (FilterReward(tr, attCache, itemCache))
                            tmpList.Add(tr);
                    }
                }
            }
            // Fixed attribute rewards follow the items in this order: gang contribution, gang
            // feats, coin, gang wealth. Each is added only when its amount is positive and it
            // passes the filter.
            if(rrd.ruins_contribution>0)
            {
                tr = TaskReward.NewReward(PlayerAttType.player_gang_contribution, rrd.ruins_contribution, 0);
                if (FilterReward(tr, attCache, itemCache))
                    tmpList.Add(tr);
            }
            if(rrd.ruins_fat>0)
            {
                tr = TaskReward.NewReward(PlayerAttType.player_gang_feats, rrd.ruins_fat, 0);
                if (FilterReward(tr, attCache, itemCache))
                    tmpList.Add(tr);
            }
            if(rrd.ruins_gold>0)
            {
                tr = TaskReward.NewReward(PlayerAttType.player_coin, rrd.ruins_gold, 0);
                if (FilterReward(tr, attCache, itemCache))
                    tmpList.Add(tr);
            }
            if(rrd.ruins_capital>0)
            {
                tr = TaskReward.NewReward(PlayerAttType.gang_wealth, rrd.ruins_capital, 0);
                if (FilterReward(tr, attCache, itemCache))
                    tmpList.Add(tr);
            }
            return tmpList.ToArray();
        }

        /// <summary>
        /// rewards of boss indexed by boss
        /// </summary>
        /// <param name="boss"></param>
        /// <returns></returns>
        public TaskReward[] RewardsAt(int boss)
        {
            // drop[boss] names the RunisReward row, so boss must be a valid index into drop;
            // dropFilter trims the result.
            RunisReward rrd = TableManager.GetInstance().GetData<RunisReward>(staticData.drop[boss]);
            return GetRewards(rrd, staticData.dropFilter);
        }

        
        /// <summary>
        /// boss现有奖励
        /// </summary>
        public TaskReward[] rewardsCurDead
        {
            get
            {
                // Rewards exist only while the player's own state is CAN_REWARD; the first killer
                // then gets the first-kill rewards instead of the normal drop.
                if (MyState == GraveBossState.CAN_REWARD)
                {
                    if (IsFirst)
                        return FirstRewardsAt(BossIndex);
                    return RewardsAt(BossIndex);
                }
                return null;
            }
        }

        /// <summary>
        /// 第一次死亡指定boss可获取奖励
        /// </summary>
        /// <param name="boss"></param>
        /// <returns></returns>
        public TaskReward[] FirstRewardsAt(int boss)
        {
            // Same expansion as RewardsAt, but from first[boss] and firstFilter.
            RunisReward rrd = TableManager.GetInstance().GetData<RunisReward>(staticData.first[boss]);
            return GetRewards(rrd,staticData.firstFilter);
        }

        public override string ToString()
        {
            // Debug text with uid, boss state, own state and first killer.
            return Strings.KV2Json(false, "id:", uid, "bossState", BossState,"myState",MyState,"firstKiller",FirstKiller);
        }
    }
}
