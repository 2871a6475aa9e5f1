// Stands in for NGUI's UIInput: holds the typed value (shown on its label), validates typed characters and
// runs onChange / onSubmit; the `type` command of UICamera types into it.
using System.Collections.Generic;
using UnityEngine;

public partial class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public static UIInput current;
	public static UIInput selection;

	[SerializeField] protected UILabel label;
	public InputType inputType = InputType.Standard;
	public Validation validation = Validation.None;
	public KeyboardType keyboardType = KeyboardType.Default;
	public int characterLimit = 0;
	public bool hideInput = false;
	public string defaultText = "";
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;
	public UIEventListener.VoidDelegate preSubmit;

	protected string mValue = "";

	/// <summary>The input's text; setting it updates the label and runs onChange.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			if (EventDelegate.IsValid(onChange))
			{
				UIInput last = current;
				current = this;
				EventDelegate.Execute(onChange);
				current = last;
			}
		}
	}
	public string text { get { return value; } set { this.value = value; } }

	public bool isSelected { get { return selection == this; } set { if (value) selection = this; else if (selection == this) selection = null; } }
	public bool isFocus { get { return isSelected; } }

	public UILabel Label { get { return label; } }

	void UpdateLabel()
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue)) label.text = defaultText;
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}

	/// <summary>Types text as a keyboard would: each character passes onValidate (0 drops it).</summary>
	public void Type(string typed)
	{
		string s = mValue;
		foreach (char c in typed)
		{
			char ch = onValidate != null ? onValidate(s, s.Length, c) : c;
			if (ch == 0) continue;
			if (characterLimit > 0 && s.Length >= characterLimit) break;
			s += ch;
		}
		value = s;
	}

	/// <summary>Runs the submit callbacks with UIInput.current set to this input.</summary>
	public void Submit()
	{
		if (preSubmit != null) preSubmit(gameObject);
		if (current == null)
		{
			current = this;
			EventDelegate.Execute(onSubmit);
			current = null;
		}
	}

	public void RemoveFocus() { isSelected = false; }

	void OnSelect(bool isSelected) { this.isSelected = isSelected; }

	protected virtual void Start()
	{
		UpdateLabel();
	}
}

/// <summary>Stands in for NGUI's UIPopupList: a list of items and the chosen one; choosing runs onChange.</summary>
public partial class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mSelectedItem;
	bool mOpen;

	public bool isOpen { get { return mOpen; } }

	/// <summary>The chosen item; setting it runs onChange with UIPopupList.current set.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
	public object data { get { int i = items.IndexOf(mSelectedItem); return i >= 0 && i < itemData.Count ? itemData[i] : null; } }

	public void AddItem(string text) { items.Add(text); itemData.Add(null); }
	public void AddItem(string text, object data) { items.Add(text); itemData.Add(data); }
	public void Clear() { items.Clear(); itemData.Clear(); }

	/// <summary>Opens the list (only a state here; `type PATH ITEM` on UICamera picks an item).</summary>
	void OnClick() { if (enabled && items.Count > 0) mOpen = !mOpen; }

	public void Close() { mOpen = false; }
}
