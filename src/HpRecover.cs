/*
 * Parses required value and effect keys. value is given in percent and stored as a fraction, so 15
 * becomes 0.15.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;
using com.nucleus;

public class HpRecover : IEquatable<HpRecover>
{
	public float value;
	public int effect;
	public HpRecover(JObject jsonAttrList)
	{
		value = (float.Parse(jsonAttrList["value"].ToString()) * 0.01f);
		effect = int.Parse(jsonAttrList["effect"].ToString());
	}
	public bool Equals(HpRecover other)
	{
		bool ret = (value == other.value && effect == other.effect);
		return ret;
	}
}
