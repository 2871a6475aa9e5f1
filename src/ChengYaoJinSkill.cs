/*
 * Parses one skill record from JSON. The keys icon, odds, boost, level and buff are all required,
 * and a missing key fails when its null token is converted.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class ChengYaoJinSkill: IEquatable<ChengYaoJinSkill>
{
	public int icon;//动作
	public int odds;//发动概率
	public float boost;//伤害提示
	public int level;//属性低于对方的级别
	public int buff;//添加buff
	public int para;
	public int stackCount;//已叠加的层数
	/// <summary>
	/// mEffectTimes is another name for stackCount, the stack count kept at runtime. Like para, it
	/// is left out of Equals.
	/// </summary>
	public int mEffectTimes { get { return stackCount; } set { stackCount = value; } }

	public ChengYaoJinSkill(JObject jsonAttrList)
	{
		icon = int.Parse(jsonAttrList["icon"].ToString());
		odds = int.Parse(jsonAttrList["odds"].ToString());
		boost = (float)jsonAttrList["boost"];
		level = int.Parse(jsonAttrList["level"].ToString());
		buff = int.Parse(jsonAttrList["buff"].ToString());
	}

	public bool Equals(ChengYaoJinSkill other)
	{
		bool ret = (icon == other.icon && odds == other.odds
			&& boost == other.boost && level == other.level && buff == other.buff);
		return ret;
	}
}
