using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

/// <summary>
/// All three keys are required. factor_add starts at 1, is never read from JSON, and is left out of
/// Equals.
/// </summary>
public partial class BuffCountEffect : IEquatable<BuffCountEffect>
{
	public int type;
	public int id;
	public float factor;
	public float factor_add;
	// The same values under the names the hit code reads: the buff id, its type and the factor.
	/// <summary>Buffs (ids, comma-separated) removed from a target once counted: the counted buff.</summary>
	public string mRemoveBuffs { get { return id.ToString(); } }
	public int mBuffType { get { return type; } }
	public int mKeyWord { get { return id; } }
	public float mFactor { get { return factor; } }
	public float mValue { get { return factor_add; } set { factor_add = value; } }


	public BuffCountEffect(JObject jsonAttrList)
	{
		factor_add = 1;
		type = int.Parse(jsonAttrList["buff_type"].ToString());
		id = int.Parse(jsonAttrList["buff_id"].ToString());
		factor = float.Parse(jsonAttrList["factor"].ToString());
	}
	public bool Equals(BuffCountEffect other)
	{
		bool ret = (type == other.type && id == other.id && factor == other.factor);
		return ret;
	}
}
