/*
 * Parses required effect, value and effect2 keys from JSON. healAmount is filled per hit at
 * runtime, and Equals compares only the three parsed fields.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;
using com.nucleus;

public class QinQiongSkill : IEquatable<QinQiongSkill>
{
	public int effect;
	public float value;
	public int effect2;
	public float effect2_value;
	public float healAmount;//本次命中算出的治疗量
	public QinQiongSkill(JObject jsonAttrList)
	{
		effect = int.Parse(jsonAttrList["effect"].ToString());
		value = float.Parse(jsonAttrList["value"].ToString());
		effect2 = int.Parse(jsonAttrList["effect2"].ToString());
	}
	public bool Equals(QinQiongSkill other)
	{
		bool ret = (effect == other.effect && value == other.value && effect2 == other.effect2);
		return ret;
	}
}
