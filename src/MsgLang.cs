using System.Collections.Generic;

/// <summary>
/// Text of messages: the arguments a message is shown with, and the text with its `name` parts
/// filled from them (see Strings.GetComplateString).
/// </summary>
public static class MsgLang
{
	/// <summary>
	/// The arguments as named values: "name=value" gives name, any other argument its position.
	/// </summary>
	public static Dictionary<string, object> Params(params string[] msg)
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		if (msg == null)
			return values;
		for (int i = 0; i < msg.Length; i++)
		{
			// one argument may hold several pairs, a space before each name: "itemName=Coins itemNum=300"
			foreach (string arg in System.Text.RegularExpressions.Regex.Split(msg[i] ?? string.Empty, " (?=\\w+=)"))
			{
				int eq = arg.IndexOf('=');
				if (eq > 0)
					values[arg.Substring(0, eq)] = arg.Substring(eq + 1);
				else
					values[i.ToString()] = arg;
			}
		}
		return values;
	}

	/// <summary>
	/// The text with its parts filled from the given arguments and the shared parameters; an empty
	/// text for none.
	/// </summary>
	public static string Translate(string text, params string[] msg)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;
		UIParamsPool pool = UIParamsPool.Instance;
		Dictionary<string, object> outer = pool.context;
		if (msg != null && msg.Length > 0)
			pool.context = Params(msg);
		string result = Strings.GetComplateString(text, '`', '`', pool);
		pool.context = outer;
		return result;
	}
}
