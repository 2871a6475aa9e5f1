/*
 * Parses required buff, rmb, mp and hurt keys, keeping rmb as the raw string text.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using System.Collections.Generic;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class YuWenSkill : IEquatable<YuWenSkill>
{
	public int buff;//增加buff
	public string rmb;//对象单位
	public float mp;//增加mp
	public float hurt;//对下次伤害产生的影响
	/// <summary>
	/// addHurt and mCurrentTarget are runtime state that start null and are ignored by Equals.
	/// </summary>
	public Dictionary<ActorDummy, float> addHurt;
	public ActorDummy mCurrentTarget;//本次技能作用的对象
	public YuWenSkill(JObject jsonAttrList)
	{
		buff = int.Parse(jsonAttrList["buff"].ToString());
		rmb = jsonAttrList["rmb"].ToString();
		mp = float.Parse(jsonAttrList["mp"].ToString());
		hurt = float.Parse(jsonAttrList["hurt"].ToString());
	}
	public bool Equals(YuWenSkill other)
	{
		bool ret = (buff == other.buff&&
			rmb.Equals(other.rmb)
			&& mp == other.mp && hurt == other.hurt);
		return ret; 
	}
}
