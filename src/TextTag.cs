// helper for replace tag in string
public struct TextTag
{
	/// <summary>
	/// Tag name and its length, used when replacing tags in text.
	/// </summary>
	public TextTag (int length, string tagName)
	{
		m_Length = length;
		m_TagName = tagName;
	}

	public int m_Length;
	public string m_TagName;
	// Where the tag stands in the stripped text, and its text, under the names the rich text uses.
	public int position { get { return m_Length; } }
	public string source { get { return m_TagName; } }
}
