/*
 * Reads odds, mp and buff settings from JSON. Each key is optional and falls back to 0 when
 * absent, and Equals compares all three values.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class AffectTarget : IEquatable<AffectTarget>
{
	public int odds;//概率
	public float mp;//mp
	public int buff;//buff

	public AffectTarget(JObject jsonAttrList)
	{
		// Property only checks that the key exists, so a value that is present but not a number
		// still throws from Parse.
		if (jsonAttrList.Property("odds") != null)
		{
			odds = int.Parse(jsonAttrList["odds"].ToString());
		}
		else
		{
			odds = 0;
		}

		if (jsonAttrList.Property("mp") != null)
		{
			mp = float.Parse(jsonAttrList["mp"].ToString());
		}
		else
		{
			mp = 0;
		}

		if (jsonAttrList.Property("buff") != null)
		{
			buff = int.Parse(jsonAttrList["buff"].ToString());
		}
		else
		{
			buff = 0;
		}
	}
	public bool Equals(AffectTarget other)
	{
		bool ret = (odds == other.odds && mp == other.mp && buff == other.buff);
		return ret;
	}
}
