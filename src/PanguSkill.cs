/*
 * Reads required hp and mp numbers without scaling, unlike the percent-based records, and Equals
 * compares both.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;


public class PanguSkill : IEquatable<PanguSkill>
{
	public float hp;
	public float mp;
	public PanguSkill(JObject jsonAttrList)
	{
		hp = float.Parse(jsonAttrList["hp"].ToString());
		mp = float.Parse(jsonAttrList["mp"].ToString());
	}
	public bool Equals(PanguSkill other)
	{
		bool ret = (hp == other.hp && mp == other.mp);
		return ret;
	}
}
