/*
 * Holds every extra-effect value a battle actor carries: scalar tunings, lists of parsed effect
 * records and single optional records, all public and read and written by battle code. Most lists
 * also have an m-prefixed property that returns the same list instance, so changes made through
 * either name are shared. Effects_ separately maps an effect type to the equipment effect id whose
 * skill tip TriggerEffect shows.
 */
using insecure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

//扩展效果对象
public class ExtraEffect
{
	//治愈乐曲
	public float launcherHpPct;
	public float hpRecoverValue;
	//光辉乐曲
	public float hpRecoverEffect;
	public int dmgUpdateEffect;
	public int addDmgValue;
	//魔王女王黑金问答
	public float emdEffect;
	public float targetEmdExpire;
	//蓝调乐曲
	public int bluesEffect;
	public int bluesOdds;
	public float bluesCritETimeAdd;
	//暗黑圆舞曲
	public float drumDmgValue;
	//吟唱乐曲
	public int singerEffect;
	public int singerSkillAdd;
	public float singerODDsAdd;

	//海妖女王你听谁说
	public float ParseTimeScale;
	//海妖女王儿歌
	public int poemEffect;
	public int poemValue;
	//五线谱乱码
	public List<PlusMPToTarget> plus_MP_To_Target = new List<PlusMPToTarget>();
	/// <summary>
	/// Each alias property returns the field itself rather than a copy and has no setter, so the
	/// list instance behind both names stays the same.
	/// </summary>
	public List<PlusMPToTarget> mTargetAddList { get { return plus_MP_To_Target; } }
	//天朝乐曲
	public List<DrawMpReturn> v_DrawMP = new List<DrawMpReturn>();//抽取值
	public List<DrawMpReturn> mDMBuff { get { return v_DrawMP; } }
	//地狱犬吠
	public List<EnemyHurtBoost> v_EnemyHurtBoost = new List<EnemyHurtBoost>();
	public List<EnemyHurtBoost> mEHDBuff { get { return v_EnemyHurtBoost; } }
	//泡泡冲撞-giggle
	public List<PlusMPToTarget> vGiggleMPPlus = new List<PlusMPToTarget>();
	public List<PlusMPToTarget> mPlusMpTargetList { get { return vGiggleMPPlus; } }
	//奇幻探戈曲
	public List<EnemyPlusBuff> enemyKillAddBuff = new List<EnemyPlusBuff>();
	public List<EnemyPlusBuff> mEBuffAddList { get { return enemyKillAddBuff; } }
	//泡泡冲撞妈妈
	public List<AffectTarget> comsumMPToTargetBuff = new List<AffectTarget>();
	public List<AffectTarget> mDrawHurtInfo { get { return comsumMPToTargetBuff; } }
	//战斗开始后自身加乐曲buff
	public List<int> v_Auto_Add_Buff = new List<int>();
	public List<int> mBAOList { get { return v_Auto_Add_Buff; } }
	//动态音符
	public List<EnemyPlusBuff> v_CriticalAndAddBuff = new List<EnemyPlusBuff>();
	public List<EnemyPlusBuff> mEnemyBuffTimeList { get { return v_CriticalAndAddBuff; } }
	//大中牧之主
	public List<HpReturn> hpReturn = new List<HpReturn>();
	public List<HpReturn> mHPRDMGList { get { return hpReturn; } }
	//亡灵协奏曲
	public List<EnemyHurtBoost> ghostHurt = new List<EnemyHurtBoost>();
	public List<EnemyHurtBoost> mBLURList { get { return ghostHurt; } }
	//冰原魔神，霍格尔
	public List<int> SHGEType = new List<int>();
	public List<int> mBuffHint { get { return SHGEType; } }
	//盘古
	public List<PanguSkill> PanguType = new List<PanguSkill>();
	public List<PanguSkill> mPanguSkill { get { return PanguType; } }
	//神诺乐曲
	public float ShenNuitemScale = -1f;//默认-1
	//黑暗迷宫，检测自身血量
	public List<HpRecover> HpRecoverType = new List<HpRecover>();
	public List<HpRecover> mHprList { get { return HpRecoverType; } }
	//根据BUFF数量，
	public List<BuffCountEffect> v_BuffCountEffect = new List<BuffCountEffect>();
	public List<BuffCountEffect> mReleaseBuffByCount { get { return v_BuffCountEffect; } }
	//XYType
	public List<XYSkill> XYType = new List<XYSkill>();
	public List<XYSkill> mXySkill { get { return XYType; } }
	//自身无视buff ,仅1,2,3有效
	public List<int> IgnoreMyBuff = new List<int>();
	public List<int> mNotReducedSpeed { get { return IgnoreMyBuff; } }
	//玉衡掌控
	public List<int> YuHengControl = new List<int>();
	public List<int> mReleaseBuffByBuffs { get { return YuHengControl; } }
	//装备效果
	public Dictionary<int, int> Effects_ = new Dictionary<int, int> ();
	/// <summary>
	/// Starts null, like replaceSkillInfo, yuWenSkill, chengYaoJinskill and qinqiongSkill, until it
	/// is assigned directly or through its m-prefixed setter. Readers need to handle the null case.
	/// </summary>
	public BuffCountEffect buffCountEffect;
	public BuffCountEffect mCountFactor { get { return buffCountEffect; } set { buffCountEffect = value; } }
	//替换技能
	public ReplaceSkillInfo replaceSkillInfo;
	public ReplaceSkillInfo mReplaceSkill { get { return replaceSkillInfo; } set { replaceSkillInfo = value; } }
	/// <summary>
	/// A read-only third name for replaceSkillInfo; mReplaceSkill is the alias that can be set.
	/// </summary>
	public ReplaceSkillInfo skillState { get { return replaceSkillInfo; } }
	//领导光环
	public YuWenSkill yuWenSkill;
	public YuWenSkill mYuWenSkill { get { return yuWenSkill; } set { yuWenSkill = value; } }
	//澄谣浄
	public ChengYaoJinSkill chengYaoJinskill;
	public ChengYaoJinSkill mChengyaojinSkill { get { return chengYaoJinskill; } set { chengYaoJinskill = value; } }
	public float v_EatHpAddMPScale;//按mp比例吸取设定好的，所以是mp抽取比例
	public float suckMP;
	//钦穹之禁
	public QinQiongSkill qinqiongSkill;
	public QinQiongSkill mQqSkill { get { return qinqiongSkill; } set { qinqiongSkill = value; } }
	//屏蔽技能和反弹技能的时间
	public float maskTimeScale;
	public int iMaskSeconds;

	// 技能表 mOwnerEffect 各项 (SkillInfo.AddExtraEffect 累加)
	public float mReduceHurt;
	public float mAddHurt;
	public float mCritAdd;
	public int mSameAsLastCount;
	public int mLastTimeOkOrFastCount;
	public float mReturnMpCount;
	public float mReturnMpSelfValue;
	public int mAutoControllMp;
	public int mAutoReturnMpCount;
	public float mMpTotalOff;
	public float mMpFirstReduce;
	public int mMpOnReduceReturn;
	public int mAutoControllHp;
	public float mSlowTime;
	public float mDrawLucky;
	public int mRjtcCount;
	public int mRcsCount;
	public float mXYMPPLUS;
	public float mTimeSlower;
	public float mExtraHurtPercent;
	public float mTurnStateFactor;
	public int mBaseOnLastHurt;
	public float mUsuallyHurtFactor;

	// 战斗中 (ActorDummy) 读取的其余效果值
	public float mTargetMpChange;             //命中后改变目标灵蕴
	public float mMpCostAdjust;             //技能灵蕴消耗调整
	public float mTargetCostMpDrain;             //按目标技能消耗削减目标灵蕴
	public float mClearTargetDebuffs;             //清除目标减益
	public float mHealByMp;            //按灵蕴治疗目标
	public float mHurtPerMp;            //每点灵蕴增加伤害
	public float mFirstHitExtraHurt;            //首段附加伤害
	public float mIgnoreHurtReduce;            //大于0时无视减伤
	public float mTargetMpReduce;            //削减目标灵蕴
	public float mSelfMpRecover;            //自身回复灵蕴
	public float mBreakTarget;
	public float mLifeSteal;            //吸血
	public float mMasterHealFactor;            //召唤者回血比例
	public float mClearTargetBuffs;
	public float mPetExtraHurt;            //对宠物额外伤害
	public float mClearPets;            //清除场上宠物
	public float mCheckMaskBuff;            //检查屏蔽buff
	public float mAddEnemyPileHeal;
	public int mSummonUpgradeCount;              //召唤物升级次数
	public int mNoDodge;                //非0时不可闪避
	/// <summary>
	/// Lists of buff ids that start empty and are filled by battle code.
	/// </summary>
	public List<int> mCritTargetBuffs = new List<int>();    //暴击时给目标加的buff
	public List<int> mHitBuffs = new List<int>();      //命中后加的buff
	public List<int> mFriendTargetBuffs = new List<int>();      //对友方目标加的buff
	public List<int> mResetBuffTimeEffects = new List<int>();      //重置目标buff时间
	public float maskTimeLeft;

	public ExtraEffect()
	{
	}


	/// <summary>
	/// Keeps one id per effect type, so a later call for the same type replaces the earlier id:
	/// (5,101) then (5,202) leaves 5 mapped to 202.
	/// </summary>
	public void AddEquipEffect(int type, int id)
	{
		// Removing first keeps Add from throwing on an existing key.
		if (Effects_.ContainsKey(type))
		{
			Effects_.Remove(type);
		}
		Effects_.Add(type, id);
	}


	/// <summary>
	/// Shows the battle window skill tip for the id stored under type. Nothing happens if the type
	/// was never added, the id is 0, or no BattleWindow is found.
	/// </summary>
	public void TriggerEffect(ActorDummy owner, int type)
	{
		if (Effects_.ContainsKey(type))
		{
			int wndID = Effects_[type];
			BattleWindow wnd = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
			if (null != wnd && wndID != 0)
			{
				wnd.showSkillTip(owner, 0, wndID);
			}
		}
	}
}
