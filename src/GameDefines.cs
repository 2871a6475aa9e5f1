/*
 * Holds game-wide constants, tunable timing and UI values, integer key ids and nested enums, plus
 * a singleton accessor and two lookups that pick debuff factors. Static fields are shared by all
 * code. Instance fields are reached through GetInstance, which returns null until a GameDefines
 * component has run Awake. GetStrongerDebuff1 reads rows from m_StrongerDebuffList, so that list
 * must be filled first. GetStrongerDebuff2 scales m_MyDebuffFactorArray by a level bucket, so that
 * array and a nonzero m_PerEnemyLevelForMyStrong must be set before it is called.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// 游戏常量定义
public partial class GameDefines : MonoBehaviour
{
    // 常量
    public const int INVALID_GAMEOBJECT = 0;    // 无效的gameobject
    public const int ITEM_PACKET_MAXNUM = 5;    // 物品最大堆叠数
    public const int EQUIP_SMELT_MAXNUM = 8;	// 装备熔炼每个凹槽最大能放的装备数量
    public const int EQUIP_STAR_MAX = 9;	// 装备最大星级
    public const int VALUE_10 = 10;
    public const int VALUE_11 = 11;
    public const int VALUE_12 = 12;
    public const int VALUE_13 = 13;
    public const int VALUE_11_B = 11;
    public const float INTERSECT_RATIO = 3.0f; // 客户端和服务器放大系数
    public const float FLOAT_EPSILON = 1e-07f;
    public const string EQUIP_NAME_COLOR_PURPLE = "[b4bddf]";
    public const string EQUIP_NAME_COLOR_ORANGE = "[1fadd2]";
    public const string EQUIP_NAME_COLOR_RED= "[FF0000]";
    public const string FIGHTER_ATTR_COLOR_RAISE = "[ff2850]";//战力增加时的颜色
    public const string WORLD_LABEL_COLOR = "[849efe]";//世界聊天的颜色
    public const string TEAM_LABEL_COLOR = "[fdfab0]";

    //=====================================
    //技能释放条件
    public const uint SKILL_RECT_DOTNO = 0x80000000; // 技能释放点不需要拖动

    //=====================================
    //技能释放条件

    public const uint SKILL_CONDITION_ATTACK = 0x00000002;
    /// <summary>
    /// Each condition is a single distinct bit. Several can be OR-ed into one uint and tested one
    /// at a time with a bitwise AND.
    /// </summary>
    public const uint SKILL_CONDITION_HURT = 0x00000004;
    public const uint SKILL_CONDITION_BE_ATTACK = 0x00000008;
    public const uint SKILL_CONDITION_DEAD = 0x00000010;
    public const uint SKILL_CONDITION_KILL = 0x00000020;
    public const uint SKILL_CONDITION_AD = 0x00000040;
    public const uint SKILL_CONDITION_AP = 0x00000080;
    public const uint SKILL_CONDITION_ADDDEF = 0x00000100;
    public const uint SKILL_CONDITION_APDEF = 0x00000200;
    public const uint SKILL_CONDITION_PIERCED = 0x00000400;
    public const uint SKILL_CONDITION_RESIST = 0x00000800;
    public const uint SKILL_CONDITION_CRIT = 0x00001000;
    public const uint SKILL_CONDITION_HIT = 0x00002000;
    public const uint SKILL_CONDITION_EVADE = 0x00004000;
    public const uint SKILL_CONDITION_BLOCK = 0x00008000;

    public const uint SKILL_CONDITION_HP_GROW = 0x00010000;
    public const uint SKILL_CONDITION_HP_REDU = 0x00020000;
    public const uint SKILL_CONDITION_AD_GROW = 0x00040000;
    public const uint SKILL_CONDITION_AD_REDU = 0x00080000;
    public const uint SKILL_CONDITION_AP_GROW = 0x00100000;
    public const uint SKILL_CONDITION_AP_REDU = 0x00200000;
    public const uint SKILL_CONDITION_DEF_GROW = 0x00400000;
    public const uint SKILL_CONDITION_DEF_REDU = 0x00800000;

    public const uint SKILL_CONDITION_ACCUMULATE = 0x01000000;

    public const uint SKILL_CONDITION_EX1 = 0x04000000;
    public const uint SKILL_CONDITION_EX2 = 0x08000000;
    public const uint SKILL_CONDITION_EX3 = 0x10000000;
    public const uint SKILL_CONDITION_EX4 = 0x20000000;
    public const uint SKILL_CONDITION_EX5 = 0x40000000;

    public const int ID_501 = 501;
    public const int ID_510 = 510;
    public const int ID_687 = 687;
    public const int ID_601013 = 601013;
    public const int ID_601014 = 601014;
    public const int ID_601015 = 601015;
    public const int ID_401061 = 401061;
    public const int ID_601077 = 601077;
    public const int ID_601020 = 601020;
    public const int ID_601093 = 601093;
    public const int ID_601040 = 601040;
    public const int ID_601035 = 601035;
    /// <summary>
    /// Some names share a value (ID_601035, _B and _C are all 601035; VALUE_11 and VALUE_11_B are
    /// both 11). C# rejects two identical constant case labels in one switch, so these names cannot
    /// be separate cases.
    /// </summary>
    public const int ID_601035_B = 601035;
    public const int ID_601035_C = 601035;
    public const int ID_601021 = 601021;
    public const int ID_601093_B = 601093;
    public const int ID_801011 = 801011;
    public const int ID_401001 = 401001;
    public const int CODE_NONE = 0;
    /// <summary>
    /// These codes are written in hex. CODE_11001 is 0x11001, which is 69633 in decimal, not 11001.
    /// </summary>
    public const int CODE_11001 = 0x00011001;
    public const int CODE_11002 = 0x00011002;
    public const int CODE_11003 = 0x00011003;
    public const int CODE_20001 = 0x00020001;
    public const int CODE_1200 = 0x00001200;
    public const int CODE_1201 = 0x00001201;
    public const int CODE_1202 = 0x00001202;
    public const int CODE_30001 = 0x00030001;
    public const int CODE_30002 = 0x00030002;
    public const int CODE_30004 = 0x00030004;
    public const int CODE_40000 = 0x00040000;
    public const int CODE_50000 = 0x00050000;
    public const float RATE_1 = 0.4f;
    public const float RATE_2 = 0.6f;
    public const float RATE_3 = 0.5f;

    /// <summary>
    /// Set by Awake. If several GameDefines components wake, the last one to run Awake is the one
    /// returned.
    /// </summary>
    private static GameDefines m_pInstance;
    public int m_pick_ball_guide_time=2;
    public int m_social_boss_player_count=3;
    public float m_backGroudMusicFadeRate=0.008f;
    public float m_backGroudMusicPlayDelayTime=0.05f;
    public float m_BossBGMusicDelayTime=0.5f;
    public float m_slash_show_speed=0.2f;
    public float m_slash_show_time=2.0f;
    public float m_slash_shake_time=2.0f;
    public AnimationCurve m_slash_shake_x;
    public AnimationCurve m_slash_shake_y;
    /// <summary>
    /// Returns null until Awake has run, so callers that run earlier in the same frame get nothing.
    /// </summary>
    public static GameDefines GetInstance(){
        return m_pInstance;
    }
    public int m_WinStackSize=10;
    public void Awake(){
        m_pInstance=this;
    }
    /// <summary>
    /// Unity does not serialize static fields, so these values cannot be edited in the inspector.
    /// They change only from code, and the change is seen everywhere at once.
    /// </summary>
    public static int m_iGameFPS=12;//游戏固定FPS
    public static int TOUCH_PIXEL_DIST=3;
    public static int m_iRealFPS=4;//当前FPS
    public static string COLOR_FIFTTH    = "[ffffff]";
    public static string COLOR_FOURTH    = "[fff800]";
    public static string COLOR_THIRD     = "[00fb36]";
    public static string COLOR_SECOND    = "[26285c]";
    public static string COLOR_FIRST     = "[d80347]";
    public static string COLOR_QUALITY   = "[00d223]";
    public static string COLOR_QUALITY_2 = "[95fb00]";
    public static string COLOR_Fight     = "[ffb900]";
    public static string ITEM_DETAIL_COLOR="[9f9f9f]";//物品说明颜色
    public static string ITEM_BUY_COLOR="[14a71c]";//物品购买颜色
    public static string ITEM_UNBUY_COLOR="[536a96]";//物品不能购买颜色
    public static int m_price_count=610;//商品显示个数
    public static int m_goods_per_btn=60;//一个分类按钮的商品列表的商品数
    public static float m_small_str_ui_time=0.1f;//弹出小型飘字的时间间
    public static float m_small_str_show_time=0.3f;//弹出小型飘字显示的时间间
    public static float m_small_str_total_time=0.3f;//弹出小型飘的时间
    public static float m_long_str_ui_time_1=4.0f;
    public static float m_long_str_ui_time_2=0f;
    public static float m_long_str_ui_time_3=0.8f;
    public static float m_long_str_ui_time_4=0f;
    public static float m_long_str_ui_time_5=8.0f;
    public static float m_long_str_ui_time_6=0f;
    public static float m_long_str_ui_time_7=0.8f;
    public static float m_long_str_ui_time_8=0f;
    public static float m_long_str_ui_time_9=0.8f;
    public static float m_long_str_ui_time_10=0f;
    public static float m_long_str_ui_time_11=0.8f;
    public static float m_long_str_ui_time_12=0f;
    public static float m_long_str_ui_time_13=0.8f;
    public static float m_long_str_ui_time_14=0.2f;
    public static float m_long_str_ui_time_15=4.0f;
    public static float m_long_str_ui_time_16=0.2f;
    /// <summary>
    /// Has three entries. Callers indexing past 2 get an IndexOutOfRangeException.
    /// </summary>
    public static float[] m_farm_time_buff = new float[]{0.08f, 0.3f, 0.65f};
    public static int m_omen_max_roll_time = 99;
    public static int m_pvp_deploy_time_out=25;//PVP出战认输时间
    public static float m_challenge_big_tip_time=3.5f;//挑战提示显示时间
    public static float m_y_tip_time=30.0f;//突破点挑战时，突破UI提示时间
    public static float m_y_success_power=0.3f;//突破点挑战时，突破攻击力的概率加成
    public static float m_y_reward=6.0f;//突破点挑战时，突破奖励的概率加成
    public static float m_y_reward_2=4.5f;
    public static float m_y_tip_time_max=2000.0f;//为了优化天启排行瞬移，突破点挑战时最大的突破值
    public static int m_arena_deploy_time_out=30;//出战认输时间
    public static int m_sweep_TIME=20;//扫荡的次数
    public static float m_sweep_NORMAL_COOLING=5.0f;
    public static float m_sweep_SWIFT_COOLING=10.0f;
    public static int m_add_xp_enemy_level_count=0;
    public static int m_add_gold_enemy_level_count=200;
    public static float m_fight_wait_summon=3f;//战斗预选时每接续招唤一次延迟的秒数
	/// <summary>
	/// Null until assigned elsewhere. Readers must check for null before indexing.
	/// </summary>
	public static bool[] m_novice_feature = null;
	public static float m_dungeom_egg_time = 15;//副本中每个精灵蛋第一次获得时间
    public static int m_FirstTouchNum = 0;//指引新手登陆显示首杀按钮的计数
	/// <summary>
	/// Each row is a float array whose element 0 is the threshold that GetStrongerDebuff1 compares
	/// against.
	/// </summary>
	public static List<float[]> m_StrongerDebuffList = new List<float[]>();
	/// <summary>
	/// GetStrongerDebuff2 reads indices 0 to 2, so this must hold at least three factors before
	/// that call.
	/// </summary>
	public static float[] m_MyDebuffFactorArray = null;
	/// <summary>
	/// Divisor for the level bucket in GetStrongerDebuff2. It must be nonzero.
	/// </summary>
	public static int m_PerEnemyLevelForMyStrong = 1;
	public static com.elvitix.mo.message.RegionBelongInfo m_PackageRegionBelongInfo = null;

	/// <summary>
	/// Scans from the last row down and returns the first row whose threshold is less than or equal
	/// to value. With rows in ascending threshold order, this is the largest threshold not above
	/// value. Example with thresholds 0, 100 and 500 and value 250: row 2 fails (250 &lt; 500), row
	/// 1 matches. A value below every threshold falls through to row 0. An empty list throws at
	/// index 0. The stored array itself is returned, so writing into it changes the list.
	/// </summary>
	public static float[] GetStrongerDebuff1(long value)
	{
		for (int i = m_StrongerDebuffList.Count - 1; i >= 0; i--)
		{
			if (value >= m_StrongerDebuffList[i][0])
			{
				return m_StrongerDebuffList[i];
			}
		}
		return m_StrongerDebuffList[0];
	}

	/// <summary>
	/// Buckets the level with a ceiling and multiplies each of three factors by the bucket. The 1f
	/// forces float division, so the ceiling sees the fraction. Example with per = 5 and level 12:
	/// 12/5 = 2.4, which rounds up to 3, so each result is 3 times its factor. Level 0 gives all
	/// zeros.
	/// </summary>
	public static float[] GetStrongerDebuff2(int level)
	{
		float[] result = new float[3];
		result[0] = Mathf.CeilToInt(level * 1f / m_PerEnemyLevelForMyStrong) * m_MyDebuffFactorArray[0];
		result[1] = Mathf.CeilToInt(level * 1f / m_PerEnemyLevelForMyStrong) * m_MyDebuffFactorArray[1];
		result[2] = Mathf.CeilToInt(level * 1f / m_PerEnemyLevelForMyStrong) * m_MyDebuffFactorArray[2];
		return result;
	}

	///获得跟数据库一致的Region数据
	[System.Reflection.ObfuscationAttribute(Exclude=true)]
	public class GameRegion {  
        public int id;
        public string name;
        public int stat;
        public GameRegion()
		{
        }
        /// <summary>
        /// Builds a JSON-shaped string with all three fields quoted as strings. For example, id 3,
        /// name "a" and stat 1 give {"id":"3","name":"a","stat":"1"}.
        /// </summary>
        public override string ToString()
        {
			string str="{";
			str+=string.Format("\"id\":\"{0}\",\"name\":\"{1}\",\"stat\":\"{2}\"",id,name,stat);
			str+="}";
			return str;
        }
    }
	/// <summary>
	/// There is no member with value 0, so default(GameResionStat) is an unnamed value.
	/// </summary>
	public enum GameResionStat
	{
		hot = 1,  //火爆
		fluent = 2, //畅通
		
	};
	//	操作key枚举文件
	public  class ConstKey
	{
		public const int key_esc =1;//Huitui
		public const int key_board =2;//Add Know
		public const int key_character =3;//SpireList
		public const int key_bag =4;//Knapsack
		public const int key_spell =5;//Skill
		public const int key_p_zhou =6;//Talisman
		public const int key_mount =7;//Steed
		public const int key_m_s_grow =10;//MeridiansSoulLv.
		public const int key_explore =11;//SearchSky
		public const int key_god_gion =12;//Gion
		public const int key_rank =13;//Rank
		public const int key_arena =14;//Analyze

		public const int key_collect =15;//CollectMaterialEquipment

		public const int key_transport =16;//Teleport
		public const int key_sleepimpede =17;//Imprint
		public const int key_trade =18;//Buying
		public const int key_guide =19;//Guide
		public const int key_dungeon =20;//Copy



		public const int key_system =26;//ShuJinHouse
		public const int key_illustrated =27;//HandBook
		public const int key_prison=28;//Prisoner
		public const int key_recharge=30;//Leading
		public const int key_option=62;//Option
		public const int key_screen=63;//PsychospySet
		public const int key_addrees=64;//Via
		public const int key_gift=226;//ShowBag
		public const int key_currency_msgbox=228;//TiShiPop
		public const int key_update=236;//StrengthenEquip
		public const int key_upgrade=254;//Advance
		public const int key_attribute=81;//FenPei
		public const int key_dying_activity=89;//DealReward
		public const int key_link_street=90;//ProtectReward
		public const int key_bottom_tab=93;//ApocalyseEntrance
		public const int key_bottom_activity=94;//BianNiu
		public const int key_apocalypse=95;//TianQiSituation
		public const int key_dungeons=98;//FuBenXiXi
		public const int key_expedition=99;//FightAndShow
		public const int key_true_help=137;//GuessWinner
		public const int key_worship=245;//ShouKeGuang
		public const int key_hatch_up=280;//PlaceShouChong
		public const int key_upgrad_top_words=246;//OffPriviliage
		public const int key_master=139;//Uprise
		public const int key_dungeon_activity=217;//FanCheActivity
		public const int key_mall=136;//Gift
        public const int key_prison_list = 251;
        public const int key_budget = 215;//BottomCostExp
        public const int key_worship2 = 282;//BestWorshipButton
        public const int key_arena_button_1 = 219;//ArenaButton
        public const int key_arena_button_2 = 297;//ArenaButton②
        public const int key_arena_button_3 = 313;//DuelNow
        public const int key_arena_button_4 = 326;//DuelActivity_1

        public const int key_welfare_activity = 322;//WelfareActivityBottom

        public const int key_welfare_button = 323;//WelfareButtonBottom
		public const int key_pk_touch_1 = 328;//ArenaUpMain_1号点阵 
		public const int key_pk_touch_2 = 329;//ArenaUpMain_2号点阵
		public const int key_pk_touch_3 = 330;//ArenaUpMain_3号点阵 
		public const int key_pk_touch_4 = 331;//ArenaUpMain_4号点阵
		public const int key_pk_touch_5 = 332;//ArenaUpMain_5号点阵      
        public const int key_bag_have = 338;//BuildingSmelterFreeFlag
        public const int key_intendHBToBag = 339;//IntendHB_ToBag
        public const int key_bag_give_up = 349;//BagGiveUp
        public const int key_world_boss = 373;//WorldBossActivity
	}
	public enum BodyType
	{
		none   = 0,//没有任何隐藏
		left   = 1,//左边的肩膀
		right  = 2,//右边的肩膀
		body   = 3,//腰部
	}
	//染色类型定义
	public enum CompositeType
	{
		none     = 0,
		hero      = 1,//英雄染色
		equip    = 2,//装备染色
		citta    = 3,//心法染色
	}

	//染色系统界面中 英雄身体部位常量定义
	public enum HideType
	{
		none   = 0,//没有任何隐藏
		gray   = 1,//全部染成灰色
		black  = 2,//全部染成黑色
		xman   = 3,//隐藏部分染成黑色其余染成灰色
	}
	//英雄种族类型定义
	public enum HeroRace
	{
		people   = 1,//人族
		monster  = 2,//妖族
		immortal = 3,//仙族
		zombie   = 4,//魔族
	}
	//战斗属性定义
	public enum HurtType
	{
		phy    = 1,//物理攻击形式
		fire   = 2,//火焰攻击形式
		light  = 3,//光辉属性
		nature = 4,//自然属性
		dark   = 5,//黑暗属性
		ice    = 6,//寒冰属性
	}
	/// <summary>
	/// No member has value 7, so casting 7 to this type gives an unnamed value.
	/// </summary>
	public enum ItemFunction
	{
		none         = 0,
		raise_coin   = 1,//金币
		raise_hero_exp = 2,//英雄经验
		raise_diamond  = 3,//钻石
		raise_energy   = 4,//体力
		item_package   = 5,//物品包裹
		pet_package    = 6,//宠物包裹
		hero_soul       = 8,//英雄元魂
        bloodstone = 9,//血石
	}
	public enum ItemType
	{
		none              = 0,				// 初始化
		equipment         = 1,				// 装备
		equip_fragment    = 2,				// 装备碎片
		hero_fragment     = 3,				// 英雄碎片
		stuff             = 4,				// 伙伴升星用的材料
		item              = 5,				// 物品道具
		gem               = 6,				// 宝物
		citta_fragment    = 7,				// 心法碎片
		coopbox           = 8,				// 并行宝箱
		itembasic         = 9,
		gift              = 10,
		essence           = 11,
	}
	//图片关键点类型
	public enum PrivotPoint
	{
		Root        = 0x00,//原点（画布中心）
		BodyCenter  = 0x01,//人物中心
		HitPoint    = 0x02,//人物命中点
		Head        = 0x03,//人物头顶
		LeftHand    = 0x04,//人物左手
		RightHand   = 0x05,//人物右手
	}
	public enum RedPointRemain
	{
		/// <summary>
		/// Each non-zero member is a distinct bit from 0x0100 upward, so members can be combined
		/// with |. The enum lacks [Flags], so ToString on a combination prints the number rather
		/// than the names.
		/// </summary>
		none              = 0x00,
		salesRemain       = 0x0100,
		disCanAccept      = 0x0200,
		disComplete       = 0x0400,
		SpriteDone        = 0x0800,
		BiogSkillRemain   = 0x1000,
	};
	/// <summary>
	/// The values are implicit: STRFILTER_CHAT is 0 and STRFILTER_NAME is 1.
	/// </summary>
	public enum STRFILTER_TYPE
	{
		STRFILTER_CHAT, //用于聊天
		STRFILTER_NAME //用于角色包含字符的检测
	}
}
