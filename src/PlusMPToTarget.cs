/*
 * Parses an mp-plus record with target, hero_plus and pet_plus keys and an optional filter key.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class PlusMPToTarget : IEquatable<PlusMPToTarget>
{
	public int target;
	public int filter;
	public float hero_plus;
	public float pet_plus;
	public PlusMPToTarget(JObject jsonAttrList)
	{
		// TryParse leaves 0 for a value that is not a number, so bad data reads as 0 instead of
		// throwing. The key itself must still exist.
		int.TryParse(jsonAttrList["target"].ToString(), out target);
		if (jsonAttrList.Property("filter") != null)
		{
			int.TryParse(jsonAttrList["filter"].ToString(), out filter);
		}
		else
		{
			filter = 0;
		}
		float.TryParse(jsonAttrList["hero_plus"].ToString(), out hero_plus);
		float.TryParse(jsonAttrList["pet_plus"].ToString(), out pet_plus);
	}
	public bool Equals(PlusMPToTarget other)
	{
		bool ret = (target == other.target && filter ==other.filter
			&& hero_plus == other.hero_plus && pet_plus == other.pet_plus);
		return ret;
	}
}
