using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Chat input: on submit the typed text becomes a message of "§" elements, each registered
/// expression written as #id# becoming an expression element. onSubmit returns false to keep the text.
/// </summary>
public class WUIInput : MonoBehaviour
{
	public delegate bool SubmitDelegate(string _str);

	static HashSet<int> sExpressions = new HashSet<int>();
	/// <summary>Pieces of equipment written into the input ("[name]"), by their uid, sent as links.</summary>
	Dictionary<string, string> mEquips = new Dictionary<string, string>();

	public UIInput input;
	public SubmitDelegate onSubmit;
	/// <summary>Sends with the loudspeaker: a world message then costs 100 energy instead of 20.</summary>
	public bool ࢉ;

	public static void regExpression(int _id)
	{
		sExpressions.Add(_id);
	}

	void Start()
	{
		EventDelegate.Add(input.onSubmit, OnLSubmit);
	}

	public void addExpression(int _id)
	{
		input.value += "#" + _id + "#";
	}

	/// <summary>Writes a piece of equipment into the input, sent as its link element (§1UID:[name]).</summary>
	public void addEquip(string _uid, string _name)
	{
		mEquips["[" + _name + "]"] = _uid;
		input.value += "[" + _name + "]";
	}

	public void OnLSubmit()
	{
		string _text = input.value;
		if (string.IsNullOrEmpty(_text))
			return;
		string _msg = toMessage(_text);
		foreach (KeyValuePair<string, string> _equip in mEquips)
			_msg = _msg.Replace(_equip.Key, "§" + (int)ChatData.ElementType.Equip + _equip.Value + ":" + _equip.Key + "§" + (int)ChatData.ElementType.Text);
		// a text element left empty by a link
		_msg = _msg.Replace("§" + (int)ChatData.ElementType.Text + "§", "§");
		if (_msg.EndsWith("§" + (int)ChatData.ElementType.Text))
			_msg = _msg.Substring(0, _msg.Length - 2);
		if (onSubmit == null || onSubmit(_msg))
		{
			input.value = string.Empty;
			mEquips.Clear();
		}
	}

	static string toMessage(string _text)
	{
		StringBuilder _msg = new StringBuilder();
		string[] _parts = _text.Split('#');
		StringBuilder _plain = new StringBuilder(_parts[0]);
		for (int _i = 1; _i < _parts.Length; _i++)
		{
			int _id;
			if (_i + 1 < _parts.Length && int.TryParse(_parts[_i], out _id) && sExpressions.Contains(_id))
			{
				appendText(_msg, _plain);
				_msg.Append("§").Append((int)ChatData.ElementType.Expression).Append(_id);
				_plain.Append(_parts[++_i]);
			}
			else
				_plain.Append('#').Append(_parts[_i]);
		}
		appendText(_msg, _plain);
		return _msg.ToString();
	}

	static void appendText(StringBuilder _msg, StringBuilder _plain)
	{
		if (_plain.Length == 0)
			return;
		_msg.Append("§").Append((int)ChatData.ElementType.Text).Append(_plain);
		_plain.Length = 0;
	}
}
