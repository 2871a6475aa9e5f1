// Stands in for NGUI's UILabel: holds its text, colour, font size and effect; nothing is drawn.
using UnityEngine;

public partial class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	[SerializeField] string mLabelText = "";
	[SerializeField] protected int mFontSize = 16;
	[SerializeField] protected Effect mEffectStyle = Effect.None;
	[SerializeField] protected Color mEffectColor = Color.black;
	[SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;

	Font mTrueTypeFont;
	UIFont mFont;
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	public int spacingX = 0;
	public int spacingY = 0;
	public bool supportEncoding = true;
	public int maxLineCount = 0;
	public Vector2 effectDistance = Vector2.one;

	/// <summary>The label's text.</summary>
	public virtual string text
	{
		get { return mLabelText; }
		set
		{
			if (value == null) value = "";
			if (mLabelText == value) return;
			mLabelText = value;
			if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			{
				Vector2 size = NGUIText.Measure(mLabelText, mFontSize, spacingX, spacingY, mOverflow == Overflow.ResizeHeight ? width : 0);
				if (mOverflow == Overflow.ResizeFreely) width = Mathf.CeilToInt(size.x);
				height = Mathf.Max(Mathf.CeilToInt(size.y), 1);
			}
			MarkAsChanged();
		}
	}
	public string mText { get { return text; } set { text = value; } }
	public string Text { get { return text; } set { text = value; } }
	public string m_Text { get { return text; } set { text = value; } }
	public string pureText { get { return text; } set { text = value; } }
	public string txtContent { get { return text; } set { text = value; } }
	public string m_Content { get { return text; } set { text = value; } }
	public string Content { get { return text; } set { text = value; } }

	/// <summary>The text with [colour] markup removed, as it would be printed.</summary>
	public string processedText { get { return supportEncoding ? NGUIText.StripSymbols(mLabelText) : mLabelText; } }

	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); } }
	public int defaultFontSize { get { return mFontSize; } }

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

	public Vector2 printedSize { get { return NGUIText.Measure(mLabelText, mFontSize, spacingX, spacingY, 0); } }

	/// <summary>Sets NGUIText's shared settings to this label's.</summary>
	public void PrepareNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.spacingX = spacingX;
		NGUIText.spacingY = spacingY;
		NGUIText.bitmapFont = bitmapFont;
		NGUIText.dynamicFont = trueTypeFont;
		NGUIText.rectWidth = width;
		NGUIText.rectHeight = height;
		NGUIText.encoding = supportEncoding;
		NGUIText.Update();
	}

	/// <summary>Number of leading characters to skip so that the text's end fits the label's width.</summary>
	public int CalculateOffsetToFit(string s)
	{
		PrepareNGUIText();
		int offset = 0;
		while (offset < s.Length && NGUIText.CalculatePrintedSize(s.Substring(offset)).x > width) ++offset;
		return offset;
	}

	public Bounds CalculateBounds(Transform relativeParent)
	{
		return NGUIMath.CalculateRelativeWidgetBounds(relativeParent, transform);
	}

	public void AssumeNaturalSize() { Vector2 s = printedSize; width = Mathf.CeilToInt(s.x); height = Mathf.CeilToInt(s.y); }
}

/// <summary>Stands in for NGUI's UIFont (a bitmap font asset); holds its name and links only.</summary>
public partial class UIFont : MonoBehaviour
{
	UIFont mReplacement;
	public UIFont replacement { get { return mReplacement; } set { mReplacement = value; } }
	public Font dynamicFont { get; set; }
	/// <summary>
	/// The replacement is ignored here, whereas NGUI's UIFont reports the replacement's isDynamic
	/// when one is set.
	/// </summary>
	public bool isDynamic { get { return dynamicFont != null; } }
	public int defaultSize = 16;
}

/// <summary>Stands in for NGUI's NGUIText: shared print settings and a plain text measure (every glyph a fixed box).</summary>
public static partial class NGUIText
{
	public static bool encoding = true;
	public static int fontSize = 16;
	public static float pixelDensity = 1f;
	public static int spacingX = 0;
	public static int spacingY = 0;
	public static UIFont bitmapFont;
	public static Font dynamicFont;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static float finalSpacingX;
	public static float finalLineHeight;
	public static float finalSize;

	public static void Update() { Update(true); }
	/// <summary>
	/// request is ignored in this stub, whereas NGUI uses it to have a dynamic font render the
	/// characters it needs.
	/// </summary>
	public static void Update(bool request)
	{
		finalSize = fontSize;
		finalSpacingX = spacingX;
		finalLineHeight = fontSize + spacingY;
	}

	static float GlyphWidth(char c, int size) { return c < 0x2E80 ? size * 0.5f : size; }

	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i);
				if (end > i)
				{
					string tag = text.Substring(i + 1, end - i - 1);
					// Only these tags and six- or eight-digit hex colours are removed; NGUI also
					// strips tags such as [c], [/c], [sub], [sup] and [url=...], which stay in the
					// text here.
					if (tag == "-" || tag == "b" || tag == "/b" || tag == "i" || tag == "/i" || tag == "u" || tag == "/u" || tag == "s" || tag == "/s"
						|| ((tag.Length == 6 || tag.Length == 8) && System.Text.RegularExpressions.Regex.IsMatch(tag, "^[0-9a-fA-F]+$")))
					{ i = end; continue; }
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	/// <summary>Printed size of text; wrapWidth 0 means no wrapping.</summary>
	public static Vector2 Measure(string text, int size, int spaceX, int spaceY, int wrapWidth)
	{
		text = StripSymbols(text);
		float maxW = 0f, w = 0f; int lines = 1;
		foreach (char c in text)
		{
			if (c == '\n') { maxW = Mathf.Max(maxW, w); w = 0f; ++lines; continue; }
			float g = GlyphWidth(c, size) + spaceX;
			if (wrapWidth > 0 && w + g > wrapWidth && w > 0f) { maxW = Mathf.Max(maxW, w); w = 0f; ++lines; }
			w += g;
		}
		maxW = Mathf.Max(maxW, w);
		return new Vector2(maxW, lines * (size + spaceY) - spaceY);
	}

	public static Vector2 CalculatePrintedSize(string text)
	{
		return Measure(text, fontSize, spacingX, spacingY, 0);
	}

	/// <summary>Breaks text into lines that fit rectWidth; false when it does not fit rectHeight.</summary>
	public static bool WrapText(string text, out string finalText, bool keepCharCount = false)
	{
		var sb = new System.Text.StringBuilder();
		float w = 0f; int lines = 1;
		foreach (char c in text ?? "")
		{
			if (c == '\n') { sb.Append(c); w = 0f; ++lines; continue; }
			float g = GlyphWidth(c, fontSize) + spacingX;
			// Breaks at whichever character overflows and ignores keepCharCount, whereas NGUI
			// prefers to break at the spaces between words.
			if (w + g > rectWidth && w > 0f) { sb.Append('\n'); w = 0f; ++lines; }
			sb.Append(c); w += g;
		}
		finalText = sb.ToString();
		return lines * (fontSize + spacingY) - spacingY <= rectHeight;
	}
}
