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
	/// <summary>
	/// Equals in the data classes compares floats exactly, so only values parsed from the same text
	/// are sure to match.
	/// </summary>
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
	//天朝乐曲
	public List<DrawMpReturn> v_DrawMP = new List<DrawMpReturn>();//抽取值
	//地狱犬吠
	public List<EnemyHurtBoost> v_EnemyHurtBoost = new List<EnemyHurtBoost>();
	//泡泡冲撞-giggle
	public List<PlusMPToTarget> vGiggleMPPlus = new List<PlusMPToTarget>();
	//奇幻探戈曲
	public List<EnemyPlusBuff> enemyKillAddBuff = new List<EnemyPlusBuff>();
	//泡泡冲撞妈妈
	public List<AffectTarget> comsumMPToTargetBuff = new List<AffectTarget>();
	//战斗开始后自身加乐曲buff
	public List<int> v_Auto_Add_Buff = new List<int>();
	//动态音符
	public List<EnemyPlusBuff> v_CriticalAndAddBuff = new List<EnemyPlusBuff>();
	//大中牧之主
	public List<HpReturn> hpReturn = new List<HpReturn>();
	//亡灵协奏曲
	public List<EnemyHurtBoost> ghostHurt = new List<EnemyHurtBoost>();
	//冰原魔神，霍格尔
	public List<int> SHGEType = new List<int>();
	//盘古
	public List<PanguSkill> PanguType = new List<PanguSkill>();
	//神诺乐曲
	public float ShenNuitemScale = -1f;//默认-1
	//黑暗迷宫，检测自身血量
	public List<HpRecover> HpRecoverType = new List<HpRecover>();
	//根据BUFF数量，
	public List<BuffCountEffect> v_BuffCountEffect = new List<BuffCountEffect>();
	//XYType
	public List<XYSkill> XYType = new List<XYSkill>();
	//自身无视buff ,仅1,2,3有效
	public List<int> IgnoreMyBuff = new List<int>();
	//玉衡掌控
	public List<int> YuHengControl = new List<int>();
	//装备效果
	public Dictionary<int, int> Effects_ = new Dictionary<int, int> ();
	/// <summary>
	/// Effects_ maps an effect type to the id shown in its skill tip.
	/// </summary>
	public BuffCountEffect buffCountEffect;
	//替换技能
	public ReplaceSkillInfo replaceSkillInfo;
	//领导光环
	public YuWenSkill yuWenSkill;
	//澄谣浄
	public ChengYaoJinSkill chengYaoJinskill;
	public float v_EatHpAddMPScale;//按mp比例吸取设定好的，所以是mp抽取比例
	public float suckMP;
	//钦穹之禁
	public QinQiongSkill qinqiongSkill;
	//屏蔽技能和反弹技能的时间
	public float maskTimeScale;
	public int iMaskSeconds;
	public float maskTimeLeft;

	public ExtraEffect()
	{
	}


	/// <summary>
	/// One id is kept per type, and a later call replaces the earlier one.
	/// </summary>
	public void AddEquipEffect(int type, int id)
	{
		if (Effects_.ContainsKey(type))
		{
			Effects_.Remove(type);
		}
		Effects_.Add(type, id);
	}


	/// <summary>
	/// A tip is shown only when the type is registered and its id is not zero.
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
