/*
 * Parses a replace-skill record. anim and skill are required, while odds defaults to 100 and buff
 * to 0 when absent.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class ReplaceSkillInfo : IEquatable<ReplaceSkillInfo>
{
	public int buff;
	public int odds;
	public int anim;//动作
	public int skill;//替换技能
	/// <summary>
	/// hurtStateID is another name for skill.
	/// </summary>
	public int hurtStateID { get { return skill; } }

	public ReplaceSkillInfo(JObject jsonAttrList)
	{
		odds = 100;
		if (jsonAttrList.Property("buff") != null)
		{
			buff = int.Parse(jsonAttrList["buff"].ToString());
		}
		if (jsonAttrList.Property("odds") != null)
		{
			odds = int.Parse(jsonAttrList["odds"].ToString());
		}
		anim = int.Parse(jsonAttrList["anim"].ToString());
		skill = int.Parse(jsonAttrList["skill"].ToString());
	}

	public bool Equals(ReplaceSkillInfo other)
	{
		bool ret = (buff == other.buff &&
			odds == other.odds && anim == other.anim && skill == other.skill);
		return ret;
	}
}
