/*
 * Reads an mp draw value and a return value given in percent and stores them as fractions, so 30
 * becomes 0.3.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using insecure;
using ElviTix;
using Newtonsoft.Json.Linq;

public class DrawMpReturn : IEquatable<DrawMpReturn>
{
	public float value;//mp抽取的值
	public float returnn;//返还的mp值

	public DrawMpReturn(JObject jsonAttrList)
	{
		// TryParse leaves 0 when the text is not a number, but the key itself must exist.
		float.TryParse(jsonAttrList["value"].ToString(), out value);
		value = value * 0.01f;
		float.TryParse(jsonAttrList["return"].ToString(), out returnn);
		returnn = returnn * 0.01f;
	}
	public bool Equals(DrawMpReturn other)
	{
		bool ret = (value == other.value && returnn == other.returnn);
		return ret;
	}
}
