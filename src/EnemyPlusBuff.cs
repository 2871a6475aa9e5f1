/*
 * Parses a buff record with required buff and value keys and optional buff_id, para and effect
 * keys that default to 0. Equals compares all five.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class EnemyPlusBuff : IEquatable<EnemyPlusBuff>
{
	public int buff;
	public int buff_id;
	public int value;
	public int para;
	public int effect;

	public EnemyPlusBuff(JObject jsonAttrList)
	{
		buff = int.Parse(jsonAttrList["buff"].ToString());
		// Unlike EnemyHurtBoost, value stays the raw integer from the data with no percent
		// scaling.
		value = int.Parse(jsonAttrList["value"].ToString());

		if (jsonAttrList.Property("buff_id") != null)
		{
			buff_id = int.Parse(jsonAttrList["buff_id"].ToString());
		}
		else
		{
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
	public bool Equals(EnemyPlusBuff other)
	{
		bool ret = (buff == other.buff && buff_id == other.buff_id
			&& value == other.value &&
			para == other.para && effect == other.effect);
		return ret;
	}
}
