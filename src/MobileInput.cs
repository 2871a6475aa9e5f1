/*
 * Provides a text field edited through the device's touchscreen keyboard and shown in a UILabel.
 * Every write to value, and every finished keyboard session, goes through ValidateText, which runs
 * the registered passer and then the mdfr length limit before storing the text and redrawing the
 * label. Update polls the open keyboard; Submit reads its text unless cancelled and then fires
 * onChanged. Dragging the label either moves a caret through clamped text or pans the label inside
 * the mvr bounds.
 */
using UnityEngine;
using System.Collections.Generic;
public class MobileInput : MonoBehaviour
{
	public IPass<string> passer {
		get { return _passer; }
		set { _passer = value; }
	}
	public IPass<string> IPass {
		get { return _passer; }
		set { _passer = value; }
	}

	/// <summary>
	/// Assigning the stored text again does nothing; other text is filtered, so reading value back
	/// may differ from what was set.
	/// </summary>
	public string value {
		get { return _value; }
		set {
			if (value != _value) {
				ValidateText(value);
			}
		}
	}

	// Under the names callers use: the text, the filter it passes through, the submit listeners.
	public string inputValue { get { return value; } set { this.value = value; } }
	public string Value { get { return value; } set { this.value = value; } }
	public string text { get { return value; } set { this.value = value; } }
	public string msg { get { return value; } set { this.value = value; } }
	public string mInput { get { return value; } set { this.value = value; } }
	public IPass<string> onCalcLength { get { return _passer; } set { _passer = value; } }
	public IPass<string> onPass { get { return _passer; } set { _passer = value; } }
	public List<EventDelegate> onSubmitted { get { return onChanged; } }

	/// <summary>
	/// Shows the placeholder when empty, one m_PasswardChar per character in password mode ("*" if
	/// unset, so "abc" shows "***"), or, for single-line clamped labels, the text from the offset
	/// the label computes for the part before the caret.
	/// </summary>
	public string displayText {
		get { 
			string v = _value;
			if (string.IsNullOrEmpty(v))
				return placeholder;

			_cpos = Mathf.Min(_cpos, v.Length);

			if (m_InputType == UIInput.InputType.Password) {
				if (string.IsNullOrEmpty(m_PasswardChar))
					m_PasswardChar = "*";

				string s = string.Empty;
				for (int i = 0; i < v.Length; ++i) {
					s += m_PasswardChar;
				}
				return s;
			}
			else if (_cpos > 0 && !m_Multiline && m_Label && m_Label.overflowMethod == UILabel.Overflow.ClampContent) {
				int offset = m_Label.CalculateOffsetToFit (v.Substring (0, _cpos));
				return v.Substring (offset);
			}
			return v;
		}
	}
	
	public string placeholder {
		get { return Strings.DefaultComplateStr(m_Placeholder); }
		set { m_Placeholder = value; }
	}

	/// <summary>
	/// True only while a keyboard is open and neither done nor cancelled; ValidateText and On_Drag
	/// skip work while it holds.
	/// </summary>
	public bool isKeyboradActive {
		get { return _keyboard != null && _keyboard.active && !_keyboard.done && !_keyboard.wasCanceled; }
	}

	public UIInput.InputType m_InputType = UIInput.InputType.Standard;
	public TouchScreenKeyboardType m_KeyBoardType = TouchScreenKeyboardType.Default;
	public Color m_TextColor = new Color(0.9f, 0.9f, 0.9f, 1f);
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
	public Color selectionColor = new Color(1f, 0.8745098f, 0.5529412f, 0.5f);
	public UILabel m_Label;
	public bool m_Multiline = false;
	public List<EventDelegate> onChanged = new List<EventDelegate>();
	[SerializeField] string _value;
	public string m_Placeholder;
	public Color placeholderColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public string m_PasswardChar;
	[SerializeField] TextPass mdfr = new TextPass();
	public float dragSensitive = 1;
	/// <summary>
	/// Local-space area the panned label must keep covered in On_Drag.
	/// </summary>
	[SerializeField] Bounds mvr;
	/// <summary>
	/// Set once the keyboard reports done or cancel; cleared only by Submit.
	/// </summary>
	bool _onDone = false;

	private Vector2 _movel;
	private InputReader _rd;
	private int _cpos;
	private TouchScreenKeyboard _keyboard;
	private IPass<string> _passer;

	void Start ()
	{
		if (m_Label) {
			ValidateText(m_Label.text);
			if (string.IsNullOrEmpty(_value)) {
				m_Label.color = placeholderColor;
			}
			UIEventListener ll = UIEventListener.Get(m_Label.gameObject);
			ll.onClick = On_Click;
			ll.onSelect = On_Select;
			ll.onDrag = On_Drag;
		}
	}

	void On_Click (GameObject go)
	{
		if( !enabled ) return;

		// Opens a keyboard only when none is active, seeded with the current value; autocorrect
		// and secure entry follow m_InputType.
		if (_keyboard == null || !_keyboard.active) {
			TouchScreenKeyboard.hideInput = false;
			_keyboard = TouchScreenKeyboard.Open(_value, m_KeyBoardType, 
			                                     m_InputType == UIInput.InputType.AutoCorrect,
			                                     m_Multiline, 
			                                     m_InputType == UIInput.InputType.Password,
			                                     false, 
			                                     placeholder);
		}
	}
	void On_Select( GameObject go, bool flag )
	{
		if( !flag && _keyboard != null && _keyboard.active ) {
			Submit ();
			return;
		}
	}
	void On_Drag(GameObject go, Vector2 delta) {
		if (dragSensitive <= 0 || isKeyboradActive || m_Multiline)
			return;
		if (m_Label.overflowMethod == UILabel.Overflow.ClampContent) {
			// Movement accumulates until it exceeds the font size, then moves the caret one step
			// and resets; dragging left moves it forward, and a caret outside the previous
			// m_Start..m_End range is not applied.
			_movel += delta * dragSensitive * Time.unscaledDeltaTime * 300f;
			int _ccpos = _cpos;
			if (_rd == null)
				_rd = new InputReader();
			_rd.m_Content = _value;
			_rd.m_Cur = _cpos;
			if (Mathf.Abs (_movel.x) > m_Label.fontSize) {
				int s = _rd.m_Start;
				int e = _rd.m_End;
				_rd.MoveSelector ((_movel.x < 0)?1:-1, false);
				if (_rd.m_Cur >= s && _rd.m_Cur < e)
					_cpos = _rd.m_Cur;
				_movel = Vector2.zero;
			} else if (Mathf.Abs(_movel.y) > m_Label.fontSize) {
				_rd.MoveSelectorLine((_movel.y < 0)?-1:1, false);
				_cpos = _rd.m_Cur;
				_movel = Vector2.zero;
			}
			if (_ccpos != _cpos) {
				m_Label.text = displayText;
			}
		} else {
			var srcpos = transform.worldToLocalMatrix.MultiplyPoint (m_Label.transform.position);
			Vector3 curpos = delta * dragSensitive * Time.unscaledDeltaTime * 300f;
			// Eases a fifth of the way toward the dragged position, then limits the shift so the
			// label's bounds never pull inside mvr on any side.
			Vector3 ttpos = Vector3.Lerp(srcpos, srcpos + curpos, 0.2f);
			curpos = ttpos - srcpos;
			var b = m_Label.CalculateBounds (transform);
			if (b.max.x + curpos.x < mvr.max.x) {		//left
				curpos.x = mvr.max.x - b.max.x;
			}
			if (b.min.x + curpos.x > mvr.min.x) {//right
				curpos.x = mvr.min.x - b.min.x;
			}
			if (b.min.y + curpos.y > mvr.min.y) {		//upper
				curpos.y = mvr.min.y - b.min.y;
			}
			if (b.max.y + curpos.y < mvr.max.y) {//lower
				curpos.y = mvr.max.y - b.max.y;
			}
			m_Label.transform.position = transform.localToWorldMatrix.MultiplyPoint (srcpos + curpos);
		}
	}
	
	void Update ()
	{
		if (_keyboard == null) return;
		
		_onDone |= (_keyboard.done || _keyboard.wasCanceled);

		// Validates the finished text before clearing the keyboard, so the Submit that follows
		// only fires onChanged; a cancelled keyboard stays set and Submit discards its text.
		if (_keyboard.done) {
			ValidateText (_keyboard.text);
			_keyboard.active = false;
			_keyboard = null;
		}

		if(_onDone)
			Submit();
	}
	
	private string ValidateText (string text)
	{
		if (passer != null) {
			text = passer.PassTarget (text);
		}

		// The passer runs first; the mdfr length limit is skipped while the keyboard is still
		// open.
		if ( mdfr != null && !isKeyboradActive ) {
			text = mdfr.PassTarget (text);
		}

		_value = text;
		if (m_Label) {
			m_Label.text = displayText;
			m_Label.color = !string.IsNullOrEmpty(_value) ? m_TextColor : placeholderColor;
		}
		
		return text;
	}
	
	void OnDisable ()
	{
		if (_keyboard != null && _keyboard.active) {
			Submit();
		}
		_keyboard = null;
	}
	
	/// <summary>
	/// Manual submission of input's text.
	/// </summary>
	
	[ContextMenu("Submit")]
	public void Submit ()
	{
		if (_keyboard != null) {
			string text = _keyboard.text;
			bool canceled = _keyboard.wasCanceled;
			_keyboard.active = false;
			_keyboard = null;
			if (!canceled)
				ValidateText(text);
		}
		// onChanged fires even after a cancel or with no keyboard at all.
		EventDelegate.Execute (onChanged);
		_onDone = false;
	}

	[System.Serializable]
	public class TextPass : IPass<string> {
	    public int charactorLimit;
	    /// <summary>
	    /// Turns null into an empty string and cuts text longer than a positive charactorLimit,
	    /// e.g. limit 3 turns "abcdef" into "abc".
	    /// </summary>
	    public string PassTarget (string text)
	    {
	        if (text == null)
	            return string.Empty;
	        if (charactorLimit > 0) {
	            if (charactorLimit < text.Length)
	                text = text.Substring (0, charactorLimit);
	        }
	        return text;
	    }
	}
	void OnDrawGizmosSelected() {
		// Saves the gizmo matrix so it can be restored after drawing mvr in local space.
		var matrl = Gizmos.matrix;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.blue * 0.6f;
		Gizmos.DrawCube (mvr.center, mvr.size);
		Gizmos.matrix = matrl;
	}
}
