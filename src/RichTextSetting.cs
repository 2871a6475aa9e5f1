using System.Collections.Generic;
using System.Text;

/// <summary>
/// How rich text is written out: NGUI's markup ([b], [i], [u], [s], [rrggbb]...[-]).
/// </summary>
public enum RichTextType
{
    ngui_style,
}

/// <summary>
/// A style (colour, size, bold, italic, underline, strikethrough) over the characters from
/// startOfStyle up to lengthOfStyle (exclusive) of a text; UseSetting writes the styles of a list
/// into a piece of that text.
/// </summary>
public struct RichTextSetting
{
    public int startOfStyle;
    public int lengthOfStyle;
    public string color;
    public int size;
    public bool bold;
    public bool italic;
    public bool underline;
    public bool strikethrough;

    public RichTextSetting(int start, int end, string color, int size, bool bold, bool italic, bool underline, bool strikethrough)
    {
        startOfStyle = start;
        lengthOfStyle = end;
        this.color = color;
        this.size = size;
        this.bold = bold;
        this.italic = italic;
        this.underline = underline;
        this.strikethrough = strikethrough;
    }

    // True when the setting carries any style.
    public bool formatted
    {
        get { return !string.IsNullOrEmpty(color) || size > 0 || bold || italic || underline || strikethrough; }
    }

    // Adds a setting; sorted keeps the list ordered by start.
    public static void AddSetting(ref LinkedList<RichTextSetting> settings, RichTextSetting setting, bool sorted)
    {
        if (settings == null)
            settings = new LinkedList<RichTextSetting>();
        if (!setting.formatted || setting.lengthOfStyle <= setting.startOfStyle)
            return;
        if (sorted)
        {
            for (LinkedListNode<RichTextSetting> node = settings.First; node != null; node = node.Next)
            {
                if (node.Value.startOfStyle > setting.startOfStyle)
                {
                    settings.AddBefore(node, setting);
                    return;
                }
            }
        }
        settings.AddLast(setting);
    }

    // Joins neighbouring settings with the same style.
    public static void Optimization(LinkedList<RichTextSetting> settings)
    {
        if (settings == null)
            return;
        LinkedListNode<RichTextSetting> node = settings.First;
        while (node != null && node.Next != null)
        {
            RichTextSetting a = node.Value, b = node.Next.Value;
            if (a.lengthOfStyle == b.startOfStyle && a.SameStyle(b))
            {
                a.lengthOfStyle = b.lengthOfStyle;
                node.Value = a;
                settings.Remove(node.Next);
            }
            else
            {
                node = node.Next;
            }
        }
    }

    bool SameStyle(RichTextSetting o)
    {
        return color == o.color && size == o.size && bold == o.bold && italic == o.italic && underline == o.underline && strikethrough == o.strikethrough;
    }

    // Writes the styles into text, a piece of the whole text that starts at -offset.
    public static string UseSetting(LinkedList<RichTextSetting> settings, string text, RichTextType type, int offset)
    {
        if (settings == null || settings.Count == 0 || string.IsNullOrEmpty(text))
            return text;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            int pos = i - offset;
            foreach (RichTextSetting s in settings)
            {
                if (s.startOfStyle == pos || (i == 0 && s.startOfStyle < pos && pos < s.lengthOfStyle))
                    sb.Append(s.Open());
            }
            sb.Append(text[i]);
            foreach (RichTextSetting s in settings)
            {
                if (s.lengthOfStyle == pos + 1 || (i == text.Length - 1 && s.startOfStyle <= pos && pos + 1 < s.lengthOfStyle))
                    sb.Append(s.Close());
            }
        }
        return sb.ToString();
    }

    string Open()
    {
        StringBuilder sb = new StringBuilder();
        if (!string.IsNullOrEmpty(color)) sb.Append('[').Append(color.TrimStart('#')).Append(']');
        if (bold) sb.Append("[b]");
        if (italic) sb.Append("[i]");
        if (underline) sb.Append("[u]");
        if (strikethrough) sb.Append("[s]");
        return sb.ToString();
    }

    string Close()
    {
        StringBuilder sb = new StringBuilder();
        if (strikethrough) sb.Append("[/s]");
        if (underline) sb.Append("[/u]");
        if (italic) sb.Append("[/i]");
        if (bold) sb.Append("[/b]");
        if (!string.IsNullOrEmpty(color)) sb.Append("[-]");
        return sb.ToString();
    }
}
