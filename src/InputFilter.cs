/*
 * Restricts what can be typed into the UIInput or MobileInput on the same object, both per
 * character while typing and on the whole text at submit. OnInit, run once from Awake, hooks
 * OnTextValidate and OnSubmit into the UIInput and registers this component as the MobileInput's
 * passer, so both inputs share one rule set. OnTextValidate returns the accepted, possibly
 * case-changed, character or (char)0 to reject it. OnSubmit and PassTarget clamp numbers to their
 * min/max range and, for text modes, strip characters outside charactorSet and cut to
 * charactorLimit.
 */
using UnityEngine;

/// <summary>
/// Simple script showing how to limit the input in of a UIInput component to only allow certain characters.
/// </summary>

public class InputFilter : MonoBehaviour, IPass<string>
{
	/// <summary>
	/// What kind of validation to use with the input field's data.
	/// </summary>

	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username, 
		Name,
	}

	/// <summary>
	/// Guards OnInit so the hooks are wired only once.
	/// </summary>
	bool started = false;
	UIInput _input;
	MobileInput _mi;
	string _inputValue;
	
	void OnInit ()
	{
		if (started) return;

		_input = GetComponent<UIInput>();

		if( _input ) {
			_input.preSubmit = OnSubmit;
			_input.onValidate = OnTextValidate;
		}

		_mi = GetComponent<MobileInput> ();
		if (_mi) {
			_mi.passer = this;
		}
		started = true;
	}

	void Awake() { OnInit(); }

	/// <summary>
	/// Holds the UIInput focus from the previous frame; Update submits on the frame focus goes from
	/// true to false, so leaving the field applies the same clamping as submitting.
	/// </summary>
	bool submited = false;
	void Update ()
	{
		if (_input) {
			bool submit = _input.isFocus;
			if (!submit && submited) {
				OnSubmit(gameObject);
			}
			submited = submit;
		}
	}
	
	void OnDestroy ()
	{
		if( _input ) {
			_input.preSubmit = null;
			_input = null;
		}
	}
	
	/// <summary>
	/// Called per typed character with the current text and the insert position; every branch that
	/// does not return a character falls through to (char)0, the rejection value PassTarget also
	/// tests for.
	/// </summary>
	char OnTextValidate (string text, int charIndex, char val)
	{
		if (!enabled)
			return val;

		if (validation == Validation.None)
		{
			if (string.IsNullOrEmpty(charactorSet) || charactorSet.IndexOf(val) >= 0) return val;
		}
		else if (validation == Validation.Integer)
		{
			// Integer number validation
			if (val >= '0' && val <= '9') return val;
			// A minus sign is allowed only as the first character, only when the range admits
			// negatives, and only once; e.g. with minInteger 0, typing '-' is rejected.
			if (val == '-' && charIndex == 0 && minInteger < 0 && !text.Contains("-")) return val;
		}
		else if (validation == Validation.Float)
		{
			// Floating-point number validation
			if (val >= '0' && val <= '9') return val;
			if (val == '-' && charIndex == 0 && minFloat < 0f && !text.Contains("-")) return val;
			// Only one decimal point is allowed anywhere in the text.
			if (val == '.' && !text.Contains(".")) return val;
		}
		else if (validation == Validation.Alphanumeric)
		{
			// A non-empty charactorSet narrows this mode further: a character must be in it and
			// also pass the mode's own test.
			if (!string.IsNullOrEmpty(charactorSet) && charactorSet.IndexOf(val) < 0) return (char)0;
			// Alphanumeric input validation
			if (val >= 'A' && val <= 'Z') return val;
			if (val >= 'a' && val <= 'z') return val;
			if (val >= '0' && val <= '9') return val;
		}
		else if (validation == Validation.Username)
		{
			if (!string.IsNullOrEmpty(charactorSet) && charactorSet.IndexOf(val) < 0) return (char)0;
			// Alphanumeric input validation
			if (val >= 'A' && val <= 'Z') return(char)(val - 'A' + 'a');
			if (val >= 'a' && val <= 'z') return val;
			if (val >= '0' && val <= '9') return val;
		}
		else if (validation == Validation.Name)
		{
			if (!string.IsNullOrEmpty(charactorSet) && charactorSet.IndexOf(val) < 0) return (char)0;
			// formerval is the character at charIndex clamped into the text; when appending
			// (charIndex equals the length) that is the last character. Empty text counts as a
			// leading space, so the first letter typed, e.g. 'j', becomes 'J'.
			char formerval = text.Length > 0 ? text[UnityEngine.Mathf.Clamp(charIndex, 0, text.Length - 1)] : ' '; 
			char latterval = text.Length > 0 ? text[UnityEngine.Mathf.Clamp(charIndex + 1, 0, text.Length - 1)] : '\n';
			if (val >= 'a' && val <= 'z')
			{ // lowercase
				if (formerval == ' ') return (char)(val - 'a' + 'A'); // uppercase
				return val;
			}
			else if (val >= 'A' && val <= 'Z')
			{ // uppercase
				if (formerval == ' ' || formerval == '\'') return val;
				return (char)(val - 'A' + 'a');
			}
			else if (val == '\'')
			{ // '
				// An apostrophe needs a neighbour that is neither a space nor an apostrophe on
				// both sides and may appear only once in the text.
				if (formerval != ' ' && formerval != '\'' && latterval != '\'' && !text.Contains("'")) return val;
			}
			else if (val == ' ')
			{ // space
				// A space may not sit next to another space or an apostrophe, so doubled spaces
				// are refused.
				if (formerval != ' ' && formerval != '\'' && latterval != ' ' && latterval != '\'') return val;
			}
		}
		return (char)0;
	}
	
	void OnSubmit (GameObject go)
	{
		_inputValue = _input.value;
		string text = _inputValue;
		
		if (string.IsNullOrEmpty(text))
			return;
		
		if (validation == Validation.Integer)
		{
			int intVal;

			// Unparsable input becomes "0" even when 0 lies outside the range; parsed values are
			// clamped, e.g. "150" with maxInteger 100 becomes "100".
			if ( !int.TryParse( text, out intVal )) {
				text = "0";
			} else if( intVal < minInteger ) {
				text = minInteger.ToString();
			} else if( intVal > maxInteger ) {
				text = maxInteger.ToString();
			}
		}
		else if (validation == Validation.Float)
		{
			float floatVal;
			
			if ( !float.TryParse( text, out floatVal )) {
				text = "0";
			} else if( floatVal < minFloat ) { 
				text = minFloat.ToString();
			} else if( floatVal > maxFloat ) {
				text = maxFloat.ToString();
			}
		}
		else 
		{
			if (!string.IsNullOrEmpty(charactorSet))
			{
				// Scans backwards so that removing a character does not shift the indices still to
				// be visited.
				for (int i = text.Length - 1; i >= 0; --i )
				{
					char c = text[i];
					if (charactorSet.IndexOf(c) < 0)
						text = text.Remove(i, 1);
				}
			}
			if (charactorLimit > 0 && text.Length > charactorLimit)
			{
				text = text.Substring(0, charactorLimit);
			}
		}

		if( text != _inputValue )
			_input.value = text;
	}

	/// <summary>
	/// MobileInput calls this from its ValidateText. While the device keyboard is closed, each
	/// character is replayed through OnTextValidate against the text accepted so far, stopping at
	/// charactorLimit; while it is open, only the numeric clamp below applies.
	/// </summary>
	public string PassTarget(string text)
	{
		if (!enabled) {
		    return text;
		} else if (!string.IsNullOrEmpty(text) && _mi && !_mi.isKeyboradActive) {
			string val = string.Empty;
			for (int i=0; i<text.Length; ++i) {
				if (charactorLimit > 0 && val.Length == charactorLimit) break;
				var j = OnTextValidate(val, i, text[i]);
				if (j > (char)0) val += j;
			}
			text = val;
		} 
		switch(validation) {
		case Validation.Float: 
			float f;
			// A failed parse leaves f at 0, which is then clamped, e.g. "abc" with minFloat 1
			// returns "1".
			float.TryParse (text, out f);
			return Mathf.Clamp (f, minFloat, maxFloat).ToString ();
		case Validation.Integer:
			int i;
			int.TryParse (text, out i);
			return Mathf.Clamp (i, minInteger, maxInteger).ToString ();
		}
		return text;
	}
	/// <summary>
	/// The kind of validation to actively use with the input field.
	/// </summary>
	public Validation validation = Validation.None;
	
	/// <summary>
	/// Characters allowed in the text; empty means no restriction.
	/// </summary>
	public string charactorSet;
	public string refuseWords;
	/// <summary>
	/// Maximum length for the text modes; zero or less means unlimited.
	/// </summary>
	public int charactorLimit;
	public int minInteger = int.MinValue;
	public int maxInteger = int.MaxValue;
	public float minFloat = float.MinValue;
	public float maxFloat = float.MaxValue;
}
