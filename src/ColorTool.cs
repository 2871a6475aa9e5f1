using UnityEngine;

/// <summary>
/// Colours written as web hex text: "RRGGBB" or "RRGGBBAA", with or without a leading '#'.
/// Text that is not such a colour gives white.
/// </summary>
public static class ColorTool
{
	public static Color ParseNetColor(string hex)
	{
		if (string.IsNullOrEmpty(hex))
			return Color.white;
		string s = hex.Trim().TrimStart('#');
		if (s.Length != 6 && s.Length != 8)
			return Color.white;
		uint value;
		if (!uint.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out value))
			return Color.white;
		if (s.Length == 6)
			value = (value << 8) | 0xffu;
		return new Color(((value >> 24) & 0xff) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
	}
}
