/*
 * Reads required x and y numbers from JSON without scaling, and Equals compares both exactly.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class XYSkill: IEquatable<XYSkill>
{
	public float x;
	public float y;

	public XYSkill(JObject jsonAttrList)
	{
		x = float.Parse(jsonAttrList["x"].ToString());
		y = float.Parse(jsonAttrList["y"].ToString());
	}
	public bool Equals(XYSkill other)
	{
		bool ret = (x == other.x && y == other.y);
		return ret;
	}

}
