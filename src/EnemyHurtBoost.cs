/*
 * Parses a hurt boost record. buff and value are required, while buff_id, para and effect default
 * to 0 when absent, and Equals compares all five.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;


public class EnemyHurtBoost:IEquatable<EnemyHurtBoost>
{
	public int buff;
	public int buff_id;
	public float boost;
	public int para;
	public int effect;
	public EnemyHurtBoost(JObject jsonAttrList)
	{
		buff = int.Parse(jsonAttrList["buff"].ToString());

		// value is a percent turned into a multiplier: 25 gives 1.25, -10 gives 0.9 and 0 gives 1.
		boost = 1 + float.Parse(jsonAttrList["value"].ToString()) * 0.01f;
		if (jsonAttrList.Property("buff_id") != null)
		{
			buff_id = int.Parse(jsonAttrList["buff_id"].ToString());
		}
		else {
			buff_id = 0;
		}
		
		if (jsonAttrList.Property("para") != null)
		{
			para = int.Parse(jsonAttrList["para"].ToString());
		}
		else
		{
			para = 0;
		}
		if (jsonAttrList.Property("effect") != null)
		{
			effect = int.Parse(jsonAttrList["effect"].ToString());
		}
		else
		{
			effect = 0;
		}
	}
	public bool Equals(EnemyHurtBoost other)
	{
		bool ret = (buff == other.buff && buff_id == other.buff_id 
			&& boost == other.boost &&
			para == other.para && effect == other.effect);
		return ret;
	}
}
