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

	public void OnLSubmit()
	{
		string _text = input.value;
		if (string.IsNullOrEmpty(_text))
			return;
		if (onSubmit == null || onSubmit(toMessage(_text)))
			input.value = string.Empty;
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
