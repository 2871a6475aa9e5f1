/// <summary>
/// Holds one battle's settlement for the result screen: exp, coin, win and streak counts, level-up
/// and star flags, up to twelve dropped items, and a three-by-two grid of skill-book drops. Each
/// drop is an ItemInfo that pairs a part type with a table id and a message object. The constructor
/// fills every slot with an empty ItemInfo so slots are never null, and clear resets most counters
/// without touching slot contents. Setting Exp or Coin raises a notify event; most other members
/// are plain storage or second names for the same fields.
/// </summary>
public class SettlementData : IData
	{
        public class ItemInfo
        {
            /// <summary>
            /// 0 marks an ordinary item and 1 marks equipment, as the constructors below set it.
            /// </summary>
            public int partType = 0;
            public int sid = 0;
            public object param = null;
            // How many of the drop were got, and the part type, id and message under callers' names.
            public int count = 0;
            public int type { get { return partType; } set { partType = value; } }
            public int m_type { get { return partType; } set { partType = value; } }
            public int itemKind { get { return partType; } set { partType = value; } }
            public int itemId { get { return sid; } set { sid = value; } }
            public object itemInfo { get { return param; } set { param = value; } }
            public object info { get { return param; } set { param = value; } }
            public object data { get { return param; } set { param = value; } }
            public object item { get { return param; } set { param = value; } }

            public ItemInfo(int st, int t, object p)
            {
                partType = st;
                sid = t;
                param = p;
            }

            /// <summary>
            /// Both branches copy the same id and message; only partType differs, 1 for equipment
            /// and 0 otherwise.
            /// </summary>
            public ItemInfo(BagData.Item item)
            {
                if (item.isEquip)
                {
                    partType = 1;
                    sid = item.ItemInfo.typeID;
                    param = item.item;
                }
                else
                {
                    partType = 0;
                    sid = item.ItemInfo.typeID;
                    param = item.item;
                }
            }

            public ItemInfo(int loadSid, int loadStype = 0)
            {
                sid = loadSid;
                partType = loadStype;

                // Only a part type of 0 triggers the table lookup; any other value keeps the
                // caller's type and leaves param null.
                if (partType == 0)
                {
                    // The id must exist in the ItemBase table, because a missing row gives null
                    // and the type check throws. A row of type 1 becomes equipment with an
                    // EquipmentInfo message; any other type becomes an item message with state 0.
                    ElviTix.TableUtility.ItemBase itemBase = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ItemBase), sid) as ElviTix.TableUtility.ItemBase;
                    if (1 == itemBase.type)
                    {
                        partType = 1;

                        com.elvitix.mo.message.EquipmentInfo equipmentInfo = new com.elvitix.mo.message.EquipmentInfo();
                        equipmentInfo.sid = loadSid;
                        param = equipmentInfo;
                    }
                    else
                    {
                        partType = 0;
                        com.elvitix.mo.message.ItemInfo itemInfo = new com.elvitix.mo.message.ItemInfo();
                        itemInfo.sid = loadSid;
                        itemInfo.state = 0;

                        param = itemInfo;
                    }
                }
            }
        }

        public enum Mask
        {
            all,
            money,
            equip
        }

        private int exp;				//升级经验
		private int coin;               // 游戏币
        private bool levelUp;			//充值升级
        private int curLevel;			//充值后等级
        private int playExp;			//合工会赛每次战斗赚取的工会经验
        private int playCoin;			//合工会赛每次战斗赚取的金币
        private int winCount;			//合工会赛胜利次数
        private int winStreakCount;		//合工会赛连胜次数
        private int winStreakMaxCount;	//合工会赛最高连胜
        private int curContribution;	//公会赛结束后当前贡献

		private bool finish;     // 副本是否已经通关

        private int playerLv = 0;
        private int maxLv = 0;

        /// <summary>
        /// The twelve slots are filled in the constructor and never replaced; dropCount says how
        /// many of them the current settlement filled.
        /// </summary>
        private ItemInfo[] drops = new ItemInfo[12];    // 掉落物品
        private ItemInfo[,] equips = new ItemInfo[3,2];   // 技能书掉落物品

        /// <summary>
        /// Holds three per-slot flags each for level-up and stars, which clear sets back to false
        /// together.
        /// </summary>
        private bool[] isLvUpArray = new bool[3];
        // Drop slots filled so far, the stars won, the hero exp, the first win of the copy (no
        // stars before it), and the values the reward handler records for the settlement screen.
        private int dropCount;
        private bool[] starArray = new bool[3];
        public int heroExp;
        public bool firstClear;
        public int bagItemCount;
        public int levelUpCount;
        public int stars;
        /// <summary>
        /// itemNum reads and writes dropCount; iterms_num and m_StrEquip only read it.
        /// </summary>
        public int itemNum { get { return dropCount; } set { dropCount = value; } }
        public int iterms_num { get { return dropCount; } }
        public ItemInfo[] itemList { get { return drops; } }
        public ItemInfo[] iterms { get { return drops; } }
        public bool[] threeStars { get { return starArray; } }
        // the result window's win or loss (its win view, stars and loot)
        public bool isFirstWinning { get { return finish; } set { finish = value; } }
        public bool isSuccBol { get { return finish; } set { finish = value; } }
        public bool bSuccess { get { return finish; } set { finish = value; } }
        public int playerExp { get { return Exp; } set { Exp = value; } }
        public int gold { get { return Coin; } set { Coin = value; } }
        public int m_StrMoney { get { return Coin; } }
        public int m_StrEquip { get { return dropCount; } }
        public bool forcedResult { get { return finish; } }
        // The run's total that the payoff request reports beside the star result.
        public int mqe;
        public bool m_IsWin { get { return finish; } set { finish = value; } }
        // Whether the settlement screen still owes the monster-copy and ruins-copy notices, and
        // whether a replay was asked for.
        public bool showMonsterFbMsg;
        public bool showRuinsFbMsg;
        public bool isReqVedio;
        public int playerExpLv { get { return PlayerLv; } }

        public SettlementData()
        {
            for (int i = 0; i < 12; i++)
            {
                drops[i] = new ItemInfo(0, 0, null);
            }
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    equips[i, j] = new ItemInfo(0, 0, null);
                }
            }
        }

        public int PlayerLv
        {
            get { return playerLv; }
            set { playerLv = value; }
        }

        public int MaxLv
        {
            get { return maxLv; }
            set { maxLv = value; }
        }

        /// <summary>
        /// Fields are written directly, so the Exp and Coin events do not fire. Drop and equip slot
        /// contents, heroExp, stars, bagItemCount, levelUpCount, mqe and the notice flags keep
        /// their values, so drops should be read only up to dropCount.
        /// </summary>
        public void clear()
        {
            curContribution = 0;
            playerLv = 0;
            maxLv = 0;
			
			exp=0;
			coin=0;
			levelUp=false;
			curLevel=0;
			playExp=0;
			playCoin=0;
			winCount=0;
			winStreakCount=0;
			winStreakMaxCount=0;
			
			finish = false;
			dropCount = 0;
			firstClear = false;
			
		    for(int i=0;i<3;i++)
        	{
                isLvUpArray[i]=false;
                starArray[i]=false;
        	}

        }

        public int Exp
        {
			// Setting Exp raises event 1 (Mask.money) and setting Coin raises event 2
			// (Mask.equip), even when the value is unchanged.
			set { exp = value; notify((int)Mask.money, null); }
			get { return exp; }
        }

        public int Coin
        {
			set { coin = value; notify((int)Mask.equip, null); }
			get { return coin; }
        }
		
        public bool LevelUp
        {
			set {levelUp = value;}
			get { return levelUp; }
        }
		
        public int CurLevel
        {
			set {curLevel = value;}
			get { return curLevel; }
        }
		
        public int PlayExp
        {
			set {playExp = value;}
			get { return playExp; }
        }

        public int PlayCoin
        {
			set {playCoin = value;}
			get { return playCoin; }
        }

        public int WinCount
        {
			set {winCount = value;}
			get { return winCount; }
        }

        public int WinStreakCount
        {
			set {winStreakCount = value;}
			get { return winStreakCount; }
        }

        public int WinStreakMaxCount
        {
			set {winStreakMaxCount = value;}
			get { return winStreakMaxCount; }
        }

        public int CurContribution
        {
			set {curContribution = value;}
			get { return curContribution; }
        }
        public bool[] isLvUp
        {
            get { return isLvUpArray; }
        }
        public ItemInfo[,] Equips
        {
            get { return equips; }
        }

        public ItemInfo[] Drops
        {
            get { return drops; }
        }

        /// <summary>
        /// Finish and its aliases all read and write the one finish flag, which clear resets to
        /// false.
        /// </summary>
        public bool Finish
        {
            get { return finish; }
            set { finish = value; }
        }
    }
