/*
 * Reads required x and y percentages and stores them as fractions, so an x of 40 gives 0.4. Equals
 * compares both exactly.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class HpReturn : IEquatable<HpReturn>
{
	public float x;
	public float y;

	public HpReturn(JObject jsonAttrList)
	{
		x = float.Parse(jsonAttrList["x"].ToString()) * 0.01f;
		y = float.Parse(jsonAttrList["y"].ToString()) * 0.01f;
	}
	public bool Equals(HpReturn other)
	{
		bool ret = (x == other.x && y == other.y);
		return ret;
	}
}
