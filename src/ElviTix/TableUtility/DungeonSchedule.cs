/*
 * Turns one row of string cells from a dungeon schedule table into typed values and exposes them
 * through read-only getters. A caller constructs the object and then calls init with the row.
 * base.init receives the row first, then columns 1 to 78 are parsed into fields, so every getter
 * returns defaults until init has run. Integer cells go through int.TryParse, comma lists fill
 * fixed-size arrays, two cells are parsed as JSON arrays, and text cells have the two characters
 * backslash-n turned into newlines. Many getters near the end are several names for one stored
 * column, and a few values (mMoney, GateType, the id chain) are derived from other members when
 * read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Fields are written only inside init, so one instance describes one table row; calling init
    /// again overwrites every parsed field from the new row.
    /// </summary>
    public class DungeonSchedule : TableBase {
        /// <summary>
        /// Columns 1 to 37 land in these fields, though not in declaration order: monstercount
        /// comes from column 2 and bosscount from column 13. Before init the ints are 0 and the
        /// strings and JArrays are null.
        /// </summary>
        int monday;
        int monstercount;
        int MonsterCounttimeRange0;
        /// <summary>
        /// Always three slots. init writes all three from column 3 and pads with 0, so callers can
        /// index 0 to 2 without a length check.
        /// </summary>
        int[] waveEnemyCount = new int[3];
        int[] groupRate = new int[3];
        int summonMonsterInterval0;
        int summonMonsterInterval1;
        string keepage;
        string prepareChat;
        string herofailchat;
        int teamdeadchat;
        /// <summary>
        /// Five slots, filled from column 12 and padded with 0 when the cell lists fewer.
        /// </summary>
        int[] droprate = new int[5];
        int bossOpenTime;
        string timelimit;
        int bossFightTime;
        int teamAppearTime_Min;
        int[] bossChat = new int[3];
        int bosscount;
        int MonsterCounttimeRange1;
        int[] dodgeskill = new int[3];
        int[] basenums = new int[3];
        int[] zhizhuzhouqi = new int[3];
        int[] zhuzhuancishu = new int[3];
        int teamAppearTime_Max;
        string passchat;
        string nameid1;
        int nameid2;
        int beforewait;
        /// <summary>
        /// Parsed from column 28 as JSON; null until init runs.
        /// </summary>
        Newtonsoft.Json.Linq.JArray bossSkillMonsterID;
        /// <summary>
        /// Two slots only, from column 30; a third comma entry in the cell is dropped.
        /// </summary>
        int[] isopenrethod = new int[2];
        int string1;
        Newtonsoft.Json.Linq.JArray bossMonsterCallTrigger;
        int[] buffTime = new int[5];
        /// <summary>
        /// Sixteen slots from column 34, the longest fixed list in this row.
        /// </summary>
        int[] terrainExpel = new int[16];
        int hurry;
        string initialhatenum;
        string bossmonsterID;
        
        /// <summary>
        /// Parses nothing; init must be called before the getters carry table data.
        /// </summary>
        public DungeonSchedule() : 
                base() {
        }
        
        public int Monday {
            get {
                return this.monday;
            }
        }
        
        public int MonsterCount {
            get {
                return this.monstercount;
            }
        }
        
        /// <summary>
        /// Hands out the stored array itself, the same one Wave returns, so writing into it changes
        /// this row for every other reader.
        /// </summary>
        public int[] WaveEnemyCount {
            get {
                return this.waveEnemyCount;
            }
        }
        // The waves as the story battle counts them: up to the first zero count.
        public int[] Wave { get { return this.waveEnemyCount; } }
        
        public int[] GroupRate {
            get {
                return this.groupRate;
            }
        }
        
        public int MonsterCountTimeRange0 {
            get {
                return this.MonsterCounttimeRange0;
            }
        }
        
        public int SummonMonsterInterval0 {
            get {
                return this.summonMonsterInterval0;
            }
        }
        
        public int SummonMonsterInterval1 {
            get {
                return this.summonMonsterInterval1;
            }
        }
        
        public string Keepage {
            get {
                return this.keepage;
            }
        }
        
        public string PrepareChat {
            get {
                return this.prepareChat;
            }
        }
        
        public string HeroFailChat {
            get {
                return this.herofailchat;
            }
        }
        
        public int TeamDeadChat {
            get {
                return this.teamdeadchat;
            }
        }
        
        public int[] DropRate {
            get {
                return this.droprate;
            }
        }
        
        public int BossCount {
            get {
                return this.bosscount;
            }
        }
        
        public int MonsterCountTimeRange1 {
            get {
                return this.MonsterCounttimeRange1;
            }
        }
        
        public int BossOpenTime {
            get {
                return this.bossOpenTime;
            }
        }
        
        public string TimeLimit {
            get {
                return this.timelimit;
            }
        }
        
        // The copy's time limit in seconds, as the battle window counts it down (0 when the cell is empty).
        public float limitConst { get { float seconds; float.TryParse(TimeLimit, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds); return seconds; } }

        public int BossFightTime {
            get {
                return this.bossFightTime;
            }
        }
        
        public int TeamAppearTimeMin {
            get {
                return this.teamAppearTime_Min;
            }
        }
        
        public int[] BossChat {
            get {
                return this.bossChat;
            }
        }
        
        public int[] DodgeSkill {
            get {
                return this.dodgeskill;
            }
        }
        
        public int[] BaseNums {
            get {
                return this.basenums;
            }
        }
        
        public int[] Zhizhuzhouqi {
            get {
                return this.zhizhuzhouqi;
            }
        }
        
        public int[] Zhuzhuancishu {
            get {
                return this.zhuzhuancishu;
            }
        }
        
        public int TeamAppearTimeMax {
            get {
                return this.teamAppearTime_Max;
            }
        }
        
        public string PassChat {
            get {
                return this.passchat;
            }
        }
        
        public string NameId1 {
            get {
                return this.nameid1;
            }
        }
        
        public int NameId2 {
            get {
                return this.nameid2;
            }
        }
        
        public Newtonsoft.Json.Linq.JArray BossSkillMonsterId {
            get {
                return this.bossSkillMonsterID;
            }
        }
        
        public int BeforeWait {
            get {
                return this.beforewait;
            }
        }
        
        public int[] IsOpenRethod {
            get {
                return this.isopenrethod;
            }
        }
        
        public int String1 {
            get {
                return this.string1;
            }
        }
        
        public Newtonsoft.Json.Linq.JArray BossMonsterCallTrigger {
            get {
                return this.bossMonsterCallTrigger;
            }
        }
        
        public int[] BuffTime {
            get {
                return this.buffTime;
            }
        }
        
        public int[] TerrainExpel {
            get {
                return this.terrainExpel;
            }
        }
        
        public int Hurry {
            get {
                return this.hurry;
            }
        }
        
        public string InitialHateNum {
            get {
                return this.initialhatenum;
            }
        }
        
        public string BossMonsterId {
            get {
                return this.bossmonsterID;
            }
        }
        
        /// <summary>
        /// Reads columns by fixed index, so the row must have at least 79 cells (indices 0 to 78).
        /// A shorter row throws IndexOutOfRangeException partway through, leaving the fields before
        /// the failing column already updated. Cells that fail int.TryParse, whether empty,
        /// non-numeric or out of int range, leave 0 in the target.
        /// </summary>
        public override void init(string[] row) {
            // Hands the whole row, column 0 included, to TableBase before the columns from 1 on
            // are parsed here.
            base.init(row);
            int.TryParse(row[1], out this.monday);
            int.TryParse(row[2], out this.monstercount);
            // Comma list pattern, repeated below: count the entries, then for each of the three
            // slots parse the matching entry, or write 0 when the cell has fewer. "4,6" gives
            // [4,6,0], and "1,2,3,4" gives [1,2,3] with the fourth entry dropped. An empty cell
            // splits into one empty entry, which fails to parse, so it yields [0,0,0].
            int len0 = row[3].Split(new char[] {
                        ','}).Length;
            int i;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[3].Split(new char[] {
                                        ','})[i], out this.waveEnemyCount[i]);
                }
                else {
                    // Clears the slot so a value left from an earlier init call does not survive a
                    // shorter list.
                    this.waveEnemyCount[i] = 0;
                }
            }
            int len1 = row[4].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len1)) {
                    int.TryParse(row[4].Split(new char[] {
                                        ','})[i], out this.groupRate[i]);
                }
                else {
                    this.groupRate[i] = 0;
                }
            }
            // Column 5; the second range value is read later, from column 14.
            int.TryParse(row[5], out this.MonsterCounttimeRange0);
            int.TryParse(row[6], out this.summonMonsterInterval0);
            int.TryParse(row[7], out this.summonMonsterInterval1);
            // Text cells store line breaks as the two characters backslash and n. Each Replace
            // turns them into a real newline, so a cell holding a, backslash, n, b becomes a,
            // newline, b.
            this.keepage = row[8];
            this.keepage = this.keepage.Replace("\\n", "\n");
            this.prepareChat = row[9];
            this.prepareChat = this.prepareChat.Replace("\\n", "\n");
            this.herofailchat = row[10];
            this.herofailchat = this.herofailchat.Replace("\\n", "\n");
            // Parsed as an integer, unlike the chat cells on either side of it, which are kept as
            // text.
            int.TryParse(row[11], out this.teamdeadchat);
            // Same pattern with five slots, for column 12.
            int len2 = row[12].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 5); i = (i + 1)) {
                if ((i < len2)) {
                    int.TryParse(row[12].Split(new char[] {
                                        ','})[i], out this.droprate[i]);
                }
                else {
                    this.droprate[i] = 0;
                }
            }
            // Columns 13 to 15 fill fields declared far apart; the column order here, not the
            // field order, matches the table.
            int.TryParse(row[13], out this.bosscount);
            int.TryParse(row[14], out this.MonsterCounttimeRange1);
            int.TryParse(row[15], out this.bossOpenTime);
            // Kept as text; limitConst parses this string into seconds each time it is read.
            this.timelimit = row[16];
            this.timelimit = this.timelimit.Replace("\\n", "\n");
            int.TryParse(row[17], out this.bossFightTime);
            int.TryParse(row[18], out this.teamAppearTime_Min);
            int len3 = row[19].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len3)) {
                    int.TryParse(row[19].Split(new char[] {
                                        ','})[i], out this.bossChat[i]);
                }
                else {
                    this.bossChat[i] = 0;
                }
            }
            int len4 = row[20].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len4)) {
                    int.TryParse(row[20].Split(new char[] {
                                        ','})[i], out this.dodgeskill[i]);
                }
                else {
                    this.dodgeskill[i] = 0;
                }
            }
            int len5 = row[21].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len5)) {
                    int.TryParse(row[21].Split(new char[] {
                                        ','})[i], out this.basenums[i]);
                }
                else {
                    this.basenums[i] = 0;
                }
            }
            int len6 = row[22].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len6)) {
                    int.TryParse(row[22].Split(new char[] {
                                        ','})[i], out this.zhizhuzhouqi[i]);
                }
                else {
                    this.zhizhuzhouqi[i] = 0;
                }
            }
            int len7 = row[23].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len7)) {
                    int.TryParse(row[23].Split(new char[] {
                                        ','})[i], out this.zhuzhuancishu[i]);
                }
                else {
                    this.zhuzhuancishu[i] = 0;
                }
            }
            int.TryParse(row[24], out this.teamAppearTime_Max);
            this.passchat = row[25];
            this.passchat = this.passchat.Replace("\\n", "\n");
            this.nameid1 = row[26];
            this.nameid1 = this.nameid1.Replace("\\n", "\n");
            int.TryParse(row[27], out this.nameid2);
            // Parsed with Newtonsoft. A cell holding a JSON object or a plain value instead of an
            // array makes the cast throw InvalidCastException, which stops init at this column.
            this.bossSkillMonsterID = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[28].ToString())));
            int.TryParse(row[29], out this.beforewait);
            // Two slots, so "1" gives [1,0].
            int len8 = row[30].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 2); i = (i + 1)) {
                if ((i < len8)) {
                    int.TryParse(row[30].Split(new char[] {
                                        ','})[i], out this.isopenrethod[i]);
                }
                else {
                    this.isopenrethod[i] = 0;
                }
            }
            int.TryParse(row[31], out this.string1);
            // Same JSON parse and cast as column 28.
            this.bossMonsterCallTrigger = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[32].ToString())));
            // Five slots from column 33; "3,5" gives [3,5,0,0,0].
            int len9 = row[33].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 5); i = (i + 1)) {
                if ((i < len9)) {
                    int.TryParse(row[33].Split(new char[] {
                                        ','})[i], out this.buffTime[i]);
                }
                else {
                    this.buffTime[i] = 0;
                }
            }
            // Sixteen slots; a cell listing more than sixteen entries keeps only the first
            // sixteen.
            int len10 = row[34].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 16); i = (i + 1)) {
                if ((i < len10)) {
                    int.TryParse(row[34].Split(new char[] {
                                        ','})[i], out this.terrainExpel[i]);
                }
                else {
                    this.terrainExpel[i] = 0;
                }
            }
            int.TryParse(row[35], out this.hurry);
            this.initialhatenum = row[36];
            this.initialhatenum = this.initialhatenum.Replace("\\n", "\n");
            this.bossmonsterID = row[37];
            this.bossmonsterID = this.bossmonsterID.Replace("\\n", "\n");

            // Columns 38 on, read under the names callers use.
            int.TryParse(row[38], out this._type);
            int.TryParse(row[39], out this._difficulty);
            int.TryParse(row[40], out this._chapterId);
            // Column 41 is not read; the name id comes from column 42.
            int.TryParse(row[42], out this._name);
            int.TryParse(row[43], out this._midNum);
            // These later text cells (columns 44, 62, 63 and 78) are stored as written, without
            // the backslash-n replacement applied to the text cells among columns 8 to 37.
            this._vedio = row[44];
            // ToInts turns the cell into an int array whose length is whatever ToInts returns,
            // unlike the fixed-size arrays above.
            this._passModels = ToInts(row[45]);
            this._passTypes = ToInts(row[46]);
            this._info = ToInts(row[47]);
            this._vip_visible = ToInts(row[48]);
            int.TryParse(row[49], out this._energy);
            int.TryParse(row[50], out this._Stamina);
            int.TryParse(row[51], out this._resetReq);
            int.TryParse(row[52], out this._resetID);
            int.TryParse(row[53], out this._resetTimes);
            int.TryParse(row[54], out this._timesPerDay);
            this._monsterGroups = ToInts(row[55]);
            this._monsters = ToInts(row[56]);
            this._monsterIdList = ToInts(row[57]);
            this._monsterTypeList = ToInts(row[58]);
            this._monsterDescList = ToInts(row[59]);
            int.TryParse(row[60], out this._monsterDesc);
            int.TryParse(row[61], out this._nextCopy);
            this._poi = row[62];
            this._mst_head = row[63];
            int.TryParse(row[64], out this._targetId);
            // Read as a long, so a value beyond int range still parses here.
            long.TryParse(row[65], out this._startDateTime);
            int.TryParse(row[66], out this._sequence);
            this._rewardIds = ToInts(row[67]);
            this._rewardNumbers = ToInts(row[68]);
            this._mConsume = ToInts(row[69]);
            this._idAward = ToInts(row[70]);
            this._blockIDs = ToInts(row[71]);
            this._boss_preface_desc = ToInts(row[72]);
            this._avatar = ToInts(row[73]);
            this._avatar_type = ToInts(row[74]);
            int.TryParse(row[75], out this._menu_music);
            int.TryParse(row[76], out this._drop_id);
            int.TryParse(row[77], out this._GainPlayerExp);
            this._buffs = row[78];
        }

        // Columns and values under the names callers use.
        private int _type;
        /// <summary>
        /// Each of these seven getters returns the column 38 value; GateType below casts the same
        /// number.
        /// </summary>
        public int type { get { return this._type; } }
        public int chapter_type { get { return this._type; } }
        public int CopyType { get { return this._type; } }
        public int mId { get { return this._type; } }
        public int group_num { get { return this._type; } }
        public int mapBg { get { return this._type; } }
        public int nTipsType { get { return this._type; } }
        private int _difficulty;
        /// <summary>
        /// Six names for the column 39 value.
        /// </summary>
        public int difficulty { get { return this._difficulty; } }
        public int group { get { return this._difficulty; } }
        public int group_type { get { return this._difficulty; } }
        public int instanceType { get { return this._difficulty; } }
        public int mFBType { get { return this._difficulty; } }
        public int dungeonType { get { return this._difficulty; } }
        private int _chapterId;
        /// <summary>
        /// Three names for the column 40 value; groupId reads id, not this column.
        /// </summary>
        public int chapterId { get { return this._chapterId; } }
        public int group_id { get { return this._chapterId; } }
        public int level { get { return this._chapterId; } }
        // the sweep window's copies go by their own ids
        public int groupId { get { return this.id; } }
        private int _name;
        /// <summary>
        /// Eight names for the column 42 value. This includes _nameid1, which is separate from the
        /// nameid1 string field read from column 26.
        /// </summary>
        public int name { get { return this._name; } }
        public int nameID { get { return this._name; } }
        public int dungeon_name { get { return this._name; } }
        public int instanceName { get { return this._name; } }
        public int m_NameID { get { return this._name; } }
        public int _nameid1 { get { return this._name; } }
        public int norma { get { return this._name; } }
        public int hide_num1 { get { return this._name; } }
        private int _midNum;
        public int midNum { get { return this._midNum; } }
        /// <summary>
        /// Text and list fields start as empty strings and empty arrays, so their getters return
        /// non-null values before init; init then replaces them from the row.
        /// </summary>
        private string _vedio = string.Empty;
        public string vedio { get { return this._vedio; } }
        private int[] _passModels = new int[0];
        public int[] passModels { get { return this._passModels; } }
        private int[] _passTypes = new int[0];
        public int[] passTypes { get { return this._passTypes; } }
        private int[] _info = new int[0];
        public int[] info { get { return this._info; } }
        private int[] _vip_visible = new int[0];
        public int[] vip_visible { get { return this._vip_visible; } }
        private int _energy;
        public int energy { get { return this._energy; } }
        public int needEnergy { get { return this._energy; } }
        private int _Stamina;
        public int Stamina { get { return this._Stamina; } }
        private int _resetReq;
        public int resetReq { get { return this._resetReq; } }
        private int _resetID;
        public int resetID { get { return this._resetID; } }
        private int _resetTimes;
        public int resetTimes { get { return this._resetTimes; } }
        private int _timesPerDay;
        public int timesPerDay { get { return this._timesPerDay; } }
        private int[] _monsterGroups = new int[0];
        public int[] monsterGroups { get { return this._monsterGroups; } }
        private int[] _monsters = new int[0];
        public int[] monsters { get { return this._monsters; } }
        private int[] _monsterIdList = new int[0];
        public int[] monsterIdList { get { return this._monsterIdList; } }
        private int[] _monsterTypeList = new int[0];
        public int[] monsterTypeList { get { return this._monsterTypeList; } }
        private int[] _monsterDescList = new int[0];
        public int[] monsterDescList { get { return this._monsterDescList; } }
        private int _monsterDesc;
        public int monsterDesc { get { return this._monsterDesc; } }
        private int _nextCopy;
        public int nextCopy { get { return this._nextCopy; } }
        private string _poi = string.Empty;
        public string SceneID { get { return this._poi; } }
        public string loadScene { get { return this._poi; } }
        private string _mst_head = string.Empty;
        public string mst_head { get { return this._mst_head; } }
        private int _targetId;
        public int targetId { get { return this._targetId; } }
        /// <summary>
        /// Stored as a long and read from column 65.
        /// </summary>
        private long _startDateTime;
        public long startDateTime { get { return this._startDateTime; } }
        private int _sequence;
        public int sequence { get { return this._sequence; } }
        private int[] _rewardIds = new int[0];
        public int[] rewardIds { get { return this._rewardIds; } }
        private int[] _rewardNumbers = new int[0];
        public int[] rewardNumbers { get { return this._rewardNumbers; } }
        private int[] _mConsume = new int[0];
        public int[] mConsume { get { return this._mConsume; } }
        private int[] _idAward = new int[0];
        public int[] idAward { get { return this._idAward; } }
        private int[] _blockIDs = new int[0];
        public int[] blockIDs { get { return this._blockIDs; } }
        private int[] _boss_preface_desc = new int[0];
        public int[] boss_preface_desc { get { return this._boss_preface_desc; } }
        private int[] _avatar = new int[0];
        public int[] avatar { get { return this._avatar; } }
        private int[] _avatar_type = new int[0];
        public int[] avatar_type { get { return this._avatar_type; } }
        private int _menu_music;
        public int menu_music { get { return this._menu_music; } }
        private int _drop_id;
        public int drop_id { get { return this._drop_id; } }
        private int _GainPlayerExp;
        public int GainPlayerExp { get { return this._GainPlayerExp; } }
        private string _buffs = string.Empty;
        public string buffs { get { return this._buffs; } }
        /// <summary>
        /// id comes from DropID; instanceId, mFloorId and groupId all pass through to it.
        /// </summary>
        public int id { get { return DropID; } }
        public int instanceId { get { return id; } }
        public int mFloorId { get { return id; } }
        // The fatigue a sweep of this copy adds: its energy cost.
        public int mStable { get { return energy; } }
        // The coin a sweep of this copy gives: the coin item among its fixed rewards.
        public int mMoney {
            // Walks rewardIds and rewardNumbers as parallel lists and returns the count paired
            // with the first coin entry.
            get {
                int coin = 1002;    // the coin item (Currency.Currency2ItemId of CurrencyType.coin)
                // Stops at the shorter of the two arrays, so an id without a matching count is
                // never read. With rewardIds [2001,1002] and rewardNumbers [3,500] the result is
                // 500. With rewardNumbers [3] the loop ends after index 0 and the result is 0. A
                // second coin entry is never reached.
                for (int i = 0; i < rewardIds.Length && i < rewardNumbers.Length; i++)
                    if (rewardIds[i] == coin)
                        return rewardNumbers[i];
                // No coin reward, or the empty arrays present before init, give 0.
                return 0;
            }
        }
        /// <summary>
        /// Casts the column 38 number without a range check. A number with no named StageType
        /// member still converts and yields that unnamed value.
        /// </summary>
        public StageType GateType { get { return (StageType)this._type; } }
    }
}
